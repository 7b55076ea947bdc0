/*
 * Loads data for a thought identified by a Guid, moves to a thought or link, and removes links.
 * _xxx_x_x__xx_xx__x__x is the single loader: it checks a cache, falls back to a remote call,
 * stores successful results back in the cache and, under one condition, in the shared field
 * __xx_x___x__xx_____xxxx. The navigation methods (_x___xxx____x_x_xxxxxx and the
 * _xxxx__x_x_xx____x_x_x__ overloads) turn a link or thought into a target id, update the object
 * in ___xx_x_xx____xxxx__x__x, load through that loader and then publish a notification. The
 * link-removal helpers run their remote calls inside a using scope opened with null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using static WelreLio._x__xx_xxx___x_xxxxx__xx.___x__x__xx__xxxx_x__x;
using static WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;

namespace WelreLio.____xxxxx_x_x__x_x___
{
    // holds data about the active Thought
    public abstract partial class _x_x_x__xx_xxxx_xx__x_xx
    {
        /// <summary>
        /// Finds the links to remove. It collects the ids in _x_xxx___xx_xxx_x___xxxx, drops the
        /// one equal to the second argument, and keeps the links whose ThoughtIdA is among the
        /// remaining ids and whose ThoughtIdB is the first argument. Example: thought T, kept id K,
        /// list [K, P1, P2] leaves [P1, P2]. A link P1→T is selected, while P1→X and K→T are not.
        /// </summary>
        public __xxxxx_xxx_xxxx_xxxx_x_ _xxxx_xx_xx_x__xx_xxxx_x(Guid _______xxx__x_x__xx_, Guid ___x_xxxxxxxx__x_x_____)
        {
            var apiCallData = _xxx_x_x__xx_xx__x__x(_______xxx__x_x__xx_, false);
            if (!apiCallData.___xxx___xxx__xx______x())
            {
                // The cast to List<string> picks which factory overload receives the null, so a
                // failed load returns a failure result of the same type the delete call returns.
                return _xx__x__xx_xx__xxxxxx_<__xxxxx_xxx_xxxx_xxxx_x_>._____xx_xxx_xxxxx_xxx_x((List<string>)null);
            }
            // Only the single excluded id is filtered out. Duplicate ids stay in the list, which
            // does not change the Contains test below.
            var ___xxxx_x______xx_x_xx_x = apiCallData.Data._x_xxx___xx_xxx_x___xxxx.Select(___xx_xxxxx____x___ => ___xx_xxxxx____x___.Id).Where(___xxxxxxx_xxxxx_x_xx_x_ => ___xxxxxxx_xxxxx_x_xx_x_ != ___x_xxxxxxxx__x_x_____)
                .ToList();
            var linkIds = apiCallData.Data.___xxxxxx_x__xx_x___.Where(___xx_xxxxx__xx_____ => ___xxxx_x______xx_x_xx_x.Contains(___xx_xxxxx__xx_____.ThoughtIdA) &&
                                                                                        ___xx_xxxxx__xx_____.ThoughtIdB == _______xxx__x_x__xx_)
                .Select(_x__x_x_xx____xx_xx => _x__x_x_xx____xx_xx.Id).ToList();
            // This scope is opened around a call that opens its own scope, so the removal runs
            // inside two nested scopes.
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                return _x_x______x__x__x_xxx_x(linkIds);
            }
        }

        /// <summary>
        /// Sends every id in one call together with _xxxx____x__xx____x_x_x. An empty list is
        /// passed through unchanged.
        /// </summary>
        public __xxxxx_xxx_xxxx_xxxx_x_ _x_x______x__x__x_xxx_x(List<Guid> _xxxx_xx_xx_xx_x_x__xxx_)
        {
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                return __x____x__xx_xxx__xxxx__.__x_x_xx_x__x__x_x_x___(_xxxx____x__xx____x_x_x, _xxxx_xx_xx_xx_x_x__xxx_);
            }
        }

        public __xxxxx_xxx_xxxx_xxxx_x_ _xxx__x_xx_x_xx_xxxxx_(Guid _x__xx_xx_______xx__xxxx)
        {
            using (_x_xxx_x_x_x_x___xx__x__._x_x__x_x_____x_x__(null))
            {
                return __x____x__xx_xxx__xxxx__.__xxxxxx_x___x_x____x_xx(_xxxx____x__xx____x_x_x, _x__xx_xx_______xx__xxxx);
            }
        }

        /// <summary>
        /// Thought entries qualify when the loaded Thought is non-null and its Kind is not Image;
        /// the property pattern also fails on null. Link entries qualify when the lookup (with
        /// true) finds a link. Any other entity type yields false.
        /// </summary>
        public bool ___x_xx_____xx___xx_xxxx(_xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x _x_x_xxxx___xx_x_xxx_x_x)
        {
            if (_x_x_xxxx___xx_x_xxx_x_x.____x_x_xx_xx__xxx____x == _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Thought)
            {
                var __xx_x____xxx___xxx_x_xxx = __x_x____xxx___xxx_x_xxx(_x_x_xxxx___xx_x_xxx_x_x.___xx_xx_xx_xx__xxx__).Thought;
                return __xx_x____xxx___xxx_x_xxx is { Kind: not ___x_xxxx_x_xx_xx__x____.Image };
            }
            else
            {
                return _x_x_xxxx___xx_x_xxx_x_x.____x_x_xx_xx__xxx____x == _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Link &&
                       (_x_x_x__xx__xx___xxx__x_(_x_x_xxxx___xx_x_xxx_x_x.___xx_xx_xx_xx__xxx__, true)
                           .Link != null);
            }
        }

        /// <summary>
        /// Wraps the source's id and type in an entry, using the same third value as the search
        /// overload, and hands it to the entry overload.
        /// </summary>
        public void _xxxx__x_x_xx____x_x_x__(IAttachmentSource _x_xx_x_x__x___xxxx__xxx) =>
            _xxxx__x_x_xx____x_x_x__(new _xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x(_x_xx_x_x__x___xxxx__xxx.Id, _x_xx_x_x__x___xxxx__xxx._____xx___xxxxx_x_x_xxxx,
                _xx_xx_x___x_x__xxx____._x_x_xxxx__x_x_x_x__x.__x___x_______xxx_xxx_xx));

        /// <summary>
        /// Only Link and Thought entities are forwarded. Any other searchable type is ignored
        /// without error.
        /// </summary>
        public void _xxxx__x_x_xx____x_x_x__(ISearchableEntity _x__xxx_xxxxxx__xx___x_)
        {
            if (_x__xxx_xxxxxx__xx___x_.SearchableEntityType == __x_x____x_xxxx__xx___x_.Link ||
                _x__xxx_xxxxxx__xx___x_.SearchableEntityType == __x_x____x_xxxx__xx___x_.Thought)
            {
                _xxxx__x_x_xx____x_x_x__(new _xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x(_x__xxx_xxxxxx__xx___x_.Id, _x__xxx_xxxxxx__xx___x_.SearchableEntityType,
                    _xx_xx_x___x_x__xxx____._x_x_xxxx__x_x_x_x__x.__x___x_______xxx_xxx_xx));
            }
        }

        /// <summary>
        /// Thought entries go straight to _x___xxx____x_x_xxxxxx. Types other than Thought and Link
        /// return at the next check. A Link id the lookup cannot resolve throws, and links whose
        /// Kind is Type are ignored.
        /// </summary>
        public void _xxxx__x_x_xx____x_x_x__(_xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x ___x__x___xx__xx___x_xx_)
        {
            if (___x__x___xx__xx___x_xx_.____x_x_xx_xx__xxx____x == _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Thought)
            {
                _x___xxx____x_x_xxxxxx(___x__x___xx__xx___x_xx_.___xx_xx_xx_xx__xxx__, true);
                return;
            }

            if (___x__x___xx__xx___x_xx_.____x_x_xx_xx__xxx____x != _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Link)
            {
                return;
            }

            var _x_x_x__xx__xx___xxx__x_xxx =
                _x_x_x__xx__xx___xxx__x_(___x__x___xx__xx___x_xx_.___xx_xx_xx_xx__xxx__, true).Link;

            if (_x_x_x__xx__xx___xxx__x_xxx == null)
            {
                throw new __xx_x__x__xxx___xx_xx_(___x__x___xx__xx___x_xx_.___xx_xx_xx_xx__xxx__);
            }

            if (_x_x_x__xx__xx___xxx__x_xxx.Kind == _x__x_x_x__x___x_xx____.Type)
            {
                return;
            }

            Guid _________xx__________xx___xx;

            // This block runs only when ___xx_xxx____xx___xxx_x_ is false or
            // _______x____x___xxxxxx_x is true. It loads the thought at ThoughtIdB to inspect its
            // state before moving.
            if (___xx_xxx____xx___xxx_x_ == false || _______x____x___xxxxxx_x)
            {
                var _______x___x__x_x_xxxx = __x_x____xxx___xxx_x_xxx(_x_x_x__xx__xx___xxx__x_xxx.ThoughtIdB)
                    .Thought!;
                if (___xx_xxx____xx___xxx_x_ == false)
                {
                    // A forgotten ThoughtIdB thought is recorded and
                    // __xxx__x___xx__x__xxxxx_(true) is called before the move happens.
                    if (_______x___x__x_x_xxxx.ForgottenDateTime.HasValue)
                    {
                        ___xx_x_xx____xxxx__x__x._x______xxx__x__xxxxxx(___x__x___xx__xx___x_xx_);
                        __xxx__x___xx__x__xxxxx_(true);
                    }
                }

                // When the flag is set and the thought's ACType is 1, the entry is recorded and
                // _xx_xxxxxxx_xxxxx_xx__x(false) is called.
                if (_______x____x___xxxxxx_x && _______x___x__x_x_xxxx.ACType == 1)
                {
                    ___xx_x_xx____xxxx__x__x._x______xxx__x__xxxxxx(___x__x___xx__xx___x_xx_);
                    _xx_xxxxxxx_xxxxx_xx__x(false);
                }
            }

            // Jump links lead to ThoughtIdB and every other meaning leads to ThoughtIdA. For a
            // link A→B, Jump selects B and any other meaning selects A.
            _________xx__________xx___xx = _x_x_x__xx__xx___xxx__x_xxx.Meaning ==
                                         __xx_____xx___xx__xxx_x.Jump
                ? _x_x_x__xx__xx___xxx__x_xxx.ThoughtIdB
                : _x_x_x__xx__xx___xxx__x_xxx.ThoughtIdA;

            // When the target is the thought already current, the entry goes to
            // ___x_xx____x_____xx_x_xx and no load happens.
            if (_________xx__________xx___xx == __xxx_x_xxxx_x_____x_x__.Id)
            {
                ___xx_x_xx____xxxx__x__x.___x_xx____x_____xx_x_xx(___x__x___xx__xx___x_xx_);
                return;
            }

            // Non-Jump entries are recorded here before moving. This can follow a recording of the
            // same entry in the block above.
            if (_x_x_x__xx__xx___xxx__x_xxx.Meaning != __xx_____xx___xx__xxx_x.Jump)
            {
                ___xx_x_xx____xxxx__x__x._x______xxx__x__xxxxxx(___x__x___xx__xx___x_xx_);
            }

            _x___xxx____x_x_xxxxxx(_________xx__________xx___xx, true);
        }

        // _xx__x_x_xx__x_xx_xx_xxx is true by default (default argument only valid for trailing arguments)

        public void _x___xxx____x_x_xxxxxx(Guid ___________xx_x____x_xx_, bool _xx__x_x_xx__x_xx_xx_xxx = true, _xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x _x_x_x_xxx_xxx_xxx___xx = null)
        {
            // When this check returns true, nothing is loaded or changed.
            if (_xx_xxx_xxx_xx_x_xxx_x_x._____xx___xx_xxxx__xx())
            {
                return;
            }

            // Skips the reload when data is already held, the target equals the current thought's
            // id, and the check on _x_x_xx_xx_x__x_____x_x_ with true passes.
            if (__xx_x___x__xx_____xxxx != null &&
                __xxx_x_xxxx_x_____x_x__ is { Id: var _____x________xx__x___x__x } && _____x________xx__x___x__x ==
                ___________xx_x____x_xx_ &&
                _x_x_xx_xx_x__x_____x_x_.__x__xxxxxx___xxxx__xxx(___________xx_x____x_xx_, true))
            {
                return;
            }

            // The cache flag passed here is read from ___xx_x_xx____xxxx__x__x.
            var apiCallData = _xxx_x_x__xx_xx__x__x(___________xx_x____x_xx_, ___xx_x_xx____xxxx__x__x._xxxxx_xxxxx_x__x___xxx_);

            // A failed load returns before any field, entry or notification is touched, so the
            // previous state stays intact.
            if (!apiCallData.___xxx___xxx__xx______x())
            {
                return;
            }

            if (___xx_x_xx____xxxx__x__x != null)
            {
                // With no entry supplied, a Thought entry is built with _x_x_xxxx__x_xx_xx_, a
                // different third value from the one the overloads use.
                if (_x_x_x_xxx_xxx_xxx___xx == null)
                {
                    _x_x_x_xxx_xxx_xxx___xx = new _xx_xx_x___x_x__xxx____._xx____x__xx__x___xxxx_x(___________xx_x____x_xx_,
                        _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Thought, _xx_xx_x___x_x__xxx____._x_x_xxxx__x_x_x_x__x._x_x_xxxx__x_xx_xx_);
                }

                // The entry is added before the id is set on the same object.
                ___xx_x_xx____xxxx__x__x.____x__xx_x_xxx_xx_x_x_x(_x_x_x_xxx_xxx_xxx___xx);
                ___xx_x_xx____xxxx__x__x._xx____xx_xxxxx_x(___________xx_x____x_xx_);
            }

            // Skipped when either of the two static flags is set.
            if (!__x_x_xx_xxxx_____x_xx__.___xxx__xx__xx_x_x_x && !_xx___x__x_xx__x_x_x._xxxx___xx_____x__x_x__x)
            {
                _xxx_xx_x__xx___x_____x(___________xx_x____x_xx_, _x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x.Thought);
            }

            // The shared field is replaced only after the success check, so the checks below read
            // the new thought.
            __xx_x___x__xx_____xxxx = apiCallData.Data;

            if (__xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx != null && __xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx.ForgottenDateTime.HasValue && !___xx_xxx____xx___xxx_x_)
            {
                __xxx__x___xx__x__xxxxx_(true);
            }

            if (__xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx != null && __xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx.ACType == 1 && _______x____x___xxxxxx_x)
            {
                _xx_xxxxxxx_xxxxx_xx__x(false);
            }

            // _xx__x_x_xx__x_xx_xx_xxx defaults to true, so callers that omit it trigger this
            // call.
            if (__xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx != null && _xx__x_x_xx__x_xx_xx_xxx)
            {
                _xx__x___x_xxxx__xx_x._xx_xx_xxxx___xx_____xx(__xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx.Id);
            }

            // These two calls run only after the shared field holds the new data.
            if (___xx_x_xx____xxxx__x__x != null)
            {
                ___xx_x_xx____xxxx__x__x._x_xxxx____x_xx__x_xxxx();
                ___xx_x_xx____xxxx__x__x._xxx____x_x___x_x__x__x_(___________xx_x____x_xx_);
            }

            _x__xx_xxx_x__x__x_x_x_x(false);

            // The notification carries the id of the loaded thought, not the requested argument.
            __xxx_xx_xx_xxx_x__x___x(new _xx_x_x_x_x____xxx_x_xx_(__xx_x___x__xx_____xxxx._xx_xx___x___x__xx_xx_xx.Id,
                __x_x____x_xxxx__xx___x_.Thought));
        }

        /// <summary>
        /// Acts only when the given id differs from the value returned by _xx_x_____xxx_xx_x_xx. In
        /// that case a background task stamps ActivationDateTime on the current thought, waits 1500
        /// ms, and reports using a UtcNow timestamp taken after the wait. Meanwhile the two stores
        /// record the id and cache events are cleared.
        /// </summary>
        public void _xx__xxxx_xx_x_x_x_xx_x(Guid __x_x_x_x____xxx_x_____x)
        {
            var _xx_xx__x___xxx__x_xx__x___x = _xx_x_____xxx_xx_x_xx.__x_x___xxx___xx_xx_xx_();

            if (_xx_xx__x___xxx__x_xx__x___x != __x_x_x_x____xxx_x_____x)
            {
                // The task is not awaited, so the store updates and the cache clearing below run
                // before the delay ends.
                Task.Run(() =>
                {
                    try
                    {
                        // The shared field is read when the task runs, so it holds whatever
                        // thought is current at that moment.
                        var thought =
                            __xx_x___x__xx_____xxxx?._xx_xx___x___x__xx_xx_xx;

                        if (thought != null)
                        {
                            thought.ActivationDateTime =
                                DateTime.UtcNow;
                        }

                        Thread.Sleep(1500);
                        ___xxxx___x_xxx_x_x_xxx_(DateTime.UtcNow, __x_x_x_x____xxx_x_____x);
                        // The remote call runs only when this static flag is true.
                        if (__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_._xxx____xx___xxx_x_xx__)
                        {
                            __x____x__xx_xxx__xxxx__.__xx__xxxx___xxx_xx_xx__(_x_x_xx_xx_x__x_____x_x_.___xxxxxx_______xxx_x.___xxx____xxx___xx__x___, __x_x_x_x____xxx_x_____x);
                        }
                    }
                    catch (Exception __xxx__x_x__xx_xx_)
                    {
                        // Any exception in the task is caught and logged with code 2571. The ?.
                        // turns a null exception into an empty suffix.
                        _xxx___x_xxx_x__x_x_x_.____xx____x____xx_______(
                            __xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                                _x_x_xxxxxx_xxxxxx__xxx_(" ", "") + __xxx__x_x__xx_xx_?.ToString()), 2571);
                    }
                });
                _xx_x_____xxx_xx_x_xx._xx___x___x_xx_x__xx_x_x(__x_x_x_x____xxx_x_____x);
                _x_x_xx_xx_x__x_____x_x_._x_x__x__xxx__xx__x__xx._xx___x___x_xx_x__xx_x_x(__x_x_x_x____xxx_x_____x);

                // this wipes out the past cache events, preventing, for example, reacting to the same activation twice
                _x_x_xx_xx_x__x_____x_x_.__x___xx__x_xxxx_x__xx();
            }

            // Runs whether or not the id changed.
            ____x__x_xx_____xxx_xxxx();
        }

        // each ContentAttachment has a list of strings that match that Thought (multiple matches when Links point to the same Thought)

        public void _x__xxxx__xxx_x_xxxxxxxx(List<__xx__x_xxx_xx_xxx_xxxx> _xx__xx___x___xx_x___xxx)
        {
            // loops through sublists of strings that are equal (case-insensitive)
            foreach (var __xx_xxx___x__xxx___x_ in _xx__xx___x___xx_x___xxx
                         .Where(_xx__x_x___xx___xxx_xx_x => _xx__x_x___xx___xxx_xx_x.__xx_xx_x_xxx__x_x_xxx_x != null &&
                                                            _xx__x_x___xx___xxx_xx_x
                                                                .__xx_xx_x_xxx__x_x_xxx_x!.NameForSearch != null)
                         .GroupBy(_xx___x_xxx___x_xx__xxx => _xx___x_xxx___x_xx__xxx.__xx_xx_x_xxx__x_x_xxx_x!
                             .NameForSearch?.ToLower()).Where(_xx__x___xx___xxx_xx_x_x => _xx__x___xx___xxx_xx_x_x.Count() > 1))
            {
                // Only groups of two or more entries whose NameForSearch values match ignoring
                // case reach this point. Entries with a null NameForSearch were filtered out
                // earlier. For example, "Alpha" and "alpha" both get rewritten, while a lone
                // "Beta" is left as is.
                foreach (var _x__x__xxxx_x_x__xxx__xx in __xx_xxx___x__xxx___x_)
                {
                    // Entries of other entity types in the group keep their original text.
                    if (_x__x__xxxx_x_x__xxx__xx.__xx_xx_x_xxx__x_x_xxx_x is _xx_xxx_x_xxxxxxx__x_x_)
                    {
                        try
                        {
                            // If the loader throws _xx__xxx_x___x_xxxx__x, the entry keeps its
                            // existing string.
                            _x__x__xxxx_x_x__xxx__xx._x__x__xxxx_x_x__xxx__xx =
                                _xxxx__xx_xxxx_x_xx__x_(
                                    (_xx_xxx_x_xxxxxxx__x_x_)_x__x__xxxx_x_x__xxx__xx
                                    .__xx_xx_x_xxx__x_x_xxx_x!);
                        }
                        catch (_xx__xxx_x___x_xxxx__x)
                        {
                            // no need to do anything if it has no Thought
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds a label from the entity's own name. It uses the ids in _x_xxx___xx_xxx_x___xxxx
        /// when that list is non-empty, otherwise those in __xx__x____xxx_xxx_xxxx_. With both
        /// lists empty, the plain name is returned. For a list [P, Q] the result is the name, a
        /// separator, then P and Q joined by a second separator.
        /// </summary>
        private string _xxxx__xx_xxxx_x_xx__x_(_xx_xxx_x_xxxxxxx__x_x_ _xx___xx__xxxxxxx_x___x)
        {
            var _____xxxx_xx_x_xx__x____ = _xxx_x_x__xx_xx__x__x(_xx___xx__xxxxxxx_x___x.Id, false);
            IReadOnlyList<_xx_xxx_x_xxxxxxx__x_x_> _x__xxxx__xxxxxx____x__x__;

            if (_____xxxx_xx_x_xx__x____.Data._x_xxx___xx_xxx_x___xxxx.Count > 0)
            {
                _x__xxxx__xxxxxx____x__x__ = _____xxxx_xx_x_xx__x____.Data._x_xxx___xx_xxx_x___xxxx;
            }
            else if (_____xxxx_xx_x_xx__x____.Data.__xx__x____xxx_xxx_xxxx_.Count > 0)
            {
                _x__xxxx__xxxxxx____x__x__ = _____xxxx_xx_x_xx__x____.Data.__xx__x____xxx_xxx_xxxx_;
            }
            else
            {
                return _xx___xx__xxxxxxx_x___x._x__xx_xxxxxx____xxxxx_x;
            }

            var __x_xx_xx_x___x_xx_xx_xx = string.Join(_x_x_xxxxxx_xxxxxx__xxx_("¼\u0085\u008A", ""),
                _x__xxxx__xxxxxx____x__x__.Select(_x__x_x_xx____xx_xx => _x__x_x_xx____xx_xx._x__xx_xxxxxx____xxxxx_x));
            return _xx___xx__xxxxxxx_x___x._x__xx_xxxxxx____xxxxx_x + _x_x_xxxxxx_xxxxxx__xxx_("ûÞÉ", "") + __x_xx_xx_x___x_xx_xx_xx;
        }

        /// <summary>
        /// Serves data from the cache when possible and otherwise makes a remote call.
        /// _xx__x___x_xxxx__xx_x is true only when _______x____x___xxxxxx_x is set and the third
        /// argument is false. A failed result is returned without being cached. A successful one is
        /// cached and, when it is the current thought and the second argument is true, it also
        /// becomes the shared field.
        /// </summary>
        public _____xxx__xx____x_xx_xx _xxx_x_x__xx_xx__x__x(Guid _xx_x___x_x_x___xxxx_x, bool ___xxx_xx_x____xx__x_xxx, bool _xxx__x_x___xxxxx___xx__ = false)
        {
            // The null! only satisfies nullable analysis. A cache miss leaves this null, and the
            // block below then assigns the remote result.
            _____xxx__xx____x_xx_xx __xxxx_xx__xx__xx___x_x_x = null!;
            var _xx__x___x_xxxx__xx_x = _______x____x___xxxxxx_x && !_xxx__x_x___xxxxx___xx__;
            // Both preparatory calls run before every lookup, whether it ends up served from the
            // cache or remotely.
            __xxxxx_x_xx___x_x___x_();
            _xxxx_xxxxx_x_x__x_xx_x();

            var __x_x_x_xxx_xxxx_xx__x__x = _x_x_xx_xx_x__x_____x_x_._xxx__x_x___xxxxx____x_(_xx_x___x_x_x___xxxx_x, ___xxx_xx_x____xx__x_xxx,
                ___xx_xxx____xx___xxx_x_, false, true, _xx__x___x_xxxx__xx_x);
            if (__x_x_x_xxx_xxxx_xx__x__x is not null)
            {
                __xxxx_xx__xx__xx___x_x_x = _____xxx__xx____x_xx_xx._x_____xxxxxxxxx_x___x_x(__x_x_x_xxx_xxxx_xx__x__x);
            }

            if (__xxxx_xx__xx__xx___x_x_x == null)
            {
                __xxxx_xx__xx__xx___x_x_x = __x____x__xx_xxx__xxxx__.__xxx____xxxxxx_xxx_x___(
                    _x_x_xx_xx_x__x_____x_x_.___xxxxxx_______xxx_x.___xxx____xxx___xx__x___, _xx_x___x_x_x___xxxx_x, ___xxx_xx_x____xx__x_xxx,
                    ___xx_xxx____xx___xxx_x_, _xx__x___x_xxxx__xx_x,
                    true);
            }

            if (!__xxxx_xx__xx__xx___x_x_x.___xxx___xxx__xx______x())
            {
                return __xxxx_xx__xx__xx___x_x_x;
            }

            _x_x_xx_xx_x__x_____x_x_.___xx__x__xx__x_xx__x___(__xxxx_xx__xx__xx___x_x_x.Data);

            // The shared field is refreshed only for the current thought's id, and only when the
            // second argument is true.
            if (__xxx_x_xxxx_x_____x_x__ is { Id: var _____x________xx__x___x__x } &&
                _____x________xx__x___x__x == _xx_x___x_x_x___xxxx_x && ___xxx_xx_x____xx__x_xxx)
            {
                __xx_x___x__xx_____xxxx = __xxxx_xx__xx__xx___x_x_x.Data;
            }

            return __xxxx_xx__xx__xx___x_x_x;
        }
    }
}
