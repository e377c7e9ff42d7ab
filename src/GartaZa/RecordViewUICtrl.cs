/*
 * Owns the RecordViewModel and opens or closes RecordViewUI on its dispatcher messages. On
 * updateRecordList it appends the argument's text to the model's list, drops the oldest entry once
 * nine are held, and asks an open popup to refresh. Records keep arriving while the popup is
 * closed, and it shows them when next opened.
 */
using PrivoVel.Net;

namespace GartaZa
{
    public class RecordViewUICtrl : BaseUICtrl
    {
        private uint openUIMsg = UICtrlMsg.RecordViewUI_Open;
        private uint closeUIMsg = UICtrlMsg.RecordViewUI_Close;
        private RecordViewUI ui;
        /// <summary>
        /// Public because RecordViewUI reads the records through ctrl.model.
        /// </summary>
        public RecordViewModel model;

        protected override void OnInit()
        {
            // as yields null if no model of that type is registered under this name. UpdateRecord
            // checks for that.
            model = moduleManager.GetModel(nameof(RecordViewModel)) as RecordViewModel;
        }

        protected override void OnDispose()
        {
           
        }

        public override void OpenUI(object args = null)
        {
            if(ui==null)
            {
                ui = new RecordViewUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            if (ui != null && !ui.isClose)
                ui.Close();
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

        protected override void AddListener()
        {
            uiCtrlDispatcher.AddListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.AddListener(closeUIMsg, CloseUI);
            GameDispatcher.Instance.AddListener(GameMsg.updateRecordList,RefreshList);
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg, OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg, CloseUI);
            GameDispatcher.Instance.RemoveListener(GameMsg.updateRecordList,RefreshList);
        }

        protected override void AddServerListener()
        {
        }

        protected override void RemoveServerListener()
        {
        }
        /// <summary>
        /// A null argument is ignored. The list works as a sliding window: with r1 to r9 held, a
        /// new r10 removes r1 and leaves r2 to r10.
        /// </summary>
        private void RefreshList(object args = null)
        {
            if (args == null||model.recordList==null)
            {
                return;
            }

            if (model.recordList.Count >= 9)
            {
                model.recordList.RemoveAt(0);
            }
            model.recordList.Add(args.ToString());
           // When the popup is closed, ui is null and the record is only stored.
           ui?.UpdateRecord();
        }
    }
}
