namespace GartaZa
{
    /// <summary>
    /// Controller of the settings popup; it holds no state or listeners of its own.
    /// </summary>
    public class MenuCtrl : BaseCtrl
    {
    }
}
