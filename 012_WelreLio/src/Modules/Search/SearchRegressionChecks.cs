/*
 * Times search queries through three search variants and reports the average time for each.
 * RunAsync looks up a brain context. Each iteration takes a sampled query, or a random
 * six-character one, and runs three timed searches: a context search, a search over the target
 * list without the context's target GUID, and a search over that list plus the GUID. Cancel trips
 * the shared cancellation source, which RunAsync checks before each iteration and between stages
 * and passes to every search. Each average starts at -1.0 and stays there if its stage never
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Searching;
using WelreLio.Sys.Logging;

namespace WelreLio.Modules.Search;

public class SearchRegressionChecks
{
	/// <summary>
	/// Result cap passed to all three searches, so their timings compare work bounded to the same
	/// hit count.
	/// </summary>
	private const int MaxResults = 150;
	private readonly ISearcher _searcher;
	private readonly BrainContextProvider _contextProvider;
	/// <summary>
	/// Replaced at the start of each run, so a Cancel call made before RunAsync begins does not
	/// stop that run.
	/// </summary>
	private CancellationTokenSource _cancellation = new System.Threading.CancellationTokenSource();
	private List<string> _queries = new List<string>();

	public SearchRegressionChecks(ISearcher searcher, BrainContextProvider contextProvider)
	{
		_searcher = searcher;
		_contextProvider = contextProvider;
	}

	/// <summary>
	/// Draws length characters from QueryAlphabet. Random.Next excludes its upper bound, so each
	/// index stays inside the alphabet.
	/// </summary>
	private static string RandomQuery(int length)
	{
		StringBuilder builder = new StringBuilder();
		for (int i = 0; i < length; i++)
		{
			int index = QueryRandom.Next(0, QueryAlphabet.Length);
			builder.Append(QueryAlphabet[index]);
		}
		return builder.ToString();
	}

	public async System.Threading.Tasks.Task<CheckResult> RunAsync(Guid ownerId, Guid brainId, List<Guid> targetGuids, int iterations)
	{
		CheckResult checkResult = new CheckResult();
		// -1.0 marks an average with no samples. The result keeps it when the context lookup fails
		// or a stage never succeeds.
		double averageTotalMs = -1.0;
		double averageBaselineMs = -1.0;
		double averageWithoutTargetMs = -1.0;
		double averageWithTargetMs = -1.0;

		List<long> baselineTimes = new List<long>();
		List<long> withoutTargetTimes = new List<long>();
		List<long> withTargetTimes = new List<long>();
		List<long> totalTimes = new List<long>();

		// When no context is found, the method only logs. It returns a result with no queries and
		// all four averages at -1.0.
		if (!_contextProvider.TryGetContext(ownerId, brainId, out BrainContext context, out bool _))
		{
			Logger.Error(LogFormat.Format(Decode("?óúàä½ÓÃÛÕ¥çº§¥\u008A\u0084\u0096Øth.ryW\nSJ^/#t8\r\u0007\u0004\u0012\u0006ñ¬õõÓ\u0092\u008F", "") + $"{brainId}"));
		}
		else
		{
			_cancellation = new CancellationTokenSource();
			var overallWatch = System.Diagnostics.Stopwatch.StartNew();

			for (int i = 0; i < iterations; i++)
			{
				if (_cancellation.IsCancellationRequested)
				{
					break;
				}

				string query = QuerySampler.GetRandomQuery();
				if (string.IsNullOrEmpty(query))
				{
					// Fallback for when the sampler yields nothing.
					query = RandomQuery(6);
				}

				if (string.IsNullOrEmpty(query))
				{
					Logger.Error(LogFormat.Format(Decode("", "")));
					continue;
				}

				// Recorded before searching, so a query whose search fails still appears in
				// Queries next to its Errors entry.
				checkResult.Queries.Add(query);

				// totalWatch starts before the baseline search and is read after the third stage.
				// The total therefore includes the logging between stages.
				var totalWatch = System.Diagnostics.Stopwatch.StartNew();
				var baselineWatch = System.Diagnostics.Stopwatch.StartNew();
				SearchResult baselineResult;
				try
				{
					baselineResult = await _searcher.SearchAsync(query, MaxResults, context, null, _cancellation, QueryOptions.Mode.Default, null);
				}
				catch (Exception ex)
				{
					string error = Decode("vDT@O#. >\u0006I\u0015\u0005\u000Cêþ³íÉÁÃÓ\u009D´®\u00A0¿\u008F\u0095\u0083\u009C\u0092c+qlRUK[Hc(#96\u0008M\u0007\u001Eãûóÿ¾ÃÃÁ\u009A°½ª¤¤ÄÉ", "ê¹\u000CrÀé|") + query + Decode("", "ËÆ\u0087\u0096£×>µ") + ex.Message;
					checkResult.Errors.Add(query, error);
					Logger.Error(LogFormat.Format(Decode("Ey{]\\VY5-+v8\u0016\u0019\u001D\u000B\u00A0ðæüðÆ\u008AÁÝÍ\u00A0¢¦¶\u008B\u0087\u0097×\u009Ds\u007Ff~L]\u0010UL$%=z\u0012\r\u000E\u0004\u001Eì«ôöÒ\u0087ßÀÙ±³ñú", "¨ß}\n_\u009C\ryy¸|\u0011") + query + Decode("", "Õ\t,HYª\u0003t0´ë") + $"{ex}"));
					// Skips the later stages for this query, so the stages can end up with
					// different sample counts.
					continue;
				}
				baselineTimes.Add(baselineWatch.ElapsedMilliseconds);
				// The running mean is recomputed over every sample so far. For example, samples of
				// 10 and 20 ms give 15.
				averageBaselineMs = baselineTimes.Average();
				Logger.Info(LogFormat.Format(Decode("óÏÃÞÐ´\u00A0±¿Âº\u0095\u0096\u008Cee4rL\tSBL7)=.A\n\u001D\u0017\u0014ê«ôöÒ\u0087\u008C", "¸ )¡\u009AUÙ®yåÁ\u009F>") + query + Decode("\u0093\u0098Ö¨í", "") + $"{baselineWatch.ElapsedMilliseconds}" + Decode("\u0095Ñ°ê¦±«\u008EÍ", "v´1Y£u\u007F") + $"{baselineResult?.Hits?.Count}" + Decode("", "^MTè\u000B>RFö\u009BR")));
				Logger.Info(LogFormat.Format(Decode("ìÃÏ¶®¼\u00ADÀ\u0085\u009C\u0094\u0095j+a|AUM]\u001C\"<4*>\u0001\u0008N[", "") + $"{averageBaselineMs}" + Decode("k", "")));
				// Cancellation is checked between stages too. A break here leaves this query with
				// a baseline sample but no total.
				if (_cancellation.IsCancellationRequested)
				{
					break;
				}

				var withoutTargetWatch = System.Diagnostics.Stopwatch.StartNew();
				SearchResult withoutTargetResult;
				try
				{
					// Removes the context's target GUID from the caller's own list, which stays
					// without it after the run. Remove does nothing if the GUID is absent.
					targetGuids.Remove(context.TargetGuid);
					withoutTargetResult = await _searcher.SearchWithGuidsAsync(query, MaxResults, context.Brain.Info.Id, targetGuids, null, _cancellation, QueryOptions.Mode.Default, null);
				}
				catch (Exception ex)
				{
					string error = Decode("", "¹3Ç± Ëµq\u0096g1V£/") + query + Decode("", "") + ex.Message;
					checkResult.Errors.Add(query, error);
					Logger.Error(LogFormat.Format(Decode("\u008D±\u0083\u0095\u0084\u009E`~t|?C_FT0i'?7\t\tS\näúéùïÉÂÜÞà¨º½¹\u0091Ê\u0093\u008Aan`f<POPJ\\.m24\u0010I\u0001\u0002\u001B÷õ³¸", "GTuÇSÊ»") + query + Decode("8\u000F\u0008|]T4;;7\u0007I@U9ûéôèëÏÂÚ\u0081â", "z9\u0081äT Û") + $"{ex}"));
					continue;
				}
				withoutTargetTimes.Add(withoutTargetWatch.ElapsedMilliseconds);
				averageWithoutTargetMs = withoutTargetTimes.Average();
				Logger.Info(LogFormat.Format(Decode("-áùôöÒÊËÑ\u009C\u0090¯°ª¼\u008EÍ\u009D\u0095#eepzT\rVI# >$~\u0003\u0003\u0001Z£", "") + query + Decode("³¸öÈ\u008D", "") + $"{withoutTargetWatch.ElapsedMilliseconds}" + Decode("", "~ÁQ5é!¤") + $"{withoutTargetResult?.Hits?.Count}" + Decode("7l@_FV5;a", "\u0005kñ´d|ãì")));
				Logger.Info(LogFormat.Format(Decode("\u008C¾¹½\u00ADÆ\u008F\u0086\u009Ajdb8lCLFX*i1!;\u0017\r\u0014\u001F»¨", "`µëÁÅ\u0001¥|") + $"{averageWithoutTargetMs}" + Decode("´", "UÇ+R\rå\u0099lHL")));
				if (_cancellation.IsCancellationRequested)
				{
					break;
				}

				var withTargetWatch = System.Diagnostics.Stopwatch.StartNew();
				SearchResult withTargetResult;
				try
				{
					// Copies the list, so adding the target GUID leaves targetGuids without it for
					// the next iteration.
					List<Guid> guidsWithTarget = new List<Guid>(targetGuids);
					guidsWithTarget.Add(context.TargetGuid);
					withTargetResult = await _searcher.SearchWithTargetsAsync(query, MaxResults, context.Brain.Info.Id, guidsWithTarget, null, _cancellation, QueryOptions.Mode.Default, null);
				}
				catch (Exception ex)
				{
					string error = Decode("", "a¨¡\u001A") + query + Decode("", "\u0011y¥®Á1>") + ex.Message;
					checkResult.Errors.Add(query, error);
					Logger.Error(LogFormat.Format(Decode("\u009B»¹\u009B\u009A\u0094\u009Btbj5yQX^J\u001F1%=7\u0007I\0\u0012\u000Cããá÷ÈÆÈ\u0096Í±©¾°\u0083Ç\u008C\u0087\u009Dmea9SBOG_+j77-F\u001C\u0001\u001Eðð°µ", "") + query + Decode("ÌÛÜW`{iPN@R\u0012mj\u0014 <\u0003\u001D\0\u0012íçª·", "?º[\u0099ð\u001B\u0003") + $"{ex}"));
					continue;
				}
				withTargetTimes.Add(withTargetWatch.ElapsedMilliseconds);
				averageWithTargetMs = withTargetTimes.Average();
				Logger.Info(LogFormat.Format(Decode("\\vhGG][X k\u0001<\u0001\u0015\r\u001D\\êä±èêÄÁÝØâ«¢¶·\u008B\u009FÓ\u009Cm{05", "päBtU½LÝé\u000CNQü?") + query + Decode("8\u0001AA\u0016", "") + $"{withTargetWatch.ElapsedMilliseconds}" + Decode("", "]6`à\u00ADz7ú\u0018ÄUS") + $"{withTargetResult?.Hits?.Count}" + Decode("5nFYDTK5c", "")));
				Logger.Info(LogFormat.Format(Decode("", "µ4mïcïÙ\u000C®") + $"{averageWithTargetMs}" + Decode("O", "¤§Ô@Ö;¤\u0084ã\u001A*^'\u0012")));

				// Reached only when all three stages succeed, so totalTimes can hold fewer samples
				// than baselineTimes.
				totalTimes.Add(totalWatch.ElapsedMilliseconds);
				averageTotalMs = totalTimes.Average();
				Logger.Info(LogFormat.Format(Decode("úÔÊÙ©¿¹¾\u0086É\u0096\u0082\u0092j-viC@^\u0017m -!9\tH\t\u0019\u000F¤©", "Z\u0014ü?r\u000C") + query + Decode("\u001B`. u", "<Ý\u0010\u000F2") + $"{totalWatch.ElapsedMilliseconds}" + Decode("\u0081ÅÜ\u0098", "f&¿UÝÜNõ_")));
				Logger.Info(LogFormat.Format(Decode("êÆÖ\u00ADè\u00AD¤¼\u008D\u0085Ò\u008Adi}uu\u0004JD\\2&)0fC", "S\u001E \u001BG0") + $"{averageTotalMs}" + Decode("â", "\u0094v#\u009E")));
			}

			Logger.Info(LogFormat.Format(Decode("£\u009Fpo\u007Fes@H\u0013I$)=55D\u001F\u0017\nô§çû¼", "zÕ_D2©- >¼±\u0019\u00ADè") + $"{overallWatch.ElapsedMilliseconds}" + Decode("H_\u001D", "")));
		}

		// Copied into the result on every path, including the failed lookup and a cancelled loop.
		checkResult.AverageTotalMs = averageTotalMs;
		checkResult.AverageBaselineMs = averageBaselineMs;
		checkResult.AverageWithoutTargetMs = averageWithoutTargetMs;
		checkResult.AverageWithTargetMs = averageWithTargetMs;

		return checkResult;
	}

	/// <summary>
	/// Cancels the source of the current or most recent run. RunAsync sees it at its next check,
	/// and the searches receive the same source.
	/// </summary>
	public void Cancel()
	{
		_cancellation.Cancel();
	}

	/// <summary>
	/// XORs each character with (seed + 7i) % 255, where seed is the sum of the key's first four
	/// characters. With seed 100, the masks are 100, 107 and 114. Applying Decode again with the
	/// same key restores the input.
	/// </summary>
	private static string Decode(string value, string key)
	{
		char seed = (char)(
			key[0] +
			key[1] +
			key[2] +
			key[3]
		);

		char[] chars = value.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(
				chars[i] ^
				((seed + i * 7) % 255)
			);
		}
		return new string(chars);
	}

	/// <summary>
	/// Created once at type initialization, with its name passed through Decode.
	/// </summary>
	private static readonly ILogger Logger = LogManager.GetLogger(Decode("", ""));
	/// <summary>
	/// One instance shared by all callers of RandomQuery.
	/// </summary>
	private static Random QueryRandom = new Random();
	/// <summary>
	/// Computed once at type initialization and read by RandomQuery for every character.
	/// </summary>
	private static readonly string QueryAlphabet = Decode("", "ô0ÊÑ,\u008EÁ !¶(ª");
}
