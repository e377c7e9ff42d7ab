/*
 * Shows a popup saying a feature was unlocked, chosen by an int passed on opening: 1, 2 or 3.
 * OnOpenBefore picks the localized text key, sets the matching DataMgr flag from 0 to 1 and sends
 * a tracking event. It then wires both buttons to OnClick, which for type 2 also opens the live
 * view before closing the popup.
 */
using FGUI.ZM_Toast_23;
using PrivoVel.NetKit;
namespace GartaZa
{
    public class UnlockTipsUI : BaseUI
    {
        private UnlockTipsUICtrl ctrl;
        private UnlockTipsModel model;
        private com_unclok_tips ui;
        /// <summary>
        /// Kept from the open argument so OnClick can tell type 2 apart; it stays 0 until the popup
        /// is opened with args.
        /// </summary>
        private int _type;
        public UnlockTipsUI(UnlockTipsUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "UnlockTipsUI";
            this.ctrl = ctrl;
        }


        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Toast_23";
            uiInfo.assetName = "com_unclok_tips";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }

        protected override void OnInit() { }
        protected override void OnClose() { }

        protected override void OnBind()
        {
            this.ui = this.baseUI as com_unclok_tips;
        }

        protected override void OnOpenBefore(object args)
        {
            // With null args the method returns early, so the text is not set and the buttons are
            // not wired.
            if (args == null)
            {
                return;
            }
            // args must be a boxed int, or the cast throws.
            _type = (int)args;
            string content = null;
            if (_type == 1)//秘籍
            {
                content = "unlocked_secret";
            }
            else if (_type == 2)//直播
            {
                content = "unlocked_live";
            }
            else if (_type == 3)//助手
            {
                content = "unlocked_assitant";
            }
            // A type other than 1 to 3 leaves content null, and it is still passed to
            // Language.GetContent.
            ui.text_tips.text = Language.GetContent(content);
            if (_type == 1)//秘籍
            {
                // The flag is written only when it is 0, so any other stored value is kept.
                if (DataMgr.IsUnlockSecret.Value == 0)
                {
                    DataMgr.IsUnlockSecret.Value = 1;
                }
            }
            else if (_type == 2)//直播
            {
                if (DataMgr.IsUnlockLive.Value == 0)
                {
                    DataMgr.IsUnlockLive.Value = 1;
                }
            }
            else if (_type == 3)//助手
            {
                if (DataMgr.IsUnlockChat.Value == 0)
                {
                    DataMgr.IsUnlockChat.Value = 1;
                }
            }
            string event_name = null;
            if (_type == 1)//秘籍
            {
                event_name = ADEventTrack.Property.secret_albums_unclock;
            }
            else if (_type == 2)//直播
            {
                event_name = ADEventTrack.Property.live_unclock;
            }
            else if (_type == 3)//助手
            {
                event_name = ADEventTrack.Property.chat_unclock;
            }
            // For a type other than 1 to 3, event_name stays null and the event is still sent.
            TrackKit.SendEvent(ADEventTrack.Special, event_name, 1);
            InitView();
        }

        protected override void OnOpen(object args) { }
        protected override void OnHide() { }
        protected override void OnDisplay(object args) { }

        protected override void AddListener() { }

        protected override void RemoveListener() { }

        #region 方法
        private void InitView()
        {
            // Both buttons share OnClick, so closing a type 2 popup with either button also opens
            // the live view.
            ui.btn_go.SetClick(OnClick);
            ui.btn_close.SetClick(OnClick);
        }

        private void OnClick()//点击
        {
            if (_type == 2)//直播
            {
                uiCtrlDispatcher.Dispatch(UICtrlMsg.LiveUI_Open);
            }
            uiCtrlDispatcher.Dispatch(UICtrlMsg.UnlockTipsUI_Close);
        }
        #endregion
    }
}
