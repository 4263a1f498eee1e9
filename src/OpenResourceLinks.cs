/*
 * Button handlers that each record a named analytics event and then open a coding-practice website
 * in the browser.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class OpenResourceLinks : MonoBehaviour
{
    public void OpenCodeCombat()
    {
        AnalyticsEvent.Custom("code_combat_clicked");
        Application.OpenURL("https://codecombat.com/");
    }

    public void OpenCodecademy()
    {
        AnalyticsEvent.Custom("codecademy_clicked");
        Application.OpenURL("https://www.codecademy.com/");
    }
}
