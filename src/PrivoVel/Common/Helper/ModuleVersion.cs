/*
 * Logs the key/value pairs in the [Submodules] section of gupm.toml, which is read from the folder
 * above Application.dataPath; if the file is missing, it logs a warning and returns. Parsing is
 * line by line: lines before a case-insensitive [Submodules] header are skipped, the next
 * bracketed header ends the reading, and blank or #-prefixed lines are ignored. Values lose their
 * surrounding double quotes, and a repeated key keeps its last value.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

namespace PrivoVel.Common.Helper
{
    public static class ModuleVersion
    {
        public static void Show()
        {
            // 文件路径（Unity 项目的根目录）
            string tomlPath = Path.Combine(Application.dataPath, "../gupm.toml");
            
            if (!File.Exists(tomlPath))
            {
                Log.Warning("Submodules", $"找不到配置文件: {tomlPath}", true);
                return;
            }

            bool inSubmoduleSection = false;
            Dictionary<string, string> submodules = new Dictionary<string, string>();

            foreach (string line in File.ReadAllLines(tomlPath))
            {
                string trimmed = line.Trim();

                if (!inSubmoduleSection)
                {
                    if (trimmed.Equals("[Submodules]", System.StringComparison.OrdinalIgnoreCase))
                    {
                        inSubmoduleSection = true;
                    }
                    continue;
                }

                // 遇到新的 section（如 [Other] 或 [Submodules.xxx]）则停止读取
                if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
                    break;

                if (string.IsNullOrWhiteSpace(trimmed) || trimmed.StartsWith("#"))
                    continue;

                // Splitting into at most two parts keeps any '=' inside the value, so url = "a=b"
                // gives url and a=b; lines without '=' are skipped.
                string[] parts = trimmed.Split(new[] { '=' }, 2);
                if (parts.Length == 2)
                {
                    string key = parts[0].Trim();
                    string value = parts[1].Trim().Trim('"');
                    submodules[key] = value;
                }
            }

            foreach (var kvp in submodules)
            {
                Log.Info("Submodules", $"{kvp.Key} : {kvp.Value}", true);
            }
        }
    }
}
