/*
 * Holds five settable values: an int, two nullable ints that start as null, an int that starts at
 * 0, and a flag that starts false.
 */
namespace Ixlerio._xxx_x__xxx___x___x_xxx;
public class _x_xx___xxxxxxxx_______x
{
    public int __x__xxxx___xx_xxxxxx___ { get; set; }

    public int? _x___xx___x____x____x___ { get; set; } = null;

    public int? __x___xx____x_x_xx__xx__ { get; set; } = null;

    public int _x__x__xxx_x__x_xxx___x { get; set; } = 0;

    public bool _xxxx_xxxx__xxxxx__x__xx { get; set; } = false;
}
