/*
 * Part of a notes editor widget that inserts generated text such as a date, a table skeleton, a
 * line or a wrapped value at the caret through the inner editor object `__x____x_____x_xx__x_x`.
 * It reads caret, line and selection state from the document `__x__xx__x__xxx____xx` and forwards
 * commands to `____xxx_x_x_x___xxxx_xxx`. A text-change handler watches for a typed marker pair;
 * after a deferred call it deletes the pair and sends a message, otherwise it forwards the change
 * to its own subscribers. The flag `_xx__xxx____xxxx_____x_` makes sure `_x______x_x_x_x_xxxx_x_x`
 * is attached at most once in `___xxx_xxx_x____xxx_____` and detached in Dispose only if it was
 * attached.
 */
using Ixlerio;
using System.Text;
using Xwt.Drawing;
using System;
using Xwt;
using System.Linq;
using WelreLio.____xxxxx_x_x__x_x___;
using WelreLio.____xxxxx_x_x__x_x___._xx__x__xx____xxx__x___;
using WelreLio._x__xx_xxx___x_xxxxx__xx;
using Ixlerio.__x__x_xx__xx___x_x__xx;
using Ixlerio._xxxxxx_xxxxx_xx_xx;
using System.Collections.Concurrent;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using System.Xml.Serialization;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public partial class _xx__x_x__xxx___x_xxxxxx : Xwt.VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Rebuilds what the editor shows from the current item's link text. Empty text loads a
        /// fresh `_xx_xx_xxxx__x___x__xx_x`. Other text is resolved by two lookups, and a found
        /// result is loaded and an event raised. It is also called directly with a null sender from
        /// `___xxx_xxx_x____xxx_____`, so it must not depend on `sender`.
        /// </summary>
        public void _x______x_x_x_x_xxxx_x_x(object sender, EventArgs e)
        {
            // With no current item, nothing is loaded or logged.
            if (_xxxxxxx___x_x_xxx___x_.__xx_x___x__xxxxxxx__ != null)
            {
                string linkText = _xxxxxxx___x_x_xxx___x_.__xx_x___x__xxxxxxx__._xx_x__x_x_____xxx_x___x;

                if (string.IsNullOrWhiteSpace(linkText))
                {
                    __x____x_____x_xx__x_x.___xx_x_x_x_xx_xxx(new _xx_xx_xxxx__x___x__xx_x(),
                        false);
                }
                else
                {
                    // The first lookup wins; the `__xxxx___x____xx_xxxx_xx` fallback runs only
                    // when it returns null.
                    var handle = ___xxxxxxx_x_x_x___x._____xx__xx__x_x_x_x_xx_(linkText) ??
                                 _xx_xx_xxxx__x___x__xx_x.__xxxx___x____xx_xxxx_xx(linkText);

                    if (handle != null)
                    {
                        __x____x_____x_xx__x_x.___xx_x_x_x_xx_xxx(handle, false);

                        // The null-conditional chain raises the event only when both intermediate
                        // objects exist.
                        _x_xxx_xxx___xx___xxxxx_._xx______x_x_x__xx_x___?.___x___xxx_____xxxxx__?._x____x_x__xxx_x___x___x(this, EventArgs.Empty);
                    }
                    else
                    {
                        // An unresolved link is logged together with its text, and the editor
                        // content is left as it was.
                        _x___xx_____xx___x_x_x_x._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                            ___xx_xx___x_xx_xx_xx__x("ª\u0092\u0093nlt7jJ\u000C_U ,o\"5\u0001\u0006\u0017Yæõáø¼ÐÏÅÌÖ¨ª§áÂ", "Ï·\u0006_E\u008E¿%") + linkText));
                    }
                }
            }
        }

        /// <summary>
        /// Inserts the current local date and time as text, either at the caret or in place of the
        /// current selection range.
        /// </summary>
        public void _x_x_xxxxx_x__x_x__x_xx_()
        {
            var now = DateTime.Now;
            string dateText;

            // The custom format is used only when the setting is on and the format passes the
            // check. DateTime.ToString throws FormatException on an invalid format string, so a
            // failing one goes to the helper instead.
            if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxxxxx_xxxxxxxx__xxx && ____xxxxxx_x__xx________.__xxxxxx_xx____x_xxxxx(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxx____x__xxx_x____x_))
            {
                dateText = now.ToString(
                    ____xxxxxx_x__xx________.___xx___x_x_x_xxx_____(___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xxx____x__xxx_x____x_));
            }
            else
            {
                dateText = _xxxx_x_x__xx_x___x____.____xxx__x__x__xxx____xx(now, false, true, true, true, false);
            }

            bool inserted;

            // This mode flag also sets the marker length in `_xxxxxx__xxx__xx_xx`, which is 2 when
            // it is set and 1 otherwise.
            if (!__x____x_____x_xx__x_x._x____x__xx_x__x_x_x___)
            {
                __x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(dateText, out inserted, false);
                return;
            }
            
            // Replaces the span between the caret position and the other selection position with
            // the date, rather than inserting it.
            __x____x_____x_xx__x_x.______x__xx_xx_____xxx(dateText, __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_,
                __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, out inserted, false);
        }

        /// <summary>
        /// Builds a rows-by-columns table skeleton as text and inserts it at the caret. Each row is
        /// `columns` cell pieces followed by a row terminator, after one leading piece. For
        /// example, columns=3 and rows=2 gives the leading piece, 3 cells, a terminator, 3 cells
        /// and a terminator. With rows=0 only the leading piece is inserted.
        /// </summary>
        public void ___xxxx_x___xx_xxxxxxxx(int columns, int rows)
        {
            // Insertion is refused when the caret's line passes either of the two document checks.
            if (__x__xx__x__xxx____xx.__x__xx_xxxx__xx_xx_xxx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx) ||
                __x__xx__x__xxx____xx.___xxxxx_x__x__x_xx__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                return;
            }
            
            var builder = new StringBuilder();
            builder.Append(___xx_xx___x_xx_xx_xx__x("7", "añÙ\u0010\u0017¢ÀÒ¥¨"));

            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    builder.Append(___xx_xx___x_xx_xx_xx__x("í", "»\u0091ª\u0099*MÝ"));
                }

                builder.Append(___xx_xx___x_xx_xx_xx__x("\u0088ñ", ";\u0084Åo\nê{Wº7\u008Eò"));
            }

            string tableText = builder.ToString();
            // Captured before the insert, so the caret move below is relative to the line where
            // the table starts and not to where insertion leaves the caret.
            var position = __x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_;
            bool inserted;
            __x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(tableText, out inserted, false);
            position = new _xxxx__xxxx_x_xxx_xxx___(
                position._x_____x_xxxxxxxxx____xx + 1, 1);
            __x____x_____x_xx__x_x.__xxx_x___x_x__xxxxx__(position, false, false);
        }

        /// <summary>
        /// Resolves an object of the given type from the container and hands it a callback. Any
        /// string that callback later receives goes to the editor's `__x__x_x_x_x__xxxx_xx_x_`.
        /// Only the first document check guards this.
        /// </summary>
        public void __xx__xx_xx__xx___x_x__x()
        {
            if (__x__xx__x__xxx____xx.__x__xx_xxxx__xx_xx_xxx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                return;
            }

            ___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.__x__x__xx__x___x___xxxx>()._x____xx___x_x__x______x(
                delegate(string text)
                {
                    __x____x_____x_xx__x_x.__x__x_x_x_x__xxxx_xx_x_(text, false);
                });
        }

        /// <summary>
        /// Inserts a static string plus a suffix as one piece of text, guarded by both document
        /// checks like the table insert.
        /// </summary>
        public void __x_xxx____x_xx_xx_xxxxx()
        {
            if (__x__xx__x__xxx____xx.__x__xx_xxxx__xx_xx_xxx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx) ||
                __x__xx__x__xxx____xx.___xxxxx_x__x__x_xx__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                return;
            }

            var lineText = _xxxxx_x_x_____xx__x_xx._x__xxxx__x_xx_xx_xxx_xx +
                           ___xx_xx___x_xx_xx_xx__x("q", "\u008A]*iídC\u0093");

            // An extra leading piece is added only when the caret is past column 0; at column 0
            // the text goes in unchanged.
            if (__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_x_xxx__xx__xx___x____ > 0)
            {
                lineText = ___xx_xx___x_xx_xx_xx__x("ç", "cß \u008A÷ù") + lineText;
            }

            bool inserted;
            __x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(lineText, out inserted, false);
        }

        /// <summary>
        /// Wraps the static value `_xx_xx_x_x___x___x_xx_x` between two fixed pieces and inserts
        /// the result at the caret.
        /// </summary>
        public void __xxx_x___x__x_x__x____x()
        {
            if (__x__xx__x__xxx____xx.__x__xx_xxxx__xx_xx_xxx(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_._x_____x_xxxxxxxxx____xx))
            {
                return;
            }

            string text = ___xx_xx___x_xx_xx_xx__x("\u0084\u0083", "") + _xxxxx_x_x_____xx__x_xx._xx_xx_x_x___x___x_xx_x +
                          ___xx_xx___x_xx_xx_xx__x("~E", "R\u00866K×{");

            bool inserted;
            __x____x_____x_xx__x_x.__x__x__x__xx_x__xxx___(text, out inserted, false);
        }

        public void __xx__x__x_xx____x__x_()
        {
            ___xxxx_x_x_xx__x_____x.Platform.___xxxx_xxxx__xx__x___x_();
        }

        /// <summary>
        /// Does nothing unless the platform flag is set. With no selection it first calls
        /// `_xx_xx_xxxx___x__x__(false, false)` on the editor, then passes the selected text to the
        /// platform.
        /// </summary>
        public void _____x_x__xxxx___xxxx_()
        {
            if (!___xxxx_x_x_xx__x_____x.Platform._x_____x_x_x__xx__xxx_x)
            {
                return;
            }

            if (!__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                __x____x_____x_xx__x_x._xx_xx_xxxx___x__x__(false, false);
            }

            // If there is still no selection at this point, the helper returns "" and an empty
            // string is passed on.
            string selectedText = _x___x_xx___xxx_xx__x_x();

            ___xxxx_x_x_xx__x_____x.Platform.____xx_xx_x__x__xxx_x__x(selectedText);
        }

        /// <summary>
        /// Never returns null: "" is returned both when nothing is selected and when the document
        /// returns null for the range.
        /// </summary>
        private string _x___x_xx___xxx_xx__x_x()
        {
            if (!__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.___x______xx__xxx____xx_)
            {
                return "";
            }

            string selectedText = __x__xx__x__xxx____xx._xx___x_______x____x__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_.__xxx__x__xx_x___x___x_,
                __x____x_____x_xx__x_x._x_____xx____xxxx_xx_._x_xx__x__xxxxx_xx___x_x, false);

            if (selectedText == null)
            {
                return "";
            }

            return selectedText;
        }

        /// <summary>
        /// Copies one setting value to two places: to `_____xxxx__xx__x_x_xx_` when it exists, and
        /// to the editor when `_xx__x_xx__x_x_x_xxxx_` (read from `____xxx_x_x_x___xxxx_xxx`) is
        /// true.
        /// </summary>
        public void _x___xxx__xxxx_xx__xx_x()
        {
            if (_x_x__x__x__x_xxxx_xx___._____xxxx__xx__x_x_xx_ != null)
            {
                _x_x__x__x__x_xxxx_xx___._____xxxx__xx__x_x_xx_.__x_x___xxxx_xxxxx___xx_ =
                    ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xx_x___xx_xxx_xxx_;
            }

            if (_xx__x_xx__x_x_x_xxxx_)
            {
                __x____x_____x_xx__x_x.____xx____x____xx__xxx__ =
                    ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._x_xx_xx_x___xx_xxx_xxx_;
            }
        }

        public void SetFocus()
        {
            ____xxx_x_x_x___xxxx_xxx.__xx_xxxxxxxxxxx__x__xx();
        }

        public bool Sensitive
        {
            get
            {
                return __x__xx__x__xxx____xx.___xx__xxx_x______x_xx_x;
            }
            set
            {
                __x__xx__x__xxx____xx.___xx__xxx_x______x_xx_x = true;
            }
        }

        /// <summary>
        /// Enables the item only when the setting is on and the clipboard holds neither an image
        /// nor a URI. The result is passed to `_xxxxx__x___xx__x__xx___` with a second setting, and
        /// the method always returns true.
        /// </summary>
        public bool _xx_x__xx_x_x__x_()
        {
            bool enabled = false;

            if (___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx && !Clipboard.ContainsData(TransferDataType.Image) &&
                !Clipboard.ContainsData(TransferDataType.Uri))
            {
                enabled = true;
            }

            ____xxx_x_x_x___xxxx_xxx._xxxxx__x___xx__x__xx___(enabled,
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_xxxxx__xx_xx_);
            return true;
        }

        /// <summary>
        /// The counterpart of the previous method: enabled exactly when the same setting is off,
        /// whatever the clipboard holds. It always returns true.
        /// </summary>
        public bool ___xx____xx__xx_x_x_xx()
        {
            bool enabled = false;

            if (!___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx_xx_xx___xxx__xxxxx)
            {
                enabled = true;
            }

            ____xxx_x_x_x___xxxx_xxx._xxxxx__x___xx__x__xx___(enabled,
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x.__xx_x___x_xxxxx__xx_xx_);
            return true;
        }

        /// <summary>
        /// When `_x_x___xxxxx____xx_x_` is non-empty, the action goes out as a message through the
        /// resolved messenger; otherwise it is called directly on `____xxx_x_x_x___xxxx_xxx`. It
        /// always returns true.
        /// </summary>
        public bool ___x____x_____x__x_xx__x()
        {
            if (!String.IsNullOrEmpty(_x_x___xxxxx____xx_x_))
            {
                ___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_.__xx_xxx_x_x_x______xx_>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(
                    _xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));
            }
            else
            {
                ____xxx_x_x_x___xxxx_xxx.__xxx___x_x_____xxx_x_x_();
            }

            return true;
        }

        /// <summary>
        /// Same split as the previous method, with a different message type and, in the direct
        /// case, a specific command value.
        /// </summary>
        public bool __xx__xxx_xx_x_xx____x()
        {
            if (!String.IsNullOrEmpty(_x_x___xxxxx____xx_x_))
            {
                ___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._xxxxx__xxxxx_x__xx_xx>()._xx_xx__x_x__xx___xxx_xx(new ____x__x_xx_x____xxx___x(
                    _xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));
            }
            else
            {
                ____xxx_x_x_x___xxxx_xxx.__x___x___x_x__x__x___(_x__xxx__x_xx_xx__x_x__x.____x__x_xx_x_xx___x_xxx__x__);
            }

            return true;
        }

        /// <summary>
        /// The command is forwarded only when the document's flag is true.
        /// </summary>
        internal void _xxx______x_x_xx__xx_x_x()
        {
            if (!__x__xx__x__xxx____xx._x_x_xx_x_____xxx_____xx)
            {
                return;
            }

            ____xxx_x_x_x___xxxx_xxx.__x___x___x_x__x__x___(_x__xxx__x_xx_xx__x_x__x.__xx_x_x_xxx__xx_xx__);
        }

        /// <summary>
        /// Same guard as the previous method, but the flag is read from the editor's
        /// `__xx___x_xxx__x_____` object.
        /// </summary>
        internal void ___xxx_x____xx__xx_xxx__()
        {
            if (!__x____x_____x_xx__x_x.__xx___x_xxx__x_____._x_x_xx_x_____xxx_____xx)
            {
                return;
            }

            ____xxx_x_x_x___xxxx_xxx.__x___x___x_x__x__x___(_x__xxx__x_xx_xx__x_x__x._x_x____x_xx_x_xx___x_xxx__x__);
        }

        internal void __x______xx_x_x_____xx()
        {
            ____xxx_x_x_x___xxxx_xxx.__x___x___x_x__x__x___(_x__xxx__x_xx_xx__x_x__x._xxx_xxx_xx_x_xx___x_xxx__x__);
        }

        internal void __xx__x_xx_xxx_____x_()
        {
            ____xxx_x_x_x___xxxx_xxx.__x___x___x_x__x__x___(_x__xxx__x_xx_xx__x_x__x.____x_xx_x_x_xx___x_xxx__x__);
        }

        public bool __x_xx_x_x_xx_x______x
        {
            get
            {
                return __x__xx__x__xxx____xx.__xxx_xx_x___xxx_xx_xxx_;
            }
        }

        public bool __x_x__x_xxxxxx__xxx_
        {
            get
            {
                return __x__xx__x__xxx____xx.____xx_xxxxxxx_x_xxxxx;
            }
        }

        public void ____x_xx_x_x_xx_x_x____()
        {
            __x____x_____x_xx__x_x._xx_x___x_xxx_xxxx___xx_();
        }

        public void ___x_xx_xxx_____xx_x_xx()
        {
            __x____x_____x_xx__x_x.___x_x_xx__x__xx_xx__x();
        }

        /// <summary>
        /// Sets two caret positions, the second passing true where the first passes false, then
        /// prepares a formatter over the editor's document, runs it and hands the editor a wrapped
        /// result. It always returns true.
        /// </summary>
        public bool _x__x_x__x___x__xxx_x__()
        {
            __x____x_____x_xx__x_x.__xxx_x___x_x__xxxxx__(___xxx___xxxxx__x_xx_x__.__x_xxx_xx_x_xx_x__x__, false, false);
            __x____x_____x_xx__x_x.__xxx_x___x_x__xxxxx__(___xxx___xxxxx__x_xx_x__.__x_xxx_xx_x__x_x__x_x, true, false);

            __x_x____x_x_x_xxxxx__x formatter = new __x_x____x_x_x_xxxxx__x();
            formatter._x_xxx____x______xxxxx__(__x____x_____x_xx__x_x._x_____xx____xxxx_xx_);
            formatter._xxxxxx___x___x_xx___xx();

            __x____x_____x_xx__x_x._xx_xx__xx_xx___x_xxx_(new __x_______xx__x___xxx___(formatter), false);
            return true;
        }

        public void ___xxxxx______x___xxx__x(bool enabled)
        {
            _x_x__x__x__x_xxxx_xx___._____x_x_xx_xx__x_xx_xxx(enabled);
        }

        public Color TextColor
        {
            get
            {
                // Reads and writes go through different conversion methods of the same helper,
                // which convert between the editor's stored value and Xwt Color.
                return ____xx___x_x__xxxxx_xx__.___xxxxxxxx___x_x__xxxx_(__x____x_____x_xx__x_x._x_x_xxxx____x__xx_x___x._x_x__x__x_xxxx__xx_x_x_);
            }
            set
            {
                __x____x_____x_xx__x_x._x_x_xxxx____x__xx_x___x._x_x__x__x_xxxx__xx_x_x_ = ____xx___x_x__xxxxx_xx__._xxxx__x____x_xxxxx__(value);
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return ____xx___x_x__xxxxx_xx__.___xxxxxxxx___x_x__xxxx_(__x____x_____x_xx__x_x._x_x_xxxx____x__xx_x___x._xxx__xx__x___xxx__x___);
            }
            set
            {
                __x____x_____x_xx__x_x._x_x_xxxx____x__xx_x___x._xxx__xx__x___xxx__x___ = ____xx___x_x__xxxxx_xx__._xxxx__x____x_xxxxx__(value);
            }
        }

        public Font Font
        {
            get
            {
                // Rebuilt on every read from the stored family name and size, so the returned Font
                // is a new object each time.
                return Xwt.Drawing.Font.FromName(__x____x_____x_xx__x_x._xx__x____x___xxxx_xxxxx).WithSize(
                    __x____x_____x_xx__x_x._xx___xxxx_x__x_xxx_x_x_);
            }
            set
            {
                __x____x_____x_xx__x_x._xx__x____x___xxxx_xxxxx = value.Family;
                // The size is stored as float, so a double size loses precision when set and read
                // back.
                __x____x_____x_xx__x_x._xx___xxxx_x__x_xxx_x_x_ = (float) value.Size;
            }
        }

        /// <summary>
        /// Runs on each document text change. When a one-marker insertion completes a marker pair
        /// on a matching line, it schedules removal of the pair and a message, and returns without
        /// forwarding the change. Any other change is forwarded to this widget's subscribers.
        /// </summary>
        private void _xxxxxx__xxx__xx_xx(object sender, _xx_x__x____x_xx_xxx args)
        {
            int markerLength = __x____x_____x_xx__x_x._x____x__xx_x__x_x_x___ ? 2 : 1;

            // Requires three things: the change length equals the marker length, the caret column
            // leaves at least markerLength characters before it, and the document's value for that
            // line equals `____xx__x_x__xx____xx__`.
            if (args.___x_x__x_xx_______x__x_ == markerLength &&
                args._xx______x_xx___x_x_xx_x._x_x_xxx__xx__xx___x____ > markerLength - 1 &&
                __x__xx__x__xxx____xx._xxxxxx____xx_xxxxx_x__x(args._xx______x_xx___x_x_xx_x._x_____x_xxxxxxxxx____xx) == ____xx__x_x__xx____xx__)
            {
                string lineText = __x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(args._xx______x_xx___x_x_xx_x._x_____x_xxxxxxxxx____xx);

                try
                {
                    // Takes 2×markerLength characters centred on the change column. For example,
                    // with markerLength 1 at column 5 this is Substring(4, 2), the characters at
                    // columns 4 and 5. With markerLength 2 at column 5 it is Substring(3, 4).
                    string typedText = lineText.Substring(
                        args._xx______x_xx___x_x_xx_x._x_x_xxx__xx__xx___x____ - markerLength,
                        markerLength*2);


                    // Which comparison applies depends on the same mode flag that chose the marker
                    // length.
                    if ((!__x____x_____x_xx__x_x._x____x__xx_x__x_x_x___ && typedText == ___xx_xx___x_xx_xx_xx__x("ôí", "")) ||
                        __x____x_____x_xx__x_x._x____x__xx_x__x_x_x___ &&
                        typedText ==
                        ___xx_xx___x_xx_xx_xx__x("íãã\u009D", "!UòH&øQ«"))
                    {
                        // The removal runs inside the callback given to the helper with the value
                        // 50, not during this handler.
                        DistribHelpers._x_x____x__xxx_xx_x_x__x(50,
                            () =>
                            {
                                // Start and end are offsets of -markerLength and +markerLength
                                // from the change position, covering exactly the 2×markerLength
                                // characters compared above.
                                var start = _xxxx__xxxx_x_xxx_xxx___._xx_x__x_x___x_xx_x_x__(
                                    args._xx______x_xx___x_x_xx_x,
                                    -markerLength);
                                var end =
                                    _xxxx__xxxx_x_xxx_xxx___._xx_x__x_x___x_xx_x_x__(
                                        args._xx______x_xx___x_x_xx_x, markerLength);
                                bool replaced;
                                // Deletes the pair by replacing that span with an empty string,
                                // and the next call places the caret at the start of the removed
                                // span.
                                __x____x_____x_xx__x_x.______x__xx_xx_____xxx("", start,
                                    end, out replaced, false);
                                __x____x_____x_xx__x_x.____xxx__xx__xx___x__xxx(start, start, false);

                                ___xxxxx_xx___x_x____x_x._____xxx_x__x_x__xxxxxxx<___xxx_x_xx_xx__xxxx_x_._x______x__x_x____x_>()._xx_xx__x_x__xx___xxx_xx(
                                    new ____x__x_xx_x____xxx___x(_xxxxxx_____xx__xxx__.__x__xx___xxxxx___xxxxxx));

                                return false;
                            });
                    }

                    // Once the checks at the top pass and the substring succeeds, the change is
                    // not forwarded, whether or not the pair matched.
                    return;
                }
                catch (Exception exception)
                {
                    // If Substring throws, for example on a line shorter than the index plus
                    // length, the error is logged and execution falls through to the forwarding
                    // below.
                    _x___xx_____xx___x_x_x_x._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                        ___xx_xx___x_xx_xx_xx__x("\u0099\u009B\u0089\u0094\u0088tna{<TBXTZf!;4\t\0\u001E\u0010^ããáºÕÑßÓÙä¿·¡\u0094ÝÎ", "") +
                        exception.Message));
                }
            }

            __xxx_xxxxxxx_x____x__x?.Invoke(this, args);
            // Runs for every change that reaches this point, after subscribers have been notified.
            __x_x___x_xx_xxx___x___x.__x___xx____x_xxxx_x_x__(_xxxxxxx___x_x_xxx___x_.__x_x_xx_xxxx_____x_xx__.____x_x__x_x_xxxxx_x_x_);
        }

        /// <summary>
        /// Runs the cleanup with the organizer step included and detaches the link handler only if
        /// it was attached. It then disposes the base and detaches the text-change handler.
        /// `____xxx_x_x_x___xxxx_xxx` is cleaned up only when non-null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            __xx____x___x_x_xxxx__(false);

            if (_xx__xxx____xxxx_____x_)
            {
                _xxxxxxx___x_x_xxx___x_._x_x_xx_xx_x__x_____x_x_._x__xx_xxx__x_x_x__xx__ -= _x______x_x_x_x_xxxx_x_x;
            }

            base.Dispose(disposing);
            __x__xx__x__xxx____xx._xx_xxxxx_xx__x___xx_xx -= _xxxxxx__xxx__xx_xx;

            ____xxx_x_x_x___xxxx_xxx?._____xx_x__x_x__x__x_xx();
        }

        public bool _xx__x_xx__x_x_x_xxxx_
        {
            get
            {
                return ____xxx_x_x_x___xxxx_xxx.__xx_x__xxxx____xx__x_;
            }
        }

        public bool HasFocus
        {
            get
            {
                return ____xxx_x_x_x___xxxx_xxx._x_x___x_x_x__x_x_xx_xx;
            }
        }

        /// <summary>
        /// True for an empty document: zero lines, or exactly one line of length 0. Any document
        /// with more than one line counts as non-empty, even if every line is blank.
        /// </summary>
        public bool _x____x_xx_x_x_xx_x_x_x
        {
            get
            {
                var lineCount = __x__xx__x__xxx____xx.___x__xx__x__x__x__x__x;
                if (lineCount == 0)
                {
                    return true;
                }
                else if (lineCount > 1)
                {
                    return false;
                }

                return __x__xx__x__xxx____xx._x__xx_x_xx_x_____xxx_x(0).Length == 0;
            }
        }

        /// <summary>
        /// This property and the seven that follow are read-only pass-throughs to values held by
        /// `_xxxx_xxxx_xx_x_xx_xx_`.
        /// </summary>
        public Guid ____xx__x_x__xx____xx__
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_._xx_x__x___xx_x_xx___xxx;
            }
        }

        public Guid _xxxxx___x___xxxx__xxx_
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_.__xxx__x___xx__x_x__;
            }
        }

        public Guid _xx____xxx___x_x_x___xx
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_._x__x_x_x_______xxx_x_;
            }
        }

        public Guid _xxx_x_xx_x__xx_x_xx
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_.___x__xx____x______x_x__;
            }
        }

        public Guid ___x_xx_x________x_x_x__
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_._x__xx_x_x_xxxxx___x_xx;
            }
        }

        public Guid _x___xx_x_xx___x_x_x__
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_._x_x_xxx___xxx___x_xx__x;
            }
        }

        public Guid ______xxxx__xx___x___x
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_._x__x__xxxx_xxxx_____x__;
            }
        }

        public Guid ___x__x__x_x__xxx_x____x
        {
            get
            {
                return _xxxx_xxxx_xx_x_xx_xx_._x___x___xxxxx__xx_x___;
            }
        }

        /// <summary>
        /// The setter writes and copies the value to `__x_xx_xx_x___xx__xx_x` only when it differs,
        /// so assigning the current value has no effect.
        /// </summary>
        public Guid _x___x_xx__x_xxx_xxx____
        {
            get
            {
                return _xx_xx____x_xx__x____x;
            }
            private set
            {
                if (value != _xx_xx____x_xx__x____x)
                {
                    _xx_xx____x_xx__x____x = value;
                    __x_xx_xx_x___xx__xx_x.___x_xxx__xxxxxxx___xxx = _xx_xx____x_xx__x____x;
                }
            }
        }

        public _xx__x___x__xxx_xx_xxx_._x_x__xx____xxxx___x__x.__x_x__xxx_x_xxxx__xx__x _____xx___xx_x_x___xxx_x
        {
            get;
            private set;
        }

        public bool _xx___xxx____xx__x__xx_x
        {
            get
            {
                // True only when an id is set and no related object is attached; Guid.Empty counts
                // as "no id".
                return _x___x_xx__x_xxx_xxx____ != Guid.Empty && ___xx_xxxx____xxxx_xx_xx == null;
            }
        }

        /// <summary>
        /// Null when no related object is attached, otherwise that object's id.
        /// </summary>
        public Guid? __x____x_x_x_xxxx_x_xx_x
        {
            get
            {
                if (___xx_xxxx____xxxx_xx_xx == null)
                {
                    return null;
                }

                return ___xx_xxxx____xxxx_xx_xx._xxx_x_x___x_xx____x__x;
            }
        }

        /// <summary>
        /// The flag on `_____xxxx__xx__x_x_xx_` changes only when the object's nullness changes.
        /// Going from null to non-null sets it false, and going to null sets it true. Swapping one
        /// non-null object for another leaves it alone.
        /// </summary>
        private _xx_x__xxx_xx_xx_xxx__ ___xx_xxxx____xxxx_xx_xx
        {
            get
            {
                return _xxx___xx_x__xxxx_x_xxx_;
            }
            set
            {
                if (_xxx___xx_x__xxxx_x_xxx_ == null && value != null ||
                    _xxx___xx_x__xxxx_x_xxx_ != null && value == null)
                {
                    _x_x__x__x__x_xxxx_xx___._x_x___x__xxx_xx_xx_x__x = value == null;
                }

                _xxx___xx_x__xxxx_x_xxx_ = value;
            }
        }

        /// <summary>
        /// Attaches the link handler once, and only when the target object exists. It then calls
        /// the handler at once so the display matches the current link. The setting copy at the end
        /// runs on every call.
        /// </summary>
        private void ___xxx_xxx_x____xxx_____()
        {
            if (!_xx__xxx____xxxx_____x_ &&
                _xxxxxxx___x_x_xxx___x_._x_x_xx_xx_x__x_____x_x_ != null)
            {
                _xx__xxx____xxxx_____x_ = true;
                _xxxxxxx___x_x_xxx___x_._x_x_xx_xx_x__x_____x_x_._x__xx_xxx__x_x_x__xx__ += _x______x_x_x_x_xxxx_x_x;
                _x______x_x_x_x_xxxx_x_x(null, EventArgs.Empty);
            }

            __x_xx_xx_x___xx__xx_x.___x__xx_x_x____x__xx_ =
                ___xxxx_x_x_xx__x_____x.__x__x_x__x_x__x_x._xxx___x__xxx_xxxx__xx;
        }

        /// <summary>
        /// When `_xx_x______x__xxx__xx_xx` is true, it runs the optional organizer step unless
        /// skipped, then four cleanup calls in order, then the shared object's method. When it is
        /// false, it only logs.
        /// </summary>
        internal void __xx____x___x_x_xxxx__(bool skipOrganizer = false)
        {
            if (_xx_x______x__xxx__xx_xx)
            {
                if (!skipOrganizer)
                {
                    __x____x_____x_xx__x_x._xx__xxx_xx_x_xxx_x_x__x();
                }

                __xx_x__x_xx_x____x____();
                _x_xxxxx_x_____xxxx__x_x();
                _xxxxxx__x____x_xx______();
                __x____xxxxxxxx____x_x();
                _xxxx_xxxx_xx_x_xx_xx_._____xxxx_xxxxx__x_x_x_x();
            }
            else
            {
                _x___xx_____xx___x_x_x_x._xxxx_x_x__xx_xx_x__x_(_xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(
                    ___xx_xx___x_xx_xx_xx__x("¹\u0091r-gzT@^P\u001E+#'?\u0012H\u001C\u001F\u0013çî²íÈÂ×\u0095Øª®ñ¶°\u0092Í\u0092\u0092mcbp?JBU_+'7y", "_pàG1GTWyÇça")));
            }
        }

        public bool _x__x___xxxx_xx___x_x_ { get; private set; }
    }
}
