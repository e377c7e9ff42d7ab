namespace PrivoVel.Net
{
    /// <summary>
    /// Result of NetChecker's connectivity checks; Uninitialized until the first check ends.
    /// </summary>
    public enum ConnectionStatus
    {
        Uninitialized,
        Connected,
        Disconnected
    }
}
