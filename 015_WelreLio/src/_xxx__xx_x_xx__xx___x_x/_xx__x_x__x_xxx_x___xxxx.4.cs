/*
 * Implements the notes-editor interface on top of a VBox, loading notes from a source object into
 * an embedded editor and writing edited content back to either an owner or a note. It inserts
 * generated text at the cursor (dates, tables and fixed snippets) and routes clipboard and
 * formatting commands either to a helper component or, when a string field is set, to services as
 * published commands. A cursor-change handler checks a two- or four-character span around the
 * cursor on lines that belong to this editor. When that span matches a set text, it deletes the
 * span after a short delay and publishes a command instead of forwarding the change. The source
 * object's handler is attached at most once and detached in Dispose, which also runs the save
 * routine before releasing the helper component.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using Xwt;
using Xwt.Drawing;
using WelreLio._x_x_x_xxx_x_x_xx___xx__;
using System.Linq;
using System.Text;
using Ixlerio;
using Ixlerio._x______xx__xxxxxxx_xxx;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class _xx__x_x__x_xxx_x___xxxx:VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// Rebuilds the editor's content from the source object's text, and does nothing while that
        /// object is null. Empty or whitespace-only text loads a fresh empty note. Any other text
        /// goes to the first parser and, if that returns null, to the note type's own factory. Only
        /// a non-null result is loaded and announced; when both give null, the text is logged after
        /// a prefix and the editor keeps its current content.
        /// </summary>
        public void __xxxx_xxxxxx__x____x__(object sender, EventArgs e)
        {
            // apply the editable note
            if(_xxxxxxxx__x__xx__xx_x_._xxxxx__xxx______xx____x != null)
            {
                string noteText = _xxxxxxxx__x__xx__xx_x_._xxxxx__xxx______xx____x.__xxx_x__x_xx_xxxx_x_xxx;
                if(string.IsNullOrWhiteSpace(noteText))
                    // new new note
                    _x__x___x___xx_xx_xx_._xxxxxx_x_x_x__xxxx___x(new _x______xx__xxxxxxx_xxx._x_x_x__x_xxxxxx________(), false);
                else
                {
                    _x______xx__xxxxxxx_xxx._x_x_x__x_xxxxxx________ note = __x__x___xxx_xx____xxxx._xx____xxxxx_x___x____x_(noteText);
                    // The factory is tried only after the first parser returns null, so the first
                    // parser wins whenever both could read the text.
                    if(note == null)
                        note = _x______xx__xxxxxxx_xxx._x_x_x__x_xxxxxx________.__x_____xx_xx_x_x_xxxxxx(noteText);
                    if(note != null)
                    {
                        _x__x___x___xx_xx_xx_._xxxxxx_x_x_x__xxxx___x(note, false);

                        // Raised only after a successful load, with this editor as sender; the
                        // null-conditional chain turns it into a no-op when either link is null.
                        __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x?._xx_xx_xx__x_x_xx_xxxxxx?.__xx___x__xx__x_x_xx__x(this, EventArgs.Empty);
                    }
                    else
                        _x_x__xx__xx__xx_x____xx.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("ðÜ\u00AD§·½À\u0093\u0081Õ\u0090kjv9TOKXYc,#72F\u001E\u0011\u000Föàþðí\u009F\u008C", "") + noteText));
                }
            }
        }

        /// <summary>
        /// Inserts the current local time as text. The format string from settings is used only
        /// when its setting flag is on and that format passes the check. Otherwise the localization
        /// helper formats the date.
        /// </summary>
        public void _x___xx__x_x__x_x_xxxxx()
        {
            // Read once, so whichever formatting path runs renders the same instant.
            DateTime now = DateTime.Now;
            string dateText = null;
            if(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_.____xx__xx____xxxx___xxx && _xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__._xxxxx_xxxx_xxxxxxx_x_x(
                ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx___xx_x___x_xxxxx_x_))
                dateText = now.ToString(_xxx______xxxxx_xx__xxx_._____x__x___x_xxxx__x__._xx_xxxx_xx___x____xx_x(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx___xx_x___x_xxxxx_x_));
            else
                dateText = ___xx_xxx_________xx_x__.Localization.FormatDate(now, false, true, true, true, false);
            bool inserted ;
            // This is the same editor mode flag that sets the character count in the cursor
            // handler; when it is off, the date goes in at the cursor.
            if (!_x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_)
            {
                _x__x___x___xx_xx_xx_.___x__xx_xx__xx____xxx_(dateText, out inserted);
            }
            else
            {

                // In the mode, the date replaces the range between the position object's two ends
                // instead of being inserted.
                _x__x___x___xx_xx_xx_.___x_xxx__x___xx_xxx(dateText, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, out inserted, false);
            }
        }

        /// <summary>
        /// Inserts a text table of the given size, unless the current line passes either of the two
        /// document checks. The text is a prefix, then for each row one cell piece per column
        /// followed by a row terminator. For example, 3 columns by 2 rows append 1 + 2 × (3 + 1) =
        /// 9 pieces. Zero rows give only the prefix, and zero columns give rows made only of
        /// terminators.
        /// </summary>
        public void ____x_xx_x_x__xx_xxx_xx(int columns, int rows)
        {
            if (__x__xx_______xx___x_xx.__x_xx__x___xx___x__x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_)
                || __x__xx_______xx___x_xx.__xx___xxx__xxx___x_xxxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_))
                return;

            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append(_xx___xxxxxxx_xxxxxx__x("\u0012", "Uñ\u000EÂ\u009F!òDêÉ°"));
            for(var row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                    builder.Append(_xx___xxxxxxx_xxxxxx__x("ý", "4\u0092^\\x@ë\u0089û"));
                builder.Append(_xx___xxxxxxx_xxxxxx__x("\u000Fp", "-~/\u0098"));
            }
            string tableText = builder.ToString();
            //Cursor the offset debût du tableau
            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position = _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_;
            bool inserted;
            _x__x___x___xx_xx_xx_.___x__xx_xx__xx____xxx_(tableText, out inserted);
            //on déplace le curseur dans la première cellule
            position = new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(position.____x_x___x__xxxxx_x_x_ + 1, 1);
            _x__x___x___xx_xx_xx_._x__xx_xxx_____xx_xxxxx(position, false, false);
        }

        /// <summary>
        /// Skipped on lines that pass the first document check. Otherwise a resolved service
        /// supplies text, and the callback inserts whatever text it is given into the editor.
        /// </summary>
        public void __xx_xxx_xx_x__x__xx_x_()
        {
            if (__x__xx_______xx___x_xx.__x_xx__x___xx___x__x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_))
                return;
            _xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.______x__xx____xx_xxx_x_>().___x______x_xxxx__xx__x(new Action<string>(text => _x__x___x___xx_xx_xx_.___xxxxx___x__xxx_xxx_xx(text, false)));
        }

        /// <summary>
        /// Inserts a shared constant followed by a string from the string helper, and is skipped on
        /// lines that pass either document check.
        /// </summary>
        public void _xx__x__xxx__xxxx_xx_x_()
        {
            if (__x__xx_______xx___x_xx.__x_xx__x___xx___x__x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_) 
                || __x__xx_______xx___x_xx.__xx___xxx__xxx___x_xxxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_))
                return;
            string text = Ixlerio._x__xx__x_xxxxx_xx______.__xxxx___x____xxx_x___x_.__x_x__x__x_xxxx__xxxx_x+ _xx___xxxxxxx_xxxxxx__x("¿", "æü\u0082OVfÏê.");
            // A leading piece is added only when the cursor column is above 0, so at column 0 the
            // snippet starts exactly at the cursor.
            if (_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.______xxx___x__x__x__x_x > 0)
                text = _xx___xxxxxxx_xxxxxx__x("\u008B", "£Q\u0085\u0007") + text;
            bool inserted;
            _x__x___x___xx_xx_xx_.___x__xx_xx__xx____xxx_(text, out inserted
            );
        }

        public void _x_x_xxxxxx______x_x_xx()
        {
            if (__x__xx_______xx___x_xx.__x_xx__x___xx___x__x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_))
                return;
            // Wraps the shared constant between two strings from the string helper; only the first
            // document check can stop this insert.
            string text = _xx___xxxxxxx_xxxxxx__x("²¹", "·\u0087Å\u0091Ç") + Ixlerio._x__xx__x_xxxxx_xx______.__xxxx___x____xxx_x___x_._x__x__xx__x____xx_xxxx + _xx___xxxxxxx_xxxxxx__x("ÿÆ", "\u008E)o´G7s¢:6ØD3");
            bool inserted;
            _x__x___x___xx_xx_xx_.___x__xx_xx__xx____xxx_(text, out inserted
            );
        }

        public void __x_x__xxxxxx_x__xxx__x_()
        {
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx._xx__xxx________x_x_xx();
        }

        /// <summary>
        /// Passes the selected text to a static component, but only while that component's flag is
        /// on.
        /// </summary>
        public void ____x_x_xx_xxxxxxxxx_xx_()
        {
            if (!___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xxxx____xxxx___xx_x_)
                return;
            // When the position object reports false, the editor call runs first so it can change
            // that state; if the flag is still false afterwards, the reader below returns an empty
            // string.
            if (!_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx)
                _x__x___x___xx_xx_xx_.____xxx_x_xxxx____xx_x_(false, false);
            var selectedText = _xxxxx_xx_x__x__xx_x_();
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_x__x_x__xxx_xx__xxx(selectedText);
        }

        /// <summary>
        /// Returns the document text between the position object's two ends. It returns an empty
        /// string when the position flag is false or the document returns null, so callers never
        /// receive null.
        /// </summary>
        private string _xxxxx_xx_x__x__xx_x_()
        {
            if (!_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx)
                return "";
            string text = __x__xx_______xx___x_xx.__x___xx_xxxxxxx____x_(
                _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_,
                _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x,
                false);
            if (text == null)
                return "";
            else
                return text;
        }

        #region font handling

        /// <summary>
        /// Pushes the font setting to the component when the component exists, and to the editor
        /// only while the helper component's flag, read through the property further down, is on.
        /// </summary>
        public void _x_x_____x_xx_xx________()
        {
            if (__xxx_x__xxxx__x_xxx__x_.__xx___x___x___xxx___x != null)
                __xxx_x__xxxx__x_xxx__x_.__xx___x___x___xxx___x._xxx__xx__x_x_xx____x__x = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xxx_x_xx____xx__xxx_x;

            if (_x__x_xxxxx_x_x__xxxxx__)
                _x__x___x___xx_xx_xx_._x_____xxx_____x_x__xx__ = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xxx_x_xx____xx__xxx_x;
        }

        #endregion//font handling

        #region IIxlerioNotesEditor

        public void SetFocus()
        {
            _xx_x_x__xxx_xxx__xxx__x._xxx_xx___xx_xx_xxx__x_();
        }

        public bool Sensitive
        {
            get { return __x__xx_______xx___x_xx.____x___x__x_xxx_x_; }
            set { __x__xx_______xx___x_xx.____x___x__x_xxx_x_ = true; }
        }

        /// <summary>
        /// Paste is plain text only when the setting flag is on and the clipboard holds neither an
        /// image nor a URI. With either of those present, formatting is kept even if the setting
        /// asks for plain text.
        /// </summary>
        public bool ____xx___x_xx__x_x_x_() //paste
        {
            bool plainText = false;
            if(___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__x_x_xxx_x_xxx_x_x__ && !Clipboard.ContainsData(TransferDataType.Image) && !Clipboard.ContainsData(TransferDataType.Uri))
                plainText = true;
            _xx_x_x__xxx_xxx__xxx__x._xxxxx_xxxxx__x___xx_(plainText, ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_x_x_xxx_x_x_xx___xx__ );
            return true;
        }

        /// <summary>
        /// Copy is plain text exactly when the same setting flag is off, the reverse of the paste
        /// test, and the clipboard is not inspected.
        /// </summary>
        public bool __xxxxxx_x_x___xxx_xx()//copy
        {
            bool plainText = false;
            if(!___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__x_x_xxx_x_xxx_x_x__)
                plainText = true;
            _xx_x_x__xxx_xxx__xxx__x._xxxxx_xxxxx__x___xx_(plainText, ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_x_x_xxx_x_x_xx___xx__ );
            return true;
        }

        /// <summary>
        /// When the string field is non-empty, the action is published as a command through a
        /// resolved service and the helper component is not called. Otherwise the helper handles it
        /// directly. The method returns true either way.
        /// </summary>
        public bool _______x__x_xx_xxx_xx_x_()
        {
            if (!string.IsNullOrEmpty(____x_____x_____))
                _xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.___x__xx_xxxx_____xxx>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_._x___x_____x_x__x__xxx__));
            else
                _xx_x_x__xxx_xxx__xxx__x._x____x_x____xxx__x_xxx();
            return true;
        }

        /// <summary>
        /// Same split as the method above, with a different service type on one side and a command
        /// value for the helper on the other.
        /// </summary>
        public bool _____x__x_xxx___xx__xx__()
        {
            if (!string.IsNullOrEmpty(____x_____x_____))
                _xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.___x_x____x_x_x___xxxx>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_._x___x_____x_x__x__xxx__));
            else
                _xx_x_x__xxx_xxx__xxx__x.___xx_x_x_x__x___x_xx__x(Ixlerio.__x_xx_xx_xx______xx_x._______xx_xx_x__xx_x);
            return true;
        }

        /// <summary>
        /// Sends its command only while the document's flag allows it.
        /// </summary>
        internal void _x_x_xx__xxx_x_x_xx_xx__()
        {
            if (!__x__xx_______xx___x_xx.__x_x_xx_xxxx___xxxxxxx_)
                return;
            _xx_x_x__xxx_xxx__xxx__x.___xx_x_x_x__x___x_xx__x(Ixlerio.__x_xx_xx_xx______xx_x._________x__xx__x_xxx_x);

        }

        /// <summary>
        /// Guarded by a flag on the editor's own object rather than on the document.
        /// </summary>
        internal void ____x__x__xx_xx___x_x__x()
        {
            if (!_x__x___x___xx_xx_xx_._xx_xxx_x_____xx___xx__.__x_x_xx_xxxx___xxxxxxx_)
                return;
            _xx_x_x__xxx_xxx__xxx__x.___xx_x_x_x__x___x_xx__x(Ixlerio.__x_xx_xx_xx______xx_x._______x_x_xxx_xx_);
        }

        /// <summary>
        /// This method and the next send their command without any check.
        /// </summary>
        internal void __xxxx_x__xx_x__x_xx_()
        {
            _xx_x_x__xxx_xxx__xxx__x.___xx_x_x_x__x___x_xx__x(Ixlerio.__x_xx_xx_xx______xx_x._xxx__xx_xxxxx__x_);
        }

        internal void _x______xxxxx__xx_____xx()
        {
            _xx_x_x__xxx_xxx__xxx__x.___xx_x_x_x__x___x_xx__x(Ixlerio.__x_xx_xx_xx______xx_x.____x_x__x_x_xx__x_);

        }

        public bool _x__xx__x_x__x__x_x__
        {
            get { return __x__xx_______xx___x_xx.____xxxxxxxxx_x___xxx__; }
        }

        public bool _x_x______xxxxx__x______
        {
            get { return __x__xx_______xx___x_xx._xx___x___x_xxx__x___x; }
        }

        public void _x_x_x_xx__xxxxxx_x__()
        {
            _x__x___x___xx_xx_xx_.__x_xx___xxxxx__x__x__xx();
        }

        public void __x______xxxx__xx_x_x_()
        {
            _x__x___x___xx_xx_xx_.__x______x_x_xx_x_x_x();
        }

        /// <summary>
        /// Moves to the document start, then to DocumentEnd with its first flag set, a flag the
        /// start move leaves clear. It then builds a selection object from the editor's position
        /// object and sets that selection on the editor.
        /// </summary>
        public bool _x__xxx_x_x_xxxx_xx___()
        {
            _x__x___x___xx_xx_xx_._x__xx_xxx_____xx_xxxxx(Ixlerio.__xx_xxx___x_x___xxx____.________________x_x___x, false, false);
            _x__x___x___xx_xx_xx_._x__xx_xxx_____xx_xxxxx(Ixlerio.__xx_xxx___x_x___xxx____.DocumentEnd, true, false);

            Ixlerio._x__xx__x_xxxxx_xx______.___xxxxx_x____x_xxxxxxxx selection = new Ixlerio._x__xx__x_xxxxx_xx______.___xxxxx_x____x_xxxxxxxx();
            selection._xxx_x__x____x__x__x__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_);
            selection.___x_x_____xxxx_xxxxxxx();
            _x__x___x___xx_xx_xx_.__x_x__xx_xxx___x__xxxxx(new Ixlerio._x__xx__x_xxxxx_xx______._xxxxx_xx_____x__(selection), false);
            return true;
        }

        public void _x_xxx__x_xxx___xx__x__(bool show)
        {
            // The switch passes show straight through: false hides and true shows.
            switch(show)
            {
                case false://hide
                    __xxx_x__xxxx__x_xxx__x_.__x_xx__xxx___x_xx__xxxx(false);
                    break;
                default://show
                    __xxx_x__xxxx__x_xxx__x_.__x_xx__xxx___x_xx__xxxx(true);
                    break;
            }
        }

        public Color TextColor
        {
            get
            {
                // Both the getter and setter go through the converter, so a read returns the
                // converter's result for the editor's stored value, not the exact Color that was
                // assigned.
                return _xx_xxx__x___x_x_____x._xx_______xxx___xx__xx_x(_x__x___x___xx_xx_xx_._____x___xxx_xxx_x_x_xx_._____x__x_xxxx_x_____x__);
            }
            set
            {
                _x__x___x___xx_xx_xx_._____x___xxx_xxx_x_x_xx_._____x__x_xxxx_x_____x__ = _xx_xxx__x___x_x_____x._xxx___x______xx_x__x_x_(value);
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return _xx_xxx__x___x_x_____x._xx_______xxx___xx__xx_x(_x__x___x___xx_xx_xx_._____x___xxx_xxx_x_x_xx_._x_xx____x__xxxxx___x__);
            }
            set
            {
                _x__x___x___xx_xx_xx_._____x___xxx_xxx_x_x_xx_._x_xx____x__xxxxx___x__ = _xx_xxx__x___x_x_____x._xxx___x______xx_x__x_x_(value);
            }
        }

        public Xwt.Drawing.Font Font
        {
            get
            {
                // Built fresh on each read from the editor's family name and size.
                return Xwt.Drawing.Font.FromName(_x__x___x___xx_xx_xx_._x______x_xx_xx_xxxxxx).WithSize(_x__x___x___xx_xx_xx_._xxx_xx___x___x_x_xx);
            }
            set
            {
                _x__x___x___xx_xx_xx_._x______x_xx_xx_xxxxxx = value.Family;
                // Narrowed to float, so a size such as 12.345678901 comes back as the nearest
                // float value.
                _x__x___x___xx_xx_xx_._xxx_xx___x___x_x_xx = (float)value.Size;
            }
        }

        //handle textCursor Changes
        private void __xxxx__x______x_xxxx__x(object sender, Ixlerio._x__xx__x_xxxxx_xx______._xxxx_xxx__xxx__xxx_x__ e)
        {
            // The count is 2 in the editor mode and 1 otherwise; the span checked around the
            // cursor is twice that long.
            int charCount = _x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_ ? 2 : 1;
            // All three conditions must hold. The change counted exactly charCount, the cursor
            // column leaves at least charCount characters before it, and the owner id of the
            // cursor's line equals this editor's id.
            if(e.__xxx_x___x_xxxxxx__x == charCount//one letter modified
                && e._x_x___x__x__xxx___x_xx_.______xxx___x__x__x__x_x > charCount - 1
                && __x__xx_______xx___x_xx._x___xx_xx___xx___x__xxx(e._x_x___x__x__xxx___x_xx_.____x_x___x__xxxxx_x_x_) == ____x_xx___xxxx_____xxxx)
            {
                string lineText = __x__xx_______xx___x_xx.__xx____x_xxxxxx_x_xx_x_(e._x_x___x__x__xxx___x_xx_.____x_x___x__xxxxx_x_x_);
                try
                {
                    // Starts charCount before the cursor and spans charCount characters on each
                    // side: with a count of 1 and the cursor at column 5, it reads columns 4 and
                    // 5. If the line is too short for that span, Substring throws
                    // ArgumentOutOfRangeException, which the catch logs before the change is
                    // forwarded below.
                    string typedText = lineText.Substring(e._x_x___x__x__xxx___x_xx_.______xxx___x__x__x__x_x - charCount,
                        charCount * 2);
                    if(!_x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_
                        && typedText == _xx___xxxxxxx_xxxxxx__x("¢Z", "¶·FE\u0091")
                        ||
                        _x__x___x___xx_xx_xx_._x_x_____x_x_x_x_x___x_
                        && typedText == _xx___xxxxxxx_xxxxxx__x("éç\u009F\u0091", "\u000CØ~Rè\u0091+b8\u008B\n\tj;%p\u0016")  
                        )
                    {
                        // After a delay of 50, the callback replaces the span from charCount
                        // before to charCount after the cursor with an empty string. It then
                        // collapses the selection at the span's start and publishes a command. The
                        // callback returns false.
                        ____xxxxx_xxx__xx___x_x_._x_x__xxxx_x_xx_xxx___x_(50, () => {
                            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x start =
                            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x._xxxx_x__xxx___x_x_____x(e._x_x___x__x__xxx___x_xx_, -charCount);
                            Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x end =
                                Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x._xxxx_x__xxx___x_x_____x(e._x_x___x__x__xxx___x_xx_, charCount);

                            bool replaced;
                            _x__x___x___xx_xx_xx_.___x_xxx__x___xx_xxx("", start, end, out replaced, false);
                            _x__x___x___xx_xx_xx_._xx_xx__xxxxx_____x__x_(start, start, false);

                            _xxx__x_xx__x_x_x__xx_x_.__x________xxx_x____x__x<_____xx_x___xx__xxxx___x.______x_x__xx__x___xx_x_>().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_._x___x_____x_x__x__xxx__));
                                
                            return false;
                        }
                        );
                    }
                    // Once the three conditions hold and no exception occurs, the method ends
                    // here, so listeners never see this change, whether or not the span matched.
                    return;
                }
                catch (Exception ex)
                {
                    _x_x__xx__xx__xx_x____xx.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("ÀôðÿÑÜÆÙÓä¼º°\u008C\u0082Î\u0099\u0093k`{wG\u0007HZNc>((:\u0002M\0\u001Eúýª·", "ý×u:\u00844ê") + ex.Message));
                }
            }
            // Reached only when the conditions failed or the span read threw.
            _xxx_xx_x_x__x_?.Invoke(this, e);
            __x_xx_xx__xx_____x__xx._____xxx__xxx_xx____xx(_xxxxxxxx__x__xx__xx_x_._x_xxx___xxx_xx_xx_x___._xx_x_xxx__x_x__x__x__);
        }

        #endregion//IIxlerioNotesEditor

        protected override void Dispose(bool disposing)
        {
            // Runs the save routine with the editor call included, before anything is detached or
            // disposed.
            _____x__xxx__xx__xxx_x_(false);

            // Detaches only if the handler was attached, which the attach method records in this
            // flag.
            if(_x_x_x___xxx_x___x______)
                _xxxxxxxx__x__xx__xx_x_._x____x_xx____xx_____x.__x__xxxxxx___x_xx_ -= __xxxx_xxxxxx__x____x__;

            base.Dispose(disposing);

            __x__xx_______xx___x_xx._x___x__x_xx__xxx__x____ -= __xxxx__x______x_xxxx__x;

            // The helper component may be null here, hence the null-conditional call.
            _xx_x_x__xxx_xxx__xxx__x?.___x___xx__x_xx__xx__x();
        }

        public bool _x__x_xxxxx_x_x__xxxxx__
        {
            get { return _xx_x_x__xxx_xxx__xxx__x._x_xxx___x_xx_xx_xxxxx__; }
        }

        public bool HasFocus
        {
            get { return _xx_x_x__xxx_xxx__xxx__x._x_x___x______x_x__x;}
        }

        public bool __xx__xxx_x_x______x_xx
        {
            // Empty means either no lines, or exactly one line of length 0; any second line counts
            // as content, even if it is blank.
            get{
                int lineCount = __x__xx_______xx___x_xx._____x___xx___x_x___xxx_;
                if(lineCount == 0)
                    return true;
                else if(lineCount > 1)
                    return false;
                else
                    return __x__xx_______xx___x_xx.__xx____x_xxxxxx_x_xx_x_(0).Length == 0;
            }
        }

        /// <summary>
        /// This and the following seven ids are read from the holder object on every access and
        /// have no setter.
        /// </summary>
        public System.Guid ____x_xx___xxxx_____xxxx
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x.__xx_x__xx_xxxxxxxx_;
            }
        }

        public System.Guid __x_x__x_xx_xxxx__x_
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x._xxxx___x___xx_x_xxxx_xx;
            }
        }

        public System.Guid __xxxxxx_____x_x
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x._xx_xxxx___xx____x_x___x;
            }
        }

        public System.Guid ___xx_x_x_xx__xxxx_xxx_x
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x._x___x_x__x__xxx_____x__;
            }
        }

        public System.Guid ____xx__x__xx_x__x_____x
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x.__xxx___xx___x____x___x_;
            }
        }

        public System.Guid __xx__x____x_xx__xx_x_xx
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x.__xx__x_x_xx___x_x____x_;
            }
        }

        public System.Guid _x_x___xx_x__xx____x_x
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x.__x_x_xxxxx__xxxxx_xx_;
            }
        }

        public System.Guid ___x__x_x__x_xx_x_x_x__x
        {
            get
            {
                return __x__xxx_x__xx_xxxx____x.___xx_x___x_x__x_xxxxx_;
            }
        }

        public System.Guid _x__xxxxx_xxx___xxxx_x_x// currentowner
        {
            get{
                return _x_x_x__x______x__x__xxx;
            }
            // Acts only on a real change: assigning the current value touches neither the field
            // nor the copy kept on the other object.
            private set{
                if(value != _x_x_x__x______x__x__xxx)
                {
                    _x_x_x__x______x__x__xxx = value;
                    _xx_xx_x___xx__xxx_x_xxx.___xxx___x_xx__x__x_xx__ = _x_x_x__x______x__x__xxx;
                }
            }
        }

        //this is the current thing edited in the windows, true edited of this editor instance
        public WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.__x__x_xxxxxxx__xxx_xxx.__xx____xx___xxx_xxx___x __xxx_x__x_xx____x_x__xx{
            get;private set;
        }

        public bool ________x_x__xx__x_xxxx_
        {
            get{
                // True only with a non-empty owner id and no note, the case in which the save step
                // writes back to the owner.
                return _x__xxxxx_xxx___xxxx_x_x != System.Guid.Empty && ___xxx_x__x__x__xxxx_xx == null;
            }
        }

        public Guid? ___xxx_____x______xx_x__
        {
            get{
                // Null when no note is being edited.
                if(___xxx_x__x__x__xxxx_xx != null)
                    return ___xxx_x__x__x__xxxx_xx.__xx_xx_____xxxx__x_____ ;
                else
                    return null;
            }
        }

        private WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___x__x___xxxxx  ___xxx_x__x__x__xxxx_xx //the note the user is editing of this editor instance if any
        {
            get{return __x____x_xxxxx_x__x____;}
            // The component's flag is written only when the value switches between null and
            // non-null, and it becomes true when the note is cleared; replacing one note with
            // another leaves it untouched.
            set{
                if((__x____x_xxxxx_x__x____ == null && value != null) ||
                    (__x____x_xxxxx_x__x____ != null && value == null))
                    __xxx_x__xxxx__x_xxx__x_._____xx_x_xxx__xxxx__ = value == null;
                __x____x_xxxxx_x__x____ = value;
            }
        }

        private void ___x_xx_x__xxx_x_xxx_x__()
        {
            // The flag makes sure the handler is added once, and only after the source object
            // exists. The immediate call with a null sender loads the current note without waiting
            // for the first event.
            if(!_x_x_x___xxx_x___x______ && _xxxxxxxx__x__xx__xx_x_._x____x_xx____xx_____x != null)
            {
                _x_x_x___xxx_x___x______ = true;
                _xxxxxxxx__x__xx__xx_x_._x____x_xx____xx_____x.__x__xxxxxx___x_xx_ += __xxxx_xxxxxx__x____x__;
                __xxxx_xxxxxx__x____x__(null, EventArgs.Empty);

            }

            _xx_xx_x___xx__xxx_x_xxx.__xxx_x_x_xxx__x___xxx_x = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__x__xxx___xx__x_x__; //whatever event we get update the toolbar based on the editor state
        }

        internal void _____x__xxx__xx__xxx_x_(bool skipEditorFlush = false)
        {
            // The save steps run only while this guard is on; otherwise a message is logged and
            // nothing is saved.
            if(_____x_xxx_xx_x_x_____x_)
            {
                // The editor call is skipped when skipEditorFlush is true. The five steps below
                // run in every case, in this fixed order, ending with the holder's own step.
                if (!skipEditorFlush)
                {
                    _x__x___x___xx_xx_xx_.__xx__xxx_x__x_xx_x__();
                }

                __x________x__x_xxx_x();
                __x_xx___xxxx__xxxx___();
                ___xxxx__x_xx___xxxxx___();
                _xx_xxx_xx__x__x_x_x_xx();
                __x__xxx_x__xx_xxxx____x.___xx_____xxxx_x_xxxx__();
            }
            else
                _x_x__xx__xx__xx_x____xx.__x_xxxx__xxx___x__x____(_xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(_xx___xxxxxxx_xxxxxx__x("Àúè\u0083ÙÐÎÖ¨ªôµ\u008D\u009D\u0095\u0084ÞudzxG\tD_[<l73\u0005H\u0001\u0019\t¤íû÷ÉÔÆ\u0095Ð¬«µ±±\u0081Ã", "a\tû(¡MA{d")));
        }

        //set while the edited content is being saved so others know this modification comes from the editor
        public bool ___x_xxx___xx______x___x{ get; private set; }

        private void __x_xx___xxxx__xxxx___()
        {
            // Writes only when the document reports a change for this editor's id. The content is
            // read, and the document's second call with the id is made, before any write.
            if (__x__xx_______xx___x_xx._xx__x__xx__x___x__x___(____x_xx___xxxx_____xxxx))
            {
                string content = __x__xx_______xx___x_xx.__x_xx___x__x__xx_x(____x_xx___xxxx_____xxxx);
                __x__xx_______xx___x_xx.__x_xxx__xx__xx__x_(____x_xx___xxxx_____xxxx);

                // With an owner and no note, the content goes to the owner together with the
                // edited item. The save flag is set for exactly that call and is reset even if the
                // call throws.
                if(________x_x__xx__x_xxxx_)
                {
                    this.___x_xxx___xx______x___x = true;
                    try
                    {
                        _xxxxxxxx__x__xx__xx_x_._xxxx_x_xxx______x__x__x(_x__xxxxx_xxx___xxxx_x_x, __xxx_x__x_xx____x_x__xx, content, false,
                            WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x_xx_x___xx_xx_x._x___x_xx_x____x__xxxx);
                    }
                    finally
                    {
                        this.___x_xxx___xx______x___x = false;
                    }
                }
                else if(___xxx_x__x__x__xxxx_xx != null)
                    ___xx_xxxxxx_xx_xx__(___xxx_x__x__x__xxxx_xx._xx_xx_x__x___xxx_xx_x_x, content);
                else
                    throw new System.Exception(_xx___xxxxxxx_xxxxxx__x("Ïüèëß\u008DÐÔ¡¼½²°\u0091Ì\u0080\u0092m||s>KIE_3h-3}\0\u0002\0\rù", "àñâÔgºna"));
            }
        }

    }
}
