/*
 * Wraps a notes editor view and its text component in an Xwt VBox, and exposes editing commands,
 * clipboard actions, colors, font and identifiers through the IIxlerioNotesEditor interface. Most
 * commands first test the caret line of the organizer with predicates on the text component and
 * return early if they match; otherwise they build a string and insert it at the caret through the
 * organizer. A value-changed handler is attached at most once, and is run at once when attached,
 * to parse text into items and apply them. A text-change handler removes a matched marker pair
 * after a delay and then forwards the event. Dispose detaches both handlers and disposes the
 * wrapper view.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Text;
using Ixlerio;
using Ixlerio._xx_xxxxxxxx__xxxx___xx;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______
{
    public partial class ____x_xx__xx____x__xxxx_ : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Wrapper view that receives focus, clipboard commands, the paste restriction and undo; it
        /// is disposed last in Dispose, through a null-conditional call.
        /// </summary>
        private readonly IIxlerioWrapperView ____xxx__xx_____x_x___xx;
        /// <summary>
        /// Always used after a cast to the nested `_xx_x___xx_xx____xx_xxx_` type; its nested
        /// members supply the text parsed at 31, the event the handler at 31 is attached to, and
        /// the value passed on at 373.
        /// </summary>
        public readonly __xxx_x__xxx_x____x_x___.__x_xx_x______x__x_x__x_ ____x___x_x__xx___xx_x__;
        /// <summary>
        /// Source of every Guid exposed by the read-only Guid properties near the end of the class.
        /// </summary>
        public readonly __xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._xxxx__x_x__x__x_x___x _xx_x_x_x____xxxx_xx_x_;
        /// <summary>
        /// Receives the current Guid each time it changes in the setter at 431, and a setting
        /// copied at 480.
        /// </summary>
        private __xxx_x__xxx_x____x_x___.____x_xx_x_x_xxx___x_xx._x_xx__x__x_x_x_x__xxx_x _xx_x______x__x___xxx___;
        /// <summary>
        /// Its lookup on the text is tried first at 39; the static parser runs only when this
        /// returns null.
        /// </summary>
        private _x_x_x_x___x__x_xx__xxx_ _x__xxx__xxxx___xx_xxxx;
        public readonly __xxxx______x_xxx_xx_ _x_x__x_xxx_xxx_x_xxx___;
        /// <summary>
        /// Notified at the end of every text-change event that is not consumed by the marker
        /// branch.
        /// </summary>
        private readonly _x_xx__xx_____xxx___x__x._x_x_x_xx____xx_xx_x.__xxxx_x_____x______xx _xx___x__x_xxxxxxx___xxx;
        /// <summary>
        /// Backing field of the Guid property at 425; written only through its private setter.
        /// </summary>
        private Guid _x_xx_xxxx_xxx_xxxxx__x;
        /// <summary>
        /// Gate for the cleanup at 483: when false that method only logs.
        /// </summary>
        private bool _xx__x__x_xx_____xx_xx_;
        /// <summary>
        /// Backing field of the private property at 459; write it through that property so the null
        /// transition flag stays in step.
        /// </summary>
        private _x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x ___x___xx__xxxx_x_x_x;
        /// <summary>
        /// True once the value-changed handler has been attached; it keeps the attach in 472 to one
        /// time and lets Dispose detach only what was attached.
        /// </summary>
        private bool ___xxx_xx____x____xx;
        private static readonly __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x.ILogger __xxx_x__x_x_xxxxx_x_x;

        public string _xx______xx__x__x_xx_x_ { get; }
        public IIxlerioOrganizer __x____x____xx__x_xxx__ { get; }
        public ___x_xx_xxx_x_x_x___x_x_ _x________xx_x_xxx____x { get; }

        /// <summary>
        /// Reads text from the nested source: blank text resets the organizer with a fresh empty
        /// instance; otherwise two parsers are tried in turn, and the first non-null result is
        /// applied and a notification raised. If both return null, a log entry ending with the raw
        /// text is written. Nothing happens while the nested member is null. The call at 477 runs
        /// this with a null sender.
        /// </summary>
        public void _x_x_x_x____xx_xxxxxx__(object sender, EventArgs e) {
            if (((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xx___xx____x__xxx_x_ != null) {
                string text = ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xx___xx____x__xxx_x_._____x_xx_x_xxxxx___x_x;
                // Whitespace-only text counts as blank here, so it resets instead of reaching
                // either parser.
                if (string.IsNullOrWhiteSpace(text)) {
                    __x____x____xx__x_xxx__._x_xxxxxxx_xx__xxxxx__(new __xx_xx__xxxx__x__xxxxx_(), false);
                    return;
                }

                var items = _x__xxx__xxxx___xx_xxxx._xxx_x__x__x____xx___x_(text);
                if (items == null)
                {
                    items = __xx_xx__xxxx__x__xxxxx_._xxxx_x___x_xxx___x___x(text);
                }

                if (items != null)
                {
                    __x____x____xx__x_xxx__._x_xxxxxxx_xx__xxxxx__(items, false);
                    // Both null-conditional links must be non-null for the notification to be
                    // raised; items are applied either way.
                    __xxxx_xxxx___x__xxx_xx_._x__xxx_xxx_x__xxx____x?.___xxxxx__x__xx_xx___x?._xxxxxxx__x_x_x___x___(this, EventArgs.Empty);
                    return;
                }

                __xxx_x__x_x_xxxxx_x_x._x___xxx__xxxxxxx____xx_(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                    _xxx_x__xx_xx__xxxxx_x_("½bc}}{\u0006Y[\u001B.&13~\u0011\u0004\u0016\u0017ä¨éäòÉ\u008BÁÜ´³§»»\u0090ÐÑ", "ÃiÃ\u000B'Ð\u00193") + text));
            }
        }

        public void _x___x_x__x__xx_xxxx_x_x()
        {
            // Captured once so that whichever branch formats the time, it uses the same local
            // instant.
            var t = DateTime.Now;
            string text;
            // The custom format from the stored setting is used only when the flag is on and the
            // check on that setting passes; any other case falls back to the helper with fixed
            // flag arguments.
            if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx._x_x_x_x__xx__xx______
                && __xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__._x_xxxxxxxxxx_x_xxx_x(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.______x__xx____xx____)) {
                text = t.ToString(__xxxxxx_x_x___x_xx___x._x_x_xx__xxxx___xx__xx__.___x_x__xxxx_x_xx_x_xxxx(_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.______x__xx____xx____));
            } else {
                text = _x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__._xxxx_x____x__x_x_xx__x_(t, false, true, true, true, false);
            }

            // When this organizer flag is false the text is inserted at the caret; when true, the
            // range between the caret and the second position is replaced.
            if (!__x____x____xx__x_xxx__._______x____xxx______)
            {
                __x____x____xx__x_xxx__._x___xxxx_xx___x_xxx__(text, out _, false);
                return;
            }

            __x____x____xx__x_xxx__._x_x_xxx__xxx____x_xx__x(text,
                __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx,
                __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__,
                out _, false);
        }

        /// <summary>
        /// Builds a grid of text: a prefix, then for each of rowPlusMinusButton rows,
        /// columnPlusMinusSpinButton cell pieces followed by a row terminator. For 2 columns and 3
        /// rows that is the prefix plus three times two cells and a terminator, ten appends. Zero
        /// or negative rows give only the prefix.
        /// </summary>
        public void _x_x_xx__x____xx____xxx_(int columnPlusMinusSpinButton, int rowPlusMinusButton)
        {
            // Either predicate on the caret line blocks the insert, so nothing is built for such
            // lines.
            if (_x________xx_x_xxx____x._______xxxx___xx_x_x_x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_)
                || _x________xx_x_xxx____x.__x_x__xxxx__x_x_x_xxxxx(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
            {
                return;
            }
            var textToSendToEditor = new StringBuilder();
            textToSendToEditor.Append(_xxx_x__xx_xx__xxxxx_x_("¯", "çügYe"));
            for (int row = 0; row < rowPlusMinusButton; row++) {
                for (int column = 0; column < columnPlusMinusSpinButton; column++) {
                    textToSendToEditor.Append(_xxx_x__xx_xx__xxxxx_x_("Â", ""));
                }

                textToSendToEditor.Append(_xxx_x__xx_xx__xxxxx_x_("u\u001A", ""));
            }
            string str = textToSendToEditor.ToString();
            // The caret is read before inserting, so the new caret is computed from the original
            // line and not from where the insert leaves it.
            var cs = __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx;
            __x____x____xx__x_xxx__._x___xxxx_xx___x_xxx__(str, out _, false);
            // The first constructor argument is the original caret line plus one and the second is
            // 1, so the caret lands on the next line with the value 1 in the second field.
            cs = new __x_____xx____x_x____x_(cs.___x__x_x_xx____x_x_x_x_ + 1, 1);
            __x____x____xx__x_xxx__._xxx__xx_xxx____xx(cs, false, false);
        }

        /// <summary>
        /// Resolves a service by type and passes it a callback; whatever text the callback receives
        /// is handed to the organizer, so the insert happens only when the service calls back.
        /// </summary>
        public void _xx_x_xxx_x___xx_x__xx()
        {
            if (_x________xx_x_xxx____x._______xxxx___xx_x_x_x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
            {
                return;
            }

            ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx._x___x__xx__x_xx_xxxxxx>()._x_xxx_xx_xx__xxxx_x___x(
                (text) =>
                {
                    __x____x____xx__x_xxx__.__x__xx_xx___x___xxxxx_x(text, false);
                });
        }

        /// <summary>
        /// Inserts a static value with a suffix. It gets one more prefix only when the caret's
        /// in-line offset, the field used as a substring index at 348, is above zero.
        /// </summary>
        public void __________x_xx()
        {
            if (_x________xx_x_xxx____x._______xxxx___xx_x_x_x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_)
                || _x________xx_x_xxx____x.__x_x__xxxx__x_x_x_xxxxx(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
            {
                return;
            }

            string absolutePath = ___x_xx_xxx_x_x_x___x_x_._xx__xx_xx_x_xxx__x___x_ + _xxx_x__xx_xx__xxxxx_x_("×", "");
            if (__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x > 0)
            {
                absolutePath = _xxx_x__xx_xx__xxxxx_x_("\u009C", "") + absolutePath;
            }

            __x____x____xx__x_xxx__._x___xxxx_xx___x_xxx__(absolutePath, out _, false);
        }

        /// <summary>
        /// Only the first caret-line predicate is checked here, unlike the method at 117, which
        /// checks both.
        /// </summary>
        public void ____xxxxx_x___x_xxx__xx()
        {
            if (_x________xx_x_xxx____x._______xxxx___xx_x_x_x(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_))
            {
                return;
            }

            string absolutePath = _xxx_x__xx_xx__xxxxx_x_("öý", "\u0013j[ùZdkÔÑÂÂ/)")
                + ___x_xx_xxx_x_x_x___x_x_._xxxxxx___xx__xx___x_xx_
                + _xxx_x__xx_xx__xxxxx_x_("ÓÚ", "³£\u0015\u008BEtÎá«");

            __x____x____xx__x_xxx__._x___xxxx_xx___x_xxx__(absolutePath, out _, false);
        }

        public void __x__xx_xxx_x_xx_x_x_x__()
        {
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xxx_xxxxx__x_xx_x_____();
        }

        /// <summary>
        /// Does nothing unless the static flag is on. It runs the organizer call at 160 when the
        /// organizer flag is off, then sends the text from 166 onward; if the flag is still off
        /// after that call, the text sent is empty.
        /// </summary>
        public void __x_x__x__x_xxxxx_x___xx()
        {
            if (!_xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__._xx__x_xxx_xxxx________x)
            {
                return;
            }
            if (!__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx) {
                __x____x____xx__x_xxx__.__xx__xxxx_x_xxxxx__xxx(false, false);
            }
            string text = _xx_x_xx_x_x_x_xx_xx__xx();
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.____x_x_xx___x_x___xxxx(text);
        }

        /// <summary>
        /// Returns an empty string, never null, both when the organizer flag is off and when the
        /// text component returns null.
        /// </summary>
        private string _xx_x_xx_x_x_x_xx_xx__xx()
        {
            if (!__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x____xx__x_xx__x_x_xxx)
            {
                return "";
            }
            var text = _x________xx_x_xxx____x.___xxx_x_x_x___x_xxxx___(
                __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x.__x_xxxxx_xxxxx___xx_xx,
                __x____x____xx__x_xxx__._xx____xxxxx__xx__x_x._x_x_x______xx____xxxx__,
                false);
            return text ?? "";
        }

        /// <summary>
        /// Copies one static setting to two targets: the nested member, only when it exists, and
        /// the organizer, only when the wrapper's flag read by the property at 387 is true.
        /// </summary>
        public void _x___xx_x___xx___xxx_x__()
        {
            if (_x_x__x_xxx_xxx_x_xxx___.____x_x_x___xxx_x_ != null)
            {
                _x_x__x_xxx_xxx_x_xxx___.____x_x_x___xxx_x_._______x_x_xx_x_xxxx_x = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x___xxx_x__xx__x_x;
            }

            if (_xxx_x__x_xx______x__xxx)
            {
                __x____x____xx__x_xxx__.__xx__x___x____x__xx____ = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x___xxx_x__xx__x_x;
            }
        }

        public void SetFocus() {
            ____xxx__xx_____x_x___xx._xxx_xxx_x_x_xxx___x__x_();
        }

        public bool Sensitive
        {
            get { return _x________xx_x_xxx____x._x___x__xxx_x__xx_xx_xx_; }
            set { _x________xx_x_xxx____x._x___x__xxx_x__xx_xx_xx_ = true; }
        }

        /// <summary>
        /// Pasting images and files is blocked only when the setting flag is on and the clipboard
        /// holds neither image nor URI data. The result always goes to the wrapper with a second
        /// setting, and the method always returns true.
        /// </summary>
        public bool __xxx__xxx__x___xxx_xxxx()
        {
            bool dontAllowPastingImagesAndFiles = false;
            if (_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x_x____x__xxxx_xx__ &&
                !Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image) &&
                !Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri)) {
                dontAllowPastingImagesAndFiles = true;
            }

            ____xxx__xx_____x_x___xx._x_xx________x___xx_x_(dontAllowPastingImagesAndFiles, _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.____xx__xxxxxxxx_x_x);
            return true;
        }

        /// <summary>
        /// Same as 202 but the block depends only on the setting flag being off, with no clipboard
        /// check.
        /// </summary>
        public bool ________xxx___xxx_xx_x_x()
        {
            bool dontAllowPastingImagesAndFiles = false;
            if (!_xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.__x__x_x____x__xxxx_xx__)
            {
                dontAllowPastingImagesAndFiles = true;
            }

            ____xxx__xx_____x_x___xx._x_xx________x___xx_x_(dontAllowPastingImagesAndFiles, _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.____xx__xxxxxxxx_x_x);
            return true;
        }

        /// <summary>
        /// A non-empty string property routes the command to a service message; an empty or null
        /// one sends it to the wrapper directly. Always returns true.
        /// </summary>
        public bool __xxx___x__x_x___x_x___()
        {
            if (!string.IsNullOrEmpty(_xx______xx__x__x_xx_x_))
            {
                ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx._xxx__x_xx____xxx_xxx_x>()._____xx______xx_xx___
                    (new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x__x_xxx_xxxx___xx__x__));
            }
            else
            {
                ____xxx__xx_____x_x___xx._xx__xxx__xx_xxx__xxx_x_();
            }
            return true;
        }

        /// <summary>
        /// Same routing as 227, with Redo as the wrapper command when the string property is null
        /// or empty.
        /// </summary>
        public bool _x__xxx___x___x__xxxx()
        {
            if (!string.IsNullOrEmpty(_xx______xx__x__x_xx_x_))
            {
                ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx.___xxx_xxxxx_____xx___>()._____xx______xx_xx___
                    (new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x__x_xxx_xxxx___xx__x__));
            }
            else
            {
                ____xxx__xx_____x_x___xx.___xx_x______x__xx_(_xx_xx_xx___xx__x_x_x.Redo);
            }
            return true;
        }

        /// <summary>
        /// Paste goes through only when the text component's flag allows it; Cut and Copy below
        /// have no such guard.
        /// </summary>
        internal void _xx__xx______x__x_()
        {
            if (!_x________xx_x_xxx____x._x_xx_x__xxx__xxx___)
            {
                return;
            }
            ____xxx__xx_____x_x___xx.___xx_x______x__xx_(_xx_xx_xx___xx__x_x_x.Paste);
        }

        /// <summary>
        /// Paste special is guarded by a flag on the organizer's nested object, not by the text
        /// component flag used at 257.
        /// </summary>
        internal void _x_x__xxxx__xxx_x_x_()
        {
            if (!__x____x____xx__x_xxx__._xx__xxx_____x_x__xxx__x._x_xx_x__xxx__xxx___)
            {
                return;
            }
            ____xxx__xx_____x_x___xx.___xx_x______x__xx_(_xx_xx_xx___xx__x_x_x.PasteSpecial);
        }

        internal void __x_x_x__xxx_xxxx__xxx_x()
        {
            ____xxx__xx_____x_x___xx.___xx_x______x__xx_(_xx_xx_xx___xx__x_x_x.Cut);
        }

        internal void _xxxxx_x_____x_xxxx_xx__()
        {
            ____xxx__xx_____x_x___xx.___xx_x______x__xx_(_xx_xx_xx___xx__x_x_x.Copy);
        }

        public bool _xxxx_x_x___x__x_xxx_x_ =>
            _x________xx_x_xxx____x._x___xx__x_x___xx_xx____;

        public bool ___xx___xx_x_x_xx___xxx_ =>
            _x________xx_x_xxx____x._x_xx__x___x_x__x_xx_x;

        public void _x_xxx____x_xx__xx__x___()
        {
            __x____x____xx__x_xxx__._xxxx_x_x_x_xx_x____xxx_();
        }

        public void _x__xxx_xxxxxxx_xxx__xx_()
        {
            __x____x____xx__x_xxx__.___x__xxx_xxx______x____();
        }

        /// <summary>
        /// Moves to the document start and then to the document end with the second argument true;
        /// the order matters because the second move starts from where the first left off. A
        /// selection built from the organizer's positions is then applied, and the method always
        /// returns true.
        /// </summary>
        public bool _x_x______xxxxxx_______()
        {
            __x____x____xx__x_xxx__._xxx__xx_xxx____xx(___x_xxxx____xxx_xxx__x.DocumentStart, false, false);
            __x____x____xx__x_xxx__._xxx__xx_xxx____xx(___x_xxxx____xxx_xxx__x.DocumentEnd, true, false);
            var selection = new __x____x___xxxx_x___x_xx();
            selection._x_x___xxx__x_xxx_x_xx_(__x____x____xx__x_xxx__._xx____xxxxx__xx__x_x);
            selection._xx___xxx__x___x___x_xx_();
            __x____x____xx__x_xxx__.___xxxx_xx___x__xx___x(new __x__x_xxxx____xxx____(selection), false);
            return true;
        }

        public void _x___xxxxxx___x__x_xxx_(bool value)
        {
            _x_x__x_xxx_xxx_x_xxx___._x_xxxxxx_xxxxxx_x_x_x_(value);
        }

        /// <summary>
        /// Both accessors convert through a pair of helpers between Xwt colors and the organizer's
        /// color type.
        /// </summary>
        public Xwt.Drawing.Color TextColor
        {
            get => __xx____x___xxx____x_xx._____x____x_______xx_(__x____x____xx__x_xxx__._xx_xx__xxxxxxxxx____.__xx__x_x__xx_x_x_xx___);
            set => __x____x____xx__x_xxx__._xx_xx__xxxxxxxxx____.__xx__x_x__xx_x_x_xx___ = __xx____x___xxx____x_xx.________xx_xxx__xxxxx__x(value);
        }
        public Xwt.Drawing.Color BackgroundColor
        {
            get => __xx____x___xxx____x_xx._____x____x_______xx_(__x____x____xx__x_xxx__._xx_xx__xxxxxxxxx____.__xx__xxx_xxx__x_x_x_xx_);
            set => __x____x____xx__x_xxx__._xx_xx__xxxxxxxxx____.__xx__xxx_xxx__x_x_x_xx_ = __xx____x___xxx____x_xx.________xx_xxx__xxxxx__x(value);
        }

        /// <summary>
        /// The getter rebuilds a font from the stored family name and size; the setter casts the
        /// double size to float, so precision beyond float is lost.
        /// </summary>
        public Xwt.Drawing.Font Font {
            get
            {
                return Xwt.Drawing.Font.FromName(__x____x____xx__x_xxx__.__x_xxxxx____xxxx___x__x).WithSize(__x____x____xx__x_xxx__.____x_xx_x____x____x_xx);
            }
            set
            {
                __x____x____xx__x_xxx__.__x_xxxxx____xxxx___x__x = value.Family;
                __x____x____xx__x_xxx__.____x_xx_x____x____x_xx = (float)value.Size;
            }
        }

        /// <summary>
        /// Text-change handler, detached in Dispose. The marker length is 2 or 1 by the organizer
        /// flag. The branch is taken only when the change length equals that length, the in-line
        /// offset is at least that length, and the line lookup matches the Guid at 410.
        /// </summary>
        private void __x__xxxxx_______x_xx(object sender, __xxxx_x__xxx_xxxx_xx___ e)
        {
            int markerLength = __x____x____xx__x_xxx__._______x____xxx______ ? 2 : 1;
            if (e.___xxx___x___x_x_xxxx == markerLength
                && e._x_x_x__xxxxxx_x_xx_x_x.________xxx_x__x___xx__x > markerLength - 1
                && _x________xx_x_xxx____x._xx_x__xx_____x_x_x_____(e._x_x_x__xxxxxx_x_xx_x_x.___x__x_x_xx____x_x_x_x_) == __x__xx__x____x_xx___x_x)
            {
                string line = _x________xx_x_xxx____x._xx__xx________x______(e._x_x_x__xxxxxx_x_xx_x_x.___x__x_x_xx____x_x_x_x_);
                try
                {
                    // Reads 2 × markerLength characters starting markerLength before the offset;
                    // for length 2 and offset 5 that is Substring(3, 4). A line shorter than
                    // offset plus markerLength makes Substring throw, and that is logged below.
                    string marker = line.Substring(e._x_x_x__xxxxxx_x_xx_x_x.________xxx_x__x___xx__x - markerLength, markerLength * 2);
                    if (!__x____x____xx__x_xxx__._______x____xxx______ && marker == _xxx_x__xx_xx__xxxxx_x_("ª£", "ø\u008978")
                        || __x____x____xx__x_xxx__._______x____xxx______ && marker == _xxx_x__xx_xx__xxxxx_x_("5++%", ""))
                    {
                        // The removal runs later through a scheduled callback given 50. It
                        // replaces the range from markerLength before to markerLength after the
                        // change position with an empty string, collapses the caret to the start
                        // and sends a message.
                        ___xxxxx_xxxxxx_x_xxx___.____x_xxxx__xx__x_xxxx_x(50, () =>
                        {
                            var start = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(e._x_x_x__xxxxxx_x_xx_x_x, -markerLength);
                            var end = __x_____xx____x_x____x_._x___xxx____x__xxx_x____(e._x_x_x__xxxxxx_x_xx_x_x, markerLength);
                            __x____x____xx__x_xxx__._x_x_xxx__xxx____x_xx__x("", start, end, out _, false);
                            __x____x____xx__x_xxx__.__xxxx__x__x__x_xx__xx_x(start, start, false);
                            ___x_xx_xxx_x_x____x_x_x.__x__xx_______x_xxxxxxx_<_xxx_xx_x_xx__xxx__x__xx._xxx_x_xxxxx_xx____x___x>()._____xx______xx_xx___
                                (new _x___xx____xxx_x___xxx__(_xxx_____x__xxx_x__xxxx_._x__x_xxx_xxxx___xx__x__));
                            return false;
                        });
                    }
                    // Whenever the branch is entered and no exception occurs, the event is not
                    // forwarded at 372, even if the marker did not match.
                    return;
                }
                catch (Exception ex)
                {
                    __xxx_x__x_x_xxxxx_x_x._x___xxx__xxxxxxx____xx_(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        _xxx_x__xx_xx__xxxxx_x_("ü¸¤«¥¨\u008A\u0085\u009FØwogyy\u0003F^WT/#3{\u0004\u0006\u0002W\nüüöþ\u0081ÜÊÎÉþë", "\u001BlMä^HkÏ") + ex.Message));
                }
            }

            // Reached only when the marker branch was skipped or threw; subscribers then get the
            // event first and the notifier second.
            _x___x__x_xxxx________?.Invoke(this, e);
            _xx___x__x_xxxxxxx___xxx.__x_xxx__x__xxxxx_xx_(((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).____x_x___x__x_xx___x_xx.___x__x___x_xxxxxx_x__x_);
        }

        /// <summary>
        /// Runs the cleanup at 483 with imports enabled, detaches the value-changed handler only if
        /// 472 attached it, calls the base Dispose, detaches the text-change handler and disposes
        /// the wrapper last.
        /// </summary>
        protected override void Dispose(bool disposing) {
            ___x____xx___x_x_xx__xx_(false);
            if (___xxx_xx____x____xx) {
                ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx______x_x_x__x_xxx._xxxxx_x_____xxxxx_x__ -= _x_x_x_x____xx_xxxxxx__;
            }

            base.Dispose(disposing);
            _x________xx_x_xxx____x._x_xxx__x_x__x___xx_x__x -= __x__xxxxx_______x_xx;
            ____xxx__xx_____x_x___xx?._xx_x_x__xx_xx_xx__xxx_x();
        }

        public bool _xxx_x__x_xx______x__xxx {
            get {
                return ____xxx__xx_____x_x___xx._x___xx_xx__xx_xx_xxx_xx;
            }
        }

        public bool HasFocus => ____xxx__xx_____x_x___xx.____x___x__xxx_x__x_x__;

        /// <summary>
        /// Zero lines counts as empty, more than one line as not empty, and a single line only when
        /// its text has zero length.
        /// </summary>
        public bool __x___x__x_x_x__xxx_xxx {
            get {
                int lineCount = _x________xx_x_xxx____x.__x__xx_x_____xx_x_x_x__;
                if (lineCount == 0)
                {
                    return true;
                }
                if (lineCount > 1)
                {
                    return false;
                }
                return _x________xx_x_xxx____x._xx__xx________x______(0).Length == 0;
            }
        }

        public Guid __x__xx__x____x_xx___x_x => _xx_x_x_x____xxxx_xx_x_.__x___x___xxxxxx___x_x__;
        public Guid _x_x_____xxxxx___xx___x_ => _xx_x_x_x____xxxx_xx_x_._x_xxxxx_xxx_x_x__x__x__;
        public Guid _xx__x_x__x__x_x_xxx__x_
            => _xx_x_x_x____xxxx_xx_x_._xxx_xxxxxx_xxx__xx_x___;
        public Guid __xx__xx___xx__xxxxx_x_
            => _xx_x_x_x____xxxx_xx_x_.__x_x_xxx__xx__x__x_xxx_;
        public Guid __x_x_x____x_xxxx____xxx
            => _xx_x_x_x____xxxx_xx_x_._____xxxx_xxxxxx__x__xx_;
        public Guid ___xxx__xxxx_x___x_x__x_
            => _xx_x_x_x____xxxx_xx_x_.______xxxx_x_x___xx_x_x;
        public Guid __x___xxx___xxxxxxxx_x
            => _xx_x_x_x____xxxx_xx_x_._x____xx_x_x_x_xx_xxx___;
        public Guid _x_xx_x___xxxxx____xx___
            => _xx_x_x_x____xxxx_xx_x_._x_xxxx___xx_xx_xxx_x_x;

        public Guid _xxxxxx__xx_xx__x_____
        {
            get
            {
                return _x_xx_xxxx_xxx_xxxxx__x;
            }
            // The new Guid is stored and pushed on only when it differs, so setting the same value
            // twice notifies nothing.
            private set
            {
                if (value != _x_xx_xxxx_xxx_xxxxx__x)
                {
                    _x_xx_xxxx_xxx_xxxxx__x = value;
                    _xx_x______x__x___xxx___.______xx_x___x__x___xx_x = _x_xx_xxxx_xxx_xxxxx__x;
                }
            }
        }

        public _x_xx__xx_____xxx___x__x.____xx__xxxx__x__x_xx_x.__x___x_xxxx_xx_xx____x_._____x__xx___x_x_x___x _xxxxxxx_____x_xxxx____x { get; private set; }

        public bool __x_xx_xxx_xxx_x___xxx_x {
            get {
                // True only when a non-empty Guid is set and the object behind 459 is null.
                return _xxxxxx__xx_xx__x_____ != Guid.Empty && ___x_xx___xxxx_xxxxx_x_x == null;
            }
        }

        /// <summary>
        /// Null while the object behind 459 is null; otherwise that object's Guid.
        /// </summary>
        public Guid? _xxx___x_____x__x______ {
            get {
                if (___x_xx___xxxx_xxxxx_x_x == null)
                {
                    return null;
                }
                return ___x_xx___xxxx_xxxxx_x_x._xx_xx__xx_xxx_________;
            }
        }

        private _x_xx__xx_____xxx___x__x._xxxx_x_x_x___xxxx_xxx_x ___x_xx___xxxx_xxxxx_x_x {
            get {
                return ___x___xx__xxxx_x_x_x;
            }
            set {
                // The flag is written only on null to non-null or non-null to null changes, true
                // when the new value is null; swapping one non-null value for another leaves it
                // unchanged.
                if (___x___xx__xxxx_x_x_x == null && value != null || ___x___xx__xxxx_x_x_x != null && value == null) {
                    _x_x__x_xxx_xxx_x_xxx___._x_x_xx_x__xxx_xxxxx___ = value == null;
                }

                ___x___xx__xxxx_x_x_x = value;
            }
        }

        /// <summary>
        /// Attaches the value-changed handler once, and only when its event source exists, so a
        /// later call retries if the source was null. The handler is then run at once so the
        /// current text is applied. The setting copy at 480 runs on every call.
        /// </summary>
        private void _xx__xx__xxx__xx__xx_xx() {
            if (!___xxx_xx____x____xx && ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx______x_x_x__x_xxx != null) {
                ___xxx_xx____x____xx = true;

                ((__xxx_x__xxx_x____x_x___._xx_x___xx_xx____xx_xxx_)____x___x_x__xx___xx_x__).__xxx______x_x_x__x_xxx._xxxxx_x_____xxxxx_x__ += _x_x_x_x____xx_xxxxxx__;
                _x_x_x_x____xx_xxxxxx__(null, EventArgs.Empty);
            }

            _xx_x______x__x___xxx___._x___xxx_xx_x_x_________ = _xx__xx__x_x_xxx_xx_x_x_._x_x_xx__x_xxxxxxx___xx.___x_xx_xxxxx_xx_xxx_x;
        }

        /// <summary>
        /// When the gate is on, the organizer import is skipped if doNotImportRecentChecks is true,
        /// then five calls run in fixed order. When the gate is off, only a log entry is written.
        /// </summary>
        internal void ___x____xx___x_x_xx__xx_(bool doNotImportRecentChecks = false) {
            if (_xx__x__x_xx_____xx_xx_) {
                if (!doNotImportRecentChecks) {
                    __x____x____xx__x_xxx__.__xx__x_x_x__x____xx();
                }

                _xxx_xxxxxxxxx_xxxxx___x();
                __xxxxxx_xx___xx_xx___xx();
                _x_x___x_xx_xxx_xxx_x__x();
                __xx__xxx_xxxx_xx___xxx();
                _xx_x_x_x____xxxx_xx_x_.__x_xx___xx__xxx___x___();
                return;
            }

            __xxx_x__x_x_xxxxx_x_x._x___xxx__xxxxxxx____xx_(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                _xxx_x__xx_xx__xxxxx_x_("jDF\u00193&8<2\u0004J\u001F\u0017\u000Bãþ´èËÇÓÒ\u009E±¤¶£Á\u008C\u0086\u0092Ýkcg:GAA_N,k>6\u0001\u0003\u0007\u001B\u001B\u00AD", "%17\u0096u¤]")));
        }

        public bool ___x__x_x_xxxx__x_x___ {
            get;
            private set;
        }
    }
}
