/*
 * Stand-in for the Unity engine: an image asset, known by its name.
 */
namespace UnityEngine
{
    public class Sprite : Object
    {
    }
}
