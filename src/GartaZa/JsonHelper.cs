/*
 * Loads one level configuration by reading a JSON file under the StreamingAssets folder and
 * deserializing it with JsonUtility.
 */
using System.IO;
using UnityEngine;

namespace GartaZa
{
    public static class JsonHelper
    {
        // 读取配置
        public static LevelConfig LoadLevel(string fileName)
        {
            string path = Path.Combine(Application.streamingAssetsPath, fileName);
            string jsonStr = File.ReadAllText(path);
            // Fields absent from the JSON keep their default values.
            return JsonUtility.FromJson<LevelConfig>(jsonStr);
        }
    }
}
