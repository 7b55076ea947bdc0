/*
 * Runs a paged full-text search over the Lucene index and turns the hits into result items for one
 * user. SearchAllAsync and SearchByIdsAsync check a state flag and then call SearchCore.
 * SearchCore calls PerformSearch again and again, passing a set of ScoreDoc cursors by ref so that
 * each call can continue from the previous one. Each batch goes through a callback that drops
 * documents already collected, converts the rest with CollectResults and appends them to the
 * shared foundEntities list, while text entries build up in foundIndexIds. CollectSearchItems maps
 * stored documents to ResultItems by entity kind, hides items tied to forgotten thoughts, and
 * reports them to the caller in chunks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using Lucene.Net.Search;
using WelreLio.Data;
using WelreLio.Data.Entities;
using WelreLio.Runtime;
using WelreLio.Sys.Logging;

namespace WelreLio.Retention
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        #region Methods

        #region Private

        //---------------------------------------------------

        private SearchResult SearchCore(
            string term,
            int maxResultsToReturn,
            Guid userId,
            List<Guid> excludeThoughts,
            List<Guid> includeThoughts, 
            bool includeLinks,
            Action<List<ResultItem>> resultAdded,
            CancellationTokenSource cancellationTokenSource,
            SearchMode reachOption = SearchMode.IncludeBothParentsAndChildren,
            bool? enforceMaxResults = null
            )
        {
            // foundEntities holds results from every batch and foundIndexIds holds text entries
            // (the query and per-batch timings and counts); both are returned together as the
            // SearchResult.
            List<ResultItem> foundEntities = new();
            List<string> foundIndexIds = new();

            // Each page asks for 1.5 times the wanted count, using integer division: 20 gives 30,
            // 1 gives 1, and 0 gives 0.
            var batchSize = maxResultsToReturn + (maxResultsToReturn / 2);

            // When the searcher is stopped, an empty result comes back before any query or timer
            // starts.
            if (isStopped)
            {
                return new(foundEntities, foundIndexIds);
            }

            // restrictReach is true only for the parents-only or children-only modes, and
            // CollectResults receives it for every batch.
            var restrictReach = reachOption == SearchMode.IncludeParents || reachOption == SearchMode.IncludeChildren;

            // searchTimer runs across all batches, and its elapsed milliseconds are written into
            // each batch's entries.
            var searchTimer = Stopwatch.StartNew();

            // The query text is built from fixed pieces, a piece chosen by includeLinks, and the
            // term; it is logged verbosely and becomes the first entry.
            var query = DecodeString("", "AD\u007FÖýØ®f\u000C") + (includeLinks ? DecodeString("]ayN@S", "&Ý\u0015ó?'=\u0093'XÎ\u0090æ") : DecodeString("ØêÍÉÁ", "")) + DecodeString("¢ëâö÷Ëß\u0093É¤©½µµÄ\u008D\u009D\u008B!*", "ÓE09") + term + DecodeString("ÏÚ", "QJüU\u0001W»ÁQ");

            logger.LogVerbose(MessageFormatter.Format(query, Array.Empty<object>()), 1679);

            foundIndexIds.Add(query);

            foundIndexIds.Add(DecodeString("¿", "\u0090\u0002ÎTðá") + (includeLinks ? DecodeString("?\u0003\u001Fèâñ", "") : DecodeString("", "\r0ÛC/¡Ù\u0095=*,g#\u0011")) + DecodeString("", "L\u000C\u0081yÜµ4è") + term + DecodeString("ÌÏ", ""));

            // These cursors live for the whole method and go by ref into every PerformSearch call,
            // so whatever a call stores in them carries over to the next round.
            ScoreDoc lastScoreDoc = null;
            ScoreDoc lastScoreDocUsed = null;
            ScoreDoc lastScoreDocM = null;
            ScoreDoc lastScoreDocE = null;
            ScoreDoc lastScoreDocL = null;
            ScoreDoc lastScoreDocA = null;
            ScoreDoc lastScoreDocC = null;
            ScoreDoc lastScoreDocAt = null;

            // CollectResults fills this map by ref with a count per id; ids that reach
            // SearchLimits.ParentWeightThreshold are taken out of later rounds.
            Dictionary<Guid, int> includedIds = new();

            // First batch; the callback processes its documents, and the returned list's size
            // decides whether more rounds follow.
            var docs = PerformSearch(term, batchSize, null, excludeThoughts, includeThoughts, ref lastScoreDoc, ref lastScoreDocM, ref lastScoreDocE, ref lastScoreDocL, ref lastScoreDocA, ref lastScoreDocC, ref lastScoreDocAt, ref lastScoreDocUsed, foundIndexIds, reachOption, includeLinks, cancellationTokenSource, (resultDocs) =>
            {
                // Drops documents already turned into results, so overlapping pages do not produce
                // duplicates.
                resultDocs = FilterNewDocuments(foundEntities, resultDocs);

                var toAdd = (includeLinks ? DecodeString("", "Æ\rÛ>\u0006ï") : DecodeString("S7\"4*", "EÈ2û\u00A0lD\u0017÷'")) + DecodeString("", "\u0080£XÁëÉb\u0002") + searchTimer.ElapsedMilliseconds + DecodeString("®øï\u0083ÝØÌ×æ", ")=µr×\u0084î&ÔºdEa=") + resultDocs.Count + DecodeString("\u0006_QH7%$$p", "ø\u008A½ä¹\u00960");
                foundIndexIds.Add(toAdd);

                // The cap for this batch is whatever remains of the total: with a maximum of 20
                // and 12 found, at most 8 are added.
                var newItems = CollectResults(term, resultDocs, maxResultsToReturn - foundEntities.Count, userId, ref includedIds, cancellationTokenSource, resultAdded, restrictReach, enforceMaxResults);

                var added = DecodeString("QxP_[W'g", "[¾\"ÙÎ\u0013¼") + (includeLinks ? DecodeString("L6(=1<", "\u0099#\u009Bã:Ë;}'") : DecodeString("L^Y]M", "J:ï®ëßH¶¨")) + DecodeString("", "¶\u0008N©èP\u0007o") + searchTimer.ElapsedMilliseconds + DecodeString("¢äã·éÌØÛ\u009A", "") + newItems.Count + DecodeString("", "kÂ¨\u008F\u0085Ú");
                foundIndexIds.Add(added);

                // Appending here shrinks the remaining cap that the next batch's CollectResults
                // receives.
                foundEntities.AddRange(newItems);
            });

            // No hits on the first page means there is nothing to continue from.
            if (docs.Count == 0)
            {
                return new(foundEntities, foundIndexIds);
            }

            // sw starts only after the first batch and limits the follow-up rounds to 10 seconds;
            // it is checked before each round, so a round that has started can run past it.
            var sw = Stopwatch.StartNew();

            // Another round runs only when the last page was full, fewer than the maximum were
            // found and time remains: with a batch size of 30, 30 docs and 15 of 20 found
            // continues, while 29 docs stops.
            while (docs.Count >= batchSize && foundEntities.Count < maxResultsToReturn && sw.ElapsedMilliseconds < 10000)
            {
                // Cancellation is checked between rounds; results already collected are still
                // returned.
                if (cancellationTokenSource?.IsCancellationRequested == true)
                {
                    break;
                }

                // Ids whose count reached the threshold are treated as saturated for the rest of
                // the search.
                var saturatedIds = includedIds.Keys.Where(id => includedIds[id] >= SearchLimits.ParentWeightThreshold).ToList();

                // Null-conditional because SearchByIdsAsync passes no exclude list; otherwise the
                // caller's list itself grows.
                excludeThoughts?.AddRange(saturatedIds);

                // Saturated ids also leave the include list, which SearchAllAsync passes as null.
                includeThoughts?.RemoveAll(id => saturatedIds.Contains(id));

                // Same callback as the first batch, now continuing from the stored cursors.
                docs = PerformSearch(term, batchSize, null, excludeThoughts, includeThoughts, ref lastScoreDoc, ref lastScoreDocM, ref lastScoreDocE, ref lastScoreDocL, ref lastScoreDocA, ref lastScoreDocC, ref lastScoreDocAt, ref lastScoreDocUsed, foundIndexIds, reachOption, includeLinks, cancellationTokenSource, (resultDocs) =>
                {
                    resultDocs = FilterNewDocuments(foundEntities, resultDocs);

                    var toAdd = (includeLinks ? DecodeString("am}JDW", "þ\u008F\u00A0á$pÑm") : DecodeString(" \"5\u0001\u0019", "¨{XÒ\u0091\u0016 ¥«lÁy")) + DecodeString("", "wVÜ¥R\u009EY\r\u0093") + searchTimer.ElapsedMilliseconds + DecodeString("µñÐ\u008AÆÑË®í", "Ø|Xç\u0005Ô¦\u0011\t") + resultDocs.Count + DecodeString("", "");
                    foundIndexIds.Add(toAdd);

                    var newItems = CollectResults(term, resultDocs, maxResultsToReturn - foundEntities.Count, userId, ref includedIds, cancellationTokenSource, resultAdded, restrictReach, enforceMaxResults);

                    var added = DecodeString("=äüûÿóÃ\u008BßÖ²¢î", "p\u0090\u000CmB¡;") + (includeLinks ? DecodeString("zdzsON", "") : DecodeString("}mHB\\", "Ì\u000Bµ\u0084ü½¶ä*@î")) + DecodeString("", "Y=\u00ADìÊ\u009Dsë") + searchTimer.ElapsedMilliseconds + DecodeString("Úoz0`wQD\u0013", "") + newItems.Count + DecodeString("ºÓÍÜÃÑ°¸ü", "");
                    foundIndexIds.Add(added);

                    foundEntities.AddRange(newItems);
                });
            }

            return new(foundEntities, foundIndexIds);
        }

        //-------------------------------------------------

        public async Task<SearchResult> SearchByIdsAsync(string term, int maxResultsToReturn, Guid userId, List<Guid> includeThoughts, Action<List<ResultItem>> resultAdded, CancellationTokenSource cancellationTokenSource, SearchMode reachOption = SearchMode.IncludeBothParentsAndChildren, bool? enforceMaxResults = null)
        {
            // Without ids there is nothing to restrict the search to, so an empty result comes
            // back without querying.
            if (isDisposed2 || includeThoughts == null || includeThoughts.Count == 0)
            {
                return new(new(), new());
            }
            else
            {
                // Searches only the given ids, with no exclude list and with links left out.
                return SearchCore(term, maxResultsToReturn, userId, null, includeThoughts, false, resultAdded, cancellationTokenSource, reachOption, enforceMaxResults);
            }
        }

        //-------------------------------------------------

        public async Task<SearchResult> SearchAllAsync(string term, int maxResultsToReturn, Guid userId, List<Guid> excludeThoughts, Action<List<ResultItem>> resultAdded, CancellationTokenSource cancellationTokenSource, SearchMode reachOption = SearchMode.IncludeBothParentsAndChildren, bool? enforceMaxResults = null)
        {
            // A closed searcher gives an empty result.
            if (isClosed)
            {
                return new(new(), new());
            }
            else
            {
                // Searches everything except the excluded ids, with links included.
                return SearchCore(term, maxResultsToReturn, userId, excludeThoughts, null, true, resultAdded, cancellationTokenSource, reachOption, enforceMaxResults);
            }
        }

        //-------------------------------------------------

        private List<ResultItem> CollectSearchItems(
            BrainContext context,
            List<Document> resultDocs,
            int maxResults,
            CancellationTokenSource cancellationTokenSource,
            bool thoughtsOnly,
            Action<List<ResultItem>> resultAdded,
            bool? includeForgotten = null
            ) 
        {
            // returnResults gathers every item, while batch holds the pending chunk that has not
            // yet been reported to resultAdded.
            List<ResultItem> returnResults = new();
            List<ResultItem> batch = new();

            // An explicit includeForgotten overrides the context setting; null falls back to
            // context.ShowForgottenThoughts.
            var hideForgotten = includeForgotten.HasValue ? !includeForgotten.Value : !context.ShowForgottenThoughts;

            // Counts items actually added, not documents read, so skipped documents do not use up
            // maxResults.
            var addedCount = 0;

            for (int i = 0; i < resultDocs.Count; i++)
            {
                // A maxResults of 0 stops before the first document and returns an empty list.
                if (addedCount == maxResults || cancellationTokenSource?.IsCancellationRequested == true)
                {
                    break;
                }

                var doc = resultDocs[i];

                // If parsing fails, e keeps the enum's default value and the switch handles it
                // like that kind.
                Enum.TryParse<EntityKind>(doc.Get(FieldPrefix), out var e);

                switch (e)
                {
                    case EntityKind.Thought:

                        // The id comes from the stored ValueSeparator field; new Guid throws if
                        // that text is not a valid Guid.
                        var thought = context.GetThought(new Guid(doc.Get(ValueSeparator))).Thought;

                        if (thought != null && !(hideForgotten && thought.ForgottenDateTime.HasValue))
                        {
                            batch.Add(ResultItem.FromEntity(thought));
                            addedCount++;
                        }

                        break;

                    case EntityKind.Link:

                        if (thoughtsOnly)
                        {
                            break;
                        }

                        // When forgotten items are hidden, a link is dropped if either thought it
                        // joins is forgotten; a thought that cannot be found does not drop it.
                        var link = context.GetLink(new Guid(doc.Get(ValueSeparator)), true).Link;

                        if (link == null)
                        {
                            break;
                        }

                        if (hideForgotten)
                        {
                            var thoughtA = context.GetThought(link.ThoughtIdA).Thought;

                            if (thoughtA != null && thoughtA.ForgottenDateTime.HasValue)
                            {
                                break;
                            }

                            var thoughtB = context.GetThought(link.ThoughtIdB).Thought;

                            if (thoughtB != null && thoughtB.ForgottenDateTime.HasValue)
                            {
                                break;
                            }
                        }

                        batch.Add(ResultItem.FromEntity(link));
                        addedCount++;

                        break;

                    case EntityKind.Note:

                        if (thoughtsOnly)
                        {
                            break;
                        }

                        var note = context.GetNote(new Guid(doc.Get(ValueSeparator)));

                        if (note == null)
                        {
                            break;
                        }

                        // Only notes owned by a thought are checked for forgetting; notes from
                        // other source kinds are kept.
                        if (hideForgotten && note.SourceType == Note.SourceKind.Thought)
                        {
                            var noteOwner = context.GetThought(note.SourceId).Thought;

                            if (noteOwner != null && noteOwner.ForgottenDateTime.HasValue)
                            {
                                break;
                            }
                        }

                        // Content matches and name matches produce different item shapes.
                        batch.Add(note.IsContentMatch
                            ? ResultItem.FromNoteContent(note.SourceId, note.Id, note.SourceType)
                            : ResultItem.FromNote(note.SourceId, note.Name, note.Id, note.SourceType));
                        addedCount++;

                        break;

                    case EntityKind.CalendarEvent:

                        if (thoughtsOnly)
                        {
                            break;
                        }

                        var calendarEvent = context.GetCalendarEvent(new Guid(doc.Get(ValueSeparator))).CalendarEvent;

                        if (calendarEvent == null)
                        {
                            break;
                        }

                        // Only events attached to a thought with a known id are checked against
                        // that thought.
                        if (hideForgotten && calendarEvent.SourceType == Attachment.SourceKind.Thought && calendarEvent.SourceId.HasValue)
                        {
                            var eventOwner = context.GetThought(calendarEvent.SourceId.Value).Thought;

                            if (eventOwner != null && eventOwner.ForgottenDateTime.HasValue)
                            {
                                break;
                            }
                        }

                        batch.Add(ResultItem.FromEntity(calendarEvent));
                        addedCount++;

                        break;

                    default:

                        // An unknown kind throws only in the full mode; in thoughts-only mode it
                        // is skipped silently.
                        if (!thoughtsOnly)
                        {
                            throw new Exception(DecodeString("¿\u009F\u009DxwkvhFN\u0011]Q2$ \"B\u001D\t\u0007\u001B¥åýºÒÍÎÄÞ¬ë\u00A0¼\u0093\u0092\u0082\u0081Ò", ""));
                        }

                        break;
                }

                // The chunk is reported once it reaches SnippetLength; the same list instance is
                // cleared right after, so the callback sees its contents only during the call.
                if (batch.Count >= SnippetLength)
                {
                    resultAdded?.Invoke(batch);

                    returnResults.AddRange(batch);

                    batch.Clear();
                }
            }

            // The last partial chunk is reported too, so every added item reaches resultAdded
            // exactly once.
            if (batch.Count > 0)
            {
                resultAdded?.Invoke(batch);

                returnResults.AddRange(batch);
            }

            return returnResults;
        }

        #endregion Private

        #endregion Methods
    }
}
