/*
 * Data shapes for a diagnostic report. There is a header record with id, time, OS and client
 * version, an application-error record, and a tree of exception, stack-frame and source-file
 * records. TapCompDump_ApplicationError.Create turns an exception chain into linked ExceptionInfo
 * nodes. Each FromException walks its stack trace into StackFrameInfo items, which get their
 * method text from FormatMethod and their file positions from SourceFileInfo. Several classes
 * carry a private Unscramble helper, and their static text fields are computed with it at type
 * initialization.
 */
using System.Runtime.Serialization;
using WelreLio.Win32;

namespace WelreLio.ExchangeFormats;

public sealed class TapCompDump_sl1
{
    /// <summary>
    /// Copied into ReportSchemaVersion by the AssemblyType constructor, so each new report is
    /// stamped with this value.
    /// </summary>
    public const int ReportFormatVersionNumber = 1;

    [DataMember(Name = "Id")]
    public Guid Id { get; set; }

    [DataMember(Name = "UserComment")]
    public string UserComment { get; set; }

    [DataMember(Name = "OperatingSystemDescription")]
    public string OperatingSystemDescription { get; set; }

    [DataMember(Name = "OperatingSystemType")]
    public OsType OperatingSystemType { get; set; }

    [DataMember(Name = "ActiveUserId")]
    public Guid ActiveUserId { get; set; }

    [DataMember(Name = "ReportDateTime")]
    public DateTime ReportDateTime { get; set; }

    [DataMember(Name = "ReportSchemaVersion")]
    public int ReportSchemaVersion { get; set; }

    [DataMember(Name = "ClientVersion")]
    public string ClientVersion { get; set; }

    /// <summary>
    /// Leaves every property at its default: Id is Guid.Empty and ReportSchemaVersion is zero. Only
    /// the other constructor fills them.
    /// </summary>
    public TapCompDump_sl1() { }

    /// <summary>
    /// Fills only identity, schema, time and client version. UserComment, the OS fields and
    /// ActiveUserId stay unset. The time is in UTC.
    /// </summary>
    public TapCompDump_sl1(AssemblyType assemblyType)
    {
        Id = Guid.NewGuid();
        ReportSchemaVersion = ReportFormatVersionNumber;
        ReportDateTime = DateTime.UtcNow;
        ClientVersion = assemblyType.AssemblyVersion.ToString();
    }

    /// <summary>
    /// The seed is the sum of the first four key characters, cast to char so it wraps modulo 65536,
    /// and later key characters are ignored. Character i is XORed with (seed + 7i) % 255, so the
    /// mask stays in 0 to 254. Because the mask depends only on the key and the index, applying it
    /// twice with the same key restores the text. For a key whose first four characters sum to 10,
    /// the masks run 10, 17, 24 and so on.
    /// </summary>
    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        {
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    public static readonly string EncodedText = Unscramble("\u0003'4;\r\u0005\u0002\u000C\u0016åßñëÍÛÄ\u0099Ô¶£½", "");
}

#nullable enable
public sealed class TapCompDump_ApplicationError
{
    [DataMember(Name = "ExceptionInfo")]
    public ExceptionInfo ExceptionInfo { get; set; }

    [DataMember(Name = "Exception")]
    public Exception Exception { get; set; }
    [DataMember(Name = "IsTerminal")]
    public bool IsTerminal { get; set; }

    [DataMember(Name = "Origin")]
    public string Origin { get; set; }

    /// <summary>
    /// The returned record keeps the raw Exception and also a flattened ExceptionInfo chain built
    /// from it.
    /// </summary>
    public static TapCompDump_ApplicationError Create(Exception exception, string origin, bool isTerminal)
    {
        var exceptionInfo = ExceptionInfo.FromException(exception);
        var inner = exception.InnerException;
        {
            var current = exceptionInfo;

            // Only InnerException is followed, so for an AggregateException just the first inner
            // exception of each level is captured.
            while (inner is not null)
            {
                current.InnerException = ExceptionInfo.FromException(inner);
                inner = inner.InnerException;
                // current advances after the link is made, so the next inner exception attaches
                // below the node just added. For A→B→C the result is info(A).Inner = info(B), and
                // info(B).Inner = info(C). InnerException is left null on the last node, because
                // FromException never sets it.
                current = current.InnerException;
            }

            return new TapCompDump_ApplicationError()
            {
                ExceptionInfo = exceptionInfo,
                Exception = exception,
                Origin = origin,
                IsTerminal = isTerminal
            };
        }
    }

    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        {
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    public static readonly string EncodedText = Unscramble(":ôÿûéðÌÀØÌ±â¹©\u008E\u0086", "\u0001[(ú\u00993");
}

public sealed class ExceptionInfo
{
    /// <summary>
    /// The class name of the exception
    /// </summary>
    [DataMember(Name = "ClassName")]
    public string ClassName { get; set; }

    /// <summary>
    /// A collection of key/value params passed with the exception [ie ex.Data]
    /// </summary>
    [DataMember(Name = "Data")]
    public System.Collections.IDictionary Data { get; set; }

    /// <summary>
    /// The help link for the exception
    /// </summary>
    [DataMember(Name = "HelpLink")]
    public string HelpLink { get; set; }

    /// <summary>
    /// The exception's HResult.
    /// </summary>
    [DataMember(Name = "HResult")]
    public int HResult { get; set; }

    /// <summary>
    /// The exception message
    /// </summary>
    [DataMember(Name = "Message")]
    public string Message { get; set; }

    /// <summary>
    /// The source of the exception
    /// </summary>
    [DataMember(Name = "Source")]
    public string Source { get; set; }

    /// <summary>
    /// A string representatin of the reflection method base associated with the exception
    /// </summary>
    [DataMember(Name = "TargetSite")]
    public string TargetSite { get; set; }

    /// <summary>
    /// The stack frames that comprise the exception's stack trace
    /// </summary>
    [DataMember(Name = "StackFrames")]
    public StackFrameInfo[] StackFrames { get; set; }

    /// <summary>
    /// the exception information for any inner exception
    /// </summary>
    [DataMember(Name = "InnerException")]
    public ExceptionInfo? InnerException { get; set; }

    /// <summary>
    /// Data is assigned by reference, so later changes to exception.Data show through this object.
    /// TargetSite may be null, and FormatMethod then returns null.
    /// </summary>
    internal static ExceptionInfo FromException(System.Exception exception)
    {
        ExceptionInfo info = new ExceptionInfo();
        info.ClassName = exception.GetType().FullName;
        info.Data = exception.Data;
        info.HelpLink = exception.HelpLink;
        info.HResult = exception.HResult;
        info.Message = exception.Message;
        info.Source = exception.Source;
        info.TargetSite = StackFrameInfo.FormatMethod(exception.TargetSite);

        var frames = new List<StackFrameInfo>();
        {
            // fNeedFileInfo asks for file and line data. That data is present only when symbols
            // are available; without it, SourceFileInfo.FromStackFrame returns null.
            var stackTrace = new System.Diagnostics.StackTrace(exception, fNeedFileInfo: true);
            var stackFrames = stackTrace.GetFrames();

            // If there are no frames, the list stays empty, so StackFrames becomes an empty array
            // and is never null.
            if (stackFrames is not null && stackFrames.Length > 0)
            {
                foreach (var stackFrame in stackTrace.GetFrames())
                {
                    var frameInfo = StackFrameInfo.FromStackFrame(stackFrame);

                    frames.Add(frameInfo);
                }
            }
        }
        info.StackFrames = frames.ToArray();

        return info;
    }
}

[DataContract]
public sealed class SourceFileInfo
{
    [DataMember(Name = "ColumnNumber")]
    public int ColumnNumber { get; set; }

    [DataMember(Name = "LineNumber")]
    public int LineNumber { get; set; }

    [DataMember(Name = "FilePath")]
    public string FilePath { get; set; }

    /// <summary>
    /// Returns null when the frame has no file name, which makes StackFrameInfo.FileInfo nullable
    /// in practice.
    /// </summary>
    internal static SourceFileInfo FromStackFrame(System.Diagnostics.StackFrame stackFrame)
    {
        var fileName = stackFrame.GetFileName();
        if (fileName is null) return null;

        return new SourceFileInfo()
        {
            ColumnNumber = stackFrame.GetFileColumnNumber(),
            LineNumber = stackFrame.GetFileLineNumber(),
            FilePath = fileName
        };
    }
}

public sealed class StackFrameInfo
{
    [DataMember(Name = "FileInfo")]
    public SourceFileInfo FileInfo { get; set; }

    [DataMember(Name = "ILOffset")]
    public int ILOffset { get; set; }

    [DataMember(Name = "Method")]
    public string Method { get; set; }

    [DataMember(Name = "NativeOffset")]
    public int NativeOffset { get; set; }

    /// <summary>
    /// Builds the text in this order: the declaring type's full name, a separator, the method name,
    /// the generic argument names for a generic method, then each parameter's type name and name.
    /// The separators and brackets come from Unscramble. A null method gives null.
    /// </summary>
    internal static string FormatMethod(System.Reflection.MethodBase method)
    {
        if (method is null) return null;

        var builder = new System.Text.StringBuilder();

        // Add Full Name
        if (method.DeclaringType is not null)
        {
            // Replacing '+' turns the runtime's nested-type form Outer+Inner into Outer.Inner.
            builder.Append(method.DeclaringType.FullName.Replace('+', '.'));
            builder.Append(Unscramble("\u00c2", "\x66\u00d4\x6f\x42\x2d\x26\x13\x21\u00e7"));
        }

        builder.Append(method.Name);

        // Add Generics
        var methodInfo = method as System.Reflection.MethodInfo;
        // Constructors are not MethodInfo, so they never get a generic argument list.
        if (methodInfo is not null && methodInfo.IsGenericMethod)
        {
            builder.Append(Unscramble("\u00c6", "\u00df\x55\u00f5\x72\x78\u00b4\x0c\x36\u00b4\x2b\x6a") + string.Join(Unscramble("\x34", "\x21\u00ef\x41\u00c5\x21\x4b\u00f4"), methodInfo.GetGenericArguments().Select(type => type.Name)) + Unscramble("\x50", "\x2b\x28\u0080\x39\x15\x2a"));
        }

        // Add Method Arguments:
        builder
            .Append(Unscramble("\u00a6", "\x5a\u00e2\x73\u00dd")
            + string.Join(
                Unscramble("\u00c1\u00d4", ""),
                method
                    .GetParameters()
                    .Select(parameter => (parameter.ParameterType?.Name ?? Unscramble("", "\u00f5\u00a5\u0094\u00f1\x4b")) + Unscramble("\u00b8", "\u00be\x14\u0097\x2e\u00eb\u00d3\x6c") + parameter.Name)
            ) + Unscramble("\x4c", "\x64\x14\u00ef\u00fc\u009e\x5b\u00cf\u00d4")
        );

        return builder.ToString();
    }

    internal static StackFrameInfo FromStackFrame(System.Diagnostics.StackFrame stackFrame)
    {
        return new StackFrameInfo()
        {
            FileInfo = SourceFileInfo.FromStackFrame(stackFrame),
            ILOffset = stackFrame.GetILOffset(),
            Method = StackFrameInfo.FormatMethod(stackFrame.GetMethod()),
            NativeOffset = stackFrame.GetNativeOffset()
        };
    }

    static string Unscramble(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        {
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
