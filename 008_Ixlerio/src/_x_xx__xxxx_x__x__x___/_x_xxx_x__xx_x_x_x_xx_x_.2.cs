/*
 * Turns a paragraph model into a single marked-up string (heading hashes, tab indents, bracketed
 * links, paired span markers) and regroups paragraph lists before such rendering. The renderer
 * first writes paragraph-level prefixes, then walks the paragraph's items, keeping the previous
 * item's state so that it closes every span that ends before opening those that start, in mirrored
 * order. It also reports where three kinds of flagged items fall in the output. A static helper
 * turns each stored literal back into text by XOR with a key-derived mask. The regrouping method
 * folds flagged items into one paragraph and appends a closing fence paragraph when fence items
 * come in an odd number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SkiaSharp;
using WelreLio;

#pragma warning disable CS8632
#pragma warning disable CS8629
#pragma warning disable CS8625
#pragma warning disable CS0665

namespace Ixlerio._x_xx__xxxx_x__x__x___;

public partial class _x_xxx_x__xx_x_x_x_xx_x_
{
    /// <summary>
    /// Returns the rendered paragraph text and, through the three out values, the builder length
    /// right after the last flagged item of each of three kinds; a value stays null when no such
    /// item is seen. Literals are passed through the XOR helper, and span values such as link
    /// targets, colours and fonts are written when the span closes, not when it opens.
    /// </summary>
    private string __xx___xx_x_xx___x___x__(
        _xx___x__x_xx_xx___x__x_ paragraph
      , out int? firstPosition
      , out int? secondPosition
      , out int? thirdPosition
    )
    {
        thirdPosition = secondPosition = firstPosition = null;
        StringBuilder builder = new StringBuilder();
        // Writes one copy of the same literal per unit of this count, so a count of 3 gives three
        // copies and zero gives none.
        if (paragraph.___x_xx_xx___x___x__xxx.__xxxxx_x___xxx__xxxxxx_ != 0)
        {
            for (int i = 0; i < paragraph.___x_xx_xx___x___x__xxx.__xxxxx_x___xxx__xxxxxx_; i++)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("nw", "\u001aÝÕ\u0082"));
            }
        }

        // Text for this setting is added only when it is neither the default nor the one excluded
        // value.
        if (paragraph.___x_xx_xx___x___x__xxx.___xxx_xx_x_x_x____x_x != _x__xxx_xxx_x__x_xxxxx_x.Default && paragraph.___x_xx_xx___x___x__xxx.___xxx_xx_x_x_x____x_x != __xxxxx_x_x_xxxx__xx_._x_xx_x__xx_x__xx_x___)
        {
            builder.Append(__xxx___xxx_xx___xx_x__.__x_xx_x_x____x____x_xx_(paragraph.___x_xx_xx___x___x__xxx.___xxx_xx_x_x_x____x_x));
        }

        // Indent level becomes tab characters, for example level 2 gives "\t\t".
        if (paragraph.___x_xx_xx___x___x__xxx._xx_____x_xxx_x_xx__x_xx != 0)
        {
            builder.Append(new string('\t', paragraph.___x_xx_xx___x___x__xxx._xx_____x_xxx_x_xx__x_xx));
        }

        // Heading level is written as that many '#' plus a space, so level 3 gives "### "; zero
        // and the excluded level write nothing.
        if ((int)paragraph.___x_xx_xx___x___x__xxx._____x_______xx_____xxx != 0 && paragraph.___x_xx_xx___x___x__xxx._____x_______xx_____xxx != _x___xxx_xx__xxxx___x_._xx_xxxxx__x__x__xxx_x_x)
        {
            builder.Append(new string('#', (int)paragraph.___x_xx_xx___x___x__xxx._____x_______xx_____xxx));
            builder.Append(' ');
        }

        if (paragraph.___x_xx_xx___x___x__xxx.__x_xx_x___xxx__x_xx__)
        {
            builder.Append(_x_xxx_x_x___x____xxxx_("ÈÉ", ""));
        }

        // Only the two listed kinds append a literal; any other kind leaves the builder unchanged
        // even though the flag is set.
        if (paragraph.___x_xx_xx___x___x__xxx._x__x_xxxx___x__xx__x)
        {
            switch (paragraph.___x_xx_xx___x___x__xxx.____x_xxx__x__xxxx_x__)
            {
                case __x__x___x__xx_x_xxxx_x.__xx___x_xxxx____x_x___x:
                    builder.Append(_x_xxx_x_x___x____xxxx_("[W", "²\u001D9gÀ|\"/U\u0017"));
                    break;
                case __x__x___x__xx_x_xxxx_x._xxxxx__xxxx_xx_____xx_:
                    builder.Append(_x_xxx_x_x___x____xxxx_("X\\", "zM%\u0088y\u0007º?K"));
                    break;
            }
        }

        if (paragraph.___x_xx_xx___x___x__xxx.____x___xx__xx_xx_x_xxxx)
        {
            // Writes the number followed by a literal suffix.
            builder.Append(String.Concat($"{paragraph.___x_xx_xx___x___x__xxx._xx____xx___xxx_x__x_xxx}", _x_xxx_x_x___x____xxxx_("ËÌ", "\u000F¾'ðg")));
        }

        // Empty link, Empty colours and null font or tag mean no span of that kind is open, so
        // none needs closing.
        string previousLink = "";
        SKColor previousColor = SKColor.Empty, previousHighlight = SKColor.Empty;
        string previousFont = null, previousTag = null;
        // A blank starting item has every flag off, so nothing is closed before the first real
        // item.
        _xx__xx_xxxx__xxx_xxx__x previous = new _xx__xx_xxxx__xxx_xxx__x(null, false);
        // Runs one step past the last item. At index Count a blank item with every flag off and no
        // link, font, colour or tag stands in, so every span still open after the last real item
        // gets closed.
        for (int index = 0; index <= paragraph.___x_x____xx___xx____x_.Count; index++)
        {
            _xx__xx_xxxx__xxx_xxx__x current;
            if (index == paragraph.___x_x____xx___xx____x_.Count)
            {
                current = new _xx__xx_xxxx__xxx_xxx__x(null, false);
            }
            else
            {
                current = paragraph.___x_x____xx___xx____x_[index];
            }

            int? code = current.__x____x_xx_xxxx_x__xx_x;
            // True only when the item's code is present and equals 32, the space character.
            bool isSpace = code.GetValueOrDefault() == 32 && code.HasValue;
            _xx__xx_xxxx__xxx_xxx__x next;
            // Next is null for the last real item and for the closing blank item, which turns off
            // the space bridging below.
            if (index < paragraph.___x_x____xx___xx____x_.Count - 1)
            {
                next = paragraph.___x_x____xx___xx____x_[index + 1];
            }
            else
            {
                next = null;
            }

            // Closing steps come first and run in one order; the opening steps further down run in
            // exactly the reverse order, so spans nest and are closed innermost first.
            if (!current._x_x_xxxx_____xx__xx_ && previous._x_x_xxxx_____xx__xx_)
            {
                // On close this flag writes the previous item's own text, and on open it writes
                // the current item's text, so both ends of the span use the item that holds the
                // flag.
                builder.Append(previous._xx__xx__xxxxx__xx_xx);
            }

            if (!current.__xx_x____x_xxx__x____x_ && previous.__xx_x____x_xxx__x____x_)
            {
                builder.Append(_x_x__x__x___xxxxx__xx);
            }

            // Writes the previous item's link target between two literals, ending the span whose
            // '[' was written when it opened.
            if (current.___xxxx___xx_x_xx__xx_ != previousLink && !string.IsNullOrEmpty(previousLink))
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("\u009eâ", "j\u00A0,\u008C") + previous.___xxxx___xx_x_xx__xx_ + _x_xxx_x_x___x____xxxx_("T", ""));
            }

            if (current._xx__x_x_xxxxx__x_____ != previousTag && previousTag != null)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("", "\u009D\u0098\u000B~vX") + previousTag + _x_xxx_x_x___x____xxxx_(";\t\u001dS\u000f", "£X³i×óÔy§l"));
            }

            // The colour goes through the WelreLio helper to become text, and that text is written
            // only at the span's end.
            if (current.____xxxxx_x__xxx_x_xx_x_ != previousColor && previousColor != SKColor.Empty)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("", "") + WelreLio._x_x__xx__x_x__xxx_xx_x._x_xx___xx_xx_xx_x_x__xx._______xx_x___x_x_x_x_x_(previousColor) + _x_xxx_x_x___x____xxxx_("QS\u00bb\u00f5\u00b5", "ÂùY]E"));
            }

            if (current._x___xxxxx__x_x____x__ != previousHighlight && previousHighlight != SKColor.Empty)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("/4P^HTZ{o74\u000e\u0006\u0002M", "") + WelreLio._x_x__xx__x_x__xxx_xx_x._x_xx___xx_xx_xx_x_x__xx._______xx_x___x_x_x_x_x_(previousHighlight) + _x_xxx_x_x___x____xxxx_("Ü/7i!", ""));
            }

            if (current.__xxx___xx__xxx_xx_xxx__ != previousFont && previousFont != null)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("#\bTZLP&ws>0\b\u0019Y\u001d\u00e3\u00e4\u00f9\u00fb\u00e7\u009f", ";ÎÝ1\u0091_Óëg") + previousFont + _x_xxx_x_x___x____xxxx_("Ú)=s/", "r&J\u0016aT7ÙËH"));
            }

            // Closing for this flag is tested only for non-space items that carry a code, carry
            // the list-item flag, or are the closing blank item; other items skip the test.
            if (!isSpace)
            {
                if (current.__x____x_xx_xxxx_x__xx_x.HasValue || current._x__xxxx__x__x_____x__xx || index == paragraph.___x_x____xx___xx____x_.Count)
                {
                    if (!current.__x___x__xxx___xx_xxxx__ && previous.__x___x__xxx___xx_xxxx__)
                    {
                        builder.Append(_____xx___x_x_____x__xx);
                    }
                }
            }

            if (!isSpace)
            {
                if (current.__x____x_xx_xxxx_x__xx_x.HasValue || current._x__xxxx__x__x_____x__xx || index == paragraph.___x_x____xx___xx____x_.Count)
                {
                    if (!current.___x_xx___x__x_x__x_xx_ && previous.___x_xx___x__x_x__x_xx_)
                    {
                        builder.Append(____xxx____xxx_xx_xx__x_);
                    }
                }
            }

            // Space bridging: when a space sits between two items that both hold this flag, the
            // space takes the flag instead of closing it. For example, with items a, space, b and
            // the flag on a and b, the space is set to true here, and neither it nor b writes a
            // marker, so one span covers all three.
            if (!current.____xxx__x_xxx__x_x____x && previous.____xxx__x_xxx__x_x____x)
            {
                if (isSpace && next != null && previous.____xxx__x_xxx__x_x____x == next.____xxx__x_xxx__x_x____x)
                {
                    // This writes into the paragraph's own item, so the change stays in the model
                    // after rendering.
                    current.____xxx__x_xxx__x_x____x = previous.____xxx__x_xxx__x_x____x;
                }
                else if (current.____xxx__x_xxx__x_x____x)
                {
                    builder.Append(__x____xxxx_x____x_xxx_x);
                }
                else
                {
                    builder.Append(__xxxx_xxx__x__x__xxxx_x);
                }
            }

            if (!current.___xx____x__xx_____x__x_ && previous.___xx____x__xx_____x__x_)
            {
                if (isSpace && next != null && previous.___xx____x__xx_____x__x_ == next.___xx____x__xx_____x__x_)
                {
                    current.___xx____x__xx_____x__x_ = previous.___xx____x__xx_____x__x_;
                }
                else if (current.___xx____x__xx_____x__x_)
                {
                    builder.Append(_x_____xx__x__xx__x__x__);
                }
                else
                {
                    builder.Append(_xxxx___x______x__x_xx);
                }
            }

            if (!current._____x_x_x_x__x_x_xx___ && previous._____x_x_x_x__x_x_xx___)
            {
                if (isSpace && next != null && previous._____x_x_x_x__x_x_xx___ == next._____x_x_x_x__x_x_xx___)
                {
                    current._____x_x_x_x__x_x_xx___ = previous._____x_x_x_x__x_x_xx___;
                }
                else if (___xxx_x_x_xxx_xxxxxxx__.______xxx___x_xxx_x__x_x)
                {
                    builder.Append(__x____x__xx_xxx_xx__x_);
                }
                else
                {
                    builder.Append(_xx_x_x__x_x__xxxx__xx);
                }
            }

            // The same marker both closes and opens this flag, so only the point of change is
            // written.
            if (!current.___x_x__x_xx___xx_xx_x__ && previous.___x_x__x_xx___xx_xx_x__)
            {
                if (isSpace && next != null && previous.___x_x__x_xx___xx_xx_x__ == next.___x_x__x_xx___xx_xx_x__)
                {
                    current.___x_x__x_xx___xx_xx_x__ = previous.___x_x__x_xx___xx_xx_x__;
                }
                else
                {
                    builder.Append(__x_x___xxxxx___x_______);
                }
            }

            // Opening steps start here and mirror the closing steps above, with the same space
            // bridging.
            if (current.___x_x__x_xx___xx_xx_x__ && !previous.___x_x__x_xx___xx_xx_x__)
            {
                if (isSpace && next != null && previous.___x_x__x_xx___xx_xx_x__ == next.___x_x__x_xx___xx_xx_x__)
                {
                    current.___x_x__x_xx___xx_xx_x__ = previous.___x_x__x_xx___xx_xx_x__;
                }
                else
                {
                    builder.Append(__x_x___xxxxx___x_______);
                }
            }

            if (current._____x_x_x_x__x_x_xx___ && !previous._____x_x_x_x__x_x_xx___)
            {
                if (isSpace && next != null && previous._____x_x_x_x__x_x_xx___ == next._____x_x_x_x__x_x_xx___)
                {
                    current._____x_x_x_x__x_x_xx___ = previous._____x_x_x_x__x_x_xx___;
                }
                else if (___xxx_x_x_xxx_xxxxxxx__.______xxx___x_xxx_x__x_x)
                {
                    builder.Append(__x____x__xx_xxx_xx__x_);
                }
                else
                {
                    builder.Append(_xx_x_x__x_x__xxxx__xx);
                }
            }

            if (current.___xx____x__xx_____x__x_ && !previous.___xx____x__xx_____x__x_)
            {
                if (isSpace && next != null && previous.___xx____x__xx_____x__x_ == next.___xx____x__xx_____x__x_)
                {
                    current.___xx____x__xx_____x__x_ = previous.___xx____x__xx_____x__x_;
                }
                else if (current.___xx____x__xx_____x__x_)
                {
                    builder.Append(_x_____xx__x__xx__x__x__);
                }
                else
                {
                    builder.Append(_xxxx___x______x__x_xx);
                }
            }

            if (current.____xxx__x_xxx__x_x____x && !previous.____xxx__x_xxx__x_x____x)
            {
                if (isSpace && next != null && previous.____xxx__x_xxx__x_x____x == next.____xxx__x_xxx__x_x____x)
                {
                    current.____xxx__x_xxx__x_x____x = previous.____xxx__x_xxx__x_x____x;
                }
                else if (current.____xxx__x_xxx__x_x____x)
                {
                    builder.Append(__x____xxxx_x____x_xxx_x);
                }
                else
                {
                    builder.Append(__xxxx_xxx__x__x__xxxx_x);
                }
            }

            // Opening for the two gated flags uses the same gate as their closing but leaves out
            // the closing blank item, since nothing follows it.
            if (!isSpace)
            {
                if (current.__x____x_xx_xxxx_x__xx_x.HasValue || current._x__xxxx__x__x_____x__xx)
                {
                    if (current.___x_xx___x__x_x__x_xx_ && !previous.___x_xx___x__x_x__x_xx_)
                    {
                        builder.Append(____xxx____xxx_xx_xx__x_);
                    }
                }
            }

            if (!isSpace)
            {
                if (current.__x____x_xx_xxxx_x__xx_x.HasValue || current._x__xxxx__x__x_____x__xx)
                {
                    if (current.__x___x__xxx___xx_xxxx__ && !previous.__x___x__xxx___xx_xxxx__)
                    {
                        builder.Append(_____xx___x_x_____x__xx);
                    }
                }
            }

            // Opening font, highlight, colour, tag and link write only a literal; each span's
            // value is written later, when it closes.
            if (current.__xxx___xx__xxx_xx_xxx__ != previousFont && current.__xxx___xx__xxx_xx_xxx__ != null)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("p*", "Q!øÞ\u009C`°Kó\u0096:"));
            }

            if (current._x___xxxxx__x_x____x__ != previousHighlight && current._x___xxxxx__x_x____x__ != SKColor.Empty)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("\u001eP", ""));
            }

            if (current.____xxxxx_x__xxx_x_xx_x_ != previousColor && current.____xxxxx_x__xxx_x_xx_x_ != SKColor.Empty)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_(".`", ""));
            }

            if (current._xx__x_x_xxxxx__x_____ != previousTag && current._xx__x_x_xxxxx__x_____ != null)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("~0", ""));
            }

            // A new non-empty link target opens with '['. A change from one link straight to
            // another closes the first above and opens the second here.
            if (current.___xxxx___xx_x_xx__xx_ != previousLink && !string.IsNullOrEmpty(current.___xxxx___xx_x_xx__xx_))
            {
                builder.Append('[');
            }

            if (current.__xx_x____x_xxx__x____x_ && !previous.__xx_x____x_xxx__x____x_)
            {
                builder.Append(_x_x__x__x___xxxxx__xx);
            }

            if (current._x_x_xxxx_____xx__xx_ && !previous._x_x_xxxx_____xx__xx_)
            {
                builder.Append(current._xx__xx__xxxxx__xx_xx);
            }

            // An embedded item is written in one of two forms, chosen by whether its text starts
            // with a fixed prefix.
            if (current._xx___x_x_xxxx_xxxx___xx)
            {
                if (current._____x__xx____xxxxx_x_xx.Value.___x___xxx__xx___xx__x__.StartsWith(_x_xx_x_x_x__x_x___x__._xxxx__x_x_x__x__x____x))
                {
                    // The text is parsed as a formula, and an empty expression writes nothing at
                    // all.
                    _xxxx___xx__x_x_x___xx formula = _xxxx___xx__x_x_x___xx.__xx_x___x__x_xxx_x_xx__(current._____x__xx____xxxxx_x_xx.Value.___x___xxx__xx___xx__x__);
                    if (formula.Expression.Length > 0)
                    {
                        builder.Append(_x_xxx_x_x___x____xxxx_("£ª", "GKJª\"ï") + formula.Expression + _x_xxx_x_x___x____xxxx_("\u0099à", ""));
                    }
                }
                else
                {
                    // Any other embedded item is written as its two fields between three literals.
                    builder.Append(_x_xxx_x_x___x____xxxx_("¿þ", "{Ü¡¤1") + current._____x__xx____xxxxx_x_xx.Value._xxx__x__x_xxx____xxxx_x + _x_xxx_x_x___x____xxxx_("\u0082Î", "\u00A0Q\u009BR^Ûój¬\u008CQT") + current._____x__xx____xxxxx_x_xx.Value.___x___xxx__xx___xx__x__ + _x_xxx_x_x___x____xxxx_("H", "ÌÒ\u0080A\u001DïqÞo\u0005î,Ñ?m"));
                }
            }

            if (current._x_x___xx__xx____xxxx_x_)
            {
                builder.Append(current._xxx_x_x__x_xxx__xxxxx__);
            }

            if (current._x____xx__xxxx_x_xx__x_x)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("\u0082§¾í", "£6â\u0002-\u008Cuf/è¤N\u0099"));
            }

            if (current._x_xxx_x_x_x___xxx____xx)
            {
                builder.Append(__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_);
            }

            if (current.__xx_xxxx___xxxxx___xx__)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("\u00ad\u00aa\u00a3", "Lì\u0084Â\u0004·õÓ"));
            }

            if (current.___xx__x_xxx___xxxx_x___)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("", "\r;âÍ"));
            }

            if (current.__x_x_______x__x___x_x__)
            {
                builder.Append(_x_xxx_x_x___x____xxxx_("\u0012\u0019à", ""));
            }

            // A backslash is written only when the other flag is off.
            if (current.__xx_x_xx__x_____x____ && !current.__xx_x____x_xxx__x____x_)
            {
                builder.Append('\\');
            }

            // The item's code value is written after all markers that open on this item.
            if (current.__x____x_xx_xxxx_x__xx_x.HasValue)
            {
                builder.Append(current.__x____x_xx_xxxx_x__xx_x!.Value);
            }

            // Positions are taken after the item's own text is written, so each points just past
            // it. A later item of the same kind overwrites an earlier one, so the last one wins.
            if (current._x__xxxx__x__x_____x__xx)
            {
                switch (current._xxx___x__xx___xxx__x)
                {
                    case _xxxxxx__xx_x_xxx__xxx__._x_xxx_xx__xx___xx_x_x:
                        firstPosition = builder.Length;
                        break;
                    case _xxxxxx__xx_x_xxx__xxx__.__xxxx_xx_xxx_xxxxxx___x:
                        secondPosition = builder.Length;
                        break;
                    case _xxxxxx__xx_x_xxx__xxx__._x___xxx_x__xxxxxx____xx:
                        thirdPosition = builder.Length;
                        break;
                }
            }

            // Saved only after both closing and opening are done, so the next item compares
            // against this item's final state, including any change from space bridging.
            previousLink = current.___xxxx___xx_x_xx__xx_;
            previousTag = current._xx__x_x_xxxxx__x_____;
            previousFont = current.__xxx___xx__xxx_xx_xxx__;
            previousColor = current.____xxxxx_x__xxx_x_xx_x_;
            previousHighlight = current._x___xxxxx__x_x____x__;
            previous = current;
        }

        return builder.ToString();
    }

    /// <summary>
    /// Turns a stored literal into text by XOR of each character with a mask from the key. Because
    /// XOR undoes itself, running the result through again with the same key gives back the input.
    /// The key must have at least four characters, or indexing throws IndexOutOfRangeException.
    /// </summary>
    private static string _x_xxx_x_x___x____xxxx_(string text, string key)
    {
        // Seed is the sum of the first four key characters, wrapped to 16 bits by the char cast.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            // % binds tighter than ^, so the mask is (seed + 7i) mod 255. With a seed of 300,
            // position 0 uses 45 and position 1 uses 52.
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }

        return new string(chars);
    }

    /// <summary>
    /// Finds the first and last paragraphs that have the flag, and the index of the first or last
    /// flagged item within them. If no paragraph has the flag, the null-forgiving dereference
    /// throws NullReferenceException. A found paragraph with no flagged item gives an index of -1.
    /// </summary>
    private void _xxxxx__x_x__xx__x__x__(
        List<_xx___x__x_xx_xx___x__x_> paragraphs
      , out _xx___x__x_xx_xx___x__x_? firstParagraph
      , out _xx___x__x_xx_xx___x__x_? lastParagraph
      , out int firstIndex
      , out int lastIndex
    )
    {
        firstParagraph = paragraphs.FirstOrDefault(paragraph => paragraph.___xx_xx_xxxx_xx_xxxx_x);
        firstIndex = firstParagraph!.___x_x____xx___xx____x_.FindIndex(line => line._x__xxxx__x__x_____x__xx);
        lastParagraph = paragraphs.LastOrDefault(paragraph => paragraph.___xx_xx_xxxx_xx_xxxx_x);
        lastIndex = lastParagraph!.___x_x____xx___xx____x_.FindLastIndex(line => line._x__xxxx__x__x_____x__xx);
    }

    /// <summary>
    /// Builds a new paragraph list. Each flagged paragraph becomes a fresh paragraph with the same
    /// number and settings built from its own. All list items, across all paragraphs, are gathered
    /// into the first fresh paragraph that gets one. Other items and whole unflagged paragraphs are
    /// kept only while the running list-item count is 0 or exactly 3.
    /// </summary>
    private List<_xx___x__x_xx_xx___x__x_> _xxx_x__xx_xx_x_x_____xx(List<_xx___x__x_xx_xx___x__x_> paragraphs)
    {
        List<_xx___x__x_xx_xx___x__x_> result = new List<_xx___x__x_xx_xx___x__x_>();
        // Counts list items over the whole input and is never reset between paragraphs.
        int listCount = 0;
        _xx___x__x_xx_xx___x__x_ listParagraph = null!;

        foreach (_xx___x__x_xx_xx___x__x_ paragraph in paragraphs)
        {
            if (paragraph.___xx_xx_xxxx_xx_xxxx_x)
            {
                _xx___x__x_xx_xx___x__x_ merged = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(paragraph.___x_xx_xx___x___x__xxx), paragraph.__x___xx_____xx_____xxx_);
                foreach (_xx__xx_xxxx__xxx_xxx__x line in paragraph.___x_x____xx___xx____x_)
                {
                    if (line._x__xxxx__x__x_____x__xx)
                    {
                        listCount++;
                        // Null while no list paragraph exists, which is true only while listCount
                        // is below 1. From the second list item on, it is the first list item
                        // already gathered.
                        _xx__xx_xxxx__xxx_xxx__x firstListLine = (listParagraph == null ? null : listParagraph.___x_x____xx___xx____x_.FirstOrDefault(other => other._x__xxxx__x__x_____x__xx))!;
                        if (listCount == 1)
                        {
                            listParagraph = merged;
                            merged.__xxxxxxx_______x_xx(line);
                        }
                        else
                        {
                            // Each later list item is handed the first gathered list item before
                            // it joins that paragraph.
                            line._xxx____x____xxx___x__x(firstListLine);
                            listParagraph.__xxxxxxx_______x_xx(line);
                        }
                    }
                    else if (listCount == 0 || listCount == 3)
                    {
                        if (listCount == 0)
                        {
                            merged.__xxxxxxx_______x_xx(line);
                        }
                        else if (!line.__x_x_______x__x___x_x__)
                        {
                            listParagraph.__xxxxxxx_______x_xx(line);
                        }
                    }
                }

                // Paragraphs left empty after list items moved out are not added.
                if (merged.___x_x____xx___xx____x_.Count > 0)
                {
                    // The heading test reads the first input paragraph's level, not the current
                    // paragraph's.
                    _x___xxx_xx__xxxx___x_ heading = paragraphs[0].___x_xx_xx___x___x__xxx._____x_______xx_____xxx;
                    bool hasHeading = (int)heading != 0 && heading != _x___xxx_xx__xxxx___x_._xx_xxxxx__x__x__xxx_x_x;
                    bool startsWithList = merged.___x_x____xx___xx____x_.First()._x__xxxx__x__x_____x__xx;
                    // Only when result is still empty, the heading exists, the paragraph starts
                    // with a list item and has its flag set, is its level changed to the fixed
                    // value.
                    if (hasHeading && startsWithList && merged._xxxx__x___x__x___x__x__ && result.Count == 0)
                    {
                        merged.___x_xx_xx___x___x__xxx._____x_______xx_____xxx = _x___xxx_xx__xxxx___x_._x_x___x_xx_x___xxxx;
                    }

                    result.Add(merged);
                }
            }
            else if (listCount == 0 || listCount == 3)
            {
                _xx___x__x_xx_xx___x__x_ copy = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(paragraph.___x_xx_xx___x___x__xxx), paragraph.__x___xx_____xx_____xxx_);
                result.Add(copy);
                // Items are added to the copy only after the copy is already in the result list.
                copy._xx__xxx___xx__x_xxx_xx_(0, paragraph.___x_x____xx___xx____x_);
            }
        }

        // An odd number of paragraphs holding a fence item means one is left open. A closing
        // paragraph holding one blank fence item is added, numbered one past the last result
        // paragraph. Result must be non-empty here, or Last throws.
        if (paragraphs.Count(paragraph => paragraph.___x_x____xx___xx____x_.Any(line => line.__x_x_______x__x___x_x__)) % 2 != 0)
        {
            _xx___x__x_xx_xx___x__x_ closing = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(), result.Last().__x___xx_____xx_____xxx_ + 1);
            _xx__xx_xxxx__xxx_xxx__x fence = new _xx__xx_xxxx__xxx_xxx__x(null, false);
            fence.__x_x_______x__x___x_x__ = true;
            closing.__xxxxxxx_______x_xx(fence);
            result.Add(closing);
            // The helper check uses the number one past the last input paragraph. If it passes, an
            // empty paragraph numbered after the closing one is added as well.
            if (__xxx___xxx_xx___xx_x__._x___x_xx__xxx_xx_xx(__xxxxx_x_x_xxxx__xx_.___xx_x__xx_xx_xxxx_x_xx(paragraphs.Last().__x___xx_____xx_____xxx_ + 1)))
            {
                _xx___x__x_xx_xx___x__x_ trailing = new _xx___x__x_xx_xx___x__x_(new _xxxxx____xxxxx_x_x_xx_(), result.Last().__x___xx_____xx_____xxx_ + 1);
                result.Add(trailing);
            }
        }

        return result;
    }
}
