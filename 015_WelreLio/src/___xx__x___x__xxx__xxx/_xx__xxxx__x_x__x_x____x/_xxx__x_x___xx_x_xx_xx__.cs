/*
 * Command registered under the "Thought.ForgetThought" key. It is available only outside note
 * generation, when both inherited flags hold, when the current thought's Id differs from the
 * context member's Id, and when the thought has one specific kind. It can run only when no
 * platform modifier is held and the looked-up thought exists, is not forgotten and has that kind.
 * This is the reverse of the modifier rule in the delete command. Running it makes a parameterless
 * static call and then calls into two context members when they are set.
 */
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Thought.ForgetThought")]
    public class _xxx__x_x___xx_x_xx_xx__ : _x___xx_x_xx__xxx___xx_x
    {
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            if (__x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationInProgress || __x_xxxxxxxx___x_x_xx_xx.IsNoteGenerationPendingConfirmation)
            {
                return false;
            }
            // The thought is fetched before the cheaper tests below, but only the final kind test
            // uses it.
            var thought = ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).__xxxx___xx__xxx___xxx_x(__________x___xx_xx___x.Id).Thought;
            // This is the same zero-count-plus-static-flag rejection that the delete command uses.
            if (_xx___x____x__x____x_x_._xxxxx_____xxx_x__x_xxx == 0 && _xxx_xx_xxx__x__x_x_xx_x._x_x_x_xx___xx_xx___xx)
            {
                return false;
            }
            if (!_xx__xx___xxxx_x_______ || !____xxxx_____x_xx___xxx_)
            {
                return false;
            }
            if (((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._x_x_xxx_x__xxxx__x____.___x__xx_x___x_xx_x_xx__ == __________x___xx_xx___x.Id)
            {
                return false;
            }

            // Only the one kind passes. Every other kind makes the command unavailable.
            if (thought.Kind != __xxxx_xx___xxxx_xxxxx__._x_xxxx__xxxxxxx__xxxxxxx__x_x)
            {
                return false;
            }

            return true;
        }

        public override bool ___xxxxx____xxx__x_xx_xx => true;

        /// <summary>
        /// Returns true only when the first flag holds, no modifier is held, and the thought is
        /// found, unforgotten and of that kind.
        /// </summary>
        public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx ___xx___x__x__xx___xx___)
        {
            if (!_xx__xx___xxxx_x_______)
            {
                return false;
            }
            // This is the same modifier expression as in the delete command, with the opposite
            // answer, so a held modifier blocks this command.
            if (_______x_xx__xx_x.IsMac && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) || _______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return false;
            }

            var thought = ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).__xxxx___xx__xxx___xxx_x(__________x___xx_xx___x.Id).Thought;
            // A lookup that returns null falls through to false.
            if (thought != null)
            {
                if (!thought.ForgottenDateTime.HasValue && (thought.Kind == __xxxx_xx___xxxx_xxxxx__._x_xxxx__xxxxxxx__xxxxxxx__x_x))
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// The label is built the same way as the delete command's: the decoded key plus the
        /// suffix, with "" in place of the text when there is no current item.
        /// </summary>
        public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx ____xx_____x__xxx_x___xx)
        {
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(_x___x__x_xx__x__xx_xx("TqHART%f", "\\~ïL¶p9\u0090") + __x______x_x_xx__x_____, __________x___xx_xx___x == null ? "" : __________x___xx_xx___x.__x_xx_x__x_x_xx__x___x);
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx _x___x_x__xx__xx_____xx_)
        {
            // The static call takes no arguments, so the current thought's Id is not passed here.
            _x__x_x___x_xxxx_xxxx_._____xxxx____xx___x__x();
            // Each follow-up call has its own null guard, so either one can be skipped
            // independently. When both members are set, this one runs first.
            if (((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._xxxxxx_xxx_xxxxxx_x__xx != null)
            {
                ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._xxxxxx_xxx_xxxxxx_x__xx.__xx_xx_x_xxx__x_x__x___();    
            }

            if (((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._x___x_xx__xx__x____x_ != null)
            {
                ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._x___x_xx__xx__x____x_.__x_x__x_xxxxxx___xx_x_();
            }
        }

        /// <summary>
        /// Seeds the mask from the sum of the key's first four characters, so the key needs at
        /// least four characters. It then XORs each character i with (seed + 7*i) % 255, which
        /// makes the routine its own inverse for a given key.
        /// </summary>
        private static string _x___x__x_xx__x__xx_xx(string _x_xxx_x_xx_xxx_x__x___, string _xxx_xx___xxxx____xxx__x)
        {
            char seed = (char)(_xxx_xx___xxxx____xxx__x[0] +
                               _xxx_xx___xxxx____xxx__x[1] +
                               _xxx_xx___xxxx____xxx__x[2] +
                               _xxx_xx___xxxx____xxx__x[3]);
            char[] chars = _x_xxx_x_xx_xxx_x__x___.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }

            return new string(chars);
        }
    }
}
