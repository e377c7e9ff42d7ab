/*
 * Keeps a static handle to the live controller: OnInit stores this object in Instance and
 * OnDispose resets it to null. All of its listener hooks are empty.
 */
using Newtonsoft.Json.Linq;

namespace GartaZa
{
    public class AddViewCtrl : BaseCtrl
    {
        AddViewModel model;
        public static AddViewCtrl Instance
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
