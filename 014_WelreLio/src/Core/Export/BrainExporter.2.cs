/*
 * Writes every changed record type of a brain to its own data file in the export storage area. It
 * then packs the attachment files and those data files into one zip archive and reports the client
 * file's length and CRC. Export drives a fixed sequence: for each entity type it reads changes
 * since the context's sync point through a fresh connection, writes them with ExportWriter, closes
 * the writer, checks the written count against the database with VerifyExportCount, then logs and
 * reports progress. Attachment handling decides which files enter the archive and records each
 * decision in the manifest's AttachmentFileStates. The manifest is written last so those states
 * are complete before every data file is copied into the zip.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Core.Blobs;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Models;
using WelreLio.Data.DataExchange.Models;
using WelreLio.DataExchange;

namespace WelreLio.Core.Export;

/// <summary>
/// Holds its dependencies and options for its whole life; Export can be called with different
/// contexts, but it shares the logger and options each time.
/// </summary>
public class BrainExporter
{
    /// <summary>
    /// Only stores the injected services; no connection or file is opened until Export runs.
    /// </summary>
    public BrainExporter(ExportOptions options, ICoreBlobStore blobStore, ISyncDataStore syncDataStore, IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory filePathResolverFactory, IDataExchangeLoggerProvider loggerProvider)
    {
        _options = options;
        _connectionManager = connectionManager;
        _filePathResolverFactory = filePathResolverFactory;
        _blobStore = blobStore;
        _syncDataStore = syncDataStore;
        // The logger category name comes from Decode like every other literal text in this class.
        _logger = loggerProvider.CreateLogger(Decode("", ""));
    }

    /// <summary>
    /// Lowercased file extensions, with leading dot, whose zip entries are stored at compression
    /// level 0 in the file-only transfer modes; filled once by the static constructor.
    /// </summary>
    private static readonly string[] UncompressedExtensions;

    /// <summary>
    /// Runs once, before the first use of the class, so the extension list and encoding
    /// registration are in place before any export.
    /// </summary>
    static BrainExporter()
    {
        UncompressedExtensions = new[] {
            Decode("s\r\u0018\u001D", "%A*ÌNÕ"), Decode("\u0002YJ&", "¨¥×\u0006w"), Decode("¿õï\u0092", ""), Decode("", ""),
            Decode("l>1!", ""), Decode("", ""), Decode("è·½«", "/9\u0080ÝÏbM")
        };
        // Registering the code-pages provider makes legacy code-page encodings available through
        // Encoding.GetEncoding for the whole process, not just this class.
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
    }

    private readonly IDataExchangeLogger _logger;
    private readonly ExportOptions _options;
    /// <summary>
    /// Every export stage opens and disposes its own connection from this manager rather than
    /// holding one for the whole export.
    /// </summary>
    private readonly IBrainDataConnectionManager _connectionManager;
    private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
    private readonly ICoreBlobStore _blobStore;
    private readonly ISyncDataStore _syncDataStore;

    /// <summary>
    /// Warns when the number of records written for type T differs from what the database says
    /// matches them; it never throws, so an export with a count mismatch still completes.
    /// </summary>
    private void VerifyExportCount<T>(ExportContext context, List<ExportedRecord> records)
        where T : BrainEntity
    {
        // A NewSyncPointDateTime of DateTime.MinValue marks a full export, so every written record
        // is counted; otherwise only records changed or deleted near or after the new sync point
        // are counted.
        IEnumerable<ExportedRecord> changed = context.SyncPoint.NewSyncPointDateTime == DateTime.MinValue
            ? records
            : records.Where(record =>
            {
                // The tolerance widens the window backwards: with a sync point of 12:00 and a
                // five-minute tolerance, a record modified at 11:56 counts, one modified at 11:54
                // does not unless its DeletedDateTime is 11:55 or later.
                var since = context.SyncPoint.NewSyncPointDateTime - SyncSettings.ClockSkewTolerance;
                return record.ModificationDateTime >= since || record.DeletedDateTime >= since;
            });

        using var connection = _connectionManager.OpenConnection(context.ConnectionKey);
        // The filtered sequence is lazy and is enumerated twice, once here and once inside
        // CountMatching; because records is a list, both passes see the same items.
        var expected = changed.Count();
        var actual = connection.CountMatching<T>(context, changed);
        // Counts are formatted with thousands separators, so 12345 is shown as 12,345.
        if (actual != expected) _logger.Log(LogSeverity.Warn, context, Decode("SeTNQM%#n!3C\u001F\u0001\u001C\u001Eòè´ÈÛÇÓäÛ«¸\u009A¾Á\u0087\u0089Ö", "¥\u00ADÚç·Û\u0005") + $"{expected:#,0}" + Decode("", "") + $"{actual:#,0}" + Decode("ä", ""), 79);
    }

    /// <summary>
    /// Streams the changed thoughts and drops any whose Name is null, logging a warning with its Id
    /// for each one dropped.
    /// </summary>
    private IEnumerable<Thought> GetNamedThoughts(ExportContext context)
    {
        // Because this is an iterator, the connection opens only when enumeration starts and stays
        // open until the enumeration finishes or the enumerator is disposed, which here is inside
        // WriteRecords.
        using var connection = _connectionManager.OpenConnection(context.ConnectionKey);
        foreach (var thought in connection.GetChanges<Thought>(context.SyncPoint))
        {
            // Skipped thoughts never reach the writer, so they are absent from the thoughts file
            // and from the list that VerifyExportCount checks.
            if (thought.Name == null)
            {
                _logger.Log(LogSeverity.Warn, context, Decode("", "ý\u0081]·\u0008\u00A0`ÚÇÜ") + $"{thought.Id}", 92);
                continue;
            }

            yield return thought;
        }
    }

    /// <summary>
    /// Same export with an empty sync-record list, so the sync records file is still written, with
    /// no records, and still added to the archive.
    /// </summary>
    public ExportResult Export(ExportContext context, bool includeLightAttachments, Action<string, double> progress)
    {
        return Export(context, new List<SyncRecord>(), includeLightAttachments, progress);
    }

    /// <summary>
    /// Runs the whole export in a fixed order: thoughts, links, tags, attachments, notes, user
    /// access, user links, calendar events, reminders, settings, bookmarks, sync records, then the
    /// archive. Progress values climb through 10, 20, 25, 34, 36–40 and 41, and then from 40 to 70
    /// while files are archived. The returned result carries the missing-hash and long-path flags
    /// plus the client file's length and CRC.
    /// </summary>
    public ExportResult Export(ExportContext context, List<SyncRecord> syncRecords, bool includeLightAttachments, Action<string, double> progress)
    {
        var result = new ExportResult();
        List<ExportedRecord> exported;
        // The manifest is filled during the attachment stage and the archive loop, and is only
        // written to disk after the loop ends.
        var manifest = new ExportManifest { BrainId = context.BrainId, ExchangeFormatVersion = 5 };
        List<Attachment> archived;

        // The writer is disposed before VerifyExportCount runs and long before AddDataFile reads
        // the file back into the zip, so the data is complete when it is read.
        using (var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.ThoughtsFile))
        {
            exported = ExportWriter.WriteRecords(GetNamedThoughts(context), writer, count =>
            {
                // The progress callback fires only when the running count is a multiple of ten,
                // which limits how often the caller is notified on large exports.
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("", "ào¢\u0083\u0093!h0"), new[] { count.ToString(Decode("tq", "\u0011Ù\u0014;?Ýi~¸P")) }), 10);
            });
        }

        // exported is reused by every stage, so each verification must run right after its own
        // stage and before the next stage replaces the list.
        VerifyExportCount<Thought>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("", "") + $"{exported.Count:#,0}" + Decode("", "×Ù®Ö[É06JÛ"), 130);
        progress(TemplateFormatter.Format(Decode("RfUCANo\r7&2\u0016\u001F\u0017\u001DÔïáàûËÞÂ", "m©\u0088wÃ"), new[] { exported.Count.ToString(Decode("o\u0018", "æ\u001B[Ã<\u00114p¯")) }), 10);

        // Each stage opens a new connection and closes it at the end of its block, together with
        // that stage's writer.
        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var links = connection.GetChanges<Link>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.LinksFile);
            exported = ExportWriter.WriteRecords(links, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("", ""), new[] { count.ToString(Decode("*[", "¼ÅW\u008A&W?^Pä|CÏ")) }), 20);
            });
        }

        VerifyExportCount<Link>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("]gVBFO'-p", "ÉÊ¾ÄVåú\u0093PÊ") + $"{exported.Count:#,0}" + Decode("", "S\u0080Ü©H81\u008D"), 148);
        progress(TemplateFormatter.Format(Decode("ÿ¹¸\u00A0¤©Ê®\u008A\u0089nz{syhB\\R3", ""), new[] { exported.Count.ToString(Decode("\"C", "")) }), 20);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var tags = connection.GetChanges<Tag>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.TagsFile);
            exported = ExportWriter.WriteRecords(tags, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("ôÀÏ©¿\u00A0õ§\u0091\u0080\u0098\u008CrhpHG]D^P\"?", "\u0081PÒ\rBçEOÊ©«"), new[] { count.ToString(Decode("\u0089þ", "6æ©\u0001ê")) }), 25);
            });
        }

        VerifyExportCount<Tag>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("èÌË\u00AD»¤²ºÅ", "Íê1ÃÎl\r") + $"{exported.Count:#,0}" + Decode("", "ô-\u0094z\u0099\u001B"), 166);
        progress(TemplateFormatter.Format(Decode("]gVBFOl\u000C('1\u0017\u0018\u0016\u001EÒíûâôÊÌÁ", ""), new[] { exported.Count.ToString(Decode("b\u0003", "")) }), 25);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            // Materialized because the list is searched, extended, sorted and filtered several
            // times below.
            var attachments = connection.GetChanges<Attachment>(context.SyncPoint).ToList();

            // In the two file-only modes, attachments named in SyncedAttachmentIds are exported
            // even when they did not change. Ids already among the changes are only logged; the
            // rest are collected for a lookup by id.
            if (_options.TransferMode is TransferMode.FileOnly or TransferMode.FileStorageOnly && context.SyncedAttachmentIds != null)
            {
                var missingIds = new List<Guid>();
                foreach (var syncedId in context.SyncedAttachmentIds)
                    if (attachments.Any(attachment => attachment.Id == syncedId))
                        _logger.Log(LogSeverity.Info, context, Decode("", "½äðb\u0004\u0001°5M¨") + $"{syncedId}" + Decode("", ""), 185);
                    else
                        missingIds.Add(syncedId);

                // A HashSet keeps the lookup free of repeated ids; the fetched attachments are
                // appended to the changed ones.
                var synced = connection.GetByIds<Attachment>(new HashSet<Guid>(missingIds));
                attachments.AddRange(synced);
            }

            // Sorting by Id gives a stable order for the attachments file and the archive,
            // whichever way an attachment entered the list.
            attachments = attachments.OrderBy(attachment => attachment.Id).ToList();

            // Attachments with a missing hash are still exported; they only set HasMissingHashes
            // and produce one warning each with their Id and Location.
            var unhashed = attachments.Where(attachment => attachment.HasMissingHash()).ToList();
            if (unhashed.Count > 0)
            {
                result.HasMissingHashes = true;
                foreach (var attachment in unhashed)
                    _logger.Log(LogSeverity.Warn, context, Decode("õÓ\u00AD\u00ADï°²\u0096Ë³\u008Duil~pAEF\u0019", "") + $"{attachment.Id}" +
                        Decode("\u001C++\"x6\n\u0001\u0011\u001Cãå°ôöÄÞÒÙµ\u00AD½¥ý\u008D\u0085Ò\u0090u{/x|IN\u0008\u0019", "") + attachment.Location, 208);
            }

            // Only stored files count. A Location longer than 150 characters sets HasLongPaths,
            // and all such attachments go into a single warning built from their SourceId and
            // Location; they are still exported.
            var longPaths = attachments.Where(attachment => attachment.IsStoredFile && attachment.Location.Length > 150).ToList();
            if (longPaths.Count > 0)
            {
                result.HasLongPaths = true;
                var details = new StringBuilder();
                foreach (var attachment in longPaths)
                    details.Append(Decode("x]L2$+\u001C8YJ", "o'4`MS¦") + attachment.SourceId.ToString() + Decode("6=\t\u000B\u0012i!3&o|", "") + attachment.Location + Decode("\u0087", "=»NF³"));
                var detailText = details.ToString();
                _logger.Log(LogSeverity.Warn, context, Decode("", "V¶kÄÏ") + $"{longPaths.Count}" +
                    Decode("c#?,:\u0014\u0003\u0015\u0017¢èäãÿÆÄÞß¯¼¼öª\u008D\u009F\u009AÙmgaq=TJFQ3}D", "") + detailText, 221);
            }

            // The attachments file holds every attachment in the list, including the synced ones
            // appended above, whatever archiving decides afterwards.
            using (var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.AttachmentsFile))
            {
                exported = ExportWriter.WriteRecords(attachments, writer, count =>
                {
                    if (count % 10 == 0)
                        progress(TemplateFormatter.Format(Decode("", ""), new[] { count.ToString(Decode("%B", "£Û\u009EMÛ×iÉ")) }), 34);
                });
            }

            // When includeLightAttachments is true, only attachments with IsLight enter the
            // archive. Every other attachment is marked ExcludedLight in the manifest, which is
            // the only state it gets because the archive loop never sees it.
            if (includeLightAttachments)
            {
                archived = new List<Attachment>();
                foreach (var attachment in attachments)
                    if (attachment.IsLight)
                        archived.Add(attachment);
                    else
                        manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedLight;
            }
            else
            {
                // Otherwise the archive takes the attachments with IsFile, and the rest get no
                // manifest state at all.
                archived = attachments.Where(attachment => attachment.IsFile).ToList();
            }
        }

        VerifyExportCount<Attachment>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("", "") + $"{exported.Count:#,0}" + Decode("", "ÍT\u0011oEm"), 254);
        progress(TemplateFormatter.Format(Decode("aSBV23`\u0010$\u0013\u0005\u0003\u000C\u001AâÌàïÃÊØÚÛ«¸\u00A0", "kâ'®X;e\u0099:\u009Cm"), new[] { exported.Count.ToString(Decode(")^", "+\u008B.\u0082<")) }), 34);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var notes = connection.GetChanges<Note>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.NotesFile);
            exported = ExportWriter.WriteRecords(notes, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("", ""), new[] { count.ToString(Decode("U\u0012", "")) }), 36);
            });
        }

        VerifyExportCount<Note>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("»~}{iVLT\u0017", "³Õj\u000B8»Gn_¢ók") + $"{exported.Count:#,0}" + Decode("£ÇþüöÀÄ×Ú¶\u00A0¿¹\u0092\u008A\u008B\u0080", ";þ&#\u0015\u0004"), 272);
        progress(TemplateFormatter.Format(Decode("", ""), new[] { exported.Count.ToString(Decode("#D", "õÌù°\u001CÀ")) }), 36);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            // Access entries with an empty UserId are left out before writing, so they are neither
            // exported nor counted by VerifyExportCount.
            var userAccess = connection.GetChanges<UserAccess>(context.SyncPoint).Where(access => access.UserId != Guid.Empty);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.UserAccessFile);
            exported = ExportWriter.WriteRecords(userAccess, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("\u00062!7-\u0012C1\u0003òæâãûÁîÁÛ¨¦\u009A¥¸\u0096\u0098", ""), new[] { count.ToString(Decode("Î·", "á7&ApÎ")) }), 37);
            });
        }

        VerifyExportCount<UserAccess>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode(";ýüüèÕÍË\u0096", "8\u001C¼m,") + $"{exported.Count:#,0}" + Decode("", "§2ºªT"), 292);
        progress(TemplateFormatter.Format(Decode("þº¹¿¥ªË©\u008B\u008Am{drzg^RS/\u001D<3/\u0017", " Wè[J"), new[] { exported.Count.ToString(Decode("\u000Ew", "ú\u0016x¶ñNöd5ßöê")) }), 37);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var userLinks = connection.GetChanges<UserLink>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.UserLinksFile);
            exported = ExportWriter.WriteRecords(userLinks, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("áÓÂÖ²³à\u0090¤\u0093\u0085\u0083\u008Cec]lr@z^QQ2>", "+Â¦\u0010!\u0090Ø"), new[] { count.ToString(Decode("T\u0011", "")) }), 38);
            });
        }

        VerifyExportCount<UserLink>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("\\XWAGH&.q", "¯\"o×<§¯¡ h") + $"{exported.Count:#,0}" + Decode("", "cÖ]\u0091QÑ"), 310);
        progress(TemplateFormatter.Format(Decode("", "\u0086\t6\u0008"), new[] { exported.Count.ToString(Decode("3´", "")) }), 38);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var calendarEvents = connection.GetChanges<CalendarEvent>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.CalendarEventsFile);
            exported = ExportWriter.WriteRecords(calendarEvents, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("ÉëêÎÚÛ\u0098ø¼»½«\u0094\u0082\u008A¡\u0093iiamOIKF", "\u0013§Ýó#S\u001E"), new[] { count.ToString(Decode("\u001Ak", "")) }), 39);
            });
        }

        VerifyExportCount<CalendarEvent>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("", "w\u0015lãbWt\u007FY") + $"{exported.Count:#,0}" + Decode("0CqHN@N.&*%", "ÀÙY\u001Cäv\u0013E"), 328);
        progress(TemplateFormatter.Format(Decode("ðÄ³¥£¬ñ£\u0095\u0084\u0094q~t|KI@VH6&>2-", "\u0084p0\u0090ö"), new[] { exported.Count.ToString(Decode("\u0085â", "»LàâÐ,\u0013Û4")) }), 39);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var reminders = connection.GetChanges<Reminder>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.RemindersFile);
            exported = ExportWriter.WriteRecords(reminders, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("ÓåÔÄÀÍî\u0082¶¥³\u0091\u009E\u0094\u009CCfbprGKC}I## (", "þïÌÚA¸±\n"), new[] { count.ToString(Decode("î\u0097", "ÀÃÏLlí;\u0097")) }), 40);
            });
        }

        VerifyExportCount<Reminder>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("ÊîíËÙÆÜ¤ç", "") + $"{exported.Count:#,0}" + Decode("-WzNL^S_7\t%?\u000F\u001C\u001C", ""), 346);
        progress(TemplateFormatter.Format(Decode("LhgqWX\u001D\u007F98 $)\u0001\u000F1\u0018ìâàñýÑïÇÝÑ²¾", ""), new[] { exported.Count.ToString(Decode(".W", "'iÆ\tÍP½EÑ»:=")) }), 40);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var settings = connection.GetChanges<Setting>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.SettingsFile);
            exported = ExportWriter.WriteRecords(settings, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("ÁóâöÒÓ\u0080ðÄ³¥£¬º\u0082«\u009D\u009EonU}yOC]O+&>$", "í`\u009F\u0096§«Ií±"), new[] { count.ToString(Decode("\u0088ý", "ý3\r\u0088%\u0006PO¡X")) }), 40);
            });
        }

        VerifyExportCount<Setting>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("ÃõäôÐÝÕÓ\u009E", "¨¬oÁó2ÂB,o\u0098I") + $"{exported.Count:#,0}" + Decode("", "¼^\"e|¦ý$"), 364);
        progress(TemplateFormatter.Format(Decode(";ýüüèÕ\u0086êÎÍ«¹¦¼\u0084¡\u0087\u0090\u0090`Ow\u007FIIGAU,$", ""), new[] { exported.Count.ToString(Decode("¦ß", "\u00A0¡\u0083#\u0016þÎHV)9Y\nw.")) }), 40);

        using (var connection = _connectionManager.OpenConnection(context.ConnectionKey))
        {
            var bookmarks = connection.GetChanges<Bookmark>(context.SyncPoint);
            using var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.BookmarksFile);
            exported = ExportWriter.WriteRecords(bookmarks, writer, count =>
            {
                if (count % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("+\r\u000Cìøå¶ÚÞÝÛÉ¶¬´\u0091·\u0080\u0080\u0097³lzdvpFI@", ""), new[] { count.ToString(Decode("J;", "")) }), 40);
            });
        }

        VerifyExportCount<Bookmark>(context, exported);
        _logger.Log(LogSeverity.Info, context, Decode("8üûýëÔÂÊ\u0095", "D\\àû\tk9Ex\u001Bg") + $"{exported.Count:#,0}" + Decode("", "+±Ä¯@ë\u008Câð×L"), 382);
        progress(TemplateFormatter.Format(Decode("[]\\\\H5f\n.-\u000B\u0019\u0006\u001CäÁçððÇãßËË§£·¾\u0091", "\\2´ÚÎÎ/Xé"), new[] { exported.Count.ToString(Decode("¾Ç", "å\u009D¾®¨\u0018ó")) }), 40);

        // Sync records come from the caller, so they are written without a progress callback and
        // without a count check.
        using (var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.SyncRecordsFile))
        {
            ExportWriter.WriteRecords(syncRecords, writer);
        }

        _logger.Log(LogSeverity.Info, context, Decode("ÉëêÎÚÛÓÙä", "") + $"{syncRecords.Count}" + Decode("", "þ¨\u0089y·~4\u009BÞf"), 391);
        progress(TemplateFormatter.Format(Decode("Gq`xlQ\u0002vB1'=\"8\0)\0\u0018ééÏöÿÆÙÂ", "~!lõKa)C\u0001"), 0, false), 41);

        // All archive entries are written through this stream; AttachmentFileStates and the
        // manifest file must be complete before the block ends.
        using (var zip = _syncDataStore.CreateZipStream(context.ExportId, StorageArea.Export))
        {
            // Tracks entry names already added so that two attachments mapping to the same path
            // cannot write two entries with one name.
            var entryNames = new HashSet<string>();
            // Counts attachments whose blob existed; attachments skipped as missing leave the loop
            // before the increment.
            var processed = 0;

            foreach (var attachment in archived)
            {
                using (var blob = _blobStore.OpenAttachment(context.ConnectionKey, attachment))
                {
                    // A missing blob is recorded as ExcludedMissing with an error log, and no
                    // entry is written for it.
                    if (!blob.Exists)
                    {
                        manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
                        _logger.Log(LogSeverity.Error, context, Decode("âÞÅÝÒ¶¹½µ\u0085É\u0084\u0098Þgip;c]DV]-!64\u0015H\r\u001A\u0012æ«æö\u0080ÆÜÖÔª¼´ôÿ\u0084\u0098\u0080Ûwbt8}JBV\u001B&&5$~\u000B\u0003\u0007Zäðæåé\u008A\u008Bûýúç", "") +
                            $"{attachment.Id}" + Decode("¨«ÞöÃÆÚÜÓ\u00ADðñ", "") + attachment.Location, 408);
                        continue;
                    }

                    string entryName;
                    // The entry path always starts with the SourceId, so files from different
                    // sources never share a folder; the attachment type picks the folders between
                    // it and the Location.
                    if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalDirectory)
                    {
                        entryName = $"{attachment.SourceId}" + Decode("\u0015", "") + ExportArchive.FilesFolder + Decode("\u008B", ".ÆÌâ") + attachment.Location;
                    }
                    else if (attachment.Type == AttachmentType.ExternalFile)
                    {
                        entryName = $"{attachment.SourceId}" + Decode("É", "\u008FLÖ4³tM¦Á") + ExportArchive.ExternalFolder
                                    + Decode("U", "§¬-ø\u0093ôÞs]k\u000BÅ\u001E") + ExportArchive.ExternalFilesFolder
                                    + Decode("\u0082", "") + attachment.Location;
                    }
                    else if (attachment.Type == AttachmentType.ExternalDirectory)
                    {
                        entryName = $"{attachment.SourceId}" + Decode("K", "êØNR.Ù")
                                    + ExportArchive.ExternalFolder
                                    + Decode("u", "¢#\r\u0087¦¢©8ó]") + attachment.Location;
                    }
                    else if (attachment.Type == AttachmentType.WebLink)
                    {
                        // A web link's entry name has no Location part, so it depends only on
                        // SourceId; a second web link from the same source hits the duplicate
                        // branch below.
                        entryName = $"{attachment.SourceId}" + Decode("\u001D", "")
                                    + ExportArchive.ExternalFolder
                                    + Decode("Î", "") + ExportArchive.LinksFolder;
                    }
                    else
                    {
                        // Types not matched above use SourceId and Location directly, with no
                        // folder in between.
                        entryName = $"{attachment.SourceId}" + Decode("M", "?½´°Ü") + attachment.Location;
                    }

                    // On a duplicate name the blob is not written again, only a warning with the
                    // attachment Id is logged.
                    if (entryNames.Contains(entryName))
                        _logger.Log(LogSeverity.Warn, context, Decode("ôÜÌã¯¿¬\u00AD\u009FÍ\u0095\u0097qop|f\u0006HLR1=#m~", "¯¤uä\u008F\u0092") + entryName +
                            Decode("\u009D\u009A\u0085½¿º´\u0087\u008A\u0086\u009C!i{b|GC_\\.3n'9\0\u0005\u0003\u001C_àâæ»ÃÝÄÖÝ\u00AD¡¶´\u0095È", "") + $"{attachment.Id}" + Decode("¾", "ÚÃ\nØñµ"), 437);
                    else
                    {
                        entryNames.Add(entryName);

                        // Level 6 is the default compression; 0 stores the data uncompressed.
                        var compressionLevel = 6;
                        if (_options.TransferMode is TransferMode.FileOnly or TransferMode.FileStorageOnly)
                        {
                            // Path.GetExtension keeps the leading dot and returns an empty string
                            // when there is none, so such a name never matches the list unless the
                            // list has an empty string.
                            var extension = Path.GetExtension(entryName).ToLower();
                            if (UncompressedExtensions.Contains(extension)) compressionLevel = 0;
                        }

                        ExportArchive.AddZipEntry(zip, entryName, blob.Stream, compressionLevel);
                    }

                    // Set for every existing blob, both for a new entry and for a duplicate
                    // skipped above.
                    manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
                }

                processed++;
                // Progress spreads the archive phase over 40 to 70: with 50 archived attachments
                // and 25 processed, it reports 40 + 25 / 50 × 30 = 55.
                if (processed % 10 == 0)
                    progress(TemplateFormatter.Format(Decode("", ""), new[] { processed.ToString(Decode("\u0096ï", "¨ä«\u009Fb(j*úrøâ")), archived.Count.ToString(Decode("*[", "")) }), 40 + (double)processed / archived.Count * 30);
            }

            _logger.Log(LogSeverity.Info, context, Decode("JnmKYF\\$g", "") + $"{processed}" + Decode("·ßÑØÒÙ©¥ª¸©Ä\u00AD\u009B\u0095d{", ""), 466);

            // Written only now because the archive loop has just filled in the Included and
            // ExcludedMissing states.
            using (var writer = _syncDataStore.CreateWriter(context.ExportId, StorageArea.Export, ExportFiles.ManifestFile))
            {
                ExportWriter.WriteRecords(new[] { manifest }, writer);
            }

            // The manifest is added first, followed by each data file in this order; all of them
            // were closed by their writers above.
            foreach (var fileName in new[] {
                         ExportFiles.ManifestFile,
                         ExportFiles.ThoughtsFile,
                         ExportFiles.LinksFile,
                         ExportFiles.TagsFile,
                         ExportFiles.AttachmentsFile,
                         ExportFiles.NotesFile,
                         ExportFiles.UserAccessFile,
                         ExportFiles.UserLinksFile,
                         ExportFiles.CalendarEventsFile,
                         ExportFiles.RemindersFile,
                         ExportFiles.SyncRecordsFile,
                         ExportFiles.SettingsFile,
                         ExportFiles.BookmarksFile })
            {
                AddDataFile(zip, context.ExportId, fileName);
            }

            _logger.Log(LogSeverity.Info, context, Decode("", ""), 494);
        }

        // The length and CRC are taken only after the zip using-block has ended, from the client
        // file in the Client storage area.
        result.ClientFileLength = _syncDataStore.GetFileLength(context.ExportId, StorageArea.Client, ExportArchive.ClientFileName);
        using (var clientStream = _syncDataStore.OpenRead(context.ExportId, StorageArea.Client,
                   ExportArchive.ClientFileName, FileAccess.Read, 0, 0))
        {
            // The CRC32 is computed over the stream opened just above for reading, and the stream
            // is disposed right after.
            result.ClientFileCrc =
                WelreLio.Sys.HashHelpers.HashCRC32(clientStream);
        }

        return result;
    }

    /// <summary>
    /// Copies one finished data file from the export area into the zip under its own file name, at
    /// compression level 6.
    /// </summary>
    private void AddDataFile(ZipOutputStream zip, Guid exportId, string fileName)
    {
        using var stream = _syncDataStore.OpenRead(exportId, StorageArea.Export, fileName,
            FileAccess.Read, 0, 0);
        ExportArchive.AddZipEntry(zip, fileName, stream, 6);
    }

    /// <summary>
    /// Maps each character by XOR with a value built from the key. Because XOR undoes itself,
    /// running the output through again with the same key gives back the input.
    /// </summary>
    private static string Decode(string value, string key)
    {
        // Sums the first four key characters into one value. The sum can exceed a char's range and
        // then wraps, so only its low 16 bits remain.
        var prefix = (char)(key[0] + key[1] + key[2] + key[3]);
        var x = value.ToCharArray();
        for (int i = 0; i < x.Length; i++)
        {
            // The mask changes with position: with a prefix value p, index 0 uses p % 255 and
            // index 3 uses (p + 21) % 255, so a repeated character maps to a different output at
            // each position.
            x[i] = (char)(x[i] ^ ((prefix + i * 7) % 255));
        }
        return new(x);
    }
}
