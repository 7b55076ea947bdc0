/*
 * Registered under "NotesTable.MoveCellUp", the command mirrors the move-down command. Its check
 * and ___xxxxxxx__x___xx_xx__x read selection bounds from the ____xx___x__x__xxxxxxx__ member, and
 * ___xxxxxxx__x___xx_xx__x picks one of two document methods. Enablement needs the base check,
 * then either a startRow above zero, or the base flag set with ___xx_xxx__xxxxx_xxx_x__ false for
 * the current node's index.
 */
using Ixlerio;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx
{
    [_xx__xxx______x_____x_xx("NotesTable.MoveCellUp")]
    public class MoveCellUpCommand : _xxxx__xxxx__xxxxxxxx_xx
    {
        public override bool _xxx____xxx__x_xxx_xxxx_(___________x_xxxxx_xx_x app)
        {
            bool flag = base._xxx____xxx__x_xxx_xxxx_(app);
            bool result;
            if (!flag)
            {
                result = false;
            }
            else
            {
                int startColumn;
                int startRow;
                int endColumn;
                int endRow;
                ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xxx_x__x___xxx_xx_x__x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out startColumn, out startRow, out endColumn, out endRow);
                // Any startRow of 1 or more passes, while 0 and negative values do not.
                bool canMoveUp = startRow > 0;
                // Either branch enables the command, and unlike the move-down check no table
                // lookup is needed here.
                result = ((base.__xx_xx____xxx__xx___x_x && !base.___xx_xxx__xxxxx_xxx_x__(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx)) || canMoveUp);
            }
            return result;
        }

        public override string _xx_xxx_xxxxxx_x__x___xx
        {
            get
            {
                return base._xx_xxx_xxxxxx_x__x___xx + Decode("ø¨¦«¿³\u0083", "õ\u0091(\u000B\u0094²");
            }
        }

        public override void ___xxxxxxx__x___xx_xx__x(_x_x_xx_xxxx__x___xx_xx_ document, bool useContextTarget)
        {
            // The table is looked up only for the __xxxx_xx_x__xx_x___x_x value used in the branch
            // below.
            Ixlerio.______x_xx____xxx_xx_x_.___xx_____x__x__x___xx_ table = ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._x__xxxx____x_x_xxx___x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx);
            int startColumn;
            int startRow;
            int endColumn;
            int endRow;
            ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__._xxx_x__x___xxx_xx_x__x_(____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, ____xx___x__x__xxxxxxx__._xxxx_xx____xxx_x_xxxx__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out startColumn, out startRow, out endColumn, out endRow);
            // This is the same test as in the move-down command: a single-row selection ending at
            // that value minus 2 uses the first method, for example a value of 5 with endColumn 3.
            // The table is read only when the rows match.
            if (startRow == endRow && endColumn == table.__xxxx_xx_x__xx_x___x_x - 2)
            {
                document._xxxx_x_x__xx_x____x_x__.___xx___x_x___x___x___xx(document._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
            }
            else
            {
                document._xxxx_x_x__xx_x____x_x__.____x__xxxxxx_xx_xxxx_(document._xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x);
            }
        }

        private static string Decode(string text, string key)
        {
            // The seed is the first four key characters summed and truncated to 16 bits.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
