namespace Ixlerio {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    [Serializable]
    internal class SynchronizedList<_____xxx__x_xxxxxx__x___> : IList<_____xxx__x_xxxxxx__x___>{
        private List<_____xxx__x_xxxxxx__x___> _x_x_xx_x____x__xxx_xx;
        private Object _xxxx_xxx__x_x____x_xx__;
        public int Count { get { lock (_xxxx_xxx__x_x____x_xx__) { return _x_x_xx_x____x__xxx_xx.Count; } } }
        public bool IsReadOnly { get { return ((ICollection<_____xxx__x_xxxxxx__x___>) _x_x_xx_x____x__xxx_xx).IsReadOnly; } }
        internal SynchronizedList(List<_____xxx__x_xxxxxx__x___> _xxxx___xxxx_x_x__xxxx_)  {
            this._x_x_xx_x____x__xxx_xx = _xxxx___xxxx_x_x__xxxx_;
            this._xxxx_xxx__x_x____x_xx__ = ((ICollection) _xxxx___xxxx_x_x__xxxx_).SyncRoot;
        }
        public void Add(_____xxx__x_xxxxxx__x___ __xxx_xxxxx____xx_xxxxxx)  {
            lock (_xxxx_xxx__x_x____x_xx__) { _x_x_xx_x____x__xxx_xx.Add(__xxx_xxxxx____xx_xxxxxx); }
        }
        public void Clear()  {
            lock (_xxxx_xxx__x_x____x_xx__) { _x_x_xx_x____x__xxx_xx.Clear(); }
        }
        public bool Contains(_____xxx__x_xxxxxx__x___ _xx_x__x_x_xx___x___x_x)  {
            lock (_xxxx_xxx__x_x____x_xx__) { return _x_x_xx_x____x__xxx_xx.Contains(_xx_x__x_x_xx___x___x_x); }
        }
        public void CopyTo(_____xxx__x_xxxxxx__x___[] __xxx_x_x_x_x_xxxx_xxx_x, int ____x_xxxxx_x_xx__xx__x)  {
            lock (_xxxx_xxx__x_x____x_xx__) { _x_x_xx_x____x__xxx_xx.CopyTo(__xxx_x_x_x_x_xxxx_xxx_x, ____x_xxxxx_x_xx__xx__x); }
        }
        public bool Remove(_____xxx__x_xxxxxx__x___ __xx___xx_xxx_x___xxx__)  {
            lock (_xxxx_xxx__x_x____x_xx__) { return _x_x_xx_x____x__xxx_xx.Remove(__xx___xx_xxx_x___xxx__); }
        }
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() {
            lock (_xxxx_xxx__x_x____x_xx__) { return (IEnumerator) _x_x_xx_x____x__xxx_xx.GetEnumerator(); }
        }
        System.Collections.Generic.IEnumerator<_____xxx__x_xxxxxx__x___> System.Collections.Generic.IEnumerable<_____xxx__x_xxxxxx__x___>.GetEnumerator() {
            lock (_xxxx_xxx__x_x____x_xx__) { return ((IEnumerable<_____xxx__x_xxxxxx__x___>) _x_x_xx_x____x__xxx_xx).GetEnumerator(); }
        }
        public _____xxx__x_xxxxxx__x___ this[int __x_____xxxx__xxxx___x_] {
            get { lock (_xxxx_xxx__x_x____x_xx__) { return _x_x_xx_x____x__xxx_xx[__x_____xxxx__xxxx___x_]; } }
            set { lock (_xxxx_xxx__x_x____x_xx__) { _x_x_xx_x____x__xxx_xx[__x_____xxxx__xxxx___x_] = value; } }
        }
        public int IndexOf(_____xxx__x_xxxxxx__x___ _x_xx___x_x____x_x__x_xx)  {
            lock (_xxxx_xxx__x_x____x_xx__) { return _x_x_xx_x____x__xxx_xx.IndexOf(_x_xx___x_x____x_x__x_xx); }
        }
        public void Insert(int ___xx__xx___x_xxxx_xxx__, _____xxx__x_xxxxxx__x___ _xxx_xxxx_xx_xxxx_xx__xx)  {
            lock (_xxxx_xxx__x_x____x_xx__) { _x_x_xx_x____x__xxx_xx.Insert(___xx__xx___x_xxxx_xxx__, _xxx_xxxx_xx_xxxx_xx__xx); }
        }
        public void RemoveAt(int ____x_______xx__x_x__x)  {
            lock (_xxxx_xxx__x_x____x_xx__) { _x_x_xx_x____x__xxx_xx.RemoveAt(____x_______xx__x_x__x); }
        }
    }
}
