/*
 * Turns a loaded document into SkiaSharp output: a multi-page PDF, a numbered series of encoded
 * image files, a recorded SKPicture, or a single SKImage. Every output path goes through
 * WithRenderer, which builds and configures a renderer, runs the pending load work for the lines
 * it will need, and waits for a renderer flag to clear. Only then does it hand the renderer to a
 * callback that does the drawing. The PDF and image-series paths paginate the same way: each round
 * draws a bounds window starting at the current y and uses the y returned by the draw call as the
 * next start. They stop when the draw reports finished, when a count limit is hit, or when y
 * advances by less than 10 units. DecodeString turns the XOR-encoded literals used for log text
 * and number formats back into strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixlerio._______xxx___;
using Ixlerio.__xxx_x__xx_xx_x_xxxxxxx;
using Ixlerio.____xxx_x_x_xx_x___xxxx;
using Ixlerio._x_xx_x____xx___xxxxxx;
using Ixlerio._xxx_x_xx_____xx_x__xxx;
using Ixlerio.__xxxxx_x___x___xxxxx___;
using Newtonsoft.Json;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using WelreLio;
using WelreLio._xxxxxx__xx__xx_xxxxxx;
using Log = WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;


namespace Ixlerio.__xxx__x_x___xxx___x__x_
{
    /// <summary>
    /// Members such as ____x_x___x_x__ used below are not declared in this class and come through
    /// the base class _xx_x_______xx_xxxxxxxx.
    /// </summary>
    public class __x_______x_____x_ : _xx_x_______xx_xxxxxxxx
    {
        /// <summary>
        /// Class-wide logger whose category name is produced by DecodeString when the type is
        /// initialized.
        /// </summary>
        private static readonly Log.ILogger Logger =
            Log.__x_xx__x_x____x____x_x_.GetLogger(DecodeString("", "ñÅ|]\u0008\u0014øK"));

        /// <summary>
        /// Builds a view bound to the given document. It creates a fresh wrapper, takes the view
        /// the wrapper exposes, stores the document on it, and then calls __xxx__x_x_x_x_xxxx_x
        /// with a fixed value. The cast goes through object, and it throws InvalidCastException if
        /// the wrapper's view is not this class.
        /// </summary>
        public static __x_______x_____x_ ____x_xx_xx___x__x_xxxxx(__xxx_x__xx_xx_x_xxxxxxx._x_xxx_xxx__xxx__xx__x document)
        {
            var wrapper = new __xx_____xx__x_xxxx___x_();
            var view = (__x_______x_____x_)(object) wrapper._x_x_xxxx_xxx_x_xxxxx_x_;
            view.____x_x___x_x__ = document;
            view.__xxx__x_x_x_x_xxxx_x(__x____x____xxx__xxxx_xx._x_x_x_x____xx_x_xx_x);
            return view;
        }

        /// <summary>
        /// The base constructor receives the wrapper view, so the parameterless call below runs
        /// with base initialization already complete.
        /// </summary>
        public __x_______x_____x_(
            IIxlerioWrapperView view) : base(view)

        {
            _xxxx_x_x_x__x_x_x____x();
        }

        /// <summary>
        /// Creates a renderer over the current document, configures it, and runs the load work for
        /// the first lineLimit lines. It then waits until the renderer's _x_x__xx__x___x_xx___x
        /// flag is false before invoking action with it. The renderer is disposed as soon as action
        /// returns, so action must finish everything it needs from the renderer first, including
        /// any recording or encoding.
        /// </summary>
        private void WithRenderer(int marginLeft,
            int marginRight, int width,
            int lineLimit,
            Action<_x_xx___x_x_xx__xx_xx_x_> action)
        {
            // The object initializer sets _xxx__x__xx__x_x__x_x_xx to true while the renderer is
            // configured; it is switched back to false at the end of configuration, before content
            // loading begins.
            using (var renderer = new
                _x_xx___x_x_xx__xx_xx_x_(this, _xx_x_xx____xx__xxxx,
                    ____x_x___x_x__, null, _______xx__xx_x_x_x_x_xx, true)

            {
                _xxx__x__xx__x_x__x_x_xx = true
            }

            )

            {
                // Half of ___x____xxx_xx___x__x__x, truncated to int, goes in with the two
                // margins; for example 25 becomes 12.
                var halfSize = (int)(
                    renderer.___x____xxx_xx___x__x__x * 0.5f);

                renderer._x_x__xxxx_____x_xxx___(
                    marginLeft, marginRight, halfSize, 0);
                renderer.___x____x_x_xx______xxx(
                    width);
                renderer.__x_____x_xx_xxx_xx_x_xx();
                // Copies this view's settings onto the renderer; a callback can still override
                // them later, as the PDF export does with the font size.
                renderer.___x_x_x__xxx_xx__x___x =
                    _x__x_x__xxx__x___xx____;
                renderer._xx_xx____xxx_x_____xxx =
                    __x__x_xxx__x_x__xx_x___;
                renderer.__x__x_xxx_xx___x_ =
                    _______xx__xx_x_x_x_x_xx;
                renderer.___x_x__x____x___xxx__ =
                    _x__xx_xx___xx_x_x__xx;
                renderer.____x__xxxx___xx___x__(
                    0);
                // Three flags are switched on and the initializer flag is switched off, ending the
                // setup phase begun at construction.
                renderer.___x_x_x___x_xx_x_x_x_
                    = true
                        ;
                renderer._xxxx_x__xx_xxx_x_xxx_xx
                    = true;
                renderer.__xx_x_xxx_x_x_xx_xx____
                    = true;
                renderer._xxx__x__xx__x_x__x_x_xx
                    = false

                        ;

                for (int line = 0;
                     line < lineLimit &&
                     line < ____x_x___x_x__.__xxx_x_____xxxx_xxx___x;
                     line
                         ++)
                {
                    // Groups are fetched with true and -1 as the extra arguments; each group's
                    // items are processed first, and the group's own method is called afterwards.
                    foreach (
                        var group in
                        renderer._________xxxx_x__xx_xx_x(line, true, -1))
                    {
                        foreach (_x___xxxxx__x_xx_xx__x_ item in group)
                        {
                            // The using declaration disposes the enumerator when each item has
                            // been handled.
                            using var enumerator = item.
                                _x_xx__xxx___xxx______x().GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                var sequence = enumerator.Current;
                                // Work is started only for sequences whose flag is set, whose
                                // nested object's ______x___x____xxxxxxx__ is false, and whose
                                // _x_xxxx_xxx_x__x___x_ fails the static check; every other
                                // sequence is skipped.
                                if (sequence.__x_xx___x______x_____xx &&
                                    !sequence.__x__x_____x_xx_xxx__xx.______x___x____xxxxxxx__ &&
                                    !__x_xx_x___xxx__xx__x__._x__xx_x_xx__x___xx_xxxx(
                                        sequence.__x__x_____x_xx_xxx__xx._x_xxxx_xxx_x__x___x_))
                                {
                                    // The callback handed to __xxxx__x__xx_xx____ calls the
                                    // document's _xx__xx_____x_xxx_xxx_xx with the same nested
                                    // object.
                                    var task = sequence.
                                        __x__x_____x_xx_xxx__xx.__xxxx__x__xx_xx____(
                                            delegate { ____x_x___x_x__._xx__xx_____x_xxx_xxx_xx(sequence.__x__x_____x_xx_xxx__xx); });

                                    // A task that has not completed is run on the current thread,
                                    // so its work is done before the next sequence is examined; an
                                    // already completed task is left alone.
                                    if (!task.IsCompleted)
                                    {
                                        task.RunSynchronously();
                                    }
                                }
                            }
                        }

                        group._x_x_xxxx__x__x__xx_x__x();
                    }
                }


                // Polls every 10 ms until the renderer's _x_x__xx__x___x_xx___x flag is false; the
                // do-while sleeps at least once even when the flag is already false.
                var startTime = DateTime.UtcNow;
                var ticks = 0;

                do
                {
                    Thread.Sleep(10);
                    ticks++;
                    // Every 20th tick, about each 200 ms, the counter resets and the seconds
                    // elapsed since polling began are logged; after 60 ticks, about 0.6 s, three
                    // messages have been written.
                    if (ticks > 19)
                    {
                        ticks = 0;
                        var elapsed =
                            (DateTime.UtcNow - startTime).TotalSeconds;
                        Logger.___xx__x__xx___x__x_x_x(
                            Log._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                DecodeString("", "") +
                                elapsed
                                    .ToString(DecodeString("³4", "A{¨\u0098Ôû\\\u0084î!CÂõ")) +
                                DecodeString("", "\t\u0082y»kí\u001B2[ò{oõ¾")));
                    }
                } while (renderer._x_x__xx__x___x_xx___x);

                // Once the flag is false, the renderer gets two calls involving
                // _____x_xxx__x_x_x_xxx__x before action receives it.
                renderer._xxx____xx__x__xx_x_xx(
                    _____x_xxx__x_x_x_xxx__x._x___x__xx__x_x_x_____xx);
                renderer._xxxxx____xx_xx_x_x_xxx_(
                    _____x_xxx__x_x_x_xxx__x, false);

                action(
                    renderer);
            }
        }

        /// <summary>
        /// Writes the document to a PDF at path on a thread-pool task, so the method returns at
        /// once and progress and completed are invoked from that background thread. All lines are
        /// loaded up front because lineLimit is the full line count. Any exception is logged and
        /// swallowed, and completed is not called in that case.
        /// </summary>
        public void __xxxx_xx__x_____xx__xx_(string path,
            string title, string creator, int pageWidth,
            int pageHeight, int fontSize, bool showPageNumbers,
            Action<int, float> progress,
            Action completed)
        {
            Task.Run(() =>
            {
                try
                {
                    WithRenderer(_x__xxxx_x__xxx_xxx.___x__xxxxx_xx_x__x__x_x,
                        _x__xxxx_x__xxx_xxx.__xxx__x__x__x_xx__x_xx, pageWidth,
                        ____x_x___x_x__.__xxx_x_____xxxx_xxx___x,
                        delegate(_x_xx___x_x_xx__xx_xx_x_ renderer)
                        {
                            // Overrides the font size that WithRenderer copied from the view; the
                            // load loop has already run with the earlier value.
                            renderer._xx_xx____xxx_x_____xxx = fontSize;

                            // The metadata carries the given title and creator, and its raster DPI
                            // comes from _x__xxxx_x__xxx_xxx._x__xxx_xxxxx__xxx_x.
                            var metadata =
                                   new SKDocumentPdfMetadata(_x__xxxx_x__xxx_xxx._x__xxx_xxxxx__xxx_x)
                                   {
                                       Title = title,
                                       Creator = creator
                                   };

                            using (var document =
                                SKDocument.CreatePdf(path, metadata))
                            {
                                // y is the content coordinate at which the next page starts; each
                                // page advances it to the value returned by the draw call.
                                var y = 0f;

                                int pageCount = 0;
                                
                                var backgroundPaint = new SKPaint();
                                var textPaint = new SKPaint();
                                
                                
                                // Only the background paint gets a colour here; textPaint is set
                                // up per page when page numbers are shown.
                                backgroundPaint.Color = ___xx__x____xxx___xx____._xx__xxxxxx_____xxxxx_x;

                                bool? finished;
                                
                                // Stops once y reaches the renderer's content height or the page
                                // count reaches the cap _xxx__x_x_x_x__x_xx_x__x.
                                while (y < renderer.__xxxxxxx_x_x_x_xxxxx___ && pageCount < _xxxx___x___x__xx_xxxxxx._xxx__x_x_x_x__x_xx_x__x)
                                {
                                    float pageStart = y;

                                    // Each page canvas is disposed at the end of its iteration,
                                    // after EndPage.
                                    using var canvas =
                                        document.BeginPage(pageWidth,
                                            pageHeight);

                                    // The full page is painted with the background colour, and
                                    // then a static helper draws onto it with a constant and a
                                    // decoded string before any content is placed.
                                    canvas.DrawRect(0, 0, pageWidth, pageHeight, backgroundPaint);
                                    WelreLio.___x___x_x__xxx_x_xx_xx.__xx___x_x_x_____xxxxxx_.___x_x____x_xx_x__x_x___(canvas, _xxxx___x___x__xx_xxxxxx._xxx___x____xx_x_xxx_x_, (object) DecodeString("øáïÄ", ""));

                                    // Shifting by -y plus the top margin maps content coordinate y
                                    // to the page's top margin; with y 700 and margin 40 the
                                    // offset is -660, so content at 700 lands at 40.
                                    var offset = -y + _x__xxxx_x__xxx_xxx.__x__xxxxxx_x_xx___xxx_;

                                    canvas.Translate(0, offset);

                                    // The window spans one page height minus the top and bottom
                                    // margins; with pageHeight 800 and margins of 40 each, y 0
                                    // gives bounds from 0 to 720.
                                    var bounds =
                                        new SKRect(0f, y, pageWidth,
                                            y + pageHeight -
                                            (_x__xxxx_x__xxx_xxx.__xx_____x_x____x__xxx_ +
                                             _x__xxxx_x__xxx_xxx.__x__xxxxxx_x_xx___xxx_));

                                    // The draw call returns the content y at which the next page
                                    // should start and reports finished through the out parameter.
                                    y =
                                        renderer._xx_xxxx_xxxx_xx___xxxx(
                                            canvas, bounds, true,
                                            _x__xxxx_x__xxx_xxx.____x_xx___xx__xxxxx,
                                            _x__xxxx_x__xxx_xxx._xxxxxxxx_xxx_x_x_xx__, out finished,
                                            false);

                                    // Undoing the translation puts the canvas back into page
                                    // coordinates for the page number.
                                    canvas.Translate(0, -offset);
                                    if (showPageNumbers)
                                    {
                                        // Page numbers are one-based and formatted with a decoded
                                        // format string.
                                        var pageText = (pageCount + 1).ToString(DecodeString("\u0097Ð", "\u00A0Ì\u0089âz<r¾\u008D"));
                                        var pageStyle = new __xx___x_xxxx_xx__x__x(pageText,
                                            new _x_x__xx__xxx__xxx_x__x(), ____xx_xx______xxx__x__x.Normal,
                                            _x__x_xxx_x_x_x_xxxxxx.__x_xx_x_xxxxx___x____xx,
                                            null, null, fontSize, null, 0, ___xxx__x__xx___x__xx___, renderer.__x__x_xxx_xx___x_, ____x_x___x_x__, 1);

                                        // The text is measured with the same style that supplies
                                        // the paint's typeface, size and colour, so the measured
                                        // width matches what is drawn.
                                        var textWidth = renderer._xx______xx__x_x_xx__xxx(pageText, pageStyle, out _, -1);
                                        textPaint.Typeface = global::Ixlerio.____xxx_x_x_xx_x___xxxx._xx__x_x_x_______._xx____x_xxx____xxx_xxx.__x____xxx_____xx__x_xx(pageStyle, false, out _, out _, out _);
                                        textPaint.TextSize = pageStyle.__x_xxxxxx____xxx__x_x;
                                        textPaint.Color = pageStyle.___xxx_x_x_____xxx_xx_x_;

                                        // The number is centred horizontally inside the bottom
                                        // margin. With pageWidth 600, textWidth 20, pageHeight
                                        // 800, bottom margin 40 and size 12, the text is drawn at
                                        // x 290 and baseline y 774.
                                        canvas.DrawText(pageText,
                                                    (pageWidth * .5f) - (textWidth * .5f),
                                                    pageHeight - (_x__xxxx_x__xxx_xxx.__xx_____x_x____x__xxx_*.5f) - (pageStyle.__x_xxxxxx____xxx__x_x * .5f),
                                            textPaint);
                                    }

                                    // The page is ended before the stop checks, so a page on which
                                    // the content did not advance is still part of the file.
                                    document.EndPage();


                                    pageCount++;

                                    // A null finished is an error; the exception leaves through
                                    // the using blocks to the outer handler, which logs it, and
                                    // completed is not called.
                                    if (finished == null)
                                    {
                                        throw new Exception(DecodeString("", ""));
                                    }

                                    // When the draw reports the end of the content, progress
                                    // receives 1 as the fraction.
                                    if (finished.Value)
                                    {
                                        progress?.Invoke(pageCount, 1);

                                        break;
                                    }

                                    // Otherwise the fraction is y over the content height; with y
                                    // 720 of 2880 it is 0.25.
                                    progress?.Invoke(pageCount, y / renderer.__xxxxxxx_x_x_x_xxxxx___);
                                    // If a page advanced y by less than 10 units, pagination stops
                                    // with a logged message instead of emitting more pages; for
                                    // example, pageStart 1000 and y 1004 stop here.
                                    if (y < pageStart + 10f)
                                    {
                                        Logger._xxxxxx_xxx____________x(
                                            Log._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(
                                                DecodeString("LRBDK+'7w1\u0010\u0018\u0003\u000Fõ¨îâ½", "\u0090-¸¨Ò\u0081Ü") + $"{pageCount}" +
                                                DecodeString("", "\u009FYVY¤;4¯lyÜ") + $"{y}" +
                                                DecodeString("", "¨\u00869BÜCÉy") + $"{pageStart}" +
                                                DecodeString("Í", "\u0012\u0006*¢OZ6")
                                            ));
                                        break;
                                    }
                                }


                                // Close finalises the PDF before completed is invoked.
                                document.Close();
                            }

                            completed?.Invoke();
                        });
                }
                catch (Exception exception)
                {
                    // Failures inside the task are only logged, and the caller gets no other
                    // notice.
                    Logger._xxxxxx_xxx____________x(Log._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "") + $"{exception}"));
                }
            });
        }

        /// <summary>
        /// Runs the synchronous image export below on a thread-pool task and discards the returned
        /// task. The output height is dropped, completed runs only after a successful export, and
        /// exceptions are logged instead of reaching the caller.
        /// </summary>
        public void _xxxx_xxx_xx_xxx____x__x(string path, int width, int height, int margin, int maxImages, byte backgroundAlpha, Action<int, float> progress, Action completed)
        {
            _ = Task.Run(() =>
            {
                try
                {
                    _xxxx_xxx_xx_xxx____x__x(path, width, height, margin, maxImages, backgroundAlpha, out _, progress);
                    completed?.Invoke();
                }
                catch (Exception ex)
                {
                    Logger._xxxxxx_xxx____________x(Log._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("¶\u0082al`cwJB\u0013M)!#3}\u0005\u001F\u0006\u001Cí÷úüòÄ\u008AÅ×\u009Fµ¬¢¾Â\u009D\u009F×®HJ.;", "\t\u009B¬¢Þi\u0019R~a") + $"{ex}"));
                }
            });
        }

        /// <summary>
        /// Renders the document into up to maxImages bitmaps of width by height and writes each one
        /// as an encoded file next to path, returning through imageHeight the height actually used.
        /// The load limit is height divided by _xxx_x___xxxxx_x__x_x__x, truncated, times
        /// maxImages. The callback may shrink height, and the value is copied to imageHeight only
        /// after WithRenderer returns, because C# does not allow an out parameter inside an
        /// anonymous method.
        /// </summary>
        public void _xxxx_xxx_xx_xxx____x__x(string path, int width, int height, int margin, int maxImages, byte backgroundAlpha, out int imageHeight, Action<int, float> progress = null)
        {
            WithRenderer(margin, margin, width, (int)(height / _xxx_x___xxxxx_x__x_x__x) * maxImages,
                delegate(_x_xx___x_x_xx__xx_xx_x_ renderer)
                {
                    // Rendering starts two units above the top of the content.
                    float y = 0f;
                    y -= 2;
                    
                    
                    var imageCount = 0;
                    
                    var backgroundPaint = new SKPaint();
                    // The background uses the theme background colour with the given alpha; the
                    // border paint is a 2-unit stroke.
                    backgroundPaint.Color = ___xx__x____xxx___xx____._xx__xxxxxx_____xxxxx_x.WithAlpha(backgroundAlpha);
                    
                    var borderPaint = new SKPaint();
                    borderPaint.Color = ___xx__x____xxx___xx____._____x_x____xxxx_xxx;
                    borderPaint.Style = SKPaintStyle.Stroke;
                    borderPaint.StrokeWidth = 2;

                    // Height is capped at the content height plus both margins; with content 500
                    // and margin 10, a requested height of 1000 becomes 520.
                    if (height > renderer.__xxxxxxx_x_x_x_xxxxx___ + margin * 2)
                    {
                        height = (int)renderer.__xxxxxxx_x_x_x_xxxxx___ + margin * 2;
                    }
                    
                    // Uses the same pagination pattern as the PDF export, stopping at the end of
                    // the content or after maxImages images.
                    while (y < renderer.__xxxxxxx_x_x_x_xxxxx___ && imageCount < maxImages)
                    {
                        var imageStart = y;
                        bool? finished;
                        using (var bitmap = new SKBitmap(width, height))
                        {
                            using(var canvas = new SKCanvas(bitmap))
                            {
                                // With alpha 0, neither the background nor the border is drawn.
                                if (backgroundAlpha != 0)
                                {
                                    canvas.DrawRect(0, 0, width, height, backgroundPaint);
                                    canvas.DrawRect(0, 0, width, height, borderPaint);
                                }
                                
                                // Maps content y to the top margin of this bitmap.
                                canvas.Translate(0, -y + margin);
                                

                                // The window is the image height minus the top and bottom margins.
                                var bounds =
                                    new SKRect(0, y, width,
                                        y + height - (margin * 2));

                                y =
                                    renderer._xx_xxxx_xxxx_xx___xxxx(
                                        canvas, bounds, true,
                                        false, false, out finished, true);

                                // SKImage.Encode with no arguments uses SkiaSharp's default
                                // encoding, whatever the extension of path is.
                                using var image =
                                    SKImage.FromBitmap(bitmap);
                                using var data = image.Encode();
                                // Path.GetExtension includes the dot, so for out.png baseName is
                                // out; a path without an extension gives an empty extension, and
                                // baseName equals path.
                                var extension = Path.GetExtension(path);
                                var baseName =
                                    path.Remove(path.Length -
                                                extension.Length);
                                string fileName;
                                // The first image keeps the given name; each later one inserts a
                                // decoded separator and its one-based index before the extension,
                                // so the third image is baseName, separator, 3, extension.
                                if (imageCount > 0)
                                {
                                    fileName = $"{baseName + DecodeString("ú", "")}{imageCount + 1}{extension}";
                                }
                                else
                                {
                                    fileName = baseName + extension;
                                }

                                // File.Create overwrites any existing file with the same name.
                                using var stream = File.Create(fileName);
                                data.SaveTo(stream);
                            }
                        }

                        // The count is incremented before the checks, so progress and log messages
                        // use the one-based number of the image just written.
                        imageCount++;
                        
                        // A null finished throws out of WithRenderer; a synchronous caller sees
                        // the exception, while the asynchronous wrapper logs it.
                        if (finished == null)
                        {
                            throw new Exception(DecodeString("¥\u0082\u0081\u0097g*\u007Fwk\u0006IQO';=>0\0L\u001A\u001C¡ìàõèÉÎÜÍà¢\u00A0±ü\u008B\u008B\u0082Øbbk{<QOP[W#)z", "¶´6E\u0093fr\u0082"));
                        }

                        if (finished.Value)
                        {
                            progress?.Invoke(imageCount, 1);
                            break;
                        }

                        // Fraction of the content covered so far, as in the PDF export.
                        progress?.Invoke(imageCount, y / renderer.__xxxxxxx_x_x_x_xxxxx___);
                        // Fewer than 10 units of progress ends the export with a logged message,
                        // after the stalled image has already been written.
                        if (y < imageStart + 10f)
                        {
                            Logger._xxxxxx_xxx____________x(Log._xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(DecodeString("", "ó´>ÀûÐy\u0010>") + $"{imageCount}" +
                                                                     DecodeString("\u0015X6/q,0F\u000B\u0015\u0012îüâò¾ÑÃ\u0093Û¥¾®¸¾\u0081Ë«Ù)", "") + $"{y}" +
                                                                     DecodeString("", "sÜ\nîa\u008D\u0012¥¶\n") + $"{imageStart}" +
                                                                     DecodeString("\u0095", "u*¯m\u0011q]")));
                            break;
                        }
                    }
                });
            // Reports the possibly capped height that the images were created with.
            imageHeight = height;
        }

        /// <summary>
        /// Records a single window of content starting at startY into an SKPicture. With
        /// fitToContent, height is capped to the remaining content plus margins, and width is
        /// replaced by the widest measured line, rounded; otherwise the given sizes are used. The
        /// picture is created inside the callback and returned after the renderer is disposed.
        /// </summary>
        public SKPicture _xxxx_x__x___xxx__xx___x(int width, int height,
            int margin,
            float startY, byte backgroundAlpha,
            bool fitToContent)
        {
            SKPicture picture = null;
            WithRenderer(margin, margin, width,
                (int)(height / _xxx_x___xxxxx_x__x_x__x), delegate(_x_xx___x_x_xx__xx_xx_x_ renderer)
                {
                    if (fitToContent)
                    {
                        // With startY 200, content height 700 and margin 10, the remaining content
                        // plus margins is 520, so a height of 1000 becomes 520.
                        if (height >
                            renderer.__xxxxxxx_x_x_x_xxxxx___ - startY +
                            margin * 2)
                        {
                            height = (int)(renderer.__xxxxxxx_x_x_x_xxxxx___ -
                                                            startY +
                                                            margin * 2);
                        }

                        // Walks lines from the one at startY, measuring each line's width to find
                        // the widest.
                        var lineY = startY;
                        var lineHeight = 0f;
                        var maxWidth = 0f;
                        // Continues while the height of the most recently measured line is below
                        // height, or until one of the two line-count checks ends the walk.
                        while (lineHeight < height)
                        {
                            // Finds the line index at content coordinate lineY; an index at or
                            // past the line count means lineY lies beyond the content.
                            var line =
                                renderer._x_xxxx_xx_xxxxx_x___x_x._xx__xx__xx___xx_______x(
                                    lineY, out float _, true);

                            if (line >= ____x_x___x_x__.__xxx_x_____xxxx_xxx___x)
                            {
                                break;
                            }

                            lineHeight =
                                renderer._x_xxxx_xx_xxxxx_x___x_x.___xxx_x__xxxx_xx____xxx(
                                    line);
                            lineY += lineHeight;
                            // Lines flagged by the document's _xx__x_x__x____x_x_xxxx take their
                            // width from the line's element; other lines take the widest item in
                            // their first group.
                            if (____x_x___x_x__._xx__x_x__x____x_x_xxxx(line))
                            {
                                var element =
                                    renderer._x_xxxx_xx_xxxxx_x___x_x._x_xx__x_xxx__xx_xxxxxx_(
                                        line);
                                maxWidth = Math.Max(maxWidth,
                                    (float) element._xxx___x_xx_xxx_xxxx____());
                            }
                            else
                            {
                                var groups =
                                    renderer._________xxxx_x__xx_xx_x(line, false,
                                        -1);
                                // A line with no groups adds nothing to the width.
                                if (groups.Count > 0)
                                {
                                    foreach (_x___xxxxx__x_xx_xx__x_ item in groups[0])
                                    {
                                        var itemWidth =
                                            renderer._xxxx_x__xxxx_x__x_xxx_(item);
                                        maxWidth = Math.Max(maxWidth,
                                            itemWidth);
                                    }
                                }
                            }

                            // Stops after the last line has been measured.
                            if (line >= ____x_x___x_x__.__xxx_x_____xxxx_xxx___x - 1)
                            {
                                break;
                            }
                        }

                        // Rounds to the nearest whole unit by adding 0.5 and truncating: 123.6
                        // becomes 124 and 123.4 becomes 123.
                        width = (int) (maxWidth + 0.5f);
                    }

                    using (var recorder = new SKPictureRecorder())
                    {
                        // The recording area is width plus both margins wide and height tall.
                        using var canvas = recorder.BeginRecording(
                            new SKRect(0, 0, margin * 2 + width,
                                height));

                        var y = startY;
                        var backgroundPaint = new SKPaint();
                        backgroundPaint.Color =
                            ___xx__x____xxx___xx____._xx__xxxxxx_____xxxxx_x.WithAlpha(backgroundAlpha);
                        var borderPaint = new SKPaint()
                        {
                            IsAntialias = true
                        };
                        borderPaint.Color = ___xx__x____xxx___xx____._____x_x____xxxx_xxx;
                        borderPaint.Style = SKPaintStyle.Stroke;
                        borderPaint.StrokeWidth = 2;


                        // The background and border cover width by height only, without the
                        // horizontal margins.
                        if (backgroundAlpha != 0)
                        {
                            canvas.DrawRect(0, 0, width,
                                height, backgroundPaint);
                            canvas.DrawRect(0, 0, width,
                                height, borderPaint);
                        }

                        canvas.Translate(0, -y + margin);

                        var bounds =
                            new SKRect(0, y, width,
                                y + height -
                                (margin * 2));


                        // Unlike the image paths, this passes false as the third argument;
                        // finished is discarded, and only one window is recorded.
                        y =
                            renderer._xx_xxxx_xxxx_xx___xxxx(
                                canvas, bounds, false, false,
                                false, out _, true);

                        // The picture is finished while the recorder is still alive, and it is the
                        // only object that leaves WithRenderer.
                        picture = recorder.EndRecording();
                    }
                });
            return picture;
        }
        

        /// <summary>
        /// Renders one window of content starting at startY into an in-memory bitmap and returns it
        /// as an SKImage. When fitHeight is set, height is capped to the remaining content plus
        /// margins, as in the picture path; width is never adjusted.
        /// </summary>
        public SKImage ____xx__x_____xx__x__xx_(int width, int height, int margin,
            float startY,
            byte backgroundAlpha,
            bool fitHeight)
        {
            SKImage result = null;
            WithRenderer(margin, margin, width,
                (int)(height / _xxx_x___xxxxx_x__x_x__x), delegate(_x_xx___x_x_xx__xx_xx_x_ renderer)
                {
                    var y = startY;
                    
                    var backgroundPaint = new SKPaint();
                    backgroundPaint.Color = ___xx__x____xxx___xx____._xx__xxxxxx_____xxxxx_x.WithAlpha(backgroundAlpha);
                    
                    var borderPaint = new SKPaint();
                    borderPaint.Color = ___xx__x____xxx___xx____._____x_x____xxxx_xxx;
                    borderPaint.Style = SKPaintStyle.Stroke;
                    borderPaint.StrokeWidth = 2;
                    
                    if (fitHeight && height >
                        renderer.__xxxxxxx_x_x_x_xxxxx___ - startY + margin * 2)
                    {
                        height = (int) (renderer.__xxxxxxx_x_x_x_xxxxx___ -
                                                         startY +
                                                         margin * 2);
                    }


                    // The bitmap is disposed when the callback returns, after the SKImage has been
                    // created from it.
                    using var bitmap = new SKBitmap(width, height);
                    using(var canvas = new SKCanvas(bitmap))
                    {
                        if (backgroundAlpha != 0)
                        {
                            canvas.DrawRect(0, 0, width, height, backgroundPaint);
                            canvas.DrawRect(0, 0, width, height, borderPaint);
                        }

                        canvas.Translate(0, -y + margin);
                        
                        
                        var bounds =
                            new SKRect(0, y, width,
                                y + height -
                                (margin * 2));

                        
                        // The returned y is not used afterwards; only the drawn pixels matter.
                        y =
                            renderer._xx_xxxx_xxxx_xx___xxxx(
                                canvas, bounds, true, false,
                                false, out _, true);
                    

                        result = SKImage.FromBitmap(bitmap);
                    }
                });

            return result;
        }


        /// <summary>
        /// Empty override; the base implementation is not called.
        /// </summary>
        protected override void ____xxxx_xx_x___xx_x___()
        {
        }

        /// <summary>
        /// Empty override; the base implementation is not called.
        /// </summary>
        public override void __x_xxxxxx___x___x_x___()
        {
        }

        /// <summary>
        /// Reverses the XOR encoding of a literal. The seed is the sum of the first four characters
        /// of key, cast to char, and character i of data is XORed with (seed + 7 * i) modulo 255,
        /// because % binds tighter than ^. With a seed of 100, for example, character 2 is XORed
        /// with 114. key must be at least four characters long or the indexing throws, and applying
        /// the function twice with the same key restores the input.
        /// </summary>
        private static string DecodeString(string data, string key)
        {
            var seed = (char) (key[0] + key[1] +
                               key[2] + key[3]);
            var chars = data.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char) (chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
