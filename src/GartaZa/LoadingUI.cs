/*
 * Shows the loading screen on the loading layer, with a progress bar that creeps toward 98 on a
 * 12-second tween until real progress arrives. OnOpenBefore applies the saved language, falling
 * back to "en", opens the background UI, resets the bar to 0 of 100 and starts the tween. A
 * reconnection message restarts the tween from the current value. Hot-fix progress messages kill
 * the tween and write the reported value into pb_loading. CheckAgree then runs the bar to 100 in
 * 0.1 seconds and closes the window when isAgree is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Security.Cryptography;
using DG.Tweening;
using FairyGUI;
using PrivoVel.Common.Base;
using PrivoVel.Common.Extensions;
using PrivoVel.NetKit;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;
using Object = UnityEngine.Object;
using Random = System.Random;
/// <summary>
/// 热更新
/// </summary>
namespace GartaZa
{
    public class LoadingUI : BaseUI
    {
        private LoadingUICtrl ctrl;
        LoadingModel model;
        private FGUI.ZM_Loading_25.com_loading ui;
        protected GProgressBar pb_loading;
        /// <summary>
        /// Holds the bar tween that is currently running. SetProgress and CheckAgree replace it,
        /// and it is killed before anything else writes the bar.
        /// </summary>
        Tweener tweener;
        protected int currValue;
        /// <summary>
        /// Decides whether CheckAgree closes the window. It starts true and is only read in this
        /// class.
        /// </summary>
        bool isAgree = true;
        public LoadingUI(LoadingUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "LoadingUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Loading_25";
            uiInfo.assetName = "com_loading";
            uiInfo.layerType = UILayerType.Loading;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }


        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            // Killing the tween stops it from writing to the bar of a closed view.
            tweener.Kill();
        }

        protected override void OnBind()
        {
            ui = baseUI as FGUI.ZM_Loading_25.com_loading;
        }

        protected override void OnOpenBefore(object args)
        {
            var lang = PlayerPrefsKit.ReadString("LangIdKey");
            // An empty or whitespace-only saved value falls back to English.
            if (StringExtend.IsNullOrWhiteSpace(lang))
            {
                lang = "en";
            }

            UIManager.Instance.SetSwitchLanguage(lang);
            BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.OpenBgUI_Open);
            ui.com_pb.max = 100;
            ui.com_pb.value = 0;
            CrazyAsyKit.StartCoroutine(SetProgress());
        }

        public IEnumerator SetProgress()
        {
            // The tween starts from the bar's current value, so a restart after reconnection
            // resumes rather than jumping back to 0. It stops at 98, leaving the last step to
            // CheckAgree.
            tweener = DOTween.To(() => ui.com_pb.value, x => ui.com_pb.value = x, 98d, 12f);
            yield return tweener;
        }


        void Reconnection(object obj = null)
        {
            CrazyAsyKit.StartCoroutine(SetProgress());
        }

        protected override void OnOpen(object args)
        {
            
        }
        protected override void AddListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.UpdateHotFixMax,
                OnUpdateHotFixMax);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.UpdateHotFixProgress,
                OnUpdateHotFixProgress);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.AddListener(GameMsg.Network_reconnection,
                Reconnection);
        }

        protected override void RemoveListener()
        {
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.UpdateHotFixMax,
                OnUpdateHotFixMax);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.UpdateHotFixProgress,
                OnUpdateHotFixProgress);
            BaseDispatcher<GameDispatcher, uint, object>.Instance.RemoveListener(GameMsg.Network_reconnection,
                Reconnection);
        }

        public void CheckAgree()
        {
            tweener.Kill();
            // The slow tween is killed first so it cannot fight this 0.1-second run to 100. The
            // close happens only in OnComplete, after the bar reads full.
            tweener = DOTween.To(() => ui.com_pb.value, x => ui.com_pb.value = x, 100d, 0.1f).OnComplete(() =>
            {
                if (!isAgree)
                {
                    return;
                }
                //决定要不要关掉界面
                ctrl.CloseUI(null);
            });
        }
        void OnUpdateHotFixMax(object obj)
        {
            if (obj == null)
                return;

            int value = (int)obj;
        }
        
        void OnUpdateHotFixProgress(object obj)
        {
            if (obj == null)
                return;
            // The fake tween is stopped so it does not overwrite the reported value. A null
            // message is ignored before this point.
            tweener.Kill();
            int value = (int)obj;

            pb_loading.value = value;
        }

    }

}
