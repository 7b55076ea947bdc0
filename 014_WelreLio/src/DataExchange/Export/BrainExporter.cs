/*
 * Exports one brain job's records into an export directory by comparing two snapshot directories,
 * previous and current, one entity file at a time. Export writes a manifest holding the brain id,
 * then calls ExportEntities once per entity type in a fixed order. Each call fetches a set of
 * modified ids from a new connection, walks the two snapshot files of that type together through
 * MergeReader, and appends every current record that ShouldExport accepts. For attachments, a
 * callback then moves or copies the backing file into the export directory. Unless
 * ExportFiles.KeepWorkingFiles is set, both snapshot directories are deleted once every type has
 * been written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using WelreLio.DataExchange.Data;
using WelreLio.DataExchange.Files;
using WelreLio.DataExchange.Models;

namespace WelreLio.DataExchange.Export {
    
    /// <summary>
    /// The only state is the injected services. The three directory paths are asked of the provider
    /// again in Export and in every ExportEntities call, so the provider is expected to return the
    /// same paths for the same brain throughout one export.
    /// </summary>
    public class BrainExporter {

        private readonly BrainDirectoryProvider _directoryProvider;
        private readonly IBrainFilePathResolverFactory _resolverFactory;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly ThoughtExclusionService _exclusionService;
        private readonly IDataExchangeLogger _logger;

        public BrainExporter(BrainDirectoryProvider directoryProvider, IBrainFilePathResolverFactory resolverFactory, IBrainDataConnectionManager connectionManager, ThoughtExclusionService exclusionService, IDataExchangeLoggerProvider loggerProvider) {
            _directoryProvider = directoryProvider;
            _resolverFactory = resolverFactory;
            _connectionManager = connectionManager;
            _exclusionService = exclusionService;
            // The logger name is produced at run time by Unscramble rather than given as a
            // literal.
            _logger = loggerProvider.CreateLogger(Unscramble("", "<ê\u000CÑY\u008E?ø\u0013Ð"));
        }

        public void Export(BrainExportJob job) {
            _logger.Log(LogSeverity.Info, job, Unscramble("", "gñg`\u001B\tÑ-"));

            string previousDirectory = _directoryProvider.GetPreviousDirectory(job.Brain);
            string currentDirectory = _directoryProvider.GetCurrentDirectory(job.Brain);
            string exportDirectory = _directoryProvider.GetExportDirectory(job.Brain);
            // CreateDirectory does nothing if the directory already exists, and it has to run
            // before the manifest and entity writers open files inside it.
            Directory.CreateDirectory(exportDirectory);

            //the manifest tells the importer which brain the exported files belong to
            using (StreamWriter manifestWriter = new StreamWriter(Path.Combine(exportDirectory, ExportFiles.ManifestFileName), true)) {
                // The manifest carries only the brain id, serialized as a single JSON object.
                string manifestJson = JsonConvert.SerializeObject(new ExportManifest { BrainId = job.BrainId });
                manifestWriter.Write(manifestJson);
            }

            // Both resolvers are built once and captured by the attachment callback, so one
            // attachment maps to a source path under the current snapshot and a target path under
            // the export directory.
            BrainFilePathResolver currentResolver = _resolverFactory.Create(currentDirectory);
            BrainFilePathResolver exportResolver = _resolverFactory.Create(exportDirectory);
            // Only the Thought export receives this set. The other overloads pass an empty set,
            // and ShouldExport checks it only for Thought records.
            HashSet<Guid> excludedThoughtIds = _exclusionService.GetExcludedThoughtIds(job);

            ExportEntities<Thought>(job, ExportFiles.ThoughtsFileName, excludedThoughtIds);
            ExportEntities<Link>(job, ExportFiles.LinksFileName);
            ExportEntities<Note>(job, ExportFiles.NotesFileName);
            // The callback runs only after the attachment's line has been written. A record is
            // therefore exported even when its file is skipped here because of its type, a missing
            // source or a bad location.
            ExportEntities<Attachment>(job, ExportFiles.AttachmentsFileName, attachment => {
                //only attachments that are stored as files in welrelio folder are carried along
                if (attachment.Type == AttachmentType.Url || attachment.Type == AttachmentType.ExternalFile || attachment.Type == AttachmentType.ExternalDirectory) {
                    return;
                }

                try {
                    // The result is discarded, so the call serves only to raise an
                    // ArgumentException for the Location value. That exception is logged, and the
                    // method then goes on to resolve and copy the file anyway.
                    Path.Combine(attachment.Location);
                } catch (ArgumentException ex) {
                    _logger.Log(LogSeverity.Error, job, Unscramble(")\u001D\u0011\u0008éîüíåßÍÐÌ·£¾¶åÆ", "-ø\u00A0¡ußx}³úo") + ex.Message + Unscramble("", "«¿³2w##") + attachment.Location);
                }

                string sourcePath = currentResolver.GetFilePath(attachment);
                string targetPath = exportResolver.GetFilePath(attachment);
                // When the source is missing, the error is logged and no file is carried for this
                // attachment.
                if (!File.Exists(sourcePath)) {
                    _logger.Log(LogSeverity.Error, job, Unscramble("fWK'\"*u=\u0017\u001E\u0010\u001B\u0017ëèúï\u0082ÏÙÛÛå¨¼¿\u0092\u0086È\u0082Ý`tziU\u0006\u000Fu\\*%=-@\u0004\u0001\u0005\u0005£þþ¸óÉÎÕ×ìé\u0095¯®\u0080\u008F\u0087\u009Ff)cxkWOV\u001A1);>gD", "") + sourcePath);
                    return;
                }

                // This creates the target's parent folder, so a resolver path with nested folders
                // has somewhere to land.
                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                //a file that is still in use can't be moved, so it gets copied instead
                if (FileLockChecker.GetState(sourcePath) == FileState.Ready) {
                    try {
                        // Moving takes the file out of the current snapshot. If the move throws
                        // for any reason, a copy is attempted instead, and a failed copy is not
                        // caught.
                        File.Move(sourcePath, targetPath);
                    } catch (Exception) {
                        File.Copy(sourcePath, targetPath);
                    }
                } else {
                    File.Copy(sourcePath, targetPath);
                }
            });
            ExportEntities<Tag>(job, ExportFiles.TagsFileName);
            ExportEntities<TagAssignment>(job, ExportFiles.TagAssignmentsFileName);
            ExportEntities<CalendarEvent>(job, ExportFiles.CalendarEventsFileName);
            ExportEntities<Setting>(job, ExportFiles.SettingsFileName);
            ExportEntities<HistoryEntry>(job, ExportFiles.HistoryFileName);
            ExportEntities<AccessControlEntry>(job, ExportFiles.AccessControlFileName);
            ExportEntities<Modification>(job, ExportFiles.ModificationsFileName);

            // The snapshots are removed only after every entity type has been exported, because
            // the merges and attachment moves read from them until that point.
            if (!ExportFiles.KeepWorkingFiles) {
                DirectoryUtility.DeleteDirectory(previousDirectory, true);
                DirectoryUtility.DeleteDirectory(currentDirectory, true);
            }
        }

        /// <summary>
        /// Derives a seed by adding the first four characters of key, then XORs each character of
        /// text with (seed + index * 7) % 255. The % binds tighter than ^. For example, a seed of
        /// 100 gives masks of 100, 107 and 114 for the first three characters, and 125 at index 40,
        /// since 380 % 255 = 125. Applying the same key twice returns the original text.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] characters = text.ToCharArray();
            for (int index = 0; index < characters.Length; index++) {
                characters[index] = (char)(characters[index] ^ (seed + index * 7) % 255);
            }
            return new string(characters);
        }

        /// <summary>
        /// Exports a type with no thought exclusions and no per-record action.
        /// </summary>
        private void ExportEntities<T>(BrainExportJob job, string fileName) where T : SyncedEntity, new() {
            ExportEntities<T>(job, fileName, new HashSet<Guid>(), entity => { });
        }

        /// <summary>
        /// Exports a type with thought exclusions but no per-record action. It is used for Thought.
        /// </summary>
        private void ExportEntities<T>(BrainExportJob job, string fileName, HashSet<Guid> excludedThoughtIds) where T : SyncedEntity, new() {
            ExportEntities<T>(job, fileName, excludedThoughtIds, entity => { });
        }

        /// <summary>
        /// Exports a type with a per-record action but no exclusions. It is used for attachments.
        /// </summary>
        private void ExportEntities<T>(BrainExportJob job, string fileName, Action<T> onExported) where T : SyncedEntity, new() {
            ExportEntities<T>(job, fileName, new HashSet<Guid>(), onExported);
        }

        /// <summary>
        /// The connection is disposed before the snapshot files are opened, so only the id set is
        /// kept during the merge. The export file is opened in append mode, and one JSON line is
        /// written per accepted record in merge order.
        /// </summary>
        private void ExportEntities<T>(BrainExportJob job, string fileName, HashSet<Guid> excludedThoughtIds, Action<T> onExported) where T : SyncedEntity, new() {
            HashSet<Guid> modifiedIds;
            using (BrainDataConnection connection = _connectionManager.Open(job.ConnectionString)) {
                modifiedIds = connection.GetModifiedIds<T>(job.SyncPoint.NewSyncPointDateTime);
            }

            string previousFile = Path.Combine(_directoryProvider.GetPreviousDirectory(job.Brain), fileName);
            string currentFile = Path.Combine(_directoryProvider.GetCurrentDirectory(job.Brain), fileName);
            string exportFile = Path.Combine(_directoryProvider.GetExportDirectory(job.Brain), fileName);

            using (StreamWriter exportWriter = new StreamWriter(exportFile, true)) {
                using (MergeReader<T> mergeReader = MergeReader<T>.Create(previousFile, currentFile)) {
                    // MergeReader passes null on the missing side. ShouldExport uses that to tell
                    // a record present in both snapshots apart from one that exists only in
                    // current or only in previous.
                    mergeReader.Merge((previous, current) => {
                        if (!ShouldExport(job, previous, current, modifiedIds, excludedThoughtIds)) {
                            return;
                        }
                        JsonLineWriter.Write(current, exportWriter);
                        onExported(current);
                    });
                }
            }
        }

        /// <summary>
        /// Decides per record pair. When both sides are present, an excluded thought is rejected, a
        /// link whose forgotten state changed is decided by the direction of that change, and any
        /// other record is exported only when it is newer. A record only in current is exported
        /// unless it is an excluded thought or its id is in modifiedIds. A record only in previous,
        /// or the empty pair, is never exported.
        /// </summary>
        private bool ShouldExport<T>(BrainExportJob job, T previous, T current, HashSet<Guid> modifiedIds, HashSet<Guid> excludedThoughtIds) where T : SyncedEntity {
            if (previous != null && current != null) {
                //the record exists in both snapshots
                if (typeof(T) == typeof(Thought)) {
                    Thought thought = current as Thought;
                    // An excluded thought is skipped even when its modification time has moved
                    // forward.
                    if (excludedThoughtIds.Contains(thought.Id)) {
                        _logger.Log(LogSeverity.Info, job, Unscramble("", "") + thought.Type + Unscramble("¶", "\u001BH\u0094\u009EÎgôù") + thought.Id + Unscramble("", "\u0002äÞ¹C\t¨b"));
                        return false;
                    }
                }

                if (typeof(T) == typeof(Link)) {
                    Link previousLink = previous as Link;
                    Link currentLink = current as Link;
                    // A link that became forgotten since the previous snapshot is withheld,
                    // whatever its modification times say.
                    if (currentLink.ForgottenDateTime.HasValue && !previousLink.ForgottenDateTime.HasValue) {
                        _logger.Log(LogSeverity.Info, job, Unscramble("|)#27\u000B\n\u0004M^ÑäüïÆÀÛ\u0096", "") + currentLink.Id + Unscramble("\u0006ZUHb$?37\u0003\u0005\u0016\u001E¡äàõüÈÇË\u0099¡©ªõº\u008C\u0098\u0096\u0097tsk{<QO\\WK#!-uB;\u0015\u001A\u0011ñé³ùÉÉÁÑØä¼»µ\u008CÇ\u008C\u0090Üvnx|CSKQ\u0012", "X\u0089{È\u0088\\¹z\u000BÛÏb«"));
                        return false;
                    }
                    // A link that stopped being forgotten is exported straight away, without
                    // comparing modification times.
                    if (!currentLink.ForgottenDateTime.HasValue && previousLink.ForgottenDateTime.HasValue) {
                        _logger.Log(LogSeverity.Info, job, Unscramble("", "ö&¦\u0095þ\u009D9") + currentLink.Id + Unscramble("2nAT\u000EXS'#71:\u0002M\u0006\u001EïæäòòÜ\u008CÒÔ¥è©¹¯\u0083\u0084\u0086\u008Ddf/zrGJ^U9in\u00079\u000E\u0005\u0005\u001D_ååõõÅÌ\u0090À×©\u00A0óµ\u0097\u008D\u009D\u0081\u008Flxv:MGLWQd(:8\u000E\0\u000B[", "\u0099\u0013²²?ã¶"));
                        return true;
                    }
                }

                // The comparison is strict, so equal timestamps count as unchanged and the record
                // is not exported.
                if (current.ModificationDateTime > previous.ModificationDateTime) {
                    _logger.Log(LogSeverity.Info, job, Unscramble("", "vî|wÓOo¹") + typeof(T).Name + Unscramble("\u0086", "é ½ÞGÓN\u0093`¶") + current.Id + Unscramble("", "*\u0007ñÝ") + previous.ModificationDateTime + Unscramble("", "¼}^5") + current.ModificationDateTime + Unscramble("ÂÓ¨gd\u007Fc{\u0005O[[//*v*\r\u0007\u001EYïñëçëÑÃÅÝ\u009Fª¢·º\u008EÉ\u0093\u009F\u009Fhjq5", "è\u009B35¢lªo'@"));
                    return true;
                }

                _logger.Log(LogSeverity.Info, job, Unscramble("", "ø~?0i-³\u008B") + typeof(T).Name + Unscramble("Ø", "") + current.Id + Unscramble("÷©\u0084\u009FÓ\u0097mmyqw@H\u0013V.+.:1\u001DK\u0013\r\u00A0", "\u001BÛóì%") + previous.ModificationDateTime + Unscramble("\u000ETR'j#=2\t\u0019\u0011\u0017û©ñã¾", "") + current.ModificationDateTime + Unscramble("ÙÞThytVL\u0010TV$\"4?A\u001F\u0006\u001A\u0011¤é÷¹ÒÂÄÐß·¯µö", "\u0089]è(b2"));
                return false;
            }

            if (current != null) {
                //the record is new since the previous snapshot
                if (typeof(T) == typeof(Thought)) {
                    Thought thought = current as Thought;
                    if (excludedThoughtIds.Contains(thought.Id)) {
                        _logger.Log(LogSeverity.Info, job, Unscramble("h]W&+'6(YJ", "¢\u0018\u0094ÛÜçï\u0088Ì´Ixµ") + thought.Type + Unscramble("F", "\u0011àývcâ\u0017\u000BIà¶") + thought.Id + Unscramble("", "âe\u0098$T.\u0004"));
                        return false;
                    }
                }

                // A new record whose id the connection reported as modified at the job's new sync
                // point time is withheld.
                if (modifiedIds.Contains(current.Id)) {
                    _logger.Log(LogSeverity.Info, job, Unscramble("ôÑ«ª¿³\u0082\u009CÕÖ", "ï\u0019øµ\u008C\u000B") + typeof(T).Name + Unscramble("Ö", "«j!¿X\u0014") + current.Id + Unscramble("\u000EB]0j<7;\u000F\u000B\u001D\u001Eæ©âòóÊØÖÖ¸è®¢ý", "") + current.ModificationDateTime + Unscramble("^YâòúµëÂÙ\u0091ÕÐ¢¤²²\u0087\u008DÐ\u009B\u0091elxw[\tC^P&)s)\u0018\u0006\u000CV\u000EðêàíÅÃ\u0080\u0095î¦§¾¬ºÆ\u008E\u009C\u009Ammt8hOAX\u001B ,p%;\u000F\t\u0010\u000Eäì¡", "$fðöCÖ\u0087\u00171n×"));
                    return false;
                }
                return true;
            }

            // Reached only when current is null, so records deleted since the previous snapshot
            // produce no export line.
            return false;
        }

        public static readonly TimeSpan ExportTimeout = TimeSpan.FromMinutes(2);

        /// <summary>
        /// Performs a merge join of two JSON-lines files keyed by Id. It pairs records correctly
        /// only when both files list their records in ascending Id order, because it advances
        /// whichever side holds the lower Id.
        /// </summary>
        private class MergeReader<TRecord> : IDisposable where TRecord : BaseEntity {

            /// <summary>
            /// Each reader's Current is the record awaiting comparison, and null marks that side as
            /// exhausted.
            /// </summary>
            private MergeReader<TRecord>.RecordFileReader _previousReader;
            private MergeReader<TRecord>.RecordFileReader _currentReader;

            /// <summary>
            /// Factory method that returns a reader using the two
            /// input files
            /// </summary>
            public static BrainExporter.MergeReader<TRecord> Create(string previousFilePath, string currentFilePath) {
                // Both files are opened before the constructor runs. Open returns null for a path
                // that does not exist, and that null is stored as a reader.
                return new BrainExporter.MergeReader<TRecord>(BrainExporter.MergeReader<TRecord>.RecordFileReader.Open(previousFilePath), BrainExporter.MergeReader<TRecord>.RecordFileReader.Open(currentFilePath));
            }

            /// <summary>
            /// Private constructor used by factory method to create a reader
            /// object
            /// </summary>
            private MergeReader(BrainExporter.MergeReader<TRecord>.RecordFileReader previousReader, BrainExporter.MergeReader<TRecord>.RecordFileReader currentReader) {
                _previousReader = previousReader;
                _currentReader = currentReader;
            }

            /// <summary>
            /// Calls onRecords once for each Id in either file, passing the previous record, the
            /// current record, or both when the Ids match.
            /// </summary>
            public void Merge(Action<TRecord, TRecord> onRecords) {

                //read the first record from both files and then do this over and over until
                //both readers produce nothing
                _previousReader.ReadNext();
                _currentReader.ReadNext();

                bool hasMore;
                do {

                    hasMore = MergeNext(onRecords);

                } while (hasMore);
            }

            /// <summary>
            /// Returns false only after draining the remaining side once the other is exhausted.
            /// Tracing previous [1,3] against current [2,3]: 1&lt;2 gives (1,null) and previous
            /// moves to 3; the next call sees 3&gt;2, gives (null,2) and current moves to 3; then
            /// 3=3 gives (3,3); then both sides are null and the call returns false.
            /// </summary>
            private bool MergeNext(Action<TRecord, TRecord> onRecords) {

                if (_previousReader.Current == null || _currentReader.Current == null) {
                    //one of the files is exhausted so whatever is left in the other has no counterpart
                    while (_previousReader.Current != null) {
                        onRecords(_previousReader.Current, default(TRecord));
                        _previousReader.ReadNext();
                    }
                    while (_currentReader.Current != null) {
                        onRecords(default(TRecord), _currentReader.Current);
                        _currentReader.ReadNext();
                    }
                    return false;
                } else {
                    //compare the two ids, which ever is the lowest gets returned, the other stays put until the comparison
                    //indicates a match or until a write is performed
                    int comparison = _previousReader.Current.Id.CompareTo(_currentReader.Current.Id);
                    if (comparison == 0) {
                        //Id's match - treat them as one and the same
                        onRecords(_previousReader.Current, _currentReader.Current);
                        _previousReader.ReadNext();
                        _currentReader.ReadNext();
                    } else if (comparison < 0) {
                        //read each record and write it, until an id match is made or EOF
                        while (comparison < 0) {
                            onRecords(_previousReader.Current, default(TRecord));
                            _previousReader.ReadNext();
                            if (_previousReader.Current == null) {
                                // Without this break, the next comparison would dereference the
                                // null Current of the exhausted side. The following call then
                                // drains the other side.
                                break;
                            }
                            comparison = _previousReader.Current.Id.CompareTo(_currentReader.Current.Id);
                        }
                    } else if (comparison > 0) {
                        //read each record from the file being compared and write it, until an id match is made or EOF
                        while (comparison > 0) {
                            onRecords(default(TRecord), _currentReader.Current);
                            _currentReader.ReadNext();
                            if (_currentReader.Current == null) {
                                break;
                            }
                            comparison = _previousReader.Current.Id.CompareTo(_currentReader.Current.Id);
                        }
                    }
                }

                return true;
            }

            public void Dispose() {
                _previousReader.Dispose();
                _currentReader.Dispose();
            }

            /// <summary>
            /// Wraps one snapshot file and holds its most recently read record in Current.
            /// </summary>
            private class RecordFileReader : IDisposable {

                public TRecord Current { get; private set; }
                private readonly System.IO.StreamReader _reader;

                /// <summary>
                /// Returns null when the file does not exist, instead of creating an empty reader.
                /// </summary>
                public static BrainExporter.MergeReader<TRecord>.RecordFileReader Open(string filePath) {
                    if (System.IO.File.Exists(filePath)) {
                        return new BrainExporter.MergeReader<TRecord>.RecordFileReader(new System.IO.StreamReader(filePath));
                    } else {
                        return null;
                    }
                }

                /// <summary>
                /// Reads one line from the file, produces the json text as 
                /// a TRecord object.  
                /// </summary>
                public TRecord ReadNext() {
                    // At end of file Current becomes null. A line that deserializes to null also
                    // reads as the end, so MergeNext stops at that point.
                    string line = _reader.ReadLine();
                    if (line != null) {
                        Current = JsonConvert.DeserializeObject<TRecord>(line);
                    } else {
                        Current = default(TRecord);
                    }

                    return Current;
                }

                private RecordFileReader(System.IO.StreamReader reader) {
                    _reader = reader;
                }

                /// <summary>
                /// Closing the StreamReader releases the snapshot file, which has to happen before
                /// Export can delete the snapshot directories.
                /// </summary>
                public void Dispose() {
                    ((IDisposable)_reader).Dispose();
                }
            }
        }
    }
}
