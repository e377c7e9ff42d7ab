namespace GartaZa
{
    /// <summary>
    /// url进度发生
    /// </summary>
    public class UrlData
    {
        /// <summary>
        /// progress as an int.
        /// </summary>
        public int progress;
    }
}
