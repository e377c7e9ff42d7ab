namespace GartaZa
{
    /// <summary>
    /// Item ids of the currencies that fly to their counters when granted.
    /// </summary>
    public enum RewardIdType
    {
        Coins = 101,
        Ticket = 102,
        GoldCoins = 111
    }
}
