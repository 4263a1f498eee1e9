/*
 * Stand-in for the Unity engine's UI: a label.
 */
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}
