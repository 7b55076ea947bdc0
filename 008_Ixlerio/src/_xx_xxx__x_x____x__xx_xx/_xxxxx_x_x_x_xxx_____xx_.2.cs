/*
 * Keeps three structures in step and offers reads, edits, search and export over them: a
 * document's list of line texts, a parallel list of per-line layout entries, and a table of block
 * records. Edits to line text go through the private replace, remove and insert helpers. These
 * adjust the affected block's running totals for the old and new text, change both lists together,
 * and rerun the layout pass from the changed line to the end of its block. The layout pass gives
 * each line a kind and two indent values, built from the block's base indent and the line's parsed
 * type, and the indent queries read those entries later. Export renders every line, wraps it in a
 * header made from a style source and a trailer, applies text replacements and writes the file.
 */
using Ixlerio.belretec;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Ixlerio._xx_xxx__x_x____x__xx_xx
{
    public partial class _xxxxx_x_x_x_xxx_____xx_
    {
        /// <summary>
        /// Reads a flag from the block record with this id. It is a different field from the one
        /// written and read by the next pair of methods.
        /// </summary>
        public bool _xxxxx__xxxx_xx__x_____x(Guid blockId)
        {
            return ___xxxx_xxx_xxx__x___x_x[blockId]._xxxx_x__xxx__x_x__xxxxx;
        }

        /// <summary>
        /// Stores a per-block flag, which the getter below returns unchanged.
        /// </summary>
        public void _xx_xx_xx_x___x_xx____x(Guid blockId, bool value)
        {
            ___xxxx_xxx_xxx__x___x_x[blockId].__x_x_xxx_x___xx_x_x_xxx = value;
        }

        public bool __xx______x_x___x_xx_(Guid blockId)
        {
            return ___xxxx_xxx_xxx__x___x_x[blockId].__x_x_xxx_x___xx_x_x_xxx;
        }

        /// <summary>
        /// Stores a per-block number, which the following getter returns unchanged.
        /// </summary>
        public void __x__xx_x_xx_x__xx___(Guid blockId, double value)
        {
            ___xxxx_xxx_xxx__x___x_x[blockId]._____xxx__x__x__xx__ = value;
        }

        public double ___x__xxx_____x_xxx__xxx(Guid blockId)
        {
            return ___xxxx_xxx_xxx__x___x_x[blockId]._____xxx__x__x__xx__;
        }

        /// <summary>
        /// Collects style values from the markup. Every numbered capture group of every regex match
        /// is split into ';'-separated declarations, and each name:value pair whose name equals a
        /// fixed key adds a rewritten value. Declarations with no colon or with more than one are
        /// skipped, so a value that itself holds ':' is dropped. The HashSet removes duplicates.
        /// The result is empty when nothing matched, otherwise a prefix followed by the values
        /// joined with a separator.
        /// </summary>
        public string _x__xxx____xx___xx____(string markup)
        {
            HashSet<string> values = new HashSet<string>();
            foreach (Match match in _x__x__xxx_x___x__xx__x_.Matches(markup))
            {
                if (match.Groups.Count >= 1)
                {
                    // Group 0 is the whole match, so only the numbered capture groups are split.
                    for (int i = 1; i < match.Groups.Count; i++)
                    {
                        string[] declarations = match.Groups[i].Value.Split(new char[1] { ';' });
                        foreach (string declaration in declarations)
                        {
                            string[] parts = declaration.Split(new char[1] { ':' });
                            if (parts.Length == 2)
                            {
                                string name = parts[0].Trim();
                                // Each kept value is the trimmed text after a fixed substitution,
                                // followed by fixed text, the current value of a static member,
                                // and a suffix.
                                string value = parts[1].Trim().Replace(_xx_xxx__xxx__xxx_xx___x("X", ""), _xx_xxx__xxx__xxx_xx___x("?", "£ú]\u0018gÄ¤Ç")) + _xx_xxx__xxx__xxx_xx___x(">", "¡\u0092ðÞÄ\u0002") + Ixlerio.belretec._xx________x_xxxxx__x.____xx__x___x____xxx__x.ToString() + _xx_xxx__xxx__xxx_xx___x("¬î¢÷°ÁÃ", "");
                                if (name == _xx_xxx__xxx__xxx_xx___x("", "\u001BrfK\u0018õÀã|o*,@º"))
                                {
                                    values.Add(value);
                                }
                            }
                        }
                    }
                }
            }
            // Returning an empty string lets the caller append the result without adding a stray
            // prefix.
            if (values.Count <= 0)
            {
                return "";
            }
            return _xx_xxx__xxx__xxx_xx___x("Õ", "") + string.Join(_xx_xxx__xxx__xxx_xx___x("a", "JiH!\u0082·ý\u0089'"), values);
        }

        /// <summary>
        /// Builds the export header. The style source returns a body part and fills the out string
        /// with its style text, and the values found in the content are appended to that style
        /// text. Fixed strings then frame the title, the combined styles and the body part.
        /// </summary>
        private string _x__x___xxx_xxx_xx__xxxx(string title, _x__xxx___xxxx__x_xx__x_ styleSource, string content)
        {
            string text = "";
            string body = styleSource.___xx__x__x____xx_xxx__x(_xx_xxx__xxx__xxx_xx___x("", ""), out text, false, null);
            string styles = _x__xxx____xx___xx____(content);
            text += styles;
            return _xx_xxx__xxx__xxx_xx___x("Kt'3<\0UxY\u00A0»úüèÏÏ\u008F", "\u00A0iÓc!R&\u0096!¿~") + title + _xx_xxx__xxx__xxx_xx___x("", "") + text + _xx_xxx__xxx__xxx_xx___x("ðàïÌÓÆq}i{{\u001B&", "÷Îr\u009E\u0018[") + body + _xx_xxx__xxx__xxx_xx___x("", "");
        }

        /// <summary>
        /// Fixed trailer that the export appends after the content.
        /// </summary>
        private string _xxx_xx_____x_xx_x_x_xxx()
        {
            return _xx_xxx__xxx__xxx_xx___x("¹\u0086îª\u00A0²¤Úá", "Ê\u000E\u0099AGòøó");
        }

        /// <summary>
        /// Exports the whole document to a file and reports whether the write worked. Replacements
        /// run on the full text, header included, one key after another in the dictionary's
        /// enumeration order, so a later key can match text produced by an earlier replacement. A
        /// write error is logged and gives false; success is logged and gives true.
        /// </summary>
        public bool ____xx__xxx___xx_x__xx_(string path, string title, _x__xxx___xxxx__x_xx__x_ styleSource, Dictionary<string, string> options, Dictionary<string, string> replacements)
        {
            // The end index is the last line, so the inclusive range covers every line.
            string content = _xxx____xxx___x__x_xxxxx(0, _xxxx____xxxxxxx___xx - 1, false, null, options, false);
            // The content is rendered before the header because the header's styles are collected
            // from it.
            string text = _x__x___xxx_xxx_xx__xxxx(title, styleSource, content) + content + _xxx_xx_____x_xx_x_x_xxx();
            foreach (string item in replacements.Keys)
            {
                text = text.Replace(item, replacements[item]);
            }
            try
            {
                File.WriteAllText(path, text);
            }
            catch (Exception ex)
            {
                _x___x_x_x_xx___xx_xx__x._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_xxx__xxx__xxx_xx___x("", "") + path + _xx_xxx__xxx__xxx_xx___x("", "·\u008C/\\´è\u0002+òcÐ¾ç") + $"{ex}"));
                return false;
            }
            _x___x_x_x_xx___xx_xx__x._x_x__xxx_xx_xx_xx__x_x(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_xxx__xxx__xxx_xx___x("", "ÜcÊ\u0088>\u0087Ã") + path));
            return true;
        }

        /// <summary>
        /// Returns the stored text of a line, or null for any index below 0 or at or past the line
        /// count.
        /// </summary>
        public string _xxx_xxxxxxxxxx_xxxxxx_x(int lineIndex)
        {
            if (lineIndex >= _xxxx____xxxxxxx___xx || lineIndex < 0)
            {
                return null;
            }
            return _____xx__xx_xx__xx____x_[lineIndex];
        }

        /// <summary>
        /// Like the raw getter, but a line that ends a paragraph (see the check below) is passed
        /// through a transform before it is returned.
        /// </summary>
        public string _xx_____x_xx_x____x___x_(int lineIndex)
        {
            if (lineIndex >= _xxxx____xxxxxxx___xx || lineIndex < 0)
            {
                return null;
            }
            if (_x______x___x_xx_xxx__x_(lineIndex))
            {
                return _xx_xx_xx_xxx_____x_x(_____xx__xx_xx__xx____x_[lineIndex]);
            }
            return _____xx__xx_xx__xx____x_[lineIndex];
        }

        /// <summary>
        /// Raw stored length, markers included; -1 signals an index out of range.
        /// </summary>
        public int __x__xxxx_xx__xx_xxx_x_x(int lineIndex)
        {
            if (lineIndex >= _xxxx____xxxxxxx___xx || lineIndex < 0)
            {
                return -1;
            }
            return _____xx__xx_xx__xx____x_[lineIndex].Length;
        }

        public int __x___xxx_xxx___x__xx_xx(int lineIndex)
        {
            if (lineIndex >= _xxxx____xxxxxxx___xx || lineIndex < 0)
            {
                return -1;
            }
            int num = -1;
            if (_x______x___x_xx_xxx__x_(lineIndex))
            {
                num = _____xx__xx_xx__xx____x_[lineIndex].IndexOf('\uf406');
            }
            if (num > -1)
            {
                return num;
            }
            return _____xx__xx_xx__xx____x_[lineIndex].Length;
        }

        private bool _x______x___x_xx_xxx__x_(int lineIndex)
        {
            if (lineIndex != _xxxx____xxxxxxx___xx - 1)
            {
                return _____xx__xx_xx__xx____x_[lineIndex + 1].StartsWith("\uf405");
            }
            return true;
        }

        /// <summary>
        /// Position at column 0 of the line.
        /// </summary>
        public IxlerioDocPosition __x_xx__xxx___x__x_xx__(int lineIndex)
        {
            return new IxlerioDocPosition(lineIndex, 0);
        }

        public IxlerioDocPosition _x_xxx_xx_x__x___xxx_xx_(int lineIndex)
        {
            return new IxlerioDocPosition(lineIndex, __x___xxx_xxx___x__xx_xx(lineIndex));
        }

        private void ___xx_x__xxx_____xxxx__(int lineIndex, string newText)
        {
            // The block is resolved before the text changes, so both adjustments go to the same
            // record.
            Guid key = _x_xxx_x_xxxx_x__xxx__(lineIndex);
            if (!_____xx__xx_xx__xx____x_[lineIndex].StartsWith("\uf405"))
            {
                string text = _xx_xx_xx_xxx_____x_x(_____xx__xx_xx__xx____x_[lineIndex]);
                ___xxxx_xxx_xxx__x___x_x[key].___x_x_xx_x_xxx____xx_xx -= WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.___x_x___xxx___xxxxx__(text);
                ___xxxx_xxx_xxx__x___x_x[key]._xxxxx_______xxxxxx__x -= text.Length + 1;
            }
            _____xx__xx_xx__xx____x_[lineIndex] = newText;
            if (!_____xx__xx_xx__xx____x_[lineIndex].StartsWith("\uf405"))
            {
                string updatedText = _xx_xx_xx_xxx_____x_x(_____xx__xx_xx__xx____x_[lineIndex]);
                ___xxxx_xxx_xxx__x___x_x[key].___x_x_xx_x_xxx____xx_xx += WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.___x_x___xxx___xxxxx__(updatedText);
                ___xxxx_xxx_xxx__x___x_x[key]._xxxxx_______xxxxxx__x += updatedText.Length + 1;
            }
            _x____xxx_x_xx_xxx_x__xx(lineIndex);
        }

        /// <summary>
        /// Removes lineCount lines from startLine. Their contributions are subtracted while their
        /// text still exists, and then both lists drop the same range so they stay parallel.
        /// Afterwards layout reruns from startLine, the block's flag is set, and listeners get an
        /// event with the range, two true flags and the passed change and selection info.
        /// </summary>
        private void _____xxx_xx____xxx_xx_xx(int startLine, int lineCount, __xx_xx_xx__xx_x_xxxx_x changeInfo, __xx_x___x____xx__x__xx selectionInfo)
        {
            // The block comes from startLine, so every removed line is charged to that one block
            // record.
            Guid key = _x_xxx_x_xxxx_x__xxx__(startLine);
            for (int i = startLine; i < startLine + lineCount; i++)
            {
                if (!_____xx__xx_xx__xx____x_[i].StartsWith("\uf405"))
                {
                    string text = _xx_xx_xx_xxx_____x_x(_____xx__xx_xx__xx____x_[i]);
                    ___xxxx_xxx_xxx__x___x_x[key].___x_x_xx_x_xxx____xx_xx -= WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.___x_x___xxx___xxxxx__(text);
                    ___xxxx_xxx_xxx__x___x_x[key]._xxxxx_______xxxxxx__x -= text.Length + 1;
                }
            }
            _____xx__xx_xx__xx____x_.RemoveRange(startLine, lineCount);
            _xxx_____xx_xx_x_x_x__xx.RemoveRange(startLine, lineCount);
            _x____xxx_x_xx_xxx_x__xx(startLine);
            ___xxxx_xxx_xxx__x___x_x[key]._x___xxxxx__xxxx__x_x_ = true;
            _x__x__xxxxxx___xxx___x?.Invoke(this, new _x_xxx_x__x___x___x_(__xxxx_x_x__xx______xx__.____xxx_xx___xxxx_x_x__, startLine, lineCount, true, true, changeInfo, selectionInfo));
        }

        private void ___xx_x____xx_xx_xx_x_x_(int lineIndex, string lineText)
        {
            Guid key = _x_xxx_x_xxxx_x__xxx__(lineIndex - 1);
            _____xx__xx_xx__xx____x_.Insert(lineIndex, lineText);
            _xxx_____xx_xx_x_x_x__xx.Insert(lineIndex, new _xxxxx_x_x_x_xxx_____xx_._x_x_xxxx__xx_xx____(_xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xx_xxx____xxx___xxxxxx_, 0, 0));
            _x____xxx_x_xx_xxx_x__xx(lineIndex);
            if (!lineText.StartsWith("\uf405"))
            {
                string text = _xx_xx_xx_xxx_____x_x(_____xx__xx_xx__xx____x_[lineIndex]);
                ___xxxx_xxx_xxx__x___x_x[key].___x_x_xx_x_xxx____xx_xx += WelreLio._______xx_x__xx____x_x__._xxx__x_x__x____xxxx_xxx.___x_x___xxx___xxxxx__(text);
                ___xxxx_xxx_xxx__x___x_x[key]._xxxxx_______xxxxxx__x += text.Length + 1;
            }
        }

        /// <summary>
        /// Recomputes the kind and the two indent values from startLine to the end of its block,
        /// and returns how many lines it set. Unformatted blocks give every line the same kind and
        /// the running indent. In formatted blocks each line is parsed and an extra indent is
        /// derived by the steps below.
        /// </summary>
        private int _x____xxx_x_xx_xxx_x__xx(int startLine)
        {
            int num = 0;
            Guid key = _x_xxx_x_xxxx_x__xxx__(startLine);
            IxlerioDocPosition blockStart, blockEnd;
            ShowSystemMenu(key, false, out blockStart, out blockEnd);
            int baseIndent = ___xxxx_xxx_xxx__x___x_x[key]._x_xxx___xxxxxxx__x___xx;
            bool formatted = ___xxxx_xxx_xxx__x___x_x[key]._x_x_xxxx______x__x__x_x;
            int indent = baseIndent;
            // If the line above is in the same block, the running indent continues from that
            // line's first indent instead of the block's base.
            if (startLine - 1 >= blockStart.__xxx_x___x____x_xxxx)
            {
                indent = _xxx_____xx_xx_x_x_x__xx[startLine - 1]._x__xx_xxxx___x__x__xx__;
            }
            for (int i = startLine; i <= blockEnd.__xxx_x___x____x_xxxx; i++)
            {
                if (!formatted)
                {
                    _xxx_____xx_xx_x_x_x__xx[i]._xxxx_xx__xx__x_x____x = _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x_x____xx____xx__x_x_;
                    _xxx_____xx_xx_x_x_x__xx[i]._x__xx_xxxx___x__x__xx__ = indent;
                    _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__ = indent;
                    num++;
                    continue;
                }
                string text = _xxx_xxxxxxxxxx_xxxxxx_x(i);
                _x_xx___x_xxxxx__x_x_x_ lineStyle;
                int bulletOffset;
                int markerLength;
                int listNumber;
                // The parser returns the line type plus a bullet offset, a marker length and a
                // list number through out parameters; only the type and the offset are used below.
                _xx_____xxxx____xxxxx___ lineType = _____x_x__xx_x__xxx_xx__.__x___xxx__xx__x___x_x(text, __xx____xx__xxxx__x___x(i), out lineStyle, out bulletOffset, out markerLength, out listNumber, _x___xxx_xx__xxx_xx_x_x_);
                int codeSize = _____x_x__xx_x__xxx_xx__.____x_xxx___x_xx_xx___xx(text);
                int extraIndent = 0;
                // The four bullet types indent by the code size plus one.
                if (lineType == _xx_____xxxx____xxxxx___.BulletDone || lineType == _xx_____xxxx____xxxxx___.BulletOrdered || lineType == _xx_____xxxx____xxxxx___.BulletTodo || lineType == _xx_____xxxx____xxxxx___.BulletUnordered)
                {
                    extraIndent = codeSize + 1;
                }
                // A line that starts with the fixed marker, and whose first closing marker after
                // position 2 sits exactly at its end, gets -1.
                if (text.StartsWith(_xx_xxx__xxx__xxx_xx___x("Ð(", "\u008D\u008C¬4Ê")) && text.IndexOf(_xx_xxx__xxx__xxx_xx___x("AX", ""), 2) == text.Length - 2)
                {
                    extraIndent = -1;
                }
                bool numbered = _____x_x__xx_x__xxx_xx__.__xxxx________xxx__x__(text, out listNumber);
                if (EditorOptions._xxx_xxx_x_xx_x____x_x)
                {
                    numbered = false;
                }
                if (numbered)
                {
                    extraIndent = 1;
                    bool firstInList = false;
                    if (i == 0)
                    {
                        firstInList = true;
                    }
                    else
                    {
                        firstInList = !_____x_x__xx_x__xxx_xx__.__xxxx________xxx__x__(_xxx_xxxxxxxxxx_xxxxxx_x(i - 1), out listNumber);
                    }
                    if (!firstInList)
                    {
                        extraIndent = 2;
                    }
                }
                // For lines that pass this check, the extra indent is 1 plus the code size, plus
                // one level for each full tab width of leading spaces; 9 spaces with a width of 4
                // add 2.
                if (_xxxx_x_____x_x__xxxxxx(i))
                {
                    extraIndent = 1 + codeSize;
                    int leadingSpaces = 0;
                    for (int j = 0; j < text.Length; j++)
                    {
                        if (text[j] != ' ')
                        {
                            break;
                        }
                        leadingSpaces++;
                    }
                    extraIndent += leadingSpaces / EditorOptions._x_x____x_xxxxxxxxx_x_;
                }
                // A positive bullet offset from the parser overrides every rule above.
                if (bulletOffset > 0)
                {
                    extraIndent = bulletOffset;
                }
                // Line types 2 through 7 without a bullet offset reset the running indent for the
                // lines below them: type 2 gives base + 1, type 5 gives base + 4. Only startLine
                // is handled this way; reaching another such line stops the pass, and the count
                // leaves it and the lines after it out.
                if ((int)lineType >= 2 && (int)lineType <= 7 && bulletOffset == 0 && !_xxxx_x_____x_x__xxxxxx(i))
                {
                    if (i > startLine)
                    {
                        break;
                    }
                    int level = (int)lineType - 2 + 1;
                    indent = baseIndent + level;
                    _xxx_____xx_xx_x_x_x__xx[i]._xxxx_xx__xx__x_x____x = _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x__xxxxx_____x__x___x_;
                    _xxx_____xx_xx_x_x_x__xx[i]._x__xx_xxxx___x__x__xx__ = indent;
                    _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__ = indent;
                }
                else
                {
                    if (text.StartsWith("\uf405"))
                    {
                        _xxx_____xx_xx_x_x_x__xx[i]._xxxx_xx__xx__x_x____x = _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxx___xxxx__xxx_xx_x_x_;
                    }
                    else
                    {
                        bool isEmpty = text.Trim().Length == 0 || _____x_x__xx_x__xxx_xx__.__xx____x_xxxx_xx__x__x(text) || _x_x_xxxxxx_xxx____xxx_x.____xx__x__x_x__xxx__x__(text).Length == 0;
                        _xxx_____xx_xx_x_x_x__xx[i]._xxxx_xx__xx__x_x____x = (isEmpty ? _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxx_____x___xxx_x_x__xx_ : _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__xx____xx__x____xx_);
                    }
                    _xxx_____xx_xx_x_x_x__xx[i]._x__xx_xxxx___x__x__xx__ = indent;
                    // The second indent adds the line's extra indent and a fixed class-level
                    // offset to the running indent.
                    _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__ = indent + extraIndent + ___xxx_x_xx_x__x____x_;
                }
                if (WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(text, '\uf403') && i == blockEnd.__xxx_x___x____x_xxxx && i > 0)
                {
                    _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__ = _xxx_____xx_xx_x_x_x__xx[i - 1].__xx__xx_x_____x___xx__;
                }
                if (i > 0 && WelreLio._xxx__xxx__xx__x__x_xxxx._xxxxx___x_xx__xx__x__.Contains(_xxx_xxxxxxxxxx_xxxxxx_x(i - 1), '\uf403'))
                {
                    _xxx_____xx_xx_x_x_x__xx[i - 1].__xx__xx_x_____x___xx__ = _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__;
                }
                num++;
            }
            return num;
        }

        /// <summary>
        /// Searches one line, from its start to its visible end.
        /// </summary>
        public IxlerioDocPosition _xx_xxx____x__x_x__xxx_x(string search, int lineIndex)
        {
            return __xxx_xxx_x______xx___xx(search, __x_xx__xxx___x__x_xx__(lineIndex), _x_xxx_xx_x__x___xxx_xx_(lineIndex));
        }

        /// <summary>
        /// Returns the first occurrence of search between two positions, scanning line by line. The
        /// first line is searched from the start column, and the last line is cut at the end column
        /// when that falls inside it, so a match must end by that column. Matches never span lines;
        /// with no match, the sentinel position is returned.
        /// </summary>
        public IxlerioDocPosition __xxx_xxx_x______xx___xx(string search, IxlerioDocPosition from, IxlerioDocPosition to)
        {
            for (int i = from.__xxx_x___x____x_xxxx; i <= to.__xxx_x___x____x_xxxx; i++)
            {
                string text = _xxx_xxxxxxxxxx_xxxxxx_x(i);
                int startIndex = 0;
                if (i == from.__xxx_x___x____x_xxxx)
                {
                    startIndex = from._____x_x_xx____x____x___;
                }
                if (i == to.__xxx_x___x____x_xxxx && to._____x_x_xx____x____x___ < text.Length)
                {
                    text = text.Remove(to._____x_x_xx____x____x___);
                }
                int num = text.IndexOf(search, startIndex);
                if (num != -1)
                {
                    return new IxlerioDocPosition(i, num);
                }
            }
            return IxlerioDocPosition._____xx__xx_xxx_xxx_x;
        }

        public int __x_x__xxx______xxxx____(int lineIndex)
        {
            if (lineIndex < 0 || lineIndex >= _xxx_____xx_xx_x_x_x__xx.Count)
            {
                _x___x_x_x_xx___xx_xx__x._xxxxx_xx__x_xx_xx__xxx_(WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._xxx_x_xx____x_xxx_xx___.___xxx_x_____x____x_xxx_(_xx_xxx__xxx__xxx_xx___x("", "\u0013¦ÑMJ") + $"{lineIndex}" + _xx_xxx__xxx__xxx_xx___x("yw7\u0016L\u001C\u000Fõ¨àð½ÆÄÇ×¤´àõ³\u0096\u009E\u009D\u0091nbG{zLY\u001F{P3# aB", "nCWGÑ¨ËV\u008A") + $"{_xxx_____xx_xx_x_x_x__xx.Count}" + _xx_xxx__xxx__xxx_xx___x("", "Ï\u009B\th,\u0006ë>") + $"{_xxxx____xxxxxxx___xx}" + _xx_xxx__xxx__xxx_xx___x("", "üøS\u0096\u000BAVÖI#j\u001A") + $"{new StackTrace()}"));
                return -1;
            }
            if (_xxx_____xx_xx_x_x_x__xx[lineIndex]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxxx___x_x__xx__xxx__ || _xxx_____xx_xx_x_x_x__xx[lineIndex]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxx___xxxx__xxx_xx_x_x_)
            {
                for (int i = lineIndex + 1; i < _xxx_____xx_xx_x_x_x__xx.Count; i++)
                {
                    if (_xxx_____xx_xx_x_x_x__xx[i]._xxxx_xx__xx__x_x____x != _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxxx___x_x__xx__xxx__)
                    {
                        return _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__;
                    }
                }
            }
            return _xxx_____xx_xx_x_x_x__xx[lineIndex].__xx__xx_x_____x___xx__;
        }

        /// <summary>
        /// Tells whether the next relevant line is indented deeper than this one. The three listed
        /// kinds give false. Otherwise the first later line that is not of the first kind and fails
        /// the helper check is compared by second indent; 2 against 4 gives true, and no such line
        /// gives false. The index is not bounds-checked.
        /// </summary>
        public bool _____xxx_x_xxxx__x_x__(int lineIndex)
        {
            if (_xxx_____xx_xx_x_x_x__xx[lineIndex]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxxx___x_x__xx__xxx__ || _xxx_____xx_xx_x_x_x__xx[lineIndex]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxx___xxxx__xxx_xx_x_x_ || _xxx_____xx_xx_x_x_x__xx[lineIndex]._xxxx_xx__xx__x_x____x == _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx.__x_x____xx____xx__x_x_)
            {
                return false;
            }
            int num = _xxx_____xx_xx_x_x_x__xx[lineIndex].__xx__xx_x_____x___xx__;
            for (int i = lineIndex + 1; i < _xxxx____xxxxxxx___xx; i++)
            {
                if (_xxx_____xx_xx_x_x_x__xx[i]._xxxx_xx__xx__x_x____x != _xxxxx_x_x_x_xxx_____xx_.__xx_xx__x___xxx_x____xx._xxxx___x_x__xx__xxx__ && !_xxx__x___xxx_x_x_x__x_(i))
                {
                    return _xxx_____xx_xx_x_x_x__xx[i].__xx__xx_x_____x___xx__ > num;
                }
            }
            return false;
        }
    }
}
