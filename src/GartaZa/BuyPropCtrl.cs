namespace GartaZa
{
    /// <summary>
    /// Controller of the prop purchase popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class BuyPropCtrl : BaseCtrl
    {
        public static BuyPropCtrl Instance { get; private set; }

        private BuyPropModel model;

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
