// ReSharper disable InconsistentNaming
// ReSharper disable MemberCanBePrivate.Global

namespace Ixlerio._x_xx_x_xx_xx__x__xxxxx;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using CSharpMath.Rendering;
using HtmlAgilityPack;
using Newtonsoft.Json;
using Ixlerio._xx_xxx__x_x____x__xx_xx;
using ReverseMarkdown.Converters;
using SkiaSharp;
using SkiaSharp.Extended.Svg;
using System.Net;
using System.Text.RegularExpressions;
using WelreLio;
using Exception = System.Exception;
using _xx__xx_x___x_xxxx__xx_ = Ixlerio.Converters.ClassAwareStrongConverter;
using ___xxx_xx_x_xxx_x_xxx_ = Ixlerio.Converters.ClassAwareBlockQouteConverter;
using _xx_x________xx_x__xx_ = Ixlerio.Converters.ClassAwarePreConverter;
using _______xx____x_xx______x = Ixlerio.Converters.ClassAwareCodeConverterIxlerio;
using _xxx_x__x____x_x__xx_xx_ = Ixlerio.Converters.ClassAwareCodeConverter;
using __x_x___xxxx___x___x_x_ = Ixlerio.Converters.ClassAwareDivConverter;
using _______xx___x_x_x_ = Ixlerio.Converters.ClassAwareLinkConverter;
using _xx_xx_x____xx_xx___x__ = Ixlerio.Converters.PandocStyleTableConverter;

/// <summary>
/// Converts an HTML fragment to Markdown in stages: edits on the parsed HtmlAgilityPack DOM, string
/// substitutions on the HTML text, a ReverseMarkdown pass with per-tag converters, and then
/// line-by-line rewriting of the Markdown that ConvertLine handles for each line.
/// </summary>
public static class HtmlMarkdownConverter
{
    /// <summary>
    /// Each literal is built once by Decode when the type initializes. Static initializers run in
    /// textual order, so every pattern string is declared just above the Regex field that compiles
    /// it; if a Regex were moved above its pattern, it would be built from a null pattern.
    /// </summary>
    internal static readonly string FirstLineMarker = Decode("", "");
    private static readonly string LineBreakPlaceholder = Decode("", "");
    internal static readonly string SecondLineMarker = Decode("¹A)BwsQJ^z(\"->>\u000C\u0012$\u0016\u001Cîè÷ðÇÍýÖÌ®©¡û¡¨", "\u0016r5<\u000Eã¯û}¥z");
    private static readonly string CheckedTaskPrefix = Decode("", "·\u008B)Z©Á");
    private static readonly string UncheckedTaskPrefix = Decode("$+S:èâíþþÌÒäÖÜ®¨·°\u0087\u008D½\u0096\u008Cmhf:bi", "");
    private static readonly string SpacingMarker = Decode("pw\u001F\04'(\0&\n\u0001\u0011íå÷ÔÁÕÅÐÎâ\u008A\u0091", "");
    public static readonly string FirstEscapePlaceholder = Decode("®µÝPju]ATF\u0014|\u0003", "");
    public static readonly string SecondEscapePlaceholder = Decode("ÑØ¾òÌÓî¬\u00ADµ¥\u00AD\u0086\u0083\u0081\u009F#IP", "\u00A0\u0010G\u0099V¾ÊñR");
    private static readonly string TrimMatchPattern = Decode("", "");
    /// <summary>
    /// Built with Multiline, so ^ and $ in this pattern match at each line of the assembled
    /// Markdown, not only at the ends of the whole string.
    /// </summary>
    private static readonly Regex TrimMatchRegex = new(TrimMatchPattern,
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
    private static readonly string LinePrefixPattern = Decode("\u0095\u0089¨Ã·ÛÄbu0N@W\nl\u0013", "");
    private static readonly Regex LinePrefixRegex = new(LinePrefixPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string WrappedTextPattern = Decode("", "hÛ\u000F\u009Bf5ºÀ4>\u008B:_8");
    private static readonly Regex WrappedTextRegex = new(WrappedTextPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string MarkerRunPattern = Decode("", "wàÇÎ");
    private static readonly Regex MarkerRunRegex = new(MarkerRunPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string LinkTextPattern = Decode("LL6~roT\u001D\u0015\u0012|bM7/%¨¯ÕËÀÍö\u0098å\u0095ùä\u0088ò", "");
    private static readonly Regex LinkTextRegex = new(LinkTextPattern, RegexOptions.Compiled);
    private static readonly string BlankLinePattern = Decode("", "");
    private static readonly Regex BlankLineRegex = new(BlankLinePattern,
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Multiline);
    private static readonly string FirstEmphasisPattern = Decode("WÝÑÃÆÞ÷\u0099\u009F\u0093ìä\u008F\u00ADÈ\u0094Çª\u008A,$>3\tssa`8o{", "o È'\u009FJON");
    private static readonly Regex FirstEmphasisRegex = new(FirstEmphasisPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string SecondEmphasisPattern = Decode("", "");
    private static readonly Regex SecondEmphasisRegex = new(SecondEmphasisPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string ImagePattern = Decode("", "");
    private static readonly Regex ImageRegex = new(ImagePattern, RegexOptions.Compiled);
    private static readonly string RemovablePattern = Decode("", "");
    private static readonly Regex RemovableRegex = new(RemovablePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string MediaPattern = Decode("[!ß©ÒêÃ\u008D÷é\u0091\u009B\u0099\u0092»\u0087¾ÀØ¥\\/&}hWZ\u000Bd\u0010\u001Ab(3\u0016\u001D\0\u0004DÙ£Ïµ\u0088\u0080ÖÙÈ°¾\u008E÷\u0082\u0082²Ú\u0080s|eE\u000E^A@H6(4v<\t\0(TªþñãýÍð\u008CÌü´ª»¿\u0081\u008F®Ö(!'JN\u000E\u0002n\u0010", "ÒÕ4\u0096Þ14È\u0014Ñ»ê\u0099\u000C");
    private static readonly Regex MediaRegex = new(MediaPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string BreakTagPattern = Decode("", "N\u001CÔ¤«\u0006");
    private static readonly Regex BreakTagRegex = new(BreakTagPattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string SpacePattern = Decode("Ö:ofGQ\u0003k\u0017bj\u0011ldH@PK&Ú×üÄ\u0089", "p/¿\u009FOÀ\u0004E*¶");
    private static readonly Regex SpaceRegex = new(SpacePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
    private static readonly string IndentStylePattern = Decode("", "\u0019ðv¶sÐm(&1");
    private static readonly Regex IndentStyleRegex = new(IndentStylePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);

    /// <summary>
    /// The recursion from ConvertLine for HTML table cells passes the same three flags back in, so
    /// a cell's Markdown follows the same line-break, indentation and code-style rules as the outer
    /// document.
    /// </summary>
    public static string ConvertToMarkdown(string htmlText, bool preserveLineBreaks,
        bool useIndentation, bool alternateStyle)
    {
        // Everything from the first NUL character onward is dropped before parsing; for example
        // "ab\0cd" continues as "ab".
        if (htmlText.IndexOf('\0') != -1)
        {
            htmlText = htmlText.Substring(0, htmlText.IndexOf('\0'));
        }

        HtmlDocument html = new();
        html.LoadHtml(htmlText);

        // This is checked on the DOM before any nodes are removed, so it sees the markup as it
        // arrived. The flag is used only at the very end, together with the EditorOptions flag.
        bool stripDivs = HasStripMarker(html);
        // `|=` on bool evaluates its right side every time, so all three DOM passes run and
        // `modified` records whether any of them changed the tree.
        bool modified = MarkTaskListItems(html);
        modified |= RemoveNodes(html);
        modified |= RemoveAttributes(html);
        // When the selected node exists, its inner HTML comes from the already-edited DOM and
        // replaces the input. Otherwise the document is reserialized only if a pass changed it,
        // and an untouched input keeps its original text.
        string? innerHtml = GetInnerHtml(html);
        if (innerHtml != null)
        {
            htmlText = innerHtml;
        }
        else
        {
            if (modified)
            {
                using MemoryStream memoryStream = new();
                html.Save(memoryStream, System.Text.Encoding.UTF8);
                // The stream must be rewound after Save, otherwise the reader starts at the end
                // and ReadToEnd returns an empty string.
                memoryStream.Seek(0, SeekOrigin.Begin);
                using StreamReader reader = new(memoryStream, System.Text.Encoding.UTF8);
                htmlText = reader.ReadToEnd();
            }
        }

        htmlText = RewrapMatches(htmlText);
        // The token swapped for LineBreakPlaceholder here is turned back into a line break only
        // after ReverseMarkdown has run (the block further down), so ReverseMarkdown never sees or
        // collapses it.
        if (preserveLineBreaks)
        {
            htmlText = htmlText.Replace(
            Decode("\03tw6=\u0015\u001DOG\u00ADù®\u009D", "\u0015\n\u009F}B#°ñ6¶¬+"), LineBreakPlaceholder);
            htmlText =
                htmlText.Replace(Decode("òú¬ÝàÍ\u0088>", "¬\u008DÇÌÝ"), Decode("3to\u001A!", "±}zeÃMÅ-ã"));
        }

        // These substitutions run in a fixed order on raw HTML. Several of them insert
        // SpacingMarker, and CollapseMarkerRuns later removes or shrinks any runs of it that
        // survive conversion.
        htmlText = ReplaceBreakTags(htmlText);
        htmlText = ReplaceSpaces(htmlText);
        if (useIndentation)
        {
            // Runs before the literal replacements below, so the units it appends after indent
            // styles are also subject to those replacements.
            htmlText = AddIndentation(htmlText);
        }
        htmlText = htmlText.Replace(
            Decode("Eâõ°\u009F\u00A0ÖÆ\u008F", ""), Decode("`M\r\u0013¸", "\u000FÖ\u0091ò@ðüêxî"));
        htmlText =
            htmlText.Replace(Decode("á\u0086\u0099Ìó=gc(", ""), Decode("Àí·³Ø", ""));
        htmlText =
            htmlText.Replace(Decode("²ºéÏ\u0094»", ""), Decode(".6UK\u0010", "") + SpacingMarker + Decode("¢", "ÁQ¯åµ6¨; «:{"));
        htmlText =
            htmlText.Replace(Decode("%\u000FHB\u000B6", "ö§T&\u000C¦"), Decode("mw0\nS", "\u0019RY\u008Cê}à6é×") + SpacingMarker + Decode("S", ""));
        htmlText = htmlText.Replace(Decode("p';\u0003\u0004\nH", "7hSYE;D£¥A\rþ\u000C¥\\"), (SpacingMarker + Decode("9xrxMM\u0011", "")));
        htmlText =
            htmlText.Replace(Decode("\u0093\u0099É¥©¾¼Þ", "lJ\u0086r\u0092\rË^wæk"), Decode("\u0091\u009BÏ£«¼²à", "öÆå\n") + SpacingMarker);
        htmlText = htmlText.Replace(Decode("ÜÆÃØ¾vj{wnHZPO\u0001+\"=rKS", "qæ8PÝ²f"),
            Decode("lg\r\nlG]*$\u001F7+\u0003\u001E6\u001Añì½ºà", " 2Xg°"));
        // Each span from an opening token to the next closing token is dropped before conversion,
        // so its contents never reach ReverseMarkdown.
        htmlText = RemoveDelimitedBlocks(htmlText);
        // Ved konvertering til Markdown
        ReverseMarkdown.Config config = new()
        {
            UnknownTags = ReverseMarkdown.Config.UnknownTagsOption.Bypass,
            GithubFlavored = true,
            RemoveComments = true,
            SmartHrefHandling = true
        };
        // Each Register call ties a tag name to a custom converter built around this same
        // instance, so nested content inside those tags is converted with the same registrations.
        ReverseMarkdown.Converter reverseMarkdownConverter = new(config);
		reverseMarkdownConverter.Register(Decode("§»¬\u0096\u009E", "" ), new _xx__xx_x___x_xxxx__xx_(reverseMarkdownConverter));
        reverseMarkdownConverter.Register(Decode("M0.", ""), new ___xxx_xx_x_xxx_x_xxx_(reverseMarkdownConverter));
        reverseMarkdownConverter.Register(Decode("ÁÌ°", "#jaÃ"), new _xx_x________xx_x__xx_(reverseMarkdownConverter));
        // The code-element converter is chosen by useIndentation, and both variants receive
        // alternateStyle.
        if (useIndentation)
        {
            reverseMarkdownConverter.Register(Decode("PZPV", ""), new _______xx____x_xx______x(reverseMarkdownConverter, alternateStyle));
        }
        else
        {
            reverseMarkdownConverter.Register(Decode("gkCG", ""), new _xxx_x__x____x_x__xx_xx_(reverseMarkdownConverter, alternateStyle));
        }
        reverseMarkdownConverter.Register(Decode("YZY", ""), new __x_x___xxxx___x___x_x_(reverseMarkdownConverter));
        reverseMarkdownConverter.Register(Decode("\u009B\u009Fsibs", "\"Ia&X"), new _______xx___x_x_x_(reverseMarkdownConverter));
        // The table converter is given a separate Converter built from the same config. None of
        // the Register calls above are made on that instance.
        reverseMarkdownConverter.Register(Decode("$)\u0007", "_ÆgÆ\u001E±^"), new _xx_xx_x____xx_xx___x__(new ReverseMarkdown.Converter(config)));
        string markdown = reverseMarkdownConverter.Convert(htmlText);
        if (preserveLineBreaks)
        {
            // Order matters: the longer string ending in the placeholder is removed first. If the
            // single-placeholder replacement ran first, that longer form could no longer be found.
            markdown = markdown.Replace(Decode("Âd\u007F*", "1?è¥¡\u007Fñ") + LineBreakPlaceholder, "");
            markdown = markdown.Replace(LineBreakPlaceholder, Decode("I", "F.êã"));
        }
        // These replacements run while ReverseMarkdown's output still contains HTML entities;
        // HtmlDecode afterwards turns any remaining entities into characters.
        markdown = markdown.Replace(Decode("\u00AD¤ÌÅ\u00AD\u0084\u009Clb]uUM\\t\\7.\u007Ft\u001E", ""),
            Decode("", "ó7´3\u00047ßº\u0089Þ"));
        markdown = markdown.Replace(Decode("u\u000795-_", "\u0097?Å·»órTlâ"), Decode("", "¥éDi\u0018(v"));
        markdown = WebUtility.HtmlDecode(markdown);
        markdown = markdown.Replace(Decode("}w", ""), Decode("È", ""));
        markdown = markdown.Replace(Decode("\u0087\u009B", ""), Decode("í", "\u0082q%ÎXÃ\n"));
        markdown = NormalizeBlankLines(markdown);
        // Two characters inside link text are swapped for placeholders so the emphasis fixes
        // cannot treat them as emphasis markers. FirstEscapePlaceholder is restored between the
        // two fixes, so its character is shielded only from FixFirstEmphasis;
        // SecondEscapePlaceholder is restored after both fixes.
        markdown = EscapeLinkText(markdown);
        markdown = FixFirstEmphasis(markdown);
        markdown = markdown.Replace(FirstEscapePlaceholder, Decode("²", ""));
        markdown = FixSecondEmphasis(markdown);
        markdown = markdown.Replace(SecondEscapePlaceholder, Decode("à", "ß>\u0095\u000C\u009BJAê7¾ø¬*"));
        markdown = CollapseMarkerRuns(markdown);
        markdown = RewriteImages(markdown);
        markdown = RewriteMedia(markdown);
        markdown = RemoveUnwanted(markdown);
        markdown = BalanceMarkers(markdown);
        // Joins a line that opens with one token and does not close with another to the following
        // lines, up to and including the first line that does close. The joined lines are
        // concatenated with no separator. The search stops without a join at a line starting with
        // a third token, and leaves the list unchanged if no closing line is found. Example: lines
        // [A, B, C] where only C closes give list[0] = "ABC", and RemoveRange(1, 2) removes B and
        // C.
        List<string> list = markdown.Split('\n').ToList();
        for (int n = 0; n < list.Count; n++)
        {
            string current = list[n];
            if (!current.StartsWith(Decode("s", ""))
                || current.EndsWith(Decode("¤", "")))
            {
                continue;
            }

            for (int i = n + 1; i < list.Count; i++)
            {
                string following = list[i];
                if (following.StartsWith(Decode("g", "\u008B£ôö\u008Fþ")))
                {
                    break;
                }

                if (following.EndsWith(Decode("\u00A0", "")))
                {
                    StringBuilder merged = new();
                    merged.Append(current);
                    for (int j = n + 1; j <= i; j++)
                    {
                        merged.Append(list[j]);
                    }

                    // After a join, n moves on to the next line, so the merged line is not
                    // examined again.
                    list[n] = merged.ToString();
                    list.RemoveRange(n + 1, i - n);
                    break;
                }
            }
        }

        StringBuilder output = new();
        for (int l = 0; l < list.Count; l++)
        {
            string text = list[l];
            // Only an empty first line is skipped; empty lines elsewhere still go through
            // ConvertLine.
            if (l == 0 && text.Length == 0)
            {
                continue;
            }

            // Neighbours are read from the list, which this loop never modifies, so ConvertLine
            // sees the previous and next lines as they were before conversion.
            string previousLine = l > 0 ? list[l - 1] : "";
            string nextLine = l < list.Count - 1 ? list[l + 1] : "";
            text = ConvertLine(text, previousLine, nextLine, preserveLineBreaks, useIndentation,
                alternateStyle);
            output.Append(text);
            output.Append(Decode("#", "9_\u0014|Eý½4\u0003©"));
        }

        // Counts trailing '\n' characters. The loop stops before index 0, so the first character
        // is never removed: "ab\n\n" loses 2, while "\n\n\n" is trimmed to "\n".
        int trailingNewlines = 0;
        for (int index = output.Length - 1; index > 0; index--)
        {
            if (output[index] != '\n')
            {
                break;
            }

            trailingNewlines++;
        }

        if (trailingNewlines > 0)
        {
            output.Remove(output.Length - trailingNewlines, trailingNewlines);
        }

        var markdownStringWithAllVariables = output.ToString();
        // Runs after trailing newlines are trimmed, so a marker that needs a preceding '\n' gets
        // it even at the end of the text.
        markdownStringWithAllVariables = PlaceMarkerOnNewLine(markdownStringWithAllVariables, FirstLineMarker,
            Decode("¾", "Éáúî±Èç"));
        markdownStringWithAllVariables = PlaceMarkerOnNewLine(markdownStringWithAllVariables, SecondLineMarker,
            Decode("\u0088", "È\u001F\u0093*ÖGã %DXhÁ\u000C\u008DÌÏ"));
        markdownStringWithAllVariables = TrimMatches(markdownStringWithAllVariables);
        markdownStringWithAllVariables =
            markdownStringWithAllVariables.Replace(Decode("ëâåÛÐ(\u0006", "<¬²F±¤w5¦M"), Decode("\u0088\u0083½º³¯", "ÃÓ§C±¸=\u0016È@"));
        // Both conditions must hold: the strip marker was found in the original HTML, and the
        // EditorOptions flag is set.
        if (stripDivs && EditorOptions.____xx__xx_xx__x__x_)
        {
            markdownStringWithAllVariables = markdownStringWithAllVariables.Replace(Decode("\u009D\u0094", "\u0016OVÛ*A\u0091Í"),
                Decode("\u0008", "\u008B\u000B\"I»\u0097"));
        }

        return markdownStringWithAllVariables;
    }

    /// <summary>
    /// Targets lines where a pattern matches an odd number of times. On such a line, one leading
    /// character is removed when the line starts with a given character but not with a longer
    /// two-character form, and one trailing character is removed in the mirror case. Lines with an
    /// even count pass through unchanged.
    /// </summary>
    private static string BalanceMarkers(string markdown)
    {
        string[] array = markdown.Split('\n');
        for (int i = 0; i < array.Length; i++)
        {
            string text = array[i];
            if (Regex.Matches(text, Decode("\u0010", "]àAðPk¥Ü")).Count % 2 != 0)
            {
                if (text.StartsWith(Decode("¶", "À\u000BPºxøB")) && !text.StartsWith(Decode("(/", "\t\u0010|²\u000E°·")))
                {
                    text = text.Substring(1);
                }

                if (text.EndsWith(Decode("b", "»S\u009ETo\u0081<Ì")) && !text.EndsWith(Decode("ho", "")))
                {
                    text = text.Substring(0, text.Length - 1);
                }
            }

            array[i] = text;
        }

        return string.Join(Decode("\u0017", "²bä#MðL\u007F\u009A"), array);
    }

    /// <summary>
    /// XORs each character with (k + 7*i) % 255, where k is the sum of the key's first four
    /// characters as a char and i is the position. For example, if k were 300, position 0 would be
    /// XORed with 45 and position 1 with 52. The output always has the same length as the input,
    /// which is why the fixed Substring offsets elsewhere match the lengths of the encoded
    /// literals.
    /// </summary>
    private static string Decode(string value, string key)
    {
        var text = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = value.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((text + (i * 7)) % 255));
        }

        return new string(array);
    }

    /// <summary>
    /// From each match, keeps everything except the three characters just before the last two. For
    /// example, a match "abcdefg" becomes "ab" + "fg" = "abfg".
    /// </summary>
    private static string TrimMatches(string markdown)
    {
        return TrimMatchRegex.Replace(markdown, delegate(Match match)
        {
            var value = match.Value;
            return value.Remove(value.Length - 5) + value.Substring(value.Length - 2);
        });
    }

    /// <summary>
    /// Prefixes such as tabs, list bullets and quote markers are collected in stringBuilder while
    /// `line` is cut down step by step. The two are joined only at the return, so every step below
    /// works on the remainder of the line.
    /// </summary>
    private static string ConvertLine(string line, string previousLine, string nextLine,
        bool preserveLineBreaks, bool useIndentation, bool alternateStyle)
    {
        StringBuilder stringBuilder = new();
        if (line == Decode("", ""))
        {
            line = Decode("¡¾·", "¯`ú\u0081\u001Eôìñ");
        }

        // The length check requires text after the three-character prefix. The prefix is swapped
        // for another and one character is removed from the rest of the line.
        if (line.StartsWith(Decode("\0\u0007\u000E", " ç>\u001A6îÏ\u0085£µ"), StringComparison.OrdinalIgnoreCase)
            && line.Length > 3)
        {
            line = Decode("!(/", "yº\u009Fmo\u0091") + line.Substring(3).Replace(
                Decode("ÿ", "æÀ»<\u0016`"), "");
        }

        // Table rows skip prefix rewriting and whitespace normalisation, so the pipe layout they
        // rely on stays intact.
        if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out _))
        {
            line = ReplaceLinePrefix(line);
            // Each pass removes one four-character token, found case-insensitively. A
            // one-character separator is put in its place only when non-whitespace sits on both
            // sides, so words are not glued together, while a token next to a space or a line edge
            // is simply dropped.
            for (int index = line.IndexOf(Decode("þ«¢é", ".àõ½\u0018Y\u009F¤v"), StringComparison.OrdinalIgnoreCase); index != -1;
                 index = line.IndexOf(Decode("©þÑ\u0094", "ìÝcg=è'8ü\u001E"), StringComparison.OrdinalIgnoreCase))
            {
                int before = index - 1;
                int after = index + 4;
                bool atStart = false;
                bool atEnd = false;
                if (before < 0 || WelreLio.Text.CharacterClasses.IsWhitespace(line[before]))
                {
                    atStart = true;
                }

                if (after >= line.Length || WelreLio.Text.CharacterClasses.IsWhitespace(line[after]))
                {
                    atEnd = true;
                }

                bool insertSeparator = !atStart && !atEnd;
                line = line.Substring(0, index) + (insertSeparator ? Decode("3", "\u009C?îHN;¹Tû)½") : "") +
                                          line.Substring(index + 4);
            }

            // Every four leading spaces become one tab. A remainder of two or three is kept as
            // spaces and a single leftover space is dropped. For example, 6 spaces give a tab plus
            // 2 spaces, 5 give just a tab, and 1 gives nothing.
            int position = 0;
            int spaceCount = 0;
            for (; position < line.Length && line[position] == ' '; position++)
            {
                spaceCount++;
                if (spaceCount == 4)
                {
                    stringBuilder.Append('\t');
                    spaceCount = 0;
                }
            }

            if (spaceCount > 1)
            {
                for (; spaceCount > 0; spaceCount--)
                {
                    stringBuilder.Append(' ');
                }
            }

            line = line.Substring(position);
        }

        // `offset` is still 0 inside the loop, so the loop checks two-character units starting at
        // position 2, and each repeated unit adds one depth level to the prefix. The condition
        // also requires text after each unit. For example, two repeats give depth 2 and offset 6
        // after the loop.
        if (line.StartsWith(Decode("±\u0083", "\u0008k'\u0002<ñÉsÀ+9"), StringComparison.OrdinalIgnoreCase))
        {
            int depth = 0;
            int offset = 0;
            for (int i = 2; offset + i + 2 < line.Length; i += 2)
            {
                if (line.Substring(offset + i, 2) != Decode("DP", "nÐÉ`\u000E6´\u009A¦"))
                {
                    break;
                }

                depth++;
                stringBuilder.Append(Decode("U", "½\u0095»Mä}"));
            }

            offset += 2 + (depth * 2);
            string? str = line.Substring(offset);
            // A task marker directly after the nesting units is replaced by its own two-character
            // output and skipped. Otherwise a plain two-character output is written.
            if (str.StartsWith(CheckedTaskPrefix))
            {
                offset += CheckedTaskPrefix.Length;
                stringBuilder.Append(Decode("--", "ZD\u0003d=r\u009C\u00A0ÝP/âD"));
            }
            else if (str.StartsWith(UncheckedTaskPrefix))
            {
                offset += UncheckedTaskPrefix.Length;
                stringBuilder.Append(Decode(";=", "²ä¤Ù®yê1m"));
            }
            else
            {
                stringBuilder.Append(Decode("òÿ", ""));
            }

            line = line.Substring(offset);
        }

        // The seven-character prefix checked here matches the Substring(7) that removes it,
        // because Decode keeps lengths.
        if (line.StartsWith(Decode("P\u001Fñçþ¢\u0080", "ª[f\n\u0083¿¬M0}"), StringComparison.OrdinalIgnoreCase))
        {
            stringBuilder.Append(Decode("2?", "\u001B¯üPbÔ\u000CÏ\u001B\u0089\u0096¥Ý\u0018¢t_"));
            line = line.Substring(7);
        }

        if (line.StartsWith(Decode("\u0085\u0019", "§2yÞ\rÃ"), StringComparison.OrdinalIgnoreCase))
        {
            stringBuilder.Append(Decode("©ª", "ª\n\u009B3ÔSû\u000F»\u0083´Tz±¶"));
            line = line.Substring(2);
        }

        int headingLevel = Ixlerio.Markdown.MarkdownHelper.GetHeadingLevel(line);
        if (headingLevel > 0)
        {
            string outText;
            // Assumes exactly one character follows the run of '#'. When an indent is reported,
            // the heading is rebuilt with one two-character unit per indent level before the '#'
            // run; with no indent the line is left as it was.
            int indentCount = Ixlerio.Markdown.MarkdownHelper.GetHeadingIndent(line.Substring(headingLevel + 1), out outText);
            if (indentCount > 0)
            {
                StringBuilder heading = new();
                for (int j = 0; j < indentCount; j++)
                {
                    heading.Append(Decode("k|", ""));
                }

                heading.Append(new string('#', headingLevel) + Decode("\\", "\u009FÖ*Û÷ll8\u0014"));
                heading.Append(outText);
                line = heading.ToString();
            }
        }

        if (Ixlerio.Markdown.MarkdownHelper.IsTableRow(line, out _))
        {
            // A row with no table row on either side gets an extra prefix, which sets lone rows
            // apart from rows that are part of a table.
            if (!Ixlerio.Markdown.MarkdownHelper.IsTableRow(nextLine, out _)
                && !Ixlerio.Markdown.MarkdownHelper.IsTableRow(previousLine, out _))
            {
                stringBuilder.Append(Decode("¾µÚ", "¤9)»\u0019ÕãÄ;IÎå\u0096>P"));
            }

            var cells = line.Split(new char[] { '|' });
            StringBuilder row = new();
            // Text after the last pipe (cells.Length - 1) is ignored, and the element before the
            // first pipe is replaced by a fixed string rather than kept.
            for (int k = 0; k < cells.Length - 1; k++)
            {
                if (k == 0)
                {
                    row.Append(Decode("¯", "w\u0011Ûoç#©¿ãQ"));
                }
                else
                {
                    var text = cells[k].Trim();
                    if (IsHtmlCell(text))
                    {
                        // HTML-looking cells go back through the whole pipeline recursively; one
                        // character in the result is then mapped to CellBreak, so the cell stays
                        // on a single row.
                        text = ConvertToMarkdown(text, preserveLineBreaks, useIndentation, alternateStyle)
                            .Replace(Decode("\u008D", " ^¼L\u0086¼Ó"), Ixlerio.Markdown.MarkdownHelper.CellBreak);
                    }
                    else
                    {
                        string[] parts = text.Split(new string[] { Decode("Ô\u008D\u0084Ã", "") }, StringSplitOptions.None);
                        for (int l = 0; l < parts.Length; l++)
                        {
                            // Passes null neighbours, so a part never picks up the lone-row prefix
                            // based on lines outside the cell.
                            parts[l] = ConvertLine(parts[l], null, null, preserveLineBreaks, useIndentation,
                                alternateStyle);
                        }

                        text = string.Join(Ixlerio.Markdown.MarkdownHelper.CellBreak, parts);
                    }

                    text = TrimCellBreaks(text);
                    // A single Replace pass shrinks each pair of CellBreaks to one, so a run of
                    // three ends up as two, not one.
                    text = text.Replace(Ixlerio.Markdown.MarkdownHelper.CellBreak + Ixlerio.Markdown.MarkdownHelper.CellBreak,
                        Ixlerio.Markdown.MarkdownHelper.CellBreak);
                    row.Append(text);
                    row.Append(Decode(";", ""));
                }
            }

            line = row.ToString();
        }

        return stringBuilder.ToString() + line;
    }

    /// <summary>
    /// Removes four characters at a time while the cell starts or ends with either the
    /// four-character literal or CellBreak, which strips blank breaks at the edges of a cell.
    /// </summary>
    private static string TrimCellBreaks(string cell)
    {
        while (cell.StartsWith(Decode("\"G^\r", "")) || cell.StartsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
        {
            cell = cell.Substring(4);
        }

        while (cell.EndsWith(Decode("ð±¨ß", "")) || cell.EndsWith(Ixlerio.Markdown.MarkdownHelper.CellBreak))
        {
            cell = cell.Remove(cell.Length - 4);
        }

        return cell;
    }

    /// <summary>
    /// Copies the text between blocks. Each removed block runs from an opening token through the
    /// next closing token, and startIndex skips the three-character closing token. If an opening
    /// token has no closing token, the loop stops and the rest of the text is kept as it is. For
    /// example, "ab&lt;open&gt;x&lt;close&gt;cd" becomes "abcd".
    /// </summary>
    private static string RemoveDelimitedBlocks(string text)
    {
        StringBuilder stringBuilder = new();
        int startIndex = 0;
        while (true)
        {
            int start = text.IndexOf(Decode("156\u000F", "G(£ù+¢\u008F("), startIndex);
            if (start == -1)
            {
                break;
            }

            int end = text.IndexOf(Decode("¦¿§", ""), start);
            if (end == -1)
            {
                break;
            }

            stringBuilder.Append(text.Substring(startIndex, start - startIndex));
            startIndex = end + 3;
        }

        stringBuilder.Append(text.Substring(startIndex));
        return stringBuilder.ToString();
    }

    /// <summary>
    /// Compares in lowercase after removing one token. The cell counts as HTML if it both starts
    /// and ends with given characters, or if it contains any of four fixed fragments.
    /// </summary>
    private static bool IsHtmlCell(string cell)
    {
        cell = cell.ToLowerInvariant().Replace(Decode("ü¥¼ë", "iT\u0008ú|ò\u0081d"), "");
        if (cell.StartsWith(Decode("Þ", "ñ\u000B\u0088]¼~d"))
            && cell.EndsWith(Decode("Ã", "\u000F°\u0013+p¼")))
        {
            return true;
        }

        if (cell.Contains(Decode("«ëÉ\u0092", "")) || cell.Contains(Decode("Àhb,", ""))
                                                                        || cell.Contains(Decode("q$e", "\u0083ÉÂ=Pb")))
        {
            return true;
        }

        return cell.Contains(Decode("0<iQIA\u0008", ""));
    }

    /// <summary>
    /// The regex is matched against the trimmed value, and three named groups hold the colour
    /// components. Each one is written in lowercase hex and padded to two digits, so 255, 8, 0
    /// gives "ff0800". PadLeft does not truncate, so 300 would give three digits, "12c". Input that
    /// does not match returns the fallback plus a suffix.
    /// </summary>
    public static string RgbToHex(string value, string fallback)
    {
        Regex regex = new(Decode("ÓÏÍêÎû\u0097ú\u0085\u0093ØÆÊÀV5I)\r\u001EsN\roy,q\u0003\u0015RX'ñ¶¸¨¢â\u0092è\u008Aìñ\u0092\u00ADìÈØ\u008FÐ]{0:AW\u0014\u001A\u0006|\u0005p\u000ElNS,\u0003Nª¾é²þÚ\u008Fë\u0097", ""));
        Match match = regex.Match(value.Trim());
        if (!match.Success)
        {
            return fallback + Decode("Ñ", "\r\u0016\u00961");
        }

        int red = int.Parse(match.Groups[Decode("\u0007", "")].Value);
        int green = int.Parse(match.Groups[Decode("\u0019", "6çNñ\u00806â\n.ÒË\u0005")].Value);
        int blue = int.Parse(match.Groups[Decode("\u0082", "")].Value);
        return Decode("z", "") + Convert.ToString(red, 16).PadLeft(2, '0') + Convert.ToString(green, 16).PadLeft(2, '0') +
               Convert.ToString(blue, 16).PadLeft(2, '0') + Decode("p", "R*[sT.»(Ûó");
    }

    private static bool HasStripMarker(HtmlDocument document)
    {
        HtmlNode? htmlNode = document.DocumentNode.SelectSingleNode(Decode("\u001A\u0013+/0<", "\r\u0003oµ\u0093Ë[¥B"));
        return htmlNode != null && htmlNode.InnerHtml.Contains(Decode(
            "\u0001).&8@\t\u000F\u0018\u0019¾¨ÁêðÁäÐ\u0099âª¿¹ª\u0080\u0082\u0087Ç ^\u007Fez\u000Bh\\Y4%*8)FU",
            "\u000E\u008Cå¼Å[W"));
    }

    /// <summary>
    /// For each matching container element, every matching descendant item gets the checked or
    /// unchecked task prefix, chosen by one of its attributes. Items that already start with either
    /// prefix are skipped. Because of that check, an item is prefixed only once even when nested
    /// containers reach it again, and running this again adds nothing.
    /// </summary>
    private static bool MarkTaskListItems(HtmlDocument document)
    {
        bool result = false;
        foreach (HtmlNode? item in from node in document.DocumentNode.Descendants()
                                   where node.NodeType == HtmlNodeType.Element
                                   where node.Name == Decode("88", "")
                                         && node.GetAttributeValue(Decode("ckofo", "U\u008E$÷\u000E±"), "")
                                         == Decode("gcwzKKGFH", "ç²ýk÷Ò")
                                   select node)
        {
            foreach (HtmlNode? listItem in from node in item.Descendants()
                                           where node.NodeType == HtmlNodeType.Element
                                           where node.Name == Decode("82", "MVÈçý¡")
                                           select node)
            {
                if (!listItem.InnerHtml.StartsWith(CheckedTaskPrefix) && !listItem.InnerHtml.StartsWith(UncheckedTaskPrefix))
                {
                    bool isChecked = listItem.GetAttributeValue(Decode("", "!¬ï\u0083¦+f"), "") == Decode("", "åMî½ha\u0017q");
                    listItem.InnerHtml = (isChecked ? CheckedTaskPrefix : UncheckedTaskPrefix) + listItem.InnerHtml;
                    result = true;
                }
            }
        }

        return result;
    }

    private static bool RemoveNodes(HtmlDocument document)
    {
        // HtmlAgilityPack's SelectNodes returns null rather than an empty collection when nothing
        // matches, so null means there is nothing to remove and the method reports no change.
        HtmlNodeCollection htmlNodeCollection = document.DocumentNode.SelectNodes(Decode("\u001B\u0014!&=:;\u000B\u0018[S", ""));
        if (htmlNodeCollection != null)
        {
            foreach (HtmlNode item in htmlNodeCollection)
            {
                item.ParentNode.RemoveChild(item);
            }

            return true;
        }

        return false;
    }

    /// <summary>
    /// Removes one attribute from every element of the given name that has it, and returns true if
    /// at least one element was changed.
    /// </summary>
    private static bool RemoveAttributes(HtmlDocument document)
    {
        bool result = false;
        foreach (HtmlNode? item in from node in document.DocumentNode.Descendants()
                                   where node.NodeType == HtmlNodeType.Element
                                   where node.Name == Decode("÷", "")
                                         && node.GetAttributeValue(Decode("aeqdm", "\u0006HÜÖ?×+\u008Bn;n"), null) != null
                                   select node)
        {
            item.Attributes.Remove(Decode("óûÿÖß", ""));
            result = true;
        }

        return result;
    }

    /// <summary>
    /// Returns null when the node is absent, which makes the caller fall back to the full document
    /// text.
    /// </summary>
    private static string? GetInnerHtml(HtmlDocument document)
    {
        HtmlNode? htmlNode = document.DocumentNode.SelectSingleNode(Decode("ÈÁ\u0097\u0093`r", "\u0099©4p"));
        if (htmlNode != null)
        {
            return htmlNode.InnerHtml;
        }

        return null;
    }

    private static string ReplaceLinePrefix(string line)
    {
        if (Ixlerio.RegexHelper.IsMatch(LinePrefixRegex, line))
        {
            return LinePrefixRegex.Replace(line, Decode("Ã", "£^§:g\u0003êìH"));
        }

        return line;
    }

    /// <summary>
    /// Each match loses its first and last character, and the inner text is wrapped in two fixed
    /// four-character strings.
    /// </summary>
    private static string RewrapMatches(string text)
    {
        return WrappedTextRegex.Replace(text,
            delegate(Match match) { return
                Decode("¶ûê\u009E", "M\n¢\u0096«\u008A£ÐRÎ\u008Aò@ô") + match.Value.Substring(1, match.Value.Length - 2)
                + Decode("!ia'", "r¢\u0014Ýë");
            });
    }

    /// <summary>
    /// A match exactly two characters longer than SpacingMarker is replaced by a single character;
    /// a match of any other length is removed completely.
    /// </summary>
    private static string CollapseMarkerRuns(string markdown)
    {
        return MarkerRunRegex.Replace(markdown,
            delegate(Match match)
            {
                return
                    match.Value.Length - SpacingMarker.Length !=
                    2
                        ? ""
                        : Decode(">",
                            "Õ\u0094ed\u0096÷îÆSL\u0006GyáÂ5");
            });
    }

    /// <summary>
    /// Rebuilds each link from group 1 and the escaped group 2 with fixed delimiters. Only group 2
    /// has its characters swapped for placeholders.
    /// </summary>
    private static string EscapeLinkText(string markdown)
    {
        return LinkTextRegex.Replace(markdown,
            delegate(Match match)
            {
                var value = match.Groups[2].Value;
                value = value.Replace(Decode("\u0088", ""), FirstEscapePlaceholder);
                value = value.Replace(Decode("å", "9KAô&c»É\u0019©Â1\u0015Ì·"), SecondEscapePlaceholder);
                return
                    Decode("°", "À«\u009Dá\u0082") +
                    $"{match.Groups[1]}" +
                    (Decode("l\u0010", "«V\u0004+§è\u0018»óõ") +
                     value +
                     Decode("¡", ""));
            });
    }

    /// <summary>
    /// Every run the pattern finds, which is line-aware because of Multiline, is replaced by the
    /// same fixed six-character string.
    /// </summary>
    private static string NormalizeBlankLines(string markdown)
    {
        return BlankLineRegex.Replace(markdown,
            delegate(Match match) { return Decode("ÉÊÛØ*\r", "ðGËßâÌ"); });
    }

    /// <summary>
    /// The pattern has two alternatives. When group 2 is empty (not matched or matched empty), the
    /// output is group 4 + marker + group 6; otherwise it is group 1 + marker + group 3.
    /// </summary>
    private static string FixFirstEmphasis(string markdown)
    {
        return FirstEmphasisRegex.Replace(markdown,
            delegate(Match match)
            {
                return match.Groups[2].Length <= 0
                    ? match.Groups[4].Value + Decode("!©", "u\u0008\u0002ýÄüªíÕý") + match.Groups[6].Value
                    : match.Groups[1].Value + Decode("D2", "") + match.Groups[3].Value;
            });
    }

    /// <summary>
    /// Same two-alternative rebuild as FixFirstEmphasis, but with its own pattern and marker. It
    /// runs after FirstEscapePlaceholder has been restored.
    /// </summary>
    private static string FixSecondEmphasis(string markdown)
    {
        return SecondEmphasisRegex.Replace(markdown,
            delegate(Match match)
            {
                return match.Groups[2].Length <= 0
                    ? match.Groups[4].Value + Decode("jb", "»¢P\u0087WS°±»D\u0008\u0082=]¸") + match.Groups[6].Value
                    : match.Groups[1].Value + Decode("zr", "") + match.Groups[3].Value;
            });
    }

    /// <summary>
    /// Rebuilds each match from groups 1, 3 and 4 with fixed literals; group 2 is left out of the
    /// result.
    /// </summary>
    private static string RewriteImages(string markdown)
    {
        return ImageRegex.Replace(markdown,
            delegate(Match match)
            {
                return Decode("f", "") + match.Groups[1].Value + Decode("5", "") +
                       match.Groups[3].Value + Decode("!«", "Ú&0K\u001C\n`Ñq") + match.Groups[4].Value +
                       Decode("Û", "¢Î£Ým\u0013\n");
            });
    }

    private static string RemoveUnwanted(string markdown)
    {
        return RemovableRegex.Replace(markdown, "");
    }

    /// <summary>
    /// Every occurrence of marker is replaced so that it starts a line. A '\n' is inserted unless
    /// the marker is at position 0 or already follows '\n', and a space is added after it unless a
    /// space already follows or the text ends there. For example, "ab&lt;M&gt;cd" becomes
    /// "ab\n&lt;R&gt; cd".
    /// </summary>
    private static string PlaceMarkerOnNewLine(string text, string marker, string replacement)
    {
        StringBuilder stringBuilder = new();
        int i = 0;
        while (i < text.Length)
        {
            int index = text.IndexOf(marker, i);
            if (index == -1)
            {
                stringBuilder.Append(text.Substring(i));
                break;
            }

            stringBuilder.Append(text.Substring(i, index - i));
            if (index != 0 && text[index - 1] != '\n')
            {
                stringBuilder.Append('\n');
            }

            stringBuilder.Append(replacement);
            i = index + marker.Length;
            if (i < text.Length && text[i] != ' ')
            {
                stringBuilder.Append(' ');
            }
        }

        return stringBuilder.ToString();
    }

    /// <summary>
    /// Group 2 and group 6 are placed into a fixed template, with the group 6 value written twice.
    /// </summary>
    private static string RewriteMedia(string markdown)
    {
        return MediaRegex.Replace(markdown,
            delegate(Match match)
            {
                var value = match.Groups[2].Value;
                var source = match.Groups[6].Value;
                return Decode("\u0002A<", "GèÆb\u0081Õý\nrx") + value +
                       Decode("", "{\u0015©¼N\u007F\u000F¿\u00A0\u007Fâ:IJIU>") + source +
                       Decode("ÑklliGZTRX$9?.O\u0002\u001F\u0011TÙ£úíÔ×Ý\u008F\u0093ì³¾\u00AD«\u0093Ã\u0096\u009E,",
                           "e\u008B\u0098uïÇ\t") + source + Decode("f", "");
            });
    }

    private static string ReplaceBreakTags(string html)
    {
        return BreakTagRegex.Replace(html, Decode("Í\u009Ar9", ""));
    }

    private static string ReplaceSpaces(string html)
    {
        return SpaceRegex.Replace(html,
            delegate(Match match) { return Decode("å\u0082\u0095Ðÿ", ""); });
    }

    /// <summary>
    /// Adds one indent unit for each full 30 of the number captured in group 1: 95 gives 3 units,
    /// and values below 30, negative values or non-numeric text give none. Matches starting with a
    /// given four-character prefix are returned unchanged even though the units were still built.
    /// </summary>
    private static string AddIndentation(string html)
    {
        return IndentStyleRegex.Replace(html,
            delegate(Match match)
            {
                var text = Decode(">'", "³¯8d");
                StringBuilder stringBuilder = new();
                int width;
                if (int.TryParse(match.Groups[1].Value, out width))
                for (int i = 0; i < width / 30; i++)
                    stringBuilder.Append(text);
                return match.Value.StartsWith(Decode(";b|<", "\u009D4\u008F¥ã"), StringComparison.OrdinalIgnoreCase)
                    ? match.Value
                    : match.Value + stringBuilder?.ToString();
            });
    }

    /// <summary>
    /// Null or empty input returns false. Only the ' ' character counts, so a tab or a non-breaking
    /// space makes the result false.
    /// </summary>
    public static bool IsAllSpaces(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] != ' ')
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Checks only top-level nodes. Nodes with one name are ignored, nodes with a second name are
    /// counted, and any other node returns false at once. The result is true only when exactly one
    /// counted node was seen.
    /// </summary>
    public static bool IsSingleBlock(string html)
    {
        HtmlDocument htmlDocument = new();
        htmlDocument.LoadHtml(html);
        HtmlNodeCollection childNodes = htmlDocument.DocumentNode.ChildNodes;
        int count = 0;
        foreach (HtmlNode item in childNodes)
        {
            string name = item.Name.ToLower();
            if (!(name == Decode("HIG[", "O'ï¾\u0092\u001CL")))
            {
                if (name == Decode("\u0093on", ""))
                {
                    count++;
                    continue;
                }

                return false;
            }
        }

        return count == 1;
    }
}
