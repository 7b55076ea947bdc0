/*
 * Part of a Lucene.Net-backed searcher class that escapes query text, builds a text report of
 * index statistics and counters, checks whether ids are present in the index, and runs searches
 * that collect converted results. Each index lookup takes an IndexSearcher from
 * _xx______x_xxxxxx_x___ with Acquire and returns it with Release in a finally block, so the pair
 * stays balanced even when Search throws. The paged search calls _x___x_xxxxx_xx__x_xx__x
 * repeatedly, passing six ScoreDoc cursors by ref so each call carries on from the last one. Its
 * callback filters each batch, converts it and appends it to one shared results list. Most of the
 * async methods here contain no await and so run synchronously on the caller's thread.
 */
using Lucene.Net.Documents;
using Lucene.Net.Search;
using Lucene.Net.Index;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.garvabex;
using WelreLio.___xx__xxx____xx_xxx___;
using SearchMode = WelreLio.garvabex._x____x___x__x__xx_xx__._xxxx_______x_xx____xxx;

namespace WelreLio.__x_xx_x__xx_x___xx____x.__x__xx_xx_xx_x__x_xx__
{
    public partial class _xxx_x_xx_x__xxx__xx_x_x : ISearcher, IDisposable
    {
		// ============================================================================================
        //                               FUNCTIONS	
        // ============================================================================================

		public static string __x_x__xx_xxxx___xx_xxx(string text, bool wrap)
        {
            var sb = new System.Text.StringBuilder();
            string input = text;

            // Each character found in ___xx_x__x_x__x_x____x__ gets a backslash before it. For
            // example, if '+' is in that set, "a+b" becomes "a\+b" and every other character is
            // copied unchanged. An empty text yields an empty string, or only the two surrounding
            // pieces when wrap is set. A null text throws at input.Length.
            for (int i = 0; i < input.Length; i++)
            {
                char c = input[i];
                if (___xx_x__x_x__x_x____x__.Contains(c))
                {
                    sb.Append('\\');
                }
                sb.Append(c);
            }

            if (!wrap)
                return sb.ToString();

            // When wrap is true, the escaped text is placed between two strings returned by
            // _x___xx_x_xx_x__xxx_xx.
            return _x___xx_x_xx_x__xxx_xx(":", "Ê$Iß)x\u000C¡s#") + sb + _x___xx_x_xx_x__xxx_xx("\u0004", "a\u0004\u0091/8EÈ&ü1ò");
        }
		/// <summary>
		/// The whole report is built inside Task.Run, and the StringBuilder is shared with that
		/// lambda. Awaiting the task before calling ToString ensures every line has been appended.
		/// Any exception is logged with code 1127, and the report is then returned holding only the
		/// lines written before the failure.
		/// </summary>
		public async Task<string> ___x___x__xx_xxxx_xxxx_x()
        {
            StringBuilder report;
			report = new StringBuilder();
            await Task.Run(() =>
            {
                try
                {
                    // Number of documents
                    using (var reader = DirectoryReader.Open(_x_xx__xxxxxx_xxxxx__x))
                    {
                        // A new reader is opened and disposed for these two counts. NumDocs leaves
                        // out deleted documents, and NumDeletedDocs reports the deletions that the
                        // open segments still hold.
                        int docCount = reader.NumDocs;
                        report.AppendLine(_x___xx_x_xx_x__xxx_xx("\u0016*\u000B\u000F\u0011\t¢æö·ÚÊÏÆ×¤¦»¥çÄ", "è=ô=sTE#þî") + $"{docCount:N0}");

                        int deletedCount = reader.NumDeletedDocs;
                        report.AppendLine(_x___xx_x_xx_x__xxx_xx("Cav@LB\u0017Q#l\u0017?\r\r\u001B\u0013\u0019¤ÏýúÕÊËÛÈ°ðñ", "") + $"{deletedCount:N0}");
                    }
					// Index size in MB
					string[] files = _x_xx__xxxxxx_xxxxx__x.ListAll();
                    // Sums the length of every file that ListAll reports. If a file disappears
                    // between listing and FileLength, the exception goes to the catch below and
                    // the report ends early.
                    long totalBytes = 0;
					foreach (string file in files)
					{
						totalBytes += _x_xx__xxxxxx_xxxxx__x.FileLength(file);
					}
					// Dividing by 1e6 gives decimal megabytes, so 2,500,000 bytes prints as 2.50.
					report.AppendLine(_x___xx_x_xx_x__xxx_xx("", "Aß\u00AD{MÁÊM\n\u0092\u0004") + $"{totalBytes / 1e6:N2}" + _x___xx_x_xx_x__xxx_xx("L>8", "·\u000Eô±ÓÁ±"));
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("kOFHc\u0019%9+\u0013\u001ET8êìóü¤\u0085", "") + $"{__x_x__xxxx___x_____xxxx}");
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("xp|\u007f{\u007f\u001C\u001E  (?6MLGZX*1.c", "Wp\u0012\n\u0010k¹\u00849[Ä<") + $"{_x__xxx___xx___xxx__xx__}");
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("IYMIvw\u00129ohgshî§äùý§±øä\u0084 0RFZS\u0018\u0019", "¤\u0015Õpµ$\u009A±¾") + (___x_x____x__xxx__xxx___ == DateTime.MinValue ? _x___xx_x_xx_x__xxx_xx("\u000F-93/", "") : ___x_x____x__xxx__xxx___.ToString()) + _x___xx_x_xx_x__xxx_xx("ÃÇÑ", "ëT\u0086\u001D ") + $"{____x__xx_x__xxxxxxxxxx}");
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("ÐÍßÀÞ¸`%·:<6¼Ø´¿®¸©¢ô¯®£¯Sc^`fS", "Ñù°ÙÁ\u00837W") + $"{__________x__xxx_xx_x__x:N0}");
                    // The cast to double prevents integer division. For example, 1500 over 3 gives
                    // 500. A zero divisor gives infinity or NaN here instead of throwing.
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("\u0011!;\u0017\r\u0014\u001F¡ÁáâøÖÅÓÕà\u0094«´®\u0080\u0082Ñ¬ijk/<", "1öÐW\u008E") + $"{(double)___x_xx___xxxxxxxx_x_xx_ / __________x__xxx_xx_x__x:N0}" + _x___xx_x_xx_x__xxx_xx("7sV", ""));
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("qLFV+'7w\r\0\r\u0001\u0019é¨ÆøùÁÓ\u0088\u0099", "") + $"{_xx___xxx_x__xx_xxx__xx_}");
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("]TL]U1i\u001227\u000B\u000BS3ïìêîøÀ\u008BüÖ·ýî", "") + $"{__x_x_xx__x_x_xx__xxx___.Count}");
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx(">ñëøöì\u0086äÚß§±µ³äÅ", "|Ä®\u008Cü$§J\u0086f") + $"{___xxxxxxx____x_xxx_____}");
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("7SSRM1_.1.,(é¬òÞìÔÎã", "Z0{d>") + $"{__xxxx_x____xxxx_xxxx_x}" + _x___xx_x_xx_x__xxx_xx(";KZCB[6b", "\"ùj\u0094Ù\u00830"));
                    report.AppendLine(_x___xx_x_xx_x__xxx_xx("h_]g= #zg_]XYY0±§£ÈÂÙÆÃ©ÀàÏÐÓ\u0016", "") + $"{_xx_xxxx__x___x_xxxxx.Count}");
                    // The id list is written only when it has entries, with one line per id
                    // between two fixed pieces.
                    if (_xx____x____xxxxx_x_xxx.Count > 0)
                    {
						report.AppendLine(_x___xx_x_xx_x__xxx_xx("\u001F°ÀÊ²ÎÇÑí\u008Bè£µÖ\u0087ÌæÓÄÏáÖÒÁ×ãÇØÜ¦\u0091\u0090\u0084", "-HÇ\u00960"));
                        foreach (Guid id in _xx____x____xxxxx_x_xxx)
                        {
							report.AppendLine(_x___xx_x_xx_x__xxx_xx("\u0088", "á*ß¾\u008F7\u0080") + id.ToString() + _x___xx_x_xx_x__xxx_xx("®", "Ûà\"\u00AD8"));
                        }
                    }
                }
                catch (Exception ex)
                {
                    ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("", "n\u0016,\u009EçË·Øfº¹ú¼\u0016") + ex.Message), 1127);
                }
            });
            return report.ToString();
        }
        public async Task<bool> __x__x_xx_x__x_xxxx__xx_(Guid id)
        {
            var sw = Stopwatch.StartNew();
            IndexSearcher searcher;
			searcher = _xx______x_xxxxxx_x___.Acquire();
            try
            {
                // The Guid's default ToString format must match how the id field was indexed, or
                // the lookup finds nothing. A single top hit is enough to prove presence.
                var query = new TermQuery(new Term(___x__xx__xxx_x_xx______, id.ToString()));
                bool found = searcher.Search(query, 1).ScoreDocs.Length != 0;
                return found;
            }
            finally
            {
                _xx______x_xxxxxx_x___.Release(searcher);
            }
        }
        /// <summary>
        /// One searcher serves every id in the list. The result keeps the input order, an id
        /// repeated in the input appears once per repetition when it is absent, and an empty input
        /// returns an empty list.
        /// </summary>
        public async Task<List<Guid>> ____xx__xxx_xx___x__x_(List<Guid> ids)
        {
            var missing = new List<Guid>();
            var sw = Stopwatch.StartNew();
            var searcher = _xx______x_xxxxxx_x___.Acquire();
            try
            {
                foreach (var id in ids)
                {
                    var query = new TermQuery(new Term(___x__xx__xxx_x_xx______, id.ToString()));
					if (searcher.Search(query, 1).ScoreDocs.Length == 0)
                    {
                        missing.Add(id);
                    }
                }
                return missing;
            }
            finally
            {
                _xx______x_xxxxxx_x___.Release(searcher);
            }
        }
        public async Task<bool> _______xx__xx_x_(Guid id)
        {
            // Answers from the in-memory collection alone, without touching the index.
            return __x_x_xx__x_x_xx__xxx___.Contains(id);
        }
        public async Task<bool> _xx_xxx_x_xx___x_x_xx_x_(Guid id)
        {
            // True only when the id is in the index and not in __x_x_xx__x_x_xx__xxx___. The
            // collection check is skipped when the index lookup already failed.
            var result = await __x__x_xx_x__x_xxxx__xx_(id);
            if (result)
            {
                result = !await _______xx__xx_x_(id);
            }
            return result;
        }
        private bool ___xx_x__xx___x_xxxx__x_(Guid id, long sinceTicks)
        {
            var sw = Stopwatch.StartNew();
            IndexSearcher searcher;
			searcher = _xx______x_xxxxxx_x___.Acquire();
            try
            {
                // This lookup matches the id against the field _____xx__x_xxx__x_xxx_xx rather
                // than the id field used by the other lookups.
                var idQuery = new TermQuery(new Term(_____xx__x_xxx__x_xxx_xx, id.ToString()));
				// The range runs inclusively from sinceTicks to the current UTC ticks, so a
				// sinceTicks later than now matches nothing and returns false. ConstantScoreQuery
				// keeps the range from affecting the score.
				var rangeQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt64Range(_x__x_________xx___xx_x, sinceTicks, DateTime.UtcNow.Ticks, true, true));
				// Both clauses are MUST, so a hit needs the matching id and a timestamp inside the
				// range.
				var query = new BooleanQuery();
                query.Add(idQuery, Occur.MUST);
                query.Add(rangeQuery, Occur.MUST);
                bool found = searcher.Search(query, 1).ScoreDocs.Length != 0;
                return found;
            }
            finally
            {
                _xx______x_xxxxxx_x___.Release(searcher);
                // The elapsed-time log line is written in the finally block, so it also appears
                // when Search throws.
                ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x___xx_x_xx_x__xxx_xx("#\u000F\u000B\u0016\u0017æî±ñù\u0086ÈÚÏ«½©÷", "|\u001Dj\\0>âå\u0080I") + $"{id}" + _x___xx_x_xx_x__xxx_xx("¼ÊÙ\u0091ÛÊ´¿±µ\u0096É\u0099\u0099Þocp~Z\tYY\u001E", "Ñ}\u0002Kl \u0001") + $"{sw.ElapsedMilliseconds:N0}" + _x___xx_x_xx_x__xxx_xx("u1\u0010D", "\u008BÁW°¢\u0007")), 1245);
            }
        }
        public async Task<_xx_______x_x_x___xxxx__> ___x_xx__x_xx___xxxxx_x(_x____xx_x_xx_xx_xxx_xx_ brain, CancellationTokenSource cancellation, SearchMode mode = default, bool? flag = null)
        {
            var results = new List<_xx__xx_x______x_xxxxxxx>();
            var log = new List<string>();
            // Only the Notes and Attachments modes switch conversion into content mode. Every
            // other mode, including the default, leaves it off.
            bool contentMode = mode == SearchMode.Notes || mode == SearchMode.Attachments;

            string message = _x___xx_x_xx_x__xxx_xx("_g{S\\FXZd,7-@\u0006\u0002\u0019\\êä±úíÇÄÚ\u009B±¬±¥½\u008DÂ", "<s¨³´ôI£\u000F");
            ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(message), 1300);
            log.Add(message);
            log.Add(_x___xx_x_xx_x__xxx_xx("\u001F[F^\u0011YS*m=5B\u000B\u0002\u0016\u0017ë¬àÿÀÚÌÞ\u009D\u00AD¥´¶Ú", ""));

            // int.MaxValue means no cap on how many documents are fetched or converted.
            var docs = ___x______xxx___x_x_(brain._______x__xxx__xx_x_x__, int.MaxValue, log, cancellation);
            if (docs.Count == 0)
                return new _xx_______x_x_x___xxxx__(results, log);

            results = _x___xx___x__x__x__x(brain, docs, int.MaxValue, cancellation, contentMode, null, flag);
            return new _xx_______x_x_x___xxxx__(results, log);
        }
        public async Task<_xx_______x_x_x___xxxx__> _x___xx_x___xxxx___x___x(string queryText, int maxResults, _x____xx_x_xx_xx_xxx_xx_ brain, Action<List<_xx__xx_x______x_xxxxxxx>> onResults, CancellationTokenSource cancellation, SearchMode mode = default, bool? flag = null)
        {
            const long searchTimeoutMs = 10000;
            var results = new List<_xx__xx_x______x_xxxxxxx>();
            var log = new List<string>();
            // Each page asks for one and a half times the wanted count, using integer math. For
            // example, maxResults 10 gives 15, and maxResults 1 gives 1.
            int pageSize = maxResults + maxResults / 2;
            bool contentMode = mode == SearchMode.Notes || mode == SearchMode.Attachments;
            var sw = Stopwatch.StartNew();

            string message = _x___xx_x_xx_x__xxx_xx("n0* -\t\t\tU\u001FöøãýñÒ\u008DÖÉ£\u00A0¾÷\u00AD\u0080\u008D\u0081\u0099j)vxl\u0005\u000E", "+C[\u009B¿4Ô²Ï\u00ADV") + queryText + _x___xx_x_xx_x__xxx_xx("qt", "}T\u001Bfü\u0096ü'");
            ____xxx____x_xx___xxxx_x._xx_x_x__xx_xx___xxx___x(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(message), 1330);
            log.Add(message);
            log.Add(_x___xx_x_xx_x__xxx_xx(":tK7>64\u0015H\r\u0004\u001Cíå²êÅÆÜÖÔã£¿¾°Æ\u008B\u009B\u0089#(", ")pºÛ\u0011\n\u0094ÂP?··ý") + queryText + _x___xx_x_xx_x__xxx_xx("0#", ""));

            // Null cursors make the first call start from the top hit. Because they are passed by
            // ref and kept across loop iterations, each call resumes after the previous page, and
            // resetting them would fetch the first page again.
            ScoreDoc after1 = null;
            ScoreDoc after2 = null;
            ScoreDoc after3 = null;
            ScoreDoc after4 = null;
            ScoreDoc after5 = null;
            ScoreDoc after6 = null;

            var page = _x___x_xxxxx_xx__x_xx__x(queryText, pageSize, brain._______x__xxx__xx_x_x__, null, null, ref after1, ref after2, ref after3, ref after4, ref after5, ref after6, log, mode, false, cancellation, batch =>
            {
                // The batch is passed with the results collected so far to
                // ___xxxx_xxx___xx___xxxxx, and the returned list replaces it before conversion.
                batch = ___xxxx_xxx___xx___xxxxx(results, batch);
                string fetchLine = _x___xx_x_xx_x__xxx_xx("UhVYWW4g,'=\n\u0004Q\u000B\u001Açÿ÷ó\u0082ÏßÂÐ¡ì·µ\u0082\u009BÏ\u009F\u0093%", "") + $"{sw.ElapsedMilliseconds}" + _x___xx_x_xx_x__xxx_xx("", "éµÀxùõ3ô") + $"{batch.Count}" + _x___xx_x_xx_x__xxx_xx("«àüÓÒÂÁÏí", "¹;§îK,\u0011¼");
                log.Add(fetchLine);
                // The conversion limit is the room still left. For example, maxResults 10 with 4
                // results held passes 6.
                var converted = _x___xx___x__x__x__x(brain, batch, maxResults - results.Count, cancellation, contentMode, onResults, flag);
                string convertLine = _x___xx_x_xx_x__xxx_xx("¶\u009Dtsg{{\u0003IDJM## {\0\u001B\u0011\u001E\u0010¥ÿöûÓËÇ\u0096Ï¡¸§µ\u0094\u0094Î\u0096\u0093i{~|TBJ\u0015U-j", "") + $"{sw.ElapsedMilliseconds}" + _x___xx_x_xx_x__xxx_xx("Õ\u0091w+epTO\u000E", "") + $"{converted.Count}" + _x___xx_x_xx_x__xxx_xx("", "");
                log.Add(convertLine);
                results.AddRange(converted);
            });
            // An empty first page means there is nothing to page through, so the search returns at
            // once.
            if (page.Count == 0)
                return new _xx_______x_x_x___xxxx__(results, log);

            var loopTimer = Stopwatch.StartNew();
            // A page shorter than pageSize is treated as the end of the hits. The 10-second limit
            // is checked only between pages, so a single slow page call can run past it.
            while (page.Count >= pageSize && results.Count < maxResults && loopTimer.ElapsedMilliseconds < searchTimeoutMs)
            {
                // Cancellation is checked before each page, in addition to any check the page call
                // makes with the same token.
                if (cancellation != null && cancellation.IsCancellationRequested) break;

                page = _x___x_xxxxx_xx__x_xx__x(queryText, pageSize, brain._______x__xxx__xx_x_x__, null, null, ref after1, ref after2, ref after3, ref after4, ref after5, ref after6, log, mode, false, cancellation, batch =>
                {
                    batch = ___xxxx_xxx___xx___xxxxx(results, batch);
                    string fetchLine = _x___xx_x_xx_x__xxx_xx("", "\u0011«Eàd,j\u007F\u000B") + $"{sw.ElapsedMilliseconds}" + _x___xx_x_xx_x__xxx_xx("", "µ¸I£[ëz") + $"{batch.Count}" + _x___xx_x_xx_x__xxx_xx("", "\u001Bé\u008EHP\u000B\u00AD/¥7å\u008BC\u008D\u0098Sh");
                    log.Add(fetchLine);
                    var converted = _x___xx___x__x__x__x(brain, batch, maxResults - results.Count, cancellation, contentMode, onResults, flag);
                    string convertLine = _x___xx_x_xx_x__xxx_xx("¡\u0088\u0080\u008Fjdv8rI_Q\u001B!<\"%;\u000B\u0018S\u0018óéæø½×ÎÓË£¯î§¹\u0090\u009F\u009D\u008Cs'mzqSFTLZ\"m=5B", "y²nL\u0016P(\u0004ülB]ÚkC") + $"{sw.ElapsedMilliseconds}" + _x___xx_x_xx_x__xxx_xx("8rU\rCR6!p", "\u0097CXä8\u0084G") + $"{converted.Count}" + _x___xx_x_xx_x__xxx_xx("\tBRM0 ')O", "÷º±Ä\u009B\u0098\u000Fvò4ú|Îlü");
                    log.Add(convertLine);
                    results.AddRange(converted);
                });
            }
            // The results list holds everything the callbacks appended, in page order, along with
            // the collected log lines.
            return new _xx_______x_x_x___xxxx__(results, log);
        }
    }
}
