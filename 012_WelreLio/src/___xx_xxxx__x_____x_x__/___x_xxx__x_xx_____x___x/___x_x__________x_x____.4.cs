/*
 * Turns Lucene hit documents into search results that pass through an access filter in fixed-size
 * blocks, each block sorted and handed to an optional callback before joining the full list. The
 * public search runs a main search and, depending on instance flags, up to two further searches
 * over parent ids, merging their results and misc index ids into one result object. A static
 * helper prunes misc documents that repeat a result id, repeat each other, or are attachments of a
 * kept task or note. Other members index or drop attachments and log the outcome, map a time to a
 * per-minute folder under the index root, run an endless cleanup loop over those folders, and
 * parse folder names back into times.
 */
using System.Diagnostics;
using System.Globalization;
using System.Timers;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Util;
using WelreLio;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using HtmlAgilityPack;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio.___x__xx_xxx__x__xx_xx_;

namespace WelreLio.___xx_xxxx__x_____x_x__.___x_xxx__x_xx_____x___x
{
    /// <summary>Lucene implementation of text search using a local Lucene index.</summary>
    public partial class ___x_x__________x_x____ : ISearcher, IDisposable
    {
        /// <summary>
        /// Build search results from Lucene docs, passing them in blocks
        /// through the access control filter.
        /// </summary>
        private List<_x_x___xx_x_x__x__x_x__> _______x_x_x_x___x__x(string searchText,
            List<Document> documents,
            int maxResults,
            Guid requesterId,
            ref Dictionary<Guid, int> accessCache,
            CancellationTokenSource cancellation,
            Action<List<_x_x___xx_x_x__x__x_x__>> onResults,
            bool tasksOnly = false,
            bool? filterFlag = null)
        {
            // Results gather here, still unfiltered, until the block size is reached; the list the
            // access filter returns for a block can differ in size from what went in.
            List<__x_____x_xx__xx__xxxx> searchResults = new List<__x_____x_xx__xx__xxxx>();
            List<_x_x___xx_x_x__x__x_x__> returnResults = new List<_x_x___xx_x_x__x__x_x__>();

            // measure it
            Stopwatch sw = Stopwatch.StartNew();

            // log it
            string logMessage = string.Concat(__xx_x_xx_x__xx____x_x__("fH\"8%=;F\n\u0011\u000Föàþð¾ÀÔÇß³¦®ºý\u0086\u0099\u0093\u0090o{/exEYQQ`5+&)\u000F\u001E\u0002X\u0019ôâù»ÆÆÓÂÓ\u00A0¢§©Á\u009F\u0086\u0082\u0095%", "<\u009F\u001B>\u0086»Ø"), $"{documents.Count}", __xx_x_xx_x__xx____x_x__("\u0088ÝÓÎ±§¦ªÎ", "\u0003¦»CQ"));
            _x_x_x_____x____xx____xx._xx_x__xxxx_xx___x____xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(logMessage), 1735);

            // iterate over results
            var idx = 0;
            // idx counts results created before access filtering, so the maxResults stop is
            // reached on raw hits and the returned list can hold fewer than maxResults once blocks
            // are filtered; skipped documents are not counted.
            for (var i = 0; i < documents.Count; i++)
            {
                // bail out early if we already have our result count
                if (idx == maxResults || cancellation != null && cancellation.IsCancellationRequested)
                    break;

                // read the search object type
                Document luceneDoc = documents[ i ];
                // When the stored type field does not parse, TryParse leaves the default enum
                // value and the document carries on as that type.
                Enum.TryParse( luceneDoc.Get( __x__x_x__xxxxxx__xx_x_x ) , out ____xxxx_x__xx_xx__xx___ searchObjType );

                // get only the categories we are searching
                if ( tasksOnly && searchObjType != ____xxxx_x__xx_xx__xx___.Task )
                {
                    // With tasksOnly set, each non-task document is skipped here and does not
                    // count towards maxResults.
                    continue;
                }

                // create the search result instance
                __x_____x_xx__xx__xxxx result = new __x_____x_xx__xx__xxxx();
                // new Guid(string) throws when the id field is missing or not in a Guid format,
                // which ends the whole method rather than skipping this one document.
                result._x__xxx_xxx_x_x__xxxx = new Guid( luceneDoc.Get( _x____x_____x__x_xx_x ) );
                result._xxx_xxx__xxxxx_xxx__xx = searchObjType;
                Enum.TryParse( luceneDoc.Get( _x_xx_x___x__x_x_______x ) , out _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_ subType );
                result._xx__x___x_____xxx_x_xxx = subType;
                // Attachments read two ids and take the first property from a different field; the
                // note branch and the final branch read the same field into the same property, so
                // they build identical results.
                if ( searchObjType == ____xxxx_x__xx_xx__xx___.Attachment )
                {
                    result._x___xx_xx____xx__xxxxxx = new Guid( luceneDoc.Get( _x_xx_xxxxx_x_xxx_xx___ ) );
                    result._xxxx_x_xx_xxx__xx_xxx_x = new Guid( luceneDoc.Get( __xx__xxx_xxx______xx_ ) );
                }
                else if ( searchObjType == ____xxxx_x__xx_xx__xx___.Note )
                {
                    result._x___xx_xx____xx__xxxxxx = new Guid( luceneDoc.Get( __xx__xxx_xxx______xx_ ) );
                }
                else
                {
                    result._x___xx_xx____xx__xxxxxx = new Guid( luceneDoc.Get( __xx__xxx_xxx______xx_ ) );
                }

                // done - add it to our collection
                searchResults.Add(result);
                // accessCache is passed by ref to every filter call, so anything the filter
                // changes in it while checking one block carries over to later blocks and back to
                // the caller.
                idx++;

                // partition by our max block we process at a time
                if (searchResults.Count >= _xx_xxx_xx_x__x_xx_x__x)
                {
                    // filter the results we have thus far, then order them
                    List<_x_x___xx_x_x__x__x_x__> loRet = _____x__xxxxx_xxx__x_x._xx_xxxx_xx_______x_____(requesterId, searchResults, ref accessCache, maxResults, cancellation, filterFlag)
                        .Select(r => _x_x___xx_x_x__x__x_x__._xx____x_x_x__x__xxx_x__(r))
                        .ToList();
                    // Sorting is done per block with a comparer built from the search text, so the
                    // combined list is ordered within each block but not across blocks. For
                    // example, with a block size of 50 and 120 accepted hits, the caller gets
                    // three callbacks of up to 50, 50 and 20 filtered results, each sorted on its
                    // own.
                    loRet.Sort( new _______x__xx_x_xx_x__xx( searchText ) );

                    // hand the partial results to the caller
                    if ( onResults != null )
                    {
                        onResults( loRet );
                    }

                    // append the search results we found with this iteration
                    returnResults.AddRange( loRet );

                    // clear - we hit critical mass
                    searchResults.Clear();
                }
            }

            // final bits that didn't make the partition
            List<_x_x___xx_x_x__x__x_x__> fRet = _____x__xxxxx_xxx__x_x._xx_xxxx_xx_______x_____(requesterId, searchResults, ref accessCache, maxResults, cancellation, filterFlag)
                                .Select(r => _x_x___xx_x_x__x__x_x__._xx____x_x_x__x__xxx_x__(r))
                                .ToList();
            fRet.Sort( new _______x__xx_x_xx_x__xx( searchText ) );

            // The leftover block is filtered even when empty, but this callback fires only when
            // something survived; the block callbacks above have no such check and can pass an
            // empty list.
            if ( fRet.Count > 0 )
            {
                // append final results from the search so far
                if ( onResults != null )
                {
                    onResults( fRet );
                }
                returnResults.AddRange( fRet );
            }
            return returnResults;
        }


        /// <inheritdoc />
        public async Task<_x_x_xx__x_x____xx__xxx> _x__x____xx_x_xx_x_x__x(string searchText, int maxResults,
            __xx__xxx__xx__xxx context, List<Guid> parentIds,
            Action<List<_x_x___xx_x_x__x__x_x__>> onResults, CancellationTokenSource cancellation,
            _xxx___xx__x__x_____x__ searchScope = default, bool? filterFlag = null )
        {
            // create the return result
            var searchResults = new List<_x_x___xx_x_x__x__x_x__>();
            var miscIndexIds = new List<string>();

            // run the main search
            var results = this._xx_xxxxx_xxx_xx____xx_x(searchText, maxResults,
                context, onResults, cancellation, searchScope,
                filterFlag ).Result;
            // The main search above is waited on with .Result, so this method runs to completion
            // on the calling thread and returns an already finished task; a fault in that search
            // surfaces as an AggregateException.
            searchResults = results.__xxxxxx__xxxx__x____xxx;
            miscIndexIds = results._xxx____x_xx____xx___x__;

            // do we have any results now? call the results method so the caller gets them now, then after this, when the
            // search is complete the caller gets the overall search results in full
            if ( results.__xxxxxx__xxxx__x____xxx.Count > 0 )
            {
                // The main results reach the callback as one list here, before any further search
                // starts; each later search reports its own results the same way after it
                // finishes.
                onResults?.Invoke( results.__xxxxxx__xxxx__x____xxx );
            }

            // When this flag is set, only the main search runs; otherwise up to two extra searches
            // run one after the other, each appending its results and misc index ids to the main
            // ones.
            if ( this.____x_xxxx__xx____xxx__ == false )
            {
                // The parent-id search needs a non-null parentIds list and is skipped entirely
                // without one, whereas the search below still runs using just the context id.
                if ( !this.__x_xxx_x______x_x__xxx && parentIds != null )
                {
                    // send the search
                    var loSearch = this._xx_xx_____x_xx_xx__x_x(searchText, maxResults, context._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, parentIds, onResults, cancellation,
                        searchScope, filterFlag).Result;
                    searchResults.AddRange(loSearch.__xxxxxx__xxxx__x____xxx);
                    miscIndexIds.AddRange( loSearch._xxx____x_xx____xx___x__ );
                    if ( loSearch.__xxxxxx__xxxx__x____xxx.Count > 0 )
                    {
                        onResults?.Invoke( loSearch.__xxxxxx__xxxx__x____xxx );
                    }
                }

                if ( !this.__x__xx_x___xxx_xx_x_xx )
                {
                    List<Guid> todayIds = new List<Guid>();
                    if (parentIds != null)
                        todayIds.AddRange(parentIds);
                    // The context id goes after any parent ids, so this list holds at least one id
                    // even when parentIds is null, and parentIds itself is left unchanged.
                    todayIds.Add( context.____x____x_xx_xx_x_xxx__ );

                    // send the search
                    var loSearch = this._xxxxxxx_xx_x_xx_x_x___x(searchText, maxResults, context._x_x_xxx_x__xxxx__x____._xx_xx_xxx__x___x__xx_xx, todayIds, onResults, cancellation,
                        searchScope, filterFlag).Result;
                    searchResults.AddRange( loSearch.__xxxxxx__xxxx__x____xxx );
                    miscIndexIds.AddRange( loSearch._xxx____x_xx____xx___x__ );
                    if (loSearch.__xxxxxx__xxxx__x____xxx.Count > 0)
                    {
                        onResults?.Invoke(loSearch.__xxxxxx__xxxx__x____xxx);
                    }
                }
            }

            // finally, return our search results
            return new _x_x_xx__x_x____xx__xxx(searchResults, miscIndexIds);
        }


        /// <summary>
        /// Remove duplicate misc pieces from the list.
        /// </summary>
        private static List<Document> _x___xx__x_____x__x____x(IReadOnlyCollection<_x_x___xx_x_x__x__x_x__> results, List<Document> miscDocuments)
        {
            // Filtering runs in stages: drop documents keyed by a result id, drop repeated keys,
            // then drop attachments whose parent is a task or note either in the results or among
            // the kept documents. For example, with one Task result keyed A and misc documents
            // Note B, Note B again, Attachment C with parent A and Attachment D with parent B, the
            // first two stages keep Note B, C and D, and the last drops C and D, returning only
            // Note B.
            var returnResults = new List<Document>();

            // gather ids of the parents we already have
            var attachmentParentIds = results
                .Select(result =>
                    result.___xxxxx_x_x_x_xx____x == ____xxxx_x__xx_xx__xx___.Attachment
                        ? result._xxxxx_xx_xxxx______xx
                        : result._x___x_xx___xx___xx_x__)  // get attachment parent's id
                .ToList();

            // drop documents whose id is already in the results
            var allMiscDocs = miscDocuments
                .Where(doc =>
                    !attachmentParentIds.Contains(Guid.Parse(doc.Get(__xx__xxx_xxx______xx_))))
                .ToList();

            // remove duplicates
            var docsToRet = new List<Document>();
            // The Where above already removed result ids, so this check only catches repeats among
            // the misc documents; adding each key after keeping it means the first document with a
            // key wins.
            foreach (var miscDoc in allMiscDocs)
            {
                // Guid.Parse throws on a missing or malformed key field, so one bad document fails
                // the whole call.
                var id = Guid.Parse(miscDoc.Get(__xx__xxx_xxx______xx_));
                if (!attachmentParentIds.Contains(id))
                {
                    docsToRet.Add(miscDoc);
                    attachmentParentIds.Add(id);
                }
            }

            // ids of the tasks and notes in the results
            attachmentParentIds = results
                .Where(result => result.___xxxxx_x_x_x_xx____x is ____xxxx_x__xx_xx__xx___.Task or ____xxxx_x__xx_xx__xx___.Note)
                .Select(result => result._x___x_xx___xx___xx_x__)
                .ToList();

            // add the ids of task and note docs we keep
            foreach (var loDoc in docsToRet)
            {
                // The id list was rebuilt from scratch above; it now gathers task and note ids
                // from the results plus keys of task and note documents kept here, and serves as
                // the set of parents whose attachments are dropped next.
                if (Enum.TryParse(loDoc.Get(__x__x_x__xxxxxx__xx_x_x), out ____xxxx_x__xx_xx__xx___ searchObjType) &&
                    searchObjType is ____xxxx_x__xx_xx__xx___.Task or ____xxxx_x__xx_xx__xx___.Note)
                {
                    attachmentParentIds.Add(Guid.Parse(loDoc.Get(__xx__xxx_xxx______xx_)));
                }
            }

            // remove attachments whose parent is kept
            foreach (var loDoc in docsToRet)
            {
                // A document whose type field does not parse is left out of the output entirely,
                // since the Add sits inside this if.
                if (Enum.TryParse(loDoc.Get(__x__x_x__xxxxxx__xx_x_x), out ____xxxx_x__xx_xx__xx___ searchObjType))
                {
                    switch (searchObjType)
                    {
                        case ____xxxx_x__xx_xx__xx___.Attachment:
                        {
                            // continue applies to the enclosing foreach, so an attachment whose
                            // parent field matches a collected id is skipped; break only leaves
                            // the switch and falls through to the Add.
                            if (attachmentParentIds.Contains(Guid.Parse(loDoc.Get(_x_xx_xxxxx_x_xxx_xx___))))
                                continue;
                            break;
                        }
                    }
                    returnResults.Add(loDoc);
                }
            }

            return returnResults;
        }


        /// <inheritdoc />
        public async Task _x__xx______x___xxxx___(__xx__xxx__xx__xxx context,
            IAttachmentSource source,
            IEnumerable<Guid> targetIds = null)
        {
            // Both counters are filled by the helper through ref, and only attachmentsWritten is
            // used afterwards, for the log line. With no await in the method, the whole pass runs
            // synchronously on the caller's thread before the task is returned.
            var attachmentsWritten = 0;
            var metaDataId = 0;

            this.__x_x___xx_xx_xxx_____x_(context, source, targetIds, ref attachmentsWritten, ref metaDataId, true, null);
            _x_x_x_____x____xx____xx.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                string.Concat(__xx_x_xx_x__xx____x_x__("?\u0013àîêðÎÀ\u008EÖÓ®º½½«\u0083ÃÔºgnt|?I_\u0014N2-1#;\u0001L\u0016\u0014õáûï½ÍÏ\u0088\u0099", ""), $"{source.Id}", __xx_x_xx_x__xx____x_x__("", "½*iZ§\r\u0088\u00078(Ôò"), source.Name, __xx_x_xx_x__xx____x_x__("ïè\u0098¿©\u008CË", "ì\u001D\u0004³s®·Ñ-ûÎ"), $"{attachmentsWritten}", __xx_x_xx_x__xx____x_x__("", ""))), 1886);
            this._x__xx_xxxxx_x__x_xxx__x();
        }


        /// <inheritdoc />
        public async Task _____xx____xx_xxxxxx(Guid id)
        {
            // remove from cached ids
            ___xxxxxx__xx_xxx_x_x__x(id);
            // queue new attachments?
            this._x__xx_xxxxx_x__x_xxx__x();
            // log it
            _x_x_x_____x____xx____xx.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                string.Concat(__xx_x_xx_x__xx____x_x__("aARX<\"<>@\u0004\u0001\u0018\u000Cïïåý±\u0086ÿÑÖ\u00AD¿µ³þ\u0080\u0082\u0087\u0093vp0", ""), $"{id}", __xx_x_xx_x__xx____x_x__("", "Û\u001B(#ö+ÙÉ|"))), 1920);
        }


        /// <inheritdoc />
        public async Task _xx__xx__xx_x_x_x___x_x(Guid id)
        {
            // Unlike the sibling methods, the removal, follow-up call and log run on a thread-pool
            // thread here, and the returned task completes when they finish; an exception inside
            // is rethrown at the await.
            await Task.Run(() =>
            {
                _xx_x____x_x_xxx_x_xx__(id);
                this._x__xx_xxxxx_x__x_xxx__x();
                _x_x_x_____x____xx____xx.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                    string.Concat(__xx_x_xx_x__xx____x_x__("õ\u00AD®´\u00A0¶\u0088\u008AÔ\u0098lgatzRH\u001A\u001B\u0010,=8(\0\u0008S8óéæø½", "³Q\u0012¥s\u000F£"), $"{id}", __xx_x_xx_x__xx____x_x__("", "ñv´R"))), 1928);
            });
        }


        /// <summary>
        /// Given a date, returns the index date folder.
        /// </summary>
        private string _______xxxxxxxxx__x_x__(DateTime time)
        {
            // Names are built from the time's own fields, with month, day, hour and minute padded
            // to two digits, so hour 9 and minute 5 give 09 and 05; this yields one folder per
            // minute, and the caller decides whether the time is UTC.
            return Path.Combine(_xx_x_x__x_x_x____x___x_, $"{time.Year}" +
                           __xx_x_xx_x__xx____x_x__("`", "ï\u000E¬¢") +
                           $"{time.Month:D2}" +
                           __xx_x_xx_x__xx____x_x__("=", "") +
                           $"{time.Day:D2}" +
                           __xx_x_xx_x__xx____x_x__("2", "zÎ\u009A;\u0017") +
                           $"{time.Hour:D2}" +
                           __xx_x_xx_x__xx____x_x__("_", "Ü?\u0097¾)å1\u0014xR1o") +
                           $"{time.Minute:D2}");
        }


        /// <summary>
        /// Background work to cleanup old indexes.
        /// </summary>
        private async Task ____x_x_xx__x_xx_xxx____()
        {
            // With this static setting off, the loop never starts and the returned task is already
            // complete.
            if ( !___xx__x______xxxxxxxx__._x_xx_x_x_____x_______ )
            {
                return;
            }

            // The first pass waits half an hour, since 0.5 hours is 30 minutes; the loop after it
            // has no exit or cancellation, so the task never completes.
            await Task.Delay(TimeSpan.FromHours(0.5f));
            while (true)
            {
                // format dir for searching
                string indexSearchDir = this._______xxxxxxxxx__x_x__(DateTime.UtcNow);

                // work on the folder when it is missing or locked
                if (!Directory.Exists(indexSearchDir) || File.Exists(Path.Combine(indexSearchDir, ___x_x__xxx_x__xx_x_xx__)))
                {
                    // Only the current minute's folder is checked, and it is handed over when it
                    // is absent or holds the marker file named by that field; an existing folder
                    // without the marker is left alone.
                    await this._x_xx___x__xxxxxx_xx__(indexSearchDir, false);
                }

                this._x_xx_xx__x_xxxxxxxxx_x_();
                // Passes are spaced by the configured hour count, so a fractional value such as
                // 0.25 gives 15 minutes.
                await Task.Delay( TimeSpan.FromHours( _xxxxx_x_x__xxx_xxx_x_ ) );
            }
        }


        /// <summary>
        /// Convert a string from file name to date time.
        /// </summary>
        private DateTime _xxx__x_x_x_x_x_xx_xxxx_(string folderName)
        {
            try
            {
                // ParseExact with the invariant culture needs the name to match the format
                // exactly, so names with extra characters or a different layout throw.
                string format = __xx_x_xx_x__xx____x_x__("", "°\u00A0\u0091È\u0008T[Ç");
                return DateTime.ParseExact(folderName, format, CultureInfo.InvariantCulture);
            }
            catch (FormatException feDate)
            {
                Console.WriteLine(__xx_x_xx_x__xx____x_x__("²\u009Ajft|?RB\u0014K#;#2~\u0011\u0004\u0016ZåáýóþÐÄÀÀà©¯¸¹ÃÍ", "9äÙü\u0004") + folderName + __xx_x_xx_x__xx____x_x__("", "AôÒ\u001C=¥v÷Ý%Þ\u000BN") + feDate.Message);
                // throw; rethrows the same FormatException with its original stack trace after the
                // console message, so callers still have to handle it; a null name raises
                // ArgumentNullException, which this catch does not handle.
                throw;
            }
        }
    }
}
