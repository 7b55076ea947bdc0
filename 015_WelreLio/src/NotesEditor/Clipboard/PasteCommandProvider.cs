/*
 * Works out what a paste would do with the current clipboard and exposes that through three editor
 * commands. GetClipboardEntry tries one source after another (the window manager's own clipboard,
 * a custom data type, an image, URIs, then plain text) and wraps the first match in a
 * ClipboardEntry holding a title, a deferred PasteAction and a PlexOnly flag. PasteOnPlexCommand
 * runs the action with Replace, PasteOnItemCommand runs it with Append and skips PlexOnly entries,
 * and PasteDisabledCommand stands in when no entry can be built. No entry is cached: every command
 * query calls GetClipboardEntry again, so the answer follows the clipboard as it is at that
 * moment.
 */
using System;
using System.Linq;

using WelreLio._xxxxxx__x_xxxxx__xxx__;
using WelreLio._xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_;
using WelreLio.___xxxx____x___x___xx_x_;

using Xwt;

namespace WelreLio.NotesEditor.Clipboard
{
    /// <summary>
    /// Read-only once built, since the setters are private. The title is shown before pasting,
    /// while PasteAction does the work later with the mode the calling command picks. PlexOnly
    /// defaults to false, and only the custom-data branch sets it to true.
    /// </summary>
    public class ClipboardEntry
    {
        public string Title { get; private set; }
        public Action<ClipboardEntry.PasteMode> PasteAction { get; private set; }
        public bool PlexOnly { get; private set; }

        public ClipboardEntry(string title,
                                     Action<ClipboardEntry.PasteMode> pasteAction,
                                     bool plexOnly = false)
        {
            Title = title;
            PasteAction = pasteAction;
            PlexOnly = plexOnly;
        }

        /// <summary>
        /// PasteOnPlexCommand passes Replace and PasteOnItemCommand passes Append; each PasteAction
        /// branches on this value, except the custom-data one, which ignores it.
        /// </summary>
        public enum PasteMode
        {
            Replace,
            Append,
        }
    }

    public abstract class PasteCommandBase : __xx____xx_x_xxxx__xx__x
    {
        /// <summary>
        /// The branches are tried in a fixed order and the first match wins, so an internal
        /// clipboard hides any system clipboard formats. The method returns null when the flag
        /// check fails, when nothing matches, or when anything throws. Work such as image
        /// conversion is deferred into the lambdas, so building an entry just to read its title
        /// stays cheap.
        /// </summary>
        public static ClipboardEntry GetClipboardEntry(IAttachmentSource source)
        {
            // Captured here so the lambdas built below can use it after this method returns.
            var brainService = ___x_x___xx__xx_x__x__xx;
            if (!_xxxxxx_x_x________xxxx_)
            {
                return null;
            }

            // Set only by the URI fallback or the plain-text branch, and read only by the URL
            // check after the branches.
            string clipboardText = null;
            ClipboardEntry action = null;

            try
            {
                if (_x_xxx____x___x__x_____x.WindowManager.____xx__xx_xx______x)
                {
                    var clipboard = _x_xxx____x___x__x_____x.WindowManager.___x___xxxx___x_x___x_x_();
                    var entries = clipboard._xx_xxxx____x___xxx____;
                    string id;

                    // A single entry gets a title chosen by its Type, and an unknown type is
                    // logged with a generic title. Any other count, including zero, takes the else
                    // path, which formats the count into the title.
                    if (entries.Count == 1)
                    {
                        var item = entries.Single();
                        switch (item.Type)
                        {
                            case ____xxx_xx__xxxx___x__xx.Jpg: id = _x___x_xx____xxx_x_xxx__.GetText(Decode("", "UÉ.ÛÖ."), 0, false); break;
                            case ____xxx_xx__xxxx___x__xx.Bmp: id = _x___x_xx____xxx_x_xxx__.GetText(Decode("Êëûé\u008DúÐËË£\u008B½·\u0087", "lÞIò[gH\u0018ôõö"), 0, false); break;
                            case ____xxx_xx__xxxx___x__xx.Gif: id = _x___x_xx____xxx_x_xxx__.GetText(Decode("±aeg7pF]AY\u000F#?3\u000B\t+\u001D\u0017ç", "3N\u008Cî\u0080L?"), 0, false); break;
                            case ____xxx_xx__xxxx___x__xx.RecordedVoice: id = _x___x_xx____xxx_x_xxx__.GetText(Decode("VGGE\u0019n$?'?-\u0001\u0001\u001D)ëÍýõÄÂÜ", "à\u0003:ü\u009B¯ú}"), 0, false); break;
                            case ____xxx_xx__xxxx___x__xx.Video: id = _x___x_xx____xxx_x_xxx__.GetText(Decode("-\u0002\0\0RÓëâìúàÂØß§»", "ø`Ü*éRs\u000Cð"), 0, false); break;
                            default:
                                id = _x___x_xx____xxx_x_xxx__.GetText(Decode("", "¹\u0019\u008FKÐº"), 0, false);
                                Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("", "ÁÇitp\u0092tÊ"), item.Type));
                                break;
                        }
                    }
                    else
                    {
                        id = _x___x_xx____xxx_x_xxx__.GetText(Decode("ØùÍß\u009FèÞµ¹±\u0096\u0097\u0085\u0084\u009E\u008EjhUoVHS_S \"')", ""), new[] { entries.Count.ToString(Decode("¢Ã", "æ\u0082+X\u0084ì<Ðiî>")) });
                    }

                    action = new ClipboardEntry(
                        id,
                        mode => {
                            if (mode == ClipboardEntry.PasteMode.Replace)
                            {
                                foreach (var entry in entries)
                                {
                                    _x_xxx____x___x__x_____x._xx__x___x___xxxxxx_xx._x__xxxx__xx____xxx__xx_(entry);
                                }
                            }
                            else
                            {
                                foreach (var entry in entries)
                                {
                                    _x_xxx____x___x__x_____x._xx__x___x___xxxxxx_xx.___x__x____xx__xx_xxxx_x(source, entry);
                                }
                            }

                            _x_xxx____x___x__x_____x._xx__x___x___xxxxxx_xx._xx___x_x___x____xxx_x_();
                        }, false);
                }
                else if (Xwt.Clipboard.ContainsData(_x_xxx____x___x__x_____x._x___xx_x_x__xxxxxxx_xx_))
                {
                    action = new ClipboardEntry(
                        _x_x__xxx_x___x________.__x__xx_x_xxx__x__xxxx_x(),
                        mode => {
                            _x_x__xxx_x___x________._x_x___xxx____xx___xx_x(source);
                        }, true);
                }
                else if (Xwt.Clipboard.ContainsData(TransferDataType.Image))
                {
                    action = new ClipboardEntry(
                        _x___x_xx____xxx_x_xxx__.GetText(Decode("6ççå¹ÎÄßÇß\u0088¥®±¸", "«ø\u000BË×@\u0095Í\u0085"), 0, false), mode => {
                            var imagePath = __xxxx__xx____x_x_x____x._x_xx__xxx_x__xx__x_x(Xwt.Clipboard.GetImage(), _x___x_xx____xxx_x_xxx__.GetText(Decode("", "\u008Eo}6~^n¢"), 0, false), -1);
                            if (mode == ClipboardEntry.PasteMode.Replace)
                            {
                                brainService.___xx____xx_xxxx_xxx___(
                                    BrainService.__xx_x_xx_xxx__x___x_x_(ImportSource.Image, new[] { imagePath }),
                                    ImportConflictResolution.Copy,
                                    false,
                                    false,
                                    new[] { imagePath });
                            }
                            else
                            {
                                brainService._x_x____x_x_x_x___xxxx__(source, 
                                    BrainService.__xx_x_xx_xxx__x___x_x_(ImportSource.Image, new[] { imagePath }), 
                                    ImportConflictResolution.Copy,
                                    false,
                                    new[] { imagePath });
                            }
                        }, false);
                }
                else if (Xwt.Clipboard.ContainsData(TransferDataType.Uri))
                {
                    var dtList = _x_xxx____x___x__x_____x.WindowManager.______x_____xx_x__xxxxx_();
                    // A non-empty list from the window manager takes priority. Its title depends
                    // on whether it holds one item or several, and Replace uses Copy while Append
                    // uses Link.
                    if (dtList != null && dtList.Length > 0)
                    {
                        action = new ClipboardEntry(
                            _x___x_xx____xxx_x_xxx__.GetText(dtList.Length == 1 ? Decode("6ççå¹ÎÄßÇß\u0087¡£³", "\t¼áÓæáîh\u009D") : Decode("", "³/%1"), 0, false),
                            mode => {
                                if (mode == ClipboardEntry.PasteMode.Replace)
                                {
                                    brainService.___xx____xx_xxxx_xxx___(BrainService.__xx_x_xx_xxx__x___x_x_(ImportSource.File, dtList), ImportConflictResolution.Copy, false, false, dtList);
                                }
                                else
                                {
                                    brainService._x_x____x_x_x_x___xxxx__(source,
                                      BrainService.__xx_x_xx_xxx__x___x_x_(ImportSource.File, dtList),
                                      ImportConflictResolution.Link,
                                      false, dtList);
                                }
                            }, false);
                    }
                    else
                    {
                        // Only an absolute URI is used as text. A relative or null URI falls back
                        // to the clipboard's plain text if there is any.
                        var uri = (Uri)navigator.__xxx_xxx__xxx____x__x__(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            clipboardText = uri.AbsoluteUri;
                        }
                        else if (Xwt.Clipboard.ContainsData(TransferDataType.Text))
                        {
                            clipboardText = Xwt.Clipboard.GetText();
                        }
                    }
                }
                else if (Xwt.Clipboard.ContainsData(TransferDataType.Text))
                {
                    clipboardText = Xwt.Clipboard.GetText();
                }

                // Reached with a non-null action or text from exactly one branch. For example,
                // after the image branch builds an action, clipboardText is still null and this
                // block is skipped. Text alone becomes a URL entry only when the check on it,
                // called with false, passes.
                if (action == null &&
                    !String.IsNullOrEmpty(clipboardText) &&
                    _x_xxxx___xx_xx_xx_x_.__x_x_x__xx_____xxxx_x_x.__xx_xxx_x_______xx_(clipboardText, false))
                {
                    // Same split as the file list: Replace imports with Copy, and Append attaches
                    // to source with Link.
                    action = new ClipboardEntry(
                        _x___x_xx____xxx_x_xxx__.GetText(Decode("Khzn\u000CyQDJ \u0019!6", "ÖË\tZæT®¶\u0088"), 0, false), mode => {
                        if (mode == ClipboardEntry.PasteMode.Replace)
                        {
                            brainService.___xx____xx_xxxx_xxx___(
                                BrainService.__xx_x_xx_xxx__x___x_x_(ImportSource.Url, new[] { clipboardText }),
                                ImportConflictResolution.Copy,
                                false,
                                false,
                                new[] { clipboardText });
                        }
                        else
                        {
                            brainService._x_x____x_x_x_x___xxxx__(source, 
                                BrainService.__xx_x_xx_xxx__x___x_x_(ImportSource.Url, new[] { clipboardText }),
                                ImportConflictResolution.Link,
                                false,
                                new[] { clipboardText });
                        }
                        }, false);
                }

                return action;
            }
            catch (Exception ex)
            {
                Log._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(Decode("", "Ä$ûÒüªÜ") + ex.Message));
                return null;
            }
        }

        /// <summary>
        /// Adds the first four key chars into one char k, so the key needs at least four
        /// characters. Each char at index i is XORed with (k + 7i) % 255. For example, if the key
        /// chars sum to 400, index 0 uses mask 145 and index 1 uses 152. The mask is always 0 to
        /// 254, so only the low byte changes, and a second pass with the same key restores the
        /// input.
        /// </summary>
        private static String Decode(String text, String key)
        {
            char k = (Char)(key[0] + key[1] + key[2] + key[3]);
            char[] xs = text.ToCharArray();
            for (int i = 0; i < xs.Length; i++)
                xs[i] = (Char)(xs[i] ^ (k + i * 7) % 255);
            return new String(xs);
        }

        protected PasteCommandBase()
        {
        }

        /// <summary>
        /// Built once when the type is initialised, and shared by every GetClipboardEntry call,
        /// including the one in the catch block.
        /// </summary>
        static readonly WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.ILogger Log =
            WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x.______xx_x__x___xxxx_xxx.GetLogger(Decode("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u0097´\u008F\u0084\u0091\u0099\u009Au#DzQ]UxP\u0006#>7\0\u0006\u000B4\u001C÷î", ";[Lzà\u008AêÖä"));
    }

    /// <summary>
    /// Both boolean overrides are true whenever any entry can be built, and running the command
    /// pastes with Replace. Each member fetches a fresh entry, so a clipboard change between
    /// queries can change the title, the flags and the action.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("Edit.PasteOnPlex")]
    public class PasteOnPlexCommand : PasteCommandBase
    {
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) =>
            PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx) != null;

        public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context) =>
            PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx) != null;

        /// <summary>
        /// With an entry, the command shows that entry's title. Without one, it builds the lookup
        /// text from Decode output plus the field's value.
        /// </summary>
        public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ context) {
            var isDocumentPaste = PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx);
            if (isDocumentPaste != null)
                return isDocumentPaste.Title;
            return _x___x_xx____xxx_x_xxx__.GetText(Decode("YNEBWS e", "") + __xx_x_x___x____xxx__x, 0, false);
        }

        protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ context) {
            // Queried again instead of reusing the entry from the title lookup. A null result,
            // including one from a caught exception, makes this a no-op.
            var isDocumentPaste = PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx);
            if (isDocumentPaste != null) {
                isDocumentPaste.PasteAction(ClipboardEntry.PasteMode.Replace);
            }
        }

        /// <summary>
        /// Same algorithm as PasteCommandBase.Decode. That one is private, so this class needs its
        /// own copy for its calls.
        /// </summary>
        static string Decode(String text, String key)
        {
            char k = (Char)(key[0] + key[1] + key[2] + key[3]);
            char[] xs = text.ToCharArray();
            for (int i = 0; i < xs.Length; i++)
                xs[i] = (Char)(xs[i] ^ (k + i * 7) % 255);
            return new String(xs);
        }
    }

    /// <summary>
    /// Inherits the title and the other boolean override from PasteOnPlexCommand. It only narrows
    /// one check and switches execution to Append.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("Edit.PasteOnItem")]
    public class PasteOnItemCommand : PasteOnPlexCommand
    {
        public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context)
        {
            var isDocumentPaste = PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx);
            // An entry from the custom-data branch has PlexOnly set, so this returns false for it
            // even though one exists.
            return isDocumentPaste != null && !isDocumentPaste.PlexOnly;
        }

        protected override void _xx__x__x__xx_xxxxx_x(_xx_xx___x_xxxxx_xx__x__ context)
        {
            var isDocumentPaste = PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx);
            if (isDocumentPaste != null)
            {
                isDocumentPaste.PasteAction(ClipboardEntry.PasteMode.Append);
            }
        }
    }

    /// <summary>
    /// Its title comes from a fixed key, two boolean properties and one override are hard-wired to
    /// false, and execution is inherited unchanged from PasteOnPlexCommand.
    /// </summary>
    [______xx_x_xxxxx_x_x_x_("Edit.PasteDisabled")]
    public class PasteDisabledCommand : PasteOnPlexCommand
    {
        public override string __xxxxxx____x_xxx_x___x_ =>
            Decode("PuLENXYj\u000E60\u0014I>\u0014\u000F÷ï", "Ü\u0018{¢Ð_\u008F");

        public override string _xx___x_x_xxx_x_______xx(_xx_xx___x_xxxxx_xx__x__ context) =>
            _x___x_xx____xxx_x_xxx__.GetText(__xxxxxx____x_xxx_x___x_, 0, false);

        static string Decode(String text, String key)
        {
            char k = (Char)(key[0] + key[1] + key[2] + key[3]);
            char[] xs = text.ToCharArray();
            for (int i = 0; i < xs.Length; i++)
                xs[i] = (Char)(xs[i] ^ (k + i * 7) % 255);
            return new String(xs);
        }

        public override bool _x_xx_x_xx_xx_x____x_xxx => false;

        public override bool _x__xxxxxxx__x_xxx__xx_x => false;

        /// <summary>
        /// True only when no entry can be built and the check on the raw clipboard text also fails.
        /// The text read here happens outside GetClipboardEntry's try block.
        /// </summary>
        public override bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context) {
            return (
                PasteCommandBase.GetClipboardEntry(_x__xx_xxx_xx_x______xxx) == null
                && !WelreLio._xxxxxx__x_xxxxx__xxx__._x_xxx_xx_x_x_xx__xxx__._x___xxxx___xxx___xx_x_.__x_xx__xx_xxx___x___xx.__x_x_x_x___xxxx_xx(Xwt.Clipboard.GetText())
                );
        }

        /// <summary>
        /// Always false, whatever the clipboard holds.
        /// </summary>
        public override bool _xxx__x_____xxx__xxxx__(_xx_xx___x_xxxxx_xx__x__ context) => false;
    }
}
