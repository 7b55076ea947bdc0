/*
 * Keeps a list of line strings next to a parallel list of per-line layout entries, grouped into
 * Guid-keyed blocks whose running totals change whenever a line is replaced, removed or inserted.
 * After each such edit, the block's layout is recomputed from the edited line onward. Each line is
 * classified as a bullet, quote, indent level, section or section end, and gets a line indent and
 * a content indent. The indent queries and the deeper-content test read those layout entries.
 * Export renders every line and wraps it in a head built from export-context styles, metadata
 * scraped from the body and a fixed footer. It then applies caller replacements and writes the
 * file, while search scans lines between two positions.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xxxxxxxxx_xx________x__;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using WelreLio.___x_xx_x___xx__x__x;
using Ixlerio._x____x_x_xx_xxxx__xxxx;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        /// <summary>
        /// Scrapes metadata from the text: each regex match's captures are split into
        /// semicolon-separated pairs, and each colon pair whose trimmed key equals one fixed key
        /// becomes an entry built from the trimmed value with a static value appended.
        /// </summary>
        public string ___xx_x_____xxxxx_(string text)
        {
            var entries = new HashSet<string>();
            foreach(Match match in _xxxx__xx__xxx_xxx___x.Matches(text))
            {
                if(match.Groups.Count >= 1)
                {
                    // Starts at group 1, so the whole-match group 0 is never parsed, only the
                    // captures.
                    for(var i = 1; i < match.Groups.Count; i++)
                    {
                        foreach(string pair in match.Groups[i].Value.Split(';'))
                        {
                            string[] parts = pair.Split(':');
                            // A pair with no colon, or with more than one, does not split into
                            // exactly two parts and is ignored.
                            if(parts.Length == 2)
                            {
                                if(parts[0].Trim() == _xxx_x_x_xxx__xx_x__x_x("wwqR\0RZ/ <.", "s\u0016W0ùæI"))
                                {
                                    string entry = parts[1].Trim().Replace(_xxx_x_x_xxx__xx_x__x_x("K", "À\u0090u¤(p>·"), _xxx_x_x_xxx__xx_x__x_x("\u001E", "")) +
                                                _xxx_x_x_xxx__xx_x__x_x("ã", "") +
                                                Ixlerio._x____x_x_xx_xxxx__xxxx.__x__xx_____xx___x_x.___x_x_xxx_xxx_xxx__xxxx.ToString() +
                                                _xxx_x_x_xxx__xx_x__x_x("è¢þ»Ì\u0085\u0087", "\u001Eë\u0091)9;})");
                                    // The HashSet drops duplicates, so a value repeated in the
                                    // text yields a single entry.
                                    entries.Add(entry);
                                }
                            }
                        }
                    }
                }
            }
            string result = "";
            // With no matching pair the result is the empty string, so nothing is added to the
            // head content.
            if(entries.Count > 0)
            {
                result = _xxx_x_x_xxx__xx_x__x_x("\u0005", "") + string.Join(_xxx_x_x_xxx__xx_x__x_x("p", "¤xÓ\u001BWÕ\u0089±\u001E¬x"), entries);
            }
            return result;
        }
        /// <summary>
        /// Builds the document head: the export context returns the styles and hands head content
        /// back through the out argument, metadata scraped from the rendered body is appended, and
        /// title, head content and styles are spliced between fixed fragments.
        /// </summary>
        private string ____x__xx__x__x__x___xx_(string title, ___x___xxxx_x_xxx__x__xx exportContext, string body)
        {
            var headContent = "";
            var styles = exportContext._____xx_____x_x___x___xx(_xxx_x_x_xxx__xx_x__x_x("§£·£", "\u0017G·¯laó\u0091"), out headContent, false, null);
            string metadata = ___xx_x_____xxxxx_(body);
            // The body must already be rendered before this call, because the metadata comes from
            // it.
            headContent += metadata;
            string header = _xxx_x_x_xxx__xx_x__x_x("¥¥\u008AÕ¡ª¶çííÎÕÀpbfuE\u0019", "\u0019¨Õ\u0011p¨w") + 
                title + 
                _xxx_x_x_xxx__xx_x__x_x("\u0007m=9#2\0R~p¡¨³úôÊÀ\u0092Ë¥«óò¯\u0097\u0093\u009D\u009Dsokph\u0004\nYJZ ps", "Ü®·÷\"\u0097\u0015ë") + 
                headContent + 
                _xxx_x_x_xxx__xx_x__x_x("êêÖèÉÐË\u008Drtx~\u001C$:", "üeQ\u001Aì\u0086¬") + 
                styles + 
                _xxx_x_x_xxx__xx_x__x_x("fxY\u00A0»¡æèÚÆÔ\u0086²Ìñû³\u0087\u0088\u0094Éó\u000C1vtFP\u000E:4", "ßY(\n1\u0090\u0007]*î\u000Bg¹\u0085");
            return header;
        }
        /// <summary>
        /// Fixed closing text that the export method appends after the body.
        /// </summary>
        private string _xx_xx_xxxxx_xxx__x____()
        {
            return _xxx_x_x_xxx__xx_x__x_x("", "Ê\u0019Ý[Úûbz°");
        }
        /// <summary>
        /// Renders every line, joins head, body and footer, applies the replacements and writes the
        /// file. If the write fails, it logs the exception and returns false; otherwise it logs the
        /// path and returns true.
        /// </summary>
        public bool _____x_x_x____xx_xx__xx_(string path, string title, ___x___xxxx_x_xxx__x__xx exportContext, Dictionary<string, string> options, Dictionary<string, string> replacements)
        {
            // The range runs from 0 to line count minus 1, so the whole list is rendered with the
            // given options.
            string body = _x____x_____xxxx_x___x(0, __xxx_xx_x_x_x___xxxxxx_ - 1, false, false, null, options);
            var document = $"{____x__xx__x__x__x___xx_(title, exportContext, body)}{body}{_xx_xx_xxxxx_xxx__x____()}";
            // Replacements run one after another over the whole document, head included, so a
            // later key can match text that an earlier replacement inserted.
            foreach(string key in replacements.Keys)
            {
                document = document.Replace(key, replacements[key]);
            }
            // Only the write is guarded; an exception from rendering or replacing reaches the
            // caller.
            try
            {
                System.IO.File.WriteAllText(path, document);
            }
            catch(Exception ex)
            {
                _xxx___x_xxx_x__x__x_x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                    _xxx_x_x_xxx__xx_x__x_x(":âãýýû\u0086ÙÛ\u009B±¨¦²þ\u00AD¸¾¶\"}\u007F7", "") + 
                    path + 
                    _xxx_x_x_xxx__xx_x__x_x("", "¥\u00ADaþ\u009CG|\rT%Û") + 
                    $"{ex}"));
                return false;
            }
            _xxx___x_xxx_x__x__x_x_.__xxx_xxx_x_xxxxx_xx__xx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx($"{_xxx_x_x_xxx__xx_x__x_x("", "«\u009BcuOLPÂ")}{path}"));
            return true;
        }
        /// <summary>
        /// Returns the raw stored text, or null for an index outside 0 to line count minus 1.
        /// </summary>
        public string _____x_x___x_xx_xxxxxx__(int index)
        {
            if(index >= __xxx_xx_x_x_x___xxxxxx_ || index < 0)
            {
                return null;
            }
            return _x_xxx__xxxxxxxx_xxx_[index];
        }
        /// <summary>
        /// Like the raw getter, but a line for which _xx__xxx____x__xxx_____ holds is first passed
        /// through _xxxx_x__x_x__x_x__x__xx.
        /// </summary>
        public string __xx__x_xxxx_x_x_xx__x(int index)
        {
            if(index >= __xxx_xx_x_x_x___xxxxxx_ || index < 0)
            {
                return null;
            }
            if(_xx__xxx____x__xxx_____(index))
            {
                return _xxxx_x__x_x__x_x__x__xx(_x_xxx__xxxxxxxx_xxx_[index]);
            }
            return _x_xxx__xxxxxxxx_xxx_[index];
        }
        /// <summary>
        /// Raw length, including any marker characters; -1 when out of range.
        /// </summary>
        public int _xxxxx_x__x_x__xx__xxxx_(int index)
        {
            if(index >= __xxx_xx_x_x_x___xxxxxx_ || index < 0)
            {
                return -1;
            }
            return _x_xxx__xxxxxxxx_xxx_[index].Length;
        }
        public int _xx___x__x_x______x_xx__(int index)
        {
            if(index >= __xxx_xx_x_x_x___xxxxxx_ || index < 0)
            {
                return -1;
            }
            int markerPosition = -1;
            if(_xx__xxx____x__xxx_____(index))
            {
                markerPosition = _x_xxx__xxxxxxxx_xxx_[index].IndexOf('\uF406');
            }
            if(markerPosition > -1)
            {
                return markerPosition;
            }
            return _x_xxx__xxxxxxxx_xxx_[index].Length;
        }
        private bool _xx__xxx____x__xxx_____(int index)
        {
            return index == __xxx_xx_x_x_x___xxxxxx_ - 1 || _x_xxx__xxxxxxxx_xxx_[index + 1].StartsWith("\uF405");
        }
        /// <summary>
        /// Position at column 0 of the line, with no range check.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx ____xxx________x_x_x___(int line)
        {
            return new __xxx_x___x__xxx__x_x_xx(line, 0);
        }
        /// <summary>
        /// Position at the line's end column, which is -1 for an out-of-range line.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx __xx___xxxxx__xxxxxxx_(int line)
        {
            return new __xxx_x___x__xxx__x_x_xx(line, _xx___x__x_x______x_xx__(line));
        }
        private void _x__x___xx_____xx____x_x(int index, string newText)
        {
            var blockId = _x_xx_xxx_x____xx___(index);
            string text;
            if(_x_xxx__xxxxxxxx_xxx_[index].StartsWith("\uF405") == false)
            {
                text = _xxxx_x__x_x__x_x__x__xx(_x_xxx__xxxxxxxx_xxx_[index]);
                ____x__x_____xx__x____[blockId]._xx_xxx__x_____x_______ -= __xx___x__x______xx__._x_x__x__x_x_xxx_x___xx(text);
                // Each counted line adds its length plus one, so "hello" accounts for 6.
                ____x__x_____xx__x____[blockId]._xxx______xxx__xxxx__x_x -= text.Length + 1;
            }
            _x_xxx__xxxxxxxx_xxx_[index] = newText;
            if(_x_xxx__xxxxxxxx_xxx_[index].StartsWith("\uF405") == false)
            {
                text = _xxxx_x__x_x__x_x__x__xx(_x_xxx__xxxxxxxx_xxx_[index]);
                ____x__x_____xx__x____[blockId]._xx_xxx__x_____x_______ += __xx___x__x______xx__._x_x__x__x_x_xxx_x___xx(text);
                ____x__x_____xx__x____[blockId]._xxx______xxx__xxxx__x_x += text.Length + 1;
            }
            // Layout must be refreshed after the text changes, because classification reads the
            // stored line text.
            _x_xxxxx____x_xx__xxx_x_(index);
        }
        /// <summary>
        /// Removes count lines starting at start from both the text and layout lists, so the two
        /// stay parallel. It then recomputes layout, sets the block's flag and raises the change
        /// event with start, count and the before and after callbacks.
        /// </summary>
        private void _____xx_x___x__xxxxxx_x(int start, int count, _x_xx__xxxx_x__xx____xxx beforeChange, _xx___x___xxx_xx_xx_xx_ afterChange)
        {
            Guid blockId = _x_xx_xxx_x____xx___(start);
            // Totals are taken off before RemoveRange, while the lines can still be read; every
            // removed line is charged to the block of start.
            for(var i = start; i < start + count; i++)
            {
                string text;
                if(_x_xxx__xxxxxxxx_xxx_[i].StartsWith("\uF405") == false)
                {
                    text = _xxxx_x__x_x__x_x__x__xx(_x_xxx__xxxxxxxx_xxx_[i]);
                    ____x__x_____xx__x____[blockId]._xx_xxx__x_____x_______ -= __xx___x__x______xx__._x_x__x__x_x_xxx_x___xx(text);
                    ____x__x_____xx__x____[blockId]._xxx______xxx__xxxx__x_x -= text.Length + 1;
                }
            }
            _x_xxx__xxxxxxxx_xxx_.RemoveRange(start, count);
            ___xxxxx_xxxx___xxxxxx.RemoveRange(start, count);
            _x_xxxxx____x_xx__xxx_x_(start);
            ____x__x_____xx__x____[blockId].__x__x__xxxxxxx___x__xx_ = true;
            // The event is raised only when a handler is attached.
            _________xxxx______x__x_?.Invoke(this, new _xx_x__xxx___x_x_x__x(
                _xxxx_x_______x___x___x._xxx__xx_xxxxx_xxx_x_xxx, 
                start, count, 
                true, 
                true, 
                beforeChange, 
                afterChange));
        }
        /// <summary>
        /// Inserts a line at index, together with a layout entry that has zero indents at the same
        /// position, so the two lists stay aligned.
        /// </summary>
        private void ___xx__x_xx_xx_xx_(int index, string text)
        {
            // The block comes from the line before the insertion point, so the new line joins the
            // preceding line's block.
            var blockId = _x_xx_xxx_x____xx___(index - 1);
            _x_xxx__xxxxxxxx_xxx_.Insert(index, text);
            ___xxxxx_xxxx___xxxxxx.Insert(index, new _xx__xxxx_xxxxx_xx_xx_x(_xxxxxxx__xx_x_x_x__x_x_._x_x_x___________x___, 0, 0));
            // This recompute starts at the new line, which sets its kind and indents whenever the
            // line falls inside the block.
            _x_xxxxx____x_xx__xxx_x_(index);
            if(text.StartsWith("\uF405") == false)
            {
                var content = _xxxx_x__x_x__x_x__x__xx(_x_xxx__xxxxxxxx_xxx_[index]);
                ____x__x_____xx__x____[blockId]._xx_xxx__x_____x_______ += __xx___x__x______xx__._x_x__x__x_x_xxx_x___xx(content);
                ____x__x_____xx__x____[blockId]._xxx______xxx__xxxx__x_x += content.Length + 1;
            }
        }
        /// <summary>
        /// Recomputes layout from startIndex to the end of its block and returns how many entries
        /// were written. Indentation carries on from the previous line in the block, or starts at
        /// the block's base indent.
        /// </summary>
        private int _x_xxxxx____x_xx__xxx_x_(int startIndex)
        {
            int updated = 0;
            Guid blockId = _x_xx_xxx_x____xx___(startIndex);
            _xx_____xxx__xx_x_xxxx(blockId, false, out __xxx_x___x__xxx__x_x_xx blockStart, out __xxx_x___x__xxx__x_x_xx blockEnd);
            int baseIndent = ____x__x_____xx__x____[blockId]._x________xxx_xx_____x_;
            bool isExpanded = ____x__x_____xx__x____[blockId].__x_____x_x_x__xx_xxxx__;
            int currentIndent = baseIndent;
            // Only a previous line inside the same block supplies the starting indent.
            if(startIndex - 1 >= blockStart.___x____x__x__x_x_xx__x_)
            {
                currentIndent = ___xxxxx_xxxx___xxxxxx[startIndex - 1].__x_x__x_x__xxx_xx_xxx;
            }
            for(var i = startIndex; i <= blockEnd.___x____x__x__x_x_xx__x_; i++)
            {
                // In a collapsed block, every line gets the same kind and both indents set to the
                // carried indent, with no parsing.
                if(isExpanded == false)
                {
                    ___xxxxx_xxxx___xxxxxx[i]._x_xx_x____x__xx_x_xx_ = _xxxxxxx__xx_x_x_x__x_x_.__x_xxx___xxx__xx____x_;
                    ___xxxxx_xxxx___xxxxxx[i].__x_x__x_x__xxx_xx_xxx = currentIndent;
                    ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx = currentIndent;
                    updated++;
                }
                else
                {
                    var line = _____x_x___x_xx_xxxxxx__(i);
                    ____xxxxx_xxx_x__xx_xx_x lineType;
                    int indentOverride, bulletWidth, contentIndent;
                    bool isQuote;
                    __x__x_xxx_xxx_x_xxxxxxx style;
                    int extraValue, quoteDepth;
                    lineType = __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(line, _xx_____xx_x__xx_xxx__x_(i), out style, out indentOverride, out extraValue, 
                        out quoteDepth, new Func<____xxxxx_xxx_x__xx_xx_x, __x__x_xxx_xxx_x_xxxxxxx>(_x____x_____xxxxxxxx_xx));
                    bulletWidth = __x__x__xxxx__x_xxxx__.__xxx__xxx____xxx_x__x_x(line);
                    contentIndent = 0;
                    // Bullet content starts one column past the bullet, so a bullet width of 2
                    // gives 3.
                    if(lineType == ____xxxxx_xxx_x__xx_xx_x.BulletDone || lineType == ____xxxxx_xxx_x__xx_xx_x.BulletOrdered || lineType == ____xxxxx_xxx_x__xx_xx_x.BulletTodo || lineType == ____xxxxx_xxx_x__xx_xx_x.BulletUnordered)
                    {
                        contentIndent = bulletWidth + 1;
                    }
                    // A line gets -1 when it begins with one fixed two-character text and another
                    // fixed two-character text is first found, searching from index 2, exactly at
                    // its last two characters.
                    if(line.StartsWith(_xxx_x_x_xxx__xx_x__x_x("\u000B\u0002", "GÏV³Ro")) && line.IndexOf(_xxx_x_x_xxx__xx_x__x_x("\u0088\u0083", "ÒìmuG\u0094~\u001F"), 2) == line.Length - 2)
                    {
                        contentIndent = -1;
                    }
                    isQuote = __x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(line, out quoteDepth);
                    // A static setting can switch quote detection off.
                    if(_x_x_xx_xxx_x___xx_._x____x__x___xxxx___xxxx)
                    {
                        isQuote = false;
                    }
                    if(isQuote)
                    {
                        contentIndent = 1;
                        bool isFirstQuoteLine = false;
                        if(i == 0)
                        {
                            isFirstQuoteLine = true;
                        }
                        else
                        {
                            isFirstQuoteLine = __x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(_____x_x___x_xx_xxxxxx__(i - 1), out quoteDepth) == false;
                        }
                        if(isFirstQuoteLine == false)
                        {
                            contentIndent = 2;
                        }
                    }
                    // Lines for which __x________x__xx__xxx___ holds get 1 plus the bullet width
                    // plus one level per full group of leading spaces. For example, width 2, 9
                    // spaces and a divisor of 4 give 1 + 2 + 2 = 5.
                    if(__x________x__xx__xxx___(i))
                    {
                        contentIndent = 1 + bulletWidth;
                        int leadingSpaces = 0;
                        for(var c = 0; c < line.Length; c++)
                        {
                            if(line[c] != ' ')
                            {
                                break;
                            }
                            leadingSpaces++;
                        }
                        contentIndent += leadingSpaces / _x_x_xx_xxx_x___xx_.__x_x__xx_xx_xx____x;
                    }
                    // A positive override from the line parser replaces every value computed
                    // above.
                    if(indentOverride > 0)
                    {
                        contentIndent = indentOverride;
                    }
                    // An IndentLevel line with no override sets a new level: IndentLevel1 gives
                    // level 1, so with a base indent of 2 both indents become 3.
                    if(lineType >= ____xxxxx_xxx_x__xx_xx_x.IndentLevel1 && lineType <= ____xxxxx_xxx_x__xx_xx_x.IndentLevel6 && indentOverride == 0 && __x________x__xx__xxx___(i) == false)
                    {
                        // An indent-level line met after the first processed line ends the pass
                        // uncounted, leaving it and the lines after it unchanged.
                        if(i > startIndex)
                        {
                            break;
                        }
                        int level = (int)lineType - (int)____xxxxx_xxx_x__xx_xx_x.IndentLevel1 + 1;
                        currentIndent = baseIndent + level;
                        ___xxxxx_xxxx___xxxxxx[i]._x_xx_x____x__xx_x_xx_ = _xxxxxxx__xx_x_x_x__x_x_._x_x_xxxxx___x__x___x_;
                        ___xxxxx_xxxx___xxxxxx[i].__x_x__x_x__xxx_xx_xxx = currentIndent;
                        ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx = currentIndent;
                    }
                    else
                    {
                        if(line.StartsWith("\uF405"))
                        {
                            ___xxxxx_xxxx___xxxxxx[i]._x_xx_x____x__xx_x_xx_ = _xxxxxxx__xx_x_x_x__x_x_.__xx_x_x_xxx__x____x__;
                        }
                        else
                        {
                            bool isEmpty = line.Trim().Length == 0 || __x__x__xxxx__x_xxxx__._x__x____xxx_xxx__(line) || _x_xx_xxxx_xxxx__x___xxx._xxx_xxx_x_xxx__x__x(line).Length == 0;
                            ___xxxxx_xxxx___xxxxxx[i]._x_xx_x____x__xx_x_xx_ = isEmpty ? _xxxxxxx__xx_x_x_x__x_x_.SectionEnd : _xxxxxxx__xx_x_x_x__x_x_.Section;
                        }
                        ___xxxxx_xxxx___xxxxxx[i].__x_x__x_x__xxx_xx_xxx = currentIndent;
                        // Content indent is the carried indent plus the computed offset plus a
                        // fixed field, so carried 1, bullet width 2 and a field of 0 give 1 + 3 +
                        // 0 = 4.
                        ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx = currentIndent + contentIndent + _x__x__xx___x__x___x_xxx;
                    }
                    if(line.Contains("\uF403") && i == blockEnd.___x____x__x__x_x_xx__x_ && i > 0)
                    {
                        ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx = ___xxxxx_xxxx___xxxxxx[i - 1].__xx___xx_x_xxx__xx_xxx;
                    }
                    if(i > 0 && _____x_x___x_xx_xxxxxx__(i - 1).Contains("\uF403"))
                    {
                        ___xxxxx_xxxx___xxxxxx[i - 1].__xx___xx_x_xxx__xx_xxx = ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx;
                    }
                    updated++;
                }
            }
            // Counts both collapsed and expanded entries; an indent-level line that stops the pass
            // is not counted.
            return updated;
        }
        /// <summary>
        /// Searches one whole line, from column 0 to its end column.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx __x______xx_x_x___x_x(string searchText, int line)
        {
            return __x_x_xx_x_x___x_x__x_xx(searchText, ____xxx________x_x_x___(line), __xx___xxxxx__xxxxxxx_(line));
        }
        /// <summary>
        /// Scans lines from 'from' to 'to' and returns the position of the first hit, or None. A
        /// match must lie within a single line.
        /// </summary>
        public __xxx_x___x__xxx__x_x_xx __x_x_xx_x_x___x_x__x_xx(string searchText, __xxx_x___x__xxx__x_x_xx from, __xxx_x___x__xxx__x_x_xx to)
        {
            for(var i = from.___x____x__x__x_x_xx__x_; i <= to.___x____x__x__x_x_xx__x_; i++)
            {
                string line = _____x_x___x_xx_xxxxxx__(i);
                int startColumn = 0;
                if(i == from.___x____x__x__x_x_xx__x_)
                {
                    startColumn = from._x_x__x__xx__xxxxx__xx__;
                }
                // Cutting the last line at the end column keeps only matches that end before it.
                // For example, in "abcabc" from column 2 to column 5, "ca" is found at 2 but "abc"
                // at 3 is not.
                if(i == to.___x____x__x__x_x_xx__x_ && to._x_x__x__xx__xxxxx__xx__ < line.Length)
                {
                    line = line.Remove(to._x_x__x__xx__xxxxx__xx__);
                }
                int foundAt = line.IndexOf(searchText, startColumn);
                if(foundAt != -1)
                {
                    return new __xxx_x___x__xxx__x_x_xx(i, foundAt);
                }
            }
            return __xxx_x___x__xxx__x_x_xx.None;
        }
        /// <summary>
        /// Returns a line's content indent. Entries of kind ___xxxxx_x_____x__x_ or
        /// __xx_x_x_xxx__x____x__ instead take it from the next entry not of kind
        /// ___xxxxx_x_____x__x_, falling back to their own when none follows.
        /// </summary>
        public int _xx_xx_xx_x__xx_x_xx_xx_(int index)
        {
            // Checked against the layout list. The log records the index, layout count, line count
            // and a stack trace, and -1 is returned.
            if(index < 0 || index >= ___xxxxx_xxxx___xxxxxx.Count)
            {
                _xxx___x_xxx_x__x__x_x_.________x_xxx___x__xxxxx(WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                    _xxx_x_x_xxx__xx_x__x_x("\u001A\u0001\u001F=\u000CôëçûùïÏÇÝÓî", "") + 
                    $"{index}" + 
                    _xxx_x_x_xxx__xx_x__x_x("", "e[5×\u001C\u008A") + 
                    $"{___xxxxx_xxxx___xxxxxx.Count}" + 
                    _xxx_x_x_xxx__xx_x__x_x("", "¸b\u0091{\u0084¿º´") + 
                    $"{__xxx_xx_x_x_x___xxxxxx_}" + 
                    _xxx_x_x_xxx__xx_x__x_x("", "Â1\u0096l+ù5ð") + 
                    $"{new System.Diagnostics.StackTrace()}"));
                return -1;
            }
            if(___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_.___xxxxx_x_____x__x_ || ___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_.__xx_x_x_xxx__x____x__)
            {
                for(var i = index + 1; i < ___xxxxx_xxxx___xxxxxx.Count; i++)
                {
                    if(___xxxxx_xxxx___xxxxxx[i]._x_xx_x____x__xx_x_xx_ != _xxxxxxx__xx_x_x_x__x_x_.___xxxxx_x_____x__x_)
                    {
                        return ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx;
                    }
                }
            }
            return ___xxxxx_xxxx___xxxxxx[index].__xx___xx_x_xxx__xx_xxx;
        }
        /// <summary>
        /// Tells whether deeper-indented content follows the entry. It finds the next entry that is
        /// not of kind ___xxxxx_x_____x__x_ and for which ___xx_x__x____xx___xx__x is false, then
        /// compares content indents.
        /// </summary>
        public bool ____xxx___x_xxx___x_(int index)
        {
            // The three excluded kinds never count as having deeper content; index is not
            // range-checked here.
            if(___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_.___xxxxx_x_____x__x_ || ___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_.__xx_x_x_xxx__x____x__ || ___xxxxx_xxxx___xxxxxx[index]._x_xx_x____x__xx_x_xx_ == _xxxxxxx__xx_x_x_x__x_x_.__x_xxx___xxx__xx____x_)
            {
                return false;
            }
            int indent = ___xxxxx_xxxx___xxxxxx[index].__xx___xx_x_xxx__xx_xxx;
            for(var i = index + 1; i < __xxx_xx_x_x_x___xxxxxx_; i++)
            {
                if(___xxxxx_xxxx___xxxxxx[i]._x_xx_x____x__xx_x_xx_ != _xxxxxxx__xx_x_x_x__x_x_.___xxxxx_x_____x__x_)
                {
                    if(___xx_x__x____xx___xx__x(i) == false)
                    {
                        // Only the first qualifying line decides: indents 2 then 4 give true, 2
                        // then 2 give false, and no qualifying line gives false.
                        return ___xxxxx_xxxx___xxxxxx[i].__xx___xx_x_xxx__xx_xxx > indent;
                    }
                }
            }
            return false;
        }
    }
}
