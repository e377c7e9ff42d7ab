
/*
 * Controller published through the static Instance from OnInit until OnDispose resets it to null.
 */
namespace GartaZa
{
    public class BroadcastCtrl : BaseCtrl
    {
        private BroadcastModel model;

        public static BroadcastCtrl Instance { get; private set; }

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
