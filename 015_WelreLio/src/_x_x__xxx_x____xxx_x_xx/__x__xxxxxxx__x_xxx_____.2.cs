/*
 * A notes-editor widget that forwards editing commands to an inner document editor
 * (_xx__xxx_x_x_x_xx_x__) and a view object (_xxxxx_xxx_______xxxx__x), with settings read from
 * _xxx_x__x__x__xxxx__xx__. Insert commands build a string and insert it at the caret. Several of
 * them first return early when a check on the caret's first position component succeeds. A
 * text-change handler inspects the characters around the caret and may schedule a delayed
 * deletion. Otherwise it raises the editor's own event. _x_x_x__x_____x___xx__ runs a fixed
 * sequence of steps when a flag is set. Dispose calls it first, then detaches handlers.
 */
using System;
using System.Text;
using Xwt;

namespace WelreLio._x_x__xxx_x____xxx_x_xx
{
    public partial class __x__xxxxxxx__x_xxx_____ : VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Inserts the current date and time. A configured format is used only when the setting
        /// flag is on and the lookup accepts that setting's key; otherwise the formatter runs with
        /// fixed flags.
        /// </summary>
        public void __xxxxxx_xxx__x_x__()
        {
            var now = DateTime.Now;

            string strDate;
            if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xxx__x____x__x__xx__ && WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_._xx_x_xx_x____x_x_______(_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xxx_x__xx_xx_____x))
            {
                // The format string comes from the same lookup that was checked in the condition,
                // so the formatter is never handed a key that failed the check.
                strDate = now.ToString(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxx_xx____xx_xx_xxx_.__xxxxxxx_____xxxx___xx(_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_.___xxx_x__xx_xx_____x));
            }
            else
            {
                strDate = WelreLio.___xx_xxx_________xx_x__._x_x_xx___xxx_x_x_x___.__x_____xxx__x__x_xxx_(now, false, true, true, true, false);
            }

            bool value;
            // When the editor flag is off, the text is inserted at the caret. When it is on, the
            // range between the two editor positions is replaced instead. The out value is not
            // used in either case.
            if (!_xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_)
            {
                _xx__xxx_x_x_x_xx_x__._x__x_x__xxx_xxx_x_xxx_x(strDate, out value);
            }
            else
            {
                _xx__xxx_x_x_x_xx_x__.____x_xxxx__xxx_____xxx(strDate, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, out value, false);
            }
        }

        /// <summary>
        /// Builds a grid of text pieces with one leading piece, then for each row a cell piece per
        /// column and one row terminator. That is 1 + rows * (columns + 1) appends: columns 3 and
        /// rows 2 give 9, and rows 0 gives only the leading piece. It returns without inserting
        /// when either check on the caret's first component is true.
        /// </summary>
        public void __x_x________xxxxx_xx_xx(int columns, int rows)
        {
            if (___x_xx_xx_xxxx___xx____._xxxx_x_____x_x__xxxxxx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx) || ___x_xx_xx_xxxx___xx____.__xx____xx__xxxx__x___x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx))
            {
                return;
            }

            var buffer = new StringBuilder();

            buffer.Append(_x_xxx_______xxx_xx___xx("c", "ïÂ\u008C*õÍØ1"));
            for (var i = 0; i < rows; i++)
            {
                for (var j = 0; j < columns; j++)
                {
                    buffer.Append(_x_xxx_______xxx_xx___xx("\u000C", "YÚéRá\u0017k'\u0082B'Í\u0090"));
                }

                buffer.Append(_x_xxx_______xxx_xx___xx("¡î", "\u0091ükãã¡"));
            }

            var value = buffer.ToString();

            // Captured before the insert because inserting moves the caret; the new position is
            // computed from the pre-insert value.
            var value2 = _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_;

            _xx__xxx_x_x_x_xx_x__._x__x_x__xxx_xxx_x_xxx_x(value, out var _);

            // The caret goes to one past the first component of the caret position captured before
            // the insert, with the second component set to 1. For example, a caret at (4, x)
            // before the insert ends at (5, 1).
            value2 = new Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition(value2.__xxx_x___x____x_xxxx + 1, 1);

            _xx__xxx_x_x_x_xx_x__._x_x_x_xxx__x____xx_xxx(value2, false, false);
        }

        /// <summary>
        /// Obtains a service through the generic lookup and hands it a callback. Whatever text the
        /// service passes back is inserted through _xx__xxxx_x_______xx_xx_ with false.
        /// </summary>
        public void _xxx__xx_x_xx__xxxxx_x__()
        {
            if (___x_xx_xx_xxxx___xx____._xxxx_x_____x_x__xxxxxx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx))
            {
                return;
            }

            _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<___x_x__xx____xx___xx.___xxx___x__xxxxxx_xxx>()._x__x__xxxxxxxxxxxxx__x(delegate (string text)
            {
                _xx__xxx_x_x_x_xx_x__._xx__xxxx_x_______xx_xx_(text, false);
            });
        }

        /// <summary>
        /// Inserts a static string followed by a suffix piece. A further piece is prepended only
        /// when the caret's second component is above 0, so at position 0 the text starts with the
        /// static string.
        /// </summary>
        public void _x_x_x__xxx_xxx___x___x_()
        {
            if (___x_xx_xx_xxxx___xx____._xxxx_x_____x_x__xxxxxx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx) || ___x_xx_xx_xxxx___xx____.__xx____xx__xxxx__x___x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx))
            {
                return;
            }

            var value = Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_._x_x__xxxxx_x__x_x_xxxxx + _x_xxx_______xxx_xx___xx("\u008A", "ò\u00AD\\\u0083x¾ß<Òô");
            if (_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_._____x_x_xx____x____x___ > 0)
            {
                value = _x_xxx_______xxx_xx___xx("V", "\u0016'RÌ¹0\u0004") + value;
            }

            _xx__xxx_x_x_x_xx_x__._x__x_x__xxx_xxx_x_xxx_x(value, out var _);
        }

        /// <summary>
        /// Inserts three concatenated parts at the caret. The middle part is a static string and
        /// the outer two come from the string helper.
        /// </summary>
        public void _x___xxx___x_____xxxx___()
        {
            if (___x_xx_xx_xxxx___xx____._xxxx_x_____x_x__xxxxxx(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_.__xxx_x___x____x_xxxx))
            {
                return;
            }

            var value = _x_xxx_______xxx_xx___xx("\u001Aa", "\u009CSãj\u0019") + Ixlerio._xx_xxx__x_x____x__xx_xx._xxxxx_x_x_x_xxx_____xx_._xx_xx_xx_xxxx_x__x__x__ + _x_xxx_______xxx_xx___xx("3:", "");
            _xx__xxx_x_x_x_xx_x__._x__x_x__xxx_xxx_x_xxx_x(value, out var _);
        }

        public void _xxx_xx______x_x__x__x()
        {
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_._x____x_x_____xx__xx_x();
        }

        /// <summary>
        /// Does nothing when the setting flag is off. Otherwise it makes sure the editor state flag
        /// is set before reading the text that is passed on.
        /// </summary>
        public void ___x___xxxx_x_x_xx__xx()
        {
            if (!_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.____xxx_xxxxx___xx___x_)
            {
                return;
            }

            // The helper re-reads this same flag after this call. While the flag stays false, the
            // helper returns an empty string.
            if (!_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x)
            {
                _xx__xxx_x_x_x_xx_x__.__xxxx_x__x___x_xx_x_(false, false);
            }

            var link = ___x__xxx____x_x_x___x();
            _xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.__x_____xx_xxxx_x_xx__x_(link);
        }

        /// <summary>
        /// Never returns null. An empty string stands for both "flag off" and "helper found
        /// nothing", so callers cannot tell the two apart.
        /// </summary>
        private string ___x__xxx____x_x_x___x()
        {
            if (!_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._xxxxx___x_x__xxxxxxxx_x)
            {
                return "";
            }

            var text = ___x_xx_xx_xxxx___xx____._x__x__x___x_xxx__xx_(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x_xx_x_xxxx__xxx_x___x_, _xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x._x__x_xxx_xxxx_xx_xx__, false);
            if (text == null)
            {
                return "";
            }
            return text;
        }

        /// <summary>
        /// Copies one setting into two places. The first is written only when its owner exists, the
        /// second only while the view reports _xxxx_xx_____xx__x_xx__.
        /// </summary>
        public void _x_x_xxxxxx__xxxx_xxxxxx()
        {
            if (_______x_xxxx__x___xx__.___x_____x_______x_xx_x != null)
            {
                _______x_xxxx__x___xx__.___x_____x_______x_xx_x.________x___xx___x_x___ = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x___x_x___xx_xx____x;
            }

            if (_xxxx_xx_____xx__x_xx__)
            {
                _xx__xxx_x_x_x_xx_x__._xx__x____x_x__x__xx___x = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__x___x_x___xx_xx____x;
            }
        }

        public void SetFocus()
        {
            _xxxxx_xxx_______xxxx__x._xx_xx____xxxx__x_xx_x();
        }

        /// <summary>
        /// The getter reads the value straight from the helper object.
        /// </summary>
        public bool Sensitive
        {
            get
            {
                return ___x_xx_xx_xxxx___xx____._x__xx_xxxx__x_xxxx__xx;
            }
            set
            {
                ___x_xx_xx_xxxx___xx____._x__xx_xxxx__x_xxxx__xx = true;
            }
        }

        /// <summary>
        /// The flag is true only when the setting is on and the clipboard holds neither image nor
        /// URI data. The flag and a second setting go to the view, and the method returns true in
        /// every case.
        /// </summary>
        public bool _____x___x__xx_xx_x_x__x()
        {
            var flag = false;
            if (_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_x_xxx_x_______xx_xxx_ && !Clipboard.ContainsData(TransferDataType.Image) && !Clipboard.ContainsData(TransferDataType.Uri))
            {
                flag = true;
            }

            _xxxxx_xxx_______xxxx__x._xxxxx_xx_x_xxx_xx_x____(flag, _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__xxxxx_x___x_x_____xx);
            return true;
        }

        /// <summary>
        /// Uses the inverse of the same setting with no clipboard check, passes the same second
        /// setting, and always returns true.
        /// </summary>
        public bool __x_xx___x_x_x___xx_xx_x()
        {
            var flag = false;
            if (!_xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x_x_xxx_x_______xx_xxx_)
            {
                flag = true;
            }

            _xxxxx_xxx_______xxxx__x._xxxxx_xx_x_xxx_xx_x____(flag, _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x__xxxxx_x___x_x_____xx);
            return true;
        }

        /// <summary>
        /// When the string field is non-empty, the command is sent as a message through the service
        /// lookup instead of reaching the view. Both paths return true.
        /// </summary>
        public bool _x___xxxxx_x__x_xx__xx()
        {
            if (!string.IsNullOrEmpty(_xxx_xx_x__xx__x_____xx_))
            {
                _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<___x_x__xx____xx___xx._x_x_x_x_xx_xx_xxx_x__xx>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____xx_xxx_xxxx_xx_xxxx_));
            }
            else
            {
                _xxxxx_xxx_______xxxx__x._x__x_x_x_xxx_xxxx_____();
            }

            return true;
        }

        /// <summary>
        /// Same routing as the method above, but the view fallback passes code 1 to the shared view
        /// method.
        /// </summary>
        public bool ___x_x_xxx_____x_x__xxx_()
        {
            if (!string.IsNullOrEmpty(_xxx_xx_x__xx__x_____xx_))
            {
                _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<___x_x__xx____xx___xx._xxxxx__x_xxx___xxxx_xxx>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____xx_xxx_xxxx_xx_xxxx_));
            }
            else
            {
                _xxxxx_xxx_______xxxx__x._x_xx_xx____xx____x_x__((Ixlerio._xxx_x__xx_xxxxx_x__xx_x)1);
            }

            return true;
        }

        /// <summary>
        /// Passes code 4 to the shared view method, but only when the helper flag is set.
        /// </summary>
        internal void __xx__xx___xxx_x_xxxxx_x()
        {
            if (!___x_xx_xx_xxxx___xx____.__x_xxx___x__x_x_xxx__x)
            {
                return;
            }
            _xxxxx_xxx_______xxxx__x._x_xx_xx____xx____x_x__((Ixlerio._xxx_x__xx_xxxxx_x__xx_x)4);
        }

        /// <summary>
        /// Passes code 5 to the shared view method, guarded by a flag on the editor's own object
        /// rather than on the helper.
        /// </summary>
        internal void __xxx__x_xxxxxxxxxxx_xx()
        {
            if (!_xx__xxx_x_x_x_xx_x__.__xx__x_x_x_x_xx__x_x.__x_xxx___x__x_x_xxx__x)
            {
                return;
            }
            _xxxxx_xxx_______xxxx__x._x_xx_xx____xx____x_x__((Ixlerio._xxx_x__xx_xxxxx_x__xx_x)5);
        }

        /// <summary>
        /// Passes code 2 to the shared view method with no guard.
        /// </summary>
        internal void ___x_xx__x_xxxxxxx__x()
        {
            _xxxxx_xxx_______xxxx__x._x_xx_xx____xx____x_x__((Ixlerio._xxx_x__xx_xxxxx_x__xx_x)2);
        }

        /// <summary>
        /// Passes code 3 to the shared view method with no guard.
        /// </summary>
        internal void __x_xxx__xx__xx_x_xxx_x()
        {
            _xxxxx_xxx_______xxxx__x._x_xx_xx____xx____x_x__((Ixlerio._xxx_x__xx_xxxxx_x__xx_x)3);
        }

        #region ___x_x_xxxx__xx____xx___

        public bool ___x_x_xxxx__xx____xx___ => ___x_xx_xx_xxxx___xx____._xxxxxx___xxx_x_xx____;

        #endregion ___x_x_xxxx__xx____xx___

        #region __xxx_x_x_xxxx_x___x_x_x

        public bool __xxx_x_x_xxxx_x___x_x_x
        {
            get
            {
                return ___x_xx_xx_xxxx___xx____.____x__xxx_______xxx;
            }
        }

        #endregion __xxx_x_x_xxxx_x___x_x_x

        public void _xxx__x____x__xx___xx__()
        {
            _xx__xxx_x_x_x_xx_x__._x__xx__x_x_xxxxxx______();
        }

        public void __x_x_xxxxxxxxx_x__x__x_()
        {
            _xx__xxx_x_x_x_xx_x__._x___x_xx_xx___x_x___xx_();
        }

        /// <summary>
        /// Two caret moves run first, code 11 without and code 12 with the boolean set. A range is
        /// then built from the editor's state object and handed back to the editor wrapped in a new
        /// object. The order matters because the range reads the state left by the moves. Returns
        /// true in every case.
        /// </summary>
        public bool ____xxxx_x__xxx_xx__x_()
        {
            _xx__xxx_x_x_x_xx_x__._x_x_x_xxx__x____xx_xxx((Ixlerio.__x__x_x__x_x__x_____)11, false, false);
            _xx__xxx_x_x_x_xx_x__._x_x_x_xxx__x____xx_xxx((Ixlerio.__x__x_x__x_x__x_____)12, true, false);
            Ixlerio._xx_xxx__x_x____x__xx_xx._____xxx__x_xxxxxxxxx_xx range = new Ixlerio._xx_xxx__x_x____x__xx_xx._____xxx__x_xxxxxxxxx_xx();
            range.___xx______xx_x__xxxx__x(_xx__xxx_x_x_x_xx_x__._xx_xxx_x__xx_x__x_x___x);
            range._xx_x_xx_x__xxx_x___xxx_();
            _xx__xxx_x_x_x_xx_x__._x_x_xxxx_x_xxxxxx___xxx(new Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x___x____xx__x__xx(range), false);
            return true;
        }

        public void _x_x__xx__xxx____x_xxxx_(bool value)
        {
            _______x_xxxx__x___xx__._xxxx_xxx__x__x__x__xx__(value);
        }

        #region TextColor

        /// <summary>
        /// The getter converts the stored value to an Xwt color, and the setter converts it back
        /// through the paired helper.
        /// </summary>
        public Xwt.Drawing.Color TextColor
        {
            get
            {
                return _____x_____xxx_xx_x_._x_xx_x_x_xx______x____x(_xx__xxx_x_x_x_xx_x__.__xxxxx_x__x_xx_x___x_.___xxxxxxx__x___________);
            }
            set
            {
                _xx__xxx_x_x_x_xx_x__.__xxxxx_x__x_xx_x___x_.___xxxxxxx__x___________ = _____x_____xxx_xx_x_.__xxx_x_____xxx_____xx_(value);
            }
        }

        #endregion TextColor

        #region BackgroundColor

        public Xwt.Drawing.Color BackgroundColor
        {
            get
            {
                return _____x_____xxx_xx_x_._x_xx_x_x_xx______x____x(_xx__xxx_x_x_x_xx_x__.__xxxxx_x__x_xx_x___x_.____x____xx____x_xx_x_xx);
            }
            set
            {
                _xx__xxx_x_x_x_xx_x__.__xxxxx_x__x_xx_x___x_.____x____xx____x_xx_x_xx = _____x_____xxx_xx_x_.__xxx_x_____xxx_____xx_(value);
            }
        }

        #endregion BackgroundColor

        #region Font

        /// <summary>
        /// The getter builds a new Font from the stored family and size on every read. The setter
        /// stores only Family and Size (as float), so other Font properties do not round-trip.
        /// </summary>
        public Xwt.Drawing.Font Font
        {
            get
            {
                return Xwt.Drawing.Font.FromName(_xx__xxx_x_x_x_xx_x__.______x_x_xx_x_xxxxx_xx_).WithSize(_xx__xxx_x_x_x_xx_x__._xxxx_x_x__xxx_xxx___x_x);
            }
            set
            {
                _xx__xxx_x_x_x_xx_x__.______x_x_xx_x_xxxxx_xx_ = value.Family;
                _xx__xxx_x_x_x_xx_x__._xxxx_x_x__xxx_xxx___x_x = (float)value.Size;
            }
        }

        #endregion Font

        /// <summary>
        /// Handles text changes. num is 2 when the editor flag is set and 1 otherwise. A match
        /// needs three things: the event count equals num, at least num characters lie before the
        /// caret, and the caret's first component passes the helper comparison against the field.
        /// When all three hold and no exception occurs, the method returns without raising its own
        /// event or sending the final notification.
        /// </summary>
        private void ________xx__xxx__x_x_xx_(object sender, Ixlerio._xx_xxx__x_x____x__xx_xx.__xx_x________xxx__x____ e)
        {
            var num = (_xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_ ? 2 : 1);
            if (e._xxxxxx__xxx__x__xxxx_x == num && e.___xxxxx_xx_xxx_x_____._____x_x_xx____x____x___ > num - 1 && ___x_xx_xx_xxxx___xx____._x_xxx_x_xxxx_x__xxx__(e.___xxxxx_xx_xxx_x_____.__xxx_x___x____x_xxxx) == _x_x_xxxxx__xx_xx___xx_)
            {
                var text = ___x_xx_xx_xxxx___xx____._xxx_xxxxxxxxxx_xxxxxx_x(e.___xxxxx_xx_xxx_x_____.__xxx_x___x____x_xxxx);
                try
                {
                    // Takes num characters on each side of the caret. With num 1 and a second
                    // component of 5, this is Substring(4, 2). A row too short for the span
                    // throws, and the catch logs it with code 1431.
                    var text2 = text.Substring(e.___xxxxx_xx_xxx_x_____._____x_x_xx____x____x___ - num, num * 2);
                    if ((!_xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_ && text2 == _x_xxx_______xxx_xx___xx("\\U", "q1gü\u0083q2NlÀtëA")) || (_xx__xxx_x_x_x_xx_x__._x_x__x_x_x__x____xx__x_ && text2 == _x_xxx_______xxx_xx___xx("íãã\u009D", "")))
                    {
                        // The deletion runs later through the scheduler with the argument 50, not
                        // inside the change event. It removes the span from num before to num
                        // after the event position. It then puts the caret at the left end and
                        // sends a message. The callback returns false.
                        __x_xxx__xx__xx__x__x__._x___xxxx_x_x____x_x(50, delegate
                        {
                            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition left = Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition._____xxx__xxxxx__xxx__x_(e.___xxxxx_xx_xxx_x_____, -num);
                            Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition right = Ixlerio._xx_xxx__x_x____x__xx_xx.IxlerioDocPosition._____xxx__xxxxx__xxx__x_(e.___xxxxx_xx_xxx_x_____, num);
                            _xx__xxx_x_x_x_xx_x__.____x_xxxx__xxx_____xxx("", left, right, out var id, false);
                            _xx__xxx_x_x_x_xx_x__._x_xxxx_x__xxx__xxx___x(left, left, false);
                            _xx__xx_x__x___xx__xxx._xxx__xx__xx__x_xxxxx__x<___x_x__xx____xx___xx.__xxx_xxx_x__xxxxxxx___x>()._____xx_____x_____x_x__x(new _x_xx_x___x____x___x___(_x___x____x_xx_x__x_.____xx_xxx_xxxx_xx_xxxx_));
                            return false;
                        });
                    }
                    // Reached whether or not the pair matched, so any event that passes the outer
                    // check is not forwarded.
                    return;
                }
                catch (Exception ex)
                {
                    ___x_x__xx__x__x_x_xx_xx.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("", "") + ex.Message, Array.Empty<object>()), 1431);
                }
            }
            // Reached only when the outer check fails or the substring step throws. Subscribers
            // get the same event object.
            _x_x_x______x__x_xx__xxx?.Invoke(this, e);
            ___xx_x_x__xxxxx___x__._x__xx________xxxxxx_x_x(__xx_xx___x____xx_xxxx._xxx_x_____xxxx_x__xx_xx._xx_x_x_xx__x_x__x_xx__x);
        }

        /// <summary>
        /// The save sequence runs first, while the editor and view are still usable. The global
        /// handler is removed only if _xx_x_x_x____xx____x_x_x attached it. The change handler is
        /// detached after base.Dispose, and the view cleanup is skipped when the view is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _x_x_x__x_____x___xx__();
            if (_xxxxxx___x___xxxxxxx_)
            {
                __xx_xx___x____xx_xxxx.__x__x___xxxxxxx____xxxx._xxx__x_x_xx______x_xxx -= _x_x_x__x___xx_xxx_xxxx;
            }

            base.Dispose(disposing);
            ___x_xx_xx_xxxx___xx____._x_x__x_xx_xx__xxxx_xx_ -= ________xx__xxx__x_x_xx_;
            _xxxxx_xxx_______xxxx__x?._xxx___xxxx____xxx_x_x_();
        }

        #region _xxxx_xx_____xx__x_xx__

        public bool _xxxx_xx_____xx__x_xx__ => _xxxxx_xxx_______xxxx__x._x__xxxxxx_x__xx__xx__x;

        #endregion _xxxx_xx_____xx__x_xx__

        #region HasFocus

        public bool HasFocus => _xxxxx_xxx_______xxxx__x._x____xxx_xx__xxxxx_x_x;

        #endregion HasFocus

        #region ____x_xxx_x_x_x_xxx__x__

        /// <summary>
        /// Counts the helper's rows. Zero rows gives true and more than one gives false. With
        /// exactly one row, the result is true only when row 0 has length 0.
        /// </summary>
        public bool ____x_xxx_x_x_x_xxx__x__
        {
            get
            {
                var num = ___x_xx_xx_xxxx___xx____._xxxx____xxxxxxx___xx;
                if (num == 0)
                {
                    return true;
                }
                if (num > 1)
                {
                    return false;
                }
                return ___x_xx_xx_xxxx___xx____._xxx_xxxxxxxxxx_xxxxxx_x(0).Length == 0;
            }
        }

        #endregion ____x_xxx_x_x_x_xxx__x__

        #region _x_x_xxxxx__xx_xx___xx_

        /// <summary>
        /// This and the following Guid properties read straight through to the same owner object,
        /// with no caching.
        /// </summary>
        public Guid _x_x_xxxxx__xx_xx___xx_ => _xx__xxx__x_____x____x__._xxx___xxx___x__xx_xxxxx;

        #endregion _x_x_xxxxx__xx_xx___xx_

        #region ____x___x___x_x_x_xx__xx

        public Guid ____x___x___x_x_x_xx__xx => _xx__xxx__x_____x____x__._xxxxxx_xxxx__xx___xx__;

        #endregion ____x___x___x_x_x_xx__xx

        #region __x__x__x_xx__x_xxxx_x_x

        public Guid __x__x__x_xx__x_xxxx_x_x => _xx__xxx__x_____x____x__.__x_xx_x_xxxxx__xxxx_xxx;

        #endregion __x__x__x_xx__x_xxxx_x_x

        #region __x_xxxxxx__x_xx__xxxx

        public Guid __x_xxxxxx__x_xx__xxxx => _xx__xxx__x_____x____x__.__xx_x_xx_x_x__xx_xx___x;

        #endregion __x_xxxxxx__x_xx__xxxx

        #region ____x_x___xx_xxxxx_xxxx_

        public Guid ____x_x___xx_xxxxx_xxxx_ => _xx__xxx__x_____x____x__._xxxxxx_x____xxxxxxx___;

        #endregion ____x_x___xx_xxxxx_xxxx_

        #region _xx_xx_xxx____xx__x_xx_x

        public Guid _xx_xx_xxx____xx__x_xx_x => _xx__xxx__x_____x____x__._x_xx__xx_xxx__x_____xxx;

        #endregion _xx_xx_xxx____xx__x_xx_x

        #region ____xxxx__x__x__xxx_x_xx

        public Guid ____xxxx__x__x__xxx_x_xx => _xx__xxx__x_____x____x__.___xxx_xx____xxxxxxxxxxx;

        #endregion ____xxxx__x__x__xxx_x_xx

        #region _____xxxxxxxxx_xxx_xxx

        public Guid _____xxxxxxxxx_xxx_xxx => _xx__xxx__x_____x____x__.___x__xx__x_xx_xx__xx__;

        #endregion _____xxxxxxxxx_xxx_xxx

        #region ____x_____x_x_x__x____xx

        /// <summary>
        /// The private setter writes and propagates only when the value actually changes. Assigning
        /// the current Guid again does nothing, including on the second object.
        /// </summary>
        public Guid ____x_____x_x_x__x____xx
        {
            get
            {
                return ____x_xx__xxxx_x__xx__;
            }
            private set
            {
                if (!(value == ____x_xx__xxxx_x__xx__))
                {
                    ____x_xx__xxxx_x__xx__ = value;
                    _____x_xxx_____x__xxxx__._x_x__xxxx__xx___xxx__xx = ____x_xx__xxxx_x__xx__;
                }
            }
        }

        #endregion ____x_____x_x_x__x____xx

        #region _x_xxx___xx_x_x_______x

        public WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x____x____x_xx_x___x_xx._xxx_x_xx_x__x___x_x_ _x_xxx___xx_x_x_______x { get; private set; }

        #endregion _x_xxx___xx_x_x_______x

        #region ___x_x_________xxxx_xx__

        /// <summary>
        /// True only when the Guid is not Guid.Empty and no record is attached. An empty Guid
        /// always gives false.
        /// </summary>
        public bool ___x_x_________xxxx_xx__
        {
            get
            {
                if (____x_xx__xxxx_x__xx__ != Guid.Empty)
                {
                    return _xxx_xx_x_xxx_xxxx_x_x == null;
                }
                return false;
            }
        }

        #endregion ___x_x_________xxxx_xx__

        #region ____x__x______xxx___xxx_

        /// <summary>
        /// Null when no record is attached, otherwise the record's Guid.
        /// </summary>
        public Guid? ____x__x______xxx___xxx_
        {
            get
            {
                if (_xxx_xx_x_xxx_xxxx_x_x == null)
                {
                    return null;
                }
                return _xxx_xx_x_xxx_xxxx_x_x._xx_x_xxxxxx_x___x_x;
            }
        }

        #endregion ____x__x______xxx___xxx_

        #region _xxx_xx_x_xxx_xxxx_x_x

        /// <summary>
        /// The flag on the other object changes only when the record goes from null to non-null or
        /// the reverse. It is set to true when the record becomes null. Replacing one non-null
        /// record with another leaves the flag as it is.
        /// </summary>
        private WelreLio.___xx_xxx_________xx_x__._xx_x___xx____x_x_x_x _xxx_xx_x_xxx_xxxx_x_x
        {
            get
            {
                return ____x_x___x_x__x__xxx;
            }
            set
            {
                if ((____x_x___x_x__x__xxx == null && value != null) || (____x_x___x_x__x__xxx != null && value == null))
                {
                    _______x_xxxx__x___xx__.__xxx_xxx____xxx_x_x_x = value == null;
                }
                ____x_x___x_x__x__xxx = value;
            }
        }

        #endregion _xxx_xx_x_xxx_xxxx_x_x

        /// <summary>
        /// The boolean field keeps the global handler from being attached twice. The handler is
        /// called once right away with null and EventArgs.Empty so that its effect applies before
        /// the first real event. The setting copy after the if runs on every call.
        /// </summary>
        private void _xx_x_x_x____xx____x_x_x()
        {
            if (!_xxxxxx___x___xxxxxxx_ && __xx_xx___x____xx_xxxx.__x__x___xxxxxxx____xxxx != null)
            {
                _xxxxxx___x___xxxxxxx_ = true;
                __xx_xx___x____xx_xxxx.__x__x___xxxxxxx____xxxx._xxx__x_x_xx______x_xxx += _x_x_x__x___xx_xxx_xxxx;
                _x_x_x__x___xx_xxx_xxxx(null, EventArgs.Empty);
            }

            _____x_xxx_____x__xxxx__.__x__x_xxxx___x___xx_x_x = _xxx_x__x__x__xxxx__xx__._x___x_x__x_xxxx_xx_._x___xxx_x_xx__x_xxxx___;
        }

        /// <summary>
        /// Does nothing but log with code 1556 when the flag is off. Otherwise it runs the
        /// organizer step unless skipOrganizer is true, then the four steps in fixed order, and
        /// finally the call on the Guid owner.
        /// </summary>
        internal void _x_x_x__x_____x___xx__(bool skipOrganizer = false)
        {
            if (_xx_xxx____xx__xxx_xxxx)
            {
                if (!skipOrganizer)
                {
                    _xx__xxx_x_x_x_xx_x__._xxx_x_xxx_x_____x_xx_();
                }

                _____x_x_x_xx__x__xxx__x();
                ____x_x_x___x_x_x__x_xx_();
                __xxxx_x____xxx_x_x_();
                ___xxx_x_xxx__xxx_x_xxx();
                _xx__xxx__x_____x____x__._xxxx_xx_x__x_x__x__x_();
            }
            else
            {
                ___x_x__xx__x__x_x_xx_xx.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_x_xxx_______xxx_xx___xx("", "¤êai\u001E\u0091_ÃÅ"), Array.Empty<object>()), 1556);
            }
        }

        #region _x_xx__xx_xx___x_____x

        public bool _x_xx__xx_xx___x_____x { get; private set; }

        #endregion _x_xx__xx_xx___x_____x

        /// <summary>
        /// Acts only when the helper reports an entry for the Guid. The text is read before the
        /// second helper call on the same Guid, so the saved text is the one captured before that
        /// call.
        /// </summary>
        private void ____x_x_x___x_x_x__x_xx_()
        {
            if (___x_xx_xx_xxxx___xx____._xxxx_xxxx__xx_xxxx__xxx(_x_x_xxxxx__xx_xx___xx_))
            {
                var text = ___x_xx_xx_xxxx___xx____._xx__xx___x_xx_xxx_xx_x(_x_x_xxxxx__xx_xx___xx_);
                ___x_xx_xx_xxxx___xx____._x_xx___xxxxxx_xx_xx_x_(_x_x_xxxxx__xx_xx___xx_);
                if (___x_x_________xxxx_xx__)
                {
                    // The public flag stays true only for the duration of the save call. The
                    // finally block resets it even if the call throws, so code that observes it
                    // during the call sees true.
                    _x_xx__xx_xx___x_____x = true;
                    try
                    {
                        __xx_xx___x____xx_xxxx.____xxx_xxxxx_x_x__x_xx(____x_____x_x_x__x____xx, _x_xxx___xx_x_x_______x, text, false, (WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_._x_______x__xx___xxx_x__)4);
                    }
                    finally
                    {
                        _x_xx__xx_xx___x_____x = false;
                    }
                }
                else if (_xxx_xx_x_xxx_xxxx_x_x != null)
                {
                    // With a record attached, the text is handed to the record's member rather
                    // than to the global save.
                    _x_x_x____xxxxxxxxx_xxx(_xxx_xx_x_xxx_xxxx_x_x._xx__xx_x____xx_xx__xxxx, text);
                }
                else
                {
                    // Thrown when the Guid is empty and no record is attached. This is the only
                    // case not covered by the two branches above.
                    throw new Exception(_x_xxx_______xxx_xx___xx("¢\u0083\u0085\u0088}+vvCRCPR7j\"00\u0013\u0001\u0010[ììæòì\u0085ÎÖ\u009A¥¡½¢¤", ""));
                }
            }
        }
    }
}
