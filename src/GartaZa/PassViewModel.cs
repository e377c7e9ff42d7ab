namespace GartaZa
{
    /// <summary>
    /// Model of the battle pass screen; the pass state lives in the save data and the
    /// Passportrewards config, so this holds no data.
    /// </summary>
    public class PassViewModel : BaseModel
    {
    }
}
