/*
 * Result controller published through the static Instance from OnInit until OnDispose sets it back
 * to null. None of its listener hooks register anything.
 */
namespace GartaZa
{
    public class GameResultCtrl : BaseCtrl
    {
        public static GameResultCtrl Instance { get; private set; }

        private GameResultModel model;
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
