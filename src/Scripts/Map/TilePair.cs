/*
 * Pairs a floor prefab with a wall prefab and a path preference weight.
 */
using UnityEngine;

public class TilePair : MonoBehaviour {

    public GameObject floor;
    public GameObject wall;

    public float pathPreference;
    
}
