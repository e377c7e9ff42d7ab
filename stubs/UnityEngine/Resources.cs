// Stand-in for Unity's UnityEngine.Resources: loads from the folder EngineHost.ResourcesRoot.
// A file of the asked path with any extension gives a TextAsset (its text); textures,
// sprites and shaders load as blank placeholders when such a file exists; a ".prefab" file is a
// placeholder prefab whose lines name the components of its object; nothing there gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Loader;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly string[] s_ImageExtensions = { ".png", ".jpg", ".jpeg", ".tga", ".psd", ".bmp", ".gif" };
        private static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        private static Object Load(string path, Type systemTypeInstance)
        {
            string file = FindFile(path);
            if (file == null)
            {
                return null;
            }
            string key = file + "|" + systemTypeInstance.FullName;
            if (s_Loaded.TryGetValue(key, out Object cached) && cached != null)
            {
                return cached;
            }
            Object asset = Create(file, systemTypeInstance);
            if ((object)asset != null)
            {
                s_Loaded[key] = asset;
            }
            return asset;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // Frees nothing here and only completes on a posted callback; Unity unloads assets
            // that are no longer referenced.
            var op = new AsyncOperation();
            EngineHost.Post(op.Complete);
            return op;
        }

        private static Object Create(string file, Type type)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            bool isImage = Array.IndexOf(s_ImageExtensions, Path.GetExtension(file).ToLowerInvariant()) >= 0;
            bool isPrefab = Path.GetExtension(file).ToLowerInvariant() == ".prefab";
            if (type == typeof(Object))
            {
                type = isImage ? typeof(Texture2D) : isPrefab ? typeof(GameObject) : typeof(TextAsset);
            }
            if (type == typeof(GameObject) && isPrefab)
            {
                return LoadPrefab(file, name);
            }
            if (type == typeof(TextAsset))
            {
                return new TextAsset(File.ReadAllBytes(file), name);
            }
            if (type == typeof(Texture2D) || type == typeof(Texture))
            {
                return LoadTexture(file, name);
            }
            if (type == typeof(Sprite))
            {
                Texture2D tex = LoadTexture(file, name);
                return Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            if (type == typeof(Shader))
            {
                return new Shader(name);
            }
            if (type == typeof(AudioClip))
            {
                // The clip holds only its name here, with no sample data, unlike a clip Unity
                // loads.
                return new AudioClip { name = name };
            }
            return null;
        }

        private static GameObject LoadPrefab(string file, string name)
        {
            var prefab = new GameObject(name);
            prefab.SetActive(false);
            prefab.m_IsAsset = true;
            foreach (var line in File.ReadAllLines(file))
            {
                string typeName = line.Trim();
                if (typeName.Length == 0)
                {
                    continue;
                }
                Type component = null;
                foreach (var assembly in AssemblyLoadContext.GetLoadContext(typeof(GameObject).Assembly).Assemblies)
                {
                    component ??= assembly.GetType(typeName);
                }
                prefab.AddComponent(component ?? throw new InvalidOperationException($"{file}: no component type {typeName}"));
            }
            return prefab;
        }

        private static Texture2D LoadTexture(string file, string name)
        {
            var tex = new Texture2D(4, 4) { name = name };
            tex.LoadImage(File.ReadAllBytes(file));
            return tex;
        }

        // The file whose path without extension is the asked path (".meta" files are not assets).
        private static string FindFile(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            path = path.Replace('\\', '/').Trim('/');
            string root = EngineHost.ResourcesRoot;
            string dir = Path.Combine(root, Path.GetDirectoryName(path) ?? string.Empty);
            string name = Path.GetFileName(path);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string caseInsensitive = null;
            foreach (var file in Directory.EnumerateFiles(dir))
            {
                if (file.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string stem = Path.GetFileNameWithoutExtension(file);
                if (stem == name)
                {
                    return file;
                }
                if (caseInsensitive == null && string.Equals(stem, name, StringComparison.OrdinalIgnoreCase))
                {
                    caseInsensitive = file;
                }
            }
            return caseInsensitive;
        }
    }
}
