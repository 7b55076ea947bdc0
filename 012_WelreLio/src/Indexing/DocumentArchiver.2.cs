/*
 * Implements the search side of the archiver over a Lucene index: escaping query text, building a
 * status report, checking whether ids are present, and running a full search that turns matching
 * documents into records. Every index lookup borrows a searcher from searcherManager and hands it
 * back in a finally block, so each Acquire is paired with exactly one Release even when the query
 * throws. The lookups return false or an empty list without touching the index once IsClosed is
 * set. State shared across these methods includes the logger, RemovedIds, PendingIds and the
 * bounded recentTimings list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Index;
using Lucene.Net.Search;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx_x___xxx_x_xx__;

namespace WelreLio.Indexing;

public partial class DocumentArchiver : ISearcher,
        IDisposable
    {
        /// <summary>
        /// Delegates with quote set to true, so the caller gets the escaped text wrapped between
        /// the two strings that EscapeSpecialChars decodes.
        /// </summary>
        public string Escape(string query)
        {
            return EscapeSpecialChars(query, true);
        }

        /// <summary>
        /// Walks the text one character at a time and puts a backslash in front of every character
        /// found in specialChars. For example, if '+' is in that set, "a+b" becomes "a\+b". With
        /// quote false, only the escaped text is returned. A null text throws in the foreach.
        /// </summary>
        public static string EscapeSpecialChars(string text, 
            bool quote)
        {
            StringBuilder builder = new();
            
            foreach (var c in
                     text)
            {
                if (specialChars.Contains(c))
                {
                    // The backslash is appended before the character itself, which is still
                    // appended below, so no input character is ever dropped.
                    builder.Append('\\');
                }
                builder.Append(c);
            }

            if (!quote)
            {
                return builder.ToString();
            }

            // Only the quoted form is wrapped, with this decoded prefix in front and a second
            // decoded string behind.
            string prefix = DecodeString("\u0087", "dA¶IGF/\u0097Xc");
            
            string escaped = builder.ToString();
            
            return prefix + escaped + 
                DecodeString("\u0004", "\u000Cfx;0É,Íá¿\u0011N");
        }

        /// <summary>
        /// Gets comprehensive search statistics for health monitoring and diagnostics.
        /// </summary>
        /// <returns>Formatted string containing all key search performance metrics</returns>
        public async Task<string> GetStatusAsync()
        {
            // The builder is filled inside the Task.Run lambda and read only after the await, so
            // the returned string holds every line appended on the worker thread.
            var report = new StringBuilder();
            
            await Task.Run(() => {
                // Any exception while collecting figures is caught below, so the caller gets
                // whatever was built so far plus an error line instead of an exception.
                try
                {
                    // Include exception details if crashes or warnings occurred
                    if (lastError != null)
                    {
                        report.AppendLine(DecodeString("", "ë\u0004å?µ\u009F<+ë"));
                        report.AppendLine(
            DecodeString("w+(6\"A\u000B\0\u0004\u000FñûæðÏÉ\u008EÐÄ\u00A0¯¡¬¶\u0089\u0083Îñ", "\u008A©Ñ8,·ubî") 
            + $"{lastError}");
                        report.AppendLine(DecodeString("", "·wß\u001B\u0080P6¥"));
                    }

                    // The last error and the last failure each get a separate bracketed block, and
                    // only when that field is set.
                    if (lastFailure != null)
                    {
                        report.AppendLine(DecodeString("íêãØÑÎÇ?4-*#\u0018\u0011\u000E\u0007|urk`YVOD½º³¨¡\u009E\u0097\u008C\u0085\u0082ûðéæßÔÍÊ", ""));
                        report.AppendLine(
            DecodeString("ßöûÓËÇÓÏä\u0086³·\u0081\u0080\u008B\u0087ÜGywxTB\u000EpD /!,6\t\u0003Nq", "þ5,,låË[¯\u0098") 
            + $"{lastFailure}");
                        report.AppendLine(DecodeString("", "\u0014b<ä\u009E"));
                    }

                    report.AppendLine(
            DecodeString("\u0094¾\u0095\u0099Ô¨wkeml\u0006n\\^!\"jw", "\"\u001A\u0093\tÓBËg*") 
            + $"{lastIndexedUtc}");
                    report.AppendLine(DecodeString("", "") + 
            $"{segmentCount}");
                    // DateTime.MinValue marks that no commit time was recorded, and a decoded
                    // placeholder is shown in place of a date. The commit interval follows on the
                    // same line.
                    report.AppendLine(DecodeString("\u0014>\u0015\u0019T=íûóò¾èÉÁÝ¤òï", "") + 
            (lastCommitUtc == DateTime.MinValue 
                ? DecodeString("z^4,\"", "z\u001B«ò8Í.«\u0082\u0012") 
                : lastCommitUtc.ToString()) 
            + DecodeString("46\u0002", "ñ±ùv\u0008V!ÖÐ@Ø³ï") 
            + $"{commitInterval}");
                    report.AppendLine(
            DecodeString("¾\u0091\u009Aqiy}l\u0006}QI$&\":;\u0001VS", "þ\u008BnôIàÇÕ*Èj?") 
            + $"{byteLimit:N0}");
                    // usedBytes is cast to double so the ratio is not integer division. It is
                    // printed with N0, so no decimal places appear.
                    report.AppendLine(
            DecodeString("", "ÖÕ\u008B¢b'\u0012É;") + 
            $"{(double)usedBytes / byteLimit:N0}" 
            + DecodeString("*|k", "\u008F\"\u0089Î?!_"));

                    report.AppendLine(
            DecodeString("", "\u009CÜ¦?X#°k\u0092") + 
            $"{isReadOnly}");
                    report.AppendLine(
            DecodeString("qH !!%}&\u000E\u001B\u0017ç§ÇûøÆÒÔÜ\u009F\u0088¢£áÂ", "") 
            + $"{RemovedIds.Count}");
                    report.AppendLine(
            DecodeString("", "\u009E\u007F3làp}Ã+rß.=\u008D") 
            + $"{activeReaders}");

                    report.AppendLine(
            DecodeString("", "çü9Äg?ø") + 
            $"{queuedCount}" 
            + DecodeString("X\u0016õþáþÑ\u0087", "° }*c¾G\rÈóR\u0003"));
                    report.AppendLine(
            DecodeString("", "") + 
            $"{skippedIds.Count}");
                    report.AppendLine(
            DecodeString("iIJPDc\t>*-\u0013\u001D\0A¢", "ópÉñf\u0084Ò\u0096';ÞW") 
            + $"{isWriterLocked}");
                    report.AppendLine(
            DecodeString("¤\u009A\u009Ffr1YiGDXZ %5m~", "6ª\u0017õÓÖT\\_3\u008C") 
            + $"{hasPendingCommit}");

                    // List pending documents if any
                    if (PendingIds.Count > 0)
                    {
                        // Pending ids are written one per line after a heading, each wrapped
                        // between two decoded strings. When the set is empty, nothing is written.
                        report.AppendLine(DecodeString("", "7=¸U\u000E-YöíK"));
                        foreach (var id in PendingIds)
                        {
                            report.AppendLine(DecodeString("g", "\u008Aß-\u00ADJ\u0001ÞëSè") + id + 
                                DecodeString("W", "4\u0012ÇgxöÖ\u0016%%"));
                        }
                    }

                    // Approximate index size
                    string[] files = indexDirectory.ListAll();
                    // Adds up FileLength for every file the directory lists. Dividing by 1e+6
                    // gives megabytes with two decimals, so 2,500,000 bytes prints as 2.50.
                    long totalBytes = 0;
                    foreach (var file in files)
                    {
                        totalBytes += indexDirectory.FileLength(file);
                    }
                    report.AppendLine(
            DecodeString("\"\u0011\u0005ã\u00ADûý\u0082àÞÓÛ½öó", "ä)¨º\u009C\u0089") 
            + $"{totalBytes / 1e+6:N2}" 
            + DecodeString("ë\u009F\u009B", ""));

                    // Opens its own DirectoryReader, separate from searcherManager, and the using
                    // block disposes it. NumDocs counts live documents, and NumDeletedDocs counts
                    // those marked deleted but still in the segments.
                    using (IndexReader reader = DirectoryReader.Open(indexDirectory))
                    {
                        int numDocs = reader.NumDocs;
                        report.AppendLine(DecodeString("", "$W\u009CtÃ") 
                            + $"{numDocs:N0}");
                        
                        int deletedDocs = reader.NumDeletedDocs;
                        report.AppendLine(DecodeString("", "Vìv\u0088HÃ\u0004Ù") 
                            + $"{deletedDocs:N0}");
                    }
                }
                catch (Exception ex)
                {
                    string message =
                        DecodeString("MspLBJ\u0015H,j6=+F\u000B\u0001\u0017î©ùùúÀÔ\u0093Éµ©»£®ÞË", "ÍoÆ\u0007Ï,°çÏ")
                        + ex.Message;
                    
                    // The failure is logged with code 1404 and also appended to the report, so
                    // both places show the same text.
                    logger.Error(
                        Messages.Format(message, Array.Empty<object>()), 1404);
                    
                    report.AppendLine(message);
                }
            });

            return report.ToString();
        }

        /// <summary>
        /// Checks whether the index holds an entry for the id whose timestamp
        /// lies between the given ticks and now.
        /// </summary>
        /// <param name="id">Note ID (GUID) to check</param>
        /// <param name="indexedTicks">Lower bound of the timestamp (UTC ticks)</param>
        private bool HasRecentEntry(
            Guid id, 
            long indexedTicks)
        {
            // A closed archiver reports no entry without building a query.
            if (IsClosed)
                return false;

            var stopwatch = 
                Stopwatch.StartNew();
            
            // The acquired searcher must go back through Release in the finally block below,
            // whether the search returns or throws.
            IndexSearcher searcher = 
                searcherManager.Acquire();
            
            try
            {
                var idQuery = new TermQuery(
                    new Term(
                        IdFieldName, 
                        id.ToString()));

                // Matches timestamps from indexedTicks up to the current UTC ticks, with both ends
                // inclusive. If indexedTicks lies after now, the range is empty and nothing can
                // match. ConstantScoreQuery is used because only whether a document matches
                // matters here.
                var rangeQuery = 
                    new ConstantScoreQuery(
                        NumericRangeQuery.NewInt64Range(
                            timestampField, 
                            indexedTicks, 
                            DateTime.UtcNow.Ticks, 
                            true, true));

                // Both clauses are MUST, so a hit needs this exact id and a timestamp inside the
                // range.
                var booleanQuery = new BooleanQuery
                {
                    { idQuery, 
                        Occur.MUST },
                    
                    { rangeQuery, 
                        Occur.MUST }
                };

                // Asking for a single hit is enough to answer yes or no.
                return searcher.Search(
                           booleanQuery, 
                           1)
                           .ScoreDocs.Length != 0;
            }
            finally
            {
                // The searcher is released first. The elapsed time is then read after the query
                // and release, and logged with code 1542.
                searcherManager.Release(
                    searcher);
                
                var elapsed = 
                    stopwatch.ElapsedMilliseconds;
                
                logger.Debug(
                    Messages.Format(
                        DecodeString("PrDKDSYd\"4y\u0005\t\u001A\u001C\u0008úª", "\u000EwDIÙ7Öï") 
                        + $"{id}" 
                        + DecodeString("\u000F_Nd('+\u0012\u0002\0\u0001\\êä±ññÂÈÌ\u009B«§ð", "Í~Û\u0007¼Ì}") 
                        + $"{elapsed:N0}"
                        + DecodeString("Ô\u0096p$", "3K²ÃÑÙâ"),
                        Array.Empty<object>()),
                    1542);
                
                // Keeps recentTimings at MaxRecentTimings entries by dropping the oldest entry, at
                // index 0, before the newest is added at the end.
                if (recentTimings.Count == 
                    MaxRecentTimings)
                {
                    recentTimings.RemoveAt(0);
                }
                
                recentTimings.Add(elapsed);
            }
        }

        /// <summary>
        /// Asynchronously checks if a note exists in the Lucene index.
        /// </summary>
        public async Task<bool> ExistsAsync(Guid id)
        {
            // Returns false when closed, so a closed archiver never reports a note as present.
            if (IsClosed) return false;

            var stopwatch = Stopwatch.StartNew();

            var searcher = searcherManager.Acquire();
            try
            {
                // Exact term match on guidField against the id's default string form.
                var query = new TermQuery(
                    new Term(guidField, id.ToString()));

                var topDocs = searcher.Search(query, 1);

                return topDocs.ScoreDocs.Length > 0;
            }
            finally
            {
                searcherManager.Release(searcher);
            }
        }

        /// <summary>
        /// Asynchronously checks if multiple ids exist in the Lucene index as a batch.
        /// Returns the list of GUIDs that were not found.
        /// </summary>
        public async Task<List<Guid>> FilterMissingAsync(List<Guid> ids)
        {
            // When closed, the list comes back empty, meaning no id is reported missing.
            if (IsClosed) return new List<Guid>();

            var missing = new List<Guid>();
            var stopwatch = Stopwatch.StartNew();

            // One searcher serves the whole batch, so every id is checked against the same index
            // view, with one term query per id.
            var searcher = searcherManager.Acquire();
            try
            {
                foreach (var id in ids)
                {
                    var query = new TermQuery(
                        new Term(guidField, id.ToString()));
                    
                    // An id with zero hits is added to the result, in the order the input list
                    // gives.
                    if (searcher.Search(query, 1).ScoreDocs.Length == 0)
                    {
                        missing.Add(id);
                    }
                }

                return missing;
            }
            finally
            {
                searcherManager.Release(searcher);
            }
        }

        /// <summary>
        /// Asynchronously checks if an id is in the set of removed ids.
        /// </summary>
        public async Task<bool> IsDeletedAsync(Guid id)
        {
            // Consults only the in-memory RemovedIds set and does not query the index.
            return RemovedIds.Contains(id);
        }

        /// <summary>
        /// Asynchronously checks if an id exists in the index and is not in the set of removed ids.
        /// </summary>
        public async Task<bool> ExistsNotDeletedAsync(Guid id)
        {
            // The index is checked first, and RemovedIds is consulted only when the id was found,
            // so an absent id gives false either way.
            var exists = await ExistsAsync(id);
            if (exists)
            {
                exists = !await IsDeletedAsync(id);
            }
            return exists;
        }

        /// <summary>
        /// Asynchronously searches the Lucene index for the request's query and returns
        /// the matching records together with a log of diagnostic messages.
        /// </summary>
        public async Task<SearchOutcome> SearchAsync(
            IRequestContext context,
            CancellationTokenSource cancellation,
            FetchMode.SearchMode mode = FetchMode.SearchMode.Notes,
            bool? includeExtras = null
            )
        {
            var results = new List<BackupRecord>();
            var log = new List<string>();
            
            // Attachments and All count as file-based. This flag is passed on to ToRecords.
            bool isFileBased = mode == FetchMode.SearchMode.Attachments || 
                mode == FetchMode.SearchMode.All;
                
            var stopwatch = Stopwatch.StartNew();

            // The same decoded message is logged at debug level with code 1610 and also returned
            // to the caller through the log.
            var message = DecodeString(
                "\"\u000C\u001EôùýõÅ\u0089×ÒÊå\u00AD¿¶Á\u0081\u0081Ö\u009Fwmzt\u0001[JWO'#|",
                ""
            );
            
            logger.Debug(Messages.Format(message, Array.Empty<object>()), 1610);
            log.Add(message);

            log.Add(DecodeString(
                "\u007F;æþ±ùóÊ\u008DÝÕâ«¢¶·\u008BÌ\u0080\u009Fc{s\u007F>LBUU{",
                "`Ò\u0082¿y"
            ));
            
            // The limit is int.MaxValue, so every match is returned. The shared log list lets
            // FindDocuments add its own messages, and the cancellation source is passed through.
            var documents = FindDocuments(
                context.QueryText,
                int.MaxValue, log,
                cancellation
            );

            // With no matches, ToRecords is skipped and the outcome carries an empty result list
            // together with the messages gathered so far.
            if (documents.Count == 0) 
                return new SearchOutcome(
                    results,
                    log
                );
            
            // Converts all found documents with the file-based flag and includeExtras. The
            // argument before includeExtras is passed as null.
            results = ToRecords(
                context,
                documents,
                int.MaxValue,
                cancellation,
                isFileBased,
                null,
                includeExtras
            );
                            
            return new SearchOutcome(results, log);
        }
    }
