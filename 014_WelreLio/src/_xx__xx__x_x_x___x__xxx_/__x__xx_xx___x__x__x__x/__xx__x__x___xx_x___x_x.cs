/*
 * Turns exceptions into plain data types for error reports. ErrorEntry.Create walks an exception's
 * InnerException chain and builds a matching linked chain of ExceptionInfo nodes. Each node gets
 * stack frames from StackFrameInfo, read from a StackTrace that asks for file details. ErrorReport
 * holds the metadata for one report, and its constructor stamps a new id, the UTC time and the
 * schema number. Several classes here carry the same private Decode helper, which builds strings
 * at run time.
 */
namespace WelreLio._xx__xx__x_x_x___x__xxx_.__x__xx_xx___x__x__x__x {
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Serialization;
	using System.Text;

	using Newtonsoft.Json;

	using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;

	public sealed class ErrorReport {
		public const Int32 CurrentSchemaVersion = 1;

		[DataMember(Name = "Id")]
		public Guid Id { get; set; }

		[DataMember(Name = "UserComment")]
		public String UserComment { get; set; }

		[DataMember(Name = "OperatingSystemDescription")]
		public String OperatingSystemDescription { get; set; }

		[DataMember(Name = "OperatingSystemType")]
		public OperatingSystemKind OperatingSystemType { get; set; }

		[DataMember(Name = "ActiveUserId")]
		public Guid ActiveUserId { get; set; }

		[DataMember(Name = "ReportDateTime")]
		public DateTime ReportDateTime { get; set; }

		[DataMember(Name = "ReportSchemaVersion")]
		public Int32 ReportSchemaVersion { get; set; }

		[DataMember(Name = "ClientVersion")]
		public String ClientVersion { get; set; }

		public ErrorReport() { }

		public ErrorReport(_x_x___x_x_xx_xx_x_xx__x clientInfo) {
			// Each report built through this constructor gets a fresh random id and a UTC
			// timestamp. The parameterless constructor leaves all of these at their defaults.
			Id = Guid.NewGuid();
			ReportSchemaVersion = 1;
			ReportDateTime = DateTime.UtcNow;
			ClientVersion = clientInfo._x____x_xxxx_xxx_xxx_xx_.ToString();
		}

		private static String Decode(String value, String key) {
			// The seed adds four character codes as integers and then casts the sum to Char, so a
			// sum above 65535 wraps around.
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			// Each character is XORed with a mask of (seed + 7 × index) % 255, which always falls
			// in 0..254. For example, with seed 300 the character at index 2 is XORed with 314 %
			// 255 = 59.
			return new String(value.ToCharArray().Select((character, index) => (Char)(character ^ ((seed + (index * 7)) % 255))).ToArray());
		}

		public static readonly String ReportKey = Decode("âÄÕÜ¬¦££·\u0086¾\u0096\u008Am{d9tVC]", String.Empty);
	}

	public sealed class ErrorEntry {

		[DataMember(Name = "ExceptionInfo")]
		public ExceptionInfo ExceptionInfo { get; set; }

		[DataMember(Name = "Exception")]
		public Exception Exception { get; set; }

		[DataMember(Name = "IsTerminal")]
		public Boolean IsTerminal { get; set; }

		[DataMember(Name = "Origin")]
		public String Origin { get; set; }

		public static ErrorEntry Create(Exception exception, String origin, Boolean isTerminal) {
			// The exception must not be null, because FromException calls GetType on it before
			// anything else.
			ExceptionInfo rootInfo = ExceptionInfo.FromException(exception);
			Exception innerException = exception.InnerException;
			ExceptionInfo currentInfo = rootInfo;

			// currentInfo stays one step behind the node just created, so each new node hangs off
			// the one before it. For example, A with inner B with inner C gives A→B→C after two
			// passes of the loop. An exception with no inner exception skips the loop entirely.
			while (innerException != null) {
				currentInfo.InnerException = ExceptionInfo.FromException(innerException);
				innerException = innerException.InnerException;
				currentInfo = currentInfo.InnerException;
			}

			// The live exception is kept next to its data copy, so the entry still refers to the
			// original object.
			return new ErrorEntry {
				ExceptionInfo = rootInfo,
				Exception = exception,
				Origin = origin,
				IsTerminal = isTerminal
			};
		}

		private static String Decode(String value, String key) {
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			return new String(value.ToCharArray().Select((character, index) => (Char)(character ^ ((seed + (index * 7)) % 255))).ToArray());
		}

		public static readonly String ReportValue = Decode(String.Empty, "®\u000Fhi0A.ut)ws \u0097/6\u0090");
	}

	public sealed class ExceptionInfo {
		[DataMember(Name = "ClassName")]
		public String ClassName { get; set; }

		[DataMember(Name = "Data")]
		public IDictionary Data { get; set; }

		[DataMember(Name = "HelpLink")]
		public String HelpLink { get; set; }

		[DataMember(Name = "HResult")]
		public Int32 HResult { get; set; }

		[DataMember(Name = "Message")]
		public String Message { get; set; }

		[DataMember(Name = "Source")]
		public String Source { get; set; }

		[DataMember(Name = "TargetSite")]
		public String TargetSite { get; set; }

		[DataMember(Name = "StackFrames")]
		public StackFrameInfo[] StackFrames { get; set; }

		[DataMember(Name = "InnerException")]
		public ExceptionInfo InnerException { get; set; }

		/// <summary>
		/// Copies the exception's own members into a single node. InnerException is left unset
		/// here, and Create links the chain. Data is the exception's own dictionary reference, so
		/// later changes to that dictionary also show through this node. TargetSite goes through
		/// FormatMethod and becomes null when the exception has no target site.
		/// </summary>
		internal static ExceptionInfo FromException(Exception exception) {
			ExceptionInfo info = new ExceptionInfo();

			info.ClassName = exception.GetType().FullName;
			info.Data = exception.Data;
			info.HelpLink = exception.HelpLink;
			info.HResult = exception.HResult;
			info.Message = exception.Message;
			info.Source = exception.Source;
			info.TargetSite = StackFrameInfo.FormatMethod(exception.TargetSite);

			List<StackFrameInfo> frameInfos = new List<StackFrameInfo>();
			// Passing true asks for file and line details. These exist only where debug symbols
			// are present; otherwise the frames have no file name and FileInfo ends up null.
			StackTrace stackTrace = new StackTrace(exception, true);

			// A null or empty frame array leaves the list empty. StackFrames is therefore an empty
			// array in that case, never null.
			if (stackTrace.GetFrames() is { Length: > 0 } frames) {
				foreach (StackFrame frame in stackTrace.GetFrames()) {
					StackFrameInfo frameInfo = StackFrameInfo.FromStackFrame(frame);
					frameInfos.Add(frameInfo);
				}
			}

			info.StackFrames = frameInfos.ToArray();

			return info;
		}
	}

	[DataContract]
	public sealed class StackFrameFileInfo {
		[DataMember(Name = "ColumnNumber")]
		public Int32 ColumnNumber { get; set; }

		[DataMember(Name = "LineNumber")]
		public Int32 LineNumber { get; set; }

		[DataMember(Name = "FilePath")]
		public String FilePath { get; set; }

		internal static StackFrameFileInfo FromStackFrame(StackFrame frame) {
			String fileName = frame.GetFileName();

			// A missing file name gives a null FileInfo rather than an object with zeroed numbers,
			// so code that reads frames must handle null.
			if (fileName == null) { return null; }

			return new StackFrameFileInfo {
				ColumnNumber = frame.GetFileColumnNumber(),
				LineNumber = frame.GetFileLineNumber(),
				FilePath = fileName
			};
		}
	}

	public sealed class StackFrameInfo {

		[DataMember(Name = "FileInfo")]
		public StackFrameFileInfo FileInfo { get; set; }

		[DataMember(Name = "ILOffset")]
		public Int32 ILOffset { get; set; }

		[DataMember(Name = "Method")]
		public String Method { get; set; }

		private static String Decode(String value, String key) {
			Char seed = (Char)(key[0] + key[1] + key[2] + key[3]);
			return new String(value.ToCharArray().Select((character, index) => (Char)(character ^ ((seed + (index * 7)) % 255))).ToArray());
		}

		[DataMember(Name = "NativeOffset")]
		public Int32 NativeOffset { get; set; }

		/// <summary>
		/// Builds signature text in this order: the declaring type's full name, a separator, the
		/// method name, the generic arguments (only for a generic MethodInfo, so constructors never
		/// get them), and then the parameter list. Each parameter is written as its type name
		/// followed by its parameter name. The delimiters all come from Decode. A null method
		/// returns null.
		/// </summary>
		internal static String FormatMethod(MethodBase method) {
			if (method == null) { return null; }

			StringBuilder builder = new StringBuilder();

			if (method.DeclaringType != null) {
				// Nested types appear in FullName with '+', so Outer+Inner is written as
				// Outer.Inner.
				builder.Append(method.DeclaringType.FullName.Replace('+', '.'));
				builder.Append(Decode("u", "ËpÈV®"));
			}

			builder.Append(method.Name);

			if (method is MethodInfo methodInfo && methodInfo.IsGenericMethod) {
				builder.Append(Decode("o", "9O©\u0002Ú\u001AoìçÛ") + string.Join(Decode("\u009B", "ù]ìs:Ðõ"), methodInfo.GetGenericArguments().Select(argument => argument.Name)) + Decode("×", "âäÞã\"°"));
			}

			// A parameter whose ParameterType is null falls back to a Decode result in place of a
			// type name.
			builder.Append(Decode("(", "fBI\u000E;\u008B") + string.Join(Decode("Ö\"", ""), method.GetParameters().Select(parameter => (parameter.ParameterType?.Name ?? Decode("", "\u000B~5!;*å¾èÌa£¢")) + Decode("j", "Æ^\u0085\u009FÚ-Ùm1öfo") + parameter.Name)) + Decode("\u008E", "7n¯RØwJñ\ró"));

			return builder.ToString();
		}

		internal static StackFrameInfo FromStackFrame(StackFrame frame) {
			// GetMethod can return null, and FormatMethod then gives a null Method. The IL and
			// native offsets are copied just as the frame reports them.
			return new StackFrameInfo {
				FileInfo = StackFrameFileInfo.FromStackFrame(frame),
				ILOffset = frame.GetILOffset(),
				Method = FormatMethod(frame.GetMethod()),
				NativeOffset = frame.GetNativeOffset()
			};
		}
	}
}
