/*
 * Shows toasts one at a time. The open message feeds AddTips, which queues the data in the model
 * and shows it if no window is up. The close message, sent by the window when its transition ends,
 * feeds CheckNext. CheckNext recycles the data, closes the window and pulls the next queued toast.
 * Only one toast window exists at a time, because ShowTips returns while ui is set.
 */
using FairyGUI;

namespace GartaZa
{
    public class JoastUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.SCTipsUI_Open;
        private uint closeUIMsg = UICtrlMsg.SCTipsUI_Close;

        private JoastUI ui;

        private JoastModel model;

        #region Protected Methods

        protected override void OnInit()
        {
            model = moduleManager.GetModel(nameof(JoastModel)) as JoastModel;
        }

        protected override void OnDispose()
        {
        }

        #endregion // Protected Methods

        #region Public Methods

        public override void OpenUI(object args = null)
        {
            if (ui == null)
            {
                ui = new JoastUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if ((ui != null) && (!ui.isClose))
            {
                ui.Close();
            }

            ui = null;
        }

        public override uint GetOpenUIMsg(string uiName)
        {
            return openUIMsg;
        }

        public override uint GetCloseUIMsg(string uiName)
        {
            return closeUIMsg;
        }

        #endregion

        #region AddListener

        protected override void AddListener()
        {
            uiCtrlDispatcher.AddListener(openUIMsg, AddTips);
            uiCtrlDispatcher.AddListener(closeUIMsg, CheckNext);
        }

        private void CheckNext(object obj)
        {
            JoastData joastData = obj as JoastData;
            // The close payload must be the JoastData the window was opened with. CloseUI has to
            // clear ui before ShowTips runs, or ShowTips would see the old window and return
            // without showing the next toast.
            joastData.Rest();
            CloseUI();
            ShowTips();
        }

        private void ShowTips()
        {
            // A toast is already on screen. The queued one waits until CheckNext runs after the
            // current window closes.
            if (ui!=null)
            {
                return;
            }

            JoastData joastData = model.GetTips();
            if (joastData!=null)
            {
                OpenUI(joastData);
            }
        }

        private void AddTips(object obj)
        {
            JoastData joastData = obj as JoastData;
            if (joastData == null)
            {
                return;
            }
            model.AddTips(joastData);
            ShowTips();
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, AddTips);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CheckNext);
        }

        #endregion
    }
}
