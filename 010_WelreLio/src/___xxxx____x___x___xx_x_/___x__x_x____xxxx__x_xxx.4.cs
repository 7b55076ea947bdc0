/*
 * Runs thought searches, turns the raw hits into loaded entities with filtering, and manages the
 * brain's home and help attachments. SearchThoughts and the exact-name counter both block on
 * Searcher.SearchBrainAsync. Search hits then pass to ResolveSearchResults, which batch-loads
 * thoughts, tries links for any id not found as a thought, and drops hits that are forgotten or
 * restricted while syncing. Home and help attachments share one routine keyed by location. It
 * imports the file when no attachment exists at that location, and otherwise overwrites the stored
 * content from a file stream.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx;
using WelreLio.___xxxx____x___x___xx_x_.__x__x_xx__x___x_x__xx__;
using __xx___xx___x____x__xx = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx___xx___x____x__xx;

namespace WelreLio.___xxxx____x___x___xx_x_
{
    public abstract partial class ___x__x_x____xxxx__x_xxx
    {
        /// <summary>
        /// Returns resolved hits of the thought kind, up to maxResults. A failed batch load in
        /// ResolveSearchResults gives an empty list.
        /// </summary>
        public List<_x__x__xx_____xx_xxx____> SearchThoughts(string query, bool prepareQuery, bool includeUnresolved, int maxResults = 100)
        {
            var stopwatch = Stopwatch.StartNew();
            // prepareQuery passes the raw query through Searcher's preparation step first;
            // otherwise the text is searched exactly as given.
            var searchText = prepareQuery ? Searcher._x_xx_xxx___xx_x_xxxx_x(query) : query;
            // Waits synchronously on the async search with ThoughtSearchMode.Default, so the
            // calling thread is held until the search finishes.
            var results = Searcher.SearchBrainAsync(searchText, maxResults, this, null, null, ThoughtSearchMode.Default, null).Result.Results;
            // Hits of any other entity kind are removed before resolution, so ResolveSearchResults
            // here only sees thought-kind results.
            results = results.Where(_ => _.__x_x_x_x_xxx____xx_____ == ClientSearchableEntityKind.Thought).ToList();
            // Logs the elapsed milliseconds after the search. The second log line reports the
            // running total after resolution as well.
            Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("OahBIYUZ(9\u0007>\u0003\u001B\u0013\u001F^æäöùÊØÀßÓ°ëãù\u00A0Ç", "äTbr\u000BìÉ4") + stopwatch.ElapsedMilliseconds.ToString()));
            var resolved = ResolveSearchResults(results, includeUnresolved);
            Log.___x_x_x___xx_x_xxx___x_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("", ",l¥\u009FüB") + stopwatch.ElapsedMilliseconds.ToString()));
            return resolved;
        }
        /// <summary>
        /// Counts hits from an Exact-mode search whose thought name equals name, ignoring case.
        /// Example: hits named "apple", "APPLE" and "Apples" for name "Apple" give 2.
        /// </summary>
        public int ___xxxx____xxx_x____xx_(string name, int maxResults = 100)
        {
            var count = 0;
            foreach (var result in Searcher.SearchBrainAsync(Searcher._x_xx_xxx___xx_x_xxxx_x(name), maxResults, this, null, null, ThoughtSearchMode.Exact, null).Result.Results)
            {
                // A hit counts only when it matched on the thought field and its entity is already
                // attached and of the thought type. Hits without an entity are skipped, not
                // loaded.
                if (result.______xxx_xx____xxx__ == SearchMatchField.Thought && result._x______xxxx_xxxx______x != null && result._x______xxxx_xxxx______x is __x___x_x_xxx_x_xx_x thought && thought.___xx_x__xxxxxx_xxxxxxx.ToLower() == name.ToLower())
                {
                    count++;
                }
            }
            return count;
        }
        /// <summary>
        /// Fills in the entity of each hit and returns those that survive filtering, in their
        /// original order. Hits mutated here keep their entity and display text for later use.
        /// </summary>
        public List<_x__x__xx_____xx_xxx____> ResolveSearchResults(List<_x__x__xx_____xx_xxx____> results, bool includeUnresolved)
        {
            var entities = new Dictionary<System.Guid, ISearchableEntity>();
            // Collects the ids that need loading: thought-kind hits without the
            // ___xxxx_xxx____x__xx__x_ flag. Distinct keeps repeated ids from being fetched twice.
            var ids = results.Where(_ => _.__x_x_x_x_xxx____xx_____ == ClientSearchableEntityKind.Thought && !_.___xxxx_xxx____x__xx__x_).Select(_ => _._____x______xxxxxxx__xx_).Distinct().ToList();
            var thoughtsResult = SelectThoughts(ids, true);
            // If the batch load fails, nothing is returned, even unresolved hits that
            // includeUnresolved would otherwise keep.
            if (!thoughtsResult.IsSuccess())
            {
                return new List<_x__x__xx_____xx_xxx____>();
            }
            foreach (var thought in thoughtsResult.Thoughts)
            {
                entities[thought.Id] = thought;
            }
            // Any id the thought load did not return is tried as a link. Whatever LoadLink yields,
            // possibly null, is stored for that id.
            foreach (var id in ids)
            {
                if (!entities.ContainsKey(id))
                {
                    var link = LoadLink(id, true).Link;
                    entities[id] = link;
                }
            }
            var filtered = new List<_x__x__xx_____xx_xxx____>();
            foreach (var result in results)
            {
                // A hit that already carries an entity keeps it; only empty hits are looked up in
                // the loaded map.
                if (result._x______xxxx_xxxx______x == null)
                {
                    result._x______xxxx_xxxx______x = entities.TryGetValue(result._____x______xxxxxxx__xx_, out var found) ? found : null;
                }
                if (result._x______xxxx_xxxx______x != null)
                {
                    if (result._x______xxxx_xxxx______x is __x___x_x_xxx_x_xx_x thought)
                    {
                        // Forgotten thoughts are dropped unless _x___xxxxxxxxxx_x_xx_xxx is set.
                        if (!_x___xxxxxxxxxx_x_xx_xxx && (thought.ForgottenDateTime.HasValue))
                        {
                            continue;
                        }
                        // While IsSyncing, thoughts whose ACType equals the Thought access-control
                        // value are dropped.
                        if (IsSyncing && (thought.ACType == _xx_xx_x_x_______xx__x_.ToValue(AccessControlType.Thought)))
                        {
                            continue;
                        }
                    }
                    else if (result._x______xxxx_xxxx______x is ILink)
                    {
                        var link = result._x______xxxx_xxxx______x as ILink;
                        // Both endpoints are loaded one call each. A link is dropped if either
                        // endpoint fails the same forgotten or syncing test used for thoughts.
                        var thoughtA = GetThought(link.ThoughtIdA).Thought;
                        var thoughtB = GetThought(link.ThoughtIdB).Thought;
                        if (!_x___xxxxxxxxxx_x_xx_xxx && (thoughtA.ForgottenDateTime.HasValue || thoughtB.ForgottenDateTime.HasValue))
                        {
                            continue;
                        }
                        if (IsSyncing && (thoughtA.ACType == _xx_xx_x_x_______xx__x_.ToValue(AccessControlType.Thought) || thoughtB.ACType == _xx_xx_x_x_______xx__x_.ToValue(AccessControlType.Thought)))
                        {
                            continue;
                        }
                        // An unnamed link gets a display text built from endpoint A's name, a
                        // separator string, and endpoint B's name. A named link shows its own
                        // name.
                        if (string.IsNullOrEmpty(link.___xx_x__xxxxxx_xxxxxxx))
                        {
                            result.____xxxxx____x__x__x_xxx = thoughtA.___xx_x__xxxxxx_xxxxxxx + __xxxx___x_x_x_x_x__x_x_("'05", "±¹(sUgÁ[J¡yñ") + thoughtB.___xx_x__xxxxxx_xxxxxxx;
                        }
                        else
                        {
                            result.____xxxxx____x__x__x_xxx = link.___xx_x__xxxxxx_xxxxxxx;
                        }
                    }
                    filtered.Add(result);
                }
                else if (result.___xxxx_xxx____x__xx__x_ | includeUnresolved)
                {
                    filtered.Add(result);
                }
                else
                {
                    Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__xxxx___x_x_x_x_x__x_x_("ÌÍÄÄË«§·÷\u00AD\u0080\u008D\u0081\u0099j)brmP@G\u001A", ")\u0011¨¼ám\u001Ccõ/") + $"{result._____x______xxxxxxx__xx_}" + __xxxx___x_x_x_x_x__x_x_("", "")));
                }
            }
            return filtered;
        }
        /// <summary>
        /// Returns currentNoteAttachment without a lookup when useCached is true and it is set, and
        /// reports that through fromCache. Otherwise it looks up the home location, which may give
        /// null.
        /// </summary>
        public WelreLio.Core.Model.Attachment ___xxxx__xx_xxx__xxxxx_(bool useCached, out bool fromCache)
        {
            fromCache = false;
            if (useCached && currentNoteAttachment != null)
            {
                fromCache = true;
                return currentNoteAttachment;
            }
            else
            {
                return _xxx_xxxxxxx_x__x_x__xx_(WelreLio.Core.Model.Attachment._x___x__xx__xxx______x);
            }
        }
        public void ___xx_xx_x_xx_xx_x_x_xx()
        {
            _x____x_x_xxxx__x____xx(WelreLio.Core.Model.Attachment._x___x__xx__xxx______x);
        }
        public void __xxx__xx_xx_x_x_x__xxx_(string filePath)
        {
            ___xx_xx_xx_xx____x_x_xx(filePath, WelreLio.Core.Model.Attachment._x___x__xx__xxx______x);
        }
        public void _x__x___xxxxx_x_x___x___(System.Guid id, string value)
        {
            // Only on success is the returned path shown, when non-empty, followed by the call
            // with true. Failure does nothing.
            var result = BrainOperations.WriteAttachment(Brain.Id, id, value);
            if (result.IsSuccess())
            {
                if (!string.IsNullOrEmpty(result.String))
                {
                    View.PageView.ShowFile(result.String);
                }
                _xxx__x__xx_x__xx__xx_(true);
            }
        }
        public void ______x_xxxxxx_x__x_x__()
        {
            _x____x_x_xxxx__x____xx(WelreLio.Core.Model.Attachment._x_xx__x_x____x__x_x__xx);
            // After the help attachment is opened, a CreationResult is published for the brain
            // with the flag false. The import variant below does the same.
            EventHub.Publish(new CreationResult(Brain.AccessContext._x_x__x__x_______x__x__x, BrainId, false));
        }
        public void _xxxx_xx____x_x_x_x__x_x(string filePath)
        {
            ___xx_xx_xx_xx____x_x_xx(filePath, WelreLio.Core.Model.Attachment._x_xx__x_x____x__x_x__xx);
            EventHub.Publish(new CreationResult(Brain.AccessContext._x_x__x__x_______x__x__x, BrainId, false));
        }
        protected WelreLio.Core.Model.Attachment _xxx_xxxxxxx_x__x_x__xx_(string location)
        {
            // Cloud-only brains skip the query and yield null. Otherwise the first attachment
            // whose Location matches exactly is returned.
            if (!Brain.IsCloudOnly)
            {
                var attachments = BrainOperations.GetAttachments(Brain.Id, Brain.Id, WelreLio.Core.Model.Attachment.SourceKind.Brain);
                if (attachments.IsSuccess())
                {
                    return attachments.Data.Attachments.FirstOrDefault(attachment => attachment.Location == location);
                }
            }
            return null;
        }
        public string _xx_xxxxx____x__xxx_xxx()
        {
            return _x_____xx___xxxxxxx__xxx(WelreLio.Core.Model.Attachment._x_xx__x_x____x__x_x__xx);
        }
        /// <summary>
        /// Decides between import and overwrite by whether an existing path is found for the
        /// location.
        /// </summary>
        void ___xx_xx_xx_xx____x_x_xx(string filePath, string location)
        {
            var existingPath = _x_____xx___xxxxxxx__xxx(location);
            if (string.IsNullOrEmpty(existingPath))
            {
                // With no existing path, the file is imported into the brain through a one-file
                // request in Replace mode.
                var request = new ImportRequest(new string[] { filePath }, __xx_x_xx_xxx__x___x_x_(ImportSource.File, new string[] { filePath }), ImportConflictResolution.___xxx_x_x_xx_x_________, _xx__x_x__x____x__xxx___, UserInteraction, () => new ExistingThoughtImportTarget(BrainId, WelreLio.Core.Model.Attachment.SourceKind.Brain), __xx___xx___x____x__xx.CreationMode.Replace, null, false);
                // Single holds because the request was built from exactly one path. Title and
                // RelativeName are set to the location so the later location lookup can find it.
                request.Items.Single().Title = location;
                request.Items.Single().RelativeName = location;
                ___xx______x_x_x_xx__x_x(request);
                return;
            }
            using (var stream = File.OpenRead(filePath))
            {
                // Home content is overwritten through the open stream, and the existing path is
                // then shown and revealed. Help content is overwritten without showing anything.
                if (location == WelreLio.Core.Model.Attachment._x___x__xx__xxx______x)
                {
                    BrainOperations.WriteHomeAttachment(Brain.Id, stream);
                    __x__xx_xx__xx__xx__xx_x(existingPath);
                    return;
                }
                if (location == WelreLio.Core.Model.Attachment._x_xx__x_x____x__x_x__xx)
                {
                    BrainOperations.WriteHelpAttachment(Brain.Id, stream);
                    return;
                }
                // Any location other than home or help throws after the stream is opened; the
                // using block still closes it.
                throw new Exception(__xxxx___x_x_x_x_x__x_x_("", "³RÜ\u0080àw¼wÉ"));
            }
        }
        protected void __x__xx_xx__xx__xx__xx_x(string path)
        {
            // A null path is ignored. Otherwise the file is shown in the page view and then
            // revealed in the file manager shell.
            if (path == null)
            {
                return;
            }
            View.PageView.ShowFile(path);
            Ixlerio._x_x__xxx_x_xx_xx_x_x_x.FileManagerShell.____x___xx_x__xx____xx_.Reveal(path, null);
        }
        protected AttachmentListResult _x________xxxxxxxxx_x__()
        {
            var result = BrainOperations.GetAttachmentList(Brain.Id);
            // A failed list request is replaced by an empty list, so callers always get a usable
            // result.
            if (result.IsSuccess())
            {
                return result;
            }
            else
            {
                return AttachmentListResult.FromItems(new List<_x____xxx___xxx_x_x_x_x>());
            }
        }
        public ClientThoughtResult ReadThought(System.Guid thoughtId, bool includeLinked)
        {
            // The read runs inside the disposable scope from EventProcessor, which is disposed
            // whether the read returns or throws. ReadThoughts uses the same pattern and forwards
            // progress as given.
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                return BrainOperations.ReadThought(Brain.Id, thoughtId, includeLinked);
            }
        }
        public ClientThoughtResult ReadThoughts(List<System.Guid> thoughtIds, bool includeLinked, Action<int> progress)
        {
            using (EventProcessor._xx_x_xx__xx____x___xxx_(null))
            {
                return BrainOperations.ReadThoughts(Brain.Id, thoughtIds, includeLinked, progress);
            }
        }
    }
}
