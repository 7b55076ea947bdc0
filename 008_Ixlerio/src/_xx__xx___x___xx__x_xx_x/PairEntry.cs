/*
 * Immutable record pairing two values of one type with a text and an untyped tag, each readonly
 * field set once in the constructor.
 */
#nullable disable
namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
   public class PairEntry
  {
    public readonly _x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx First;
    public readonly _x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx Second;
    public readonly object Tag;
    public readonly string Text;

    /// <summary>
    /// Parameters take text before tag, the reverse of RangeEntry's order.
    /// </summary>
    public PairEntry(
      _x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx first,
      _x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx second,
      string text,
      object tag)
    {
      this.First = first;
      this.Second = second;
      this.Text = text;
      this.Tag = tag;
    }
  }
}
