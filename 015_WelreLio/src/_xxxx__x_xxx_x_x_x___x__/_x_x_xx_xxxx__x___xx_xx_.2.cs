/*
 * Inserts generated text into the wrapped editor `_xxxx_x_x__xx_x____x_x__`, forwards clipboard,
 * focus and file-completion signals to `_xxx__xx_xx___xx_x_xxxx_`, and maps colour and font
 * properties onto the editor, all inside an Xwt.VBox that implements the notes-editor interface.
 * Most insert methods first run the same checks on the line of the current start position and
 * return early when those checks fail. A link click is matched against the characters around the
 * clicked position. On a match, a delayed callback replaces those characters, and any other click
 * is passed on to subscribers. UpdateNote runs a fixed sequence of steps in which SaveNoteText
 * writes the text either through `_xxxx__x_x____x___xx____` or to the page tab object. Dispose
 * calls UpdateNote before it detaches any handler.
 */
using System;
using System.Text;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public partial class _x_x_xx_xxxx__x___xx_xx_ : Xwt.VBox, Ixlerio.______x_xx____xxx_xx_x_.IIxlerioNotesEditor
    {
        /// <summary>
        /// 在编辑器中插入当前日期时间的文本。
        /// </summary>
        public void _x_xxxx__xxxxxxxx__x___()
        {
            // The time is read once, so whichever formatting branch runs uses the same instant.
            DateTime curDt = DateTime.Now;

            string text;
            // The custom format string from Settings is used only when its setting flag is on and
            // the string passes the check on `_xxxx_xxxxxxxx______x___`. Otherwise the fixed
            // formatter with its six boolean flags produces the text.
            if (_x_xx__xx__x_xxx___x_xx_.Settings._xxx_xxxxxx___xxxxx__x_ &&
                WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___._xx_xxx_x_xxxxx____xxxx(_x_xx__xx__x_xxx___x_xx_.Settings._x_xx__xxx_xxxx_x__x___))
            {
                text = curDt.ToString(WelreLio._____x__x__x_xx___x_x_._xxxx_xxxxxxxx______x___.__x_x__xxx__xxx_x___x__x(_x_xx__xx__x_xxx___x_xx_.Settings._x_xx__xxx_xxxx_x__x___));
            }
            else
            {
                text = WelreLio._____x__x__x__xxx_______.__xx__x___x__x__x_x____x.__x_x_x__xxxxx____xxxx_x(curDt, false, true, true, true, false);
            }

            bool inserted;
            // When `__xxx_xxxxx__x__xxx__x` is false, the text goes through the plain insert call
            // and the method ends. Otherwise the text replaces the span between the two positions
            // held by `__xxx___x___xx_x___xxx_`. Neither path checks the inserted flag.
            if (!_xxxx_x_x__xx_x____x_x__.__xxx_xxxxx__x__xxx__x)
            {
                _xxxx_x_x__xx_x____x_x__.__xx__xx__x__x___xxx(text, out inserted);
                return;
            }
            _xxxx_x_x__xx_x____x_x__.______xxxxxxxxxxx___x_x_(text, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out inserted, false);
        }

        /// <summary>
        /// 按给定的列数和行数生成内容并插入编辑器。
        /// </summary>
        /// <param name="width">列数。</param>
        /// <param name="height">行数。</param>
        public void _x_x_x____x___x___x__x__(int width, int height)
        {
            // Nothing is inserted when either check on the start position's line returns true.
            if (__x_xxxxxxx_x___x_xx___._xxx_______xx__x_x_xxxxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx) ||
                __x_xxxxxxx_x___x_xx___.___x_x_x__x_xxx_x__(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx))
            {
                return;
            }

            // The text is built from one leading piece, then for each row it adds width cell
            // pieces followed by one row-end piece. For example, width 3 and height 2 give 1 +
            // 2×(3+1) = 9 pieces. Height 0 leaves only the leading piece, and width 0 gives the
            // leading piece plus one row-end piece per row.
            StringBuilder mk = new StringBuilder();
            mk.Append(_x___xxx_xx__x_xxx__xxx_("«", "fóÚlýáïÓØ\u0001\u0014ÈÈ"));
            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ position;
            int row, column;
            for (row = 0; row < height; row++)
            {
                for (column = 0; column < width; column++)
                {
                    mk.Append(_x___xxx_xx__x_xxx__xxx_("\u009C", "¥òª\u009D"));
                }
                mk.Append(_x___xxx_xx__x_xxx__xxx_("ö\u009B", "§6Ak"));
            }
            string str = mk.ToString();
            // The start position is captured before the insert, so the cursor move below is
            // relative to where insertion began and not to where it ended.
            position = _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x;

            bool inserted;
            _xxxx_x_x__xx_x____x_x__.__xx__xx__x__x___xxx(str, out inserted);

            position = new Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(position.__xxx_x_xxx_xxx_x_____xx + 1, 1);
            _xxxx_x_x__xx_x____x_x__._xxxx__x_xx_x__x_x_x_x(position, false, false);
        }

        public void _x__xxxx___x___x___xx_x()
        {
            if (__x_xxxxxxx_x___x_xx___._xxx_______xx__x_x_xxxxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx))
            {
                return;
            }

            // The item fetched from MainMenu receives a callback, and only that callback passes
            // the returned text to `_x___xx__xxx_xx_x_xx_x_x`. The item decides when, or whether,
            // the callback runs.
            MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._xxx___xx___x_x_x__x__>().__x___x_xxxxxx_xx_xx_(delegate (string text) {
                _xxxx_x_x__xx_x____x_x__._x___xx__xxx_xx_x_xx_x_x(text, false);
            });
        }

        public void _x_x_xx___x_xxxxxxxx__xx()
        {
            if (__x_xxxxxxx_x___x_xx___._xxx_______xx__x_x_xxxxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx) || __x_xxxxxxx_x___x_xx___.___x_x_x__x_xxx_x__(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx))
            {
                return;
            }
            // The content is a constant followed by a decoded suffix.
            string content = Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__.____x__x___x_xx_xxxx_x_ + _x___xxx_xx__x_xxx__xxx_("»", "VÏºÐ)³\\`\u0002");
            // When the start column is greater than 0, an extra decoded prefix is placed in front,
            // so the prefix is added only when the cursor is not at column 0.
            if (_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx > 0)
            {
                content = _x___xxx_xx__x_xxx__xxx_("M", "") + content;
            }
            bool inserted;
            _xxxx_x_x__xx_x____x_x__.__xx__xx__x__x___xxx(content, out inserted);
        }

        public void _xx_x_x_x_x_x__xx__xx__()
        {
            if (__x_xxxxxxx_x___x_xx___._xxx_______xx__x_x_xxxxx(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx))
            {
                return;
            }
            // The same constant class supplies the middle part, which is wrapped between two
            // decoded pieces.
            string content = _x___xxx_xx__x_xxx__xxx_("\u0086\u008D", "") + Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__.___x_xx_x_xx___x_x_x__ + _x___xxx_xx__x_xxx__xxx_("!(", "");
            bool inserted;
            _xxxx_x_x__xx_x____x_x__.__xx__xx__x__x___xxx(content, out inserted);
        }

        public void ___x_x__x_xx____x___xx_x()
        {
            _x_xx__xx__x_xxx___x_xx_.Platform.___x_x_x__x_x_x__x_xx_xx();
        }

        public void ____xx__xx__x_x__x_xx_()
        {
            // This does nothing unless the Platform flag is set.
            if (!_x_xx__xx__x_xxx___x_xx_.Platform.___xxxx___x_x___xxx_x__)
            {
                return;
            }
            // When the range flag is off, `___xx_xx____x_x_x__x_` is called first so that
            // GetRangeText can see a range. If the flag is still off afterwards, the text sent to
            // Platform is "".
            if (!_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x)
            {
                _xxxx_x_x__xx_x____x_x__.___xx_xx____x_x_x__x_(false, false);
            }
            string text = GetRangeText();
            _x_xx__xx__x_xxx___x_xx_.Platform._x__x__xx_____xx_xxx__x_(text);
        }

        /// <summary>
        /// 获得编辑器当前区间内的文本，不可编辑或无结果时返回 ""。
        /// </summary>
        private string GetRangeText()
        {
            if (!_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x____xxx_xxxx____x_x_x)
            {
                return "";
            }
            // Both the flag check and the null check return "", so callers always get a string and
            // never null.
            string result = __x_xxxxxxx_x___x_xx___.____x_x____xx_xx_xxxx__x(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, _xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, false);
            if (result == null)
            {
                return "";
            }
            return result;
        }

        public void __x__xxx____x_x_xx_x_()
        {
            // The same settings value is copied to two places. The first copy happens only when
            // the static object exists. The second happens only when `____x___x_xx_x_xxx_xxxx_` is
            // true, and that property reads `_xxx__xx_xx___xx_x_xxxx_`.
            if (__x___xx_xx__x_x_xx_x__x._xx_xx___xx_x__x_x____x_ != null)
            {
                __x___xx_xx__x_x_xx_x__x._xx_xx___xx_x__x_x____x_.__x___xx_xxxxxx_xx_xxx = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx__x___x_xxxx__xxx;
            }
            if (____x___x_xx_x_xxx_xxxx_)
            {
                _xxxx_x_x__xx_x____x_x__.____xx_xxxx_____xx_xx___ = _x_xx__xx__x_xxx___x_xx_.Settings.__xxxxx__x___x_xxxx__xxx;
            }
        }

        public void SetFocus()
        {
            _xxx__xx_xx___xx_x_xxxx_._____xx_xxxx_xx_x_xx_x_x();
        }

        public bool Sensitive
        {
            get
            {
                return __x_xxxxxxx_x___x_xx___.__x_x__xx_xx_xx_x_xx___;
            }
            set
            {
                __x_xxxxxxx_x___x_xx___.__x_x__xx_xx_xx_x_xx___ = true;
            }
        }

        public bool ___x____xx_xx_____x_()
        {
            // canPaste is true only when the settings flag is on and the clipboard holds neither
            // image nor URI data. It is passed on together with a second setting, and the method
            // returns true in every case.
            bool canPaste = false;
            if (_x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_
                && !Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Image)
                && !Xwt.Clipboard.ContainsData(Xwt.TransferDataType.Uri))
            {
                canPaste = true;
            }
            _xxx__xx_xx___xx_x_xxxx_._xx__x__xx_x_x_______x_x(canPaste, _x_xx__xx__x_xxx___x_xx_.Settings._x_____x_____xx__xx__x_);
            return true;
        }

        public bool __x__xxx__x_x_xxxx_xxx_()
        {
            // canUndo is true exactly when the same settings flag is off. It is then forwarded the
            // same way, and the method returns true in every case.
            bool canUndo = false;
            if (!_x_xx__xx__x_xxx___x_xx_.Settings.__x_xxx_x__xxxxxx___xxx_)
            {
                canUndo = true;
            }
            _xxx__xx_xx___xx_x_xxxx_._xx__x__xx_x_x_______x_x(canUndo, _x_xx__xx__x_xxx___x_xx_.Settings._x_____x_____xx__xx__x_);
            return true;
        }

        public bool _xx_xxxxxx___xx_xx_xx_xx()
        {
            // When `_x____x___xx__xxx__x_xx_` is non-empty, the action goes through a MainMenu
            // item with a new `___________x_xxxxx_xx_x`. Otherwise `_xxx__xx_xx___xx_x_xxxx_` is
            // called directly.
            if (!String.IsNullOrEmpty(_x____x___xx__xxx__x_xx_))
            {
                MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.___xx_x____x_x___xx_x__x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
            }
            else
            {
                _xxx__xx_xx___xx_x_xxxx_._x_x_x_x_______xxxxx__();
            }
            return true;
        }

        public bool ____x__xxxxxx__xx__()
        {
            // This uses the same routing rule as the method above, and the direct path sends
            // MR_FAIL.
            if (!String.IsNullOrEmpty(_x____x___xx__xxx__x_xx_))
            {
                MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx.___x_x_x___x___xx__xxxx_>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
            }
            else
            {
                _xxx__xx_xx___xx_x_xxxx_._x___xx_xxxx_xx_xxx__x(Ixlerio._x_xx_x__xx__xx__xxxx__x.MR_FAIL);
            }
            return true;
        }

        internal void FileLoadCompleted()
        {
            // A code is forwarded only when the flag on `__x_xxxxxxx_x___x_xx___` is set. The
            // save, save-as and open handlers below forward their own fixed codes, and the save
            // handler's forwarding likewise depends on a flag.
            if (!__x_xxxxxxx_x___x_xx___.__xxxx___xxxxx__x_xx____)
            {
                return;
            }
            _xxx__xx_xx___xx_x_xxxx_._x___xx_xxxx_xx_xxx__x(Ixlerio._x_xx_x__xx__xx__xxxx__x.DM_NORMAL);
        }

        internal void FileSaveCompleted()
        {
            if (!_xxxx_x_x__xx_x____x_x__._x___x____x_xx__xx_xxx_x.__xxxx___xxxxx__x_xx____)
            {
                return;
            }
            _xxx__xx_xx___xx_x_xxxx_._x___xx_xxxx_xx_xxx__x(Ixlerio._x_xx_x__xx__xx__xxxx__x.DM_ERROR);
        }

        internal void FileSaveAsCompleted()
        {
            _xxx__xx_xx___xx_x_xxxx_._x___xx_xxxx_xx_xxx__x(Ixlerio._x_xx_x__xx__xx__xxxx__x.ET_SAVEAS);
        }

        internal void FileOpenCompleted()
        {
            _xxx__xx_xx___xx_x_xxxx_._x___xx_xxxx_xx_xxx__x(Ixlerio._x_xx_x__xx__xx__xxxx__x.ET_OPEN);
        }

        public bool ____xx_xxxx__x_x_xx__xxx
        {
            get { return __x_xxxxxxx_x___x_xx___.___xxxx__xxx_xxx___x_xx_; }
        }

        public bool __x_xxx_xx_____x_x__xxxx
        {
            get { return __x_xxxxxxx_x___x_xx___._x_x_x_xxxx___xx_xx_xx__; }
        }

        public void __x_x_____x____x_xxx__x()
        {
            _xxxx_x_x__xx_x____x_x__.__xx__xx_xxxxxx_______();
        }

        public void _x__x_x__xx__x_x_x__x__x()
        {
            _xxxx_x_x__xx_x____x_x__.__x__xx_xx_x_x____xxx___();
        }

        public bool _xx___x_xx__xx__x__xxx__()
        {
            // The cursor moves to LineStart with both flags false, then to LineEnd with the first
            // flag true.
            _xxxx_x_x__xx_x____x_x__._xxxx__x_xx_x__x_x_x_x(Ixlerio._x__xx______xxxx__xxx___.LineStart, false, false);
            _xxxx_x_x__xx_x____x_x__._xxxx__x_xx_x__x_x_x_x(Ixlerio._x__xx______xxxx__xxx___.LineEnd, true, false);

            // The helper object is loaded from the current range and `_x_xxx_x____xx_x_x_x` is
            // called on it before it is wrapped and handed back to the editor.
            Ixlerio.______x__xx___xxx______.__xx__x___xxx_x_x_xxx_ test = new Ixlerio.______x__xx___xxx______.__xx__x___xxx_x_x_xxx_();
            test._x_xx_x_x___x_x__x__x__x(_xxxx_x_x__xx_x____x_x__.__xxx___x___xx_x___xxx_);
            test._x_xxx_x____xx_x_x_x();
            _xxxx_x_x__xx_x____x_x__.__x_xxx_x___xxxxxxx(new Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x____x_(test), false);
            return true;
        }

        public void __xxxxxx_____xx___xx(bool value)
        {
            __x___xx_xx__x_x_xx_x__x._xxxxx_x____xx______xx_x(value);
        }

        public Xwt.Drawing.Color TextColor
        {
            // Colours pass through TitleBarLayoutHelper in both directions, so the editor stores
            // its own representation rather than the Xwt colour.
            get { return TitleBarLayoutHelper.___x_____xx_xx_x__x_x(_xxxx_x_x__xx_x____x_x__.______xxxxx__xxxxxx__x_.___x____xx_x___xx__x__x); }
            set { _xxxx_x_x__xx_x____x_x__.______xxxxx__xxxxxx__x_.___x____xx_x___xx__x__x = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(value); }
        }

        public Xwt.Drawing.Color BackgroundColor
        {
            get { return TitleBarLayoutHelper.___x_____xx_xx_x__x_x(_xxxx_x_x__xx_x____x_x__.______xxxxx__xxxxxx__x_._xx__x___x_____x___x__); }
            set { _xxxx_x_x__xx_x____x_x__.______xxxxx__xxxxxx__x_._xx__x___x_____x___x__ = TitleBarLayoutHelper._x_x_xx___x_xxxxxx__xx(value); }
        }

        public Xwt.Drawing.Font Font
        {
            get
            {
                // Each get builds a new Font from the stored family and size. The setter keeps
                // only the family and the size as a float, so other font attributes are not kept.
                return Xwt.Drawing.Font.FromName(_xxxx_x_x__xx_x____x_x__.___xx_x__x____x_x_xxx_).WithSize(_xxxx_x_x__xx_x____x_x__.__x_x_xxxxx_xxxxxxx_x);
            }
            set
            {
                _xxxx_x_x__xx_x____x_x__.___xx_x__x____x_x_xxx_ = value.Family;
                _xxxx_x_x__xx_x____x_x__.__x_x_xxxxx_xxxxxxx_x = (float)value.Size;
            }
        }

        //当在笔记编辑器当中点击一个链接的时候，根据链接的种类作出不同的动作
        private void HandleLinkClicked(object sender, Ixlerio.______x__xx___xxx______._xx__________x__x__xxxx e)
        {
            // flagLength is 2 when `__xxx_xxxxx__x__xxx__x` is true, otherwise 1. The click is
            // handled here only when the event length equals flagLength, the column is at least
            // flagLength, and the mapped id of the clicked line equals this editor's
            // `_x_______x_xxxxxxxxxxx__`.
            int flagLength = (_xxxx_x_x__xx_x____x_x__.__xxx_xxxxx__x__xxx__x ? 2 : 1);
            if (e._xxx__x_x____xxxx_xxx_x == flagLength &&
                e.____xxx_xx__xxx__xxxx_x.__xx____x___x___x_xx_xx > flagLength - 1 &&
                __x_xxxxxxx_x___x_xx___._x_x_____xxxx_____xx___x(e.____xxx_xx__xxx__xxxx_x.__xxx_x_xxx_xxx_x_____xx) == _x_______x_xxxxxxxxxxx__)
            {
                string str = __x_xxxxxxx_x___x_xx___.__x_x__xx_xxxxxxx__xxx(e.____xxx_xx__xxx__xxxx_x.__xxx_x_xxx_xxx_x_____xx);
                try
                {
                    // The substring takes flagLength characters on each side of the click. For
                    // example, flagLength 1 at column 5 gives Substring(4, 2). A line that is too
                    // short throws, which the catch below logs.
                    string linkFlagText = str.Substring(e.____xxx_xx__xxx__xxxx_x.__xx____x___x___x_xx_xx - flagLength, flagLength * 2);
                    if ((!_xxxx_x_x__xx_x____x_x__.__xxx_xxxxx__x__xxx__x && linkFlagText == _x___xxx_xx__x_xxx__xxx_("\u00AD¦", "¾F;¶\u0011T[È\u009F")) || (_xxxx_x_x__xx_x____x_x__.__xxx_xxxxx__x__xxx__x && linkFlagText == _x___xxx_xx__x_xxx__xxx_("ÔÔÊÆ", "")))
                    {
                        // The replacement runs after 50 ms rather than inside the click handler.
                        // Start and end lie flagLength characters before and after the clicked
                        // position. That span is replaced, the cursor is collapsed to start, and
                        // then the MainMenu item is invoked.
                        _xx_x_x______x____xx__.TimeoutInvoke(50, delegate ()
                        {
                            //计算链接标记的起点和终点。
                            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start = Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(e.____xxx_xx__xxx__xxxx_x, -flagLength);
                            Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ end = Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_._x__x_xxx__xx_xxxxx(e.____xxx_xx__xxx__xxxx_x, flagLength);
                            bool replaced;
                            _xxxx_x_x__xx_x____x_x__.______xxxxxxxxxxx___x_x_(_x___xxx_xx__x_xxx__xxx_("pÆùÎüÌ", ""), start, end, out replaced, false);
                            _xxxx_x_x__xx_x____x_x__._x__xx_x_xx__x_xxx_x_xxx(start, start, false);
                            MainMenu.Get<WelreLio._xxxx__x_xxx_x_x_x___x__._____xx_xx_x__x_x__xx._xxxx_x_xx_xxxxxxxxx_x_x>()._xx____x___x___xxxx(new ___________x_xxxxx_xx_x(__xxxxxxxx__xx___xx_____._xxx_xx_xx_xx_xx__x));
                            return false;
                        });
                    }
                    // Once the substring succeeds, the method returns whether or not the text
                    // matched, so only clicks that fail the outer test or throw reach the event
                    // below.
                    return;
                }
                catch (Exception ex)
                {
                    // The exception message is appended to the decoded text and logged with code
                    // 1431, and execution then continues to the event invoke.
                    _xx_x_______x_x_xx___x_x.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x___xxx_xx__x_xxx__xxx_("Km\u007FFZEQP(m#3\u000B\u0005\u0015W\u0012êãøóÏÏ\u008FÐÒ¶ë¦\u00A0\u0090\u0082\u008AÕ\u0088asf#\0", "") + ex.Message, Array.Empty<object>()), 1431);
                }
            }
            // The event is raised only when it has subscribers, and the final call runs after it
            // in either case.
            _xxx_xxxxxxxx_xxxx__x_?.Invoke((object)this, e);
            _x_xxxxxx__xx_xx__x__x_.___x__x__x____x____xx__x(_xxxx__x_x____x___xx____._xx_x_xx___xx____xxxxx._xxxx__x__x_x_x_______x_);
        }

        protected override void Dispose(bool disposing)
        {
            // The note is saved before base.Dispose, while the editor objects still exist.
            UpdateNote(false);
            // The change handler is removed only when EnsureChangeHandlerAttached has set the
            // flag, which matches the single attach done there.
            if (_x_xxxx_x_xx____xxxxxxxx)
            {
                _xxxx__x_x____x___xx____.__x____x__xxx__xx_x__x_.__x_xxxxx______xxx_xxx -= ___xx__x_xx___x___x__x_x;
            }
            base.Dispose(disposing);
            __x_xxxxxxx_x___x_xx___._xxx___x_x__xxx__xx__x_ -= HandleLinkClicked;
            // The null-conditional call skips the last step when `_xxx__xx_xx___xx_x_xxxx_` is
            // null.
            _xxx__xx_xx___xx_x_xxxx_?._x___xx__x_____x_x____();
        }

        public bool ____x___x_xx_x_xxx_xxxx_
        {
            get { return _xxx__xx_xx___xx_x_xxxx_._x__x_x_x__x_x_xx_x__xxx; }
        }

        /// <summary>
        /// 判断编辑器的当前焦点是否在编辑器中。
        /// </summary>
        public bool HasFocus
        {
            get { return _xxx__xx_xx___xx_x_xxxx_._x_xx___x_x_x_____xxxx_; }
        }

        public bool _xxx__xx_x___x_x_x___xxx
        {
            get
            {
                // A count of 0 returns true and a count above 1 returns false. With exactly one
                // item, the result is true only when item 0 has length 0.
                int count = __x_xxxxxxx_x___x_xx___._x___xx_xxx___xxx_x__x;
                if (count == 0)
                {
                    return true;
                }
                if (count > 1)
                {
                    return false;
                }
                return __x_xxxxxxx_x___x_xx___.__x_x__xx_xxxxxxx__xxx(0).Length == 0;
            }
        }

        /// <summary>
        /// These Guid properties only read through to `__x__x_x__xx_x____x_x__x`.
        /// </summary>
        public Guid _x_______x_xxxxxxxxxxx__
        {
            get { return __x__x_x__xx_x____x_x__x.__x_xxx_x___xxx__xx_xx; }
        }

        public Guid _x___xxx_xx_xxxx_x___xxx
        {
            get { return __x__x_x__xx_x____x_x__x.__xxxx_x___x_xxxxxxxx_x_; }
        }

        public Guid __xxx___xx____xxxxxxxx__
        {
            get { return __x__x_x__xx_x____x_x__x._xxxx___xx_xx_xxx___xx; }
        }

        public Guid __x__xxx__xxxx___xxx_
        {
            get { return __x__x_x__xx_x____x_x__x.__x___xx____x_xxx____xxx; }
        }

        public Guid _x_______xxxxxx___xxx_x
        {
            get { return __x__x_x__xx_x____x_x__x._x_x_xx_xx__x_x_x_x_x_xx; }
        }

        public Guid _____x_x_xx__xxxx_x_xx__
        {
            get { return __x__x_x__xx_x____x_x__x._x___x__xxxx_x____x_x___; }
        }

        public Guid __xx___x__xxxx___x_xx___
        {
            get { return __x__x_x__xx_x____x_x__x._xxxx_xx__xxxxxx_x____xx; }
        }

        public Guid ___xxxx___xx_xxxxxxx____
        {
            get { return __x__x_x__xx_x____x_x__x.____x_x_xx_x__x_xxxx_x; }
        }

        public Guid ___x_xx___x___x_xx___x_x
        {
            get { return __x___xxx_____x__x__xxx; }
            private set
            {
                // The backing field is written, and the value passed to `____x_x_xx_xxx_x__x__x`,
                // only when the Guid actually changes. Assigning the same Guid has no effect.
                if (value != __x___xxx_____x__x__xxx)
                {
                    __x___xxx_____x__x__xxx = value;
                    ____x_x_xx_xxx_x__x__x.__x_______x_x_xxx__x___ = __x___xxx_____x__x__xxx;
                }
            }
        }

        public WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______.__xxx__xx_xx__x_xxxxxxx_ _x__xx_xx__xxxx___xxxx { get; private set; }

        public bool __x__x_xxx__x_x_x_xx_x_
        {
            get
            {
                // This property decides SaveNoteText's branch: it is true only when a non-empty
                // Guid is set and there is no page tab object.
                return ___x_xx___x___x_xx___x_x != Guid.Empty && MyPageTabObj == null;
            }
        }

        public Guid? ___x___xxxxxx____x__x
        {
            get
            {
                // The result is null when no page tab object is set, otherwise that object's
                // nullable id.
                if (MyPageTabObj == null)
                {
                    return null;
                }

                return MyPageTabObj.__x__x_xxxxx__xx_xxxx___;
            }
        }

        private WelreLio._____x__x__x__xxx_______._xxxx__x_x____xx_____ MyPageTabObj
        {
            get
            {
                return _x_____xx_x_xxxxxxx_x__;
            }

            set
            {
                // The flag changes only on a null to non-null or non-null to null transition, and
                // becomes true when the tab object is cleared. Replacing one non-null object with
                // another leaves the flag unchanged.
                if ((_x_____xx_x_xxxxxxx_x__ == null && value != null) ||
                    (_x_____xx_x_xxxxxxx_x__ != null && value == null))
                {
                    __x___xx_xx__x_x_xx_x__x._xxx__x_xxx_xx__x___xxx_ = value == null;
                }
                _x_____xx_x_xxxxxxx_x__ = value;
            }
        }

        private void EnsureChangeHandlerAttached()
        {
            // The bool field makes this attach happen once. The handler is then called immediately
            // with null and EventArgs.Empty so its state matches the source before the first event
            // arrives.
            if (!_x_xxxx_x_xx____xxxxxxxx && _xxxx__x_x____x___xx____.__x____x__xxx__xx_x__x_ != null)
            {
                _x_xxxx_x_xx____xxxxxxxx = true;
                _xxxx__x_x____x___xx____.__x____x__xxx__xx_x__x_.__x_xxxxx______xxx_xxx += ___xx__x_xx___x___x__x_x;
                ___xx__x_xx___x___x__x_x(null, EventArgs.Empty);
            }
            // This setting is copied on every call, including calls after the handler is already
            // attached.
            ____x_x_xx_xxx_x__x__x._x_x___xxx___xx____x_x = _x_xx__xx__x_xxx___x_xx_.Settings._x_x___x_x_x___x__xx__xx;
        }

        /// <summary>
        /// 更新当前编辑器的笔记，并保存已编辑的笔记内容。
        /// </summary>
        internal void UpdateNote(bool skipOrganizerUpdate = false)
        {
            // When the check passes, the steps run in this fixed order. The first step is skipped
            // only when skipOrganizerUpdate is true. Otherwise nothing is saved and the decoded
            // message is logged with code 1556.
            if (__x__xx_xx_xxxx__x__xx_)
            {
                if (!skipOrganizerUpdate)
                {
                    _xxxx_x_x__xx_x____x_x__.__xxx_xxxxxxxxxx__x_x();
                }
                _x_x__x___xx_xxx_x____x();
                SaveNoteText();
                _xx_____x______x_x__x___();
                _x____x_xxxxx_x_xx____x();
                __x__x_x__xx_x____x_x__x._xx___xxxxx___x_x_x__xx();
                return;
            }
            _xx_x_______x_x_xx___x_x.__xx_xx_xx_x__xxxx__x(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x___xxx_xx__x_xxx__xxx_("E}m\0TOCU--q60\u0012\u0008\u0007[ñàþôû\u0085ØÛß¸è«¿¹Ä\u0085\u009D\u008D!nfxtWC\u0012U/&*<2\u0004D", ""), Array.Empty<object>()), 1556);
        }

        /// <summary>
        /// This is true only while SaveNoteText is writing through `_xxxx__x_x____x___xx____`.
        /// </summary>
        public bool _xx__x_x_x_x_xxx_xx____ { get; private set; }

        private void SaveNoteText()
        {
            // The text is read before `_xxxx_x_xx__x__x___xxxxx` is called with the same id, so
            // the saved text is the content as it was before that call.
            if (__x_xxxxxxx_x___x_xx___.__xxx_xx_x__x_xx_xxx___(_x_______x_xxxxxxxxxxx__))
            {
                string text = __x_xxxxxxx_x___x_xx___.__x_x_xxx_x__xx_x__xxx(_x_______x_xxxxxxxxxxx__);
                __x_xxxxxxx_x___x_xx___._xxxx_x_xx__x__x___xxxxx(_x_______x_xxxxxxxxxxx__);
                if (__x__x_xxx__x_x_x_xx_x_)
                {
                    _xx__x_x_x_x_xxx_xx____ = true;
                    // The finally block resets the flag even if the write throws.
                    try
                    {
                        _xxxx__x_x____x___xx____._xxxx__xxxx_x_x_x____(___x_xx___x___x_xx___x_x, _x__xx_xx__xxxx___xxxx, text, false, WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_._x___x_xx___xxxx__xx__.NoteText);
                    }
                    finally
                    {
                        _xx__x_x_x_x_xxx_xx____ = false;
                    }
                }
                else
                {
                    // With no Guid-based target, the page tab object receives the text. When
                    // neither target exists, an exception is thrown.
                    if (MyPageTabObj != null)
                    {
                        __x_x_x___xxx___x_xx_x_x(MyPageTabObj._xxx__x__x_xxx___x_x__xx, text);
                        return;
                    }
                    throw new Exception(_x___xxx_xx__x_xxx__xxx_("pQ3>(x;\t\u000E\u0001\u0016ççä·íÍÃÆÖ¥è¡³«\u0081\u0099Ò\u009Bd(k\u007FoPR", "\u0087°s\u0089S9Æ"));
                }
            }
        }
    }
}
