/*
 * Records the source file, line and column of one stack frame, or returns null when the frame
 * carries no file name.
 */
using System.Runtime.Serialization;
using System.Diagnostics;

namespace WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x
{
  [DataContract]
  public sealed class StackFrameFileInfo
  {
    [DataMember(Name = "ColumnNumber")]
    public int ColumnNumber { get; set; }

    [DataMember(Name = "LineNumber")]
    public int LineNumber { get; set; }

    [DataMember(Name = "FilePath")]
    public string FilePath { get; set; }

    internal static StackFrameFileInfo FromStackFrame(
      StackFrame frame)
    {
      string fileName = frame.GetFileName();
      // No position is recorded without a file name, so CallStackInfo.FileInfo is null for such
      // frames.
      if (fileName == null)
        return null;
      return new StackFrameFileInfo()
      {
        ColumnNumber = frame.GetFileColumnNumber(),
        LineNumber = frame.GetFileLineNumber(),
        FilePath = fileName
      };
    }
  }
}
