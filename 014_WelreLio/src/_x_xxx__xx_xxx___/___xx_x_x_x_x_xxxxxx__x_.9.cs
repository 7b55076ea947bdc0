/*
 * Merges one stored record into another, renames records singly or in bulk, and finds a link by
 * its pair of endpoint ids. The merge loads source and target by Guid and gathers the source's
 * attachments, calendar events and folder paths, plus the target's attachments and notes. It
 * settles the name and, when the source is newer, three fields, then hands everything to one
 * helper. It may delete the source, then saves the target. The bulk rename calls the single rename
 * once per dictionary entry and gathers errors from the renames that report them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace WelreLio._x_xxx__xx_xxx___
{
    public partial class ___xx_x_x_x_x_xxxxxx__x_
    {
        public void ___x_x_x_xx__xxxx__x_xxx(___x_____x_xxxx__xxxxxxx brain, Guid sourceId, Guid targetId, bool deleteSource, Func<Guid, string> readNotes)
        {
            // The resolver is built from the same brain member that the attachment, event and
            // notes helpers below receive.
            __x_xxxxx_xx_xxx____xxx_.__x__xxx_xxxxxxxx_xxx_xx pathResolver = ____xxxxxx_xx_xx_x___x_._x_x__xx__x___x_xxx__xxx(brain.__x_xx_x__xxxxxx_xxx_xx);
            List<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> sourceAttachments = new List<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>();
            List<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x> calendarEvents = new List<_xxx_x_x_xxx_xxxxxxxx_x_._x___xx_x_xx_xx_x____x_x>();
            List<string> folderPaths = new List<string>();
            _xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x source = brain._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(sourceId);
            _xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x target = brain._xxx__xx_x_x_x___x._xx___xx_x______xxxx_x<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x>(targetId);
            // This replaces the empty list created above; only folderPaths keeps building up
            // across the method.
            sourceAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, source.Id, source._x_x__x_xx_xxx_x__xxx_xx).Data.Attachments;
            // When the default attachments are mixed, those of the special type are dropped, so
            // another default wins below. For defaults [special, other], Any is true, the special
            // one is removed and sourceDefault becomes the other. If every default is of the
            // special type, nothing is removed.
            if (sourceAttachments.Any((_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment) => attachment.__x__xxx_______x_____xx_ && attachment.Type != _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx))
            {
                sourceAttachments.RemoveAll((_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment) => attachment.__x__xxx_______x_____xx_ && attachment.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx);
            }
            _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ sourceDefault = sourceAttachments.FirstOrDefault((_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment) => attachment.__x__xxx_______x_____xx_);
            // Exactly one folder path is recorded for the source, and only when it has a default
            // attachment; which resolver method is used depends on that attachment's type.
            if (sourceDefault != null)
            {
                if (sourceDefault.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx)
                {
                    string path = pathResolver._x__xx_xx_x__x___xxxx_(source.Id);
                    folderPaths.Add(path);
                }
                else
                {
                    string path2 = pathResolver.__xxx_xx____xxxxx___xx__(source.Id);
                    folderPaths.Add(path2);
                }
            }
            calendarEvents = ___xx___x__x___x_x___(brain.__x_xx_x__xxxxxx_xxx_xx, source.Id, true).CalendarEvents;
            // The target's attachments are fetched with a fixed constant, whereas the source's
            // used the source's own field.
            List<_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__> targetAttachments = __x___x_xxxx_xxxxx__x_(brain.__x_xx_x__xxxxxx_xxx_xx, targetId, _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.__x_xxxx_xx___x_x_xx____).Data.Attachments;
            _xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ targetDefault = targetAttachments.FirstOrDefault((_xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ attachment) => attachment.__x__xxx_______x_____xx_);
            // If the target has no default attachment, targetNotes keeps this initial value and no
            // target path is added.
            string targetNotes = "";
            if (targetDefault != null)
            {
                // For the special type, the notes come from the caller's readNotes callback and
                // the target's folder path joins the list. For any other type, the notes come from
                // a helper keyed by the target's field, and no path is added.
                if (targetDefault.Type == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx)
                {
                    targetNotes = readNotes(targetId);
                    string targetPath = pathResolver._x__xx_xx_x__x___xxxx_(targetId);
                    folderPaths.Add(targetPath);
                }
                else
                {
                    targetNotes = __x_x__x_x__xxxx_xx_x__(brain.__x_xx_x__xxxxxx_xxx_xx, targetId, target._x_x__x_xx_xxx_x__xxx_xx).Notes;
                }
            }
            // The merged name is computed by a helper from both names, source first.
            target.Name = _x_xx_x___x__xx__xx_x__(source.Name, target.Name);
            // The comparison is strict, so equal timestamps keep the target's TypeId, Thickness
            // and third field.
            if (source.ModificationDateTime > target.ModificationDateTime)
            {
                target.TypeId = source.TypeId;
                target.Thickness = source.Thickness;
                target._x___xxxx__xx_x_xx___x = source._x___xxxx__xx_x_xx___x;
            }
            _xxx_xxx_xxx_x_x_x_x_x_x(brain, sourceId, targetId, source._x_x__x_xx_xxx_x__xxx_xx, target._x_x__x_xx_xxx_x__xxx_xx, sourceAttachments, calendarEvents, targetAttachments, readNotes, targetNotes, folderPaths, false);
            // Deletion runs before the target is saved, so a failed save below leaves the source
            // already deleted.
            if (deleteSource)
            {
                _xxx_xxx__x____xxx___xx(brain, new List<Guid> { sourceId });
            }
            try
            {
                // A failure in the save or in any of the three follow-up calls is logged with a
                // numeric code and swallowed. It is rethrown only under a debugger, so callers get
                // no sign that the merge failed.
                brain._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_(target, true, false);
                brain.____xxxx__x__x____x_x_x._xx_xxx___xx_x____x(new Guid[1] { targetId });
                brain.____xxxx__x__x____x_x_x.___xxx__xx_x___x__xx___();
                brain.____xxxx__x__x____x_x_x.__xx__xxx_xx_x_xxx_xx();
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("", "tÅµÓÉ3\tná¢"), ex), 3193);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Returns a fresh result carrying only the collected errors. An empty dictionary yields a
        /// result with no errors, and a failed rename does not stop the loop.
        /// </summary>
        public ServiceResults.__x_x_xx_x_x__x_xxxx_x_x _____x____xxxxx_xx___(___x_____x_xxxx__xxxxxxx brain, Dictionary<Guid, string> newNames)
        {
            // When this flag is false, nothing is renamed and the factory's result is returned as
            // it is.
            if (!brain.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>._xxx_x_xx_xx_x_xx_x___x();
            }
            brain._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("", ""), Array.Empty<string>());
            ServiceResults.__x_x_xx_x_x__x_xxxx_x_x result = new ServiceResults.__x_x_xx_x_x__x_xxxx_x_x();
            foreach (Guid key in newNames.Keys)
            {
                ServiceResults.__x_x_xx_x_x__x_xxxx_x_x renameResult = _xxx_x_x_xxx__xx__xxx_xx(brain, key, newNames[key]);
                if (renameResult.__x_x__x_xxxx__xxxx_____())
                {
                    result.Errors.AddRange(renameResult.Errors);
                }
            }
            return result;
        }

        /// <summary>
        /// The checks run in order: a null or whitespace name, the brain flag, then the record
        /// lookup. Each failure returns early, and the lookup's failing result is passed back
        /// unchanged.
        /// </summary>
        public ServiceResults.__x_x_xx_x_x__x_xxxx_x_x _xxx_x_x_xxx__xx__xxx_xx(___x_____x_xxxx__xxxxxxx brain, Guid thoughtId, string newName)
        {
            if (string.IsNullOrWhiteSpace(newName))
            {
                return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>.CreateError(new string[] { ___x_xx_x___x_x___xx_xx_("kML&)%=;F\u0003\u001B\u0015¯ìýçêÜ\u008CÒÔ¥è¡¹³É\u009C\u009A\u0090um|f|GN\u0012W%0\041\u0006J\u0017\u0017\r¦ÞñïöÁßÂÙ\u00AD¸\u009D»\u008C\u008D", "\u0096géF\u009B¼") });
            }
            if (!brain.__x_xx_x__xxxxxx_xxx_xx.__xx____x_xx_xxx__xxx___)
            {
                return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>._xxx_x_xx_xx_x_xx_x___x();
            }
            ServiceResults.__x_x_xx_x_x__x_xxxx_x_x thoughtResult = ___x_x__xx__xxx______x(brain, thoughtId);
            if (!thoughtResult.Succeeded())
            {
                return thoughtResult;
            }
            _xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought = thoughtResult.Thought;
            // The name is normalized before the comparison, so the stored value and the equality
            // test both use the normalized form.
            newName = __x_xxxxx__xxx__x_____._x_xx_xx_x__x_xx____x(newName);
            // string.Equals is ordinal and case-sensitive. An unchanged name returns success
            // without the notifications, the save or the event below.
            if (thought.Name.Equals(newName))
            {
                return ServiceResults.__x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
            }
            string oldName = thought.Name;
            brain._x_____xxxxxx_x___xxx___(___x_xx_x___x_x___xx_xx_("\n\u0008\t\u001BUÐìþöóÀøÛÕ´¯§¢", ""), Array.Empty<string>());
            brain.__x__xx__x_______xxx__xx._x_xxxx___xx_xx_xx_xxx_x.___x__x___xxx___xx_xxx__(__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x._x_xxx__x__xxxxx_xxxx(thought.Id));
            brain.__x__xx__x_______xxx__xx.__xxx_xx__xxxx______xxxx(thought, _xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
            thought.Name = newName;
            try
            {
                brain._xxx__xx_x_x_x___x.__x_x__x__xxxx_xxxxx_(thought, true, false);
                ___xxxxx_xxx___x__xxx(brain, (_xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx)thought, _xxx_x_x_xxx_xxxxxxxx_x_._xxx_xx_xxxxx____x___x.____x__x____x__x_x__x.ChangedName, oldName, newName);
                brain.__x__xx__x_______xxx__xx._xxxx_xxxxx__xxx_xx_____(thought, _xxx_x_x_xxx_xxxxxxxx_x_.__xx_____x__x_xx__x_xx__.Update);
                brain.____xxxx__x__x____x_x_x.__xxxxx_____xx_x_x__xxx(new Guid[1] { thoughtId });
                brain.____xxxx__x__x____x_x_x._xx____xxx___x__x___x_();
                return ServiceResults.__x_x_xx_x_x__x_xxxx_x_x._xxxx____x_x______x_(thought);
            }
            catch (Exception ex)
            {
                __xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_.__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("S\u001FK", ""), ex), 3257);
                if (Debugger.IsAttached)
                {
                    throw;
                }
            }
            // This is reached only when an exception was caught with no debugger attached; it
            // returns an error with a null message list.
            return ServiceResults.ServiceResultBase<ServiceResults.__x_x_xx_x_x__x_xxxx_x_x>.CreateError((List<string>)null);
        }

        /// <summary>
        /// Matching depends on order: (A, B) does not find a link stored as (B, A). Returns null
        /// when nothing matches, and SingleOrDefault throws InvalidOperationException if more than
        /// one link matches.
        /// </summary>
        private Guid? FindLinkId(List<_xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x> links, Guid thoughtIdA, Guid thoughtIdB)
        {
            _xxx_x_x_xxx_xxxxxxxx_x_.___xxx__xx_x_x_x_xxxx_x link = (from candidate in links
                                                                  where candidate.ThoughtIdA == thoughtIdA && candidate.ThoughtIdB == thoughtIdB
                                                                  select candidate).SingleOrDefault();
            if (link == null)
            {
                return null;
            }
            return link.Id;
        }
    }
}
