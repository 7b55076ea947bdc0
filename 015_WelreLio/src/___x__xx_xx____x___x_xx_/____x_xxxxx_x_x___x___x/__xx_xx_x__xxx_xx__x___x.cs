/*
 * Opens a folder on disk that belongs to the current thought, creating the folder first if it is
 * missing. The command is enabled only when two flags are both true. Running it hands the
 * thought's Id to a static helper that other code can also call. Its two text methods build
 * localized strings by picking a key based on whether the thought's kind equals Type. The keys are
 * held in encoded form and turned back into text by DecodeText before lookup.
 */
using System;
using System.IO;

namespace WelreLio.___x__xx_xx____x___x_xx_.____x_xxxxx_x_x___x___x
{
    [___x_x_x__x_xxx__xxxxxx_("Thought.OpenItemFolder")]
    public class __xx_xx_x__xxx_xx__x___x : __x_xx__xx_x_xx_x_x__xx
    {
        public override bool ______x_xx____xx__x__xx_(______x____x___xxx_x_ modifiers)
        {
            // Both conditions must hold; if either flag is false the command stays unavailable.
            bool ri = _xxxx__xxx___x_x_xx_x_x_ && _xxxxxxxx_xx__x___xx_x__._xxxxx_xxxxxxxxxx_xxxx__;
            return ri;
        }

        protected override void _x__x_x___xx___x_x__x_x_(______x____x___xxx_x_ modifiers)
        {
            // The static helper does the work, so this command and any outside caller share the
            // same lookup-and-create path.
            _xx_x__x_x_x_xx_xxx__xxx(_xxx__xx____x_______x_, __xx___xx____xxx___xx_xx.Id);
        }

        public override string ___xx_x__xx_xxxx_xx_(______x____x___xxx_x_ modifiers)
        {
            // When the first flag is false, the text falls back to format entry 0 with one fixed
            // argument and ignores the thought's kind.
            if (!____xxxxx__xxx_xx_xx_xx_)
            {
                return string.Format(___xx_xxx_________xx_x__.Localization.GetText(__x_x__x_x_xxxxx__x__xx, 0, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", ""), 0, false));
            }

            // Only the kind Type takes the first key; every other kind shares the second.
            bool isType = __xx___xx____xxx___xx_xx.____x______xxxxxxx_xxx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Type;
            return string.Format(___xx_xxx_________xx_x__.Localization.GetText(__x_x__x_x_xxxxx__x__xx, 1, false), isType ? ___xx_xxx_________xx_x__.Localization.GetText(DecodeText("%\n\u0005\u000Eåì÷·ôÏÁÀÛ«¾", "p«0\u001C-Æ®\\\u0016"), 0, false) : ___xx_xxx_________xx_x__.Localization.GetText(DecodeText("ÔÅÔÝÔÛ¦ä\u009D±±\u008D", "#ìÇÁ\u0093Y"), 0, false));
        }

        /// <summary>
        /// Reverses a character XOR: the seed is the sum of the first four key characters, wrapped
        /// to 16 bits by the char cast. Character i is XORed with (seed + i * 7) % 255, because %
        /// binds tighter than ^. The mask stays between 0 and 254, so only the low byte of each
        /// character can change. Applying the method twice with the same key gives back the input.
        /// The key needs at least four characters, or the indexing throws.
        /// </summary>
        private static string DecodeText(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// Same structure as the text method above, but both branches use format entry 2.
        /// </summary>
        public override string ___x__x_____xxx_x___x__x(______x____x___xxx_x_ modifiers)
        {
            if (!____xxxxx__xxx_xx_xx_xx_)
            {
                return string.Format(___xx_xxx_________xx_x__.Localization.GetText(__x_x__x_x_xxxxx__x__xx, 2, false), ___xx_xxx_________xx_x__.Localization.GetText(DecodeText("5\u001AõþõüÇ\u0087ÿÕÔ\u00A0¯§", "O[-\u00A0\u0012ómV&å"), 0, false));
            }

            bool isType = __xx___xx____xxx___xx_xx.____x______xxxxxxx_xxx_ == _xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.__xx___x___x___xx_.__xx_x_x_xx_xx_x_x__.Type;
            return string.Format(___xx_xxx_________xx_x__.Localization.GetText(__x_x__x_x_xxxxx__x__xx, 2, false), isType ? ___xx_xxx_________xx_x__.Localization.GetText(DecodeText("", "i9þ;L"), 0, false) : ___xx_xxx_________xx_x__.Localization.GetText(DecodeText("¾\u009Fqzqp{\u000B`ZT*", "ò\u000Fæ\u000BZhE"), 0, false));
        }

        /// <summary>
        /// Extends the inherited value by appending a fixed suffix.
        /// </summary>
        public override string _x__xx_x_x_x__xxxx___x => base._x__xx_x_x_x__xxxx___x + "kYYZ,\"4";

        /// <summary>
        /// The brain maps the thought Id to a folder path, and the folder is created only when
        /// Directory.Exists reports it absent. CreateDirectory also builds any missing parent
        /// folders. The existing or new path is then passed to the opening helper.
        /// </summary>
        public static void _xx_x__x_x_x_xx_xxx__xxx(___x___________xx_x_xx._x_____xxx_x___xx_x_xxxx brain, Guid thoughtId)
        {
            string folder = brain.__x__xx__x_x__xx____x__(thoughtId);
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            _x__x___xxxxxx__x_xxxxxx._x_x___xxxxx___xxxx_x_(folder);
        }
    }
}
