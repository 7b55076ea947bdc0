/*
 * Part of a partial Xwt.VBox notes editor that works on the text control held in
 * __x_xxxx___xxxx_x_xxx. It keeps a scale value in step between the field _x_x_x__xxxxxx_xx__x___x
 * and the shared settings, clamped to 0.5–1.5, and uses it to set the control's integer value and
 * its four equal margins. Read-only flags test the span between the start and end positions of
 * ___xxxx_x_x___x___xx. Clicks on a position go through _xx_xx_xxxx_xx_x_xxx___x, which ranks four
 * hit kinds before __xxx___xxxx___x_x__xx_ dispatches. A dialog opened from a link writes its
 * chosen address back at that position when its event fires.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

using SkiaSharp;

using Xwt;
using Xwt.Drawing;


namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public partial class ___x____x_xxxx_x__x_____ : Xwt.VBox, Ixlerio.Notes.IIxlerioNotesEditor
    {
        
        /// <summary>
        /// The getter prefers the value stored on _x_x_x__xxxxxx_xx__x___x and falls back to the
        /// shared setting when that field is null or holds 0. The setter changes nothing when the
        /// field is null, but it still reapplies the current value to the control.
        /// </summary>
        public double __xx_x_xxxxx__xxxx_xxx__
        {
            get
            {
                if ((_x_x_x__xxxxxx_xx__x___x != null))
                {
                    if ((_x_x_x__xxxxxx_xx__x___x.__x__xxx_xxxx__xx_x__xx != 0))
                    {
                        return _x_x_x__xxxxxx_xx__x___x.__x__xxx_xxxx__xx_x__xx;
                    }
                    return _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x__xxx_xxxxxxxxx_x__xx_;
                }
                return _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x__xxx_xxxxxxxxx_x__xx_;
            }
            set
            {
                if ((_x_x_x__xxxxxx_xx__x___x != null))
                {
                    // Clamping keeps both stores within 0.5–1.5: a value of 2.0 is stored as 1.5,
                    // 0.2 as 0.5, and 1.1 stays 1.1.
                    double scale = value;
                    if ((scale < 0.5))
                    {
                        scale = 0.5;
                    }
                    if ((scale > 1.5))
                    {
                        scale = 1.5;
                    }
                    _x_x_x__xxxxxx_xx__x___x.__x__xxx_xxxx__xx_x__xx = scale;
                    // The same clamped value goes to the shared setting too, so the getter's
                    // fallback matches the field's value.
                    _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._x__xxx_xxxxxxxxx_x__xx_ = scale;
                }
                // Called on every set, even when nothing was stored, so the control always
                // reflects what the getter now returns.
                _xx___xxxxxxx_xx_x__xx_x();
            }
        }
        
        /// <summary>
        /// True when any index from the start position's ___xxxxxxxx__xx__xx__x__ to the end
        /// position's, both inclusive, passes _x____xxxx__xxx_x_x_x_. The scan stops at the first
        /// match.
        /// </summary>
        public bool __x_xx__xx_xx__xx____x_
        {
            get
            {
                int i = __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__;
                int size = __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___xxxxxxxx__xx__xx__x__;
                // If the start index is greater than the end index, the loop never runs and the
                // result is false.
                for ( ; (i <= size); i = (i + 1))
                {
                    if (______x_xx_xx_xx_xxxxxxx._x____xxxx__xxx_x_x_x_(i))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Only the start position is tested. Its classification from ___x_x_x______xxx__xxx_ must
        /// equal the field _x__xxx__xxxxx____.
        /// </summary>
        public bool _x____xxx__xx_xx____xx_
        {
            get
            {
                return (______x_xx_xx_xx_xxxxxxx.___x_x_x______xxx__xxx_(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_) == _x__xxx__xxxxx____);
            }
        }
        
        /// <summary>
        /// Same test as the property above, but against __xxx__x__xxx___x__x___. Both can be false,
        /// but they cannot both be true unless the two fields hold equal values.
        /// </summary>
        public bool _x_x__xx_____x_x__xx___
        {
            get
            {
                return (______x_xx_xx_xx_xxxxxxx.___x_x_x______xxx__xxx_(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_) == __xxx__x__xxx___x__x___);
            }
        }
        
        /// <summary>
        /// Passes the start and end positions, with both flags false, and returns the result
        /// unchanged.
        /// </summary>
        public bool _xxxx_xxx____x_x_xx___
        {
            get
            {
                return ______x_xx_xx_xx_xxxxxxx._______x____xxxxx__x_x_(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, false, false);
            }
        }
        
        /// <summary>
        /// Only the first index in the start-to-end range that passes _xxx_x__x__x______x_xx_
        /// decides the result. Later indices are never examined, and if none passes the result is
        /// false.
        /// </summary>
        public bool _xx__xx_xx___xx_____xx__
        {
            get
            {
                int i = __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__;
                int size = __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___xxxxxxxx__xx__xx__x__;
                for ( ; (i <= size); i = (i + 1))
                {
                    if (______x_xx_xx_xx_xxxxxxx._xxx_x__x__x______x_xx_(i))
                    {
                        // This test uses the whole start-to-end span, not the current index, so
                        // its outcome is the same whichever index reached it.
                        if (______x_xx_xx_xx_xxxxxxx._x_xxx__xxxxx__x___x_(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_))
                        {
                            return false;
                        }
                        // True unless both the flag on ___xxxx_x_x___x___xx and the flag on the
                        // control are set. For example, true and false gives true, and true and
                        // true gives false.
                        return (!__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx._x__xxxx____xxxx_xxx_ || !__x_xxxx___xxxx_x_xxx._x___xxxx__x__x__xxxxx_x);
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Parses the text at the start index and at the end index into line objects, then asks
        /// each about offsets next to the boundary.
        /// </summary>
        public bool __xx_xx___x_x_xxxx_x__x
        {
            get
            {
                string firstText = ______x_xx_xx_xx_xxxxxxx._xx_____xxx_x_x_x_x____x(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__);
                string lastText = ______x_xx_xx_xx_xxxxxxx._xx_____xxx_x_x_x_x____x(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___xxxxxxxx__xx__xx__x__);
                Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xxx_xx___x___xx_x_xx_x firstLine = Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x_x____xx___xx_x__(firstText);
                Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xxx_xx___x___xx_x_xx_x lastLine = Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.__x_x____xx___xx_x__(lastText);
                // For a start offset of 5 the first line must accept both 5 and 4, the offset and
                // the one before it.
                bool atStart = (firstLine._________x__x__xxxx_x___(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_) && firstLine._________x__x__xxxx_x___(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_ - 1));
                // For an end offset of 9 the last line must accept both 9 and 10, the offset and
                // the one after it.
                bool atEnd = (lastLine._________x__x__xxxx_x___(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___x_x___xx_x_xxxxxx__x_) && lastLine._________x__x__xxxx_x___(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_.___x_x___xx_x_xxxxxx__x_ + 1));
                // The non-short-circuit OR is harmless here because both operands are already
                // computed.
                return (atStart | atEnd);
            }
        }
        
        /// <summary>
        /// True when __x_xxxx____x___xxxxxxxx resolves an item at either end position, or at the
        /// start of any regex match in the text between them.
        /// </summary>
        public bool ___x_____x_x_xxx_xxxx_
        {
            get
            {
                Ixlerio._xxxxx_____x_x_x_xx_____._x___x_x_x_x_xxx___xx item;
                if ((______x_xx_xx_xx_xxxxxxx.__x_xxxx____x___xxxxxxxx(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, out item) || ______x_xx_xx_xx_xxxxxxx.__x_xxxx____x___xxxxxxxx(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out item)))
                {
                    return true;
                }
                // The text runs from the start to the end position, with the flag false. Match
                // indexes are offsets into this string.
                string text = ______x_xx_xx_xx_xxxxxxx._x_x_x______x_x____xxxxx(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, false);
                System.Text.RegularExpressions.MatchCollection matches = Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x_xx_xxx_x_x____x_x.Matches(text);
                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    // Each candidate keeps the start position's ___xxxxxxxx__xx__xx__x__ and adds
                    // match.Index to its offset. A match at index 3 with a start offset of 10 is
                    // checked at offset 13. The first match that resolves ends the scan with true.
                    if (______x_xx_xx_xx_xxxxxxx.__x_xxxx____x___xxxxxxxx(new Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____(__x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__, __x_xxxx___xxxx_x_xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_ + match.Index), out item))
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        
        /// <summary>
        /// Derives the control's integer value and its margins from the current scale, read through
        /// the property getter.
        /// </summary>
        private void _xx___xxxxxxx_xx_x__xx_x()
        {
            // The cast truncates (scale − 0.25) × 200. Scale 0.5 gives 50, 1.0 gives 150 and 1.5
            // gives 250.
            __x_xxxx___xxxx_x_xxx.___x_xx_xx_____x__xx_ = ((int)(((__xx_x_xxxxx__xxxx_xxx__ - 0.25) 
                        * 200)));
            int margin = __x___x__x____x__xx__xxx;
            // All four margins are equal.
            __x_xxxx___xxxx_x_xxx.____x_xx___xxx_x___x_x__(margin, margin, margin, margin);
        }
        
        /// <summary>
        /// Truncated scale × 40. Scale 0.5 gives 20, 1.0 gives 40 and 1.5 gives 60.
        /// </summary>
        private int __x___x__x____x__xx__xxx
        {
            get
            {
                return ((int)((__xx_x_xxxxx__xxxx_xxx__ * 40)));
            }
        }
        
        /// <summary>
        /// Readable by anyone, but it can only be assigned from within the same assembly.
        /// </summary>
        public Ixlerio._x_xx_x____x_x_x_xx__xx.__xxxx__xxx__xxxxxx__x__ __xx_x_____xx_______x_xx
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// Ranks the hit kinds for a position: attachment first, then link, then thought, with the
        /// last member as the fallback. An attachment loses to a link or thought only when the
        /// offset lies past its parsed length.
        /// </summary>
        internal ___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx _xx_xx_xxxx_xx_x_xxx___x(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position)
        {
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target;
            bool hasLink = __x_x__x__xx__xx_x_xx__(position, out target);
            bool isAttachment = __xxxxx_x_xx_xx_xx__x_x_(position);
            bool hasThought = ((__x_xxxx___xxxx_x_xxx.__xxxxx__xx_____xx__xxx(position) != null));
            bool insideAttachment = false;
            if (isAttachment)
            {
                Ixlerio.__x__xxxxx___x___xxx_xx_ kind = default(Ixlerio.__x__xxxxx___x___xxx_xx_);
                string detail = null;
                // Parses the text at the position's index, and the returned length bounds the
                // attachment. kind and detail are filled by ref but are not used here.
                int length = Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x__xxx___xx_xx_xx__x__x(______x_xx_xx_xx_xxxxxxx._xx_____xxx_x_x_x_x____x(position.___xxxxxxxx__xx__xx__x__), ref kind, ref detail);
                // An offset equal to the length still counts as inside. With length 3, offsets 0–3
                // return the attachment kind even if a link is also present.
                insideAttachment = (position.___x_x___xx_x_xxxxxx__x_ <= length);
            }
            // For example, an attachment with length 3, clicked at offset 5, with a link there,
            // falls through and returns the link kind.
            if ((insideAttachment || (isAttachment && (!hasLink && !hasThought))))
            {
                return (___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx.___x_xxxxxx_x____xxxxx__);
            }
            if (hasLink)
            {
                return (___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx.____xxxx____xx__xxx_x___);
            }
            if (hasThought)
            {
                return (___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx._x_____xx____x___xx_x_x_);
            }
            return (___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx._xx__xxx_x____x___xxxxx);
        }
        
        /// <summary>
        /// Queries the control's link data at the position. Only the link string decides the
        /// result, and target is passed straight out to the caller.
        /// </summary>
        internal bool __x_x__x__xx__xx_x_xx__(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position, out Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target)
        {
            string name;
            string link;
            bool flag;
            __x_xxxx___xxxx_x_xxx.____xxxx_x____x___xx_xx(position, out name, out link, out target, out flag);
            return (link != null);
        }
        
        /// <summary>
        /// Like the link test above, but it also requires the link to start with the shared prefix,
        /// compared case-insensitively.
        /// </summary>
        internal bool __x____x__xx___xxx_x_x_(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position)
        {
            string name;
            string link;
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target;
            bool flag;
            __x_xxxx___xxxx_x_xxx.____xxxx_x____x___xx_xx(position, out name, out link, out target, out flag);
            return (link != null && link.StartsWith(WelreLio._x__x__xx_______xxxxx__x._x_x_xxxxxx__xx_x__x_xx._xxx_x___x__xxxxx_x_xx, System.StringComparison.OrdinalIgnoreCase));
        }
        
        internal bool __xxxxx_x_xx_xx_xx__x_x_(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position)
        {
            // All three position fields are set to the same position, so the range is collapsed
            // and the format is read at that single point.
            Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx range = new Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx(new Ixlerio._xxxxx_____x_x_x_xx_____._____xx__xx_xx__xx_x__x_()
                    {
                        ____x__x_x___x_x___x____ = position, 
                        ___xxx__x_x__xxxxx_x_xx = position, 
                        ____x__xxx_x__xx_xxxxxx_ = position
                    });
            Ixlerio._xxxxx_____x_x_x_xx_____._x_xxxxxx____x_xxx_ format;
            Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_xx___x_x_x_ paragraph;
            __x_xxxx___xxxx_x_xxx.______x_x__x_x_x_xx_x_._x_x___xxx_x_xxx__xx____(range, out format, out paragraph);
            // Only the format's flag is returned. paragraph is filled but not used.
            return format.__xx_xx_______x_x_x_____;
        }
        
        /// <summary>
        /// Opens the link dialog for the position stored in ____xx___x____xxx__x_x.
        /// </summary>
        internal void _x_x_xxx___x__x_xxxx()
        {
            __x_x___x_xxxx_x_x______(this.____xx___x____xxx__x_x);
        }
        
        /// <summary>
        /// Acts on the hit kind from _xx_xx_xxxx_xx_x_xxx___x, so the same precedence decides which
        /// branch runs.
        /// </summary>
        internal void __xxx___xxxx___x_x__xx_(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position)
        {
            ___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx hit = this._xx_xx_xxxx_xx_x_xxx___x(position);
            switch (hit)
            {
                case WelreLio.__x_x__xxx_x_______xxx_.___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx.____xxxx____xx__xxx_x___:
                {
                    string name;
                    string link;
                    Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target;
                    bool flag;
                    __x_xxxx___xxxx_x_xxx.____xxxx_x____x___xx_xx(position, out name, out link, out target, out flag);
                    // The click arguments carry only the link text. They use zero coordinates, the
                    // static position value and false, because no target or pointer data is
                    // forwarded.
                    Ixlerio._x_xx_x____x_x_x_xx__xx._____xxx_x___x___x______ clickArgs = new Ixlerio._x_xx_x____x_x_x_xx__xx._____xxx_x___x___x______(link, 0f, 0f, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____._x_xx_x___x__xx_x_xx__x_, false);
                    _x_xx____xx___x____x__x_(this, clickArgs);
                    break;
                }
                // The position's lookup is called again, but its result is dropped. The work
                // happens in the callback, which passes the Guid it receives to the field's method
                // with true and a null third argument.
                case WelreLio.__x_x__xxx_x_______xxx_.___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx._x_____xx____x___xx_x_x_:
                {
                    __x_xxxx___xxxx_x_xxx.__xxxxx__xx_____xx__xxx(position);
                    _xx_x_x__x__x___xxx_x_x_(new System.Action<System.Guid>((thoughtId) => 
                    {
                        _x_x_x__xxxxxx_xx__x___x._xx____x__xxx_xxx__xx___(thoughtId, true, (WelreLio._x_x_x_xxxx_xxxxx__xx_xx.__xx_xxx_xxx_x_xx_x__x_.__xx_x_xxx__xx__x_____x_)null);
                    }));
                    break;
                }
                // Reads the format at a collapsed range, as in the attachment test, to choose
                // which of two values is sent to the control.
                case WelreLio.__x_x__xxx_x_______xxx_.___x____x_xxxx_x__x_____.__xx__x_x_____x_x__x_xxx.___x_xxxxxx_x____xxxxx__:
                {
                    Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx range = new Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx_x__x__xx_xx___xx(new Ixlerio._xxxxx_____x_x_x_xx_____._____xx__xx_xx__xx_x__x_()
                            {
                                ____x__x_x___x_x___x____ = position, 
                                ___xxx__x_x__xxxxx_x_xx = position, 
                                ____x__xxx_x__xx_xxxxxx_ = position
                            });
                    Ixlerio._xxxxx_____x_x_x_xx_____._x_xxxxxx____x_xxx_ format;
                    Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_xx___x_x_x_ paragraph;
                    __x_xxxx___xxxx_x_xxx.______x_x__x_x_x_xx_x_._x_x___xxx_x_xxx__xx____(range, out format, out paragraph);
                    // A format of Sibling sends one value, and any other format sends the other.
                    if ((format.__x_x_x_xxxx_x__xx___xx_ == Ixlerio._xxxxx_____x_x_x_xx_____._xx__x___xx__x_xx___xxxx.Sibling))
                    {
                        __x_xxxx___xxxx_x_xxx._____x___xxxxx__xxx__x__(Ixlerio.__x__xxxxx___x___xxx_xx_.________xx__xx___x__xx_xx_);
                    }
                    else
                    {
                        __x_xxxx___xxxx_x_xxx._____x___xxxxx__xxx__x__(Ixlerio.__x__xxxxx___x___xxx_xx_.________xx_x___xx__xxx__x);
                    }
                    break;
                }
                // A plain hit creates a new Note-typed, Private item. Its text comes from the
                // translator, and it also takes the field's ___x_x__x_x_xxxx__x__xx. The item is
                // handed to __xxxxxx____x__x____x_.
                default:
                {
                    WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x thought = WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.___xxxxx_____xx____xxx(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(_xxxxxxxx__x_xxx_x_x__x("", "ÞRîYE"), 0, false), _x_x_x__xxxxxx_xx__x___x.___x_x__x_x_xxxx__x__xx, WelreLio._x__x__xx_______xxxxx__x.___xxx______xx__xx__xx_x.____x_x___xxxxx__xxx__x_.Note, WelreLio._x__x__xx_______xxxxx__x.__xx____x_xxxx__x_xxx___.Private);
                    _x_x__x_xx_xx_xx__xx._x___xxxxx____xx__x_x_.__xxxxxx____x__x____x_(thought);
                    break;
                }
            }
        }
        
        /// <summary>
        /// Opens a dialog to edit the link at the position and returns at once when there is no
        /// link. The dialog sits below the link's target and shows a title or the raw link.
        /// </summary>
        internal void __x_x___x_xxxx_x_x______(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position)
        {
            string name;
            string link;
            Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ target;
            string title;
            bool flag;
            __x_xxxx___xxxx_x_xxx.____xxxx_x____x___xx_xx(position, out name, out link, out target, out flag);
            if ((link == null))
            {
                return;
            }
            // An empty title means "no title found", which later makes the dialog show the raw
            // link.
            title = "";
            System.Guid brainId = default(System.Guid);
            System.Guid thoughtId = default(System.Guid);
            // Only prefixed links are parsed into brainId and thoughtId. Any other link keeps the
            // empty title.
            if (link.StartsWith(WelreLio._x__x__xx_______xxxxx__x._x_x_xxxxxx__xx_x__x_xx._xxx_x___x__xxxxx_x_xx, System.StringComparison.OrdinalIgnoreCase))
            {
                WelreLio._x__x__xx_______xxxxx__x._x_x_xxxxxx__xx_x__x_xx.______x_x_xx_xx___x_xx(link, ref brainId, ref thoughtId);
                // The title is looked up only when brainId is empty or equals the field's own id.
                // Links carrying any other brainId get no title.
                if (((brainId == System.Guid.Empty) 
                            || (brainId == _x_x_x__xxxxxx_xx__x___x._x_xx______xx_x_x_xxxx_)))
                {
                    WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x__x_x_x__x_x_x_x_x__x linkedThought = _x_x_x__xxxxxx_xx__x___x._xx_xx__x_x_x_x__x_x____(thoughtId);
                    // The lookup result is used only if it passes _x_x___xxxxx__xxxx___x__.
                    // Otherwise the title stays empty.
                    if (((WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx.__x__x_x_x___x__xx_x_xx_<WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._x__x_x_x__x_x_x_x_x__x>)(linkedThought))._x_x___xxxxx__xxxx___x__())
                    {
                        title = linkedThought.Thought.____x______x___xx____x__;
                    }
                }
            }
            __xxxx__x_xxxx__x_x_x_xx dialog = new __xxxx__x_xxxx__x_x_x_xx(___x__xx_x____x___x_xxx_.___x___xxxxxx_x___xxxxx_, true, true, true);
            // false asks for the point below the target's rectangle rather than above it.
            dialog.__x__x___xx___xx_xx__x(_xxxxxx_xx_____xxxxx___x(target, false));
            if ((title != ""))
            {
                dialog.__x_x___x__xx____xx_.___x__xxxx_x_x__x___ = title;
            }
            else
            {
                dialog.__x_x___x__xx____xx_.___x__xxxx_x_x__x___ = link;
            }
            dialog.__x_x___x__xx____xx_.____xxxx_x_xx__xxx____x_();
            // The handler captures position and name as they were when the dialog opened, and
            // writes through ______________x_xx_____ at that position. Checks run in order:
            // exactly one chosen item, then a non-null string to create from, then the two other
            // strings.
            dialog._xx_xxxx_xxxx__xx_x_xxx_ += new System.EventHandler(delegate(object sender, System.EventArgs args)
                    {
                        // With exactly one item, its id is looked up and the resulting address is
                        // written. Zero items, or two or more, move on to the next check.
                        if ((dialog._x_x_x___x___x_____xxx.Count == 1))
                        {
                            WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xx_____x_xx___x___xx_ chosen = _x_x_x__xxxxxx_xx__x___x._xx_xx__x_x_x_x__x_x____(dialog._x_x_x___x___x_____xxx[0]._____x__xx__xxx___xx_x_x).Thought;
                            string address = _xx_x_x_xxxx_xxxxx_x____(chosen);
                            __x_xxxx___xxxx_x_xxx.______________x_xx_____(position, name, address);
                        }
                        else if ((dialog._xx___xx__xx_xx___x___ != null))
                        {
                            // Creates a Child item under the field's Id, using the static value,
                            // the dialog string and the current settings. Nothing is written if no
                            // items are returned.
                            WelreLio._x__x__xx_______xxxxx__x._x_x_______xx___xxxx__xx._xxx_x_xx__x_x_______x result = _x_x_x__xxxxxx_xx__x___x.___xxx_x_x______xx_x____(((WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_.__xxx____x__xxx_xxx____x)(_x_x_x__xxxxxx_xx__x___x._x_x_x_xx_x__xxx__xx__x)).Id, WelreLio.__x_x__xxx_x_______xxx_.____x___xxxxxxx_____x_.___x__xxx_x_x___x___x_x._xxxx_x__xxx_xx_xx_x_x(), dialog._xx___xx__xx_xx___x___, WelreLio._x__x__xx_______xxxxx__x._x_x_____x_xx_xx___x_x_._xx____x__xxx____x______.Child, default(System.Nullable<System.Guid>), _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.____xxxx_xxxxxx_xx_x, false, _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx_____xx_xxxxx__xxxxxx);
                            if ((result.Thoughts.Count > 0))
                            {
                                string address = _xx_x_x_xxxx_xxxxx_x____(result.Thoughts[0]);
                                __x_xxxx___xxxx_x_xxx.______________x_xx_____(position, name, address);
                            }
                        }
                        else
                        {
                            // A non-empty _xxxxx_xxx_xx_xxx_xxxxx is written as the address as it
                            // stands.
                            if (!string.IsNullOrEmpty(dialog._xxxxx_xxx_xx_xxx_xxxxx))
                            {
                                __x_xxxx___xxxx_x_xxx.______________x_xx_____(position, name, dialog._xxxxx_xxx_xx_xxx_xxxxx);
                            }
                            else if (string.IsNullOrEmpty(dialog._xxx____xxxxxxxx__xxxx))
                            {
                                // Null is written only when both strings are empty. If only
                                // _xxx____xxxxxxxx__xxxx has text, the link is left unchanged.
                                __x_xxxx___xxxx_x_xxx.______________x_xx_____(position, name, (string)null);
                            }
                        }
                    });
            ((Xwt.WindowFrame)(dialog)).Show();
        }
        
        /// <summary>
        /// Converts the position's rectangle into a point by adding the origin of the bounds for
        /// _x_x__xx_x_x__x_____x___, then subtracts a fixed constant from the y value.
        /// </summary>
        private Xwt.Point _xxxxxx_xx_____xxxxx___x(Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ position, bool above)
        {
            SkiaSharp.SKRect rect = __x_xxxx___xxxx_x_xxx._xx_____x_xxxxxx_xx_xx_x(position);
            Xwt.Rectangle bounds = _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx.____xx__xxxxx___x_x_x_x(_x_x__xx_x_x__x_____x___);
            // For example, with rect Left 10, Top 20 and Bottom 35, bounds at (100, 200) and
            // constant c, above gives (110, 220 − c) and below gives (110, 235 − c).
            return new Xwt.Point((rect.Left + bounds.Left), ((above ? 
                                rect.Top : 
                                rect.Bottom) + bounds.Top - __x_xx_xxxx___xxxx_._x_xxxx__x__xx__x_xx__xx));
        }
    }
}
