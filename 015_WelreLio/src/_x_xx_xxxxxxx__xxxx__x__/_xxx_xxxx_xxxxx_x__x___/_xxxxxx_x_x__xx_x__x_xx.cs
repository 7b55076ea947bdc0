/*
 * Defines three paste commands that call GetPasteAction again on every query instead of caching,
 * so their state and label follow the clipboard at the moment they are asked. PasteOnPlexCommand
 * reports an action through both boolean overrides, shows its label and runs it on the Plex
 * target. PasteOnItemCommand narrows one of those checks to actions not marked PlexOnly and runs
 * on the Item target. PasteDisabledCommand returns false from its other checks, and returns true
 * from the narrowed one only when there is no action and the clipboard text fails a check.
 */
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___ {
    [_xx_xx____xxx___xx_x_x__("Edit.PasteOnPlex")]
    public partial class PasteOnPlexCommand : PasteCommandBase {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context) {
            return PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______) != null;
        }

        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context) {
            return PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______) != null;
        }

        /// <summary>
        /// With no action, the label text key is a decoded prefix with a static field appended.
        /// </summary>
        public override string _xx___xx_xxxxx________x_(_xx_____x_xx_xxx____x_xx context)
        {
            PasteAction action = PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______);
            if (action != null)
            {
                return action.Label;
            }
            return WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ÝÊÁÞÛ¯¬á", "Ùcfú\u0003®\u001D«{Ú") + __xx___x_xx___xx_x_x_x, 0, false);
        }

        /// <summary>
        /// Fetches a fresh action instead of reusing the one behind the label. If the clipboard
        /// changed in between, what runs can differ from what was shown; null means nothing
        /// happens.
        /// </summary>
        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
        {
            PasteAction action = PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______);
            if (action != null)
            {
                action.Execute(PasteAction.PasteTarget.Plex);
            }
        }

        /// <summary>
        /// Identical to PasteCommandBase.Decode; that method is private, so this class keeps its
        /// own copy.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)(c + (char)(i * 7)) % 255);
            }
            return new string(array);
        }
    }

    [_xx_xx____xxx___xx_x_x__("Edit.PasteOnItem")]
    public class PasteOnItemCommand : PasteOnPlexCommand {
        /// <summary>
        /// A PlexOnly action, from the custom data branch, makes this false while the inherited
        /// other check still returns true.
        /// </summary>
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
        {
            PasteAction action = PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______);
            return action != null && !action.PlexOnly;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx context)
        {
            PasteAction action = PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______);
            if (action != null)
            {
                action.Execute(PasteAction.PasteTarget.Item);
            }
        }
    }

    [_xx_xx____xxx___xx_x_x__("Edit.PasteDisabled")]
    public class PasteDisabledCommand : PasteOnPlexCommand
    {
        /// <summary>
        /// This value is the text key for the label returned below.
        /// </summary>
        public override string _x_xxx__x__xxx___xx_x__ {
            get {
                return Decode("\u008B\u00A0»°\u0085\u0085\u0096×Dlfb3tJAM%", "");
            }
        }

        public override string _xx___xx_xxxxx________x_(_xx_____x_xx_xxx____x_xx context)
        {
            return WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x_xxx__x__xxx___xx_x__, 0, false);
        }

        public override bool _x_xx_xxxx_xxx__x_xxxxxx
        {
            get
            {
                return false;
            }
        }

        public override bool _x__x_x_x__x__xxxxxx__xx {
            get {
                return false;
            }
        }

        /// <summary>
        /// True only when nothing can be pasted and the clipboard text fails the check, so this
        /// command stands in exactly when the other two report no action.
        /// </summary>
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx context)
        {
            return PasteCommandBase.GetPasteAction(_xx____x__x___x___xx_x_._x_xx____x____xxx______) == null && !WelreLio._xx__xx___xxxx_x___x____.____xx__x__xx__xx_x_x__._x__xxxx_xxx_x_xx__xxx_x.__x_x__x___xx_x______x_x.__xx___x__x__x__x__x__x_(Xwt.Clipboard.GetText());
        }

        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx context)
        {
            return false;
        }

        /// <summary>
        /// Same algorithm as the other Decode copies, needed by the property above.
        /// </summary>
        private static string Decode(string value, string key)
        {
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)((int)array[i] ^ (int)(c + (char)(i * 7)) % 255);
            }
            return new string(array);
        }
    }
}
