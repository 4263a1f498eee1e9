/*
 * Stand-in for the Unity engine's UI: an image showing a sprite.
 */
namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
    }
}
