/*
 * Turns a StackFrame into serializable data. FileLocation supplies the source position, the IL and
 * native offsets are copied as they are, and FormatMethod renders the method as text.
 * ExceptionAnalysis also uses FormatMethod for an exception's target site. A null method yields
 * null, so frames without method information keep a null Method.
 */
using System.Linq;
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace WelreLio.Core.ErrorReporting;

public sealed class StackFrameInfo
{
	[DataMember(Name = "FileInfo")]
	public FileLocation FileInfo { get; set; }

	[DataMember(Name = "ILOffset")]
	public int ILOffset { get; set; }

	[DataMember(Name = "Method")]
	public string Method { get; set; }

	[DataMember(Name = "NativeOffset")]
	public int NativeOffset { get; set; }

	internal static string FormatMethod(MethodBase method)
	{
		if ((object)method == null)
		{
			return null;
		}
		StringBuilder stringBuilder = new StringBuilder();
		if ((object)method.DeclaringType != null)
		{
			// FullName writes nested types with '+'; replacing it gives dotted names such as
			// Outer.Inner.
			stringBuilder.Append(method.DeclaringType!.FullName!.Replace('+', '.'));
			stringBuilder.Append(Decode("\u001B", "ªa \t/\u0084ó9°"));
		}
		stringBuilder.Append(method.Name);
		// Only generic method definitions or instances get their type-argument names appended,
		// joined by a decoded separator between decoded delimiters.
		if (method is MethodInfo methodInfo && methodInfo.IsGenericMethod)
		{
			stringBuilder.Append(Decode("l", "") + string.Join(Decode("Á", "W\u009D³EG"), methodInfo.GetGenericArguments().Select((Type type) => type.Name)) + Decode("Ô", "¨k¬Èõ\u0098»Ë\u00ADÌ"));
		}
		// Each parameter is rendered as its type name, a decoded separator and its parameter name,
		// and the parameters are joined inside decoded delimiters.
		stringBuilder.Append(Decode("ð", "xWÙ/¬;:") + string.Join(Decode("bu", "ÖeÛ6&Ã\u0006ýÖÃk\u0090"), from parameter in method.GetParameters()
			select (parameter.ParameterType?.Name ?? Decode("", "¿x°e£Ó=")) + Decode("\u009F", "º`\u0080$\u0019@") + parameter.Name) + Decode("t", "\u00A0µ\u000F÷ûM\u00A0å."));
		return stringBuilder.ToString();
	}

	internal static StackFrameInfo FromStackFrame(StackFrame frame)
	{
		return new StackFrameInfo
		{
			FileInfo = FileLocation.FromStackFrame(frame),
			ILOffset = frame.GetILOffset(),
			Method = FormatMethod(frame.GetMethod()),
			NativeOffset = frame.GetNativeOffset()
		};
	}

	/// <summary>
	/// XORs character i of text with (sum of the first four key characters + 7i) mod 255.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)((array[i] ^ ((c + i * 7) % 255)));
		}
		return new string(array);
	}
}
