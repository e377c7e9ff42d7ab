namespace GartaZa
{
    /// <summary>
    /// Controller registered on its own, with no model, screen or screen controller of the same
    /// name; it holds no listeners, and Instance is set only between OnInit and OnDispose.
    /// </summary>
    public class PreferencesDataReadyCtrl : BaseCtrl
    {
        public static PreferencesDataReadyCtrl Instance { get; private set; }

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
