/*
 * Keeps a tree of typed items and an index of them keyed by Id, where each item can inherit values
 * from its parent. Load walks a new tree breadth-first and lets the subclass's ApplyInheritance
 * resolve each item against its already-resolved parent before indexing it. Get, Contains, GetAll
 * and Count then read only the index. Clear, which the constructor also runs, replaces both the
 * index and the tree with empty ones and marks the store unloaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.___xxxxx_xx___x__xx___xx
{
    public abstract class HierarchyStore<TItem> where TItem : __xxx__xx_xxxxxxxxx_____,
        WelreLio.___x_xxx_x__x_x_____xxx.IKeyedItem<Guid>, ITypedEntity
    {
        public HierarchyStore()
        {
            // Initializes items and root, so lookups on a fresh store return empty results instead
            // of failing on null fields.
            Clear();
        }

        Dictionary<Guid, TItem> items;
        WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<TItem, Guid> root;

        public void Clear()
        {
            items = new Dictionary<Guid, TItem>();
            root = new WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<TItem, Guid>();
            IsLoaded = false;
        }

        public WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<TItem, Guid> Root
        {
            get { return root; }
        }

        protected abstract void ApplyInheritance(TItem parent, TItem item);
        /// <summary>
        /// One logger is created for each closed generic type when that type is first used, and its
        /// name comes from Decode.
        /// </summary>
        static readonly WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.ILogger Logger =
            WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x._xx_x_x__xxx____x_x__.GetLogger(HierarchyStore<TItem>.Decode
            ("\u0096¡µ\u0095¬\u0084\u0085\u009DÔAfbr0hCW_-f\u001B$<\n\u0018\u001B\u001Cîó\u00A0ÜèÆÇåÊÚ£", "éë¬@qà\u0082¦Ø"));

        /// <summary>
        /// Each character is XORed with (seed + 7i) mod 255, where seed is the sum of the key's
        /// first four characters, so the key needs at least four characters. For seed 300, the
        /// character at index 2 is XORed with (300 + 14) % 255 = 59. Applying the method again with
        /// the same key restores the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            var a = text.ToCharArray();
            for (int i = 0; i < a.Length; i++)
                a[i] = (char)(a[i] ^ ((c + i * 7) % 255));
            return new string(a);
        }

        private object syncRoot = new object();

        public bool IsLoaded { get; private set; }

        /// <summary>
        /// Reports zero before the first Load or after Clear, even though the dictionary exists
        /// then.
        /// </summary>
        public int Count { get { return (IsLoaded) ? items.Count : 0; } }

        public void Load(WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<TItem, Guid> newRoot)
        {
            lock (syncRoot)
            {
                // Replaces the whole index rather than merging into it, so items from an earlier
                // load that are absent from newRoot disappear.
                IsLoaded = true;
                root = newRoot;
                items = new
                    Dictionary<Guid, TItem>();
                // Breadth-first order resolves a parent before any of its children, which lets
                // inherited values chain down through several levels.
                Queue<WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<TItem, Guid>> q = new Queue<WelreLio.___x_xxx_x__x_x_____xxx._xx____x____x_xxxx_x_xx<TItem, Guid>>();
                q.Enqueue(newRoot);

                while (q.Count > 0)
                {
                    var f = q.Dequeue();
                    // The root node's own item serves only as the parent of its children and is
                    // never added to the index.
                    TItem parent = f.__x___x_x_xxxx___xxx_xx;
                    foreach (var c in f._xxx___xxx_xxx_x______xx)
                    {
                        TItem item = c.__x___x_x_xxxx___xxx_xx;

                        // A repeated Id is logged and skipped, and its subtree is not enqueued.
                        // The first occurrence in breadth-first order therefore wins.
                        if (items.ContainsKey(item.Id))
                        {
                            HierarchyStore<TItem>.Logger._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__
                            (Decode("q@#+'6|\u0017\u0018\u0014\u001D_òÿñþ\u0082ÍÕÃÛ¦¸¶¾ÁÅÏ\u009F\u009AkcasOO\u000FUD'';:@\u000B\u0007\u001B\u0017\u00AD", "")));
                        }
                        else
                        {
                            ApplyInheritance(parent, item);
                            items.Add(item.Id, item);

                            q.Enqueue(c);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-resolves one item against the indexed item named by its TypeId. With no TypeId, or
        /// with Guid.Empty, the item is resolved against a default (null) parent. A TypeId that is
        /// missing from the index leaves the item unchanged.
        /// </summary>
        public void ApplyInheritance(TItem item)
        {
            TItem parent = default(TItem);
            if (item.TypeId.HasValue && !item.TypeId.Value.Equals(Guid.Empty))
            {
                if (!items.ContainsKey(item.TypeId.Value))
                    return;
                parent = items[item.TypeId.Value];
            }

            ApplyInheritance(parent, item);
        }

        public List<TItem> GetAll()
        {
            // Returns a new list, so callers can change it without affecting the index.
            return items.Values.ToList<TItem>();
        }

        public bool Contains(Guid id)
        {
            return items.ContainsKey(id);
        }

        /// <summary>
        /// Returns default(TItem), which is null for reference types, when the Id is absent,
        /// instead of throwing.
        /// </summary>
        public TItem Get(Guid id)
        {
            if (items.ContainsKey(id))
                return items[id];
            return default(TItem);
        }
    }
}
