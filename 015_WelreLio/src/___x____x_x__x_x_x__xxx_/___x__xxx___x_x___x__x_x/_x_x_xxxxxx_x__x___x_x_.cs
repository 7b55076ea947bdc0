/*
 * Defines a table command registered under the id "NotesTable.MoveCellRight" that overrides the
 * enabled check, a text property and the execute step of _x_xxxx_x___x__x_xx_xx_. The enabled
 * check first needs the base result. It then needs either the flag or a column-bound test against
 * the table's column count, and it limits the cell's __x__x___xxx_x_____xxx_ to an upper bound
 * taken from the position list. Execution rereads the table and bounds and chooses between two
 * calls on target._xxxxx_x__x__xxx_xxx_x_x.
 */
using Ixlerio._x___x_x____x___x____x__;

using WelreLio.___x__xx__x__xx___x___x_____._x___xx_x____x__xx;
using WelreLio.___x__xx__x__xx___x___x_____._xx____xx_x____x_x__xx____;
using WelreLio.___x__xx__x__xx___x___x_____._xx___x____x_x___x_x_x;
using WelreLio.___x__xx__x__xx___x___x_____._x____x__x__x_x__xx_;
using WelreLio.___x__xx__x__xx___x___x_____._xxxxx___xx__xxxx__x___x_x;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
    [__xx_____xx____x__xx__xx("NotesTable.MoveCellRight")]
    public class _x_x_xxxxxx_x__x___x_x_: _x_xxxx_x___x__x_xx_xx_ {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
            if (!base.__x__x_x_____x____x_xxx_(context)) {
                return false;
            }
            ___________xxxxx_x_x_xxx table = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._x_x_x___x__xxx_x_____xx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._xx__xx____xx___xxxxx_x(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out var startColumn, out var startRow, out var endColumn, out var endRow);

            // The end column must sit below the column count minus two. With 6 columns, an
            // endColumn of 3 passes and 4 fails, and -1 and a missing table both fail.
            var canMove = table != null && endColumn < table._______x____x_xxxx_xxx_ - 2 && endColumn != -1;

            System.Collections.Generic.List<int> positions = __xxxx___x_x_xxx___x_xx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
            // Fewer than three positions leave no usable entry for the bound below, so the command
            // is disabled.
            if (positions.Count < 3) {
                return false;
            }
            // The bound is the third entry from the end, minus one. For example, positions [0, 4,
            // 7, 9] give 4 - 1 = 3.
            var last = positions[positions.Count - 3] - 1;
            // Either the flag or canMove is enough, but the position must not exceed last. With
            // last = 3, a value of 3 enables the command and 4 does not.
            return (_x_x_xx_xx___x_x_x____xx || canMove) && _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ <= last;
        }

        public override string _x_xxxx_xxx____x___x_xx_ => base._x_xxxx_xxx____x___x_xx_ + Unscramble("ÌÎÌÉÔÌ¼", "MQ~½8B\u000CH\u0088");

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx target, bool useContextCell) {
            ___________xxxxx_x_x_xxx table = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._x_x_x___x__xxx_x_____xx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._xx__xx____xx___xxxxx_x(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out var startColumn, out var startRow, out var endColumn, out var endRow);
            // The alternative call runs only for a single-column selection whose endRow is the
            // table's last row.
            if (startColumn == endColumn && endRow == table._xx__xx_x_x__xx_xxxx__x_ - 1) {
                target._xxxxx_x__x__xxx_xxx_x_x._xxxxx___xxxx____xxx__x_(target._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                return;
            }

            target._xxxxx_x__x__xxx_xxx_x_x.__x______xxxxxxxx_xx(target._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
        }

        /// <summary>
        /// Each character i is XORed with (sum of key[0] to key[3] + 7 * i) % 255, so output length
        /// equals text length.
        /// </summary>
        private static string Unscramble(string text, string key) {
            char val = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++) {
                arr[i] = (char)(arr[i] ^ (val + i * 7) % 255);
            }
            return new string(arr);
        }
    }
}
