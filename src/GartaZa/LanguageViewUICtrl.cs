/*
 * Opens and closes one language picker window in response to its two dispatcher messages. OpenUI
 * does nothing while a window exists. CloseUI closes the window if it is still open and always
 * clears the reference, so the next open builds a fresh one. Both getters return the same messages
 * whatever name is passed in.
 */
using FairyGUI;
using FGUI.ZM_Setting_07;

namespace GartaZa
{
    public class LanguageViewUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.LanguageViewUI_Open;
        private uint closeUIMsg = UICtrlMsg.LanguageViewUI_Close;

        private LanguageViewUI ui;

        private LanguageViewModel model;

        #region Protected Methods

        protected override void OnInit()
        {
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
                ui = new LanguageViewUI(this);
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
            uiCtrlDispatcher.AddListener(openUIMsg, OpenUI);
            // RemoveListener must unregister this same handler pair, or the controller keeps
            // reacting to open and close messages after teardown.
            uiCtrlDispatcher.AddListener(closeUIMsg, CloseUI);
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CloseUI);
        }

        protected override void AddServerListener()
        {
        }

        protected override void RemoveServerListener()
        {
        }

        #endregion
    }
}
