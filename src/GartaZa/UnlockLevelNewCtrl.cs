/*
 * Keeps a static handle to the live controller: OnInit publishes it through Instance and OnDispose
 * sets it back to null.
 */
namespace GartaZa
{
    public class UnlockLevelNewCtrl : BaseCtrl
    {
        private UnlockLevelNewModel model;
        /// <summary>
        /// 静态实例
        /// </summary>
        public static UnlockLevelNewCtrl Instance { get; private set; }
        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance = null;
        }
    }
}
