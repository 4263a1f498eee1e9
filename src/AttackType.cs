/*
 * The attack a tower fires with. NONE is TowerBehavior's default, and a tower with NONE fires
 * nothing.
 */
public enum AttackType
{
    NONE,
    ARROW,
    MAGIC,
    RANDOM
}
