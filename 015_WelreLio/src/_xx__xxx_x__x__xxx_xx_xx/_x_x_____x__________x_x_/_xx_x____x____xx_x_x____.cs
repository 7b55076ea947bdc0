/*
 * Command registered as Notes.LinkMentionedThought, driven by what the editor's current position
 * mentions. Visibility, availability and the label each query the editor state again instead of
 * keeping earlier results. Visibility accepts either a valid local mention or a non-null alternate
 * mention. Availability rules out two flags reported for that position. The label names the
 * mentioned thought or handles the Custom kind. Running the command passes everything to a single
 * parameterless editor call.
 */
using System;
using Ixlerio;
using Ixlerio._xxxx_x_x_____x_x___x_x__x_;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio.__xxxx___x____xx____x;
using WelreLio.__xxxx___x____xx____x._x_x_xxxx_x__x_xx_x___;
using WelreLio._____xxxxxx______xxx___x_x_._xxxx_____xxx_x_;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.LinkMentionedThought")]
    public class _xx_x____x____xx_x_x____ : _x_x__xxxx__xx_xxx_x
    {
        public override bool IsVisible(CommandContext context)
        {
            _x_x__x________x_x target = ________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.__x_x_____xxxxxxx_x__x(________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
            // Because && binds tighter than ||, this reads as (target exists and its lookup is
            // valid) or the alternate mention is non-null. A non-null alternate mention makes the
            // command visible even with no local target.
            return target != null && ________x__x_x_x_xx__x_.ActiveBrain._xxxxx_x_x_x______xx__(target.______xxx__x_xx_____xx_x)._x__xxxx___x_xxx__xxx__() || _x___xxxx_x___xx_xxxx__x._x__x__x_xx_x__xxxx__x_ != null;
        }

        public override string IconName => base.IconName + Decode("\0 >37\u000B\u000B", "²+\u008BØ\rúE\u0010¿ë");

        public override bool CanExecute(CommandContext context)
        {
            ________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.__x_x_____xxxxxxx_x__x(________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
            Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xx_x_x_xx_x_x__xx___xx mentionedLocalRelative;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__.__xxxxxxxx_xx_xxx_x_x_x_ mentionedAbsoluteRelative;
            // Both results come back through out parameters. The command is available only when
            // neither the absolute flag nor the local flag is set.
            ________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx._xx_x_x_xxx__xxxxxxxxx_x._xxx____x__x_x_xx_x_xxx(________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.____x__xxxxxx__x__x__xx_, out mentionedLocalRelative, out mentionedAbsoluteRelative);
            return !mentionedAbsoluteRelative._xx___xxxx____x_xxxxxxx && !mentionedLocalRelative._x_xxxx_x_xx_x_xxx_xx_xx;
        }

        /// <summary>
        /// Uses the same character XOR scheme as the other commands' helpers: the mask is (sum of
        /// the first four key chars + 7 × i) mod 255, so the key must have at least four
        /// characters.
        /// </summary>
        private static string Decode(string text, string key) {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++) {
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            }

            return new string(array);
        }

        public override string _xxxx_______x_xx__xxxx__(CommandContext context)
        {
            // A local mention takes priority; the Custom branch and the exception are reached only
            // when no local mention is found.
            _x_x__x________x_x mentionedLocal = ________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.__x_x_____xxxxxxx_x__x(________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__);
            if (mentionedLocal != null) {
                string content = "";
                Guid mentionedId = mentionedLocal.______xxx__x_xx_____xx_x;
                _x___x_xxx__x_x__x__x._xxxx_x_x_xxxxx______xx_ mentioned = ________x__x_x_x_xx__x_.ActiveBrain._xxxxx_x_x_x______xx__(mentionedId);
                if (mentioned._x__xxxx___x_xxx__xxx__()) {
                    content = mentioned.Thought.Name;
                }

                return _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "³\u001B¿ÊAPõ=>±Á\u0080") + _xxx_x_x_xxxxxx____x_x, content);
            }

            if (_x___xxxx_x___xx_xxxx__x._x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx == __x_x_xx_x___x_x__xx____.__x_x___x_xxxx__xx_.Custom) {
                return _x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), 0, false);
            }

            // Any kind other than Custom reaches this throw, and the kind's value is appended to
            // the message through the {0} format.
            throw new Exception(Decode("", "2qÌà)") + string.Format("{0}", _x___xxxx_x___xx_xxxx__x._x__x__x_xx_x__xxxx__x_._xx_xx__xx_____xxx_xx));
        }

        public override bool __xxxx___x____x__xxxx_ => false;

        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            editor.__x___x__xxx__x_x__xx___();
        }
    }
}
