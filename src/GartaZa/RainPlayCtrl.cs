namespace GartaZa
{
    /// <summary>
    /// Controller of the tile puzzle screen; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class RainPlayCtrl : BaseCtrl
    {
        public static RainPlayCtrl Instance { get; private set; }

        private RainPlayModel model;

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
