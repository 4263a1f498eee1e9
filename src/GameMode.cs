/*
 * Set by the button pressed on the ChoosePlayer scene.
 */
public enum GameMode
{
    SINGLE_PLAYER,
    TWO_PLAYER
}
