namespace GartaZa
{
    /// <summary>
    /// Controller of the task reward popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class GetTaskRewardCtrl : BaseCtrl
    {
        public static GetTaskRewardCtrl Instance { get; private set; }

        private GetTaskRewardModel model;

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
