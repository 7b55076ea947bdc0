/*
 * Runs a paged full-text search over Lucene documents and turns the hits into result items,
 * checked against the live entities in a context. The two public entry points differ only in
 * scope. One searches inside a set of included ids, and the other searches everything except a set
 * of excluded ids. Both hand off to one shared loop, which fetches a page of documents and filters
 * and converts it in a callback that appends to a shared result list and a message log. Per-id
 * counts are passed by reference into the conversion step, and ids that reach a threshold are
 * pushed out of the id lists before the next page is fetched.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using Lucene.Net.Search;

namespace WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx
{
	public partial class ___xxx_x___xxxxx_x_x_x__ : ISearcher, IDisposable
	{
		/// <summary>
		/// Walks the documents in order, resolves each one through the context and adds it only if
		/// the entity still exists and passes the forgotten filter. Items are collected in one
		/// reused batch list. Every time it reaches the size field, the batch goes to the callback,
		/// is copied into the results and is then cleared. A callback must therefore copy what it
		/// needs rather than keep the list.
		/// </summary>
		private List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx> _xxx_xx__xx_xx__xx___x_x(WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx context, List<Lucene.Net.Documents.Document> documents, Int32 maxResults, CancellationTokenSource cancellation, Boolean thoughtsOnly, Action<List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>> batchCallback, Boolean? includeForgotten = null)
		{
			List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx> results = new List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>();
			List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx> batch = new List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>();

			// A non-null argument wins: true gives inverted false, so forgotten items are kept,
			// and false excludes them. When the argument is null, the lifted negation stays null
			// and the context flag decides.
			bool? inverted = !includeForgotten;
			bool excludeForgotten = inverted != null ? inverted.Value : !context.___xx_xxx____xx___xxx_x_;

			// Counts only items actually added, so skipped or missing entities do not use up the
			// maxResults budget. With maxResults 0 the loop stops before the first document, and
			// with a negative value the equality check never matches, so every document is
			// scanned.
			Int32 found = 0;
			for (int i = 0; i < documents.Count; i++)
			{
				if (found == maxResults || cancellation != null && cancellation.IsCancellationRequested)
				{
					break;
				}

				Document document = documents[i];

				WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_ entityType;
				// The return value is ignored. If parsing fails, entityType keeps the enum's zero
				// value and the switch handles it as whichever case has that value, or as the
				// default.
				Enum.TryParse(document.Get(____xxx_x_x___xx____xxx_), out entityType);

				switch (entityType)
				{
					case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.____x_xxx______x_x_x__:
					{
						var thought = context.__x_x____xxx___xxx_x_xxx(new Guid(document.Get(___x_x__xxxxxx__xx_x_x))).Thought;
						// When excluding, a thought with any ForgottenDateTime set is dropped;
						// otherwise forgotten thoughts are kept.
						if (thought != null && (excludeForgotten == false || thought.ForgottenDateTime == null))
						{
							batch.Add(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx.__x_xx_x_xx_x______xx_x(thought));
							found++;
						}
						break;
					}
					case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.____xx_x_x__xxx_xxx_xx_x:
					{
						if (thoughtsOnly == false)
						{
							var link = context._x_x_x__xx__xx___xxx__x_(new Guid(document.Get(___x_x__xxxxxx__xx_x_x)), true).Link;
							if (link != null)
							{
								// A link is dropped if either endpoint thought is forgotten. An
								// endpoint that no longer resolves does not block the link. Each
								// break here leaves only the switch, so the batch check below
								// still runs for this document.
								if (excludeForgotten == true)
								{
									var thoughtA = context.__x_x____xxx___xxx_x_xxx(link.ThoughtIdA).Thought;
									if (thoughtA != null && thoughtA.ForgottenDateTime != null)
									{
										break;
									}

									var thoughtB = context.__x_x____xxx___xxx_x_xxx(link.ThoughtIdB).Thought;
									if (thoughtB != null && thoughtB.ForgottenDateTime != null)
									{
										break;
									}
								}

								batch.Add(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx.__x_xx_x_xx_x______xx_x(link));
								found++;
							}
						}

						break;
					}
					case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.____x_xx_x_x_x__x__xxx:
					{
						if (thoughtsOnly == false)
						{
							var attachment = context.____x__x_x__x_xx_xx____x(new Guid(document.Get(___x_x__xxxxxx__xx_x_x)));
							if (attachment != null)
							{
								if (excludeForgotten == true)
								{
									// Only attachments whose SourceType is value 2 have their
									// source looked up and checked for forgotten status. Other
									// source types are added without that check.
									if (attachment.SourceType == (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x)2)
									{
										var sourceThought = context.__x_x____xxx___xxx_x_xxx(attachment.SourceId).Thought;
										if (sourceThought != null && sourceThought.ForgottenDateTime != null)
										{
											break;
										}
									}
								}

								// The attachment flag chooses between two factory methods, and
								// only the second one receives the attachment Name.
								batch.Add(attachment._x_x_______xx__x_____ ? WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx.________xx__x_xxx___x(attachment.SourceId, ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)attachment).Id, attachment.SourceType) : WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx.___xxx_x_xxxx_____xxx_x_(attachment.SourceId, attachment.Name, ((WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.___x___xxx__xx___x__xx_)attachment).Id, attachment.SourceType));
								found++;
							}
						}

						break;
					}
					case WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_x____x_xxxx__xx___x_.______x__xx__xxxx___x__x:
					{
						if (thoughtsOnly == false)
						{
							var calendarEvent = context.__x__xx_x__x_________xx_(new Guid(document.Get(___x_x__xxxxxx__xx_x_x))).CalendarEvent;
							if (calendarEvent != null)
							{
								if (excludeForgotten == true)
								{
									if (calendarEvent.SourceType == (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__xx_x_x___x____x__x__x_.___x__x_x___x_x_xx_x__xx)2)
									{
										// An event with a null SourceId skips the forgotten check
										// and is added.
										if (calendarEvent.SourceId != null)
										{
											var sourceThought = context.__x_x____xxx___xxx_x_xxx(calendarEvent.SourceId.Value).Thought;
											if (sourceThought != null && sourceThought.ForgottenDateTime != null)
											{
												break;
											}
										}
									}
								}

								batch.Add(WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx.__x_xx_x_xx_x______xx_x(calendarEvent));
								found++;
							}
						}

						break;
					}
					default:
						// With thoughtsOnly set, unknown entity types are ignored. Otherwise any
						// unrecognised type aborts the whole conversion with an exception.
						if (thoughtsOnly == true)
						{
							break;
						}

						throw new Exception(___xxx_x___xxx_xx_____x(            "", "§°·Ê\0ã\u009A>4Ä\u0017¯xÑèÌ+€ÁÍ"));
				}

				if (batch.Count >= ____xx___x__x_xx_x___xx)
				{
					if (batchCallback != null)
					{
						batchCallback(batch);
					}

					results.AddRange(batch);

					batch.Clear();
				}
			}

			// Flushes the final partial batch so that items below the threshold still reach the
			// callback and the results.
			if (batch.Count > 0)
			{
				if (batchCallback != null)
				{
					batchCallback(batch);
				}

				results.AddRange(batch);
			}

			return results;
		}

		public async Task<______x_xxxx__x_x__xx__x> ___x__x__xx_x_xxxx_x_x__(String query, Int32 maxResults, Guid centralThoughtId, List<Guid> includedIds, Action<List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>> callback, CancellationTokenSource cancellation, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x mode = default, Boolean? includeForgotten = null)
		{
			// An unset flag or an empty or null include list gives an empty result without
			// searching. Otherwise the search is scoped to includedIds, with no exclusions and
			// isGlobal false.
			if (_xx__x_xx__x___xx___xxx_ || includedIds == null || includedIds.Count == 0)
			{
				return new ______x_xxxx__x_x__xx__x(new List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>(), new List<String>());
			}

			return __x_x_x_x__x_x___xxx_xx(query, maxResults, centralThoughtId, null, includedIds, false, callback, cancellation, mode, includeForgotten);
		}

		public async Task<______x_xxxx__x_x__xx__x> __xx___xx_x__xxxxx_x__xx(String query, Int32 maxResults, Guid centralThoughtId, List<Guid> excludedIds, Action<List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>> callback, CancellationTokenSource cancellation, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x mode = default, Boolean? includeForgotten = null)
		{
			// Searches globally, with excludedIds removed and no include list.
			if (___xxx_____x__xx___xxx_x)
			{
				return new ______x_xxxx__x_x__xx__x(new List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>(), new List<String>());
			}

			return __x_x_x_x__x_x___xxx_xx(query, maxResults, centralThoughtId, excludedIds, null, true, callback, cancellation, mode, includeForgotten);
		}

		/// <summary>
		/// Repeats fetch-and-convert rounds until pages stop coming back full, maxResults is
		/// reached, cancellation is requested or ten seconds of paging pass. Every round appends to
		/// the same results and messages lists, and both are returned even when the search ends
		/// early.
		/// </summary>
		private ______x_xxxx__x_x__xx__x __x_x_x_x__x_x___xxx_xx(String query, Int32 maxResults, Guid centralThoughtId, List<Guid> excludedIds, List<Guid> includedIds, Boolean isGlobal, Action<List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>> callback, CancellationTokenSource cancellation, WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x mode = default, Boolean? includeForgotten = null)
		{
			List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx> results = new List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx>();
			List<String> messages = new List<String>();

			// Each page asks for half as many documents again as the limit, so that ones later
			// filtered out can be made up within the page. With maxResults 10 the page size is 15,
			// and with 7 it is 7 + 3 = 10 because of integer division.
			Int32 pageSize = maxResults + maxResults / 2;

			if (__xx_x_xx__x_xxxx__xxxx == true)
			{
				return new ______x_xxxx__x_x__xx__x(results, messages);
			}

			Boolean restrictedMode = mode == (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x)1 || mode == (WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_.__x_____xxx_xxxxxx__x)2;

			// Measures time from the start of the search for the elapsed values written into each
			// progress message.
			Stopwatch stopwatch = Stopwatch.StartNew();

			String header = ___xxx_x___xxx_xx_____x(            "", "ÍøÑ¼c") + (isGlobal == true ? ___xxx_x___xxx_xx_____x("¥\u0089fg{z", "\u00851Í¡¡ì³°") : ___xxx_x___xxx_xx_____x("UU@JD", "AÖä\u001DA\u009EM,")) + ___xxx_x___xxx_xx_____x("Íoc¯Ôp", "åVUÀ¸H") + query + ___xxx_x___xxx_xx_____x("*!", "R\u0005jF÷\r");

			___x___x_xx_xxx___xx._x__x_xx_x_xxx__x_xx_xxx(WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(header), 1655);

			messages.Add(header);

			messages.Add(___xxx_x___xxx_xx_____x("é", "¶ß¨Ë") + (isGlobal == true ? ___xxx_x___xxx_xx_____x("²×\rïóÚßêôæ", "€}ißû\u0015\r\u0011") : ___xxx_x___xxx_xx_____x("ÉùüþÐ", "\u0091Sv+\u0010sv")) + ___xxx_x___xxx_xx_____x("-viC@^D\u001E6)2(\u0002\0O\u0012\u0018ðêûõÓ\u0087ÈÚÎãè", "ìïjÅ\u007F|J0") + query + ___xxx_x___xxx_xx_____x("ÆÑ", ">ÑA\u0093ÄªöÂòT\u0011"));

			// These six cursors are passed by ref so that the fetch method can update them, and
			// later calls continue from what it stored.
			ScoreDoc lastDoc1 = null;
			ScoreDoc lastDoc2 = null;
			ScoreDoc lastDoc3 = null;
			ScoreDoc lastDoc4 = null;
			ScoreDoc lastDoc5 = null;
			ScoreDoc lastDoc6 = null;

			Dictionary<Guid, Int32> hitCounts = new Dictionary<Guid, Int32>();

			List<Document> documents = __x___x__xxx_xxxxxxx___(query, pageSize, default(Guid?), excludedIds, includedIds, ref lastDoc1, ref lastDoc2, ref lastDoc3, ref lastDoc4, ref lastDoc5, ref lastDoc6, messages, mode, isGlobal, cancellation, (List<Document> docs) =>
			{
				// Documents already represented in results are filtered out first. The conversion
				// then gets only the remaining budget, maxResults - results.Count, so rounds
				// together never go past the limit.
				docs = _xx_x_x_xx_xxx__xx____x(results, docs);

				String fetchedMessage = (isGlobal == true ? ___xxx_x___xxx_xx_____x("EI!&8;", "¼s(1é\u0091?") : ___xxx_x___xxx_xx_____x("êøûÿÓ", "Õõ¢êé§|")) + ___xxx_x___xxx_xx_____x("A\n\u001D\u0017\u0014êø²êÅÆÜÖÔã¬¾\u00AD±\u0082Í\u0090\u0094`y1qq\u0006", "8ÆéxY&Î\"úÚ") + $"{stopwatch.ElapsedMilliseconds}" + ___xxx_x___xxx_xx_____x("\\îù±ïöÒÅ\u0094", "«§£¦") + $"{docs.Count}" + ___xxx_x___xxx_xx_____x(",a\u007FR]CBNj", "õ\u0090ÃÁ\u001DÉDg");

				messages.Add(fetchedMessage);

				List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx> found = _xxxxx_xxx_xx____x__xx__(query, docs, maxResults - results.Count, centralThoughtId, ref hitCounts, cancellation, callback, restrictedMode, includeForgotten);

				String foundMessage = ___xxx_x___xxx_xx_____x("©\u0090\u0088pb|~\0", "\u008E'\u00072?#ó\u000CÜ") + (isGlobal == true ? ___xxx_x___xxx_xx_____x("\u000FóïøòÁ", "|²¼ä¾") : ___xxx_x___xxx_xx_____x(";/\n\u000C\u0002", "Ê\u00AD\u0095F")) + ___xxx_x___xxx_xx_____x("ªóêþÏÃÇ\u009B±¬±¥½\u008DÌ\u0081\u009Fq||cm\u0005O\\W1$*\"8\0K\u001B\u0017\u00A0", "^_\tÃ(på#þ") + $"{stopwatch.ElapsedMilliseconds}" + ___xxx_x___xxx_xx_____x("1ul\u0006Z]O*i", "P\u0015\u0089\"ùP") + $"{found.Count}" + ___xxx_x___xxx_xx_____x("X\rãþá÷ÖÚ\u009E", "");

				messages.Add(foundMessage);

				results.AddRange(found);
			});

			if (documents.Count == 0)
			{
				return new ______x_xxxx__x_x__xx__x(results, messages);
			}

			Stopwatch loopStopwatch = Stopwatch.StartNew();

			// A page shorter than pageSize is taken to mean no more hits remain. The time limit
			// here covers only the follow-up rounds, not the first fetch.
			while (documents.Count >= pageSize && (results.Count < maxResults && loopStopwatch.ElapsedMilliseconds < 10000))
			{
				if (cancellation != null && cancellation.IsCancellationRequested)
				{
					break;
				}

				// Ids whose accumulated count has reached the shared threshold are treated as
				// saturated for the next fetch.
				List<Guid> saturatedIds = hitCounts.Keys.Where
				(
					id =>
					{
						return hitCounts[id] >= WelreLio._x__xx_xxx___x_xxxxx__xx.___x_x_____xxxxxx_xx___._xxxxx___x_xx____xx__;
					}
				).ToList();

				// Only one of the two lists is non-null, depending on the entry point, so the
				// null-conditional calls either add saturated ids to the exclusions or remove them
				// from the inclusions. Both change the caller's list in place.
				excludedIds?.AddRange(saturatedIds);

				includedIds?.RemoveAll
				(
					id =>
					{
						return saturatedIds.Contains(id);
					}
				);

				// Same callback as the first round, so each later page is filtered, counted and
				// appended the same way.
				documents = __x___x__xxx_xxxxxxx___(query, pageSize, default(Guid?), excludedIds, includedIds, ref lastDoc1, ref lastDoc2, ref lastDoc3, ref lastDoc4, ref lastDoc5, ref lastDoc6, messages, mode, isGlobal, cancellation, (List<Document> docs) =>
				{
					docs = _xx_x_x_xx_xxx__xx____x(results, docs);

					String fetchedMessage = (isGlobal == true ? ___xxx_x___xxx_xx_____x("¹Ù½ÃÁÅ", "üÚÞ«") : ___xxx_x___xxx_xx_____x("\u0096u`jd", "%Øz\u0081?¨À§\u0097")) + ___xxx_x___xxx_xx_____x("Ò®ÀÒ¤¶¿°¼¹Â«", "¾ÞþÒÄÇ½ø") + $"{stopwatch.ElapsedMilliseconds}" + ___xxx_x___xxx_xx_____x("\u0095Ñ°ê¦±«\u008EÍ", "ö¢SÈx\\4\u0082") + $"{docs.Count}" + ___xxx_x___xxx_xx_____x("", "1ZÛ^-\u009C\u0010¬");

					messages.Add(fetchedMessage);

					List<WelreLio._x__xx_xxx___x_xxxxx__xx.__xx__x_xxx_xx_xxx_xxxx> found = _xxxxx_xxx_xx____x__xx__(query, docs, maxResults - results.Count, centralThoughtId, ref hitCounts, cancellation, callback, restrictedMode, includeForgotten);

					String foundMessage = ___xxx_x___xxx_xx_____x("»a\u007FfpN@\u000EXS1/q", "\u0080#®ª") + (isGlobal == true ? ___xxx_x___xxx_xx_____x("blBKGV", "\u0080%\u0010\\ØsY") : ___xxx_x___xxx_xx_____x("{oJLB", "LcôoÐB\u009Cí")) + ___xxx_x___xxx_xx_____x("<'8%'2+\n)¿­¸¦¤§", "×¨ÈÚ¼Ñµ¿") + $"{stopwatch.ElapsedMilliseconds}" + ___xxx_x___xxx_xx_____x("¢÷ó§´³¯°©âÙÚ", "Â×¸Ã°Á×¼°¨¯¬°Ô¨ÆÃ¾¬¹»±´Íßÿ§¦Òç") + $"{found.Count}" + ___xxx_x___xxx_xx_____x("Ú¾§ä°ù·¸¬³µµ£ôôÍä«ÄÙÛÛÃê¸Î±ÈÃ¬´°éí¬¯¶°®¤¶", "ÎôÏÇü×ÇÊÊÎÏÌÇ");

					messages.Add(foundMessage);

					results.AddRange(found);
				});
			}

			return new ______x_xxxx__x_x__xx__x(results, messages);
		}
	}
}
