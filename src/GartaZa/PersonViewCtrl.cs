namespace GartaZa
{
    /// <summary>
    /// Controller of the player profile popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class PersonViewCtrl : BaseCtrl
    {
        public static PersonViewCtrl Instance { get; private set; }

        private PersonViewModel model;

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
