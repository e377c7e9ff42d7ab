/*
 * Controller that exposes its live instance through the static Instance property: set during
 * initialisation, reset to null on disposal.
 */
namespace GartaZa
{
    public class GoldRewardCtrl: BaseCtrl
    {
        private GoldRewardModel model;
    
    
        public static GoldRewardCtrl Instance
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
