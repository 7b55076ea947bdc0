/*
 * Supplies ReverseMarkdown IConverter implementations that turn individual HtmlAgilityPack nodes
 * into markdown-style text: pass-through elements, attribute text, checkboxes, highlight,
 * sub/superscript, styled span and font elements, and images. Most converters keep the shared
 * Converter and call it again on a node's inner or outer HTML, so nested markup is converted
 * recursively before being wrapped. Element names, attribute names and output fragments come from
 * a per-class Decode helper that XORs stored literals at run time. The style converters rely on
 * GeniusMarkdownHtmlConverter for plain-text detection, colour conversion and the underline,
 * strikethrough and checkbox markers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using HtmlAgilityPack;
using ReverseMarkdown;
using ReverseMarkdown.Converters;
using WelreLio.Common;
using WelreLio.Common.Markdown;
using Ixlerio.ExtendedClasses;

namespace Ixlerio.Parsers
{
  internal class ElementPassThroughConverter : IConverter
  {
    Converter converter;

    public ElementPassThroughConverter(Converter converter)
    {
      this.converter = converter;
    }

    public string Convert(HtmlNode node)
    {
      // The node's name is written twice, once before and once after its recursively converted
      // inner HTML, with decoded fragments joining the pieces.
      return Decode("\u0080", "") + node.Name + Decode("o", "TÓ,ü\u0015bt") + converter.Convert(node.InnerHtml) + Decode("\u000F\u0015", "IßÕ4³j") + node.Name + Decode("%", "\u0003I\u008CB¯35[");
    }

    /// <summary>
    /// Returns a string of the same length as value; key must have at least four characters or
    /// key[3] throws IndexOutOfRangeException.
    /// </summary>
    static string Decode(string value, string key)
    {
      // The sum of the first four key characters is cast to char, so it wraps modulo 65536. For
      // example, characters summing to 300 give a seed of 300.
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      // The % operator binds tighter than ^, so each character is XORed with (seed + i*7) % 255.
      // With seed 300 and i = 2 the mask is 314 % 255 = 59. Masks stay in 0..254, so only the low
      // eight bits change, and applying the same key twice restores the input.
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  internal class AttributeTextConverter : IConverter
  {
    Converter converter;

    public AttributeTextConverter(Converter converter)
    {
      this.converter = converter;
    }

    /// <summary>
    /// Emits the HTML-decoded value of an attribute between two decoded fragments. The node's
    /// children are never converted.
    /// </summary>
    public string Convert(HtmlNode node)
    {
      if (node.Attributes[Decode("u\u007Fw", "Ö?\tæ\u00086ÌU+æ©")] != null)
      {
        // HtmlDecode turns entities such as &amp; back into characters before the value is
        // wrapped.
        string text = WebUtility.HtmlDecode(node.Attributes[Decode("üäþ", "®\u0095!*«z\u009Dús¤d")].Value);
        return Decode(@"", "eNrg«\u00818") + text + Decode("Þ", @"");
      }

      // When the first attribute is absent, the node produces no output at all.
      return @"";
    }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  class CheckboxConverter : IConverter
  {
    readonly Converter converter;

    public CheckboxConverter(Converter converter)
    {
      this.converter = converter;
    }

    public string Convert(HtmlNode node)
    {
      // Output is produced only when one attribute exists and another attribute's value exactly
      // matches a decoded string (a case-sensitive comparison). Inner content is ignored.
      if (node.Attributes[Decode(@"", "³xjU\u001A\u0001")] != null && node.Attributes[Decode("÷óáý", "MGö÷]¢È")].Value == Decode(@"", @"^ßÌ'l,뼫)"))
      {
        // The mere presence of a third attribute, whatever its value, selects the checked marker.
        if (node.Attributes[Decode("\u0096\u0094ahy|D", @"ÃÂÁ¢³ÀÅ¢ðð")] != null) return GeniusMarkdownHtmlConverter.CheckedBoxMarkdown;
        return GeniusMarkdownHtmlConverter.UncheckedBoxMarkdown;
      }

      return @"";
    }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  class HighlightConverter : IConverter
  {
    readonly Converter converter;

    public HighlightConverter(Converter converter)
    {
      this.converter = converter;
    }

    public string Convert(HtmlNode node)
    {
      // Child markup is converted first, so the highlight tokens wrap already-converted markdown.
      string content = converter.Convert(node.InnerHtml);
      return Ixlerio.Common.MarkdownTokens.Highlight.Start + content + Ixlerio.Common.MarkdownTokens.Highlight.End;
    }
  }

  class OuterHtmlConverter : IConverter
  {
    readonly Converter converter;

    public OuterHtmlConverter(Converter converter)
    {
      this.converter = converter;
    }

    public string Convert(HtmlNode node)
    {
      // Converting OuterHtml passes the node's own tag back through the converter. Only '\n' is
      // trimmed from both ends; '\r' and spaces are kept.
      return converter.Convert(node.OuterHtml).Trim(new[] { '\n' });
    }
  }

  class SubscriptConverter : DelimitedTextConverter
  {
    /// <summary>
    /// The decoded marker is a single character because Decode preserves length; all wrapping logic
    /// lives in DelimitedTextConverter.
    /// </summary>
    public SubscriptConverter(Converter converter) : base(converter, Decode("¢", "*Ü¥0U\u0085\u008B«")) { }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  class SuperscriptConverter : DelimitedTextConverter
  {
    public SuperscriptConverter(Converter converter) : base(converter, Decode("Ü", "öêò\u00ADà")) { }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  /// <summary>
  /// Wraps each run of non-separator characters in the node's text with marker on both sides, so
  /// that a multi-word span is marked word by word. Example with characters a, separator, b: M a M
  /// sep M b M.
  /// </summary>
  class DelimitedTextConverter : IConverter
  {
    readonly Converter converter;
    readonly string marker;

    public DelimitedTextConverter(Converter converter, string marker)
    {
      this.converter = converter;
      this.marker = marker;
    }

    public string Convert(HtmlNode node)
    {
      // InnerText flattens nested tags, so any markup inside the node is lost rather than
      // converted.
      string innerText = node.InnerText;
      StringBuilder result = new StringBuilder();
      bool atSegmentStart = true;
      // needsClosing is set only once the current run has contained a word character, which
      // decides whether that run is closed.
      bool needsClosing = false;

      string text = innerText;
      for (int i = 0; i < text.Length; i++)
      {
        char ch = text[i];
        if (!WelreLio.Text.CharacterClasses.IsSeparator(ch))
        {
          if (atSegmentStart)
          {
            // Opening marker goes before the first non-separator character of each run. Resetting
            // needsClosing starts tracking for the new run.
            result.Append(marker);
            atSegmentStart = false;
            needsClosing = false;
          }

          if (WelreLio.Text.CharacterClasses.IsWordCharacter(ch))
          {
            needsClosing = true;
          }
        }
        else
        {
          atSegmentStart = true;
          // A closing marker is placed before the separator, so separators always stay outside the
          // markers.
          if (needsClosing)
          {
            result.Append(marker);
            needsClosing = false;
          }
        }

        result.Append(ch);
      }

      // If the last run lacks a word character, the marker is still closed when the following
      // sibling's text starts with a word-start character, keeping the marker adjacent to the next
      // word.
      if (!needsClosing && node.NextSibling != null)
      {
        string nextText = node.NextSibling.InnerText;
        if (!string.IsNullOrEmpty(nextText) && WelreLio.Text.CharacterClasses.IsWordStart(nextText[0])) needsClosing = true;
      }

      // Closes the final run, because the loop only closes runs when it meets a separator.
      if (needsClosing) result.Append(marker);
      return result.ToString();
    }
  }

  /// <summary>
  /// Turns an inline style attribute into underline and strikethrough markers, plus an appended
  /// style list for the remaining properties.
  /// </summary>
  class SpanStyleConverter : IConverter
  {
    /// <summary>
    /// Fallback colours are decoded once per type load and given to ConvertColor when a colour
    /// value cannot be used directly.
    /// </summary>
    static readonly string DefaultBackgroundColor = Decode("]ÃÊÕÜçî", "N\u000C¨{ê·\u0092îþ");
    static readonly string DefaultTextColor = Decode("÷ëÒÙÀÇÎ", @"±²ÑÐÀÀÀÑÑ");

    readonly Converter converter;
    readonly bool ignoreStyles;

    public SpanStyleConverter(Converter converter, bool ignoreStyles)
    {
      this.converter = converter;
      this.ignoreStyles = ignoreStyles;
    }

    public string Convert(HtmlNode node)
    {
      string content;
      // Plain-text inner HTML is kept verbatim, which skips a recursive conversion; other content
      // is converted recursively.
      if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
      {
        content = node.InnerHtml;
      }
      else
      {
        content = converter.Convert(node.InnerHtml);
      }

      if (!node.HasAttributes)
      {
        return content;
      }

      HtmlAttribute styleAttribute = node.Attributes[Decode(@"÷úûüýþ", "¸\u0084Òà}\u009BH()")];
      if (styleAttribute == null)
      {
        return content;
      }

      string style = WebUtility.HtmlDecode(styleAttribute.Value);
      string prefix = "";
      string suffix = "";
      List<string> styles = new List<string>();
      bool wrapped = false;
      // The whole style, values included, is lowercased. RemoveEmptyEntries drops the empty piece
      // after a trailing ';'.
      string[] declarations = style.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (var declaration in declarations)
      {
        if (declaration.Contains(':'))
        {
          string[] parts = declaration.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
          // Declarations whose value contains another colon split into more than two parts and are
          // skipped entirely.
          if (parts.Length == 2)
          {
            string property = parts[0].Trim();
            string value = parts[1].Trim();
            value = value.Replace(Decode("\u0083", @"îø÷©²¼"), "");
            if (value.Contains(Decode("7+1r", "ml\u009BÏØbÙZç\\L")))
            {
              // The background fallback is chosen only for one exact property name; every other
              // colour property gets the text fallback.
              var fallbackColor = property == Decode(@"ËÀÉ½½ÉÎËÇÀ", "\u0012|¢æhp{\u0010") ? DefaultBackgroundColor : DefaultTextColor;
              value = GeniusMarkdownHtmlConverter.ConvertColor(value, fallbackColor);
            }

            if (property == "text-decoration")
            {
              // Exact equality is required, so a combined value listing several decorations
              // matches neither branch and is dropped.
              if (value == Decode(@"åþêÛûÓ", "Zé7Ó°\u007F-"))
              {
                prefix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
                suffix += GeniusMarkdownHtmlConverter.UnderlineMarkdown;
              }
              else if (value == Decode(@"Ðñða®òïé§", @"¹º»¼½Áÿþüßþ"))
              {
                prefix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
                suffix += GeniusMarkdownHtmlConverter.StrikethroughMarkdown;
              }
            }
            else if (!ignoreStyles || !(property == Decode("øÍÅßÅ", "'0Éz\u0090") || property == Decode(@"÷¸È»ÇéµÌÖÁÇ", "\u009F×vDh\u009Dr\ndnÄ")))
            {
              // Three exact property names and one name prefix are excluded from the style list
              // even when styles are not ignored.
              if (!(property == Decode(@"îÏÊÅðüÃ¹ÇÀÝàá", "Îï?WK±")) && !(property == Decode(@"õþ°¹¸¼Ë§ÆÃÌÊÐóþú", "¬Sáo\u008A<Ê\n")) && !(property == Decode("", "XÛCdòÒ½\u0016§K\u0080")) && !property.StartsWith(Decode("*=:q", "ý\u0096ø¹ódg¢"), StringComparison.InvariantCulture))
              {
                // The wrapper is added once, no matter how many properties are kept, so the prefix
                // and suffix stay balanced.
                if (!wrapped)
                {
                  prefix += Decode("\u0086¸", "¹¡¢¾\u0006\r¯");
                  suffix += Decode("$Z", @"æÙàÏÛØßÝç");
                  wrapped = true;
                }

                styles.Add(property + Decode("n", "F_\u009B\u0013Áy*^") + value);
              }
            }
          }
        }
      }

      var styleText = "";
      if (styles.Count > 0)
      {
        // Kept declarations are joined with one decoded separator and placed after the content,
        // inside any wrapper.
        styleText = Decode("\u0094\u009DÏ·³½½âÄ", @"âÄÝÔØßÝâÂÜÕÝÞÜÝ") + string.Join(Decode("8", "«\u0080°&KkÓæÌ"), styles) + Decode(@"ÙÚÛÜÝÝÛÛÚÜÚ", "Dz\u0081ã½");
      }

      return prefix + content + styleText + suffix;
    }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  /// <summary>
  /// Same approach as SpanStyleConverter, but with its own attribute name and output fragments, and
  /// a narrower rule for which properties are kept.
  /// </summary>
  class FontStyleConverter : IConverter
  {
    static readonly string DefaultBackgroundColor = Decode(",P[bmt\u007F", "¨E¢~ü");
    static readonly string DefaultTextColor = Decode(@"âìâèùåìî", "´â!î\u0018\u0080");

    readonly Converter converter;
    readonly bool ignoreStyles;

    public FontStyleConverter(Converter converter, bool ignoreStyles)
    {
      this.converter = converter;
      this.ignoreStyles = ignoreStyles;
    }

    public string Convert(HtmlNode node)
    {
      string content;
      if (GeniusMarkdownHtmlConverter.IsPlainText(node.InnerHtml))
      {
        content = node.InnerHtml;
      }
      else
      {
        content = converter.Convert(node.InnerHtml);
      }

      if (!node.HasAttributes)
      {
        return content;
      }

      HtmlAttribute styleAttribute = node.Attributes[Decode(@"ûýþÿ", "yÕn@\u008CÎ")];
      if (styleAttribute == null)
      {
        return content;
      }

      string style = WebUtility.HtmlDecode(styleAttribute.Value);
      string prefix = "";
      string suffix = "";
      List<string> styles = new List<string>();
      bool wrapped = false;
      string[] declarations = style.ToLower().Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
      foreach (var declaration in declarations)
      {
        // There is no ':' pre-check here; a declaration without a colon yields one part and is
        // skipped by the length test.
        string[] parts = declaration.Split(new[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 2)
        {
          string property = parts[0].Trim();
          string value = parts[1].Trim();
          value = value.Replace(Decode("î", "f\u008A\u009F<á"), "");
          if (value.Contains(Decode("xvz7", "æÀà\u0081\u0005z6")))
          {
            string fallbackColor = property == Decode(@"úü{ÝÇìîýêùîë", "ºNPÎzZ/ù") ? DefaultBackgroundColor : DefaultTextColor;
            value = GeniusMarkdownHtmlConverter.ConvertColor(value, fallbackColor);
          }

          if (property == "text-decoration")
          {
            if (value == Decode("\u0081\u0095goctvHH", "p\u0081¡aV^"))
            {
              prefix += Decode("!", "\u001Aá.T¨");
              suffix += Decode("\u000B", "\u000FUýñ\u00A0Êç\u0014¦");
            }
            else if (value == Decode("5\t\t\u000BX\u0008ëøþíøÎ", "J»àr²\u009BfbÙÞ\u0090"))
            {
              prefix += Decode("'", ":'\u0089\u001F");
              suffix += Decode("¬", @"ÄÅÆÇÈÉ");
            }
          }
          else if (!ignoreStyles)
          {
            // Only two properties are kept, and only when ignoreStyles is false; with ignoreStyles
            // set, nothing besides text decoration is emitted.
            if (property == Decode("ÔÑ©£¡", "à?=Z\u0080\u0086\u000Cø") || property == Decode(@"¸ÁÒÔ»ÊÙÅÈÿ", "0ß\u0003WÕiü"))
            {
              // The property is recorded before the one-time wrapper is added; the order does not
              // affect the output.
              styles.Add(property + Decode("\u0005", "6<ãèîQ\u0017") + value);
              if (!wrapped)
              {
                prefix += Decode("y1", @"åçæèëéîìå");
                suffix += Decode("\u0002¼", "íÌ®\u0016ò");
                wrapped = true;
              }
            }
          }
        }
      }

      var styleText = "";
      if (styles.Count > 0)
      {
        styleText = Decode("¥\u008EÞÀÂ®¬íõ", "\u0094Ð\u000C.@vö") + string.Join(Decode("ñ", "¾ÎoÍ\u001A\u0083Ø"), styles) + Decode("\u001Ejp", "\u0086Uðoó");
      }

      return prefix + content + styleText + suffix;
    }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  /// <summary>
  /// Emits an image fragment built from a source attribute, optionally followed by a width rounded
  /// to a multiple of five.
  /// </summary>
  class ImageConverter : IConverter
  {
    readonly Converter converter;

    public ImageConverter(Converter converter)
    {
      this.converter = converter;
    }

    public string Convert(HtmlNode node)
    {
      HtmlAttribute sourceAttribute = node.Attributes[Decode("\u0006\u000Eà", "lì|\u009FÐ")];
      if (sourceAttribute == null)
      {
        // A second attribute name is tried only when the first is missing. If both are missing,
        // the image is dropped.
        sourceAttribute = node.Attributes[Decode("\u009D`|n;nVH", @"¹ÚÖ¿Ãä£ÒÍ")];
      }

      if (sourceAttribute == null)
      {
        return "";
      }

      string source = WebUtility.HtmlDecode(sourceAttribute.Value);
      HtmlAttribute styleAttribute = node.Attributes[Decode(@"ýÜâéãË", @"ÇÉÏÚÙ¨ü")];
      if (styleAttribute == null)
      {
        // Without a style attribute, the plain form containing only the source is returned.
        return Decode("K*%W", @"éÎê×ÏÞÎ") + source + Decode("0", "ôjPiH4ûú~");
      }

      string style = WebUtility.HtmlDecode(styleAttribute.Value);
      // Decode keeps length, so a style that passes this check has at least eight characters, and
      // Substring(6) cannot throw.
      if (!style.StartsWith(Decode(@"ÞßÜîíóêì", "á¾ÉuÔ\u00A0¸\u0015Eg\u009C\u001CáÊÝ"), StringComparison.OrdinalIgnoreCase))
      {
        return Decode("f\u0015\u0008t", @"§¦¦¥¤¡ð¢¢¡ÊÊ§") + source + Decode("\r", "\u0010\u0096\u001BbA");
      }

      int width;
      // Leading digits from the seventh character on are parsed. No digits, or more digits than
      // int can hold, make TryParse fail, and the plain form is returned.
      if (int.TryParse(new string(style.Substring(6).TakeWhile(char.IsDigit).ToArray()), out width))
      {
        // Rounds to the nearest multiple of five: 123 gives 24.6 + 0.5 = 25.1, truncated to 25,
        // times 5 = 125. 122 gives 24.9, truncated to 24, which becomes 120.
        width = (int)(width / 5f + 0.5);
        width *= 5;
        return Decode("ºùô\u0098", @"Õת£­ìóï") + source + Decode("*4`wAX[\u0007", "$Öl¡\u0010F(õ\u0016$") + $"{width}" + Decode("C\u001Eh", @"ÐÒЩëëíÇÇ¿Ç");
      }

      return Decode("ù\u0084»Å", "\u008Buy^gãÎ¹J") + source + Decode("Ù", "êP²\u0003y\u000E\u001B¢qeãº");
    }

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }

  /// <summary>
  /// Holds six public static strings that are decoded when the type is first used. The fields are
  /// not readonly, so any code can reassign them.
  /// </summary>
  public static class CustomHtmlToMarkdown
  {
    public static string Text1 = Decode(@"ÆÇÈÉÊSXTUVW", "Ýn^±O»\u0006§ þ\u000E");
    public static string Text2 = Decode("¸v~", @"÷úýþÿ\u0001ø\u0002þ");
    public static string Text3 = Decode("¡\u0099ssk", "0Ô¶6HRÍ\u0097`ÛÆ");
    public static string Text4 = Decode("z]/'=3}%\u0007\u001E", "ÐÈ×ÁÍî¥Á\u0097úÕ\u0080ø¹ùì(È");
    public static string Text5 = Decode(@"ÓØÚ¢¡¤á¦á¨©¨¶³º¯\u0011µðñ\u0001÷Ù÷¿\u00114/ø÷\\\n\u0004", @"Ë½©¸ÏÛÕ¹^I½\u0017;\u0013ÊÉÕêiºò¾Ý");
    public static string Text6 = Decode(@"àßÞÝÝßÜÞâÜÞÚÓÛá³", @"ÒÊ×ÉÑÛåYHÅÆºÙÔ¦");

    static string Decode(string value, string key)
    {
      char seed = (char)(key[0] + key[1] + key[2] + key[3]);
      char[] chars = value.ToCharArray();
      for (int i = 0; i < chars.Length; i++) chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
      return new string(chars);
    }
  }
}
