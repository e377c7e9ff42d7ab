using GartaZa;

namespace GartaZa
{
    public enum CountDownType
    {
        /// <summary>
        /// Units run from smallest to largest, with Second at 0.
        /// </summary>
        Second,
        Minute,
        Hour,
        Day,
        /// <summary>
        /// Plain seconds, as CommonHelper.TimeFormat shows by default.
        /// </summary>
        Default = Second
    }
}
