namespace GartaZa
{
    /// <summary>
    /// UI组件类型: what UIManager makes from a window's package item.
    /// </summary>
    public enum UIGComType
    {
        /// <summary>
        /// 普通组件 (GComponent)
        /// </summary>
        GComponent,
    }
}
