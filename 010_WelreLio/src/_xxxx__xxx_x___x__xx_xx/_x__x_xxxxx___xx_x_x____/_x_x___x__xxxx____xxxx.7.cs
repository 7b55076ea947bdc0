/*
 * Draws per-entity decorations on a canvas: an outline path picked by a shape value, a row of
 * badge icons beside a point field, a small icon in a corner, and a count label with an outline.
 * Images are looked up by cache keys built from an icon, a size field, the entity's BrainId and a
 * fixed kind value. When a key is not ready in the canvas image cache, it is requested and that
 * draw is skipped, so the image shows up on a later frame. Each badge that passes its early return
 * bumps a shared index field, which moves the next badge one icon width along.
 */
namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____
{
    public partial class _x_x___x__xxxx____xxxx
    {
        /// <summary>
        /// Builds the outline path for bounds. Shape value 2 calls the canvas path method with size
        /// * 0.6, shape value 4 builds a polygon, and any other value uses size * 0.2. With size 10
        /// those give 6, a cut of 4, and 2.
        /// </summary>
        private WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x ____xx__x_x_x_xx___x_x_x(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, CoreFx.System.Drawing.RectangleF bounds, float thickness, float size, WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x shape)
        {
            WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x path;
            if (shape == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x)2)
            {
                path = canvas._x__xx_x_x__xx_x_xx_____(bounds, size * 0.6f, thickness);
            }
            else if (shape == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x)4)
            {
                // The cut is the length taken off each clipped corner. With size 10 it is 4 units
                // along each edge. This branch does not use thickness.
                float cut = size * 0.4f;
                // Goes clockwise from the left edge and clips only the top-left and bottom-right
                // corners. The points are (Left, Top+cut), (Left+cut, Top), (Right, Top), (Right,
                // Bottom-cut), (Right-cut, Bottom) and (Left, Bottom). It then repeats the first
                // point and closes the figure.
                path = canvas.__x_xxx_x_x_____x__xx___(WelreLio._x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x._x__x_____xx____x_x____().__x____x_xxxx_x_____x_x(bounds.Left, bounds.Top + cut).__xx_x_______x_____x_xx(bounds.Left + cut, bounds.Top).__xx_x_______x_____x_xx(bounds.Right, bounds.Top).__xx_x_______x_____x_xx(bounds.Right, bounds.Bottom - cut).__xx_x_______x_____x_xx(bounds.Right - cut, bounds.Bottom).__xx_x_______x_____x_xx(bounds.Left, bounds.Bottom).__xx_x_______x_____x_xx(bounds.Left, bounds.Top + cut)._x___xxx_xx_xx_x__x___x_());
            }
            else
            {
                path = canvas._x__xx_x_x__xx_x_xx_____(bounds, size * 0.2f, thickness);
            }
            return path;
        }

        private WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__x_xxx____x_xx_xx__xx_x _xx_x_x__x_xxx__xxxx()
        {
            // Gets the service of the named type from the shared field and passes it the entity Id
            // together with this instance.
            return _xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._x_x_xx_x___xxxxxxx__>()._xx__xxx____x_xxxx__(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id, this);
        }

        /// <summary>
        /// Returns the left edge of the badge row, measured from the point field's X. Left-side
        /// placement subtracts the offset field and the height. Right-side placement adds the
        /// height. With X 100, offset 30 and height 12, left gives 58 and right gives 112.
        /// </summary>
        private float _x_x_xxx____xx_x____x__x(CoreFx.System.Drawing.RectangleF bounds)
        {
            CoreFx.System.Drawing.PointF anchor = __________x_x_x__xx__xx;
            float height = bounds.Height;
            // The three flags are checked in order, so an earlier flag wins when several are set.
            if (___x_x_x__xxx__xx_x_xx)
            {
                return anchor.X - ___x___x__x_x___xxxx_xx_ - height;
            }
            else if (_xxx_xx______x____xxxxx_)
            {
                return anchor.X + height;
            }
            else if (_x__x__x___x___xxx_____)
            {
                // Under the third flag, only enum values 2 and 3 place the row on the left. Every
                // other value places it on the right.
                if (___x_xxxx_xx__x___x_xx == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_)2 || ___x_xxxx_xx__x___x_xx == (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_)3)
                {
                    return anchor.X - ___x___x__x_x___xxxx_xx_ - height;
                }
                else
                {
                    return anchor.X + height;
                }
            }
            else
            {
                // With no flag set, the row goes to the right, as it does for the second flag.
                return anchor.X + height;
            }
        }

        /// <summary>
        /// Draws one badge of the given kind at the next slot in the row. The slot's X is the row
        /// start plus the index field times the icon size. After drawing, or after requesting an
        /// image that was not loaded, the index goes up by one. The early return leaves it
        /// unchanged.
        /// </summary>
        private void ____xx_x__x_x_x_x__x_(_x__x_x______x_x_xx_x badgeKind, WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, CoreFx.System.Drawing.RectangleF bounds, int alpha, _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ mode)
        {
            WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___ icon;
            switch (badgeKind)
            {
                case _x__x_x______x_x_xx_x.___x_x___x___x_x_xxx_x:
                {
                    icon = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___.___xx_xxx___xxx____x_x_; break;
                }
                case _x__x_x______x_x_xx_x._xxx_xx_x_xxxx__x_xx____:
                {
                    icon = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___._____x_x_x____x___x__x__; break;
                }
                case _x__x_x______x_x_xx_x._xxxxxxx_x_x_____xxx:
                {
                    icon = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___._xx__x__xx__x__xxxxxxx_x; break;
                }
                // A badge kind outside the three handled cases throws, and the message ends with
                // the kind's name.
                default: throw new System.Exception(____x__x__x_x____x__x_x_("fT$0?3>\u0010\u000E\u0016YééêüÿÂÞÞÊö¥¢º\u008F\u009B\u0099\u0095×", "") + $"{badgeKind}");
            }
            WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x
                image;
            float
                iconSize;
            CoreFx.System.Drawing.RectangleF
                iconRect;
            WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x
                key;
            // Starts from default so that any key field not set below has its default value. Equal
            // keys must match the cache lookups used elsewhere in this class.
            key = default(WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x);
            key.__x___x_xxxxx_x__x___x = icon;
            key.___x_x_xx_xxx_xx____x___ = _xxx_x___x___xxx_xxx_xx;
            key._xx__x__x_xxxxxxxx___xxx = ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx)___xxx_xx_x_x_xxx_xxxxxx).BrainId;
            key.___x___x__xxxxxx__x__ = (WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__x___x__xxxxx__xxx_x)1;
            image = key;
            // If the shared field is of that type, only the named mode draws badges. The return
            // comes before the index increment, so a skipped badge does not take a slot.
            if ((object)_xx_x___xxx_x_xxxx____xx is WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x_xx_x_xxxx_xxxx______ && mode != _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_.___x_x_x_x___xx__xx_)
            {
                return;
            }
            iconSize = bounds.Height * _x__xx_xx__x__xx__;
            // The Y position sets the icon's bottom edge relative to bounds.Bottom, using a factor
            // of the icon size. The X position is the row start plus the index times the icon
            // size. With a row start of 58, index 2 and icon size 10, X is 78.
            iconRect = new CoreFx.System.Drawing.RectangleF(_x_x_xxx____xx_x____x__x(bounds) + _x_x_xx_x_xx__x__x____ * iconSize, bounds.Bottom - iconSize * _____x__x______x___x___, iconSize, iconSize);
            canvas._xx_x___xx__xx_xxx__x_x = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
            // A key that is not ready is only requested, and nothing is drawn this frame. The
            // index still goes up below, so later badges keep their positions.
            if (!canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.__xx__x_x_x_xxxxxx_x__x_(image))
            {
                canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._____xxxx_xxxxxxx_xx_xx(image);
            }
            else if (badgeKind == _x__x_x______x_x_xx_x._xxx_xx_x_xxxx__x_xx____)
            {
                // Only this badge kind also gets an object from the named service attached to it.
                // All kinds are drawn on layer 20.
                canvas.__xxxxx__x__x_xx___xxxx(image, iconRect, false).____x__xx___xx__x___xxx(iconRect, 0f, (WelreLio._x__x_xxxxx__xxx_xx.InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx.__xx_x_x_xxxxxx_xxx__x__>()._xx___x___xxx_x_x___x_x(this))._xx_x_xxx__x_x__x__x_x_(20);
                // When the entity Id passes this check, the badge gets a frame and a preview image
                // on layer 21, which sits above the badge.
                if (___x_xxxx_x__x___xx__x__._x___x_x__xxxx_xxxxx_xx.__x__xxx__xxxx_xx_xx_x_(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id))
                {
                    canvas.__x__x_xx_x_xxxx___xx_xx = 1f;
                    canvas._x___x_x_x______x_______ = _xx___x__x_x____xx_x_xxx.___x_xxx_x_xx_______x_;
                    canvas._xx_x___xx__xx_xxx__x_x = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
                    // Draws the frame outline around the icon rectangle before the preview is
                    // placed.
                    canvas._x__xx_x_x__xx_x_xx_____(iconRect, 1f, 0f).__xx_x____x__xxxxxx__xx(21);
                    int
                        imageWidth,
                        imageHeight;
                    string
                        imagePath;
                    bool
                        reload;
                    // The lookup returns the preview path and its pixel size. An empty or null
                    // path means there is no preview, and the rest is skipped.
                    imagePath = ___x_xxxx_x__x___xx__x__._x___xx__x__x_x_xx_xx_.___x_x__xx_xxxx__xx_x_(((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.EntityBase)___xxx_xx_x_x_xxx_xxxxxx).Id, out imageWidth, out imageHeight, out reload);
                    if (!string.IsNullOrEmpty(imagePath))
                    {
                        if (reload)
                        {
                            // When reload is set, the path is first passed to the cache's other
                            // method, and then the key is built and checked again below.
                            canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.___xx______xxxx_x_x_x(imagePath);
                        }
                        key = default(WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x);
                        // The preview key is built from the image path and its own pixel size
                        // instead of the badge icon. The BrainId and kind value stay the same, so
                        // it is cached separately from the badge.
                        key.__x___x_xxxxx_x__x___x = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___.___xxx_____x__xxxxxxxx(new string[]{imagePath});
                        key.___x_x_xx_xxx_xx____x___ = new CoreFx.System.Drawing.SizeF((float)imageWidth, (float)imageHeight);
                        key._xx__x__x_xxxxxxxx___xxx = ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx)___xxx_xx_x_x_xxx_xxxxxx).BrainId;
                        key.___x___x__xxxxxx__x__ = (WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__x___x__xxxxx__xxx_x)1;
                        WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x
                            preview = key;
                        if (!canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.__xx__x_x_x_xxxxxx_x__x_(preview))
                        {
                            canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._____xxxx_xxxxxxx_xx_xx(preview);
                        }
                        else
                        {
                            CoreFx.System.Drawing.RectangleF
                                previewRect = new CoreFx.System.Drawing.RectangleF(iconRect.X, iconRect.Bottom, (float)(imageWidth / 2), (float)(imageHeight / 2));
                            // Moves the preview left so that it fits inside the canvas rectangle.
                            // For example, a canvas Right of 800 and a preview spanning 700 to 850
                            // moves X to 650.
                            if (canvas._xxxx____x_xxxx_xx___xxx.Right < previewRect.Right)
                            {
                                previewRect.X = previewRect.X - (previewRect.Right - canvas._xxxx____x_xxxx_xx___xxx.Right);
                            }
                            if (canvas._xxxx____x_xxxx_xx___xxx.Bottom < previewRect.Bottom)
                            {
                                previewRect.Y = previewRect.Y - (previewRect.Bottom - canvas._xxxx____x_xxxx_xx___xxx.Bottom);
                            }
                            // The left and top clamps run after the right and bottom shifts. So
                            // when a preview is larger than the canvas, its top-left corner stays
                            // in view and the far side overflows.
                            if (canvas._xxxx____x_xxxx_xx___xxx.X > previewRect.X)
                            {
                                previewRect.X = canvas._xxxx____x_xxxx_xx___xxx.X;
                            }
                            if (canvas._xxxx____x_xxxx_xx___xxx.Y > previewRect.Y)
                            {
                                previewRect.Y = canvas._xxxx____x_xxxx_xx___xxx.Y;
                            }
                            // The frame drawing above changed the colour, so the alpha colour is
                            // set again before the preview is drawn.
                            canvas._xx_x___xx__xx_xxx__x_x = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
                            canvas.__xxxxx__x__x_xx___xxxx(preview, previewRect, false).__xx_x____x__xxxxxx__xx(21);
                        }
                    }
                }
            }
            else
            {
                // The other badge kinds get only the image and its interaction region, with no
                // object attached.
                canvas.__xxxxx__x__x_xx___xxxx(image, iconRect, false).____x__xx___xx__x___xxx(iconRect, 0f, (WelreLio._x__x_xxxxx__xxx_xx.InteractionKind)0)._xx_x_xxx__x_x__x__x_x_(20);
            }
            _x_x_xx_x_xx__x__x____++;
        }

        /// <summary>
        /// Returns the width the badge row needs. This is the number of badges that apply times the
        /// icon size, plus extra width that is not computed for Kind 4. With two badges and an icon
        /// size of 10, the result is 20 plus the extra.
        /// </summary>
        private float _x_xxxx__x____xxx___x(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ mode, CoreFx.System.Drawing.RectangleF bounds, float scale, bool selected)
        {
            // Each check below counts one badge. The checks mirror the conditions under which
            // badges are drawn, so the reserved width matches the row.
            int
                count = 0;
            if (___xxx_xx_x_x_xxx_xxxxxx.ACType == 1)
            {
                count++;
            }
            if (___x_xxxx_x__x___xx__x__.__xxx_x___x_x______ && ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.___x_x_xxx____xx_x__xx)
            {
                count++;
            }
            if (___x_xxxx_x__x___xx__x__._xx_____xxxxxxxx_x___xx_ && ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.__x___x_xx_x__x_xx__x_xx > 0)
            {
                count++;
            }
            float extra = 0f;
            if (___xxx_xx_x_x_xxx_xxxxxx.Kind != (WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x_xx_____x___xx_x____x)4)
            {
                extra = _xxx_x____x__xx_x_xxx__x(canvas, selected, mode, bounds, scale);
            }
            // Uses the same height factor as the badge drawing, so the width matches the icon size
            // used when placing badges.
            float iconSize = bounds.Height * _x__xx_xx__x__xx__;
            return count * iconSize + extra;
        }

        /// <summary>
        /// Draws a square icon at the bottom-left of bounds on the given layer. It returns early
        /// when the entity's flag is off or when the image is still being requested.
        /// </summary>
        public void __x___xx_xx____xxx_xxx_x(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, CoreFx.System.Drawing.RectangleF bounds, int alpha, int layer)
        {
            if (!___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx._xxxxx__xx_xx_x_xx_xxx__)
            {
                return;
            }
            // Moves Y to the bottom edge, resizes the square, then moves Y back up by the new
            // size. This keeps the bottom edge fixed and leaves X unchanged. For bounds 100 by 40
            // at Y 0, the size is min(35, cap) and Y becomes 5 when the cap is 35 or more.
            bounds.Y += bounds.Height;
            bounds.Width = bounds.Height = System.Math.Min(System.Math.Max(bounds.Width, bounds.Height) * 0.35f, __xxxxxx_xx_x___x__x_xxx);
            bounds.Y -= bounds.Height;
            canvas._xx_x___xx__xx_xxx__x_x = WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, WelreLio._x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x__xx_xxxxxxxx_____xx_);
            WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x image = new WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__xxx_x_x_x_x_x_xxxx_x(){__x___x_xxxxx_x__x___x = WelreLio._x_xxx__xx_xxx___._x__xx____x_xx___x__x___._xxx_____xxx_x___xxx, ___x_x_xx_xxx_xx____x___ = _xxx_x___x___xxx_xxx_xx, _xx__x__x_xxxxxxxx___xxx = ((WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx)___xxx_xx_x_x_xxx_xxxxxx).BrainId, ___x___x__xxxxxx__x__ = (WelreLio._x__x_xxxxx__xxx_xx.__xx_xxx____x_x_x_x_____.__x___x__xxxxx__xxx_x)1};
            if (!canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x.__xx__x_x_x_xxxxxx_x__x_(image))
            {
                canvas._xxxx_xx__x__xx___x__x_._xx_x_x___x_x___xx___x._____xxxx_xxxxxxx_xx_xx(image);
                return;
            }
            canvas.__xxxxx__x__x_xx___xxxx(image, bounds, false).__xx_x____x__xxxxxx__xx(layer);
        }

        /// <summary>
        /// Draws a number at the bottom-right of bounds with a one-pixel outline. The entity's own
        /// counter decides whether anything is drawn, while the text shown is the count argument. A
        /// counter of 0 always hides the label, and a counter of 1 hides it unless showSingle is
        /// set.
        /// </summary>
        public void _x__x___x_x_x_xx_x____(WelreLio._x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, bool showSingle, CoreFx.System.Drawing.RectangleF bounds, int count, int layer)
        {
            if (!___x_xxxx_x__x___xx__x__.___xx_x____x__xx_x_x_x__ || ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.____x_xx_xxx_xx_xxxxx___ == 0 || !showSingle && ___xxx_xx_x_x_xxx_xxxxxx._x_xxx_xxxx___xxx_xxx_xx.____x_xx_xxx_xx_xxxxx___ == 1)
            {
                return;
            }
            // The font size is half the larger side, capped at a scaled base size and raised to at
            // least 0.4 of the base. The floor runs last, so it wins if the cap falls below it.
            float fontSize = System.Math.Min(System.Math.Max(bounds.Height, bounds.Width) * 0.5f, _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * _x___x_xxx___xxxxx_xx___);
            fontSize = System.Math.Max(fontSize, _xx_x___xxx_x_xxxx____xx.____x__xx___x__x_x_x_x_ * 0.4f);
            string text = count.ToString();
            float textWidth = canvas._xxxx_xx__x__xx___x__x_.___x_xxxx__x___x__xx_x_(text, canvas.__x__xxxx_xx__x_xx__xxxx, fontSize).Width;
            float
                margin = 2f;
            // Anchors the text's top-left corner so that the text ends 2 units inside the right
            // and bottom edges.
            float x = bounds.Right - textWidth * 1f - margin;
            float y = bounds.Bottom - fontSize * 1f - margin;
            canvas._xx_x___xx__xx_xxx__x_x = _x___xxxx_x___x___xxxxx;
            // Draws the text at the eight neighbouring one-pixel offsets in the outline colour,
            // leaving out the centre, to make a border around the glyphs.
            for (int dx = -1; dx < 2; dx++)
            {
                for (int dy = -1; dy < 2; dy++)
                {
                    if (dx != 0 || dy != 0)
                    {
                        canvas._x_x____xxx__x_x__x_xx_x(new CoreFx.System.Drawing.PointF(x + dx, y + dy), canvas.__x__xxxx_xx__x_xx__xxxx, fontSize, text, 0f).__xx_x____x__xxxxxx__xx(layer);
                    }
                }
            }
            canvas._xx_x___xx__xx_xxx__x_x = __xx_x___xx_xx___xxx_;
            // The main-colour text is drawn last, at the exact position and on the same layer, so
            // it sits on top of the outline copies.
            canvas._x_x____xxx__x_x__x_xx_x(new CoreFx.System.Drawing.PointF(x, y), canvas.__x__xxxx_xx__x_xx__xxxx, fontSize, text, 0f).__xx_x____x__xxxxxx__xx(layer);
        }
    }
}
