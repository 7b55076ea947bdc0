/*
 * Applies a batch of change notifications to this partial class's state and view. The handler at
 * 13 first checks whether the batch should be handled. A batch that is flagged one way only
 * refreshes the displayed items and reports per-entity results. Otherwise it splits the changed
 * entries into removed and kept ids and pushes each group to the object in
 * _xxxxxx_xxx_xxxxxx_x__xx. If there is an active item, the handler then reloads cached entries,
 * records removed links and attachments, and either moves to an earlier entry or reloads the
 * active one. The final call at 150 runs on every path that has an active item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_._xxx__x_x_xxx__x__xxx_x;

namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {
        public void __x_x__xx_xx_xx____x__xx(__x___xxx_x______xxxxxx_ __x__xxxxx__x_x___x____x)
        {
            // Returns before any state is touched when the batch's check fails.
            if (!__x__xxxxx__x_x___x____x.__xxxxxx_xx_x__xx__x_xxx()) return;

            // On this path only the optional member of _xxxxxx_xxx_xxxxxx_x__xx and the per-entity
            // notifications run. The removal, cache and navigation steps below are all skipped.
            if (__x__xxxxx__x_x___x____x._x_x__xx__xxxx__xx_x__x)
            {
                if (_xxxxxx_xxx_xxxxxx_x__xx is not null)
                {
                    _xxxxxx_xxx_xxxxxx_x__xx.__xx___xx__x__xx____x___?.__x__x_x__xxxx_x_xxxx(__x__xxxxx__x_x___x____x._xxx_xxx__x_xxx__x__xx, __x__xxxxx__x_x___x____x._xx_xxx_x___x_xx_x_x__x_);

                    // Each id is looked up with its kind. Only results that pass the check are
                    // forwarded with their Notes, so failed lookups produce no notification.
                    foreach (var entityId in __x__xxxxx__x_x___x____x._xx_xxx_x___x_xx_x_x__x_)
                    {
                        var entityKind = __x_xxxx_x____x___xx__(entityId);
                        var result = _xxx____x__x__xxx___xx_x(entityId, entityKind, false, false, false, "×ÏÓËÆ");
                        if (result._xxx__x_xxxx__xxxxxx_xx())
                            _xxxxx_x_x_xxx__x__x_.____xx___xx____x______xx.__x_xx________xxxxx____x(____x____x_xx_xx_x_xxx__, entityId, entityKind, result.Notes);
                    }
                }
                return;
            }

            // The flag on each entry splits the batch into two groups. Entries with the flag set
            // go to the removal call at 35, and the rest go to the call at 38.
            IEnumerable<Guid> removedIds = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Where(_ => _._x_x__xx__xx__x_xx_x_xx).Select(_ => _.__xx__xx__xxx_x__xxxx);
            _xxxxxx_xxx_xxxxxx_x__xx._____x_xxx_____xxx_x___(removedIds, false, true);

            IEnumerable<Guid> changedIds = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Where(_ => !_._x_x__xx__xx__x_xx_x_xx).Select(_ => _.__xx__xx__xxx_x__xxxx);
            _xxxxxx_xxx_xxxxxx_x__xx.__xxx__x_x_xx____xxx__(changedIds);

            if (__x__xxxxx__x_x___x____x._x______x_xx____x_____)
                _xxxxxx_xxx_xxxxxx_x__xx._xxx_xxxx__x_xxxx___x_x(true);

            // The property is read once into a local so that every later comparison with its Id
            // uses the same object.
            var ___x_xxxx____x_x_xx_xx__ = __xx_x____x_x_xxx__x__;
            if (___x_xxxx____x_x_xx_xx__ is not null)
            {
                // Union merges the two id sequences and drops duplicates before they are passed to
                // the lookup at 47.
                List<Guid> knownIds = _x____xx_xxxxx___x__x_.__xxx_xxxx_xx__xxx_x__xx().Union(__xxxxxx_xxxx___x__xx___.__x___xxx___x_x___x___x_()).ToList();
                var related = ___x__x_x__x_x_x__xxx__(knownIds, _x_x__xxx_xx_xxxxx_x___);
                __xxx_x_xx_x___x__xxx__x._x_xx__x__xxxx_x___xxx__(related.Thoughts);

                var cache = _xxxx_x_xx__xx__x___x_x_;
                // ToArray snapshots the kept ids before the loop runs. The active item is excluded
                // here because it is reloaded separately at 130.
                foreach (var changedId in __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Where(_ => !_._x_x__xx__xx__x_xx_x_xx && _.__xx__xx__xxx_x__xxxx != ___x_xxxx____x_x_xx_xx__.Id).Select(_ => _.__xx__xx__xxx_x__xxxx).ToArray())
                {
                    // An entry is reloaded only when the cache reports the id through its check.
                    // Exceptions of the caught type are swallowed, so one failing entry does not
                    // stop the others.
                    if (cache is not null && cache.__xxx_xx___xxx_____xx__(new[] { changedId }))
                    {
                        try
                        {
                            _xx_x_xx_xxxxxx___x___xx(changedId, false, false);
                        }
                        catch (______x_x_x_xx_x___xxxxx)
                        {
                        }
                    }
                }

                IEnumerable<Guid> changedAttachmentIds = __x__xxxxx__x_x___x____x._x__x___xx__xx_xx__x_x_x.Where(_ => !_._x_x__xx__xx__x_xx_x_xx).Select(_ => _.__xx__xx__xxx_x__xxxx);
                _xxx_xxxx__xxx_xxx____x(changedAttachmentIds);

                if (__x__xxxxx__x_x___x____x.__x_xx__x___xx___x___xxx)
                {
                    // The value must be assigned before the call at 71, which runs after it.
                    _x_x_xxx_x__xxxx__x____._xxx__x__x_x____xxxx_xx_ = __xxx_x_xxx___x___x_____._x_xxxxxxxxx____x_xxx_x_;
                    _xxx_xxxx__xx__x___x_x_();
                }

                Guid? currentId = _xxxxxx_xxx_xxxxxx_x__xx._xx_xxx__xx_x_xxx;
                // This block runs only when the current id is set and differs from the active
                // item's Id.
                if (currentId.HasValue && currentId != ___x_xxxx____x_x_xx_xx__.Id)
                {
                    // The active item counts as changed only if it is among the kept entries and
                    // the batch's origin is Local. Because both flags are computed beforehand, the
                    // | evaluates both sides, unlike ||.
                    bool activeChangedLocally = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Count(_ => !_._x_x__xx__xx__x_xx_x_xx && _.__xx__xx__xxx_x__xxxx == ___x_xxxx____x_x_xx_xx__.Id) != 0 && __x__xxxxx__x_x___x____x._xx____xx__x___x_xx_xxx == _xxx_xxxx_____xx__x_xx_x.Local;
                    bool activeRemoved = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Count(_ => _._x_x__xx__xx__x_xx_x_xx && _.__xx__xx__xxx_x__xxxx == ___x_xxxx____x_x_xx_xx__.Id) != 0;
                    if (activeChangedLocally | activeRemoved)
                        _xxxxxx_xxx_xxxxxx_x__xx.__x_xxxxx_x_xx___x___xx(___x_xxxx____x_x_xx_xx__);
                }

                bool activeForgotten = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Any(_ => !_._x_x__xx__xx__x_xx_x_xx && _.__xx__xx__xxx_x__xxxx == ___x_xxxx____x_x_xx_xx__.Id) && __x__xxxxx__x_x___x____x._xx____xx__x___x_xx_xxx == _xxx_xxxx_____xx__x_xx_x.Local;
                bool activeDeleted = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Any(_ => _._x_x__xx__xx__x_xx_x_xx && _.__xx__xx__xxx_x__xxxx == ___x_xxxx____x_x_xx_xx__.Id);
                List<Guid> removedAttachmentIds = __x__xxxxx__x_x___x____x._x__x___xx__xx_xx__x_x_x.Where(_ => _._x_x__xx__xx__x_xx_x_xx).Select(_ => _.__xx__xx__xxx_x__xxxx).ToList();
                List<Guid> removedLinkIds = __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Where(_ => _._x_x__xx__xx__x_xx_x_xx).Select(_ => _.__xx__xx__xxx_x__xxxx).ToList();

                // Links and attachments are combined into one list and passed in a single call,
                // and only when at least one of them was removed.
                if (removedAttachmentIds.Any() || removedLinkIds.Any())
                {
                    var removals = new List<_x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_>();
                    foreach (var linkId in removedLinkIds)
                        removals.Add(new _x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(linkId, _xxx_x___x_x__xxxx_xx_.Link, _x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_.__xx_xx_xx_____x_xxx___x));
                    foreach (var attachmentId in removedAttachmentIds)
                        removals.Add(new _x___x__xx_x_xxx_xxxxx_.__xxx_xx_x____xxxxx_(attachmentId, _xxx_x___x_x__xxxx_xx_.Attachment, _x___x__xx_x_xxx_xxxxx_.__xx__xx__x_x_xxx_x_xxx_.__xx_xx_xx_____x_xxx___x));
                    _xxxxxx_xxx_xxxxxx_x__xx.__xx___xx__x__xx____x___?._xxx_x_____xxx_x_xx_x_x(removals);
                }

                // Moves back until it reaches an entry that exists and was not removed in this
                // batch. Example: the sequence yields B, then A, and only B is among the removed
                // ids. B is skipped and the loop stops at A. If no id is left, the fallback value
                // on _x_x_xxx_x__xxxx__x____ is used.
                if (activeDeleted)
                {
                    Guid? _xx__x_xxxx_______x____;
                    while (true)
                    {
                        _x____xx_xxxxx___x__x_._xxxx____xx____x_x___x_x();
                        _xx__x_xxxx_______x____ = _x____xx_xxxxx___x__x_._x__xx_x_xxx_xxx_____x_x();
                        // An id whose lookup fails the check is skipped, and the loop steps
                        // further back.
                        if (_xx__x_xxxx_______x____.HasValue && !__xxxx___xx__xxx___xxx_x(_xx__x_xxxx_______x____.Value)._xxx__x_xxxx__xxxxxx_xx())
                            continue;
                        if (!_xx__x_xxxx_______x____.HasValue || __x__xxxxx__x_x___x____x._xxxx_x_x__xx_x___xxxx.Count(_ => _._x_x__xx__xx__x_xx_x_xx && _.__xx__xx__xxx_x__xxxx == _xx__x_xxxx_______x____.Value) == 0)
                            break;
                    }
                    __x_x___x_x_xxx__xxx__xx(_xx__x_xxxx_______x____ ?? _x_x_xxx_x__xxxx__x____.___x__xx_x___x_xx_x_xx__, true, null);
                }
                else if (activeForgotten && !_x_x__xxx_xx_xxxxx_x___)
                {
                    Guid? previousId;
                    while (true)
                    {
                        _x____xx_xxxxx___x__x_._xxxx____xx____x_x___x_x();
                        previousId = _x____xx_xxxxx___x__x_._x__xx_x_xxx_xxx_____x_x();
                        if (previousId.HasValue && !__xxxx___xx__xxx___xxx_x(previousId.Value)._xxx__x_xxxx__xxxxxx_xx())
                            continue;
                        if (!previousId.HasValue)
                            break;
                        // Stops at the first earlier entry whose Thought has no ForgottenDateTime.
                        // Entries that are still forgotten are passed over.
                        if (!__xxxx___xx__xxx___xxx_x(previousId.Value).Thought.ForgottenDateTime.HasValue)
                            break;
                    }
                    __x_x___x_x_xxx__xxx__xx(previousId ?? _x_x_xxx_x__xxxx__x____.___x__xx_x___x_xx_x_xx__, true, null);
                }
                else
                {
                    // Reached when neither earlier branch moved away, so the active entry is
                    // reloaded in place.
                    var activeEntry = _xx_x_xx_xxxxxx___x___xx(___x_xxxx____x_x_xx_xx__.Id, true, false);
                    // The batch method at 133 is called only when every condition holds. The batch
                    // must not already report the active id, the cache must exist, the reload must
                    // succeed, and the cache check on the entry's Data must return false.
                    if (!__x__xxxxx__x_x___x____x.__xxx__x_x_xxxx_x___xxxx(___x_xxxx____x_x_xx_xx__.Id) && cache is not null && activeEntry._xxx__x_xxxx__xxxxxx_xx() && !cache.__xxx_x__x_x_x_xx__xx_x(activeEntry.Data))
                    {
                        __x__xxxxx__x_x___x____x._x__xxxx_x______xxxx_xx(___x_xxxx____x_x_xx_xx__.Id, false);
                    }

                    if (_xxxxxx_xxx_xxxxxx_x__xx is not null)
                    {
                        var refreshed = false;
                        // The two refresh calls are exclusive. When the flag is set the first one
                        // runs and the one at 146 is skipped. The call at 144 runs in both cases.
                        if (__x__xxxxx__x_x___x____x.___xxxx____x__xxxxx__xxx)
                        {
                            _xxxxxx_xxx_xxxxxx_x__xx.__xx___xx__x__xx____x___?.__x__x_x__xxxx_x_xxxx(__x__xxxxx__x_x___x____x._xxx_xxx__x_xxx__x__xx, __x__xxxxx__x_x___x____x._xx_xxx_x___x_xx_x_x__x_);
                            refreshed = true;
                        }
                        _xxxxxx_xxx_xxxxxx_x__xx.___xxx_x_x_x_xxx__xx_x_();
                        if (!refreshed)
                            _xxxxxx_xxx_xxxxxx_x__xx.__xx___xx__x__xx____x___?._x_x___x__x_xx____xx();
                    }
                }

                ___x_xx_xxx_x_xxxxx__xxx(false);
            }
        }

        /// <summary>
        /// Returns the Item of the lookup keyed by the fixed member of _x_x_xxx_x__xxxx__x____.
        /// </summary>
        public WelreLio._x_x___xxx_xx___xxx__x_.__xxxxx___xxxx_xxx_xxxxx.__x_xx_x___xx_x_xx_xx__ __xxxxx_____x__x_x()
        {
            return _xxxx__x________xx___.___x_x_xx__x___xxxx__x__(_x_x_xxx_x__xxxx__x____._xx_x____x_xx_xx_x_x____).Item;
        }
    }
}
