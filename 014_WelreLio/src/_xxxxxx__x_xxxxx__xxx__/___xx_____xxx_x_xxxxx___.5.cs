/*
 * Searches a session's thoughts in memory, pages through stored id lists for a site, and sets or
 * replaces the icon attachment of a thought. _inMemorySearch loads the thoughts, filters them by
 * query words and by access type, and sorts them in one of three orders. When there are more
 * matches than requested, it passes the full id list to ___xxx_xx_x___xx____xxx_ under the site
 * id, and _x___x_____xxx_xxxxxx later reads an id list for a site from that same object.
 * ___xx_x_x____xxx_xx__xxx either creates a new icon attachment or hands an existing one to
 * _replaceIconContent, which rewrites its content and records the change through the context.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AccessControlType = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.AccessControlType;
using AttachmentReference = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_;
using AttachmentSearchResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientThoughtResult;
using AttachmentType = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.____xxx_xx__xxxx___x__xx;
using LogFormatter = WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_;
using PagedSearchResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.____xxx__x_x_xx__x____x_;
using SearchResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._xx___x______xx_x_x_x_;
using SyncAction = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_._xxx_xxx_xxx_xx__xxxxx__;
using TextHelper = WelreLio._x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x;
using Thought = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__x___x_x_xxx_x_xx_x;
using ThoughtOrder = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ThoughtOrder;
using ThoughtRelation = WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.__xx_x_x_x_xxxx______xx_;
using UpdateResult = WelreLio._xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientOperationResult;

namespace WelreLio._xxxxxx__x_xxxxx__xxx__
{
    public partial class ___xx_____xxx_x_xxxxx___
    {
        /// <summary>
        /// Returns the ids of matching thoughts, limited to _expectedMaxNbThoughts, together with
        /// the total number of matches. Any exception becomes a failure result unless a debugger is
        /// attached.
        /// </summary>
        private SearchResult _inMemorySearch(
            _x_xxx_xxx_x_xx__xx____ _session, Guid _siteId, int _expectedMaxNbThoughts,
            ThoughtOrder _orderBy, ThoughtRelation _relation, string _query,
            HashSet<Guid> _excludedIds)
        {
            try
            {
                // The list is loaded with _excludedIds passed through, and every filter and sort
                // below works on this list in turn.
                List<Thought> list = _x_x____xxx_x_xx___xx__x(_session, _excludedIds, true).Thoughts;
                List<Guid> ids;
                int numberOfTotalThought;

                // A query made only of whitespace skips text filtering entirely.
                if (_query.Trim().Length > 0)
                {
                    //
                    // The search query has to match the name or the Label.
                    //
                    List<Thought> _filteredList = new List<Thought>();
                    // The query goes through the same TextHelper call that is applied to names and
                    // labels below, so matching compares normalized text. Empty pieces between
                    // separators are dropped.
                    string[] words = TextHelper._xxx_xxx_x__xx_x_x_x_x__(_query).Split(new string[] { __x___xx____x___xx_xxx_x(".", "Ù´\u008Dñ³×Ð·+¥\u000EåÝ°") }, StringSplitOptions.RemoveEmptyEntries);

                    foreach (Thought t in list)
                    {
                        // _found means the thought is rejected. It becomes true at the first word
                        // that rules the thought out, and only thoughts where it stays false are
                        // kept.
                        bool _found = false;

                        foreach (string word in words)
                        {
                            string thoughtName = TextHelper._xxx_xxx_x__xx_x_x_x_x__(t.Name);
                            string thoughtLabel = t.Label == null ? "" : TextHelper._xxx_xxx_x__xx_x_x_x_x__(t.Label);

                            // A word that starts with this prefix is an exclusion: its text after
                            // the first character must not appear in the name or the label.
                            if (word.StartsWith(__x___xx____x___xx_xxx_x("ß", "³ÆÁ¶oÈ\u0012_"), StringComparison.InvariantCultureIgnoreCase))
                            {
                                // A bare prefix is skipped when there are other words. When it is
                                // the only word, its remainder is empty and Contains("") is true,
                                // so every thought is rejected.
                                if ((words.Count() > 1 && word.Substring(1) == "")
                                    || !(thoughtName.Contains(word.Substring(1))
                                        || thoughtLabel.Contains(word.Substring(1))))
                                {
                                    continue;
                                }

                                _found = true;
                                break;
                            }

                            // An ordinary word must appear in the name or the label. For example,
                            // with words A and B, a thought whose name holds A and whose label
                            // holds B is kept, while one lacking B anywhere is rejected at B.
                            if (!(thoughtName.Contains(word)
                                || thoughtLabel.Contains(word)))
                            {
                                _found = true;
                                break;
                            }
                        }

                        if (!_found)
                        {
                            _filteredList.Add(t);
                        }
                    }

                    //Replace the original list by our filtered list.
                    list = _filteredList;
                }

                // Any relation other than this value filters by access type, and this value keeps
                // every thought.
                if (_relation != ThoughtRelation._x_x_xx_x_x__xx__x_x___x)
                {
                    List<Thought> _filteredList = new List<Thought>();
                    // One relation value maps to Private, and every other value that reaches here
                    // maps to Public.
                    AccessControlType desireRelationType = (_relation == ThoughtRelation.___x__xx__x____x_x_xx___ ? AccessControlType.Private : AccessControlType.Public);

                    foreach (Thought t in list)
                    {
                        // ACType is stored as an int, so the enum is cast for the comparison.
                        if (t.ACType == (int)desireRelationType)
                        {
                            _filteredList.Add(t);
                        }
                    }

                    list = _filteredList;
                }

                // This order compares each thought's ___xx_x__xxxxxx_xxxxxxx through TextHelper.
                if (_orderBy == ThoughtOrder.___xxxxxx_xxx__xxx_x_xxx)
                {
                    list.Sort((_thought, _thoughtOther) =>
                    {
                        return TextHelper._xx_x____xx__x_x_x_x__x(_thought.___xx_x__xxxxxx_xxxxxxx, _thoughtOther.___xx_x__xxxxxx_xxxxxxx);
                    });
                }
                else if (_orderBy == ThoughtOrder._xx___xxxx_____xxxx__)
                {
                    // The cache lives only for this sort. Each thought's attachments are fetched
                    // and summed once instead of at every comparison.
                    Dictionary<Guid, long> _dictionnary = new Dictionary<Guid, long>();

                    list.Sort((_thought, _thoughtOther) =>
                    {
                        return _compareSpaceTaken(_session, _thought, _thoughtOther, _dictionnary);
                    });
                }
                else
                {
                    // Caches each thought's effective date for this sort, so the extra lookup runs
                    // once per thought id.
                    Dictionary<Guid, DateTime> _hierarchicDateTime = new Dictionary<Guid, DateTime>();

                    // Descending order by definition.
                    list.Sort((_thought, _thoughtOther) =>
                    {
                        DateTime thisMDT;

                        if (_hierarchicDateTime.ContainsKey(_thought.Id))
                        {
                            thisMDT = _hierarchicDateTime[_thought.Id];
                        }
                        else
                        {
                            // The effective date is the later of the thought's own
                            // ModificationDateTime and the value returned for its id, when that
                            // value exists.
                            thisMDT = _thought.ModificationDateTime;

                            DateTime? c = _xxxxx___x_______xxxx_x_(_session, _thought.Id).Item;

                            if (c.HasValue &&
                                c.Value > thisMDT)
                            {
                                thisMDT = c.Value;
                            }

                            _hierarchicDateTime[_thought.Id] = thisMDT;
                        }

                        DateTime otherMDT;

                        if (_hierarchicDateTime.ContainsKey(_thoughtOther.Id))
                        {
                            otherMDT = _hierarchicDateTime[_thoughtOther.Id];
                        }
                        else
                        {
                            otherMDT = _thoughtOther.ModificationDateTime;

                            DateTime? c = _xxxxx___x_______xxxx_x_(_session, _thoughtOther.Id).Item;

                            if (c.HasValue &&
                                c.Value > otherMDT)
                            {
                                otherMDT = c.Value;
                            }

                            _hierarchicDateTime[_thoughtOther.Id] = otherMDT;
                        }

                        // Negating CompareTo puts later dates first, and equal dates give 0.
                        return -thisMDT.CompareTo(otherMDT);
                    });
                }

                // The total is taken before truncation, so the result still reports how many
                // thoughts matched.
                ids = list.Select(_t => _t.Id).ToList();

                // ids may be long, there's no point in returning all of them
                numberOfTotalThought = ids.Count;
                if (numberOfTotalThought > _expectedMaxNbThoughts)
                {
                    // For example, with 250 matches and a maximum of 100, all 250 ids go here
                    // under _siteId. Only the first 100 are returned, with a total of 250.
                    ___xxx_xx_x___xx____xxx_._x_xx____xx___x_xx_xx__(_siteId, ids);
                    ids = ids.GetRange(0, _expectedMaxNbThoughts);
                }
                return SearchResult.__xxx___x__xxxx_x__x_x_x(ids, numberOfTotalThought);
            }
            catch (Exception _ex)
            {
                // The exception is logged with code 6451. With a debugger attached it is rethrown;
                // otherwise a failure result with a null message list is returned.
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(LogFormatter.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("¼þ¨", "Ô'0\u009Bü"), new object[] { _ex }), 6451);

                if (Debugger.IsAttached)
                {
                    throw;
                }

                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<SearchResult>.__x_xxx_x_______x_x_x_xx((List<string>)null);
            }
        }

        /// <summary>
        /// Sums DataLength over the thought's attachments, which are looked up with the thought's
        /// own _x__xxx_____x___xx_xx___ value. A thought with no attachments gives 0.
        /// </summary>
        private long _getAttachmentsSpace(_x_xxx_xxx_x_xx__xx____ _session, Thought _thought)
        {
            List<AttachmentReference> _attachmentReferences = ___xxx___xx__xxxx_x___xx(_session, _thought.Id,
                _thought._x__xxx_____x___xx_xx___).Data.Attachments;
            long _attachmentsSpace = 0;

            foreach (AttachmentReference attRef in _attachmentReferences)
            {
                _attachmentsSpace += attRef.DataLength;
            }

            return _attachmentsSpace;
        }

        /// <summary>
        /// Comparison for List.Sort that ranks larger attachment totals first. It fills
        /// _dictionnary the first time it sees each id, so repeated comparisons reuse the totals.
        /// </summary>
        private int _compareSpaceTaken(_x_xxx_xxx_x_xx__xx____ _session, Thought _t, Thought _other, Dictionary<Guid, long> _dictionnary)
        {
            if (!_dictionnary.ContainsKey(_t.Id))
            {
                _dictionnary[_t.Id] = _getAttachmentsSpace(_session, _t);
            }
            if (!_dictionnary.ContainsKey(_other.Id))
            {
                _dictionnary[_other.Id] = _getAttachmentsSpace(_session, _other);
            }
            long _spaceTaken = _dictionnary[_t.Id];

            // Subtracting this thought's total from the other's is positive when the other takes
            // more space, so the other sorts first. Totals of 100 and 300 give 200, and the
            // thought with 300 comes earlier.
            return (int)(_dictionnary[_other.Id] - _spaceTaken);
        }

        /// <summary>
        /// Returns the slice of the site's id list that starts at _rangeStart and holds at most
        /// _rangeSize ids, plus the full count. A start past the end gives an empty page with the
        /// count unchanged.
        /// </summary>
        public PagedSearchResult _x___x_____xxx_xxxxxx(Guid _siteId, int _rangeStart, int _rangeSize)
        {
            List<Guid> ids = ___xxx_xx_x___xx____xxx_._xx_x___xxx_xxx__x__xx(_siteId);

            return PagedSearchResult.__x__xx_x___x_x_____x_x(ids.Skip(_rangeStart).Take(_rangeSize).ToList(), ids.Count);
        }

        /// <summary>
        /// Stores iconStream as the thought's icon. An existing icon that matches type and name has
        /// its content replaced; otherwise a new icon reference is created and saved. Both paths
        /// end with the same three context calls for the icon's SourceId. iconStream must support
        /// Length.
        /// </summary>
        public AttachmentSearchResult ___xx_x_x____xxx_xx__xxx(_xx_xxxx___xx_x_xxxxxx_x _context, Guid _thoughtId, Stream iconStream)
        {
            _x_xxx_xxx_x_xx__xx____ _session = _context._________xxx_x__x_xx__xx;

            // When this session flag is false, nothing is read or written and a failure with an
            // error code is returned.
            if (!_session.___x_x___xx__xx__xxxx_)
            {
                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<AttachmentSearchResult>.__x_xxx_x_______x_x_x_xx(
                    ____xx_xxxxx__x__xx_.__xxxx_xxx_x_xx_xxx_x.__xxx___x__xxxxx_x_xx__,
                    __x___xx____x___xx_xxx_x("", "5H\u0011Àðâ¼3"));
            }

            AttachmentSearchResult result = ___xxx___xx__xxxx_x___xx(
                _context._________xxx_x__x_xx__xx, _thoughtId, AttachmentReference.______x___x_x__x__x__x._x_xxx__xxxxxx_xxxx__x_x);

            // A failed attachment lookup is returned as is.
            if (result.____x___x_____xxxx__x__x())
            {
                return result;
            }

            // An existing icon must pass all three tests. An attachment flagged IsIcon with
            // another type or name is not reused.
            AttachmentReference icon = result.Data.Attachments.FirstOrDefault(_attachment =>
                _attachment.IsIcon
                && _attachment.Type == AttachmentType._x_x___x_xxxx____x_xx_
                && _attachment.Name == __xx___xxxx__xx___xxx_x.FileUtils.____xx__xx_x__xxxxxxx__);

            if (icon == null)
            {
                // The new reference uses the same FileUtils name for both name arguments, the
                // stream's length as its size and the current UTC time.
                icon = new AttachmentReference(_context._x_xx_xx__x__x_x_x,
                    _thoughtId, AttachmentReference.______x___x_x__x__x__x._x_xxx__xxxxxx_xxxx__x_x,
                    __xx___xxxx__xx___xxx_x.FileUtils.____xx__xx_x__xxxxxxx__,
                    __xx___xxxx__xx___xxx_x.FileUtils.____xx__xx_x__xxxxxxx__,
                    iconStream.Length,
                    DateTime.UtcNow,
                    AttachmentType._x_x___x_xxxx____x_xx_, 0d)
                {
                    IsIcon = true
                };
                // Execution continues to the calls below whatever this save returns.
                _xxxx_xxxx_x____xxxxxx_x(_context, icon, true, iconStream, false, "");
            }
            else
            {
                _context._x_xxxxxxxx__xx__xxx_xx(__x___xx____x___xx_xxx_x("OOL@\u0018~,*<>\u00053\u0006\u001A\täâåÑüÉÃ", "<Ú\u0080\u0082Ê"), Array.Empty<string>());

                // A failed replacement returns its errors before any of the final context calls
                // run.
                UpdateResult updateResult = _replaceIconContent(_context, icon, iconStream);

                if (updateResult.____x___x_____xxxx__x__x())
                {
                    return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<AttachmentSearchResult>.__x_xxx_x_______x_x_x_xx(updateResult.Errors);
                }
            }

            // These three calls all take icon.SourceId and run for both the new and the replaced
            // icon.
            _context._xxx__x_x_x_x_xx__x_x__x._____x__x_xxxx_xxx____x_(new Guid[] { icon.SourceId });
            _context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._xx_x__xxxx__xx__x_x_xxx(__xx__x_x__x_xxx__xxxx_._x_x__xx_x__x_x__xx_x__x.___x_x_x____xx____xxxxx_(icon.SourceId));
            _context._x___x______xx_____x___._x_xx_x__x__xxxxxx____xx._xx_x__xxxx__xx__x_x_xxx(__xx__x_x__x_xxx__xxxx_._x_x__xx_x__x_x__xx_x__x._xx_xxxxx__xxx__xxx_x_x(icon.SourceId));

            return AttachmentSearchResult.FromAttachments(icon);
        }

        /// <summary>
        /// Rewrites the stored content of an existing attachment with _iconStream and records the
        /// change through the context. Returns a failure when the session flag is false or any step
        /// throws, and a success result otherwise.
        /// </summary>
        private UpdateResult _replaceIconContent(_xx_xxxx___xx_x_xxxxxx_x _context, AttachmentReference _attachment, Stream _iconStream)
        {
            // With the flag false, a message is logged with code 6536 and a failure is returned
            // from a different factory than the error-list one.
            if (!_context._________xxx_x__x_xx__xx.___x_x___xx__xx__xxxx_)
            {
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(LogFormatter.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("¿lj|~EfZA] \"<=1\u0012+\u001D\u0017ç©ÓöðòÞÚÎ¤è¦¥ý\u0082\u008A\u009E\u008Ad", "h9&5_¤Ë\u0012\u001F"), Array.Empty<object>()), 6536);

                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<UpdateResult>._x___xxxxxx_xxx_xxxxx__x();
            }

            try
            {
                // Both ids are created once, so both groups of context calls below refer to the
                // same pair.
                Guid _trashId = Guid.NewGuid();
                Guid _entryId = Guid.NewGuid();

                // The attachment and _trashId go to this call before the next call writes the new
                // content.
                ____xx_xxxxx___x_x______._x__xxxx_xx_____x_x_____(_context._________xxx_x__x_xx__xx, _attachment, _trashId);

                // The new modification time is set before the write and before the calls below,
                // all of which receive this same reference object.
                _attachment.FileModificationDateTime = DateTime.UtcNow;

                ____xx_xxxxx___x_x______.__x_xx_xx__x__x_xxxx_x_(_context._________xxx_x__x_xx__xx, _attachment, _iconStream, true);

                // The first group pairs MoveAttachmentToTrash with _entryId and
                // RestoreAttachmentFromTrash with _trashId, then adds Update.
                _context._x___x______xx_____x___.____x___xxxxxxx__x_x____<AttachmentReference>(
                    _attachment, SyncAction.MoveAttachmentToTrash, _entryId);

                _context._x___x______xx_____x___.____x___xxxxxxx__x_x____<AttachmentReference>(
                    _attachment, SyncAction.RestoreAttachmentFromTrash, _trashId);

                _context._x___x______xx_____x___.____x___xxxxxxx__x_x____<AttachmentReference>(
                    _attachment, SyncAction.Update);

                _context.__x_xxx_x__x_xx___xx____.___x_xx__x_xxxxx___x<AttachmentReference>(
                    _attachment, true, false);

                // Reports the change with the ChangedContent kind, passing null for the last two
                // arguments.
                _x_xxx____xx____xxxx_x_x(_context, _attachment,
                    _x__xx_______x_x_xx_x_x(_attachment, ____xx_xxxxx__x__xx_.__xx__x_x_x_xxxxxx___x__.___xx_x___xx__xx_xx__x__.ChangedContent),
                    null, null);

                // The second group calls a different method with the same three actions but swaps
                // the ids: MoveAttachmentToTrash gets _trashId and RestoreAttachmentFromTrash gets
                // _entryId.
                _context._x___x______xx_____x___._xxxxx__x_x_x_xxxxxx_<AttachmentReference>(
                    _attachment, SyncAction.MoveAttachmentToTrash, _trashId);
                _context._x___x______xx_____x___._xxxxx__x_x_x_xxxxxx_<AttachmentReference>(
                    _attachment, SyncAction.RestoreAttachmentFromTrash, _entryId);
                _context._x___x______xx_____x___._xxxxx__x_x_x_xxxxxx_<AttachmentReference>(
                    _attachment, SyncAction.Update);
            }
            catch (Exception ex)
            {
                // Any exception in the steps above is logged with code 6561 and returned as a
                // failure that carries only its message.
                ___x___x____xxxxxx__x__x.___xx_____xx__xx_x_xx_x_(LogFormatter.________x___xx_____x_x_(__x___xx____x___xx_xxx_x("\u0081¡±¹¹\u0080\u00AD\u0087\u008Ecjxz{KXuS--o3%\u0007\u000E\u0002\réèà¯¼Ø\u009AÌ", "ü\u009CäDbRý"), new object[] { ex }), 6561);

                return _x_x_xxxx___x__xxxx__xx.__x_______xxx___xx_xxx_<UpdateResult>.__x_xxx_x_______x_x_x_xx(new string[] { ex.Message });
            }

            // Reached only when every step above ran without throwing.
            return UpdateResult.__xx_x_xxxx__x____x__xx_(null);
        }
    }
}
