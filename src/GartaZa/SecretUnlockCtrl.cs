namespace GartaZa
{
    /// <summary>
    /// Controller of the secret unlock popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class SecretUnlockCtrl : BaseCtrl
    {
        public static SecretUnlockCtrl Instance { get; private set; }

        private SecretUnlockModel model;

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
