namespace GartaZa
{
    /// <summary>
    /// Controller of the secret album detail popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class SecretDetailCtrl : BaseCtrl
    {
        public static SecretDetailCtrl Instance { get; private set; }

        private SecretDetailModel model;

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
