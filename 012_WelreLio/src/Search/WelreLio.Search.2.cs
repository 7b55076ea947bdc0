/*
 * Part of a searcher class that turns stored Lucene documents into ranked result lists, runs
 * searches in stages and manages indexing and cancellation. The private batch method converts
 * documents into items, passes each batch through a brain-scoped filter that updates shared access
 * counts, sorts it against the search text and streams it to a callback. The public staged search
 * combines the brain's own results, results from related brains and results from all other brains,
 * gated by instance flags. A static helper drops documents already covered by earlier results. The
 * remaining methods index attachments, run brain-level index operations, log the outcome and
 * cancel a running search by its id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Collections;
using System.Collections.Concurrent;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Pattern;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Analysis.TokenAttributes;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio.garvabex;
using WelreLio._x__x____xx___x__x_xx_x_;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.___xx__xxx____xx_xxx___;
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace WelreLio.Search
{
    public partial class _xxx_x_xx_x__xxx__xx_x_x : ISearcher, IDisposable
    {
        /// <summary>
        /// Builds results from the given documents in batches, so a caller sees partial results
        /// through resultsCallback before the whole list is done. Each flushed batch is filtered
        /// for brainId, mapped, sorted with a comparer built from searchText, handed to the
        /// callback and added to the returned list, which is therefore sorted per batch and not as
        /// a whole.
        /// </summary>
        private List<_xx__xx_x______x_xxxxxxx> _xxx_xx____x___x_x_xxx__(string searchText, List<Document> documents, int maxResults, Guid brainId, ref Dictionary<Guid, int> accessCounts, CancellationTokenSource cancellationTokenSource, Action<List<_xx__xx_x______x_xxxxxxx>> resultsCallback, bool primaryOnly = false, bool? filterFlag = null)
        {
			// Holds the batch waiting to be filtered; it is cleared after each flush.
			List<_xx___x_x_x_x___x___xxxx> list = new List<_xx___x_x_x_x___x___xxxx>();
			// Collects every filtered batch and is the method's return value.
			List<_xx__xx_x______x_xxxxxxx> list2 = new List<_xx__xx_x______x_xxxxxxx>();
            Stopwatch.StartNew();
			// Log text is built from two decoded strings around the number of documents being
			// scanned.
			string text = _x___xx_x_xx_x__xxx_xx("Ï×ËÃÌÚ¢í³¾\u0096\u009D\u0099\u0099\u0099&hloG[^VRe.!;\u0008\u0006\u001CV\u000EáêàúÈ\u0087ÜÐÏ¶¦¥«ÿ\u0080\u009F\u009B\u0096#n~{jKHZO1i'>*\rL", "að`éÞ2") + documents.Count + _x___xx_x_xx_x__xxx_xx("B\u001B\u0015\u0004\u000Béøà´", "\u009BZ@,¢P");
			____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(text));
	        // Counts documents accepted into batches, before filtering, so fewer than maxResults
	        // results can come back when the filter removes items.
	        int num = 0;
	        for (int i = 0; i < documents.Count; i++)
	        {
	            // Stops early on a hit limit or a requested cancellation. The leftover batch is
	            // still filtered below.
	            if (num == maxResults || cancellationTokenSource != null && cancellationTokenSource.IsCancellationRequested)
	            {
	                break;
	            }
	            Document document = documents[i];
		        _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x result;
	            // The TryParse return value is ignored, so an unparsable or missing kind field
	            // leaves result at the enum's default value.
	            Enum.TryParse<_x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x>(document.Get(_x_____xx_____x__x_xx_xx), out result);
	            // With primaryOnly set, documents of any other kind are skipped and do not count
	            // toward maxResults.
	            if (!primaryOnly || result == _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__x_x_xxx_xx_xxxx_x)
	            {
			        _xx___x_x_x_x___x___xxxx item = new _xx___x_x_x_x___x___xxxx();
	                // The Guid constructor throws if the stored field is missing or malformed,
	                // which ends the whole scan.
	                item.__x___x____xx_xxxxxx = new Guid(document.Get(___x__xx__xxx_x_xx______));
		            item._x__xx___x__xx__x_x__ = result;
			        _x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ result2;
	                Enum.TryParse<_x____x___x__x__xx_xx__.____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__>(document.Get(___x_____x_x__x___xxx_), out result2);
	                item._xxxx_____xxxx_x_x_x__ = result2;
	                // One kind reads its reference id from a separate field and also keeps its own
	                // id. Every other kind uses its own id field as the reference.
	                if (result == _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__xx__x__xx_xx_xx_x___x)
	                {
		                item.___x_xxx__x_xx_xxxxxx___ = new Guid(document.Get(__x_xxxxx_xx_xx_____xxx));
	                    item._x_______xx___xxxx = new Guid(document.Get(_____xx__x_xxx__x_xxx_xx));
	                }
	                else if (result == _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__xx__x__x_xx_xx_x___x)
	                {
		                item.___x_xxx__x_xx_xxxxxx___ = new Guid(document.Get(_____xx__x_xxx__x_xxx_xx));
		            }
	                else
	                {
		                item.___x_xxx__x_xx_xxxxxx___ = new Guid(document.Get(_____xx__x_xxx__x_xxx_xx));
	                }
	                list.Add(item);
	                num++;
	                // Flushes once the batch reaches the size threshold. With a threshold of 50
	                // and 120 accepted documents, batches of 50 and 50 are flushed here, and the
	                // last 20 are flushed after the loop.
	                if (list.Count >= _xxxxx__xx____xx__xxxx_)
	                {
	                    // The filter receives accessCounts by reference, so counts it updates stay
	                    // visible to the caller across batches.
	                    List<_xx__xx_x______x_xxxxxxx> list3 = __xxxxxx_xx_x__________x.____x_x__xxx_xx_x_xxxx_(brainId, list, ref accessCounts, maxResults, cancellationTokenSource, filterFlag).Select((filtered) => _xx__xx_x______x_xxxxxxx._x__x_xxx_xxxx____xx___(filtered)).ToList();
	                    list3.Sort(new _x__x___x___x_x____x_x_x(searchText));
	                    // Here the callback fires even when filtering left the batch empty. The
	                    // leftover path below skips empty batches.
	                    if (resultsCallback != null)
	                    {
	                        resultsCallback.Invoke(list3);
	                    }
	                    list2.AddRange(list3);
	                    list.Clear();
	                }
	            }
	        }
	        // Runs the leftover batch through the same filter even when it is empty.
	        List<_xx__xx_x______x_xxxxxxx> list4 = __xxxxxx_xx_x__________x.____x_x__xxx_xx_x_xxxx_(brainId, list, ref accessCounts, maxResults, cancellationTokenSource, filterFlag).Select((filtered) => _xx__xx_x______x_xxxxxxx._x__x_xxx_xxxx____xx___(filtered)).ToList();
	        list4.Sort(new _x__x___x___x_x____x_x_x(searchText));
	        if (list4.Count > 0)
	        {
	            if (resultsCallback != null)
	            {
	                resultsCallback.Invoke(list4);
	            }
	            list2.AddRange(list4);
	        }
	        return list2;
        }

        /// <summary>
        /// Runs up to three stages and merges their results in order: own brain, related brains,
        /// then every other brain.
        /// </summary>
        public async Task<_xx_______x_x_x___xxxx__> _x______x__x_xx_____x_x_(string searchText, int maxResults, _x____xx_x_xx_xx_xxx_xx_ brain, List<Guid> relatedBrainIds, Action<List<_xx__xx_x______x_xxxxxxx>> resultsCallback, CancellationTokenSource cancellationTokenSource, _x____x___x__x__xx_xx__._xxxx_______x_xx____xxx searchMode = default, bool? filterFlag = null)
        {
	        List<_xx__xx_x______x_xxxxxxx> list = new List<_xx__xx_x______x_xxxxxxx>();
	        List<string> list2 = new List<string>();
            // Blocking on .Result makes this call synchronous. The method contains no await, so
            // the whole search runs on the caller's thread.
            _xx_______x_x_x___xxxx__ ownResults = _x___xx_x___xxxx___x___x(searchText, maxResults, brain, resultsCallback, cancellationTokenSource, searchMode, filterFlag).Result;
	        list = ownResults.__x__xx_x__xxx_xxxx_x___;
	        list2 = ownResults.___xxx__xx________xxx___;
	        if (ownResults.__x__xx_x__xxx_xxxx_x___.Count > 0)
	        {
		        resultsCallback?.Invoke(ownResults.__x__xx_x__xxx_xxxx_x___);
	        }
            // When this flag is set, only the brain's own results are returned.
            if (!__x_xxx____xx___x_xxxxx_)
            {
                // Related brains are searched only when their ids are given and the second flag is
                // clear.
                if (!__xx_xxxx__xxx___xxxxx_x && relatedBrainIds != null)
                {
		            _xx_______x_x_x___xxxx__ relatedResults = _x_x_xxx_xx____xxx___x_(searchText, maxResults, brain.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_, relatedBrainIds, resultsCallback, cancellationTokenSource, searchMode, filterFlag).Result;
		            list.AddRange(relatedResults.__x__xx_x__xxx_xxxx_x___);
		            list2.AddRange(relatedResults.___xxx__xx________xxx___);
		            if (relatedResults.__x__xx_x__xxx_xxxx_x___.Count > 0)
		            {
			            resultsCallback?.Invoke(relatedResults.__x__xx_x__xxx_xxxx_x___);
		            }
	            }
	            if (!__x__xx____x_________x)
	            {
                    // Builds the exclusion list for the last stage, the related ids plus the
                    // brain's own id, so no brain is searched twice.
                    List<Guid> list3 = new List<Guid>();
	                if (relatedBrainIds != null)
	                {
	                    list3.AddRange(relatedBrainIds);
	                }
	                list3.Add(brain._______x__xxx__xx_x_x__);
		            _xx_______x_x_x___xxxx__ otherResults = _xx__x_xx___x_x_x__xx_x(searchText, maxResults, brain.__xx_x_xx_x_xxxxxxxx__x_._x___xxx__x___xxx__xx_, list3, resultsCallback, cancellationTokenSource, searchMode, filterFlag).Result;
		            list.AddRange(otherResults.__x__xx_x__xxx_xxxx_x___);
		            list2.AddRange(otherResults.___xxx__xx________xxx___);
		            if (otherResults.__x__xx_x__xxx_xxxx_x___.Count > 0)
		            {
			            resultsCallback?.Invoke(otherResults.__x__xx_x__xxx_xxxx_x___);
		            }
	            }
            }
	        // The string list from each stage is merged in the same order as the results.
	        return new _xx_______x_x_x___xxxx__(list, list2);
        }
        /// <summary>
        /// Returns the documents that are not already represented in existingResults, with each
        /// document id appearing at most once.
        /// </summary>
        private static List<Document> ___xxxx_xxx___xx___xxxxx(IReadOnlyCollection<_xx__xx_x______x_xxxxxxx> existingResults, List<Document> documents)
        {
	        List<Document> list = new List<Document>();
	        // For results of one kind the comparison id comes from a different property than for
	        // all other kinds.
	        List<Guid> list2 = existingResults.Select((result) => result.__xxx_xxxxx_xxx_xxx__x_x == _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__xx__x__xx_xx_xx_x___x ? result._xxxx___x_xxxx__xxxx_x_ : result.__x____x____xx_xxxx_xx).ToList();
	        // Guid.Parse throws if a document lacks its id field, because Lucene's Get returns
	        // null for an absent field.
	        List<Document> list3 = documents.Where((document) => !list2.Contains(Guid.Parse(document.Get(_____xx__x_xxx__x_xxx_xx)))).ToList();
	        List<Document> list4 = new List<Document>();
	        foreach (Document document in list3)
	        {
	            Guid item = Guid.Parse(document.Get(_____xx__x_xxx__x_xxx_xx));
	            // Adding each kept id to list2 makes later duplicates within documents fail this
	            // check.
	            if (!list2.Contains(item))
	            {
	                list4.Add(document);
	                list2.Add(item);
	            }
	        }
            // Collects the ids of existing results of the two kinds that can cover a referencing
            // document.
            List<Guid> list5 = (from result in existingResults
		        where result.__xxx_xxxxx_xxx_xxx__x_x is _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__x_x_xxx_xx_xxxx_x or _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__xx__x__x_xx_xx_x___x
		        select result.__x____x____xx_xxxx_xx).ToList();
	        foreach (Document document2 in list4)
	        {
		        _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x result;
                // Adds the ids of the new documents of those same two kinds, so a document can be
                // covered by another document in this same call.
                bool flag = Enum.TryParse<_x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x>(document2.Get(_x_____xx_____x__x_xx_xx), out result);
	            if (flag)
	            {
		            flag = result is 
                        _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__x_x_xxx_xx_xxxx_x or 
                        _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__xx__x__x_xx_xx_x___x;
	            }
                if (flag)
	            {
	                list5.Add(Guid.Parse(document2.Get(_____xx__x_xxx__x_xxx_xx)));
	            }
	        }
	        foreach (Document document3 in list4)
	        {
		        _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x result2;
	            // Documents whose kind does not parse are dropped here. A document of the
	            // referencing kind is also dropped when the id it refers to is already in list5.
	            if (Enum.TryParse<_x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x>(document3.Get(_x_____xx_____x__x_xx_xx), out result2))
	            {
		            if (result2 != _x____x___x__x__xx_xx__._x__x_____x_x_x____xx_x.__xx__x__xx_xx_xx_x___x || !list5.Contains(Guid.Parse(document3.Get(__x_xxxxx_xx_xx_____xxx))))
		            {
		                list.Add(document3);
		            }
	            }
	        }
	        return list;
        }


        /// <summary>
        /// Indexes attachments from attachmentSource for the brain. A null ids value is passed
        /// through unchanged to the indexing helper.
        /// </summary>
        public async Task ____x_x_x_x_xx_x_x__xx(_x____xx_x_xx_xx_xxx_xx_ brain, _x____x___x__x__xx_xx__.IAttachmentSource attachmentSource, IEnumerable<Guid> ids = null)
        {
	        int indexedCount = 0;
	        int failedCount = 0;
	        // The helper fills both counters by reference. Only indexedCount is used in the log
	        // line.
	        _xxx_x___x__x_xx____x_(brain, attachmentSource, ids, ref indexedCount, ref failedCount, true, null);
	        ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("8\u0016\u001BãõýõÅ\u0089ÓØÓµ\u00A0¶®\u0084ÆÏ·\u0099aiw:NZ\u000FCM *&<\u0004G\u000B\u001B\u0008êþè¸öÂ\u0097\u0094", "«dÀ\u00A0×\u0003§|") + attachmentSource.Id + _x___xx_x_xx_x__xxx_xx("ÈÍ±\u0095wcea?hLY^xi", "") + attachmentSource.Name + _x___xx_x_xx_x__xxx_xx("\u0002\u0013m(<'v", "°\"R\u00072vÜÑ\u0099É") + indexedCount + _x___xx_x_xx_x__xxx_xx("\tQCJ$/;7\u0004\u0006\u001B\u0005S", "`_/:U4")));
	        // The same follow-up call runs after the two brain-level operations below, once their
	        // work is done.
	        _xxxxxxxx__xxx_xx__xxx_x();
        }

        /// <summary>
        /// Runs the brain-level operation, makes the follow-up call and logs the brain id. The
        /// method contains no await, so all of it runs synchronously.
        /// </summary>
        public async Task _xxx_x___x_xx___xxx____(Guid brainId)
        {
            _x__xxxxxx_xx_xx_xx_x__(brainId);
            _xxxxxxxx__xxx_xx__xxx_x();
            ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("", "É¤hN\u0004ê") + brainId + _x___xx_x_xx_x__xxx_xx("X\u0019ôâù»ËÇÔÒÆë", "\u008CïýýÏ")));
        }

        public async Task __xx_x__xx_xxx____xxxxx_(Guid brainId)
        {
	        // Unlike the method above, this operation is moved onto the thread pool and awaited,
	        // so the caller is not blocked.
	        await Task.Run(delegate
	        {
		        ___xxx_x_xx_x__x_____x(brainId);
		        _xxxxxxxx__xxx_xx__xxx_x();
		        ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("ÈæëóåÍÅÕ\u0099£¨£¥°\u0086\u009E\u0094Ö UkxsUOU\u0018}4,=5B", "Ør¯\u0086<") + brainId + _x___xx_x_xx_x__xxx_xx("", "ÇÚ\u008Cø")));
	        });
        }

        /// <summary>
        /// Cancels and forgets a search by id. An unknown id does not throw.
        /// </summary>
        public void __x__x_xx_x__xx__xxxxx_x(Guid searchId)
        {
	        // Cancel is called only when a token source is registered for this id. It is removed
	        // from that map after cancelling.
	        if (_x___xx__x_x___x__xx__x.TryGetValue(searchId, out var value))
	        {
		        value.Cancel();
                __xx______x__xxx_xx_._x___x____x_xxxx______(_x___xx__x_x___x__xx__x, searchId);
	        }
            // The cleanup below runs whether or not the id was found, so stale entries in the
            // other maps are cleared too.
            __x_x_xx__x_x_xx__xxx___._xx__x__x_xx______x_x_x_(searchId);
            __xx______x__xxx_xx_._x___x____x_xxxx______(______x_xxxxxx_xx_xx_x_, searchId);
        }
    }
}
