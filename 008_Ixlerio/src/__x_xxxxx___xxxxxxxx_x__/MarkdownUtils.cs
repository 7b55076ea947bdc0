/*
 * Static helpers for a line-based markdown dialect: they classify lines (headers, bullets, code,
 * rules, table rows, block quotes, alignment prefixes), escape and unescape text, and locate
 * markup as lists of paired open/close markers. The static constructor builds every token and
 * pattern string with the private XOR Decode routine, compiles the regexes, creates the tag
 * definitions and tag arrays, and fills the line-type lookup dictionaries, so GetBulletType,
 * GetLineTypeString and the regex users depend on it having run. FindMarkup is the central
 * routine: it works on a padded copy of the text, records markers for each kind of markup it
 * finds, and overwrites every found region in that copy with filler so later passes cannot match
 * it again. ConvertTags, ReplaceTag, FindTagRanges and IsTagActive all consume the sorted marker
 * lists it returns.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WelreLio;
using SkiaSharp;

namespace Ixlerio.__x_xxxxx___xxxxxxxx_x__
{
  /// <summary>
  /// Markdown helper functions
  /// </summary>
  public static class MarkdownUtils
  {
    /// <summary>
    /// Filler written by FindMarkup once per character of each matched tag token; ExtractLink uses
    /// only its first character.
    /// </summary>
    public static readonly String MaskString;
    /// <summary>
    /// Inserted by FindMarkup in place of each whole fragment; the size difference at each
    /// replacement is recorded in replacedRanges.
    /// </summary>
    private static readonly String TagReplacement;
    /// <summary>
    /// Pattern source text; each pattern string is compiled once, in the static constructor, into
    /// the Regex field of the same stem.
    /// </summary>
    private static readonly String LinkPattern;
    /// <summary>
    /// Built by appending a suffix to LinkPattern, so it must be assigned after LinkPattern.
    /// </summary>
    private static readonly String TrailingLinkPattern;
    private static readonly String HeaderPattern;
    private static readonly String GroupedTextPattern;
    private static readonly String InlineCodePattern;
    private static readonly String IndentPattern;
    private static readonly String TableSeparatorPattern;
    private static readonly String ExpressionPattern;
    /// <summary>
    /// FindMarkup assumes a delimiter of this length sits directly before and after the group-2
    /// content of each expression match, and places hidden markers over both.
    /// </summary>
    public static readonly String ExpressionDelimiter;
    public static readonly String MarkerOpen;
    public static readonly String MarkerClose;
    /// <summary>
    /// Also the only character GetIndentLevel counts, so indentation is measured in tabs, never
    /// spaces.
    /// </summary>
    internal const char TabChar = '\t';
    public static readonly String TabString;
    /// <summary>
    /// Compared against whole lines in IsH2Line, not as a prefix.
    /// </summary>
    public static readonly String H2Line;
    /// <summary>
    /// The characters a preceding backslash escapes; shared by MaskEscapedChars, Unescape, Escape
    /// and the escape pass in FindMarkup, so changing it changes all four consistently.
    /// </summary>
    private static readonly String EscapableChars;
    /// <summary>
    /// Characters that Escape leaves unescaped when keepSafeChars is true.
    /// </summary>
    private static readonly String UnescapedChars;
    private static readonly String SpecialChars;
    /// <summary>
    /// Replaces escaped characters and the content of code spans in FindMarkup's working copy;
    /// being a single character it keeps every index unchanged.
    /// </summary>
    internal static readonly Char EscapedCharMask;
    internal static readonly Char CodeCharMask;
    public static readonly Regex LinkRegex;
    public static readonly Regex TrailingLinkRegex;
    public static readonly Regex HeaderRegex;
    private static readonly Regex GroupedTextRegex;
    private static readonly Regex InlineCodeRegex;
    public static readonly Regex IndentRegex;
    public static readonly Regex TableSeparatorRegex;
    public static readonly Regex ExpressionRegex;
    /// <summary>
    /// FindMarkup runs its reference, group and word passes only while the working text is shorter
    /// than this.
    /// </summary>
    private static readonly Int32 LargeTextThreshold;
    /// <summary>
    /// Alignment prefixes recognised case-insensitively by GetAlignment and emitted with their
    /// stored casing by GetAlignmentTag and GetLinePrefix.
    /// </summary>
    public static readonly String AlignLeftTag;
    public static readonly String AlignCenterTag;
    public static readonly String AlignRightTag;
    public static readonly String EnclosedOpenTag;
    public static readonly String EnclosedCloseTag;
    /// <summary>
    /// Tag definitions handed to FindMarkup, ConvertTags, ReplaceTag and FindTagRanges through the
    /// arrays below; FindMarkup reads each tag's open token, close token and flags from them.
    /// </summary>
    public static readonly _x_xx_x_x______xxx_x_xxx PairedTagA;
    public static readonly _x_xx_x_x______xxx_x_xxx PairedTagB;
    public static readonly _x_xx_x_x______xxx_x_xxx PairedTagC;
    public static readonly _x_xx_x_x______xxx_x_xxx SingleTagA;
    public static readonly _x_xx_x_x______xxx_x_xxx SingleTagB;
    public static readonly _x_xx_x_x______xxx_x_xxx DualTagA;
    public static readonly _x_xx_x_x______xxx_x_xxx WordTagA;
    public static readonly _x_xx_x_x______xxx_x_xxx WordTagB;
    public static readonly _x_xx_x_x______xxx_x_xxx DualTagB;
    public static readonly _x_xx_x_x______xxx_x_xxx EnclosedTag;
    public static readonly _x_xx_x_x______xxx_x_xxx SymbolTag0;
    public static readonly _x_xx_x_x______xxx_x_xxx SymbolTag4;
    public static readonly _x_xx_x_x______xxx_x_xxx SymbolTag6;
    public static readonly _x_xx_x_x______xxx_x_xxx SymbolTag7;
    public static readonly _x_xx_x_x______xxx_x_xxx AlwaysTagA;
    public static readonly _x_xx_x_x______xxx_x_xxx AlwaysTagB;
    /// <summary>
    /// Array order is search order in FindMarkup: all pairs of an earlier tag are found and their
    /// tokens masked before the next tag is searched, so a tag whose tokens could be found inside
    /// another's must come later.
    /// </summary>
    public static readonly _x_xx_x_x______xxx_x_xxx[] DefaultTags;
    public static readonly _x_xx_x_x______xxx_x_xxx[] AlternateTags;
    public static readonly _x_xx_x_x______xxx_x_xxx[] SymbolTags;
    public static readonly _x_xx_x_x______xxx_x_xxx[] ConversionTags;
    public static readonly String H1LinePrefix;
    /// <summary>
    /// Flat array of alternating line type and string; WarmUpCaches reads it two items at a time,
    /// so its length must stay even and each pair must be type first.
    /// </summary>
    private static Object[] LineTypeStrings;
    /// <summary>
    /// Forward and reverse views of LineTypeStrings, filled once by WarmUpCaches.
    /// </summary>
    private static Dictionary<__x_xxxx_xx__x, String> LineTypeToString;
    private static Dictionary<String, __x_xxxx_xx__x> StringToLineType;

    /// <summary>
    /// Runs once before first use of the class; the order of assignments matters, since patterns
    /// precede their regexes, EnclosedOpenTag and EnclosedCloseTag precede EnclosedTag, each tag
    /// precedes the arrays that hold it, and LineTypeStrings precedes WarmUpCaches.
    /// </summary>
    static MarkdownUtils()
    {
      // Each token is produced from a data string and a key string, so changing a token means
      // changing both arguments together.
      MaskString = Decode("º", "");
      TagReplacement = Decode("\u0006", "g#*©\u001A»¼~\u001C");
      LinkPattern = Decode("", "");
      TrailingLinkPattern = LinkPattern + Decode("S", "xæ]ººò§¥¤Ç\u008CÕ-#\u0086");
      HeaderPattern = Decode("@\u000BHCYV(w\u0008t>F^]AÙ¥", "\u0011Ûx¶J¥=\u00A0K2");
      GroupedTextPattern = Decode("Ò*WlKb\u000C\u0004\u001B\0lro\u007F!LQ_T\u00A0®ò½±\u008E\u0090\u0091\u0091ÃîäýóÁ\u0092ÁÛÈ{$=3\u001D\u0014\u0010\u001E", "þÙ_Âºó");
      InlineCodePattern = Decode("", "");
      IndentPattern = Decode("úæÜÆ²©Õ,4(E|{r\u001C\u0016k1?4\"O", "");
      TableSeparatorPattern = Decode("LTNXÜÛ§½£\u0099öíäãïçü\u0087\u009EÀ", "");
      ExpressionPattern = Decode("¢®¤¾úñ\u009D\u0093ýó\u008C\u008B\u0082¹ÅÙÒ^-L36\u000B\u0006\u000C\u0012~u\u0013r\u0001@B[%¤Ûª¼", "¶üÑ\u0005?Ï¡w?\u00A0\u00853Ù\u0084!");
      ExpressionDelimiter = Decode("ÄÃ", "éô4Íi7");
      MarkerOpen = Decode("\u00ADúí\u0098", "");
      MarkerClose = Decode("×ÝÖ¼", "\u0006Ý{M´wáîþ\u000Cq");
      // A one-character string holding TabChar.
      TabString = string.Format("{0}", TabChar);
      H2Line = Decode("\u0096ïäýúóÈÁÞ×", "");
      EscapableChars = Decode("zM\u001Ed94\u000B\nvLOXW¯©ó¬¡\u009AõÌ\u009Dà", "\u0005,#Ñêë\u00AD");
      UnescapedChars = Decode("ÒÍ\u009F\u0097æçþôÀÒÓÈÝ", "µ\u009B¸\u009F~:");
      SpecialChars = Decode("»\u008Eß£_VLg", "Ç2\u0096Wº~\u001B\u0091jÏ0¹¦Ì\u001CÇ");

      // The two mask characters are plain literals and, unlike the tokens, are not produced by
      // Decode.
      EscapedCharMask = '@';
      CodeCharMask = 'x';
      // RegexOptions.Compiled moves the regex compilation cost into this type initializer; the
      // regexes are reused for every later call.
      LinkRegex = new Regex(LinkPattern, RegexOptions.Compiled);
      TrailingLinkRegex = new Regex(TrailingLinkPattern, RegexOptions.Compiled);
      HeaderRegex = new Regex(HeaderPattern, RegexOptions.Compiled);
      GroupedTextRegex = new Regex(GroupedTextPattern, RegexOptions.Compiled);
      // InlineCodeRegex is the only regex built case-insensitive.
      InlineCodeRegex = new Regex(InlineCodePattern, RegexOptions.Compiled | RegexOptions.IgnoreCase);
      IndentRegex = new Regex(IndentPattern, RegexOptions.Compiled);
      TableSeparatorRegex = new Regex(TableSeparatorPattern, RegexOptions.Compiled);
      ExpressionRegex = new Regex(ExpressionPattern, RegexOptions.Compiled);

      LargeTextThreshold = 500;
      AlignLeftTag = Decode(",0\t\u000B", "");
      AlignCenterTag = Decode("]CO\\", "");
      AlignRightTag = Decode("ôÍÝÎ", "");
      EnclosedOpenTag = Decode("\u0084¾", "");
      EnclosedCloseTag = Decode("»÷", "sÐr\u0010ÑÞ");

      // The three paired tags share the same third constructor argument and differ only in their
      // token; ConversionTags uses PairedTagC where the other arrays use PairedTagA.
      PairedTagA = new _x_xx_x_x______xxx_x_xxx(false, Decode("\u009F\u0096", "ý²6Î-^\u0017».\u009D\u0003ýS"), __x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, false, false, false);
      PairedTagB = new _x_xx_x_x______xxx_x_xxx(false, Decode("ª£", "ÐoÚÚl#ùrÖ\n¢6\u000C\u0089\u0010\u00ADÔú\u0091"), __x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, false, false, false);
      PairedTagC = new _x_xx_x_x______xxx_x_xxx(false, Decode("X_", "y\u0087Ù=Nx@÷v"), __x_xx__xx__xxxxxxx__xx.______x__xxxxxx_xx____x_, false, false, false);
      SingleTagA = new _x_xx_x_x______xxx_x_xxx(false, Decode("³", "£\u0086L#Áå^O\u008E;"), __x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, false, false, false);
      // SingleTagB is the only non-symbol tag whose token is a literal private-use character
      // instead of a decoded string.
      SingleTagB = new _x_xx_x_x______xxx_x_xxx(false, "\uF50A", __x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, false, false, false);
      DualTagA = new _x_xx_x_x______xxx_x_xxx(false, Decode("\u0003N", ""), Decode("y&", ""), __x_xx__xx__xxxxxxx__xx.__xxx_xxxx_xx___xxx____x, false, false, false);
      WordTagA = new _x_xx_x_x______xxx_x_xxx(false, Decode("\u0005", "Í´,¬Ð\u001Fv"), __x_xx__xx__xxxxxxx__xx.___xx_xxxxx____xx_x___x, false, true, false);
      WordTagB = new _x_xx_x_x______xxx_x_xxx(false, Decode("E", "dlÚ\u008F<\u001Dð"), __x_xx__xx__xxxxxxx__xx.____xx__xxx_x_x_____x, false, true, false);
      DualTagB = new _x_xx_x_x______xxx_x_xxx(false, Decode("Ûð", "\u0098¨Tîp{\u0019\t"), Decode("cz", "MWb\u0017YN:"), __x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___, false, false, false);
      EnclosedTag = new _x_xx_x_x______xxx_x_xxx(false, EnclosedOpenTag, EnclosedCloseTag, __x_xx__xx__xxxxxxx__xx._xx__xxxx_____x_x_xxx__, false, false, false);

      // The symbol tags are the only ones built with true as the first and last constructor
      // arguments; each token is one private-use character.
      SymbolTag0 = new _x_xx_x_x______xxx_x_xxx(true, "\uF400", __x_xx__xx__xxxxxxx__xx.____xx_xxx_____x_x__x___, false, false, true);
      SymbolTag4 = new _x_xx_x_x______xxx_x_xxx(true, "\uF404", __x_xx__xx__xxxxxxx__xx._xx_xx_x__x___xxx_xxx_x_, false, false, true);
      SymbolTag6 = new _x_xx_x_x______xxx_x_xxx(true, "\uF406", __x_xx__xx__xxxxxxx__xx._x____x__x_x_xx__xx_xx__, false, false, true);
      SymbolTag7 = new _x_xx_x_x______xxx_x_xxx(true, "\uF407", __x_xx__xx__xxxxxxx__xx._x__xxxxx_x______xxxx__x, false, false, true);


      // AlwaysTagA and AlwaysTagB are the only tags with true as the fourth argument; DefaultTags
      // ends with AlwaysTagA and AlternateTags with AlwaysTagB.
      AlwaysTagA = new _x_xx_x_x______xxx_x_xxx(false, Decode("\u0097", "}êzå\u00AD\u009F"), __x_xx__xx__xxxxxxx__xx.___xx_x___xxxx_xx_x_x, true, false, false);
      AlwaysTagB = new _x_xx_x_x______xxx_x_xxx(false, Decode("I", ""), __x_xx__xx__xxxxxxx__xx._x_xxx___xx_x_xxx_xx___, true, false, false);

      // Fourteen entries; AlternateTags differs only in its last entry, and ConversionTags differs
      // only in its first entry.
      DefaultTags = new _x_xx_x_x______xxx_x_xxx[] {
        PairedTagA,
        PairedTagB,
        SingleTagA,
        SingleTagB,
        DualTagA,
        WordTagA,
        WordTagB,
        DualTagB,
        EnclosedTag,
        SymbolTag0,
        SymbolTag4,
        SymbolTag6,
        SymbolTag7,
        AlwaysTagA
      };

      AlternateTags = new _x_xx_x_x______xxx_x_xxx[] {
        PairedTagA,
        PairedTagB,
        SingleTagA,
        SingleTagB,
        DualTagA,
        WordTagA,
        WordTagB,
        DualTagB,
        EnclosedTag,
        SymbolTag0,
        SymbolTag4,
        SymbolTag6,
        SymbolTag7,
        AlwaysTagB
      };

      // Holds SymbolTag0, SymbolTag4 and SymbolTag6 but not SymbolTag7.
      SymbolTags = new _x_xx_x_x______xxx_x_xxx[] {
        SymbolTag0,
        SymbolTag4,
        SymbolTag6
      };

      ConversionTags = new _x_xx_x_x______xxx_x_xxx[] {
        PairedTagC,
        PairedTagB,
        SingleTagA,
        SingleTagB,
        DualTagA,
        WordTagA,
        WordTagB,
        DualTagB,
        EnclosedTag,
        SymbolTag0,
        SymbolTag4,
        SymbolTag6,
        SymbolTag7,
        AlwaysTagA
      };
      H1LinePrefix = Decode("ÉÆßÔ<%2; \t\u0016\u001F\u0014mj", "");
      // Normal maps to the empty string; every string here becomes a key of StringToLineType, and
      // Dictionary.Add throws on a duplicate, so the strings must all differ. Line types not
      // listed, such as HR, have no string, and GetLineTypeString throws KeyNotFoundException for
      // them.
      LineTypeStrings = new object[] {
        __x_xxxx_xx__x.Normal, "",
        __x_xxxx_xx__x.H1, Decode("´¾", "ú\u009C\u001Fà"),
        __x_xxxx_xx__x.H2, Decode("=\u0006\u000C", ""),
        __x_xxxx_xx__x.H3, Decode("$-6<", "ímì¾Ã0J\t"),
        __x_xxxx_xx__x.H4, Decode("Z£¤\u00ADµ", "VîSà\u008A\u0089àã`\u00AD,\u0085Þý®\u000CÝ^"),
        __x_xxxx_xx__x.H5, Decode("èñúÃÄÎ", ""),
        __x_xxxx_xx__x.H6, Decode("", "ïX$¾\r|"),
        __x_xxxx_xx__x.BulletDone, Decode("¥µ", "m%Ï,Ý\\çh\u009C"),
        __x_xxxx_xx__x.BulletTodo, Decode("õÿ", "|\u0096Pu\u0014"),
        __x_xxxx_xx__x.BulletUnordered, Decode("tE", "ñ\r\u001DBT5"),
        __x_xxxx_xx__x.BulletOrdered, Decode("", ""),
        __x_xxxx_xx__x.Code, Decode("", "\u0018ªêò4.fç¥")
      };

      // Must come last because it reads LineTypeStrings.
      WarmUpCaches();
    }
    /// <summary>
    /// Character i of data is XORed with (seed + 7i) mod 255, where seed is the sum of the first
    /// four key characters truncated to a char; XOR is its own inverse, so the same call maps
    /// encoded text back and plain text forward. The mask is at most 254, so only the low eight
    /// bits of a character change, and the output has the same length as data. Example: with seed
    /// 100, character 0 is XORed with 100 and character 1 with 107.
    /// </summary>
    private static String Decode(String data,
      String key)
    {
      Char seed = (Char)(key[0] + key[1] + key[2] +
                      key[3]);
      Char[] chars = data.ToCharArray();
      for (Int32 i = 0; i < chars.Length; i++)
        chars[i] = (Char)(chars[i] ^ ((seed + (i * 7)) % 255));
      return new String(chars);
    }

    /// <summary>
    /// Gets text alignment string
    /// </summary>
    public static String GetAlignmentTag(_xx_x_xxx___xx____xxxxxx alignment)
    {
      // Default yields an empty prefix; any value outside the four handled members throws a plain
      // Exception.
      switch (alignment)
      {
        case _xx_x_xxx___xx____xxxxxx.Default:
          return "";

        case _xx_x_xxx___xx____xxxxxx.Left:
          return AlignLeftTag;

        case _xx_x_xxx___xx____xxxxxx.Center:
          return AlignCenterTag;

        case _xx_x_xxx___xx____xxxxxx.Right:
          return AlignRightTag;
        default:
          throw new Exception(Decode("ðÂØÔ®¿¡ö·\u0091\u0098\u0086\u0090galwiMD\\\u00194>>0", "/¥Á\u000F¶¤"));
      }
    }

    #region Utilities

    /// <summary>
    /// Removes a block quote.
    /// </summary>
    public static Int32 StripBlockQuote(String text,
      out String remaining)
    {
      // Each pass tests the left-trimmed text case-insensitively for the quote prefix, counts one
      // level, and cuts the untrimmed text just past the first occurrence of a second token, at
      // that index plus two. Text without the prefix returns 0 and is handed back unchanged in
      // remaining.
      Int32 level = 0;
      while (text.TrimStart()
        .StartsWith(Decode("\u0004a", "\u0089Ñnp7·vBQõK-"),
          StringComparison.OrdinalIgnoreCase))
      {
        level++;
        Int32 start = text.IndexOf(Decode("_H", "à\u0086Æ3\r\\\u0013fmÕäC"),
                      StringComparison.OrdinalIgnoreCase) +
                    2;
        text = text.Substring(start);
      }
      remaining = text;
      return level;
    }

    /// <summary>
    /// Strips block quotes, then an alignment prefix, accumulating how many characters both took in
    /// prefixLength, and classifies what is left. The tests run in a fixed order, header, code,
    /// horizontal rule, bullet, so a line that qualifies for several gets the first. bulletIndent
    /// stays 0 unless the bullet branch is reached.
    /// </summary>
    public static __x_xxxx_xx__x GetLineType(String line,
      Boolean ignoreCode, out _xx_x_xxx___xx____xxxxxx alignment,
      out Int32 quoteLevel, out Int32 prefixLength,
      out Int32 bulletIndent, Func<__x_xxxx_xx__x, _xx_x_xxx___xx____xxxxxx> defaultAlignment)
    {
      String remaining;
      // quoteLevel counts nested quote prefixes; prefixLength starts as the number of characters
      // they removed.
      quoteLevel = StripBlockQuote(line, out remaining);
      prefixLength = line.Length - remaining.Length;
      line = remaining;
      alignment = GetAlignment(line, out remaining);
      prefixLength = prefixLength + (line.Length - remaining.Length);
      Int32 headerLevel = GetHeaderLevel(remaining);
      __x_xxxx_xx__x lineType = __x_xxxx_xx__x.Normal;
      bulletIndent = 0;
      // Relies on H1 through H6 being consecutive enum values: header level 3 gives H1 + 2, which
      // is H3.
      if (headerLevel > 0)
        lineType = (__x_xxxx_xx__x)((Int32)__x_xxxx_xx__x.H1 + headerLevel - 1);
      else if (!ignoreCode && IsCodeLine(remaining))
        lineType = __x_xxxx_xx__x.Code;
      else if (IsHorizontalRule(remaining))
        lineType = __x_xxxx_xx__x.HR;
      else
        switch (GetBulletType(remaining, out bulletIndent))
        {
          case _x_x___xx___xx_xxx_x__xx.__xxx___xxx___xxx_x____:
            lineType = __x_xxxx_xx__x.BulletUnordered;
            break;
          case _x_x___xx___xx_xxx_x__xx._x_x_xx__xx_x__xxxxx__:
            lineType = __x_xxxx_xx__x.BulletDone;
            break;
          case _x_x___xx___xx_xxx_x__xx.______xx___xxx_xxx___x_:
            lineType = __x_xxxx_xx__x.BulletTodo;
            break;
          case _x_x___xx___xx_xxx_x__xx.__x_x_xxxx__x__x___x_xx:
            lineType = __x_xxxx_xx__x.BulletOrdered;
            break;
        }
      // The callback is consulted only when the line carried no alignment prefix; a null callback
      // leaves Default.
      if (alignment == _xx_x_xxx___xx____xxxxxx.Default &&
          defaultAlignment != null)
        alignment = defaultAlignment(lineType);
      return lineType;
    }

    public static Boolean IsHeader(String line) =>
      GetHeaderLevel(line) > 0;

    /// <summary>
    /// Detects a line that starts a new block
    /// </summary>
    public static Boolean IsBlockBoundary(String line)
    {
      // When the external flag is false, every line counts as a boundary; otherwise blank lines,
      // headers, any bullet (anything other than the value GetBulletType returns when nothing
      // matches) and horizontal rules do.
      Int32 indent;
      return !_xxx____xxx______x__x_x._x_xxx___x__xxx__xxxx__x ||
             line.Trim().Length == 0 ||
             IsHeader(line) ||
             GetBulletType(line, out indent) != _x_x___xx___xx_xxx_x__xx._x_xxxx_x__x_xx_xxxxx___ ||
             IsHorizontalRule(line);
    }
    /// <summary>
    /// Detects a line of underscores, dashes or equal signs, it should be at least 3 long
    /// </summary>
    public static Boolean IsHorizontalRule(String line)
    {
      // An exact H1 line is also treated as a rule.
      if (IsH1Line(line))
        return true;
      // Spaces are ignored and any other character not accepted by the external predicate rejects
      // the line; exactly one of the three rule characters may appear, at least three times.
      // Example: "- - -" has three dashes and passes, "-_-" mixes two kinds and fails, "--" is too
      // short, and an empty line has no kind and fails.
      Int32 underscores = 0, dashes = 0, equals = 0;
      foreach (Char c in line)
      {
        switch (c)
        {
          case ' ':
            break;
          case '_':
            underscores++;
            break;
          case '-':
            dashes++;
            break;
          case '=':
            equals++;
            break;
          default:
            if (!__xxx_______x__x_xx__._xxxxxx_x__x_x__xx_xx_xx(c))
              return false;
            break;
        }

      }
      Int32 kinds = 0;
      if (dashes > 0)
        kinds++;
      if (underscores > 0)
        kinds++;
      if (equals > 0)
        kinds++;
      if (kinds != 1)
        return false;
      if (underscores >= 3 || dashes >= 3 || equals >= 3)
        return true;
      return false;

    }
    /// <summary>
    /// Detects an H1 line
    /// </summary>
    public static Boolean IsH1Line(String line) =>
      line == H1LinePrefix + "\uF401";

    /// <summary>
    /// Detects an H2 line
    /// </summary>
    public static Boolean IsH2Line(String line) =>
      line == H2Line;

    public static Boolean IsAutoGeneratedLine(String line) =>
      line != null &&
      line.StartsWith(Decode("±¸¿", "jõ%L"), StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// Gets the header level, or 0 if not a header
    /// </summary>
    public static Int32 GetHeaderLevel(__x_xxxx_xx__x lineType)
    {
      // Uses the same consecutive H1 to H6 ordering as GetLineType: H4 gives 4, any non-header
      // type gives 0.
      return lineType >= __x_xxxx_xx__x.H1 &&
             lineType <= __x_xxxx_xx__x.H6
        ? (Int32)lineType - (Int32)__x_xxxx_xx__x.H1 + 1
        : 0;
    }

    /// <summary>
    /// Detects a table row and counts its columns
    /// </summary>
    internal static Boolean IsTableRow(String line,
      out Int32 columns)
    {
      GetAlignment(line, out line);
      Int32 marker = line.IndexOf('\uF406');
      if (marker != -1)
        line = line.Remove(marker);
      Match linkMatch = TrailingLinkRegex.Match(line);
      if (linkMatch.Success)
        line = line.Remove(linkMatch.Index);
      line = __xxx_______x__x_xx__.__x_xxx__xxx_xxx_x_x___x(line);
      columns = 0;
      // A row needs a separator at index 0 and another at the last index of the cleaned line, and
      // they must be different matches.
      MatchCollection separators = TableSeparatorRegex.Matches(line);
      if (separators.Count == 0)
        return false;
      Int32 first = separators.Cast<Match>().First().Groups[1].Index;
      Int32 last = separators.Cast<Match>().Last().Groups[1].Index;
      if (first != 0 || last != line.Length - 1 || first == last)
        return false;
      // columns ends as the separator count plus one: three separators give 4. It is 0 whenever
      // the method returns false.
      columns = separators.Count - 1;
      columns += 2;
      return true;
    }

    /// <summary>
    /// Gets if the MarkdownLineType is a list item.
    /// </summary>
    public static Boolean IsListItem(__x_xxxx_xx__x lineType) =>
      lineType == __x_xxxx_xx__x.BulletDone ||
      lineType == __x_xxxx_xx__x.BulletTodo ||
      lineType == __x_xxxx_xx__x.BulletUnordered ||
      lineType == __x_xxxx_xx__x.BulletOrdered;

    /// <summary>
    /// Gets the header level from the markdown string
    /// </summary>
    public static Int32 GetHeaderLevel(String line)
    {
      // Prefixes are tested from level 1 up to level 6, case-insensitively, and the first match
      // decides; no match gives 0.
      if (line.StartsWith(Decode("¯³", "ÔÀo\u0087\"®w<æ\u0088àP\u001F"),
        StringComparison.OrdinalIgnoreCase))
        return 1;
      if (line.StartsWith(Decode(".7;", "À$¾i\u0099bßrp\u0015æMËr8ï"),
        StringComparison.OrdinalIgnoreCase))
        return 2;
      if (line.StartsWith(Decode("ª³´¾", "\u0087\u001D\u000CØ$ï'E"),
        StringComparison.OrdinalIgnoreCase))
        return 3;
      if (line.StartsWith(Decode("", "Ø_Â1bñ\u0019ö\u000B\u0095"),
        StringComparison.OrdinalIgnoreCase))
        return 4;
      if (line.StartsWith(Decode("%.78\u0001\t", "X#o\u001Bü"),
        StringComparison.OrdinalIgnoreCase))
        return 5;
      if (line.StartsWith(Decode("ÒÛ#$-6<", ""),
        StringComparison.OrdinalIgnoreCase))
        return 6;
      return 0;
    }

    /// <summary>
    /// Parses everything before the first '.' with Int32.TryParse using the current culture, which
    /// accepts surrounding whitespace: "12. item" gives 12 and " 3. x" gives 3. A line without a
    /// dot, or with a non-numeric part, throws a plain Exception.
    /// </summary>
    public static Int32 GetOrderedListNumber(String line)
    {
      Int32 dot = line.IndexOf('.');
      if (dot == -1)
        throw new Exception(Decode("",
          "\u0019\u0013w?}Ç¯Ó{"));
      String number = line.Remove(dot);
      Int32 value;
      if (Int32.TryParse(number, out value))
        return value;
      throw new Exception(
        Decode(
          "&\u0018\u000Båçûý\u0080ÈÜÑÙ±¯µø³\u008F\u009E\u0080Ûm\u007F|zzT\r",
          "\u000CÍ.g¾Õµ·æ´Q÷}") + number);
    }

    #endregion
    #region Caches

    /// <summary>
    /// Warms up internal caches containing list of strings
    /// </summary>
    private static void WarmUpCaches()
    {
      // The null check makes repeated calls harmless; both dictionaries are filled from the same
      // pairs, so they stay mirror images.
      if (LineTypeToString == null)
      {
        LineTypeToString = new Dictionary<__x_xxxx_xx__x, String>();
        StringToLineType = new Dictionary<String, __x_xxxx_xx__x>();
        for (Int32 i = 0; i < LineTypeStrings.Length; i += 2)
        {
          LineTypeToString.Add((__x_xxxx_xx__x)LineTypeStrings[i], (String)LineTypeStrings[i + 1]);
          StringToLineType.Add((String)LineTypeStrings[i + 1], (__x_xxxx_xx__x)LineTypeStrings[i]);
        }
      }
    }

    /// <summary>
    /// Throws KeyNotFoundException for any line type missing from LineTypeStrings.
    /// </summary>
    public static String GetLineTypeString(__x_xxxx_xx__x lineType) =>
      LineTypeToString[lineType];
    #endregion

    #region Bullets

    /// <summary>
    /// Gets the bullet type for a line
    /// </summary>
    public static _x_x___xx___xx_xxx_x__xx GetBulletType(String line,
      out Int32 indent)
    {
      indent = GetIndentLevel(line);
      String rest = line.Substring(indent);
      if (rest.StartsWith(GetLineTypeString(__x_xxxx_xx__x.BulletUnordered),
        StringComparison.InvariantCultureIgnoreCase))
        return _x_x___xx___xx_xxx_x__xx.__xxx___xxx___xxx_x____;
      if (rest.StartsWith(GetLineTypeString(__x_xxxx_xx__x.BulletTodo),
        StringComparison.InvariantCultureIgnoreCase))
        return _x_x___xx___xx_xxx_x__xx.______xx___xxx_xxx___x_;
      if (rest.StartsWith(GetLineTypeString(__x_xxxx_xx__x.BulletDone),
        StringComparison.InvariantCultureIgnoreCase))
        return _x_x___xx___xx_xxx_x__xx._x_x_xx__xx_x__xxxxx__;
      if (IsOrderedListItem(line))
        return _x_x___xx___xx_xxx_x__xx.__x_x_xxxx__x__x___x_xx;
      return _x_x___xx___xx_xxx_x__xx._x_xxxx_x__x_xx_xxxxx___;
    }

    /// <summary>
    /// Checks if the line is an ordered list item (i.e. begins with 1.)
    /// </summary>
    public static Boolean IsOrderedListItem(String line)
    {
      // Wrapper that discards all the detail outputs of the full overload.
      Int32 indent, number, numberStart;
      String prefix;
      return IsOrderedListItem(line, out indent, out number, out numberStart, out prefix);
    }

    /// <summary>
    /// Checks if the line is an ordered list item (i.e. begins with 1.)
    /// </summary>
    public static Boolean IsOrderedListItem(String line,
      out Int32 indent,
      out Int32 number, out Int32 numberStart,
      out String prefix)
    {
      // Strips block quotes, an alignment prefix and leading tabs, adding each removed length to
      // numberStart so it stays an index into the original line. The rest must be digits, exactly
      // one dot, then a space; anything else, including a line that ends before the space, returns
      // false.
      number = -1;
      numberStart = 0;
      prefix = null;
      String originalLine = line;
      Int32 digitsStart = -1, dotPosition = -1;
      String withoutQuote;

      if (StripBlockQuote(line, out withoutQuote) > 0)
      {
        numberStart += line.Length - withoutQuote.Length;
        line = withoutQuote;
      }
      String withoutAlignment;
      if (GetAlignment(line, out withoutAlignment) != _xx_x_xxx___xx____xxxxxx.Default)
      {
        numberStart += line.Length - withoutAlignment.Length;
        line = withoutAlignment;
      }
      indent = GetIndentLevel(line);
      numberStart += indent;
      line = line.Substring(indent);
      Boolean hasDigits = false;
      Boolean hasDot = false;
      // The first character must be a digit, since a leading dot or space returns false at once,
      // so digitsStart is always 0 when the space is reached.
      for (Int32 i = 0; i < line.Length; i++)
      {
        if (line[i] == ' ')
        {
          if (hasDot)
          {
            String digits = line.Substring(digitsStart, dotPosition - digitsStart);
            // Fewer than seven digits keeps Int32.Parse far below overflow. Example: "\t12. x"
            // gives indent 1, number 12, numberStart 1 and prefix "\t".
            if (digits.Length < 7)
            {
              number = Int32.Parse(digits);
              numberStart += digitsStart;
              prefix = originalLine.Remove(numberStart);
              return true;
            }

            return false;
          }
          return false;
        }
        if (line[i] == '.')
        {
          if (hasDigits)
          {
            if (hasDot)
              return false;
            dotPosition = i;
            hasDot = true;
          }
          else
            return false;
        }
        else if (line[i] >= '0' && line[i] <= '9')
        {
          if (hasDot)
            return false;
          if (!hasDigits)
            digitsStart = i;
          hasDigits = true;
        }
        else
          return false;
      }
      return false;
    }
    #endregion
      /// <summary>
      /// Gets the indent level
      /// </summary>
      public static Int32 GetIndentLevel(String line)
    {
      // Counts leading tab characters only; spaces stop the count. "\t\tx" gives 2, and both ""
      // and " \tx" give 0.
      Int32 level = 0;
      for (Int32 i = 0; i < line.Length; i++)
      {
        if (line[i] != '\t')
          break;
        level = i + 1;
      }

      return level;
    }
    /// <summary>
    /// Gets the indents for a line type
    /// </summary>
    public static void GetIndents(__x_xxxx_xx__x lineType, Int32 listLevel, Int32 quoteLevel, Boolean noFirstIndent,
      out Single firstIndent, out Single restIndent, out Single extraIndent)
    {
      // Code lines get no indent at all. Ordered and the other bullet types take a first-line
      // indent and a continuation indent from external constants, the continuation growing by one
      // step per list level; all other types start at zero. extraIndent is zero before the quote
      // adjustment.
      if (lineType == __x_xxxx_xx__x.Code)
      {
        firstIndent = restIndent = 0;
        extraIndent = 0;
      }
      else if (lineType == __x_xxxx_xx__x.BulletOrdered)
      {
        // numbered list
        firstIndent = Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx.____x_x_xx_x__xxx_x_x_x_;
        restIndent = Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx.______xxxxxx__x___xx__ + listLevel*Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx.____xxx_xx_xxxx___xx_x__;
        extraIndent = 0;
      }
      else if (lineType == __x_xxxx_xx__x.BulletUnordered || lineType == __x_xxxx_xx__x.BulletTodo || lineType == __x_xxxx_xx__x.BulletDone)
      {
        firstIndent = Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx.___x____x__xx__xx____xx;
        restIndent = Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx._____x_xx____x______xx + listLevel*Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx.____xxx_xx_xxxx___xx_x__;
        extraIndent = 0;
      }
      else
        firstIndent = restIndent = extraIndent = 0;

      // Moves the whole block left so the first line starts at zero while the continuation keeps
      // its offset: first 10 and rest 20 become first 0 and rest 10.
      if (noFirstIndent && firstIndent > 0)
      {
        restIndent -= firstIndent;
        firstIndent = 0;
      }
      // Each quote level shifts all three indents by the same external step, applied after the
      // noFirstIndent adjustment.
      firstIndent += quoteLevel*Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx._xx_x__xxxxx_x__xxxxxx__;
      restIndent += quoteLevel*Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx._xx_x__xxxxx_x__xxxxxx__;
      extraIndent += quoteLevel*Ixlerio._x_xxx__xxx___x_x.__x____xxx__x_x_____x_xx._xx_x__xxxxx_x__xxxxxx__;
    }

    /// <summary>
    /// Determines if the text is code based on indentation level
    /// </summary>
    public static Boolean IsCodeLine(String line)
    {
      // Leading tabs are skipped before the case-insensitive code prefix test, so indentation
      // alone never makes a code line.
      Int32 indent = GetIndentLevel(line);
      return line.Substring(indent)
        .StartsWith(Decode("lszA", ""),
          StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Gets the length of the header prefix
    /// </summary>
    public static Int32 GetHeaderPrefixLength(String line)
    {
      // Level plus one: a level-2 header gives 3; non-headers give 0.
      Int32 level = GetHeaderLevel(line);
      if (level > 0)
        return level + 1;
      return 0;
    }


    /// <summary>
    /// Replaces the tags of one tag set with the matching tags of another
    /// </summary>
    public static String ConvertTags(String text,
      String prefix, String suffix,
      __x_xxxx_xx__x lineType, Int32 level,
      Int32 start,
      _x_xx_x_x______xxx_x_xxx[] sourceTags,
      _x_xx_x_x______xxx_x_xxx[] targetTags)
    {
      // Rewrites each token that FindMarkup attributes to a source tag as the open token of the
      // target tag with the same tag type; prefix and suffix are not used. Opening markers sit
      // just after their token, so the token starts one token length earlier; closing markers sit
      // on the token itself.
      List<_x___xx_x__xxxx_xx____x_> markers = FindMarkup(text, lineType,
        level, start, sourceTags, true, false, -1);
      StringBuilder builder = new StringBuilder();
      Int32 last = 0;
      foreach (_x___xx_x__xxxx_xx____x_ marker in markers)
      {
        _x_xx_x_x______xxx_x_xxx source =
          FindTag(marker.__xx_xx_xx_x_x__x__x____, sourceTags);
        _x_xx_x_x______xxx_x_xxx target =
          FindTag(marker.__xx_xx_xx_x_x__x__x____, targetTags);
        // Markers whose type has no tag in either set, or whose two tags share the same open
        // token, are copied through unchanged.
        if (source != null && target != null && source.______x__xx_x___x__xxxx != target.______x__xx_x___x__xxxx)
        {
          Int32 position;
          if (marker._x_xx__xx_xx__x_xxx_x)
            position = marker._xx____xxx__x__x_xx_____ - source.______x__xx_x___x__xxxx.Length;
          else
            position = marker._xx____xxx__x__x_xx_____;
          // A token starting before the already-copied end overlaps a previous replacement and is
          // skipped.
          if (position >= last)
          {
            Boolean replace = true;
            Int32 end = position + source.______x__xx_x___x__xxxx.Length;
            // Replacement happens only when the source token is really present at the computed
            // position; otherwise the text up to that position is copied and nothing is replaced
            // there.
            if (end > text.Length)
            {
              end = text.Length;
              replace = false;
            }
            else if (text.Substring(position, end - position) != source.______x__xx_x___x__xxxx)
            {
              end = position;
              replace = false;
            }
            String between = text.Substring(last, position - last);
            builder.Append(between);
            if (replace)
              builder.Append(target.______x__xx_x___x__xxxx);
            last = end;
          }

        }
      }
      String rest = text.Substring(last);
      builder.Append(rest);
      return builder.ToString();
    }

    /// <summary>
    /// First tag in the array whose type matches, or null if none does.
    /// </summary>
    private static _x_xx_x_x______xxx_x_xxx FindTag(
      __x_xx__xx__xxxxxxx__xx tagType,
      _x_xx_x_x______xxx_x_xxx[] tags) =>
      tags.FirstOrDefault(tag =>
        tag.___xx___xxxx_xxx_xx_x == tagType);

    /// <summary>
    /// Normalizes tabs and spaces in the input text
    /// </summary>
    public static String NormalizeIndentation(String text)
    {
      // Splits on '\n' only, so a '\r' stays at the end of its line; table rows are kept byte for
      // byte, and the separator is written between lines but not after the last one.
      StringBuilder builder = new StringBuilder();
      String[] lines = text.Split('\n');
      Int32 index = 0;
      foreach (String line in lines)
      {
        Int32 columns;
        if (!IsTableRow(line, out columns))
          builder.Append(NormalizeTabs(line));
        else
          builder.Append(line);
        if (index < lines.Length - 1)
          builder.Append(Decode("³", "\u009D#\u001BÝJjÙ©"));
        index++;
      }
      return builder.ToString();
    }

    /// <summary>
    /// Null in gives null out; without a replacement argument a built-in default is used, and the
    /// work is done by the external helper with IndentRegex and the argument 1.
    /// </summary>
    public static String NormalizeTabs(String text,
      String replacement = null)
    {
      if (text == null)
        return null;
      if (replacement == null)
        replacement = Decode("\u008F", "\u008CÔÇ\\y¡(ÛÆ\u0018");
      return __x_x_x_xx__x_xx__xxx._x_x_x_x_xxxx_x__x__(IndentRegex, text,
        replacement, 1);
    }

    /// <summary>
    /// Replaces every occurrence of a tag type with the matching tag from another tag set
    /// </summary>
    public static String ReplaceTag(__x_xx__xx__xxxxxxx__xx tagType,
      String text, String prefix, String suffix,
      __x_xxxx_xx__x lineType, Int32 level,
      Int32 start, _x_xx_x_x______xxx_x_xxx[] sourceTags,
      _x_xx_x_x______xxx_x_xxx[] targetTags)
    {
      // Returns the text unchanged when either set lacks a tag of tagType; otherwise every marker
      // of that type is rewritten to the target tag's open token, for opening and closing markers
      // alike.
      _x_xx_x_x______xxx_x_xxx source = sourceTags.FirstOrDefault(tag =>
        tag.___xx___xxxx_xxx_xx_x == tagType);
      if (source == null)
        return text;
      _x_xx_x_x______xxx_x_xxx target = targetTags.FirstOrDefault(tag =>
        tag.___xx___xxxx_xxx_xx_x == tagType);
      if (target == null)
        return text;
      // Unlike ConvertTags, this path neither checks that the source token is present nor skips
      // overlapping positions.
      List<_x___xx_x__xxxx_xx____x_> markers = FindMarkup(text, lineType,
        level, start, sourceTags, true, false, -1)
        .Where(marker => marker.__xx_xx_xx_x_x__x__x____ ==
                                           tagType).ToList();


      StringBuilder builder = new StringBuilder();
      Int32 last = 0;
      foreach (_x___xx_x__xxxx_xx____x_ marker in markers)
      {
        Int32 position;
        if (marker._x_xx__xx_xx__x_xxx_x)
          position = marker._xx____xxx__x__x_xx_____ - source.______x__xx_x___x__xxxx.Length;
        else
          position = marker._xx____xxx__x__x_xx_____;
        Int32 end = position + source.______x__xx_x___x__xxxx.Length;
        String between = text.Substring(last, position - last);
        builder.Append(between + target.______x__xx_x___x__xxxx);
        last = end;
      }
      String rest = text.Substring(last);
      builder.Append(rest);
      return builder.ToString();
    }

    /// <summary>
    /// Reads through a markdown snippet to find all the markdown
    /// contained within it and returns a list of it with metadata
    /// </summary>
    public static List<_x___xx_x__xxxx_xx____x_> FindMarkup(String text,
      __x_xxxx_xx__x lineType, Int32 level, Int32 start,
      _x_xx_x_x______xxx_x_xxx[] tags, Boolean fullMarkup,
      Boolean lenient, Int32 cursor)
    {
      // The inner overload pads the text with one character before it when prefix is empty, so
      // subtracting one from each position makes positions relative to text. The rebuilt markers
      // use the five-argument constructor, which takes no replaced-range list.
      List<_x___xx_x__xxxx_xx____x_> found = FindMarkup(text, "", "", lineType,
        level, start, tags, fullMarkup,
        lenient, cursor);
      List<_x___xx_x__xxxx_xx____x_> result = new List<_x___xx_x__xxxx_xx____x_>();
      foreach (_x___xx_x__xxxx_xx____x_ marker in found)
        result.Add(new _x___xx_x__xxxx_xx____x_(marker.__xx_xx_xx_x_x__x__x____, marker._xx____xxx__x__x_xx_____ - 1,
          marker._x_xx__xx_xx__x_xxx_x, marker.__xxx_____x___xxx____x, marker.__x_x_x___x______x));
      return result;
    }

    /// <summary>
    /// Determines if a markup type is open at the given index
    /// </summary>
    internal static Boolean IsTagActive(__x_xx__xx__xxxxxxx__xx tagType,
      Int32 index, List<_x___xx_x__xxxx_xx____x_> markers)
    {
      // Assumes markers are sorted by position: the last marker of tagType at or before index
      // decides, and scanning stops at the first marker beyond index. No such marker means
      // inactive.
      Boolean active = false;
      foreach (_x___xx_x__xxxx_xx____x_ marker in markers)
      {
        if (marker._xx____xxx__x__x_xx_____ > index)
          break;
        if (marker.__xx_xx_xx_x_x__x__x____ == tagType)
          active = marker._x_xx__xx_xx__x_xxx_x;
      }
      return active;
    }

    #region RegEx Processing Logic

    /// <summary>
    /// Masks characters escaped with a backslash outside of code spans and expressions
    /// </summary>
    public static String MaskEscapedChars(String text)
    {
      // Code spans and the group-2 content of each expression match (recorded with fence length 2)
      // are protected; elsewhere a backslash followed by an escapable character keeps the
      // backslash and has the character replaced by EscapedCharMask. The length of the text never
      // changes, so positions stay valid for the caller.
      MarkdownUtils.CodeSpanList spans = FindCodeSpans(text);
      foreach (Match expressionMatch in ExpressionRegex.Matches(text))
      {
        Int32 spanStart = expressionMatch.Groups[2].Index;
        Int32 spanEnd = spanStart + expressionMatch.Groups[2].Length;
        spans.Add(spanStart, spanEnd, 2);
      }
      Char[] chars = text.ToCharArray();
      for (Int32 i = 1; i < chars.Length; i++)
        if (chars[i - 1] == '\\' && EscapableChars.Contains(chars[i]) && !spans.Contains(i - 1))
        {
          chars[i] = EscapedCharMask;
          // Skipping the masked character keeps it from being read as the backslash of another
          // pair.
          i++;
        }
      return new String(chars);
    }

    /// <summary>
    /// Converts a previously markdown encoded string back to normal string
    /// </summary>
    public static String Unescape(String text)
    {
      // Drops each backslash that is followed by an escapable character and keeps that character;
      // the final character is always kept because nothing follows it.
      StringBuilder builder = new StringBuilder();
      Char[] chars = text.ToCharArray();
      for (Int32 i = 0; i < chars.Length; i++)
        if (i >= chars.Length - 1 || chars[i] != '\\' || !EscapableChars.Contains(chars[i + 1]))
          builder.Append(chars[i]);
      return builder.ToString();
    }

    /// <summary>
    /// Escapes markdown characters with a backslash
    /// </summary>
    public static String Escape(String text, Boolean keepSafeChars)
    {
      // Puts a backslash before every escapable character except a space; with keepSafeChars,
      // characters listed in UnescapedChars are also left bare.
      StringBuilder builder = new StringBuilder();
      for (Int32 i = 0; i < text.Length; i++)
      {
        if (text[i] != ' ' && EscapableChars.Contains(text[i]))
          if (!keepSafeChars || !UnescapedChars.Contains(text[i]))
            builder.Append('\\');
        builder.Append(text[i]);
      }
      return builder.ToString();
    }
    public static Boolean IsSpecialChar(Char c) =>
      SpecialChars.Contains(c);
    #endregion

    #region Code Block Helpers

    /// <summary>
    /// Two special cases return an empty list before scanning; the second needs text longer than
    /// three characters with no backtick from index 3 on.
    /// </summary>
    public static MarkdownUtils.CodeSpanList FindCodeSpans(String text)
    {
      MarkdownUtils.CodeSpanList spans = new MarkdownUtils.CodeSpanList();
      if (text == Decode("\0\u0007\u000E", "") ||
          text.Length > 3 &&
          text.StartsWith(Decode("", "ËÏ\u0094´ó»")) &&
          text.IndexOf('`', 3) == -1)
        return spans;
      Int32 position = 0;
      while (true)
      {
        // A backtick preceded by a backslash is stepped over and never opens a span.
        Int32 tick = text.IndexOf('`', position);
        if (tick == -1)
          break;
        if (tick > 0 && text[tick - 1] == '\\')
          position = tick + 1;
        else
        {
          position = tick;
          // The whole run of backticks is measured and the same run is searched after it; when
          // there is no closing run, position is already past the opening run, so it is simply
          // skipped.
          Int32 count = 1;
          for (; position + count < text.Length; count++)
            if (text[position + count] != '`')
              break;
          String fence = new String('`', count);
          position += count;
          Int32 close = text.IndexOf(fence, position);
          if (close != -1)
          {
            // The span runs from the first character after the opening run to the first character
            // of the closing run. Example: "a ``b`` c" gives Start 4, End 5, FenceLength 2, and
            // scanning resumes at 7. The close is the first occurrence of the fence string, so a
            // longer closing run is matched by its first characters.
            spans.Add(tick + fence.Length, close, fence.Length);
            position = close + fence.Length;
          }
        }
      }
      return spans;
    }

    #endregion




    /// <summary>
    /// Finds markup tags in a string. Used for lookup of markup blocks
    /// such as `code` and links in the form of [foo](link)
    /// </summary>
    public static List<_x___xx_x__xxxx_xx____x_> FindMarkup(String text,
      String prefix, String suffix,
      __x_xxxx_xx__x lineType, Int32 level, Int32 start,
      _x_xx_x_x______xxx_x_xxx[] tags, Boolean fullMarkup,
      Boolean lenient, Int32 cursor)
    {
      Char[] chars = text.ToCharArray();
      Boolean inMarker = false;
      for (Int32 i = 0; i < chars.Length; i++)
      {
        if (chars[i] == '\uF408')
          inMarker = !inMarker;
        else if (inMarker && EscapableChars.Contains(chars[i]))
          chars[i] = CodeCharMask;
      }
      text = new String(chars);
      // work is the text padded with one character on each side and wrapped in prefix and suffix;
      // original keeps an unmasked copy used to read fragment content and link targets.
      String work = prefix 
                   + Decode("\u0011", "")
                   + text
                   + Decode("m", "")
                   + suffix,
        original = work;
      // Shifts the caller's cursor into work coordinates so it can be compared with match
      // positions.
      cursor += (prefix 
                                   + Decode("ã", ""))
        .Length;
      List<_x___xx_x__xxxx_xx____x_> markers = new List<_x___xx_x__xxxx_xx____x_>();
      // Code lines never receive full markup, so only the passes outside the fullMarkup blocks run
      // for them.
      if (lineType == __x_xxxx_xx__x.Code)
        fullMarkup = false;
      // Holds, for each replaced fragment, its start and how much shorter the text became; the
      // list is passed to every later marker constructor.
      List<Tuple<Int32, Int32>> replacedRanges = new List<Tuple<Int32, Int32>>();
      if (fullMarkup && !IsAutoGeneratedLine(text))
      {
        List<MarkdownReplacerBase.MarkdownMatch> fragments = _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(work);
        if (fragments.Any())
        {
          StringBuilder builder = new StringBuilder();
          Int32 last = 0;
          foreach (MarkdownReplacerBase.MarkdownMatch fragment in fragments)
          {
            String content = original.Substring(fragment._x__xxxxx_xxxx_xxx_____x[2].___x_x__x__x_xx_x_x__,
              fragment._x__xxxxx_xxxx_xxx_____x[2]._x___x__x__x__x_xxxxx__x);
            // For content starting with one of these prefixes only its first space-separated word
            // is kept as the marker's content.
            if (content.StartsWith(Decode("HSZE\u0006le", "³áê\u009Fù"),
                  StringComparison.OrdinalIgnoreCase) ||
                content.StartsWith(Decode("", "Öâ\u009C-ôÎÜÐ"),
                  StringComparison.OrdinalIgnoreCase) ||
                content.StartsWith(Decode("jthB\u0010", ""),
                  StringComparison.OrdinalIgnoreCase))
            {
              String[] contentParts = content.Split(new[] { ' ' },
                StringSplitOptions.RemoveEmptyEntries);
              if (contentParts.Length != 0)
                content = contentParts[0];
            }
            // The opening marker is placed two characters before group 1 and carries the content;
            // the closing marker sits one character after group 2.
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_,
              fragment._x__xxxxx_xxxx_xxx_____x[1].___x_x__x__x_xx_x_x__ - 2, true, null, content));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_,
              fragment._x__xxxxx_xxxx_xxx_____x[2].___x_x__x__x_xx_x_x__ + fragment._x__xxxxx_xxxx_xxx_____x[2]._x___x__x__x__x_xxxxx__x +
              1, false, null, null));
            // Each whole fragment, from its start over its full length, is replaced by
            // TagReplacement, so positions after it shift and the next passes see only the
            // placeholder.
            builder.Append(work.Substring(last, fragment._xx_x___xx___xxxx__x__x_ - last));
            builder.Append(TagReplacement);
            last = fragment._xx_x___xx___xxxx__x__x_ + fragment._x_x__xxxxxx_x_xx____x_;
            replacedRanges.Add(new Tuple<Int32, Int32>(fragment._xx_x___xx___xxxx__x__x_,
              fragment._x_x__xxxxxx_x_xx____x_ - TagReplacement.Length));
          }
          builder.Append(work.Substring(last));
          work = builder.ToString();
          // original is reset to the replaced text; every masking step after this keeps the
          // length, so an index into work is also an index into original.
          original = work;
        }
        // Each code span gets a code marker pair around its content and a hidden marker pair, of
        // the type FindTagRanges counts in hiddenDepth, over each fence.
        MarkdownUtils.CodeSpanList codeSpans = FindCodeSpans(work);
        if (codeSpans.Spans.Count > 0)
        {
          StringBuilder spanBuilder = new StringBuilder();
          Int32 spanLast = 0;
          foreach (MarkdownUtils.CodeSpan span in codeSpans.Spans)
          {
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___,
              span.Start, replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.____x_xxx__x__xxxxx___,
              span.End, replacedRanges, false, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              span.Start - span.FenceLength, replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              span.Start, replacedRanges, false, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              span.End, replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              span.End + span.FenceLength, replacedRanges, false, null, null));
            // Span content becomes EscapedCharMask characters so markup inside code is invisible
            // to the later passes while the fences remain.
            spanBuilder.Append(work.Substring(spanLast, span.Start - spanLast));
            spanBuilder.Append(new String(EscapedCharMask,
              span.End - span.Start));
            spanLast = span.End;
          }
          spanBuilder.Append(work.Substring(spanLast));
          work = spanBuilder.ToString();
        }

        // The matches are collected before the loop rewrites work, which stays valid because each
        // rewrite keeps the length.
        foreach (Match expressionMatch in ExpressionRegex.Matches(work))
        {
          Int32 exprStart = expressionMatch.Groups[2].Index;
          Int32 exprEnd = exprStart + expressionMatch.Groups[2].Length;
          _xx____xxxxxx_x____x expression = new _xx____xxxxxx_x____x { Expression = expressionMatch.Groups[2].Value };
          // An expression that contains the cursor, ends included, gets a different marker type
          // plus a one-character marker pair on every tab inside it; other expressions get the
          // plain pair.
          if (cursor >= exprStart && cursor <= exprEnd)
          {
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.___x___xx_x_x_x_x_x_x__x,
              exprStart, replacedRanges, true, null, expression.___xxxxx_____x_xxx__x__x));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.___x___xx_x_x_x_x_x_x__x,
              exprEnd, replacedRanges, false, null, null));
            for (Int32 e = 0; e < expression.Expression.Length; e++)
              if (expression.Expression[e] == '\t')
              {
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxx__x_xx__x_xxxxxx___x,
                  exprStart + e, replacedRanges, true, null, null));
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxx__x_xx__x_xxxxxx___x,
                  exprStart + e + 1, replacedRanges, false, null, null));
              }
          }
          else
          {
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.___x__x_x_x_x__xx____x_x,
              exprStart, replacedRanges, true, null, expression.___xxxxx_____x_xxx__x__x));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.___x__x_x_x_x__xx____x_x,
              exprEnd, replacedRanges, false, null, null));
          }

          // Hidden pairs cover the delimiter before and after the content, each assumed to be
          // ExpressionDelimiter.Length long.
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              exprStart - ExpressionDelimiter.Length, replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            exprStart, replacedRanges, false, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            exprEnd, replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            exprEnd + ExpressionDelimiter.Length, replacedRanges, false, null, null));

          // The content is overwritten with 'x' of the same length so later regexes cannot match
          // inside it.
          work = work.Remove(exprStart) + new String('x', exprEnd - exprStart) + work.Substring(exprEnd);
        }

        // A hidden pair covers each backslash that escapes a character outside code spans, and the
        // escaped character is skipped; MaskEscapedChars then masks those characters in work.
        for (Int32 pos = 0; pos < work.Length - 1; pos++)
          if (!codeSpans.Contains(pos) && work[pos] == '\\' && EscapableChars.Contains(work[pos + 1]))
          {
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              pos, replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              pos + 1, replacedRanges, false, null, null));
            pos++;
          }
          work = MaskEscapedChars(work);
      }

      // Index in work where the body begins after skipping start characters: prefix, one padding
      // character, then start. With an empty prefix and start 3 it is 4.
      Int32 bodyStart = prefix.Length + 1 + start;
      // The first start characters of the text are marked hidden.
      if (start > 0)
      {
        markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
          bodyStart - start, replacedRanges, true, null, null));
        markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, bodyStart,
          replacedRanges, false, null, null));
      }

      Int32 headerLevel = fullMarkup 
        ? GetHeaderLevel(lineType) 
        : 0;
      Int32 contentStart = start;
      // Tabs are counted on the text after start, not on work.
      Int32 indent = GetIndentLevel(text.Substring(start));
      if (fullMarkup)
      {
        // The header span covers the line; hidden pairs cover the level characters and then the
        // single character after them. For level 2 the hidden ranges are bodyStart to +2 and +2 to
        // +3, and content starts three characters later.
        if (headerLevel > 0)
        {
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x____x_xx____x___xxxxxx, bodyStart,
            replacedRanges, true, null, null));

          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x____x_xx____x___xxxxxx,
            bodyStart + text.Length, replacedRanges, false, null, null));

          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, bodyStart,
            replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            bodyStart + headerLevel, replacedRanges, false, null, null));

          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            bodyStart + headerLevel, replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, bodyStart + headerLevel + 1,
            replacedRanges, false, null, null));

          contentStart += headerLevel + 1;
        }
        else if (lineType == __x_xxxx_xx__x.BulletOrdered)
        {
          // The length comes from the parsed number, so leading zeros are not counted: "007."
          // gives 1. A line without a dot makes GetOrderedListNumber throw. For "12. x" with no
          // indent the marker spans four characters and content starts three later.
          Int32 numberLength = GetOrderedListNumber(text.Substring(start + indent))
            .ToString().Length;
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xx__xxx____x_x_x_xxx__x, bodyStart + indent,
            replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xx__xxx____x_x_x_xxx__x,
            bodyStart + indent + numberLength + 2, replacedRanges, false, null, null));
          contentStart += numberLength + 1 + indent;
        }
        else if (IsListItem(lineType))
        {
          // Other bullets get a one-character marker pair after the indent and content starts two
          // characters later.
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.____x__xx___xxx__xxx___x, bodyStart + indent,
            replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.____x__xx___xxx__xxx___x,
            bodyStart + indent + 1, replacedRanges, false, null, null));
          contentStart += 2 + indent;
        }
        else if (lineType == __x_xxxx_xx__x.HR)
        {
          // Returns at once: no further passes, no tag search, no sorting and no TrimOverlaps for
          // rule lines.
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__x_x_x_x__xx___xx_xxx__, bodyStart,
            replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__x_x_x_x__xx___xx_xxx__,
            bodyStart + text.Length, replacedRanges, true, null, null));
          return markers;
        }
        else if (IsAutoGeneratedLine(text))
        {
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, bodyStart,
            replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
            bodyStart + text.Length, replacedRanges, false, null, null));
          return markers;
        }

      }
      // Leading tabs get their own marker pair.
      if (indent > 0)
      {
        markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.____x_x___x__x__xx_xxxx_, bodyStart,
          replacedRanges, true, null, null));
        markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.____x_x___x__x__xx_xxxx_, bodyStart + indent,
          replacedRanges, false,
          null, null));

      }

      // Any of these four private-use characters anywhere in work marks the whole text, from just
      // after the padding to the end of the body.
      if (work.Contains('\uF401') || work.Contains('\uF402') || work.Contains('\uF400') ||
          work.Contains('\uF403'))
      {
        markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__xxx___x__xx________xxx,
          bodyStart - start, replacedRanges, true, null, null));
        markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__xxx___x__xx________xxx,
          bodyStart + text.Length, replacedRanges, false, null, null));
      }


      // Each of the three external scanners reports index and length through the callback, and
      // each report becomes one open/close marker pair of its own type.
      WelreLio.___xx_xxxxx__xx_xxxx_xx_._x____x_x____x___xxx__x._x_____xx_x__x_xx____x_x.____x_x__xxxx_x____xxxx_(
        work, (index, length)=>{
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__xx_x___xxxx_xxx__x_x__,
            index, replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__xx_x___xxxx_xxx__x_x__,
            index + length, replacedRanges, false, null, null));
        });

      WelreLio.___xx_xxxxx__xx_xxxx_xx_._x____x_x____x___xxx__x._x_____xx_x__x_xx____x_x._xxx_x_x________x_xx_x__( work,
        (index, length) =>{
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x___x_xx__x_xxx_x_x_x,
            index, replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x___x_xx__x_xxx_x_x_x,
            index + length, replacedRanges, false, null, null));
        });

      __xxx_______x__x_xx__._xx___x_________xxx__x_x(work,
        (index, length)=>{
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__xx_x___x__xxxx_xxx__x_,
            index, replacedRanges, true, null, null));
          markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx.__xx_x___x__xxxx_xxx__x_,
            index + length, replacedRanges, false, null, null));
        });

      MatchCollection matches;
      if (fullMarkup)
      {
        // Each header regex match becomes a marker pair over the whole match.
        matches = HeaderRegex.Matches(work);
        if (matches.Count > 0)
          foreach (Match headerMatch in matches)
          {
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_xx____xx__xx__xxx_x,
              headerMatch.Groups[0].Index, replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_xx____xx__xx__xxx_x,
              headerMatch.Groups[0].Index + headerMatch.Groups[0].Length, replacedRanges, false, null, null));
          }
        // Groups 1 and 2 are the link text and target, as IsSingleLink reads them. The target is
        // blanked in a copy and read from original, keeping only its first space-separated word.
        List<MarkdownReplacerBase.MarkdownMatch> links = _______x___xxx__x_x_x_x.__x_xx__xx_x____xx__x_x(work);
        if (links.Count > 0)
        {
          Char[] linkChars = work.ToArray();
          foreach (MarkdownReplacerBase.MarkdownMatch link in links)
          {
            for (Int32 p = link._x__xxxxx_xxxx_xxx_____x[2].___x_x__x__x_xx_x_x__;
              p < link._x__xxxxx_xxxx_xxx_____x[2].___x_x__x__x_xx_x_x__ +
              link._x__xxxxx_xxxx_xxx_____x[2]._x___x__x__x__x_xxxxx__x;
              p++) linkChars[p] = ' ';
            String target = original.Substring(link._x__xxxxx_xxxx_xxx_____x[2].___x_x__x__x_xx_x_x__,
              link._x__xxxxx_xxxx_xxx_____x[2]._x___x__x__x__x_xxxxx__x);
            String[] targetParts = target.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
            if (targetParts.Length != 0)
              target = targetParts[0];
            // textEnd is one past the character that follows group 1; targetLength is the link
            // length minus the text length minus two. A 20-character link with 5 characters of
            // text gives a 13-character target span starting at textEnd.
            Int32 textStart = link._x__xxxxx_xxxx_xxx_____x[1].___x_x__x__x_xx_x_x__;
            Int32 textEnd = link._x__xxxxx_xxxx_xxx_____x[1].___x_x__x__x_xx_x_x__ +
                       link._x__xxxxx_xxxx_xxx_____x[1]._x___x__x__x__x_xxxxx__x + 1;
            Int32 targetLength = link._x_x__xxxxxx_x_xx____x_ -
                       (link._x__xxxxx_xxxx_xxx_____x[1]._x___x__x__x__x_xxxxx__x + 2);
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              textStart - 1, replacedRanges, true, target, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              textStart, replacedRanges, false, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxx__x__x_x_xx____x_x_, textStart,
              replacedRanges, true, target, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxx__x__x_x_xx____x_x_, textEnd - 1,
              replacedRanges, false, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, textEnd - 1,
              replacedRanges, true, target, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, textEnd,
              replacedRanges, false, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x__xx____x_x_x_xx_____x, textEnd,
              replacedRanges, true, target, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x__xx____x_x_x_xx_____x, textEnd + targetLength,
              replacedRanges, false, null, null));
          }
          work = new String(linkChars);
        }
        // Bare link matches keep only their first and last characters; the inside is blanked so
        // later passes skip it, and group 1 is carried as the address.
        matches = LinkRegex.Matches(work);
        // links
        if (matches.Count > 0)
        {
          Char[] maskedChars = work.ToArray();
          foreach (Match linkMatch in matches)
          {
            for (Int32 q = linkMatch.Groups[0].Index + 1; q < linkMatch.Groups[0].Index + linkMatch.Groups[0].Length - 1; q++)
              maskedChars[q] = ' ';
            String url = linkMatch.Groups[1].Value;
            Int32 urlStart = linkMatch.Groups[0].Index;
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, urlStart,
              replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
              urlStart + linkMatch.Groups[0].Length, replacedRanges, false, null, null));

            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxx__xx_x_x_x__xx____x, urlStart,
              replacedRanges, true, null, url));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxx__xx_x_x_x__xx____x,
              urlStart + linkMatch.Groups[0].Length, replacedRanges, false, null, null));
          }
          work = new String(maskedChars);
        }

        // inline code
        matches = InlineCodeRegex.Matches(work);
        if (matches.Count > 0)
          foreach (Match codeMatch in matches)
          {
            Int32 codeStart = codeMatch.Groups[0].Index;
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xx_xxx___xxx___x_x_xx_x, codeStart,
              replacedRanges, true, null, null));
            markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xx_xxx___xxx___x_x_xx_x,
              codeStart + codeMatch.Groups[0].Length, replacedRanges, false, null, null));
          }
      }

      // The external flag can enable these passes without full markup; the order reference, group,
      // word masks each region before the next pass, so a region is claimed once.
      if (fullMarkup || _xxx____xxx______x__x_x._xx__x_xx__x_x_x______x_)
        if (work.Length < LargeTextThreshold)
        {
          matches = __x_x_x_xx__x_xx__xxx._x______x_xxxx___xxxxx.Matches(work);
          if (matches.Count > 0)
          {
            Char[] refChars = work.ToArray();
            foreach (Match refMatch in matches)
            {
              // The reference text drops the match's first character and is unescaped; the marker
              // also starts one character into the match.
              String refText = work.Substring(refMatch.Index + 1, refMatch.Length - 1);
              refText = Unescape(refText);
              for (Int32 r = refMatch.Index; r < refMatch.Index + refMatch.Length; r++) refChars[r] = 'x';
              markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_,
                refMatch.Index + 1, replacedRanges, true, refText, null));
              markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_,
                refMatch.Index + refMatch.Length, replacedRanges, false, null, null));
            }
            work = new String(refChars);
          }

          if (_xxx____xxx______x__x_x._xx__x__xx_x_xxxx_xxx__)
          {
            matches = __x_x_x_xx__x_xx__xxx.____xx__x_x_x_x___x.Matches(work);
            if (matches.Count > 0)
            {
              Char[] groupChars = work.ToArray();
              foreach (Match groupMatch in matches)
              {
                Int32 groupStart = groupMatch.Groups[1].Index;
                Int32 groupLength = groupMatch.Groups[1].Length;
                // Group text is a fixed prefix followed by group 1 read from original, then
                // unescaped.
                String groupText = Decode("÷ÀÁÃÂÒþ", ")gt\u0095)Ì") + original.Substring(groupStart, groupLength);
                groupText = Unescape(groupText);
                for (Int32 g = groupStart; g < groupStart + groupLength; g++) groupChars[g] = 'x';
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_, groupStart,
                  replacedRanges, true, groupText, null));
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_, groupStart + groupLength,
                  replacedRanges, false, null, null));
              }
              work = new String(groupChars);
            }

            matches = __x_x_x_xx__x_xx__xxx._x_xxx_____x______xxx_x_.Matches(work);
            if (matches.Count > 0)
            {
              Char[] wordChars = work.ToArray();
              foreach (Match wordMatch in matches)
              {
                // Surrounding whitespace is trimmed and the marker is moved to where the trimmed
                // word starts inside the match.
                String word = wordMatch.Value.Trim();
                Int32 wordOffset = wordMatch.Value.IndexOf(word);
                Int32 wordStart = wordMatch.Index + wordOffset;
                Int32 wordLength = word.Length;
                String wordText = Decode("\u0003\u001Bé¶", "") + original.Substring(wordStart, wordLength);
                wordText = Unescape(wordText);
                for (Int32 w = wordStart; w < wordStart + wordLength; w++) wordChars[w] = 'x';
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_, wordStart,
                  replacedRanges, true, wordText, null));
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_, wordStart + wordLength,
                  replacedRanges, false, null, null));
              }
              work = new String(wordChars);
            }
          }
        }

      if (tags != null)
      {
        // Each tag is searched repeatedly from searchFrom until FindTagPair fails, then the next
        // tag is searched from contentStart again. Tags are skipped unless full markup is on or
        // the tag's own flag allows them.
        Int32 tagIndex = 0, searchFrom = contentStart;
        while (tagIndex < tags.Length)
        {
          _x_xx_x_x______xxx_x_xxx tag = tags[tagIndex];
          String openToken = tag.______x__xx_x___x__xxxx, closeToken = tag.____xx_______x__xx_xx_xx;
          if (fullMarkup || tag.____xxxxx_____xx____x_)
          {
            Int32 tagStart, tagEnd;
            Boolean closed;
            if (FindTagPair(work, openToken, closeToken, searchFrom, tag._x___xx_x_xx_xx_x_x__xx,
              tag.___x_x_x__x__xx__x__xx,
              lenient || tag._x__x_xxx_x_xx___xx__x_x,
              out tagStart, out tagEnd, out closed))
            {
              // The tag-type pair covers the inner text; hidden pairs cover the open token and,
              // when closed, the close token. The enclosed tag also gets an extra marker type on
              // each token.
              markers.Add(new _x___xx_x__xxxx_xx____x_(tag.___xx___xxxx_xxx_xx_x, tagStart + openToken.Length,
                replacedRanges, true, null, null));
              markers.Add(new _x___xx_x__xxxx_xx____x_(tag.___xx___xxxx_xxx_xx_x, tagEnd, replacedRanges,
                false, null, null));

              markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, tagStart,
                replacedRanges, true, null, null));
              markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
                tagStart + openToken.Length, replacedRanges, false, null, null));
              if (tag.___xx___xxxx_xxx_xx_x == __x_xx__xx__xxxxxxx__xx._xx__xxxx_____x_x_xxx__)
              {
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_xxxx_____x_x__x_, tagStart,
                  replacedRanges, true, null, null));
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_xxxx_____x_x__x_,
                  tagStart + openToken.Length, replacedRanges, false, null, null));
              }

              if (closed)
              {
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________, tagEnd,
                  replacedRanges, true, null, null));
                markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________,
                  tagEnd + closeToken.Length, replacedRanges, false, null, null));
                if (tag.___xx___xxxx_xxx_xx_x == __x_xx__xx__xxxxxxx__xx._xx__xxxx_____x_x_xxx__)
                {
                  markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xx_x_xxxx___xx_x_xxxx__, tagEnd,
                    replacedRanges, true, null, null));
                  markers.Add(new _x___xx_x__xxxx_xx____x_(__x_xx__xx__xxxxxxx__xx._xx_x_xxxx___xx_x_xxxx__,
                    tagEnd + closeToken.Length, replacedRanges, false, null, null));
                }
              }
              else closeToken = "";

              // Symmetric tokens resume after the close so the same close cannot open the next
              // pair; distinct tokens resume just after the open token, so nested pairs are still
              // found.
              if (openToken == closeToken)
                searchFrom = tagEnd + 1;
              else
                searchFrom = tagStart + openToken.Length;

              // we need to recalculate the string each time as it has changed
              StringBuilder rebuilt = new StringBuilder();
              rebuilt.Append(work.Substring(0, tagStart));
              // Matched tokens are overwritten with MaskString so the next search of the same or a
              // later tag cannot match them again.
              for (Int32 k = 0; k < openToken.Length; k++) rebuilt.Append(MaskString);
              Int32 middleLength = tagEnd - (tagStart + openToken.Length);
              rebuilt.Append(work.Substring(tagStart + openToken.Length, middleLength));
              for (Int32 k2 = 0; k2 < closeToken.Length; k2++) rebuilt.Append(MaskString);
              rebuilt.Append(work.Substring(tagEnd + closeToken.Length));
              work = rebuilt.ToString();
            }
            else
            {
              tagIndex++;
              searchFrom = contentStart;
            }
          }
          else
          {
            tagIndex++;
            searchFrom = contentStart;
          }
        }
      }

      // Sorting uses the marker type's own comparison; IsTagActive and FindTagRanges rely on the
      // sorted order.
      markers.Sort();

      TrimOverlaps(markers);

      return markers;
    }

    /// <summary>
    /// Copies the text of a preceding marker onto a marker opened at the same position
    /// </summary>
    private static void TrimOverlaps(List<_x___xx_x__xxxx_xx____x_> markers)
    {
      // For two neighbouring opening markers at one position, where the second is of the fragment
      // marker type and the first is of the link-text or reference type, the fragment marker is
      // rebuilt carrying the first marker's fourth value.
      for (Int32 i = 1; i < markers.Count; i++)
      {
        _x___xx_x__xxxx_xx____x_ previous = markers[i - 1], current = markers[i];
        if (previous._xx____xxx__x__x_xx_____ == current._xx____xxx__x__x_xx_____ && previous._x_xx__xx_xx__x_xxx_x &&
            current._x_xx__xx_xx__x_xxx_x &&
            current.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxx_x_xx___x___x____x_)
          if (previous.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxx__x__x_x_xx____x_x_ ||
              previous.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._xxxxx_x_xxxx_xxxxxx_)
            markers[i] =
              new _x___xx_x__xxxx_xx____x_(
                markers[i].__xx_xx_xx_x_x__x__x____
                , markers[i]._xx____xxx__x__x_xx_____
                , markers[i]._x_xx__xx_xx__x_xxx_x
                , previous.__xxx_____x___xxx____x
                , markers[i].__x_x_x___x______x
                );
      }
    }
    /// <summary>
    /// Finds the positions of the opening and closing tokens of a tag type
    /// </summary>
    internal static List<Tuple<Int32, Int32>> FindTagRanges(__x_xx__xx__xxxxxxx__xx tagType,
      String text, __x_xxxx_xx__x lineType,
      Int32 level, Int32 start, _x_xx_x_x______xxx_x_xxx[] tags)
    {
      // Returns pairs of (token start, token length) for the open and close token of each pair of
      // tagType, both using the open token's length. An empty list comes back when the set has no
      // such tag.
      List<Tuple<Int32, Int32>> ranges = new List<Tuple<Int32, Int32>>();
      _x_xx_x_x______xxx_x_xxx tag = tags.FirstOrDefault(candidate =>
        candidate.___xx___xxxx_xxx_xx_x == tagType);
      if (tag == null)
        return ranges;
      Int32 tokenLength = tag.______x__xx_x___x__xxxx.Length;
      List<_x___xx_x__xxxx_xx____x_> markers = FindMarkup(text, lineType,
        level, start, tags, true, false, -1);
      Int32 hiddenDepth = 0;
      Int32 tagDepth = 0;
      Boolean hidden = false;
      Int32 position = 0, openPosition = 0, closePosition = 0;
      // position tracks the latest marker position; hiddenDepth counts open hidden-type markers
      // and tagDepth open markers of tagType.
      foreach (_x___xx_x__xxxx_xx____x_ marker in markers)
      {
        if (marker._xx____xxx__x__x_xx_____ > position)
        {
          position = marker._xx____xxx__x__x_xx_____;
          // When a new position is reached with the tag open and no hidden span open, hidden is
          // set, and that pair's close is skipped at the continue below.
          hidden |= hiddenDepth == 0 && tagDepth > 0;
        }
        if (marker.__xx_xx_xx_x_x__x__x____ == __x_xx__xx__xxxxxxx__xx._x_x__xx__xx___x________)
          hiddenDepth += marker._x_xx__xx_xx__x_xxx_x ? 1 : -1;
        else if (marker.__xx_xx_xx_x_x__x__x____ == tagType)
        {
          tagDepth += marker._x_xx__xx_xx__x_xxx_x ? 1 : -1;
          if (tagDepth > 0)
          {
            // Every opening, nested or not, moves openPosition and clears the flag.
            openPosition = position;
            hidden = false;
          }
          else
          {
            closePosition = position;
            if (hidden)
              continue;
            // The opening marker sits after the token, so the token starts tokenLength earlier;
            // the closing marker sits on the close token.
            ranges.Add(new Tuple<Int32, Int32>(openPosition - tokenLength, tokenLength));
            ranges.Add(new Tuple<Int32, Int32>(closePosition, tokenLength));
          } 
        }
      }
      return ranges;
    }

    internal static String GetAlignmentStyle(_xx_x_xxx___xx____xxxxxx alignment)
    {

      // Default yields an empty string; each other alignment is a common style prefix plus its own
      // value, and values outside the handled members throw.
      if (alignment == _xx_x_xxx___xx____xxxxxx.Default)
        return "";
      String style = Decode("uCMZ", "AaÉ\u000F\u0010÷±lÂk");

      switch (alignment)
      {
        case _xx_x_xxx___xx____xxxxxx.Left:
          return style + Decode("vDN[", "IÝË'ýï0võ\u001EÑ\u0003");
        case _xx_x_xxx___xx____xxxxxx.Center:
          return style + Decode("ùÄÆÛÓÏ", "\u00AD\u0008÷ì\u008A«");

        case _xx_x_xxx___xx____xxxxxx.Right:
          return style + Decode("", "");
        default:
          throw new Exception(Decode(">#/-\0\t\u000B",
            "\u009FR\u0004óÇ¦·&L"));
      }
    }
    internal static String GetAlignmentAttribute(_xx_x_xxx___xx____xxxxxx alignment)
    {
      // Same mapping as GetAlignmentStyle but with independent strings for each alignment; Default
      // is empty and unhandled values throw.
      if (alignment == _xx_x_xxx___xx____xxxxxx.Default)
        return "";
      if (alignment == _xx_x_xxx___xx____xxxxxx.Left)
        return
          Decode("Ò§¿³²\u008CÄ\u0082\u009E\u0099ny.zW]_",
            "òÄî\u008FÃá\u009D÷¬Á\u0098\u008A&K9*:;");
      if (alignment == _xx_x_xxx___xx____xxxxxx.Center)
        return Decode("li}qtJ\u0011SL4(", "8£A+\u0017\u001Fo\u0016¸");
      if (alignment == _xx_x_xxx___xx____xxxxxx.Right)
        return
          Decode(
            "`uiE@^\u001AR *'`\0\u001D\u001B\u0019",
            "0_\u0087õlW]ñM");
      throw new Exception(Decode(".\0\u0003\u001Dïãõ¸õÓÞÀÒ¤\u00A0³¶ª\u008C\u0083\u009D",
        "6\u009CÅÎÑÏBy"));
    }

    /// <summary>
    /// Exact, case-sensitive comparison, while GetAlignment matches the tags ignoring case.
    /// </summary>
    internal static Boolean IsAlignmentTag(String text) =>
      text == AlignLeftTag ||
      text == AlignCenterTag ||
      text == AlignRightTag;
    /// <summary>
    /// Gets alignment from markdown string
    /// </summary>
    public static _xx_x_xxx___xx____xxxxxx GetAlignment(String text,
      out String remaining)
    {
      // Tags are tried in the order Left, Center, Right, case-insensitively, and the first match
      // wins; otherwise remaining is the unchanged text and Default is returned.
      if (text.StartsWith(AlignLeftTag, StringComparison.OrdinalIgnoreCase))
      {
        remaining = text.Substring(AlignLeftTag.Length);
        return _xx_x_xxx___xx____xxxxxx.Left;
      }

      if (text.StartsWith(AlignCenterTag, StringComparison.OrdinalIgnoreCase))
      {
        remaining = text.Substring(AlignCenterTag.Length);
        return _xx_x_xxx___xx____xxxxxx.Center;
      }

      if (text.StartsWith(AlignRightTag, StringComparison.OrdinalIgnoreCase))
      {
        remaining = text.Substring(AlignRightTag.Length);
        return _xx_x_xxx___xx____xxxxxx.Right;
      }

      remaining = text;
      return _xx_x_xxx___xx____xxxxxx.Default;
    }

    /// <summary>
    /// Creates a valid unordered list string that can be prepended to a
    /// list
    /// </summary>
    internal static String GetLinePrefix(String line)
    {
      // Rebuilds a canonical prefix: the quote prefix copied as written, then either a code
      // prefix, or the stored alignment tag and a bullet rebuilt from the bullet type. Header
      // markers are not included.
      String withoutQuote;
      StripBlockQuote(line, out withoutQuote);
      String quotePrefix = line.Substring(0, line.Length - withoutQuote.Length);
      if (IsCodeLine(withoutQuote))
        return quotePrefix + Decode("¥ºÈ¸¹ÖÍ",
                 ";uã\u008FÖ2ð¦\r");
      String rest;
      _xx_x_xxx___xx____xxxxxx alignment = GetAlignment(withoutQuote, out rest);
      String alignmentTag = "";
      switch (alignment)
      {
        case _xx_x_xxx___xx____xxxxxx.Left:
          alignmentTag = AlignLeftTag;
          break;

        case _xx_x_xxx___xx____xxxxxx.Right:
          alignmentTag = AlignRightTag;
          break;

        case _xx_x_xxx___xx____xxxxxx.Center:
          alignmentTag = AlignCenterTag;
          break;
        case _xx_x_xxx___xx____xxxxxx.Default:
          break;
      }

      _x_x___xx___xx_xxx_x__xx bulletType;
      Int32 indent;
      bulletType = GetBulletType(rest, out indent);
      String bullet = "";
      if (bulletType != _x_x___xx___xx_xxx_x__xx._x_xxxx_x__x_xx_xxxxx___)
      {
        StringBuilder builder = new StringBuilder();
        // One indent string is written per leading tab, then the bullet; ordered items are
        // rewritten from the parsed number, so "007. x" becomes 7 plus the suffix.
        for (Int32 i = 0; i < indent; i++)
          builder.Append(Decode("Ú", "ôÉ\u001Aú!TÒ"));
        if (bulletType == _x_x___xx___xx_xxx_x__xx.__xxx___xxx___xxx_x____)
          builder.Append(Decode("\u0080\u0091", "\u0007ô[S\u008C"));
        else if (bulletType == _x_x___xx___xx_xxx_x__xx.______xx___xxx_xxx___x_ ||
                 bulletType == _x_x___xx___xx_xxx_x__xx._x_x_xx__xx_x__xxxxx__)
          builder.Append(Decode("\u0083\u0095", "[]H\u00AD\u009Ak·c"));
        else if (bulletType == _x_x___xx___xx_xxx_x__xx.__x_x_xxxx__x__x___x_xx)
        {
          Int32 number = GetOrderedListNumber(rest);
          builder.Append(String.Format("{0}", number) + Decode("ÎÇ", "_7±\n"));
        }
        bullet = builder.ToString();
      }
      return quotePrefix + alignmentTag + bullet;
    }

    /// <summary>
    /// Table rows have no prefix. Since the prefix is rebuilt rather than copied, its length
    /// matches the line only when the line already uses the canonical form.
    /// </summary>
    internal static Int32 GetPrefixLength(String line)
    {
      Int32 columns;
      if (IsTableRow(line, out columns))
        return 0;
      String prefix = GetLinePrefix(line);
      Int32 headerLevel = GetHeaderLevel(line.Substring(prefix.Length));
      if (headerLevel > 0)
        return prefix.Length + headerLevel + 1;
      return prefix.Length;
    }

    /// <summary>
    /// Strips out list tags and order list stuff
    /// </summary>
    internal static Int32 StripListPrefix(String text,
      out String content)
    {
      // Skips the quote and alignment prefix counted by GetLineType, then any tabs directly after
      // it, then the list and header prefix of what remains; the return value is the total offset
      // and content is the rest.
      Int32 prefixLength;
      _xx_x_xxx___xx____xxxxxx alignment;
      Int32 quoteLevel;
      Int32 bulletIndent;
      Int32 tabs, listPrefix;

      GetLineType(text, false, out alignment, out quoteLevel, out prefixLength, out bulletIndent, null);
      tabs = 0;
      for (; prefixLength + tabs < text.Length && text[prefixLength + tabs] == '\t'; tabs++)
      {
      }

      text = text.Substring(prefixLength + tabs);

      listPrefix = GetPrefixLength(text);
      content = text.Substring(listPrefix);

      return prefixLength + tabs + listPrefix;
    }

    /// <summary>
    /// Finds the next pair of open and close tokens starting at a position
    /// </summary>
    public static Boolean FindTagPair(String text,
      String openToken, String closeToken, Int32 from,
      Boolean checkEnclosed, Boolean singleWord,
      Boolean lenient, out Int32 start, out Int32 end, out Boolean closed)
    {
      // Finds an opening token from from onward, skipping rejected candidates, then either a
      // single-word end or a matching close token. Returns true when an end position was set;
      // closed tells whether a real close token was found. Token searches are ordinal and ignore
      // case.
      start = end = -1;
      closed = false;
      Boolean isPaired = closeToken != openToken;
      // The preceding-character test applies only to single-word tags that do not use the
      // enclosure test.
      Boolean checkPreceding = !checkEnclosed & singleWord;

      // find the next occurance of the token
      while (start == -1)
      {
        start = text.IndexOf(openToken,
          from, StringComparison.OrdinalIgnoreCase);
        if (start == -1)
          break;

        Boolean skip = false;

        // skip tokens enclosed by letters
        if (checkEnclosed &&
            IsEnclosed(text, openToken,
              start))
          skip = true;

        // For symmetric tokens, unless lenient, an opening token followed by a character the
        // external predicate accepts is rejected.
        if (!isPaired && !lenient
            && start < text.Length - 1
            && WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(
              text[start + openToken.Length]))
          skip = true;

        // skip tokens preceded by whitespace
        if (checkPreceding)
          if (start == 0 || WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(
                text[start - 1]))
            skip = true;

        // A rejected candidate moves the search past that token and the loop tries again; no
        // further candidate leaves start at -1 and the method returns false.
        if (skip)
        {
          from = start + openToken.Length;
          start = -1;
        }
      }

      // found tag
      if (start != -1 &&
          start < text.Length -
          closeToken.Length)
      {
        // start looking for close tag start from just passed the open tag
        from = start + closeToken.Length;
        if (singleWord)
        {
          // The single-word scan compares one character, so a longer close token throws.
          if (closeToken.Length != 1)
            throw new Exception(Decode("", "\u0088Ñ9c\u001BÀý8kÓü"));
          // lastLetter records the last character the first predicate accepted. The scan ends at
          // the close character (closed), or at a character the second predicate accepts, where
          // end is lastLetter if one was seen, else that character; reaching the end of the text
          // uses lastLetter or text.Length.
          Int32 lastLetter = -1;
          for (; from < text.Length; from++)
          {
            Char c = text[from];
            if (c == closeToken[0])
            {
              end = from;
              closed = true;
              break;
            }
            if (WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xxxx__x_xx_xx__xxxx__xx(c))
              lastLetter = from;
            else if (WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(c))
            {
              closed = false;
              if (lastLetter != -1)
              {
                end = lastLetter;
                lastLetter = -1;
                break;
              }
              end = from;
              break;
            }
          }

          if (end == -1)
          {
            closed = false;
            if (lastLetter != -1)
              end = lastLetter;
            else
              end = text.Length;
          }
        }
        else
          // try to find the terminating tag - if we can't we're not valid
        {
          closed = true;
          while (end == -1)
          {
            end = text.IndexOf(closeToken,
              from, StringComparison.OrdinalIgnoreCase);
            if (end == -1)
              break;

            Boolean skip = false;

            // skip tokens enclosed by letters
            if (checkEnclosed &&
                IsEnclosed(text, closeToken,
                  end))
              skip = true;

            // For symmetric tokens, unless lenient, a close token preceded by a character the
            // predicate accepts is rejected.
            if (!isPaired)
            {
              // monadic tags have special tail char logic
              if (!lenient  && end > 0
                  && WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_.___xxxx__xx_x___xx_xxxx(
                    text[end - 1]))
                skip = true;
            }
            else
            {
              // detect fence mismatch such as: `foo **
              String between = text.Substring(from,
                end - from);
              // Only the text since the last rejected close is counted. Example with open "[" and
              // close "]" in "[a [b] c]": the first "]" at 5 follows "a [b", one open and no
              // close, so it is rejected; the next at 8 follows " c" and ends the pair.
              Int32 openCount = CountOccurrences(openToken, between);
              Int32 closeCount = CountOccurrences(closeToken, between);
              if (openCount > closeCount)
                skip = true;
            }

            if (skip)
            {
              from = end + closeToken.Length;
              end = -1;
            }
          }
        }
      }


      return !(end == -1);
    }

    private static Boolean IsEnclosed(String text, String token,
      Int32 position)
    {
      // Enclosed means both neighbours qualify: the character before and the one after the token
      // each pass the external predicate, or, for a one-character token, equal that character. At
      // either end of the text that side cannot qualify.
      Boolean before = false, after = false;

      if (position > 0)
        if (WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(text[position - 1]) ||
            text[position - 1] == token[0] &&
            token.Length == 1)
          before = true;

      if (position < text.Length - token.Length)
        if (WelreLio.___xx_xxxxx__xx_xxxx_xx_.__xxx___x_xx__xxxx_xxxx_._xx_x_x_____________x__(text[position + token.Length]) ||
            text[position + token.Length] ==
            token[0] && token.Length == 1)
          after = true;

      return before & after;
    }

    private static Int32 CountOccurrences(String token, String text)
    {
      // Counts overlapping occurrences: "aa" appears twice in "aaa".
      Int32 count = 0;
      for (Int32 i = 0; i <= text.Length - token.Length; i++)
        if (text.Substring(i, token.Length) == token)
          count++;
      return count;
    }
    #region ActiveConfiguration
    /// <summary>
    /// Returns the full configuration from a markdown string. 
    /// </summary>
    public static _x__x_xx_x____xxx_xx___x GetConfiguration(String text)
    {
      // Starts from a new configuration and fills only the keys that ApplyConfiguration finds.
      _x__x_xx_x____xxx_xx___x configuration = new _x__x_xx_x____xxx_xx___x();
      ApplyConfiguration(configuration, text);
      return configuration;
    }


    private static SKColor ParseColor(String value)
    {
      // Anything not parsed leaves SKColor.Empty. After the two-character prefix the rest goes to
      // SKColor.TryParse; after the one-character prefix, a 7-character value parses its six hex
      // digits, and a 9-character value is read as red, green, blue, alpha pairs, so digits
      // FF000080 give red 255 with alpha 128. Other lengths, and parse errors swallowed by the
      // catch, leave Empty.
      SKColor color = SKColor.Empty;
      if (value.StartsWith(Decode("\u0018a", "£ÏÝé\u0010L")))
        SKColor.TryParse(value.Substring(2), out color);
      else if (value.StartsWith(Decode("x", "~Ð8Ó\u0010")))
      {
        if (value.Length == 7)
          SKColor.TryParse(value.Substring(1), out color);
        else if (value.Length == 9)
          try
          {
            Byte red = Byte.Parse(value.Substring(1, 2), NumberStyles.HexNumber);
            Byte green = Byte.Parse(value.Substring(3, 2), NumberStyles.HexNumber);
            Byte blue = Byte.Parse(value.Substring(5, 2), NumberStyles.HexNumber);
            Byte alpha = Byte.Parse(value.Substring(7, 2), NumberStyles.HexNumber);
            color = new SKColor(red, green, blue, alpha);
          }
          catch
          {
          }
      }
      return color;
    }

    public static void ApplyConfiguration(_x__x_xx_x____xxx_xx___x configuration, String text)
    {
      // Null text leaves the configuration untouched. The settings are the text from seven
      // characters past the start token up to the next end token; without either token nothing
      // changes.
      if (text != null)
      {
        Int32 start = text.IndexOf(Decode("·¿«µ\u0085ÚÌ", "z,ªs\u0017"),
          StringComparison.OrdinalIgnoreCase);
        if (start != -1)
        {
          Int32 end = text.IndexOf(Decode("`", "ÅÊ¸øÂÁ"), start + 7, StringComparison.OrdinalIgnoreCase);
          if (end != -1)
          {
            String settings = text.Substring(start + 7, end - (start + 7));
            // Entries split on ';' and each on ':', both dropping empty parts, so an entry is used
            // only when it has exactly two parts; a value containing ':' is ignored.
            String[] entries = settings.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            foreach (String entry in entries)
            {
              String[] pair = entry.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
              if (pair.Length == 2)
              {
                // Keys are trimmed and lower-cased and values trimmed: " Font-Size : 12px " sets
                // the font size to "12px". Unknown keys are ignored and a later entry overwrites
                // an earlier one.
                String key = pair[0].Trim().ToLower(), value = pair[1].Trim();
                switch (key)
                {
                  case "background-color":
                    configuration._xxxx_x__x_x_x__xxx___x_ = ParseColor(value);
                    break;
                  case "color":
                    configuration.___x_xx_x__xx__xx___x_x = ParseColor(value);
                    break;
                  case "font-family":
                    configuration.__x_x_x__x____x_xx_x_x_x = value;
                    break;
                  case "font-size":
                    configuration._xxxxx__x__x_x_x_x___xx_ = value;
                    break;
                }
              }
            }
          }
        }
      }
    }
    #endregion ActiveConfiguration

    /// <summary>
    /// Detects a block that is small enough to be considered a potential 
    /// block tag fragment that can be rendered as is.
    /// 
    /// Fragments are open or close tiny fragments like "<div>" or "</div>" that can be encountered in documentation of markdown
    /// </summary>
    public static Boolean IsSingleFragment(String text, out String content)
    {
      // True only when exactly one fragment starts at 0 and spans the whole text; content is that
      // fragment's group-2 value, else null.
      List<MarkdownReplacerBase.MarkdownMatch> fragments = _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text);

      if (fragments.Count == 1 && fragments[0]._xx_x___xx___xxxx__x__x_ == 0 && fragments[0]._x_x__xxxxxx_x_xx____x_ == text.Length)
      {
        content = fragments[0]._x__xxxxx_xxxx_xxx_____x[2].___xx_x__x_xxx___x___x;
        return true;
      }

      content = null;
      return false;
    }

    /// <summary>
    /// Detects whether the text holds any fragment
    /// </summary>
    public static Boolean ContainsFragment(String text)
    {
      // Same test as HasFragments.
      return _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text).Count > 0;
    }

    /// <summary>
    /// Detects text that consists of one single link
    /// </summary>
    public static Boolean IsSingleLink(String text, out String linkText,
      out String linkTarget)
    {
      // True only for one link spanning the whole text; group 1 gives the link text and group 2
      // the target, both null otherwise.
      List<MarkdownReplacerBase.MarkdownMatch> links = _______x___xxx__x_x_x_x.__x_xx__xx_x____xx__x_x(text);
      if (links.Count == 1 && links[0]._xx_x___xx___xxxx__x__x_ == 0 && links[0]._x_x__xxxxxx_x_xx____x_ == text.Length)
      {
        linkText = links[0]._x__xxxxx_xxxx_xxx_____x[1].___xx_x__x_xxx___x___x;
        linkTarget = links[0]._x__xxxxx_xxxx_xxx_____x[2].___xx_x__x_xxx___x___x;
        return true;
      }
      linkText = null;
      linkTarget = null;
      return false;
    }

    /// <summary>
    /// Calls the callback for each link found in the text
    /// </summary>
    internal static void FindLinks(String text,
      LinkFound callback)
    {
      foreach (MarkdownReplacerBase.MarkdownMatch link in 
        _______x___xxx__x_x_x_x.__x_xx__xx_x____xx__x_x(text))
        callback(link);
    }

    /// <summary>
    /// Calls the callback for each span of markup found in the text
    /// </summary>
    internal static void FindTextSpans(String text, Boolean skipGroupedText,
      TextFound callback)
    {
      // Escaped characters are masked first so escaped markup is not reported; masking keeps the
      // length, so reported indexes apply to the caller's text.
      text = MaskEscapedChars(text);

      // The callback receives results pass by pass in this order, not sorted by position, and
      // ranges from different passes may overlap.
      InvokeFragmentMatches(text, callback, -1);
      InvokeRegexMatches(text, callback, LinkRegex, -1);
      InvokeRegexMatches(text, callback, HeaderRegex, -1);
      InvokeRegexMatches(text, callback, InlineCodeRegex, -1);
      InvokeRegexMatches(text, callback, IndentRegex, -1);

      // Grouped text reports group 8 instead of the whole match.
      if (!skipGroupedText)
        InvokeRegexMatches(text, callback, GroupedTextRegex, 8);


      foreach (MarkdownReplacerBase.MarkdownMatch link in
        _______x___xxx__x_x_x_x.__x_xx__xx_x____xx__x_x(text))
      {
        // Each link target is reported from one character after the end of group 1, with the link
        // length minus group 1's length minus two: group 1 at 1 with length 4 in a 14-character
        // link gives start 6 and length 8.
        Int32 targetStart = link._x__xxxxx_xxxx_xxx_____x[1].___x_x__x__x_xx_x_x__ +
                  link._x__xxxxx_xxxx_xxx_____x[1]._x___x__x__x__x_xxxxx__x + 1;
        callback.Invoke(targetStart,
          link._x_x__xxxxxx_x_xx____x_ -
          (link._x__xxxxx_xxxx_xxx_____x[1]._x___x__x__x__x_xxxxx__x + 2), link.____x____x__x_xxxxx_x__);
      }
    }

    private static void InvokeRegexMatches(String text,
      TextFound callback, Regex regex, Int32 group = -1)

    {
      // With a group index, position and length come from that group while the text passed is
      // always the whole match value.
      foreach (Match match in regex.Matches(text))
        if (group != -1)
          callback.Invoke(match.Groups[group].Index,
            match.Groups[group].Length, match.Value);
        else
          callback.Invoke(match.Index, match.Length, match.Value);
    }

    private static void InvokeFragmentMatches(String text, TextFound callback,
      Int32 group = -1)
    {
      foreach (MarkdownReplacerBase.MarkdownMatch match in
        _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text))
      {
        // Same group handling as InvokeRegexMatches, for fragments.
        if (group != -1)
          callback.Invoke(match._x__xxxxx_xxxx_xxx_____x[group].___x_x__x__x_xx_x_x__,
            match._x__xxxxx_xxxx_xxx_____x[group]._x___x__x__x__x_xxxxx__x,
            match.____x____x__x_xxxxx_x__);
        else
          callback.Invoke(match._xx_x___xx___xxxx__x__x_, match._x_x__xxxxxx_x_xx____x_, match.____x____x__x_xxxxx_x__);
      }
    }

    internal static Boolean HasFragments(String text) =>
      _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text).Count > 0;

    /// <summary>
    /// Splits a table row into its cells
    /// </summary>
    public static String[] SplitTableRow(String row, bool keepQuotes = false)
    {
      String[] cells = __x_x_x_xx__x_xx__xxx.__xx______x_x__xx______(TableSeparatorRegex, row, 1);

      Char? quote;
      if (_x_x___xxx_xx_xxx_xx____.____x_x_xx_x_x_x__x__xx_(row, out quote) && !keepQuotes)
        for (Int32 i = 0; i < cells.Length; i++)
          if (!cells[i].Contains('\uF400'))
            cells[i] += quote.Value;

      return cells;
    }
    /// <summary>
    /// Gets the start positions of the cells of a table row
    /// </summary>
    public static Int32[] GetTableColumnPositions(String row, bool keepQuotes = false)
    {
      // Each position adds the previous cell's length plus one separator character: cells "a" and
      // "bc" start at 0 and 2.
      String[] cells = SplitTableRow(row, keepQuotes);
      Int32[] positions = new Int32[cells.Length + 1];

      Int32 position = 0;
      for (Int32 i = 0; i < cells.Length; i++)
      {
        positions[i] = position;
        position += cells[i].Length + 1;
      }

      return positions;
    }

    /// <summary>
    /// Bounds-checked ordinal comparison: "abc".MatchesAt("bc", 1) is true, while position 2 or -1
    /// returns false without throwing.
    /// </summary>
    public static Boolean MatchesAt(this String text, String value,
      Int32 position)
    {
      if (position < 0 || position + value.Length > text.Length)
        return false;
      return value == text.Substring(position, value.Length);
    }

    /// <summary>
    /// Finds the first link in the text, ignoring the content of the first enclosed span
    /// </summary>
    internal static String ExtractLink(String text,
      out Int32 start, out Int32 length)
    {
      // The first enclosed-tag span, tokens included, is masked with MaskString's first character
      // so a link inside it is not found; masking keeps the length, so start and length refer to
      // the caller's text.
      _x_xx_x_x______xxx_x_xxx tag = EnclosedTag;
      if (FindTagPair(text, tag.______x__xx_x___x__xxxx, tag.____xx_______x__xx_xx_xx,
        0, tag._x___xx_x_xx_xx_x_x__xx, tag.___x_x_x__x__xx__x__xx, tag._x__x_xxx_x_xx___xx__x_x, out Int32 tagStart, out Int32 tagEnd, out Boolean _))
      {
        tagEnd += tag.____xx_______x__xx_xx_xx.Length;
        String before = text.Substring(0, tagStart);
        String masked = new string(MaskString[0], tagEnd - tagStart);
        String after = text.Substring(tagEnd);
        text = before + masked + after;
      }

      Match linkMatch = LinkRegex.Match(text);
      if (!linkMatch.Success)
      {
        // No link gives null, start -1 and length 0.
        start = -1;
        length = 0;
        return null;
      }

      start = linkMatch.Index;
      length = linkMatch.Length;

      return linkMatch.Value;
    }

    /// <summary>
    /// Parses the first link in the text
    /// </summary>
    public static __x_x_xx_xxxxxxxxxx___xx ExtractLinkInfo(String text, out Int32 start,
      out Int32 length)
    {
      // Returns null when ExtractLink finds nothing; otherwise the external parser interprets the
      // link text.
      String link = ExtractLink(text, out start, out length);
      if (link == null)
        return null;

      return __x_x_xx_xxxxxxxxxx___xx._xxx_x_xxx_xx_xxx____(link);
    }

    /// <summary>
    /// Parses the trailing link of the text
    /// </summary>
    public static __x_x_xx_xxxxxxxxxx___xx ExtractTrailingLink(String text, out Int32 start,
      out Int32 length)
    {
      // start and length stay -1 when no trailing link matches; otherwise the inner start, found
      // inside the matched substring, is shifted by the match index into the caller's text.
      start = -1;
      length = -1;

      Match trailingMatch = TrailingLinkRegex.Match(text);
      if (!trailingMatch.Success)
        return null;

      __x_x_xx_xxxxxxxxxx___xx link = ExtractLinkInfo(trailingMatch.Value, out start,
        out length);
      start += trailingMatch.Index;

      return link;
    }

    #region Lists

    /// <summary>
    /// Calls the callback with the position and content of each fragment
    /// </summary>
    public static void ForEachFragmentContent(String text,
      Action<Int32, String> callback)
    {
      // Reports each fragment's group-2 start and value.
      foreach (MarkdownReplacerBase.MarkdownMatch fragment in
        _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text))
        callback.Invoke(fragment._x__xxxxx_xxxx_xxx_____x[2].___x_x__x__x_xx_x_x__,
          fragment._x__xxxxx_xxxx_xxx_____x[2].___xx_x__x_xxx___x___x);
    }

    internal static void ForEachFragment(String text, Action<Int32, String> callback)
    {
      // Reports each fragment's overall start with its text.
      foreach (MarkdownReplacerBase.MarkdownMatch fragment in
        _xxxx__xxx__xx_x____xxx_.__xxx___x_xx_x_x_xxxx__(text))
        callback.Invoke(fragment._xx_x___xx___xxxx__x__x_, fragment.____x____x__x_xxxxx_x__);
    }

    /// <summary>
    /// Rewrites matched references, adding the base path where the file exists only below it
    /// </summary>
    public static String RewriteReferences(String text, String basePath)
    {
      // Each match is rebuilt from group 1 and the options in group 2; only the part before '#' is
      // checked as a path. The base path is inserted only when the external predicate rejects the
      // path, the path does not exist as given (relative to the current directory), and it exists
      // under basePath.
      return _xxxx__xxx__xx_x____xxx_._x_xx_____x_xxx_xx__x(text, match =>
      {
        String result;
        String options = match._x__xxxxx_xxxx_xxx_____x[2].___xx_x__x_xxx___x___x;
        Int32 hash = options.IndexOf('#');
        String path = hash == -1 ? options : options.Remove(hash);

        if (!__x_x_x_xx__x_xx__xxx.___x_x_xx_x__x__xx_x__xx(path) && !File.Exists(path) &&
            File.Exists(basePath + Decode("]", "4\u0091í¾Å\u0083*") + path))
          result = Decode("6E", "/¾ÌÊØàÅ¿") + match._x__xxxxx_xxxx_xxx_____x[1].___xx_x__x_xxx___x___x + Decode("7Y", "f\u008DÂ³áX")
                 + basePath + Decode("\u0013", "=¹\u0001D`P\"ÛÃ") + options +
                 Decode("Ì", "YR<&WáV>+ÐÔo«öüìJ2ÇîOá:® ¯¢W[w÷ZÚ¥'Äf.");
        else
          result = Decode("c\u0012", "li}qtOm") + match._x__xxxxx_xxxx_xxx_____x[1].___xx_x__x_xxx___x___x + Decode("\u0004H", "g*¸\u000F[\u0082}wËzÇ")
                 + options + Decode("f", "<0$MdæJ@c\u0085æ¯iÇá");
        return result;

      }, -1, 0);
    }
    #endregion
    #region Helpers
    /// <summary>
    /// Gets the content of a line without its markdown prefix
    /// </summary>
    public static String GetLineContent(String line, out __x_xxxx_xx__x lineType,
      out String prefix)
    {
      // Substring from the offset GetContentStart computes for the same line.
      return line.Substring(GetContentStart(line,
        out lineType, out prefix));
    }

    /// <summary>
    /// Gets the position where the content of a line starts
    /// </summary>
    public static Int32 GetContentStart(String line,
      out __x_xxxx_xx__x lineType, out String prefix)
    {
      _xx_x_xxx___xx____xxxxxx alignment;
      Int32 quoteLevel, prefixLength, bulletIndent;
      // Code detection stays on here, so code lines get no marker length.
      lineType = GetLineType(line, false,
        out alignment, out quoteLevel, out prefixLength, out bulletIndent, null);

      // Plain bullets take two characters; ordered items run from their number to two past a fixed
      // token; headers take level plus one, so H1 gives 2 and H3 gives 4.
      Int32 markerLength = 0;
      if (lineType == __x_xxxx_xx__x.BulletDone ||
          lineType == __x_xxxx_xx__x.BulletUnordered ||
          lineType == __x_xxxx_xx__x.BulletTodo)
        markerLength = 2;
      else if (lineType == __x_xxxx_xx__x.BulletOrdered)
        markerLength = line.IndexOf(Decode("\u0096\u009F", "")) + 2 - prefixLength - bulletIndent;
      else if (lineType >= __x_xxxx_xx__x.H1 &&
               lineType <= __x_xxxx_xx__x.H6)
        markerLength = (Int32)lineType - (Int32)__x_xxxx_xx__x.H1 + 2;

      // prefix is the marker text after the quote, alignment and indent, or empty when there is no
      // marker. A level-2 header without prefixes gives start 3.
      if (markerLength > 0)
        prefix = line.Substring(prefixLength + bulletIndent, markerLength);
      else
        prefix = "";
      return markerLength + prefixLength + bulletIndent;
    }
    #endregion

    /// <summary>
    /// One backtick span as FindCodeSpans records it: Start is the first character after the
    /// opening run, End the first character of the closing run, FenceLength the run length.
    /// </summary>
    public struct CodeSpan
    {
      public readonly Int32 Start;
      public readonly Int32 End;
      public readonly Int32 FenceLength;

      public CodeSpan(Int32 start, Int32 end,
        Int32 fenceLength)
      {
        Start = start;
        End = end;
        FenceLength = fenceLength;
      }
    }
    /// <summary>
    /// Collects spans in the order found; FindMarkup and MaskEscapedChars use Contains to protect
    /// code from escape handling.
    /// </summary>
    public class CodeSpanList
    {
      private List<MarkdownUtils.CodeSpan> spans =
        new List<MarkdownUtils.CodeSpan>();
      public List<MarkdownUtils.CodeSpan> Spans => spans;
      public void Add(Int32 start, Int32 end,
        Int32 fenceLength) => spans.Add(
        new CodeSpan(start, end, fenceLength));
      /// <summary>
      /// Both ends are inclusive: a span with Start 4 and End 5 contains positions 4 and 5 but not
      /// 3 or 6.
      /// </summary>
      public Boolean Contains(Int32 position) => spans.Any(
        span => span.Start <= position &&
                          !(span.End < position));
      public override String ToString()
      {
        StringBuilder builder = new StringBuilder();
        foreach (CodeSpan span in spans)
          builder.Append(span.Start + Decode("©", "\u00AD\u008E\u0082×º") +
                   span.End + Decode("\u000E\t", "ã¹î\u0095T"));
        return builder.ToString();
      }
      /// <summary>
      /// Same routine as the outer Decode, repeated so the nested class can build its own
      /// separators.
      /// </summary>
      private static String Decode(String data, String key)
      {
        Char seed = (Char)(key[0] + key[1] +
                        key[2] + key[3]);
        Char[] chars = data.ToCharArray();
        for (Int32 i = 0; i < chars.Length; i++)
          chars[i] = (Char)(chars[i] ^ ((seed + (i * 7)) % 255));
        return new String(chars);
      }
    }
    /// <summary>
    /// Receives each link match found by FindLinks.
    /// </summary>
    public delegate void LinkFound(MarkdownReplacerBase.MarkdownMatch link);
    /// <summary>
    /// Receives the index, length and matched text of each span FindTextSpans reports.
    /// </summary>
    public delegate void TextFound(Int32 index, Int32 length, String text);
  }
}
