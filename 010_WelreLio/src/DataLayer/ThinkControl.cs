/*
 * Keeps an in-memory cache of one open brain's thoughts, links and attachments, filled by graph
 * loads and kept current by brain change events. The Add methods store items in concurrent
 * dictionaries, along with per-thought indexes of link and attachment ids, and GetThoughtGraph
 * reads those maps back through ThoughtGraphBuilder. On each change event for the open brain,
 * RemoveFromCache evicts the affected entries and widens the change set. ApplyChanges then reloads
 * settings or pins, clears the type and tag caches and forwards the changes to the affected views,
 * and BrainChanged is raised last. Stored thoughts get an access time on a background task, and
 * once the cache grows too large it is trimmed, least recently used first.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Model.Caching;
using WelreLio.Core.Persistence;
using WelreLio.DataLayer.Plex;
using WelreLio.DataLayer.Sync;
using WelreLio.Utils;
using WelreLio.Utils.Logging;

namespace WelreLio.DataLayer {
    public class ThinkControl : IDisposable {

        /// <summary>
        /// Trimming starts only when thoughts, links and attachments together reach this count; see
        /// TrimCache.
        /// </summary>
        private const int CACHE_REMOVE_AT_COUNT = 20000;
        /// <summary>
        /// Once trimming starts it evicts until the combined count is at or below this. A cache
        /// that crossed 20000 therefore drops to about 10000 and is not trimmed again on every
        /// store.
        /// </summary>
        private const int CACHE_STAY_UNTIL_COUNT = 10000;

        private readonly IThinkDataLayer _thinkDataLayer;
        private readonly IBrainViewRegistry _viewRegistry;
        private readonly IAttachmentLocator _attachmentLocator;
        private readonly IAttachmentDownloader _attachmentDownloader;
        private readonly IPinChangeSource _pinChangeSource;

        public ThoughtStatistics Statistics { get; private set; }

        /// <summary>
        /// Set by Open and replaced by ReopenBrain. Storage, FileStore, the icon lookup and the
        /// change handlers all dereference it, so they need Open first.
        /// </summary>
        public BrainContext Brain { get; private set; }

        public BrainSettings BrainSettings { get; private set; }

        /// <summary>
        /// Pinned thought ids, rebuilt wholesale by ReloadIdeas from the database plus pending pin
        /// changes.
        /// </summary>
        public List<Guid> Ideas { get; private set; } = new List<Guid> ();

        public PastThoughtList PastThoughts { get; private set; }

        public BrainStorage Storage {
            get {
                return Brain.Storage;
            }
        }

        public LazyTypeCache TypeCache { get; private set; }

        public LazyTagCache TagCache { get; private set; }

        public LazyTypeLinkCache TypeLinkCache { get; private set; }

        public AttachmentFileStore FileStore {
            get {
                return Brain.FileStore;
            }
        }

        /// <summary>
        /// Guards _lastAccess and serializes TrimCache, because both run from background tasks
        /// started by StoreThoughts and GetThoughtGraph.
        /// </summary>
        private readonly object _accessLock = new object ();
        /// <summary>
        /// Last UTC time each thought id was stored or touched; TrimCache evicts in ascending order
        /// of this value.
        /// </summary>
        private readonly Dictionary<Guid, DateTime> _lastAccess = new Dictionary<Guid, DateTime> ();
        private readonly ConcurrentDictionary<Guid, IThought> _thoughts = new ConcurrentDictionary<Guid, IThought> ();
        private readonly ConcurrentDictionary<Guid, IBelleRen> _links = new ConcurrentDictionary<Guid, IBelleRen> ();
        private readonly ConcurrentDictionary<Guid, CachedAttachment> _attachments = new ConcurrentDictionary<Guid, CachedAttachment> ();
        /// <summary>
        /// Each link id is listed under both of its endpoints (see StoreLink), so a thought's set
        /// holds every cached link where it is either A or B.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ConcurrentSet<Guid>> _linkIdsByThought = new ConcurrentDictionary<Guid, ConcurrentSet<Guid>> ();
        /// <summary>
        /// Attachment id sets keyed by owner id; RemoveFromCache also removes sets keyed by a link
        /// id or by the brain id.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, ConcurrentSet<Guid>> _attachmentIdsByThought = new ConcurrentDictionary<Guid, ConcurrentSet<Guid>> ();
        /// <summary>
        /// These three sets record load state per thought. DoesThoughtExist reports true only when
        /// a thought is in all of them, which Add(ThoughtGraph) arranges for a graph's central
        /// thought, and ForgetLoadState removes a thought from all three at once.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, bool> _knownThoughtIds = new ConcurrentDictionary<Guid, bool> ();
        private readonly ConcurrentDictionary<Guid, bool> _linksLoadedIds = new ConcurrentDictionary<Guid, bool> ();
        private readonly ConcurrentDictionary<Guid, bool> _attachmentsLoadedIds = new ConcurrentDictionary<Guid, bool> ();

        public ThinkControl (IThinkDataLayer thinkDataLayer, IBrainViewRegistry viewRegistry, IAttachmentLocator attachmentLocator, IAttachmentDownloader attachmentDownloader, IPinChangeSource pinChangeSource) {
            _thinkDataLayer = thinkDataLayer;
            _viewRegistry = viewRegistry;
            _attachmentLocator = attachmentLocator;
            _attachmentDownloader = attachmentDownloader;
            _pinChangeSource = pinChangeSource;
            // Both icon caches resolve icons through GetThoughtIcon, which reads Brain, so icon
            // lookups depend on Open having set Brain.
            TypeCache = new LazyTypeCache (new Func<IThought, ThoughtIcon> (GetThoughtIcon));
            TagCache = new LazyTagCache (new Func<IThought, ThoughtIcon> (GetThoughtIcon));
            TypeLinkCache = new LazyTypeLinkCache ();
            Statistics = new ThoughtStatistics ();
        }

        public void Open (BrainContext brain) {
            Brain = brain;
            PastThoughts = new PastThoughtList ();
            // Past thought ids are stored per brain and user; only ids the database still returns
            // are kept.
            List<Guid> pastThoughtIds = _thinkDataLayer.LoadPastThoughtIds (brain.BrainId, brain.UserId);
            if (pastThoughtIds != null && pastThoughtIds.Count > 0) {
                ThoughtQueryResult result = brain.Database.GetThoughts (brain.BrainId, new HashSet<Guid> (pastThoughtIds), true);

                // Walks the stored list from its end, so ids are added to PastThoughts in the
                // reverse of the stored order, skipping ids missing from the result. For example,
                // stored [A, B, C] with B gone adds C, then A.
                for (int i = pastThoughtIds.Count - 1; i >= 0; i--) {
                    IThought thought = result.Thoughts.FirstOrDefault (t => t.Id == pastThoughtIds [i]);
                    if (thought != null) {
                        PastThoughts.Add (thought.Id);
                    }
                }
            }

            // Subscribing last means changes are handled only after PastThoughts exists; Dispose
            // removes this handler again.
            BrainEvents.Changed += OnBrainChanged;
        }

        /// <summary>
        /// Only unsubscribes from the static event, which otherwise keeps this instance reachable
        /// and still applying changes; cached data is left in place.
        /// </summary>
        public void Dispose () {
            BrainEvents.Changed -= OnBrainChanged;
        }

        /// <summary>
        /// Events for other brains are ignored. The order matters: RemoveFromCache evicts stale
        /// entries and adds links and type or tag flags to the change set, ApplyChanges acts on
        /// that widened set, and BrainChanged subscribers see the cache already updated.
        /// </summary>
        private void OnBrainChanged (object sender, BrainChangedEventArgs e) {
            if (e.Changes.BrainId == Brain.BrainId) {
                RemoveFromCache (e.Changes);
                ApplyChanges (e.Changes);
                RaiseBrainChanged (e);
            }
        }

        /// <summary>
        /// Each character is XORed with ((i * 7) + seed) % 255, where seed is the sum of the key's
        /// first four characters cast to a char. Because XOR is its own inverse, applying it twice
        /// with the same key returns the input.
        /// </summary>
        private static string DecodeString (string encoded, string key) {
            char seed = (char) (key [0] + key [1] + key [2] + key [3]);
            char[] chars = encoded.ToCharArray ();
            for (int i = 0, length = chars.Length; i < length; i++) {
                chars [i] = (char) 
                    (chars [i] ^
                    (
                        ((i * 7) + seed) % 255
                    )
                );
            }
            return new string (chars);
        }

        public event EventHandler<BrainChangedEventArgs> BrainChanged;

        public event EventHandler SettingsLoaded;

        /// <summary>
        /// True only when the thought is known and both its links and its attachments are marked
        /// loaded. With checkParents it also returns false if a cached link with Relation Child,
        /// Kind Normal and Meaning Normal has this thought as ThoughtIdB while ThoughtIdA is not
        /// known. An example is a thought cached with a parent link whose parent was never marked
        /// known.
        /// </summary>
        public bool DoesThoughtExist (Guid thoughtId, bool checkParents) {
            if (!_knownThoughtIds.ContainsKey (thoughtId) ||
                !_attachmentsLoadedIds.ContainsKey (thoughtId) ||
                !_linksLoadedIds.ContainsKey (thoughtId)) {

                return false;
            }

            if (checkParents) {
                IEnumerable<IBelleRen> links = _linkIdsByThought.GetOrAdd (thoughtId, new ConcurrentSet<Guid> ())
                    .Select (linkId => _links [linkId]);
                foreach (var link in links) {
                    if (link.ThoughtIdB == thoughtId &&
                        link.Relation == LinkRelation.Child &&
                        link.Kind == LinkKind.Normal &&
                        link.Meaning == LinkMeaning.Normal &&
                        !_knownThoughtIds.ContainsKey (link.ThoughtIdA)) {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Loads the type tree and adds its thoughts to the main cache, which also schedules
        /// touching and trimming. It then refreshes every cached thought, so the type cache also
        /// sees thoughts stored before the tree arrived.
        /// </summary>
        public void LoadTypes (Tree<IThought, Guid> tree) {
            TypeCache.Load (tree);
            Add (TypeCache.GetLoadedItems ());
            foreach (IThought thought in _thoughts.Values) {
                TypeCache.Refresh (thought);
            }
        }

        /// <summary>
        /// Unlike LoadTypes, cached thoughts are not refreshed against the tag cache afterwards.
        /// </summary>
        public void LoadTags (Tree<IThought, Guid> tree) {
            TagCache.Load (tree);
            Add (TagCache.GetLoadedItems ());
        }

        /// <summary>
        /// Stores each type link under both endpoints, then refreshes every cached link, including
        /// links added earlier, against the newly loaded type link cache.
        /// </summary>
        public void LoadTypeLinks (Tree<IBelleRen, Guid> tree) {
            TypeLinkCache.Load (tree);

            foreach (IBelleRen link in TypeLinkCache.GetLoadedItems ()) {
                StoreLink (link);
            }

            foreach (IBelleRen link in _links.Values) {
                TypeLinkCache.Refresh (link);
            }
        }

        public void Add (List<IThought> thoughts) {
            StoreThoughts (thoughts);
        }

        /// <summary>
        /// Links are not stamped or trimmed here; only thoughts feed the access-time table.
        /// </summary>
        public void Add (List<IBelleRen> links) {
            foreach (IBelleRen link in links) {
                TypeLinkCache.Refresh (link);
                StoreLink (link);
            }
        }

        public void Add (IBelleRen link) {
            TypeLinkCache.Refresh (link);
            StoreLink (link);
        }

        /// <summary>
        /// Merges a loaded graph. The central thought is marked known with its links and
        /// attachments loaded, and its children are marked known only when the graph says its child
        /// list is complete. All related thoughts, links and attachments are stored; a null graph
        /// or a null central thought is ignored.
        /// </summary>
        public void Add (ThoughtGraph graph) {
            if (graph == null || graph.Thought == null) {
                return;
            }
            _attachmentsLoadedIds.TryAdd (graph.Thought.Id, true);
            _linksLoadedIds.TryAdd (graph.Thought.Id, true);
            _knownThoughtIds.TryAdd (graph.Thought.Id, true);
            if (graph.ChildrenKnown) {
                foreach (IThought child in graph.Children) {
                    _knownThoughtIds.TryAdd (child.Id, true);
                }
            }
            // The central thought is stored directly rather than through StoreThoughts, so it gets
            // no access stamp at this point.
            _thoughts [graph.Thought.Id] = graph.Thought;
            TypeCache.Refresh (graph.Thought);
            StoreThoughts (graph.Children);
            StoreThoughts (graph.Parents);
            StoreThoughts (graph.Jumps);
            StoreThoughts (graph.Siblings);
            StoreThoughts (graph.RelatedThoughts);
            if (graph.TypeThought != null) {
                // The type thought is stored without a TypeCache refresh or an access stamp.
                _thoughts [graph.TypeThought.Id] = graph.TypeThought;
            }
            foreach (IBelleRen link in graph.Links) {
                Add (link);
            }

            // Counts the attachments that have a local copy and writes the total onto the central
            // thought.
            int localAttachmentCount = 0;
            foreach (Attachment attachment in graph.Attachments) {
                string localPath;
                // With file access disabled, every attachment gets an empty local path instead of
                // a FileStore lookup.
                if (Brain.IsFileAccessDisabled) {
                    localPath = "";
                } else {
                    localPath = FileStore.GetLocalPath (attachment);
                }
                CachedAttachment cachedAttachment = new CachedAttachment (attachment, localPath);
                graph.CachedAttachments.Add (cachedAttachment);
            }
            // Iterates all of graph.CachedAttachments, including any the graph held before the
            // loop above appended to it, so all of them are counted and indexed under their own
            // ThoughtId.
            foreach (CachedAttachment cachedAttachment in graph.CachedAttachments) {
                if (cachedAttachment.IsAvailableLocally) {
                    localAttachmentCount++;
                }
                _attachments [cachedAttachment.Id] = cachedAttachment;
                _attachmentIdsByThought.GetOrAdd (cachedAttachment.ThoughtId, new ConcurrentSet<Guid> ()).Add (cachedAttachment.Id);
            }
            graph.Thought.LocalAttachmentCount = localAttachmentCount;
        }

        /// <summary>
        /// Indexes the attachments under the given thoughtId rather than under each attachment's
        /// own ThoughtId, and overwrites any cached copy with the same id.
        /// </summary>
        public void AddAttachments (Guid thoughtId, List<CachedAttachment> attachments) {
            ConcurrentSet<Guid> attachmentIds = _attachmentIdsByThought.GetOrAdd (thoughtId, new ConcurrentSet<Guid> ());
            foreach (CachedAttachment attachment in attachments) {
                attachmentIds.Add (attachment.Id);
                _attachments [attachment.Id] = attachment;
            }
        }

        /// <summary>
        /// Caches the attachment by id only. It is not added to the per-thought index, so
        /// TryGetAttachments lists it only if that index already holds its id.
        /// </summary>
        public void Add (Attachment attachment) {
            if (attachment == null) {
                return;
            }
            string localPath;
            if (Brain.IsFileAccessDisabled) {
                localPath = "";
            } else {
                localPath = FileStore.GetLocalPath (attachment);
            }
            CachedAttachment cachedAttachment = new CachedAttachment (attachment, localPath);
            _attachments [attachment.Id] = cachedAttachment;
        }

        /// <summary>
        /// Indexing under both endpoints is what lets RemoveFromCache and DoesThoughtExist find a
        /// link from either thought.
        /// </summary>
        private void StoreLink (IBelleRen link) {
            _links [link.Id] = link;
            _linkIdsByThought.GetOrAdd (link.ThoughtIdA, new ConcurrentSet<Guid> ()).Add (link.Id);
            _linkIdsByThought.GetOrAdd (link.ThoughtIdB, new ConcurrentSet<Guid> ()).Add (link.Id);
        }

        /// <summary>
        /// Clears all three load markers together, so DoesThoughtExist returns false until the
        /// thought is loaded again through Add(ThoughtGraph).
        /// </summary>
        private void ForgetLoadState (Guid thoughtId) {
            Utility.RemoveKey (_linksLoadedIds, thoughtId);
            Utility.RemoveKey (_attachmentsLoadedIds, thoughtId);
            Utility.RemoveKey (_knownThoughtIds, thoughtId);
        }

        /// <summary>
        /// Evicts everything the change set touches and widens the set as it goes. Links of a
        /// changed thought are added as changed links, or as deleted links when the thought was
        /// deleted, and type or tag flags are marked when an evicted item belonged to those caches.
        /// It runs both for change events and for trimming.
        /// </summary>
        private void RemoveFromCache (ChangeSet changes) {
            foreach (ChangedItem change in changes.ThoughtChanges) {
                ForgetLoadState (change.Id);
                ConcurrentSet<Guid> attachmentIds;
                if (_attachmentIdsByThought.TryRemove (change.Id, out attachmentIds)) {
                    foreach (Guid attachmentId in attachmentIds) {
                        Utility.RemoveKey (_attachments, attachmentId);
                    }
                }
                ConcurrentSet<Guid> linkIds;
                // The thought's whole link index is removed, while the links themselves stay in
                // _links; each one is reported through the change set instead.
                if (_linkIdsByThought.TryRemove (change.Id, out linkIds)) {
                    foreach (Guid linkId in linkIds) {
                        IBelleRen link = null;
                        if (_links.TryGetValue (linkId, out link)) {
                            // For an edited thought, the neighbour's load state is also forgotten
                            // when the neighbour is cached. For example, editing A with link A–B
                            // makes DoesThoughtExist report false for B until B is reloaded.
                            if (!change.IsDeleted) {
                                changes.AddChangedLinks (new Guid[] { link.Id });
                                Guid otherThoughtId = link.ThoughtIdA == change.Id ? link.ThoughtIdB : link.ThoughtIdA;
                                if (_thoughts.ContainsKey (otherThoughtId)) {
                                    ForgetLoadState (otherThoughtId);
                                }
                            } else {
                                changes.AddDeletedLinks (new Guid[] { link.Id });
                            }
                        }
                    }
                }
                // Type and tag flags are raised only when the thought was actually cached and
                // belongs to one of those caches.
                if (Utility.RemoveKey (_thoughts, change.Id)) {
                    if (TypeCache.Contains (change.Id)) {
                        changes.MarkTypesChanged ();
                    }
                    if (TagCache.Contains (change.Id)) {
                        changes.MarkTagsChanged ();
                    }
                }
            }
            // For each changed link that is still cached: drop attachments indexed under the link
            // id, forget both endpoints' load state and remove the link from both endpoint
            // indexes.
            foreach (ChangedItem change in changes.LinkChanges) {
                IBelleRen link;
                if (_links.TryRemove (change.Id, out link)) {
                    ConcurrentSet<Guid> attachmentIds;
                    if (_attachmentIdsByThought.TryRemove (change.Id, out attachmentIds)) {
                        foreach (Guid attachmentId in attachmentIds) {
                            Utility.RemoveKey (_attachments, attachmentId);
                        }
                    }
                    ForgetLoadState (link.ThoughtIdA);
                    ForgetLoadState (link.ThoughtIdB);
                    ConcurrentSet<Guid> linkIdsA;
                    if (_linkIdsByThought.TryGetValue (link.ThoughtIdA, out linkIdsA)) {
                        linkIdsA.Remove (link.Id);
                    }
                    ConcurrentSet<Guid> linkIdsB;
                    if (_linkIdsByThought.TryGetValue (link.ThoughtIdB, out linkIdsB)) {
                        linkIdsB.Remove (link.Id);
                    }
                    // Removing an InstanceOf, SubTypeOf or Type link marks types changed, which
                    // makes ApplyChanges clear TypeCache and TypeLinkCache.
                    if (link.Meaning == LinkMeaning.InstanceOf || link.Meaning == LinkMeaning.SubTypeOf || link.Kind == LinkKind.Type) {
                        changes.MarkTypesChanged ();
                    }
                    if (link.Meaning == LinkMeaning.TagOf) {
                        changes.MarkTagsChanged ();
                    }
                }
            }
            // Removing a cached attachment drops its owner's entire attachment index, so
            // TryGetAttachments for that thought returns false until the index is rebuilt.
            foreach (ChangedItem change in changes.AttachmentChanges) {
                CachedAttachment attachment;
                if (_attachments.TryRemove (change.Id, out attachment)) {
                    Utility.RemoveKey (_attachmentIdsByThought, attachment.ThoughtId);
                    // An icon attachment on a thought held in TypeCache affects type icons, so
                    // types are marked changed.
                    if (attachment.Type == Attachment.AttachmentType.Icon && TypeCache.Contains (attachment.ThoughtId)) {
                        changes.MarkTypesChanged ();
                    }
                }
            }
            // Attachments indexed under the brain id are dropped when brain properties change.
            if (changes.BrainPropertiesChanged) {
                Utility.RemoveKey (_attachmentIdsByThought, Brain.BrainId);
            }
        }

        /// <summary>
        /// Acts on a change set already processed by RemoveFromCache. It reloads settings, rebuilds
        /// pins when needed, clears the type and tag caches, updates each view of this brain and
        /// finally raises the brain-info event.
        /// </summary>
        private void ApplyChanges (ChangeSet changes) {
            if (changes.SettingsChanged) {
                LoadBrainSettings ();
            }
            HashSet<Guid> changedThoughtIds = new HashSet<Guid> ();
            HashSet<Guid> changedLinkIds = new HashSet<Guid> ();
            HashSet<Guid> addedEntryIds = new HashSet<Guid> ();
            HashSet<Guid> removedEntryIds = new HashSet<Guid> ();
            // Set when a changed thought is in TypeCache or a changed link is in TypeLinkCache; it
            // makes every view of the brain apply the changes.
            bool cachedItemChanged = false;
            bool ideasChanged;
            foreach (ChangedItem change in changes.ThoughtChanges) {
                changedThoughtIds.Add (change.Id);
                cachedItemChanged |= TypeCache.Contains (change.Id);
            }
            foreach (ChangedItem change in changes.LinkChanges) {
                changedLinkIds.Add (change.Id);
                cachedItemChanged |= TypeLinkCache.Contains (change.Id);
            }
            foreach (ChangedItem change in changes.EntryChanges) {
                if (change.IsDeleted) {
                    removedEntryIds.Add (change.Id);
                } else {
                    addedEntryIds.Add (change.Id);
                }
            }

            // Pins are reloaded when pin changes are flagged or when any currently pinned thought
            // changed. For example, Ideas [P, Q] with Q among the thought changes triggers a
            // reload.
            ideasChanged = Ideas.Count (id => changedThoughtIds.Contains (id)) > 0;

            if (changes.PinsChanged | ideasChanged) {
                ReloadIdeas ();
            }

            if (changes.TypesChanged) {
                TypeCache.Clear ();
                TypeLinkCache.Clear ();
            }

            if (changes.TagsChanged) {
                TagCache.Clear ();
            }

            // ToList makes a fixed copy of the registry's views before any of them applies
            // changes.
            foreach (BrainView view in _viewRegistry.GetViews (Storage).ToList ()) {
                if (view.BrainId == changes.BrainId) {
                    // Entry additions or removals update the view's entries and clear the change
                    // set's focus thought.
                    if (addedEntryIds.Count > 0 || removedEntryIds.Count > 0) {
                        view.UpdateEntries (addedEntryIds, removedEntryIds);
                        changes.SetFocusThought (null, false);
                    }
                    // When no brain-wide flag is set and no cached item changed, the view is
                    // skipped unless its plex shows a changed thought or a changed link.
                    if (!((changes.ThemeChanged || changes.SettingsChanged || changes.PreferencesChanged || changes.BrainInfoChanged || changes.PinsChanged) | cachedItemChanged)) {
                        if (!view.Plex.Thoughts.Any (plexThought => changedThoughtIds.Contains (plexThought.Thought.Id))) {
                            if (view.Plex.Links.Where (plexLink => changedLinkIds.Contains (plexLink.LinkId)).FirstOrDefault () == null) {
                                continue;
                            }
                        }
                    }
                    try {
                        view.ApplyChanges (changes);
                    } catch (ThoughtNotFoundException) {
                        view.Navigate (view.History.CurrentThoughtId, true, null);
                    }
                }
            }

            if (changes.BrainInfoChanged) {
                BrainEvents.RaiseBrainInfoChanged ();
            }
        }

        /// <summary>
        /// Each thought is refreshed in TypeCache and stored synchronously. The ids are copied into
        /// an array first, and access stamping and trimming then run on a background task.
        /// </summary>
        private void StoreThoughts (List<IThought> thoughts) {
            foreach (IThought thought in thoughts) {
                TypeCache.Refresh (thought);
                _thoughts [thought.Id] = thought;
            }

            Guid [] thoughtIds = thoughts.Select (thought => thought.Id).ToArray ();
            Utility.EnableExceptionLogging (Task.Run (() => {
                TouchThoughts (thoughtIds);
                TrimCache ();
            }));
        }

        public bool ContainsThought (Guid thoughtId) {
            return _thoughts.ContainsKey (thoughtId);
        }

        public bool ContainsLink (Guid linkId) {
            return _links.ContainsKey (linkId);
        }

        public IBelleRen GetLink (Guid linkId) {
            IBelleRen belleRen = null;
            _links.TryGetValue (linkId, out belleRen);
            return belleRen;
        }

        /// <summary>
        /// Ids not found in the cache are skipped, so the result can be shorter than the input.
        /// </summary>
        public List<IBelleRen> GetLinks (IEnumerable<Guid> linkIds) {
            List<IBelleRen> links = new List<IBelleRen> ();
            foreach (Guid belleRenId in linkIds) {
                IBelleRen belleRen = null;
                _links.TryGetValue (belleRenId, out belleRen);
                if (belleRen != null) {
                    links.Add (belleRen);
                }
            }
            return links;
        }

        public bool ContainsAttachment (Guid attachmentId) {
            return _attachments.ContainsKey (attachmentId);
        }

        public CachedAttachment GetAttachment (Guid attachmentId) {
            CachedAttachment attachment = null;
            _attachments.TryGetValue (attachmentId, out attachment);
            return attachment;
        }

        /// <summary>
        /// Missing ids are skipped; when includeForgotten is false, thoughts that have a
        /// ForgottenDateTime are left out too.
        /// </summary>
        public List<IThought> GetThoughts (ICollection<Guid> thoughtIds, bool includeForgotten) {
            List<IThought> thoughts = new List<IThought> ();
            foreach (Guid thoughtId in thoughtIds) {
                IThought thought = null;
                _thoughts.TryGetValue (thoughtId, out thought);
                if (thought != null) {
                    if (!includeForgotten) {
                        if (thought.ForgottenDateTime.HasValue) {
                            continue;
                        }
                    }
                    thoughts.Add (thought);
                }
            }
            return thoughts;
        }

        /// <summary>
        /// All or nothing: the method returns false with null when the thought has no index, or
        /// when any indexed id is missing from _attachments. An existing but empty index yields
        /// true with an empty list.
        /// </summary>
        public bool TryGetAttachments (Guid thoughtId, out List<CachedAttachment> attachments) {
            attachments = null;
            ConcurrentSet<Guid> attachmentIds;
            if (_attachmentIdsByThought.TryGetValue (thoughtId, out attachmentIds)) {
                attachments = new List<CachedAttachment> ();
                foreach (Guid attachmentId in attachmentIds) {
                    CachedAttachment attachment = null;
                    _attachments.TryGetValue (attachmentId, out attachment);
                    if (attachment == null) {
                        attachments = null;
                        return false;
                    }
                    attachments.Add (attachment);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Depth-first walk from startThoughtId over only the given links. A thought is expanded
        /// only if it is in thoughts, while a neighbour is followed only if it is in the cache.
        /// onThought runs once per expanded thought and onConnected once per newly reached thought,
        /// starting with the start paired with itself. Links that reach an already connected
        /// thought are returned as redundant.
        /// </summary>
        public HashSet<Guid> CollectConnectedThoughts (Guid startThoughtId, ICollection<Guid> linkIds,
            ICollection<IThought> thoughts,
            Action<IThought> onThought,
            Action<Guid, Guid> onConnected) {

            // Link ids not found in the cache are ignored.
            HashSet<IBelleRen> linksFound = new HashSet<IBelleRen> ();
            foreach (Guid linkId in linkIds) {
                IBelleRen foundLink = null;
                _links.TryGetValue (linkId, out foundLink);
                if (foundLink != null) {
                    linksFound.Add (foundLink);
                }
            }

            Stack<Guid> stack = new Stack<Guid> ();
            HashSet<Guid> added = new HashSet<Guid> ();
            // Holds the links already followed, so each link pushes a neighbour at most once.
            HashSet<Guid> containsAdded = new HashSet<Guid> ();
            HashSet<Guid> redundantLinkIds = new HashSet<Guid> ();
            HashSet<Guid> connected = new HashSet<Guid> ();

            connected.Add (startThoughtId);
            stack.Push (startThoughtId);
            onConnected (startThoughtId, startThoughtId);

            // For example, take start A with links A–B, B–C and A–C. Popping A pushes B and then C
            // and reports A–B and A–C. Popping C follows B–C, finds B already connected and
            // records B–C as redundant. B is then expanded once, and its second stack entry is
            // skipped.
            while (stack.Count > 0) {
                Guid subjectId = stack.Pop ();
                if (added.Contains (subjectId)) {
                    continue;
                }
                // A popped id that is not in thoughts is neither reported nor marked added, so it
                // can be popped again later.
                IThought subject = thoughts.
                    Where (thought => thought.Id == subjectId).
                    FirstOrDefault ();
                if (subject != null) {
                    onThought (subject);
                    added.Add (subjectId);

                    IEnumerable<IBelleRen> subjectLinks = linksFound.Where (
                                link => {
                                    return link.ThoughtIdA == subjectId ||
                                            link.ThoughtIdB == subjectId;
                                });

                    foreach (IBelleRen link in subjectLinks) {
                        if (!containsAdded.Contains (link.Id)) {
                            Guid otherId = link.ThoughtIdA == subjectId ? link.ThoughtIdB : link.ThoughtIdA;

                            IThought other = null;
                            _thoughts.TryGetValue (otherId, out other);

                            if (other != null && !added.Contains (otherId)) {
                                containsAdded.Add (link.Id);
                                stack.Push (otherId);

                                if (!connected.Contains (otherId)) {
                                    onConnected (subject.Id, other.Id);
                                    connected.Add (other.Id);
                                } else {
                                    redundantLinkIds.Add (link.Id);
                                }
                            }
                        }
                    }
                }
            }

            return redundantLinkIds;
        }

        /// <summary>
        /// Builds the graph from the live cache maps. With touch set, every thought in the graph is
        /// stamped on a background task, but no trim is started.
        /// </summary>
        public ThoughtGraph GetThoughtGraph (Guid thoughtId, bool includeLinks, bool includeAttachments, bool includeSiblings, bool touch, bool includeJumps) {
            ThoughtGraph graph = new ThoughtGraphBuilder (_thoughts, _links, _attachments, _linkIdsByThought, _attachmentIdsByThought, this).Build (thoughtId, includeLinks, includeAttachments, includeSiblings, includeJumps, true);
            if (touch && graph != null) {
                Guid [] thoughtIds = graph.AllThoughts.Select (thought => thought.Id).ToArray ();
                Utility.EnableExceptionLogging (Task.Run (() => {
                    TouchThoughts (thoughtIds);
                }));
            }
            return graph;
        }

        /// <summary>
        /// Runs off the calling thread; all ids in one call get the same UTC time.
        /// </summary>
        private void TouchThoughts (Guid[] thoughtIds) {
            lock (_accessLock) {
                DateTime now = DateTime.UtcNow;
                foreach (Guid id in thoughtIds) {
                    _lastAccess [id] = now;
                }
            }
        }

        /// <summary>
        /// Called from the background task of StoreThoughts. Below 20000 combined entries it
        /// returns at once. Otherwise it evicts the least recently stamped thoughts, each with its
        /// graph, until the total is at most 10000 or every stamped id has been tried. For example,
        /// 14000 thoughts, 5000 links and 1500 attachments (20500 in all) start a trim.
        /// </summary>
        private void TrimCache () {
            lock (_accessLock) {
                if (_thoughts.Count + _links.Count + _attachments.Count <
                    CACHE_REMOVE_AT_COUNT) {
                    return;
                }
                Stopwatch stopwatch = new Stopwatch ();
                stopwatch.Start ();
                Guid[] oldestFirst = _lastAccess.OrderBy (pair => pair.Value).
                    Select (pair => pair.Key).ToArray ();
                int i = -1;
                while (_thoughts.Count + _links.Count + _attachments.Count >
                    CACHE_STAY_UNTIL_COUNT && i < oldestFirst.Length - 1) {
                    i++;
                    Guid thoughtId = oldestFirst [i];
                    // The id leaves the access table even when no graph is built for it.
                    _lastAccess.Remove (thoughtId);
                    // touch is false here, so evicting does not re-stamp the graph's thoughts. The
                    // graph's thoughts and attachments go through RemoveFromCache like a change
                    // event, but no view is updated.
                    ThoughtGraph graph = GetThoughtGraph (thoughtId, true, true, false, false, false);
                    if (graph != null) {
                        ChangeSet changes = ChangeSet.ForBrain (Brain.BrainId);
                        changes.AddChangedThoughts (graph.AllThoughts.Select (thought => thought.Id).ToArray ());
                        changes.AddChangedAttachments (graph.CachedAttachments.Select (attachment => attachment.Id).ToArray ());
                        RemoveFromCache (changes);
                    }
                }

                // Logs the elapsed trim time in milliseconds.
                _logger.Log (LogFormat.Format (DecodeString ("¡¸³\u008A\u008D\u0084\u009F\u0096éàûòõÌÇÞÑ)*AmmAHP\u001B\0;1>0\"\u001E\u0012\né¨ì÷þÌÎ\u0092Ð®ç", "") + string.Format ("{0}", stopwatch.ElapsedMilliseconds) + DecodeString (",~i\u000F", "âLßüXïÈî¤2\u0012¤\u0088"), Array.Empty<object> ()), 730);
            }
        }

        /// <summary>
        /// On success it stores the settings and raises SettingsLoaded; on failure it falls back to
        /// a default BrainSettings without raising the event.
        /// </summary>
        public void LoadBrainSettings () {
            BrainSettingsResult result = Brain.Database.LoadBrainSettings (Brain.BrainId);
            if (result.IsSuccess ()) {
                BrainSettings = result.BrainSettings;
                RaiseSettingsLoaded ();
                return;
            }
            BrainSettings = new BrainSettings ();
        }

        /// <summary>
        /// Replaces Ideas with the pinned ids from the database, or an empty list when none are
        /// returned. It then replays the pin changes pending for the storage's sync token: removals
        /// drop an id and the others append it.
        /// </summary>
        public void ReloadIdeas () {
            DbResult<List<Guid>> result = Brain.Database.LoadPinnedThoughtIds (Brain.BrainId);
            Ideas = result.Item != null ? result.Item : new List<Guid> ();
            foreach (PinChange change in _pinChangeSource.GetPendingChanges (Brain.BrainId, Storage.SyncToken)) {
                if (change.IsRemoval) {
                    Ideas.Remove (change.ThoughtId);
                } else {
                    Ideas.Add (change.ThoughtId);
                }
            }
        }

        public void RaiseSettingsLoaded () {
            if (SettingsLoaded != null) {
                SettingsLoaded (this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the brain again through the data layer and resets every view registered for the
        /// new storage. Cached items, the event subscription and PastThoughts are left as they are.
        /// </summary>
        public void ReopenBrain (Guid brainId, Guid userId) {
            Brain = _thinkDataLayer.OpenBrain (brainId, userId);
            foreach (BrainView view in _viewRegistry.GetViews (Brain.Storage)) {
                view.Reset ();
            }
        }

        private void RaiseBrainChanged (BrainChangedEventArgs e) {
            if (BrainChanged != null) {
                BrainChanged (this, e);
            }
        }

        /// <summary>
        /// Returns the local path whether or not the file exists. With requestDownload set and no
        /// file at that path, a download is requested for the thought.
        /// </summary>
        public string GetAttachmentPath (Guid thoughtId, string location, bool requestDownload) {
            string localPath = _attachmentLocator.GetLocalPath (location);
            if (requestDownload && !File.Exists (localPath)) {
                _attachmentDownloader.RequestDownload (Storage, thoughtId, location);
            }
            return localPath;
        }

        /// <summary>
        /// Picks an icon by checking the thought's icon source in turn. With file access disabled,
        /// sources that need local files return the default icon before any path is built.
        /// </summary>
        public ThoughtIcon GetThoughtIcon (IThought thought) {
            IconSource source = thought.Icon.Source;
            string location = thought.Icon.Location;
            if (source == IconSource.None || Brain.IsFileAccessDisabled && (source == IconSource.Internal || source == IconSource.File || source == IconSource.Package || source == IconSource.Package)) {
                return ThoughtIcon.Default;
            }
            if (source == IconSource.Internal) {
                return ThoughtIcon.FromFiles (new string[] { FileStore.GetIconPath (thought.Id) });
            }
            if (source == IconSource.File) {
                string folder = FileStore.GetThoughtFolder (thought.Id);
                return ThoughtIcon.FromFiles (new string[] { folder, location });
            }
            // A URL icon requests a download when it is not present locally and reports Missing
            // until the local copy exists; then it returns the file marked as a local copy.
            if (source == IconSource.Url) {
                if (string.IsNullOrEmpty (location)) {
                    return ThoughtIcon.Missing;
                }
                string localPath = GetAttachmentPath (thought.Id, location, true);
                if (File.Exists (localPath)) {
                    ThoughtIcon icon = ThoughtIcon.FromFiles (new string[] { localPath });
                    icon.IsLocalCopy = true;
                    return icon;
                }
                return ThoughtIcon.Missing;
            }
            if (source == IconSource.Broken) {
                return ThoughtIcon.Missing;
            }
            if (source == IconSource.Emoji) {
                return ThoughtIcon.Emoji;
            }
            if (source == IconSource.Symbol) {
                return ThoughtIcon.Symbol;
            }
            if (source == IconSource.Color) {
                return ThoughtIcon.Color;
            }
            // Vector icons load as a package only when Features.VectorIconsSupported is set.
            if (source == IconSource.Vector) {
                if (Features.VectorIconsSupported) {
                    string folder = FileStore.GetThoughtFolder (thought.Id);
                    return ThoughtIcon.FromPackage (new string[] { folder, location });
                }
                return ThoughtIcon.VectorUnsupported;
            }
            if (source == IconSource.Package) {
                string folder = FileStore.GetThoughtFolder (thought.Id);
                return ThoughtIcon.FromPackage (new string[] { folder, location });
            }
            // Any other source falls back to the default icon.
            return ThoughtIcon.Default;
        }

        /// <summary>
        /// Empties the item maps, the indexes and the load markers, plus TypeCache and
        /// TypeLinkCache. TagCache, Ideas and the access table are not cleared.
        /// </summary>
        public void ClearCache () {
            _thoughts.Clear ();
            _links.Clear ();
            _attachments.Clear ();
            _linkIdsByThought.Clear ();
            _attachmentIdsByThought.Clear ();
            _linksLoadedIds.Clear ();
            _attachmentsLoadedIds.Clear ();
            _knownThoughtIds.Clear ();
            TypeCache.Clear ();
            TypeLinkCache.Clear ();
        }

        /// <summary>
        /// Persists PastThoughts for the current brain and user, the counterpart of the load in
        /// Open.
        /// </summary>
        public void SavePastThoughts () {
            List<Guid> pastThoughtIds = PastThoughts.GetIds ();
            _thinkDataLayer.SavePastThoughtIds (Brain.BrainId, Brain.UserId, pastThoughtIds);
        }

        /// <summary>
        /// A static logger shared by all instances and used by TrimCache.
        /// </summary>
        private static readonly ILogger _logger = LogManager.GetLogger (DecodeString ("\u008C·\u0083¯\u0086\u009Ajd?[sOHZOl\u000B\"67\u000B+\u0001\u001Bñà", ""));
    }
}
