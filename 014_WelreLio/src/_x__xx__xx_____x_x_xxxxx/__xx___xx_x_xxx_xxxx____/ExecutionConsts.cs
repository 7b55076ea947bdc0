/*
 * Defines two drawable elements that share a base type: one draws an image into a rectangle and
 * one draws a text string. Each is set up by a call that records its parameters by name, stores
 * the geometry, works out bounds and caches the context with three of its members. The draw
 * override then works only from those cached fields, so the setup call must run before drawing.
 * Each class keeps a static count of constructed instances and carries its own copy of a
 * character-XOR Decode routine.
 */
using WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx____;
using WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx___._xx_x_x_xxxx__xx_xxxxxx_;
using WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx___.___x___xxx_xxx_x____x_x_x_x____x_;
using WelreLio._x__xx__xx_____x_x_xxxxx._x______xxx_____x_xx_x_;
using WelreLio._x__xx__xx_____x_x_xxxxx._____xxxxx___xx_xxx_x__xx__.___x__x______xxx_x__x;
using WelreLio._x__xx__xx_____x_x_xxxxx._xxx___x___xx__xxxxxx_xx_._xxx__x__xx_xxxxxxx;
using CoreFx.System.Drawing;
using System;
using WelreLio._x_xx__xx_____xxx___x__x;
namespace WelreLio._x__xx__xx_____x_x_xxxxx.__xx___xx_x_xxx_xxxx____
{
    public sealed class _x___xxxx_xx__x___xx_x__ : _x___x_xx_xxxxxx_xxxxxxx
    {
        /// <summary>
        /// Incremented by every constructor and never decremented here, so it counts instances
        /// created so far, not live ones.
        /// </summary>
        public static int _____xx_xxxx_x__x_x__x_x;
        private RectangleF bounds;
        private RectangleF targetRect;
        private float imageOpacity;
        public override void _xx_x______xx__x___x_x__()
        {
            _xxx__xxx_xx_x_xxxx___x_.__xx__x___xx_xxxxxxxx_xx.__x____x___x_____xxxx_xx(this);
        }
        public _x___xxxx_xx__x___xx_x__()
        {
            _____xx_xxxx_x__x_x__x_x++;
        }
        /// <summary>
        /// Returns without drawing when both cached sources report zero, or when the target
        /// rectangle is empty; otherwise makes one draw call, or two when the flag is set.
        /// </summary>
        public sealed override void __x_x__x_xxx_x___xxx__xx()
        {
            if (_x_xx_xx_x_xx___xx__x__x.___xx_______x_x_x_xxxx_x == 0)
            {
                if (__x_xx__xxxx____xxxxx_xx.___xx_______x_x_x_xxxx_x == 0)
                {
                    return;
                }
            }
            // Before setup runs, targetRect is the default rectangle with zero width, so drawing
            // is a no-op until then.
            if (targetRect.Width <= 0 || targetRect.Height <= 0)
            {
                return;
            }
            // With the flag set, the first call matches the normal path and the second uses the
            // other pair of sources, a mode cast from 2 when the field is zero and 1 otherwise,
            // and an offset of the field's sign times the context value; a field of -3 gives -1
            // times that value.
            if (_x__x_xx___x_____)
            {
                _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___._x__xx_x_x_x__xx__x__(__x_xx__xxxx____xxxxx_xx, _x_xx_xx_x_xx___xx__x__x, __xxxxxx_xxx______x_x_x_, targetRect, ______x__x_x_x___x_x_x__, imageOpacity, ____xxx__x_x_xxxx_xx__x_._x__xxx___xx__xxx___x, 0);
                _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___._x__xx_x_x_x__xx__x__(_xx__xxxxx_x___x____._xxx____xxx___x_xxxx_x__, _x___x____x__xxxx_xxx_, __xxxxxx_xxx______x_x_x_, targetRect, ______x__x_x_x___x_x_x__, imageOpacity, (____xxx__x_x_xxxx_xx__x_)(_____xx___x_x_xxx__xx_x == 0 ? 2 : 1), Math.Sign(_____xx___x_x_xxx__xx_x) * _x_xxxxx__xx_x__xxx_x__._x_____xx_xxxx______xx());
                return;
            }
            _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___._x__xx_x_x_x__xx__x__(__x_xx__xxxx____xxxxx_xx, _x_xx_xx_x_xx___xx__x__x, __xxxxxx_xxx______x_x_x_, targetRect, ______x__x_x_x___x_x_x__, imageOpacity, ____xxx__x_x_xxxx_xx__x_._x__xxx___xx__xxx___x, 0);
        }
        public override RectangleF __x__x_________xxxxx_x_x
        {
            get
            {
                return bounds;
            }
        }
        /// <summary>
        /// Setup that must precede drawing: records each value, stores rectangle, opacity and
        /// rotation, then caches the context and three of its members for the draw call.
        /// </summary>
        public void ______xx__x___x__xx_(____xx_x_xxxx____xxxxx_x context, RectangleF rect, float opacity, float rotation = 0)
        {
            ____x__xxxxxx_____xx_();
            ____x_xxxxx_xxx_x_xxx__(Decode("", ""), rect.X);
            ____x_xxxxx_xxx_x_xxx__(Decode("", "{º\u0018\u009E¸Hû7fñ®"), rect.Y);
            ____x_xxxxx_xxx_x_xxx__(Decode("", "\u0014r3&X2Ý¶r"), rect.Width);
            ____x_xxxxx_xxx_x_xxx__(Decode("YWZ4& 20\u0006D9\u001D\u0016áåà", "Þõ\"4\u0003"), rect.Height);
            ____x_xxxxx_xxx_x_xxx__(Decode("wtPGUEl$(:/\u0012", ""), opacity);
            ____x_xxxxx_xxx_x_xxx__(Decode("068\n\u0008", "\u0016hM\u0085ºö"), rotation);
            targetRect = rect;
            imageOpacity = opacity;
            ______x__x_x_x___x_x_x__ = rotation;
            // Unrotated bounds are the rectangle itself; any nonzero rotation takes the bounds
            // from the helper given the rectangle and angle.
            if (______x__x_x_x___x_x_x__ == 0)
            {
                bounds = rect;
            }
            else
            {
                bounds = __xxx_xx_______xx__xx__._x_xx__x__x_x____x_xxxx_(rect, ______x__x_x_x___x_x_x__);
            }
            _x_xxxxx__xx_x__xxx_x__ = context;
            __x_xx__xxxx____xxxxx_xx = context.___x__x_x____x_xx___x__;
            _x_xx_xx_x_xx___xx__x__x = context._x_xx__xxxx_xx_xx_____;
            __xxxxxx_xxx______x_x_x_ = context.__x_xxx_x_xxxxx_x____;
        }
        /// <summary>
        /// Builds a seed from the sum of the key's first four characters, truncated to a char, then
        /// XORs each character with (seed + 7 × index) % 255, because % binds tighter than ^; with
        /// a seed of 100, index 2 uses mask 114, and applying the same key again restores the text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
    }
    public sealed class _x__xx_x_x____x_xx_xx_ : _x___x_xx_xxxxxx_xxxxxxx
    {
        public static int _xxxx____xxx_xxxxx_____x;
        private RectangleF bounds;
        private PointF textPosition;
        private string textFont;
        private float textSize;
        private string displayText;
        public override void _xx_x______xx__x___x_x__()
        {
            _xxx__xxx_xx_x_xxxx___x_._xx_x_x_xxxx__xx_xxxxxx_.__x____x___x_____xxxx_xx(this);
        }
        public _x__xx_x_x____x_xx_xx_()
        {
            _xxxx____xxx_xxxxx_____x++;
        }
        public sealed override RectangleF __x__x_________xxxxx_x_x
        {
            get
            {
                return bounds;
            }
        }
        /// <summary>
        /// Setup for the text element: records the numeric inputs, stores the text parameters, and
        /// takes its bounds from the measured size of the text placed at the position.
        /// </summary>
        public void _x__xxxx_xxxxx__x_xxxxx_(____xx_x_xxxx____xxxxx_x context, PointF position, string font, float size, string text, float rotation)
        {
            ____x__xxxxxx_____xx_();
            ____x_xxxxx_xxx_x_xxx__(Decode("ý÷üÇÙÝÔ¬ç\u0088", ""), position.X);
            ____x_xxxxx_xxx_x_xxx__(Decode("ËÁÖÝ·£¾¶ñ¿", ""), position.Y);
            ____x_xxxxx_xxx_x_xxx__(Decode("ÍÝ×´\u0094§¯¹", "]\ruË¸\u00A0\u0096*\u0092¶®nõd\u009B:"), size);
            ____x_xxxxx_xxx_x_xxx__(Decode("h~pr@", ""), rotation);
            textPosition = position;
            textFont = font;
            textSize = size;
            displayText = text;
            // Measures through the context parameter, because the context field is not assigned
            // until the end of this method.
            SizeF measured = context._xx____x_xxxx____x___._xxxx_x_x__x___x______x_(text, font, size);
            bounds = new RectangleF(position, measured);
            // Bounds stay the plain measured rectangle at zero rotation; any other angle replaces
            // them with the helper's result for that rectangle.
            if (rotation != 0)
            {
                bounds = __xxx_xx_______xx__xx__._x_xx__x__x_x____x_xxxx_(bounds, rotation);
            }
            ______x__x_x_x___x_x_x__ = rotation;
            _x_xxxxx__xx_x__xxx_x__ = context;
            __x_xx__xxxx____xxxxx_xx = context.___x__x_x____x_xx___x__;
            _x_xx_xx_x_xx___xx__x__x = context._x_xx__xxxx_xx_xx_____;
            __xxxxxx_xxx______x_x_x_ = context.__x_xxx_x_xxxxx_x____;
        }
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }
        public override void __x_x__x_xxx_x___xxx__xx()
        {
            // Skips drawing for a non-positive size and for null or empty text; this also covers
            // the state before setup, when the size is still zero.
            if (textSize <= 0 || displayText == null || displayText == "")
            {
                return;
            }
            _x_xxxxx__xx_x__xxx_x__._xx____x_xxxx____x___._x_xx___x_xx_x__x____x(__x_xx__xxxx____xxxxx_xx, displayText, textFont, textSize, textPosition, ______x__x_x_x___x_x_x__);
        }
    }
}
