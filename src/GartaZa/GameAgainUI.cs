/*
 * Popup with open and close animations over a mask, offering revive, restart and back.
 * OnOpenBefore wires the three buttons. Restart and back both dispatch reset_game with false and
 * close the popup. Revive builds a SuccessData from reward set 2 and opens the level-success
 * screen.
 */
using DG.Tweening;
using FairyGUI;
using FGUI.GameResult_08;

namespace GartaZa
{
    public class GameAgainUI : BaseUI
    {
        private GameAgainUICtrl ctrl;
        private GameAgainModel model;
        private com_arrow_end_again ui;
        private System.Action closeCallback;
        private SuccessData successData_;
        int time_count = 0;
        public GameAgainUI(GameAgainUICtrl ctrl) : base(ctrl)
        {
            this.uiName = "GameAgainUI";
            this.ctrl = ctrl;
        }

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = "GameResult_08";
            uiInfo.assetName = "com_arrow_end_again";
            uiInfo.layerType = UILayerType.Popup;
            uiInfo.isNeedOpenAnim = true;
            uiInfo.isNeedCloseAnim = true;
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
            ui = baseUI as com_arrow_end_again;
        }

        protected override void OnOpenBefore(object args)
        {
            CommonExpand.SetClick(ui.btn_revive, () =>
            {
                // ch_number takes the first value of reward set 2, while boost_array comes from a
                // separate GetRewardBoost call for the same set.
                float[] boost_array = GameHelper.GetRewardValue(2);
                var temp = new SuccessData
                {
                    IsWin = false,
                    ch_number = boost_array[0],
                    IsLevelSuccess = true,
                    IsH5Reward = false,
                    boost_array = GameHelper.GetRewardBoost(2)
                };

                // The dispatch is deferred 0.1 seconds, ignoring time scale, while CtrlCloseUI
                // runs at once. This popup therefore starts closing before the success screen is
                // requested.
                DOVirtual.DelayedCall(0.1f, () =>
                {
                BaseDispatcher<UICtrlDispatcher, uint, object>.Instance.Dispatch(UICtrlMsg.LevelSuccessUI_Open, temp);
                },true);
                CtrlCloseUI();
            },false);
            CommonExpand.SetClick(ui.btn_restart, () =>
            {
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false);
                CtrlCloseUI();
            }, false);
            //退出按钮
            CommonExpand.SetClick(ui.btn_back, () =>
            {
                // Identical to the restart handler, so both buttons lead to the same reset.
                BaseDispatcher<GameDispatcher, uint, object>.Instance.Dispatch(GameMsg.reset_game, false);
                CtrlCloseUI();
            },false);
          
            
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
    }
}
