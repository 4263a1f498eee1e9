/*
 * Button handlers that open the CodeSnapGrid scene, where the program is built, after setting game
 * state on GameManager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadCodeScene : MonoBehaviour
{
    public void onClick() {
        loadCodeScene();
    }

    /// <summary>
    /// Like onTwoPlayerClicked, starts from player one with no stored tower behaviours.
    /// </summary>
    public void onOnePlayerClicked()
    {
        GameManager.instance.currentGameMode = GameMode.SINGLE_PLAYER;
        GameManager.instance.currentPlayer = PlayerNumber.PLAYER_ONE;
        GameManager.instance.towerBehaviors.Clear();
        UnityEngine.Analytics.Analytics.CustomEvent("single_player_clicked");
        SceneManager.LoadScene("CodeSnapGrid");
    }

    public void onTwoPlayerClicked()
    {
        GameManager.instance.currentGameMode = GameMode.TWO_PLAYER;
        GameManager.instance.currentPlayer = PlayerNumber.PLAYER_ONE;
        GameManager.instance.towerBehaviors.Clear();
        UnityEngine.Analytics.Analytics.CustomEvent("two_player_clicked");
        SceneManager.LoadScene("CodeSnapGrid");
    }

    /// <summary>
    /// Static, so it can be called without an instance; it restarts from player one with no stored
    /// tower behaviours.
    /// </summary>
    public static void loadCodeScene()
    {
        GameManager.instance.currentPlayer = PlayerNumber.PLAYER_ONE;
        GameManager.instance.towerBehaviors.Clear();
        SceneManager.LoadScene("CodeSnapGrid");
    }
}
