/*
 * Polls the Entity on this object every frame; on the first frame it is not alive, spawns
 * objectToSpawn once at this object's position and rotation and passes any Enemy component on the
 * spawned object to Enemy.EnemyAdded.
 */
using UnityEngine;

public class SpawnOnDeath : MonoBehaviour
{
    Entity ent;
    public GameObject objectToSpawn;
    bool used;

    void Start()
    {
        ent = GetComponent<Entity>();
    }
    void Update()
    {
        if (!used && !ent.alive)
        {
            used = true;
            GameObject spawned = GameObject.Instantiate(objectToSpawn, transform.position, transform.rotation);
            if (spawned.GetComponent<Enemy>()) Enemy.EnemyAdded(spawned.GetComponent<Enemy>());
        }
    }
}
