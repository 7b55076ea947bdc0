/*
 * A partial of an editor container that does four jobs. It maps a stored zoom-like factor onto the
 * inner editor's scale and padding, and derives selection-state flags by scanning paragraphs from
 * the selection start to the selection end. It classifies the link under a text position into one
 * of four kinds and acts on that kind. It also opens a link-editing window anchored under the
 * link, and its closing handler writes the chosen result back into the editor at the position and
 * text captured when the window opened. Almost everything goes through the inner editor field and
 * the object held in `_xxxxxxxx__x__xx__xx_x_`, which may be null.
 */
using IIxlerioNotesEditor = Ixlerio.Notes.IIxlerioNotesEditor;
using System;
using System.Linq;
using Ixlerio.extensions;
using SkiaSharp;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using WelreLio._x_____xxxxx___x_x_xxxxx;
using WelreLio._xx__x____x_xx_x_xxx__xxx;
using WelreLio._xx_x_x_xxxxx___x__x;
using WelreLio._xx__x_x____xx_xx;
using Xwt;
using Drawing = System.Drawing;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xx__x_xxx__xx_x_xx___x;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._x______xx__xxxxxxx_xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx__________;
using WelreLio._xx__x_xxx_xx_xx___xx;
using WelreLio._xx_x__xx___x_xx___x_xx_;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;
using WelreLio._xx_x_xx__xx___xxxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x._xxxx__x___;
using WelreLio._xx_x__x___xx_xxx_x__x;
using WelreLio._xx__x_xxx__x_x_x;
using WelreLio._x_____xxxxx___x_x_xxxxx._x__xx_x__x;
using WelreLio._xx_x__xx_x_xx_x_x_xxxxx;
using WelreLio.__xx_x_x__xxx_xxx____xx_;
using WelreLio.__x_x___x_xxxxxxxx___x_;
using WelreLio._xx_x_xx__xx___xxxxxx_.___xx_x_xx_;
using WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx;
using WelreLio._xx_x__xx___x_xx___x_xx_._____x____xx;
using WelreLio._xx__x_xxx_xx_xx___xx._xx_x_x_x____xx_;
using WelreLio._x_____x_xxxxxx__xx___x.___x__x_xx__;
using WelreLio._____x____xx_____x_x______.__x__xx__xxx___x_x__xx;
using WelreLio._xx__x____x_xx_x_xxx__xxx.__x_xx_xx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public partial class _xx__x_x__x_xxx_x___xxxx : VBox, IIxlerioNotesEditor
    {
        /// <summary>
        /// The getter falls back twice: with no object, or with an object whose value is exactly
        /// 0.0, it returns the global setting instead of the object's value.
        /// </summary>
        public double _x_xxxxxxxxx__x___xxxxx_
        {
            get
            {
                return _xxxxxxxx__x__xx__xx_x_ != null ? _xxxxxxxx__x__xx__xx_x_.___xxx_xx_xxxx______xxxx == 0.0 ? ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__xx_x__xx___xx_____ : _xxxxxxxx__x__xx__xx_x_.___xxx_xx_xxxx______xxxx : ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__xx_x__xx___xx_____;
            }
            set
            {
                // A value is stored only when the object exists, and it is clamped to 0.5–1.5
                // first. For example, 2.0 becomes 1.5 and 0.3 becomes 0.5, and the clamped value
                // is written to both the object and the global setting.
                if (_xxxxxxxx__x__xx__xx_x_ != null)
                {
                    var val = value;
                    if (val < .5)
                        val = .5;
                    if (val > 1.5)
                        val = 1.5;
                    _xxxxxxxx__x__xx__xx_x_.___xxx_xx_xxxx______xxxx = val;
                    ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx__xx_x__xx___xx_____ = val;
                }
                // This runs even when the object is null, so the editor is still refreshed from
                // whatever the getter now returns.
                _x__x_xxxx__xx______x_x();
            }
        }

        /// <summary>
        /// Pushes the current factor into the editor as an integer scale and as four equal padding
        /// values. Both are read back through the getter, so they reflect the clamped or fallback
        /// value.
        /// </summary>
        private void _x__x_xxxx__xx______x_x()
        {
            // (factor − 0.25) × 200 truncated: 1.0 gives 150, 0.5 gives 50, and 1.5 gives 250.
            _x__x___x___xx_xx_xx_.__xxxxx_xxxx_xxx____x__ = (int)((_x_xxxxxxxxx__x___xxxxx_ - .25) * 200);
            var _temp = _xx___xxxxxx__x___xxx___;
            _x__x___x___xx_xx_xx_._xx_xx___x___xxx_____x_x(_temp, _temp, _temp, _temp);
        }

        /// <summary>
        /// The factor times 40, truncated toward zero: 1.0 gives 40, 0.5 gives 20, and 1.5 gives
        /// 60.
        /// </summary>
        private int _xx___xxxxxx__x___xxx___
        {
            get
            {
                return (int)(_x_xxxxxxxxx__x___xxxxx_ * 40);
            }
        }

        /// <summary>
        /// True if any paragraph index from the selection's start paragraph to its end paragraph,
        /// inclusive, passes the test. A selection inside one paragraph checks only that paragraph.
        /// </summary>
        public bool ____xxx______xx___xxxx
        {
            get
            {
                for (var x = _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_; x <= _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.____x_x___x__xxxxx_x_x_; x++)
                    if (__x__xx_______xx___x_xx.__x_xx__x___xx___x__x__(x))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Only the selection start is examined; the end of the selection has no effect on this
        /// flag.
        /// </summary>
        public bool _____x__xx__xx_x_x___x_x
        {
            get
            {
                return __x__xx_______xx___x_xx._x___xx_xx___xx___x__xxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_) == __x_x__x_xx_xxxx__x_;
            }
        }

        /// <summary>
        /// Same lookup at the selection start as the previous property, compared against a
        /// different value.
        /// </summary>
        public bool ___x_x___x_xxx_xx_xx___x
        {
            get
            {
                return __x__xx_______xx___x_xx._x___xx_xx___xx___x__xxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_) == __xxxxxx_____x_x;
            }
        }

        /// <summary>
        /// Passes both selection ends to the helper, with both extra flags set to false.
        /// </summary>
        public bool _x_xxx_xxxxxxxxx_xx_xxx_
        {
            get
            {
                return __x__xx_______xx___x_xx.__x___x___xxx__xx____x_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, false, false);
            }
        }

        /// <summary>
        /// The first paragraph that passes the test decides the result and later paragraphs are not
        /// examined. That result is false when the range check on the two selection ends holds;
        /// otherwise it is true unless both editor flags are set. With no matching paragraph the
        /// result is false.
        /// </summary>
        public bool ___x___x_x______xx_x__x
        {
            get
            {
                for (var x = _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_; x <= _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.____x_x___x__xxxxx_x_x_; x++)
                    if (__x__xx_______xx___x_xx.__xx___xxx__xxx___x_xxxx(x))
                        return __x__xx_______xx___x_xx._x_xx_xxxxxxx_x_x____x_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x) ? false : !_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.___x__x___x____x__x_xxxx || !_x__x___x___xx_xx_xx_._xx_x_xx_xx_xxxxxxx_;
                return false;
            }
        }

        public bool _x_xx_xxxxx____xxxxxxx_x
        {
            get
            {
                // Takes the text of the first and the last paragraph the selection touches, so a
                // multi-paragraph selection uses two different texts.
                var startText = __x__xx_______xx___x_xx.__xx____x_xxxxxx_x_xx_x_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_);
                var endText = __x__xx_______xx___x_xx.__xx____x_xxxxxx_x_xx_x_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.____x_x___x__xxxxx_x_x_);
                var startInfo = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.___xx_xx____x_xx_x__(startText);
                var endInfo = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.___xx_xx____x_xx_x__(endText);
                // Both the character offset and the one before it must pass. For example, a start
                // offset of 5 checks 5 and 4.
                var atStart = startInfo._xx_xxxxx_xxx_xxx_xxx__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.______xxx___x__x__x__x_x) && startInfo._xx_xxxxx_xxx_xxx_xxx__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.______xxx___x__x__x__x_x - 1);
                // At the end the checks look forward instead: an end offset of 5 checks 5 and 6.
                var atEnd = endInfo._xx_xxxxx_xxx_xxx_xxx__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.______xxx___x__x__x__x_x) &&
                                            endInfo._xx_xxxxx_xxx_xxx_xxx__(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x.______xxx___x__x__x__x_x + 1);
                // True if either side qualifies; the two ends are not required to agree.
                return atStart || atEnd;
            }
        }

        public bool __x_xxxx_x_xx______xx
        {
            get
            {
                Ixlerio._x__xx__x_xxxxx_xx______._x__xx__xx__xx_xxx__xxx_ link;
                // Both selection ends are checked first. Then each regex match in the selected
                // text is tested, its index shifted by the selection's start offset in the start paragraph.
                if (__x__xx_______xx___x_xx._xx__xxx_xxxx_____xxxxxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, out link)
                    || __x__xx_______xx___x_xx._xx__xxx_xxxx_____xxxxxx(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x, out link))
                    return true;
                // The selected text is read with the flag false, and the regex indexes below count
                // from the start of this string.
                var text = __x__xx_______xx___x_xx.__x___xx_xxxxxxx____x_(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_._xx_x__x_x_x_xxxxxxxx_x,
                    false);
                foreach (Match match in Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_._xxx__xxx______x_xx__xx_.Matches(text))
                    if (__x__xx_______xx___x_xx._xx__xxx_xxxx_____xxxxxx(new Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x(_x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.____x_x___x__xxxxx_x_x_, _x__x___x___xx_xx_xx_._xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_.______xxx___x__x__x__x_x + match.Index), out link))
                        return true;
                return false;
            }
        }

        /// <summary>
        /// Readable by any caller but assignable only from within the same assembly.
        /// </summary>
        public Ixlerio._x______xx__xxxxxxx_xxx._x___xxx__xx_xx____x___x ___xx_____x____xxxx_x_x
        {
            get;
            internal set;
        }

        /// <summary>
        /// Returns one of four link kinds for a position, tested in a fixed order. The
        /// attachment-style kind wins when the attachment check holds and either the offset lies
        /// within the paragraph or no other kind applies. Otherwise the link-string kind, then the
        /// editor-lookup kind, and finally the fallback kind are returned.
        /// </summary>
        internal _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x __xxxxxxx_x____xx_xxx_x(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position)
        {
            var disk = _x____x__x_x__xx____x(position);
            var sharable = __xxxx_x_x_xxx_xx__x_x_x(position, out Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x linkId);
            var drive = _x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(position) != null;
            var result = false;
            Ixlerio.__xxxx____x_x___xx_xxx status = default;
            string err = null;
            if (disk)
            {
                // The paragraph length is computed only when the attachment check holds; status
                // and err are passed by ref and not read afterwards.
                var len = Ixlerio._x__xx__x_xxxxx_xx______._x_____xxxx_xxx___x__xx_.__x__x_x___x___xx____xxx(__x__xx_______xx___x_xx.__xx____x_xxxxxx_x_xx_x_(position.____x_x___x__xxxxx_x_x_), ref status, ref err);
                // The end of the text counts as inside: with length 10, offset 10 gives true and
                // offset 11 gives false.
                result = position.______xxx___x__x__x__x_x <= len;
            }
            // result can only be true when disk is true, so this first branch always requires the
            // attachment check to hold.
            if (result || (disk && !sharable && !drive))
                return _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x.__xxx_x_x__x__xxx_x_xx__;
            else if (sharable)
                return _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x.__xx__x_xxxx___xx_x_____;
            else if (drive)
                return _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x._x_xx_____x__x_xx__xxxx_;
            return _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x._x__xxxxxx__xx_xxx__xx__;
        }

        /// <summary>
        /// Asks the editor for the link data at the position and keeps only whether a link string
        /// exists. The text, the disk flag and linkId are produced but linkId is the only one
        /// returned to the caller.
        /// </summary>
        internal bool __xxxx_x_x_xxx_xx__x_x_x(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position, out Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x linkId)
        {
            _x__x___x___xx_xx_xx_._x__xx_xxx__xxxx___xxx_x(position, out string text, out string link, out linkId, out bool isDisk);
            return link != null;
        }

        /// <summary>
        /// Like the previous method, but the link must also begin with the shared prefix, compared
        /// ignoring case.
        /// </summary>
        internal bool _xxxx_x_xx_x_xxx__xxxxx(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position)
        {
            _x__x___x___xx_xx_xx_._x__xx_xxx__xxxx___xxx_x(position, out string text, out string link, out Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x linkId, out bool isDisk);
            return link != null && link.StartsWith(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xx____x_x_x_xxxxx_xxxx, StringComparison.OrdinalIgnoreCase);
        }

        internal bool _x____x__x_x__xx____x(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position)
        {
            // Builds an attachment whose three position fields all equal the given position, which
            // makes an empty range at that point.
            var attachment = new Ixlerio._x__xx__x_xxxxx_xx______._xxxxx_xx_____x__(new Ixlerio._x__xx__x_xxxxx_xx______.___xxxxx_x____x_xxxxxxxx
            {
                _____xx__xxx___x_xx___x = position,
                _xx_x____x_x___x_x_x_xxx = position,
                __xxx_x_xx___x__x___xxx_ = position
            });
            _x__x___x___xx_xx_xx_.___x__x_x_xxxxx___x_x._xx_x_x________x_x___x_x(attachment, out Ixlerio._x__xx__x_xxxxx_xx______._xx_xxx__x_xxx__x_xx___ info, out Ixlerio._x__xx__x_xxxxx_xx______.__x_x_xxxx___x_xx___xx_x isMovie);
            // Only the flag on the returned info decides the result; the second out value is
            // ignored.
            return info.__xxxx____xxxxx_xx__xxx;
        }

        internal void _x_x_x_x_x_xxx_____x_x__()
        {
            // Opens the link editor at the position stored in the field, not at a caller-supplied
            // one.
            _xxx_xxxx_x_x__xx__xx__x(___x_xx______xx_x__xx_xx);
        }

        internal void _xx__x_x_x_xxxxxx___x_x(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position)
        {
            // Acts on the kind chosen by the classifier, so its precedence also decides which
            // branch runs when several kinds could apply.
            switch (__xxxxxxx_x____xx_xxx_x(position))
            {
                case _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x.__xx__x_xxxx___xx_x_____: //link with disk path
                    // The link string returned by the editor is used as the path handed to the new
                    // object.
                    _x__x___x___xx_xx_xx_._x__xx_xxx__xxxx___xxx_x(position, out string label, out string fpath, out Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x id, out bool isLink);
                    var c = new Ixlerio._x______xx__xxxxxxx_xxx._xxx_x_xxxx___x_xxx__(fpath, 0, 0, Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x._x_x_____xxxxxx_xxx__xx_, false);
                    // Raised with this editor as the sender.
                    __xxxxx__x__x_xx____xx__(this, c);
                    break;
                case _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x._x_xx_____x__x_xx__xxxx_: //link with brain id
                    // The return value of this lookup is discarded here.
                    _x__x___x___xx_xx_xx_._xxx__xxxxxx_x____xxxx_x(position);
                    // The callback receives an id and activates it on the object, passing true and
                    // a typed null.
                    __x__xxx_xx__xxx__xxx___(thoughtId =>
                    {
                        _xxxxxxxx__x__xx__xx_x_.______x___x___xxx_xxx_xx(thoughtId, true, (WelreLio._x_____x_xxxxxx__xx___x._xx____x__xxxx_x_xxx_xx.___xx_xx____x__xxx_xx___)null);
                    });
                    break;
                case _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x.__xxx_x_x__x__xxx_x_xx__: //link with attachment
                    Ixlerio._x__xx__x_xxxxx_xx______._xxxxx_xx_____x__ att =
                        new Ixlerio._x__xx__x_xxxxx_xx______._xxxxx_xx_____x__(new Ixlerio._x__xx__x_xxxxx_xx______.___xxxxx_x____x_xxxxxxxx
                        {
                            _____xx__xxx___x_xx___x = position,
                            _xx_x____x_x___x_x_x_xxx = position,
                            __xxx_x_xx___x__x___xxx_ = position
                        });
                    // Rebuilds the same empty-range attachment at the position to fetch its info
                    // again.
                    _x__x___x___xx_xx_xx_.___x__x_x_xxxxx___x_x._xx_x_x________x_x___x_x(att, out Ixlerio._x__xx__x_xxxxx_xx______._xx_xxx__x_xxx__x_xx___ atInfo,
                        out Ixlerio._x__xx__x_xxxxx_xx______.__x_x_xxxx___x_xx___xx_x isMovie);
                    // The kind field of that info selects which of two status values is sent to
                    // the editor.
                    if (atInfo.__xx_xxx____xx_____x____ == Ixlerio._x__xx__x_xxxxx_xx______._xx_xx__xx_x____x_xx_x_.____xx_xxx_x____x_xx____)
                        _x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___(Ixlerio.__xxxx____x_x___xx_xxx.__xxx__xx_x__x_xxx_x____x_);
                    else
                        _x__x___x___xx_xx_xx_.__x_xx____x___xxx_xxx___(Ixlerio.__xxxx____x_x___xx_xxx.__x_x_x_x_xx_x_x_xx_x_x_);
                    break;
                // The fallback kind and any unlisted value both end in a user notification instead
                // of an action.
                case _xx__x_x__x_xxx_x___xxxx.________x_xx__xxxxx__x_x._x__xxxxxx__xx_xxx__xx__:
                default:
                    var item = WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx.___xx_x___x_xxx__x__xx(
                        WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                            _xx___xxxxxxx_xxxxxx__x("0êøöéäÌÆÂÒ¶å\u009C¶¡\u0084\u009A\u009C\u0093j[}jSNLYY", "ÐAR\u001A\u0002£Ì"),
                            0,
                            false), _xxxxxxxx__x__xx__xx_x_.__x_x__x__xx______x___x, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.__x__xxx_____xxxx_x__xx._xxxx__xxxx__x_xxxxx__xx.__x_x__x___xx__xx__x_,
                        WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_xx_x___xx_xx___x_x__.__x__xx_x___x__xx_);
                    // The built item is handed to the shared global object rather than shown by
                    // this editor.
                    ___xx__xx__xx___xxx_x_x.____xxxx__x__x_x__x_x_._x___xx_xxx___xxxx__xx__(item);
                    break;
            }
        }

        /// <summary>
        /// Opens the window for editing the link at a position and does nothing when no link string
        /// is present there. The captured position and text are what the closing handler later
        /// writes back to.
        /// </summary>
        internal void _xxx_xxxx_x_x__xx__xx__x(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position)
        {
            _x__x___x___xx_xx_xx_._x__xx_xxx__xxxx___xxx_x(position, out string text, out string link, out Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x thisId, out bool disk);
            if (link == null)
                return;
            string theme_color = "";
            Guid brain_id = Guid.Empty, thought_id = Guid.Empty;
            // Only links with the shared prefix are parsed; the two ids are filled through ref
            // arguments.
            if (link.StartsWith(WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xx____x_x_x_xxxxx_xxxx, StringComparison.OrdinalIgnoreCase))
            {
                WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_.__xxx______xxxxxx_______(link, ref brain_id, ref thought_id);
                // The thought is looked up only when the parsed first id is empty or matches the
                // current object's id. For any other id theme_color stays empty.
                if (brain_id == Guid.Empty || brain_id == _xxxxxxxx__x__xx__xx_x_.___x_x______x_x__x)
                {
                    var res = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(thought_id);
                    // The property is read only when the cast result passes its check; otherwise
                    // theme_color keeps its empty value.
                    if (((__xxxx_xx_x_x_x_xx__x__x<_x__xx____xxxxx_________>)res)._x_xx__x_x__x_xx____x())
                        theme_color = res.Thought.___x_xxx_x_xx__x__x_x;
                }
            }

            var win = new _xxx___x__x__xx__xx___x(__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x, true, true, true);
            // top is false, so the window is placed at the bottom edge of the link's rectangle.
            win.__xxxx_xxxx_x_x__xx_x_xx(_x__xx_x____xxx_xx__xx_x(thisId, false));
            // A non-empty value from the thought takes the place of the raw link string in the
            // window's field.
            if (theme_color != "")
                win._xx_x__x___x_x_x__x_____._x_xxxxx__xxxxx_____xxxx = theme_color;
            else
                win._xx_x__x___x_x_x__x_____._x_xxxxx__xxxxx_____xxxx = link;

            win._xx_x__x___x_x_x__x_____.__xx_xxxx_xxxxxxx_______();
            // On close the outcomes are tried in order: exactly one listed item, then a non-null
            // value that creates a new thought, then a non-empty string written directly. If none
            // of these apply and the other string is empty, null is written to the editor;
            // otherwise nothing changes.
            win.__x_xxxxx_x__x__x_x_xxxx += (sender, args) =>
            {
                if (win._xx__x____x_xx_x____x__x.Count == 1)
                {
                    // The item's thought is looked up again and converted before being written at
                    // the captured position.
                    var item = _xxxxxxxx__x__xx__xx_x_._____xxx__xx_____xxx____(win._xx__x____x_xx_x____x__x[0]._xx___xx_x_x_x__xxx____x);
                    var _select_thought = _x_x_x______x__xx_x_x_x(item.Thought);
                    _x__x___x___xx_xx_xx_.___x___x_x_x__xxxxxxx___(position, text, _select_thought);
                }
                else if (win._x___x___x_x_x__x__xxx_x != null)
                {
                    // A new thought is created on the current object from the window's value using
                    // global settings. Only the first thought returned is used.
                    var res = _xxxxxxxx__x__xx__xx_x_.___xx_xx__x_xxx___xxx__x(((WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx._x___x___xx_xxxxx__x__x_)_xxxxxxxx__x__xx__xx_x_._x___x_xxx___xx__x_x_x_x).Id, WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x.___xxx____x_xxxx__x_xxxx.___xxx_x__x_xxxx_____xx_(),
                        win._x___x___x_x_x__x__xxx_x, WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx.____x_x_xxxxxxx__x__xx_x.__x__x__xx__xxx_xxxxx_,
                        null, ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxx_____xx_xxxx_xx_x_xx, false, ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_x_xxx_xx_xxx_xx____);
                    // When no thoughts come back, the editor is left unchanged.
                    if (res.Thoughts.Count > 0)
                    {
                        var _select_thought = _x_x_x______x__xx_x_x_x(res.Thoughts[0]);
                        _x__x___x___xx_xx_xx_.___x___x_x_x__xxxxxxx___(position, text, _select_thought);
                    }
                }
                else if (!string.IsNullOrEmpty(win._xx__xx__x_xx_xx_x__x_x_))
                    _x__x___x___xx_xx_xx_.___x___x_x_x__xxxxxxx___(position, text, win._xx__xx__x_xx_xx_x__x_x_);
                else if (string.IsNullOrEmpty(win.____xx_x__x__x_x___))
                    _x__x___x___xx_xx_xx_.___x___x_x_x__xxxxxxx___(position, text, null);
            };

            ((WindowFrame)win).Show();
        }

        /// <summary>
        /// Turns the editor rectangle of a position into a point in outer coordinates, at the top
        /// or the bottom edge.
        /// </summary>
        private Point _x__xx_x____xxx_xx__xx_x(Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x position, bool top)
        {
            // This rectangle is relative to the editor.
            SKRect r = _x__x___x___xx_xx_xx_.______x_xxxx__xx__x____x(position);

            // This rectangle supplies the offset that is added to the editor-relative coordinates.
            var r2 = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__xx__xx____xx___xxx_x(__xx_x____x_xxxx__xxxxxx);

            // X is the sum of the two lefts; for example 10 + 100 gives 110. Y adds r2.Top to the
            // chosen edge and then subtracts the fixed constant.
            return new Point(r.Left + r2.Left, (top ? r.Top : r.Bottom) + r2.Top - _xx_x_x__xxx_xxx__xxx__x.__x___x__xxx_____xxx);
        }
    }
}
