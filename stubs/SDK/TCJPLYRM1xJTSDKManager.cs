// Stand-in for the publisher SDK's TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager (ads, attribution,
// remote game config, event tracking, its H5 web view and cash-out): a plain stand-in, as these
// services are not rebuilt. It lives on a hidden GameObject and answers on a later frame:
// - the attribution callback given to RegistIosParam fires after Init with the int from the
//   environment variable GAME_ATTRIBUTION (default 0, organic);
// - rewarded and interstitial ads are always ready; showing one logs it, then reports it
//   watched and closed;
// - the remote game config and the cash-out service answer that nothing is available;
// - purchases: the store initializes, but no payment is taken, so every purchase and
//   subscription answers unpaid and nothing is delivered; there is no price list, no purchase to
//   restore and no subscription on record. Only PurchasesPaid, which nothing in the game or its
//   start sets, makes a purchase answer paid and then delivered.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace TCJPLYRM1xJTSDK
{
    public class TCJPLYRM1xJTSDKManager : MonoBehaviour
    {
        private const string AttributionVariable = "GAME_ATTRIBUTION";

        private static TCJPLYRM1xJTSDKManager _instance;

        private readonly TCJPLYRM1xJTSDKH5 _h5 = new TCJPLYRM1xJTSDKH5();
        private Action<int> _iosParamCallback;
        private bool _initialized;
        private bool _iapInitialized;

        /// <summary>
        /// Off, every purchase answers unpaid. Nothing in the game or its start sets it; a test
        /// that plays a purchase through does.
        /// </summary>
        public static bool PurchasesPaid;

        /// <summary>
        /// Raised once the store has initialized, with whether it did.
        /// </summary>
        public event Action<bool> OnIAPInitialized;

        /// <summary>
        /// Raised with the product id when a paid purchase or subscription is to be delivered.
        /// </summary>
        public event Action<string> OnIAPDeliver;

        public static string SdkVersion
        {
            get { return "1.0.0"; }
        }

        public static TCJPLYRM1xJTSDKManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    var go = new GameObject("TCJPLYRM1xJTSDKManager");
                    go.hideFlags = HideFlags.HideAndDontSave;
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<TCJPLYRM1xJTSDKManager>();
                }
                return _instance;
            }
        }

        public TCJPLYRM1xJTSDKH5 H5
        {
            get { return _h5; }
        }

        public void Init(string appKey, string configKey, Action<bool, string> gameConfig)
        {
            Debug.Log("[SDK] Init, game config \"" + configKey + "\"");
            _initialized = true;
            // No remote config service: the config request fails.
            EngineHost.Post(() => gameConfig?.Invoke(false, null));
            SendIosParam();
        }

        public void RegistIosParam(Action<int> callback)
        {
            _iosParamCallback = callback;
            if (_initialized)
            {
                SendIosParam();
            }
        }

        public bool IsInterReady()
        {
            return true;
        }

        public void ShowInter(string placement, Action onHidden)
        {
            Debug.Log("[SDK] Show interstitial ad: " + placement);
            EngineHost.Post(() => onHidden?.Invoke());
        }

        public void ShowAdmobInter(string placement, Action onHidden)
        {
            Debug.Log("[SDK] Show AdMob interstitial ad: " + placement);
            EngineHost.Post(() => onHidden?.Invoke());
        }

        public bool IsVideoReady()
        {
            return true;
        }

        // The ad counts as watched to the end: the result is true, then the ad closes.
        public void ShowRewardVideo(string placement, Action<bool> onResult, Action onClose)
        {
            Debug.Log("[SDK] Show rewarded video ad: " + placement);
            EngineHost.Post(() =>
            {
                onResult?.Invoke(true);
                onClose?.Invoke();
            });
        }

        public bool IsSplashReady()
        {
            return true;
        }

        public void ShowSplash(Action onClose)
        {
            Debug.Log("[SDK] Show splash ad");
            EngineHost.Post(() => onClose?.Invoke());
        }

        public string GetCountryCode()
        {
            return RegionInfo.CurrentRegion.TwoLetterISORegionName;
        }

        public void Track(string eventName, Dictionary<string, string> properties)
        {
            var parts = new List<string>();
            if (properties != null)
            {
                foreach (var p in properties)
                {
                    parts.Add(p.Key + "=" + p.Value);
                }
            }
            Debug.Log("[SDK] Track " + eventName + " {" + string.Join(", ", parts) + "}");
        }

        public void TrackLevelUp(int level)
        {
            Debug.Log("[SDK] Track level up " + level);
        }

        // No cash-out service: there are no configs or orders, and no order can be made.
        public void GetWithDrawConfigs(Action<bool, string> callback)
        {
            EngineHost.Post(() => callback?.Invoke(true, "[]"));
        }

        public void GetWithDrawOrders(Action<bool, string> callback)
        {
            EngineHost.Post(() => callback?.Invoke(true, "[]"));
        }

        public void CreateWithDrawOrder(string sceneId, PaymentTypeCode type, string email, string phoneCCode,
            string name, string account, Action<bool> callback)
        {
            Debug.Log("[SDK] Cash-out order for scene \"" + sceneId + "\" by " + type + " refused: no cash-out service");
            EngineHost.Post(() => callback?.Invoke(false));
        }

        public void InitIAP(string[] products, string[] subscriptions)
        {
            Debug.Log("[SDK] Init store: " + products.Length + " products, " + subscriptions.Length + " subscriptions");
            _iapInitialized = true;
            EngineHost.Post(() => OnIAPInitialized?.Invoke(true));
        }

        // No store catalogue answers here: a product has no price.
        public string GetProductPrice(string productId)
        {
            return null;
        }

        public void BuyProduct(string productId, Action<bool, string> onResult)
        {
            Purchase("product", productId, onResult);
        }

        public void SubscribeProduct(string productId, Action<bool, string> onResult)
        {
            Purchase("subscription", productId, onResult);
        }

        // No store account holds a purchase here, so there is nothing to restore.
        public void RestorePurchases(Action<bool, string> onResult)
        {
            Debug.Log("[SDK] Restore purchases: none on record");
            EngineHost.Post(() => onResult?.Invoke(false, "no purchases to restore"));
        }

        // No subscription is on record with the store.
        public string GetSubscriptionInfo(string productId)
        {
            return null;
        }

        private void Purchase(string kind, string productId, Action<bool, string> onResult)
        {
            if (!_iapInitialized)
            {
                Debug.Log("[SDK] Buy " + kind + " " + productId + ": the store is not initialized");
                EngineHost.Post(() => onResult?.Invoke(false, "store not initialized"));
                return;
            }
            if (!PurchasesPaid)
            {
                Debug.Log("[SDK] Buy " + kind + " " + productId + ": not paid");
                EngineHost.Post(() => onResult?.Invoke(false, "not paid"));
                return;
            }
            Debug.Log("[SDK] Buy " + kind + " " + productId + ": paid");
            EngineHost.Post(() =>
            {
                onResult?.Invoke(true, null);
                OnIAPDeliver?.Invoke(productId);
            });
        }

        private void SendIosParam()
        {
            Action<int> callback = _iosParamCallback;
            if (callback == null)
            {
                return;
            }
            _iosParamCallback = null;
            int attribution = ReadAttribution();
            EngineHost.Post(() => callback(attribution));
        }

        private static int ReadAttribution()
        {
            string value = Environment.GetEnvironmentVariable(AttributionVariable);
            if (string.IsNullOrEmpty(value))
            {
                return 0;
            }
            if (int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int attribution))
            {
                return attribution;
            }
            Debug.LogWarning("[SDK] " + AttributionVariable + " is not an integer: \"" + value + "\"; 0 is used");
            return 0;
        }
    }
}
