using UnityEngine;

namespace PrivoVel.Common.Helper
{
    /// <summary>
    /// Tagged logging over Unity's console. Each module logs through its own category, for example
    /// Log.Net.Info(...). Outside the editor only messages passed with force = true are written.
    /// </summary>
    public static class Log
    {
        public static readonly LogCategory Common = new LogCategory("Common");
        public static readonly LogCategory Net = new LogCategory("Net");
        public static readonly LogCategory NetKit = new LogCategory("NetKit");
        public static readonly LogCategory DataStorage = new LogCategory("DataStorage");
        public static readonly LogCategory MarkdownKit = new LogCategory("MarkdownKit");
        public static readonly LogCategory ConfigLoader = new LogCategory("ConfigLoader");

        public static void Info(string tag, string message, bool force = false)
        {
            if (IsOn(force))
            {
                Debug.Log(Format(tag, message));
            }
        }

        public static void Warning(string tag, string message, bool force = false)
        {
            if (IsOn(force))
            {
                Debug.LogWarning(Format(tag, message));
            }
        }

        public static void Error(string tag, string message, bool force = false)
        {
            if (IsOn(force))
            {
                Debug.LogError(Format(tag, message));
            }
        }

        private static bool IsOn(bool force)
        {
            return force || Application.isEditor;
        }

        private static string Format(string tag, string message)
        {
            return $"[{tag}] {message}";
        }
    }

    /// <summary>
    /// One log category: every message carries the category name as its tag.
    /// </summary>
    public class LogCategory
    {
        private readonly string _tag;

        public LogCategory(string tag)
        {
            _tag = tag;
        }

        public void Info(string message, bool force = false)
        {
            Log.Info(_tag, message, force);
        }

        public void Warning(string message, bool force = false)
        {
            Log.Warning(_tag, message, force);
        }

        public void Error(string message, bool force = false)
        {
            Log.Error(_tag, message, force);
        }
    }
}
