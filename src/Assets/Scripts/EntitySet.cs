/*
 * Component that only holds an array of Entity references.
 */
using UnityEngine;

public class EntitySet : MonoBehaviour
{
    public Entity[] entities;
}
