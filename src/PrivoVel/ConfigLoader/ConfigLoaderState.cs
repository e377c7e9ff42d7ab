namespace PrivoVel.ConfigLoader
{
    /// <summary>
    /// Outcome of one ConfigLoader.Init.
    /// </summary>
    public enum ConfigLoaderState
    {
        Successful,
        /// <summary>The config document could not be fetched.</summary>
        DownloadFailed,
        /// <summary>The document, or one of its marked tables, could not be read.</summary>
        ParseFailed
    }
}
