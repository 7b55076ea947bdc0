/*
 * Keeps a Lucene search index in line with source entries and keeps dated snapshot folders of it.
 * One helper compares indexed documents with the current entries to find orphans. Public methods
 * index a source's attachments, drop one document or a whole source, and cancel a batch; all but
 * the cancel run the same shared post-step and then log. A background schedule writes a snapshot
 * folder named from the UTC time and then prunes older folders, keeping the newest plus a limited
 * number of first-of-month and first-of-January folders. Another method reports batches still in
 * progress.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using Document = Lucene.Net.Documents.Document;
using EntryKind = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x;
using SourceEntry = WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_;
using File = System.IO.File;

namespace WelreLio.____x_xx_xxx_xxxx__xx_.__x__xx___xx_xx__xx___xx
{
    public partial class ___x_xxxx__xx__x_xx__x__
    {
        /// <summary>
        /// Returns indexed documents that no longer belong to any entry. Notes entries give their
        /// id from a different field than other kinds. Every indexed document must hold a parseable
        /// GUID in its id field, or Guid.Parse throws.
        /// </summary>
        private static List<Document> ___x__xxxxx______xxxx_(IReadOnlyCollection<SourceEntry> entries, List<Document> indexedDocuments)
        {
            var orphanedDocuments = new List<Document>();
            var knownIds = entries
                .Select(entry => entry.___xxx_xxx____xx_xx__x__ == EntryKind.Notes ? entry._____x_x__x__xxx____x_xx : entry._x___xx__x_x__xx_xxxxxx_)
                .ToList();
            // Documents whose id matches no entry are the candidates, and the same id can appear
            // on several Lucene documents.
            var unknownDocuments = indexedDocuments
                .Where(document => !knownIds.Contains(Guid.Parse(document.Get(___xx_x__x_x_____xxxx_xx))))
                .ToList();

            // Keeps only the first document for each unknown id, because adding the id to knownIds
            // makes later duplicates fail the check. Example: two documents with id A give one
            // entry in distinctDocuments.
            var distinctDocuments = new List<Document>();
            foreach (var document in unknownDocuments)
            {
                var documentId = Guid.Parse(document.Get(___xx_x__x_x_____xxxx_xx));
                if (!knownIds.Contains(documentId))
                {
                    distinctDocuments.Add(document);
                    knownIds.Add(documentId);
                }
            }

            // Collects the ids of external file and URL entries, then adds candidate documents of
            // those kinds below, so notes that point at either kind are recognised.
            var fileIds = entries
                .Where(entry => entry.___xxx_xxx____xx_xx__x__ is EntryKind.ExternalFile or EntryKind.ExternalUrl)
                .Select(entry => entry._x___xx__x_x__xx_xxxxxx_)
                .ToList();
            foreach (var document in distinctDocuments)
            {
                if (Enum.TryParse(document.Get(__xx_xxxx_xx_xx___xxx_x_), out EntryKind kind) && (kind is EntryKind.ExternalFile or EntryKind.ExternalUrl))
                {
                    fileIds.Add(Guid.Parse(document.Get(___xx_x__x_x_____xxxx_xx)));
                }
            }

            // A candidate is returned when its kind field parses and either it is not Notes, or it
            // is Notes and the id in its second field matches no file entry or candidate file.
            // Notes pointing at a candidate file are therefore left out. Documents whose kind does
            // not parse are never returned.
            foreach (var document in distinctDocuments)
            {
                if (Enum.TryParse(document.Get(__xx_xxxx_xx_xx___xxx_x_), out EntryKind kind) &&
                    (kind != EntryKind.Notes || !fileIds.Contains(Guid.Parse(document.Get(___x_x____xxx_x___xx_x_x)))))
                {
                    orphanedDocuments.Add(document);
                }
            }

            return orphanedDocuments;
        }

        public async Task _x__x__x_xx___x_x______x(__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_ brain, _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.IAttachmentSource attachmentSource, IEnumerable<Guid> documentIds = null)
        {
            // Returns at once when the flag is set, with no indexing and no log line.
            if (__x_x_xxxx_x__xx_x_xxxx) return;
            int indexedCount = 0;
            int skippedCount = 0;
            // The helper fills both counters through ref, and indexedCount goes into the log line
            // below.
            _x__xx__x___x_xx_x__(brain, attachmentSource, documentIds, ref indexedCount, ref skippedCount, true, null);
            ____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("¬\u008BÎ", "Š¡ÂùÈÜËÕÊ") + attachmentSource.Id + _xxxxx_xx_xx_xxxx______x("\\ôãåð¿", "&v+´\u000B\u0080") + indexedCount + _xxxxx_xx_xx_xxxx______x("³á\u008E¥þi", "Ûâ*Ã\\\u0012Û\r") + brain._xx__x___x__x__xx____x_ + _xxxxx_xx_xx_xxxx______x("\u0005", "\u001DÝù6©")));
            __xx____x_x_xx____xx_xx();
        }

        public async Task _xx___xx_xx_x_x__xxxxxxx(Guid documentId)
        {
            // Removes by document id and runs the shared post-step before logging; nothing here
            // checks that the id exists.
            _x__xxxx__xxxxx_x__xxxx_(documentId);
            __xx____x_x_xx____xx_xx();
            ____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("¯\u0083\u0090\u009E{c\u007F\u007F?EBYK.,$2pE>\u0016\u0017îþêò½ÁÅÆÐ´¾î", "qÑ,wÙ\u0088") + documentId + _xxxxx_xx_xx_xxxx______x("9FUAX\u001C*$5='H", "-\u0087^\u0006°\u00A0Nj")));
        }

        public async Task ____x_x_x_xx_x_x___x_xxx(Guid sourceId)
        {
            // Whole-source removal runs on a thread-pool thread, and the returned task completes
            // only after removal, post-step and log have all finished.
            await Task.Run(() =>
            {
                _xxxx_x____x_x___xx(sourceId);
                __xx____x_x_xx____xx_xx();
                ____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("QqBHLR,.p41\u0008\u001C\u001F\u001Fõí¡¶ÏÁÆÝÏ¥£î\u0097®\u0082\u0083\u009FØ", "") + sourceId + _xxxxx_xx_xx_xxxx______x("j7*0\u000BM\u001D\u0015æìè¹", "ö8µeCÍ\u009C\u0082S'")));
            });
        }

        /// <summary>
        /// Builds the snapshot path under the root from the year and the two-digit month, day, hour
        /// and minute, joined by fixed separators. For example, month 3 becomes 03. Seconds are
        /// dropped, so calls within the same minute produce the same path.
        /// </summary>
        private string _xx__x_x___xxx_x__x__(DateTime timestamp)
        {
            return Path.Combine(_xxx_xxxxx__xx___x_x_xx,
                $"{timestamp.Year}" + _xxxxx_xx_xx_xxxx______x("3", "\u0004Ö\u0006=5iù\u001A®1rË«¤ó9") +
                $"{timestamp.Month:D2}" + _xxxxx_xx_xx_xxxx______x("\u0090", "¨ÛñGU_~D\u008ESb") +
                $"{timestamp.Day:D2}" + _xxxxx_xx_xx_xxxx______x("è", "Î¡^ö{\u00A0ý") +
                $"{timestamp.Hour:D2}" + _xxxxx_xx_xx_xxxx______x("\u0096", "n\u009F\u0006§;z/Ùæóc") +
                $"{timestamp.Minute:D2}"
            );
        }

        /// <summary>
        /// When the flag is set, it waits half an hour and then snapshots forever at the configured
        /// interval in hours, never returning.
        /// </summary>
        private async Task _xx_xxxx_xx__xx__x_()
        {
            if (_x_xx____x_x_xx___x____x.__x___x_____xx_x____xxxx)
            {
                await Task.Delay(TimeSpan.FromHours(0.5));

                while (true)
                {
                    await __x_x__x__x___xx_x_xx__x();
                    await Task.Delay(TimeSpan.FromHours(_x___x_xx_xx______x_x_));
                }
            }

            // Otherwise it takes at most one catch-up snapshot after a minute, and only if the
            // root has no folders or the newest by creation time is at least the interval old.
            // With an interval of 24, a newest folder 30 hours old triggers a snapshot and one 10
            // hours old does not.
            await Task.Delay(TimeSpan.FromMinutes(1));
            // Creating the root first keeps the folder listing below from failing when the root is
            // missing.
            Directory.CreateDirectory(_xxx_xxxxx__xx___x_x_xx);
            var directories = new DirectoryInfo(_xxx_xxxxx__xx___x_x_xx)
                .GetDirectories()
                .OrderByDescending(directory => directory.CreationTimeUtc)
                .ToList();
            
            if (directories.Count == 0 ||
                (DateTime.UtcNow - directories.First().CreationTimeUtc).TotalHours >= _x___x_xx_xx______x_x_)
            {
                await __x_x__x__x___xx_x_xx__x();
            }
        }

        private async Task __x_x__x__x___xx_x_xx__x()
        {
            var timestamp = DateTime.UtcNow;
            var outputPath = _xx__x_x___xxx_x__x__(timestamp);
            
            // 기존 인덱스 확인
            if (!Directory.Exists(outputPath) || File.Exists(Path.Combine(outputPath, ______xxxx___x_xx__x_x__)))
            {
                // The creation step runs for a new minute's folder or for an existing folder that
                // holds the marker file. An existing folder without the marker is left as it is.
                await __xx_____xxx____xxxxx_x(outputPath, false);
            }
            // Pruning runs whether or not a snapshot was written.
            __xxxx__xx__xx_xx_x__x();
        }
        
        /// <summary>
        /// Turns a folder name back into its timestamp using a fixed format and the invariant
        /// culture. A name that does not match is written to the console, and the FormatException
        /// is rethrown to the caller.
        /// </summary>
        private DateTime __xxx__xxxxx_xxx_x_x__x_(string directoryName)
        {
            try
            {
                string format = _xxxxx_xx_xx_xxxx______x("", "E\u007FÜíçß.Ï");
                return DateTime.ParseExact(directoryName, format, CultureInfo.InvariantCulture);
            }
            catch (FormatException exception)
            {
                Console.WriteLine(_xxxxx_xx_xx_xxxx______x("bJ[U%#n!3C\u001A\u0010\n\u000Cã\u00ADàóÇ\u0089ÔÞÌ\u00A0¯§µ\u0093\u0091Ï\u0098\u009Chi3=", "Á7õ56iLò}«¡\u000Fq\u009C") + directoryName + " " + exception.Message);
                throw;
            }
        }
        
        /// <summary>
        /// Deletes old snapshot folders, walking them by full path in descending order. Folders
        /// whose names do not parse, or that hold the marker file, are skipped before any quota
        /// applies, so they are neither counted nor deleted.
        /// </summary>
        private void __xxxx__xx__xx_xx_x__x()
        {
            // This is the number of leading parseable, unmarked folders that are kept
            // unconditionally.
            const int fileNameSuffix = 7;
            const int MaxMonthEntries = __x_xxxx_xx_xxxxxxx_x_xx;
            const int MaxYearEntries = 5;  // 5년
            
            var processedMonths = 0;
            var keptMonths = new HashSet<string>();
            var keptYears = new HashSet<int>();
            
            foreach (var directory in new DirectoryInfo(_xxx_xxxxx__xx___x_x_xx)
                         .GetDirectories()
                         .OrderByDescending(info => info.FullName)
                         .ToList())
            {
                DateTime timestamp;
                
                try
                {
                    timestamp = __xxx__xxxxx_xxx_x_x__x_(directory.Name);
                }
                catch
                {
                    ____x_x__x_xx___x_x_xx_._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("\u0083z¼¿\u0086ShÁ\u0019", "úÝÖ¢\u001B\u0098T") + directory.FullName));
                    continue;
                }

                string checkpointFile = Path.Combine(directory.FullName, ______xxxx___x_xx__x_x__);
                if (File.Exists(checkpointFile))
                {
                    ____x_x__x_xx___x_x_xx_._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("%\u0005R\u0010îäáøìÏÏÅÝ\u009F¤¬·°\u0097\u0099Ð\u0080\u009Fu-rtWGT\u0017_1l", "Ó\u000BCBº\u0010ú") + directory.FullName));
                    continue;
                }

                var monthKey = $"{timestamp.Year}" + _xxxxx_xx_xx_xxxx______x("R", "\u0088t['Åt\u0084") + $"{timestamp.Month:D2}";
                var yearKey = timestamp.Year;
                    
                // Each folder is checked in order: the seven-folder quota, then one day-1 folder
                // per month up to MaxMonthEntries, then one first-of-January folder per year up to
                // five, otherwise it is deleted. A first-of-January folder usually takes a month
                // slot, so it reaches the year branch only when the month quota is full or its
                // month is already kept. Folders kept by the first branch are recorded in neither
                // set.
                if (processedMonths < fileNameSuffix)
                {
                    processedMonths++;
                }
                else if (keptMonths.Count < MaxMonthEntries && !keptMonths.Contains(monthKey) && timestamp.Day == 1)
                {
                    keptMonths.Add(monthKey);
                }
                else if (keptYears.Count < MaxYearEntries && !keptYears.Contains(yearKey) && timestamp.Month == 1 && timestamp.Day == 1)
                {
                    keptYears.Add(yearKey);
                }
                else
                {
                    try
                    {
                        // Deletes recursively. A failure is logged and the walk carries on with
                        // the next folder.
                        directory.Delete(true);
                        ____x_x__x_xx___x_x_xx_.______x_x_xxxx__xxx__(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("", "") + directory.FullName));
                    }
                    catch (Exception ex)
                    {
                        ____x_x__x_xx___x_x_xx_._x___xxx__xxxxxxx____xx_(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("êÄÏ«¹ò½\u0085\u008B\u008B\u0081\u0095jl2}IUKVH,8(x", "Mlô\u0001\u008BÝÎ") + directory.FullName + _xxxxx_xx_xx_xxxx______x("PQ", "!©Ç×c+x§¯{¯õB¢") + ex.Message));
                    }
                }
            }
        }

        /// <summary>
        /// Logs a report of the batches in progress; with none, it logs only when the flag is set.
        /// </summary>
        private void _xx_x____xxxxxx__x_x__()
        {
            if (_xx_xxx__x_x_x_xx_xxx_x_.Count == 0)
            {
                if (_x_xx____x_x_xx___x____x.__x___x_____xx_x____xxxx)
                {
                    ____x_x__x_xx___x_x_xx_.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(_xxxxx_xx_xx_xxxx______x("ùÜÞ°¬ð¶¬\u0080Ì\u009D\u0095\"zdb}N\u000CQH !!%", "")));
                }
                return;
            }

            var report = new StringBuilder();
            report.Append(_xxxxx_xx_xx_xxxx______x("\u0083\u009A´½\u0086\u008F\u0090\u0099âëìõþÇÈÑÚ\"+/UhVYWW4g\u001D!)\0\u0001Q:\rçäúè\u0082\u0081", "öÁÑþ\u0096Ð") + _xx_xxx__x_x_x_xx_xxx_x_.Count + _xxxxx_xx_xx_xxxx______x("jpq{|ENWX¡ª³´½\u0086\u008F\u0090\u0099âëìÜ", "\u001BÇÍ\u0092¿¦N"));
            var listedCount = 0;
            foreach (var batchId in (IEnumerable<Guid>)_xx_xxx__x_x_x_xx_xxx_x_)
            {
                // The TryGetValue result is ignored, so a batch with no recorded start time shows
                // the default DateTime.
                __xx__x_xx__x_xx__x__x__.TryGetValue(batchId, out var startedAt);
                report.Append(_xxxxx_xx_xx_xxxx______x("Buo|rjN\u000B\u0018", "") + batchId + _xxxxx_xx_xx_xxxx______x(")l7SJ_G\u001A3-,33\u0010K\u0007\täæúð¦\u0083", "v¬c\u0082Ëy") + startedAt + _xxxxx_xx_xx_xxxx______x("Þ", "É\tß\"Î\u000B\u0012c\u0015Éç"));
                listedCount++;
                // Listing stops after ten batches and appends a note with the listed count, while
                // the header already carries the full count.
                if (listedCount == 10)
                {
                    report.Append(_xxxxx_xx_xx_xxxx______x("", "ÇËOh*\u001D\u009A") + listedCount + _xxxxx_xx_xx_xxxx______x("P\u008F", ""));
                    break;
                }
            }
            report.Append(_xxxxx_xx_xx_xxxx______x("", "¨\u000Fàw+=ÀÑ\u00AD\u0002"));
            ____x_x__x_xx___x_x_xx_.____xx___x_x__xxxx__xx_x(_xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(report.ToString()));
        }

        /// <summary>
        /// Stops and forgets a batch. Its cancellation object is cancelled and then dropped from
        /// its map. The batch is then removed from the other object and from both remaining maps,
        /// and the map removals tolerate an id that is absent.
        /// </summary>
        public async Task _x__x_xx_xxxx_xx_x_xx__x(Guid batchId)
        {
            if (____xxxx_xx__x___xxx_.TryGetValue(batchId, out var cancellation))
            {
                cancellation.Cancel();
                ____xxxx_xx__x___xxx_.TryRemove(batchId, out _);
            }

            __x_x__x__x_x__xx_x_xxx_.__xxx_xx_xx_x_xx_xx__x_(batchId);
            __xx__x_xx__x_xx__x__x__.TryRemove(batchId, out _);
            _x_xxxxx____xx_x_xxx.TryRemove(batchId, out _);
        }
    }
}
