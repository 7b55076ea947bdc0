/*
 * Renders a document model off screen through a layout canvas and writes it out as a multi-page
 * PDF, a series of PNG files, a single recorded picture or a single bitmap image. Every export
 * goes through RenderOffscreen, which builds and configures a CanvasSelect, can load the content
 * of the first rows, waits until the canvas stops loading, attaches the view and then hands the
 * canvas to a drawing callback. The callbacks slice the content vertically: each slice starts at a
 * content offset and is drawn by DrawRange, and the offset it returns becomes the start of the
 * next slice. Log texts and some format strings are produced at run time by DecodeString.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Ixlerio.Model;
using Ixlerio.Rendering;
using SkiaSharp;
using WelreLio.SkiaCommon;
using WelreLio.Sys.Logging;

namespace Ixlerio.Platforms
{
    public class PlatformImplementation : BasePlatformImplementation
    {
        /// <summary>
        /// The logger name is produced by DecodeString during static initialization, so it is fixed
        /// once per process.
        /// </summary>
        private static readonly ILogger Logger = LogManager.GetLogger(DecodeString("Iljv0sEVMo\u0007)0.\u0007\u0019\u0017\u001CîÌëïýìØÖÙÑ¯·±©", "\u0091ñd\u001A"));

        /// <summary>
        /// The host is created first and its FrontEnd is cast to this type through object; if
        /// FrontEnd is any other type the cast throws InvalidCastException. The document is
        /// assigned before the platform is set, so the returned instance is ready for the export
        /// methods, which all read Document.
        /// </summary>
        public static PlatformImplementation Create(DocumentModel document)
        {
            var self = new PlatformHost();
            var fe = (PlatformImplementation)(object)self.FrontEnd;
            fe.Document = document;
            fe.SetPlatform(XPlatform.Desktop);
            return fe;
        }

        /// <summary>
        /// Reads the first four characters of p and sums their codes into one key char k, then XORs
        /// each character of s with (k + i * 7) % 255, where % binds tighter than ^. For example,
        /// with a key of 100 the character at index 2 is XORed with 114. XOR is its own inverse, so
        /// the same routine maps text both ways.
        /// </summary>
        private static string DecodeString(string s, string p)
        {
            var k = (char)(p[0] + p[1] + p[2] + p[3]);
            var chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (k + i * 7) % 255);
            }
            return new string(chars);
        }

        public PlatformImplementation(IIxlerioWrapperView w)
            : base(w)
        {
            // Initialize runs before the cache limit is raised, so the larger texture cache size
            // is in force for every later render.
            this.Initialize();
            TextureCache.MaxSize = 99999;
        }

        /// <summary>
        /// Reports this implementation as off screen; all drawing here targets PDF pages, bitmaps
        /// or picture recorders rather than a visible surface.
        /// </summary>
        public override bool IsOffscreen => true;

        /// <summary>
        /// Virtual so a derived platform can supply its own theme handling; this version always
        /// applies the default mode with the flag set to false.
        /// </summary>
        public virtual void RefreshTheme()
        {
            ThemeManager.Apply(false, ThemeMode.Default);
        }

        /// <summary>
        /// Builds a fresh canvas for each call and disposes it as soon as drawHandler returns, so
        /// the handler must finish all drawing inside the call and must not keep the canvas.
        /// Exceptions from layout, loading or the handler propagate to the caller.
        /// </summary>
        private void RenderOffscreen(int marginLeft, int marginRight, int width, int preloadRows, Action<CanvasSelect> drawHandler)
        {
            {
                using (var c = new CanvasSelect(this, Resources, Document, null, Style, true))
                {
                    // Batch update is on while margins, width, layout and display settings change
                    // and is switched off only after all of them are applied. The top margin is
                    // half the default padding, truncated to an int, for example 12.0 padding
                    // gives 6.
                    c.IsBatchUpdate = true;
                    var r = (int)(c.DefaultPadding * 0.5f);
                    c.SetMargins(marginLeft, marginRight, r, 0);
                    c.SetViewWidth(width);
                    c.UpdateLayout();

                    c.FontScale = FontScale;
                    c.ImageQuality = ImageQuality;
                    c.Style = Style;
                    c.ColorScheme = ColorScheme;
                    c.ScrollTo(0);
                    c.ShowImages = true;
                    c.IsExporting = true;
                    c.RenderMath = true;
                    c.IsBatchUpdate = false;

                    if (preloadRows > 0)
                    {
                        // Walks at most preloadRows rows, and never past Document.RowCount, so a
                        // large estimate passed by the image exports is capped by the document
                        // size.
                        for (int row = 0; row < preloadRows && row < Document.RowCount; row++)
                        {
                            foreach (var layer in c.GetRows(row, true, -1))
                            {
                                foreach (var tile in layer)
                                {
                                    foreach (var ts in ((Tile)tile).GetTextSequences())
                                    {
                                        // Only visible sequences whose content is not yet loaded
                                        // and that have a non-blank source are started; the
                                        // completion callback tells the document that the content
                                        // arrived.
                                        if (!ts.IsVisible) continue;
                                        if (ts.Content.IsLoaded) continue;
                                        if (StringHelper.IsNullOrBlank(ts.Content.Source)) continue;
                                        var t = ts.Content.LoadAsync(new Action(() =>
                                        {
                                            Document.OnContentLoaded(ts.Content);
                                        }));
                                        // A task that has not completed is run on this thread, so
                                        // the preload of each sequence finishes before the next
                                        // one begins.
                                        if (!t.IsCompleted)
                                        {
                                            t.RunSynchronously();
                                        }
                                    }
                                }
                                // Each layer is invalidated after its tiles are walked, so newly
                                // loaded content is picked up when it is drawn.
                                layer.Invalidate();
                            }
                        }
                    }

                    DateTime time = DateTime.UtcNow;
                    int d = 0;
                    // Polls every 10 ms while the canvas reports loading; as a do-while it always
                    // sleeps at least once, even when nothing is loading.
                    do
                    {
                        System.Threading.Thread.Sleep(10);
                        d++;
                        // The counter resets after 20 polls, so the elapsed seconds since the wait
                        // began are logged about every 200 ms for as long as loading continues.
                        if (d > 19)
                        {
                            d = 0;
                            var delta = (DateTime.UtcNow - time).TotalSeconds;
#pragma warning disable CA2254 // 模板应为静态表达式
                            Logger.Info(LogMessage.Format(DecodeString("", "") + delta.ToString(DecodeString("Ï¹", "ptß¼o\u0092\u0001Ö")) + DecodeString("7m@O\\T%;o31\u0008\n\u0002\nåã§»", "¦µ|>¼\u0004\u001B")));
#pragma warning restore CA2254 // 模板应为静态表达式
                        }
                    }
                    while (c.IsLoading);
                    // Bounds and view are attached only after loading ends, right before the
                    // handler draws.
                    c.SetBounds(View.Bounds);
                    c.AttachView(View, false);
                    drawHandler(c);
                }
            }
        }

        /// <summary>
        /// Returns at once; the export runs on the thread pool. On any exception the error is
        /// logged and callback is not invoked, so callers can only detect failure by the callback
        /// never firing. progress receives the page count so far and the fraction of content height
        /// covered.
        /// </summary>
        public void ExportPdf(string file,
            string title,
            string creator,
            PdfExportOptions options,
            int imageQuality,
            bool withPageNumber,
            Action<int, float> progress,
            Action callback)
        {
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    // Every row of the document is preloaded, and the horizontal margins and view
                    // width come from the export options.
                    RenderOffscreen(
                               options.Margin,
                               options.Margin,
                               options.Width,
                               Document.RowCount,
                               (canvas) =>
                               {
                                   canvas.ImageQuality = imageQuality;
                                   using (var doc = SkiaSharp.SKDocument.CreatePdf(file, new SkiaSharp.SKDocumentPdfMetadata(ExportSettings.PdfEncodingQuality)
                                   {
                                       Title = title,
                                       Creator = creator

                                   }))
                                   {
                                       // i is the content y offset where the next page starts and
                                       // z counts the pages already written.
                                       float i = 0f;
                                       int z = 0;

                                       SkiaSharp.SKPaint dt = new SkiaSharp.SKPaint(), et = new SkiaSharp.SKPaint();
                                       dt.Color = ThemeColors.Background;
                                       // Stops when the content is used up or when MaxPdfPages
                                       // pages exist, whichever comes first.
                                       while (i < canvas.ContentHeight &&
                                       z < ExportConstants.MaxPdfPages)
                                       {
                                           float currentI = i;
                                           bool? finished;
                                           using (var page = doc.BeginPage(options.Width, options.Height))
                                           {
                                               // Each page is filled with the theme background
                                               // before the tag and content are drawn over it.
                                               page.DrawRect(0, 0, options.Width, options.Height, dt);
                                               PdfHelper.WriteTag(page, ExportConstants.PdfTag, DecodeString("anVO", "\u0088yY¹[[\u0081m4"));
                                               // The translation maps content y = i to page y =
                                               // Margin, and the drawn slice is the page height
                                               // minus twice the vertical margin. For example, with
                                               // Height 800 and VerticalMargin 40 each page takes a
                                               // 720-unit slice, so the first page covers content 0
                                               // to 720.
                                               float yOffset = -i + options.Margin;
                                               page.Translate(0, yOffset);

                                               SkiaSharp.SKRect rect = new SkiaSharp.SKRect(
                                                   left: 0,
                                                   top: i,
                                                   right: options.Width,
                                                   bottom: (i + (options.Height - (options.VerticalMargin + options.VerticalMargin))
                                               ));

                                               // DrawRange returns the offset where the next page
                                               // begins and reports through finished whether the
                                               // end of the content was reached.
                                               i = canvas.DrawRange(page, rect, true, ExportSettings.DrawBackground, ExportSettings.DrawSelection, out finished, false);
                                               // The translation is undone before the page number
                                               // is drawn, so the number is placed in page
                                               // coordinates.
                                               page.Translate(0, -yOffset);

                                               if (withPageNumber)
                                               {
                                                   string text = (z + 1).ToString(DecodeString("8M", ""));
                                                   var font = new TextSequence(text, new FontInfo(), TextStyle.Normal, RGBA.Black, null, null, imageQuality, null, 0, ScaleFactor, canvas.Style, Document, 1f);
                                                   float w = canvas.MeasureText(text, font, out _, -1);
                                                   et.Typeface = TypefaceCache.Shared.GetTypeface(font, false, out _, out _, out _);
                                                   et.TextSize = font.FontSize;
                                                   et.Color = font.Color;
                                                   // The number is centred horizontally and placed
                                                   // halfway into the bottom margin, shifted up by half
                                                   // the font size. For example, Width 600 and text
                                                   // width 20 give x = 290.
                                                   page.DrawText(text, options.Width * 0.5f - w * 0.5f, options.Height - options.VerticalMargin * 0.5f - font.FontSize * 0.5f, et);
                                               }
                                               doc.EndPage();
                                           }
                                           z++;

                                           // A null finished value is treated as an error; the
                                           // exception leaves the using blocks, is logged by the
                                           // catch below, and the callback is skipped.
                                           if (!finished.HasValue)
                                           {
                                               throw new Exception(DecodeString("\u001B0\u0013\u0001\u0010[ìæä·úÀØÖÈ¬¡¡³ý\u008D\u008DÒ\u009Dnkz{xJ_\u0012\\.#n==\u0010J\u0013\u001D\u001Aè\u00ADæþÃÊØÒÚë", "]\u009A\u000ERD"));
                                           }
                                           if (finished.Value)
                                           {
                                               progress?.Invoke(z, 1f);
                                               break;
                                           }
                                           progress?.Invoke(z, i / canvas.ContentHeight);
                                           // If a page advanced the offset by less than 10 units,
                                           // the loop logs the offsets and stops instead of
                                           // writing pages that make no progress.
                                           if (i < currentI + 10f)
                                           {
                                               Logger.Error(LogMessage.Format(DecodeString("ËëÉÝÄÒ¬®ð¸«\u0091\u009C\u0086\u008E\"hd7", "") + $"{z}" + DecodeString("\u001A%=*v)\u000BK\u0014\u0018éëûçù\u0083ÞÞ\u0098Þ¢»µµ\u0081\u008CÐ®Þ.", "=Y§ûéî×9\u000F") + $"{i}" + DecodeString("", "\u0097àÉJªµ4ShLFæ\u0085") + $"{currentI}" + DecodeString("³", "")));
                                               break;
                                           }
                                       }

                                       // Close finalizes the PDF before the callback runs, so the
                                       // file is complete when callback fires.
                                       doc.Close();
                                   }
                                   callback?.Invoke();
                               });
                }
                catch (Exception e)
                {
                    Logger.Error(LogMessage.Format(DecodeString("", "%í³ñÞöÞ.¡") + $"{e}"));
                }
            });
        }

        /// <summary>
        /// Runs the synchronous overload on the thread pool and discards the page height it
        /// reports. An exception is logged and the callback is not invoked.
        /// </summary>
        public void ExportImages(string file, int pageWidth, int pageHeight, int overlap, int maxPages, byte alpha, Action<int, float> progress, Action callback)
        {
            Task.Run(() =>
            {
                try
                {
                    int _;
                    this.ExportImages(file, pageWidth, pageHeight, overlap, maxPages, alpha, out _, progress);
                    callback?.Invoke();
                }
                catch (Exception e)
                {
                    Logger.Error(LogMessage.Format(DecodeString("uO] <'3\u000E\u0006O\u0001\u0015íç÷¹ÁÓÚÐÑ³¾¸¶¸Æ\u0099\u009BÛpkg}?RB\u0014k\u000C\u000Ejw", "P\u009FôK\u0097") + $"{e}"));
                }
            });
        }

        /// <summary>
        /// Exceptions are not caught here and reach the caller. The preload estimate is the number
        /// of minimum-height rows that fit one page, truncated, times maxPages.
        /// </summary>
        public void ExportImages(string file, int pageWidth, int pageHeight, int overlap, int maxPages, byte alpha, out int singlePageHeight, Action<int, float> progress = null)
        {
            RenderOffscreen(overlap, overlap, pageWidth, (int)(pageHeight / MinRowHeight) * maxPages, (canvas) =>
            {
                // The first slice starts 2 units above the content top.
                float i = 0;
                i -= 2f;
                int z = 0;
                SkiaSharp.SKPaint dt = new SkiaSharp.SKPaint();
                dt.Color = ThemeColors.Background.WithAlpha(alpha);
                SkiaSharp.SKPaint et = new SkiaSharp.SKPaint();
                et.Color = ThemeColors.Border;
                et.Style = SkiaSharp.SKPaintStyle.Stroke;
                et.StrokeWidth = 2f;

                // A page taller than the whole content plus both overlaps is shrunk to fit. For
                // example, content 500, overlap 10 and pageHeight 2000 give pageHeight 520. Every
                // later bitmap uses this clamped height.
                if (pageHeight > canvas.ContentHeight + overlap * 2)
                {
                    pageHeight = (int)canvas.ContentHeight + overlap * 2;
                }

                while (i < canvas.ContentHeight && z < maxPages)
                {
                    float ii = i;
                    bool? finished;
                    using (SkiaSharp.SKBitmap b = new SkiaSharp.SKBitmap(pageWidth, pageHeight))
                    {
                        using (SkiaSharp.SKCanvas page = new SkiaSharp.SKCanvas(b))
                        {
                            // With alpha 0 neither the background nor the border is drawn, so the
                            // bitmap keeps its initial pixels.
                            if (alpha != 0)
                            {
                                page.DrawRect(0, 0, pageWidth, pageHeight, dt);
                                page.DrawRect(0, 0, pageWidth, pageHeight, et);
                            }

                            // Content y = i lands at bitmap y = overlap, and each slice is
                            // pageHeight minus two overlaps tall.
                            page.Translate(0, -i + overlap);
                            SkiaSharp.SKRect rect = new SkiaSharp.SKRect(
                                left: 0,
                                top: i,
                                right: pageWidth,
                                bottom: (i + pageHeight - overlap * 2));

                            i = canvas.DrawRange(page, rect, true, false, false, out finished, true);
                            using (SkiaSharp.SKImage image = SkiaSharp.SKImage.FromBitmap(b))
                            {
                                using (SkiaSharp.SKData imageData = image.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                                {
                                    var ex = Path.GetExtension(file);
                                    var first = file.Remove(file.Length - ex.Length);
                                    string newFileName;
                                    // The first page keeps the given file name; later pages add
                                    // the decoded separator and the 1-based page number before the
                                    // extension, for example page 2 of "out.png" becomes "out"
                                    // plus separator plus "2.png".
                                    if (z > 0)
                                    {
                                        newFileName = first + DecodeString("E", "á\u0092=³ú×\u0002") + $"{z + 1}{ex}";
                                    }
                                    else
                                    {
                                        newFileName = first + ex;
                                    }

                                    using (var fs = System.IO.File.OpenWrite(newFileName))
                                    {
                                        imageData.SaveTo(fs);
                                    }
                                }
                            }
                        }
                    }
                    z++;
                    // A null finished value throws out of the handler and out of this method.
                    if (!finished.HasValue)
                    {
                        throw new Exception(DecodeString("ÓøëÉÈ\u0093Ô®¼ï²¸\u0090\u008E\u0080\u0094hfj6tB\u000BVV#2#02\u0017J\u0014\u0016\u001B¦åõè\u0082ËÕÒÐå¾¶»\u0082\u0080\u008A\u0092Ó", ""));
                    }
                    else if (finished.Value)
                    {
                        progress?.Invoke(z, 1);
                        break;
                    }
                    else
                    {
                        progress?.Invoke(z, i / canvas.ContentHeight);
                        // Stops when a page moved the offset by less than 10 units, after logging
                        // both offsets.
                        if (i < ii + 10)
                        {
                            Logger.Error(LogMessage.Format(DecodeString("æÈ¬º¡±±\u0081Í\u009B\u008Ewzdl?GY\u0014", "ö}\\ä") + $"{z}" + DecodeString("\u000BVL%g::|\u0005\u000B\u0018\u0014\nôè´ïÍ\u0089ÑÓÈ¤¢°¿Á±ÏÞ", "") + $"{i}" + DecodeString(">L_\u0013N.'o51\u000B\u0018\u0017Yôè®", "3m{\u0002õ") + $"{ii}" + DecodeString("\\", "F¢×´}Ë;\"\u0014")));
                            break;
                        }
                    }
                }
            });
            // The handler runs synchronously inside RenderOffscreen, so this assignment sees the
            // pageHeight clamped inside the lambda.
            singlePageHeight = pageHeight;
        }

        /// <summary>
        /// zoom is used as the content y offset where the picture starts. With cropBottom the
        /// height is clamped to the remaining content plus both overlaps, and the width is
        /// recomputed from the rows measured.
        /// </summary>
        public SkiaSharp.SKPicture RenderPicture(int width, int pageHeight, int overlap, float zoom, byte alpha, bool cropBottom)
        {
            SkiaSharp.SKPicture p = null;
            RenderOffscreen(overlap, overlap, width, (int)(pageHeight / MinRowHeight), (canvas) =>
            {
                if (cropBottom)
                {
                    // For example, content 1000, zoom 200, overlap 10 and pageHeight 2000 give
                    // pageHeight 820.
                    if (pageHeight > canvas.ContentHeight - zoom + overlap * 2)
                    {
                        pageHeight = (int)(canvas.ContentHeight - zoom + overlap * 2);
                    }
                    float z = zoom;
                    float actualWidth = 0;
                    float maxWidth = 0;
                    // Walks rows from offset zoom, advancing z by each row height. It stops when
                    // RowAt gives an index at or past RowCount, after the last row, or when a
                    // single row's height reaches pageHeight.
                    while (actualWidth < pageHeight)
                    {
                        var zl = canvas.Layout.RowAt(z, out _, true);
                        if (zl >= Document.RowCount)
                        {
                            break;
                        }
                        actualWidth = canvas.Layout.RowHeight(zl);
                        z += actualWidth;

                        // Block rows contribute their block width; other rows contribute the width
                        // of each tile in their first layer.
                        if (Document.IsBlockRow(zl))
                        {
                            var items = canvas.Layout.GetBlock(zl);
                            maxWidth = Math.Max(maxWidth, (float)items.GetWidth());
                        }
                        else
                        {
                            var rows = canvas.GetRows(zl, false, -1);
                            if (rows.Count > 0)
                            {
                                foreach (var tile in rows[0])
                                {
                                    var w = canvas.MeasureTileWidth(tile);
                                    maxWidth = Math.Max(maxWidth, w);
                                }
                            }
                        }
                        if (zl >= Document.RowCount - 1) break;
                    }
                    // The widest row, rounded to the nearest int, becomes the picture width, for
                    // example 311.6 gives 312.
                    width = (int)(maxWidth + 0.5f);
                }
                using (var maker = new SkiaSharp.SKPictureRecorder())
                {
                    // The recording bounds add both overlaps to the width, while the background
                    // and border rects span only width.
                    using (var page = maker.BeginRecording(new SkiaSharp.SKRect(0, 0, overlap + width + overlap, pageHeight)))
                    {
                        float actualWidth = zoom;


                        SkiaSharp.SKPaint dt = new SkiaSharp.SKPaint();
                        dt.Color = ThemeColors.Background.WithAlpha(alpha);

                        SkiaSharp.SKPaint et = new SkiaSharp.SKPaint { IsAntialias = true };
                        et.Color = ThemeColors.Border;
                        et.Style = SkiaSharp.SKPaintStyle.Stroke;
                        et.StrokeWidth = 2f;

                        if (alpha != 0)
                        {
                            page.DrawRect(0, 0, width, pageHeight, dt);
                            page.DrawRect(0, 0, width, pageHeight, et);
                        }
                        // Content y = zoom lands at picture y = overlap; the returned offset and
                        // finished flag are not used.
                        page.Translate(0, -actualWidth + overlap);

                        SkiaSharp.SKRect rc = new SkiaSharp.SKRect(left: 0, top: actualWidth, right: width, bottom: (actualWidth + pageHeight - overlap * 2));

                        actualWidth = canvas.DrawRange(page, rc, false, false, false, out _, true);
                        // p stays null only if the handler did not reach this line, in which case
                        // the exception has already propagated.
                        p = maker.EndRecording();
                    }
                }
            });
            return p;
        }

        /// <summary>
        /// Works like RenderPicture but draws into a bitmap of the given width; cropBottom only
        /// shortens the height and never narrows the width.
        /// </summary>
        public SkiaSharp.SKImage RenderImage(int width, int pageHeight, int overlap, float zoom, byte alpha, bool cropBottom)
        {
            SkiaSharp.SKImage image = null;
            RenderOffscreen(overlap, overlap, width, (int)(pageHeight / MinRowHeight), (canvas) =>
            {
                float i = zoom;

                SkiaSharp.SKPaint dt = new SkiaSharp.SKPaint();
                dt.Color = ThemeColors.Background.WithAlpha(alpha);

                SkiaSharp.SKPaint et = new SkiaSharp.SKPaint();
                et.Color = ThemeColors.Border;
                et.Style = SkiaSharp.SKPaintStyle.Stroke;
                et.StrokeWidth = 2f;

                if (cropBottom)
                {
                    if (pageHeight > canvas.ContentHeight - zoom + overlap * 2)
                    {
                        pageHeight = (int)(canvas.ContentHeight - zoom + overlap * 2);
                    }
                }

                using (SkiaSharp.SKBitmap b = new SkiaSharp.SKBitmap(width, pageHeight))
                {
                    using (SkiaSharp.SKCanvas page = new SkiaSharp.SKCanvas(b))
                    {
                        if (alpha != 0)
                        {
                            page.DrawRect(0, 0, width, pageHeight, dt);
                            page.DrawRect(0, 0, width, pageHeight, et);
                        }
                        // Content y = zoom lands at bitmap y = overlap, and the slice is
                        // pageHeight minus two overlaps tall.
                        page.Translate(0, -i + overlap);
                        SkiaSharp.SKRect rect = new SkiaSharp.SKRect(
                            left: 0,
                            top: i,
                            right: width,
                            bottom: (i + pageHeight - overlap * 2));

                        i = canvas.DrawRange(page, rect, true, false, false, out _, true);
                        // The image is taken from the bitmap before the using blocks dispose it.
                        image = SkiaSharp.SKImage.FromBitmap(b);
                    }
                }
            });
            return image;

        }

        /// <summary>
        /// Overrides with an empty body, so no extra work runs here at shutdown.
        /// </summary>
        protected override void OnShutdown()
        {

        }

        /// <summary>
        /// Overrides with an empty body, so no platform-specific setup runs here.
        /// </summary>
        public override void platformInit()
        {

        }
    }
}
