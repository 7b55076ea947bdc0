using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using Ixlerio.Markdown;
using Ixlerio.Styles;
using Ixlerio.Zz.Utils;
using NLog;
using SkiaSharp;
using WelreLio;
using WelreLio.APIs.Zzz.Utils;
using static Ixlerio.App;
using static System.Math;
using static WelreLio.I;
using Node = HtmlAgilityPack.HtmlNode;
using static Ixlerio.PageRenderer;
using WelreLio.APIs;

namespace Ixlerio
{
    // Stores all markdown text and blockIDs.
    public partial class CalsaVia
    {
        /// <summary>
        /// Most literal markup, CSS and log strings in this class go through this helper, which
        /// passes the text and key on to WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Each regex match is split into ';'-separated declarations, and only declarations whose
        /// trimmed property name equals one decoded name are kept. Each kept value is rewritten by
        /// a replace and has StyleDefaults.FontSize spliced in between two decoded pieces. A
        /// HashSet collapses identical results, so a style repeated across the body appears once in
        /// the output.
        /// </summary>
        public string CollectStyleValues(string html)
        {
            var values = new HashSet<string>();
            foreach (Match match in _x_xxx___xx_x___x__x_x__.Matches(html))
            {
                if (match.Groups.Count < 1)
                    continue;
                // Group 0 is the whole match, so only the capture groups from index 1 upward are
                // read.
                for (int group = 1; group < match.Groups.Count; group++)
                {
                    foreach (string declaration in match.Groups[group].Value.Split(';'))
                    {
                        // A declaration must contain exactly one colon; for example "a:b:c" splits
                        // into three parts and is skipped.
                        string[] pair = declaration.Split(':');
                        if (pair.Length != 2 || pair[0].Trim() != DecodeString("øÊÂÇ\u0097§©¢¿±\u009D", ""))
                            continue;
                        string value = pair[1].Trim().Replace(DecodeString("£", ""), DecodeString("\u0008", "@\u0087\u0097Ãçó4_>"))
                                       + DecodeString("Ü", "\u0094\u009B~8¤í¢Ë")
                                       + StyleDefaults.FontSize.ToString()
                                       + DecodeString("m!c4q\u0006\u0002", "|\u0095¶x<\u0007");
                        values.Add(value);
                    }
                }
            }
            // With nothing collected, the header receives an empty string instead of a lone
            // prefix.
            if (values.Count <= 0)
                return "";
            return DecodeString("l", "\u0002}¦é\r\r\u0092") + string.Join(DecodeString(" ", "g8ÅöEý8o"), values);
        }

        /// <summary>
        /// The theme supplies a colour string as its return value and CSS through the out
        /// parameter. Style values taken from the already rendered body are appended to that CSS,
        /// and the title, CSS and colours are joined in that order between fixed fragments.
        /// </summary>
        private string BuildHtmlHeader(string title, Theme theme, string bodyHtml)
        {
            string css = "";
            string colors = theme.GetValue(DecodeString("áåõá", "\u00A0é»=®4\u0002Ryñ"), out css, false, null);
            // The body has to exist before the header can be built, which is why ExportHtml
            // renders the body first.
            css += CollectStyleValues(bodyHtml);
            return DecodeString("3Op;?\0\u000CQ{w¤«®íÉÓÂÐ\u0082", "")
                   + title
                   + DecodeString("<(z|hOO\u000F55fmh7\u000B\u0007\u001BW\u000Càà®½ÒÜÖÚØ·£·¼\u0094ÀÎ\u009D\u008Eam/>", "")
                   + css
                   + DecodeString("", "\u0018ä8sÖ\u0089Ê")
                   + colors
                   + DecodeString("ÚÔÅÌÏÕq}i{{\u001B!9\u0006n *79ZfxEâèêì¢®\u00A0", "óQ6\\\u009F\u0093\u001BS-ÁÓ");
        }

        private string BuildHtmlFooter()
        {
            return DecodeString("(&\u000F\u0015#'+/cia", "");
        }

        public bool ExportHtml(string path, string title, Theme theme, Dictionary<string, string> htmlOptions, Dictionary<string, string> replacements)
        {
            string body = ToHtml(0, __x_x_x_xxxx_x_______ - 1, false, null, htmlOptions, false);
            string html = BuildHtmlHeader(title, theme, body) + body + BuildHtmlFooter();
            foreach (string key in replacements.Keys)
                html = html.Replace(key, replacements[key]);
            try
            {
                File.WriteAllText(path, html);
            }
            catch (Exception e)
            {
                _xx_xx__x___x_x_____xxx_.Error($"{DecodeString("¸gdx~F\tDX\u001E6-%?A ;;1¤ÿý¹", "")}{path}{DecodeString("·³\u0085ÉËÙ¤¸»¿²\u008AÑÒ", "dÀh\n+")}{e}");
                return false;
            }
            _xx_xx__x___x_x_____xxx_.Info($"{DecodeString("", "\u007Fs¯:yâ\u000E§Î^")}{path}");
            return true;
        }

        /// <summary>
        /// Returns the stored text unchanged, markers included, or null for any index outside 0 to
        /// __x_x_x_xxxx_x_______ - 1.
        /// </summary>
        public string GetLine(int line)
        {
            if (line >= __x_x_x_xxxx_x_______ || line < 0)
                return null;
            return _x_x__x__x__x___x_xxxx_[line];
        }

        /// <summary>
        /// Only the last line of a block goes through StripMarkers; every other line is returned
        /// exactly as stored.
        /// </summary>
        public string GetLineText(int line)
        {
            if (line >= __x_x_x_xxxx_x_______ || line < 0)
                return null;
            if (IsLastLineOfBlock(line))
                return StripMarkers(_x_x__x__x__x___x_xxxx_[line]);
            return _x_x__x__x__x___x_xxxx_[line];
        }

        /// <summary>
        /// The length counts any marker characters, and -1 signals an out-of-range line.
        /// </summary>
        public int GetLineLength(int line)
        {
            if (line >= __x_x_x_xxxx_x_______ || line < 0)
                return -1;
            return _x_x__x__x__x___x_xxxx_[line].Length;
        }

        public int GetLineEnd(int line)
        {
            if (line >= __x_x_x_xxxx_x_______ || line < 0)
                return -1;
            int markerIndex = -1;
            if (IsLastLineOfBlock(line))
                markerIndex = _x_x__x__x__x___x_xxxx_[line].IndexOf('\uF406');
            if (markerIndex > -1)
                return markerIndex;
            return _x_x__x__x__x___x_xxxx_[line].Length;
        }

        /// <summary>
        /// The first test short-circuits, so the final line never reads index line + 1.
        /// </summary>
        private bool IsLastLineOfBlock(int line)
        {
            return line == __x_x_x_xxxx_x_______ - 1 || _x_x__x__x__x___x_xxxx_[line + 1].StartsWith("\uF405");
        }

        public TextPosition GetLineStart(int line)
        {
            return new TextPosition(line, 0);
        }

        /// <summary>
        /// For an out-of-range line, the column is the -1 that GetLineEnd returns.
        /// </summary>
        public TextPosition GetLineEndPosition(int line)
        {
            return new TextPosition(line, GetLineEnd(line));
        }

        /// <summary>
        /// The old stripped text's counts are removed before the assignment and the new text's
        /// counts are added after it, both against the block found before the change. Each line
        /// adds 1 to CharCount for its line break, so stripped lengths of 7 then 3 change CharCount
        /// by -8 and then +4. Marker lines add nothing on either side.
        /// </summary>
        private void ReplaceLine(int line, string text)
        {
            Guid blockId = GetBlockId(line);
            if (!_x_x__x__x__x___x_xxxx_[line].StartsWith("\uF405"))
            {
                string oldText = StripMarkers(_x_x__x__x__x___x_xxxx_[line]);
                ____x_x_x_x__x_xx____x[blockId].WordCount -= TextStats.CountWords(oldText);
                ____x_x_x_x__x_xx____x[blockId].CharCount -= oldText.Length + 1;
            }
            _x_x__x__x__x___x_xxxx_[line] = text;
            if (!_x_x__x__x__x___x_xxxx_[line].StartsWith("\uF405"))
            {
                string newText = StripMarkers(_x_x__x__x__x___x_xxxx_[line]);
                ____x_x_x_x__x_xx____x[blockId].WordCount += TextStats.CountWords(newText);
                ____x_x_x_x__x_xx____x[blockId].CharCount += newText.Length + 1;
            }
            // Runs after the new text is stored so that a line which becomes or stops being a
            // heading or list item re-levels the lines after it.
            UpdateIndents(line);
        }

        /// <summary>
        /// All removed lines are charged to the block of start. Counts are taken before RemoveRange
        /// while the text still exists, and both lists lose the same range so their indexes stay
        /// aligned. The block is then marked dirty, and ___x_xx__x_x_xxx_xxxxxxx is raised last,
        /// once the state is consistent.
        /// </summary>
        private void RemoveLines(int start, int count, UndoAction action, SelectionState selection)
        {
            Guid blockId = GetBlockId(start);
            for (int line = start; line < start + count; line++)
            {
                if (_x_x__x__x__x___x_xxxx_[line].StartsWith("\uF405"))
                    continue;
                string text = StripMarkers(_x_x__x__x__x___x_xxxx_[line]);
                ____x_x_x_x__x_xx____x[blockId].WordCount -= TextStats.CountWords(text);
                ____x_x_x_x__x_xx____x[blockId].CharCount -= text.Length + 1;
            }
            _x_x__x__x__x___x_xxxx_.RemoveRange(start, count);
            _x_xxx__xx_xxxx_xxxx.RemoveRange(start, count);
            UpdateIndents(start);
            ____x_x_x_x__x_xx____x[blockId].IsDirty = true;
            ___x_xx__x_x_xxx_xxxxxxx?.Invoke(this, new ChangeEventArgs(ChangeKind.LinesRemoved, start, count, true, true, action, selection));
        }

        private void InsertLine(int line, string text)
        {
            // The block is taken from the line above, so the new line joins the block of its
            // predecessor.
            Guid blockId = GetBlockId(line - 1);
            _x_x__x__x__x___x_xxxx_.Insert(line, text);
            // The Unknown placeholder keeps the lists aligned until UpdateIndents overwrites its
            // kind, level and indent.
            _x_xxx__xx_xxxx_xxxx.Insert(line, new LineInfo(LineKind.Unknown, 0, 0));
            UpdateIndents(line);
            if (!text.StartsWith("\uF405"))
            {
                string plain = StripMarkers(_x_x__x__x__x___x_xxxx_[line]);
                ____x_x_x_x__x_xx____x[blockId].WordCount += TextStats.CountWords(plain);
                ____x_x_x_x__x_xx____x[blockId].CharCount += plain.Length + 1;
            }
        }

        /// <summary>
        /// Levels start from the previous line when it lies in the same block, and otherwise from
        /// the block's BaseLevel. In an unstructured block, every line becomes Plain with indent
        /// equal to level. In a structured block, extraIndent is chosen in this order: bullet,
        /// special wrapped line, quote, list continuation, and finally an explicit indent, which
        /// overrides the rest. The return value counts the lines that were updated.
        /// </summary>
        private int UpdateIndents(int fromLine)
        {
            int updated = 0;
            Guid blockId = GetBlockId(fromLine);
            GetBlockRange(blockId, false, out TextPosition blockStart, out TextPosition blockEnd);
            int baseLevel = ____x_x_x_x__x_xx____x[blockId].BaseLevel;
            bool structured = ____x_x_x_x__x_xx____x[blockId].Structured;
            int level = baseLevel;
            if (fromLine - 1 >= blockStart.Line)
                level = _x_xxx__xx_xxxx_xxxx[fromLine - 1].Level;

            for (int i = fromLine; i <= blockEnd.Line; i++)
            {
                LineInfo info = _x_xxx__xx_xxxx_xxxx[i];
                if (!structured)
                {
                    info.Kind = LineKind.Plain;
                    info.Level = level;
                    info.Indent = level;
                    updated++;
                    continue;
                }

                string text = GetLine(i);
                LineType type = MarkdownParser.ParseLineType(text, GetPreviousLineType(i), out LineStyle style, out int explicitIndent, out int _, out int _, GetStyleForType);
                int prefixLength = MarkdownParser.GetPrefixLength(text);
                int extraIndent = 0;
                // A bullet's text aligns after its prefix: a prefix length of 1 gives extraIndent
                // 2.
                if (type == LineType.BulletDone || type == LineType.BulletOrdered || type == LineType.BulletTodo || type == LineType.BulletUnordered)
                    extraIndent = prefixLength + 1;
                // Lines that start with one decoded pair and whose first match of a second pair
                // from index 2 onward falls exactly at the end get extraIndent -1.
                if (text.StartsWith(DecodeString("KB", "Ä9êx\u009DÔ\u008E")) && text.IndexOf(DecodeString("'>", "©\u0008\u0090Ê:"), 2) == text.Length - 2)
                    extraIndent = -1;

                bool isQuote = MarkdownParser.IsQuote(text, out int _);
                if (EditorSettings.IgnoreQuoteIndent)
                    isQuote = false;
                if (isQuote)
                {
                    // The first line of a quote run indents by 1 and the lines after it by 2.
                    bool firstQuoteLine = i == 0 || !MarkdownParser.IsQuote(GetLine(i - 1), out int _);
                    extraIndent = firstQuoteLine ? 1 : 2;
                }

                if (IsListContinuation(i))
                {
                    int leadingSpaces = 0;
                    while (leadingSpaces < text.Length && text[leadingSpaces] == ' ')
                        leadingSpaces++;
                    // Leading spaces count in whole tab stops. With prefixLength 2, 8 spaces and
                    // TabSize 4, the result is 1 + 2 + 2 = 5.
                    extraIndent = 1 + prefixLength + leadingSpaces / EditorSettings.TabSize;
                }
                if (explicitIndent > 0)
                    extraIndent = explicitIndent;

                if (type >= LineType.Heading1 && type <= LineType.Heading6 && explicitIndent == 0 && !IsListContinuation(i))
                {
                    // A later heading starts its own section, so the scan stops there and leaves
                    // that heading and the lines after it untouched.
                    if (i > fromLine)
                        break;
                    // With baseLevel 1, Heading2 gives level 1 + 2 = 3, and every following line
                    // keeps this level until another heading.
                    level = baseLevel + (type - LineType.Heading1 + 1);
                    info.Kind = LineKind.Heading;
                    info.Level = level;
                    info.Indent = level;
                }
                else
                {
                    if (text.StartsWith("\uF405"))
                    {
                        info.Kind = LineKind.BlockMarker;
                    }
                    else
                    {
                        bool isEmpty = text.Trim().Length == 0 || MarkdownParser.IsHorizontalRule(text) || MarkdownText.StripFormatting(text).Length == 0;
                        info.Kind = isEmpty ? LineKind.Empty : LineKind.Text;
                    }
                    info.Level = level;
                    // _xxx_xxx_x__xxx___x_xx_x is a class-wide offset added to every non-heading
                    // line.
                    info.Indent = level + extraIndent + _xxx_xxx_x__xxx___x_xx_x;
                }

                if (text.IndexOf('\uF403') >= 0 && i == blockEnd.Line && i > 0)
                    info.Indent = _x_xxx__xx_xxxx_xxxx[i - 1].Indent;
                if (i > 0 && GetLine(i - 1).IndexOf('\uF403') >= 0)
                    _x_xxx__xx_xxxx_xxxx[i - 1].Indent = info.Indent;
                updated++;
            }
            return updated;
        }

        public TextPosition FindInLine(string text, int line)
        {
            return Find(text, GetLineStart(line), GetLineEndPosition(line));
        }

        /// <summary>
        /// Only the first match is returned. On the start line the search begins at start.Column,
        /// and on the end line the text is cut at end.Column, so a match must end before that
        /// column: with end.Column 3, "abcdef" becomes "abc" and "cd" is not found.
        /// </summary>
        public TextPosition Find(string text, TextPosition start, TextPosition end)
        {
            for (int line = start.Line; line <= end.Line; line++)
            {
                string lineText = GetLine(line);
                int from = 0;
                if (line == start.Line)
                    from = start.Column;
                if (line == end.Line && end.Column < lineText.Length)
                    lineText = lineText.Remove(end.Column);
                int index = lineText.IndexOf(text, from);
                if (index != -1)
                    return new TextPosition(line, index);
            }
            return TextPosition.Invalid;
        }

        /// <summary>
        /// Out-of-range lines are logged with a stack trace and return -1. Collapsed and
        /// block-marker lines report the indent of the next line that is not collapsed, or their
        /// own indent when no such line follows.
        /// </summary>
        public int GetContentIndent(int line)
        {
            if (line < 0 || line >= _x_xxx__xx_xxxx_xxxx.Count)
            {
                _xx_xx__x___x_x_____xxx_.Error($"{DecodeString("", "[vnÜ\u0087\u001EÅ")}{line}{DecodeString("^^ìÿ³õÔÜ\u008FÙÛä©½¬\u008E\u0083\u009DÛÜk~fuIIK|R%%\"v\u001C\t\u0018\u001A\u000F¸©", "")}{_x_xxx__xx_xxxx_xxxx.Count}{DecodeString("Ó%@ztDk@CS0qr", "")}{__x_x_x_xxxx_x_______}{DecodeString("\u0014a\u0001(82\u0016\u0002\u001C\u001E\u00A0æàñ¼ÑÏÅÍÍ¨¤º¼ÂÄÁÙÞUyuxI}BV] vY", "×Ò\u0093ûÍ\u0084")}{new System.Diagnostics.StackTrace()}");
                return -1;
            }
            LineKind kind = _x_xxx__xx_xxxx_xxxx[line].Kind;
            if (kind == LineKind.Collapsed || kind == LineKind.BlockMarker)
            {
                for (int next = line + 1; next < _x_xxx__xx_xxxx_xxxx.Count; next++)
                {
                    if (_x_xxx__xx_xxxx_xxxx[next].Kind != LineKind.Collapsed)
                        return _x_xxx__xx_xxxx_xxxx[next].Indent;
                }
            }
            return _x_xxx__xx_xxxx_xxxx[line].Indent;
        }

        /// <summary>
        /// Collapsed, block-marker and plain lines never have children. Any other line has children
        /// only when the next line that is neither collapsed nor hidden is indented deeper than it,
        /// so the last visible line returns false.
        /// </summary>
        public bool HasChildren(int line)
        {
            LineKind kind = _x_xxx__xx_xxxx_xxxx[line].Kind;
            if (kind == LineKind.Collapsed || kind == LineKind.BlockMarker || kind == LineKind.Plain)
                return false;
            int indent = _x_xxx__xx_xxxx_xxxx[line].Indent;
            for (int next = line + 1; next < __x_x_x_xxxx_x_______; next++)
            {
                if (_x_xxx__xx_xxxx_xxxx[next].Kind != LineKind.Collapsed && !IsHiddenLine(next))
                    return _x_xxx__xx_xxxx_xxxx[next].Indent > indent;
            }
            return false;
        }
    }
}
