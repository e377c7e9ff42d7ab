namespace PrivoVel.Common.Interface
{
    /// <summary>
    /// An item that can be drawn at random in proportion to its weight.
    /// </summary>
    public interface IWeighted
    {
        int Weight { get; }
    }
}
