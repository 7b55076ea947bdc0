/*
 * Handles operations on thoughts and links, and moves the current view to a thought or along a
 * link. Thought ids are passed on to a repository call only after the read-only flag is cleared on
 * their existing internal attachment files. Links are removed by id, either directly or by working
 * out which parent links to drop from a loaded child. Navigation items are routed to one end of a
 * link or loaded as a thought, which becomes the shared current data. The file path derived from
 * it is refreshed afterwards, and activation time is recorded on a background task.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx;

namespace WelreLio._x_____x_xxxxxx__xx___x
{
    public partial class _xx__x_xx__xx_x_____xx
    {
        /// <summary>
        /// Works in two phases: it first walks every thought's file and folder attachments, and
        /// only after all of them succeed does it pass the full id list on at the end. A failed
        /// attachment lookup or a non-Success file call returns a failed result with a null list
        /// straight away. Thoughts handled before the failure keep their cleared read-only flags.
        /// </summary>
        public _x__x_____x__x_xx__xxxxx ___xxx_x__x______x_xxx__(List<Guid> thoughtIds)
        {
            // The using block disposes the scope on every return path, including the early failure
            // returns inside the loops.
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                foreach (Guid thoughtId in thoughtIds)
                {
                    __xxx__x_xxxx__x_xxx_xx attachmentsResult = __xxx_x___xx___xxxx_xx_x._x_xxxx_x____xxx__x_x___(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought);
                    if (attachmentsResult.__x__xx_x_xx_x_x_____xx_())
                    {
                        return __xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx((List<string>)null);
                    }
                    List<__x__x_xxxxxxx__xxx_xxx> fileAttachments = attachmentsResult.Data.Attachments
                        .Where(attachment => attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile
                            || attachment.Type == _____xxx_xx_xxx_x__x_x_x.ExternalFile
                            || attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFolder
                            || attachment.Type == _____xxx_xx_xxx_x__x_x_x.ExternalFolder)
                        .ToList();
                    foreach (__x__x_xxxxxxx__xxx_xxx attachment in fileAttachments)
                    {
                        // Only internal attachments get a resolved path; external files and
                        // folders pass the filter above but are left untouched here.
                        if (attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFile || attachment.Type == _____xxx_xx_xxx_x__x_x_x.InternalFolder)
                        {
                            string attachmentPath = _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_.__xxx_xxx__xx__xxx____x(attachment);
                            // File.Exists is false for a directory, so a resolved path that names
                            // a folder skips this block.
                            if (File.Exists(attachmentPath))
                            {
                                FileInfo fileInfo = new FileInfo(attachmentPath);
                                // The read-only attribute is cleared before the following call
                                // works on the same path.
                                fileInfo.IsReadOnly = false;
                                if (___x_xx_xxxxx___x__x__(attachmentPath, false, true) != ___xx_x_______x_xx_x___x.Success)
                                {
                                    return __xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx((List<string>)null);
                                }
                            }
                        }
                    }
                }
                return __xxx_x___xx___xxxx_xx_x.___x_xx_____xxxxx_x__x_x(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx, thoughtIds);
            }
        }

        /// <summary>
        /// Wraps the single id in a one-element list and sends it to the same repository call that
        /// the list overload below uses.
        /// </summary>
        public _x__x_____x__x_xx__xxxxx _x_x_x_xxx___x_xxx___xx(Guid linkId)
        {
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                return __xxx_x___xx___xxxx_xx_x.___xxx__xx_x_x_x_x__xxx(___x_x______x_x__x, new List<Guid> { linkId });
            }
        }

        /// <summary>
        /// Keeps only the link to keptParentId and collects the links from every other parent into
        /// the child. For example, child C with parents P1, P2 and P3 and keptParentId P2 gives
        /// otherParentIds [P1, P3], and only links with A = P1 or P3 and B = C are selected. A link
        /// C→P1 is not matched, because B must be the child. If the kept id is not a parent, every
        /// parent link is chosen. If it is the only parent, the list is empty.
        /// </summary>
        public _x__x_____x__x_xx__xxxxx ______xxx_xxx__x__xxxx__(Guid childId, Guid keptParentId)
        {
            ______xxx_x___xxx___x___ thoughtResult = _____x____x______x____x_(childId, false, false);
            if (!thoughtResult._x_xx__x_x__x_xx____x())
            {
                return __xxxx_xx_x_x_x_xx__x__x<_x__x_____x__x_xx__xxxxx>._xxx_x_x___xxxx__x__xx((List<string>)null);
            }
            List<Guid> otherParentIds = (from parent in thoughtResult.Data._xxx_xx_x_xx___x_xxx_x
                                         select parent.Id into parentId
                                         where parentId != keptParentId
                                         select parentId).ToList();
            List<Guid> linkIds = (from link in thoughtResult.Data.______xx____xxxx__x____x
                                  where otherParentIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == childId
                                  select link.Id).ToList();
            // The called method opens its own scope as well, so here the two scopes nest.
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                return ___x___xx__xxx______x__x(linkIds);
            }
        }

        public _x__x_____x__x_xx__xxxxx ___x___xx__xxx______x__x(List<Guid> linkIds)
        {
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                return __xxx_x___xx___xxxx_xx_x.___xxx__xx_x_x_x_x__xxx(___x_x______x_x__x, linkIds);
            }
        }

        public _x__x_____x__x_xx__xxxxx ____x__x_x_x_x_x_______x(Guid entityId)
        {
            using (______x_x__x_xxxx_xx_._xxxxx_x_xxxx___x_x(null))
            {
                return __xxx_x___xx___xxxx_xx_x.__xx_xxxxx_x__x_xxxx____(___x_x______x_x__x, entityId);
            }
        }

        /// <summary>
        /// Resolves the path for the given brain id through the same resolver that the path refresh
        /// below uses with a fixed brain id.
        /// </summary>
        public string __x____x_x_x___x__x__x__(Guid brainId)
        {
            return _x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_._x_xxx_x_xxx_x___x_xx__(brainId);
        }

        /// <summary>
        /// A Thought item counts only when its thought is found and its Kind is not System. A Link
        /// item counts only when its link is found. Items of any other type give false.
        /// </summary>
        public bool _____xxx_xxxx___x_xx_x_x(___xx_xx____x__xxx_xx___ item)
        {
            if (item._x_xx___x__x_xxxxxx__x_x == __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought)
            {
                __x_x__xx_x__xxx_x_x____ thought = _____xxx__xx_____xxx____(item._xx___xx_x_x_x__xxx____x).Thought;
                return thought != null && thought.Kind != ____x_x_xxxxxxx__x__xx_x.System;
            }
            return item._x_xx___x__x_xxxxxx__x_x == __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Link && _x__xxxxxx___xx__xxxx_(item._xx___xx_x_x_x__xxx____x).Link != null;
        }

        /// <summary>
        /// Both wrapper overloads tag the item with the same navigation constant before dispatching
        /// to the item overload.
        /// </summary>
        public void _x____x_xx____xx_x_xxxx_(IAttachmentSource source)
        {
            _x____x_xx____xx_x_xxxx_(new ___xx_xx____x__xxx_xx___(source.Id, source.___xxx_xxx___x__xxx_x__x, _x_x_x__xx_x_x_x___x_.__xxx__xx_x_x___x_xx____));
        }

        /// <summary>
        /// Entity types other than Link and Thought are ignored without any error.
        /// </summary>
        public void _x____x_xx____xx_x_xxxx_(ISearchableEntity entity)
        {
            if (entity.SearchableEntityType == _xxxx___x___x_x___xx___x.Link || entity.SearchableEntityType == _xxxx___x___x_x___xx___x.Thought)
            {
                _x____x_xx____xx_x_xxxx_(new ___xx_xx____x__xxx_xx___(entity.Id, entity.SearchableEntityType, _x_x_x__xx_x_x_x___x_.__xxx__xx_x_x___x_xx____));
            }
        }

        /// <summary>
        /// Thought items go straight to thought navigation with history on. Link items are resolved
        /// first: a missing link throws with the item's id, and links whose Kind is Type are
        /// ignored.
        /// </summary>
        public void _x____x_xx____xx_x_xxxx_(___xx_xx____x__xxx_xx___ item)
        {
            if (item._x_xx___x__x_xxxxxx__x_x == __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought)
            {
                ______x___x___xxx_xxx_xx(item._xx___xx_x_x_x__xxx____x, true, null);
                return;
            }
            if (item._x_xx___x__x_xxxxxx__x_x == __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Link)
            {
                _______x____xxxx___x___ link = _x__xxxxxx___xx__xxxx_(item._xx___xx_x_x_x__xxx____x).Link;
                if (link == null)
                {
                    throw new _x___x_____xx____x_xx__x(item._xx___xx_x_x_x__xxx____x);
                }
                if (link.Kind == _xxx___x_xxx___xxx____.Type)
                {
                    return;
                }
                Guid targetId;
                // The B-end thought is loaded only when one of the two flag checks below can
                // apply. The same two conditions, forgotten date and ACType 1, are checked again
                // after thought navigation.
                if (!_xx_x__x___xxxx___xx_x || _x___xx___x__xx_xxx_xxxx)
                {
                    __x_x__xx_x__xxx_x_x____ thought = _____xxx__xx_____xxx____(link.ThoughtIdB).Thought;
                    if (!_xx_x__x___xxxx___xx_x)
                    {
                        if (thought.ForgottenDateTime.HasValue)
                        {
                            _xx_x_x_x_x__x_xxx___x__._xx___x_xx_x____x_x___x(item);
                            _xx__xxxxx_xxxx_x_x_x_x(true);
                        }
                    }
                    if (_x___xx___x__xx_xxx_xxxx && thought.ACType == 1)
                    {
                        _xx_x_x_x_x__x_xxx___x__._xx___x_xx_x____x_x___x(item);
                        _xx_x_x_____xx_x_xxx_x__(false);
                    }
                }
                // A System-meaning link leads to its B end, any other link to its A end. For a
                // link with A = P and B = C, System goes to C and anything else goes to P.
                if (link.Meaning == __x_xx_xxxx_x____x__x__.System)
                {
                    targetId = link.ThoughtIdB;
                }
                else
                {
                    targetId = link.ThoughtIdA;
                }
                // When the target already matches the current Id, the item goes to a different
                // method on the same object and nothing is reloaded.
                if (targetId == _x___x_xxx___xx__x_x_x_x.Id)
                {
                    _xx_x_x_x_x__x_xxx___x__._xxxx__x_x_xx______xx_(item);
                    return;
                }
                // Only non-System links pass the item here, the same method used for the flag
                // cases above, before navigating.
                if (link.Meaning != __x_xx_xxxx_x____x__x__.System)
                {
                    _xx_x_x_x_x__x_xxx___x__._xx___x_xx_x____x_x___x(item);
                }
                // No navigation item is passed, so thought navigation builds its own default item.
                ______x___x___xxx_xxx_xx(targetId, true, null);
            }
        }

        /// <summary>
        /// Navigation skips reloading when the requested thought is already current and the
        /// resolver check passes. Otherwise it loads the data, and a failed load returns before any
        /// state changes. After that it notifies the object, stores the data, applies the two flag
        /// toggles, adds to history and refreshes the path. The order matters because every step
        /// after 209 reads the stored field.
        /// </summary>
        public void ______x___x___xxx_xxx_xx(Guid thoughtId, bool addToHistory = true, ___xx_xx____x__xxx_xx___ navigationItem = null)
        {
            if (_x___x___x_____x_x__x__ != null && _x___x_xxx___xx__x_x_x_x != null && _x___x_xxx___xx__x_x_x_x.Id == thoughtId && _x____x_xx____xx_____x.___x__x_xx_xxx__xxxx__x_(thoughtId, true))
            {
                return;
            }
            ______xxx_x___xxx___x___ plexResult = _____x____x______x____x_(thoughtId, _xx_x_x_x_x__x_xxx___x__._____xxx__x_xxx______, false);
            if (!plexResult._x_xx__x_x__x_xx____x())
            {
                return;
            }
            if (_xx_x_x_x_x__x_xxx___x__ != null)
            {
                if (navigationItem == null)
                {
                    // A caller-supplied item is used as given; the default item is tagged with a
                    // separate constant.
                    navigationItem = new ___xx_xx____x__xxx_xx___(thoughtId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought, _x_x_x__xx_x_x_x___x_.___x_x_xx_x__xxxx___x_x_);
                }
                _xx_x_x_x_x__x_xxx___x__._____x_x_x_xxxx_xxx____(navigationItem);
                _xx_x_x_x_x__x_xxx___x__._xxxxxxxxxxxxx__xx_xxxxx(thoughtId);
            }
            if (!_x_xxx___xxx_xx_xx_x___.___x_x_x_xxx_x_x___x_x_ && !_____xx___x______x_xxxxx._____xx_x_xx___xxx___xx_)
            {
                _xxx____xxxx______xxx__x(thoughtId, __x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x.Thought);
            }
            // The new data is stored only after a successful load, so a failed navigation leaves
            // the previous data in place.
            _x___x___x_____x_x__x__ = plexResult.Data;
            if (_x___x___x_____x_x__x__._x___xx___x__x________ != null && _x___x___x_____x_x__x__._x___xx___x__x________.ForgottenDateTime.HasValue && !_xx_x__x___xxxx___xx_x)
            {
                _xx__xxxxx_xxxx_x_x_x_x(true);
            }
            if (_x___x___x_____x_x__x__._x___xx___x__x________ != null && _x___x___x_____x_x__x__._x___xx___x__x________.ACType == 1 && _x___xx___x__xx_xxx_xxxx)
            {
                _xx_x_x_____xx_x_xxx_x__(false);
            }
            if (_x___x___x_____x_x__x__._x___xx___x__x________ != null && addToHistory)
            {
                _______x___xxx___xxxx__x._x__xx_xx__x_x_x_xx_x_(_x___x___x_____x_x__x__._x___xx___x__x________.Id);
            }
            if (_xx_x_x_x_x__x_xxx___x__ != null)
            {
                _xx_x_x_x_x__x_xxx___x__.__xxxxxx_x__x___x__xx___();
                _xx_x_x_x_x__x_xxx___x__.___xxx_xxx__x_____xxx_xx(thoughtId);
            }
            _x_xxx_xxxxx_x_x__x__x_x(false);
            // The object is built from the stored thought's Id. A successful load without a
            // thought would throw at this point.
            _x______x_x_xxxxx___x___(new _xxxx__x_x______x(_x___x___x_____x_x__x__._x___xx___x__x________.Id, _xxxx___x___x_x___xx___x.Thought));
        }

        /// <summary>
        /// Recomputes the stored path and passes the old value on when it changes. A non-empty
        /// relative path is combined with the directory of the fixed brain path. Because
        /// Path.Combine returns a rooted second argument as it is, absolute paths pass through
        /// unchanged. The stored value changes only when the file exists and either differs from
        /// the stored value or force is set. For example, stored "a.png" and an existing "b.png"
        /// give a previous value of "a.png".
        /// </summary>
        private void _x_xxx_xxxxx_x_x__x__x_x(bool force)
        {
            string previousPath = null;
            string path = _x___x_xxx___xx__x_x_x_x._xx_xx___x_xx__xxxxxx_x_;
            if (!string.IsNullOrEmpty(path))
            {
                path = Path.Combine(Path.GetDirectoryName(_x____x_xx____xx_____x.__x__x_x_x___xxxxxx_xx_._x_xxx_x_xxx_x___x_xx__(_x_xxx___xxx_xx_xx_x___._x__xxx__x_x_xxxxx_x__xx)), path);
                if (File.Exists(path) && (path != __xx___x_xxx___x___xxx || force))
                {
                    // With no stored value yet, the previous value comes from the fallback call,
                    // so the notification at the end still gets a non-null path.
                    previousPath = (!string.IsNullOrEmpty(__xx___x_xxx___x___xxx) ? __xx___x_xxx___x___xxx : __xx___xx________x__xxx_(false));
                    __xx___x_xxx___x___xxx = path;
                    _xx_x_x_x_x__x_xxx___x__._xxx______xx__xx_xx_x_xx(false);
                }
            }
            else if (!string.IsNullOrEmpty(__xx___x_xxx___x___xxx))
            {
                previousPath = __xx___x_xxx___x___xxx;
                __xx___x_xxx___x___xxx = "";
                _xx_x_x_x_x__x_xxx___x__._xxx______xx__xx_xx_x_xx(false);
            }
            if (previousPath != null)
            {
                _xx_x_x_x_x__x_xxx___x__._xxx__x_xxx_xx__xxx_(previousPath);
            }
        }

        /// <summary>
        /// Work runs only when the id differs from the last recorded one. The method at 287 runs on
        /// every call.
        /// </summary>
        public void _x_xx_xxxx_x___xxx_x_xx(Guid thoughtId)
        {
            Guid? lastThoughtId = _____xxx__x_xx___xxxxxxx.__xxxx_xx__x_x_x_x_xx_x();
            if (lastThoughtId != thoughtId)
            {
                Task.Run(delegate
                {
                    try
                    {
                        // The task reads the shared current data when it runs, so the thought that
                        // gets the timestamp may no longer match thoughtId.
                        __x_x__xx_x__xxx_x_x____ activeThought = _x___x___x_____x_x__x__?._x___xx___x__x________;
                        if (activeThought != null)
                        {
                            activeThought.ActivationDateTime = DateTime.UtcNow;
                        }
                        // The time recorded at 272 is taken after a 1.5-second wait, so it is
                        // later than ActivationDateTime by at least that much.
                        Thread.Sleep(1500);
                        __xx_xx_x___x_xx___x____(DateTime.UtcNow, thoughtId);
                        if (_x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__.__xx__x_xxx_xxx_xxxxxxx_)
                        {
                            __xxx_x___xx___xxxx_xx_x.___x_x_______xxx___x_(_x____x_xx____xx_____x.____xx_x_x_x__x_x_xx_._x__xxx__x_x_xxxxx_x__xx, thoughtId);
                        }
                    }
                    catch (Exception exception)
                    {
                        // Exceptions are logged with a fixed number instead of propagating, since
                        // nothing awaits the task.
                        ____x___x___x__x_xx_xx._x_______x_xx__x_xxx____(__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_x__x__xxx__x__x__xxx_xx("", "") + exception), 3448);
                    }
                });
                // The task is not awaited, so these updates usually run before the delayed
                // recording.
                _____xxx__x_xx___xxxxxxx._xxxxx___x_xxx__x____xxx(thoughtId);
                _x____x_xx____xx_____x.___x___x_x_xx____x__xxx_._xxxxx___x_xxx__x____xxx(thoughtId);
                _x____x_xx____xx_____x.__x_xx___xx__x_____xx();
            }
            _______xxx__xx__xxx___x();
        }

        /// <summary>
        /// Groups entries by lower-cased NameForSearch and only touches names shared by two or more
        /// entries. For example, "Plan" and "plan" form one group and each thought in it gets its
        /// field set, while a lone "Other" is left alone. Non-thought entries in a group keep their
        /// value.
        /// </summary>
        private void __xxx_x____x______xx(List<_____x___x__x_x__x___x> entries)
        {
            foreach (IGrouping<string, _____x___x__x_x__x___x> group in from entry in entries
                                                                        group entry by entry.__xx____xxx_xxx_____x_xx.NameForSearch.ToLower() into sameName
                                                                        where sameName.Count() > 1
                                                                        select sameName)
            {
                foreach (_____x___x__x_x__x___x entry in group)
                {
                    if (entry.__xx____xxx_xxx_____x_xx is __x_x__xx_x__xxx_x_x____ thought)
                    {
                        entry._xx__xx___x__xx___xx____ = _x_xx______xx_x_x____x_x(thought);
                    }
                }
            }
        }
    }
}
