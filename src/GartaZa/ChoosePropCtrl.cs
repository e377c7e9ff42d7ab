namespace GartaZa
{
    /// <summary>
    /// Controller of the prop choice popup; it holds no state or listeners of its own.
    /// </summary>
    public class ChoosePropCtrl : BaseCtrl
    {
    }
}
