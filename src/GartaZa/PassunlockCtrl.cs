namespace GartaZa
{
    /// <summary>
    /// Controller of the battle pass unlock offer; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class PassunlockCtrl : BaseCtrl
    {
        public static PassunlockCtrl Instance { get; private set; }

        private PassunlockModel model;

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
