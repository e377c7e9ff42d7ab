namespace GartaZa
{
    /// <summary>
    /// Controller of the statement popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class StatementViewCtrl : BaseCtrl
    {
        public static StatementViewCtrl Instance { get; private set; }

        private StatementViewModel model;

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
