namespace GartaZa
{
    /// <summary>
    /// Controller of the mail popup; it holds no listeners, and Instance is set only between OnInit
    /// and OnDispose.
    /// </summary>
    public class MailViewCtrl : BaseCtrl
    {
        public static MailViewCtrl Instance { get; private set; }

        private MailViewModel model;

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
