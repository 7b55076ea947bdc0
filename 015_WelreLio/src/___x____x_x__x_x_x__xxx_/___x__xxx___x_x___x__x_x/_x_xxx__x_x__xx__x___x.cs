/*
 * Defines a table command registered under the id "NotesTable.MoveCellUp" that overrides the
 * enabled check, a text property and the execute step of _x_xxxx_x___x__x_xx_xx_. The enabled
 * check needs the base result first. After that it allows the command when the start row is above
 * 0, or when the flag is set and __xx__x_xxx____x_xxx_xx_ is false for the cell's index. Execution
 * rereads the table and bounds and chooses between two calls on target._xxxxx_x__x__xxx_xxx_x_x.
 */
using Ixlerio._x___x_x____x___x____x__;

using WelreLio.___x__xx__x__xx___x___x_____._x___xx_x____x__xx;
using WelreLio.___x__xx__x__xx___x___x_____._xx____xx_x____x_x__xx____;
using WelreLio.___x__xx__x__xx___x___x_____._xx___x____x_x___x_x_x;
using WelreLio.___x__xx__x__xx___x___x_____._x____x__x__x_x__xx_;
using WelreLio.___x__xx__x__xx___x___x_____._xxxxx___xx__xxxx__x___x_x;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
    [__xx_____xx____x__xx__xx("NotesTable.MoveCellUp")]
    public class _x_xxx__x_x__xx__x___x: _x_xxxx_x___x__x_xx_xx_ {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
            if (!base.__x__x_x_____x____x_xxx_(context)) {
                return false;
            }
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._xx__xx____xx___xxxxx_x(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out var startColumn, out var startRow, out var endColumn, out var endRow);
            // canMove holds only for a start row of 1 or more, so row 0 gives false.
            var canMove = startRow > 0;

            // The flag path also needs __xx__x_xxx____x_xxx_xx_ to be false for the index, while
            // canMove alone is enough.
            return (_x_x_xx_xx___x_x_x____xx && !__xx__x_xxx____x_xxx_xx_(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx)) || canMove;
        }

        public override string _x_xxxx_xxx____x___x_xx_ => base._x_xxxx_xxx____x___x_xx_ + Unscramble("ÙËÇÔÞÐ¢", "ÌWê\u008Cµ\u0090þ");

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx target, bool useContextCell) {
            ___________xxxxx_x_x_xxx table = _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._x_x_x___x__xxx_x_____xx(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx);
            _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x._xx__xx____xx___xxxxx_x(_xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxxxxx_x__xxxx___xx.____xxx__x_x_______xxx_x.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out var startColumn, out var startRow, out var endColumn, out var endRow);
            // The alternative call runs when the bounds lie in one row and endColumn equals the
            // column count minus two, and otherwise the default call below runs.
            if (startRow == endRow && endColumn == table._______x____x_xxxx_xxx_ - 2) {
                target._xxxxx_x__x__xxx_xxx_x_x._x__xxx_x___x_xxx_x_xxx(target._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
                return;
            }
            target._xxxxx_x__x__xxx_xxx_x_x.____x__x__xx_x__x_x__(target._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x);
        }

        /// <summary>
        /// XORs character i with (sum of the first four key chars + 7 * i) % 255, so the output has
        /// the same length as the text.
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
