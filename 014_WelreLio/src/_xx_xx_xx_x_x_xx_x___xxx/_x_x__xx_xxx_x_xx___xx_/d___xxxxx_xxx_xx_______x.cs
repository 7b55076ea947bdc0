/*
 * Defines two drawable items and a generic image cache with background loading. The first item
 * draws a rectangle at an opacity and rotation, the second draws a text string at a position, and
 * both store references taken from a frame during setup so that drawing can use them later. The
 * abstract manager keeps decoded images in a cache and queues load requests by key, ignoring a
 * request while the same key is pending. A worker handler loads the image, rescales it to fit the
 * key's size, stores it under the key's source string and raises an event carrying the key's Guid.
 * Subclasses supply the format-specific loading, resizing and conversion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CoreFx.System.Drawing;
using WelreLio;
using WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx;

namespace WelreLio._xx_xx_xx_x_x_xx_x___xxx._x_x__xx_xxx_x_xx___xx_
{
    /// <summary>
    /// Item drawn as a rectangle with opacity and optional rotation; the setup method must run
    /// before drawing, because drawing reads fields that only setup fills.
    /// </summary>
    public sealed class ___xxxxx_xxx_xx_______x : __x___xx__xx___x__x__x_
    {
        /// <summary>
        /// Counts constructions across all instances, since every constructor call increments it.
        /// </summary>
        public static int __xx__xx_x_x_xxx_x_x_xx;

        /// <summary>
        /// The drawn rectangle when there is no rotation, otherwise the box that a helper computes
        /// from the rectangle and the rotation.
        /// </summary>
        private RectangleF _bounds;

        private RectangleF _rect;

        private float _opacity;

        public override void _x__xxx__x_x_xxx_xx_xxxx() => _xx____x_xxx_x_x___xx_xx._xx__xx_xxx_xxx_x___xxx._xx__xx_x_xx___xx__x_x_x(this);

        public ___xxxxx_xxx_xx_______x()
        {
            __xx__xx_x_x_xxx_x_x_xx++;
        }

        // ---

        #region Properties
        public override RectangleF __xx___x_x_____xx_ => _bounds;
        #endregion

        // ---

        public void ___x_xxxx_xxxx___xxxx(__x_xx__x_x____x_x_xxx_ frame, RectangleF rect, float opacity, float rotation = 0f)
        {
            // The base helper runs first, and each input value is then passed to a second base
            // method together with a masked name built by Unmask.
            _xxx_xx____x___xx__x();
            _xxxx__x__xxx_xx_x__x(Unmask("A_\"<.8:\u0008\u000E\\!", ""), rect.X);
            _xxxx__x__xxx_xx_x__x(Unmask("", "\u007F`L³Í}?Ö"), rect.Y);
            _xxxx__x__xxx_xx_x__x(Unmask("", ""), rect.Width);
            _xxxx__x__xxx_xx_x__x(Unmask("ÄØ§¿³·\u0087\u008B\u008BÛ´abuqT", ""), rect.Height);
            _xxxx__x__xxx_xx_x__x(Unmask("", "1å \u000F\u0095ôÁ×[¬"), opacity);
            _xxxx__x__xxx_xx_x__x(Unmask("UU%%5", "¹\txø}Ù\u00A0#\u000C"), rotation);

            // The unrotated rectangle is kept apart from _bounds because drawing needs the
            // original rectangle and the rotation, while _bounds may be the enlarged rotated box.
            _rect = rect;
            _opacity = opacity;
            _xxx_xx___xxxx_x_x_x__x = rotation;

            // Rotation is compared with exactly zero, so even a tiny nonzero angle goes through
            // the helper.
            if(_xxx_xx___xxxx_x_x_x__x == 0f)
            {
                _bounds = rect;
            }
            else
            {
                _bounds = _xx___x___x_____x__xx___._xxx___x_xx__xx_x_x_x_x_(rect, _xxx_xx___xxxx_x_x_x__x);
            }

            // The frame and three of its members are cached here, so a later change to the frame's
            // members is not seen until setup runs again.
            ___x___x___xx_x_xxx__xx_ = frame;
            _xx__xx_xxx_x_xx_xxxx = frame._xxx_x_x__xxxxx_x__xxx__;
            _x_xxx__x__xxx___xx____ = frame._xx___x__xx_x_xxx__xx_;
            __xxxxx__x___x__x____ = frame._x_x__x___xx____x__x__x;
        }

        #region extracted helpers
        /// <summary>data is both mask and cipher — bytes are easily read, this is not encryption, it's a technical safeguard against machine scrapers, not anyone who tries a little harder</summary>
        private static string Unmask(string data, string key)
        {
            // The first four key characters are summed into one char, and each data character is
            // XORed with (e + index * 7) % 255; for a sum of 300, index 0 uses 45 and index 1 uses
            // 52, and running the result through again restores the input.
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = data.ToCharArray();
            for(int t = 0; t < s.Length; t++)
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            return new string(s);
        }
        #endregion

        // ---

        public sealed override void _xxxxx___xxx_xx_xx_____()
        {
            // Drawing is skipped only when both cached frame members report zero for that
            // property, then skipped again for zero or negative width or height.
            if(_x_xxx__x__xxx___xx____.__xxx___x_xx___xx__xx___ == 0 &&
               _xx__xx_xxx_x_xx_xxxx.__xxx___x_xx___xx__xx___ == 0) return;

            // return if invisible or too small
            if(_rect.Width <= 0 || _rect.Height <= 0)
                return;

            // When this flag is set, the item is drawn twice, first exactly as in the plain branch
            // and then a second pass with other arguments.
            if(___xx_xxx_xx__xx_x_x_)
            {
                ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xx_x____xxxx_x__xxxxx(_xx__xx_xxx_x_xx_xxxx, _x_xxx__x__xxx___xx____, __xxxxx__x___x__x____, _rect, _xxx_xx___xxxx_x_x_x__x,
                    _opacity, _x_xx___xx_x___xx_xxx__x._xx___xxx____x____xx___x, 0f);

                // When the tested field is zero, mode 2 is passed and the last argument is Sign(0)
                // * value = 0; otherwise mode 1 is passed with the frame method's value negated
                // for a negative field.
                ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xx_x____xxxx_x__xxxxx(__xxxx_xxxxxx_x__xxxxx.__xx_xxx__x________xx, _x_x_xxx__x_xx__xxxx_x__, __xxxxx__x___x__x____, _rect, _xxx_xx___xxxx_x_x_x__x,
                    _opacity, (_x_xx___xx_x___xx_xxx__x)(_xx__xx__x___xxx_x__x_xx == 0 ? 2 : 1), System.Math.Sign(_xx__xx__x___xxx_x__x_xx) * ___x___x___xx_x_xxx__xx_.__x__xxxx__xxxxx_xx__x());
            }
            else
            {
                ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xx_x____xxxx_x__xxxxx(
                    _xx__xx_xxx_x_xx_xxxx, _x_xxx__x__xxx___xx____, __xxxxx__x___x__x____, _rect, _xxx_xx___xxxx_x_x_x__x,
                    _opacity, _x_xx___xx_x___xx_xxx__x._xx___xxx____x____xx___x, 0f);
            }
        }
    }

    /// <summary>
    /// Item that draws a text string; its bounds come from measuring the text with the given font
    /// at setup time.
    /// </summary>
    public sealed class _x____xxx___xxx___xxx_
            : __x___xx__xx___x__x__x_
    {
        public static int __x__x__x__x_____x_x___x;

        private RectangleF _bounds; // the bounding box that contains all characters

        private PointF _position;

        private string? _fontName;

        private float _fontSize;

        private string? _text;

        // ---

        public override void _x__xxx__x_x_xxx_xx_xxxx() => _xx____x_xxx_x_x___xx_xx.____xx_x__x_____x___x_x._xx__xx_x_xx___xx__x_x_x(this);

        public _x____xxx___xxx___xxx_()
        {
            __x__x__x__x_____x_x___x++;
        }

        #region CanvasItem inherited Properties
        public sealed override RectangleF __xx___x_x_____xx_
        => _bounds;
        #endregion

        #region Initialization
        /// <summary>
        /// Values are passed to the base helpers first, as in the rectangle item, and the text and
        /// font are stored before they are measured.
        /// </summary>
        public void __xx_x___xx_xx_xxxx_x__(__x_xx__x_x____x_x_xxx_ frame, PointF position, string fontName, float fontSize, string text, float rotation)
        {
            _xxx_xx____x___xx__x();
            _xxxx__x__xxx_xx_x__x(Unmask("ûñÆÍÇÓ®¦á\u008E", ""), position.X);
            _xxxx__x__xxx_xx_x__x(Unmask("", ""), position.Y);
            _xxxx__x__xxx_xx_x__x(Unmask("680\u0011?\u001A\0ä", ""), fontSize);
            _xxxx__x__xxx_xx_x__x(Unmask("vpB@V", "×\u009B-v¥l\u0093o"), rotation);
            _position = position;
            _fontName = fontName;
            _fontSize = fontSize;
            _text = text;

            // The measured size is placed at the position as the top-left corner; the box is
            // rotated afterwards, so it grows for a nonzero angle.
            var size = frame._x_xxxx_xxx_x_xxx__x__x._xxx_x_xx___x_x_xx____(text, fontName,
                fontSize);
            _bounds = new RectangleF(position, size);

            // The rotation field is written only after the bounds are computed, so the helper
            // receives the rotation argument directly.
            if(rotation != 0f)
            {
                _bounds = _xx___x___x_____x__xx___._xxx___x_xx__xx_x_x_x_x_(_bounds, rotation);
            }

            _xxx_xx___xxxx_x_x_x__x = rotation;
            ___x___x___xx_x_xxx__xx_ = frame;
            _xx__xx_xxx_x_xx_xxxx = frame._xxx_x_x__xxxxx_x__xxx__;
            _x_xxx__x__xxx___xx____ = frame._xx___x__xx_x_xxx__xx_;
            __xxxxx__x___x__x____ = frame._x_x__x___xx____x__x__x;
        }
        #endregion

        /// <summary>
        /// Null or empty text and a zero or negative font size draw nothing; the font name is not
        /// checked here.
        /// </summary>
        public override void _xxxxx___xxx_xx_xx_____()
        {
            // return if invisible or too small
            if(_fontSize <= 0 || _text == null || _text == "")
                return;

            ___x___x___xx_x_xxx__xx_._x_xxxx_xxx_x_xxx__x__x.__xxxx_xxxx__xx_x__x__x_(_xx__xx_xxx_x_xx_xxxx, _text, _fontName, _fontSize, _position, _xxx_xx___xxxx_x_x_x__x);
        }

        // data is both mask and cipher, so;
        // - bytes are easily read
        // - this is *not encryption*, it's for masking!
        // - it's a technical safe guard against machine scrapers, not anyone who tries a little harder
        private static string Unmask(string data, string key)
        {
            // Same masking routine as the other classes, kept private to each of them.
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = data.ToCharArray();
            for(int t = 0; t < s.Length; t++)
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            return new string(s);
        }
    }
}

namespace WelreLio._xx_xx_xx_x_x_xx_x___xxx._xxxxxxxxx_x_x_xx_x_xx
{
    /// <summary>
    /// Cache entry holding an image with its current size, original size, bits per pixel and a
    /// derived byte count; only the nullable timestamp can be changed after construction.
    /// </summary>
    public class _xx__x_xxxxx_x_xx_x_x<T>
    {
        public T?					_x_____x____x__x____xx_ { get; private set; }

        public SizeF 				_x_xx____x_____x_x___x { get; private set; }

        public SizeF              _x_xxx_xxxx____xx__x_xx { get; private set; }

        public Int32				___xxxx__x___x__x___xx_x { get; private set; }

        public int                ____xx__xxx____xxx__xx__ { get; private set; }

        public DateTime? __x___x__xxx_x_xx______x { get; set; }

        public _xx__x_xxxxx_x_xx_x_x (T? image, SizeF size, SizeF originalSize, Int32 bitsPerPixel)
        {
            _x_____x____x__x____xx_ = image;
            _x_xx____x_____x_x___x = size;
            _x_xxx_xxxx____xx__x_xx = originalSize;
            ___xxxx__x___x__x___xx_x = bitsPerPixel;

            // The bits are divided by 8 before multiplying, in integers, so 32 bits per pixel at
            // 100 by 50 gives 4 * 100 * 50 = 20000.
            ____xx__xxx____xxx__xx__ = (int)(bitsPerPixel/8
                                             * size.Width
                                             * size.Height);
        }
    }

    /// <summary>
    /// Request key; as a struct without its own Equals, list lookups compare it field by field, so
    /// two requests that differ only in Guid count as different keys.
    /// </summary>
    public struct _xx__x_x_xx__x_xx_x__xx {
        public static readonly _xx__x_x_xx__x_xx_x__xx ____x_x_xxx_xxx____xx_;

        /// <summary>
        /// Forwards a flag from the nested source descriptor, which is used for the conversion step
        /// during loading.
        /// </summary>
        public bool ____xx__x_xxx______x_x => __xxx_x__xx_x_x_x__x_x_x._x__x_xx____xxx__x_xxx__;

        public WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_x__xxx_______x_xx_x __xxx_x__xx_x_x_x__x_x_x {get;set;}
        public SizeF _xxxx_x____x_xx_xxxxxx__ { get; set; }
        public Guid _x__xx_xx__x_x___x_x_x_ { get; set; }
        public _xxxx___x____xx_xx_xx___ _x_x______x____xxx____x_ { get;set; }
    }

    /// <summary>
    /// Event data that carries only the Guid of the request whose image finished loading.
    /// </summary>
    public class ___xxx__x_xx_______x : EventArgs
    {
        public Guid _xx_x_xx__x_xxx_x_xx__x { get; set; }
    }

    /// <summary>
    /// Result of a format-specific load: the image, a success flag, the image's size and an integer
    /// that becomes the entry's bits per pixel.
    /// </summary>
    public class _xx___xx____xxxx__x___<T>
    {
        public T? 			_x__xx_xxxxxx_xxx____xx_ { get; set; }
        public bool			___xx____xx__x_xx__xx__ { get; set; }
        public SizeF 		___xx__xxx____xx_x_____x { get; set; }
        public int			________xxx_xxx_x____x_ { get; set; }
    }

    /// <summary>
    /// Image manager whose subclasses decode from a stream, from two kinds of source string, and
    /// resize or convert images; the base class decides when to load, fit and cache.
    /// </summary>
    public abstract class _xxx__x_x_x_xx_x__xx__xx<TImage> : IImageManager
    {
        /// <summary>Gets a specific image from the given stream.</summary>
        protected abstract _xx___xx____xxxx__x___<TImage> ___x_xxxx___xxx__x_x___(Stream stream);

        // ---

        protected abstract _xx___xx____xxxx__x___<TImage> __xxxxx__xxx_xx_x__x__(string source);
        protected abstract _xx___xx____xxxx__x___<TImage> ________x_x_x______x_x_x(string source);

        // IMAGE RESCALING

        protected abstract TImage _xx_x__xxx__xxxxxx_xxx_(TImage image, SizeF size);

        protected abstract TImage _xxxx___x_xx_x___x_x__x_(TImage image, __xxxx_xxxxxx_x__xxxxx option);

        public abstract __xxxx_xxxxxx_x__xxxxx _xx_x__x_____xx_xx____(_xx__x_x_xx__x_xx_x__xx key);

        public abstract __xxxx_xxxxxx_x__xxxxx _xx_x__x_____xx_xx____(TImage image);

        #region  class extracted members
        public event EventHandler<___xxx__x_xx_______x>? _x__x____x_______xxxx___;
        /// <summary>
        /// Cached images; entries are written under the source string, while lookups take the whole
        /// key.
        /// </summary>
        private readonly ______xx_x___xxxxxx_x_xx<TImage> _cache = new();
        /// <summary>
        /// Keys already queued and not yet finished; every access is made under a lock on this
        /// list, because requests and the worker handler can run on different threads.
        /// </summary>
        private readonly List<_xx__x_x_xx__x_xx_x__xx> _pending = new();
        private readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.___x_x_x_xx___x__xxxx__x<_xx__x_x_xx__x_xx_x__xx> _workQueue;
        #endregion

        public _xxx__x_x_x_xx_x__xx__xx()
        {
            // The queue is given the value 2 and the worker handler, which it calls for each
            // enqueued key.
            _workQueue = new WelreLio.__xxx_xxxxx_xxxx__xxx_.___x_x_x_xx___x__xxxx__x<_xx__x_x_xx__x_xx_x__xx>(2, __x_x_x_x__xxxx__xx___x);
        }

        // event handling
        private void OnImageLoaded(Guid id)
        {
            // The event is raised with the request's Guid only when a handler is attached.
            if(_x__x____x_______xxxx___ != null)
                _x__x____x_______xxxx___(this, new ___xxx__x_xx_______x { _xx_x_xx__x_xxx_x_xx__x = id });
        }

        /// <summary>
        /// These three lookups go straight to the cache and do not start a load.
        /// </summary>
        public bool _xxxxxx_x_x___x_____x__(_xx__x_x_xx__x_xx_x__xx key) => _cache.__x__x__xxxxx_x_x__x_x_(key);

        public TImage _______x__x__xx___xxxx(_xx__x_x_xx__x_xx_x__xx key) => _cache._xxx__x__x__x_x_xxx__xx(key);
        public SizeF _xxx_x_xx___x_xx_xxxx(_xx__x_x_xx__x_xx_x__xx key) => _cache._x_x_xx__xx__xxx_x__xx_(key);

        // ---

        /// <summary>data is both mask and cipher — bytes are easily read, this is not encryption, it's a technical safeguard against machine scrapers, not anyone who tries a little harder</summary>
        private static string Unmask(string data, string key)
        {
            char e = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] s = data.ToCharArray();
            for(int t = 0; t < s.Length; t++)
                s[t] = (char)(s[t] ^ (e + t * 7) % 255);
            return new string(s);
        }

        /// <summary>
        /// Passes the path straight to the cache.
        /// </summary>
        public void _x_x_xxx_xx_xx_x__xx_(string path) => _cache._xxx___x___x_x_x_x_xx_x_(path);

        /// <summary>
        /// Requests an asynchronous load, so the caller does not wait for the image.
        /// </summary>
        public void _x__x__xxxx_____xx_xxx_x(_xx__x_x_xx__x_xx_x__xx key)
        {
            lock(_pending)
            {
                // A key that is already pending is not queued again, so duplicate requests made
                // before completion cause only one load.
                if(!_pending.Contains(key))
                {
                    _pending.Add(key);
                    _workQueue._x_x_x____x_xx__xx__xx_(key);
                }
            }
        }

        /// <summary>
        /// Worker handler for one queued key; it returns early when loading fails, without raising
        /// the event.
        /// </summary>
        public void __x_x_x_x__xxxx__xx___x(_xx__x_x_xx__x_xx_x__xx key)
        {
            _xx__x_xxxxx_x_xx_x_x<TImage>? cached = Load(key);
            if(cached == null)
                return;

            // The fitted size is computed from the entry's original size with the key's size and
            // mode.
            SizeF size =
                _x________x__xx__x_xx_x_._x_x_x____x__x_xx_______(cached._x_xxx_xxxx____xx__x_xx, key._xxxx_x____x_xx_xxxxxx__, key._x_x______x____xxx____x_);

            // A cached entry at another size is rescaled from its current image and stored again,
            // so a later request for a smaller size shrinks the entry.
            if(cached._x_xx____x_____x_x___x != size)
            {
                Log._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unmask("öÎÁÐº®\u00A0²ü\u008A\u0087\u0090\u009Fe'hgsN\nJ\u0008Bf9;{\u0019X\rWVþ¾î³", "\u0010\u008Dô\u0012ö¾©,³2|ÐÏÒ"), new object[] { cached._x_xx____x_____x_x___x, size, key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____ }));

                _xx__x_xxxxx_x_xx_x_x<TImage> resized = new (
                    _xx_x__xxx__xxxxxx_xxx_(cached._x_____x____x__x____xx_, size),
                    size,
                    cached._x_xxx_xxxx____xx__x_xx,
                    cached.___xxxx__x___x__x___xx_x
                );

                _cache._x________xxx_____x_xxx_(key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____, resized);
            }

            // The event is raised before the key leaves the pending list, so a handler that asks
            // for the same key sees it as still pending.
            OnImageLoaded(key._x__xx_xx__x_x___x_x_x_);

            lock(_pending)
            {
                _pending.Remove(key);
            }
        }

        /// <summary>
        /// Returns the cached entry when it is wide enough for the request, otherwise loads from
        /// the source, fits and caches it; returns null when the subclass reports failure.
        /// </summary>
        private _xx__x_xxxxx_x_xx_x_x<TImage>? Load(_xx__x_x_xx__x_xx_x__xx key) {
            bool needsLoad = false;

            // check in cache
            _xx__x_xxxxx_x_xx_x_x<TImage>? cached = _cache._xx_x_xx_xxxx__x_x_x__x(key);
            // Only a missing entry or one narrower than the requested fitted width causes a
            // reload; a taller request at the same width does not.
            if(cached == null)
                needsLoad = true;
            else {
                var requestedSize = _x________x__xx__x_xx_x_._x_x_x____x__x_xx_______(cached._x_xxx_xxxx____xx__x_xx, key._xxxx_x____x_xx_xxxxxx__, key._x_x______x____xxx____x_);

                if(requestedSize.Width > cached._x_xx____x_____x_x___x.Width)
                    needsLoad = true;
            }
            if(needsLoad)
            {
                _xx___xx____xxxx__x___<TImage> loaded;
                TImage? image;
                SizeF targetSize, fittedSize, limitedSize;

                // The source kind chooses the loader: one subclass method for one kind of string,
                // an embedded resource stream for the next, the other string method for the third,
                // and an exception for any other kind.
                if(key.__xxx_x__xx_x_x_x__x_x_x._x__x__x___xx__x____xxx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_._xx_x__xxxxx_xx_xxxxx___)
                {
                    loaded = ________x_x_x______x_x_x(key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____);
                } else if(key.__xxx_x__xx_x_x_x__x_x_x._x__x__x___xx__x____xxx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.____xx_xx_x__x_x____x___)
                {
                    // The resource is looked up by the source string in the assembly that defines
                    // IImageManager, and the stream is disposed after decoding.
                    using (Stream? rawInput = typeof(IImageManager).Assembly.GetManifestResourceStream(key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____)) {
                        loaded = ___x_xxxx___xxx__x_x___(rawInput);
                    }
                } else if(key.__xxx_x__xx_x_x_x__x_x_x._x__x__x___xx__x____xxx == WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_._xx_x__xxxxxx_x_x____x_.___x_____x_xx____xx_x__x)
                {
                    loaded = __xxxxx__xxx_xx_x__x__(key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____);
                }
                else
                {
                    throw new Exception(Unmask("", "Iò¯è\u0085") + "_x__x__x___xx__x____xxx" + Unmask("$d|9", "æ·\u0080ä,Ï\u0001\u001Bg³Ûº(M9\u00AD") + "__xxx_x__xx_x_x_x__x_x_x");
                }

                // A failed load is logged with the source string and nothing is cached.
                if(!loaded.___xx____xx__x_xx__xx__) {
                    Log._x__xxx_xx_______x_xxxx_(WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_xxxx__x_xxx__x______.FormatMessage(Unmask("òÚ«¥µ³þ\u0091\u0083Ó\u0096mht7wHMT_a3\u007F+", "]S\u0094oÞy"), new object[] { key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____ }));
                    return null;
                }

                image = loaded._x__xx_xxxxxx_xxx____xx_;

                targetSize = loaded.___xx__xxx____xx_x_____x;
                // The image is resized only when both the fitted size and the size limited by
                // 20000 differ from the loaded size; otherwise it keeps its loaded size.
                fittedSize = _x________x__xx__x_xx_x_._x_x_x____x__x_xx_______(loaded.___xx__xxx____xx_x_____x, key._xxxx_x____x_xx_xxxxxx__, key._x_x______x____xxx____x_);
                limitedSize = _x________x__xx__x_xx_x_._x______x_xx_xxxx_x___xx(loaded.___xx__xxx____xx_x_____x, 20000);
                if(fittedSize != loaded.___xx__xxx____xx_x_____x &&
                   limitedSize != loaded.___xx__xxx____xx_x_____x)
                {
                    // The wider of the two sizes wins; a fitted width of 800 and a limited width
                    // of 1200 give the 1200-wide size.
                    if(limitedSize.Width > fittedSize.Width){
                        targetSize = limitedSize;
                    } else {
                        targetSize = fittedSize;
                    }

                    // After resizing, the loaded image is disposed if its type implements
                    // IDisposable, because only the resized copy is kept.
                    image = _xx_x__xxx__xxxxxx_xxx_(loaded._x__xx_xxxxxx_xxx____xx_, targetSize);
                    ((object?)loaded._x__xx_xxxxxx_xxx____xx_ as IDisposable)?.Dispose();
                }

                // When the key's flag is set and the format value the subclass reports for the
                // image is below 64, the image is converted with a fixed option.
                if(key.__xxx_x__xx_x_x_x__x_x_x._xx_x_x_xxx_x____xxx_xx) {
                    if(_xx_x__x_____xx_xx____(image)._xxxx_x__x__x_xx__x__xx < 64) {
                        image = _xxxx___x_xx_x___x_x__x_(image, __xxxx_xxxxxx_x__xxxxx.___x_x___xx___xxx_x___);
                    }
                }

                // The entry records the target size as its current size and the loaded size as its
                // original size.
                cached = new (
                    image,
                    targetSize,
                    loaded.___xx__xxx____xx_x_____x,
                    loaded.________xxx_xxx_x____x_
                );

                // The entry is stored under the source string, so keys that share a source share
                // one entry.
                _cache._x________xxx_____x_xxx_(key.__xxx_x__xx_x_x_x__x_x_x.______xx___xx_xxxx_____, cached);
            }

            return cached;
        }

        /// <summary>
        /// A static logger whose name is produced by Unmask when the type is initialized.
        /// </summary>
        private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger	Log = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(Unmask(")ìîÐëÁÎÀ\u009Bû±«¡°¶\u0085\u009EÚ²nkvqqA\u0003}V#.5\u001A?\u000B\r\u0014\u001Fó", ""));
    }
}
