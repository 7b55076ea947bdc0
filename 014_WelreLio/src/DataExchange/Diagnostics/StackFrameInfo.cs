/*
 * Describes one stack frame by its file location, its IL and native offsets, and a formatted
 * method signature. ExceptionInfo also uses FormatMethod for an exception's target method. Decode
 * supplies the separator strings that the signature text is built from.
 */
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace WelreLio.DataExchange.Diagnostics
{
	public sealed class StackFrameInfo
	{
		[DataMember(Name="FileInfo")]
		public StackFrameFileInfo FileInfo
		{
			get;
			set;
		}

		[DataMember(Name="ILOffset")]
		public int ILOffset
		{
			get;
			set;
		}

		[DataMember(Name="Method")]
		public string Method
		{
			get;
			set;
		}

		[DataMember(Name="NativeOffset")]
		public int NativeOffset
		{
			get;
			set;
		}

		private static string Decode(string value, string key)
		{
			// Sums the first four key characters into one value, then XORs each character with
			// (sum + 7 × index) mod 255. A sum of 300 gives masks 45, 52 and 59 for the first
			// three characters. Running it twice with the same key restores the input.
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		internal static string FormatMethod(MethodBase method)
		{
			// A null method, such as a missing TargetSite, yields null instead of an empty
			// signature.
			if (method == null)
			{
				return null;
			}
			StringBuilder stringBuilder = new StringBuilder();
			if (method.DeclaringType != null)
			{
				// Nested type names contain '+' in FullName; replacing it with '.' writes them as
				// they appear in source.
				stringBuilder.Append(method.DeclaringType.FullName.Replace('+', '.'));
				stringBuilder.Append(Decode("Ö", "_y§x±ï"));
			}
			stringBuilder.Append(method.Name);
			MethodInfo methodInfo = method as MethodInfo;
			if (methodInfo != null && methodInfo.IsGenericMethod)
			{
				stringBuilder.Append(Decode("#", "«¦¦\u007FÌô") + string.Join(Decode("ü", "$)q\u0012u"), from type in methodInfo.GetGenericArguments()
				select type.Name) + Decode("?", ""));
			}
			// A parameter whose type is unavailable gets fallback text in place of its type name.
			stringBuilder.Append(Decode("æ", "ýÉ\u000F÷ªSUÅI\u0007¢") + string.Join(Decode("\u0085\u0090", "íÒ\u0007áëPY3"), from parameter in method.GetParameters()
			select (parameter.ParameterType?.Name ?? Decode("H.ìâþøéËøÊÊ¤ö", "XK!¯5l\u0008d")) + Decode("\u0083", "") + parameter.Name) + Decode("å", "C»£*ÕO"));
			return stringBuilder.ToString();
		}

		internal static StackFrameInfo FromStackFrame(StackFrame frame)
		{
			return new StackFrameInfo
			{
				FileInfo = StackFrameFileInfo.FromStackFrame(frame),
				ILOffset = frame.GetILOffset(),
				Method = FormatMethod(frame.GetMethod()),
				NativeOffset = frame.GetNativeOffset()
			};
		}
	}
}
