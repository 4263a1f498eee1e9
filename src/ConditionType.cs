/*
 * The enemy an "if" block tests for. Button casts the dropdown's index (enemyIsSoldier,
 * enemyIsWizard, enemyIsGolem) to it, so the order must match the dropdown's options.
 */
public enum ConditionType
{
    ENEMY_IS_SOLIDER,
    ENEMY_IS_WIZARD,
    ENEMY_IS_STRONG
}
