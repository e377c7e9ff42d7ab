namespace GartaZa
{
    /// <summary>
    /// Source of an invite reward entry.
    /// </summary>
    public enum InviteRecordOrigin
    {
    }
}
