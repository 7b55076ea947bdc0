/*
 * Lays a document out without an on-screen view and renders it as PDF pages, numbered PNG files,
 * one recorded SKPicture or one SKImage. Every export goes through RunLayout, which builds and
 * configures a layout object, can pre-walk leading blocks so their pending loads run
 * synchronously, and polls every 10 ms until the layout's busy flag clears. It then hands the
 * finished layout to a callback before disposing it. The paging exports move a clip rectangle down
 * the content, one page per step, taking the next offset from the layout's draw call. They stop
 * when drawing reports completion, a page cap is reached, or an offset advances by less than 10
 * units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SkiaSharp;
using Ixlerio;
using Ixlerio._xxxxxx_xxx_x_xxx__x__;
using Ixlerio._x__xx__x_xxxxx_xx______;
using Ixlerio._____xx_xxxx_x__xx_x_xx_;
using Ixlerio._x______x____x_x_x_x__xx;
using Ixlerio._xxxx_x______x_xxxxxxxx_;
using Ixlerio._xx___x_xx__x_xxxx_x____;
using Ixlerio._xx______xxxx_xxx_x_____;
using Ixlerio._x_xxx__x___x_x_x___xx__;
using Ixlerio._xxx_x_x____xx_x_x___xx;
using Ixlerio._____xxx_x_x_x___x______;
using Ixlerio._xx_xx_x____x_xx_x______;
using Ixlerio._xxx_xx_x_x__xxxx_x___x_;
using Ixlerio._xxx_x________x_x_xxxxx;
using __xxxx____x_x___xx_xxx = Ixlerio._xxxxx__x_xx_xxx_x__x_.__xxxx____x_x___xx_xxx;
using _xxx____x_xxxxxx__x = Ixlerio._xx___xxx_x_x_x_xxx__.____x___x__x_xx__xx_xx_x.____xxxxxxx_x_xxx__x;
using _xx_xx___x___x_xxx_x = Ixlerio._xx_xx___x___x_xxx_x;
using __xxx__x_xxx_x_x__x_ = Ixlerio._xxxxx__x_xx_xxx_x__x_.__xxx__x_xxx_x_x__x_;
using __x_x_x__x_x_x_xx__x_ = Ixlerio._xxxxx__x_xx_xxx_x__x_.__x_x_x__x_x_x_xx__x_;
using _xx__x__xxxx____xxxx = Ixlerio._xxxxx__x_xx_xxx_x__x_.____xx__x__xxxx____xxxx;
using _xx_xx__xx_xxx_x__x_ = Ixlerio._xxxxx__x_xx_xxx_x__x_.__xx_xx__xx_xxx_x__x_;
using __x_xxx_x___x____x_x = Ixlerio._xxxxx__x_xx_xxx_x__x_.__x_xxx_x___x____x_x;
using _x__x___xxxxx___x_xx__x = Ixlerio._x__xx__x_xxxxx_xx______.___xxxx____x_x___xx_xxx._x__x___xxxxx___x_xx__x;
using _x_______xxx___x___x_xx_ = Ixlerio._x__xx__x_xxxxx_xx______.___xxxx____x_x___xx_xxx._x_______xxx___x___x_xx_;
using _x____xxx___x_xxx_x__x__ = Ixlerio._x__xx__x_xxxxx_xx______.___xxxx____x_x___xx_xxx._x____xxx___x_xxx_x__x__;
using _xx_xxx_xx____xxx_xxxx_x = Ixlerio._x__xx__x_xxxxx_xx______.___xxxx____x_x___xx_xxx._xx_xxx_xx____xxx_xxxx_x;
namespace Ixlerio.Rendering
{
  public class OffscreenDocumentView : ___x_x__xxx_xx_x_x____
  {
    /// <summary>
    /// Factory that takes the view from a creator object's property rather than calling the
    /// constructor, attaches the document, then makes one setup call with a fixed argument before
    /// returning the view.
    /// </summary>
    public static OffscreenDocumentView Create(__xxxx___x____xxx_x___x_ document)
    {
      ___xxx__xx_xxx___x_x_x_x creator = new ___xxx__xx_xxx___x_x_x_x();
      OffscreenDocumentView view = (OffscreenDocumentView) (object) creator.___xxx_xx_xx_x___x_xxxx_;
      // The document has to be assigned before the setup call on the next line.
      view._xx_xxx_x_____xx___xx__ = document;
      view.___xx_x_xx__x___x__x__(_x____xxxxxxxx_xx__xx___.___xx_x_x___xxx_xxx_x__x);
      return view;
    }

    /// <summary>
    /// Passes the wrapper view to the base class, then makes one further initialising call before
    /// the view is used.
    /// </summary>
    public OffscreenDocumentView(IIxlerioWrapperView wrapperView):base(wrapperView) {
      _x_x___xx_x____xxx_xx___();
    }

    /// <summary>
    /// Runs synchronously and invokes onLaidOut on the calling thread before returning, so callers
    /// can read values the callback assigns once this returns. blockLimit caps how many leading
    /// blocks are pre-walked; zero or a negative value skips the pre-walk. The layout is disposed
    /// when the callback returns, so the callback must not keep a reference to it.
    /// </summary>
    private void RunLayout(int marginX, int marginY, int width, int blockLimit, Action<_x__xx_______x_x__x__x_> onLaidOut)
    {
      using ( _x__xx_______x_x__x__x_ layout = new  _x__xx_______x_x__x__x_(this, _xxxx__xx_xxx_x_xxx__x__, _xx_xxx_x_____xx___xx__, null, ___xx_xx___x__x_xx__x___, true)) {
        // This flag is set to true only while the layout is being configured and is cleared again
        // once the settings below are in place.
        layout.__x__x_x_xx_x_x______xxx = true;
        // Half of the layout's spacing value, truncated: a spacing of 13 gives 6. It is passed as
        // the third offset in the call below.
        int halfSpacing = (int) (layout.___x____x_x__x_x_xx_x * 0.5f);
        layout._x_x_x__xx_x___x___x_x__(marginX, marginY, halfSpacing, 0);
        layout.__x__xxx_x__xx__x_x_x___(width);
        layout.__x__x_xx__xx____x__();
        layout._x_x_x_x__xx___x___x_x__ = ____x____xxx_xxxx_xx__x_;
        layout.__x__xxxxx_xx___x______x = __xxxxx_xxxx_xxx____x__;
        layout.______x__xxxxx____x_xx_ = ___xx_xx___x__x_xx__x___;
        layout._xxxx____x__xxx_x_xxx = _x_xxx_x___x___x_x___x_;
        layout.________x__xxx_x______(0);
        layout._x_xx_x_x__x_x_x_x_xxx = true;
        layout._xx______xxx___xx__xxx_x = true;
        layout._x_xxx_xx_xxx___x_xx____ = true;
        layout.__x__x_x_xx_x_x______xxx = false;
        if (blockLimit > 0)
        {
          // Stops at whichever comes first, blockLimit or the document's block count, so an
          // oversized limit cannot index past the last block.
          for (int blockIndex = 0; blockIndex < blockLimit && blockIndex < _xx_xxx_x_____xx___xx__._____x___xx___x_x___xxx_; ++blockIndex)
          {
            foreach (__xxxx_xxxxxxx__xxxxxxx_<_xxxxxx_x_xx__xx_xxx_x> line in layout.___xx_xx___x_x_x_x_x(blockIndex, true, -1))
            {
              foreach (_xxxxxx_x_xx__xx_xxx_x item in line)
              {
                foreach (___xxx____x____xx___x__ sequence in item._xx_x_x____xxxx__x__x_xx())
                {
                  // Only sequences that pass the first flag, fail the second, and whose key is
                  // rejected by the static check get a load started.
                  if (sequence.____xxx__x_xx__xxxx_x__ && !sequence.___x_xx_x__xxx___x_x___x._x_x__x___x_xx__xx_xx_x && !_xxxxx_xx__xxx_x___xxx_x._xxxxx__xxxx__xxxx_____x(sequence.___x_xx_x__xxx___x_x___x._xxxxxxx_x_____x_xxx__x))
                  {
                    // The callback passes the loaded object back to the document once the task's
                    // work has run.
                    Task loadTask = sequence.___x_xx_x__xxx___x_x___x.____xxx__x_x_x_x__xx___((Action) (() =>
                    {
                      _xx_xxx_x_____xx___xx__.__x_____xx__x_x_____x__x(sequence.___x_xx_x__xxx___x_x___x);
                    }));
                    // Tasks that have not completed are run inline on this thread, so their
                    // content is ready before layout continues.
                    if (!loadTask.IsCompleted)
                    {
                      loadTask.RunSynchronously();
                    }
                  }
                }
              }
              // Runs once per line, after every item and sequence on that line has been visited.
              line.____x_xx______xxxx_x___x();
            }
          }
        }
        DateTime waitStart = System.DateTime.UtcNow;
        int ticks = 0;
        // This is a do-while, so it always sleeps at least 10 ms even when the layout is already
        // idle. It loops until the layout's busy flag turns false.
        do
        {
          System.Threading.Thread.Sleep(10);
          ++ticks;
          // Every 20 ticks, about 200 ms, the counter resets and a progress message with the
          // elapsed seconds is logged.
          if (ticks > 19)
          {
            ticks = 0;
            double elapsedSeconds = (System.DateTime.UtcNow - waitStart).TotalSeconds;
            Logger._xxx__x__x____xxx__x__( WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("", "KÊ÷Ö\r-©W\u008Em\u00A0") + elapsedSeconds.ToString(DecodeString("ì\u0098", "våádcÛ\u009F")) + DecodeString("", "êiMº9¤þ"), Array.Empty<object>()), 90);
          }
        }
        while (layout.______xxx_x___xxxxx_);
        // These two calls run only after the wait loop ends, so they see a layout that is no
        // longer busy.
        layout._xxxx___xx_xx__xx____x_( _xx_x_x__x_x_x__xxx___x_.____xxx_x___xxx__xx_x_);
        layout.__xx__x_xx_x_x__x_xxxx_( _xx_x_x__x_x_x__xxx___x_, false);
        onLaidOut(layout);
      }
    }

    /// <summary>
    /// Returns at once because the work runs in Task.Run, so progress and completed are called on a
    /// background thread. On an exception the error is only logged and completed is not called.
    /// progress receives the 1-based count of pages written and the fraction of content height
    /// covered.
    /// </summary>
    public void ExportPdf(
      string path,
      string title,
      string creator,
      int pageWidth,
      int pageHeight,
      int fontSize,
      bool showPageNumbers,
      Action<int, float> progress,
      Action completed)
    {
      Task.Run((Action) (() =>
      {
        try
        {
          // Passes the document's full block count as the limit, so every block is pre-walked. The
          // page width is used as the layout width.
          this.RunLayout( _xx_x_x_x_xx_x___x_x__x._x___x___xx_x_xxx__xx__x,  _xx_x_x_x_xx_x___x_x__x.__x__xxx__xx___xx_xx____, pageWidth,  _xx_xxx_x_____xx___xx__._____x___xx___x_x___xxx_, (Action<_x__xx_______x_x__x__x_>) (layout =>
          {
            // The font size is set on the laid-out object before drawing, and the same fontSize is
            // used below for the page-number text.
            layout.__x__xxxxx_xx___x______x = fontSize;
            SkiaSharp.SKDocumentPdfMetadata metadata = new SkiaSharp.SKDocumentPdfMetadata( _xx_x_x_x_xx_x___x_x__x.______x_x__x_____x___x__)
            {
              Title = title,
              Creator = creator
            };
            using ( SkiaSharp.SKDocument document = SkiaSharp.SKDocument.CreatePdf(path, metadata))
            {
              float offset = 0.0f;
              int page = 0;
              SkiaSharp.SKPaint backgroundPaint = new SkiaSharp.SKPaint();
              SkiaSharp.SKPaint numberPaint = new SkiaSharp.SKPaint();
              backgroundPaint.Color = _x_xxx_xx__x____xx_xx._xxxxx_xx__x_____x_xx_;
              // Stops when the offset reaches the total content height or when the page count hits
              // a fixed cap.
              while (offset <  layout._x__x___xxxxx___x_xx__x && page <  _xx___x_xx__x_xxxx_x____._x__xxxx_x__x_x__x__xxxx)
              {
                // Saved so the stall check below can compare how far this page moved the offset.
                float pageStart = offset;
                bool? finished;
                using ( SkiaSharp.SKCanvas canvas = document.BeginPage((float)pageWidth, (float)pageHeight))
                {
                  canvas.DrawRect(0.0f, 0.0f, (float)pageWidth, (float)pageHeight, backgroundPaint);
                  WelreLio.____x_x_xxx___x_x__xx___.___xxxxxxxx_x______x__xx.___x__x_x__xxxx_x_xx_x__(canvas,  _xx___x_xx__x_xxxx_x____.__xx__xxx__xx_xxxxx_x_x, (object) DecodeString("\\]CX", ""));
                  // Moves content at the current offset to the top margin. With offset 700 and a
                  // top margin of 40, shift is -660.
                  float shift = - offset +  _xx_x_x_x_xx_x___x_x__x.___xxxxxxxx__x_x_xx__x;
                  canvas.Translate(0.0f, shift);
                  // The clip covers one page of content, the page height minus the top and bottom
                  // margins. For a page height of 842 and margins of 40 and 40, it spans offset to
                  // offset + 762.
                  SkiaSharp.SKRect clip = new SkiaSharp.SKRect(0.0f, offset, (float)pageWidth, offset + pageHeight - ( _xx_x_x_x_xx_x___x_x__x.__xx____x_x_xxxxxxx____x +  _xx_x_x_x_xx_x___x_x__x.___xxxxxxxx__x_x_xx__x));
                  // The draw call returns the offset where the next page should start and reports
                  // through finished whether the content is done.
                  offset = layout.____x____xx___xxxxxx__xx(canvas, clip, true,  _xx_x_x_x_xx_x___x_x__x._xx_xx__x_xx__x___x_,  _xx_x_x_x_xx_x___x_x__x.__x__x___x_x__xxxxxxx_, out finished, false);
                  // Undoes the translation so the page number is placed in page coordinates, not
                  // content coordinates.
                  canvas.Translate(0.0f, - shift);
                  if (showPageNumbers)
                  {
                    // Page numbers start at 1 while the loop counter starts at 0.
                    int pageNumber = page + 1;
                    string str = pageNumber.ToString( DecodeString("Û¬", "S?<Æ\u0008\u0008\u001Aõ&³%CÊ"));
                    ___xxx____x____xx___x__ sequence = new  ___xxx____x____xx___x__(str, new  Ixlerio._x__xx__x_xxxxx_xx______._xx_____xx__x___x_xx_ (), __xxxx____x_x___xx_xxx.Normal,  Ixlerio._x__xx__x_xxxxx_xx______._xx_x________x___xxxxx_x._x_x_____xxxxxx_xxx__xx_, null, null, fontSize, null, 0, _____x___xxx_xxx_x_x_xx_, layout.______x__xxxxx____x_xx_, _xx_xxx_x_____xx___xx__, 1f);
                    bool isFallback;
                    // Measures the number's width so it can be centred.
                    float textWidth = layout.____x_xx_xx_x__x__xxxxx_(str, sequence, out isFallback, -1);
                    bool isBold;
                    bool isItalic;
                    numberPaint.Typeface = Ixlerio._____xx_xxxx_x__xx_x_xx_.__x_x_xxx__x_x_xx___xx__.___x_x_x_x__xxxxx______x.__x____x__xxxx_xx_x_xx_(sequence, false, out isFallback, out isBold, out isItalic);
                    numberPaint.TextSize = sequence._xxx_x___xxxxx__x_xxxxxx;
                    numberPaint.Color = sequence._xxxxx___x__xx_x__x__x__;
                    // Centred horizontally and placed in the bottom margin: with pageWidth 600 and
                    // textWidth 20, x is 290, and y is pageHeight minus half the bottom margin
                    // minus half the text size.
                    canvas.DrawText(str, pageWidth * 0.5f - textWidth * 0.5f, pageHeight -  _xx_x_x_x_xx_x___x_x__x.__xx____x_x_xxxxxxx____x * 0.5f - sequence._xxx_x___xxxxx__x_xxxxxx * 0.5f, numberPaint);
                  }
                  document.EndPage();
                }
                ++page;
                // Checked only after the page has been ended, so a missing completion state still
                // leaves a complete page in the file before the exception reaches the outer catch.
                if (!finished.HasValue)
                  throw new Exception(DecodeString("", ""));
                if (finished.Value)
                {
                  progress?.Invoke(page, 1f);
                  break;
                }
                progress?.Invoke(page, offset / layout._x__x___xxxxx___x_xx__x);
                // Stall guard: if a page advanced the offset by less than 10 units, a message is
                // logged and paging stops, so the loop cannot spin on content that will not move.
                if (offset < pageStart + 10f)
                {
                  Logger._x_______x_xx__x_xxx____( WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("¤\u008Ai}drLN\u0010XK1<&.A\t\u001BV", "7ª-èdé\u001CÙ#¸\u001BÇ5\u009D") + string.Format("{0}", (object) page) + DecodeString("", "e~\u008Cø\u008C") + string.Format("{0}", (object) offset) + DecodeString("¸öÕ\u008DÀÔ\u00ADé³»±\u0096\u0089Ó\u008Em)", "×aûcb\u001CéÃÀ") + string.Format("{0}", (object) pageStart) + DecodeString("²", "sIúã\"°\u0089v¹á"), Array.Empty<object>()), 155);
                  break;
                }
              }
              // Closing the document finishes the PDF. completed is called only after that.
              document.Close();
            }
            completed?.Invoke();
          }));
        }
        catch (Exception ex)
        {
          Logger._x_______x_xx__x_xxx____( WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("", "\u008Bslg·×") + string.Format("{0}", (object) ex), Array.Empty<object>()), 164);
        }
      }));
    }

    /// <summary>
    /// Asynchronous wrapper: runs the synchronous overload in Task.Run, ignores the returned page
    /// height, and logs any exception instead of calling completed.
    /// </summary>
    public void ExportPngPages(
      string path,
      int width,
      int pageHeight,
      int margin,
      int maxPages,
      byte backgroundAlpha,
      Action<int, float> progress,
      Action completed)
    {
      Task.Run((Action) (() =>
      {
        try
        {
          ExportPngPages(path, width, pageHeight, margin, maxPages, backgroundAlpha, out int usedPageHeight, progress);
          completed?.Invoke();
        }
        catch (Exception ex)
        {
          Logger._x_______x_xx__x_xxx____( WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("", "jã\u0092¤\u00932:Â") + string.Format("{0}", (object) ex), Array.Empty<object>()), 175);
        }
      }));
    }

    /// <summary>
    /// Writes up to maxPages PNG files. Through usedPageHeight it reports the page height actually
    /// used, which can be smaller than requested when the content is short.
    /// </summary>
    public void ExportPngPages(
      string path,
      int width,
      int pageHeight,
      int margin,
      int maxPages,
      byte backgroundAlpha,
      out int usedPageHeight,
      Action<int, float> progress = null)
    {
      // Sets the pre-walk limit from the page height and page count. If the constant were 20, a
      // pageHeight of 1000 and maxPages of 3 would give 50 * 3 = 150 blocks.
      this.RunLayout(margin, margin, width, (int) (pageHeight / _xxx_xx___x___x_x_xx) * maxPages, (Action<_x__xx_______x_x__x__x_>) (layout =>
      {
        float offset = 0.0f;
        // Starting at -2 shifts the content 2 units further down inside each page than the margin
        // alone would.
        offset -= 2f;
        int page = 0;
        SkiaSharp.SKPaint fillPaint = new SkiaSharp.SKPaint();
        fillPaint.Color = _x_xxx_xx__x____xx_xx._xxxxx_xx__x_____x_xx_.WithAlpha(backgroundAlpha);
        SkiaSharp.SKPaint borderPaint = new SkiaSharp.SKPaint();
        borderPaint.Color = _x_xxx_xx__x____xx_xx._xxxx_x__x_xxx_xx_x_xx__;
        borderPaint.Style = SkiaSharp.SKPaintStyle.Stroke;
        borderPaint.StrokeWidth = 2f;
        // Shrinks the page to the content height plus both margins. Content 300 high with margin
        // 10 gives a page height of 320. The captured pageHeight is changed, and that value is
        // what usedPageHeight later reports.
        if (pageHeight > layout._x__x___xxxxx___x_xx__x + margin * 2)
          pageHeight = (int) layout._x__x___xxxxx___x_xx__x + margin * 2;
        while (offset <  layout._x__x___xxxxx___x_xx__x && page < maxPages)
        {
          float pageStart = offset;
          bool? finished;
          using ( SkiaSharp.SKBitmap bitmap = new SkiaSharp.SKBitmap(width, pageHeight, false))
          {
            using ( SkiaSharp.SKCanvas canvas = new SkiaSharp.SKCanvas(bitmap))
            {
              // With an alpha of 0, neither the fill nor the 2-unit border is drawn.
              if (backgroundAlpha != (byte) 0)
              {
                canvas.DrawRect(0.0f, 0.0f, (float) width, (float) pageHeight, fillPaint);
                canvas.DrawRect(0.0f, 0.0f, (float) width, (float) pageHeight, borderPaint);
              }
              canvas.Translate(0.0f, - offset + margin);
              SkiaSharp.SKRect clip = new SkiaSharp.SKRect(0.0f, offset, (float) width, offset + pageHeight - (float) (margin * 2));
              offset = layout.____x____xx___xxxxxx__xx(canvas, clip, true, false, false, out finished, true);
              using ( SkiaSharp.SKImage image = SkiaSharp.SKImage.FromBitmap(bitmap))
              {
                using ( SkiaSharp.SKData data = image.Encode(SkiaSharp.SKEncodedImageFormat.Png, 100))
                {
                  string extension = System.IO.Path.GetExtension(path);
                  // Strips the extension so a page suffix can be inserted before it.
                  string basePath = path.Remove(path.Length - extension.Length);
                  string fileName;
                  // The first page keeps the given path unchanged. Later pages get a fixed suffix
                  // plus the 1-based page number, so the second page of "out.png" becomes "out",
                  // then the suffix, then "2.png".
                  if (page > 0)
                  {
                    fileName = basePath + DecodeString("\u0080", "ø\"3R\u0087*ó\u0087") + string.Format("{0}{1}", (object) (page + 1), (object) extension);
                  }
                  else
                    fileName = basePath + extension;
                  using ( System.IO.FileStream file = System.IO.File.OpenWrite(fileName))
                  {
                    data.SaveTo((System.IO.Stream) file);
                  }
                }
              }
            }
          }
          ++page;
          if (!finished.HasValue)
            throw new Exception(DecodeString("âÇÚÚÙä¥½\u00ADÀ\u0083\u008B\u0081\u0099vf{wE\u0007GS\u001C'%2-2\u0003\u0003\0[ççô·öÄß\u0093Ø¤\u00AD¡ö¯\u0081\u008A\u0091\u0091dl!", ""));
          if (finished.Value)
          {
            progress?.Invoke(page, 1f);
            // This return leaves only the callback, so usedPageHeight is still assigned after
            // RunLayout returns.
            return;
          }
          progress?.Invoke(page, offset /  layout._x__x___xxxxx___x_xx__x);
          if (offset < pageStart + 10f)
          {
            Logger._x_______x_xx__x_xxx____( WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(DecodeString("gO-9 >0\u0002L\u001C\u000Fõøúâ½Åß\u0092", "XØr\u0090#,`") + string.Format("{0}", (object) page) + DecodeString("\u009C§¿´ø«\u0089Í\u0092\u009Ajfdjz\u0006Y[\u001B#-&60\u0006\tS#¡\u00A0", "Ï\\\u009Eñ¿×rO\n\u0089ÒÇ") + string.Format("{0}", (object) offset) + DecodeString("", "tUÇ³BL\u0003") + string.Format("{0}", (object) pageStart) + DecodeString("j", "§ÅC\u0092\u009C\t-º"), Array.Empty<object>()), 247);
            return;
          }
        }
      }));
      // Read after RunLayout returns, so it holds any clamping the callback applied.
      usedPageHeight = pageHeight;
    }

    /// <summary>
    /// Records the content from top as an SKPicture sized for the margins. When fitWidth is set,
    /// the width is first replaced by a measured content width. It returns the picture the callback
    /// assigns, and the caller owns it.
    /// </summary>
    public SKPicture RenderPicture(
      int width,
      int height,
      int margin,
      float top,
      byte backgroundAlpha,
      bool fitWidth)
    {
      SKPicture picture = (SKPicture) null;
      this.RunLayout(margin, margin, width, (int) (height / _xxx_xx___x___x_x_xx), (Action<_x__xx_______x_x__x__x_>) (layout =>
      {
        if (fitWidth)
        {
          // The height is clamped to the content remaining below top plus both margins.
          if (height >  layout._x__x___xxxxx___x_xx__x - top + margin * 2)
            height = (int) (layout._x__x___xxxxx___x_xx__x - top + margin * 2);
          float position = top;
          float blockHeight = 0.0f;
          float maxWidth = 0.0f;
          // Walks blocks downward from top and tracks the widest measured element. The loop also
          // stops when the block lookup passes the last block or the last block has been measured.
          while (blockHeight < height)
          {
            // Finds the block at the current vertical position. Adding each block's height to
            // position then moves the walk to the next block.
            int blockIndex = layout.__xxxx______xx_x_xx_x___._xxx_________x_xxxx_x_x(position, out float blockTop, true);
            if (blockIndex >= _xx_xxx_x_____xx___xx__._____x___xx___x_x___xxx_)
              break;
            blockHeight =  layout.__xxxx______xx_x_xx_x___.___x_x_x_x___xx_x___(blockIndex);
            position += blockHeight;
            // Blocks that pass this check are measured with their own width method. All other
            // blocks are measured by the widest item on their first line only.
            if ( _xx_xxx_x_____xx___xx__.__xx___xxx__xxx___x_xxxx(blockIndex))
            {
              __x__xx_xx_x__x__xxxxxxx block =  layout.__xxxx______xx_x_xx_x___.___xx_x__xx__xxxx_xx___(blockIndex);
              maxWidth = Math.Max(maxWidth, (float) block.__x_xxxx____xx____x_xxxx());
            }
            else
            {
              List<__xxxx_xxxxxxx__xxxxxxx_<_xxxxxx_x_xx__xx_xxx_x>> lines =  layout.___xx_xx___x_x_x_x_x(blockIndex, false, -1);
              if (lines.Count > 0)
              {
                foreach (_xxxxxx_x_xx__xx_xxx_x item in lines[0])
                {
                  float itemWidth = layout._x_x_xxx_x_x_xxx__x_x_(item);
                  maxWidth = Math.Max(maxWidth, itemWidth);
                }
              }
            }
            if (blockIndex >= _xx_xxx_x_____xx___xx__._____x___xx___x_x___xxx_ - 1)
              break;
          }
          // Rounds to the nearest whole unit: a maxWidth of 123.6 becomes 124.
          width = (int) (maxWidth + 0.5f);
        }
        using ( SkiaSharp.SKPictureRecorder recorder = new SkiaSharp.SKPictureRecorder())
        {
          // The recording bounds add both margins to the width. The height already includes them.
          using ( SkiaSharp.SKCanvas canvas = recorder.BeginRecording(new SkiaSharp.SKRect(0.0f, 0.0f, (float) (margin * 2 + width), (float) height)))
          {
            float offset = top;
            SkiaSharp.SKPaint fillPaint = new SkiaSharp.SKPaint();
            fillPaint.Color = _x_xxx_xx__x____xx_xx._xxxxx_xx__x_____x_xx_.WithAlpha(backgroundAlpha);
            SkiaSharp.SKPaint borderPaint = new SkiaSharp.SKPaint();
            borderPaint.IsAntialias = true;
            borderPaint.Color = _x_xxx_xx__x____xx_xx._xxxx_x__x_xxx_xx_x_xx__;
            borderPaint.Style = SkiaSharp.SKPaintStyle.Stroke;
            borderPaint.StrokeWidth = 2f;
            if (backgroundAlpha != (byte) 0)
            {
              canvas.DrawRect(0.0f, 0.0f, (float) width, (float) height, fillPaint);
              canvas.DrawRect(0.0f, 0.0f, (float) width, (float) height, borderPaint);
            }
            canvas.Translate(0.0f, - offset + (float) margin);
            SkiaSharp.SKRect clip = new SkiaSharp.SKRect(0.0f, offset, (float) width, offset + (float) height - (float) (margin * 2));
            System.Nullable<bool> finished;
            // Unlike the bitmap paths, this call passes false as the first flag. The returned
            // offset is not used afterwards.
            offset = layout.____x____xx___xxxxxx__xx(canvas, clip, false, false, false, out finished, true);
            picture = recorder.EndRecording();
          }
        }
      }));
      return picture;
    }

    /// <summary>
    /// Renders the content from top into one bitmap and returns it as an SKImage, which the caller
    /// owns. When clampHeight is set, the height shrinks to the remaining content plus both
    /// margins.
    /// </summary>
    public SKImage RenderImage(
      int width,
      int height,
      int margin,
      float top,
      byte backgroundAlpha,
      bool clampHeight)
    {
      SKImage image = (SKImage) null;
      this.RunLayout(margin, margin, width, (int) (height / _xxx_xx___x___x_x_xx), (Action<_x__xx_______x_x__x__x_>) (layout =>
      {
        float offset = top;
        SkiaSharp.SKPaint fillPaint = new SkiaSharp.SKPaint();
        fillPaint.Color = _x_xxx_xx__x____xx_xx._xxxxx_xx__x_____x_xx_.WithAlpha(backgroundAlpha);
        SkiaSharp.SKPaint borderPaint = new SkiaSharp.SKPaint();
        borderPaint.Color = _x_xxx_xx__x____xx_xx._xxxx_x__x_xxx_xx_x_xx__;
        borderPaint.Style = SkiaSharp.SKPaintStyle.Stroke;
        borderPaint.StrokeWidth = 2f;
        if (clampHeight && height >  layout._x__x___xxxxx___x_xx__x - top + (float) (margin * 2))
          height = (int) (layout._x__x___xxxxx___x_xx__x - top + margin * 2);
        using ( SkiaSharp.SKBitmap bitmap = new SkiaSharp.SKBitmap(width, height, false))
        {
          using ( SkiaSharp.SKCanvas canvas = new SkiaSharp.SKCanvas(bitmap))
          {
            if (backgroundAlpha != (byte) 0)
            {
              canvas.DrawRect(0.0f, 0.0f, (float) width, (float) height, fillPaint);
              canvas.DrawRect(0.0f, 0.0f, (float) width, (float) height, borderPaint);
            }
            // Same mapping as the paging exports: the content at top is drawn starting at the
            // margin.
            canvas.Translate(0.0f, - offset + (float) margin);
            SkiaSharp.SKRect clip = new SkiaSharp.SKRect(0.0f, offset, (float) width, offset + height - (float) (margin * 2));
            System.Nullable<bool> finished;
            offset =  layout.____x____xx___xxxxxx__xx(canvas, clip, true, false, false, out finished, true);
            // The image is created while the bitmap is still in scope, before the using blocks
            // dispose it.
            image = SkiaSharp.SKImage.FromBitmap(bitmap);
          }
        }
      }));
      return image;
    }

    /// <summary>
    /// Left empty: the offscreen view adds no behaviour to this override.
    /// </summary>
    protected override void _xxxx_xx_x___xx_x__xxx_x()
    {
    }


    /// <summary>
    /// Also empty: calling this on the offscreen view has no effect.
    /// </summary>
    public override void _xx__x_x_x_xxxxx_xx___()
    {
    }

    /// <summary>
    /// Adds the first four key characters into one value. Then each character of encoded is XORed
    /// with (that value + index * 7) mod 255, so the mask changes with each position. An empty
    /// encoded string returns an empty string.
    /// </summary>
    private static string DecodeString(string encoded, string key)
    {
      char ch = (char) ((uint) key[0] + (uint) key[1] + (uint) key[2] + (uint) key[3]);
      char[] charArray = encoded.ToCharArray();
      for (int index = 0; index < charArray.Length; ++index)
        charArray[index] = (char) ((uint) charArray[index] ^ ((uint) ch + (uint) index * 7U) % (uint) byte.MaxValue);
      return new string(charArray);
    }

    /// <summary>
    /// Created when the type is first used, from a logger factory given a name produced by
    /// DecodeString. Every method in this class logs through it.
    /// </summary>
    private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Logger = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("", "\"\u0007ó\rB,îk\u0086L)"));
  }
}
