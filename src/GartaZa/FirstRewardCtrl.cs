namespace GartaZa
{
    /// <summary>
    /// Controller of the first reward popup; it holds no state or listeners of its own.
    /// </summary>
    public class FirstRewardCtrl : BaseCtrl
    {
    }
}
