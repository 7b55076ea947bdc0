/*
 * Loads a result holding item updates, link updates, entry lists and boolean flags, turns it into
 * one published change set plus some per-item follow-up calls, and forwards several other requests
 * to the same service object. The main method loads its data inside a tracking scope and picks
 * item and link updates by one of two flags depending on the sign of its argument. It then adds
 * ids from each kind of update to a single changes object built from an instance field, and
 * publishes that object only if something was added. Updated items that fail a static check are
 * handled one at a time after that publish. The remaining methods are thin wrappers; the two that
 * write a setting both finish with the same static call on an instance field.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
    public abstract partial class _x_x___xxxxx_x_x___x_xxx
    {
        /// <summary>
        /// Loads the data for the given signed value and applies it. The sign chooses the filter
        /// flag, each update kind adds ids to one changes object, and that object is published at
        /// most once. A failed load returns silently.
        /// </summary>
        public void _xxx_x_x_x___xxxx_xxxxx_(
            int _xx______x_xxx__xxxx_x__
        )
        {
            // Declared outside the using block so the result is still visible after the scope has
            // been disposed.
            _x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<
                _x_xxx__xx_xxx___._xx__x__x_xxxx_xx_____x._xx_____xxxxxxx__xxxx_x
            > result;
            // Only the load runs inside the scope opened with a null trackingId; the scope is
            // disposed before any changes are built or published.
            using (______x__x__x____x___x_x._x__x_xx____x_x___x___(
                trackingId: null
            ))
            {
                result = _x_x___xx__x__xx___xxxxx
                    .__xxxxx__xx__xxxx_x_xx(
                        _x_xxx_x__x_x_xxx__x____.
                            _x__x___x___x____xxxx___,
                        _xx______x_xxx__xxxx_x__
                    );
            }
            // A failed load ends the method with no queue calls, no publish and no per-item
            // handling.
            if (!result.Succeeded())
            {
                return;
            }
            var data = result.Item;
            // The changes object only collects ids and flags; nothing leaves it until the single
            // publish further down.
            var changes = _x_xxx__xx_xxx___.____x____x_x______xx_
                ._xxx___xx_xx__x__x_x__x_(__xx_xxxx__xxxx_x__xxx_);
            // Every branch that adds to changes sets this, so an empty change set is never
            // published.
            var changed = false;
            // These are deferred LINQ queries, not copies. Every Any, Where and foreach below runs
            // the filter again over data's collections, so those collections must stay unchanged
            // while this method runs.
            IEnumerable<_x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx.___xxx__x__x____xxxxxx_x> itemUpdates;
            IEnumerable<_x_xxx__xx_xxx___.__x_x_x____x_x____xx_xx._xx_x___x___x____xx_xxx> linkUpdates;
            // For example, -1 keeps updates whose _xx_x_xxx__xx__x_xx_x__x is true, while 0 or 3
            // keep those whose __x_xx_xxxx_xx__xxx_xxx is true. Items and links always use the
            // same flag.
            if (_xx______x_xxx__xxxx_x__ < 0)
            {
                itemUpdates =
                    data.__xx___x___x___xxxxxxx
                        .Where(item =>
                        {
                            return item.
                                _xx_x_xxx__xx__x_xx_x__x;
                        });
                linkUpdates =
                    data._xxxx_x_xxxxxx_x_x_xx_x
                        .Where(item =>
                        {
                            return item.
                                _xx_x_xxx__xx__x_xx_x__x;
                        });
            }
            else
            {
                itemUpdates =
                    data.__xx___x___x___xxxxxxx
                        .Where(item =>
                        {
                            return item.
                                __x_xx_xxxx_xx__xxx_xxx;
                        });
                linkUpdates =
                    data._xxxx_x_xxxxxx_x_x_xx_x
                        .Where(item =>
                        {
                            return item.
                                __x_xx_xxxx_xx__xxx_xxx;
                        });
            }
            // Each Moved item gets a queue name derived from its id, and that name is passed on
            // one item at a time before the change set is built. The same moved item also goes
            // into the Created/Moved list below.
            foreach (var item in
                itemUpdates
                    .Where(update =>
                    {
                        return update.____x___xxx_x________x
                            == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                _x_____xx__xxxx___xx_x__.Moved;
                    }))
            {
                var queueName = ___xx__x___xx_xx_x_x__x(
                    item.______x_xx_x_x_xx_x_x
                );
                _x____xx____xx_x_x____(
                    queueName
                );
            }
            // The Any guard means the call below never gets an empty array and changed stays false
            // when there are no deletions.
            if (itemUpdates
                .Any(item =>
                {
                    return item.____x___xxx_x________x
                        == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                            _x_____xx__xxxx___xx_x__.Deleted;
                })
            )
            {
                // The ids of deleted items are sent as one array.
                changes.__xx_xxxxx_x___xxx___x__(
                    itemUpdates
                        .Where(item =>
                        {
                            return item.____x___xxx_x________x
                                == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                    _x_____xx__xxxx___xx_x__.Deleted;
                        })
                        .Select(item =>
                        {
                            return item.______x_xx_x_x_xx_x_x;
                        })
                        .ToArray()
                );
                changed = true;
            }
            // Created and Moved items share one list. For example, two created items and one moved
            // item give a single three-id array.
            if (itemUpdates
                .Any(item =>
                {
                    return item.____x___xxx_x________x
                        == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                            _x_____xx__xxxx___xx_x__.Created ||
                    item.____x___xxx_x________x
                        == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                            _x_____xx__xxxx___xx_x__.Moved;
                })
            )
            {
                changes.__xxxxx_____xx_x_x__xxx(
                    itemUpdates
                        .Where(item =>
                        {
                            return item.____x___xxx_x________x
                                == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                    _x_____xx__xxxx___xx_x__.Created ||
                            item.____x___xxx_x________x
                                == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                    _x_____xx__xxxx___xx_x__.Moved;
                        })
                        .Select(item =>
                        {
                            return item.______x_xx_x_x_xx_x_x;
                        })
                        .ToArray()
                );
                changed = true;
            }
            // This collection has no status filter and is not narrowed by the sign check, so every
            // entry's id is added.
            if (data._x__xxx____xx_xx_x_xxxx
                .Any()
            )
            {
                changes._xx_xxx___xx_x____x(
                    data._x__xxx____xx_xx_x_xxxx
                        .Select(entry =>
                        {
                            return entry.______x_xx_x_x_xx_x_x;
                        })
                        .ToArray()
                );
                changed = true;
            }
            // Like the block above, every entry in this collection is added unfiltered whenever it
            // is non-empty.
            if (data.__x_xx_x___x__xx___x_xx
                .Any()
            )
            {
                changes.__x__xx_xx_xxxxxx_xxx(
                    data.__x_xx_x___x__xx___x_xx
                        .Select(entry =>
                        {
                            return entry.______x_xx_x_x_xx_x_x;
                        })
                        .ToArray()
                );
                changed = true;
            }
            // Link updates go through the same Any-then-Where pattern, with deletions and updates
            // sent as separate arrays.
            if (linkUpdates
                .Any(item =>
                {
                    return item.__xxxxxxx_x_xx_xx_x___x_
                        == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                            _xx_xxxxxx___xxx__xx_x__.Deleted;
                })
            )
            {
                changes._x_xxxxxxxx___xxx_xxx__x(
                    linkUpdates
                        .Where(item =>
                        {
                            return item.__xxxxxxx_x_xx_xx_x___x_
                                == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                    _xx_xxxxxx___xxx__xx_x__.Deleted;
                        })
                        .Select(item =>
                        {
                            return item.______x_xx_x_x_xx_x_x;
                        })
                        .ToArray()
                );
                changed = true;
            }
            if (linkUpdates
                .Any(item =>
                {
                    return item.__xxxxxxx_x_xx_xx_x___x_
                        == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                            _xx_xxxxxx___xxx__xx_x__.Updated;
                })
            )
            {
                changes.__x__xxx__x__xx_xx__xxx(
                    linkUpdates
                        .Where(item =>
                        {
                            return item.__xxxxxxx_x_xx_xx_x___x_
                                == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                    _xx_xxxxxx___xxx__xx_x__.Updated;
                        })
                        .Select(item =>
                        {
                            return item.______x_xx_x_x_xx_x_x;
                        })
                        .ToArray()
                );
                changed = true;
            }
            // Each of these six flags is checked on its own, so any combination can fire, and each
            // one alone is enough to trigger the publish.
            if (data.__x___x_x_x_________xx__)
            {
                changes._x__xxxx_x_x_x_xxxxx_x__();
                changed = true;
            }
            if (data.__xx_xx_x__xx_xx_x__xx)
            {
                changes.__x_x__x__xxxx_xx__xx_x_();
                changed = true;
            }
            if (data.__x_xxx_xx_____xxx_xxxxx)
            {
                changes.___xxxx_xxxxxxx___xxxxxx();
                changed = true;
            }
            if (data._x___x_x_xx_xx_x__x)
            {
                // Passes the default value of the parameter's type instead of a value taken from
                // data.
                changes._xx___x___x___xx_xx__x__(
                    default
                );
                changed = true;
            }
            if (data.__xxx__x_xxxxx__x__x_)
            {
                changes.__xx__xxx_xx_x_xxx_xx();
                changed = true;
            }
            if (data._x__xxxxx_x__x__x__x_x)
            {
                changes.___xxx__xx_x___x__xx___();
                changed = true;
            }
            // Updated items are split by the static check called with false. Each item that passes
            // is added to the Created/Moved list as its own one-element array, so this call can
            // run once per item.
            foreach (var item in
                itemUpdates
                    .Where(update =>
                    {
                        return update.____x___xxx_x________x
                            == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                _x_____xx__xxxx___xx_x__.Updated;
                    }))
            {
                if (___x_x_xx__x___x_______x._____x_xx__x___xx_xx(
                    item.______x_xx_x_x_xx_x_x,
                    false
                ))
                {
                    changes.__xxxxx_____xx_x_x__xxx(
                        new[]
                        {
                            item.______x_xx_x_x_xx_x_x
                        }
                    );
                    changed = true;
                }
            }
            // Wraps the collected changes in a new object and publishes it through the static
            // member, once per call of this method.
            if (changed)
            {
                _x_xxx__xx_xxx___.__xx__xxx__xxxxxxxxxxxx_
                    ._x_x___x_xx__x__x___x(
                        new _x_xxx__xx_xxx___._xx_x____xx___xx_xx__x_(
                            changes
                        )
                    );
            }
            // This second pass runs only after the publish. The static check is called again
            // rather than reused from the first pass, and each item that fails it goes through the
            // instance method with its id and two false arguments.
            foreach (var item in
                itemUpdates
                    .Where(update =>
                    {
                        return update.____x___xxx_x________x
                            == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                _x_____xx__xxxx___xx_x__.Updated;
                    }))
            {
                if (!___x_x_xx__x___x_______x._____x_xx__x___xx_xx(
                    item.______x_xx_x_x_xx_x_x,
                    false
                ))
                {
                    ___xx__xxx____xx_x_x___(
                        item.______x_xx_x_x_xx_x_x,
                        false,
                        false
                    );
                }
            }
        }
        /// <summary>
        /// Loads attachments for the given Guid with the Internal value and true, and returns the
        /// first one whose Type is Notes. It returns default both when the load fails and when no
        /// Notes attachment exists, so callers cannot tell these two cases apart.
        /// </summary>
        public _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__ ____x__x_xxx_xxxxx__x_(
            Guid _x_xx_xxxx_xxxxxxx_xxx_
        )
        {
            var result = ___xx__xxxxxxxxxx___x_x_(
                _x_xx_xxxx_xxxxxxx_xxx_,
                _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.Internal,
                true
            );
            if (!result.Succeeded())
            {
                return default;
            }
            return result.Item
                .FirstOrDefault<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__>(attachment =>
                {
                    return attachment.Type
                            == _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.
                                __x_xx_xxxx___x_x_____x_.Notes;
                });
        }
        /// <summary>
        /// Passes the current entries, the given value and the open stream to the service, then
        /// runs the queue call and the static call before returning the service result unchanged.
        /// Those two follow-up calls run whether or not the result succeeded, and the stream is not
        /// disposed here.
        /// </summary>
        public _x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _x_xx__xxxxxxxx_x__x___x(
            _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxx_____xx__x__x__ _x__xxxx__xxx___x___, FileStream _____xx__xxx____xx_xx_xx
        )
        {
            // The entries are fetched again on each call rather than kept between calls.
            var entries = _x__x____xxx_x_x__xx___x()
                ._xxx__x_xxx_x___x___;
            var result = _x_x___xx__x__xx___xxxxx.___x__xx___x_x___x_x_x_x(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                entries, _x__xxxx__xxx___x___, _____xx__xxx____xx_xx_xx
            );
            // The queue name comes from __xxx__xxxxxxxxxxxx_xx(false), not from the arguments of
            // this method.
            _x____xx____xx_x_x____(__xxx__xxxxxxxxxxxx_xx(false));
            ___x_x_xx__x___x_______x._x_x_xxx_xx__xx__x_x.___x___xx_xx__xx__xx_x__(
                __x___x_x_x_x____x__xxxx
            );
            return result;
        }
        /// <summary>
        /// Works like the method above but for a BrainSettingKey and a string value. It makes the
        /// same static call afterwards, with no queue call, and returns the result regardless of
        /// success.
        /// </summary>
        public _x_xxx__xx_xxx___.ServiceResults.__xx____x__xxxx_xx_xxxx _xx_x_x__xx___x__xxx_xxx(
            _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.BrainSettingKey __x__xxx_x___x_x_x_x, string value
        )
        {
            var entries = _x__x____xxx_x_x__xx___x()
                ._xxx__x_xxx_x___x___;
            var result = _x_x___xx__x__xx___xxxxx._______xxxxx__xxx____x__(
                _x_xxx_x__x_x_xxx__x____._x__x___x___x____xxxx___,
                entries, __x__xxx_x___x_x_x_x, value
            );
            ___x_x_xx__x___x_______x._x_x_xxx_xx__xx__x_x.___x___xx_xx__xx__xx_x__(
                __x___x_x_x_x____x__xxxx
            );
            return result;
        }
        /// <summary>
        /// Forwards to the service inside a tracking scope with a null trackingId. The service
        /// result is computed before the scope is disposed on return; both bools default to false.
        /// </summary>
        public _x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<_x_xxx__xx_xxx___._x__x_xxxxx_xxxxx_xxxxx_> _xx_xxx_xxx_x_x___x_x__x(
            Guid __xx_____xxxxxx_x__xx, _x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__ _____x___xx_x_x______,
            bool __xx_xxx_x_xx__x_x__xxx = false, bool _xxxxx___xx_xxx__xx_x_ = false
        )
        {
            using (______x__x__x____x___x_x._x__x_xx____x_x___x___(
                trackingId: null
            ))
            {
                return _x_x___xx__x__xx___xxxxx._x_x___xx__x__xxxx_x_x(
                    __xx_xxxx__xxxx_x__xxx_,
                    __xx_____xxxxxx_x__xx,
                    _____x___xx_x_x______,
                    __xx_xxx_x_xx__x_x__xxx,
                    _xxxxx___xx_xxx__xx_x_
                );
            }
        }
        /// <summary>
        /// The id sent to the service comes from casting the static member to EntityBase. If that
        /// cast fails, the language throws InvalidCastException before the service is called.
        /// </summary>
        public _x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__> _x_____xxx______xxx_xxxx(
            Guid __x_xx__x____xxx_xxxx,
            _x_xxx__xx_xxx___.ServiceResults._x__xxx_xx_x_x_xx__xx_x_ ___x__x_x____xxxx__x_xx,
            bool ____x_________xxxxx__xxx = false
        )
        {
            using (______x__x__x____x___x_x._x__x_xx____x_x___x___(
                trackingId: null
            ))
            {
                return _x_x___xx__x__xx___xxxxx.___xx__x_x_x_xx___x___(
                    __xx_xxxx__xxxx_x__xxx_,
                    ((_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)_x_x__xxxx___x_____xxx_x._x___x___x_x_x_xxx_x____).Id,
                    __x_xx__x____xxx_xxxx, ___x__x_x____xxxx__x_xx, ____x_________xxxxx__xxx
                );
            }
        }
        /// <summary>
        /// Passes the instance field, the list and the bool straight to the service with no scope,
        /// and returns its result unchanged.
        /// </summary>
        public _x_xxx__xx_xxx___.ServiceResults._x_xxx_x_x__xxx_x_xx____<_x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.___xx_x_x___xx____x__> __xxxx___x__xx__x__xx___(List<Guid> _x__xx_x_xxxxx___x___xx,
            bool _x_xx____xxx___x_xx_xx_x)
        {
            return _x_x___xx__x__xx___xxxxx.___xx___xxx_xxxxxx__x_xx(
                __xx_xxxx__xxxx_x__xxx_, _x__xx_x_xxxxx___x___xx, _x_xx____xxx___x_xx_xx_x
            );
        }
        /// <summary>
        /// Passes the instance field and the given Guid to the service with no scope, and returns
        /// its result unchanged.
        /// </summary>
        public _x_xxx__xx_xxx___.ServiceResults.___x__xxx_x__xxx_xx__xx _x_x_x____x_xx_x___x__xx(Guid __x_xxx__x__xx__x_x_x_)
        {
            return _x_x___xx__x__xx___xxxxx._xx_x______x___x__xx___(
                __xx_xxxx__xxxx_x__xxx_, __x_xxx__x__xx__x_x_x_
            );
        }
    }
}
