/*
 * Builds a segment's outgoing exchange folder by comparing, for each segment type, the
 * line-per-object JSON file in the inbox folder with the one in the outgoing box folder and
 * appending the outgoing records that should be sent to the output exchange folder.
 * BuildOutgoingBoxInbox writes a profile file, then calls PushSegmentOntoCollector once per
 * segment type; each call streams both files through a sorted merge by Id, asks
 * CanPushSegmentOntoCollector whether each outgoing record wins, and serializes the winners.
 * Attachment records also have their files moved or copied from the outgoing box into the exchange
 * folder. Log texts are kept encoded and turned back into text by Get.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using WelreLio.Data.Connections;
using WelreLio.Data.Files;
using WelreLio.Data.Segments;
using System.IO;

namespace WelreLio.Data.Exchange
{
    public class DataExchangeManager
    {
        public static readonly TimeSpan ExpireNotProcessedExchangeTime = TimeSpan.FromMinutes(2);
        private readonly ISegmentManager _segmentManager;
        private readonly IBrainFilePathResolverFactory _resolverFactory;
        private readonly IBrainDataConnectionManager _connectionManager;
        private readonly ISyncPointRepository _syncPointRepository;
        private readonly IDataExchangeLogger _logger;

        public DataExchangeManager(ISegmentManager segmentManager, IBrainFilePathResolverFactory resolverFactory, IBrainDataConnectionManager connectionManager, ISyncPointRepository syncPointRepository, IDataExchangeLoggerProvider loggerProvider)
        {
            _segmentManager = segmentManager;
            _resolverFactory = resolverFactory;
            _connectionManager = connectionManager;
            _syncPointRepository = syncPointRepository;
            // The logger is obtained once here and shared by every method, so each message from
            // one exchange run goes to the same logger.
            _logger = loggerProvider.GetLogger(Get("1\u0004\u00168óéæø³çÄÀÜî\u0083¯¡½¦\u0092\u0092\u0090aiip2pS_[r#?3>\u0010", "\u008Cé\u009CR4"));
        }

        /// <summary>
        /// Builds the exchange output for one connection: it writes the profile, pushes every
        /// segment type and then, unless exchange folders are kept, empties the inbox and outgoing
        /// box.
        /// </summary>
        public void BuildOutgoingBoxInbox(SegmentConnection segmentConnection)
        {
            _logger.Log(LogLevel.Info, segmentConnection, Get("-ñíáîÈÆÈ\u0096ð¡¹µ¼", "!Vh\u009E\u008FÅeer"), 33);

            var inboxFolderPath = _segmentManager.ResolveInboxFolderPath(segmentConnection.BrainName);
            var outgoingBoxFolderPath = _segmentManager.ResolveOutgoingBoxFolderPath(segmentConnection.BrainName);
            var outputExchangeFolderPath = _segmentManager.ResolveOutputExchangeFolderPath(segmentConnection.BrainName);
            // This folder must exist before any segment output file is opened in append mode in
            // PushSegmentOntoCollector, so it is created first.
            Directory.CreateDirectory(outputExchangeFolderPath);
            // The profile file is opened in append mode, so if it already exists the new JSON is
            // added after its contents.
            using (var swriter = new StreamWriter(Path.Combine(outputExchangeFolderPath, DataExchangeSettings.ProfileFileName), true))
            {
                var info = JsonConvert.SerializeObject(new SegmentProfile { BrainId = segmentConnection.SegmentId });
                swriter.Write(info);
            }

            var outboxPointer = _resolverFactory.GetSegmentPointer(outgoingBoxFolderPath);
            var exchangePointer = _resolverFactory.GetSegmentPointer(outputExchangeFolderPath);

            // This index is passed only with translations, as their removed-id set; every other
            // type gets an empty set.
            var syncInBoxPointers = _syncPointRepository.GetSyncPointIndex(segmentConnection);

            PushSegmentOntoCollector<Translation>(segmentConnection, DataExchangeSettings.TranslationsFileName, syncInBoxPointers);
            PushSegmentOntoCollector<Thought>(segmentConnection, DataExchangeSettings.ThoughtsFileName);
            PushSegmentOntoCollector<Link>(segmentConnection, DataExchangeSettings.LinksFileName);
            // The callback runs after an attachment record has been written to the output file, so
            // its file transfer happens only for attachments that were pushed.
            PushSegmentOntoCollector<Attachment>(segmentConnection, DataExchangeSettings.AttachmentsFileName, new Action<Attachment>
                (item =>
                {
                    // Only attachments whose type is none of ExternalFile, ExternalDirectory or
                    // WebLink have a file to transfer.
                    if (item.Type != AttachmentType.ExternalFile && item.Type != AttachmentType.ExternalDirectory && item.Type != AttachmentType.WebLink)
                    {
                        try
                        {
                            // The combined path is discarded; the call is made only for the
                            // ArgumentException it can raise on the location, which is logged
                            // while the item's processing continues.
                            Path.Combine(new[] { item.Location });
                        }
                        catch (ArgumentException exception)
                        {
                            _logger.Log(LogLevel.Error, segmentConnection, Get("YmAXY^,=\u0015/=\0\u001C\u0007\u0013îæµ¶", "o¾\u00A0I\u009E³\t") + exception.Message + Get("", "Ä7\u0012¾³¿") + item.Location, 67);
                        }

                        var sourcePath = outboxPointer.ResolveFilePath(item);
                        var destinationPath = exchangePointer.ResolveFilePath(item);

                        if (!File.Exists(sourcePath))
                        {
                            _logger.Log(LogLevel.Error, segmentConnection, Get("ïÌÂÐÛ¡ì²®\u0095\u0089\u008C\u009E\u0090`bg:GACS\u001D $7*\u000E@\u001AU\u0019ûãâì±\u0086îÕÕ¬¦¤÷½\u008A\u009C\u008AÚvf0{qFM_\u0014a\r7&8\u0007\u001F\u0017\u001D\u00A0ôáàîÀÏ\u0091ÈÞ²¥îû", "") + sourcePath, 74);
                            // This return leaves only the lambda, so a missing source file skips
                            // this attachment and the remaining records are still processed.
                            return;
                        }

                        Directory.CreateDirectory(Path.GetDirectoryName(destinationPath));

                        // A file whose working mode is Ready is moved, falling back to a copy if
                        // the move throws; in any other mode it is copied and the original stays
                        // in the outgoing box.
                        if (WorkingModeEvaluator.GetWorkingMode(sourcePath) == WorkingMode.Ready)
                        {
                            try
                            {
                                File.Move(sourcePath, destinationPath);
                            }
                            catch (Exception)
                            {
                                File.Copy(sourcePath, destinationPath);
                            }
                        }
                        else
                        {
                            File.Copy(sourcePath, destinationPath);
                        }
                    }
                    return;
                }));

            PushSegmentOntoCollector<Note>(segmentConnection, DataExchangeSettings.NotesFileName);
            PushSegmentOntoCollector<Tag>(segmentConnection, DataExchangeSettings.TagsFileName);
            PushSegmentOntoCollector<TypeDefinition>(segmentConnection, DataExchangeSettings.TypeDefinitionsFileName);
            PushSegmentOntoCollector<CalendarEvent>(segmentConnection, DataExchangeSettings.CalendarEventsFileName);
            PushSegmentOntoCollector<Setting>(segmentConnection, DataExchangeSettings.SettingsFileName);
            PushSegmentOntoCollector<Pin>(segmentConnection, DataExchangeSettings.PinsFileName);
            PushSegmentOntoCollector<Reminder>(segmentConnection, DataExchangeSettings.RemindersFileName);

            // Clearing runs only after every segment type has been pushed, because each push reads
            // its files from these two folders.
            if (!DataExchangeSettings.KeepExchangeFolders)
            {
                DirectoryManager.ClearAll(inboxFolderPath, true);
                DirectoryManager.ClearAll(outgoingBoxFolderPath, true);
            }
        }

        /// <summary>
        /// Overload for types with no removed-id set and no per-record action: it passes a no-op
        /// action.
        /// </summary>
        private void PushSegmentOntoCollector<T>(SegmentConnection segmentConnection, string segmentFile)
            where T : Segment, new()
        {
            PushSegmentOntoCollector<T>(segmentConnection, segmentFile, new Action<T>(item => { }));
        }

        /// <summary>
        /// Reverses the character encoding of a log text by XORing each character with a mask from
        /// the key; since XOR undoes itself, the same call also encodes.
        /// </summary>
        private static string Get(string input, string key)
        {
            char[] keyChars = key.ToCharArray();

            // The sum is cut to 16 bits by the char cast; for example a key beginning "abcd" gives
            // 97+98+99+100 = 394.
            char seed = (char)(keyChars[0] + keyChars[1] + keyChars[2] + keyChars[3]);

            //simple char encoding mainly used to obscure data from simple HEX string readers

            char[] output = new char[input.Length];

            for (int i = 0; i < output.Length; i++)
            {
                // Each position moves the mask by 7 before the modulo: with seed 394, character 0
                // uses 394 % 255 = 139 and character 1 uses 401 % 255 = 146.
                output[i] = (char)(input[i] ^ ((seed + (i * 7)) % 255));
            }

            return new string(output);
        }

        /// <summary>
        /// Overload for a removed-id set with no per-record action.
        /// </summary>
        private void PushSegmentOntoCollector<T>(SegmentConnection segmentConnection, string segmentFile, HashSet<Guid> removedSegmentIds)
             where T : Segment, new()
        {
            PushSegmentOntoCollector<T>(segmentConnection, segmentFile, removedSegmentIds, new Action<T>(item => { }));
        }

        /// <summary>
        /// Overload for a per-record action with no removed-id set; it passes a new empty set.
        /// </summary>
        private void PushSegmentOntoCollector<T>(SegmentConnection segmentConnection, string segmentFile, Action<T> writeAction)
             where T : Segment, new()
        {
            PushSegmentOntoCollector<T>(segmentConnection, segmentFile, new HashSet<Guid>(), writeAction);
        }

        /// <summary>
        /// Merges the inbox file (source) and outgoing box file (destination) of one segment type
        /// and appends each destination record that CanPushSegmentOntoCollector accepts to the
        /// output file, then runs writeAction on it.
        /// </summary>
        private void PushSegmentOntoCollector<T>(SegmentConnection segmentConnection, string segmentFile, HashSet<Guid> removedSegmentIds, Action<T> writeAction)
            where T : Segment, new()
        {
            HashSet<Guid> exsistedRemovedSegmentIds;
            // The registry is disposed as soon as the ids removed since the new sync point time
            // have been read, before any file is opened.
            using (var fileVersionSegmentRegistry = this._connectionManager.GetSegmentRegistry(segmentConnection.ConnectionName))
            {
                exsistedRemovedSegmentIds = fileVersionSegmentRegistry.GetRemovedSegmentIds<T>(segmentConnection.SyncPoint.NewSyncPointDateTime);
            }

            var sourcePath = Path.Combine(_segmentManager.ResolveInboxFolderPath(segmentConnection.BrainName), segmentFile);
            var destinationPath = Path.Combine(_segmentManager.ResolveOutgoingBoxFolderPath(segmentConnection.BrainName), segmentFile);
            var outputFilePath = Path.Combine(_segmentManager.ResolveOutputExchangeFolderPath(segmentConnection.BrainName), segmentFile);

            // Append mode keeps records already written to this output file; the output folder was
            // created by BuildOutgoingBoxInbox.
            using (var streamWriter = new StreamWriter(outputFilePath, true))
            {
                using (var streamReader = StreamReader<T>.Create(sourcePath, destinationPath))
                {
                    streamReader.For((source, destination) =>
                    {
                        if (CanPushSegmentOntoCollector<T>(segmentConnection, source, destination, exsistedRemovedSegmentIds, removedSegmentIds))
                        {
                            // Only the destination record is written, so the output holds outgoing
                            // box data and never inbox data.
                            ObjectSerializer.Serialize(destination, streamWriter);

                            writeAction(destination);
                        }
                        return;
                    });
                }
            }
        }

        /// <summary>
        /// Decides whether the outgoing record should be pushed. With both records present,
        /// translations whose Id is in removedSegmentIds are refused, thoughts are settled by a
        /// change in ForgottenDateTime, and otherwise the outgoing record is pushed only if
        /// strictly newer. An inbox-only record is never pushed.
        /// </summary>
        private bool CanPushSegmentOntoCollector<T>(SegmentConnection segmentConnection, T sourceObject, T destinationObject, HashSet<Guid> exsistedRemovedSegmentIds, HashSet<Guid> removedSegmentIds)
        where T : Segment
        {
            if (sourceObject != null && destinationObject != null)
            {
                if (typeof(T) == typeof(Translation))
                {
                    var translation = destinationObject as Translation;
                    if (removedSegmentIds.Contains(translation.Id))
                    {
                        _logger.Log(LogLevel.Info, segmentConnection, Get("àÅßÞÓ¯®\u00A0áÂ", "\u0096üBÍÂ9ÏøÛ") + string.Format("{0}", translation.Type) + Get("~", "") + string.Format("{0}", translation.Id) + Get("Ýrm`:LGK_[-.6y\u000C\u0008\r\u0014\u0010ïó±ùñÂ\u008DÐÞ®¬¤²ºÅ\u009E\u0096\u0097m}u{g\u000B\u000Ca_,';3}\u0007\u0003\u0013\u0017çâ®âõÏÆ\u0091ÚÚæ¿±±\u0087\u008A\u0084\u0092\u009A&lz\u007F\u0002[UA[786>O", "&W*V\u0003»È"), 173);
                        return false;
                    }
                }

                //Compare ForgottenDateTime if changed
                if (typeof(T) == typeof(Thought))
                {
                    var sd = sourceObject as Thought;
                    var dd = destinationObject as Thought;
                    // An outgoing thought that is forgotten while its inbox copy is not is
                    // refused, whatever the timestamps say.
                    if (dd.ForgottenDateTime.HasValue == true)
                    {
                        if (sd.ForgottenDateTime.HasValue == false)
                        {
                            _logger.Log(LogLevel.Info, segmentConnection, Get("ú¯©¨¹µ\u0080\u009EËØToa`{K^\u0011", "úà¡<2ÓÔMµ\u008C\u0010") + string.Format("{0}", dd.Id) + Get("¾ÒÍÀ\u009A¬§«¿»\u008D\u008E\u0096ÙmglwqHR\u0012X.#n33\u0011\r\u001E\u000C\u000Bãã´éÇÄßÃÛ©µýú³\u008D\u0082\u0099\u0089`,pr@FHS\u001D3\">5@\u0005\u000BU\u000EæàôûëÃÉ\u009A", "Ôf\u001DFM3ð\nï"), 185);
                            return false;
                        }
                    }

                    // An outgoing thought that is not forgotten while its inbox copy is forgotten
                    // is pushed at once, skipping the timestamp check; if both agree, the
                    // timestamp check decides.
                    if (dd.ForgottenDateTime.HasValue == false)
                    {
                        if (sd.ForgottenDateTime.HasValue == true)
                        {
                            _logger.Log(LogLevel.Info, segmentConnection, Get("", "") + string.Format("{0}", dd.Id) + Get("8hG^\u0014V--917\0\u0008S\u0008äåàâøÈÒ\u0092Ø®£î³³\u0091\u008D\u009E\u008Ctb`5pLIPTS?ct\t\u0007\u0004\u001F\u0003\u001B¥ïûûÏÏÊ\u0096Ê\u00AD§¾ù\u008F\u0091\u008B\u0087\u008Bvbf|\0KAV]/j20>\u0008\n\u0011U", ""), 190);
                            return true;
                        }
                    }
                }

                // Comperator Pattern on UTc TimeStamp
                if (destinationObject.ModificationDateTime > sourceObject.ModificationDateTime)
                {
                    _logger.Log(LogLevel.Info, segmentConnection, Get("", "") + typeof(T).Name + Get("x", ":ä+\u000EÕæý³åé") + string.Format("{0}", destinationObject.Id) + Get("", "í¡\u0005¶¿") + string.Format("{0}", sourceObject.ModificationDateTime) + Get("", "«3\u001EÈ¬v") + string.Format("{0}", destinationObject.ModificationDateTime) + Get("", "A1Uy]Ehþ"), 197);
                    return true;
                }
                else
                {
                    _logger.Log(LogLevel.Info, segmentConnection, Get("", "CÛâbÀ\u0097Ü") + typeof(T).Name + Get("a", "") + string.Format("{0}", destinationObject.Id) + Get("\u001E2- z\u000C\u0007\u000B\u001F\u001Bíîö¹ÌÈÍÔÐ¯³ñ¹«Æ", "²^\u0091\u009BÂ¥X") + string.Format("{0}", sourceObject.ModificationDateTime) + Get("", "j!ä²?È-\u0084") + string.Format("{0}", destinationObject.ModificationDateTime) + Get("ÏÈ½\u0093\u0090jxv:B@NXZ!k%0\u000C\u000BN\u0017\u0019£øôòúÅÙÑßì", "%\u00AD\r\u0002fZÝÏ"), 202);
                    return false;
                }
            }
            else if (destinationObject != null)
            {
                if (typeof(T) == typeof(Translation))
                {
                    var translation = destinationObject as Translation;
                    if (removedSegmentIds.Contains(translation.Id))
                    {
                        _logger.Log(LogLevel.Info, segmentConnection, Get("MzrEFX[K|m", "×\u0089ÒÙ") + string.Format("{0}", translation.Type) + Get("3", "") + string.Format("{0}", translation.Id) + Get("\u000EB]0j<7;\u000F\u000B\u001D\u001Eæ©üøýÄÀßÃá©¡²ý\u0080\u008E\u009E\u009Cumk6oAF]M%+7{|1\u000F\u001C\u0017\u000Bã\u00AD÷óÃÇ×Ò\u009E²¥¿¶Á\u008A\u008AÖ\u008F`fvyUMK\u0018", "²s[¬\u0003Ï>P"), 216);
                        return false;
                    }
                }

                if (exsistedRemovedSegmentIds.Contains(destinationObject.Id))
                {
                    _logger.Log(LogLevel.Info, segmentConnection, Get("", "j0-$\tüÂ7") + typeof(T).Name + Get("\u0013", "´\u008EL£à-ÕîÔ") + string.Format("{0}", destinationObject.Id) + Get("", "") + string.Format("{0}", destinationObject.ModificationDateTime) + Get("", "ÆB&¬©["), 223);
                    return false;
                }
                return true;
            }
            // Reached when the inbox record exists but the outgoing one does not.
            return false;
        }

        /// <summary>
        /// Walks two line-per-object JSON files together as a merge by Id, so both files must be
        /// sorted by Id in ascending order for matching records to pair up.
        /// </summary>
        private class StreamReader<T> : IDisposable where T : Entity
        {
            private StreamReader<T>.JsonObjectReader sourceReader;
            private StreamReader<T>.JsonObjectReader destinationReader;

            public static StreamReader<T> Create(string sourcePath, string destinationPath)
            {
                return new StreamReader<T>(StreamReader<T>.JsonObjectReader.Create(sourcePath), StreamReader<T>.JsonObjectReader.Create(destinationPath));
            }

            private StreamReader(StreamReader<T>.JsonObjectReader sourceReader, StreamReader<T>.JsonObjectReader destinationReader)
            {
                this.sourceReader = sourceReader;
                this.destinationReader = destinationReader;
            }

            /// <summary>
            /// Loads the first record of each file and calls Evaluate until it reports that both
            /// files are used up.
            /// </summary>
            public void For(Action<T, T> action)
            {
                this.sourceReader.Next();
                this.destinationReader.Next();

                bool areEvaluated;
                do
                {
                    areEvaluated = this.Evaluate(action);
                } while (areEvaluated);
            }

            /// <summary>
            /// Handles one step of the merge. Equal Ids are passed as a pair; a smaller Id on one
            /// side is passed alone, with null for the other side, until the Ids meet again or that
            /// side ends. Once either side runs out, the rest of the other is passed alone and
            /// false stops the loop.
            /// </summary>
            private bool Evaluate(Action<T, T> action)
            {
                if (this.sourceReader.Current == null || this.destinationReader.Current == null)
                {
                    // Only one of these two loops does any work, because at least one reader is
                    // already at its end.
                    while (this.sourceReader.Current != null)
                    {
                        action(this.sourceReader.Current, default(T));
                        this.sourceReader.Next();
                    }

                    while (this.destinationReader.Current != null)
                    {
                        action(default(T), this.destinationReader.Current);
                        this.destinationReader.Next();
                    }
                    return false;
                }

                // For example, with source Ids A and C and destination Id B: A is passed alone,
                // the next step passes B alone and ends the destination, and the final step passes
                // C alone and returns false.
                var tracker = this.sourceReader.Current.Id.CompareTo(this.destinationReader.Current.Id);
                if (tracker == 0)
                {
                    action(this.sourceReader.Current, this.destinationReader.Current);
                    this.sourceReader.Next();
                    this.destinationReader.Next();
                }
                else if (tracker < 0)
                {
                    while (tracker < 0)
                    {
                        action(this.sourceReader.Current, default(T));
                        this.sourceReader.Next();
                        if (this.sourceReader.Current == null)
                        {
                            break;
                        }

                        tracker = this.sourceReader.Current.Id.CompareTo(this.destinationReader.Current.Id);
                    }
                }
                else if (tracker > 0)
                {
                    while (tracker > 0)
                    {
                        action(default(T), this.destinationReader.Current);
                        this.destinationReader.Next();
                        if (this.destinationReader.Current == null)
                        {
                            break;
                        }

                        tracker = this.sourceReader.Current.Id.CompareTo(this.destinationReader.Current.Id);
                    }
                }

                return true;
            }

            /// <summary>
            /// Disposing this reader closes both underlying files.
            /// </summary>
            public void Dispose()
            {
                this.sourceReader.Dispose();
                this.destinationReader.Dispose();
            }

            /// <summary>
            /// Reads one JSON object per line from a file and keeps the latest one in Current.
            /// </summary>
            private class JsonObjectReader : IDisposable
            {
                private readonly StreamReader streamReader;

                public T Current { get; private set; }

                /// <summary>
                /// Returns null when the file does not exist instead of opening a reader.
                /// </summary>
                public static StreamReader<T>.JsonObjectReader Create(string filepath)
                {
                    if (File.Exists(filepath))
                    {
                        return new StreamReader<T>.JsonObjectReader(new StreamReader(filepath));
                    }
                    return null;
                }

                /// <summary>
                /// At end of file Current becomes null, which the merge treats as the end of this
                /// side.
                /// </summary>
                public T Next()
                {
                    string line = this.streamReader.ReadLine();
                    if (line != null)
                    { 
                        this.Current = JsonConvert.DeserializeObject<T>(line);
                    }else
                    {
                        this.Current = default(T);
                    }
                    return this.Current;
                }

                private JsonObjectReader(StreamReader streamReader)
                {
                    this.streamReader = streamReader;
                }

                public void Dispose()
                {
                    this.streamReader.Dispose();
                }
            }
        }
    }
}
