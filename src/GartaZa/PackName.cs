namespace GartaZa
{
    /// <summary>
    /// FairyGUI包名; each value is the package name itself.
    /// </summary>
    public static class PackName
    {
        public const string LG_live = "LG_live";
        public const string ZM_Setting_07 = "ZM_Setting_07";
        public const string ZM_Toast_23 = "ZM_Toast_23";
    }
}
