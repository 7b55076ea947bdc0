/*
 * Exception that carries a name and a long value, both in its message and as public readonly
 * fields.
 */
using System;

namespace WelreLio.____xx__x__x__x__x
{
    // 添加自定义异常类
    public class ItemValueException : Exception
    {
        public readonly string Name;
        public readonly long Value;

        /// <summary>
        /// The message joins three decoded fragments around name and value, while the fields let
        /// handlers read both without parsing that text.
        /// </summary>
        public ItemValueException(string name, long value)
            : base($"{Decode("íÅÅ\u0098Ú¨¢¡¼\u008AÉ\u0083\u0087\u009Feh4zTHY[_' 6z\0\u001CUV", "QÂEJ:0`?\u001E²´ø")}{name}{Decode("®§", "lÈµ\u0095ïû\u001C")}{value}{Decode("", "\u0090\u008By#~\\")}")
        {
            Name = name;
            Value = value;
        }

        private static string Decode(string text, string key)
        {
            char b = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)(b + 7 * i) % 255);
            }
            return new string(array);
        }
    }
}
