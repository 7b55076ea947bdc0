/*
 * Turns typed input and pasted content into edits on the sheet. Typed input is matched against the
 * text before the start position to decide on an auto-format replacement. Replacement text is
 * narrowed to the part that really changed before the delete and insert. Pasted images are saved
 * as files and inserted as a reference, and pasted rich or multi-line text is routed either to
 * link insertion or to plain insertion. Every path reads the same members,
 * ___xxx__xxx__xx______xxx, __xx_x__xx_xxx_x__xxx and __x_xx_x__x_xx____x___, for positions, flags
 * and conversions.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using SkiaSharp;
using Ixlerio._xxxxx_____x_x_x_xx_____;
using Ixlerio._xxxxx_____x_x_x_xx_____._x__xx______x_x____x__x;
using Ixlerio._xxxxx_____x_x_x_xx_____._xx__xx__x_x_xx_xx__xxx;
using WelreLio._x__x_xx___x___xxx__xxx_.__xx__xxx__x___;
using WelreLio._x__x_xx___x___xxx__xxx_;
using WelreLio._x__x_xx___x___xxx__xxx_.__x___xx__xx___xx__xx___;
using Platform;

namespace Ixlerio._x_xx_x____x_x_x_xx__xx;

public partial class _______x_xx___x____x_x__ : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// Forwards a text and key pair to WelreLio.EncodedStringTable.Decode, and every string literal
    /// passed through it below is used only in its decoded form.
    /// </summary>
    private static string _x_xx_xxx__x_xxxx___x_x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    #region Internal Methods — Auto Formatting
    /// <summary>
    /// Returns the replacement text for the typed string _xx__xx__x_xx_xxx__xx__x, or null when no
    /// rule applies. The first out tells the caller a replacement was built and the second whether
    /// it came from the marker-based path. Both outs are true only on that path and false
    /// everywhere else.
    /// </summary>
    internal string _xxxxx_____x__x__x___x_x(string _xx__xx__x_xx_xxx__xx__x, _xx__xx_x__x__xx_xx___xx ________x____xx__x__x_xx, out bool _xxxx_x_x_xx_xxx___xxxxx, out bool _x__x__xxx_x_xx_x__x___x)
    {
        var _______x_xx__xx__x_xxxx = default(string);
        // Takes the block text at the start position and cuts it at the start offset, so newText
        // holds only what precedes the position. The offset must not exceed the block text length,
        // or Substring throws.
        string? newText = __xx_x__xx_xxx_x__xxx._xx_____xxx_x_x_x_x____x(________x____xx__x__x_xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__)
            .Substring(0, ________x____xx__x__x_xx.___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_);
        _xxxx_x_x_xx_xxx___xxxxx = false;
        _x__x__xxx_x_xx_x__x___x = false;
        string? data = null;

        // This early exit returns the prefix itself rather than null, with both outs still false.
        if (!__xx_x__xx_xxx_x__xxx.__x_____xx_x___x || __xx_x__xx_xxx_x__xxx._x____xxxx__xxx_x_x_x_(________x____xx__x__x_xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__)) return newText;

        if (__xx_x__xx_xxx_x__xxx._x_xxx__xxxxx__x___x_(________x____xx__x__x_xx.___xxxxxx___x___xx__x_x_, ________x____xx__x__x_xx.__x_x_xxx_x_xxx__x_x_))
        {
            // Fetches the block text together with index, where the block text starts in newText,
            // and a string that is stripped out after the markers are placed.
            var _x____x_x___xxx_x_x_x = __xx_x__xx_xxx_x__xxx._x_x__xxxx_x_xxxxx_xxx_x(________x____xx__x__x_xx.___xxxxxx___x___xx__x_x_, true, out var index, out var _x__xxx__x_x_xx_xxx_x_);
            // Both offsets are rebased from the line start to index, so they address positions
            // inside the fetched text.
            var length = ________x____xx__x__x_xx.___xxxxxx___x___xx__x_x_.___x_x___xx_x_xxxxxx__x_ - index;
            var hLength = ________x____xx__x__x_xx.__x_x_xxx_x_xxx__x_x_.___x_x___xx_x_xxxxxx__x_ - index;
            // The insert at hLength runs first, so length still points at the same character as
            // long as length is not greater than hLength. The returned string is then removed from
            // the result.
            var _x_x_x_x__x____x_xxx__ = _x____x_x___xxx_x_x_x.Insert(hLength, Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx.___xx_xx_xxx_xx___x__x_).Insert(length, Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx._x_xxxxx___xx___x___x___).Replace(_x__xxx__x_x_xx_xxx_x_, "");
            // Cleared before the callback, which is the only place that assigns a result. If the
            // callback bails out, it stays null and nothing is replaced.
            _______x_xx__xx__x_xxxx = null!;

            __x_xx_x__x_xx____x___.__x__xxx__xx___x_____x_x(_x_x_x_x__x____x_xxx__, true, _x_xx__xxx__xxxx_x__x =>
            {
                // Copies the outer flag into the callback's object so it processes the marked text
                // under the same setting.
                _x_xx__xxx__xxxx_x__x.__x_____xx___x_x_____x_ = ___xxx__xxx__xx______xxx.__x_____xx___x_x_____x_;
                var _xx_xx___xx__x___xxxx_ = _x_xx__xxx__xxxx_x__x.__xx__xx_____xxxx___x___(_xx__xx__x_xx_xxx__xx__x, _x_xx__xxx__xxxx_x__x.___xxxx_x_x___x___xx, out var _______x__xx_xx_x__x___, out var __xxx__x_xxx_x_xxxx_x);
                // A null result leaves the outer variable null, so the method returns null with
                // both outs false.
                if (_xx_xx___xx__x___xxxx_ is null) return;

                _x_xx__xxx__xxxx_x__x.___xxx__x_xxxx_xxxx__xx_(_xx_xx___xx__x___xxxx_, new __xxx__xx______x_____(_x_xx__xxx__xxxx_x__x.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_.___xxxxxxxx__xx__xx__x__, 0),
                    _x_xx__xxx__xxxx_x__x.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, out var _, false);

                // Reads the range produced after the insert. The text between that range's start
                // and the current start becomes the replacement.
                _x_xx__xxx__xxxx_x__x.__xxx_x_____xx__xx___x_.___xxxxxx_x_xxxx_xxx_xx_(_x_xx__xxx__xxxx_x__x.__xxx_x_____xx__xx___x_._x_xx___x_x_x___x_xxx_x, true, out var __xxx__x_x__xx_____xxx, out var _x__x_x_x_xx_xxx_x_____);
                _______x_xx__xx__x_xxxx = _x_xx__xxx__xxxx_x__x.__xxx_x_____xx__xx___x_._x_x_x______x_x____xxxxx(__xxx__x_x__xx_____xxx, _x_xx__xxx__xxxx_x__x.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_, false)!;
            });

            if (_______x_xx__xx__x_xxxx is not null)
            {
                // Swaps a decoded piece in the produced text for a shared constant before
                // splicing.
                _______x_xx__xx__x_xxxx = _______x_xx__xx__x_xxxx.Replace(_x_xx_xxx__x_xxxx___x_x("Å", "È\u009EÄ£"), Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_.________x_x__xx___x___x);
                // Remove(index) drops everything from index to the end, and the produced text is
                // appended there. For example, with newText "ab> x" and index 2, data becomes "ab"
                // plus the produced text.
                data = newText.Remove(index);
                data = data.Insert(index, _______x_xx__xx__x_xxxx);
                _xxxx_x_x_xx_xxx___xxxxx = true;
                _x__x__xxx_x_xx_x__x___x = true;
            }

            return data;
        }
        else if (___xxx__xxx__xx______xxx.__x_____xx___x_x_____x_)
        {
            // This branch runs only when the flag is set. Each typed string selects its own set of
            // prefix rules, and a prefix matching none of them yields null.
            if (_xx__xx__x_xx_xxx__xx__x == _x_xx_xxx__x_xxxx___x_x("\u009A", "º¤\u0011J\u000FÆ¢Z"))
            {
                // Only exact matches count: a backslash-escaped *, -, +, # or >, or an escaped run
                // of two to six #, each followed by one space. For example, "\\#\\# " alone
                // matches, but "a\\#\\# " does not.
                switch (newText)
                {
                    case "\\* ":
                        data = _x_xx_xxx__x_xxxx___x_x("lm", "±\u008B\rûÁ\"ã£\u008DOßRgc");
                        break;
                    case "\\- ":
                        data = _x_xx_xxx__x_xxxx___x_x("\u0082\u0096", "");
                        break;
                    case "\\+ ":
                        data = _x_xx_xxx__x_xxxx___x_x("\u0089\u0089", "Å+=t´ÛRïn");
                        break;
                    case "\\# ":
                        data = _x_xx_xxx__x_xxxx___x_x("²¸", "«\tÃ\u0019\u0093°ÖN");
                        break;
                    case "\\> ":
                        data = _x_xx_xxx__x_xxxx___x_x("\u0087à", "\u00ADÀs×1-ô");
                        break;
                    case "\\#\\# ":
                        data = _x_xx_xxx__x_xxxx___x_x("", "|µ\u0087qÖ ±u\u0010");
                        break;
                    case "\\#\\#\\# ":
                        data = _x_xx_xxx__x_xxxx___x_x("çèñù", "D¿ÝâGK\u00965¯\u0087ºfmÙ");
                        break;
                    case "\\#\\#\\#\\# ":
                        data = _x_xx_xxx__x_xxxx___x_x("øÁÊÓ×", "\u008Fhº)òC\u000BË¿éB");
                        break;
                    case "\\#\\#\\#\\#\\# ":
                        data = _x_xx_xxx__x_xxxx___x_x("ÉÒÛ#$.", "");
                        break;
                    case "\\#\\#\\#\\#\\#\\# ":
                        data = _x_xx_xxx__x_xxxx___x_x("R[\\¥®·»", "\u0090p1?-í8Â\u0002");
                        break;
                }
                // When the prefix ends with this suffix, the last three characters are swapped for
                // another piece before newText is parsed as a numbered item.
                if (newText.EndsWith(_x_xx_xxx__x_xxxx___x_x("¤.'", "")))
                {
                    newText = newText.Remove(newText.Length - 3) + _x_xx_xxx__x_xxxx___x_x("IN", "ë§Zyôö\u00959");
                    var lineKind = __xx_x__xx_xxx_x__xxx.___x__xx_____x_____xx__(___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_,
                        ___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.__x_x_xxx_x_xxx__x_x_, out _, false);

                    // Builds the item text only if the parse succeeds and the current line is not
                    // already BulletOrdered. Otherwise any value set by the switch above is kept.
                    if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._x_xxxx__x_xxx__x_xx_x_(newText, out var number, out var _xxx______x__xx_xxx__x, out var _, out var _x_xxx_xx__x____xx_xx) && lineKind != __x__xxxxx___x___xxx_xx_.BulletOrdered)
                    {
                        // Joins the fourth parse output and then the second one, which is the
                        // reverse of their order in the call, followed by a decoded separator.
                        data = $"{_x_xxx_xx__x____xx_xx}{_xxx______x__xx_xxx__x}" + _x_xx_xxx__x_xxxx___x_x("ÀÕ", "WN\u0081Ç");
                    }
                }
            }
            else if (_xx__xx__x_xx_xxx__xx__x == _x_xx_xxx__x_xxxx___x_x("ÚÐ", "Áëæñ\u0006k"))
            {
                // Whole-string comparisons against two groups, where each group maps to its own
                // replacement and anything else leaves data null.
                if (newText == _x_xx_xxx__x_xxxx___x_x("\u0088ñÂµ«×¢[", "TºéÛ½ê\u0008ä\u0080G") || newText == _x_xx_xxx__x_xxxx___x_x("ÄÄ\u0086ñé", "<w¿%®\u000BL") || newText == _x_xx_xxx__x_xxxx___x_x("", "") || newText == _x_xx_xxx__x_xxxx___x_x("", "\n\u0087Fê\u0091~") || newText == _x_xx_xxx__x_xxxx___x_x("\u0089\u0087¿·", "E\u0014ºÁ×&+¢ß)\u0003") || newText == _x_xx_xxx__x_xxxx___x_x("", "\u0083§\rö\u0006o_ß"))
                    data = _x_xx_xxx__x_xxxx___x_x("ÎÊ", "\u008C-èAHÓÛK");
                else if (newText == _x_xx_xxx__x_xxxx___x_x("ejg\u0012\u000E$?7", "") || newText == _x_xx_xxx__x_xxxx___x_x("qoC\u001E\u0014", "~1\u009EÞÕ¿Ãs-") || newText == _x_xx_xxx__x_xxxx___x_x("\u000Coa9\u0014\u0012", "o\u0007ö¾«Ö«ã"))
                    data = _x_xx_xxx__x_xxxx___x_x("\u0003\u000F", "i+e.\u0097-A\u0085");
            }
            else if (_xx__xx__x_xx_xxx__xx__x == _x_xx_xxx__x_xxxx___x_x("Q9", "&\u0004d~\u0082´X Õ~"))
            {
                if (newText == _x_xx_xxx__x_xxxx___x_x("\u009Dåâû", "gûH\u0016\u0090]") || newText == _x_xx_xxx__x_xxxx___x_x("D,ZS", "ß\u009C#É\\\\p\r\\") || newText == _x_xx_xxx__x_xxxx___x_x("¡¾Æ\u008C", "") || newText == _x_xx_xxx__x_xxxx___x_x("\u0005M;CX", "\u008EZ1?¦¤-Im") || newText == _x_xx_xxx__x_xxxx___x_x("N6\\$R", "?Ùäe+'\u0094¹wX") || newText == _x_xx_xxx__x_xxxx___x_x("åíê\u0092ø", "\nÇyn\u009E+¹") || newText == _x_xx_xxx__x_xxxx___x_x("\u0081É·ß¥,", "7)b\u001B\u000C©\t\u00A0~µQpÛ"))
                    data = _x_xx_xxx__x_xxxx___x_x("NG\\r", "");
            }
            else if (_xx__xx__x_xx_xxx__xx__x == _x_xx_xxx__x_xxxx___x_x("H?", "\u001Bw¨Øk9\u001F_"))
            {
                string _xxx_xxx__xxxx_x_xx_x_ = _x_xx_xxx__x_xxxx___x_x("&¥Ô«", "ò\u0084¡aðó©$ªJL");
                // The length guard keeps the Substring start from going negative, so a prefix
                // shorter than the suffix simply fails the test.
                if (newText.Length >= _xxx_xxx__xxxx_x_xx_x_.Length && newText.Substring(newText.Length - _xxx_xxx__xxxx_x_xx_x_.Length, _xxx_xxx__xxxx_x_xx_x_.Length) == _xxx_xxx__xxxx_x_xx_x_)
                    data = _x_xx_xxx__x_xxxx___x_x("\u0082\u0089", "Ë\u0089/\"\u0087") + Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx.___xxx_x_xxxx_xxxxxxx + _x_xx_xxx__x_xxxx___x_x("\u00A0¯", "-\u0004I\n!Ý\u008E");
            }

            // Null here means no rule matched for this typed string.
            return data;
        }
        else
        {
            // When the flag is off, only this one typed string has rules, compared by whole-string
            // equality just like the branch above.
            if (_xx__xx__x_xx_xxx__xx__x == _x_xx_xxx__x_xxxx___x_x(".", "ÞS¶\u008A¼m!Ö"))
            {
                if (newText == _x_xx_xxx__x_xxxx___x_x("/&", "ÌS'Zï;¥\u009E¯\u0087B") || newText == _x_xx_xxx__x_xxxx___x_x("¶Ô¦", "") || newText == _x_xx_xxx__x_xxxx___x_x("ï\u008Dý¹", "") || newText == _x_xx_xxx__x_xxxx___x_x("du\u0007>", "¨\u0011i+¾á÷\u0080eº+¤Ù") || newText == _x_xx_xxx__x_xxxx___x_x("\u009D\u0090", "") || newText == _x_xx_xxx__x_xxxx___x_x("ï\u008D\u0080", ""))
                    data = _x_xx_xxx__x_xxxx___x_x("ìè", "¿é¹^|¾ÏUÁ)óâ%");
                else if (newText == _x_xx_xxx__x_xxxx___x_x("/ ", "ÁÈ¹q\u0014") || newText == _x_xx_xxx__x_xxxx___x_x("Lfx", "]\"ÆÐæ\r+\u0090\u001A3") || newText == _x_xx_xxx__x_xxxx___x_x("¿ýÕé", ""))
                    data = _x_xx_xxx__x_xxxx___x_x("$6", "");
            }
            return data;
        }
    }
    #endregion

    #region Public Methods — Normal Text

    /// <summary>
    /// Public entry point that always passes false for the last parameter of the private overload.
    /// </summary>
    public void _valleren_xxxxx(string __xx_x_x___xxxxxxx_x__x_, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ ___xxx__x__xx___xx_x_x, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ _x_xx__xxx_______xxxx__x, out bool __xx_xx___xx___xxx___xxx, bool _x_xx_x__xx__xxx______ = false)
        => _valleren_xxxxx(__xx_x_x___xxxxxxx_x__x_, ___xxx__x__xx___xx_x_x, _x_xx__xxx_______xxxx__x, out __xx_xx___xx___xxx___xxx, _x_xx_x__xx__xxx______, false);

    /// <summary>
    /// Replaces the text between the two positions with the given text, touching only the differing
    /// middle. The out is set only by the insert call, so it stays false when nothing is inserted.
    /// </summary>
    private void _valleren_xxxxx(string __xx_x_x___xxxxxxx_x__x_, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ ___xxx__x__xx___xx_x_x, Ixlerio._xxxxx_____x_x_x_xx_____.__xxx__xx______x_____ _x_xx__xxx_______xxxx__x, out bool __xx_xx___xx___xxx___xxx, bool _x_xx_x__xx__xxx______, bool ___x_x____x__xxxx____x)
    {
        __xx_xx___xx___xxx___xxx = false;
        // Current text between the two positions, used only for comparison and diffing.
        var _xx_x_x___xxxxx_xxx_xx_x__x = __xx_x__xx_xxx_x__xxx._x_x_x______x_x____xxxxx(___xxx__x__xx___xx_x_x, _x_xx__xxx_______xxxx__x, false);

        // Identical text means no edit, so no delete, insert or grouping call is made.
        if (_xx_x_x___xxxxx_xxx_xx_x__x == __xx_x_x___xxxxxxx_x__x_) return;

        var _xx_x______xx_xx_x____xx = _______x_xx___x____x_x__._xx_x______xx_xx_x____xx(_xx_x_x___xxxxx_xxx_xx_x__x, __xx_x_x___xxxxxxx_x__x_);
        // The suffix is measured only on the parts after the common prefix, so prefix and suffix
        // can never overlap.
        var _x__xx_x_xx_____x_x_xxxx = _xx__xx__x__xx_x___xx__x(_xx_x_x___xxxxx_xxx_xx_x__x.Substring(_xx_x______xx_xx_x____xx), __xx_x_x___xxxxxxx_x__x_.Substring(_xx_x______xx_xx_x____xx));
        if (_xx_x______xx_xx_x____xx > 0 || _x__xx_x_xx_____x_x_xxxx > 0)
        {
            // For old "hello" and new "help", the prefix is 3 and the suffix of "lo" versus "p" is
            // 0. The middle length is then max(0, 4 - 3) = 1, giving the new text "p". The old
            // span is max(0, 5 + 1 - 4) = 2, which equals the old length minus the prefix and the
            // suffix.
            var _x_____xx____xxx_xxx__ = Math.Max(0, __xx_x_x___xxxxxxx_x__x_.Length - (_xx_x______xx_xx_x____xx + _x__xx_x_xx_____x_x_xxxx));
            var _x_xxxxx__x_xx_xx______ = Math.Max(0, _xx_x_x___xxxxx_xxx_xx_x__x.Length + _x_____xx____xxx_xxx__ - __xx_x_x___xxxxxxx_x__x_.Length);

            __xx_x_x___xxxxxxx_x__x_ = __xx_x_x___xxxxxxx_x__x_.Substring(_xx_x______xx_xx_x____xx, _x_____xx____xxx_xxx__);
            // The start moves forward by the prefix length. The end is then measured from the
            // moved start, not from the original one, so it covers exactly the old span.
            ___xxx__x__xx___xx_x_x = __xx_x__xx_xxx_x__xxx._x___x_x__x_xxx_xx(___xxx__x__xx___xx_x_x, _xx_x______xx_xx_x____xx, false);
            _x_xx__xxx_______xxxx__x = __xx_x__xx_xxx_x__xxx._x___x_x__x_xxx_xx(___xxx__x__xx___xx_x_x, _x_xxxxx__x_xx_xx______, false);
        }

        // An opening call made before the edits and paired with the closing call after them, with
        // the last parameter passed through.
        _x__xx_xxxxx_x___x__xx(_x_xx_xxx__x_xxxx___x_x("WK_VH5\u001C*.)6\u000E\u0002\u0015áäçûûñËßßÚ", "\u0001~ô©d/MkP\n["), ___x_x____x__xxxx____x);
        // The delete is skipped when the narrowed range is empty, as in a pure insertion like "aa"
        // to "aaa".
        if (___xxx__x__xx___xx_x_x != _x_xx__xxx_______xxxx__x) __xx_x__xx_xxx_x__xxx._xxxx_x____x_x_xxxx__xx_(___xxx__x__xx___xx_x_x, _x_xx__xxx_______xxxx__x, __xx_xxxx______xx______x, out _, _x_xx_x__xx__xxx______);
        if (__xx_x_x___xxxxxxx_x__x_.Length > 0) __xx_x__xx_xxx_x__xxx._x___x_x____x____x_xx___(___xxx__x__xx___xx_x_x, __xx_x_x___xxxxxxx_x__x_, __xx_xxxx______xx______x, out _, out __xx_xx___xx___xxx___xxx, _x_xx_x__xx__xxx______);

        __xx_xx_x_xx___x_x__xx_x(_x_xx_xxx__x_xxxx___x_x("", ""));
    }

    /// <summary>
    /// Counts equal leading characters. "abcd" and "abxy" give 2, and when one string starts with
    /// the other the shorter length is returned.
    /// </summary>
    private static int _xx_x______xx_xx_x____xx(string ___x___xxxxx_xxx_xx_x__x, string ____x_x__xxxx___x__xx_)
    {
        int _x_xx_x__xxxxx_xx_ = Math.Min(___x___xxxxx_xxx_xx_x__x.Length, ____x_x__xxxx___x__xx_.Length);
        for (var i = 0; i < _x_xx_x__xxxxx_xx_; i++) if (___x___xxxxx_xxx_xx_x__x[i] != ____x_x__xxxx___x__xx_[i]) return i;
        return _x_xx_x__xxxxx_xx_;
    }

    /// <summary>
    /// Counts equal trailing characters by indexing from each end. "abcd" and "xcd" give 2, and two
    /// empty strings give 0.
    /// </summary>
    private static int _xx__xx__x__xx_x___xx__x(string __xxx__xxx___x_xx_x_xx, string __xx__x_x____xxxx__xx)
    {
        int _xx_x__xxxxxxx_x_xx_x__ = Math.Min(__xxx__xxx___x_xx_x_xx.Length, __xx__x_x____xxxx__xx.Length);
        for (var i = 0; i < _xx_x__xxxxxxx_x_xx_x__; i++) if (__xxx__xxx___x_xx_x_xx[__xxx__xxx___x_xx_x_xx.Length - 1 - i] != __xx__x_x____xxxx__xx[__xx__x_x____xxxx__xx.Length - 1 - i]) return i;
        return _xx_x__xxxxxxx_x_xx_x__;
    }

    #endregion

    #region Public Methods — Images

    /// <summary>
    /// Saves the bitmap as a new file under a GUID-based name, registers its path and inserts a
    /// text reference to it. Returns silently when the feature flag or the target check fails.
    /// </summary>
    public void ___xxxx__x_xxx___x_xxx_(SKBitmap _xx_xxxxxxx__xx__x__x__)
    {
        if (!___xxx__xxx__xx______xxx._x__xxxxxx_x_x_x__xx__) return;

        var _xxx_x_x__x__xx___xxxxx = _xx_____x_x_xx_xx__x_x__._xxxxx___x_xx_________x;
        if (!__xx_x__xx_xxx_x__xxx.__x_____xx_x___x || __xx_x__xx_xxx_x__xxx._x____xxxx__xxx_x_x_x_(_xxx_x_x__x__xx___xxxxx.___xxxxxxxx__xx__xx__x__)) return;

        var _x_xxxx__xx__xxxx__ = Guid.NewGuid();
        var _xx_x_xxx__x_x_xxx__xx = _xx__x_xx_xx__x_xx_x_x__._x_xxxx_x_xxx___x_xx__x;
        // The GUID makes each saved file name unique. The extension comes from the same settings
        // object that supplies the save format and quality.
        var _xxxx___x__xx__x__xx__ = ___xxx__xxx__xx______xxx.___x_xxx_x______xx + _x_xx_xxx__x_xxxx___x_x("\u0017", "\u0013ö6÷ió\u00A0\u0097ð") + $"{_x_xxxx__xx__xxxx__}" + _x_xx_xxx__x_xxxx___x_x("Q", "") + _xx_x_xxx__x_x_xxx__xx;
        var _x__x___xx_x_x___xxxx_ = Path.Combine(__xx_x__xx_xxx_x__xxx._x_xxxxxx_x_x_x_xxx(_xxx_x_x__x__xx___xxxxx), _xxxx___x__xx__x__xx__);

        // A save that throws is logged with code 6710 and ends the method without inserting
        // anything.
        try { __x_xx_x__x_xx____x___.____x_x_xxx__x_xxx___(_xx_xxxxxxx__xx__x__x__, _x__x___xx_x_x___xxxx_, _xx__x_xx_xx__x_xx_x_x__._xx__xxxx___xxx_x__x_x_, _xx__x_xx_xx__x_xx_x_x__.____x___x___xx___x_xxx__); }
        catch (Exception _xxx___xx_x_xx) { __xx____x_xx___xxx___x_x._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_x_xx_xxx__x_xxxx___x_x("ìÐÑÓ£©ô¯\u008DÉ\u0083\u0096\u0088c-vrVDQG\u001E!9!3\u000F\u000FO\u0006\u001C÷ÿ÷·\u0080âÖÖÙ³¾¸·±ÜÍ", "") + $"{_xxx___xx_x_xx}"), 6710); return; }
        // A save that reports no error but leaves no file is logged with code 6714, and nothing is
        // inserted.
        if (!File.Exists(_x__x___xx_x_x___xxxx_)) { __xx____x_xx___xxx___x_x._xx_x___xx_xxxx_xx_x__x(___x__x__xx___x_xx__xx_.__xxx__x____x_xxx_xx_x__(_x_xx_xxx__x_xxxx___x_x("\u0092º\u008B\u0085\u0095\u0093Þrb4hC_U\u0017\\,8>;\u0011H\u000B\u0003\u000Fíåõ¹ÐÆÝÁÙãçñ¼°\u0083\u009EÔ\u0095l~1}gO^@\u001B#=p", "") + _x__x___xx_x_x___xxxx_), 6714); return; }

        _x___x_x_x_xxxxx_x_____(_x__x___xx_x_x___xxxx_);
        var _____xxxx__xx_xx_x_x_ = _x_xx_xxx__x_xxxx___x_x("B1,P", "") + _xxxx___x__xx__x__xx__ + _x_xx_xxx__x_xxxx___x_x("\u009E", "");
        // When the check on the current position is true, the reference text gets an extra leading
        // piece.
        if (__xx_x__xx_xxx_x__xxx.__x_xx_xx_x___xxx_xxxx(_xxx_x_x__x__xx___xxxxx.___xxxxxxxx__xx__xx__x__)) _____xxxx__xx_xx_x_x_ = _x_xx_xxx__x_xxxx___x_x("è", "") + _____xxxx__xx_xx_x_x_;

        ___xxxx_____xx_x_x__x_x_(_____xxxx__xx_xx_x_x_, out _, out _);
    }

    /// <summary>
    /// Passes the saved file path on to ___xxx__xxx__xx______xxx.
    /// </summary>
    private void _x___x_x_x_xxxxx_x_____(string _xx_x__x_x__x__x___x_x_) => ___xxx__xxx__xx______xxx._x__x___x_x_xx_xx_xxx_x_(_xx_x__x_x__x__x___x_x_);
    #endregion

    #region Public Methods — Rich Text Manipulation

    /// <summary>
    /// Converts the given text, then either inserts the links found in it or inserts the text as a
    /// whole. The bool is passed on to the conversion.
    /// </summary>
    public void ___x__xx______xxxx__x_xx(string _x_x_x_x__x____x_xxx_x_, bool ___x___xxx__xx________)
    {
        var _xxx_x_x__x__xx___xxxxx = _xx_____x_x_xx_xx__x_x__._xxxxx___x_xx_________x;
        // True when the flag is off or the current position passes the check. This path skips link
        // parsing, and its text gets one more conversion step.
        var _xx_xx__xx_x__x_x_xx_xx = !__xx_x__xx_xxx_x__xxx.__x_____xx_x___x || __xx_x__xx_xxx_x__xxx._x____xxxx__xxx_x_x_x_(_xxx_x_x__x__xx___xxxxx.___xxxxxxxx__xx__xx__x__);
        var _xx_x___xx_xx_x__xxxxx = Ixlerio._xxxxx____x_x____xxxxx._x_xx__x_x__x__xxxxxx_.__x__x__x__xx__x__x_x_x(_x_x_x_x__x____x_xxx_x_, false, false, ___x___xxx__xx________);

        // The extra replacement applies only when the original input contains the shared constant.
        if (_x_x_x_x__x____x_xxx_x_.Contains(Ixlerio._xxxxx_____x_x_x_xx_____._x__xx_______x_x______xx.__x__x_x__x_x_xxx____x)) _xx_x___xx_xx_x__xxxxx = _xx_x___xx_xx_x__xxxxx.Replace(_x_xx_xxx__x_xxxx___x_x("Óê", "N%à\u0085#´#\u0013ûxQ"), _x_xx_xxx__x_xxxx___x_x("\u000B", ""));

        if (_xx_xx__xx_x__x_x_xx_xx) _xx_x___xx_xx_x__xxxxx = _xxx_xx__xx__xxxx____x__(_xx_x___xx_xx_x__xxxxx);
        else if (_xx__x_xx_xx__x_xx_x_x__._xxx___xxx_xx__xx__xx__x) _xx_x___xx_xx_x__xxxxx = ___xxx_____x_xx__xxxx_(_xx_x___xx_xx_x__xxxxx, _xxx_x_x__x__xx___xxxxx);

        List<Ixlerio._xxxxx_____x_x_x_xx_____._____xx__x__xx__xxxxxx>? links = null;
        var _x__xxx_____xx__xx___x_ = _xx_xx__xx_x__x_x_xx_xx ? __x_xx_x__x_xx____x___._x____xx_xxx____x____x__(_xx_x___xx_xx_x__xxxxx, true, false) : _xx_x___xx_xx_x__xxxxx;
        // Links are parsed only outside the path flagged above. A non-null list means the text is
        // inserted as links and nothing else happens.
        if (!_xx_xx__xx_x__x_x_xx_xx) links = __x_xx_x__x_xx____x___._xx_xx____xxx_x______(_x__xxx_____xx__xx___x_);
        if (links != null)
        {
            __xx_xx__xx_xx_xxx___xx_(links);
            return;
        }

        // Fallback insertion of the converted text, with false for the second argument.
        ___xxxx__x_xxx___x_xxx_(_x__xxx_____xx__xx___x_, false);
    }
    #endregion

    #region Public Methods — Multi-Line Text Processing
    /// <summary>
    /// Inserts pasted multi-line text, trying link insertion first when allowed. Otherwise the text
    /// goes in unchanged, with the given bool.
    /// </summary>
    public void _______xx_xxx_x_xx_xxxx(string _x_xx_xxx_x_x_____x__x_, bool _xxxx_x_xx___xxx__x__x_x)
    {
        __xx__x_xx__xxxxx_xx___(_x_xx_xxx_x_x_____x__x_, out var hasMultiple, out var hasSingle, out var lines, out var maxItems);
        // True only when at least one line parsed as a numbered item and none failed to parse.
        // Such all-item text is never routed to link parsing.
        var _xxx_____xx___x_xxxxx = hasMultiple && !hasSingle;
        List<Ixlerio._xxxxx_____x_x_x_xx_____._____xx__x__xx__xxxxxx>? links = null;

        // Links are also tried only when the flag is on and the current position passes the check.
        if (___xxx__xxx__xx______xxx.__x_____xx___x_x_____x_ && !_xxx_____xx___x_xxxxx && __xx_x__xx_xxx_x__xxx.__x_xx_xxxx_xxx_x_x_xx_(___xxx__xxx__xx______xxx.___xxxx_x_x___x___xx.___xxxxxx___x___xx__x_x_))
        {
            links = __x_xx_x__x_xx____x___._xx_xx____xxx_x______(_x_xx_xxx_x_x_____x__x_);
        }

        if (links != null)
        {
            __xx_xx__xx_xx_xxx___xx_(links);
            return;
        }

        ___xxxx__x_xxx___x_xxx_(_x_xx_xxx_x_x_____x__x_, _xxxx_x_xx___xxx__x__x_x);
    }

    /// <summary>
    /// Splits on '\n' alone, so a '\r' stays at the end of each line. The first out is true if any
    /// line parses as a numbered item and the second is true if any line does not. The int out is
    /// the largest parsed value. An empty input still yields one empty line, which is checked like
    /// any other.
    /// </summary>
    private void __xx__x_xx__xxxxx_xx___(string ____x_xx_xxx___x___x___, out bool ___xxx___xx_xxx_xxxx_, out bool _x_x_x___xx_x__x_x___x_x, out string[] _x_____x_____x__x___x, out int ____x_x_x__xx_xx_xxx___)
    {
        ___xxx___xx_xxx_xxxx_ = false;
        _x_x_x___xx_x__x_x___x_x = false;
        _x_____x_____x__x___x = ____x_xx_xxx___x___x___.Split('\n');

        ____x_x_x__xx_xx_xxx___ = 0;
        foreach (var _x__x__x__x_x_xx__x_ in _x_____x_____x__x___x)
        {
            if (Ixlerio._xxxxx_____x_x_x_xx_____._________x_xx_xx_x____x_._xx_____x__x___x___x_(_x__x__x__x_x_xx__x_, out int _xxx_xx__xx_x__xxxx_))
            {
                ___xxx___xx_xxx_xxxx_ = true;
                ____x_x_x__xx_xx_xxx___ = Math.Max(____x_x_x__xx_xx_xxx___, _xxx_xx__xx_x__xxxx_);
            }
            else _x_x_x___xx_x__x_x___x_x = true;
        }
    }
    #endregion
}
