/*
 * Shows a popup from the LG_Unlock package, asset com_LiveUnlock, on the popup layer behind a mask
 * and with no open or close animation. OnBind casts the bound view to the generated component
 * type, and OnOpenBefore then calls InitView, which wires the close button and fills in the unlock
 * text. Every other lifecycle and listener hook is empty, so the window reacts to no messages.
 */
using System;
using System.Net.Sockets;
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.Video;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;
/// <summary>
/// 直播解锁
/// </summary>
namespace GartaZa
{
    public class LiveUnlockUI : BaseUI
    {
        private LiveUnlockUICtrl ctrl;
        LiveUnlockModel model;
        private FGUI.LG_Unlock.com_LiveUnlock ui;
        public LiveUnlockUI(LiveUnlockUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "LiveUnlockUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_Unlock";
            uiInfo.assetName = "com_LiveUnlock";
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
            ui = baseUI as FGUI.LG_Unlock.com_LiveUnlock;
        }

        protected override void OnOpenBefore(object args)
        {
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
            ui.btn_close.SetClick(() =>
            {
                CtrlCloseUI();
            });
            // Reads element 1 of the common model's UnlockLive collection, so that collection
            // needs at least two entries or the index fails. FlushVars applies the substituted
            // "num" value to the text.
            ui.text_unlock.SetVar("num", GameHelper.GetCommonModel().UnlockLive[1].ToString()).FlushVars();
        }
    }

}
