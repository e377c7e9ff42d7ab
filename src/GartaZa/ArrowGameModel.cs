namespace GartaZa
{
    /// <summary>
    /// Model of the arrow puzzle screen; the screen keeps its level state itself, so this holds no
    /// data.
    /// </summary>
    public class ArrowGameModel : BaseModel
    {
    }
}
