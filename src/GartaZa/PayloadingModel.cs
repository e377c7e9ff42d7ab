namespace GartaZa
{
    /// <summary>
    /// Model of the payment wait overlay; the overlay shows no data, so this holds none.
    /// </summary>
    public class PayloadingModel : BaseModel
    {
    }
}
