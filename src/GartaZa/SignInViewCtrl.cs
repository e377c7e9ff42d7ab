namespace GartaZa
{
    /// <summary>
    /// Controller of the daily sign-in popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class SignInViewCtrl : BaseCtrl
    {
        public static SignInViewCtrl Instance { get; private set; }

        private SignInViewModel model;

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
