namespace GartaZa
{
    /// <summary>
    /// Controller of the statement popup; it holds no state or listeners of its own.
    /// </summary>
    public class StatementViewCtrl : BaseCtrl
    {
    }
}
