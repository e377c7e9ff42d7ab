namespace GartaZa
{
    /// <summary>
    /// Controller of the arrow puzzle screen; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class ArrowGameCtrl : BaseCtrl
    {
        public static ArrowGameCtrl Instance { get; private set; }

        private ArrowGameModel model;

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
