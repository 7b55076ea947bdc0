/*
 * Immutable event data for a change over a source: it records a start and end index, two flags, a
 * detail value and an entry, all set once in the constructor and exposed as readonly fields.
 */
using System;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___ {
    public class _xx_x__xx_xx_xx__x__xx_x : EventArgs {
        public readonly int _x__xx_xxx___xxxxxx_x_x_;
        public readonly int _xxxxxxx_____xxxx_xxx_x_;
        public readonly bool _x___xx_x__xx____x_x;
        public readonly bool _xxx_xx_x_x___x___xxxx_x;
        public readonly _xxx___xxxx__xx_xx_____ _______x_xxxxx_x_xxxx;
        public readonly _x_x____xxx_x_xxxxx___x_ __x_xxxx__xx_x____x___x_;
        public readonly ______xx_xx_xx_xxx______ _xx__x_xx_x_x___x__x____;
        /// <summary>
        /// No checks are made here, so null references and an end index below the start index are
        /// stored as given.
        /// </summary>
        public _xx_x__xx_xx_xx__x__xx_x(______xx_xx_xx_xxx______ source, int startIndex, int endIndex, bool firstFlag, bool secondFlag, _x_x____xxx_x_xxxxx___x_ detail, _xxx___xxxx__xx_xx_____ entry) {
            _xx__x_xx_x_x___x__x____ = source;
            _x__xx_xxx___xxxxxx_x_x_ = startIndex;
            _xxxxxxx_____xxxx_xxx_x_ = endIndex;
            _x___xx_x__xx____x_x = firstFlag;
            _xxx_xx_x_x___x___xxxx_x = secondFlag;
            __x_xxxx__xx_x____x___x_ = detail;
            _______x_xxxxx_x_xxxx = entry;
        }
    }
}
