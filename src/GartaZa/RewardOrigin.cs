namespace GartaZa
{
    /// <summary>
    /// Where a reward comes from. Rewards with origin None are not granted.
    /// </summary>
    public enum RewardOrigin
    {
        None,
        Play,
        AdTask,
        H5Icon,
        LuckyWheel,
        SignIn,
        Passview
    }
}
