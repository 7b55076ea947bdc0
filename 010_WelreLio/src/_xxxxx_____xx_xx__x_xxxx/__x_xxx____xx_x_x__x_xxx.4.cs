/*
 * Reads and renders the notes attached to thoughts and links, searches thoughts by text, and finds
 * how two selected items connect. Note loading feeds the rendering method, which turns Markdown or
 * HTML notes into markup and reports the entry's location and file time. A further method picks
 * the content kind for an id and rewrites file references in that markup. The text searches share
 * one dispatcher that either filters two in-memory thought collections or calls a store search,
 * and the exact-match and count methods read its results. The connection finder runs a two-sided
 * breadth-first search over parents, children and jumps, then recurses through the meeting points
 * to gather the ids along the path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;

namespace WelreLio._xxxxx_____xx_xx__x_xxxx
{
    public partial class __x_xxx____xx_x_x__x_xxx
    {
        /// <summary>
        /// Loads the notes for an item. For Markdown notes it runs the text through a transform and
        /// a conditional step that may rewrite and store it, then writes the final text back into
        /// the result. The returned object is the store's own result, so a lookup that fails its
        /// check is returned without its notes being touched.
        /// </summary>
        public _x____x_xxx_xxx_x__xx __xxxxxx_____x_x__x_x_(Guid thoughtId, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ contentKind, bool isDone, bool isDuplicate, bool isQuestion, string context
        )
        {
            // An empty id means the id held in a field of this class is used instead. Both fields
            // must be set for that; otherwise a failure result carrying an error text is returned
            // and no lookup happens.
            if (thoughtId == Guid.Empty)
            {
                if (_xxx__xx__x___xx______x_ == null || _xxx_____xx___x_xxx_xx__ == null)
                {
                    return _____xx_xxxxxxx__x__xx<_x____x_xxx_xxx_x__xx>.__xx_xx_xx___x_x_xx_x_(new[] { ___xx_xx_xx__xx_xxxxx_("=\u0018\u0018\u000BâäçºÏÇÛ\u0096Ï¡ª¶\u00A0", "") });
                }

                // The kind is forced to Thought, so the id taken from the field and the kind
                // passed to the lookup stay consistent whatever kind the caller gave.
                thoughtId = ((_x_x__xx_x_x__xx_x_x_)_xxx_____xx___x_xxx_xx__).Id;
                contentKind = _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Thought;
            }

            _x____x_xxx_xxx_x__xx thoughtNotes = ____xx_xxxx_x_x_x_____xx._x______x_xx__x____x(_xxx_x_____xxxx_x__xx_xx._x_x__x____xx_xx__xx_xxx, thoughtId, contentKind);
            // Only a result that passes its check has notes to work on; any other result goes
            // straight back to the caller.
            if (thoughtNotes.___x_x_x_______x_x_x_x__())
            {
                // Notes of any other type, such as HTML, rich text or unspecified, are returned
                // unchanged.
                if (thoughtNotes.NoteType == _x_______x__xx___xxx_x__.MarkdownStrict || thoughtNotes.NoteType == _x_______x__xx___xxx_x__.Markdown)
                {
                    string notes = _xxx_x_xx_____xxx_xx_xxx._xx_xxx__xx_xxx_x_xxxx(thoughtNotes.Notes);
                    // The extra step runs only for question calls, and only while the flag on that
                    // static holder is off.
                    if (isQuestion && !_xxx_x_____xxxx_x__xx_xx.__x_x_x__x_x__xxx_x___x_)
                    {
                        // Non-short-circuit & on two bools: the duplicate flag keeps its passed
                        // value when UseSupplementStrings is false and is forced to false when it
                        // is true.
                        isDuplicate = !__x_x___xxxx_xxxx__x___.UseSupplementStrings & isDuplicate;

                        // The call may change notes through ref. A true return means the changed
                        // text is written back with the item's id, kind, done flag and original
                        // note type.
                        if (_x_____xx___x___x__xx(thoughtId, contentKind, ref notes, isDone, isDuplicate, context))
                        {
                            ____xxx_xxxxx_x_x__x_xx(thoughtId, contentKind, notes, isDone, thoughtNotes.NoteType);
                        }
                    }

                    // This runs even when the step above did not, so the caller always sees the
                    // transformed text rather than the raw notes.
                    thoughtNotes.__xxx_x_xx_x_x_xxxx_x___(notes);
                }
            }

            return thoughtNotes;
        }

        /// <summary>
        /// Renders an item's notes to markup and reports where the item lives and when its file
        /// last changed. It returns an empty string when the item is missing or its notes are
        /// empty, and modificationTime stays DateTime.MinValue when no file time is recorded.
        /// </summary>
        public string ___xxxxxxxxxxxx_x___x_xx(Guid contentId, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ contentKind, out string location, out DateTime modificationTime, bool isQuestion)
        {
            _x____x____x_xx_x___x_xx entry = __xx___x_xx_xxx__x__xxxx(contentId, contentKind);

            string markup = "";

            modificationTime = DateTime.MinValue;

            if (entry != null)
            {
                if (entry.FileModificationDateTime.HasValue)
                {
                    modificationTime = entry.FileModificationDateTime.Value;
                }

                // Also load the relevant notes...
                _x____x_xxx_xxx_x__xx note = __xxxxxx_____x_x__x_x_(contentId, contentKind, false, false, isQuestion, ___xx_xx_xx__xx_xxxxx_("ÔÎÜÊÅ", "Ø3Q=®ê«\rZ"));

                // Notes equal to the empty string leave markup as "", so blank notes never reach
                // the converter.
                if (note.___x_x_x_______x_x_x_x__() && note.Notes != "")
                {
                    _x_______x__xx___xxx_x__ noteType = note.NoteType;

                    // Unspecified is read as plain Markdown, so untyped notes still render.
                    if (noteType == _x_______x__xx___xxx_x__.Unspecified)
                    {
                        noteType = _x_______x__xx___xxx_x__.Markdown;
                    }

                    if (noteType == _x_______x__xx___xxx_x__.MarkdownStrict
                        || noteType == _x_______x__xx___xxx_x__.Markdown)
                    {
                        // Markdown is converted with the strict flag set only for MarkdownStrict;
                        // the other two arguments are the same on every call.
                        markup = Ixlerio._x_xx_x_xx_xx__x__xxxxx.__x___x_x_x__xxxxx_xx_x._x_x_x_x_x___xx_x_x_xxx_(note.Notes,
                            noteType == _x_______x__xx___xxx_x__.MarkdownStrict,
                            true,
                            false);
                    }
                    else if (noteType == _x_______x__xx___xxx_x__.Html)
                    {
                        // HTML notes are already markup and are returned unchanged.
                        markup = note.Notes;
                    }
                    else if (noteType == _x_______x__xx___xxx_x__.RichText)
                    {
                        // Rich text notes are not rendered here; they raise an exception rather
                        // than returning empty markup.
                        throw new Exception(___xx_xx_xx__xx_xxxxx_("", "ãýçî\u0087\u0011N\u00A0Ë"));
                    }
                    else
                    {
                        // Any other note type also throws, with the type's name appended to the
                        // message.
                        throw new Exception(___xx_xx_xx__xx_xxxxx_("", "sF°[×\u007F\u00A0À@¶çü") + $"{noteType}");
                    }
                }
            }

            // Without an entry the location comes from a default built for the HTML note type, so
            // the out value is set on every path.
            location = entry != null ? entry.Location : __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x.___xxx_xx___xx_xxx_____(_x_______x__xx___xxx_x__.Html);
            return markup;
        }

        /// <summary>
        /// Returns rendered markup for an id without the caller knowing whether it is a thought or
        /// a link, then points file references at the item's file directory.
        /// </summary>
        public string __xx_x_x__x__xx_x___x(Guid contentId)
        {
            string result = "";
            string location;
            DateTime modificationTime;
            // Thought is tried before Link, so an id that resolves as both is rendered as a
            // thought. The question flag is true in both calls.
            if (_xx__x_xxxxx___x_x_x(contentId).Thought != null)
            {
                result = ___xxxxxxxxxxxx_x___x_xx(contentId, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Thought, out location, out modificationTime, true);
            }
            else if (_xx____xx_x__x_x_____x_x(contentId).Link != null)
            {
                result = ___xxxxxxxxxxxx_x___x_xx(contentId, _x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.Link, out location, out modificationTime, true);
            }
            else
            {
                // An id that is neither a thought nor a link throws, with the id placed inside the
                // message.
                throw new Exception(___xx_xx_xx__xx_xxxxx_("l.&,99C\u001E\u001EX\u0019ïãð»ÖÁßÂÙ\u00AD¸óµ\u0093È\u0083\u009F\u0093n,dsU@\u000FER191<)\u0003TU", "") + $"{contentId}" + ___xx_xx_xx__xx_xxxxx_("¥", "`\u000C\u001D\u0002Éôêõ"));
            }

            // ToList collects the file names before the loop starts. If the directory does not
            // exist, EnumerateFiles throws DirectoryNotFoundException; an empty directory leaves
            // the markup unchanged.
            foreach (string file in
                Directory.EnumerateFiles(__x__x___xxxxxxx____xxxx.__xx___x_x_x_x___x_xxx._x___x_xx_xxxxx__x___x_(contentId)).ToList())
            {
                // Each occurrence of a fixed prefix followed by the file name is replaced with a
                // path made of two static values, separators and the same file name. A file whose
                // name never appears in the markup changes nothing.
                result = result.Replace(___xx_xx_xx__xx_xxxxx_("$¨ÉááùÐ\u0085", "ì\\ÄkÙØÄû¶\u0089k\u0099") + Path.GetFileName(file),
                    ___xx_xx_xx__xx_xxxxx_("µÇ", "Â\u008C\u001D|½°æ¢>") + __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._________x_x_x___xx____ + ___xx_xx_xx__xx_xxxxx_("q", "EÖ\r5ñ\u0083k6]") + __xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._xx___xxx__xx______x___ + ___xx_xx_xx__xx_xxxxx_("·", "Á\u0098yÄsC¢É\nè") + Path.GetFileName(file));
            }

            return result;
        }

        /// <summary>
        /// Returns the first thought from the search whose string field equals the text exactly,
        /// case included, or null when none does.
        /// </summary>
        public _xxx_x__x_x_x_____xx__x _xx__xxx_xx_x__xx_x_x___(string text)
        {
            foreach (__xxxx_x__x__x__x__x_xx_ searchResult in
                __xxx__xxx___x_xx___x(text, _x_x__xxx____xx__xx_x__.___xx__x_x___x____x__x))
            {
                // Results that are not thoughts, have no entity, or hold an entity of another type
                // are skipped. The double negation is a plain equality test.
                if (searchResult.__x_______x_x_xx_x__x_ == ______xx___x___x_x__xxx.Thought &&
                    searchResult.__x_xxx__xx__x_xx_xx___x != null &&
                    searchResult.__x_xxx__xx__x_xx_xx___x is _xxx_x__x_x_x_____xx__x thought &&
                    !(thought.__x_x_xxx___x_x___x__x__ != text))
                {
                    return thought;
                }
            }

            return null;
        }

        /// <summary>
        /// Counts the thoughts from the same search type whose string field equals the text
        /// ignoring case. Unlike the method above, "Idea" and "idea" both count.
        /// </summary>
        public int _xxx_xxxx___xxxxxxxxx___(string text)
        {
            int count = 0;
            foreach (__xxxx_x__x__x__x__x_xx_ searchResult in
                __xxx__xxx___x_xx___x(text, _x_x__xxx____xx__xx_x__.___xx__x_x___x____x__x))
            {
                if (searchResult.__x_______x_x_xx_x__x_ == ______xx___x___x_x__xxx.Thought &&
                    searchResult.__x_xxx__xx__x_xx_xx___x != null &&
                    searchResult.__x_xxx__xx__x_xx_xx___x is _xxx_x__x_x_x_____xx__x thought &&
                    thought.__x_x_xxx___x_x___x__x__.ToLower() == text.ToLower())
                {

                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// Dispatches a text search by type and returns one list of results.
        /// </summary>
        public List<__xxxx_x__x__x__x__x_xx_> __xxx__xxx___x_xx___x(string text, _x_x__xxx____xx__xx_x__ searchType)
        {
            List<__xxxx_x__x__x__x__x_xx_> results;
            // This type and the next filter two in-memory thought collections by case-insensitive
            // substring, so an empty text matches every thought.
            if (searchType == _x_x__xxx____xx__xx_x__._x___xxx__x__xx___xxx)
            {
                List<_xxx_x__x_x_x_____xx__x> thoughts = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<_xxx_x__x_x_x_____xx__x>)___x_xx_x_xxxxx_x____x_()).__x__xx_x_x_x_x__xxxx_x_().FindAll(thought =>
                {
                    return thought.__x_x_xxx___x_x___x__x__.ToLower().Contains(text.ToLower());
                });
                results = _x__x_xx__x___xxx_x_x_xx(text, thoughts);
            }
            else if (searchType == _x_x__xxx____xx__xx_x__.__________x_xx_x_xxxxx_)
            {
                List<_xxx_x__x_x_x_____xx__x> thoughts = ((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<_xxx_x__x_x_x_____xx__x>)______x__xxxx_x_x_x__x_()).__x__xx_x_x_x_x__xxxx_x_().FindAll(thought =>
                {
                    return thought.__x_x_xxx___x_x___x__x__.ToLower().Contains(text.ToLower());
                });

                results = _x__x_xx__x___xxx_x_x_xx(text, thoughts);
            }
            else
            {
                // Any other type goes to the store search. Its last two flags are true only for
                // the search type used by the exact-match and count methods above.
                _x_x_x_____xxxxxx_xxxxx searchResult = ____xx_xxxx_x_x_x_____xx.__x_xx_xxxxx_x____x_(
                    __x_x_xxxx_xxx_xx__x_xx, text, true, __x___x__xxxx__x____x_xx, __xxxxx_x_xx_x_x______xx,
                    searchType == _x_x__xxx____xx__xx_x__.___xx__x_x___x____x__x, searchType == _x_x__xxx____xx__xx_x__.___xx__x_x___x____x__x);

                // These results are built from the entities the store search returns, through a
                // different converter from the one used for the in-memory lists.
                results = _x_xxx_x_xxxxx___x_x_xxx(text, searchResult.SearchableEntities);
            }

            // This runs on every list before it is returned, whichever branch built it.
            _x_xx__x_x_xx__xx___xxx(results);

            return results;
        }

        /// <summary>
        /// Looks up one thought for the text through the store. It returns null when the lookup
        /// fails its check.
        /// </summary>
        public _xxx_x__x_x_x_____xx__x ____x_xxx____xx_xxx_x__x(string text)
        {
            _x_x_______xx_xxx_____x result = ____xx_xxxx_x_x_x_____xx._x_xx_xx_x__xx_xx_x_x(__x_x_xxxx_xxx_xx__x_xx, text, __x___x__xxxx__x____x_xx, __xxxxx_x_xx_x_x______xx);
            if (result.___x_x_x_______x_x_x_x__())
            {
                return result.Thought;
            }

            return null;
        }

        /// <summary>
        /// Finds how the two selected items connect within eight hops, reports the distance, and
        /// passes the ids on the path to a follow-up call.
        /// </summary>
        public void _xx__xxx__xx______xxx()
        {
            // Exactly two items must be selected; otherwise a message with the fixed code 1731 is
            // shown and nothing is searched.
            if (_x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.Count != 2)
            {
                ___xxx____xx_x_xxx____._xxxxx_xx__x_xx_xx__xxx_(
                    WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(___xx_xx_xx__xx_xxxxx_("\u0012z\u0011\t\u001B\u001E]çêü¹ÏÉÂÌ\u009C¡¯ñ«º\u008A\u0088\u0097\u008Ffn1zzRZQ^,ibw*\r\u0003\u0006\u001Déüü", "b\u0011\u0099F×Rp")), 1731);
                return;
            }

            int distance;

            // Selection order decides which item is the left start of the search; 8 is the hop
            // limit passed down.
            List<Guid> entityLinksIds = _xx__xxxx____xxx__x__(_x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ElementAt(0),
                _x__x__xxxx__xx__xx____x._______x___x___xxxx_xx_x.ElementAt(1), 8, out distance);

            // An empty list means no path was found, so the message quotes the limit 8 instead of
            // a distance.
            if (entityLinksIds.Count == 0)
            {
                _xxx_x___________x__x__x message = _xxx_x___________x__x__x.___xxx_x_x__xx___x__x__x(
                    _x_x_xx___xxx_x_x_x___.GetText(___xx_xx_xx__xx_xxxxx_("ÜóñÁÈÆé¡³¦\u0097¹\u0097\u009D\u0094\u009Dn)@zLB^Y~P3#0\u000C\u000B\u001D\u0018\u001E\u0010ÆàúùÊÛ", "7èw÷\"v\u0018ICd"), 8.ToString(___xx_xx_xx__xx_xxxxx_("·1", "\u008Fæ\u000FtH³ãqá"))),
                    ____xx_____xxxx_x_x_____, _xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.Information, _____xxxx_x_x_xx__xxx.None);
                ____xxxx__x_x_x__x___x.____xx_x__xx__x_xxxxx___(message);
            }
            else
            {
                _xxx_x___________x__x__x message = _xxx_x___________x__x__x.___xxx_x_x__xx___x__x__x(
                    _x_x_xx___xxx_x_x_x___.GetText(___xx_xx_xx__xx_xxxxx_("", "#°ûr¢ç~(0´\tz\u00A0½\u0016"), distance.ToString(___xx_xx_xx__xx_xxxxx_("/X", "¡Ä8Âõé"))),
                    ____xx_____xxxx_x_x_____, _xxx_x___________x__x__x.____xxxxxx_x_x___x__xxx.Information, _____xxxx_x_x_xx__xxx.None);
                ____xxxx__x_x_x__x___x.____xx_x__xx__x_xxxxx___(message);

                // This is reached only when a path exists, and it receives every id the search
                // gathered, duplicates included.
                _x__x__xxxx__xx__xx____x.___x_xx_x_xxxxxxx_xx__xx(entityLinksIds, true);
            }
        }

        /// <summary>
        /// Runs a bidirectional breadth-first search between two ids. Each loop round grows both
        /// sides by one step, so hops counts steps from both ends together. When the sides meet, it
        /// returns the meeting ids, the ids from recursive searches to them, and both ends. When
        /// nothing is found, the list is empty and distance is -1.
        /// </summary>
        private List<Guid> _xx__xxxx____xxx__x__(Guid leftId, Guid rightId, int maxDistance, out int distance)
        {
            List<Guid> result = new List<Guid>();
            List<Guid> leftFrontier = new List<Guid>();
            List<Guid> rightFrontier = new List<Guid>();
            List<Guid> leftVisited = new List<Guid>();
            List<Guid> rightVisited = new List<Guid>();
            List<Guid> meetingIds = new List<Guid>();
            // Ids from two thought collections can appear only as starting points. They are
            // removed from every expanded frontier, so paths never pass through them.
            HashSet<Guid> excludedIds = new HashSet<Guid>();

            excludedIds.UnionWith(((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<_xxx_x__x_x_x_____xx__x>)______x__xxxx_x_x_x__x_()).__x__xx_x_x_x_x__xxxx_x_().Select(thought => ((_x_x__xx_x_x__xx_x_x_)thought).Id));
            excludedIds.UnionWith(((WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_x_xxx__xx__xxx____x_.____x__x__x___x_xx_xxxxx<_xxx_x__x_x_x_____xx__x>)___x_xx_x_xxxxx_x____x_()).__x__xx_x_x_x_x__xxxx_x_().Select(thought => ((_x_x__xx_x_x__xx_x_x_)thought).Id));

            int hops = 0;
            bool found = false;
            bool reversed = false;

            leftFrontier.Add(leftId);
            rightFrontier.Add(rightId);
            while (true)
            {
                // Frontiers are marked visited before the overlap test, so a meeting reached in
                // this round is detected at once.
                leftVisited.AddRange(leftFrontier);
                rightVisited.AddRange(rightFrontier);

                // Any id visited by both sides is a meeting point, and several can be found in the
                // same round.
                foreach (Guid guid in rightVisited)
                {
                    if (leftVisited.Contains(guid))
                    {
                        found = true;
                        meetingIds.Add(guid);
                    }
                }

                if (found)
                {
                    // This detects the case where the left side reached an id this round that the
                    // right side had reached earlier. The ends are then one step closer than hops.
                    // Example: for A linked to B, round two has left frontier {B} and right
                    // frontier {A}; B is right-visited and in the left frontier only, so distance
                    // is 1. For A–C–B, C is in both frontiers and distance stays 2.
                    foreach (Guid guid in rightVisited)
                    {
                        if (leftFrontier.Contains(guid) && !rightFrontier.Contains(guid))
                        {
                            reversed = true;
                            break;
                        }
                    }
                }

                // With limit 8, checks happen at hops 0, 2, 4, 6, 8 and 10, so each side expands
                // at most five times before the loop gives up. Empty frontiers simply run on until
                // then.
                if (found || hops > maxDistance)
                {
                    break;
                }

                hops += 2;

                // Neighbours include parents, children and jumps. Removing visited ids keeps each
                // side from stepping back.
                leftFrontier = ___x___x_x__x_xxx__x__xx(leftFrontier, true, true, true).ToList();
                leftFrontier = leftFrontier.Except(leftVisited).ToList();
                leftFrontier = leftFrontier.Except(excludedIds).ToList();

                rightFrontier = ___x___x_x__x_xxx__x__xx(rightFrontier, true, true, true).ToList();
                rightFrontier = rightFrontier.Except(rightVisited).ToList();
                rightFrontier = rightFrontier.Except(excludedIds).ToList();
            }

            // Example: if both ends are the same id, the first round finds it, hops and distance
            // are 0, and the list holds that id three times.
            result.AddRange(meetingIds);
            // Past two hops the meeting points are not next to both ends. Paths from each end to
            // each meeting point are therefore searched with a limit two smaller and their ids
            // added, without removing duplicates. With no meeting points this adds nothing.
            if (hops > 2)
            {
                foreach (Guid guid in meetingIds)
                {
                    int innerDistance;
                    result.AddRange(_xx__xxxx____xxx__x__(leftId, guid, maxDistance - 2, out innerDistance));
                    result.AddRange(_xx__xxxx____xxx__x__(rightId, guid, maxDistance - 2, out innerDistance));
                }
            }

            if (found)
            {
                result.Add(leftId);
                result.Add(rightId);
                distance = reversed ? hops - 1 : hops;
            }
            else
            {
                distance = -1;
            }

            return result;
        }

        /// <summary>
        /// Returns the union of the neighbours of every id, using the single-id overload. An empty
        /// input gives an empty set, and shared neighbours appear once.
        /// </summary>
        private HashSet<Guid> ___x___x_x__x_xxx__x__xx(IEnumerable<Guid> ids, bool includeParents, bool includeChildren, bool includeJumps)
        {
            HashSet<Guid> neighbourIds = new HashSet<Guid>();

            foreach (Guid guid in ids)
            {
                neighbourIds.UnionWith(___x___x_x__x_xxx__x__xx(guid, includeParents, includeChildren, includeJumps));
            }

            return neighbourIds;
        }
    }
}
