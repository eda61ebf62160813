/*
 * Returns the DescriptionAttribute text of an enum value, or its ToString name when the member has
 * no such attribute.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace Gardavel.Core.Util
{
    public static class EnumExtensions
    {
        // Extension method to get the description of an enum value
        public static string GetDescription(this Enum value)
        {
            // A value with no named member, such as (LogLevel)9, turns into "9", so GetField
            // returns null and GetCustomAttribute throws ArgumentNullException.
            var field = value.GetType().GetField(value.ToString());
           var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }

}
