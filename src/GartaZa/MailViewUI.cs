/*
 * Mail popup that shows the coin total and one mail entry stamped with the login model's RegTime.
 * OnOpenBefore creates the entry and shifts the gold panel for the safe area. InitView then fills
 * the entry and adds it to list_mail, and clicking it toggles its status controller between 0 and
 * 1. MailViewModel has no behavior of its own.
 */
using UnityEngine;
using FairyGUI;
using DG.Tweening;
using System;

namespace GartaZa
{
    public class MailViewModel : BaseModel
    {
        protected override void OnInit()
        {

        }

        protected override void OnDispose()
        {

        }

        protected override void AddListener()
        {

        }

        protected override void RemoveListener()
        {

        }
    }

    public class MailViewUI : BaseUI
    {
        private MailViewUICtrl ctrl;
        private SignInViewModel model;

        FGUI.ZM_EMail_20.com_mail ui;

        FGUI.ZM_EMail_20.mail_item items;
        public MailViewUI(MailViewUICtrl ctrl) : base(ctrl)
        {
            uiName = "MailViewUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_EMail_20";
            uiInfo.assetName = "com_mail";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        protected override void OnInit()
        {

        }

        protected override void OnClose()
        {
            GameHelper.showGameUI = true;
        }

        protected override void OnBind()
        {
            ui = baseUI as FGUI.ZM_EMail_20.com_mail;

        }

        protected override void OnOpenBefore(object args)
        {
            items = FGUI.ZM_EMail_20.mail_item.CreateInstance();
            // When safeArea.y is non-zero, the gold panel moves down by that offset less 15; for
            // example, 44 gives +29.
            if (Screen.safeArea.y!=0)
            {
                ui.com_gold.y += Screen.safeArea.y - 15;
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

        void InitView()
        {
            // N0 formats with group separators and no decimals, so 1234567 shows as 1,234,567 in
            // an English culture.
            ui.com_gold.GetChild("text_gold").text = string.Format("{0:N0}", DataMgr.Coin.Value);

            // RegTime is read as Unix seconds and shown in the device's local time.
            var offsetTime = DateTimeOffset.FromUnixTimeSeconds(GameHelper.GetLoginModel().RegTime);

            items.text_time.text = offsetTime.LocalDateTime.ToString();
            items.SetClick(()=> { updateitems(items); });
            ui.list_mail.AddChild(items);

            ui.stage.selectedIndex = 1;
        }

        void updateitems(FGUI.ZM_EMail_20.mail_item ite)
        {
            ite.status.selectedIndex = ite.status.selectedIndex == 0 ? 1 : 0;
        }
    }
}
