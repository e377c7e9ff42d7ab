using System.Collections.Generic;

namespace PrivoVel.MarkdownKit
{
    /// <summary>
    /// Process wide registry of markdown data by key; entries are added once and never removed.
    /// </summary>
    public static class MarkdownDataMgr
    {
        private static readonly Dictionary<string, MarkdownData> _markdownData = new();

        /// <summary>
        /// 获取指定 key 对应的 MarkdownData
        /// </summary>
        /// <param name="key">数据 key</param>
        /// <returns>如果找到则返回对应的 MarkdownData，否则返回 null</returns>
        public static MarkdownData GetData(string key)
        {
            // Returns null for an unknown key.
            return _markdownData.GetValueOrDefault(key);
        }

        /// <summary>
        /// 获取指定 key 对应的 MarkdownTextState
        /// </summary>
        /// <param name="key">数据 key</param>
        /// <returns>如果找到则返回对应的 MarkdownTextState，否则返回 MarkdownTextState.None</returns>
        public static MarkdownTextState GetState(string key)
        {
            var data = GetData(key);
            // A key that was never loaded reports None.
            return data?.State ?? MarkdownTextState.None;
        }

        /// <summary>
        /// 添加一个新的 markdown 数据
        /// </summary>
        /// <param name="key">数据 key</param>
        /// <param name="data">数据对象</param>
        /// <returns></returns>
        public static bool TryAdd(string key, MarkdownData data)
        {
            // Returns false when the key is already registered and keeps the existing entry, which
            // is how repeat loads are detected.
            return _markdownData.TryAdd(key, data);
        }

        /// <summary>
        /// 尝试获取指定 key 对应的 MarkdownData
        /// </summary>
        /// <param name="key">数据 key</param>
        /// <param name="data">输出参数，如果找到则返回对应的 MarkdownData，否则返回 null</param>
        /// <returns>如果找到则返回 true，否则返回 false</returns>
        public static bool TryGetValue(string key, out MarkdownData data)
        {
            return _markdownData.TryGetValue(key, out data);
        }
    }
}
