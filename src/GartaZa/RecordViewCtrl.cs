/*
 * Keeps a static handle to the live RecordViewCtrl. OnInit sets it to this instance and OnDispose
 * clears it to null.
 */
namespace GartaZa
{
    public class RecordViewCtrl : BaseCtrl
    {
        private RecordViewModel model;

        public static RecordViewCtrl Instance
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
