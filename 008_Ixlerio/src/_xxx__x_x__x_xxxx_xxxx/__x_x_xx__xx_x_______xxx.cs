/*
 * Finds matches of one fixed regular expression in HTML text and hands them to the shared
 * replacement logic in HtmlReplacerBase. The pattern is stored encoded and decoded once when the
 * type is initialized. Markup is first overwritten with 'x' characters of the same length, so the
 * regex runs over text only, while every index still points into the original string. Each match
 * then becomes an HtmlMatch whose whole match and first two groups are cut from the unmasked
 * input.
 */
namespace Ixlerio._xxx__x_x__x_xxxx_xxxx;

using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class __x_x_xx__xx_x_______xxx : HtmlReplacerBase
{
    #region Pattern
    private static readonly string Pattern = Decrypt(
        "|d^HQ^\"Þ¤»¥\u009B\u0080\u0090\u008Cæ\u009A\u0097¼\u0085½ºÇ\u0089Ô;1NE|z\u0007\u001C\u0016j\u0016\u000C\u0004w:\u001E^Sª¡¯¶Âøð\u009B\u0093\u009AéìòûÉÐÏÆ,TTJ@_VmXm=0\u0008 F1AUFç\u00A0òÆÙ\u009BÍ\u009E\u0094ìäìæÀ´ÆßÕY\u007F88\tsq\u0014`nbpp_;\u001D_ ª", "");

    /// <summary>
    /// Static initializers run in textual order, so Pattern is already decoded when this regex is
    /// built.
    /// </summary>
    private static readonly Regex PatternRegex = new(Pattern,
        RegexOptions.IgnoreCase | RegexOptions.Compiled);
    #endregion

    public static List<HtmlMatch> _xx__xxxxx___x_x_xx___x_(string _x___x__xx_x_x_____x___x)
    {
        // Masking keeps the length unchanged; that is what lets match indexes from the masked copy
        // be reused on the original.
        var masked = HtmlParser.ReplaceMarkup(_x___x__xx_x_x_____x___x,
            previous => new string('x', previous.Length));


        var matches = PatternRegex.Matches(masked);

        var result = new List<HtmlMatch>();

        foreach (Match match in matches)
        {
            // A group that did not take part in a match has index 0 and an empty value, so it
            // yields an empty substring.
            var found = new HtmlMatch(
                new HtmlMatchGroup(match.Index,
                    _x___x__xx_x_x_____x___x.Substring(match.Index,
                        match.Value.Length)),
                new HtmlMatchGroup(match.Groups[1].Index,
                    _x___x__xx_x_x_____x___x.Substring(match.Groups[1].Index,
                        match.Groups[1].Value.Length)),
                new HtmlMatchGroup(match.Groups[2].Index,
                    _x___x__xx_x_x_____x___x.Substring(match.Groups[2].Index,
                        match.Groups[2].Value.Length))
            );

            result.Add(found);
        }

        return result;
    }

    public static string _xxx___x_xx_x__xxx____(
        string _xxx____x__xxx__xx_____x,
        System.Func<HtmlMatch, string> ___x___x_xx___xxx__x__x,
        int _x___x__x___xxx__x_x_x__ = -1,
        int _xxxx_xxx_x____xxx_x__x_ = 0)
    {
        // The matches are found on the same input that is later rewritten, so their offsets stay
        // valid.
        return HtmlReplacerBase._xxx___x_xx_x__xxx____(
            _xxx____x__xxx__xx_____x,
            _xx__xxxxx___x_x_xx___x_(_xxx____x__xxx__xx_____x),
            ___x___x_xx___xxx__x__x,
            _x___x__x___xxx__x_x_x__,
            _xxxx_xxx_x____xxx_x__x_
        );
    }

    private static string Decrypt(string value,
        string key)
    {
        // The sum of four key characters wraps to 16 bits when cast to char.
        var seed =
            (char)(key[0] + key[1] + key[2] +
                   key[3]);
        var chars = value.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            // The mask is (seed + 7i) mod 255, for example seed 100 and i = 2 gives 114. Because
            // XOR undoes itself, the same call both encodes and decodes.
            chars[i] = (char)(chars[i] ^
                                               (seed + i * 7) % 255);
        }

        return new string(chars);
    }
}
