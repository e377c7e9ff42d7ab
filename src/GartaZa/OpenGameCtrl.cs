namespace GartaZa
{
    /// <summary>
    /// Controller of the level start screen; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class OpenGameCtrl : BaseCtrl
    {
        public static OpenGameCtrl Instance { get; private set; }

        private OpenGameModel model;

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
