/*
 * Stand-in for the Unity player's UI button: a click calls the handler that the scene wired to it,
 * as a Button's onClick list does in the editor.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class WiredButton : MonoBehaviour, IPointerClickHandler
{
    public Action onClick;

    public void OnPointerClick(PointerEventData eventData)
    {
        onClick();
    }
}
