/*
 * Applies the result of an update, passed in as one object, to the window. It refreshes the
 * selection, loads the thoughts that must be present, runs per-id work for newly active entries,
 * and then decides which thought to activate. A search-only update takes an early branch and
 * returns. Everything else after the selection changes runs only when the _xxxx_xx____x_xxx_xx
 * field is set, and its Id is the reference for each focus decision. The second method returns the
 * Item of a lookup keyed by a value on _xx_x_xx___xx____xxxxx.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._____x__x__x__xxx_______;

namespace WelreLio._xx_x_____x___x
{
    public partial class _xx_xx_x_xxx_xxxxxxxxxx
    {
        /// <summary>
        /// Does nothing unless the argument's _x__x__x_xxxx_xxx____x check passes. Selection
        /// changes are applied before loading and activation, so the later steps see the updated
        /// selection.
        /// </summary>
        public void ___xx_xxx_x____xx_xxx___(_______xx__xxx___xx_xxx _xxxxx__x___x___x___x__x)
        {
            if (!_xxxxx__x___x___x___x__x._x__x__x_xxxx_xxx____x())
                return;

            // When this flag is set, only search-related state is refreshed and the method
            // returns, so nothing is loaded or activated for this update.
            if (_xxxxx__x___x___x___x__x._xxx___x__x__x___xxxxx_)
            {
                if (Selection != null)
                {
                    Selection._x_xx__x__x_xx__x__x_xxx?._x_____xx_x_xxxxx_xxxxxx(_xxxxx__x___x___x___x__x.__x_x__xxx____xxx_x__x__,
                        _xxxxx__x___x___x___x__x.__x______xxx__xxxx__x_x);
                    // Each entry is parsed against its own target with all three options off and a
                    // pair built from two empty strings. Entries whose parse fails are skipped and
                    // not reported.
                    foreach (var p in _xxxxx__x___x___x___x__x.__x______xxx__xxxx__x_x)
                    {
                        var target = __xxxxx_x_xxx_x__xxx___(p);
                        var parseSearchResult =
                            __x_xxx_x__xx_xxx__x_xxx(p, target, false, false, false, ___xxx_xxx____xxxxx____("", ""));
                        if (parseSearchResult.IsSuccess())
                            __x_x___x___xxx_x_x_xxxx._xxx___x_x__x_x_xx_xxx_._xxxx__xx__xx_x_xx___x__(___x__x_xxxx__x__xxx__x_, p, target,
                                parseSearchResult.Notes);
                    }
                }

                return;
            }

            // Local ids are selected and dummy ids are passed on separately. When Selection is
            // null, the null-conditional operator skips both calls.
            var localIds = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Where(IsLocal).Select(z => z.ThoughtId);
            Selection?.Select(localIds, false, true);
            var dummyIds = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Where(IsDummy).Select(z => z.ThoughtId);
            Selection?.__x____xxxx_x___x___x__x(dummyIds);
            if (_xxxxx__x___x___x___x__x._xxx_______xxx_x__xxxxx_)
                Selection?._xx__x_xx_x_x__xx_x__x(true);
            // Copied into a local so the same object is used for the later comparisons even if the
            // field is reassigned during the calls below.
            var activeThoughtUpdateSentinel = _xxxx_xx____x_xxx_xx;
            if (activeThoughtUpdateSentinel != null)
            {
                // Union yields distinct ids, so an id found in both lists is requested only once
                // when the data object is built.
                var idsToEnsureAreLoaded = _xx_xxxxxxx_x__xx___x.___xx_x____xxx_xxxx_x_x()
                    .Union(__xxx__x____xx__x_.__x_xxx_x_xx___xx_xx_x()).ToList();
                var dataTransferObject = _xxxxx__xxx_xx_xx__xx_xx(idsToEnsureAreLoaded, __xx__xxx______x_xx_____);
                __x____x__xxx__xx_x__x_._x_xxx_x_x_xx_xx___x_xx(dataTransferObject.Thoughts);
                var processMessages = ____x__xx__x_xxxxxx_x;
                // ToArray takes a snapshot of the ids before the loop calls out, so the source is
                // not enumerated while those calls run.
                foreach (var id2 in _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Where(z => z.IsNewActiveThought)
                             .Select(z => z.ThoughtId).ToArray())
                {
                    // When processMessages exists, any id it rejects is skipped. When it is null,
                    // every new active id is processed.
                    if (processMessages != null && !processMessages.__x_____x__xx_x___x_(new[] { id2 }))
                        continue;
                    // Failures of type ___x_xx_xx________x__xx_ are swallowed, so one failing id
                    // does not stop the remaining ones.
                    try
                    {
                        ____x_xx_xx__xx_x_xx___(id2);
                    }
                    catch (___x_xx_xx________x__xx_)
                    {
                    }
                }

                var ids = _xxxxx__x___x___x___x__x._x_x__x_xx_xx_xxx_x_x_xx.Where(z => z.IsGotoActiveThought)
                    .Select(z => z.ThoughtId);
                _xxx_xx_x__xx_x__x_xxx_(ids);
                if (_xxxxx__x___x___x___x__x.__x__x_x____x_xx__xxx__)
                {
                    _xx_x_xx___xx____xxxxx._______xx__xxx__xxx__x = _xx___x____xxx_xxx__x._x__xx_xxx_x____xx__x_x;
                    ____xxxxxxx_x___xx_xxx_();
                }

                var focusedId = Selection?._x_______x__x_xx_x_xxx_x;
                // Only a focused id other than the sentinel's is reconsidered. For example, if
                // there is a self-removed entry and the mode is Replace, or if there is any
                // replace entry, Selection's __x__x_xx_____x_xxxxx_x_ is called with the sentinel.
                if (focusedId.HasValue && focusedId.Value != activeThoughtUpdateSentinel.Id)
                {
                    var isThoughtSeemsToBeDeleted = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Count(z => z.IsSelfRemoved) != 0
                                                    && _xxxxx__x___x___x___x__x.___x___x_xx_x_x__x__x__ ==
                                                    __xxxx___x_xx___x_xx_xx_.___xxxx___x___x__x_xx___.Replace;
                    var isReplaceOtherThought = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Count(z => z.IsReplace) !=
                                                0;
                    if (isThoughtSeemsToBeDeleted || isReplaceOtherThought)
                        Selection.__x__x_xx_____x_xxxxx_x_(activeThoughtUpdateSentinel);
                }

                var isReplacingFocused = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Any(z => z.IsReplace) &&
                                         _xxxxx__x___x___x___x__x.___x___x_xx_x_x__x__x__ ==
                                         __xxxx___x_xx___x_xx_xx_.___xxxx___x___x__x_xx___.Replace;
                var isDetaching = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Any(z => z.IsDetached);
                var removes = _xxxxx__x___x___x___x__x._x_x__x_xx_xx_xxx_x_x_xx.Where(z => z.IsSelfRemoved)
                    .Select(z => z.ThoughtId).ToList();
                var replacedIds = _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Where(z => z.IsReplace)
                    .Select(z => z.ThoughtId).ToList();
                // Replace entries are added before remove entries, so the list passed on keeps
                // that order. Both kinds use the same ___xx__xxxx__x_xxx_x__xx value.
                if (removes.Count() > 0 || replacedIds.Count() > 0)
                {
                    var entries = new List<__x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx>();
                    foreach (var id3 in replacedIds)
                        entries.Add(new __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(id3,
                            __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Replace,
                            __x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.___xx__xxxx__x_xxx_x__xx));
                    foreach (var id4 in removes)
                        entries.Add(new __x_xxx___x____x__xx_xxx.___xxxxx__xx_x_x_x__x_xx(id4,
                            __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_.Remove,
                            __x_xxx___x____x__xx_xxx.___xx__xx_xxxx__xxx_.___xx__xxxx__x_xxx_x__xx));
                    Selection?._x_xx__x__x_xx__x__x_xxx?.__x_x_x__x__x_x_x__x__x(entries);
                }

                // Detaching takes priority over replacing. The replacing branch also requires
                // __xx__xxx______x_xx_____ to be false.
                if (isDetaching)
                {
                    Guid? selectedThoughtId;
                    // Each pass calls __xx__x_x____xxxx_xx_xx and then reads a candidate. A
                    // candidate that FindThought cannot resolve is skipped and the loop tries
                    // again. The loop ends on null or on a candidate that is not among the
                    // detached entries, so it depends on each call moving to a different
                    // candidate.
                    while (true)
                    {
                        _xx_xxxxxxx_x__xx___x.__xx__x_x____xxxx_xx_xx();
                        selectedThoughtId = _xx_xxxxxxx_x__xx___x._xxx__x_x__x_xx__xx_x_();
                        if (selectedThoughtId != null &&
                            !FindThought(selectedThoughtId.Value).IsSuccess())
                            continue;
                        if (selectedThoughtId == null ||
                            _xxxxx__x___x___x___x__x._x_x___x_x_xxx_xxxxxxxx.Count(z => z.IsDetached && z.ThoughtId == selectedThoughtId) == 0)
                            break;
                    }

                    // A null candidate falls back to the __x_xx_x____xxxx__x____x value.
                    ActivateThought(selectedThoughtId ?? _xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x);
                }
                else if (isReplacingFocused && !__xx__xxx______x_xx_____)
                {
                    Guid? selectedThoughtId;
                    // Steps through candidates the same way as the detaching loop, but a
                    // resolvable candidate is accepted only when its ForgottenDateTime is unset.
                    while (true)
                    {
                        _xx_xxxxxxx_x__xx___x.__xx__x_x____xxxx_xx_xx();
                        selectedThoughtId = _xx_xxxxxxx_x__xx___x._xxx__x_x__x_xx__xx_x_();
                        if (selectedThoughtId != null &&
                            !FindThought(selectedThoughtId.Value).IsSuccess())
                            continue;
                        if (selectedThoughtId == null ||
                            !FindThought(selectedThoughtId.Value).Thought.ForgottenDateTime.HasValue)
                            break;
                    }

                    ActivateThought(selectedThoughtId ?? _xx_x_xx___xx____xxxxx.__x_xx_x____xxxx__x____x);
                }
                else
                {
                    // Called with the sentinel's Id and true. The result is used only in the check
                    // below.
                    var buffer = ____x_xx_xx__xx_x_xx___(activeThoughtUpdateSentinel.Id, true);
                    // All four conditions must hold: the argument's check for the Id fails,
                    // processMessages exists, the buffer call succeeded, and processMessages
                    // rejects the buffer's Data. Only then is ___x__x_xxxxxx____x___xx called with
                    // that Id and false.
                    if (!_xxxxx__x___x___x___x__x.__xx_x_x__xxxxx____x___(activeThoughtUpdateSentinel.Id) &&
                        processMessages != null && buffer.IsSuccess() &&
                        !processMessages._xxx__x_x___xx_xx____(buffer.Data))
                        _xxxxx__x___x___x___x__x.___x__x_xxxxxx____x___xx(activeThoughtUpdateSentinel.Id, false);
                    if (Selection != null)
                    {
                        var reset = false;
                        // reset records whether the search state was re-applied here. If it was,
                        // the second call after _xx_xx__xx_x___xxx___xx_ is skipped.
                        if (_xxxxx__x___x___x___x__x.____x_x_____xx___x_x___x)
                        {
                            Selection._x_xx__x__x_xx__x__x_xxx?._x_____xx_x_xxxxx_xxxxxx(_xxxxx__x___x___x___x__x.__x_x__xxx____xxx_x__x__,
                                _xxxxx__x___x___x___x__x.__x______xxx__xxxx__x_x);
                            reset = true;
                        }

                        Selection._xx_xx__xx_x___xxx___xx_();
                        if (!reset)
                            Selection._x_xx__x__x_xx__x__x_xxx?._x__xx___x__xx_____xx_x();
                    }
                }

                // Runs after whichever of the three activation branches was taken, but only when
                // the sentinel is set.
                ___xx__xx____x__x_x_x__(false);
            }
        }

        /// <summary>
        /// Looks up the entry keyed by ____xxx______x_xx______x and returns its Item.
        /// </summary>
        public _xxx_x__x___xxxx__x_xx_._x_x____xxxxx__xx_xx__xx _xx_x___x___xxx__x_xx__()
        {
            return _x_x___xxxx_xxxx_xx___.___x___xxxx_xx___x____x_(_xx_x_xx___xx____xxxxx.____xxx______x_xx______x).Item;
        }
    }
}
