/*
 * Sets up a fixed-width dialog whose title, message and button labels come from GetText lookups
 * keyed by strings that Decode produces. The two given lines become one word-wrapped message, and
 * the flag chooses between a one-button and a two-button setup. Everything is built once, in the
 * constructor.
 */
namespace WelreLio._xxxxxxxxxx____xx_xxxxxx;

using Xwt;
using WelreLio;

public class __xx____xx_xx_x_____x_x_ : WelreLio._xx_x_xx___xxxx_xxxxxx_x.___xx_____xx_xx____x__
{
    public __xx____xx_xx_x_____x_x_(bool singleButton, string firstLine, string secondLine)
    {
        Build(singleButton, firstLine, secondLine);
    }

    private void Build(bool singleButton, string firstLine, string secondLine)
    {
        Title = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "ttñÔ½@'`\u0089<"), 0);

        // Both lines are joined with a newline and passed to GetText as a single argument.
        var label = new ____x_x_xx_x_x_xxx__x__x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "$J\u0090\u0096æÞÖ"), 1, new[] { string.Join('\n', firstLine, secondLine) }))
        {
            Wrap = WrapMode.Word,
        };

        // The two-button branch passes a second label in a one-element array.
        if (singleButton)
        {
            ___x____x___x_x_xxx_____(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "×é¡j×¤\u0015"), 0));
        }
        else
        {
            ___x____x___x_x_xxx_____(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", " ½ÖýÕ\u009A\u0005À"), 0), new[] { WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", ""), 0) });
        }
     
        Content = label;
        Width = 600;
    }

    /// <summary>
    /// Each character is XORed with (seed + i*7) % 255, where seed is the first four key characters
    /// summed and cast to char, so the key needs at least four characters; for i = 2 the mask is
    /// (seed + 14) % 255.
    /// </summary>
    static string Decode(string text, string key)
    {
        var seed = (char) (key[0]+ key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char) (chars[i] ^ (seed + i*7)%255);

        return new string(chars);
    }
}
