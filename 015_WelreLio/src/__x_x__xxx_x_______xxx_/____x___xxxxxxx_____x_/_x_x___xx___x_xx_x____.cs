/*
 * Four editor commands for pasting and redoing, each tagged with a command id and built from the
 * same hooks: two boolean checks, optional label text and an execute step. Pasting an outline
 * reads the clipboard text once, parses it on a background task that reports progress through one
 * reused status item, and then hands the parsed result to a controller on the application thread.
 * Pasting thought colors applies the first stored color entry to the selected thoughts, or to one
 * fallback thought, and posts a status item. Pasting a wallpaper picks an action from the
 * clipboard's image or URI content and runs it. Redo has one branch for a special mode and another
 * that acts on the first entry of a list and posts a status item.
 */
using System.Linq;

namespace WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_ {

    /// <summary>
    /// Pastes clipboard text as an outline; the parsing runs off the calling thread and reports
    /// progress through one status item.
    /// </summary>
    [___xxxx___xx_x_xx_x__x("Edit.PasteTextOutline")]
    public class PasteTextOutlineCommand : __xx_xxxx_xxx_xx__x___x_ {
        /// <summary>
        /// True only when the check below passes and one more static flag is set, so this can never
        /// be true while that check is false.
        /// </summary>
        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context) {
            return ____x_____x_xxx__xxx_xx(context) && _x_x_____xx_xxxx__x__xx_._x_xx_x__xx_xx__x_x____;
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so the clipboard is read and tested only after the two
        /// flag conditions pass; the text is read again on every call.
        /// </summary>
        public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context) {
            return ______x_xxx_xx__x__x_xx_ && !___x_x___xx_xx_x___xxxx._xxxxx__xx_x_xxx_x__xx__ && WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.__xxx__xxx__xx___xx__x__._xx_________x_x__xxx.__xxx_x_x___x_x__xx_(Xwt.Clipboard.GetText());
        }

        protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context) {
            // The text is read once here, before Task.Run; the background work uses this copy, so
            // later clipboard changes do not affect a paste already started.
            string clipboard = Xwt.Clipboard.GetText();
            // The task is wrapped for exception logging and is not awaited, so execution returns
            // at once while parsing continues in the background.
            WelreLio._x__x_xx___x___xxx__xxx_.____x_x_xx_xxx_x_x_xx.EnableExceptionLogging(System.Threading.Tasks.Task.Run(() => {
                // One status item is created with an empty text and the Create kind; every later
                // message only changes its text and posts the same object again.
                WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x newItem = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.__x_x__x__x_x___x_xx__xx("", WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Create, WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___.None);
                // The delegate runs during the call with a name each time; each run updates the
                // shared item's text and posts it.
                WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._xx_xx__x___x_x___xxx_x_> clipboardModel = _x_x__x_xx_xx_xx__xx._x____xxxx_xx_x_xx_xx_x_._x_x__xxxx_x___xx_xxx__<WelreLio._x__x__xx_______xxxxx__x._x____x_x_xxxx_x_x_x__x_.__xxx__xxx__xx___xx__x__.__xxxx_x_____xx_xx_x__>()._xx_x_xx_x_x____x______x(_x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_, clipboard, delegate (string name) {
                    newItem._xxx__xx__xx_xxxx_x___x = name;
                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(newItem);
                });
                // When this check on the result returns true, the item gets a final message and
                // the task ends without scheduling any UI work.
                if (((WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x__x_x__x_xx_______<WelreLio._x__x__xx_______xxxxx__x._xx_xx__x___x_x___xxx_x_>>)clipboardModel).__xx_xx_xx__x___x_____x_()) {
                    newItem._xxx__xx__xx_xxxx_x___x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "jaÙ¥\u008AÎL\u0082öî¿É¸"), 0, false);
                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(newItem);
                    return;
                }
                // Only when this flag on the parsed item is set does work move to the application
                // thread; otherwise the message further down is posted.
                if (clipboardModel.Item.__xx_x__xx___x_xx____xxx) {
                    Xwt.Application.ExecuteOnApplicationThread(() => {
                        // The controller is built on the application thread from the parsed item
                        // before its method is called with the current property value.
                        ___xx____x__xx__x__x_x_ suggestionController = new ___xx____x__xx__x__x_x_(clipboardModel.Item);
                        suggestionController.___xx_x_x___x__xx__xx_(_x_x_____xx_xxxx__x__xx_.__xxxx__xxx_xxx__xx___xx);
                        // A null value here means nothing more is posted, and the status item
                        // keeps its last text.
                        if (suggestionController.__xx_x_xxxxxx__x_xxx_x__ != null) {
                            // Same check pattern as above, applied to the result of passing the
                            // item's property and the controller's value with true.
                            if (((WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxxx_xxxx_x_x__x_xxx_x>)_x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._xx_x____x_______x______(clipboardModel.Item.___x__x_x__x_x___x____xx, suggestionController.__xx_x_xxxxxx__x_xxx_x__, true)).__xx_xx_xx__x___x_____x_()) {
                                newItem._xxx__xx__xx_xxxx_x___x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0017n\nÂ»j:\u00903Ó"), 0, false);
                                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(newItem);
                                return;
                            }
                            newItem._xxx__xx__xx_xxxx_x___x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¹\u009A\u008Ei\u007F`5rHCC[\n<6(\0\u001C\u0006\u0019\u0013×þñúÅÂÊÐØ", "Ú^ºü\u008E\u009E½{¥"), 0, false);
                            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(newItem);
                        }
                    }, true);
                    // Returning after scheduling keeps the final message below from being posted
                    // in this branch.
                    return;
                }
                newItem._xxx__xx__xx_xxxx_x___x = WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "\u0096\u009Aºk"), 0, false);
                _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(newItem);
            }));
        }

        /// <summary>
        /// Builds a string by XOR-ing each character of text with a mask that depends on keyText
        /// and position. Only the first four characters of keyText are read, and their sum, cast to
        /// char, is the key. Empty text gives an empty string. Because XOR undoes itself, running
        /// the same text and key twice gives back the input.
        /// </summary>
        static string DecodeString(string text, string keyText) {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++) {
                // The mask is (key + 7i) mod 255, so it lies in 0..254 and changes only the low
                // byte of each char. With a key of 400, i = 0 gives 145 and i = 1 gives 407 mod
                // 255 = 152.
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }
            return new string(arr);
        }
    }

    /// <summary>
    /// Applies a stored color pair to the selected thoughts, or to one fallback thought when none
    /// are selected.
    /// </summary>
    [___xxxx___xx_x_xx_x__x("Edit.PasteThoughtColors")]
    public class PasteThoughtColorsCommand : _xxx_xxx_____xxxxx___x__ {
        /// <summary>
        /// All three conditions must hold; the last one is a method call, made only after both
        /// flags pass.
        /// </summary>
        public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context) {
            return _x_x_____xx_xxxx__x__xx_._xxxx___x__x_xx_xx_x__x_ && _x_x_____xx_xxxx__x__xx_._xxx_xxxxxx__x_xxx_x___x && __x_x__xxxx_xx_x_x_x_x_();
        }

        /// <summary>
        /// Delegates to the check above, so both checks always agree for this command.
        /// </summary>
        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context) {
            return ____x_____x_xxx__xxx_xx(context);
        }

        /// <summary>
        /// A field is appended to the built string before translation, so the label text depends on
        /// that field's value.
        /// </summary>
        public override string __x__xx__xxxxx___xx__xx_(_x____x____xx_x_xx_x_x_ context) {
            return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¿kf\u007FxNC\0", "+!,\u0084¹Õm]ü\u0019p;Â") + __xxx___xx_xxx__xx___x__, 0, false);
        }

        public override string _x__xxx_x____xxx_xx_xx_(_x____x____xx_x_xx_x_x_ context) {
            return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¿²Ë¼üí¸µÕ¤û", "\u0096\u008Ao\u008Bù½õÐñ"), 1, false);
        }

        /// <summary>
        /// The model is read from a static property, and the stored bytes are parsed; only the
        /// first entry of the first collection is used.
        /// </summary>
        protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context) {
            WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x model = ___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_.____x__x_________x__xx;
            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ colors = WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.______x_xxx__xx_x_x___.__x_x__x___x__xxxx_x._xx_xxxx_x_xxx_xxx__xxx((byte[])_____x______xx______xxxx._x_x_______xx_x_x_x_xx_x(_x_x__x_xx_xx_xx__xx._x__xxxxx_x_xxxxx_xx_x__))._x_x_xx_x____xx_xx__xxx_[0].FirstOrDefault();
            System.Collections.Generic.List<System.Guid> thoughtIds = new System.Collections.Generic.List<System.Guid>();
            // Null and empty collections both fall back to the single id in the else branch, so
            // the list passed on always holds at least one id.
            if (_x_x_____xx_xxxx__x__xx_._x______x__x__x__xxx____.____xxxx__x__xx__xxx____ != null && _x_x_____xx_xxxx__x__xx_._x______x__x__x__xxx____.____xxxx__x__xx__xxx____.Count > 0
            ) {
                foreach (System.Guid id in _x_x_____xx_xxxx__x__xx_._x______x__x__x__xxx____.____xxxx__x__xx__xxx____) {
                    thoughtIds.Add(id);
                }
            }
            else {
                thoughtIds.Add(_x_x_____xx_xxxx__x__xx_._x__x_xxxx__x___x_xxxx__.Id);
            }
            // Both color values from the one parsed entry are passed with the id list in a single
            // call.
            model.__xxx__xxxx__xx____xxxx_(model._x_xx______xx_x_x_xxxx_, thoughtIds, colors._x_xx___x___x_____xxxx__, colors.___x_xx_xxx__x__x____xx_);
            // The status item uses the Modify kind and takes two values from the same object as
            // the model source.
            WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x savedMemoryModel = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "¦»Ç~"), 0, false), _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._x_xx______xx_x_x_xxxx_, _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x, WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Modify, WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___.None);
            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(savedMemoryModel);
        }

        static string DecodeString(string text, string keyText) {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++) {
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }
            return new string(arr);
        }
    }

    /// <summary>
    /// Sets an image from the clipboard or from a clipboard file path; every hook works out the
    /// available action afresh.
    /// </summary>
    [___xxxx___xx_x_xx_x__x("Edit.PasteWallpaper")]
    public class PasteWallpaperCommand : _x_x_____xx_xxxx__x__xx_ {
        /// <summary>
        /// Both checks call GetWallpaperAction, so each evaluation probes the clipboard again.
        /// </summary>
        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context) {
            return GetWallpaperAction() != null && _x_x_____xx_xxxx__x__xx_._x_xx_x__xx_xx__x_x____;
        }

        public override bool ____x_____x_xxx__xxx_xx(_x____x____xx_x_xx_x_x_ context) {
            return GetWallpaperAction() != null;
        }

        /// <summary>
        /// The label comes from the action when one exists; the translated fallback is used only
        /// when GetWallpaperAction returns null.
        /// </summary>
        public override string __x__xx__xxxxx___xx__xx_(_x____x____xx_x_xx_x_x_ context) {
            PasteWallpaperCommand.WallpaperAction wallpaperAction = GetWallpaperAction();
            if (wallpaperAction != null) {
                return wallpaperAction.Text;
            }
            return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("ÕòÉÆÓ×¤é", "\u0096$Ö\u0005l\"RàÉüÔ") + __xxx___xx_xxx__xx___x__, 0, false);
        }

        /// <summary>
        /// The action is rebuilt here, so it reflects the clipboard at execution time rather than
        /// when the label was computed.
        /// </summary>
        protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context) {
            PasteWallpaperCommand.WallpaperAction wallpaperAction = GetWallpaperAction();
            if (wallpaperAction != null) {
                wallpaperAction.Action();
            }
        }

        static string DecodeString(string text, string keyText) {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++) {
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }
            return new string(arr);
        }

        /// <summary>
        /// Returns null when the flag is false. Image content is tested before URI content, so an
        /// image wins when both are present.
        /// </summary>
        private PasteWallpaperCommand.WallpaperAction GetWallpaperAction() {
            if (!_x_x_____xx_xxxx__x__xx_._x_x_xx_xx_x__x______xx) {
                return null;
            }
            // Held in a local so that the lambdas below act on the object current when the action
            // was built.
            WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x brain = _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_;
            PasteWallpaperCommand.WallpaperAction wallpaperAction = null;
            if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image)) {
                wallpaperAction = new PasteWallpaperCommand.WallpaperAction(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("S@BF\u0014\u0011)<\"83\n\u001E\u0015ðæþðî", ".F0yï\u0091"), 0, false), () => {
                    // The image is saved as a JPEG to a path from the helper call, passed on, and
                    // then the file is deleted.
                    Xwt.Drawing.Image img = Xwt.Clipboard.GetImage();
                    string path = DecodeString("", "");
                    string tempPath = _x_x__x_xx_xx_xx__xx.__x___xxx______xxx__xxx_._x_x_x_x_x___xx_x____xx(path);
                    img.Save(tempPath, Xwt.Drawing.ImageFileType.Jpeg);
                    brain._xx___x_xxx_x__xxxx__x__(tempPath);
                    System.IO.File.Delete(tempPath);
                    // Each object returned for the brain's id gets the same two calls, the first
                    // with true.
                    foreach (WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x openBrain in _x_x__x_xx_xx_xx__xx.__xx_x_xx_x__x__xx__xx_.__x_x_x__x_x__xx__xxx_(brain._x_x_xx_x_xx____________.____x__xx___xxxx_xxxx___)) {
                        openBrain.__x_x_xxx___xx___x_xxxx_.__xxxx_xx__x___x_xxxxx_(true);
                        openBrain.__x_x_xxx___xx___x_xxxx_._x_xx_________x_xx_x____();
                    }
                });
            }
            else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri)) {
                // Any exception while reading or testing the paths, including an empty array at
                // index 0, leaves the result null, so the URI case then offers no action.
                try {
                    string[] paths = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x_x____x___x_x_xx___x_();
                    // Only the first path is tested and used; any further paths are ignored.
                    if (_____x______xx______xxxx._________x_x_xxx_xxxxxx(paths[0])) {
                        wallpaperAction = new PasteWallpaperCommand.WallpaperAction(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "7¾®ë¶¬.\u008B\u0007"), 0, false), () => {
                            brain._xx___x_xxx_x__xxxx__x__(paths[0]);
                            foreach (WelreLio._x_x_x_xxxx_xxxxx__xx_xx._x__xx_______xx____xx_x openBrain in _x_x__x_xx_xx_xx__xx.__xx_x_xx_x__x__xx__xx_.__x_x_x__x_x__xx__xxx_(brain._x_x_xx_x_xx____________.____x__xx___xxxx_xxxx___)) {
                                openBrain.__x_x_xxx___xx___x_xxxx_.__xxxx_xx__x___x_xxxxx_(true);
                                openBrain.__x_x_xxx___xx___x_xxxx_._x_xx_________x_xx_x____();
                            }
                        });
                    }
                }
                catch (System.Exception) {
                    wallpaperAction = null;
                }
            }
            return wallpaperAction;
        }

        /// <summary>
        /// Pairs a label with its callback; the private setters mean neither changes after
        /// construction.
        /// </summary>
        private class WallpaperAction {
            #region Properties
            public string Text { get; private set; }
            public System.Action Action { get; private set; }
            #endregion
            public WallpaperAction(string text, System.Action action) {
                Text = text;
                Action = action;
            }
        }
    }

    /// <summary>
    /// Redo has two branches. In the special mode it defers to a nested object; otherwise it acts
    /// on the first list entry and posts a status item.
    /// </summary>
    [___xxxx___xx_x_xx_x__x("Edit.Redo")]
    public class RedoCommand : _x_x_____xx_xxxx__x__xx_ {
        /// <summary>
        /// In the mode branch the label gets one empty argument; otherwise it gets the first
        /// entry's text.
        /// </summary>
        public override string __x__xx__xxxxx___xx__xx_(_x____x____xx_x_xx_x_x_ context) {
            if (_x_x_____xx_xxxx__x__xx_._xxxx___x__x_xx_xx_x__x_ && _x_x_____xx_xxxx__x__xx_._x_x__xx_x_xx__x_xx_x__.__x_x__xxxxx__xx___xxxx) {
                return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("\u0001&=:?\u000B\u0008]", "¥±Ò\u0018\u0093«ÉPF") + __xxx___xx_xxx__xx___x__, new string[] { "" });
            }
            string s = "";
            // The text stays empty when the flag is false or the list has no entries.
            if (_x_x_____xx_xxxx__x__xx_._x_x_xx_xx_x__x______xx) {
                WelreLio._x__x__xx_______xxxxx__x.__x____xxxx__xxx_x____x.__x_x_xxxx_x_x___x___x_x usb = _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_.___x_x____xx_x__xx_x__x()._x_x__xx_x_x_x_xx_x_x.FirstOrDefault();
                if (usb != null) {
                    s = usb._xxxxxxxx___xx_xxxxx_xxx;
                }
            }
            return WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("¹md}vpA\u0002", "àgPb") + __xxx___xx_xxx__xx___x__, new string[] { s });
        }

        /// <summary>
        /// The mode branch returns a nested flag; otherwise redo is allowed only when the flag is
        /// set and the list is not empty.
        /// </summary>
        public override bool _x__xx_x__xxxxx__x_xx_(_x____x____xx_x_xx_x_x_ context) {
            if (_x_x_____xx_xxxx__x__xx_._xxxx___x__x_xx_xx_x__x_ && _x_x_____xx_xxxx__x__xx_._x_x__xx_x_xx__x_xx_x__.__x_x__xxxxx__xx___xxxx) {
                return _x_x_____xx_xxxx__x__xx_._x_x__xx_x_xx__x_xx_x__.___xxx______x_xx_x_xx_._xxxx_x__xx_xxx___x_x__x;
            }
            return _x_x_____xx_xxxx__x__xx_._x_x_xx_xx_x__x______xx && _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_.___x_x____xx_x__xx_x__x()._x_x__xx_x_x_x_xx_x_x.Count > 0;
        }

        static string DecodeString(string text, string keyText) {
            char key = (char)(keyText[0] + keyText[1] + keyText[2] + keyText[3]);
            char[] arr = text.ToCharArray();
            for (int i = 0; i < arr.Length; i++) {
                arr[i] = (char)(arr[i] ^ ((key + i * 7) % 255));
            }
            return new string(arr);
        }

        /// <summary>
        /// The same mode test as in the label and enabled checks picks the branch, so all three
        /// stay consistent.
        /// </summary>
        protected override void _x_x_____x_xx_xxx_x_x_x_(_x____x____xx_x_xx_x_x_ context) {
            if (_x_x_____xx_xxxx__x__xx_._xxxx___x__x_xx_xx_x__x_ && _x_x_____xx_xxxx__x__xx_._x_x__xx_x_xx__x_xx_x__.__x_x__xxxxx__xx___xxxx) {
                _x_x_____xx_xxxx__x__xx_._x_x__xx_x_xx__x_xx_x__.___xxx______x_xx_x_xx_.____xxx_x_x__xxx_xx();
                return;
            }
            // Expects a non-empty list, which the enabled check tests in this branch. The text is
            // read before the call that follows, so the message carries the value from before it
            // runs.
            string s = _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_.___x_x____xx_x__xx_x__x()._x_x__xx_x_x_x_xx_x_x.FirstOrDefault()._xxxxxxxx___xx_xxxxx_xxx;
            _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._xxx_______xx_x_xxx___(1);
            WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x hlmodel = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x._xxx________x_x_xx_xxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(DecodeString("", "sñ´6ß") + __xxx___xx_xxx__xx___x__, new string[] { s }), _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._x_xx______xx_x_x_xxxx_, _x_x_____xx_xxxx__x__xx_._x_xxx___x_x__x__x_xxx_._xxx___x__x___xxxxxxxx_x._xxxx___x__x___xx_x, WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Modify, WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___.None);
            _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(hlmodel);
        }

        /// <summary>
        /// Always false for this command.
        /// </summary>
        public override bool __x__xx________xx_xx_xx {
            get {
                return false;
            }
        }
    }
}
