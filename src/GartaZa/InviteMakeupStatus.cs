namespace GartaZa
{
    /// <summary>
    /// State of an invite cash-out.
    /// </summary>
    public enum InviteMakeupStatus
    {
    }
}
