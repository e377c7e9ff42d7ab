namespace GartaZa
{
    /// <summary>
    /// Controller of the secret album preview popup; it holds no state or listeners of its own.
    /// </summary>
    public class SecretAlbumsNextCtrl : BaseCtrl
    {
    }
}
