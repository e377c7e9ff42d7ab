/*
 * Controller that exposes its live instance through static Instance: set during initialisation,
 * reset to null on disposal.
 */
namespace GartaZa
{
    public class H5Ctrl: BaseCtrl
    {
        private H5Model model;
    
    
        public static H5Ctrl Instance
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
