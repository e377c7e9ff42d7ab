namespace GartaZa
{
    /// <summary>
    /// Controller of the daily sign-in popup; it holds no state or listeners of its own.
    /// </summary>
    public class SignInViewCtrl : BaseCtrl
    {
    }
}
