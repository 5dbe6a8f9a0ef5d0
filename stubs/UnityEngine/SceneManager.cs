// Stand-in for the Unity engine, not the engine itself: scene loading. The host fills the build
// list with each scene's name and the code that lays it out.
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public GameObject[] GetRootGameObjects()
        {
            return PlayerLoop.objects.FindAll(go => go.transform.parent == null).ToArray();
        }
    }

    public static class SceneManager
    {
        public static (string name, System.Action layout)[] buildList;
        static Scene active;

        public static Scene GetActiveScene()
        {
            return active;
        }

        public static void LoadScene(int sceneBuildIndex)
        {
            Load(buildList[sceneBuildIndex]);
        }

        public static void LoadScene(string sceneName)
        {
            Load(System.Array.Find(buildList, scene => scene.name == sceneName));
        }

        // Every object goes but those kept by DontDestroyOnLoad; the new scene is laid out whole
        // before any Awake.
        static void Load((string name, System.Action layout) scene)
        {
            foreach (GameObject go in GetActiveScene().GetRootGameObjects())
            {
                if (!go.kept)
                {
                    Object.Destroy(go);
                }
            }
            active = new Scene { name = scene.name };
            PlayerLoop.sceneLoaded = true;
            PlayerLoop.placing++;
            scene.layout();
            PlayerLoop.placing--;
            PlayerLoop.Wake();
        }
    }
}
