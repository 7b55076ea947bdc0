/*
 * Implements attachment commands, each a class tagged with a string key, that read shared state
 * from their base to decide availability and then open, preview or paste attachments. Open and
 * preview act on the collection ___xx__x__x__x_xx___xxx_. When ___xxxxx_x__x_xxxx_x__xx holds,
 * their availability checks require exactly one item there. Paste gets its label and action from
 * one static method, _xx_xx____x_xx__xxxx___x, which inspects the clipboard and returns a handler
 * that creates and adds the attachment only when it is invoked. Availability, label and execution
 * each call that method again, so all three reflect the clipboard at the moment of the call.
 */
using System;
using Attachment = WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_;
using AttachmentItem = WelreLio._xx__xx___xxxx_x___x____._x___x_xxxxxxx__x_x____;
using AttachmentType = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._xx___xxx____xxxxxxxxxxx;
using AttachmentKind = WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._x_xx_xx_xx_x__xx_xx___x;
using AttachmentStorage = WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx_xxxxxxx_x_x_x___;
using AttachedItem = WelreLio._xx__xx___xxxx_x___x____.___x__x_xx_x_xx_xx___x_.__x_xxx_xx__x_xxx___x;
using IAttachmentSource = WelreLio.Core.Model.IAttachmentSource;
using Texts = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____;
using LocationCheck = WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_;
namespace WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___ {
    [_xx_xx____xxx___xx_x_x__("Attachment.OpenAttachment")]
    public class _xx_x_xxxx_x__xxx____x_ : _xxxx_xx__xx___x_xxx__x_ {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx parameters) {
            // Open is available only when __xxx__x_xx_x_x__x__xx_x is false or
            // __xx___xx___x_xxx_x_x__x is true. In that case, with ___xxxxx_x__x_xxxx_x__xx
            // exactly one item must be present. Without it, the lookup by the current source's Id
            // and _xxxxx_xxxxx_____xxxxxx must return at least one entry.
            if (!__xxx__x_xx_x_x__x__xx_x || __xx___xx___x_xxx_x_x__x) {
                if (___xxxxx_x__x_xxxx_x__xx) {
                    return ___xx__x__x__x_xx___xxx_.Count == 1;
                }

                return _xx____x__x___x___xx_x_.__xxx_xx_x_x___xxxxx___ &&
                    ((Attachment)_xx____x__x___x___xx_x_.______xx___xxx_x__xx_x_x)._x___xxxx_x_____xxx__xx(_xx____x__x___x___xx_x_._x_xx____x____xxx______.Id, _xx____x__x___x___xx_x_._x_xx____x____xxx______._xxxxx_xxxxx_____xxxxxx).Count > 0;
            }

            return false;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx parameters) {
            // Items are opened directly only when ___xxxxx_x__x_xxxx_x__xx holds and
            // parameters.__x_x_xxx____x_xx__xxxx is nonzero. Uri items go through
            // _______x__x_x_xx_xxxx_x with their __x_x____x___xxx___x_ value, and every other type
            // goes through _x____xx___xxx____xx__x with _x____xx__xxxx.
            if (___xxxxx_x__x_xxxx_x__xx && parameters.__x_x_xxx____x_xx__xxxx != 0) {
                foreach (AttachmentItem att in ___xx__x__x__x_xx___xxx_) {
                    if (att._x_x_____xx___x___xxx___ == AttachmentType.Uri) {
                        _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(att.__x_x____x___xxx___x_, true);
                    }
                    else {
                        _x_xx_xxx_xxx_____x__xxx._x____xx___xxx____xx__x(att._x____xx__xxxx);
                    }
                }
            }
            else {
                // In every other case the work is handed to the __xx___xx___x_x_____xx_x command
                // with the same parameters.
                __x___xxxxxxxxx___xxx_xx._xx_x_xxx___x_x____x____<__xx___xx___x_x_____xx_x>()._____x_x__xxx___x___x(parameters);
            }
        }
    }

    [_xx_xx____xxx___xx_x_x__("Attachment.PreviewAttachment")]
    public class __x__xxx_x__xxxx_xx____x : _xxxx_xx__xx___x_xxx__x_ {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx parameters) {
            return ___xxxxx_x__x_xxxx_x__xx && ___xx__x__x__x_xx___xxx_.Count == 1;
        }

        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx parameters) {
            return !__xxx__x_xx_x_x__x__xx_x || __xx___xx___x_xxx_x_x__x;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx parameters) {
            // Each item's _xxx__x_x_x__xx_x_xxx__ value is passed to ____x_____xxxxxx_x__x_x_.
            // Because availability requires a single item, this loop runs once when that check was
            // honoured.
            foreach (AttachmentItem att in ___xx__x__x__x_xx___xxx_) {
                _xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx.____x_____xxxxxx_x__x_x_(att._xxx__x_x_x__xx_x_xxx__);
            }
        }
    }

    [_xx_xx____xxx___xx_x_x__("Attachment.OpenWaybackAttachment")]
    public class __x_x_xx__x___xx__x__x_ : _xxxx_xx__xx___x_xxx__x_ {
        /// <summary>
        /// This is computed once per type by Unscramble and prepended unchanged to each item's
        /// __x_x____x___xxx___x_ value when the command executes.
        /// </summary>
        static readonly string UrlPrefix = Unscramble("ìÑ®ð\uf2ab¶", "\u0014ý\u00A0J\u0086");
        /// <summary>
        /// Returns true as soon as one item has the Uri type. An empty collection yields false.
        /// </summary>
        public override bool _x_xx___xx_xxxx_x_xx(_xx_____x_xx_xxx____x_xx parameters) {
            foreach (AttachmentItem di in ___xx__x__x__x_xx___xxx_) {
                if (di._x_x_____xx___x___xxx___ == AttachmentType.Uri) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Applies an XOR mask that changes with position. The first four key characters are summed
        /// and cast to char, giving keychar, and character i is XORed with (keychar + 7*i) % 255.
        /// For example, with keychar 300 the masks for positions 0, 1 and 2 are 45, 52 and 59. Key
        /// characters after the fourth are ignored.
        /// </summary>
        private static string Unscramble(string input, string key) {
            char keychar = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buffer = input.ToCharArray();
            for (int i = 0; i < buffer.Length; i++) {
                buffer[i] = (char)(buffer[i] ^ ((keychar + i * 7) % 255));
            }

            return new string(buffer);
        }

        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx parameters) {
            return ___xxxxx_x__x_xxxx_x__xx && ___xx__x__x__x_xx___xxx_.Count == 1;
        }

        /// <summary>
        /// Opens the prefixed address for each item, passing true as the second argument, the same
        /// way the open command handles Uri items.
        /// </summary>
        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx parameters) {
            foreach (AttachmentItem item in ___xx__x__x__x_xx___xxx_) {
                _x_xx_xxx_xxx_____x__xxx._______x__x_x_xx_xxxx_x(UrlPrefix + item.__x_x____x___xxx___x_, true);
            }
        }
    }

    [_xx_xx____xxx___xx_x_x__("Attachment.PasteAttachment")]
    public class _xxxx_xxx__xxxx______xxx : _xx____x__x___x___xx_x_ {
        public override bool __xxxx_xxx__x__xxx____x_(_xx_____x_xx_xxx____x_xx parameters) {
            // All three flags on _xx____x__x___x___xx_x_ must hold before the clipboard is
            // examined at all.
            if (!_xx____x__x___x___xx_x_.__xxx__x_xx___xxxxx__xx || !_xx____x__x___x___xx_x_.__xxx_xx_x_x___xxxxx___ || !_xx____x__x___x___xx_x_._x__xx____xx__x_x__xx__x) {
                return false;
            }

            string label;
            EventHandler action;
            // Availability depends only on whether the builder produced a handler. The label is
            // discarded here, and null is passed as extraPreAction.
            _xx_xx____x_xx__xxxx___x(_xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx, _xx____x__x___x___xx_x_._x_xx____x____xxx______, null, out label, out action);
            return action != null;
        }

        public override string _xx___xx_xxxxx________x_(_xx_____x_xx_xxx____x_xx parameters) {
            string label;
            EventHandler action;
            _xx_xx____x_xx__xxxx___x(_xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx, _xx____x__x___x___xx_x_._x_xx____x____xxx______, null, out label, out action);
            // When no handler was produced, this is the default text set at the start of the
            // builder.
            return label;
        }

        protected override void ___x_xx___x__xx_x__x_xx_(_xx_____x_xx_xxx____x_xx parameters) {
            string label;
            EventHandler action;
            _xx_xx____x_xx__xxxx___x(_xx____x__x___x___xx_x_._x_x__x__x__x_xxx___xxxx, _xx____x__x___x___xx_x_._x_xx____x____xxx______, null, out label, out action);
            // Expects a non-null action, which holds when the availability check returned true for
            // the same clipboard and item state.
            action(this, EventArgs.Empty);
        }

        /// <summary>
        /// Chooses one paste case from the receiver's attachment object and the clipboard contents,
        /// and returns a label and a deferred handler. Cases are tried in this order: the source
        /// __x___x_xxx__xx__xx_x_xx, an image, file or URI data, then plain text. The first case
        /// that matches wins. The handler stays null, and the default label stays in place, when
        /// nothing matches.
        /// </summary>
        public static void _xx_xx____x_xx__xxxx___x(___x_x__x___x_x__xx___xx receiver, IAttachmentSource item, Action extraPreAction, out string label, out EventHandler action) {
            label = Texts.GetText(Unscramble("6\u0013íþôöëðÄÑÌì\u0088´³ðµ\u008D\u0080\u008EgHdc\u007FFD^_/<", "$Vc\u0097°OÚþw²"), 0, false);
            action = null;

            Attachment att = receiver._xxx___xx___x_xxxxx_x__x;
            string uri = null;
            // Every case depends on this check of the item's _xxxxx_xxxxx_____xxxxxx and Id. When
            // it fails, uri stays null and no handler is produced.
            if (att._______xx_xxx____xx_(item._xxxxx_xxxxx_____xxxxxx, item.Id)) {
                if (_x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._xx__xxxxx___xx_x_xx__x) {
                    label = Texts.GetText(Unscramble("_LDE]Q2\u001B=>\u0015G1\u0013\u001A«ÜòéÕÍîÂÉ¥¨º´\u0085\u0089\u009A", "\u0080\u0006ÍÇX"), 0, false);
                    action = (s, e) => {
                        extraPreAction?.Invoke();
                        // Each entry from the source is copied onto item via
                        // ___xx_x_x_xxxx___x_xx___. A copy is added to receiver only when the
                        // _x__x__x____xx_xxxx flag is set, and that flag is read again for each
                        // entry.
                        foreach (AttachmentItem at in _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx._x___x____xx__xx_x_xx___().__x__x__x__xx___x_xxx__) {
                            AttachedItem newAtt = _x__x_x__x_xxxx________x._xxxx__x_xx_x_xxxxx_x__.___xx_x_x_xxxx___x_xx___(item, at);
                            if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x__x__x____xx_xxxx) {
                                receiver.__x__x_x__xx_xx_xx___x__(newAtt);
                            }
                        }
                        // Runs once after every entry has been copied, whether or not any copy was
                        // added.
                        _x__x_x__x_xxxx________x._xxxx__x_xx_x_xxxxx_x__._x_____x____x_x_xxxx_xx();
                    };
                }
                else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image)) {
                    label = Texts.GetText(Unscramble("8íçäòðÑúÚß¶æ\u008E²¹Ê»\u0093\u008AumF{|CN", ""), 0, false);
                    action = (s, e) => {
                        extraPreAction?.Invoke();
                        // The image is read from the clipboard when the handler runs, not when the
                        // label is chosen. It is saved through ________xxxxx_x__xx__xx with a
                        // looked-up text and -1, and the returned string becomes the single entry
                        // of an Internal-storage Image attachment.
                        string img = ________xxxxx_x__xx__xx._x__x_x__x_x____x_____(Xwt.Clipboard.GetImage(), Texts.GetText(Unscramble("¨\u0083\u0099ii E}P^T\\v+,3>,\u0008\u001D\u0012", "àÈsÍ=ÚL\u0005¥4\u008B,`"), 0, false), -1);
                        AttachedItem newAtt = att._x_x___xxx_xx_xx___xx__(item, Attachment._x_xxxxxx__xxxxxxx_xxx__(AttachmentKind.Image, new string[] { img }), AttachmentStorage.Internal, false, new string[] { img });
                        if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x__x__x____xx_xxxx) {
                            receiver.__x__x_x__xx_xx_xx___x__(newAtt);
                        }
                    };
                }
                else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri)) {
                    string[] multiFiles = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.__xxx_xxx________x_xx__();
                    // A null or empty file list falls through to reading a single URI, so a URI
                    // transfer without files can still produce an address paste.
                    if (!(null == multiFiles || 0 == multiFiles.Length)) {
                        // The single-file label passes 0 as the second GetText argument, and the
                        // multi-file label passes 1.
                        if (1 == multiFiles.Length) {
                            label = Texts.GetText(Unscramble("UrJ_WW4\u0011'0+M+\u0015\u001CQÖìçïÇïÙÛÛ", "îO\u001F¸ñ6íí8\u009E"), 0, false);
                        }
                        else {
                            label = Texts.GetText(Unscramble("@e\u007FlzHYbR'>~\u0016:\u0001B#\u001BòüêÐôÈÎ", "³\u000B0\u0014^\\"), 1, false);
                        }
                        // multiFiles is captured when the handler is built, so the handler adds
                        // exactly the files seen when the label was chosen, as one File attachment
                        // with External storage.
                        action = (s, e) => {
                            extraPreAction?.Invoke();
                            AttachedItem newAtt = att._x_x___xxx_xx_xx___xx__(item, Attachment._x_xxxxxx__xxxxxxx_xxx__(AttachmentKind.File, multiFiles), AttachmentStorage.External, false, multiFiles);
                            if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x__x__x____xx_xxxx) {
                                receiver.__x__x_x__xx_xx_xx___x__(newAtt);
                            }
                        };
                    }
                    else {
                        Uri uri2 = (Uri)_x_xx_xxx_xxx_____x__xxx.___xx_x______x_xx__x_x_(Xwt.TransferDataType.Uri);
                        // Only an absolute URI that passes LocationCheck is accepted. Otherwise,
                        // clipboard text that passes the same check is used instead.
                        if (uri2 != null && uri2.IsAbsoluteUri && LocationCheck.__xxxx_x_xx__xx_xx__x__(uri2.AbsoluteUri, false)) {
                            uri = uri2.AbsoluteUri;
                        }
                        else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Text) && LocationCheck.__xxxx_x_xx__xx_xx__x__(Xwt.Clipboard.GetText(), false)) {
                            uri = Xwt.Clipboard.GetText();
                        }
                    }
                }
                else if (Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Text) && LocationCheck.__xxxx_x_xx__xx_xx__x__(Xwt.Clipboard.GetText(), false)) {
                    uri = Xwt.Clipboard.GetText();
                }
            }

            // uri is set only in branches that leave action null, so this case never replaces an
            // internal-source, image or file handler. It sets a new label and a handler that
            // creates one Url attachment with External storage.
            if (uri != null) {
                label = Texts.GetText(Unscramble("\n?9*\0\u0002\u0007,èíø¸ÜÀÏ\u009Cé¡´º°\u0089±¦", ""), 0, false);
                action = (s, e) => {
                    extraPreAction?.Invoke();
                    AttachedItem newAtt = att._x_x___xxx_xx_xx___xx__(item, Attachment._x_xxxxxx__xxxxxxx_xxx__(AttachmentKind.Url, new string[] { uri }), AttachmentStorage.External, false, new string[] { uri });
                    if (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x__x__x____xx_xxxx) {
                        receiver.__x__x_x__xx_xx_xx___x__(newAtt);
                    }
                };
            }
        }

        /// <summary>
        /// Uses the same position-dependent XOR as the command above. Only the first four
        /// characters of key affect the mask.
        /// </summary>
        private static string Unscramble(string input, string key) {
            char keychar = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] buffer = input.ToCharArray();
            for (int i = 0; i < buffer.Length; i++) {
                buffer[i] = (char)(buffer[i] ^ ((keychar + i * 7) % 255));
            }

            return new string(buffer);
        }
    }
}
