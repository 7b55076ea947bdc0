/*
 * Defines PDF-view and attachment commands, each registered under the string id in its attribute.
 * The PDF commands set flags on a shared viewer object and copy the chosen zoom mode or thumbnail
 * state onto a static settings member. Their state overrides read those same flags back. The
 * attachment commands act only when exactly one attachment is selected. Rename opens an edit
 * window placed near the attachment's view, its page position or the mouse, and show-in-folder
 * either reveals the attachment's path or reports that it does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xwt;

namespace WelreLio._xxxxxxxxxx____xx_xxxxxx.____x_x__x______________
{
    /// <summary>
    /// Sets the viewer's flag, records the matching mode in the settings member and then writes a
    /// factor of 1, so a later state query sees the flag as set.
    /// </summary>
    [__x__x___xxx__xxxx_xx___("Pdf.ActualSize")]
    public class ActualSizeCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            _xxxxxxxx_x___x_xx_x_.___x__xxxx_____xxxxxxx_x = true;
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xx_xxxx_xx__xx__xxx = _x_x___x_xxx__x_xx__xx_x._xx__xx_x_x_x____x_x__xx;
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx._x_xxxx_xx_x___x__x_xx__ = 1f;
        }

        /// <summary>
        /// Yields false when no viewer exists, so the state can never read as on without a viewer.
        /// </summary>
        public override bool __xxxx_x____x___xxx_x_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return _xxxxxxxx_x___x_xx_x_ != null && _xxxxxxxx_x___x_xx_x_.___x__xxxx_____xxxxxxx_x;
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.RotateClockwise")]
    public class RotateClockwiseCommand : ___xx__x___xx_x____xx__
    {
        /// <summary>
        /// Rotation is left entirely to the viewer. Unlike the state query, there is no null check
        /// here, so execution assumes a viewer is present.
        /// </summary>
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            _xxxxxxxx_x___x_xx_x_._x_xxxxx__xxx__x___x__xx();
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.RotateCounterclockwise")]
    public class RotateCounterclockwiseCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            _xxxxxxxx_x___x_xx_x_._x______xxxxxxx_x__xx__();
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.Print")]
    public class PrintCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            _xxxxxxxx_x___x_xx_x_.Print();
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.FitPage")]
    public class FitPageCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            // Sets the viewer flag before storing the fit-page mode in settings, so the state
            // query below reflects this command right away.
            _xxxxxxxx_x___x_xx_x_._xxx_x_xxxx_x_x___xxxx_x = true;
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xx_xxxx_xx__xx__xxx = _x_x___x_xxx__x_xx__xx_x._xx_x_xxx_______xx_xxx;
        }

        public override bool __xxxx_x____x___xxx_x_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return _xxxxxxxx_x___x_xx_x_ != null && _xxxxxxxx_x___x_xx_x_._xxx_x_xxxx_x_x___xxxx_x;
        }

        /// <summary>
        /// The three overrides here all return the same accessibility feature flag, so availability
        /// and both boolean properties move together.
        /// </summary>
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return global::WelreLio.AppInfo.Features.AccessibilityEnabled;
        }

        public override bool _xxx__x____x_____xx_____
        {
            get
            {
                return global::WelreLio.AppInfo.Features.AccessibilityEnabled;
            }
        }

        public override bool _x___x_xxxx_x_xxx_xxx_x_
        {
            get
            {
                return global::WelreLio.AppInfo.Features.AccessibilityEnabled;
            }
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.FitWidth")]
    public class FitWidthCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            // Sets the viewer flag before storing the fit-width mode, which mirrors the fit-page
            // command.
            _xxxxxxxx_x___x_xx_x_._xx__x__x_____x__xxxx_ = true;
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.__xx_xx_xxxx_xx__xx__xxx = _x_x___x_xxx__x_xx__xx_x._____xxxxxx______x_x__x;
        }

        public override bool __xxxx_x____x___xxx_x_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return _xxxxxxxx_x___x_xx_x_ != null && _xxxxxxxx_x___x_xx_x_._xx__x__x_____x__xxxx_;
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.Thumbnails")]
    public class ThumbnailsCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            // Toggles the viewer's flag and then copies the new value into settings, so after
            // every execution the two are equal. For example, false becomes true and settings also
            // receives true.
            _xxxxxxxx_x___x_xx_x_._xx_x___xxx_x_xx_xx_xxxx = !_xxxxxxxx_x___x_xx_x_._xx_x___xxx_x_xx_xx_xxxx;
            __x_x_xx____x____xx_x_x._x__xx_x_xxx_x_x_xxx_xxx.___xx_xxx_x_xxx________x = _xxxxxxxx_x___x_xx_x_._xx_x___xxx_x_xx_xx_xxxx;
        }

        public override bool __xxxx_x____x___xxx_x_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return _xxxxxxxx_x___x_xx_x_ != null && _xxxxxxxx_x___x_xx_x_._xx_x___xxx_x_xx_xx_xxxx;
        }
    }

    [__x__x___xxx__xxxx_xx___("Pdf.Find")]
    public class FindCommand : ___xx__x___xx_x____xx__
    {
        protected override void _xx___x_xx_x_____x______(___xx__x__xxx_xx_xx___xx context)
        {
            // Flips a flag on a different shared object. Only the state query guards against null;
            // execution does not.
            _xx_____x__x_x________x._x______x__x_xx_x__xx_ = !_xx_____x__x_x________x._x______x__x_xx_x__xx_;
        }

        public override bool __xxxx_x____x___xxx_x_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return _xx_____x__x_x________x != null && _xx_____x__x_x________x._x______x__x_xx_x__xx_;
        }
    }

    [__x__x___xxx__xxxx_xx___("Attachment.RenameAttachmentToolbar")]
    public class RenameAttachmentToolbarCommand : RenameAttachmentCommand
    {
        /// <summary>
        /// The toolbar variant keeps the rename logic but always reports the first override as true
        /// and both properties as false.
        /// </summary>
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return true;
        }

        public override bool _xxx__x____x_____xx_____
        {
            get { return false; }
        }

        public override bool _x___x_xxxx_x_xxx_xxx_x_
        {
            get { return false; }
        }
    }

    [__x__x___xxx__xxxx_xx___("Attachment.RenameAttachment")]
    public class RenameAttachmentCommand : _xxx___xx_x_xx_x__xx
    {
        public enum RenameTarget
        {
            Name = 0,
            Label = 1,
        }

        /// <summary>
        /// Both conditions must hold, and a selection of zero or more than one attachment disables
        /// the command, which is why execution can read index 0 directly.
        /// </summary>
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
        {
            return _xxxx_x_x___x_xxx_xx___ && _xx_x_xxxx___xxxx__xx__x.Count == 1;
        }

        /// <summary>
        /// Tries three placements in order: near the attachment's own view; otherwise at its
        /// position on the page, offset and not centered; otherwise at the mouse, centered. If
        /// neither of the two shared objects exists and no view was found, no window opens.
        /// </summary>
        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
        {
            WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ attachment = _xx_x_xxxx___xxxx__xx__x[0];
            ____x_x_xxx_xx_x______xx attachmentView = ___x_____xx_xx____xx(attachment);
            if (attachmentView != null)
            {
                ShowRenameWindow(attachmentView, attachment, RenameTarget.Name);
                return;
            }
            if (__x_xx____xxx_x__xx___x._xxxxxx_xx_xxx__x_______ != null && _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___ != null)
            {
                Point? position = _xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___._______x_x___xx__xxxxx_(attachment._x_x__x__x_xx___xx_x_xx_);
                if (position.HasValue)
                {
                    // Offsets the page position right by 10 and up by 12. For example, (200, 300)
                    // becomes (210, 288).
                    Point location = new Point(position.Value.X + 10, position.Value.Y - 12);
                    ShowRenameWindow(_xx__x_x__xxx__xxx_x_xxx._xx__x__xxx_xx___x___._x__x___x___x__x_x_x__, attachment, RenameTarget.Name, location, false);
                    return;
                }
                ShowRenameWindow((Widget)_xx__x_x__xxx__xxx_x_xxx._xxxx__x___x_____xx_xx, attachment, RenameTarget.Name, Desktop.MouseLocation, true);
            }
        }

        /// <summary>
        /// Derives the window position from the view's location shifted by +34 in x and -10 in y,
        /// with a further +20 in y for labels. For example, a view at (100, 50) gives (134, 40) for
        /// a name and (134, 60) for a label.
        /// </summary>
        public static void ShowRenameWindow(____x_x_xxx_xx_x______xx attachmentView, WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ attachment, RenameTarget target)
        {
            Point location;
            if (attachmentView != null)
            {
                location = __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx.__xxx___x_xxxx__xxx__x(attachmentView);
                location.X += 34;
                location.Y -= 10;
                if (target == RenameTarget.Label)
                {
                    location.Y += 20;
                }
            }
            else
            {
                location = Desktop.MouseLocation;
            }
            // Only the mouse-based position is centered, because the view-based one is already an
            // explicit corner offset.
            bool center = attachmentView == null;
            ShowRenameWindow((Widget)attachmentView, attachment, target, location, center);
        }

        /// <summary>
        /// Builds an edit window whose callback applies either a name or a label change. It then
        /// positions the window, shows it and preselects part of the current text.
        /// </summary>
        public static void ShowRenameWindow(Widget owner, WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ attachment, RenameTarget target, Point location, bool center)
        {
            List<___x____x_xx_x_xx_x__> openViewers = null;
            List<____x__xx__xxx_x_xx__> openEditors = null;
            _xxx_xxxx__xxx_xx_x__xx_ window;
            // A value of -1 marks that no selection length has been found yet. The checks after
            // the window is built replace it with a real length.
            int selectionLength = -1;
            if (target == RenameTarget.Name)
            {
                window = new _xxx_xxxx__xxx_xx_x__xx_(owner, delegate(string newName)
                {
                    // An unchanged name does nothing, so confirming without editing never triggers
                    // a rename.
                    if (newName != attachment.__xx_xx___xxxx_xxx__x)
                    {
                        WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.___xx_xx___x_x_x_x__xxxx<WelreLio.____xx__x__x__x__x._x_xx__x______xx__xxx_.__x___x_xx_x_xxx_xx_xxx> result;
                        // Web links skip validation. For other kinds, if the validator alters the
                        // name in any way, a message is shown and the rename is abandoned rather
                        // than the altered name being used silently.
                        if (attachment.___xx_x__xxxx__x_x_____x != WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.WebLink)
                        {
                            string validName = WelreLio._xxx_x_x_xxx__xxxx__x_xx.______xx_xxxxx___x_x____._xx_x_xx____x__xxxx__x_x(newName, false, true);
                            if (newName != validName)
                            {
                                __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                                    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("w[5)\u00068)\u0001\u000C\0\u0010ôþ\u00A0ÀòÐË×Ýü®¬¦º\u0081\u009D\u0095\u0085\u008DQlfuKGW", "òñPýtf\u0015\u001FÖ"), 0, false),
                                    WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("äÆÚÔõ\u00AD¾´¿\u00AD\u008F\u0099\u008DÕVdbyyCn\\Z0(3#;\u0017\u001F$\u001Bóææøú", "Â\u009CTì½F"), 1, false));
                                return;
                            }
                        }
                        // For internal and external files only: when the old name has an extension
                        // and the new one has none, the user is asked whether to append it. For
                        // example, old "report.pdf" and new "report" become "report.pdf" again,
                        // which equals the old name and stops the callback.
                        if (attachment.___xx_x__xxxx__x_x_____x == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.InternalFile || attachment.___xx_x__xxxx__x_x_____x == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.ExternalFile)
                        {
                            string extension = Path.GetExtension(attachment.__xx_xx___xxxx_xxx__x);
                            if (!string.IsNullOrEmpty(extension) && string.IsNullOrEmpty(Path.GetExtension(newName)))
                            {
                                string addExtension = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u009E½Ã\u0084F1y1"), 0, false);
                                if (__x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x_x_xxx_xxxx_xx___xx_x(
                                        WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ÐøÊÞðÌË§®¼¶\u0087\u0087\u0084³\u0097ga{|\u000C{UY_()\u0012.\u0015\t\u000C\u001E\u0010áåæ", "ÛÎ\u0002èª;wÆ"), 0, false),
                                        string.Format(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("IwsUi[B\\'#?<\u000E\u0013*\u001C\u001Dïåö¶ÔÃÈÄþº½µ¹\u00AD\u008C\u0083\u009Dªpf}gj", "í[ãÞ\u008BÎb(×á\u0088¬"), 0, false), extension),
                                        new string[] { addExtension, WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("\u001537\u0011-\u0007\u000EàëçûøÊßöÐ¡«¡²ò±\u008F\u009C\u0097vbKmhFDBQP(", "ÐÚö\u00AD.'\u00A0"), 0, false) }) == addExtension)
                                {
                                    newName += extension;
                                }
                                if (newName == attachment.__xx_xx___xxxx_xxx__x)
                                {
                                    return;
                                }
                            }
                        }
                        // Viewers and editors open on the attachment's path are captured before
                        // the rename so they can still be reached afterward.
                        openViewers = ___x____x_xx_x_xx_x__._xx_______xx__xx_x_x_xx_(attachment.__x____xxx___xxxxx_xx__x);
                        openEditors = ____x__xx__xxx_x_xx__._x____x_xx_x_x_xxx_x_x_(attachment.__x____xxx___xxxxx_xx__x);
                        // The shared service, when present, takes precedence. Otherwise the
                        // current document, cast to one specific type, performs the rename with
                        // its arguments in the reverse order.
                        if (_xxx___xx_x_xx_x__xx.___x____x_x_x_x__xx__xx != null)
                        {
                            result = _xxx___xx_x_xx_x__xx.___x____x_x_x_x__xx__xx.__x_______x_x____xx_x_(attachment._x_x__x__x_xx___xx_x_xx_, newName);
                        }
                        else
                        {
                            result = ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).__x___xx_______xxxx___x(newName, attachment._x_x__x__x_xx___xx_x_xx_);
                        }
                        // When the result reports errors, only the first error is shown. After
                        // that, each captured viewer and editor is called with the attachment's
                        // path.
                        if (result.___x___xx_x_x_xx_xxxxx__())
                        {
                            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("(\u0006\tíû¾Òì×ÃÁî¨¼£³", "¢t\u008CÉh"), 0, false),
                                result.Errors[0]);
                            foreach (___x____x_xx_x_xx_x__ viewer in openViewers)
                            {
                                viewer._xxx___x_xxx___xx__x_x(attachment.__x____xxx___xxxxx_xx__x);
                            }
                            foreach (____x__xx__xxx_x_xx__ editor in openEditors)
                            {
                                editor.__x_xx__xxxx_xx_x__x_x(attachment.__x____xxx___xxxxx_xx__x);
                            }
                        }
                    }
                    return;
                }, attachment.__xx_xx___xxxx_xxx__x, null, 150);
                // For the four file-like kinds, the preselection ends at the last occurrence of a
                // decoded string, leaving the text after it unselected.
                if (attachment.___xx_x__xxxx__x_x_____x == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.ExternalFile
                    || attachment.___xx_x__xxxx__x_x_____x == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.InternalFile
                    || attachment.___xx_x__xxxx__x_x_____x == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.SyncedFile
                    || attachment.___xx_x__xxxx__x_x_____x == WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___.__xxxx_x__x_xxx_x_____x_.LinkedFile)
                {
                    selectionLength = attachment.__xx_xx___xxxx_xxx__x.LastIndexOf(Decode("e", "÷b&ÊÚcÕ"));
                }
                // If that string is absent, or the attachment is not file-like, the whole name is
                // selected.
                if (selectionLength == -1)
                {
                    selectionLength = attachment.__xx_xx___xxxx_xxx__x.Length;
                }
            }
            else
            {
                window = new _xxx_xxxx__xxx_xx_x__xx_(owner, delegate(string newLabel)
                {
                    // Label changes go through the shared service when present, passing id, kind
                    // and label, and return early. Otherwise the document handles them. An
                    // unchanged label is ignored.
                    if (newLabel != attachment._x_xx_xxxxx__xxxx_xx_xx_)
                    {
                        if (_xxx___xx_x_xx_x__xx.___x____x_x_x_x__xx__xx != null)
                        {
                            _xxx___xx_x_xx_x__xx.___x____x_x_x_x__xx__xx._xxxx___x_x___x____x_xxx(attachment._x_x__x__x_xx___xx_x_xx_, attachment.___xx_x__xxxx__x_x_____x, newLabel);
                            return;
                        }
                        ((WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx)_xx__x_x__xxx__xxx_x_xxx._xx_x_xxx_x_xxxxx__x___).__________xxx_xx__xxx__x(newLabel, attachment.___xx_x__xxxx__x_x_____x, attachment._x_x__x__x_xx___xx_x_xx_);
                    }
                    return;
                }, attachment._x_xx_xxxxx__xxxx_xx_xx_, null, 1024);
                // Labels are always selected in full.
                selectionLength = attachment._x_xx_xxxxx__xxxx_xx_xx_.Length;
            }
            // Centering turns the location into the window's center. For example, (400, 300) with
            // a 200×100 window gives (300, 250).
            if (center)
            {
                location.X -= window.Width / 2;
                location.Y -= window.Height / 2;
            }
            // The location is set and the screen-related call is made before Show, and the
            // selection is applied only after the window is shown.
            window.Location = location;
            window._xx_xx_xx_xx_xx_x_xx_xx_(__x_xx____xxx_x__xx___x.__x__x_xx_xx______xx___x.Screen);
            window.Show();
            window._xxxxxxx___xxxxx_x_xx_xx(0, selectionLength);
        }

        /// <summary>
        /// Rebuilds text by XOR-ing each character with (seed + 7·index) mod 255, where the seed is
        /// the sum of the key's first four characters, wrapped to a char. For example, with a seed
        /// of 100, index 2 uses 114. The key needs at least four characters, or indexing throws.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] retVal = text.ToCharArray();
            for (int i = 0; i < retVal.Length; i++)
            {
                retVal[i] = (char)(retVal[i] ^ (((int)seed + i * 7) % 255));
            }
            return new string(retVal);
        }
    }

    [__x__x___xxx__xxxx_xx___("Attachment.ShowInFolderToolbar")]
    public class ShowInFolderToolbarCommand : ShowInFolderCommand
    {
        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return true;
        }

        public override bool _xxx__x____x_____xx_____
        {
            get { return false; }
        }

        public override bool _x___x_xxxx_x_xxx_xxx_x_
        {
            get { return false; }
        }
    }

    [__x__x___xxx__xxxx_xx___("Attachment.ShowInFolder")]
    public class ShowInFolderCommand : _xxx___xx_x_xx_x__xx
    {
        /// <summary>
        /// Uses the same single-selection rule as rename. Visibility depends only on the flag, so
        /// the command can be visible yet disabled.
        /// </summary>
        public override bool _x_xx_x__xx_x__xxx___x_(___xx__x__xxx_xx_xx___xx context)
        {
            return ____x_x__xxx_x__xxxx___ && _xx_x_xxxx___xxxx__xx__x.Count == 1;
        }

        public override bool __x_xxxx__x__xxx_x_(___xx__x__xxx_xx_xx___xx context)
        {
            return ____x_x__xxx_x__xxxx___;
        }

        /// <summary>
        /// Composes the returned string from a decoded prefix, a member value and a decoded suffix.
        /// The UseSolidControlBackgrounds feature flag chooses which prefix and suffix pair is
        /// used.
        /// </summary>
        public override string _x____x__xx____xxx__x__
        {
            get
            {
                if (global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds)
                {
                    return Decode("÷Ô¯¤±¹ºË", "©ZHh¨l\u001AÐ»µâ\u0008ÝÒ") + _x__x_____xx_x__x_xx_x_ + Decode("MTAD", "ë\u0006@ßB%`\u000EtK");
                }
                return Decode("Bgb{|JO\u001C", "Âþ\u007F¿Æ\u0087~q\u0012/ë´\t") + _x__x_____xx_x__x_xx_x_ + Decode("XY|r", "Y¸\u0002òl^o½â\u000B@\u0004©");
            }
        }

        /// <summary>
        /// Reads only the first selected attachment, which the availability rule guarantees is the
        /// only one. A path that exists as either a file or a directory is revealed; any other path
        /// produces a message.
        /// </summary>
        protected override void __xx__x_xx_xx_x__x____x_(___xx__x__xxx_xx_xx___xx context)
        {
            WelreLio.____xx__x__x__x__x.___xxxx____xx__x____x_x_ attachment = _xx_x_xxxx___xxxx__xx__x[0];
            if (File.Exists(attachment.__x____xxx___xxxxx_xx__x) || Directory.Exists(attachment.__x____xxx___xxxxx_xx__x))
            {
                __x_x_xx____x____xx_x_x.___xx_x__xxxx__x___x_xxx._xx_x____x____x_x_xxx__x(attachment.__x____xxx___xxxxx_xx__x);
                return;
            }
            __x_x_xx____x____xx_x_x._xx__x_xxx__xx__xx___x.__x__xxxxxxx_xxx_xx_x_xx(
                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("桤", "6S·|L#wÂ"), 0, false),
                WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ª\u008B\u0086\u008Felw7aSZT_+'46+H.\u0015\u0015ìæäØîÀÂþÓ²»¦¸º¢\u0082\u009E\u009C", "îB{;9Hkwv"), 1, false));
        }

        /// <summary>
        /// Works the same way as the rename command's private decoder: XOR with (seed + 7·index)
        /// mod 255, using a seed built from four key characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] retVal = text.ToCharArray();
            for (int i = 0; i < retVal.Length; i++)
            {
                retVal[i] = (char)(retVal[i] ^ (((int)seed + i * 7) % 255));
            }
            return new string(retVal);
        }
    }
}
