/*
 * Members of a partial class that load a thought and process its notes, build text for a thought
 * or link id, look up attachments, and search the graph of ids. The path feature takes exactly two
 * selected ids and runs a bidirectional breadth-first search that skips ids from two blocked
 * collections. It reports the hop count and selects every id the search collects. Another member
 * keeps only the ids common to the dependency sets of all selected groups. Most lookups go through
 * a shared field and return a result object with a success check instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;


namespace WelreLio.__xxx_x_xxxx_____x_xxx_
{
    public abstract partial class _x_xx___xxxx__xx__xxxx_
    {
        /// <summary>
        /// Loads a thought by id and type and returns the lookup result. When the note type is Text
        /// or TextWithAttachments, the thought's notes are replaced with a converted copy. An empty
        /// Guid falls back to the Id of a field. If either of two fields is null in that case, a
        /// failure result is returned instead.
        /// </summary>
        public _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._____x____x__xx__xxxxxx_ ____x_xx_xxxxx_x______x_(Guid _xx_xxx_x___x_x_xxx_, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x ___xxx___xx__xxxx___xx_x, bool _xxxxx__xxxxxx____x__x, bool _xx__x_x_x_________x____, bool _x_xx_x_____x____xxx_x_, string _xx_x_xx_xx_xx_xxx_x_xx_)
        {
            if (_xx_xxx_x___x_x_xxx_ == default(Guid))
            {
                if (_xxxx____xx____x_xx__x__ == null || _____xxx__xxx______xx == null)
                {
                    return _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.___xxx_____xxxx___x_x_x<_xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._____x____x__xx__xxxxxx_>.__x_xx__xx_x_xxx__xxxx_x(new string[] { _xxx__xx_x_xxx_xxx__x("]xxkBDG\u001A/';v/\u0001\n\u0016\0", "") });
                }
                // Both the id and the type are overwritten here, so whenever the id is empty the
                // caller's type argument is ignored.
                _xx_xxx_x___x_x_xxx_ = _____xxx__xxx______xx.Id;
                ___xxx___xx__xxxx___xx_x = _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought;
            }
            _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._____x____x__xx__xxxxxx_ thought = _x_xxxxx____x_x_x_xxxx_x._x_x__xxxx__x_x_xx__xxxx(_xx__x_xx______x_x_x_._x_xx_xxx_xx_xxx__xxxxx, _xx_xxx_x___x_x_xxx_, ___xxx___xx__xxxx___xx_x);
            // Only a successful lookup gets its notes processed; a failed result is returned
            // unchanged.
            if (thought._x_x_xxxxx______xxxx____())
            {
                if (thought.NoteType == _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.Text || thought.NoteType == _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.TextWithAttachments)
                {
                    // The notes are converted once, and this text is stored back on the thought at
                    // the end whether or not the inner branch runs.
                    string notes = _xx__xx___xxxx_x___x____._x_xx_x__x_xxx_x__x_xx._x____xx__xx_xxx__x_xx(thought.Notes);
                    // The extra processing runs only when the caller's third flag is set and a
                    // setting flag is off.
                    if (_x_xx_x_____x____xxx_x_ && !_xx__x_xx______x_x_x_._xxx_x_x____xx__xx__x_)
                    {
                        // When this other setting is on, the caller's second flag is forced to
                        // false before being passed on; otherwise it keeps its value.
                        _xx__x_x_x_________x____ = _xxxx_xxxxx__x_x_xxx_._xx_x__xx_x____x_x__xxx_ ? false : _xx__x_x_x_________x____;
                        // The helper may rewrite the notes through the ref parameter. A true
                        // return passes the rewritten text to the next call, together with the id,
                        // type, first flag and note type.
                        if (_x__x__xxxx_x____xx__x_x(_xx_xxx_x___x_x_xxx_, ___xxx___xx__xxxx___xx_x, ref notes, _xxxxx__xxxxxx____x__x, _xx__x_x_x_________x____, _xx_x_xx_xx_xx_xxx_x_xx_))
                        {
                            _xxxxxx__xx_xx_xx____xx_(_xx_xxx_x___x_x_xxx_, ___xxx___xx__xxxx___xx_x, notes, _xxxxx__xxxxxx____x__x, thought.NoteType);
                        }
                    }
                    // Runs after the inner branch, so the thought carries the final text,
                    // including any rewrite made through ref.
                    thought._x__x____x_x__xxxxxxxx_(notes);
                }
            }
            return thought;
        }

        /// <summary>
        /// Builds a text for an id by first treating it as a thought, then as a link, and discards
        /// both out values. An id that is neither raises an exception whose message includes the
        /// id.
        /// </summary>
        public string __xx__xx_xx__x_xxxxxx_x_(Guid ___xx_xx__xx___xxxxx_x)
        {
            string result = "";
            if (_x_x_xxx_xxxx__xxxxxx__(___xx_xx__xx___xxxxx_x).Thought != null)
            {
                result = _x_xxx__x_x_xx____x__xx_(___xx_xx__xx___xxxxx_x, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought, out _, out _, true);
            }
            else if (_xx___x__xxxx____xxxx_(___xx_xx__xx___xxxxx_x, true).Link != null)
            {
                result = _x_xxx__x_x_xx____x__xx_(___xx_xx__xx___xxxxx_x, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Link, out _, out _, true);
            }
            else
            {
                throw new Exception(_xxx__xx_x_xxx_xxx__x("ÄöþÄÁÑ\u009B¶¦ð±·\u008B\u0088Ó\u008EjfepvQ\u000C\\Ha$&86D\u001C\u001B\rè§ýúéÑÉÔñÛüí", "«d7Jc/þ\u0019\u009Dò[Ã§") + ___xx_xx__xx___xxxxx_x + _xxx__xx_x_xxx_xxx__x("d", "@t¸Üý>\u0015\u00ADcL"));
            }
            // Get attachments (if any).
            foreach (string file in System.IO.Directory.EnumerateFiles(__x__x_xxx_xx__xx_xx__(___xx_xx__xx___xxxxx_x)).ToList())
            {
                // For each file in the id's directory, every occurrence of a prefix plus the file
                // name is replaced by a longer form built from two static values and the file
                // name. EnumerateFiles throws if that directory does not exist.
                result = result.Replace(_xxx__xx_x_xxx_xxx__x("·Ù¶oskf3", "}hR²í\u0097") + System.IO.Path.GetFileName(file), _xxx__xx_x_xxx_xxx__x("\u001Fa", "ÝÃÅÚ\u0002ñHó\u009FúU^") + _xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.___xxx_x__x_x_xxx_x__ + _xxx__xx_x_xxx_xxx__x("\u008E", "") + _xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__._xx_xx_x____xx_xx + _xxx__xx_x_xxx_xxx__x("ô", "2¾k\u007F±7\u008A¨ðf±ÃºÄ") + System.IO.Path.GetFileName(file));
            }
            return result;
        }

        /// <summary>
        /// Queries attachments filtered by thought id, using a value computed from the Thought note
        /// type as the filter argument. When the result's check is true, that result is converted
        /// to the returned type. Otherwise the returned result is built from its Data.Attachments.
        /// </summary>
        protected _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x>> ___xx_x_x______x__x___xx()
        {
            _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x_xxx_xx__x_xxx___x getCaptureTGResults = _x_xxxxx____x_x_x_xxxx_x._xx_xxx_x__xx___xxxx__(__x_xx__x_x_xxxxxxx_xxx_, _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.ThoughtId_is, _xx__xx___xxxx_x___x____._____xxx___x_x_x_x_x_._x___xx_xxxx__x____xxx__.__xx_xxx___x_xxxx___x__(_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xx___xxxx__xx_x___xx__.Thought));
            if (getCaptureTGResults.__x_xxx_xx_xxx__xxxx__x_())
            {
                return getCaptureTGResults.__x_xxx____xx___x___x_xx<_xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x>>>();
            }
            return _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_._x_x_x_xx_xx_x_x_x___x<List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____xx_xx_xxx___xx_x>>._x_xxxxx__x_____x_xx_xx(getCaptureTGResults.Data.Attachments);
        }

        /// <summary>
        /// Returns the first attachment of type Url whose wrapped entity has the expected type and
        /// a property equal to the given string. At most the given number of candidates is
        /// searched, 100 by default, and null is returned when none matches.
        /// </summary>
        public _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ __xxxxx_xxxx_x__xxxxx_x_(string _xx_x__xxxx_xx__xxxxx_, int _xxxxxx___x_xxxxx_ = 100)
        {
            List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> attachments = null;

            // Running the await inside Task.Run keeps it off the caller's synchronization context
            // before GetResult blocks. This avoids a deadlock on a context the awaited code would
            // need in order to resume.
            Task.Run(async () =>
            {
                var matchingAttachmentsResult = await _xx_x__x_xx_x___xx_x___x._xxxxx___xxx_x__xxx_x_(_xx_x__x_xx_x___xx_x___x.___xxxxx___x__xxx_xxx___(_xx_x__xxxx_xx__xxxxx_), _xxxxxx___x_xxxxx_, this);
                attachments = matchingAttachmentsResult._x__xxxxx_x__x_xx_______;
            }).GetAwaiter().GetResult();

            foreach (_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x attachment in attachments)
            {
                // Entries of another type, with a null entity, or with an entity of a different
                // class are skipped; the is check guarantees the as cast below is non-null.
                if (attachment.___xx_xxxxxx_xxxxxx_xx_x == _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____x_xx__x__xxxxxx___x.Url && attachment.__x___xxx__xx____x_x__x != null && attachment.__x___xxx__xx____x_x__x is _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__)
                {
                    _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ urlAttachment = attachment.__x___xxx__xx____x_x__x as _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__;

                    // String == compares ordinally and is case-sensitive, so only an exact match
                    // is returned.
                    if (urlAttachment.__xxx_xxxx_x_xxx___x__x_ == _xx_x__xxxx_xx__xxxxx_)
                        return urlAttachment;
                }
            }

            return null;
        }

        /// <summary>
        /// Looks up a thought by string key, passing two further fields. It returns the thought on
        /// success and null otherwise, so callers need only a null check.
        /// </summary>
        public _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__ _x___x___xxxx__xxx___xx_(string __xxxx_x__xx__x_xx_xx___)
        {
            _xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x_xx_xxxxx__xxx_____ getCaptureTGResults = _x_xxxxx____x_x_x_xxxx_x._x_xxxx______x_xxx_xxx_(__x_xx__x_x_xxxxxxx_xxx_, __xxxx_x__xx__x_xx_xx___, __xxx_x__x_xx_x__x_____x, _xxxx_xx____x_xxxxx__x_);
            if (getCaptureTGResults._x_x_xxxxx______xxxx____())
            {
                return getCaptureTGResults.Thought;
            }
            return null;
        }

        /// <summary>
        /// Proceeds only when exactly two ids are selected; otherwise it shows a message and stops.
        /// </summary>
        public void __x_x__x_xxx_xx___x_x_()
        {
            if (_xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__.Count != 2)
            {
                _xx____x_x_xx___x___x__.__xx_xxx_x_xxxxx__xxxx(_x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(_xxx__xx_x_xxx_xxx__x("Ñ·îÄØÛ\u009A¢©¡ö²\u008A\u0087\u008BÙcm/exHNQM%#n79\u0017\u001D\u0014\u001D\u0011¦¿´ïÊÆÅÐÖ±¿", "\u009E\u009Cmç=ä\u0087_Ýìð°©í)\\")), 1217);
                return;
            }

            // The budget of 8 is compared against a counter that grows by 2 per round, so the
            // search gives up after the check at counter 10.
            List<Guid> captureThoughtGroupIds = __x_xx_x_xxxxx_xx__x__x_(_xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__.ElementAt(0), _xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__.ElementAt(1), 8, out int shortestPathCount);
            // An empty list means no path was found within the budget, because a found path always
            // adds both endpoints.
            if (captureThoughtGroupIds.Count == 0)
            {
                _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx noPathFoundResult = _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__x_xxx_x_x_x_x__xxx_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("", ""), new string[] { 8.ToString(_xxx__xx_x_xxx_xxx__x("ú\u008B", "*\u008C$Ù+!s'\u0088")) }), __x__xx_xx_x__xx_x_x__xx, _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.TopLeftCorner, default(_xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x));
                ____x____x__x_x_x_x_x.____xxx__x_x____x_x_xxxx(noPathFoundResult);
                return;
            }

            _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx shortestFoundResult = _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._x__x_xxx_x_x_x_x__xxx_(_xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_xxx__xx_x_xxx_xxx__x("ÐïýýüÒýÕÏª\u008Bµ£©\u0080\u0089\u009DÔRhd\u007FXJY]^\u000C-<%<\u0003\u000E", "÷ØÏâ¬ò"), new string[] { shortestPathCount.ToString(_xxx__xx_x_xxx_xxx__x("ü\u0089", ",¶Xw8èJ\u009CA")) }), __x__xx_xx_x__xx_x_x__xx, _xx__xx___xxxx_x___x____._x_xx__xxxx_xx_x___x__xx._xxx_xx__xx_xxx_x_xxx_.TopLeftCorner, default(_xx__xx___xxxx_x___x____.___x__xxx__xx___x_x_x));
            ____x____x__x_x_x_x_x.____xxx__x_x____x_x_xxxx(shortestFoundResult);
            // Selects every id the search collected, both endpoints included, with the second
            // argument set to true.
            _xxxxxx_x__x_x__xxxxx___.___xx_xxxx_x__x_xxxxx_xx(captureThoughtGroupIds, true);
        }

        /// <summary>
        /// Bidirectional breadth-first search between two ids. Each round records both frontiers as
        /// visited and collects the ids reached from both sides as meeting points. It then expands
        /// each frontier by one hop. The out value is the hop count, or -1 when nothing is found
        /// within the budget.
        /// </summary>
        private List<Guid> __x_xx_x_xxxxx_xx__x__x_(Guid _x__x_xx___x_x__xx_x___x, Guid _x__x_xx__xx_x_____xxxxx, int _xxx____xxx____x_xx__x, out int ____x__x__xxx_xxx_x__x)
        {
            List<Guid> final_capture_thought_ids = new List<Guid>();

            List<Guid> start_ids = new List<Guid>();
            List<Guid> end_ids = new List<Guid>();

            List<Guid> next_start_ids = new List<Guid>();
            List<Guid> next_end_ids = new List<Guid>();

            List<Guid> final_final_capture_thought_ids = new List<Guid>();

            // Ids from two collections are never entered into a frontier. The endpoints are added
            // before any filtering, so a blocked endpoint still starts a search.
            HashSet<Guid> blocked_nodes = new HashSet<Guid>();
            blocked_nodes.UnionWith(((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxxxxxxx_x_x_xx_x_xx<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__>)____x__x_xx_xxx__x()).__x_xx___x_xxxxxxxxx().Select(blockedThought => blockedThought.Id));
            blocked_nodes.UnionWith(((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxxxxxxx_x_x_xx_x_xx<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__>)__x_x_xx__x__x___x___xx()).__x_xx___x_xxxxxxxxx().Select(blockedThought => blockedThought.Id));

            int stepCount = 0;

            bool isPathFound = false;
            bool isBlockageFound = false;
            start_ids.Add(_x__x_xx___x_x__xx_x___x);

            end_ids.Add(_x__x_xx__xx_x_____xxxxx);

            while (true)
            {
                // The next_ lists are never cleared, so they accumulate every id reached so far
                // from each side and serve as visited sets.
                next_start_ids.AddRange(start_ids);

                next_end_ids.AddRange(end_ids);

                // Meeting points are all ids reached from both sides, not only those in the
                // current frontiers. Example: for adjacent endpoints, after one expansion both
                // endpoints are reached from both sides, so both become meeting points.
                foreach (Guid nodeCandidate in next_end_ids)
                {
                    if (next_start_ids.Contains(nodeCandidate))
                    {
                        isPathFound = true;
                        final_final_capture_thought_ids.Add(nodeCandidate);
                    }
                }

                // An odd-length path shows up as an id reached from the end side that lies in the
                // start frontier but not the end frontier. In the adjacent example, end is in the
                // start frontier only, so the flag is set and one hop is subtracted later.
                if (isPathFound)
                {
                    foreach (Guid nodeCandidate in next_end_ids)
                    {
                        if (start_ids.Contains(nodeCandidate) == true && end_ids.Contains(nodeCandidate) == false)
                        {
                            isBlockageFound = true;
                            break;
                        }
                    }
                }

                // With budget 8 the loop checks at counters 0, 2, 4, 6, 8 and 10, so each side
                // expands at most five times.
                if (isPathFound == true || stepCount > _xxx____xxx____x_xx__x)
                {
                    break;
                }

                // Each round advances both sides by one hop, so the counter counts hops of the
                // combined path.
                stepCount += 2;

                // Neighbours of the whole frontier are taken with all three flags on, then visited
                // and blocked ids are removed. An empty frontier stays empty, and the loop runs on
                // until the budget is exceeded.
                start_ids = _x___xx_xx_xxx_xxx__xxx_(start_ids, true, true, true).ToList();
                start_ids = start_ids.Except(next_start_ids).ToList();
                start_ids = start_ids.Except(blocked_nodes).ToList();

                end_ids = _x___xx_xx_xxx_xxx__xxx_(end_ids, true, true, true).ToList();
                end_ids = end_ids.Except(next_end_ids).ToList();
                end_ids = end_ids.Except(blocked_nodes).ToList();
            }

            final_capture_thought_ids.AddRange(final_final_capture_thought_ids);

            // Beyond two hops the meeting points are not adjacent to the endpoints. Each meeting
            // point is therefore linked back to both endpoints by recursive searches with the
            // budget reduced by 2, and their counts are ignored.
            if (stepCount > 2)
            {
                foreach (Guid finalNode in final_final_capture_thought_ids)
                {
                    int _;

                    final_capture_thought_ids.AddRange(__x_xx_x_xxxxx_xx__x__x_(_x__x_xx___x_x__xx_x___x, finalNode, _xxx____xxx____x_xx__x - 2, out _));

                    final_capture_thought_ids.AddRange(__x_xx_x_xxxxx_xx__x__x_(_x__x_xx__xx_x_____xxxxx, finalNode, _xxx____xxx____x_xx__x - 2, out _));
                }
            }

            if (isPathFound == true)
            {
                final_capture_thought_ids.Add(_x__x_xx___x_x__xx_x___x);

                final_capture_thought_ids.Add(_x__x_xx__xx_x_____xxxxx);

                // Example: endpoints two hops apart through one middle id meet at counter 2 with
                // no flag, giving 2. Adjacent endpoints give 2 - 1 = 1, and identical endpoints
                // meet at counter 0.
                ____x__x__xxx_xxx_x__x = isBlockageFound ? stepCount - 1 : stepCount;
            }
            else
            {
                ____x__x__xxx_xxx_x__x = -1;
            }

            return final_capture_thought_ids;
        }

        /// <summary>
        /// This function returns the ids of children and/or parents
        /// of the ids passed
        /// </summary>
        private HashSet<Guid> _x___xx_xx_xxx_xxx__xxx_(IEnumerable<Guid> ____xxxxxxxx_xxx__x__xxx, bool _xx___x_xxxx_x_xxx_xx_, bool __xx_x____xxx_____xx, bool _x_xx_x_x_xx_xx__xxxxx__)
        {
            // The single-id results are unioned, so an id reached from several inputs appears
            // once, and an empty input gives an empty set.
            HashSet<Guid> resultList = new HashSet<Guid>();

            foreach (Guid id in ____xxxxxxxx_xxx__x__xxx)
            {
                resultList.UnionWith(_x___xx_xx_xxx_xxx__xxx_(id, _xx___x_xxxx_x_xxx_xx_, __xx_x____xxx_____xx, _x_xx_x_x_xx_xx__xxxxx__));
            }
            return resultList;
        }

        #region Formatting TG Results
        /// <summary>
        /// For each selected group id, computes a dependency set with the given depth and keeps
        /// only the ids present in every set; with no selection the result is empty. Example: sets
        /// {a,b,c}, {b,c} and {c,d} give {c}.
        /// </summary>
        public HashSet<Guid> __x_xxx_____x__x____x__(int __x____xxxxxxxx__xxxx__)
        {
            IReadOnlyList<Guid> group_ids = _xxxxxx_x__x_x__xxxxx___.____x__x___xx__xxxx_xx__;
            HashSet<Guid> grandIntersection = new HashSet<Guid>();

            if (group_ids.Count > 0)
            {
                int iterationNoCounter = 0;

                foreach (Guid groupId in group_ids)
                {
                    // A fresh set per id means no blocked ids carry over from one group's
                    // traversal to the next.
                    HashSet<Guid> tempBlockedNodes = new HashSet<Guid>();

                    HashSet<Guid> contextualDeps = _xx__xxx_x__xx_xx______x(groupId, true, false, false, false, __x____xxxxxxxx__xxxx__, tempBlockedNodes);

                    // The first set seeds the running result, since intersecting with the
                    // initially empty set would always give empty.
                    if (iterationNoCounter == 0)
                    {
                        grandIntersection.UnionWith(contextualDeps);
                    }
                    else
                    {
                        HashSet<Guid> intersection = new HashSet<Guid>();

                        // The intersection is built into a new set, which then replaces the
                        // running result.
                        intersection.UnionWith(grandIntersection.Intersect(contextualDeps));

                        grandIntersection = intersection;
                    }

                    // Return empty result if one of the results is completely isolated from the rest
                    if (grandIntersection.Count == 0) break;

                    iterationNoCounter++;
                }
            }

            return grandIntersection;
        }

        /// <summary>
        /// Widens the list to the searchable-entity interface and passes it on with the string. The
        /// result has one entry per input, in input order.
        /// </summary>
        public List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> _x___x_x_xx___xxxx_xxxxx(string ___x____x_xxx__xxxx_xx__, List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx__x_x_x_x___xx__> ____xxxxx_____x_xx___)
        {
            List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.ISearchableEntity> searchableEntities = new List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.ISearchableEntity>();

            searchableEntities.AddRange(____xxxxx_____x_xx___);

            return _x_x__x_x_x______xx___x_(___x____x_xxx__xxxx_xx__, searchableEntities);
        }

        private List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> _x_x__x_x_x______xx___x_(string __xx___xx_xx__x_xx_xx__, List<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.ISearchableEntity> __xxx__xx__xxx____xx____)
        {
            List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x> completeMatch = new List<_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x>();

            for (int i = 0; i < __xxx__xx__xxx____xx____.Count; i++)
            {
                _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.ISearchableEntity matchContent = __xxx__xx__xxx____xx____[i];

                // Attachment-type entities are cast and passed to a method on a shared collection
                // field before being wrapped; other types are wrapped directly.
                if (matchContent.SearchableEntityType == _xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.__xxx_x___xx__xx_xxx_x__.Attachment)
                {
                    ((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.__xxxxxxxx_x_x_xx_x_xx<_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_x_x__xxxx_x_x___x__x>)_x__x_x__xx_____xxx_x._xx__xx___x___x___xx_xx).__xx_xx_____xxx_xx_xxxx_((_xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx_x_x__xxxx_x_x___x__x)matchContent);
                }

                // Every entity is wrapped, so the output keeps the input's count and order.
                completeMatch.Add(_xx__xx___xxxx_x___x____._xx__xxx___x_xxxxx_____x._xx_xx_x___xx_xx__x_xx_x(matchContent));
            }

            return completeMatch;
        }
        #endregion
    }
}
