namespace GartaZa
{
    /// <summary>
    /// Controller of the secret albums popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class SecretAlbumsCtrl : BaseCtrl
    {
        public static SecretAlbumsCtrl Instance { get; private set; }

        private SecretAlbumsModel model;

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
