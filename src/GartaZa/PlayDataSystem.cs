/*
 * Serves two messages: GetPlayData fetches the player's stored data, and SavePlayData turns a
 * dictionary into a save request. A successful fetch initializes the local preferences from the
 * returned JSON and only then dispatches GetConfig, so config loading follows player data. A
 * failed fetch is logged and dispatches nothing further.
 */
using System.Collections.Generic;
using PrivoVel.NetKit;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// 玩家数据相关
    /// </summary>
    public class PlayDataSystem : BaseSystem
    {
        public PlayDataSystem(bool isAutoInit = true)
        {
            if (isAutoInit) Init();
        }

        public sealed override void Init()
        {
            base.Init();
            AddListener();
        }

        private void AddListener()
        {
            NetworkDispatcher.Instance.AddListener(NetworkMsg.GetPlayData, OnRequestPlayData);
            NetworkDispatcher.Instance.AddListener(NetworkMsg.SavePlayData, OnRequestSavePlayData);
        }

        private void RemoveListener()
        {
            NetworkDispatcher.Instance.RemoveListener(NetworkMsg.GetPlayData, OnRequestPlayData);
            NetworkDispatcher.Instance.RemoveListener(NetworkMsg.SavePlayData, OnRequestSavePlayData);
        }

        private void OnRequestPlayData(object args)
        {
            NetApi.RequestPlayerData((isSuccess, json) =>
            {
                if (isSuccess)
                {
                    DataMgr.InitPreferences(json);
                    NetworkDispatcher.Instance.Dispatch(NetworkMsg.GetConfig);
                }
                else
                {
                    Debug.LogError("OnRequestPlayData isError " + json);
                }
            });
        }

        private void OnRequestSavePlayData(object obj)
        {
            // A null payload or one that is not a Dictionary<string, object> is ignored without
            // error.
            if (obj != null)
            {
                var dict = obj as Dictionary<string, object>;
                if (dict == null)
                {
                    return;
                }

                // The version defaults to 1 when data_ver is absent. A value that is present must
                // be boxed as a long, because the unboxing cast throws for any other numeric type.
                long version = 1;
                if (dict.TryGetValue("data_ver", out var ver))
                {
                    if (version != 0)
                    {
                        version = (long) ver;
                    }
                }

                // The whole dictionary, data_ver included, is serialized into the request's Data.
                var json = PrivoVel.Common.Helper.SerializeHelper.ToJson<Dictionary<string, object>>(dict);
                var requestData = new PrivoVel.NetKit.RequestSavePlayData
                {
                    Version = (version),
                    Data = json
                };
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            RemoveListener();
        }
    }
}
