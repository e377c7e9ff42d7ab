/*
 * Shows a popup that unlocks one feature for coins, chosen by an integer passed on open: 1 for
 * secret albums, 2 for live, 3 for the AI assistant. InitView reads that feature's cost from the
 * common config, fills the texts and binds the coin button. With too few coins the button opens
 * the buy-gold UI. Otherwise it deducts the coins, writes the feature's unlock flag, refreshes the
 * balance and opens the unlock tips UI. The subscribe and play buttons serve all three types and
 * vary only their tracking events, and each bound button closes the popup after acting.
 */
using FairyGUI;
using FGUI.LG_Unlock;
using PrivoVel;
using PrivoVel.Common.Extensions;
using NetKit = PrivoVel.NetKit;
namespace GartaZa
{
    /// <summary>
    /// Model with no state or listeners.
    /// </summary>
    public class SecretUnlockModel : BaseModel
    {
        protected override void OnInit() { }
        protected override void OnDispose() { }

        protected override void AddListener() { }

        protected override void RemoveListener()
        {

        }
    }
    public class SecretUnlockUI : BaseUI
    {
        private SecretUnlockUICtrl ctrl;
        private SecretUnlockModel model;
        private com_unlockView ui;
        /// <summary>
        /// Feature selector, 1 by default; it keeps its last value when the popup is reopened with
        /// null args.
        /// </summary>
        private int type = 1;
        public SecretUnlockUI(SecretUnlockUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "SecretUnlockUI";
            this.ctrl = ctrl;
        }
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_Unlock";
            uiInfo.assetName = "com_unlockView";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }
        protected override void OnInit()
        {

        }

        protected override void OnClose()
        {

        }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_unlockView;
        }

        protected override void OnOpenBefore(object args)
        {
            if (args != null)
            {
                type = (int)args;
            }
            InitView();
        }

        protected override void OnOpen(object args)
        {

        }

        protected override void OnHide()
        {

        }

        protected override void OnDisplay(object args)
        {

        }

        protected override void AddListener()
        {

        }

        protected override void RemoveListener()
        {

        }

        private void InitView()
        {
            ui.btn_close.SetClick(() => CtrlCloseUI());
            // UnlockSecret holds the coin cost first and the required level second, e.g. {500, 10}
            // shows 500 coins and level 10.
            if (type == 1)
            {
                NetKit.TrackKit.SendEvent(ADEventTrack.SecretAlbums, ADEventTrack.Property.secret_unlock, 1);
                int[] unlockData = ConfigSystem.GetCommonConf().UnlockSecret;
                ui.text_coin.SetVar("coin", unlockData[0].ToString()).FlushVars();
                ui.text_level.SetVar("lv", unlockData[1].ToString()).FlushVars();

                ui.btn_gold.title = unlockData[0].ToString();
                ui.btn_gold.SetClick(() =>
                {
                    // A short balance opens the buy-gold UI instead of unlocking, and the popup
                    // still closes below.
                    if (GameHelper.Get101() < unlockData[0])
                    {
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open, true);
                    }
                    else
                    {
                        // Setting IsUnlockSecret to 0 is how this path records the unlock. The
                        // coins are subtracted directly from DataMgr.Coin, and both refresh
                        // messages go out so balance displays update.
                        DataMgr.IsUnlockSecret.Value = 0;
                        DataMgr.Coin.Value -= unlockData[0];
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh);
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.UnlockTipsUI_Open, 1);
                        NetKit.TrackKit.SendEvent(ADEventTrack.SecretAlbums, ADEventTrack.Property.secret_coin, 1);
                        GameHelper.ShowTips("unlock_secret");
                    }
                    CtrlCloseUI();
                });
            }
            else if (type == 2)
            {
                // Same flow as type 1, reading the live cost and level from UnlockLive and writing
                // IsUnlockLive.
                var unlockData = ConfigSystem.GetCommonConf().UnlockLive;
                ui.text_coin.SetVar("coin", unlockData[0].ToString()).FlushVars();
                ui.text_level.SetVar("lv", unlockData[1].ToString()).FlushVars();

                ui.btn_gold.title = unlockData[0].ToString();
                ui.btn_gold.SetClick(() =>
                {
                    if (GameHelper.Get101() < unlockData[0])
                    {
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open, true);
                    }
                    else
                    {
                        DataMgr.IsUnlockLive.Value = 0;
                        DataMgr.Coin.Value -= unlockData[0];
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh);
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.UnlockTipsUI_Open, 2);
                        NetKit.TrackKit.SendEvent(ADEventTrack.Live, ADEventTrack.Property.live_coin, 1);
                        GameHelper.ShowTips("unlock_live");
                    }
                    CtrlCloseUI();
                });
            }
            else if (type == 3)
            {
                // The assistant has a single coin cost and no level text is filled, so the type
                // controller switches to page 1.
                ui.type.selectedIndex = 1;
                int unlockData = ConfigSystem.GetCommonConf().UnlockAIAssistant;
                ui.text_coin.SetVar("coin", unlockData.ToString()).FlushVars();

                ui.btn_gold.title = unlockData.ToString();
                ui.btn_gold.SetClick(() =>
                {
                    if (GameHelper.Get101() < unlockData)
                    {
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.BuygoldUI_Open, true);
                    }
                    else
                    {
                        DataMgr.IsUnlockChat.Value = 0;
                        DataMgr.Coin.Value -= unlockData;
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Gold_refresh);
                        BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.Update101);
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.UnlockTipsUI_Open, 3);
                        NetKit.TrackKit.SendEvent(ADEventTrack.Chat, ADEventTrack.Property.chat_coin, 1);
                        GameHelper.ShowTips("unlocked_assitant");
                    }
                    CtrlCloseUI();
                });
            }

            // Opens the VIP club and closes this popup, then sends a subscribe event whose key and
            // value match the type.
            ui.btn_subscribe.SetClick(() =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.VipClubViewUI_Open);
                CtrlCloseUI();
                string key = "";
                string value = "";
                if (type == 1)
                {
                    key = ADEventTrack.SecretAlbums;
                    value = ADEventTrack.Property.secret_sub;
                }
                else if (type == 2)
                {
                    key = ADEventTrack.Live;
                    value = ADEventTrack.Property.live_sub;
                }
                else if (type == 3)
                {
                    key = ADEventTrack.Chat;
                    value = ADEventTrack.Property.chat_sub;
                }
                NetKit.TrackKit.SendEvent(key, value, 1);
            });

            // Closes the live UI and dispatches OpenGame; type 1 tracks the secret-album play
            // event and both other types track the live play event.
            ui.btn_play.SetClick(() =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LiveUI_Close);
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.OpenGame);

                if (type == 1)
                {
                    NetKit.TrackKit.SendEvent(ADEventTrack.SecretAlbums, ADEventTrack.Property.secret_play, 1);
                }
                else
                {
                    NetKit.TrackKit.SendEvent(ADEventTrack.Live, ADEventTrack.Property.live_play, 1);

                }
                CtrlCloseUI();
            });
        }
    }
}
