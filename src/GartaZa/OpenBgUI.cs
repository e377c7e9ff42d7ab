/*
 * Full-screen background on the background layer with a looping Spine effect. Bind casts the
 * FairyGUI component. Before opening, the icon is shifted by the safe-area y offset, then the
 * login effect is attached under bg_parent and its animation is started. The remaining hooks, and
 * OpenLogin, have empty bodies.
 */
using System;
using DontConfuse;
using FairyGUI;
using FGUI.ZM_Img_02;
using UnityEngine;

namespace GartaZa
{
    public class OpenBgUI : BaseUI
    {

        private OpenBgUICtrl ctrl;
        private OpenBgModel model;
        private com_loadingBg ui; //UI PackName+uiName
        private Action closeCallback;

        public OpenBgUI(OpenBgUICtrl ctrl) : base(ctrl)
        {
            uiName = "OpenBgUI"; //父类UI名字默认为类名
            this.ctrl = ctrl;
        }
        //需要设置的UI基础信息
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Img_02";
            uiInfo.assetName = "com_loadingBg";
            uiInfo.layerType = UILayerType.Background;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = true;
        }
        //初始化数据
        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
        }

        protected override void AddListener()
        {
        }
        protected override void RemoveListener()
        {
        }

        private void OpenLogin(object args)
        {
        }

        protected override void OnBind()
        {
            ui = baseUI as com_loadingBg;
        }
        //当界面打开之前调用 用来初始化传过来的参数
        protected override void OnOpenBefore(object args)
        {
            // The shift applies only when the offset is nonzero and adds to the current y.
            if (Screen.safeArea.y != 0)
            {
                ui.img_icon.y += Screen.safeArea.y;
            }
            // The effect manager receives closeCallback by reference along with the parent and
            // effect type.
            var spineComponent = SingletonUnity<FXManager>.Instance.SetFx<Spine.Unity.SkeletonAnimation>(ui.bg_parent, Fx_Type.fx_login, ref closeCallback);
            var spineAnim = spineComponent as Spine.Unity.SkeletonAnimation;
            // Track 0 plays the clip named animation with looping on, so it repeats until the view
            // closes.
            spineAnim.state.SetAnimation(0, "animation", true);

        }
        //打开UI界面调用
        protected override void OnOpen(object args)
        {
        }
    }
}
