/*
 * Part of an abstract class that reacts to a batch of thought changes by keeping its view, image
 * cache and current position in step with them. The change handler returns at once when the batch
 * fails its check. Otherwise it takes one of two paths. One path refreshes only the notes of each
 * changed id. The other refreshes the thought lists, loads the thoughts both id sources name and
 * reloads stored changes, then decides whether to stay on the current thought or step away from
 * it. The one-line members pass work to a shared helper field and give it the same instance field
 * as their first argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._x____xx_x__x_____x__ {
    public abstract partial class __xx__x__xx____x__xx_x {
        /// <summary>
        /// Delegates to the shared helper field, passing the instance context field first and the
        /// attachment source unchanged.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string> __xxx___xx_xxxxx_xxxx__x(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.IAttachmentSource ____xxxx_x__x_xxxxx___) => this.__x__x_x____x__x__x_xx_x.__xxxxxx_xxxxxx__xx__(this._x_x_xxxxx_xx___x_x_____, ____xxxx_x__x_xxxxx___);
        /// <summary>
        /// Same delegation as the member above, but keyed by two Guids that are forwarded in the
        /// order received.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx._xx__x_x__x___x____x<string> _x_xxxxxxxx_xx_____xx__(Guid _xx_x___x_xx_____xx_x_x_, Guid ___x___xx_xxx_x_x___x___) => this.__x__x_x____x__x__x_xx_x._xx__x__xx_xx_x__(this._x_x_xxxxx_xx___x_x_____, _xx_x___x_xx_____xx_x_x_, ___x___xx_xxx_x_x___x___);
        /// <summary>
        /// Returns ThoughtArchived when the lookup for the id fails its check, and Thought
        /// otherwise, so an id that does not resolve is treated as archived.
        /// </summary>
        private WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ _xx_x_xx__xxxxxxxx____xx(Guid _____x_x___x_x__xxx___x_) {
            if (!(__x_xxx_x_xxx___x_x_xx_(_____x_x___x_x__xxx___x_).___x__x____x__x_xxx_x___())) {
                return WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.ThoughtArchived;
            }

            return WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Thought;
        }
        public void _x___x_xxx_xx_x_x____xx_(WelreLio._xx_xx_x___xxx_x_xx__.__x__xxxx_xxx____x_xxxx_ _xxx_____xxxx_xxxx_____x) {
            // A batch that fails its check is ignored, with no refresh of any kind.
            if (!_xxx_____xxxx_xxxx_____x._xxx_x_x__x______x___()) {
                return;
            }
            // When this flag is set only notes are refreshed; thought lists, the image cache and
            // the current position are left as they are.
            if (_xxx_____xxxx_xxxx_____x.__xxx_xx___xx__x_x__x__x) {
                // Without the view field nothing on this path runs, including the per-id note
                // updates below.
                if (this.__x_xxx_x__x_x__x_x_ is not null) {
                    // The null-conditional call skips this refresh when the sub-object is absent,
                    // but the loop below still runs.
                    this.__x_xxx_x__x_x__x_x_.__x_x___x___xx_xxx_?._xx_xx__xxxx_xx____xxx_x(_xxx_____xxxx_xxxx_____x.___xx_xx__x_x__xxx______, _xxx_____xxxx_xxxx_____x.__x_____xxxxxx___x_x_x__);
                    foreach (var xxx__x____x_xxx_x_xx__ in _xxx_____xxxx_xxxx_____x.__x_____xxxxxx___x_x_x__)
                    {
                        // The kind is resolved per id, so one batch can mix live and archived
                        // entries.
                        var _______xxxxxxxxx_x_x_x = _xx_x_xx__xxxxxxxx____xx(xxx__x____x_xxx_x_xx__);
                        // The fetch has images, all media and size reduction turned off, and only
                        // the Notes of its result are used.
                        var xximages = ____xx____xxxxxxxx___xx_(xxx__x____x_xxx_x_xx__,
                            _______xxxxxxxxx_x_x_x,
                            includeImages: false,
                            includeAllMedias: false,
                            reduceSize: false,
                            __x_xxxx____xxxxxx____x_("Íååýì", "Ëû'\u0094"));
                        // Ids whose fetch fails the check are skipped without any call.
                        if (xximages.___x__x____x__x_xxx_x___())
                        {
                            WelreLio._x____xx_x__x_____x__._x_xx_x_xxxxx_x_x__x_x_._x_x_xx__x__x_x__xxx_.______x_xxx____x___x__(this._x_x_xxxxx_xx___x_x_____,
                                xxx__x____x_xxx_x_xx__,
                                _______xxxxxxxxx_x_x_x,
                                xximages.Notes);
                        }
                    }
                }
            }
            else
            {
                // Entries equal to the static sentinel field are excluded, and the remaining
                // thought ids go to the view with the flags false and true.
                var _x_xx___x_xxx__x_xxx = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Where(xxx__x____x_xxx_x_xx__ => xxx__x____x_xxx_x_xx__ != x_________xxx_xxxx_x__x_xx._xx___x_x_xxxx_x__xx).Select(xxx__x____x_xxx_x_xx__ => xxx__x____x_xxx_x_xx__.Thought.Id);
                this.__x_xxx_x__x_x__x_x_.__x___x_x__xxx_________(_x_xx___x_xxx__x_xxx, false, true);
                // The same filter feeds a second view call.
                var x_xxx___x_xxx__x_xx = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Where(xxx__x____x_xxx_x_xx__ => xxx__x____x_xxx_x_xx__ != x_________xxx_xxxx_x__x_xx._xx___x_x_xxxx_x__xx).Select(xxx__x____x_xxx_x_xx__ => xxx__x____x_xxx_x_xx__.Thought.Id);
                this.__x_xxx_x__x_x__x_x_._x_xxxxx___x_xx_x____x(x_xxx___x_xxx__x_xx);
                // cacheCommon: true is passed only when the batch sets this flag.
                if (_xxx_____xxxx_xxxx_____x.___xxx___x__x_____x_xx)
                {
                    this.__x_xxx_x__x_x__x_x_._x__xx__x_x___xx_xxxxxx(cacheCommon: true);
                }
                // Everything after this needs a current thought; with none, the handler ends here
                // and skips the final call at the bottom.
                var currentThought = this.__x_xx_x________xx__x_x_;
                if (currentThought is not null)
                {
                    var currentThoughtId = ((WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x_x_x________x__x____)currentThought).Id;
                    // Union drops duplicates, so an id present in both sources is loaded once.
                    var xx_______xx__xx____x__ = Enumerable.ToList(Enumerable.Union<Guid>(this.____x__xxxxxxxx__xxxx_xx._x_x_x_x__xx_x_x___xx(), this._xx_xxx__x_xx_x______._________xxxxxx_x_xxxxx_()));
                    var loadedThoughts = __xxx_xxxx__x_x_x__x__xx(xx_______xx__xx____x__, this.______x__xx__xx___xx__x_);
                    __xx_x__xxx_x__xx_xxx_x.__xx_________x___xxxx_xx(loadedThoughts.Thoughts);
                    var thoughtStore = this._xxx_x__xx_____xx_x;
                    // ToArray takes the filtered ids before the loop starts, so each id is visited
                    // once.
                    foreach (Guid x__x_x_x_xxxx_x_xx_x__ in _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Where(xxx__x____x_xxx_x_xx__ => !_xxx_x__xx_____xx_x.__xx_x___xxxx______xx_(xxx__x____x_xxx_x_xx__)).Select(xxx__x____x_xxx_x_xx__ => xxx__x____x_xxx_x_xx__.Thought.Id).ToArray())
                    {
                        // The store is asked about one id at a time, wrapped in a one-element
                        // array.
                        if (thoughtStore._xxxx_x_xx_xxx__xx____(new[] { x__x_x_x_xxxx_x_xx_x__ }))
                        {
                            // A failure of this exception type for one id is swallowed so the
                            // remaining ids are still reloaded.
                            try
                            {
                                ______x_x_xxxx___x_x_x__(x__x_x_x_xxxx_x_xx_x__, false, false);
                            }
                            catch (WelreLio._xx_xx_x___xxx_x_xx__._x_xx_xx__xx____x______)
                            {
                            }
                        }
                    }

                    // Ids from the batch's other change collection that the store's method does
                    // not match are passed on together.
                    IEnumerable<Guid> x_x__x__xxxxxx_xxx__ = _xxx_____xxxx_xxxx_____x._x_x____xxx____x_x_xx_x.Where(xxx__x____x_xxx_x_xx__ => !_xxx_x__xx_____xx_x.__xx_x___xxxx______xx_(xxx__x____x_xxx_x_xx__)).Select(xxx__x____x_xxx_x_xx__ => xxx__x____x_xxx_x_xx__.Thought.Id);
                    _xx_xxx__xxxxxx_xxxx(x_x__x__xxxxxx_xxx__);
                    // When set, a property is copied from another field and a follow-up call runs
                    // before navigation is considered.
                    if (_xxx_____xxxx_xxxx_____x._xxx___xx_xx_x__xx____x)
                    {
                        this.__x_x_x_x_x_x___x_xx._____x__xx_xxxxxx_x___ = this.__xxx_xxxx__xx__x_x__x_.__x_x_x__xxx___xx__xxx_x;
                        this.__x__xx_xxxxxxx___xxx_xx();
                    }

                    Guid? activeThoughtId = this.__x_xxx_x__x_x__x_x_.___xx__x_xx_xxx_x__xx_x_;
                    // Acts only when the view has an active id and it differs from the current
                    // thought's id.
                    if (activeThoughtId.HasValue && activeThoughtId != currentThoughtId)
                    {
                        // changedBySource needs both a change for the current thought and a Remote
                        // source; forgottenHere needs only a change for it carrying a
                        // ForgottenDateTime, whatever the source.
                        bool changedBySource = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Count(change => change.Thought.Id == currentThoughtId) != 0
                                               && _xxx_____xxxx_xxxx_____x.____xxxxx_x_xx____x_xxx_ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xxxxxxx_xxx____x.Remote;
                        bool forgottenHere = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Count(change => change.Thought.Id == currentThoughtId && change.Thought.ForgottenDateTime.HasValue) != 0;
                        if (changedBySource || forgottenHere)
                        {
                            // Either condition passes the current thought back to the view.
                            this.__x_xxx_x__x_x__x_x_.___x___x_xxxx_xxxxxxxxx(currentThought);
                        }
                    }

                    // Unlike forgottenHere, this also requires the Remote source.
                    bool currentForgotten = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Any(change => change.Thought.Id == currentThoughtId && change.Thought.ForgottenDateTime.HasValue)
                                            && _xxx_____xxxx_xxxx_____x.____xxxxx_x_xx____x_xxx_ == WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xx___xxxxxxx_xxx____x.Remote;
                    // Removed means the batch touches the current thought and its lookup now fails
                    // the check.
                    bool currentRemoved = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Any(change => change.Thought.Id == currentThoughtId && !__x_xxx_x_xxx___x_x_xx_(currentThoughtId).___x__x____x__x_xxx_x___());
                    // Only changes whose thought has an icon or image are collected, from the
                    // archived and the main collections separately.
                    List<Guid> archivedImageIds = _xxx_____xxxx_xxxx_____x._x_x____xxx____x_x_xx_x.Where(change => change.Thought.IconOrImage != null).Select(change => change.Thought.Id).ToList();
                    List<Guid> imageIds = _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Where(change => change.Thought.IconOrImage != null).Select(change => change.Thought.Id).ToList();
                    // Example: two main ids with images and one archived id give three entries,
                    // the first two of kind Thought and the last ThoughtArchived, all with the
                    // same third value.
                    if (archivedImageIds.Any() || imageIds.Any())
                    {
                        var cacheEntries = new List<WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x>();
                        foreach (Guid imageId in imageIds)
                        {
                            cacheEntries.Add(new WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(imageId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Thought, WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.___x_x__xx__x_x__xx_x_x));
                        }
                        foreach (Guid archivedImageId in archivedImageIds)
                        {
                            cacheEntries.Add(new WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__x___x__x_________xxx_x(archivedImageId, WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.ThoughtArchived, WelreLio._x____xx_x__x_____x__.__x__xxxx_x_xx__x_xxxxx_.__xx__x_____xxxx_xx__x__.___x_x__xx__x_x__xx_x_x));
                        }
                        // The null-conditional skips the cache call when the sub-object is
                        // missing.
                        this.__x_xxx_x__x_x__x_x_.__x_x___x___xx_xxx_?._x_x__x___x_x_x___x_x_(cacheEntries);
                    }

                    if (currentRemoved)
                    {
                        Guid? nextThoughtId;
                        // Steps back through the history field until it yields no id, or a
                        // resolved id that is not in this batch. Unresolved ids are skipped.
                        // Example: stepping gives B, which does not resolve, then A, which is in
                        // the batch, then C, which is not, so it stops at C.
                        while (true)
                        {
                            this.____x__xxxxxxxx__xxxx_xx.__xxxxxxx_______xxxxx___();
                            nextThoughtId = this.____x__xxxxxxxx__xxxx_xx._x______xxx_x_____x_xx_x();
                            if (nextThoughtId.HasValue && !__x_xxx_x_xxx___x_x_xx_(nextThoughtId.Value).___x__x____x__x_xxx_x___())
                            {
                                continue;
                            }
                            if (!nextThoughtId.HasValue || _xxx_____xxxx_xxxx_____x.__xx_____x_____x_x_x____.Count(change => change.Thought.Id == nextThoughtId) == 0)
                            {
                                break;
                            }
                        }
                        // With no id left, the fallback id field is used instead.
                        __xxx__x_______x_x___xx_(nextThoughtId ?? this.__x_x_x_x_x_x___x_xx._xx____xx_x_xx_xx___, true, null);
                    }
                    else if (currentForgotten && !this.______x__xx__xx___xx__x_)
                    {
                        Guid? previousThoughtId;
                        // Reached only when the current thought was forgotten remotely and the
                        // instance flag is false. Stepping stops at the first resolved id whose
                        // thought has no ForgottenDateTime, or when no id is left. Unresolved ids
                        // are skipped.
                        while (true)
                        {
                            this.____x__xxxxxxxx__xxxx_xx.__xxxxxxx_______xxxxx___();
                            previousThoughtId = this.____x__xxxxxxxx__xxxx_xx._x______xxx_x_____x_xx_x();
                            if (previousThoughtId.HasValue && !__x_xxx_x_xxx___x_x_xx_(previousThoughtId.Value).___x__x____x__x_xxx_x___())
                            {
                                continue;
                            }
                            if (!previousThoughtId.HasValue)
                            {
                                break;
                            }
                            if (!__x_xxx_x_xxx___x_x_xx_(previousThoughtId.Value).Thought.ForgottenDateTime.HasValue)
                            {
                                break;
                            }
                        }
                        // Falls back to the same id field as the removed branch when stepping
                        // yields nothing.
                        __xxx__x_______x_x___xx_(previousThoughtId ?? this.__x_x_x_x_x_x___x_xx._xx____xx_x_xx_xx___, true, null);
                    }
                    else
                    {
                        // The current thought is neither removed nor forgotten, so it stays and
                        // its data is fetched again with the first flag true.
                        var currentData = ______x_x_xxxx___x_x_x__(currentThoughtId, true, false);
                        // The batch's setter is called with false only when the batch's getter
                        // returns false for the current id, the store exists, the data passes its
                        // check, and the store does not match that data.
                        if (!_xxx_____xxxx_xxxx_____x._xx_xxx_xx__xx__xx___xx_(currentThoughtId) && thoughtStore is not null && currentData.___x__x____x__x_xxx_x___() && !thoughtStore._xx_x___xxx_xx_x_x__xxx_(currentData.Data))
                        {
                            _xxx_____xxxx_xxxx_____x._xx_xxx_xx___xxx_x_x___x(currentThoughtId, false);
                        }
                        if (this.__x_xxx_x__x_x__x_x_ != null)
                        {
                            // notesRefreshed makes exactly one of the two note refreshes run: the
                            // full one before the view refresh when the batch flag asks for it, or
                            // the parameterless one after it.
                            bool notesRefreshed = false;
                            if (_xxx_____xxxx_xxxx_____x.__xxx__xxx______x____xx)
                            {
                                this.__x_xxx_x__x_x__x_x_.__x_x___x___xx_xxx_?._xx_xx__xxxx_xx____xxx_x(_xxx_____xxxx_xxxx_____x.___xx_xx__x_x__xxx______, _xxx_____xxxx_xxxx_____x.__x_____xxxxxx___x_x_x__);
                                notesRefreshed = true;
                            }
                            this.__x_xxx_x__x_x__x_x_._xx_xx_x__xxx___xxxxx__x();
                            if (!notesRefreshed)
                            {
                                this.__x_xxx_x__x_x__x_x_.__x_x___x___xx_xxx_?.__xxxx_x___xx_xx_x__x();
                            }
                        }
                    }

                    // Runs once after whichever of the three branches was taken, with false.
                    ___xxxx_x_x___xxxx_x___(false);
                }
            }
        }
        /// <summary>
        /// Passes a property of the same field that supplies the fallback id to the helper, and
        /// returns only the Item of the result.
        /// </summary>
        public WelreLio._xx_xx_x___xxx_x_xx__._x_x__x_xxx__x_xxxx_x__.____xxxx_xxx_xxxxxx_x_ __x_x__x_xxx____xx_xx() => this.__x__x_x____x__x__x_xx_x.____x__xx___xxx_x_xx__x_(this.__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_).Item;

    }
}
