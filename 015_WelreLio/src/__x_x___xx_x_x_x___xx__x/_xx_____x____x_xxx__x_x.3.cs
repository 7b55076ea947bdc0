/*
 * Connects an editing control, reached as _x_xxx_xxx_x__x_xx_x_x, and a line store,
 * __x_x_xxxx_xxx___xx__x__ (line count and text by index), to the rest of the program through
 * IIxlerioNotesEditor. Insert commands build text and either insert it at the cursor or write it
 * over the range between the two positions held in _x_x__xxxxxxx_x__xx__x__. Change events from
 * the line store are inspected, sometimes trimmed, then passed on. Text read from the cast
 * _xx___xx_x_x_x_xx_x_x is parsed and loaded into the editor. ____xx_xxx__xx_x_xx_x__ subscribes
 * _x_x_xxxx__xx__x_x___x_ once and loads at once, and Dispose detaches handlers again. Many other
 * commands just forward to ______xxx__xxx__x_xxx_ with a constant.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Linq;
using System.Text;
using SkiaSharp;
using Xwt;
using Ixlerio;
using Ixlerio.__xxxxx__x______x____xx;

namespace WelreLio.__x_x___xx_x_x_x___xx__x {
    public partial class _xx_____x____x_xxx__x_x : VBox, IIxlerioNotesEditor {

        /// <summary>
        /// The setter acts only when the value changes. It stores the Guid in
        /// ___xx_xx_x_x_xx__x__xx_ and copies it to
        /// _xx_xx_x_xxxx__x______x_.__x_x_xx___x_xxxxx_x_x_x, so the two stay equal.
        /// _xxx_xx_____x_x___x_x__ compares this value with Guid.Empty.
        /// </summary>
        public Guid ___x_xx__x__xxx_x_xx___
        {
            get { return ___xx_xx_x_x_xx__x__xx_; }
            private set
            {
                if (value != ___xx_xx_x_x_xx__x__xx_)
                {
                    ___xx_xx_x_x_xx__x__xx_ = value;
                    _xx_xx_x_xxxx__x______x_.__x_x_xx___x_xxxxx_x_x_x = ___xx_xx_x_x_xx__x__xx_;
                }
            }
        }

        public WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x._x__x_xx__x_x_xxx_xx_x.____xx_x__x_xx__xx______ _xxx_x__x_xx_xxx_x_x_ { get; private set; }

        /// <summary>
        /// Handles change events from the line store. When the change matches a two-sided pattern
        /// around the position, it deletes both sides after a delay and returns without forwarding.
        /// Every other event is re-raised through __xxxxx_x__xxxxxx_xxx_x, and then the cast
        /// _xx___xx_x_x_x_xx_x_x is notified.
        /// </summary>
        private void ____xxx_x_x_xx___x_xxxx_(object sender, Ixlerio._xxx_x__xxx___x___x_xxx._xxxxxx___xxxx__x e)
        {
            // The same editor flag also picks the insert-or-replace path in
            // _x_x__x__x__xxx_x_xx_xx_, so the pattern width here follows that mode.
            int charCount =
                _x_xxx_xxx_x__x_xx_x_x.__x___xx__x____xx_xxxxx
                    ? 2
                    : 1;

            // All three tests must hold. The event's count equals charCount, the position's
            // _x____xx_xx___x___x__xxx is at least charCount (greater than charCount - 1), and the
            // line store's lookup for that line returns the Guid _x__x___xxx__xxxxxxxxxxx.
            if (e._xxx_xx_xxxx_x__xx__ == charCount &&
                e._xxx_x_xxxx_x__x_x___x_._x____xx_xx___x___x__xxx >
                charCount - 1 &&
                __x_x_xxxx_xxx___xx__x__.___x_xxx_x___x_x__x_xxxx(e._xxx_x_xxxx_x__x_x___x_._xxx_x_x_x_x_xxx____xx) == _x__x___xxx__xxxxxxxxxxx)
            {
                var lineText = __x_x_xxxx_xxx___xx__x__.__x_xxxx_xx_xxx__x_x___(e._xxx_x_xxxx_x__x_x___x_._xxx_x_x_x_x_xxx____xx);

                try
                {
                    // Takes charCount characters before the position and charCount after it. With
                    // charCount 1 and offset 5 this reads indexes 4 and 5. With charCount 2 and
                    // offset 6 it reads indexes 4 to 7. If the line is too short, Substring throws
                    // and the catch below handles it.
                    var removedText = lineText.Substring(
                            e._xxx_x_xxxx_x__x_x___x_._x____xx_xx___x___x__xxx -
                                charCount, charCount * 2);
                    // Each mode compares against its own text from __xxx_x_x_x_x__x_x_xx_x, so a
                    // match in one mode means nothing in the other.
                    if ((! _x_xxx_xxx_x__x_xx_x_x.__x___xx__x____xx_xxxxx) && removedText == __xxx_x_x_x_x__x_x_xx_x("\u0099\u0092", "'l\u0095\u0099)óêsîÍ") ||
                        (_x_xxx_xxx_x__x_xx_x_x.__x___xx__x____xx_xxxxx && removedText == __xxx_x_x_x_x__x_x_xx_x("e\u001B\u001B\u0015", "")))
                    {
                        // The edit runs later, in a callback handed to ______xxx_x__xxxxxxx_x_x
                        // together with 50, not while this change event is still being handled.
                        // The position is captured from e at that later time.
                        ______xxx_x__xxxxxxx_x_x._x_x____x_x___x_xx____x_(50, new Func<bool>(() =>
                        {
                            // start and end lie charCount before and after the event position, so
                            // the span covers exactly the 2 * charCount characters compared above.
                            var start = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(e._xxx_x_xxxx_x__x_x___x_, -charCount);
                            var end = Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_.___xxxx__xxx__xxxxxxxxx(e._xxx_x_xxxx_x__x_x___x_, charCount);

                            // Writing an empty string over start..end removes the span. Passing
                            // start as both ends on the next line then leaves an empty selection
                            // where the span began.
                            _x_xxx_xxx_x__x_xx_x_x.__x_xx_xxxx__xx_xx_x___("", start, end, out _,
                                                    false);
                            _x_xxx_xxx_x__x_xx_x_x._xxx__xxxxxx________x_x_(start, start, false);
                            // After the edit, a message built from
                            // _xxx_x_xx_xxx_xx____xx__.__xx_xxx____x_x__x_xxx is sent through the
                            // object of type ____x__x___x_x_xxxxx_x__.
                            _xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x.____x__x___x_x_xxxxx_x__>().__xx__x_xx_xxx__xx_xx___(
                                    new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.__xx_xxx____x_x__x_xxx));
                            return false;
                        }));
                    }
                    // A matched or unmatched pattern both return here, so these events skip the
                    // forwarding at the end. Only the exception path falls through to it.
                    return;
                }
                catch (Exception exception) {
                    // A failed substring or lookup is logged with the exception message and then
                    // treated like an ordinary event.
                    _____x_xx_______x__x__.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_x_x_x_x__x_x_xx_x("ÉëùÄØÛßÒªë¥±\u0089\u008B\u008BÕ\u0090kdypN@\u000ESS1j%!/\u0003\tT\u000Fçñä\u00AD¾", "ôñp5úÔëÔÇÜ") + exception.Message, Array.Empty<object>()), 1443);
                }
            }
            __xxxxx_x__xxxxxx_xxx_x?.Invoke(this, e);
            // Runs after the subscribers of __xxxxx_x__xxxxxx_xxx_x have seen the event.
            _xx___x_____x_xxx____x__.______xxxx_xx_____x_x___(((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__x_xx__xxxxx__xxxx_xx__.__x_xxxx_x____x__x___xx_);
        }

        /// <summary>
        /// Loads the text exposed by the cast _xx___xx_x_x_x_xx_x_x into the editor. It does not
        /// read sender, which is why ____xx_xxx__xx_x_xx_x__ can call it directly with null.
        /// </summary>
        public void _x_x_xxxx__xx__x_x___x_(object sender, EventArgs e)
        {
            if (((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._xx_x___x_xxxx____x_x_ != null)
            {
                var rtfText = ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x)._xx_x___x_xxxx____x_x_._xxxxxxxxx__x_x___xxxx;
                // Null, empty or whitespace-only text replaces the editor content with a fresh
                // empty _x_xxxx_xxx_x_x_x__x_xxx, and no notification is raised.
                if (String.IsNullOrWhiteSpace(rtfText))
                {
                    _x_xxx_xxx_x__x_xx_x_x.__________xx_xxxxx_x__(new _x_xxxx_xxx_x_x_x__x_xxx(), false);
                    return;
                }

                // Two parsers are tried in order. The second runs only when the first returns
                // null.
                var document = _xx____x__xx_xxxx_xxxx._xxxxxxx__x__x__xx_xx___(rtfText);
                if (document == null)
                {
                    document = _x_xxxx_xxx_x_x_x__x_xxx.___xx_x_xx__xx__x_x_(rtfText);
                }
                if (document != null)
                {
                    _x_xxx_xxx_x__x_xx_x_x.__________xx_xxxxx_x__(document, false);
                    // Listeners are told only after a parsed document has been installed. When
                    // both parsers fail, the text is logged and the editor keeps its previous
                    // content.
                    __xx__x_xx_x_xx_xx_x__x_.____xxx_xx___xx_x_x_x_x_?.__xxx__xx__x_xxx___xxx?.__xx_x________xx_x__x_xx(this, EventArgs.Empty);
                }
                else
                {
                    _____x_xx_______x__x__.___x__xx___xxxxxxx_x____(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_x_x_x_x__x_x_xx_x("", "À]\u0091tp¤") + rtfText, Array.Empty<object>()), 1169);
                }
            }
        }
        /// <summary>
        /// Formats the current local time and puts it into the editor.
        /// </summary>
        public void _x_x__x__x__xxx_x_xx_xx_()
        {
            var now = DateTime.Now;
            String dateText;
            // A custom format is used only when the setting flag is on and the stored format
            // passes the check in _x___xx_xxx_xxx_xx_x__x. Otherwise the fixed formatter with its
            // boolean options is used.
            if (__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x__x_xxx________xxxxx &&
                WelreLio._x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x._xxxxxx___x_x_________x(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xxx____xx___x__x_____x))
            {
                dateText = now.ToString(WelreLio._x_x_xxx__x____x_xx_xx._x___xx_xxx_xxx_xx_x__x.____xxx_x_x_x____x___(__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_.__xxx____xx___x__x_____x));
            }
            else
            {
                dateText = WelreLio._xxxxx_xxxx__x_xx____x._xxx_xx_x_x__xx__x_____x._x__xx_xxx___x_xx_x__x_x(now, false, true, true, true, false);
            }
            bool handled;
            // With the editor flag off, the text is inserted at the cursor. With it on, the text
            // is written over the range between the two positions of _x_x__xxxxxxx_x__xx__x__.
            if (! _x_xxx_xxx_x__x_xx_x_x.__x___xx__x____xx_xxxxx)
            {
                _x_xxx_xxx_x__x_xx_x_x._xxxxxxx_xx_x__x___x(dateText, out handled, false);
                return;
            }
            _x_xxx_xxx_x__x_xx_x_x.__x_xx_xxxx__xx_xx_x___(dateText,
                                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_,
                                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx,
                                out handled, false);
        }
        /// <summary>
        /// Builds a grid of text and inserts it. Nothing is inserted when either line-store check
        /// on the cursor's line is true.
        /// </summary>
        public void _x_xxxx_xx_x__xxxx_____x(int columns, int rows)
        {
            if (__x_x_xxxx_xxx___xx__x__._x_xx_x__x__xx_x_x_xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx) ||
                __x_x_xxxx_xxx___xx__x__.__x_____x__x_x_xxxx_x_xx(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx))
                return;

            // The result is one prefix, then for each row, columns copies of the cell piece
            // followed by a row terminator. For columns 3 and rows 2 that gives prefix, 3 cells,
            // terminator, 3 cells, terminator. Zero rows leaves only the prefix.
            var builder = new StringBuilder();
            builder.Append(__xxx_x_x_x_x__x_x_xx_x("6", "á(ÎcvçÏ\u0012"));
            Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_ position;
            int row, column;
            for (row = 0; row < rows; row++)
            {
                for (column = 0; column < columns; column++)
                    builder.Append(__xxx_x_x_x_x__x_x_xx_x("·", ""));
                builder.Append(__xxx_x_x_x_x__x_x_xx_x(":G", "\u0083¯i©Í'"));
            }
            var tableText = builder.ToString();

            // The position is taken before the insert, so the caret lands at column 1 of the line
            // just after the original cursor line, not after the end of the grid.
            position = _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_;
            _x_xxx_xxx_x__x_xx_x_x._xxxxxxx_xx_x__x___x(tableText, out _, false);
            position = new Ixlerio._xxx_x__xxx___x___x_xxx.__xx___xxxx____x_x_xx_x_(position._xxx_x_x_x_x_xxx____xx + 1, 1);
            _x_xxx_xxx_x__x_xx_x_x._xxxx_x_xxxxxx__x___(position, false, false);
        }
        /// <summary>
        /// Stops on the same cursor-line check. Otherwise it hands a callback to the object of type
        /// _xxxxx_xx_xx__x_x_x_____, and that callback passes whatever text it receives to the
        /// editor.
        /// </summary>
        public void __x_x____x_xxxx_xx_x_xx_()
        {
            if (__x_x_xxxx_xxx___xx__x__._x_xx_x__x__xx_x_x_xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx)) return;
            _xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._xxxxx_xx_xx__x_x_x_____>().____xxx__x____xxx_x_____((string text) =>
            {
                _x_xxx_xxx_x__x_xx_x_x.__xx_x_xxxx_x____xxx_(text, false);
            });
        }
        /// <summary>
        /// Uses the same two guards as the grid insert. The text is a constant followed by a
        /// suffix.
        /// </summary>
        public void __x_xxx_x_xxxx_xxx__x()
        {
            if (__x_x_xxxx_xxx___xx__x__._x_xx_x__x__xx_x_x_xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx) ||
                __x_x_xxxx_xxx___xx__x__.__x_____x__x_x_xxxx_x_xx(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx)) return;

            var insertText = Ixlerio._xxx_x__xxx___x___x_xxx._xx_____xxxxxxx__x_xxx._x_x_xxx_xx_x__x_x_ + __xxx_x_x_x_x__x_x_xx_x("\u008F", "²Ú¬K0áÌ");

            // When the cursor is not at offset 0 on its line, an extra prefix is added in front of
            // the text.
            if (_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._x____xx_xx___x___x__xxx > 0) insertText = __xxx_x_x_x_x__x_x_xx_x("c", "dµìb") + insertText;
            bool handled;
            _x_xxx_xxx_x__x_xx_x_x._xxxxxxx_xx_x__x___x(insertText, out handled, false);
        }
        /// <summary>
        /// Only the first cursor-line check guards this insert. The text wraps a constant between a
        /// leading and a trailing piece.
        /// </summary>
        public void _x_x__x___x_x__xxxxxxxxx()
        {
            if (__x_x_xxxx_xxx___xx__x__._x_xx_x__x__xx_x_x_xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_._xxx_x_x_x_x_xxx____xx)) return;
            String insertText = __xxx_x_x_x_x__x_x_xx_x("\u0080\u008F", "P\u008CçßP\u009D") + Ixlerio._xxx_x__xxx___x___x_xxx._xx_____xxxxxxx__x_xxx._xxxx_x_xxx_xxx_xx_xxxx_ + __xxx_x_x_x_x__x_x_xx_x("\u008C\u008B", "®;Tj\u0003éì¥");
            bool handled;
            _x_xxx_xxx_x__x_xx_x_x._xxxxxxx_xx_x__x___x(insertText, out handled, false);
        }
        public void ___xx_x__x_x_xxxx___xx()
        {
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._xxx___xx_x_x_xx_x______();
        }
        /// <summary>
        /// Does nothing unless the flag on _xxx_xxx_x_xxxx___xxxx_ is set.
        /// </summary>
        public void ____x_xx_xxxxxxx___xxx__()
        {
            if (! __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._____xxx_xx_xxx__xx__xxx) return;
            // The helper below returns "" whenever _xx___xxx_x_xxxx_x__xx__ is false, so this call
            // runs first in that case. Its result is then read at 184.
            if (!_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx___xxx_x_xxxx_x__xx__)
                _x_xxx_xxx_x__x_xx_x_x.__xx__xxxxxxx_xxxxxx_xx_(false, false);

            var selectedText = _xx_____xxxx__xxx_xx_x_x();
            __x_xx___x__xxx____xx_._xxx_xxx_x_xxxx___xxxx_._x___xxxxx_xx__xx_x_x_(selectedText);
        }
        /// <summary>
        /// Never returns null. It yields "" when _xx___xxx_x_xxxx_x__xx__ is false or when the line
        /// store returns null for the range between the two positions.
        /// </summary>
        string _xx_____xxxx__xxx_xx_x_x()
        {
            if (!_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx___xxx_x_xxxx_x__xx__)
                return "";

            var selectedText = __x_x_xxxx_xxx___xx__x__.__xx___x_xx____xxxxx___x(
                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._xx_x_xx____xx_____x__x_,
                _x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__._x__xxxxx_xxxxxxx_xx,
                false);
            if (selectedText == null)
                return "";
            return selectedText;
        }

        /// <summary>
        /// Pushes one setting value to two places. One is the static object, when it exists. The
        /// other is the editor, but only while _xxxx___x__x__x_x__xxx reports true.
        /// </summary>
        public void _____xx____x_x___xx_xx_()
        {
            if (____xx_x_____xxxxx__.__x__xx_x__x___x_xx_x__x != null)
                ____xx_x_____xxxxx__.__x__xx_x__x___x_xx_x__x._xx__x_____x_x__x = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx_xx_xx____x_x____x_;
            if (_xxxx___x__x__x_x__xxx) {
                _x_xxx_xxx_x__x_xx_x_x.___xx_xxxxx___x__x_x_xx_ = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxx_xx_xx____x_x____x_;
            }
        }

        #region View methods and properties

        public void SetFocus() => ______xxx__xxx__x_xxx_._xx_xx___xx_____x_x_x_xx();

        #endregion View methods and properties

        #region Sensitive
        public bool Sensitive { get => __x_x_xxxx_xxx___xx__x__._x_x____x_x___x___xx___; set => __x_x_xxxx_xxx___xx__x__._x_x____x_x___x___xx___ = true; }
        #endregion Sensitive

        #region TextMethods
        /// <summary>
        /// The first argument is true only when the setting is on and the clipboard holds neither
        /// image nor URI data. Like the other bool methods in this region, it always returns true.
        /// </summary>
        public bool _xxx_x__xxxx_x____x____x()
        {
            var isEnabled = false;
            if (__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_xx_x__xx___xx__x_xxxx &&
                !Xwt.Clipboard.ContainsData(TransferDataType.Image) &&
                !Xwt.Clipboard.ContainsData(TransferDataType.Uri)) isEnabled = true;
            ______xxx__xxx__x_xxx_._xx_xxx_x____x__xxxx_xx(isEnabled, __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxxx_x__xxxx_x_xx_x_xx_);
            return true;
        }
        public bool ____xxxxxx_________x_x_x() 
        {
            var isEnabled = false;
            // Passes the negation of the setting that the previous method requires, along with the
            // same second setting.
            if (!__x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._x_xx_x__xx___xx__x_xxxx) isEnabled = true;
            ______xxx__xxx__x_xxx_._xx_xxx_x____x__xxxx_xx(isEnabled, __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xxxx_x__xxxx_x_xx_x_xx_);
            return true;
        }
        public bool __xxxx_____xxxx_xxxx_x() 
        {
            // When _xx_____xxxx_x___x__x_x_ holds text, a message goes through the object of type
            // __xxxxxxxx_xxxxxxx____x and ______xxx__xxx__x_xxx_ is not called. Only an empty or
            // null value reaches the else branch.
            if (! String.IsNullOrEmpty(_xx_____xxxx_x___x__x_x_))
            {
                _xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x.__xxxxxxxx_xxxxxxx____x>().__xx__x_xx_xxx__xx_xx___(
                        new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.__xx_xxx____x_x__x_xxx));
            }
            else
                ______xxx__xxx__x_xxx_._x_x___x_x_x_x__x__xxx();
            return true;
        }
        public bool _x_xxx_x__x_x_x_xxxx_x_()
        {
            // Same choice as above, with a different message target and a constant for the
            // fallback call.
            if (!String.IsNullOrEmpty(_xx_____xxxx_x___x__x_x_))
            {
                _xx_xxxx_xxxxx_xx__xxx_._x__x__xxxxx__x_x_x___x<WelreLio.__x_x___xx_x_x_x___xx__x._xxxx__x__xxx_x_x__x_x_x._xx_xxx_xx_x_x__x____xxx>().__xx__x_xx_xxx__xx_xx___(
                        new _x_x_x_xxx____xx_xxxxx_(_xxx_x_xx_xxx_xx____xx__.__xx_xxx____x_x__x_xxx));
            }
            else
                ______xxx__xxx__x_xxx_.___x__xx__x_xx_xx_xxxx_(Ixlerio._xx_xx_x_x__xxx___x_xx_x.________xx__x__xxx_xxxx);
            return true;
        }
        internal void ______xx_____xx_x___()
        {
            // Guarded by the line-store flag. The next method checks a member with the same name
            // on the editor's _xx_x_x__xxx_x___xxx_x__ instead.
            if (! __x_x_xxxx_xxx___xx__x__._____xxx_x___x_xxx_xxxx) return;
            ______xxx__xxx__x_xxx_.___x__xx__x_xx_xx_xxxx_(Ixlerio._xx_xx_x_x__xxx___x_xx_x._x___x_xxx_xx_x_x_xxxx_xx_);
        }
        internal void __x_x__xxx__x___xx__x_x() 
        {
            if (! _x_xxx_xxx_x__x_xx_x_x._xx_x_x__xxx_x___xxx_x__._____xxx_x___x_xxx_xxxx) return;
            ______xxx__xxx__x_xxx_.___x__xx__x_xx_xx_xxxx_(Ixlerio._xx_xx_x_x__xxx___x_xx_x._x_xx_x____xxx___x______);
        }
        internal void __xxx____x_x_xx_xxx__x_() => ______xxx__xxx__x_xxx_.___x__xx__x_xx_xx_xxxx_(Ixlerio._xx_xx_x_x__xxx___x_xx_x._xx_x______x__xx__);
        internal void ____x_xxxxxx__x_x_x__x() => ______xxx__xxx__x_xxx_.___x__xx__x_xx_xx_xxxx_(Ixlerio._xx_xx_x_x__xxx___x_xx_x.__xx_xxx__x__xxx_xx_);

        public bool __x_xx_______xx_xx_x____ => __x_x_xxxx_xxx___xx__x__._xxxxxx_xx___x_xxx__x_x_;

        public bool __xx_x_xx_xxx__xx_x____ => __x_x_xxxx_xxx___xx__x__.__x____xx_x_x______xxxxx;

        public void ___x_x_____x_xxxx__x_xxx()
        {
            _x_xxx_xxx_x__x_xx_x_x._x_x____xxxx__x__x____();
        }
        public void _xxxx_xx__xxx_x____xxxx()
        {
            _x_xxx_xxx_x__x_xx_x_x.___x__xxx_x_x_x_x_xx_xx_();
        }
        /// <summary>
        /// Moves to one fixed position, then calls the same method with the other fixed position
        /// and true as its first flag. A table object is then built from _x_x__xxxxxxx_x__xx__x__
        /// and handed to the editor wrapped in __x__x___x_xxxxx_xxx__x_.
        /// </summary>
        public bool _x__x_xx_xx__x_x_()
        {
            _x_xxx_xxx_x__x_xx_x_x._xxxx_x_xxxxxx__x___(Ixlerio.__x___x_x_xx_xxx_x__x_x_.__x___x_xx____x_x_x__x_, false, false);
            _x_xxx_xxx_x__x_xx_x_x._xxxx_x_xxxxxx__x___(Ixlerio.__x___x_x_xx_xxx_x__x_x_.___x___x__xxx__xxx_xxx_, true, false);
            var table = new Ixlerio._xxx_x__xxx___x___x_xxx._xx__x_xxxxxxx__xx___xx();
            table.________x_x__x_xx____xx_(_x_xxx_xxx_x__x_xx_x_x._x_x__xxxxxxx_x__xx__x__);
            table.__x_x__x___x__xx_____x_();
            _x_xxx_xxx_x__x_xx_x_x._x__xxxxxx_x__x_x_____x(
                                        new Ixlerio._xxx_x__xxx___x___x_xxx.__x__x___x_xxxxx_xxx__x_(table), false);
            return true;
        }

        public void _x_xx_xxx_x__x_xxx__xx(bool hideSelection) => ____xx_x_____xxxxx__._x_xx_x_x__xxx_x_x___(hideSelection);

        #endregion TextMethods

        #region Color and Font properties

        public Xwt.Drawing.Color TextColor
        {
            // The editor keeps its own color type, so both accessors convert through
            // _xxxxxxxxxxx_xx_x___xx_x.
            get => _xxxxxxxxxxx_xx_x___xx_x.___x__xx_x_x__x__x(_x_xxx_xxx_x__x_xx_x_x._xxx___x__x_xxx_x_.__x__xxx__xxxx_x___xx___);
            set => _x_xxx_xxx_x__x_xx_x_x._xxx___x__x_xxx_x_.__x__xxx__xxxx_x___xx___ = _xxxxxxxxxxx_xx_x___xx_x.____xxx_xx_xx_xx_x____x(value);
        }
        public Xwt.Drawing.Color BackgroundColor
        {
            get => _xxxxxxxxxxx_xx_x___xx_x.___x__xx_x_x__x__x(_x_xxx_xxx_x__x_xx_x_x._xxx___x__x_xxx_x_.___x_xxx__xx_x_xxx______);
            set => _x_xxx_xxx_x__x_xx_x_x._xxx___x__x_xxx_x_.___x_xxx__xx_x_xxx______ = _xxxxxxxxxxx_xx_x___xx_x.____xxx_xx_xx_xx_x____x(value);
        }
        public Xwt.Drawing.Font Font
        {
            // Only family and size round-trip. The getter rebuilds a font from those two values,
            // so any other attribute of an assigned font is not kept, and the size is narrowed
            // from double to float.
            get => Xwt.Drawing.Font.FromName(_x_xxx_xxx_x__x_xx_x_x.____xx__xx_x__x___xx_xxx).WithSize(_x_xxx_xxx_x__x_xx_x_x._xx_x_xxxxxxx_xxx_xxx_);
            set
            {
                _x_xxx_xxx_x__x_xx_x_x.____xx__xx_x__x___xx_xxx = value.Family;
                _x_xxx_xxx_x__x_xx_x_x._xx_x_xxxxxxx_xxx_xxx_ = (float)value.Size;
            }
        }
        #endregion Color and Font properties

        /// <summary>
        /// Order matters here. __xx__xxx___x_xxxxxx__xx runs first, and the content handler is
        /// removed only if ____xx_xxx__xx_x_xx_x__ attached it. After base.Dispose, the change
        /// handler is removed and ______xxx__xxx__x_xxx_ is called only if it is not null. Removing
        /// a new EventHandler over the same method and instance works because delegates with the
        /// same target and method compare equal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            __xx__xxx___x_xxxxxx__xx(false);
            if (_xx__x_xx____xx_x__xxx_x)
                ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__xxxx_x_x_______x_xx_x_.___x_x_x_____x___xx_____ -= new EventHandler(_x_x_xxxx__xx__x_x___x_);

            base.Dispose(disposing);
            __x_x_xxxx_xxx___xx__x__.__xx_x__xx_xxx____xxx_xx -= new EventHandler<Ixlerio._xxx_x__xxx___x___x_xxx._xxxxxx___xxxx__x>(____xxx_x_x_xx___x_xxxx_);
            ______xxx__xxx__x_xxx_?.__x_xxx___x__x____xx__x_();
        }

        #region read only properties
        public bool _xxxx___x__x__x_x__xxx => ______xxx__xxx__x_xxx_.___x_xxxx_x__x___x_x_xx;
        public bool HasFocus => ______xxx__xxx__x_xxx_._xxx__xx__x_xxxx__x_;
        /// <summary>
        /// True for zero lines, or for exactly one line of length 0. Any store with two or more
        /// lines counts as non-empty, even if every line is blank.
        /// </summary>
        public bool _x_xxx___xx___xxxx_xxxxx
        {
            get
            {
                int count = __x_x_xxxx_xxx___xx__x__.____x_x_x_x_xx_x_xx_x__;
                if (count == 0) return true;
                if (count > 1) return false;
                return __x_x_xxxx_xxx___xx__x__.__x_xxxx_xx_xxx__x_x___(0).Length == 0;
            }
        }
        #endregion read only properties

        #region Id's
        public Guid _x__x___xxx__xxxxxxxxxxx => _______x_xxxxxxxx__xxxx._x__xx_xxxxxx_xx_x__x_x_;
        public Guid __xx_____xxx_x____x_xxxx => _______x_xxxxxxxx__xxxx._xx_xxxx______x_xx_x_x;
        public Guid _xx__x__x_xx__xx_ => _______x_xxxxxxxx__xxxx.__x___x_xxx_x__x__x___;
        public Guid _x____xx__x_xxx_____x_xx => _______x_xxxxxxxx__xxxx.___xxxx_____x___________;
        public Guid ___x______x_x_x__x_xxxx_ => _______x_xxxxxxxx__xxxx._x_xxx_x_x__x__xxx______;
        public Guid ____xxx_xx_x__x___x_xxxx => _______x_xxxxxxxx__xxxx._x_x_xxx___xxxxx_____x_;
        public Guid _xxxx_x_x____x__xxx__x_ => _______x_xxxxxxxx__xxxx.___x___xx_x_x___xx_xx_;
        public Guid __xxx__xx_xx____x_____xx => _______x_xxxxxxxx__xxxx._xxxxx____x_x___xxxx__xx;

        /// <summary>
        /// True only when the Guid from ___x_xx__x__xxx_x_xx___ is set and no
        /// _x_x_x____xxxx_x_xxxxx_ is attached.
        /// </summary>
        public bool _xxx_xx_____x_x___x_x__ => ___x_xx__x__xxx_x_xx___ != Guid.Empty && _x_x_x____xxxx_x_xxxxx_ == null;

        public Nullable<Guid> _x____xxx____x_xx_x_xx => _x_x_x____xxxx_x_xxxxx_ == null ? (Guid?)null : _x_x_x____xxxx_x_xxxxx_._xxx_x_x_x___x__xx_xxx_x;
        WelreLio._xxxxx_xxxx__x_xx____x.__x_x_____xxxxxx_x_xx___ _x_x_x____xxxx_x_xxxxx_
        {
            get => ___x_x_x__x___xxx;
            // ____xx_x_____xxxxx__.____xx_x___x_x__x__xx_ is updated only when the value switches
            // between null and non-null, and it becomes true when the new value is null. Replacing
            // one non-null value with another leaves it as it was.
            set
            {
                if ((___x_x_x__x___xxx == null && value != null) ||
                (___x_x_x__x___xxx != null && value == null))
                    ____xx_x_____xxxxx__.____xx_x___x_x__x__xx_ = value == null;

                ___x_x_x__x___xxx = value;
            }
        }
        #endregion Id's

        /// <summary>
        /// The subscription happens at most once, guarded by _xx__x_xx____xx_x__xxx_x, and only
        /// when the event source exists. The handler is then called at once so the editor shows the
        /// current content without waiting for the first event. The last assignment runs on every
        /// call.
        /// </summary>
        private void ____xx_xxx__xx_x_xx_x__()
        {
            if (! _xx__x_xx____xx_x__xxx_x && ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__xxxx_x_x_______x_xx_x_ != null)
            {
                _xx__x_xx____xx_x__xxx_x = true;
                ((WelreLio._x__xx_____x____xx_xx_x_.____x_____xx_x_x_xx___xx)_xx___xx_x_x_x_xx_x_x).__xxxx_x_x_______x_xx_x_.___x_x_x_____x___xx_____ += new EventHandler(_x_x_xxxx__xx__x_x___x_);

                _x_x_xxxx__xx__x_x___x_(null, EventArgs.Empty);
            }
            _xx_xx_x_xxxx__x______x_._x__x___x_xx_xx__x = __x_xx___x__xxx____xx_._x__x_xxxx_xx_xx_____xx_._xx_xxxx____xx_x_x_;
        }
    }
}
