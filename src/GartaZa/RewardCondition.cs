namespace GartaZa
{
    /// <summary>
    /// What a reward dialog asks of the player before the reward is granted.
    /// </summary>
    public enum RewardCondition
    {
        None,
        NeedAd,
        NotNeedAd,
        /// <summary>Claiming shows an interstitial ad first.</summary>
        AD
    }
}
