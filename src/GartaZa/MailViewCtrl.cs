namespace GartaZa
{
    /// <summary>
    /// Controller of the mail popup; it holds no state or listeners of its own.
    /// </summary>
    public class MailViewCtrl : BaseCtrl
    {
    }
}
