using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Collections;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._xxxx___xxxxxxxx_xxxx_
{
    /// <summary>
    /// Caches type definitions loaded from a type tree and lets descendants inherit settings from their ancestors.
    /// </summary>
    public abstract class TypeHierarchyCache<TType>
        where TType : WelreLio.Core.Model.SyncEntityBase, IKeyedItem<Guid>, WelreLio.Core.ITypedEntity
    {
        #region Fields

        private Dictionary<Guid, TType> _types;

        private KeyedTreeNode<TType, Guid> _root;

        private readonly static ILogger Logger = __xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("", "\u00A0Òç÷üð|y)/"));

        #endregion Fields

        #region Methods

        /// <summary>
        /// Subclasses must override this method to define how a descendant inherits from its ancestor
        /// </summary>
        /// <param name="ancestor">The transient ancestor</param>
        /// <param name="descendant">The transient descendant</param>
        protected abstract void ApplyInheritance(TType ancestor, TType descendant);

        /// <summary>
        /// Gets the root of the type tree.
        /// </summary>
        /// <value>The root.</value>
        public KeyedTreeNode<TType, Guid> Root => _root;

        /// <summary>
        /// Gets a value indicating whether this cache is loaded.
        /// </summary>
        /// <value><c>true</c> if cached; otherwise, <c>false</c>.</value>
        public bool IsCached { get; private set; }

        /// <summary>
        /// Gets the count of all items.
        /// </summary>
        /// <value>The count.</value>
        public int Count { get { return (IsCached ? _types.Count : 0); } }

        private Object _syncRoot = new Object();

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TypeHierarchyCache{TType}" /> class.
        /// </summary>
        public TypeHierarchyCache()
        {
            Clear();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears the cache.
        /// </summary>
        public void Clear()
        {
            _types = new Dictionary<Guid, TType>();
            _root = new KeyedTreeNode<TType, Guid>();
            IsCached = false;
        }

        /// <summary>
        /// Loads the fully populated item tree
        /// </summary>
        /// <param name="root">Root of the item tree</param>
        public void Load(KeyedTreeNode<TType, Guid> root)
        {
            lock (_syncRoot)
            {
                IsCached = true;
                _root = root;
                // Copy the item tree to our local dictionary for fast lookups
                _types = new Dictionary<Guid, TType>();
                // Traverse the items in the tree and compose the lookup dictionary
                var queue = new Queue<KeyedTreeNode<TType, Guid>>();
                queue.Enqueue(root);
                while (queue.Count > 0)
                {
                    var node = queue.Dequeue();
                    var parent = node.Value;
                    foreach (var child in node.Children)
                    {
                        var item = child.Value;
                        if (_types.ContainsKey(item.Id))
                        {
                            Logger.____x____x__xx___xx_x_x_(
                                    ___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                                        DecodeString("", ";rTR9`"),
                                        Array.Empty<object>()
                                        ), 63);
                            continue;
                        }
                        else
                            ApplyInheritance(parent, item);
                        _types.Add(item.Id, item);
                        queue.Enqueue(child);
                    }
                }
            }
        }

        /// <summary>
        /// Applies the settings of the entity's type to the entity
        /// </summary>
        /// <param name="entity">The transient entity</param>
        public void ApplyInheritance(TType entity)
        {
            TType type;
            type = default(TType);
            if (entity.TypeId != null)
            {
                if (!entity.TypeId.Value.Equals(Guid.Empty))
                {
                    if (!_types.ContainsKey(entity.TypeId.Value))
                    {
                        // If the type has not been found we are done
                        return;
                    }
                    type = _types[entity.TypeId.Value];
                }
            }
            ApplyInheritance(type, entity);
        }

        /// <summary>
        /// Gets all items.
        /// </summary>
        /// <returns>List{``0}.</returns>
        public List<TType> GetAll() { return _types.Values.ToList(); }

        /// <summary>
        /// Determines whether a particular item is included in the cache.
        /// </summary>
        /// <param name="id">The id</param>
        /// <returns><c>true</c> if [contains] [the specified identifier]; otherwise, <c>false</c>.</returns>
        public bool Contains(Guid id) { return _types.ContainsKey(id); }

        /// <summary>
        /// Gets an item from the cache for the identifier supplied.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns>``0.</returns>
        public TType Get(Guid id)
        {
            if (_types.ContainsKey(id))
                return _types[id];
            return default(TType);
        }

        private static string DecodeString(string value, string key)
        {
            var vc = (char)(key[0] + key[1] + key[2] + key[3]);
            var c = value.ToCharArray();
            for (var i = 0; i < c.Length; i++)
                c[i] = (char)(c[i] ^ (vc + (i * 7)) % 255);

            return new string(c);
        }

        #endregion Methods
    }
}
