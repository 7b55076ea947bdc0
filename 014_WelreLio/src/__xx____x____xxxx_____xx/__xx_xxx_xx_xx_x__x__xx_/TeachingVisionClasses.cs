/*
 * Two sealed drawable element types share one base class: one wraps an image and the other draws a
 * string of text. Each is prepared by a single setup method. That method calls a base method,
 * passes its inputs with labels to a base helper, and stores them. It then builds the image the
 * base property exposes, rotated when rotation is non-zero, and caches the context with three of
 * its members. The render override reads only those cached fields, so setup must run before
 * rendering.
 */
using CoreFx.System.Drawing;
using System;
using WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_;

namespace WelreLio.__xx____x____xxxx_____xx.__xx_xxx_xx_xx_x__x__xx_
{
    public sealed class _x___x_xxx_xxxx____xxx__ : _xxx__x_xx__x__xx__x_x_x
    {

        /// <summary>
        /// Counts constructions of this class; the constructor increments it and nothing here
        /// decrements it.
        /// </summary>
        public static int _x__x__x_xxx_xxx___xx = 0;


        /// <summary>
        /// Image returned by the overridden property: the source itself when rotation is exactly
        /// zero, otherwise a rotated copy.
        /// </summary>
        CoreFx.System.Drawing._xx__xxx__xx_xx____xx _displayImage;

        /// <summary>
        /// Unrotated input kept for rendering; the draw calls take this plus the rotation
        /// separately, not the display image.
        /// </summary>
        CoreFx.System.Drawing._xx__xxx__xx_xx____xx _sourceImage;

        float _drawValue;

        public override void __x__x_x__x__xx__xxx__x()
        {
            _x_xx__xxxxx_x___xx___xx._xx_xx_x___xx_x__x__x_x_._xxxxx_xxx_xx__x______x_(this);
        }

        public _x___x_xxx_xxxx____xxx__()
        {
            _x__x__x_xxx_xxx___xx++;
        }

        public override CoreFx.System.Drawing._xx__xxx__xx_xx____xx __xxxxxx_xxx______xx___
        {
            get
            {
                return _displayImage;
            }
        }

        public void _xx_xx_x___x_x__x_xxxx_x(__xxx_xxx_xxx__xx___xxxx context,
            CoreFx.System.Drawing._xx__xxx__xx_xx____xx image,
            float drawValue,
            float rotation = 0f)
        {

            __x_x_x_x_______xx__x__();

            ____x___x___xx_x__xx_xx_(DecodeString("ÑÏÒÌÞ¨ª¸¾Ì±", ""), image._x_x__x__x___x___x_xx);

            ____x___x___xx_x__xx_xx_(DecodeString("", "¶´\u009EZÎv\""), image._x__xx_xxxxx_xx___x_x__x);

            ____x___x___xx_x__xx_xx_(DecodeString("\\P_7+??3\u0003C#\u0012æýø", "\nÕÕxh"), image._x_xxx_____x__x_xxx___x_);

            ____x___x___xx_x__xx_xx_(DecodeString("", ""), image._x___xx__xxx__xx_x_____);

            ____x___x___xx_x__xx_xx_(DecodeString("38,\u000B\t\u0001(àìæãî", "¼ï2qÓm\u009E"), drawValue);

            ____x___x___xx_x__xx_xx_(DecodeString("\u0096\u0090aaq", ""), rotation);


            _sourceImage = image;

            _drawValue = drawValue;

            __xx_xxx_xxx___x__xx_x__ = rotation;

            // Exact comparison, so only a rotation of exactly 0 skips building a rotated copy; a
            // value such as 360 still produces one.
            if (__xx_xxx_xxx___x__xx_x__ == 0f)

            {
                _displayImage = image;
            }

            else

            {
                _displayImage = _x____xxx___x__x___xxx._x_x_xxxx___xxx_xx_x__x_
                    (image, __xx_xxx_xxx___x__xx_x__);
            }

            // The context and three of its members are cached here so the render override can work
            // without the context being passed again.
            _xx___x__x___xxxx_xx____ = context;

            __x_x_x_x___x_xx_xxxx__x = context._x_x_xx____x__x__xx____x;

            _____xx__xxxx__xx_xxxx_x = context._____x__xx_xx__xxx;

            _xxx__xxxxxx__xxxx___ = context._xx_xxx_x__x_xxxxx__x_;
        }

        public sealed override void ___xxx__xxxx_____xxxx__()
        {

            // Rendering is skipped when the same property reads 0 on both cached context members.
            if (0 == _____xx__xxxx__xx_xxxx_x._x______x_____x_x_xxx && 0 == __x_x_x_x___x_xx_xxxx__x._x______x_____x_x_xxx)

            {
                return;
            }


            // A source that is non-positive in either checked dimension is skipped, so zero-sized
            // images never reach a draw call.
            if (_sourceImage._x_xxx_____x__x_xxx___x_ <= 0f || _sourceImage._x___xx__xxx__xx_x_____ <= 0f)
            { return; }


            // With the base flag set the image is drawn twice: first exactly as in the plain path,
            // then to a second target. The mode for the second draw depends on whether the signed
            // base value is zero, and its offset is that value's sign times a context result. For
            // example, a value of -5 with a result of 12 gives an offset of -12, and a value of 0
            // gives 0.
            if (___x__x____x_xxx_xxxx_x_)

            {
                _xx___x__x___xxxx_xx____.______xxxxx__xxxxxx_xxx_._x___x____xx_xx_xxx__x_x
                    (__x_x_x_x___x_xx_xxxx__x, 

                    _____xx__xxxx__xx_xxxx_x,

                    _xxx__xxxxxx__xxxx___,

                    _sourceImage,

                    __xx_xxx_xxx___x__xx_x__,

                    _drawValue,

                    _xxx__x____x___x_x_xx_xx._____x__x_x____x_x___xx,

                    0f);

                _xx___x__x___xxxx_xx____.______xxxxx__xxxxxx_xxx_._x___x____xx_xx_xxx__x_x
                    (__x_x__x_x_xx__xx_xxx_x_.____xxx_xx_x_x___xx_x_x_,

                    _______x___xx_x_x_xx__xx,

                    _xxx__xxxxxx__xxxx___,

                    _sourceImage,

                    __xx_xxx_xxx___x__xx_x__,

                    _drawValue,

                    _x____xxxx_x_xx__xxxxxx == 0 ? _xxx__x____x___x_x_xx_xx.__x____xx___xx___x__x_ : _xxx__x____x___x_x_xx_xx.__xxxx___x_xx_xx_x____,

                    System.Math.Sign(_x____xxxx_x_xx__xxxxxx) * _xx___x__x___xxxx_xx____.___x_xx________xx_xxx__());

                return;
            }

            // Without the flag only this single draw is made, with the fixed mode and a zero
            // offset.
            _xx___x__x___xxxx_xx____.______xxxxx__xxxxxx_xxx_._x___x____xx_xx_xxx__x_x
                (__x_x_x_x___x_xx_xxxx__x,

                _____xx__xxxx__xx_xxxx_x,

                _xxx__xxxxxx__xxxx___,

                _sourceImage,

                __xx_xxx_xxx___x__xx_x__,

                _drawValue,

                _xxx__x____x___x_x_xx_xx._____x__x_x____x_x___xx,

                0f);

        }

        /// <summary>
        /// Adds the first four key characters into a char seed, then XORs the character at index i
        /// with (seed + 7*i) % 255. The mask depends only on the key and the index, so applying it
        /// twice with the same key returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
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



    public sealed class _x__x_xx____xx__x__x_ : _xxx__x_xx__x__xx__x_x_x
    {

        /// <summary>
        /// Counts constructions of the text element; only the constructor changes it.
        /// </summary>
        public static int _x__x__x__xx__x__xx_xxx_ = 0;


        /// <summary>
        /// Image exposed by the overridden property, sized from the measured text and replaced by a
        /// rotated copy when rotation is non-zero.
        /// </summary>
        CoreFx.System.Drawing._xx__xxx__xx_xx____xx _textImage;

        CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx _style;

        string _fontName;

        float _fontSize;

        string _text;

        public override void __x__x_x__x__xx__xxx__x()
        {
            _x_xx__xxxxx_x___xx___xx.____x__xx__x__x_xx__x_x_._xxxxx_xxx_xx__x______x_(this);
        }

        public _x__x_xx____xx__x__x_()
        {
            _x__x__x__xx__x__xx_xxx_++;
        }

        public sealed override CoreFx.System.Drawing._xx__xxx__xx_xx____xx __xxxxxx_xxx______xx___
        {
            get
            {
                return _textImage;
            }
        }

        public void _xx_xx__x__xxx___xxx___(__xxx_xxx_xxx__xx___xxxx context,
            CoreFx.System.Drawing._xxxx____x_xxx___xx_xxxx style,
            string fontName,
            float fontSize,
            string text,
            float rotation)
        {

            __x_x_x_x_______xx__x__();

            ____x___x___xx_x__xx_xx_(DecodeString("", ""), style._x_xxxxx__xx__x_xx__xx_);

            ____x___x___xx_x__xx_xx_(DecodeString("öÎËÎÂÔ«¥ü\u0080", "Ï\u0013\u0007°ý \u000B#Ïè\u0011s1"), style._xxx_xxxx___x_xx_xxx__x_);

            ____x___x___xx_x__xx_xx_(DecodeString("", "5\u0082QÑM\u0086"), fontSize);

            ____x___x___xx_x__xx_xx_(DecodeString("ÍÝÝ\u00AD\u00AD", "!sÎI"), rotation);


            _style = style;

            _fontName = fontName;

            _fontSize = fontSize;

            _text = text;


            // Measures the text with the given font name and size through the context, so the
            // image built below matches the text's extent.
            CoreFx.System.Drawing._xxx______xx__x_xxx__xx size = context.

                ______xxxxx__xxxxxx_xxx_.___x___xxx__xx_xxxxx__xx(text, fontName, fontSize);


            _textImage = new CoreFx.System.Drawing._xx__xxx__xx_xx____xx

                (style, size);


            // The stored rotation is also passed to the text draw at render time, so the rotated
            // copy serves only the exposed image property.
            if (rotation != 0f)

            {
                _textImage = _x____xxx___x__x___xxx._x_x_xxxx___xxx_xx_x__x_
                    (

                    _textImage, rotation

                    );
            }

            __xx_xxx_xxx___x__xx_x__ = rotation;


            _xx___x__x___xxxx_xx____ = context;


            __x_x_x_x___x_xx_xxxx__x = context._x_x_xx____x__x__xx____x;


            _____xx__xxxx__xx_xxxx_x = context._____x__xx_xx__xxx;


            _xxx__xxxxxx__xxxx___ = context._xx_xxx_x__x_xxxxx__x_;

        }



        public override void ___xxx__xxxx_____xxxx__()
        {
            // Null or empty text and a non-positive font size draw nothing.
            if (_fontSize <= 0f || _text == null || _text == "")
            { return; }


            // Text is drawn from the stored string, font and style rather than from the cached
            // image.
            _xx___x__x___xxxx_xx____.______xxxxx__xxxxxx_xxx_.

                _xxxx__x___xx__xxxx__xx(__x_x_x_x___x_xx_xxxx__x, 

                _text, 

                _fontName, 

                _fontSize, 

                _style, 

                __xx_xxx_xxx___x__xx_x__);

        }

        /// <summary>
        /// Same XOR scheme as the image element's decoder: a seed from four key characters, plus 7
        /// per index, modulo 255.
        /// </summary>
        private static string DecodeString(string text, string key)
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
}
