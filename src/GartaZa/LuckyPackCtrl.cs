namespace GartaZa
{
    /// <summary>
    /// Controller of the lucky pack popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class LuckyPackCtrl : BaseCtrl
    {
        public static LuckyPackCtrl Instance { get; private set; }

        private LuckyPackModel model;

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
