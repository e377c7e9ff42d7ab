namespace GartaZa
{
    /// <summary>
    /// Controller of the egg smash popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class EggViewCtrl : BaseCtrl
    {
        public static EggViewCtrl Instance { get; private set; }

        private EggViewModel model;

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
