/*
 * Loads one image referenced from a note and exposes it as an SKSvg or a resized SKBitmap; the
 * source can be a web URL, a data URI, a local file or a LaTeX expression rendered to a bitmap.
 * The constructor splits the source into a caption, a URL and either a scale or a width
 * percentage. LoadAsync then downloads the source or hands off to LoadLocal; the loaders set Width
 * and Height and call the stored onLoaded callback. A failed download marks the image as an error,
 * so it reports the size of a shared SVG read from an embedded resource. Reference counting guards
 * Unload, and GetDisplayWidth, WidthForHeight and HeightForWidth turn the natural size into layout
 * sizes.
 */
using CSharpMath.SkiaSharp;
using Newtonsoft.Json;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace Ixlerio.Images
{
    public class NoteImage : IDisposable
    {
        /// <summary>
        /// Decoded raster image; it stays null until a raster load succeeds, after Unload, and for
        /// SVG or error images.
        /// </summary>
        SKBitmap _bitmap;
        SKSvg _svg;
        /// <summary>
        /// True from the start of LoadAsync until a load finishes. LoadLocal does nothing while
        /// this is false, so LoadAsync must run first.
        /// </summary>
        bool _loading;
        /// <summary>
        /// Counts failed decodes in LoadFromStream; LoadLocal stops opening the file once this
        /// reaches 2.
        /// </summary>
        int _failureCount;
        public string Source { get; private set; }
        public bool IsError { get; private set; }
        public string BaseDirectory { get; private set; }
        /// <summary>
        /// Raised and lowered by AddReference and RemoveReference with no bounds check; Unload
        /// refuses to run while it is positive unless forced.
        /// </summary>
        int _referenceCount;
        public float Scale => _scale;
        /// <summary>
        /// Multiplier applied by GetDisplayWidth after the natural-size limits and before the
        /// maxWidth cap.
        /// </summary>
        float _scale = 1;
        /// <summary>
        /// Fraction of the container width; when set it replaces the natural-size layout in
        /// GetDisplayWidth.
        /// </summary>
        float? _relativeWidth;
        public readonly string Caption;
        /// <summary>
        /// Refreshed at construction, in GetSvg and in successful GetBitmap calls;
        /// SecondsSinceLastAccess measures from it.
        /// </summary>
        DateTime _lastAccess;
        /// <summary>
        /// Kept in a field so the retry path and SetError can call it after LoadAsync has returned.
        /// </summary>
        Action _onLoaded;
        static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("7æðð¶ÒÉÉÑ×ì\u0082µ\u00AD¿¬\u0081\u0092\u009Dg", "ð£\u0089^å8§"));
        public NoteImage(string source, string baseDirectory)
        {
            BaseDirectory = baseDirectory;
            // When the source starts with a fixed prefix (compared case-insensitively), its first
            // seven characters are removed before the options are parsed.
            if (source.StartsWith(DecodeString("\u001Aêæô¢°\u0089", "A\u009Fá¹«ö¶äu^ó\u0080¾\u0001H"), StringComparison.InvariantCultureIgnoreCase))
            {
                source = source.Substring(7);
            }
            var info = new ImageSourceInfo(source);
            // A scale percentage wins over a width percentage; for example, 50 gives a scale of
            // 0.5. The width fraction is only used when no scale is given.
            if (info.ScalePercent != null)
            {
                _scale = (float)info.ScalePercent / 100;
            }
            else if (info.WidthPercent != null)
            {
                _relativeWidth = (float)info.WidthPercent / 100;
            }
            Caption = info.Caption;
            Source = info.Url;
            _lastAccess = DateTime.UtcNow;
        }
        /// <summary>
        /// Reads only the text after the first '#', lower-cased and split on '$'. An entry is kept
        /// only when it splits on '=' into exactly two non-empty parts. For example,
        /// "a.png#w=50$x$a=b=c" yields just ("w","50"). With no '#' the list is empty, and
        /// duplicate keys are kept in order.
        /// </summary>
        public static List<KeyValuePair<string, string>> ParseOptions(string source)
        {
            var options = new List<KeyValuePair<string, string>>();
            var hashIndex = source.IndexOf('#');
            if (hashIndex != -1)
            {
                foreach (var option in source.Substring(hashIndex + 1).ToLower().Split(new char[] { '$' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var parts = option.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parts.Length == 2)
                    {
                        var pair = new KeyValuePair<string, string>(parts[0], parts[1]);
                        options.Add(pair);
                    }
                }
            }
            return options;
        }
        /// <summary>
        /// Also true after an error, so NeedsLoading turns false once a download has failed.
        /// </summary>
        public bool IsLoaded => _bitmap != null || _svg != null || IsError;
        /// <summary>
        /// True before loading when the source has the SVG suffix, and also for error images, so
        /// GetBitmap returns null for those.
        /// </summary>
        public bool IsSvg => _svg != null || Source.EndsWith(DecodeString("x.\u0012\u000C", "(®\u0086ø.<{\u009C"), StringComparison.OrdinalIgnoreCase) || IsError;
        public bool NeedsLoading => !IsLoaded && !_loading;
        public float Width { get; private set; }
        public float Height { get; private set; }
        public SKSvg GetSvg()
        {
            // Returns the shared error SVG for failed images. An SVG source that is not yet
            // loaded, or has been unloaded, gives null.
            if (!IsSvg) throw new Exception(DecodeString("3ëÿ²øÎ\u0087ýãû", "h\"Ð\"¦ú¡\u0002\u0014W|"));
            if (IsError) return ErrorSvg;
            _lastAccess = DateTime.UtcNow;
            return _svg;
        }
        public double SecondsSinceLastAccess => (DateTime.UtcNow - _lastAccess).TotalSeconds;
        static SKSvg _errorSvg;
        /// <summary>
        /// Loaded on first use. On a parse failure the field is reset before rethrowing, so the
        /// next access tries again.
        /// </summary>
        static SKSvg ErrorSvg
        {
            get
            {
                if (_errorSvg != null) return _errorSvg;
                using (var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(DecodeString("\u0082Ë\u0080æÌ§ò", "H¹\u0080aÛ\u0087È"))) {
                    _errorSvg = new SKSvg();
                    try {
                        _errorSvg.Load(stream);
                    } catch {
                        _errorSvg = null;
                        throw;
                    }
                }
                return _errorSvg;
            }
        }
        const float DefaultAspectRatio = 1.618034f; // If we don't specify a canvas size, ~ 1:1.618
        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where the seed is the sum of the key's
        /// first four characters. The % is applied before the ^. For example, a seed of 250 at i =
        /// 1 gives 257 % 255 = 2. Applying it twice with the same key gives back the input.
        /// </summary>
        static string DecodeString(string text, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
        /// <summary>
        /// Rounds the requested size to whole pixels, so 99.6 x 50.4 becomes 100 x 50. It returns a
        /// new bitmap owned by the caller, or null when nothing is loaded or resizing throws.
        /// </summary>
        public SKBitmap GetBitmap(float width, float height)
        {
            if (IsSvg) return null;
            SKBitmap resized = null;
            var pixelWidth = (int)Math.Round(width);
            var pixelHeight = (int)Math.Round(height);
            if (_bitmap != null)
            {
                try
                {
                    resized = _bitmap.Resize(new SKImageInfo(pixelWidth, pixelHeight), SKFilterQuality.Medium);
                }
                catch (Exception ex)
                {
                    // Logs the source, the requested size, the original size and the exception,
                    // then returns null without touching the access time.
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("sE'.\"-\t\u0008\0U\u000FàëýññÁ\u008DÖÒ¶¤±§þ", "{LË¢ç") + Source + DecodeString("Ó\u008Em)", "aõMO\"~½\u009E") + string.Format("{0}", pixelWidth) + DecodeString("¹Ø\u0087", "Ãü)¯\u009Eø>h>ªf") + string.Format("{0}", pixelHeight) + DecodeString("抴", "") + string.Format("{0}", _bitmap.Width) + DecodeString("ô£Â", "i\"Xð¾D×\u000Bä\u00932") + string.Format("{0}", _bitmap.Height) + DecodeString("\u0081â", "\u00ADi\u0098\u000C\u009C") + string.Format("{0}", ex)));
                    return null;
                }
            }
            _lastAccess = DateTime.UtcNow;
            return resized;
        }
        internal async Task LoadAsync(Action onLoaded)
        {
            // Set before any await, so a NeedsLoading check made during the download already sees
            // the image as loading.
            _loading = true;
            _onLoaded = onLoaded;
            if (MediaHelper.IsWebUrl(Source))
            {
                try
                {
                    using (var download = await MediaHelper.HttpClient.GetStreamAsync(Source))
                    using (var buffer = new MemoryStream())
                    {
                        // The download is buffered into memory and rewound so the decoders get a
                        // seekable stream that starts at zero.
                        await download.CopyToAsync(buffer);
                        buffer.Seek(0, SeekOrigin.Begin);
                        // SVG or raster is chosen from the URL suffix only, not from the content.
                        if (Source.EndsWith(DecodeString("\t]C[", "_\u0012ÚÚVVüóB\u001A9"), StringComparison.OrdinalIgnoreCase))
                        {
                            _svg = new SKSvg();
                            try
                            {
                                _svg.Load(buffer);
                                Width = _svg.CanvasSize.Width;
                                Height = _svg.CanvasSize.Height;
                            }
                            catch
                            {
                                // Clearing the partly built SVG keeps IsLoaded false before the
                                // exception reaches the outer handler, which calls SetError.
                                _svg = null;
                                throw;
                            }
                        }
                        else
                        {
                            _bitmap = WelreLio.___xx_xxxxx__xx_xxxx_xx_.___x_xxxx__xx___x_xxx__.__xx__xxxx_xxxx__xxxx__(buffer);
                            Width = _bitmap.Width;
                            Height = _bitmap.Height;
                        }
                        // The callback runs only after Width and Height are set.
                        _loading = false;
                        _onLoaded?.Invoke();
                    }
                }
                catch (Exception ex)
                {
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("àÔÐß±¼¦¹³Ä\u0087\u009D\u0098eaaq=MFS^%g", "") + Source + DecodeString("'\u0004", "â\u009BØÅ,Öl") + string.Format("{0}", ex)));
                    SetError();
                }
            }
            else LoadLocal();
        }
        /// <summary>
        /// The attempt number drives the retry: an IOException schedules LoadLocal again, and any
        /// other failure raises _failureCount.
        /// </summary>
        void LoadFromStream(Stream stream, string extension, int attempt)
        {
            try
            {
                if (extension.EndsWith(DecodeString("＼漭", "â\r+ÊH"), StringComparison.OrdinalIgnoreCase))
                {
                    _svg = new SKSvg();
                    try
                    {
                        _svg.Load(stream);
                        Width = _svg.CanvasSize.Width;
                        Height = _svg.CanvasSize.Height;
                    }
                    catch
                    {
                        _svg = null;
                        throw;
                    }
                }
                else
                {
                    _bitmap = WelreLio.___xx_xxxxx__xx_xxxx_xx_.___x_xxxx__xx___x_xxx__.__xx__xxxx_xxxx__xxxx__(stream);
                    // The decoder can return null; that counts as a failure instead of throwing.
                    if (_bitmap != null)
                    {
                        Width = _bitmap.Width;
                        Height = _bitmap.Height;
                    }
                    else
                    {
                        Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("óÝª¦´¼ÿ\u0092\u0082Ô\u0097lku8vKLS^b", "¤++º\u0086Q{Ë\t") + Source + DecodeString("潸", "8jÔP¨³N")));
                        _failureCount++;
                    }
                }
            }
            catch (IOException ex)
            {
                // Attempts 0 and 1 retry after 200 ms, so there are at most three tries. The early
                // return leaves _loading true, so the guard in LoadLocal lets the retry through.
                // The retry rereads Source, not this stream, and the delay is not awaited.
                if (attempt < 2)
                {
                    Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("ÀüÔÕ×ÜÒ¤ê½·¾\u0082\u0084\u009A\u009C#c|yxC\r", "¤Ë\u0006\u001Câ+:áôU") + Source));
                    Task.Delay(200).ContinueWith(task => { LoadLocal(attempt + 1); });
                    return;
                }
                else
                {
                    Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("DxPY[\\$g", "") + string.Format("{0}", attempt) + DecodeString("\u001A5!\"3.JK7\u0001ãâþáõÌÄ\u0091ÔÐ§©½µ\u0085É\u0099\u009A\u009Fah4", "[ó\u0006ä\t<QÉ×\u007F`:Ç") + Source + DecodeString("áÂ", "¶dGy~'²\t") + string.Format("{0}", ex)));
                    _failureCount++;
                }
            }
            catch (Exception ex)
            {
                Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("牚瑓瑌晠弸偼", "F?D\u0005\u001D¢Ñs") + Source + DecodeString("ÌÝ", "féÎ×HØÀ»ª¶") + string.Format("{0}", ex)));
                _failureCount++;
            }
            // Reached on success and on failures that are not retried. The callback also runs on
            // failure even though no image is set, so IsLoaded stays false and NeedsLoading turns
            // true again.
            _loading = false;
            _onLoaded?.Invoke();
        }
        public void LoadLocal(int attempt = 0)
        {
            // Quits unless LoadAsync or a pending retry has marked the image as loading.
            if (!_loading) return;
            if (Source.StartsWith(LatexPrefix))
            {
                var latex = LatexSource.Parse(Source);
                // Renders at three times the size and divides back, so a 300 x 90 bitmap reports
                // 100 x 30 logical units.
                var renderScale = 3f;
                _bitmap = RenderLatex(latex.Expression, latex.Color, latex.Color, renderScale);
                if (_bitmap != null)
                {
                    Width = _bitmap.Width / renderScale;
                    Height = _bitmap.Height / renderScale;
                }
                _loading = false;
                _onLoaded?.Invoke();
            }
            else if (MediaHelper.TryParseDataUri(Source, out var extension))
            {
                // The base64 payload is everything after the first comma of the data URI.
                var commaIndex = Source.IndexOf(',');
                using (var dataStream = new MemoryStream(Convert.FromBase64String(Source.Substring(commaIndex + 1))))
                {
                    LoadFromStream(dataStream, extension, attempt);
                }
            }
            else
            {
                // Tries the path as given, then relative to BaseDirectory, then with two fixed
                // substitutions.
                var path = Source.Replace('\\', '/');
                if (!File.Exists(path))
                    path = Path.Combine(BaseDirectory, path);
                if (!File.Exists(path))
                {
                    path = path.Replace(DecodeString("JBM", ""), DecodeString("S", "îÜ¸ö ãxr"));
                    path = path.Replace(DecodeString("Ü59", ""), DecodeString("Ì", ""));
                }
                if (File.Exists(path))
                {
                    // After two failed decodes the file is not opened again. The return leaves
                    // _loading true and skips the callback.
                    if (_failureCount < 2)
                    {
                        using (var fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            extension = Path.GetExtension(path);
                            LoadFromStream(fileStream, extension, attempt);
                        }
                    }
                    else
                    {
                        Log._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("¸\u0095a`k5tBY\u0011^^/!1?B\u001D\u001FW\u0012êí÷º", "") + string.Format("{0}", _failureCount) + DecodeString("Ò\u008Dheje3\u0004l[O)))u)\u0013DQ", "\rmªÍxqh\u0082\u00AD") + Source));
                        return;
                    }
                }
                else
                {
                    // For a missing file, only a log entry is written; _loading stays true and no
                    // callback fires.
                    Log._xx__x__x__xx_xx_xxxx_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(DecodeString("员垿塒壮叡嬽呜埬㒬呫嫪圴噯噯噮阽妬袨系袾", "ËÞÐ\\BoJúZ\u0097£/@0") + Source));
                }
            }
        }
        /// <summary>
        /// Measures with a 2000-unit width limit and adds 4 units of padding on each side, all
        /// multiplied by scale. For example, content of 100 x 20 at scale 3 gives a 324 x 84
        /// bitmap. The scale matrix lets drawing use unscaled units.
        /// </summary>
        public static SKBitmap RenderLatex(string latex, SKColor textColor, SKColor errorColor, float scale)
        {
            var painter = new MathPainter
            {
                LaTeX = latex,
                TextColor = textColor,
                ErrorColor = errorColor,
            };
            var size = painter.Measure(2000).Size;
            float padding = 4;
            using (var surface = SKSurface.Create(new SKImageInfo((int)((size.Width + padding * 2) * scale), (int)((size.Height + padding * 2) * scale))))
            {
                surface.Canvas.SetMatrix(SKMatrix.CreateScale(scale, scale));
                painter.Draw(surface.Canvas, CSharpMath.Rendering.FrontEnd.TextAlignment.BottomRight, default(CSharpMath.Structures.Thickness), padding, padding);
                using (var image = surface.Snapshot())
                    return SKBitmap.FromImage(image);
            }
        }
        /// <summary>
        /// Encodes at quality 100. The intermediate bitmap is disposed once the stream has been
        /// created.
        /// </summary>
        public static Stream RenderLatexToPng(string latex, SKColor textColor, SKColor errorColor, float scale)
        {
            using (var bitmap = RenderLatex(latex, textColor, errorColor, scale))
                return bitmap.Encode(SKEncodedImageFormat.Png, 100).AsStream();
        }
        /// <summary>
        /// Takes its size from the error SVG, which can throw if the resource fails to load, and
        /// then calls the callback.
        /// </summary>
        void SetError()
        {
            IsError = true;
            Width = ErrorSvg.CanvasSize.Width;
            Height = ErrorSvg.CanvasSize.Height;
            _onLoaded?.Invoke();
        }
        public readonly static string LatexPrefix = DecodeString("¹º\u0096\u0081ÊØÑ", "1\u0082\u007F¡ENì");
        public void AddReference() => _referenceCount++;
        public void RemoveReference() => _referenceCount--;
        public bool IsReferenced => _referenceCount > 0;
        /// <summary>
        /// Throws while the image is referenced unless forced. The bitmap is disposed, but the SVG
        /// is only dropped. Dispose calls this without force.
        /// </summary>
        public void Unload(bool force = false)
        {
            if (_referenceCount > 0 && !force) throw new Exception(DecodeString("⎿⎡⏣⏧叼偁傣倩\b⠯站幾」s", "àå\u0004-È") + Source);
            if (_bitmap != null)
            {
                _bitmap.Dispose();
                _bitmap = null;
            }
            if (_svg != null)
            {
                _svg = null;
            }
        }
        public bool HasRelativeWidth => _relativeWidth != null;
        /// <summary>
        /// A relative width rounds to the nearest pixel: 600 * 0.25 + 0.5 = 150.5 gives 150.
        /// Otherwise the natural size is used, and only raster images are limited to it.
        /// </summary>
        internal int GetDisplayWidth(float availableWidth, float? maxWidth, float containerWidth) => (_relativeWidth != null) ? (int)(containerWidth * _relativeWidth + 0.5f) :
            GetDisplayWidth(availableWidth, maxWidth, Width, Height, _scale, !IsSvg);
        static float AspectRatio(float width, float height)
        {
            // A zero dimension falls back to the default ratio, which also avoids dividing by
            // zero.
            return width == 0 || height == 0 ? DefaultAspectRatio : width / height;

        }
        /// <summary>
        /// Trace for 800 available, 400 x 200 natural, scale 1.5 and a max of 250: the ratio is 2,
        /// so the result is 400; the natural limit brings it to 200; scaling gives 300; the cap
        /// gives 250. maxWidth is always the last clamp.
        /// </summary>
        static int GetDisplayWidth(float availableWidth, float? maxWidth, float width, float height, float scale, bool limitToNaturalSize)
        {
            var ratio = AspectRatio(width, height);
            var result = (int)Math.Floor(availableWidth / ratio);
            if (RenderSettings.FitToAvailableWidth && availableWidth < result)
            {
                result = (int)availableWidth;
            }
            if (limitToNaturalSize && height < result)
            {
                result = (int)height;
            }
            result = (int)(result * scale);
            if (maxWidth != null && maxWidth.Value < result)
            {
                result = (int)maxWidth.Value;
            }
            return result;
        }
        /// <summary>
        /// For a 400 x 200 image, a height of 50 gives 100; images with a zero dimension use the
        /// default ratio.
        /// </summary>
        internal int WidthForHeight(int height) => (int)Math.Floor(height * AspectRatio(Width, Height));
        /// <summary>
        /// For a 400 x 200 image, a width of 100 gives 50, rounded down.
        /// </summary>
        internal int HeightForWidth(int width) => (int)Math.Floor(width / AspectRatio(Width, Height));
        public void Dispose() => Unload();
    }
}
