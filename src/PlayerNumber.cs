/*
 * Whose turn it is on the coding screen, and which player's behaviour a tower takes.
 */
public enum PlayerNumber
{
    PLAYER_ONE,
    PLAYER_TWO
}
