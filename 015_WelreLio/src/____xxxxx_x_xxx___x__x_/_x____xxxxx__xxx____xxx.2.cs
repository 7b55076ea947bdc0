/*
 * Handles drag-and-drop, link clicks and image rendering for an editor panel. The drag-over method
 * stores the pointer position in a field, validates the dragged data and highlights a range
 * between two positions. The drop method validates the data again against that stored position. It
 * then inserts either a list of strings or a single string through __x_x_x_xxxx_____x____x_ and
 * passes the result to each matching item. Both link handlers get a Guid from the text of a range;
 * the second can also show a file image, a string pair, or an image rendered from the link text.
 * Two static helpers build and configure the same kind of object to render text, one to a file and
 * one to an SKImage.
 */
using System;
using Ixlerio;
using Xwt;
using Xwt.Drawing;
using File = System.IO.File;
using Path = System.IO.Path;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    public partial class _x____xxxxx__xxx____xxx : VBox,
        Ixlerio.Notes.IIxlerioNotesEditor
    {
        /// <summary>
        /// Drop handler: returns false without changing anything when the blocking flag is set, the
        /// enabling flag is off, or the data fails the same validation the drag-over method uses.
        /// Otherwise it inserts the data and returns true, or throws for a data format it does not
        /// handle.
        /// </summary>
        private bool __xx_xx_x_x_x____x______(object _xxxx____xx__x_xxxx__x_x)
        {
            // Same guard as the drag-over method, so a drop is refused in exactly the states where
            // dragging over the editor is refused.
            if (__xx__xxxxx_x__xx___xxx_.__xx__x_x_x__xxx____x ||
                !_xxxxxx_x___xxxxx_x_xxxx)
                return false;
            // Validation reads __x__x_x_xx_xxxxx_x_x, which the drag-over method stores, so it
            // checks the drop against the position from the most recent drag-over call.
            if (!_xx_xxx__xxx_xx__(_xxxx____xx__x_xxxx__x_x, out _))
                return false;
            // Combines the action with each insert call below; it is obtained with true and
            // DragDropAction.All, while the drag-over method passes a computed flag.
            WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xxxx_x___xxxxxxx_xxx_xx
                ___x__x_xx_x_xx_xx_x______ =
                    _x___xx___x__xx_xx__x_x_.__xx_xx_x_x_x___x_x__(true, DragDropAction.All);
            // Built from two fields and the None value, then passed to both insert branches.
            WelreLio._______x____xxxxx_x_xxxx
                .___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____ ___x__x_xx_xx_xxxx__x_x_ =
                    new WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._x____x__x_xx_xxxx____(
                        _xxx___x_x_x____xxx__x_, _xx_x___x________xxxxxx_,
                        WelreLio._______x____xxxxx_x_xxxx.___x__x_xx_xx_xxxx._xx___x___x___x__x__xx.None);
            // Calls, with two nulls, the same method that the drag-over method calls with a pair
            // of positions, so the highlight from dragging does not outlast the drop.
            __xx__xxxxx_x__xx___xxx_.__xxxxx_xx_xxx_xxxxx__x(null, null);
            // Left unassigned here; each branch below either assigns it or throws, so the loop
            // after the branches always has a value.
            WelreLio.__xx__x__x_x__xxxxxx_x_x._x_xxx_x_x_x__xx_xx__xx_.__x_xx_x_xxx_x_x_x__xx__ _xx_x_x__x__;
            // List form: the helper returns the strings along with a flag, and both go to the
            // insert call unchanged; the first argument is null and the offset is 0.
            if (_x_xx_x_x_xxx_xx_x___.___x___xxx_x_xxxx_xx_x_(_xxxx____xx__x_xxxx__x_x))
            {
                string[] _x__xx__xxxx_____xx_x__x_x_ =
                    _x_xx_x_x_xxx_xx_x___.____x__x___xxx__x___x(_xxxx____xx__x_xxxx__x_x,
                        out bool _xx_x_xx___x_xx_xx_);
                // The same array is passed twice: once combined with the action value, and once on
                // its own as the last argument.
                _xx_x_x__x__ =
                    ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).
                    _xx_xx_x__xx_x___xxxxxx(null,
                        ___x__x_xx_xx_xxxx__x_x_,
                        WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x.__xxx_xx_xxx____xxx(
                            ___x__x_xx_x_xx_xx_x______, _x__xx__xxxx_____xx_x__x_x_), 0,
                        _xx_x_xx___x_xx_xx_, _x__xx__xxxx_____xx_x__x_x_);
            }
            else if (_x_xx_x_x_xxx_xx_x___._xx_x__x_xx_xx_x____(_xxxx____xx__x_xxxx__x_x))
            {
                // Single-string form: the value is read once and used as a one-element array in
                // both places where the list form passes its array.
                string _xx_xx_x_ =
                    _x_xx_x_x_xxx_xx_x___.___xxxx____xx_x_x____xx_(_xxxx____xx__x_xxxx__x_x);
                // The validation does not check this condition for the single-string form, so a
                // string that fails it throws here instead of making the drop return false.
                if (!Ixlerio.__x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx(_xx_xx_x_))
                    throw new Exception(
                        _xx_xx__x_______xxxx_("NDP[\u0016^%%r6\u000E\u000B\u0017U\u001EæªõêðÖÝÑßâ¨¾÷¿\u0091\u0098\u0092\u0099jduyj\u0005[[_/h&\"}\r\u0018R\u0018\u00A0ÒÜÙ", ""));
                // Unlike the list form, the first argument here is derived from the object built
                // earlier rather than null, and the flag argument is fixed at false.
                _xx_x_x__x__ =
                    ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_).
                    _xx_xx_x__xx_x___xxxxxx(
                        ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)
                         __x_x_x_xxxx_____x____x_)._x__x___x__x___x_xxx_xx_(___x__x_xx_xx_xxxx__x_x_),
                        WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x.__xxx_xx_xxx____xxx(
                            ___x__x_xx_x_xx_xx_x______, new[]
                            {
                                _xx_xx_x_
                            }), 0, false, new[]
                        {
                            _xx_xx_x_
                        });
            }
            else
                throw new Exception(
                    _xx_xx__x_______xxxx_("`R&2!=<\u0012\u0008\u0010[æûÿç¾ÁÍÇÛá¡¡ö\u0092\u0092\u008E\u0080\u008BhljUrI[^\\4\"\n'=\u0004%\u0001\u001D\rçùýôÌ",
                        "½\u0090\u0092TÂ!Þºè"));

            // Passes the insert result to each item from the collection only when the static
            // setting equals the named value; with any other setting the loop runs but does
            // nothing.
            foreach (_x__xxx__xx__xxx__xx_x_x on in
                     _xx__x_xx_x_____x_x_xxx._x_xxx_x___x__xxx_x___xx(
                         ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)
                          __x_x_x_xxxx_____x____x_).___x___xxxx___xx_xx____))
                if (___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx._x_xxxx_x_x__xx____xxx)
                    on._xxx_____x_x_x_xx___x_._xxxx______xxx_xxx_x____(_xx_x_x__x__);

            // True means the data was inserted; a return from this point means neither insert
            // branch threw.
            return true;
        }

        /// <summary>
        /// Shows one of two messages depending on whether the value is strictly above 50000000.
        /// </summary>
        public void _xx__xx_x_xx____x_x__x_x(long _xx___xxxx_x_xxx_x_____)
        {
            // 50000001 and above take the first branch, with texts at indices 0 and 1; exactly
            // 50000000 takes the second, with texts at indices 0 and 2.
            if (_xx___xxxx_x_xxx_x_____ > 50000000)
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio
                        .__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                            _xx_xx__x_______xxxx_("\u00191\u0011\t\0?åáûùï\u008AêÖÝ¥£\u0087¸½\u0084\u008F¸\u008BThaY}QMT",
                                "\u001D¾\u00ADÍà3"),
                            0, false),
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                        _xx_xx__x_______xxxx_("", ""), 1, false));
            else
                ___x__x___xxx__xxxx_____._x__x____x_xxx__x__x_xxx.___x_xx_x______xxx__xxx_(WelreLio
                        .__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                            _xx_xx__x_______xxxx_("\u0089¡¡¹\u0090¯\u0095\u0091th|;]GNT\\v+,3>+\u001A$\u0018\u0011ÉíáýÄ",
                                "ód¨Æ\u0099"), 0, false),
                    WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx__x__x__x_x_xx_x_x__.GetText(
                        _xx_xx__x_______xxxx_("'\u001F\u0003\u001BöÉ÷óÕÇÝ\u0098ü\u00A0¯·½©\u008A\u008F\u0092\u0099MxFvOkOG[&", "â¥½\u00ADî²"), 2,
                        false));
        }

        /// <summary>
        /// Passes all four arguments, including the nullable string, straight to ____xxxx___xx
        /// without checking them.
        /// </summary>
        public void __x_x___xxxxx_xx__xx_xx(Guid _xx__x__xx__x_xxx__x_,
            WelreLio.__xx__x__x_x__xxxxxx_x_x.
            __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx.__x_x____xx__x___x____x_
                ___x_x__x__xxx___xx_x__x,
            string? __x__x_x__xxx_x___xxx,
            string __x_xx_x_xx_xx_xx_xx_x_)
        {
            ____xxxx___xx.___x_xxx__x___xxx__x_(_xx__x__xx__x_xxx__x_, ___x_x__x__xxx___xx_x__x,
                __x__x_x__xxx_x___xxx, __x_xx_x_xx_xx_xx_xx_x_);
        }

        /// <summary>
        /// True only when the array is non-null, has at least one element, and every element passes
        /// the Ixlerio check; it stops at the first element that fails.
        /// </summary>
        private bool __xx_xxxx__x__xxx_x__x__(string[]?
            ___xx_x_____xxx_x_x____)
        {
            // An empty array counts as a failure, so the empty list form never passes this check.
            if (___xx_x_____xxx_x_x____ == null ||
                ___xx_x_____xxx_x_x____.Length == 0)
                return false;
            // For example, with three strings where the second fails, the method returns false
            // without checking the third.
            foreach (string _xxx_xx_x__ in ___xx_x_____xxx_x_x____)
                if (!Ixlerio.__x_x___xx__x_x_x__x___.___xxx____xxx_____x__x_(_xxx_xx_x__,
                        out _))
                    return false;

            return true;
        }

        /// <summary>
        /// Shared validation for the drag-over and drop methods; it recognizes the same two data
        /// forms as the drop method, and any other form gives false.
        /// </summary>
        private bool _xx_xxx__xxx_xx__(object _xx___x__xx_x_xx_x_x___x,
            out bool _xx_x_xx_xxxx___xx_x__x_)
        {
            // The out flag stays false except in the single-string branch, which the drag-over
            // method uses to choose Copy.
            _xx_x_xx_xxxx___xx_x__x_ = false;
            bool __x_x_x_x____ = false;
            // The list form is accepted if the array check fails, or if the value computed from
            // the stored position differs from the one computed from _xx_x_xxx_x_xx____x____.
            if (_x_xx_x_x_xxx_xx_x___.___x___xxx_x_xxxx_xx_x_(_xx___x__xx_x_xx_x_x___x))
            {
                string[] ___x__xx___xxxxx_xx_xx__ =
                    _x_xx_x_x_xxx_xx_x___.____x__x___xxx__x___x(_xx___x__xx_x_xx_x_x___x, out _);
                if (!__xx_xxxx__x__xxx_x__x__(___x__xx___xxxxx_xx_xx__) ||
                    _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_(__x__x_x_xx_xxxxx_x_x) !=
                    _xx_x_xxx_x_xx____x____)
                    __x_x_x_x____ = true;
            }
            else if (_x_xx_x_x_xxx_xx_x___._xx_x__x_xx_xx_x____(_xx___x__xx_x_xx_x_x___x))
            {
                string _xx_xx_x_ =
                    _x_xx_x_x_xxx_xx_x___.___xxxx____xx_x_x____xx_(_xx___x__xx_x_xx_x_x___x);
                // Here the out flag records the result of the Ixlerio check on the string,
                // whatever the method finally returns.
                _xx_x_xx_xxxx___xx_x__x_ =
                    Ixlerio.__x_x___xx__x_x_x__x___._x_xx_xx_____xx_xx__xxxx(_xx_xx_x_);
                // The single-string form is accepted only if the string passes the check and the
                // stored position maps to a value different from the one for
                // _xx_x_xxx_x_xx____x____.
                if (_xx_x_xx_xxxx___xx_x__x_ &&
                    _x_x______xx_x_xxx__xxx.___xxx__xx_x__x_xx_xx_(__x__x_x_xx_xxxxx_x_x) !=
                    _xx_x_xxx_x_xx____x____)
                    __x_x_x_x____ = true;
            }

            return __x_x_x_x____;
        }

        /// <summary>
        /// Drag-over handler: stores the position, validates the data and highlights a range from
        /// the position of one field to just before the position of another. It reports Copy or a
        /// computed action through the out parameter and returns true; on rejection it reports None
        /// and returns false.
        /// </summary>
        private bool _xxxx_____xx_x___xxx_xxx(object
            ___xx_x__xxx_xxxx__x__xx,
            Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _xx_x_xx______xxxx_xxx,
            float ___x___x__xxxx_xx______x, float _x_xxx_x__xx_xx__xxx_xxx, out
            Ixlerio._xx_xxxx_xxx_xx_x___xxxx __xxx___x_x____xx___x_x_)
        {
            // Every false return sets the out action to None first, so callers never see an
            // unassigned or stale action.
            if (__xx__xxxxx_x__xx___xxx_.__xx__x_x_x__xxx____x ||
                !_xxxxxx_x___xxxxx_x_xxxx)
            {
                __xxx___x_x____xx___x_x_ = Ixlerio._xx_xxxx_xxx_xx_x___xxxx.None;
                return false;
            }

            // Stored before validation because the validation reads this field; the drop method
            // later validates against the same stored position.
            __x__x_x_xx_xxxxx_x_x = _xx_x_xx______xxxx_xxx;
            // The out flag from validation controls the action chosen at the end of this method.
            if (!_xx_xxx__xxx_xx__(___xx_x__xxx_xxxx__x__xx,
                    out bool _xx_xx_xx_xxx_xxx_xxx))
            {
                __xxx___x_x____xx___x_x_ = Ixlerio._xx_xxxx_xxx_xx_x___xxxx.None;
                return false;
            }

            // Both lookups pass true and drop their second out value; only the positions are used.
            _x_x______xx_x_xxx__xxx.___x__xx_x___x_xxxxx____(_x_x_xxxx__xx_____xx____,
                true, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _x_x_x_x_xx_x___x__xx_,
                out _);
            _x_x______xx_x_xxx__xxx.___x__xx_x___x_xxxxx____(_xx_x_xxx_x_xx____x____,
                true, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx _x__x__x_x___xx__xx_,
                out _);
            // Only the first component of the second position is kept: one is subtracted and the
            // other component becomes 0. For example, a first component of 5 becomes the position
            // (5 − 1, 0) = (4, 0).
            _x__x__x_x___xx__xx_ = new Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx(
                _x__x__x_x___xx__xx_.____xx_x_x_x_x__x_xxx___ - 1, 0);
            // Highlights the range between the two positions; the drop method clears it with
            // nulls.
            __xx__xxxxx_x__xx___xxx_.__xxxxx_xx_xxx_xxxxx__x(null,
                new Ixlerio._x__x__x_x_xx_x_xxxx___._xx____xx_x_xxxxxxx_x__x(_x_x_x_x_xx_x___x__xx_,
                    _x__x__x_x___xx__xx_));
            // A single string that passed the Ixlerio check is reported as Copy, whatever the
            // action helper would return.
            if (_xx_xx_xx_xxx_xxx_xxx)
                __xxx___x_x____xx___x_x_ = Ixlerio._xx_xxxx_xxx_xx_x___xxxx.Copy;
            else
            {
                // The flag is false in this branch, so this call always receives true and
                // DragDropAction.All.
                var _xx_x__x_x____x___x_x_ =
                    _x___xx___x__xx_xx__x_x_.___xxxxxx__x_____xxxxxxx(!_xx_xx_xx_xxx_xxx_xxx,
                        DragDropAction.All);
                __xxx___x_x____xx___x_x_ = _xx_x__x_x____x___x_x_;
            }

            return true;
        }

        /// <summary>
        /// Link handler: when the clicked range holds a Guid, it parses an integer from the event's
        /// other value and passes both to __x_x_x_xxxx_____x____x_. It then places the same
        /// position at both ends of a call and notifies ____xxxx___xx; without a Guid it does
        /// nothing.
        /// </summary>
        private void _xxx_x_xxx___xxx__x_x___(object __xx___xx__x__x__xxx___,
            Ixlerio._xxxx_x___xxx_x__x_xx_xx._x__x_x____xx___x__x__ _xx____xx__x___x__x__x)
        {
            // The Guid comes from the range's text; see the helper below for how the marker and
            // delimiter are found.
            Guid? __x_xx_x_xx = _xx__x_xxxxxxx__x_x_xx_x(_xx____xx__x___x__x__x.
                        ___x____x_x_xxxx____xx__);
            if (__x_xx_x_xx != null)
            {
                // int.Parse throws FormatException on text that is not a plain integer, so that
                // text must be numeric once a Guid has been found.
                int ___x_xx__x_x_x_x_xx_x_x =
                    int.Parse(_x_x______xx_x_xxx__xxx.__xx___x_x_x_xxxxx___xx_(
                        _xx____xx__x___x__x__x._xxx__xxx_x__x_x_xxxxx__));
                ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)
                .___x_x__xxx_x_x_____xx(___x_xx__x_x_x_x_xx_x_x, __x_xx_x_xx.Value);
                // Only the first out position is used; it goes into both position arguments of the
                // next call, together with false.
                _x_x______xx_x_xxx__xxx.___x__xx_x___x_xxxxx____(_xx_x_xxx_x_xx____x____,
                    true, out Ixlerio._x__x__x_x_xx_x_xxxx___.__x_xx_x_xx___x__x____xx
                        _xx__xx__x__x__xx__x__x_,
                    out _);
                __xx__xxxxx_x__xx___xxx_._x__xxxx_xx_x_xxx_x_xxxx(_xx__xx__x__x__xx__x__x_,
                    _xx__xx__x__x__xx__x__x_,
                    false);
                ____xxxx___xx._x__x__x__xxxxxxx__x___(__xx____xx_xxx_xxxx__x_x, _xx_x___x________xxxxxx_);
            }
        }

        /// <summary>
        /// Builds a marker by joining a static string, the text form of another static value and a
        /// decoded suffix. It finds the first occurrence of that marker in the range text, then
        /// parses as a Guid the text between the end of the marker and the next delimiter.
        /// </summary>
        private Guid? _xx__x_xxxxxxx__x_x_xx_x(Ixlerio._x__x__x_x_xx_x_xxxx___._xx____xx_x_xxxxxxx_x__x
                _x__x_____x___x_xx_x__)
        {
            // Concatenation order matters: the marker is matched as one exact string.
            string __x_xx_x_xx_xxx_x_xxxx = WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx._x__x__x__x__x_x_x__xxx
                                            ._xxx_____xx_x____xxx____ + WelreLio._______x____xxxxx_x_xxxx.___x___x_x___x__xxxxxxx
                                                ._x__x_xxx_x__x__x_xx_xx_._xxx____x_x__x__xx_x__.ToString() + _xx_xx__x_______xxxx_(
                                                "O", "\u0013!Çd¬n¸Mê\u0005"),
                __x_xx__xx___xx_xxx__x__x =
                _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(_x__x_____x___x_xx_x__.___xx__xx___xx_xxx__x__x,
                    _x__x_____x___x_xx_x__.__xxxx__x__xx_x__x_____x, false);
            // Only the first occurrence of the marker counts; if the marker does not occur, the
            // result is null instead of an exception.
            int _x__xx_xx_xxxx_xx_xxx_x =
                __x_xx__xx___xx_xxx__x__x.IndexOf(__x_xx_x_xx_xxx_x_xxxx);
            if (_x__xx_xx_xxxx_xx_xxx_x == -1)
                return null;
            // Moves past the marker; for example, a 10-character marker found at index 3 makes the
            // Guid text start at index 13.
            _x__xx_xx_xxxx_xx_xxx_x += __x_xx_x_xx_xxx_x_xxxx.Length;
            string _xx_xx__x_______x = __x_xx__xx___xx_xxx__x__x.Substring(_x__xx_xx_xxxx_xx_xxx_x);
            // The delimiter is searched only after the marker; if it is missing, IndexOf returns
            // -1 and Remove(-1) throws ArgumentOutOfRangeException.
            int _xx_xx_x_ = _xx_xx__x_______x.IndexOf(_xx_xx__x_______xxxx_("®",
                "D\u001Aq·3ÂÖénn'&B\u0098Vú"));
            // Guid.Parse throws FormatException if the text between the marker and the delimiter
            // is not a valid Guid.
            return Guid.Parse(_xx_xx__x_______x.Remove(_xx_xx_x_));
        }

        /// <summary>
        /// Second link handler: it shows something for the clicked range by trying, in order, a
        /// Guid, a path the first Ixlerio parser accepts, a string pair from the second parser, and
        /// then the raw text. Each display call gets a callback that disposes the image it was
        /// given and then calls _xxxxxx_xxxx_xxx__x_x_xx.
        /// </summary>
        private void _xxx_x___xxxx_x___xx_xxx(object _______xx___x__xxxx__x_,
            Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x__x__x_xx_xx_xxx
                __xxxx_xx__xx__xxx__x)
        {
            // Uses the same Guid extraction as the other link handler, but on a different event
            // argument.
            Guid? _______xx_x_x__x_xx__ = _xx__x_xxxxxxx__x_x_xx_x(__xxxx_xx__xx__xxx__x.____xxxx_x__x_xxx___xxx_);
            if (_______xx_x_x__x_xx__ != null)
            {
                WelreLio.__xx__x__x_x__xxxxxx_x_x.
                __x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx _______xxx_x__x_xxx_xx_ =
                    ((WelreLio._______x____xxxxx_x_xxxx._xxx_xxxxxxxx____xx___x)__x_x_x_xxxx_____x____x_)
                    ._xx_xxxxxxx_x___xxx__xx_(_______xx_x_x__x_xx__.Value);
                // The object looked up by Guid is converted before use; the converted value is
                // both drawn as a 32-size image and passed to the display call.
                WelreLio.__xx__x__x_x__xxxxxx_x_x._x_______xxx____x_xxxx _xx___x_x_x__xxx_xx =
                    __x_x_x_xxxx_____x____x_.__x__xx_x_x____x__xxxx_(_______xxx_x__x_xxx_xx_);
                // The image is disposed only inside the callback, so it must stay alive until the
                // display call invokes it.
                Image _____x__x_x__xxx = _xxx_xx____xx_xxx_xxxx_._______xxx____xxx_x_x___(_xx___x_x_x__xxx_xx,
                    32);
                // The display call owns the timing of the cleanup; disposing the image before this
                // call returns would break the display.
                _x___xx___x__xx_xx__x_x_._x_xxx_x_xxxxxx________(_xx__xx__xx_xxxx__x_xxx,
                    _xx___x_x_x__xxx_xx, _____x__x_x__xxx, delegate
                    {
                        _____x__x_x__xxx.Dispose();
                        __xx__xxxxx_x__xx___xxx_._xxxxxx_xxxx_xxx__x_x_xx();
                    });
            }
            else
            {
                // Gets the range text with true, whereas the Guid extraction uses false.
                string _xx___xxx__x_x_xx__xxx_ = _x_x______xx_x_xxx__xxx.__x_xx_xxxx_x_xxxxx_____(
                    __xxxx_xx__xx__xxx__x.____xxxx_x__x_xxx___xxx_.___xx__xx___xx_xxx__x__x,
                    __xxxx_xx__xx__xxx__x.____xxxx_x__x_xxx___xxx_.__xxxx__x__xx_x__x_____x, true);
                // A parsed path is treated as relative: it is joined to the directory that
                // _xxxx_____xx_x___xxxxx_ returns for _xx_x_xxx_x_xx____x____.
                if (Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx.__xxx_xx_xxxx_x(
                        _xx___xxx__x_x_xx__xxx_, out string _xx_x_x___x____x_xxx_xx))
                {
                    _xx_x_x___x____x_xxx_xx = Path.Combine(
                        _x_x______xx_x_xxx__xxx._xxxx_____xx_x___xxxxx_(
                            _xx_x_xxx_x_xx____x____), _xx_x_x___x____x_xxx_xx);
                    // Cuts the path at the first occurrence of a decoded one-character string; the
                    // path is left as is when that string is absent.
                    int _x__xx_xx_xxxx_xx_xxx_x = _xx_x_x___x____x_xxx_xx.IndexOf(_xx_xx__x_______xxxx_("ô", "Ûpá©"));
                    if (_x__xx_xx_xxxx_xx_xxx_x != -1)
                        _xx_x_x___x____x_xxx_xx =
                            _xx_x_x___x____x_xxx_xx.Remove(_x__xx_xx_xxxx_xx_xxx_x);

                    // Stays null if the file is missing or loading fails, which selects the
                    // built-in resource image below.
                    Image __x_xxxx__xx_x_xx_x_ = null;
                    try
                    {
                        // Loads the image at its natural size (-1, -1), fits it into a 64-unit
                        // box, and disposes the loaded original because WithBoxSize produced the
                        // image that is kept.
                        if (File.Exists(_xx_x_x___x____x_xxx_xx))
                        {
                            Image _x_xxxx___xx_x__x_ = ___x__x___xxx__xxxx_____.Images
                                .__x_x____xx__x__x_xxx_xx(_xx_x_x___x____x_xxx_xx, -1, -1);
                            __x_xxxx__xx_x_xx_x_ = _x_xxxx___xx_x__x_.WithBoxSize(
                                64.0);
                            _x_xxxx___xx_x__x_.Dispose();
                        }
                    }
                    catch (Exception _xx__)
                    {
                        // Load errors are logged with code 518 and the path, and the method
                        // continues with the fallback image instead of throwing.
                        __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(
                            WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______
                                .FormatMessage(
                                    _xx_xx__x_______xxxx_("Oi{zVY]T,i'?7\t\tS\u0016îéëÿóÃ\u008BÛÔ¡\u00A0«õº\u008C\u0098Ñ\u009Crfi5}MN\u0011\\M)=t=\u0010\u0006\u001DW",
                                        "ç\u0019Ú.ÛiÇ\u0093þ")
                                    + _xx_x_x___x____x_xxx_xx + _xx_xx__x_______xxxx_("+8",
                                        "\u0014G·ý\\\u0093¿MN\u00AD\u0096'+") +
                                    $"{_xx__}"), 518);
                    }

                    // The resource fallback applies both when loading failed and when the file
                    // does not exist.
                    if (__x_xxxx__xx_x_xx_x_ == null)
                        __x_xxxx__xx_x_xx_x_ = Image.FromResource(
                            _xx_xx__x_______xxxx_(
                                "o*,\u0012%?\u000C\u0002]>äûäâòÔ\u0085ûÔ¡\u00A0«¦ò¦\u0087\u0081\u008Cy)~{{", ""));
                    // The file is checked a second time: it is shown only if it exists; otherwise
                    // the path is logged with code 530.
                    if (File.Exists(_xx_x_x___x____x_xxx_xx))
                        _x___xx___x__xx_xx__x_x_.__xx___xx___x__x__xxx__x(_xx__xx__xx_xxxx__x_xxx,
                            __x_xxxx__xx_x_xx_x_,
                            _xx_x_x___x____x_xxx_xx, delegate
                            {
                                __x_xxxx__xx_x_xx_x_.Dispose();
                                __xx__xxxxx_x__xx___xxx_._xxxxxx_xxxx_xxx__x_x_xx();
                            });
                    else
                        __x_x_x_x_x__x__x___x__x.__xx_xx_xxxxxx_x_____xxx(
                            WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______
                                .FormatMessage(
                                    _xx_xx__x_______xxxx_("™ÌÐ½‘»½¾°‚ 9M", "\u009B7B\u0007")
                                    + _xx_x_x___x____x_xxx_xx), 530);
                }
                else if (Ixlerio._x__x__x_x_xx_x_xxxx___._xx_x__xx_x_xxxxx__x_xx._x_xx__xxxx_xx__x_____xx(
                             _xx___xxx__x_x_xx__xxx_, out string
                                 _x__x_xxxx_x__x_x__x__, out string _xxx___x___x_x_x__x_x__xx))
                {
                    // The pair form draws a 32-size image from the second string and passes both
                    // strings to the display call.
                    Image _xxx___x_xxx_x__x_____ = _xxx_xx____xx_xxx_xxxx_._x_xx__xx____xx___xx_x_(
                        _xxx___x___x_x_x__x_x__xx, 32);
                    _x___xx___x__xx_xx__x_x_.____xx___x_xxxx__xx_xx_x(_xx__xx__xx_xxxx__x_xxx,
                        _xxx___x_xxx_x__x_____,
                        _x__x_xxxx_x__x_x__x__, _xxx___x___x_x_x__x_x__xx, delegate
                        {
                            _xxx___x_xxx_x__x_____.Dispose();
                            __xx__xxxxx_x__xx___xxx_._xxxxxx_xxxx_xxx__x_x_xx();
                        });
                }
                else
                {
                    // Raw-text form: the text is parsed, with a decoded character appended when it
                    // does not already end with another decoded character. The text and the
                    // directory are set on the parser. The result is configured and written to a
                    // file at 400 by 400, and shown only when the completion callback runs.
                    Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___ _xx_xx_xx_xx__x__x_x_xx_ =
                        new Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___(
                            Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.Parsed, false);
                    // The two decoded strings are compared and appended as they stand; whether
                    // they match, the text always goes to the parser.
                    if (!_xx___xxx__x_x_xx__xxx_.EndsWith(_xx_xx__x_______xxxx_("í", "\u00ADÀ½¨µ²¾Á÷à")))
                        _xx___xxx__x_x_xx__xxx_ += _xx_xx__x_______xxxx_("\u0085", "§€ù·†Ÿ\u00AD›†‚›ž");
                    // The text and the directory are both set on the same member of the parser
                    // object, the same pattern the static helpers use with their two arguments.
                    _xx_xx_xx_xx__x__x_x_xx_.__xx__xx__x_xx_xx_x__x_(
                        _xx_xx_xx_xx__x__x_x_xx_.__xx____x______x___, _xx___xxx__x_x_xx__xxx_);
                    _xx_xx_xx_xx__x__x_x_xx_._____x__xxx___x__x_xxxx(
                        _xx_xx_xx_xx__x__x_x_xx_.__xx____x______x___,
                        _x_x______xx_x_xxx__xxx._xxxx_____xx_x___xxxxx_(_xx_x_xxx_x_xx____x____));

                    // The factory result is cast to ___xx_xxxx_xxx_xx_x_x to set a property from
                    // the shared object and to call ___xx_x_x_x_x__xx with the value returned by
                    // _xxxxx_x_____x__x__() and false.
                    Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_ _x__x_xxxx_xxx___ =
                        Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_
                        .__x_xx__x___x_xx_x_x__xx(_xx_xx_xx_xx__x__x_x_xx_);

                    ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_x__x_xxxx_xxx___)
                        .__xxxx_xxx__x_xxx__x_ = __xx__xxxxx_x__xx___xxx_.__xxxx_xxx__x_xxx__x_;
                    ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_x__x_xxxx_xxx___)
                        .___xx_x_x_x_x__xx(_xxxxx_x_____x__x__(), false);

                    // The file path comes from ____x_____xx_x_x_x_ using a decoded name, and the
                    // completion callback reads an image from this same path.
                    string _xx_x_x___xx_x__x_xxx_ = ___x__x___xxx__xxxx_____.____x_____xx_x_x_x_
                        ._xx_xx_xxx_x__xxx_xx__x(
                            _xx_xx__x_______xxxx_("3\u000CäëôÿÅüÊÎÉê»¼¾", "òÊJo"));
                    // The first delegate is empty; the second runs on completion and uses
                    // Application.Invoke to move to the UI thread before it loads the image and
                    // calls display.
                    _x__x_xxxx_xxx___.___xxx_x_x__xx_x___x_x_x(_xx_x_x___xx_x__x_xxx_, 400, 400,
                        0,
                        1, 0, delegate { }, delegate
                        {
                            // The image is read from the file only after the call finishes;
                            // disposal is left to the display callback, as in the other branches.
                            Application.Invoke(delegate
                            {
                                Image _x__xxxxx____x_x_x__x_ = ___x__x___xxx__xxxx_____.Images
                                    .__x_x____xx__x__x_xxx_xx(_xx_x_x___xx_x__x_xxx_, -1, -1);
                                _x___xx___x__xx_xx__x_x_.____xx_xx_x_xx_x_x__xx_(_xx__xx__xx_xxxx__x_xxx,
                                    _x__xxxxx____x_x_x__x_,
                                    _xx___xxx__x_x_xx__xxx_, delegate
                                    {
                                        _x__xxxxx____x_x_x__x_.Dispose();
                                        __xx__xxxxx_x__xx___xxx_._xxxxxx_xxxx_xxx__x_x_xx();
                                    });
                            }, true);
                        });
                }
            }
        }


        /// <summary>
        /// Sets the shared value to the named setting before calling __xx__xxxxx_x__xx___xxx_, so
        /// that call runs with the new setting.
        /// </summary>
        internal void _xx__xxx_xxx________xx()
        {
            ___x_x__xxx__x_xx__xx___._x_x_x_xx_xxx_x___x___x_ =
                ___x__x___xxx__xxxx_____._x_xxx_x_x_____x_xxxxx.____x__xx_x__x___xx___x_;
            __xx__xxxxx_x__xx___xxx_._x__xx_xx____x__x___x_();
        }

        /// <summary>
        /// Parses the first string, with the optional second string, into the same kind of object
        /// the link handler builds. It doubles one property of the factory result, sets another
        /// from the float argument and applies the mode value. It then writes to the given target
        /// with the size and style arguments and returns a count through the out parameter.
        /// </summary>
        public static void _xxx_xxxxx__x____x__xx_x(string __x____xx__x___xx___x,
            string? _xx___x____x_x__x__xxx_, string _xx________xxxxxxxxxxx_,
            int _xxx__x_x_x_x___xx__x__x,
            int _x_x__xx___x___xxxx_x__, int _xxx_xxxxxx__x__x_xxx_x,
            byte _xxx__xx_x_xx__x_xx____, out int ___x_x___xx_xxx_xx___x_x
            , float __xxx_xxxxx__x_xx____
            , Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx__x___xx_______ __xxxxxxxxxx___xxx__x___)
        {
            Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___
                _____x__xxx___x__x_xxxx =
                    new Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___(
                        Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.Parsed,
                        false);
            // The nullable second string is passed on to the same member without a null check;
            // both setter calls take the same member of the parser.
            _____x__xxx___x__x_xxxx.__xx__xx__x_xx_xx_x__x_(
                _____x__xxx___x__x_xxxx.__xx____x______x___, __x____xx__x___xx___x);
            _____x__xxx___x__x_xxxx._____x__xxx___x__x_xxxx(
                _____x__xxx___x__x_xxxx.__xx____x______x___, _xx___x____x_x__x__xxx_);
            // Doubles whatever value the factory sets; for example, 12 becomes 24. The SKImage
            // helper sets this property directly from an argument instead.
            Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_ _xx_x_x_x_xx_x___x =
                Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_
                .__x_xx__x___x_xx_x_x__xx(_____x__xxx___x__x_xxxx);
            ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xx_x_x_x_xx_x___x)._x_xxx_x__x___xx___x__x_ =
                ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xx_x_x_x_xx_x___x)._x_xxx_x__x___xx___x__x_ *  2;
            ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xx_x_x_x_xx_x___x)
                .__xxxx_xxx__x_xxx__x_ = __xxx_xxxxx__x_xx____;
            ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xx_x_x_x_xx_x___x)
                .___xx_x_x_x_x__xx(__xxxxxxxxxx___xxx__x___, false);
            // The fifth argument is fixed at 1 and the last is null; the byte argument goes where
            // the link handler passes 0.
            _xx_x_x_x_xx_x___x.___xxx_x_x__xx_x___x_x_x(_xx________xxxxxxxxxxx_,
                _xxx__x_x_x_x___xx__x__x,
                _x_x__xx___x___xxxx_x__, _xxx_xxxxxx__x__x_xxx_x, 1, _xxx__xx_x_xx__x_xx____,
                out ___x_x___xx_xxx_xx___x_x, null
            );
        }

        /// <summary>
        /// Builds the same parser and factory object as the helper above, but sets both properties
        /// straight from the two float arguments. It returns an SKImage made from the three sizes
        /// and the byte, with 0f and false fixed.
        /// </summary>
        public static SkiaSharp.SKImage ___x_xx____xx_x_xxxx___(string __xx____x_x__x_x____x,
            string? _x__xx_xxxxx_xx_x_x___,
            int _xxxx_x__x_x_xx_x___x_xx, int _xxxxxxxxx_x_x__x___x_x,
            int _xx_xxx__xx_xx_x___x_, byte __x__x_xx_x__xx_x______,
            float ____xxx_____x_xxx___x_, float __x_x__xx______x_x__xx_,
            Ixlerio._xxxx_x___xxx_x__x_xx_xx._xx__x___xx_______ __xx__xx__x___xxxxx_xx_x)
        {
            // A new parser object is created on each call, so calls share no parse state.
            Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___
                _xx_xxxxxxxx_x_xxx__x_ =
                    new Ixlerio._x__x__x_x_xx_x_xxxx___._x_x__x____xxxx_x_xx___(
                        Ixlerio._x__x__x_x_xx_x_xxxx___._xx_xx____xx___x____xx__.Parsed,
                        false);
            _xx_xxxxxxxx_x_xxx__x_.__xx__xx__x_xx_xx_x__x_(
                _xx_xxxxxxxx_x_xxx__x_.__xx____x______x___, __xx____x_x__x_x____x);
            _xx_xxxxxxxx_x_xxx__x_._____x__xxx___x__x_xxxx(
                _xx_xxxxxxxx_x_xxx__x_.__xx____x______x___, _x__xx_xxxxx_xx_x_x___);
            Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_ _xxxx_xxx_xxxxx =
                Ixlerio._xxxx_x___xxx_x__x_xx_xx.___x__x_xx_xx__xxx___xx_
                .__x_xx__x___x_xx_x_x__xx(_xx_xxxxxxxx_x_xxx__x_);
            ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xxxx_xxx_xxxxx)
                ._x_xxx_x__x___xx___x__x_ = __x_x__xx______x_x__xx_;
            ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xxxx_xxx_xxxxx)
                .__xxxx_xxx__x_xxx__x_ = ____xxx_____x_xxx___x_;
            ((Ixlerio._xxxx_x___xxx_x__x_xx_xx.___xx_xxxx_xxx_xx_x_x)_xxxx_xxx_xxxxx)
                .___xx_x_x_x_x__xx(__xx__xx__x___xxxxx_xx_x, false);
            // The SKImage comes straight from the configured object; the method does not dispose
            // or cache it, so the caller keeps the only reference.
            return _xxxx_xxx_xxxxx.___xx__xx_x__xxx_xxx_x__(_xxxx_x__x_x_xx_x___x_xx,
                _xxxxxxxxx_x_x__x___x_x, _xx_xxx__xx_xx_x___x_, 0f, __x__x_xx_x__xx_x______,
                false
            );
        }
    }
}
