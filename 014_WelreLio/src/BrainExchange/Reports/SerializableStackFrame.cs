/*
 * Turns StackFrame objects into serializable records holding the file position, the IL and native
 * offsets, and a readable method signature. FormatMethod builds that signature through reflection.
 * It joins the declaring type's full name, the method name, generic argument names for generic
 * methods, and each parameter's type name and name, using short masked strings as separators.
 * Exception TargetSite values go through the same formatter.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Reflection;
using System.Runtime.Serialization;
using System.Linq;

namespace WelreLio.BrainExchange.Reports
{
	public sealed class SerializableStackFrame
	{
	    private static string DecodeString( string encrypted, string key2 )
		{
		    char key = (char)(key2[0] + key2[1] + key2[2] + key2[3]);
		    
		    char[] source = encrypted.ToCharArray();
		    for (int i = 0; i < source.Length; i++)
		        source[i] = (char)(source[i] ^ (key + i * 7) % 255);
		
		    return new string(source);
		}		

		[DataMember(Name = "FileInfo")]
		public StackFrameFileInfo FileInfo { get; set; } 

		[DataMember(Name = "ILOffset")]
		public Int32 ILOffset { get; set; }

		[DataMember(Name = "Method")]
		public String Method { get; set; }

		[DataMember(Name = "NativeOffset")]
		public Int32 NativeOffset { get; set; }
		
		/// <summary>
		/// Returns null for a null method, for example a TargetSite that is not known, so callers
		/// store null instead of throwing.
		/// </summary>
		internal static String FormatMethod(MethodBase method)
		{
			if (method == null)
			{
				return null;
			}
			var builder = new StringBuilder();
			if (method.DeclaringType != null)
			{
				// Replacing '+' turns nested-type names such as Outer+Inner into Outer.Inner.
				builder.Append(method.DeclaringType.FullName.Replace('+', '.'));
				builder.Append(DecodeString("ÿ", "ÀäT×M9Dº"));
			}
			builder.Append(method.Name);
			var methodInfo = method as MethodInfo;
			// Only a MethodInfo can be generic; constructors arrive as other MethodBase types and
			// skip this step.
			if (methodInfo != null && methodInfo.IsGenericMethod)
			{
				builder.Append(DecodeString("\u000B", "ô;£|:nO\u0017ê¡") + string.Join(DecodeString("Í", ""), methodInfo.GetGenericArguments().Select(argument => argument.Name)) + DecodeString("ì", ""));
			}
			// A parameter whose ParameterType is null falls back to a fixed masked placeholder
			// name, so formatting never dereferences null.
			builder.Append(DecodeString("ä", "") + string.Join(DecodeString("9<", "HÆs\u0092\u0086Ã"), method.GetParameters().Select(parameter => (parameter.ParameterType?.Name ?? DecodeString("\rmQ-#;,\u000C=\t\u0007\u001B»", "\u008A·M¡\u0016")) + DecodeString("\u0089", "") + parameter.Name)) + DecodeString("y", "\u0010¨ÍÉ¤&Í."));
			return builder.ToString();
		}
		
		internal static SerializableStackFrame FromStackFrame(StackFrame stackFrame)
		{
			// FileInfo is null when the frame has no file name, while the offsets and method are
			// always filled.
			return new SerializableStackFrame
			{
				FileInfo = StackFrameFileInfo.FromStackFrame(stackFrame),
				ILOffset = stackFrame.GetILOffset(),
				Method = FormatMethod(stackFrame.GetMethod()),
				NativeOffset = stackFrame.GetNativeOffset(),
			};
		}
	}
}
