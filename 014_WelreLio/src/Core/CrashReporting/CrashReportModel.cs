using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace WelreLio.Core.CrashReporting;

/// <summary>
/// Represents a serializable error report.
/// </summary>
public sealed class CrashReport
{
    public const int CurrentSchemaVersion = 1;

    /// <summary>
    /// The unique identifier of the report.
    /// </summary>
    [DataMember(Name = "Id")]
    public Guid Id { get; set; }

    /// <summary>
    /// The user-provided comment describing the crash.
    /// </summary>
    [DataMember(Name = "UserComment")]
    public string UserComment { get; set; }

    /// <summary>
    /// The operating system on which the client is running.
    /// </summary>
    [DataMember(Name = "OperatingSystemDescription")]
    public string OperatingSystemDescription { get; set; }

    /// <summary>
    /// The operating system category on which the client is running.
    /// </summary>
    [DataMember(Name = "OperatingSystemType")]
    public OperatingSystemKind OperatingSystemType { get; set; }

    /// <summary>
    /// The ID of the user account which generated the crash.
    /// </summary>
    [DataMember(Name = "ActiveUserId")]
    public Guid ActiveUserId { get; set; }

    /// <summary>
    /// The time when the report was generated in UTC.
    /// </summary>
    [DataMember(Name = "ReportDateTime")]
    public DateTime ReportDateTime { get; set; }

    /// <summary>
    /// The version of this schema.
    /// </summary>
    [DataMember(Name = "ReportSchemaVersion")]
    public int ReportSchemaVersion { get; set; }

    /// <summary>
    /// The version of the client.
    /// </summary>
    [DataMember(Name = "ClientVersion")]
    public string ClientVersion { get; set; }

    public static readonly string ReportName = DecodeString("THE_AVIY{EPERJFP:RE^)", "O~V|?jRH3wW4zÔ‚Øû”¾~");

    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }
        return new string(chars);
    }

    public CrashReport()
    {
    }

    public CrashReport(ClientInfo clientInfo)
    {
        Id = Guid.NewGuid();
        ReportSchemaVersion = CurrentSchemaVersion;
        ReportDateTime = DateTime.UtcNow;
        ClientVersion = clientInfo.Version.ToString();
    }
}

public sealed class CrashException
{
    public static readonly string OriginLabel = DecodeString("ZYSXRQ/PONM/LKJI{", "ÈáJj\u0005»U?í");

    /// <summary>
    /// Gets the structured information for this exception.
    /// </summary>
    [DataMember(Name = "ExceptionInfo")]
    public ExceptionDetails ExceptionInfo { get; set; }

    /// <summary>
    /// Gets the actual exception that occurred.
    /// </summary>
    [DataMember(Name = "Exception")]
    public Exception Exception { get; set; }

    [DataMember(Name = "IsTerminal")]
    public bool IsTerminal { get; set; }

    [DataMember(Name = "Origin")]
    public string Origin { get; set; }

    public static CrashException Create(
        Exception exception, string origin, bool isTerminal)
    {
        ExceptionDetails details =
            ExceptionDetails.FromException(exception);
        Exception innerException = exception.InnerException;
        ExceptionDetails currentDetails = details;
        while (innerException != null)
        {
            currentDetails.InnerException =
                ExceptionDetails.FromException(innerException);
            innerException = innerException.InnerException;
            currentDetails = currentDetails.InnerException;
        }

        return new CrashException
        {
            ExceptionInfo = details,
            Exception = exception,
            Origin = origin,
            IsTerminal = isTerminal
        };
    }

    private static string DecodeString(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = encoded.ToCharArray();
        for (int index = 0; index < chars.Length; index++)
        {
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
        }
        return new string(chars);
    }
}

public sealed class ExceptionDetails
{
    /// <summary>
    /// Gets the name of the exception's class.
    /// </summary>
    [DataMember(Name = "ClassName")]
    public string ClassName { get; set; }

    /// <summary>
    /// Gets a collection of key/value pairs that provide additional user-defined information about the exception.
    /// </summary>
    [DataMember(Name = "Data")]
    public System.Collections.IDictionary Data { get; set; }

    /// <summary>
    /// Gets or sets a link to the help file associated with this exception.
    /// </summary>
    [DataMember(Name = "HelpLink")]
    public string HelpLink { get; set; }

    /// <summary>
    /// Gets or sets HRESULT, a coded numerical value that is assigned to a specific exception.
    /// </summary>
    [DataMember(Name = "HResult")]
    public int HResult { get; set; }

    /// <summary>
    /// Gets the message that describes the current exception.
    /// </summary>
    [DataMember(Name = "Message")]
    public string Message { get; set; }

    /// <summary>
    /// Gets or sets the name of the application or the object that causes the error.
    /// </summary>
    [DataMember(Name = "Source")]
    public string Source { get; set; }

    /// <summary>
    /// Gets the method that throws the current exception.
    /// </summary>
    [DataMember(Name = "TargetSite")]
    public string TargetSite { get; set; }

    /// <summary>
    /// Gets the stack frames
    /// </summary>
    [DataMember(Name = "StackFrames")]
    public StackFrameInfo[] StackFrames { get; set; }

    /// <summary>
    /// Gets the Exception instance that caused the current exception.
    /// </summary>
    [DataMember(Name = "InnerException")]
    public ExceptionDetails InnerException { get; set; }

    internal static ExceptionDetails FromException(Exception exception)
    {
        ExceptionDetails details = new ExceptionDetails();
        details.ClassName = exception.GetType().FullName;
        details.Data = exception.Data;
        details.HelpLink = exception.HelpLink;
        details.HResult = exception.HResult;
        details.Message = exception.Message;
        details.Source = exception.Source;
        details.TargetSite = StackFrameInfo.FormatMethod(exception.TargetSite);
        List<StackFrameInfo> stackFrames = new List<StackFrameInfo>();
        StackTrace trace = new StackTrace(exception, true);
        StackFrame[] frames = trace.GetFrames();
        if (frames != null && frames.Length > 0)
        {
            foreach (StackFrame frame in frames)
            {
                StackFrameInfo frameInfo =
                    StackFrameInfo.FromStackFrame(frame);
                stackFrames.Add(frameInfo);
            }
        }

        details.StackFrames = stackFrames.ToArray();
        return details;
    }
}

[DataContract]
public sealed class StackFrameFileInfo
{
    /// <summary>
    /// The column number of code.
    /// </summary>
    [DataMember(Name = "ColumnNumber")]
    public int ColumnNumber { get; set; }

    /// <summary>
    /// The line number of code.
    /// </summary>
    [DataMember(Name = "LineNumber")]
    public int LineNumber { get; set; }

    /// <summary>
    /// The file path of the code.
    /// </summary>
    [DataMember(Name = "FilePath")]
    public string FilePath { get; set; }

    internal static StackFrameFileInfo FromStackFrame(
        StackFrame frame)
    {
        string file = frame.GetFileName();
        if (file == null)
        {
            return null;
        }

        return new StackFrameFileInfo
        {
            ColumnNumber = frame.GetFileColumnNumber(),
            LineNumber = frame.GetFileLineNumber(),
            FilePath = file
        };
    }
}

public sealed class StackFrameInfo
{
    /// <summary>
    /// The file information.
    /// </summary>
    [DataMember(Name = "FileInfo")]
    public StackFrameFileInfo FileInfo { get; set; }

    /// <summary>
    /// The IL offset.
    /// </summary>
    [DataMember(Name = "ILOffset")]
    public int ILOffset { get; set; }

    /// <summary>
    /// The descriptive method name for this frame.
    /// </summary>
    [DataMember(Name = "Method")]
    public string Method { get; set; }

    private static string DecodeString(
        string encoded, string key)
    {
        char seed =
            (char)(key[0] + key[1] + key[2] +
                   key[3]);
        char[] chars = encoded.ToCharArray();
        for (int index = 0;
             index < chars.Length;
             index++)
        {
            chars[index] =
                (char)(chars[index] ^ (seed + index * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// The native method offset.
    /// </summary>
    [DataMember(Name = "NativeOffset")]
    public int NativeOffset { get; set; }

    internal static string FormatMethod(MethodBase method)
    {
        if (method == null)
        {
            return null;
        }

        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        if (method.DeclaringType != null)
        {
            builder.Append(method.DeclaringType.FullName.Replace('+', '.'));
            builder.Append(DecodeString("1", "ôoõÄ¡ØÏ\u000Cí~J"));
        }

        builder.Append(method.Name);
        if (method is MethodInfo info && info.IsGenericMethod)
        {
            builder.Append(DecodeString("¼", "¨\u008d¬}Ñ³j\u0096@\u009f"));
            builder.Append(string.Join(DecodeString("4", "ÐÑÈQ»¤»E7/u½É"),
                info.GetGenericArguments().Select(argument => argument.Name)));
            builder.Append(DecodeString("ê", "üsfà«@+\u0010A"));
        }

        builder.Append(DecodeString("\u0098", "¨+K;®Ï¸kNåÜÅ"));
        builder.Append(string.Join(DecodeString("(+", "\u0010÷«PtUD;\"óª¶B"),
            method.GetParameters().Select(
                parameter => (parameter.ParameterType?.Name ?? DecodeString("¼ÒàþòÌÝßìÆ¶¨ê", "Áòª!;¡¡")) + DecodeString("S", "Å)+Y\u0088¶u") + parameter.Name)));
        builder.Append(DecodeString(":", "bâ5\u0098Ålf%Àí"));
        return builder.ToString();
    }

    internal static StackFrameInfo FromStackFrame(
        StackFrame frame)
    {
        return new StackFrameInfo
        {
            FileInfo = StackFrameFileInfo.FromStackFrame(frame),
            ILOffset = frame.GetILOffset(),
            Method = FormatMethod(frame.GetMethod()),
            NativeOffset = frame.GetNativeOffset()
        };
    }
}
