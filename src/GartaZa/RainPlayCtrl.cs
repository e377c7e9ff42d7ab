namespace GartaZa
{
    /// <summary>
    /// Controller of the tile puzzle screen; it holds no state or listeners of its own.
    /// </summary>
    public class RainPlayCtrl : BaseCtrl
    {
    }
}
