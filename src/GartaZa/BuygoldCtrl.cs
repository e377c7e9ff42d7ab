namespace GartaZa
{
    /// <summary>
    /// Controller of the coin shop popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class BuygoldCtrl : BaseCtrl
    {
        public static BuygoldCtrl Instance { get; private set; }

        private BuygoldModel model;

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
