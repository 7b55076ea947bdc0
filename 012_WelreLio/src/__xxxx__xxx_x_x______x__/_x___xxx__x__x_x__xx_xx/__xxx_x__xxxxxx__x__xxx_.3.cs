/*
 * Runs a paged text search over a brain's Lucene index and turns the matched documents into typed
 * search results. The search method asks `_xxxx____x_xx_xx____` for pages of documents, and its
 * callback hands each page to ToSearchResults, which resolves every document through the brain,
 * drops forgotten items when asked to, and streams the results to onResults in batches. The shared
 * `results` list and the eight by-ref ScoreDoc values carry state from one page request to the
 * next. Both id-filtered entry points return an empty result early on their guard conditions and
 * otherwise pass their id list to `____x_x___xxx_xxx_xxx_x` in different argument slots.
 */
using Lucene.Net.Documents;
using Lucene.Net.Search;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xx__x_x_x_x__x___x__xxx;
using WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x;
using WelreLio._xxxxx_xx____x__xx_x_x_;
using WelreLio._xxxxx_xx____x__xx_x_x_.___x__xxxxxxx___xxx_x___;
namespace WelreLio.__xxxx__xxx_x_x______x__._x___xxx__x__x_x__xx_xx
{
    public partial class __xxx_x__xxxxxx__x__xxx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Has no await, so the whole paged search runs on the caller's thread before the returned
        /// task completes. Results reach the caller twice: in batches through onResults while the
        /// search runs, and all together in the returned object along with the log lines.
        /// </summary>
        public async Task<_xx__xx_x_xxx__x_xxxx_> _______xxx_x__x_______x_(string query
            , int maxResults, _xxxx__xx_xx___x__x_xxx brain
            , Action<List<_xx__x____x___x___x_xx>> onResults
            , CancellationTokenSource cancellation
            , _xx___x__xxx__xx_xxx__x_ searchMode = default
            , bool? hideForgotten = null)
        {
            ___xx___xxx__x_xxxx___xx?.__x_x___x_xxx_x__xxxx___();

            List<_xx__x____x___x___x_xx> results = new List<_xx__x____x___x___x_xx>();

            // logs
            List<string> logs = new List<string>();
            {
                // Each page asks for half again as many documents as needed, so items that get
                // filtered out can still leave enough. For example, maxResults 20 gives 30, and 7
                // gives 7 + 3 = 10 because of integer division.
                int pageSize = maxResults + maxResults / 2;
                bool thoughtsOnly = searchMode == _xx___x__xxx__xx_xxx__x_.Thoughts || searchMode == _xx___x__xxx__xx_xxx__x_.ThoughtsWithNotes;
                Stopwatch totalStopwatch = Stopwatch.StartNew();

                // The query log line is also passed to `__xx____xx_x_xxx____xxx_`, while the line
                // built below is only kept in the returned logs.
                string queryLog = __xx_x__x_x_____xx_xxx_("", "") + query + __xx_x__x_x_____xx_xxx_("µ°", "\u000C¿« U«");
                __xx____xx_x_xxx____xxx_._x__x_xx__x__xx_xx_xx___(____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(queryLog));
                logs.Add(queryLog);
                logs.Add(__xx_x__x_x_____xx_xxx_("", "") + query + __xx_x__x_x_____xx_xxx_("}\\", "ÓîÑÊ\u0017\u008B"));

                // Passed by ref to every page request, so whatever one call stores in them is what
                // the next call starts from.
                ScoreDoc lastDoc1 = null, lastDoc2 = null, lastDoc3 = null, lastDoc4 = null, lastDoc5 = null, lastDoc6 = null, lastDoc7 = null, lastDoc8 = null;
                List<Document> documents = _xxxx____x_xx_xx____(query, pageSize, brain.__xxxxx_x___xx_x____x___, null, null, ref lastDoc1, ref lastDoc2, ref lastDoc3, ref lastDoc4, ref lastDoc5, ref lastDoc6, ref lastDoc7, ref lastDoc8, logs, searchMode, false, cancellation, (foundDocuments) =>
                {
                    // The page is replaced by what `_xx_x_xxxxxx______xxxxx` returns when given
                    // the results gathered so far, and only that list is converted.
                    foundDocuments = _xx_x_xxxxxx______xxxxx(results, foundDocuments);
                    logs.Add(__xx_x__x_x_____xx_xxx_("", "ög{OáÑÒ") + totalStopwatch.ElapsedMilliseconds + __xx_x__x_x_____xx_xxx_(" j}5kJ^Y\u0018", "") + foundDocuments.Count + __xx_x__x_x_____xx_xxx_("", ""));
                    // The limit is the room still left. With maxResults 20 and 12 results already
                    // gathered, at most 8 items are converted from this page.
                    List<_xx__x____x___x___x_xx> converted = ToSearchResults(brain, foundDocuments, maxResults - results.Count, cancellation, thoughtsOnly, onResults, hideForgotten);
                    logs.Add(__xx_x__x_x_____xx_xxx_("\u0015<\u0014\u0013\u0007\u001B\u001B£éäêíÃÃÀ\u009B\u00A0»±¾°Å\u009F\u0096\u009Bpjx7l@_FV5;o52\t\u001B\u001E\u001CôâêµõÍ\u008A", "n^ÁÃ]m\u0097¤Ç") + totalStopwatch.ElapsedMilliseconds + __xx_x__x_x_____xx_xxx_("", "") + converted.Count + __xx_x__x_x_____xx_xxx_("\u0086ßÑÈ·¥¤¤ð", ""));
                    results.AddRange(converted);
                });

                // An empty first page ends the search at once, and only the log lines are
                // returned.
                if (documents.Count == 0)
                    return new _xx__xx_x_xxx__x_xxxx_(results, logs);

                Stopwatch stopwatch = Stopwatch.StartNew();
                // A page shorter than pageSize means no further pages are requested. `results`
                // only grows inside the callback. With pageSize 30, a full first page that yields
                // 12 results leads to another request, and a second page of 17 documents ends the
                // loop. If maxResults is 0, the loop never starts.
                while (documents.Count >= pageSize && results.Count < maxResults
                    // do not continue search after 10 sec (bigger data)
                    && stopwatch.ElapsedMilliseconds < 10000)
                {
                    // A null token source is allowed and simply means the search cannot be
                    // cancelled.
                    if (cancellation is not null && cancellation.IsCancellationRequested)
                        break;

                    documents = _xxxx____x_xx_xx____(query, pageSize, brain.__xxxxx_x___xx_x____x___, null, null, ref lastDoc1, ref lastDoc2, ref lastDoc3, ref lastDoc4, ref lastDoc5, ref lastDoc6, ref lastDoc7, ref lastDoc8, logs, searchMode, false, cancellation, (foundDocuments) =>
                    {
                        foundDocuments = _xx_x_xxxxxx______xxxxx(results, foundDocuments);
                        logs.Add(__xx_x__x_x_____xx_xxx_("", "") + totalStopwatch.ElapsedMilliseconds + __xx_x__x_x_____xx_xxx_("", "þ\"I\u0081b7Ù\u001Fê`Áaiy") + foundDocuments.Count + __xx_x__x_x_____xx_xxx_("Õ\u008EaxguTT\0", "Ý¥=5Jú\u0098ä§\u0019ª"));
                        List<_xx__x____x___x___x_xx> converted = ToSearchResults(brain, foundDocuments, maxResults - results.Count, cancellation, thoughtsOnly, onResults, hideForgotten);
                        logs.Add(__xx_x__x_x_____xx_xxx_("", "") + totalStopwatch.ElapsedMilliseconds + __xx_x__x_x_____xx_xxx_("", "") + converted.Count + __xx_x__x_x_____xx_xxx_("", "\u0012\u009Aú+\\´m--f\u00AD²Ð"));
                        results.AddRange(converted);
                    });
                }

                return new _xx__xx_x_xxx__x_xxxx_(results, logs);
            }
        }
        /// <summary>
        /// Converts documents in index order and stops once `limit` items have been added or
        /// cancellation is requested. The added items are returned, and they are also pushed to
        /// onResults in batches.
        /// </summary>
        List<_xx__x____x___x___x_xx> ToSearchResults(_xxxx__xx_xx___x__x_xxx brain, List<Document> documents, int limit, CancellationTokenSource cancellation, bool thoughtsOnly, Action<List<_xx__x____x___x___x_xx>> onResults, bool? hideForgottenOverride = null)
        {
            List<_xx__x____x___x___x_xx> allResults = new List<_xx__x____x___x___x_xx>();
            List<_xx__x____x___x___x_xx> batch = new List<_xx__x____x___x___x_xx>();
            // Forgotten items are hidden only when the effective flag is false. The override wins
            // over the brain's setting. For example, a null override with a brain flag of true
            // leaves forgotten items visible, and an override of false hides them.
            bool hideForgotten = (hideForgottenOverride ?? brain.___x__xxx___xx____x_xxxx) == false;
            int added = 0;
            for (int i = 0; i < documents.Count; i++)
            {
                // Only items that are actually added count toward the limit, so documents that are
                // skipped do not use up room.
                if (added == limit || (cancellation is not null && cancellation.IsCancellationRequested))
                    break;
                Document document = documents[i];
                // If parsing fails, `type` holds the enum's default value and is matched by the
                // switch like any other value.
                Enum.TryParse(document.Get(__x__xx_xx_x____x___xx_x), out _xx_x____xxxx__x__x_x type);
                switch (type)
                {
                    case _xx_x____xxxx__x__x_x.Thought:
                        _x_xx__x__x____x_x_x_x thought = brain._xxx__xxxx_xxxx_x_x_x__(new Guid(document.Get(___xx____x_x_x__xxxxxxx))).Thought;
                        // A thought that cannot be resolved is dropped without an error.
                        if (thought is not null && (!hideForgotten || thought.ForgottenDateTime is null))
                        {
                            batch.Add(_xx__x____x___x___x_xx._____x__xxx____x___xx__(thought));
                            added++;
                        }
                        break;
                    case _xx_x____xxxx__x__x_x.Link:
                        // `continue` inside the switch moves straight on to the next document and
                        // skips the batch flush check below. `break` leaves the switch and reaches
                        // that check.
                        if (thoughtsOnly) continue;
                        _xxxxxx____x_x__x__xxxxx link = brain.__x__x____xxx_xx_x_x_xxx(new Guid(document.Get(___xx____x_x_x__xxxxxxx)), true).Link;
                        if (link is null) continue;
                        // When hiding is on, a link is dropped if either of its end thoughts is
                        // forgotten. An end thought that cannot be resolved does not drop the
                        // link.
                        if (hideForgotten)
                        {
                            _x_xx__x__x____x_x_x_x linkedThought = brain._xxx__xxxx_xxxx_x_x_x__(link.ThoughtIdA).Thought;
                            if (linkedThought is not null && linkedThought.ForgottenDateTime is not null)
                            {
                                continue;
                            }
                            linkedThought = brain._xxx__xxxx_xxxx_x_x_x__(link.ThoughtIdB).Thought;
                            if (linkedThought is not null && linkedThought.ForgottenDateTime is not null)
                            {
                                continue;
                            }
                        }
                        batch.Add(_xx__x____x___x___x_xx._____x__xxx____x___xx__(link));
                        added++;
                        break;
                    case _xx_x____xxxx__x__x_x.Attachment:
                        if (thoughtsOnly) continue;
                        _xx_x___x_______xxx__ attachment = brain.
                            _xx_xx_____x_xx_xx__x__x(
                            new Guid(document.Get(___xx____x_x_x__xxxxxxx)));
                        if (attachment is null) continue;
                        // Only attachments whose source is a thought are checked for a forgotten
                        // source. Other source types are always kept.
                        if (hideForgotten && attachment.SourceType == _xx_x___x_______xxx__._x_x__x_xxxx___x_x__x__x.Thought)
                        {
                            _x_xx__x__x____x_x_x_x sourceThought = brain._xxx__xxxx_xxxx_x_x_x__(attachment.SourceId).Thought;
                            if (sourceThought is not null && sourceThought.ForgottenDateTime is not null) continue;
                        }
                        // The `_x_______xx_____xx_x__x_` flag picks which factory builds the
                        // result. Only the second factory is given the attachment's name. Both
                        // factories need the Id taken through the cast.
                        batch.Add(attachment._x_______xx_____xx_x__x_ ? _xx__x____x___x___x_xx._xxxxx_xxxxxx______xxxx_(attachment.SourceId, ((_x_xx_x____x__x_x______)attachment).Id, attachment.SourceType) : _xx__x____x___x___x_xx.____x__xx__x__x_x_x__x_(attachment.SourceId, attachment.Name, ((_x_xx_x____x__x_x______)attachment).Id, attachment.SourceType));
                        added++;
                        break;
                    case _xx_x____xxxx__x__x_x.CalendarEvent:
                        if (thoughtsOnly) continue;
                        _x_x_x_xxxxx__x_xxx___x_ calendarEvent = brain._x__x_____xx_xxxx_x__xx_(new Guid(document.Get(___xx____x_x_x__xxxxxxx))).CalendarEvent;
                        if (calendarEvent is null) continue;
                        if (hideForgotten && calendarEvent.SourceType == _x_x_x_xxxxx__x_xxx___x_.__x_x__x_xxx___x___x.Thought)
                        {
                            // A calendar event whose source thought id is null skips the forgotten
                            // check and is kept.
                            if (calendarEvent.SourceId is not null)
                            {
                                _x_xx__x__x____x_x_x_x sourceThought = brain._xxx__xxxx_xxxx_x_x_x__(
                                    calendarEvent.SourceId.Value).Thought;
                                if (sourceThought is not null && sourceThought.ForgottenDateTime is not null)
                                    continue;
                            }
                        }
                        batch.Add(_xx__x____x___x___x_xx._____x__xxx____x___xx__(calendarEvent));
                        added++;
                        break;
                    // In thoughts-only mode an unmatched type is skipped. Otherwise it throws and
                    // stops the whole conversion.
                    default:
                        if (thoughtsOnly) continue;
                        throw new Exception(__xx_x__x_x_____xx_xxx_("", ""));
                }

                // onResults is given the same list object that is cleared right after, so a
                // handler only sees its contents during the call and must copy them to keep them.
                if (batch.Count >= __xx______xxx_xxxxx__xx_)
                {
                    onResults?.Invoke(batch);
                    allResults.AddRange(batch);
                    batch.Clear();
                }
            }
            // Flushes the last partial batch, which may be smaller than
            // `__xx______xxx_xxxxx__xx_`.
            if (batch.Count > 0)
            {
                onResults?.Invoke(batch);
                allResults.AddRange(batch);
            }

            return allResults;
        }
        public async Task<_xx__xx_x_xxx__x_xxxx_> _xxx_xxxxx_x_xxxxxx___x(string query, int maxResults, Guid brainId, List<Guid> ids, Action<List<_xx__x____x___x___x_xx>> onResults, CancellationTokenSource cancellation, _xx___x__xxx__xx_xxx__x_ searchMode = default, bool? hideForgotten = null)
        {
            ___xx___xxx__x_xxxx___xx?.__x_x___x_xxx_x__xxxx___();

            // Returns empty results and empty logs when `____xxxxx_xxx_xxxxxx__x` is set or no ids
            // are given, so `____x_x___xxx_xxx_xxx_x` never receives a null or empty list from
            // here.
            if (____xxxxx_xxx_xxxxxx__x || ids is null || ids.Count == 0)
                return new _xx__xx_x_xxx__x_xxxx_(new List<_xx__x____x___x___x_xx>(), new List<string>());

            // Passes the ids as the fifth argument, with null in the fourth and false for the
            // flag. The sibling method below swaps both of these.
            return ____x_x___xxx_xxx_xxx_x(query, maxResults, brainId, null, ids, false, onResults, cancellation, searchMode, hideForgotten);
        }
        public async Task<_xx__xx_x_xxx__x_xxxx_> _x_x__xxxx__xxxxx___xxx_(string query, int maxResults, Guid brainId, List<Guid> ids, Action<List<_xx__x____x___x___x_xx>> onResults, CancellationTokenSource cancellation, _xx___x__xxx__xx_xxx__x_ searchMode = default, bool? hideForgotten = null)
        {
            ___xx___xxx__x_xxxx___xx?.__x_x___x_xxx_x__xxxx___();

            // Unlike the method above, this one does not check `ids`, so a null or empty list is
            // passed on unchanged.
            if (___xx___xxx___xxxxx_x_x)
                return new _xx__xx_x_xxx__x_xxxx_(new List<_xx__x____x___x___x_xx>(), new List<string>());

            return ____x_x___xxx_xxx_xxx_x(query, maxResults, brainId, ids, null, true, onResults, cancellation, searchMode, hideForgotten);
        }
    }
}
