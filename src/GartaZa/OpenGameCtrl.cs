namespace GartaZa
{
    /// <summary>
    /// Controller of the level start screen; it holds no state or listeners of its own.
    /// </summary>
    public class OpenGameCtrl : BaseCtrl
    {
    }
}
