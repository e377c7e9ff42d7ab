namespace GartaZa
{
    /// <summary>
    /// Controller of the lobby; it holds no state or listeners of its own.
    /// </summary>
    public class HallCtrl : BaseCtrl
    {
    }
}
