/*
 * Builds a sync package for one brain by exporting each changed record type to its own staging
 * JSON file, then packing the attachment files and those JSON files into a zip. Export runs the
 * record types in a fixed sequence; each step opens its own connection, writes the changes since
 * the brain's sync point, checks the written count against the database with VerifyWrittenCount,
 * logs the total and reports progress. The attachment step also decides which attachment files go
 * into the zip and records each file's outcome in a manifest that is shared with the packing step.
 * After the zip is closed, the package's location and hash are returned in the result.
 */
using ICSharpCode.SharpZipLib.Zip;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio.Utilities;
using WelreLio.DataExchange.Blobs;
using WelreLio.DataExchange.Files;
using WelreLio.DataExchange.Model;
using WelreLio.DataExchange.Storage;

namespace WelreLio.DataExchange.Export
{
    /// <summary>
    /// Holds no per-export state, so each Export call builds its own manifest, result and
    /// written-item lists; the injected stores and connection manager are shared across calls.
    /// </summary>
    public class SyncPackageExporter
    {
        /// <summary>
        /// Extensions whose attachment entries are stored without compression (level 0) when the
        /// attachments mode includes all files; each entry is compared with the lowercased value
        /// from Path.GetExtension, which includes the leading dot.
        /// </summary>
        private static readonly string[] StoreOnlyExtensions = { Unscramble("\u0007YDQ", ""), Unscramble("\u0083ÞË¥", ""), Unscramble(";qS\u001E", "zSaåÑ\u008B"), Unscramble("", "å=û<æ¾é\u0086iÌ°ã"),
                                                           Unscramble("d&9)", "G®\u001A:-\u0097Ò\u000B03"), Unscramble("\u009EÀÛ§¼", "¢zPCU"), Unscramble("\u0085ÈÐ°", "¶%¬#ø\u00ADO\u0093-") };

        private readonly IDataExchangeLogger _logger;
        private readonly SyncSettings _settings;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly IBrainFilePathResolverFactory _filePathResolverFactory;
        private readonly ICoreBlobStore _blobStore;
        private readonly ISyncDataStore _syncDataStore;

        /// <summary>
        /// Registers the code page encoding provider once per process, before any instance exists,
        /// so that Encoding can resolve non-Unicode code pages while data is written.
        /// </summary>
        static SyncPackageExporter()
        {
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Only stores the collaborators; the logger is created here from the provider with a fixed
        /// category name, so every log line of an instance shares that category.
        /// </summary>
        public SyncPackageExporter(SyncSettings settings, ICoreBlobStore blobStore, ISyncDataStore syncDataStore,
            IBrainDataConnectionManager connectionManager, IBrainFilePathResolverFactory filePathResolverFactory, IDataExchangeLoggerProvider loggerProvider)
        {
            _settings = settings;
            _connectionManager = connectionManager;
            _filePathResolverFactory = filePathResolverFactory;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _logger = loggerProvider.CreateLogger(Unscramble("@sGkBVW+b\u00105\u0013\rA2\u001Cðê×áÃÏÏÛÛ¦ä\u009B«°\u0088¨\u008C\u008Blxe}m", "Ð\u009AåÂîj"));
        }

        /// <summary>
        /// Reports, without throwing, when the database holds a different number of rows matching
        /// the items just written; a mismatch is logged as a warning and the export carries on.
        /// </summary>
        private void VerifyWrittenCount<T>(BrainSyncContext brain, List<WrittenItem> written) where T : SyncEntity
        {
            // With no new sync point (DateTime.MinValue) every written item is checked; otherwise
            // only items modified or deleted at or after the new sync point minus the tolerance.
            // For example, with a sync point of 12:00:00 and a tolerance of 2 seconds, an item
            // modified at 11:59:59 is checked and one modified at 11:59:57 is not.
            IEnumerable<WrittenItem> toCheck = (brain.SyncPoint.NewSyncPointDateTime == DateTime.MinValue) ? written : written.Where(item => item.ModifiedAt >= brain.SyncPoint.NewSyncPointDateTime - SyncConstants.VerificationTolerance || item.DeletedAt >= brain.SyncPoint.NewSyncPointDateTime - SyncConstants.VerificationTolerance);
            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                // toCheck is a deferred query, so Count() here and CountMatching below each run
                // the filter over the written list separately.
                int expected = toCheck.Count();
                int found = connection.CountMatching<T>(brain, toCheck);
                if (found != expected)
                {
                    _logger.Log(ExchangeLogLevel.Warn, brain,
                        Unscramble("", "@G\u009A³x«Á :") + $"{expected:#,0}" + Unscramble("\u008B××´®º¼¹\u0090ÆÑ\u009Aus.tzEORLZ\"m", "½\u0093»\u009EÂªW") + $"{found:#,0}" + Unscramble("Þ", ""));
                }
            }
        }

        /// <summary>
        /// Reverses a character-wise XOR: applying it twice with the same key returns the input
        /// text. It reads the first four characters of the key and returns an empty string for
        /// empty text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the first four key characters, wrapped to 16 bits by the char
            // cast; the remaining key characters are ignored.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each character is XORed with (seed + i * 7) %
                // 255. For a seed of 400 at i = 2 that is (400 + 14) % 255 = 159, so the mask is
                // below 255 and differs for every position.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Iterator method, so the connection is opened on the first MoveNext and stays open until
        /// the caller finishes or disposes the enumeration; here that is while SyncJsonWriter
        /// writes the thoughts file.
        /// </summary>
        private IEnumerable<ThoughtRecord> ReadNamedThoughts(BrainSyncContext brain)
        {
            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                foreach (ThoughtRecord thought in connection.ReadChanges<ThoughtRecord>(brain.SyncPoint))
                {
                    // Thoughts without a name are logged by Id and left out of the output, so they
                    // are also absent from the written list that VerifyWrittenCount later checks.
                    if (thought.Name == null)
                    {
                        _logger.Log(ExchangeLogLevel.Warn, brain,
                            Unscramble("", "") + $"{thought.Id}");
                    }
                    else
                    {
                        yield return thought;
                    }
                }
            }
        }

        /// <summary>
        /// Convenience overload that exports with an empty extra-records list.
        /// </summary>
        public SyncExportResult Export(BrainSyncContext brain, bool light, Action<string, double> progress)
        {
            return Export(brain, new List<ExtraRecord>(), light, progress);
        }

        /// <summary>
        /// Produces the package in a fixed order: thoughts, record sets A and B, attachments, C,
        /// user records, D to H, then extra records, then the zip. The progress callback receives a
        /// message and a percentage that rises from 10 to 70 across these steps. Any exception from
        /// a store or connection stops the export without a result.
        /// </summary>
        public SyncExportResult Export(BrainSyncContext brain, List<ExtraRecord> extraRecords, bool light, Action<string, double> progress)
        {
            SyncExportResult result = new SyncExportResult();
            List<WrittenItem> written;
            // The manifest is filled in during the attachment and packing steps and is written
            // only after every attachment has been processed, so its file states are complete when
            // it is zipped.
            SyncManifest manifest = new() { BrainId = brain.BrainId, ExchangeFormatVersion = 5 };
            List<AttachmentRecord> attachmentsToPack;

            // Each record type is written to its own file in the staging folder for this sync id;
            // the packing step later reads these files back by the same names.
            using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.Thoughts))
            {
                // The written list returned by each Write call is reused for the verification and
                // the log total; each later step replaces it.
                written = SyncJsonWriter.Write(ReadNamedThoughts(brain), writer,
                    (count) =>
                    {
                        // The callback receives the running count of written items; progress is
                        // reported on every tenth item, so 25 items produce updates at 10 and 20
                        // only, followed by the final total below.
                        if (count % 10 == 0) progress(SyncText.Format(Unscramble("âÖÅÓ±¾ÿ\u009D§\u0096\u0082\u0086\u008FfnEppSJ\\O1", "²é\u0093wi{è³:¶V"), new[] { count.ToString(Unscramble("\\)", "^ã¤+\u0085\u0013{½óË")) }), 10d);
                    });
            }
            // Runs after the writer is disposed, on a new connection, so the count compares the
            // finished file's items with the database.
            VerifyWrittenCount<ThoughtRecord>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("ìÈÇÑ·¸¶¾Á", "Î,v8ÁªB`üîyà\u0005\"") + $"{written.Count:#,0}" + Unscramble(" SfziDBEK", "s2\u0006T¡ä'"));
            progress(SyncText.Format(Unscramble("", "\u008EãW×\u0013ðÁÆ\u00815ÜcÊ"), new[] { written.Count.ToString(Unscramble("o\u0018", ">Âþ!'`2bÍ")) }), 10d);

            // The connection stays open while the writer enumerates the records, because
            // ReadChanges may return a lazy sequence bound to it.
            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordA>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsA))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("¶\u0082rfbc0`TCU3<*2\u0011\r\u0005\u0019\n", "\u001Fèøò%-1\u00AD\u0003êK\u00188\u009Cê|¶"), new[] { count.ToString(Unscramble("]*", "")) }), 20d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordA>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("HlkM[DRZe", "\u0015zK2åÍ¯\u0096ç¬8_\u00AD\u009C") + $"{written.Count:#,0}" + Unscramble("", "ù\u0012éÔT\u0095! Ó\u00A0_~Z©"));
            progress(SyncText.Format(Unscramble("÷Á°¨¼¡ò¦\u0092\u0081\u0097rskqPJDZK", "Ý:%uub´\u001D&ïzLZx"), new[] { written.Count.ToString(Unscramble("Ð\u0095", "M¸¼Û±~¶<þa\u001As")) }), 20d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordB>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsB))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("", "\u00AD!'«\u001A¹^@Eìlí\u000F"), new[] { count.ToString(Unscramble(">G", "¾½²A\u000B\u0098âN")) }), 25d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordB>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("z>=;)\u0016\u000C\u0014W", "\u0085Çj\u0087*63]") + $"{written.Count:#,0}" + Unscramble("[Ñìäã÷ËËÀ", "ê\u001BÔ\u00A0@Y"));
            progress(SyncText.Format(Unscramble("", "xÇ\u00A0òì\u0083÷\u00985Ô¼ð\\\n"), new[] { written.Count.ToString(Unscramble("þ\u0087", "Öo>,pHþp\u0091î")) }), 25d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                // Materialised into a list because it is searched, extended, sorted and filtered
                // several times below.
                var attachments = connection.ReadChanges<AttachmentRecord>(brain.SyncPoint).ToList();
                var mode = _settings.AttachmentsMode;
                // Only the All and AllIncludeHistory modes pull in the brain's explicit attachment
                // inclusions and, further down, allow store-only compression.
                bool includesAll = mode == SyncAttachmentsMode.All || mode == SyncAttachmentsMode.AllIncludeHistory;

                if (includesAll && brain.AttachmentInclusions != null)
                {
                    var missingIds = new List<Guid>();
                    foreach (var inclusionId in brain.AttachmentInclusions)
                    {
                        // An inclusion already among the changed attachments is only logged, so it
                        // is not fetched a second time; the others are collected and fetched by Id
                        // in one call.
                        if (attachments.Any(i => i.Id == inclusionId))
                        {
                            _logger.Log(ExchangeLogLevel.Info, brain,
                                Unscramble("\u0095\u0084\u0084\u009E\u008Aiii5nF\\TJKf?1*\u0017\u000C\u0003\u0003^ããáºàÜÛ×Þ¬¦··\u0094Ç", "Euy¨oFA\t\u0094ô") + $"{inclusionId}" + Unscramble("û\u0080\u008C\u0093\u0096\u008Buh4rV\tYD\u001E$ !?\0\u000C\u0016V\råùæ¹ÏÁ\u008EÁÔ¦êµ½³\u0092\u008CÚ", ""));
                        }
                        else
                        {
                            missingIds.Add(inclusionId);
                        }
                    }
                    // The Ids go through a HashSet, so an Id listed twice in the inclusions is
                    // requested only once.
                    var fetched = connection.ReadByIds<AttachmentRecord>(new HashSet<Guid>(missingIds));
                    attachments.AddRange(fetched);
                }

                // Sorting by Id makes the written attachments file and the packing order
                // independent of the order in which changes and inclusions were read.
                attachments = attachments.OrderBy(i => i.Id).ToList();

                // Attachments without a location are flagged on the result and logged, but they
                // are still written and remain candidates for packing.
                var withoutLocation = attachments.Where(i => i.HasNoLocation()).ToList();
                if (withoutLocation.Count > 0)
                {
                    result.HasAttachmentsWithoutLocation = true;
                    foreach (AttachmentRecord attachment in withoutLocation)
                    {
                        _logger.Log(ExchangeLogLevel.Warn, brain,
                            Unscramble("òÒ®¬ð±±\u0097Ì²\u008Evhs\u007Fs@BG\u001A", "\u0003ç\u008D<0V%¼Øð.½WØ") + $"{attachment.Id}" +
                            Unscramble("\u0089ØÖÍå¥¿¶\u0084\u008F\u008E\u009AÝfdrh@K[SO7k;7@\u000E\u001A\u0006\\íëüý¥\u0086", "") + attachment.Location);
                    }
                }

                // Only stored files are measured; a location longer than 150 characters sets the
                // result flag, and all such paths are logged together in a single warning.
                var longPaths = attachments.Where(i => i.IsStoredFile && i.Location.Length > 150).ToList();
                if (longPaths.Count > 0)
                {
                    result.HasLongAttachmentPaths = true;
                    var details = new StringBuilder();
                    foreach (AttachmentRecord attachment in longPaths)
                    {
                        details.Append(Unscramble("", "ï+¬\u00068Í") + attachment.SourceId.ToString() + Unscramble("×Þ+-4KC]X\r\u001E", "¦æ¸±þ\u001F¶Æ") + attachment.Location + Unscramble("\0", "\u0001BlZò\u0012U×"));
                    }
                    string detailText = details.ToString();
                    _logger.Log(ExchangeLogLevel.Warn, brain,
                        Unscramble("ÎüúÏÒÀÁÙ±¯µø", ")Îù\u0099úÒ") + $"{longPaths.Count}" + Unscramble("ò°\u008E\u0093\u008B\u0087\u0092eg2xTSOVT./?,,F\u001A\u001D\u000Fê©üøðÂ\u008CÃÛµ\u00A0¼ì×", "") + detailText);
                }
                // Every attachment record is written here, before the light or full filter below,
                // so the attachments file also lists records whose files are not packed.
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.Attachments))
                {
                    written = SyncJsonWriter.Write(attachments, writer, count =>
                    {
                        if (count % 10 == 0) progress(SyncText.Format(Unscramble("", ":ô\u0099¨Ë\u0016çÈZþ"), new[] { count.ToString(Unscramble("õò", "½ß°m\u009C©")) }), 34d);
                    });
                }
                // In a light export, attachments not marked for light sync are recorded in the
                // manifest as ExcludedLight; a full export selects by IncludeInSync and leaves the
                // unselected ones out of the manifest.
                if (light)
                {
                    attachmentsToPack = new List<AttachmentRecord>();
                    foreach (AttachmentRecord attachment in attachments)
                    {
                        if (attachment.IncludeInLight) attachmentsToPack.Add(attachment);
                        else manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedLight;
                    }
                }
                else
                {
                    attachmentsToPack = attachments.Where(i => i.IncludeInSync).ToList();
                }
            }
            // Verification runs after the connection above is disposed and checks all written
            // attachment records, not only the ones chosen for packing.
            VerifyWrittenCount<AttachmentRecord>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("\\XWAGH&.q", "e\u009Aò&¬C") + $"{written.Count:#,0}" + Unscramble("", "<ß¼Ë%âÓ\u0092&Ú\\Ì¼\u0087"));
            progress(SyncText.Format(Unscramble("", "×+xÑ\u0083\u0014ÂÍb"), new[] { written.Count.ToString(Unscramble("È½", "3Yýû\u008DÍ±\rê")) }), 34d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordC>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsC))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("", "¤CVåpÎ§"), new[] { count.ToString(Unscramble(" E", "\n^\u0088}Pöó!3")) }), 36d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordC>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("ÛÝÜÜÈµ\u00AD«ö", "") + $"{written.Count:#,0}" + Unscramble("", "Þ½ãHÄ»èçÜn\u0098"));
            progress(SyncText.Format(Unscramble("óÅ´¤\u00A0\u00ADÎ¢\u0096\u0085\u0093v\u007Fw}mHJ\\Z*)0,6\t\u00038\u0014åú", "Ð]\u0011wàð»÷\u0016Ï>"), new[] { written.Count.ToString(Unscramble("å\u0082", "ÊXN:\u001CâDô\u0080")) }), 36d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                // Records with an empty UserId are dropped before writing, so they appear neither
                // in the file nor in the verification.
                var records = connection.ReadChanges<UserRecord>(brain.SyncPoint).Where(record => record.UserId != Guid.Empty);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.UserRecords))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("ÉëêÎÚÛ\u0098ø¼»½«\u0094\u0082\u008A·\u008Eeb|LSB\\F", "Çgöf>ô\u009CqPTÓ\u0001"), new[] { count.ToString(Unscramble("$A", "")) }), 37d);
                        });
                }
            }
            VerifyWrittenCount<UserRecord>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("", "") + $"{written.Count:#,0}" + Unscramble("", ""));
            progress(SyncText.Format(Unscramble("4\0\u000FéÿàµçÑÀØÌ±©·\u0098\u0093\u0089\u0086\u0098¨viai", "Ù\u0099w\u0086<ñ¹"), new[] { written.Count.ToString(Unscramble("\t~", "\u001CB\u0089_÷:¸÷s")) }), 37d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordD>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsD))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("ÝçÖÂÆÏì\u008C¨§±\u0097\u0098\u0096\u009EQp~tNJE]N2", "ù\u001E·È>\u0004"), new[] { count.ToString(Unscramble("ôñ", "")) }), 38d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordD>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("ìÈÇÑ·¸¶¾Á", "") + $"{written.Count:#,0}" + Unscramble("H<\u000F\u0013çÛýðÎÓÝ", "U¿\u0095½HV\u0089¦"));
            progress(SyncText.Format(Unscramble("", "\u0092\u008C¡Ôó¨NÖ"), new[] { written.Count.ToString(Unscramble("\u0019n", "¯ç~A÷ý")) }), 38d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordE>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsE))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("hLK-;$y\u001B\u001D\u001C\u001C\u0008õíëÂòÉÉÁÍ¯©«¦", "\u000F¬0A"), new[] { count.ToString(Unscramble("\u008Dú", "õé1²\u00ADB")) }), 39d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordE>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("", "ÄàVÆ\u009E\u000BQ") + $"{written.Count:#,0}" + Unscramble("", ""));
            progress(SyncText.Format(Unscramble("", ""), new[] { written.Count.ToString(Unscramble("\u0013T", "f{M.G&ÊüÔ(")) }), 39d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordF>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsF))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("\u000E*)\u000F\u0015\u001A[9ûúþêëÃÉ÷Ú®¬¾³¿\u0097©\u0085\u009Fl}c", "É\u009D`\u0083|"), new[] { count.ToString(Unscramble("U\u0012", "")) }), 40d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordF>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("ïÉÈÐ´¹±¿Â", "a-\u008E\u008DO") + $"{written.Count:#,0}" + Unscramble("", "o»Å¼¦OwA"));
            progress(SyncText.Format(Unscramble("", "³>\u008Bëµ\u0018R-Ëî<"), new[] { written.Count.ToString(Unscramble("f\u001F", "")) }), 40d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordG>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsG))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("", ")äXÅJå_û}»\u0019\u00AD"), new[] { count.ToString(Unscramble("¾Ç", "Wµ8«")) }), 40d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordG>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("", "û¾4òa¼O3®`") + $"{written.Count:#,0}" + Unscramble("-RrGETs[#%=3\u0015\u0001\0\u0018\u000E", "ú\u00ADêy"));
            progress(SyncText.Format(Unscramble("", ""), new[] { written.Count.ToString(Unscramble("¸Í", "")) }), 40d);

            using (BrainDataConnection connection = _connectionManager.OpenConnection(brain.ConnectionKey))
            {
                var records = connection.ReadChanges<SyncRecordH>(brain.SyncPoint);
                using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.RecordsH))
                {
                    written = SyncJsonWriter.Write(records, writer,
                        (count) =>
                        {
                            if (count % 10 == 0) progress(SyncText.Format(Unscramble("LhgqWX\u001D\u007F98 $)\u0001\u000F4\u0010åëêÜòÐÞÐÖÜ£¾", ""), new[] { count.ToString(Unscramble("ðõ", "\u0086ÎC&ö¤\u009D,*")) }), 40d);
                        });
                }
            }
            VerifyWrittenCount<SyncRecordH>(brain, written);
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("", "%.âµÇ\u0003\u0013c\u00A0¡") + $"{written.Count:#,0}" + Unscramble("", ""));
            progress(SyncText.Format(Unscramble("\\XWAGHm\u000F)(0\u0014\u0019\u0011\u001FÄàõûúìÂÀÎ\u00A0¦¬³®", ""), new[] { written.Count.ToString(Unscramble("pu", "À=\u000B5Oc\u009BäÂ")) }), 40d);

            // Extra records are written as supplied, with no progress callback and no verification
            // against the database; the log reports the list's count.
            using (StreamWriter writer = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.ExtraRecords))
            {
                SyncJsonWriter.Write((IEnumerable)extraRecords, writer);
            }
            _logger.Log(ExchangeLogLevel.Info, brain,
                Unscramble("lHGQ786>A", "]\u001Eý¯´") + $"{extraRecords.Count}" + Unscramble("i\u0012%?\u000C\u00022\u0019âíüåØÊßÀÐ¥´", ""));

            progress(SyncText.Format(Unscramble("VbQG]B\u0013\u00013\"6\u0012\u0013\u000B\u0011>ñëøöÞÅÎÑÈ±", "\u000BUÐáÜæK:\u008F>£8\u008A"), 0, false), 41d);
            // The zip stream receives the attachment files first and then the JSON files; it is
            // closed at the end of this block, before the package is read back below.
            using (ZipOutputStream zip = _syncDataStore.CreateZipStream(brain.SyncId, SyncFolderKind.Staging))
            {
                // Tracks entry names already added, because two attachments can map to the same
                // path in the zip.
                HashSet<string> entryNames = new HashSet<string>();
                int packed = 0;
                // Each blob is opened and disposed per attachment, so at most one attachment
                // stream is open at a time.
                foreach (AttachmentRecord attachment in attachmentsToPack)
                {
                    using (AttachmentBlob blob = _blobStore.OpenAttachment(brain.ConnectionKey, attachment))
                    {
                        // A missing blob is marked ExcludedMissing and logged as an error;
                        // continue skips the packed counter, so missing files are not counted in
                        // the packed total or the progress.
                        if (!blob.Exists)
                        {
                            manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.ExcludedMissing;
                            _logger.Log(ExchangeLogLevel.Error, brain, Unscramble("ÒîÕÍÂÆÉ\u00AD¥µù\u0094\u0088Î\u0094\u0098`+SmTFM]Q&$%x=\n\u0002\u0016[öæ°öìÆÄÚÌ¤äï´¨\u0090Ë\u0086\u0091d(mzrF\u000BVV%4n;3\u0017J\u0014\0\u0016õùº»ëí\u008A\u0097", "") + $"{attachment.Id}" + Unscramble("AT7íêñã÷ÊÂ\u0089\u009A", "\u0082\u0099\rDsÉ") + attachment.Location);
                            continue;
                        }
                        string entryName;
                        // The entry path starts with the attachment's SourceId, followed by a
                        // folder chosen by type: files and folders under the files folder, icons
                        // under the data and icon folders, data items under the data folder, notes
                        // at a fixed notes file name in the data folder, and any other type
                        // directly by location.
                        if (attachment.Type == AttachmentType.File || attachment.Type == AttachmentType.Folder)
                        {
                            entryName = $"{attachment.SourceId}" + Unscramble("~", "") + SyncZip.FilesFolderName + Unscramble("Æ", "ß\u009BX\u00168") + attachment.Location;
                        }
                        else if (attachment.Type == AttachmentType.Icon)
                        {
                            entryName = $"{attachment.SourceId}" + Unscramble("Ï", "óñ«O\u0094|{#oá\u00AD") + SyncZip.DataFolderName + Unscramble("¦", "é½b\u007F3\"À\u000Fù") +
                                  SyncZip.IconFolderName + Unscramble("³", "ex6\u0088ºóÄï¤[\u0001×Véé") + attachment.Location;
                        }
                        else if (attachment.Type == AttachmentType.DataItem)
                        { entryName = $"{attachment.SourceId}" + Unscramble("\"", "¹?\u0097|m¾r¹X") + SyncZip.DataFolderName + Unscramble("¬", "") + attachment.Location; }
                        else if (attachment.Type == AttachmentType.Notes)
                        {
                            entryName = $"{attachment.SourceId}" + Unscramble("ä", "± 4Å|\u0090") + SyncZip.DataFolderName + Unscramble("¥", "®A\u00A0ùïÔã\u0095") +
                                  SyncZip.NotesFileName;
                        }
                        else
                        { entryName = $"{attachment.SourceId}" + Unscramble("û", "ú\u0089pß_Þ',") + attachment.Location; }
                        // A duplicate name is logged and its content is not added, yet the line
                        // after this branch still marks the attachment as Included in the
                        // manifest.
                        if (entryNames.Contains(entryName))
                        {
                            _logger.Log(ExchangeLogLevel.Warn, brain,
                                Unscramble("", "\u0015CH½o§£üÎ\u0093") + entryName + Unscramble("¿¸ÛÓÝØÒ¡¨¤²þ\u0084\u0098\u0087\u009Baa}rpQ\u000CA_\"'=2}\u0002\u0004\0YáóúôÿËÇÔÖËæ", ";9+ñB¼") + $"{attachment.Id}" + Unscramble("¦", ""));
                        }
                        else
                        {
                            entryNames.Add(entryName);
                            // Level 6 is the default; level 0 stores the entry uncompressed.
                            int compressionLevel = 6;
                            var mode = _settings.AttachmentsMode;
                            bool includesAll = mode == SyncAttachmentsMode.All || mode == SyncAttachmentsMode.AllIncludeHistory;

                            if (includesAll)
                            {
                                // The extension is taken from the full entry name, so for notes it
                                // comes from the fixed notes file name rather than from the
                                // attachment's location.
                                string extension = Path.GetExtension(entryName).ToLower();
                                if (StoreOnlyExtensions.Contains(extension)) compressionLevel = 0;
                            }
                            SyncZip.AddEntry(zip, entryName, blob.Stream, compressionLevel);
                        }
                        manifest.AttachmentFileStates[attachment.Id] = AttachmentFileState.Included;
                    }
                    // Progress is reported on every tenth packed file and maps packing onto the
                    // range 40 to 70 percent: with 40 files to pack, the 20th reports 40 + (20 /
                    // 40) * 30 = 55.
                    packed++;
                    if (packed % 10 == 0)
                    {
                        progress(SyncText.Format(Unscramble("®\u008A\u0089nz{8X\\[]K4\"*\u0014(\u0017\u000B\u0012\u0010\u0012ããàÝËÅÕÄ", ""),
                            new[] { packed.ToString(Unscramble("ø\u008D", "9\u0095\u001AÍ¦")), attachmentsToPack.Count.ToString(Unscramble("óô", "8¶\u0008Æ¾Ëô2")) }),
                            40d + (packed / (double)attachmentsToPack.Count) * 30d);
                    }
                }
                _logger.Log(ExchangeLogLevel.Info, brain,
                    Unscramble("", "") + $"{packed}" + Unscramble("W?ñøòùÉÅÊØÉä\u008D»µ\u0085\u0094", "\u000Cê\u001Beðl~"));
                // Written to staging only now, after every attachment has an entry in
                // AttachmentFileStates, so the zipped manifest includes the Included and
                // ExcludedMissing states set during packing.
                using (StreamWriter manifestWriter = _syncDataStore.CreateTextWriter(brain.SyncId, SyncFolderKind.Staging, SyncFileNames.Manifest))
                {
                    SyncJsonWriter.Write((IEnumerable)new[] { manifest }, manifestWriter);
                }
                // The manifest is added first, followed by the record files in this listed order;
                // every file named here was written earlier in this call, with the manifest
                // written just above.
                foreach (string fileName in new[] { SyncFileNames.Manifest, SyncFileNames.Thoughts,
                                               SyncFileNames.RecordsA, SyncFileNames.RecordsB, SyncFileNames.Attachments,
                                               SyncFileNames.RecordsC, SyncFileNames.UserRecords, SyncFileNames.RecordsD,
                                               SyncFileNames.RecordsE, SyncFileNames.RecordsF, SyncFileNames.ExtraRecords,
                                               SyncFileNames.RecordsG, SyncFileNames.RecordsH })
                {
                    AddFileToZip(zip, brain.SyncId, fileName);
                }
                _logger.Log(ExchangeLogLevel.Info, brain, Unscramble("", ""));
            }
            // The location and hash are taken from the outbox folder after the zip stream has been
            // disposed, so the hash is computed over the finished package bytes.
            result.PackageLocation = _syncDataStore.GetFileLocation(brain.SyncId, SyncFolderKind.Outbox, SyncZip.PackageFileName);
            using (Stream package = _syncDataStore.OpenFile(brain.SyncId, SyncFolderKind.Outbox, SyncZip.PackageFileName, access: FileAccess.Read))
            {
                result.PackageHash = HashUtility.Compute(package);
            }
            return result;
        }

        /// <summary>
        /// Copies one staging JSON file into the zip under its own file name with compression level
        /// 6.
        /// </summary>
        private void AddFileToZip(ZipOutputStream zip, Guid syncId, string fileName)
        {
            using (Stream file = _syncDataStore.OpenFile(syncId, SyncFolderKind.Staging, fileName, FileAccess.Read))
            {
                SyncZip.AddEntry(zip, fileName, file, 6);
            }
        }
    }
}
