/*
 * Shows the secret album unlock popup, which has a looping Spine effect, a close button and a text
 * that shows an unlock count. OnBind first casts the base UI to com_scAlbumLock, and then
 * OnOpenBefore does all the work through InitView; the other lifecycle hooks are empty.
 */
using DG.Tweening;
using FairyGUI;
using FGUI;
using FGUI.LG_Unlock;
using Spine.Unity;
using System;
using UnityEngine;
namespace GartaZa
{
    public class ScAlbumLockUI : BaseUI
    {
        private ScAlbumLockUICtrl ctrl;
        private ScAlbumLockModel model;
        private com_scAlbumLock ui;

        public ScAlbumLockUI(ScAlbumLockUICtrl ctrl) : base(ctrl)
        {
            uiName = "ScAlbumLockUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "LG_Unlock";
            uiInfo.assetName = "com_scAlbumLock";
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
            this.ui = baseUI as com_scAlbumLock;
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
        /// <summary>
        /// 初始化面板
        /// </summary>
        private void InitView()
        {
            Action act=null;
            // SetFx returns the SkeletonAnimation it places in ui.anim for the fx_secret_girl
            // effect, and track 0 then plays its animation clip on a loop; act is passed by ref
            // because the signature requires it.
            SingletonUnity<FXManager>.Instance.SetFx<SkeletonAnimation>(ui.anim, Fx_Type.fx_secret_girl, ref act).state.SetAnimation(0, "animation", true);

            ui.btn_close.SetClick(()=>CtrlCloseUI());
            // The num variable is filled from element 1 of the common model's UnlockSecret, and
            // FlushVars applies it to the displayed text.
            ui.text_unlock.SetVar("num", GameHelper.GetCommonModel().UnlockSecret[1].ToString()).FlushVars();
        }

    }
}
