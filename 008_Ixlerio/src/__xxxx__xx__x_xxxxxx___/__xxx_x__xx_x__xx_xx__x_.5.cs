/*
 * Provides two members of a partial class: one narrows an editor selection inward past characters
 * of chosen classes, and one renders a range of lines into a single HTML string. The selection
 * method walks a start and an end position toward each other with the class's stepping and
 * snapping helpers, and it returns the input unchanged when nothing is left between them. The
 * rendering method loops over line indexes and runs each line through transform helpers and
 * regex-driven word replacement. It appends prefixes, styles, list markers and numbered labels to
 * one StringBuilder, hands multi-line blocks to another helper and then skips past them. A small
 * helper formats an optional colour as an attribute string.
 */
using Ixlerio._x____x_x_xx_xxxx__xxxx;
using Ixlerio._x_x__xx_x_x___x_____;
using System;
using System.Linq;
using System.Text;
using System.Collections.Generic;
using SkiaSharp;
using WelreLio._xxxxxxxxx_xx________x__;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    /// <summary>
    /// Create a HTML section from the parsed markdown
    /// </summary>
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        /// <summary>
        /// Returns the input selection when it is empty, when either end is None, or when trimming
        /// leaves nothing; otherwise it moves the start forward and the end backward past
        /// characters in the enabled classes, and the two flags switch each class test on. Example,
        /// if each step moves one column: columns 0 to 8 of one item whose first two and last two
        /// characters are in an enabled class end up as 2 to 6.
        /// </summary>
        public _xx___x___xxx_xx_xx_xx_ _x_xx__x__xxx____x_x_xxx(_xx___x___xxx_xx_xx_xx_ _x_xxx_xxxx_xxxxx__xx_, bool __xxxx___x_x______x_xx_x, bool ___x__xxx__xxx__x__x__xx)
        {
            if (_x_xxx_xxxx_xxxxx__xx_._xx_x_xx___x_xxxxxx__xxx == _x_xxx_xxxx_xxxxx__xx_._xx_xxxxx_x_xx__x__xxxx_)
                return _x_xxx_xxxx_xxxxx__xx_;

            // Both orientation values are read before start and end change, so the original caret
            // side and selection mode survive the trimming.
            var caretAtStart = _x_xxx_xxxx_xxxxx__xx_._xx_x_xx___x_xxxxxx__xxx == _x_xxx_xxxx_xxxxx__xx_.__x__xxxxx_x_x_x_x___x__;
            var keepSelection = _x_xxx_xxxx_xxxxx__xx_._x_xxx____xxxxx___xx__x_ != _x_xxx_xxxx_xxxxx__xx_.__xxx_xxxxxx_xx____x___;
            var start = _x_xxx_xxxx_xxxxx__xx_._xx_x_xx___x_xxxxxx__xxx;
            var end = _x_xxx_xxxx_xxxxx__xx_._xx_xxxxx_x_xx__x__xxxx_;

            // check whether cursor is just in between tag characters
            if (start == __xxx_x___x__xxx__x_x_xx.None ||
                end == __xxx_x___x__xxx__x_x_xx.None)
                return _x_xxx_xxxx_xxxxx__xx_;

            // find start of formatted text before selection
            while (start < end)
            {
                // A start column at or beyond the item's length counts as nothing to keep, so the
                // loop steps over item ends as well as over matching characters.
                var item = _____x_x___x_xx_xxxxxx__(start.___x____x__x__x_x_xx__x_);
                if (start._x_x__x__xx__xxxxx__xx__ < item.Length &&
                    (!__xxxx___x_x______x_xx_x || !WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxxx_xxx___xx_x___x_(item[start._x_x__x__xx__xxxxx__xx__])) &&
                    (!___x__xxx__xxx__x__x__xx || !WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._______x__x_xx_x_x_xx_xx(item[start._x_x__x__xx__xxxxx__xx__])))
                    break;

                start = _x__xxxxxx_x___x____xxx_(start, 1, true);
            }

            // exit if no selection
            if (start >= end)
                return _x_xxx_xxxx_xxxxx__xx_;

            // find end of formatted text in selection
            while (end > start)
            {
                // The end tests the character just before it, so an end at column 0 always steps
                // back.
                var item = _____x_x___x_xx_xxxxxx__(end.___x____x__x__x_x_xx__x_);
                if (end._x_x__x__xx__xxxxx__xx__ > 0 &&
                    (!__xxxx___x_x______x_xx_x || !WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._xxxxx_xxx___xx_x___x_(item[end._x_x__x__xx__xxxxx__xx__ - 1])) &&
                    (!___x__xxx__xxx__x__x__xx || !WelreLio._xxxxxxxxx_xx________x__.__xx___x__x______xx__._______x__x_xx_x_x_xx_xx(item[end._x_x__x__xx__xxxxx__xx__ - 1])))
                    break;

                end = _x__xxxxxx_x___x____xxx_(end, -1, true);
            }

            // exit if no selection
            if (end <= start)
                return _x_xxx_xxxx_xxxxx__xx_;

            // Once trimming settles, each end passes through the same helper with a different enum
            // member and all four flags false, so start and end are adjusted independently.
            start = _x_x_xxx__xx___x____x_(start, _x_x_x_x_x_xxxx_x____x_x.__xx_xxxx__x__xxx_xx__x, false, false, false, false);
            end = _x_x_xxx__xx___x____x_(end, _x_x_x_x_x_xxxx_x____x_x.__xx_xxx__x__x_x_____xx_, false, false, false, false);

            var range = new ContainerBoxState();
            // InnerEnd takes the trimmed end on the original caret side. When keepSelection is
            // false, OuterStart and InnerStart both get the opposite end; for example, a caret at
            // the start gives InnerEnd = start and both others = end.
            range.InnerEnd = caretAtStart ? start : end;

            // reverse selection after operation?
            if (keepSelection == false)
                range.OuterStart = range.InnerStart = caretAtStart ? end : start;
            else
            {
                // With keepSelection, OuterStart and InnerStart hold the trimmed start and end
                // whichever side the caret was on.
                range.OuterStart = start;
                range.InnerStart = end;
            }
            return new _xx___x___xxx_xx_xx_xx_(range);
        }

        /// <summary>
        /// Returns an empty string for a null colour, so callers can concatenate the result
        /// unconditionally; otherwise the name is joined with the converted colour value between
        /// two fixed strings.
        /// </summary>
        private string ____xx_x___x_______x_xxAttribute(string _x_x_x______xxx_x__xx_x_, SKColor? ___xx__xxx_x__x_xxxx___x)
        {
            return ___xx__xxx_x__x_xxxx___x != null
                ? _x_x_x______xxx_x__xx_x_ + _xxx_x_x_xxx__xx_x__x_x("Ï", "\u0005ý,ÀÒî") + WelreLio._xxxxxxxxx_xx________x__._x_x__xx____xxxxx_x___xx.__x__x_xx__x_x____xx_x_x(___xx__xxx_x__x_xxxx___x.Value) + _xxx_x_x_xxx__xx_x__x_x("\u0006", "H±\u001A)Ç")
                : "";
        }

        public string _x____x_x___xxxxx__xx_xx(
            int ____x_____x_______x_xx_, 
            int __x_x__xxx_____x_xx_xx__, 
            Dictionary<string, string> ___x___x__x_x__xx_xx_x_ = null)
        {
            // The context is built with this instance and disposed when rendering returns,
            // including when an exception escapes the loop.
            using (var context = new _x_x_x__x__x_________x__(null, this))
            {
                var html = new StringBuilder();
                // number feeds the numbered labels near the end of the loop and is never reset, so
                // labels count up across the whole range.
                int number = 1;

                // Both bounds are inclusive, and a start greater than the end yields an empty
                // string. The loop body may reassign index when a block is rendered.
                for (int index = ____x_____x_______x_xx_; index <= __x_x__xxx_____x_xx_xx__; index++)
                {
                    var line = _______x__x__x_xxxxx(_____x_x___x_xx_xxxxxx__(index), index);
                    line = _xxx_x_x_xx___xx_x_x__xx(line);
                    // A null result from the transform skips the index entirely, and nothing is
                    // emitted for it.
                    if (line != null)
                    {
                        // A non-null block means this index opens a multi-line region, which a
                        // separate helper renders further down.
                        var block = context.__xxxxxx____xxxx_x_x___x(index);
                        if (block != null)
                            html.Append(_xxx_xxx_xx____xxxxx____);

                        string text;
                        var style = __x__x_xxx_xxx_x_xxxxxxx.Default;
                        _xxx_xxx__xx____x_xxx_xx listType = _xxx_xxx__xx____x_xxx_xx._xx__xxxxx_xx__x___x__;
                        bool blockStyled = false;

                        // Replacements and word wrapping apply only when this predicate is false
                        // for the index; the same test gates prefix, style and list handling
                        // below.
                        if (!__x________x__xx__xxx___(index))
                        {
                            if (___x___x__x_x__xx_xx_x_ != null)
                            {
                                // Pairs are applied in dictionary enumeration order, so a later
                                // key can match text produced by an earlier value.
                                foreach (var pair in ___x___x__x_x__xx_xx_x_)
                                    line = line.Replace(pair.Key, pair.Value);
                            }

                            bool replaced = false;
                            var firstMatches = _xx__xxx___x__x______._x_x_x_xxxxx_xxxx.Matches(line);
                            var secondMatches = _xx__xxx___x__x______.____xx__x_xxxxxx_x_x_xx.Matches(line);
                            var thirdMatches = _xx__xxx___x__x______._____xx__x_xx_xx__xx__x.Matches(line);
                            // The three regexes first screen the whole line, so the word split
                            // runs only when some pattern occurs somewhere in it.
                            if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                            {
                                // Splitting on single spaces keeps empty entries for repeated
                                // spaces, so the rebuilt line keeps that spacing apart from what
                                // is appended after each word.
                                var words = line.Split(' ');
                                for (int i = 0; i < words.Length; i++)
                                {
                                    // Patterns test the normalized word, but the replacement is
                                    // applied to the raw word so surrounding characters stay. Each
                                    // branch starts again from source, so when several patterns
                                    // match, only the last one's output stays in words[i].
                                    string word = __x__x__xxxx__x_xxxx__._____xx__xx_____x_x_x_xx(words[i]);
                                    string source = words[i];

                                    if (_xx__xxx___x__x______._xxx__x_____xxxx__x_(_xx__xxx___x__x______._x_x_x_xxxxx_xxxx, word))
                                    {
                                        words[i] = source.Replace(word, _xxx_x_x_xxx__xx_x__x_x("ì", "") + word + _xxx_x_x_xxx__xx_x__x_x("#\u00AD", "Ã^âyY6z\n«¶/") + word + _xxx_x_x_xxx__xx_x__x_x("]", "ªûàìã\u0003I\u001B"));
                                        replaced = true;
                                    }

                                    if (_xx__xxx___x__x______._xxx__x_____xxxx__x_(_xx__xxx___x__x______.____xx__x_xxxxxx_x_x_xx, word))
                                    {
                                        words[i] = source.Replace(word, _xxx_x_x_xxx__xx_x__x_x("ï", "Ì\u009D~Ër\u001BÊþÂ") + word + _xxx_x_x_xxx__xx_x__x_x("", "Ú`×BsT\u0094*sµ\u0008h") + word + _xxx_x_x_xxx__xx_x__x_x("W", "¾¬NÄÏ\u0094Qe"));
                                        replaced = true;
                                    }

                                    if (_xx__xxx___x__x______._xxx__x_____xxxx__x_(_xx__xxx___x__x______._____xx__x_xx_xx__xx__x, word))
                                    {
                                        words[i] = source.Replace(word, _xxx_x_x_xxx__xx_x__x_x("\0", "v\u00ADdÒG") + word + _xxx_x_x_xxx__xx_x__x_x("I3VL\\\r", "²Ï\u0088\tt.î") + word + _xxx_x_x_xxx__xx_x__x_x("\u009A", "´åö\"å?ë\u008D"));
                                        replaced = true;
                                    }
                                }
                                if (replaced)
                                {
                                    // The line is rebuilt only if a word changed, and the
                                    // separator string is appended after every word, including the
                                    // last.
                                    line = "";
                                    foreach (string w in words)
                                        line += w + _xxx_x_x_xxx__xx_x__x_x("\u008B", "ì»8Ê\\Ë*¾ÇÒ");
                                }
                            }
                        }

                        text = "";
                        if (block == null)
                            text = line;

                        // A marker line gets an extra separator before it when the predicate is
                        // false for the previous index, and another at the end of the loop when it
                        // is false for the next.
                        var startsWithMarker = line.StartsWith(_xxx_x_x_xxx__xx_x__x_x("BIP", ""), StringComparison.OrdinalIgnoreCase);
                        if (startsWithMarker && !__x________x__xx__xxx___(index - 1))
                            html.Append(_xxx_xxx_xx____xxxxx____);

                        if (!__x________x__xx__xxx___(index))
                        {
                            __x__x__xxxx__x_xxxx__._xx_xxx__x___xx____x_x_x(line, out text);
                            // prefix is the leading part the helper removed; this relies on text
                            // being no longer than line, else Substring throws
                            // ArgumentOutOfRangeException.
                            var prefix = line.Substring(0, line.Length - text.Length);
                            style = __x__x__xxxx__x_xxxx__._x_xxxxxx___x_xxxx___(text, out text);

                            int indent;
                            // The list helper reports an indent count; Substring(indent) throws if
                            // it exceeds the text length, and the indent is re-emitted below as
                            // one fixed string per level.
                            listType = __x__x__xxxx__x_xxxx__._xx_xx___x_______x__xxxx(text, out indent);
                            text = text.Substring(indent);

                            if (!_x___x____xxxx_x__xxxx__(index))
                            {
                                if (__x__x__xxxx__x_xxxx__._x_____xxxx____xx___x_x(text) || __x__x__xxxx__x_xxxx__._x____x____x___x__x_xx__(line))
                                    html.Append(_xxx_xxx_xx____xxxxx____);
                            }

                            // A non-default style opens a wrapper before the prefix. Inside a
                            // block it uses one style formatter and sets blockStyled so the
                            // block's close adds the matching end; outside a block it uses the
                            // other formatter.
                            if (style != __x__x_xxx_xxx_x_xxxxxxx.Default)
                            {
                                if (block != null)
                                {
                                    html.Append(_xxx_xxx_xx____xxxxx____ + _xxx_x_x_xxx__xx_x__x_x("", "") + __x__x__xxxx__x_xxxx__._x_x_xxxx_x_x_xx___x____(style) + _xxx_x_x_xxx__xx_x__x_x("\u009DÚÝß¶¡ê±·\u0091Á\u0090\u0095l}uyj\u001E\u000B\r", "\u001F÷O@") + _xxx_xxx_xx____xxxxx____ + _xxx_xxx_xx____xxxxx____);
                                    blockStyled = true;
                                }
                                else
                                {
                                    html.Append(_xxx_xxx_xx____xxxxx____ + _xxx_x_x_xxx__xx_x__x_x("", "\u009F¹½C¨Ø") + __x__x__xxxx__x_xxxx__._xx__xx__xx____xxx_x___(style) + _xxx_x_x_xxx__xx_x__x_x("\u0012\\^M1a .\u0018\u0004\n[\rëøûíÉÈÀ\u008FÕ\u00AD¹¸¼ºÝÊÊ", "") + _xxx_xxx_xx____xxxxx____ + _xxx_xxx_xx____xxxxx____);
                                }
                            }
                            html.Append(prefix);
                            for (int k = 0; k < indent; k++)
                                html.Append(_xxx_x_x_xxx__xx_x__x_x("È", ""));
                            // For the two list kinds, the first two characters of text are swapped
                            // for a fixed string, so text must have at least two characters here.
                            if (listType == _xxx_xxx__xx____x_xxx_xx.__x_x__x_xxxx_x_x_xx____)
                                text = _xxx_x_x_xxx__xx_x__x_x("", "¥ù.áà") + text.Substring(2);
                            else if (listType == _xxx_xxx__xx____x_xxx_xx._x_x_x_x_x__xxx_x_x__x__)
                                text = _xxx_x_x_xxx__xx_x__x_x("çñ\u0083§»Í", "\u0014D,F\u0099") + text.Substring(2);

                            text = _x_xx___xxxxxxxxx__xxx__(text);
                        }

                        if (block == null)
                            html.Append(text);

                        // Closing output is skipped for predicate lines, for marker lines and for
                        // lines the helper flags.
                        if (!__x________x__xx__xxx___(index) && !_xx_____xx_x__xx_xxx__x_(index) && !startsWithMarker && !__x__x__xxxx__x_xxxx__.____x_x__x___x_x_xxxxx(line))
                        {
                            if (style != __x__x_xxx_xxx_x_xxxxxxx.Default)
                            {
                                html.Append(_xxx_xxx_xx____xxxxx____ + _xxx_xxx_xx____xxxxx____ + _xxx_x_x_xxx__xx_x__x_x("\u007Fe\"(>\u0008S", "") + _xxx_xxx_xx____xxxxx____);
                            }
                            else
                            {
                                // The trailing string is added only for non-empty lines whose list
                                // kind equals this member and that fail both index predicates.
                                if (line.Length > 0 && !_xx___xx___xx_xxxx_x___(index) && !_xx___x_x__x_x_xxx_x_xxx(index) && listType == _xxx_xxx__xx____x_xxx_xx.__xx__xxxxx_xx__x___x__)
                                {
                                    if (__x__x__xxxx__x_xxxx__._x____x____x___x__x_xx__(line))
                                    {
                                        html.Append(_xxx_xxx_xx____xxxxx____);
                                    }
                                    else
                                        html.Append(_xxx_x_x_xxx__xx_x__x_x("·ðë\u009E", "FÍ'P `\u001E¡a\u009DG"));
                                }
                                // An empty line gets its own string only when the first of those
                                // predicates holds for the index.
                                if (line.Length == 0 && _xx___xx___xx_xxxx_x___(index))
                                {
                                    html.Append(_xxx_x_x_xxx__xx_x__x_x("\u000CUL{", "Åð\\\u001D8K"));
                                }
                            }

                            // Example: the first labelled index in the range gets number 1, and
                            // the third labelled one gets 3 even if unlabelled indexes lie between
                            // them.
                            if (_xx___x_x__x_x_xxx_x_xxx(index))
                            {
                                html.Append(_xxx_x_x_xxx__xx_x__x_x("Ï\u009B\"gqz{\u0018\u000E[_ ,&8:I", "") + number + _xxx_x_x_xxx__xx_x__x_x("", ""));
                                number++;
                            }
                        }

                        if (block != null)
                        {
                            // The helper receives the same builder and replacements dictionary and
                            // writes the block's body itself.
                            _x_x_xx__x_xxx_x__xx_x_(html, false, null, line, block, ___x___x__x_x__xx_xx_x_, null, null, null);
                            if (blockStyled)
                            {
                                html.Append(_xxx_xxx_xx____xxxxx____ + _xxx_x_x_xxx__xx_x__x_x("÷ý½\u0089\u0091Ð", "\t¾á\"\u0006\u0003fQ") + _xxx_xxx_xx____xxxxx____ + _xxx_xxx_xx____xxxxx____);
                            }
                            else
                                html.Append(_xxx_xxx_xx____xxxxx____);

                            // index jumps to the block's stored end member, and the loop's
                            // increment then continues after it, so indexes inside the block are
                            // not revisited. Example: a block starting at 10 with end 14 resumes
                            // at 15.
                            index = block.___xx_x_______xxx____xxx;
                        }

                        html.Append(_xxx_xxx_xx____xxxxx____);

                        // After a block jump, index here is the block's end, so the next-index
                        // test looks past the block.
                        if (startsWithMarker && !__x________x__xx__xxx___(index + 1))
                        {
                            html.Append(_xxx_xxx_xx____xxxxx____);
                        }
                    }
                }
                return html.ToString();
            }
        }
    }
}
