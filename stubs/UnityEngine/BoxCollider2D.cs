/*
 * Stand-in for the Unity engine: a box around the object's position, hit by Physics2D.BoxCast.
 */
namespace UnityEngine
{
    public class BoxCollider2D : Behaviour
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }
}
