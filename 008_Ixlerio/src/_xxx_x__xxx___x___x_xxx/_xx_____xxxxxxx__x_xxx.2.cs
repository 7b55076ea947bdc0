/*
 * Builds exported text for one line and its enclosing headers, and handles edits and parse passes
 * for the line buffer. The export method walks upward through shallower lines and emits them
 * top-down with growing tab indents. It can also append the nested lines below the start line.
 * Text insertion runs under a lock: it splices the text into the cursor line and splits it on LF.
 * It then rewrites that line, inserts the extra lines between two change events, and parses the
 * affected range. It finishes by returning a caret moved by the measured length change. Parsing a
 * line whose content passes the link check makes a 500 ms timer re-raise update events for
 * matching entries on a later tick.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Timers;
using Newtonsoft.Json;
using WelreLio.Sys._x_xxx__xxxx_xxxx_x_xxxx_x._xxxx_xxxxx___x_xxxx_x;
using WelreLio.Sys._xxx_xx_xxx__x___xxxx_x._xxxx_x_xxxxx_xx__x_x___;

namespace Ixlerio._xxx_x__xxx___x___x_xxx
{
    public partial class _xx_____xxxxxxx__x_xxx
    {
        #region String extensions

        public string _xxxxx___xx_x_x_xx__xx(int ___xx_x____x_x_x__x_____, int __x___xx_xxx__x______x__, bool _x__xx__xx__x_xx___xxx_x, bool ___xx__x_xx_xxx_xxx__x_)
        {
            // The start line's Guid keys the `_xxx_x_x___x_x____x_xx_` dictionary, so the line
            // must already have an entry there.
            Guid idWanted = ___x_xxx_x___x_x__x_xxxx(___xx_x____x_x_x__x_____);

            var headerLines = new List<string>();

            var i = ___xx_x____x_x_x__x_____;
            // This depth comes from the stored entry, while headerDepth below comes from
            // `__xxxx__xx__xxx_x_x___xx`; the loop stops by comparing the two.
            var currentDepth = _xxx_x_x___x_x____x_xx_[idWanted]._x___x___xx__x__x_x_xx;

            var headerDepth = __xxxx__xx__xxx_x_x___xx(i);
            
            // Each pass records line i and then jumps i up to the nearest earlier line whose depth
            // is below the last header depth. The result is a chain of ancestors collected
            // bottom-up.
            while (i >= 0)
            {
                var currentLine = __x_xxxx_xx_xxx__x_x___(i);

                // The start line is always kept. Lines above it are kept only when the parser
                // classifies them as neither Normal nor HR.
                if (i == ___xx_x____x_x_x__x_____ || _x_x_x__xxxx_xx__x_x____._xxxx___xx_x______xx__x_(currentLine, __x_____x__x_x_xxxx_x_xx(i), out _, out _, out _, out _, null) is not (__x_____________xxxxxxx_.Normal or __x_____________xxxxxxx_.HR))
                {
                    headerLines.Add(currentLine);
                }

                i--;
                
                // If no shallower line exists above, i runs down to -1 and headerDepth is left
                // unchanged, so the outer loop ends.
                for(;i >= 0;i--)
                {
                    var depth = __xxxx__xx__xxx_x_x___xx(i);

                    if (depth < headerDepth)
                    {
                        headerDepth = depth;

                        break;
                    }
                }

                // no more headers once we reach a non-header with the same
                // depth as the last found header
                if (headerDepth <= currentDepth)
                {
                    break;
                }
            }

            StringBuilder newMarkdown = new StringBuilder();

            // headerLines was filled bottom-up, so walking it backwards emits the topmost ancestor
            // first.
            for (int j = headerLines.Count - 1; j >= 0; j--)
            {
                string content = _x_x_x__xxxx_xx__x_x____._x_xxxx_x___xxxx_x__x(headerLines[j], out var blockType, out var headerText);

                string headerTextTag;
                // Only these three block types keep the header text returned by the parser; every
                // other type gets the same fixed string instead.
                if (blockType == __x_____________xxxxxxx_._xx___x__xxx_____x_xxxx_x || blockType == __x_____________xxxxxxx_._xx_____xxxxx_x_xx_ || blockType == __x_____________xxxxxxx_._x_xx_xxxxx_x_x_xxx_x)
                {
                    headerTextTag = headerText;
                }
                else
                {
                    headerTextTag = _xxxxx_x__x__xx__x__xx__(")*", "");
                }

                // The post-increment indents each deeper header one tab more. For example, a start
                // value of 0 with three headers gives 0, 1 and 2 tabs. The value that is left over
                // then indents the expanded body below.
                newMarkdown.Append(new string('\t', __x___xx_xxx__x______x__++) + headerTextTag);

                // Code blocks, and every header when the start line passes this check, have their
                // content trimmed and wrapped in two fixed strings.
                if (blockType == __x_____________xxxxxxx_.Code || _x_xx_x__x__xx_x_x_xx_(___xx_x____x_x_x__x_____))
                {
                    newMarkdown.Append(_xxxxx_x__x__xx__x__xx__("¨", "ìqösªM") + content.Trim() + _xxxxx_x__x__xx__x__xx__("n", "\u009C÷ö\u0082¯}L-¡"));
                }
                else
                {
                    newMarkdown.Append(content);
                }

                if (___xx__x_xx_xxx_xxx__x_)
                {
                    newMarkdown.Append('\uF402');
                }

                // Need linebreak after all except the last one
                if (j > 0)
                {
                    newMarkdown.Append(_xxxxx_x__x__xx__x__xx__("\u000E", ""));
                }
            }


            // Handle multi-line blocks if we export expanded headers
            if (_x__xx__xx__x_xx___xxx_x)
            {
                // The body is every following line that is deeper than the start line. It ends at
                // the first line that is not deeper, or at a line whose marker field has the given
                // enum value.
                int depth = __xxxx__xx__xxx_x_x___xx(___xx_x____x_x_x__x_____);

                i = ___xx_x____x_x_x__x_____ + 1;
                // skip starts true so leading empty lines are dropped. After an emitted empty line
                // it turns true again, so a run of empty lines collapses to one. For example, "a",
                // "", "", "b" emits "a", one "", then "b".
                bool skip = true;
                // The separator field, plus an optional marker and a fixed string, is emitted
                // once, just before the first body line that is kept.
                bool prependSeparator = true;
                bool gotContent = false;

                while (i < ____x_x_x_x_xx_x_xx_x__)
                {
                    if (______xx____xx_____xx__x[i].___xx___xx_xx____x_xx___ == _xx_____xxxxxxx__x_xxx._xxxx_xxxxx____x__xxx_x_.__xx_xx_x____xxx_x_x)
                    {
                        break;
                    }
                    
                    var newDepth = __xxxx__xx__xxx_x_x___xx(i);

                    // Stop at the first line that is not nested below the header
                    if (newDepth <= depth)
                    {
                        break;
                    }

                    string content = __x_xxxx_xx_xxx__x_x___(i);

                    var empty = content.Trim().Length == 0;
                    
                    // Skip empty lines in the header portion
                    if (!empty || !skip)
                    {
                        newMarkdown.Append(_xxxxx_x__x__xx__x__xx__("â", "V\u001Aj\u000Eh"));
                        if (prependSeparator)
                        {
                            prependSeparator = false;
                            newMarkdown.Append(___xx_x_xxx___x_xx_xx_x);

                            if (___xx__x_xx_xxx_xxx__x_)
                            {
                                newMarkdown.Append('\uF402');
                            }

                            newMarkdown.Append(_xxxxx_x__x__xx__x__xx__("n", "ù»Ëâ\u008B\u0018"));
                        }

                        // Uses the tab counter after the header loop, so body lines are indented
                        // one step deeper than the last header.
                        for (int j = 0; j < __x___xx_xxx__x______x__; j++)
                        {
                            newMarkdown.Append(_xxxxx_x__x__xx__x__xx__("\u0088\u009D", "Ô\u0013\u001A´ûÓË"));
                        }

                        newMarkdown.Append(content);

                        // Add a separator after a block of multiple empty lines
                        if (empty)
                        {
                            newMarkdown.Append(___xx_x_xxx___x_xx_xx_x);
                            skip = true;
                        }
                        else
                        {
                            skip = false;
                        }
                        
                        if (___xx__x_xx_xxx_xxx__x_)
                        {
                            newMarkdown.Append('\uF402');
                        }

                        gotContent = true;
                    }

                    i++;
                }

                // Add line separator if we needed it and didn't add already
                if (gotContent && !skip)
                {
                    newMarkdown.Append(_xxxxx_x__x__xx__x__xx__("É", "B\u0004!\\\u001A¹¦ "));
                    newMarkdown.Append(___xx_x_xxx___x_xx_xx_x);
                    if (___xx__x_xx_xxx_xxx__x_)
                    {
                        newMarkdown.Append('\uF402');
                    }
                }
            }

            return newMarkdown.ToString();
        }
        #endregion String extensions

        /// <summary>
        /// Parses the range that contains the given line and returns the range's last line index,
        /// which callers use to jump past lines already handled.
        /// </summary>
        private int _xx_xxx__x______xxx_xx__(int _xx_x_xxxxx__xx__xxxx__, __xx__xxx___xxxxx__xxx_x __xx____xxxxxxxx_xxx_xxx, __x__x___x_xxxxx_xxx__x_ ___xxx_x___x_x_xx_x__xx_)
        {
            // Flags the start line's entry before the update events are raised.
            _xxx_x_x___x_x____x_xx_[___x_xxx_x___x_x__x_xxxx(_xx_x_xxxxx__xx__xxxx__)].___xx__xx_x__xxxx____x_x = true;

            // `_xxxxxxx_xx_x_xx_xx_____` widens the line into an inclusive first..last range. One
            // event per line is raised with a length of 1, flagging the start line and the final
            // line.
            _xxxxxxx_xx_x_xx_xx_____(_xx_x_xxxxx__xx__xxxx__, out var first, out var last);
            for (int i = first; i <= last; i++)
            {
                __x____x_x_xxxx_x_xx___x?.Invoke(this, new __x_x__xxx__xx__xxxxxxxx(_xx_x__x_xxxx___x_x.__xxxxxxx_x__xx__xx__xx, i, 1, i == _xx_x_xxxxx__xx__xxxx__, i == last, __xx____xxxxxxxx_xxx_xxx, ___xxx_x___x_x_xx_x__xx_));
            }

            // Link definitions should be parsed after all their lines are parsed,
            // as they are "lazily" parsed from the source
            if (_x_x_x__xxxx_xx__x_x____.___x__xxxx_x__xx_x__x_x_(__x_xxxx_xx_xxx__x_x___(_xx_x_xxxxx__xx__xxxx__)))
            {
                // Starts the delayed pass that re-raises update events for the matching link
                // entries.
                _x__x____xx_x__x_x____xx();
            }

            return last;
        }

        /// <summary>
        /// Calls made before the timer fires are coalesced: the flag lets the handler be attached
        /// only once until it runs. The lock guards the timer, the flag and the handler list
        /// against the timer thread.
        /// </summary>
        private void _x__x____xx_x__x_x____xx()
        {
            lock (_xx___xx_x___x_xx_x_xx_)
            {
                if (_xx_x_x______xx__xx___xx == null)
                {
                    // The timer is created lazily and keeps running. With AutoReset left at its
                    // default it ticks every 500 ms, and the handler detaches itself after one
                    // run.
                    _xx_x_x______xx__xx___xx = new System.Timers.Timer(500);

                    _xx_x_x______xx__xx___xx.Start();
                }

                if (!___xxx__x__xx_________x_)
                {
                    _xx_x_x______xx__xx___xx.Elapsed += _xxx_xxx_x_xxx_x_xx_x;

                    ___xxx__x__xx_________x_ = true;
                }
            }
        }

        /// <summary>
        /// The handler runs on a timer tick, which is a ThreadPool thread since no
        /// SynchronizingObject is set. It takes the same lock as the scheduling method, so the flag
        /// and subscription stay consistent.
        /// </summary>
        private void _xxx_xxx_x_xxx_x_xx_x(object ___x_xx_x_x_x_____x_x__x, ElapsedEventArgs _xx_x__xxx______x__xx__x)
        {
            lock (_xx___xx_x___x_xx_x_xx_)
            {
                if (___xxx__x__xx_________x_)
                {
                    // Works on a snapshot, so changes to the collection made by the invoked events
                    // cannot break the enumeration.
                    var toRemove = ___xx_xx_x_xxx_x_x____.ToList();

                    foreach (var link in toRemove)
                    {
                        if (link._xxx________xx___xxxx__x == _xx_____xxxxxxx__x_xxx._xxx__xxxxxx___xxx_x_xxx.____x_xx_x___x_xx_xxxx__)
                        {
                            _x_xxxxxxxxx_xxxxxxxxx_x(link._____xx___xxx_xx_xxxx_xx, __xx__xxx___xxxxx__xxx_x.__x_x__xx_x__xx_xx___xx, null);
                        }
                    }

                    // Clearing the flag lets the next call to the scheduling method attach the
                    // handler again.
                    ___xxx__x__xx_________x_ = false;
                }

                _xx_x_x______xx__xx___xx.Elapsed -= _xxx_xxx_x_xxx_x_xx_x;
            }
        }

        /// <summary>
        /// Raises a single-line update event for the given line with a length of 1, flagged as not
        /// first and as last. Indexes at or past the line count are ignored silently.
        /// </summary>
        public void _x_xxxxxxxxx_xxxxxxxxx_x(int _xxx_xxxxx___x___x___x_x, __xx__xxx___xxxxx__xxx_x _____xxxxxxxxx_____xxxx_, __x__x___x_xxxxx_xxx__x_ _xx_x_xx___x__xx_xx_x)
        {
            // The callback for this event should very well re-render that line
            if (_xxx_xxxxx___x___x___x_x < ____x_x_x_x_xx_x_xx_x__)
            {
                ___x_x_xx_xx__x_xx_xxx_x?.Invoke(this, new __x_x__xxx__xx__xxxxxxxx(_xx_x__x_xxxx___x_x._x_xx___x_xx________xx, _xxx_xxxxx___x___x___x_x, 1, false, true, _____xxxxxxxxx_____xxxx_, _xx_x_xx___x__xx_xx_x));
            }
        }

        /// <summary>
        /// Raised before new lines are inserted; it covers the range that is about to be added.
        /// </summary>
        private void _x__xx_x_xxxxx_xxxxxxxxx(int _xxx_xxxxx_xx___xx__xx_x, int _xx_xxx___xx_x_xxx___x_x, __xx__xxx___xxxxx__xxx_x _x_xx___x_xx_x___x______, __x__x___x_xxxxx_xxx__x_ _x_x_x__xxxx_x___x_xxx)
        {
            // The callback for this event should very well re-render those lines
            _x__xx_x_xxx_xxx_xx_x___?.Invoke(this, new __x_x__xxx__xx__xxxxxxxx(_xx_x__x_xxxx___x_x._x_xx_xxxxxx_xxxx___x_, _xxx_xxxxx_xx___xx__xx_x, _xx_xxx___xx_x_xxx___x_x, true, true, _x_xx___x_xx_x___x______, _x_x_x__xxxx_x___x_xxx));
        }

        /// <summary>
        /// Raised after the lines were inserted. It first flags the entry of the first new line, so
        /// that line's entry must exist by then.
        /// </summary>
        private void _xxxx_____xxx__xx___x_xx(int _x___x__x_x___xx_xx__xx, int ___x_x______x_______x, __xx__xxx___xxxxx__xxx_x _xx__x___xx_x____xx__, __x__x___x_xxxxx_xxx__x_ _xx_x____xx_xx_x__x_x__x)
        {
            _xxx_x_x___x_x____x_xx_[___x_xxx_x___x_x__x_xxxx(_x___x__x_x___xx_xx__xx)].___xx__xx_x__xxxx____x_x = true;

            _xx___xxx____xxxxx_x_xx_?.Invoke(this, new __x_x__xxx__xx__xxxxxxxx(_xx_x__x_xxxx___x_x._x_xx_xxxxxx_xxxx___x_, _x___x__x_x___xx_xx__xx, ___x_x______x_______x, true, true, _xx__x___xx_x____xx__, _xx_x____xx_xx_x__x_x__x));
        }

        /// <summary>
        /// Public entry that passes the first kind value and never skips the tab handler. The last
        /// flag disables the empty-line check.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ __x_xxxx____x__x__xx__x_(__xx___xxxx____x_x_xx_x_ _x___xxxxxxxxx_x___xxxxx, string _xx_xx__x___xx_x___x_x_x, __x__x___x_xxxxx_xxx__x_ _xx_x__xxxx____xxxx_, out bool _x_xx__xx_xxx_____x, out bool _x__xxx_x__x__xx___x____, bool ____xx_x___x__x____x__ = false)
        {
            return __x_xxxx____x__x__xx__x_(_x___xxxxxxxxx_x___xxxxx, _xx_xx__x___xx_x___x_x_x, __xx__xxx___xxxxx__xxx_x.__xx_xx___xxx_____xx_xx, _xx_x__xxxx____xxxx_, out _x_xx__xx_xxx_____x, out _x__xxx_x__x__xx___x____, false, ____xx_x___x__x____x__);
        }

        public __xx___xxxx____x_x_xx_x_ _x__x_x_x_xxx_x_____x__x(__xx___xxxx____x_x_xx_x_ _x__x____x__xxxxx_xx_x, string _xx__x____x_____x_xx_x_x, __x__x___x_xxxxx_xxx__x_ _xx___x__xx___x__x__x__x, out bool ______xx_xx___x_______x_, out bool _____x___xxxxxxx______xx, bool _xxx__xx__xxxx__x_____x = false)
        {
            return __x_xxxx____x__x__xx__x_(_x__x____x__xxxxx_xx_x, _xx__x____x_____x_xx_x_x, __xx__xxx___xxxxx__xxx_x._x_x____xxx__xxxxx_x_xx, _xx___x__xx___x__x__x__x, out ______xx_xx___x_______x_, out _____x___xxxxxxx______xx, false, _xxx__xx__xxxx__x_____x);
        }

        /// <summary>
        /// Passes true for both flags, so tabs are kept as given and the empty-line check is
        /// skipped.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ ___x_x_xxx____x_xxxxx__x(__xx___xxxx____x_x_xx_x_ _x_x__xx_x_xx_x__x_, string _xx_xxxx____x_xx_x_x_, __x__x___x_xxxxx_xxx__x_ ______x__xxxxxx__x__x_x, out bool __x___xx__xxx_x___x, out bool __x__xxxxxxxxxxx_xxx_x_x)
        {
            return ___xxxxx_xx_xx____x___x(_x_x__xx_x_xx_x__x_, _xx_xxxx____x_xx_x_x_, true, true, __xx__xxx___xxxxx__xxx_x.___xxxx_x_xx__xx_x_xxx, ______x__xxxxxx__x__x_x, out __x___xx__xxx_x___x, out __x__xxxxxxxxxxx_xxx_x_x, false);
        }

        /// <summary>
        /// Passes false for the tab flag, so tabs always go through the tab handler. The last
        /// argument becomes the core method's recursion flag.
        /// </summary>
        internal __xx___xxxx____x_x_xx_x_ __x_xxxx____x__x__xx__x_(__xx___xxxx____x_x_xx_x_ _x___xxxxxxxxx_x___xxxxx, string _xx_xx__x___xx_x___x_x_x, __xx__xxx___xxxxx__xxx_x __x_xxxxx__x_xx_xxx____x, __x__x___x_xxxxx_xxx__x_ _xx_x__xxxx____xxxx_, out bool _x_xx__xx_xxx_____x, out bool _x__xxx_x__x__xx___x____, bool _xxx_x__x____x_x_xx___ = false, bool ____xx_x___x__x____x__ = false)
        {
            return ___xxxxx_xx_xx____x___x(_x___xxxxxxxxx_x___xxxxx, _xx_xx__x___xx_x___x_x_x, false, ____xx_x___x__x____x__, __x_xxxxx__x_xx_xxx____x, _xx_x__xxxx____xxxx_, out _x_xx__xx_xxx_____x, out _x__xxx_x__x__xx___x____, _xxx_x__x____x_x_xx___);
        }


        // Methods meant for internal use
        #region Internal methods

        private __xx___xxxx____x_x_xx_x_ ___xxxxx_xx_xx____x___x(__xx___xxxx____x_x_xx_x_ __xx_xxx___xx_xx_x__xx, string __x_x__xx_x_x___x____x_x, bool _x_x_x___xx___x__x_x_, bool _x__x______x_x__xxx__x_x, __xx__xxx___xxxxx__xxx_x _x_xx_x_x_x_xxx__xx_x_, __x__x___x_xxxxx_xxx__x_ _x__xxx_x_x_xxx____xx_xx, out bool _xxx____x___xxxxxx_xx_, out bool __x_____x__xxxxxxxxx, bool _xx____xx__xxxxxxx__x_ = false)
        {
            // The whole edit runs under one lock, so splicing, line insertion, events and
            // reparsing happen as one step. The first out value reports whether the text was
            // applied. The second reports whether extra whitespace was added by the special case.
            lock (_xxxxx_xxx_______x_x__xx)
            {
                __x_____x__xxxxxxxxx = false;

                // Do not handle empty text. This should never happen.
                if (__x_x__xx_x_x___x____x_x.Length == 0 || (!_x__x______x_x__xxx__x_x && _xx___x__x_____x_x_x_xx_(__xx_xxx___xx_xx_x__xx, true, false)))
                {
                    // Empty text, or a position rejected by the check when the fourth flag is
                    // false, returns the position unchanged with nothing applied.
                    _xxx____x___xxxxxx_xx_ = false;

                    return __xx_xxx___xx_xx_x__xx;
                }

                // Normalize CR to LF
                __x_x__xx_x_x___x____x_x = __x_x__xx_x_x___x____x_x.Replace("\r\n", "\n").Replace('\r', '\n');

                // currently parsing block
                if (___x_xx__x_____xx__xxx_(__xx_xxx___xx_xx_x__xx))
                {
                    // While the block check holds, one fixed string is rejected outright and any
                    // other LF becomes a space, so the text stays on one line.
                    if (__x_x__xx_x_x___x____x_x == _xxxxx_x__x__xx__x__xx__("ÿ", ""))
                    {
                        _xxx____x___xxxxxx_xx_ = false;

                        return __xx_xxx___xx_xx_x__xx;
                    }

                    // CR is replaced with a space
                    __x_x__xx_x_x___x____x_x = __x_x__xx_x_x___x____x_x.Replace('\n', ' ');
                }

                _xxx____x___xxxxxx_xx_ = true;
                
                // Handle tabs.
                if (!_x_x_x___xx___x__x_x_)
                {
                    // Tabs go through the helper unless the caller asked to keep them.
                    __x_x__xx_x_x___x____x_x = _x_x__x__x_x____xxx_x___.____xx_x____x_x___x_x_(__x_x__xx_x_x___x____x_x);
                }

                // The original line is kept unchanged here, because its length is the baseline for
                // the caret difference computed later.
                string line = __x_xxxx_xx_xxx__x_x___(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx);

                // No content in linebuffer so far, just use the new content
                string newLineContent;
                if (string.IsNullOrEmpty(line))
                {
                    newLineContent = __x_x__xx_x_x___x____x_x;
                }
                else
                {
                    // Inserts at the cursor column. For example, line "abcd" with "X" at column 2
                    // gives "abXcd".
                    newLineContent = line.Substring(0, __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx) + __x_x__xx_x_x___x____x_x + line.Substring(__xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx);
                }
                // Each LF starts a new line. The first part replaces the cursor line and the rest
                // are inserted beneath it.
                string[] lines = newLineContent.Split('\n');


                //
                // SPECIAL CASES: To facilitate UX
                //
                // - User pressed a linebreak while the cursor was in a whitespace-only
                //   or zero-depth block - join with previous block, not new one:
                //   (No need to check if we _are_ in a non-zero block, as zero-depth blocks
                //   can't whitespace-only)
                //
                if (_x_xx_x_x_x_xxx__xx_x_ == __xx__xxx___xxxxx__xxx_x.__xx_xx___xxx_____xx_xx && (__x_x__xx_x_x___x____x_x == _xxxxx_x__x__xx__x__xx__("\u0087", "T%(ëû.¥U%ù") || __x_x__xx_x_x___x____x_x == _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx) && _____xxx_x___x_xxx_xxxx && !_xx____xx__xxxxxxx__x_)
                {
                    // Reached only for the first kind, the given string or field text, the set
                    // field flag and a non-recursive call. The recursive calls below pass true for
                    // the last flag, which stops them from re-entering this branch.
                    string headerWithoutWhitespace;
                    string headerWhitespace;
                    __xx___xxxx____x_x_xx_x_ whitespaceEnd;
                    int curHeaderWithoutWhitespaceLength;

                    // With `||`, the second check runs only when the first fails, so prefixDepth
                    // always comes from the original line.
                    bool resetNodes = _x_x_x__xxxx_xx__x_x____._xxxxxx_xxx_x_xxx_(line, out int prefixDepth) || _x_x_x__xxxx_xx__x_x____._xxxxxx_xxx_x_xxx_(newLineContent, out int newPrefixDepth);

                    if (resetNodes)
                    {
                        // Without a trailing node the whole line counts. With one, the length runs
                        // up to that node's last occurrence.
                        curHeaderWithoutWhitespaceLength = line.Length;

                        var endNode = _x_x_x__xxxx_xx__x_x____._x_xx_x__x______x___xxxx(line, out newPrefixDepth, out int oldWhitespaceLen);
                        if (endNode != null)
                        {
                            curHeaderWithoutWhitespaceLength = line.Remove(line.LastIndexOf(endNode.ToString())).Length;
                        }
                        

                        // The cursor sits right before the trailing node, or at the line end.
                        if (__xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx == curHeaderWithoutWhitespaceLength)
                        {
                            var newCursorPosition = __xx_xxx___xx_xx_x__xx;

                            // Changed prefix symbol. A bit hacky, but should work.
                            if (endNode != null)
                            {
                                // Moves the insertion point past the trailing node's text.
                                newCursorPosition = new __xx___xxxx____x_x_xx_x_(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx, __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx + endNode.ToString().Length);
                            }

                            // Builds prefixDepth - 1 bar characters as the prefix that the new
                            // line continues with.
                            var prefix = new string('|', prefixDepth - 1);

                            // The text plus the prefix is inserted recursively unless the line is
                            // exactly the bare prefix and the previous line passes the check.
                            if (line != prefix || !__x_____x__x_x_xxxx_x_xx(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx - 1))
                            {
                                return __x_xxxx____x__x__xx__x_(newCursorPosition, __x_x__xx_x_x___x____x_x + prefix, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx, out _, out _, true);
                            } else {
                                __xx___xxxx____x_x_xx_x_ curEndNode;
                                // Otherwise `__xx_xxx__xxxxxxx_x_x__` is called at column 0 with
                                // the prefix length, and the returned position is column 0 of that
                                // line.
                                curEndNode = new __xx___xxxx____x_x_xx_x_(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx, 0);
                                
                                __xx_xxx__xxxxxxx_x_x__(curEndNode, prefix.Length, _x__xxx_x_x_xxx____xx_xx, out bool _);

                                return curEndNode;
                            }
                        }
                        else if (__xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx == 0)
                        {
                            // At column 0 there is no header text to measure, so the sentinel
                            // position turns off the whitespace step below.
                            headerWithoutWhitespace = null;
                            headerWhitespace = null;
                            whitespaceEnd = __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx;
                        }
                        else
                        {
                            // Bar positions are searched in this helper's output, but the
                            // substrings below are cut from the raw line.
                            var curLine = _x_x_x__xxxx_xx__x_x____._xx_x__xxxxx_x_xxx______(line);
                            
                            // Finds the nearest '|' before the cursor and the nearest after it.
                            // Both must exist, with the first strictly before the cursor.
                            var startNode = curLine.LastIndexOf('|', __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx - 1);
                            var endIndex = curLine.IndexOf('|', __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx);

                            if (startNode != -1 && endIndex != -1 && startNode < __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx)
                            {
                                // Steps past the bar itself. For example, "ab|cd|ef" with the
                                // cursor at 4 gives start 3, end 5, header text "c" and trailing
                                // text "d", if the field's string does not occur there.
                                startNode++;

                                // An occurrence of the field's string closer to the cursor moves
                                // the start just past it, and one before the closing bar moves the
                                // end there.
                                var escapedStartNode = curLine.LastIndexOf(_x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx, __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx);
                                if (escapedStartNode != -1)
                                {
                                    escapedStartNode += _x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx.Length;
                                }
                                if (escapedStartNode > startNode)
                                {
                                    startNode = escapedStartNode;
                                }

                                var escapedEndIndex = curLine.IndexOf(_x_x_x__xxxx_xx__x_x____.__x_xx_x_x__x_x_x_xx_xxx, __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx);
                                if (escapedEndIndex != -1 && escapedEndIndex < endIndex)
                                {
                                    endIndex = escapedEndIndex;
                                }

                                headerWithoutWhitespace = line.Substring(startNode, __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx - startNode);
                                headerWhitespace = line.Substring(__xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx, endIndex - __xx_xxx___xx_xx_x__xx._x____xx_xx___x___x__xxx);
                                whitespaceEnd = new __xx___xxxx____x_x_xx_x_(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx, startNode);
                            }
                            else
                            {
                                headerWithoutWhitespace = null;
                                headerWhitespace = null;
                                whitespaceEnd = __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx;
                            }
                        }
                        
                    } else {
                        // This path relies on the split giving at least two parts. The text before
                        // the first LF is measured, and the text after it must be empty for the
                        // in-place branch below.
                        headerWithoutWhitespace = lines[0];
                        headerWhitespace = lines[1];
                        whitespaceEnd = new __xx___xxxx____x_x_xx_x_(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx, 0);
                    }

                    if (whitespaceEnd != __xx___xxxx____x_x_xx_x_._xx_____xx_xxxxxx__xxxx)
                    {
                        // newWhitespace is computed from the header text; an empty result means
                        // nothing extra is added.
                        string newWhitespace = _x_x_x__xxxx_xx__x_x____.__xxx_xx___xxx_xx______x(headerWithoutWhitespace);

                        if (newWhitespace.Length > 0)
                        {
                            __x_____x__xxxxxxxxx = true;

                            // When the header is as long as the computed whitespace, nothing
                            // follows the cursor and the check fails, `__xx_xxx__xxxxxxx_x_x__` is
                            // called with the whitespace length and its start is returned.
                            // Otherwise the text plus the whitespace is inserted recursively.
                            if (headerWithoutWhitespace.Length == newWhitespace.Length &&
                                headerWhitespace.Length == 0 &&
                                !_x_x_x__xxxx_xx__x_x____.___xx__xx_x__x_x__xxxx(newWhitespace))
                            {
                                __xx_xxx__xxxxxxx_x_x__(whitespaceEnd, newWhitespace.Length, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx, out bool _);

                                return whitespaceEnd;
                            }

                            return __x_xxxx____x__x__xx__x_(__xx_xxx___xx_xx_x__xx, __x_x__xx_x_x___x____x_x + newWhitespace, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx, out _, out _, true);
                        }
                    }
                }


                //
                // Important! Remove _old_ nodes of a changed block
                //
                if (_x_xx_x_x_x_xxx__xx_x_ == __xx__xxx___xxxxx__xxx_x.__xx_xx___xxx_____xx_xx || _x_xx_x_x_x_xxx__xx_x_ == __xx__xxx___xxxxx__xxx_x._x_x____xxx__xxxxx_x_xx)
                {
                    // Runs for the first two kinds, paired with the call after reparsing.
                    _______x______x_____xx__(_x__xxx_x_x_xxx____xx_xx, _xxxxx_x__x__xx__x__xx__("", "{H\töÄêÉ"), false);
                }


                // This no-argument call runs before the line content is replaced.
                ___x_xx_x_x_xxx_x_xxx__x();

                // Send update event for this line
                _____x_x_xx_x_x_x_____x_(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx, lines[0]);

                // send an update event that the header text got modified
                _x___x__xxx_x_xx___xxx.__x__xx_xx___x_x_x_x_x(__xxxx_xxx_xxx_______.__x____x_xx_xx_x_x_x__(__xx_xxx___xx_xx_x__xx, __x_x__xx_x_x___x____x_x.Length, _x__xxx_x_x_xxx____xx_xx), _x_xx_x_x_x_xxx__xx_x_);
                

                // Add the new lines beneath
                if (lines.Length > 1)
                {
                    // Send line-content-changed event that lines will be added
                    _x__xx_x_xxxxx_xxxxxxxxx(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx + 1, lines.Length - 1, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx);

                    // Insert lines
                    for (int i = 1; i < lines.Length; i++)
                    {
                        // Inserts each remaining part directly below the previous one, in order.
                        _____x_x_x_x_xxxxxx_x_xx(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx + i, lines[i]);
                    }

                    // Send line-content-changed event after lines were added
                    _xxxx_____xxx__xx___x_xx(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx + 1, lines.Length - 1, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx);
                }

                // Count new line length and find diff
                int nNewTotalContentLength = 0;
                // Sums the lengths of the lines now stored from the cursor line on, which is more
                // reliable than the split parts if storing changed them.
                for (int i = 0; i < lines.Length; i++)
                {
                    nNewTotalContentLength += __x_xxxx_xx_xxx__x_x___(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx + i).Length;
                }
                // Adds one per linebreak. For "abcd" with "X\nY" at column 2: "abX" (3) + "Ycd"
                // (3) + 1 = 7, giving a difference of 3.
                nNewTotalContentLength += lines.Length - 1;
                int nContentLengthDiff = nNewTotalContentLength - line.Length;

                // Send caret adjustment event.
                ___xx_x__x___xxx___x__?.Invoke(this, _xxxxxx___xxxx__x.__x_xx______x_xx_x_x_x__(__xx_xxx___xx_xx_x__xx, nContentLengthDiff));


                // Parses the cursor line's range first. Then each later new line not yet covered
                // starts its own parse, jumping past each returned range end.
                int i2 = _xx_xxx__x______xxx_xx__(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx) + 1;
                while (i2 < __xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx + lines.Length)
                {
                    i2 = _xx_xxx__x______xxx_xx__(i2, _x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx);
                    i2++;
                }


                _x_x_x_xx___x_xxx__xx_x(_x_xx_x_x_x_xxx__xx_x_, _x__xxx_x_x_xxx____xx_xx);


                if (_x_xx_x_x_x_xxx__xx_x_ == __xx__xxx___xxxxx__xxx_x.__xx_xx___xxx_____xx_xx || _x_xx_x_x_x_xxx__xx_x_ == __xx__xxx___xxxxx__xxx_x._x_x____xxx__xxxxx_x_xx)
                {
                    // Closes the step opened by the matching call for the same kinds before the
                    // edit.
                    __xx_xx__x_xxxx_xxxx___(_x__xxx_x_x_xxx____xx_xx, _xxxxx_x__x__xx__x__xx__("¢\u009C\u008Adz{Bx\\_{W4\"<;=\u000F", "@\u009A\u000B\u0006"));
                }

                // Count new line length and find diff
                nNewTotalContentLength = 0;
                // Recounted after parsing and the calls around it, so the caret shift reflects
                // their changes to the lines.
                for (var i = 0; i < lines.Length; i++)
                {
                    nNewTotalContentLength += __x_xxxx_xx_xxx__x_x___(__xx_xxx___xx_xx_x__xx._xxx_x_x_x_x_xxx____xx + i).Length;
                }
                nNewTotalContentLength += lines.Length - 1;
                nContentLengthDiff = nNewTotalContentLength - line.Length;

                // Send caret adjustment event.
                _xx___x__xx_x_x__x_xxxxx(_xxxxxx___xxxx__x.__x_xx______x_xx_x_x_x__(__xx_xxx___xx_xx_x__xx, nContentLengthDiff));

                // Create results
                return _xx___x_xx___x_x_xxxx_x(__xx_xxx___xx_xx_x__xx, nContentLengthDiff, true);
            }
        }

        /// <summary>
        /// Moves a position by a signed character offset, counting one character per linebreak. The
        /// bool chooses transformed or raw line text for the lengths.
        /// </summary>
        public __xx___xxxx____x_x_xx_x_ _xx___x_xx___x_x_xxxx_x(__xx___xxxx____x_x_xx_x_ __xxxx__xxx__xxxx__x_x__, int _xxxx__xxxxxxx_x_x___xxx, bool ____xxxxxxx_xxxx_x_x___x = true)
        {
            // A zero offset returns the position unchanged, so no line lookup is done.
            if (_xxxx__xxxxxxx_x_x___xxx == 0)
            {
                return __xxxx__xxx__xxxx__x_x__;
            }

            int curLine = __xxxx__xxx__xxxx__x_x__._xxx_x_x_x_x_xxx____xx;
            int curIndex = __xxxx__xxx__xxxx__x_x__._x____xx_xx___x___x__xxx;
            int pos = _xxxx__xxxxxxx_x_x___xxx;

            if (_xxxx__xxxxxxx_x_x___xxx > 0)
            {
                string line;

                while (true)
                {
                    // Forward moves measure each line, and the cursor line, with the same
                    // transform choice.
                    line = ____xxxxxxx_xxxx_x_x___x ? ___x__x_x_x__xx_xxx_x__x(__x_xxxx_xx_xxx__x_x___(curLine), curLine) : __x_xxxx_xx_xxx__x_x___(curLine);

                    // Only the characters after the current column are available on the first
                    // line. Later lines start at column 0.
                    int length = line.Length - curIndex;
                    if (length >= pos)
                    {
                        return new __xx___xxxx____x_x_xx_x_(curLine, curIndex + pos);
                    }

                    pos -= length + 1; // accounting linebreak

                    curLine++;
                    curIndex = 0;

                    // Moving past the last line clamps to the end of that line.
                    if (curLine >= ____x_x_x_x_xx_x_xx_x__)
                    {
                        return new __xx___xxxx____x_x_xx_x_(curLine - 1, line.Length);
                    }
                }
            }
            else {
                // Backward moves use the positive distance and consume the characters before the
                // column.
                pos = -pos;
                while (true)
                {
                    int count = curIndex;
                    if (count >= pos)
                    {
                        return new __xx___xxxx____x_x_xx_x_(curLine, curIndex - pos);
                    }

                    pos -= count + 1; // accounting linebreak

                    curLine--;

                    if (curLine < 0)
                    {
                        // Moving before the first line returns this stored position, not a clamped
                        // one.
                        return _x__xx_x__xxx_xx__x___;
                    }

                    curIndex = (____xxxxxxx_xxxx_x_x___x ? ___x__x_x_x__xx_xxx_x__x(__x_xxxx_xx_xxx__x_x___(curLine), curLine) : __x_xxxx_xx_xxx__x_x___(curLine)).Length;
                }
            }
        }

        /// <summary>
        /// Returns the given text unless it equals the field's string by value. In that case the
        /// line's Guid and index go to `_xx___x__x__x__x______x` and its result is returned.
        /// </summary>
        public string ___x__x_x_x__xx_xxx_x__x(string _x_x_xxxxx_x_x_x_xx__xxx, int _xx__x_xx_xxx___x___x_)
        {
            if (_x_x_xxxxx_x_x_x_xx__xxx == _x_x_xxx_xx_x__x_x_)
            {
                return _xx___x__x__x__x______x(___x_xxx_x___x_x__x_xxxx(_xx__x_xx_xxx___x___x_), _xx__x_xx_xxx___x___x_);
            }

            return _x_x_xxxxx_x_x_x_xx__xxx;
        }
        #endregion Internal methods
    }
}
