using WelreLio.__xx__x___x_xxxx____x_x;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Options.CommandSearch")]
    public class CommandSearchCommand : ________x__x_x_x_xx__x_
    {
        public override bool ______xxxxxx_xx__x_xx__(___xxxxx____x_____xxx__x context)
        {
            return ________x__x_x_x_xx__x_._xxx__x__xxx_xx___xx_;
        }

        protected override void _x______x_x________xx_(___xxxxx____x_____xxx__x context)
        {
            ________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx.___xxxx_xxxxx__xx_xxx_x.__x_x_x_xx_x__xxxxx_xxxx(false);
            _xxx_xx__x________xxx.__x_x_xx__x_x__xxxxx___x();
            ________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx._x___xx____x__x_x______x.SetFocus();
            ________x__x_x_x_xx__x_._xxx___xxx_x_x____xx_xxx._x___xx____x__x_x______x.__xx______x____xx_xx_x__ = Decode("_", "");
        }

        public override bool __xxxx___x____x__xxxx_ => false;

        private static string Decode(string text, string key) {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }
    }
}
