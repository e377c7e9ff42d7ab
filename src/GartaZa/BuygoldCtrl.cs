namespace GartaZa
{
    /// <summary>
    /// Controller of the coin shop popup; it holds no state or listeners of its own.
    /// </summary>
    public class BuygoldCtrl : BaseCtrl
    {
    }
}
