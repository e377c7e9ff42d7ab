/*
 * Tracks an ad task through None, Ready and Done; None is zero and is the default.
 */
namespace GartaZa
{
    public enum AdTaskState
    {
        None,
        Ready,
        Done
    }
}
