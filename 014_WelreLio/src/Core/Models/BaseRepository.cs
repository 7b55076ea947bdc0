using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Infrastructure.Logging;
using WelreLio.Utilities;

namespace WelreLio.Core.Models
{
    /// <summary>
    /// Provides an in-memory repository of entities loaded from a tree
    /// </summary>
    public abstract class BaseRepository<TEntity> where TEntity : BaseEntity, WelreLio.Infrastructure.IKeyedItem<Guid>, Data.ITypedEntity
    {
        #region tree digest 

        /// <summary>
        /// Store all items by keys
        /// </summary>
        private Dictionary<Guid, TEntity> _dic;


        /// <summary>
        /// Store the tree
        /// </summary>
        private WelreLio.Infrastructure.Tree<TEntity, Guid> _tree;


        /// <summary>
        /// Called for each entity of the tree together with its parent, before the entity is stored.
        /// </summary>
        protected abstract void RaiseEntityLoaded(TEntity parent, TEntity entity);

        public WelreLio.Infrastructure.Tree<TEntity, Guid> Tree
        {
            get
            {
                return _tree;
            }
        }


        public bool UseTree { get; private set; }

        public int Count
        {
            get
            {
                if (!UseTree)
                {
                    return 0;
                }

                return _dic.Count;
            }
        }
        #endregion

        private object _lock = new object();

        private static readonly ILogger Logger = LogManager.GetLogger(DecryptString("ÍÈÂìÇÝª¤ÿ\u009B°\u0094\u0088Ú¶lntt1r_UU1 59*K%\u0007\u001FìÜýóø", "Õ\u000FÜ×\u0088£¶"));

        /// <summary>
        /// Constructor. <see cref="Reset"/>
        /// </summary>
        public BaseRepository()
        {
            Reset();
        }

        /// <summary>
        /// Clears all items from the collection
        /// </summary>
        public void Reset()
        {
            _dic = new Dictionary<Guid, TEntity>();
            _tree = new WelreLio.Infrastructure.Tree<TEntity, Guid>();
            UseTree = false; 
        }

        #region tree load

        /// <summary>
        /// Load new tree
        /// </summary>
        public void LoadData(WelreLio.Infrastructure.Tree<TEntity, Guid> tree)
        {
            lock (_lock)
            {
                UseTree = true;

                _tree = tree;

                _dic = new Dictionary<Guid, TEntity>();
                Queue<WelreLio.Infrastructure.Tree<TEntity, Guid>> q = new Queue<WelreLio.Infrastructure.Tree<TEntity, Guid>>();
                q.Enqueue(tree);

                while (q.Count > 0)
                {
                    var part = q.Dequeue();
                    var e = part.Value;

                    foreach (var p in part.Children)
                    {
                        var e2 = p.Value;
                        if (_dic.ContainsKey(e2.Id))
                        {
                            Logger.Log(LogMessage.Format(DecryptString("{F%!=8B\u001D\u0002\u0012\u001B¥øáÿÄ\u0088ËÓÉ¡¨¦¼\u0084ÇÃÕ\u0095ce}kIII\u0015_:)=1<F\u0001\u001D\u0015é§", "ÉU\u0083\u0095*£«£0"), Array.Empty<object>()), TheLogLevel.Critical);
                            continue;
                        }

                        RaiseEntityLoaded(e, e2);
                        _dic.Add(e2.Id, e2);

                        q.Enqueue(p);
                    }
                }
            }
        }


        /// <summary>
        /// Raises <see cref="RaiseEntityLoaded(TEntity, TEntity)"/> for one entity, with the parent found by <see cref="BaseEntity.TypeId"/>.
        /// If the type id is set but not found in the repository, this function does nothing.
        /// </summary>
        public void RaiseEntityLoaded(TEntity entity)
        {
            TEntity parent = null;
            if (entity.TypeId != null)
            {
                if (!entity.TypeId.Value.Equals(Guid.Empty))
                {
                    if (!_dic.ContainsKey(entity.TypeId.Value))
                    {
                        return;
                    }

                    parent = _dic[entity.TypeId.Value];
                }
            }

            RaiseEntityLoaded(parent, entity);
        }

        public List<TEntity> GetAll()
        {
            return _dic.Values.ToList();

        }
        public bool Contains(Guid key)
        {
            return _dic.ContainsKey(key);
        }

        public TEntity Get(Guid key)
        {
            if (_dic.ContainsKey(key))
            {
                return _dic[key];
            }

            return null;
        }
        #endregion

        private static string DecryptString(string value, string seed)
        {
            char key = (char)(seed[0] + seed[1] + seed[2] + seed[3]);
            char[] chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (key + (i * 7)) % 255);
            }

            return new string(chars);
        }
    }
}
