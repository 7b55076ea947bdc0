/*
 * Describes a named page by width, height and margin in inches. It rounds these to points at 72
 * per inch and to pixels at 96 per inch.
 */
namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x;

public class PageSize
{
    public string Name { get; private set; }
    public double Width { get; private set; }
    public double Height { get; private set; }
    public double Margin { get; private set; }

    /// <summary>
    /// A width of 8.5 gives 8.5 × 72 = 612 points. Math.Round sends exact halves to the even
    /// neighbour.
    /// </summary>
    public int WidthInPoints
    {
        get
        {
            return (int)Math.Round(Width * 72);
        }
    }

    public int HeightInPoints
    {
        get
        {
            return (int)Math.Round(Height * 72);
        }
    }

    public int MarginInPoints
    {
        get
        {
            return (int)Math.Round(Margin * 72);
        }
    }

    /// <summary>
    /// A 0.75 margin gives 0.75 × 96 = 72 pixels, but only 54 points.
    /// </summary>
    public int MarginInPixels
    {
        get
        {
            return (int)Math.Round(Margin * 96);
        }
    }

    public PageSize(string name, double width, double height,
        double margin)
    {
        Name = name;
        Width = width;
        Height = height;
        Margin = margin;
    }

    /// <summary>
    /// Joins the name, Width and Height, with decoded separator text between them.
    /// </summary>
    public override string ToString()
    {
        return Name + Decode("ø÷", "r\u009CN{³\u009Dq±6\u0001Ì$f") + $"{Width}" + Decode("", "") + $"{Height}" + Decode("·µ", "eËÏ\u0094î±5\u008FYÌ1!");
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
}
