namespace GartaZa
{
    /// <summary>
    /// Controller of the payment wait overlay; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class PayloadingCtrl : BaseCtrl
    {
        public static PayloadingCtrl Instance { get; private set; }

        private PayloadingModel model;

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
