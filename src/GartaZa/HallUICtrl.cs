/*
 * Runs the main hall window and keeps it in step with currency and config changes. It opens or
 * closes one HallUI when its two dispatcher messages arrive, and passes coin and ticket update
 * payloads on to the open window. When an update completes, it copies the stored totals into
 * HallModel. It also counts ticks of HallManager's UpdateSecondEvent, and every 301st tick it
 * posts a "settingRefresh" request. If the returned setting differs from the stored config file
 * name, it records the new setting and dispatches a config fetch. Every subscription made in
 * AddListener has a matching removal in RemoveListener, and the two lists must stay paired.
 */
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;

namespace GartaZa
{
    public class HallUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.MainUI_Open;
        private uint closeUIMsg = UICtrlMsg.MainUI_Close;

        /// <summary>
        /// Holds the open window, or null when none is open. OpenUI builds a window only while this
        /// is null, so repeated open messages never stack windows.
        /// </summary>
        private HallUI ui;

        private HallModel model;

        #region Protected Methods

        protected override void OnInit()
        {
            // The model is looked up by type name. It must be registered before any completion
            // handler runs, because those handlers write to it without a null check.
            model = moduleManager.GetModel(nameof(HallModel)) as HallModel;
        }

        protected override void OnDispose()
        {
        }

        #endregion // Protected Methods

        #region Public Methods

        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new HallUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            // The isClose check stops an already closing window from being closed twice. The
            // reference is cleared in every case, so the next OpenUI builds a fresh window.
            if ((ui != null) && (!ui.isClose))
            {
                ui.Close();
            }

            ui = null;
        }

        public override uint GetOpenUIMsg(string uiName)
        {
            // Every uiName gets the same message, because this controller handles only one window.
            return openUIMsg;
        }

        public override uint GetCloseUIMsg(string uiName)
        {
            return closeUIMsg;
        }

        #endregion

        #region AddListener

        protected override void AddListener()
        {
            uiCtrlDispatcher.AddListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.AddListener(closeUIMsg, CloseUI);
            GameDispatcher.Instance.AddListener(GameMsg.Update101, OnUpdate101);
            GameDispatcher.Instance.AddListener(GameMsg.Update101Completed, OnUpdate101Completed);
            GameDispatcher.Instance.AddListener(GameMsg.Update102, OnUpdate102);
            GameDispatcher.Instance.AddListener(GameMsg.Update102Completed, OnUpdate102Completed);
            GameDispatcher.Instance.AddListener(GameMsg.RefreshConfig, UpdateRefresh);
            // RefreshConfig runs on every UpdateSecondEvent. The matching -= in RemoveListener
            // must stay, or the singleton keeps calling into this controller after teardown.
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent += RefreshConfig;
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CloseUI);
            GameDispatcher.Instance.RemoveListener(GameMsg.Update101, OnUpdate101);
            GameDispatcher.Instance.RemoveListener(GameMsg.Update102, OnUpdate102);
            GameDispatcher.Instance.RemoveListener(GameMsg.Update101Completed, OnUpdate101Completed);
            GameDispatcher.Instance.RemoveListener(GameMsg.Update102Completed, OnUpdate102Completed);
            GameDispatcher.Instance.RemoveListener(GameMsg.RefreshConfig, UpdateRefresh);
            SingletonUnity<HallManager>.Instance.UpdateSecondEvent -= RefreshConfig;
        }

        protected override void AddServerListener()
        {
            
        }

        protected override void RemoveServerListener()
        {
        }
        
        private void OnUpdate101(object obj)
        {
            // Null payloads are dropped. The null-conditional call skips the forward when no
            // window is open.
            if (obj != null)
            {
                ui?.OnUpdate101(obj);
            }
        }
        
        private void OnUpdate101Completed(object obj = null)
        {
            // The displayed coin figure is synced to the stored total only when IsShowRewardFly101
            // is false. The window is then refreshed with -1.
            if (!DataMgr.IsShowRewardFly101.Value)
            {
                var sum = DataMgr.Coin.Value;
                model.showCoin = sum;
                ui?.Set101(-1);
            }
        }
        
        private void OnUpdate102(object obj)
        {
            if (obj != null)
            {
                ui?.OnUpdate102(obj);
            }
        }
        
        private void OnUpdate102Completed(object obj = null)
        {
            // Same rule as the coin case: the ticket total is copied into showDollar only when
            // IsShowRewardFly102 is false. The window is not refreshed here.
            if (!DataMgr.IsShowRewardFly102.Value)
            {
                var value = DataMgr.Ticket.Value;
                model.showDollar = value;
                var length = DataMgr.MakeupTaskHistory.Value.Count;
            }
        }

        public void UpdateRefresh(object obj = null)
        {

        }

        /// <summary>
        /// _lastUpdateTime counts calls, not seconds, and _countTime is the threshold. Starting
        /// from 0, calls 1 to 300 leave early. Call 301 resets the counter to 0 and posts, so one
        /// request goes out per 301 calls.
        /// </summary>
        private float _countTime = 300;
        private int _lastUpdateTime = 0;

        private void RefreshConfig()
        {
            _lastUpdateTime = _lastUpdateTime + 1;
            if (_lastUpdateTime <= _countTime)
            {
                return;
            }

            // The counter is reset before the request is posted. A failed or unchanged response
            // therefore waits a full cycle before the next attempt.
            _lastUpdateTime = 0;
            NetKit.Instance.Post<LoginModel>("settingRefresh", null, (response) =>
            {
                // This is the config file name saved on the device, which is compared with the
                // server's current Setting.
                var configFileName = UnityEngine.PlayerPrefs.GetString("configFileName");
                if (!response.IsSuccess)
                {
                    return;
                }

                // When the setting is unchanged, nothing happens. Otherwise the login model takes
                // the new setting and GetConfig is dispatched with 2.
                if (configFileName.Equals(response.Data.Setting))
                {
                    return;
                }

                GameHelper.GetLoginModel().Setting = response.Data.Setting;
                NetworkDispatcher.Instance.Dispatch(NetworkMsg.GetConfig, 2);
            });
        }

        #endregion
    }
}
