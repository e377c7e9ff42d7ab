/*
 * Short transition overlay on the highest layer that closes itself. With the gift switch on, it
 * shows state 1, fills a level-count tip from the last makeup task, and closes 0.2 seconds after
 * the tip's t0 transition finishes. Otherwise it shows state 0 with the current level text,
 * dispatches reset_game with the open arguments after 0.7 seconds, and plays the open sound if
 * effects are enabled. It then closes after 1.5 seconds, so the reset is sent before the close.
 */
using System;
using System.Linq;
using DG.Tweening;
using DontConfuse;
using FairyGUI;
using FGUI.ZM_Common_01;
using UnityEngine;

namespace GartaZa
{
    public class OpenGameUI : BaseUI
    {

        private OpenGameUICtrl ctrl;
        private OpenGameModel model;
        private FGUI.ZM_Game_04.com_open ui;//UI PackName+uiName
        private System.Action closeCallback;
        public OpenGameUI(OpenGameUICtrl ctrl) : base(ctrl)
        {
            uiName = "OpenGameUI"; //父类UI名字默认为类名
            this.ctrl = ctrl;
        }
        //需要设置的UI基础信息
        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "ZM_Game_04";
            uiInfo.assetName = "com_open";
            uiInfo.layerType = UILayerType.Highest;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }
        //初始化数据
        protected override void OnInit()
        {
        }
        protected override void OnClose()
        {
        }
        protected override void OnBind()
        {
            ui = baseUI as FGUI.ZM_Game_04.com_open;
        }
        //当界面打开之前调用 用来初始化传过来的参数
        protected override void OnOpenBefore(object args)
        {
            // The switch is read again just below to choose which branch runs, matching the state
            // index set here.
            ui.state.selectedIndex = GameHelper.IsGiftSwitch()? 1: 0;
            if (GameHelper.IsGiftSwitch())
            {
                SetLevelText();
                var comOpenTips = ui.com_tips as com_open_tips;
                // Closing waits for the tip transition to finish plus 0.2 seconds.
                comOpenTips.t0.Play(() =>
                {
                    DOVirtual.DelayedCall(0.2f, () =>
                    {
                        BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.OpenGameUI_Close, null);
                    });
                });

            }
            else
            {
                DOVirtual.DelayedCall(0.7f, () =>
                {
                    // The open arguments are passed through unchanged to the reset_game listeners.
                    BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, args);
                });
                InitView();
                if (SingletonUnity<AudioManager>.Instance.IsOpenEffect)
                {
                    SingletonUnity<AudioManager>.Instance.PlayDynamicEffect("game_open", 0.0f);
                }
            }
        }

        private void SetLevelText()
        {
            // Any exception is written to the console and rethrown, so it still reaches
            // OnOpenBefore's caller.
            try
            {
                // Each step is checked, so a missing history, an empty list, an unknown table id
                // or a missing text field leaves the tip text unchanged.
                if (DataMgr.MakeupTaskHistory != null)
                {
                    var makeUpTasks = DataMgr.MakeupTaskHistory?.Value;
                    if (makeUpTasks != null)
                    {
                        if (makeUpTasks.Any())
                        {
                            var last = makeUpTasks.Last();
                            var data = MakeupModel.GetData(last.tableId);
                            if (data != null)
                            {
                                var textLevelLimit = (ui.com_tips as com_open_tips).text_level_limit;
                                if (textLevelLimit != null)
                                {
                                    // Levels still needed; e.g. levels_need 12 at level 9 gives 3,
                                    // while level 12 or above is clamped to 1, so the tip never
                                    // shows zero or a negative.
                                    var number = data.levels_need - GameHelper.GetLevel();
                                    if (number <= 0)
                                    {
                                        number = 1;
                                    }

                                    textLevelLimit.SetVar("x",number.ToString()).FlushVars();
                                }
                            }
                        }

                    }
                }

            }
            catch (Exception e) { Console.WriteLine(e); throw; }
        }

        //打开UI界面调用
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
            // The level text stays empty unless gameType is 0.
            string level = "";
            if (GameHelper.gameType == 0)
            {
                level = Language.GetContentParams("need_lv_text", GameHelper.GetLevel());
            }
            ui.text_level.text = level;
            // This 1.5-second close runs alongside the 0.7-second reset_game call scheduled in
            // OnOpenBefore.
            DOVirtual.DelayedCall(1.5f, () =>
            {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.OpenGameUI_Close, null);
            });
        }



    }
}
