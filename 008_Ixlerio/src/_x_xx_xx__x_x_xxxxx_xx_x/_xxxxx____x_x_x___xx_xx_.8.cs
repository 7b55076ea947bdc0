/*
 * Renders inline span markup in a line of text, and answers block, line and word questions about
 * the document's lines. RenderSpans matches each rule in turn against a working copy, overwriting
 * matched delimiters and link text with filler, and queues position-based replacements against the
 * real text. It applies them, then runs a second pass that removes items found by a helper and
 * inserts the first one as a title. GetBlockLines gathers the lines around an index, and
 * GetBlockRange and GetBlockParts are built on it. The word checks classify the characters on
 * either side of a position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x
{
    public partial class _xxxxx____x_x_x___xx_xx_
    {
        /// <summary>
        /// Works in two passes that each collect replacements and apply them together, so no edit
        /// shifts the offsets of the edits queued after it.
        /// </summary>
        private string RenderSpans(string text)
        {
            // When the helper check holds for the input, no rule runs and the text comes back as
            // given.
            if (_xxx_____xx____x____x_x.____xxxx_x_____x_xx__xx_(text))
            {
                return text;
            }

            // The rewrite happens before any position is taken, so every recorded offset refers to
            // this rewritten text, which is the string the first batch of replacements is applied
            // to.
            text = _xxx_____xx____x____x_x.__xxx_x____x_xxx_x___x(text, _xxxx_xx_x_xxxxx__x_xx_("5re ", ""));

            // Each entry is a position, a length to remove and a string to insert, all measured in
            // the coordinates of text. A length of 0 makes an entry a pure insertion.
            var replacements = new List<______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_>();

            // Rules run in this order. Each rule is matched repeatedly until it finds nothing
            // more, and then the next rule begins again at position 0. Earlier rules overwrite
            // their delimiters with filler, so reordering the array changes what later rules can
            // see.
            var rules = new _x__x____x_x_xx_xxx_xx[]{
                _xxx_____xx____x____x_x.__x__x____xx___xx_xx__xx,
                _xxx_____xx____x____x_x.___x___x_xx_x__x___x_x__,
                _xxx_____xx____x____x_x.___xx_xx_xx_xxxxx_x__x,
                _xxx_____xx____x____x_x.__x__xxxx_x__x_xxxx___x,
                _xxx_____xx____x____x_x._xxx_xxx__x__xx___xxxxx_
            };

            // set up mechanism to allow greedily moving through the string once. i.e. upon a find, skip
            // the greedy string by moving searchPos past it

            int ruleIndex = 0;
            int initialSearchPos = 0;
            // searchPos moves forward after each match of the current rule and falls back to
            // initialSearchPos only when the loop moves to the next rule.
            int searchPos = initialSearchPos;

            string working = text;
            // Matching runs only on this copy, and replacements are applied to text. Masking
            // replaces the protected group with 'x' characters so that no rule can match
            // delimiters inside it.
            working = MaskProtectedText(working);

            // The loop ends only after every rule has failed once from its current searchPos. It
            // relies on each match both advancing searchPos and blanking the matched delimiters.
            while (ruleIndex < rules.Length)
            {
                var rule = rules[ruleIndex];
                var open = rule._xxxxx___x_x_x___x_x_;
                var close = rule.______xxxxxxx_x__xx_xxx;

                // On success the helper reports where the opener and closer sit in working, and
                // whether a closer was actually found.
                if (_xxx_____xx____x____x_x._xx____xx____x_x____xx__(working, open, close, searchPos, rule.__xxxx___xxx__xx__xx_x__, rule.___x_____xxx_x_x_xx_x___, rule.__xxxx_xx_xxx__xx___x_xx, out var openPos, out var closePos, out var closed))
                {
                    if (!closed)
                    {
                        // With no closer, the closing replacement has length 0 and becomes an
                        // insertion at closePos, and no closer characters are blanked below.
                        close = "";
                    }

                    System.Text.StringBuilder builder;
                    int innerLength;
                    // Rules are told apart by reference, so the entries in rules must be these
                    // same static instances. Any other instance matches no branch and is only
                    // blanked, with no replacement recorded.
                    if (ReferenceEquals(rule, _xxx_____xx____x____x_x.___xx_xx_xx_xxxxx_x__x))
                    {
                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            openPos, open.Length, _xxxx_xx_x_xxxxx__x_xx_("ø¸ì", "")));

                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            closePos, close.Length, _xxxx_xx_x_xxxxx__x_xx_("}g<h", "2õ\u00A0x8Ñôþ)\u0095°\u0003")));
                    }
                    else if (ReferenceEquals(rule, _xxx_____xx____x____x_x.__x__x____xx___xx_xx__xx))
                    {
                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            openPos, open.Length, _xxxx_xx_x_xxxxx__x_xx_("\u0080°¿³æ", "V\u0005\u000CUî*²")));

                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            closePos, close.Length, _xxxx_xx_x_xxxxx__x_xx_("\u0088\u0094±¼²é", "õ¨AÔm$")));
                    }
                    else if (ReferenceEquals(rule, _xxx_____xx____x____x_x.___x___x_xx_x__x___x_x__))
                    {
                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            openPos, open.Length, _xxxx_xx_x_xxxxx__x_xx_(@"<pre><code>", "@[xÕ)\u000F\u001EÂ±")));

                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            closePos, close.Length, _xxxx_xx_x_xxxxx__x_xx_("\u0002j?&*_", "¤Éq^?\u0088ìö[à")));
                    }

                    else if (ReferenceEquals(rule, _xxx_____xx____x____x_x.__x__xxxx_x__x_xxxx___x))
                    {
                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            openPos, open.Length, _xxxx_xx_x_xxxxx__x_xx_("æ\u0094Ö", "")));

                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            closePos, close.Length, _xxxx_xx_x_xxxxx__x_xx_("C©øª", "G\u001DWÃp\u001CÓ")));
                    }

                    else if (ReferenceEquals(rule, _xxx_____xx____x____x_x._xxx_xxx__x__xx___xxxxx_))
                    {
                        var contentStart = openPos + open.Length;

                        // The helper is given only the text between the delimiters, so linkOffset
                        // is relative to contentStart. It returns null when it finds nothing.
                        var linkText = _xxx_____xx____x____x_x._x_x_xxxxx__xxx__xx_x_x(working.Substring(contentStart, closePos - contentStart), out var linkOffset, out var linkLength);
                        if (linkText != null)
                        {
                            // The range 2..^2 drops two characters from each end. For example, a
                            // 7-character result keeps indices 2 to 4. A result shorter than four
                            // characters would make the range throw.
                            linkText = _xxxx_xx_x_xxxxx__x_xx_("õ", "Ã8D\u0095%") + linkText[2..^2];

                            // the link itself is dropped from the output
                            replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                                contentStart + linkOffset, linkLength, ""));

                            // blank the link out of the working string (same length) so later rules don't match inside it
                            var head = working.Substring(0, contentStart + linkOffset);
                            // The filler is repeated linkLength times, so working keeps its length
                            // and later offsets stay aligned with text.
                            var filler = new string(_xxx_____xx____x____x_x.__x_x___xx__xxxx__x_x_xx[0], linkLength);
                            var tail = working.Substring(contentStart + linkOffset + linkLength);
                            working = head + filler + tail;
                        }

                        // When linkText is null, string concatenation treats it as empty, and only
                        // the two fixed pieces replace the opener.
                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            openPos, open.Length, _xxxx_xx_x_xxxxx__x_xx_("\u007F9!91", "æ;\u0094\u008C¯\rpçí") + linkText + _xxxx_xx_x_xxxxx__x_xx_("\u0006", "ç¼5^ÐÓéJ]Ûf")));

                        replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(
                            closePos, close.Length, _xxxx_xx_x_xxxxx__x_xx_("öþ«¯\u0087\u0083Ê", "m9XËøf\u0013")));
                    }

                    // Identical delimiters resume just past the first closer character. Distinct
                    // delimiters resume just inside the opener, so the same rule can still match
                    // spans nested in the content. For example, an opener of length 2 at 3 resumes
                    // at 5, and a symmetric match closing at 8 resumes at 9.
                    if (open == close)
                    {
                        searchPos = closePos + 1;
                    }
                    else
                    {
                        searchPos = openPos + open.Length;
                    }

                    // Rebuilds working with the opener and closer overwritten and the content
                    // kept, so the same delimiters are not found again.
                    builder = new System.Text.StringBuilder();
                    builder.Append(working.Substring(0, openPos));
                    for (int i = 0; i < open.Length; i++)
                    {
                        // The filler is appended once per delimiter character, so a one-character
                        // filler leaves the length of working unchanged.
                        builder.Append(_xxx_____xx____x____x_x.__x_x___xx__xxxx__x_x_xx);
                    }
                    innerLength = closePos - (openPos + open.Length);
                    builder.Append(working.Substring((openPos + open.Length), innerLength));
                    for (int i = 0; i < close.Length; i++)
                    {
                        builder.Append(_xxx_____xx____x____x_x.__x_x___xx__xxxx__x_x_xx);
                    }
                    builder.Append(working.Substring((closePos + close.Length)));
                    working = builder.ToString();
                }
                else
                {
                    // This rule has no more matches, so the next rule starts again from the
                    // beginning.
                    ruleIndex++;
                    searchPos = initialSearchPos;
                }
            }

            // Replacements are applied to text, not to working, so masked content and blanked link
            // text reappear where no replacement covers them.
            string result = ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_.__x____x_xxxxxxxxx__x_xx(text, replacements);

            // The second pass searches a blanked copy of result, so each item found is hidden from
            // the next search while foundPos stays valid for result.
            string scan = result;
            replacements.Clear();
            string title = null;
            while (true)
            {
                var found = _xxx_____xx____x____x_x._x_x_xxxxx__xxx__xx_x_x(scan, out var foundPos, out var foundLength);
                if (found == null)
                {
                    break;
                }

                // Only the first item found becomes the title. Every item found, including the
                // first, is removed from the output.
                if (title == null)
                {
                    title = _xxxx_xx_x_xxxxx__x_xx_("Ä", "êÃ\u0012$¿«¨\u0001") + found[2..^2];
                }

                replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(foundPos, foundLength, ""));
                scan = scan[..foundPos] + new string(_xxx_____xx____x____x_x.__x_x___xx__xxxx__x_x_xx[0], foundLength) +
                    scan[(foundPos + foundLength)..];
            }

            if (title != null)
            {
                // The helper picks where in result the title goes, and both of its out values are
                // discarded.
                var insertPos = _xxx_____xx____x____x_x.__xx_x_x_x___xx_xxxx(result, out ___x__xx_______xx__xx_ _, out string _);
                replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(insertPos, 0, _xxxx_xx_x_xxxxx__x_xx_("L\u0004\u000Eäâ", "\u0016Ú/P¾âÄ? ") + title + _xxxx_xx_x_xxxxx__x_xx_("\u009E", "ÌrÕ\u008B*CdÅP\u0099\u000B41\u0010æbì")));
                // A zero-length replacement at result.Length appends text after the last
                // character.
                replacements.Add(new ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_(result.Length, 0, _xxxx_xx_x_xxxxx__x_xx_(@"", "")));
            }

            // A second batch on result, holding the removals plus any title insertions.
            return ______xx____xxx___x_____._x__xx_x_xx_x___xxxxxx_.__x____x_xxxxxxxxx__x_xx(result, replacements);
        }

        /// <summary>
        /// Each regex match is rebuilt from fixed pieces around group 1. Group 2 becomes the same
        /// number of 'x' characters, so rules cannot match inside it.
        /// </summary>
        private string MaskProtectedText(string text) => _xxx_xx_xx__x_x__xx_xx__.Replace(text, match =>
                                                                                    {
                                                                                        var protectedText = match.Groups[2].Value;
                                                                                        protectedText = new string('x', protectedText.Length);

                                                                                        return $"{_xxxx_xx_x_xxxxx__x_xx_("Ö", "«\u008F£®.[i7")}{match.Groups[1]}{_xxxx_xx_x_xxxxx__x_xx_("Õ§", "Ó\u0002.\u0084²")}{protectedText}{_xxxx_xx_x_xxxxx__x_xx_("Î", "/øA~fh·\\\u0013\u008Aú¥I°")}";
                                                                                    });

        /// <summary>
        /// True at the last line or any index past it, or when the next line has length 0. A line
        /// holding only spaces does not end a block.
        /// </summary>
        private bool IsLastLineOfBlock(int lineIndex)
        {
            if (lineIndex >= _xx___xx_xxx__xx_xxxx__x - 1)
            {
                return true;
            }

            // there is a line after this one, check whether it is blank
            return __x_xxxxx_x_x__xx___x_x_(lineIndex + 1).Length == 0;
        }

        private bool IsFirstLineOfBlock(int lineIndex)
        {
            if (lineIndex == 0)
            {
                return true;
            }

            // there is a line before this one, check whether it is blank
            return __x_xxxxx_x_x__xx___x_x_(lineIndex - 1).Length == 0;
        }

        /// <summary>
        /// Clamps start and end to the text instead of throwing. For example, "hubba" with start 3
        /// and length 10 gives end 5 and returns "ba", and start 7 is clamped to 5 and returns "".
        /// start must not be negative, and length must be -1 or at least 0, because neither case is
        /// clamped.
        /// </summary>
        private static string SafeSubstring(string text, int start, int length = -1)
        {
            if (text == null)
            {
                return "";
            }

            // .net substring pos has lots of conditions that can cause exceptions:
            // s = "hubba"
            // startIndex can't equal the string length: s.Substring(5) <-- ArgumentOutOfRangeException
            // length arg can't go past end of string on startIndex of 0: s.Substring(0,6) <-- ArgumentOutOfRangeException
            // length arg can't go below 0 on startIndex of 0: s.Substring(0, -1) <-- ArgumentOutOfRangeException
            // startIndex cannot be less than 0: s.Substring(-1, -1) <-- ArgumentOutOfRangeException
            // s.Substring(0, 5) <-- "hubba"
            // s.Substring(0, 6) <-- ArgumentOutOfRangeException
            // s.Substring(0, 4) <-- "hubb"
            // s.Substring(0, 3) <-- "hub"
            // s.Substring(0, -1) <-- ArgumentOutOfRangeException
            // s.Substring(-1, -1) <-- ArgumentOutOfRangeException

            start = Math.Min(start, text.Length);

            int end = 0;
            if (length == -1)
            {
                end = text.Length;
            }
            else
            {
                // The end is clamped to the text length, so a length running past the end returns
                // just the tail.
                end = Math.Min(start + length, text.Length);
            }

            return text.Substring(start, end - start);
        }

        /// <summary>
        /// Returns "" when either end equals the special static value. On one line, clean runs
        /// before slicing, so the columns index into the cleaned line. Across lines, clean runs
        /// after joining.
        /// </summary>
        public string GetTextBetween(_____xx___xxxxxxx_x_xx__ start, _____xx___xxxxxxx_x_xx__ end, bool clean = false)
        {
            if (start == _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_ || end == _____xx___xxxxxxx_x_xx__.__xx__xx_x_x_x_x____x_)
            {
                return "";
            }

            string text = null;

            if (start.__xx____xx______x__x____ == end.__xx____xx______x__x____)
            {
                text = __x_xxxxx_x_x__xx___x_x_(start.__xx____xx______x__x____);
                if (clean)
                {
                    text = _xx_x___x_x_xxxx____x_(text);
                }

                return SafeSubstring(text, start._xx_xx_xx_xx_xx_x__x_, end._xx_xx_xx_xx_xx_x__x_ - start._xx_xx_xx_xx_xx_x__x_);
            }
            else
            {
                var firstLine = __x_xxxxx_x_x__xx___x_x_(start.__xx____xx______x__x____);
                firstLine = SafeSubstring(firstLine, start._xx_xx_xx_xx_xx_x__x_, -1);

                var lastLine = __x_xxxxx_x_x__xx___x_x_(end.__xx____xx______x__x____);
                lastLine = SafeSubstring(lastLine, 0, end._xx_xx_xx_xx_xx_x__x_);

                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append(firstLine + _xxxx_xx_x_xxxxx__x_xx_("\u001E", "Ë9o\u009F\u009E4pO"));
                for (int line = start.__xx____xx______x__x____ + 1; line < end.__xx____xx______x__x____; line++)
                {
                    builder.Append(__x_xxxxx_x_x__xx___x_x_(line) + _xxxx_xx_x_xxxxx__x_xx_("Ö", ""));
                }
                builder.Append(lastLine);

                text = builder.ToString();
                if (clean)
                {
                    text = _xx_x___x_x_xxxx____x_(text);
                }
                return text;
            }
        }

        /// <summary>
        /// Blanks the spans reported by the callback and the characters rejected by the second
        /// test, then grows a word left and right from the position. wordEnd is exclusive.
        /// </summary>
        public string GetWordAt(_____xx___xxxxxxx_x_xx__ position, out _____xx___xxxxxxx_x_xx__ wordStart, out _____xx___xxxxxxx_x_xx__ wordEnd)
        {
            string line = __x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____);
            char[] chars = line.ToCharArray();
            bool changed = false;

            WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x._x_xx____xxx__x___xx__x.___xxxx___x_xxx__x(line, new WelreLio._xx_xx__xxxx_x____xx_xx._x__xxxx_x_xx__xx_xxx_x.TargetCharacterTypeFound((int foundStart, int foundLength) =>
            {
                // Characters are replaced in place, so the line keeps its length and columns still
                // match the original.
                changed = true;
                for (int i = foundStart; i < foundStart + foundLength; i++)
                {
                    chars[i] = ' ';
                }
            }));

            for (int i = 0; i < chars.Length; i++)
            {
                if (_xxx_xxxxx_x_x_xx_xxxxxx._x__xxx__xxx_xx__xx__xx_(chars[i]))
                {
                    chars[i] = ' ';
                    changed = true;
                }
            }

            if (changed)
            {
                line = new string(chars);
            }

            // A position at or past the line end, or on a character that fails the word test,
            // returns "" with both outs set to the position.
            if (position._xx_xx_xx_xx_xx_x__x_ >= line.Length || !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(line[position._xx_xx_xx_xx_xx_x__x_]))
            {
                wordStart = wordEnd = position;
                return "";
            }

            // If columns 4 to 6 pass the word test and columns 3 and 7 fail, a position at 5 gives
            // first 4 and last 6. The result is then three characters and wordEnd is at column 7.
            int first = -1;
            for (int i = position._xx_xx_xx_xx_xx_x__x_; i >= 0; i--)
            {
                if (!WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(line[i]))
                {
                    break;
                }
                first = i;
            }

            int last = -1;
            for (int i = position._xx_xx_xx_xx_xx_x__x_; i < line.Length; i++)
            {
                if (!WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(line[i]))
                {
                    break;
                }
                last = i;
            }

            wordStart = new _____xx___xxxxxxx_x_xx__(position.__xx____xx______x__x____, first);
            wordEnd = new _____xx___xxxxxxx_x_xx__(position.__xx____xx______x__x____, last + 1);

            return line.Substring(first, last - first + 1);
        }

        public bool IsAfterBoundaryChar(_____xx___xxxxxxx_x_xx__ position)
        {
            // True when the character before the column passes either of the two helper tests. The
            // character after is not consulted.
            WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx_xx_xx__xx_x__x__x(__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____), position._xx_xx_xx_xx_xx_x__x_, out var before, out var after);
            return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.___x__x___xx_x_xx__x___(before) || WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.____x_xxx_x_xx_x_xx__xx(before);
        }

        public bool IsInsideWord(_____xx___xxxxxxx_x_xx__ position)
        {
            WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx_xx_xx__xx_x__x__x(__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____), position._xx_xx_xx_xx_xx_x__x_, out var before, out var after);
            return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(before) && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(after);
        }

        public bool IsAtWordStart(_____xx___xxxxxxx_x_xx__ position)
        {
            WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx_xx_xx__xx_x__x__x(__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____), position._xx_xx_xx_xx_xx_x__x_, out var before, out var after);
            // A word starts where the character before fails the word test and the character after
            // passes it. IsAtWordEnd checks the reverse case.
            return !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(before) && WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(after);
        }

        public bool IsAtWordEnd(_____xx___xxxxxxx_x_xx__ position)
        {
            WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xxx_xx_xx__xx_x__x__x(__x_xxxxx_x_x__xx___x_x_(position.__xx____xx______x__x____), position._xx_xx_xx_xx_xx_x__x_, out var before, out var after);
            return WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(before) && !WelreLio._xx_xx__xxxx_x____xx_xx._xxx_xx____x_xxxxxxx___.__xx__xx_x__xxx_xx__x___(after);
        }

        /// <summary>
        /// Relies on GetBlockLines returning consecutive lines that begin at firstLine. For an
        /// index past the end the list is empty, and lastLine is firstLine minus 1.
        /// </summary>
        private void GetBlockRange(int lineIndex, out int firstLine, out int lastLine)
        {
            List<string> lines = GetBlockLines(lineIndex, out firstLine);
            lastLine = firstLine + lines.Count - 1;
        }

        /// <summary>
        /// An index at or past the line count returns an empty list with firstLine equal to
        /// lineIndex.
        /// </summary>
        public List<string> GetBlockLines(int lineIndex, out int firstLine)
        {
            var lines = new List<string>();	// the lines in the element
            var precedingLines = new LinkedList<string>();	// lines in our hierarchy
            firstLine = lineIndex;

            if (lineIndex < _xx___xx_xxx__xx_xxxx__x)
            {
                string line = __x_xxxxx_x_x__xx___x_x_(lineIndex);
                if (_xx___x____x___xx_x_xx__(line))
                {
                    line = _x__xx_x___xxxx____x_x__(line, lineIndex);
                }

                // When the flag is false or the helper test holds for the line, the block is just
                // this line.
                if (!_x_xxx_xx_x_x__xx_xx__xx || _xxx_____xx____x____x_x.__xx__x_xxx__x_xx_x___x(line))
                {
                    lines.Add(line);
                    return lines;
                }

                // if there is graduated indenting before, prepend to the data
                int index = lineIndex - 1;
                bool allIndented = true;
                // Walks backward until the same test that ends the forward scan holds for a line.
                // AddFirst keeps the collected lines in document order, and each one gets a suffix
                // appended.
                while (index >= 0)
                {
                    string previous = __x_xxxxx_x_x__xx___x_x_(index);
                    if (_xxx_____xx____x____x_x.__xx__x_xxx__x_xx_x___x(previous))
                    {
                        break;
                    }
                    // The prefix is compared case-insensitively. Any preceding line without it
                    // clears allIndented.
                    if (!previous.StartsWith(_xxxx_xx_x_xxxxx__x_xx_(@"", "Ð]Ä»PG§\u000FGX"), StringComparison.OrdinalIgnoreCase))
                    {
                        allIndented = false;
                    }
                    firstLine = index;

                    precedingLines.AddFirst(previous + _xxxx_xx_x_xxxxx__x_xx_("\u0093", "ÖÝÕ)´¢\u00ADÂ¶Pá"));
                    index--;
                }

                //
                // hierarchy assessed, now for this line..
                //

                if (allIndented)
                {
                    // When every preceding line had the prefix, or there were no preceding lines,
                    // they are dropped and the block starts at lineIndex.
                    firstLine = lineIndex;
                }
                else
                {
                    lines.AddRange(precedingLines);
                }
                lines.Add(line);

                // include the following lines up to the next blank line
                if (!allIndented || !line.StartsWith(_xxxx_xx_x_xxxxx__x_xx_("\u000C\u0013\u001Aa", "\u0016K\u000B¿\u0005¤+¢"), StringComparison.OrdinalIgnoreCase))
                {
                    index = lineIndex + 1;
                    while (index < _xx___xx_xxx__xx_xxxx__x)
                    {
                        string next = __x_xxxxx_x_x__xx___x_x_(index);
                        if (_xxx_____xx____x____x_x.__xx__x_xxx__x_xx_x___x(next))
                        {
                            break;
                        }
                        lines.Add(next);
                        index++;
                    }
                }
            }
            return lines;
        }

        /// <summary>
        /// Assumes lineIndex falls within the returned lines, which holds because firstLine is
        /// never after it. Lines before lineIndex each get a suffix, which is added to the one
        /// GetBlockLines already appended, and lines after it each get a prefix.
        /// </summary>
        public void GetBlockParts(int lineIndex, out string currentLine, out string before, out string after)
        {
            var lines = GetBlockLines(lineIndex, out var firstLine);
            // Only an index past the end produces an empty block, and then all three outputs are
            // empty.
            if (lines.Count == 0)
            {
                currentLine = "";
                before = after = "";
                return;
            }

            System.Text.StringBuilder afterBuilder = new System.Text.StringBuilder();
            System.Text.StringBuilder beforeBuilder = new System.Text.StringBuilder();

            for (int i = firstLine; i < lineIndex; i++)
            {
                beforeBuilder.Append(lines[i - firstLine] + _xxxx_xx_x_xxxxx__x_xx_("«", "¨çPªÏ\u009BÛÕëBÀ"));
            }

            currentLine = lines[lineIndex - firstLine];
            for (int i = lineIndex + 1; i - firstLine < lines.Count; i++)
            {
                afterBuilder.Append(_xxxx_xx_x_xxxxx__x_xx_("Q", "Ô\u001E\u0083úÑJt{Ü") + lines[i - firstLine]);
            }

            before = beforeBuilder.ToString();
            after = afterBuilder.ToString();
        }

        /// <summary>
        /// The mode picks the rule set. The second mode also checks a flag, and any other mode
        /// yields null.
        /// </summary>
        public _x__x____x_x_xx_xxx_xx[] ModeRules => _x_x_xxxxxx__x_x___xx_x switch
        {
            _______x__x__xx_x_x_x___._x__x____x____xxxxx_xxx => _xxx_____xx____x____x_x._xxx_____x_x_xxxx__x_xxx,
            _______x__x__xx_x_x_x___._x_xx___xx_xxx_x_xxxxx__ => ___xx__x_x_xx_xxxxx_.__xx__xx_xxxx__________x ? _xxx_____xx____x____x_x.___x_xx_xx____xx_xxx____ : _xxx_____xx____x____x_x._x_xxx__xx____xx___x__,
            _ => null
        };

        public _x__x____x_x_xx_xxx_xx[] CommonRules => _xxx_____xx____x____x_x._x_x_xx_xxxx____xx____;

        private _____xx___xxxxxxx_x_xx__ StartPosition => new _____xx___xxxxxxx_x_xx__(0, 0);

        /// <summary>
        /// Points just past the last character of the last line. An empty document gives (0,0), the
        /// same as StartPosition.
        /// </summary>
        private _____xx___xxxxxxx_x_xx__ EndPosition => _xx___xx_xxx__xx_xxxx__x == 0 ? new _____xx___xxxxxxx_x_xx__(0, 0) : new _____xx___xxxxxxx_x_xx__(_xx___xx_xxx__xx_xxxx__x - 1, __x_xxxxx_x_x__xx___x_x_(_xx___xx_xxx__xx_xxxx__x - 1).Length);

        /// <summary>
        /// The argument is ignored, and the default settings are returned for every input.
        /// </summary>
        private _x__xx__xx__xx_xx_xxxxx GetSettings(___x__xx_______xx__xx_ current)
        {
            return _x__xx__xx__xx_xx_xxxxx.Default;
        }
    }
}
