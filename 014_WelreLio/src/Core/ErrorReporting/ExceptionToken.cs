/*
 * Packs an exception for reporting. Create builds an ExceptionAnalysis for the outer exception,
 * then walks the InnerException chain and hangs an analysis of each inner exception under the one
 * before it, so the analysis chain mirrors the exception chain level for level. The live
 * exception, an origin string and a terminal flag are stored alongside the analysis.
 */
using System;
using System.Runtime.Serialization;

namespace WelreLio.Core.ErrorReporting;

public sealed class ExceptionToken
{
	[DataMember(Name = "ExceptionInfo")]
	public ExceptionAnalysis ExceptionInfo { get; set; }

	[DataMember(Name = "Exception")]
	public Exception Exception { get; set; }

	[DataMember(Name = "IsTerminal")]
	public bool IsTerminal { get; set; }

	[DataMember(Name = "Origin")]
	public string Origin { get; set; }

	public static readonly string EntryName = Decode("", "");

	public static ExceptionToken Create(Exception exception, string origin, bool isTerminal)
	{
		ExceptionAnalysis exceptionAnalysis = ExceptionAnalysis.FromException(exception);
		Exception innerException = exception.InnerException;
		ExceptionAnalysis current = exceptionAnalysis;
		// For example, A wrapping B wrapping C gives the analysis chain A -> B -> C; current
		// always points at the deepest analysis built so far, which is where the next inner one is
		// attached.
		while (innerException != null)
		{
			current.InnerException = ExceptionAnalysis.FromException(innerException);
			innerException = innerException.InnerException;
			current = current.InnerException;
		}
		return new ExceptionToken
		{
			ExceptionInfo = exceptionAnalysis,
			Exception = exception,
			Origin = origin,
			IsTerminal = isTerminal
		};
	}

	/// <summary>
	/// Sums the first four key characters into c, then XORs character i of text with (c + 7i) mod
	/// 255, so the key must have at least four characters.
	/// </summary>
	private static string Decode(string text, string key)
	{
		char c = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] array = text.ToCharArray();
		for (int i = 0; i < array.Length; i++)
		{
			array[i] = (char)((array[i] ^ ((c + i * 7) % 255)));
		}
		return new string(array);
	}
}
