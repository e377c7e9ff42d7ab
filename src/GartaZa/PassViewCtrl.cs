namespace GartaZa
{
    /// <summary>
    /// Controller of the battle pass screen; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class PassViewCtrl : BaseCtrl
    {
        public static PassViewCtrl Instance { get; private set; }

        private PassViewModel model;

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
