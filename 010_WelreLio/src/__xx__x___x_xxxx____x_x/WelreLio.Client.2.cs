/*
 * Thin wrappers forward calls to __xx_x______x__xx___x_x_, and each one passes this class's
 * __xxx____x_xx___x_xx_xx_ field as the first argument, so callers never supply it. Lookup
 * wrappers unwrap their result through its Item property, while the others return nothing. The
 * image method combines a lookup with a store to get or create an entry.
 */
using System;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.__xx__x___x_xxxx____x_x
{
    public partial class _xxxx_x__x_xx___x_xx____
    {
        #region Core

        /// <summary>
        /// Only the handler signatures are declared here: one takes a string, the other takes a
        /// ___x_x___xx___x_xxx_x___ value.
        /// </summary>
        public delegate void UpdateTabNameHandler(string __x_x____xx_x_x_xx__xx__);
        public delegate void UpdateTabBrainStatusHandler(___x_x___xx___x_xxx_x___ __xx__xx___x__xxxx_xx);

        #endregion Core

        #region ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x__x____xx___x___xx_x

        /// <summary>
        /// Returns just the Item of the lookup result, which is keyed by both Guids, and drops the
        /// wrapper around it.
        /// </summary>
        public __x_xx_x_xx___x_____xx_x ___xxx__xxx_xx__x__xx_(Guid __x____xxxxxx_x___xxxx, Guid __x_x__xx__x_xxx_x) =>
            __xx_x______x__xx___x_x_.__xx_xxx__xx__xx_____x_x(__xxx____x_xx___x_xx_xx_,
                __x____xxxxxx_x___xxxx, __x_x__xx__x_xxx_x).Item;

        public void _xxx_x_x___x_x_x_xx__x__(__x_xx_x_xx___x_____xx_x _xxx_____x__xx_xxxxxxx_x) =>
           __xx_x______x__xx___x_x_._x_x_x__xx____x__xx_xx(__xxx____x_xx___x_xx_xx_,
               _xxx_____x__xx_xxxxxxx_x);

        public void ____x_x_xx_xx_______xx_x(Guid ____x_xxx___xxx_x_x_x) =>
            __xx_x______x__xx___x_x_._____x___x___x_xx_xxxxx(__xxx____x_xx___x_xx_xx_,
                ____x_xxx___xxx_x_x_x);

        #endregion ____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx._x_x__x____xx___x___xx_x

        #region Static Details

        /// <summary>
        /// The image method below treats a null result from this lookup as meaning no entry is
        /// stored yet.
        /// </summary>
        public ________x_xx_x_x_xx_x_x ____x_xx____xx_x__xxxx_x(Guid _xxx_xx___xxx__x_x__xx__) =>
            __xx_x______x__xx___x_x_.____x_______xxx______(__xxx____x_xx___x_xx_xx_,
                _xxx_xx___xxx__x_x__xx__).Item;

        public void ___x_x_x___x_x_____xx__(________x_xx_x_x_xx_x_x _xxx_xx__x_x_x_x_x_xx__) =>
            __xx_x______x__xx___x_x_._xxxxx__xx_xxx__________(__xxx____x_xx___x_xx_xx_,
                _xxx_xx__x_x_x_x_x_xx__);

        #endregion Static Details

        #region Destinations

        public void __x__x___xx_xx__x___x_x_(Guid _____xxxx_x__xx_xx_x___x) =>
            __xx_x______x__xx___x_x_._x_xxx_x_xx___xxxx_x_x__(__xxx____x_xx___x_xx_xx_,
                _____xxxx_x__xx_xx_x___x);

        #region Attachments

        #region Images

        public void __xxx_x__x___x___xx___x_(
            _x_x___xxxxx_xxxxxxx_x__._x_x__x_xxx_xxxx_xxx_ _xxx___xx_xx_xx_x____xxx)
        {
            // The Guid for the lookup is derived from the field and the argument rather than
            // passed in by the caller.
            var attachment =
                ____x_xx____xx_x__xxxx_x(
                    _x_x___xxxxx_xxxxxxx_x__.__x__xxxx_x_xx____xx___(__xxx____x_xx___x_xx_xx_,
                        _xxx___xx_xx_xx_x____xxx));

            // A new value is built only when the lookup finds nothing, and an existing entry is
            // left as it is.
            if (attachment is null)
            {
                attachment =
                    _x_x___xxxxx_xxxxxxx_x__._____x__xxx_x_xx__x__x_x(__xxx____x_xx___x_xx_xx_,
                        _xxx___xx_xx_xx_x____xxx);
                // Without this store the created value would be lost, since the method returns
                // nothing.
                ___x_x_x___x_x_____xx__(attachment);
            }
        }

        #endregion Images

        #endregion Attachments

        #endregion Destinations
    }
}
