/*
 * Immutable record of an integer start and end, a tag, a text and a list of int-paired items, all
 * set once by the constructor.
 */
#nullable disable
namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
   public class RangeEntry
  {
    public readonly int Start;
    public readonly int End;
    public readonly object Tag;
    public readonly string Text;
    public readonly System.Collections.Generic.List<System.Tuple<int, _x_xxx_x_x_x_x__x___>> Items;

    public RangeEntry(
      int start,
      int end,
      object tag,
      string text,
      System.Collections.Generic.List<System.Tuple<int, _x_xxx_x_x_x_x__x___>> items)
    {
      this.Start = start;
      this.End = end;
      this.Tag = tag;
      this.Text = text;
      // The caller's list is kept by reference, so its later changes show through Items.
      this.Items = items;
    }
  }
}
