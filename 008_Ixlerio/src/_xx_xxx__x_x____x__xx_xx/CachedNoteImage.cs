/*
 * Holds one image referenced from a note and loads it lazily as a raster bitmap, an SVG, or a
 * LaTeX formula rendered to a bitmap. The constructor parses the source string into path, label
 * and scale. The async method at 185 starts every load: it downloads web URLs itself and hands
 * formula, data-URI and file sources to the method at 301, which feeds streams through
 * LoadFromStream. Each finished load sets Width and Height, clears _loading and invokes the stored
 * callback. Lock and Unlock keep Release from freeing a bitmap in use, and the sizing helpers turn
 * the aspect ratio and scale into display widths.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using CSharpMath.Rendering;
using CSharpMath.Rendering.FrontEnd;
using CSharpMath.SkiaSharp;
using CSharpMath.Structures;
using SkiaSharp;
using SkiaSharp.Extended.Svg;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx {
    public class CachedNoteImage : IDisposable {
        private SKBitmap _bitmap;
        private SKSvg _svg;
        /// <summary>
        /// Set when a load starts and cleared when it finishes. The method at 301 returns at once
        /// while this is false, so it only does work after the method at 185 has set it or during
        /// an IO retry.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Counts decode and read failures. Once it reaches 2, the method at 301 no longer opens
        /// the file.
        /// </summary>
        private int _failures;
        /// <summary>
        /// Nesting counter: two Lock calls need two Unlock calls before IsLocked turns false.
        /// </summary>
        private int _lockCount;
        /// <summary>
        /// Set only when the source gives no ScalePercent. It makes the method at 455 scale a
        /// reference width instead of fitting the image.
        /// </summary>
        private float? _fixedScale;
        public readonly string Label;
        /// <summary>
        /// Refreshed on construction and on successful access through 108 and 151. IdleSeconds is
        /// measured from it.
        /// </summary>
        private DateTime _lastAccess;
        /// <summary>
        /// Stored at load start so the IO retry path and ShowBrokenImage can notify the same caller
        /// later.
        /// </summary>
        private Action _onLoaded;

        public string SourcePath { get; private set; }
        public bool IsBroken { get; private set; }
        public string BaseDirectory { get; private set; }
        /// <summary>
        /// Defaults to 1, so an unscaled image is used at its fitted size; a ScalePercent of 150
        /// makes it 1.5.
        /// </summary>
        private float _scale = 1f;
        public float Scale{get{return  _scale;}}
          /// <summary>
          /// Used as the aspect ratio when a dimension is zero, for example before loading.
          /// </summary>
          const float GoldenRatio = (float)1.6180339887498948482045868;


        /// <summary>
        /// Key strings shorter than four characters leave the text unchanged. Otherwise one
        /// character is formed from the sum of the first four key characters, and each text
        /// character i is XORed with (that value + 7*i) % 255, which keeps the length.
        /// </summary>
        static string Unscramble(string text,string key) { if (key.Length < 4) return text; var k=(char)(key[0]+key[1]+key[2]+key[3]);
 var xs=text.ToCharArray(); for(int i=0;i<xs.Length;i++){xs[i]=(char)(xs[i]^((k+(i*7))%255));} return new string(xs);
            }

        public CachedNoteImage(string source, string baseDirectory) {
            BaseDirectory = baseDirectory;
            // A matching seven-character prefix is compared without regard to case and cut off
            // before parsing.
            if (source.StartsWith(Unscramble("´°\u008C\u0082ÔÚÓ","?zó%@ë\u008F\u0094\u0086»Tµ ="), StringComparison.InvariantCultureIgnoreCase)) {
                source =
                    source.Substring(7);
            }
            var info = new ImageSourceInfo(source);
            // ScalePercent takes precedence, so when both are present the fixed scale stays unset;
            // for example, 50 gives a _scale of 0.5.
            if (info.ScalePercent.HasValue) {
                _scale=
                    info.ScalePercent.GetValueOrDefault() / 100.0f;
            } else if (info.FixedScalePercent.HasValue) {
                _fixedScale =
                    info.FixedScalePercent.GetValueOrDefault() / 100.0f;
            }
            Label =
                info.Label;
            SourcePath =
                info.Path;
            _lastAccess = DateTime.UtcNow;
        }

        /// <summary>
        /// Reads options after the first '#': the text is lowercased, split on '$', and each part
        /// is kept only if splitting on '=' gives exactly two non-empty pieces. For example,
        /// "a.png#W=10$x$k=a=b" yields only ("w","10"). Without '#' the list is empty.
        /// </summary>
        public static System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, string>> _____xxx__x___xxxx_xxx_(string url){var result=new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string,string>>();
            var hashIndex = url.IndexOf('#');
            if (hashIndex != -1) {
                string[] parts =
                    url.Substring(hashIndex+1)
                        .ToLower()
                        .Split(new[]{'$'},
                            StringSplitOptions.RemoveEmptyEntries);
                foreach (string part in
                    parts) {
                    string[] pair =
                        part.Split(new[]{'='},
                            StringSplitOptions.RemoveEmptyEntries);
                    if (pair.Length == 2) {
                        var entry =
                            new
                                System.Collections.Generic.KeyValuePair
                                <string,
                                    string>(pair[0],
                                    pair[1]);
                        result.Add(entry);

                    }
                }
            }

            return result;
        }

        public bool IsLoaded {
            // A broken image counts as loaded, so NeedsLoading stays false after ShowBrokenImage.
            get { return _bitmap != null || _svg != null ||
                         IsBroken;
            }
        }

        public bool IsSvg {
            // Broken images also report as SVG, so callers take the SVG path and receive
            // BrokenImageSvg from 108.
            get { return _svg != null || SourcePath.EndsWith(Unscramble("ú¨\u0094\u008E","Ö¡×\u0084N"),
                StringComparison
                    .OrdinalIgnoreCase) ||
            IsBroken;
            }
        }

        /// <summary>
        /// A load that fails in LoadFromStream clears _loading while leaving IsLoaded false, so
        /// this turns true again and the image can be requested anew.
        /// </summary>
        public bool NeedsLoading{get{return !IsLoaded && !_loading;}}

        public float Width { get; private set; }

        public float Height { get; private set; }

        /// <summary>
        /// Throws for non-SVG images. It returns the shared broken SVG without touching the access
        /// time, and otherwise returns _svg, which is null until loading has finished.
        /// </summary>
        public SKSvg ___xxx____x__xx_x_xx_x__() {
            if (!IsSvg) {
                throw new Exception(Unscramble("",""));
            }

            if (IsBroken) {
                return BrokenImageSvg;
            }

            _lastAccess = DateTime.UtcNow;
            return _svg;
        }

        public double IdleSeconds { get{return (DateTime.UtcNow - _lastAccess).TotalSeconds;}}

        static SKSvg _brokenImageSvg;

        /// <summary>
        /// Loaded once from an embedded resource and cached statically for all instances. If Load
        /// throws, the cache is reset to null so the next access tries again, and the exception
        /// propagates to the caller.
        /// </summary>
        static SKSvg BrokenImageSvg {
            get {
                if (_brokenImageSvg != null) {
                    return _brokenImageSvg;
                }

                using (
                    Stream resource =Assembly.GetExecutingAssembly().GetManifestResourceStream(Unscramble("",
                        "|rÖ{îN\u0094")
                    )
                ) {
                    _brokenImageSvg = new SKSvg();

                    try {
                        _brokenImageSvg
                            .Load(resource);
                    } catch {
                        _brokenImageSvg = null;
                        throw;
                    }
                }

                return _brokenImageSvg;
            }
        }

        /// <summary>
        /// Returns null for SVG images and for a bitmap not yet loaded. Otherwise it returns a new
        /// resized bitmap owned by the caller; for example, 99.6 x 50.4 becomes 100 x 50.
        /// </summary>
        public SKBitmap _xxx____x_x_xx_xxx____x(float width,
            float height) {
            if (IsSvg) {
                return null;
            }

            SKBitmap resized = null;
            var targetWidth =
                (int) Math.Round(width);
            var targetHeight =
                (int) Math.Round(height);
            if (_bitmap != null) {
                try {
                    resized =
                        _bitmap.Resize(
                            new SKImageInfo(targetWidth,
                                targetHeight),
                            SKFilterQuality.Medium);
                } catch (Exception ex) {
                    Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("åßÍÐÌ·£¾¶ÿ\u0095\u008E\u0095\u0097jdv8}OYYZ2i",
                            "") + SourcePath + Unscramble("<WE\u0011","") + string.Format("{0}", targetWidth) + Unscramble("Úz)","\u009CQ2ÚD\u009C") + string.Format("{0}", targetHeight)
                        + Unscramble("?@_[Vb","") + string.Format("{0}", _bitmap.Width) + Unscramble("-l;","Õ0ÅAÛ\u0010òù^¥â\nÀ|") +
                         string.Format("{0}",
                            _bitmap.Height) + Unscramble("&\u0003","f\u0093ð1") + string.Format("{0}",
                            ex)));

                    // A failed resize is logged and returns null without refreshing the access
                    // time.
                    return null;
                }
            }

            _lastAccess = DateTime.UtcNow;
            return resized;
        }

        internal async Task _x_xx__xxx_xxxxx_x_xx___(Action onLoaded) {
            // Both fields are set before any await, so the callback is in place whichever path
            // finishes the load.
            _loading = true;
            _onLoaded = onLoaded;
            if (MediaHelper.IsWebUrl(SourcePath)) {
                try {
                    using (var download =
                        await MediaHelper.Client.GetStreamAsync(SourcePath)) {
                        using (var buffer =
                            new MemoryStream()) {
                            // The response is copied into memory and rewound to position 0,
                            // because the copy leaves the position at the end and the decoders
                            // read from the current position.
                            await download.CopyToAsync(buffer);
                            buffer.Seek(0, SeekOrigin.Begin);
                            if (SourcePath.EndsWith(Unscramble("",""),
                                StringComparison.OrdinalIgnoreCase)) {
                                _svg = new SKSvg();
                                try {
                                    _svg.Load(buffer);
                                    Width =
                                        _svg.CanvasSize
                                            .Width;
                                    Height =
                                        _svg.CanvasSize
                                            .Height;
                                } catch {
                                    // Clearing _svg keeps a partly loaded SVG from making IsLoaded
                                    // true; the rethrow reaches the outer catch, which shows the
                                    // broken image.
                                    _svg = null;
                                    throw;
                                }
                            } else {
                                // A null decode result makes the next line throw, which also ends
                                // in the broken-image path.
                                _bitmap =
                                    WelreLio.SkiaCommon.SkiaBitmapDecoder.Decode(buffer);
                                Width =
                                    _bitmap.Width;
                                Height =
                                    _bitmap.Height;
                            }

                            // _loading is cleared before the callback runs, so the callback
                            // already sees the loaded state.
                            _loading = false;
                            var callback =
                                _onLoaded;
                            if (callback != null) {
                                callback();
                            }
                        }
                    }
                } catch (Exception ex) {
                    Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("ñÃ¡¬\u00A0£·\u008A\u0082Ó\u0096mht~pB\u000CZW /*v",
                            "\u0087*¡aùà1zÇ") + SourcePath + Unscramble("\u0092\u008F","½nU'\u0089I·rCÜZ") +
                        string.Format("{0}",
                            ex)));
                    ShowBrokenImage();
                }
            } else {
                // Local, data-URI and formula sources start at attempt 0 of the IO retry count.
                ___x__xx_xx_xx__x_xxx___(0);
            }
        }

        /// <summary>
        /// Chooses SVG or raster decoding by the extension's suffix. Decode and read failures
        /// increase _failures instead of showing the broken image.
        /// </summary>
        void LoadFromStream(Stream stream,
            string extension, int attempt) {
            try {
                if (extension.EndsWith(Unscramble("®ôøò","aDya~Bß\r}ÊKÜÅ"), StringComparison.OrdinalIgnoreCase)) {
                    _svg = new SKSvg();

                    try {
                        _svg.Load(stream);
                        Width = _svg.CanvasSize.Width;
                        Height = _svg.CanvasSize.Height;
                    } catch {
                        _svg = null;
                        throw;
                    }
                } else {
                    _bitmap =
                        WelreLio.SkiaCommon.SkiaBitmapDecoder.Decode(stream);
                    if (_bitmap != null) {
                        Width =
                            _bitmap.Width;
                        Height =
                            _bitmap.Height;
                    } else {
                        Logger.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("",
                                "Öîý\u0095Ë\u0004J¸") + SourcePath +
                            Unscramble("À\"kycsD\\\u0013S2h!#1\u0008","")));
                        _failures++;
                    }
                }
            } catch (IOException ioException) {
                // Attempts 0 and 1 schedule another run of the method at 301 after 200 ms and
                // return early. This leaves _loading true, which that method needs in order to
                // proceed, and holds the callback back. The third IO error is logged and counted.
                if (attempt < 2) {
                    Logger.__xx_xxxxxxxx___xxxxx_xx(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("£\u009Dtuw|rD\n]W^\"$:<B\0\u001D\u0016\u0019à¬",
                            "õ.\u00994¾£Ë+Ó\u0094\u000Eè¶È") +
                        SourcePath));
                    var retryDelay = 200;
                    Task.Delay(retryDelay).ContinueWith(task => {
                        ___x__xx_xx_xx__x_xxx___(attempt + 1);
                        return;
                    });
                    return;
                } else {
                    Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("",
                            "") + string.Format("{0}", attempt)
                        + Unscramble("",
                            "®aµ^Ôf\u0006") + SourcePath +
                        Unscramble("kx","(ÎÕ\u0084çXI") + string.Format("{0}",
                            ioException)));
                    _failures++;
                }
            } catch (Exception ex) {
                Logger._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("",
                        "") + SourcePath +
                    Unscramble(";(","ÛfnP¤M}Ø") + string.Format("{0}",
                        ex)));
                _failures++;
            }

            // Reached after success and after counted failures alike, so the callback fires in
            // both cases and the caller has to check IsLoaded.
            _loading = false;
            _onLoaded?.Invoke();
        }

        public void ___x__xx_xx_xx__x_xxx___(int attempt = 0) {
            if (!_loading) {
                return;
            }

            // Formula sources start with the prefix at 449. They are rendered at three times their
            // size for sharpness, and Width and Height are divided back down; for example, a 300 x
            // 90 bitmap reports 100 x 30.
            if (SourcePath.StartsWith(_xxxxx_xx__xx_____x_xx_)) {
                var formula = LatexSource.Parse(SourcePath);
                var formulaScale = (float) 3.0;
                // The formula colour serves as both text and error colour.
                _bitmap = _xx__x_xx_xx_xx_xxxx___x(formula.Expression, formula.Color, formula.Color, formulaScale);
                if (_bitmap != null) {
                    Width =
                        _bitmap.Width / formulaScale;
                    Height =
                        _bitmap.Height / formulaScale;
                }

                _loading = false;
                _onLoaded?.Invoke();
                return;
            }

            if (MediaHelper.TryParseDataUri(SourcePath,
                out var extension)) {
                // The base64 payload is everything after the first comma; the extension comes from
                // TryParseDataUri.
                var commaIndex = SourcePath.IndexOf(',');
                using (
                    Stream data =
                        new
                            MemoryStream(System
                                .Convert.FromBase64String(SourcePath.Substring(commaIndex
                                              + 1)))) {
                    LoadFromStream(data, extension,
                        attempt);
                }
            } else {
                // Separators are normalised first. A path that does not exist as given is retried
                // relative to BaseDirectory, then with two fixed substring replacements.
                var path = SourcePath.Replace('\\', '/');
                if (!File.Exists(path)) {
                    path = Path.Combine(BaseDirectory, path);
                }

                if (!File.Exists(path)) {
                    path = path.Replace(Unscramble("tlo", "\u0006Y\u008Ec(S¼"), Unscramble("<", "\u00A0Qã>³ëS"));
                    path =
                        path.Replace(Unscramble("\u009Fõù",""), Unscramble("\u0087",""));
                }

                if (File.Exists(path)) {
                    // After two counted failures the file is not opened again. The method logs and
                    // returns, leaving _loading set and the callback uncalled.
                    if (_failures < 2) {
                        using (
                            var file =
                                new FileStream(path, FileMode.Open, FileAccess.Read)) {
                            // The extension from the real path replaces any value left by
                            // TryParseDataUri.
                            extension =
                                Path.GetExtension(path);

                            LoadFromStream(file, extension, attempt);
                        }
                    } else {
                        Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("Kdqp{\u0005DRIa..?1\u0001\u000FR\rï§âúýÇ\u008A",
                                "") +
                            string.Format("{0}",
                                _failures) + Unscramble("",
                                "¿K²?%,\u0013eÞoð") +
                            SourcePath));
                        return;
                    }
                } else {
                    // A missing file is only logged; _loading stays true and no callback fires.
                    Logger._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(Unscramble("¾\u0093gjq;LFD\u0017_3-:6\0\n\u0003\u0013]ýîæ¹ÁÓ\u008E",
                            "cêì¼A¸+°F¹E¥à") +
                        SourcePath));
                }
            }
        }


        /// <summary>
        /// Measures the formula with a width limit of 2000, adds 4 units of padding on each side,
        /// and sizes the surface by scale. For example, 50 x 20 at scale 3 gives 174 x 84 pixels.
        /// The canvas matrix lets drawing use unscaled units. The caller owns the returned bitmap.
        /// </summary>
        public static SKBitmap _xx__x_xx_xx_xx_xxxx___x(
            string latex, SKColor textColor, SKColor errorColor,
            float scale) {
            var painter = new MathPainter {
                LaTeX =
                    latex,
                TextColor =
                    textColor,
                ErrorColor =
                    errorColor
            };

            var size =
                painter.Measure(2000).Size;
            const float padding = 4;
            using (var surface = SKSurface.Create(
                new SKImageInfo(
                    (int) ((size.Width +
                            padding * 2) * scale),
                    (int) ((size.Height +
                            padding * 2) * scale)))) {
                surface.Canvas.SetMatrix(
                    SKMatrix.CreateScale(scale, scale));
                painter.Draw(surface.Canvas,
                    CSharpMath.Rendering.FrontEnd.TextAlignment.BottomRight, default(Thickness),
                    padding, padding);
                using (var image =
                    surface.Snapshot()) {
                    return SKBitmap.FromImage(image);
                }
            }
        }

        /// <summary>
        /// Renders the formula, encodes it as PNG and returns a stream over the encoded data; the
        /// intermediate bitmap is disposed once encoding is done.
        /// </summary>
        public static Stream _xx_xx____x_xxxx_xxxxx_x(
            string latex, SKColor textColor, SKColor errorColor,
            float scale) {
            using (var bitmap = _xx__x_xx_xx_xx_xxxx___x(
                       latex, textColor,
                       errorColor,
                       scale)) {
                return
                    bitmap.Encode(SKEncodedImageFormat
                        .Png, 100).AsStream();
            }
        }

        /// <summary>
        /// Takes its size from the shared SVG, so a failure to load that resource surfaces here as
        /// an exception.
        /// </summary>
        void ShowBrokenImage() {
            IsBroken = true;
            Width = BrokenImageSvg.CanvasSize.Width;
            Height = BrokenImageSvg.CanvasSize.Height;
            _onLoaded?.Invoke();
        }

        public void Lock(){++_lockCount;}
        public void Unlock(){--_lockCount;}
        public bool IsLocked{get{return _lockCount>0;}}

        /// <summary>
        /// Throws while locked unless forced. It frees the bitmap and drops the SVG but keeps
        /// IsBroken, Width and Height, so a broken image still counts as loaded afterwards.
        /// </summary>
        public void Release(bool force = false) {
            if (_lockCount > 0 && !force) {
                throw new Exception(Unscramble("",
                        "") +
                    SourcePath);
            }

            if (_bitmap != null) {
                _bitmap.Dispose();
                _bitmap = null;
            }

            if (_svg != null) {
                _svg = null;
            }
        }

        private static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger Logger = WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.GetLogger(Unscramble("",""));
        /// <summary>
        /// Prefix that marks formula sources in the method at 301.
        /// </summary>
        public static readonly string _xxxxx_xx__xx_____x_xx_ = Unscramble("",
                "bßèÜù\u0086Æí8M");

        public bool HasFixedScale{get{return _fixedScale.HasValue;}}


        /// <summary>
        /// A fixed scale multiplies the reference width and rounds half up; for example, 600 * 0.25
        /// + 0.5 = 150.5, which becomes 150.
        /// </summary>
        internal int __xx_____xxx_xx___x__xxx(float available, float? maxWidth,
            float referenceWidth) {
            if (_fixedScale.HasValue) {
                return (int) (referenceWidth * _fixedScale + 0.5f);
            }

            // Raster images are also capped by their natural height in FitWidth; SVGs, including
            // broken ones, are not.
            return FitWidth(available, maxWidth,
                Width, Height, _scale,
                !IsSvg);
        }

        static float AspectRatio(float width,
            float height) {
            if (width == 0 ||
                height == 0) {
                return GoldenRatio;
            }

            return width / height;
        }

        /// <summary>
        /// Example: available 800 for a 400 x 200 raster gives a ratio of 2 and 400. The raster cap
        /// at height lowers it to 200, scale 1.5 raises it to 300, and a maxWidth of 250 gives 250.
        /// The option flag caps the result at available.
        /// </summary>
        static int FitWidth(float available, float? maxWidth,
            float width, float height, float scale,
            bool isRaster) {
            var ratio = AspectRatio(width, height);
            var result = (int) Math.Floor(available / ratio);
            if (EditorOptions.___x_x___xx___x___xx____ &&
                available < result) {
                result = (int) available;
            }

            if (isRaster &&
                height < result) {
                result = (int) height;
            }

            result =
                (int) (result * scale);
            if (maxWidth.HasValue &&
                maxWidth.Value < result) {
                result = (int) maxWidth.Value;
            }

            return result;
        }

        /// <summary>
        /// For a 400 x 200 image, 50 gives 100; a zero dimension falls back to the golden ratio.
        /// </summary>
        internal int WidthForHeight(int height) {
            return (int) Math.Floor(height *
                                    AspectRatio(
                                        Width,
                                        Height));
        }

        /// <summary>
        /// For a 400 x 200 image, 100 gives 50; the result is floored.
        /// </summary>
        internal int HeightForWidth(int width) {
            return (int) Math.Floor(width /
                                    AspectRatio(
                                        Width,
                                        Height));
        }

        /// <summary>
        /// Uses the non-forced Release, so disposing a locked image throws.
        /// </summary>
        public void Dispose() {
            Release();
        }
    }
}
