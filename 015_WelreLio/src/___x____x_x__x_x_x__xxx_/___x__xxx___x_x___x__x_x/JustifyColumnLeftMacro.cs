using Ixlerio._x___x_x____x___x____x__;

using WelreLio.___x__xx__x__xx___x___x_____._x___xx_x____x__xx;
using WelreLio.___x__xx__x__xx___x___x_____._xx____xx_x____x_x__xx____;
using WelreLio.___x__xx__x__xx___x___x_____._xx___x____x_x___x_x_x;
using WelreLio.___x__xx__x__xx___x___x_____._x____x__x__x_x__xx_;
using WelreLio.___x__xx__x__xx___x___x_____._xxxxx___xx__xxxx__x___x_x;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x {
    [__xx_____xx____x__xx__xx("NotesTable.JustifyColumnLeft")]
    public class JustifyColumnLeftMacro: _x_xxxx_x___x__x_xx_xx_ {
        public override string _x___xxxx_xxxx_x__xx_x_ => _x_xx_xx_x_x_x_x_____x__ != null ? base._x___xxxx_xxxx_x__xx_x_ + Unscramble("", "") : base._x___xxxx_xxxx_x__xx_x_;
        public override string _x_xxxx_xxx____x___x_xx_ => base._x_xxxx_xxx____x___x_xx_ + Unscramble("ÛÉÉÊÜÒ¤", "zÜ&\u001CðÁþÀ");

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context) {
            if (_x_xx_xx_x_x_x_x_____x__ != null) {
                return _x_xx_xx_x_x_x_x_____x__.__________xx___x________;
            }
            return base.___x__x_xxx_x_x_xx_x_(context);
        }

        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context) {
            return _x_xx_xx_x_x_x_x_____x__ != null || base.__x__x_x_____x____x_xxx_(context) && _x_x_xx_xx___x_x_x____xx;
        }

        public override void ___xx__xx_xx_____x___xx_(_xxxx_xx____x_xx__xx target, bool useContextCell) {
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx cell = target._xxxxx_x__x__xxx_xxx_x_x.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x;
            if (useContextCell && _x_xx_xx_x_x_x_x_____x__ != null) {
                cell = _x_xx_xx_x_x_x_x_____x__._xxx_xx_xx__xxxxxx__x__;
            }
            target._xxxxx_x__x__xxx_xxx_x_x._xx__x__x___x_x_xxxx_x__(cell, Ixlerio.__xxxx____x_xxx____x.Start);
        }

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
