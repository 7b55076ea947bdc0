/*
 * Plain holder pairing two RangeInfo values with a numeric stamp.
 */
namespace Ixlerio.Content;

public class RangePair
{
    public RangeInfo First { get; set; }

    public RangeInfo Second { get; set; }

    public long Stamp { get; set; }
}
