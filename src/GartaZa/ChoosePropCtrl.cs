namespace GartaZa
{
    /// <summary>
    /// Controller of the prop choice popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class ChoosePropCtrl : BaseCtrl
    {
        public static ChoosePropCtrl Instance { get; private set; }

        private ChoosePropModel model;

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
