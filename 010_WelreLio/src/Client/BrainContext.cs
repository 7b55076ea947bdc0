using Newtonsoft.Json;
using WelreLio.Client.AttachmentCreation;
using WelreLio.Client.Connectors;
using WelreLio.Client.Plex;
using WelreLio.Client.Plex.Searching;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Core.FileSystem;
using WelreLio.Core.Model;
using static WelreLio.Core.Model.Attachment; // its nested types
using WelreLio.Core.Model.Provenance;
using WelreLio.Core.Model.Sync;
using WelreLio.Core.Query;
using WelreLio.Core.Response;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
using WelreLio.Core.Support;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using WelreLio.Client.Timeline;
using System.Net;
using WelreLio.Sys.Layout;
using System.IO;
using WelreLio.Core.Util;
using System.Diagnostics;
using WelreLio.Core.Model.Transient;
using IxlerioPump;
using Ipc;
using CalsaVia;
using CalsaVia.Crumb;
using System.Net.Http;
using WelreLio.Client.Plex.Persistence;
using WelreLio.Core.Commands.CombinedCommands;
using WelreLio.Core.FileSystem.TemplateResolving;
using WelreLio.Core.Actions;
using WelreLio.Core.Undo;
using WelreLio.Client.ControlPanel;
using WelreLio.Core.Support.Encryption;
using WelreLio.Core.Versioning;
namespace WelreLio.Client
{
    public partial class BrainContext
    {
        #region Constants and Statics
        public const string MinimumRecommendedVersionForBrainDatabase = "11.0";   //These versions must be in sync with
        public const string MinimumRequiredVersionForBrainDatabase = null;       //BrainLogic ensure all migrations are run
        public const string FILE_PROTOCOL = "file://";
        public const string INTERNAL_FILE_PROTOCOL = "internal://file/";
        public const string OPENFILE_SCHEME = "openfile://";
        public const string BRAIN_CMD_SCHEME = "braincmd://";

        /// <summary>
        /// Caps how many characters of a name MakeHumanReadableForUrl keeps; the cut happens before
        /// symbols and spaces are removed, so the slug can end up shorter than this.
        /// </summary>
        private const int MAX_HUMAN_READABLE_LENGTH = 75;
        private const bool USE_BRAINGRAPH_CACHE = true;
        private const int MaxDistance = 8;

        private static readonly ILogger logger = Logger.Instance;

        private static readonly Regex singleSpaceRegex;

        public static EventHandler<AttachmentCreationOperationGroup> OnProcessAttachmentCreationOperationGroupSuccess;

        public delegate void UpdateTabNameHandler(string newName);
        public UpdateTabNameHandler UpdatedTabName;

        public delegate void UpdateTabBrainStatusHandler(BrainStatus brainStatus);
        public UpdateTabBrainStatusHandler UpdateTabBrainStatus;

        /// <summary>
        /// Allow-list used by GetAttachmentsForDisplay; any attachment type not named here, such as
        /// icon attachments, is left out of the displayed list.
        /// </summary>
        private static readonly AttachmentType[] attachmentTypesForDisplay =
        {
            AttachmentType.Thought,
            AttachmentType.Jump,
            AttachmentType.WebPage,
            AttachmentType.RDFResource,
            AttachmentType.File,
            AttachmentType.Application,
            AttachmentType.Directory,
            AttachmentType.Executable,
            AttachmentType.Image,
            AttachmentType.Mail,
            AttachmentType.MagnetLink
        };
        #endregion

        #region Localization
        /// <summary>
        /// Examples: "" stays "", "a" becomes "A", "release" becomes "Release", and an all-caps
        /// word like "NASA" becomes "Nasa" because the rest is lowercased; mixed case such as
        /// "iPhone" becomes "IPhone" with the tail untouched. A null argument throws on the Length
        /// read.
        /// </summary>
        private static string UppercaseFirstCharacter(string str)
        {
            if (str.Length < 1)
                return str;

            if (str.Length == 1)
                return str.ToUpper();

            // This test is also true for strings without letters, e.g. "42", which come back
            // unchanged.
            if (str.ToUpper().Equals(str))
                return str.Substring(0, 1).ToUpper() + str.Substring(1, str.Length - 1).ToLower();

            return str.Substring(0, 1).ToUpper() + str.Substring(1, str.Length - 1);
        }

        /// <summary>
        /// Builds a CamelCase slug for a brain URL. Trace for "Release notes: v2!": the length cap
        /// does nothing, filtering gives "Release notes v2", splitting gives
        /// "Release","notes","v2", capitalising gives "ReleaseNotesV2", and that is URL-encoded.
        /// </summary>
        public static string MakeHumanReadableForUrl(string str)
        {
            str = str.Substring(0, Math.Min(str.Length, MAX_HUMAN_READABLE_LENGTH));
            str = new string(str.Where(c => Char.IsLetterOrDigit(c) || c == ' ').ToArray()); //remove symbols
            // Repeated spaces produce empty entries here; UppercaseFirstCharacter returns them
            // unchanged and the join drops them.
            var strings = str.Split(" ".ToCharArray());
            for (var i = 0; i < strings.Length; i++) strings[i] = UppercaseFirstCharacter(strings[i]);
            str = string.Join("", strings);
            return WebUtility.UrlEncode(str); //like "ReleaseNotes" or "Work";
        }

        public string MakeBrainBelleRenURL(Thought t, string remoteHost, bool forceAbsolute = false)
        {
            if (forceAbsolute == false && t.BrainId == BrainId)
            {
                //prepare URL like "brain://xbv7A_1LNkmj0GC1hjB2KA/Release_Notes"
                string shortId = GuidUtility.ToShortGuid(t.Id);
                string name = MakeHumanReadableForUrl(t.CleanedUpName);
                return "brain://" + shortId + "/" + name;
            }
            else //going outside welrelio
            {
                //Get the remoteUrl. If clipboard doesnt have one build one
                if (remoteHost == null)
                {
                    logger.Error(LogMessage.Create("MakeBrainBelleRenURL expected a remoteHost for paste belleren from other brain"), 121);
                    return ""; //no valid url to work with
                }

                string brainId = GuidUtility.ToShortGuid(t.BrainId);
                string shortThoughtId = GuidUtility.ToShortGuid(t.Id);
                string name = MakeHumanReadableForUrl(t.CleanedUpName);

                return "brain://" + remoteHost + "/" + brainId + "/" + shortThoughtId + "/" + name;
            }
        }
        #endregion

        #region Props

        public bool IncludeForgottenThoughts { get; private set; }
        public bool ShouldHidePrivateThoughts { get; private set; }
        public double NotesEditorTextZoomRatio { get; set; }
        public Guid ContextId { get; private set; }
        public Plex.Plex Plex { get; private set; }
        public Timeline.Timeline Timeline { get; private set; }
        public BrainGraph BrainGraph { get; private set; }
        /// <summary>
        /// Brain and BrainId are null-safe before Init; BrainId reads Guid.Empty until a BrainGraph
        /// is set.
        /// </summary>
        public ExtendedBrainInfo Brain { get { return BrainGraph == null ? null : BrainGraph.Brain; } }
        public Guid BrainId { get { return BrainGraph == null ? Guid.Empty : BrainGraph.Brain.Id; } }
        /// <summary>
        /// Not null-safe: every proxy method that goes through this property throws if Init has not
        /// set BrainGraph yet.
        /// </summary>
        private BrainLogicConnector BrainLogicConnector { get { return BrainGraph.Brain.BrainLogicConnector; } }
        private readonly NotificationManager notificationManager;
        private readonly BrainDataManager brainDataManager;
        private readonly ClientLogic clientLogic;


        private readonly CoreFilePathResolver coreFilePathResolver;
        private readonly ApplicationFilePathResolver applicationFilePathResolver;
        private readonly AttachmentSourceDirectoryVerifier attachmentSourceDirectoryVerifier;
        private readonly FileSystemEventProcessor fileSystemEventProcessor;
        private readonly PlatformInfo platformInfo;
        private readonly IBrainFilePathResolverFactory brainFilePathResolverFactory;
        private readonly UndoRedoManager undoRedoManager;
        private readonly CoreSettings coreSettings;

        public PastThoughtsList InstancePtl { get; set; }
        public NavigationStack NavigationStack { get; set; }
        public ThoughtGraph CurrentThoughtGraph { get; private set; }

        /// <summary>
        /// Null when no thought graph has been loaded.
        /// </summary>
        public Thought ActiveThought
        {
            get { return CurrentThoughtGraph == null ? null : CurrentThoughtGraph.ActiveThought; }
        }

        public BrainSettings CurrentBrainSettings
        {
            get { return BrainGraph == null ? null : BrainGraph.BrainSettings; }
        }

        private byte[] notesBOM = new byte[] { 0xEF, 0xBB, 0xBF };
        private object ensureThoughtTypeTreeLockObject = new object();
        private object ensureThoughtTagTreeLockObject = new object();
        private Dictionary<Guid, DateTime> snoozeTimes = new Dictionary<Guid, DateTime>();
        #endregion

        public event EventHandler<AttachmentEvent> AttachmentAdded;
        private void OnAttachmentAdded(AttachmentEvent e) { if (AttachmentAdded != null) AttachmentAdded(this, e); }
        public event EventHandler<ActivatingEventArgs> ActivatingThought;
        private void OnActivatingThought(ActivatingEventArgs e) { if (ActivatingThought != null) ActivatingThought(this, e); }
        public event EventHandler Uninitialized;
        private void OnUninitialized(EventArgs e) { if (Uninitialized != null) Uninitialized(this, e); }

        /// <summary>
        /// Reads Brain.Name, so raising this with a handler attached before BrainGraph is set
        /// throws.
        /// </summary>
        private void OnUpdatedTabName()
        {
            if (UpdatedTabName != null)
                UpdatedTabName(Brain.Name);
        }

        public void OnUpdateTabBrainStatus()
        {
            if (UpdateTabBrainStatus != null)
                UpdateTabBrainStatus(Brain.BrainStatus);
        }

        #region Constructor
        /// <summary>
        /// ContextId is new for every instance, so two contexts on the same brain still have
        /// different ids.
        /// </summary>
        public BrainContext(
            NotificationManager notificationManager,
            BrainDataManager brainDataManager,
            ClientLogic clientLogic,
            CoreFilePathResolver coreFilePathResolver,
            ApplicationFilePathResolver applicationFilePathResolver,
            Plex.Plex plex,
            Timeline.Timeline timeline,
            AttachmentSourceDirectoryVerifier attachmentSourceDirectoryVerifier,
            FileSystemEventProcessor fileSystemEventProcessor,
            PlatformInfo platformInfo,
            IBrainFilePathResolverFactory brainFilePathResolverFactory,
            UndoRedoManager undoRedoManager,
            CoreSettings coreSettings)
        {
            ContextId = Guid.NewGuid();

            this.notificationManager = notificationManager;
            this.brainDataManager = brainDataManager;
            this.clientLogic = clientLogic;
            this.coreFilePathResolver = coreFilePathResolver;
            this.applicationFilePathResolver = applicationFilePathResolver;
            this.attachmentSourceDirectoryVerifier = attachmentSourceDirectoryVerifier;
            this.fileSystemEventProcessor = fileSystemEventProcessor;
            Plex = plex;
            Timeline = timeline;
            this.platformInfo = platformInfo;
            this.brainFilePathResolverFactory = brainFilePathResolverFactory;
            this.undoRedoManager = undoRedoManager;
            this.coreSettings = coreSettings;

            // Registration comes after every field is assigned, so the data manager is only given
            // a context whose dependencies are all set.
            brainDataManager.RegisterBrainContext(this);
        }
        #endregion Constructor 

        #region Initialization
        /// <summary>
        /// Each call replaces the past-thoughts list and navigation stack, so history from an
        /// earlier Init is dropped.
        /// </summary>
        public void Init(ExtendedBrainInfo brain)
        {
            InstancePtl = new PastThoughtsList();
            NavigationStack = new NavigationStack(this);


            logger.Debug(LogMessage.Create("Initializing BrainContext({0}) BrainId({1})", ContextId, brain.Id));
            // BrainGraph must be set before Plex.Init, because Plex receives this context and
            // reads welrelio through it.
            BrainGraph = brainDataManager.EnsureBrainGraph(brain);

            // Welrelio user is saved only when the access context can write and a user is present.
            if (brain.AccessContext.CanWrite && brain.BrainUser != null)
            {
                SaveBrainUser(brain.BrainUser);
            }

            if (Plex != null)
            {
                Plex.Init(this);
            }
        }

        /// <summary>
        /// Raises the brain's minimum recommended and required versions, but never lowers them.
        /// Read-only access returns silently. Any string that does not parse, including null,
        /// counts as 0.0.0.0. Example: with current recommended "11.0", passing "12.0" writes
        /// "12.0", while passing "10.5" puts the current "11.0" back into the string that gets
        /// written.
        /// </summary>
        public void SetBrainMinimumVersions(String newRecommendedString, String newRequiredString)
        {
            if (!Brain.AccessContext.CanWrite)
                return;
            string curRec, curReq;
            clientLogic.GetMinimumVersions(Brain.UserId, Brain.Id, out curRec, out curReq);
            Version curRecommended, curRequired, newRecommended, newRequired;
            if (!Version.TryParse(curRec, out curRecommended))
                curRecommended = new Version("0.0.0.0");
            if (!Version.TryParse(curReq, out curRequired))
                curRequired = new Version("0.0.0.0");
            if (!Version.TryParse(newRecommendedString, out newRecommended))
                newRecommended = new Version("0.0.0.0");
            if (!Version.TryParse(newRequiredString, out newRequired))
                newRequired = new Version("0.0.0.0");
            // Recommened setting must not go down
            if (newRecommended < curRecommended)
                newRecommendedString = curRec;
            // Required setting must not go down
            if (newRequired < curRequired)
                newRequiredString = curReq;

            // Update BrainSettings if either setting changes
            if (newRecommended != curRecommended || newRequired != curRequired)
            {
                // The setting list is fetched once and shared by both writes.
                var settingList = GetBrainSettingList().Data;
                if (newRecommended != curRecommended)
                    SetBrainSetting(settingList, BrainSettingKey.MinimumRecommendedVersion, newRecommendedString);
                if (newRequired != curRequired)
                    SetBrainSetting(settingList, BrainSettingKey.MinimumRequiredVersion, newRequiredString);

                // And since the BrainSettings have changed, clear the undo stak since it could affect the db schema
                undoRedoManager.ClearStack(Brain.AccessContext);
            }
        }

        /// <summary>
        /// Loads the saved Plex state for this brain and applies it. A missing file or broken JSON
        /// leaves plexState null, which makes ApplyPlexState fall back to the database's past
        /// thoughts and the home thought. If applying a real saved state throws, it retries once
        /// with null. Only a failure with null state is rethrown.
        /// </summary>
        public void RestorePlexStateFromFile()
        {
            var path = applicationFilePathResolver.GetPersistedPlexStatePath(Brain.Id);
            PlexPersistentUserState plexState = null;
            string serializedPlexState = null;
            if (File.Exists(path))
            {
                try
                {
                    serializedPlexState = File.ReadAllText(path);
                    plexState = JsonConvert.DeserializeObject<PlexPersistentUserState>(serializedPlexState);
                }
                catch (Exception e)
                {
                    logger.Warn(LogMessage.Create($"Exception caught while deserializing PlexPersistentUserState {path} {e}"));
                }
            }

            try
            {
                ApplyPlexState(plexState);
            }
            catch (Exception e)
            {
                // The raw JSON is logged with the exception so a bad saved state can be inspected.
                logger.Error(LogMessage.Create($"Exception caught in ApplyPlexState: {e}\nserializedPlexState: {serializedPlexState}"));
                if (plexState != null)
                {
                    logger.Info(LogMessage.Create($"Retrying with plexState as null"));
                    ApplyPlexState(null);
                }
                else
                {
                    logger.Info(LogMessage.Create($"ApplyPlexState threw exception with plexState null, throwing"));
                    throw;
                }
            }
        }

        /// <summary>
        /// Does nothing without a Plex or a focused item. Otherwise it writes the focus, active
        /// thought id and past thought ids onto the object returned by Plex.UserState and saves it
        /// as JSON. Write or serialize errors are only logged as warnings.
        /// </summary>
        public void SavePlexStateToFile()
        {
            if (Plex == null || Plex.FocusedItem == null) return;
            var path = applicationFilePathResolver.GetPersistedPlexStatePath(Brain.Id);
            var plexState = Plex.UserState;
            plexState.FocusedItemId = Plex.FocusedItem.Id;
            plexState.FocusedItemType = Plex.FocusedItem.SourceType;
            plexState.ActiveThoughtId = Plex.ActiveThoughtId;
            plexState.PastThoughtIds = InstancePtl.AsList();

            try
            {
                var serialized = JsonConvert.SerializeObject(plexState);
                File.WriteAllText(path, serialized);
            }
            catch (Exception e)
            {
                logger.Warn(LogMessage.Create($"Exception caught while serializing PlexPersistentUserState {path} {e}"));
            }
        }

        #endregion

        #region Data Manager proxies
        /// <summary>
        /// Chooses the starting active thought in this order: a saved active thought that still
        /// exists, else the first past thought that still exists, else the home thought. If that
        /// thought cannot be loaded, it tries the home thought and then each past thought in turn.
        /// The call throws if none exists. It then activates the thought, restores focus and
        /// refreshes Plex.
        /// </summary>
        public void ApplyPlexState(PlexPersistentUserState plexState)
        {
            // find an active thought
            var activeThoughtId = BrainGraph.Brain.HomeThoughtId;

            // read welrelio past thoughts from persisted state or database
            var brainPastThoughts = plexState != null ? plexState.PastThoughtIds : clientLogic.GetBrainPastThoughts(BrainGraph.Brain.Id, BrainGraph.Brain.UserId);

            // Past thoughts are fetched in one batch and walked from last to first. Each one that
            // still exists is pushed onto InstancePtl, and activeThoughtId ends as the earliest
            // existing entry. Example: ids [A,B,C] with B deleted pushes C then A, and A becomes
            // active.
            if (brainPastThoughts != null && brainPastThoughts.Count > 0)
            {
                var thoughts = GetThoughts(brainPastThoughts, true);
                for (int i = brainPastThoughts.Count - 1; i >= 0; i--)
                {
                    var lastVisited = thoughts.Thoughts.FirstOrDefault(t => t.Id == brainPastThoughts[i]);
                    if (lastVisited != null)
                    {
                        activeThoughtId = lastVisited.Id;
                        InstancePtl.Push(lastVisited.Id);
                    }
                }
            }

            Guid? persistedActiveThoughtId = null;
            IAttachmentSource focusTarget = null;
            if (plexState != null)
            {
                Plex.SetUserState(plexState);

                //if we have the active thought id OK else find an active thought
                persistedActiveThoughtId = plexState.ActiveThoughtId.HasValue && plexState.ActiveThoughtId.Value != Guid.Empty
                    ? plexState.ActiveThoughtId
                    : null;
                //and confirm the Active Thought actually exists
                if (persistedActiveThoughtId.HasValue)
                {
                    // A null response or a response with a null Thought both discard the saved
                    // active id.
                    persistedActiveThoughtId = GetThought(persistedActiveThoughtId.Value) == null ? null : plexState.ActiveThoughtId;
                    if (persistedActiveThoughtId.HasValue && GetThought(persistedActiveThoughtId.Value).Thought == null) persistedActiveThoughtId = null;
                }

                //was our focus item a thought or a link?
                if (plexState.FocusedItemType == EntityType.Thought) focusTarget = GetThought(plexState.FocusedItemId.Value).Thought;
                else if (plexState.FocusedItemType == EntityType.Link) focusTarget = GetLink(plexState.FocusedItemId.Value).Link;
            }

            activeThoughtId = persistedActiveThoughtId ?? activeThoughtId;

            var thought = GetThought(activeThoughtId).Thought;

            // Fallback list: the home thought first, then the past thought ids in their stored
            // order.
            if (thought == null)
            {
                var candidates = new List<Guid> { BrainGraph.Brain.HomeThoughtId };
                if (brainPastThoughts!=null && brainPastThoughts.Count>0)
                {
                    candidates.AddRange(brainPastThoughts);
                }
                foreach (var candidate in candidates)
                {
                    thought = GetThought(candidate).Thought;
                    if (thought!=null) break;
                }
            }

            if (thought == null) throw new Exception("Cannot find an initial thought for Brain "+BrainGraph.Brain.Id.ToString());

            // If the starting thought is forgotten, forgotten thoughts are switched on for this
            // context.
            if (thought.ForgottenDateTime.HasValue)
            {
                SetIncludeForgottenThoughts(true);
            }

            //focus on the active thought (because it's centered)
            ActivateThought(activeThoughtId, true, null);

            //then switch focus to the focusTarget which is found here or as default in RestorePlexState
            if (focusTarget == null) 
            {
                Plex.SetFocusedItem(new AttachmentSourceInfo(activeThoughtId, EntityType.Thought, LayoutType.CenterPlex));
            }
            else if (focusTarget.SourceType == EntityType.Thought)//it's a thought
            {
                Plex.SetFocusedItem(new AttachmentSourceInfo(focusTarget.Id, focusTarget.SourceType, LayoutType.CenterPlex));
            }
            else//it's a link
            {
                // A link is handed to Plex as a pending focus item rather than focused at once,
                // unlike thoughts.
                Plex.SetPendingFocusItem(new AttachmentSourceInfo(focusTarget.Id, focusTarget.SourceType, LayoutType.CenterPlex));
            }


            // Some units (Plex in particular) track if a navigation is occurring to ignore certain events, so notify them it's done
            Plex.Refresh();
        }
        #endregion

        #region Metadata and other non-graph data

        public bool NeedsSearchTokensRebuilt()
        {
            return BrainLogicConnector.NeedsSearchTokensRebuilt(BrainGraph.Brain.Id);
        }

        /// <summary>
        /// statusCallback is passed through unchanged to the connector's rebuild.
        /// </summary>
        public void RebuildSearchTokens(Action<int, int, string> statusCallback)
        {
            BrainLogicConnector.RebuildSearchTokens(
                                    BrainGraph.Brain.Id,
                                    statusCallback);
        }
        #endregion

        #region Attachment methods
        /// <summary>
        /// Fetches with notes and icons included, keeps only allow-listed non-note types and sorts
        /// by the attachment's Position.
        /// </summary>
        public List<ResolvedAttachment> GetAttachmentsForDisplay(Guid sourceId, EntityType sourceType)
        {
            return GetAttachments(sourceId, sourceType, true).Item.Where(arg => attachmentTypesForDisplay.Contains(arg.Type) && !arg.IsNote).OrderBy(arg => arg.Attachment.Position).ToList();
        }

        /// <summary>
        /// Always asks the connector for top-level attachments; the BrainGraph cache is not used
        /// here.
        /// </summary>
        public GenericResponse<List<ResolvedAttachment>> GetResolvedAttachments(
            Guid sourceId,
            EntityType sourceType)
        {
            var response = BrainLogicConnector.GetTopLevelAttachments(BrainId, sourceId, sourceType);
            return ConvertAttachmentsResponseToResolvedAttachmentList(response);
        }

        private GenericResponse<List<ResolvedAttachment>> ConvertAttachmentsResponseToResolvedAttachmentList(AttachmentsResponse response)
        {
            var convertedAttachmentList = new List<ResolvedAttachment>();

            // An error response is passed on with its errors, converted to the list response type.
            if (response.HasErrors())
            {
                return response.ConvertTo<GenericResponse<List<ResolvedAttachment>>>();
            }

            foreach (var attachment in response.Data.Attachments)
            {
                string resolvedFullAttachmentLocation;
                // Remote-only brains skip the path resolver, so each resolved attachment gets an
                // empty location.
                if (Brain.IsRemoteOnly)
                {
                    resolvedFullAttachmentLocation = "";
                }
                else
                {
                    resolvedFullAttachmentLocation = BrainGraph.BrainFilePathResolver.ResolveFullAttachmentLocation(attachment);
                }
                ResolvedAttachment convertedAttachment = new ResolvedAttachment(attachment, resolvedFullAttachmentLocation);
                convertedAttachmentList.Add(convertedAttachment);
            }

            return GenericResponse<List<ResolvedAttachment>>.CreateSuccess(convertedAttachmentList);
        }


        /// <summary>
        /// Serves attachments from the BrainGraph cache when present. On a miss it fetches through
        /// GetResolvedAttachments and stores the result with CoalesceAttachments. A fetch error is
        /// returned as is and nothing is cached. The success result is ordered by Position, with
        /// calendar events optionally placed in front.
        /// </summary>
        public GenericResponse<List<ResolvedAttachment>> GetAttachments(
            Guid sourceId,
            EntityType sourceType,
            bool includeNotesAndIcon,
            bool insertEvents = false)
        {

            List<ResolvedAttachment> attachments = null;
            BrainGraph.TryGetAttachmentsBySourceId(sourceId, out attachments);
            if (attachments == null)
            {
                var response = GetResolvedAttachments(sourceId, sourceType);
                if (response.HasErrors()) return response;

                attachments = response.Item;
                BrainGraph.CoalesceAttachments(sourceId, attachments);
            }

            if (!includeNotesAndIcon)
            {
                // Removal runs on the attachments list itself; the sorted copy is only made on the
                // next line.
                RemoveNotesAndIconAttachments(attachments);
            }

            var list = attachments.OrderBy(o => o.Position).ToList();

            // All calendar events for the source are wrapped in one ResolvedAttachment at index 0,
            // ahead of the position-ordered items. Nothing is added when there are none.
            if (insertEvents)
            {
                var calendarResponse = GetCalendarEventsFor(sourceId);
                if (calendarResponse.CalendarEvents != null && calendarResponse.CalendarEvents.Count > 0)
                {
                    var re = new ResolvedAttachment(calendarResponse.CalendarEvents);
                    list.Insert(0, re);
                }
            }



            return GenericResponse<List<ResolvedAttachment>>.CreateSuccess(list);
        }

        public static void RemoveNotesAndIconAttachments(List<ResolvedAttachment> resolvedAttachments)
        {
            resolvedAttachments.RemoveAll(a =>
                a.IsNote ||
                a.Type == AttachmentType.IconAttachment ||
                a.Type == AttachmentType.ShellIconCache ||
                a.Type == AttachmentType.ColorForTodo);
        }

        #endregion

        #region ModificationLog methods

        public GenericResponse<List<ModificationLog>> GetModificationLogs(Guid id, int maxLogs, bool includeRelatedLogs)
        {
            return BrainLogicConnector.GetModificationLogs(BrainId, id, maxLogs, includeRelatedLogs);
        }

        public GenericResponse<List<ModificationLog>> GetModificationLogs(DateTime startTime, DateTime endTime, int maxLogs)
        {
            return BrainLogicConnector.GetModificationLogs(BrainId, startTime, endTime, maxLogs);
        }


        #endregion


        #region Thought methods
        /// <summary>
        /// Errors are logged. With a debugger attached they are rethrown; otherwise an error
        /// response with null detail is returned.
        /// </summary>
        public ThoughtGraphResponse GetRelated(Guid thoughtId)
        {
            try
            {
                var response = GetThoughtGraph(thoughtId, false, false);
                return response;
            }
            catch (Exception ex)
            {
                logger.Error(LogMessage.Create("{0}", ex));
                if (Debugger.IsAttached)
                {
                    throw;
                }
                return Response<ThoughtGraphResponse>.CreateError(null);
            }
        }

        /// <summary>
        /// Never returns null: a missing BrainGraph or a null graph response both yield new
        /// ThoughtGraph(true). Private thoughts are hidden only when the context hides them and the
        /// caller did not ask to include them. For example, ShouldHidePrivateThoughts true with
        /// shouldIncludePrivateThoughts true still shows them.
        /// </summary>
        public ThoughtGraph MaybeGetRelated(Guid thoughtId, bool halfBaked = true,bool shouldIncludePrivateThoughts=false)
        {
            var bg = BrainGraph;
            if (bg == null)
            {
                return new ThoughtGraph(true);
            }
            var response = bg.GetThoughtGraph(thoughtId,
                forceRefresh: false,
                includeForgotten: IncludeForgottenThoughts,
                halfBaked: halfBaked,
                fullyParendedOnly: false,
                shouldHidePrivateThoughts:  !shouldIncludePrivateThoughts && ShouldHidePrivateThoughts
                );
            if (response == null)
            {
                return new ThoughtGraph(true);
            }
            return response;
        }

        public GenericResponse<String> GetHistoricalName(Guid entityId, DateTime dateTime)
        {
            return BrainLogicConnector.GetHistoricalName(BrainId, entityId, dateTime);
        }

        public GenericResponse<DateTime?> GetLatestRelatedModificationDateTime(Guid entityId)
        {
            return BrainLogicConnector.GetLatestRelatedModificationDateTime(BrainId, entityId);
        }

        public ThoughtResponse GetThought(Guid thoughtId)
        {
            return BrainLogicConnector.GetThought(BrainId, thoughtId);
        }

        /// <summary>
        /// Only Thought and Link source types are accepted; any other type throws.
        /// </summary>
        public IAttachmentSource GetThoughtOrLink(AttachmentSourceInfo attachmentSourceInfo)
        {
            if (attachmentSourceInfo.SourceType == EntityType.Thought)
            {
                return BrainLogicConnector.GetThought(BrainId, attachmentSourceInfo.Id).Thought;
            }
            else if (attachmentSourceInfo.SourceType == EntityType.Link)
            {
                return BrainLogicConnector.GetLink(BrainId, attachmentSourceInfo.Id).Link;
            }
            else
            {
                throw new Exception(string.Format("Expected thought or link but got {0}", attachmentSourceInfo.SourceType));
            }
        }

        /// <summary>
        /// Tries the id as a thought first, then as a link, and returns the link result (which may
        /// be null) when no thought matches.
        /// </summary>
        public IAttachmentSource GetThoughtOrLink(Guid guid)
        {
            IAttachmentSource attachmentSource = BrainLogicConnector.GetThought(BrainId, guid).Thought;
            if (attachmentSource!=null)
            {
                return attachmentSource;
            }
            attachmentSource = BrainLogicConnector.GetLink(BrainId, guid).Link;
            return attachmentSource;
        }

        /// <summary>
        /// Source types other than Thought and Link give "". The thought branch assumes the thought
        /// exists and can return a null name; only the link branch turns null into "".
        /// </summary>
        public string GetCleanedUpName(Guid sourceId, EntityType sourceType)
        {
            var name = "";
            if (sourceType == EntityType.Thought)
            {
                name = GetThought(sourceId).Thought.CleanedUpName;
            }
            else if (sourceType == EntityType.Link)
            {
                var link = GetLink(sourceId).Link;
                // A link with no name of its own gets the localized placeholder built from both
                // endpoint names. The Guid text is used for any endpoint thought that cannot be
                // found.
                if (String.IsNullOrEmpty(link.CleanedUpName))
                {
                    string thought1Name = GetThought(link.ThoughtIdA)?.Thought == null ? link.ThoughtIdA.ToString() : GetThought(link.ThoughtIdA).Thought.CleanedUpName;
                    string thought2Name = GetThought(link.ThoughtIdB)?.Thought == null ? link.ThoughtIdB.ToString() : GetThought(link.ThoughtIdB).Thought.CleanedUpName;
                    name = Localization.GetText("ContentView.LinkNoteDefaultTitle", thought1Name, thought2Name);
                }
                else
                {
                    name = link.CleanedUpName;
                }
                name = name == null ? "" : name;
            }
            return name;
        }

        /// <summary>
        /// Always builds the placeholder title, even for a link that has its own name.
        /// </summary>
        public string GetLinkPlaceholderName(Guid linkId)
        {
            var link = GetLink(linkId).Link;
            string thought1Name = GetThought(link.ThoughtIdA)?.Thought == null ? link.ThoughtIdA.ToString() : GetThought(link.ThoughtIdA).Thought.CleanedUpName;
            string thought2Name = GetThought(link.ThoughtIdB)?.Thought == null ? link.ThoughtIdB.ToString() : GetThought(link.ThoughtIdB).Thought.CleanedUpName;
            return Localization.GetText("ContentView.LinkNoteDefaultTitle", thought1Name, thought2Name);
        }
        #endregion

        #region Helper methods
        public static string CleanupNotesNbspChars(string notes)
        {

            // Passes the regex, the "&nbsp;" entity and a single space to SmartReplace.
            return singleSpaceRegex.SmartReplace(notes, "&nbsp;", " ");
        }

        public static string GetNotesBaseUrl(string notesDirectory, bool useInternalProtocol)
        {
            if (useInternalProtocol)
            {
                return INTERNAL_FILE_PROTOCOL + notesDirectory.Replace("\\", "/");
            }
            else
            {
                return FILE_PROTOCOL + notesDirectory.Replace("\\", "/");
            }

        }
        /// <summary>
        /// Steps run in order: base URL to marker comment, nbsp clean-up, then iframe replacement.
        /// The first step is an exact string match, so passing a useInternalProtocol value that
        /// differs from the one in the notes leaves the absolute base URL in place.
        /// </summary>
        public static string GetCleanedUpNotesContent(string notes, string notesDirectory, bool useInternalProtocol)
        {
            notes = notes.Replace(GetNotesBaseUrl(notesDirectory, useInternalProtocol), "<!--BrainNotesBase-->");

            notes = CleanupNotesNbspChars(notes);

            notes = notes.ReplaceIframesWithUrls();

            return notes;

        }
        #endregion
    }

}
