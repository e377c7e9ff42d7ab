namespace GartaZa
{
    /// <summary>
    /// Controller of the prop purchase popup; it holds no state or listeners of its own.
    /// </summary>
    public class BuyPropCtrl : BaseCtrl
    {
    }
}
