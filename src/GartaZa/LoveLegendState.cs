namespace GartaZa
{
    /// <summary>
    /// AssetBundle的加载状态
    /// </summary>
    public enum LoveLegendState
    {
        /// <summary>
        /// First member, so a new field of this type starts as none.
        /// </summary>
        STATE_NONE,
        STATE_LOADING,
        STATE_LOADED,
    }
}
