namespace GartaZa
{
    /// <summary>
    /// Controller of the secret album preview popup; it holds no listeners, and Instance is set
    /// only between OnInit and OnDispose.
    /// </summary>
    public class SecretAlbumsNextCtrl : BaseCtrl
    {
        public static SecretAlbumsNextCtrl Instance { get; private set; }

        private SecretAlbumsNextModel model;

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
