/*
 * Runs a text query against a Lucene index in pages, turns the matching documents into typed
 * entries, passes them through a per-user access filter and streams each sorted batch to a
 * callback. The public method runs one search and then up to two more, and joins their results and
 * messages. In the paged search, eight ScoreDoc cursors and a per-id denial tally are shared
 * across every page fetch. Ids denied often enough are moved from the include list to the exclude
 * list before the next fetch. Results and progress messages build up in lists that the returned
 * object wraps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using WelreLio._xxxxxx___xxx____xx_x__x;
using ____xx_x_x_x__xx_xxx___ = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.____xx_x_x_x__xx_xxx___;
using __xxx_x__x__xx_xxxx_x__x = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xxx_x__x__xx_xxxx_x__x;
using __xx___xxxx__xx__xxxxxx = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____
{
	public partial class __xxx__x___xx___x_x__x : ISearcher, IDisposable
	{
        /// <summary>
        /// Collects up to maxResults filtered results by fetching pages of documents and converting
        /// each fetched batch with the quota still left. When the test flag is set it returns an
        /// empty result at once. Every fetch gets the same eight cursor variables by ref, so
        /// whatever the fetcher writes into them carries into the next call.
        /// </summary>
        private __xxx__xx__xxxx_x______x ______xxx_x_xxx_x___xx_x(string query, int maxResults, Guid userId,
			List<Guid> excludedIds, List<Guid> includedIds, bool quickSearch,
			Action<List<__x_xx_x_xx__x__x__xx___>> onResults, CancellationTokenSource cancellation, ____xx_x_x_x__xx_xxx___ searchMode = 0, bool? accessFlag = null)
		{
			var results = new List<__x_xx_x_xx__x__x__xx___>();
			var messages = new List<string>();

			// Fetches half again as many documents as wanted, which leaves room for the ones the
			// kind filter or the access check drop later. For example, 20 gives 30, and 1 gives 1
			// because integer division truncates.
			var pageSize = maxResults + maxResults / 2;

			if (__xxx_xxx__xxx___xxx___x)
			{
				//TEST CASE
				return new __xxx__xx__xxxx_x______x(results, messages);
			}
			
			// ThoughtsOnly and ThoughtNamesOnly both limit conversion to documents whose kind is
			// Thought; every other mode accepts all kinds.
			bool thoughtsOnly;
			switch (searchMode)
			{
				case ____xx_x_x_x__xx_xxx___.ThoughtsOnly:
				case ____xx_x_x_x__xx_xxx___.ThoughtNamesOnly:
					thoughtsOnly = true;
					break;
				default:
					thoughtsOnly = false;
					break;
			}

			// This stopwatch runs across all pages, so the timings in the batch messages count
			// from the start of the search.
			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			var message = _x___xx__x_xx_xxx____x_x("", "") + (quickSearch ? _x___xx__x_xx_xxx____x_x("ÙåõòÌÏ", "CKFTHO") : _x___xx__x_xx_xxx____x_x("»\u008Fkoc", "(÷sax9ñ\u0011\u008A")) +
				_x___xx__x_xx_xxx____x_x("n7.\u0002\u0003\u001F\u000B_õèõéÁÁ\u0090ÑÑ·ìñ", "\u008B´n\u009F") + query + _x___xx__x_xx_xxx____x_x("=\u0008", "\u0007h");
			_xxx____xx__xxx_xxxx__xx._x_x__xxxxx_xxxxxxx(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(message), 1854);
			
			// The same header text that was logged above is also the first returned message.
			messages.Add(message);
			messages.Add(_x___xx__x_xx_xxx____x_x("\u0001", "\t") + (quickSearch ? _x___xx__x_xx_xxx____x_x("t^PU)$", "rÝdo¤ï\u0093wáÅB%") : _x___xx__x_xx_xxx____x_x("ßãöÀÞ", "¹~GUE\u007F")) +
				_x___xx__x_xx_xxx____x_x("#hcyvH^\u0014H'(\"46E\u0008\u0016\u000Eàáãå½ÂÄÀ\u0099â", "éÚ\u0096=í!\u009Fþü©æ¨¥¿£«©É·&") + query +
				_x___xx__x_xx_xxx____x_x("lo", "Ô\u0012ùm,Ï"));

		    // The cursors start null and are reused by every fetch, including those inside the
		    // loop below.
		    ScoreDoc lastDoc1 = null;
            ScoreDoc lastDoc2 = null;
            ScoreDoc lastDoc3 = null;
            ScoreDoc lastDoc4 = null;
            ScoreDoc lastDoc5 = null;
            ScoreDoc lastDoc6 = null;
            ScoreDoc lastDoc7 = null;
            ScoreDoc lastDoc8 = null;
			
            // Tally filled by the access filter across all batches and pages; the paging loop
            // reads it to decide which ids to exclude.
            var deniedCounts = new Dictionary<Guid, int>();

			var documents = _xxxx____xx_x___xx____(query, pageSize, null, excludedIds, includedIds, ref lastDoc1, ref lastDoc2, ref lastDoc3, ref lastDoc4, ref lastDoc5, ref lastDoc6, ref lastDoc7, ref lastDoc8, messages, searchMode, quickSearch, cancellation, batch =>
			{
				// Each batch is first checked against the results already gathered, then converted
				// with only the quota that remains.
				batch = _xxxx_xxx_xxxx_x_x_xx_x(results, batch);
				var batchMessage = string.Concat(new string[]
				{
					quickSearch ? _x___xx__x_xx_xxx____x_x("zdzsON", "ñ±ß\u0086\u0097p") : _x___xx__x_xx_xxx____x_x("", "\u0094B\u00A0es«"),
					_x___xx__x_xx_xxx____x_x("", "ÍÊòÎíz"), stopwatch.ElapsedMilliseconds.ToString(),
					_x___xx__x_xx_xxx____x_x("", "DAEB@R"), batch.Count.ToString(),
					_x___xx__x_xx_xxx____x_x("", "*ØsÎ\u0010Û")
				});
				messages.Add(batchMessage);
				// The quota shrinks as batches arrive: with 20 wanted and 12 already kept, this
				// batch may add at most 8.
				var batchResults = __xx__xxxx__x_xx_____x(query, batch, maxResults - results.Count,
					userId, ref deniedCounts, cancellation, onResults, thoughtsOnly, accessFlag);
				var resultMessage = string.Concat(new string[]
				{
					_x___xx__x_xx_xxx____x_x("", "Ü7\rÏ\u0080åü1(ä!T)"),
					quickSearch ? _x___xx__x_xx_xxx____x_x("ÖØÖ×«ª", "\u0086\u008Dw\u001BiçIÃ") : _x___xx__x_xx_xxx____x_x("¯³¦°®", "cÌî¡\u0097\r\u001D"),
					_x___xx__x_xx_xxx____x_x("", "9 OcM\u0085\u0093+ÉÂÈ b\u0010o"), stopwatch.ElapsedMilliseconds.ToString(),
					_x___xx__x_xx_xxx____x_x("\\îù±ïöÒÅ\u0094", "aöÞE%"), batchResults.Count.ToString(),
					_x___xx__x_xx_xxx____x_x("", "\u008ES8Ã^(/¬I¬¿\u0007")
				});
				messages.Add(resultMessage);
				results.AddRange(batchResults);
			});
			
			// An empty first fetch leaves nothing to page through, so whatever has been collected
			// is returned.
			if (documents.Count == 0)
			{
				return new __xxx__xx__xxxx_x______x(results, messages);
			}
			
			var loopStopwatch = System.Diagnostics.Stopwatch.StartNew();
			// Paging goes on only while the last fetch filled a whole page, the quota is unmet and
			// under ten seconds have passed since the first fetch. A short page ends the loop. The
			// time is checked only before each fetch, so a slow fetch can run past the limit.
			while (documents.Count >= pageSize && results.Count < maxResults && loopStopwatch.ElapsedMilliseconds < 10000)
			{
				// A null token means no cancellation; this check runs once per page, and the
				// converter checks again per document.
				if (cancellation != null && cancellation.IsCancellationRequested) break;
				// Ids whose denial count has reached the threshold are excluded from the next
				// fetch and taken off the include list. Either step is skipped when its list is
				// null.
				var deniedIds = deniedCounts.Keys
					.Where(id => deniedCounts[id] >= __xxxx_x_____xx_x___xxx.____x____x____xx_).ToList();
				excludedIds?.AddRange(deniedIds);
				includedIds?.RemoveAll(id => deniedIds.Contains(id));
					
				documents = _xxxx____xx_x___xx____(query, pageSize, null, excludedIds, includedIds, ref lastDoc1, ref lastDoc2, ref lastDoc3, ref lastDoc4, ref lastDoc5, ref lastDoc6, ref lastDoc7, ref lastDoc8, messages, searchMode, quickSearch, cancellation, batch =>
				{
					batch = _xxxx_xxx_xxxx_x_x_xx_x(results, batch);
					var batchMessage = string.Concat(new string[]
					{
						quickSearch ? _x___xx__x_xx_xxx____x_x("àâüÉÅÐ", "f\u0014FÏú£ø\u0098") : _x___xx__x_xx_xxx____x_x("\u0099\u0089mia", "\u0094¡\u0005»õV\u001B"),
						_x___xx__x_xx_xxx____x_x("£èãùöÈÞ\u0094È§¨¢´¶Å\u008A\u009C\u008Flm0zqWI\u0013^.+<v4\nK", "yZjnul{ÌÔÂÜáÉ×"),
						stopwatch.ElapsedMilliseconds.ToString(),
						_x___xx__x_xx_xxx____x_x("·óÖ\u008CÄÓµ\u00A0ï", "[ÚÐ\u0090%ðP§uGaß"), batch.Count.ToString(),
						_x___xx__x_xx_xxx____x_x("C\u0018\u0014\u000B\nêùçµ", "Ö\u0017r\u0003ø¶")
					});
					messages.Add(batchMessage);
					var batchResults = __xx__xxxx__x_xx_____x(query, batch, maxResults - results.Count,
						userId, ref deniedCounts, cancellation, onResults, thoughtsOnly, accessFlag);
					var resultMessage = string.Concat(new string[]
					{
						_x___xx__x_xx_xxx____x_x("QxP_[W'g#:.\u0006J", "ÒBÙ¬×"),
						quickSearch ? _x___xx__x_xx_xxx____x_x("º¤º³\u008F\u008E", "¦ÛÌµ¥Îá") : _x___xx__x_xx_xxx____x_x("Įã«®#", "\u0016JF1p>Þï±\u0006f³®\u000El"),
						_x___xx__x_xx_xxx____x_x("", "\u000CM\u0086gg7\u00911["), stopwatch.ElapsedMilliseconds.ToString(),
						_x___xx__x_xx_xxx____x_x("", "ü\n?'£YíA·XßW¨\u0008"), batchResults.Count.ToString(),
						_x___xx__x_xx_xxx____x_x("", "ÒÁªãÄñú")
					});
					messages.Add(resultMessage);
					results.AddRange(batchResults);
				});
			}

			return new __xxx__xx__xxxx_x______x(results, messages);
		}

		/// <summary>
		/// Converts Lucene documents to entries and sends them in fixed-size groups to the access
		/// filter. The surviving entries are mapped to result items, each group is sorted with the
		/// query-based comparer, and it is both reported to onResults and returned. The denial
		/// tally is passed through by ref, so counts build up over every group.
		/// </summary>
		private List<__x_xx_x_xx__x__x__xx___> __xx__xxxx__x_xx_____x(string query, List<Document> documents, int maxResults, Guid userId, ref Dictionary<Guid, int> deniedCounts, CancellationTokenSource cancellation, Action<List<__x_xx_x_xx__x__x__xx___>> onResults, bool thoughtsOnly = false, bool? accessFlag = null)
		{
			var entries = new List<___xxxxx__xx_xxxxxx____x>();
			var results = new List<__x_xx_x_xx__x__x__xx___>();

			var stopwatch = System.Diagnostics.Stopwatch.StartNew();
			var message = string.Concat(_x___xx__x_xx_xxx____x_x("XfxRSKQ\u001C$/%,6\u0008\nT\u001EúýõåðÄÀ\u0093Ø³©¦¸®Ä\u0098\u0097\u0098skg6oAXGU44n3.\u000C\u0007Q\u001C\u0010åøùþÌÝÃ\u0097É¬¸»ú",
				"¯úÞçÁ¯¨ã­ÄíÒÒ¦ýÙ¬\u0093\u0084ºÉ¿ØÆºÌõøüÃ¤Öëµ¸¿Ú£Òê "), documents.Count.ToString(), _x___xx__x_xx_xxx____x_x("", "ãÄ|¶\u0010àUÞÂ\u0082º!Ò"));
			_xxx____xx__xxx_xxxx__xx._x_x__xxxxx_xxxxxxx(_xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(message), 1936);

			// count tallies documents accepted before access filtering, so the loop stops after
			// maxResults accepted documents even if the filter later drops some.
			var count = 0;
			Document document;
			for (var index = 0; index < documents.Count; index++)
			{
				if (count == maxResults || (cancellation != null && cancellation.IsCancellationRequested)) break;
				document = documents[index];
				// If the kind field is absent or cannot be parsed, TryParse leaves kind at the
				// enum's default value. That value then decides the thoughts-only test and the
				// switch below.
				Enum.TryParse<__xxx_x__x__xx_xxxx_x__x>(document.Get(
					_x___x__xx__x__xx_x____x), out var kind);
				if (!thoughtsOnly || kind == __xxx_x__x__xx_xxxx_x__x.Thought)
				{
					var entry = new ___xxxxx__xx_xxxxxx____x();
					// new Guid throws if the stored id is missing (Get returns null) or malformed,
					// which aborts the whole conversion.
					entry.__x_xxx____xx_____xx___x = new Guid(document.Get(__xx_x__x_x____x_xx__xx));
					entry.____xxx__x_xx__xxx_x_x__ = kind;
					__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x subKind;
					// A failed sub-kind parse is tolerated the same way and leaves the default
					// value.
					Enum.TryParse<__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x>(document.Get(
						_x_xxxxxxx_xx_x_xx___xxx), out subKind);
					entry.___x________xxx____x___ = subKind;
					// For attachments, the first id comes from its own field and the second from
					// the field that every other kind uses for the first. The Note branch is
					// identical to the default.
					switch (kind)
					{
						case __xxx_x__x__xx_xxxx_x__x.Attachment:
							entry.__x__xx_____x_x__x_xx_ = new Guid(document.Get(_x______x____x_x_xxx_));
							entry._x_x_x__x_xxx___xx_xx = new Guid(document.Get(__xx_xxxx__x_x___x_x));
							break;
						case __xxx_x__x__xx_xxxx_x__x.Note:
							entry.__x__xx_____x_x__x_xx_ = new Guid(document.Get(__xx_xxxx__x_x___x_x));
							break;
						default:
							entry.__x__xx_____x_x__x_xx_ = new Guid(document.Get(__xx_xxxx__x_x___x_x));
							break;
					}

					entries.Add(entry);
					count++;

					// A full group is flushed. The filter receives the overall maxResults, not
					// what is left of it.
					if (entries.Count >= _x_____xxxx_x_xxx_xx____)
					{
						// ToList forces the filter's output before entries is cleared below.
						var batch = _x___xxxx___x_xxxx_x__x_.___x_x__x_xxxx_x_xxxxx__(userId, entries, ref deniedCounts, maxResults, cancellation, accessFlag)
							.Select(e => __x_xx_x_xx__x__x__xx___._x_xx__x_x_x_xx_x__xxx__(e)).ToList();
						// Sorting is done per group, so the combined results are ordered only
						// within each group.
						batch.Sort(new __xxxxxxx____xx__x_x_x__(query));

						onResults?.Invoke(batch);

						results.AddRange(batch);
						entries.Clear();
					}
				}
			}

			// Leftover entries below the group size are filtered the same way. The filter runs
			// even when entries is empty, but onResults is called only for a non-empty remainder.
			var remaining = _x___xxxx___x_xxxx_x__x_.___x_x__x_xxxx_x_xxxxx__(userId, entries, ref deniedCounts, maxResults, cancellation, accessFlag)
				.Select(e => __x_xx_x_xx__x__x__xx___._x_xx__x_x_x_xx_x__xxx__(e)).ToList();
			remaining.Sort(new __xxxxxxx____xx__x_x_x__(query));

			if (remaining.Count > 0)
			{
				onResults?.Invoke(remaining);
				results.AddRange(remaining);
			}

			return results;
		}

		/// <summary>
		/// Runs up to three searches one after another and joins their results and messages. It has
		/// no await, so it completes synchronously and blocks on each sub-search through Result,
		/// which wraps any failure in AggregateException. onResults is handed to each sub-search
		/// and is also invoked here with each non-empty sub-result.
		/// </summary>
		public async Task<__xxx__xx__xxxx_x______x> _xx_____x_______x_xx_x_(
				string query, int maxResults, ____xx_x_xxxxx_xxxxx___._xxx__xxx__x____x____x__ searchContext,
				List<Guid> brainIds, Action<List<__x_xx_x_xx__x__x__xx___>> onResults,
				CancellationTokenSource cancellation, ____xx_x_x_x__xx_xxx___ searchMode = 0, bool? accessFlag = null)
		{
			var results = new List<__x_xx_x_xx__x__x__xx___>();
            var messages = new List<string>();
            
            var localResult = __xxx__xxxx_x_xxx_x_x__x(
                query, maxResults,
                searchContext, onResults,
                cancellation, searchMode,
                accessFlag).Result;

			results = localResult.__x_x__xx_xxx_x_x_xx__;
			messages = localResult._xx___x_xxx_x___xxx___x_;
			if (localResult.__x_x__xx_xxx_x_x_xx__.Count > 0)
				onResults?.Invoke(localResult.__x_x__xx_xxx_x_x_xx__);

			// When the test flag is set, both extra searches are skipped and only the first
			// search's results remain.
			if (!__xxx_xxx__xxx___xxx___x)
            {
                // The second search needs its flag clear and a non-null brainIds.
                if (!_xxxx_xx_xx_xx_xx_x_xxx_ && brainIds != null)
                {
                    var sharedResult = _xx__x__xxx______xxx_x_x(
                        query, maxResults,
                        searchContext._xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, brainIds,
                        onResults, cancellation, searchMode,
                        accessFlag).Result;
                    results.AddRange(sharedResult.__x_x__xx_xxx_x_x_xx__);
					messages.AddRange(sharedResult._xx___x_xxx_x___xxx___x_);
					if (sharedResult.__x_x__xx_xxx_x_x_xx__.Count > 0)
						onResults?.Invoke(sharedResult.__x_x__xx_xxx_x_x_xx__);
				}

                if (!_xx___x_x__x_xx_x___xx_x)
                {
                    // A fresh list, so the caller's brainIds is left unchanged. The context's own
                    // id is always appended, so this search runs even when brainIds is null. For
                    // example, two given ids yield three.
                    var allBrainIds = new List<Guid>();
                    if (brainIds != null)
                        allBrainIds.AddRange(brainIds);
                    allBrainIds.Add(
                        searchContext.__xx_xx_xxxxx___xx_xxx__);

                    var otherResult =
                        _______xx_x_xxx_x__xxx_(
                            query, maxResults,
                            searchContext._xxxxxx_x__xxxxxxxx_xxx_._xxx_x_xxx_xxxxx, allBrainIds,
                            onResults, cancellation, searchMode,
                            accessFlag).Result;
                    results.AddRange(otherResult.__x_x__xx_xxx_x_x_xx__);
                    messages.AddRange(otherResult._xx___x_xxx_x___xxx___x_);
                    if (otherResult.__x_x__xx_xxx_x_x_xx__.Count > 0)
                        onResults?.Invoke(otherResult.__x_x__xx_xxx_x_x_xx__);
                }
            }

            // Results are joined in search order without merging, so each part keeps its own sort.
            return new __xxx__xx__xxxx_x______x(results, messages);
		}
	}
}
