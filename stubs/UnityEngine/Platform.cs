// Stand-in for Unity's device and platform services: SystemInfo, GUIUtility (clipboard),
// AndroidJavaClass/AndroidJavaObject (only usable on Android, as in the editor), Input
// and Touch (no touches arrive from the engine here) and Ping (a real ICMP echo).
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string s_DeviceId;

        // DEVICE_UNIQUE_IDENTIFIER, else an id made once and kept in the persistent folder.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string fromSetting = Environment.GetEnvironmentVariable("DEVICE_UNIQUE_IDENTIFIER");
                if (!string.IsNullOrEmpty(fromSetting))
                {
                    return fromSetting;
                }
                string path = Path.Combine(Application.persistentDataPath, "DeviceId.txt");
                if (s_DeviceId != null && File.Exists(path))
                {
                    return s_DeviceId;
                }
                if (File.Exists(path))
                {
                    s_DeviceId = File.ReadAllText(path).Trim();
                }
                if (string.IsNullOrEmpty(s_DeviceId) || !File.Exists(path))
                {
                    s_DeviceId = Guid.NewGuid().ToString("N");
                    File.WriteAllText(path, s_DeviceId);
                }
                return s_DeviceId;
            }
        }

        public static string deviceModel
        {
            // A fixed text, unlike Unity, which reports the device's own model.
            get { return "Desktop PC"; }
        }

        public static string operatingSystem
        {
            get { return RuntimeInformation.OSDescription + (Environment.Is64BitOperatingSystem ? " 64bit" : string.Empty); }
        }
    }

    public static class GUIUtility
    {
        /// <summary>
        /// Kept in memory only; the system clipboard is never read or written, unlike in Unity.
        /// </summary>
        public static string systemCopyBuffer { get; set; } = string.Empty;
    }

    public class AndroidJavaObject : IDisposable
    {
        protected AndroidJavaObject()
        {
        }

        public void Call(string methodName, params object[] args)
        {
            throw new Exception("AndroidJavaObject is only available on Android");
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            throw new Exception("AndroidJavaObject is only available on Android");
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            throw new Exception("AndroidJavaObject is only available on Android");
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
            throw new Exception("AndroidJavaClass is only available on Android (class " + className + ")");
        }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
        public int tapCount { get; set; }
    }

    public static class Input
    {
        public static int touchCount
        {
            get { return 0; }
        }

        public static Vector3 mousePosition
        {
            // Always the origin here, unlike Unity, which reports the pointer's pixel position.
            get { return Vector3.zero; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        /// <summary>
        /// No mouse button ever reads as pressed here, whereas Unity reports the real buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }

    // Sends one ICMP echo in the background; isDone and time are updated on the host thread during
    // a frame. time is the round trip in ms, or -1 when there was no reply.
    public sealed class Ping
    {
        private bool m_IsDone;
        private int m_Time = -1;

        public Ping(string address)
        {
            EngineHost.Track(Task.Run(async () =>
            {
                int result = -1;
                try
                {
                    using (var ping = new System.Net.NetworkInformation.Ping())
                    {
                        var reply = await ping.SendPingAsync(address, 5000).ConfigureAwait(false);
                        if (reply.Status == System.Net.NetworkInformation.IPStatus.Success)
                        {
                            result = (int)reply.RoundtripTime;
                        }
                    }
                }
                catch (Exception)
                {
                    result = -1;
                }
                EngineHost.Post(() =>
                {
                    m_Time = result;
                    m_IsDone = true;
                });
            }));
        }

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public int time
        {
            get { return m_Time; }
        }
    }
}
