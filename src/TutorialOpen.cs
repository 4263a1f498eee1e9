/*
 * Button handler doing the reverse of MenuOpen: it shows the tutorial canvas and hides the menu
 * canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class TutorialOpen : MonoBehaviour
{
    public GameObject tutorialCanvas;
    public GameObject menuCanvas;


    public void onClick()
    {
        tutorialCanvas.SetActive(true);
        menuCanvas.SetActive(false);
    }
}
