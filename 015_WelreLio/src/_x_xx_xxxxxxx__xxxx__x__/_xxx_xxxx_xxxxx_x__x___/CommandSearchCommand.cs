/*
 * Tagged "Options.CommandSearch", the command runs a fixed sequence on an element reached through
 * the base type's static member. It makes a call with false, then an unrelated static call, then
 * sets focus, and finally assigns a decoded string. Availability comes straight from a base-class
 * value, and the boolean property override returns false.
 */
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___
{
    [_xx_xx____xxx___xx_x_x__("Options.CommandSearch")]
    public class CommandSearchCommand : _xx____x__x___x___xx_x_
    {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
        {
            return __xxx__x_xx___xxxxx__xx;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
        {
            _xx____x__x___x___xx_x_._x_xxxxxx__x__xxxxxxx__x.__x_xx____xxxx_________.__x_xx_x____x_x__x_x_x__(false);
            __x__x_xx_x_xx__xxxxxx__.__x_xxxx____xx__xxx__xx_();
            _xx____x__x___x___xx_x_._x_xxxxxx__x__xxxxxxx__x._x_xx__xx_xxxxx_xx__x___.SetFocus();
            // The string is decoded again on every execution, and nothing is cached.
            _xx____x__x___x___xx_x_._x_xxxxxx__x__xxxxxxx__x._x_xx__xx_xxxxx_xx__x___._xxxx_x_xxxxxxx__x_xx__x = DecodeString("¹", "¿²@ãZî\u0090\ne");
        }

        public override bool _x__x_x_x__x__xxxxxx__xx  => false;

        private static string DecodeString(string cipherText, string key)
        {
            // The seed is the sum of the key's first four chars, cut to 16 bits by the char cast.
            // Char i is XORed with (seed + 7i) % 255, so a seed of 100 masks index 0 with 100 and
            // index 3 with 121.
            char value = (char) (key[0] + key[1] + key[2] +
                                 key[3]);
            char[] cipherChars = cipherText.ToCharArray();
            for (int index = 0; index < cipherChars.Length; index++)
            {
                cipherChars[index] = (char) (cipherChars[index] ^ ((value + index * 7) % 255));
            }

            return new string(cipherChars);
        }
    }
}
