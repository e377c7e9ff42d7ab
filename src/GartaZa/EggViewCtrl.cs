namespace GartaZa
{
    /// <summary>
    /// Controller of the egg smash popup; it holds no state or listeners of its own.
    /// </summary>
    public class EggViewCtrl : BaseCtrl
    {
    }
}
