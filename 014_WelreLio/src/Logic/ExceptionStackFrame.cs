/*
 * Serializable form of one stack frame, with its file location, IL and native offsets, and a
 * readable method signature. GetMethodDescription builds that signature through reflection, and
 * ExceptionInfo also uses it for the throwing method. CreateExceptionStackFrame combines the
 * signature with the frame's offsets and the file info from ExceptionStackFrameFileInfo.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;


namespace WelreLio.Logic
{
    public sealed class ExceptionStackFrame
    {
        [DataMember(Name = "FileInfo")]
        public ExceptionStackFrameFileInfo FileInfo { get; set; }


        [DataMember(Name = "ILOffset")]
        public int ILOffset { get; set; }


        [DataMember(Name = "Method")]
        public string Method { get; set; }


        [DataMember(Name = "NativeOffset")]
        public int NativeOffset { get; set; }


        internal static string GetMethodDescription(MethodBase method)
        {
            if (method == null)
            {
                // Null in gives null out, and callers store that null as it is.
                return null;
            }


            var description = new StringBuilder();


            // Namespace.Class.
            if (method.DeclaringType != null)
            {
                // The FullName of a nested type puts '+' between the outer and inner type.
                // Replacing it gives a dotted form, so Ns.Outer+Inner becomes Ns.Outer.Inner.
                description.Append(method.DeclaringType.FullName.Replace('+', '.'));
                description.Append(".");
            }


            // Method.
            description.Append(method.Name);


            // Generic arguments.
            var methodInfo = method as System.Reflection.MethodInfo;

            if ((methodInfo != null) && methodInfo.IsGenericMethod)
            {
                // Only generic methods get their type arguments, listed by short name. Example:
                // Save<int> is written Save[Int32].
                description.Append("[" + string.Join(",", methodInfo.GetGenericArguments().Select(type => type.Name)) + "]");
            }


            // Parameters.
            description.Append(" (" + string.Join(",", method.GetParameters().Select(info => (info.ParameterType?.Name ?? "") + " " + info.Name)) + ")");


            // Example result: Ns.Outer.Inner.Save[Int32] (String path,Int32 count). Parameters are
            // joined by commas with no spaces, and a missing parameter type leaves an empty name
            // before the space.
            return description.ToString();
        }


        internal static ExceptionStackFrame CreateExceptionStackFrame(StackFrame stackFrame)
        {
            // FileInfo is null when the frame reports no file name.
            return new ExceptionStackFrame
            {
                FileInfo = ExceptionStackFrameFileInfo.CreateExceptionStackFrameFileInfo(stackFrame),
                ILOffset = stackFrame.GetILOffset(),
                Method = GetMethodDescription(stackFrame.GetMethod()),
                NativeOffset = stackFrame.GetNativeOffset()
            };
        }
    }
}
