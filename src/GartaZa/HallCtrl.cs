namespace GartaZa
{
    /// <summary>
    /// Controller of the lobby; it holds no listeners, and Instance is set only between OnInit and
    /// OnDispose.
    /// </summary>
    public class HallCtrl : BaseCtrl
    {
        public static HallCtrl Instance { get; private set; }

        private HallModel model;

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
