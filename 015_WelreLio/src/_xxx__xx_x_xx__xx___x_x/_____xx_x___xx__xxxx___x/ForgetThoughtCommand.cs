/*
 * Decides when an action on the active thought is offered. When run, it calls one base member and
 * then two optional members of the shared message. Both checks accept only Normal-kind thoughts.
 * The second check also rejects thoughts that already have a ForgottenDateTime, and it is false
 * while Shift (Windows) or Alt (macOS) is held. The label is localized with a string member of the
 * active thought as its argument.
 */
namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
    [_x_xx_xxx____x__xxxx_xxx("Thought.ForgetThought")]
    public class ForgetThoughtCommand : _______xxxx____x_xxx____
    {
        public override bool ___x_x_x_xxx_xx_x_x__xx_(____x____xx____x_x_xxx_x context)
        {
            var thought = _______xxxx____x_xxx____._xx__x___xxxx_xx___x._____xxx__xx_____xxx____(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id).Thought;
            // With a context value of 0 and a flag on a base member set, the result is false
            // before any other test runs.
            if ((int)context.___x_x______x_xx_______x == 0 && _______xxxx____x_xxx____._x_x_x_xxxx___x_x_____x_._____xx____xx____xx_x_x_)
            {
                return false;
            }

            // The active thought must also differ from an Id held on the message's second member;
            // matching Ids give false even for a Normal thought.
            return _______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__
                && _______xxxx____x_xxx____._x__x__xx_xxxxx__xx_
                && _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x_xxx___xxx_xx_xx_x___.__x__x_______x_x_xxx_xx != _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id
                && thought.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal;
        }

        public override bool _xxx_xx_xx___x_xx_xx____
        {
            get
            {
                return true;
            }
        }

        public override bool _xx_x_xxxx__x__x___x_xxx(____x____xx____x_x_xxx_x context)
        {
            if (!_______xxxx____x_xxx____.___x_x_x_xxxxxx__xxxx__)
            {
                return false;
            }

            // && binds tighter than ||, so this reads as (Windows and Shift) or (macOS and Alt),
            // with the modifiers read at call time.
            if (WelreLio.Common.ClientInfo.IsWindows && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Shift)
                || WelreLio.Common.ClientInfo.IsMacOS && Xwt.Keyboard.CurrentModifiers.HasFlag(Xwt.ModifierKeys.Alt))
            {
                return false;
            }

            var thought = _______xxxx____x_xxx____._xx__x___xxxx_xx___x._____xxx__xx_____xxx____(_______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.Id).Thought;
            // A missing thought, or one that already carries a ForgottenDateTime, falls through to
            // false.
            if (thought != null)
            {
                if (!thought.ForgottenDateTime.HasValue)
                {
                    return thought.Kind == WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.Normal;
                }
            }

            return false;
        }

        public override string __xxxxxx_xx____xx__xxx_(____x____xx____x_x_xxx_x context)
        {
            // A null active thought yields an empty argument rather than a null dereference.
            return WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                DecodeString("", "\u0018P°=«ã\u0080") + __x_xxx__xxx______xxx_xx,
                new string[] { _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx == null ? string.Empty : _______xxxx____x_xxx____._____x__xxxx___xx_xxxxx.___x_xxx_x_xx__x__x_x });
        }

        protected override void __x_______x_x_xx_xxxx_(____x____xx____x_x_xxx_x context)
        {
            _______xxxx____x_xxx____.______xx_x_________xx___.___xxxx_____xx_____x_x_();

            // Each optional message member is invoked only when it is non-null, and only after the
            // base call.
            if (_______xxxx____x_xxx____._xx__x___xxxx_xx___x._xx_x_x_x_x__x_xxx___x__ != null)
            {
                _______xxxx____x_xxx____._xx__x___xxxx_xx___x._xx_x_x_x_x__x_xxx___x__._xxx_xxxx_xx_x__xxx___x();
            }

            if (_______xxxx____x_xxx____._xx__x___xxxx_xx___x._x__xxx__x_x_x__x__x_xx_ != null)
            {
                _______xxxx____x_xxx____._xx__x___xxxx_xx___x._x__xxx__x_x_x__x__x_xx_._xx_xxxxxx___x_xx_xxx_x();
            }
        }

        private static string DecodeString(string value, string key)
        {
            // The key needs at least four characters, and an empty value returns an empty string.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }

            return new string(chars);
        }
    }
}
