/*
 * Registers an application command whose string property is replaced by a decoded string while one
 * static flag is set and otherwise falls back to the base value. Running it makes a single static
 * call with no arguments.
 */
namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Application.Upgrade")]
    public class UpgradeCommand: _xxxxxxx_x__xxxx___xx
    {
        public override string _x___xxxx_xxxx_x__xx_x_
        {
            get
            {
                // Checked on every read, so the returned string follows the flag's current state
                // rather than its state at construction.
                if (_xxxxx_____x_xxxx___x._x______x_x__xxxx_xxx_x_)
                {
                    return DecodeString("", "mä\rg");
                }
                else
                {
                    return base._x___xxxx_xxxx_x__xx_x_;
                }
            }
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ parameter)
        {
            // Takes no input from the command parameter; all the work is delegated to this static
            // method.
            ___xxx__x_x_xxxx_x____x_._xx_____x______x_x__xxx_();
        }

        /// <summary>
        /// Same XOR routine as the other commands; the mask for index `i` is `(seed + 7*i) % 255`.
        /// </summary>
        private static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
}
