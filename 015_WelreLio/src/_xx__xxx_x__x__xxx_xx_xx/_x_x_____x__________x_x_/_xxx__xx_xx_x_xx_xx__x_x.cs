/*
 * Command registered as Notes.InsertLink, shown whenever an editor is attached. To be available it
 * must first pass the base check. It then asks the editor for the link at the current position and
 * refuses if that query reports the link as blocked; otherwise it follows a shared static flag.
 * The label switches between two texts depending on whether a value from the editor parses.
 * Running the command forwards to the editor.
 */
using WelreLio.____x___xxxxx_x_xx_xxxx;
using Ixlerio;
using Ixlerio._x_xxx__xxx___x_x;
using Ixlerio.__x_xxxxx___xxxxxxxx_x__;
using WelreLio.__xxxx___x____xx____x;
using WelreLio.__xx__x___x_xxxx____x_x;
using WelreLio._____xxxxxx______xxx___x_x_._xxxx_____xxx_x_;
using WelreLio._____xxxxxx______xxx___x_x_;
using WelreLio.__xxxx___x____xx____x._x_x_xxxx_x__x_xx_x___;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_____x__________x_x_
{
    [_xx_xxxx_x__x_x______xx_("Notes.InsertLink")]
    public class _xxx__xx_xx_x_xx_xx__x_x : __x__x_xx___xxx___
    {
        public override bool IsVisible(CommandContext context)
        {
            return _x___xxxx_x___xx_xxxx__x != null;
        }

        public override bool CanExecute(CommandContext context)
        {
            if (!base.CanExecute(context)) {
                return false;
            }

            string text;
            string uri2;
            Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ uri;
            // Only the blocked flag is used here; the text and both URI forms are out arguments
            // that the call signature requires.
            _x___xxxx_x___xx_xxxx__x._x____xx_xxx__x_x_____.__x_x___x_xxx_____xx_xx_(________x__x_x_x_xx__x_._x_____xx_xx_xx__xx_xxxx.____x__xxxxxx__x__x__xx_.__xxx___x_x____xxxx__, out text, out uri2, out uri, out bool blocked);
            if (blocked) {
                return false;
            }

            return ________x__x_x_x_xx__x_.____x_xxx_x_x_x__x_x_x__;
        }

        public override string _xxxx_______x_xx__xxxx__(CommandContext context)
        {
            // The first text is chosen only when an editor exists and the parse call returns
            // false. A missing editor or a successful parse both lead to the second text.
            if (_x___xxxx_x___xx_xxxx__x != null && !_x___xxxx_x___xx_xxxx__x._____x__x__x____x_x___(_x___xxxx_x___xx_xxxx__x.__x_xx___xx_x_x__x___x, out Ixlerio.__x_xxxxx___xxxxxxxx_x__._x__xxx_xxx_xx____xx___ uri)) {
                return _x_xxxx____xxx_x__x_x__x.GetText(Decode("+\0\u001B\u0010ååö·îÈÚÐÏí\u0083¿«º\u0094\u0099¸\u0092ma", "éW|ªì§ë)\u0089i"), 0, false);
            }

            return _x_xxxx____xxx_x__x_x__x.GetText(Decode("", "\u001Eenà|Æ\u0096ï´·"), 0, false);
        }

        public override string IconName => base.IconName + Decode("ÏýõÆÀÞÐ", "7\u008AååvÚ\u00819Í\r\u008AÜ,`");

        public override bool _xx_xx__x_x_xxx__xx_xx_ => true;

        public override void ___xx_xxx_xx_x_x_x__xx_x(___x_x__xx_x___x_x__xxx_ editor)
        {
            editor._xxx_xxx__xxx_x_xxxxxx__();
        }

        protected override void OnExecute(CommandContext context)
        {
            ___xx_xxx_xx_x_x_x__xx_x(_x___xxxx_x___xx_xxxx__x);
        }

        /// <summary>
        /// Each mask stays within 0 to 254. Because XOR is its own inverse, applying this twice
        /// with the same key restores the original characters.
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
