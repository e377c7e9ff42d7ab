namespace GartaZa
{
    /// <summary>
    /// Controller of the lucky wheel popup; it holds no state or listeners of its own.
    /// </summary>
    public class WheelViewCtrl : BaseCtrl
    {
    }
}
