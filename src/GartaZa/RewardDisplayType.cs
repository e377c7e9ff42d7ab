using System;

namespace GartaZa
{
    /// <summary>
    /// How a reward is shown; the flags combine.
    /// </summary>
    [Flags]
    public enum RewardDisplayType
    {
        /// <summary>Granted at once, without animation.</summary>
        Number = 1 << 0,
        /// <summary>The reward flies to its counter.</summary>
        Fly = 1 << 1,
        RewardFly = Fly,
        /// <summary>The counter counts up to the new value.</summary>
        ValueChange = 1 << 2,
        /// <summary>A reward dialog opens first.</summary>
        Dialog = 1 << 3
    }
}
