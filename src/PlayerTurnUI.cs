/*
 * Every frame, writes whose turn it is into the assigned text from GameManager's current player,
 * as Player One or Player Two.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTurnUI : MonoBehaviour
{
    public Text playerTurnText;
    // Update is called once per frame
    void Update()
    {
        // For a player value other than the two cases the text reads just Player with a trailing
        // space.
        string currentPlayer = string.Empty;
        switch (GameManager.instance.currentPlayer)
        {
            case PlayerNumber.PLAYER_ONE:
                currentPlayer = "One";
                break;
            case PlayerNumber.PLAYER_TWO:
                currentPlayer = "Two";
                break;
        }
        playerTurnText.text = "Player " + currentPlayer;
    }
}
