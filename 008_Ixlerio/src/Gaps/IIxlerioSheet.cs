namespace Ixlerio
{
    /// <summary>
    /// A sheet (note, table, code ...) that an editor view draws. The implementers share few members under one name; the
    /// contract holds what the Windows canvas view (009 WinCommon/PrintSKElement.cs) draws a sheet with: its zoom, its
    /// scroll position, the device scale of its settings and the drawing of a visible area onto a canvas.
    /// </summary>
    public interface IIxlerioSheet
    {
        float Zoom { get; }

        float ScrollTop { get; }

        IIxlerioSheetSettings Settings { get; }

        void Render(SkiaSharp.SKCanvas canvas, SkiaSharp.SKRect visibleRect, bool a, bool b, bool c, out bool? d, bool e);
    }

    /// <summary>The settings a sheet is drawn with: the scale of the device it is drawn on.</summary>
    public interface IIxlerioSheetSettings
    {
        float DeviceScale { get; }
    }
}
