// Replacement for the MadLevelManager library: the levels come from the game's level configuration
// (src/levels.csv, one level a line: name, scene, type, arguments) and load through SceneManager.
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace MadLevelManager
{
    public static class MadLevel
    {
        public enum Type
        {
            Other,
            Level,
            Extra
        }

        internal static readonly string[][] levels = Read();
        static string[] loaded;

        static string[][] Read()
        {
            using (var reader = new StreamReader(typeof(MadLevel).Assembly.GetManifestResourceStream("levels.csv")))
            {
                return System.Array.ConvertAll(reader.ReadToEnd().Trim().Split('\n'), line => line.Trim().Split(','));
            }
        }

        // The level last loaded through here while its scene is still loaded; else the first level
        // of the loaded scene.
        static string[] current
        {
            get
            {
                string scene = SceneManager.GetActiveScene().name;
                return loaded != null && loaded[1] == scene ? loaded : System.Array.Find(levels, level => level[1] == scene);
            }
        }

        public static string currentLevelName
        {
            get { return current[0]; }
        }

        public static string arguments
        {
            get { return current[3]; }
        }

        public static void LoadLevelByName(string levelName)
        {
            Load(System.Array.Find(levels, level => level[0] == levelName));
        }

        public static void LoadNext()
        {
            Load(levels[System.Array.IndexOf(levels, current) + 1]);
        }

        public static void LoadNextInGroup(Type type)
        {
            Load(levels[System.Array.FindIndex(levels, System.Array.IndexOf(levels, current) + 1, level => level[2] == type.ToString())]);
        }

        static void Load(string[] level)
        {
            loaded = level;
            SceneManager.LoadScene(level[1]);
        }
    }

    // Kept for the run: every level of type Level but the first is locked until unlocked here.
    public static class MadLevelProfile
    {
        static readonly Dictionary<string, bool> completed = new Dictionary<string, bool>();
        static readonly Dictionary<string, bool> locked = new Dictionary<string, bool>();

        public static void SetCompleted(string levelName, bool completed)
        {
            MadLevelProfile.completed[levelName] = completed;
        }

        public static void SetLocked(string levelName, bool locked)
        {
            MadLevelProfile.locked[levelName] = locked;
        }

        public static bool IsLocked(string levelName)
        {
            bool value;
            if (locked.TryGetValue(levelName, out value))
            {
                return value;
            }
            string[][] playable = System.Array.FindAll(MadLevel.levels, level => level[2] == "Level");
            return System.Array.FindIndex(playable, level => level[0] == levelName) > 0;
        }
    }
}
