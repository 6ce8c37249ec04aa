/*
 * Two helpers: reading an enum member's Description text, and stripping the characters Windows
 * forbids in file names.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace EvraRex.MarsOne.Framework
{
    public static class Util
    {
        /// <summary>
        /// 枚举成员的 Description，没有则为成员名
        /// </summary>
        public static string GetDescription(Enum value)
        {
            // The field is looked up by the value's name; a value with no named member, such as an
            // out-of-range number, gives a null field and GetCustomAttribute throws.
            DescriptionAttribute attribute = (DescriptionAttribute)Attribute.GetCustomAttribute(value.GetType().GetField(value.ToString()), typeof(DescriptionAttribute));
            return attribute == null ? value.ToString() : attribute.Description;
        }
    }

    public static class IllegalChar
    {
        private static readonly char[] Chars = { '\\', '/', ':', '*', '?', '"', '<', '>', '|' };

        /// <summary>
        /// 去掉 Windows 文件名中不允许的字符
        /// </summary>
        public static string Remove(string name)
        {
            // Only the nine listed characters go; "a/b:c" gives "abc", and a name made only of
            // them gives an empty string.
            return new string(name.Where(c => Array.IndexOf(Chars, c) < 0).ToArray());
        }
    }
}
