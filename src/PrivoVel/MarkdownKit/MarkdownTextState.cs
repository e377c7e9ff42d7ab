namespace PrivoVel.MarkdownKit
{
    /// <summary>
    /// Download state of one markdown text.
    /// </summary>
    public enum MarkdownTextState
    {
        None,
        Downloading,
        Complete,
        Exception
    }
}
