/*
 * Takes one exception and stores its details as plain data. FromException copies the runtime
 * type's full name and the exception's Data, help link, HResult, message and source. It formats
 * the throwing method with StackFrameInfo.FormatMethod and turns each frame of the exception's
 * stack trace into a StackFrameInfo. Only this one level is filled here; ExceptionToken.Create
 * links the inner exceptions by setting InnerException on each analysis in turn.
 */
using System.Collections.Generic;
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio.Core.ErrorReporting;

public sealed class ExceptionAnalysis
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
	public StackFrameInfo[] StackFrames { get; set; }

	[DataMember(Name = "InnerException")]
	public ExceptionAnalysis InnerException { get; set; }

	internal static ExceptionAnalysis FromException(Exception exception)
	{
		ExceptionAnalysis obj = new ExceptionAnalysis
		{
			ClassName = exception.GetType().FullName,
			Data = exception.Data,
			HelpLink = exception.HelpLink,
			HResult = exception.HResult,
			Message = exception.Message,
			Source = exception.Source,
			TargetSite = StackFrameInfo.FormatMethod(exception.TargetSite)
		};
		List<StackFrameInfo> list = new List<StackFrameInfo>();
		// Passing fNeedFileInfo as true asks the runtime for file names, lines and columns, so
		// FileLocation.FromStackFrame has a file name to work with when symbols are present.
		StackTrace stackTrace = new StackTrace(exception, fNeedFileInfo: true);
		StackFrame[] frames = stackTrace.GetFrames();
		// GetFrames may return null or an empty array, for example for an exception that was never
		// thrown; StackFrames then ends up an empty array rather than null.
		if (frames != null && frames.Length != 0)
		{
			StackFrame[] frames2 = stackTrace.GetFrames();
			foreach (StackFrame frame in frames2)
			{
				StackFrameInfo item = StackFrameInfo.FromStackFrame(frame);
				list.Add(item);
			}
		}
		obj.StackFrames = list.ToArray();
		return obj;
	}
}
