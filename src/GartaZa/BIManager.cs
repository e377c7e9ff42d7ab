/*
 * Reports analytics events. Properties are serialized to JSON with Newtonsoft and handed to the
 * iOS bridge together with the event name, and the same payload is logged. A lazily created
 * component that persists across scenes is the single access point.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace GartaZa
{
    public class BIManager : MonoBehaviour
    {
        private static BIManager _instance;
        public static BIManager Instance
        {
            get
            {
                // Unity's overloaded null check also treats a destroyed instance as null, so a
                // fresh GameObject is created in that case.
                if (_instance == null)
                {
                    GameObject go = new GameObject("BIManager");
                    DontDestroyOnLoad(go);
                    _instance = go.AddComponent<BIManager>();
                }
                return _instance;
            }
        }
        
        public void TrackEvent(string eventName, Dictionary<string, object> properties = null)
        {
            // Null properties become an empty dictionary, so the bridge receives "{}" rather than
            // "null".
            if (properties == null)
            {
                properties = new Dictionary<string, object>();
            }
            BrigdeIOS.TrackProduct(eventName, JsonConvert.SerializeObject(properties));
            Debug.Log($"[BI] 事件上报: {eventName}, 属性={JsonConvert.SerializeObject(properties)}");
        }
        
        public void TrackAdEvent(string eventName, string adType, string placementId = null,
            string networkFirmId = null, double revenue = 0, string scene = null, string currency = "USD")
        {
        }

        public void TrackPurchase(double revenue, string currency, string payType, string itemId, string status, string itemName = null, string msg = null)
        {
        }

        public void TrackPageView(string pageName)
        {
            // Page views are sent as the "page_view_customize" event, with the page name under
            // "page_name".
            var properties = new Dictionary<string, object>()
            {
                { "page_name", pageName }
            };
            TrackEvent("page_view_customize", properties);
        }

        public void TrackABConfig(int responseTime)
        {
        }
    }
}
