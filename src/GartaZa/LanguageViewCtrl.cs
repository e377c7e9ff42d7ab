
/*
 * Makes the running controller reachable through a static Instance, which is set on init and
 * cleared on dispose.
 */
namespace GartaZa
{
    public class LanguageViewCtrl : BaseCtrl
    {
        public static LanguageViewCtrl Instance
        {
            get;
            private set;
        }

        private LanguageViewModel model;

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
