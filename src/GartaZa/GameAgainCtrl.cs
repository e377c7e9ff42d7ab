/*
 * Controller that publishes itself through the static Instance from OnInit until OnDispose clears
 * it. Its listener and server-listener hooks register nothing.
 */
namespace GartaZa
{
    public class GameAgainCtrl : BaseCtrl
    {
        public static GameAgainCtrl Instance { get; private set; }

        private GameAgainModel model;
        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance = null;
        }
        
        protected override void RemoveListener()
        {
        }

        protected override void AddServerListener()
        {
        }

        protected override void AddListener()
        {
        }

        protected override void RemoveServerListener()
        {
        }
    }
}
