/*
 * Reads and processes the notes of thoughts and links, rewrites file references in note text,
 * fetches attachments, and looks up thoughts by name through the service object held in
 * _x__xx______x____xx__x__. It also searches the graph between the two currently selected
 * thoughts, working outward from both ends, and then selects every id it collects. Another method
 * intersects the sets reached from each selected id. The selection list in _xx__x__xxxxxxxx___xx
 * is shared state: the search reads and then replaces it, and the intersection reads it. Search
 * results are built by wrapping thoughts as ISearchableEntity values and converting each one in
 * order.
 */
using System.Linq;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using WelreLio._x_xx__xx_____xxx___x__x;
using WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x;

namespace WelreLio.__xxx_x__xxx_x____x_x___ {
    public abstract partial class _xx_x___xx_xx____xx_xxx_ {

        /// <summary>
        /// Loads the notes for a source and, for Text and CommaSeparatedList notes, converts them
        /// to text, optionally runs processing that may rewrite that text, saves it when processing
        /// reports true, and writes the text back into the returned notes object.
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx_x___x___x_x_x__ __xxxxxx_x__x__xx_xx__x(System.Guid sourceId, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x sourceType, bool persist, bool allowUpdate, bool process, string context) {
            // A default Guid stands for the source held in _xxx__x__xxx_xx__xx_____, which is then
            // treated as a Thought; if that field or __xxx_x___x__xx_xxxx_xx is null, a failure
            // response carrying a message is returned and nothing is loaded.
            if (sourceId == default(System.Guid)) {
                if (__xxx_x___x__xx_xxxx_xx == null || _xxx__x__xxx_xx__xx_____ == null) {
                    return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xx_x_xxx__xx_x_xx_xx<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx_x___x___x_x_x__>._x__x______xxxxx_xx__x__(new string[] { __x_x_xxxx__x_xx_xxxx_xx("ªnba|J]\u0010YQ1l!?\0\u000C\u0016", "bæZ[7") });
                }
                sourceId = ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)_xxx__x__xxx_xx__xx_____).Id;
                sourceType = WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought;
            }
            // The loaded response is returned as is when its ___xxx_xxxxx___x_xxx_xxx check is
            // false or its note type is neither Text nor CommaSeparatedList.
            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._xx_x___x___x_x_x__ notes = _x__xx______x____xx__x__._____x_x_x_xx_xx__xx_x_(____x_x___x__x_xx___x_xx.___x__x_xxx__xx_x__xxxx_, sourceId, sourceType);
            if (notes.___xxx_xxxxx___x_xxx_xxx()) {
                if (notes.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.Text || notes.NoteType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.CommaSeparatedList) {
                    string text = __x_xxx_xxxx_xxxx_x_x__._xxxxxx__x_xxxxxxxxxx_(notes.Notes);
                    // Processing runs only when the caller asks for it and the
                    // ____x_x___x__x_xx___x_xx flag is false.
                    if (process && !____x_x___x__x_xx___x_xx._______x_____xxxx_x_xx_) {
                        // Updates stay allowed only when the caller allowed them and the
                        // _xx_x_x_xxxx_x_xx_xx__x_ flag is false; for example allowUpdate true
                        // with the flag true gives false.
                        allowUpdate = !_xx_x_x_xxxx_x_xx_xx__x_._xxx_xxx_x__x__xx_x_ & allowUpdate;
                        // The text is passed by ref, so the processing step can change it, and the
                        // changed text is what gets saved and written back.
                        if (_xx____xxxxxxx___xx(sourceId, sourceType, ref text, persist, allowUpdate, context)) {
                            ___xx_x___x_xx_xxxx_____(sourceId, sourceType, text, persist, notes.NoteType);
                        }
                    }
                    // This runs whether or not processing happened, so the returned notes hold the
                    // converted text even when nothing was saved.
                    notes.__xxx_xxxxxxxx__xx___xx_(text);
                }
            }
            return notes;
        }

        /// <summary>
        /// Returns the note text of a thought, or of a link when no thought has this id, with each
        /// file in the id's directory rewritten as a reference built from two configured values and
        /// the file name.
        /// </summary>
        public string _x__x_xx____xx_xxx_(System.Guid id) {
            string result = "";

            string modifiedBy;
            System.DateTime modified;
            // The thought lookup is tried first, so an id that resolves as both a thought and a
            // link is read as a thought.
            if (__xxx__x____x__xx_xx___x(id).Thought != null) {
                result = _x_xx_x_xxxxx_______x_x(id, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Thought, out modifiedBy, out modified, true);
            } else if (_x_x__xxx____x_x_xxxx_xx(id, true).Link != null) {
                result = _x_xx_x_xxxxx_______x_x(id, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x.Link, out modifiedBy, out modified, true);
            } else {
                // An id that resolves as neither a thought nor a link throws, and the exception
                // message includes the id.
                throw new System.Exception(string.Concat(__x_x_xxxx__x_xx_xxxx_xx("xZZ %5w*\nL\u0015\u0013ïì¯âõËÞÕÑ´ç¡§ü\u008F\u0083\u009F\u0093 pgat\u0003Y^MM%(\u001D?XI", "?:îÄ)bÖ«(JA\u0092"), $"{id}", __x_x_xxxx__x_xx_xxxx_xx("¡", "äûJd¦\u00020")));
            }

            // ToList takes a snapshot of the file listing before any replacement runs.
            foreach (string file in System.IO.Directory.EnumerateFiles(_xx___xx_x__xx___xxxxxx(id)).ToList()) {
                // Each occurrence of a fixed prefix followed by the file name is replaced in full;
                // text that names a file not present in the directory is left unchanged.
                result = result.Replace(__x_x_xxxx__x_xx_xxxx_xx("Ù£ÜöÔÂÝ\u009A", "²ëûé÷oÀ\u000EÙj") + System.IO.Path.GetFileName(file), __x_x_xxxx__x_xx_xxxx_xx("¶Ú", "~x\u0089kD\u008A") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxx__xx_x_x___x__xx + __x_x_xxxx__x_xx_xxxx_xx("T", "Y<²3\u0091Æ") + WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xxxxx_xx_____xx_ + __x_x_xxxx__x_xx_xxxx_xx(".", "ûî\u008C\u0089À") + System.IO.Path.GetFileName(file));
            }

            return result;
        }

        /// <summary>
        /// Requests the attachments of the entity in _xx__x___x__x__xx____x_ at Full detail, with
        /// the filter value built for the Attachment note type.
        /// </summary>
        protected WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>> ____x_xx__xx_x__xx__xx__() {
            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x___x__xx___xx__x_xxxx_ response = _x__xx______x____xx__x__._xxx_________xxx_xxxxxx_(_xx__x___x__x__xx____x_, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.___xx________xx___x_xx_.Full, WelreLio._x_xx__xx_____xxx___x__x.__xxxxxx___________xxx._xx_x_xx____xx_x_x_xx_x_.__xx__x_x__x_x_xx_xxxx(WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_________x__xx__x___.Attachment));
            // When ___x__xx______x_xxx___ is true, the response itself is converted to the
            // list-typed response; otherwise a new response is built from
            // response.Data.Attachments.
            if (response.___x__xx______x_xxx___()) {
                return response._____x___x__x__x_xx__x__<WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>>>();
            }

            return WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx.__x_xxx___x_x_xxxxx__xx<System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_>>._xx____xx__x__xx______x_(response.Data.Attachments);
        }

        /// <summary>
        /// Runs an asynchronous search for the name and blocks on it, then returns the first result
        /// that is a Thought whose compared property equals the name exactly (case-sensitive), or
        /// null if none does.
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x __xxx_x__x_xx_x_x____xx_(string name, int maxResults = 100) {
            System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> results = null;

            // The search is started through Task.Run and waited on with GetAwaiter().GetResult(),
            // which keeps this method synchronous; the search is passed a limit of 100.
            System.Threading.Tasks.Task.Run(async () => {
                WelreLio.____x_xx_xxx_xxxx__xx_._x___x___xxxxx__x_xx__x searchResult = await __x_xxxx__x__x_x_x_x_x_x._xxx_x__x___x_xxxxxxx_x_(__x_xxxx__x__x_x_x_x_x_x.__xxxx__xxx__x_x_x_x(name), 100, this, null, null, WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x_x__x_xxx__x_______x_.Source, null);
                results = searchResult._xxxxx__xxxxx_xx_x___xx;
            }).GetAwaiter().GetResult();

            foreach (WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_ item in results) {
                // The pattern match both checks the result's entity type and casts it, so a result
                // marked Thought with a different runtime type is skipped.
                if (item._x__xx_xx__xx_x__x__xx_x == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.____xxxxxx_____x__xx__x.Thought && item.______xxx___x____xxxxx__ != null && item.______xxx___x____xxxxx__ is WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x thought && thought.__xxxxx_____x_x_x_x__x_ == name) {
                    return thought;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks a thought up by name through the service; null is returned when the response's
        /// ___xxx_xxxxx___x_xxx_xxx check fails.
        /// </summary>
        public WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x _xx_x_x__xxx__xx___xx_xx(string name) {
            WelreLio._x_xx__xx_____xxx___x__x._xxx_x__xxx___x__x_xx._x__x_xx__xx_xx_xxxx_x_ response = _x__xx______x____xx__x__.__x___xxx_____x_xx__x_xx(_xx__x___x__x__xx____x_, name, _x_x___xx__xx_xxx___xxx, _xxxxx__x_____x_);
            if (response.___xxx_xxxxx___x_xxx_xxx()) {
                return response.Thought;
            }

            return null;
        }

        /// <summary>
        /// Searches between the two selected thoughts, reports the outcome as a message, and, when
        /// something is found, replaces the selection with the ids collected by the search.
        /// </summary>
        public void ___x_xx_______x_x__x_() {
            // Any selection count other than two shows a message with code 1208 and stops before
            // any search is made.
            if (_xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.Count != 2) {
                _xxxx___x___x___xx_.__x__xx_xx_xx__x__xxx__(WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    __x_x_xxxx__x_xx_xxxx_xx("R:QI[^\u001D'*<y\u000F\t\u0002\u000C\\áï±ëúÊÈ×Ï§\u00ADðµ»\u0091\u009B\u0096\u009Fl)\"7jMCF])<<", "hi\\äv\u0013½ó\u0018\nÆ\u008D\u001B")
                ), 1208);
                return;
            }

            // The search limit of 8 is also the number shown in the not-found message.
            System.Collections.Generic.List<System.Guid> path = __x_xxx_x_x_xx____xxxxx_(_xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ElementAt(0), _xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_.ElementAt(1), 8, out int distance);

            // An empty list comes back exactly when no meeting point was found, because ids are
            // added only after a meeting.
            if (path.Count == 0) {
                WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x noPathMessage = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.___xxxx_xxxxxx___x_x__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_x_xxxx__x_xx_xxxx_xx("", "AÅì[8\u0095"), new string[] { 8.ToString(__x_x_xxxx__x_xx_xxxx_xx("Ð\u0095", "")) }), _xxxx__xxxx___x_xxx___x_, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Error, WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.None);
                ____xx_x_x____xxx_______._xx_x_x_x_x_xx__xxxxxx_x(noPathMessage);
                return;
            }

            // The message carries the distance from the search, formatted as text.
            WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x message = WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.___xxxx_xxxxxx___x_x__x(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(__x_x_xxxx__x_xx_xxxx_xx("(çåõôêõÍÇÒ\u0083\u00AD»¡¸\u0081\u0085Ü©`|gPrQEVt%4=4;\u0006", ""), new string[] { distance.ToString(__x_x_xxxx__x_xx_xxxx_xx("Á¦", "¹\u008E^è/C\u0096{T~Sú\u0013")) }), _xxxx__xxxx___x_xxx___x_, WelreLio._x_xx__xx_____xxx___x__x._x_xxxxx___xxxx_x__x_x.__x_xxxxx___xxx__x__.Error, WelreLio._x_xx__xx_____xxx___x__x.___x___xx_xx__x____xx_xx.None);
            ____xx_x_x____xxx_______._xx_x_x_x_x_xx__xxxxxx_x(message);
            // The selection becomes every collected id, which can include duplicates and nodes off
            // the shortest route.
            _xx__x__xxxxxxxx___xx.__xxx__x_x_x_x__xxx_xx__(path, true);
        }

        /// <summary>
        /// Expands one frontier from each end in turn, one hop per side for each loop, until an id
        /// reached from both sides exists or the depth passes maxDepth. The result holds the
        /// meeting ids, ids from recursive searches toward each meeting, and both ends; distance is
        /// the hop count, or -1 when nothing meets.
        /// </summary>
        private System.Collections.Generic.List<System.Guid> __x_xxx_x_x_xx____xxxxx_(System.Guid startId, System.Guid endId, int maxDepth, out int distance) {
            System.Collections.Generic.List<System.Guid> result = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> startFrontier = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> endFrontier = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> startVisited = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> endVisited = new System.Collections.Generic.List<System.Guid>();
            System.Collections.Generic.List<System.Guid> meetingPoints = new System.Collections.Generic.List<System.Guid>();

            // Ids of the thoughts in two collections are never added to a frontier, though the
            // start and end themselves are not filtered.
            System.Collections.Generic.HashSet<System.Guid> excluded = new System.Collections.Generic.HashSet<System.Guid>();
            excluded.UnionWith(_____x_x__x___xxx____x__()._x___x____xxxx_x__x_xxx().Select(thought => ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)thought).Id));
            excluded.UnionWith(_x__xx__xxxxx______x__x_()._x___x____xxxx_x__x_xxx().Select(thought => ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.______x__xx_x_x__xxx__x_)thought).Id));

            int depth = 0;
            bool found = false;
            bool oddLength = false;

            startFrontier.Add(startId);
            endFrontier.Add(endId);

            // depth counts hops from both sides together, so it rises by 2 each time both
            // frontiers advance.
            while (true) {
                startVisited.AddRange(startFrontier);
                endVisited.AddRange(endFrontier);

                // Every id reached from both sides becomes a meeting point. For A-C-B the second
                // pass gives startVisited [A, C] and endVisited [B, C], so C is the meeting point.
                foreach (System.Guid id in endVisited) {
                    if (startVisited.Contains(id)) {
                        found = true;
                        meetingPoints.Add(id);
                    }
                }

                // An end-side id that sits in the start frontier but not in the end frontier marks
                // a meeting across one edge. For adjacent A and B, B is in the start frontier
                // only, so distance is 2 - 1 = 1.
                if (found) {
                    foreach (System.Guid id in endVisited) {
                        if (startFrontier.Contains(id) && !endFrontier.Contains(id)) {
                            oddLength = true;
                            break;
                        }
                    }
                }

                // The limit is checked before expanding, so with maxDepth 8 the frontiers still
                // grow at depth 8 and meetings are found up to depth 10.
                if (found || depth > maxDepth) {
                    break;
                }

                // Neighbours already visited on the same side are removed, so each side visits an
                // id at most once.
                depth += 2;
                startFrontier = ___xx_xx_x_____xx_______(startFrontier, true, true, true).ToList();
                startFrontier = startFrontier.Except(startVisited).ToList();
                startFrontier = startFrontier.Except(excluded).ToList();

                endFrontier = ___xx_xx_x_____xx_______(endFrontier, true, true, true).ToList();
                endFrontier = endFrontier.Except(endVisited).ToList();
                endFrontier = endFrontier.Except(excluded).ToList();
            }

            result.AddRange(meetingPoints);

            // Beyond two hops, the route from each end to each meeting point is filled in by a
            // recursive search with a limit two lower, and its ids are appended; the sub-distance
            // is not used.
            if (depth > 2) {
                foreach (System.Guid meetingId in meetingPoints) {
                    result.AddRange(__x_xxx_x_x_xx____xxxxx_(startId, meetingId, maxDepth - 2, out int subDistance));
                    result.AddRange(__x_xxx_x_x_xx____xxxxx_(endId, meetingId, maxDepth - 2, out subDistance));
                }
            }

            if (found) {
                result.Add(startId);
                result.Add(endId);
                // When start and end are the same id, the first pass meets at depth 0 and the
                // distance is 0.
                distance = oddLength ? depth - 1 : depth;
            } else {
                distance = -1;
            }

            return result;
        }

        /// <summary>
        /// Unions the neighbour sets of all given ids, forwarding the three flags to the single-id
        /// overload; an empty input gives an empty set.
        /// </summary>
        private System.Collections.Generic.HashSet<System.Guid> ___xx_xx_x_____xx_______(System.Collections.Generic.IEnumerable<System.Guid> ids, bool includeParents, bool includeChildren, bool includeJumps) {
            System.Collections.Generic.HashSet<System.Guid> neighbours = new System.Collections.Generic.HashSet<System.Guid>();

            foreach (System.Guid id in ids) {
                neighbours.UnionWith(___xx_xx_x_____xx_______(id, includeParents, includeChildren, includeJumps));
            }

            return neighbours;
        }

        /// <summary>
        /// Intersects, across all selected ids, the sets that the depth-limited walk returns. No
        /// selection gives an empty set, and one selected id gives that id's set unchanged.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Guid> _x_xx______x__xxxxxxx(int depth) {
            System.Collections.Generic.IReadOnlyList<System.Guid> selected = _xx__x__xxxxxxxx___xx._x_xx__x_xx_x_x_x_xx_xx_;
            System.Collections.Generic.HashSet<System.Guid> common = new System.Collections.Generic.HashSet<System.Guid>();

            if (selected.Count > 0) {
                int index = 0;

                foreach (System.Guid id in selected) {
                    System.Collections.Generic.HashSet<System.Guid> visited = new System.Collections.Generic.HashSet<System.Guid>();
                    // Each id gets a fresh visited set, so walks from different selected ids do
                    // not hide nodes from each other.
                    System.Collections.Generic.HashSet<System.Guid> ancestors = __xx_xx__xx_xx_xxxxxx__x(id, true, false, false, false, depth, visited);

                    // The first set seeds the intersection; later sets narrow it.
                    if (index == 0) {
                        common.UnionWith(ancestors);
                    } else {
                        System.Collections.Generic.HashSet<System.Guid> intersection = new System.Collections.Generic.HashSet<System.Guid>();
                        intersection.UnionWith(common.Intersect(ancestors));
                        common = intersection;
                    }

                    // Once the intersection is empty, no later set can add to it, so the loop
                    // stops early.
                    if (common.Count == 0) {
                        break;
                    }

                    index++;
                }
            }

            return common;
        }

        /// <summary>
        /// Wraps the thoughts as searchable entities so they go through the same conversion as any
        /// other entity.
        /// </summary>
        public System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> _x_xx_xx__xxx_xxxx_xxxx_(string query, System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xxx_xxx__xxx___xx_x___x> thoughts) {
            System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity> entities = new System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity>();
            entities.AddRange(thoughts);
            return _x_xxxxx__x_______xxx__x(query, entities);
        }

        /// <summary>
        /// Builds one search result per entity, keeping the input order; attachment entities are
        /// first passed to a shared handler.
        /// </summary>
        private System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> _x_xxxxx__x_______xxx__x(string query, System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity> entities) {
            System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_> results = new System.Collections.Generic.List<WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_>();

            for (int i = 0; i < entities.Count; i++) {
                WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.ISearchableEntity entity = entities[i];

                // The entity is cast to the attachment type, which the Attachment type value is
                // taken to guarantee.
                if (entity.SearchableEntityType == WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__xxxxxxxxx_x_x_x_xx__x.Attachment) {
                    ((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._x__x_x____xx____xx_xx_._x_x__x_x_x_x_xxxxxx___<WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx>)__xxx______x_x_x__x_xxx.____xxx_xxxxxxxx__x____x).___xxx_xx_x_x____xx__xx((WelreLio._x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x._xx_xxx_xx_xxxxxxxxxx_xx)entity);
                }

                results.Add(WelreLio._x_xx__xx_____xxx___x__x.___x__x_____xx_xxxx_xxx_._xxxx_x_xxx_x_xxx__x(entity));
            }

            return results;
        }
    }
}
