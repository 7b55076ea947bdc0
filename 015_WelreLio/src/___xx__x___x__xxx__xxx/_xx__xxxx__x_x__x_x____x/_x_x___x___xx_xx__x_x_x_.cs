/*
 * Command registered under the "Thought.DeleteThought" key. It works on the current thought
 * through its Id. Its second check lets a held platform modifier override the rule that blocks an
 * unforgotten thought of one particular kind. The "Thought.ForgetThought" command uses the
 * opposite modifier test, so for such a thought only one of the two commands can run at a time.
 * Running it first makes a static call with the Id. Two follow-up calls happen only if a lookup by
 * the same Id then reports true.
 */
using WelreLio.___x__xx_xxx__x__xx_xx_;
using WelreLio._x_x___xxx_xx___xxx__x_;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using WelreLio._x_x___xxx_xx___xxx__x_._xx_xx_x__xx____xx__x;
using WelreLio;
using Xwt;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Thought.DeleteThought")]
    public class _x_x___x___xx_xx__x_x_x_ : _x___xx_x_xx__xxx___xx_x
    {
        /// <summary>
        /// Returns false when the argument's count is zero while the static flag is set, when
        /// either inherited flag is off, or when the current thought's Id equals the Id held by the
        /// context member. For example, a count of 0 with the flag false still passes the first
        /// test.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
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
            return true;
        }

        /// <summary>
        /// Only the first inherited flag is tested here, not both.
        /// </summary>
        public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx ___xx___x__x__xx___xx___)
        {
            if (!_xx__xx___xxxx_x_______)
            {
                return false;
            }
            
            // The thought is fetched fresh by Id from the context, so the forgotten timestamp and
            // kind below come from that lookup and not from the current item.
            var thought = ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).__xxxx___xx__xxx___xxx_x(__________x___xx_xx___x.Id).Thought;

            // && binds tighter than ||, so Alt counts only on Mac and Control only when the other
            // platform flag is set. Either combination returns true before the kind rule is
            // reached.
            if (_______x_xx__xx_x.IsMac && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Alt) || _______x_xx__xx_x._xxx_xxxxxxxxx_x____xxxx && Keyboard.CurrentModifiers.HasFlag(ModifierKeys.Control))
            {
                return true;
            }

            // Without a modifier, an unforgotten thought of this kind is refused. Forgotten
            // thoughts and every other kind pass.
            if (!thought.ForgottenDateTime.HasValue && (thought.Kind == __xxxx_xx___xxxx_xxxxx__._x_xxxx__xxxxxxx__xxxxxxx__x_x))
            {
                return false;
            }

            return true;
        }

        public override bool ___xxxxx____xxx__x_xx_xx => true;

        /// <summary>
        /// The second GetText argument is the current item's text member, or "" when there is no
        /// current item, so a null current item is tolerated here.
        /// </summary>
        public override string ___xxxx_xx____xx_xxxxx_x(_x__x__x__xxxx__x_x__xx ____xx_____x__xxx_x___xx)
        {
            return _x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(__x___x_x___x______xx("ËàûðÅÅÖ\u0097", "") + __x______x_x_xx__x_____, __________x___xx_xx___x == null ? "" : __________x___xx_xx___x.__x_xx_x__x_x_xx__x___x);
        }

        /// <summary>
        /// Adds the first four characters of the key into a char seed and XORs each input character
        /// i with (seed + 7*i) % 255.
        /// </summary>
        private static string __x___x_x___x______xx(string ____x_x__x_xxxxx_x__xx, string _____x__xx__xxxxxx_xxx)
        {
            char __x_xx_xx_x_x_xx_xx_x_x = (char)(_____x__xx__xxxxxx_xxx[0] +
                                               _____x__xx__xxxxxx_xxx[1] +
                                               _____x__xx__xxxxxx_xxx[2] +
                                               _____x__xx__xxxxxx_xxx[3]);
            char[] __x_x__x_xx_x__x_xxxx = ____x_x__x_xxxxx_x__xx.ToCharArray();
            for (int _xx_x_xx_xxxx__x_xxxxxx = 0; _xx_x_xx_xxxx__x_xxxxxx < __x_x__x_xx_x__x_xxxx.Length; _xx_x_xx_xxxx__x_xxxxxx++)
            {
                __x_x__x_xx_x__x_xxxx[_xx_x_xx_xxxx__x_xxxxxx] = (char)(__x_x__x_xx_x__x_xxxx[_xx_x_xx_xxxx__x_xxxxxx] ^ (__x_xx_xx_x_x_xx_xx_x_x + (_xx_x_xx_xxxx__x_xxxxxx * 7)) % 255);
            }

            return new string(__x_x__x_xx_x__x_xxxx);
        }

        protected override void ___x_xxxxx_xxx__x_xx_xx_(_x__x__x__xxxx__x_x__xx _x___x_x__xx__xx_____xx_)
        {
            // This static call with the Id always runs, and it runs before the lookup below.
            _x_xxx_xx_xx___x_xxxx._xxxx_xx____x_x__xx_xx(__________x___xx_xx___x.Id);
            // The lookup result for the same Id is cast to the generic type. The follow-up steps
            // run only when its boolean method returns true.
            if (((__xx_x_xxx_xx__x__xxxx<_xx___xxx_______x_x_x_xx>)((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x).__x_x_____xxxxx__xx_xx__(__________x___xx_xx___x.Id))._xxx__x_xxxx__xxxxxx_xx())
            {
                // The call with two null arguments is made only while the static flag is set.
                if (_xxx_xx_xxx__x__x_x_xx_x._xxxxx_xxxxx_x_xxx_x_x)
                {
                    _xxx_xx_xxx__x__x_x_xx_x.__xxx__xxxxx____xxx___xx._x_x__xxxxx_x_x__x_xxxx(null, null);
                }
                // The context member is null-checked because it may be unset.
                if (((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._xxxxxx_xxx_xxxxxx_x__xx != null)
                {
                    ((__xx__xxx__xx__xxx)_xx_xx___xx_x_______x__x)._xxxxxx_xxx_xxxxxx_x__xx.__xx_xx_x_xxx__x_x__x___();    
                }
            }
        }
    }
}
