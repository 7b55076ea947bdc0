using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x;

public partial class _xxxxx____x_x_x___xx_xx_
{
    public void SetSectionValue(Guid sectionId, double value)
    {
        _______x_xx_xx_x_x___x_x[sectionId]._x_____xx__xx___x_x_x_x = value;
    }

    public double GetSectionValue(Guid sectionId)
    {
        return _______x_xx_xx_x_x___x_x[sectionId]._x_____xx__xx___x_x_x_x;
    }

    public string BuildStyleSheet(string content)
    {
        HashSet<string> rules = new HashSet<string>();
        // Group 0 is the whole match, so declarations are read only from the capture groups,
        // starting at index 1.
        foreach (Match match in ____x_xx____x________.Matches(content))
        {
            if (match.Groups.Count >= 1)
            {
                for (int groupIndex = 1;
                     groupIndex < match.Groups.Count;
                     groupIndex++)
                {
                    // Each group is split into declarations on ';'; an empty piece after a
                    // trailing ';' has no ':' and is skipped.
                    foreach (string declaration in
                             match.Groups[groupIndex].Value.Split(';'))
                    {
                        string[] parts = declaration.Split(':');
                        // A declaration is kept only if it splits into exactly two parts, so a
                        // value that itself contains ':' is dropped; for "k: v" the key "k" is
                        // trimmed before it is compared.
                        if (parts.Length == 2 &&
                            parts[0].Trim() == _xxxx_xx_x_xxxxx__x_xx_("", "±Y~;\u009F[\u000B"))
                        {
                            string rule =
                                parts[1].Trim()
                                    .Replace(_xxxx_xx_x_xxxxx__x_xx_("^", "\r{Û\u001AB\u000BÏKA¢"),
                                        _xxxx_xx_x_xxxxx__x_xx_("R", "LãÄ\u0084"))
                                + _xxxx_xx_x_xxxxx__x_xx_("ð", "")
                                + Ixlerio.______xxxx_xx__xx_x____.__x____xx_x__xx_x_xx_xx_._xx_x__xx_____xxx_xx__x_.ToString()
                                + _xxxx_xx_x_xxxxx__x_xx_("Ê\u0084Ø\u0099/hx", "\u000E|1+÷ªM");
                            // The HashSet drops duplicate rules, so the same declaration found in
                            // several matches appears once; HashSet order is not guaranteed, so
                            // the join order may differ from the source order.
                            rules.Add(rule);
                        }
                    }
                }
            }
        }

        // With no matching declaration the result is empty and no prefix is emitted.
        if (rules.Count > 0)
        {
            return _xxxx_xx_x_xxxxx__x_xx_("Á", "\u00A0C`y\u0082Ø\u0088b") +
                   string.Join(_xxxx_xx_x_xxxxx__x_xx_("À", ""), rules);
        }

        return "";
    }

    private string BuildHtmlHeader(
        string title,
        Ixlerio.______xxxx_xx__xx_x____._x__x__x_xxx__xxx_x_ document,
        string content)
    {
        string style = "";
        // The document fills style through the out parameter, so the empty initial value is always
        // replaced; the style sheet built from the content is then appended to it.
        string documentHead = document.___xx__x_xxxxxxx__x__x_x(
            _xxxx_xx_x_xxxxx__x_xx_("ÃÇËÏ", "08/\nB;\u008B\u0092"), out style, false, null);
        string fontStyles = BuildStyleSheet(content);
        style += fontStyles;
        return _xxxx_xx_x_xxxxx__x_xx_("eJ\u0015áêö§ª\u0087\u008E\u0089Èª¾½½á", "µù\u008A5lå")
               + title
               + _xxxx_xx_x_xxxxx__x_xx_("", "")
               + style
               + _xxxx_xx_x_xxxxx__x_xx_("DT{X_ºþàâÎÌ\u008E½", "¤s\u0096´`")
               + documentHead
               + _xxxx_xx_x_xxxxx__x_xx_("", "");
    }

    private string BuildHtmlFooter()
    {
        return _xxxx_xx_x_xxxxx__x_xx_("", "");
    }

    public bool ExportHtml(string filePath,
                           string title,
                           Ixlerio.______xxxx_xx__xx_x____._x__x__x_xxx__xxx_x_ document,
                           Dictionary<string, string> options,
                           Dictionary<string, string> replacements)
    {
        // The whole document, rows 0 through _xx___xx_xxx__xx_xxxx__x - 1, is rendered once, and
        // that same content feeds both the header's style sheet and the body.
        string content =
            _x_xxxx___xx_xxx_x__xxx_(0, _xx___xx_xxx__xx_xxxx__x - 1,
                false, false,
                null, options, false, null, null, null, null,
                default);
        string html = BuildHtmlHeader(title, document, content)
                      + content +
                      BuildHtmlFooter();
        // Each replacement runs over the whole result so far, including text put in by earlier
        // replacements, so a value that contains a later key is replaced again.
        foreach (string key in replacements.Keys)
        {
            html = html.Replace(key, replacements[key]);
        }

        // Only the file write is guarded; an exception while rendering or replacing escapes to the
        // caller.
        try
        {
            File.WriteAllText(filePath, html);
        }
        catch (Exception exception)
        {
            // A failed write is reported with code 1446, together with the path and the exception
            // text, and the method returns false instead of rethrowing.
            _xx_____xxxx___x_xxx_xx_.__x___x_xxxxx_xxx___xx__(
                WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x
                    .____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        _xxxx_xx_x_xxxxx__x_xx_("É÷ôÈÎÖ\u0099´¨î¦½\u0095\u008FÑ°TJB5hL\n",
                            "3¦jK¯Á\u009El") +
                        filePath +
                        _xxxx_xx_x_xxxxx__x_xx_("[¯©õïýÀÜÇÓ®¦õö", "") +
                        $"{exception}"), 1446);
            return false;
        }

        // A successful write is reported with code 1449 and the path.
        _xx_____xxxx___x_xxx_xx_.__x_x_x___x_x____x__x___(
            WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x
                .____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                    _xxxx_xx_x_xxxxx__x_xx_("", "") + filePath),
            1449);
        return true;
    }

    public string GetLine(int lineIndex)
    {
        // Out-of-range indices give null rather than throwing.
        if (lineIndex >= _xx___xx_xxx__xx_xxxx__x ||
            lineIndex < 0)
        {
            return null;
        }

        return __xx_x______xx__x_xxx__x[lineIndex];
    }

    public string GetDisplayLine(int lineIndex)
    {
        if (lineIndex >= _xx___xx_xxx__xx_xxxx__x ||
            lineIndex < 0)
        {
            return null;
        }

        // On a section's last line the stored text goes through _x_x_x_xx_x__x___xx__xx_ before
        // display; other lines come back unchanged.
        if (IsLastLineOfSection(lineIndex))
        {
            return _x_x_x_xx_x__x___xx__xx_(__xx_x______xx__x_xxx__x[lineIndex]);
        }

        return __xx_x______xx__x_xxx__x[lineIndex];
    }

    /// <summary>
    /// Returns -1 for an out-of-range index, so callers must tell that apart from a length of 0.
    /// </summary>
    public int GetLineLength(int lineIndex)
    {
        if (lineIndex >= _xx___xx_xxx__xx_xxxx__x ||
            lineIndex < 0)
        {
            return -1;
        }

        return __xx_x______xx__x_xxx__x[lineIndex].Length;
    }

    public int GetLineEnd(int lineIndex)
    {
        if (lineIndex >= _xx___xx_xxx__xx_xxxx__x ||
            lineIndex < 0)
        {
            return -1;
        }

        int markerIndex = -1;
        if (IsLastLineOfSection(lineIndex))
        {
            markerIndex = __xx_x______xx__x_xxx__x[lineIndex].IndexOf('\uF406');
        }

        if (markerIndex > -1)
        {
            return markerIndex;
        }

        return __xx_x______xx__x_xxx__x[lineIndex].Length;
    }

    /// <summary>
    /// Does no bounds check of its own; callers validate first, and the first test short-circuits
    /// on the final line so that lineIndex + 1 is never read past the end.
    /// </summary>
    private bool IsLastLineOfSection(int lineIndex)
    {
        return lineIndex == _xx___xx_xxx__xx_xxxx__x - 1 ||
               __xx_x______xx__x_xxx__x[lineIndex + 1].StartsWith("\uF405");
    }

    public _____xx___xxxxxxx_x_xx__ GetLineStartPosition(int lineIndex)
    {
        return new _____xx___xxxxxxx_x_xx__(lineIndex, 0);
    }

    /// <summary>
    /// An out-of-range index yields a position with column -1, taken from GetLineEnd.
    /// </summary>
    public _____xx___xxxxxxx_x_xx__ GetLineEndPosition(int lineIndex)
    {
        return new _____xx___xxxxxxx_x_xx__(lineIndex,
            GetLineEnd(lineIndex));
    }

    /// <summary>
    /// The section is found before the text changes, and the old text's share (the value from
    /// _xx_xx_x__x___xx_xx_xx__ and its length plus one) must be subtracted before the line is
    /// overwritten, or the totals would drift.
    /// </summary>
    private void ReplaceLine(int lineIndex, string text)
    {
        Guid sectionId = __xx_x__x_x_x____x_xxx_x(lineIndex);
        if (!__xx_x______xx__x_xxx__x[lineIndex].StartsWith("\uF405"))
        {
            string oldText = _x_x_x_xx_x__x___xx__xx_(__xx_x______xx__x_xxx__x[lineIndex]);
            _______x_xx_xx_x_x___x_x[sectionId]._xxxxx___x_x___xxxxxx__x -=
                WelreLio._xx_xx__xxxx_x____xx_xx
                    ._xxx_xx____x_xxxxxxx___
                    ._xx_xx_x__x___xx_xx_xx__(oldText);
            _______x_xx_xx_x_x___x_x[sectionId]._xxxx_x___x_x_____xx -=
                oldText.Length + 1;
        }

        __xx_x______xx__x_xxx__x[lineIndex] = text;
        if (!__xx_x______xx__x_xxx__x[lineIndex].StartsWith("\uF405"))
        {
            string newText = _x_x_x_xx_x__x___xx__xx_(__xx_x______xx__x_xxx__x[lineIndex]);
            _______x_xx_xx_x_x___x_x[sectionId]._xxxxx___x_x___xxxxxx__x +=
                WelreLio._xx_xx__xxxx_x____xx_xx
                    ._xxx_xx____x_xxxxxxx___
                    ._xx_xx_x__x___xx_xx_xx__(newText);
            _______x_xx_xx_x_x___x_x[sectionId]._xxxx_x___x_x_____xx +=
                newText.Length + 1;
        }

        UpdateLineLayout(lineIndex);
    }

    /// <summary>
    /// Every removed line's share is taken from the section found for startLine, including lines in
    /// the range that lie past a later section start.
    /// </summary>
    private void RemoveLines(
        int startLine, int count,
        _x_x_x__x_xx______xxx__x origin,
        RemarkRange reason)
    {
        Guid sectionId = __xx_x__x_x_x____x_xxx_x(startLine);
        for (int lineIndex = startLine;
             lineIndex < startLine + count;
             lineIndex++)
        {
            if (!__xx_x______xx__x_xxx__x[lineIndex].StartsWith("\uF405"))
            {
                string removedText = _x_x_x_xx_x__x___xx__xx_(__xx_x______xx__x_xxx__x[lineIndex]);
                _______x_xx_xx_x_x___x_x[sectionId]._xxxxx___x_x___xxxxxx__x -=
                    WelreLio._xx_xx__xxxx_x____xx_xx
                        ._xxx_xx____x_xxxxxxx___
                        ._xx_xx_x__x___xx_xx_xx__(removedText);
                _______x_xx_xx_x_x___x_x[sectionId]._xxxx_x___x_x_____xx -=
                    removedText.Length + 1;
            }
        }

        // Both lists lose the same range so that line text and layout records stay index-aligned;
        // the texts must already have been read above.
        __xx_x______xx__x_xxx__x.RemoveRange(startLine, count);
        __xx_xx_xxxxxxxxx____xxx.RemoveRange(startLine, count);
        UpdateLineLayout(startLine);
        // After the lines are gone, the layout from startLine onward is rebuilt, the section's
        // flag is set, and any subscribers get the removal event with the start, count, origin and
        // reason.
        _______x_xx_xx_x_x___x_x[sectionId]._xxx_xx___xxxx__xx_xx__x = true;
        ___x_xx____x_xx_____x_x?.Invoke(this,
            new ______xxx____xx___x___x(___xx___xx___x___x___xx._xxxxxx_xxx__x_xx_xxx_x,
                startLine,
                count, true, true,
                origin,
                reason));
    }

    /// <summary>
    /// The section is taken from the line before the insertion point, so the new line joins the
    /// preceding line's section.
    /// </summary>
    private void InsertLine(int lineIndex, string text)
    {
        Guid sectionId = __xx_x__x_x_x____x_xxx_x(lineIndex - 1);
        __xx_x______xx__x_xxx__x.Insert(lineIndex, text);
        // A placeholder layout record with zero values keeps the lists aligned until
        // UpdateLineLayout fills it in.
        __xx_xx_xxxxxxxxx____xxx.Insert(lineIndex,
            new _xxxxx____x_x_x___xx_xx_._x__xx__xx__xx_xx___xx(
                _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x.__x___xxx___xxx_xxxx_xx_, 0, 0));
        UpdateLineLayout(lineIndex);
        if (!text.StartsWith("\uF405"))
        {
            string insertedText = _x_x_x_xx_x__x___xx__xx_(__xx_x______xx__x_xxx__x[lineIndex]);
            _______x_xx_xx_x_x___x_x[sectionId]._xxxxx___x_x___xxxxxx__x +=
                WelreLio._xx_xx__xxxx_x____xx_xx
                    ._xxx_xx____x_xxxxxxx___
                    ._xx_xx_x__x___xx_xx_xx__(insertedText);
            _______x_xx_xx_x_x___x_x[sectionId]._xxxx_x___x_x_____xx +=
                insertedText.Length + 1;
        }
    }

    /// <summary>
    /// Walks from startLine to the end of its section, setting each line's type, level and indent,
    /// and returns how many lines it updated; the walk stops early at a qualifying line of type 2
    /// to 7 after startLine.
    /// </summary>
    private int UpdateLineLayout(int startLine)
    {
        int updatedCount = 0;
        Guid sectionId = __xx_x__x_x_x____x_xxx_x(startLine);
        _____xx___xxxxxxx_x_xx__ sectionStart, sectionEnd;
        __xxx_x___x___x__x__xx_x(sectionId, false, out sectionStart, out sectionEnd);
        int baseLevel = _______x_xx_xx_x_x___x_x[sectionId]._x_x____x_xx__x_x__x_;
        bool isExpanded = _______x_xx_xx_x_x___x_x[sectionId]._x_xx_xxx____x_x_x__x_;
        int level = baseLevel;
        // The walk goes on from the previous line's level when that line is in the same section;
        // otherwise it starts from the section's base level.
        if (startLine - 1 >= sectionStart.__xx____xx______x__x____)
        {
            level = __xx_xx_xxxxxxxxx____xxx[startLine - 1]._xxx_xxxxx____xx__x_xxx_;
        }

        for (int lineIndex = startLine;
             lineIndex <= sectionEnd.__xx____xx______x__x____;
             lineIndex++)
        {
            // In a collapsed section every line gets the same type and its indent equals its
            // level, with no parsing of the text.
            if (!isExpanded)
            {
                __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ =
                    _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x.__x_xxxxx_xx_xx___xxxxxx;
                __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_xxxxx____xx__x_xxx_ = level;
                __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x = level;
                updatedCount++;
                continue;
            }

            string line = GetLine(lineIndex);
            ___x__xx_______xx__xx_ lineType;
            int explicitIndent, listDepth, extraIndent;
            bool isMarkedLine;
            _x__xx__xx__xx_xx_xxxxx lineStyle;
            int unusedValue, matchLength;
            lineType = _xxx_____xx____x____x_x.____xxxxxx_xxx_xx__xx__x(line,
                _x__xxxxx_x__xx_xxx(lineIndex), out lineStyle, out explicitIndent,
                out unusedValue, out matchLength,
                type => _xx_x__xxxxx_xx_xxx_x_x(type));
            listDepth = _xxx_____xx____x____x_x._____x__xxxxx__xx_(line);
            extraIndent = 0;
            // Lines of the four bullet types indent one step beyond their list depth; for example,
            // depth 1 gives 2.
            if (lineType == ___x__xx_______xx__xx_.BulletDone ||
                lineType == ___x__xx_______xx__xx_.BulletOrdered ||
                lineType == ___x__xx_______xx__xx_.BulletTodo ||
                lineType == ___x__xx_______xx__xx_.BulletUnordered)
            {
                extraIndent = listDepth + 1;
            }

            // A line that starts with one token and whose other token sits exactly at Length - 2
            // gets an extra indent of -1.
            if (line.StartsWith(_xxxx_xx_x_xxxxx__x_xx_("FY", "å´!°}")) &&
                line.IndexOf(_xxxx_xx_x_xxxxx__x_xx_("\u0006\u0019", "ÖÖ|\u0002\u008E¢×µõÉÀ"), 2) ==
                line.Length - 2)
            {
                extraIndent = -1;
            }

            isMarkedLine = _xxx_____xx____x____x_x.__xx__x_xxx___xx_x_xxx_(line, out matchLength);
            if (___xx__x_x_xx_xxxxx_._x__xxxx___xx_xx_xx_)
            {
                isMarkedLine = false;
            }

            // For a marked line, the first of a run gets extra indent 1; a line whose previous
            // line is also marked gets 2.
            if (isMarkedLine)
            {
                extraIndent = 1;
                bool isFirstMarkedLine = false;
                if (lineIndex == 0)
                {
                    isFirstMarkedLine = true;
                }
                else
                {
                    isFirstMarkedLine =
                        !_xxx_____xx____x____x_x.__xx__x_xxx___xx_x_xxx_(
                            GetLine(lineIndex - 1), out matchLength);
                }

                if (!isFirstMarkedLine)
                {
                    extraIndent = 2;
                }
            }

            // When this check holds, extra indent is 1 + list depth + leading spaces /
            // ___xx__x_x_xx_xxxxx_._xx_xx_xxxxx____xx_x__x; for example, depth 0, 8 spaces and a
            // divisor of 4 give 3. This overrides the bullet and marked values.
            if (_____xx__x___x___xxx_x(lineIndex))
            {
                extraIndent = 1 + listDepth;
                int leadingSpaces = 0;
                for (int charIndex = 0; charIndex < line.Length; charIndex++)
                {
                    if (line[charIndex] != ' ')
                    {
                        break;
                    }

                    leadingSpaces++;
                }

                extraIndent += leadingSpaces / ___xx__x_x_xx_xxxxx_._xx_xx_xxxxx____xx_x__x;
            }

            // A positive explicit indent from the parser overrides every value set above.
            if (explicitIndent > 0)
            {
                extraIndent = explicitIndent;
            }

            // Types 2 to 7 set a new level of base + type - 1, so type 2 gives base + 1 and type 7
            // gives base + 6, and later lines keep that level; their indent equals the level with
            // no extra.
            if ((int)lineType >= 2 &&
                (int)lineType <= 7 &&
                explicitIndent == 0 &&
                !_____xx__x___x___xxx_x(lineIndex))
            {
                // Reaching such a line after the first one ends the walk without counting it.
                if (lineIndex > startLine)
                {
                    break;
                }

                int headingDepth = (int)lineType - 2 + 1;
                level = baseLevel + headingDepth;
                __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ =
                    _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._xx__x___xxxx__x_x_x_x_x;
                __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_xxxxx____xx__x_xxx_ = level;
                __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x = level;
            }
            else
            {
                if (line.StartsWith("\uF405"))
                {
                    __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ =
                        _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._x_xx_______x_xx_xxxxx_;
                }
                else
                {
                    // A line counts as empty when it is blank, when _______xx_xx_x____x_x__x
                    // accepts it, or when _xxx___x_xx___x___xxx__ reduces it to nothing; empty
                    // lines get type 4 and all others type 5.
                    bool isEmpty =
                        line.Trim().Length == 0
                        || _xxx_____xx____x____x_x._______xx_xx_x____x_x__x(line)
                        || _xxx_xxxxx_x_x_xx_xxxxxx._xxx___x_xx___x___xxx__(line).Length == 0;
                    __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ =
                        (_xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x)(isEmpty
                            ? 4
                            : 5);
                }

                __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_xxxxx____xx__x_xxx_ = level;
                // Indent is level + extra indent + _xx_x_x_x____x___x_xx__x, so level 1 with extra
                // 2 and an offset of 0 gives 3.
                __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x =
                    level + extraIndent + _xx_x_x_x____x___x_xx__x;
            }

            if (line.Contains('\uF403') &&
                lineIndex == sectionEnd.__xx____xx______x__x____ &&
                lineIndex > 0)
            {
                __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x =
                    __xx_xx_xxxxxxxxx____xxx[lineIndex - 1].__x_____xxxxxxxxx_x;
            }

            if (lineIndex > 0 &&
                GetLine(lineIndex - 1).Contains('\uF403'))
            {
                __xx_xx_xxxxxxxxx____xxx[lineIndex - 1].__x_____xxxxxxxxx_x =
                    __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x;
            }

            updatedCount++;
        }

        return updatedCount;
    }

    public _____xx___xxxxxxx_x_xx__ FindInLine(string searchText, int lineIndex)
    {
        return FindInRange(searchText,
            GetLineStartPosition(lineIndex),
            GetLineEndPosition(lineIndex));
    }

    /// <summary>
    /// Returns the first hit, scanning line by line: the first line from start's column and the
    /// last line cut at end's column when that is shorter than the line; with no hit it returns
    /// __xx__xx_x_x_x_x____x_.
    /// </summary>
    public _____xx___xxxxxxx_x_xx__ FindInRange(string searchText,
                                                _____xx___xxxxxxx_x_xx__ start,
                                                _____xx___xxxxxxx_x_xx__ end)
    {
        for (int lineIndex = start.__xx____xx______x__x____;
             lineIndex <= end.__xx____xx______x__x____;
             lineIndex++)
        {
            string line = GetLine(lineIndex);
            int startColumn = 0;
            if (lineIndex == start.__xx____xx______x__x____)
            {
                startColumn = start._xx_xx_xx_xx_xx_x__x_;
            }

            if (lineIndex == end.__xx____xx______x__x____ &&
                end._xx_xx_xx_xx_xx_x__x_ < line.Length)
            {
                line = line.Remove(end._xx_xx_xx_xx_xx_x__x_);
            }

            // string.IndexOf(string, int) compares using the current culture, not ordinally.
            int foundColumn = line.IndexOf(searchText, startColumn);
            if (foundColumn != -1)
            {
                return new _____xx___xxxxxxx_x_xx__(lineIndex, foundColumn);
            }
        }

        return _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_;
    }

    public int GetLineIndent(int lineIndex)
    {
        // This bounds check uses the layout list's count, not _xx___xx_xxx__xx_xxxx__x; the
        // diagnostic under code 1717 logs both counts and a stack trace before returning -1.
        if (lineIndex < 0 ||
            lineIndex >= __xx_xx_xxxxxxxxx____xxx.Count)
        {
            _xx_____xxxx___x_xxx_xx_.__x___x_xxxxx_xxx___xx__(
                WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x
                    .____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(
                        _xxxx_xx_x_xxxxx__x_xx_("ÇâúÚé×ÆØÖÚ\u008A¨¢¾\u008EÁ", "ßNK\u0007A\u0086Z") +
                        $"{lineIndex}" +
                        _xxxx_xx_x_xxxxx__x_xx_("", "") +
                        $"{__xx_xx_xxxxxxxxx____xxx.Count}" +
                        _xxxx_xx_x_xxxxx__x_xx_("¼¹ìÎÀÐÿ¬¿¿¬åÆ", "Mmfqz+Ñn\u009C´¬") +
                        $"{_xx___xx_xxx__xx_xxxx__x}" +
                        _xxxx_xx_x_xxxxx__x_xx_(
                            "\u009A\u009B\u008B®¾¸¬\u008C\u0082\u0094Úcgt7l@XFH/!!1}IZ\\YÓóïö÷÷ØÐÛÚüÇ", "") +
                        $"{new System.Diagnostics.StackTrace()}"), 1717);

            return -1;
        }

        // For a line of either of these two types, the indent comes from the next line whose type
        // is not _xx__xxx_xxx_____xx_xx; if none follows, it falls back to the line's own indent.
        if (__xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ ==
            _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._xx__xxx_xxx_____xx_xx ||
            __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ ==
            _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._x_xx_______x_xx_xxxxx_)
        {
            for (int nextLine = lineIndex + 1;
                 nextLine < __xx_xx_xxxxxxxxx____xxx.Count;
                 nextLine++)
            {
                if (__xx_xx_xxxxxxxxx____xxx[nextLine]._xxx_x__xxxxxxx_xxxxx_x_ !=
                    _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._xx__xxx_xxx_____xx_xx)
                {
                    return __xx_xx_xxxxxxxxx____xxx[nextLine].__x_____xxxxxxxxx_x;
                }
            }
        }

        return __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x;
    }

    /// <summary>
    /// No bounds check is done here, so lineIndex must be valid.
    /// </summary>
    public bool HasChildLines(int lineIndex)
    {
        if (__xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ ==
            _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._xx__xxx_xxx_____xx_xx ||
            __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ ==
            _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._x_xx_______x_xx_xxxxx_ ||
            __xx_xx_xxxxxxxxx____xxx[lineIndex]._xxx_x__xxxxxxx_xxxxx_x_ ==
            _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x.__x_xxxxx_xx_xx___xxxxxx)
        {
            return false;
        }

        int indent = __xx_xx_xxxxxxxxx____xxx[lineIndex].__x_____xxxxxxxxx_x;
        // Only the first later line that is neither of type _xx__xxx_xxx_____xx_xx nor accepted by
        // _x__x__xxxxx_x_xxxxxx decides the result: true only when it is indented deeper than this
        // line.
        for (int nextLine = lineIndex + 1;
             nextLine < _xx___xx_xxx__xx_xxxx__x;
             nextLine++)
        {
            if (__xx_xx_xxxxxxxxx____xxx[nextLine]._xxx_x__xxxxxxx_xxxxx_x_ !=
                _xxxxx____x_x_x___xx_xx_._x__xx_____xx_____xxx__x._xx__xxx_xxx_____xx_xx &&
                !_x__x__xxxxx_x_xxxxxx(nextLine))
            {
                return __xx_xx_xxxxxxxxx____xxx[nextLine].__x_____xxxxxxxxx_x > indent;
            }
        }

        return false;
    }
}
