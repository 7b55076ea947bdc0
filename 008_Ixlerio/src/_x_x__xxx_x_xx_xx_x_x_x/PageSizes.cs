/*
 * Holds a fixed list of page sizes and looks one up by name, turning it to landscape if asked. The
 * local Decode produces the list's names when the type initializes. A lookup that finds no
 * matching name falls back to the first entry.
 */
namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

public static class PageSizes
{
    public static PageSize GetPageSize(string name, bool landscape)
    {
        // The match is exact and case-sensitive. If names repeat, the first entry wins, and a null
        // or unknown name matches nothing.
        var pageSize = KnownSizes.FirstOrDefault(size => size.Name == name);
        if(pageSize == null)
        {
            pageSize = KnownSizes[0];
        }

        // Landscape builds a new PageSize with width and height swapped, so the shared list entry
        // keeps its portrait values.
        if(landscape)
        {
            pageSize = new PageSize(
                pageSize.Name,
                pageSize.Height,
                pageSize.Width,
                pageSize.Margin);
        }

        return pageSize;
    }

    private static string Decode(string data, string key)
    {
        char seed = ((char)(key[0] + key[1] + key[2] + key[3]));
        char[] chars = data.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed) + i*7)%255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Entries give width, height and margin in inches. Entry 0 (8.5 by 11) is the fallback that
    /// GetPageSize uses.
    /// </summary>
    public static List<PageSize> KnownSizes = new List<PageSize>
    {
        new PageSize(
            Decode("UESZPN", "8±aÍE%e"), 8.5, 11, 0.75),
        new PageSize(
            Decode("$\n\u0011\u001Cè", ""), 8.5, 14, 0.75),
        new PageSize(
            Decode("5\u0003\0\u000Eâéýò", ""), 4, 6, 0.5),
        new PageSize(
            Decode("\u000E`1gu", "2ç\n\u0017÷³émÃ"), 5, 7, 0.5),
        new PageSize(
            Decode("5\u0004\r\u0018\u0017\u001B", ""), 5.5, 8.5, 0.5),
        new PageSize(
            Decode("SeAHGM)1+", ""), 7.25, 10.5, 0.75),
        new PageSize(
            Decode("\u0082ã°þæÿ", "8¢\u0013ÌØ\u001A1a·°"), 8, 10, 0.75),
        new PageSize(
            Decode("ÞðÊÄÛ", "\u0018BHõp©"), 8.5, 13, 0.75),
        new PageSize(
            Decode("Å¿", "à`Øj1"), 8.27, 11.7, 0.79),
        new PageSize(
            Decode("?°", "v3\u001B¹åb"), 5.83, 8.27, 0.59),
        new PageSize(
            Decode("Ý\u0095", "I_C°\u0019\u001F½ÄÛpä\u009B§*i\u00A0\u009B²"), 4.13, 5.83, 0.59),
        new PageSize(
            Decode("Tl\u007F\u0013xt", "\u009Aû\\+ÉÅ\u0011åÃ¦v"), 7.17, 10.12, 0.79),
        new PageSize(
            Decode(",$'[À¿", "\u0084¯pÁã\u0086QððÎ¡"), 5.04, 7.17, 0.59)
    };


}
