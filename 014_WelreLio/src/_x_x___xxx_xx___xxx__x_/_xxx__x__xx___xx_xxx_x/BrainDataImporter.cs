using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using INativeCoreUtilities = WelreLio._x_xxx__xx_xxx___.INativeCoreUtilities;

namespace WelreLio._x_x___xxx_xx___xxx__x_._xxx__x__xx___xx_xxx_x
{
    
    public class BrainDataImporter
    {
        
        private readonly _______x_xx__xx_x _environment;
        
        private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreBlobStore _blobStore;
        
        private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ISyncDataStore _syncDataStore;
        
        private readonly WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory _filePathResolverFactory;
        
        private readonly WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.IBrainDataConnectionManager _connectionManager;
        
        private readonly INativeCoreUtilities _nativeUtilities;
        
        private readonly IDataExchangeLogger _logger;
        
        private const int ProgressLogInterval = 5000;
        
        private const int SaveBatchSize = 50000;
        
        private const int GarbageCollectInterval = 10000;

        public BrainDataImporter(_______x_xx__xx_x environment, WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ICoreBlobStore blobStore, WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.ISyncDataStore syncDataStore, WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.IBrainFilePathResolverFactory filePathResolverFactory, WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.IBrainDataConnectionManager connectionManager, INativeCoreUtilities nativeUtilities, IDataExchangeLoggerProvider loggerProvider)
        {
            _environment = environment;
            _blobStore = blobStore;
            _syncDataStore = syncDataStore;
            _filePathResolverFactory = filePathResolverFactory;
            _connectionManager = connectionManager;
            _nativeUtilities = nativeUtilities;
            _logger = loggerProvider.__xxx___x__x_x_xx____x(Unscramble("", "Qå\u0017\"ot"));
        }
        
        public void __xx__xxx_x_x_xxxxx__xx_(IDataExchangeJob job, string itemName, int total, int current)
        {
            if (((current % ProgressLogInterval) 
                        == 0))
            {
                double percent = ((current * 100d) 
                            / total);
                _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Debug, job, (((((((((((((Unscramble("úÔ²\u00AD½¢¸\u0080Ë", "") 
                                    + $"{current:N0}")
                                    + Unscramble("r6\u0006G", "")) 
                                    + $"{total:N0}")
                                    + Unscramble("O^", "?¹M)N´")) 
                                    + $"{percent:N2}")
                                    + Unscramble("~KI", "")) 
                                    + itemName)
                                    + Unscramble("", "\u0010M7»{A¡ªf"))))))), 45);
            }
            if ((current 
                        == total))
            {
                string name = itemName;
                if ((name.IndexOf(Unscramble("l", "\t¯).(\u000EÊ")) 
                            != -1))
                {
                    name = name.Remove(name.IndexOf(Unscramble("\u0092", "ð\u00AD\u00197`¥"))).Trim();
                }
                _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Info, job, (((Unscramble("", "FÊ\u0013Â\u009DëÜ¥#%ý") 
                                + name) 
                                + Unscramble("<\u000E\nxVL#? >\u0006I", "¥\u008E4³\u0014¹X")) 
                                + $"{current:N0}"), 53);
            }
        }
        
        public __xxxxx_x_xx_xx__xxx____ _xx____x___xxxx__x__x_x(IDataExchangeJob job, bool removeMissing, __x___xxx_x______xxxxxx_ changeTracker, System.Nullable<System.Threading.CancellationToken> cancellationToken, System.Action<System.Guid, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x, int, int> progress, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx> onEntityFailed)
        {
            _x_x_x_x_x_x_x_x__xx___ header;
            System.Collections.Generic.HashSet<System.Guid> importedIds;
            string headerLine;
            using (System.IO.StreamReader reader = _syncDataStore.__x_x___xx_xxxx_xx_x_xxx(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._x_xx_xxx______x____x__))
            {
                headerLine = reader.ReadLine();
                header = Newtonsoft.Json.JsonConvert.DeserializeObject<_x_x_x_x_x_x_x_x__xx___>(headerLine);
            }
            _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Info, job, ((((((Unscramble("", "") 
                            + $"{header.BrainId}")
                            + Unscramble("×ÖCuwsCGWR\u001E\u0003#!7\0\u001CO", "")) 
                            + $"{header.ExchangeFormatVersion}")
                            + Unscramble("I", "")))), 68);
            importedIds = (removeMissing 
                        ? new System.Collections.Generic.HashSet<System.Guid>() 
                        : null);
            System.Collections.Generic.HashSet<System.Guid> attachmentOwnerIds = new System.Collections.Generic.HashSet<System.Guid>();
            System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> attachments = new System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>();
            System.Collections.Generic.HashSet<System.Guid> attachmentFolderIds = new System.Collections.Generic.HashSet<System.Guid>();
            System.Collections.Generic.Dictionary<System.Guid, System.Guid> typeIdsByThought = new System.Collections.Generic.Dictionary<System.Guid, System.Guid>();
            int attachmentCount = 0;
            int attachmentTotal = _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._xx_x___xxxxx_xx__xxx___);
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(job, __x_x_x________xxx_xxxx_._xx_x___xxxxx_xx__xxx___, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment) =>
                            {
                                if ((attachment.SourceType == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_._xxx_x_x___xx________x_))
                                {
                                    attachmentOwnerIds.Add(attachment.SourceId);
                                }
                                if ((attachment.SourceType == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_._xxx_x_x___xx________x_))
                                {
                                    changeTracker?._x_xxxxxx____x____x_____(new System.Guid[] {
                                                attachment.SourceId});
                                }
                                else
                                {
                                    if ((attachment.SourceType == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.__x_xxxxx_xx_xxxx_xx__x_))
                                    {
                                        changeTracker?.__x_x_xx__xxxx_xxxx__xx(new System.Guid[] {
                                                    attachment.SourceId});
                                    }
                                    else
                                    {
                                        _ = attachment.SourceType;
                                    }
                                }
                                changeTracker?._____x___xxxxxx_xxxx___x(new System.Guid[] {
                                            attachment.Id});
                                if (attachment.__x_x___x_x__x_x_x__xxx)
                                {
                                    changeTracker?._x__xxxx_x______xxxx_xx(new System.Nullable<System.Guid>(attachment.SourceId), true);
                                }
                                bool hasFile;
                                if (attachment._x_________xx_x_xx_x__x_)
                                {
                                    if ((header.ExchangeFormatVersion < 4))
                                    {
                                        hasFile = true;
                                    }
                                    else
                                    {
                                        hasFile = (header.AttachmentFileStates[attachment.Id] == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__xx_x____x_xxx_x_xxx.Included);
                                    }
                                }
                                else
                                {
                                    if (((attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____) 
                                                || (attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)))
                                    {
                                        hasFile = true;
                                    }
                                    else
                                    {
                                        hasFile = false;
                                    }
                                }
                                if (hasFile)
                                {
                                    attachments.Add(attachment);
                                    if (((int)(_environment._x__xx_xx____x_xx_xx_xxx) 
                                                == 0))
                                    {
                                        if ((job.__xx_x____x_xx__xxx__x._xx_x_x_xx____x_xx__xx__ == false))
                                        {
                                            attachmentFolderIds.Add(attachment.SourceId);
                                        }
                                    }
                                }
                                int previous = attachmentCount;
                                attachmentCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingAttachments, attachmentTotal, attachmentCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("¶\u008ArlwsOL^C", "k\u0080©b,"), attachmentTotal, attachmentCount);
                            }));
            }
            int linkCount = 0;
            int linkTotal = _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._x_______x___x__xx__xx__);
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(job, __x_x_x________xxx_xxxx_._x_______x___x__xx__xx__, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x link) =>
                            {
                                changeTracker?._x_xxxxxx____x____x_____(new System.Guid[] {
                                            link.ThoughtIdA,
                                            link.ThoughtIdB});
                                if ((link.Kind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xx__x______x__xx_xx._x__x___x_x__xx__xx_x___))
                                {
                                    changeTracker?.__x_x_x__x__xx__xxx___x();
                                }
                                if (((link.Meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_._x___x_x_x_x_x__xx___xxx) 
                                            || (link.Meaning == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_xxx_xxx_x_xxx_x_x_.___xxx__x__xxx____x_x__x)))
                                {
                                    typeIdsByThought[link.ThoughtIdB] = link.ThoughtIdA;
                                }
                                if ((link.ThoughtIdA == _______x_____x_xxxx_x__.__xxxx_xxx_xxxx___x_(job.__x_xxx___xxx__x________)))
                                {
                                    changeTracker?.__xx__xx_x_____x___x__();
                                }
                                int previous = linkCount;
                                linkCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingLinks, linkTotal, linkCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("5ééå", "}7/\u0095K\u0086D$2©p\u0094_L"), linkTotal, linkCount);
                            }));
            }
            int thoughtCount = 0;
            int thoughtTotal = _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_.__x__x_xx__xxxx_x__xx_);
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(job, __x_x_x________xxx_xxxx_.__x__x_xx__xxxx_x__xx_, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_ thought) =>
                            {
                                changeTracker?._x_xxxxxx____x____x_____(new System.Guid[] {
                                            thought.Id});
                                if ((thought.Kind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Type))
                                {
                                    changeTracker?.__x_x_x__x__xx__xxx___x();
                                }
                                if ((thought.Kind == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx_xx___xxxx_xxxxx__.Tag))
                                {
                                    changeTracker?._xxxx___xxxxx__xx__x__();
                                }
                                if (typeIdsByThought.ContainsKey(thought.Id))
                                {
                                    thought.TypeId = new System.Nullable<System.Guid>(typeIdsByThought[thought.Id]);
                                }
                                int previous = thoughtCount;
                                thoughtCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingThoughts, thoughtTotal, thoughtCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("áÔ¬¿¶°«\u0095", "w¼\u000Es´B8{\u0095-çÆ"), thoughtTotal, thoughtCount);
                            }));
            }
            int eventCount = 0;
            int eventTotal = _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._x__xx_xxxxx_xx_x__x_xxx);
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__>(job, __x_x_x________xxx_xxxx_._x__xx_xxxxx_xx_x__x_xxx, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_xxxx_____x_xxx__xx__ calendarEvent) =>
                            {
                                changeTracker?.__xx_xx__xxxx__xxx__x_(new System.Guid[] {
                                            calendarEvent.Id});
                                int previous = eventCount;
                                eventCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingCalendarEvents, eventTotal, eventCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("", "-$¶½\u0096^b÷"), eventTotal, eventCount);
                            }));
            }
            if (cancellationToken.HasValue)
            {
                cancellationToken.Value.ThrowIfCancellationRequested();
            }
            int internalCount = 0;
            int internalTotal = 0;
            internalTotal = (internalTotal + _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_.___xxx_x__x__xx__x__x_x));
            internalTotal = (internalTotal + _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_.________x___xx_x__xx__xx));
            internalTotal = (internalTotal + _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._x_xxxx___xx___x__x__x__));
            internalTotal = (internalTotal + _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_.___xx__xxxxx_x_xx__xx___));
            internalTotal = (internalTotal + _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._x_xxxxxxxxxx____x_xxxx));
            internalTotal = (internalTotal + _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._x__x__x______xx_x__xx));
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x____xxxxxxx_x_____x>(job, __x_x_x________xxx_xxxx_.___xxx_x__x__xx__x__x_x, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x____xxxxxxx_x_____x>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x_x____xxxxxxx_x_____x setting) =>
                            {
                                changeTracker?._x_xxxxx______xxxx_x__x_();
                                if ((setting._x__x__xx__x__x___x__x_x() == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.BrainSettingKey.WallpaperImageLocation))
                                {
                                    changeTracker?.____x_xxx__xx_xx__x_x_();
                                }
                                int previous = internalCount;
                                internalCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingInternalItems, internalTotal, internalCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("»\u0097um}x|HbF\\-4n)|!\u0018\u0010\u0011\u0011ÕèàïËÇ×", "¾÷Ìor³Ü\u0005"), internalTotal, internalCount);
                            }));
            }
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___>(job, __x_x_x________xxx_xxxx_.________x___xx_x__xx__xx, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___ change) =>
                            {
                                int previous = internalCount;
                                internalCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingInternalItems, internalTotal, internalCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("oC@^0'1;\u0017\u0011\t\u001E\t¡ô¯ÛòÀÂÔÐ£¦º¼³\u008D¦\u009E\u009F", "\u0089\u008B\u0095{ºj0©ì5ÏÅ'"), internalTotal, internalCount);
                            }));
            }
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_>(job, __x_x_x________xxx_xxxx_._x_xxxx___xx___x__x__x__, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xx___xx_xxx___x__x_ item) =>
                            {
                                int previous = internalCount;
                                internalCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingInternalItems, internalTotal, internalCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("", ""), internalTotal, internalCount);
                            }));
            }
            System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_> deletions = new System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_>();
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_>(job, __x_x_x________xxx_xxxx_.___xx__xxxxx_x_xx__xx___, null, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                            {
                                deletions.Add(deletion);
                                changeTracker?._x_x___x_x___x_x____x___(deletion);
                                int previous = internalCount;
                                internalCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingInternalItems, internalTotal, internalCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("yYJ >=;\r!\u001B\u0013\u0010÷«î¹ôÈÃ×Ï·¥¿½", "@\u0008êü°cLO"), internalTotal, internalCount);
                            }));
            }
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx__x_xxxxx_xxxx_x_x>(job, __x_x_x________xxx_xxxx_._x_xxxxxxxxxx____x_xxxx, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx__x_xxxxx_xxxx_x_x>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx__x_xxxxx_xxxx_x_x entry) =>
                            {
                                int previous = internalCount;
                                internalCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingInternalItems, internalTotal, internalCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("", ""), internalTotal, internalCount);
                            }));
            }
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__>(job, __x_x_x________xxx_xxxx_._x__x__x______xx_x__xx, importedIds, session, cancellationToken, onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__ record) =>
                            {
                                int previous = internalCount;
                                internalCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingInternalItems, internalTotal, internalCount);
                                __xx__xxx_x_x_xxxxx__xx_(job, Unscramble("", "\u0013¡Pº\nôª\u0012"), internalTotal, internalCount);
                            }));
            }
            if (((int)(_environment._x__xx_xx____x_xx_xx_xxx) 
                        == 0))
            {
                UpdateAttachmentFolders(job.__xx_x____x_xx__xxx__x, attachmentFolderIds, false);
            }
            if (removeMissing)
            {
                System.Collections.Generic.IEnumerable<System.Guid> deletedThoughtIds;
                System.Collections.Generic.IEnumerable<System.Guid> deletedLinkIds;
                System.Collections.Generic.IEnumerable<System.Guid> deletedAttachmentIds;
                System.Collections.Generic.IEnumerable<System.Guid> deletedRecordIds;
                System.Collections.Generic.List<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x> deletedAttachments;
                using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
                {
                    System.Collections.Generic.HashSet<System.Guid> obsoleteDeletionIds = new System.Collections.Generic.HashSet<System.Guid>(session.__xxx_xxx_____xx__xxx_x_<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_>(importedIds));
                    foreach (System.Guid id in obsoleteDeletionIds)
                    {
                        _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Debug, job, (Unscramble("", "[Ë\u0085TPÎ") 
                                        + $"{id}"), 340);
                    }
                    session.__xx__x_xxx_x_xxxxxx___<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_>(obsoleteDeletionIds);
                    session._xx_xxxx__x__x_x_xxxx_x();
                }
                deletedThoughtIds = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(deletions, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return (deletion.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_._xx____x_xx___x_xx__x_x._xxx_x_x___xx________x_);
                        }), (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return deletion.Id;
                        });
                deletedLinkIds = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(deletions, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return (deletion.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_._xx____x_xx___x_xx__x_x.__x_xxxxx_xx_xxxx_xx__x_);
                        }), (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return deletion.Id;
                        });
                deletedAttachmentIds = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(deletions, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return (deletion.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_._xx____x_xx___x_xx__x_x.__xxxxxx_x_x_x_xxx__);
                        }), (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return deletion.Id;
                        });
                deletedRecordIds = System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(deletions, (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return (deletion.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_._xx____x_xx___x_xx__x_x._xx_x_xx___x__x_x_xxx__);
                        }), (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxxxxx_x_x__xx____x_ deletion) =>
                        {
                            return deletion.Id;
                        });
                using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
                {
                    deletedAttachments = session._xx_x_xx__x__xx________<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(new System.Collections.Generic.HashSet<System.Guid>(deletedAttachmentIds));
                    session.__xx__x_xxx_x_xxxxxx___<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___xxx_x_____xxxxx_xxx_>(deletedThoughtIds);
                    session.__xx__x_xxx_x_xxxxxx___<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x_x__xx_xx___x_xx_x>(deletedLinkIds);
                    session.__xx__x_xxx_x_xxxxxx___<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(deletedAttachmentIds);
                    session.__xx__x_xxx_x_xxxxxx___<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxxx__x_____xxx_x_xx__>(deletedRecordIds);
                    session._xx_xxxx__x__x_x_xxxx_x();
                }
                if (((int)(_environment._x__xx_xx____x_xx_xx_xxx) 
                            == 0))
                {
                    UpdateAttachmentFolders(job.__xx_x____x_xx__xxx__x, attachmentFolderIds, false);
                    _xx_x__x_xxx______xxx__x brain = job.__xx_x____x_xx__xxx__x;
                    if ((brain._xx_x_x_xx____x_xx__xx__ == false))
                    {
                        foreach (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x deletedAttachment in deletedAttachments)
                        {
                            attachmentFolderIds.Add(deletedAttachment.SourceId);
                        }
                    }
                }
                _blobStore._xxxx__x_x______x___xx_(job.__xx_x____x_xx__xxx__x, new System.Collections.Generic.HashSet<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(deletedAttachments));
            }
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                int updatedCount = 0;
                int processedCount = 0;
                System.Collections.Generic.HashSet<string> seenPaths = new System.Collections.Generic.HashSet<string>();
                foreach (WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment in attachments)
                {
                    if (cancellationToken.HasValue)
                    {
                        cancellationToken.Value.ThrowIfCancellationRequested();
                    }
                    string relativePath = System.IO.Path.Combine(attachment.SourceId.ToString(), WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xxx_xx__xx_xxxx_xx_x.__x_xxx__x__x__x__x_xxx_(attachment));
                    if (seenPaths.Contains(relativePath))
                    {
                        _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Warn, job, (((((Unscramble("", "\u0098g\"¥uN´\u0013") 
                                        + $"{attachment.Id}")
                                        + Unscramble("4@", "\u0002\r¤`].Ç7l¹Ít°")) 
                                        + relativePath)
                                        + Unscramble("\u0017", "Pä.æã\u008F×@Å\u0016¹\u0005ï"))), 395);
                    }
                    else
                    {
                        seenPaths.Add(relativePath);
                        if (((processedCount % GarbageCollectInterval) 
                                    == 0))
                        {
                            _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Debug, job, (((((Unscramble("\u008E\u00A0¤¾\u008D\u0085\u0095ÙFK/wi\u0004JFM!$&89\r\u001EKX", "4\u00A0ªIQTÑ") 
                                            + $"{processedCount}")
                                            + Unscramble("35\u0001", "ù\u0011Ò5A\u008Fa")) 
                                            + $"{attachments.Count}")
                                            + Unscramble("u", "NÕ\u0015\"\u001Bó\u0081"))), 407);
                            System.GC.Collect();
                        }
                        if (((processedCount % 100) 
                                    == 0))
                        {
                            progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.MovingAttachments, attachments.Count, processedCount);
                            _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Debug, job, (((((Unscramble("^b~jLBT\u001A <;7>\u000C\u0006\u0017\u0017ôô´µ", "\u008A`+òt\u009E4'.9Ãf") 
                                            + $"{processedCount}")
                                            + Unscramble("óõÁ", "P\u0010\nia\u0096àlI")) 
                                            + $"{attachments.Count}")
                                            + Unscramble("@", ""))), 413);
                        }
                        try
                        {
                            if (((attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____) 
                                        || (attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx)))
                            {
                                _blobStore._x___xx_xxxxxx_x_xx__x_x(job.__xx_x____x_xx__xxx__x, attachment);
                            }
                            else
                            {
                                using (System.IO.Stream stream = _syncDataStore._xx_x____xxx__x__xx____(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, relativePath, System.IO.FileAccess.Read, 0L, 0L))
                                {
                                    WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x.____x_xx__x__xx_xxx_xx_x result = _blobStore._x__xx_xxx_xx___x__xx_xx(job.__xx_x____x_xx__xxx__x, attachment, stream, true);
                                    if ((result._xxx__x_xxxx__xxxxxx_xx() == false))
                                    {
                                        _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Error, job, ((Unscramble("`^AU3h,9-\u001D\u0002\u001C\u001E\u00A0æúáýÀÂÜÝÑ²í\u00A0´Â\u008B\u009C\u0098\u009C&~`tPL\u0010", "") 
                                                        + result.Errors[0]) + Unscramble("?", "<\u009EÁt«·")), 423);
                                    }
                                    long length = _syncDataStore.__x_xx___x_xx___xx_xxx_x(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, relativePath);
                                    if ((length != attachment.DataLength))
                                    {
                                        attachment.DataLength = length;
                                        session._xxx_x_xx__xxxx_x_xx__<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x>(attachment, false, false);
                                        updatedCount++;
                                    }
                                }
                            }
                        }
                        catch (System.Exception ex)
                        {
                            _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Error, job, (((((((Unscramble("Ãõ÷þÒÝÙØÐå¨¦¨\u0088\u0086\u0088Ö\u0094h||hU\u0008@P\u001D\"\"><@", "") 
                                            + relativePath)
                                            + Unscramble("", "")) 
                                            + $"{attachment.DataLength}")
                                            + Unscramble("\u0008\u0019", "")) 
                                            + $"{ex}"))), 436);
                        }
                        processedCount++;
                    }
                }
                session._xx_xxxx__x__x_x_xxxx_x();
            }
            if (((int)(_environment._x__xx_xx____x_xx_xx_xxx) 
                        == 0))
            {
                UpdateAttachmentFolders(job.__xx_x____x_xx__xxx__x, attachmentFolderIds, true);
            }
            return new __xxxxx_x_xx_xx__xxx____(System.Linq.Enumerable.ToList(attachmentOwnerIds));
        }
        
        public void __xx_xx_x__x__x__x___x__(IDataExchangeJob job, System.Action<System.Guid, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x, int, int> progress, System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx> onEntityFailed)
        {
            int syncPointTotal;
            int syncPointCount = 0;
            using (WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session = _connectionManager._xxx_xxx___xx__x___x_xx(job.__xx_x____x_xx__xxx__x))
            {
                if ((_syncDataStore._xxx____x__x___x_xxx_xxx(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._xxxxx_x__x_x___xx__x_x_) == false))
                {
                    _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Warn, job, Unscramble("aY\u001D\u00172<:@7\u0001\u001C\u0012÷ù¿¸ÌÍÄÄË«§·ù", ""), 460);
                    return;
                }
                syncPointTotal = _syncDataStore._xx_x_xx_x_xx___x_xxx__(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, __x_x_x________xxx_xxxx_._xxxxx_x__x_x___xx__x_x_);
                this.ImportEntities<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xx__xxx__xx_x______x>(job, __x_x_x________xxx_xxxx_._xxxxx_x__x_x___xx__x_x_, null, session, default(System.Nullable<System.Threading.CancellationToken>), onEntityFailed, new System.Action<WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xx__xxx__xx_x______x>((WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.____xx__xxx__xx_x______x syncPoint) =>
                            {
                                int previous = syncPointCount;
                                syncPointCount = (previous + 1);
                                progress.Invoke(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xx_xx_x__x_____x.InsertingSyncPoints, syncPointTotal, syncPointCount);
                            }));
            }
        }
        
        private void UpdateAttachmentFolders(_xx_x__x_xxx______xxx__x brain, System.Collections.Generic.HashSet<System.Guid> folderIds, bool finished)
        {
            WelreLio._x_x___xxx_xx___xxx__x_._x__x__xx___x_xx__x__.__xxx_xx__xx_xxxx_xx_x resolver = _filePathResolverFactory.__x_xxxxxxx__x__xxxxx_xx(brain);
            foreach (System.Guid id in folderIds)
            {
                string folder = resolver._x__xx_x_xxxx___x__xx__x(id);
                if (System.IO.Directory.Exists(folder))
                {
                    _nativeUtilities.SetFinderFlag(folder, finished);
                }
            }
        }
        
        private void ImportEntities<T>(IDataExchangeJob job, string fileName, System.Collections.Generic.HashSet<System.Guid> importedIds, WelreLio._x_x___xxx_xx___xxx__x_.___x__x_x____xxx__x___xx.BrainDatabaseContext session, System.Nullable<System.Threading.CancellationToken> cancellationToken, System.Action<T> onFailed, System.Action<T> onEntity) where T : WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__x___x____xxxx_xxx, new()
        {
            int count = 0;
            using (System.IO.StreamReader reader = _syncDataStore.__x_x___xx_xxxx_xx_x_xxx(job.___x__x_____xx_xxx_xxxxx, WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._x__xxx_xxxxxxx_x_x.___x____xx______x_x__, fileName))
            {
                try
                {
                    session._____x_x_x_x______x__x__();
                    foreach (_xx__x_xxx_x___x___x_x<T> record in _xxxxx__xx__xxxxxx____._x_xxx___xxxx__xx__x__xx<_xx__x_xxx_x___x___x_x<T>>(reader))
                    {
                        if (cancellationToken.HasValue)
                        {
                            cancellationToken.Value.ThrowIfCancellationRequested();
                        }
                        if ((importedIds != null))
                        {
                            importedIds.Add(record.Entity.Id);
                        }
                        if ((record.Entity is WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x))
                        {
                            WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x attachment = (record.Entity as WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x);
                            if (((attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___.________xxxxxxx_xx_xx_) 
                                        || ((attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._xxxxxxxx__x_xxx_x____) 
                                        || ((attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._x_xx_x___x_x__x_xx_xxx) 
                                        || (attachment.Type == WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx__x_x_xx__x_x__xxx___._____xxxx____xx_xx_xx)))))
                            {
                                string name = WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x____x_____x___xx__xx(attachment.Name, false, true);
                                string location = WelreLio.___x_xx_x___xx__x__x.___x_xxx_x___x___x_xxx_._x____x_____x___xx__xx(attachment.Location, true, true);
                                if (((name != attachment.Name) 
                                            || (location != attachment.Location)))
                                {
                                    _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Warn, job, (((Unscramble("", "\u0092\u0098¨~À\n") 
                                                    + attachment.Name) 
                                                    + Unscramble("", "jëy\u0007ß@þµËë§\u008C")) 
                                                    + name) 
                                                    + Unscramble("ja", "\u001D¹\u009EÒ"), 517);
                                    attachment.Name = name;
                                    attachment.Location = location;
                                }
                            }
                        }
                        onEntity(record.Entity);
                        try
                        {
                            if ((record.Entity is WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___))
                            {
                                WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___ change = (record.Entity as WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xx_x__x___xxx__x_xx___);
                                if (((change.OldValue != null) 
                                            && (change.OldValue.Length > 1024)))
                                {
                                    change.OldValue = change.OldValue.Substring(0, 1024);
                                }
                                if (((change.NewValue != null) 
                                            && (change.NewValue.Length > 1024)))
                                {
                                    change.NewValue = change.NewValue.Substring(0, 1024);
                                }
                            }
                            if (record.IsNew)
                            {
                                session._____x____xxxx_x__xxxxx_<T>(record.Entity);
                            }
                            else
                            {
                                session._xxx_x_xx__xxxx_x_xx__<T>(record.Entity, false, false);
                            }
                        }
                        catch (System.Exception ex)
                        {
                            _logger.___x_x_x_____xx___x_xxxx(WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.___x______x_xx_xx___xx_x.Error, job, (((((((Unscramble("7\u000BòèüµõÍÙÔÊË¯£³û\u008D\u009BÐ\u0082\u008Ebl`rLN\u0010RP1%'#A", "\u0081DÙÒ°") 
                                            + $"{record.Entity}")
                                            + Unscramble("", "M¹÷£Ìýë\u0019C")) 
                                            + $"{record.Entity.Id}")
                                            + Unscramble("", "ß7\u0092¦¨$0")) 
                                            + $"{record.IsNew}")
                                            + Unscramble("«", "ÎJt\u0014¨\u0097")) 
                                            + $"{ex}"), 548);
                            onFailed(record.Entity);
                        }
                        count++;
                        if (((count % SaveBatchSize) 
                                    == 49999))
                        {
                            session._xx_xxxx__x__x_x_xxxx_x();
                        }
                    }
                }
                finally
                {
                    session.___xx__x__xxxx_xxx___x_();
                    session._xx_xxxx__x__x_x_xxxx_x();
                }
            }
        }
        
        private static string Unscramble(string text, string key)
        {
            char seed = ((char)((((key[0] + key[1]) 
                        + key[2]) 
                        + key[3])));
            char[] chars = text.ToCharArray();
            for (int i = 0; (i < chars.Length); i++)
            {
                chars[i] = ((char)((chars[i] 
                            ^ ((seed + (i * 7)) 
                            % 255))));
            }
            return new string(chars);
        }
    }
}
