/*
 * Every frame, shows the tower sprite for the player whose turn it is, loading the player one or
 * player two image from Resources; any other player value leaves the image as it was.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerTowerUI : MonoBehaviour
{
    void Update()
    {
        switch (GameManager.instance.currentPlayer)
        {
            case PlayerNumber.PLAYER_ONE:
                gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/tower game/BasicTower");
                break;
            case PlayerNumber.PLAYER_TWO:
                gameObject.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/tower game/BasicTower2");
                break;
        }        
    }
}
