/*
 * Keeps three separate Guid-keyed stores in one ICoreCache: items, details and lists of ids. Items
 * and details are stored under a key read from the object itself, while id lists are stored under
 * an id the caller passes in. Each store is reached only through its own add and get pair.
 */
using System;
using System.Collections.Generic;
using WelreLio._____x__x__x_xx___x_x_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.________xxx_xx_x_xxx__xx;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_._x__xx_x____x_x__x___x_
{
    public sealed class _x__x_x_x__x_x_xx__x__x : ICoreCache
    {
        public void __xx_xxxx_x__xx____xx_xx(_xxx_____xx_____xx____x item)
        {
            _itemsById._x____x_x_x________x__(item.__x_x_xxx_x____xxxx___, item);
        }

        public _xxx_____xx_____xx____x __x____x___xxx_x_x_x___(Guid id)
        {
            // Lookups read the same store that the matching add method wrote to, so one Guid can
            // key an item, a detail and an id list at once without conflict.
            return _itemsById.__xx__xx___x_x____x_xx(id);
        }

        public void __x_xx___x_xxxxxx_x___x_(__xxx__x______x___x_x_x detail)
        {
            _detailsById._x____x_x_x________x__(detail._x_xxx__xx_xx_x_x_x_xx_, detail);
        }

        public __xxx__x______x___x_x_x _xxxxxx__xxxx____xxxx__(Guid id)
        {
            return _detailsById.__xx__xx___x_x____x_xx(id);
        }

        public void _xxxxx_x__x__xxx___x__x_(Guid id, List<Guid> ids)
        {
            _idListsById._x____x_x_x________x__(id, ids);
        }

        public List<Guid> _____xxx_xx___x__x___xx(Guid id)
        {
            return _idListsById._xx__xxxxx___x__xx___x_(id);
        }

        /// <summary>
        /// Each instance gets its own three stores, created at construction and never reassigned
        /// because the fields are readonly.
        /// </summary>
        private readonly ___x__xx__xx_______xx_x_<Guid, _xxx_____xx_____xx____x> _itemsById = new ___x__xx__xx_______xx_x_<Guid, _xxx_____xx_____xx____x>();
        private readonly ___x__xx__xx_______xx_x_<Guid, List<Guid>> _idListsById = new ___x__xx__xx_______xx_x_<Guid, List<Guid>>();
        private readonly ___x__xx__xx_______xx_x_<Guid, __xxx__x______x___x_x_x> _detailsById = new ___x__xx__xx_______xx_x_<Guid, __xxx__x______x___x_x_x>();
    }
}
