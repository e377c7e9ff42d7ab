namespace GartaZa
{
    /// <summary>
    /// Controller of the effect window; it holds no state or listeners of its own.
    /// </summary>
    public class FXWndCtrl : BaseCtrl
    {
    }
}
