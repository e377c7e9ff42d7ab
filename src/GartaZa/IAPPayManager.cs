/*
 * Connects the game's store purchases to TCJPLYRM1xJTSDKManager. On Start it subscribes to the
 * SDK's initialized and deliver events, then registers nine one-time products and three
 * subscriptions. Buy and subscribe calls log a click and start the SDK flow; a result that is not
 * a success only closes the pay wait UI. The pay-success message is sent only from the deliver
 * path. There, one-time products are announced at once, while subscriptions wait 7.5 seconds and
 * then raise VipLevel and VipExpirationTime from a fixed duration estimate. Ids outside the twelve
 * known ones are logged and dropped.
 */
using System;
using System.Collections;
using TCJPLYRM1xJTSDK;
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    /// A MonoBehaviour placed in a scene; Instance returns the object Awake registered, or searches
    /// the scene for one if Awake has not run yet.
    /// </summary>
    public class IAPPayManager : MonoBehaviour
    {
        private static IAPPayManager _instance;
        public static IAPPayManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    // FindObjectOfType returns null when no such object exists, so the lookup is
                    // simply repeated on the next read.
                    _instance = FindObjectOfType<IAPPayManager>();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Every check below compares ids by exact string equality, so a delivered id must match
        /// one of these values character for character.
        /// </summary>
        public static string PRODUCT_FIRST_GIFT = "comwelvatiagamegartazagift199";
        public static string PRODUCT_REMOVE_ADS = "comwelvatiagamegartazaremove299";
        public static string PRODUCT_PASS_BONUS = "comwelvatiagamegartazapass999";
        public static string PRODUCT_SPACE_BONUS = "comwelvatiagamegartazaspace24999";
        public static string PRODUCT_SHOP_1 = "comwelvatiagamegartazashop199";
        public static string PRODUCT_SHOP_2 = "comwelvatiagamegartazashop399";
        public static string PRODUCT_SHOP_3 = "comwelvatiagamegartazashop999";
        public static string PRODUCT_SHOP_4 = "comwelvatiagamegartazashop1999";
        public static string PRODUCT_SHOP_5 = "comwelvatiagamegartazashop3999";
        public static string PRODUCT_VIP_WEEK = "comwelvatiagamegartazasub999";         // VIP周卡
        public static string PRODUCT_VIP_MONTH = "comwelvatiagamegartazasub2999";       // VIP月卡
        public static string PRODUCT_VIP_YEAR = "comwelvatiagamegartazasub9999";        // VIP年卡

        private void Awake()
        {
            // A second copy destroys its own GameObject and returns before touching _instance, so
            // the first registered manager keeps handling SDK events.
            if (_instance != null && _instance != this)
            {
                Debug.LogWarning("[IAP IOS] 检测到多个 IAPGoogleManager 实例，销毁重复对象");
                Destroy(gameObject);
                return;
            }
            _instance = this;
        }

        private void Start()
        {
            InitIAP();
        }

        private void OnDestroy()
        {
            // Removal uses the same method groups that InitIAP added; removing a handler that was
            // never added does nothing.
            TCJPLYRM1xJTSDKManager.Instance.OnIAPInitialized -= HandleInitialized;
            TCJPLYRM1xJTSDKManager.Instance.OnIAPDeliver -= HandleDeliver;
        }

        private void InitIAP()
        {
            // Handlers are attached before the SDK's InitIAP call, so an initialization or
            // delivery event raised during that call still reaches this object.
            TCJPLYRM1xJTSDKManager.Instance.OnIAPInitialized += HandleInitialized;
            TCJPLYRM1xJTSDKManager.Instance.OnIAPDeliver += HandleDeliver;
            // The first array holds the one-time products and the second the three subscriptions.
            // ShowProductPrices and IsValidProduct repeat the same twelve ids, so a new product
            // must be added in all three places.
            TCJPLYRM1xJTSDKManager.Instance.InitIAP(
                new[] { PRODUCT_FIRST_GIFT, PRODUCT_REMOVE_ADS, PRODUCT_PASS_BONUS, PRODUCT_SPACE_BONUS,
                    PRODUCT_SHOP_1, PRODUCT_SHOP_2, PRODUCT_SHOP_3, PRODUCT_SHOP_4, PRODUCT_SHOP_5 },
                new[] { PRODUCT_VIP_WEEK, PRODUCT_VIP_MONTH, PRODUCT_VIP_YEAR });
        }

        private void OnInitCallback(bool success)
        {
            if (success)
            {
                Debug.Log("[IAP IOS] 初始化成功！");
                ShowProductPrices(); // 初始化成功后自动展示商品价格
            }
            else
            {
                Debug.LogError("[IAP IOS] 初始化失败，请检查网络或 App Store / Google Play 配置。");
            }
        }

        private void HandleInitialized(bool success)
        {
            OnInitCallback(success);
        }

        /// <summary>
        /// Asks the SDK for the price string of each of the twelve ids and logs "unknown" when it
        /// returns null; it runs automatically only after a successful initialization.
        /// </summary>
        public void ShowProductPrices()
        {
            foreach (var productId in new[] { PRODUCT_FIRST_GIFT, PRODUCT_REMOVE_ADS, PRODUCT_PASS_BONUS, PRODUCT_SPACE_BONUS,
                         PRODUCT_SHOP_1, PRODUCT_SHOP_2, PRODUCT_SHOP_3, PRODUCT_SHOP_4, PRODUCT_SHOP_5,
                         PRODUCT_VIP_WEEK, PRODUCT_VIP_MONTH, PRODUCT_VIP_YEAR })
            {
                string price = TCJPLYRM1xJTSDKManager.Instance.GetProductPrice(productId);
                Debug.Log("[IAP IOS] " + productId + " price: " + (price ?? "unknown"));
            }
        }

        /// <summary>
        /// The goods come through HandleDeliver; a purchase that is not paid only closes the pay
        /// wait.
        /// </summary>
        public void BuyProduct(string productId, string productName, Action onSuccess = null)
        {
            // The "click" event is sent before the SDK call, so it is recorded even when the
            // purchase later fails or is cancelled.
            PurchasingManager.SendEventClickByName(productId, "click");
            // The lambda captures productId and onSuccess so that the result is matched to this
            // request; onSuccess is separate from the later deliver event.
            TCJPLYRM1xJTSDKManager.Instance.BuyProduct(productId,
                (success, message) => OnPurchaseResult(productId, success, message, onSuccess));
        }

        public void SubscribeProduct(string productId, string subscriptionName, Action onSuccess = null)
        {
            PurchasingManager.SendEventClickByName(productId, "click");
            TCJPLYRM1xJTSDKManager.Instance.SubscribeProduct(productId,
                (success, message) => OnPurchaseResult(productId, success, message, onSuccess));
        }

        /// <summary>
        /// On success only onSuccess runs, and the wait UI is left for the deliver path to close.
        /// On any other result the wait UI is closed here.
        /// </summary>
        private void OnPurchaseResult(string productId, bool success, string message, Action onSuccess)
        {
            if (success)
            {
                onSuccess?.Invoke();
                return;
            }
            Debug.LogWarning("[IAP IOS] purchase not completed: " + productId + " " + message);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close, null);
        }

        /// <summary>
        /// Restored purchases are delivered through HandleDeliver.
        /// </summary>
        public void OnRestoreButtonClicked()
        {
            TCJPLYRM1xJTSDKManager.Instance.RestorePurchases((success, message) =>
            {
                Debug.Log("[IAP IOS] restore: " + success + " " + message);
            });
        }

        public void ShowSubscriptionInfo(string productId)
        {
            string info = TCJPLYRM1xJTSDKManager.Instance.GetSubscriptionInfo(productId);
            Debug.Log("[IAP IOS] subscription " + productId + ": " + (info ?? "none"));
        }

        /// <summary>
        /// Week, month and year map to levels 1, 2 and 3; any other id gives 0, which
        /// ProcessFallbackSubscription treats as failure.
        /// </summary>
        private int GetVipLevelByProductId(string productId)
        {
            if (productId == PRODUCT_VIP_WEEK) return 1;
            if (productId == PRODUCT_VIP_MONTH) return 2;
            if (productId == PRODUCT_VIP_YEAR) return 3;
            return 0;
        }

        private void HandleDeliver(string productId)
        {
            Debug.Log("[IAP IOS] 收到统一发货通知: " + productId);

            if (IsValidProduct(productId))
            {
                // Subscriptions take the delayed path, which writes the VIP data first; the wait
                // UI stays open until DispatchPaySuccess closes it.
                if (productId == PRODUCT_VIP_WEEK || productId == PRODUCT_VIP_MONTH || productId == PRODUCT_VIP_YEAR)
                {
                    StartCoroutine(DelayedGetSubscriptionInfo(productId));
                }
                else
                {
                    // 普通商品立即关闭支付加载界面并分发支付成功消息
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close, null);
                    Debug.Log("[IAP IOS] 发货通知: " + productId);
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.IAP_PAY_SUCCESS, productId);
                    // The "open" and "success" events follow the success message, in the same
                    // order DispatchPaySuccess uses.
                    PurchasingManager.SendEventClickByName(productId, "open");
                    PurchasingManager.SendEventClickByName(productId, "success");
                }
            }
            else
            {
                Debug.LogWarning("[IAP IOS] 非法商品ID，拒绝发货: " + productId);
            }
        }

        /// <summary>
        /// Waits maxRetries × waitTime = 5 × 1.5 = 7.5 seconds of scaled time before applying the
        /// fallback. WaitForSeconds does not advance while Time.timeScale is 0, and the coroutine
        /// stops if this object is disabled or destroyed.
        /// </summary>
        private System.Collections.IEnumerator DelayedGetSubscriptionInfo(string productId)
        {
            Debug.Log("[IAP IOS] 开始获取订阅信息: " + productId);

            Debug.Log("[IAP IOS] 订阅信息未就绪，开始重试...");
        
            int maxRetries = 5;
            float waitTime = 1.5f;
        
            for (int i = 0; i < maxRetries; i++)
            {
                yield return new WaitForSeconds(waitTime);
            }
        
            Debug.LogError("[IAP IOS] 无法获取订阅信息，使用降级方案");
        
            if (ProcessFallbackSubscription(productId))
            {
                // 降级成功，发送支付成功消息
                DispatchPaySuccess(productId);
            }
            else
            {
                // On this path the "open" event is still sent, but no pay-success message and no
                // "success" event.
                Debug.LogError("[IAP IOS] 降级方案也失败，支付成功消息将不分发，请检查配置");
                PurchasingManager.SendEventClickByName(productId, "open");
            }
        }
    
        /// <summary>
        /// Returns true only after both VIP fields are written; any exception during the writes is
        /// logged and becomes false.
        /// </summary>
        private bool ProcessFallbackSubscription(string productId)
        {
            try
            {
                Debug.LogWarning("[IAP IOS] 执行降级方案: " + productId);
            
                // 根据产品ID计算VIP等级
                int vipLevel = GetVipLevelByProductId(productId);
                if (vipLevel <= 0)
                {
                    Debug.LogError("[IAP IOS] 降级方案失败 - 无法获取VIP等级");
                    return false;
                }
            
                // 根据产品ID计算大致过期时间
                long estimatedExpireTime = GetEstimatedExpireTimestamp(productId);
                if (estimatedExpireTime <= 0)
                {
                    Debug.LogError("[IAP IOS] 降级方案失败 - 无法获取预估过期时间");
                    return false;
                }
            
                // Math.Max keeps a higher existing level and a later expiry. For example, a week
                // pass bought during an active year pass leaves level 3 and the year's end time. A
                // repeat purchase does not add to the time left: the new value is now plus the
                // duration, kept only if it is later.
                DataMgr.VipLevel.Value = System.Math.Max(DataMgr.VipLevel.Value, vipLevel);
                DataMgr.VipExpirationTime.Value = System.Math.Max(DataMgr.VipExpirationTime.Value, estimatedExpireTime);
            
                Debug.Log($"[IAP IOS] 降级方案成功 - 等级: {vipLevel}, 过期时间: {estimatedExpireTime}");
                return true;
            }
            catch (Exception e)
            {
                Debug.LogError("[IAP IOS] 降级方案异常: " + e.Message);
                return false;
            }
        }
    
        /// <summary>
        /// Week, month and year give 7, 30 and 365 days counted from the current UTC time; any
        /// other id gets 30 days.
        /// </summary>
        private long GetEstimatedExpireTimestamp(string productId)
        {
            // 根据产品类型计算预估过期时间
            TimeSpan duration;
        
            if (productId == PRODUCT_VIP_WEEK) 
                duration = TimeSpan.FromDays(7);
            else if (productId == PRODUCT_VIP_MONTH) 
                duration = TimeSpan.FromDays(30);
            else if (productId == PRODUCT_VIP_YEAR) 
                duration = TimeSpan.FromDays(365);
            else 
                duration = TimeSpan.FromDays(30); // 默认为月卡时长
        
            // The result is in Unix seconds; a month pass bought at time T gives T + 30 × 86,400 =
            // T + 2,592,000.
            return DateTimeOffset.UtcNow.Add(duration).ToUnixTimeSeconds();
        }
    
        /// <summary>
        /// Performs the same close, log, success message and two events as the one-time branch of
        /// HandleDeliver, here once the subscription's VIP data is set.
        /// </summary>
        private void DispatchPaySuccess(string productId)
        {
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.PayloadingUI_Close, null);
            Debug.Log("[IAP IOS] 支付成功并完成发货: " + productId);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.IAP_PAY_SUCCESS, productId);
            PurchasingManager.SendEventClickByName(productId, "open");
            PurchasingManager.SendEventClickByName(productId, "success");
        }

        /// <summary>
        /// Exact, case-sensitive match against the twelve configured ids; a null or unknown id
        /// returns false.
        /// </summary>
        private bool IsValidProduct(string productId)
        {
            return productId == PRODUCT_FIRST_GIFT ||
                   productId == PRODUCT_REMOVE_ADS ||
                   productId == PRODUCT_PASS_BONUS ||
                   productId == PRODUCT_SPACE_BONUS ||
                   productId == PRODUCT_SHOP_1 ||
                   productId == PRODUCT_SHOP_2 ||
                   productId == PRODUCT_SHOP_3 ||
                   productId == PRODUCT_SHOP_4 ||
                   productId == PRODUCT_SHOP_5 ||
                   productId == PRODUCT_VIP_WEEK ||
                   productId == PRODUCT_VIP_MONTH ||
                   productId == PRODUCT_VIP_YEAR;
        }
    }
}
