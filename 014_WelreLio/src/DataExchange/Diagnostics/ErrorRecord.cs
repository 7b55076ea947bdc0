/*
 * Captures an exception as a serializable snapshot. Create converts the exception and every
 * exception in its InnerException chain into linked ExceptionInfo objects. It stores them together
 * with the live exception, an origin string and a terminal flag.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.DataExchange.Diagnostics
{
	public sealed class ErrorRecord
	{
		[DataMember(Name="ExceptionInfo")]
		public ExceptionInfo ExceptionInfo
		{
			get;
			set;
		}

		[DataMember(Name="Exception")]
		public Exception Exception
		{
			get;
			set;
		}

		[DataMember(Name="IsTerminal")]
		public bool IsTerminal
		{
			get;
			set;
		}

		[DataMember(Name="Origin")]
		public string Origin
		{
			get;
			set;
		}

		public static readonly string ErrorKey = ErrorRecord.Decode("", "UÄ¼È\u001FR¬¦²");

		public static ErrorRecord Create(Exception exception, string origin, bool isTerminal)
		{
			ExceptionInfo info = ExceptionInfo.FromException(exception);
			// FromException leaves InnerException unset, so this loop walks the InnerException
			// links and attaches each converted one to the previous snapshot. For A wrapping B
			// wrapping C, the result is info(A), then info(B), then info(C). Only the single
			// InnerException link is followed at each level.
			Exception inner = exception.InnerException;
			ExceptionInfo current = info;
			while (inner != null)
			{
				current.InnerException = ExceptionInfo.FromException(inner);
				inner = inner.InnerException;
				current = current.InnerException;
			}
			return new ErrorRecord
			{
				ExceptionInfo = info,
				Exception = exception,
				Origin = origin,
				IsTerminal = isTerminal
			};
		}

		private static string Decode(string value, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = value.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}
	}
}
