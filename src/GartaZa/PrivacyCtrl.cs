/*
 * Keeps a static handle to the live PrivacyCtrl. OnInit sets it to this instance and OnDispose
 * clears it to null.
 */
namespace GartaZa
{
    public class PrivacyCtrl : BaseCtrl
    {
        private PrivacyModel model;

        public static PrivacyCtrl Instance
        {
            get;
            private set;
        }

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
