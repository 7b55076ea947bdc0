/*
 * Loads one image named by a source string and exposes its size, pixels or vector drawing to a
 * layout caller. LoadAsync sets the loading flag and stores the callback. It then either downloads
 * web sources itself or calls Load, which renders a formula for MathPrefix sources, decodes an
 * inline base64 payload, or opens a file tried as given and then under BaseFolder. Results land in
 * _bitmap or _svg with Width and Height set, and web failures mark the image broken so a shared
 * placeholder SVG stands in. Callers size the image with GetDisplayWidth, HeightToWidth and
 * WidthToHeight, count users with AddUse and ReleaseUse, and free pixels with Unload. Text
 * literals are stored scrambled and restored at run time by Unscramble.
 */
using System.Collections.Concurrent;
using System.Reflection;
using System.Web;
using CSharpMath.Rendering;
using Newtonsoft.Json.Linq;
using ReverseMarkdown.Converters;
using SkiaSharp.Extended.Svg;
using WelreLio;

using ImageDecoding = WelreLio.___xx______x___xx_xxx_x_;
using LogApi = WelreLio.__xxx__x_x_xxx__xx_xx_xx.__x_x_x_xxx____x__x__x_;
using CSharpMath.SkiaSharp;
using SkiaSharp;
using WelreLio.__xxx__x_x_xxx__xx_xx_xx;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    public class ImageLoader : IDisposable
    {
        private static readonly LogApi.ILogger Log = LogApi.__x__x____x_x__x__x_xx_x.GetLogger(Unscramble("\u00014\">H \u001B\u001Fçå¾ÜûßÍú×\u00A0¯ª", "\nF+Î[·"));

        private SKBitmap? _bitmap;
        private SKSvg? _svg;
        /// <summary>
        /// Set by LoadAsync and cleared when a load path finishes. Load returns at once while it is
        /// false, so Load only acts inside a load that LoadAsync started or inside a scheduled
        /// retry.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Raised by LoadFromStream on each failed decode or read. Once it reaches 2, the file
        /// branch of Load stops opening the file.
        /// </summary>
        private int _failureCount;
        /// <summary>
        /// Only AddUse and ReleaseUse change it. Unload refuses to run while it is positive unless
        /// forced.
        /// </summary>
        private int _useCount;
        /// <summary>
        /// Set instead of _scale when the parsed reference carries its second percentage, for
        /// example 25 becomes 0.25. When set, GetDisplayWidth ignores the available width.
        /// </summary>
        private float? _fixedScale;
        public readonly string Description;
        private DateTime _lastAccess;
        private Action? _onLoaded;
        /// <summary>
        /// Used as width over height whenever either dimension is zero, such as before a load sets
        /// them. For example, 100 available gives floor(100 / 1.618034) = 61.
        /// </summary>
        private const float DefaultAspectRatio = 1.618034f;
        /// <summary>
        /// Loaded lazily once from an embedded resource and shared by all instances.
        /// </summary>
        private static SKSvg? _placeholderSvg;
        private float _scale = 1f;
        public string Source { get; private set; }
        public bool IsBroken { get; private set; }
        public string BaseFolder { get; private set; }
        public static readonly string MathPrefix = Unscramble("", "\u0092\n7º¦\u001CjÂ\u000BÎá¥>¿\u009C\"\u001Ai");

        public float Scale => _scale;

        /// <summary>
        /// Both percentages come from the parsed reference. If both are present, only the first is
        /// used and _fixedScale stays null.
        /// </summary>
        public ImageLoader(string source, string baseFolder)
        {
            BaseFolder = baseFolder;
            // The match ignores case. Unscramble keeps the length of its text, so the seven
            // characters removed are exactly the matched prefix.
            if (source.StartsWith(Unscramble("ËÝ×§óÿø", ""), StringComparison.InvariantCultureIgnoreCase))
            {
                source = source.Substring(7);
            }

            var reference = new _xx_____x__x_x__x__xxxx_(source);

            if (reference.___xxxxx__x__x__xxx_x__.HasValue)
            {
                _scale = reference.___xxxxx__x__x__xxx_x__.Value / 100f;
            }
            else if (reference.__xx_xx______x_xx_______.HasValue)
            {
                _fixedScale = reference.__xx_xx______x_xx_______.Value / 100f;
            }

            // Description and Source come from the parsed reference, so Source can differ from the
            // constructor argument.
            Description = reference.__xxx_xxxx_____xx__x_x_x;
            Source = reference.___xx___xx_xx_x_xxx_x___;
            // Starting the clock here makes SecondsSinceLastAccess count from construction until
            // the first GetSvg or GetResizedBitmap call.
            _lastAccess = DateTime.UtcNow;
        }

        /// <summary>
        /// Only text after the first '#' is read. It is lowercased, split on '$', and each part is
        /// split on '='. A part is kept only when it yields exactly two non-empty pieces, and
        /// duplicates stay in order. For example, "a.png#W=10$bad$h=5=6" gives only ("w","10"), and
        /// text without '#' gives an empty list.
        /// </summary>
        public static List<KeyValuePair<string, string>> ParseOptions(string text)
        {
            var options = new List<KeyValuePair<string, string>>();
            var hashIndex = text.IndexOf('#');
            if (hashIndex != -1)
            {
                foreach (var part in text.Substring(hashIndex + 1).ToLower().Split(new char[1]
                         {
                             '$'
                         }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var keyValue = part.Split(new char[1]
                    {
                        '='
                    }, StringSplitOptions.RemoveEmptyEntries);
                    if (keyValue.Length == 2)
                    {
                        var option = new KeyValuePair<string, string>(keyValue[0], keyValue[1]);
                        options.Add(option);
                    }
                }
            }

            return options;
        }

        /// <summary>
        /// A broken image counts as loaded, so NeedsLoading turns false after the image is marked
        /// broken and no further load is started for it.
        /// </summary>
        public bool IsLoaded => _bitmap != null || _svg != null || IsBroken;

        /// <summary>
        /// True when an SVG is loaded, when the source ends with a fixed suffix (ignoring case), or
        /// when the image is broken. Broken images draw the placeholder SVG, so GetResizedBitmap
        /// returns null for them.
        /// </summary>
        public bool IsSvg => _svg != null || Source.EndsWith(Unscramble("\u0090¶º´", "1´ðç\u0093\u0095¶`"), StringComparison.OrdinalIgnoreCase) || IsBroken;

        public bool NeedsLoading => !IsLoaded && !_loading;

        public float Width { get; private set; }

        public float Height { get; private set; }

        /// <summary>
        /// IsSvg can be true from the suffix alone, so the value returned here is only the loaded
        /// drawing once loading has finished. Broken images get the shared placeholder without
        /// refreshing the access time.
        /// </summary>
        public SKSvg GetSvg()
        {
            if (!IsSvg)
            {
                throw new Exception(Unscramble("\u0002<.A\t\u0001V.ÒÌ", "Ìú\u0089ú\u008F;"));
            }

            if (IsBroken)
            {
                return PlaceholderSvg;
            }

            _lastAccess = DateTime.UtcNow;
            return _svg!;
        }

        public double SecondsSinceLastAccess => (DateTime.UtcNow - _lastAccess).TotalSeconds;

        private static SKSvg PlaceholderSvg
        {
            get
            {
                // On a failed load the field is reset so the next access tries again instead of
                // reusing a half-loaded object. The exception reaches the caller, such as
                // MarkBroken or GetSvg.
                if (_placeholderSvg != null) return _placeholderSvg;
                using var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(Unscramble("", ""))!;
                _placeholderSvg = new SKSvg();
                try
                {
                    _placeholderSvg!.Load(stream);
                }
                catch
                {
                    _placeholderSvg = null;
                    throw;
                }

                return _placeholderSvg!;
            }
        }

        /// <summary>
        /// Returns null for SVG and broken images, when no bitmap is loaded, and when resizing
        /// throws. Sizes are rounded to whole pixels with Math.Round's default to-even rule, so
        /// 99.5 gives 100 and 98.5 gives 98. Each call returns a new bitmap that the caller must
        /// dispose.
        /// </summary>
        public SKBitmap? GetResizedBitmap(float width, float height)
        {
            if (IsSvg)
            {
                return null;
            }

            SKBitmap? resized = null;
            int targetWidth = (int)Math.Round(width);
            int targetHeight = (int)Math.Round(height);
            if (_bitmap != null)
            {
                try
                {
                    resized = _bitmap.Resize(new SKImageInfo(targetWidth, targetHeight), SKFilterQuality.Medium);
                }
                catch (Exception ex)
                {
                    Log.____xx____x____xx_______(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("ª\u008E\u009E`|gsNF\u000FE^%';7\u0007G\u000C\u001C\u0008îëá¸", "\u0096¬÷´\u0005ÄR\u009E´Ð*0ú#") + Source + Unscramble("Ò\u008Dn(", "gÚ,\u0084±\u001Eò4ø(Z\u009AÔ") + targetWidth.ToString() + Unscramble("\u0016Ed", "»{Ú$øNÛ\tö\\\u0096\u0003\\") + targetHeight.ToString() + Unscramble("Õ\u009Avd\u007F9", "â(¼.9d\u0013\u0006") + _bitmap.Width + Unscramble("æµô", "G9\u0098\u00ADáM\u00AD\u00A0å\u0018") + _bitmap.Height + Unscramble("§\u0084", "") + ex));
                    return null;
                }
            }

            // Reached even when _bitmap is null, so a call on an unloaded raster still refreshes
            // the access time. A failed resize does not refresh it.
            _lastAccess = DateTime.UtcNow;
            return resized;
        }

        /// <summary>
        /// The flag and callback are stored before branching because Load does nothing unless
        /// _loading is set. Non-web sources are loaded synchronously through Load with attempt 0.
        /// </summary>
        internal async Task LoadAsync(Action onLoaded)
        {
            _loading = true;
            _onLoaded = onLoaded;
            if (_____xx_xxxx__xxxx_xxx._xx_xxx__x__xx_xx_xxx_x_(Source))
            {
                try
                {
                    await using var webStream = await _____xx_xxxx__xxxx_xxx._xxxxxx____xx_x______xx_.GetStreamAsync(Source);
                    await using var memoryStream = new MemoryStream();
                    await webStream.CopyToAsync(memoryStream);
                    // Rewinding after the copy is required; otherwise the decoder would start at
                    // the end of the buffered data.
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    if (Source.EndsWith(Unscramble("\u001DI7/", "\u009B}¨q¾\u0010ËG"), StringComparison.OrdinalIgnoreCase))
                    {
                        _svg = new SKSvg();
                        try
                        {
                            _svg.Load(memoryStream);
                            Width = _svg.CanvasSize.Width;
                            Height = _svg.CanvasSize.Height;
                        }
                        catch
                        {
                            // Clearing _svg keeps IsSvg and IsLoaded from reporting a half-loaded
                            // drawing. The rethrow reaches the outer catch, which marks the image
                            // broken.
                            _svg = null;
                            throw;
                        }
                    }
                    else
                    {
                        // The decoder's result is dereferenced directly, so a null result throws,
                        // is caught below and marks the image broken. LoadFromStream instead only
                        // counts such a result as a failure.
                        _bitmap = ImageDecoding._x_x_xxxxxxx_x___x___xx_._xx_x_x_x_x___x__xx___x_(memoryStream);
                        Width = _bitmap.Width;
                        Height = _bitmap.Height;
                    }

                    _loading = false;
                    _onLoaded?.Invoke();
                }
                catch (Exception ex)
                {
                    Log.____xx____x____xx_______(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("6\u0002âíÿâôËÅ\u0092Õ¯¦ª¼²\u0084Ê\u0098\u0095a`k5", "¿\u000F§üS\u00A0\u008CL") + Source + Unscramble("<-", "") + ex));
                    // _loading stays true on this path, but IsBroken makes IsLoaded true, and
                    // MarkBroken invokes the callback.
                    MarkBroken();
                }
            }
            else
            {
                Load(0);
            }
        }

        /// <summary>
        /// Picks SVG or raster decoding by the format's suffix; the format is a file extension or
        /// the one reported for an inline payload. Failures raise _failureCount and still clear
        /// _loading and fire the callback without marking the image broken. IsLoaded therefore
        /// stays false and NeedsLoading becomes true again.
        /// </summary>
        private void LoadFromStream(Stream stream, string format, int attempt)
        {
            try
            {
                if (format.EndsWith(Unscramble(";oUM", "Ò\"®qº"), StringComparison.OrdinalIgnoreCase))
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
                    _bitmap = ImageDecoding._x_x_xxxxxxx_x___x___xx_._xx_x_x_x_x___x__xx___x_(stream);
                    if (_bitmap != null)
                    {
                        Width = _bitmap.Width;
                        Height = _bitmap.Height;
                    }
                    else
                    {
                        Log._xxxx_x_x__xx_xx_x__x_(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("\0,=7\u0007\rP\u0003\u0011¥àüûÅ\u0088ÆÛÜ£®ò", "~ª¹c\u0086") + Source + Unscramble("->GEGW 8o?.D\u0005\u0007\u0015ì", "Z\u0088~µüZ\u000FþPT¦")));
                        _failureCount++;
                    }
                }
            }
            catch (IOException ioException)
            {
                // Attempts 0 and 1 schedule a retry, and attempt 2 counts a failure, so one load
                // opens the source at most three times for IO errors.
                if (attempt < 2)
                {
                    Log._xxxx_x_x__xx_xx_x__x_(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "Q\u00873\u008En³") + Source));
                    // The retry runs Load again after 200 ms and reopens the source, because the
                    // caller's using block disposes the current stream. Returning early leaves
                    // _loading true, which Load needs in order to proceed.
                    Task.Delay(200).ContinueWith(_ => Load(attempt + 1));
                    return;
                }
                else
                {
                    Log.____xx____x____xx_______(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "\u001C¬¯N³") + attempt + Unscramble("", "ÒºÚAcä/ì") + Source + Unscramble("¾«", "ò©¤C\u0090<¡\u009ERñ") + ioException));
                    _failureCount++;
                }
            }
            catch (Exception ex)
            {
                Log.____xx____x____xx_______(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("", "\u0099¸×N") + Source + Unscramble("YJ", "n\u000C÷ð\u0002»") + ex));
                _failureCount++;
            }

            _loading = false;
            _onLoaded?.Invoke();
        }

        /// <summary>
        /// Does nothing unless _loading is true. It dispatches on Source to a formula, then an
        /// inline payload recognised by the helper (which also reports its format), then a file
        /// path.
        /// </summary>
        public void Load(int attempt = 0)
        {
            if (!_loading)
            {
                return;
            }

            if (Source.StartsWith(MathPrefix))
            {
                // math!!!
                var formula = _xx_x_x__x_xxxx_____xx_x._xxx__xx__xx_xx_x_x_x__x(Source);
                // Rendering at three times size and dividing keeps Width and Height in layout
                // units. For example, a 300×90 bitmap gives 100×30.
                var renderScale = 3f;
                // The same color value is passed as both the text color and the error color.
                _bitmap = RenderMath(formula.Expression, formula._xxx___xxx_xx______xxx_, formula._xxx___xxx_xx______xxx_, renderScale);
                if (_bitmap != null)
                {
                    Width = _bitmap.Width / renderScale;
                    Height = _bitmap.Height / renderScale;
                }

                _loading = false;
                _onLoaded?.Invoke();
            }
            else if (_____xx_xxxx__xxxx_xxx.__x__x_xx_x_xx_xxx_x__(Source, out string? format))
            {
                // data:...;base64,...
                var commaIndex = Source.IndexOf(',');
                using (Stream dataStream = new MemoryStream(Convert.FromBase64String(Source.Substring(commaIndex + 1))))
                {
                    LoadFromStream(dataStream, format, attempt);
                }
            }
            else
            {
                // path
                var path = Source.Replace('\\', '/');
                if (!File.Exists(path))
                {
                    // A relative path is tried against the working directory first and then under
                    // BaseFolder. Path.Combine leaves an absolute path unchanged.
                    path = Path.Combine(BaseFolder, path);
                }

                if (!File.Exists(path))
                {
                    // As a last try, two fixed substrings in the path are replaced before the
                    // final existence check.
                    path = path.Replace(Unscramble("·\u00AD\u0090", "@\u0014ÕhGÀ"), Unscramble("Ä", ""));
                    path = path.Replace(Unscramble("\u009D\u008B÷", "kqG\u0094\u008EW"), Unscramble("=", "h«2Ík[áHª¤¾$¹4ã"));
                }

                if (File.Exists(path))
                {
                    // After two counted failures the file is not reopened. This branch returns
                    // with _loading still true and without invoking the callback.
                    if (_failureCount < 2)
                    {
                        using Stream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
                        format = Path.GetExtension(path);
                        LoadFromStream(fileStream, format, attempt);
                    }
                    else
                    {
                        Log.______x_x_____x____x___x(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("kDQP[e$2)A\u000E\u000E\u001F\u0011áï²íÏ\u0087ÂÚÝ§ê", "5\u0096È\u008D´Y") + _failureCount + Unscramble("\u0016I-&7*NG)\u001C\nêäö¸êÖ\u0083\u0094", "") + Source));
                        return;
                    }
                }
                else
                {
                    // A missing file is only logged; _loading stays true and the callback is not
                    // invoked.
                    Log.______x_x_____x____x___x(LogApi._xx____x____xxxx_xx____x.___xxx___x_x__xxx____x(Unscramble("\u0091²\u0087\u008A\u0091Ûmee8~PL]W#+<2~\u001C\t\u0007Zàü¯", "Lý³Ú\u009Aø1\u0080Ú") + Source));
                }
            }
        }

        /// <summary>
        /// Measures within a width of 2000, adds 4 units of padding per side, and sizes the surface
        /// as (measured + 8) × scale truncated to int. For example, 50×20 at scale 3 gives 174×84.
        /// The scale matrix lets the painter draw in unscaled units, and the result is a new bitmap
        /// the caller owns.
        /// </summary>
        public static SKBitmap? RenderMath(string latex, SKColor textColor, SKColor errorColor, float scale)
        {
            var painter = new MathPainter();
            {
                painter.LaTeX = latex;
                painter.TextColor = textColor;
                painter.ErrorColor = errorColor;
            }
            CoreFx.System.Drawing.SizeF size = CoreFx.System.Drawing.SizeF.Empty;
            try
            {
                var measured = painter.Measure(2000).Size;
                size.Width = measured.Width;
                size.Height = measured.Height;
            }
            catch (InvalidOperationException)
            {
                // Bad ordering... measuring happening in a formula thread at the same time... what a pest!
                Thread.Sleep(new Random().Next(50));
                // Only one retry happens; a second InvalidOperationException reaches the caller.
                var measured = painter.Measure(2000).Size;
                size.Width = measured.Width;
                size.Height = measured.Height;
            }

            var padding = 4.0f;
            using var surface = SKSurface.Create(new SKImageInfo((int)((size.Width + padding * 2) * scale), (int)((size.Height + padding * 2) * scale)));
            surface.Canvas.SetMatrix(SKMatrix.CreateScale(scale, scale));
            painter.Draw(surface.Canvas, CSharpMath.Rendering.FrontEnd.TextAlignment.BottomRight, default, padding, padding);
            using var image = surface.Snapshot();
            return SKBitmap.FromImage(image);
        }

        /// <summary>
        /// The caller owns the returned PNG stream. The intermediate bitmap is disposed when the
        /// method returns.
        /// </summary>
        public static Stream RenderMathToPng(string latex, SKColor textColor, SKColor errorColor, float scale)
        {
            using var bitmap = RenderMath(latex, textColor, errorColor, scale);
            return bitmap!.Encode(SKEncodedImageFormat.Png, 100).AsStream();
        }

        /// <summary>
        /// Width and Height take the placeholder's canvas size so layout still reserves space. If
        /// the placeholder fails to load, the exception escapes from here with IsBroken already
        /// set.
        /// </summary>
        private void MarkBroken()
        {
            IsBroken = true;
            Width = PlaceholderSvg.CanvasSize.Width;
            Height = PlaceholderSvg.CanvasSize.Height;
            _onLoaded?.Invoke();
        }

        public void AddUse()
        {
            _useCount++;
        }

        public void ReleaseUse()
        {
            _useCount--;
        }

        public bool InUse => _useCount > 0;

        /// <summary>
        /// Disposes the bitmap but only drops the SVG reference. IsBroken, Width, Height and
        /// _failureCount are kept, so an unbroken image reports NeedsLoading again and can be
        /// reloaded.
        /// </summary>
        public void Unload(bool force = false)
        {
            if (_useCount > 0 && !force)
            {
                throw new Exception(Unscramble("\u0095\u0080\u0096\u0092³ohwr>L_\u0013I5!#:}\r\u0005R\u000Cóâ®", "") + Source);
            }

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

        public bool HasFixedScale => _fixedScale != null;

        /// <summary>
        /// With a fixed scale the result is rounded half up: 600 × 0.25 + 0.5 = 150.5 truncates to
        /// 150. Otherwise only raster images are limited by their natural size.
        /// </summary>
        internal int GetDisplayWidth(float availableWidth, float? maxWidth, float referenceWidth)
        {
            if (_fixedScale != null)
            {
                return (int)(referenceWidth * _fixedScale.Value + 0.5f);
            }

            return CalculateWidth(availableWidth, maxWidth, Width, Height, _scale, !IsSvg);
        }

        /// <summary>
        /// For example, with available 800 and a 400×200 image, the ratio 2 gives 400. The static
        /// flag's check against 800 does not apply. A raster's height of 200 is below 400, so the
        /// result becomes 200. Scale 1.5 then gives 300, and maxWidth 250 caps it at 250.
        /// </summary>
        private static int CalculateWidth(float availableWidth, float? maxWidth, float width, float height, float scale, bool limitToNaturalSize)
        {
            var aspectRatio = AspectRatio(width, height);
            var result = (int)Math.Floor(availableWidth / aspectRatio);
            if (_x_x_x__xxxxxxx_xx_xxx__._xx__x__xxxxx_xxxx_xxxxx && availableWidth < result)
            {
                result = (int)availableWidth;
            }

            if (limitToNaturalSize && height < result)
            {
                result = (int)height;
            }

            result = (int)(result * scale);
            if (maxWidth.HasValue && maxWidth.Value < result)
            {
                result = (int)maxWidth.Value;
            }

            return result;
        }

        /// <summary>
        /// Both conversions floor their result. For a 400×200 image, HeightToWidth(30) = 60 and
        /// WidthToHeight(61) = floor(30.5) = 30.
        /// </summary>
        internal int HeightToWidth(int height)
        {
            return (int)Math.Floor(height * AspectRatio(Width, Height));
        }

        internal int WidthToHeight(int width)
        {
            return (int)Math.Floor(width / AspectRatio(Width, Height));
        }

        private static float AspectRatio(float width, float height)
        {
            // A zero dimension, as before loading, falls back to the default ratio instead of
            // dividing by zero or returning zero.
            if (width == 0 || height == 0)
            {
                return DefaultAspectRatio;
            }

            return width / height;
        }

        public void Dispose()
        {
            // Unload runs without force, so disposing an image that is still in use throws.
            Unload();
        }

        /// <summary>
        /// The seed is the sum of the key's first four characters, truncated to a char. Character i
        /// is XORed with (seed + 7i) % 255, so the output keeps the input's length. Applying the
        /// same key again restores the text.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            var seed = (char) (key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char) (chars[i] ^ ((int) seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
