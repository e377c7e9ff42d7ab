/*
 * Gives the rest of the program static access to the live ArrowSettingCtrl.
 */
namespace GartaZa
{
    public class ArrowSettingCtrl : BaseCtrl
    {
        private ArrowSettingModel model;

        /// <summary>
        /// Set in OnInit and cleared in OnDispose, so it is null before initialisation and after
        /// disposal.
        /// </summary>
        public static ArrowSettingCtrl Instance { get; private set; }

        protected override void OnInit()
        {
            Instance = this;
        }

        protected override void OnDispose()
        {
            Instance =null;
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
