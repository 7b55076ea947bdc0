// Gap: the types and members that the notes engine's line syntax MarkdownLineParser (the Markdown line parser of the
// text model _xx_xx_x_x__x__xx_xx_xx, this folder) and the text model call and no file declares under these names
// (the model's own core is in TextModelGaps.cs). Where the tree holds
// the thing under another name it is joined to that (alignment: Ixlerio.TextAlignment;
// image and link parsers: ImageMarkupParser, Ixlerio.Content.LinkPatternRegex; a formula: FormulaData; character
// classes: WelreLio.Text.CharacterClasses; marker characters: Ixlerio.Editing.MarkerCharacters); the rest is written
// from the parser's calls and from its other versions (Markdown/MarkdownParser.cs names them MarkupDefinition,
// MarkupType, MarkupTag, BulletKind, TextStyle, LayoutMetrics, RegexHelper, ParserSettings), only the members called.
global using _xx_xxxx__x___x_xx_x_x_x = Ixlerio.TextAlignment;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using SkiaSharp;

namespace Ixlerio
{
    // The style of a line: Ixlerio.BlockType's members and numbers (the parser counts on H1..H6 in a row and on the
    // bullets at 10..13), with the fence and the Header1..Header6 names the text model's parts call, which BlockType lacks.
    public enum LineType
    {
        Unknown = 0,
        Normal = 1,
        H1 = 2,
        H2 = 3,
        H3 = 4,
        H4 = 5,
        H5 = 6,
        H6 = 7,
        Code = 8,
        HR = 9,
        BulletUnordered = 10,
        BulletTodo = 11,
        BulletDone = 12,
        BulletOrdered = 13,
        Table = 15,
        Fence = 16,
        Header1 = H1,
        Header6 = H6
    }
}

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    // The kinds of markup a parsed line marks (MarkdownParser's MarkupType): each token says where one kind starts or ends.
    public enum MarkupType
    {
        _x_x__x_xx_x_x_x_xx_xxxx,
        __xx_xxx_______xxx____x_,
        __x_xxx___xx_x________,
        __x_x_x_x____x__x_xxxx__,
        _xxxx___x_x___x_x_xx_,
        _x__x_____________xx_x,
        __x___xx_______x____x_x_,
        ________xx_xx__x_____x,
        __xxxx_x__xx__x_xx_x___,
        _x_x_x_____xxx_x_x_x,
        _x_xxx_xx_x_x__x_x___x_,
        _x_xx_x_x_x________xx__x,
        _x__xxx___xxx_x____x_x_x,
        __x_x__xx_xxxx____x_x___,
        _x_x__xxx_xxx_____x_,
        _x_xxxx_xx__x_x__xx,
        ______x_____x____xx_x__,
        _x_xxx___x__xx___xx__x__,
        ____xxxx_xx_x_x__xx_xxx_,
        _x__xxx_x__xx__x_xx_xx_,
        ____x__x__xx____x_xxx___,
        _x____x_x_x___x_x____x,
        _x_xx_xxxxx__x_x_xx____,
        _____x_xx_x__x__xx_xx_xx,
        __x_xxx_xx_x_____x___xx,
        _x_xxxx_x__x__xx__x_x_x,
        ____x__x_xxx__x_xx__x_x_,
        ___x_x__x_xxx____xxx_,
        _xxxx__xxxxxxxx____x_x,
        __x_xxx__xxx_xx___xx_xx_,
        _x___x___x___xxxx_x__xx,
        __xx_x_xxx___x____x____,
        _____x_xxx___x__x_xxxxx_,
        ___xx_x_____________xx__
    }

    // An inline markup (MarkupDefinition): its opening and closing marker, its kind, whether it also counts outside
    // Markdown, whether its markers must stand at word edges, whether it closes at the next space, whether spacing
    // inside it is allowed (the parser hands the last three to its marker-pair search in that order).
    public class MarkupDefinition
    {
        public readonly bool PlainText;
        public readonly string Open;
        public readonly string Close;
        public readonly MarkupType Type;
        public readonly bool WordEdges;
        public readonly bool CloseAtSpace;
        public readonly bool IgnoreSpacing;

        public MarkupDefinition(bool plainText, string marker, MarkupType type, bool wordEdges, bool closeAtSpace, bool ignoreSpacing)
            : this(plainText, marker, marker, type, wordEdges, closeAtSpace, ignoreSpacing)
        {
        }

        public MarkupDefinition(bool plainText, string open, string close, MarkupType type, bool wordEdges, bool closeAtSpace, bool ignoreSpacing)
        {
            PlainText = plainText;
            Open = open;
            Close = close;
            Type = type;
            WordEdges = wordEdges;
            CloseAtSpace = closeAtSpace;
            IgnoreSpacing = ignoreSpacing;
        }
    }

    // A markup token (MarkupTag): where a kind of markup starts or ends in the line, with a link target and a value.
    // Positions found in the line with code spans shortened are moved back by what was removed before them; tokens
    // sort by position, an end before a start at the same place.
    public struct MarkupTag : IComparable<MarkupTag>
    {
        public readonly MarkupType Type;
        public readonly int Position;
        public readonly bool IsOpen;
        public readonly string Link;
        public readonly string Value;

        public MarkupTag(MarkupType type, int position, bool isStart, string link, string value)
        {
            Type = type;
            Position = position;
            IsOpen = isStart;
            Link = link;
            Value = value;
        }

        public MarkupTag(MarkupType type, int position, List<Tuple<int, int>> removedSections, bool isStart, string link, string value)
            : this(type, position + removedSections.Where(section => section.Item1 < position).Sum(section => section.Item2), isStart, link, value)
        {
        }

        public int CompareTo(MarkupTag other)
        {
            if (Position != other.Position)
            {
                return Position.CompareTo(other.Position);
            }

            return IsOpen.CompareTo(other.IsOpen);
        }
    }

    // The bullet a line starts with (BulletKind).
    public enum BulletKind
    {
        ______x_x_x_x_x__xxx_xxx,
        __x_x__xx____xxx__xx,
        _xx_xxxx_xx__x_x_x_xxxx,
        __xxxx_xx___xx_x_xx___x,
        ______xx_xx_xx__x_xxx_xx
    }

    // The text style read from an HTML style attribute (TextStyle): background colour, colour, font family, font size.
    public class HtmlTextStyle
    {
        public SKColor BackgroundColor;
        public SKColor Color;
        public string FontFamily;
        public string FontSize;
    }

    // A tag found in a line (the block label of MarkdownParser.ParseBlockLabel), made from the tag text.
    public class MarkdownBlockLabel
    {
        public readonly string Text;

        private MarkdownBlockLabel(string text)
        {
            Text = text;
        }

        public static MarkdownBlockLabel Parse(string text)
        {
            return new MarkdownBlockLabel(text);
        }
    }

    // A formula in a line: FormulaData under the name the parser and the sheet give it; its value is the formula's stored text.
    public class _x__xxx__xx_xx_____xxx_ : Ixlerio._x_x__xxx_x_xx_xx_x_x_x.FormulaData
    {
        public string __xx_xx____x_xx_xxx____x => Serialized;

        [Newtonsoft.Json.JsonIgnore]
        public SKColor _xx___x_x_x___xxxxxxxx_x { get => Color; set => Color = value; }
    }

    // The image parser under the name the line parser calls: ImageMarkupParser of this folder.
    public static class ImageMarkupFinder
    {
        public static List<LineMarkupReplacerBase.LineMarkupMatch> FindMatches(string text) => ImageMarkupParser.FindMatches(text);
    }

    // The link parser under the name the line parser calls: Ixlerio.Content.LinkPatternRegex, its matches handed on
    // as this folder's match type.
    public static class MarkdownLinkFinder
    {
        public static List<LineMarkupReplacerBase.LineMarkupMatch> FindMatches(string text)
        {
            return Ixlerio.Content.LinkPatternRegex.Matches(text).ConvertAll(match => new LineMarkupReplacerBase.LineMarkupMatch(
                match.Groups.Select(group => new LineMarkupReplacerBase.LineMarkupGroup(group.Index, group.Value)).ToArray()));
        }

        public static string Replace(string text, Func<LineMarkupReplacerBase.LineMarkupMatch, string> evaluator, int count, int startAt)
        {
            return LineMarkupReplacerBase.Replace(text, FindMatches(text), evaluator, count, startAt);
        }
    }

    // The marker characters under the name the line parser calls: Ixlerio.Editing.MarkerCharacters.
    public static class MarkdownMarkerCharacters
    {
        public static void FindMarkers(string text, WelreLio._xxxxxx__x___xxx_xxxx_.____x_xx____xxxxx.TargetCharacterTypeFound found)
        {
            Ixlerio.Editing.MarkerCharacters.FindMarkers(text, (index, length) => found(index, length));
        }

        public static string TrimMarkers(string text) => Ixlerio.Editing.MarkerCharacters.TrimMarkers(text);

        public static string RemoveMarkers(string text) => Ixlerio.Editing.MarkerCharacters.RemoveMarkers(text);

        public static bool IsMarker(char character) => Ixlerio.Editing.MarkerCharacters.IsMarker(character);
    }

    // The regular-expression helpers the line parser calls (MarkdownParser's RegexHelper; the utilities class
    // IxlerioUtils.2.cs holds them and is not built): replace one group of each match, split on one group, the
    // web-address test. The address, mail and domain expressions are hidden text where the utilities hold them: left
    // unset, they match nothing.
    public static class MarkdownRegexHelper
    {
        private static readonly Regex Nothing = new Regex("(?!)", RegexOptions.Compiled);

        public static readonly Regex _xx_x___xx________xx____ = Nothing;
        public static readonly Regex _xx_x_xxxx_xx_x___x_x = Nothing;
        public static readonly Regex ______x_xxx_xxx_xxxxxx_ = Nothing;

        public static string ReplaceGroup(Regex regex, string text, string replacement, int group)
        {
            StringBuilder builder = new StringBuilder();
            int position = 0;
            foreach (Match match in regex.Matches(text))
            {
                int index = match.Groups[group].Index;
                builder.Append(text.Substring(position, index - position));
                position = index + match.Groups[group].Length;
                builder.Append(replacement);
            }
            builder.Append(text.Substring(position));
            return builder.ToString();
        }

        public static string[] Split(Regex regex, string text, int group, int maxCount)
        {
            List<string> parts = new List<string>();
            int position = 0;
            int count = 0;
            foreach (Match match in regex.Matches(text))
            {
                Group found = match.Groups[group];
                parts.Add(text.Substring(position, found.Index - position));
                position = found.Index + found.Length;
                count++;
                if (maxCount != -1 && count > maxCount - 1)
                {
                    break;
                }
            }
            parts.Add(text.Substring(position));
            return parts.ToArray();
        }

        // The text a contents entry shows of a heading: the replacements the utilities make are hidden text in every
        // copy (IxlerioUtilities.cs, IxlerioUtils.2.cs CleanText), so none is made.
        public static string CleanText(string text) => text;

        // A piece of Markdown as HTML (IxlerioUtilities.RenderHtml): a text model of its own holding the text, exported
        // line by line with the selection's markers.
        public static string RenderHtml(string text, bool withMarkup, SelectionStateSnapshot selection, Dictionary<string, string> variables, string firstContext, string secondContext)
        {
            var model = new _xx_xx_x_x__x__xx_xx_xx(TextEditingMode._xx__xxx__x__xx_x_xx_xx_, false);
            model.ReplaceTextOutOfBand(new ____xxx_xx__x_x__xxx____(0, 0), text ?? "", null, out _, out _);
            return model.ExportHtml(0, model.LineCount - 1, selection);
        }

        public static bool IsUrl(string text)
        {
            return Uri.TryCreate(text, UriKind.Absolute, out Uri address) && !address.IsFile;
        }
    }

    // The parser settings the line parser and the text model read (MarkdownParser's ParserSettings.ParagraphDetection,
    // ExtendedAutoLinks, AutoLinksAlways, and the model's markup set and first alignment): nothing in the tree sets them,
    // the flags stay false and the alignment is the default one.
    public static class MarkdownParserSettings
    {
        public static bool ParagraphDetection;
        public static bool ExtendedAutoLinks;
        public static bool AutoLinksAlways;

        // The text model's choice of the alternate markup set, and the alignment a new model starts with.
        public static bool UseAlternateMarkups;
        public static _xx_xxxx__x___x_xx_x_x_x DefaultAlignment = _xx_xxxx__x___x_xx_x_x_x.Default;
    }

    // The text model's check for a block marker in a line (the four block markers of the other versions of the model,
    // ___xxx________xx_xxx___/_xxx_xx__x_x_xx__x_.cs TryGetBlockMarker): the first one found.
    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        public static bool TryGetBlockMarker(string text, out char? marker)
        {
            foreach (char candidate in new[] { '\uF401', '\uF402', '\uF403', '\uF405' })
            {
                if (text.Contains(candidate))
                {
                    marker = candidate;
                    return true;
                }
            }

            marker = null;
            return false;
        }
    }
}

namespace WelreLio._xxxxxx__x___xxx_xxxx_
{
    // The character classes under the names the line parser and the text model call: WelreLio.Text.CharacterClasses
    // (whitespace, punctuation, word characters, separators).
    public static class TextCharacterClasses
    {
        public static bool IsWhitespace(char character) => WelreLio.Text.CharacterClasses.IsWhitespace(character);

        public static bool IsPunctuation(char character) => WelreLio.Text.CharacterClasses.IsPunctuation(character);

        public static bool IsWordChar(char character) => WelreLio.Text.CharacterClasses.IsWordCharacter(character);

        public static bool IsSeparator(char character) => WelreLio.Text.CharacterClasses.IsSeparator(character);

        // The characters before and after a column of a text ('\0' outside it).
        public static void GetCharsAround(string text, int column, out char before, out char after)
        {
            before = column > 0 && column <= text.Length ? text[column - 1] : '\0';
            after = column >= 0 && column < text.Length ? text[column] : '\0';
        }
    }

    // The character-type finders the line parser calls (TextFormat.cs's CharacterTypes.Finder): emoji (pictographs
    // from U+1F000 and the dingbat and miscellaneous-symbol blocks) and other symbols, each reported with its length.
    public class ____x_xx____xxxxx
    {
        public delegate void TargetCharacterTypeFound(int index, int length);

        public static class _xx_xxx___xx_x_x__x_____
        {
            public static void FindEmoji(string text, TargetCharacterTypeFound found)
            {
                Find(text, found, true);
            }

            public static void FindSymbols(string text, TargetCharacterTypeFound found)
            {
                Find(text, found, false);
            }

            private static void Find(string text, TargetCharacterTypeFound found, bool emoji)
            {
                int index = 0;
                while (index < text.Length)
                {
                    Rune.DecodeFromUtf16(text.AsSpan(index), out Rune rune, out int length);
                    bool isEmoji = rune.Value >= 0x1F000 || (rune.Value >= 0x2600 && rune.Value <= 0x27BF);
                    UnicodeCategory category = Rune.GetUnicodeCategory(rune);
                    bool isSymbol = !isEmoji && (category == UnicodeCategory.OtherSymbol || category == UnicodeCategory.MathSymbol);
                    if (emoji ? isEmoji : isSymbol)
                    {
                        found(index, length);
                    }
                    index += length;
                }
            }
        }
    }
}

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    // The indents of bullet lines the line parser lays out (MarkdownParser's LayoutMetrics), in points: no file gives
    // them; the indent step is PreferencesWindow's 20, the others chosen here.
    public static class MarkdownLayoutMetrics
    {
        public const float _xx__xx_x__xxxxxx_ = 0;
        public const float ___x_x___x__xx________x_ = 20;
        public const float ___x__x_xxx_xxxx__x___x = 8;
        public const float _x___xx_xxxxx_xx___x___x = 4;
        public const float _________x_xxxx_xxx_xx = 20;
        public const float IndentWidth = 20;
    }
}
