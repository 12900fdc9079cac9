// A small replacement for CodeBureau.StringEnum (not served as a package): the text given to an enum
// member with [StringValue].
using System;
using System.Reflection;

namespace CodeBureau
{
    [AttributeUsage(AttributeTargets.Field)]
    public class StringValueAttribute : Attribute
    {
        public string Value { get; private set; }
        public StringValueAttribute(string value) { Value = value; }
    }

    public static class StringEnum
    {
        /// <summary>The [StringValue] text of the member with this value (of any of its names), or null.</summary>
        public static string GetStringValue(Enum value)
        {
            foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (!f.GetValue(null).Equals(value)) continue;
                StringValueAttribute[] attrs = (StringValueAttribute[])f.GetCustomAttributes(typeof(StringValueAttribute), false);
                if (attrs.Length > 0) return attrs[0].Value;
            }
            return null;
        }
    }
}
