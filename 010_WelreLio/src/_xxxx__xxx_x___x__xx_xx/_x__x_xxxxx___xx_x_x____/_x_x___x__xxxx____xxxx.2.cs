/*
 * Computes anchor points on the two rectangles this partial class reads, __xx__xxxxx____xx_xxx__
 * and __xx_x__xx_xx_xx___x___x, and draws badge shapes and glyphs on a canvas. Most point getters
 * build an unrotated point from rectangle edges, the height or the spacing value
 * __x__xx_xxx_xxxxx_x_xx_x, then pass it through __xx__x_x_x_xxx_x___x_xx. That method rotates the
 * point by __x___x__x___xx__xx_x_xx about the Location of __xx__xxxxx____xx_xxx__, even when the
 * point came from the other rectangle. The boolean flags _xxx_xx______x____xxxxx_,
 * ___x_x_x__xxx__xx_x_xx and _x__x__x___x___xxx_____, plus the alignment field
 * ___x_xxxx_xx__x___x_xx, pick the offsets. The drawing helpers set stroke and fill state on the
 * canvas before each shape, so the order of assignments and draw calls matters.
 */
using CoreFx.System.Drawing;
using WelreLio._x_xxx__xx_xxx___;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;

#nullable enable

namespace WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;

public partial class _x_x___x__xxxx____xxxx
{
    /// <summary>
    /// Maps the enum value to one of four anchor properties; any value not listed falls through to
    /// the same left-middle point as the fourth case.
    /// </summary>
    public PointF _xxxxx___xxx_xx_x__x_xx(__xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx _xxxx_x_xx_x__x___x___xx)
    {
        return _xxxx_x_xx_x__x___x___xx switch
        {
            __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__xx_xx__x___xxx____xx_ => ___x_x____x_x____x__x__x, 
            __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.___xx_xx_xxx_xx__x__x => __________x_x_x__xx__xx, 
            __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x_xx__xx___xxx_x_xxxxx => _x__xxx_x_xx__xx_xxxxxx, 
            __xxxxx_x_x_x_x___x_xxx._xx__xx_____x_xx_xx__xxx.__x__x_x___xx_x__xx_x_xx => _x_x___x__xxxxx___xx__, 
            _ => _x_x___x__xxxxx___xx__, 
        };
    }

    /// <summary>
    /// Returns the midpoint of a top and a bottom point on __xx_x__xx_xx_xx___x___x. Because
    /// rotation keeps midpoints, rotating both ends and averaging gives the same result as rotating
    /// the midpoint.
    /// </summary>
    public virtual PointF ______xxxx_x_xxxxx_xx_xx
    {
        get
        {
            PointF top;
            // When this flag is off, the top point sits half a height left of the horizontal
            // centre and the bottom point half a height right of it, so their midpoint is the
            // centre. For example, with Left 0, Right 100 and Height 20, top x is 40, bottom x is
            // 60, and the midpoint x is 50.
            if (_x__x__x___x___xxx_____)
            {
                // With Left or BottomLeft alignment the pair hugs the right edge: top at Right-3s
                // and bottom at Right-s, giving a midpoint of Right-2s, where s is
                // __x__xx_xxx_xxxxx_x_xx_x. Any other alignment mirrors this from the left edge,
                // giving a midpoint of Left+2s.
                if (___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Left || ___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BottomLeft)
                {
                    top = __xx__x_x_x_xxx_x___x_xx(new PointF(__xx_x__xx_xx_xx___x___x.Right - __x__xx_xxx_xxxxx_x_xx_x * 3f, __xx_x__xx_xx_xx___x___x.Top));
                }
                else
                {
                    top = __xx__x_x_x_xxx_x___x_xx(new PointF(__xx_x__xx_xx_xx___x___x.Left + __x__xx_xxx_xxxxx_x_xx_x * 1f, __xx_x__xx_xx_xx___x___x.Top));
                }
            }
            else
            {
                top = __xx__x_x_x_xxx_x___x_xx(new PointF(0.5f * __xx_x__xx_xx_xx___x___x.Left + 0.5f * __xx_x__xx_xx_xx___x___x.Right - __xx_x__xx_xx_xx___x___x.Height * 0.5f, __xx_x__xx_xx_xx___x___x.Top));
            }
            PointF bottom;
            if (_x__x__x___x___xxx_____)
            {
                if (___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Left || ___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BottomLeft)
                {
                    bottom = __xx__x_x_x_xxx_x___x_xx(new PointF(__xx_x__xx_xx_xx___x___x.Right - __x__xx_xxx_xxxxx_x_xx_x * 1f, __xx_x__xx_xx_xx___x___x.Bottom));
                }
                else
                {
                    bottom = __xx__x_x_x_xxx_x___x_xx(new PointF(__xx_x__xx_xx_xx___x___x.Left + __x__xx_xxx_xxxxx_x_xx_x * 3f, __xx_x__xx_xx_xx___x___x.Bottom));
                }
            }
            else
            {
                bottom = __xx__x_x_x_xxx_x___x_xx(new PointF(0.5f * __xx_x__xx_xx_xx___x___x.Left + 0.5f * __xx_x__xx_xx_xx___x___x.Right + __xx_x__xx_xx_xx___x___x.Height * 0.5f, __xx_x__xx_xx_xx___x___x.Bottom));
            }
            // This flag is checked last and overrides both points, placing the midpoint at
            // Right-1.5×Height on the vertical centre. For example, Right 100 and Height 20 give x
            // = 70.
            if (_xxx_xx______x____xxxxx_)
            {
                top = __xx__x_x_x_xxx_x___x_xx(new PointF(__xx_x__xx_xx_xx___x___x.Right - __xx_x__xx_xx_xx___x___x.Height * 1.5f, __xx_x__xx_xx_xx___x___x.Top));
                bottom = __xx__x_x_x_xxx_x___x_xx(new PointF(__xx_x__xx_xx_xx___x___x.Right - __xx_x__xx_xx_xx___x___x.Height * 1.5f, __xx_x__xx_xx_xx___x___x.Bottom));
            }
            return new PointF(0.5f * top.X + 0.5f * bottom.X, 0.5f * top.Y + 0.5f * bottom.Y);
        }
    }

    /// <summary>
    /// The int casts truncate toward zero, so a Left of -0.5 becomes 0 and 3.9 becomes 3.
    /// </summary>
    public Point _xx___x__x_xx__x__x_x => new Point((int)__xx__xxxxx____xx_xxx__.Left, (int)__xx__xxxxx____xx_xxx__.Top);

    /// <summary>
    /// Unrotated centre of __xx__xxxxx____xx_xxx__; the two badge-position getters below fall back
    /// to this point.
    /// </summary>
    public virtual PointF ____x_x_xxx_xxx___x___x => new PointF((__xx__xxxxx____xx_xxx__.Left + __xx__xxxxx____xx_xxx__.Right) / 2f, (__xx__xxxxx____xx_xxx__.Bottom + __xx__xxxxx____xx_xxx__.Top) / 2f);

    /// <summary>
    /// Centre of the other rectangle, rotated about the Location of __xx__xxxxx____xx_xxx__ rather
    /// than about its own corner.
    /// </summary>
    public PointF _xxxxx_x_x_xxx__x__x_x_x => __xx__x_x_x_xxx_x___x_xx(new PointF((__xx_x__xx_xx_xx___x___x.Left + __xx_x__xx_xx_xx___x___x.Right) / 2f, (__xx_x__xx_xx_xx___x___x.Bottom + __xx_x__xx_xx_xx___x___x.Top) / 2f));

    public PointF _x_x___x__xxxxx___xx__ => __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Left, 0.5f * (__xx__xxxxx____xx_xxx__.Top + __xx__xxxxx____xx_xxx__.Bottom)));

    public PointF _x__xxx_x_xx__xx_xxxxxx => __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Right, 0.5f * (__xx__xxxxx____xx_xxx__.Top + __xx__xxxxx____xx_xxx__.Bottom)));

    /// <summary>
    /// The check order matters: _xxx_xx______x____xxxxx_ wins over ___x_x_x__xxx__xx_x_xx when both
    /// are set. The bottom counterpart checks them in reverse, so each flag moves its top and
    /// bottom points to opposite sides.
    /// </summary>
    public PointF ___x_x____x_x____x__x__x
    {
        get
        {
            if (_xxx_xx______x____xxxxx_)
            {
                return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Right - __xx__xxxxx____xx_xxx__.Height * 1.5f, __xx__xxxxx____xx_xxx__.Top));
            }
            if (___x_x_x__xxx__xx_x_xx)
            {
                return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Left + __xx__xxxxx____xx_xxx__.Height * 1.5f, __xx__xxxxx____xx_xxx__.Top));
            }
            // For Left or BottomLeft alignment the top point sits 2.5 heights in from the right
            // and the bottom point 1.5 heights in, so the pair leans. Other alignments mirror this
            // from the left, with top at 1.5H and bottom at 2.5H.
            if (_x__x__x___x___xxx_____)
            {
                if (___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Left || ___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BottomLeft)
                {
                    return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Right - __xx__xxxxx____xx_xxx__.Height * 2.5f, __xx__xxxxx____xx_xxx__.Top));
                }
                return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Left + __xx__xxxxx____xx_xxx__.Height * 1.5f, __xx__xxxxx____xx_xxx__.Top));
            }
            // Half a height left of centre, matching the bottom getter's half a height right of
            // centre. With Left 0, Right 100 and Height 20 this gives x = 40, and the bottom gives
            // 60.
            return __xx__x_x_x_xxx_x___x_xx(new PointF(0.5f * __xx__xxxxx____xx_xxx__.Left + 0.5f * __xx__xxxxx____xx_xxx__.Right - __xx__xxxxx____xx_xxx__.Height * 0.5f, __xx__xxxxx____xx_xxx__.Top));
        }
    }

    public PointF __________x_x_x__xx__xx
    {
        get
        {
            // For example, Right 100 and Height 20 give x = 70 on the bottom edge.
            if (___x_x_x__xxx__xx_x_xx)
            {
                return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Right - __xx__xxxxx____xx_xxx__.Height * 1.5f, __xx__xxxxx____xx_xxx__.Bottom));
            }
            if (_xxx_xx______x____xxxxx_)
            {
                return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Left + __xx__xxxxx____xx_xxx__.Height * 1.5f, __xx__xxxxx____xx_xxx__.Bottom));
            }
            if (_x__x__x___x___xxx_____)
            {
                if (___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Left || ___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BottomLeft)
                {
                    return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Right - __xx__xxxxx____xx_xxx__.Height * 1.5f, __xx__xxxxx____xx_xxx__.Bottom));
                }
                return __xx__x_x_x_xxx_x___x_xx(new PointF(__xx__xxxxx____xx_xxx__.Left + __xx__xxxxx____xx_xxx__.Height * 2.5f, __xx__xxxxx____xx_xxx__.Bottom));
            }
            return __xx__x_x_x_xxx_x___x_xx(new PointF(0.5f * __xx__xxxxx____xx_xxx__.Left + 0.5f * __xx__xxxxx____xx_xxx__.Right + __xx__xxxxx____xx_xxx__.Height * 0.5f, __xx__xxxxx____xx_xxx__.Bottom));
        }
    }

    /// <summary>
    /// Rotates a point about the rectangle's top-left Location by minus __x___x__x___xx__xx_x_xx,
    /// in radians, using polar coordinates. For example, with Location (0,0), angle π/2 and point
    /// (10,0), the distance is 10 and the new angle is -π/2, which gives about (0,-10).
    /// </summary>
    public PointF __xx__x_x_x_xxx_x___x_xx(PointF ___xx___x_xx__x_x_______)
    {
        // A zero angle returns the input untouched, so unrotated shapes avoid the float rounding
        // that the Sqrt, Atan2 and Cos/Sin round trip would add.
        if (__x___x__x___xx__xx_x_xx == 0f)
        {
            return ___xx___x_xx__x_x_______;
        }
        PointF location = __xx__xxxxx____xx_xxx__.Location;
        float dx = ___xx___x_xx__x_x_______.X - location.X;
        float dy = ___xx___x_xx__x_x_______.Y - location.Y;
        double distance = System.Math.Sqrt(dx * dx + dy * dy);
        double angle = System.Math.Atan2(dy, dx) - (double)__x___x__x___xx__xx_x_xx;
        return _x_x__xx_x_________x____(location.X + distance * System.Math.Cos(angle), location.Y + distance * System.Math.Sin(angle));
    }

    /// <summary>
    /// Narrows both doubles to float, so values beyond float range become infinity and small digits
    /// are lost.
    /// </summary>
    public static PointF _x_x__xx_x_________x____(double _xx___xx_x__xxxxx__x, double ____xx_xx__x__x___xxxx_)
    {
        return new PointF((float)_xx___xx_x__xxxxx__x, (float)____xx_xx__x__x___xxxx_);
    }

    /// <summary>
    /// Unrotated bottom-edge anchor for the lower badge, one spacing unit in from the right when
    /// _xxx_xx______x____xxxxx_ is set. Otherwise it uses the same alignment-dependent 1s or 3s
    /// offsets as the midpoint getter, and the centre when no flag applies.
    /// </summary>
    public PointF ____xxxxxx_x___x_xxxxx
    {
        get
        {
            if (_xxx_xx______x____xxxxx_)
            {
                return new PointF(__xx__xxxxx____xx_xxx__.Right - __x__xx_xxx_xxxxx_x_xx_x * 1f, __xx__xxxxx____xx_xxx__.Bottom);
            }
            if (_x__x__x___x___xxx_____)
            {
                if (___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Left || ___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BottomLeft)
                {
                    return new PointF(__xx__xxxxx____xx_xxx__.Right - __x__xx_xxx_xxxxx_x_xx_x * 3f, __xx__xxxxx____xx_xxx__.Bottom);
                }
                return new PointF(__xx__xxxxx____xx_xxx__.Left + __x__xx_xxx_xxxxx_x_xx_x * 1f, __xx__xxxxx____xx_xxx__.Bottom);
            }
            return ____x_x_xxx_xxx___x___x;
        }
    }

    /// <summary>
    /// Unrotated top-edge counterpart used for the upper badge; its offsets are the mirror of the
    /// bottom anchor (3s where that uses 1s, and the reverse).
    /// </summary>
    public PointF _xx_xxx_x_x___xx__xxx_x
    {
        get
        {
            if (_xxx_xx______x____xxxxx_)
            {
                return new PointF(__xx__xxxxx____xx_xxx__.Right - __x__xx_xxx_xxxxx_x_xx_x * 3f, __xx__xxxxx____xx_xxx__.Top);
            }
            if (_x__x__x___x___xxx_____)
            {
                if (___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.Left || ___x_xxxx_xx__x___x_xx == _xxx_x_x_xxx_xxxxxxxx_x_.__x_xx____x_xx__x_xx_.BottomLeft)
                {
                    return new PointF(__xx__xxxxx____xx_xxx__.Right - __x__xx_xxx_xxxxx_x_xx_x * 1f, __xx__xxxxx____xx_xxx__.Top);
                }
                return new PointF(__xx__xxxxx____xx_xxx__.Left + __x__xx_xxx_xxxxx_x_xx_x * 3f, __xx__xxxxx____xx_xxx__.Top);
            }
            return ____x_x_xxx_xxx___x___x;
        }
    }

    /// <summary>
    /// Only code inside this class can assign it; the colour routine below reads two of its
    /// members.
    /// </summary>
    protected ___x_xx_x_x_x___x_____xx.__x____xxxx___xxx_x_x___ _xx___x__x_x____xx_x_xxx { get; private set; }

    /// <summary>
    /// Builds a closed outline that is rounded along the top and square along the bottom. The
    /// chained calls pass, in order, the start point (Left, centerY), two six-number segments whose
    /// control points are 20% in from the top corners, ending at top-centre and then right-middle,
    /// and then the points bottom-right, bottom-left and back to (Left, centerY). For example,
    /// bounds 0,0,50,50 give control points (0,10),(10,0) and (40,0),(50,10).
    /// </summary>
    private _x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x _x_x__x__xx_x_xx___x_xxx(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, RectangleF bounds)
    {
        float curveWidth = bounds.Width * 0.2f;
        float curveHeight = bounds.Height * 0.2f;
        float centerX = 0.5f * bounds.Left + 0.5f * bounds.Right;
        float centerY = 0.5f * bounds.Top + 0.5f * bounds.Bottom;
        return canvas.__x_xxx_x_x_____x__xx___(_x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x._x__x_____xx____x_x____().__x____x_xxxx_x_____x_x(bounds.Left, centerY).___x_xx____x_x__x__xx_(bounds.Left, bounds.Top + curveHeight, bounds.Left + curveWidth, bounds.Top, centerX, bounds.Top).___x_xx____x_x__x__xx_(bounds.Right - curveWidth, bounds.Top, bounds.Right, bounds.Top + curveHeight, bounds.Right, centerY).__xx_x_______x_____x_xx(bounds.Right, bounds.Bottom).__xx_x_______x_____x_xx(bounds.Left, bounds.Bottom).__xx_x_______x_____x_xx(bounds.Left, centerY)._x___xxx_xx_xx_x__x___x_());
    }

    /// <summary>
    /// XORs each character with (seed + 7i) % 255, where seed is the sum of the first four key
    /// characters truncated to a char. Applying it twice with the same key restores the input. A
    /// key shorter than four characters throws IndexOutOfRangeException, and an empty text returns
    /// an empty string.
    /// </summary>
    private static string ____x__x__x_x____x__x_x_(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
        }
        return new string(chars);
    }

    /// <summary>
    /// Swaps Top for Bottom and negates the height, so the shared builder puts the rounded edge at
    /// the original bottom and the square edge at the original top. centerY is unchanged because
    /// the average of Top and Bottom is the same.
    /// </summary>
    private _x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x._xxxxxxx__x_x__xx____x_x _xx_____xx_x_x_x_x_xxxxx(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, RectangleF bounds)
    {
        RectangleF flipped = new RectangleF(bounds.Left, bounds.Bottom, bounds.Width, 0f - bounds.Height);
        return _x_x__x__xx_x_xx___x_xxx(canvas, flipped);
    }

    /// <summary>
    /// Draws one badge and its glyph at either the top or the bottom anchor, depending on the enum
    /// field _xx_xx_x__xxx_xx_xx_x_ and a per-side flag. If neither branch matches, it only changes
    /// the canvas state.
    /// </summary>
    private void _xxx_xx__xx_x__x__xx_x_(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, float strokeWidth, float size, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ color, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ hoverColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ fillColor, int layer)
    {
        if (___x_xxx____xx__xxx_x__x)
        {
            return;
        }
        // Example: size 10 gives a 15-unit badge.
        float badgeSize = size * 1.5f;
        canvas._x___x_x_x______x_______ = ((_x___x__xxx_x____xx___xx) ? hoverColor : color);
        canvas.__x__x_xx_x_xxxx___xx_xx = 1.2f * strokeWidth;
        // Keeps the RGB channels of fillColor but forces alpha to 160, so the badge fill is always
        // partly transparent whatever alpha was passed in.
        canvas._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(160, (int)fillColor.__xx____xx_______xx_xx_x, (int)fillColor._xx_x_xx_x_xx___xxxxx___, (int)fillColor._xxx_xx_x__xx__xxx__x_xx);
        if (_xx_xx_x__xxx_xx_xx_x_ == _x_x___x__xxxx____xxxx._x__xxx_x_x_xx_xx_x_xxxx._x__x___x___x_xx_xx___x && ____xx_xxxxxxx____x__x_x)
        {
            // The badge's bottom edge rests on the top anchor: with size 10 and anchor (50,0), the
            // rect spans x 42.5 to 57.5 and y -15 to 0. The text rect starts at the same corner
            // but is 1.5 times wider and 1.2 times taller.
            RectangleF rect = new RectangleF(_xx_xxx_x_x___xx__xxx_x.X - badgeSize / 2f, _xx_xxx_x_x___xx__xxx_x.Y - badgeSize, badgeSize, badgeSize);
            RectangleF rectText = new RectangleF(_xx_xxx_x_x___xx__xxx_x.X - badgeSize / 2f, _xx_xxx_x_x___xx__xxx_x.Y - badgeSize, badgeSize * 1.5f, badgeSize * 1.2f);
            _x_x__x__xx_x_xx___x_xxx(canvas, rect).____x__xx___xx__x___xxx(rectText, 0f, (_x__x_xxxxx__xxx_xx.InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._xxx_x_x_x__x_x___xx__xx>().__xxxx_____x_x__xx____(this, condition: true))._xx_x_xxx__x_x__x__x_x_(layer);
            // Stroke and fill are reset to the plain colour after the badge, so the glyph draws
            // solid; the later badge fill would otherwise carry over.
            canvas._x___x_x_x______x_______ = color;
            canvas._xx_x___xx__xx_xxx__x_x = color;
            // The glyph sits size/1.5 above the anchor at 85% of size; with size 10 that is about
            // 6.67 up and 8.5 across.
            _x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x._x___x___x_xxxx__x_(_xx_xxx_x_x___xx__xxx_x.X, _xx_xxx_x_x___xx__xxx_x.Y - size / 1.5f, size * 0.85f, canvas).__xx_x____x__xxxxxx__xx(layer);
        }
        else if (_xx_xx_x__xxx_xx_xx_x_ == _x_x___x__xxxx____xxxx._x__xxx_x_x_xx_xx_x_xxxx._xx___xxx_x_xx_xx_x_ && _x__xxxxxx_xx_)
        {
            // The lower badge hangs below the bottom anchor using the flipped outline. Its text
            // rect is twice the badge width and centred on the anchor's X.
            RectangleF bottomRect = new RectangleF(____xxxxxx_x___x_xxxxx.X - badgeSize / 2f, ____xxxxxx_x___x_xxxxx.Y, badgeSize, badgeSize);
            RectangleF bottomRectText = new RectangleF(____xxxxxx_x___x_xxxxx.X - badgeSize, ____xxxxxx_x___x_xxxxx.Y, badgeSize * 2f, badgeSize);
            _xx_____xx_x_x_x_x_xxxxx(canvas, bottomRect).____x__xx___xx__x___xxx(bottomRectText, 0f, (_x__x_xxxxx__xxx_xx.InteractionKind)0).__x_xxxx_xxxxxxxx__xx((object)_xx_x___xxx_x_xxxx____xx.______xx_xxx_xx__xx__x<_xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____.__xx____x_xxx_x_xxxxxxxx._xxx_x_x_x__x_x___xx__xx>().__xxxx_____x_x__xx____(this, condition: false))._xx_x_xxx__x_x__x__x_x_(layer);
            canvas._x___x_x_x______x_______ = color;
            canvas._xx_x___xx__xx_xxx__x_x = color;
            // The glyph sits size/1.6 below the anchor; with size 10 that is 6.25.
            _x__x_xxxxx__xxx_xx._xxx___xx_x_xx__x_xx__._x_x_xx_xxxx_xxx______x.___x___x_xxx_xxx__xx__x(____xxxxxx_x___x_xxxxx.X, ____xxxxxx_x___x_xxxxx.Y + size / 1.6f, size * 0.85f, canvas).__xx_x____x__xxxxxx__xx(layer);
        }
    }

    private void _xx___________xx___x_xx_(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, float opacity, float strokeWidth, float size, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ backgroundColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ color, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ hoverColor, _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___ fillColor, int layer)
    {
        // Skips drawing unless opacity is at least 0.99999, which treats rounding just under 1 as
        // full opacity, or the instance is the one named subtype, which draws at any opacity.
        if (!(opacity >= 0.99999f) && !(this is _xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____._____x__xx__x_xxxx_xxx__._x__x__xx__xxxxx__x__x__.__x_x__x__x_x_xxxxxxxxx))
        {
            return;
        }
        if (_x__x__x___x___xxx_____)
        {
            _xxx_xx__xx_x__x__xx_x_(canvas, strokeWidth, size, color, hoverColor, fillColor, layer);
        }
    }

    /// <summary>
    /// Both canvas colours are first set to the same static colour, so the early return and any
    /// negative level leave that colour in place.
    /// </summary>
    private void _xx__x_x____xx____xxx___(_x__x_xxxxx__xxx_xx._xxxx__xxx_x____x__x__x canvas, bool isDimmed, bool isFaded, _x_x___x__xxxx____xxxx._xxx____xx_xx________xx_ kind, int level)
    {
        canvas._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
        canvas._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
        if (__x_xx___x_xxx__xxxx_x && (int)kind == 0)
        {
            return;
        }
        // Alpha is 255 normally or 127 when dimmed, and fading halves it by integer division: 255
        // becomes 127 and 127 becomes 63.
        int alpha = (isDimmed ? 127 : 255);
        if (isFaded)
        {
            alpha /= 2;
        }
        // Level 0 sets only the second canvas colour, level 1 sets both to the first member of
        // _xx___x__x_x____xx_x_xxx, and any level of 2 or more uses its other member.
        if (level == 0)
        {
            canvas._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___.__x_xx_____xxx_x_x__xx_x;
            canvas._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx.___xxxx_xxxxx__x__x_xx__);
        }
        else if (level == 1)
        {
            canvas._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx.___xxxx_xxxxx__x__x_xx__);
            canvas._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx.___xxxx_xxxxx__x__x_xx__);
        }
        else if (level >= 2)
        {
            canvas._xx_x___xx__xx_xxx__x_x = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx.__xx_____xxx_x_x_x_xx__x);
            canvas._x___x_x_x______x_______ = _x__x_xxxxx__xxx_xx._xx__xxx__x___xx_xx___._x_xx__xx__x_xxxx_x_(alpha, _xx___x__x_x____xx_x_xxx.__xx_____xxx_x_x_x_xx__x);
        }
    }

    /// <summary>
    /// Always returns true.
    /// </summary>
    private bool ___xxx_x_xxxxxxxxx_xx__ => true;

    /// <summary>
    /// Always returns true.
    /// </summary>
    private bool _xx_x_xx_x__xx__xxx_xxx_ => true;
}
