/*
 * Defines a command that marks the current thought as forgotten instead of removing it. Its
 * availability test mirrors the delete command's but also requires a Normal thought. Its enabled
 * check refuses under the keys that enable deletion, and otherwise accepts only a Normal thought
 * that is not yet forgotten. Running it calls a base member without passing the Id, then refreshes
 * two optional members when they are present.
 */
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxxx_xx_x_._x_x_x_x___xx_xxx_xxxx;
using WelreLio.___x__xxx___x_x___x__x_x;
using Xwt;

namespace WelreLio.___x____x_x__x_x_x__xxx_.___x__xxx___x_x___x__x_x
{
    [__xx_____xx____x__xx__xx("Thought.ForgetThought")]
    public class ForgetThoughtCommand : _xxxxxxx_x__xxxx___xx
    {
        public override bool __x__x_x_____x____x_xxx_(_xx___xxxx_xx_x___x____ context)
        {
            // The lookup runs before the early return, so it happens even when the method goes on
            // to return false.
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id).Thought;
            // The same early refusal as the delete command: a zero context value together with the
            // set flag.
            if (context._x_x__x_xx__x_x_xx_xx___ == 0 && _xxxxxxx_x__xxxx___xx._xxx__xx__x_x____xx_____.____x__x_xx_xx_xxx_x_x_x)
            {
                return false;
            }
            // Unlike delete, availability also needs the thought's kind to be Normal, in addition
            // to the base flags and an Id distinct from the matched one.
            return _xxxxxxx_x__xxxx___xx.____xx__xxx_xxx_x______ && _xxxxxxx_x__xxxx___xx.______x_x_xxxxxx______xx && _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x_x___xx__x__x__xxx__x.__x___xx__x_xx___x____x != _xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id && thought.Kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Normal;
        }

        public override bool _xxx___x__xx_x_xx_x__xxx
        {
            get
            {
                return true;
            }
        }

        public override bool ___x__x_xxx_x_x_xx_x_(_xx___xxxx_xx_x___x____ context)
        {
            if (!_xxxxxxx_x__xxxx___xx.____xx__xxx_xxx_x______)
            {
                return false;
            }
            // Holding the delete modifier disables forgetting, so for a Normal thought that is not
            // forgotten the key switches between forget and delete.
            if (WelreLio.Common.ClientInfo.IsWindows && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Shift) || WelreLio.Common.ClientInfo.IsMacOS && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt))
            {
                return false;
            }
            WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx thought = _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx._x______x__xx__x_x_xxxxx(_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x.Id).Thought;
            // A null lookup result disables the command instead of failing, and a thought that
            // already has a forgotten time cannot be forgotten again.
            return thought != null && thought.ForgottenDateTime == null && thought.Kind == WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_._xxx_xxxxxx_x__xx_x_x_x.Normal;
        }

        public override string ___x_xxxx___x_x_xxxx__x(_xx___xxxx_xx_x___x____ context)
        {
            return WelreLio._xxxx__x__xxx_xx_xx_x_x_._x___xx__x_____x__xxxxxx.GetText(DecodeString("\0%<5>\u0008\tZ", "") + ___x_x_______x_xxx_xxxxx, new string[]
            {
                (_xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x == null) ? "" : _xxxxxxx_x__xxxx___xx._x__x____x____x_xx___x._xx___x_xx_xxx__xxx_xx__
            });
        }

        protected override void _x__xxx___xxx_xx_xxx_x_(_xx___xxxx_xx_x___x____ context)
        {
            // The forgetting call takes no Id, unlike the delete command's calls, and its result
            // is not checked before the follow-ups.
            _xxxxxxx_x__xxxx___xx.__x_x___xx_x_x____x__x._xxx_xxxx___xx_x_____xxx();
            // Each follow-up runs only when its member is non-null, and neither follow-up depends
            // on the other.
            if (_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__x_x__x_x_xxx_x_x_xx_x_ != null)
            {
                _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__x_x__x_x_xxx_x_x_xx_x_._xx_xxxxxxx_x_x_xx_x__x_();
            }
            if (_xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__xxx__x_xxxxx__xx_x__x != null)
            {
                _xxxxxxx_x__xxxx___xx._x_xx____xxx__xx___x__xx.__xxx__x_xxxxx__xx_x__x.__xx_xxxx_xx__xxxx___x__();
            }
        }

        /// <summary>
        /// This is the same XOR helper the other two commands carry, so encoding and decoding are
        /// one function.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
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
