
/*
 * Controller exposing itself through the static Instance between OnInit and OnDispose; outside
 * that window Instance is null.
 */
namespace GartaZa
{
    public class ArrowTipsCtrl : BaseCtrl
    {
        private ArrowTipsModel model;

        public static ArrowTipsCtrl Instance { get; private set; }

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
