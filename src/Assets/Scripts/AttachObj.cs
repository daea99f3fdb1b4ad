/*
 * Draws a translucent grey sphere of radius 0.15 at this object's position in the Scene view.
 */
using UnityEngine;

public class AttachObj : MonoBehaviour
{
    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0.7f, 0.7f, 0.7f, 0.3f);
        Gizmos.DrawSphere(transform.position, 0.15f);
    }
}
