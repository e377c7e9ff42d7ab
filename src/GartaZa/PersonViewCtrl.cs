namespace GartaZa
{
    /// <summary>
    /// Controller of the player profile popup; it holds no state or listeners of its own.
    /// </summary>
    public class PersonViewCtrl : BaseCtrl
    {
    }
}
