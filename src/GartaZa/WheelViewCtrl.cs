namespace GartaZa
{
    /// <summary>
    /// Controller of the lucky wheel popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class WheelViewCtrl : BaseCtrl
    {
        public static WheelViewCtrl Instance { get; private set; }

        private WheelViewModel model;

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
