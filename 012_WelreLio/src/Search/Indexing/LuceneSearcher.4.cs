/*
 * Turns Lucene documents into filtered, sorted search results, runs one search over a brain plus
 * optional searches over linked brains and related ids, and handles index removals, attachment
 * indexing and periodic backups. ConvertDocumentsToResults reads documents in order and hands
 * results to the callback in batches as it goes. SearchAsync merges the result and term lists of
 * up to three searches and passes each non-empty set to the callback. Removal and indexing methods
 * commit after changing the index, and the backup loop runs until the process ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Lucene.Net.Documents;
using WelreLio.Brains;
using WelreLio.Common.Logging;
using WelreLio.Model;
using WelreLio.Model.Data;

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// maxResults counts hits accepted before access filtering, so fewer results than
        /// maxResults can come back. Each batch is sorted on its own, so the returned list is a run
        /// of sorted batches rather than one sorted list. Each FilterHits call shares accessCache
        /// through ref.
        /// </summary>
        private List<SearchResult> ConvertDocumentsToResults(string query, List<Document> documents, int maxResults, Guid brainId, ref Dictionary<Guid, int> accessCache, CancellationTokenSource cancellation, Action<List<SearchResult>> resultsCallback, bool thoughtsOnly = false, bool? restrictAccess = null)
        {
            var pendingHits = new List<SearchHit>();
            var results = new List<SearchResult>();

            string message = string.Concat(
                DecodeString(")õéýâøÀ\u008BÕÜ´³§»»Ã\u008F\u0089\u008Ceu`tp\u0003HCYV(>t(\u0007\u0008\u0002\u0014\u0016¥þöéÔÄÛÅ\u009D¢¹½´À\u0083\u0081\u0096\u0089in|mS\u0007Y\\H+j", "¨\"Ãë\u0002"),
                $"{documents.Count}",
                DecodeString("", ")\u0099¯Õ¨jðÑ"));
            ___x___x_xx_xxx___xx.Debug(LogMessage.Format(message, Array.Empty<object>()), 1735);

            int acceptedCount = 0;
            for (int index = 0; index < documents.Count; index++)
            {
                // The check runs before each document is read, so hits already pending when
                // cancellation arrives still go through the final flush below.
                if (acceptedCount == maxResults || (cancellation != null && cancellation.IsCancellationRequested))
                {
                    break;
                }

                Document document = documents[index];
                // A missing or unparsable kind leaves kind at the enum default, and the document
                // is still converted unless thoughtsOnly is set.
                Enum.TryParse(document.Get(____xxx_x_x___xx____xxx_), out EntryKind kind);
                if (thoughtsOnly && kind != EntryKind.Thought)
                {
                    continue;
                }

                var hit = new SearchHit();
                hit.BrainId = new Guid(document.Get(___x_xx_x___xxxx__x_x));
                hit.Kind = kind;
                Enum.TryParse(document.Get(_xx__x__x_xxxxx__xxx_), out Attachment.AttachmentType attachmentType);
                hit.AttachmentType = attachmentType;
                // For attachments the owner goes in ObjectId and the document's own id field goes
                // in AttachmentId. Other kinds use that same id field as ObjectId, which matches
                // how ExcludeKnownDocuments picks ids.
                if (kind == EntryKind.Attachment)
                {
                    hit.ObjectId = new Guid(document.Get(__x_x__xxxxx__x_x___));
                    hit.AttachmentId = new Guid(document.Get(___x_x__xxxxxx__xx_x_x));
                }
                else
                {
                    hit.ObjectId = new Guid(document.Get(___x_x__xxxxxx__xx_x_x));
                }
                pendingHits.Add(hit);
                acceptedCount++;

                // Inside the loop the callback is invoked even when filtering leaves the batch
                // empty. The final flush below only invokes it for a non-empty batch.
                if (pendingHits.Count >= ____xx___x__x_xx_x___xx)
                {
                    List<SearchResult> batch = _x_xx___xxxx_x_____xx__x
                        .FilterHits(brainId, pendingHits, ref accessCache, maxResults, cancellation, restrictAccess)
                        .Select(filteredHit => SearchResult.FromHit(filteredHit))
                        .ToList();
                    batch.Sort(new SearchResultComparer(query));
                    resultsCallback?.Invoke(batch);
                    results.AddRange(batch);
                    pendingHits.Clear();
                }
            }

            // Flushes the remaining hits. This runs even when pendingHits is empty, in which case
            // it yields an empty list and nothing is reported.
            List<SearchResult> lastBatch = _x_xx___xxxx_x_____xx__x
                .FilterHits(brainId, pendingHits, ref accessCache, maxResults, cancellation, restrictAccess)
                .Select(filteredHit => SearchResult.FromHit(filteredHit))
                .ToList();
            lastBatch.Sort(new SearchResultComparer(query));
            if (lastBatch.Count > 0)
            {
                resultsCallback?.Invoke(lastBatch);
                results.AddRange(lastBatch);
            }
            return results;
        }

        public async Task<SearchResultSet> SearchAsync(string query, int maxResults, Brain brain, List<Guid> linkedBrainIds, Action<List<SearchResult>> resultsCallback, CancellationTokenSource cancellation, SearchScope scope = default, bool? restrictAccess = null)
        {
            // The brain's own Results and Terms lists are the ones extended in place by the later
            // searches and returned.
            SearchResultSet brainResults = SearchBrainAsync(query, maxResults, brain, resultsCallback, cancellation, scope, restrictAccess).Result;
            List<SearchResult> results = brainResults.Results;
            List<string> terms = brainResults.Terms;
            if (brainResults.Results.Count > 0)
            {
                resultsCallback?.Invoke(brainResults.Results);
            }

            // When this flag is set, only the brain's own results are returned.
            if (!__xx_x_xx__x_xxxx__xxxx)
            {
                if (!_xx__x_xx__x___xx___xxx_ && linkedBrainIds != null)
                {
                    SearchResultSet linkedResults = SearchLinkedBrainsAsync(query, maxResults, brain.Info.Id, linkedBrainIds, resultsCallback, cancellation, scope, restrictAccess).Result;
                    results.AddRange(linkedResults.Results);
                    terms.AddRange(linkedResults.Terms);
                    if (linkedResults.Results.Count > 0)
                    {
                        resultsCallback?.Invoke(linkedResults.Results);
                    }
                }

                if (!___xxx_____x__xx___xxx_x)
                {
                    // The related search covers the linked brain ids plus the brain's account id,
                    // so it still runs with one id when linkedBrainIds is null. For example, two
                    // linked ids give three ids.
                    var relatedIds = new List<Guid>();
                    if (linkedBrainIds != null)
                    {
                        relatedIds.AddRange(linkedBrainIds);
                    }
                    relatedIds.Add(brain.AccountId);

                    SearchResultSet relatedResults = SearchRelatedAsync(query, maxResults, brain.Info.Id, relatedIds, resultsCallback, cancellation, scope, restrictAccess).Result;
                    results.AddRange(relatedResults.Results);
                    terms.AddRange(relatedResults.Terms);
                    if (relatedResults.Results.Count > 0)
                    {
                        resultsCallback?.Invoke(relatedResults.Results);
                    }
                }
            }

            return new SearchResultSet(results, terms);
        }

        /// <summary>
        /// Drops documents whose id is already in knownResults or repeats an earlier document. It
        /// also drops attachment documents whose owner is a thought or link that is known or
        /// arriving in the same batch. For example, with known thought T and new thought U,
        /// attachments owned by T or by U are removed, while an attachment owned by some other
        /// entry is kept.
        /// </summary>
        private static List<Document> ExcludeKnownDocuments(IReadOnlyCollection<SearchResult> knownResults, List<Document> documents)
        {
            var keptDocuments = new List<Document>();
            // For attachment results the attachment id is used, because attachment documents keep
            // that id in the same field that other kinds use for their object id.
            List<Guid> knownIds = knownResults
                .Select(result => result.Kind == EntryKind.Attachment ? result.AttachmentId : result.ObjectId)
                .ToList();
            List<Document> unknownDocuments = documents
                .Where(document => !knownIds.Contains(Guid.Parse(document.Get(___x_x__xxxxxx__xx_x_x))))
                .ToList();

            var distinctDocuments = new List<Document>();
            foreach (Document document in unknownDocuments)
            {
                Guid id = Guid.Parse(document.Get(___x_x__xxxxxx__xx_x_x));
                // The earlier filter removed only ids that were already known; adding each kept id
                // here also removes later duplicates within documents itself.
                if (!knownIds.Contains(id))
                {
                    distinctDocuments.Add(document);
                    knownIds.Add(id);
                }
            }

            List<Guid> ownerIds = knownResults
                .Where(result => result.Kind == EntryKind.Thought || result.Kind == EntryKind.Link)
                .Select(result => result.ObjectId)
                .ToList();

            foreach (Document document in distinctDocuments)
            {
                if (Enum.TryParse(document.Get(____xxx_x_x___xx____xxx_), out EntryKind kind)
                    && (kind == EntryKind.Thought || kind == EntryKind.Link))
                {
                    ownerIds.Add(Guid.Parse(document.Get(___x_x__xxxxxx__xx_x_x)));
                }
            }

            foreach (Document document in distinctDocuments)
            {
                // Documents whose kind fails to parse are dropped here, unlike in
                // ConvertDocumentsToResults, where they are kept.
                if (Enum.TryParse(document.Get(____xxx_x_x___xx____xxx_), out EntryKind kind)
                    && (kind != EntryKind.Attachment || !ownerIds.Contains(Guid.Parse(document.Get(__x_x__xxxxx__x_x___)))))
                {
                    keptDocuments.Add(document);
                }
            }

            return keptDocuments;
        }

        public async Task IndexAttachmentsAsync(Brain brain, IAttachmentSource source, IEnumerable<Guid> attachmentIds = null)
        {
            int indexedCount = 0;
            int skippedCount = 0;
            // The indexed and skipped counts come back through ref. Only the indexed count is
            // logged, and a single Commit follows the whole run.
            IndexAttachments(brain, source, attachmentIds, ref indexedCount, ref skippedCount, true, null);
            ___x___x_xx_xxx___xx.Info(LogMessage.Format(string.Concat(new string[]
            {
                DecodeString(":\u0014åí÷ÿóÃ\u008BÑÖ\u00AD·¢°¨\u0086ÄÑ¹dckq<LX\u0011MO\", >\u0006I\u0015\u0019\nìøêºÈÌ\u0095\u0096", "íag¼\u00983#hê\u00AD³Ö"),
                $"{source.Id}",
                DecodeString("", "[î\rëÊS\u0080"),
                source.Name,
                DecodeString("JK%\u0010ôï®", ""),
                $"{indexedCount}",
                DecodeString("$jfmADFXY->\"v", "Ï±s\u000F")
            }), Array.Empty<object>()), 1886);
            Commit();
        }

        public async Task RemoveBrainAsync(Guid brainId)
        {
            // Committing before logging makes the deletion take effect in the index before it is
            // reported.
            DeleteBrainDocuments(brainId);
            Commit();
            ___x___x_xx_xxx___xx.Info(LogMessage.Format(string.Concat(
                DecodeString("\u000B'42&\u000C\u0002\u0014ZâçâæñÁß×\u0097à\u0095«¸³\u0095\u008F\u0095Øeiz|hZ\n", "3°ß~Y"),
                $"{brainId}",
                DecodeString("", "p\r2\u0080Ò\u0014Ù")), Array.Empty<object>()), 1920);
        }

        public async Task RemoveObjectAsync(Guid objectId)
        {
            // Does the same delete, commit and log sequence as RemoveBrainAsync, but on a
            // thread-pool task that this method awaits.
            await Task.Run(() =>
            {
                DeleteObjectDocuments(objectId);
                Commit();
                ___x___x_xx_xxx___xx.Info(LogMessage.Format(string.Concat(
                    DecodeString("G{xFRXVXf.;6\u0012\u0005\u0015\u0003\u001B«¬ÁÿÌÇÙÓÙä\u0089\u00A0¸\u0089\u0089Î", ""),
                    $"{objectId}",
                    DecodeString("", "ÄÁMÎÇàØ\u009D")), Array.Empty<object>()), 1928);
            });
        }

        private string GetBackupPath(DateTime time)
        {
            // The folder name sits under the backup root and is built from the time parts, with
            // month, day, hour and minute padded to two digits, so month 3 becomes 03. Times
            // within the same minute map to the same folder.
            return Path.Combine(_x_x__xx__x_xxxx_xxx__x_, string.Concat(new string[]
            {
                $"{time.Year}",
                DecodeString("v", "ß1Ùp\u0012"),
                $"{time.Month:D2}",
                DecodeString("\u008F", "\u008F;Þø\u00A0\u001Bðb\u000BÓ"),
                $"{time.Day:D2}",
                DecodeString("à", ""),
                $"{time.Hour:D2}",
                DecodeString("÷", "»U>\u008B¯Õ"),
                $"{time.Minute:D2}"
            }));
        }

        private async Task RunBackupLoopAsync()
        {
            // The setting is read once. If backups are off the loop never starts; otherwise it
            // never exits.
            if (!___x______x___xxx_x_xx.BackupsEnabled)
            {
                return;
            }

            // The first backup waits half an hour after start-up.
            await Task.Delay(TimeSpan.FromHours(0.5));
            while (true)
            {
                string backupPath = GetBackupPath(DateTime.UtcNow);
                // A backup runs when the folder for the current minute does not exist yet, or when
                // it holds the file named by _xx___xxx_xxxx_xx__xxx_. Otherwise the backup is
                // skipped for this pass.
                if (!Directory.Exists(backupPath) || File.Exists(Path.Combine(backupPath, _xx___xxx_xxxx_xx__xxx_)))
                {
                    await BackupAsync(backupPath, false);
                }
                // Pruning runs on every pass, whether or not a backup was made.
                PruneBackups();
                await Task.Delay(TimeSpan.FromHours(___xx__x__x__xxx_xxx_x_));
            }
        }
    }
}
