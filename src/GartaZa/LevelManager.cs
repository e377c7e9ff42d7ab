using System.IO;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// Source of the arrow-puzzle levels: StreamingAssets/all_levels.json, in the AllLevelRoot
    /// format that ArrowGameUI.InitAllLevelData reads. Level n is the n-th entry; past the last
    /// entry the levels start over from the first.
    /// </summary>
    public class LevelManager : Singleton<LevelManager>
    {
        private const string LevelFileName = "all_levels.json";

        private string _levelJson;

        /// <summary>
        /// The level that the last successful LoadLevel read.
        /// </summary>
        public LevelConfig CurrentLevel { get; private set; }

        public bool LoadLevel(int level)
        {
            AllLevelRoot root = ReadLevels();
            if (root == null || root.levels == null || root.levels.Count == 0)
            {
                Debug.LogError($"[LevelManager] no levels in {LevelFileName}");
                return false;
            }

            int count = root.levels.Count;
            int index = ((level - 1) % count + count) % count;
            CurrentLevel = root.levels[index];
            return true;
        }

        private AllLevelRoot ReadLevels()
        {
            if (_levelJson == null)
            {
                string path = Path.Combine(Application.streamingAssetsPath, LevelFileName);
                if (!File.Exists(path))
                {
                    Debug.LogError($"[LevelManager] level file not found: {path}");
                    return null;
                }
                _levelJson = File.ReadAllText(path);
            }

            // Parsed anew on every load: the puzzle keeps its run-time state on the level it plays
            // and removes deleted arrows from it, so each load must hand out a fresh copy.
            return JsonUtility.FromJson<AllLevelRoot>(_levelJson);
        }
    }
}
