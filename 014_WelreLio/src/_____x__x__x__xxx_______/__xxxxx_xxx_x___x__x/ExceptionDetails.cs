/*
 * Copies one exception's fields into a serializable record. It formats the throwing method and
 * each captured stack frame through StackFrameInfo. FromException handles only the exception it is
 * given and leaves InnerException null. ExceptionReport.Create links the chain by calling it again
 * for each inner exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;

namespace WelreLio._____x__x__x__xxx_______.__xxxxx_xxx_x___x__x
{
   public sealed class ExceptionDetails
   {
      internal static ExceptionDetails FromException(Exception exception)
      {
         var exceptionInfo = new ExceptionDetails();
         exceptionInfo.ClassName = exception.GetType().FullName;
         // Data holds the exception's own dictionary reference, so later changes to that
         // dictionary show through this property.
         exceptionInfo.Data = exception.Data;
         exceptionInfo.HelpLink = exception.HelpLink;
         exceptionInfo.HResult = exception.HResult;
         exceptionInfo.Message = exception.Message;
         exceptionInfo.Source = exception.Source;
         exceptionInfo.TargetSite = StackFrameInfo.FormatMethod(exception.TargetSite);
         var frames = new List<StackFrameInfo>();
         // Passing true asks StackTrace to capture file names, line numbers and column numbers,
         // which StackFrameFileInfo reads when they are available.
         var trace = new StackTrace(exception, true);
         var traceFrames = trace.GetFrames();

         // GetFrames can return null for an exception that has no trace. The list then stays
         // empty, so StackFrames becomes an empty array and not null.
         if(traceFrames != null && traceFrames.Length > 0)
         {
            foreach(var stackFrame in trace.GetFrames())
            {
               var frameInfo = StackFrameInfo.FromStackFrame(stackFrame);
               frames.Add(frameInfo);
            }
         }

         exceptionInfo.StackFrames = frames.ToArray();
         return exceptionInfo;
      }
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
      public StackFrameInfo[] StackFrames { get; set; }

      [DataMember(Name = "InnerException")]
      public ExceptionDetails InnerException { get; set; }
   }
}
