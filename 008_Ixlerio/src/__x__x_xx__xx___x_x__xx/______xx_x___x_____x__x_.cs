/*
 * Turns a paragraph of formatted runs into marked-up text, and rearranges lists of paragraphs
 * around marker runs. The renderer walks the runs, looking one run back and one run ahead. It
 * writes opening and closing text wherever a run property switches on or off. It also reports
 * where in the output up to three kinds of marker run ended. The list methods find the first and
 * last flagged paragraphs, gather everything from the first marker to the third into one
 * paragraph, or copy out the span from the first flagged paragraph through the third marker. The
 * renderer can switch flags on the run objects it visits.
 */
namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    using System.Text;
    using Ixlerio._xxxxxx_xxxxx_xx_xx;
    using WelreLio;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Web;
    using CSharpMath;
    using CSharpMath.SkiaSharp;
    using Newtonsoft.Json;
    using ReverseMarkdown;
    using SkiaSharp;
    using System.Runtime.CompilerServices;

    public partial class ______xx_x___x_____x__x_
    {
        /// <summary>
        /// Every fixed piece of text this class writes comes from passing a literal and its key
        /// through EncodedStringTable.Decode; the literals are only meaningful after that call.
        /// </summary>
        private static string __x__x_xx_x___xxxxx__xxx(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Renders one paragraph: a prefix built from the paragraph's settings, then each run with
        /// markers where run properties change. Each out value is set to the output length right
        /// after a marker run of the matching kind. It stays null when no such run occurs, and if
        /// several runs of one kind occur, the last one wins.
        /// </summary>
        private string ___x__xx___x______x_x__(_x___x____x_x_x_xx___xx _x__xxxxx__x_x_xxxx_, out int? __xxx__xx_x__________x__, out int? _xxxx___xx__x_xxxxx_xxxx, out int? _xx____x_xxxxxxxxx_xx__x)
        {
            // The language requires out parameters to be assigned on every path, so they start as
            // null and are only overwritten in the marker switch near the end of the loop.
            __xxx__xx_x__________x__ = null;
            _xxxx___xx__x_xxxxx_xxxx = null;
            _xx____x_xxxxxxxxx_xx__x = null;

            var builder = new StringBuilder();

            _ = _x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x.__x___xx_xx_x__x____xx;
            // One fixed piece is repeated once per unit of this count; zero or a negative count
            // adds nothing.
            if (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x != 0)
            {
                for (int count = 0; count < _x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._xxxxx__x___xxx_x_x__x; count++)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("ÙÎ", "ù%\"¦\u0093p\u0086î|ÒB¼."));
                }
            }

            // Two values are excluded, the enum default and one specific member; any other value
            // is turned into text by the static helper.
            if (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._x__xxxxx_xxxx__xxx___x != _x__xxxxxx___xxxx___xxxx.Default && _x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._x__xxxxx_xxxx__xxx___x != ____x_xxxx_xx_xx_x_x_xx._x__xxx_xx_x__x_xx_xx_)
            {
                builder.Append(_xx____x__x_x_x___x_x_x_._x___x__x_x__xxx_xx_xxxx(_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._x__xxxxx_xxxx__xxx___x));
            }

            // One tab per unit; new string throws ArgumentOutOfRangeException on a negative count,
            // so this value is expected to be zero or more.
            if (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x.__xx__x_____x_xxxx_x != 0)
            {
                builder.Append(new string('\t', _x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x.__xx__x_____x_xxxx_x));
            }

            // The level is written as that many '#' characters plus one space, e.g. a level of 3
            // gives "### "; zero and the one excluded member write nothing.
            if ((int)_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ != 0 && _x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___ != _x__x____xx__x____xx__x.____x__x__x_xxxxxx_xx_xx)
            {
                builder.Append(new string('#', (int)_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._xxxxx____xx_xx__x___));
                builder.Append(' ');
            }

            if (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._x_xxxxx_____xx_xx__xx__)
            {
                builder.Append(__x__x_xx_x___xxxxx__xxx("mn", "Â\u0081Þ$åò"));
            }

            // Only two enum members write anything; any other member leaves the prefix unchanged
            // even when the flag is set.
            if (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x.__xx_x__x___xx_xxx__xxx)
            {
                switch (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x._x_xx_xxxx_x__x_xx_)
                {
                    case ___xxxx__xxx_xx_x___._xxx_xx___xxx_x_xx_xxxxx:
                        {
                            builder.Append(__x__x_xx_x___xxxxx__xxx("úø", " ]6\u001EM×Ç"));
                            break;
                        }

                    case ___xxxx__xxx_xx_x___.__xxxxx_xx_xxx_xx_xx__x_:
                        {
                            builder.Append(__x__x_xx_x___xxxxx__xxx("*.", "±\u0006»\u0093gM)Í\u0006ËÌåùåyq\u000B¥"));
                            break;
                        }
                }
            }

            if (_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x.____x_x__x___xx_xxxx___x)
            {
                builder.Append($"{_x__xxxxx__x_x_xxxx_.__xxxxxx_x_xxxxxx_x__x_x.__x__x_xx__xx__xx__xx_x}{__x__x_xx_x___xxxxx__xxx("ÊË", "")}");
            }

            // These hold the previous run's link, colours, font and style, so each marker is
            // written only when the value changes and not on every run; Empty and null mean
            // nothing is active.
            var previousLink = "";
            var previousColor = SKColor.Empty;
            var previousFill = SKColor.Empty;
            string previousFont = null;
            string previousStyle = null;
            char? character = default;
            // A blank run with no character and every flag off acts as the previous run before the
            // first real run, so the first run opens all it has and closes nothing.
            var previous = new _x___x__x__xxx_xxxx__x_x(character, false);

            // The loop runs one step past the last run and uses a blank run as current there.
            // Every property still on in the last real run therefore sees a change and gets its
            // closing text; without that extra step, spans open at the end would never be closed.
            for (int index = 0; index < _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx.Count + 1; index++)
            {
                _x___x__x__xxx_xxxx__x_x current;

                if (index == _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx.Count)
                {
                    character = default;
                    current = new _x___x__x__xxx_xxxx__x_x(character, false);
                }
                else
                {
                    current = _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx[index];
                }

                character = current.___xxxx_____x_xx_xx__xx;

                // A run counts as a space only when its character is present and equals 32; runs
                // without a character, such as marker runs or the blank end run, are never spaces.
                var code = character.HasValue ? new int? ((int)character.GetValueOrDefault()) : default;
                var space = 32;
                var isSpace = code.GetValueOrDefault() == space & code.HasValue;

                _x___x__x__xxx_xxxx__x_x next;
                // The lookahead is null for the last real run and for the blank end run, which
                // turns off the space bridging below at the end of the paragraph.
                if (index < _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx.Count - 1)
                {
                    next = _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx[index + 1];
                }
                else
                {
                    next = null;
                }

                // Closing text comes first, in the reverse order of the opening text further down,
                // so the innermost property closes first and the markers stay nested; this
                // property opens last and so closes first.
                if (!current.____xxxx_xxx______xx____ && previous.____xxxx_xxx______xx____)
                {
                    builder.Append(previous.____x_xxxxx_x__x___x_x_);
                }

                if (!current._x_xxx_x__x______xx_____ && previous._x_xxx_x__x______xx_____)
                {
                    builder.Append(_xxx___x_xx_xxxxx_xx____);
                }

                // A link change closes the old link with fixed text, the previous run's link value
                // and another fixed piece; an empty link counts as no link.
                if (current.__x_____xx__xxx_xxx__xx != previousLink && !string.IsNullOrEmpty(previousLink))
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("Ñ»", "") + previous.__x_____xx__xxx_xxx__xx + __x__x_xx_x___xxxxx__xxx("£", ""));
                }

                // Style, fill, colour and font are compared by value with the previous run. A
                // switch from one non-empty value to another closes the old value here and opens
                // the new one further down in the same step.
                if (current.__________xxx_xxx__xxx__ != previousStyle && previousStyle != null)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("ª¿íÑÕßßüê©¹³\u0090Æ\u0081\u0090{m5", "$Ò4eò") + previousStyle + __x__x_xx_x___xxxxx__xxx("ÃÁÕ\u008BÇ", "\u0008?NL\u0088dDÃ£Îç"));
                }

                if (current._xxxxxx___x_xxxxx_xxx_x_ != previousFill && previousFill != SKColor.Empty)
                {
                    // The colour is turned into text by a WelreLio helper and written between two
                    // fixed pieces.
                    builder.Append(__x__x_xx_x___xxxxx__xxx("\u0096\u009BÉµ±£³àÆ\u0089\u0093\u009Ajo}yhJO\u001FZ/+!'f", "^i8¬'Ô>ï\nË<") + WelreLio.___xx______x___xx_xxx_x_._xx__x__xxxxx__xxx_x__.____x_x_x__xxx_xx___xxx_(previousFill) + __x__x_xx_x___xxxxx__xxx("·µ\u0099×\u008B", "Ii\u008DU"));
                }

                if (current._xx_xx__xx_x_____x__xx != previousColor && previousColor != SKColor.Empty)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("", "`²\u0002\u0017m") + WelreLio.___xx______x___xx_xxx_x_._xx__x__xxxxx__xxx_x__.____x_x_x__xxx_xx___xxx_(previousColor) + __x__x_xx_x___xxxxx__xxx("BNT\u0008F", "h\u009CK\u0010ï£e¡"));
                }

                if (current.____xxx______xxxxx_x____ != previousFont && previousFont != null)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("u~.\u0010\u0012\u001E\u001C½¥èúò×\u0087×ÙÒ¯¡\u00ADá", "") + previousFont + __x__x_xx_x___xxxxx__xxx("ÿÍÑ\u008FÃ", ">Ë\u0005Îã"));
                }

                // These two properties are never closed on a space run. The close waits for a run
                // that has a character, is a marker run, or is the blank end run, so spaces that
                // follow a span are written inside it.
                if (!isSpace)
                {
                    if (current.___xxxx_____x_xx_xx__xx.HasValue || current._x___x_xxx_xx_xxxxxxx__x || index == _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx.Count)
                    {
                        if (!current.___xx____x_xxxxxxxxxxxx && previous.___xx____x_xxxxxxxxxxxx)
                        {
                            builder.Append(_x_xx_xxx_xx_xx__x_xxxxx);
                        }
                    }
                }

                if (!isSpace)
                {
                    if (current.___xxxx_____x_xx_xx__xx.HasValue || current._x___x_xxx_xx_xxxxxxx__x || index == _x__xxxxx__x_x_xxxx_._xx__x_x_xx_xxxxx__xxxxx.Count)
                    {
                        if (!current._xxxxxxxx_x___x_xx_xx___ && previous._xxxxxxxx_x___x_xx_xx___)
                        {
                            builder.Append(_xx_x_xxxx___xxx__x__x_);
                        }
                    }
                }

                // For these four properties, a space between two runs that both have the property
                // does not break the span. The space run takes the property over and nothing is
                // written, so the next run sees no change. E.g. A and B formatted with an
                // unformatted space between them: the flag is copied onto the space, and one span
                // covers A, the space and B.
                if (!current._xxxx_x_x_xx___xxx_x_x && previous._xxxx_x_x_xx___xxx_x_x)
                {
                    if (isSpace && next != null && previous._xxxx_x_x_xx___xxx_x_x == next._xxxx_x_x_xx___xxx_x_x)
                    {
                        // This writes into the run object held in the paragraph's list, so the
                        // change persists after rendering.
                        current._xxxx_x_x_xx___xxx_x_x = previous._xxxx_x_x_xx___xxx_x_x;
                    }
                    else if (current._xxxx_x_x_xx___xxx_x_x)
                    {
                        builder.Append(_xx__x_x_xxx_x__xxxx_xxx);
                    }
                    else
                    {
                        builder.Append(___x_xxx__xx__x_xx__x_x_);
                    }
                }

                if (!current.__xx_____xx____xxxxx__x_ && previous.__xx_____xx____xxxxx__x_)
                {
                    if (isSpace && next != null && previous.__xx_____xx____xxxxx__x_ == next.__xx_____xx____xxxxx__x_)
                    {
                        current.__xx_____xx____xxxxx__x_ = previous.__xx_____xx____xxxxx__x_;
                    }
                    else if (current.__xx_____xx____xxxxx__x_)
                    {
                        builder.Append(_x_xx_x_x_x_xx_xxx_);
                    }
                    else
                    {
                        builder.Append(__xxxx____x__xx_xx_xxx);
                    }
                }

                if (!current.__xx_xxxxx_____xx__x__ && previous.__xx_xxxxx_____xx__x__)
                {
                    if (isSpace && next != null && previous.__xx_xxxxx_____xx__x__ == next.__xx_xxxxx_____xx__x__)
                    {
                        current.__xx_xxxxx_____xx__x__ = previous.__xx_xxxxx_____xx__x__;
                    }
                    else if (__xx_x_xxxxxx_xx_xx___xx._x____x__xx_x__x_x_x___)
                    {
                        builder.Append(__xx_x_x___x_____xxxxxx);
                    }
                    else
                    {
                        builder.Append(_xx_x_xx__xxxx_x);
                    }
                }

                // This property writes the same text to open and to close.
                if (!current._x____xxxxx___x_xxx____x && previous._x____xxxxx___x_xxx____x)
                {
                    if (isSpace && next != null && previous._x____xxxxx___x_xxx____x == next._x____xxxxx___x_xxx____x)
                    {
                        current._x____xxxxx___x_xxx____x = previous._x____xxxxx___x_xxx____x;
                    }
                    else
                    {
                        builder.Append(_x_x__x___xxxxxx_x_x_xxx);
                    }
                }

                // Opening uses the same bridging test. Because previous is off here, the test
                // passes only when next is off too, and the flag is then cleared, so a formatted
                // lone space between unformatted runs opens nothing.
                if (current._x____xxxxx___x_xxx____x && !previous._x____xxxxx___x_xxx____x)
                {
                    if (isSpace && next != null && previous._x____xxxxx___x_xxx____x == next._x____xxxxx___x_xxx____x)
                    {
                        current._x____xxxxx___x_xxx____x = previous._x____xxxxx___x_xxx____x;
                    }
                    else
                    {
                        builder.Append(_x_x__x___xxxxxx_x_x_xxx);
                    }
                }

                if (current.__xx_xxxxx_____xx__x__ && !previous.__xx_xxxxx_____xx__x__)
                {
                    if (isSpace && next != null && previous.__xx_xxxxx_____xx__x__ == next.__xx_xxxxx_____xx__x__)
                    {
                        current.__xx_xxxxx_____xx__x__ = previous.__xx_xxxxx_____xx__x__;
                    }
                    else if (__xx_x_xxxxxx_xx_xx___xx._x____x__xx_x__x_x_x___)
                    {
                        builder.Append(__xx_x_x___x_____xxxxxx);
                    }
                    else
                    {
                        builder.Append(_xx_x_xx__xxxx_x);
                    }
                }

                if (current.__xx_____xx____xxxxx__x_ && !previous.__xx_____xx____xxxxx__x_)
                {
                    if (isSpace && next != null && previous.__xx_____xx____xxxxx__x_ == next.__xx_____xx____xxxxx__x_)
                    {
                        current.__xx_____xx____xxxxx__x_ = previous.__xx_____xx____xxxxx__x_;
                    }
                    else if (current.__xx_____xx____xxxxx__x_)
                    {
                        builder.Append(_x_xx_x_x_x_xx_xxx_);
                    }
                    else
                    {
                        builder.Append(__xxxx____x__xx_xx_xxx);
                    }
                }

                if (current._xxxx_x_x_xx___xxx_x_x && !previous._xxxx_x_x_xx___xxx_x_x)
                {
                    if (isSpace && next != null && previous._xxxx_x_x_xx___xxx_x_x == next._xxxx_x_x_xx___xxx_x_x)
                    {
                        current._xxxx_x_x_xx___xxx_x_x = previous._xxxx_x_x_xx___xxx_x_x;
                    }
                    else if (current._xxxx_x_x_xx___xxx_x_x)
                    {
                        builder.Append(_xx__x_x_xxx_x__xxxx_xxx);
                    }
                    else
                    {
                        builder.Append(___x_xxx__xx__x_xx__x_x_);
                    }
                }

                // Like their closing above, these two properties are not opened on a space run.
                if (!isSpace)
                {
                    if (current.___xxxx_____x_xx_xx__xx.HasValue || current._x___x_xxx_xx_xxxxxxx__x)
                    {
                        if (current._xxxxxxxx_x___x_xx_xx___ && !previous._xxxxxxxx_x___x_xx_xx___)
                        {
                            builder.Append(_xx_x_xxxx___xxx__x__x_);
                        }
                    }
                }

                if (!isSpace)
                {
                    if (current.___xxxx_____x_xx_xx__xx.HasValue || current._x___x_xxx_xx_xxxxxxx__x)
                    {
                        if (current.___xx____x_xxxxxxxxxxxx && !previous.___xx____x_xxxxxxxxxxxx)
                        {
                            builder.Append(_x_xx_xxx_xx_xx__x_xxxxx);
                        }
                    }
                }

                // Font, colour, fill, style and link open in the reverse of their closing order.
                // Opening writes only fixed text; the value itself is written when the span
                // closes.
                if (current.____xxx______xxxxx_x____ != previousFont && current.____xxx______xxxxx_x____ != null)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("Â{", ""));
                }

                if (current._xx_xx__xx_x_____x__xx != previousColor && current._xx_xx__xx_x_____x__xx != SKColor.Empty)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("÷¯", "Í%ôåu\u009Cá"));
                }

                if (current._xxxxxx___x_xxxxx_xxx_x_ != previousFill && current._xxxxxx___x_xxxxx_xxx_x_ != SKColor.Empty)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("¸ò", ""));
                }

                if (current.__________xxx_xxx__xxx__ != previousStyle && current.__________xxx_xxx__xxx__ != null)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("\nL", ""));
                }

                if (current.__x_____xx__xxx_xxx__xx != previousLink && !string.IsNullOrEmpty(current.__x_____xx__xxx_xxx__xx))
                {
                    builder.Append('[');
                }

                // The same stored text both opens and closes this property.
                if (current._x_xxx_x__x______xx_____ && !previous._x_xxx_x__x______xx_____)
                {
                    builder.Append(_xxx___x_xx_xxxxx_xx____);
                }

                // The run's own stored text opens this property, and the previous run's stored
                // text closes it in the closing step above.
                if (current.____xxxx_xxx______xx____ && !previous.____xxxx_xxx______xx____)
                {
                    builder.Append(current.____x_xxxxx_x__x___x_x_);
                }

                // The nullable value must be present, because .Value throws
                // InvalidOperationException when it is empty. If its text starts with the fixed
                // prefix, the text is converted and the expression is wrapped in fixed pieces, or
                // skipped when it is empty. Otherwise two of its fields are written between fixed
                // pieces.
                if (current._____xxx_x____x_xxxx__)
                {
                    switch (current._____xx___x_xxx_x_xxxx_.Value._x__x_xxx_xx__x_xx_xx_xx.StartsWith(____x_xxx_x__xx_xxxxx__._x_x_xx__xxxx_xxxxx__xx))
                    {
                        case true:
                            {
                                var formula = _xx_x_x__x_xxxx_____xx_x._xxx__xx__xx_xx_x_x_x__x(current._____xx___x_xxx_x_xxxx_.Value._x__x_xxx_xx__x_xx_xx_xx);
                                if (formula.Expression.Length > 0)
                                {
                                    builder.Append(__x__x_xx_x___xxxxx__xxx("mt", "áà\"dgKR\u0004oÌ\u0090D") + formula.Expression + __x__x_xx_x___xxxxx__xxx("åì", "5j\u0014\u000E·ñ¦ø"));
                                }

                                break;
                            }
                        default:
                            {
                                builder.Append(__x__x_xx_x___xxxxx__xxx("õ\u0080", "") + current._____xx___x_xxx_x_xxxx_.Value.__xxx_xx_x__x_xxxxxxxx__ + __x__x_xx_x___xxxxx__xxx("çé", "ñ¨i¶ò¬\u0008n÷") + current._____xx___x_xxx_x_xxxx_.Value._x__x_xxx_xx__x_xx_xx_xx + __x__x_xx_x___xxxxx__xxx("¶", "g3|\u00882\n6?"));
                                break;
                            }
                    }
                }

                if (current.____xx___x_x__xx_xxx_xx_)
                {
                    builder.Append(current.____x_xx___xx_xxxx__x);
                }

                if (current._x_xx__x_x_____xxx__x_x)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("^\u000B\u0002I", "\u0091ºê+|\u008A´¾§"));
                }

                if (current._xx__x_x_xxxxxxx__x_____)
                {
                    builder.Append(_xx____x__x_x_x___x_x_x_.____xx_x__x_xx_x_x_xx_x_);
                }

                if (current._xxx_x_xxx___xxx_xxxx_x)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("cxq", "ü!\u0017\u00197fÕ¯·æ(?Æ_¤"));
                }

                if (current.___xx_x_x_x_x__x_x_x____)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("}zsHA^W¬¥¢", ""));
                }

                if (current.__xxxxxx_x__xxxx_x__x_)
                {
                    builder.Append(__x__x_xx_x___xxxxx__xxx("IPW", "&(ùàBÎâª-"));
                }

                // A backslash goes before the character when this flag is set, unless the run also
                // has _x_xxx_x__x______xx_____ set.
                if (current._x___xxxxxxxx___x__x__ && !current._x_xxx_x__x______xx_____)
                {
                    builder.Append('\\');
                }

                // The character is written after all opening text for this run; text that closes
                // after it only appears on a later step.
                if (current.___xxxx_____x_xx_xx__xx.HasValue)
                {
                    builder.Append(current.___xxxx_____x_xx_xx__xx);
                }

                // Records the output length at this point, which is the offset just after
                // everything written for this marker run; only three enum members are tracked, and
                // others are ignored.
                if (current._x___x_xxx_xx_xxxxxxx__x)
                {
                    switch (current._x_x_x___xx_xxxxx_x_x_)
                    {
                        case _xx_x_____x_xxxx____x__x.__xxxxxx__xx_xxxx__xx_:
                            {
                                __xxx__xx_x__________x__ = builder.Length;
                                break;
                            }

                        case _xx_x_____x_xxxx____x__x.____xx__x_x_xx__x_____:
                            {
                                _xxxx___xx__x_xxxxx_xxxx = builder.Length;
                                break;
                            }

                        case _xx_x_____x_xxxx____x__x._xx_____xx__xxxx__x____x:
                            {
                                _xx____x_xxxxxxxxx_xx__x = builder.Length;
                                break;
                            }
                    }
                }

                // State is saved after writing, so every comparison in the next step is against
                // this run, including any flags copied onto it by bridging.
                previousLink = current.__x_____xx__xxx_xxx__xx;
                previousStyle = current.__________xxx_xxx__xxx__;
                previousFont = current.____xxx______xxxxx_x____;
                previousFill = current._xxxxxx___x_xxxxx_xxx_x_;
                previousColor = current._xx_xx__xx_x_____x__xx;
                previous = current;
            }

            return builder.ToString();
        }

        /// <summary>
        /// Finds the first and last flagged paragraphs, the index of the first marker run in the
        /// first one, and the index of the last marker run in the last one. With no flagged
        /// paragraph, FirstOrDefault gives null and the next line throws NullReferenceException.
        /// FindIndex and FindLastIndex give -1 when there is no marker run. With one flagged
        /// paragraph, both paragraph outputs are the same one.
        /// </summary>
        private void __x____xxxxx_x__xxx_x__(List<_x___x____x_x_x_xx___xx> _____xxx_x__x__xxx___, out _x___x____x_x_x_xx___xx __x__xxxx__x___x___xxx__, out _x___x____x_x_x_xx___xx __x__x_xxx_x_x__xxx__, out int ___x_x__x__x_x_xx_x__xxx, out int ___x__xxxxxx__x__xxxx_x_)
        {
            __x__xxxx__x___x___xxx__ = _____xxx_x__x__xxx___.FirstOrDefault(_xxx___xx_x_x____xx____x => _xxx___xx_x_x____xx____x._x_x_x_x___x_x___xxxx);
            ___x_x__x__x_x_xx_x__xxx = __x__xxxx__x___x___xxx__._xx__x_x_xx_xxxxx__xxxxx.FindIndex(__x_________x_xxxxxx__ => __x_________x_xxxxxx__._x___x_xxx_xx_xxxxxxx__x);
            __x__x_xxx_x_x__xxx__ = _____xxx_x__x__xxx___.LastOrDefault(_xxx___xx_x_x____xx____x => _xxx___xx_x_x____xx____x._x_x_x_x___x_x___xxxx);
            ___x__xxxxxx__x__xxxx_x_ = __x__x_xxx_x_x__xxx__._xx__x_x_xx_xxxxx__xxxxx.FindLastIndex(__x_________x_xxxxxx__ => __x_________x_xxxxxx__._x___x_xxx_xx_xxxxxxx__x);
        }

        /// <summary>
        /// Builds a new paragraph list in which everything from the first marker run to the third
        /// is gathered into the paragraph holding the first marker. markerCount runs across all
        /// paragraphs, so markers spread over several paragraphs are counted together.
        /// </summary>
        private List<_x___x____x_x_x_xx___xx> _x_xx___x_x_xx_x___xxxxx(List<_x___x____x_x_x_xx___xx> __xxx__xxx__x_xxxxxxxx_x)
        {
            var result = new List<_x___x____x_x_x_xx___xx>();
            var markerCount = 0;
            _x___x____x_x_x_xx___xx markedParagraph = null;

            foreach (var paragraph in __xxx__xxx__x_xxxxxxxx_x)
            {
                if (!paragraph._x_x_x_x___x_x___xxxx)
                {
                    // Unflagged paragraphs are kept before the first marker or when the count is
                    // exactly 3; at any other count they are dropped. E.g. flagged P1 holding
                    // marker 1, plain P2, then flagged P3 holding markers 2 and 3: P2 is left out.
                    switch (markerCount is 0 or 3)
                    {
                        case true:
                            {
                                var copy = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(paragraph.__xxxxxx_x_xxxxxx_x__x_x), paragraph.__xxxxx__xx____x__xx_xxx);
                                result.Add(copy);
                                copy._x_____________x_______(0, paragraph._xx__x_x_xx_xxxxx__xxxxx);
                                break;
                            }
                    }
                }
                else
                {
                    // The copy is created up front but is added only if some run lands in it.
                    var copy = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(paragraph.__xxxxxx_x_xxxxxx_x__x_x), paragraph.__xxxxx__xx____x__xx_xxx);

                    foreach (var run in paragraph._xx__x_x_xx_xxxxx__xxxxx)
                    {
                        if (run._x___x_xxx_xx_xxxxxxx__x)
                        {
                            markerCount++;

                            // This lookup happens before the switch, so for the first marker,
                            // markedParagraph is still null or an earlier paragraph, and the
                            // result goes unused.
                            var firstMarker = markedParagraph != null ? markedParagraph._xx__x_x_xx_xxxxx__xxxxx.FirstOrDefault(__x_________x_xxxxxx__ => __x_________x_xxxxxx__._x___x_xxx_xx_xxxxxxx__x) : null;

                            switch (markerCount)
                            {
                                case 1:
                                    {
                                        // From here on, markedParagraph receives every later
                                        // marker and the runs that follow the third marker.
                                        markedParagraph = copy;

                                        copy.__xx___xxx______x_x__(run);
                                        break;
                                    }

                                default:
                                    {
                                        // Later markers get the first marker run passed through
                                        // this call and are appended to the first marker's
                                        // paragraph, not to the current copy; e.g. markers 2 and 3
                                        // found in a later paragraph end up after marker 1.
                                        run._xxx__xx___x_xx_x_____xx(firstMarker);
                                        markedParagraph.__xx___xxx______x_x__(run);
                                        break;
                                    }
                            }
                        }
                        else
                        {
                            // Non-marker runs before any marker stay in their own copy. At count 3
                            // they go to the first marker's paragraph unless they have
                            // __xxxxxx_x__xxxx_x__x_ set. At count 1, 2 or above 3 they are
                            // dropped.
                            switch (markerCount is 0 or 3)
                            {
                                case true:
                                    {
                                        if (markerCount == 0)
                                        {
                                            copy.__xx___xxx______x_x__(run);
                                        }
                                        else if (!run.__xxxxxx_x__xxxx_x__x_)
                                        {
                                            markedParagraph.__xx___xxx______x_x__(run);
                                        }

                                        break;
                                    }
                            }
                        }
                    }

                    // A copy with no runs, e.g. one whose runs all sat between markers 1 and 3, is
                    // left out.
                    if (copy._xx__x_x_xx_xxxxx__xxxxx.Count > 0)
                    {
                        result.Add(copy);
                    }
                }
            }

            // Counts source paragraphs with at least one run that has this flag. If the count is
            // odd, e.g. 3, a paragraph holding one blank run with the flag set is appended,
            // numbered one past the last result paragraph. result.Last throws when the result is
            // empty.
            if (__xxx__xxx__x_xxxxxxxx_x.Where(_x___x__x__xxxx_xxx_x__ => _x___x__x__xxxx_xxx_x__._xx__x_x_xx_xxxxx__xxxxx.Any(________xx_xxxxxx__xx => ________xx_xxxxxx__xx.__xxxxxx_x__xxxx_x__x_)).Count() % 2 != 0)
            {
                var closing = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(), result.Last().__xxxxx__xx____x__xx_xxx + 1);

                var closingRun = new _x___x__x__xxx_xxxx__x_x(default, false);

                closingRun.__xxxxxx_x__xxxx_x__x_ = true;

                closing.__xx___xxx______x_x__(closingRun);
                result.Add(closing);

                // If the static check on the source's last number plus one passes, one more empty
                // paragraph is added, numbered one past the one just added.
                if (_xx____x__x_x_x___x_x_x_._xx___x_xxx__x___xxx__x_(____x_xxxx_xx_xx_x_x_xx._x__xx_x_xx_x_____xxx_x(__xxx__xxx__x_xxxxxxxx_x.Last().__xxxxx__xx____x__xx_xxx + 1)))
                {
                    var trailing = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(), result.Last().__xxxxx__xx____x__xx_xxx + 1);

                    result.Add(trailing);
                }
            }

            return result;
        }

        /// <summary>
        /// Copies the list from the first flagged paragraph through the third marker run and stops
        /// there. Paragraphs before the first flagged one and runs before the first marker are left
        /// out, and marker runs are kept only when the optional flag is true. With fewer than three
        /// markers, everything to the end is copied.
        /// </summary>
        internal List<_x___x____x_x_x_xx___xx> ____xxx_xx___xx_x_x__xxx(List<_x___x____x_x_x_xx___xx> __x_xx_x___x_____x_xxx__, bool __xx_xxxxxx_x__x___x__ = false)
        {
            var result = new List<_x___x____x_x_x_xx___xx>();
            var markerCount = 0;

            foreach (var paragraph in __x_xx_x___x_____x_xxx__)
            {
                // Once a marker has been seen, every later paragraph is copied, flagged or not. A
                // flagged paragraph is copied even before any marker, so one without markers that
                // comes before the first marker gives an empty copy.
                if (paragraph._x_x_x_x___x_x___xxxx || markerCount != 0)
                {
                    var copy = new _x___x____x_x_x_xx___xx(new __xxx__x____x______xx__x(paragraph.__xxxxxx_x_xxxxxx_x__x_x), paragraph.__xxxxx__xx____x__xx_xxx);
                    result.Add(copy);

                    if (!paragraph._x_x_x_x___x_x___xxxx)
                    {
                        if (markerCount > 0)
                        {
                            copy._x_____________x_______(0, paragraph._xx__x_x_xx_xxxxx__xxxxx);
                        }
                        else
                        {
                            throw new Exception();
                        }
                    }
                    else
                    {
                        foreach (var run in paragraph._xx__x_x_xx_xxxxx__xxxxx)
                        {
                            if (run._x___x_xxx_xx_xxxxxxx__x)
                            {
                                markerCount++;

                                if (__xx_xxxxxx_x__x___x__)
                                {
                                    copy.__xx___xxx______x_x__(run);
                                }

                                // Returning at the third marker drops the rest of this paragraph's
                                // runs and all later paragraphs; the copy was already added, so it
                                // keeps what it had collected.
                                switch (markerCount)
                                {
                                    case 3:
                                        {
                                            return result;
                                        }

                                    default:
                                        {
                                            continue;
                                        }
                                }
                            }

                            // Runs before the first marker are skipped; continue only moves on to
                            // the next run.
                            switch (markerCount > 0)
                            {
                                case true:
                                    {
                                        copy.__xx___xxx______x_x__(run);
                                        break;
                                    }

                                default:
                                    {
                                        continue;
                                    }
                            }
                        }
                    }

                    switch (markerCount)
                    {
                        case 3:
                            {
                                return result;
                            }
                    }
                }
            }

            return result;
        }
    }
}
