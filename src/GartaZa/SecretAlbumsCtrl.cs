namespace GartaZa
{
    /// <summary>
    /// Controller of the secret albums popup; it holds no state or listeners of its own.
    /// </summary>
    public class SecretAlbumsCtrl : BaseCtrl
    {
    }
}
