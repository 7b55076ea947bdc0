/*
 * Describes one query: four Guid IDs, a query type, a name argument, a result limit, an optional
 * user parameter and tags. Static factories create an instance with its type and the relevant IDs.
 * A shared helper then gives the instance a new Guid, the name and the user parameter, and sets
 * the gathering method, whose setter also derives the interval property. The match method decides
 * whether a change to a given ID, perspective or link concerns the query, optionally filtered by
 * query type.
 */
using System;

namespace WelreLio._xxxxx_xxxx__x_xx____x
{
    /// <summary>
    /// Query argument for an unit
    /// </summary>
    public class _x__x__xxx__x__x__x_x__x
    {
        /// <summary>
        /// Field for property: 
        /// </summary>
        private _xxxxxxx_x__x__x_x__ _xxx_x_xx_x___xxx_x_x_;

        /// <summary>
        /// Type of the query
        /// </summary>
        public enum _xxxxxxx_x__x__x_x__
        {
            /// <summary>
            /// Each member fixes the interval set by the method property's setter: 0, 1, 500, 2000
            /// and 3000, in declaration order.
            /// </summary>
            ______x_x_x__xxxxx____x,
            _xxx_x_x__x__xxxxxx__x_,
            ___xx_xxxxxxxx_x_xx,
            __xxxx__x__xx___xx______,
            __x_x__x_x__x__x_xxxx_x_
        }

        /// <summary>
        /// Query ID
        /// </summary>
        public Guid ____x_xxx_x________xxxx_ { get; set; }

        /// <summary>
        /// Perspective Id
        /// </summary>
        public Guid __x___xxxxxx__x_xx______ { get; set; }

        /// <summary>
        /// Thought Id
        /// </summary>
        public System.Guid ____xxxx__x__xxx___x__ { get; set; }

        /// <summary>
        /// Link Id
        /// </summary>
        public Guid _xxxx__xxx__xxx_xx__x__ { get; set; }

        /// <summary>
        /// Type of the query
        /// </summary>
        public __xxxx____x____xxxxx___ _x_xx_x_xxx__xxx___x____ { get; set; }

        /// <summary>
        /// Named argument for query type
        /// </summary>
        public string __x__xx_x__x___xx_xx__x_ { get; set; }

        /// <summary>
        /// Limit the result size. -1 for "all"
        /// </summary>
        public int __x___xxxxxx_x__xxx__ { get; set; }

        /// <summary>
        /// Defines the type of query
        /// </summary>
        public _xxxxxxx_x__x__x_x__ __x_x__xxx__xx__xx_x_x_x
        {
            // Write-only property. The value goes to the backing field and the interval is derived
            // in the same step, so the two always agree after a set.
            set
            {
                _xxx_x_xx_x___xxx_x_x_ = value;

                // 1 is the fallback for any value outside the five named members, such as a cast
                // integer.
                int _xxx____xxx____xx__ = 1;
                switch (_xxx_x_xx_x___xxx_x_x_)
                {
                    case _xxxxxxx_x__x__x_x__.______x_x_x__xxxxx____x:
                        _xxx____xxx____xx__ = 0;
                        break;
                    case _xxxxxxx_x__x__x_x__._xxx_x_x__x__xxxxxx__x_:
                        _xxx____xxx____xx__ = 1;
                        break;
                    case _xxxxxxx_x__x__x_x__.___xx_xxxxxxxx_x_xx:
                        _xxx____xxx____xx__ = 500;
                        break;
                    case _xxxxxxx_x__x__x_x__.__xxxx__x__xx___xx______:
                        _xxx____xxx____xx__ = 2000;
                        break;
                    case _xxxxxxx_x__x__x_x__.__x_x__x_x__x__x_xxxx_x_:
                        _xxx____xxx____xx__ = 3000;
                        break;
                }
                // This is the only assignment to the interval in the class, so it stays 0 until
                // the method is first set.
                _x_x__xx__x__x_x_xxxx__ = _xxx____xxx____xx__;
            }
        }

        /// <summary>
        /// Number of milliseconds between polls
        /// </summary>
        public int _x_x__xx__x__x_x_xxxx__ { get; private set; }

        /// <summary>
        /// Default constructor
        /// </summary>
        public _x__x__xxx__x__x__x_x__x()
        {
            // The limit starts at -1, which the validity check rejects, so a caller must set a
            // value from 0 to 99.
            __x___xxxxxx_x__xxx__ = -1;
        }

        /// <summary>
        /// True if we have a valid query
        /// </summary>
        public bool __xxx_xxx__xx__x_xx__x_ {
            get
            {
                // Valid only for limits from 0 to 99 inclusive. For example, 0 and 99 pass, while
                // -1 and 100 fail.
                return __x___xxxxxx_x__xxx__ > -1 && __x___xxxxxx_x__xxx__ < 100;
            }
        }

        /// <summary>
        /// Optional user ID (for "my" queries)
        /// </summary>
        public _x_xx_x_xxx_x_xxxxxx_x_x __xxxxx_xx_xx___xxxx__x_ { get; set; }

        /// <summary>
        /// Optional addtional tag (for "thought meta" and "link meta" queries)
        /// </summary>
        public int _xx_xx__xxxx_x__x____x__ { get; set; }

        /// <summary>
        /// Optional addtional sub-tag (for "search" queries)
        /// </summary>
        public _x_xx_x_xxx_x_xxxxxx_x_x _x___x_x_xxx_xxx_xx_____ { get; set; }

        /// <summary>
        /// Is the change the query?
        /// </summary>
        /// <typeparam name="System.Guid">ID of thought or link to change</typeparam>
        /// <typeparam name="System.Nullable<System.Guid>">The perspective involved</typeparam>
        /// <typeparam name="System.Nullable<System.Guid>">The Link Id involved</typeparam>
        /// <typeparam name="System.Nullable<__xxxx____x____xxxxx___>">Query type of invoking source</typeparam>
        /// <returns></returns>
        public bool __xxx__x_x__xxxxxx__x__x(System.Guid ___x__x__x_x_x_x_xxx__xx, System.Nullable<System.Guid> ___xxxxx_xx___xxx__xx__x, System.Nullable<System.Guid> _x___xxxxx__x___xx_x___x, System.Nullable<__xxxx____x____xxxxx___> ___xx_xx____xxx_xx_x_xx)
        {
            // Delegates to the static overload, passing this instance.
            return __xxx__x_x__xxxxxx__x__x(this, ___x__x__x_x_x_x_xxx__xx, ___xxxxx_xx___xxx__xx__x, _x___xxxxx__x___xx_x___x, ___xx_xx____xxx_xx_x_xx);
        }

        /// <summary>
        /// Set current perspective
        /// </summary>
        /// <typeparam name="string">String describing who</typeparam>
        /// <typeparam name="_xxxxxxx_x__x__x_x__">Enum describing how we gather the data (previously x method)</typeparam>
        /// <typeparam name="_x_xx_x_xxx_x_xxxxxx_x_x">Parameter for the method</typeparam>
        /// <returns>A new query object</returns>
        public static _x__x__xxx__x__x__x_x__x _xx_x___xxxx_xx__xx____x(string _____xxxx_x__x_xx__xxx_, _xxxxxxx_x__x__x_x__ ___x____xxxx_xx__xx__, _x_xx_x_xxx_x_xxxxxx_x_x _xx_x___x_x_xx__x_x___x_)
        {
            // This factory's type is the one that the match method accepts for every change, once
            // any type filter has passed.
            return _x_xxx__x_x__x__xx_x_xxx(new _x__x__xxx__x__x__x_x__x{_x_xx_x_xxx__xxx___x____ = __xxxx____x____xxxxx___._x_x___x_xxxxx_xx_x_xxx}, _____xxxx_x__x_xx__xxx_, ___x____xxxx_xx__xx__, _xx_x___x_x_xx__x_x___x_);
        }

        /// <summary>
        /// Set linkInfoById perspective
        /// </summary>
        public static _x__x__xxx__x__x__x_x__x __x_x_xx_______x_x_x_x_x(string _xxx__xxxx_x_x__x__xx_xx, System.Guid __x___xxx_xxx_xxx__xxxxx, _xxxxxxx_x__x__x_x__ _xxxx_________xx_xxx_xx_, _x_xx_x_xxx_x_xxxxxx_x_x _xx_xxx_xxx_x_xxx__x____)
        {
            // Stores the Guid in the perspective-ID property, which the match method compares with
            // its perspective argument for this type.
            return _x_xxx__x_x__x__xx_x_xxx(new _x__x__xxx__x__x__x_x__x{_x_xx_x_xxx__xxx___x____ = __xxxx____x____xxxxx___.__x__xxxx___x_xx_x__xx_x, __x___xxxxxx__x_xx______ = __x___xxx_xxx_xxx__xxxxx}, _xxx__xxxx_x_x__x__xx_xx, _xxxx_________xx_xxx_xx_, _xx_xxx_xxx_x_xxx__x____);
        }

        /// <summary>
        /// Set link graph perspective with thought id
        /// </summary>
        public static _x__x__xxx__x__x__x_x__x __xxx_xx_xxx___x_x_x_xxx(string _xx____xxx__xx_xxx_x_x_x, System.Guid _x__x__x___x___xxxxx_x_x, _xxxxxxx_x__x__x_x__ _x__x_xx__x____x_______x, _x_xx_x_xxx_x_xxxxxx_x_x ____x___x_xxxx_xxx_xxxxx)
        {
            // Also stores its Guid in the perspective-ID property, which is matched the same way
            // but under a different type.
            return _x_xxx__x_x__x__xx_x_xxx(new _x__x__xxx__x__x__x_x__x{_x_xx_x_xxx__xxx___x____ = __xxxx____x____xxxxx___._xx__xx_x_xx__x_______x, __x___xxxxxx__x_xx______ = _x__x__x___x___xxxxx_x_x}, _xx____xxx__xx_xxx_x_x_x, _x__x_xx__x____x_______x, ____x___x_xxxx_xxx_xxxxx);
        }

        /// <summary>
        /// Set link graph perspective with link id
        /// </summary>
        public static _x__x__xxx__x__x__x_x__x __x_x_x_xx___xxxxxxx_x__(string ___x_x__xx____x_xx_xxx, System.Guid __x_x__xxxx__xx________x, System.Guid _x_x______x_xx___x__xx_x, _xxxxxxx_x__x__x_x__ _x__xxxxxx_xxxx__x___x_x, _x_xx_x_xxx_x_xxxxxx_x_x __x__x_x_xxxxxx____xx__x)
        {
            // Sets the thought-ID and link-ID properties; for this type, the match method needs
            // both of them to agree with its arguments.
            return _x_xxx__x_x__x__xx_x_xxx(new _x__x__xxx__x__x__x_x__x{_x_xx_x_xxx__xxx___x____ = __xxxx____x____xxxxx___.__x_xx___xx_xxx___x__x__, ____xxxx__x__xxx___x__ = __x_x__xxxx__xx________x, _xxxx__xxx__xxx_xx__x__ = _x_x______x_xx___x__xx_x}, ___x_x__xx____x_xx_xxx, _x__xxxxxx_xxxx__x___x_x, __x__x_x_xxxxxx____xx__x);
        }

        /// <summary>
        /// Set link graph perspective
        /// </summary>
        public static _x__x__xxx__x__x__x_x__x __x_xx__x_xxxxx_____(string _xx_x____xxxxxx_x_xx___x, System.Guid __x_xxx_xx___x_x__x_xx__, _xxxxxxx_x__x__x_x__ __x_x_xxxx_xx__x______xx, _x_xx_x_xxx_x_xxxxxx_x_x __xxx__x__________xx___)
        {
            // Only the link-ID property is set; for this type, a change matches when its ID equals
            // that property.
            return _x_xxx__x_x__x__xx_x_xxx(new _x__x__xxx__x__x__x_x__x{_x_xx_x_xxx__xxx___x____ = __xxxx____x____xxxxx___.__xx_x___x___xx_xx___xx_, _xxxx__xxx__xxx_xx__x__ = __x_xxx_xx___x_x__x_xx__}, _xx_x____xxxxxx_x_xx___x, __x_x_xxxx_xx__x______xx, __xxx__x__________xx___);
        }

        private static _x__x__xxx__x__x__x_x__x _x_xxx__x_x__x__xx_x_xxx(_x__x__xxx__x__x__x_x__x ___xxx_x______xx_x_x__x_, string _xx___x___x_xxx_____xx,_xxxxxxx_x__x__x_x__ _x__xxx_xxx___x___xx_x__, _x_xx_x_xxx_x_xxxxxx_x_x __xx__xx_x_x_x__x__xx_x_)
        {
            // Each call gets a fresh Guid, so queries built from identical arguments still have
            // distinct IDs.
            ___xxx_x______xx_x_x__x_.____x_xxx_x________xxxx_ = System.Guid.NewGuid();
            ___xxx_x______xx_x_x__x_.__x__xx_x__x___xx_xx__x_ = _xx___x___x_xxx_____xx;
            // Assigning through the property runs its setter, which also sets the interval.
            ___xxx_x______xx_x_x__x_.__x_x__xxx__xx__xx_x_x_x = _x__xxx_xxx___x___xx_x__;
            ___xxx_x______xx_x_x__x_.__xxxxx_xx_xx___xxxx__x_ = __xx__xx_x_x_x__x__xx_x_;
            // Returns the same instance it was given, now filled in.
            return ___xxx_x______xx_x_x__x_;
        }

        public static bool __xxx__x_x__xxxxxx__x__x(_x__x__xxx__x__x__x_x__x __xxxx__x_xx__x_xx_x__x, System.Guid ___x__x__x_x_x_x_xxx__xx, System.Nullable<System.Guid> ___xxxxx_xx___xxx__xx__x,
            System.Nullable<System.Guid> _x___xxxxx__x___xx_x___x, System.Nullable<__xxxx____x____xxxxx___> ___xx_xx____xxx_xx_x_xx)
        {
            
            bool _x_x_xxx_x______x = false;

            // A supplied type filter that differs from the query's type rejects the change before
            // any ID is compared; a null filter skips this check.
            if (___xx_xx____xxx_xx_x_xx.HasValue && 
                __xxxx__x_xx__x_xx_x__x._x_xx_x_xxx__xxx___x____ != ___xx_xx____xxx_xx_x_xx.GetValueOrDefault())
            {
                return _x_x_xxx_x______x;
            }

            // This type matches every change that passes the filter.
            if (__xxxx__x_xx__x_xx_x__x._x_xx_x_xxx__xxx___x____ == __xxxx____x____xxxxx___._x_x___x_xxxxx_xx_x_xxx)
            {
                _x_x_xxx_x______x = true;
            }
            else
            {
                // Lifted nullable comparison: a null perspective argument never equals the stored
                // Guid, so it cannot match here.
                if (__xxxx__x_xx__x_xx_x__x._x_xx_x_xxx__xxx___x____ == __xxxx____x____xxxxx___.__x__xxxx___x_xx_x__xx_x && 
                    __xxxx__x_xx__x_xx_x__x.__x___xxxxxx__x_xx______ == ___xxxxx_xx___xxx__xx__x)
                {
                    _x_x_xxx_x______x = true;
                }

                // This type compares the stored thought ID with the link argument and the stored
                // link ID with the changed ID, and all three conditions must hold.
                if (__xxxx__x_xx__x_xx_x__x._x_xx_x_xxx__xxx___x____ == __xxxx____x____xxxxx___.__x_xx___xx_xxx___x__x__ &&
                    __xxxx__x_xx__x_xx_x__x.____xxxx__x__xxx___x__ == _x___xxxxx__x___xx_x___x &&
                    __xxxx__x_xx__x_xx_x__x._xxxx__xxx__xxx_xx__x__ == ___x__x__x_x_x_x_xxx__xx)
                {
                    _x_x_xxx_x______x = true;
                }

                // The flag only ever turns true, and a query has a single type, so at most one of
                // these branches can set it.
                if (__xxxx__x_xx__x_xx_x__x._x_xx_x_xxx__xxx___x____ == __xxxx____x____xxxxx___.__xx_x___x___xx_xx___xx_ &&
                    __xxxx__x_xx__x_xx_x__x._xxxx__xxx__xxx_xx__x__ == ___x__x__x_x_x_x_xxx__xx) {

                    _x_x_xxx_x______x = true;
                }
                else if (__xxxx__x_xx__x_xx_x__x._x_xx_x_xxx__xxx___x____ == __xxxx____x____xxxxx___._xx__xx_x_xx__x_______x && 
                         __xxxx__x_xx__x_xx_x__x.__x___xxxxxx__x_xx______ == ___xxxxx_xx___xxx__xx__x)
                {
                        _x_x_xxx_x______x = true;
                }
            }

            // False when no rule for the query's type matched, including types that none of the
            // branches name.
            return _x_x_xxx_x______x;
        }
    }
}
