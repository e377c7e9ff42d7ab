namespace DontConfuse
{
    /// <summary>
    /// H5页面点击上报的数据：页面链接和类型
    /// </summary>
    public class H5sendClass
    {
        /// <summary>
        /// Public fields, so a serializer maps them under these exact names.
        /// </summary>
        public string link;

        public string type;
    }
}
