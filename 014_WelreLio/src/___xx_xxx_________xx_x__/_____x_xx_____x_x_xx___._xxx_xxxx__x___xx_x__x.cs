/*
 * Partial-class methods that work on thoughts reached through the object passed as each method's
 * first argument. A recursive search over child links decides whether a thought can reach its own
 * id again. Public operations change a thought's activation time, the access type of several
 * thoughts, a thought's label, or its picture file. The label, access-type and picture operations
 * first check a flag on that object and return a failure result when it is off. All the public
 * operations return a failed lookup's result as is, save with `__________x__xx_xxxxxxx`, and on an
 * exception log it and return a generic failure, rethrowing only while a debugger is attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

using WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;
using WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_;

using WelreLio._xxx__xxx__xx__x__x_xxxx;

namespace WelreLio.___xx_xxx_________xx_x__
{
    public partial class _____x_xx_____x_x_xx___
    {
        /// <summary>
        /// Only thoughts whose Kind is Type or Tag are accepted. The search uses the thought's own
        /// id as both target and start, so it returns true only when some chain of child links from
        /// the thought leads back to the thought itself.
        /// </summary>
        private bool _xx______xx___xxxx_xx___(____xxxxx_xxxx_____xxx __x__xx_x_x_x_xx_xx__xx, _xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x ___xxxx__x_x_x_x_x_xxxx_)
        {
            // Any other kind throws, with the kind appended to the message.
            if (___xxxx__x_x_x_x_x_xxxx_.Kind != _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Type && ___xxxx__x_x_x_x_x_xxxx_.Kind != _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Tag)
                throw new Exception(__x_xxxx___x_xxxxx_xx__x("eiEYFm((;24\u0017D:\u0011\u0011â\u00AD÷úÌÇßÃ\u009E§©ó", "") + string.Format("{0}", ___xxxx__x_x_x_x_x_xxxx_.Kind));

            // A fresh set per top-level call, shared by every level of the recursion, so each id
            // is expanded at most once and a loop of links cannot recurse forever.
            HashSet<Guid> visited = new HashSet<Guid>();
            // The first id is the target that is looked for, the second is the node expanded
            // first; here both are the same thought.
            return __x_xxxxxx__xx___xxx____(__x__xx_x_x_x_xx_xx__xx, ___xxxx__x_x_x_x_x_xxxx_.Id, ___xxxx__x_x_x_x_x_xxxx_.Id, visited, ___xxxx__x_x_x_x_x_xxxx_.Kind);
        }

        /// <summary>
        /// Depth-first search. It returns true as soon as any id reached from the start, directly
        /// or through further children, equals the target.
        /// </summary>
        private bool __x_xxxxxx__xx___xxx____(____xxxxx_xxxx_____xxx _____xx___x_x__x_xxx_x_x, Guid _xxxxxx___x_x_x___xxxxx, Guid _x_x_x__x__xx_x_xx_x_xxx, HashSet<Guid> _x_x_xxxx__x__x_x_xx__x, _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx _xx_x______x_xx___x__x__)
        {
            // The kind is checked again at every level, although it is passed down unchanged from
            // the caller.
            if (_xx_x______x_xx___x__x__ != _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Type && _xx_x______x_xx___x__x__ != _xx_xxxx___xx_x____xxx_._x_xxx_x_x__x_xx_x_x_xx.Tag)
                throw new Exception(__x_xxxx___x_xxxxx_xx__x("\u0018\u0013ïì¯õüÊÅÝÍà¥«õ", "z\u008A\u0012\\y") + string.Format("{0}", _xx_x______x_xx___x__x__));

            // Marked before its children are fetched, so a child that links back to this node is
            // skipped further down.
            _x_x_xxxx__x__x_x_xx__x.Add(_x_x_x__x__xx_x_xx_x_xxx);

            // Asks only for category children: parents and tag branches are excluded, so the walk
            // goes downward only.
            _____xxxxx____x_x_____x_.____xx_x_x_xxxx___xxx<HashSet<Guid>> found = _x_xx_xx_xxx__xx_x_x_x_(_____xx___x_x__x_xxx_x_x, _x_x_x__x__xx_x_xx_x_xxx, includeCategoryParents: false, includeCategoryChildren: true, includeTagBranches: false);

            // A failed lookup is logged and makes this branch count as not found. A caller one
            // level up then goes on with its remaining children rather than ending the search.
            if (!found.___x_x_x_______x_x_x_x__())
            {
                ___x_xx_xx__xxxxxx___.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("=äüÝóñÅß×Ý\u0094¯¡\u00A0»\u008B\u009E¸\u009Cs'htuOOU\u0018Y)?t", "m\u0010\"Úóþ") + string.Format("{0}", _x_x_x__x__xx_x_xx_x_xxx) + __x_xxxx___x_xxxxx_xx__x("\\®ªøÿñÉßÝÕ¥é±¹ºÅ\u008D\u0080\u0089wdyyy\u0005B\\N)!!1}\r\u0018R\rèâüð²\u0083þÙÑÌæ¾¼´\u0097\u0085\u0094×\u0090iy4sCY@RPk", "")));

                return false;
            }

            HashSet<Guid> foundIDs = found.Item;
            
            // A node without children ends its branch.
            if (foundIDs.Count == 0)
                return false;

            // All direct children are checked for the target before any of them is expanded, so a
            // direct hit needs no deeper recursion.
            if (foundIDs.Contains(_xxxxxx___x_x_x___xxxxx))
                return true;

            foreach (Guid childID in foundIDs)
            {
                // For example, with A linking to B and B linking to A, and A as target: A is
                // marked and B is found; B is expanded and marked, its child A is the target, and
                // the search returns true before this skip is ever needed.
                if (_x_x_xxxx__x__x_x_xx__x.Contains(childID))
                    continue;

                // The same visited set goes down, so ids expanded under one sibling are skipped
                // under the next.
                if (__x_xxxxxx__xx___xxx____(_____xx___x_x__x_xxx_x_x, _xxxxxx___x_x_x___xxxxx, childID, _x_x_xxxx__x__x_x_xx__x, _xx_x______x_xx___x__x__))
                    return true;
            }

            return false;
        }

        // Set the activation date and time of the given thought.
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x _x__x_x___xx_xx_xxxxx___(___xxxxx__xxx___x_x___xx __x_xx____x_x_xxxxx, Guid ___xx___xxxxxx_x__x_x__x, DateTime _xx__xxx____x_x_x_x_x___)
        {
            // Looks up the thought by id; the result carries either the thought or the failure.
            WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x found = _xxx_xx_x___x__x______x_(__x_xx____x_x_xxxxx, ___xx___xxxxxx_x__x_x__x);

            // The failed lookup result goes back to the caller unchanged.
            if (!found.___x_x_x_______x_x_x_x__())
                return found;

            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought = found.Thought;

            // The new time is set on the loaded object before saving and is not restored if the
            // save throws.
            thought.ActivationDateTime = _xx__xxx____x_x_x_x_x___;

            try
            {
                // Saved without refreshCombined or reload, unlike the label and access-type saves
                // below. This method does not check the flag tested first by the others, and it
                // does not record a change.
                __x_xx____x_x_xxxxx.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, refreshCombined: false, reload: false, unloadAfter: false);

                // Success wraps the updated thought.
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x.__xx____xx_x_x__xx___xxx(thought);
            }
            catch (Exception e)
            {
                // Logged; outside a debugger execution falls through to the generic failure below.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u000ELþ", "ÉexÍuª)\tx"), e));

                // Pass the exception to the debugger if it is attached.
                if (Debugger.IsAttached)
                    throw;
            }

            // Reached only after a caught exception.
            return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x>.__xx_xx_xx___x_x_xx_x_();
        }

        // Set the access type of the given thoughts.
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx _x___xxx_xxx_xxx__xxx_(___xxxxx__xxx___x_x___xx _xxx__xxx____x_xx_xx, List<Guid> _xxx_xx_xx__x___xx_xx__x, int _xxxx_xx___xx_xxx_xx_xx)
        {
            // The same flag check as the label and picture operations, answered with a different
            // failure factory than the one used after exceptions.
            if (!_xxx__xxx____x_xx_xx._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>._xx_xx__x_x_x_xxx_x__xx_();

            // Duplicate ids in the list collapse in the set; the lookup's errors are passed on if
            // it fails.
            WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_.__xx_x__x__x__xx__x___ found = __xx_xx_x___x__xxx_(_xxx__xxx____x_xx_xx._xx___xxx_x_x__xxx__x_x_, new HashSet<Guid>(_xxx_xx_xx__x___xx_xx__x), true);

            if (!found.___x_x_x_______x_x_x_x__())
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_(found.Errors);

            // Only the thoughts whose access type actually changes.
            IEnumerable<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x> changed = found.Thoughts.Where(candidate => !candidate.ACType.Equals(_xxxx_xx___xx_xxx_xx_xx));

            // The filter is deferred, so the Count here, ElementAt below and the loop each rerun
            // it over found.Thoughts. With no thought to change, success is returned before any
            // message, save or record.
            int count = changed.Count();
            switch (count)
            {
                case 0:
                    // Nothing is saved or recorded on this path.
                    return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
                case 1:
                    // For a single thought the message gets its Name and the text for the new
                    // access type.
                    _xxx__xxx____x_xx_xx.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("ê¨©»õ±\u008C\u0084£\u0096ixssVhST[6?\u0007#\u0011\r", "À\\RPQ\u000B"), changed.ElementAt(0).Name, _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("\u009D¡²²Êª\u0091\u009Ad{|BdTN", ""), _xxxx_xx___xx_xxx_xx_xx, false));
                    break;
                default:
                    // For several thoughts the message omits names and only carries the text for
                    // the new access type.
                    _xxx__xxx____x_xx_xx.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("", "¥\u008CS5Jc"), _x_x_xx___xxx_x_x_x___.GetText(__x_xxxx___x_xxxxx_xx__x("²\u0080\u0091\u0093*JqzET]aE3/", ""), _xxxx_xx___xx_xxx_xx_xx, false));
                    break;
            }

            try
            {
                // Each thought is yielded before its ACType is changed, so the filter still lets
                // it through.
                foreach (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought in changed)
                {
                    // Per thought: a call with its id, a pre-update call, the change, a save, a
                    // change record, then a post-update call.
                    _xxx__xxx____x_xx_xx.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(WelreLio.___xx_xxx_________xx_x__.__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(thought.Id));
                    _xxx__xxx____x_xx_xx.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);

                    // The old value is kept so the record below can show both old and new as
                    // strings.
                    int previousAccessType = thought.ACType;
                    thought.ACType = _xxxx_xx___xx_xxx_xx_xx;

                    // Saved with refreshCombined so combined data is refreshed; no reload.
                    _xxx__xxx____x_xx_xx.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, refreshCombined: true, reload: false, unloadAfter: false);

                    _x_xxxxx_xx__xx_____x_xx(_xxx__xxx____x_xx_xx, thought, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedThoughtAccessType, previousAccessType.ToString(), _xxxx_xx___xx_xxx_xx_xx.ToString());

                    _xxx__xxx____x_xx_xx.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);
                }

                // Called with every requested id, including ones whose access type did not change.
                _xxx__xxx____x_xx_xx.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(_xxx_xx_xx__x___xx_xx__x.ToArray());

                // Success carries no value.
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx.__x_xxx_______x_x_x_xx_x(null);
            }
            catch (Exception e)
            {
                // A failure partway leaves the earlier thoughts in the loop already saved and
                // recorded.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("\u0012@\n", "\u001A?r\u009D®Õ|"), e));

                // Pass the exception to the debugger if it is attached.
                if (Debugger.IsAttached)
                    throw;
            }

            return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x__x__xx__xxxx___xxx>.__xx_xx_xx___x_x_xx_x_();
        }

        // Overwrite the given plain thought with the given label.
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x ___xxx_xx______xxxxxxxx(___xxxxx__xxx___x_x___xx ____x__xxx___xx___xxxxx, Guid _x_xx__xx__x____xxx_x__, string _xx____xx____xxxx____)
        {
            // Guarded by the same flag as the access-type and picture operations.
            if (!____x__xxx___xx___xxxxx._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x>._xx_xx__x_x_x_xxx_x__xx_();

            // The thought is found the same way as for the activation time.
            WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x found = _xxx_xx_x___x__x______x_(____x__xxx___xx___xxxxx, _x_xx__xx__x____xxx_x__);

            if (!found.___x_x_x_______x_x_x_x__())
                return found;

            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x thought = found.Thought;

            // The incoming label is replaced by the result of this call before it is compared or
            // stored.
            _xx____xx____xxxx____ = _xxxx____xxxx_xxx__x_x_x.___xxx_x_xxx__x___xx__x(_xx____xx____xxxx____);

            // If the label doesn't change, nothing to do.
            if (thought.Label != null && thought.Label.Equals(_xx____xx____xxxx____))
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x.__xx____xx_x_x__xx___xxx(thought);

            // The message is issued only when the label will actually change.
            ____x__xxx___xx___xxxxx.____x_x__x_x_x__x_x___x(__x_xxxx___x_xxxxx_xx__x("ûÛØ¬ä\u0082½«²\u0085\u009B\u008EdbeT~DHX", "1²&¤"));

            // The same calls surround the edit as in the access-type loop.
            ____x__xxx___xx___xxxxx.__xxx____x_xxxx__x__x__.__xx_xx___x_x_x_._xx___xxx_x______x_xxxx_(WelreLio.___xx_xxx_________xx_x__.__x___xx_x_x_____x_xx._x_xx__x__xxx_x____xx___._xx_x_x_x_x_x_xx_x_x___x(thought.Id));

            ____x__xxx___xx___xxxxx.__xxx____x_xxxx__x__x__._xxx______x_xxx_x_xx_xx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);

            // Change the label.
            string previousLabel = thought.Label;
            // An empty label is stored as null. A thought with a null label still goes through
            // saving when the new label is empty, since the check above needs a non-null current
            // label.
            if (string.IsNullOrEmpty(_xx____xx____xxxx____))
                thought.Label = null;
            else
                thought.Label = _xx____xx____xxxx____;

            // Save changes to database
            try
            {
                // Unlike the access-type save, this one also reloads the thought.
                ____x__xxx___xx___xxxxx.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, refreshCombined: true, reload: true, unloadAfter: false);

                // The record holds the old label and the value actually stored, which may be null.
                _x_xxxxx_xx__xx_____x_xx(____x__xxx___xx___xxxxx, thought, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x_x_xxx___xx_xx_x__._x_xxxxx____xx_xx____xx.ChangedLabel, previousLabel, thought.Label);

                ____x__xxx___xx___xxxxx.__xxx____x_xxxx__x__x__._xxxxx__xxx__xx___xxxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(thought, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_.__xxx_____xxxx_xx_x___x.Update);

                // Only this thought's id is passed on after saving.
                ____x__xxx___xx___xxxxx.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new Guid[] { _x_xx__xx__x____xxx_x__ });

                // Success wraps the thought as saved.
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x.__xx____xx_x_x__xx___xxx(thought);
            }
            catch (Exception fe)
            {
                // Logged with the exception; outside a debugger the generic failure follows.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("ö¤æ", ";ÐÄ¼\np"), fe));

                // Pass the exception to the debugger if it is attached.
                if (Debugger.IsAttached)
                    throw;
            }

            return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x>.__xx_xx_xx___x_x_xx_x_();
        }

        // Replace the picture of the given thought with the file at the given filepath.
        // An empty filepath removes the current picture.
        public WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x _xx_x_xx_x_x_xx_xx(___xxxxx__xxx___x_x___xx ___xxx__xx__xxx____xx, Guid _xxx_x______xx__xx__xxx_, string __x_x_x___xxxxx___x_x_x_)
        {
            // Without the flag no picture is read, removed or copied.
            if (!___xxx__xx__xxx____xx._xx___xxx_x_x__xxx__x_x_._____x__xxxxx__x____)
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x>._xx_xx__x_x_x_xxx_x__xx_();

            WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_x_______xx_xxx_____x found = _xxx_xx_x___x__x______x_(___xxx__xx__xxx____xx, _xxx_x______xx__xx__xxx_);

            // A failed lookup is replaced by a fixed error code and message rather than passed on.
            if (!found.___x_x_x_______x_x_x_x__())
            {
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x>.__xx_xx_xx___x_x_xx_x_(
                    WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xx__x_xxxxx_____xx_xx._x__xxxx_x_xxxx__x_xxxx, __x_xxxx___x_xxxxx_xx__x("", "ß\u0013c\r !_`Ðø\"w"));
            }

            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x found2 = found.Thought;
            // Only the first related record of the picture type counts as the current picture; any
            // further ones are left alone.
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx currentPicture = ___xxx__xx__xxx____xx.__xxxx___x___xx_xxx_x___.___x__xxx__xxxx__x_____(_xxx_x______xx__xx__xxx_)
                            .FirstOrDefault(r => r.Type == WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x__xx__x_xx__xxxx_x___x);

            // An empty or null path means removal: the current picture is deleted if present, and
            // success with a null path is returned even when there was none.
            if (string.IsNullOrEmpty(__x_x_x___xxxxx___x_x_x_))
            {
                // No new picture given, meaning that we delete the old one instead.
                if (currentPicture != null)
                {
                    _xx______x__xx__xxx__x(___xxx__xx__xxx____xx, currentPicture, true, true);
                }
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x.______xxx_x_x_____xxxx__(null);
            }

            // [__x_x_x___xxxxx___x_x_x_] is guaranteed to be non-null at this point.
            if (!File.Exists(__x_x_x___xxxxx___x_x_x_))
            {
                // A missing source file fails before anything is deleted or copied.
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x>.__xx_xx_xx___x_x_xx_x_(new string[] {
                    __x_xxxx___x_xxxxx_xx__x("ÉÿñÁ\u008BÖÖ¥´î»³\u0097Ê\u0094\u0080itz;", "")
                });
            }

            // The file exists, so we can add it.

            FileInfo fileInfo = new FileInfo(__x_x_x___xxxxx___x_x_x_);

            // Obtained from the same member the flag checks use; it computes storage paths for
            // picture records.
            WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x._xx__xxxx__x__x_x___x_xx FileUpdater = ___xxx_xx_x__x___xx__xx.____xx___xx___xxx_xxxx__(___xxx__xx__xxx____xx._xx___xxx_x_x__xxx__x_x_);

            // The current picture's storage path, or null when the thought has no picture.
            string filepath2 = currentPicture != null ? FileUpdater._xxxx__x_x__x_x_x____x_x(currentPicture) : null;

            if (filepath2 != null)
            {
                // The same path by exact string comparison means the file is already in place, so
                // it is returned without copying.
                if (filepath2 == __x_x_x___xxxxx___x_x_x_)
                {
                    return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x.______xxx_x_x_____xxxx__(filepath2);
                }

                // A different current picture is deleted before the new one is added.
                _xx______x__xx__xxx__x(___xxx__xx__xxx____xx, currentPicture, true, true);
            }

            // Path.GetExtension keeps the leading dot and gives an empty string when the file has
            // none.
            string extension = Path.GetExtension(__x_x_x___xxxxx___x_x_x_);

            // The stored name is a fixed prefix plus the source extension, so a file ending in
            // .png gets that prefix followed by .png.
            string res = WelreLio.___xx_xxx_________xx_x__.__xx__xxx_xx_x_xxxxx___x.___x____xx__xx___x_xx__x._____xxxxx__x___xxx_xxx_ + extension;

            // The new record holds the source file's size in bytes, the current UTC time and the
            // picture type, and uses the stored name in two places.
            WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx picture = new WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx(___xxx__xx__xxx____xx.___xxxx__xxx___xx_xx_x, _xxx_x______xx__xx__xxx_, WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_.__x_xx_x____xxxxx__x__xx, res, res, fileInfo.Length, new DateTime?(DateTime.UtcNow), WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x__xxxxx___x____x___xxx._x__xx__x_xx__xxxx_x___x, 0);

            // The destination is derived from the new record, so it does not depend on the source
            // file's name.
            string filepath3 = FileUpdater._xxxx__x_x__x_x_x____x_x(picture);
            // CreateDirectory does nothing when the folder already exists.
            Directory.CreateDirectory(Path.GetDirectoryName(filepath3));

            // Copy file
            File.Copy(__x_x_x___xxxxx___x_x_x_, filepath3);

            // File.Copy above does not overwrite: an existing destination throws IOException, and
            // since that is outside the try it reaches the caller. Only after the copy is the
            // record added.
            __xx_xx__x_xx_xx___x__(___xxx__xx__xxx____xx, picture, true, null, false, "");

            try
            {

                // The thought itself, not the picture record, is saved with refresh and reload.
                ___xxx__xx__xxx____xx.__xxxx___x___xx_xxx_x___.__________x__xx_xxxxxxx<WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._xxx_x__x_x_x_____xx__x>(found2, refreshCombined: true, reload: true, unloadAfter: false);

                ___xxx__xx__xxx____xx.__xx____x___xx__xx_x___._xx_xx_x_xx___x_xx_xx_(new Guid[] { _xxx_x______xx__xx__xxx_ });

                // Success carries the destination path the file was copied to.
                return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x.______xxx_x_x_____xxxx__(filepath3);
            }
            catch (Exception fe)
            {
                // The log message includes the thought's id and the exception text.
                ___x_xx_xx__xxxxxx___._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(__x_xxxx___x_xxxxx_xx__x("", "") + string.Format("{0}", found2.Id) + __x_xxxx___x_xxxxx_xx__x("\\Y", "È\u001BÓº=\u009F\u009B") + string.Format("{0}", fe) + __x_xxxx___x_xxxxx_xx__x(";", "gGR\u0014\u008Cø+ÔÍ")));

                // Pass the exception to the debugger if it is attached.
                if (Debugger.IsAttached)
                    throw;
            }

            // Reached only after a caught exception; the copied file and the added record remain
            // in place.
            return WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._____xx_xxxxxxx__x__xx<WelreLio.___xx_xxx_________xx_x__._____xxxxx____x_x_____x_._x_xxx__x___xx________x>.__xx_xx_xx___x_x_xx_x_();

        }
    }
}
