namespace GartaZa
{
    /// <summary>
    /// App常量
    /// </summary>
    public static class AppConst
    {
        /// <summary>
        /// 是否葡萄牙语地区 (the current language, used as the country, is "pt")
        /// </summary>
        public static bool isPt()
        {
            return GameHelper.GetCurrCountry() == "PT";
        }
    }
}
