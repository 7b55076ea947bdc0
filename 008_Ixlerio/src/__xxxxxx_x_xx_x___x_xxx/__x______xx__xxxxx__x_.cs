/*
 * Renders a laid-out document through SkiaSharp to a PDF file, to one or more PNG files, to an
 * SKPicture or to an SKImage. Every export goes through RunLayout. RunLayout builds a layout
 * renderer from this exporter's settings, preloads content for the first lines, and polls until a
 * renderer flag turns false. It then hands the renderer to a drawing callback and disposes the
 * renderer as soon as that callback returns. The paged exports walk down the content height one
 * page or image at a time, feeding each draw call the vertical offset the previous call returned.
 * The two asynchronous entry points run on the thread pool and report failures only through the
 * logger.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using Ixlerio;
using SkiaSharp;
using WelreLio._x__xx_________xxx___x_;
using Ixlerio._x_xx______xx______xx;
using CSharpMath.SkiaSharp;
using System.IO;
using Ixlerio._xxx__x_x__x_xxxx_xxxx;
using System.Linq;

namespace Ixlerio.__xxxxxx_x_xx_x___x_xxx
{
    /// <summary>
    /// PDFExporter
    /// </summary>
    public class __x______xx__xxxxx__x_ : ___x_x_x__x_xxx_x__x___
    {
        /// <summary>
        /// Create PDFExporter
        /// 创建 PDFExporter
        /// </summary>
        public static __x______xx__xxxxx__x_ __xx_xxxx___xx_x_x__xx_x(_xx__xxxxxx___x_x_x_xxx document)
        {
            // The exporter is not constructed directly: it is taken from a fresh host object. The
            // explicit cast throws InvalidCastException if the host exposes an exporter of another
            // type. The document and snap mode are set only after the cast, so the instance is
            // ready for export when returned.
            var host = new ____xxxx_xxxxxxx_xx_x___();
            var exporter = (__x______xx__xxxxx__x_)host._x____xxxx_x___x_xx__xx;
            exporter.___x_x_x_x_x_xxx__xxx_xx = document;
            exporter._x_xxx_xxxx___xxx___x_xx(SnapMode.__x____x____xx__x__x_x__);

            return exporter;
        }

        /// <summary>
        /// PDFExporter
        /// </summary>
        public __x______xx__xxxxx__x_(IIxlerioWrapperView wrapperView)
            : base(wrapperView)
        {
            // This initialisation call runs before the member on the next line is overwritten, so
            // the fixed value assigned there wins over anything the call sets.
            __x____x_xxx_x_x_x______();
            _xxxx_xx____xx__xx__x.__x_xx_x_x__x__x_x___x_x = 99999;
        }

        /// <summary>
        /// 是否为PDF文档
        /// </summary>
        public override bool ___xx_xxxx______x_xx___ => true;

        /// <summary>
        /// 关闭当前文档
        /// </summary>
        public virtual void _x__xx_xx_xxxxx_xx_xxxxx()
        {
            // Passes false plus a fixed mode value to the shared close routine; the exporter keeps
            // no state of its own that needs resetting here.
            ____xx_x__x_xxx___x___x_._xxxxxx_x_xxx__xxx_x__(false, _xxx___xxx_xx__x.____x__xxxxx___xxx__x_xx);
        }

        /// <summary>
        /// 导出到PDF
        /// </summary>
        private void RunLayout(int marginLeft, int marginRight, int width, int preloadLineCount, System.Action<_xxxx___x_xx_x__x_xxx_> action)
        {
            // The renderer lives only inside this using block, so every caller must finish all
            // drawing inside the callback passed as action; nothing may keep the renderer after
            // RunLayout returns.
            using (var renderer = new _xxxx___x_xx_x__x_xxx_(this, _xx_x_____x_____x_x___, ___x_x_x_x_x_xxx__xxx_xx, null, _xxxx_xxxx_x___xxxx_xxxx, true))
            {
                // This flag is raised while margins, width and settings are applied and lowered
                // again once configuration is done, before any lines are preloaded.
                renderer.____x_x_x_x__x__x_xxx_x_ = true;
                // Half of the renderer's padding becomes the top inset and is truncated by the
                // cast; for example a padding of 15 gives (int)7.5 = 7.
                var halfPadding = (int)(renderer.__x__xx__xxx___xxxxx_x_x * 0.50F);
                renderer.____xx_xx__x_x___x_x_x(marginLeft, marginRight, halfPadding, 0);
                renderer._xxx_____xxxxx_xxxx__(width);
                renderer._x____x_xxx_xxx__x__xx_x();
                // These assignments copy the exporter's current display settings onto the
                // renderer, so the export lays out the content the same way this exporter is
                // configured.
                renderer._xx__xx_x_xxxxxx_xxx = _xxx__x_xxxxxx__x_xxx__;
                renderer._x_xxx_x_x___x____x__x_x = _x_____x___x____x_xx_x;
                renderer.___x_x_____x_x__x_xxx___ = _xxxx_xxxx_x___xxxx_xxxx;
                renderer._x___x_x_____x__x____x_x = _xx___xxx___xx_x___x__xx;
                renderer.__x___x_xx___x_xx__xx_x_(0);
                renderer._xxx_xx__x_xx_x_xx_xx_ = true;
                renderer.__xxx__xxx___xxx_xx = true;
                renderer._xx_xxx_x_x_______x___ = true;
                renderer.____x_x_x_x__x__x_xxx_x_ = false;
                // Preloading is skipped entirely for zero or negative counts, so the layout then
                // works only with content that is already loaded.
                if (preloadLineCount > 0)
                {
                    // The loop is bounded by both the requested count and the document's line
                    // count, so a request larger than the document never asks for a line past its
                    // end.
                    for (int lineIndex = 0; lineIndex < preloadLineCount && lineIndex < ___x_x_x_x_x_xxx__xxx_xx._xx___xx___xx_xx_x___xx; lineIndex++)
                    {
                        foreach (var group in renderer._xx_____x__x___x_xx____(lineIndex, true, -1))
                        {
                            foreach (___xxx__xxx__x__x_xx__x_ element in group)
                            {
                                foreach (var textSequence in element._x_x_x_x_x____xx__xx_())
                                {
                                    // Only text sequences that pass the first flag, are not yet
                                    // marked by the second, and fail the static check get a load
                                    // task; all others are left as they are.
                                    if (textSequence.__x___x_xx__x___x__x__x_ && !textSequence._x_x_x__x_x_xx__xxx__xxx._x__xxx_x_x_x_xxx__x__ && !__x___xx_x_x_xxx__x_xxx._x____x_xxx_xxx_x___xx(textSequence._x_x_x__x_x_xx__xxx__xxx._x____xx_x___xx_xxxxxxxx))
                                    {
                                        // The task's body hands the sequence back to the document,
                                        // so loading is performed by the document on the
                                        // sequence's behalf.
                                        var loadTask = textSequence._x_x_x__x_x_xx__xxx__xxx.____xxxxxxxx_x_x___(new System.Action(() =>
                                        {
                                            ___x_x_x_x_x_xxx__xxx_xx._____x_xx__xxxxxxx_x___x(textSequence._x_x_x__x_x_xx__xxx__xxx);
                                        }));
                                        // A task that is not yet complete is run on this thread,
                                        // so its content is in place before the next element is
                                        // examined and before the layout wait below starts.
                                        if (!loadTask.IsCompleted)
                                        {
                                            loadTask.RunSynchronously();
                                        }
                                    }
                                }
                            }
                            // Each group is given this call after all of its elements have been
                            // visited.
                            group.__xxx__xx__x___x_xxx_xxx();
                        }
                    }
                }
                // The do/while always sleeps at least once, then keeps polling every 10 ms for as
                // long as the renderer flag stays true.
                var startTime = DateTime.UtcNow;
                var tickCount = 0;
                do
                {
                    System.Threading.Thread.Sleep(10);
                    tickCount++;
                    // Logging happens on every twentieth tick, about every 200 ms of sleep. The
                    // counter is reset, but the start time is not, so each log line shows the
                    // total seconds waited so far.
                    if (tickCount > 19)
                    {
                        tickCount = 0;
                        var elapsedSeconds = (DateTime.UtcNow - startTime).TotalSeconds;
                        Logger.__xx_x_x_x_xx_xx____x__(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("ÈÇÄÀÒ¬®ð±±\u0097Ì±\u009BabweqPBWr$!(>)'\n\u0011\u0011éééµèÌ\u008A×ÑÑ¯¾¼ûÊ", "") + elapsedSeconds.ToString(DecodeString("¡Ç", "\u009Df;°áå±JÅ")) + System.String.Empty, System.Array.Empty<object>()), 101);
                    }
                }
                while (renderer.__xxx_xxxxx_xxxx_x_x__x_);
                // These two calls run only after the wait loop has ended, so they see the
                // renderer's finished layout before it reaches the callback.
                renderer._x_x___x___xx_xxx__x__xx(___x_xxxx__xx_xx_xxx_x._xx_x_x_xx_xx_x___xx_);
                renderer.__x__x_x____xxxxx__xxx_x(___x_xxxx__xx_xx_xxx_x, false);

                // The callback runs while the renderer is still inside its using block; it is
                // disposed right after this returns or throws.
                action(renderer);
            }
        }

        /// <summary>
        /// 导出到PDF
        /// </summary>
        public void _xxxxx__xx__x_________x(string filePath, string title, string creator, __x__xxxx_xx___x__xxxxx_ pageSettings, int scaleSetting, bool showPageNumbers, System.Action<int, float> progress, System.Action completed)
        {
            // The method returns at once: layout and writing happen on a thread-pool task.
            // Exceptions are caught and logged inside the task, so completed is invoked only when
            // the whole PDF was written.
            Task.Run(() =>
            {
                try
                {
                    // The same page setting is passed as both left and right margin, the page
                    // width becomes the layout width, and the full line count is preloaded.
                    RunLayout(pageSettings.____x_x_xx_x___xx_x_x__, pageSettings.____x_x_xx_x___xx_x_x__, pageSettings._x______x_xxx_x___xxx__, ___x_x_x_x_x_xxx__xxx_xx._xx___xx___xx_xx_x___xx, new System.Action<_xxxx___x_xx_x__x_xxx_>(renderer =>
                    {
                        // The scale is applied after RunLayout has finished layout, so it is the
                        // value in effect while pages are drawn.
                        renderer._x_xxx_x_x___x____x__x_x = scaleSetting;

                        var metadata = new SKDocumentPdfMetadata(_xx_x_xxx__xxx_xx__x_x_.__x_xx__xx_xx_x__x_xx_)
                        {
                            Title = title,
                            Creator = creator
                        };
                        // The PDF is written straight to filePath. The using block disposes the
                        // document even when a null completion flag throws below.
                        using (var document = SKDocument.CreatePdf(filePath, metadata))
                        {
                            float currentHeight = 0;
                            int pageCount = 0;
                            SKPaint backgroundPaint = new SKPaint();
                            SKPaint textPaint = new SKPaint();
                            backgroundPaint.Color = __xxx____x______x___x__x.__xx__xx_xx_____xx_xxxxx;
                            // Pages are produced until the drawn height reaches the renderer's
                            // total content height, or until a fixed page limit is reached,
                            // whichever comes first.
                            while (currentHeight < renderer.____x_x____x_xxx____xxx && pageCount < _xx_x__x___x_xx_xx_xx._x__xx__x____x_x_xx____)
                            {
                                // The height before this page is kept for the stall check after
                                // the page is drawn.
                                var previousHeight = currentHeight;
                                bool? isDone;
                                using (var canvas = document.BeginPage(pageSettings._x______x_xxx_x___xxx__, pageSettings.__x_x__xxx_x____x__x_x))
                                {
                                    canvas.DrawRect(0, 0, pageSettings._x______x_xxx_x___xxx__, pageSettings.__x_x__xxx_x____x__x_x, backgroundPaint);

                                    WelreLio._x__xx_________xxx___x_._xxx__x_xx____x_xx_x__xx._____x_xxx___x___xx_x(canvas, _xx_x__x___x_xx_xx_xx.__x__x_xxx_x_x_xxxxxx_x_, DecodeString("r\u007Fa~", "ÖÙÊ\u008Av\\\u009A¤"));

                                    // Shifts the canvas up by the height already printed and down
                                    // by the page's top margin, so content at currentHeight lands
                                    // just below that margin.
                                    var offset = -currentHeight + pageSettings.____x_x_xx_x___xx_x_x__;
                                    canvas.Translate(0, offset);

                                    // The visible band starts at currentHeight and is the page
                                    // height minus twice the vertical margin. For example, a page
                                    // height of 800 and a margin of 40 give a band 720 tall.
                                    var contentRect = new SKRect(0, currentHeight, pageSettings._x______x_xxx_x___xxx__, currentHeight + pageSettings.__x_x__xxx_x____x__x_x - (pageSettings._____x_x_x__xxx_xxx__x_x + pageSettings._____x_x_x__xxx_xxx__x_x));
                                    // The draw call returns the height reached after this page,
                                    // which becomes the start of the next page, and sets isDone to
                                    // report whether the content has ended.
                                    currentHeight = renderer.____x__xxx___x____x_x__x(canvas, contentRect, true, _xx_x_xxx__xxx_xx__x_x_._xxxxxx_x_xxx___x_x_x__x, _xx_x_xxx__xxx_xx__x_x_.__x___________x___x___, out isDone, false);

                                    // Undoes the earlier translation so the page number below is
                                    // drawn in page coordinates, not content coordinates.
                                    canvas.Translate(0, -offset);

                                    if (showPageNumbers)
                                    {
                                        string pageText;

                                        var textFormat = new __x__x___xx_x__xx___x_xx();
                                        // Page numbers are one-based: the first page, with
                                        // pageCount 0, prints 1.
                                        pageText = (pageCount + 1).ToString(DecodeString("í\u009A", ")Úºä\u0097("));
                                        var textStyle = new __xx_xxxxxx__x_________x(pageText, textFormat, _x_xxxxx__x_x__x_xx_x__x.Normal, __xx_x____xxxxxx_xx___x_.__xx__x___xxx_x_x__x, null, null, scaleSetting, null, 0, ___xx_xxx_xx__x__xxxxxx_, renderer.___x_x_____x_x__x_xxx___, ___x_x_x_x_x_xxx__xxx_xx, 1F);

                                        // The text width is measured with the same style used to
                                        // draw it, so the horizontal centring matches the printed
                                        // glyphs.
                                        float textWidth = renderer.___xxx_xxx__xxxxxx_xx_xx(pageText, textStyle, out _, -1);
                                        textPaint.Typeface = _x_xxx_xxx_xxx_xx_xx_x._xx_x_xx_xx_____xxxxxx__.__x______xxx__x_x____x_._x_x____xxx__xxx__x(textStyle, false, out _, out _, out _);
                                        textPaint.TextSize = textStyle.__x__xx_x_x_xx__x_xx_x__;
                                        textPaint.Color = textStyle.__x__xxxx____xxx_x_x____;

                                        // Centres the number horizontally and places it in the
                                        // bottom margin. For a 600-wide, 800-high page, a 40
                                        // margin, a 20-wide number and a 12 text size, x = 300 -
                                        // 10 = 290 and y = 800 - 20 - 6 = 774.
                                        canvas.DrawText(pageText, pageSettings._x______x_xxx_x___xxx__ * 0.50F - textWidth * 0.50F, pageSettings.__x_x__xxx_x____x__x_x - pageSettings._____x_x_x__xxx_xxx__x_x * 0.50F - textStyle.__x__xx_x_x_xx__x_xx_x__ * 0.50F, textPaint);
                                    }


                                    document.EndPage();
                                }
                                pageCount++;

                                // A null isDone throws, and the outer catch then logs the error.
                                // The PDF document is disposed on the way out, and completed is
                                // not invoked.
                                if (!isDone.HasValue)
                                {
                                    throw new Exception("âäæäòò²´¾");
                                }
                                else if (isDone.Value)
                                {
                                    // On completion the progress fraction is forced to 1 before
                                    // leaving the loop.
                                    progress?.Invoke(pageCount, 1F);
                                    break;
                                }

                                // The progress fraction is the height printed so far over the
                                // total content height.
                                progress?.Invoke(pageCount, currentHeight / renderer.____x_x____x_xxx____xxx);

                                // If a page advanced by less than 10 units, the loop logs the page
                                // and both heights and stops. For example, going from 1000 to 1005
                                // stops here rather than printing the same band again.
                                if (currentHeight < previousHeight + 10)
                                {
                                    Logger._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("ÑýÿçîÌÂÔ\u009A®½»¦¨\u0090Ë\u0093\u008D!", "íÐ\u0084?V") + pageCount + DecodeString("Ô\u009Fvo1lp\u0006KUR.<\"2~\u0011\u0003S\u001BåþîøþÁ\u008Bë\u0099è", "ßeìÂ¸\u0094¹§ª") + currentHeight + DecodeString("Úkz0cqJ\u000CPV.;*v)\u000BK", "") + previousHeight + DecodeString("Ì", "\u0002wí~Á\u0092c¯¤9±KSYý\""), System.Array.Empty<object>()), 166);
                                    break;
                                }
                            }
                            document.Close();
                        }

                        completed?.Invoke();
                    }));
                }
                catch (Exception exception)
                {
                    Logger._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("äÐÌÓÍ°¢½·À\u0090\u0086\u009C\u0090a+smTBCEH*$6x+\tM\u0011\u0003òæâã¾õèõ\u0080á", "") + exception, System.Array.Empty<object>()), 175);
                }
            });
        }

        /// <summary>
        /// 導出到圖片
        /// </summary>
        public void ___xxx_____x___x_x___xxx(string filePath, int width, int height, int margin, int maxImages, byte backgroundAlpha, System.Action<int, float> progress, System.Action completed)
        {
            // This is the asynchronous form of the synchronous image export. The exported height
            // is discarded, and completed runs only when no exception was thrown.
            Task.Run(() =>
            {
                try
                {
                    ___xxx_____x___x_x___xxx(filePath, width, height, margin, maxImages, backgroundAlpha, out int exportedHeight, progress);

                    completed?.Invoke();
                }
                catch (Exception exception)
                {
                    Logger._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("bVVY3>871F\u001A\u001C\u0012îì°öêÑÉÞÊµ¡¡±ý\u0090\u0084Ò\u008A`~j6iK\u000Bbw\u0007}n", "\u009A=Ó{-9\u0092") + exception, System.Array.Empty<object>()), 186);
                }
            });
        }

        /// <summary>
        /// 同步導出到圖片
        /// </summary>
        public void ___xxx_____x___x_x___xxx(string filePath, int width, int height, int margin, int maxImages, byte backgroundAlpha, out int exportedHeight, System.Action<int, float> progress = null)
        {
            // The preload count is the whole number of divisor units in one image height, times
            // the image limit. For example, a height of 1000 and a divisor of 20 give 50 per
            // image, and 3 images give 150; the cast truncates before the multiplication.
            RunLayout(margin, margin, width, (int)(height / ___x_xxx_x_xxxx__xxx_xxx) * maxImages, new System.Action<_xxxx___x_xx_x__x_xxx_>(renderer =>
            {
                var offset = 0F;
                // The first image starts 2 units above the content top.
                offset -= 2F;
                var imageCount = 0;
                var backgroundPaint = new SKPaint();
                backgroundPaint.Color = __xxx____x______x___x__x.__xx__xx_xx_____xx_xxxxx.WithAlpha(backgroundAlpha);
                var borderPaint = new SKPaint();
                borderPaint.Color = __xxx____x______x___x__x._____xx__xx____x_x__x__x;
                borderPaint.Style = SKPaintStyle.Stroke;
                borderPaint.StrokeWidth = 2;
                // The image height is capped at the total content height plus both margins. The
                // lambda captures height, so this cap is also the value copied into exportedHeight
                // after RunLayout returns.
                if (height > renderer.____x_x____x_xxx____xxx + margin * 2)
                {
                    height = (int)renderer.____x_x____x_xxx____xxx + margin * 2;
                }
                // One PNG is written per loop pass, until the offset reaches the content height or
                // maxImages files exist.
                while (offset < renderer.____x_x____x_xxx____xxx && imageCount < maxImages)
                {
                    var previousOffset = offset;
                    bool? isDone;
                    using (var bitmap = new SKBitmap(width, height, false))
                    using (var canvas = new SKCanvas(bitmap))
                    {
                        // With zero alpha neither the background nor the 2-unit border is drawn.
                        if (backgroundAlpha != 0)
                        {
                            canvas.DrawRect(0, 0, width, height, backgroundPaint);
                            canvas.DrawRect(0, 0, width, height, borderPaint);
                        }


                        canvas.Translate(0, -offset + margin);

                        // The content band is the image height minus both margins, starting at the
                        // current offset.
                        var contentRect = new SKRect(0, offset, width, offset + height - margin * 2);
                        // The returned offset is where the next image starts.
                        offset = renderer.____x__xxx___x____x_x__x(canvas, contentRect, true, false, false, out isDone, true);

                        using (var image = SKImage.FromBitmap(bitmap))
                        {
                            using (var data = image.Encode(SKEncodedImageFormat.Png, 100))
                            {
                                var extension = Path.GetExtension(filePath);
                                // The extension is cut from the end of the path, so "out.png"
                                // gives the base "out". A path without an extension gives an empty
                                // extension and keeps the whole path as the base.
                                var basePath = filePath.Remove(filePath.Length - extension.Length);
                                string fileName = System.String.Empty;
                                // The first image keeps filePath unchanged. Later images insert a
                                // separator and a one-based number before the extension; for
                                // example, the second image of "out.png" ends in "2.png".
                                if (imageCount > 0)
                                {
                                    fileName = basePath + DecodeString("í", "ö¢\u0013!\u0089ßW-á²á") + (imageCount + 1) + extension;
                                }
                                else
                                {
                                    fileName = basePath + extension;
                                }
                                using (var stream = File.OpenWrite(fileName))
                                {
                                    data.SaveTo(stream);
                                    // The count rises only after the file has been written, so
                                    // progress reports the number of files on disk.
                                    imageCount++;
                                }
                            }
                        }
                    }

                    if (!isDone.HasValue)
                    {
                        throw new Exception(DecodeString("×ÓÖÈáç÷«ÔÌÖ\u009A\u008A\u0088´Á", "\u009EØÉpú¥7ö\u0005"));
                    }
                    else if (isDone.Value)
                    {
                        progress?.Invoke(imageCount, 1F);
                        break;
                    }

                    progress?.Invoke(imageCount, offset / renderer.____x_x____x_xxx____xxx);

                    // As in the PDF export, an advance of less than 10 units is logged and ends
                    // the export without an error.
                    if (offset < previousOffset + 10)
                    {
                        Logger._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(DecodeString("*ôèþåõÍÍ\u0091×Ê²½¡¯Â\u0088\u0084×", "1IH¶÷\u0018\u0006? -HigÂÉ\u009EÍ\u0094") + imageCount + DecodeString("<G_T\u0018K)m2:\u000B\u0005\u0005\u0005\u001B¥øüºÀÌÙ×Ó§®ò\u0080ÀÏ", "kú\\Y\u0091") + offset + DecodeString("à®½õ¨\u008C\u0085Ñ\u009Blh}p<WE\u0011", "\u0015?2:ò-\"N") + previousOffset + DecodeString("\u00AD", "y\r¾?SP6\u0003a\u0091"), System.Array.Empty<object>()), 258);
                        break;
                    }
                }
                return;
            }));
            exportedHeight = height;
        }

        /// <summary>
        /// 创建图片
        /// </summary>
        public SKPicture __x_xx__x_xx_____xxx_x_x(int width, int height, int margin, float startY, byte backgroundAlpha, bool autoWidth)
        {
            SKPicture picture = null;
            // The preload count covers one height's worth of divisor units starting from the top
            // of the document, not from startY.
            RunLayout(margin, margin, width, (int)(height / ___x_xxx_x_xxxx__xxx_xxx), new System.Action<_xxxx___x_xx_x__x_xxx_>(renderer =>
            {
                if (autoWidth)
                {
                    // Only in auto-width mode is the height capped, at the content remaining below
                    // startY plus both margins.
                    if (height > renderer.____x_x____x_xxx____xxx - startY + margin * 2)
                    {
                        height = (int)(renderer.____x_x____x_xxx____xxx - startY + margin * 2);
                    }


                    // The widest line is found by walking lines from startY downward. The loop
                    // stops at the document's last line, at a line index past the end, or once a
                    // single line's height is at least height.
                    float lineY = startY;
                    float lineHeight = 0F;
                    float maxWidth = 0F;
                    while (lineHeight < height)
                    {
                        int lineIndex = renderer.__x__x_x_____x_xxxx___.___x_x__xx_x_x_x__xxx__x(lineY, out var lineOffset, true);
                        if (lineIndex >= ___x_x_x_x_x_xxx__xxx_xx._xx___xx___xx_xx_x___xx)
                        {
                            break;
                        }
                        lineHeight = renderer.__x__x_x_____x_xxxx___._x__x_x__xx_x__xxxxx_xx_(lineIndex);

                        lineY += lineHeight;
                        // Lines that the document flags take their width from their own
                        // measurement. Other lines are measured element by element from their
                        // first group only; a line with no groups adds nothing.
                        if (___x_x_x_x_x_xxx__xxx_xx._____xx____x______x__x_x(lineIndex))
                        {
                            var specialLine = renderer.__x__x_x_____x_xxxx___.___x__xx____xxxxxxxx_x_(lineIndex);
                            maxWidth = Math.Max(maxWidth, specialLine._x_x___xxx___xx_xx_xx_());
                        }
                        else
                        {
                            var groups = renderer._xx_____x__x___x_xx____(lineIndex, false, -1);
                            if (groups.Count > 0)
                            {
                                foreach (var element in groups[0])
                                {
                                    var elementWidth = renderer._x___xx_______xxxxx__x_x(element);
                                    maxWidth = Math.Max(maxWidth, elementWidth);
                                }
                            }
                        }

                        if (lineIndex >= ___x_x_x_x_x_xxx__xxx_xx._xx___xx___xx_xx_x___xx - 1)
                        {
                            break;
                        }
                    }
                    // Rounds the widest line to the nearest whole unit, so 123.6 becomes 124. A
                    // document with no measured lines gives width 0.
                    width = (int)(maxWidth + 0.50F);
                }

                using (var recorder = new SKPictureRecorder())
                {
                    // The recording bounds add both margins to the width but keep height as it is.
                    using (var canvas = recorder.BeginRecording(new SKRect(0, 0, margin * 2 + width, height)))
                    {
                        float offset = startY;
                        SKPaint backgroundPaint = new SKPaint();
                        SKPaint borderPaint = new SKPaint() { IsAntialias = true };
                        backgroundPaint.Color = __xxx____x______x___x__x.__xx__xx_xx_____xx_xxxxx.WithAlpha(backgroundAlpha);
                        borderPaint.Color = __xxx____x______x___x__x._____xx__xx____x_x__x__x;
                        borderPaint.Style = SKPaintStyle.Stroke;
                        borderPaint.StrokeWidth = 2;
                        if (backgroundAlpha != 0)
                        {
                            canvas.DrawRect(0, 0, width, height, backgroundPaint);
                            canvas.DrawRect(0, 0, width, height, borderPaint);
                        }
                        canvas.Translate(0, -offset + margin);
                        var contentRect = new SKRect(0, offset, width, offset + height - margin * 2);
                        // The first flag here is false, unlike the bitmap exports, and the
                        // completion flag is discarded because only one band is recorded.
                        offset = renderer.____x__xxx___x____x_x__x(canvas, contentRect, false, false, false, out _, true);

                        // The picture is captured inside RunLayout's callback. It stays null only
                        // if RunLayout throws before the callback runs, and in that case the
                        // exception also propagates out of this method.
                        picture = recorder.EndRecording();
                    }
                }

            }));

            return picture;
        }

        /// <summary>
        /// 创建图片
        /// </summary>
        public SKImage __xx____x_x_x____xx__xxx(int width, int height, int margin, float startY, byte backgroundAlpha, bool clampHeight)
        {
            SKImage result = null;
            RunLayout(margin, margin, width, (int)(height / ___x_xxx_x_xxxx__xxx_xxx), new System.Action<_xxxx___x_xx_x__x_xxx_>(renderer =>
            {
                float offset = startY;
                SKPaint backgroundPaint = new SKPaint();
                backgroundPaint.Color = __xxx____x______x___x__x.__xx__xx_xx_____xx_xxxxx.WithAlpha(backgroundAlpha);
                SKPaint borderPaint = new SKPaint();
                borderPaint.Color = __xxx____x______x___x__x._____xx__xx____x_x__x__x;
                borderPaint.Style = SKPaintStyle.Stroke;
                borderPaint.StrokeWidth = 2;
                // Without clampHeight, the bitmap keeps the requested height even when the content
                // below startY is shorter.
                if (clampHeight && height > renderer.____x_x____x_xxx____xxx - startY + margin * 2)
                {
                    height = (int)(renderer.____x_x____x_xxx____xxx - startY + margin * 2);
                }
                using (var bitmap = new SKBitmap(width, height, false))
                {
                    using (var canvas = new SKCanvas(bitmap))
                    {
                        if (backgroundAlpha != 0)
                        {
                            canvas.DrawRect(0, 0, width, height, backgroundPaint);
                            canvas.DrawRect(0, 0, width, height, borderPaint);
                        }
                        // Content at startY is drawn margin units below the top of the image.
                        canvas.Translate(0, -offset + margin);

                        var contentRect = new SKRect(0, offset, width, offset + height - margin * 2);
                        offset = renderer.____x__xxx___x____x_x__x(canvas, contentRect, true, false, false, out _, true);

                        // The image is taken from the bitmap while the bitmap is still alive
                        // inside its using block.
                        result = SKImage.FromBitmap(bitmap);
                    }
                }

            }));

            return result;
        }

        /// <summary>
        /// 在添加内容之前的跳转页面
        /// </summary>
        protected override void __x_x__x_x__x___x__x_xxx()
        {
        }

        /// <summary>
        /// 在添加内容之后的跳转页面
        /// </summary>
        public override void _xx_xxx__xxx_x__x__x_x()
        {
        }

        /// <summary>
        /// Each character is XORed with a mask built from the sum of the key's first four
        /// characters plus seven times its index, reduced modulo 255. For example, a sum of 300
        /// gives masks 45, 52 and 59 for the first three characters. Because XOR is its own
        /// inverse, applying the same key twice returns the input.
        /// </summary>
        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// The logger is created once per type when the class is initialised, so every instance
        /// shares it.
        /// </summary>
        private static readonly ILogger Logger = _x___x_xx___x____x_xxx__.GetLogger(DecodeString("", "å~G\u0087}\u0011V5\u00AD"));

    }

}
