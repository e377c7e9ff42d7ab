namespace GartaZa
{
    /// <summary>
    /// Controller of the battle pass unlock offer; it holds no state or listeners of its own.
    /// </summary>
    public class PassunlockCtrl : BaseCtrl
    {
    }
}
