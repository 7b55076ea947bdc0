/*
 * Keeps a document as a list of text lines (__xx__x__xxx_x___x__xxxx) with a parallel list of
 * per-line layout entries (______xx____xx_____xx__x), where each line belongs to an entry of
 * _xxx_x_x___x_x____x_xx_ found through the Guid from ___x_xxx_x___x_x__x_xxxx. The private edit
 * helpers replace, insert or remove lines. They adjust that owning entry's two running totals and
 * then call _x__x__xxxx_x_x__x_xxxx, which recomputes line kinds and indents from the edited line
 * onward. The read-only members return line text, lengths, end columns and positions, search
 * ranges of lines, and answer indent questions from the layout entries. Export builds a body from
 * all lines and wraps it in a header and a footer. The header pulls link entries out of that body
 * with a regex. Export then applies text replacements and writes the result to a file, logging
 * success or failure.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace Ixlerio.@_xxx_x__xxx___x___x_xxx{
    public partial class _xx_____xxxxxxx__x_xxx {

        /// <summary>
        /// Scans the text with the regex field and returns the collected link text, or "" when
        /// nothing matches. Each capture group from 1 upward is read as a ';'-separated list of
        /// key:value entries.
        /// </summary>
        public string __xx_xx_xx__xx_xx____xxx(string text) {
            HashSet<string> urls = new HashSet<string>();
            Regex pattern = _xxx_xx_x_xx__x_xx_x__xx;
            MatchCollection matches = pattern.Matches(text);
            foreach (Match match in matches) {
                if (match.Groups.Count >= 1) {
                    for (int group = 1; group < match.Groups.Count; group++) {
                        string[] entries = match.Groups[group].Value.Split(';');
                        foreach (string entry in entries) {
                            // An entry is kept only if it splits into exactly two parts, so a
                            // value that itself contains ':' (for example "k:a:b", which gives
                            // three parts) is dropped.
                            string[] keyValue = entry.Split(':');
                            if (keyValue.Length == 2 && keyValue[0].Trim() == _xxxxx_x__x__xx__x__xx__("O", "êO1\u0002v")) {
                                string url = keyValue[1].Trim().Replace(_xxxxx_x__x__xx__x__xx__("Ð", "lIaÙ\u0094¤"), _xxxxx_x__x__xx__x__xx__("d", "q\u001F¤\u001A")) 
                                    + _xxxxx_x__x__xx__x__xx__("Q", "7ÐA\"*ÂD6") + Ixlerio._xxxx______x_xxxx_x_xxx._xxxx_x__x_x___xx__x___._xxx_xxx___xx__x_xx_x__x.ToString() + _xxxxx_x__x__xx__x__xx__(";w\tN\u001FX(", "");
                                // The HashSet drops duplicate values, so a link that appears in
                                // several matches is emitted once.
                                urls.Add(url);
                            }
                        }
                    }
                }
            }
            // Returning "" when no entry qualified means the header gains no extra text.
            if (urls.Count > 0) {
                return _xxxxx_x__x__xx__x__xx__(";", "") + string.Join(_xxxxx_x__x__xx__x__xx__("·", ""), urls);
            }
            return "";
        }

        /// <summary>
        /// Builds the leading part of the exported text. The style text and the extra text both
        /// come from the settings lookup, and the link text scanned from the body is appended to
        /// the extra text.
        /// </summary>
        private string _xx_xxx_x_x_xx_x__xx__x_(string title, Ixlerio.__xxxxx__x______x____xx._x_xxxx_xxx_x_x_x__x_xxx settings, string body) {
            string extra = "";
            
            string style = settings._xx_xxxxx_x_xxx____xx_x_(_xxxxx_x__x__xx__x__xx__(")==\u0019", ""), out extra, false, null);
            // The body must already be built here, which is why the export method renders it
            // before calling this.
            string links = __xx_xx_xx__xx_xx____xxx(body);
            extra += links;
            return _xxxxx_x__x__xx__x__xx__("¬¢\u0093ÞØ¥¯ìÔêÇÎÉ\u0088m\u007F~|\u001E", "\u008FÍoÔ¨+Z\u000E.`U") + title 
                + _xxxxx_x__x__xx__x__xx__("", "Í\u007F\u00ADék²7") + extra 
                + _xxxxx_x__x__xx__x__xx__("WIs\u008F¬³¦ÒÜÖÚØúÆØ", "") + style + _xxxxx_x__x__xx__x__xx__("ÔêÇÎÉÓw\u007FkuE\u0019#?\0l\"49;X`~Gàæôî\u00A0¨¦", "A?`ø\u0087zWðAHä¼\n¬¦pt");
        }
        
        /// <summary>
        /// Fixed closing text that the export method appends after the body.
        /// </summary>
        private string _xxxxx__x_x___xx_x____(){
            return _xxxxx_x__x__xx__x__xx__("", "óÓ©ËYKº}\u0099");
        }
        
        /// <summary>
        /// Renders every line through _x__x___x_xxxxx_xx____xx, wraps it with header and footer,
        /// and writes it to filePath. It returns false, after logging, if the write throws, and
        /// true after logging the path otherwise.
        /// </summary>
        public bool _xxx__xxx_x__xxx_x____(string filePath, string title, Ixlerio.__xxxxx__x______x____xx._x_xxxx_xxx_x_x_x__x_xxx settings, Dictionary<string, string> options, Dictionary<string, string> replacements) {
            string body = _x__x___x_xxxxx_xx____xx(0, ____x_x_x_x_xx_x_xx_x__ - 1, false, false, null, options, false, null, null, null, null, default(int?));
            string html = _xx_xxx_x_x_xx_x__xx__x_(title, settings, body) + body + _xxxxx__x_x___xx_x____();
            // Replacements run one after another over the whole text, header and footer included,
            // so a later key can match text produced by an earlier replacement.
            foreach (var key in replacements.Keys) {
                html = html.Replace(key, replacements[key]);
            }
            // Only the write is guarded; an exception is logged with the path and the exception
            // text instead of being rethrown.
            try {
                File.@WriteAllText(filePath, html);
            } catch (Exception ex) {
                _x___x__xxxx_x_xx_x_x__._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x($"{_xxxxx_x__x__xx__x__xx__(":âãýýû\u0086ÙÛ\u009B±¨¦²þ\u00AD¸¾¶\"}\u007F7", "\u0011DBäò\u008D7¦Ç$\n$")}{filePath}{_xxxxx_x__x__xx__x__xx__("$&2|XDKEH*%?b\u007F", "")}{ex}"));
                return false;
            }
            _x___x__xxxx_x_xx_x_x__._xx_x_x_xxxx_x_x__x__xxx(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_xxxxx_x__x__xx__x__xx__("]tjFN\u0011pk\u000B\u0001t/\rI", "") + filePath));
            return true;
        }
        
        /// <summary>
        /// Returns the stored line unchanged, or null when lineIndex is outside 0 to
        /// ____x_x_x_x_xx_x_xx_x__ - 1.
        /// </summary>
        public string __x_xxxx_xx_xxx__x_x___(int lineIndex) {
            if (lineIndex >= ____x_x_x_x_xx_x_xx_x__ || lineIndex < 0) {
                return default;
            }
            return __xx__x__xxx_x___x__xxxx[lineIndex];
        }
        
        /// <summary>
        /// Only a line that ends its group, as decided by _____xxx___x_xxxx__xx, is passed through
        /// _x_xx___xxx_____xxxx_x_; other lines come back raw.
        /// </summary>
        public string _x__x_xx_x_xxx_x_x____xx(int lineIndex) {
            if (lineIndex >= ____x_x_x_x_xx_x_xx_x__ || lineIndex < 0) {
                return default;
            }
            if (_____xxx___x_xxxx__xx(lineIndex)) {
                return _x_xx___xxx_____xxxx_x_(__xx__x__xxx_x___x__xxxx[lineIndex]);
            }
            return __xx__x__xxx_x___x__xxxx[lineIndex];
        }
        
        /// <summary>
        /// Length of the raw stored text, marker characters included; -1 signals an index out of
        /// range.
        /// </summary>
        public int _xx_x______xx_x__x____x_(int lineIndex) {
            if (lineIndex >= ____x_x_x_x_xx_x_xx_x__ || lineIndex < 0) {
                return -1;
            }
            return __xx__x__xxx_x___x__xxxx[lineIndex].Length;
        }
        
        public int _x__x_xx_xx__xx___x__xxx(int lineIndex) {
            if (lineIndex >= ____x_x_x_x_xx_x_xx_x__ || lineIndex < 0) {
                return -1;
            }
            int markerIndex = -1;
            if (_____xxx___x_xxxx__xx(lineIndex)) {
                markerIndex = __xx__x__xxx_x___x__xxxx[lineIndex].IndexOf('\uF406');
            }
            if (markerIndex > -1) {
                return markerIndex;
            }
            return __xx__x__xxx_x___x__xxxx[lineIndex].Length;
        }
        
        private bool _____xxx___x_xxxx__xx(int lineIndex) {
            return lineIndex == ____x_x_x_x_xx_x_xx_x__ - 1 || __xx__x__xxx_x___x__xxxx[lineIndex + 1].@StartsWith("\uF405");
        }
        
        public __xx___xxxx____x_x_xx_x_ ___xx__x_xxx_____x____xx(int lineIndex){
            return new __xx___xxxx____x_x_xx_x_(lineIndex, 0);
        }
        
        /// <summary>
        /// Pairs with ___xx__x_xxx_____x____xx to span a line from column 0 to its visible end
        /// column.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ ____xxxxxx_x____xxx_xxx(int lineIndex){
            return new __xx___xxxx____x_x_xx_x_(lineIndex, _x__x_xx_xx__xx___x__xxx(lineIndex));
        }
        
        /// <summary>
        /// Replaces one line's text while keeping the owning entry's totals in step. The entry is
        /// looked up before the text changes, the old line's share is subtracted, the new line's
        /// share is added, and layout is recomputed from this line.
        /// </summary>
        private void _____x_x_xx_x_x_x_____x_(int lineIndex, string text) {
            Guid nodeId = ___x_xxx_x___x_x__x_xxxx(lineIndex);
            if (!__xx__x__xxx_x___x__xxxx[lineIndex].@StartsWith("\uF405")) {
                string oldLine = _x_xx___xxx_____xxxx_x_(__xx__x__xxx_x___x__xxxx[lineIndex]);
                _xxx_x_x___x_x____x_xx_[nodeId]._x_x_xxx__xx____xxx_xx -= WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x_____x__x_xx_x__x_x(oldLine);
                _xxx_x_x___x_x____x_xx_[nodeId].____x__xx_x__xxx_x__xx -= oldLine.Length + 1;
            }
            
            __xx__x__xxx_x___x__xxxx[lineIndex] = text;
            if (!__xx__x__xxx_x___x__xxxx[lineIndex].@StartsWith("\uF405")) {
                string newLine = _x_xx___xxx_____xxxx_x_(__xx__x__xxx_x___x__xxxx[lineIndex]);
                _xxx_x_x___x_x____x_xx_[nodeId]._x_x_xxx__xx____xxx_xx += WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x_____x__x_xx_x__x_x(newLine);
                _xxx_x_x___x_x____x_xx_[nodeId].____x__xx_x__xxx_x__xx += newLine.Length + 1;
            }
            _x__x__xxxx_x_x__x_xxxx(lineIndex);
        }
        
        /// <summary>
        /// Removes count lines from startLine. The owning entry is resolved from startLine before
        /// removal, and each removed counted line is subtracted from its totals.
        /// </summary>
        private void __x__x_xx_xx_xx____xx_(int startLine, int count, __xx__xxx___xxxxx__xxx_x change, __x__x___x_xxxxx_xxx__x_ source)
{
            Guid nodeId = ___x_xxx_x___x_x__x_xxxx(startLine);
            for (int i = startLine; i < startLine + count; i++) {
                if (!__xx__x__xxx_x___x__xxxx[i].@StartsWith("\uF405")) {
                    string line = _x_xx___xxx_____xxxx_x_(__xx__x__xxx_x___x__xxxx[i]);
                    _xxx_x_x___x_x____x_xx_[nodeId]._x_x_xxx__xx____xxx_xx -= WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x_____x__x_xx_x__x_x(line);
                    _xxx_x_x___x_x____x_xx_[nodeId].____x__xx_x__xxx_x__xx -= line.Length + 1;
                }
            }
            // Both lists are cut by the same range so that every layout entry stays aligned with
            // its line.
            __xx__x__xxx_x___x__xxxx.@RemoveRange(startLine, count);
            ______xx____xx_____xx__x.@RemoveRange(startLine, count);
            _x__x__xxxx_x_x__x_xxxx(startLine);
            // Marks the owning entry with a flag after the removal, then notifies any subscribers
            // with the removed range and the caller's change and source values.
            _xxx_x_x___x_x____x_xx_[nodeId].___xx__xx_x__xxxx____x_x = true;
            
            __xx__xx_x___xxx_xxx____?.Invoke(this, new __x_x__xxx__xx__xxxxxxxx(_xx_x__x_xxxx___x_x.___xxxx___xx_x____x__x, startLine, count, true, true, change, source));
        }
        
        /// <summary>
        /// Inserts a line at lineIndex. It joins the entry that owns the line just above, because
        /// the lookup uses lineIndex - 1.
        /// </summary>
        private void _____x_x_x_x_xxxxxx_x_xx(int lineIndex, string text) {
            Guid nodeId = ___x_xxx_x___x_x__x_xxxx(lineIndex - 1);
            __xx__x__xxx_x___x__xxxx.@Insert(lineIndex, text);
            // The new layout entry starts with zero indents; the recompute on the next line fills
            // it in.
            ______xx____xx_____xx__x.@Insert(lineIndex, new ____xx_x__xxx_x_x___x___(_xxxx_xxxxx____x__xxx_x_._x_x__x_xx__xxx__xxx__x, 0, 0));
            _x__x__xxxx_x_x__x_xxxx(lineIndex);
            if (!text.@StartsWith("\uF405")) {
                string line = _x_xx___xxx_____xxxx_x_(__xx__x__xxx_x___x__xxxx[lineIndex]);
                _xxx_x_x___x_x____x_xx_[nodeId]._x_x_xxx__xx____xxx_xx += WelreLio._xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx._x__x_____x__x_xx_x__x_x(line);
                _xxx_x_x___x_x____x_xx_[nodeId].____x__xx_x__xxx_x__xx += line.Length + 1;
            }
        }
        
        /// <summary>
        /// Recomputes kind, base indent and content indent for lines from startLine up to the last
        /// line of the owning entry, and returns how many lines it wrote. It stops early at a later
        /// heading.
        /// </summary>
        private int _x__x__xxxx_x_x__x_xxxx(int startLine) {
            int updated = 0;
            Guid nodeId = ___x_xxx_x___x_x__x_xxxx(startLine);
            __xx___xxxx____x_x_xx_x_ first, last;
            _x_xx__x_x__xx_xx_xxx_x(nodeId, false, out first, out last);
            int baseIndent = _xxx_x_x___x_x____x_xx_[nodeId]._x___x___xx__x__x_x_xx;
            bool isFormatted = _xxx_x_x___x_x____x_xx_[nodeId].__x__x_x__xx_x_xx___xxxx;
            int indent = baseIndent;
            // When the line above belongs to the same entry, its base indent is carried forward,
            // so indentation set by an earlier heading continues.
            if (startLine - 1 >= first._xxx_x_x_x_x_xxx____xx) {
                indent = ______xx____xx_____xx__x[startLine - 1].__xx__xx__xx_x__xxxx__x;
            }
            for (int line = startLine; line <= last._xxx_x_x_x_x_xxx____xx; line++) {
                if (isFormatted) {
                    string text = __x_xxxx_xx_xxx__x_x___(line);
                    __x_____________xxxxxxx_ lineType;
                    int explicitIndent;
                    int level;
                    int offset;
                    bool isNumbered;
                    ____x_xxxxxx___x__xxxx style;
                    int contentStart;
                    int marker;
                    lineType = _x_x_x__xxxx_xx__x_x____._xxxx___xx_x______xx__x_(text, __x_____x__x_x_xxxx_x_xx(line), out style, out explicitIndent, out contentStart, out marker, new Func<__x_____________xxxxxxx_, ____x_xxxxxx___x__xxxx>(_____x_x_x_xx__xx_____x_));
                    level = _x_x_x__xxxx_xx__x_x____._xx_x__x_x___x_xx_xxxx(text);
                    offset = 0;
                    // Bullet lines indent their content one step past their nesting level; level 1
                    // gives offset 2.
                    if (lineType == __x_____________xxxxxxx_.BulletDone || lineType == __x_____________xxxxxxx_.BulletOrdered || lineType == __x_____________xxxxxxx_.BulletTodo || lineType == __x_____________xxxxxxx_.BulletUnordered) {
                        offset = level + 1;
                    }
                    if (text.@StartsWith(_xxxxx_x__x__xx__x__xx__("ÁØ", "Ñ|ú¢jRDo\u00A0")) && text.IndexOf(_xxxxx_x__x__xx__x__xx__("5\u000C", "¼Á\\Dñ,c3"), 2) == text.Length - 2) {
                        offset = -1;
                    }
                    isNumbered = _x_x_x__xxxx_xx__x_x____._xxxxxx_xxx_x_xxx_(text, out marker);
                    // A global setting can switch numbered-line handling off, leaving the offset
                    // found so far.
                    if (_____x__x__x_x_xxxxxx_x.__xx_x___xx____x____x__) {
                        isNumbered = false;
                    }
                    // A numbered line that starts a list gets offset 1, and a numbered line that
                    // follows another numbered line gets 2.
                    if (isNumbered) {
                        offset = 1;
                        bool startsList = false;
                        if (line == 0) {
                            startsList = true;
                        }
                        else {
                            startsList = !_x_x_x__xxxx_xx__x_x____._xxxxxx_xxx_x_xxx_(__x_xxxx_xx_xxx__x_x___(line - 1), out marker);
                        }
                        if (!startsList) {
                            offset = 2;
                        }
                    }
                    // Offset is 1 + level plus the leading spaces divided by the width setting.
                    // With level 0, 8 spaces and a width of 4, that gives 1 + 0 + 2 = 3.
                    if (_x_xx_x__x__xx_x_x_xx_(line)) {
                        offset = 1 + level;
                        int spaces = 0;
                        for (int c = 0; c < text.Length; c++) {
                            if (text[c] != ' ') {
                                break;
                            }
                            spaces++;
                        }
                        offset += spaces / _____x__x__x_x_xxxxxx_x._xxx__x_x__x__xxx_x____;
                    }
                    // A positive explicit indent from the parser overrides every offset chosen
                    // above.
                    if (explicitIndent > 0) {
                        offset = explicitIndent;
                    }
                    if (lineType >= __x_____________xxxxxxx_.Heading1 && lineType <= __x_____________xxxxxxx_.Heading6 && explicitIndent == 0 && !_x_xx_x__x__xx_x_x_xx_(line)) {
                        // A heading past startLine sets the indent for its own lines, so those
                        // lines do not depend on this edit and the pass stops before touching
                        // them.
                        if (line > startLine) {
                            break;
                        }
                        // Heading3 gives headingLevel 3, so both indents become baseIndent + 3.
                        int headingLevel = (int)lineType - (int)__x_____________xxxxxxx_.Heading1 + 1;
                        indent = baseIndent + headingLevel;
                        ______xx____xx_____xx__x[line].___xx___xx_xx____x_xx___ = _xxxx_xxxxx____x__xxx_x_.____x__x____xxxxxx_;
                        ______xx____xx_____xx__x[line].__xx__xx__xx_x__xxxx__x = indent;
                        ______xx____xx_____xx__x[line].__x__xx__x_x__xxx__xxxx_ = indent;
                    }
                    else {
                        if (text.@StartsWith("\uF405")){
                            ______xx____xx_____xx__x[line].___xx___xx_xx____x_xx___ = _xxxx_xxxxx____x__xxx_x_.__xx_xx_x____xxx_x_x;
                        }
                        else {
                            // Blank lines, and lines that the two helper checks treat as empty,
                            // get kind 4; other text lines get kind 5.
                            bool isEmpty = text.Trim().Length == 0 || _x_x_x__xxxx_xx__x_x____.___x__x_x__x___x___x_x_x(text) || _x_x__x__x_x____xxx_x___.____xx_x____x_x___x_x_(text).Length == 0;
                            ______xx____xx_____xx__x[line].___xx___xx_xx____x_xx___ = (_xxxx_xxxxx____x__xxx_x_)(isEmpty ? 4 : 5);
                        }
                        ______xx____xx_____xx__x[line].__xx__xx__xx_x__xxxx__x = indent;
                        // Content indent is the running indent plus the line's offset plus the
                        // _xx___xxxx____x_xx_xx___ field. For example, 2 + 2 + that field for a
                        // level-1 bullet.
                        ______xx____xx_____xx__x[line].__x__xx__x_x__xxx__xxxx_ = indent + offset + _xx___xxxx____x_xx_xx___;
                    }
                    if (text.@Contains('\uF403') && line == last._xxx_x_x_x_x_xxx____xx && line > 0) {
                        ______xx____xx_____xx__x[line].__x__xx__x_x__xxx__xxxx_ = ______xx____xx_____xx__x[line - 1].__x__xx__x_x__xxx__xxxx_;
                    }
                    if (line > 0 && __x_xxxx_xx_xxx__x_x___(line - 1).@Contains('\uF403')) {
                        ______xx____xx_____xx__x[line - 1].__x__xx__x_x__xxx__xxxx_ = ______xx____xx_____xx__x[line].__x__xx__x_x__xxx__xxxx_;
                    }
                    updated++;
                }
                else {
                    // Lines of an unformatted entry get a single kind and both indents equal to
                    // the running indent.
                    ______xx____xx_____xx__x[line].___xx___xx_xx____x_xx___ = _xxxx_xxxxx____x__xxx_x_._xxxxxxxx__xxx_xxx_x_xx_;
                    ______xx____xx_____xx__x[line].__xx__xx__xx_x__xxxx__x = indent;
                    ______xx____xx_____xx__x[line].__x__xx__x_x__xxx__xxxx_ = indent;
                    updated++;
                }
            }
            return updated;
        }
        
        /// <summary>
        /// Searches one line only, from column 0 to the line's visible end column.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ _x_xxx_x_xxxxxx_x___xx_(string searchText, int lineIndex) {
            return ___x_xx_xx___x_xx__x__(searchText, ___xx__x_xxx_____x____xx(lineIndex), ____xxxxxx_x____xxx_xxx(lineIndex)
);
        }
        
        /// <summary>
        /// Returns the first position where searchText occurs, scanning line by line from start to
        /// end, or the sentinel position when there is no hit. A match never spans two lines.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ ___x_xx_xx___x_xx__x__(string searchText, __xx___xxxx____x_x_xx_x_ start, __xx___xxxx____x_x_xx_x_ end) {
            for (int i = start._xxx_x_x_x_x_xxx____xx; i <= end._xxx_x_x_x_x_xxx____xx; i++) {
                string line = __x_xxxx_xx_xxx__x_x___(i);
                int from = 0;
                if (i == start._xxx_x_x_x_x_xxx____xx) {
                    from = start._x____xx_xx___x___x__xxx;
                }
                // Cutting the last line at the end column means a match must lie wholly before
                // that column to be found.
                if (i == end._xxx_x_x_x_x_xxx____xx && end._x____xx_xx___x___x__xxx < line.Length) {
                    line = line.Remove(end._x____xx_xx___x___x__xxx);
                }
                int found = line.IndexOf(searchText, from);
                if (found != -1) {
                    return new __xx___xxxx____x_x_xx_x_(i, found);
                }
            }
            return __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx;
        }
        
        /// <summary>
        /// Content indent used for a line. An index outside the layout list is logged with both
        /// list counts and a stack trace, and -1 is returned.
        /// </summary>
        public int __xxxx__xx__xxx_x_x___xx(int lineIndex) {
            if (lineIndex < 0 || lineIndex >= ______xx____xx_____xx__x.Count) {
                _x___x__xxxx_x_xx_x_x__._xx___x__x_x__x___x_x__(WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(_xxxxx_x__x__xx__x__xx__("`KAs6>=11\u0003!\u0011\rçå¸", "`m\u0086ÒÚr\u0001Æû\u008B¹Ê*Ò") + lineIndex + _xxxxx_x__x__xx__x__xx__("OM\u001D\u0008¢æåã¾ÊÊ\u0093Ø®½¡²®ÊË\u009D\u008CudfxxmETV3i\r:)\r\u001EKX", "Vôç3") + ______xx____xx_____xx__x.Count + _xxxxx_x__x__xx__x__xx__("\0\u0015p*$4\u001B0\u0013\u0003\0A¢", "÷*ç$í¨.×ð¨*") + ____x_x_x_x_xx_x_xx_x__ + _xxxxx_x__x__xx__x__xx__("çð\u009E¹\u008B\u0083\u0081\u0093ln0vpA\u000CA_5==84\n\u000CRT±©®ÆèÂÉÚìÍ§®±áè", "¤á7\u000C@×zKe") + new System.Diagnostics.StackTrace()));
                return -1;
            }
            // For a line of either of these two kinds, the answer comes from the next line whose
            // kind is not _xx_xxx_xxxxx_xx_xx_xx_x. If there is no such line, the line's own value
            // is used.
            if (______xx____xx_____xx__x[lineIndex].___xx___xx_xx____x_xx___ == _xxxx_xxxxx____x__xxx_x_._xx_xxx_xxxxx_xx_xx_xx_x || ______xx____xx_____xx__x[lineIndex].___xx___xx_xx____x_xx___ == _xxxx_xxxxx____x__xxx_x_.__xx_xx_x____xxx_x_x) {
                for (int i = lineIndex + 1; i < ______xx____xx_____xx__x.Count; i++) {
                    if (______xx____xx_____xx__x[i].___xx___xx_xx____x_xx___ != _xxxx_xxxxx____x__xxx_x_._xx_xxx_xxxxx_xx_xx_xx_x) {
                        return ______xx____xx_____xx__x[i].__x__xx__x_x__xxx__xxxx_;
                    }
                }
            }
            return ______xx____xx_____xx__x[lineIndex].__x__xx__x_x__xxx__xxxx_;
        }
        
        /// <summary>
        /// True when the next relevant line is indented deeper than this one. Lines of the three
        /// listed kinds always answer false.
        /// </summary>
        public bool _x__xxx_xxx_x_xxx_x__x_x(int lineIndex) {
            if (______xx____xx_____xx__x[lineIndex].___xx___xx_xx____x_xx___ == _xxxx_xxxxx____x__xxx_x_._xx_xxx_xxxxx_xx_xx_xx_x || ______xx____xx_____xx__x[lineIndex].___xx___xx_xx____x_xx___ == _xxxx_xxxxx____x__xxx_x_.__xx_xx_x____xxx_x_x || ______xx____xx_____xx__x[lineIndex].___xx___xx_xx____x_xx___ == _xxxx_xxxxx____x__xxx_x_._xxxxxxxx__xxx_xxx_x_xx_) {
                return false;
            }
            int indent = ______xx____xx_____xx__x[lineIndex].__x__xx__x_x__xxx__xxxx_;
            for (int i = lineIndex + 1; i < ____x_x_x_x_xx_x_xx_x__; i++) {
                // Skips lines of kind _xx_xxx_xxxxx_xx_xx_xx_x and lines for which
                // _xxxx____x_x____x_x___x is true. If no line remains, the answer is false.
                if (______xx____xx_____xx__x[i].___xx___xx_xx____x_xx___ != _xxxx_xxxxx____x__xxx_x_._xx_xxx_xxxxx_xx_xx_xx_x && !_xxxx____x_x____x_x___x(i)) {
                    return ______xx____xx_____xx__x[i].__x__xx__x_x__xxx__xxxx_ > indent;
                }
            }
            return false;
        }
    }
}
