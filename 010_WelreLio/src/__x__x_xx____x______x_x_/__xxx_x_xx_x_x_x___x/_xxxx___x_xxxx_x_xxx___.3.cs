/*
 * Draws a node's title box and its row of link icons and labels onto a canvas, and measures that
 * row. The title method first steps an animation object according to highlight state and mode,
 * then uses that object's current value to fade, place, shorten and draw the title over a
 * background rectangle. The link-row method walks the node's link collection left to right,
 * drawing an icon and/or a label for each link, and returns how far it advanced horizontally. The
 * measuring wrapper runs the same walk with drawing turned off, so measured and drawn widths
 * match. Both paths halve opacity for nodes whose ForgottenDateTime is set.
 */
using System;
using CoreFx.System.Drawing;

namespace WelreLio.__x__x_xx____x______x_x_.__xxx_x_xx_x_x_x___x
{
    public partial class _xxxx___x_xxxx_x_xxx___
    {
        /// <summary>
        /// Draws the title box. Each call first steps the animation object (4f when highlighted,
        /// 0.5f in the special mode, 1f otherwise), then reads its value property to get opacity,
        /// so the result depends on earlier calls. It returns early when that value is zero or
        /// below, or when there is no title string. The background alpha is 229.5 times that value,
        /// which gives 229 after the byte cast when the value is 1.
        /// </summary>
        private void ___x__xxxx_xxxxxx_xxxxx_(__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx canvas, bool dimmed,
            _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___ mode, _xx__xxx__xx_xx____xx bounds,
            _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_ activeLink,
            __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_ backgroundColor, _xxx______xx__x_xxx__xx area,
            float angle, float unused, int layer)
        {
            // Highlighting needs all four conditions at once: the setting flag, the owner being of
            // the named subtype, the instance flag, and the owner's nested property being null.
            // The cast further down depends on the second condition.
            var isHighlighted = _xxxx_x___x_xxx_____x__._x_xxxxx_xxx_x_x______ &&
                                _x_x__xx__x__xx__x_xxx_x is _xxxxxxx_x_xx_xxxxx_x_xx._x_xxx___x_x____x__x___x &&
                                __xxx_xx_xxxxxx__x____x_ &&
                                _x_x__xx__x__xx__x_xxx_x._xxxx_xx_x___x_xxxx__x_.__xx_x__xx_x____x_x_x___ == null;
            if (isHighlighted)
            {
                // When another link is active, the animation gets the first 4f call. When nothing
                // is active, the count decides: zero gets the parameterless call, and anything
                // else gets the second 4f call.
                if (activeLink != null && activeLink.Id != ___xxxxx_xx_xx_x_xx__x_x.Id)
                {
                    __xxxxxxx__x_____x___xxx._x_x_x__x_xxx___________(4f);
                }
                else if (__xxxxxxx__x_____x___xxx.__x_____xxxx == 0)
                {
                    __xxxxxxx__x_____x___xxx._x_xxxxxxx__xx__x__xxx_();
                }
                else
                {
                    __xxxxxxx__x_____x___xxx.__xx_x_x______x_____xxx_(4f);
                }
            }
            else if (mode == _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___)
            {
                __xxxxxxx__x_____x___xxx.__xx_x_x______x_____xxx_(0.5f);
            }
            else
            {
                __xxxxxxx__x_____x___xxx._x_x_x__x_xxx___________(1f);
            }

            // Once the animation value reaches zero the title is fully faded, so nothing is drawn.
            // A null title also stops drawing here, before any measuring.
            if (__xxxxxxx__x_____x___xxx.__xxxx_x_____xx_x_x___x_ <= 0f || ______________xxx____xx_ == null)
                return;

            var textColor = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                (byte)(__xxxxxxx__x_____x___xxx.__xxxx_x_____xx_x_x___x_ * __x__xx_x_xx_xxxxxxx_x__),
                __xx_xxxx_xxx__xxx_x___x._xx____x__xx_x_xxx__x_x_);

            var backgroundAlpha = 229.5f * __xxxxxxx__x_____x___xxx.__xxxx_x_____xx_x_x___x_;
            var fontSize = _______x_x__x__xx___ * ____xxxx_xxxxxx_xxx___xx;
            // The subtype gets a larger vertical offset below the bounds (2.2 against 1.9 times
            // the base size). Its own branch below sets this offset to zero again.
            var offsetY = _______x_x__x__xx___ *
                          (this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____ ? 2.2f : 1.9f);

            var directionX = 1f;
            var directionY = 0.5f;

            // The box is the measured title size plus padding based on font size. For example, a
            // font size of 10 adds 5 to the width.
            var width = __xxx_x___xx____x_x__xx_._xx_xx_xx_xxxxxx_x__x__x + fontSize * 0.5f;
            var height = __xxx_x___xx____x_x__xx_._x___x_xx_x_xx____x__xx_ + fontSize * _x_xxxx___xxxxxx__x_____;

            // If either measured dimension is 1 or less, nothing is positioned or drawn, even when
            // a title string exists.
            if (__xxx_x___xx____x_x__xx_._xx_xx_xx_xxxxxx_x__x__x > 1f && __xxx_x___xx____x_x__xx_._x___x_xx_x_xx____x__xx_ > 1f)
            {
                var offset = new _xxxx____x_xxx___xx_xxxx(0f, 0f);

                // By default the box is centred horizontally within the area. The subtype, when
                // the instance flag is off, instead places the box on a circle of radius 2.5 ×
                // fontSize around the bounds, at the given angle. It also turns the text nudge
                // direction to angle − π/8.
                if (!(this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____) || __xxx_xx_xxxxxx__x____x_)
                {
                    offset = new _xxxx____x_xxx___xx_xxxx((area._xx_xx_xx_xxxxxx_x__x__x - width) / 2f, 0f);
                }
                else if (this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____)
                {
                    offset = new _xxxx____x_xxx___xx_xxxx(
                        (float)(Math.Sin(angle) * 2.5 * fontSize),
                        (float)(Math.Cos(angle) * 2.5 * fontSize));

                    offsetY = 0f;
                    directionX = (float)Math.Cos(-angle + Math.PI / 8);
                    directionY = (float)Math.Sin(-angle + Math.PI / 8);
                }

                var rect = new _xx__xxx__xx_xx____xx(
                    bounds._x__x_______xx__x_xxx___ + offset._x_xxxxx__xx__x_xx__xx_,
                    offset._xxx_xxxx___x_xx_xxx__x_ + bounds.___xx__xxxx______xxx____ + offsetY,
                    width, height);

                // The rectangle is passed through the clamping helper with the canvas and bounds
                // before the title is cut to fit, so the width check below uses the adjusted
                // rectangle.
                rect = ___xx_x_xx____xx____x_xx(canvas, rect, bounds);

                var label = ______________xxx____xx_;
                // Only a highlighted title outside the special mode is limited in width. The limit
                // is a canvas value times the owner's scale times a factor.
                if (isHighlighted && mode != _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___)
                {
                    var maxWidth = canvas.__x_x___xxx_xxx_x_______ *
                                   ((_xxxxxxx_x_xx_xxxxx_x_xx._x_xxx___x_x____x__x___x)_x_x__xx__x__xx__x_xxx_x)
                                   ._x___x_xx_xxxx___x__xxx * _x__x__xx_x___xx_xx_____;

                    if (rect._x_xxx_____x__x_xxx___x_ > maxWidth)
                    {
                        // The fitting call returns a pair: Key is the size of the fitted text and
                        // Value is the shortened string. The box is resized to the fitted width
                        // plus the same half-font padding, and re-centred on the bounds' centre X.
                        var fitted = _xxxxxxx_x_xx_xxxxx_x_xx.__x_x_x_xx__x____x_xx_x_.__xxx_xx_xx___xx__xxxxxx(
                            canvas, maxWidth, ______________xxx____xx_, ___x___xx_xx_xxxx_xxx__x, fontSize);
                        label = fitted.Value;

                        rect._x_xxx_____x__x_xxx___x_ = fitted.Key._xx_xx_xx_xxxxxx_x__x__x + fontSize * 0.5f;

                        rect._x_x__x__x___x___x_xx = __xx____x____xxxx_____xx._x____xxx___x__x___xxx._x__xx___xx_x__x_x_x_x__(
                            bounds)._x_xxxxx__xx__x_xx__xx_ - maxWidth / 2f;
                    }
                }

                // Titles of nodes with ForgottenDateTime set get half the background opacity, and
                // further down half the text opacity.
                if (___xxxxx_xx_xx_x_xx__x_x.ForgottenDateTime.HasValue)
                    backgroundAlpha /= 2f;

                canvas._x_x_xx____x__x__xx____x = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                    (byte)backgroundAlpha, backgroundColor);
                canvas._____x__xx_xx__xxx = textColor;
                canvas._xx_xxx_x__x_xxxxx__x_ = 1f;
                // The background is drawn with zero corner radius, rotated by the angle, on the
                // caller's layer, and before the text so the text lies on top.
                canvas.__x__x___x_x_xxx_xx_xx(rect, 0f, angle)._xxx__xx_xxxxxxx_xxx__(layer);

                // Text alpha is the factor times the animation value. It is halved for forgotten
                // nodes and again when dimmed, so both together leave a quarter.
                var textAlpha = __x__xx_x_xx_xxxxxxx_x__ * __xxxxxxx__x_____x___xxx.__xxxx_x_____xx_x_x___x_;
                if (___xxxxx_xx_xx_x_xx__x_x.ForgottenDateTime.HasValue)
                    textAlpha /= 2f;
                if (dimmed)
                    textAlpha /= 2f;

                canvas._x_x_xx____x__x__xx____x = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                    (byte)textAlpha, textColor);

                // The text starts at the rectangle's reference point, pushed along the direction
                // vector by fontSize times the factor. Outside the subtype branch that vector is
                // (1, 0.5).
                canvas.______xxx_x_x_xxxx__x___(
                    new _xxxx____x_xxx___xx_xxxx(
                        rect.________xx_xx__x_._x_xxxxx__xx__x_xx__xx_ + directionX * fontSize * _x_xxxx___xxxxxx__x_____,
                        rect.________xx_xx__x_._xxx_xxxx___x_xx_xxx__x_ + directionY * fontSize * _x_xxxx___xxxxxx__x_____),
                    ___x___xx_xx_xxxx_xxx__x, fontSize, label, angle)._xxx__xx_xxxxxxx_xxx__(layer);
            }
        }

        /// <summary>
        /// Returns the width of the link row without drawing anything. It uses angle 0, alpha 0 and
        /// no extra halving, because the walk below still advances x in measure-only mode.
        /// </summary>
        private float _x_xx__x_xx_xx__xx_____x(__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx canvas,
            bool keepFullAlpha, _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___ mode, _xx__xxx__xx_xx____xx bounds,
            float baseFontSize)
        {
            return ___x_x__xxxx_x___x_x__x_(canvas, mode, bounds, 0f, baseFontSize, 0, keepFullAlpha,
                false, true);
        }

        /// <summary>
        /// Builds the integer alpha for the link row. It halves when the instance flag is set and
        /// keepFullAlpha is false, halves again when asked, and again for forgotten nodes, using
        /// integer division. For example, 200 with all three cases gives 100, then 50, then 25.
        /// </summary>
        private int __xxx_x__xx__x__xxx__xx(int alpha, bool halve, bool keepFullAlpha)
        {
            var value = _xx__xx__xx__x_xx____x_x && !keepFullAlpha ? (int)(alpha * 0.5f) : alpha;

            if (halve)
                value /= 2;

            if (___xxxxx_xx_xx_x_xx__x_x.ForgottenDateTime.HasValue)
                value /= 2;

            return value;
        }

        /// <summary>
        /// Lays out one row of icons and labels for the node's links and returns the total width
        /// advanced (x − start). With measureOnly set, it skips every canvas call but advances x by
        /// the same amounts.
        /// </summary>
        private float ___x_x__xxxx_x___x_x__x_(__xx____x____xxxx_____xx.__xxx_xxx_xxx__xx___xxxx canvas,
            _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___ mode,
            _xx__xxx__xx_xx____xx bounds, float angle,
            float baseFontSize, int alpha, bool keepFullAlpha,
            bool halveAlpha, bool measureOnly = false)
        {
            // For the listed owner types, for the named subtype, or when there are no links, the
            // row is empty (width 0) unless the mode is the special one.
            if (_x_x__xx__x__xx__x_xxx_x is _xxxxxxx_x_xx_xxxxx_x_xx.__x_x__xxx_xxxxxx_xx__
                || _x_x__xx__x__xx__x_xxx_x is _xxxxxxx_x_xx_xxxxx_x_xx._xx_x__xx_____x_xx__x
                || this is _xxxxxxx_x_xx_xxxxx_x_xx._xxxxx____x___x_____x.__xxx__xxxxx_x_xx_____
                || _x_x_x_____x_x__xx_x__.Count <= 0)
            {
                if (mode != _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___)
                    return 0f;
            }

            var fontSize = baseFontSize * 0.7f;
            var iconSize = bounds._x___xx__xxx__xx_x_____ * ______xxxxxx__xx_x__x_x_;
            // The row starts at the helper's X for the bounds plus a margin measured in icon
            // sizes. Icons are aligned vertically relative to the bounds' bottom-edge value.
            var start = __xxx___xxxxx__xxx_xx_(bounds) + _x__x_xx_xxx_xxxx_x___x * iconSize;
            var x = start;
            var textY = bounds._xx_xxx____x_x___x_xxxx_ - fontSize * 0.2f;
            var iconY = bounds._xx_xxx____x_x___x_xxxx_ - iconSize * _x_xxxx___xxxxxx__x_____;
            var effectiveAlpha = __xxx_x__xx__x__xxx__xx(alpha, halveAlpha, keepFullAlpha);

            // The separator is measured even when icons are shown, but it is only drawn or added
            // to x between labels when icons are off.
            var separatorSize = canvas.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(__xxx__xxx_xx___x__xxx_x,
                ___x___xx_xx_xxxx_xxx__x, fontSize);
            var textColor = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(effectiveAlpha,
                __xx_xxxx_xxx__xxx_x___x._xx____x__xx_x_xxx__x_x_);
            var defaultBackColor = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(effectiveAlpha,
                __xx_xxxx_xxx__xxx_x___x._xxx_xxxxxxxxxx____x_x_x);

            // Each visibility setting applies fully with the first value. With the second value it
            // applies only in the special mode. The full-label setting also decides below whether
            // label backgrounds get the extra attachment.
            var showIcons = _xxxx_x___x_xxx_____x__.__x_xxx_xxx__xx______x_x == LabelVisibility.__xx___x_x__x___x_xxxxx ||
                            (_xxxx_x___x_xxx_____x__.__x_xxx_xxx__xx______x_x == LabelVisibility._xxxx__xx____x_x___x___ &&
                             mode == _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___);
            var showFullLabels = _xxxx_x___x_xxx_____x__._x_x_xxxxx_xxx_x_xxx == LabelVisibility.__xx___x_x__x___x_xxxxx;
            var showLabels = showFullLabels ||
                             (_xxxx_x___x_xxx_____x__._x_x_xxxxx_xxx_x_xxx == LabelVisibility._xxxx__xx____x_x___x___ &&
                              mode == _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___);

            // The base layer is 16 in the special mode, 11 when the instance flag is set, and 7
            // otherwise. A selected link uses the next layer up, and its outline the one above
            // that.
            var borderLayer = mode == _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___
                ? 16
                : __xxx_xx_xxxxxx__x____x_
                    ? 11
                    : 7;

            int drawnCount = 0;
            bool lastHadLabel = false;

            foreach (var link in _x_x_x_____x_x__xx_x__)
            {
                var isSelected = _xxxx_x___x_xxx_____x__._xxxx_xx_x_xxx____xxx_x_.___xxxx_x__xx___x__x__(
                    ___xxxxx_xx_xx_x_xx__x_x.Id, link.Id);

                var layer = isSelected ? borderLayer + 1 : borderLayer;

                if (showIcons)
                {
                    var icon = default(__xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx._______x_xx_x_x__xxxx);

                    // Only links whose kind is neither Normal nor System supply their own icon.
                    // Others keep the default value, which then goes through the same flag check
                    // as any icon.
                    if (link._x__xx__x__x_xxx____x___._xxx____xx____x____xx_xx != _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x__xxx_x_______x_xxx.Normal &&
                        link._x__xx__x__x_xxx____x___._xxx____xx____x____xx_xx != _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._x_x__xxx_x_______x_xxx.System)
                        icon = link.___xx_xxx_x____xx_xx_x_x;

                    // When this icon flag is set, the icon is replaced by an Embedded icon built
                    // from this node's BrainId and fixed identifiers.
                    if (icon.__valleren__x_xx_x)
                    {
                        icon = new __xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx._______x_xx_x_x__xxxx
                        {
                            _xxxx__xxx_x_xxxx_x__xx_ = _xx__xx__x_x_x___x__xxx_._xxx___________x_x_x__.__x____xxx_x____xx_x,
                            _____xx_xxx___x___xxxx__ = _xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx._xx_xx_x__x_x_xx_xx_xxx_._xxx__xxx_x_xxxx__xxx__x,
                            _x_x__x____xx_xxxxx__xx_ = ___xxxxx_xx_xx_x_xx__x_x.BrainId,
                            ____xxxxx___xxxx___xx_x = __xx____x____xxxx_____xx._xxxx_x__x__x__x_x__xx._xx__x_xx__x_x__x_____x_.Embedded
                        };
                    }

                    // An icon that follows a label is pushed right by a gap, so the two do not
                    // touch.
                    if (lastHadLabel)
                        x += iconSize * _x_xxxx___xxxxxx__x_____;

                    if (!measureOnly)
                    {
                        // An icon not yet in the image cache is only requested, not drawn, on this
                        // pass. The x advance below still happens, so the width is the same
                        // whether or not the image has loaded.
                        if (!canvas.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._______xxxx__x_xxxx____(icon))
                        {
                            canvas.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._x__x_x___xxxxxx_x__xxxx(icon);
                        }
                        else
                        {
                            canvas._x_x_xx____x__x__xx____x = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                                effectiveAlpha, __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_._xxxx__xxx_xx__xx_x_xx_);

                            var imageSize = canvas.______xxxxx__xxxxxx_xxx_._x__x____xx__x__xxxxxxx._xxxxx___x_x_x_______x(icon);

                            float scale;
                            // The image is scaled so its longer side equals iconSize and then
                            // centred in the square. For example, 64×32 with iconSize 16 gives
                            // scale 0.25, a 16×8 image and a vertical offset of 4.
                            if (imageSize._xx_xx_xx_xxxxxx_x__x__x > imageSize._x___x_xx_x_xx____x__xx_)
                                scale = iconSize / imageSize._xx_xx_xx_xxxxxx_x__x__x;
                            else
                                scale = iconSize / imageSize._x___x_xx_x_xx____x__xx_;

                            var iconRect = new _xx__xxx__xx_xx____xx(
                                x + (iconSize - imageSize._xx_xx_xx_xxxxxx_x__x__x * scale) / 2f,
                                iconY + (iconSize - imageSize._x___x_xx_x_xx____x__xx_ * scale) / 2f,
                                imageSize._xx_xx_xx_xxxxxx_x__x__x * scale,
                                imageSize._x___x_xx_x_xx____x__xx_ * scale);

                            // The drawn image gets a rectangle and an attachment obtained from the
                            // owner's service for this node and link, and is then placed on the
                            // link's layer.
                            canvas._xxxxxxxxx__xx__xx__xx_x(icon, iconRect, false)
                                .___xxxx_xx____xx__xx_xx(iconRect, 0f, __xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__.None)
                                ._xx__xxx____x__x__xxxx_(
                                    _x_x__xx__x__xx__x_xxx_x
                                        .___xxx_______x_x__xxx___<_xxxxx__x_xx_xx__x_____x.__xx_________x_x__x_x>()
                                        .____xx__x_xx_x__xx_x_xx_(this, link))
                                ._xxx_xxx___xx_xxx_xx__(layer);

                            // Selected links get a one-unit outline around the icon, one layer
                            // above it.
                            if (isSelected)
                            {
                                canvas._xx_xxx_x__x_xxxxx__x_ = 1f;
                                canvas._____x__xx_xx__xxx = __xx_xxxx_xxx__xxx_x___x._x__xx_xx__x__x__xxx_;
                                canvas._x_x_xx____x__x__xx____x = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
                                canvas.__x__x___x_x_xxx_xx_xx(iconRect, 1f, 0f)._xxx__xx_xxxxxxx_xxx__(layer + 1);
                            }
                        }
                    }

                    // x always advances by a full icon width, even when the icon was only
                    // requested.
                    x += iconSize;
                }

                // A selected link always shows its label, even when the label setting is off.
                if (showLabels || isSelected)
                {
                    // With icons off, labels after the first are separated by the separator
                    // string, which advances x and also counts toward drawnCount.
                    if (!showIcons && drawnCount > 0)
                    {
                        if (!measureOnly)
                        {
                            canvas._x_x_xx____x__x__xx____x = textColor;
                            canvas.______xxx_x_x_xxxx__x___(new _xxxx____x_xxx___xx_xxxx(x, textY), ___x___xx_xx_xxxx_xxx__x,
                                fontSize, __xxx__xxx_xx___x__xxx_x, angle)._xxx__xx_xxxxxxx_xxx__(layer);
                        }

                        x += separatorSize._xx_xx_xx_xxxxxx_x__x__x;
                        drawnCount++;
                    }

                    var text = link._______xx______xx_______;

                    // Outside the special mode a non-blank Label replaces the link's default text.
                    // In the special mode the default text is always used.
                    if (mode != _xxxx___x_xxxx_x_xxx___._xxx____x__x_xx_xxx_x___.______xxxxx_x__x_x__x___ &&
                        !string.IsNullOrWhiteSpace(link.Label))
                        text = link.Label;

                    if (!string.IsNullOrEmpty(text))
                    {
                        var textSize = canvas.______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(text, ___x___xx_xx_xxxx_xxx__x, fontSize);

                        // The label background uses half the row alpha and the link's own colour
                        // if it has one. The text uses the link's text colour at full row alpha,
                        // or the shared text colour.
                        if (!measureOnly)
                        {
                            canvas._____x__xx_xx__xxx = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_;
                            canvas._x_x_xx____x__x__xx____x = __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(
                                effectiveAlpha / 2,
                                link._x____x_x___xxx_x____xxx.HasValue
                                    ? link._x____x_x___xxx_x____xxx.Value
                                    : defaultBackColor);

                            // The background is one unit wider on each side, starts one unit
                            // higher and is one unit shorter than the measured text.
                            var labelRect = new _xx__xxx__xx_xx____xx(x - 1f, textY - 1f,
                                textSize._xx_xx_xx_xxxxxx_x__x__x + 2f,
                                textSize._x___x_xx_x_xx____x__xx_ - 1f);

                            if (showFullLabels)
                                canvas.__x__x___x_x_xxx_xx_xx(labelRect, 2f, 0f)
                                    .___xxxx_xx____xx__xx_xx(labelRect, 0f, __xx____x____xxxx_____xx._x_xxx_x_____x___xx_x__.None)
                                    ._xx__xxx____x__x__xxxx_(
                                        _x_x__xx__x__xx__x_xxx_x
                                            .___xxx_______x_x__xxx___<_xxxxx__x_xx_xx__x_____x.__xx_________x_x__x_x>()
                                            .____xx__x_xx_x__xx_x_xx_(this, link))
                                    ._xxx_xxx___xx_xxx_xx__(layer);
                            else
                                canvas.__x__x___x_x_xxx_xx_xx(labelRect, 2f, 0f)._xxx__xx_xxxxxxx_xxx__(layer);

                            canvas._x_x_xx____x__x__xx____x = link.___xx___xx_____xxxx_x_x_.HasValue
                                ? __xx____x____xxxx_____xx.__x_x__x_x_xx__xx_xxx_x_.__xxx___xxxx_xxxxxx_xxx(effectiveAlpha,
                                    link.___xx___xx_____xxxx_x_x_.Value)
                                : textColor;

                            canvas.______xxx_x_x_xxxx__x___(new _xxxx____x_xxx___xx_xxxx(x, textY - 1f),
                                ___x___xx_xx_xxxx_xxx__x, fontSize, text, angle)._xxx__xx_xxxxxxx_xxx__(layer);
                        }

                        x += textSize._xx_xx_xx_xxxxxx_x__x__x;
                        lastHadLabel = true;
                    }
                    else
                    {
                        // An empty label draws nothing and adds no width. It clears lastHadLabel,
                        // so the next icon gets no gap, but it still counts toward drawnCount.
                        lastHadLabel = false;
                    }

                    drawnCount++;
                }
            }

            // Width is measured from start, not from bounds, so the leading margin is not
            // included.
            return x - start;
        }
    }
}
