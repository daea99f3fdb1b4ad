/*
 * Removes its whole GameObject from the scene when Start runs.
 */
using UnityEngine;

public class DestroyAtStart : MonoBehaviour
{

	void Start ()
    {
        Destroy(this.gameObject);
	}
}
