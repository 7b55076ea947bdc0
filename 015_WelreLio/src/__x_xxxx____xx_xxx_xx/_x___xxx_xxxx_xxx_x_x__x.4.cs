/*
 * Wraps a text editing component and its document in an Xwt VBox that serves as an
 * IIxlerioNotesEditor. Calls from outside set fonts and colours, insert generated text such as a
 * date, a table or fixed snippets, and forward commands to ______x_xx_x_x_x___xx_x. In the other
 * direction, document changes reach ______x__xxx_x___x_xx__x, which watches for a short typed
 * trigger, and a settings change reaches _xx_xxx___xxx__x_x__x, which parses and applies a text
 * format. The flag __xxxxx_x_xxxx_x_xx_xxxx records whether _x_xx_______x__x__x subscribed that
 * handler, so Dispose only removes a subscription that was made.
 */
using Ixlerio;
using Ixlerio._____xx__xx_xxxxxx__x_xx;
using Ixlerio._x_xxxx___x____x__xx_x__;
using System;
using System.Text;
using WelreLio.___x_xx_xx_xx_xx_x___x__;
using WelreLio.__x___x___xx__x_x_xxxxx;
using WelreLio.__x___x___xx__x_x_xxxxx._x_xx_x_xx__x_x_xx_x_x_;
using WelreLio.__x_xxxx____xx_xxx_xx.___x__xxxxxx__xx_____;
using WelreLio._xxx_____xx_x_x_xx__x;
using WelreLio._xxx_____xx_x_x_xx__x.__xxx_xx_x____x_xxxx__x_.___x_xx__x_x__xxx_x__x_x;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__x_xxxx____xx_xxx_xx
{
    public partial class _x___xxx_xxxx_xxx_x_x__x : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// The setter stores a new value only when it differs from the current one, and copies it
        /// into _x_x___x__xx___x____x__ so both stay equal. Assigning the same Guid again does
        /// nothing.
        /// </summary>
        public Guid ___xx_x_x__x__x_____x___
        {
            get
            {
                return _xxx_xxx_x__xx_xxx_x;
            }
            private set
            {
                if (value != _xxx_xxx_x__xx_xxx_x)
                {
                    _xxx_xxx_x__xx_xxx_x = value;
                    _x_x___x__xx___x____x__._x____x____x_xxxxxxx__xx = _xxx_xxx_x__xx_xxx_x;
                }
            }
        }

        public _xx____x_x___x__xxx____x _xxxx__xxx_xx__x__xxx_ { get; private set; }
        /// <summary>
        /// True only when a non-empty Guid is set and the private object below is null. Either an
        /// empty Guid or an assigned object makes it false.
        /// </summary>
        public bool __xx_x______xxx__x_xx_xx { get { return ___xx_x_x__x__x_____x___ != Guid.Empty && __xxx___xx_xx_xx____x___ == null; } }
        /// <summary>
        /// Null when no object is assigned; otherwise that object's Guid.
        /// </summary>
        public Guid? _x_x____xx____x_xxxx_x { get { return __xxx___xx_xx_xx____x___ == null ? null : (Guid?)__xxx___xx_xx_xx____x___.____xxxx_xxxx__x_x__xx; } }
        /// <summary>
        /// Setting this also updates a flag on _x__xxxxx___xx_x__xx__xx, but only when the value
        /// changes between null and non-null. The flag becomes true when the value becomes null.
        /// Swapping one non-null object for another leaves the flag alone.
        /// </summary>
        private __x_x__xxxx__xx__xx___x_ __xxx___xx_xx_xx____x___
        {
            get
            {
                return __xx_x_xx__xx_x__x_x_x;
            }
            set
            {
                // True for the null-to-object and object-to-null transitions only.
                if (__xx_x_xx__xx_x__x_x_x == null && value != null || __xx_x_xx__xx_x__x_x_x != null && value == null)
                {
                    _x__xxxxx___xx_x__xx__xx.__xx__xx_____x__xx__x__x = value == null;
                }
                __xx_x_xx__xx_x__x_x_x = value;
            }
        }

        private void _x_xx_______x__x__x()
        {
            // The flag makes the subscription happen at most once, and it is skipped while the
            // source object is still null, so a later call can retry.
            if (!__xxxxx_x_xxxx_x_xx_xxxx && ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._x_x_xxx__xx__xx__x_xxx_ != null)
            {
                __xxxxx_x_xxxx_x_xx_xxxx = true;
                ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._x_x_xxx__xx__xx__x_xxx_.__xx__x__x_xx__xx___xxx_ += _xx_xxx___xxx__x_x__x;
                // Runs the handler once right away, with a null sender, so the current setting
                // takes effect without waiting for a change event.
                _xx_xxx___xxx__x_x__x(null, EventArgs.Empty);
            }
            // Runs on every call, whether or not the subscription above happened.
            _x_x___x__xx___x____x__._x____xx_xx_xxx___xxx__x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.___x_xx_xxx_xxx_xxx__x__;
        }

        public bool _x_x__x_xx_xx_xx_xxx_x
        {
            get
            {
                return ______x_xx_x_x_x___xx_x.___x_x_xxxx_x_x_x_x_xx__;
            }
        }

        /// <summary>
        /// Moves to the document start, then to the document end with the first flag set to true.
        /// It passes the resulting range to a converter, runs the converter, and hands a wrapper of
        /// the converter back to the editor. It always returns true.
        /// </summary>
        public bool __xxxxxx_xxxxxxxxx__x___()
        {
            ___xxx_xxx_xxx_x_xx_x_x_._x__________x_x_xx___x__(_x_x_x_x__xxx__x__xxx__.DocumentStart, false, false);
            ___xxx_xxx_xxx_x_xx_x_x_._x__________x_x_xx___x__(_x_x_x_x__xxx__x__xxx__.DocumentEnd, true, false);
            __xxxxx____x__x__x__x__x converter = new __xxxxx____x__x__x__x__x();
            converter._x_x_x_xx_xx_x_xxxx_x_x(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x);
            converter.___x_xxxxxx______x_xxx();
            ___xxx_xxx_xxx_x_xx_x_x_.__xxxxxxxxx_xx_x_xx_xx_x(new __x___x____xx______x_x_(converter), false);
            return true;
        }

        #region IIxlerioNotesEditor members
        public bool Sensitive
        {
            get
            {
                return _x___xx__xxxxxx_xxxxxx._xx_xxx____x_xxxxx_____;
            }
            set
            {
                _x___xx__xxxxxx_xxxxxx._xx_xxx____x_xxxxx_____ = true;
            }
        }
        public void SetFocus()
        {
            ______x_xx_x_x_x___xx_x._xxxx_x___x______xx__x_();
        }
        public Color TextColor
        {
            get
            {
                // Colours are converted with a helper on the way in and on the way out, so values
                // read back go through both conversions.
                return _x__x_x_xx__xxxxxx_xxx_._xxxx__x_x_xxx_x_x___xx_(___xxx_xxx_xxx_x_xx_x_x_.__x____x_____x__xxxx_x._x_x_x__x__xx___xxx_x_x_);
            }
            set
            {
                ___xxx_xxx_xxx_x_xx_x_x_.__x____x_____x__xxxx_x._x_x_x__x__xx___xxx_x_x_ = _x__x_x_xx__xxxxxx_xxx_._____xx_xx_xxx_xx_xxx_x(value);
            }
        }
        public Color BackgroundColor
        {
            get
            {
                return _x__x_x_xx__xxxxxx_xxx_._xxxx__x_x_xxx_x_x___xx_(___xxx_xxx_xxx_x_xx_x_x_.__x____x_____x__xxxx_x._xxx____x_x_xx____xx___x);
            }
            set
            {
                ___xxx_xxx_xxx_x_xx_x_x_.__x____x_____x__xxxx_x._xxx____x_x_xx____xx___x = _x__x_x_xx__xxxxxx_xxx_._____xx_xx_xxx_xx_xxx_x(value);
            }
        }
        public Font Font
        {
            get
            {
                // Only the family name and the size are stored. Other Font attributes given to the
                // setter are not kept and do not come back from the getter.
                return Font.FromName(___xxx_xxx_xxx_x_xx_x_x_.___xx___xxxx________x_x).WithSize(___xxx_xxx_xxx_x_xx_x_x_._x___x_x_x__x_x______xx);
            }
            set
            {
                ___xxx_xxx_xxx_x_xx_x_x_.___xx___xxxx________x_x = value.Family;
                ___xxx_xxx_xxx_x_xx_x_x_._x___x_x_x__x_x______xx = (float)value.Size;
            }
        }

        public bool _x___x_xx___xxx___x_xx_x
        {
            get
            {
                return _x___xx__xxxxxx_xxxxxx._xxxxx___xxx___x_xx_x_xx;
            }
        }

        public bool ____x___x__xxxxx___x
        {
            get { return _x___xx__xxxxxx_xxxxxx.________x_xx___xxx____x_; }
        }

        public void _x_x_xx__xxxxx___x()
        {
            ___xxx_xxx_xxx_x_xx_x_x_._xxxxxx____xxxx_xxx__();
        }

        public void _x__x_xx_____x___x_x()
        {
            ___xxx_xxx_xxx_x_xx_x_x_.______x_xx_x_xx_xx__x__();
        }

        /// <summary>
        /// Handles document changes. It looks for a trigger of one character, or two when the
        /// editor flag is set, typed on a line whose value matches ________________xx_x_x_. It then
        /// removes the trigger text and shows a command.
        /// </summary>
        private void ______x__xxx_x___x_xx__x(object sender, _xx__x___x_x___xxxxxx_xx e)
        {
            int triggerLength = ___xxx_xxx_xxx_x_xx_x_x_.__xx_x__xx__xxx_xx_xxxx_ ? 2 : 1;
            // All three conditions must hold: the change length equals the trigger length, the
            // column is at least the trigger length (so enough characters precede it), and the
            // line check matches.
            if (e._____xxxx_xxx________x__ == triggerLength && e._xxx_x_xxx_x_xx_x._xxx_______xxxxx________ > triggerLength - 1 && _x___xx__xxxxxx_xxxxxx._x_x__xx__x_xxxxxxx_xx(e._xxx_x_xxx_x_xx_x._x_x_x___xx___xx_x__x__x) == ________________xx_x_x_)
            {
                string line = _x___xx__xxxxxx_xxxxxx.__x_xxxx_xxx_xxxxxxxx__x(e._xxx_x_xxx_x_xx_x._x_x_x___xx___xx_x__x__x);
                try
                {
                    // Takes trigger length times two characters, starting trigger length before
                    // the column. For example, trigger length 1 at column 5 gives Substring(4, 2);
                    // trigger length 2 at column 6 gives Substring(4, 4). A line too short for
                    // this throws, and the catch below logs the exception.
                    string typed = line.Substring(e._xxx_x_xxx_x_xx_x._xxx_______xxxxx________ - triggerLength, triggerLength * 2);
                    if (!___xxx_xxx_xxx_x_xx_x_x_.__xx_x__xx__xxx_xx_xxxx_ && typed == __xxxx___x_x_x___x___xxx("81", "\u0097\u0090ïKÂ") || ___xxx_xxx_xxx_x_xx_x_x_.__xx_x__xx__xxx_xx_xxxx_ && typed == __xxxx___x_x_x___x___xxx("%ÛÛÕ", "\u007F\0\u0017gÏøMCò½"))
                    {
                        // Runs the edit later through a callback scheduled with the value 50,
                        // rather than inside the change event. The callback returns false.
                        ______x__x_xxx_x____x_.__x_x__x_x_x_x__xxxx__x_(50, () =>
                        {
                            // The range runs from trigger length before the change position to
                            // trigger length after it. For a trigger of 1 this is 2 characters,
                            // the same span that was compared above.
                            _x_xxxx_xx_xxx__x_xxx___ start = _x_xxxx_xx_xxx__x_xxx___.___x_x__xxxx_x__x__x____(e._xxx_x_xxx_x_xx_x, -triggerLength);
                            _x_xxxx_xx_xxx__x_xxx___ end = _x_xxxx_xx_xxx__x_xxx___.___x_x__xxxx_x__x__x____(e._xxx_x_xxx_x_xx_x, triggerLength);
                            bool replaced;
                            // Replaces that range with an empty string, then places the position
                            // at the range start.
                            ___xxx_xxx_xxx_x_xx_x_x_._xx_x_____xxx_xx__x__xx_("", start, end, out replaced, false);
                            ___xxx_xxx_xxx_x_xx_x_x_._xx___x___xx____x___xx_(start, start, false);
                            __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<__x_____xx____x___xx_x__>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxx_______xxxx_xx___));
                            return false;
                        });
                    }
                    // Once the substring is read, the method returns here whether or not the text
                    // matched. The event and the call below then run only for changes that fail
                    // the trigger test or throw.
                    return;
                }
                catch (Exception ex)
                {
                    ___xxxx_xxxx_x______xxxx.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xxxx___x_x_x___x___xxx("ÉëùÄØÛßÒªë¥±\u0089\u008B\u008BÕ\u0090kdypN@\u000ESS1j%!/\u0003\tT\u000Fçñä\u00AD¾", "\u009D¡Vöcm") + ex.Message));
                }
            }
            // Passes the change on to any subscribers, with this editor as the sender.
            ____x_x_xxx__xxxxx____x?.Invoke(this, e);
            _____x_____xx__xx__x_xx._xx_x_xx___xx__x_xxxxx_(((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x).__x__x_xxxxxx___xxx___x._x_xx___x_xx_x_xxx___xx);
        }

        /// <summary>
        /// Enables the command when the setting flag is on and the clipboard holds neither an image
        /// nor a URI; otherwise it disables it. It always returns true.
        /// </summary>
        public bool _xx____xx___xxx_x___xx__()
        {
            bool enabled = false;
            if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x______x___x_x__x_ && !Clipboard.ContainsData(TransferDataType.Image) && !Clipboard.ContainsData(TransferDataType.Uri))
            {
                enabled = true;
            }
            ______x_xx_x_x_x___xx_x._x__x___x_xx_x___x_x__x_(enabled, __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx__xxx_x__xx_x___);
            return true;
        }
        /// <summary>
        /// Uses the opposite rule on the same command: it is enabled only when the setting flag is
        /// off, whatever the clipboard holds.
        /// </summary>
        public bool _x_____xx_x__x_xxx_x__x_()
        {
            bool enabled = false;
            if (!__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x______x___x_x__x_)
            {
                enabled = true;
            }
            ______x_xx_x_x_x___xx_x._x__x___x_xx_x___x_x__x_(enabled, __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xxx__xxx_x__xx_x___);
            return true;
        }

        public bool _______xx__x_x___xxxxx_x()
        {
            // With a non-empty string, a dialog built with that argument is shown. With a null or
            // empty string, the command object handles the request directly.
            if (!string.IsNullOrEmpty(_xxxxx__x___x_x_xx_xxx_))
            {
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<__xxx_xx___x_xx_x__xxxx_>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxx_______xxxx_xx___));
            }
            else
            {
                ______x_xx_x_x_x___xx_x._xxx__x__x____xxx__x_xxx();
            }
            return true;
        }
        public bool _xxx____x___xx_xx_x___xx()
        {
            if (!string.IsNullOrEmpty(_xxxxx__x___x_x_xx_xxx_))
            {
                __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<___x_xxx_x_x__x_x_x_xxx>()._xx____xx_____x_xx__xxx(new ____x______x__xx__x__x(_x_x_xxx_xxx____xxx__x_._xxxx_______xxxx_xx___));
            }
            else
            {
                ______x_xx_x_x_x___xx_x._xx___xx_x___x_x___x_xxx(_x___xx_x__x____x_xxxxx.new_organizer);
            }
            return true;
        }

        internal void _x_x__xx_xxx_x___xx_x__x()
        {
            // Does nothing unless the document flag is true.
            if (!_x___xx__xxxxxx_xxxxxx._xx_x_xxx___xxx_x__xxxx_)
                return;
            ______x_xx_x_x_x___xx_x._xx___xx_x___x_x___x_xxx(_x___xx_x__x____x_xxxxx.data_properties);
        }

        internal void ____x___xxx_xx__x_x_xx_()
        {
            // Does nothing unless the editor's own flag is true.
            if (!___xxx_xxx_xxx_x_xx_x_x_.____x_x__xxxxxx__xx_x._xx_x_xxx___xxx_x__xxxx_)
                return;
            ______x_xx_x_x_x___xx_x._xx___xx_x___x_x___x_xxx(_x___xx_x__x____x_xxxxx.organizer_properties);
        }

        internal void _____x___x_xxx____xxx__x()
        {
            ______x_xx_x_x_x___xx_x._xx___xx_x___x_x___x_xxx(_x___xx_x__x____x_xxxxx.find);
        }

        internal void ___xx____x___x_x_x_x_x()
        {
            ______x_xx_x_x_x___xx_x._xx___xx_x___x_x___x_xxx(_x___xx_x__x____x_xxxxx.replace);
        }
        #endregion

        #region IxlerioEditable

        public void ________xx____x_xx_x___x(bool editable)
        {
            _x__xxxxx___xx_x__xx__xx._xx_xx_x_x_x__x_x_x___x(editable);
        }

        #endregion

        /// <summary>
        /// Reacts to a settings change. It reads text from the settings object and turns it into a
        /// format for the editor; nothing happens while that object is null.
        /// </summary>
        public void _xx_xxx___xxx__x_x__x(object sender, EventArgs e)
        {
            if (((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._xx_______xxx_xxxx___x != null)
            {
                string text = ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._xx_______xxx_xxxx___x._x_x__xxx__xx__x_xx_xxx;

                // Null, empty or whitespace-only text applies a newly constructed format and stops
                // here.
                if (string.IsNullOrWhiteSpace(text))
                {
                    ___xxx_xxx_xxx_x_xx_x_x_.____x_xx_x_x___xxx___xx(new ____x__xxxx_xx_xx_xxxx(), false);
                    return;
                }

                // Tries one parser first and falls back to a second one only if the first returns
                // null.
                ____x__xxxx_xx_xx_xxxx format = __xx___xx___xxxxx_x_xx_x._xx_xx_x_xxxx_x_xxxxx(text);
                if (format == null)
                {
                    format = ____x__xxxx_xx_xx_xxxx._x_xx_xxxxxx___xxxx_x_xx(text);
                }

                if (format != null)
                {
                    ___xxx_xxx_xxx_x_xx_x_x_.____x_xx_x_x___xxx___xx(format, false);
                    // After a successful apply, it raises an event through a null-conditional
                    // chain, so the event is skipped if either link is null.
                    _x___x__x_xxx_xxx__x__xx._x_x_x_xx______xx__x__x_?._xx_x_x___x_xx_x___x____?.____xxx_x__xx_xx___xxx_(this, EventArgs.Empty);
                }
                else
                    ___xxxx_xxxx_x______xxxx.__xxxx__x__xxxxx__xxx(____xx__xxx_xxxxxx_xx_xx._x__xxxxx___x_x__x_x_xx(__xxxx___x_x_x___x___xxx("ÉëùÄØÛßÒªë¥±\u0089\u008B\u008BÕ\u0090kdypN@\u000ESS1j%!/\u0003\tT\u000Fçñä\u00AD¾", "ó\u0094v]5EÊæ") + text));
            }
        }

        public void ____x____x___x____x___xx()
        {
            DateTime now = DateTime.Now;
            string dateText;

            // A custom format string is used only when the option is on and the helper accepts the
            // string. Otherwise the date comes from FormatDate.
            if (__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__x__xxx__x_xxxxxxx_xxx_ && _x_xxxxxx_x___x_xxx__x_.____x_x___xx_x__x___x_xx(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x__x_xxxx_xx__xxx_))
                dateText = now.ToString(_x_xxxxxx_x___x_xxx__x_.__xx__x___x__xx_xx_x__x_(__xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__._x_xx_x__x_xxxx_xx__xxx_));
            else
                dateText = _xxxxx__xxxxxxx_xx____xx.FormatDate(now, false, true, true, true, false);

            bool inserted;
            // When the editor flag is off, the date is inserted at the cursor. When it is on, the
            // date replaces the range between the two stored positions.
            if (!___xxx_xxx_xxx_x_xx_x_x_.__xx_x__xx__xxx_xx_xxxx_)
            {
                ___xxx_xxx_xxx_x_xx_x_x_._xxxx____xx_x_x_x_x_xxxx(dateText, out inserted, false);
                return;
            }
            ___xxx_xxx_xxx_x_xx_x_x_._xx_x_____xxx_xx__x__xx_(dateText, ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__, ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__x_x___xxxxxxxx_xx___x, out inserted, false);
        }
        public void ______x_xxxxx_xxx______x(int columns, int rows)
        {
            // Returns without inserting when the line at the current position passes either
            // document check.
            if (_x___xx__xxxxxx_xxxxxx.__x__x_x____x_xx____x___(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x) || _x___xx__xxxxxx_xxxxxx._x_x__x____x_x__x__x__xx(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x))
                return;
            // Builds one prefix, then for each row a number of cells equal to columns followed by
            // a row terminator. For example, columns 3 and rows 2 give the prefix, 3 cells, the
            // terminator, 3 cells, the terminator. With rows 0 only the prefix is inserted.
            var builder = new StringBuilder();
            builder.Append(__xxxx___x_x_x___x___xxx("Æ", "ß\r\u007F`OíJ\u00A0\u001B!="));
            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    builder.Append(__xxxx___x_x_x___x___xxx("_", ""));
                }
                builder.Append(__xxxx___x_x_x___x___xxx("2_", "*\u001A8Ñp½\u008DSºe"));
            }
            var tableText = builder.ToString();
            // The position is captured before the insert, so the line it holds is the one the
            // table starts on.
            _x_xxxx_xx_xxx__x_xxx___ position = ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__;
            bool inserted;
            ___xxx_xxx_xxx_x_xx_x_x_._xxxx____xx_x_x_x_x_xxxx(tableText, out inserted, false);
            // Moves to the line after the original one, at column 1.
            position = new _x_xxxx_xx_xxx__x_xxx___(position._x_x_x___xx___xx_x__x__x + 1, 1);
            ___xxx_xxx_xxx_x_xx_x_x_._x__________x_x_xx___x__(position, false, false);
        }
        public void __xx__x__x_x_____x_xx_()
        {
            if (_x___xx__xxxxxx_xxxxxx.__x__x_x____x_xx____x___(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x))
                return;
            // Asks the service for text and inserts it through the callback, so the insert happens
            // whenever the callback runs.
            __xx__xx_xxxxxxx__xxxx__.__x_xx__x_xxx__xx__xxxx<__x_xx__xx___xx_x_xxxxx_>()._xxx__xxx_x___xx___xx_xx(text =>
            {
                ___xxx_xxx_xxx_x_xx_x_x_.____x__xx__xx__x__xxx_(text, false);
            });
        }
        public void __xxxx_xxx___x____xxx_xx()
        {
            if (_x___xx__xxxxxx_xxxxxx.__x__x_x____x_xx____x___(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x) || _x___xx__xxxxxx_xxxxxx._x_x__x____x_x__x__x__xx(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x))
                return;
            string text = __x__x_xxxxx__x_xxx_x__.__x_x_xx_x______xxxx_x_ + __xxxx___x_x_x___x___xxx("K", "");
            // When the cursor is not at column 0, a prefix is added in front, so the inserted text
            // never begins mid-line without it.
            if (___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._xxx_______xxxxx________ > 0)
                text = __xxxx___x_x_x___x___xxx("x", "l4áïn\u0004¾") + text;
            bool inserted;
            ___xxx_xxx_xxx_x_xx_x_x_._xxxx____xx_x_x_x_x_xxxx(text, out inserted, false);
        }
        public void _x___x_x__x___x_xxx_xx_()
        {
            if (_x___xx__xxxxxx_xxxxxx.__x__x_x____x_xx____x___(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__._x_x_x___xx___xx_x__x__x))
                return;
            // Puts a fixed value between a prefix and a suffix and inserts the result at the
            // current position.
            string text = __xxxx___x_x_x___x___xxx("\u0013\u001A", "ÚBþ\u001B}") + __x__x_xxxxx__x_xxx_x__.___xxx_xx_x_x_x_xx + __xxxx___x_x_x___x___xxx("\u000F\u0016", "nr\tA6çW\tr_G*");
            bool inserted;
            ___xxx_xxx_xxx_x_xx_x_x_._xxxx____xx_x_x_x_x_xxxx(text, out inserted, false);
        }

        public void ___x_x___xxxxx_xx__x_xx_()
        {
            __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xx__xx___x___x_x__x_();
        }
        public void _xx____x___xx_x____x_x_()
        {
            // Does nothing unless the feature flag is on.
            if (!__xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._xxx_xx_x___x_xx__)
                return;
            // Without a selection, it calls the editor first so that the text read next is not
            // always empty.
            if (!___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____)
                ___xxx_xxx_xxx_x_xx_x_x_.__xx__xxx_xxxxx__xx_xxx(false, false);
            var selectedText = _xx_x_x_______xxx_x_____();
            __xx_x___xx_xxx_x____x._xxx_xxxxx_x__x___xxx_x_._x_______x_x_x__x_xxx__(selectedText);
        }
        /// <summary>
        /// Returns the selected text. It gives an empty string, never null, when there is no
        /// selection or the document returns null.
        /// </summary>
        private string _xx_x_x_______xxx_x_____()
        {
            if (!___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__xx____x_x_x__xxxx____)
                return "";
            var selectedText = _x___xx__xxxxxx_xxxxxx._______x__x_x_xxx__x_xxx(___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x._x___xxx_xx_xxx__xxxx__, ___xxx_xxx_xxx_x_xx_x_x_._x_x__xx_x__xxxx_xxx___x.__x_x___xxxxxxxx_xx___x, false);
            if (selectedText == null)
                return "";
            return selectedText;
        }
        public void _x__xxxx___xxx___xx_xx_x()
        {
            // Applies one setting to two targets. The first needs its object to be non-null, and
            // the second is set only when _x_x__x_xx_xx_xx_xxx_x is true.
            if (_x__xxxxx___xx_x__xx__xx.___xx___x_xxxxx___xx__x != null)
                _x__xxxxx___xx_x__xx__xx.___xx___x_xxxxx___xx__x.____x_x_x_x_x_x_x_x_x_x = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xx__xxxxxx__x_xx___;
            if (_x_x__x_xx_xx_xx_xxx_x)
                ___xxx_xxx_xxx_x_xx_x_x_._____x__xx_xxxx__xxx__xx = __xx_x___xx_xxx_x____x._xxx__x___xxx_xx_xx_x__.__xx_xx__xxxxxx__x_xx___;
        }
        #region IxlerioWrap
        public bool HasFocus
        {
            get
            {
                return ______x_xx_x_x_x___xx_x.__xxx_x_xx__xx_xxxx;
            }
        }

        public bool _____xx_____x__xxxxx__x_
        {
            get
            {
                // Counts as empty when the document has no lines, or exactly one line of length 0.
                // Two or more lines return false even if every line is blank.
                int lineCount = _x___xx__xxxxxx_xxxxxx._x__xxx___xxx__xx__xxxx_;
                if (lineCount == 0)
                    return true;
                if (lineCount > 1)
                    return false;
                return _x___xx__xxxxxx_xxxxxx.__x_xxxx_xxx_xxxxxxxx__x(0).Length == 0;
            }
        }

        /// <summary>
        /// Each Guid property here only forwards a value from __x____x_x_x__x_x______.
        /// </summary>
        public Guid ________________xx_x_x_
        {
            get
            {
                return __x____x_x_x__x_x______.__x_x__x___xx__x_xx_xx_;
            }
        }

        public Guid _x_x_xx_xxxxx_x____xxx_
        {
            get
            {
                return __x____x_x_x__x_x______._xx_xx__x__x_xxxxxxx_x_x;
            }
        }

        public Guid ___x_______x__x_x_
        {
            get
            {
                return __x____x_x_x__x_x______._x_xxx__x_x___xx___xx_;
            }
        }

        public Guid _x___xx_xxx_xx___x_x_x__
        {
            get
            {
                return __x____x_x_x__x_x______.___x_x_x_________x___xx;
            }
        }

        public Guid ___xxxx_x_x_xxxxxx___
        {
            get
            {
                return __x____x_x_x__x_x______.__x__xxx______xx__xxxxx;
            }
        }

        public Guid __xxx_x_x_xxxx_xx_x____x
        {
            get
            {
                return __x____x_x_x__x_x______._xxx___xxxxxxxx___xxxx_x;
            }
        }

        public Guid _xx_xx_xx____x_xxx_xxx__
        {
            get
            {
                return __x____x_x_x__x_x______.___xxx__x__xx__xx_xx_x_;
            }
        }

        public Guid _xx________xxxxxxxx
        {
            get
            {
                return __x____x_x_x__x_x______.__x___xx__xxx_x______x_;
            }
        }
        #endregion
        protected override void Dispose(bool disposing)
        {
            // Calls this with false before anything else, then removes the settings handler only
            // if _x_xx_______x__x__x added it.
            __x_xx_x_x_x_x_x__x_x_(false);
            if (__xxxxx_x_xxxx_x_xx_xxxx)
                ((_x_x_xx__x_____xxx_xx_)__xxx_xxxxxx_x__x_xxxx_x)._x_x_xxx__xx__xx__x_xxx_.__xx__x__x_xx__xx___xxx_ -= _xx_xxx___xxx__x_x__x;
            base.Dispose(disposing);
            // The change handler is detached after base.Dispose, and the command object is cleaned
            // up last, only if it is non-null.
            _x___xx__xxxxxx_xxxxxx._x__x____xx____xxx_xx_x -= ______x__xxx_x___x_xx__x;
            ______x_xx_x_x_x___xx_x?._xx_x_x_x__x___xxx_xxx_x();
        }
    }
}
