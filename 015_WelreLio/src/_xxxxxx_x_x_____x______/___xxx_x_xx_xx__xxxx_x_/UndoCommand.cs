/*
 * Routes the command either to the view member __xx__xxx__x__x_x__xxxx_ or to the history list
 * held by the object cast to _x_x_x__xx_xxxx_xx__x_xx. The same test, _x_xxxxxxxx_xx___x_____
 * together with the view flag, picks the view path in the boolean override and in execution, while
 * the label tests HasFocus on _x__x_x_x_x___x_x__x instead. On the history path, the label and the
 * message both use the description of the last list entry.
 */
using System.Linq;
using WelreLio._xxxxxxxxxx_x___x___.__x____x__x___x___xx_x;
using WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_;

namespace WelreLio._xxxxxx_x_x_____x______.___xxx_x_xx_xx__xxxx_x_
{
    [__x__x________x_x__x__x("Edit.Undo")]
    public class UndoCommand : __xx_xxx__xxx_x_xx_x_x
    {
        public override string _x_x__x___xxxx_x_xxx_xx_(____x__x_xx_x____xxx___x context)
        {
            if (_x_xxxxxxxx_xx___x_____ && _x__x_x_x_x___x_x__x.HasFocus)
            {
                return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("æÃÞ×\u00A0¦«ø", "äÜ\u0014ÏòM\u001Ef&") + _x___xx__x_xx___x___xxx, "");
            }
            // Stays empty when _xxxx_x_xxxx_x__x_xxx is false or the list has no entry, so GetText
            // still receives a string argument.
            string sUndoDescription = "";
            if (_xxxx_x_xxxx_x__x_xxx)
            {
                WelreLio._x__xx_xxx___x_xxxxx__xx.__x_x____x_x_x_x_xxx_x__.__x_x_x__xxxx_x___xx_x__ lastEntry = ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).__x_xxx_xx_xx_xx_xx_x__x().__x__xx___xx_x__x_x_xx_x.LastOrDefault();
                if (lastEntry != null)
                {
                    sUndoDescription = lastEntry.__x___x_xxx__x_x_x__x_x;
                }
            }

            return WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ú¯ª£´²\u0087Ä", "") + _x___xx__x_xx___x___xxx, sUndoDescription);
        }

        public override bool ___x_xxxx_xxx_xxxxxxx___(____x__x_xx_x____xxx___x context)
        {
            // On the view path the answer comes from the view member alone; otherwise the history
            // flag must be set and the list must hold at least one entry.
            if (_x_xxxxxxxx_xx___x_____ && _xxx__xx_xxxx_xx_xx_xxxx._xxx__x___xx_x__x____xx_)
            {
                return _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_.__x_xx_x_x_xx_x______x;
            }

            return _xxxx_x_xxxx_x__x_xxx && ((WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_).__x_xxx_xx_xx_xx_xx_x__x().__x__xx___xx_x__x_x_xx_x.Count > 0;
        }

        private static string DecodeString(string encoded, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
            return new string(chars);
        }

        protected override void __xxx_xx__x_xx__x_____x_(____x__x_xx_x____xxx___x context)
        {
            if (_x_xxxxxxxx_xx___x_____ && _xxx__xx_xxxx_xx_xx_xxxx._xxx__x___xx_x__x____xx_)
            {
                _xxx__xx_xxxx_xx_xx_xxxx.__xx__xxx__x__x_x__xxxx_.____x_xx_x_x_xx_x_x____();
                return;
            }

            WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx brain = (WelreLio.____xxxxx_x_x__x_x___._x_x_x__xx_xxxx_xx__x_xx)____xx____xx_xx__xx_;
            // The description is read before the -1 call, so it names the entry that was last
            // before that call runs. LastOrDefault yields null on an empty list, so this step
            // relies on the non-empty list that the boolean override checks.
            string sUndoDescription = brain.__x_xxx_xx_xx_xx_xx_x__x().__x__xx___xx_x__x_x_xx_x.LastOrDefault().__x___x_xxx__x_x_x__x_x;

            brain.__x__x_xx_xxxxx_x_x_xx(-1);

            // The message carries the description together with brain's _xxxx____x__xx____x_x_x
            // and __xx_xx____x_xxxx__xx__ values, is placed at Row0Column1Left with Break, and is
            // handed to ___x___xxx__x_x_x_x_xxx_.
            WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx message = WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.____x___x_x_x___xxxx__x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "R\u0080&àB«U#") + _x___xx__x_xx___x___xxx, sUndoDescription), brain._xxxx____x__xx____x_x_x, brain.__x_x_xx_xxxx_____x_xx__.__xx_xx____x_xxxx__xx__, WelreLio._x__xx_xxx___x_xxxxx__xx.__xx_x_x_xx____x____xx.__x_x__x_____x__xx_xxxx_.Row0Column1Left, WelreLio._x__xx_xxx___x_xxxxx__xx._xx_xx__xxx__xx____xxxx_.Break);
            ___xxxx_x_x_xx__x_____x._x_xx______x_xx_xxxxxxx_.___x___xxx__x_x_x_x_xxx_(message);
        }

        public override bool ____x_xxxxx_x_xx_x_xx => false;
    }
}
