/*
 * Draws one animated element onto a canvas for a given animation progress. The single method
 * clamps progress to 0..1 and interpolates size, position and alpha, either from a start rectangle
 * when one is set or outward from the target centre. It then derives back and border colours from
 * a blend factor that depends on the draw mode the host reports. It calls the class's drawing
 * helpers in a fixed order: relation and background layers, the main shape, titles, text, badges,
 * decorations and indicators. Each helper gets a layer number offset by a shift derived from
 * depth. The final bounds and visibility are written back to fields, and at full progress the
 * start size is updated for the next animation.
 */
using System;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio.__xx____x____xxxx_____xx;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x
{
    public partial class _xxxx___x_xxxx_x_xxx___
    {

        /// <summary>
        /// Renders the element at the given progress, where 0 is the start and 1 is the end. The
        /// offset shifts where drawing happens on the canvas. Depth sets the layer shift: the
        /// default of 4 gives a shift of 0, so the base layers 4, 6 and 7 are used unchanged.
        /// </summary>
        public virtual void _x___xx_x__xxxx_xxxxx_xx(_xxxxxxx_x_xx_xxxxx_x_xx.__x_x_x_xx__x____x_xx_x_ relation, ______xxxxx_x____xx_xx host, _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ state, __xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx canvas, float progress, CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx offset
            , int depth = 4, int inset = 0)
        {
            __x_x__x_x_xx__xx_xxx_x_ fillColor = __xx_xxxx_xxx__xxx_x___x._xxx_xxxxxxxxxx____x_x_x;
            __x_x__x_x_xx__xx_xxx_x_ accentColor = __xx_xxxx_xxx__xxx_x___x._xxx_xxxxxxxxxx____x_x_x;
            __x_x__x_x_xx__xx_xxx_x_ foreColor = __xx_xxxx_xxx__xxx_x___x._xx____x__xx_x_xxx__x_x_;
            __x_x__x_x_xx__xx_xxx_x_ highlightColor = __xx_xxxx_xxx__xxx_x___x._x__xx_xx__x__x__xxx_;
            __x_x__x_x_xx__xx_xxx_x_ markColor = __xx_xxxx_xxx__xxx_x___x._xx___x_____x__xxxx_xx;
            __x_x__x_x_xx__xx_xxx_x_ neutralColor = __x_x__x_x_xx__xx_xxx_x_.__xx_xx___x_xx______x_x_;
            __x_x__x_x_xx__xx_xxx_x_ lightColor = __x_x__x_x_xx__xx_xxx_x_._xxxx_x__x_x_xx__x_xx_xx;
            __x_x__x_x_xx__xx_xxx_x_ darkColor = __x_x__x_x_xx__xx_xxx_x_._xx_x__x__xxx_____xxx_xx;
            // The shadow colour reuses a palette colour with its alpha set to 140.
            __x_x__x_x_xx__xx_xxx_x_ shadowColor = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(140, __xx_xxxx_xxx__xxx_x___x._xx_x_xx__xxxx__x_xxxxxx);
            // The draw mode comes from the host for this element and is later compared against
            // three specific values to choose blending and extra drawing.
            _xxx____x__x_xx_xxx_x___ drawMode = host._xxxx_xx_x_xxx____xxx_x_._xx__x__xxxxxx_xx_x__x_x(this);

            // Optional values on the object take precedence over the palette defaults chosen
            // above.
            if (___xxxxx_xx_xx_x_xx__x_x.___xx___xx_____xxxx_x_x_.HasValue)
                foreColor = ___xxxxx_xx_xx_x_xx__x_x.___xx___xx_____xxxx_x_x_.Value;
            if (___xxxxx_xx_xx_x_xx__x_x._x____x_x___xxx_x____xxx.HasValue)
                fillColor = ___xxxxx_xx_xx_x_xx__x_x._x____x_x___xxx_x____xxx.Value;
            // Null fields are normalized here before any drawing helper runs.
            if (___xxx__xxxxxxx_xxxxxxx_ is null)
                ___xxx__xxxxxxx_xxxxxxx_ = new __x__x_xx_xx_xx___x__x_.__x___xx_xx___xxx_____();
            if (__x_x__xx______x_x__x_xx == null)
                __x_x__xx______x_x__x_xx = "";
            if (____x_x___x_xx___x_x_x_x == null)
                ____x_x___x_xx___x_x_x_x = "";

            // This is called on the canvas before any geometry is computed.
            _xx_x_x_xxx_x__xx__xx_x_(canvas);

            // Progress is clamped to 0..1, so an input of 1.3 is treated as 1 and -0.2 as 0.
            if (progress < 0f)
                progress = 0f;
            if (progress > 1f)
                progress = 1f;

            float inverseProgress = 1f - progress;
            // Linear interpolation from the start size to the target size. With progress 0.25, a
            // target of 8 and a start of 4, the result is 0.25*8 + 0.75*4 = 5.
            float currentSize = progress * _______x_x__x__xx___ + inverseProgress * _xx_x__xxxx_x___xx_xxxx;
            float centerX = (_xxxxxxxx__xx_x__xxxxxx_._x__x_______xx__x_xxx___ + _xxxxxxxx__xx_x__xxxxxx_._xx_xx_xxx_xxxxx_x__x_xx) / 2f;
            float centerY = (_xxxxxxxx__xx_x__xxxxxx_.___xx__xxxx______xxx____ + _xxxxxxxx__xx_x__xxxxxx_._xx_xxx____x_x___x_xxxx_) / 2f;
            float visibility = progress;
            // Alpha grows with progress. For example, with the scaling field at 255 and progress
            // 0.5, alpha is 127.
            int alpha = (int)(__x__xx_x_xx_xxxxxxx_x__ * progress);

            if (_xxx_xxx_xx_x___x_xx____)
            {
                // When this flag is set the fade runs backwards: visibility falls as progress
                // rises, and alpha counts down from 255.
                visibility = 1f - progress;
                alpha = 255 - (int)(__x__xx_x_xx_xxxxxxx_x__ * progress);
            }
            else if (__x_xxx__xxxxxx__x_xxxxx.HasValue && __x_xxx__xxxxxx__x_xxxxx.Value._x_xxx_____x__x_xxx___x_ > 1f)
            {
                // Moving from a start rectangle wider than 1 keeps the element fully visible.
                // Alpha is forced to 255 only if the target is also wider than 1.
                visibility = 1f;
                if (_xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ > 1f)
                    alpha = 255;
            }

            // This ratio of alpha to the same scaling field fades the colours below and scales the
            // background.
            float alphaFactor = alpha / __x__xx_x_xx_xxxxxxx_x__;
            // Both faded colours keep the fill's RGB and scale only the alpha channel by
            // alphaFactor.
            __x_x__x_x_xx__xx_xxx_x_ fadedFill = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)(__x__xx_x_xx_xxxxxxx_x__ * alphaFactor), (int)fillColor.___xxx__xx_xx___x___xxx, (int)fillColor.___xx_xx_______x_____xxx, (int)fillColor._xxxxx_x_x_x_____x_x___);
            __x_x__x_x_xx__xx_xxx_x_ fadedBack = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)(__x____x______x__x_____ * alphaFactor), (int)fillColor.___xxx__xx_xx___x___xxx, (int)fillColor.___xx_xx_______x_____xxx, (int)fillColor._xxxxx_x_x_x_____x_x___);
            canvas._xx_xxx_x__x_xxxxx__x_ = 1.2f * visibility;
            __x_x__x_x_xx__xx_xxx_x_ selectedColor = __xx_xxxx_xxx__xxx_x___x._xxxx_xx_x_xx_x____x_xx_;

            float extraWidth = 0f;
            // When either condition holds, extraWidth equals currentSize. It later widens the
            // title and is passed to the text and decoration helpers.
            if (___xxxxx_xx_xx_x_xx__x_x.__xxxx_x_x_xxx__x__x___() || __x___x__xxx__xx_x_xx_x)
                extraWidth = currentSize;

            CoreFx.System.Drawing._xx__xxx__xx_xx____xx bounds;
            // With a start rectangle, size and centre are both interpolated. For example, a start
            // width of 100 and a target width of 200 at progress 0.5 give a width of 150, centred
            // halfway between the two centres.
            if (__x_xxx__xxxxxx__x_xxxxx.HasValue)
            {
                var from = __x_xxx__xxxxxx__x_xxxxx.Value;
                float fromCenterX = (from._x__x_______xx__x_xxx___ + from._xx_xx_xxx_xxxxx_x__x_xx) / 2f;
                float fromCenterY = (from.___xx__xxxx______xxx____ + from._xx_xxx____x_x___x_xxxx_) / 2f;
                float width = from._x_xxx_____x__x_xxx___x_ * inverseProgress + _xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ * progress;
                float height = from._x___xx__xxx__xx_x_____ * inverseProgress + _xxxxxxxx__xx_x__xxxxxx_._x___xx__xxx__xx_x_____ * progress;
                bounds = new CoreFx.System.Drawing._xx__xxx__xx_xx____xx(fromCenterX * inverseProgress + centerX * progress - width / 2f, fromCenterY * inverseProgress + centerY * progress - height / 2f, width, height);
            }
            else
            {
                // Without a start rectangle, the bounds grow from zero size at the target centre.
                float width = _xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ * progress;
                float height = _xxxxxxxx__xx_x__xxxxxx_._x___xx__xxx__xx_x_____ * progress;
                bounds = new CoreFx.System.Drawing._xx__xxx__xx_xx____xx(centerX - width / 2f, centerY - height / 2f, width, height);
            }

            // The centre is recomputed from the interpolated bounds, because it differs from the
            // target centre while moving from a start rectangle.
            centerX = (bounds._x__x_______xx__x_xxx___ + bounds._xx_xx_xxx_xxxxx_x__x_xx) / 2f;
            centerY = (bounds.___xx__xxxx______xxx____ + bounds._xx_xxx____x_x___x_xxxx_) / 2f;

            float scale = 1f;
            if ((!___x___x_xx_x______xxx_x || _x_x__xx__x__xx__x_xxx_x.__xxx_xxx_xxxxxxxx___x) && __xxx_xx_xxxxxx__x____x_)
            {
                // Scale follows a parabola that is 1 at progress 0 and 1. It peaks at 1 + 2.4*0.5
                // = 2.2 when progress is 0.5, giving a pop-out effect around the same centre.
                scale = 1f + 2.4f * (0.5f - 2f * (progress - 0.5f) * (progress - 0.5f));
                float scaledWidth = bounds._x_xxx_____x__x_xxx___x_ * scale;
                float scaledHeight = bounds._x___xx__xxx__xx_x_____ * scale;
                bounds = new CoreFx.System.Drawing._xx__xxx__xx_xx____xx(centerX - scaledWidth / 2f, centerY - scaledHeight / 2f, scaledWidth, scaledHeight);
            }

            // When the flag is set, the layer shift is fixed at 4 regardless of depth.
            int layerShift = __xxx_xx_xxxxxx__x____x_ ? 4 : depth - 4;
            // The alpha channel of this colour field is scaled by the same ratio as the element's
            // alpha.
            float backAlpha = ____xxx__xxxxx__x_xxxx._x______x_____x_x_xxx * alpha / __x__xx_x_xx_xxxxxxx_x__;
            float cornerRadius = _x__x_x_xxxx_x___xx__xx;
            bool isDimmed = host._xxxx_xx_x_xxx____xxx_x_._x_xxx_x_xxx__x__x____x_(this);
            // The relation counts as the element's own only when its id matches the object's Id
            // and it is neither of the two excluded relation types.
            bool isOwnRelation = relation._x__x_x__xx_xxx__xx_xxx == ((_xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx.___x_xx_x__xxx__x__x___)___xxxxx_xx_xx_x_xx__x_x).Id
                && !(relation is _xxxxxxx_x_xx_xxxxx_x_xx.__x_x__xxx_xxxxxx_xx__)
                && !(relation is _xxxxxxx_x_xx_xxxxx_x_xx._xx_x__xx_____x_xx__x);

            // The own-relation layer is drawn before the next layer, and both use layer 4 +
            // layerShift.
            if (isOwnRelation)
                ___x_xx_xxx_xx_xxxxx_x(canvas, isDimmed, centerX, centerY, bounds, alphaFactor, fillColor, offset, 4 + layerShift);
            ___xxx_x___xxx_x_x_x__(canvas, centerX, centerY, bounds, offset, 4 + layerShift);

            // The canvas colour is replaced only when the adjusted alpha differs, so its other
            // channels stay untouched.
            int adjustedAlpha = __xxx_x__xx__x__xxx__xx(canvas._x_x_xx____x__x__xx____x._x______x_____x_x_xxx, false, _x_x______xxx_x_x____xx_(state));
            if (adjustedAlpha != canvas._x_x_xx____x__x__xx____x._x______x_____x_x_xxx)
                canvas._x_x_xx____x__x__xx____x = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(adjustedAlpha, canvas._x_x_xx____x__x__xx____x);

            // The background is drawn only when that colour's alpha exceeds 1.
            if (____xxx__xxxxx__x_xxxx._x______x_____x_x_xxx > 1)
                ___xx_x_xx__x_x_x_xx__xx(canvas, offset, __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)backAlpha, ____xxx__xxxxx__x_xxxx));

            // The offset is added to the bounds here for every type except the titled painter
            // type, which instead halves the offset after the shape is drawn.
            if (!(this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____))
                bounds = new CoreFx.System.Drawing._xx__xxx__xx_xx____xx(bounds._x__x_______xx__x_xxx___ + offset._x_xxxxx__xx__x_xx__xx_, bounds.___xx__xxxx______xxx____ + offset._xxx_xxxx___x_xx_xxx__x_, bounds._x_xxx_____x__x_xxx___x_, bounds._x___xx__xxx__xx_x_____);

            float borderSize = visibility * currentSize * scale;
            // Each coordinate is rounded to a whole number and then moved back by half a unit. For
            // example, 10.3 becomes 9.5. Width and height are rounded without that shift.
            bounds._x_x__x__x___x___x_xx = (float)Math.Round(bounds._x_x__x__x___x___x_xx) - 0.5f;
            bounds._x__xx_xxxxx_xx___x_x__x = (float)Math.Round(bounds._x__xx_xxxxx_xx___x_x__x) - 0.5f;
            bounds._x_xxx_____x__x_xxx___x_ = (float)Math.Round(bounds._x_xxx_____x__x_xxx___x_);
            bounds._x___xx__xxx__xx_x_____ = (float)Math.Round(bounds._x___xx__xxx__xx_x_____);

            if (___xxx___xx_____xx______ != drawMode)
                ___xxx___xx_____xx______ = drawMode;

            // The selected colour is used as the border base when the flag is set; otherwise the
            // faded fill is used.
            __x_x__x_x_xx__xx_xxx_x_ borderColor = __xxx_xx_xxxxxx__x____x_ ? selectedColor : fadedFill;

            // Each draw mode sets the blend property differently: a call with 0.5, a call with 1,
            // or a direct assignment of 0.5. The value is read back on the next step.
            if (drawMode == _xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___)
                _x__xxxxx_xx___x_xxx_xx_.__xx_x_x______x_____xxx_(0.5f);
            else if (drawMode == default(_xxx____x__x_xx_xxx_x___))
                _x__xxxxx_xx___x_xxx_xx_._x_x_x__x_xxx___________(1f);
            else if (drawMode == _xxx____x__x_xx_xxx_x___._xx_xxxx_xxx____x_xx_xx)
                _x__xxxxx_xx___x_xxx_xx_.__xxxx_x_____xx_x_x___x_ = 0.5f;

            float blend = _x__xxxxx_xx___x_xxx_xx_.__xxxx_x_____xx_x_x___x_;
            float inverseBlend = 1f - blend;
            // The back alpha interpolates between 242.25 at blend 1 and the field's value at blend
            // 0.
            float backAlphaValue = 242.25f * blend + __x____x______x__x_____ * inverseBlend;
            // Objects with a forgotten time keep only 30 percent of the back alpha.
            if (___xxxxx_xx_xx_x_xx__x_x.ForgottenDateTime.HasValue)
                backAlphaValue *= 0.3f;
            float borderAlpha = __x__xx_x_xx_xxxxxxx_x__;
            // Dimming, or the flag without the state check, halves both the back and border alpha.
            if ((_xx__xx__xx__x_xx____x_x && !_x_x______xxx_x_x____xx_(state)) || isDimmed)
            {
                backAlphaValue *= 0.5f;
                borderAlpha *= 0.5f;
            }
            // The host check restores 242.25 and overrides the reductions above.
            if (host.__xxxx_x________xxxx_(this))
                backAlphaValue = 242.25f;

            // Casting to byte truncates the fraction, so 242.25 becomes 242.
            __x_x__x_x_xx__xx_xxx_x_ backColor = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)(byte)backAlphaValue, fillColor);
            // Each RGB channel of the border is mixed between the highlight colour and the base
            // border by blend. At a blend of 0.5, a red of 200 and a red of 100 give 150.
            borderColor = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                (int)(byte)borderAlpha,
                (int)(byte)(highlightColor.___xxx__xx_xx___x___xxx * blend + borderColor.___xxx__xx_xx___x___xxx * inverseBlend),
                (int)(byte)(highlightColor.___xx_xx_______x_____xxx * blend + borderColor.___xx_xx_______x_____xxx * inverseBlend),
                (int)(byte)(highlightColor._xxxxx_x_x_x_____x_x___ * blend + borderColor._xxxxx_x_x_x_____x_x___ * inverseBlend));

            // The main shape is drawn on layer 4 + layerShift using the rounded, offset bounds and
            // the colours computed above.
            __xxxxxxx_xx__x__x__xxx(canvas, drawMode, 4 + layerShift, bounds, cornerRadius, borderSize, backColor, borderColor, foreColor, isOwnRelation, isDimmed, _xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ > 1f, ___xxxxx_xx_xx_x_xx__x_x.Kind);

            if (this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
            {
                // The titled painter type halves the offset for the title and text that follow.
                // Other types move the centre by the full offset.
                offset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0.5f * offset._x_xxxxx__xx__x_xx__xx_, 0.5f * offset._xxx_xxxx___x_xx_xxx__x_);
            }
            else
            {
                centerX += offset._x_xxxxx__xx__x_xx__xx_;
                centerY += offset._xxx_xxxx___x_xx_xxx__x_;
            }

            // The final bounds (rounded and offset) and the visibility are stored in fields after
            // the shape is drawn.
            __x_x__x__xxx_xx__xx__xx = bounds;
            __x___xxx_____xx___xxx = visibility;

            // The flag is set once progress reaches the threshold field or that colour's alpha is
            // at least 1, provided the target width is at most 1. Nothing in this method clears
            // it.
            if ((progress >= _xx_xxx___x_xxxx__xxx_x_ || ____xxx__xxxxx__x_xxxx._x______x_____x_x_xxx >= 1) && _xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ <= 1f)
                _x_x____x_xx__x_x_x_xxx = true;

            var labelOffset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
            var titleOffset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);
            var measuredOffset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(0f, 0f);

            // Titles are laid out only for the titled painter type and only when the flag is not
            // set.
            if (this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____ titledPainter && !__xxx_xx_xxxxxx__x____x_)
            {
                var labelSize = new CoreFx.System.Drawing._xxx______xx__x_xxx__xx(_xxxx_xx_x____xx___xxxx_, _x___x___x___xx__x_x__x_);
                // The measurement is cached in a field and redone only when its width or height is
                // 0.
                if (__x____x__x____________._xx_xx_xx_xxxxxx_x__x__x == 0f || __x____x__x____________._x___x_xx_x_xx____x__xx_ == 0f)
                    __x____x__x____________ = canvas.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(__xx_xxxx_x____x__x_x__x, ___x___xx_xx_xxxx_xxx__x, currentSize);

                labelOffset = titledPainter.__xx___x_____x____x_xx_(labelSize, canvas, __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(alpha, foreColor), depth, offset, null);
                // The offset is added only when both coordinates of the result are non-zero.
                if (labelOffset._x_xxxxx__xx__x_xx__xx_ != 0f && labelOffset._xxx_xxxx___x_xx_xxx__x_ != 0f)
                    labelOffset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(labelOffset._x_xxxxx__xx__x_xx__xx_ + offset._x_xxxxx__xx__x_xx__xx_, labelOffset._xxx_xxxx___x_xx_xxx__x_ + offset._xxx_xxxx___x_xx_xxx__x_);

                measuredOffset = titledPainter.__xx___x_____x____x_xx_(__x____x__x____________, canvas, __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(alpha, foreColor), depth, offset, null);
                if (measuredOffset._x_xxxxx__xx__x_xx__xx_ != 0f && measuredOffset._xxx_xxxx___x_xx_xxx__x_ != 0f)
                    measuredOffset = new CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx(measuredOffset._x_xxxxx__xx__x_xx__xx_ + offset._x_xxxxx__xx__x_xx__xx_, measuredOffset._xxx_xxxx___x_xx_xxx__x_ + offset._xxx_xxxx___x_xx_xxx__x_);

                // The title is widened by extraWidth plus one fifth of the target size, but only
                // when extraWidth is positive.
                float extra = extraWidth > 0f ? extraWidth + _______x_x__x__xx___ * 0.2f : 0f;
                float titleWidth = canvas._x_x_x_x_xx_x______xx__ + extra;
                // The title box is 1.3 times the painter's height field.
                var titleSize = new CoreFx.System.Drawing._xxx______xx__x_xxx__xx(__x____x__x____________._xx_xx_xx_xxxxxx_x__x__x + titleWidth, titledPainter._x___xx__xxxx_x_x_xxxxx * 1.3f);
                titleOffset = titledPainter.__xx___x_____x____x_xx_(__x____x__x____________, canvas, __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(alpha, foreColor), depth, offset, titleSize);
            }

            // Both centre coordinates move by the target height, left and down, except for the
            // titled painter type.
            if (__xx____xx_x_xx__x__x_xx != 0f && !(this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____))
            {
                centerX -= _xxxxxxxx__xx_x__xxxxxx_._x___xx__xxx__xx_x_____;
                centerY += _xxxxxxxx__xx_x__xxxxxx_._x___xx__xxx__xx_x_____;
            }

            // The text alpha accounts for dimming and the state, and it is reused for the text
            // colour and the indicators below.
            int textAlpha = __xxx_x__xx__x__xxx__xx(alpha, isDimmed, _x_x______xxx_x_x____xx_(state));
            // No text is drawn while the element is invisible.
            if (visibility > 0f)
            {
                CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx textOffset;
                __x_x__x_x_xx__xx_xxx_x_ textColor = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(textAlpha, (int)foreColor.___xxx__xx_xx___x___xxx, (int)foreColor.___xx_xx_______x_____xxx, (int)foreColor._xxxxx_x_x_x_____x_x___);
                // The text helper draws on layer 6 + layerShift, returns the text size and sets
                // textOffset through the out parameter.
                CoreFx.System.Drawing._xxx______xx__x_xxx__xx textSize = _x____xxx_xxxxxxx_x_(canvas, drawMode, out textOffset, progress, offset, currentSize, cornerRadius, labelOffset, centerX, centerY, visibility, scale, extraWidth, 6 + layerShift, textColor, shadowColor, false);
                // The caption background alpha is halved when the element is dimmed.
                __x_x__x_x_xx__xx_xxx_x_ captionBack = __x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx((int)(byte)(_x__x_x_x_xx______xx_x * (isDimmed ? 0.5f : 1f) * __x__xx_x_xx_xxxxxxx_x__), fadedBack);

                // This extra pass runs only in that one draw mode, on layer 13.
                if (drawMode == _xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___)
                    ___xx_x_x_xxx___xxx_xxxx(canvas, state, isDimmed, drawMode, currentSize, progress, visibility, textColor, shadowColor, accentColor, fillColor, captionBack, highlightColor, textSize, offset, bounds, cornerRadius, borderSize, titleOffset, measuredOffset, centerX, centerY, scale, extraWidth, 13, _xxxxxxxx__xx_x__xxxxxx_._x_xxx_____x__x_xxx___x_ > 1f, ___xxxxx_xx_xx_x_xx__x_x.Kind);

                // Layer 12 is used unless the draw mode matches or the host check succeeds, in
                // which case layer 16 is used.
                ___xxxx_x_x_xx_xx__xx_xx(canvas, textSize, alpha, centerX, centerY, scale, visibility, currentSize, drawMode != _xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___ && !host.__xxxx_x________xxxx_(this) ? 12 : 16, isDimmed, _x_x______xxx_x_x____xx_(state), true);
            }

            // Badges go on layer 16 in that draw mode and on 7 + layerShift otherwise.
            int badgeLayer = drawMode == _xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___ ? 16 : 7 + layerShift;
            _xx_xx________x_x_x_x_xx(drawMode, isDimmed, host, canvas, progress, visibility, currentSize, markColor, lightColor, darkColor, neutralColor, badgeLayer);

            // This decoration is drawn on layer 20 only when the field is set and the draw mode is
            // not the one handled above.
            if (______________xxx____xx_ != null && drawMode != _xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___)
                ___x__xxxx_xxxxxx_xxxxx_(canvas, isDimmed, drawMode, bounds, state, accentColor, bounds.__xxx_x__xx__xx_xx__x_x, cornerRadius, extraWidth, 20);

            if (!_xx__xx__xx__x_xx____x_x && !(relation is _xxxxxxx_x_xx_xxxxx_x_xx._xx_x__xx_____x_xx__x))
            {
                // The counter is reset before the helper runs, and the helper's result is stored
                // in a field.
                _x__x_xx_xxx_xxxx_x___x = 0;
                _xx__x_xxx___xx_xxxxx_xx = _x_xxx___xx__x__x_xxx__x(canvas, drawMode, bounds, currentSize * visibility, _x_x______xxx_x_x____xx_(state));

                // Each indicator below is drawn only when its own setting and the object's
                // matching value allow it. All of them use the text alpha.
                if (___xxxxx_xx_xx_x_xx__x_x.ACType == 1)
                    ______xx_xxxx_x_x____xx_(_xxxxx____xx_______x___.__xxxx__x__xx_x_x_xxx, canvas, bounds, textAlpha, drawMode);
                if (_xxxx_x___x_xxx_____x__.__x_x_xxx__xx_xxx_____xx && ___xxxxx_xx_xx_x_xx__x_x._x__xx__x__x_xxx____x___.___xxxx_x____xxxx_xx_x)
                    ______xx_xxxx_x_x____xx_(_xxxxx____xx_______x___._x__xx____xx_____xxx_xx, canvas, bounds, textAlpha, drawMode);
                if (_xxxx_x___x_xxx_____x__._____xxxxxxx__xxxxx__xx_ && ___xxxxx_xx_xx_x_xx__x_x._x__xx__x__x_xxx____x___.___x_x__x_x__xx__xx_____ > 0)
                    ______xx_xxxx_x_x____xx_(_xxxxx____xx_______x___.__x_x_x__x_x___xx_____, canvas, bounds, textAlpha, drawMode);
                // Objects of kind Note skip this helper.
                if (___xxxxx_xx_xx_x_xx__x_x.Kind != _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx__x__x__x_xxx___xxxx_.Note)
                    ___x_x__xxxx_x___x_x__x_(canvas, drawMode, bounds, cornerRadius, currentSize * visibility, textAlpha, _x_x______xxx_x_x____xx_(state), isDimmed, false);
                // This helper runs on layer 17, only when the host's flag is false.
                if (!host._xxxx_xx_x_xxx____xxx_x_.__xxxx___x___x____x__xx)
                    __xx_xxxxxxx__xx__xxx__(canvas, progress, visibility, currentSize, highlightColor, lightColor, darkColor, neutralColor, 17);
            }

            // At full progress the interpolation start is set to the target size, so the next
            // animation begins from the size just reached.
            if (progress >= 1f)
                _xx_x__xxxx_x___xx_xxxx = _______x_x__x__xx___;
        }

    }
}
