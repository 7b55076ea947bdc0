/*
 * Keeps at most 15 objects, each built from a source object and keyed by a pair of GUIDs taken
 * from it. GetOrCreate looks the pair up and, on a miss, builds a new object through the
 * dependency resolver, initialises it from the source and stores it. The constructor attaches
 * OnItemEvicted to a cache event, so every item that event reports is passed false through its
 * method.
 */
using System;
using System.Collections.Concurrent;
using WelreLio._x____xx_x__x_____x__;
using WelreLio._xx_xx__xx__xxxxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{
    public class InstanceCache
    {
        private const int MaxEntries = 15;
        private readonly IDependencyResolver _resolver;
        /// <summary>
        /// The key pairs one GUID of the source with its owner's GUID. Two sources that share both
        /// GUIDs get the same object.
        /// </summary>
        private __x_xx_xx_x_xxxx_x__xxx_<Tuple<Guid, Guid>, _xx_xx___x_xx_x__x__xx> _cache = new __x_xx_xx_x_xxxx_x__xxx_<Tuple<Guid, Guid>, _xx_xx___x_xx_x__x__xx>(15, false);
        
        public InstanceCache(IDependencyResolver resolver)
        {
            _resolver = resolver;
            // Subscribing here, before any item is added, makes sure the handler covers every item
            // the cache ever holds.
            _cache.__x__x_xx___x_x_x___x += OnItemEvicted;
        }

        public void Clear()
        {
            _cache.__xxx____x_xx_x_xxx__x();
        }

        private void OnItemEvicted(object sender, _xx_xx___x_xx_x__x__xx item)
        {
            ((__xx__x__xx____x__xx_x)item)._x__x__x__x_x_____xx_(false);
        }

        /// <summary>
        /// Returns false and a null item only for a null source. Otherwise a fresh instance is
        /// resolved and initialised with the source before it is returned.
        /// </summary>
        private bool TryCreate(__x_x__xx_xx_x_xxxx___x_ source, out _xx_xx___x_xx_x__x__xx item)
        {
            if (source != null)
            {
                item = (_xx_xx___x_xx_x__x__xx)_resolver.__x_x_x__xxx_x__xx__x_x_<__xx__x__xx____x__xx_x>();
                ((__xx__x__xx____x__xx_x)item)._xx___x___xxx_x__x__xx(source, null, false);
                return true;
            }
            item = null;
            return false;
        }

        /// <summary>
        /// The owner GUID is read from the source before TryCreate runs, so the source is
        /// dereferenced first.
        /// </summary>
        public _xx_xx___x_xx_x__x__xx GetOrCreate(__x_x__xx_xx_x_xxxx___x_ source)
        {
            Guid ownerId = source._x_xxx_xxx_x_x_xxx_xx_x._x__xx_xxxx__x_xx__x___;
            Tuple<Guid, Guid> key = new Tuple<Guid, Guid>(source.__x__xx_____xx_x___x__x_, ownerId);
            _xx_xx___x_xx_x__x__xx item = _cache.___xx_xx_xxxx____xxx___(key);
            if (item == null)
            {
                if (TryCreate(source, out item))
                {
                    // Only a newly created item is stored, so a cache hit returns the existing
                    // object untouched.
                    _cache.____x__xxx_xx__xx__x_x__(key, item);
                }
                else
                {
                    return null;
                }
            }
            return item;
        }

        /// <summary>
        /// A null item is ignored instead of being passed to the cache.
        /// </summary>
        public void Remove(_xx_xx___x_xx_x__x__xx item)
        {
            if (item == null)
            {
                return;
            }
            _cache.___x__x___xxxxxx__x_xx(item);
        }
    }
}
