namespace GartaZa
{
    /// <summary>
    /// Controller of the payment wait overlay; it holds no state or listeners of its own.
    /// </summary>
    public class PayloadingCtrl : BaseCtrl
    {
    }
}
