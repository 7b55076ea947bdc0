/*
 * Holds a text drawing command and, in a second namespace, data types for cached images.
 * TextCommand's Initialize resets inherited state, passes the numeric arguments with labels to an
 * inherited method and stores the text settings. It then measures the text through the context's
 * renderer, builds bounds from the location and that size, and copies three context values for the
 * draw override's single renderer call. CachedImage derives a byte count from its size and bits
 * per pixel; the other types only carry values.
 */
using System;
namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.DrawingCommands
{
    public sealed class TextCommand : _xx__________xx_______x_
    {
        /// <summary>
        /// Counts constructions across every TextCommand; nothing shown here decrements it.
        /// </summary>
        public static int InstanceCount;
        public override void ______xx_x___xx__x_____x()
            => _x_______x_xx________._xx___x_x__x__xxx_.__xxxxxx_______x____x__(this);
        public TextCommand()
        {
            ++InstanceCount;
        }
        private CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ _bounds;
        public sealed override CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_ _x_xxx_xxx___xxxx___x_xx
        {
            get { return _bounds; }
        }
        private CoreFx.System.Drawing.__xx____x_____xxx____xx _location;
        private string _fontFamily;
        private float _fontSize;
        private string _text;
        public void Initialize
                (
        __x__x_x__x_x____xxx_x context,
        CoreFx.System.Drawing.__xx____x_____xxx____xx location,
        string fontFamily,
        float fontSize,
        string text,
        float angle
                )
        {
            _xxxxx___x__xxxxx_x____x();
            _x__x_x__x___xx_xx__x(DecodeString("", "Iô{.\u0097\u0097?+»6H"), location.___x_x__xx__xxxx__xxx_xx);
            _x__x_x__x___xx_xx__x(DecodeString("", "ü¼\u00A0ñk\u0017Ô\u00A0t\u008BD©ß½Ì\tÒðÑ\u0008]¯"), location._x_xx__xxx____xxx_xxx_);
            _x__x_x__x___xx_xx__x(DecodeString("óóÍÞâÑÅ£", "|ÕìVØÔ"), fontSize);
            _x__x_x__x___xx_xx__x(DecodeString("", "Ôë\t\u000BY\u008D\u0094"), angle);
            _location = location;
            _fontFamily = fontFamily;
            _fontSize = fontSize;
            _text = text;
            // Measuring runs before the draw override's checks, so it happens even for text that
            // will later draw nothing.
            CoreFx.System.Drawing._x_x___xxxxx__x___xxxx size = context.__x_x_xx_x_xx__x__x__x_x.__x____xxxxx_x___x_x_xxx
                (text, fontFamily,
                fontSize);
            _bounds = new CoreFx.System.Drawing._x_xx_x_xx_xxx___x___xx_(location, size);
            // Only a nonzero angle replaces the measured bounds with the helper's result; at 0f
            // the bounds stay the location plus the measured size.
            if(angle != 0f)
                _bounds = _x_xx__xxx___xxxx_x__xx_._xxxx___xxx__xx_x__x__x(_bounds, angle);

            ___xx_xx____xxxxx_xxxx_ = angle;
            _xx_x_x_______x____x_x_ = context;
            ____xx__x_x_xx__x_x__x__ = context.___x___x_x_x__xx__xxxx_;
            _____x__xxxxxxx_x_xxx_ = context._xxx_x__xx_x__x_xx_xx___;
            _xxx___xx_x__xxxxxxx___x = context._x_____x_xx__x_xxxxxxx_x;
        }
        public override void _x___xxx__x___x_xxx__x_x()
        {
            // A zero or negative font size, null text or empty text draws nothing; the font family
            // is not checked.
            if(_fontSize <= 0f || _text == null || _text == "")
                return;
            // Only the first captured context value is passed, along with the stored text, font
            // settings, location and angle.
            _xx_x_x_______x____x_x_.__x_x_xx_x_xx__x__x__x_x._xx_x___x_x__x_____xxxxx
                (
                ____xx__x_x_xx__x_x__x__,
                _text,
                _fontFamily,
                _fontSize,
                _location,
                ___xx_xx____xxxxx_xxxx_
                );
        }
        /// <summary>
        /// The key is the sum of the seed's first four chars, and each char at index i is XORed
        /// with (key + i*7) % 255.
        /// </summary>
        static string DecodeString(string text,string seed){char key=(char)(seed[0]+seed[1]+seed[2]+seed[3]);char[] chars=text.ToCharArray();for(int i=0;i<chars.Length;i++){chars[i]=(char)(chars[i]^(key+i*7)%255);}return new string(chars);
        }
    }
}
namespace WelreLio._x_x__xx__x_x_x__xxxx_xx.__x_x____x__xx____x____
{
    public class CachedImage<T>
    {
        public T Value { get; private set; }
        public CoreFx.System.Drawing._x_x___xxxxx__x___xxxx Size { get; private set; }
        public CoreFx.System.Drawing._x_x___xxxxx__x___xxxx DisplaySize { get; private set; }
        public int BitsPerPixel { get; private set; }
        public int ByteCount { get; private set; }
        /// <summary>
        /// Stays null until a caller sets it, because the constructor never assigns it.
        /// </summary>
        public DateTime? LastAccessed { get; set; }
        public CachedImage
                (
        T value,
        CoreFx.System.Drawing._x_x___xxxxx__x___xxxx size,
        CoreFx.System.Drawing._x_x___xxxxx__x___xxxx displaySize,
        int bitsPerPixel
                )
        {
            Value = value;
            Size = size;
            DisplaySize = displaySize;
            BitsPerPixel = bitsPerPixel;
            // Bits per pixel is integer-divided by 8 before it is multiplied by the two size
            // components, so 32 gives 4 bytes per pixel, 24 gives 3 and anything below 8 gives a
            // ByteCount of 0.
            ByteCount = (int)((int)(bitsPerPixel / 8) * size.___x_x_xxxxx__x_x_______ * size._xxxx__xxx___xx__x__xxxx);
        }
    }
    public struct ImageEntry
    {
        /// <summary>
        /// The struct's default value, with every property at its default.
        /// </summary>
        public static readonly ImageEntry Empty = new ImageEntry();
        public bool IsAvailable
        {
            get
            {
                // Availability is read from Source on each access rather than stored.
                return Source._x_x_x_xxxx_xxxx___x;
            }
        }
        public WelreLio.____x___xxxxx_x_xx_xxxx.__xxx_xxx_x_x_xx_x____x Source { get; set; }
        public CoreFx.System.Drawing._x_x___xxxxx__x___xxxx Size { get; set; }
        public Guid Id { get; set; }
        public _x_xxxxx____xx_x__xxxx_x Kind { get; set; }
    }
    public class ImageEventArgs : EventArgs
    {
        public Guid Id { get; set; }
    }
    public class ImageResult<T>
    {
        public T Value { get; set; }
        public bool IsValid { get; set; }
        public CoreFx.System.Drawing._x_x___xxxxx__x___xxxx Size { get; set; }
        public int BitsPerPixel { get; set; }
    }
}
