/*
 * Runs searches and turns the raw hits into displayable results, and manages a brain's primary and
 * secondary attachments along with thought loading. SearchAndLink searches, keeps only entity hits
 * and hands them to LinkResults. LinkResults batch-loads thoughts by id, loads a link for any id
 * not returned as a thought, attaches the entity to each hit, and filters forgotten or private
 * items according to IncludeForgotten and ExcludePrivate. Importing an attachment creates a new
 * internal attachment when its location has no current path, and otherwise restores over it from a
 * file stream. Changes to the secondary attachment publish a BrainChangedEvent, and thought loads
 * run inside a Suspend scope.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using WelreLio.Client.Attachments;
using WelreLio.Core;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys;
using WelreLio.Sys.Logging;
namespace WelreLio.Client {
    /// <summary>
    /// Resources available are all things that implement an Entity.   But mostly Thoughts (for application code) and Attachments.
    /// </summary>
    public abstract partial class ResourceProvider {
        /// <summary>
        /// Query and also link the loaded rows
        /// </summary>
        public System.Collections.Generic.List<WelreLio.Core.SearchResult> SearchAndLink(string query, bool exactMatch, bool keepUnresolved, int maxResults = 100) {
            System.Diagnostics.Stopwatch stopwatch = System.Diagnostics.Stopwatch.StartNew();
            // With exactMatch set, the query is first rewritten by ToExactQuery; otherwise the raw
            // text is searched.
            string searchText = exactMatch ? __x_x__xxx_x____x__x__x_.ToExactQuery(query) : query;
            // Blocks on the asynchronous search through Result; the All scope searches beyond
            // names, and maxResults caps the hit count.
            System.Collections.Generic.List<WelreLio.Core.SearchResult> results = __x_x__xxx_x____x__x__x_.SearchAsync(searchText, maxResults, this, null, null, WelreLio.Core.Model.SearchScope.All, null).Result.Items;
            // Only hits of kind Entity survive, so LinkResults receives no other kinds from this
            // path.
            results = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(results, candidate => {
                return candidate.Kind == WelreLio.Core.Model.SearchResultKind.Entity;
            }));
            // The stopwatch keeps running, so the later log reports the combined search and
            // linking time.
            _xx_xx___x__x_xx_xxx_xxx.Debug(WelreLio.Sys.Logging.LogText.Format(DecryptText("ËåìþÅÅÙÞ¬½\u0083²¿\u0097\u008F\u009BÚaautuUCZT5h~v\u001DD", "ì\u00971ÔNñ,") + stopwatch.ElapsedMilliseconds.ToString(), System.Array.Empty<object>()), 1352);
            // keepUnresolved is passed through so that hits whose entity cannot be loaded may
            // still be returned.
            System.Collections.Generic.List<WelreLio.Core.SearchResult> linkedResults = LinkResults(results, keepUnresolved);
            _xx_xx___x__x_xx_xxx_xxx.Debug(WelreLio.Sys.Logging.LogText.Format("ÇèôÕÇØõ¡º¼\u0086¯¾\u0093\u008B\u0099ÙHC$\u000EÝ=#;|= \u000B\u0014*0)N\u0006\u0004*\u000C\u0019:\u001B)=\"t6\u0014\u0014" + stopwatch.ElapsedMilliseconds.ToString(), System.Array.Empty<object>()), 1356);
            return linkedResults;
        }
        /// <summary>
        /// Counts thoughts whose name equals name ignoring case, searching names only; for "Plan",
        /// hits "plan" and "PLAN" give 2, while "Planning" is not counted even if the search
        /// returns it.
        /// </summary>
        public int CountExactNameMatches(string name, int maxResults = 100) {
            int count = 0;
            foreach (WelreLio.Core.SearchResult result in __x_x__xxx_x____x__x__x_.SearchAsync(__x_x__xxx_x____x__x__x_.ToExactQuery(name), maxResults, this, null, null, WelreLio.Core.Model.SearchScope.Names, null).Result.Items) {
                // A hit counts only if it is a name match, carries a loaded Thought, and both
                // names agree after ToLower.
                if (result.Match == WelreLio.Core.Model.SearchMatchType.Name && result.Entity != null && result.Entity is WelreLio.Core.Model.Thought thought && !(thought.Name.ToLower() != name.ToLower())) {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// given the ids either return the existing Thought, or create link lines.   
        /// </summary>
        public System.Collections.Generic.List<WelreLio.Core.SearchResult> LinkResults(System.Collections.Generic.List<WelreLio.Core.SearchResult> results, bool keepUnresolved) {
            // Maps each id to its loaded entity. Thoughts are added first, then links fill the
            // remaining ids.
            System.Collections.Generic.Dictionary<System.Guid, WelreLio.Core.Model.ISearchableEntity> entities = new System.Collections.Generic.Dictionary<System.Guid, WelreLio.Core.Model.ISearchableEntity>();
            // Ids come from non-external entity hits and are deduplicated, so hits with ids A, A
            // and B load only A and B.
            System.Collections.Generic.List<System.Guid> ids = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Distinct(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(results, candidate => {
                return candidate.Kind == WelreLio.Core.Model.SearchResultKind.Entity && !candidate.IsExternal;
            }), candidate => {
                return candidate.EntityId;
            })));
            WelreLio.Core.Results.ThoughtsResult thoughtsResult = GetThoughts(ids, true);
            // If the batch load fails, an empty list is returned, even for external hits or with
            // keepUnresolved set.
            if (!thoughtsResult.IsSuccess()) {
                return new System.Collections.Generic.List<WelreLio.Core.SearchResult>();
            }
            System.Collections.Generic.List<WelreLio.Core.SearchResult> linked = new System.Collections.Generic.List<WelreLio.Core.SearchResult>();
            foreach (WelreLio.Core.Model.Thought loadedThought in thoughtsResult.Thoughts) {
                // The cast to Entity exposes Id, which becomes the map key.
                entities[((WelreLio.Core.Model.Entity)loadedThought).Id] = loadedThought;
            }
            // Any id that was not returned as a thought is loaded individually as a link.
            foreach (System.Guid id in ids) {
                if (!entities.ContainsKey(id)) {
                    WelreLio.Core.Model.Link loadedLink = GetLink(id, true).Link;
                    // The Link is stored even when it is null; the lookup below then leaves Entity
                    // null, and the hit is treated as unresolved.
                    entities[id] = loadedLink;
                }
            }
            linked = new System.Collections.Generic.List<WelreLio.Core.SearchResult>();
            foreach (WelreLio.Core.SearchResult result in results) {
                // Hits that already carry an entity keep it; only empty ones are filled from the
                // map.
                if (result.Entity == null) {
                    result.Entity = entities.TryGetValue(result.EntityId, out var foundEntity) ? foundEntity : null;
                }
                if (result.Entity != null) {
                    if (result.Entity is WelreLio.Core.Model.Thought thought) {
                        // Thoughts with a ForgottenDateTime are dropped unless IncludeForgotten is
                        // set.
                        if (!IncludeForgotten) {
                            if (thought.ForgottenDateTime.HasValue) {
                                continue;
                            }
                        }
                        // Privacy is tested by comparing ACType with the value that EnumHelper
                        // gives for Private.
                        if (ExcludePrivate && thought.ACType == WelreLio.Sys.EnumHelper.GetValue(WelreLio.Core.Model.AccessControlType.Private)) {
                            continue;
                        }
                        linked.Add(result);
                    } else if (result.Entity is WelreLio.Core.Model.Link link) {
                        // A link needs both endpoint thoughts, and it is dropped if either
                        // endpoint is forgotten or private.
                        WelreLio.Core.Model.Thought thoughtA = GetThought(link.ThoughtIdA).Thought;
                        WelreLio.Core.Model.Thought thoughtB = GetThought(link.ThoughtIdB).Thought;
                        if (!IncludeForgotten) {
                            if (thoughtA.ForgottenDateTime.HasValue) {
                                continue;
                            }
                            if (thoughtB.ForgottenDateTime.HasValue) {
                                continue;
                            }
                        }
                        if (ExcludePrivate && (thoughtA.ACType == WelreLio.Sys.EnumHelper.GetValue(WelreLio.Core.Model.AccessControlType.Private) || thoughtB.ACType == WelreLio.Sys.EnumHelper.GetValue(WelreLio.Core.Model.AccessControlType.Private))) {
                            continue;
                        }
                        // An unnamed link is shown as the two endpoint names joined by a
                        // separator; a named link shows its own name.
                        if (string.IsNullOrEmpty(link.Name)) {
                            result.DisplayName = thoughtA.Name + DecryptText("ubC", "ßâ\u0091\u00014¬È") + thoughtB.Name;
                        } else {
                            result.DisplayName = link.Name;
                        }
                        linked.Add(result);
                    } else {
                        // Entities of any other type pass through without filtering.
                        linked.Add(result);
                    }
                } else if (result.IsExternal | keepUnresolved) {
                    // External hits, and unresolved hits when keepUnresolved is set, are kept
                    // without an entity.
                    linked.Add(result);
                } else {
                    // Any other unresolved hit is dropped, and a warning including its EntityId is
                    // logged.
                    _xx_xx___x__x_xx_xxx_xxx.Warn(WelreLio.Sys.Logging.LogText.Format("水寑蘽ۥ<_Qᛜv|w|uwm|v~E^ZZ%KHI\u0011' \u0017 'g\"t\rGD(M:2\v<7/,-Ք\\R>l\"{d\t'\u0001#'1+!\u0011G" + $"{result.EntityId}" + DecryptText("\u000EWY +$+:F\u0003\u001B[ãúãøýÌÍÇß¥è»¾²\u0091\u008C\u009A\u008D!g}6qMEY\u0019%?'&(\u0010D", "JÃ!þl[\u0003\u000CÈ2"), System.Array.Empty<object>()), 1438);
                }
            }
            // Kept results stay in their input order.
            return linked;
        }
        /// <summary>
        /// When useCached is set and a cached attachment exists, that attachment is returned with
        /// fromCache true; otherwise storage is queried on every call, and the result is not
        /// written back to the cache here.
        /// </summary>
        public WelreLio.Core.Model.Attachment GetPrimaryAttachment(bool useCached, out bool fromCache) {
            fromCache = false;
            if (useCached && _x__xxx_x___xxxx_x___ != null) {
                fromCache = true;
                return _x__xxx_x___xxxx_x___;
            }
            return FindAttachment(WelreLio.Core.Model.Attachment.PrimaryLocation);
        }
        public void ResetPrimary() {
            __xxx_____x___xxxxxx__xx(WelreLio.Core.Model.Attachment.PrimaryLocation);
        }
        public void ImportPrimary(string filePath) {
            ImportAttachmentFile(filePath, WelreLio.Core.Model.Attachment.PrimaryLocation);
        }
        public void ImportFromFile(System.Guid sourceId, string filePath) {
            // On success, a non-empty returned string is treated as a file path and deleted before
            // the follow-up call.
            WelreLio.Core.Results.StringResult importResult = _xxxx__x________xx___.ImportFile(_x_x_xxx_x__xxxx__x____.BrainId, sourceId, filePath);
            if (importResult.IsSuccess()) {
                if (!string.IsNullOrEmpty(importResult.String)) {
                    FileUtils.Default.TryDeleteFile(importResult.String);
                }
                // Runs only after a successful import.
                ___x_xx_xxx_x_xxxxx__xxx(true);
            }
        }
        public void ResetSecondary() {
            __xxx_____x___xxxxxx__xx(WelreLio.Core.Model.Attachment.SecondaryLocation);
            // The secondary reset and import publish a BrainChangedEvent with the source path; the
            // primary ones do not.
            WelreLio.Core.EventBus.Publish(new WelreLio.Core.BrainChangedEvent(_x_x_xxx_x__xxxx__x____.Source.Path, ____x____x_xx_xx_x_xxx__, false));
        }
        public void ImportSecondary(string filePath) {
            ImportAttachmentFile(filePath, WelreLio.Core.Model.Attachment.SecondaryLocation);
            WelreLio.Core.EventBus.Publish(new WelreLio.Core.BrainChangedEvent(_x_x_xxx_x__xxxx__x____.Source.Path, ____x____x_xx_xx_x_xxx__, false));
        }
        protected WelreLio.Core.Model.Attachment FindAttachment(string location) {
            // A new brain returns null without querying storage. Null is also returned on a load
            // failure or when no attachment has the location.
            if (!_x_x_xxx_x__xxxx__x____.IsNew) {
                // The brain id is passed twice, and only internal storage is searched.
                WelreLio.Core.Results.DataResult attachmentsResult = _xxxx__x________xx___.LoadAttachments(_x_x_xxx_x__xxxx__x____.BrainId, _x_x_xxx_x__xxxx__x____.BrainId, WelreLio.Core.Model.Attachment.StorageType.Internal);
                if (attachmentsResult.IsSuccess()) {
                    // Returns the first attachment whose Location equals the requested one.
                    return System.Linq.Enumerable.FirstOrDefault(attachmentsResult.Data.Attachments, attachment => {
                        return attachment.Location == location;
                    });
                }
            }
            return null;
        }
        public string GetSecondaryPath() {
            return _xxx_x__xxx__xxxxx__x(WelreLio.Core.Model.Attachment.SecondaryLocation);
        }
        private void ImportAttachmentFile(string filePath, string location) {
            // The current path decides the route: an empty path creates a new attachment, and
            // anything else overwrites the existing content.
            string currentPath = _xxx_x__xxx__xxxxx__x(location);
            if (string.IsNullOrEmpty(currentPath)) {
                // Builds a one-file import with default options and Overwrite conflict mode, using
                // a destination factory that targets internal storage.
                WelreLio.Client.Attachments.AttachmentImport attachmentImport = new WelreLio.Client.Attachments.AttachmentImport(new[] { filePath }, DescribeSources(WelreLio.Core.Model.AttachmentSourceType.File, new[] { filePath }), ImportOptions.Default, _x____x_xx__xxx__xx____, __xxxx_x__xx_x__xx__x___, () => {
                    return new WelreLio.Client.Attachments.AttachmentDestination(____x____x_xx_xx_x_xxx__, WelreLio.Core.Model.Attachment.StorageType.Internal);
                }, WelreLio.Core.Model.ImportSettings.ConflictMode.Overwrite, null, false);
                // TargetLocation and Location are both set on the single item so it lands in the
                // requested slot; Single throws unless there is exactly one item.
                System.Linq.Enumerable.Single(attachmentImport.Items).TargetLocation = location;
                System.Linq.Enumerable.Single(attachmentImport.Items).Location = location;
                _x__xxxx_xxxxxx_x___x___(attachmentImport);
                return;
            }
            // The file is opened before the location is checked, so an unknown location still
            // opens it before throwing; the using block disposes the stream either way.
            using (var stream = System.IO.File.OpenRead(filePath)) {
                if (location == WelreLio.Core.Model.Attachment.PrimaryLocation) {
                    _xxxx__x________xx___.RestorePrimary(_x_x_xxx_x__xxxx__x____.BrainId, stream);
                    // Only the primary branch removes the old file at currentPath after the
                    // restore.
                    CleanUpFile(currentPath);
                } else if (location == WelreLio.Core.Model.Attachment.SecondaryLocation) {
                    _xxxx__x________xx___.RestoreSecondary(_x_x_xxx_x__xxxx__x____.BrainId, stream);
                } else throw new System.Exception(DecryptText(",îâöåùÀÞÔÜ\u009F\u00A0¤¸¾©\u008C\u0089", "C2ß$|*\u0081Ê>"));
            }
        }
        protected void CleanUpFile(string path) {
            // A null path is a no-op; an empty string is passed on.
            if (path == null) {
                return;
            }
            FileUtils.Default.TryDeleteFile(path);
            // After the delete, FileTracker is told to forget the path.
            global::Ixlerio.IO.FileTracker.Shared.Forget(path, null);
        }
        protected WelreLio.Core.Results.ItemListResult GetItemList() {
            WelreLio.Core.Results.ItemListResult itemsResult = _xxxx__x________xx___.GetItems(_x_x_xxx_x__xxxx__x____.BrainId);
            // A failure yields an empty item list, so callers always get a usable result.
            if (!itemsResult.IsSuccess()) {
                return WelreLio.Core.Results.ItemListResult.FromItems(new System.Collections.Generic.List<WelreLio.Core.Model.ListItem>());
            }
            return itemsResult;
        }
        public WelreLio.Core.Results.DataResult LoadThought(System.Guid thoughtId, bool includeDetails) {
            // The Suspend scope stays open until the load returns, and is disposed after the
            // return value is computed.
            using (__xxxx_xxx_x_x__xxx_xxxx.Suspend(null)) return _xxxx__x________xx___.LoadThought(_x_x_xxx_x__xxxx__x____.BrainId, thoughtId, includeDetails);
        }
        public WelreLio.Core.Results.DataResult LoadThoughts(System.Collections.Generic.List<System.Guid> thoughtIds, bool includeDetails, System.Action<int> progress) {
            // Works like LoadThought for many ids, and forwards the progress callback.
            using (__xxxx_xxx_x_x__xxx_xxxx.Suspend(null)) return _xxxx__x________xx___.LoadThoughts(_x_x_xxx_x__xxxx__x____.BrainId, thoughtIds, includeDetails, progress);
        }
    }
}
