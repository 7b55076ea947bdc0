/*
 * Classifies a range of document lines into one block kind and one shared style. It also stores
 * per-entry text as a marker-delimited suffix on the entry's last line, and applies a
 * kind/key/value attribute to a column range as inline markup. Entry state lives in a Guid-indexed
 * map whose records carry the text field that the setter and getter share; the setter rewrites the
 * line at once, under a lock. Attribute application splits a multi-line range into per-line calls
 * inside one change group. On each line it widens the range, adds opening and closing strings,
 * strips nested elements and appends serialized markup. String constants are built at type load by
 * an XOR helper.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading; 
using System.Threading.Tasks.Sources;
using System.Runtime.ExceptionServices;
using Ixlerio;
using Ixlerio._xxxx_x_x_xx__xx___;
using HtmlAgilityPack;
using ReverseMarkdown;
using DiffPlex;
using DiffPlex.DiffBuilder;
using DiffPlex.DiffBuilder.Model;
using WelreLio.Utils;
using WelreLio.Info;
using WelreLio.Extensions;
using MMVortex;
using System.Timers;
using Timer = System.Timers.Timer;
using System.Text.RegularExpressions;
using WelreLio.Sys;
using WelreLio.Model;
using WelreLio.NestedDL;
using Ixlerio._x__x_xx_xx____x__xxxxx_xx__;
using _xxx_xx_____xxx_x___xxx;

namespace Ixlerio._x__x__x_x_xx_x_xxxx___;

public partial class _x_x__x____xxxx_x_xx___
{
    /// <summary>
    /// Folds every line from start's line to end's line into one kind and one style. A Code line or
    /// block-start line whose kind differs from one already recorded ends the walk with Unknown.
    /// With viaOrganizer set, the range is delegated to the organizer found from the text at start.
    /// An empty range (start line after end line) yields Normal with Default style.
    /// </summary>
    public ____xx_x_xxxx_x_xxx__x_ __xxxx_x_xx___x_x_x_x_x_(__x_xx_x_xx___x__x____xx start, __x_xx_x_xx___x__x____xx end, out _x____xx__x__xx_xxx_xxx lineStyle, bool viaOrganizer = false)
    {

        ____xx_x_xxxx_x_xxx__x_ organizerType;

        // Starts as Unknown so that, if the callback below never assigns it, the out style reports
        // Unknown.
        _x____xx__x__xx_xxx_xxx organizerStyle =

        _x____xx__x__xx_xxx_xxx.Unknown;
            int  line;
            ____xx_x_xxxx_x_xxx__x_ result;
            bool hasResult, hasStyle;
            int unusedIndex;
            string unusedText;

        if (viaOrganizer)
        {
                string organizerText =
                ______________xx_xx__x
                (
                    start,
                    true,
                    out unusedIndex,
                    out unusedText
                );

                // Same default for the kind: if the callback never runs, the caller gets Unknown.
                organizerType = ____xx_x_xxxx_x_xxx__x_.Unknown;

                // The lambda only writes the captured locals, so the returned kind and style are
                // whatever it assigned before this method returns.
                __x_x___xx__x_x_x__x___._x_x__x_x_x__x_x__xxx(organizerText, false, organizer =>

                organizerType =
                organizer.____xx___xx_x_xxx___xx__.__xxxx_x_xx___x_x_x_x_x_
                (
                    organizer._x_x__x___xx___xxx___xx_._____xx_xxxxx__x_xxx,
                    organizer._x_x__x___xx___xxx___xx_._xxx_x______x_x__x_x__,
                    out organizerStyle,
                    viaOrganizer
                )
                );

                lineStyle = organizerStyle;
                return organizerType;
        }

        // The cursor starts on start's line; column positions play no part in the walk.
        line = start.____xx_x_x_x_x__x_xxx___;
        result = ____xx_x_xxxx_x_xxx__x_.Normal;
        hasResult = false;
        hasStyle = false;
        lineStyle = _x____xx__x__xx_xxx_xxx.Unknown;
        while (line <= end.____xx_x_x_x_x__x_xxx___)
        {
            // A Code line forces the range style to Default, replacing any style gathered from
            // earlier lines.
            if (_xxxxx_x__xx_x__xxxxx_xx(line) && !viaOrganizer)
            {
                ____xx_x_xxxx_x_xxx__x_ codeType = ____xx_x_xxxx_x_xxx__x_.Code;
                lineStyle = _x____xx__x__xx_xxx_xxx.Default;
                hasStyle = true;
                // Example: the first line is classified Normal and the next is a Code line, so
                // Unknown is returned at once, with lineStyle already set to Default.
                if (hasResult && codeType != result) { return ____xx_x_xxxx_x_xxx__x_.Unknown; }
                result = codeType;
                hasResult = true;
                line++;
            }
            else if (_x_____xxx_xx__x__x__xx(line) && !viaOrganizer)
            {
                int blockEnd;
                int unusedEnd;
                _x____xx__x__xx_xxx_xxx blockStyle;
                ____xx_x_xxxx_x_xxx__x_ blockType;

                // Finds where the block beginning on this line ends; only blockEnd is used, and it
                // picks the line whose text gives the style.
                Ixlerio._xxxx_x___xxx_x__x_xx_xx.__x_x_x_xxxxx_x__x_____._x_x___xxxxxxx_x___x____(
				    this,
				    line,
                    out blockEnd,
                    out unusedIndex,
                    out unusedEnd
                );
                _xx_x__xx_x_xxxxx__x_xx.__xx__x__x____x___xxx_(_xx_xxx__x_xx_x_x___x_(line), false);
                // The block's style comes from the text of its last line, not from the line where
                // it starts.
                blockStyle = _xx_x__xx_x_xxxxx__x_xx.___xx_xx__xx_x__xx_xx_x_(
                    _xx_xxx__x_xx_x_x___x_(
                        blockEnd),
                out unusedText);
                blockType = ____xx_x_xxxx_x_xxx__x_.Normal;
                lineStyle = blockStyle;
                hasStyle = true;
                // Same early exit as for Code lines: a block mixed with another kind makes the
                // whole range Unknown.
                if (hasResult && blockType != result) { return ____xx_x_xxxx_x_xxx__x_.Unknown; } 
                result = blockType;
                hasResult = true;
                line++;
            }
            else
            {

                List<string> lines;
                int nextLine;
                // Returns a group of lines starting at the cursor; only its first entry is
                // classified, and nextLine becomes the new cursor.
                lines = __xxxxxxxx__xxx____xxxx(line, out nextLine);
                string firstLine = lines[0];
                line = nextLine;
                // An empty first line changes neither kind nor style, but the cursor still moves
                // on.
                if (firstLine.Length > 0)
                {
                    ____xx_x_xxxx_x_xxx__x_ lineType;
                    _x____xx__x__xx_xxx_xxx lineStyleOfLine;
                    int unusedEnd;
                    int unusedDepth;
                    
                    // The second argument asks whether the line at the updated cursor starts a
                    // block, since the cursor was reassigned just above.
                    lineType = _xx_x__xx_x_xxxxx__x_xx._xxxxxxx____x_x____(
                        firstLine,
                        _x_____xxx_xx__x__x__xx(line),
                        out lineStyleOfLine,
                        out unusedEnd,
                        out unusedIndex,
                        out unusedDepth,
                        _xxx_______xx_x___x_xx__);

                    // Style merge: the first classified line sets the style. Any later line with a
                    // different style turns it into Unknown, and it stays Unknown because later
                    // lines will not match it.
                    if (!hasStyle) { lineStyle = lineStyleOfLine; }
                    else
                    {
                        if (lineStyleOfLine != lineStyle)
                        {
                            lineStyle =
                                _x____xx__x__xx_xxx_xxx.Unknown;
                        }
                    }
                    hasStyle = true;

                    if (hasResult)
                    {
                        if (lineType != result &&
                            (
                                (lineType == ____xx_x_xxxx_x_xxx__x_.BulletTodo || lineType == ____xx_x_xxxx_x_xxx__x_.BulletDone) &&
                                (result == ____xx_x_xxxx_x_xxx__x_.BulletTodo || result == ____xx_x_xxxx_x_xxx__x_.BulletDone)
                            )
                        )
                        {
                            // Ignore switching between done and doing
                            result = ____xx_x_xxxx_x_xxx__x_.BulletTodo;
                        }
                    }
                    else
                    {
                        result = lineType;
                    }
                    hasResult = true;
                    hasStyle = true;
                }
                line += lines.Count;
            }
        }
        // A range where nothing set a style, such as all-empty lines, reports Default rather than
        // Unknown.
        if (!hasStyle) { lineStyle = _x____xx__x__xx_xxx_xxx.Default; }
        return result;
    }

    public void _x_xxx_x_x_x_____xx__x__(Guid entryId, string text)
    {
        // Stores the text on the entry's record, then rewrites the entry's last line so the
        // document reflects it straight away.
        __x___xxx__x_x_xxxxxx_x[entryId].__x____xx_xxxx_______x = text;
        _xxxx_xx___x___x___x_x_x(entryId);
    }
    
    public string _xx__x__xxxxx_xx__x_x_xx(Guid entryId)
    {
        // Reads the same field the setter writes; a fresh record holds an empty string here.
        return __x___xxx__x_x_xxxxxx_x[entryId].__x____xx_xxxx_______x;
    }

    private void _xxxx_xx___x___x___x_x_x(Guid entryId)
    {
        // The lock serializes rewrites of the entry's last line, so concurrent setters cannot
        // interleave the read, strip and write below.
        lock (_x_x___x__xxx_xxxx_)
        {
            __x_xx_x_xx___x__x____xx rangeStart, rangeEnd;
            ___x__xx_x___x_xxxxx____(entryId, false, out rangeStart, out rangeEnd);

            // The suffix lives on the last line of the entry's range; the first line is not
            // touched.
            string lineText = _xx_xxx__x_xx_x_x___x_(rangeEnd.____xx_x_x_x_x__x_xxx___);
            // Drops any earlier suffix, so repeated calls replace it instead of stacking copies.
            lineText = _xxx__xx_x_xx___x__xx_xx(lineText);
            
            if (!string.IsNullOrEmpty(__x___xxx__x_x_xxxxxx_x[entryId].__x____xx_xxxx_______x))
            {
                // The search and replacement strings come from the XOR helper, and a further
                // decoded substring is then removed, so the embedded suffix is a transformed copy
                // of the stored text.
                string suffix = __x___xxx__x_x_xxxxxx_x[entryId].__x____xx_xxxx_______x.Replace(_xx_xx_xxxx____x__xxx__x("J", ":·7\u0017í"), _xx_xx_xxxx____x__xxx__x("g", "yi\u0006^¹ãj<$x"));
                suffix = suffix.Replace(_xx_xx_xxxx____x__xxx__x("U", ";\u0002Þ<\u009C²Qó®"), "");
                lineText = $"{lineText}{'\uF406'}{suffix}{'\uF406'}";
                
                ___x_x_x__xxx_xxx_____x(rangeEnd.____xx_x_x_x_x__x_xxx___, lineText);
            }

            // Runs whether or not a suffix was written, on the last line, with its own fresh
            // change set.
            __xxxx_x______x_xx_xxx(rangeEnd.____xx_x_x_x_x__x_xxx___, _x_x____xxx_x_xxxxx___x_._____xxx__xx__xx_____xx, new _xxx___xxxx__xx_xx_____(new ___xx_____x_xxx____x____()));
        }
    }

    private string _x__xxx__x_xxxx__xxx_xx(string text)
    {
        if (text == null) { return null; }
        if (text.Contains('\uF403')) { return null; }
        if (text.Contains('\uF405')) { return null; }
        // The suffix is removed before the second transform, so marker-delimited entry text never
        // reaches it.
        text = _xxx__xx_x_xx___x__xx_xx(text);
        text = _x_x_xx__xx___xx______xx.____x_x___x_xx___xxx(text);
        return text;
    }
    
    private string _xxx__xx_x_xx___x__xx_xx(string text)
    {
        int index = text.IndexOf('\uF406');
        if (index != -1) { text = text.Remove(index); }
        return text;
    }

    internal bool __x_xx_x_xxxxxxx__x_____(int line)
    {
        // Maps the line to its owning entry's Guid, then reads a flag that new records start with
        // set to true.
        Guid id = ___xxx__xx_x__x_xx_xx_(line);
        return __x___xxx__x_x_xxxxxx_x[id].__x_xx____xx____xxx__;
    }

    internal void __x____xx__xx__xxx___x__(
        __x_xx_x_xx___x__x____xx start,
        __x_xx_x_xx___x__x____xx end,
        string kind,
        string key,
        string value,
        _xxx___xxxx__xx_xx_____ changes,
        bool isPart = false)
    {

        // A multi-line range is split into one call per line, all inside one change group opened
        // here and closed after the last line.
        if (start.____xx_x_x_x_x__x_xxx___ < end.____xx_x_x_x_x__x_xxx___)
        {
            __xxxx___x_x_____x____(changes, _xx_xx_xxxx____x__xxx__x("F~epZkELM//!/\u0007=\u001F%\u001Fëëö", "ýÊòKõ`\nuê÷"), false);
            // The first line runs from the start column to that line's end.
            __x____xx__xx__xxx___x__(start, new __x_xx_x_xx___x__x____xx(start.____xx_x_x_x_x__x_xxx___, _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___).Length), kind, key, value, changes, true);

            for (int line = start.____xx_x_x_x_x__x_xxx___ + 1; line <= end.____xx_x_x_x_x__x_xxx___ - 1; line++)
            {
                __x____xx__xx__xxx___x__(new __x_xx_x_xx___x__x____xx(line, 0), new __x_xx_x_xx___x__x____xx(line, _xx_xxx__x_xx_x_x___x_(line).Length), kind, key, value, changes, true);
            }

            // The last line runs from column 0 to the original end column.
            __x____xx__xx__xxx___x__(new __x_xx_x_xx___x__x____xx(end.____xx_x_x_x_x__x_xxx___, 0), end, kind, key, value, changes, true);
            _xxx_x____x___xx___x__x_(changes, _xx_xx_xxxx____x__xxx__x("\u0004<#6\u0018)\u001B\u0002\u000FíéçíÅóÁçÝ\u00AD\u00AD´", ""));
            return;
        }

        // Per-line pieces that collapse to an empty range are skipped, so no empty markup is
        // added; a direct call with an empty range instead selects the whole line below.
        if (isPart && start == end)
        {
            return;
        }

        string lineText = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___);
        if (lineText.Contains('\uF408'))
        {
            return;
        }
        __xxxx___x_x_____x____(changes, _xx_xx_xxxx____x__xxx__x("Cy`{gdXGH(*:\"80\u0004 \u0018îàë§", ""), false);

        // An empty range on a direct call selects the full line.
        if (start == end) { start = new __x_xx_x_xx___x__x____xx(start.____xx_x_x_x_x__x_xxx___, 0); end = new __x_xx_x_xx___x__x____xx(start.____xx_x_x_x_x__x_xxx___, lineText.Length); }
        // Wrapping is needed only for a partial line; for a line of length 10, columns 0..10 need
        // none, while 2..6 do.
        bool wrap = start != end && (start._xxxxx_x___x____x____xxx != 0 || !(end._xxxxx_x___x____x____xxx == lineText.Length));

        if (wrap)
        {
            // The range is widened over adjacent regex matches. For example, a match at index 3
            // with length 4 ends at 7, so start 7 moves to 3; a match starting at end extends end
            // to its end.
            var matches = _xx_x__xx_x_xxxxx__x_xx.__x__x_x_xxx__xxx______.Matches(lineText);
            bool adjusted = true;

            // Repeats until no match touches either edge, because one widening can bring the range
            // next to another match.
            while (adjusted)
            {
                adjusted = false;

                foreach (System.Text.RegularExpressions.Match match in matches)
                {
                    if (match.Index + match.Length == start._xxxxx_x___x____x____xxx)
                    {
                        start = new __x_xx_x_xx___x__x____xx(start.____xx_x_x_x_x__x_xxx___, match.Index);
                        adjusted = true;
                    }
                    if (match.Index == end._xxxxx_x___x____x____xxx)
                    {
                        end = new __x_xx_x_xx___x__x____xx(end.____xx_x_x_x_x__x_xxx___, match.Index + match.Length);
                        adjusted = true;
                    }
                }
            }

            // Checks the opening string at the start column and up to two positions before it, to
            // catch a range that already sits just inside existing markup.
            bool startsInside =
                _xx_x__xx_x_xxxxx__x_xx._x__xx__x________x__xxxx(lineText, _xx_x__xx_x_xxxxx__x_xx._x___xx_x_x___x_xx___x_x, start._xxxxx_x___x____x____xxx) ||
                _xx_x__xx_x_xxxxx__x_xx._x__xx__x________x__xxxx(lineText, _xx_x__xx_x_xxxxx__x_xx._x___xx_x_x___x_xx___x_x, start._xxxxx_x___x____x____xxx - 1) ||
                _xx_x__xx_x_xxxxx__x_xx._x__xx__x________x__xxxx(lineText, _xx_x__xx_x_xxxxx__x_xx._x___xx_x_x___x_xx___x_x, start._xxxxx_x___x____x____xxx - 2);
            bool endsInside =
                _xx_x__xx_x_xxxxx__x_xx._x__xx__x________x__xxxx(lineText, _xx_x__xx_x_xxxxx__x_xx._xx___x_xx__xx_xx_xx__, end._xxxxx_x___x____x____xxx) ||
                _xx_x__xx_x_xxxxx__x_xx._x__xx__x________x__xxxx(lineText, _xx_x__xx_x_xxxxx__x_xx._xx___x_xx__xx_xx_xx__, end._xxxxx_x___x____x____xxx - 1) ||
                _xx_x__xx_x_xxxxx__x_xx._x__xx__x________x__xxxx(lineText, _xx_x__xx_x_xxxxx__x_xx._xx___x_xx__xx_xx_xx__, end._xxxxx_x___x____x____xxx - 2);

            // When both edges already sit inside existing markup, no new wrapping strings are
            // added.
            if (startsInside & endsInside)
            {
                wrap = false;
            }
        }

        bool ignoredFirst, ignoredSecond;
        if (wrap)
        {
            _x___xxx_x__x_xx__x_x__(start, _xx_x__xx_x_xxxxx__x_xx._x___xx_x_x___x_xx___x_x, changes, out ignoredFirst,
                out ignoredSecond, false);

            // End is shifted first because the shift uses the original start as its reference;
            // shifting start first would move the reference.
            end = end.___x_xxx_xxx_x___xx_x_x_(start, _xx_x__xx_x_xxxxx__x_xx._x___xx_x_x___x_xx___x_x);
            start = start.___x_xxx_xxx_x___xx_x_x_(start, _xx_x__xx_x_xxxxx__x_xx._x___xx_x_x___x_xx___x_x);

            _x___xxx_x__x_xx__x_x__(
                end,
                _xx_x__xx_x_xxxxx__x_xx._xx___x_xx__xx_xx_xx__,
                changes,
                out ignoredSecond,
                out ignoredFirst,
                false
                );
        }

        lineText = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___);
        // Parses the selected substring for an existing element and gets its offset and length
        // relative to the start column.
        _x_xx___x_xx__x_____ element = _xx_x__xx_x_xxxxx__x_xx._xx_x_xxx_xx__x____x_(lineText.Substring(start._xxxxx_x___x____x____xxx, end._xxxxx_x___x____x____xxx - start._xxxxx_x___x____x____xxx), out int offset, out int length);

        // With no existing element, a new empty one takes the attribute.
        if (element == null)
        {
            element = new _x_xx___x_xx__x_____();
        }
        else
        {
            _x_xx___x_xx__x_____ nested = element;
            // Each nested element found is removed and end is pulled back by its length. The line
            // is then reparsed until none remains, so the new markup never holds earlier markup of
            // the same form.
            while (nested != null)
            {
                __x_xx_x_xx___x__x____xx position = __x_xx_x_xx___x__x____xx.___xx_x_xx__xx___x__x_x_(start, offset);

                _xxxx_xx____xxxxxx__x__(position,
                    length,
                    changes, out ignoredFirst);
                end = end._x_x_x_x_x_xx__xxxx__x_x(position,
                    length
                    );
                lineText = _xx_xxx__x_xx_x_x___x_(start.____xx_x_x_x_x__x_xxx___);
                nested = _xx_x__xx_x_xxxxx__x_xx._xx_x_xxx_xx__x____x_(lineText.Substring(start._xxxxx_x___x____x____xxx, end._xxxxx_x___x____x____xxx - start._xxxxx_x___x____x____xxx), out offset, out length);
            }
        }

        // Sets the attribute on the element; its serialized form is placed at end only if it is
        // non-empty.
        element._x___x_xxxx__xxx_x___xx(kind, key,
            value);
        string markup = element.ToString();
        if (markup.Length != 0)
        {
            _x___xxx_x__x_xx__x_x__(end, markup, changes, out ignoredFirst, out ignoredSecond, false);
        }

        // Closes the change group, pairing with the one opened before the range adjustments.
        _xxx_x____x___xx___x__x_(changes, _xx_xx_xxxx____x__xxx__x("\u0004<#6\u0018)\u001B\u0002\u000FíéçíÅóÁçÝ\u00AD\u00AD´ê", "\u0087K¤Í®\u00156b"));
    }

    private static string _xx_xx_xxxx____x__xxx__x(string text, string key)
    {
        // The seed is the sum of the key's first four characters. Each character is XORed with
        // (seed + i*7) % 255; for seed 100 and i = 2 that is 114. Since XOR undoes itself, running
        // the helper again with the same key restores the input.
        char seed = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] chars = text.ToCharArray();
        // iterate over each character
        for (int i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    private static readonly WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx.ILogger ___xxx_x__x_xxx_____xx__ = WelreLio.__xxx_xxxxx_xxxx__xxx_.____x_xx_xxx__xx__x_xxx._xx_x_xxxxxxxx__x__x.GetLogger(_xx_xx_xxxx____x__xxx__x("", ""));
    /// <summary>
    /// Each string constant here is produced once, at type initialization, by passing its literal
    /// and key through the XOR helper.
    /// </summary>
    public static readonly string ___x_x__xx_xx____x_x_x_ = _xx_xx_xxxx____x__xxx__x("ê\u0097Ë©®û\u0086", "\u009CI\u00965sÌ\nv[");
    public static readonly string __x__xx__x_xxx___xx____ = _xx_xx_xxxx____x__xxx__x("ù\u0086ÓÂÌ¶£¡õ¼", "+BßU)c}");
    public static readonly string __x______x_x_x__x__xx__x = _xx_xx_xxxx____x__xxx__x("ºéìÝò½æ\u0083äÜë", "@KcÒóÛtÛ>©ôÙ");
    public static readonly string _x_x_x__x_xx_xx_xxx__xxx = _xx_xx_xxxx____x__xxx__x("%sgA4\u001C\u0007\u000Fðð¿¨Ý", "\u0097(ê¡Óò\t \u001Aà");
    private static Timer __x_xx_xx_x____xxxx____ = null;
    public static readonly string _x__x_x____xx__xxxxx__x = _xx_xx_xxxx____x__xxx__x("\u0096`vr7BGC", "");
    public static readonly string _x_xx__xxx_x_x_x_x_x____ = _xx_xx_xxxx____x__xxx__x("\u0092drn;~KG\u001FW5*c", "VA\u0015M.Û@p¥\u008A");
    public static readonly string _x_xxx_x_x_x_x_xxx_xx = _xx_xx_xxxx____x__xxx__x("\u0007\u0016\0à¥û÷ÿÈÎ", "ÂéLs\u001BO\u0089\u0092EÑ");
    public static readonly string __xx_____xxx___x__xxx_x_ = _xx_xx_xxxx____x__xxx__x("¢µ\u00AD¿È\u0098\u0092\u0098nl={wKI\u001ET4%b", "");
    public static readonly string ___xx___xxxxxx_____x = _xx_xx_xxxx____x__xxx__x(":~dzL\tYS\u0003g*:(\u0012\u001CB\u001A\u0014êî¿úÏÃË\u0097\u0082ÿå¢¨¾\u0088Ó", "");
    public static readonly string _xx_xxx_x_x_xx_xxxx_xxx = _xx_xx_xxxx____x__xxx__x("};?73D\u0002\u0016D¢ëïæè\u008EÆØÖÚë®»¿\u0087ËÎËÑu}uu\u001C", "·\u009C{qÈ\u001Dpü");
    private static readonly string _x___xxx_x_x__xxx__x_xxx = _xx_xx_xxxx____x__xxx__x("_", "¹ÏH\u0083ª");
    /// <summary>
    /// A default Guid string is 36 characters, so this holds 37: the Guid plus one more character.
    /// </summary>
    private static readonly int _xxxxx_x_xx_x_x_x_x___x_ = 1 + Guid.Empty.ToString().Length;
    private static readonly string ____x____x_x_x_xxx_xxx__ = _xx_xx_xxxx____x__xxx__x("k", "m\u008E#*\u008Dex");
    public static readonly string _____xxx___x_xxx__x_x_x = _xx_xx_xxxx____x__xxx__x("W\\\u0008öðüò£\u0087ÊÜÔµå¼¿§\u0081ÑÆÉ$*&,", "");
    public static readonly string __x__x_x__xxx_xxx_xx_x = _xx_xx_xxxx____x__xxx__x("\u0019\u001Cúæ£ùõÍÏ", "ú¦»\u0015¿²°ü\u008C");
    public static readonly string _xxxx_x_xx_______x = _xx_xx_xxxx____x__xxx__x("", "");
    public static readonly string __xxx_x_x_x_____xxxxxx = _xx_xx_xxxx____x__xxx__x("\u0014ã÷õ¶ÑÜÒÛ×«©", "");
    public static readonly string __xxx_x____x_xxxxxx_xx__ = _xx_xx_xxxx____x__xxx__x("JMUW\u00107>05\t\t\u000BX\u0012öç¼", "");
    public static readonly string _xx__x_xxx_____xx__xxx__ = _xx_xx_xxxx____x__xxx__x("ÕÀ\u0099", "");
    private static readonly string _xx__x__x_xx___xx_xxx_x_ = _xx_xx_xxxx____x__xxx__x("G;k)y\u000B).+7ËÇÕÈÜ÷éòñà°î®\u00A0", "");
    private static readonly string ___x_____x__x____xx__xx = _xx_xx_xxxx____x__xxx__x("»íá§\u0087¨¦", ";k\u0011Âîb\u0093ÛÔð");
    private static readonly string _xxxx__xx__xxxxx__xxxxx_ = _xx_xx_xxxx____x__xxx__x("uk\u001Fe\u001B\u0010=\u0006<5EITØÖÎ±\u0088üðéÒ\u009Fã\u008CòàÏ±Ý", "\u0019¶»\u009D#[l");
    /// <summary>
    /// Static initializers run in text order, so the pattern field above must be assigned before
    /// this compiled regex is built from it.
    /// </summary>
    private static readonly Regex ___x___xxxxxxx____x_x_x = new Regex(_xxxx__xx__xxxxx__xxxxx_, RegexOptions.Compiled);

    /// <summary>
    /// An immutable record: the constructor copies a kind, a start and length, two flags, a mode
    /// and a change set into readonly fields.
    /// </summary>
    private class ___x__xxxx__x_x__x__x_xx
    {
        public readonly _x_x__x____xxxx_x_xx___._xxx____xx_xx__xx_xx__x_ _xx__xxx__x_xx_xx_x_x_xx;
        public readonly int __x_xxx____xx__xx_xxxx__;
        public readonly int __x__xxxxxx_xx_x__xx___x;
        public readonly bool ___x_x_xx_xxxxxx_xxxx;
        public readonly bool ___xx_x_x_x_x_xxx_xx___;
        public readonly _x_x____xxx_x_xxxxx___x_ __xx___xx_x_x__xxx__x_x_;
        public readonly _xxx___xxxx__xx_xx_____ _xx__xxxxx__xxx_xx_;

        public ___x__xxxx__x_x__x__x_xx(
            _x_x__x____xxxx_x_xx___._xxx____xx_xx__xx_xx__x_ kind,
            int start,
            int length,
            bool firstFlag,
            bool secondFlag,
            _x_x____xxx_x_xxxxx___x_ mode,
            _xxx___xxxx__xx_xx_____ changes)
        {
            _xx__xxx__x_xx_xx_x_x_xx = kind;
            __x_xxx____xx__xx_xxxx__ = start;
            __x__xxxxxx_xx_x__xx___x = length;
            ___x_x_xx_xxxxxx_xxxx = firstFlag;
            ___xx_x_x_x_x_xxx_xx___ = secondFlag;
            __xx___xx_x_x__xxx__x_x_ = mode;
            _xx__xxxxx__xxx_xx_ = changes;
        }
    }

    /// <summary>
    /// Pairs a character with an index; the internal constructor limits creation to this assembly,
    /// and default instances hold '\0' and 0.
    /// </summary>
    public struct _____x__xx_xx___xxx__xx
    {
        public readonly int __x__x_xx___xx_x___xxx_;
        public readonly char _xx___xx_x__x__xxx_xx_;
        internal _____x__xx_xx___xxx__xx(char character, int index) { _xx___xx_x__x__xxx_xx_ = character; __x__x_xx___xx_x___xxx_ = index; }
    }

    private partial class _xxxx_xxxx_x_x___x__x_
    {
        public readonly Guid ____xxxx__xx__x__x___;
        public bool _______x_x_x___x___xxx_x;
        public string _xxx_xx_x__xxx_xx_x_x__;
        public int _x_xxx___xx__xxxxxxx__x;
        public int _xx_x___xx____x_x__;
        public string __x____xx_xxxx_______x;
        public int __x____x_x__xx_xxx_xxx;
        public double __xxxx_x_xx_x_xxx_xx;
        public bool __x_xx____xx____xxx__;
        public bool _xx_x__x_xx___x_____xx;
        public bool _xxx__xxxx__xx__xxx_x_x_;

        public _xxxx_xxxx_x_x___x__x_(int number, Guid? id)
        {
            // A supplied id is kept; otherwise a new Guid is generated, so each record always has
            // an identifier.
            ____xxxx__xx__x__x___ = id != null ? (Guid)id : Guid.NewGuid();
            _______x_x_x___x___xxx_x = false;
            _xxx_xx_x__xxx_xx_x_x__ = "";
            _xx_x___xx____x_x__ = 0;
            _x_xxx___xx__xxxxxxx__x = 0;
            // Starts empty, so the entry-line rewrite adds no suffix until text is set.
            __x____xx_xxxx_______x = "";
            __x____x_x__xx_xxx_xxx = number;
            __xxxx_x_xx_x_xxx_xx = 0d;
            // Three flags start true; one of them is the flag returned by the per-line lookup
            // above.
            __x_xx____xx____xxx__ = true;
            _xx_x__x_xx___x_____xx = true;
            _xxx__xxxx__xx__xxx_x_x_ = true;
        }
    }
}
