/*
 * Builds the outgoing change set for one brain's data synchronization. BeginSync writes a metadata
 * record holding the brain id into the Changes store. It then handles one entity type at a time:
 * it merges the last-synced and own metadata files line by line by Id, and writes to Changes only
 * the own records that ShouldSynchronize accepts. For brain files it also copies the file content
 * from Own into Changes. While a static flag on DataSyncFileFilters is unset, initial LastSynced
 * and Own metadata are created after all of these passes have run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using WelreLio.Core.Data;
using WelreLio.Core.Files;
using WelreLio.Core.Storage;

namespace WelreLio.Core.Manager;

public class DataSyncManager
{
    private readonly ISyncDataStore _syncDataStore;
    private readonly IBrainFilePathResolverFactory _brainFilePathResolverFactory;
    private readonly IBrainDataConnectionManager _brainDataConnectionManager;
    private readonly DataSyncDataRepository _dataSyncDataRepository;
    private readonly IDataExchangeLogger _logger;
    
    public DataSyncManager(ISyncDataStore syncDataStore, IBrainFilePathResolverFactory brainFilePathResolverFactory,
                           IBrainDataConnectionManager brainDataConnectionManager, DataSyncDataRepository dataSyncDataRepository,
                           IDataExchangeLoggerProvider loggerProvider)
    {
        _syncDataStore = syncDataStore;
        _brainFilePathResolverFactory = brainFilePathResolverFactory;
        _brainDataConnectionManager = brainDataConnectionManager;
        _dataSyncDataRepository = dataSyncDataRepository;
        // The logger name is computed by Decode once, when the manager is constructed.
        _logger = loggerProvider.CreateLogger(Decode("*íéÑèÀÁÁ\u0098þ«¹·÷¤\u0086\u009A\u0094¹|hzxN@K\u001Bo:$2\u0015:\u0014\n\u0011\t", "$\u0013bäëR"));
    }

    public void BeginSync(Brain brain)
    {
        _logger.Log(DataExchangeLogLevel.Info, brain, Decode("鷧鷦鷭鷜鷧鷨鷱鷬鷵鷫鷤鷵鷧鷦鷏鷎鷚鷋鷄鷯鷑", ""), 33);
        // The Changes metadata stream is created or overridden, so the brain record starts a fresh
        // change set on each call rather than being appended.
        using (StreamWriter writer = _syncDataStore.CreateOrOverrideMetadataStreamWriter(brain.FilePath,
                   DataSyncMetadataSource.Changes, DataSyncFileFilters.BrainMetadata))
        {
            var metadata = JsonConvert.SerializeObject(
                new DataSyncBrainMetadata()
                {
                    BrainId = brain.BrainId
                });
            
            writer.Write(metadata);
        }
        
        // Only the Notes pass receives these ids; every other type gets an empty set from the
        // shorter overloads.
        var doNotSyncItemIds = _dataSyncDataRepository.GetDoNotSyncItemIds(brain);
        
        // This three-argument overload forwards the set into ShouldSynchronize's doNotSyncItemIds
        // parameter, not into its deleted-id parameter.
        ModifyDataSyncMetadata<Note>(brain, DataSyncFileFilters.Notes, doNotSyncItemIds);
        ModifyDataSyncMetadata<Share>(brain, DataSyncFileFilters.Shares);
        ModifyDataSyncMetadata<Catalog>(brain, DataSyncFileFilters.Catalogs);
        // The callback runs only for brain files whose metadata line has just been written to
        // Changes.
        ModifyDataSyncMetadata<BrainFile>(brain, DataSyncFileFilters.BrainFiles,
            file =>
            {
                // For the two backup types and the synchronization type, only the metadata line is
                // written and no file content is copied.
                if (file.Type != BrainFileType.BrainDataBackup &&
                    file.Type != BrainFileType.BrainDataSynchronization &&
                    file.Type != BrainFileType.BrainDataLZMABackup)
                {
                    // An ArgumentException from combining the stored location is logged and
                    // otherwise ignored, and the copy below does not use Location.
                    try
                    {
                        Path.Combine(file.Location);
                    }
                    catch (ArgumentException e)
                    {
                        _logger.Log(DataExchangeLogLevel.Error, brain,
                            Decode("\u001F\u0017\u000B\u0006\u0017äæûÓåÇÎÂÍ©¨\u00A0ïü", "\u0095\u007FãeWÇÌ") + e.Message + Decode("\u001C\u0013+%0eF", "\u001CS*¢yò:Ä") + file.Location, 58);
                    }

                    // The stored content is addressed relative to the brain as a folder named by
                    // the SourceId, joined with the name from BrainFilePathHelper.
                    var originalFilePath =
                        Path.Combine(file.SourceId.ToString(), BrainFilePathHelper.GetFileName(file));
                    if (!_syncDataStore.CheckIfFileExists(brain.FilePath,
                            DataSyncMetadataSource.Own, originalFilePath))
                    {
                        _logger.Log(DataExchangeLogLevel.Error, brain,
                            Decode("Jkg{FN\u0011YK2,73\u000F\u000C\u001E\u0003^ãåÿÿ\u0081ÌÀÓÎªì¦ù\u0085\u009F\u0087\u0086\u0088*+QxNIAA\u001C %!!\u007F\u0012\u0002T\u0017íêñû°\u0085éËÊ¤«»³¹Ä\u0098\u009D\u008Cskj6mE_Z\u0003`", "fß¯\u0011p¨\u0094") + originalFilePath, 64);
                        // Returning here only leaves this lambda, so the file's metadata line
                        // stays in Changes without its content, and the pass moves on to the next
                        // record.
                        return;
                    }

                    _syncDataStore.CopyFile(brain.FilePath,
                        DataSyncMetadataSource.Own, DataSyncMetadataSource.Changes, originalFilePath);
                }
            }
        );

        ModifyDataSyncMetadata<DataFile>(brain, DataSyncFileFilters.Files);
        ModifyDataSyncMetadata<ExtraGroup>(brain, DataSyncFileFilters.ExtraGroups);
        ModifyDataSyncMetadata<SortRow>(brain, DataSyncFileFilters.SortRows);
        ModifyDataSyncMetadata<UserActionLog>(brain, DataSyncFileFilters.UserActionLogs);
        ModifyDataSyncMetadata<BrainTag>(brain, DataSyncFileFilters.BrainTags);
        ModifyDataSyncMetadata<ShareActivity>(brain, DataSyncFileFilters.ShareActivities);
        ModifyDataSyncMetadata<Link>(brain, DataSyncFileFilters.Links);

        // The flag is read only after every type has been diffed, so the passes above run against
        // whatever LastSynced and Own metadata already exist.
        if (!DataSyncFileFilters.InitialMetadataCreated)
        {
            _syncDataStore.CreateInitialMetadata(
                brain.FilePath,
                DataSyncMetadataSource.LastSynced
            );
            _syncDataStore.CreateInitialMetadata(
                brain.FilePath,
                DataSyncMetadataSource.Own
            );
        }
    }
    
    public static readonly TimeSpan OwnMetadataUpdateLimit = TimeSpan.FromMinutes(2);

    /// <summary>
    /// Merge-joins two metadata streams of JSON lines, each of which must be sorted by ascending
    /// Id. For example, with first ids [1,3] and second ids [2,3], the callback gets (1,null), then
    /// (null,2), then (3,3).
    /// </summary>
    private class DataStreamReader<T> : IDisposable where T : IdentifiableDataModel
    {
        private class LineReader : IDisposable
        {
            private readonly StreamReader _reader;
            
            public T Current { get; private set; }

            public static LineReader Create(StreamReader reader)
            {
                return new LineReader(reader);
            }

            /// <summary>
            /// Reads one line and deserializes it, so each line must hold exactly one JSON object
            /// of T.
            /// </summary>
            public T MoveNext()
            {
                var data = _reader.ReadLine();

                if (data != null)
                {
                    Current = JsonConvert.DeserializeObject<T>(data);
                }
                else
                {
                    // At end of stream Current becomes default, and ProcessNext treats a null
                    // Current as an exhausted stream.
                    Current = default;
                }

                return Current;
            }

            private LineReader(StreamReader reader)
            {
                _reader = reader;
            }

            public void Dispose()
            {
                _reader.Dispose();
            }
        }

        private LineReader _first;
        private LineReader _second;

        public static DataStreamReader<T> Create(StreamReader reader1, StreamReader reader2)
        {
            return new DataStreamReader<T>(LineReader.Create(reader1),
                LineReader.Create(reader2));
        }
        
        private DataStreamReader(LineReader reader1, LineReader reader2)
        {
            _first = reader1;
            _second = reader2;
        }

        /// <summary>
        /// Both streams are primed before the loop, so Current already holds each first record (or
        /// null for an empty file) when ProcessNext runs.
        /// </summary>
        public void ForEach(Action<T, T> onChanged)
        {
            _first.MoveNext();
            _second.MoveNext();
            bool flag;
            do
            {
                flag = ProcessNext(onChanged);
            }
            while (flag);
        }

        private bool ProcessNext(Action<T, T> onChanged) 
        {
            // The Id comparison applies only while both streams have a record; once either is
            // exhausted, the tail loops below drain the other stream and end the loop.
            if (_first.Current is not null && _second.Current is not null)
            {
                // Equal ids are paired, and the smaller id is reported alone because that id is
                // missing from the other stream.
                var compare = _first.Current.Id.CompareTo(_second.Current.Id);

                if (compare == 0)
                {
                    onChanged(_first.Current, _second.Current);
                    _first.MoveNext();
                    _second.MoveNext();
                }
                else if (compare < 0)
                {
                    // Advances first until its id reaches second's id or first runs out; the
                    // following call then pairs equal ids or handles the reversed order.
                    while (compare < 0)
                    {
                        onChanged(_first.Current, default);
                        _first.MoveNext();
                        // Exhausting first breaks out here, and the next call reaches the tail
                        // loop for second.
                        if (_first.Current is null)
                        {
                            break;
                        }
                        compare = _first.Current.Id.CompareTo(_second.Current.Id);
                    }
                }
                else if (compare > 0)
                {
                    while (compare > 0)
                    {
                        onChanged(default, _second.Current);
                        _second.MoveNext();
                        if (_second.Current is null)
                        {
                            break;
                        }
                        compare = _first.Current.Id.CompareTo(_second.Current.Id);
                    }
                }

                return true;
            }

            // At most one of these two loops does anything, because the pairing branch above
            // returned while both streams still had records.
            while (_first.Current is not null)
            {
                onChanged(_first.Current, default);
                _first.MoveNext();
            }

            while (_second.Current is not null)
            {
                onChanged(default, _second.Current);
                _second.MoveNext();
            }
            
            return false;
        }

        /// <summary>
        /// Disposing the line readers also disposes the StreamReaders passed to Create.
        /// </summary>
        public void Dispose()
        {
            _first.Dispose();
            _second.Dispose();
        }
    }
    
    /// <summary>
    /// The three shorter overloads fill in an empty id set and/or a no-op callback for the full
    /// overload.
    /// </summary>
    private void ModifyDataSyncMetadata<T>(Brain brain, string dataSyncMetadataFileFilter) where T : SyncDataModel, new()
    {
        ModifyDataSyncMetadata<T>(brain, dataSyncMetadataFileFilter, new HashSet<Guid>(), x => { });
    }
    
    private void ModifyDataSyncMetadata<T>(Brain brain, string dataSyncMetadataFileFilter, HashSet<Guid> deletedSourceIds) where T : SyncDataModel, new()
    {
        ModifyDataSyncMetadata<T>(brain, dataSyncMetadataFileFilter, deletedSourceIds, x => { });
    }

    private void ModifyDataSyncMetadata<T>(Brain brain, string dataSyncMetadataFileFilter, Action<T> onChanged) where T : SyncDataModel, new()
    {
        ModifyDataSyncMetadata<T>(brain, dataSyncMetadataFileFilter, new HashSet<Guid>(), onChanged);
    }

    /// <summary>
    /// Adds the first four key characters into a seed, then XORs each character i with (seed + 7i)
    /// % 255. For example, with seed 400 and i = 2 the mask is 414 % 255 = 159. Applying the same
    /// key twice gives back the input.
    /// </summary>
    private static string Decode(string enc, string key)
    {
        char num = (char)(key[0] + key[1] + key[2] + key[3]);
 
        char[] chars = enc.ToCharArray();
 
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((num + i * 7) % 255));
        }

        return new string(chars);
    }
    
    private void ModifyDataSyncMetadata<T>(Brain brain, string dataSyncMetadataFileFilter, HashSet<Guid> deletedSourceIds, Action<T> onChanged) where T : SyncDataModel, new()
    {
        HashSet<Guid> deletedDataSourceIds;

        using (var connection = _brainDataConnectionManager.OpenConnection(brain.DataSourceId))
        {
            // Ids of this type deleted since the new sync point are read once, and the connection
            // is closed before any metadata is read.
            deletedDataSourceIds = connection.GetDeletedIds<T>(brain.SyncState.NewSyncPointDateTime);
        }

        // The LastSynced reader is passed to the merge first, so the callback's first argument is
        // the synced record and its second is the own record.
        var reader = _syncDataStore.OpenMetadataStreamReader(brain.FilePath,
            DataSyncMetadataSource.LastSynced, dataSyncMetadataFileFilter);
        
        try
        {
            var metadataReader = _syncDataStore.OpenMetadataStreamReader(brain.FilePath,
                DataSyncMetadataSource.Own, dataSyncMetadataFileFilter);
        
            try
            {
                using (var writer = _syncDataStore.CreateOrOverrideMetadataStreamWriter(brain.FilePath,
                           DataSyncMetadataSource.Changes, dataSyncMetadataFileFilter))
                {
                    // Records appear in Changes in merged Id order, and only when
                    // ShouldSynchronize returns true.
                    using (var dataSync = DataStreamReader<T>.Create(reader, metadataReader))
                    {
                        dataSync.ForEach((synced, own) =>
                        {
                            if (ShouldSynchronize(brain, synced, own, deletedDataSourceIds, deletedSourceIds))
                            {
                                // The own record is always written before onChanged runs, so the
                                // callback cannot stop the metadata line from being emitted.
                                JsonLineWriter.Write(own, writer);

                                onChanged(own);
                            }
                        });
                    }
                }
            }
            finally
            {
                // These finally blocks release the readers even if creating the writer or the
                // merge reader throws.
                metadataReader?.Dispose();
            }
        }
        finally
        {
            reader?.Dispose();
        }
    }

    /// <summary>
    /// By position, deletedSourceIds here receives the connection's deleted ids, and
    /// doNotSyncItemIds receives the caller's set (do-not-sync note ids for Notes, empty
    /// otherwise). A true result requires own to be non-null, so records present only in the last
    /// sync are never written.
    /// </summary>
    private bool ShouldSynchronize<T>(Brain brain, T synced, T own, HashSet<Guid> deletedSourceIds,
        HashSet<Guid> doNotSyncItemIds) where T : SyncDataModel
    {
        if (synced != null && own != null)
        {
            // A note on the do-not-sync list is skipped even if it was modified.
            if (typeof(T) == typeof(Note))
            {
                var note = own as Note;

                if (doNotSyncItemIds.Contains(note.Id))
                {
                    _logger.Log(DataExchangeLogLevel.Info, brain, Decode("XMGV[W&8iz", "¯ÆùªéNSSÝï") + note.Type + Decode(" ", "") + note.Id + Decode("y\u0017\u0006\u001DU\u0011ìîøþöÃÉ\u0094×\u00ADª±»²\u009CÌ\u0092\u0094f)trr@XV^a:*;2\u0010\u000E\u001E\0®§ÜðñÌÞÔ\u0098Ü®¬º¼\u0087É\u0087\u009E\u0092j-v~\u0002[U][&86>A\t\u0001\u0012]öîäüÒÓËÑ\u0092", "È\u0098\u000Fè,f-Wåüô"), 143);
                    return false;
                }
            }

            if (typeof(T) == typeof(Share))
            {
                var synced_share = synced as Share;
                var own_share = own as Share;
                
                // An own share that is forgotten while the synced copy is not is held back
                // regardless of timestamps.
                if (own_share.ForgottenDateTime.HasValue)
                {
                    if (!synced_share.ForgottenDateTime.HasValue)
                    {
                        _logger.Log(DataExchangeLogLevel.Info, brain, Decode("ìÙÓ¢§»º\u0094ÝÎ¡\u0094k~uqT\u0007", "") + own_share.Id + Decode("", "Â\u0099÷<nÆÖ|¶.½Ò"), 155);
                        return false;
                    }
                }

                // An own share that is not forgotten while the synced copy is forgotten is sent
                // regardless of timestamps.
                if (!own_share.ForgottenDateTime.HasValue)
                {
                    if (synced_share.ForgottenDateTime.HasValue)
                    {
                        _logger.Log(DataExchangeLogLevel.Info, brain, Decode("趴趚燈燗燛燘燖燑燏燊燉\t\u001D窽姹䚘䚙䚝䚅䚁唑叜噾噽噹噺噰", "f.\u000Bç\u00AD¹j´\u009BSf") + own_share.Id + Decode(".b}P\n\\W[/+=>\u0006I\u0002\u0012\u0013êøööØ\u0088ÎØÙä\u00AD½«\u0087\u0088\u009A\u0081\u0099j+~vCFBYEmj\u0003=2\t\u0019\u0011[ááñùùÀ\u008CÄÓ\u00AD¤ï¹«\u0081\u0099\u0085\u008Bh|j6qKHSU`$&42\u0004\u000F_", ""), 160);
                        return true;
                    }
                }
            }

            // Otherwise a record is sent only when its own modification time is strictly later;
            // equal times count as unchanged.
            if (own.ModificationDateTime > synced.ModificationDateTime)
            {
                _logger.Log(DataExchangeLogLevel.Info, brain,
                    Decode("", "\\\u00837ÚÀd<á") + typeof(T).Name + Decode("£", "") + own.Id + Decode("", "") + synced.ModificationDateTime + Decode("Ýdbw:SMBYI!'+y\u0001\u0013N", "Ê£Ó»\u0090«û¦L~M\u0092Nñ6") + own.ModificationDateTime + Decode("", "ÏB«\u0014\u007Fü:t"),
                    167);
                return true;
            }
            
            _logger.Log(DataExchangeLogLevel.Info, brain, Decode("gD\\_,.-!fC", "å$_º+\t\u000C") + typeof(T).Name + Decode("×", "åY\u0004´×D") + own.Id + Decode("", "~L\u0012è¹m¥P\tD\u0081S") + synced.ModificationDateTime + Decode("", "¨»]Øm") + own.ModificationDateTime + Decode("ÙÞThytVL\u0010TV$\"4?A\u001F\u0006\u001A\u0011¤é÷¹ÒÂÄÐß·¯µö", ""),
                172);
            return false;
        }
        
        // A record present only in Own is new since the last sync and is sent unless it is
        // excluded below.
        if (own != null)
        {
            if (typeof(T) == typeof(Note))
            {
                var note = own as Note;
                
                if (doNotSyncItemIds.Contains(note.Id))
                {
                    _logger.Log(DataExchangeLogLevel.Info, brain, Decode("䚜䚗䚑䚏䚑䚚䚐䛩䛯䛭䛶䛿", "\r0\u0017!Îü") + note.Type + Decode("Ñ", "Krx»\u0017ÁÅ\u0082ñ\u001E¬Ý2Mq") + note.Id + Decode("û\u0095\u0088\u0083×\u0093ii}}KLT\u0017R*/26\r\u0011O\u0017\u0013à«öüÌÂÚÐØã¸´µ°\u0092\u0088\u0098\u0082-*C}rIYQ\u001B!!199\0L\u0004\u0013íä¯ôø\u0084Ù×Ó¥¤º°¸Í", ""), 186);
                    return false;
                }    
            }
            
            // A new record whose id was reported deleted since the sync point is not sent.
            if (deletedSourceIds.Contains(own.Id))
            {
                _logger.Log(DataExchangeLogLevel.Info, brain, Decode("vS-,=1<\u0012WT", "áé-<{¬") + typeof(T).Name + Decode("j", "C\u0084Æ»³^") + own.Id + Decode("礑", "") + own.ModificationDateTime + Decode("礛礚礋礍礘礐礓礔礅礚礘礗礖礗", ""), 193);
                return false;
            }

            return true;
        }

        // Reached only when own is null, meaning the record exists only in the last-synced
        // metadata.
        return false;
    }
}
