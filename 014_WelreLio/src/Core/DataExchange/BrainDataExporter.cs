/*
 * Builds a zip export of one data source's entities for a sync job and returns an ExportResult
 * describing it. Export writes each database entity type in a fixed order to its own file in a
 * job-specific working directory. Thoughts come through the lazy GetThoughts, and every other type
 * through a connection opened just for that step. After each type, VerifyCount checks the written
 * records against the database, and the step is logged and reported to the progress callback.
 * Attachments are then gathered, sorted and screened, and the chosen blobs are zipped with a
 * manifest of their file states, followed by the data files. Decode turns each pair of string
 * literals into the text used for logging, progress and entry names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Ionic.Zip;
using Ionic.Zlib;
using WelreLio.Core.Common;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Model;

namespace WelreLio.Core.DataExchange
{
    /// <summary>
    /// Holds no per-export state in fields, so each Export call builds its own manifest, result and
    /// file lists; what the injected collaborators keep between calls is up to them.
    /// </summary>
    public class BrainDataExporter
    {
        /// <summary>
        /// Created once in the constructor from the logger provider and used for every warning,
        /// info and error line written during an export.
        /// </summary>
        private readonly IDataExchangeLogger _logger;
        /// <summary>
        /// Only its Mode is read; server mode enables additional attachment ids and uncompressed
        /// storage of listed extensions.
        /// </summary>
        private readonly AppEnvironment _environment;
        /// <summary>
        /// Supplies the per-job working directory and the zip file path, both keyed by job.JobId.
        /// </summary>
        private readonly WelreLio.Core.Files.DataExchangePathResolver _pathResolver;
        /// <summary>
        /// Opened once per entity type and once more inside each VerifyCount call, always for
        /// job.DataSourceId, and disposed at the end of each using block.
        /// </summary>
        private readonly WelreLio.Core.Data.IBrainDataConnectionManager _connectionManager;
        /// <summary>
        /// Pointed at the working directory just before zipping starts.
        /// </summary>
        private readonly WelreLio.Core.Files.IBrainFilePathResolverFactory _filePathResolverFactory;
        /// <summary>
        /// Opens each attachment's content by data source id and attachment; the returned handle is
        /// disposed after each entry.
        /// </summary>
        private readonly WelreLio.Core.Data.ICoreBlobStore _blobStore;

        /// <summary>
        /// Stores the collaborators as given and asks the provider for a logger whose name comes
        /// from Decode.
        /// </summary>
        public BrainDataExporter(
            AppEnvironment environment,
            WelreLio.Core.Files.DataExchangePathResolver pathResolver,
            WelreLio.Core.Data.IBrainDataConnectionManager connectionManager,
            WelreLio.Core.Files.IBrainFilePathResolverFactory filePathResolverFactory,
            WelreLio.Core.Data.ICoreBlobStore blobStore,
            IDataExchangeLoggerProvider loggerProvider)
        {
            _environment = environment;
            _pathResolver = pathResolver;
            _connectionManager = connectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _blobStore = blobStore;
            _logger = loggerProvider.CreateLogger(Decode("é¬®\u0090«\u0081\u008E\u0080Û¿kyw7dFZTy;)991\u0001\u0008Z1ñæþÒæÕÃÁÎ¤º", "\u0089´Û£äk3P"));
        }

        /// <summary>
        /// Compares the records just written for entity type T with what the database reports for
        /// the same records, and logs a warning with both counts on mismatch. It never throws on a
        /// mismatch, so the export goes on.
        /// </summary>
        private void VerifyCount<T>(DataExchangeJob job, List<SyncRecord> records)
            where T : WelreLio.Core.Model.SyncEntity
        {
            // A NewSyncPointDateTime of DateTime.MinValue means every record is checked. Otherwise
            // only records modified or deleted no earlier than the new sync point minus
            // SyncSettings.SyncPointMargin are kept. For example, with a sync point of 12:00 and a
            // 5 minute margin, a record changed at 11:57 is kept and one changed at 11:50 is not.
            var changedRecords = (job.SyncPoint.NewSyncPointDateTime == DateTime.MinValue)
                ? records
                : records.Where(record =>
                    record.ModificationDateTime >= job.SyncPoint.NewSyncPointDateTime.Add(-SyncSettings.SyncPointMargin) ||
                    record.DeletionDateTime >= job.SyncPoint.NewSyncPointDateTime.Add(-SyncSettings.SyncPointMargin));
            // Opens a connection separate from the one used for writing, so the caller's
            // connection may already be closed.
            using (var connection = _connectionManager.OpenConnection(job.DataSourceId))
            {
                // changedRecords is a lazy Where query, so Count enumerates it here and
                // CountEntities may enumerate it again.
                var expectedCount = changedRecords.Count();
                var actualCount = connection.CountEntities<T>(job, changedRecords);
                // The "#,0" format prints counts with group separators and no decimals, for
                // example 12345 as 12,345 in cultures that group with commas.
                if (actualCount != expectedCount)
                {
                    _logger.Log(DataExchangeLogLevel.Warn,
                        job,
                        Decode("rF5)0.\u0004\u000CO\u0002\u0012¤þâýÁÓË\u0095ïº¤²\u008Bº\u0088\u0099½\u009F#ew8", "â\u008E|IúðD\u0086×:") +
                        $"{expectedCount:#,0}" +
                        Decode("", "") +
                        $"{actualCount:#,0}" +
                        Decode("\u009B", "Pq\u009EUS{"),
                        73);
                }
            }
        }

        /// <summary>
        /// Iterator that streams thoughts for the sync point, skipping any whose Name is null after
        /// logging its Id. Because the connection is opened inside the iterator, it stays open only
        /// while the caller enumerates, and it is disposed when enumeration ends or the enumerator
        /// is disposed.
        /// </summary>
        private IEnumerable<Thought> GetThoughts(DataExchangeJob job)
        {
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                foreach (var thought in connection.GetEntities<Thought>(
                    job.SyncPoint))
                {
                    // A skipped thought is not written, so it produces no SyncRecord and is not
                    // part of the VerifyCount comparison.
                    if (thought.Name == null)
                    {
                        _logger.Log(DataExchangeLogLevel.Warn, job,
                            Decode("5\u0006\u001D\u000Bòàþð¾ñÄÜÏ¦\u00A0»öª\u008D\u009F\u009AÙO]CZ=JJ_\\zg", "\u009AÔøýsÚ\u008C") + (thought.Id), 86);
                        continue;
                    }
                    yield return thought;
                }
            }
        }

        /// <summary>
        /// Convenience overload that exports with an empty permission list, so the permissions file
        /// is still written and zipped, with no items.
        /// </summary>
        public ExportResult Export(
            DataExchangeJob job,
            bool lightExport,
            Action<string, double> progress) =>
            Export(job,
                new List<Permission>(),
                lightExport,
                progress);

        /// <summary>
        /// Runs the whole export in a fixed order. Entity types are written from thoughts through
        /// settings, then permissions, then the zip is built from the chosen attachment blobs, the
        /// manifest and the data files. Finally the zip's sizes are measured. Progress advances
        /// from 10 to 41 during the file writes and from 40 to 70 while attachments are zipped.
        /// </summary>
        public ExportResult Export(
            DataExchangeJob job, List<Permission> permissions,
            bool lightExport,
            Action<string, double> progress)
        {
            var result = new ExportResult();
            // The working directory is keyed by job id, and Directory.CreateDirectory does nothing
            // if it already exists, so a repeated job reuses and overwrites the same files.
            var workingDirectory = _pathResolver.GetWorkingDirectory(job.JobId);
            Directory.CreateDirectory(workingDirectory);
            List<SyncRecord> records;
            List<Attachment> attachmentsToZip;
            // The manifest is filled in during the attachment and zip steps and only serialized
            // after the zip loop, so it must not be written earlier.
            var manifest = new ExchangeManifest
            {
                BrainId = job.BrainId,
                ExchangeFormatVersion = 5
            };
            // GetThoughts is lazy, so reading thoughts from the database and writing them to the
            // file happen together inside this call. The returned records are what VerifyCount
            // checks.
            records = ExchangeFileWriter.Write(
                GetThoughts(job),
                Path.Combine(workingDirectory, ExchangeFileNames.Thoughts),
                (count) =>
                {
                    // Reports progress only for every tenth item (10, 20, …) so large types do not
                    // flood the callback.
                    if (count % 10 == 0)
                        progress(Localizer.GetText(Decode("", ""),
                            count.ToString(Decode("²4", "M?«ÄîP]L\u009D\u0082\u008DþªÌ9"))), 10);
                });
            // Runs after the thought connection has been released, because VerifyCount opens its
            // own.
            VerifyCount<Thought>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("", "UÓfÖÏ¼:/;8") + $"{records.Count:#,0}" + Decode("", "o.Ëé´"), 126);

            progress(Localizer.GetText(Decode("\u0081³¢¶\u0092\u0093À°\u0084td`mECz]S6-9,,", "\u008CxÔê"),
                records.Count.ToString(Decode("ë\u009C", ""))), 10);
            // records is reused for each type, so every VerifyCount and count log refers only to
            // the type written just before it.
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<Link>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.Links),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(Localizer.GetText(Decode("", ""),
                                count.ToString(Decode("\u00A0Å", "ÙÉ\u009C®Å°¹6\u009B"))), 20);
                    });
            }
            VerifyCount<Link>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("", "") + $"{records.Count:#,0}" + Decode("ZÍááýî", "é\u00959Áãd"), 145);

            progress(Localizer.GetText(Decode("", "!üÒx\u0080ì«¼YÂú"),
                records.Count.ToString(Decode(".W", "\"\u0094×Ñüi\u009Ciª-áJ5î;"))), 20);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<Tag>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.Tags),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(Localizer.GetText(Decode("", "Á ÆB£µþ\u001B"),
                                count.ToString(Decode("d\u0001", "tÕÁ\u001EH»®"))), 25);
                    });
            }
            VerifyCount<Tag>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("oIHP491?B", "®s\u009Blð³") + $"{records.Count:#,0}" + Decode("", ""), 164);

            progress(Localizer.GetText(Decode("", "\u000B\u000C[ý\u001CxB?!Â\u0083Ö'"),
                records.Count.ToString(Decode("st", ""))), 25);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                // Materialized as a list so that additional attachments can be appended and the
                // whole set can be sorted and filtered several times.
                var attachments = connection.GetEntities<Attachment>(job.SyncPoint).ToList();
                // Additional attachment ids are honored only in server mode and only when the job
                // supplies a list.
                if (_environment.Mode == AppMode.Server &&
                    job.AdditionalAttachmentIds != null)
                {
                    // Ids already present in the sync-point set are just logged. Only the rest are
                    // collected for a separate fetch, so an attachment is never fetched twice for
                    // that reason.
                    var missingAttachmentIds = new List<Guid>();
                    foreach (var attachmentId in job.AdditionalAttachmentIds)
                        if (attachments.Any(attachment =>
                            attachment.Id == attachmentId))
                            _logger.Log(DataExchangeLogLevel.Info,
                                job,
                                Decode("+\u000E\u001E\u0018\u000CìâôºÓÍÙÓÏ°ë\u00A0¼\u0091\u0092\u008B\u0086\u0088$m}k\0fZA] \"<=1\u0012M", "Ð3X\u0006d&") + attachmentId +
                                Decode("/txGJGJ%g'!|\n\u0019Q\u0019\u0013ôèõÿÛ\u0089ÀÖÌ±ì¼¼Á\u009C\u0087\u0093Ýai\u007Fn@\u0006", ""), 183);
                        else
                            missingAttachmentIds.Add(attachmentId);

                    // The HashSet collapses repeated ids in the job's list into a single lookup
                    // each.
                    var additionalAttachments =
                        connection.GetEntitiesByIds<Attachment>(
                            new HashSet<Guid>(missingAttachmentIds));
                    attachments.AddRange(additionalAttachments);
                }

                // Sorting by Id fixes the order of the attachments file and of the zip entries.
                // Where two attachments map to the same entry name, the one with the lower Id is
                // the one added.
                attachments = attachments.OrderBy(attachment => attachment.Id).ToList();
                // Invalid-location attachments are flagged on the result and logged one by one,
                // but they stay in the list and are still written and considered for zipping.
                var invalidAttachments =
                    attachments.Where(attachment => attachment.HasInvalidLocation())
                        .ToList();
                if (invalidAttachments.Count > 0)
                {
                    result.HasInvalidAttachments = true;
                    foreach (var invalidAttachment in invalidAttachments)
                        _logger.Log(DataExchangeLogLevel.Warn,
                            job,
                            Decode("\u0016>2\0L\u0015\u0015ó¨ÎâéÅÈÚÔ¥©ºõ", "§\u00AD;¿\u009C\u009D") + invalidAttachment.Id + Decode("", "\u0004ä\u0091ðÀ4") + invalidAttachment.Location, 206);
                }

                // Only file attachments with a Location longer than 150 characters count. All of
                // them go into a single warning whose details text lists each SourceId and
                // Location, and they also stay in the export.
                var longPathAttachments = attachments
                    .Where(attachment =>
                        attachment.IsFile && attachment.Location.Length > 150)
                    .ToList();
                if (longPathAttachments.Count > 0)
                {
                    result.HasLongAttachmentPaths = true;
                    var details = new StringBuilder();
                    foreach (var longPathAttachment in longPathAttachments)
                        details.Append(Decode("kP3?7>+\rJW", "Ê<ÜT´\u0001") + longPathAttachment.SourceId + Decode("", "\"PtL.\u0099.\u0094ð") +
                                       longPathAttachment.Location + Decode("Å", "Ñ,q`\u0012÷Î"));
                    var detailsText = details.ToString();
                    _logger.Log(DataExchangeLogLevel.Warn,
                        job,
                        Decode("ÜÎÄÁÀÒ·¯£½»Æ", "-¶Ôàr²\u0013½`") + longPathAttachments.Count +
                        Decode("û\u008B\u0087\u0084\u0092\u008Chlx;C]DV]-!64\u0015\u001BO\u0001\u0014ðã²õÏÉÉ\u0095Ì¢¾¹«åì", "$:à\u009C°ì$ä") +
                        detailsText, 219);
                }

                // Writes every attachment record, including ones that light or full filtering will
                // leave out of the zip. The file contents are therefore independent of
                // lightExport.
                records = ExchangeFileWriter.Write(
                    attachments,
                    Path.Combine(workingDirectory, ExchangeFileNames.Attachments),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(Localizer.GetText(Decode("", ""),
                                count.ToString(Decode("\u0002c", "\u008BÂÔ)m"))), 34);
                    });
                // In light mode only IsSmall attachments are zipped. Each other attachment gets
                // ExcludedLight in the manifest, so the importer can tell it was left out on
                // purpose.
                if (lightExport)
                {
                    attachmentsToZip = new List<Attachment>();
                    foreach (var attachment in attachments)
                        if (attachment.IsSmall)
                            attachmentsToZip.Add(attachment);
                        else
                            manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedLight;
                }
                else
                {
                    // In full mode the ShouldExport filter picks the blobs. Attachments it rejects
                    // get no manifest state at this point.
                    attachmentsToZip = attachments
                        .Where(attachment => attachment.ShouldExport).ToList();
                }
            }

            // Called after the attachment connection's using block has ended; VerifyCount uses its
            // own connection.
            VerifyCount<Attachment>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("UonJ^G_%h", "·\u001B0\r#\u008F\u008Cëë.") + $"{records.Count:#,0}" + Decode("[ÃýäöýÍÁÖÔµ»", "C¶U,;[\u0005\u000E"), 251);

            progress(Localizer.GetText(Decode("Z^][I6g\u0015/.\n\u001E\u0007\u001FåÉûâüÇÃßÜ®³½", "x ü\u0089Sß"),
                records.Count.ToString(Decode("³5", ""))), 34);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<CalendarEvent>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.CalendarEvents),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(Localizer.GetText(Decode("", "\u0018m¦|s«2³´5ù"), count.ToString(
                                    Decode("@%", "\u000EHöÀè\u007Fø3Ý<W¬IS"))),
                                36);
                    });
            }
            VerifyCount<CalendarEvent>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("AsbvRSKQ\u001C", "") + $"{records.Count:#,0}" + Decode("", ""), 270);

            progress(Localizer.GetText(Decode("WaPH\\A\u0012\u00062!7-\u0012\u0008\u00106ííùñ÷ÆÍÇÓ®¦\u0083¹º\u0097",
                    "\u0087ÁwQ=>\u007F;(ý¶"),
                records.Count.ToString(Decode("V/", "\u0005>\u008DG®KoûÝSþ"))), 36);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                // User settings with an empty UserId are filtered out before writing. VerifyCount
                // therefore only sees the settings that were actually written.
                records = ExchangeFileWriter.Write(
                    connection
                        .GetEntities<UserSetting>(job.SyncPoint).Where(
                            userSetting =>
                                userSetting.UserId != Guid.Empty),
                    Path.Combine(workingDirectory, ExchangeFileNames.UserSettings),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(Localizer.GetText(Decode("bVES1>\u007F\u001D'\u0016\u0002\u0006\u000FçíÒåÿÌÂæÉ¤º¼",
                                    "Ô4À]b\u0093-D\u0085"),
                                count.ToString(
                                    Decode("\rz", "+ÕMôo\u0014´\u0092"))), 37);
                    });
            }
            VerifyCount<UserSetting>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("", "ºÐ\u000F3tñÆ\u0084²®!À)") + $"{records.Count:#,0}" + Decode("", "\u009Dì£yø¹Ý"), 291);

            progress(Localizer.GetText(Decode("", ""), records.Count.ToString(
                Decode("ï\u0098", "$\u0006ú|\u0095Fß5"))), 37);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records =
                    ExchangeFileWriter.Write(
                        connection.GetEntities<ModificationLog>(job.SyncPoint),
                        Path.Combine(workingDirectory, ExchangeFileNames.ModificationLogs),
                        (count) =>
                        {
                            if (count % 10 == 0)
                                progress(
                                    Localizer.GetText(Decode("ÇñàøìÑ\u0082öÂ±§½¢¸\u0080¸\u008B\u0097bX`\u007FsPX", "@ñ÷XO¼³"),
                                        count.ToString(
                                            Decode("N7", "zæ\u009C\u0002?Â¶"))), 38);
                        });
            }
            VerifyCount<ModificationLog>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("", "í\u0005\u008BF>°\u00A0`<C×jvç\u001CÏ") + $"{records.Count:#,0}" + Decode("<pS_[o)$:/\u0011", ""), 310);

            progress(Localizer.GetText(Decode("", "!¡í\u009FR7\u008FM¿"),
                records.Count.ToString(Decode("e\u0002", "T GoÒÕ3\"\u0086Ã"))), 38);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<Pin>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.Pins),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(Localizer.GetText(Decode("÷Á°¨¼¡ò¦\u0092\u0081\u0097rskqHLGSKK)#1(",
                                    "\u008F:\u0098PÂ"),
                                count.ToString(
                                    Decode("\u0087à", ""))), 39);
                    });
            }
            VerifyCount<Pin>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("Z^][I6,4w", "4¸+\u0007") + $"{records.Count:#,0}" + Decode("", "üw.\u0016G¢"), 329);

            progress(Localizer.GetText(Decode("Í÷æòÖß\u009Cü¸·¡§¨\u0086\u008E¥\u0097me}asMOB", "\u0095òà\u001Fþà_ûò´"),
                records.Count.ToString(Decode("?H", ""))), 39);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<Visit>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.Visits),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(
                                Localizer.GetText(Decode("þº¹¿¥ªË©\u008B\u008Am{drzfM__/,.$\u0018\u0012\u000E\u001C\ró", ""),
                                    count.ToString(Decode("\u0016o",
                                        "\u001D½à\u009C"))), 40);
                    });
            }
            VerifyCount<Visit>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("=\u0007öâæïÇÍ\u0090", "") + $"{records.Count:#,0}" + Decode("", "\u0005\u001FF¯"), 348);

            progress(Localizer.GetText(Decode("=\u0007öâæï\u008CìÈÇÑ·¸¶¾¢\u0089\u0083\u0093\u0093ama_WMABN", "V§A9\u00075"),
                records.Count.ToString(Decode("ðõ", "oý\u008BÅÔRÎVÎÚ"))), 40);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<Field>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.Fields),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(
                                Localizer.GetText(Decode("", ""),
                                    count.ToString(
                                        Decode("Ü©", ""))), 40);
                    });
            }
            VerifyCount<Field>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("QcRFBC[!l", "£ð4K\u008F\u009Fi") + $"{records.Count:#,0}" + Decode("", ""), 367);

            progress(Localizer.GetText(Decode("", "¬4Ü\u0088];\u0014ÅsÛÁ("),
                records.Count.ToString(Decode("\u001Eg", ""))), 40);
            using (var connection = _connectionManager.OpenConnection(
                job.DataSourceId))
            {
                records = ExchangeFileWriter.Write(
                    connection.GetEntities<Setting>(job.SyncPoint),
                    Path.Combine(workingDirectory, ExchangeFileNames.Settings),
                    (count) =>
                    {
                        if (count % 10 == 0)
                            progress(
                                Localizer.GetText(Decode("", "'\"¢;BòjÅ\u001DãB\u000B"),
                                    count.ToString(
                                        Decode("D!", "DµV¹;iÙf\u0081\u000FÏ\u000B§Ë"))),
                                40);
                    });
            }
            VerifyCount<Setting>(job, records);
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("", "ºõ_Ôº1ÌWaKQA") + $"{records.Count:#,0}" + Decode("\u00A0ÁçððÇãßËË§£·¾\u0091", "í_ZØØCbq|)"), 386);

            progress(Localizer.GetText(Decode("iKJ.:;x\u0018\u001C\u001B\u001D\u000BôâêÓõÆÆÕñÑµ¹µµ\u0081\u008C\u0083", "¯å(nÜGÉ?^ü"),
                records.Count.ToString(Decode("¯Ø", "¢(ô\"Å\u009B\u0008-.\\"))), 40);
            // Permissions come from the caller rather than the database. They are written through
            // the non-generic overload with no progress callback and get no VerifyCount, only a
            // log of permissions.Count.
            ExchangeFileWriter.Write((System.Collections.IEnumerable)permissions, Path.Combine(workingDirectory, ExchangeFileNames.Permissions));
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("", "Õ¦?£CFs\u008C,y\u0093\u008EeS6ý") + permissions.Count +
                Decode("", ""), 392);

            progress(Localizer.GetText(Decode("nJI/5:{\u0019\u001B\u001A\u001E\n\u000BãéÖéÃÀÞöÝ¦©\u00A0©", "Ef]\"\u0099Xá"), 0, false), 41);

            // Set before any blob is opened in the zip loop below, so the factory is already using
            // this job's working directory when attachments are read.
            _filePathResolverFactory.SetBaseDirectory(workingDirectory);

            var zippedCount = 0;
            var zipFilePath = _pathResolver.GetZipFilePath(job.JobId);
            // The zip is written straight to the job's zip path and finalized when this using
            // block disposes the stream. File size and entry sizes can only be read after that.
            using (var zip = new ZipOutputStream(zipFilePath))
            {
                // With AsNecessary, UTF-8 is used only for entry names that the default zip
                // encoding cannot represent, so names with non-Latin characters are kept.
                zip.AlternateEncodingUsage = ZipOption.AsNecessary;
                zip.AlternateEncoding = Encoding.UTF8;
                // Always writes ZIP64 records, so the archive is not limited by the classic 4 GB
                // size or 65535 entry counts, whatever the content.
                zip.EnableZip64 = Zip64Option.Always;

                foreach (var attachment in attachmentsToZip)
                {
                    using (var blob = _blobStore.OpenAttachment(
                        job.DataSourceId, attachment))
                    {
                        // A missing blob is marked ExcludedMissing and logged as an error. The
                        // continue skips both the entry and the zippedCount increment, so missing
                        // blobs are not counted as zipped.
                        if (!blob.Exists)
                        {
                            manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
                            _logger.Log(DataExchangeLogLevel.Error, job, Decode("", "ç'\u0002H\u0007ºOZ´") + attachment.Id +
                                Decode("Õ!D`u|PB]Wzg", "rìú\u009F\u0099LN0") + attachment.Location, 418);
                            continue;
                        }

                        string entryName;
                        // Each entry name starts with the attachment's SourceId, followed by a
                        // separator from Decode and a type-specific path. Internal files and
                        // folders go under FilesFolder and notes assets under NotesFolder then
                        // NotesAssetsFolder, each followed by Location. Notes files go directly
                        // under NotesFolder with Location. The Notes type always uses
                        // NotesFileName and ignores Location. Any other type appends Location
                        // straight after SourceId.
                        if (attachment.Type == AttachmentType.InternalFile ||
                            attachment.Type == AttachmentType.InternalFolder)
                            entryName =
                                $@"{attachment.SourceId}{Decode("Þ", "-T\u008Bäö\n\u008F")}{ZipHelper.FilesFolder}{Decode("\u0080", "")}{attachment.Location}";
                        else if (attachment.Type == AttachmentType.NotesAsset)
                            entryName =
                                $@"{attachment.SourceId}{Decode("\u000E", "en_í.`üÄ\u009E%Ê\u0087\u0085")}{ZipHelper.NotesFolder}{Decode("!", "")}{ZipHelper.NotesAssetsFolder}{Decode("Ö", "^·Á\"Ú´\n")}{attachment.Location}";
                        else if (attachment.Type == AttachmentType.NotesFile)
                            entryName =
                                $@"{attachment.SourceId}{Decode("\u0004", "ÂZh¥©,\u0016Ê")}{ZipHelper.NotesFolder}{Decode("Ï", "ö\u0097-%\u001A>uþ\u000C\u0007?¸Yk\r")}{attachment.Location}";
                        else if (attachment.Type == AttachmentType.Notes)
                            entryName =
                                $@"{attachment.SourceId}{Decode("=", "")}{ZipHelper.NotesFolder}{Decode("\u0012", "")}{ZipHelper.NotesFileName}";
                        else
                            entryName =
                                $@"{attachment.SourceId}{Decode("9", "ëY\u0018¸n,Zæ\u0093>\u0003tï")}{attachment.Location}";
                        // Two attachments can produce the same name, for example the same SourceId
                        // and Location. Only the first, which has the lower Id after the sort, is
                        // added, and the later one is logged with its Id.
                        if (zip.ContainsEntry(entryName))
                        {
                            _logger.Log(DataExchangeLogLevel.Warn,
                                job,
                                Decode(")\u0013ñ¨êøéÖÒ\u0092Ø¬µ«´¸\u009AÊ\u0094\u0080itzf&\u0003",
                                    "~¹\u0080ºrüÅ") + entryName +
                                Decode(
                                    "ÚÛG\u007FatvEL@^b($#?\u0006\u0004\u001E\u001Fïü¯äøÇÄÀÝà¡¡§ü\u0082\u009E\u0085\u0099cocprW\n", "¾ZÄ\u0017e\u0086´<ÁúH") + attachment.Id +
                                Decode("w", "AH¯\u000F\u008D"), 447);
                        }
                        else
                        {
                            // Null leaves the compression level to ZipHelper.AddEntry. None is
                            // chosen only in server mode for the extensions in
                            // PrecompressedExtensions.
                            CompressionLevel? compressionLevel = null;
                            if (_environment.Mode ==
                                AppMode.Server)
                            {
                                // Path.GetExtension keeps the leading dot, and the value is
                                // lowercased with the current culture. A match needs a
                                // PrecompressedExtensions entry in that same form. A name with no
                                // extension gives an empty string.
                                var extension = Path.GetExtension(entryName).ToLower();
                                if (PrecompressedExtensions.Contains(extension))
                                {
                                    compressionLevel = CompressionLevel.None;
                                }
                            }

                            ZipHelper.AddEntry(
                                zip,
                                entryName,
                                blob.Content,
                                compressionLevel);
                        }
                        manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
                    }

                    // Counts every attachment that found a blob, whether its entry was added or
                    // its name was already taken.
                    zippedCount++;
                    // Progress runs from 40 toward 70 in proportion to zipped blobs. For example,
                    // 20 of 50 gives 40 + 20 / 50.0 × 30 = 52. Because it fires only at multiples
                    // of 10, attachmentsToZip.Count is at least 10 whenever it is divided by.
                    if (zippedCount % 10 == 0)
                        progress(
                            Localizer.GetText(Decode("ðÄ³¥£¬ñ£\u0095\u0084\u0094q~t|^RYUX*$59*#\u0005\u001F\u001Fò", "øZä}@¤\u008Ao§"),
                                zippedCount.ToString(Decode("v\u000F", "þ\u0086Kg")),
                                attachmentsToZip.Count.ToString(Decode("\u0017P", ""))), 40 + zippedCount / (double)attachmentsToZip.Count * 30);
                }
                // The manifest is serialized only now, after the loop has set a file state for
                // each zipped, light-excluded or missing attachment. It is added as the first data
                // entry, ahead of the entity files.
                ExchangeFileWriter.Write((System.Collections.IEnumerable)new[] { manifest }, Path.Combine(workingDirectory, ExchangeFileNames.Manifest));
                // Each data file is added under its bare ExchangeFileNames name at the zip root,
                // read from the file written earlier in the working directory. Every file listed
                // must therefore exist by this point.
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Manifest,
                    Path.Combine(workingDirectory, ExchangeFileNames.Manifest));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Thoughts,
                    Path.Combine(workingDirectory, ExchangeFileNames.Thoughts));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Links,
                    Path.Combine(workingDirectory, ExchangeFileNames.Links));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Tags,
                    Path.Combine(workingDirectory, ExchangeFileNames.Tags));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Attachments,
                    Path.Combine(workingDirectory, ExchangeFileNames.Attachments));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.CalendarEvents,
                    Path.Combine(workingDirectory, ExchangeFileNames.CalendarEvents));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.UserSettings,
                    Path.Combine(workingDirectory, ExchangeFileNames.UserSettings));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.ModificationLogs,
                    Path.Combine(workingDirectory, ExchangeFileNames.ModificationLogs));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Pins,
                    Path.Combine(workingDirectory, ExchangeFileNames.Pins));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Visits,
                    Path.Combine(workingDirectory, ExchangeFileNames.Visits));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Permissions,
                    Path.Combine(workingDirectory, ExchangeFileNames.Permissions));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Fields,
                    Path.Combine(workingDirectory, ExchangeFileNames.Fields));
                ZipHelper.AddEntry(
                    zip,
                    ExchangeFileNames.Settings,
                    Path.Combine(workingDirectory, ExchangeFileNames.Settings));
            }
            // Logs zippedCount, which includes duplicate-named attachments and excludes missing
            // ones.
            _logger.Log(DataExchangeLogLevel.Info,
                job,
                Decode("QcRFBC[!l", "\rPëÊ\u008B\u001B") + zippedCount +
                Decode("\u000CrN5),>0\u0001\u0005\u0006YÆîâðï", "þt\u00880²\u007Fmaá"), 493);

            // Set zip file size
            var zipFileInfo = new FileInfo(zipFilePath);
            // Read after the zip stream has been disposed, so the length covers the finished
            // archive, central directory included.
            result.ZipFileSize = zipFileInfo.Length;

            // Read zip file
            using (var zipFile = ZipFile.Read(zipFilePath))
            {
                // Re-opens the finished archive and sums each entry's UncompressedSize, blobs and
                // data files together, as a long.
                result.UncompressedSize = zipFile.Entries.Sum(entry =>
                    entry.UncompressedSize);
            }

            return result;
        }

        /// <summary>
        /// Turns each character of value into the XOR of that character with (seed + i × 7) % 255.
        /// The seed is the sum of the first four characters of key, truncated to a char. Since %
        /// binds tighter than ^, the mask for each character is in the range 0 to 254. Applying
        /// Decode twice with the same key returns the original string.
        /// </summary>
        private static string Decode(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            // For a seed of 100, position 0 is XORed with 100 and position 1 with 107. Position 37
            // is XORed with 104, because 100 + 259 = 359 and 359 % 255 = 104.
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }

        /// <summary>
        /// Built once, when the type is initialized, from Decode calls. It is only consulted in
        /// server mode, and its entries must be lowercase with a leading dot to match the extension
        /// computed in the zip loop.
        /// </summary>
        private readonly static string[] PrecompressedExtensions =
        {
            Decode("Ã\u009D\u0088l", "ú¸cÖc$LZ®z\u009EK"), Decode("Y\u0014õë", "\u008DÁÎY[T]\u0005ÞhÎ"), Decode("\tCE\u0008", "öT~]qm\u0012"),
            Decode("²ÓÄÖ", "æV½¡\u008B±ÉÐ°Ù"), Decode("Û\u008Be}", "\u0011G6g\u0080zN`Ù"), Decode("\u0088ÚÑÙ²", "§\u009Cvë¯º8ö{O\u008BÈ\u009A"),
            Decode("½àÈØ", ";Ý\np0ÅÁ¼")
        };
    }
}
