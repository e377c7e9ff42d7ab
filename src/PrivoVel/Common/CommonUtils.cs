using System.Collections;
using Newtonsoft.Json;

namespace PrivoVel.Common
{
    public static class CommonUtils
    {
        /// <summary>
        /// Compares by content: collections element by element, other objects that do not equal
        /// each other by their JSON form. Values of different types are never equal.
        /// </summary>
        public static bool DeepEquals<T>(this T actual, T expected)
        {
            return DeepEqualsObject(actual, expected);
        }

        private static bool DeepEqualsObject(object actual, object expected)
        {
            if (ReferenceEquals(actual, expected)) return true;
            if (actual == null || expected == null) return false;
            // Checked first, so an int never equals a long of the same value, nor a List<int> an
            // int[] with the same items.
            if (actual.GetType() != expected.GetType()) return false;
            if (actual.Equals(expected)) return true;

            // Strings are left out because they enumerate as chars; Equals above has already
            // decided them.
            if (actual is IEnumerable actualItems && expected is IEnumerable expectedItems && !(actual is string))
            {
                var actualEnumerator = actualItems.GetEnumerator();
                var expectedEnumerator = expectedItems.GetEnumerator();
                while (true)
                {
                    // Items are paired in enumeration order, so two dictionaries or sets with the
                    // same content in a different order can come out unequal.
                    var hasActual = actualEnumerator.MoveNext();
                    var hasExpected = expectedEnumerator.MoveNext();
                    if (hasActual != hasExpected) return false;
                    if (!hasActual) return true;
                    if (!DeepEqualsObject(actualEnumerator.Current, expectedEnumerator.Current)) return false;
                }
            }

            // Primitives, strings and decimals that failed Equals differ; only other types, such
            // as classes without their own Equals, fall through to JSON.
            if (actual.GetType().IsPrimitive || actual is string || actual is decimal) return false;
            return JsonConvert.SerializeObject(actual) == JsonConvert.SerializeObject(expected);
        }
    }
}
