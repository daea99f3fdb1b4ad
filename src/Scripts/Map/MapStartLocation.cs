/*
 * Draws a tall blue editor gizmo block at this object's position.
 */
using UnityEngine;

public class MapStartLocation : MonoBehaviour
{

	void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawCube(transform.position + Vector3.up, new Vector3(.5f, 6, 0.5f));
    }
}
