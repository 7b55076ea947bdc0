/*
 * Queues path change records and hands each one to a notifier on a handler the queue calls. A
 * disposable scope wraps each call to the queue's first state method together with its matching
 * second one, and can register an entity key pair whose changes are dropped while the scope lives.
 * Before queuing, the path is resolved into an entity. Changes are dropped when the path does not
 * resolve or when the entity's key pair is currently suppressed.
 */
using WelreLio._______xxx__x_xx____.____x_x_xx__xxxxxx_x__xx;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xx_x_____x___x {
    /// <summary>
    /// One queued change: a path string and an enum value that selects the extra notifier call
    /// during processing.
    /// </summary>
    public class __xxxx___xxx_x__x_x {
        public string _xxxxx_x__x_x_x_____xxx_ { get; set; }
        public __xxx_xxxxxxx_x______x__ __x___xx__x__xxxxx___x_x { get; set; }
    }

    public class ____x_x___x___xxxxx__x__ {
        private readonly WelreLio._____x__x__x_xx___x_x_.__xxx_______xxx_xx___xxx<__xxxx___xxx_x__x_x> _queue;
        private readonly _xxxxx_x____xxxx_xxxx__x _pathResolver;
        /// <summary>
        /// The notifier is fetched from the resolver on the first processed change, not at
        /// construction.
        /// </summary>
        private readonly System.Lazy<_x_xx__xxx__xxxxx_xx> _notifier;
        /// <summary>
        /// Keys are compared by value, since Tuple equality compares the components. Duplicates are
        /// allowed, so nested scopes with the same key each add and remove one entry.
        /// </summary>
        private readonly List<System.Tuple<Guid, Guid>> _suppressedKeys = new List<Tuple<Guid, Guid>>();

        public ____x_x___x___xxxxx__x__(IDependencyResolver resolver, _xxxxx_x____xxxx_xxxx__x pathResolver) {
            _pathResolver = pathResolver;
            _notifier = new System.Lazy<_x_xx__xxx__xxxxx_xx>(() => resolver.____x_x_xx__xxxxxx_x__xx<_x_xx__xxx__xxxxx_xx>());
            _queue = new WelreLio._____x__x__x_xx___x_x_.__xxx_______xxx_xx___xxx<__xxxx___xxx_x__x_x>(1, ProcessChange);
        }
        protected bool __xxx___xxxx_xx___x_x_ { get { return _queue.__xx_x_x_x__xx_xx____xx; } }

        /// <summary>
        /// Dispose the returned scope to undo what its constructor did. Passing a null key
        /// suppresses nothing.
        /// </summary>
        public _____x___x_xx_xx______x __x__xxx___x__xx_x__x_x_(Tuple<Guid, Guid> key = null) {
            return new _____x___x_xx_xx______x(this, key);
        }

        protected void _x_x_x__x__x_______x_xxx(Tuple<Guid, Guid> key) {
            _queue.__x___x_xx__x_xx_x_x();
            if (key != null) { _suppressedKeys.Add(key); }
        }

        /// <summary>
        /// Remove drops a single matching entry, so an outer scope with the same key keeps it
        /// suppressed.
        /// </summary>
        protected void _xx_xx__xx_xx_x_xxxxx___(Tuple<Guid, Guid> key) {
            _queue.__x___xx__xx__x_xxxxxx();
            if (key != null) { _suppressedKeys.Remove(key); }
        }

        public void _x_x______x__x___x__x(__xxxx___xxx_x__x_x change) {
            // Filtering runs only while the queue reports this flag. Otherwise the change is
            // queued without checks.
            if (__xxx___xxxx_xx___x_x_) {
                WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_ entity;
                string first, second, third;
                Guid id;
                string fourth;
                if (!_pathResolver.__xxxxxx__x__xx___xx__(change._xxxxx_x__x_x_x_____xxx_, out first, out second, out id, out fourth, out entity)) { return; }

                // Matches when the entity's two Guids equal any registered pair.
                if (_suppressedKeys.Contains(new System.Tuple<Guid, Guid>(entity.___xxx__xx_xx__x__x___x_, entity.__xx_xxx__xx_xxx__xxx_))) { return; }
            }
            _queue.__xxx__xxxxxxx_x_xx_xxx(change);
        }

        /// <summary>
        /// The path is resolved again here. A change that no longer resolves is skipped silently.
        /// </summary>
        void ProcessChange(__xxxx___xxx_x__x_x change) {
            WelreLio._____x__x__x__xxx_______.__x___x_x__x_x_xx_x_x_ entity;
            string first, second, fourth;
            Guid id;
            if (!_pathResolver.__xxxxxx__x__xx___xx__(change._xxxxx_x__x_x_x_____xxx_, out first, out second, out id, out fourth, out entity)) { return; }

            if (change.__x___xx__x__xxxxx___x_x == __xxx_xxxxxxx_x______x__._x_x___x____xx___x_xx_x) { _notifier.Value.____xxx____xxxxxxxxx__x(change._xxxxx_x__x_x_x_____xxx_); }
            // The second argument is the enum type cast from -1.
            _notifier.Value._xxxx____x_x____x__xx__x(id, unchecked((WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_)(-1)), entity);
        }

        public sealed class _____x___x_xx_xx______x : IDisposable {
            private readonly ____x_x___x___xxxxx__x__ _owner;
            private readonly System.Tuple<Guid, Guid> _key;

            public _____x___x_xx_xx______x(____x_x___x___xxxxx__x__ owner, Tuple<Guid, Guid> key) {
                _owner = owner;
                _key = key;

                owner._x_x_x__x__x_______x_xxx(key);
            }

            public void Dispose() {
                _owner._xx_xx__xx_xx_x_xxxxx___(_key);
            }
        }
    }
}
