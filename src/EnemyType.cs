/*
 * The kinds of enemy on the map; STRONG is the golem.
 */
public enum EnemyType
{
    SOLDIER,
    WIZARD,
    STRONG
}
