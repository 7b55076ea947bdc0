/*
 * Command registered as Notes.ActivateMentionedThought, acting on the thought mentioned in the
 * editor. It is available only when a mentioned target exists and its looked-up entry passes a
 * validity check. Its label is built from a decoded key plus a suffix field, with the thought's
 * name as the content. Running it gives the editor a callback that activates the thought id the
 * callback receives.
 */
using Ixlerio;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio._xxxx_x_x_____x_x___x_x__x_;
using WelreLio._____xxxxxx______xxx___x_x_._xxxx_____xxx_x_;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.ActivateMentionedThought")]
    public class _x_x_____xxxxxx_x__x_x__ : __xxx___xxx_xxxx__xx_x
    {
        public override bool _x_xx__xxxx___xxxx_xxxxx(___xxxxx____x_____xxx__x context)
        {
            var mentionedTarget = _x___xxxx_x___xx_xxxx__x.__xx____xx___xxx______x_;
            // Short-circuit evaluation stops the lookup from running when there is no mentioned
            // target.
            return mentionedTarget != null && ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xxxxx_x_x_x______xx__(mentionedTarget.______xxx__x_xx_____xx_x)._x__xxxx___x_xxx__xxx__();
        }

        public override bool _x__x_xxxxx_x__x_xx_xx_x => false;

        public override string _xxxx_______x_xx__xxxx__(___xxxxx____x_____xxx__x context)
        {
            string content = "";
            _x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_ mentioned = ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xxxxx_x_x_x______xx__(_x___xxxx_x___xx_xxxx__x.__xx____xx___xxx______x_.______xxx__x_xx_____xx_x);
            if (mentioned._x__xxxx___x_xxx__xxx__()) {
                // The thought's name is filled in only when the lookup result passes the same
                // validity check used for availability.
                content = mentioned.Thought.Name;
            }

            return _x_xxxx____xxx_x__x_x__x.GetText(Decode("\u0007$?4\u0001\t\n[", "¢UsØ") + _xxx_x_x_xxxxxx____x_x, content);
        }

        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            // The editor decides when to call this callback and which id to pass; the command only
            // supplies the activation step.
            editor._x_x_xxxx_x_xx_xxx__x___(thoughtId => {
                ________x__x_x_x_xx__x_._xxxx__xxx__xx__x_x_xx_._xx_______xx___xxxxxx_x_(thoughtId, true, null);
            });
        }

        /// <summary>
        /// XORs each character with (sum of the key's first four chars + 7 × index) mod 255. For
        /// example, a key sum of 300 gives masks 45, 52 and 59 for indices 0, 1 and 2. A key
        /// shorter than four characters throws.
        /// </summary>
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
