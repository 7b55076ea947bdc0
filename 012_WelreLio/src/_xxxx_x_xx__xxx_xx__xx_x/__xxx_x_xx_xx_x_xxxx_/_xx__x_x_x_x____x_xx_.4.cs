/*
 * Part of a Lucene.Net-backed searcher: it loads the stored documents for an item id, checks which
 * ids are present or were recently indexed, cleans and escapes query text, and builds a text
 * status report. Most query methods first return an empty or false result while the flag
 * _xxx__xx_x_xx___xx_x__x is set. They then take an IndexSearcher from
 * _x__x__xx_x_xx_x___xx__.Acquire and hand it back with Release in a finally block. Search timings
 * feed the counters and the latency list that the report and other members read.
 */
namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using global::WelreLio._x_x___x_xx_xx_xx______x;
    using global::WelreLio._xxx_x_x_xxx__xxxx__x_xx;
    using global::WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
    using global::WelreLio.____xx__x__x__x__x;
    using global::WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
    using global::WelreLio.Search;
    using Lucene.Net.Analysis;
    using Lucene.Net.Analysis.Standard;
    using Lucene.Net.Documents;
    using Lucene.Net.Index;
    using Lucene.Net.QueryParsers.Classic;
    using Lucene.Net.Search;
    using Lucene.Net.Store;
    using Lucene.Net.Util;

    public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Returns the stored documents whose __x_xx__xxxx_____xx_xx field equals itemId's string
        /// form, at most maxResults of them. Elapsed time is added to ______x__x_xx_x___x__x and
        /// _x_x_xx_xxxx__x__x__x__x is incremented, and the report divides the first by the second
        /// to show an average. A start message and an end message go both to the logger and to the
        /// caller's log list.
        /// </summary>
        private List<Document> _x___x_xxxxx_x__xx__x_(Guid itemId, int maxResults, List<string> log, CancellationTokenSource cancellation)
        {
            if (_xxx__xx_x_xx___xx_x__x)
            {
                return new List<Document>();
            }

            var searcher = _x__x__xx_x_xx_x___xx__.Acquire();
            try
            {
                // A cancellation that is already requested returns an empty list before any search
                // runs, and the finally block still releases the searcher.
                if (cancellation != null && cancellation.IsCancellationRequested)
                {
                    return new List<Document>();
                }

                // The id match is wrapped in ConstantScoreQuery because the hits are ordered by
                // the sort below, not by relevance.
                var idQuery = new ConstantScoreQuery(new TermQuery(new Term(__x_xx__xxxx_____xx_xx, itemId.ToString())));
                var query = new BooleanQuery();
                query.Add(idQuery, Occur.MUST);

                var stopwatch = Stopwatch.StartNew();
                // A SortField of type DOC needs no field name; with reverse set it orders ties by
                // descending internal document number.
                var docSort = new SortField(null, SortFieldType.DOC, true);
                // Primary order is the string value of ___x___x_xx_x___, ascending; hits that
                // share that value come out with higher document numbers first.
                var sort = new Sort(new SortField(___x___x_xx_x___, SortFieldType.STRING), docSort);
                ScoreDoc[] hits = searcher.Search(query, maxResults, sort).ScoreDocs;
                // Timing is recorded for the search itself, including searches that find nothing,
                // but not for loading the stored fields.
                ______x__x_xx_x___x__x += stopwatch.ElapsedMilliseconds;
                _x_x_xx_xxxx__x__x__x__x++;
                var startMessage = _xx_xx__x_____x___xxx_x("§\u009B\u0088ay|xL\u0007]P]1)9x+\tM\u0013\u001Eö©ñûò\u0085ÅÝ\u009A£º®¿³Ä", "KURûcÀZ1`þ") + $"{itemId}" + _xx_xx__x_____x___xxx_x("%o|wQDJBX k;7@", "w÷Ö¾&\u009E6k!6\u0080]") + $"{stopwatch.ElapsedMilliseconds}" + _xx_xx__x_____x___xxx_x("\u0091ÕÌæº½¯\u008AÉ", "¶?Jq\u009Bê") + $"{hits.Length}" + _xx_xx__x_____x___xxx_x(";J@DD\u0010", "0à~\u008Bc");
                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(startMessage), 1286);
                log.Add(startMessage);
                // With no hits the end message is never written; only the start message reaches
                // the log.
                if (hits.Length == 0)
                {
                    return new List<Document>();
                }

                var documents = new List<Document>();
                foreach (var scoreDoc in hits)
                {
                    // A cancellation seen during loading stops the loop and returns the documents
                    // loaded so far. The end message still reports hits.Length, which can then
                    // exceed the returned count.
                    if (cancellation != null && cancellation.IsCancellationRequested)
                    {
                        break;
                    }
                    var document = searcher.Doc(scoreDoc.Doc);
                    documents.Add(document);
                }

                var endMessage = _xx_xx__x_____x___xxx_x("\\G]D^P\"l75\u0002\u001D\u0002\u0013\u0013ðø²ÿÒÈÃ\u0095Ôª¾¢ø¹\u0089\u009FÔ\u009Cf~1ysJ\r]Ub+\"67\u000BL", "\u0007QVl×") + $"{itemId}" + _xx_xx__x_____x___xxx_x("3yNE_ZX0.6y\t\tN", "²¿|$±\u00198«eö|\u0096\u001A") + $"{stopwatch.ElapsedMilliseconds}" + _xx_xx__x_____x___xxx_x("", "Ô¨\u0017Z$pþ\u008AÌë") + $"{hits.Length}" + _xx_xx__x_____x___xxx_x("", "");
                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(endMessage), 1304);
                log.Add(endMessage);
                return documents;
            }
            finally
            {
                // Release runs on every path, including the early returns and exceptions, so the
                // acquired searcher is always handed back.
                _x__x__xx_x_xx_x___xx__.Release(searcher);
            }
        }

        /// <summary>
        /// Turns every character found in _xx__xx_x_x_x__x_____x__ into a space and splits on
        /// spaces, dropping empty pieces. Words listed in _____x__xxx__xxx__xxx__x are skipped, and
        /// the rest are joined with the separator from the helper. A set character between two
        /// words therefore splits them, and a word made only of set characters disappears. Trim
        /// removes only whitespace, so the separator after the last word is stripped only if it is
        /// whitespace.
        /// </summary>
        private string __xx__x_xx_x_xx__x__xx_x(string text)
        {
            var cleaned = text;
            foreach (var special in _xx__xx_x_x_x__x_____x__)
            {
                cleaned = cleaned.Replace(special, ' ');
            }

            string[] words = cleaned.Split(new[]
            {
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            var builder = new StringBuilder();
            foreach (var word in words)
            {
                if (!_____x__xxx__xxx__xxx__x.Contains(word))
                {
                    builder.Append(word + _xx_xx__x_____x___xxx_x("ô", "£T\u0013ÉO"));
                }
            }

            return builder.ToString().Trim();
        }

        /// <summary>
        /// Always requests the quoted form of the escaped text.
        /// </summary>
        public string ___xx__xxx__xxxx____x__x(string text)
        {
            return __x__x____x____x(text, true);
        }

        /// <summary>
        /// Copies text one character at a time and puts a backslash before each character that
        /// appears in _xx__xx_x_x_x__x_____x__. Backslash escaping is how the classic Lucene query
        /// parser treats special characters. Text with no such characters comes back unchanged, and
        /// quote selects whether the helper-built prefix and suffix are added around it.
        /// </summary>
        public static string __x__x____x____x(string text, bool quote)
        {
            var builder = new StringBuilder();
            foreach (var c in text)
            {
                if (_xx__xx_x_x_x__x_____x__.Contains(c))
                {
                    builder.Append('\\');
                }

                builder.Append(c);
            }

            if (!quote)
            {
                return builder.ToString();
            }

            return _xx_xx__x_____x___xxx_x("æ", "") + builder + _xx_xx__x_____x___xxx_x("ì", "þ\\\u0094Þð\u0099¯iÖ<\u0085¨\n¹");
        }

        /// <summary>
        /// Builds a multi-line status text on a thread-pool task, so the directory scan and the
        /// reader opened below run off the caller's thread. Any exception is caught and its message
        /// is logged and appended, so the method returns whatever report was built up to that point
        /// instead of throwing.
        /// </summary>
        public async Task<string> _xxxxxx__xxx_xx__xx_x_xx()
        {
            var report = new StringBuilder();
            await Task.Run(delegate
                {
                    try
                    {
                        // The last-error and last-optimize-error sections appear only when their
                        // fields are non-null.
                        if (_x_xxx_x__xxxx_x__xx__xx != null)
                        {
                            report.AppendLine(_xx_xx__x_____x___xxx_x("þ÷ìåâÛÐÉÆ>7,%\"\u001B\u0010\t\u0006\u007FtmjcXQNG¼µ²«\u00A0\u0099\u0096\u008F\u0084ýúóèáÞ×", "\u0086R\u000CÞµmV½"));
                            report.AppendLine("Last Error: " + $"{_x_xxx_x__xxxx_x__xx__xx}");
                            report.AppendLine(_xx_xx__x_____x___xxx_x("pif_TMJC¸±®§\u009C\u0095\u0092\u008B\u0080ùöïäÝÚÓÈÁ96/$\u001D\u001A\u0013\u0008\u0001~wleb[PI", ""));
                        }

                        if (__xx_x_xxx__xx_x_x_x_xx != null)
                        {
                            report.AppendLine(_xx_xx__x_____x___xxx_x("pif_TMJC¸±®§\u009C\u0095\u0092\u008B\u0080ùöïäÝÚÓÈÁ96/$\u001D\u001A\u0013\u0008\u0001~wleb[PI", ""));
                            report.AppendLine("Last Optimize Error: " + $"{__xx_x_xxx__xx_x_x_x_xx}");
                            report.AppendLine(_xx_xx__x_____x___xxx_x("", "¬\u0019ÛëØc3\u008F"));
                        }

                        report.AppendLine(_xx_xx__x_____x___xxx_x(">OZE]XFÐáðÆº±³Å®\u00A0¾¾¯ÑéÙÑÊÃ»\u0090¢\u0085ÉI\r", "") + $"{_x______x__xx__xx_____}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("\u0094¾\u0095\u0099Ô¨fm|}qR\rwT7'$m~", "") + $"{_xxxx___xx_x__x_xx_____}");
                        // DateTime.MinValue is shown as a fixed text instead of a date; any other
                        // value uses DateTime.ToString.
                        report.AppendLine(_xx_xx__x_____x___xxx_x("²\u009EvÅ~kep~(\\xo³cIMWHD6", "PH/ùbrÀ¡¼\u0092\u0086") + ((_xx_x_x_x_____xx_xxx__x_ == DateTime.MinValue) ? _xx_xx__x_____x___xxx_x("ç±\u0080±Û¦\u0018\u008D(=à(\u000E£nÝ`¸õýß»ÕÛ×ãæ¥ûÑ·³ì", "÷Å©\u00966Ø\u0082yY") : _xx_x_x_x_____xx_xxx__x_.ToString()) + _xx_xx__x_____x___xxx_x("~HL", "\u0014\u00ADÒÉ^sé¸\"Zû0[") + $"{__xx_xx__x__x__x__xx__xx}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("XwxRDFPOc\u001A4*9\t\u001F\u0019\u001Eæ³°", ">\u0082\u0086ÃWÃ¤") + $"{_x_x_xx_xxxx__x__x__x__x:N0}");
                        // Both counters are cast to double so the average keeps its fraction; with
                        // no recorded searches, 0.0/0.0 gives NaN rather than throwing.
                        report.AppendLine(_xx_xx__x_____x___xxx_x("ÌâþÐÈ×Ò\u009E\u008C¢§¿\u0093\u0086\u008E\u009AÝVirhB@\u000FbT).hy", "C«\u00ADð·¯ç\u00AD") + $"{(double)______x__x_xx_x___x__x / (double)_x_x_xx_xxxx__x__x__x__x:N0}" + _xx_xx__x_____x___xxx_x("¿ËÞ", "2oºC=5\\7Ëi"));
                        report.AppendLine(_xx_xx__x_____x___xxx_x("cZ0$999E?\u0016\u001Bóëç¶ÔÊÏ×Áúç", "!¤Ë¢£Ì\u0002æ") + $"{___xx_x__x____xx_xxx_xx}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("óÊÞ¯£§û\u00A0\u008C\u0099\u0099\u0099&Dz\u007FGQUS\u001E\u000B#$`A", "\u0096¬î\u007FõL") + $"{_xx_x_xx_xxx_x____xx____.Count}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("æ¿\u008E¯¼§¦À´¢¶¤´ÁîåðëìÞ÷\u00827 \u001A\u007F", "Õ\u0080×¼ô¥\u009B°Ç") + $"{_x___x____xx__xxx_xx_}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("`^S[=l\u001A4\u0015\r\u0008\u0004\u0014ðò²ÚÈÂÍÞÙ±ê¹¹¬Æ\u008B\u009D\u0083fn1", "7\u0010øèÝ]ò") + $"{_xx_x__x__x__xx__x_xx_x}" + _xx_xx__x_____x___xxx_x("\u0016T78'<\u0013I", "L\u0015Ë\tÃ]»"));
                        report.AppendLine(_xx_xx__x_____x___xxx_x("õ\u00AD®´\u00A0ÿ£\u009F\u0086\u0094qy+8", "&M\t@ý r)wÄ") + $"{_x___x___x___xxx_xxx_xxx.Count}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("óÍÓÌÞÒÎÔÔÌ·¶½(\u001E\u001E\u000F\u000F\u0007\r\r\u0015\t{¹¬+$) ,8815ï", "ò\u0081÷fªØh") + $"{_x__xxxxx__x_xx_xx__xx_x}");
                        report.AppendLine(_xx_xx__x_____x___xxx_x("ó¯¬ª®ý¥\u009D\u0093\u0090mimzx\u001E\u000B", "Ó]R7t?\u0093ç\u0002\rVDlJ") + $"{_xx____x__x__x__xxxxx_xx}");
                        // The pending-id section and its per-id lines are written only when
                        // _xx_xx__xx__xxxx_x_xxxx has entries.
                        if (_xx_xx__xx__xxxx_x_xxxx.Count > 0)
                        {
                            report.AppendLine(_xx_xx__x_____x___xxx_x("¡ðË¡®\u00A0¦ü\u0090\u009E\u0084\u009Bk'g{xFRXVX|", "ÚGz\u000F'¼ÝZ"));
                            foreach (Guid pendingId in _xx_xx__xx__xxxx_x_xxxx)
                            {
                                report.AppendLine(_xx_xx__x_____x___xxx_x("\u0008", "ì\u001F\r\u0011© ÉÝ") + pendingId.ToString() + _xx_xx__x_____x___xxx_x("\u008A", "3"));
                            }
                        }

                        // Index size is the sum of FileLength over every file that ListAll reports
                        // for the directory in __x_x_xx_xxx_xx___.
                        string[] files = __x_x_xx_xxx_xx___.ListAll();
                        long indexSize = 0L;
                        foreach (var file in files)
                        {
                            indexSize += __x_x_xx_xxx_xx___.FileLength(file);
                        }

                        // Dividing by 1,000,000.0 gives decimal megabytes, so 2,500,000 bytes
                        // prints as 2.50.
                        report.AppendLine(_xx_xx__x_____x___xxx_x("\u00ADowq;MO\u0010~P!)+`A", "[\u001Bò\u00954") + $"{indexSize / 1000000.0:N2}" + _xx_xx__x_____x___xxx_x("w\u0013'", ""));
                        // A fresh DirectoryReader is opened here, apart from the searcher pool,
                        // and the using block disposes it. NumDocs leaves out deleted documents,
                        // and NumDeletedDocs counts only those.
                        using (var reader = DirectoryReader.Open(__x_x_xx_xxx_xx___))
                        {
                            var numDocs = reader.NumDocs;
                            report.AppendLine(_xx_xx__x_____x___xxx_x("", "\n-Þ\u0099$¼È\u0014Ð") + $"{numDocs:N0}");
                            var deletedDocs = reader.NumDeletedDocs;
                            report.AppendLine(_xx_xx__x_____x___xxx_x("", "[\u00AD4)LK\u0002¯Ñ$") + $"{deletedDocs:N0}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // The exception text is logged as well as appended, so a failed report
                        // still shows why it stopped.
                        var message = _xx_xx__x_____x___xxx_x("fFGYY'j%7\u007F\u0001\u0008\0[äüüû¾ÌÂ×ß¹è¼¢¼\u0090\u009E\u0081Ã!", "ìy¶\u0003") + ex.Message;
                        ____xxx_x_x___x_x_xx_x._xxxx________x_x_xxxxxx_(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(message), 1404);
                        report.AppendLine(message);
                    }
                });
            return report.ToString();
        }

        /// <summary>
        /// Returns true when at least one document has __x_x_xx___x_x__x__x__x_ equal to itemId and
        /// an Int64 _xx__xx____x_xxx_xx_xxxx value between sinceTicks and the current UTC ticks,
        /// both ends included. This uses a different id field from the lookups that filter on
        /// __x_xx__xxxx_____xx_xx. If sinceTicks is later than now, the range is empty and the
        /// result is false.
        /// </summary>
        private bool ______x_x_xx_x_xxx_xx_x_(Guid itemId, long sinceTicks)
        {
            if (_xxx__xx_x_xx___xx_x__x)
            {
                return false;
            }

            var stopwatch = Stopwatch.StartNew();
            var searcher = _x__x__xx_x_xx_x___xx__.Acquire();
            try
            {
                var idQuery = new TermQuery(new Term(__x_x_xx___x_x__x__x__x_, itemId.ToString()));
                var timeQuery = new ConstantScoreQuery(NumericRangeQuery.NewInt64Range(_xx__xx____x_xxx_xx_xxxx, sinceTicks, DateTime.UtcNow.Ticks, minInclusive: true, maxInclusive: true));
                var query = new BooleanQuery();
                query.Add(idQuery, Occur.MUST);
                query.Add(timeQuery, Occur.MUST);
                // Only existence matters, so a single top hit is requested.
                return searcher.Search(query, 1).ScoreDocs.Length != 0;
            }
            finally
            {
                _x__x__xx_x_xx_x___xx__.Release(searcher);
                // This timing, logging and list update run in finally, so they happen even when
                // the search throws; the early flag return skips them.
                var elapsed = stopwatch.ElapsedMilliseconds;
                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx_xx__x_____x___xxx_x("ÝÍÉÐÑ¤¬ï¿»Ä\u008E\u009C\u008Dh|v6", "$:\u0089¶~\u009Aï5È?") + $"{itemId}" + _xx_xx__x_____x___xxx_x("\u000CZIa+:$/\u0001\u0005\u0006Yéé®üòÇÏÉ\u0098Ö¨í", "") + $"{elapsed:N0}" + _xx_xx__x_____x___xxx_x("\u0091ÕÌè", "\u009Bä0©ÈÀ")), 1542);
                // Keeps a fixed-size latency window: when the list already holds
                // ___x__xxx_xxxx_x_xxxxxx_ entries, the oldest one at index 0 is dropped before
                // the new one is added. With a cap of 100 and 100 stored values, the count stays
                // at 100.
                if (_x_xxx_______xx___x_.Count == ___x__xxx_xxxx_x_xxxxxx_)
                {
                    _x_xxx_______xx___x_.RemoveAt(0);
                }

                _x_xxx_______xx___x_.Add(elapsed);
            }
        }

        /// <summary>
        /// Reports whether any document has __x_xx__xxxx_____xx_xx equal to itemId. The method
        /// never awaits, so it runs synchronously and returns an already completed task.
        /// </summary>
        public async Task<bool> _xxx_xxxxx_xxxx__x__xx_x(Guid itemId)
        {
            if (_xxx__xx_x_xx___xx_x__x)
            {
                return false;
            }

            Stopwatch.StartNew();
            var searcher = _x__x__xx_x_xx_x___xx__.Acquire();
            bool result;
            try
            {
                var query = new TermQuery(new Term(__x_xx__xxxx_____xx_xx, itemId.ToString()));
                result = searcher.Search(query, 1).ScoreDocs.Length != 0;
            }
            finally
            {
                _x__x__xx_x_xx_x___xx__.Release(searcher);
            }

            return result;
        }

        /// <summary>
        /// Checks each id with its own one-hit query and returns the ids that have no match, in
        /// input order; an id repeated in the input is listed once per occurrence. All ids are
        /// checked against the single searcher acquired here.
        /// </summary>
        public async Task<List<Guid>> __xx____x____x_xx_x____x(List<Guid> itemIds)
        {
            if (_xxx__xx_x_xx___xx_x__x)
            {
                return new List<Guid>();
            }

            var missing = new List<Guid>();
            Stopwatch.StartNew();
            var searcher = _x__x__xx_x_xx_x___xx__.Acquire();
            try
            {
                foreach (var itemId in itemIds)
                {
                    var query = new TermQuery(new Term(__x_xx__xxxx_____xx_xx, itemId.ToString()));
                    if (searcher.Search(query, 1).ScoreDocs.Length == 0)
                    {
                        missing.Add(itemId);
                    }
                }

                return missing;
            }
            finally
            {
                _x__x__xx_x_xx_x___xx__.Release(searcher);
            }
        }

        /// <summary>
        /// Checks membership in _xx_x_xx_xxx_x____xx____ only and never touches the index; the
        /// report prints that collection's Count.
        /// </summary>
        public async Task<bool> ___x___xxx______xxxxxx_(Guid itemId)
        {
            return _xx_x_xx_xxx_x____xx____.Contains(itemId);
        }

        /// <summary>
        /// True only when the id is found in the index and is not in _xx_x_xx_xxx_x____xx____; the
        /// second check is skipped when the first is false.
        /// </summary>
        public async Task<bool> _xxxxxx_x_x_xx__xxx_x_(Guid itemId)
        {
            var result = await _xxx_xxxxx_xxxx__x__xx_x(itemId);
            if (result)
            {
                result = !await ___x___xxx______xxxxxx_(itemId);
            }

            return result;
        }

        /// <summary>
        /// Loads every stored document for item._x___x_xx___x_x__xx___x_, with no result limit, and
        /// returns an empty result carrying the log when there are none. Otherwise it passes the
        /// documents, the cancellation and filter to ____xx__xxxxx__x___x__x_ and wraps what comes
        /// back together with the log.
        /// </summary>
        public async Task<_x__xxx_xxxxx_xx__x__xxx> __xx_xx_xxxxxx_x__x_x_x_(_x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx item, CancellationTokenSource cancellation, _xx_xx__x_xx__xx_____xx mode = default, bool? filter = null)
        {
            var results = new List<__xx_xxx___x____x_xxxx__>();
            var log = new List<string>();
            // includeAll is true for exactly two mode values; the default mode yields false unless
            // it is one of them.
            var includeAll = mode == _xx_xx__x_xx__xx_____xx.____xxx___xxxx__x_x__ || mode == _xx_xx__x_xx__xx_____xx.__xxx_______xxxxx____x__;
            Stopwatch.StartNew();
            var message = _xx_xx__x_____x___xxx_x("õûÞ»ÐÆÄþ\u0081þþÜëî²ÚÈrxibJ8", "2IÇÝRmñ\u0096ã\u0093Ë0");
            ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(message), 1610);
            log.Add(message);
            log.Add(_xx_xx__x_____x___xxx_x("¯\u0080¶¸£ÄÆÅ0»§¶¸ÍÔÆÿø\u00116-", ""));
            var documents = _x___x_xxxxx_x__xx__x_(item._x___x_xx___x_x__xx___x_, int.MaxValue, log, cancellation);
            if (documents.Count == 0)
            {
                return new _x__xxx_xxxxx_xx__x__xxx(results, log);
            }

            results = ____xx__xxxxx__x___x__x_(item, documents, int.MaxValue, cancellation, includeAll, null, filter);
            return new _x__xxx_xxxxx_xx__x__xxx(results, log);
        }
    }
}
