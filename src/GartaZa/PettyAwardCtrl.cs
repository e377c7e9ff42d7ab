namespace GartaZa
{
    /// <summary>
    /// Controller of the petty award popup; it holds no state or listeners of its own.
    /// </summary>
    public class PettyAwardCtrl : BaseCtrl
    {
    }
}
