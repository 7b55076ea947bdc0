/*
 * A horizontal run of laid-out content: it begins at Start, its width is the sum of its segment
 * widths (zero without segments), and End is Start plus that width.
 */
namespace Ixlerio.Webview
{
  public class LayoutRun
  {
    public float Start;
    public SegmentWidths Segments;
    public readonly bool IsLineBreak;
    public float Height;

    public float Width
    {
      get
      {
        if (this.Segments != null)
          return this.Segments.Total;
        return 0f;
      }
    }

    public float End
    {
      get
      {
        return this.Start + this.Width;
      }
    }

    public LayoutRun(float start, SegmentWidths segments, bool isLineBreak)
    {
      this.Start = start;
      this.Segments = segments;
      this.IsLineBreak = isLineBreak;
    }
  }
}
