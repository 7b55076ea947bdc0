/*
 * Runs a paged full-text search over a Lucene index and turns each fetched batch of documents into
 * result items, dropping some by document type and by whether they or their source thought are
 * forgotten. The main search fetches a first page and then keeps fetching while the last page came
 * back full, too few results have been gathered, less than 10 seconds have passed and no
 * cancellation is requested. Eight ScoreDoc variables are passed by reference to every fetch, so
 * whatever the callee stores in them carries over into the next call. Results reach the caller as
 * they are produced through onResults, and are also gathered with a text log into the returned
 * object. The two other entry points check a flag and their id list, then hand off to a shared
 * method.
 */
using System.Diagnostics;
using WelreLio.____xx_x_xxxxx_xxxxx___;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;
using WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;

public partial class __xxx__x___xx___x_x__x : ISearcher, IDisposable
{
    /// <summary>
    /// There is no await in the body, so the whole search, including every page fetch and callback,
    /// runs synchronously on the caller's thread before the task completes.
    /// </summary>
    public async Task<__xxx__xx__xxxx_x______x> __xxx__xxxx_xx_xx_x_x__x(string query, int maxResults, _xxx__xxx__x____x____x__ brain, Action<List<__x_xx_x_xx__x__x__xx___>>? onResults, CancellationTokenSource? cancellation, ____xx_x_x_x__xx_xxx___ searchMode = ____xx_x_x_x__xx_xxx___.________x_xxx_xx_x_x,
        bool? includeForgotten = null)
    {
      _xxx_____xxx_xxxxxx_x__x?.___x_x_xxx__x_xxxxx_x_xx();
      List<__x_xx_x_xx__x__x__xx___> results = new List<__x_xx_x_xx__x__x__xx___>();
      List<string> log = new List<string>();
      // Thoughts-only mode depends on the enum's declared order: any mode other than the default
      // whose value is at or below the named member counts. ToSearchResults then drops every
      // non-thought document.
      var thoughtsOnly = searchMode != ____xx_x_x_x__xx_xxx___.________x_xxx_xx_x_x &&
                         searchMode <= ____xx_x_x_x__xx_xxx___._xxxxx_x__x_x___x__;
      // Pages are over-fetched by half because filtering can discard documents, using integer
      // division: maxResults 10 gives 15, 7 gives 10, 1 gives 1 and 0 gives 0.
      var batchSize = maxResults + (maxResults / 2);
      var stopwatch = Stopwatch.StartNew();
      // The same text is sent to the logging call and also appended to the log returned to the
      // caller.
      var message = _x___xx__x_xx_xxx____x_x("©vhbcwKK\u0013Y4:=33\u0010K\u0010\u000BáîàµïÆËÃÛ×æ«»©ÂË", "Ðq»ü¥m") + query + _x___xx__x_xx_xxx____x_x("óö", "");
      _xxx____xx__xxx_xxxx__xx._x_x__xxxxx_xxxxxxx(__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(message));
      log.Add(message);
      log.Add(_x___xx__x_xx_xxx____x_x("ç·\u008Eqxtvk\u0006OFZ+'p$;\u0004\u001E\u0010\u0012¡ááðò\u0084ÍÝËàå", "") + query + _x___xx__x_xx_xxx____x_x("âý", "|Ì\u0004s\u0084N\rBú"));
      // These start as null so the first fetch starts from the top, and the loop below reuses them
      // so each later fetch picks up their updated values.
      Lucene.Net.Search.ScoreDoc? lastScoreDoc1 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc2 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc3 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc4 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc5 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc6 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc7 = null;
      Lucene.Net.Search.ScoreDoc? lastScoreDoc8 = null;
      // Inside the callback, the raw batch is first passed with the results gathered so far to a
      // helper whose returned list replaces it. Conversion is then capped at the remaining room,
      // maxResults minus results.Count, so results does not grow past maxResults.
      var found = _xxxx____xx_x___xx____(query, batchSize, brain.__xx_xx_xxxxx___xx_xxx__, null, null, ref lastScoreDoc1, ref lastScoreDoc2, ref lastScoreDoc3, ref lastScoreDoc4, ref lastScoreDoc5, ref lastScoreDoc6, ref lastScoreDoc7, ref lastScoreDoc8, log, searchMode, false, cancellation,
        (batch) =>
        {
          batch = _xxxx_xxx_xxxx_x_x_xx_x(results, batch);
          var fetched = _x___xx__x_xx_xxx____x_x("KzdoAEF\u0019\"5/<2C\u0019\u0014\u0019\råå´ýÍÜÞÓ\u009E¡£°©Á\u0081\u0081Ö", "") +
                        $"{stopwatch.ElapsedMilliseconds}" +
                        _x___x__xx__x__xx_x____x + $"{batch.Count}" +
                        _x___xx__x_xx_xxx____x_x("", "?³#2?");
          log.Add(fetched);
          var converted = ToSearchResults(brain, batch,
            maxResults - results.Count, cancellation, thoughtsOnly,
            onResults, includeForgotten);
          var summary = _x___xx__x_xx_xxx____x_x("", "\"rºmÂ\u001Ar\u000Bà\u001FÊÐ") + $"{stopwatch.ElapsedMilliseconds}" +
                        _x___xx__x_xx_xxx____x_x("", ";´¥\u0091zxOWç?") + $"{converted.Count}" + _x___xx__x_xx_xxx____x_x("", "É\u008B\u0095ÔÂ¿°ç");
          log.Add(summary);
          results.AddRange(converted);
        });
      // An empty first page ends the search at once, returning the empty results with the log
      // built so far.
      if (found.Count == 0)
      {
        return new __xxx__xx__xxxx_x______x(results, log);
      }
      // This second stopwatch times only the paging loop. Its 10000 ms limit is checked before
      // each page, so one slow page can run past it.
      var timeout = Stopwatch.StartNew();
      // A page shorter than batchSize is taken to mean the index has no more hits. Example:
      // maxResults 10, batchSize 15, a full page of 15 that yields 6 results after filtering, so
      // another page is fetched.
      while (found.Count >= batchSize && results.Count < maxResults &&
             timeout.ElapsedMilliseconds < 10000)
      {
        // Cancellation is checked only between pages here; ToSearchResults also checks it for each
        // document.
        if (cancellation != null && cancellation.IsCancellationRequested) break;
        found = _xxxx____xx_x___xx____(query, batchSize, brain.__xx_xx_xxxxx___xx_xxx__, null, null, ref lastScoreDoc1, ref lastScoreDoc2, ref lastScoreDoc3, ref lastScoreDoc4, ref lastScoreDoc5, ref lastScoreDoc6, ref lastScoreDoc7, ref lastScoreDoc8, log, searchMode, false, cancellation,
          (batch) =>
          {
            batch = _xxxx_xxx_xxxx_x_x_xx_x(results, batch);
            var fetched = _x___xx__x_xx_xxx____x_x("", "\u0013ÛG9%-¥Êë&s{") + $"{stopwatch.ElapsedMilliseconds}" +
                          _x___xx__x_xx_xxx____x_x(",~i\u0001_FBUd", "") + $"{batch.Count}" + _x___xx__x_xx_xxx____x_x("Ørb}`pWY\u001F", "áÓ6\r\u009C\u001Cæ|~È");
            log.Add(fetched);
            var converted = ToSearchResults(brain, batch,
              maxResults - results.Count, cancellation, thoughtsOnly,
              onResults, includeForgotten);
            var summary = _x___xx__x_xx_xxx____x_x("RyW^XVXf ;)\u0007I\u0013\u0002\u000C÷éýî\u0081ÊÝ×Ôªë¡¼\u0081\u0095\u008D\u009DÜvnalLS]\u0015_,'!4:\u0012\u0008\u0010[ëç°", "") + $"{stopwatch.ElapsedMilliseconds}" +
                          _x___xx__x_xx_xxx____x_x(",~i\u0001_FBUd", "s\u009D+Ï\r\u0097¬ZÅ¼åqÜ#\u0094\u009AÏ") + $"{converted.Count}" + _x___xx__x_xx_xxx____x_x("", "qh&6E\u0015_b");
            log.Add(summary);
            results.AddRange(converted);
          });
      }
      return new __xxx__xx__xxxx_x______x(results, log);
    }

    /// <summary>
    /// Walks documents in order and reads each one's type field. It resolves the item through the
    /// brain by the stored Guid and keeps it unless it is missing or filtered as forgotten. Kept
    /// items are passed to onResults in groups. The returned list holds the same items that were
    /// already streamed.
    /// </summary>
    private List<__x_xx_x_xx__x__x__xx___> ToSearchResults(_xxx__xxx__x____x____x__ brain, List<Lucene.Net.Documents.Document> documents, int maxCount, CancellationTokenSource? cancellation, bool thoughtsOnly, Action<List<__x_xx_x_xx__x__x__xx___>>? onResults, bool? includeForgotten = null)
    {
      List<__x_xx_x_xx__x__x__xx___> results = new List<__x_xx_x_xx__x__x__xx___>();
      List<__x_xx_x_xx__x__x__xx___> batch = new List<__x_xx_x_xx__x__x__xx___>();
      // An explicit includeForgotten overrides the brain's own setting; null falls back to the
      // inverse of that brain property.
      var hideForgotten = includeForgotten != null ? !includeForgotten.Value : !brain._xxx____x_xx_x___xx__xx_;
      var added = 0;
      for (var i = 0; i < documents.Count; i++)
      {
        // Stops once maxCount items have been kept; maxCount 0 stops before the first document.
        if (added == maxCount || cancellation != null && cancellation.IsCancellationRequested) break;
        var document = documents[i];
        // If the field is missing or does not parse, TryParse leaves documentType at the enum's
        // zero value, and the switch handles that value like any other.
        Enum.TryParse(document.Get(_x___x__xx__x__xx_x____x), out __xxx_x__x__xx_xxxx_x__x documentType);
        switch (documentType)
        {
          case __xxx_x__x__xx_xxxx_x__x._xxx_xx__x___x_xxx_x__:
            // The Guid constructor throws if the stored id is not a valid Guid string; the same
            // holds for every lookup below.
            var thought = brain._xx_xxxx_xx__x__x_xx_xx_(new Guid(document.Get(__xx_xxxx__x_x___x_x))).Thought;
            if (thought != null && (!hideForgotten || !thought.ForgottenDateTime.HasValue))
            {
              batch.Add(__x_xx_x_xx__x__x__xx___.____xxxxxx_x___xxx__x_x(thought));
              added++;
            }

            break;
          case __xxx_x__x__xx_xxxx_x__x._xx_x___x__xxx___xxx_x_:
            if (!thoughtsOnly)
            {
              var link = brain._xxxxxx__xxxx___x__x_xx(new Guid(document.Get(__xx_xxxx__x_x___x_x)), true).Link;
              if (link != null)
              {
                // When hiding, a link is dropped if either endpoint thought is forgotten. An
                // endpoint whose thought lookup returns null passes, because the null-conditional
                // yields null.
                if (!hideForgotten || brain._xx_xxxx_xx__x__x_xx_xx_(link.ThoughtIdA).Thought?.ForgottenDateTime == null && brain._xx_xxxx_xx__x__x_xx_xx_(link.ThoughtIdB).Thought?.ForgottenDateTime == null)
                {
                  batch.Add(__x_xx_x_xx__x__x__xx___.____xxxxxx_x___xxx__x_x(link));
                  added++;
                }
              }
            }
            break;
          case __xxx_x__x__xx_xxxx_x__x._x_xx___xxx_x______x_x:
            if (!thoughtsOnly)
            {
              var attachment = brain._x_xxx_xxx_x___x_xx__x_(new Guid(document.Get(__xx_xxxx__x_x___x_x)));
              if (attachment != null)
              {
                // When hiding, an attachment is dropped only when its source type equals this one
                // member and its source thought is forgotten.
                if (!hideForgotten || attachment.SourceType != __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.________xxx_xx_x_xx__x || brain._xx_xxxx_xx__x__x_xx_xx_(attachment.SourceId).Thought?.ForgottenDateTime == null)
                {
                  // The attachment flag chooses between two factory calls; only the second passes
                  // the attachment's name.
                  batch.Add(attachment._xx__x____x__xxxxx__xx_
                    ? __x_xx_x_xx__x__x__xx___._xxxxx______x_xx_xxxx__x(attachment.SourceId, ((_xx___x_xxx_______x_x__)attachment).Id, attachment.SourceType)
                    : __x_xx_x_xx__x__x__xx___.___x_____xx_x_x___x(attachment.SourceId, attachment.Name, ((_xx___x_xxx_______x_x__)attachment).Id, attachment.SourceType));
                  added++;
                }
              }
            }
            break;
          case __xxx_x__x__xx_xxxx_x__x.CalendarEvent:
            if (!thoughtsOnly)
            {
              var calendarEvent = brain._x__x_xx_x_x_xxxx__x__x(new Guid(document.Get(__xx_xxxx__x_x___x_x))).CalendarEvent;
              if (calendarEvent != null)
              {
                // When hiding, a calendar event is kept if its source type differs, it has no
                // source id, or its source thought is not forgotten.
                if (!hideForgotten || calendarEvent.SourceType != ____x_xxx__x_xx_x___x__._xx_xx_xxx__x_x_xxx__x_x._x_xx_xxx__xx_x_xxx_x___ || !calendarEvent.SourceId.HasValue || brain._xx_xxxx_xx__x__x_xx_xx_(calendarEvent.SourceId.Value).Thought?.ForgottenDateTime == null)
                {
                  batch.Add(__x_xx_x_xx__x__x__xx___.____xxxxxx_x___xxx__x_x(calendarEvent));
                  added++;
                }
              }
            }
            break;
          default:
            // An unrecognised type throws only outside thoughts-only mode; in thoughts-only mode
            // it is silently skipped.
            if (!thoughtsOnly) throw new Exception(_x___xx__x_xx_xxx____x_x("ÂðÀÔÃß¢¼ª²ý\u0081\u0085\u0086\u0090uq/bdTN\u0012P.g=0=\u0011\t\u0019X\rãþá÷Ö\u0087", "'4£\u0098\u0091ÏBÙ"));
            break;
        }
        // Once the pending group reaches the threshold it is handed to onResults, moved into
        // results and cleared.
        if (batch.Count >= _x_____xxxx_x_xxx_xx____)
        {
          if (onResults != null) onResults.Invoke(batch);
          results.AddRange(batch);
          batch.Clear();
        }
      }
      // A final partial group is flushed the same way, so onResults never receives an empty list
      // from here.
      if (batch.Count > 0)
      {
        if (onResults != null) onResults.Invoke(batch);
        results.AddRange(batch);
      }
      return results;
    }

    /// <summary>
    /// Returns an empty result and an empty log without searching when the flag is set or
    /// thoughtIds is null or empty. Otherwise it passes thoughtIds with false and leaves the
    /// related-id argument null.
    /// </summary>
    public async Task<__xxx__xx__xxxx_x______x> _xx__x__xxx______xxx_x_x(string query, int maxResults, Guid brainId, List<Guid>? thoughtIds, Action<List<__x_xx_x_xx__x__x__xx___>>? onResults, CancellationTokenSource? cancellation, ____xx_x_x_x__xx_xxx___ searchMode = ____xx_x_x_x__xx_xxx___.________x_xxx_xx_x_x, bool? includeForgotten = null)
    {
      _xxx_____xxx_xxxxxx_x__x?.___x_x_xxx__x_xxxxx_x_xx();
      if (_xxxx_xx_xx_xx_xx_x_xxx_ || thoughtIds == null || thoughtIds.Count == 0) return new __xxx__xx__xxxx_x______x(new List<__x_xx_x_xx__x__x__xx___>(), new List<string>());
      return ______xxx_x_xxx_x___xx_x(query, maxResults, brainId, null, thoughtIds, false, onResults, cancellation, searchMode, includeForgotten);
    }

    /// <summary>
    /// Only the flag is checked here; relatedIds is passed on with true even when it is null or
    /// empty.
    /// </summary>
    public async Task<__xxx__xx__xxxx_x______x> _______xx_x_xxx_x__xxx_(string query, int maxResults, Guid brainId, List<Guid>? relatedIds, Action<List<__x_xx_x_xx__x__x__xx___>>? onResults, CancellationTokenSource? cancellation, ____xx_x_x_x__xx_xxx___ searchMode = ____xx_x_x_x__xx_xxx___.________x_xxx_xx_x_x, bool? includeForgotten = null)
    {
      _xxx_____xxx_xxxxxx_x__x?.___x_x_xxx__x_xxxxx_x_xx();
      if (_xx___x_x__x_xx_x___xx_x) return new __xxx__xx__xxxx_x______x(new List<__x_xx_x_xx__x__x__xx___>(), new List<string>());
      return ______xxx_x_xxx_x___xx_x(query, maxResults, brainId, relatedIds, null, true, onResults, cancellation, searchMode, includeForgotten);
    }
  }
