/*
 * Holds the popup step sequences for game start and for returning to the main scene. StartGame
 * listens once for Game_Start, and BackMain listens for every BackMainScene message. Each clears
 * its sequence before acting.
 */
using UnityEngine;

namespace GartaZa
{
    /// <summary>
    ///  弹窗管理类
    /// </summary>
    public class WindowSystem : BaseSystem
    {
        private TaskSequence startGameSequence = new TaskSequence();
        private TaskSequence backMainSequence = new TaskSequence();
        private bool haveBackMain;

        public WindowSystem(bool isAutoInit = true)
        {
            if (isAutoInit) Init();
        }

        public sealed override void Init()
        {
            base.Init();
            AddListener();
        }

        private void AddListener()
        {
            CtrlDispatcher.Instance.AddOnceListener(CtrlMsg.Game_Start, StartGame);
            GameDispatcher.Instance.AddListener(GameMsg.BackMainScene, BackMain);
        }

        private void StartGame(object obj)
        {
            // Clearing drops the procedures and finish callback left from any earlier use. With no
            // steps queued, End is called instead of Run.
            startGameSequence.Clear();
            if (startGameSequence.Count == 0)
            {
                End();
                return;
            }
            startGameSequence.Run();
        }

        private void End()
        {
        }

        private void BackMain(object obj)
        {
            backMainSequence.Clear();
            // Records that a return to the main scene has happened.
            haveBackMain = true;
            backMainSequence.Run();
        }

        /// <summary>
        /// Queues the rate-us step only when GameOfCount is exactly 5. The step opens the dialog
        /// and completes when the dialog's close message fires once, which lets the next step
        /// start.
        /// </summary>
        private void AddRateUs(TaskSequence backMainSequence)
        {
            bool result = 5 == DataMgr.GameOfCount.Value;
            backMainSequence.Add(result, procedure =>
            {
                UICtrlDispatcher.Instance.Dispatch(UICtrlMsg.RateUsDialogUI_Open);
                
                UICtrlDispatcher.Instance.AddOnceListener(UICtrlMsg.RateUsDialogUI_Close, e =>
                {
                    procedure.InvokeComplete();
                });
            });
        }
       
    }
}
