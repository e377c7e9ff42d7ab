namespace GartaZa
{
    /// <summary>
    /// PrivacyUI的页面类型, sent as a plain int with UICtrlMsg.PrivacyUI_Open.
    /// </summary>
    public static class TypeList
    {
        /// <summary>
        /// 隐私政策
        /// </summary>
        public const int privacy = 0;

        /// <summary>
        /// 服务条款
        /// </summary>
        public const int termofAndPri = 1;
    }
}
