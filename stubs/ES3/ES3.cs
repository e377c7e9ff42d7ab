// Stand-in for Easy Save's ES3 static class: a small working replacement of the calls the game
// makes. Keys and values live in one JSON file, SaveFile.es3 under Application.persistentDataPath;
// each value is kept with its type, so Load<object> gives back a value of the type it was saved
// as. Every call reads the file and every change writes it, as Easy Save does by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    private const string DefaultFileName = "SaveFile.es3";
    private const string TypeField = "__type";
    private const string ValueField = "value";

    private static string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, DefaultFileName); }
    }

    public static void Save<T>(string key, T value)
    {
        Type type = (object)value != null ? value.GetType() : typeof(T);
        JObject file = ReadFile() ?? new JObject();
        file[key] = new JObject
        {
            [TypeField] = type.AssemblyQualifiedName,
            [ValueField] = (object)value != null ? JToken.FromObject(value) : JValue.CreateNull()
        };
        File.WriteAllText(FilePath, file.ToString(Formatting.Indented));
    }

    public static T Load<T>(string key)
    {
        JObject entry = ReadEntry(key);
        JToken value = entry[ValueField];
        if (typeof(T) == typeof(object))
        {
            Type savedType = ResolveType((string)entry[TypeField]);
            return savedType != null ? (T)value.ToObject(savedType) : (T)(object)value;
        }
        return value.ToObject<T>();
    }

    public static object Load(string key)
    {
        return Load<object>(key);
    }

    public static bool KeyExists(string key)
    {
        JObject file = ReadFile();
        return file != null && file.ContainsKey(key);
    }

    public static void DeleteKey(string key)
    {
        JObject file = ReadFile();
        if (file != null && file.Remove(key))
        {
            File.WriteAllText(FilePath, file.ToString(Formatting.Indented));
        }
    }

    public static bool FileExists()
    {
        return File.Exists(FilePath);
    }

    public static void DeleteFile()
    {
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
    }

    // No file means no keys.
    public static string[] GetKeys()
    {
        JObject file = ReadFile();
        return file == null ? new string[0] : file.Properties().Select(p => p.Name).ToArray();
    }

    private static JObject ReadEntry(string key)
    {
        JObject file = ReadFile();
        if (file == null)
        {
            throw new FileNotFoundException("File \"" + FilePath + "\" could not be found.", FilePath);
        }
        if (!(file[key] is JObject entry))
        {
            throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + FilePath + "\".");
        }
        return entry;
    }

    // Numbers are read as decimals and dates are left as text, so values come back as saved.
    private static JObject ReadFile()
    {
        if (!File.Exists(FilePath))
        {
            return null;
        }
        using (var reader = new JsonTextReader(new StringReader(File.ReadAllText(FilePath))))
        {
            reader.FloatParseHandling = FloatParseHandling.Decimal;
            reader.DateParseHandling = DateParseHandling.None;
            return JToken.ReadFrom(reader) as JObject;
        }
    }

    private static Type ResolveType(string typeName)
    {
        if (string.IsNullOrEmpty(typeName))
        {
            return null;
        }
        return Type.GetType(typeName, FindAssembly, null, false);
    }

    private static Assembly FindAssembly(AssemblyName name)
    {
        // The assemblies of this program's load context first, then the framework's.
        var context = AssemblyLoadContext.GetLoadContext(typeof(ES3).Assembly);
        foreach (var assembly in context.Assemblies.Concat(AssemblyLoadContext.Default.Assemblies))
        {
            if (assembly.GetName().Name == name.Name)
            {
                return assembly;
            }
        }
        return null;
    }
}
