/*
 * Holds the source position of one stack frame. FromStackFrame returns null when the frame has no
 * file name, so a caller gets a null FileInfo instead of an entry with an empty path.
 */
using System.Diagnostics;
using System.Runtime.Serialization;

namespace WelreLio.Core.ErrorReporting;

[DataContract]
public sealed class FileLocation
{
	[DataMember(Name = "ColumnNumber")]
	public int ColumnNumber { get; set; }

	[DataMember(Name = "LineNumber")]
	public int LineNumber { get; set; }

	[DataMember(Name = "FilePath")]
	public string FilePath { get; set; }

	internal static FileLocation FromStackFrame(StackFrame frame)
	{
		string fileName = frame.GetFileName();
		if (fileName == null)
		{
			return null;
		}
		return new FileLocation
		{
			ColumnNumber = frame.GetFileColumnNumber(),
			LineNumber = frame.GetFileLineNumber(),
			FilePath = fileName
		};
	}
}
