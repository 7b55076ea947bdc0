/*
 * Part of a partial class that holds shared static settings: a logger, a count that depends on a
 * flag, a version, date limits, and transfer types used with Xwt's clipboard or drag-and-drop. It
 * also defines a four-value enum.
 */
using System;
using Xwt;

namespace WelreLio.__x__xx_xxx_x___x_xxxxx_
{

    public partial class _xx_xxx__x_xx__x__x__x__ : WelreLio._xx_xx_x___xxx_x_xx__.IAllowProProvider
    {
        private static readonly WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.ILogger __x____xx__x__x___x__x = WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._xx_x_xxx_x_xxx_x__x_x_x.___x_xx_x__x_xx___x_x_(_xxx___xx_x_xx_x____x_x("\u00A1\u0094aI`xII\0qY0!%7/H/\u0006\u001A\u00EB\u00E7\u00D4\u00F2\u00ED\u00CE\u00D8\u00DC\u00CA", ""));

        /// <summary>
        /// Fixed once when the type is initialised: 50 when the flag is true, otherwise 100.
        /// </summary>
        private static readonly int _xxxx___xx__x_x__x_x_xx_ = WelreLio._xx_xx_x___xxx_x_xx__._xx__xx_____xx___xxxx_.__xxxxx_xx___xx___xxxxxx ? 50 : 100;

        static Version _xx_x_x__x____xxxxx_xxxx = new Version(10, 0, 56, 0);
        /// <summary>
        /// DateTime.MaxValue is later than any real date, so a comparison against this field never
        /// counts as passed.
        /// </summary>
        static readonly System.DateTime __xxx____x_x_x_____x____ = System.DateTime.MaxValue;

        public static readonly Xwt.TransferDataType ______xx_x_x__x___x_xxx_ = Xwt.TransferDataType.FromType(typeof(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___._x___xxx_xxxx_x___x_xx_x));
        /// <summary>
        /// This transfer type and the string below come from the same type, so one can be matched
        /// against the other by its assembly-qualified name.
        /// </summary>
        public static readonly TransferDataType _x__xx_____xxx_____xx__ = Xwt.TransferDataType.FromType(typeof(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.__xx_______xxxx__x));
        public static readonly string __x_x__xxx__x__xx___xx_x = typeof(WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_._xxx_xxxxx__xxx__xxxx___.__xx_______xxxx__x).AssemblyQualifiedName;

        static readonly string __xx___xx___x_x_x_x____ = "";
        /// <summary>
        /// Not readonly, so it can be reassigned. It starts at DateTime.MinValue, which is earlier
        /// than any real date.
        /// </summary>
        static System.DateTime ___xx_x_x____xx_xxxxxxx_ = System.DateTime.MinValue;
        static readonly string _x___xxxx__x___xx__x_ = _xxx___xx_x_xx_x____x_x("j.*-\r\u000C", " \u00DBm\u00DA8\u0002|\u00AAu\u00B2\u00E9\u00C2");
        static bool _x__x__x_xxxxx_xx_x_x = false;

        /// <summary>
        /// The values are set explicitly from 0 to 3, so casting an int in that range gives a
        /// defined member.
        /// </summary>
        public enum _x_xx_xxx_xx____xxxx_x : int
        {
            __xx_xx____xxxxxxxxxxx_x = 0,
            _____xxx_x___xxx_____xx = 1,
            _x__x_______x_xx_______ = 2,
            _x_xxx__xxx___x_____x_xx = 3,
        }
    }

}
