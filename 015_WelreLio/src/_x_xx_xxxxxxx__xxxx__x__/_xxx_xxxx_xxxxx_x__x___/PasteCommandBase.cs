/*
 * Inspects the clipboard and the current selection and builds at most one PasteAction that
 * describes what a paste would do, or returns null when nothing can be pasted. GetPasteAction
 * tests the sources in a fixed else-if order: a selection check, a custom data type, an image,
 * URIs, then plain text. Any text left over from the URI or text branches becomes a URL action
 * when no earlier branch built one. Each action's delegate branches on PasteTarget: Plex and Item
 * go to different methods, usually with Copy versus Link. The image branch reads the clipboard
 * again when the action runs, while the selection, URI and text branches use values captured when
 * the action was built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___ {
    public abstract class PasteCommandBase : _xx____x__x___x___xx_x_
    {
        /// <summary>
        /// Exceptions raised while the clipboard is inspected are logged and turned into null.
        /// Exceptions thrown later by an action's delegate are not caught here, because the
        /// delegate runs only when Execute is called, after this method has returned. Callers
        /// invoke this again on every query, so each result reflects the clipboard at that moment.
        /// </summary>
        public static PasteAction GetPasteAction(WelreLio.Core.Model.IAttachmentSource source)
        {
            // Read once per call and captured by the delegates below, so an action uses the value
            // seen when it was built.
            WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_ brain = _xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x;
            // Returns null before any clipboard access, so when this flag is false every paste
            // command sees no action.
            if (!_xx____x__x___x___xx_x_._x__xx____xx__x_x__xx__x)
            {
                return null;
            }
            // Holds a candidate string from the URI fallback or the text branch. It is only read
            // by the URL check after the chain, and only when no action was built.
            string text = null;
            PasteAction action = null;
            try
            {
                // The first matching source wins: when this condition holds, an image, URI or text
                // on the clipboard is ignored even if present.
                if (_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xx__xxxxx___xx_x_xx__x)
                {
                    WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x.___x__xx______x______x.___x_xx______x__x_x_x_ selection = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x___x____xx__xx_x_xx___();
                    HashSet<WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____> items = selection.__x__x__x__xx___x_xxx__;
                    string label;
                    // Exactly one item gets a label chosen by its kind. Zero items or several
                    // items fall to the count-based label in the else branch, so an empty set
                    // still yields an action.
                    if (items.Count == 1)
                    {
                        WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ item = items.Single<WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____>();
                        switch (item._x_x_____xx___x___xxx___)
                        {
                            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Icon:
                                label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("\u0087´¶ªÈ½\u0095\u0088woDjs", "Ì\n÷û\n.F×]7"), 0, false);
                                break;
                            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Document:
                                label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("Hi}o\u000FxNEI!\r;5\u0005", "B¯;×Éî\u008D\u0080uÀVYx"), 0, false);
                                break;
                            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Image:
                                label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "#\n\u000EÑ\u0081byæ6"), 0, false);
                                break;
                            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Audio:
                                label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("VGGE\u0019n$?'?-\u0001\u0001\u001D)ëÍýõÄÂÜ", ""), 0, false);
                                break;
                            case WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx.Video:
                                label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "\t\u0015¦åÄn¬C=\u0007v£"), 0, false);
                                break;
                            // An unrecognised kind still gets a generic label and the action is
                            // still built; the kind value is logged as the only format argument.
                            default:
                                label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("ó\u00A0¢¦ô±\u0089\u009C\u0082\u0098Dxg{B@BSS0", "ýØ\u001CËÍÍ\u0084"), 0, false);
                                Logger._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("\u007F_]G6(7/\u0007\rP6\nñíðòÌÍÁÂé½»·ãÀ\u009CÞ\u0088Ü)+u|NB\\\\_c'46*F\u0019\u0011\u0003ö©çþòÉ\u008CÑßá½¼³¹", "?\u009F\u0002I<O"), new object[] { item._x_x_____xx___x___xxx___ }), 72);
                                break;
                        }
                    }
                    else
                    {
                        // The count is formatted with a decoded format string and passed as the
                        // single argument to GetText.
                        label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", "vA÷\u0082©Ú¹Ã"), new string[] { items.Count.ToString(Decode("8M", "À8] ´tÞ\u0082&}")) });
                    }
                    action = new PasteAction(label, delegate (PasteAction.PasteTarget target)
                    {
                        // Plex passes each item on its own; Item passes the source together with
                        // each item.
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            foreach (WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ copied in items)
                            {
                                _x__x_x__x_xxxx________x._xxxx__x_xx_x_xxxxx_x__.___xxxxxxxxx_x__x__x_x(copied);
                            }
                        }
                        else
                        {
                            foreach (WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____ copied in items)
                            {
                                _x__x_x__x_xxxx________x._xxxx__x_xx_x_xxxxx_x__.___xx_x_x_xxxx___x_xx___(source, copied);
                            }
                        }
                        // Runs once after whichever loop ran, for both targets, even when the set
                        // was empty.
                        _x__x_x__x_xxxx________x._xxxx__x_xx_x_xxxxx_x__._x_____x____x_x_xxxx_xx();
                    }, false);
                }
                else if (Clipboard.ContainsData(_x__x_x__x_xxxx________x.__xxx___xx____xxxxx_x_xx))
                {
                    // Marked plexOnly, so PasteOnItemCommand refuses it. The delegate ignores the
                    // target and always passes the source.
                    action = new PasteAction(_xx___xx_xxx_x____xxx_.___x_x_x__x_xxxxxx_xxx_x(), delegate (PasteAction.PasteTarget target)
                    {
                        _xx___xx_xxx_x____xxx_.___xxxxxxxx_xxx__xx__xx_(source);
                    }, true);
                }
                else if (Clipboard.ContainsData(TransferDataType.Image))
                {
                    action = new PasteAction(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false), delegate (PasteAction.PasteTarget target)
                    {
                        // The image is taken from the clipboard only when the action runs, so a
                        // clipboard change between query and execution changes what is pasted. The
                        // returned path is the only entry in both string arrays below.
                        string imagePath = ________xxxxx_x__xx__xx._x__x_x__x_x____x_____(Clipboard.GetImage(), WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("", ""), 0, false), -1);
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            // Plex uses Copy and returns, so the Item call below is skipped.
                            brain.__x_xx_x___xx__xx_x_x_x_(WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_._x_xxxxxx__xxxxxxx_xxx__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Image, new string[] { imagePath }), WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___.Copy, false, false, new string[] { imagePath });
                            return;
                        }
                        // Item also uses Copy for images and passes the source as the destination.
                        brain._x_x___xxx_xx_xx___xx__(source, WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_._x_xxxxxx__xxxxxxx_xxx__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Image, new string[] { imagePath }), WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___.Copy, false, new string[] { imagePath });
                    }, false);
                }
                else if (Clipboard.ContainsData(TransferDataType.Uri))
                {
                    string[] uris = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__xxx_xxx________x_xx__();
                    // A null or empty array builds no action here and falls to the single-Uri
                    // fallback instead.
                    if (uris != null && uris.Length != 0)
                    {
                        // The text key is chosen by count: one string for a single URI and another
                        // for several.
                        action = new PasteAction(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(uris.Length == 1 ? Decode("Îïÿí±öÌÇÏ§\u008F¹»»", "") : Decode("\u000302\u0016D!\u0019\u000CòèÒòÎÌÃ", "\u0018\u0011ÚJÇoî'Èë"), 0, false), delegate (PasteAction.PasteTarget target)
                        {
                            if (target == PasteAction.PasteTarget.Plex)
                            {
                                brain.__x_xx_x___xx__xx_x_x_x_(WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_._x_xxxxxx__xxxxxxx_xxx__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Files, uris), WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___.Copy, false, false, uris);
                                return;
                            }
                            // Unlike the image branch, the Item target links the files rather than
                            // copying them.
                            brain._x_x___xxx_xx_xx___xx__(source, WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_._x_xxxxxx__xxxxxxx_xxx__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Files, uris), WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___.Link, false, uris);
                        }, false);
                    }
                    else
                    {
                        // If the value is null or relative, any clipboard text is used instead. If
                        // there is neither, text stays null and the method returns null.
                        Uri uri = (Uri)_x_xx_xxx_xxx_____x__xxx.___xx_x______x_xx__x_x_(TransferDataType.Uri);
                        if (uri != null && uri.IsAbsoluteUri)
                        {
                            text = uri.AbsoluteUri;
                        }
                        else if (Clipboard.ContainsData(TransferDataType.Text))
                        {
                            text = Clipboard.GetText();
                        }
                    }
                }
                else if (Clipboard.ContainsData(TransferDataType.Text))
                {
                    // No action is built here; the text is passed on to the URL check below.
                    text = Clipboard.GetText();
                }
                // All three conditions must hold: no earlier action, non-empty text, and a true
                // result from the check. For example, plain text that fails the check leaves
                // action null, so null is returned.
                if (action == null && !string.IsNullOrEmpty(text) && WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.__xxxx_x_xx__xx_xx__x__(text, false))
                {
                    action = new PasteAction(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(Decode("BssQ\u0005bX33+\0.\u000F", "Ôs\u0012´þ)"), 0, false), delegate (PasteAction.PasteTarget target)
                    {
                        if (target == PasteAction.PasteTarget.Plex)
                        {
                            // Plex copies the URL and returns.
                            brain.__x_xx_x___xx__xx_x_x_x_(WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_._x_xxxxxx__xxxxxxx_xxx__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Url, new string[] { text }), WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___.Copy, false, false, new string[] { text });
                            return;
                        }
                        // Item links the URL to the source, the same Copy/Link split as the URI
                        // branch.
                        brain._x_x___xxx_xx_xx___xx__(source, WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_._x_xxxxxx__xxxxxxx_xxx__(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x.Url, new string[] { text }), WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___.Link, false, new string[] { text });
                    }, false);
                }
                return action;
            }
            catch (Exception ex)
            {
                // The decoded prefix is concatenated with the exception message. Returning null
                // makes callers treat a failure like an empty clipboard.
                Logger._xxxx_xx_x_x__x_x(WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x._____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Decode("Û×ÞÜÈá¿§¿±\u0081Ë\u0095\u009Cu|fxz\u0004H^P0%!4.\u0007J\u0010\u001B\u000Bïâú¡\u0082", "\u009Cð®bRá") + ex.Message, Array.Empty<object>()), 148);
                return null;
            }
        }

        /// <summary>
        /// XORs each character with a mask taken from the key and the position. Only the first four
        /// key characters are read. Applying it twice with the same key gives back the input.
        /// </summary>
        private static string Decode(string value, string key)
        {
            // The sum of four characters is cast to char, so it wraps at 65536. Example: key
            // characters summing to 300 give c = 300.
            char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // % binds tighter than ^, so the mask is (c + 7i) mod 255, in the range 0–254.
                // With c = 300 the mask is 45 at i = 0, 52 at i = 1 and 59 at i = 2.
                array[i] = (char)((int)array[i] ^ (int)(c + (char)(i * 7)) % 255);
            }
            return new string(array);
        }

        protected PasteCommandBase()
        {
        }

        /// <summary>
        /// Created once, when the type is first used, with a decoded logger name.
        /// </summary>
        private static readonly WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.ILogger Logger = WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x.____x_xxx__xx_x___xxx_x.GetLogger(Decode("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u009B°\u008B\u0080\u0095\u0095gy?H~UYQt,\n?:3\u0004\u0002\u00178àûê", "ü\u0086\u0098E}"));
    }
}
