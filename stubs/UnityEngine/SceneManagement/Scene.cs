/*
 * Stand-in for the Unity engine: a loaded scene, known by its name.
 */
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }

        public Scene(string name)
        {
            this.name = name;
        }
    }
}
