/*
 * Spawns its enemy prefab into the given room at this object's position and rotation, then
 * destroys itself. Destroy takes effect at the end of the frame, so the used flag makes repeat
 * calls before then do nothing.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public Enemy en; //enemy prefab
    bool used = false;

    public void Spawn(Room room)
    {
        if (used)
            return;
        used = true;
        Enemy.Spawn(en, transform.position, transform.rotation, room);
        Destroy(gameObject);
    }

    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Red 1x2x1 box, raised one unit so that it stands on the spawn point.
        Gizmos.DrawCube(transform.position + Vector3.up, new Vector3(1, 2, 1));
    }
}
