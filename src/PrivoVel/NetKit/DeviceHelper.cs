using UnityEngine;

namespace PrivoVel.NetKit
{
    public static class DeviceHelper
    {
        /// <summary>
        /// The id the server knows this device by. The editor plays as the given test device, so
        /// a run in the editor logs in as the same player every time.
        /// </summary>
        public static string GetDeviceID(string editorDeviceId)
        {
#if UNITY_EDITOR
            return editorDeviceId;
#else
            return SystemInfo.deviceUniqueIdentifier;
#endif
        }
    }
}
