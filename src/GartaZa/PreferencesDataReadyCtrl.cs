namespace GartaZa
{
    /// <summary>
    /// Controller registered on its own, with no model, screen or screen controller of the same
    /// name; it holds no state or listeners of its own.
    /// </summary>
    public class PreferencesDataReadyCtrl : BaseCtrl
    {
    }
}
