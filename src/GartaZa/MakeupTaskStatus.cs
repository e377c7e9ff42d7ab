namespace GartaZa
{
    /// <summary>
    /// Steps of a cash-out order. The first five match SaveingPotTaskStatus.
    /// </summary>
    public enum MakeupTaskStatus
    {
        None = 0,
        Task = 1,
        Inline = 2,
        ticket = 3,
        code = 4,
        /// <summary>Waits until the player reaches the order's level.</summary>
        Level = 5,
        /// <summary>The payout account has to be entered again.</summary>
        editAccount = 6
    }
}
