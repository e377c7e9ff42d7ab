/*
 * Wraps an ad SDK manager for interstitial and rewarded video ads. Init registers an iOS parameter
 * callback that sets the app's attribution and dispatches a login message, then initialises the
 * SDK with a config callback that only logs. Both show methods check readiness first and report
 * false at once when no ad is ready. When an ad is ready, the caller is told the outcome only
 * after a short DOTween delay following the SDK's callback. ShowVideo keeps its callback and
 * placement in static fields shared by all calls, and IsOpenAd short-circuits it to success.
 */
using DG.Tweening;
using PrivoVel;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Events;

namespace GartaZa
{
    public class MaxADKit 
    {
        /// <summary>
        /// When true, ShowVideo reports success at once and skips both tracking and the SDK.
        /// </summary>
        public static bool IsOpenAd = false;
        /// <summary>
        /// Holds the callback from the latest ShowVideo call. The SDK result goes to whatever this
        /// field holds when the delayed call fires, so a newer ShowVideo call made before then
        /// receives it.
        /// </summary>
        public static UnityAction<bool> onVideoAdCompleted = null;
        private static string _placement = "";
        private static Coroutine _waitForVideoAd = null;
        public static void Init()
        {
            TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.Instance.RegistIosParam(i =>
            {
                // Any value other than 0 counts as non_organic, for example 1 or -1.
                SuperApplication.Instance.attribution = i == 0 ? "organic" : "non_organic";
                Debug.Log($"ios ab param : {i}  attribution=== {SuperApplication.Instance.attribution}");
                BaseDispatcher<NetworkDispatcher, uint, object>.Instance.Dispatch(NetworkMsg.Login, null);
            });

            // Local function passed to the SDK as its config callback; it only logs the result
            // flag and the config text.
            void GameConfig(bool result, string config)
            {
                Debug.Log($"************* game config result : {result}, config : {config}");
            }
            
            // The iOS parameter callback is registered before Init is called.
            TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.Instance.Init(null, null, GameConfig);
        }
        
        /// <summary>
        /// 检测插屏广告准备状态
        /// </summary>
        /// <returns>准备好true; 未准备好false </returns>
        public static bool CheckInterstitialReady()
        {
            return TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.Instance.IsInterReady();
        }
        /// <summary>
        /// 显示插屏广告
        /// </summary>
        public static void ShowInterstitial(string placement = "DefaultInterstitial",
            UnityAction<bool> onCompleted = null)
        {
            // If no ad is ready, onCompleted gets false synchronously, before ShowInterstitial
            // returns. If one is ready, true arrives later through the SDK callback.
            if (CheckInterstitialReady())
            {
                Debug.Log("广告已经准备好，播放");
                TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.Instance.ShowInter(placement, ()=>
                {
                    // The 0.1 second DOTween delay runs the caller's callback after the SDK
                    // callback has returned, not inside it.
                    DOVirtual.DelayedCall(0.1f, () =>
                    {
                        onCompleted?.Invoke(true);
                    });
                    
                });
                
            }
            else
            {
                Debug.Log("广告未准备好，不播放");
                onCompleted?.Invoke(false);
            }
        }
        
        /// <summary>
        /// 检测视频广告准备状态
        /// </summary>
        /// <returns>准备好true; 未准备好false </returns>
        public static bool CheckRewardedReady()
        {
            return TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.Instance.IsVideoReady();
        }
        /// <summary>
        /// 显示视频广告
        /// </summary>
        public static void ShowVideo(string placement = "DefaultVideo",
            UnityAction<bool> onCompleted = null)
        {
            // Both fields are set before the IsOpenAd check, so even the short-circuit path
            // replaces the stored callback and placement.
            onVideoAdCompleted = onCompleted;
            _placement = placement;
            if (IsOpenAd)
            {
                onVideoAdCompleted?.Invoke(true);
                return;
            }
            // 看广告人数
            TrackKit.SendEvent(VideoBehaviorTrack.Event, VideoBehaviorTrack.Property.watch_ad_people, 1);
            // 激励视频触发总数
            TrackKit.SendEvent(VideoBehaviorTrack.Event, VideoBehaviorTrack.Property.Rewarded_videos_trigger_number, 1);
            // Both tracking events are sent before readiness is checked, so they count every
            // request that gets past IsOpenAd, including those where no video plays.
            if (CheckRewardedReady())
            {
                // Uses the stored _placement. The first callback carries the SDK's result flag;
                // the second logs the close and may chain an interstitial.
                TCJPLYRM1xJTSDK.TCJPLYRM1xJTSDKManager.Instance.ShowRewardVideo(_placement, b =>
                {
                    DOVirtual.DelayedCall(0.1f, () =>
                    {
                        // Reads the static field when the delay fires, not when the ad started.
                        onVideoAdCompleted?.Invoke(b);
                    });
                    
                }, () =>
                {
                    // The delay here is 0.2 s against 0.1 s for the result, so if the SDK fires
                    // both callbacks together, the caller hears the result before any interstitial
                    // is considered.
                    DOVirtual.DelayedCall(0.2f, () =>
                    {
                        Debug.Log("激励广告关闭");
                        // The integer Random.Range(0, 100) yields 0 to 99, so rewardinsertion acts
                        // as a percentage: 30 gives a 30% chance, 0 never triggers, and 100 or
                        // more always does. The gift switch must also be on and is_get_removead
                        // must be false.
                        if (GameHelper.IsGiftSwitch() && !SaveData.GetSaveObject().is_get_removead && Random.Range(0, 100) < GameHelper.GetCommonModel().rewardinsertion)
                        {
                            TrackKit.SendEvent(ADEventTrack.Event, ADEventTrack.Property.afterRewardAdShow, 1);
                            GameHelper.ShowInterstitial("AfterReward");
                        }
                    });
                });
            }
            else
            {
                // When no video is ready, the caller gets false at once, with no delay.
                onVideoAdCompleted?.Invoke(false);
            }
        }
    }
}
