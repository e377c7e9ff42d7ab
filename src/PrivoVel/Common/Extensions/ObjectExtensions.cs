/*
 * Converts a value to a requested type by trying strategies in a fixed order: null or DBNull to
 * the default, a value already of the type, number to number or enum, UTF-8 text and bytes,
 * anything to string, string parsing by target kind, element-wise list and array conversion, the
 * target's TypeConverter, and finally a JSON round trip. The first branch that returns decides the
 * result, and any exception inside becomes defaultValue. As<T> wraps the Type-based overload,
 * which the collection branch also calls per element through reflection. ObjectExtensionsTest runs
 * sample conversions and logs each one against an expected value.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Text;
using Newtonsoft.Json;
using PrivoVel.Common.Helper;

namespace PrivoVel.Common.Extensions
{
    /// <summary>
    /// 类型转换拓展方法
    /// 任何对象转换到其他对象
    /// 当前最强大的对象转换工具
    /// 混合了JSON序列化
    /// </summary>
    public static class ObjectExtensions
    {
        /// <summary>
        /// Boxes defaultValue for the core overload and casts the object result back; for example,
        /// "abc".As&lt;int&gt;(5) fails to parse in Convert.ChangeType and returns 5.
        /// </summary>
        public static T As<T>(this object value, T defaultValue = default(T), string format = null,
                                  IFormatProvider formatProvider = null)
        {
            return (T)As(value, typeof(T), defaultValue, format, formatProvider);
        }

        public static object As(this object value, Type targetType, object defaultValue = null,
                                    string format = null, IFormatProvider formatProvider = null)
        {
            // DBNull.Value is treated like null and returns defaultValue before any other check.
            if (value == null || value == DBNull.Value) return defaultValue;
            if (formatProvider == null) formatProvider = CultureInfo.CurrentCulture;

            // Exceptions from every branch below, such as a FormatException for "abc" to int or an
            // OverflowException for 300 to byte, land in the outer catch and yield defaultValue.
            try
            {
                // 快速路径：已经是目标类型
                if (targetType.IsInstanceOfType(value)) return value;

                // 数值类型互转(自动处理装箱)
                if (value.IsNumericType() && targetType.IsNumericType())
                {
                    // Enum types count as numeric, so a number becomes an enum here; Enum.ToObject
                    // does not require a named member, so 7 yields an enum value even if no member
                    // equals 7.
                    if (targetType.IsEnum) return Enum.ToObject(targetType, value);
                    // Narrowing from floating point rounds to the nearest value, with ties to
                    // even: 123.1f gives 123, 123.6f gives 124 and 2.5 gives 2.
                    return Convert.ChangeType(value, targetType, formatProvider);
                }

                // 字符串转 byte[](UTF8编码)
                if (targetType == typeof(byte[]) && value is string str)
                {
                    return Encoding.UTF8.GetBytes(str);
                }

                // byte[] 转 字符串(UTF8编码)
                if (targetType == typeof(string) && value is byte[] bytes)
                {
                    return Encoding.UTF8.GetString(bytes);
                }

                // 处理数值类型转字符串
                if (targetType == typeof(string))
                {
                    // 字符串类型处理
                    if (value is string val) return val;
                    // Here format is a composite string such as "{0:F2}", which turns 3.14159 into
                    // "3.14"; a bare "F2" has no placeholder and is returned as literal text.
                    if (value.IsNumericType()) return string.Format(formatProvider, format ?? "{0}", value);
                    if (value is DateTime dtVal)
                    {
                        // For DateTime, format is a plain pattern instead, such as "yyyy-MM-dd".
                        return string.IsNullOrEmpty(format)
                            ? dtVal.ToString(formatProvider)
                            : dtVal.ToString(format, formatProvider);
                    }

                    try
                    {
                        // Any other type headed for string is turned into JSON; a value that JSON
                        // writes as a string, such as a Guid, char or TimeSpan, comes out without
                        // its quotes. Enums are numeric types and are formatted above, by name.
                        string text = JsonConvert.SerializeObject(value);
                        return text.StartsWith("\"") ? JsonConvert.DeserializeObject<string>(text) : text;
                    }
                    catch
                    {
                        // A value that Json.NET cannot serialize, such as one with a reference
                        // loop, returns defaultValue here.
                        return defaultValue;
                    }
                }

                // 字符串到其他类型转换
                if (value is string sValue)
                {
                    // Blank or whitespace-only text returns defaultValue for every non-string
                    // target; for example, "  ".As<int>() gives 0.
                    if (string.IsNullOrWhiteSpace(sValue)) return defaultValue;

                    // 枚举类型处理
                    if (targetType.IsEnum)
                    {
                        try
                        {
                            // Matching ignores case, so "green" works too; Enum.Parse also accepts
                            // numeric text such as "1" and comma-separated names.
                            return Enum.Parse(targetType, sValue, ignoreCase: true);
                        }
                        catch
                        {
                            return defaultValue;
                        }
                    }

                    // 数值类型转换
                    if (targetType.IsNumericType())
                    {
                        // Only numeric targets that are not enums reach this point, since enums
                        // were parsed by name above.
                        return Convert.ChangeType(sValue, targetType, formatProvider);
                    }

                    // 日期时间类型转换
                    if (targetType == typeof(DateTime))
                    {
                        // ParseExact requires the whole text to match format, otherwise it throws
                        // and defaultValue is returned.
                        return string.IsNullOrEmpty(format)
                            ? DateTime.Parse(sValue, formatProvider)
                            : DateTime.ParseExact(sValue, format, formatProvider);
                    }

                    // 对象序列化反序列化
                    if (targetType.IsClass && targetType != typeof(string))
                    {
                        // Class targets, including arrays and List<T>, are read as JSON, so
                        // "[1,2]".As<int[]>() returns {1, 2}; structs such as bool, and
                        // interfaces, fall through to the branches below.
                        try
                        {
                            // 这里处理字符串转对象，支持JSON字符串转对象
                            return JsonConvert.DeserializeObject(sValue, targetType);
                        }
                        catch
                        {
                            return defaultValue;
                        }
                    }
                }
                // 集合转换(IEnumerable) ToArray()依赖反射所以放后面
                if (targetType.IsGenericListOrArray() && value is IEnumerable sourceEnumerable)
                {
                    // Reached by non-string sequences, and by strings only when the target is
                    // IList<T>; an array supplies its element type, and a List<T> or IList<T>
                    // supplies its single generic argument.
                    var elementType = targetType.GetElementType() ?? targetType.GetGenericArguments()[0];
                    // Items gather in a List<elementType>, which is itself the result for List<T>
                    // and IList<T> targets; for array targets the items are copied out of it at
                    // the end.
                    var convertedList = (IList)Activator.CreateInstance(
                                                                        typeof(System.Collections.Generic.List<>)
                                                                           .MakeGenericType(elementType));

                    foreach (var item in sourceEnumerable)
                    {
                        // Each item goes through the non-generic As with a null default, so a null
                        // or unconvertible item yields null; adding null to a list of a value type
                        // throws, and the whole conversion then returns defaultValue.
                        var convertedItem = typeof(ObjectExtensions)
                                           .GetMethod("As", new[]
                                            {
                                                typeof(object), typeof(Type), typeof(object), typeof(string),
                                                typeof(IFormatProvider)
                                            })
                                           ?.Invoke(null, new[] { item, elementType, null, format, formatProvider });

                        convertedList.Add(convertedItem);
                    }

                    return targetType.IsArray ? convertedList.ToArray(elementType) : convertedList;
                }

                // 通过TypeConverter尝试转换
                if ((targetType.IsValueType || targetType == typeof(string)))
                {
                    // Value types not handled above go through their TypeDescriptor converter,
                    // using their ToString text; "true" to bool uses the Boolean converter, while
                    // a Person to int fails here because Int32's converter cannot parse the type
                    // name.
                    var strRepresentation = value.ToString();
                    if (!string.IsNullOrWhiteSpace(strRepresentation))
                    {
                        var converter = TypeDescriptor.GetConverter(targetType);
                        if (converter.CanConvertFrom(typeof(string)))
                        {
                            // A formatProvider that is not a CultureInfo reaches the converter as
                            // null.
                            return converter.ConvertFrom(null, formatProvider as CultureInfo, strRepresentation);
                        }
                    }
                }

                // 最后尝试JSON序列化反序列化(这里支持对象之间的转换)
                var json = JsonConvert.SerializeObject(value);
                // Reached by non-string values headed for classes, for interfaces other than
                // IList<T>, or for value types the converter step did not handle; for example, a
                // Dictionary with Name and Age keys becomes a Person by matching property names.
                return JsonConvert.DeserializeObject(json, targetType);
            }
            catch
            {
                return defaultValue;
            }
        }

        #region ----------------辅助方法----------------

        /// <summary>
        /// Type.GetTypeCode maps an enum type to its underlying integer code, so enums count as
        /// numeric; bool, char, DateTime and int? (TypeCode.Object) do not.
        /// </summary>
        private static bool IsNumericType(this Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.Byte:
                case TypeCode.SByte:
                case TypeCode.UInt16:
                case TypeCode.UInt32:
                case TypeCode.UInt64:
                case TypeCode.Int16:
                case TypeCode.Int32:
                case TypeCode.Int64:
                case TypeCode.Decimal:
                case TypeCode.Double:
                case TypeCode.Single:
                    return true;
                default:
                    return false;
            }
        }

        private static bool IsNumericType(this object value)
        {
            return value != null && value.GetType().IsNumericType();
        }

        /// <summary>
        /// Only arrays, List&lt;T&gt; and IList&lt;T&gt; qualify, so targets such as
        /// IEnumerable&lt;T&gt; or HashSet&lt;T&gt; skip element-wise conversion.
        /// </summary>
        private static bool IsGenericListOrArray(this Type type)
        {
            return type != null && (type.IsArray ||
                                    (type.IsGenericType && (type.GetGenericTypeDefinition() ==
                                                                typeof(System.Collections.Generic.List<>) ||
                                                            type.GetGenericTypeDefinition() ==
                                                                typeof(System.Collections.Generic.IList<>))));
        }

        /// <summary>
        /// Copies into a new one-dimensional array of elementType that has the list's length.
        /// </summary>
        private static Array ToArray(this IList list, Type elementType)
        {
            Array array = Array.CreateInstance(elementType, list.Count);
            list.CopyTo(array, 0);
            return array;
        }

        #endregion
    }
    /// <summary>
    /// Runs sample conversions that cover each branch of As and logs the results; it asserts
    /// nothing, so failures show only as warnings.
    /// </summary>
    public static class ObjectExtensionsTest
    {
        public static void AsTestRun()
        {
            // 数值类型互转
            // int 到 int
            TestCase("int 到 int", 123.As<int>(), 123);
            // float 到 int
            TestCase("float 到 int", 123.1f.As<int>(), 123);
            // double 到 decimal
            TestCase("double 到 decimal", 99.99.As<decimal>(), 99.99m);
            // int 到 long
            TestCase("int 到 long", 100.As<long>(), 100L);

            // 字符串到数值类型转换
            TestCase("字符串 到 int", "123".As<int>(), 123);
            TestCase("字符串 到 float", "45.67".As<float>(), 45.67f);
            TestCase("字符串 到 bool", "true".As<bool>(), true);
            TestCase("字符串 到 DateTime", "2023-01-01".As<DateTime>(), new DateTime(2023, 1, 1));
            TestCase("空字符串 到 int", "".As<int>(), 0);
            TestCase("null字符串 到 int", ((string)null).As<int>(), 0);
            // Convert.ChangeType throws a FormatException, which the outer catch turns into 0.
            TestCase("非法字符串 到 int", "abc".As<int>(), 0);
            // The provider-based parse accepts exponent notation, giving 123000.
            TestCase("科学计数法字符串 到 float", "1.23E+5".As<float>(), 123000f);

            // 数值类型转字符串
            TestCase("int 到 字符串", 42.As<string>(), "42");
            TestCase("float 到 字符串（en-US）", 3.14159f.As<string>(formatProvider: new CultureInfo("en-US")),
                     "3.14159");
            TestCase("float 到 字符串（de-DE）", 3.14159f.As<string>(formatProvider: new CultureInfo("de-DE")),
                     "3,14159");
            TestCase("DateTime 到 字符串（格式化）",
                     new DateTime(2024, 5, 1).As<string>(format: "yyyy-MM-dd"),
                     "2024-05-01");

            // 特殊类型处理
            TestCase("null 到 int", ((object)null).As<int>(), 0);
            TestCase("null 到 string", ((object)null).As<string>(), null);
            TestCase("DBNull 到 int", DBNull.Value.As<int>(), 0);
            TestCase("枚举 到 string", Color.Red.As<string>(), "Red");
            TestCase("字符串 到 枚举", "Green".As<Color>(), Color.Green);

            // 对象类型转换
            string jsonObj = "{\"Name\":\"Alice\",\"Age\":30}";
            TestCase("JSON 字符串 到 Person", jsonObj.As<Person>().Name, "Alice");

            // 对象到对象（反射后转换）
            TestCase("对象 到 JSON 字符串",
                     new Person()
                         { Name = "Alice", Age = 30 }.As<string>(),
                     JsonConvert.SerializeObject(new Person()
                         { Name = "Alice", Age = 30 }));

            // 集合转换

            TestCase("字符串数组 到 List<int>",
                     new[] { "1", "2", "3" }.As<System.Collections.Generic.List<int>>()
                     , new[] { 1, 2, 3 }.ToList());

            // 反射后转换
            TestCase("List<float> 到 float[]",
                     new[] { 1.1f, 2.2f }.ToList().As<float[]>(),
                     new[] { 1.1f, 2.2f });
            // 空集合转换
            TestCase("空集合 到 int[]", new string[] { }.As<int[]>(), Array.Empty<int>());

            // 字节流处理
            string stringData = "hello";
            byte[] byteData = Encoding.UTF8.GetBytes(stringData);
            TestCase("byte[] 到 base64 string", byteData.As<string>(), stringData);
            TestCase("base64 string 到 byte[]",
                     BitConverter.ToString(stringData.As<byte[]>()),
                     BitConverter.ToString(byteData));


            // 小数格式能否正常转换取决于本地语言环境 所以需要强行指定不同的语言格式
            TestCase("字符串小数（德语） 到 float",
                     "1,23".As<float>(formatProvider: new CultureInfo("de-DE")),
                     1.23f);
            TestCase("字符串小数（英语） 到 float",
                     "1.23".As<float>(formatProvider: new CultureInfo("en-US")),
                     1.23f);


            // JSON 字符串格式错误也没关系 反序列化失败为空 所以测试的类要能为空 null
            TestCase("非法 JSON 到 Person（失败返回 null）",
                     "{invalid}".As<Person>(),
                     null);

            // 不能转换的对象（会抛异常，返回默认值）
            TestCase("不能转的对象 到 int",
                     new Person()
                         { Name = "A" }.As<int>(),
                     0);
            // 不能转换的对象（会抛异常，返回默认值） 虽然此时不会抛出异常 因为已经有了 JsonConvert.SerializeObject 兜底
            //所以 默认值也不能为空 那么就会返回 A对象的字符串JSON
            TestCase("不能转的对象 到 string（fallback 到 JsonConvert）",
                     new Person()
                         { Name = "A", Age = 20 }.As<string>(),
                     JsonConvert.SerializeObject(new Person { Name = "A", Age = 20 }));
        }

        /// <summary>
        /// 通用测试方法
        /// </summary>
        /// <param name="description">测试用例说明</param>
        /// <param name="actual">实际结果</param>
        /// <param name="expected">期望结果</param>
        private static void TestCase<T>(string description, T actual, T expected)
        {
            bool pass = CommonUtils.DeepEquals(actual, expected);
            var actualStr = FormatValue(actual);
            var expectedStr = FormatValue(expected);

            string resultMessage = $"{description} => 结果: {actualStr}, 期望: {expectedStr}";

            // Passes are logged as info and mismatches as warnings under the tag "As<T>()";
            // nothing throws, so every case runs.
            if (pass)
                Log.Info("As<T>()", resultMessage, true);
            else
                Log.Warning("As<T>()", resultMessage, true);
        }

        /// <summary>
        /// 格式化输出，支持字节/数组/字符串
        /// </summary>
        private static string FormatValue<T>(T value)
        {
            if (value == null) return "null";
            // Only byte[] and int[] print their elements; a List<int> or a float[] prints its type
            // name through ToString.
            if (value is byte[] bytes) return $"[{string.Join(", ", bytes)}]";
            if (value is int[] ints) return $"[{string.Join(", ", ints)}]";
            return value.ToString();
        }

        // 辅助类型
        private class Person
        {
            public string Name { get; set; }
            public int Age { get; set; }
        }

        /// <summary>
        /// Color converts to a string by member name in the numeric-to-string branch, and back
        /// through case-insensitive Enum.Parse.
        /// </summary>
        private enum Color
        {
            Red,
            Green,
            Blue
        }
    }
}
