/*
 * Describes a crash as serializable data: report metadata in ErrorReport, a captured exception
 * chain in ExceptionReport, and readable stack frames. ExceptionReport.Create walks the
 * InnerException links and calls ExceptionDetails.FromException once per level. FromException in
 * turn asks StackFrameInfo for a text form of the throwing method and one entry per stack frame.
 * StackFrameFileInfo adds source file, line and column only when the frame carries them. Each
 * class with string constants builds them at type initialization through its own copy of the same
 * XOR routine.
 */
namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_._xx____x___x__xx____x
{
    using System;
    using System.Runtime.Serialization;

    using _xxxx__x__xxx_xx_xx_x_x_;

    public sealed class ErrorReport
    {
        /// <summary>
        /// The second constructor copies this value into ReportSchemaVersion.
        /// </summary>
        public const int CurrentSchemaVersion = 1;

        [DataMember(Name = "Id")]
        public Guid Id { get; set; }

        [DataMember(Name = "UserComment")]
        public string UserComment { get; set; }

        [DataMember(Name = "OperatingSystemDescription")]
        public string OperatingSystemDescription { get; set; }

        [DataMember(Name = "OperatingSystemType")]
        public OperatingSystemKind OperatingSystemType { get; set; }

        [DataMember(Name = "ActiveUserId")]
        public Guid ActiveUserId { get; set; }

        [DataMember(Name = "ReportDateTime")]
        public DateTime ReportDateTime { get; set; }

        /// <summary>
        /// XOR is its own inverse, so running the result through this routine again with the same
        /// key restores the input. Only the first four key characters are read, so a key shorter
        /// than four characters throws IndexOutOfRangeException.
        /// </summary>
        private static string Decode(
                string text,
                string key)
        {
            // The sum of the four characters fits in an int, and the cast to char wraps it to 16
            // bits.
            var seed = (char)(key[0] + key[1]
                            + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                // The mask for index i is (seed + 7i) % 255, so it stays between 0 and 254 and
                // only the low byte of each character changes. With a seed of 100, index 0 uses
                // 100, index 1 uses 107, index 22 uses 254 and index 23 wraps to 6.
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        [DataMember(Name = "ReportSchemaVersion")]
        public int ReportSchemaVersion { get; set; }

        [DataMember(Name = "ClientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Leaves every property at its default: an empty Guid, null strings, DateTime.MinValue and
        /// schema version 0.
        /// </summary>
        public ErrorReport()
        {
        }

        /// <summary>
        /// Gives each report a fresh Id and stamps the schema version, the UTC creation time and
        /// the client version text from clientInfo. The remaining properties stay at their defaults
        /// for the caller to fill.
        /// </summary>
        public ErrorReport(_____x_xxxx__xxxxx__x__x clientInfo)
        {
            Id = Guid.NewGuid();
            ReportSchemaVersion = CurrentSchemaVersion;
            ReportDateTime = DateTime.UtcNow;
            ClientVersion = clientInfo._xx_x___xx_____xxxx__x__.ToString();
        }

        /// <summary>
        /// Computed once, when the class is first used.
        /// </summary>
        public static readonly string FileName =
            Decode(
                    "\u001B\u000F\u000C\u0013\u0015íúäþý÷ÉÃÕ³¼á¼®\u008B\u0085",
                    ")]\u0082Vö%JMò\u0081\u0084Å\u000B");
    }

    public sealed class ExceptionReport
    {
        [DataMember(Name = "ExceptionInfo")]
        public ExceptionDetails ExceptionInfo { get; set; }

        [DataMember(Name = "Exception")]
        public Exception Exception { get; set; }

        [DataMember(Name = "IsTerminal")]
        public bool IsTerminal { get; set; }

        [DataMember(Name = "Origin")]
        public string Origin { get; set; }

        /// <summary>
        /// Produces a linked copy of the exception chain, for example A with inner B with inner C
        /// becomes details(A) → details(B) → details(C). A null exception fails inside
        /// FromException.
        /// </summary>
        public static ExceptionReport Create(
                Exception exception,
                string origin,
                bool isTerminal)
        {
            var root = ExceptionDetails.FromException(exception);
            var inner = exception.InnerException;
            var current = root;
            // current always holds the details of the exception whose InnerException is inner, so
            // each new node hangs off the previous one.
            while (inner != null)
            {
                current.InnerException =
                    ExceptionDetails.FromException(inner);

                inner = inner.InnerException;
                current = current.InnerException;
            }

            // The live Exception is kept next to its flattened snapshot.
            return new ExceptionReport
            {
                ExceptionInfo = root,
                Exception = exception,
                Origin = origin,
                IsTerminal = isTerminal
            };
        }

        private static string Decode(
                string text,
                string key)
        {
            var seed = (char)(key[0] + key[1]
                            + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        public static readonly string FileName = Decode("\u00B4¸¼", "¡¡MG");
    }

    public sealed class ExceptionDetails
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
        public StackFrameInfo[] StackFrames { get; set; }

        [DataMember(Name = "InnerException")]
        public ExceptionDetails InnerException { get; set; }

        /// <summary>
        /// Data holds the same dictionary object as the exception, so later changes to
        /// exception.Data also show through the report.
        /// </summary>
        internal static ExceptionDetails
                FromException(Exception exception)
        {
            var result = new ExceptionDetails();
            result.ClassName = exception.GetType().FullName;
            result.Data = exception.Data;
            result.HelpLink = exception.HelpLink;
            result.HResult = exception.HResult;
            result.Message = exception.Message;
            result.Source = exception.Source;
            result.TargetSite =
                StackFrameInfo.FormatMethod(
                        exception.TargetSite);

            var frames = new System.Collections.Generic.List<StackFrameInfo>();
            // Passing true asks for file, line and column where debug symbols are available. The
            // frames come from the exception's own trace, not from the current thread.
            var trace = new System.Diagnostics.StackTrace(exception, true);
            var traceFrames = trace.GetFrames();
            // GetFrames can return null, and this check covers that case. With no frames the
            // result is an empty array, never null.
            if (traceFrames != null && traceFrames.Length > 0)
            {
                foreach (var frame in trace.GetFrames())
                {
                    var info = StackFrameInfo.FromStackFrame(frame);
                    frames.Add(info);
                }
            }

            result.StackFrames = frames.ToArray();
            return result;
        }
    }

    [DataContract]
    public sealed class StackFrameFileInfo
    {
        [DataMember(Name = "ColumnNumber")]
        public int ColumnNumber { get; set; }

        [DataMember(Name = "LineNumber")]
        public int LineNumber { get; set; }

        [DataMember(Name = "FilePath")]
        public string FilePath { get; set; }

        /// <summary>
        /// Returns null when the frame has no file name, as happens without symbols, so
        /// StackFrameInfo.FileInfo can be null.
        /// </summary>
        internal static StackFrameFileInfo FromStackFrame(
                System.Diagnostics.StackFrame frame)
        {
            var fileName = frame.GetFileName();
            if (fileName == null)
            {
                return null;
            }

            return new StackFrameFileInfo
            {
                ColumnNumber = frame.GetFileColumnNumber(),
                LineNumber = frame.GetFileLineNumber(),
                FilePath = fileName
            };
        }
    }

    public sealed class StackFrameInfo
    {
        [DataMember(Name = "FileInfo")]
        public StackFrameFileInfo FileInfo { get; set; }

        [DataMember(Name = "ILOffset")]
        public int ILOffset { get; set; }

        [DataMember(Name = "Method")]
        public string Method { get; set; }

        private static string Decode(
                string text,
                string key)
        {
            var seed = (char)(key[0] + key[1]
                            + key[2] + key[3]);

            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(chars);
        }

        [DataMember(Name = "NativeOffset")]
        public int NativeOffset { get; set; }

        /// <summary>
        /// Builds the declaring type, a separator, the method name, any generic arguments, and then
        /// the parameter list as type name plus parameter name. Returns null when there is no
        /// method.
        /// </summary>
        internal static string FormatMethod(
                System.Reflection.MethodBase method)
        {
            if (method == null)
            {
                return null;
            }

            var builder = new System.Text.StringBuilder();
            if (method.DeclaringType != null)
            {
                // Nested types appear in FullName with '+', for example "N.Outer+Inner", and this
                // step turns that into "N.Outer.Inner".
                builder.Append(method.DeclaringType.FullName.Replace('+', '.'));
                builder.Append(Decode(
                        "é",
                        "w\u0096w°y"));
            }

            builder.Append(method.Name);

            // Only a MethodInfo can carry generic arguments here. Constructors and other
            // MethodBase kinds skip this branch.
            var methodInfo = method as System.Reflection.MethodInfo;
            if (methodInfo != null && methodInfo.IsGenericMethod)
            {
                builder.Append(Decode(
                        ".",
                        "ò\u0081\u0093") + string.Join(
                        Decode(
                        "\\",
                        "×7#>\u00122ß³h"),
                                System.Linq.Enumerable.Select(
                                        methodInfo.GetGenericArguments(),
                                        type =>
                                                type.Name)) + Decode(
                                                    "9",
                                                    "««Y³õ"));
            }

            builder.Append(Decode(
                    "ù",
                    "×σñ") + string.Join(
                        Decode(
                        "at",
                        "\u001D="),
                            System.Linq.Enumerable.Select(
                                    method.GetParameters(),
                                    parameter =>
                                            (parameter.ParameterType?.Name
                                             ?? Decode(
                                             "´ÚøöÊÄÅ×\u0094¾¾°â",
                                             "qÏ\u0091µÓ\u0088")) + Decode(
                                             "Î",
                                             "\u001Bö5§W\u0086") + parameter.Name)) + Decode(
                                             "Ø",
                                             "È¸°¿Pã÷ó¸\u0003"));

            return builder.ToString();
        }

        /// <summary>
        /// FileInfo is null for frames without a source file name. The offsets are whatever
        /// StackFrame reports.
        /// </summary>
        internal static StackFrameInfo FromStackFrame(
                System.Diagnostics.StackFrame frame)
        {
            return new StackFrameInfo
            {
                FileInfo = StackFrameFileInfo.FromStackFrame(
                        frame),
                ILOffset = frame.GetILOffset(),
                Method = FormatMethod(frame.GetMethod()),
                NativeOffset = frame.GetNativeOffset()
            };
        }
    }
}
