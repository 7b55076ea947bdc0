/*
 * Two macOS views, one raster and one OpenGL-backed, render an IIxlerioSheet into their area with
 * SkiaSharp. Callers assign IxlerioSheet and then call DrawRectInMainThread, which flips a
 * rectangle's vertical axis and marks that region for redraw on the main thread. In the raster
 * view, AppKit then calls DrawRect, which stores the dirty region, flipped again, in PushRectInto
 * before painting raises PaintSurface. OnPaintSurface applies the device scale, the sheet zoom and
 * a vertical offset, fills the area white and calls DrawAll. The Rect setter moves the Frame,
 * which feeds that offset.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;

using AppKit;
using CoreGraphics;
using Foundation;

using SkiaSharp;
using SkiaSharp.Views.Mac;

using CalsaVia;
using WelreLio.Sys.Logging;

namespace Ixlerio.MacCommon;

/// <summary>
/// Members the hosting code uses on either view type; the sheet can only be handed in, never read
/// back through this interface.
/// </summary>
public interface IMacIxlerioCanvasView
{
    void SetDimensions(CanvasDimensions args);
    IIxlerioSheet? IxlerioSheet { set; }
    SKRect ContainerRect { get; }
    SKRect PushRectInto { get; }
    SKRect Rect { get; }
    void Dispose();
    void DrawRectInMainThread(SKRect rect);
    string? FPSString { get; set; }
}

[Register(nameof(IxlerioSKCanvasView))]
[DesignTimeVisible(true)]
public class IxlerioSKCanvasView : SKCanvasView, IMacIxlerioCanvasView, IIxlerioCanvasView
{

    readonly bool showsFPS = false;
    /// <summary>
    /// Replaced whole by SetDimensions; its ScaleFactorFloat is applied at the start of every paint
    /// pass, before the sheet zoom.
    /// </summary>
    private CanvasDimensions dimensions;
    SKPaint bgrPaint;
    SKPaint textPaint = new()
    {
        Color = new SKColor(64, 0, 0, 64),
    };
    Stopwatch sw = new();

    /// <summary>
    /// Logger for drawing failures; its name is produced by Unscramble when the type is first
    /// initialized.
    /// </summary>
    static readonly ILogger logger = LogManager.GetLogger(
        Unscramble("±gsq9SDO\u001Dq$2.\u0005\u0016'\n\u001C\u000FáôØüùÔ", "]\u0091\u0016õÒsÌÓF")
    );

    public IxlerioSKCanvasView(CoreGraphics.CGRect frame, CanvasDimensions dims) : base(frame)
    {
    	this.SetDimensions(dims);
        this.PaintSurface += OnPaintSurface;

        this.bgrPaint = new SKPaint
        {
            Color = new SKColor(255, 255, 255)  // WHITE background
        };
    }

    public void SetDimensions(CanvasDimensions args)
    {
        this.dimensions = args;
    }
    
    public void Dispose()
    {
        base.Dispose(disposing: true);
    }

    /// <summary>
    /// Builds one key char from the sum of s[0] to s[3], then XORs each char at index i with (key +
    /// 7*i) % 255, so the same pair of arguments always yields the same text.
    /// </summary>
    private static string Unscramble(string input, string s)
    {
    	var keyChar = (char)(s[0] + s[1] + s[2] + s[3]);
        char[] chars = input.ToCharArray();

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((keyChar + (i * 7)) % 255));
        }

        return new string(chars);
    }

    public IIxlerioSheet? IxlerioSheet
    {
        private get; set;
    }
    
    private void OnPaintSurface(
        object? sender,
        SKPaintSurfaceEventArgs args
        )
    {
        // Returns before any transform, so a pass without a sheet leaves no Save unmatched.
        if (this.IxlerioSheet is null) return;
        
        // Applied outside Save/Restore, so the device scale is still in force after this pass's
        // Restore.
        if (this.dimensions.ScaleFactorFloat != 1.0f)
        {
            args.Surface.Canvas.Scale((float)this.dimensions.ScaleFactorFloat);
        }

        args.Surface.Canvas.Save();
        args.Surface.Canvas.Scale(this.IxlerioSheet.LastZoom);

        // Offset in sheet units between the view's top and the sheet's scroll position, e.g.
        // Frame.Top 200, zoom 2, translation 40 gives 200/2 - 40 = 60, and the canvas moves up by
        // 60.
        float offset = (float)Frame.Top / this.IxlerioSheet.LastZoom - this.IxlerioSheet.LastTranslation;

        if (offset != 0)
        {
            args.Surface.Canvas.Translate(
                0, -offset);
        }

        // Maps the dirty region into sheet units: with PushRectInto (0,450,800,500), offset 60 and
        // zoom 2, top becomes 510, right 0 + 800/2 = 400 and bottom 510 + 50/2 = 535.
        var rect = this.PushRectInto;
        rect.Top += offset;
        rect.Bottom += offset;
        rect.Right = rect.Left + (rect.Width / this.IxlerioSheet.LastZoom);
        rect.Bottom = rect.Top + (rect.Height / this.IxlerioSheet.LastZoom);
    	
        // The white fill covers the mapped region first, so the sheet draws on a blank background.
        args.Surface.Canvas.DrawRect(rect, this.bgrPaint);
       	this.IxlerioSheet.DrawAll(
            args.Surface.Canvas,
            rect,
            false, false, false, out _
            );
        // Restore drops the zoom and translation; Flush sends the queued drawing to the surface.
        args.Surface.Canvas.Restore();

        args.Surface.Canvas.Flush();
    }

    public string? FPSString { get; set; }

    void OnPaintSurfaceInternal(
        SKCanvas canvas,
        string s
        )
    {
        canvas.DrawText(s, 4, 10, textPaint);
        canvas.RotateDegrees(90, 4, 0);

        string? stuff = this.FPSString;
        float fps = 0;
        if ( sw.ElapsedMilliseconds != 0 )
        {
            fps = 1000/sw.ElapsedMilliseconds;
        }
        stuff = stuff + Unscramble("¦", "") + $"{fps}" + Unscramble(
        	"×¸V^", "ÆrÂûç;vnÇa")
        	;

        if (!string.IsNullOrEmpty(stuff))
        {
            canvas.DrawText(stuff, 4, 0, textPaint);
        }
        sw.Restart();

    }

    /// <summary>
    /// Flips a vertical position about the view height, e.g. with Bounds height 600, y 100 becomes
    /// 500.
    /// </summary>
    private float ScreenVertToViewVert(float vertPos)
    {
        return (float)Bounds.Height - vertPos;
    }

    /// <summary>
    /// Top and bottom swap roles so the result still has Top &lt;= Bottom: a rect 100..150 becomes
    /// 450..500 in a 600-high view.
    /// </summary>
    private SKRect ScreenRectToViewRect(SKRect rect)
    {
        float top = ScreenVertToViewVert(rect.Bottom);
        float bottom = ScreenVertToViewVert(rect.Top);
        rect.Top = top;
        rect.Bottom = bottom;

        return rect;
    }

    public SKRect ContainerRect
    {
        private set;
        get;
    }

    public SKRect PushRectInto
    {
        get;
        private set;
    }

    /// <summary>
    /// Setting keeps the value as given in ContainerRect and moves the Frame; reading converts the
    /// current Frame back.
    /// </summary>
    public SKRect Rect
    {
        set
        {
            this.ContainerRect = value;
            this.Frame = RectConversions.GetCGRect(value);
        }
        get
        {
            return RectConversions.GetSKRect(this.Frame);
        }
    }

    /// <summary>
    /// AppKit passes the dirty region here; it is stored flipped in PushRectInto before
    /// base.DrawRect paints and so reaches OnPaintSurface, which reads it. Any exception is logged
    /// instead of leaving the AppKit callback.
    /// </summary>
    public override void DrawRect(CoreGraphics.CGRect rect)
    {
        try
        {
            this.PushRectInto = new SKRect(
            (float)rect.X,
            (float)rect.Y,
            (float)rect.Right,
            (float)rect.Bottom);

            this.PushRectInto = this.ScreenRectToViewRect(this.PushRectInto);
            base.DrawRect(rect);
        }
        catch (Exception ex)
        {
            logger.LogError(
                LogText.Format(
                    Unscramble("ÎéûóÑÃßß\u009F£µ·¾\u0092\u009D\u0099\u0098\u0090&dz;f[Q@l /'`A", "¨md\r\u0097,\u0097")
                    + $"{ex}")
                );
        }
    }

    /// <summary>
    /// Safe to call from any thread, because the flip and the SetNeedsDisplayInRect call are queued
    /// to the main thread, where AppKit needs them.
    /// </summary>
    public void DrawRectInMainThread(SKRect rect)
    {
        this.BeginInvokeOnMainThread(
            () =>
            {
                rect = ScreenRectToViewRect(rect);
                this.SetNeedsDisplayInRect(new CGRect(
                    rect.Left,
                    rect.Top,
                    rect.Width,
                    rect.Height));

            }
        );
    }

    /// <summary>
    /// Returning true lets a click on an inactive window reach this view as well as activating the
    /// window.
    /// </summary>
    public override bool AcceptsFirstMouse(
        NSEvent theEvent
        )
    {
        return true;
    }
}

/// <summary>
/// OpenGL-backed twin of the raster view; each pass maps the whole Bounds rather than the dirty
/// region.
/// </summary>
[Register(nameof(IxlerioSKGLView))]
[DesignTimeVisible(true)]
public class IxlerioSKGLView : SKGLView, IMacIxlerioCanvasView, IIxlerioCanvasView
{
    private CanvasDimensions dimensions;
    /// <summary>
    /// White paint laid under the sheet each pass.
    /// </summary>
    SKPaint textPaint;

	public IxlerioSKGLView(CoreGraphics.CGRect frame, CanvasDimensions dims) : base(frame)
	{
    	this.SetDimensions(dims);
        this.PaintSurface += OnPaintSurface;

       	this.textPaint = new SKPaint
        {
            Color = new SKColor(255, 255, 255)  // WHITE background
        };
    }
    
    public void SetDimensions(CanvasDimensions args)
    {
		this.dimensions = args;
    }

    
    public void Dispose()
    {
        base.Dispose(disposing: true);
    }
    
    public IIxlerioSheet? IxlerioSheet
    {
        private get; set;
    }    

    void OnPaintSurface(object? sender, SKPaintGLSurfaceEventArgs args)
    {
        if (this.IxlerioSheet is null) return;

        // As in the raster view, the device scale is applied outside the Save/Restore pair.
        if (this.dimensions.ScaleFactorFloat != 1.0f)
        {
            args.Surface.Canvas.Scale((float)this.dimensions.ScaleFactorFloat);
        }

        args.Surface.Canvas.Save();
        args.Surface.Canvas.Scale(this.IxlerioSheet.LastZoom);

        // Same offset formula as the raster view, e.g. Frame.Top 200, zoom 2 and translation 40
        // give 60.
        float offset = (float)Frame.Top / this.IxlerioSheet.LastZoom - this.IxlerioSheet.LastTranslation;

        if (offset != 0)
        {
            args.Surface.Canvas.Translate(
                0, -offset);
        }
        
        // Starts from the full Bounds, then gets the same offset and zoom mapping as the raster
        // view's dirty region.
        var rect = RectConversions.GetSKRect(Bounds);
        rect.Top += offset;
        rect.Bottom += offset;
        rect.Right = rect.Left + (rect.Width / this.IxlerioSheet.LastZoom);
        rect.Bottom = rect.Top + (rect.Height / this.IxlerioSheet.LastZoom);

        args.Surface.Canvas.DrawRect(rect, textPaint);

       	this.IxlerioSheet.DrawAll(
            args.Surface.Canvas,
            rect,
            false, false, false, out _
            );
        args.Surface.Canvas.Restore();

        args.Surface.Canvas.Flush();
    }

    public string? FPSString { get; set; }

    private float ScreenVertToViewVert(float vertPos)
    {
        return (float)Bounds.Height - vertPos;
    }

    private SKRect ScreenRectToViewRect(SKRect rect)
    {
        float top = ScreenVertToViewVert(rect.Bottom);
        float bottom = ScreenVertToViewVert(rect.Top);
        rect.Top = top;
        rect.Bottom = bottom;

        return rect;
    }

    public SKRect ContainerRect
    {
        private set;
        get;
    }

    public SKRect PushRectInto
    {
        get;
        private set;
    }

    public SKRect Rect
    {
        set
        {
            this.ContainerRect = value;
            this.Frame = RectConversions.GetCGRect(value);
        }
        get
        {
            return RectConversions.GetSKRect(this.Frame);
        }
    }

    /// <summary>
    /// Marks the flipped region for redraw on the main thread, the same way as the raster view.
    /// </summary>
    public void DrawRectInMainThread(SKRect rect)
    {
        this.BeginInvokeOnMainThread(
            () =>
            {
                rect = ScreenRectToViewRect(rect);
                this.SetNeedsDisplayInRect(new CGRect(
                    rect.Left,
                    rect.Top,
                    rect.Width,
                    rect.Height));

            }
        );
    }

    /// <summary>
    /// Lets the first click on an inactive window reach this view.
    /// </summary>
    public override bool AcceptsFirstMouse(
        NSEvent theEvent
        )
    {
        return true;
    }
}
