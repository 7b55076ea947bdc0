/*
 * Captures one exception as a flat, serializable record. FromException copies the exception's
 * public properties and formats its target site through CallStackInfo.FormatMethod. It also turns
 * each frame of a StackTrace built from the exception into a CallStackInfo. InnerException is left
 * unset here, and ExceptionReport.Create walks the chain and links one ExceptionInfo per level.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio._x__x__xx_______xxxxx__x.__x____x__xxx_x_x_x__x
{
  public sealed class ExceptionInfo
  {
    [DataMember(Name = "ClassName")]
    public string ClassName { get; set; }

    [DataMember(Name = "Data")]
    public System.Collections.IDictionary Data { get; set; }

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
    public CallStackInfo[] StackFrames { get; set; }

    [DataMember(Name = "InnerException")]
    public ExceptionInfo InnerException { get; set; }

    /// <summary>Exception を変換します。</summary>
    /// <param name="exception">Exception</param>
    /// <returns>ExceptionInfo</returns>
    internal static ExceptionInfo FromException(
      Exception exception)
    {
      // exception must not be null, because every line below dereferences it.
      ExceptionInfo exceptionInfo = new ExceptionInfo();
      exceptionInfo.ClassName = exception.GetType().FullName;
      // The dictionary returned by exception.Data is stored as is, not copied.
      exceptionInfo.Data = exception.Data;
      exceptionInfo.HelpLink = exception.HelpLink;
      exceptionInfo.HResult = exception.HResult;
      exceptionInfo.Message = exception.Message;
      exceptionInfo.Source = exception.Source;
      exceptionInfo.TargetSite = CallStackInfo.FormatMethod(exception.TargetSite);
      System.Collections.Generic.List<CallStackInfo> callStackInfos = new System.Collections.Generic.List<CallStackInfo>();
      // Passing true makes StackTrace capture file name, line and column, which StackFrameFileInfo
      // reads. Without it, every frame's FileInfo would be null.
      System.Diagnostics.StackFrame[] frames = new System.Diagnostics.StackTrace(exception, true).GetFrames();
      // GetFrames can return null, and in that case, or with zero frames, StackFrames becomes an
      // empty array rather than null.
      if (frames != null && frames.Length != 0)
      {
        foreach (System.Diagnostics.StackFrame frame in frames)
        {
          CallStackInfo callStackInfo = CallStackInfo.FromStackFrame(frame);
          callStackInfos.Add(callStackInfo);
        }
      }
      exceptionInfo.StackFrames = callStackInfos.ToArray();
      return exceptionInfo;
    }
  }
}
