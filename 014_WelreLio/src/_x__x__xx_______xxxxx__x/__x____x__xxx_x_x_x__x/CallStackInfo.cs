/*
 * Turns reflection and stack-trace data into plain, serializable records. FromStackFrame reads one
 * StackFrame's offsets, source position and method. FormatMethod renders a MethodBase as a single
 * text signature from the declaring type, method name, generic arguments, and parameter types and
 * names. The fixed pieces of that text come from Decode, which rebuilds each string from a text
 * and key pair at run time. ExceptionInfo calls both static methods, so the text format of Method
 * and TargetSite is set here.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Diagnostics;

namespace WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x
{
  public sealed class CallStackInfo
  {
    [DataMember(Name = "FileInfo")]
    public StackFrameFileInfo FileInfo { get; set; }

    [DataMember(Name = "ILOffset")]
    public int ILOffset { get; set; }

    [DataMember(Name = "Method")]
    public string Method { get; set; }

    [DataMember(Name = "NativeOffset")]
    public int NativeOffset { get; set; }

    /// <summary>MethodBase を変換します</summary>
    /// <param name="method">MethodBase</param>
    /// <returns>フォーマットされたメソッド名</returns>
    internal static string FormatMethod(
      MethodBase method)
    {
      // A null method yields null rather than an empty string, so ExceptionInfo gets a null
      // TargetSite when the exception has none.
      if (method == null)
        return null;
      StringBuilder stringBuilder = new StringBuilder();
      if (method.DeclaringType != null)
      {
        // Nested types report FullName with '+' between the outer and inner type, so the replace
        // turns Outer+Inner into Outer.Inner.
        stringBuilder.Append(method.DeclaringType.FullName.Replace('+', '.'));
        stringBuilder.Append(Decode("þ", "\u009Fep[r\u00950Dl"));
      }
      stringBuilder.Append(method.Name);
      // Only generic MethodInfo instances get a type-argument list, so constructors skip it
      // because they are not MethodInfo. Arguments use the short Type.Name, so a List<int>
      // argument appears as List`1 without its namespace.
      if (method is MethodInfo methodInfo && methodInfo.IsGenericMethod)
      {
        stringBuilder.Append(Decode("<", "") + string.Join(Decode("J", "h\n\u0088k"), methodInfo.GetGenericArguments().Select(type => type.Name)) + Decode("æ", ""));
      }
      // Each parameter becomes its type's short name, or a decoded fallback when ParameterType is
      // null, followed by a decoded piece and the parameter name. The parameters are then joined
      // and wrapped by more decoded strings, and a method with no parameters still gets the
      // wrapping.
      stringBuilder.Append(Decode("Æ", "\u0094Ó½Èm²(²\u0016") + string.Join(Decode("ÊÍ", ""), method.GetParameters().Select(parameter => (parameter.ParameterType?.Name ?? Decode("", "ó\u009F2`Úþ")) + Decode("\u001A", "ç\u00A0\u0004\u00ADõSÍê\u001C/9¼\t") + parameter.Name)) + Decode("»", ""));
      return stringBuilder.ToString();
    }

    /// <summary>StackFrame を変換します</summary>
    /// <param name="frame">StackFrame</param>
    /// <returns>CallStackInfo</returns>
    internal static CallStackInfo FromStackFrame(
      StackFrame frame)
    {
      // FileInfo is null when the frame has no file name, so consumers must check it before
      // reading a line or column.
      return new CallStackInfo()
      {
        FileInfo = StackFrameFileInfo.FromStackFrame(frame),
        ILOffset = frame.GetILOffset(),
        Method = CallStackInfo.FormatMethod(frame.GetMethod()),
        NativeOffset = frame.GetNativeOffset()
      };
    }

    /// <summary>
    /// Sums the first four characters of key into one char. It then XORs each text character with
    /// that sum plus seven times its index, modulo 255, so index 2 uses (sum + 14) % 255. Running
    /// the result through again with the same key restores the input, because each mask is fixed
    /// per index.
    /// </summary>
    private static string Decode(
      string text,
      string key)
    {
      char ch = (char) (key[0] + key[1] + key[2] + key[3]);
      char[] charArray = text.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) (charArray[index] ^ (ch + index * 7) % byte.MaxValue);
      return new string(charArray);
    }
  }
}
