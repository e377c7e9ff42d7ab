namespace GartaZa
{
    /// <summary>
    /// Reward item ids.
    /// </summary>
    public static class RewardType
    {
        /// <summary>The small cash reward, paid in tickets.</summary>
        public const int PrimaryCoupon = 102;
    }
}
