/*
 * Component that only holds an array of Enemy references and a rarity value.
 */
using UnityEngine;

public class EnemySet : MonoBehaviour
{
    public Enemy[] enemies;
    public float rarity;
}
