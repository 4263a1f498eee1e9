/*
 * What an action block under an "if" block does when the condition holds.
 */
public enum ActionType
{
    CHANGE_TO_ARROW,
    CHANGE_TO_MAGIC,
    CHANGE_TO_RANDOM
}
