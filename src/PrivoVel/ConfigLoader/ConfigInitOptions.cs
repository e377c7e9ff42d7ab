using System;

namespace PrivoVel.ConfigLoader
{
    public class ConfigInitOptions
    {
        /// <summary>
        /// Name of the config document; it is fetched from {CdnUrl}{Setting}.json.
        /// </summary>
        public string Setting;

        public string CdnUrl;

        /// <summary>
        /// Called once when loading ends, with Successful or the failure.
        /// </summary>
        public Action<ConfigLoaderState> OnComplete;

        /// <summary>
        /// Called for each error with its name and message, before OnComplete.
        /// </summary>
        public Action<string, string> OnError;

        /// <summary>
        /// Called after the marked tables are read, to read the keys no class is marked with
        /// (ConfigLoader.GetJsonKeys / TryGetJsonValue); the values it builds go in by AddConfig.
        /// </summary>
        public Action OnHandleUnmarkedConfig;
    }
}
