/*
 * Editor commands for paragraph block types, outline folding and inline text styles, each tagged
 * with an id string through the ___x_________xxxx______x attribute. Block and fold commands derive
 * from __xx_xxxx_x_xx__xxx_x___ and do their work in _xx___x_x_x_x_xxx_xxx__x. That method
 * receives the target text box and calls into its __xxx_____xx__x_x___x member, often at the
 * position read from __x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_. Several block commands also
 * override _x___xxxxx_x__xxx__x with a string that a private XOR routine, repeated in each class,
 * rebuilds at run time. The bold, italic and code commands derive from __xx_xx_x__x___xxx____xx,
 * pass a FontsUtils.TextStyles value to the text box, and read the same value back for their
 * state.
 */
using Ixlerio;
using WelreLio._x_x___xxx_xx__xxx_.___xx__x___xx_x_x_xxxx;
using WelreLio._x_x___xxx_xx__xxx_.____x_x_xx_x_x_xxx_x__;
using Xwt;
using Xwt.Drawing;
using static WelreLio._x_x___xxx_xx__xxx_.___xx__x___xx_x_x_xxxx._x___xxxx_xx__x_xx_x_x_xx;
using static WelreLio.___x__xx_xxx__x__xx_xx_._xx__xxx__xx__xxx;
using static WelreLio._x_x___xxx_xx__xxx_.____x_x_xx_x_x_xxx_x__._xxx_x_xxxxx__x___x;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    [___x_________xxxx______x("Notes.NotesStyle")]
    public class NotesStyleCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Ignores the textBox argument and calls a static method instead, so the result does
            // not depend on which text box the command was run against.
            _xx__xxx_xxxx_xxx_.__xxx___x_x__x_xxx__x___();
        }

    }

    /// <summary>
    /// Does nothing when run and returns false from both __xx_xx_x__x_____xx_x_x_ and
    /// _xxx_x__xx__xxxx_xx_x_x; the two dropdown command classes below are identical apart from
    /// their id strings.
    /// </summary>
    [___x_________xxxx______x("Notes.ToplevelStyleLabel")]
    public class ToplevelStyleLabelCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
        }

        public override bool __xx_xx_x__x_____xx_x_x_
        {
            get { return false; }
        }

        public override bool _xxx_x__xx__xxxx_xx_x_x
        {
            get { return false; }
        }

    }

    /// <summary>
    /// Same empty action and the same two false properties as ToplevelStyleLabelCommand.
    /// </summary>
    [___x_________xxxx______x("Notes.ToplevelStyleDropdownJustButton")]
    public class ToplevelStyleDropdownJustButtonCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
        }

        public override bool __xx_xx_x__x_____xx_x_x_
        {
            get { return false; }
        }

        public override bool _xxx_x__xx__xxxx_xx_x_x
        {
            get { return false; }
        }

    }

    /// <summary>
    /// Same empty action and the same two false properties as ToplevelStyleLabelCommand.
    /// </summary>
    [___x_________xxxx______x("Notes.ToplevelStyleDropdown")]
    public class ToplevelStyleDropdownCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
        }

        public override bool __xx_xx_x__x_____xx_x_x_
        {
            get { return false; }
        }

        public override bool _xxx_x__xx__xxxx_xx_x_x
        {
            get { return false; }
        }

    }



    [___x_________xxxx______x("Notes.NormalParagraph")]
    public class NormalParagraphCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Every block command below follows this pattern and differs only in the KnownBlock
            // value it hands to __x___x_x_xx__x___x__xx.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Paragraph);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                // The returned text is rebuilt on every read from the two literals by DecodeText,
                // so editing either literal or the routine changes the result.
                return DecodeText("¬\u0099\u0090hm}~\u000Ff@BX7e\u001C6\u0012\n\u000F\u0019,âøðÿíÇÝÜù«§´¾°\u0082", "\u009E\u0017Wâ#\"Ú\u00A0");
            }
        }

        /// <summary>
        /// Rebuilds a string by XOR-ing each character with a mask that starts at a seed taken from
        /// the key and grows by 7 per position. Because XOR undoes itself, running the routine
        /// twice with the same key returns the input. Example: if the key starts with
        /// 'A','B','C','D' (65+66+67+68=266), the masks are 266%255=11 at index 0, 273%255=18 at
        /// index 1 and 280%255=25 at index 2.
        /// </summary>
        private static string DecodeText(string data, string key)
        {
            // Only the first four key characters count, so the key needs at least four characters
            // and any after that are ignored. The sum is cast to char and wraps modulo 65536 if it
            // is larger.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.Heading4")]
    public class Heading4Command : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Passes KnownBlock.Heading4; the label text comes from the property below.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Heading4);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("$\u0001\u0018\u0011âäõ¶ÑÉÙÑÈì\u0081µ¶º\u008C\u0082\u0094Î@`~swKK", "ªGÀ´îÇB");
            }
        }

        /// <summary>
        /// This is a private copy of the routine in NormalParagraphCommand, so a change to the
        /// algorithm has to be repeated in every class that carries one.
        /// </summary>
        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.Heading3")]
    public class Heading3Command : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Passes KnownBlock.Heading3.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Heading3);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("%\u0002\u0019\u0016ãçô¹ÐÊØÖÉï\u0080ª·¹\u008D\u0085\u0095ÊCaartJL", "¥=\u0090ò\n7Õ");
            }
        }

        /// <summary>
        /// Identical copy of the XOR routine; the seed depends only on the first four key
        /// characters.
        /// </summary>
        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.Heading2")]
    public class Heading2Command : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Passes KnownBlock.Heading2.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Heading2);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("", "\u0010Î/\u0094|Ø5BÜër");
            }
        }

        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.Heading1")]
    public class Heading1Command : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Passes KnownBlock.Heading1.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Heading1);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("", "0ËÀ·");
            }
        }

        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.Subtitle")]
    public class SubtitleCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Passes KnownBlock.Subtitle.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Subtitle);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("\u0007$?4\u0001\t\n[2ìþôë±õØÖÏ«½¼²\u009C\u008C\u0082\u0097\u0093ln", "ÑÁÊåÖ0ªìe+g\u0012ó");
            }
        }

        /// <summary>
        /// Identical copy of the XOR routine. The mask at index i is (seed + 7i) % 255, so it
        /// repeats every 255 characters.
        /// </summary>
        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.Title")]
    public class TitleCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Passes KnownBlock.Title.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.Title);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("z/*#42\u0007D?\u0017\u000BãþºÏËÝÜÒü¬¢·³\u008F\u008F", "");
            }
        }

        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.CodeParagraph")]
    public class CodeParagraphCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Maps this command to KnownBlock.CodeBlock rather than to a paragraph kind.
            textBox.__xxx_____xx__x_x___x.__x___x_x_xx__x___x__xx(KnownBlock.CodeBlock);
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return DecodeText("", "");
            }
        }

        private static string DecodeText(string data, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }
    }

    [___x_________xxxx______x("Notes.ExpandCollapseToggle")]
    public class ExpandCollapseToggleCommand : __xx_xxxx_x_xx__xxx_x___
    {
        /// <summary>
        /// Reads the static _xxx__x___x_xx_xxxx rather than a text box argument, then checks the
        /// position from __x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_ with ____xxx___x_xxx___x_.
        /// </summary>
        public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx context)
        {
            return _xxx__x___x_xx_xxxx.__xxx_____xx__x_x___x._x_x__x_xxx___x____xxxx.____xxx___x_xxx___x_(_xxx__x___x_xx_xxxx.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_.___x____x__x__x_x_xx__x_);
        }

        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Acts on the same position that the override above checks, passing true as the second
            // argument.
            textBox.__xxx_____xx__x_x___x.___xxxxx__xxx_xx___xx___(textBox.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_.___x____x__x__x_x_xx__x_, true);
        }
    }

    [___x_________xxxx______x("Notes.ExpandAll")]
    public class ExpandAllCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Works on the value from textBox._x_xx__x_xx__x_xx_xx_ instead of a single position;
            // CollapseAllCommand passes the same value to its own method.
            textBox.__xxx_____xx__x_x___x.__x__x__x_x_x_xxxx_xx_x(textBox._x_xx__x_xx__x_xx_xx_);
        }
    }

    [___x_________xxxx______x("Notes.CollapseAll")]
    public class CollapseAllCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            textBox.__xxx_____xx__x_x___x._xxxx_x___xxxx__xx_xx_x_(textBox._x_xx__x_xx__x_xx_xx_);
        }
    }

    [___x_________xxxx______x("Notes.ExpandHere")]
    public class ExpandHereCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // ExpandHereCommand and CollapseHereCommand both take the position from
            // __x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_.
            textBox.__xxx_____xx__x_x___x.___xxxxxxxx_xxxxxxxxxxxx(textBox.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_.___x____x__x__x_x_xx__x_);
        }
    }

    [___x_________xxxx______x("Notes.CollapseHere")]
    public class CollapseHereCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            textBox.__xxx_____xx__x_x___x._x_xx_xx___xxxxx__x__x_(textBox.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._x_xxx____xxxxx___xx__x_.___x____x__x__x_x_xx__x_);
        }
    }

    [___x_________xxxx______x("Notes.CollapseAllExceptHere")]
    public class CollapseAllExceptHereCommand : __xx_xxxx_x_xx__xxx_x___
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Reads two separate positions, from _xx_x_xx___x_xxxxxx__xxx and from
            // _xx_xxxxx_x_xx__x__xxxx_, and passes both to one call.
            textBox.__xxx_____xx__x_x___x.__x___x_xxx____x___x_x(textBox.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_, textBox.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_.___x____x__x__x_x_xx__x_);
        }
    }

    [___x_________xxxx______x("Notes.Bold")]
    public class BoldCommand : __xx_xx_x__x___xxx____xx
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // The style goes to the content first; the follow-up call on __xx_xx_x____x___x____x_
            // comes after it. Italic and code use the same order.
            textBox.__xxx_____xx__x_x___x._x__x___x____x_xx__x____(FontsUtils.TextStyles.Bold);
            textBox.__xx_xx_x____x___x____x_._xxxxxxx______xxxx_x_x_();
        }

        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // Returns false when the static _xxx__x___x_xx_xxxx is null, so there is no
            // dereference. Otherwise it asks that box whether the bold style applies.
            return _xxx__x___x_xx_xxxx != null && _xxx__x___x_xx_xxxx.__xx_xx_x____x___x____x_._xxxxxxxxx_x_x_xx_xxxx(FontsUtils.TextStyles.Bold);
        }
    }

    [___x_________xxxx______x("Notes.Italic")]
    public class ItalicCommand : __xx_xx_x__x___xxx____xx
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            textBox.__xxx_____xx__x_x___x._x__x___x____x_xx__x____(FontsUtils.TextStyles.Italic);
            textBox.__xx_xx_x____x___x____x_._xxxxxxx______xxxx_x_x_();
        }

        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // Same null guard as BoldCommand, reading the italic style.
            return _xxx__x___x_xx_xxxx != null && _xxx__x___x_xx_xxxx.__xx_xx_x____x___x____x_._xxxxxxxxx_x_x_xx_xxxx(FontsUtils.TextStyles.Italic);
        }
    }

    [___x_________xxxx______x("Notes.Code")]
    public class CodeCommand : __xx_xx_x__x___xxx____xx
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            textBox.__xxx_____xx__x_x___x._x__x___x____x_xx__x____(FontsUtils.TextStyles.Code);
            textBox.__xx_xx_x____x___x____x_._xxxxxxx______xxxx_x_x_();
        }

        public override bool _x_x_xx__xxx__xxx_xx_(_x__x__x__xxxx__x_x__xx context)
        {
            // Same null guard as BoldCommand, reading the code style.
            return _xxx__x___x_xx_xxxx != null && _xxx__x___x_xx_xxxx.__xx_xx_x____x___x____x_._xxxxxxxxx_x_x_xx_xxxx(FontsUtils.TextStyles.Code);
        }
    }

    [___x_________xxxx______x("Notes.Font")]
    public class FontCommand : __xx_xx_x__x___xxx____xx
    {
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x textBox)
        {
            // Hands over the shared static _x_xxx__xx_xxxxxxxxxx__ with a handler. Each time the
            // handler fires, it forwards e._xxx_____x______xxxx_x__ back to that same static
            // object through _xxxx____xxxxx_xx_xx__.
            textBox.__xx_xx_x____x___x____x_._x____x__xx_xx_x_x___x_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__, (sender, e) =>
            {
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._xxxx____xxxxx_xx_xx__(e._xxx_____x______xxxx_x__);
            });
        }
    }
}
