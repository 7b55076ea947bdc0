using System.Collections;
using System.Collections.Generic;
using System;


namespace Ixlerio
{
	[Serializable]
	class SynchronizedList<T> : IList<T>
	{
		private List<T> _list;
		private object _syncRoot;

		internal SynchronizedList(List<T> list)
		{
			_list = list;
			_syncRoot = ((ICollection)list).SyncRoot;
		}

		public int Count
		{
			get
			{
				lock (_syncRoot)
				{
					return _list.Count;
				}
			}
		}

		public bool IsReadOnly
		{
			get { return ((IList<T>)_list).IsReadOnly; }
		}

		public void Add(T item)
		{
			lock (_syncRoot)
			{
				_list.Add(item);
			}
		}

		public void Clear()
		{
			lock (_syncRoot)
			{
				_list.Clear();
			}
		}

		public bool Contains(T item)
		{
			lock (_syncRoot)
			{
				return _list.Contains(item);
			}
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			lock (_syncRoot)
			{
				_list.CopyTo(array, arrayIndex);
			}
		}

		public bool Remove(T item)
		{
			lock (_syncRoot)
			{
				return _list.Remove(item);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			lock (_syncRoot)
			{
				return _list.GetEnumerator();
			}
		}

		IEnumerator<T> IEnumerable<T>.GetEnumerator()
		{
			lock (_syncRoot)
			{
				return ((IList<T>)_list).GetEnumerator();
			}
		}

		public T this[int index]
		{
			get
			{
				lock (_syncRoot)
				{
					return _list[index];
				}
			}
			set
			{
				lock (_syncRoot)
				{
					_list[index] = value;
				}
			}
		}

		public int IndexOf(T item)
		{
			lock (_syncRoot)
			{
				return _list.IndexOf(item);
			}
		}

		public void Insert(int index, T item)
		{
			lock (_syncRoot)
			{
				_list.Insert(index, item);
			}
		}

		public void RemoveAt(int index)
		{
			lock (_syncRoot)
			{
				_list.RemoveAt(index);
			}
		}
	}
}
