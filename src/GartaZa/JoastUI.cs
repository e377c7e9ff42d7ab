/*
 * The toast window. On open it shows the JoastData text and plays transition t0. When t0 finishes,
 * it sends the close message with the same data, so the controller can recycle the data and show
 * the next toast. The window sits on the tips layer with no mask and no open or close animation,
 * and it fades out over 0.3 seconds on close.
 */
using FGUI.ZM_Toast_23;
using DG.Tweening;
using PrivoVel.Common.Extensions;

namespace GartaZa
{
    public class JoastUI : BaseUI
    {
        private JoastUICtrl ctrl;

        private JoastModel model;

        private com_tips ui;

        public JoastUI(JoastUICtrl ctrl) : base(ctrl)
        {
            uiName = nameof(JoastUI);
            this.ctrl = ctrl;
        }

        #region Protected Methods

        protected override void SetUIInfo(UIInfo uiInfo)
        {
            uiInfo.packageName = PackName.ZM_Toast_23;
            uiInfo.assetName = "com_tips";
            uiInfo.layerType = UILayerType.Tips;
            uiInfo.isNeedOpenAnim = false;
            uiInfo.isNeedCloseAnim = false;
            uiInfo.isNeedUIMask = false;
        }

        protected override void OnInit()
        {
        }

        protected override void OnClose()
        {
            CommonHelper.FadeOut(ui,0.3f);
        }

        protected override void OnBind()
        {
            ui = baseUI as com_tips;
        }

        protected override void OnOpenBefore(object args)
        {
            JoastData joastData = args as JoastData;
            if (joastData!=null)
            {
                ui.node_tips.text_tips.text = joastData.ValueStr;
                // The close message carries joastData so that CheckNext in the controller can
                // return this exact object to the pool.
                ui.t0.Play(() =>
                {
                    uiCtrlDispatcher.Dispatch(UICtrlMsg.SCTipsUI_Close, joastData);
                });
            }
            else
            {
                // Without JoastData there is nothing to show, so the window closes itself at once.
                CtrlCloseUI();
            }
        }

        protected override void OnOpen(object args)
        {
        }

        #endregion // Protected Methods
    }
}
