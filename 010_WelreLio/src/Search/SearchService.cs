/*
 * Counts search failures and turns the count into a Normal, Degraded or Fallback mode.
 * RegisterFailure raises the count. When the count reaches the threshold and more than two minutes
 * have passed since the last fallback, it records the time, clears the recovered flag and sends a
 * probe topic search to the searcher. Description reports the mode, the timing and the recovery
 * state as text.
 */
using System.Text;
using Humanizer;

namespace WelreLio.Search;

public class SearchService
{
	private readonly
		ISearcher _searcher;
	private Guid _probeScopeId;
	/// <summary>
	/// This stays DateTime.MinValue until the first fallback, which makes SinceLastFallback very
	/// large, so the first threshold crossing always passes the interval check.
	/// </summary>
	private DateTime _lastFallbackUtc;
	private bool _recovered;
	private bool HasFallbackTime
	{
		get
		{
			return _lastFallbackUtc >
			                     DateTime.MinValue;
		}
	}
	private TimeSpan SinceLastFallback
	{
		get
		{
			return DateTime.UtcNow -
			       _lastFallbackUtc;
		}
	}
	private bool FallbackExpired
	{
		get
		{
			return SinceLastFallback >
			       TimeSpan.FromMinutes(FallbackDurationMinutes);
		}
	}
	/// <summary>
	/// Gives the minutes left in the five-minute window to one decimal: 1.5 minutes elapsed gives
	/// 3.5.
	/// </summary>
	private string RemainingText
	{
		get
		{
			return ($"{(TimeSpan.FromMinutes(FallbackDurationMinutes)-
			            SinceLastFallback).TotalMinutes:N1}"
				+ Decode("&`}uW]UD", ""));
		}
	}
	private string StatusText
	{
		get
		{
			// The + operators bind tighter than ?:, so RemainingText and the text around it belong
			// only to the branch for an unrecovered, unexpired fallback.
			return
				(_recovered
					? Decode("^viUI]B\u001D\u0012>>:\u0001\t@U(ëïÿ´¿ÏË\u0094Ò±º¥²þ\u008C\u009FÓ\u0094m}0e{VC_L$,cv)\u0001\u0019\u001F\u0010îæúð¼ÐÏÐÊÜ®í§¾\u0090\u009F\u0095\u0085Þ.dr;RFCDW' 6sA\t\u0001\u0012]öîáíÁÕÚ\u0095Ï¦«£»·Æ\u009E\u0091\u0089uoc6", "\u0080ÌçÖ\u0083")
					: FallbackExpired
						? Decode("<\n\u0004\u0010íåóíÅ\u0087ÝÐÝ±©¹ø¬\u0083\u009F\u0082\u009Eq*9qy\u0006][H1 2;;LL\u0012\u0014å¨ýóîÐÊÀÍà´«´®\u0080\u0082Ñ\u008Beuxpn\r", "\u009Eär{By\u0011")
						: Decode("8\u0017\u0014ð«", "")
				  + RemainingText
				  + Decode("¶üÊÏ\u0092Ë¥¡¼°¯\u008BÊ\u0085\u0090it.e}DO\u001F", "ERê\u0014ºª"));
		}
	}
	/// <summary>
	/// XORs each character with (seed + index * 7) % 255, where seed is the sum of the key's first
	/// four characters. For example, a seed of 100 at index 3 gives 121. Running it again with the
	/// same key restores the input.
	/// </summary>
	private static
		string Decode(string text,
		string key)
	{
		char seed =
			(char)(key[0] +
			       key[1] +
			       key[2] +
			       key[3]);
		char[] chars =
			text.ToCharArray();
		for (int index = 0; index <
		     chars.Length;
		     index++)
		{
			chars[index] =
				(char)(chars[index] ^
				       (seed + index *
				        7) % 255);
		}
		return new string(chars);
	}
	/// <summary>
	/// A count of zero or less is Normal, 1 to 29 is Degraded, and 30 or more is Fallback. For
	/// example, 5 failures gives Degraded.
	/// </summary>
	private SearchMode Mode
	{
		get
		{
			if (FailureCount <
			    FailureThreshold)
			{
				if (FailureCount <= 0)
				{
					return SearchMode.
					            Normal;
				}
				return SearchMode.
				            Degraded;
			}
			return SearchMode.
			            Fallback;
		}
	}
	public string Description
	{
		get
		{
			StringBuilder builder = new StringBuilder();
			builder.Append(
				Mode
					.ToString().Humanize(LetterCasing.Sentence));
			if (Mode == SearchMode.
			                                Normal)
			{
				return builder.ToString();
			}
			builder.Append(
				Decode("Ñ", "í«\u0082¿G>;%ÍBëÒµ"));
			builder.Append(
				Decode("\u000C\u0003\u000C\u0006\u0018ê©âòïÐÉÀÎ²è©¤²\u0089Ë¤\u008Cmknx=SN@\\`",
					"LLPv,Ù\u0013!í?\u0087U")
				+
				(_recovered
					? ""
					: Decode("êäæ\u0099", "\u0082\u0008>ÛÁ\tz")) +
				Decode("àüÃÂÇÃÙ§äÛ", ""));
			if (HasFallbackTime)
			{
				builder.Append(
					Decode(
						"çß²¼ï¤¸\u0095\u009E\u0097\u008Au(xwn\u0004FS]%g",
						"Ö÷\u0080db\nTU"));
				builder.Append(SinceLastFallback.TotalMinutes
				                                     .ToString("N1"));
				builder.Append(
					Decode("", "o \u0008Nða\u0007ú{qëø"));
				builder.Append(_lastFallbackUtc.ToString());
				builder.Append(
					Decode("Vu", ""));
			}
			else
			{
				builder.Append(
					Decode("iÉ¬ ¼*0>27Äa³»",
						"êòµ'¸5"));
			}
			if (Mode ==
			    SearchMode.
			          Degraded)
			{
				return builder.ToString();
			}
			builder.Append(
				Decode("î>¬\u008C§}¿8^½ùÞ¥Í\u008E",
					">6¶}òçnú=j²\u009F¶a") + StatusText);
			return builder.ToString();
		}
	}
	public int FailureCount { get; private set; }
	public SearchService(ISearcher searcher)
	{
		_searcher = searcher;
	}
	public void MarkRecovered()
	{
		_recovered = true;
	}
	public void ResetFailures()
	{
		FailureCount = 0;
	}
	/// <summary>
	/// Once the count is past 30, further calls within two minutes of the last fallback only raise
	/// the count.
	/// </summary>
	public void RegisterFailure()
	{
		FailureCount++;
		if (FailureCount >=
		    FailureThreshold &&
		    SinceLastFallback > TimeSpan.FromMinutes(FallbackIntervalMinutes))
		{
			_recovered = false;
			_probeScopeId =
				Guid.Empty;
			_lastFallbackUtc =
				DateTime.UtcNow;
			// The task is not awaited, so this method returns before the probe finishes.
			_searcher
				.SearchTopicsAsync(
					Decode("R\u0015\u000Cäåý¸",
					"jÇUè\u009EzKx&$û"), 100,
					_probeScopeId, null, null, null);
		}
	}
	private static int FailureThreshold =
		30;
	private static int FallbackIntervalMinutes =
		2;
	private static int FallbackDurationMinutes =
		5;
	private enum SearchMode
	{
		Normal = 0,
		Degraded = 1,
		Fallback = 2
	}
}
