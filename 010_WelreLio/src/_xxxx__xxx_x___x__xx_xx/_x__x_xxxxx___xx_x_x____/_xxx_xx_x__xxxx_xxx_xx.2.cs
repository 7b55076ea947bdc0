/*
 * Answers per-thought queries against the current layout and runs three work queues built in
 * _x____xxx_x_xx___x_xxx: one refetches each queued node's thought from a service, one invokes
 * queued actions, and one passes physics layouts to a layout method. Dragged node positions are
 * kept in DraggedNodes, which is created on first write and read as empty while null.
 * __x_x_xxxxx__x__xxx___x is the main refresh path: it starts a delayed task, applies a node call
 * over one tuple set, queues nodes from the main layout and up to three other layouts, then
 * applies a pending item whose type matches. Until the queues are built, calls made through ?.
 * drop their work.
 */
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____ {
    public partial class _xxx_xx_x__xxxx_xxx_xx : WelreLio._x__x_xxxxx__xxx_xx.IStageController {
        /// <summary>
        /// Returns false only when _xx_xxx__xx_x_____x__xx rejects the ID, or when the lookup finds
        /// an item whose ____xx_xxxxxxx____x__x_x is false; a missing lookup target or an unknown
        /// ID counts as true.
        /// </summary>
        public bool ___xx__xxx_x_x_xx_x___x_(System.Guid thoughtId) {
            if (!_xx_xxx__xx_x_____x__xx(thoughtId)) {
                return false;
            }
            _x_x___x__xxxx____xxxx item;
            return ___x_xx___x_x_xxx_x_x__ == null || !___x_xx___x_x_xxx_x_x__._x_x__xx_xx___xx_x__xx(thoughtId, out item) || item.____xx_xxxxxxx____x__x_x;
        }
        
        /// <summary>
        /// Mirrors the method above with the default reversed: an ID failing
        /// ___x_xx__xxx_xxx_x_x__x gives true, and false needs a found item with _x__xxxxxx_xx_
        /// false.
        /// </summary>
        public bool __x_x___x__x_xx_xx__x___(System.Guid thoughtId) {
            if (!___x_xx__xxx_xxx_x_x__x(thoughtId)) {
                return true;
            }
            _x_x___x__xxxx____xxxx item;
            return ___x_xx___x_x_xxx_x_x__ == null || !___x_xx___x_x_xxx_x_x__._x_x__xx_xx___xx_x__xx(thoughtId, out item) || item._x__xxxxxx_xx_;
        }

        /// <summary>
        /// The same predicate used by __x_x___x__x_xx_xx__x___ picks one of two calls, so each ID
        /// goes to exactly one of them.
        /// </summary>
        private void _x_xxx_xxx___x___x__x___(System.Guid thoughtId) {
            if (___x_xx__xxx_xxx_x_x__x(thoughtId)) {
                _x____xxx_xx__x_xx___xx(thoughtId);
                return;
            }
            _______x_x_x__x_xxx_(thoughtId);
        }
        
        public _x_x___x__xxxx____xxxx._x__xxx_x_x_xx_xx_x_xxxx __xx_x___x_x___x__x__x(System.Guid thoughtId) {
            // The layout type check comes first, so for that layout type every ID gets this value
            // whatever the predicate says.
            if (_x__x_xxx_xxx_xxx___x_x is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx) {
                return _x_x___x__xxxx____xxxx._x__xxx_x_x_xx_xx_x_xxxx.__xxx_x______xx___x_;
            }
            if (_xx_xxx__xx_x_____x__xx(thoughtId)) {
                return _x_x___x__xxxx____xxxx._x__xxx_x_x_xx_xx_x_xxxx._x__x___x___x_xx_xx___x;
            }
            return _x_x___x__xxxx____xxxx._x__xxx_x_x_xx_xx_x_xxxx._xx___xxx_x_xx_xx_x_;
        }
        
        public System.Guid ____x_x_x_xxxx____x_xxx {
            get {
                // Gives default(Guid) when there is no current layout; otherwise it casts the
                // nested object to EntityBase and returns its Id.
                if (_x__x_xxx_xxx_xxx___x_x != null) {
                    return ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)_x__x_xxx_xxx_xxx___x_x.___x_xx_xx_xx____xx__xx._x_x__x__xxxxx__xxxxxxxx).Id;
                }
                return default(System.Guid);
            }
        }
        
        /// <summary>
        /// An iterator, so the null check and the key walk run only when the caller enumerates; a
        /// null dictionary yields an empty sequence rather than throwing.
        /// </summary>
        public System.Collections.Generic.IEnumerable<System.Guid> __xxx__xxxx__x_x___xx_() {
            if (_xx__x_x__xxxx___x______.DraggedNodes == null) {
                yield break;
            }
            foreach (System.Guid id in _xx__x_x__xxxx___x______.DraggedNodes.Keys) {
                yield return id;
            }
        }
        
        /// <summary>
        /// Gives null both when the dictionary is missing and when the ID has no stored position,
        /// so callers cannot tell the two cases apart.
        /// </summary>
        public System.Nullable<CoreFx.System.Drawing.PointF> _________xx___x__xxxxx_(System.Guid thoughtId) {
            if (_xx__x_x__xxxx___x______.DraggedNodes == null) {
                return default(System.Nullable<CoreFx.System.Drawing.PointF>);
            }
            if (_xx__x_x__xxxx___x______.DraggedNodes.ContainsKey(thoughtId)) {
                return new System.Nullable<CoreFx.System.Drawing.PointF>(_xx__x_x__xxxx___x______.DraggedNodes[thoughtId]);
            }
            return default(System.Nullable<CoreFx.System.Drawing.PointF>);
        }
        
        /// <summary>
        /// Creates the dictionary on first use; the indexer then adds the entry or overwrites an
        /// existing position for the same ID.
        /// </summary>
        public void ____x____xx_xxxxxxxx__(System.Guid thoughtId, CoreFx.System.Drawing.PointF position) {
            if (_xx__x_x__xxxx___x______.DraggedNodes == null) {
                _xx__x_x__xxxx___x______.DraggedNodes = new System.Collections.Concurrent.ConcurrentDictionary<System.Guid, CoreFx.System.Drawing.PointF>();
            }
            _xx__x_x__xxxx___x______.DraggedNodes[thoughtId] = position;
        }
        
        /// <summary>
        /// Creates the dictionary first, so the helper always receives a non-null dictionary even
        /// if no position was ever stored.
        /// </summary>
        public void ___x_______xx_x_x_xx____(System.Guid thoughtId) {
            if (_xx__x_x__xxxx___x______.DraggedNodes == null) {
                _xx__x_x__xxxx___x______.DraggedNodes = new System.Collections.Concurrent.ConcurrentDictionary<System.Guid, CoreFx.System.Drawing.PointF>();
            }
            WelreLio._x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x._____xxx____xx__x_xxx<System.Guid, CoreFx.System.Drawing.PointF>(_xx__x_x__xxxx___x______.DraggedNodes, thoughtId);
        }
        
        /// <summary>
        /// IDs added here are skipped by the node-refresh worker built in _x____xxx_x_xx___x_xxx
        /// until that queue's second callback clears the collection.
        /// </summary>
        public void _xx_xx__xx__x_x_x_x_x__x(System.Collections.Generic.IEnumerable<System.Guid> thoughtIds) {
            foreach (System.Guid id in thoughtIds) {
                __xxx_x_x__xx__xx_xxx__x.Add(id);
            }
        }

        /// <summary>
        /// Builds the three queues; until this runs their fields are null.
        /// </summary>
        private void _x____xxx_x_xx___x_xxx() {
            _x__x___xx____xx___x = new WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx__x_xxx__x__xx_xxxx<_x_x___x__xxxx____xxxx>(4, new System.Action<_x_x___x__xxxx____xxxx>((_x_x___x__xxxx____xxxx node) => {
                // The per-node worker skips IDs in the skip collection and nodes of the ACType
                // matching enum value 1 while the service flag is set; otherwise it fetches the
                // thought by Id.
                WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x thought = null;
                if (__xxx_x_x__xx__xx_xxx__x.Contains(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)node.___xxx_xx_x_x_xxx_xxxxxx).Id) || node.___xxx_xx_x_x_xxx_xxxxxx.ACType == WelreLio._x_x_xxx__xx__x_xxx_x___.__x____xx___xxxxx__x___x._xx__x_x__x_x_xxxx_xx__((System.Enum)(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxxx__x____xx__xxx)1) && _xxx_xx__x__xx__xxxx_x_x.__x_xxxxxxxx_xx__xx___) {
                    return;
                }
                WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxxxx_xxxxxxx_xx_xxx_ result = _xxx_xx__x__xx__xxxx_x_x._xxxx____x_xxxx__xxx___x(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)node.___xxx_xx_x_x_xxx_xxxxxx).Id);
                // On a failed result the node is left untouched and no follow-up call is made.
                if (((WelreLio._x_xxx__xx_xxx___.ServiceResults.ServiceResultBase<WelreLio._x_xxx__xx_xxx___.ServiceResults.__xxxxx_xxxxxxx_xx_xxx_>)result).Succeeded()) {
                    thought = result.Data;
                    node._______x__x___x__xx__xx_ = thought._xx_x__x__xxxx__x__x____;
                    // The node receives the thought only while __x__x_xx_x_xxxx_xx___ is false,
                    // whereas _______x__x___x__xx__xx_ is copied on every successful fetch.
                    if (!node.__x__x_xx_x_xxxx_xx___) {
                        node._x___x_x__x_x___xxxx(thought);
                    }
                    if (_x__x_xxx_xxx_xxx___x_x != null) {
                        _xxx_x_xxx__xxx_x_xx__x_(thought);
                    }
                    _xx_x_xxxx_xx_xxxxxxxx_x();
                }
            }), new System.Action(() => {
                // The second callback picks one of two follow-ups by layout type and its counter:
                // a counter of 2 or more on that layout type takes the first branch, and a counter
                // of 1 takes the second. The skip collection is cleared after either branch.
                if ((object)_x__x_xxx_xxx_xxx___x_x is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xxx_xxxxx____x___xxx && _x__x_xxx_xxx_xxx___x_x.___x__xx__x__xxxxxx_x_x > 1) {
                    _xx_x__xxx_xx_x();
                } else {
                    __xx__x_xxxxxx__x_xxxxx_();
                }
                __xxx_x_x__xx__xx_xxx__x.Clear();
            }));
            // This queue simply invokes whatever Action it is given, so any work can be serialised
            // through _xx__x_____xx__xx__x_x_.
            _x_xxx__xxxxx__x__xx_xxx = new WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx__x_xxx__x__xx_xxxx<System.Action>(1, new System.Action<System.Action>((System.Action action) => {
                action.Invoke();
            }));
            _xxxxxx_x_x_xxxxx_x_xxx_ = new WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx__x_xxx__x__xx_xxxx<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.IPhysicsLayout>(1, new System.Action<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.IPhysicsLayout>((WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.IPhysicsLayout layout) => {
                // Null layouts are ignored rather than passed on.
                if (layout != null) {
                    layout.__xxx__x_xxx_x_x____x_x_();
                }
            }));
        }

        public void _xx__x_____xx__xx__x_x_(System.Action action) {
            // If the queues have not been built yet, ?. skips the call and the action is dropped.
            _x_xxx__xxxxx__x__xx_xxx?._xx_x__x__xxxxxx___x_x(action);
        }
        
        public void _xx_xxx_x_xx__xx__x__xx(bool notify = true) {
            // The closure captures notify, so the value passed in is the one seen when the queued
            // action runs.
            _x_xxx__xxxxx__x__xx_xxx?._xx_x__x__xxxxxx___x_x(new System.Action(() => {
                string path = _xxx_xx__x__xx__xxxx_x_x.__xxx__xxxxxxxxxxxx_xx(true);
                // With a non-empty path a new value is built from a one-element path array, a
                // SizeF of 3840 by 2160 and the current _x___x_x_x_x_xxx___xx_x_. An empty or null
                // path instead resets to the static ____xxxxx_x__x_x__xx_x_. Both branches then
                // end in __xx__x_xxxxxx__x_xxxxx_().
                if (!string.IsNullOrEmpty(path)) {
                    _xxx__xx_xxxx_xxxx__x__x._xx_x_xxxxxxxx__x_x_x_x = new WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x() { __x___x_xxxxx_x__x___x = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___.___xxx_____x__xxxxxxxx(new string[] { path }), ___x_x_xx_xxx_xx____x___ = new CoreFx.System.Drawing.SizeF(3840, 2160), ___x___x__xxxxxx__x__ = (WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__x___x__xxxxx__xxx_x)1, _xx__x__x_xxxxxxxx___xxx = _x___x_x_x_x_xxx___xx_x_ };
                    _xx__xx___xxxx__x_x_x__x._xx_x_x__xxxx__xx____xxx = _xxx_xx__x__xx__xxxx_x_x.__x___x_x_x_x____x__xxxx.___x__x_x_xx_x_x__xx__x;
                    // notify gates only this call; the assignments above happen either way.
                    if (notify) {
                        _xxx__xx_xxxx_xxxx__x__x._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.___xx______xxxx_x_x_x(path);
                    }
                } else {
                    _xxx__xx_xxxx_xxxx__x__x._xx_x_xxxxxxxx__x_x_x_x = WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x.____xxxxx_x__x_x__xx_x_;
                }
                __xx__x_xxxxxx__x_xxxxx_();
            }));
        }

        private void _xxx_x_xxx__xxx_x_xx__x_(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x thought) {
            // Does nothing unless the layout flag is set; it calls _xx_x_xxxx_xx_xxxxxxxx_x only
            // when the layout reports true for the thought.
            if (!_x__x_xxx_xxx_xxx___x_x._xxx___xx___xx____xx__xx) {
                return;
            }
            if (_x__x_xxx_xxx_xxx___x_x._x_x_xx_xxx__x_xxx_x_xx_(thought)) {
                _xx_x_xxxx_xx_xxxxxxxx_x();
            }
        }
        
        public void _xxx__x_xxxxxx____x____() {
            _x__x___xx____xx___x.__x___xxx__xx_xxx___xx_();
        }

        private void __xxx___x_x___xx_xx_x() {
            // Calls ____xx_xxxxx_xx_xx_xx_x on every node found from ___x__xx__x__xx_xxx__x_x; the
            // helper then clears that set.
            _x__x_xx___x_x__xx_____x(___x__xx__x__xx_xxx__x_x, new System.Action<_x_x___x__xxxx____xxxx>((_x_x___x__xxxx____xxxx node) => {
                node.____xx_xxxxx_xx_xx_xx_x();
            }));
        }

        private void _x_x_x__xx__xx____xx____(System.Action onComplete) {
            _x__x_xx___x_x__xx_____x(___x_xx_xx_xxx_x____x__x, new System.Action<_x_x___x__xxxx____xxxx>((_x_x___x__xxxx____xxxx node) => {
                // The offset is the layout's _xx_x___x_xxx____xx_ unless there is no layout or the
                // node is a __x_x__x__x_x_xxxxxxxxx, in which case it is (0, 0). onComplete goes
                // to each call, so with an empty set it is never passed on.
                this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__xxxx__x_xx__xx_x___x_>().___xxx_____x_x____x_xx_(node.__xx_x__xx_xx_xx___x___x, _x__x_xxx_xxx_xxx___x_x != null && !((object)node is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx) ? _x__x_xxx_xxx_xxx___x_x._xx_x___x_xxx____xx_ : new CoreFx.System.Drawing.PointF(0, 0), onComplete);
            }));
        }

        /// <summary>
        /// For each tuple, a null Item2 falls back to the current layout, and the action runs only
        /// for IDs that layout resolves. The action must not modify entries, because a HashSet
        /// throws when it changes during foreach.
        /// </summary>
        private void _x__x_xx___x_x__xx_____x(System.Collections.Generic.HashSet<System.Tuple<System.Guid, WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx>> entries, System.Action<_x_x___x__xxxx____xxxx> action) {
            foreach (System.Tuple<System.Guid, WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx> entry in entries) {
                _x_x___x__xxxx____xxxx node = null;
                WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx layout = entry.Item2;
                if (layout == null) {
                    layout = _x__x_xxx_xxx_xxx___x_x;
                }
                if (layout._x_x__xx_xx___xx_x__xx(entry.Item1, out node)) {
                    action.Invoke(node);
                }
            }
            // This checks ___x__xx__x__xx_xxx__x_x, not entries. With two entries in that set, the
            // count is 2, so _______xxx__xx______x_xx() runs before the clear below empties it.
            if (___x__xx__x__xx_xxx__x_x.Count > 0) {
                _______xxx__xx______x_xx();
            }
            // Clearing after the loop, rather than inside it, avoids changing the set while it is
            // being enumerated.
            entries.Clear();
        }
        
        public void _x____xxxx__xx__x__xxx_(__x__x_xxx_x_x_xx__x___x pending) {
            // The stored item is applied by __x_x_xxxxx__x__xxx___x once its type matches, and is
            // then reset to null.
            __xx___xxxx____x_x___x_ = pending;
        }
        
        public void __x_x_xxxxx__x__xxx___x() {
            // Not awaited: the task returns at its first await, so the rest of this method runs
            // before the delayed call.
            ___x__x_______xxx_x_x__();
            __xxx___x_x___xx_xx_x();
            // The queue reset and the queuing of the main layout's nodes happen only when that
            // collection is empty; the three optional layouts below are queued either way.
            if (_______x__xx____x____x_x.Count == 0) {
                _x__x___xx____xx___x.__x___xxx__xx_xxx___xx_();
                foreach (_x_x___x__xxxx____xxxx node in _x__x_xxx_xxx_xxx___x_x.___xxx__xx_xx_xx__x___x_) {
                    _x__x___xx____xx___x._xx_x__x__xxxxxx___x_x(node);
                }
            }
            if (_xx_xxx___x_x___ != null) {
                foreach (_x_x___x__xxxx____xxxx node in _xx_xxx___x_x___.___xxx__xx_xx_xx__x___x_) {
                    _x__x___xx____xx___x._xx_x__x__xxxxxx___x_x(node);
                }
            }
            if (_xx_xx____x_x_xx_xxxx_xx != null) {
                foreach (_x_x___x__xxxx____xxxx node in _xx_xx____x_x_xx_xxxx_xx.___xxx__xx_xx_xx__x___x_) {
                    _x__x___xx____xx___x._xx_x__x__xxxxxx___x_x(node);
                }
            }
            if (_xx_xx__xx__xxx__x___ != null) {
                foreach (_x_x___x__xxxx____xxxx node in _xx_xx__xx__xxx__x___.___xxx__xx_xx_xx__x___x_) {
                    _x__x___xx____xx___x._xx_x__x__xxxxxx___x_x(node);
                }
            }
            // Only a pending item whose type equals enum value 3 is applied here; it is cleared
            // afterwards whether or not a target was found.
            if (__xx___xxxx____x_x___x_ != null && __xx___xxxx____x_x___x_.___________________xxx_ == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_)3) {
                _x__x_____x_x____xx__x_x(__xx___xxxx____x_x___x_);
                __xx___xxxx____x_x___x_ = null;
            }
            _x___xx__x__x_x_xx_xx_?.____x_xxxx____x_x_xx();
        }
        
        public void _x__x_____x_x____xx__x_x(__x__x_xxx_x_x_xx__x___x pending) {
            __xxxxx_x_x_x_x___x_xxx target;
            // With no target found nothing happens; otherwise __x_xx__x__xx__xxx_xxx__ runs both
            // before and after ___xxxx__x_x__x__x___().
            _x_x_x__x_xx__x__x_____x(pending._____xx__xxx_xxx_____xx_, out target);
            if (target != null) {
                this._x__xxxx__xx______xx____<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__x___x_xx_____x___x_x_>()._x_x_xxxxxxxx_x___x__x = target;
                __x_xx__x__xx__xxx_xxx__(pending);
                ___xxxx__x_x__x__x___();
                __x_xx__x__xx__xxx_xxx__(pending);
            }
        }
        
        private async System.Threading.Tasks.Task ___x__x_______xxx_x_x__() {
            // The flag is read again after the delay, so clearing it during the wait cancels the
            // call; with the flag unset the task completes at once.
            if (__x_x_x_xxx_xx___x_xxx) {
                await System.Threading.Tasks.Task.Delay(___x____xxxx_x__x_xx_x.__xx_x_xx__xxx_x_x_xxxx_);
                if (!__x_x_x_xxx_xx___x_xxx) {
                    return;
                }
                _x_xx_xxxx_xxxx___x__x_._____x_xxx_xxx__x___xxx_();
            }
        }
        
        public void _x__xxxxxx_xx_x_xx___(WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.IPhysicsLayout layout) {
            // Object casts force a reference comparison, so only the layout that is current right
            // now gets queued and stale layouts are ignored.
            if ((object)_x__x_xxx_xxx_xxx___x_x != (object)layout) {
                return;
            }
            _xxxxxx_x_x_xxxxx_x_xxx_.__x___xxx__xx_xxx___xx_();
            _xxxxxx_x_x_xxxxx_x_xxx_._xx_x__x__xxxxxx___x_x(layout);
        }
        
        public void _x__xx__xxx___xx_xxx_x_x() {
            _xxxxxx_x_x_xxxxx_x_xxx_.__x___xxx__xx_xxx___xx_();
        }
        
        public void _xx___xx__xx____xx_____(WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.___xxxxx_x_xx___xx__xx_ thought) {
            // The Id is read when the queued action runs, not when it is queued; if the queue does
            // not exist yet, nothing is queued.
            _x_xxx__xxxxx__x__xx_xxx?._xx_x__x__xxxxxx___x_x(new System.Action(() => {
                ___xxxxx_xx_xxxx_xxxxx__(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)thought).Id);
            }));
        }
    }
}
