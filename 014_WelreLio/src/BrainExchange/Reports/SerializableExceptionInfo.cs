/*
 * Copies one exception's public details into plain properties so they can be serialized without
 * the exception object. Create fills a single level: type name, Data, help link, HResult, message,
 * source, the target site formatted by SerializableStackFrame.FormatMethod, and one
 * SerializableStackFrame per frame. InnerException stays null here;
 * BrainExchangeSerializableException.FromException links the levels.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio.BrainExchange.Reports
{
	public sealed class SerializableExceptionInfo
	{
		[DataMember(Name = "ClassName")]
		public String ClassName { get; set; }

		[DataMember(Name = "Data")]
		public IDictionary Data { get; set; } 

		[DataMember(Name = "HelpLink")]
		public String HelpLink { get; set; }

		[DataMember(Name = "HResult")]
		public Int32 HResult { get; set; }

		[DataMember(Name = "Message")]
		public String Message { get; set; }

		[DataMember(Name = "Source")]
		public String Source { get; set; }

		[DataMember(Name = "TargetSite")]
		public String TargetSite { get; set; }

		[DataMember(Name = "StackFrames")]
		public SerializableStackFrame[] StackFrames { get; set; } 
		[DataMember(Name = "InnerException")]
		public SerializableExceptionInfo InnerException { get; set; }
		
		internal static SerializableExceptionInfo Create(Exception exception)
		{
			var info = new SerializableExceptionInfo();
			
			info.ClassName = exception.GetType().FullName;
			// This holds a reference to the exception's own dictionary, so later changes to
			// exception.Data also show here.
			info.Data = exception.Data;
			info.HelpLink = exception.HelpLink;
			info.HResult = exception.HResult;
			info.Message = exception.Message;
			info.Source = exception.Source;
			info.TargetSite = SerializableStackFrame.FormatMethod(exception.TargetSite);

			var stackFrames = new List<SerializableStackFrame>();
			// Passing true asks for file names and line and column numbers, which exist only when
			// debug symbols can be read.
			var stackTrace = new StackTrace(exception, true);
			var frames = stackTrace.GetFrames();
			// Covers GetFrames returning null or no frames; in both cases StackFrames ends up as
			// an empty array, never null.
			if (frames != null && frames.Length > 0)
			{
				foreach (var frame in stackTrace.GetFrames())
				{
					var stackFrame = SerializableStackFrame.FromStackFrame(frame);
					stackFrames.Add(stackFrame);
				}	
			}
			info.StackFrames = stackFrames.ToArray();
			return info;
		}
	}
}
