/*
 * Stages each kind of pending record from a brain as a JSON-lines file, marks the written records
 * as exported, and then builds a ZIP archive. The archive holds the attachment file contents
 * followed by all the staged files. ExportBrainArchive runs eleven record steps in a fixed order.
 * Each step opens its own BrainConnection, writes through JsonLinesWriter and passes the returned
 * SyncEntry list to MarkPendingExportEntries. One SyncBrain object gathers a file state for each
 * attachment during the attachment step and while packing. It is staged only after packing so that
 * those states are complete. The archive hash is computed only after the ZIP stream is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WelreLio.Core.Attachments;
using WelreLio.Core.BrainCore;
using WelreLio.Core.Model;
using WelreLio.Core.Storage;
using WelreLio.Sys;

namespace WelreLio.Core.ExportImport
{
    /// <summary>
    /// Exports a brain's pending records, sync units and attachment files into a ZIP archive.
    /// </summary>
    public class BrainArchiveExporter
    {
        /// <summary>
        /// Collaborators stored by the constructor. brainManager hands out a fresh BrainConnection
        /// for each export step and for each marking call. syncStore owns the staged files, the ZIP
        /// stream and the output archive. blobStore supplies attachment file contents.
        /// </summary>
        private readonly IDataExchangeLogger logger;
        private readonly AppSettings settings;
        private readonly IBrainDataConnectionManager brainManager;
        private readonly IBrainFilePathResolverFactory brainPathResolver;
        private readonly ICoreBlobStore blobStore;
        private readonly ISyncDataStore syncStore;

        /// <summary>
        /// Compared against the lower-cased extension of each archive entry name, only when the
        /// archive mode is Locked or LockedNoEncryption. A match stores that attachment with
        /// compression level 0 instead of the default 6.
        /// </summary>
        private static readonly string[] SupportedTextExtensions = {
            DecodeString("=sRG", ""),
            DecodeString("^\u001D\u000Eâ", ""),
            DecodeString("\u0003YKv", "/v\rz\u0007Å\u0092Ú¤ë"),
            DecodeString("\u009CÉ®\u00A0", "Û;\u0090\u000BÛ "),
            DecodeString("\u0095µ¨¦", "å)àËWÞîâó"),
            DecodeString("", "4g÷N\u0095¯?\u009CU"),
            DecodeString("±ÜÄÄ", "º§Êr\"Lî¾B1@X}")
        };

        /// <summary>
        /// Runs once, before the type is first used, so every export can rely on code-page
        /// encodings being resolvable through Encoding.GetEncoding anywhere in the process.
        /// </summary>
        static BrainArchiveExporter()
        {
            // Register the code-page encodings for .NET Core
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Only loggerProvider is used immediately, to obtain the named logger. The other arguments
        /// are kept for the export calls, so a missing dependency shows up only when an export
        /// runs.
        /// </summary>
        public BrainArchiveExporter(
            AppSettings settings,
            ICoreBlobStore blobStore,
            ISyncDataStore syncStore,
            IBrainDataConnectionManager brainManager,
            IBrainFilePathResolverFactory brainPathResolver,
            IDataExchangeLoggerProvider loggerProvider)
        {
            this.settings = settings;
            this.brainManager = brainManager;
            this.brainPathResolver = brainPathResolver;
            this.blobStore = blobStore;
            this.syncStore = syncStore;
            logger = loggerProvider.GetLogger(DecodeString("n)-\r$<\r\u0005\\:ïõë»ØÂÞÐýÇ¥¥µµ\u0085\u008CÞ½\u008DicQcRFBC[7", " ;H\u0096\u001D1"));
        }

        /// <summary>
        /// Marks the entries as exported. When a new sync point is set, only the entries
        /// synced at or after it, less the sync point tolerance, are marked.
        /// </summary>
        private void MarkPendingExportEntries<T>(DatabaseSession session, List<SyncEntry> entries)
            where T : ISyncEntity
        {
            IEnumerable<SyncEntry> entriesToMark;
            // DateTime.MinValue means no new sync point was set for this session, so every entry
            // written in the step is marked as exported.
            if (session.SyncContext.NewSyncPointDateTime == DateTime.MinValue)
            {
                entriesToMark = entries;
            }
            else
            {
                // Example: with a sync point at 12:00 and a tolerance of two minutes, the
                // threshold is 11:58. An entry synced at 11:59 is marked. One synced at 11:57 is
                // marked only if its client sync time is 11:58 or later.
                DateTime threshold = session.SyncContext.NewSyncPointDateTime - SyncTimes.SyncPointTolerance;

                // The Where is deferred, so the filter runs once for Count and again when
                // MarkPendingExport enumerates it. Both passes see the same entries because the
                // list is not changed in between.
                entriesToMark = entries.Where(entry =>
                {
                    if (entry.SyncDateTime >= threshold)
                    {
                        return true;
                    }
                    // An entry whose server sync time is before the threshold can still qualify
                    // through its client sync time. A null client time excludes it.
                    DateTime? clientSyncDateTime = entry.ClientSyncDateTime;
                    return clientSyncDateTime.HasValue && clientSyncDateTime.Value >= threshold;
                });
            }

            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                // The expected count is taken from the same filtered sequence that is handed to
                // the connection. A difference is only logged as a warning; the export carries on
                // and nothing is retried.
                int expectedCount = entriesToMark.Count();
                int markedCount = connection.MarkPendingExport<T>(session, entriesToMark);

                if (markedCount != expectedCount)
                {
                    logger.Log(LogLevel.Warn, session,
                        string.Concat(
                            DecodeString("=\u0007öè÷ïÇÍ\u0090ÃÑå¹£¾\u0080\u009C\u008AÖ®|bpIDF[\u007FYd$4y", "D3¢^\u0092·¸\u0088ú"),
                            $"{expectedCount:#,0}",
                            DecodeString("6xJ_[M)\"=y|\u0001\u001F\u0005X\u001EàëñøÖÌÔ\u0097", "Ü\u00A0)oÝ°jJAfÍ*\u008DCÉ\u007Fk\u00ADÆRN"),
                            $"{markedCount:#,0}",
                            DecodeString("w", "")),
                        79);
                }
            }
        }

        /// <summary>
        /// An iterator, so the connection opens only when the caller starts enumerating. It is
        /// disposed when enumeration finishes or is abandoned, which here happens inside
        /// JsonLinesWriter.Write. File records with a null Name are logged and never yielded, so
        /// they are neither written nor marked.
        /// </summary>
        private IEnumerable<SyncFile> GetAttachmentFiles(DatabaseSession session)
        {
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                foreach (SyncFile s in connection.EnumeratePendingForExport<SyncFile>(session.SyncContext))
                {
                    if (s.Name == null)
                    {
                        logger.Log(LogLevel.Warn, session,
                            "File record name is null Id: " + $"{s.Id}", 92);
                    }
                    else
                    {
                        yield return s;
                    }
                }
            }
        }

        /// <summary>
        /// Exports welrelio without any sync units.
        /// </summary>
        public ExportResult ExportBrainArchive(
            DatabaseSession session,
            bool lightExport,
            Action<string, double> progressCallback)
        {
            // Passes an empty list, so the sync-units staged file is still created with no lines
            // and the archive keeps its full set of entries.
            return ExportBrainArchive(session, new List<SyncUnit>(), lightExport, progressCallback);
        }

        /// <summary>
        /// Exports the pending records, the supplied sync units and the attachment files into an archive.
        /// </summary>
        public ExportResult ExportBrainArchive(
            DatabaseSession session,
            List<SyncUnit> syncUnits,
            bool lightExport,
            Action<string, double> progressCallback)
        {
            // The result flags are filled in during the attachment step. The archive path and hash
            // are set only after the ZIP is complete.
            var result = new ExportResult();
            List<SyncEntry> entries;
            // Collects a file state per attachment id. ExcludedLight is set in step 4, and
            // ExcludedMissing or Included while packing. The object is written to its staged file
            // only after the packing loop.
            var brain = new SyncBrain { BrainId = session.SourceBrainId, ExchangeFormatVersion = 5 };
            // Assigned inside the attachment step's connection scope and read later by the packing
            // loop, after that connection is closed.
            List<SyncAttachment> attachmentsToPack;

            // 1. File rows
            using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Files))
            {
                // Write returns the SyncEntry list for the records it wrote, which drives the
                // marking that follows. The callback gets a running count, and progress is
                // reported only at multiples of ten. For example, 25 files report at 10 and 20,
                // and the final total is reported after the step.
                entries = JsonLinesWriter.Write(GetAttachmentFiles(session), writer, count =>
                {
                    if (count % 10 == 0)
                    {
                        progressCallback(Localizer.GetText(
                            DecodeString("(\u000C\u000Bíûä¹ÛÝÜÜÈµ\u00AD«\u0082µ\u008B\u009E\u0095\u0091u{", "·\u00AD&á\u001D\u0005³"),
                            new string[] { count.ToString(DecodeString("\u0092Ó", "¦\u008ENY")) }), 10d);
                    }
                });
            }
            // Marking runs after the writer is disposed and its file closed. If writing throws,
            // nothing from this step is marked as exported.
            MarkPendingExportEntries<SyncFile>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("½xwaghFN\u0011", "\u0097·¶ò<C"), $"{entries.Count:#,0}", DecodeString("", "¸æñ/£s(BAý@")),
                130);
            // Reports the step's final total at the same percentage as its running updates, so the
            // bar does not move until the next step.
            progressCallback(Localizer.GetText(DecodeString("", "\u008C0_°KÏ\u0013¬"),
                new string[] { entries.Count.ToString(DecodeString("é\u009E", "")) }), 10d);

            // 2. Thought rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                // The enumerable is lazy. It must be consumed by the writer before the surrounding
                // connection is disposed, which is why the writer is nested inside this using
                // block.
                IEnumerable<SyncThought> thoughts = connection.EnumeratePendingForExport<SyncThought>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Thoughts))
                {
                    // Reuses the shared entries variable. Each step overwrites it with its own
                    // written records before marking them.
                    entries = JsonLinesWriter.Write(thoughts, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("e_^ZN7d\u0014 /\t\u001F\0\u001EæÅùùõÖ", "\u0014í±l§D"),
                                new string[] { count.ToString(DecodeString("3´", "kê5ñÞf\"\u001A\u009BFád")) }), 20d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncThought>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("í×ÆÒ¶¿·½À", "\u009Aìå;Bµ£j_"), $"{entries.Count:#,0}", DecodeString("\u009B\u008E\u00A0¾¼\u00AD", "")),
                148);
            progressCallback(Localizer.GetText(DecodeString("e_^ZN7d\u0014 /\t\u001F\0\u001EæÅùùõÖ", ""),
                new string[] { entries.Count.ToString(DecodeString("=J", "ê¾pYÉc¶¥\u008C")) }), 20d);

            // 3. Link rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                // Links follow thoughts so that the thoughts a link refers to appear earlier in
                // the staged output; the archive order is set separately when the staged files are
                // packed.
                IEnumerable<SyncLink> links = connection.EnumeratePendingForExport<SyncLink>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Links))
                {
                    entries = JsonLinesWriter.Write(links, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("", "\u0089V¡ãñT½\u0089]!÷ {·a2ø°"),
                                new string[] { count.ToString(DecodeString("7°", "")) }), 25d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncLink>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("", "î=\u008F®)d\u0008>å»"), $"{entries.Count:#,0}", DecodeString(".FyW^XVX5", ".o\u001FQ£")),
                166);
            progressCallback(Localizer.GetText(DecodeString("", ""),
                new string[] { entries.Count.ToString(DecodeString(";L", "")) }), 25d);

            // 4. Attachment rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                // Materialised because the list is searched, extended, sorted and filtered several
                // times below.
                List<SyncAttachment> attachments = connection.EnumeratePendingForExport<SyncAttachment>(session.SyncContext).ToList();
                ArchiveLockMode mode = settings.ArchiveMode;
                // Required attachments are pulled in only for Locked and LockedNoEncryption
                // archives; in other modes RequiredAttachmentIds is ignored.
                bool locked = mode == ArchiveLockMode.Locked || mode == ArchiveLockMode.LockedNoEncryption;
                if (locked && session.RequiredAttachmentIds != null)
                {
                    var missingIds = new List<Guid>();
                    foreach (Guid attachmentId in session.RequiredAttachmentIds)
                    {
                        // Each required id is checked with a linear search over the pending list.
                        // Ids already pending are only logged; the others are collected for a
                        // single fetch.
                        if (attachments.Any(attachment => attachment.Id == attachmentId))
                        {
                            logger.Log(LogLevel.Info, session,
                                string.Concat(
                                    DecodeString("\u008D¬¼¶\u0092\u008E\u0080\u0092Üvnd|RS\u000EGY2?4++F\u000B\u001B\t¢ÈäãÿÆÄÞß¯¼ï", "\u0004J\u0098Ý¶Á}ß°ÇU¿Ü\u009C"),
                                    $"{attachmentId}",
                                    DecodeString("\u0006OQX#<#2~\u000C\u0018S\u0013ò¨îúïÁÊÖÀà·¯§¨Ã\u0085\u0097Øtok5xFFEY\u0011", "")),
                                185);
                        }
                        else
                        {
                            missingIds.Add(attachmentId);
                        }
                    }
                    // The HashSet removes repeated ids, so an id listed twice is fetched once. The
                    // fetched records join the pending ones and are exported and marked in the
                    // same way.
                    List<SyncAttachment> requiredAttachments = connection.GetByIds<SyncAttachment>(new HashSet<Guid>(missingIds));
                    attachments.AddRange(requiredAttachments);
                }

                // Sorting by Id gives a stable written order whether a record came from the
                // pending query or from the required-id fetch.
                attachments = attachments.OrderBy(attachment => attachment.Id).ToList();

                // Invalid attachments are only flagged and logged. They stay in the list, so they
                // are still written, marked and considered for packing.
                List<SyncAttachment> invalidAttachments = attachments.Where(attachment => attachment.IsInvalid()).ToList();
                if (invalidAttachments.Count > 0)
                {
                    result.HasInvalidAttachments = true;
                    foreach (SyncAttachment invalid in invalidAttachments)
                    {
                        logger.Log(LogLevel.Warn, session,
                            string.Concat(
                                DecodeString("\u0005#==\u007F\0\u0002\u0006[ÃýäöýÍÁÖÔµè", "òá\\\u0012Ä\u0089"),
                                $"{invalid.Id}",
                                DecodeString("ý\u008C\u008A\u0081ÙhdcszEG\u0012Z(&<4?\u0017\u000F\u0003\u000B_ïã´òÖÚ\u0090Ùß¨©éú", ""),
                                invalid.Location),
                            208);
                    }
                }

                // Only internal attachments are checked. A Location of 151 characters is reported,
                // and one of exactly 150 is not. As with invalid ones, these are reported but
                // kept.
                List<SyncAttachment> longPathAttachments = attachments.Where(attachment => attachment.IsInternal && attachment.Location.Length > 150).ToList();
                if (longPathAttachments.Count > 0)
                {
                    result.HasLongPaths = true;
                    var details = new StringBuilder();
                    foreach (SyncAttachment longPath in longPathAttachments)
                    {
                        details.Append(DecodeString("@uTZLSt qr", "æ\u009B?QÙéîK4e¬") + longPath.SourceId.ToString()
                            + DecodeString("", "iÜÌ«»\u009EB*É") + longPath.Location + DecodeString("P", ""));
                    }
                    logger.Log(LogLevel.Warn, session,
                        string.Concat(DecodeString("ÅéíúéÍÞÔÊÚ¢í", ""), $"{longPathAttachments.Count}", DecodeString("", "\u0096Q\u00996ÔÁ©z×B"), details.ToString()),
                        221);
                }

                // The staged attachment file covers every record gathered above, whether or not
                // its file content is packed later.
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Attachments))
                {
                    entries = JsonLinesWriter.Write(attachments, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("ÃõäôÐÝ\u009EòÆµ£¡®\u0084\u008C®\u0082\u0089do{wDF[E", "0Ü\u0005t,\u0091Æì¾+"),
                                new string[] { count.ToString(DecodeString("z\u000B", "")) }), 34d);
                        }
                    });
                }

                // A light export packs only attachments flagged for it and records every other one
                // as ExcludedLight. A full export packs those marked exportable, and the rest get
                // no state entry.
                if (lightExport)
                {
                    attachmentsToPack = new List<SyncAttachment>();
                    foreach (SyncAttachment attachment in attachments)
                    {
                        if (attachment.IncludeInLightExport)
                        {
                            attachmentsToPack.Add(attachment);
                        }
                        else
                        {
                            brain.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedLight;
                        }
                    }
                }
                else
                {
                    attachmentsToPack = attachments.Where(attachment => attachment.IsExportable).ToList();
                }
            }
            // Marking uses the entries written to the staged file, which include any required
            // attachments fetched by id.
            MarkPendingExportEntries<SyncAttachment>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("sE4$ -\u0005\u0003N", "C¿^Ô5¸í"), $"{entries.Count:#,0}", DecodeString("", "¨n\u0019\u0017")),
                254);
            progressCallback(Localizer.GetText(DecodeString("AsbvRS\0pD3%#,:\u0002,\0\u000FãêøúûËØÀ", "µ\u0099·üe"),
                new string[] { entries.Count.ToString(DecodeString(",Y", "")) }), 34d);

            // 5. Chat channel role rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                IEnumerable<SyncChatChannelRole> roles = connection.EnumeratePendingForExport<SyncChatChannelRole>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.ChatChannelRoles))
                {
                    entries = JsonLinesWriter.Write(roles, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("", ""),
                                new string[] { count.ToString(DecodeString("J;", "Ë¼o\u000CU2p\u0006t¨Æ\u000E²")) }), 36d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncChatChannelRole>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("", ""), $"{entries.Count:#,0}", DecodeString("Ó·mmyqwFMGS.&\u00039:\u0017", "")),
                272);
            progressCallback(Localizer.GetText(DecodeString("", ""),
                new string[] { entries.Count.ToString(DecodeString("á\u0086", "\u0008©\u0086wè¿±")) }), 36d);

            // 6. User data rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                // Records with an empty UserId are filtered out before writing. Because marking
                // uses only written entries, they are not marked and stay pending.
                IEnumerable<SyncUserData> userData = connection.EnumeratePendingForExport<SyncUserData>(session.SyncContext)
                    .Where(record => record.UserId != Guid.Empty);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.UserData))
                {
                    entries = JsonLinesWriter.Write(userData, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("", "Cê\u008F²a\u0092wsÁ"),
                                new string[] { count.ToString(DecodeString("!F", "ö7Pð\u0004BñoÙÅÎ]\u0085xaIÏ\u00142i~")) }), 37d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncUserData>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("VbQG]BX k", "Ý,Ø0,x²\u001Ac\u0093LD"), $"{entries.Count:#,0}", DecodeString("¶ßÖÊÛ×\u0095´«§¯", "e!§hå»IÈ\u001Aø\u009DÍ")),
                292);
            progressCallback(Localizer.GetText(DecodeString("E\u007F~znW\u0004t@O)? >\u0006+\u0002\u0016\u0017ëÙàÿÓÛ", ""),
                new string[] { entries.Count.ToString(DecodeString("\u0092Ó", "")) }), 37d);

            // 7. Type definition rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                IEnumerable<SyncTypeDefinition> typeDefinitions = connection.EnumeratePendingForExport<SyncTypeDefinition>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.TypeDefinitions))
                {
                    entries = JsonLinesWriter.Write(typeDefinitions, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("|87!'(M/\t\u0008\u0010ôùñÿñÐÞÔîª¥½®\u0092", "â~\u008DJìÄ\u0005pÝÚE±"),
                                new string[] { count.ToString(DecodeString("Õ\u0092", "»*\u0098\u001DÈ.~Jf¬\u0087¢\\5")) }), 38d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncTypeDefinition>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("t@O)? >\u0006I", "î^\u0018ËD\u0099"), $"{entries.Count:#,0}", DecodeString("«ÁàÎÄþÚÕ\u00AD¾¢", "ïV¬\u0098íjú`\t")),
                310);
            progressCallback(Localizer.GetText(DecodeString("ËíìÌØÅ\u0096ú¾½»©\u0096\u008C\u0094¤\u0087hnDtKGDD", "záø9\u001F"),
                new string[] { entries.Count.ToString(DecodeString("P\u0015", "g9À¼\u00A0Æòù\u0082@\\L\u0083 Q")) }), 38d);

            // 8. Tag rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                IEnumerable<SyncTag> tags = connection.EnumeratePendingForExport<SyncTag>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Tags))
                {
                    entries = JsonLinesWriter.Write(tags, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("", "z18ú\u0002(k\u0003ØõÖ* "),
                                new string[] { count.ToString(DecodeString("T\u0011", "íoiSÆÝQs")) }), 39d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncTag>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("", "\r*b'i\u0094."), $"{entries.Count:#,0}", DecodeString("É¤\u0098\u0093d~`tLLC", "©/u\u009BIg_")),
                328);
            progressCallback(Localizer.GetText(DecodeString("\u008C¨§±\u0097\u0098Ý¿zy\u007Fej@HgU,*<\"2\n\u000E\u0001", "ºÉÅ\u007F\u0083Þ"),
                new string[] { entries.Count.ToString(DecodeString("\u0094Ñ", "\u008BB^®r!`")) }), 39d);

            // 9. Tag link rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                IEnumerable<SyncTagLink> tagLinks = connection.EnumeratePendingForExport<SyncTagLink>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.TagLinks))
                {
                    entries = JsonLinesWriter.Write(tagLinks, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("\u0087±\u00A0¸¬\u0091Â¶\u0082rfbc{AoRV$&+7/!\u001D\u0017\u0017ôô", "Af7ãöY¿\u001BÝè"),
                                new string[] { count.ToString(DecodeString("\u0012S", "w\u001F\u008C9")) }), 40d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncTagLink>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("", ""), $"{entries.Count:#,0}", DecodeString("", "pa?\n\u009E}-XÁ\"µ")),
                346);
            progressCallback(Localizer.GetText(DecodeString("\u00040?9/\u0010E7\u0001ðèüáùÇéÐÔÚ¨©µ©§\u009F\u0095\u0099\u008Au", "Ám\u001Eó\u000C\u008A0"),
                new string[] { entries.Count.ToString(DecodeString("H=", "Ò3v\u0089\u00A0¨ËåRVð")) }), 40d);

            // 10. Event rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                IEnumerable<SyncEvent> events = connection.EnumeratePendingForExport<SyncEvent>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Events))
                {
                    entries = JsonLinesWriter.Write(events, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("ÓåÔÄÀÍî\u0082¶¥³\u0091\u009E\u0094\u009CFnkyxgOWQQ/9=4\u000C\u001A", "\u0085gaH2Ìéu"),
                                new string[] { count.ToString(DecodeString("Î·", "")) }), 40d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncEvent>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("ÑãÒÆÂÃÛ¡ì", "\u001B\u0089³<Ç!"), $"{entries.Count:#,0}", DecodeString("\u007F \u0004\u0011\u0017æÍõñ÷ËÅÇÓ®¦¼", "")),
                364);
            progressCallback(Localizer.GetText(DecodeString("", "¶\u0006\u000C\u000Fº"),
                new string[] { entries.Count.ToString(DecodeString("<I", "N\u0096ALRq")) }), 40d);

            // 11. Event link rows
            using (BrainConnection connection = brainManager.GetConnection(session.BrainId))
            {
                IEnumerable<SyncEventLink> eventLinks = connection.EnumeratePendingForExport<SyncEventLink>(session.SyncContext);
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.EventLinks))
                {
                    entries = JsonLinesWriter.Write(eventLinks, writer, count =>
                    {
                        if (count % 10 == 0)
                        {
                            progressCallback(Localizer.GetText(
                                DecodeString("(\u000C\u000Bíûä¹ÛÝÜÜÈµ\u00AD«\u0090´\u0081\u0087\u0096°o{{wsGNA", ""),
                                new string[] { count.ToString(DecodeString("ù\u008E", "")) }), 40d);
                        }
                    });
                }
            }
            MarkPendingExportEntries<SyncEventLink>(session, entries);
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("HlkM[DRZe", ""), $"{entries.Count:#,0}", DecodeString("Î³\u0095agvPNTZTR /\"", "«:&â$e\u0005")),
                382);
            progressCallback(Localizer.GetText(DecodeString("", "å½ù\u0005Ù\u0083"),
                new string[] { entries.Count.ToString(DecodeString("\u0084á", "\u009FgçÛ¦>")) }), 40d);

            // 12. Sync units
            using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.SyncUnits))
            {
                // Sync units are written without a progress callback and are not marked, since
                // they come from the caller rather than from the brain's pending records.
                JsonLinesWriter.Write(syncUnits, writer);
            }
            logger.Log(LogLevel.Info, session,
                string.Concat(DecodeString("4\0\u000FéÿàþÆ\u0089", ""), $"{syncUnits.Count}", DecodeString("", "'ÚTÎðÅü5L´\u0085")),
                391);

            // Step 12 stopped at 40 percent. Packing reports between 40 and 70 percent, and this
            // message marks the start of it.
            progressCallback(Localizer.GetText(DecodeString("ãÕÄÔ°½þ\u0092¦\u0095\u0083\u0081\u008EgmRe\u007FLBrY\"-<%", ""), 0, false), 41d);
            // Attachment contents go in first, then the staged record files. Disposing the stream
            // at the end of this block finishes the archive, and the hash below depends on that.
            using (ZipOutputStream zip = syncStore.CreateZipStream(session.ExportId, ExportFolder.Staging))
            {
                // Tracks entry names already written so that two attachments mapping to the same
                // path never produce duplicate ZIP entries.
                var packedNames = new HashSet<string>();
                int packedCount = 0;
                foreach (SyncAttachment attachment in attachmentsToPack)
                {
                    // Each blob is disposed at the end of its iteration, including when a missing
                    // file takes the continue path.
                    using (BlobReadResult blob = blobStore.OpenAttachment(session.BrainId, attachment))
                    {
                        // A missing file gets ExcludedMissing and is skipped before the counter
                        // increment. The progress count therefore covers only attachments whose
                        // content exists, and the final percentage can stay below 70.
                        if (!blob.Exists)
                        {
                            brain.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
                            logger.Log(LogLevel.Error, session,
                                string.Concat(
                                    DecodeString("½p\u007FwtPSG[[c>>x>\u0002\tT:öýñôöÈÉÝÎáª£¹¿Ä\u009F\u009DÙ`zl~tRN\u001E\u0019\"2:u(\u000B\u000FQ\u001A\u0013éï´ÿÍÌÃ\u0097Ðª¸ó¿\u0099\u0081\u009C\u0082Ó%EW \u0001", "ãi}2t4\u000E\u0090"),
                                    $"{attachment.Id}",
                                    DecodeString("", ""),
                                    attachment.Location),
                                408);
                            continue;
                        }

                        string entryName;
                        // Every entry name starts with the attachment's SourceId. Internal files
                        // and folders go under the attachments folder. Notes assets, resources and
                        // documents go under the notes folder, and a document always takes the
                        // fixed notes file name. Any other type uses its Location directly.
                        if (attachment.Type == AttachmentType.InternalFile || attachment.Type == AttachmentType.InternalFolder)
                        {
                            entryName = string.Concat($"{attachment.SourceId}", DecodeString("2", "Úî\nI$)i\u009ET"), ArchiveLayout.AttachmentsFolder, DecodeString("i", "\u0087P\u0007g"), attachment.Location);
                        }
                        else if (attachment.Type == AttachmentType.NotesAsset)
                        {
                            entryName = string.Concat($"{attachment.SourceId}", DecodeString("ö", ""), ArchiveLayout.NotesFolder, DecodeString("f", "ÁûFEÒ"), ArchiveLayout.NotesAssetsFolder, DecodeString(":", ""), attachment.Location);
                        }
                        else if (attachment.Type == AttachmentType.NotesResource)
                        {
                            entryName = string.Concat($"{attachment.SourceId}", DecodeString("3", "3\u009CPûL¡ÇIç"), ArchiveLayout.NotesFolder, DecodeString("t", ";U`jñ"), attachment.Location);
                        }
                        else if (attachment.Type == AttachmentType.NotesDocument)
                        {
                            entryName = string.Concat($"{attachment.SourceId}", DecodeString("k", "\"¬\u0002sÞ,9"), ArchiveLayout.NotesFolder, DecodeString("h", ""), ArchiveLayout.NotesFileName);
                        }
                        else
                        {
                            entryName = string.Concat($"{attachment.SourceId}", DecodeString("+", "ÓS¸$É\u0003vÇo"), attachment.Location);
                        }

                        // The lookup uses the default ordinal, case-sensitive comparer, so names
                        // differing only in letter case are both packed.
                        if (packedNames.Contains(entryName))
                        {
                            logger.Log(LogLevel.Warn, session,
                                string.Concat(
                                    DecodeString("¦m{2|NS\\L\u001C\"&#=>\u0002\u0014T\u001Eúàããí\u009F\u008C", "QY}Ô\u008Fjù#"),
                                    entryName,
                                    DecodeString("\u00ADªÕíïÊÄ×Ú¶¬ð¶ª\u0091\u008D\u0090\u0092ol~c>WIPU3,o02\u0016K\u0013\rôæíýñÆÄÅ\u0098", ""),
                                    $"{attachment.Id}",
                                    DecodeString("\u0018", "2©µ\u0095KÈ»!y¶")),
                                437);
                        }
                        else
                        {
                            // The name is claimed before compression is chosen, so any later
                            // attachment producing the same name is treated as a duplicate.
                            packedNames.Add(entryName);

                            int compressionLevel = 6;

                            ArchiveLockMode lockMode = settings.ArchiveMode;
                            if (lockMode == ArchiveLockMode.Locked || lockMode == ArchiveLockMode.LockedNoEncryption)
                            {
                                // Path.GetExtension keeps the leading dot. For an entry name
                                // ending in Report.PDF the value compared is .pdf. A name without
                                // an extension yields an empty string and keeps level 6.
                                string extension = Path.GetExtension(entryName).ToLower();
                                if (SupportedTextExtensions.Contains(extension))
                                {
                                    compressionLevel = 0;
                                }
                            }

                            // The blob's stream is copied into a new ZIP entry under the computed
                            // name at the chosen level.
                            ArchiveLayout.AddEntry(zip, entryName, blob.Stream, compressionLevel);
                        }

                        // Set once the blob exists and the name check has run.
                        brain.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
                    }

                    // Counts attachments that got past the missing-file check; it drives progress
                    // only.
                    packedCount++;
                    // Example: with 200 attachments to pack, the 50th reports 40 + 50 / 200 * 30 =
                    // 47.5 percent. The cast to double avoids integer division. The divisor is
                    // non-zero because the loop is running.
                    if (packedCount % 10 == 0)
                    {
                        progressCallback(Localizer.GetText(DecodeString("", ""), new string[]
                        {
                            packedCount.ToString(DecodeString("4±", "")),
                            attachmentsToPack.Count.ToString(DecodeString("¾Ç", "/\u0012ØÖ\u0085º"))
                        }), 40d + (double)packedCount / attachmentsToPack.Count * 30d);
                    }
                }

                logger.Log(LogLevel.Info, session,
                    string.Concat(DecodeString("¾{z~jkCI\u0014", "\u000F}´º\\¦ÕÒîîR-"), $"{packedCount}", DecodeString("", "\u0004ñ+8\u009D")),
                    466);

                // Written only after packing so that the attachment file states in the brain
                // record are complete before it is staged and added.
                using (StreamWriter writer = syncStore.CreateWriter(session.ExportId, ExportFolder.Staging, ArchiveEntryNames.Brain))
                {
                    JsonLinesWriter.Write(new SyncBrain[] { brain }, writer);
                }

                // Every name here was staged earlier in this call. The brain record is added
                // first, and the rest follow in this fixed order at compression level 6.
                foreach (string stagedEntry in new string[] {
                    ArchiveEntryNames.Brain, ArchiveEntryNames.Files,
                    ArchiveEntryNames.Thoughts, ArchiveEntryNames.Links,
                    ArchiveEntryNames.Attachments, ArchiveEntryNames.ChatChannelRoles,
                    ArchiveEntryNames.UserData, ArchiveEntryNames.TypeDefinitions,
                    ArchiveEntryNames.Tags, ArchiveEntryNames.TagLinks,
                    ArchiveEntryNames.SyncUnits, ArchiveEntryNames.Events,
                    ArchiveEntryNames.EventLinks })
                {
                    AddStagedEntry(zip, session.ExportId, stagedEntry);
                }

                logger.Log(LogLevel.Info, session,
                    DecodeString("ÞÈíç\u0090Ñ×©©\u00A0ú\u0080\u008C\u008B\u0093\u0099%x|:N][FH0", "¦ðÖ&ýïí`\u0008D"),
                    494);
            }

            // The reported path is in the output folder of the same export id.
            result.ArchivePath = syncStore.GetFilePath(session.ExportId, ExportFolder.Output, ArchiveLayout.ArchiveFileName);

            // Opened only after the ZIP stream has been disposed, so the hash covers the finished
            // archive.
            using (Stream archiveStream = syncStore.OpenStream(session.ExportId, ExportFolder.Output, ArchiveLayout.ArchiveFileName,
                FileAccess.Read, 0L, 0L))
            {
                result.ArchiveHash = HashUtil.ComputeHash(archiveStream);
            }

            return result;
        }

        /// <summary>
        /// Copies a staged file into the ZIP under its own staged name at level 6. Entry names
        /// inside the archive therefore match the staging file names.
        /// </summary>
        private void AddStagedEntry(ZipOutputStream zip, Guid exportId, string entryName)
        {
            using (Stream stream = syncStore.OpenStream(exportId, ExportFolder.Staging, entryName, FileAccess.Read, 0L, 0L))
            {
                ArchiveLayout.AddEntry(zip, entryName, stream, 6);
            }
        }

        /// <summary>
        /// XORs each character of value with (seed + 7 * i) % 255, where seed is the sum of the
        /// first four key characters. Only those four characters affect the result. Example: with a
        /// seed of 100, positions 0, 1 and 2 use 100, 107 and 114. The mask always stays between 0
        /// and 254. Because XOR undoes itself, applying the method twice with the same key restores
        /// the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
            }
            return new string(chars);
        }
    }
}
