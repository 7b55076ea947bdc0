using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;
using WelreLio.Platform;
using WelreLio.DataExchange;

namespace WelreLio.UtilityClasses.Reporting
{
    public sealed class ErrorReport
    {
        /// <summary>
        /// The current version of the report schema.
        /// </summary>
        public const int CurrentSchemaVersion = 1;

        /// <summary>
        /// Gets the unique ID for this report.
        /// </summary>
        /// <value>The unique ID for this report.</value>
        [DataMember(Name = "Id")]
        public Guid Id { get; set; }

        /// <summary>
        /// Gets the optional user comment.
        /// </summary>
        /// <value>The user comment.</value>
        [DataMember(Name = "UserComment")]
        public string UserComment { get; set; }

        /// <summary>
        /// Gets a string that describes the operating system version.
        /// </summary>
        /// <value>The operating system version as a string.</value>
        [DataMember(Name = "OperatingSystemDescription")]
        public string OperatingSystemDescription { get; set; }

        /// <summary>
        /// Gets the type of operating system.
        /// </summary>
        /// <value>The type of operating system.</value>
        [DataMember(Name = "OperatingSystemType")]
        public WelreLio.UtilityClasses.Models.OperatingSystemType OperatingSystemType { get; set; }

        /// <summary>
        /// Gets the active user identifier.
        /// </summary>
        /// <value>The active user identifier.</value>
        [DataMember(Name = "ActiveUserId")]
        public Guid ActiveUserId { get; set; }

        /// <summary>
        /// Gets the report date and time, in UTC.
        /// </summary>
        /// <value>The UTC date/time.</value>
        [DataMember(Name = "ReportDateTime")]
        public DateTime ReportDateTime { get; set; }

        /// <summary>
        /// Gets the schema version used when generating this file.
        /// </summary>
        /// <value>The schema version for the report.</value>
        [DataMember(Name = "ReportSchemaVersion")]
        public int ReportSchemaVersion { get; set; }

        /// <summary>
        /// Gets the editor version.
        /// </summary>
        /// <value>The editor version.</value>
        [DataMember(Name = "ClientVersion")]
        public string ClientVersion { get; set; }

        /// <summary>
        /// Decodes an embedded string.
        /// </summary>
        /// <param name="encodedText">The encoded text.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The decoded string.</returns>
        private static string DecodeString(string encodedText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encodedText.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReport" /> class.
        /// </summary>
        public ErrorReport() { }

        /// <summary>
        /// Initializes a new instance of the <see cref="ErrorReport"/> class.
        /// </summary>
        /// <param name="editor">The editor.</param>
        public ErrorReport(Editor editor)
        {
            Id = Guid.NewGuid();
            ReportSchemaVersion = CurrentSchemaVersion;
            ReportDateTime = DateTime.UtcNow;
            ClientVersion = editor.Version.ToString();
        }
        public static readonly string ReportName = DecodeString("îØÙØ¨¢§¯\u008B\u008A¢\u0092\u008Ei\u007F`5HZ_Y", "vöaÛEgÂ\u0097Òò¡\u007F");
    }

    public sealed class ExceptionReport
    {
        /// <summary>
        /// Gets an array of properties and values for the provided exception
        /// </summary>
        /// <value>An array of properties and values for the provided exception.</value>
        [DataMember(Name = "ExceptionInfo")]
        public SerializableExceptionInfo ExceptionInfo { get; set; }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>The exception.</value>
        [DataMember(Name = "Exception")]
        public Exception Exception { get; set; }

        /// <summary>
        /// Gets a value indicating whether this exception is terminal.
        /// </summary>
        /// <value><c>true</c> if this instance is terminal; otherwise, <c>false</c>.</value>
        [DataMember(Name = "IsTerminal")]
        public Boolean IsTerminal { get; set; }

        /// <summary>
        /// Decodes an embedded string.
        /// </summary>
        /// <param name="encodedText">The encoded text.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The decoded string.</returns>
        private static string DecodeString(string encodedText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encodedText.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }

        /// <summary>
        /// Gets the exception origin.
        /// </summary>
        /// <value>The exception origin.</value>
        [DataMember(Name = "Origin")]
        public String Origin { get; set; }

        /// <summary>
        /// Creates an instance of <see cref="ExceptionReport" /> from the provided exception.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <param name="origin">The origin at which the exception was generated.</param>
        /// <param name="isTerminal">If set to <c>true</c> [is terminal].</param>
        /// <returns>ExceptionReport.</returns>
        public static ExceptionReport Create(Exception exception, string origin, bool isTerminal)
        {
            SerializableExceptionInfo exceptionInfo = SerializableExceptionInfo.FromException(exception);
            Exception innerException = exception.InnerException;
            SerializableExceptionInfo currentInfo = exceptionInfo;
            while (innerException != null)
            {
                currentInfo.InnerException = SerializableExceptionInfo.FromException(innerException);
                innerException = innerException.InnerException;

                currentInfo = currentInfo.InnerException;
            }

            return new ExceptionReport
            {
                ExceptionInfo = exceptionInfo,
                Exception = exception,
                Origin = origin,
                IsTerminal = isTerminal
            };
        }
        public static readonly string DefaultOrigin = DecodeString("", "ì£¿Ï´W\u0097²$");
    }

    /// <summary>
    /// Represents an exception that is baked for serialization.
    /// </summary>
    public sealed class SerializableExceptionInfo
    {
        /// <summary>
        /// Gets the name of the class that was used to generate the exception.
        /// </summary>
        /// <value>The name of the class that was used to generate the exception.</value>
        [DataMember(Name = "ClassName")]
        public String ClassName { get; set; }
        
        /// <summary>
        /// Gets the custom data associated with an exception.
        /// </summary>
        /// <value>The custom data associated with an exception.</value>
        [DataMember(Name = "Data")]
        public System.Collections.IDictionary Data { get; set; }

        /// <summary>
        /// Gets the help link.
        /// </summary>
        /// <value>The help link.</value>
        [DataMember(Name = "HelpLink")]
        public String HelpLink { get; set; }

        /// <summary>
        /// Gets the <c>HResult</c> value of the exception.
        /// </summary>
        /// <value>The <c>HResult</c> value of the exception.</value>
        [DataMember(Name = "HResult")]
        public Int32 HResult { get; set; }

        /// <summary>
        /// Gets the message that describes the exception.
        /// </summary>
        /// <value>The message that describes the exception.</value>
        [DataMember(Name = "Message")]
        public String Message { get; set; }

        /// <summary>
        /// Gets the name of the application or the object that causes the error.
        /// </summary>
        /// <value>The name of the application or the object that causes the error.</value>
        [DataMember(Name = "Source")]
        public String Source { get; set; }

        /// <summary>
        /// Gets the method that throws the current exception.
        /// </summary>
        /// <value>The method that throws the current exception.</value>
        [DataMember(Name = "TargetSite")]
        public String TargetSite { get; set; }

        /// <summary>
        /// Gets an array of stack frames.
        /// </summary>
        /// <value>An array of stack frames.</value>
        [DataMember(Name = "StackFrames")]
        public SerializableStackFrame[] StackFrames { get; set; }

        /// <summary>
        /// Gets the <see cref="SerializableExceptionInfo"/> of the current exception.
        /// </summary>
        /// <value>The serialized version of the <see cref="System.Exception.InnerException"/> of the current exception.</value>
        [DataMember(Name = "InnerException")]
        public SerializableExceptionInfo InnerException { get; set; }

        /// <summary>
        /// Prepares an exception for serialization.
        /// </summary>
        /// <param name="exception">The exception to prepare for serialization.</param>
        /// <returns>A new <see cref="SerializableExceptionInfo"/> instance.</returns>
        internal static SerializableExceptionInfo FromException(System.Exception exception)
        {
            SerializableExceptionInfo exceptionInfo = new SerializableExceptionInfo();

            exceptionInfo.ClassName = exception.GetType().FullName;
            exceptionInfo.Data = exception.Data;
            exceptionInfo.HelpLink = exception.HelpLink;
            exceptionInfo.HResult = exception.HResult;
            exceptionInfo.Message = exception.Message;
            exceptionInfo.Source = exception.Source;
            exceptionInfo.TargetSite = SerializableStackFrame.FormatMethod(exception.TargetSite);

            List<SerializableStackFrame> allStackFrames = new List<SerializableStackFrame>();
            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(exception, true /*needFileInfo*/);
            System.Diagnostics.StackFrame[] stackFrames_ = stackTrace.GetFrames();
            if (stackFrames_ != null && stackFrames_.Length > 0)
            {
                foreach (System.Diagnostics.StackFrame frame in stackTrace.GetFrames())
                {
                    SerializableStackFrame serializableFrame = SerializableStackFrame.FromStackFrame(frame);
                    allStackFrames.Add(serializableFrame);
                }
            }

            exceptionInfo.StackFrames = allStackFrames.ToArray();

            return exceptionInfo;
        }
    }

    /// <summary>
    /// Represents the file information for a <see cref="System.Diagnostics.StackFrame" />
    /// that is baked for serialization.
    /// </summary>
    [DataContract]
    public sealed class SerializableStackFrameFileInfo
    {
        /// <summary>
        /// Gets the column number.
        /// </summary>
        /// <value>The column number.</value>
        [DataMember(Name = "ColumnNumber")]
        public Int32 ColumnNumber { get; set; }

        /// <summary>
        /// Gets the line number.
        /// </summary>
        /// <value>The line number.</value>
        [DataMember(Name = "LineNumber")]
        public Int32 LineNumber { get; set; }

        /// <summary>
        /// Gets the <c>StackFrame</c>'s file path.
        /// </summary>
        /// <value>The file path.</value>
        [DataMember(Name = "FilePath")]
        public String FilePath { get; set; }

        /// <summary>
        /// Creates a new instance of <see cref="SerializableStackFrameFileInfo"/> that is baked for 
        /// serialization.
        /// </summary>
        /// <param name="stackFrame">The <c>StackFrame</c> to serialize.</param>
        /// <returns>A new <see cref="SerializableStackFrameFileInfo"/> instance, or <c>null</c>.</returns>
        internal static SerializableStackFrameFileInfo FromStackFrame(System.Diagnostics.StackFrame stackFrame)
        {
            string fileName = stackFrame.GetFileName();
            if (fileName == null)
            {
                return null;
            }

            return new SerializableStackFrameFileInfo()
            {
                ColumnNumber = stackFrame.GetFileColumnNumber(),
                LineNumber = stackFrame.GetFileLineNumber(),
                FilePath = fileName,
            };
        }
    }

    /// <summary>
    /// Represents a System.Diagnostics.StackFrame, which is baked during serialization.
    /// </summary>
    public sealed class SerializableStackFrame
    {
        /// <summary>
        /// Gets file and line information.
        /// </summary>
        /// <value>File and line information</value>
        [DataMember(Name = "FileInfo")]
        public SerializableStackFrameFileInfo FileInfo { get; set; }

        /// <summary>
        /// Gets the byte code (IL) offset from the beginning of the method that is executing.
        /// </summary>
        /// <value>The byte code (IL) offset from the beginning of the method that is executing.</value>
        [DataMember(Name = "ILOffset")]
        public Int32 ILOffset { get; set; }

        /// <summary>
        /// Gets the method.
        /// </summary>
        /// <value>The method.</value>
        [DataMember(Name = "Method")]
        public String Method { get; set; }

        /// <summary>
        /// Gets the native offset.
        /// </summary>
        /// <value>The native offset.</value>
        [DataMember(Name = "NativeOffset")]
        public Int32 NativeOffset { get; set; }

        /// <summary>
        /// Returns a serialized version of the provided method.
        /// </summary>
        /// <param name="method">The method.</param>
        /// <returns>A string that represents the method.</returns>
        internal static string FormatMethod(System.Reflection.MethodBase method)
        {
            if (method == null)
            {
                return null;
            }

            StringBuilder builder = new StringBuilder();
            if (method.DeclaringType != null)
            {
                builder.Append(method.DeclaringType.FullName.Replace('+', '.'));
                builder.Append(DecodeString("s", ""));
            }

            builder.Append(method.Name);

            System.Reflection.MethodInfo methodInfo = method as System.Reflection.MethodInfo;
            if (methodInfo != null && methodInfo.IsGenericMethod)
            {
                builder.Append(DecodeString("-", "JËuê") + string.Join(DecodeString("\u008D", "Slé÷\u0081¼K "), methodInfo.GetGenericArguments().Select(argument => argument.Name)) + DecodeString("Z", "H\u009BTÎ½p"));
            }

            builder.Append(DecodeString("n", "\u0097Fp÷o1ü-\u0012") + string.Join(DecodeString("\u0092å", ""), method.GetParameters().Select(parameter => (parameter.ParameterType?.Name ?? DecodeString("Ú¸\u009A\u0090mefvK_]Q\u0005", "q¡É\nÞ&\u009E³-\u0003çþ\u0014")) + DecodeString("+", "T\u0015ÜÄú\u0085¹Ç®D@ù\u001Bt\u0086²") + parameter.Name)) + DecodeString("æ", "¾\rV\u00AD{\u0090\u008Fw"));

            return builder.ToString();
        }
        
        /// <summary>
        /// Creates an instance of <see cref="SerializableStackFrame"/> that is baked 
        /// for serialization.
        /// </summary>
        /// <param name="stackFrame">The <see cref="System.Diagnostics.StackFrame"/> to bake.</param>
        /// <returns>A baked <see cref="SerializableStackFrame" /> instance.</returns>
        internal static SerializableStackFrame FromStackFrame(System.Diagnostics.StackFrame stackFrame)
        {
            return new SerializableStackFrame()
            {
                FileInfo = SerializableStackFrameFileInfo.FromStackFrame(stackFrame),
                ILOffset = stackFrame.GetILOffset(),
                Method = FormatMethod(stackFrame.GetMethod()),
                NativeOffset = stackFrame.GetNativeOffset()
            };
        }

        /// <summary>
        /// Decodes an embedded string.
        /// </summary>
        /// <param name="encodedText">The encoded text.</param>
        /// <param name="key">The key used for decoding.</param>
        /// <returns>The decoded string.</returns>
        private static string DecodeString(string encodedText, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = encodedText.ToCharArray();
            for (int index = 0; index < characters.Length; index++)
            {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }

            return new string(characters);
        }
    }
}
