#region

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using WelreLio.Core.DTO;
using WelreLio.Core.Helpers;
using WelreLio.Core.Models;
using WelreLio.Core.Services;
using WelreLio.Sys.Logging;

#endregion

namespace WelreLio.Core
{
    /// <summary>
    /// Represents welrelio data service class
    /// </summary>
    public partial class BrainDataService
    {
        private const int MaxRetries = 5;
        public const int MaxNameLength = 1024;
        public const int MaxLabelLength = 140;
        public const int MaxTypeNameLength = 40;
        public const int MaxLinkNameLength = 1024;
        public const int MaxTagNameLength = 1024;
        public const int MaxNoteSearchLength = 4000;
        public const int MaxLocationLength = 1024;
        public const int MaxKeywordLength = 1024;
        public const int MaxSearchResults = 150;
        public const int DefaultPageSize = 50;
        /// <summary>
        /// 40320 minutes is 28 days.
        /// </summary>
        public const int MaxEventAgeMinutes = 40320;

        private readonly CoreConfiguration coreConfiguration;
        private readonly ICoreBlobStore coreBlobStore;
        private readonly ICoreQueue coreQueue;
        private readonly ICoreCache coreCache;
        private readonly IAttachmentSearchLogic attachmentSearchLogic;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly IAppDataLocationResolver appDataLocationResolver;
        private readonly IBrainDataConnectionManager brainDataConnectionManager;

        private const int BatchSize = 1000;
        private const int QueryChunkSize = 1000;
        private const int LargeBatchSize = 5000;
        private const int MaxBatchSize = 20000;
        private const int SmallBatchSize = 200;
        private const int MaxParallelism = 4;

        private BrainEvent pendingEvent;

        private static readonly ILogger logger;

        /// <summary>
        /// Creates a brain data service
        /// </summary>
        /// <param name="coreConfiguration">Configuration of the core components</param>
        /// <param name="coreBlobStore">Blob store to be accessed by welrelio data service</param>
        /// <param name="coreQueue">Queue were core events are published for other components to respond too</param>
        /// <param name="coreCache">Core cache.</param>
        /// <param name="attachmentSearchLogic">Attachment search logic.</param>
        /// <param name="brainFilePathResolverFactory">Brain file path resolver factory.</param>
        /// <param name="appDataLocationResolver">App data location resolver.</param>
        /// <param name="brainDataConnectionManager">Brain data connection manager.</param>
        public BrainDataService(CoreConfiguration coreConfiguration, ICoreBlobStore coreBlobStore, ICoreQueue coreQueue, ICoreCache coreCache, IAttachmentSearchLogic attachmentSearchLogic, IBrainFilePathResolverFactory brainFilePathResolverFactory, IAppDataLocationResolver appDataLocationResolver, IBrainDataConnectionManager brainDataConnectionManager)
        {
            this.coreConfiguration = coreConfiguration;
            this.coreBlobStore = coreBlobStore;
            this.coreQueue = coreQueue;
            this.coreCache = coreCache;
            this.attachmentSearchLogic = attachmentSearchLogic;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.appDataLocationResolver = appDataLocationResolver;
            this.brainDataConnectionManager = brainDataConnectionManager;
        }

        /// <summary>
        /// Returns if the connected brain exists or not
        /// </summary>
        /// <param name="connectionInfo">Connection info of welrelio to determine the existence</param>
        /// <returns>True if welrelio exists, false otherwise</returns>
        public bool BrainExists(BrainConnectionInfo connectionInfo)
        {
            // The connection is disposed as soon as the check returns.
            using (var brainDataConnection = brainDataConnectionManager.GetBrainDataConnection(connectionInfo))
            {
                return brainDataConnection.CheckBrainExists();
            }
        }

        private static string DecodeString(string text, string key)
        {
            // The key must hold at least four characters or this throws. Its first four character
            // codes are summed into one seed.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The modulo binds tighter than the XOR, so each character is XORed with (seed + 7
                // * index) % 255; index 2 adds 14 to the seed before the modulo. Running the same
                // key over the result again restores the input.
                chars[index] = (char)(chars[index] ^ (seed + (index * 7)) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Initializes a new database for the connected brain
        /// </summary>
        /// <param name="connectionInfo">Connection info of welrelio to initialize</param>
        /// <param name="progressCallback">Callback receiving the progress of the initialization</param>
        public void InitializeNewDatabase(BrainConnectionInfo connectionInfo, Action<int, int, string> progressCallback)
        {
            using (var brainDataConnection = brainDataConnectionManager.GetBrainDataConnection(connectionInfo))
            {
                brainDataConnection.InitializeNewDatabase(progressCallback, true, true, true);
            }
        }

        /// <summary>
        /// Loads all entities of the given type for welrelio
        /// </summary>
        /// <typeparam name="T">Type of the entities to load</typeparam>
        /// <param name="context">Context of welrelio to load the entities from</param>
        /// <returns>Success or failure result of the database opperation</returns>
        public BrainEventResult LoadEntities<T>(BrainDataContext context) where T : BrainEntity
        {
            if (!context.ConnectionInfo.IsSchemaValid)
            {
                return ResultFactory<BrainEventResult>.GenericInvalidSchema();
            }
            // The entities are loaded into the context's repository; the result carries no
            // payload.
            context.Repository.LoadAll<T>();
            return BrainEventResult.Success(null);
        }

        private bool IsAccessAllowed(BrainConnectionInfo connectionInfo, Guid thoughtId, Attachment.ThoughtPermissionPolicy permissionPolicy)
        {
            if (!connectionInfo.IsValid)
            {
                return false;
            }
            // Only public readers are restricted by the permission policy; any other access mode
            // on a valid connection is allowed.
            if (connectionInfo.AccessMode == UserAccessMode.PublicReader)
            {
                if (permissionPolicy == Attachment.ThoughtPermissionPolicy.HomeThought)
                {
                    return IsReachableFromHomeThought(connectionInfo, thoughtId).IsTrue();
                }
                if (permissionPolicy == Attachment.ThoughtPermissionPolicy.OnlyPublicThoughts)
                {
                    return IsThoughtPublic(connectionInfo, thoughtId).IsTrue();
                }
                if (permissionPolicy == Attachment.ThoughtPermissionPolicy.IgnoreRestrictions)
                {
                    return connectionInfo.IsValid;
                }
                // Public readers with a policy value none of the branches above handles get an
                // exception rather than a denial.
                throw new Exception(DecodeString("FtDP_S^0.6y\u0013\u0008\u001B\u0007\u001FæªôöëÏÙÍ\u009B¶°\u00A0²", "Ã¾FJmt"));
            }
            return true;
        }

        /// <summary>
        /// Sets up a new brain with the given name and a home thought of the same name
        /// </summary>
        /// <param name="context">Context of welrelio to set up</param>
        /// <param name="brainName">Name of welrelio</param>
        /// <returns>Success or failure result of the database opperation</returns>
        public BrainEventResult SetupNewBrain(BrainDataContext context, string brainName)
        {
            // The schema is validated first because every later step silently does nothing on an
            // invalid schema, and their results are not checked here.
            brainDataConnectionManager.ValidateBrainSchema(context.ConnectionInfo);
            brainName = NameSanitizer.Clean(brainName);
            SaveBrainName(context, brainName);
            // The home thought carries the cleaned brain name. Its id only exists after creation,
            // so the home setting must be saved after this.
            ThoughtResult homeThought = CreateThought(context, brainName, null, LinkRelation.NoValue, ThoughtKind.Normal, default(Guid?), default(Guid?));
            SaveHomeThoughtId(context, homeThought.Thought.Id);
            // The cache is cleared last so later reads see the new name and home thought.
            ClearCache(context);
            return BrainEventResult.Success(null);
        }

        private BrainSnapshot.SettingsInfo GetBrainSettingsInfo(BrainConnectionInfo connectionInfo)
        {
            BrainSettingsResult settingsResult = LoadBrainSettings(connectionInfo);
            return BrainSnapshot.SettingsInfo.Create(connectionInfo.BrainId, settingsResult.BrainSettings);
        }

        /// <summary>
        /// Saves a brain setting and publishes the change
        /// </summary>
        /// <param name="context">Context of welrelio to save the setting in</param>
        /// <param name="key">Key of the setting</param>
        /// <param name="value">New value of the setting</param>
        public void SaveBrainSetting(BrainDataContext context, BrainSettingKey key, string value)
        {
            Guid settingId;
            BrainConnectionInfo connectionInfo = context.ConnectionInfo;
            // An invalid schema makes this return without saving or reporting anything.
            if (!connectionInfo.IsSchemaValid)
            {
                return;
            }
            // The setting is looked up by an id built from welrelio id and the key. If none is
            // found, a new row is inserted.
            settingId = BrainSetting.CreateId(context.BrainId, key);
            BrainSetting setting = context.Repository.Find<BrainSetting>(settingId);
            if (setting != null)
            {
                // The previous value is captured before overwriting so the change event can carry
                // both old and new values.
                string oldValue = setting.Value;
                setting.Value = value;
                context.Repository.Update<BrainSetting>(setting, true, true, false);
                // Thumbnail date changes are saved but never published as events.
                if (ShouldPublishSettingEvent(key))
                {
                    PublishEntityEvent(context, (BrainEntity)setting, BrainEvent.ChangeType.ChangedSetting, oldValue, setting.Value);
                    return;
                }
            }
            else
            {
                setting = BrainSetting.Create(context.BrainId, key);
                setting.Value = value;
                context.Repository.Insert<BrainSetting>(setting);
                if (ShouldPublishSettingEvent(key))
                {
                    // A new setting is published as a creation with no old value.
                    PublishEntityEvent(context, (BrainEntity)setting, BrainEvent.ChangeType.Created, (string)null, setting.Value);
                }
            }
        }

        private bool ShouldPublishSettingEvent(BrainSettingKey key)
        {
            if (key == BrainSettingKey.ThumbnailDate)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Saves the name of welrelio
        /// </summary>
        /// <param name="context">Context of welrelio to rename</param>
        /// <param name="brainName">New name of welrelio</param>
        /// <returns>Success or failure result of the database opperation</returns>
        public BrainEventResult SaveBrainName(BrainDataContext context, string brainName)
        {
            if (!context.ConnectionInfo.IsSchemaValid)
            {
                return ResultFactory<BrainEventResult>.GenericInvalidSchema();
            }
            brainName = NameSanitizer.Clean(brainName);
            // The name is cleaned here as well, so callers other than setup also store a cleaned
            // name.
            SaveBrainSetting(context, BrainSettingKey.BrainName, brainName);
            // The registration is updated after the setting is saved so it picks up the new name.
            UpdateBrainRegistration(context);
            // The list is invalidated before listeners are notified, so they reload fresh data.
            context.BrainList.Invalidate();
            context.BrainList.NotifyChanged();
            return BrainEventResult.Success(null);
        }

        /// <summary>
        /// Saves the home thought of welrelio
        /// </summary>
        /// <param name="context">Context of welrelio</param>
        /// <param name="value">Id of the new home thought</param>
        /// <returns>Success or failure result of the database opperation</returns>
        public BrainEventResult SaveHomeThoughtId(BrainDataContext context, Guid value)
        {
            if (!context.ConnectionInfo.IsSchemaValid)
            {
                return ResultFactory<BrainEventResult>.GenericInvalidSchema();
            }
            // The id is stored as its string form because settings hold string values.
            SaveBrainSetting(context, BrainSettingKey.HomeThoughtId, value.ToString());
            return BrainEventResult.Success(null);
        }

        /// <summary>
        /// Loads the graph surrounding a thought
        /// </summary>
        /// <param name="connectionInfo">Connection info of welrelio to load the graph from</param>
        /// <param name="thoughtId">Id of the thought at the center of the graph</param>
        /// <param name="includeSiblings">Include the siblings of the thought</param>
        /// <param name="includeJumps">Include the jump thoughts</param>
        /// <param name="publicOnly">Only include public thoughts, always true for public readers</param>
        /// <param name="includeTags">Include the tags of the thoughts</param>
        /// <returns>The loaded graph</returns>
        public ThoughtGraphResult GetThoughtGraph(BrainConnectionInfo connectionInfo, Guid thoughtId, bool includeSiblings, bool includeJumps, bool publicOnly, bool includeTags)
        {
            if (!connectionInfo.IsValid)
            {
                return ResultFactory<ThoughtGraphResult>.GenericInvalidSchema();
            }
            // Public readers always get public thoughts only, whatever the caller passed.
            if (connectionInfo.AccessMode == UserAccessMode.PublicReader)
            {
                publicOnly = true;
            }
            BrainSnapshot.ThoughtGraph graph;
            using (var brainDataConnection = brainDataConnectionManager.GetBrainDataConnection(connectionInfo))
            {
                var graphLoader = new ThoughtGraphLoader(connectionInfo.BrainId, brainDataConnection);
                graph = graphLoader.Load(thoughtId, includeSiblings, includeJumps, false, publicOnly, includeTags);
            }
            return ThoughtGraphResult.FromGraph(graph);
        }

        /// <summary>
        /// Returns the ids of the thoughts linked to a thought by the requested relations
        /// </summary>
        /// <param name="connectionInfo">Connection info of welrelio to search the links in</param>
        /// <param name="thoughtId">Id of the thought</param>
        /// <param name="includeChildren">Include the children</param>
        /// <param name="includeParents">Include the parents</param>
        /// <param name="includeJumps">Include the jumps</param>
        /// <returns>The ids of the linked thoughts</returns>
        public ValueResult<HashSet<Guid>> GetLinkedThoughtIds(BrainConnectionInfo connectionInfo, Guid thoughtId, bool includeChildren, bool includeParents, bool includeJumps)
        {
            if (!connectionInfo.IsValid)
            {
                return ResultFactory<ValueResult<HashSet<Guid>>>.GenericInvalidSchema();
            }
            using (var brainDataConnection = brainDataConnectionManager.GetBrainDataConnection(connectionInfo))
            {
                try
                {
                    // A set, so a thought joined by several matching links appears once. Relations
                    // other than child, parent and jump are never collected.
                    var linkedThoughtIds = new HashSet<Guid>();
                    foreach (Link link in brainDataConnection.GetLinksOfThought(thoughtId))
                    {
                        Guid otherThoughtId;
                        LinkRelation relation;
                        // A link can be stored with this thought on either end. When it is end B,
                        // the relation is reversed so it always reads from this thought's side. A
                        // link from the thought to itself takes this branch.
                        if (link.ThoughtIdB == thoughtId)
                        {
                            otherThoughtId = link.ThoughtIdA;
                            relation = Link.ReverseRelation(link.Relation);
                        }
                        else
                        {
                            otherThoughtId = link.ThoughtIdB;
                            relation = link.Relation;
                        }
                        if (relation == LinkRelation.Child && includeChildren)
                        {
                            linkedThoughtIds.Add(otherThoughtId);
                        }
                        else if (relation == LinkRelation.Parent && includeParents)
                        {
                            linkedThoughtIds.Add(otherThoughtId);
                        }
                        else if (relation == LinkRelation.Jump && includeJumps)
                        {
                            linkedThoughtIds.Add(otherThoughtId);
                        }
                    }
                    return ValueResult<HashSet<Guid>>.Success(linkedThoughtIds);
                }
                catch (Exception exception)
                {
                    logger.Error(LogMessage.Format(DecodeString(")i\u001D", "ºBþVpWGÚ\u0005\u008D¸"), new object[] { exception }), 281);
                    // With a debugger attached the exception is rethrown; otherwise it is logged
                    // and turned into a failure result with no error list.
                    if (Debugger.IsAttached)
                    {
                        throw;
                    }
                    return ResultFactory<ValueResult<HashSet<Guid>>>.Failure((List<string>)null);
                }
            }
        }

        /// <summary>
        /// Loads the note text of a thought
        /// </summary>
        /// <param name="connectionInfo">Connection info of welrelio to load the note from</param>
        /// <param name="thoughtId">Id of the thought</param>
        /// <param name="permissionPolicy">Policy deciding whether public readers may read the note</param>
        /// <returns>The note text and its type</returns>
        public NoteResult GetNote(BrainConnectionInfo connectionInfo, Guid thoughtId, Attachment.ThoughtPermissionPolicy permissionPolicy)
        {
            // A denied reader gets the same invalid-schema result as an invalid connection, so
            // callers cannot tell the two apart.
            if (!IsAccessAllowed(connectionInfo, thoughtId, permissionPolicy))
            {
                return ResultFactory<NoteResult>.GenericInvalidSchema();
            }
            Attachment note = GetNoteAttachment(connectionInfo, thoughtId, NoteType.Undefined, default(Guid?));
            // A thought without a note attachment yields empty markdown text rather than a
            // failure.
            if (note == null)
            {
                return NoteResult.Create("", NoteType.MarkdownText);
            }
            string content = "";
            using (BlobReadResult blob = coreBlobStore.OpenRead(connectionInfo, note))
            {
                // If the blob is missing, the content stays empty but the attachment's own note
                // type is still returned.
                if (blob.Exists)
                {
                    // Disposing the reader also closes the blob stream before the blob result
                    // itself is disposed.
                    using (var reader = new StreamReader(blob.Stream))
                    {
                        content = reader.ReadToEnd();
                    }
                }
            }
            // An undefined type is inferred from the location suffix. The change is made only on
            // this in-memory attachment; nothing here saves it.
            if (note.NoteType == NoteType.Undefined && note.Location.EndsWith(DecodeString("]\u0017å", "\u007FÌHÞ¼u")))
            {
                note.NoteType = NoteType.MarkdownText;
            }
            return NoteResult.Create(content, note.NoteType);
        }
    }
}
