/*
 * Button handler that switches to the ChoosePlayer scene, replacing the current one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LoadChoosePlayerScene : MonoBehaviour
{
    public void onClick() {
        SceneManager.LoadScene("ChoosePlayer");
    }

}
