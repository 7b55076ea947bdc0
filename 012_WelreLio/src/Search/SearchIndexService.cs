/*
 * Keeps a reference-counted set of search index records and, once the searcher initializes, scans
 * them every ten seconds on a background loop to decide which ones to hand to a write limiter.
 * AddRecord and RemoveRecord change the shared record list, reference counts and pending set under
 * one lock, while the scan loop works from a copy of the list. ProcessQueueItem is the limiter's
 * callback: it opens the record's file message and either indexes the whole file or sends only the
 * changes since the record's modified date, then stores the indexed time. Stop ends the loop,
 * stops the limiter and clears the records.
 */
using WelreLio.Client;
using WelreLio.SearchIndex;
using WelreLio.SearchIndex.Converters;
using WelreLio.SearchIndex.Models;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Search;

public class SearchIndexService {

    /// <summary>
    /// Pause in milliseconds between two full passes over the records, applied with Thread.Sleep on
    /// the scan thread.
    /// </summary>
    private const int ScanIntervalMs = 10000;
    /// <summary>
    /// Passed to the WriteLimiter constructor together with ProcessQueueItem.
    /// </summary>
    private const int MaxConcurrentWrites = 4;

    private IClientLogic _clientLogic;
    private NoteMoveService _noteMoveService;
    private ISearcher _searcher;
    private IPhysicalFileProvider _physicalFileProvider;
    private IConvertMimeObjects _mimeObjectConverter;

    private bool _isPaused;
    /// <summary>
    /// Set only by Stop; the scan loop checks it once per pass, after the sleep, and AddRecord and
    /// RemoveRecord return at once while it is set.
    /// </summary>
    private bool _isStopped;
    
    /// <summary>
    /// Written with _lastError by the scan loop's catch block, so both hold the most recent
    /// per-record failure and its UTC time.
    /// </summary>
    private DateTime? _lastErrorTime;
    private Exception _lastError;
    
    /// <summary>
    /// Copies the list under the lock, so the scan loop can enumerate without holding it while
    /// AddRecord and RemoveRecord change _records in the middle of a pass.
    /// </summary>
    private List<SearchIndexRecord> RecordsSnapshot {
        get {
            lock (_lock) {
                return _records.ToList();
            }
        }
    }

    /// <summary>
    /// Read once from the mime objects handler in the constructor and used by ProcessQueueItem to
    /// filter attachment cross references.
    /// </summary>
    private MimeObjectIndexMode _mimeObjectIndexMode;

    private bool _indexCalendarEvents;

    /// <summary>
    /// Incremented after each full index or incremental update that finishes without throwing.
    /// </summary>
    private int _processedCount;

    /// <summary>
    /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the key's first four
    /// characters cast to char; for a seed of 400 the mask at index 1 is (400 + 7) % 255 = 152.
    /// Applying the same key a second time gives back the input.
    /// </summary>
    private static string DecodeString(string? encoded, string? key) {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++) {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }

        return new string(chars);
    }

    /// <summary>
    /// Guards _records, _recordRefCounts and _pendingRecordIds, which both the scan thread and the
    /// limiter callbacks reach.
    /// </summary>
    private readonly object _lock
        = new object();
    /// <summary>
    /// Number of AddRecord calls per Id not yet matched by RemoveRecord; _records holds one entry
    /// per Id while its count is above zero.
    /// </summary>
    private readonly Dictionary<Guid, int> _recordRefCounts 
        = new Dictionary<Guid, int>();
    private readonly List<SearchIndexRecord> _records 
        = new List<SearchIndexRecord>();

    /// <summary>
    /// Ids currently inside ProcessQueueItem, added once the file message is open and removed in
    /// its finally block.
    /// </summary>
    private readonly HashSet<Guid> _filesInProgress
        = new HashSet<Guid>();
    /// <summary>
    /// Ids added by AddRecord that ProcessQueueItem has not yet taken; the scan loop queues these
    /// even when the dates alone would not.
    /// </summary>
    private readonly HashSet<Guid> _pendingRecordIds
        = new HashSet<Guid>();

    private readonly WriteLimiter<SearchIndexRecord_MessageQueue> _writeLimiter;
    private readonly SearchIndexHandler_PdfThumbnail _pdfThumbnailHandler;
    /// <summary>
    /// Only stores its dependencies and builds the limiter; no scanning happens until StartAsync is
    /// called.
    /// </summary>
    public SearchIndexService(
        IClientLogic clientLogic, 
        NoteMoveService noteMoveService,
        ISearcher searcher,
        IPhysicalFileProvider physicalFileProvider,
        IConvertMimeObjects mimeObjectConverter,
        SearchIndexHandler_MimeObjects mimeObjectsHandler,
        SearchIndexHandler_PdfThumbnail pdfThumbnailHandler ) {

        _clientLogic = clientLogic;
        _noteMoveService = noteMoveService;
        _searcher = searcher;
        _physicalFileProvider = physicalFileProvider;
        _mimeObjectConverter = mimeObjectConverter;

        _mimeObjectIndexMode = mimeObjectsHandler.IndexMode;
        _indexCalendarEvents = mimeObjectsHandler.IndexCalendarEvents;
        _pdfThumbnailHandler = pdfThumbnailHandler;

        _writeLimiter = new(MaxConcurrentWrites, ProcessQueueItem);
    }

    /// <summary>
    /// Returns without scanning if InitializeAsync reports false; otherwise the returned task
    /// completes only after Stop has ended the loop.
    /// </summary>
    public async Task StartAsync() {

        if (!await _searcher.InitializeAsync()) {
            return;
        }
                        
        // The loop blocks a thread-pool thread, sleeping between passes rather than awaiting.
        await Task.Run(() => {
            while (!_isStopped) {
                foreach (var record in RecordsSnapshot) {

                    try {
                        
                        var modifiedDate =
                            _clientLogic.GetFileModifiedDate(
                                record.Id);

                        // A MinValue date sends the record with isNew true and ModifiedDate
                        // MinValue, which makes ProcessQueueItem index the whole file instead of
                        // only the changes.
                        if (modifiedDate == DateTime.MinValue) {
                            QueueForIndexing(
                                new SearchIndexRecord_MessageQueue {
                                    Record = record,
                                    ModifiedDate = modifiedDate
                                },
                                true);
                            continue;
                        }

                        var convertedDate =
                            _mimeObjectConverter
                            .GetLastConvertedDate(record.StorageId);
                        
                        var physicalFileDate =
                            _physicalFileProvider.GetLastWriteTime(
                                record.StorageId);

                        // Queued when the converted date or the physical write time is at or after
                        // the modified date, or the Id is pending; for example, modified 10:00 and
                        // converted 10:05 is queued, while converted 09:55, no physical file and
                        // not pending is skipped this pass.
                        if (convertedDate >= modifiedDate ||
                            (physicalFileDate != null &&
                            physicalFileDate >= modifiedDate) ||
                            _pendingRecordIds
                            .Contains(record.Id)) {
                            
                            // process the file
                            QueueForIndexing(
                                new SearchIndexRecord_MessageQueue {
                                    Record = record,
                                    ModifiedDate = modifiedDate
                                },
                                false);
                        }
                    }
                    catch (Exception exception) {
                        // A failure on one record is logged and kept in the last-error fields, and
                        // the pass goes on with the next record.
                        Log.Error(
                            DecodeString("9ûéôèëÏÂÚ\u009Bµ¡¹»»Å\u009D\u0086\u009Fw`~p>G^RS/;o\"2D\t\u0017Yãïëö÷ÆÎ\u008B\u0098", "-\r\u001C&A¨\t|°&Ý\u0085\u0014") + $"{exception}");
                        
                        _lastError = exception;
                        _lastErrorTime = DateTime.UtcNow;

                    }

                }
                
                Thread.Sleep(ScanIntervalMs);
                
            }
        });

    }
    
    /// <summary>
    /// The flag is set first so that AddRecord and RemoveRecord return early, then the limiter is
    /// stopped, then the list and counts are cleared under the lock; _pendingRecordIds is left as
    /// it is.
    /// </summary>
    public void Stop() {

        _isStopped = true;
        _writeLimiter.Stop();
        lock (_lock) {
            _recordRefCounts.Clear();
            _records.Clear();
        }
    }

    /// <summary>
    /// A duplicate Id only raises its count and keeps the record object stored first; either way
    /// the Id is marked pending so the next scan queues it.
    /// </summary>
    public void AddRecord(SearchIndexRecord record) {

        if (_isStopped) {
            return;
        }

        lock (_lock) {
            if (_recordRefCounts.ContainsKey(
                record.Id)) {

                _recordRefCounts[
                    record.Id
                ]++;
            }
            else {
                _recordRefCounts.Add(
                    record.Id, 1);
                _records.Add(
                    record);
            }

            _pendingRecordIds.Add(
                record.Id);

            Log.Debug(
                DecodeString("", "ÏÂC\u0086\u0008") +
                $"{record.Id}" +
                DecodeString("¶", "¨u¼½\u009F}"));
        }
    }
    
    /// <summary>
    /// An Id with no count is logged as an error and ignored; otherwise the count drops by one and
    /// the record leaves _records when it reaches zero.
    /// </summary>
    public void RemoveRecord(SearchIndexRecord record) {

        if (_isStopped) {
            return;
        }

        lock (_lock) {
            if (!_recordRefCounts.ContainsKey(
                record.Id)) {

                Log.Error(
                    DecodeString("ÝÔÌÝÕâ", "J÷Þ~Ñ\u0095ô\u0016\\Ø\u007F/ÔÕµ ") +
                    $"{record.Id}" +
                    DecodeString(">L_\u0013T.<o48\r\u0005\u0015Yôõïö÷ÆÎ\u0091ÚÊ²í\u0087¯\u008D\u0099³\u009F\u009Bef}uEkBVW+l:)A\n\n\u001F\u0013ã«ñøÌËËÑ\u0092", "bQ,>öã\u0095á]\u0012"));
                return;
            }

            if (_recordRefCounts[
                record.Id] > 1) {

                _recordRefCounts[
                    record.Id
                ]--;
            }
            else {
                _recordRefCounts.Remove(
                    record.Id);
                _records.Remove(record);
            }

            // The pending mark is dropped even when other references keep the record in the list,
            // so the next scan queues it only if the dates call for it.
            if (_pendingRecordIds.Contains(
                    record.Id)) {
                
                _pendingRecordIds.Remove(
                    record.Id);
            }
            
            Log.Debug(
                DecodeString("", "") +
                $"{record.Id}" +
                DecodeString("k", ""));
        }
        
    }

    /// <summary>
    /// Blocks on IsIndexingAsync through Result; if that throws, the item is logged and dropped
    /// until a later pass. The item is enqueued only when the searcher is not indexing that Id and
    /// the limiter does not already hold it, so later passes do not add the same record twice;
    /// isNew only chooses the log message.
    /// </summary>
    private void QueueForIndexing(SearchIndexRecord_MessageQueue item, bool isNew = false) {

        bool isIndexing;
        try {
            isIndexing = _searcher
                .IsIndexingAsync(item.Record
                    .Id)
                .Result;
        }
        catch (Exception exception) {
            Log.Error(
                DecodeString("{^3*</B,\u0008\u0014\u001BõøúõÏ\u0088ØÞÔ¨®òº\u0088\u0082\u008D\u009E\u0095jl2pF\u0007LG]*$q1,F\u000F\u0011\u0012ìî°þðÁÉËß¥æïÜ\u0098\u009C\u0088\u0097\u0089ua`x'", "") + $"{exception}");
            return;
        }

        if (!isIndexing &&
            !_writeLimiter.Contains(item)) {

            _writeLimiter.Enqueue(item);

            var message = isNew ? (
                DecodeString("", "\rìØòí35®\u0099") +
                $"{item.Record.Id}" +
                DecodeString("ÊË¢\u009Csn`dpMEU\u0019))*0$C\u0003\u001F\u000C\u001AáÿýïÛ\u0089ÓßÛ¦§ýôÏ", "")
            ) : (
                DecodeString(")\u0019\u0008êï²éÏÔÝÜÞ¯³ñ·ª\u0092\u0089\u0095\u008Ffn1}qRD@R':p>0E\u000E\u0001\u001Bèæ¯", "éJìN¢,") +
                $"{item.Record.Id}" +
                DecodeString("7\0wKGZ,8<11\u0001M\u001D\u0015æìè·÷ËØÖÝ³¡»¯ý\u0087\u0083\u0097\u009Aj&!8", "")
            );

            Log.Debug(message);

        }
        
    }

    /// <summary>
    /// Clears the pending mark before opening the file, so later scans decide by dates alone. If
    /// TryOpenFileMessage fails, the method logs and returns before the try block, so nothing is
    /// released or marked in progress.
    /// </summary>
    private async void ProcessQueueItem(SearchIndexRecord_MessageQueue item) {

        IFileMessage fileMessage;

        var record = item.Record;
        var modifiedDate =
            item.ModifiedDate;

        lock (_lock) {
            if (_pendingRecordIds.Contains(
                    record.Id)) {
                
                _pendingRecordIds.Remove(
                    record.Id);
            }
        }

        if (!_noteMoveService.TryOpenFileMessage(
            record.BrainId,
            record.Id,
            out fileMessage,
            out _)) {

            Log.Error(
                DecodeString("¹vy}k\0PF\\P&j%*&\u000F\u0003\u0013[öæ°ðûÑ\u008CÑÈ\u00A0¡¡ö¾\u008B\u0085\u0086\u009Cy|/prV\u0011\u0012", "eO\u0099®Å\u008EÙà/") +
                $"{record.Id}");
            return;
        }
        
        try {
            
            _filesInProgress.Add(
                record.Id);

            // The full-index path passes four callbacks that only write trace logs, plus false as
            // the last argument.
            if (modifiedDate == DateTime.MinValue) {
                
                var fileSize =
                    NoteMoveService.
                        GetFileSize(record);

                await _searcher.
                    IndexFileAsync(fileMessage,
                        record.Id, 
                        fileId => { 
                            Log.Trace(
                                DecodeString("", "Q\u0017\u0081ðM|") +
                                $"{record.Id}" +
                                DecodeString("ÝvxrhUMK\u0018", "ëg[OÔ2\u000ER"));
                            },
                        (fileId, 
                            thoughtCount,
                            linkCount,
                            attachmentCount) => { 
                            Log.Trace(
                                DecodeString(",\u0002\u0017\u001Fùááñ½ÆÙÓÐ®ç", "1\u007F\u0091#Í\"") +
                                $"{record.Id}" +
                                DecodeString("", "@\u0002,:D>;p¯6"));
                              },
                        (fileId, 
                            thoughtCount,
                            linkCount,
                            attachmentCount) => {
                            // Items seen so far as a share of the file size, capped at 99; 30
                            // thoughts, 15 links and 5 attachments with a file size of 200 give 50
                            // * 100 / 200 = 25. A file size of zero with any items gives infinity,
                            // which the cap turns into 99.
                            var percent = Math.Min(
                                (thoughtCount
                                    + linkCount
                                    + attachmentCount) *
                                100d / fileSize, 99d);
                            Log.Trace(
                                DecodeString("ÎàñùÛÃßß\u009F¤¿µ²\u008CÉ", "\u0017:Aô") +
                                $"{record.Id}" +
                                DecodeString("àõ", "V}è\u0012É\u000F°ô") +
                                $"{percent.ToString(DecodeString("b\u0019", "Í\u0085§)\u0099lD$"))}" +
                                DecodeString("", "\u0002B/=Í¯µzð"));
                        },
                        (fileId, 
                            error) => {
                            Log.Trace(
                                DecodeString("åÝÞ¤°¦¸ºÄ\u0089\u0080\u0098hf/", "") +
                                $"{record.Id}" +
                                DecodeString("", "øiM©Ò") +
                                $"{error}" +
                                DecodeString("Ô", "jd\u008B\u00A0"));
                        }, false);
                // Returns without calling UpdateIndexedTime; the finally block still releases the
                // file message.
                _processedCount++;
                return;
            }

            // Taken before any changes are collected, so the stored indexed time is the start of
            // this update.
            var indexStartTime = DateTime.UtcNow;
                    
            var attachmentSources = new List<IAttachmentSource>();
            var crossReferences = new List<SearchAttachmentCrossReference>();
            var calendarEvents = new List<CalendarEvent>();
            
            // Thoughts and links changed since the record's modified date become the attachment
            // sources for this update.
            var thoughtIds = fileMessage.GetThoughtIds(modifiedDate);
            var linkIds = fileMessage.GetLinkIds(modifiedDate);

            attachmentSources.AddRange(thoughtIds.Select(id => fileMessage.GetThought(id).Thought));
            attachmentSources.AddRange(linkIds.Select(id => fileMessage.GetLink(id, true).Link));

            // Mode None skips attachments. ThumbnailsOnly keeps thumbnail cross references only,
            // and any other mode keeps all of them. A kept reference is dropped if its source is a
            // thought or link already in this batch, and it is added only when its source type is
            // Attachment or Link.
            if (_mimeObjectIndexMode != MimeObjectIndexMode.None) {
                foreach (var attachmentId in fileMessage.GetAttachmentIds(modifiedDate)) {

                    var crossReference = fileMessage.GetAttachment(attachmentId);
                    if (_mimeObjectIndexMode != MimeObjectIndexMode.ThumbnailsOnly ||
                        crossReference.IsThumbnail) {

                        if (!thoughtIds.Contains(crossReference.SourceId) &&
                            !linkIds.Contains(crossReference.SourceId)) {
                        
                            if (crossReference.SourceType == SearchAttachmentCrossReference
                                    .SourceTypes.Attachment ||
                                crossReference.SourceType == SearchAttachmentCrossReference
                                    .SourceTypes.Link) {
                            
                                crossReferences.Add(crossReference);
                            }
                        }
                    }
                }
            }
            
            if (_indexCalendarEvents) {
                foreach (var eventId in fileMessage.GetCalendarEventIds(modifiedDate)) {
                    var calendarEvent = fileMessage.GetCalendarEvent(eventId).CalendarEvent;

                    // Events without a SourceId are always kept; those whose source is a thought
                    // or link in this batch are skipped.
                    if (calendarEvent.SourceId != null) {

                        if (thoughtIds.Contains(calendarEvent.SourceId.Value)) {
                            continue;
                        }

                        if (linkIds.Contains(calendarEvent.SourceId.Value)) {
                            continue;
                        }
                    }

                    calendarEvents.Add(calendarEvent);
                }
            }
            
            // Materialized once so the logged count and the list passed to UpdateIndexAsync are
            // the same items.
            var removedIds = fileMessage.GetRemovedIds(modifiedDate).ToList();

            Log.Debug(
                DecodeString("Qm}prVF[W'g';8\u0006\u0012Q\u0011\u0011òèóéËÝÉ\u0097Ý\u00AD©°±Á\u0081\u0081Ö\u009Fwmzt\u0001", "8¨AÞ\u0001\u009D6;") +
                $"{record.Id}" +
                DecodeString("\u000CUU3h", "R3\u001C\u008A¨å\u00AD") +
                $"{attachmentSources.Count}" +
                DecodeString("3iN]]UX7gr", "ìux8ï¶") +
                $"{crossReferences.Count}" +
                DecodeString("", "×§c])ët") +
                $"{calendarEvents.Count}" +
                DecodeString("\u0017[3)=.\u0012DO", "\rÕÍ\u0086\u0016O") +
                $"{removedIds.Count}" +
                DecodeString("¡ìêúøÐÎÖ\u0099¥©º¼¨\u008A\u008F\u0082Ö", "vø\r\u0005E±"));

            await _searcher.UpdateIndexAsync(fileMessage, 
                attachmentSources, crossReferences, calendarEvents, removedIds); 
            // Reached only when UpdateIndexAsync did not throw, so a failed update leaves the
            // previous indexed time in place and the dates can bring the record back in a later
            // scan.
            UpdateIndexedTime(fileMessage.FileId,
                fileMessage.Header.BrainId, 
                indexStartTime);

            _processedCount++;

        }
        catch (Exception exception) {
            
            Log.Error(
                DecodeString("", "") + $"{exception}");
            
        }
        finally {
            // Runs on every path after a successful open, including the full-index return and
            // thrown exceptions.
            fileMessage.Release(false);
            _filesInProgress.Remove(record.Id);
        }

    }
    /// <summary>
    /// Passes the values straight to the client logic; ProcessQueueItem calls it with the update's
    /// start time.
    /// </summary>
    public void UpdateIndexedTime(Guid fileId,
        Guid brainId,
        DateTime indexedAt) {
        _clientLogic.SetFileIndexedTime(
            fileId,
            brainId,
            indexedAt);
    }

    /// <summary>
    /// Initialized when the type is first used, calling the static DecodeString for the logger
    /// name.
    /// </summary>
    private static readonly ILogger Log
        = LogManager.GetLogger(
            DecodeString("è«¯\u0093ª¾\u008F\u0083Ú¨fkc{w\u0008dZ_'1\u00199*\0\u000B\u0001\u0013õñÌþøÇÀ×Ë", "]YX\u00ADÖi¯]"));

}
