/*
 * Serializable snapshot of one exception's public details and stack. CreateExceptionInfo copies
 * the type name, data, help link, HResult, message and source, and describes the throwing method
 * through ExceptionStackFrame. It also converts each frame of the exception's stack trace.
 * InnerException is left unset here, and BackupClientTraceData.GetData fills it in to build the
 * chain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;


namespace WelreLio.Logic
{
    public sealed class ExceptionInfo
    {
        [DataMember(Name = "ClassName")]
        public string ClassName { get; set; }


        [DataMember(Name = "Data")]
        public IDictionary Data { get; set; }


        [DataMember(Name = "HelpLink")]
        public string HelpLink { get; set; }


        [DataMember(Name = "HResult")]
        public int HResult { get; set; }


        [DataMember(Name = "Message")]
        public string Message { get; set; }


        [DataMember(Name = "Source")]
        public string Source { get; set; }


        [DataMember(Name = "TargetSite")]
        public string TargetSite { get; set; }


        [DataMember(Name = "StackFrames")]
        public ExceptionStackFrame[] StackFrames { get; set; }


        [DataMember(Name = "InnerException")]
        public ExceptionInfo InnerException { get; set; }


        internal static ExceptionInfo CreateExceptionInfo(Exception exception)
        {
            var info = new ExceptionInfo();


            info.ClassName = exception.GetType().FullName;
            // The exception's Data dictionary is assigned by reference, so later changes to it
            // also appear here.
            info.Data = exception.Data;
            info.HelpLink = exception.HelpLink;
            info.HResult = exception.HResult;
            info.Message = exception.Message;
            info.Source = exception.Source;
            // TargetSite is null for an exception that was never thrown, and GetMethodDescription
            // then returns null.
            info.TargetSite = ExceptionStackFrame.GetMethodDescription(exception.TargetSite);


            var stackFrames = new List<ExceptionStackFrame>();
            // Passing true requests file names and line numbers, which are only available when
            // symbol files are present.
            var stackTrace = new StackTrace(exception, true);
            var serializedStackFrames = stackTrace.GetFrames();


            // When there are no frames, for example for an exception never thrown, StackFrames
            // becomes an empty array rather than null.
            if ((serializedStackFrames != null) && (serializedStackFrames.Length > 0))
            {
                foreach (var stackFrame in stackTrace.GetFrames())
                {
                    var serializedStackFrame = ExceptionStackFrame.CreateExceptionStackFrame(stackFrame);
                    stackFrames.Add(serializedStackFrame);
                }
            }


            info.StackFrames = stackFrames.ToArray();

            return info;
        }
    }
}
