namespace GartaZa
{
    /// <summary>
    /// Controller of the settings popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class MenuCtrl : BaseCtrl
    {
        public static MenuCtrl Instance { get; private set; }

        private MenuModel model;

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
