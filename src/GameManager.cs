/*
 * Holds game state read across scenes: the current player and game mode, the level counter, the
 * towers' behaviours and links to the code-box components. The first instance to wake claims the
 * static instance other scripts use; every instance, later ones included, sets its own level to 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    // An enum for picking specific objects in code blocks
    private enum CodeBlockTypes { PARENT, CHILD };

    public static GameManager instance = null;

    public CodeBoxManager codeBoxManager;

    /// <summary>
    /// BasicTower takes index 0 for player one and index 1 for player two in two-player mode;
    /// loadCodeScene empties the list.
    /// </summary>
    public List<TowerBehavior> towerBehaviors;
    public GetCodeBlocks getCodeBlocks;

    public int level;
    public const int NUM_LEVELS = 3;

    /*
     * The current player should always be PLAYER_ONE when starting a level
     * because we expect the code block window to be blank at the beginning of
     * each level.
     */
    public PlayerNumber currentPlayer;

    /*
     * The current game mode should correspond to the button the user presses on
     * the Choose Player scene, either SINGLE_PLAYER or TWO_PLAYER.
     */
    public GameMode currentGameMode;

    private void Awake()
    {
        // Check if instance already defined
        if (instance == null)
            instance = this;

        InitGame();
    }

    // Initializes the gameManager object
    private void InitGame()
    {
        level = 1; // start the counter at level 1
    }
}
