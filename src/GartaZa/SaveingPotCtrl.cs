/*
 * Keeps the live controller in the static Instance, which OnInit sets and OnDispose clears back to
 * null.
 */
namespace GartaZa
{

    public class SaveingPotCtrl : BaseCtrl
    {


        private SaveingPotModel model;

        public static SaveingPotCtrl Instance { get; private set; }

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
