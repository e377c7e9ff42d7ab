/*
 * Exposes the live controller through a static Instance that is set in OnInit and cleared in
 * OnDispose. Every listener hook is empty, so it subscribes to nothing.
 */
namespace GartaZa
{
    public class RewardboxCtrl : BaseCtrl
    {
        public static RewardboxCtrl Instance { get; private set; }
        private RewardboxModel model;
        
        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance = null;
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveListener()
        {
        }

        protected override void AddServerListener()
        {
        }

        protected override void RemoveServerListener()
        {
        }
    }
}
