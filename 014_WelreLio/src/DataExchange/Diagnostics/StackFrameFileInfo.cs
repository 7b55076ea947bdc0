/*
 * Holds the source location of one stack frame, reading the file path, line and column from a
 * StackFrame.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio.DataExchange.Diagnostics
{
	[DataContract]
	public sealed class StackFrameFileInfo
	{
		[DataMember(Name="ColumnNumber")]
		public int ColumnNumber
		{
			get;
			set;
		}

		[DataMember(Name="LineNumber")]
		public int LineNumber
		{
			get;
			set;
		}

		[DataMember(Name="FilePath")]
		public string FilePath
		{
			get;
			set;
		}

		internal static StackFrameFileInfo FromStackFrame(StackFrame frame)
		{
			string fileName = frame.GetFileName();
			// When the frame has no file name, for example because no symbols are available, this
			// returns null, so StackFrameInfo.FileInfo may be null.
			if (fileName == null)
			{
				return null;
			}
			StackFrameFileInfo fileInfo = new StackFrameFileInfo();
			fileInfo.ColumnNumber = frame.GetFileColumnNumber();
			fileInfo.LineNumber = frame.GetFileLineNumber();
			fileInfo.FilePath = fileName;
			return fileInfo;
		}
	}
}
