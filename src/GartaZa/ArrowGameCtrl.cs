namespace GartaZa
{
    /// <summary>
    /// Controller of the arrow puzzle screen; it holds no state or listeners of its own.
    /// </summary>
    public class ArrowGameCtrl : BaseCtrl
    {
    }
}
