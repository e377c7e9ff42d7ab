namespace GartaZa
{
    /// <summary>
    /// Controller of the battle pass screen; it holds no state or listeners of its own.
    /// </summary>
    public class PassViewCtrl : BaseCtrl
    {
    }
}
