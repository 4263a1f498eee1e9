/*
 * Shows a message as a box over the whole "Canvas". Clicking the box dismisses it: the box is
 * removed and then onDismiss, if given, is called, so callers can act only once the player has
 * read the message.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MessageBoxHelper : MonoBehaviour, IPointerClickHandler
{
    private Action onDismiss;

    public static void showMessageBox(string message, Action onDismiss = null)
    {
        GameObject box = new GameObject("MessageBox", typeof(RectTransform));
        box.transform.SetParent(GameObject.Find("Canvas").transform, false);
        RectTransform rect = box.GetComponent<RectTransform>();
        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;
        rect.sizeDelta = Vector2.zero;
        box.AddComponent<Text>().text = message;
        box.AddComponent<MessageBoxHelper>().onDismiss = onDismiss;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Destroy(gameObject);
        if (onDismiss != null)
            onDismiss();
    }
}
