using System;

namespace PrivoVel.ConfigLoader
{
    /// <summary>
    /// Marks a class as the row type of one table of the remote config. key is the table's name in
    /// the config document; isList tells a table of rows (read as List&lt;T&gt;) from a single
    /// object (read as T).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class ConfigKeyAttribute : Attribute
    {
        public string Key { get; }
        public bool IsList { get; }

        public ConfigKeyAttribute(string key, bool isList)
        {
            Key = key;
            IsList = isList;
        }
    }
}
