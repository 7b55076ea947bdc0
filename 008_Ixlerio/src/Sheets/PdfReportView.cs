/*
 * Renders the view's sheet content to PDF pages, numbered PNG files, an SKPicture or an SKImage,
 * all drawn with SkiaSharp. Every output path goes through Render, which builds a SheetCalculator
 * from the view's settings, loads the images of the first lineLimit content lines synchronously,
 * waits while the calculator reports busy, and then passes it to a callback before disposing it.
 * The callbacks move through the laid-out height with a float offset. Each step translates the
 * canvas so that offset sits at the top margin, then asks RenderRange to draw one clip band;
 * RenderRange returns the next offset and says through an out flag whether the content is done.
 * The two export methods run on a pool thread through Task.Run and report back through progress
 * and completion callbacks, while CreatePicture and CreateImage run on the caller's thread and
 * return their result directly.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using DocumentRendering;
using Ixlerio.Formatting;

namespace Ixlerio.Sheets
{
    /// <summary>
    /// View used only for off-screen output; every drawing here happens inside the callbacks handed
    /// to Render, and the attach and detach hooks below do nothing.
    /// </summary>
    public class PdfReportView : ViewControlBase
    {
        /// <summary>
        /// 使用给定内容创建视图的静态方法
        /// </summary>
        /// <param name="content">视图内容</param>
        /// <returns>PdfReportView 实例</returns>
        public static PdfReportView Create(Ixlerio.Formatting.Hyphenator content)
        {
            // The view is taken from a newly created wrapper rather than built here, and the cast
            // throws InvalidCastException if the wrapper's View is not a PdfReportView.
            var wrapper = new PdfReportWrapper();
            var view = (PdfReportView)wrapper.View;
            view.Content = content;
            view.SetDisplayMode(DisplayMode.Document);
            return view;
        }

        /// <summary>
        /// 带包装器视图的构造函数（主构造函数）
        /// </summary>
        public PdfReportView(IIxlerioWrapperView wrapperView) : base(wrapperView)
        {
            Initialize();
            // Set after Initialize. The large cache size matters because the export paths walk
            // every laid-out line of the sheet, not just one screen's worth.
            LayoutOptions.MaxCachedLines = 99999;
        }

        /// <summary>
        /// 是否需要GPU渲染
        /// </summary>
        public override bool IsPrintable
        {
            // Returns true in every state, with no check of content or attachment.
            get { return true; }
        }
        /// <summary>
        /// Intentionally empty: detaching this view releases nothing extra.
        /// </summary>
        protected override void OnDetach()
        {
        }

        /// <summary>
        /// Intentionally empty: attaching this view sets up nothing extra.
        /// </summary>
        public override void OnAttach()
        {
        }

        /// <summary>
        /// 重新测量画布
        /// </summary>
        public virtual void ResetState()
        {
            // Asks the renderer for a fresh measure pass, so the next layout reflects any content
            // or size changes made since the last one.
            Renderer.Invalidate(false, InvalidateReason.Measure);
        }

        /// <summary>
        /// Shared setup for all outputs. lineLimit is the number of content lines, counted from
        /// index 0, whose images are loaded before drawing. onReady runs inside the using block, so
        /// the calculator is disposed as soon as the callback returns; callers copy their results
        /// into captured locals instead of keeping the calculator.
        /// </summary>
        private void Render(int marginX, int marginY, int width, int lineLimit, System.Action<SheetCalculator> onReady)
        {
            using (var context = new SheetCalculator(this, RenderHost, Content,
                       null, Justification, true))
            {
                // The margin, width, colour, font, zoom and export flags below are all applied
                // while layout is suspended, and layout is resumed only after the last of them is
                // set.
                context.IsLayoutSuspended = true;
                // Half a line height is truncated to an int for the third margin argument; for
                // example, a LineHeight of 21 gives 10.5 and then 10.
                int halfLineHeight = (int) (context.LineHeight * 0.5f);
                context.SetMargins(marginX, marginY, halfLineHeight, 0);
                context.SetWidth(width);
                context.ClearLayout();
                context.ColorScheme = ColorScheme;
                context.BaseFontSize = BaseFontSize;
                context.Justification = Justification;
                context.ZoomFactor = ZoomFactor;
                // Layout starts from scroll offset 0 whatever the on-screen view is scrolled to,
                // so offsets used later by the callbacks count from the top of the content.
                context.SetScrollOffset(0);
                context.IsProtected = true;
                context.IsExporting = true;
                context.HideSelection = true;
                context.IsLayoutSuspended = false;
                // A lineLimit of zero or less skips image loading entirely. ExportPdfAsync passes
                // Content.Count. RenderPagesToImages passes lines-per-page times maxPages; for
                // example, 1000 / 20 gives 50 lines per page, and with 3 pages that is 150 lines,
                // still capped by Content.Count.
                if (lineLimit > 0)
                {
                    for (int index = 0;
                         index < lineLimit &&
                         index < Content.Count;
                         index++)
                    {
                        foreach (var group in
                                 context.GetLineGroups(index, true, -1))
                        {
                            foreach (LineState line in group)
                            {
                                foreach (var segment in
                                         line.GetSegments())
                                {
                                    // Only image segments that are not yet loaded and whose source
                                    // ColumnFormatter does not treat as empty start a load.
                                    if (segment.HasImage &&
                                        !segment.Image.IsLoaded &&
                                        !ColumnFormatter.IsEmptySource(
                                            segment.Image.Source))
                                    {
                                        // The completion callback tells Content that this image is
                                        // now loaded, so layout can account for it.
                                        var loadTask = segment.Image
                                            .LoadAsync(() =>
                                            {
                                                Content.OnImageLoaded(
                                                    segment.Image);
                                            });
                                        // A load that has not finished is run synchronously on
                                        // this thread, so rendering does not begin while the image
                                        // is still missing.
                                        if (!loadTask.IsCompleted)
                                        {
                                            loadTask.RunSynchronously();
                                        }
                                    }
                                }
                            }

                            // Each group is recycled once its lines have been scanned and is not
                            // touched after that.
                            group.Recycle();
                        }
                    }
                }

                // Polls until the calculator stops reporting busy, sleeping 10 ms per tick;
                // do-while means at least one sleep even when it is already idle. There is no
                // timeout: the only way out is IsBusy turning false.
                var startTime = DateTime.UtcNow;
                int ticks = 0;
                do
                {
                    Thread.Sleep(10);
                    ticks++;
                    // After 20 ticks, about 200 ms, a warning with the elapsed seconds since
                    // startTime is logged and the tick counter restarts, so long waits produce one
                    // warning roughly every 200 ms.
                    if (ticks > 19)
                    {
                        ticks = 0;
                        var elapsedSeconds = (DateTime.UtcNow - startTime).TotalSeconds;
                        Logger.Warn(WelreLio.Diagnostics.Logging.LogMessage.Format(
                            DecodeText("6\t\u0006\u0002\u0014êì²ÿÏÕ\u008E÷Ý\u00A0¡¶ª°\u0093\u0083\u0090³fcvpkeLWS+'7w*\nL\u0015\u0013ïáüþ½\u008C", "Å\u0019:H©¹n4\u0011²q") +
                            elapsedSeconds.ToString(DecodeText("X,", "")) +
                            DecodeText("", "<Ø¾\u0007\u001DÁª4\u00972ÒÊã"),
                            Array.Empty<object>()), 101);
                    }
                } while (context.IsBusy);

                // The clip bounds and viewport are attached only after layout has settled,
                // immediately before the callback receives the calculator.
                context.SetClipBounds(Viewport.Bounds);
                context.AttachViewport(Viewport, false);
                onReady(context);
            }
        }

        /// <summary>
        /// 把渲染呈现为PDF文档保存
        /// </summary>
        /// <param name="filePath">保存文件完整路径</param>
        /// <param name="title">标题</param>
        /// <param name="creator">创建者</param>
        /// <param name="pageSetup">pdf画布配置</param>
        /// <param name="baseFontSize">基础字号</param>
        /// <param name="showPageNumbers">是否要加上序号</param>
        /// <param name="onProgress">保存进度</param>
        /// <param name="onCompleted">保存结束</param>
        public void ExportPdfAsync(string filePath, string title,
            string creator, PageSetup pageSetup,
            int baseFontSize, bool showPageNumbers, System.Action<int, float> onProgress,
            System.Action onCompleted)
        {
            // Returns at once and does the work on a pool thread, so onProgress and onCompleted
            // are invoked from that thread. Any exception is caught and logged below, and in that
            // case onCompleted is not called.
            Task.Run(() =>
            {
                try
                {
                    // Both margins come from pageSetup.Margin and the layout width is the page
                    // width; lineLimit is Content.Count, so images of every line are loaded first.
                    Render(pageSetup.Margin,
                        pageSetup.Margin,
                        pageSetup.Width,
                        Content.Count,
                        (SheetCalculator calculator) =>
                        {
                            // Replaces the BaseFontSize that Render copied from the view with the
                            // size requested for this export.
                            calculator.BaseFontSize = baseFontSize;

                            // 使用SkiaSharp原生API创建PDF文档
                            var metadata = new SkiaSharp.SKDocumentPdfMetadata(RenderSettings.DefaultDpi)
                            {
                                Title = title,
                                Creator = creator
                            };

                            // The using block disposes the document even when a page throws
                            // part-way through.
                            using (var document = SkiaSharp.SKDocument.CreatePdf(filePath, metadata))
                            {
                                float offset = 0;
                                int pageIndex = 0;

                                var backgroundPaint = new SkiaSharp.SKPaint();
                                var textPaint = new SkiaSharp.SKPaint();
                                //画白色底
                                backgroundPaint.Color = SheetColors.White;
                                // Emits pages until the offset reaches the laid-out height or
                                // PdfExportLimits.MaxPages pages have been written, whichever
                                // comes first.
                                while (offset <
                                       calculator.TotalHeight &&
                                       pageIndex <
                                       PdfExportLimits.MaxPages)
                                {
                                    // Records where this page began, for the stall check after the
                                    // page is finished.
                                    var pageStart = offset;
                                    bool? finished;
                                    using (var canvas =
                                           document.BeginPage(
                                               pageSetup.Width,
                                               pageSetup.Height))
                                    {
                                        //画白色底
                                        canvas.DrawRect(0, 0, pageSetup.Width,
                                            pageSetup.Height, backgroundPaint);

                                        WelreLio.TextTools.ColorFormatter
                                            .DrawMark(
                                                canvas, PdfExportLimits.MarkStyle,
                                                DecodeText("'(\u0014\r", "E¼©§r^Ù"));
                                        // Shifts content so the current offset lands at the top
                                        // margin; for example, with offset 1500 and Margin 40 the
                                        // canvas moves by -1460, putting content y 1500 at page y
                                        // 40.
                                        var translateY =
                                            -offset + pageSetup.Margin;
                                        canvas.Translate(0, translateY);
                                        // The band is the page height minus twice BottomMargin,
                                        // measured in content coordinates; for example, a height
                                        // of 842 and BottomMargin 36 draw content from offset to
                                        // offset + 770.
                                        var clipRect = new SkiaSharp.SKRect(0, offset,
                                            pageSetup.Width,
                                            offset + pageSetup.Height -
                                            (pageSetup.BottomMargin +
                                             pageSetup.BottomMargin));
                                        // RenderRange draws the band and returns the offset where
                                        // the next page should start; finished is set to true,
                                        // false or null.
                                        offset = calculator
                                            .RenderRange(canvas, clipRect, true,
                                                RenderSettings.EnableAutoRotate,
                                                RenderSettings.EnableSmoothing,
                                                out finished, false);
                                        // Undoes the shift so the page number below is placed in
                                        // plain page coordinates.
                                        canvas.Translate(0, -translateY);

                                        if (showPageNumbers)
                                        {
                                            //如果需要序号则显示位置是中央
                                            var pageNumberText =
                                                (pageIndex + 1).ToString(
                                                    DecodeText("Î·", "+ÞÉ¬°"));
                                            // The segment exists only to supply font size, colour
                                            // and typeface lookup for the page number, built at
                                            // the export's base font size with the calculator's
                                            // justification.
                                            var pageNumberSegment = new TextSegment(
                                                pageNumberText,
                                                new RunCursor(),
                                                BlockKind.Normal,
                                                CellPosition.Default,
                                                null,
                                                null,
                                                baseFontSize,
                                                null,
                                                0,
                                                DefaultStyle,
                                                calculator.
                                                    Justification,
                                                Content,
                                                1f);
                                            // The font-found flag from measuring is overwritten by
                                            // the typeface lookup below and is not read
                                            // afterwards.
                                            bool fontFound;
                                            float textWidth =
                                                calculator.MeasureText(
                                                    pageNumberText, pageNumberSegment,
                                                    out fontFound, -1);
                                            bool isBold, isItalic;
                                            textPaint.Typeface = Ixlerio
                                                .Fonts.FontResolver
                                                .Default.ResolveTypeface(
                                                    pageNumberSegment, false,
                                                    out fontFound, out isBold,
                                                    out isItalic);
                                            textPaint.TextSize =
                                                pageNumberSegment.FontSize;
                                            textPaint.Color = pageNumberSegment.Color;
                                            // Centres the number horizontally and places it
                                            // halfway into the bottom margin, shifted up by half
                                            // the font size; for example, width 595 and a 20-wide
                                            // label give x 287.5, and height 842, BottomMargin 36
                                            // and size 12 give y 818.
                                            canvas.DrawText(pageNumberText,
                                                pageSetup.Width * 0.5f -
                                                textWidth * 0.5f,
                                                pageSetup.Height -
                                                pageSetup.BottomMargin * 0.5f -
                                                pageNumberSegment.FontSize * 0.5f,
                                                textPaint);
                                        }
                                        // Ends the page while its canvas is still in scope; the
                                        // canvas is disposed right after by its using block.
                                        document.EndPage();
                                    }

                                    pageIndex++;
                                    // A null finished flag aborts the export by throwing. The
                                    // outer catch logs it and onCompleted is skipped, while the
                                    // document's using block still disposes it.
                                    if (!finished.HasValue)
                                    {
                                        throw new System.Exception(
                                            DecodeText("@edt{\u0006C[Ob-5#;\u0017\u0001\u001A\u0014ä¨æð½ÀÄÑÌ\u00AD¢\u00A0¡ü\u0086\u0084\u0095Øhf}5~FO_\u0018M#,73\u0007\r^", "\u0086îÁËö*X\u009B´"));
                                    }

                                    if (finished.Value)
                                    {
                                        // The last page reports progress as exactly 1 regardless
                                        // of the offset reached.
                                        onProgress?.Invoke(pageIndex, 1);
                                        break;
                                    }
                                    else
                                    {
                                        // Progress is the fraction of laid-out height consumed;
                                        // for example, offset 1540 of a TotalHeight of 3080
                                        // reports 0.5.
                                        onProgress?.Invoke(pageIndex,
                                            offset
                                            / calculator.TotalHeight);
                                    }

                                    // Stall guard: if a page moved the offset by less than 10
                                    // units, the loop logs and stops instead of emitting endless
                                    // near-empty pages; for example, pageStart 1200 and offset
                                    // 1205 stop it.
                                    if (offset < pageStart + 10)
                                    {
                                        //长度几乎没有变化
                                        Logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(
                                            DecodeText("", "ðö\tµ.\u0008Z") + pageIndex +
                                            DecodeText("\u0016Y1.r-\u000FG\u0008\u0014\u0015ïÿãý¿ÒÂ\u0094Ú¦¿±¹½\u0080ÌªÚ*", "") + offset +
                                            DecodeText("", "") + pageStart +
                                            DecodeText("T", "rT\u000E¨ø\u000B#\u001EµË[âÇ"),
                                            Array.Empty<object>()), 166);
                                        break;
                                    }
                                }

                                // The document is closed before onCompleted fires, so the callback
                                // sees a finished file. This also happens when the loop stopped
                                // early at the page limit or the stall guard.
                                document.Close();
                            }

                            onCompleted?.Invoke();
                        });
                }
                catch (Exception ex)
                {
                    // Exceptions from setup or rendering end up here. They are only logged, and
                    // the caller gets no completion callback.
                    Logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(
                        DecodeText("\u00AD\u0097\u0095\u0098uxzuO\u0008X^T(.r8\u0014\u0013\u000B\u0018\u000C÷ãÿÿ¿ÒÂ\u0094Þº¹¿¥ªÅ¼·¼8)", "å\u008D³Á©") + ex,
                        Array.Empty<object>()), 175);
                }

                return;
            });
        }

        /// <summary>
        /// 将画布导出为一张图片后保存到指定路径
        /// </summary>
        /// <param name="filePath">保存图片完整路径</param>
        /// <param name="width">保存图片宽度</param>
        /// <param name="maxHeight">最大保存图片高度</param>
        /// <param name="margin">竖直边距</param>
        /// <param name="maxPages">最多切割页数</param>
        /// <param name="backgroundAlpha">窗口打开后画布的背景色透明度（0~255）</param>
        /// <param name="onProgress">保存进度</param>
        /// <param name="onCompleted">保存结束</param>
        public void ExportPagesAsync(
            string filePath,
            int width,
            int maxHeight,
            int margin,
            int maxPages,
            byte backgroundAlpha,
            System.Action<int, float> onProgress,
            System.Action onCompleted)
        {
            // Pool-thread wrapper around RenderPagesToImages. The actual height is discarded, and
            // onCompleted runs only if no exception was thrown.
            Task.Run(() =>
            {
                try
                {
                    int _;
                    RenderPagesToImages(filePath, width, maxHeight,
                        margin, maxPages, backgroundAlpha, out _,
                        onProgress);
                    onCompleted?.Invoke();
                }
                catch (Exception ex)
                {
                    Logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(
                        DecodeText("ØÜÈ×É´®¡»ü\u0094\u0082\u0098\u0094e'oahFGALV(*t/\rI\u0003\u0016\u0008à¬çõ\u0081øáñ\u0087ä", "\u008F\tØ,\u009B") + ex,
                        Array.Empty<object>()), 186);
                }
            });
        }

        /// <summary>
        /// 将画布导出为一张图片后保存到指定路径
        /// </summary>
        /// <param name="filePath">保存图片完整路径</param>
        /// <param name="width">保存图片宽度</param>
        /// <param name="maxHeight">最大保存图片高度</param>
        /// <param name="margin">竖直边距</param>
        /// <param name="maxPages">最多切割页数</param>
        /// <param name="backgroundAlpha">窗口打开后画布的背景色透明度（0~255）</param>
        /// <param name="actualHeight">实际 高度</param>
        /// <param name="onProgress">保存进度</param>
        public void RenderPagesToImages(
            string filePath,
            int width,
            int maxHeight,
            int margin,
            int maxPages,
            byte backgroundAlpha,
            out int actualHeight,
            System.Action<int, float> onProgress = null)
        {
            // Runs synchronously on the caller's thread and writes one PNG per page. lineLimit is
            // lines-per-page times maxPages, so images are loaded for every line that could fit in
            // the allowed pages.
            Render(margin, margin, width,
                (int) (maxHeight / RowHeight) * maxPages,
                (SheetCalculator calculator) =>
                {
                    float offset = 0;

                    // Starting at -2 makes the first band begin 2 units above the content, so the
                    // first page's content is drawn 2 units lower than the margin alone would
                    // place it.
                    offset = offset - 2;

                    // 计数
                    int pageIndex = 0;

                    //画白色底
                    var backgroundPaint = new SkiaSharp.SKPaint();
                    // The requested alpha is applied to the white fill; 0 skips both the fill and
                    // the border further down.
                    backgroundPaint.Color = SheetColors.White.WithAlpha(backgroundAlpha);
                    var borderPaint = new SkiaSharp.SKPaint();
                    borderPaint.Color = SheetColors.Border;
                    borderPaint.Style = SkiaSharp.SKPaintStyle.Stroke;
                    borderPaint.StrokeWidth = 2;

                    // Caps the page height at the content height plus both margins; for example,
                    // TotalHeight 500, margin 20 and maxHeight 2000 give 540. Because the lambda
                    // runs synchronously inside Render, this reassigns the captured parameter, and
                    // that capped value is what actualHeight returns.
                    if (maxHeight >
                        calculator.TotalHeight + margin * 2)
                        maxHeight = (int) (calculator.TotalHeight +
                                           margin * 2);

                    while (offset <
                           calculator.TotalHeight &&
                           pageIndex < maxPages)
                    {
                        var pageStart = offset;
                        bool? finished;
                        // Each page bitmap is width by maxHeight, including the last page,
                        // whatever content is left for it.
                        using (var bitmap =
                               new SkiaSharp.SKBitmap(width, maxHeight, false))
                        {
                            using (var canvas = new SkiaSharp.SKCanvas(bitmap))
                            {
                                //画白色底
                                if (backgroundAlpha != 0)
                                {
                                    canvas.DrawRect(0, 0, width, maxHeight,
                                        backgroundPaint);
                                    canvas.DrawRect(0, 0, width, maxHeight,
                                        borderPaint);
                                }

                                var translateY =
                                    -offset + margin;
                                canvas.Translate(0, translateY);
                                // Each page shows maxHeight minus twice the margin of content; for
                                // example, a height of 540 and margin 20 give a 500-unit band.
                                var clipRect = new SkiaSharp.SKRect(0, offset,
                                    width,
                                    offset + maxHeight -
                                    (margin + margin));
                                // The new offset becomes the start of the next page's band.
                                offset = calculator.RenderRange(canvas,
                                    clipRect, true, false, false, out finished, true);

                                using (var image = SkiaSharp.SKImage.FromBitmap(bitmap))
                                {
                                    using (var data = image.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                                    {
                                        // The first page is written to filePath itself. Later
                                        // pages insert a separator and the one-based page number
                                        // before the extension; for example, the second page of
                                        // "out.png" becomes "out", the separator, "2", then
                                        // ".png".
                                        var extension = Path.GetExtension(filePath);
                                        var basePath = filePath.Remove(filePath.Length - extension.Length);
                                        string pagePath;
                                        if (pageIndex > 0)
                                            pagePath = basePath + DecodeText("¾", "") + (
                                                pageIndex + 1) + extension;
                                        else
                                            pagePath = basePath + extension;
                                        using (var stream = File.OpenWrite(pagePath))
                                        {
                                            data.SaveTo(
                                                stream);
                                        }
                                    }
                                }
                            }
                        }

                        pageIndex++;
                        if (!finished.HasValue)
                        {
                            // The exception leaves this method and Render; ExportPagesAsync
                            // catches and logs it, while direct callers receive it.
                            throw new System.Exception(DecodeText("", "\u0003zì1²ï\u001B\"é¸"));
                        }

                        // On the last page, progress is reported as 1 and the loop ends; any pages
                        // already written stay on disk.
                        if (finished.Value)
                        {
                            onProgress?.Invoke(pageIndex, 1);
                            break;
                        }

                        onProgress?.Invoke(
                            pageIndex,
                            offset /
                            calculator.TotalHeight);
                        // Same stall guard as the PDF export: less than 10 units of progress on a
                        // page logs the values and stops the loop.
                        if (offset <
                            pageStart + 10) //长度几乎没有变化
                        {
                            Logger.Error(WelreLio.Diagnostics.Logging.LogMessage.Format(
                                DecodeText("tZZL3#??\u007F\t\u0018\0\u000B÷ý°öê\u0085", "") + pageIndex +
                                DecodeText("", "P\u0080jv¾NG") + offset +
                                DecodeText("ø¶\u0095Í\u0080\u0094l*rtpUH\u0014O-i", "s5\u0095\u009AÓ,»jñïÈõ\u0093") + pageStart +
                                DecodeText("P", "L<L¤\u0088"),
                                Array.Empty<object>()), 258);
                            break;
                        }
                    }
                });
            // Reports the page height that was actually used, after the cap applied inside the
            // callback.
            actualHeight = maxHeight;
        }

        /// <summary>
        /// 获取画布的图片
        /// </summary>
        /// <param name="width">保存图片宽度</param>
        /// <param name="maxHeight">最大保存图片高度</param>
        /// <param name="margin">竖直边距</param>
        /// <param name="startOffset">起始偏移</param>
        /// <param name="backgroundAlpha">窗口打开后画布的背景色透明度（0~255）</param>
        /// <param name="fitToContent">是否按内容裁剪大小</param>
        /// <returns></returns>
        public SkiaSharp.SKPicture CreatePicture(int width,
            int maxHeight, int margin, float startOffset,
            byte backgroundAlpha, bool fitToContent)
        {
            // Filled from inside the callback so that the recorded picture outlives the
            // calculator, which Render disposes once the callback returns.
            SkiaSharp.SKPicture picture = null;
            // Only one page's worth of lines, counted from index 0, gets images loaded, even when
            // startOffset points further down the sheet.
            Render(margin, margin, width,
                (int) (maxHeight / RowHeight),
                (SheetCalculator calculator) =>
                {
                    // When fitting, the height is capped at the content left below startOffset
                    // plus both margins, for example TotalHeight 800, startOffset 300, margin 10
                    // and maxHeight 1000 give 520. The width is then replaced by the widest
                    // content line.
                    if (fitToContent)
                    {
                        // 裁剪白边
                        if (maxHeight > calculator.TotalHeight -
                            startOffset + margin * 2)
                            maxHeight = (int) (calculator.TotalHeight -
                                               startOffset + margin * 2);
                        float offset = startOffset;
                        float lineHeight = 0;
                        float contentWidth = 0;

                        // Walks lines from startOffset, adding each line's height to the offset.
                        // It stops when the index passes the content, after the last line, or once
                        // a single line's height is not less than maxHeight.
                        while (lineHeight < maxHeight)
                        {
                            // The out line offset is not used; only the index of the line
                            // containing the offset matters.
                            var lineIndex = calculator.Lines.IndexAt(
                                offset, out float lineOffset, true);
                            if (lineIndex >= Content.Count)
                                break;
                            lineHeight =
                                calculator.Lines.HeightOf(lineIndex);
                            offset += lineHeight;

                            // Lines with scale info take their width from it; other lines are
                            // measured line by line through their first group.
                            if (Content.HasScaleInfo(lineIndex))
                            {
                                var scaleInfo =
                                    calculator.Lines.ScaleInfoAt(lineIndex);
                                contentWidth = Math.Max(contentWidth, (float) scaleInfo
                                    .GetWidth());
                            }
                            else
                            {
                                var groups =
                                    calculator.GetLineGroups(lineIndex, false, -1);
                                if (groups.Count > 0)
                                {
                                    var firstGroup = groups[0];
                                    foreach (LineState line in firstGroup)
                                    {
                                        float lineWidth =
                                            calculator.MeasureLineWidth(line);
                                        contentWidth =
                                            Math.Max(contentWidth, lineWidth);
                                    }
                                }
                            }

                            if (lineIndex >=
                                Content.Count - 1)
                                break;
                        }

                        // Rounds the widest width found to the nearest int; for example, 311.6
                        // becomes 312. If no line was measured, the width becomes 0.
                        width = (int) (contentWidth + 0.5f);
                    }

                    // 创建 SKPictureRecorder
                    using (var recorder = new SkiaSharp.SKPictureRecorder())
                    {
                        // 获取画布
                        using (var canvas =
                               recorder.BeginRecording(
                                   new SkiaSharp.SKRect(0, 0, margin * 2 + width,
                                       maxHeight)))
                        {
                            var offset = startOffset;

                            var backgroundPaint = new SkiaSharp.SKPaint();
                            backgroundPaint.Color =
                                SheetColors.White.WithAlpha(backgroundAlpha);
                            //画白色底
                            var borderPaint = new SkiaSharp.SKPaint { IsAntialias = true };
                            borderPaint.Color = SheetColors.Border;
                            borderPaint.Style = SkiaSharp.SKPaintStyle.Stroke;
                            borderPaint.StrokeWidth = 2;

                            if (backgroundAlpha != 0)
                            {
                                canvas.DrawRect(0, 0, width, maxHeight,
                                    backgroundPaint);
                                canvas.DrawRect(0, 0, width, maxHeight,
                                    borderPaint);
                            }

                            var translateY =
                                -offset + margin;
                            canvas.Translate(0, translateY);
                            var clipRect = new SkiaSharp.SKRect(0,
                                offset,
                                width,
                                offset + maxHeight -
                                margin * 2);
                            // Only the drawing is kept; the returned offset and the finished flag
                            // are discarded, so this records a single band with no paging.
                            offset = calculator.RenderRange(canvas,
                                clipRect, false, false, false,
                                out _, true);
                            // Recording must end inside the callback, while the calculator that
                            // drew the content still exists.
                            picture = recorder.EndRecording();
                        }
                    }
                });

            return picture;
        }

        /// <summary>
        /// 获取画布的图片
        /// </summary>
        /// <param name="width">保存图片宽度</param>
        /// <param name="maxHeight">最大保存图片高度</param>
        /// <param name="margin">竖直边距</param>
        /// <param name="startOffset">起始偏移</param>
        /// <param name="backgroundAlpha">窗口打开后画布的背景色透明度（0~255）</param>
        /// <param name="fitToContent">是否按内容裁剪高度</param>
        /// <returns></returns>
        public SkiaSharp.SKImage CreateImage(int width,
            int maxHeight, int margin, float startOffset,
            byte backgroundAlpha, bool fitToContent)
        {
            // Filled from inside the callback, because the bitmap and canvas are disposed when
            // their using blocks end.
            SkiaSharp.SKImage image = null;
            // As in CreatePicture, images are loaded for one page's worth of lines counted from
            // the start of the content.
            Render(margin, margin, width,
                (int) (maxHeight / RowHeight),
                (SheetCalculator calculator) =>
                {
                    float offset = startOffset;

                    var backgroundPaint = new SkiaSharp.SKPaint();
                    backgroundPaint.Color =
                        SheetColors.White.WithAlpha(backgroundAlpha);
                    var borderPaint = new SkiaSharp.SKPaint();
                    borderPaint.Color = SheetColors.Border;
                    borderPaint.Style = SkiaSharp.SKPaintStyle.Stroke;
                    borderPaint.StrokeWidth = 2;

                    // Here fitting only caps the height, at remaining content plus both margins;
                    // the width always stays as passed in.
                    if (fitToContent)
                        if (maxHeight >
                            calculator.TotalHeight - startOffset +
                            margin * 2)
                            maxHeight = (int) (calculator.TotalHeight -
                                               startOffset + margin * 2);

                    using (var bitmap =
                           new SkiaSharp.SKBitmap(width, maxHeight, false))
                    {
                        using (var canvas = new SkiaSharp.SKCanvas(bitmap))
                        {
                            // 画白色底
                            if (backgroundAlpha != 0)
                            {
                                canvas.DrawRect(0, 0, width, maxHeight,
                                    backgroundPaint);
                                canvas.DrawRect(0, 0, width, maxHeight,
                                    borderPaint);
                            }

                            var translateY =
                                -offset + margin;
                            canvas.Translate(0, translateY);

                            // One band of maxHeight minus twice the margin, starting at
                            // startOffset; no further pages are drawn.
                            var clipRect = new SkiaSharp.SKRect(0, offset,
                                width,
                                offset + maxHeight -
                                margin * 2);
                            offset = calculator.RenderRange(canvas,
                                clipRect, true, false, false, out _, true);
                            // Taken before the using blocks dispose the canvas and bitmap.
                            image = SkiaSharp.SKImage.FromBitmap(bitmap);
                        }
                    }
                });

            return image;
        }

        /// <summary>
        /// Sums the first four key characters into one char k, then XORs each text character i with
        /// (k + 7i) % 255; for example, if k were 300, character 0 would be XORed with 45 and
        /// character 1 with 52.
        /// </summary>
        private static string DecodeText(string text, string key)
        { char k = (char)(key[0] + key[1] + key[2] + key[3]); char[] data = text.ToCharArray(); for (int i = 0; i < data.Length; i++) { data[i] = (char)(data[i] ^ ((k + i * 7) % 255)); } return new string(data); }

        /// <summary>
        /// Created once per type from LogManager, with a name built through DecodeText, and shared
        /// by every instance for all the warnings and errors above.
        /// </summary>
        private static readonly WelreLio.Diagnostics.Logging.ILogger
            Logger = WelreLio.Diagnostics.Logging.
                LogManager.GetLogger(DecodeText("", ""));
    }
}
