/*
 * Loads images of a generic type TImage on request, keeps them in a cache and raises an event as
 * each one becomes ready. ___x__xx_xxx_xxxxxx__xxx puts a key on _loadQueue unless that key is
 * already pending. ________x_x_x_x__x_xx_x_ calls LoadEntry, refits the cached size to the key
 * when needed, raises the event and clears the pending mark. LoadEntry picks one of three abstract
 * loaders by the key's kind, resizes or recolors through abstract hooks, and stores the entry
 * under the key's source string. Subclasses supply the decoding, resizing and color work for their
 * TImage.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CoreFx.System.Drawing;

namespace WelreLio._x_____xx_x___x_x_xx_.__x_x_x_xx__xx__xxxx___x
{
    public abstract class ImageManager<TImage> : IImageManager
    {
        /// <summary>
        /// Created in the constructor with the value 2 and ________x_x_x_x__x_xx_x_ as a delegate;
        /// within this class keys are added to it only by ___x__xx_xxx_xxxxxx__xxx.
        /// </summary>
        private readonly WelreLio._x_x_xxx__x____x_xx_xx._x_x____xxxxx__x__x_x_<_xx_x__x__xx_xxxxxx_x___>
            _loadQueue;

        public event EventHandler<_x___xxx_xxxxx_x__x_xxx_> _xx___xx__x__x__x_x___xx;

        /// <summary>
        /// One loader per source kind; each returns a result whose flag LoadEntry checks before it
        /// uses the image.
        /// </summary>
        protected abstract __xxx___x__x_x_____x_x__<TImage> __x_xxxxx_x__xx__x_x_x__(Stream stream);
        protected abstract __xxx___x__x_x_____x_x__<TImage> _x__x_x___xx_x_xxx_xxx__(string path);
        protected abstract __xxx___x__x_x_____x_x__<TImage> ____x__xx__xx_xxx___xx_x(string source);

        /// <summary>
        /// Resize and recolor hooks, which LoadEntry and ________x_x_x_x__x_xx_x_ call with an
        /// image and a target size or a fixed color.
        /// </summary>
        protected abstract TImage ____xx____x__x_____x_x_(TImage image, SizeF size);

        protected abstract TImage __xx____x___x__xxx__xx_(TImage image,
            _____x____xx_xxxxxxxxx_ color);

        /// <summary>
        /// Entries are written under the key's source string but read back by passing the whole
        /// key.
        /// </summary>
        private readonly __x_x_xxx_xxx_xxx__x<TImage>
            _cache = new ();

        /// <summary>
        /// Holds keys that are queued and not yet finished, and every access locks this list.
        /// Contains compares the struct by value, so two keys with equal properties count as one
        /// request.
        /// </summary>
        private readonly List<_xx_x__x__xx_xxxxxx_x___> _pending = new ();

        public abstract _____x____xx_xxxxxxxxx_ __x__xx_x_x__x_xx__x__x(
            _xx_x__x__xx_xxxxxx_x___ key);

        public abstract _____x____xx_xxxxxxxxx_ __x__xx_x_x__x_xx__x__x(
            TImage image);

        public ImageManager() => _loadQueue =
            new (2, ________x_x_x_x__x_xx_x_);

        /// <summary>
        /// The null-conditional call lets the event be raised safely when it has no subscribers.
        /// </summary>
        private void OnImageLoaded(Guid id)
        {
            _xx___xx__x__x__x_x___xx?.Invoke(this, new _x___xxx_xxxxx_x__x_xxx_
            {
                _x__x____x____x__xx_x__x = id
            });
        }

        /// <summary>
        /// These four members forward to the cache and never start a load.
        /// </summary>
        public bool ___x_xx_____x____xxxx_xx(_xx_x__x__xx_xxxxxx_x___ key) =>
            _cache._xx__xxxx__xxxx__x_xx_xx(key);

        public TImage _x__x__xxxx___xx________(_xx_x__x__xx_xxxxxx_x___ key) =>
            _cache.___xx_xxxxxxx____xx__x_x(key);

        public SizeF ___xx_xx____x__xx__x(_xx_x__x__xx_xxxxxx_x___ key) =>
            _cache._xx_xx_xx_xxxxxx__x____x(key);

        public void _x__xx___x_x_xx__xxxxx(string path) =>
            _cache._xx_xxx_xx_x__xx_x__x___(path);

        /// <summary>
        /// The check and the add run under one lock, so two threads requesting the same key enqueue
        /// it once; the key stays in _pending until ________x_x_x_x__x_xx_x_ removes it after
        /// raising the event.
        /// </summary>
        public void ___x__xx_xxx_xxxxxx__xxx(_xx_x__x__xx_xxxxxx_x___ key)
        {
            lock (_pending)
            {
                if (!_pending.Contains(key))
                {
                    _pending.Add(key);
                    _loadQueue._x_x_xxx_____x_xxxx_xx_x(key);
                }
            }
        }

        /// <summary>
        /// As a static field of a generic class, this logger exists once per closed TImage type.
        /// </summary>
        private static readonly WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__.ILogger Logger =
            WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxx__x____x____xxx_x_
                .GetLogger(nameof(ImageManager<TImage>));

        private __xx_x_xxxx__x__x__x___x<TImage>
            LoadEntry(_xx_x__x__xx_xxxxxx_x___ key)
        {
            // A load is needed when nothing is cached, or when fitting the cached original size to
            // the key's size and mode gives a width larger than the stored width. An equal or
            // smaller width reuses the cached image, and height is not compared.
            bool needsLoad = false;
            var entry = _cache.__xxxx___xxx__xx(key);

            if (entry == null)
            {
                needsLoad = true;
            }
            else
            {
                SizeF fittedSize = ____x_____x__x_xx_____.____xxxx__x_xxx___xxx___
                    (entry._x_x_xxxxx__x____x_x_, key._x_xxxx__xxx_xxx__x_xx_,
                        key.__x_xx_xxx_x_x__xxxx_xx_, false);
                if (fittedSize.Width > entry.__xxxx_______x___x__x___.Width)
                {
                    needsLoad = true;
                }
            }

            if (needsLoad)
            {
                __xxx___x__x_x_____x_x__<TImage> result;
                TImage image;
                SizeF size, fittedSize, limitedSize;
                // The key's kind selects the loader: a source string, a manifest resource from the
                // assembly holding IImageManager, or a path; any other kind throws before anything
                // is loaded.
                if (key._xx__x_xxxx___xx___xx_x._x_xx___xx_xx__x_x___x_ ==
                    WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx____x_x_xx__xx_x._xx__xx_x____x_x_xx_x_x_)
                {
                    result = ____x__xx__xx_xxx___xx_x(key._xx__x_xxxx___xx___xx_x.
                        __xxxx_xxxxxx____x_x_x_x);
                }
                else if (key._xx__x_xxxx___xx___xx_x._x_xx___xx_xx__x_x___x_ ==
                         WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx____x_x_xx__xx_x.____x_xx__xx_x____xxxx__)
                {
                    // The stream is disposed as soon as the loader returns, so an implementation
                    // must finish reading it inside __x_xxxxx_x__xx__x_x_x__.
                    using (Stream stream =
                           typeof(IImageManager).Assembly.GetManifestResourceStream(key._xx__x_xxxx___xx___xx_x.
                               __xxxx_xxxxxx____x_x_x_x))
                    {
                        result = __x_xxxxx_x__xx__x_x_x__(stream);
                    }
                }
                else if (key._xx__x_xxxx___xx___xx_x._x_xx___xx_xx__x_x___x_ ==
                         WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x_xx____x_x_xx__xx_x._xx___x_xx___xx_____x_x_)
                {
                    result = _x__x_x___xx_x_xxx_xxx__(key._xx__x_xxxx___xx___xx_x.
                        __xxxx_xxxxxx____x_x_x_x);
                }
                else
                {
                    throw new Exception(nameof(ImageManager<TImage>) + "_x_xx___xx_xx__x_x___x_" +
                                        Decode("y\u000F\tN", "\u00A0'ï¡ß\u0092ò") +
                                        nameof(key._xx__x_xxxx___xx___xx_x));
                }

                // A failed load is logged with its source and returns null without touching the
                // cache, so a later call tries again.
                if (!result._____x____x_x__xx_x_xx)
                {
                    Logger._xx_x_x_xxxx_x_x__x__xxx(
                        WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x
                        (Decode("{%\"><\u0004G\u001A\u001A\\ïåðü¿ÏÀÕÜ§é«ç£", "x>Ü©ÃíU\u009Dyb1"),
                            new object[] { key._xx__x_xxxx___xx___xx_x.__xxxx_xxxxxx____x_x_x_x }), 133);
                    return null;
                }

                image = result.___xx__xxx_x_x__xx__x___;
                size = result._xx_x_xx__xx_______x____;
                fittedSize = ____x_____x__x_xx_____.____xxxx__x_xxx___xxx___(
                    result._xx_x_xx__xx_______x____, key._x_xxxx__xxx_xxx__x_xx_,
                    key.__x_xx_xxx_x_x__xxxx_xx_, false);
                // The fitted size and a size from the helper called with 20000 are both worked out
                // from the loaded size, and a resize happens only when neither of them equals it.
                limitedSize = ____x_____x__x_xx_____.______x_xx__xxxx_x__x_(result._xx_x_xx__xx_______x____, 20000);

                if (fittedSize != result._xx_x_xx__xx_______x____ &&
                    limitedSize != result._xx_x_xx__xx_______x____)
                {
                    // The wider of the two sizes wins: with a fitted 400×10 and 20000×500 from the
                    // other helper, the image is resized to 20000×500.
                    if (limitedSize.Width > fittedSize.Width)
                    {
                        size = limitedSize;
                    }
                    else
                    {
                        size = fittedSize;
                    }

                    image =
                        ____xx____x__x_____x_x_(result.___xx__xxx_x_x__xx__x___, size);
                    (result.___xx__xxx_x_x__xx__x___ as IDisposable)?.Dispose();
                }

                // When the key's flag is set and the color hook's result for the image has a
                // member below 64, the image is recolored with a fixed color member.
                if (key._xx__x_xxxx___xx___xx_x.__xx_x_xxx_xxxx__x_xx__)
                {
                    if (__x__xx_x_x__x_xx__x__x(image)._x__x___________xxx_ < 64)
                    {
                        image = __xx____x___x__xxx__xx_
                            (image, _____x____xx_xxxxxxxxx_._xx_x_x_x____xxxx_);
                    }
                }

                // The entry keeps the chosen size next to the loaded size, and later fitting uses
                // the loaded size as the original.
                entry = new __xx_x_xxxx__x__x__x___x<TImage>(image, size,
                    result._xx_x_xx__xx_______x____, result.__x_x___x_x_x_xxx__xx);

                _cache.__x_x_x_xx___xx___x__x__(
                    key._xx__x_xxxx___xx___xx_x.__xxxx_xxxxxx____x_x_x_x, entry);
            }

            return entry;
        }

        /// <summary>
        /// Handles queued keys; a null entry from a failed load ends the call without raising the
        /// event.
        /// </summary>
        public void ________x_x_x_x__x_xx_x_(_xx_x__x__xx_xxxxxx_x___ key)
        {
            var entry = LoadEntry(key);
            if (entry == null) return;

            // The entry is fitted again for this key, because LoadEntry can return a cached entry
            // sized for another key with the same source. When the stored size differs, a copy
            // resized from the stored image replaces the cached entry.
            SizeF size = ____x_____x__x_xx_____.____xxxx__x_xxx___xxx___
                (entry._x_x_xxxxx__x____x_x_, key._x_xxxx__xxx_xxx__x_xx_,
                    key.__x_xx_xxx_x_x__xxxx_xx_, false);
            if (entry.__xxxx_______x___x__x___ != size)
            {
                Logger._xx_x_x_xxxx_x_x__x__xxx(
                    WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x
                    (Decode("%\u001BöåéóÏÏ\u008FßÐ¥¬·ù\u0086\u0095\u0081\u0098Ü\u007F;o9TH\u000EN\r>jy#m\u001BD",
                            "W4á\nª\u001A\u008Dv\u008BàíZß"),
                        new object[]
                        {
                            entry.__xxxx_______x___x__x___, size,
                            key._xx__x_xxxx___xx___xx_x.__xxxx_xxxxxx____x_x_x_x
                        }), 75);
                var resized = new __xx_x_xxxx__x__x__x___x<TImage>
                (
                    ____xx____x__x_____x_x_(entry._x_xx__x_xx___xx__xx_x__, size),
                    size, entry._x_x_xxxxx__x____x_x_,
                    entry.__xxxxx_xx__xx__xx__xxx);

                _cache.__x_x_x_xx___xx___x__x__(key._xx__x_xxxx___xx___xx_x.__xxxx_xxxxxx____x_x_x_x,
                    resized);
            }

            // The event carries the key's Guid and is raised before the key leaves _pending, so a
            // handler that requests the same key again is ignored.
            OnImageLoaded(key.___x_x___x_xx_xxxx__x);

            lock (_pending)
            {
                _pending.Remove(key);
            }
        }

        /// <summary>
        /// Same XOR transform as the drawable types' Decode; the key must hold at least four chars.
        /// </summary>
        private static string Decode(string data, string key)
        {
            char seed = (char) (key[0] + key[1] + key[2] + key[3]);
            char[] chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
