/*
 * Draws animated expanding and fading rings at a point, chooses which of several display strings
 * to show with fallbacks, and lays out and draws a text label. The label routine blends between
 * two text states by a ratio, centres the text on a point, wraps it into lines and pulls it back
 * inside the margins when needed, then returns the size used. A final method tries two objects in
 * turn against the drawing object's text helper and hands the first one that passes to an
 * overload. The drawing methods change the drawing object's color and width, and the ring methods
 * restore the width before they return.
 */
using CoreFx.System.Drawing;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_;
using WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx;
using WelreLio.__xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx._______x_xx_x_x__xxxx;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x;
using WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._x__x____xx__x__xxxxxxx;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x;
using WelreLio.__x__x_xx_xx_xx___x__x_._xxx_x_xx_x__x_x_xx___xx;
using WelreLio.__xx____x____xxxx_____xx._x____xxx___x__x___xxx;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x
{
    public partial class _xxxx___x_xxxx_x_xxx___
    {
        /// <summary>
        /// Forwards the text and key unchanged to the shared string table's Decode and returns its
        /// result; the wrapping loop below uses it to get the separator placed between words.
        /// </summary>
        private static string _x___xx__xxxx_x_x_x__xxx(string text, string key) => global::WelreLio.EncodedStringTable.Decode(text, key);


        #region Methods

        #region private

        private void ___xxx_x___xxx_x_x_x__(WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx __x____xx_xx___xx___xx, float _x_xxxx_xxxx_xxx__xx___x, float _xxx__________xx__xxx_x, CoreFx.System.Drawing._xx__xxx__xx_xx____xx __x___xxxxx_xx_____xx___, CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx __xx_xxx__xx_x_x_x__x_x, int ____xx______xx__x___xxx_)
        {
            // When the animation value is zero or negative nothing is drawn, so the drawing
            // object's width is left as it was.
            if (_x__xxx___x_xxxxx_xx_x.__xxxx_x_____xx_x_x___x_ <= 0) return;

            // The width is saved here and restored at the end so later drawing on the same drawing
            // object is not left widened.
            float savedWidth = __x____xx_xx___xx___xx._xx_xxx_x__x_xxxxx__x_;
            __x____xx_xx___xx___xx._x_x_xx____x__x__xx____x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
            WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ color = __xx_xxxx_xxx__xxx_x___x._x__xx_xx__x__x__xxx_;

            // For this subtype the offset is ignored and the ring is centred exactly on the given
            // coordinates.
            if (this is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
            {
                __xx_xxx__xx_x_x_x__x_x = new _xxxx____x_xxx___xx_xxxx(0, 0);
            }

            _xxxx____x_xxx___xx_xxxx center = new _xxxx____x_xxx___xx_xxxx(_x_xxxx_xxxx_xxx__xx___x + __xx_xxx__xx_x_x_x__x_x._x_xxxxx__xx__x_xx__xx_, _xxx__________xx__xxx_x + __xx_xxx__xx_x_x_x__x_x._xxx_xxxx___x_xx_xxx__x_);
            float progress = _x__xxx___x_xxxxx_xx_x.__xxxx_x_____xx_x_x___x_;
            // The eased value drives size, width and fading together; for example an eased 0.5
            // gives a radius factor of 3, a width of 4.5 and half the base alpha.
            progress = WelreLio.__x__x_xx_xx_xx___x__x_._xxx_x_xx_x__x_x_xx___xx._xxx_xx_x_____x_xx_x_xxx(progress);
            // The factor starts at 0, so at the start of the animation the ring has no size and
            // grows to six times the base size.
            float radiusFactor = 6 * progress;
            __x____xx_xx___xx___xx._xx_xxx_x__x_xxxxx__x_ = 1 + 7 * progress;
            // Alpha falls linearly from the base value to zero as the eased value goes from 0 to
            // 1.
            byte alpha = (byte)(__x__xx_x_xx_xxxxxxx_x__ * (1 - progress));
            __x____xx_xx___xx___xx._____x__xx_xx__xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(alpha, color);
            __x____xx_xx___xx___xx._x_____xxxx_xxx_x__xx__x(center, __x___xxxxx_xx_____xx___._x___xx__xxx__xx_x_____ * radiusFactor)._xxx__xx_xxxxxxx_xxx__(____xx______xx__x___xxx_);

            // After drawing, the value 9 is passed to the animation object; the other ring method
            // passes 3 to its own object.
            _x__xxx___x_xxxxx_xx_x._x_x_x__x_xxx___________(9);
            __x____xx_xx___xx___xx._xx_xxx_x__x_xxxxx__x_ = savedWidth;
        }

        /// <summary>
        /// Works like the ring method above but reads a different animation object and can halve
        /// the alpha through the boolean argument.
        /// </summary>
        private void ___x_xx_xxx_xx_xxxxx_x(WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx _x___x__xxx__x__x_xx__, bool ___xxxx_xx_x__xx_x_x_, float ___xxx___x_x__xx_x_x__x_, float __x_xxx_xx_xx_x__x__x_x, CoreFx.System.Drawing._xx__xxx__xx_xx____xx __xxx____x_x_xx__x___xx, float _x__xx_xx_x__xxxx_xx___x, WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ __xxxxx_xx_x__x_xx_x_xx, CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _x_x____x__xxxx___xx_xxx, int __xxxxxx_x_x___x_xx_xx)
        {
            float savedWidth = _x___x__xxx__x__x_xx__._xx_xxx_x__x_xxxxx__x_;
            _x___x__xxx__x__x_xx__._x_x_xx____x__x__xx____x = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
            _x___x__xxx__x__x_xx__._____x__xx_xx__xxx = __xx_xxxx_xxx__xxx_x___x._x_xxxx__xxxxxx__x__x_x;

            if (this is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
            {
                _x_x____x__xxxx___xx_xxx = new _xxxx____x_xxx___xx_xxxx(0, 0);
            }

            _xxxx____x_xxx___xx_xxxx center = new _xxxx____x_xxx___xx_xxxx(___xxx___x_x__xx_x_x__x_ + _x_x____x__xxxx___xx_xxx._x_xxxxx__xx__x_xx__xx_, __x_xxx_xx_xx_x__x__x_x + _x_x____x__xxxx___xx_xxx._xxx_xxxx___x_xx_xxx__x_);
            float progress = _xxx_x__x__xxxx_x_x_xxx.__xxxx_x_____xx_x_x___x_;
            progress = WelreLio.__x__x_xx_xx_xx___x__x_._xxx_x_xx_x__x_x_xx___xx._xxx_xx_x_____x_xx_x_xxx(progress);
            // Unlike the first ring, this one starts at the base size (factor 1) and grows to six
            // times it, so at an eased 0.5 the factor is 3.5.
            float radiusFactor = 1 + 5 * progress;
            _x___x__xxx__x__x_xx__._xx_xxx_x__x_xxxxx__x_ = 1 + 7 * progress;
            byte alpha = (byte)(__x__xx_x_xx_xxxxxxx_x__ * (1 - progress));
            // Halving is applied after the fade; a base alpha of 200 at an eased 0.5 gives 100 and
            // then 50.
            if (___xxxx_xx_x__xx_x_x_) alpha = (byte)(alpha / 2);
            _x___x__xxx__x__x_xx__._____x__xx_xx__xxx = WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(alpha, __xx_xxxx_xxx__xxx_x___x._x_xxxx__xxxxxx__x__x_x);
            _x___x__xxx__x__x_xx__._x_____xxxx_xxx_x__xx__x(center, __xxx____x_x_xx__x___xx._x___xx__xxx__xx_x_____ * radiusFactor)._xxx__xx_xxxxxxx_xxx__(__xxxxxx_x_x___x_xx_xx);

            _xxx_x__x__xxxx_x_x_xxx._x_x_x__x_xxx___________(3);
            _x___x__xxx__x__x_xx__._xx_xxx_x__x_xxxxx__x_ = savedWidth;
        }
        #endregion

        #region Method Nouvell

        /// <summary>
        /// Returns the plain fallback string for either of the two related-object types, when its
        /// source field is null or when the counter is zero; otherwise it returns the converted
        /// source field.
        /// </summary>
        private string ___x__xxxx___xx_x_x_xx_x
        {
            get
            {
                if (_x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx.__x_x__xxx_xxxxxx_xx__
                || _x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xx_x__xx_____x_xx__x)
                {
                    return __xx_xxxx_x____x__x_x__x;
                }
                if (___xxx_x___x_xxxx___x_xx == null) return __xx_xxxx_x____x__x_x__x;
                if (_x____xx__xx_xxx_xxx_x_x == 0) return __xx_xxxx_x____x__x_x__x;

                return WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(___xxx_x___x_xxxx___x_xx);
            }
        }

        /// <summary>
        /// Has a three-level fallback: the two related-object types give the string from the
        /// secondary field, a null primary field or a zero counter also give it when the secondary
        /// field is set, and with no secondary field a null primary falls back to the plain string.
        /// </summary>
        private string _x__xxxx__xxx__xx_____x
        {
            get
            {
                if (_x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx.__x_x__xxx_xxxxxx_xx__
                || _x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xx_x__xx_____x_xx__x)
                {
                    return _x_x_x_xxx__x_xxxxx__xx;
                }
                if (____x_x__xx_____x_xx_x_ == null && __x_x__xx______x_x__x_xx != null) return _x_x_x_xxx__x_xxxxx__xx;
                if (_x____xx__xx_xxx_xxx_x_x == 0 && __x_x__xx______x_x__x_xx != null) return _x_x_x_xxx__x_xxxxx__xx;
                // Reached only when the secondary field is null, because the checks above already
                // returned the secondary string whenever it was set.
                if (____x_x__xx_____x_xx_x_ == null) return __xx_xxxx_x____x__x_x__x;

                return WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(____x_x__xx_____x_xx_x_);
            }
        }

        /// <summary>
        /// Falls back to the converted second field for the two related-object types, when its own
        /// source field is null or when the counter is zero.
        /// </summary>
        private string ___xxx___x__x__xx_x__x
        {
            get
            {
                if (_x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx.__x_x__xxx_xxxxxx_xx__
                || _x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xx_x__xx_____x_xx__x)
                {
                    return _________xx_x_xxx_x;
                }
                if (_xxx_x_____x__xx_xxx_x == null) return _________xx_x_xxx_x;
                if (_x____xx__xx_xxx_xxx_x_x == 0) return _________xx_x_xxx_x;

                return WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(_xxx_x_____x__xx_xxx_x);
            }
        }

        /// <summary>
        /// Plain fallback string read from the shared object; the properties above return it when
        /// they have nothing better.
        /// </summary>
        private string __xx_xxxx_x____x__x_x__x
        {
            get
            {
                return ___xxxxx_xx_xx_x_xx__x_x._______xx______xx_______;
            }
        }

        private string _x_x_x_xxx__x_xxxxx__xx
        {
            get
            {
                return WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(__x_x__xx______x_x__x_xx);
            }
        }

        private string _________xx_x_xxx_x
        {
            get
            {
                return WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(____x_x___x_xx___x_x_x_x);
            }
        }

        /// <summary>
        /// Lays out and draws a label by blending between two text states with the ratio argument,
        /// centring it on the given point and optionally wrapping it inside the margins. It returns
        /// the width and line height used, or the whole block size when wrapping happens.
        /// </summary>
        private CoreFx.System.Drawing._xxx______xx__x_xxx__xx _x____xxx_xxxxxxx_x_
                    (WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx ____x__x__xxx__xx_______, _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___ ___xxx__x_x__x___x___, out CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx ____x__xx_____xxx_x_____, float _____xxxxx______x, CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _xxxxx_x___x___xxxxxxx__, float _______xx_x__x_xxx_xx_x, float _____x_x_x_xx___x______, CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx ___x_xxxx__xx_xxx_xxxx_x, float ___x_____xxx_xx____x___, float _x_xxx_xx_xxxxx___x_xx_, float ___xxx___xx____x_______, float _xx___xxx__x__x_________, float __xxxxx___x_xx____xx_, int __x_xxx_x__xxxx_xxx_xx_x, WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ __xxx__xx___xx____x_x_x, WelreLio.__xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ _xxxx_xxxx___xx__x_x_, bool __xx_x___x_xx__x_______x = false)
        {
            ____x__x__xxx__xx_______._x_x_xx____x__x__xx____x = __xxx__xx___xx____x_x_x;
            // The out offset is assigned before any branch, so every return leaves it set; only
            // the wrapping path changes it from zero.
            ____x__xx_____xxx_x_____ = new _xxxx____x_xxx___xx_xxxx(0, 0);

            float inverseRatio = 1 - _____xxxxx______x;
            float blendedWidth = 1;
            float textWidth = 0;
            float lineHeight = 0;

            // The alternate string is used only when it differs from the converted field and that
            // converted field is not empty.
            bool useAlternate = ___x__xxxx___xx_x_x_xx_x != WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(___xxxx_x____x__xxxxxx__) && WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.__x____xxxx__x_xxxx__xx_(___xxxx_x____x__xxxxxx__) != "";

            string text = _x__xxxx__xxx__xx_____x;

            // Blending only happens when the two strings differ in length; with equal lengths the
            // text stays the primary string and the blended width stays 1.
            if (___xxx___x__x__xx_x__x.Length != _x__xxxx__xxx__xx_____x.Length)
            {
                string longerText = ___xxx___x__x__xx_x__x.Length > _x__xxxx__xxx__xx_____x.Length ? ___xxx___x__x__xx_x__x : _x__xxxx__xxx__xx_____x;

                // Both the width and the character count are interpolated linearly, with ratio 0
                // giving the second string and ratio 1 giving the primary.
                blendedWidth = ___xxxx_xx_____xxx__x__x * inverseRatio + _xxxx_xx_x____xx___xxxx_ * _____xxxxx______x;

                // For example, lengths 10 and 20 with ratio 0.25 give 10×0.75 + 20×0.25 = 12.5
                // characters.
                float blendedLength = ___xxx___x__x__xx_x__x.Length * inverseRatio + _x__xxxx__xxx__xx_____x.Length * _____xxxxx______x;

                if (useAlternate)
                {
                    int length = ___x__xxxx___xx_x_x_xx_x.Length;
                    // The blended count is truncated and clamped between 0 and the alternate
                    // string's length, so 12.5 against a 30-character string takes the first 12
                    // characters.
                    text = ___x__xxxx___xx_x_x_xx_x.Substring(0, Math.Min(length, Math.Max(0, (int)(blendedLength))));
                }
                else
                {
                    // At least three characters are reserved for the appended suffix, so the cut
                    // index passed on is never negative; a blended 12.5 asks for 9.
                    if (blendedLength < 3) blendedLength = 3;

                    // The cut position comes from the drawing object's text helper given the
                    // longer string and that count, and Substring relies on it being within the
                    // string.
                    int cutIndex = ____x__x__xxx__xx_______.______xxxxx__xxxxxx_xxx_.___x_xx__xx___xxxxx_x__x(longerText, Math.Max(0, (int)(blendedLength - 3)));

                    text = longerText.Substring(0, cutIndex);
                    text += WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx.__x_x_x_xx__x____x_xx_x_.____x_xxxx__xxxxxxx___xx;

                }

            }

            // The chosen text goes through a conversion before its width is decided, and the
            // comparison below is against the unconverted primary string.
            text = WelreLio.__x__x_xx_xx_xx___x__x_._x__xxxxxx__xxxxxx__x_x.____x_____xx__xx____x(text);

            textWidth = _xxxx_xx_x____xx___xxxx_;

            if (text != _x__xxxx__xxx__xx_____x)
            {
                textWidth = blendedWidth;
            }
            else
            {
                // With the primary text the width is scaled by the interpolated size over the
                // primary size; sizes 10 and 20 at ratio 0.5 give (5 + 10) / 20 = 0.75 of the
                // primary width.
                textWidth = _xxxx_xx_x____xx___xxxx_ * ((inverseRatio * _xx_x__xxxx_x___xx_xxxx + _____xxxxx______x * _______x_x__x__xx___) / _______x_x__x__xx___);
            }

            // Line height scales with the requested font size relative to the primary size, so
            // requesting half that size halves the height.
            lineHeight = _x___x___x___xx__x_x__x_ * _______xx_x__x_xxx_xx_x / _______x_x__x__xx___;

            float direction = -1;

            // The flag decides whether the extra horizontal amount widens the left shift or
            // narrows it.
            if (_xx______xx____x____xx_x)
            {

                direction = 1;
            }

            // Centres the text on the given point; for example x 100, both scales 1, width 40 and
            // no extra amount put the left edge at 80, and the top is moved up by half the scaled
            // line height.
            _xxxx____x_xxx___xx_xxxx position = new _xxxx____x_xxx___xx_xxxx((___x_____xxx_xx____x___ - _xx___xxx__x__x_________ * (___xxx___xx____x_______ * textWidth + direction * ___xxx___xx____x_______ * __xxxxx___x_xx____xx_ * ____x_xx_xxxx_xxxx_xxx_) / 2), (_x_xxx_xx_xxxxx___x_xx_ - _xx___xxx__x__x_________ * ___xxx___xx____x_______ * lineHeight / 2));

            // The left and right limits are one margin in from each side of the drawing object's
            // horizontal extent.
            float rightLimit = ____x__x__xxx__xx_______.__x_x___xxx_xxx_x_______ - _x_x__xx__x__xx__x_xxx_x.__xxxxxxx__xxxxxx_x__xxx * _x_xxxx___xxxxxx__x_____;
            float leftLimit = _x_x__xx__x__xx__x_xxx_x.__xxxxxxx__xxxxxx_x__xxx * _x_xxxx___xxxxxx__x_____;
            float bottomLimit = ____x__x__xxx__xx_______.__x_xx_xxx_x_x_x_x_xx___;

            // The bottom margin is the normal margin for this related-object type and 1.4 units
            // for every other type.
            if (_x_x__xx__x__xx__x_xxx_x is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx.__x_x__xxx_xxxxxx_xx__)
            {
                bottomLimit -= _x_x__xx__x__xx__x_xxx_x.__xxxxxxx__xxxxxx_x__xxx * _x_xxxx___xxxxxx__x_____;
            }
            else
            {
                bottomLimit -= _x_x__xx__x__xx__x_xxx_x.__xxxxxxx__xxxxxx_x__xxx * 1.4f;
            }

            bool shiftRight = false;
            float shiftAmount = 0;

            // At or above this ratio the label switches to the primary text, and only then can
            // wrapping happen.
            if (_____xxxxx______x >= _xx_xxx___x_xxxx__xxx_x_)
            {
                text = _x__xxxx__xxx__xx_____x;

                if (__xx_x___x_xx__x_______x)
                {
                    // A label starting left of the margin is marked for a rightward shift by the
                    // amount it overhangs.
                    if (position._x_xxxxx__xx__x_xx__xx_ < leftLimit)
                    {
                        shiftAmount = leftLimit - position._x_xxxxx__xx__x_xx__xx_;
                        shiftRight = true;
                    }

                    float fullWidth = __x____x__x____________._xx_xx_xx_xxxxxx_x__x__x;

                    // Wraps when the full width would pass the drawing object's horizontal extent
                    // (the subtype is never wrapped for that reason) or when a left shift is
                    // needed.
                    if ((!(this is WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x._xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
                    && position._x_xxxxx__xx__x_xx__xx_ + fullWidth > ____x__x__xxx__xx_______.__x_x___xxx_xxx_x_______)
                    || shiftRight)
                    {
                        float maxLineWidth;
                        Queue<string> words;
                        string currentLine;
                        float currentLineWidth;
                        List<string> lines;
                        float blockWidth;

                        _xxx______xx__x_xxx__xx blockSize;

                        // The line width limit starts from the measured width of the secondary
                        // string, not of the text that is split into words below.
                        _xxx______xx__x_xxx__xx fullSize = ____x__x__xxx__xx_______.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(_x_x_x_xxx__x_xxxxx__xx, ___x___xx_xx_xxxx_xxx__x, _______x_x__x__xx___);
                        maxLineWidth = fullSize._xx_xx_xx_xxxxxx_x__x__x;

                        // The limit is reduced so a line ends at the right margin, then by any
                        // left shift, but never below three units.
                        if (position._x_xxxxx__xx__x_xx__xx_ + maxLineWidth > rightLimit)
                        {
                            maxLineWidth = rightLimit - position._x_xxxxx__xx__x_xx__xx_;
                        }

                        if (shiftRight)
                        {
                            maxLineWidth -= shiftAmount;
                        }

                        maxLineWidth = Math.Max(_x_x__xx__x__xx__x_xxx_x.__xxxxxxx__xxxxxx_x__xxx * 3, maxLineWidth);

                        // Splitting on single spaces means repeated spaces produce empty words,
                        // which are joined in like any other word.
                        words = new Queue<string>(__xx_xxxx_x____x__x_x__x.Split(' '));

                        currentLine = "";
                        currentLineWidth = 0;

                        lines = new List<string>();

                        blockWidth = 0;

                        // Greedy wrapping: each word is added to the current line until the
                        // measured candidate is wider than the limit, and a single word wider than
                        // the limit still gets a line of its own.
                        while (true)
                        {
                            if (words.Count < 1)
                            {
                                if (currentLine == "") break;
                                // The last line is measured again here, because after a break the
                                // current line width still holds the previous line's value.
                                _xxx______xx__x_xxx__xx lastSize = ____x__x__xxx__xx_______.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(currentLine, ___x___xx_xx_xxxx_xxx__x, _______x_x__x__xx___);

                                blockWidth = Math.Max(Math.Max(blockWidth, currentLineWidth), lastSize._xx_xx_xx_xxxxxx_x__x__x);
                                lines.Add(currentLine);

                                break;
                            }

                            string word = words.Dequeue();
                            // The separator inserted between words comes from the decode helper.
                            string candidate = currentLine + (currentLine == "" ? word : _x___xx__xxxx_x_x_x__xxx("\u001F", "") + word);
                            _xxx______xx__x_xxx__xx candidateSize = ____x__x__xxx__xx_______.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(candidate, ___x___xx_xx_xxxx_xxx__x, _______x_x__x__xx___);

                            // The overflowing word starts the next line, and the current width is
                            // not updated until another word is added.
                            if (candidateSize._xx_xx_xx_xxxxxx_x__x__x > maxLineWidth && currentLine != "")
                            {
                                blockWidth = Math.Max(blockWidth, currentLineWidth);
                                lines.Add(currentLine);
                                currentLine = word;
                            }
                            else
                            {
                                currentLine = candidate;
                                currentLineWidth = candidateSize._xx_xx_xx_xxxxxx_x__x__x;
                            }

                        }

                        // With the flag set the block is widened by 0.75 units and made at least
                        // as wide as the span from the left margin to the anchor point, minus the
                        // extra amount.
                        if (_xx______xx____x____xx_x)
                        {
                            blockWidth += 0.75f * _x_x__xx__x__xx__x_xxx_x.__xxxxxxx__xxxxxx_x__xxx;

                            float minWidth = _xxxxxxxx__xx_x__xxxxxx_._xx_xx_xxx_xxxxx_x__x_xx
                            + _xxxxx_x___x___xxxxxxx__._x_xxxxx__xx__x_xx__xx_ - leftLimit;

                            minWidth -= __xxxxx___x_xx____xx_;
                            blockWidth = Math.Max(blockWidth, minWidth);
                        }

                        // The block height is the number of lines times the line height, with no
                        // spacing between lines.
                        blockSize = new _xxx______xx__x_xxx__xx(blockWidth, lines.Count * lineHeight);

                        if (!shiftRight)
                        {
                            float right = position._x_xxxxx__xx__x_xx__xx_ + blockSize._xx_xx_xx_xxxxxx_x__x__x;
                            float bottom = position._xxx_xxxx___x_xx_xxx__x_ + blockSize._x___x_xx_x_xx____x__xx_;

                            // Offsets are clamped to zero or less so the block only moves back
                            // left or up; for example a right edge of 520 against a limit of 500
                            // moves it 20 left, while a bottom above the limit leaves y unchanged.
                            float offsetX = rightLimit - right;
                            float offsetY = bottomLimit - bottom;

                            if (offsetX > 0) offsetX = 0;
                            if (offsetY > 0) offsetY = 0;

                            ____x__xx_____xxx_x_____ = new _xxxx____x_xxx___xx_xxxx(offsetX, offsetY);
                            position = new _xxxx____x_xxx___xx_xxxx(position._x_xxxxx__xx__x_xx__xx_ + offsetX, position._xxx_xxxx___x_xx_xxx__x_ + offsetY);
                            // The adjusted top-left position is stored in a field so it can be
                            // read after drawing.
                            ____x_xxxx_xx_xx__xxxxx_ = position;

                        }
                        else
                        {
                            float left = position._x_xxxxx__xx__x_xx__xx_;
                            float bottom = position._xxx_xxxx___x_xx_xxx__x_ + blockSize._x___x_xx_x_xx____x__xx_;

                            // Here the horizontal offset is the overhang past the left margin; a
                            // left edge of -10 with a margin of 12 gives -22, so the block moves
                            // 22 right and the out offset reports +22.
                            float offsetX = left - leftLimit;
                            float offsetY = bottomLimit - bottom;

                            if (offsetX > 0) offsetX = 0;
                            if (offsetY > 0) offsetY = 0;

                            ____x__xx_____xxx_x_____ = new _xxxx____x_xxx___xx_xxxx(-offsetX, offsetY);
                            position = new _xxxx____x_xxx___xx_xxxx(position._x_xxxxx__xx__x_xx__xx_ - offsetX, position._xxx_xxxx___x_xx_xxx__x_ + offsetY);
                            ____x_xxxx_xx_xx__xxxxx_ = position;
                        }

                        foreach (string line in lines)
                        {
                            ____x__x__xxx__xx_______._x_x_xx____x__x__xx____x = __xxx__xx___xx____x_x_x;
                            // Wrapped lines are drawn at the primary size, not at the scaled size
                            // used for single-line text.
                            ____x__x__xxx__xx_______.______xxx_x_x_xxxx__x___(position, ___x___xx_xx_xxxx_xxx__x, _______x_x__x__xx___, line, _____x_x_x_xx___x______)._xxx__xx_xxxxxxx_xxx__(__x_xxx_x__xxxx_xxx_xx_x);

                            // When this setting is on, a second copy is drawn in the second color,
                            // offset equally on both axes and one layer lower.
                            if (_xxxx_x___x_xxx_____x__._________xx____xx)
                            {
                                ____x__x__xxx__xx_______._x_x_xx____x__x__xx____x = _xxxx_xxxx___xx__x_x_;

                                ____x__x__xxx__xx_______.______xxx_x_x_xxxx__x___(WelreLio.__xx____x____xxxx_____xx._x____xxx___x__x___xxx.__x_xxx_xxxxxxxx_____x__(position, _x__xx_x_x_xxxxxx____xxx, _x__xx_x_x_xxxxxx____xxx), ___x___xx_xx_xxxx_xxx__x, _______x_x__x__xx___, line, _____x_x_x_xx___x______)._xxx__xx_xxxxxxx_xxx__(__x_xxx_x__xxxx_xxx_xx_x - 1);
                            }

                            // Each line sits one line height below the previous one, starting from
                            // the adjusted position.
                            position = new _xxxx____x_xxx___xx_xxxx(position._x_xxxxx__xx__x_xx__xx_, position._xxx_xxxx___x_xx_xxx__x_ + lineHeight);
                        }

                        return blockSize;
                    }
                    else
                    {
                        // When the text fits on one line, the fallback string and its full width
                        // are used instead of the primary text.
                        text = __xx_xxxx_x____x__x_x__x;
                        textWidth = fullWidth;
                    }
                }


            }

            // An override position replaces the computed one only when both components are
            // nonzero, so an override such as (0, 5) is ignored.
            if (___x_xxxx__xx_xxx_xxxx_x._x_xxxxx__xx__x_xx__xx_ != 0
            && ___x_xxxx__xx_xxx_xxxx_x._xxx_xxxx___x_xx_xxx__x_ != 0)
            {
                position = ___x_xxxx__xx_xxx_xxxx_x;
            }

            // Single-line text is drawn for every mode except this one, and always when wrapping
            // was requested; the position is stored first so it can be read afterwards.
            if (___xxx__x_x__x___x___ != _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___ ||
                __xx_x___x_xx__x_______x)
            {
                ____x_xxxx_xx_xx__xxxxx_ = position;
                ____x__x__xxx__xx_______._x_x_xx____x__x__xx____x = __xxx__xx___xx____x_x_x;

                // The single-line size is the requested size multiplied by both scales.
                ____x__x__xxx__xx_______.______xxx_x_x_xxxx__x___(position, ___x___xx_xx_xxxx_xxx__x, _______xx_x__x_xxx_xx_x * ___xxx___xx____x_______ * _xx___xxx__x__x_________, text, _____x_x_x_xx___x______)._xxx__xx_xxxxxxx_xxx__(__x_xxx_x__xxxx_xxx_xx_x);

                if (_xxxx_x___x_xxx_____x__._________xx____xx)
                {
                    ____x__x__xxx__xx_______._x_x_xx____x__x__xx____x = _xxxx_xxxx___xx__x_x_;

                    ____x__x__xxx__xx_______.______xxx_x_x_xxxx__x___(WelreLio.__xx____x____xxxx_____xx._x____xxx___x__x___xxx.__x_xxx_xxxxxxxx_____x__(position, _x__xx_x_x_xxxxxx____xxx, _x__xx_x_x_xxxxxx____xxx), ___x___xx_xx_xxxx_xxx__x, _______xx_x__x_xxx_xx_x * ___xxx___xx____x_______ * _xx___xxx__x__x_________, text, _____x_x_x_xx___x______)._xxx__xx_xxxxxxx_xxx__(__x_xxx_x__xxxx_xxx_xx_x - 1);
                }
            }

            // The returned size is not multiplied by the scales, and it is returned even when the
            // mode check skipped drawing.
            return new _xxx______xx__x_xxx__xx(textWidth, lineHeight);



        }

        /// <summary>
        /// Tries two objects in order against the drawing object's text helper and passes the first
        /// one whose check succeeds to the overload, so at most one is drawn.
        /// </summary>
        private void ___xxxx_x_x_xx_xx__xx_xx(WelreLio.__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx __xxx_x__x__x_x_xxxx__x, CoreFx.System.Drawing._xxx______xx__x_xxx__xx __xx___x___xx_____x_x, int _x_x__xx_x_x_x_____x__xx, float _xx__xx_x_xxxx_xx_x__xx_, float __x_x____x______xxx_xxxx, float _____x_x__xx_x_x_xx, float _x___x___x_xxx_____xxx, float _x_x___xxxx____x_xx__xx, int _x_xxx_x_x_xx____xx_x__, bool _x_x__xx__xx____x__xx_x, bool _x_x_xx___xxxxx_____x, bool __x___________xxx_x__x = false)
        {
            // Nothing is checked or drawn while this flag on the first object's member is set.
            if (___xxxxx_xx_xx_x_xx__x_x.___xx_xxx_x____xx_xx_x_x.__valleren__x_xx_x) return;

            // Alpha is 127 only when the field flag is set and the last boolean argument is false;
            // otherwise it is 255.
            int alpha = _xx__xx__xx__x_xx____x_x && !_x_x_xx___xxxxx_____x ? 127 : 255;

            if (__xxx_x__x__x_x_xxxx__x.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._______xxxx__x_xxxx____(___xxxxx_xx_xx_x_xx__x_x.___xx_xxx_x____xx_xx_x_x))
            {
                // The overload also receives whether the shared object's forgotten date has a
                // value.
                ___xxxx_x_x_xx_xx__xx_xx(___xxxxx_xx_xx_x_xx__x_x.___xx_xxx_x____xx_xx_x_x, __xxx_x__x__x_x_xxxx__x, _x_x__xx__xx____x__xx_x, ___xxxxx_xx_xx_x_xx__x_x.ForgottenDateTime.HasValue, __xx___x___xx_____x_x, alpha, _x_x__xx_x_x_x_____x__xx, _xx__xx_x_xxxx_xx_x__xx_, __x_x____x______xxx_xxxx, _____x_x__xx_x_x_xx, _x___x___x_xxx_____xxx, _x_x___xxxx____x_xx__xx, _x_xxx_x_x_xx____xx_x__, __x___________xxx_x__x);
                return;
            }

            // If the check fails, the first object is passed to another call on the same helper
            // before the second object is tried.
            __xxx_x__x__x_x_xxxx__x.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._x__x_x___xxxxxx_x__xxxx(___xxxxx_xx_xx_x_xx__x_x.___xx_xxx_x____xx_xx_x_x);

            if (__xxx_x__x__x_x_xxxx__x.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._______xxxx__x_xxxx____(__xxx_xxxx_x___xx__x_xxx))
            {
                ___xxxx_x_x_xx_xx__xx_xx(__xxx_xxxx_x___xx__x_xxx, __xxx_x__x__x_x_xxxx__x, _x_x__xx__xx____x__xx_x, ___xxxxx_xx_xx_x_xx__x_x.ForgottenDateTime.HasValue, __xx___x___xx_____x_x, alpha, _x_x__xx_x_x_x_____x__xx, _xx__xx_x_xxxx_xx_x__xx_, __x_x____x______xxx_xxxx, _____x_x__xx_x_x_xx, _x___x___x_xxx_____xxx, _x_x___xxxx____x_xx__xx, _x_xxx_x_x_xx____xx_x__, __x___________xxx_x__x);
                return;
            }

            // When neither check succeeds nothing is drawn, but both objects have been passed to
            // that second helper call.
            __xxx_x__x__x_x_xxxx__x.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._x__x_x___xxxxxx_x__xxxx(__xxx_xxxx_x___xx__x_xxx);
        }

        #endregion

        #endregion
    }
}
