/*
 * Turns a stack frame into a serializable record of its file location, its IL and native offsets
 * and a readable method signature. FormatMethod builds the signature text, and ExceptionDetails
 * also uses it for an exception's target site. FromStackFrame combines that signature with
 * StackFrameFileInfo for each frame.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;

namespace WelreLio._____x__x__x__xxx_______.__xxxxx_xxx_x___x__x
{
   public sealed class StackFrameInfo
   {
      /// <summary>
      /// Each output character is the input character XORed with (sum of the key's first four
      /// characters + 7 * index) % 255.
      /// </summary>
      private static string Decode(string text, string key)
      {
         char seed = (char)(key[0] + key[1] + key[2] + key[3]);
         char[] result = text.ToCharArray();

         for (int i = 0; i < result.Length; i++)
         {
            result[i] = (char)(result[i] ^ (seed + (i * 7)) % 255);
         }

         return new string(result);
      }
      internal static string FormatMethod(MethodBase method)
      {
         // A null method yields null, which callers store as it is.
         if(method == null)
            return null;

         var result = new StringBuilder();

         if(method.DeclaringType != null)
         {
            // FullName marks nested types with '+', so Outer+Inner is rewritten as Outer.Inner.
            result.Append(method.DeclaringType.FullName.Replace('+', '.'));
            result.Append(Decode("ð", "Êª)@Q\u0003AaÜ©Lu"));
         }

         result.Append(method.Name);

         // Only a generic MethodInfo lists its type arguments by short name. Constructors are
         // MethodBase but not MethodInfo, so they skip this step.
         if(method is MethodInfo && ((MethodInfo)method).IsGenericMethod)
         {
            result.Append(Decode("D", "\u0018ÁÛiúóLTÝ") + string.Join(Decode("±", "\u0001Ô/\u0098¨¡/Çïs"), ((MethodInfo)method).GetGenericArguments().Select(argument => argument.Name)) + Decode("\u0007", "@4^\u0087 ÈnÏ"));
         }

         // Each parameter adds its type's short Name and then its own name, in declaration order.
         // A parameter whose type is null falls back to a fixed placeholder.
         result.Append(Decode("v", "") + string.Join(Decode("ÆÑ", ""), method.GetParameters().Select(parameter => (parameter.ParameterType?.Name ?? Decode("", "Ô´¬òh¼")) + Decode("'", "\u0096Å0zpb½Ê") + parameter.Name)) + Decode("\u0087", "Ïª\u0094\u009FQ"));
         return result.ToString();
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

      [DataMember(Name = "FileInfo")]
      public StackFrameFileInfo FileInfo { get; set; }

      [DataMember(Name = "ILOffset")]
      public int ILOffset { get; set; }

      [DataMember(Name = "Method")]
      public string Method { get; set; }

      [DataMember(Name = "NativeOffset")]
      public int NativeOffset { get; set; }
   }
}
