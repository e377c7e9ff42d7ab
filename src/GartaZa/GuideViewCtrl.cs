/*
 * Controller that exposes its live instance through static Instance while initialised; its model
 * field is typed LoadingModel.
 */
namespace GartaZa
{
    public class GuideViewCtrl: BaseCtrl
    {
        private LoadingModel model;
    
    
        public static GuideViewCtrl Instance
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
