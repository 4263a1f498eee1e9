/*
 * An enemy on the map, tagged "Enemy"; towers test its type against their conditions.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public EnemyType type;
}
