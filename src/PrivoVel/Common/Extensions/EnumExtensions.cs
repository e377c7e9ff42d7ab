/*
 * Returns the text of an enum value's DescriptionAttribute, or else its ToString, which is also
 * used when the value matches no single field, such as combined flags or an undefined number.
 */
using System;
using System.ComponentModel;

namespace PrivoVel.Common.Extensions
{
    public static class EnumExtensions
    {
        public static string GetDescription(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            if (field == null)
                return value.ToString();

            var attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));

            return attribute?.Description ?? value.ToString();
        }
    }
}
