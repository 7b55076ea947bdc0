/*
 * Lays out and draws a node's text label and its image on a drawing surface. DrawLabel picks the
 * label text by blending a short and a long form with an expansion factor and centres it beside
 * the icon. When the label is fully expanded, wrapping is on and the text overruns the surface,
 * DrawLabel breaks it into greedy word-wrapped lines pulled back inside the margins. The first
 * DrawImage overload picks which of two images to draw; the second sets the shared image and
 * preview rectangles, then draws. GetPreviewBounds centres on the image rectangle field, so
 * GetImageBounds must run first.
 */
using System;
using System.Collections.Generic;
using CoreFx.System.Drawing;
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____
{
    public partial class _x_x___x__xxxx____xxxx
    {
        /// <summary>
        /// Returns the label's size in unscaled units and reports through offset how far a wrapped
        /// label was moved to stay on the surface. The returned width and height come from fields
        /// and fontSize, not from the drawn pixels. The wrapped path returns early with the
        /// measured block size.
        /// </summary>
        private SizeF DrawLabel(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ labelMode, out PointF offset, float expansion, PointF origin, float fontSize, float layoutWidth, PointF fixedPosition, float centerX, float centerY, float scale, float zoom, float iconWidth, int layer, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ textColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ shadowColor, bool wrap = false)
        {
            graphics._xx_x___xx__xx_xxx__x_x = textColor;
            // An out parameter must be assigned on every path; it stays (0,0) unless the wrapped
            // branch moves the label.
            offset = new CoreFx.System.Drawing.PointF(0f, 0f);
            // collapse and expansion always sum to 1 and weight the two forms, e.g. expansion 0.25
            // gives collapse 0.75.
            float collapse = 1f - expansion;
            float blendedWidth = 1f;
            float width = 0f;
            float lineHeight = 0f;
            // A short form exists only when the field differs from the value computed from the
            // other field and that value is not empty.
            bool hasShortName = _x_xx______xx_x_xx__x_x != WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(_xxxx__x__xxx_x______x_) && WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx.__x_xxx_x_x_x__xx_____x_(_xxxx__x__xxx_x______x_) != "";
            string text = _xxxxxx_xxxx_x_x___x__;
            float direction;
            PointF position;
            float rightLimit, leftLimit, bottomLimit;
            bool clippedLeft;
            float leftOverflow;
            // Blending only happens when the two texts differ in length; when the lengths are
            // equal the label keeps the second field unchanged.
            if (__x___xxxxxxxx__xxxx__x_.Length != _xxxxxx_xxxx_x_x___x__.Length)
            {
                string longerText = __x___xxxxxxxx__xxxx__x_.Length > _xxxxxx_xxxx_x_x___x__.Length ? __x___xxxxxxxx__xxxx__x_ : _xxxxxx_xxxx_x_x___x__;
                // Linear interpolation between the two width fields: at expansion 0 it equals the
                // first, at 1 the second.
                blendedWidth = __x_x___xx_x___xxx____xx * collapse + __x___xx_xxxxx__xx__xx * expansion;
                // Blended character count, e.g. lengths 4 and 20 at expansion 0.5 give 4·0.5 +
                // 20·0.5 = 12.
                float blendedLength = __x___xxxxxxxx__xxxx__x_.Length * collapse + _xxxxxx_xxxx_x_x___x__.Length * expansion;
                if (hasShortName)
                {
                    int shortLength = _x_xx______xx_x_xx__x_x.Length;
                    // The short form is cut to the blended count, clamped to between 0 and its own
                    // length: 12 on a 5-character short form keeps all 5, and 2.7 keeps 2.
                    text = _x_xx______xx_x_xx__x_x.Substring(0, System.Math.Min(shortLength, System.Math.Max(0, (int)blendedLength)));
                }
                else
                {
                    // Three characters are held back from the count below for the appended suffix,
                    // so the count is raised to at least 3 first.
                    if (blendedLength < 3f)
                    {
                        blendedLength = 3f;
                    }
                    // The returned count is used directly as a Substring length, so it has to stay
                    // within the longer text's length.
                    int fitLength = graphics._xxxx_xx__x__xx___x__x_._xx__x__x__xxx_x_xx__xxx(longerText, System.Math.Max(0, (int)(blendedLength - 3f)));
                    text = longerText.Substring(0, fitLength);
                    text += WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__.__x__x_xxx__xx_xx_xxxxx.__xxx_x_xxx__xxxx_xx__xx;
                }
            }
            // The chosen text goes through the conversion call before the width is decided, so the
            // comparison below sees the converted text.
            text = WelreLio._x_x_xxx__xx__x_xxx_x___.____x__x__x___x_xx____xx._xx_xx_xxx__xxx_x_(text);
            width = __x___xx_xxxxx__xx__xx;
            // A shortened or blended text uses the interpolated width. The unchanged full text
            // instead scales the second width by the blended field ratio, which equals that width
            // exactly at expansion 1.
            if (text != _xxxxxx_xxxx_x_x___x__)
            {
                width = blendedWidth;
            }
            else
            {
                width = __x___xx_xxxxx__xx__xx * ((collapse * ___x_xx__xxx_xxx_x____xx + expansion * __x__xx_xxx_xxxxx_x_xx_x) / __x__xx_xxx_xxxxx_x_xx_x);
            }
            // Line height scales with fontSize relative to the base font field, e.g. fontSize
            // equal to that field keeps the field's height.
            lineHeight = _x__x___x__xx_x____x__x * fontSize / __x__xx_xxx_xxxxx_x_xx_x;
            // The sign chooses which side of the centre the icon allowance goes, matching the sign
            // used in GetImageBounds.
            direction = -1f;
            if (_xxx_xx______x____xxxxx_)
            {
                direction = 1f;
            }
            // Centres the label on (centerX, centerY) and shifts it by half the icon allowance.
            // For example, with zoom and scale 1, width 100, iconWidth 20, direction 1 and the
            // multiplying field 1, X = centerX − 60.
            position = new CoreFx.System.Drawing.PointF(centerX - zoom * (scale * width + direction * scale * iconWidth * _x_x_xxxxx_x___x_x_x_xx_) / 2f, centerY - zoom * scale * lineHeight / 2f);
            // Horizontal limits are margins of the same product inset from each side of the
            // surface; they bound the wrapped layout below.
            rightLimit = graphics._x___xxxxxx_xxx_xx__x_xx - _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * _____x__x______x___x___;
            leftLimit = _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * _____x__x______x___x___;
            bottomLimit = graphics._xxxx_x__xx___x_x__x_xx_;
            // The bottom margin depends on the runtime type of that object: one type uses the same
            // factor, any other uses 1.4.
            if (_xx_x___xxx_x_xxxx____xx is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______)
            {
                bottomLimit -= _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * _____x__x______x___x___;
            }
            else
            {
                bottomLimit -= _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * 1.4f;
            }
            clippedLeft = false;
            leftOverflow = 0f;
            // Wrapping is only considered once expansion reaches the threshold field; below it the
            // blended text is drawn as a single line.
            if (expansion >= __x___xxxx_x___xxx_xx__)
            {
                text = _xxxxxx_xxxx_x_x___x__;
                if (wrap)
                {
                    // Records how far the centred label starts left of the left limit; clippedLeft
                    // then selects the rightward shift later.
                    if (position.X < leftLimit)
                    {
                        leftOverflow = leftLimit - position.X;
                        clippedLeft = true;
                    }
                    float fullWidth = __xxxxx___xx____xx___.Width;
                    // Wraps if the label starts left of the limit, or if the full text would pass
                    // the surface width and this object is not of the excluded type. The
                    // non-short-circuit | evaluates both sides.
                    if ((!(this is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx) && position.X + fullWidth > graphics._x___xxxxxx_xxx_xx__x_xx) | clippedLeft)
                    {
                        float wrapWidth;
                        Queue<string> words;
                        string line;
                        float lineWidth;
                        List<string> lines;
                        float maxLineWidth;
                        SizeF wrappedSize;
                        SizeF fullSize = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(____xx_xxxxxxxx__xx_xx, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x);
                        wrapWidth = fullSize.Width;
                        // Starts from the full text width and trims it so the block ends at the
                        // right limit. The left overflow is then taken off too, since the block
                        // will be moved right by that amount.
                        if (position.X + wrapWidth > rightLimit)
                        {
                            wrapWidth = rightLimit - position.X;
                        }
                        if (clippedLeft)
                        {
                            wrapWidth -= leftOverflow;
                        }
                        // The wrap width never drops below three margins, e.g. a margin of 8
                        // forces at least 24 even when the label starts past the right limit.
                        wrapWidth = System.Math.Max(_xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * 3f, wrapWidth);
                        // Splitting on single spaces means runs of spaces yield empty words, which
                        // are still joined with the separator.
                        words = new Queue<string>(_x_x__x__xxx_x______xx_x.Split(' '));
                        line = "";
                        lineWidth = 0f;
                        lines = new List<string>();
                        maxLineWidth = 0f;
                        // Greedy fill: each word is appended while the candidate still fits the
                        // wrap width, otherwise the current line is closed and the word starts the
                        // next one.
                        while (true)
                        {
                            string word, candidate;
                            SizeF candidateSize;
                            if (words.Count < 1)
                            {
                                // Once the words run out, a non-empty pending line is measured and
                                // added; an empty one just ends the loop.
                                if (!(line != ""))
                                {
                                    break;
                                }
                                SizeF lastSize = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(line, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x);
                                maxLineWidth = System.Math.Max(System.Math.Max(maxLineWidth, lineWidth), lastSize.Width);
                                lines.Add(line);
                                break;
                            }
                            word = words.Dequeue();
                            // The separator comes from the call on the first argument and is only
                            // inserted between words, never before the first word of a line.
                            candidate = line + (line == "" ? word : ____x__x__x_x____x__x_x_("?", "\u008D\u0008V3") + word);
                            candidateSize = graphics._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(candidate, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x);
                            // The line != "" test keeps a single word wider than the wrap width on
                            // its own line rather than looping forever.
                            if (candidateSize.Width > wrapWidth && line != "")
                            {
                                maxLineWidth = System.Math.Max(maxLineWidth, lineWidth);
                                lines.Add(line);
                                line = word;
                            }
                            else
                            {
                                line = candidate;
                                lineWidth = candidateSize.Width;
                            }
                        }
                        // On this side the block is widened by three quarters of a margin and to
                        // at least the distance from the left limit to that rectangle's right
                        // edge, less the icon width.
                        if (_xxx_xx______x____xxxxx_)
                        {
                            maxLineWidth += 0.75f * _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_;
                            float minWidth = __xx_x__xx_xx_xx___x___x.Right + origin.X - leftLimit;
                            minWidth -= iconWidth;
                            maxLineWidth = System.Math.Max(maxLineWidth, minWidth);
                        }
                        // Height is line count times the unscaled line height, e.g. 3 lines of 14
                        // give 42.
                        wrappedSize = new CoreFx.System.Drawing.SizeF(maxLineWidth, lines.Count * lineHeight);
                        // Shifts are clamped to zero or less, so the block is only pulled left or
                        // up to fit the right and bottom limits, never pushed the other way. For
                        // example, a right edge 30 past the limit gives shiftX −30.
                        if (!clippedLeft)
                        {
                            float right = position.X + wrappedSize.Width;
                            float bottom = position.Y + wrappedSize.Height;
                            float shiftX = rightLimit - right;
                            float shiftY = bottomLimit - bottom;
                            if (shiftX > 0f)
                            {
                                shiftX = 0f;
                            }
                            if (shiftY > 0f)
                            {
                                shiftY = 0f;
                            }
                            offset = new CoreFx.System.Drawing.PointF(shiftX, shiftY);
                            position = new CoreFx.System.Drawing.PointF(position.X + shiftX, position.Y + shiftY);
                            __x_xxx_xx___xx_xx__xx_x = position;
                        }
                        else
                        {
                            // Here shiftX is the negative left overflow, e.g. X −30 with limit 10
                            // gives −40. Subtracting it moves the block to X 10 and reports +40 in
                            // offset.
                            float left = position.X;
                            float bottom = position.Y + wrappedSize.Height;
                            float shiftX = left - leftLimit;
                            float shiftY = bottomLimit - bottom;
                            if (shiftX > 0f)
                            {
                                shiftX = 0f;
                            }
                            if (shiftY > 0f)
                            {
                                shiftY = 0f;
                            }
                            offset = new CoreFx.System.Drawing.PointF(-shiftX, shiftY);
                            position = new CoreFx.System.Drawing.PointF(position.X - shiftX, position.Y + shiftY);
                            __x_xxx_xx___xx_xx__xx_x = position;
                        }
                        // Each line is drawn at the current position, with its shadow copy offset
                        // by the same field on both axes one layer lower. The position then steps
                        // down one line height.
                        foreach (string wrappedLine in lines)
                        {
                            graphics._xx_x___xx__xx_xxx__x_x = textColor;
                            graphics._x_x____xxx__x_x__x_xx_x(position, _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x, wrappedLine, layoutWidth).__xx_x____x__xxxxxx__xx(layer);
                            if (___x_xxxx_x__x___xx__x__._____x______x_xxxx______)
                            {
                                graphics._xx_x___xx__xx_xxx__x_x = shadowColor;
                                graphics._x_x____xxx__x_x__x_xx_x(WelreLio._x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x___xxx_xx_x_____xx(position, _x_x__x_x__xx__x_xxx_x__, _x_x__x_x__xx__x_xxx_x__), _xx_xxxxxx_x_xxx_xx___, __x__xx_xxx_xxxxx_x_xx_x, wrappedLine, layoutWidth).__xx_x____x__xxxxxx__xx(layer - 1);
                            }
                            position = new CoreFx.System.Drawing.PointF(position.X, position.Y + lineHeight);
                        }
                        return wrappedSize;
                    }
                    // The text fits without wrapping, so the full text and its full measured width
                    // are used.
                    text = _x_x__x__xxx_x______xx_x;
                    width = fullWidth;
                }
            }
            // A fixed position replaces the computed one only when both coordinates are non-zero,
            // so a point lying on either axis is treated as unset.
            if (fixedPosition.X != 0f && fixedPosition.Y != 0f)
            {
                position = fixedPosition;
            }
            // Drawing is skipped only in the one label mode, and only when wrap is false;
            // otherwise the single line and its optional shadow are drawn.
            if (!(labelMode == _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_) | wrap)
            {
                __x_xxx_xx___xx_xx__xx_x = position;
                graphics._xx_x___xx__xx_xxx__x_x = textColor;
                graphics._x_x____xxx__x_x__x_xx_x(position, _xx_xxxxxx_x_xxx_xx___, fontSize * scale * zoom, text, layoutWidth).__xx_x____x__xxxxxx__xx(layer);
                if (___x_xxxx_x__x___xx__x__._____x______x_xxxx______)
                {
                    graphics._xx_x___xx__xx_xxx__x_x = shadowColor;
                    graphics._x_x____xxx__x_x__x_xx_x(WelreLio._x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x___xxx_xx_x_____xx(position, _x_x__x_x__xx__x_xxx_x__, _x_x__x_x__xx__x_xxx_x__), _xx_xxxxxx_x_xxx_xx___, fontSize * scale * zoom, text, layoutWidth).__xx_x____x__xxxxxx__xx(layer - 1);
                }
            }
            return new CoreFx.System.Drawing.SizeF(width, lineHeight);
        }
        /// <summary>
        /// Returns early while the flag is set. Tries the first image and, if it is not ready,
        /// makes a call on it before trying the second image. When neither is ready nothing is
        /// drawn this time.
        /// </summary>
        private void DrawImage(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, SizeF nodeSize, int overlayLayer, float x, float y, float scale, float zoom, float iconWidth, int imageLayer, bool dimmed, bool forceOpaque, bool circular = false)
        {
            if (___xxx_xx_x_x_xxx_xxxxxx.____xx_x_xx_x_x__x_xxx_x._xxx_xx_xxxxx_x_xx__x__x)
            {
                return;
            }
            // Alpha is halved to 127 when the field is set, unless forceOpaque overrides it.
            int alpha = __x__x_xx_x_xxxx_xx___ && !forceOpaque ? 127 : 255;
            if (graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.__xx__x_x_x_xxxxxx_x__x_(___xxx_xx_x_x_xxx_xxxxxx.____xx_x_xx_x_x__x_xxx_x))
            {
                DrawImage(___xxx_xx_x_x_xxx_xxxxxx.____xx_x_xx_x_x__x_xxx_x, graphics, dimmed, ___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue, nodeSize, alpha, overlayLayer, x, y, scale, zoom, iconWidth, imageLayer, circular);
                return;
            }
            graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._____xxxx_xxxxxxx_xx_xx(___xxx_xx_x_x_xxx_xxxxxx.____xx_x_xx_x_x__x_xxx_x);
            if (graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.__xx__x_x_x_xxxxxx_x__x_(_x_x____x__xx_____xxx_x_))
            {
                DrawImage(_x_x____x__xx_____xxx_x_, graphics, dimmed, ___xxx_xx_x_x_xxx_xxxxxx.ForgottenDateTime.HasValue, nodeSize, alpha, overlayLayer, x, y, scale, zoom, iconWidth, imageLayer, circular);
                return;
            }
            graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._____xxxx_xxxxxxx_xx_xx(_x_x____x__xx_____xxx_x_);
        }
        /// <summary>
        /// Order matters here: the image rectangle field is set before GetPreviewBounds reads it.
        /// The badge rectangle reuses the image layout with a square 10×10 size.
        /// </summary>
        private void DrawImage(_x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x image, _x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, bool dimmed, bool forgotten, SizeF nodeSize, int alpha, int overlayLayer, float x, float y, float scale, float zoom, float iconWidth, int imageLayer, bool circular)
        {
            SizeF imageSize = graphics._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._x____x_xx__x__x__xxx_x(image);
            ___xx_xxx_x_xx_x__xx__x_ = GetImageBounds(graphics, imageSize, nodeSize, x, y, scale, zoom, iconWidth);
            _xxx__x__x_x_xx__x__xxx = GetPreviewBounds(graphics, imageSize);
            // A square size makes GetImageBounds return a square with sides equal to the full icon
            // diameter, whatever the image's shape.
            RectangleF badgeBounds = GetImageBounds(graphics, new SizeF(10f, 10f), nodeSize, x, y, scale, zoom, iconWidth);
            // Alpha is scaled by the factor field, then halved for each of dimmed and forgotten,
            // e.g. 255 at factor 1 with both set becomes 127 then 63 through integer division.
            alpha = (int)(__xxx____xx_xx_xxx__xxxx.__x_x______xxx_x__xx_x * alpha);
            if (dimmed)
            {
                alpha /= 2;
            }
            if (forgotten)
            {
                alpha /= 2;
            }
            graphics._xx_x___xx__xx_xxx__x_x = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
            // When this condition holds, the alpha-based colour set just above is replaced
            // entirely.
            if (__x_xx_x_x___x_______())
            {
                graphics._xx_x___xx__xx_xxx__x_x = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
            }
            WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x drawing = graphics.__xxxxx__x__x_xx___xxxx(image, ___xx_xxx_x_xx_x__xx__x_, false);
            // The circular path draws into a square centred on the image rectangle with its larger
            // side, so a 20×10 image gets a 20×20 square.
            if (!circular)
            {
                drawing.__xx_x____x__xxxxxx__xx(imageLayer);
            }
            else
            {
                PointF center = WelreLio._x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x_xxx____xx__xx__xxx(___xx_xxx_x_xx_x__xx__x_);
                float diameter = System.Math.Max(___xx_xxx_x_xx_x__xx__x_.Width, ___xx_xxx_x_xx_x__xx__x_.Height);
                drawing.____x__xx___xx__x___xxx(new RectangleF(center.X - diameter / 2f, center.Y - diameter / 2f, diameter, diameter), 0f, default(_x__x_xxxxx__xxx_xx.InteractionKind)).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__xxxx__x_xx__xx_x___x_>()._xxx_____x_xxxxxxxx_xx__(this))._xx_x_xxx__x_x__x__x_x_(imageLayer);
            }
            _x__x___x_x_x_xx_x____(graphics, false, badgeBounds, ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.____x_xx_xxx_xx_xxxxx___, 20);
            __x___xx_xx____xxx_xxx_x(graphics, badgeBounds, overlayLayer, 20);
            // This call runs after the image and both badge overlays have been drawn.
            __xxx____xx_xx_xxx__xxxx._xxx____x_x__xx___x_xx_(3f);
        }
        /// <summary>
        /// Centres a square of side scale·zoom·iconWidth beside the node and fits the image inside
        /// it with its aspect ratio kept. For example, a 200×100 image with radius 10 gives a 20×10
        /// rectangle.
        /// </summary>
        private RectangleF GetImageBounds(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, SizeF imageSize, SizeF nodeSize, float x, float y, float scale, float zoom, float iconWidth)
        {
            float centerX;
            float direction = -1f;
            if (_xxx_xx______x____xxxxx_)
            {
                direction = 1f;
            }
            // When this flag is set the offset ignores direction and always goes right of the
            // node's x.
            if (_____x__xxx__xx__x____x)
            {
                centerX = x + scale * zoom * nodeSize.Width / 2f + scale * iconWidth * zoom / 4f;
            }
            else
            {
                centerX = x + direction * scale * zoom * (nodeSize.Width - 0.35f * graphics._xxxxxxx_x__x__xx_xx_xx) / 2f + direction * scale * iconWidth * zoom / 4f;
            }
            PointF center = new CoreFx.System.Drawing.PointF(centerX, y);
            // The computed centre passes through this call before the rectangle is built around
            // it.
            center = __xx__x_x_x_xxx_x___x_xx(center);
            float radius = scale * zoom * iconWidth / 2f;
            float width = 0f;
            float height = 0f;
            // The longer image side fills the diameter, and the other side scales down by the
            // aspect ratio.
            if (imageSize.Width / imageSize.Height > 1f)
            {
                width = radius * 2f;
                height = width * imageSize.Height / imageSize.Width;
            }
            else
            {
                height = radius * 2f;
                width = height * imageSize.Width / imageSize.Height;
            }
            return new CoreFx.System.Drawing.RectangleF(center.X - width / 2f, center.Y - height / 2f, width, height);
        }
        /// <summary>
        /// Fits the image to the surface, never larger than its natural size and never smaller than
        /// the image rectangle. The result is centred on that rectangle and moved to stay on
        /// screen. For example, on an 800×600 surface a 1600×800 image is wider in ratio (2 &gt;
        /// 1.33), giving 800×400.
        /// </summary>
        private RectangleF GetPreviewBounds(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, SizeF imageSize)
        {
            PointF center = WelreLio._x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x_xxx____xx__xx__xxx(___xx_xxx_x_xx_x__xx__x_);
            float width = 0f;
            float height = 0f;
            if (imageSize.Width / imageSize.Height > graphics._x___xxxxxx_xxx_xx__x_xx / graphics._xxxx_x__xx___x_x__x_xx_)
            {
                width = System.Math.Min(graphics._x___xxxxxx_xxx_xx__x_xx, imageSize.Width);
                height = width * imageSize.Height / imageSize.Width;
            }
            else
            {
                height = System.Math.Min(graphics._xxxx_x__xx___x_x__x_xx_, imageSize.Height);
                width = height * imageSize.Width / imageSize.Height;
            }
            // If the fitted size is smaller than the image rectangle in either dimension, the
            // rectangle's size is used as is.
            if (width < ___xx_xxx_x_xx_x__xx__x_.Width || height < ___xx_xxx_x_xx_x__xx__x_.Height)
            {
                width = ___xx_xxx_x_xx_x__xx__x_.Width;
                height = ___xx_xxx_x_xx_x__xx__x_.Height;
            }
            RectangleF bounds = new CoreFx.System.Drawing.RectangleF(center.X - width / 2f, center.Y - height / 2f, width, height);
            float shiftX = 0f;
            float shiftY = 0f;
            // The right and bottom checks run after the left and top ones, so for a preview larger
            // than the surface the right or bottom shift wins.
            if (bounds.Left < 0f)
            {
                shiftX = -bounds.Left;
            }
            if (bounds.Right > graphics._x___xxxxxx_xxx_xx__x_xx)
            {
                shiftX = graphics._x___xxxxxx_xxx_xx__x_xx - bounds.Right;
            }
            if (bounds.Top < 0f)
            {
                shiftY = -bounds.Top;
            }
            if (bounds.Bottom > graphics._xxxx_x__xx___x_x__x_xx_)
            {
                shiftY = graphics._xxxx_x__xx___x_x__x_xx_ - bounds.Bottom;
            }
            bounds = WelreLio._x__x_xxxxx__xxx_xx.__x_____x_x_xx_xx__x__xx.___x___xxx_xx_x_____xx(bounds, new CoreFx.System.Drawing.PointF(shiftX, shiftY));
            return bounds;
        }
        /// <summary>
        /// Stores a preview rectangle in another field, centred on the image rectangle that the
        /// last image draw left in place.
        /// </summary>
        public void _x__x__xx__xx_x_xxx__xxx(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x graphics, SizeF imageSize)
        {
            __x__x__xx_x___x_xx_x_xx = GetPreviewBounds(graphics, imageSize);
        }
    }
}
