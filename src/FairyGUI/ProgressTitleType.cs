/*
 * Lists the progress title formats; Percent is zero and is therefore the default.
 */
namespace FairyGUI
{
    public enum ProgressTitleType
    {
        Percent,
        ValueAndMax,
        Value,
        Max
    }
}
