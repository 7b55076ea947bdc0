/*
 * Navigates between thoughts and links and loads their data, first from a local cache and then
 * from a remote call, writing what it finds back to the cache. A history item is routed by its
 * kind: a thought item goes straight to ___xxxx_x_x__xx__x____, while a link item is resolved
 * first and then followed to one of its end thoughts. ___xxxx_x_x__xx__x____ loads data through
 * __xx___xxx______x____x_, records history, replaces the current data in __x_x_x__xx_____x___x and
 * signals listeners. The flags _x___xxxxxxxx_xxxxx_x___ and _x__x__xxx_x_x__x_xx_xx_ are shared
 * state that both the link path and the thought path read and reset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using WelreLio._______xx_x___x_x_____x;
using WelreLio._x__x_xx_x_____x_x_xxx_xx;
using WelreLio._x__xx_____x____xx_xx_x_._x_______xx_xx__x___xxxx;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__;
using WelreLio._xx__xx__xxx__x___x_x_;
using WelreLio._xxxxx_xxxx__x_xx____x;
using WelreLio._xxxxx_xxxx__x_xx____x._x_xxxxxxxxxx__xxxx__xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x___x_x_x__x___x_xxxxx;

namespace WelreLio._x__xx_____x____xx_xx_x_
{
    public abstract partial class ____x_____xx_x_x_xx___xx
    {
        /// <summary>
        /// For a thought item, returns true only when the thought is found and its Kind is not
        /// Form; for a link item, only when the link resolves through the cache-backed lookup; any
        /// other kind returns false.
        /// </summary>
        public bool __x_x_x_x_xx___________x(__x_xxxx_xxxxx_xx_x_xxx_ item)
        {
            if (item._xx_xxx_xx__x__xxx___x == ____xx_x__x_xx__xx______.Thought)
            {
                var x = ____x__xxxxxx___x_xxx(item._x_x_x_____x________xxx).Thought;
                return x != null && x.Kind != ___x_x____xxxxx__x_x_x_x.Form;
            }
            if (item._xx_xxx_xx__x__xxx___x == ____xx_x__x_xx__xx______.Link)
            {
                return _x_x__x_xx___x__xx___xxx(item._x_x_x_____x________xxx, true).Link != null;
            }

            return false;
        }
        /// <summary>
        /// Wraps the source's Id and type in a history item with a fixed third argument and routes
        /// it through the history-item overload.
        /// </summary>
        public void __xxxx__x_xx_x_xxx_xx_x_(IAttachmentSource source)
        {
            __xxxx__x_xx_x_xxx_xx_x_(
                new __x_xxxx_xxxxx_xx_x_xxx_(
                    source.Id, source._xx__xxx_x_xx__x_xxxx__,
                    _x_xxx__xx_______xx_x_xx.___xx_xx_xxxxx_x_xx_xx_x));
        }
        public void __xxxx__x_xx_x_xxx_xx_x_(ISearchableEntity entity)
        {
            // Only Thought and Link entities are navigated; entities of any other type are ignored
            // without error.
            if (entity.SearchableEntityType is __xxx___xxxxxxxx_x__x_xx.Thought ||
                entity.SearchableEntityType is __xxx___xxxxxxxx_x__x_xx.Link)
            {
                __xxxx__x_xx_x_xxx_xx_x_(new __x_xxxx_xxxxx_xx_x_xxx_(
                    entity.Id, entity.SearchableEntityType,
                    _x_xxx__xx_______xx_x_xx.___xx_xx_xxxxx_x_xx_xx_x));
            }
        }
        public void __xxxx__x_xx_x_xxx_xx_x_(__x_xxxx_xxxxx_xx_x_xxx_ item)
        {
            if (item._xx_xxx_xx__x__xxx___x == ____xx_x__x_xx__xx______.Thought)
            {
                ___xxxx_x_x__xx__x____(item._x_x_x_____x________xxx);
                return;
            }

            if (item._xx_xxx_xx__x__xxx___x == ____xx_x__x_xx__xx______.Link)
            {
                // A link that cannot be resolved throws with the link id rather than returning
                // quietly.
                var d = _x_x__x_xx___x__xx___xxx(item._x_x_x_____x________xxx).Link ??
                        throw new ____________xx_xx_x__xx(item._x_x_x_____x________xxx);
                // Links of kind Neuron are not navigated at all.
                if (d.Kind == ____xxx__xx_x_xxxxxx_xx.Neuron)
                {
                    return;
                }

                Guid pathEndThought;
                // Thought B is loaded only when one of the two flags calls for checking it. It is
                // always the B end, whichever end is followed later.
                if (_x___xxxxxxxx_xxxxx_x___ is false || _x__x__xxx_x_x__x_xx_xx_)
                {
                    var t = ____x__xxxxxx___x_xxx(d.ThoughtIdB).Thought;

                    if (_x___xxxxxxxx_xxxxx_x___ is false)
                    {
                        // With the first flag off, a forgotten thought B adds the item to history
                        // and switches that flag on before navigating.
                        if (t.ForgottenDateTime.HasValue)
                        {
                            __xx__x_x___xxx_x__xxxx_._xx__x__x__x__xxxx_xx_x_(item);
                            _x____xx__x_x_xxx__x___(true);
                        }
                    }

                    // With the second flag on, a thought B whose ACType is 1 adds the item to
                    // history and switches that flag off.
                    if (_x__x__xxx_x_x__x_xx_xx_ && t.ACType is 1)
                    {
                        __xx__x_x___xxx_x__xxxx_._xx__x__x__x__xxxx_xx_x_(item);
                        ___x__x_x____x_x__xx____(false);
                    }
                }

                // IsAttachmentTo links are followed to thought B and every other meaning to
                // thought A; for a link from A to B meaning IsAttachmentTo, navigation lands on B.
                pathEndThought = d.Meaning is ___x_xxxxx__x_x_x_x_x_x.IsAttachmentTo ? d.ThoughtIdB : d.ThoughtIdA;
                // If the chosen end is already the current entity, the item goes to a different
                // history method and nothing is reloaded. The null-forgiving operator assumes the
                // current entity is set here.
                if (pathEndThought == _xx__xx_xxxxx__x_xxx__x!.Id)
                {
                    __xx__x_x___xxx_x__xxxx_._x_xxxxxx____x_xxx_x__x(item);
                    return;
                }

                // Only non-attachment links add the item to history before navigation.
                if (d.Meaning is not ___x_xxxxx__x_x_x_x_x_x.IsAttachmentTo)
                {
                    __xx__x_x___xxx_x__xxxx_._xx__x__x__x__xxxx_xx_x_(item);
                }

                ___xxxx_x_x__xx__x____(pathEndThought);
            }
        }
        public void ___xxxx_x_x__xx__x____(
            Guid thoughtId, bool notify = true, __x_xxxx_xxxxx_xx_x_xxx_? historyItem = null)
        {
            // Exits at once when the static check returns true, before any loading or state
            // change.
            if (__x_xx_x_x____xx______.___xxx___x_____xxxxxxx__())
                return;

            // Navigating to the thought that is already current, with data loaded and the cache
            // check passing, does nothing.
            if (__x_x_x__xx_____x___x != null && _xx__xx_xxxxx__x_xxx__x != null &&
                _xx__xx_xxxxx__x_xxx__x.Id == thoughtId &&
                __xxxx_x_x_______x_xx_x_.__x_x___xxxx_______x_xx_(thoughtId, true))
            {
                return;
            }

            // Whether the load marks the thought as current comes from the history object's
            // property.
            var r = __xx___xxx______x____x_(thoughtId, __xx__x_x___xxx_x__xxxx_.__xxx____xxx_x__x_);

            // On a failed load it returns before any state changes, so history and the current
            // data stay as they were.
            if (!r._x___xxx_x_x__x_x_x__x_()) 
            {
                return;
            }

            if (__xx__x_x___xxx_x__xxxx_ != null)
            {
                // When the caller gives no history item, a Thought item with the default source
                // value is built.
                historyItem ??= new __x_xxxx_xxxxx_xx_x_xxx_(thoughtId, ____xx_x__x_xx__xx______.Thought,
                    _x_xxx__xx_______xx_x_xx.____xx___x__xx_xxx_xx_);
                __xx__x_x___xxx_x__xxxx_._x_xxx__xx_x_x_xxx___x_x(historyItem);
                __xx__x_x___xxx_x__xxxx_._xxx____x____x__x__xx_x(thoughtId);
            }

            // Called with the Thought type only when both static flags are false.
            if (__x_xx__xxxxx__xxxx_xx__.__xxx_____x__xx_xxx__xx is false && _xx__xxx_x__x_x___x___x_.__x__xx_x_x_xxx__xx____x is false)
            {
                _xxx__x__x_xxx_x___xxxx(thoughtId, ____xx_x__x_xx__xx______.Thought);
            }

            // The loaded data replaces the current data unconditionally here, unlike the loader,
            // which does so only when the id matches the current entity.
            __x_x_x__xx_____x___x = r.Data;

            // These two checks repeat the link path's rules on the loaded thought: forgotten with
            // the first flag off switches that flag on, and ACType 1 with the second flag on
            // switches it off.
            if (__x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x != null && __x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x.ForgottenDateTime.HasValue && _x___xxxxxxxx_xxxxx_x___ is false)
            {
                _x____xx__x_x_xxx__x___(true);
            }

            if (__x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x != null && __x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x.ACType == 1 && _x__x__xxx_x_x__x_xx_xx_)
            {
                ___x__x_x____x_x__xx____(false);
            }

            // Listeners get the thought Id only when notify is true and the loaded data holds a
            // thought.
            if (__x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x != null && notify)
            {
                __xxx_xx_xxx__xxxxx__x.__xx__x_x__xx___x_xx_x_(__x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x.Id);
            }

            if (__xx__x_x___xxx_x__xxxx_ != null)
            {
                __xx__x_x___xxx_x__xxxx_.__xxx_x___xxxxx_x__xxx_x();
                __xx__x_x___xxx_x__xxxx_._xxxx_x___xx__x___xxxxx(thoughtId);
            }

            // Finally a flag is cleared and a Thought entity record carrying the current thought's
            // Id is passed on.
            _xxxx___x___xx_____x_x_x(false);
            ___xx_xxx_x_x_x___xx__x(new _x_x__x_x_x_xx_xxx__xxx_(__x_x_x__xx_____x___x.__x_xx____xxx___xxx_xx_x.Id,
                __xxx___xxxxxxxx_x__x_xx.Thought));
        }

        public void __x_x__xx_xx_x_________x(Guid thoughtId)
        {
            // The work inside runs only when the thought differs from the one the call returns;
            // otherwise only the final call at the end runs.
            if (__xx__x_x__xx_x_xx____.__x_x__x___x_xxxx_____x_() != thoughtId)
            {
                // non-blocking
                Task.Run(() =>
                {
                    try
                    {
                        // In the background, the current thought's activation time is set, then
                        // after a 1.5 second wait the time and id are passed on and, if the
                        // setting allows, a remote call is made. Any exception is logged with code
                        // 2617 and never reaches the caller.
                        _x_x__xxxx_xxxx_____x? t = __x_x_x__xx_____x___x?.__x_xx____xxx___xxx_xx_x;
                        if (t != null) t.ActivationDateTime = DateTime.UtcNow;
                        Thread.Sleep(1500);
                        _x_x_xxx__xx__x____xxxx_(DateTime.UtcNow, thoughtId);
                        if (__x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_.____xx_x___xx_x__x_x____)
                        {
                            __xx_____xx______xx_x_.__x_xxx__xxx_xx_xx_x_x__(__xxxx_x_x_______x_xx_x_.__xx__x___xxx__x_xx___._x___xxx_xx_xxx_x____xx, thoughtId);
                        }
                    }
                    catch (Exception ex)
                    {
                        _x__xx__x_xx___xxx__xxxx._xx___x__x_x__x___x_x__(_xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_____x_x__x__x_x__x__xxx(
                            "¸}ovjUA@X\u001D-%r\r\u0008\u0008\u001B\u0012\u0014÷ÌþûêÕÈÐ\u0081â",
                            "Ä\u0083õ¿\tc\u0003") + ex), 2617);
                    }
                });

                // These calls run at once on the calling thread and do not wait for the background
                // task.
                __xx__x_x__xx_x_xx____._x_xx_xx__x_____x____x(thoughtId);
                __xxxx_x_x_______x_xx_x_._xxx___x_x_x_x__x___xx_._x_xx_xx__x_____x____x(thoughtId);
                __xxxx_x_x_______x_xx_x_.___x_xxxxxxx_xxx__x_();
            }

            // Runs whether or not the thought changed.
            _x__xxx__xxx_x_xxx____xx();
        }

        public void ___xx__xx_____xxxxxx(List<___x___xxxx_______xx_x> results)
        {
            // Entries whose name is set are grouped by lowercased name, and only groups with more
            // than one entry are processed. For example, "Apple" and "apple" form one group and
            // both get extra text, while a lone "Pear" is left alone.
            foreach (IGrouping<string, ___x___xxxx_______xx_x> m in results.Where(e => e.___xx_x__xxxxx__x____ is not null && e.___xx_x__xxxxx__x____.NameForSearch is not null).GroupBy(e => e.___xx_x__xxxxx__x____.NameForSearch?.ToLower()).Where(f => f.Count() > 1))
            {
                foreach (var e in m)
                {
                    if (e.___xx_x__xxxxx__x____ is _x_x__xxxx_xxxx_____x)
                    {
                        try
                        {
                            // Only thought entries are given extra text. That exception type is
                            // swallowed, leaving the entry's text unchanged.
                            e._x_xxx_xx_x__x_x_x_xx_ = _x_xxx____x_x____xx____((_x_x__xxxx_xxxx_____x)e.___xx_x__xxxxx__x____);
                        }
                        catch (___x___x___xx_______xxx)
                        {
                            // ignore
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Builds the thought's text, then a separator, then the texts of related thoughts joined
        /// by another separator. The first list is used when it is non-empty, otherwise the second;
        /// when both are empty the plain text is returned.
        /// </summary>
        private string _x_xxx____x_x____xx____(_x_x__xxxx_xxxx_____x thought)
        {
            // Loads the thought without making it current and without skipping the advanced mode.
            var r = __xx___xxx______x____x_(thought.Id, false, false);
            List<_x_x__xxxx_xxxx_____x> others;
            if (r.Data.__________xxx_x___xxxxx_.Count > 0)
            {
                others = r.Data.__________xxx_x___xxxxx_;
            }
            else if (r.Data.__xxxx_xx_x___x__xxxx__x.Count > 0)
            {
                others = r.Data.__xxxx_xx_x___x__xxxx__x;
            }
            else
            {
                // Nothing to do
                return thought.__x_xx_x___xxxx_xx_x;
            }

            var othersText = string.Join(_____x_x__x__x_x__x__xxx(
                "ãìñ",
                "Ý\u0017\nÄïIÄÐ"), others.Select(e => e.__x_xx_x___xxxx_xx_x));
            
            return $"{thought.__x_xx_x___xxxx_xx_x}{_____x_x__x__x_x__x__xxx(",C{0j", "f\u0081¿0Ḝ\t")}{othersText}";

        }
        /// <summary>
        /// The cache is tried first, then the remote call. A successful result is written back to
        /// the cache, and it becomes the current data only when setAsCurrent is true and the id
        /// matches the current entity.
        /// </summary>
        public _x_x_xxx_xxx_xxx__xxxxx_ __xx___xxx______x____x_(
            Guid thoughtId, bool setAsCurrent, bool skipAdvanced = false)
        {
            _x_x_xxx_xxx_xxx__xxxxx_? r = null;
            // Advanced mode applies only when its flag is on and the caller has not asked to skip
            // it.
            var advanceMode = _x__x__xxx_x_x__x_xx_xx_ && skipAdvanced is false;
            _____xxxxxxxx___xxx_xx_();
            __xx___xxxx___xx_();
            var dataRequest = __xxxx_x_x_______x_xx_x_.___x_xx_x_____xx_x___x__(thoughtId, setAsCurrent, _x___xxxxxxxx_xxxxx_x___, false, true, advanceMode);
            if (dataRequest != null)
            {
                r = _x_x_xxx_xxx_xxx__xxxxx_.__x_x____xx_xx_xxxxx__(dataRequest);
            }

            // The remote call runs only when the cache gave no usable result, and it uses the same
            // flags.
            if (r == null)
            {
                r = __xx_____xx______xx_x_.___xxx_xxx_xx__xxxx_x_x_(__xxxx_x_x_______x_xx_x_.__xx__x___xxx__x_xx___._x___xxx_xx_xxx_x____xx, thoughtId, setAsCurrent, _x___xxxxxxxx_xxxxx_x___,
                    advanceMode, true);
            }

            if (r._x___xxx_x_x__x_x_x__x_())
            {
                // Every successful result is stored in the cache, wherever it came from.
                __xxxx_x_x_______x_xx_x_._xx__xxxxx____x_x__x_xx_(r.Data);

                if (_xx__xx_xxxxx__x_xxx__x != null &&
                    _xx__xx_xxxxx__x_xxx__x.Id == thoughtId && setAsCurrent)
                {
                    __x_x_x__xx_____x___x = r.Data;
                }
            }

            return r;
        }

        public __x___x_____x____x_xx _x__x_xx__xxxxx_x_x_x_(IEnumerable<Guid> linkIds)
        {
            // The HashSet removes duplicate ids; ids found in the cache are then dropped, so only
            // the rest go to the remote call. For example, with L1, L2 and L3 requested and L1 and
            // L3 cached, only L2 is fetched and all three are returned together.
            var connectionIds = new HashSet<Guid>(linkIds);
            var cnxs = new List<__xxxx__xxx__xx_xxx_xx_x>();

            cnxs.AddRange(__xxxx_x_x_______x_xx_x_._xx__x__x_xxxxxx_x____xx(connectionIds));
            
            foreach (var c in cnxs)
            {
                connectionIds.Remove(c.Id);
            }

            // When the cache holds every link, no remote call is made.
            if (connectionIds.Count == 0)
            {
                return __x___x_____x____x_xx.___x__x_xxxxx_x___xxx__(cnxs);
            }

            var r = __xx_____xx______xx_x_._xxx__x_xx__x_x_xx_xxx_x(__x___xxxx__x_x______x__, connectionIds);
            // A failed remote call returns its own failure result, and the cached links are not
            // returned.
            if (!r._x___xxx_x_x__x_x_x__x_())
            {
                return r;
            }

            // Fetched links are cached before being merged with the cached ones.
            __xxxx_x_x_______x_xx_x_._xx__xxxxx____x_x__x_xx_(r.Links);
            cnxs.AddRange(r.Links);

            return __x___x_____x____x_xx.___x__x_xxxxx_x___xxx__(cnxs);
        }
        /// <summary>
        /// With useCache false, the cache is neither read nor written, so the result always comes
        /// from the remote call.
        /// </summary>
        public __xx____xxx_x_x____xx__x _x_x__x_xx___x__xx___xxx(
            Guid linkId, bool useCache = true)
        {
            __xxxx__xxx__xx_xxx_xx_x dataRequest;

            if (useCache)
            {
                dataRequest = __xxxx_x_x_______x_xx_x_._xxx__x__xx___xxxxxxx(linkId);
                if (dataRequest != null)
                {
                    return __xx____xxx_x_x____xx__x._x_xxxxxx____x_x_xxxxx__(dataRequest);
                }
            }

            var result = __xx_____xx______xx_x_.__xx___xx___xx__x______(__x___xxxx__x_x______x__, linkId);

            // Only a successful result with a non-null link is cached.
            if (useCache && result._x___xxx_x_x__x_x_x__x_() && result.Link != null)
            {
                __xxxx_x_x_______x_xx_x_._xx__xxxxx____x_x__x_xx_(result.Link);
            }

            return result;
        }

        public __xxxx__xxx__xx_xxx_xx_x ___xx__x_xx_x__x_xx_xx_x(Guid thoughtIdA, Guid thoughtIdB, out bool created)
        {
            // Whether a link was created is reported by the remote call; on failure the method
            // returns null and leaves created as that call set it.
            var r = __xx_____xx______xx_x_.__xxxx_x___x_xxx_xxxxx(__x___xxxx__x_x______x__, thoughtIdA, thoughtIdB, out created);
            
            if (!r._x___xxx_x_x__x_x_x__x_())
            {
                return null;
            }

            return r.Link;
        }

        public ___x_xx_____x_____x____<string> _xx_______x__x_____xx__x(__x_xxxx_xxxxx_xx_x_xxx_ item)
        {
            IAttachmentSource? source = null;

            // Thought items are resolved through the thought lookup and link items through the
            // cache-backed link lookup. For any other kind the source stays null and is still
            // passed to the remote call.
            if (item._xx_xxx_xx__x__xxx___x == ____xx_x__x_xx__xx______.Thought)
            {
                source = ____x__xxxxxx___x_xxx(item._x_x_x_____x________xxx).Thought;
            }
            else if (item._xx_xxx_xx__x__xxx___x == ____xx_x__x_xx__xx______.Link)
            {
                source = _x_x__x_xx___x__xx___xxx(item._x_x_x_____x________xxx).Link;
            }

            return __xx_____xx______xx_x_._x_xx_xxxxxx_xx_xxx___x(__x___xxxx__x_x______x__, source);
        }
    }
}
