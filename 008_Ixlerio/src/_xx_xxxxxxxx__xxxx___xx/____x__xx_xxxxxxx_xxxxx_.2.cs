/*
 * Turns lists of items, each holding a settings object and a list of character cells, into text,
 * and cuts such lists around marker cells (cells whose marker flag is set). The text builder walks
 * an item's cells once and compares each cell's flags and values with the previous cell's. Closing
 * text is written before opening text, and openings run in reverse order, so runs nest like
 * brackets. It also reports where three kinds of marker cell end up in the output. The other
 * methods find the first and last marker cells, remove the span from the first marker to the
 * third, or keep only that span, each counting markers in one running total across items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using WelreLio.Devices;
using Ixlerio._xx_xxxxxxxxx._____x_x_x;
using WelreLio;
using WelreLio._;
using Ixlerio.Media;
using Ixlerio.Media.svg;
using SkiaSharp;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx;

public partial class ____x__xx_xxxxxxx_xxxxx_
{
    /// <summary>
    /// Builds the text for one item: a prefix from its settings object, then each cell's closing
    /// and opening pieces, its content and its character. The three out values are offsets into the
    /// returned string, taken as builder.Length right after a marker cell of the matching kind is
    /// written. Each stays null when no such cell occurs, and a later cell of the same kind
    /// overwrites an earlier offset.
    /// </summary>
    private string __x_xxxx___x_____x_xxx(___x_xxx_x_x__x____x_xxx __xxxxx__x_xx___xxx___x, out int? _____xxx____xxx___xx__,
        out int? __xx__x_x__x__x___xxxx, out int? _x_x_x_xxxx____xxx_xxx_x)
    {
        // Out parameters must be assigned on every path; null here means that kind of marker cell
        // was not seen.
        _x_x_x_xxxx____xxx_xxx_x = __xx__x_x__x__x___xxxx = _____xxx____xxx___xx__ = null;
        var builder = new StringBuilder();
        _ = __xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx.____x__x_xx_x__x_____xx_;

        // Appends one copy of the encoded piece per count; a count of zero or less adds nothing.
        for (var i = 0;
             i < __xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._x___xxx_x____xx_xx____;
             i++)
        {
            builder.Append(__x___xx__xxx_x_xx_x__x_("\u0095\u0092", ""));
        }

        // Written only when the value is neither Default nor the other excluded member.
        if (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx != _x_xx_xxx_x___xx____xxx_.Default &&
            __xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx != __x_x_xx___x_xx_xxx_xxx_.______x____xx_x_____x__)
            builder.Append(____xxxx_x_x___x__x__.__x_____xx___x__x__xx__(
                __xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._____x_xxx_x__xxxx_xx));
            
        // Append(char, int) throws for a negative repeat count, so this value must be zero or
        // more.
        if (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx != 0)
            builder.Append('\t', __xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xxxxx___x_xxxx_x__x__xx);

        // A nonzero value other than the excluded member gives that many '#' characters and one
        // space, for example 2 gives "## ".
        if (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_ != 0 &&
            __xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_ != _x_x_xxx__x_x_xx___x__x_._xx_x_x_xx_x_xx__x_____x)
        {
            builder.Append('#', (int)__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_);
            builder.Append(' ');
        }

        if (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx.__xxxxx_xx___xxxxxxx_x) builder.Append(__x___xx__xxx_x_xx_x__x_("èé", ""));

        // Only two cases append text; any other value adds nothing.
        if (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._x__x____xx_xxx__xxxxx)
            switch (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xxx_x__x_x_xx_x_xx____x)
            {
                case __x_xx__x_x________x__._x__x_x_x__x_xx__x_xx_x_:
                    builder.Append(__x___xx__xxx_x_xx_x__x_("|~", "&!ÎAz°);\u009F\u001A5"));
                    break;
                case __x_xx__x_x________x__._xx_____x__x____xxxxx__x:
                    builder.Append(__x___xx__xxx_x_xx_x__x_("\u009B\u009D", "ú/æ¥S\u0013gR"));
                    break;
            }

        if (__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx._xx__x__xxx___x__xxx_xx)
            builder.Append(
                $"{__xxxxx__x_xx___xxx___x.__xx___xx__xx_x___xx__xx.__xxx_xxxx_x_x_x__xxxx_}{(__x___xx__xxx_x_xx_x__x_("IN", ""))}");

        // These hold the previous cell's values so a change can be detected. Strings start empty
        // or null and colors start Empty, which means no value is open yet.
        string? __x___xxx_x________xx_ = "";
        SKColor previousColor = SKColor.Empty, _x_x_xx____x_x_x_ = SKColor.Empty;
        string? __xx_x_xx_x__x__ = null, _xxx_xx_x_x___xxxx = null;
        // A blank cell ahead of the first one means no flag counts as open at the start.
        var previous = new _xx_xxxxx__xx___xx_x(null, false);

        // Loops one past the end, and the last pass uses a blank cell so the closing checks run
        // once more after the final cell. For 3 cells, index runs 0 to 3 and index 3 gets the
        // blank cell.
        for (var index = 0; index < __xxxxx__x_xx___xxx___x._x_____x_x__xx_x__xxx_xx.Count + 1; index++)
        {
            var current = index == __xxxxx__x_xx___xxx___x._x_____x_x__xx_x__xxx_xx.Count
                ? new _xx_xxxxx__xx___xx_x(null, false)
                : __xxxxx__x_xx___xxx___x._x_____x_x__xx_x__xxx_xx[index];

            var character = current._x_x___xx_xxx__x__x_x__;
            // A space can carry its neighbours' flags across itself in the checks below, so it is
            // noted here.
            var _xx____xx_x____ = character == ' ';
            // next is null for the last real cell and for the blank pass.
            var next = index < __xxxxx__x_xx___xxx___x._x_____x_x__xx_x__xxx_xx.Count - 1
                ? __xxxxx__x_xx___xxx___x._x_____x_x__xx_x__xxx_xx[index + 1]
                : null;

            // Closing checks come first; each writes only when the previous cell had the flag or
            // value and the current one does not.
            if (!current.__x___xxx_x___x___x___x && previous.__x___xxx_x___x___x___x)
                builder.Append(previous._x____xx_x_xx_______xx_x);
            if (!current.___x____x______xxxx____x && previous.___x____x______xxxx____x) builder.Append(__xxxx__x__x__xxx_x__xxx);

            // The string value closes with previous's value when the tracked value changes and was
            // not empty.
            if (current._x_xxxxxx_xxxxxxx____xx != __x___xxx_x________xx_ &&
                !string.IsNullOrEmpty(__x___xxx_x________xx_))
                builder.Append(__x___xx__xxx_x_xx_x__x_("2^", "") + previous._x_xxxxxx_xxxxxxx____xx +
                               (__x___xx__xxx_x_xx_x__x_("ë", "\u0002´g¤Çog\u0011o")));
            if (current._____x_xx___x_x___x_xx_ != __xx_x_xx_x__x__ && __xx_x_xx_x__x__ != null)
                builder.Append(__x___xx__xxx_x_xx_x__x_("", "") + __xx_x_xx_x__x__ +
                               (__x___xx__xxx_x_xx_x__x_("\u0097\u0095ù·ë", "")));

            // Colors close only when the tracked color was set, that is not Empty.
            if (current._xx___xxx__x___x_x___x_x != _x_x_xx____x_x_x_ && _x_x_xx____x_x_x_ != SKColor.Empty)
                builder.Append(__x___xx__xxx_x_xx_x__x_("", "") +
                               WelreLio.__x__xx____x_xx__xxx__xx._xx_xxxx_xxx__x__xx____x.__x_xx_xx_x__xx_x_x__(
                                   _x_x_xx____x_x_x_) + (__x___xx__xxx_x_xx_x__x_("ääî¦Ø", "")));
            // The second color follows the same rule with its own tracked value.
            if (current._x_xxxx___x_x_xxx__xxx__ != previousColor && previousColor != SKColor.Empty)
                builder.Append(__x___xx__xxx_x_xx_x__x_("[@\u001C\u0002\u0004èî¯»ÃÈÂÚÎù", "\u0099Ã,×\u000Bã") +
                               WelreLio.__x__xx____x_xx__xxx__xx._xx_xxxx_xxx__x__xx____x.__x_xx_xx_x__xx_x_x__(previousColor) +
                               (__x___xx__xxx_x_xx_x__x_("«¹\u00ADã\u009F", "")));
            if (current.____xx___x_x__x_x__x__x_ != _xxx_xx_x_x___xxxx && _xxx_xx_x_x___xxxx != null)
                builder.Append(__x___xx__xxx_x_xx_x__x_("", "Â\u000Fú#T¡C") + _xxx_xx_x_x___xxxx +
                               (__x___xx__xxx_x_xx_x__x_("µ·\u009FÑ\u0089", "hY,©®ìð8ÔJ\u0097ù4Úê")));

            // These two flags close only on a cell that is not a space and has a character or is a
            // marker cell, so spaces and empty cells leave them open.
            if (!_xx____xx_x____)
                if (current._x_x___xx_xxx__x__x_x__ != null || current._xx_xx_x______x_x_x___xx)
                    if (!current._x___x_____xxx____x_xx && previous._x___x_____xxx____x_xx) builder.Append(_x_x___xx__xx_xx______x_);

            if (!_xx____xx_x____)
                if (current._x_x___xx_xxx__x__x_x__ != null || current._xx_xx_x______x_x_x___xx)
                    if (!current.____x_x_x___xx_xxx_ && previous.____x_x_x___xx_xxx_)
                        builder.Append(___x_xxxx_x__x_x_xxx__x_);

            // At a space whose previous and next cells both carry the flag, the flag is copied
            // onto the current cell instead of closing. The opening check further down then sees
            // no change, so the run spans the space. Example: flagged 'a', ' ', flagged 'b' gives
            // one run, not two.
            if (!current.______xxx_xx__x____xxxx_ && previous.______xxx_xx__x____xxxx_)
            {
                if (_xx____xx_x____ && next != null && previous.______xxx_xx__x____xxxx_ == next.______xxx_xx__x____xxxx_)
                    current.______xxx_xx__x____xxxx_ = previous.______xxx_xx__x____xxxx_;
                else if (current.______xxx_xx__x____xxxx_) builder.Append(__xx_xxxx_____x_xxx_x_xx);
                else builder.Append(____x__xxxx_x_x_____xxx);
            }

            if (!current._x_xx_xx_x_xx_xxxxx_x && previous._x_xx_xx_x_xx_xxxxx_x)
            {
                if (_xx____xx_x____ && next != null && previous._x_xx_xx_x_xx_xxxxx_x == next._x_xx_xx_x_xx_xxxxx_x)
                    current._x_xx_xx_x_xx_xxxxx_x = previous._x_xx_xx_x_xx_xxxxx_x;
                else if (current._x_xx_xx_x_xx_xxxxx_x) builder.Append(_x_xx__x___xxxxx_xxx__xx);
                else builder.Append(_____xx_x_____xxx_xxx_x_);
            }

            // The static setting picks which of two texts is written for this flag.
            if (!current.____x_xx__x__x__xxxxx && previous.____x_xx__x__x__xxxxx)
            {
                if (_xx____xx_x____ && next != null && previous.____x_xx__x__x__xxxxx == next.____x_xx__x__x__xxxxx)
                    current.____x_xx__x__x__xxxxx = previous.____x_xx__x__x__xxxxx;
                else if (__x_____xxx__xxx________._______x____xxx______) builder.Append(__xxxx___x________x_x_x_);
                else builder.Append(___xxx_x__x___x__xxxx);
            }

            // This flag writes the same text to close as to open.
            if (!current.____x_____x____x_x_xxxxx && previous.____x_____x____x_x_xxxxx)
            {
                if (_xx____xx_x____ && next != null && previous.____x_____x____x_x_xxxxx == next.____x_____x____x_x_xxxxx)
                    current.____x_____x____x_x_xxxxx = previous.____x_____x____x_x_xxxxx;
                else builder.Append(_____xxxxxx_x_xx___xxx_);
            }

            if (current.____x_____x____x_x_xxxxx && !previous.____x_____x____x_x_xxxxx)
            {
                if (_xx____xx_x____ && next != null && previous.____x_____x____x_x_xxxxx == next.____x_____x____x_x_xxxxx)
                    current.____x_____x____x_x_xxxxx = previous.____x_____x____x_x_xxxxx;
                else builder.Append(_____xxxxxx_x_xx___xxx_);
            }

            if (current.____x_xx__x__x__xxxxx && !previous.____x_xx__x__x__xxxxx)
            {
                if (_xx____xx_x____ && next != null && previous.____x_xx__x__x__xxxxx == next.____x_xx__x__x__xxxxx)
                    current.____x_xx__x__x__xxxxx = previous.____x_xx__x__x__xxxxx;
                else if (__x_____xxx__xxx________._______x____xxx______) builder.Append(__xxxx___x________x_x_x_);
                else builder.Append(___xxx_x__x___x__xxxx);
            }

            if (current._x_xx_xx_x_xx_xxxxx_x && !previous._x_xx_xx_x_xx_xxxxx_x)
            {
                if (_xx____xx_x____ && next != null && previous._x_xx_xx_x_xx_xxxxx_x == next._x_xx_xx_x_xx_xxxxx_x)
                    current._x_xx_xx_x_xx_xxxxx_x = previous._x_xx_xx_x_xx_xxxxx_x;
                else if (current._x_xx_xx_x_xx_xxxxx_x) builder.Append(_x_xx__x___xxxxx_xxx__xx);
                else builder.Append(_____xx_x_____xxx_xxx_x_);
            }

            if (current.______xxx_xx__x____xxxx_ && !previous.______xxx_xx__x____xxxx_)
            {
                if (_xx____xx_x____ && next != null && previous.______xxx_xx__x____xxxx_ == next.______xxx_xx__x____xxxx_)
                    current.______xxx_xx__x____xxxx_ = previous.______xxx_xx__x____xxxx_;
                else if (current.______xxx_xx__x____xxxx_) builder.Append(__xx_xxxx_____x_xxx_x_xx);
                else builder.Append(____x__xxxx_x_x_____xxx);
            }

            if (!_xx____xx_x____)
                if (current._x_x___xx_xxx__x__x_x__ != null || current._xx_xx_x______x_x_x___xx)
                    if (current.____x_x_x___xx_xxx_ && !previous.____x_x_x___xx_xxx_)
                        builder.Append(___x_xxxx_x__x_x_xxx__x_);

            if (!_xx____xx_x____)
                if (current._x_x___xx_xxx__x__x_x__ != null || current._xx_xx_x______x_x_x___xx)
                    if (current._x___x_____xxx____x_xx && !previous._x___x_____xxx____x_xx)
                        builder.Append(_x_x___xx__xx_xx______x_);

            // Opening checks for tracked values write only when the value changed and the new one
            // is set.
            if (current.____xx___x_x__x_x__x__x_ != _xxx_xx_x_x___xxxx && current.____xx___x_x__x_x__x__x_ != null)
                builder.Append(__x___xx__xxx_x_xx_x__x_("\u001BS", "ã\u0001RéØ\u001CTÞý%_"));
            if (current._x_xxxx___x_x_xxx__xxx__ != previousColor && current._x_xxxx___x_x_xxx__xxx__ != SKColor.Empty)
                builder.Append(__x___xx__xxx_x_xx_x__x_("/g", ""));
            if (current._xx___xxx__x___x_x___x_x != _x_x_xx____x_x_x_ && current._xx___xxx__x___x_x___x_x != SKColor.Empty)
                builder.Append(__x___xx__xxx_x_xx_x__x_("#[", "©ý'JÔá¢L\u0001:WÌ\u009D"));
            if (current._____x_xx___x_x___x_xx_ != __xx_x_xx_x__x__ && current._____x_xx___x_x___x_xx_ != null)
                builder.Append(__x___xx__xxx_x_xx_x__x_("Ý\u0095", "ä{d#Ä"));
            // '[' opens the string value; its closing piece above appends previous's value.
            if (current._x_xxxxxx_xxxxxxx____xx != __x___xxx_x________xx_ &&
                !string.IsNullOrEmpty(current._x_xxxxxx_xxxxxxx____xx)) builder.Append('[');
            if (current.___x____x______xxxx____x && !previous.___x____x______xxxx____x) builder.Append(__xxxx__x__x__xxx_x__xxx);
            // Opening text comes from the current cell, while the closing check above used the
            // previous cell's own text.
            if (current.__x___xxx_x___x___x___x && !previous.__x___xxx_x___x___x___x) builder.Append(current._x____xx_x_xx_______xx_x);

            // The nullable value must hold a value whenever this flag is set, since .Value is
            // read. A value starting with the constant is parsed, and its expression is written
            // only when non-empty. Any other value writes its two fields between encoded pieces.
            if (current._____x__x__x_xx___xx__)
                if (current._____x____x________x_xxx.Value.__x_x_x_xx_xxxxxxxxx___x.StartsWith(
                        __x_x_x_x__xxx__x_x_x_x.___x_xx____x___x__xx__))
                {
                    var parsed = ___x_xx__x__xx__x___x__._x_xx__xx____xx_x__xxx__(
                        current._____x____x________x_xxx.Value.__x_x_x_xx_xxxxxxxxx___x);
                    if (parsed.Expression.Length > 0)
                        builder.Append(__x___xx__xxx_x_xx_x__x_("/6", "[\u0088ò4\u00ADª\u0082÷\u000BG") + parsed.Expression +
                                       (__x___xx__xxx_x_xx_x__x_("²¹", "¹ç´@A³Î\u0081Êö\u008B·")));
                }
                else
                {
                    builder.Append(__x___xx__xxx_x_xx_x__x_(",O", "\u001AvH4Z8KA'è") +
                                   current._____x____x________x_xxx.Value.__x___x_xxx_xxx_x_xxxx +
                                   __x___xx__xxx_x_xx_x__x_("Q;", "") +
                                   current._____x____x________x_xxx.Value.__x_x_x_xx_xxxxxxxxx___x +
                                   __x___xx__xxx_x_xx_x__x_("Ô", "Ó.\nñ³\u001CI"));
                }

            if (current.____x__x__x__x__xx__xx_x) builder.Append(current._xx_xxx_x___xx__x__x___x);
            if (current._xxx_x_xxxx_x_xx_xxx___) builder.Append(__x___xx__xxx_x_xx_x__x_("\u0011VI|", "%p!v+Ñ\u001B"));
            if (current._xx_x___xx__x_x__xxx_) builder.Append(____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x);
            if (current._x_xxxxx___xx___x___x__x) builder.Append(__x___xx__xxx_x_xx_x__x_("", ""));
            if (current._____xx_xx_xxx_xxxx__x) builder.Append(__x___xx__xxx_x_xx_x__x_("F_T\u00ADª£¸±\u008E\u0087", "¶\u0014ì³)\u0008Ñ£V\t"));
            if (current.__x_xxx_xxxxxx__xxx__xx_) builder.Append(__x___xx__xxx_x_xx_x__x_("U\\#", "Õeu\u0084¥k\u0012"));
            // The backslash is left out while the flag whose text is written by the checks at the
            // start and end of the cell is set.
            if (current.__xxxxxx_x_____x_xxxxx && !current.___x____x______xxxx____x) builder.Append('\\');

            // The character comes after all opening text, so it sits inside every run that starts
            // at this cell.
            if (current._x_x___xx_xxx__x__x_x__ != null) builder.Append(current._x_x___xx_xxx__x__x_x__);

            // The offset is taken after this cell's character, so it points just past the marker
            // cell's output; kinds outside the three cases leave the outs unchanged.
            if (current._xx_xx_x______x_x_x___xx)
                switch (current._xxx__xx_x__xx__x_xxxx_)
                {
                    case _xxxx___x_______xx__.__xx__xx___xx___x_xx__:
                        _____xxx____xxx___xx__ = builder.Length;
                        break;
                    case _xxxx___x_______xx__._x_x___xxxxxxxxxx_xx___:
                        __xx__x_x__x__x___xxxx = builder.Length;
                        break;
                    case _xxxx___x_______xx__._xx_x__x_xx__xx___xxxx_x:
                        _x_x_x_xxxx____xxx_xxx_x = builder.Length;
                        break;
                }

            // The tracked values move to the current cell only after all comparisons, and they
            // include any flags copied onto a space.
            __x___xxx_x________xx_ = current._x_xxxxxx_xxxxxxx____xx;
            _xxx_xx_x_x___xxxx = current.____xx___x_x__x_x__x__x_;
            _x_x_xx____x_x_x_ = current._xx___xxx__x___x_x___x_x;
            previousColor = current._x_xxxx___x_x_xxx__xxx__;
            __xx_x_xx_x__x__ = current._____x_xx___x_x___x_xx_;
            previous = current;
        }

        return builder.ToString();
    }

    /// <summary>
    /// Finds the first flagged item and the index of its first marker cell, and the last flagged
    /// item and the index of its last marker cell. At least one flagged item is required: with
    /// none, FirstOrDefault returns null and reading its cells throws. An index is -1 when that
    /// item has no marker cell.
    /// </summary>
    private void _xxxx_________x______x_x(List<___x_xxx_x_x__x____x_xxx> _____x_x_xxx_xxx____x_,
        out ___x_xxx_x_x__x____x_xxx ___xxx_x_xxxxxx_x_xxx_x, out ___x_xxx_x_x__x____x_xxx _xxx__xx____x_xx__x_x___,
        out int _xxx_xx_x___xxxxxxxx____, out int __xx__xx_xxxxx______xxx_)
    {
        ___xxx_x_xxxxxx_x_xxx_x =
            _____x_x_xxx_xxx____x_.FirstOrDefault(_xxxx_xxx__x__xx_xxx___ =>
                _xxxx_xxx__x__xx_xxx___._x___x____x____x__x____);
        _xxx_xx_x___xxxxxxxx____ = ___xxx_x_xxxxxx_x_xxx_x._x_____x_x__xx_x__xxx_xx.FindIndex(_x_x___xx__x_x_xx____xx_ =>
            _x_x___xx__x_x_xx____xx_._xx_xx_x______x_x_x___xx);
        _xxx__xx____x_xx__x_x___ = _____x_x_xxx_xxx____x_.LastOrDefault(_xxxx_xxx__x__xx_xxx___ =>
            _xxxx_xxx__x__xx_xxx___._x___x____x____x__x____);
        __xx__xx_xxxxx______xxx_ =
            _xxx__xx____x_xx__x_x___._x_____x_x__xx_x__xxx_xx.FindLastIndex(_x_x___xx__x_x_xx____xx_ =>
                _x_x___xx__x_x_xx____xx_._xx_xx_x______x_x_x___xx);
    }

    /// <summary>
    /// Returns a new list with the span from the first marker cell to the third taken out.
    /// markerCount runs across all items. Cells and unflagged items between the first and third
    /// markers are dropped. Every marker cell is moved into the item that received the first one,
    /// and cells after the third follow them there.
    /// </summary>
    private List<___x_xxx_x_x__x____x_xxx> __x__x__x____xx_x__(List<___x_xxx_x_x__x____x_xxx> ___xxxxxxxxx__xx_______x)
    {
        var result = new List<___x_xxx_x_x__x____x_xxx>();
        var markerCount = 0;
        ___x_xxx_x_x__x____x_xxx _____xxxxx__xx__xxxxx__x = null;

        foreach (var __x__x________x________ in ___xxxxxxxxx__xx_______x)
        {
            if (!__x__x________x________._x___x____x____x__x____)
            {
                // Unflagged items are copied only before the first marker (count 0) or after the
                // third (count 3); at a count of 1 or 2 they are left out.
                if (markerCount is 0 or 3)
                {
                    // The copy gets a new settings object built from the source's, plus the same
                    // number, and the call below fills it from the source's cells.
                    var copy = new ___x_xxx_x_x__x____x_xxx(
                        new ______xxxxxx_xxx_____x__(
                            __x__x________x________.__xx___xx__xx_x___xx__xx), __x__x________x________._xxxxx__xxxxxx___x_xx_x);
                    result.Add(copy);
                    copy.__xx____x__x__x____x_x_x(0, __x__x________x________._x_____x_x__xx_x__xxx_xx);
                }
                else if (markerCount <= 0)
                {
                    continue;
                }
            }
            else
            {
                // A fresh item for this source; it is added to result only if it ends up with at
                // least one cell.
                var _x_x_x_____xxx_xx_x_x = new ___x_xxx_x_x__x____x_xxx(
                    new ______xxxxxx_xxx_____x__(__x__x________x________.__xx___xx__xx_x___xx__xx),
                    __x__x________x________._xxxxx__xxxxxx___x_xx_x);

                foreach (var __xxxx_xx_xx_xxxx_xx___x in __x__x________x________._x_____x_x__xx_x__xxx_xx)
                    if (__xxxx_xx_xx_xxxx_xx___x._xx_xx_x______x_x_x___xx)
                    {
                        markerCount++;
                        // The first marker cell of the target item; it is null while the first
                        // marker is handled, since no target exists yet.
                        var firstMarker = _____xxxxx__xx__xxxxx__x?._x_____x_x__xx_x__xxx_xx.FirstOrDefault(_x_x___xx__x_x_xx____xx_ =>
                            _x_x___xx__x_x_xx____xx_._xx_xx_x______x_x_x___xx);

                        // The first marker fixes the target item. Later markers are handed the
                        // first marker by the call below and appended to that target, which is
                        // already in result, so they show up in place.
                        if (markerCount == 1)
                        {
                            _____xxxxx__xx__xxxxx__x = _x_x_x_____xxx_xx_x_x;
                            _x_x_x_____xxx_xx_x_x._x_xx_xx_____xx_x_xxx_(__xxxx_xx_xx_xxxx_xx___x);
                        }
                        else
                        {
                            __xxxx_xx_xx_xxxx_xx___x.___x__xx___xxx__xxx_xxxx(firstMarker);
                            _____xxxxx__xx__xxxxx__x._x_xx_xx_____xx_x_xxx_(__xxxx_xx_xx_xxxx_xx___x);
                        }
                    }
                    else if (markerCount == 0 || markerCount == 3)
                    {
                        if (markerCount == 0) _x_x_x_____xxx_xx_x_x._x_xx_xx_____xx_x_xxx_(__xxxx_xx_xx_xxxx_xx___x);
                        else if (!__xxxx_xx_xx_xxxx_xx___x.__x_xxx_xxxxxx__xxx__xx_)
                            _____xxxxx__xx__xxxxx__x._x_xx_xx_____xx_x_xxx_(__xxxx_xx_xx_xxxx_xx___x);
                    }

                if (_x_x_x_____xxx_xx_x_x._x_____x_x__xx_x__xxx_xx.Count > 0)
                {
                    // The value is read from the first source item, not the current one.
                    var _x_x_x_x__x_xxx_x = ___xxxxxxxxx__xx_______x[0].__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_;

                    // The value is swapped for the other member only when it is nonzero and not
                    // the excluded member, the new item starts with a marker cell, its flag is set
                    // and result is still empty.
                    if (_x_x_x_x__x_xxx_x != 0 &&
                        _x_x_x_x__x_xxx_x != _x_x_xxx__x_x_xx___x__x_._xx_x_x_xx_x_xx__x_____x &&
                        _x_x_x_____xxx_xx_x_x._x_____x_x__xx_x__xxx_xx.First()._xx_xx_x______x_x_x___xx &&
                        _x_x_x_____xxx_xx_x_x.____x_xxx__xxx_x__x__xx_ &&
                        result.Count == 0) _x_x_x_____xxx_xx_x_x.__xx___xx__xx_x___xx__xx._xxxxxx_x_x_x__xx_xxxxx_ = _x_x_xxx__x_x_xx___x__x_._xxx___xx_xx_xx__xxxx_;
                    result.Add(_x_x_x_____xxx_xx_x_x);
                }
            }
        }

        // Counts source items with at least one cell carrying this flag; an odd count adds one
        // item holding only a blank cell with the flag set. Example: 3 such items gives 3 % 2 ==
        // 1, so one is added, while 2 adds none. result must be non-empty here because Last() is
        // called on it.
        if (___xxxxxxxxx__xx_______x.Where(__x__x________x________ =>
                __x__x________x________._x_____x_x__xx_x__xxx_xx.Any(
                    __xxxx_xx_xx_xxxx_xx___x => __xxxx_xx_xx_xxxx_xx___x.__x_xxx_xxxxxx__xxx__xx_)).Count() % 2 == 1)
        {
            // The added item is numbered one past the last item in result.
            var closingLine = new ___x_xxx_x_x__x____x_xxx(new ______xxxxxx_xxx_____x__(),
                result.Last()._xxxxx__xxxxxx___x_xx_x + 1);
            closingLine._x_xx_xx_____xx_x_xxx_(new _xx_xxxxx__xx___xx_x(null, false) { __x_xxx_xxxxxx__xxx__xx_ = true });
            result.Add(closingLine);

            // The check uses the last source item's number plus one; when it holds, an empty item
            // numbered one past the item just added is appended.
            if (____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(__x_x_xx___x_xx_xxx_xxx_._xx__xx________x______(___xxxxxxxxx__xx_______x.Last()._xxxxx__xxxxxx___x_xx_x + 1)))
            {
                var trailingLine = new ___x_xxx_x_x__x____x_xxx(new ______xxxxxx_xxx_____x__(),
                    result.Last()._xxxxx__xxxxxx___x_xx_x + 1);
                result.Add(trailingLine);
            }
        }

        return result;
    }

    /// <summary>
    /// Returns copies of the items from the one holding the first marker cell through the one
    /// holding the third, keeping only the cells between those markers. Marker cells are included
    /// only when the flag parameter is true. Each copy gets a new settings object and the source's
    /// number.
    /// </summary>
    internal List<___x_xxx_x_x__x____x_xxx> _x__xx__x__xx_x_xxx___x(List<___x_xxx_x_x__x____x_xxx> ____x__x_xxxx_xx_xxx_,
        bool _x___xx_x_xx_xx____x__xx = false)
    {
        var result = new List<___x_xxx_x_x__x____x_xxx>();
        var markerCount = 0;

        foreach (var __xx__x__x____xx_x__ in ____x__x_xxxx_xx_xxx_)
        {
            // Unflagged items before any marker are skipped. A flagged item is always copied, even
            // one whose cells all come before the first marker, and such an item appears empty.
            if (!__xx__x__x____xx_x__._x___x____x____x__x____ && markerCount == 0) continue;
            var __xx_x__x____xx_x__ = new ___x_xxx_x_x__x____x_xxx(new ______xxxxxx_xxx_____x__(
                __xx__x__x____xx_x__.__xx___xx__xx_x___xx__xx), __xx__x__x____xx_x__._xxxxx__xxxxxx___x_xx_x);
            // Added before it is filled, so the cells appended below appear in result.
            result.Add(__xx_x__x____xx_x__);

            // An unflagged item after the first marker keeps all its cells.
            if (!__xx__x__x____xx_x__._x___x____x____x__x____)
            {
                if (markerCount > 0)
                    __xx_x__x____xx_x__.__xx____x__x__x____x_x_x(0, __xx__x__x____xx_x__._x_____x_x__xx_x__xxx_xx);
                else
                    throw new Exception();
            }
            else
            {
                foreach (var __x_x_x_____xx_____xx__xx in __xx__x__x____xx_x__._x_____x_x__xx_x__xxx_xx)
                    if (__x_x_x_____xx_____xx__xx._xx_xx_x______x_x_x___xx)
                    {
                        markerCount++;
                        if (_x___xx_x_xx_xx____x__xx) __xx_x__x____xx_x__._x_xx_xx_____xx_x_xxx_(__x_x_x_____xx_____xx__xx);
                        // The third marker ends the cell loop, and the check after it ends the
                        // item loop, so no later cells or items are included.
                        if (markerCount == 3) break;
                        continue;
                    }

                    else if (markerCount > 0)
                        __xx_x__x____xx_x__._x_xx_xx_____xx_x_xxx_(__x_x_x_____xx_____xx__xx);
            }

            if (markerCount == 3) break;
        }

        return result;
    }
}
