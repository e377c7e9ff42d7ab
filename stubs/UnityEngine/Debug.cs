// Stand-in for Unity's UnityEngine.Debug and LogType: writes log lines to the console (errors to
// standard error) and raises Application.logMessageReceived.
using System;
using System.Globalization;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        private static readonly object s_Lock = new object();

        public static void Log(object message)
        {
            Write(LogType.Log, ToText(message), null);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write(LogType.Log, string.Format(CultureInfo.InvariantCulture, format, args), null);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, ToText(message), null);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, ToText(message), null);
        }

        public static void LogException(Exception exception)
        {
            if (exception == null)
            {
                return;
            }
            Write(LogType.Exception, exception.GetType().FullName + ": " + exception.Message, exception.StackTrace);
        }

        private static string ToText(object message)
        {
            if (message == null)
            {
                return "Null";
            }
            if (message is IFormattable f)
            {
                return f.ToString(null, CultureInfo.InvariantCulture);
            }
            return message.ToString();
        }

        private static void Write(LogType type, string text, string stackTrace)
        {
            lock (s_Lock)
            {
                switch (type)
                {
                    case LogType.Log:
                        Console.Out.WriteLine(text);
                        break;
                    case LogType.Warning:
                        Console.Out.WriteLine("Warning: " + text);
                        break;
                    default:
                        Console.Error.WriteLine((type == LogType.Exception ? "Exception: " : "Error: ") + text);
                        if (!string.IsNullOrEmpty(stackTrace))
                        {
                            Console.Error.WriteLine(stackTrace);
                        }
                        break;
                }
            }
            // As in Unity, logMessageReceived hears only the messages logged on the main thread.
            if (EngineHost.OnHostThread)
            {
                Application.RaiseLog(text, stackTrace ?? string.Empty, type);
            }
        }
    }
}
