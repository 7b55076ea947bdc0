/*
 * Runs ___xxx____x_xxxxx__xx_ on the context's _xx_x_x_xx____xxx_x____ with no arguments, so no
 * position is passed in. The first predicate asks _xx____x__x___x___xx_x_._xxx_x__xxx_____xx__xx_
 * for two index lists and keeps only the returned bool. The second predicate also needs
 * ____x_xxx_xx__x_x_______.
 */
using WelreLio._xxxx____xxx___x_x__x_;
using WelreLio._x_xx____xxx___xx_x_x___;
using WelreLio.__x_xx_xxx____x_x__x_;
using Ixlerio;
using System.Collections.Generic;
using WelreLio.__x___x_xxx____xxx___x_;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("NotesTable.MergeTables")]
    public class MergeTablesCommand : __x__xxx_x_x_xx_x_xx____
    {
        /// <summary>
        /// The out lists are filled by the call and then dropped; only its bool result is returned.
        /// </summary>
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx target) { List<int> firstIndices, secondIndices; return _xx____x__x___x___xx_x_._xxx_x__xxx_____xx__xx_._xxx_____x_x___xxx_x_x_(out firstIndices, out secondIndices); }
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx target) { return _x_xx___xx_xxxx_x_xx(target) && _xx____x__x___x___xx_x_.____x_xxx_xx__x_x_______; }

        public override void __xxxxx_xxxxx_xxx__x_x(__xx_xxx_____xx___xxxxxx context, bool useContextCell)
        {
            context._xx_x_x_xx____xxx_x____.___xxx____x_xxxxx__xx_();
        }
    }
}
