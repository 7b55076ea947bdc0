/*
 * Works out a replacement for the start of the current line in a given style, replaces text ranges
 * by editing only the part that differs, saves a bitmap to a file and inserts markup naming it,
 * and inserts converted text either as parsed paragraphs or as a single string. Several methods
 * first read the caret or the selection. They then apply the same two checks on
 * _xxx_x___xx_x____x_x_x, its _x_x_xx______xxxxx_____ flag and its ____xx_x_x__xx____xxx__ test of
 * the current line, and take a plainer path when those checks fail. Flags on
 * _x_xxxxx_x__x____xx_x___ switch whole branches on or off. The private range-replacement overload
 * uses the two static helpers to find the shared head and tail of the old and new text before it
 * deletes and inserts.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Newtonsoft.Json;

using SkiaSharp;

using Ixlerio;

namespace Ixlerio._x_xx_xxxxx_x_x_x____xxx;

public partial class ___x_xx_x___xxxx_x_xx_ : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// Returns the text to use at the start of the selection's line for styleName. That is the
    /// prefix unchanged when the early checks reject the line, a rebuilt prefix when a block
    /// conversion succeeds, a fixed replacement when the prefix matches a listed pattern, or null
    /// when nothing matches. changed and replaced become true only on the block path, and only when
    /// the conversion yields text.
    /// </summary>
    internal string ______x_x___xxxxxxxxxx(string styleName,
        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_x____x__x___xx_x__ selection, out bool changed,
        out bool replaced)
    {
        string converted;
        // The prefix is the line's text from column 0 up to the selection start column; for the
        // line "abcdef" and column 3 it is "abc".
        string prefix = _xxx_x___xx_x____x_x_x.__x_xx_xx_xxxxxxxxxxx(selection.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___)
            .Substring(0, selection.__xxxx_xxxxx__xx_xx___x.__x__x_xxxxxx__xx_x__xx);

        changed = false;
        replaced = false;

        string result = null;

        // When the flag is off or the line fails this test, the prefix is returned as is and both
        // out flags stay false.
        if (!_xxx_x___xx_x____x_x_x._x_x_xx______xxxxx_____ ||
            _xxx_x___xx_x____x_x_x.____xx_x_x__xx____xxx__(selection.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___))
        {
            return prefix;
        }

        // Block path: taken when the selection start and end pass this check. It converts the
        // whole enclosing block and never reaches the per-style tables below.
        if (_xxx_x___xx_x____x_x_x._x__x_xx_xx____x__x__xx_(selection.__xxxx_xxxxx__xx_xx___x,
                selection._x_x_x__xx__x_x_x___x__x))
        {
            int blockStart;
            string trailer;
            // blockStart receives the column where the block begins, and trailer receives text
            // that is stripped from the marked block before conversion.
            string blockText = _xxx_x___xx_x____x_x_x.__x__x___x_x__xxx_xx_x__(selection.__xxxx_xxxxx__xx_xx___x, true, out blockStart, out trailer);

            // Offsets are made relative to the block: a selection column of 10 in a block starting
            // at 4 gives offset 6.
            int startOffset = selection.__xxxx_xxxxx__xx_xx___x.__x__x_xxxxxx__xx_x__xx - blockStart;
            int endOffset = selection._x_x_x__xx__x_x_x___x__x.__x__x_xxxxxx__xx_x__xx - blockStart;

            // The end marker goes in before the start marker, so when the start lies before the
            // end its offset is not moved. For block "abcdef" with start 1 and end 4 this gives a,
            // start marker, bcd, end marker, ef.
            string markedText = blockText.Insert(endOffset,
                    Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.__xx___xxxx___x__xx_xxx_)
                .Insert(startOffset,
                    Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx.__xxxxx__xxx__x_xxx_xx__)
                .Replace(trailer,
                    "");

            // converted stays null unless the callback below produces exported text; it is
            // assigned inside the lambda.
            converted = null;

            __xx_xx_x___xxx__xx_x__.____x_xx_xx___xx__x_xx(markedText, true,
                (IIxlerioOrganizer organizer) =>
                {
                    // The organizer copies this instance's ___x__x__x__xxxxxx_x_x__ flag, so its
                    // conversion follows the same setting.
                    organizer.___x__x__x__xxxxxx_x_x__ = _x_xxxxx_x__x____xx_x___.___x__x__x__xxxxxx_x_x__;

                    bool cancel;
                    bool saved;
                    // Converts for styleName over the organizer's own selection. A null result
                    // leaves converted null, and the method then returns null.
                    string exported =
                        organizer._x_xx__xxxx__xx___xxxx(
                            styleName, organizer.__x_xx_____x_x__x_x____,
                            out cancel, out saved);

                    if (exported != null)
                    {
                        // The exported text replaces the selection's line from column 0 up to the
                        // selection start.
                        organizer._x__x_xx_xx__xxxx_xx_xx_(exported,
                            new Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx
                            (organizer.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x._xx___xxx__xxxxxxxx_x___, 0),
                            organizer.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x, out saved, false);

                        // start and end receive a range around the organizer's current position,
                        // and the text from start up to the selection start becomes converted.
                        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx start, end;
                        organizer._xxxxx_x__x__xxx__x___x_._x____x_x_x__xx__x_xxxxx(
                            organizer._xxxxx_x__x__xxx__x___x_.__xxxx_x____x___xxxx_x, true, out start, out end);
                        converted = organizer._xxxxx_x__x__xxx__x___x_._xxx_xx____x_xx__x____(start,
                            organizer.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x, false);
                    }
                });

            // Occurrences of a fixed string are swapped for a value from _x_x_xx_xx__xxx__xx_xxxx
            // before the block is spliced back.
            if (converted != null)
            {
                converted = converted.Replace(
                    _xxx___xx__x_x___x_xxxx_("·", "æe\u000Ec¯² \n"),
                    Ixlerio._x__xxxxxx__x__x_xxxx__._x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_);

                // The prefix keeps only its first blockStart characters, and the converted block
                // is appended there. For blockStart 2 and converted "xy", the prefix "ab cd"
                // becomes "abxy".
                result = prefix.Remove(blockStart);
                result = result.Insert(blockStart, converted);
                changed = true;
                replaced = true;
            }

            return result;
        }

        // Pattern tables: each styleName branch compares the prefix against fixed strings, and an
        // unmatched prefix leaves result null.
        if (_x_xxxxx_x__x____xx_x___.___x__x__x__xxxxxx_x_x__)
        {
            if (styleName == _xxx___xx__x_x___x_xxxx_("L", ""))
            {
                // Prefixes made of one to six escaped hash signs, or of an escaped asterisk,
                // hyphen, plus or greater-than sign, each followed by a space, map to their own
                // fixed result.
                switch (prefix)
                {
                    case "\\* ":
                        result = _xxx___xx__x_x___x_xxxx_("\u0097ä", "\u009AÙfâÎ¿\u0010 »");
                        break;
                    case "\\- ":
                        result = _xxx___xx__x_x___x_xxxx_("¨¬", "m1¼*ö\u0013\u00A0c");
                        break;
                    case "\\+ ":
                        result = _xxx___xx__x_x___x_xxxx_("KG", "\u0014µÓÂ\to°]É]");
                        break;
                    case "\\> ":
                        result = _xxx___xx__x_x___x_xxxx_("ÿè", "uf¶/½°FòÇ³Z§<");
                        break;
                    case "\\# ":
                        result = _xxx___xx__x_x___x_xxxx_("ª°", "R|SguÅS.");
                        break;
                    case "\\#\\# ":
                        result = _xxx___xx__x_x___x_xxxx_("\u0098áé", "");
                        break;
                    case "\\#\\#\\# ":
                        result = _xxx___xx__x_x___x_xxxx_("õþÇË", "åÚ{\u009AG");
                        break;
                    case "\\#\\#\\#\\# ":
                        result = _xxx___xx__x_x___x_xxxx_("", "³»~¾-\\\n");
                        break;
                    case "\\#\\#\\#\\#\\# ":
                        result = _xxx___xx__x_x___x_xxxx_("ª³´½\u0086\u008C", "éâÐëc\u0016");
                        break;
                    case "\\#\\#\\#\\#\\#\\# ":
                        result = _xxx___xx__x_x___x_xxxx_("ir{|ENT", "\u007FÉÆ:\u0084&Ú¥ù\\¨");
                        break;
                }

                //handle numbered bullet
                if (prefix.EndsWith(_xxx___xx__x_x___x_xxxx_("]&/", "©~üÛFJÆ*")))
                {
                    // The last three characters of the prefix are swapped for a fixed ending
                    // before parsing, so a 7-character prefix keeps its first 4.
                    prefix = prefix.Remove(prefix.Length - 3) + _xxx___xx__x_x___x_xxxx_("^W", "Æ\u001E°Ú¿\u001C");
                    // The tag type around the current selection is looked up so that the numbered
                    // result can be skipped when the end tag is BulletOrdered.
                    ____xx__x__xx__xx_xxx_x_ endTagType = _xxx_x___xx_x____x_x_x.__x_x___x___xxx_x___x_x(
                        _x_xxxxx_x__x____xx_x___.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x,
                        _x_xxxxx_x__x____xx_x___.__x_xx_____x_x__x_x____._x_x_x__xx__x_x_x___x__x,
                        out _xxxxxx__xx__x_x_x_xxx_ tagInfo, false);
                    // Only when parsing succeeds and the tag type is not BulletOrdered does the
                    // numbered result override whatever the switch above chose.
                    if (Ixlerio._x__xxxxxx__x__x_xxxx__._x_x_xx_xx__xxx__xx_xxxx._x_xxx_x_x_x_____xxx(prefix, out int length, out int number, out int level, out string bulletPrefix) &&
                        endTagType != ____xx__x__xx__xx_xxx_x_.BulletOrdered)
                    {
                        // The parsed leading text and number are joined with a fixed ending.
                        result = bulletPrefix + number + $"{_xxx___xx__x_x___x_xxxx_("ÆÏ", "")}";
                    }
                }
            }
            else if (styleName == _xxx___xx__x_x___x_xxxx_("<:", ""))
            {
                // Two groups of listed prefixes each share one result; any other prefix leaves
                // result null.
                if (prefix == _xxx___xx__x_x___x_xxxx_("C\u000C\rh`b\u0015\r", "&ÕaÁâ") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("¥Z(SK", "ö%}`\u001Aq") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("å\u0090\u0088ú½µ", "ín¨Àà«Ï¿Z") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("clm\u0008\0>4", "x*ð«§7\u0001") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("g\u0019\u0015\r", "") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("¨ÓÍÁù", "¾:s\u001C¯ý"))
                {
                    result = _xxx___xx__x_x___x_xxxx_("Ð%", "");
                }
                else if (prefix == _xxx___xx__x_x___x_xxxx_("8AR%ÛÿÒÈ", "\u008E\"ª\t(+ª\"") ||
                         prefix == _xxx___xx__x_x___x_xxxx_("/!ùÔÒ", "@\u008D§ý£ºF\u009CO|") ||
                         prefix == _xxx___xx__x_x___x_xxxx_("$WIa|z", "\u0016°1\u000C|xá+¬ñ"))
                {
                    result = _xxx___xx__x_x___x_xxxx_("6\u0004", "úï\u0087ª^`Ö0 ¡\u0011");
                }
            }
            else if (styleName == _xxx___xx__x_x___x_xxxx_("\u001Cj", "p\u000BôÏÅ(M¹\u0005æ!à\u0016\u00975"))
            {
                // Any of the seven listed prefixes gives the same single result.
                if (prefix == _xxx___xx__x_x___x_xxxx_("", "\u0099»Zø\t") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("0x\u0006\u001F", "") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("0\tw\u001F", "ë&\u0086\u0084bð²ÚJñéG") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("&¬Ô¢»", "ôw\u0003\u000Bx") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("Á¯×^$", " Wê\u008Aî/\r@\u009B") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("", "&²¡4\"Ú\u0096") ||
                    prefix == _xxx___xx__x_x___x_xxxx_("Þ¤ÌºÂ\u0088", ""))
                {
                    result = _xxx___xx__x_x___x_xxxx_(";0\t!", "¡\u00A0ýÕ½'$\u0016@");
                }
            }
            else if (styleName == _xxx___xx__x_x___x_xxxx_("²Ñ", ""))
            {
                // Here the prefix is tested for ending with a fixed suffix rather than for
                // equality.
                string suffix = _xxx___xx__x_x___x_xxxx_("¯Þ^-", "Ñ\u009D*ZåÏ");

                // This guard keeps the Substring start from going negative: a 2-character prefix
                // tested against a 4-character suffix is skipped.
                if (prefix.Length >= suffix.Length)
                {
                    if (prefix.Substring(prefix.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        // The result wraps a marker value from ___x_xxxx___x_____xx__xx between
                        // two fixed strings.
                        result = _xxx___xx__x_x___x_xxxx_("V]", "ù[LÐ\u0002L") +
                               Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx._xx__x_x_xx_xxx___x_xx_ +
                               _xxx___xx__x_x___x_xxxx_("Ú\"", "");
                    }
                }
            }
        }
        else if (styleName == _xxx___xx__x_x___x_xxxx_("\u0083", ""))
        {
            // Reached only when the ___x__x__x__xxxxxx_x_x__ flag is off. As in the other tables,
            // an unlisted prefix returns null.
            if (prefix == _xxx___xx__x_x___x_xxxx_("ÆÓ¡\"T", "") ||
                prefix == _xxx___xx__x_x___x_xxxx_("\u001El\u000E", "³\u0088Ì<>") ||
                prefix == _xxx___xx__x_x___x_xxxx_("o\r}9", "") ||
                prefix == _xxx___xx__x_x___x_xxxx_("", "") ||
                prefix == _xxx___xx__x_x___x_xxxx_("zu", "") ||
                prefix == _xxx___xx__x_x___x_xxxx_("T ß", "\u0093t¼¯\u0085ùät"))
            {
                result = _xxx___xx__x_x___x_xxxx_("[]", "HC\u0085e\"Sa¿À\u0099");
            }
            else if (prefix == _xxx___xx__x_x___x_xxxx_("ÂÏ\u00AD\u0085X", "\u009D\u000FÇt¥Mj") ||
                     prefix == _xxx___xx__x_x___x_xxxx_("XrL", "\u0007w\u0008|>G¶iÊZ\u009FÜò5»") ||
                     prefix == _xxx___xx__x_x___x_xxxx_("\u000BiA\u001D", "á]Í\u001E|"))
            {
                result = _xxx___xx__x_x___x_xxxx_("èê", "8ã\u009B\u000CâÉç½0j]Ø");
            }
        }

        return result;
    }

    /// <summary>
    /// Replaces the text between start and end with newText, passing false for merge. modified
    /// reports whether the insertion step changed the text.
    /// </summary>
    public void _x__x__xx_xx__x_xx_xxxx_(string newText,
        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx start,
        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx end,
        out bool modified, bool suppress = false)
    {
        _x__x__xx_xx__x_xx_xxxx_(newText,
            start,
            end,
            out modified, suppress, false);
    }

    /// <summary>
    /// Replaces a range by editing only the middle part that differs. The shared head and tail of
    /// the old and new text stay in place, so changing one word touches only that word.
    /// </summary>
    private void _x__x__xx_xx__x_xx_xxxx_(string newText,
        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx start,
        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx end,
        out bool modified, bool suppress,
        bool merge)
    {
        modified = false;
        // Identical text returns at once, with modified false and without the bracketing calls
        // below.
        string oldText = _xxx_x___xx_x____x_x_x._xxx_xx____x_xx__x____(start, end, false);
        if (oldText == newText)
        {
            return;
        }

        int prefixLength = ___xxx_x_xxx_x____x_x(oldText, newText);
        // The tail is measured only on what follows the common head, so head and tail never
        // overlap. For old "aa" and new "aaa", the head is 2 and the tail is 0.
        int suffixLength = _xxxx_xx_xxx_xx__xx____x(oldText.Substring(prefixLength), newText.Substring(prefixLength));
        if (prefixLength > 0 || suffixLength > 0)
        {
            // Example: old "abcXdef" and new "abcYYdef" give head 3 and tail 3. The new middle is
            // then 8 - 6 = 2 characters ("YY") and the old middle is 7 + 2 - 8 = 1 ("X"). Max
            // clamps both at zero.
            int newMiddleLength = System.Math.Max(0, newText.Length - (prefixLength + suffixLength));
            int oldMiddleLength = System.Math.Max(0, oldText.Length + newMiddleLength - newText.Length);
            newText = newText.Substring(prefixLength, newMiddleLength);
            // start must move before end is computed, because end is measured from the moved
            // start. In the example, start advances 3 characters and end lies 1 beyond it.
            start =
                _xxx_x___xx_x____x_x_x.__x__x__xxxxx__x_x_x__x(start, prefixLength, false);
            end =
                _xxx_x___xx_x____x_x_x.__x__x__xxxxx__x_x_x__x(start, oldMiddleLength, false);
        }

        // The deletion and insertion run between this call, which receives merge, and the call
        // after the insertion.
        __xx_xx__x__x__x_x_xx_x_(
            _xxx___xx__x_x___x_xxxx_("}U1,\"#\n\0\u0014\u0007(äøã÷þÍÅÕë¡©©°", "<J\u0089$w\u000B"), merge);

        bool ignored;

        // Deletion runs only for a non-empty old middle, so a pure insertion skips it.
        if (start != end)
        {
            _xxx_x___xx_x____x_x_x.___x___xx__x___x_x___xxx(start, end,
                _xx__xxx_xxxxx____x_x_x, out ignored, suppress);
        }

        // Insertion runs only for a non-empty new middle, and only this call sets modified.
        if (newText.Length > 0)
        {
            _xxx_x___xx_x____x_x_x._xx_xxx____xxxxxx_xx_xxx(start, newText,
                _xx__xxx_xxxxx____x_x_x, out ignored, out modified,
                suppress);
        }
        _____x___xxx_xx_xxx____x(_xxx___xx__x_x___x_xxxx_("PNTKGH\u0017/),\r\u0003\u001D\u0018\u001AáàþðÌÄÂÔß", "\u0097k%ð¶ËMö"));

    }

    /// <summary>
    /// Length of the common leading part of two strings: the index of the first differing
    /// character, or the shorter length when one string starts the other. "abc" and "abd" give 2;
    /// an empty string gives 0.
    /// </summary>
    private static int ___xxx_x_xxx_x____x_x(string first, string second)
    {
        int limit = System.Math.Min(first.Length, second.Length);
        for (int index = 0; index < limit; index++)
        {
            if (first[index] != second[index])
            {
                return index;
            }
        }

        return limit;
    }

    /// <summary>
    /// Length of the common trailing part, comparing characters from the ends inward. "xyz" and
    /// "ayz" give 2, and "bc" against "abc" gives 2 because the shorter length caps the count.
    /// </summary>
    private static int _xxxx_xx_xxx_xx__xx____x(string first, string second)
    {
        int limit = System.Math.Min(first.Length, second.Length);
        for (int index = 0; index < limit; index++)
        {
            if (first[first.Length - 1 - index] !=
                second[second.Length - 1 - index])
            {
                return index;
            }
        }

        return limit;
    }

    /// <summary>
    /// Saves the bitmap under a new unique name in a folder derived from the caret position, then
    /// inserts markup naming the file at the caret. It returns without action when the
    /// _x_xxxxx_x__x____xx_x___ setting is off or the caret line fails the usual checks.
    /// </summary>
    public void __x_x____xxxxx_x_x_xxx_x(SkiaSharp.SKBitmap bitmap)
    {
        if (!_x_xxxxx_x__x____xx_x___.____x_x_xx_x_xxxxx__x_)
        {
            return;
        }

        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx position = __x_______xxx_x____xxxxx.__x_x_xxx__x_x_x_x_xxx__;
        if (!_xxx_x___xx_x____x_x_x._x_x_xx______xxxxx_____ ||
            _xxx_x___xx_x____x_x_x.____xx_x_x__xx____xxx__(position._xx___xxx__xxxxxxxx_x___))
        {
            return;
        }

        // A fresh Guid in the name gives each saved image its own file.
        System.Guid id = System.Guid.NewGuid();
        string extension = _x_xxx__xx__xxx_xxx_xxx_._xx__xx_x_x_x__xx__xxx__;
        string fileName = _x_xxxxx_x__x____xx_x___._x_xxx_x___x__x__xxxxx + _xxx___xx__x_x___x_xxxx_("Q", "") + $"{id}" +
                     _xxx___xx__x_x___x_xxxx_("×", "ÊÀ©Ä\tÛûqæ\u001C") + extension;
        // The folder comes from ___x_xxx_x__xxxxx_x_x_ for the caret position.
        string filePath =
            System.IO.Path.Combine(
                _xxx_x___xx_x____x_x_x.___x_xxx_x__xxxxx_x_x_(position), fileName);
        string markup;

        // A save failure is logged with the exception text and ends the method, so no markup is
        // inserted.
        try
        {
            __xx_xx_x___xxx__xx_x__._xx___xxxxx_x______x__x(bitmap, filePath,
                _x_xxx__xx__xxx_xxx_xxx_._x____xxx_xxxxx__xxx_x__, _x_xxx__xx__xxx_xxx_xxx_.____x_xx_____xx____xxx);
        }
        catch (Exception ex)
        {
            _x___xxx_x__xxxx_x__.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx___xx__x_x___x_xxxx_("fFGYY'j%7\u007F\u0015\u000C\u0002\u001E¢ëùãóÄÜ\u0093Þ´º¦¸ºÄ\u009B\u0093\u008Aum!6X\\HWI4.!;fC", "") + $"{ex}"));
            return;
        }

        bool blankFilenameUsed;
        // The save is also verified by looking for the file afterwards. A missing file is logged
        // with its path, and nothing is inserted.
        if (!System.IO.File.Exists(filePath))
        {
            _x___xxx_x__xxxx_x__.__x_xxx______x____xxxxx_(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx._x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(_xxx___xx__x_x___x_xxxx_("&\u0006\u0007\u0019\u0019çªå÷¿ÕÌÂÞâ«¹£³\u0084\u009CÓ\u009Ew{yyy\u0005\\RI5-o{}\0\u0004\u0017\n\u00A0éáá¼ÆÒØËËæ¬\u00A0û", "»P\u0015?å\u0008") + filePath));
            return;
        }

        // The saved path is handed on before the markup is inserted.
        _xxx__x_x_x_____xxxxxx__(filePath);

        // The markup holds only the file name, not filePath, between two fixed strings.
        markup = _xxx___xx__x_x___x_xxxx_("í\u0088\u0087É", "|ûÜwõ\u0084") + fileName + _xxx___xx__x_x___x_xxxx_(";", "o\u008F3ß0á");
        // For lines that pass this check, a fixed string is placed in front of the markup.
        if (_xxx_x___xx_x____x_x_x.___x__x_xxxxx__x___x_xxx(position._xx___xxx__xxxxxxxx_x___))
        {
            markup = _xxx___xx__x_x___x_xxxx_("\u008A", "þF \u001BPvµ²\u0098j\\ÏO9H") + markup;
        }

        ___xx__xxxx__xx_xx__xx(markup, out blankFilenameUsed, out bool cancel, false);
    }


    private void _xxx__x_x_x_____xxxxxx__(
        string filePath)
    {
        _x_xxxxx_x__x____xx_x___._xxxx_x_xxxxxx_x__xx_xxx(filePath);
    }



    /// <summary>
    /// Converts text and inserts it at the caret. Parsed paragraphs are used when the line allows
    /// them; otherwise the text goes in as one string.
    /// </summary>
    public void _xxx__xxx__xxxxx_x__xx(string text, bool styleMode)
    {
        Ixlerio._x__xxxxxx__x__x_xxxx__.__x_xxxxx__x_xx__xxx position = __x_______xxx_x____xxxxx.__x_x_xxx__x_x_x_x_xxx__;
        // Uses the same two checks as the other methods. When plain holds, the result is flattened
        // to a single string, and no paragraph parsing is attempted.
        bool plain = !_xxx_x___xx_x____x_x_x._x_x_xx______xxxxx_____ ||
                   _xxx_x___xx_x____x_x_x.____xx_x_x__xx____xxx__(position._xx___xxx__xxxxxxxx_x___);

        // Each match becomes its first capture group wrapped in two fixed strings. This runs
        // before conversion, so the converter sees the wrapped form.
        text = __x___xxx_x_xxxxxx___xx_.Replace(text, match =>
        {
            string inner = match.Groups[1].Value;
            return _xxx___xx__x_x___x_xxxx_("", "¸\u0097.I¯`B") + inner + _xxx___xx__x_x___x_xxxx_("À×", "í¶Îo+~\u000E¤î");
        });

        string converted = Ixlerio.___xx__xxxx_x_xxx__x.__x___x___x__xxx_x_x_.___xx__x_xx__xx___x__x_(text,
            false,
            false,
            styleMode);
        // The test is made on the unconverted text, but the replacements below apply to the
        // converted result.
        if (text.Contains(_xxx___xx__x_x___x_xxxx_("", "\u00ADßzßÂp\u0081") + Ixlerio._x__xxxxxx__x__x_xxxx__.___x_xxxx___x_____xx__xx._x_x___xx_x___xxxx___x))
        {
            converted = converted.Replace(_xxx___xx__x_x___x_xxxx_("*$", ""), _xxx___xx__x_x___x_xxxx_("\u009F", "SÂ§×\\ìÎä{\u0094\u008FT\u009B"));
            // Inside each match, a fixed string becomes the _x_xxxx___x_xxxxxx_xxxx_ placeholder.
            // The next two replacements therefore see the placeholder there, and the last step
            // turns every placeholder into a fixed string; reordering these steps changes which
            // occurrences are touched.
            converted = __x___xx_x_x_xx_xxxxx_x.Replace(converted, match =>
            {
                return match.Value.Replace(_xxx___xx__x_x___x_xxxx_("\u000E\u0001", "®\u001CBöÒ´ûPï¿"), _x_xxxx___x_xxxxxx_xxxx_);
            });

            converted = converted.Replace(_xxx___xx__x_x___x_xxxx_("\u0006\u0019", "9¸ç2+"), _xxx___xx__x_x___x_xxxx_("r", "\u0017\u0019ê]m"));
            converted = converted.Replace(_xxx___xx__x_x___x_xxxx_("", "H^C¸\u0099\u0084C\u000E¥X\nîq"), _xxx___xx__x_x___x_xxxx_("Ëöï", ""));
            converted = converted.Replace(_x_xxxx___x_xxxxxx_xxxx_, _xxx___xx__x_x___x_xxxx_("\u0002\u0005", "N^1*#?vdó\r"));
        }

        // Group 1 holds URL-encoded JSON. It is decoded, deserialized with Newtonsoft.Json and
        // replaced by the object's Expression between two fixed strings.
        converted = _xxx_xx___x_x___x__x__.Replace(converted, match =>
        {
            Ixlerio._x__xxxxxx__x__x_xxxx__._x_x___xxxx__x______x_x equation =
                Newtonsoft.Json.JsonConvert.DeserializeObject<Ixlerio._x__xxxxxx__x__x_xxxx__._x_x___xxxx__x______x_x>(WebUtility.
                    UrlDecode(match.Groups[1].Value));
            return _xxx___xx__x_x___x_xxxx_("ÆÍ", "") + equation.Expression + _xxx___xx__x_x___x_xxxx_("GN", "");
        });

        // Plain text gets one transform. Otherwise a position-aware transform runs only when the
        // _x_xxx__xx__xxx_xxx_xxx_ setting is on.
        if (plain)
        {
            converted = _xxx___xx_xxxxxx___x_x_(converted);
        }
        else if (_x_xxx__xx__xxx_xxx_xxx_.____x_xx____x___xxxxxxx)
        {
            converted = ___x_xx_xxx__xx_x_xx___x(converted, position);
        }

        List<Ixlerio._x__xxxxxx__x__x_xxxx__.______x__xx______x__x___> paragraphs = null;
        string content;
        // Plain content goes through one more conversion and leaves paragraphs null, so it always
        // reaches the single-string insert.
        if (plain)
        {
            content = __xx_xx_x___xxx__xx_x__._xx__x_x_____x__xxx__x(converted, true, false);
        }
        else
        {
            content = converted;
            paragraphs =
                __xx_xx_x___xxx__xx_x__.___xx_x__x__x_xx__xxxx_(content);
        }

        // Parsed paragraphs take priority; the single-string insert runs only when parsing
        // produced null.
        if (paragraphs != null)
        {
            _xx_x___x_xx___xxxxx_x(paragraphs);
            return;
        }

        __x_x____xxxxx_x_x_xxx_x(content, false);
    }



    /// <summary>
    /// Inserts text, first trying to parse it into paragraphs and otherwise inserting the text
    /// itself with keepFormatting.
    /// </summary>
    public void _x_xx__x_____xx___xxx_xx(string text, bool keepFormatting)
    {
        bool hasMarkup, isEscaped, isMarkup;
        List<Ixlerio._x__xxxxxx__x__x_xxxx__.______x__xx______x__x___> paragraphs;
        string[] lines;
        int lineCount;
        // Scans the text and reports whether it contains markup and whether that markup is
        // escaped.
        _x___x___x_xxxxxxx______(text, out hasMarkup, out isEscaped,
            out lines, out lineCount);

        // Escaped markup counts as plain text, so it can still be parsed into paragraphs.
        isMarkup = hasMarkup && !isEscaped;

        paragraphs = null;

        // Parsing is tried only when the _x_xxxxx_x__x____xx_x___ flag is on, the text is not
        // markup and the selection's start line passes this check.
        if (_x_xxxxx_x__x____xx_x___.___x__x__x__xxxxxx_x_x__ && !isMarkup &&
            _xxx_x___xx_x____x_x_x._xx__xxxxxxxx_xx__xxx___(_x_xxxxx_x__x____xx_x___.__x_xx_____x_x__x_x____.__xxxx_xxxxx__xx_xx___x))
        {
            paragraphs =
                __xx_xx_x___xxx__xx_x__.___xx_x__x__x_xx__xxxx_(text);
        }

        if (paragraphs != null)
        {
            _xx_x___x_xx___xxxxx_x(paragraphs);
            return;
        }

        // Reached for markup, for lines that fail the check, or when parsing returns null.
        __x_x____xxxxx_x_x_xxx_x(text, keepFormatting);
    }
}
