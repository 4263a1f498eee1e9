/*
 * Button handler that hides the tutorial canvas and shows the menu canvas.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuOpen : MonoBehaviour
{
    public GameObject tutorialCanvas;
    public GameObject menuCanvas;

    public void onClick()
    {
        tutorialCanvas.SetActive(false);
        menuCanvas.SetActive(true);
    }
}
