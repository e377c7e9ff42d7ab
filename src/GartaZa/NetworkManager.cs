using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;
using GartaZa;
using PrivoVel.NetKit;

namespace GartaZa
{
    /// <summary>
    /// Net 管理器
    /// </summary>
    public class NetworkManager : BaseUnityManager<NetworkManager>
    {
#if UNITY_EDITOR
        public const string DomainRelease = "release.example";
        public static readonly string DomainReleaseUrl = "https://release.example/api/";
#else
        public const string DomainRelease = "release.example";
        public static readonly string DomainReleaseUrl = "https://release.example/api/";
#endif
        public const string DomainDebugUrl = "https://debug.example/api/";

        public static string crazyUrl
        {
            get
            {
                return DomainDebugUrl;
            }
        }

        public const string identifier = "com.telberen.legend";

        private LoginSystem loginSystem;

        private ConfigSystem configSystem;

        private PlayDataSystem playDataSystem;

        public static bool haveSimCard = false;


        public override void Init()
        {
            InitSystem();
            
        }

        private void InitSystem()
        {
            loginSystem = new LoginSystem(true);
            configSystem = new ConfigSystem(true);
            playDataSystem = new PlayDataSystem(true);
        }
    }
}
