using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace PrivoVel.NetKit
{
    /// <summary>
    /// The game's build settings, read once from the JSON text assets Resources/Settings/GameConfig
    /// and Resources/Settings/NetworkConfig.
    /// </summary>
    public static class ConfigManager
    {
        private static GameConfig _gameConfig;
        private static NetworkConfig _networkConfig;

        public static GameConfig GameConfig => _gameConfig ??= Load<GameConfig>("Settings/GameConfig");

        public static NetworkConfig NetworkConfig => _networkConfig ??= Load<NetworkConfig>("Settings/NetworkConfig");

        private static T Load<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(Resources.Load<TextAsset>(path).text);
        }
    }

    public class GameConfig
    {
        /// <summary>
        /// A release build talks to releaseHost and encrypts its requests; otherwise debugHost and
        /// plain text are used.
        /// </summary>
        public bool isRelease;

        public string packageName;
    }

    public class NetworkConfig
    {
        /// <summary>
        /// Hosts as "name[:port]"; requests go to https://{host}/api/{path}.
        /// </summary>
        public string debugHost;

        public string releaseHost;

        public ConnectionMode connectionMode;

        /// <summary>
        /// Addresses NetChecker probes to learn whether the network is up.
        /// </summary>
        public List<string> checkUrls = new List<string>();

        public List<string> pingAddresses = new List<string>();
    }
}
