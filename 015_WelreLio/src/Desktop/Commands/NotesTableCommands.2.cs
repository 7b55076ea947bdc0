/*
 * Defines table commands, each registered under a string id by the ___xxxx___xx_x_xx_x__x
 * attribute and derived from __x_____xx_xx_x__xxx_x_x. The base class runs them through
 * ________xx_______x__x_x(context, contextual), and some also override the two bool checks
 * ____x_____x_xxx__xxx_xx and _x__xx_x__xxxxx__x_xx_. Five of them take the target
 * context.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_ and pass it to a
 * method on context.__x_xxxx___xxxx_x_xxx, three of them with a Left, Center or Right value.
 * Select-all and merge go through the static _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_ rather
 * than the context, and the toolbar command flips a bool on context._xxx___x_x__xx_x__x_____.
 */
using System.Collections.Generic;
using WelreLio._x__x_xxxxxx_x__xxxx_._x_x___xxxxxx_xxxx_xx;
using Ixlerio._x__x__xx___xx__xxxxx_;
using WelreLio._xxxx____xxx_xx_xx__.__x__xxx______x___xx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using WelreLio._x___x__x_x____xx_x_x_._xx_xx__x_xxxxx_xx_x.__x___x_;
using WelreLio._x__x_x____x_x_xx____x.__x___xx_xxx_____x;
using static WelreLio.StringColors.__x__x_xx___x__x_xx__x;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Ixlerio._x_xx_x____x_x_x_xx__xx;
using Ixlerio._x_xx__xx_x_xx___x_x_x;
using WelreLio.__x_x__xxx_x_______xxx_;
using WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_;

namespace WelreLio.Desktop.Commands
{
    [___xxxx___xx_x_xx_x__x("NotesTable.JustifyRowRight")]
    public class JustifyRowRightCommand : __x_____xx_xx_x__xxx_x_x
    {
        /// <summary>
        /// Adds a decoded suffix to the base value only while __xx__x_xx____x__x_xxxx is set;
        /// otherwise the base value is returned unchanged.
        /// </summary>
        public override string ___x__x__xxxxx_xx_xxxxx { get {
                if (__xx__x_xx____x__x_xxxx != null)
                {
                    return base.___x__x__xxxxx_xx_xxxxx + Decode("", "Ö½jØÙ\"¯2\u0093Ëg´");
                }
                else return base.___x__x__xxxxx_xx_xxxxx;
            } }

        /// <summary>
        /// Unlike the property above, this always adds the decoded suffix, whether or not
        /// __xx__x_xx____x__x_xxxx is set.
        /// </summary>
        public override string _xx___xxx_x_xxx___xx___x { get {
                return base._xx___xxx_x_xxx___xx___x + Decode("", "\u000C\u0094¤\u0081¯êÑPî");
            } }


        /// <summary>
        /// While __xx__x_xx____x__x_xxxx is set, the result is the negation of its
        /// _x_x_xxx______xxx_x_xx flag, and both parameter and base are ignored; only when it is
        /// null does the base class decide.
        /// </summary>
        public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ parameter)
        {
            if (__xx__x_xx____x__x_xxxx != null)
            {
                return !__xx__x_xx____x__x_xxxx._x_x_xxx______xxx_x_xx;
            }
            return base.____x_____x_xxx__xxx_xx(parameter);
        }

        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ parameter)
        {
            // Being set is enough for true here; without it, both the base check and the
            // _xx__x_x____xx_xxx_xx__x flag must hold, and the flag is read only if the base check
            // passes.
            return (__xx__x_xx____x__x_xxxx != null) || (base._x__xx_x__xxxxx__x_xx_(parameter) && _xx__x_x____xx_xxx_xx__x);
        }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Defaults to the context's current target, so a non-contextual call acts on that
            // target even when __xx__x_xx____x__x_xxxx is set.
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target = context.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_;
            // Both conditions are needed: a contextual call with __xx__x_xx____x__x_xxxx null
            // keeps the default target rather than dereferencing null.
            if (contextual && __xx__x_xx____x__x_xxxx != null)
            {
                target = __xx__x_xx____x__x_xxxx._x______xx_xxx_xx______;
            }
            // Row justification goes through _xx_xx_xxx_xx_xxxx_xxxx_, whereas the table-wide
            // commands below call ___x_x_x______x__xx___xx.
            context.__x_xxxx___xxxx_x_xxx._xx_xx_xxx_xx_xxxx_xxxx_(target, Ixlerio._xxx_xx_xxxx_xxx_xxxx_x.Right);
        }

        /// <summary>
        /// Each char is XORed with ((seed + i * 7) % 255), where seed is the sum of the first four
        /// key chars truncated to a char. XOR is its own inverse, so running the same key over the
        /// result restores the input. Example: key chars summing to 400 give seed 400, and at i = 2
        /// the mask is (400 + 14) % 255 = 159.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // % binds tighter than ^, so the mask is reduced to 0..254 before the XOR, and
                // that XOR only changes the low byte of each char.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }


    [___xxxx___xx_x_xx_x__x("NotesTable.JustifyTableLeft")]
    public class JustifyTableLeftCommand : __x_____xx_xx_x__xxx_x_x
    {
        /// <summary>
        /// With no bool overrides, enablement is left entirely to the base class, and the
        /// contextual flag is never read.
        /// </summary>
        public override string _xx___xxx_x_xxx___xx___x { get {
                return base._xx___xxx_x_xxx___xx___x + Decode("", "Ð:_|");
            } }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Uses the same target as the row command's default but passes it to
            // ___x_x_x______x__xx___xx with Left.
            context.__x_xxxx___xxxx_x_xxx.___x_x_x______x__xx___xx(context.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Ixlerio._xxx_xx_xxxx_xxx_xxxx_x.Left);
        }

        /// <summary>
        /// Private, so each command keeps its own copy; it matches the Decode in
        /// JustifyRowRightCommand line for line.
        /// </summary>
        private static string Decode(string text, string key)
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


    [___xxxx___xx_x_xx_x__x("NotesTable.JustifyTableCenter")]
    public class JustifyTableCenterCommand : __x_____xx_xx_x__xxx_x_x
    {
        public override string _xx___xxx_x_xxx___xx___x { get {
                return base._xx___xxx_x_xxx___xx___x + Decode("", "\u008F©æ£ßg£5)Mî¡«");
            } }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Same call as the Left and Right commands; only the justification value differs.
            context.__x_xxxx___xxxx_x_xxx.___x_x_x______x__xx___xx(context.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Ixlerio._xxx_xx_xxxx_xxx_xxxx_x.Center);
        }

        private static string Decode(string text, string key)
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


    [___xxxx___xx_x_xx_x__x("NotesTable.JustifyTableRight")]
    public class JustifyTableRightCommand : __x_____xx_xx_x__xxx_x_x
    {
        public override string _xx___xxx_x_xxx___xx___x { get {
                return base._xx___xxx_x_xxx___xx___x + Decode("", "¿*ó\tªi\u0008 ");
            } }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Like its Left and Center siblings, it ignores contextual and always acts on the
            // context's current target.
            context.__x_xxxx___xxxx_x_xxx.___x_x_x______x__xx___xx(context.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, Ixlerio._xxx_xx_xxxx_xxx_xxxx_x.Right);
        }

        private static string Decode(string text, string key)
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


    [___xxxx___xx_x_xx_x__x("NotesTable.SelectAllInTable")]
    public class SelectAllInTableCommand : __x_____xx_xx_x__xxx_x_x
    {
        public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ parameter)
        {
            // The null check comes first so that && short-circuits before ___x_x_x_____xxx_x_x is
            // read on a null _x_____x_x_x__x_xx_xx_xx.
            return _x_____x_x_x__x_xx_xx_xx != null && _x_____x_x_x__x_xx_xx_xx.___x_x_x_____xxx_x_x && _xx__x_x____xx_xxx_xx__x;
        }

        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ parameter)
        {
            // Both bool checks share the same conditions, so the command is never enabled in a
            // state where the other check fails.
            return ____x_____x_xxx__xxx_xx(parameter);
        }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // The table comes from _x_x_xx_xxxx_x_xx_xx_x applied to the ___xxxxxxxx__xx__xx__x__
            // of the static selection target, not to anything in context.
            Ixlerio._x_xx_x____x_x_x_xx__xx._xx___xxxx_x_xx__x__x__x table = (_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._x_x_xx_xxxx_x_xx_xx_x(_x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__));
            // Starts at index (1, 0), so position 0 of the first dimension is left out of the
            // range.
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ start = table._____xxxx__x____xxxxx__x(1, 0).__xx____xx__xx_x__xxxxx_;
            // The first index stops at ___xx____x_xx_x_x_xx - 2, so the last position of that
            // dimension is also left out, while the second index reaches its final position.
            // Example: with counts 5 and 3, the range runs from (1, 0) to (3, 2).
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ end = table._____xxxx__x____xxxxx__x(table.___xx____x_xx_x_x_xx - 2, table._x_x_xx_xx___x_xx____x_x - 1).__x_____xxxx_xxx_x_;
            // The range is built from the __xx____xx__xx_x__xxxxx_ of the first cell and the
            // __x_____xxxx_xxx_x_ of the last cell.
            _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_.__x__x_xxxxxxx____xx_x_x(start, end, true);
        }
    }


    [___xxxx___xx_x_xx_x__x("NotesTable.SplitTable")]
    public class SplitTableCommand : __x_____xx_xx_x__xxx_x_x
    {
        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ parameter)
        {
            // Adds the _xx__x_x____xx_xxx_xx__x flag to the base check. The other check is left to
            // the base class.
            return base._x__xx_x__xxxxx__x_xx_(parameter) && _xx__x_x____xx_xxx_xx__x;
        }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Acts on the context's current target.
            context.__x_xxxx___xxxx_x_xxx._____xxxxx_xx_x__xx_x_x_(context.__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_);
        }
    }


    [___xxxx___xx_x_xx_x__x("NotesTable.MergeTables")]
    public class MergeTablesCommand : __x_____xx_xx_x__xxx_x_x
    {
        public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ parameter)
        {
            List<int> first, second;
            // The two lists returned through out are discarded; only the bool result of the query
            // decides the check.
            return _x_x_____xx_xxxx__x__xx_._xxx__x___xxxx_xx__x_._xxx_xxx__x_xxxxxx__x_x_(out first, out second);
        }

        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ parameter)
        {
            // Besides the check above, it requires the static _x_xx_x__xx_xx__x_x____ flag.
            return ____x_____x_xxx__xxx_xx(parameter) && _x_x_____xx_xxxx__x__xx_._x_xx_x__xx_xx__x_x____;
        }

        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Takes no target argument, unlike the other commands here.
            context.__x_xxxx___xxxx_x_xxx._x___x_xxx_x___xx__xxxxx();
        }
    }


    /// <summary>
    /// Shows and Hides the table toolbar.
    /// </summary>
    [___xxxx___xx_x_xx_x__x("NotesTable.ToggleTableToolbar")]
    public class ToggleTableToolbarCommand: __x_____xx_xx_x__xxx_x_x
    {
        public override void ________xx_______x__x_x(___x____x_xxxx_x__x_____ context, bool contextual)
        {
            // Each run inverts the flag, so two runs restore the original state.
            context._xxx___x_x__xx_x__x_____._xx________x_xx_x_x_xx_ = !context._xxx___x_x__xx_x__x_____._xx________x_xx_x_x_xx_;
        }
    }
}
