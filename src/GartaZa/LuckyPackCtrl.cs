namespace GartaZa
{
    /// <summary>
    /// Controller of the lucky pack popup; it holds no state or listeners of its own.
    /// </summary>
    public class LuckyPackCtrl : BaseCtrl
    {
    }
}
