/*
 * An ordered list of widths. Total adds up every width again on each read, and an empty list
 * totals zero. GetWidth reads by position and throws for any index outside 0 to Count - 1.
 */
using System.Collections.Generic;

namespace Ixlerio.Webview
{
  public class SegmentWidths
  {
    private List<float> _widths;

    public SegmentWidths()
    {
      this._widths = new List<float>();
    }

    public float Total
    {
      get
      {
        float total = 0f;
        foreach (float width in this._widths)
          total += width;
        return total;
      }
    }

    public int Count
    {
      get
      {
        return this._widths.Count;
      }
    }

    public void Add(float width)
    {
      this._widths.Add(width);
    }

    internal float GetWidth(int index)
    {
      return this._widths[index];
    }
  }
}
