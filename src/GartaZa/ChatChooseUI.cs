/*
 * Popup for choosing one of three chat partners. Buttons btn_0, btn_1 and btn_2 share one unlock
 * gate and, once it passes, ask for ChatUI with index 0, 1 or 2. The coin label and the three red
 * dots are drawn on open. They are redrawn when Gold_refresh or RefreshRedDot is dispatched,
 * through listeners that AddListener and RemoveListener keep paired.
 */
using FGUI.LG_AIchat;
using FGUI.ZM_Common_01;
using PrivoVel.Common;
using PrivoVel.Common.Extensions;
using Newtonsoft.Json;
using UnityEngine;

namespace GartaZa
{
    public class ChatChooseUI : BaseUI
    {
        private ChatChooseUICtrl ctrl;
        private ChatChooseModel model;
        private com_chatChoose ui;

        public ChatChooseUI(ChatChooseUICtrl ctrl) : base(ctrl)
        {
            uiName = "ChatChooseUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_AIchat";
            uiInfo.assetName = "com_chatChoose";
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
            ui = baseUI as com_chatChoose;
        }
        protected override void OnOpenBefore(object args)
        {
            // The gold button moves by the safe-area y offset less 15, e.g. an offset of 44 adds
            // 29 to its y; a zero offset leaves it alone.
            if (Screen.safeArea.y != 0)
            {
                ui.btn_gold.y += Screen.safeArea.y - 15;
            }
            InitView();
            CommonExpand.SetClick(ui.btn_close, () => { uiCtrlDispatcher.Dispatch(UICtrlMsg.ChatChooseUI_Close); });
            RefreshRed();
            CommonExpand.SetClick(ui.btn_0, () =>
            {
                // Gate: IsUnlockChat below zero without the UnlockAssitant VIP privilege opens
                // SecretUnlockUI, and exactly zero opens UnlockTipsUI, both with argument 3. Any
                // other case opens ChatUI, so -1 with the privilege, or any positive value, goes
                // straight to the chat.
                if (DataMgr.IsUnlockChat.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockAssitant.As<int>()))
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.SecretUnlockUI_Open, 3);
                }
                else if (DataMgr.IsUnlockChat.Value == 0)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.UnlockTipsUI_Open, 3);
                }
                else
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.ChatUI_Open, 0);
                }
            });
            CommonExpand.SetClick(ui.btn_1, () =>
            {
                // Same gate as btn_0; only the ChatUI index, 1, differs.
                if (DataMgr.IsUnlockChat.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockAssitant.As<int>()))
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.SecretUnlockUI_Open, 3);
                }
                else if (DataMgr.IsUnlockChat.Value == 0)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.UnlockTipsUI_Open, 3);
                }
                else
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.ChatUI_Open, 1);
                }
            });
            CommonExpand.SetClick(ui.btn_2, () =>
            {
                // Same gate again, opening ChatUI with index 2.
                if (DataMgr.IsUnlockChat.Value < 0 && !GameHelper.GetVipPrivilege(Subscription.UnlockAssitant.As<int>()))
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.SecretUnlockUI_Open, 3);
                }
                else if (DataMgr.IsUnlockChat.Value == 0)
                {
                    BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch((uint)UICtrlMsg.UnlockTipsUI_Open, 3);
                }
                else
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.ChatUI_Open, 2);
                }
            });
        }
        /// <summary>
        /// Takes an unused object so it can serve as a dispatcher listener. N0 formats the coin
        /// total with group separators and no decimals, e.g. 12345 as 12,345 under a comma-grouping
        /// culture.
        /// </summary>
        public void SetTopCurr(object a = null)
        {
            var item = ui.btn_gold as com_gold;
            item.text_gold.text = $"{DataMgr.Coin.Value:N0}";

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
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener((uint)GameMsg.Gold_refresh, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener((uint)GameMsg.RefreshRedDot, RefreshRed);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener((uint)GameMsg.Gold_refresh, SetTopCurr);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener((uint)GameMsg.RefreshRedDot, RefreshRed);
        }
        /// <summary>
        /// The argument is ignored; each dot shows ChatHelper.GetChatRed for its index. ChatUI
        /// clears its partner's flag on close and dispatches RefreshRedDot, which reaches this
        /// method while the popup listens.
        /// </summary>
        void RefreshRed(object isShow = null)
        {
            ui.btn_0.red.visible = ChatHelper.GetChatRed(0);
            ui.btn_1.red.visible = ChatHelper.GetChatRed(1) ;
            ui.btn_2.red.visible = ChatHelper.GetChatRed(2) ;
        }
        private void InitView()
        {
            SetTopCurr();
        }
    }
}
