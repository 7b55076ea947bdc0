/*
 * Converts paragraphs and their runs into one marked-up string, and rebuilds paragraph lists
 * around up to three marker runs. The first method walks a paragraph's runs plus one extra closing
 * step, comparing each run with the one before it. Spans close in the reverse of their opening
 * order, and the method reports where each marker kind landed in the output. The second method
 * finds the first and last flagged paragraphs and their first and last marker runs. The third
 * gathers later markers into the paragraph holding the first marker and drops content seen between
 * markers.
 */
using System.Text;
using HtmlAgilityPack;
using Newtonsoft.Json;
using SkiaSharp;
using WelreLio;
using WelreLio.Log;
using WelreLio.Model;
using WelreLio.Utilities;
using static Ixlerio._xxxx_x___xxx_x__x_xx_xx._xxxx_xxxx_xxx__x_xx_xxx;
using static Ixlerio._xxxx_x___xxx_x__x_xx_xx._x_x____x___x_xxx_x____;
namespace Ixlerio._x__x__x_x_xx_x_xxxx___;
public partial class _xx_x_x__x_xxx_x_x____
{
    /// <summary>
    /// Returns the paragraph's text with its prefix and inline delimiters. Each out position is set
    /// to the builder length right after the last run of that marker kind, or stays null if that
    /// kind never appears. The space-bridging steps below write flags back into the paragraph's own
    /// runs, so a second call on the same paragraph can see changed values.
    /// </summary>
    private string _xxxx_xxx___x_x__xx__xxx(_xxxx_xxxx_xxx__x_xx_xxx paragraph, out int? firstMarkerPosition, out int? secondMarkerPosition, out int? thirdMarkerPosition)
    {
        // All three start null so a missing marker can be told apart from a marker at position
        // zero.
        thirdMarkerPosition = secondMarkerPosition = firstMarkerPosition = null;
        var builder = new StringBuilder();
        _ = paragraph._xxxxxxx_xxxxx_x__x_x__x._x___x_x___xxx_xx___;
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__ != 0)
        {
            // The same text is appended once per level; a level of 3 appends it three times.
            for (int level = 0; level < paragraph._xxxxxxx_xxxxx_x__x_x__x._xx_x____x_x__x_x__; level++)
            {
                builder.Append(__x_x________xx_xx__x("´±", ""));
            }
        }
        // The value is written only when it differs from both excluded values.
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__ != _x____xx__x__xx_xxx_xxx.Default && paragraph._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__ != _x___xxxx_xx_x___xx____.__x______xxxx___xxxx__)
        {
            builder.Append(_xx_x__xx_x_xxxxx__x_xx._xx__x__x__x_xx____xx__(paragraph._xxxxxxx_xxxxx_x__x_x__x.__xx_____xxx_xxxx_x_xx__));
        }
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_ != 0)
        {
            // The indent count becomes that many tab characters; 2 gives two tabs.
            builder.Append(new string('\t', paragraph._xxxxxxx_xxxxx_x__x_x__x.__xx__xxxxx__x__x_xxx_));
        }
        // The heading value is skipped for one named member and for zero. Otherwise it becomes
        // that many '#' characters plus a space, so a value of 2 gives "## ".
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ != __x___x_xx__x__xxx_xxxxx.___xxxx_xx_xxx_____x___x)
        {
            if (paragraph._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ != 0)
            {
                builder.Append(new string('#', (int)paragraph._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__));
                builder.Append(' ');
            }
        }
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x._x____x_x__x_xxx_x__xxx)
        {
            builder.Append(__x_x________xx_xx__x("{x", ""));
        }
        // Only two task states add a prefix; any other state adds nothing.
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x.____x__xxxxxxxx______x)
        {
            ___xxxx_xx_xx_xx_xxxxx_ taskState = paragraph._xxxxxxx_xxxxx_x__x_x__x.__xxxxxx___x_xxxx__x_x_x;
            if (taskState == ___xxxx_xx_xx_xx_xxxxx_.__xx_xx___xxx__x_____x_)
            {
                builder.Append(__x_x________xx_xx__x("Ñ\"", ";¨ó#"));
            }
            else if (taskState == ___xxxx_xx_xx_xx_xxxxx_._x___x_x_x_xxxxx___xx_)
            {
                builder.Append(__x_x________xx_xx__x("Ð%", ""));
            }
        }
        if (paragraph._xxxxxxx_xxxxx_x__x_x__x._x___x___x_____xx___xx__)
        {
            // The number comes first, followed by a fixed suffix.
            builder.Append($"{paragraph._xxxxxxx_xxxxx_x__x_x__x.____x___xxx__xx___xx}" + __x_x________xx_xx__x("X]", "%á}ñç"));
        }
        // The previous-run state starts empty or null, and every close check tests that the
        // previous value is set, so the first real run triggers no close text.
        string previousLink = "";
        var previousBackground = SKColor.Empty;
        var previousForeground = SKColor.Empty;
        string previousFont = null;
        string previousStyleName = null;
        __xxxxxx___x____xx_x_ previous = new(null, false);
        // The loop makes one pass past the last run. That pass uses a freshly built run like the
        // initial previous, so the close steps compare it with the last real run and end any spans
        // still open. Close steps run first and in the exact reverse of the open steps' order, so
        // delimiters nest: the span opened last is closed first.
        for (int index = 0; index < paragraph._xx____xx____xxxx__.Count + 1; index++)
        {
            __xxxxxx___x____xx_x_ run;
            if (index == paragraph._xx____xx____xxxx__.Count)
            {
                run = new(null, false);
            }
            else
            {
                run = paragraph._xx____xx____xxxx__[index];
            }
            // Character code 32 is the space; spaces get special handling so that spans can
            // continue across them.
            bool isSpace = run._x_x_xxxxxxxxxxxx_____x == 32;
            __xxxxxx___x____xx_x_ nextRun;
            // nextRun is the following real run. It is null for the last real run and for the
            // closing pass, which turns off the space bridging below.
            if (index < paragraph._xx____xx____xxxx__.Count - 1)
            {
                nextRun = paragraph._xx____xx____xxxx__[index + 1];
            }
            else
            {
                nextRun = null;
            }
            // Close steps fire when the previous run had a property that this run lacks, or when a
            // value changed. Closing text is taken from the previous run because the current run
            // may not carry it.
            if (!run._xxx___xx_x___x_x_x_x_ && previous._xxx___xx_x___x_x_x_x_)
            {
                builder.Append(previous._xxx__xx_xx_x_xx__x_x);
            }
            if (!run._xxx_x_xxxxx__x__x_____ && previous._xxx_x_xxxxx__x__x_____)
            {
                builder.Append(_x___xx__x____xx__xxx);
            }
            // A changed link closes the previous link only when that link was non-empty; here
            // previous's link equals previousLink.
            if (run._x_x__xxxxx__x_x_xx___x != previousLink)
            {
                if (!string.IsNullOrEmpty(previousLink))
                {
                    builder.Append(__x_x________xx_xx__x("A\u000B", "õ\u000CËN\t\u0082}Ø\u0098\u0083Ñ¡b") + previous._x_x__xxxxx__x_x_xx___x + __x_x________xx_xx__x("\u008C", "YN\u001FÞ{$\u0002"));
                }
            }
            if (run.__x_____x_____xx_x______ != previousStyleName)
            {
                if (previousStyleName != null)
                {
                    builder.Append(__x_x________xx_xx__x("lu\u0017\u001F\u000B\u0015åº¬óóÍÞ\u009CËÖ¼¨î", "") + previousStyleName + __x_x________xx_xx__x("", "\u0086\u001EªVþ"));
                }
            }
            // Unlike the opening text written later, each close for style, colour and font carries
            // the previous value itself, converted by the shared helper for colours.
            if (run._xxx_x_x_x_x_xx_xx___xx_ != previousForeground)
            {
                if (previousForeground != SKColor.Empty)
                {
                    builder.Append(__x_x________xx_xx__x("2'ei]GW\u0004b%/67\u0004\u0018\u001E\r\u0011â\u00A0÷ôÎÆÂ\u008D", "\u0099$`ém") + WelreLio.______x__xxx_x__x__xx_x._x_x__xxxx___xxxx_x__x__._____x_x___xx_______xx_x(previousForeground) + __x_x________xx_xx__x("qs[\u0015U", ""));
                }
            }
            if (run._xx_xxx___xx_xx_xx_____ != previousBackground)
            {
                if (previousBackground != SKColor.Empty)
                {
                    builder.Append(__x_x________xx_xx__x("", "") + WelreLio.______x__xxx_x__x__xx_x._x_x__xxxx___xxxx_x__x__._____x_x___xx_______xx_x(previousBackground) + __x_x________xx_xx__x("cau+g", ""));
                }
            }
            if (run._xx_x___xx_xxx_xxx_x__x != previousFont)
            {
                if (previousFont != null)
                {
                    builder.Append(__x_x________xx_xx__x("8!ccgII\u000E\u0018''!\"p\u0002\n\u001F\u0010ìþ´", "Æ\u007F>}FÔ") + previousFont + __x_x________xx_xx__x("nz`\u001CR", "L¥÷b\u0016\u001C©"));
                }
            }
            // These two spans close only on a non-space run that has a character, is a marker, or
            // is the closing pass. Spaces and runs without a character keep them open.
            if (!isSpace)
            {
                if (run._x_x_xxxxxxxxxxxx_____x.HasValue || run._x__x_xxx_xx_x__x__xxxx || index == paragraph._xx____xx____xxxx__.Count)
                {
                    if (!run.___x_x___xxxx___x__x_xxx && previous.___x_x___xxxx___x__x_xxx)
                    {
                        builder.Append(__x__x__xxx_____x_x_xxx_);
                    }
                }
            }
            if (!isSpace)
            {
                if (run._x_x_xxxxxxxxxxxx_____x.HasValue || run._x__x_xxx_xx_x__x__xxxx || index == paragraph._xx____xx____xxxx__.Count)
                {
                    if (!run.__x_xx_xxx___x_x___xxx_x && previous.__x_xx_xxx___x_x___xxx_x)
                    {
                        builder.Append(__xxx__x_x__x__x__x__xx_);
                    }
                }
            }
            if (!run.___xx__xx____xx_x_xx__xx && previous.___xx__xx____xx_x_xx__xx)
            {
                // A space whose previous and next runs both have this flag inherits the flag,
                // written back into the run. One span then continues over the space instead of
                // closing and reopening. For example, flagged "a", plain space, flagged "b" yields
                // a single span.
                if (isSpace && nextRun != null && previous.___xx__xx____xx_x_xx__xx == nextRun.___xx__xx____xx_x_xx__xx)
                {
                    run.___xx__xx____xx_x_xx__xx = previous.___xx__xx____xx_x_xx__xx;
                }
                else
                {
                    if (run.___xx__xx____xx_x_xx__xx)
                    {
                        builder.Append(__xx__xxx_xx_x__xx_xx_xx);
                    }
                    else
                    {
                        builder.Append(_x_x_xxx__xx__xx_x_x);
                    }
                }
            }
            if (!run.__x_xxxxx__xx_____x_xx_ && previous.__x_xxxxx__xx_____x_xx_)
            {
                if (isSpace && nextRun != null && previous.__x_xxxxx__xx_____x_xx_ == nextRun.__x_xxxxx__xx_____x_xx_)
                {
                    run.__x_xxxxx__xx_____x_xx_ = previous.__x_xxxxx__xx_____x_xx_;
                }
                else
                {
                    if (run.__x_xxxxx__xx_____x_xx_)
                    {
                        builder.Append(_____x_xx_____x_xx___x__);
                    }
                    else
                    {
                        builder.Append(_x___xxxx_xxxxx_x_x_x_xx);
                    }
                }
            }
            // The close here and the matching open below choose their delimiter from the same
            // static setting, so paired delimiters agree while that setting holds.
            if (!run._xxx_x_x__xx_x___x__xx__ && previous._xxx_x_x__xx_x___x__xx__)
            {
                if (isSpace && nextRun != null && previous._xxx_x_x__xx_x___x__xx__ == nextRun._xxx_x_x__xx_x___x__xx__)
                {
                    run._xxx_x_x__xx_x___x__xx__ = previous._xxx_x_x__xx_x___x__xx__;
                }
                else
                {
                    if (_x__x_xxx_x______x_x__x_.____xxx__xxx_xx__xxxx)
                    {
                        builder.Append(___x__xx_x_x_x_xx_x__x_);
                    }
                    else
                    {
                        builder.Append(_xxx_x_x_____xx_xx_xxxx_);
                    }
                }
            }
            // This span uses one delimiter for both closing and opening, and bridges spaces the
            // same way as the others.
            if (!run.__x_xxxx_xx_x_x__x_x__xx && previous.__x_xxxx_xx_x_x__x_x__xx)
            {
                if (isSpace && nextRun != null && previous.__x_xxxx_xx_x_x__x_x__xx == nextRun.__x_xxxx_xx_x_x__x_x__xx)
                {
                    run.__x_xxxx_xx_x_x__x_x__xx = previous.__x_xxxx_xx_x_x__x_x__xx;
                }
                else
                {
                    builder.Append(_xxx_x___x___x__xx_____);
                }
            }
            // Open steps mirror the close steps and fire when this run has a property the previous
            // run lacked. Bridging works the other way here: a lone flagged space between two
            // unflagged runs has its flag cleared, so no span opens just for the space.
            if (run.__x_xxxx_xx_x_x__x_x__xx && !previous.__x_xxxx_xx_x_x__x_x__xx)
            {
                if (isSpace && nextRun != null && previous.__x_xxxx_xx_x_x__x_x__xx == nextRun.__x_xxxx_xx_x_x__x_x__xx)
                {
                    run.__x_xxxx_xx_x_x__x_x__xx = previous.__x_xxxx_xx_x_x__x_x__xx;
                }
                else
                {
                    builder.Append(_xxx_x___x___x__xx_____);
                }
            }
            if (run._xxx_x_x__xx_x___x__xx__ && !previous._xxx_x_x__xx_x___x__xx__)
            {
                if (isSpace && nextRun != null && previous._xxx_x_x__xx_x___x__xx__ == nextRun._xxx_x_x__xx_x___x__xx__)
                {
                    run._xxx_x_x__xx_x___x__xx__ = previous._xxx_x_x__xx_x___x__xx__;
                }
                else if (_x__x_xxx_x______x_x__x_.____xxx__xxx_xx__xxxx)
                {
                    builder.Append(___x__xx_x_x_x_xx_x__x_);
                }
                else
                {
                    builder.Append(_xxx_x_x_____xx_xx_xxxx_);
                }
            }
            if (run.__x_xxxxx__xx_____x_xx_ && !previous.__x_xxxxx__xx_____x_xx_)
            {
                if (isSpace && nextRun != null && previous.__x_xxxxx__xx_____x_xx_ == nextRun.__x_xxxxx__xx_____x_xx_)
                {
                    run.__x_xxxxx__xx_____x_xx_ = previous.__x_xxxxx__xx_____x_xx_;
                }
                else
                {
                    if (run.__x_xxxxx__xx_____x_xx_)
                    {
                        builder.Append(_____x_xx_____x_xx___x__);
                    }
                    else
                    {
                        builder.Append(_x___xxxx_xxxxx_x_x_x_xx);
                    }
                }
            }
            if (run.___xx__xx____xx_x_xx__xx && !previous.___xx__xx____xx_x_xx__xx)
            {
                if (isSpace && nextRun != null && previous.___xx__xx____xx_x_xx__xx == nextRun.___xx__xx____xx_x_xx__xx)
                {
                    run.___xx__xx____xx_x_xx__xx = previous.___xx__xx____xx_x_xx__xx;
                }
                else
                {
                    if (run.___xx__xx____xx_x_xx__xx)
                    {
                        builder.Append(__xx__xxx_xx_x__xx_xx_xx);
                    }
                    else
                    {
                        builder.Append(_x_x_xxx__xx__xx_x_x);
                    }
                }
            }
            // These two spans open only on a non-space run that has a character or is a marker,
            // matching the close condition above.
            if (!isSpace)
            {
                if (run._x_x_xxxxxxxxxxxx_____x.HasValue || run._x__x_xxx_xx_x__x__xxxx)
                {
                    if (run.__x_xx_xxx___x_x___xxx_x && !previous.__x_xx_xxx___x_x___xxx_x)
                    {
                        builder.Append(__xxx__x_x__x__x__x__xx_);
                    }
                }
            }
            if (!isSpace)
            {
                if (run._x_x_xxxxxxxxxxxx_____x.HasValue || run._x__x_xxx_xx_x__x__xxxx)
                {
                    if (run.___x_x___xxxx___x__x_xxx && !previous.___x_x___xxxx___x__x_xxx)
                    {
                        builder.Append(__x__x__xxx_____x_x_xxx_);
                    }
                }
            }
            // Font, background, foreground, style and link open in that order, the reverse of
            // their closes. Only a fixed opening text is written here; the value itself appears in
            // the closing text.
            if (run._xx_x___xx_xxx_xxx_x__x != previousFont)
            {
                if (run._xx_x___xx_xxx_xxx_x__x != null)
                {
                    builder.Append(__x_x________xx_xx__x("Õ\u008D", "¿«.Vyh.F8"));
                }
            }
            if (run._xx_xxx___xx_xx_xx_____ != previousBackground)
            {
                if (run._xx_xxx___xx_xx_xx_____ != SKColor.Empty)
                {
                    builder.Append(__x_x________xx_xx__x("\u008CÆ", "Øô¦B\u001D-\u001BÙf\u0096ö¬(F"));
                }
            }
            if (run._xxx_x_x_x_x_xx_xx___xx_ != previousForeground)
            {
                if (run._xxx_x_x_x_x_xx_xx___xx_ != SKColor.Empty)
                {
                    builder.Append(__x_x________xx_xx__x("æ\u0098", ""));
                }
            }
            if (run.__x_____x_____xx_x______ != previousStyleName)
            {
                if (run.__x_____x_____xx_x______ != null)
                {
                    builder.Append(__x_x________xx_xx__x("\u009DÕ", ""));
                }
            }
            if (run._x_x__xxxxx__x_x_xx___x != previousLink)
            {
                // An empty or null link opens nothing, which matches the guard on the close side.
                if (!string.IsNullOrEmpty(run._x_x__xxxxx__x_x_xx___x))
                {
                    builder.Append('[');
                }
            }
            if (run._xxx_x_xxxxx__x__x_____)
            {
                if (!previous._xxx_x_xxxxx__x__x_____)
                {
                    builder.Append(_x___xx__x____xx__xxx);
                }
            }
            // Opening text comes from the current run, and closing text comes from the previous
            // run.
            if (run._xxx___xx_x___x_x_x_x_)
            {
                if (!previous._xxx___xx_x___x_x_x_x_)
                {
                    builder.Append(run._xxx__xx_xx_x_xx__x_x);
                }
            }
            // If the content text starts with the given prefix, it is parsed and written only when
            // the parsed expression is non-empty. Any other content is written with both of its
            // fields between fixed texts.
            if (run._x_____xx__x_x__x_x_x__)
            {
                if (run._x_xxxx_xxxxxx__xxxx__xx.Value._x__xx_x__x_____x____x_.StartsWith(_x_____xxxxx_xxxxxxx_x__._xxxx_x______x____x_xx_))
                {
                    var mathExpression = _____x__x__x_xxx____xx.__x_x_x_x____xxxx__xxxxx(run._x_xxxx_xxxxxx__xxxx__xx.Value._x__xx_x__x_____x____x_);
                    if (mathExpression.Expression.Length > 0)
                    {
                        builder.Append(__x_x________xx_xx__x("9\0", "") + mathExpression.Expression + __x_x________xx_xx__x("ùÀ", ""));
                    }
                }
                else
                {
                    builder.Append(__x_x________xx_xx__x("¬Ï", "{\u0005÷\u0015·#þ") + run._x_xxxx_xxxxxx__xxxx__xx.Value._xxxxxx_xx_x_x____x_x__x + __x_x________xx_xx__x("x\u0004", "") + run._x_xxxx_xxxxxx__xxxx__xx.Value._x__xx_x__x_____x____x_ + __x_x________xx_xx__x("5", "7ç\u001FÝ\u0081"));
                }
            }
            if (run._x______x_x___x__xxx_x__)
            {
                builder.Append(run._xxx___xx_____xx__x___x_);
            }
            if (run._x__xxxx___xx___x__xxx_)
            {
                builder.Append(__x_x________xx_xx__x("<e|+", "Sº\u008Bf¤\u001A"));
            }
            if (run.__xxxxx_xxxx_xxx___xx_xx)
            {
                builder.Append(_xx_x__xx_x_xxxxx__x_xx._x____xxx________x__xx_);
            }
            if (run._xxx_x_xxx__xx_xxx_xx_xx)
            {
                builder.Append(__x_x________xx_xx__x("}zs", "\u009BPY\u000B"));
            }
            if (run._xxx_xx___xx__xx_xxx_x_x)
            {
                builder.Append(__x_x________xx_xx__x("g|urK@YV¯¤", "¯¨Ô\u001Dº½Ú\u008D¡7¶\u008Fü"));
            }
            if (run.__xx____xxxx_x_x__x____x)
            {
                builder.Append(__x_x________xx_xx__x("»\u0082\u0089", "ÅþÚ<î\u0005¢ñ¡\u0086bk\u001B"));
            }
            // The backslash goes before the character only when _xxx_x_xxxxx__x__x_____ is off for
            // this run.
            if (run._x_xxxx_____x__xx_xx__x)
            {
                if (!run._xxx_x_xxxxx__x__x_____)
                {
                    builder.Append('\\');
                }
            }
            // The character comes after all opening text, so every span opened for this run starts
            // before it.
            if (run._x_x_xxxxxxxxxxxx_____x.HasValue)
            {
                builder.Append(run._x_x_xxxxxxxxxxxx_____x);
            }
            // The position is the output length after everything this run wrote. A repeated marker
            // kind overwrites the earlier position.
            if (run._x__x_xxx_xx_x__x__xxxx)
            {
                switch (run._x__x_x____xx___x_xx_x_)
                {
                    case _x__x__xxx_xxxxx_x__xx__.__x___xxx_______x__xx__:
                        firstMarkerPosition = builder.Length;
                        break;
                    case _x__x__xxx_xxxxx_x__xx__.___x___x_xxx__x___xxx:
                        secondMarkerPosition = builder.Length;
                        break;
                    case _x__x__xxx_xxxxx_x__xx__.___x_xx_x___xx_x_xxx_xx:
                        thirdMarkerPosition = builder.Length;
                        break;
                }
            }
            // State is saved last, including any flags changed by bridging, so the next pass
            // compares against it, as does the closing pass.
            previousLink = run._x_x__xxxxx__x_x_xx___x;
            previousStyleName = run.__x_____x_____xx_x______;
            previousFont = run._xx_x___xx_xxx_xxx_x__x;
            previousForeground = run._xxx_x_x_x_x_xx_xx___xx_;
            previousBackground = run._xx_xxx___xx_xx_xx_____;
            previous = run;
        }
        return builder.ToString();
    }
    /// <summary>
    /// Finds the first and last paragraphs carrying the flag, and the indexes of the first and last
    /// marker runs inside them. At least one paragraph must carry the flag; otherwise the paragraph
    /// is null and the next line fails. An index is -1 when that paragraph has no marker run.
    /// </summary>
    private void __x_xxx_x_x_x__xx___x__(List<_xxxx_xxxx_xxx__x_xx_xxx> paragraphs, out _xxxx_xxxx_xxx__x_xx_xxx firstParagraph, out _xxxx_xxxx_xxx__x_xx_xxx lastParagraph, out int firstMarkerIndex, out int lastMarkerIndex)
    {
        firstParagraph = paragraphs.FirstOrDefault(p => p._x__x__xxx__x_x__xxxxx_x);
        firstMarkerIndex = firstParagraph._xx____xx____xxxx__.FindIndex(r => r._x__x_xxx_xx_x__x__xxxx);
        lastParagraph = paragraphs.LastOrDefault(p => p._x__x__xxx__x_x__xxxxx_x);
        lastMarkerIndex = lastParagraph._xx____xx____xxxx__.FindLastIndex(r => r._x__x_xxx_xx_x__x__xxxx);
    }
    /// <summary>
    /// Rebuilds the list while counting markers across all paragraphs in order. Content before the
    /// first marker and after the third is kept; while the count is 1 or 2, unflagged paragraphs
    /// and non-marker runs are dropped. Second and later markers move into the paragraph that
    /// received the first marker. The result holds new paragraph objects, not the input paragraphs.
    /// </summary>
    private List<_xxxx_xxxx_xxx__x_xx_xxx> __x_______xxx_xx___x___x(List<_xxxx_xxxx_xxx__x_xx_xxx> paragraphs)
    {
        List<_xxxx_xxxx_xxx__x_xx_xxx> result = new();
        int markerCount = 0;
        _xxxx_xxxx_xxx__x_xx_xxx markerParagraph = null;
        foreach (_xxxx_xxxx_xxx__x_xx_xxx paragraph in paragraphs)
        {
            if (!paragraph._x__x__xxx__x_x__xxxxx_x)
            {
                // Unflagged paragraphs are copied only before any marker or when exactly three
                // have been seen. A count of 1, 2 or more than 3 adds nothing.
                if (markerCount == 0 || markerCount == 3)
                {
                    // The copy is built from the source's properties and index value, and all
                    // source runs are inserted at position 0.
                    _xxxx_xxxx_xxx__x_xx_xxx copy = new(new _xx__x_x___x_x___x_____(paragraph._xxxxxxx_xxxxx_x__x_x__x), paragraph.______xx_xxxxx_x___x_xxx);
                    result.Add(copy);
                    copy.___xx___xx___x_x___x__xx(0, paragraph._xx____xx____xxxx__);
                }
                else if (markerCount <= 0)
                {
                    continue;
                }
            }
            else
            {
                // A flagged paragraph is rebuilt run by run so that markers and the runs between
                // them can be redirected.
                _xxxx_xxxx_xxx__x_xx_xxx rebuilt = new(new _xx__x_x___x_x___x_____(paragraph._xxxxxxx_xxxxx_x__x_x__x), paragraph.______xx_xxxxx_x___x_xxx);
                foreach (var run in paragraph._xx____xx____xxxx__)
                {
                    if (run._x__x_xxx_xx_x__x__xxxx)
                    {
                        markerCount++;
                        // firstMarker is read before markerParagraph is set. It is null for the
                        // first marker and is used from the second marker on, when it is the first
                        // marker run of markerParagraph.
                        var firstMarker = markerParagraph?._xx____xx____xxxx__.FirstOrDefault(r => r._x__x_xxx_xx_x__x__xxxx);
                        if (markerCount == 1)
                        {
                            markerParagraph = rebuilt;
                            rebuilt.___xx__x_xxxxx_x_x_x___x(run);
                        }
                        else
                        {
                            // Later markers receive the first marker and are appended to its
                            // paragraph, not to the paragraph they came from.
                            run.__x__xx__xxxx___xxx_____(firstMarker);
                            markerParagraph.___xx__x_xxxxx_x_x_x___x(run);
                        }
                    }
                    else if (markerCount == 0 || markerCount == 3)
                    {
                        if (markerCount == 0)
                        {
                            rebuilt.___xx__x_xxxxx_x_x_x___x(run);
                        }
                        else
                        {
                            // After the third marker, the remaining runs go to the marker
                            // paragraph, except runs with __xx____xxxx_x_x__x____x set, which are
                            // dropped.
                            if (!run.__xx____xxxx_x_x__x____x)
                            {
                                markerParagraph.___xx__x_xxxxx_x_x_x___x(run);
                            }
                        }
                    }
                }
                // A rebuilt paragraph whose runs all went elsewhere, such as one holding only
                // later markers, is not added.
                if (rebuilt._xx____xx____xxxx__.Count > 0)
                {
                    // The heading check reads the first input paragraph's value, not this
                    // paragraph's. When that value is a real heading, this is the first result
                    // entry, its first run is a marker and _x_xxxxx_xxx_xxxx____xxx holds, the
                    // heading value is replaced.
                    var headingStyle = paragraphs[0]._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__;
                    if (headingStyle != 0 && headingStyle != __x___x_xx__x__xxx_xxxxx.___xxxx_xx_xxx_____x___x)
                    {
                        if (rebuilt._xx____xx____xxxx__.First()._x__x_xxx_xx_x__x__xxxx && rebuilt._x_xxxxx_xxx_xxxx____xxx)
                        {
                            if (result.Count == 0)
                            {
                                rebuilt._xxxxxxx_xxxxx_x__x_x__x._xxx__x_x_x_xxx____xx__ = __x___x_xx__x__xxx_xxxxx._xx___xx___x__xx_x_x__x;
                            }
                        }
                    }
                    result.Add(rebuilt);
                }
            }
        }
        // If an odd number of input paragraphs contain a __xx____xxxx_x_x__x____x run, a paragraph
        // with one such run is appended. It is numbered one past the last result entry, so the
        // result must not be empty here.
        if (paragraphs.Where(p => p._xx____xx____xxxx__.Any(r => r.__xx____xxxx_x_x__x____x)).Count() % 2 != 0)
        {
            _xxxx_xxxx_xxx__x_xx_xxx closingParagraph = new(new _xx__x_x___x_x___x_____(), result.Last().______xx_xxxxx_x___x_xxx + 1);
            closingParagraph.___xx__x_xxxxx_x_x_x___x(new __xxxxxx___x____xx_x_(null, false)
            {
                __xx____xxxx_x_x__x____x = true
            });
            result.Add(closingParagraph);
            // A further empty paragraph follows when the check on the input's last index plus one
            // succeeds; it is numbered after the added paragraph.
            if (_xx_x__xx_x_xxxxx__x_xx._xxxx____x__x_x___x_____(_x___xxxx_xx_x___xx____._xx_xxx__x_xx_x_x___x_(paragraphs.Last().______xx_xxxxx_x___x_xxx + 1)))
            {
                _xxxx_xxxx_xxx__x_xx_xxx trailingParagraph = new(new _xx__x_x___x_x___x_____(), result.Last().______xx_xxxxx_x___x_xxx + 1);
                result.Add(trailingParagraph);
            }
        }
        return result;
    }
}
