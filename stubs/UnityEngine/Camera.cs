/*
 * Stand-in for the Unity engine: the main camera, looking at one fixed 1280 x 720 screen with no
 * dynamic-resolution scaling.
 */
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public const int ScreenWidth = 1280;
        public const int ScreenHeight = 720;

        public static Camera main { get; } = new Camera();

        public int pixelWidth { get { return ScreenWidth; } }
        public int pixelHeight { get { return ScreenHeight; } }
        public int scaledPixelWidth { get { return ScreenWidth; } }
        public int scaledPixelHeight { get { return ScreenHeight; } }
    }
}
