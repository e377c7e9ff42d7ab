/*
 * Opens and closes the arrow game view in response to messages on the UI control dispatcher, and
 * forwards two game update messages to whichever view is open. AddListener registers the open and
 * close handlers plus the Update101 and Update102 handlers on the game dispatcher, and
 * RemoveListener undoes the same four registrations. OpenUI builds a view only when none exists,
 * and CloseUI drops the reference so the next open builds a fresh one.
 */
using UnityEngine;

namespace GartaZa
{
    public class ArrowGameUICtrl : BaseUICtrl
    {
        private ArrowGameUI ui;
        private ArrowGameModel model;

        private uint openUIMsg = UICtrlMsg.ArrowGameUI_Open;
        private uint closeUIMsg = UICtrlMsg.ArrowGameUI_Close;

        protected override void OnInit()
        {
            
        }

        protected override void OnDispose()
        {
            
        }

        public override void OpenUI(object args = null)
        {
            // A second open message while a view exists is ignored, so this controller keeps at
            // most one view.
            if (ui == null)
            {
                ui = new ArrowGameUI(this);
                ui.Open(args);
            }
        }

        public override void CloseUI(object args = null)
        {
            // Close runs only on a view that is not already closed, but the reference is cleared
            // in every case.
            if (ui != null && ui.isClose != true)
            {
                ui.Close();
            }
            
            ui = null;
        }

        /// <summary>
        /// The uiName argument is ignored because this controller serves a single view.
        /// </summary>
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
            uiCtrlDispatcher.AddListener(openUIMsg,OpenUI);
            uiCtrlDispatcher.AddListener(closeUIMsg,CloseUI);
            BaseDispatcher<GameDispatcher,uint,object>.Instance.AddListener(GameMsg.Update101,OnUpdate101);
            BaseDispatcher<GameDispatcher,uint,object>.Instance.AddListener(GameMsg.Update102,OnUpdate102);
        }

        protected override void RemoveListener()
        {
            uiCtrlDispatcher.RemoveListener(openUIMsg,OpenUI);
            uiCtrlDispatcher.RemoveListener(closeUIMsg,CloseUI);
            BaseDispatcher<GameDispatcher,uint,object>.Instance.RemoveListener(GameMsg.Update101,OnUpdate101);
            BaseDispatcher<GameDispatcher,uint,object>.Instance.RemoveListener(GameMsg.Update102,OnUpdate102);
        }

        void OnUpdate101(object obj)
        {
            // Updates that arrive while no view is open are dropped by the null-conditional call.
            ui?.OnUpdate101(obj);
        }

        void OnUpdate102(object obj)
        {
            ui?.OnUpdate102(obj);
        }

        protected override void AddServerListener()
        {

        }

        protected override void RemoveServerListener()
        {
        }
    }
}
