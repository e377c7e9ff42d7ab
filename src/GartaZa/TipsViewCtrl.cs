/*
 * Controller that publishes the instance last initialised through the static Instance property and
 * resets it to null on dispose.
 */
namespace GartaZa
{
    public class TipsViewCtrl : BaseCtrl
    {
        TipsViewModel model;

        public static TipsViewCtrl Instance { get; private set; }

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
