/*
 * Exception that reports a named numeric value. It keeps the name and value as public readonly
 * fields, and it builds its message from decoded text fragments placed around them.
 */
using System.Data.Common;

using TL = WelreLio.___x_xx_x___xx__x__x;

namespace WelreLio._x_x___xxx_xx___xxx__x_ {
  public class ValueException : System.Exception {
    #region Public & Protected members
    public readonly string Name;
    public readonly long Value;
    /// <summary>
    /// The message is built in order: a fragment, the name, a fragment, the value in its default
    /// string form, and a closing fragment.
    /// </summary>
    public ValueException(string name, long value)
        : base(Decode("", "²O\\ÒàÜI") + name + Decode(").", "PÆc\u008C\u0004") + $"{value}" + Decode("Ë\u0090\u0080um|6sANV\\$i", "É^óÏË\u000Eå#")) {
      Name = name;
      Value = value;
    }
    #endregion
    #region Private methods
    private static string Decode(string text, string key) {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray();
      for (int i = 0; i < chars.Length; i++)
        chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
    #endregion
  }
}
