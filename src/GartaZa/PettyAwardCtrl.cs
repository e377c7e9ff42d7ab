namespace GartaZa
{
    /// <summary>
    /// Controller of the petty award popup; it holds no listeners, and Instance is set only between
    /// OnInit and OnDispose.
    /// </summary>
    public class PettyAwardCtrl : BaseCtrl
    {
        public static PettyAwardCtrl Instance { get; private set; }

        private PettyAwardModel model;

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
