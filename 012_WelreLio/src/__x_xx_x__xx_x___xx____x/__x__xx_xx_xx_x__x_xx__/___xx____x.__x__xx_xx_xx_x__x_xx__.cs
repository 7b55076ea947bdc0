/*
 * Indexes a source's attachments and calendar events, keeps the Lucene index compact, and runs
 * searches in up to two stages. IndexAttachmentSource walks one source's attachments and calendar
 * events and indexes each one, optionally deleting its old entry by id first, then re-indexes the
 * source itself as one of two kinds. RunIndexMaintenance does its work at most once per six hours,
 * and force-merges the index into one segment when the segment count passes a threshold field.
 * SearchDocuments cleans up the query and, for plain queries, runs phraseQuery before a term
 * search that fills the remaining slots. Paging positions travel through ref ScoreDoc arguments,
 * and each non-empty batch goes to the onResults callback as soon as it is found.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using WelreLio.__xxx__x____x__x_xx_x__x_xx___x__x_xx_xxx___x_____x;
using WelreLio.____xx___xxxx_x.____x_x_x__xxxx____;
using WelreLio.garvabex;
using WelreLio.garvabex._x____x___x__x__xx_xx__;
using WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx;
using WelreLio.___xx____x.__x_x__xx__xxxxx_x;
using WelreLio.___xx__xxx____xx_xxx___;
using Lucene.Net.Documents;
using Lucene.Net.Search;

namespace WelreLio.__x_xx_x__xx_x___xx____x.__x__xx_xx_xx_x__x_xx__
{
  public partial class _xxx_x_xx_x__xxx__xx_x_x : IDisposable, ISearcher
  {
    /// <summary>
    /// Adds each indexed attachment and calendar event to the matching ref counter and calls
    /// onItemIndexed once per item, so callers can track progress across many sources. When
    /// removeExisting is true, every child and the source itself is deleted by id before being
    /// added again.
    /// </summary>
    private void IndexAttachmentSource(_x____xx_x_xx_xx_xxx_xx_ brainData, IAttachmentSource source, IEnumerable<Guid> relatedIds, ref int attachmentCount, ref int calendarEventCount, bool removeExisting, Action onItemIndexed)
    {
      ___xx_x_xxxx_x_xxxxx_xxx brainInfo = brainData.__xx_x_xx_x_xxxxxxxx__x_.__xx___xx_x___x_xx___xxx;
      // The kind chosen here also picks the cast near the end, so any source that is not
      // _xxxx__xxx__xxxxxxx_x must be a ___xx_____x_xxxx__xxxx__, or that cast throws
      // InvalidCastException.
      ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__ sourceKind = source is _xxxx__xxx__xxxxxxx_x ? ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Thought : ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Link;
      // Only _xxxx__xxx__xxxxxxx_x sources carry an ACType; every other source passes 0 down to
      // the child indexers.
      int sourceTypeId = (source as _xxxx__xxx__xxxxxxx_x)?.ACType ?? 0;
      // When the mode field equals this value, attachments are skipped entirely, but calendar
      // events and the source are still handled.
      if (__xxxx__x___xxxx_x__xx_x != __xx___x__xx_xxxxx_xx__x.__x_x__x_x__xx____x_x_xxx)
      {
        var attachmentsResult = brainData.__xxx_xxxxx__x_______x__(source.Id, sourceKind);
        // A failed lookup is skipped without an error, and the counters stay unchanged.
        if (attachmentsResult._xx_x_xxxx__x_x_xxx_x__())
        {
          foreach (____x_______xxx_x_x__xxx attachment in attachmentsResult.Data.Attachments)
          {
            // In the ____xxx___xx____xxxx__xx_ mode, only attachments with the flag set are
            // indexed; in any other mode every attachment is indexed.
            if (__xxxx__x___xxxx_x__xx_x != __xx___x__xx_xxxxx_xx__x.____xxx___xx____xxxx__xx_ || attachment.___x_x___x_xxxxxx__x_x)
            {
              if (removeExisting)
                _x__xxxxxx_xx_xx_xx_x__(((__x__x_x_xx_xx_x_x___) attachment).Id);
              ____xx_x_x___xxxxx__xx__(attachment, brainData, source.___xx_xxxxx_xx_x_xxxx_x_, sourceTypeId, __xxx__x_____x_xx__xx__);
              // Counts only the attachments that were indexed, not every attachment the lookup
              // returned.
              ++attachmentCount;
              if (onItemIndexed != null)
                onItemIndexed();
            }
          }
        }
      }
      // Calendar events are indexed only while this flag is set, whatever the attachment mode is.
      if (_xx_xx__x_x__x___xxxx__)
      {
        var calendarResult = brainData._x_xxx____xx__xxxx__xx(source.Id);
        if (calendarResult._xx_x_xxxx__x_x_xxx_x__())
        {
          foreach (_x_x_x_x___x_x_x__xxx_xx calendarEvent in calendarResult.CalendarEvents)
          {
            if (removeExisting)
              _x__xxxxxx_xx_xx_xx_x__(((__x__x_x_xx_xx_x_x___) calendarEvent).Id);
            _xxxxx_xx_xxx__xxx_x_x(calendarEvent, brainInfo, source.___xx_xxxxx_xx_x_xxxx_x_, sourceTypeId);
            ++calendarEventCount;
            if (onItemIndexed != null)
              onItemIndexed();
          }
        }
      }
      // The source's own entry is deleted after its children are handled and just before it is
      // written again.
      if (removeExisting)
        _x__xxxxxx_xx_xx_xx_x__(source.Id);
      if (sourceKind == ____x_______xxx_x_x__xxx._____x_xxxxxx__xxx_x__.Thought)
      {
        ___xx_x__x__xx___x_____((_xxxx__xxx__xxxxxxx_x) source, brainInfo, relatedIds);
      }
      else
      {
        _xx_xx_xx__x___xx_xx_x_((___xx_____x_xxxx__xxxx__) source, brainInfo);
      }
    }

    /// <summary>
    /// Stamps the time before doing any work, so a run that throws still waits six hours before the
    /// next attempt.
    /// </summary>
    private void RunIndexMaintenance()
    {
      var elapsed = DateTime.UtcNow - __x_x__xxxx___x_____xxxx;
      // An elapsed time of exactly six hours does not pass the check; it must be strictly greater.
      if (!(elapsed > TimeSpan.FromHours(6.0)))
        return;
      __x_x__xxxx___x_____xxxx = DateTime.UtcNow;
      ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("®\u009C\u009E`axvx\u0006DR\u001B\u0004&\"4;(\t\u0001\u001Dä¨æå½ÊÎ×Ý¥£àûò", "")));
      try
      {
        var str = this.__x__x_x__xxx_x___xx__x.SegString();
        // Gets the segment count by splitting the writer's segment description on a separator and
        // counting the non-empty pieces.
        var length = str.Split(new string[1] {
          _x___xx_x_xx_x__xxx_xx("|<", "\nÇ#g\u00809\u0085§;UmÕô\u000E")
        }, StringSplitOptions.RemoveEmptyEntries).Length;
        // The count is stored in a field even when no merge follows.
        this._x__xxx___xx___xxx__xx__ = length;
        var message1 = length.ToString("N0");
        ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(_x___xx_x_xx_x__xxx_xx("*\u0018/2;_ \u0011;*5\u0015\u0016\u000E\u000F\u0014_", ""), message1, _x___xx_x_xx_x__xxx_xx(":;OHHd[\"!64\u0015\u001BU", ":\u0090ôT\u009FÌ"), ____xx___xx__x_xxx_xxxx.ToString())));
        // Merges only when the count is strictly above the threshold, so a count equal to it is
        // left alone.
        if (length > ____xx___xx__x_xxx_xxxx)
        {
          ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("ÚäöìÑÅÝÝá\u008E\u00A0¤¾\u0081¦\u0097\u008Bfm!83", "\u001B\u001Dêf\u0097e9")));
          // The start time and the measured duration are kept in fields, so the last merge can be
          // reported later.
          var stopwatch = Stopwatch.StartNew();
          this.___x_x____x__xxx__xxx___ = DateTime.UtcNow;
          // ForceMerge(1) rewrites all segments into one and blocks until it is done, which can
          // take minutes on a large index.
          this.__x__x_x__xxx_x___xx__x.ForceMerge(1);
          this.____x__xx_x__xxxxxxxxxx = stopwatch.Elapsed;
          ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(string.Concat(new string[] {
            _x___xx_x_xx_x__xxx_xx("\u0085¥£»º«\u0088\u0086\u009Cf*rwrVAQO'-p>0E", "ED»~g\u0010I"),
            this.____x__xx_x__xxxxxxxxxx.ToString(),
            _x___xx_x_xx_x__xxx_xx("\u0013\u0012", "\u000Fà\u0087»÷"),
            this.____x__xx_x__xxxxxxxxxx.TotalMinutes.ToString(),
            _x___xx_x_xx_x__xxx_xx("è", "ùBs®\"mOv")
          })));
          // Commits so the merged segment is saved to disk; without this the merge would not be
          // durable.
          this.__x__x_x__xxx_x___xx__x.Commit();
        }
        else
          ____xxx____x_xx___xxxx_x._x_xxxx_____xx_xxxx_xx_(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("}-;32\u0013\0\u001E\u0014\u001F¡ÿîå½ÊÄÆ\u0099£¦¢¹¹\u0087", "")));
      }
      catch (Exception ex)
      {
        // Any failure is logged with the full exception text and not rethrown, so maintenance
        // never stops the caller.
        ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(_x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("®\u008A\u009Adx{\u007FrJ\u000BVL2. 2| \u0002\u0014\u001B\u0014ÏãðþÚúÄÖÊ°¿éú", "\u009D\u0006~Éí") + ex.ToString()));
      }
    }

    /// <summary>
    /// Raises a flag around two small staged searches and lowers it afterward; neither search gets
    /// a cancellation source or a callback.
    /// </summary>
    private void WarmUpIndex()
    {
      this._xx___xxx_x__xx_xxx__xx_ = true;
      // The same two cursor variables are passed to both calls, so any position the first search
      // sets carries into the second.
      ScoreDoc firstAfter = null;
      ScoreDoc secondAfter = null;
      this.SearchInStages(_x___xx_x_xx_x__xxx_xx("ö", "xÛ!e\u008F¬p\u0084ë´Aæ\u009F7Ú"), 100, ref firstAfter, ref secondAfter, new Guid?(Guid.Parse(_x___xx_x_xx_x__xxx_xx("ÅÉ6k8!\u007F\u0017\u0006S\\uwca>[\u000E\\\u0019\u001A°¿¹ª\u0096\u0090ÓÑÛ§ýê¿ÐÚ", "ÑHK·¼"))), null, null, null, true, false, null, null);
      this.SearchInStages(_x___xx_x_xx_x__xxx_xx("\u009AÝ´¬½µÀ", "N½oÎ\\"), 100, ref firstAfter, ref secondAfter, null, null, null, null, true, false, null, null);
      this._xx___xxx_x__xx_xxx__xx_ = false;
    }

    /// <summary>
    /// Plain queries get a phraseQuery pass first and a term pass for the rest; quoted, wildcard or
    /// raw queries get a single term search. Each ref ScoreDoc is a separate cursor for one pass
    /// and one kind, so paging resumes where that pass stopped.
    /// </summary>
    private List<Document> SearchDocuments(
      string query,
      int maxResults,
      Guid? scopeId,
      List<Guid> includedIds,
      List<Guid> excludedIds,
      ref ScoreDoc phraseAfter,
      ref ScoreDoc phraseFirstAfter,
      ref ScoreDoc phraseSecondAfter,
      ref ScoreDoc termAfter,
      ref ScoreDoc termFirstAfter,
      ref ScoreDoc termSecondAfter,
      List<string> fields,
      _xxxx_______x_xx____xxx searchScope,
      bool isRawQuery,
      CancellationTokenSource cancellation,
      Action<List<Document>> onResults)
    {
      // Only spaces are trimmed. Curly quotes become straight quotes so the quoted check below
      // sees them.
      query = query.Trim(' ');
      query = query.Replace('“', '"');
      query = query.Replace('”', '"');
      // A query counts as a wildcard query if any word ends with '*'. For example, "foo ba*" is
      // true and "fo*o bar" is false.
      bool hasWildcard = query.Split(' ', StringSplitOptions.RemoveEmptyEntries).ToList<string>().Exists((Predicate<string>) (word => word.EndsWith('*')));
      // A query counts as quoted only when it both starts and ends with '"'. A lone '"' passes
      // both tests, so it counts as quoted.
      bool isUnquoted = !query.StartsWith('"') || !query.EndsWith('"');
      bool isPlainQuery = isUnquoted && !hasWildcard && !isRawQuery;
      _xxx_x__xxx_x_x_xxxx___x mappedKind;
      // Maps the search scope to a search kind; any scope not listed falls back to
      // ____xxx__xxxx__x__x_xxx, which sends the search to the staged path.
      switch (searchScope)
      {
        case _xxxx_______x_xx____xxx.__x_xx_x_x_xx__xx_x__x__:
          mappedKind = _xxx_x__xxx_x_x_xxxx___x.__x_xx_x_x_xx__xx_x__x__;
          break;
        case _xxxx_______x_xx____xxx.___x_xx__x______xxx_xxxx:
          mappedKind = _xxx_x__xxx_x_x_xxxx___x.___x_xx__x______xxx_xxxx;
          break;
        case _xxxx_______x_xx____xxx.__x_x____xx_xxxx_x__x__:
          mappedKind = _xxx_x__xxx_x_x_xxxx___x.__x_x____xx_xxxx_x__x__;
          break;
        default:
          mappedKind = _xxx_x__xxx_x_x_xxxx___x.____xxx__xxxx__x__x_xxx;
          break;
      }
      _xxx_x__xxx_x_x_xxxx___x searchKind = mappedKind;
      if (!isPlainQuery)
      {
        if (searchKind != _xxx_x__xxx_x_x_xxxx___x.____xxx__xxxx__x__x_xxx)
        {
          List<Document> data = this.__x_x_x____xx___x____x_(query, maxResults, ref termAfter, scopeId, includedIds, excludedIds, fields, searchKind, isRawQuery, cancellation, false);
          // The callback is skipped when the search was cancelled or found nothing, but the data
          // is still returned.
          if (data.Count > 0 && (cancellation == null || !cancellation.IsCancellationRequested))
          {
            Action<List<Document>> action = onResults;
            if (action != null)
              action(data);
          }
          return data;
        }
        // With the fallback kind, the search runs in two sorted stages instead of a single pass.
        return this.SearchInStages(query, maxResults, ref termFirstAfter, ref termSecondAfter, scopeId, includedIds, excludedIds, fields, isRawQuery, true, cancellation, onResults);
      }
      Stopwatch sw = Stopwatch.StartNew();
      List<Document> documentList1 = new List<Document>();
      // The phrase pass runs only when no term cursor is set yet, so on later pages the method
      // goes straight to term results.
      if (termAfter == null && termFirstAfter == null && termSecondAfter == null)
      {
        string phraseQuery = _x___xx_x_xx_x__xxx_xx("é", "dö¤Ë4ÆÕú") + query + _x___xx_x_xx_x__xxx_xx("¾", "lÇ+=\"~\u001E¦Æ");
        List<Document> documentList2;
        if (searchKind != _xxx_x__xxx_x_x_xxxx___x.____xxx__xxxx__x__x_xxx)
        {
          // Phrase results are returned in the order the search gave them; only term results are
          // sorted.
          documentList2 = this.__x_x_x____xx___x____x_(phraseQuery, maxResults, ref phraseAfter, scopeId, includedIds, excludedIds, fields, searchKind, isRawQuery, cancellation, false);
          if (cancellation != null && cancellation.IsCancellationRequested)
            return documentList2;
          if (documentList2.Count > 0)
          {
            Action<List<Document>> action = onResults;
            if (action != null)
              action(documentList2);
          }
        }
        else
          documentList2 = this.SearchInStages(phraseQuery, maxResults, ref phraseFirstAfter, ref phraseSecondAfter, scopeId, includedIds, excludedIds, fields, isRawQuery, false, cancellation, onResults);
        documentList1.AddRange((IEnumerable<Document>) documentList2);
      }
      if (cancellation != null && cancellation.IsCancellationRequested)
        return documentList1;
      // The term pass asks only for the shortfall. For example, with maxResults 20 and 8 phrase
      // hits, count is 12.
      if (documentList1.Count < maxResults)
      {
        List<Document> documentList3 = new List<Document>();
        int count = maxResults - documentList1.Count;
        // This compares searchScope itself with the enum's default value, not the mapped
        // searchKind.
        if (searchScope != default(_xxxx_______x_xx____xxx))
        {
          sw.Restart();
          List<Document> documentList4 = this.__x_x_x____xx___x____x_(query, count, ref termAfter, scopeId, includedIds, excludedIds, fields, searchKind, isRawQuery, cancellation, false);
          // On cancellation, only the phrase results gathered so far are returned, and the term
          // batch is dropped.
          if (cancellation != null && cancellation.IsCancellationRequested)
            return documentList1;
          // The term batch is sorted with a comparer built from the query before it is reported
          // and appended.
          documentList4.Sort((IComparer<Document>) new _xxx_____xx__x_x__x___x(query));
          if (documentList4.Count > 0)
          {
            documentList3.AddRange((IEnumerable<Document>) documentList4);
            Action<List<Document>> action = onResults;
            if (action != null)
              action(documentList4);
          }
        }
        else
          documentList3 = this.SearchInStages(query, count, ref termFirstAfter, ref termSecondAfter, scopeId, includedIds, excludedIds, fields, isRawQuery, true, cancellation, onResults);
        documentList1.AddRange((IEnumerable<Document>) documentList3);
      }
      return documentList1;
    }

    /// <summary>
    /// Runs the ___x_xx__x______xxx_xxxx kind first and then the __x_x____xx_xxxx_x__x__ kind, each
    /// with its own cursor. When sortResults is true, each batch is sorted on its own, so the first
    /// pass's results always come before the second's.
    /// </summary>
    private List<Document> SearchInStages(
      string query,
      int maxResults,
      ref ScoreDoc firstAfter,
      ref ScoreDoc secondAfter,
      Guid? scopeId,
      List<Guid> includedIds,
      List<Guid> excludedIds,
      List<string> fields,
      bool isRawQuery,
      bool sortResults,
      CancellationTokenSource cancellation,
      Action<List<Document>> onResults)
    {
      List<Document> documentList = new List<Document>();
      List<Document> data1 = this.__x_x_x____xx___x____x_(query, maxResults, ref firstAfter, scopeId, includedIds, excludedIds, fields, _xxx_x__xxx_x_x_xxxx___x.___x_xx__x______xxx_xxxx, isRawQuery, cancellation, false);
      // This point is reached before anything is added, so a cancelled first pass returns an empty
      // list.
      if (cancellation != null && cancellation.IsCancellationRequested)
        return documentList;
      if (sortResults)
        data1.Sort((IComparer<Document>) new _xxx_____xx__x_x__x___x(query));
      if (data1.Count > 0)
      {
        documentList.AddRange((IEnumerable<Document>) data1);
        Action<List<Document>> action = onResults;
        if (action != null)
          action(data1);
      }
      // The second pass asks only for what is left. For example, with maxResults 100 and 30
      // first-pass hits, it requests 70.
      List<Document> data2 = this.__x_x_x____xx___x____x_(query, maxResults - documentList.Count, ref secondAfter, scopeId, includedIds, excludedIds, fields, _xxx_x__xxx_x_x_xxxx___x.__x_x____xx_xxxx_x__x__, isRawQuery, cancellation, false);
      // A cancelled second pass returns only the first pass's documents.
      if (cancellation != null && cancellation.IsCancellationRequested)
        return documentList;
      if (sortResults)
        data2.Sort((IComparer<Document>) new _xxx_____xx__x_x__x___x(query));
      if (data2.Count > 0)
      {
        documentList.AddRange((IEnumerable<Document>) data2);
        Action<List<Document>> action = onResults;
        if (action != null)
          action(data2);
      }
      return documentList;
    }
  }
}
