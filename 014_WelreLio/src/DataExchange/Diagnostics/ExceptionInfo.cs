/*
 * Copies the public details of one exception into plain properties, formatting its target method
 * and each stack frame through StackFrameInfo. FromException leaves InnerException null, so a
 * caller such as ErrorRecord.Create links the nested snapshots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio.DataExchange.Diagnostics
{
	public sealed class ExceptionInfo
	{
		[DataMember(Name="ClassName")]
		public string ClassName
		{
			get;
			set;
		}

		[DataMember(Name="Data")]
		public IDictionary Data
		{
			get;
			set;
		}

		[DataMember(Name="HelpLink")]
		public string HelpLink
		{
			get;
			set;
		}

		[DataMember(Name="HResult")]
		public int HResult
		{
			get;
			set;
		}

		[DataMember(Name="Message")]
		public string Message
		{
			get;
			set;
		}

		[DataMember(Name="Source")]
		public string Source
		{
			get;
			set;
		}

		[DataMember(Name="TargetSite")]
		public string TargetSite
		{
			get;
			set;
		}

		[DataMember(Name="StackFrames")]
		public StackFrameInfo[] StackFrames
		{
			get;
			set;
		}

		[DataMember(Name="InnerException")]
		public ExceptionInfo InnerException
		{
			get;
			set;
		}

		internal static ExceptionInfo FromException(Exception exception)
		{
			ExceptionInfo info = new ExceptionInfo();
			info.ClassName = exception.GetType().FullName;
			// Data refers to the exception's own dictionary, so entries added to exception.Data
			// later also appear here.
			info.Data = exception.Data;
			info.HelpLink = exception.HelpLink;
			info.HResult = exception.HResult;
			info.Message = exception.Message;
			info.Source = exception.Source;
			info.TargetSite = StackFrameInfo.FormatMethod(exception.TargetSite);
			List<StackFrameInfo> list = new List<StackFrameInfo>();
			// Passing true asks StackTrace to capture file names and line numbers where debug
			// symbols allow it.
			StackTrace stackTrace = new StackTrace(exception, true);
			StackFrame[] frames = stackTrace.GetFrames();
			// An exception that was never thrown has no frames, and StackFrames then becomes an
			// empty array rather than null.
			if (frames != null && frames.Length > 0)
			{
				StackFrame[] frames2 = stackTrace.GetFrames();
				foreach (StackFrame frame in frames2)
				{
					StackFrameInfo item = StackFrameInfo.FromStackFrame(frame);
					list.Add(item);
				}
			}
			info.StackFrames = list.ToArray();
			return info;
		}
	}
}
