namespace GartaZa
{
    /// <summary>
    /// Controller of the secret unlock popup; it holds no state or listeners of its own.
    /// </summary>
    public class SecretUnlockCtrl : BaseCtrl
    {
    }
}
