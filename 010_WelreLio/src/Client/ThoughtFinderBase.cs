/*
 * Looks up and post-processes notes, finds thoughts by name or search, and walks the thought graph
 * to find connecting paths and shared neighbors. GetNotes and GetNotesForExport read notes through
 * the note store and rewrite them, the first by running ProcessNotes and saving changes back, the
 * second by pointing attachment file names at the attachment host. FindPathBetweenSelectedThoughts
 * drives a bidirectional breadth-first search in FindConnectingPath, which grows frontiers through
 * GetNeighbors while skipping type and tag thoughts. GetCommonNeighbors intersects per-selection
 * neighborhoods, and CreateSearchResults wraps thoughts as search results while adding them to
 * SearchIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Core;
using WelreLio.Core.Files;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Diagnostics.Logging;

namespace WelreLio.Client
{
    public abstract partial class ThoughtFinderBase
    {
        private static string DecodeText(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);

        public NoteResult GetNotes(
            Guid id,
            Attachment.EntityKind kind, 
            bool silent,
            bool downloadImages,
            bool processNotes,
            string context)
        {
            // An empty id falls back to the current view's entity, which must exist, and always
            // treats it as a thought whatever kind was passed.
            if (id == Guid.Empty)
            {
                if (CurrentBrainView == null || _____x_xx_xxxxx__xx___x_ == null)
                    return Result<NoteResult>.Failure(new[] { "Either moveTo or what needs to be set" });

                id = _____x_xx_xxxxx__xx___x_.Id;
                kind = Attachment.EntityKind.Thought;
            }

            NoteResult result = _xxx_xx_x_____x_xx____.GetNotes(_x__x_x__x___x_______x_x.Folder, id, kind);

            if (result.IsSuccess())
            {
                // Only HTML and Markdown notes are prepared and processed; other note types return
                // exactly as the store gave them.
                if (result.NoteType == NoteType.Html || result.NoteType == NoteType.Markdown)
                {
                    string notes = NoteText.Prepare(result.Notes);
                    if (processNotes && !_x__x_x__x___x_______x_x.IsReadOnly)
                    {
                        // Image download is forced off while offline; the non-short-circuit &
                        // still evaluates both operands, which gives the same result here.
                        downloadImages = !__xxx_xx_______xx_x_x_xx.IsOffline & downloadImages;
                        // ProcessNotes may rewrite notes through the ref argument; only when it
                        // returns true is the new text persisted, so unchanged notes are not saved
                        // again.
                        if (ProcessNotes(id, kind, ref notes, silent, downloadImages, context))
                        {
                            _xx_xx_xx__x___xxxxxx_x(id, kind, notes, silent, result.NoteType);
                        }
                    }

                    // The prepared text replaces the result's notes even when no processing ran.
                    result.SetNotes(notes);
                }
            }

            return result;
        }

        public string GetNotesForExport(Guid id)
        {
            string notes = "";
            string author;
            DateTime modified;
            // The entity kind is unknown up front, so a thought lookup is tried first, then a
            // link; an id matching neither throws.
            if (GetThought(id).Thought != null)
            {
                notes = ReadNotes(id, Attachment.EntityKind.Thought, out author, out modified, true);
            }
            else if (GetLink(id, true).Link != null)
            {
                notes = ReadNotes(id, Attachment.EntityKind.Link, out author, out modified, true);
            }
            else
            {
                throw new Exception(DecodeText("", "2û\\æÜÃ") + $"{id}" + DecodeText("\u001F", "(\u008F3FHÊ\u009Aú½N¦"));
            }

            // ToList takes a snapshot of the attachment folder's file list before any replacement,
            // and each file name found in the notes is rewritten to a reference built from
            // NotePaths.Host and NotePaths.AttachmentFolder.
            foreach (string file in Directory.EnumerateFiles(_xx______x_x____x__x_xxx(id)).ToList())
            {
                notes = notes.Replace(DecodeText("×¹ÖðÒÈÇ\u0094", "") + Path.GetFileName(file), DecodeText("ÿ\u0081", "") + NotePaths.Host + DecodeText("Ì", "ú»ò: ¾Ñ\u0087") + NotePaths.AttachmentFolder + DecodeText("m", "wm9$éL") + Path.GetFileName(file));
            }

            return notes;
        }

        protected DataResult<List<Attachment>> GetAttachments()
        {
            // Attachments are read from the folder that NotePaths gives for attachment notes,
            // limited to file attachments; a failure is passed on as the same error in the list
            // result type.
            AttachmentsResult result = _xxx_xx_x_____x_xx____.GetAttachments(__x__xxx__xx_x_xx____, AttachmentType.File, NotePaths.GetFolderName(NoteType.Attachment));
            if (result.IsFailure())
            {
                return result.ConvertError<DataResult<List<Attachment>>>();
            }

            return DataResult<List<Attachment>>.Success(result.Data.Attachments);
        }

        public Thought FindThoughtBySearch(string name, int maxResults = 100)
        {
            List<SearchResult> results = null;

            // Oops! This code is not async
            Task.Run(async () =>
            {
                // The search runs on the thread pool and the caller blocks on GetResult until
                // results are assigned, so this method returns synchronously.
                var response = await ____xxx__x_x__xx___xx__x.SearchAsync(____xxx__x_x__xx___xx__x.PrepareQuery(name), maxResults, this, null, null, SearchMode.Thoughts, null);
                results = response.Results;
            }).GetAwaiter().GetResult();

            foreach (SearchResult result in results)
            {
                if (result.ResultType == SearchResultType.Thought && result.Entity != null && result.Entity is Thought)
                {
                    Thought thought = result.Entity as Thought;
                    // Only an exact, case-sensitive name match counts; the first match in result
                    // order wins and null means none.
                    if (thought.Name == name)
                    {
                        return thought;
                    }
                }
            }
            return null;
        }

        public Thought FindThoughtByName(string name)
        {
            // Case sensitivity and whether forgotten thoughts are included come from
            // SearchIgnoresCase and SearchIncludesForgotten; any failure yields null.
            ThoughtResult result = _xxx_xx_x_____x_xx____.FindThought(__x__xxx__xx_x_xx____, name, SearchIgnoresCase, SearchIncludesForgotten);
            if (result.IsSuccess())
            {
                return result.Thought;
            }
            return null;
        }

        public void FindPathBetweenSelectedThoughts()
        {
            // A path needs exactly two endpoints, so any other selection size only logs a warning.
            if (Selection.SelectedIds.Count != 2)
            {
                __xxxxx_xx_xx_xx__x_xxxx.Warning(LogFormatter.Format(DecodeText("Ü\u0084ÛÓÍ¨ç\u00AD´²Ã\u0085\u009F\u0094y'lp<PO]]\\2(0{\0\u000C\u0004\0\u001Bàâ³¨\u0081ÜÇÙÈ££¦ª", "Ç\u001BqIïE")), 1217);
                return;
            }

            // A maximum depth of 8 is passed here and is also the number shown in the not-found
            // message.
            List<Guid> path = FindConnectingPath(Selection.SelectedIds.ElementAt(0), Selection.SelectedIds.ElementAt(1), 8, out int distance);
            // FindConnectingPath returns an empty list only when no meeting point was reached.
            if (path.Count == 0)
            {
                _____x__xxx_xx_______.ShowNotification(Notification.Create(LocalizedText.Format(DecodeText("\u001F66\u0004\u000B\u001B&\u001CðãÐüÔÐËÐÒí\u0084¾\u0088¾\u0092\u0085²\u0094vduOvRE]U\u0001%945\u0016", ""), new[] { 8.ToString(DecodeText("§À", "")) }), NotificationContext, Notification.DisplayMode.Dialog, NotificationLevel.Information));
            }
            else
            {
                _____x__xxx_xx_______.ShowNotification(Notification.Create(LocalizedText.Format(DecodeText("\u008C\u0083\u0081\u0091\u0098wZplwdH@L',>y\u000E\u0004\u0018\u001B<îýáòÐÁØÁØ§¢", ""), new[] { distance.ToString(DecodeText("D!", "")) }), NotificationContext, Notification.DisplayMode.Dialog, NotificationLevel.Information));
                Selection.SelectThoughts(path, true);
            }
        }

        /// <summary>
        /// Bidirectional breadth-first search: each pass extends both frontiers by one hop, so
        /// depth grows by 2 per pass. Stopping is checked before expanding, so with maxDepth 8 the
        /// last expansion happens at depth 8 and the loop ends at depth 10. Type and tag thoughts
        /// are excluded so paths do not run through them.
        /// </summary>
        private List<Guid> FindConnectingPath(Guid fromId, Guid toId, int maxDepth, out int distance)
        {
            List<Guid> path = new List<Guid>();
            List<Guid> frontierFrom = new List<Guid>();
            List<Guid> frontierTo = new List<Guid>();
            List<Guid> visitedFrom = new List<Guid>();
            List<Guid> visitedTo = new List<Guid>();
            List<Guid> meetingPoints = new List<Guid>();
            HashSet<Guid> excluded = new HashSet<Guid>();
            excluded.UnionWith(GetTypeThoughts().GetAll().Select(thought => thought.Id));
            excluded.UnionWith(GetTagThoughts().GetAll().Select(thought => thought.Id));
            int depth = 0;
            bool found = false;
            bool sharedStep = false;
            frontierFrom.Add(fromId);
            frontierTo.Add(toId);
            while (true)
            {
                visitedFrom.AddRange(frontierFrom);
                visitedTo.AddRange(frontierTo);
                // A meeting point is any node reached from both ends; every such node found in the
                // same pass is collected.
                foreach (Guid candidate in visitedTo)
                {
                    if (visitedFrom.Contains(candidate))
                    {
                        found = true;
                        meetingPoints.Add(candidate);
                    }
                }

                if (found)
                {
                    // A node that the from-side just reached but the to-side did not means the two
                    // searches overlapped by one hop, so the path is odd length. For directly
                    // linked A and B, the pass at depth 2 has B in the from-frontier only, which
                    // gives distance 1.
                    foreach (Guid node in visitedTo)
                    {
                        if (frontierFrom.Contains(node) && !frontierTo.Contains(node))
                        {
                            sharedStep = true;
                            break;
                        }
                    }
                }

                if (found || depth > maxDepth)
                {
                    break;
                }

                depth += 2;
                frontierFrom = GetNeighbors(frontierFrom, true, true, true).ToList();
                // Removing visited and excluded nodes keeps each frontier new. Except also drops
                // duplicates.
                frontierFrom = frontierFrom.Except(visitedFrom).ToList();
                frontierFrom = frontierFrom.Except(excluded).ToList();
                frontierTo = GetNeighbors(frontierTo, true, true, true).ToList();
                frontierTo = frontierTo.Except(visitedTo).ToList();
                frontierTo = frontierTo.Except(excluded).ToList();
            }

            path.AddRange(meetingPoints);
            // Beyond depth 2 the meeting points are not adjacent to the endpoints, so the nodes
            // between them are filled in recursively with 2 less depth. Those calls can add the
            // same ids more than once to the list.
            if (depth > 2)
            {
                foreach (Guid meetingPoint in meetingPoints)
                {
                    int partDistance;
                    path.AddRange(FindConnectingPath(fromId, meetingPoint, maxDepth - 2, out partDistance));
                    path.AddRange(FindConnectingPath(toId, meetingPoint, maxDepth - 2, out partDistance));
                }
            }

            if (found)
            {
                path.Add(fromId);
                path.Add(toId);
                // Worked cases: the same id meets at depth 0 for distance 0; A-C-B meets at C at
                // depth 2 with C in both frontiers, so distance 2.
                distance = sharedStep ? depth - 1 : depth;
            }
            else
            {
                // When no path is found, the path stays empty because no meeting points were
                // added.
                distance = -1;
            }

            return path;
        }

        private HashSet<Guid> GetNeighbors(IEnumerable<Guid> ids, bool includeParents, bool includeChildren, bool includeJumps)
        {
            // A set merges neighbors that several ids share, so each appears once.
            var neighbors = new HashSet<Guid>();
            foreach (Guid id in ids)
            {
                neighbors.UnionWith(GetNeighbors(id, includeParents, includeChildren, includeJumps));
            }

            return neighbors;
        }

        public HashSet<Guid> GetCommonNeighbors(int depth)
        {
            IReadOnlyList<Guid> selectedIds = Selection.SelectedIds;
            HashSet<Guid> common = new HashSet<Guid>();
            // With no selection the result is empty rather than every node.
            if (selectedIds.Count > 0)
            {
                int index = 0;
                foreach (Guid id in selectedIds)
                {
                    HashSet<Guid> visited = new HashSet<Guid>();
                    // Each selected thought gets a fresh visited set so that one traversal does
                    // not limit the next.
                    HashSet<Guid> related = CollectConnected(id, true, false, false, false, depth, visited);
                    if (index == 0)
                    {
                        // The first neighborhood seeds the set; each later one narrows it by
                        // intersection.
                        common.UnionWith(related);
                    }
                    else
                    {
                        HashSet<Guid> intersection = new HashSet<Guid>();
                        intersection.UnionWith(common.Intersect(related));
                        common = intersection;
                    }

                    // Once the intersection is empty no later selection can add to it, so the loop
                    // stops early.
                    if (common.Count == 0)
                    {
                        break;
                    }

                    index++;
                }
            }

            return common;
        }

        public List<SearchResult> CreateSearchResults(string query, List<Thought> thoughts)
        {
            List<ISearchableEntity> entities = new List<ISearchableEntity>();
            entities.AddRange(thoughts);
            return ToSearchResults(query, entities);
        }

        private List<SearchResult> ToSearchResults(string query, List<ISearchableEntity> entities)
        {
            List<SearchResult> results = new List<SearchResult>();
            for (int i = 0; i < entities.Count; i++)
            {
                ISearchableEntity entity = entities[i];
                if (entity.SearchableEntityType == SearchableEntityKind.Thought)
                {
                    // Building results also registers each thought in SearchIndex.Thoughts, so
                    // calling this has an indexing side effect besides returning results.
                    SearchIndex.Thoughts.Add((SearchableThought)entity);
                }

                results.Add(SearchResult.FromEntity(entity));
            }

            return results;
        }
    }
}
