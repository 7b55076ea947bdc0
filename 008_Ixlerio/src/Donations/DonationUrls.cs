/*
 * Holds URL fragments as static readonly strings, each decoded once at type initialization with
 * the same XOR scheme as Donation.Decode. Donation.LoadDonationData appends the five platform
 * paths to the base URL, and UrlPartD copies DonationSettings.UrlTail.
 */
namespace Ixlerio.Donations;

public class DonationUrls
{
    /// <summary>
    /// This is the same algorithm as Donation.Decode: the seed is the sum of the first four key
    /// characters, and the mask (seed + 7*i) % 255 is XORed into each character. A key under four
    /// characters throws.
    /// </summary>
    private static string Decode(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
        }
        return new string(chars);
    }
    public static readonly string UrlPartA = DonationUrls.Decode("\u00DD\u00AB\u00C2\u00B6\u00AA\u0089\u00AF\u00B4\u00A8\u00A5$\u000Bu", "Ú\u0002=#C");
    public static readonly string UrlPartB = DonationUrls.Decode("\u0091c\u00B4\"\u00D8\u00B96$\bu\u00EE\u009D\u0096\u00F9", "\u0086c¦[Ù©/ õuÃøÜØI");
    public static readonly string UrlPartC = DonationUrls.Decode("CPHbnpl~h=6", " 9+\u0016\u0003\u001D\u0018\u001E\u000E\\_");
    /// <summary>
    /// These five paths match the five cases of the LoadDonationData switch.
    /// </summary>
    public static readonly string TwitterPath = DonationUrls.Decode("ÜäðõúÕ\u0083ÀÃ¶", "\u00AE\u008C\u009E\u00C5\u0096\u00F9\u0088\u00D1\u00AD\u00CF");
    public static readonly string NicoNicoPath = DonationUrls.Decode("\u00D2\u00B4\u00B5\u00D0\u0093\u008B\u00DF\u00D9\u00FB\u00EF\u00C1\u00BA\u00B0", "\u00BB\u00C7\u00D9\u00A4\u00F9\u00E3\u00B6\u00AE\u00B0\u0086\u00A6\u00D1\u00A0");
    public static readonly string YouTubePath = DonationUrls.Decode("\u00CE\u00B3\u00A0\u0096\u0081\u0082", "ÊdÇÉõÍ");
    public static readonly string BoothPath = DonationUrls.Decode("ØàôñÆÙîÜÞ²¨ú¯\u009A\u009D", "\u00B7\u00D8\u00BC\u00D7\u00AA\u0094\u00BA\u00F3\u0096\u00B8\u00CB\u00D4\u00CA\u00B9");
    public static readonly string FaqPath = DonationUrls.Decode("\u00A8\u00A9\u0080\u00C4W\u00854C\u00C1\u00A7\u00E9/Q6", "\u008B¨·Ã@\rF\u0083Mé\\áP&4");
    /// <summary>
    /// Copied once during type initialization, so later changes to DonationSettings.UrlTail do not
    /// reach this field.
    /// </summary>
    public static readonly string UrlPartD = DonationSettings.UrlTail; }
