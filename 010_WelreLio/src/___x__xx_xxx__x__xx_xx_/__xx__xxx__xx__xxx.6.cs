/*
 * Part of __xx__xxx__xx__xxx that loads a thought's surrounding data, moves the current focus to a
 * thought or across an association, and keeps related state in step. _xx_x_xx_xxxxxx___x___xx is
 * the shared loader: it tries the __xxx_x_xx_x___x__xxx__x cache, falls back to
 * _xxxx__x________xx___, and refreshes the _xxxx_x_xx__xx__x___x_x_ field when the loaded id is
 * the current thought's. __x_x___x_x_xxx__xxx__xx uses that loader, writes entries to
 * _xxxxxx_xxx_xxxxxx_x__xx when it exists, stores the data and raises a Thought notification; the
 * entry overload of ______x_xxx_xxxxx__x__xx routes Thought and Association entries into it. Other
 * members pass link ids to _xxxx__x________xx___, stamp activation times in a background task, and
 * extend duplicate search names.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio.___x_xx_x___xx__x__x;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio.___x__xx_xxx__x__xx_xx_._x___x__xx_x_xxx_xxxxx_;
using WelreLio.___x__xx_xxx__x__xx_xx_;
#pragma warning disable 1591
namespace WelreLio.___x__xx_xxx__x__xx_xx_
{
    public abstract partial class __xx__xxx__xx__xxx
    {

        /// <summary>
        /// Loads the thought for the first id with the loader's second flag false, so the
        /// current-thought field is not touched. It then picks the links whose ThoughtIdA is one of
        /// that thought's _xx_x_xxx___xx_xx_x__xx other than the second id, and whose ThoughtIdB is
        /// the first id. Example: for thought P with listed thoughts X and Y and second id Y, only
        /// links X to P are passed on.
        /// </summary>
        public _xx___xxx_______x_x_x_xx _____xx_______x_xx_xxx(Guid ______x___xx_xx_xx_x__, Guid _x__xx____x__xxxx__xx_xx) {
            _x_x_xx_x_______x_x___x_ loaded = _xx_x_xx_xxxxxx___x___xx(______x___xx_xx_xx_x__, false);
            if (!loaded._xxx__x_xxxx__xxxxxx_xx()) {
                // A failed load yields a failure result built from a null List<string> instead of
                // throwing.
                return __xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>.__xx_x____xx___xx_x__xx_((List<string>)null);
            }
            List<Guid> __xxx___xxxxxx___xx_x__x = loaded.Data._xx_x_xxx___xx_xx_x__xx
                .Select(thought => thought.Id)
                .Where(id => id != _x__xx____x__xxxx__xx_xx)
                .ToList();
            List<Guid> linkIds = loaded.Data.___xx______x_xx__xxxx_x
                .Where(link => __xxx___xxxxxx___xx_x__x.Contains(link.ThoughtIdA) && link.ThoughtIdB == ______x___xx_xx_xx_x__)
                .Select(link => link.Id)
                .ToList();
            // This scope and the identical one inside _xx_x___xx_xx_x____xxx nest, so that call
            // runs under both.
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null)) {
                return _xx_x___xx_xx_x____xxx(linkIds);
            }
        }

        /// <summary>
        /// The scope is disposed by the using block even if _____xx__x__x___x__x___ throws.
        /// </summary>
        public _xx___xxx_______x_x_x_xx _xx_x___xx_xx_x____xxx(List<Guid> _x_x_x_xxx_x__x_xx__x_xx) {
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null)) {
                return _xxxx__x________xx___._____xx__x__x___x__x___(this.____x____x_xx_xx_x_xxx__, _x_x_x_xxx_x__x_xx__x_xx);
            }
        }

        /// <summary>
        /// Single-id counterpart of _xx_x___xx_xx_x____xxx, calling ___xxxxx_xx__x___xxxx__ under
        /// the same scope.
        /// </summary>
        public _xx___xxx_______x_x_x_xx _xx____xxx_xxx_x______xx(Guid __x____x_xx_xx_xxxxx) {
            using (__xxxx_xxx_x_x__xxx_xxxx.__x_xx_x___x_x_x_xxxx_xx(null)) {
                return _xxxx__x________xx___.___xxxxx_xx__x___xxxx__(this.____x____x_xx_xx_x_xxx__, __x____x_xx_xx_xxxxx);
            }
        }

        /// <summary>
        /// True only for a Thought entry whose looked-up thought exists and is not of Kind Tag, or
        /// an Association entry whose link lookup returns a Link; every other entity type gives
        /// false.
        /// </summary>
        public bool _xx__x__xx_x__xx_xxxx__(__xxx_xx_x____xxxxx_ __x___x_xxx_x_xxxxxx___x) {
            if (__x___x_xxx_x_xxxxxx___x._x___x_x_xx_xxxx___x__xx == _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought) {
                // The property pattern also fails when Thought is null, so a missing thought gives
                // false.
                return __xxxx___xx__xxx___xxx_x(__x___x_xxx_x_xxxxxx___x._xxxxxx_x___x_x__x_x_x_x).Thought is { Kind: not __xxxx_xx___xxxx_xxxxx__.Tag };
            }
            else {
                return __x___x_xxx_x_xxxxxx___x._x___x_x_xx_xxxx___x__xx == _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Association && _xxx_x__x__x__x_xx_x__(__x___x_xxx_x_xxxxxx___x._xxxxxx_x___x_x__x_x_x_x, true).Link is not null;
            }
        }

        /// <summary>
        /// Wraps the source's id and type in a new entry with the __xx_xx_xx_____x_xxx___x value
        /// and passes it to the entry overload.
        /// </summary>
        public void ______x_xxx_xxxxx__x__xx(IAttachmentSource ____xxxxx__x__x_xxxx_x__) =>
            ______x_xxx_xxxxx__x__xx(new __xxx_xx_x____xxxxx_(____xxxxx__x__x_xxxx_x__.Id, ____xxxxx__x__x_xxxx_x__._x_xx__xxxx_xxxx____x__, __xx__xx__x_x_xxx_x_xxx_.__xx_xx_xx_____x_xxx___x));

        /// <summary>
        /// Entities of any type other than Association or Thought are ignored.
        /// </summary>
        public void ______x_xxx_xxxxx__x__xx(ISearchableEntity __xxx__x___xx_xxxxx_x_x) {
            if (__xxx__x___xx_xxxxx_x_x.SearchableEntityType is ____xxxx_x__xx_xx__xx___.Association or ____xxxx_x__xx_xx__xx___.Thought) {
                ______x_xxx_xxxxx__x__xx(new __xxx_xx_x____xxxxx_(__xxx__x___xx_xxxxx_x_x.Id, __xxx__x___xx_xxxxx_x_x.SearchableEntityType, __xx__xx__x_x_xxx_x_xxx_.__xx_xx_xx_____x_xxx___x));
            }
        }

        /// <summary>
        /// A Thought entry moves focus straight to that thought; an Association entry is resolved
        /// to its link and focus moves to the thought at the link's other end, adjusting history
        /// and mode flags on the way.
        /// </summary>
        public void ______x_xxx_xxxxx__x__xx(__xxx_xx_x____xxxxx_ __xxx__x_x__xx_x____x_) {
            if (__xxx__x_x__xx_x____x_._x___x_x_xx_xxxx___x__xx == _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought) {
                __x_x___x_x_xxx__xxx__xx(__xxx__x_x__xx_x____x_._xxxxxx_x___x_x__x_x_x_x);
                return;
            }

            if (__xxx__x_x__xx_x____x_._x___x_x_xx_xxxx___x__xx == _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Association) {
                // A missing link throws _xxxx___x__xx_xx_x_x__x_ carrying the entry's id.
                __x_x__xx_xx___x_xx_x _xx_xx_xx___xxxxxx___xx__ = _xxx_x__x__x__x_xx_x__(__xxx__x_x__xx_x____x_._xxxxxx_x___x_x__x_x_x_x, true).Link ?? throw new _xxxx___x__xx_xx_x_x__x_(__xxx__x_x__xx_x____x_._xxxxxx_x___x_x__x_x_x_x);

                // Links of Kind Tag are not followed.
                if (_xx_xx_xx___xxxxxx___xx__.Kind == __x__xx__x______x__xx_xx.Tag) {
                    return;
                }

                // ThoughtIdB's thought is fetched only when a mode flag calls for a check. When
                // _x_x__xxx_xx_xxxxx_x___ is false and that thought is forgotten, or
                // _xxxxxx_xxxxxxx____ is true and its ACType is 1, the entry is recorded before
                // the matching flag setter runs.
                if (!_x_x__xxx_xx_xxxxx_x___ || _xxxxxx_xxxxxxx____) {
                    ___xxx_x_____xxxxx_xxx_ _xxxx__xx_xx_ = __xxxx___xx__xxx___xxx_x(_xx_xx_xx___xxxxxx___xx__.ThoughtIdB).Thought;
                    if (!_x_x__xxx_xx_xxxxx_x___) {
                        if (_xxxx__xx_xx_.ForgottenDateTime is not null) {
                            _xxxxxx_xxx_xxxxxx_x__xx._x___xxx_xxxx_x_x_x__x(__xxx__x_x__xx_x____x_);
                            __x____xxxx_xx___x_xxx_x(true);
                        }
                    }
                    if (_xxxxxx_xxxxxxx____ && _xxxx__xx_xx_.ACType == 1)
                    {
                        _xxxxxx_xxx_xxxxxx_x__xx._x___xxx_xxxx_x_x_x__x(__xxx__x_x__xx_x____x_);
                        ___x_xxxx_xxxx_____x(false);
                    }
                }
                // Tagged links are followed to ThoughtIdB, every other Meaning to ThoughtIdA.
                var _x_xx_xx___x_xxx_x = _xx_xx_xx___xxxxxx___xx__.Meaning == __xxx_xxx_xxx_x_xxx_x_x_.Tagged ? _xx_xx_xx___xxxxxx___xx__.ThoughtIdB : _xx_xx_xx___xxxxxx___xx__.ThoughtIdA;
                // If the target is already the current thought, the entry goes to
                // _________xxx___xxxxx_xx_ and no move happens.
                if (_x_xx_xx___x_xxx_x == __xx_x____x_x_xxx__x__.Id) {
                    _xxxxxx_xxx_xxxxxx_x__xx._________xxx___xxxxx_xx_(__xxx__x_x__xx_x____x_);
                    return;
                }

                // Non-Tagged entries are recorded here; the move below then records its own
                // default Thought entry, since no entry is passed to it.
                if (_xx_xx_xx___xxxxxx___xx__.Meaning != __xxx_xxx_xxx_x_xxx_x_x_.Tagged) {
                    _xxxxxx_xxx_xxxxxx_x__xx._x___xxx_xxxx_x_x_x__x(__xxx__x_x__xx_x____x_);
                }
                __x_x___x_x_xxx__xxx__xx(_x_xx_xx___x_xxx_x, true);
            }
        }

        /// <summary>
        /// Returns without effect when __xxx_xxxxx_xx_______xx() holds, when the thought is already
        /// current with data stored and the cache check passes, or when loading fails. Otherwise it
        /// runs in order: history entry, optional __x____x__x_____x_x_x__, field update, flag
        /// adjustments, optional _____xxx_x__xxxx_xx____x, history refresh, and a closing
        /// notification.
        /// </summary>
        public void __x_x___x_x_xxx__xxx__xx(Guid __x__x_x_x_x_xx_x___x_x, bool ____xxxx________xxx_x__ = true, __xxx_xx_x____xxxxx_ __xxxxx_xx___x_xxx_x__ = null) {
            if (_x_x___xxxxx___x_____xx.__xxx_xxxxx_xx_______xx()) {
                return;
            }

            // All four conditions must hold; while _xxxx_x_xx__xx__x___x_x_ is null the thought is
            // reloaded even if its id matches.
            if (_xxxx_x_xx__xx__x___x_x_ != null && __xx_x____x_x_xxx__x__ != null && __xx_x____x_x_xxx__x__.Id == __x__x_x_x_x_xx_x___x_x && __xxx_x_xx_x___x__xxx__x._x_x___xxx_xx_x__x_x__x(__x__x_x_x_x_xx_x___x_x, true)) {
                return;
            }

            // The loader's second argument comes from _xxxxxx_xxx_xxxxxx_x__xx, and it is one of
            // the conditions for the loader to refresh _xxxx_x_xx__xx__x___x_x_.
            _x_x_xx_x_______x_x___x_ _x___xxx_xx___xxx__x_ = _xx_x_xx_xxxxxx___x___xx(__x__x_x_x_x_xx_x___x_x, _xxxxxx_xxx_xxxxxx_x__xx._x__xx__x__xx_x__xx_x_xx, false);
            if (!_x___xxx_xx___xxx__x_._xxx__x_xxxx__xxxxxx_xx()) {
                return;
            }

            if (_xxxxxx_xxx_xxxxxx_x__xx is not null) {
                // Without a caller-supplied entry, a Thought entry with the
                // _xxx_xxxx_x__xx_x_x___x_ value is built for the id.
                if (__xxxxx_xx___x_xxx_x__ == null) {
                    __xxxxx_xx___x_xxx_x__ = new __xxx_xx_x____xxxxx_(__x__x_x_x_x_xx_x___x_x, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought, __xx__xx__x_x_xxx_x_xxx_._xxx_xxxx_x__xx_x_x___x_);
                }
                _xxxxxx_xxx_xxxxxx_x__xx.__x_xxxxx_x_xx___x___xx(__xxxxx_xx___x_xxx_x__);
                _xxxxxx_xxx_xxxxxx_x__xx.___xxx__x_xxx__xx_xx_xx(__x__x_x_x_x_xx_x___x_x);
            }

            // Skipped when either __xxx_x_xxxxxx___x___xx_ or _x_xxx_xx_xx_x__xxxx_x_ is set.
            if (!_x_x_xxx_x__xxxx__x____.__xxx_x_xxxxxx___x___xx_ && !_xxx__xx_____xx__x_xx_x_._x_xxx_xx_xx_x__xxxx_x_) {
                __x____x__x_____x_x_x__(__x__x_x_x_x_xx_x___x_x, _xxx__x_x_xxx__x__xxx_x._xxx_x___x_x__xxxx_xx_.Thought);
            }

            // Stored before the checks below, which read the thought from this field; the
            // early-return test above also depends on it on the next call.
            _xxxx_x_xx__xx__x___x_x_ = _x___xxx_xx___xxx__x_.Data;

            // A forgotten thought and an ACType of 1 switch the same mode flags as on the
            // association path, but here no extra history entry is written.
            if (_xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_ is not null && _xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_.ForgottenDateTime is not null) {
                if (!_x_x__xxx_xx_xxxxx_x___) {
                    __x____xxxx_xx___x_xxx_x(true);
                }
            }

            if ((_xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_ is not null && _xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_.ACType == 1)
                && _xxxxxx_xxxxxxx____) {
                ___x_xxxx_xxxx_____x(false);
            }

            // ____xxxx________xxx_x__ lets callers suppress the _____xxx_x__xxxx_xx____x call; it
            // defaults to true.
            if ((_xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_ is { } && ____xxxx________xxx_x__)) {
                __xxxxxx_xxxx___x__xx___._____xxx_x__xxxx_xx____x(_xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_.Id);
            }

            if (_xxxxxx_xxx_xxxxxx_x__xx is not null) {
                _xxxxxx_xxx_xxxxxx_x__xx.___xxx_x_x_x_xxx__xx_x_();
                _xxxxxx_xxx_xxxxxx_x__xx.___xx__xxxxxx_x_xx_x_x(__x__x_x_x_x_xx_x___x_x);
            }

            ___x_xx_xxx_x_xxxxx__xxx(false);

            // Raised last, once history and flags are updated, with the thought's id and type
            // Thought.
            ____xx__xx_xx_x__xxx_xx_(new _xxxxxxxxx_x_xx_xx_x(_xxxx_x_xx__xx__x___x_x_._____x__xxx_x___xx_xxx_.Id, ____xxxx_x__xx_xx__xx___.Thought));
        }

        /// <summary>
        /// Work is done only when the id differs from _x__xx_x_xxx_xxx_____x_x(): then the
        /// background task starts and the id is pushed to _x____xx_xxxxx___x__x_ and
        /// _xx__x_x__x_x____xx_x_xx. _xxx_xxxx__xx__x___x_x_ runs in every case.
        /// </summary>
        public void ____x_x_x_x__xxxxx__x__(Guid _xx__xxxxxx___x__xxxxxx_) {
            if (_x____xx_xxxxx___x__x_._x__xx_x_xxx_xxx_____x_x() != _xx__xxxxxx___x__xxxxxx_) {

                // The task is not awaited, so the id updates below happen immediately without
                // waiting for its delay.
                _ = Task.Run(() => {
                    try {
                        // The thought is read from the field when the task runs, which may be
                        // after later changes to it.
                        if (_xxxx_x_xx__xx__x___x_x_?._____x__xxx_x___xx_xxx_ is { } _xxxx__xx_xx_) {
                            _xxxx__xx_xx_.ActivationDateTime = DateTime.UtcNow;
                        }

                        // The timestamp passed to ____xx____xxxxxxx_x_ is therefore about 1.5
                        // seconds later than ActivationDateTime.
                        Thread.Sleep(1500);

                        ____xx____xxxxxxx_x_(DateTime.UtcNow, _xx__xxxxxx___x__xxxxxx_);

                        if (_x_x_xxx_x__xxxx__x____.__xx__xx__x_x_xxx___x__x._xx_x_x_xx____x_xx__xx__) {
                            _xxxx__x________xx___.___x_x__xx_x_x_xx_xxx_x(__xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_._xx_x____x_xx_xx_x_x____, _xx__xxxxxx___x__xxxxxx_);
                        }

                    }
                    catch (Exception _xxxx__x_x__x__xxxx_) {
                        // Any exception in the task is logged with the message appended and never
                        // reaches the caller.
                        _xx_xx___x__x_xx_xxx_xxx.________x_xxx___x__xxxxx(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx___xx_xxxx__xxxx___("", "ªýÂ}ÊÆ#\u000EÊ") + _xxxx__x_x__x__xxxx_));
                    }
                });
                _x____xx_xxxxx___x__x_.______x___x__x___xxxxx_(_xx__xxxxxx___x__xxxxxx_);
                __xxx_x_xx_x___x__xxx__x._xx__x_x__x_x____xx_x_xx.______x___x__x___xxxxx_(_xx__xxxxxx___x__xxxxxx_);
                __xxx_x_xx_x___x__xxx__x._x_xxxxx_xxx__xx___x_x__();
            }

            _xxx_xxxx__xx__x___x_x_();
        }

        /// <summary>
        /// Sets _x__x_xxxxx__xx__xx_x for items sharing a search name, compared case-insensitively.
        /// Example: items named Paris and paris form a group of two and both are updated; an item
        /// with a unique name is left alone. Items with no entity or a null NameForSearch are
        /// dropped before grouping.
        /// </summary>
        public void _xxxxxx___xx___xxxx__xx(List<_x_x___xx_x_x__x__x_x__> __xx_x__x__x_xx__x_) {
            foreach (IGrouping<string, _x_x___xx_x_x__x__x_x__> _x___xx____xx_xx_x_____xx in __xx_x__x__x_xx__x_
                .Where(_xxx__xxxx_xxxx______x__ => _xxx__xxxx_xxxx______x__.__xxx__xxxx_x___x___x_x_ is not null && _xxx__xxxx_xxxx______x__.__xxx__xxxx_x___x___x_x_.NameForSearch is not null)
                .GroupBy(_xxx__xxxx_xxxx______x__ => _xxx__xxxx_xxxx______x__.__xxx__xxxx_x___x___x_x_.NameForSearch?.ToLower())
                .Where(___xxxx_xx_xxx___x___x__ => ___xxxx_xx_xxx___x___x__.Count() > 1)) {

                // Only ___xxx_x_____xxxxx_xxx_ entities are updated, though other types still
                // count toward a group's size; a __x_xx_xxxx_x_x_____x_x leaves that item
                // unchanged and the loop continues.
                foreach (_x_x___xx_x_x__x__x_x__ _xxxxx_xx_xxx____x_xx____ in _x___xx____xx_xx_x_____xx) {
                    if (_xxxxx_xx_xxx____x_xx____.__xxx__xxxx_x___x___x_x_ is ___xxx_x_____xxxxx_xxx_ _xxxx__xx_xx_) {
                        try {
                            _xxxxx_xx_xxx____x_xx____._x__x_xxxxx__xx__xx_x = _x_xx_xxx_x__xx_x___xx_(_xxxx__xx_xx_);
                        }
                        catch (__x_xx_xxxx_x_x_____x_x) {
                            // ignore.
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the thought's name followed by the names from _xx_x_xxx___xx_xx_x__xx, or from
        /// ___xx______x_x__xx__xx when the first list is empty, joined with a separator; with both
        /// empty the bare name is returned.
        /// </summary>
        private string _x_xx_xxx_x__xx_x___xx_(___xxx_x_____xxxxx_xxx_ _xxxxx_xx_xxx____x_xx___) {
            _x_x_xx_x_______x_x___x_ _x____x__x_x_xx_x_xx = _xx_x_xx_xxxxxx___x___xx(_xxxxx_xx_xxx____x_xx___.Id, false);
            List<___xxx_x_____xxxxx_xxx_> _xx_x_xxx___xx_xx_x__xx;
            if (_x____x__x_x_xx_x_xx.Data._xx_x_xxx___xx_xx_x__xx.Count > 0) {
                _xx_x_xxx___xx_xx_x__xx = _x____x__x_x_xx_x_xx.Data._xx_x_xxx___xx_xx_x__xx;
            }
            else if (_x____x__x_x_xx_x_xx.Data.___xx______x_x__xx__xx.Count > 0) {
                _xx_x_xxx___xx_xx_x__xx = _x____x__x_x_xx_x_xx.Data.___xx______x_x__xx__xx;
            }
            else {
                return _xxxxx_xx_xxx____x_xx___.__x_xx_x__x_x_xx__x___x;
            }

            String _x__xx___x_x__xx_ = string.Join(_xxx___xx_xxxx__xxxx___("¢¯°", ";RS¡\u009Cµbh`"), _xx_x_xxx___xx_xx_x__xx.Select(_xxxxx___xx_xx______x_ => _xxxxx___xx_xx______x_.__x_xx_x__x_x_xx__x___x));
            return _xxxxx_xx_xxx____x_xx___.__x_xx_x__x_x_xx__x___x + _xxx___xx_xxxx__xxxx___(".)<", "<.ÖÌÕ³Ö\u001D") + _x__xx___x_x__xx_;
        }

        /// <summary>
        /// Tries the cache first and, when it has nothing, loads through _xxxx__x________xx___ with
        /// the same id, flags and filter.
        /// </summary>
        public _x_x_xx_x_______x_x___x_ _xx_x_xx_xxxxxx___x___xx(Guid _xxxx______x___x_____xxx, bool _xx__xx_x____x_xxx___xx, bool _x___x__xx__x___xx____xx = false) {
            _x_x_xx_x_______x_x___x_ result = null;
            // Filtering applies only when _xxxxxx_xxxxxxx____ is on and the third argument is
            // false; for example, flag on and argument true gives filtered = false.
            bool filtered = _xxxxxx_xxxxxxx____ && !_x___x__xx__x___xx____xx;
            _xxxx_____xx____xx_x_x_x();
            __xxx___x____xxxxx_xx_();
            __xxx_x__xx_x__x__xx_x__._x___x_x______________x_ cached = __xxx_x_xx_x___x__xxx__x._xx_____x__xx__xxx__x__(_xxxx______x___x_____xxx, _xx__xx_x____x_xxx___xx, _x_x__xxx_xx_xxxxx_x___, false, true, filtered);
            if (cached is not null) {
                result = _x_x_xx_x_______x_x___x_._x__x__xx_x_xxxxx_xxx_x(cached);
            }

            if (result is null) {
                result = _xxxx__x________xx___._x_x_xx_x_x_xxxx___x__(__xxx_x_xx_x___x__xxx__x._xxx__x_xxx_xxxx______x_._xx_x____x_xx_xx_x_x____, _xxxx______x___x_____xxx, _xx__xx_x____x_xxx___xx, _x_x__xxx_xx_xxxxx_x___, filtered, true);
            }

            // Failures are returned unchanged, skipping registration and the field update.
            if (!result._xxx__x_xxxx__xxxxxx_xx()) {
                return result;
            }

            // Cached and freshly loaded data alike are registered with __xxx_x_xx_x___x__xxx__x
            // here.
            __xxx_x_xx_x___x__xxx__x._x_xx__x__xxxx_x___xxx__(result.Data);
            // The field is refreshed only for the current thought's id and when the second
            // argument is true.
            if (__xx_x____x_x_xxx__x__ is not null && __xx_x____x_x_xxx__x__.Id == _xxxx______x___x_____xxx && _xx__xx_x____x_xxx___xx) {
                _xxxx_x_xx__xx__x___x_x_ = result.Data;
            }

            return result;
        }

    }
}
#pragma warning restore 1591
