namespace GartaZa
{
    /// <summary>
    /// Controller of the effect window; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class FXWndCtrl : BaseCtrl
    {
        public static FXWndCtrl Instance { get; private set; }

        private FXWndModel model;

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
