using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Collections;
using WelreLio.Core;

namespace WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__xxx_x__xx_x__x__xx_x__
{

    /// <summary>
    /// An abstract keyed collection.
    /// </summary>
    /// <typeparam name="TItem">The type of the object being stored.</typeparam>
    public abstract class KeyedEntityCollection<TItem>
        where TItem :
            WelreLio.Core.Model.SyncEntityBase,
            IKeyedItem<Guid>, ITypedEntity
    {
        private Dictionary<Guid, TItem> _items;

        private KeyedTreeNode<TItem, Guid> _tree;

        /// <summary>
        /// Called when item added.
        /// </summary>
        /// <param name="reference">The reference.</param>
        /// <param name="element">The element.</param>
        protected abstract void OnItemAdded(TItem reference, TItem element);

        /// <summary>
        /// Gets the tree.
        /// </summary>
        /// <value>The tree.</value>
        public KeyedTreeNode<TItem, Guid> Tree
        {
            get
            {
                return _tree;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is loaded.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is loaded; otherwise, <c>false</c>.
        /// </value>
        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Gets the count.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get
            {
                if (!IsLoaded)
                {
                    return 0;
                }
                return _items.Count;
            }
        }
        private object _syncRoot = new Object();

        /// <summary>
        /// Initializes a new instance of the <see cref="KeyedEntityCollection{TItem}" /> class.
        /// </summary>
        public KeyedEntityCollection()
        {
            Clear();
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            _items = new Dictionary<Guid, TItem>();
            _tree = new KeyedTreeNode<TItem, Guid>();
            IsLoaded = false;
            return;
        }

        /// <summary>
        /// Loads the specified item tree.
        /// </summary>
        /// <param name="tree">The item tree.</param>
        public void Load(KeyedTreeNode<TItem, Guid> tree)
        {
            lock (_syncRoot)
            {
                IsLoaded = true;
                _tree = tree;

                _items = new Dictionary<Guid, TItem>();
                var pending = new Queue<KeyedTreeNode<TItem, Guid>>();
                pending.Enqueue(tree);
                while (pending.Count > 0)
                {
                    var current = pending.Dequeue();
                    var parent = current.Value;
                    foreach (KeyedTreeNode<TItem, Guid> child in current.Children)
                    {
                        var item = child.Value;
                        if (_items.ContainsKey(item.Id))
                        {
                            Log.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(Decode("¬\u008F\u009Eiep:UZJS\u001D097<@\u0003\u000B\u0001\u0019àþôü¿\u008B\u008DÝÜ¬¦¢¾°\u0082Ì\u0090\u0083aeyt>IE]Qo", "\u0091®£\u000CucHKN\u001Bá\u0001ÏÁ\u0005·"), Array.Empty<object>()), 63);
                        }
                        else
                        {
                            OnItemAdded(parent, item);
                            _items.Add(item.Id, item);
                            pending.Enqueue(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Passes the specified element to <see cref="OnItemAdded"/> together with its type item.
        /// </summary>
        /// <param name="element">The element.</param>
        public void Add(TItem element)
        {
            TItem typeItem = default(TItem);
            if (element.TypeId.HasValue)
            {
                if (!element.TypeId.Value.Equals(Guid.Empty))
                {
                    if (!_items.ContainsKey(element.TypeId.Value))
                    {
                        return;
                    }
                    typeItem = _items[element.TypeId.Value];
                }
            }
            OnItemAdded(typeItem, element);
        }

        /// <summary>
        /// Gets a list of the items in this collection.
        /// </summary>
        /// <returns></returns>
        public List<TItem> ToList()
        {
            return _items.Values.ToList();
        }

        /// <summary>
        /// Determines whether the collection contains the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>
        ///   <c>true</c> if the collection contains the key; otherwise, <c>false</c>.
        /// </returns>
        public bool ContainsKey(Guid key)
        {
            return _items.ContainsKey(key);
        }

        /// <summary>
        /// Gets the item with the specified key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>The item, or the default value if the key is not present.</returns>
        public TItem Get(Guid key)
        {
            if (_items.ContainsKey(key))
            {
                return _items[key];
            }
            return default(TItem);
        }
        static string Decode(string text, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = text.ToCharArray();
            for (int t = 0; t < s.Length; t++)
            {
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            }
            return new string(s);
        }
        static readonly WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x.ILogger Log = WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._x_xxxx_xxxxxxxxx_x__x_x.GetLogger(Decode("%_qh", "\u000B\u0092Üþâì\u0001ð¹1"));
    }
}
