namespace GartaZa
{
    /// <summary>
    /// Controller of the first reward popup; it holds no listeners, and Instance is set only
    /// between OnInit and OnDispose.
    /// </summary>
    public class FirstRewardCtrl : BaseCtrl
    {
        public static FirstRewardCtrl Instance { get; private set; }

        private FirstRewardModel model;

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
