/*
 * Holds two independent pieces. SynchronizedList wraps an existing List<T> and runs each member
 * call under that list's SyncRoot. ValueProviderBase is an abstract source of keyed values with
 * its own static poller list, background polling loop, logger and Decode helper; these work like
 * the ones in HostServiceBase but share no state with them.
 */
using System;
using System.Xml.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;

namespace Ixlerio {
    [Serializable]
    internal class SynchronizedList<T> : IList<T> {

        private List<T> _list ;
		private Object _syncRoot ;

        /// <summary>
        /// The list is stored, not copied, so code holding the original List&lt;T&gt; sees the same
        /// items and can coordinate with this wrapper by locking the same SyncRoot.
        /// </summary>
        internal SynchronizedList(List<T> list) {
            _list = list ;
            _syncRoot = ((System.Collections.ICollection)list).SyncRoot;
        }
    
        public int Count { 
            get { lock (_syncRoot) { return _list.Count ; } }
        }
        public bool IsReadOnly { 
            // This is read without the lock; List<T> reports false here.
            get { return (((ICollection<T>)_list).IsReadOnly) ; }
        }

        public void Add(T item) {
            lock (_syncRoot) { _list.Add(item); }
        }
    
        public void Clear() {
            lock (_syncRoot) { _list.Clear();  }
        }
        public bool Contains(T item) {
            lock (_syncRoot) { return _list.Contains(item) ; }
        }
    
        public void CopyTo(T[] array, int arrayIndex) {
            lock (_syncRoot) { _list.CopyTo(array,arrayIndex); }
        }
    
        public bool Remove(T item) {
            lock (_syncRoot) { return _list.Remove(item); }
        }
    
        /// <summary>
        /// The lock covers only the creation of the enumerator, and iterating afterwards runs
        /// unlocked, so callers that need a stable view must lock SyncRoot themselves.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            lock (_syncRoot) { return (IEnumerator)_list.GetEnumerator(); }
        }
    
        IEnumerator<T> System.Collections.Generic.IEnumerable<T>.GetEnumerator() {
            lock (_syncRoot) { return (System.Collections.Generic.IEnumerator<T>)_list.GetEnumerator(); }
        }
    
        public T this[int index] {
            get { lock (_syncRoot) { return (T)_list[index]; } }
            set {          lock (_syncRoot ) { _list[index] = value; } }
        }

        public int IndexOf(T item) {
            lock (_syncRoot) { return _list.IndexOf(item); }
        }
    
        public void Insert(int index, T item) {
            lock (_syncRoot) { _list.Insert(index, item); }
        }
    
        public void RemoveAt(int index) {
            lock (_syncRoot) { _list.RemoveAt(index); }
        }
    }

    public abstract class ValueProviderBase {
        private static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Logger = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(Decode("\u0091\u0084\u0092\u008EØ©`tgHDK@QS-17+", @"x_x_xx_xxx_xxxxx_xxx_x_x_x_xxx" ) );

        public enum ProviderResult { None, Pending, Available, Failed }
        /// <summary>
        /// Each registration adds to the static list and calls StartPolling, which returns at once
        /// if a loop is already running.
        /// </summary>
        public static void RegisterPoller(Action poller) { _pollers.Add(poller); StartPolling(); }
        public static void UnregisterPoller(Action poller) { _pollers.Remove(poller); }
        public abstract ValueProviderBase.ProviderResult TryGetValue(string key, out object value, bool refresh);

        private static List<Action> _pollers = new List<Action>();
        private static bool _isPolling = false;
        private static void StartPolling() {
            if (_isPolling) return;
            _isPolling = true;
            System.Threading.Tasks.Task.Run(() => {
                while (_pollers.Count > 0) {
                    try {
                        // Each pass calls the pollers in registration order. A list change
                        // mid-pass throws InvalidOperationException, which is swallowed, and any
                        // other exception is logged with a decoded prefix and the exception text.
                        foreach (Action poller in _pollers)
                            poller();
                        System.Threading.Thread.Sleep(100);
                    } catch (System.InvalidOperationException) { } catch (Exception ex) { Logger.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(Decode("Vdt`oCN@^&i5/=\0\u001C\u0007\u0013îæ¯òèÖÂÜÞà³«\u00AD¨Ã\u0098\u0094\u009Bo``|hJE_\u0002\u001F", "\u0001ªL\u000BP" ) + $@"{ex}" ), 60); }
                }
                // This is reached once the list is empty, so the next RegisterPoller starts a
                // fresh loop.
                _isPolling = false;
            });
        }
        /// <summary>
        /// Uses the same scheme as HostServiceBase.Decode: the seed is the sum of the key's first
        /// four chars, and each char is XORed with (seed + index * 7) % 255, so a key under four
        /// chars throws.
        /// </summary>
        private static string Decode(string text, string key) {
            var seed = (char)(key[0] +key[1] + key[2] +key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }
    }
}
