/*
 * Captures the source file path and the line and column numbers of one stack frame, built through
 * FromStackFrame.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio.BrainExchange.Reports
{
	[DataContract]
	public sealed class StackFrameFileInfo
	{
		[DataMember(Name = "ColumnNumber")]
		public Int32 ColumnNumber { get; set; }

		[DataMember(Name = "LineNumber")]
		public Int32 LineNumber { get; set; }

		[DataMember(Name = "FilePath")]
		public String FilePath { get; set; }
		
		internal static StackFrameFileInfo FromStackFrame(StackFrame stackFrame)
		{
			var fileName = stackFrame.GetFileName();
			// GetFileName is null when no symbols were read for the frame, so the whole record is
			// null rather than holding zero line and column numbers.
			if (fileName == null)
			{
				return null;
			}
			var fileInfo = new StackFrameFileInfo();
			fileInfo.ColumnNumber = stackFrame.GetFileColumnNumber();
			fileInfo.LineNumber = stackFrame.GetFileLineNumber();
			fileInfo.FilePath = fileName;
			return fileInfo;
		}
	}
}
