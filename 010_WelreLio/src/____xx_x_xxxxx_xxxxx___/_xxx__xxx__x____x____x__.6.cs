/*
 * Applies an incoming change set to this instance's loaded thoughts and to the component
 * ___x__x_x__x_x_x_x__x_. It also offers thin wrappers over the static helper
 * ____x_x___x___xx___x____, which pass the instance's __xx_xx_xxxxx___xx_xxx__ value as the first
 * argument. The change handler compares each change's _xx_xx_xxx__xx_x__xx__x__x_x with that same
 * value to tell foreign changes from this instance's own. _xx_x_x_x_x_x_x____x_xx_ first refreshes
 * thought sets and the cache, then replaces, reloads or redraws the active thought, stepping back
 * through the earlier ids yielded by _xx_xx_xx_x_x___xxx_xx when it has to replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio.____xx_x_xxxxx_xxxxx___
{
    public abstract partial class _xxx__xxx__x____x____x__
    {
        /// <summary>
        /// Delegates to the static helper with this instance's __xx_xx_xxxxx___xx_xxx__ value and
        /// returns its string-typed response unchanged.
        /// </summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string> __xx_xx___xx_x_x__xxxx(WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.IAttachmentSource _xx__x_xx__xx__xx__xxxxx)
        {
            return ____x_x___x___xx___x____._xx_xx_xxxxx___xx__xx__(__xx_xx_xxxxx___xx_xxx__, _xx__x_xx__xx__xx__xxxxx);
        }
        /// <summary>
        /// Same delegation for a pair of ids, forwarded in the order they are received.
        /// </summary>
        public WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses._____xx_xxx__x__x_xx_x<string> ___xx__xxx_xxx______x(System.Guid _xx___x_xx__xx_x_xx_____, System.Guid _x_x__x___x__xx_xxxx___)
        {
            return ____x_x___x___xx___x____._xx____x_x__xxxx_x_x__xx(__xx_xx_xxxxx___xx_xxx__, _xx___x_xx__xx_x_xx_____, _x_x__x___x__xx_xxxx___);
        }
        
        /// <summary>
        /// The result depends only on whether the _xx_xxxx_xx__x__x_xx_xx_ lookup succeeds. Any id
        /// it cannot resolve becomes Stub, and every other id becomes Known.
        /// </summary>
        private WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x ______xx_x_xx_xxxxxxx_xx(System.Guid _x__xxx_x__xx_x_x_xxxx_x)
        {
            #region 1. If the thought has no information, stub
            if (!_xx_xxxx_xx__x__x_xx_xx_(_x__xxx_x__xx_x_x_xxxx_x).Succeeded())
            {
                return WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Stub;
            }
            #endregion
            #region 2. We already know the thought
            return WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Known;
            #endregion
        }
        
        /// <summary>
        /// Returns early in three places: the guard, the first branch, and a null active thought.
        /// Only the path that reaches the end calls _x_____x_x___x_xxxx__x_(false).
        /// </summary>
        public void _xx_x_x_x_x_x_x____x_xx_(WelreLio._xxxxxx___xxx____xx_x__x.___xx___x__x_xx_x_____x_ _x_xxx___x_xx__x_x___)
        {
            // When the change set's _x__xxxx_______x___xxxx_ check fails, no state is touched.
            if (!_x_xxx___x_xx__x_x___._x__xxxx_______x___xxxx_())
            {
                return;
            }
            // In this mode only the listed ids are reclassified and their notes re-sent. The
            // regular change processing below is skipped even when the component is null.
            if (_x_xxx___x_xx__x_x___._xx_____x_x____xx___xx)
            {
                if (___x__x_x__x_x_x_x__x_ != null)
                {
                    ___x__x_x__x_x_x_x__x_._x___x_x_xx_x___x_x__?._____xx____xx__xx_xx___(_x_xxx___x_xx__x_x___.___xxx_xxx_xxxx__xx___x_, _x_xxx___x_xx__x_x___._x_xxxxxxx_xxx__xxx_____);
                    // Each id is classified as Stub or Known, and its notes are fetched with all
                    // three flags false and an empty pair of strings. Ids whose notes fail are
                    // passed over without error.
                    foreach (var thoughtId in _x_xxx___x_xx__x_x___._x_xxxxxxx_xxx__xxx_____)
                    {
                        var knowledge = ______xx_x_xx_xxxxxxx_xx(thoughtId);
                        var notes = _x_xxx_x_x_x_xxxx_x___(thoughtId, knowledge, false, false, false, _xx__x_xxxxx_x_x_____x_x("", ""));
                        if (notes.Succeeded())
                        {
                            WelreLio.____xx_x_xxxxx_xxxxx___.__xxx____xx_x_____xx___._xxxxx_x_x_x_xx__xx__xxx.___x_x_xxxxxx_xx_xxxxxx(__xx_xx_xxxxx___xx_xxx__, thoughtId, knowledge, notes.Notes);
                        }
                    }
                }
                return;
            }

            var changes = _x_xxx___x_xx__x_x___.__xxxx___x__x_xxxx_xx;

            // Two similarly spelled properties are used here. Filtering is on
            // _xx_xx_xxx__xx_x__xx__x__x_x, and the id taken is __xx_xx_xxx__xx_x__xx__x__x_x.
            var foreignIds = changes
                .Where(change => change._xx_xx_xxx__xx_x__xx__x__x_x != __xx_xx_xxxxx___xx_xxx__)
                .Select(change => change.__xx_xx_xxx__xx_x__xx__x__x_x);
            ___x__x_x__x_x_x_x__x_._x___x__xxxxxx______xx(foreignIds, false, true);

            // Only thought changes are passed on here. Non-thought changes reach the component
            // only through the foreign ids above and the active-thought checks below.
            var changedThoughtIds = changes
                .Where(change => change.IsThought)
                .Select(change => change.__xx_xx_xxx__xx_x__xx__x__x_x);
            ___x__x_x__x_x_x_x__x_.____xx_xxxxx_x_x________(changedThoughtIds);

            if (_x_xxx___x_xx__x_x___.__xxxx__x_x____xxxx_xx)
            {
                ___x__x_x__x_x_x_x__x_.__x__xx__x____x_x_____(true);
            }

            var activeThought = ___xx_xxxxxxxx_xx__x__;
            // With no active thought there is nothing to reload or navigate, so the method stops
            // before the final _x_____x_x___x_xxxx__x_ call.
            if (activeThought == null)
            {
                return;
            }

            // Union drops duplicates, so an id held by both sources is loaded once; for example
            // {A,B} and {B,C} give {A,B,C}.
            var knownIds = _xx_xx_xx_x_x___xxx_xx.__xx_xxxx___xxx____xxx__()
                .Union(_x_xxxx_x_x__xx__xx__x_.__x_x_x___xxx__x_x_x_())
                .ToList();
            var loaded = __x____x__x___x___xx___(knownIds, _xxx____x_xx_x___xx__xx_);
            _x_x____xxxx__xx__xxx_x.__xxx__xxx__x_x_x_xx____(loaded.Thoughts);

            var cache = _x____x_x___x_x____x_x__;
            // ToArray evaluates the filter once, before the loop starts calling
            // ___xx___xx_x_x__xxx__x.
            var foreignThoughtIds = changes
                .Where(change => change.IsThought && change._xx_xx_xxx__xx_x__xx__x__x_x != __xx_xx_xxxxx___xx_xxx__)
                .Select(change => change.__xx_xx_xxx__xx_x__xx__x__x_x)
                .ToArray();
            foreach (var thoughtId in foreignThoughtIds)
            {
                // A foreign thought is reloaded only when the cache check on a one-element array
                // of its id returns true. An exception of type _xxx_xx___x_xxxx__xx_x__ from the
                // reload is swallowed, so one failing id does not stop the remaining ones.
                if (cache.___xx_xxxx__xx_x__x____(new[] { thoughtId }))
                {
                    try
                    {
                        ___xx___xx_x_x__xxx__x(thoughtId, false, false);
                    }
                    catch (WelreLio._xxxxxx___xxx____xx_x__x._xxx_xx___x_xxxx__xx_x__)
                    {
                    }
                }
            }

            // Removed thought ids come from ____xxx_xxx_xx_xx_x_x__, not from the main change
            // list.
            var removedThoughtIds = _x_xxx___x_xx__x_x___.____xxx_xxx_xx_xx_x_x__
                .Where(change => change.IsThought)
                .Select(change => change.__xx_xx_xxx__xx_x__xx__x__x_x);
            ___xxx_x____xx_xx__xx_x_(removedThoughtIds);

            if (_x_xxx___x_xx__x_x___._x____x____x_x_x_xxx)
            {
                _xxxxxx_x__xxxxxxxx_xxx_.__x_x_xx__x_xxx_x____xx_ = _x_x_x_____xx_xxxx_xxxxx._x_x__x_xx__xxxx__x__x_;
                _xx____x____x____x___xx();
            }

            // Runs only when the component's ___xxx___x__xx_x_x_x___x holds an id other than the
            // active thought's. The single | evaluates both counts, and the component receives the
            // active thought if it changed with source Remote or if any non-thought change names
            // it.
            if (___x__x_x__x_x_x_x__x_.___xxx___x__xx_x_x_x___x.HasValue
                && ___x__x_x__x_x_x_x__x_.___xxx___x__xx_x_x_x___x != activeThought.Id)
            {
                bool activeChangedRemotely = changes.Count(change => change.__xx_xx_xxx__xx_x__xx__x__x_x == activeThought.Id) != 0
                    && _x_xxx___x_xx__x_x___.___xxxx_x_x_x__x___ == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_xx______x_xx__x_xx___.Remote;
                bool activeLinksChanged = changes.Count(change => !change.IsThought && change.__xx_xx_xxx__xx_x__xx__x__x_x == activeThought.Id) != 0;
                if (activeChangedRemotely | activeLinksChanged)
                {
                    ___x__x_x__x_x_x_x__x_._x_xx__xxx_x__x_____(activeThought);
                }
            }

            // activeUpdated needs a Remote-sourced thought change on the active id. activeReplaced
            // needs a thought change on the active id whose _xx_xx_xxx__xx_x__xx__x__x_x differs
            // from this instance's value, whatever its source. Replacement takes priority over
            // update in the branches below.
            bool activeUpdated = changes.Any(change => change.IsThought && change.__xx_xx_xxx__xx_x__xx__x__x_x == activeThought.Id)
                && _x_xxx___x_xx__x_x___.___xxxx_x_x_x__x___ == WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._x_xx______x_xx__x_xx___.Remote;
            bool activeReplaced = changes.Any(change => change.IsThought && change.__xx_xx_xxx__xx_x__xx__x__x_x == activeThought.Id && change._xx_xx_xxx__xx_x__xx__x__x_x != __xx_xx_xxxxx___xx_xxx__);
            var stubIds = _x_xxx___x_xx__x_x___.____xxx_xxx_xx_xx_x_x__
                .Where(change => change.IsThought)
                .Select(change => change.__xx_xx_xxx__xx_x__xx__x__x_x)
                .ToList();
            var knownChangedIds = changes
                .Where(change => change.IsThought)
                .Select(change => change.__xx_xx_xxx__xx_x__xx__x__x_x)
                .ToList();

            // Known entries for changed ids come first, then Stub entries for removed ids, so an
            // id in both lists yields two entries in that order. If both lists are empty, nothing
            // is sent.
            if (stubIds.Any() || knownChangedIds.Any())
            {
                var entries = new List<WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx>();
                foreach (var thoughtId in knownChangedIds)
                {
                    entries.Add(new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx(thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Known, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_._xxxxx___xxx___x__xx));
                }
                foreach (var thoughtId in stubIds)
                {
                    entries.Add(new WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___._xxxxx_xxx__x_xxxx_xx(thoughtId, WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_.__xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.Stub, WelreLio.____xx_x_xxxxx_xxxxx___.__xxx__x__x_xx_xx___.__x_x__x___xxx__xx__x_._xxxxx___xxx___x__xx));
                }
                ___x__x_x__x_x_x_x__x_._x___x_x_xx_x___x_x__?.__xxx_xx_x_x____xxxxxxxx(entries);
            }

            if (activeReplaced)
            {
                Guid? previousId;
                // Steps back past ids whose lookup fails and stops at the first resolvable id that
                // no change in this set touches, or when no earlier id remains. Example: if X is
                // touched by a change and Y is untouched and resolvable, the loop passes X and
                // navigates to Y.
                while (true)
                {
                    _xx_xx_xx_x_x___xxx_xx.___x__xx__xx_xxx___x_xx();
                    previousId = _xx_xx_xx_x_x___xxx_xx._x_x_xxxx_xxx_x_xx__x_xx();
                    if (previousId.HasValue && !_xx_xxxx_xx__x__x_xx_xx_(previousId.Value).Succeeded())
                    {
                        continue;
                    }
                    if (!previousId.HasValue || changes.Count(change => change.__xx_xx_xxx__xx_x__xx__x__x_x == previousId.Value) == 0)
                    {
                        break;
                    }
                }
                // If no earlier id is found, navigation falls back to
                // _xxxxxx_x__xxxxxxxx_xxx_._xx_xx__xxx__xx__xxx_xx.
                __xxx_x__x___x__xxx_xx__(previousId ?? _xxxxxx_x__xxxxxxxx_xxx_._xx_xx__xxx__xx__xxx_xx, true, null);
            }
            else if (activeUpdated && !_xxx____x_xx_x___xx__xx_)
            {
                // Same stepping back as above, but it stops at a resolvable id whose thought has
                // no ForgottenDateTime, whether or not a change touched it.
                Guid? previousId;
                while (true)
                {
                    _xx_xx_xx_x_x___xxx_xx.___x__xx__xx_xxx___x_xx();
                    previousId = _xx_xx_xx_x_x___xxx_xx._x_x_xxxx_xxx_x_xx__x_xx();
                    if (previousId.HasValue && !_xx_xxxx_xx__x__x_xx_xx_(previousId.Value).Succeeded())
                    {
                        continue;
                    }
                    if (!previousId.HasValue)
                    {
                        break;
                    }
                    if (!_xx_xxxx_xx__x__x_xx_xx_(previousId.Value).Thought.ForgottenDateTime.HasValue)
                    {
                        break;
                    }
                }
                __xxx_x__x___x__xxx_xx__(previousId ?? _xxxxxx_x__xxxxxxxx_xxx_._xx_xx__xxx__xx__xxx_xx, true, null);
            }
            else
            {
                // When _x__xxx__x_____xxx______ is false for the active id, the cache exists, the
                // reload succeeded and the cache check on its Data is false, the change set
                // receives _xxxxxxxxx___xx____x_x_(id, false).
                var activeResult = ___xx___xx_x_x__xxx__x(activeThought.Id, true, false);
                if (!_x_xxx___x_xx__x_x___._x__xxx__x_____xxx______(activeThought.Id)
                    && cache != null
                    && activeResult.Succeeded()
                    && !cache._x_x_xx_x__x_____xxx____(activeResult.Data))
                {
                    _x_xxx___x_xx__x_x___._xxxxxxxxx___xx____x_x_(activeThought.Id, false);
                }
                if (___x__x_x__x_x_x_x__x_ != null)
                {
                    bool refreshed = false;
                    // _xxxx__x_xx___xxxx___xx always runs. __xx_xxx_x_xxx_x____x__x runs only if
                    // the two-argument refresh did not, so at most one of these two sub-component
                    // calls happens.
                    if (_x_xxx___x_xx__x_x___._xxxxx__x________xx_x_x_)
                    {
                        ___x__x_x__x_x_x_x__x_._x___x_x_xx_x___x_x__?._____xx____xx__xx_xx___(_x_xxx___x_xx__x_x___.___xxx_xxx_xxxx__xx___x_, _x_xxx___x_xx__x_x___._x_xxxxxxx_xxx__xxx_____);
                        refreshed = true;
                    }
                    ___x__x_x__x_x_x_x__x_._xxxx__x_xx___xxxx___xx();
                    if (!refreshed)
                    {
                        ___x__x_x__x_x_x_x__x_._x___x_x_xx_x___x_x__?.__xx_xxx_x_xxx_x____x__x();
                    }
                }
            }
            // Reached only after one of the three branches has handled the active thought.
            _x_____x_x___x_xxxx__x_(false);
        }
        
        public WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_._____x___x_xx___x__x_xxx __x__x__x_xxx_x_x_____x()
        {
            // Only the Item of the helper's result is returned; the rest of that result is
            // dropped.
            return ____x_x___x___xx___x____.__x_x___x______xx__xxxxx(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx).Item;
        }
    }
}
