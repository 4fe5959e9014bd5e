using System;
using System.Collections.Generic;
using System.Reflection;

namespace UltraRDP
{
    /// <summary>
    /// Names the resource key that holds the text of an enum member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class EnumDescriptionAttribute : Attribute
    {
        private string _Description;

        public EnumDescriptionAttribute(string description)
        {
            _Description = description;
        }

        public string Description
        {
            get { return _Description; }
        }
    }

    /// <summary>
    /// Gives enum members with their localized texts.
    /// </summary>
    public static class EnumHelper
    {
        /// <summary>
        /// Lists the members of an enum in declaration order, each with its text.
        /// </summary>
        /// <param name="type">Enum type.</param>
        /// <returns>Items whose Key is the member and whose Value is its text.</returns>
        public static List<KeyValuePair<Enum, string>> ToList(Type type)
        {
            List<KeyValuePair<Enum, string>> list = new List<KeyValuePair<Enum, string>>();
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                Enum value = (Enum)field.GetValue(null);
                list.Add(new KeyValuePair<Enum, string>(value, GetDescription(value)));
            }
            return list;
        }

        /// <summary>
        /// Gives the text of the member's description key in the current UI language, or the key
        /// itself where no resource has that name.
        /// </summary>
        /// <param name="value">Enum member.</param>
        /// <returns>Text.</returns>
        public static string GetDescription(Enum value)
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            EnumDescriptionAttribute attribute = (EnumDescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDescriptionAttribute));
            string key = attribute.Description;
            return Program.ResourceManager.GetString(key) ?? key;
        }
    }
}
