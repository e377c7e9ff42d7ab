namespace GartaZa
{
    /// <summary>
    /// Controller of the secret album detail popup; it holds no state or listeners of its own.
    /// </summary>
    public class SecretDetailCtrl : BaseCtrl
    {
    }
}
