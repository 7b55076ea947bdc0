/*
 * Measures, marks for redraw and rearranges the content of one part of an editor sheet. Element
 * widths come from a shared SkiaSharp paint configured per element, and full-length results go
 * into a layout-owned cache. A text segmenter splits strings into PhantomZTG, Ignored and General
 * runs; its run count feeds letter-spacing in measurement. Line and marker rectangles are passed
 * to redraw calls. Two direction-checked commands act on the current selection through the editor
 * and document objects.
 */
using System;
using System.Collections.Generic;
using SkiaSharp;
using Ixlerio._x_x__xxx_x_xx_xx_x_x_x;
using WelreLio._x_xxxx___xx_xx_xx_x_;
using WelreLio.__xxx___xx_x_x____xx_;
using Ixlerio;

namespace Ixlerio.____xxxxxx__x___x__x___
{
    public partial class _x_x__xx__x__xxxx__x__x : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Hands four member fields to methods on other objects, one call each, in a fixed order.
        /// </summary>
        public void _x_x_x_xxxx__xx___x___x(){
            _x_xx__xx___x_x_x__xxxx_.___xx____xx_x___xxx_x___(_xx__x____x_xxxx____x__);
            _x_xx__xx___x_x_x__xxxx_.___xx____xx_x___xxx_x___(__x__x_x__xxxx__xx___xxx);
            ____xxxxxxxx__xxx_xx_._x__xxx___x_xxx_x_xxx_x(_xx__x_xx_x_x____x___x_x);
            ________x_xxx_x_x_xx_xx_.___x__x_xxx____xx_xx_x(_x__xx___xx__xx__x_xx___);
        }
        internal void _xxx__x__x__x_xx_____xx(int first, int last) {
            for (int i = first; i <= last; i++){
                _xxx__x__x__x_xx_____xx(i, false);
            }
        }
        /// <summary>
        /// Does nothing while the guard flag is false. An index past the last line is clamped to
        /// the last line, so a stale index still refreshes the final row.
        /// </summary>
        internal void _xxx__x__x__x_xx_____xx(int line, bool toBottom, float extra = 0){
            if(!__x___x___x___x_x_x_x){
                return;
            }
            if(line >= ___x____x_xx_x__x_x__x__.__xx_xxx_xxxxx_____xx){
                line = ___x____x_xx_x__x_x__x__.__xx_xxx_xxxxx_____xx-1;
            }
            float top = _x____xxxx_xx__x_x_x__xx._xx_x___xxx__xxx____x_xx(line);
            // With toBottom the bottom edge is a fixed value plus extra, which reaches past the
            // line. Otherwise it is the line's top plus its measured height, a padding field and
            // extra.
            float by = toBottom ? _x_xx_x__xx___xx___x_xxx + extra : top + _x____xxxx_xx__x_x_x__xx.__x_____x_xx_xx___xx_xxx(line) + __xx___xx_xx_x_xxx_____ + extra;
            // The rectangle spans the full width from the left offset, and both vertical edges are
            // shifted by the same offset field.
            var _rect = new SKRect(_xxx_xx_x_x___x_x_x___xx, top + __xxxx__x_x_x_xx__x_____, __xxx_x_x__x_xx__xxx___x + _xxx_xx_x_x___x_x_x___xx, by + __xxxx__x_x_x_xx__x_____);
            _xxx__x__x__x_xx_____xx(_rect);
        }
        /// <summary>
        /// Adds up the full-length measure of every node in the block; index is not read.
        /// </summary>
        internal float _x__xx_xx___xxx____xxx_(_xxx__xxxx__x_____xxxx block, int index) {
            float y = 0;
            var _nodes = block.__xx_x_x______x_xxx_xx();
            foreach (___x_____xx_xxxxxx___xx node in _nodes){
                float _height_of_node = _xx_x____xxxx_x_xx_xx_(node, block, -1);
                y += _height_of_node;
            }
            return y;
        }
        /// <summary>
        /// Returns a width in drawing units for the first length characters, or the whole text when
        /// length is -1. Zero is returned for empty text, for a zero length and for every flagged
        /// kind of element handled below.
        /// </summary>
        internal float _xx_x____xxxx_x_xx_xx_(___x_____xx_xxxxxx___xx element, _xxx__xxxx__x_____xxxx block, int length = -1) {
            if(element.____xx__xx__x_x_xx___xx.Length == 0 || length == 0){
                return 0;
            }
            if(element._x____xx_x_xx__x_xxx && (__x_x_xx_x_xxxxx_xx_x_x_ || element._x_x_____x__x_xxx__x_x__)){
                return 0;
            }
            if(element.__x__x___x_x_x_xxx){
                return 0;
            }
            if(element._xx___xx______x___x__xx){
                return 0;
            }
            if(element._xxx_xxx_xxx__x_x_x_x_x_){
                return 0;
            }
            if(element._x_x__x_xx_xx___x__x__xx){
                return 0;
            }
            if(element.__xxx_xxxx__xx_xx_x__xx_){
                return 0;
            }
            // For elements with this flag any requested prefix is ignored and the whole text is
            // measured.
            if(element.___xxxxx_xx___xx__x__x_x){
                length = -1;
            }
            // An over-long length is reported with code 935 and then clamped. For example, length
            // 8 on a 5-character text is reported and measured as 5.
            if(length > element.____xx__xx__x_x_xx___xx.Length){
                _x__xx___xxx_x_xx_._xx_x_xx____xxxxxx_x_xx_(WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x._x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(__x_xx___xx___x__x___xxx("åÊÊ¨®µ¯\u0087¨\u0084×", "") + length + __x_xx___xx___x__x___xxx("\u0013S2h#93\u0003\u000E\0Yôïïû¼", "") + element.____xx__xx__x_x_xx___xx.Length + __x_xx___xx___x__x___xxx("Ô\u009Dlx1", "") + element.____xx__xx__x_x_xx___xx), 935);
                length = element.____xx__xx__x_x_xx___xx.Length;
            }
            // These branches return before the cache is consulted, so their sizes are recomputed
            // on each call. The first derives a size from the block's font size, its optional
            // width and the element's own size, then asks the element's implementation for the
            // width.
            if(element.__x_xx_xxx_xx__x_xx_x_x_){
                _x_xx_xxx_xxxxxxxxxxxx_ _impl = element.__x_x__x_x_______x____x;
                float fs = block._x_xxxxxxx_x___x_____xx;
                int? w = block.__xxx_xxx_xx__x___x_;
                int size = _impl._xx__xxxx____xxx___xxx_(fs, w == null ? null : (float)(w), element.__xx___x___x_x_x__x_xx_);
                return element.__x_x__x_x_______x____x.__x_x_xxx_x_x__xxx_xxx_x(size);
            } else if(element.__x__x_xxxx_xx__________){
                return element.__xx___x___x_x_x__x_xx_*__x_xxx_xxx_x___x___xx_x.__xx_xxx_x_xx____x_xx;
            } else if(element._x__xxxx____xx__x_xxx__x){
                return 0;
            } else if(element.____x__xxx__x__x_xxxx_xx || element._x_xx_xx__x__x_xx___x){
                return 0;
            } else if(element.__xx_xxxxxxxxxxx_xxx____){
                return element.__xx___x___x_x_x__x_xx_*__x_xxx_xxx_x___x___xx_x.__x__xxxxxxxx_xx_x_x_x_;
            }

            string _s = element.__x__x____xx_xxxx_xx__;
            float ret;
            // Only whole-text requests use the cache, keyed on the element's string, so partial
            // prefixes are always measured fresh.
            if(length == -1 && _x____xxxx_xx__x_x_x__xx != null && _x____xxxx_xx__x_x_x__xx._____x__x_xxx__xxx__xx._x_x__x_xx_xxx_x___x____(_s, out ret)){
                return ret;
            }
            bool _found = false;
            float width;
            // Fixed-advance branches multiply a per-character width by the character count. For
            // example, 4 characters at advance 7 with factor 1.0 give 28.
            if(element.__xx___x___x_x___x){
                int place = length == -1 ? element.____xx__xx__x_x_xx___xx.Length : length;
                width = __x_xxxx_xxx_xx_xx__*place*__x_xxx_xxx_x___x___xx_x.__x_xx_xx__x__xxx_x_x;
            } else if(element.___x____x___xx__xxxx){
                int place = length == -1 ? element.____xx__xx__x_x_xx___xx.Length : length;
                width = element.___xx____x_xxxx_xxxxxxx_*place*__x_xxx_xxx_x___x___xx_x.__x_x_xx___x__xx__x___xx;
            } else {
                string sfull = element.____xx__xx__x_x_xx___xx;
                // The slice sfull[0..length] is taken before the utility call, so the prefix is
                // cut in raw characters.
                width = ___xxxxx_xxxx_x_____x_x(length == -1 ? IxlerioUtils.____x__xxx__x___xxx_(sfull) : IxlerioUtils.____x__xxx__x___xxx_(sfull[0..length]), 
                    element, out _found, __xx_xxxxx_xxxx_xxx_x_xx);
                // Padding is counted twice for the whole text but once for a strict prefix. With
                // padding 3, a 3-of-5 prefix gets 3, while length 5 or -1 gets 6.
                float seplen = element.___xxx___x__x___x__xx__ * 2;
                if(length >= 0 && length < sfull.Length){
                    seplen /= 2;
                }
                if(element.___xxxxx_xx___xx__x__x_x){
                    // For the flagged elements the width is passed through a helper together with
                    // the element size rounded to an integer.
                    width = _x_xx__xx___x_x_x__xxxx_._xxx__x_xxx__x_____x___x(width, (int)(Math.Round(element.__xx___x___x_x_x__x_xx_)));
                }
                width += seplen;
            }
            // The result is stored only when the whole text was measured and no found flag was
            // set, and only if a cache exists. The two fixed-advance branches never set that flag,
            // so their results are always stored.
            if(length == -1 && !_found){
                _x____xxxx_xx__x_x_x__xx?._____x__x_xxx__xxx__xx._xxx__xx_xxx______xx_x__(_s, width);
            }
            return width;
        }
        /// <summary>
        /// Offsets refer to the original string. Each PhantomZTG range is blanked to spaces before
        /// the Ignored scan runs, so the second scan never sees those characters. Every position
        /// not in a range then becomes one General run.
        /// </summary>
        public static List<______xxxx_x_x___x___x_.___xx______x___xx_x_____> _____x_____x_xxx__xxxx_(string text) {
            List<______xxxx_x_x___x___x_.___xx______x___xx_x_____> ret = new();
            char[] str = text.ToCharArray();
            bool[] isIgnored = new bool[str.Length];
            ______xxxx_x_x___x___x_._x__xx_xx__xx_x_______._xxxxxxxxxxx___xxxx__x_x(text, (start, count) =>{
                ret.Add(new(){__x___xx_xx__xxxxxxxxx_=______xxxx_x_x___x___x_._xx_x_xxx____xx_x_xxxx_.PhantomZTG, _xxxxx__xxxxxx____x__x_=start, _x__x_x_x__xx_x____xx_x=count});
                for(int i = start; i < start + count; i++){
                    str[i] = ' ';
                    isIgnored[i] = true;
                }
            });
            text = new string(str);
            ______xxxx_x_x___x___x_._x__xx_xx__xx_x_______._xxx___xx_x_x__xx_x__x(text, (start, count) =>{
                ret.Add(new(){__x___xx_xx__xxxxxxxxx_=______xxxx_x_x___x___x_._xx_x_xxx____xx_x_xxxx_.Ignored, _xxxxx__xxxxxx____x__x_=start, _x__x_x_x__xx_x____xx_x=count});
                for(int i = start; i < start + count; i++){
                    str[i] = ' ';
                    isIgnored[i] = true;
                }
            });
            // get non-ignored sequence
            int offs_c = 0;
            while(offs_c < str.Length){
                if(isIgnored[offs_c]){
                    offs_c++;
                    continue;
                }
                // A two-character run is emitted only when both positions are outside ignored
                // ranges and form a surrogate pair. A half-covered pair therefore yields a single
                // General run for the uncovered half.
                if(offs_c+1 < str.Length && !isIgnored[offs_c+1]){
                    if(char.IsSurrogatePair(text, offs_c)){
                        ret.Add(new() {__x___xx_xx__xxxxxxxxx_ = ______xxxx_x_x___x___x_._xx_x_xxx____xx_x_xxxx_.General, _xxxxx__xxxxxx____x__x_ = offs_c, _x__x_x_x__xx_x____xx_x = 2});
                        offs_c+=2;
                        continue;
                    }
                }
                ret.Add(new() {__x___xx_xx__xxxxxxxxx_ = ______xxxx_x_x___x___x_._xx_x_xxx____xx_x_xxxx_.General, _xxxxx__xxxxxx____x__x_ = offs_c, _x__x_x_x__xx_x____xx_x = 1});
                offs_c++;
            }
            // Runs are ordered by start offset, so callers see them in text order regardless of
            // which pass produced them.
            ret.Sort((a, b) => a._xxxxx__xxxxxx____x__x_ - b._xxxxx__xxxxxx____x__x_);
            return ret;
        }
        /// <summary>
        /// Mutates the shared paint's typeface, bold, skew and size on every call, so these
        /// settings belong to the last element measured. found reports the result of the typeface
        /// lookup.
        /// </summary>
        public float ___xxxxx_xxxx_x_____x_x(string text, ___x_____xx_xxxxxx___xx element, out bool found, int maxWidth = -1)
        {
            __x_x____x___xxx__x_xx__.Typeface = _x_xxx_x__x_x___x_xx_x__._x_xx_xx__xx_xxxx_x____x._xxx__xx___x_x_x_x__x_._x___x___x_xx____xxxx_x(element, __xxx___xxxx_x_xxx__x_, out found, out bool bold, out bool italic);
            __x_x____x___xxx__x_xx__.FakeBoldText = bold;
            __x_x____x___xxx__x_xx__.TextSkewX = italic ? __x_xxx_xxx_x___x___xx_x._x_x_x_x_x_x_xxx_xx : 0f;
			__x_x____x___xxx__x_xx__.TextSize = element.__xx___x___x_x_x__x_xx_;

            // Text is cut before measuring to an estimated character limit of 0.4 times the
            // x-height per character. For example, with maxWidth 200 and x-height 10, 200 / 4
            // gives a cap of 50 characters.
            if(maxWidth > 0){
                int maxChars = (int)(maxWidth/(__x_x____x___xxx__x_xx__.FontMetrics.XHeight*0.4f));
                if(text.Length > maxChars){
                    text = text.Remove(maxChars);
                }
            }
            float measured;
            // A static editor option chooses between an alternative measurer and Skia's own
            // MeasureText.
            if(StaticEditorOptions._x___x_x_xx____xxxx_xx){
                measured = _xxxxx__xx_xx_xx_____x_x._xxx__x__x____x__xx_x___(__x_x____x___xxx__x_xx__, text);
            } else {
                measured = __x_x____x___xxx__x_xx__.MeasureText(text);
            }

            // Spacing scales with font size, with the number of runs in the possibly truncated
            // text and with the element's spacing factor. With size 12, 5 runs and factor 0.1 it
            // adds 6.
            if(element._xxxx_x__xxxxxxxx___x_xx != 0){
                measured += element.__xx___x___x_x_x__x_xx_ * _____x_____x_xxx__xxxx_(text).Count * element._xxxx_x__xxxxxxxx___x_xx;
			}
            return measured;
        }
        

        /// <summary>
        /// Set to true by the marker-placement method and back to false by the marker-clearing
        /// method.
        /// </summary>
        public bool __xxxx___xx_xx_xxx___x__ { get; private set; }

        /// <summary>
        /// Rectangle centred on the current marker point: half-width is a constant and height is
        /// the padding field. It is recomputed from the point on every read.
        /// </summary>
        SKRect ______xxx_____x_xxx__xx_ => new(_xx_x____x_xx______xxx.X - __x_xxx_xxx_x___x___xx_x._xxxx_xx___x___x___x_xx, _xx_x____x_xx______xxx.Y - __xx___xx_xx_x_xxx_____ / 2, _xx_x____x_xx______xxx.X + __x_xxx_xxx_x___x___xx_x._xxxx_xx___x___x___x_xx, _xx_x____x_xx______xxx.Y + __xx___xx_xx_x_xxx_____ / 2);

        /// <summary>
        /// The old area is invalidated before the point moves and the new area after, so both the
        /// previous and the current marker positions are repainted.
        /// </summary>
        public void ___xx___x__xx_x_x__x__xx(SKPoint point)
        {
            __xxxx___xx_xx_xxx___x__ = true;
            _xx_x_xxxx__xx___x_x___x._xx_xx_xxxxx_xx___x__x_x(this, ______xxx_____x_xxx__xx_);
            _xx_x____x_xx______xxx = point;
            _xx_x_xxxx__xx___x_x___x._xx_xx_xxxxx_xx___x__x_x(this, ______xxx_____x_xxx__xx_);
        }

        /// <summary>
        /// Only the current area is invalidated; the point itself is left unchanged.
        /// </summary>
        public void _x__x_x_x__xxxx__x_x_x_x()
        {
            __xxxx___xx_xx_xxx___x__ = false;
            _xx_x_xxxx__xx___x_x___x._xx_xx_xxxxx_xx___x__x_x(this, ______xxx_____x_xxx__xx_);
        }

        /// <summary>
        /// direction must be exactly 1 or -1; any other value throws with the value appended. The
        /// selection and direction produce an id and a sheet, which are passed on, and the two
        /// string calls bracket the operation.
        /// </summary>
        internal void __x__x__x_xxxxxx___xx_(int direction) {
            if (direction != 1 && direction != -1) {
                throw new(__x_xx___xx___x__x___xxx(")\t\u0018\u0014\u0010êî±üúÊÙÕ\u009B´¨¼¢»Å", "") + direction);
            }
            ______xxx_xx_xxxxxx__x__(__x_xx___xx___x__x___xxx("", "w\u001DµXzê\u008Cµ"), false);
            string _id;
            _xx_x_x___x____xxx_x_x_ _sheet;
            _id = _xx_x_xxxx__xx___x_x___x._xx___xx_xxxxxx_x__xx__._xx_x___x_x__xxxx__x__x_(_x___x______x__xxx__xx_, out _sheet, direction);
            _xx_x_xxxx__xx___x_x___x._xx___xx_xxxxxx_x__xx__.___xx_______x__xxx___x__(_xx_x_xxxx__xx___x_x___x, _id, _sheet, null, null, false);
            _xx_x__xxx_xx_xx_x_x__x(__x_xx___xx___x__x___xxx("UuEEU\\\t)*02\u0017", "Ì(¸hîG\u0018bý2"));
        }

        /// <summary>
        /// Works only on a selection inside a single paragraph; a selection spanning two paragraphs
        /// throws. Returns silently when the selection already touches the paragraph start
        /// (direction -1) or its end (direction 1).
        /// </summary>
        internal void _xxxx_x_xx_xx_x_xxxxx___(int direction) {
            if (direction != 1 && direction != -1) {
                throw new(__x_xx___xx___x__x___xxx("ÀþáÿÉÅ×\u009A¥\u00AD£¢¼Ä\u009D\u0093\u0095tm/", ">\u0093aV/æF\u0097)\u001DÁ<w") + direction);
            }
            int _sel1 = _x___x______x__xxx__xx_._x__x_x___xxx___x_x_x_x_._xxxx__x___xxx_x__x___x_;
            int _sel2 = _x___x______x__xxx__xx_.__x__x_x__xxxx__xx__xx_._xxxx__x___xxx_x__x___x_;
            Guid _paragraph1 = ___x____x_xx_x__x_x__x__._xx_xx_x_x___xxx__xx__x(_sel1);
            Guid _paragraph2 = ___x____x_xx_x__x_x__x__._xx_xx_x_x___xxx__xx__x(_sel2);
            if (_paragraph1 != _paragraph2) {
                throw new(__x_xx___xx___x__x___xxx("{C23E90DD-9154-4703-8F29-1D11CB159F3B}", "7^Åt\u0003J\u0080©"));
            }
            _sel2 = _xx_x_xxxx__xx___x_x___x.___x_xxxxxxxx___x_x_(_sel2);
            _xxx_xx__x__xx__xxxx __sp, __ep;
            ___x____x_xx_x__x_x__x__._x____xxxx__xxxxxxxx__x(_paragraph1, false, out __sp, out __ep);
            if (direction == -0x01 && _sel1 <= __sp._xxxx__x___xxx_x__x___x_ || direction == 0x1 && _sel2 >= __ep._xxxx__x___xxx_x__x___x_) {
                return;
            }
            ______xxx_xx_xxxxxx__x__(__x_xx___xx___x__x___xxx("9\u0014ôìÜþðÀß", ""), false);
            int _from, _to;
            _xxx_xx__x__xx__xxxx __selleft;
            string _firstelementid;
            _xxx_xx__x__xx__xxxx __selright;
            int i;
            // Every position in the selection that passes the first check is processed with false
            // before the selection is reset to cover the range.
            for (i = _sel1; i <= _sel2; i++) {
                if (_xx_x_xxxx__xx___x_x___x.__xx___x_x____xxxxxx_xxx(i)) {
                    _xx_x_xxxx__xx___x_x___x._x_x_xx_xxx_xxxx_x_x_x_(i, false);
                }
            }
            _xx_x_xxxx__xx___x_x___x._xxxx_xx_____xx____xxxx_(___x____x_xx_x__x_x__x__._xxxxxxxx__x_____xx_xx_(_sel1), ___x____x_xx_x__x_x__x__._xx_x_____x__x___xxx_xx(_sel2), false);
            // The neighbour outside the selection is the element being moved. For example, with a
            // selection from 10 to 14, direction -1 gives from 9 and to 14, and direction 1 gives
            // from 15 and to 10.
            if (direction == -0x1/*move to left*/) {
                _from = _sel1 - 0x1;
                _to = _sel2;
                __selleft = ___x____x_xx_x__x_x__x__._xxxxxxxx__x_____xx_xx_(_from);
            } else {
                _from = _sel2 + 0x1;
                _to = _sel1;
                __selleft = ___x____x_xx_x__x_x__x__._xx_x_____x__x___xxx_xx(_from - 0x1);
            }
            int _needselect;
            if (_xx_x_xxxx__xx___x_x___x.__xx___x_x____xxxxxx_xxx(_from)) {
                _xx_x_xxxx__xx___x_x___x._x_x_xx_xxx_xxxx_x_x_x_(_from, false);
            } else if (_xx_x_xxxx__xx___x_x___x.__x___x______xxx_xx_x_xx(_from, false)) {
                for (_needselect = _from - 0x1; _needselect >= __sp._xxxx__x___xxx_x__x___x_; _needselect--) {
                    if (_xx_x_xxxx__xx___x_x___x.__xx___x_x____xxxxxx_xxx(_needselect)) {
                        _xx_x_xxxx__xx___x_x___x._x_x_xx_xxx_xxxx_x_x_x_(_needselect, false);
                    }
                    if (!_xx_x_xxxx__xx___x_x___x.__x___x______xxx_xx_x_xx(_needselect, false)) {
                        break;
                    }
                }
            }
            _firstelementid = ___x____x_xx_x__x_x__x__.__xxxxx_x_xx___xxx_x__x(_from);
            bool _setleft;
            // Removes id length + 1 characters at the neighbour's position, which is the id plus
            // one more character.
            ___x____x_xx_x__x_x__x__.__xxx__xxxx_x_x_x__xxxx(__selleft, _firstelementid.Length + 0x1, ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x, _x____xx_x_x__x_x__xx_, out _setleft);
            bool _setright;
            // When to is not the paragraph end, the id followed by one string is inserted at
            // position to. At the paragraph end, that string followed by the id is inserted after
            // the last element, and the selection start is moved there.
            if (_to != __ep._xxxx__x___xxx_x__x___x_) {
                __selright = ___x____x_xx_x__x_x__x__._xxxxxxxx__x_____xx_xx_(_to);
                ___x____x_xx_x__x_x__x__._x___x_x_xx_x___xxx_xx(__selright, _firstelementid + __x_xx___xx___x__x___xxx("\u000E", "Ï\u0001Gërº\u001FþÖí"), ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x, _x___x______x__xxx__xx_, out _setleft, out _setright, false, false);
            } else {
                __selright = ___x____x_xx_x__x_x__x__._xx_x_____x__x___xxx_xx(_to - 0x1);
                ___x____x_xx_x__x_x__x__._x___x_x_xx_x___xxx_xx(__selright, __x_xx___xx___x__x___xxx("\u001D", "áß\u008FÅF¤øÁ?ù") + _firstelementid, ____x__xxxx______xx_xxx.__xxxxxxx__x___xxxxxx__x, _x___x______x__xxx__xx_, out _setright, out _setleft, false, false);
                _xx_x_xxxx__xx___x_x___x._xxxx_xx_____xx____xxxx_(_xx_x_xxxx__xx___x_x___x._xxx_____x___xxxx_xxx._x__x_x___xxx___x_x_x_x_, __selright, false);
            }
            // Moving right also moves the selection end, to the position computed from the
            // inserted element and the id length + 1.
            if (direction == 0x1) {
                _xx_x_xxxx__xx___x_x___x._xxxx_xx_____xx____xxxx_(___x____x_xx_x__x_x__x__.___xxxx_xx_____x_x__x__x(__selright, _firstelementid.Length + 0x1, false), _xx_x_xxxx__xx___x_x___x._xxx_____x___xxxx_xxx.__x__x_x__xxxx__xx__xx_, false);
            }
            _xx_x_xxxx__xx___x_x___x.__x__x__x_xxxxxx__xxxx_x();

            _xx_x__xxx_xx_xx_x_x__x(__x_xx___xx___x__x___xxx("{C4A957D4-27BC-443D-B0EA-9D3A946F264E}", ""));
        }
    }
}
