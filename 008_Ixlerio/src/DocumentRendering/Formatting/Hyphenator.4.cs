/*
 * Hyphenate turns markup spans in a string into replacement text in two passes. The first pass
 * records HyphenEdit entries while scanning a masked working copy, then applies them all to the
 * original text at once. The second pass finds footnote references in that result, removes them
 * and adds text at an insertion point and at the end. The other members answer per-line questions
 * through GetLineText and Count: text across a span, the word at a position, character classes
 * around a column, and the block of neighbouring non-blank lines around a line.
 */
using System;
using System.Collections.Generic;
using WelreLio;
using DocumentRendering.Editing;

namespace DocumentRendering.Formatting
{
    public partial class Hyphenator
    {
        /// <summary>
        /// Each of these three forwards its arguments unchanged to EncodedStringTable.Decode, so
        /// they return the same result for the same arguments.
        /// </summary>
        private static string Unscramble(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private static string Decode(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        #region Hyphenate
        private string Hyphenate(string text)
        {
            // Empty input comes back as it is, before any normalization or scanning.
            if (AddressHelper.IsEmpty(text)) return text;

            text = AddressHelper.Normalize(text, Decode("\u0097ÐËþ", ""));

            var edits = new List<HyphenEdit>();
            // Each markup kind is searched until no more pairs are found before the next kind is
            // tried. Because matched markers are masked in s, a later kind cannot match them
            // again.
            var markups = new[]
                {
                AddressHelper.LinkMarkup,
                  AddressHelper.CodeMarkup,
                AddressHelper.BoldMarkup,
                AddressHelper.ItalicMarkup,
                  AddressHelper.FootnoteMarkup
                };

            // i selects the current markup kind and endOfLastPlaceholder is where FindMarkers
            // starts searching. restartPosition is never changed here, so every new kind is
            // searched from offset 0.
            int i = 0, endOfLastPlaceholder = 0;
            var restartPosition = 0;
            string s = text;
             s = MaskMatches(s);

            while (i < markups.Length)
            {
                var markup = markups[i];
                var open = markup.OpenMarker;
                var close = markup.CloseMarker;
                // When the current kind has no further pair, the loop moves to the next kind and
                // resets the search start.
                if (!AddressHelper.FindMarkers(s, open, close, endOfLastPlaceholder, markup.AllowNested, markup.RequireBoundary, markup.SpanLines, out var openIndex, out var closeIndex, out var closeFound))
                {
                    i++;
                    endOfLastPlaceholder = restartPosition;
                    continue;
                }

                if (!closeFound) close = "";

                // ReferenceEquals compares instances, so a span is handled only if FindMarkers
                // matched one of these exact AddressHelper objects.
                if (ReferenceEquals(markup, AddressHelper.BoldMarkup))
                {
                    edits.Add(new HyphenEdit(openIndex, open.Length, Decode("!W\u0015", "_À-Ï")));
                    edits.Add(new HyphenEdit(closeIndex, close.Length, Decode("ÛÁ\u0086Â", "¥Oe\u008DÜ¼Çª:\u000F}\u000E{?#")));
                }
                else if (ReferenceEquals(markup, AddressHelper.LinkMarkup))
                {
                    edits.Add(new HyphenEdit(openIndex, open.Length, Decode("£ÕØÖ\u0085", "r¨3Q\u00A0Ø\u001D7´\u0093")));
                    edits.Add(new HyphenEdit(closeIndex, close.Length, Decode("¨´ÑÜÒ\u0089", ":±Åâ\u0011³Íw\u00AD¹±\u0016u")));
                }
                else if (ReferenceEquals(markup, AddressHelper.CodeMarkup))
                {
                    edits.Add(new HyphenEdit(openIndex, open.Length, Decode("è¨\u0097\u0099Î", "")));
                    edits.Add(new HyphenEdit(closeIndex, close.Length, Decode("ÑÛ\u0088vz/", "ñN*\u00837÷ñ\u0001öåÏ\u0080.")));
                }
                else if (ReferenceEquals(markup, AddressHelper.ItalicMarkup))
                {
                    edits.Add(new HyphenEdit(openIndex, open.Length, Decode("î¬Þ", "")));
                    edits.Add(new HyphenEdit(closeIndex, close.Length, Decode("bJ\u0019M", "")));
                }
                else if (ReferenceEquals(markup, AddressHelper.FootnoteMarkup))
                {
                    var contentStart = openIndex + open.Length;
                    // The footnote reference is searched only in the content between the markers,
                    // which runs from contentStart for closeIndex - contentStart characters.
                    string footnoteName = AddressHelper.FindFootnoteReference(s.Substring(contentStart, closeIndex - contentStart), out var nameStart, out var nameLength);
                    if (footnoteName != null)
                    {
                        // Substring(2, Length - 4) drops two characters from each end, so a
                        // 10-character reference keeps its middle 6. The reference needs at least
                        // 4 characters.
                        footnoteName = Decode("!", "ýÜs²ËI´²t4") + footnoteName.Substring(2, footnoteName.Length - 4);
                        // The reference is deleted by an empty replacement. In s it is overwritten
                        // with the first character of MaskString repeated nameLength times, so s
                        // keeps its length.
                        edits.Add(new HyphenEdit(contentStart + nameStart, nameLength, ""));
                        var before = s.Substring(0, contentStart + nameStart);
                        var mask = new string(AddressHelper.MaskString[0], nameLength);
                        var after = s.Substring(contentStart + nameStart + nameLength);
                        s = before + mask + after;
                    }

                    edits.Add(new HyphenEdit(openIndex, open.Length, Decode("Cõýõõ", "\u000B\u0002\u00A0ÑM©\"e>\u0003ø\u0089HÝidÖ") + footnoteName + Decode("ï", "")));
                    edits.Add(new HyphenEdit(closeIndex, close.Length, Decode("²ºïÓËß\u0086", "\u008BTÅè\u0088")));
                }

                // With identical open and close markers, the search resumes at closeIndex + 1.
                // Otherwise it resumes just past the opener, for example at 7 for a two-character
                // opener at 5, so spans inside this one can still be found.
                if (open == close)
                    endOfLastPlaceholder = closeIndex + 1;
                else endOfLastPlaceholder = openIndex + open.Length;

                // mask out all the double place holders
                var sb = new System.Text.StringBuilder();
                // s is rebuilt with the inner text kept and every marker character replaced by the
                // whole MaskString.
                sb.Append(s.Substring(0, openIndex));
                for (int q = 0; q < open.Length; q++) sb.Append(AddressHelper.MaskString);
                var innerLength = closeIndex - (openIndex + open.Length);
                sb.Append(s.Substring(openIndex + open.Length, innerLength));
                for (int q = 0; q < close.Length; q++) sb.Append(AddressHelper.MaskString);
                sb.Append(s.Substring(closeIndex + close.Length));
                s = sb.ToString();
            }

            // All first-pass edits are applied to the original text, not to the masked s.
            var applied = HyphenEdit.ApplyAll(text, edits);
            var d3 = applied;
            edits.Clear();

            #region mask out footnote references
            // Only the first footnote reference found sets footnoteNameMask, again dropping two
            // characters from each end.
            string footnoteNameMask = null;
            while (true)
            {
                var reference = AddressHelper.FindFootnoteReference(d3, out int startLocationOfFootnoteName, out int referenceLength);
                if (reference == null) break;
                if (footnoteNameMask == null)
                    footnoteNameMask = Decode("8", "") + reference.Substring(2, reference.Length - 4);

                // Each reference gets an empty replacement edit at its offset in applied.
                edits.Add(new HyphenEdit(startLocationOfFootnoteName, referenceLength, ""));

                // nuke the footnote
                d3 = d3.Substring(0, startLocationOfFootnoteName) + new string(AddressHelper.MaskString[0], referenceLength) + d3.Substring(startLocationOfFootnoteName + referenceLength);
            }
            // The two inserts are added only if at least one footnote reference was found.
            if (footnoteNameMask != null)
            {
                var insertAt = AddressHelper.FindInsertPoint(applied, out LineBreakKind kind, out string leftSpaces);
                // One zero-length insert goes at the point FindInsertPoint reports and one at the
                // end of applied.
                edits.Add(new HyphenEdit(insertAt, 0, Decode("\u001EZ@VP", "å\u0017!\u0004#<Ú\u000C") + footnoteNameMask + Decode("ï", "i¹¾ï`enu\u000B\u0001Áð")));
                edits.Add(new HyphenEdit(applied.Length, 0, Decode("\u0013\u0019N4*<g", "\u0097\u0015&\\")));
            }
            #endregion

            // Second-pass edits are applied to the first-pass result, not to the original text.
            return HyphenEdit.ApplyAll(applied, edits);
        }

        private string MaskMatches(string input)
        {
            // For each MaskPattern match, group 1 is kept and group 2 is replaced by the same
            // number of 'x' characters, so "abc" becomes "xxx". Both groups are wrapped in decoded
            // strings.
            return MaskPattern.Replace(input, match => {
                var masked = match.Groups[2].Value;
                masked = new string('x', masked.Length);
                return Decode("¿", "|O\u000F\né*7ÔÌ1&") + match.Groups[1].Value + Decode("î\u0092", "¾7Àü\u0083YÀ1") + masked + Decode("£", "îKõZ.\u0019´5C(M@ê§cø;U\u009BO");
            });
        }
        #endregion

        #region Line and word helpers
        private bool AtWordEnd(int line)
        {
            // True for the last line or any index past it, or when the next line is empty.
            if (line >= Count - 1) return true;
            return GetLineText(line + 1).Length == 0;
        }

        private bool AtWordStart(int line)
        {
            if (line == 0) return true;
            return GetLineText(line - 1).Length == 0;
        }

        /// <summary>
        /// A null value gives "". start is clamped to the string length, and length -1 means up to
        /// the end. For example, ("hello", 3, 5) clamps end to 5 and returns "lo".
        /// </summary>
        private static string SafeSubstring(string value, int start, int length = -1)
        {
            if (value == null) return "";
            start = Math.Min(start, value.Length);
            int end;
            if (length == -1) end = value.Length;
            else end = Math.Min(start + length, value.Length);
            return value.Substring(start, end - start);
        }

        public string GetSpanText(TextPosition start, TextPosition end, bool clean = false)
        {
            // If either endpoint is TextPosition.Empty, the result is "".
            if (start == TextPosition.Empty || end == TextPosition.Empty) return "";

            if (start.Line == end.Line)
            {
                // On a single line, the column difference is used as the length, and SafeSubstring
                // clamps it to the line.
                var lineText = SafeSubstring(GetLineText(start.Line), start.Column, end.Column - start.Column);
                if (clean) lineText = CleanText(lineText);
                return lineText;
            }

            // Across several lines, the result is the tail of the first line, every middle line
            // whole, and the head of the last line up to end.Column. A decoded separator follows
            // each line except the last.
            var firstLine = GetLineText(start.Line);
            firstLine = SafeSubstring(firstLine, start.Column, -1);

            var lastLine = GetLineText(end.Line);
            lastLine = SafeSubstring(lastLine, 0, end.Column);

            var sb = new System.Text.StringBuilder();
            sb.Append(firstLine + Decode("±", ""));
            for (int line = start.Line + 1; line < end.Line; line++)
                sb.Append(GetLineText(line) + Decode("r", ""));
            sb.Append(lastLine);
            var result = sb.ToString();

            if (clean) result = CleanText(result);
            return result;
        }
        #endregion

        #region FindWordAt
        public string FindWordAt(TextPosition position, out TextPosition wordStart, out TextPosition wordEnd)
        {
            var intl = GetLineText(position.Line);
            var chars = intl.ToCharArray();
            var changed = false;
            // A copy of the line has characters in matched runs and ignorable characters replaced
            // by spaces, so they end words. The replacement is one for one, so columns still match
            // the line.
            WelreLio.TextTools.RunMatcher.CharacterScanner.FindTargetCharacters(intl, (runStart, runLength) => {
                changed = true;
                for (var i = runStart; i < runStart + runLength; i++)
                    chars[i] = ' ';
            });
            for (int i1 = 0; i1 < chars.Length; i1++)
            {
                if (CharClassifier.IsIgnorable(chars[i1]))
                {
                    chars[i1] = ' ';
                    changed = true;
                }
            }
            if (changed)
                intl = new string(chars);

            // If the column is past the line or not on a word character, both out positions equal
            // position and the word is "".
            if (position.Column >= intl.Length || !WelreLio.TextTools.CharKinds.IsWordChar(intl[position.Column]))
            {
                wordStart = wordEnd = position;
                return "";
            }

            // The scan goes left and then right from the column while characters are word
            // characters. For "ab cd" at column 4, start is 3 and end is 4, so wordEnd is column 5
            // and the result is "cd".
            int start = -1;
            for (int i = position.Column; i >= 0; i--)
            {
                if (!WelreLio.TextTools.CharKinds.IsWordChar(intl[i])) break;
                start = i;
            }
            int end = -1;
            for (int i = position.Column; i < intl.Length; i++)
            {
                if (!WelreLio.TextTools.CharKinds.IsWordChar(intl[i])) break;
                end = i;
            }
            wordStart = new TextPosition(position.Line, start);
            wordEnd = new TextPosition(position.Line, end + 1);
            return intl.Substring(start, end - start + 1);
        }
        #endregion

        public bool HasVowelAt(TextPosition position)
        {
            WelreLio.TextTools.CharKinds.GetCharsAround(GetLineText(position.Line), position.Column, out var before, out var after);

            // Only the character before the column is tested, as a plain or accented vowel; after
            // is not used.
            return WelreLio.TextTools.CharKinds.IsVowel(before) || WelreLio.TextTools.CharKinds.IsAccentedVowel(before);
        }

        public bool HasLetterPairAt(TextPosition position)
        {
            WelreLio.TextTools.CharKinds.GetCharsAround(GetLineText(position.Line), position.Column, out var before, out var after);
            return WelreLio.TextTools.CharKinds.IsWordChar(before) && WelreLio.TextTools.CharKinds.IsWordChar(after);
        }

        public bool IsConsonantToVowel(TextPosition position)
        {
            WelreLio.TextTools.CharKinds.GetCharsAround(GetLineText(position.Line), position.Column, out var before, out var after);
            // True where a non-word character comes before the column and a word character comes
            // after it.
            return !WelreLio.TextTools.CharKinds.IsWordChar(before) && WelreLio.TextTools.CharKinds.IsWordChar(after);
        }

        public bool IsVowelToConsonant(TextPosition position)
        {
            WelreLio.TextTools.CharKinds.GetCharsAround(GetLineText(position.Line), position.Column, out var before, out var after);
            // True where a word character comes before the column and a non-word character comes
            // after it.
            return WelreLio.TextTools.CharKinds.IsWordChar(before) && !WelreLio.TextTools.CharKinds.IsWordChar(after);
        }

        void GetSegmentBounds(int lineIndex, out int firstLine, out int lastLine)
        {
            var lines = GetBlockLines(lineIndex,  out firstLine);
            lastLine = firstLine + lines.Count - 1;
        }

        public List<string> GetBlockLines(int lineIndex, out int effectiveStart)
        {
            var returnArr = new List<string>();

            var beforeBlockQuote = new LinkedList<string>();
            effectiveStart = lineIndex;


            // When lineIndex is at or past Count, the result is an empty list and effectiveStart
            // stays at lineIndex.
            if (lineIndex < Count
)
            {
                String current = GetLineText(lineIndex);
                // The line is passed through ExpandLine first when NeedsExpansion says so.
                if (NeedsExpansion(current))
                    current = ExpandLine(current, lineIndex);

                // With JoinPrefixes off, or when the line is blank, the block is just this line.
                if (!JoinPrefixes || AddressHelper.IsBlankLine(current))
                    returnArr.Add(current);
                else
                {
                    int i = lineIndex - 1;
                    bool allPrefixed = true;

                    // The loop walks back to the nearest blank line. Each line is put at the front
                    // with a decoded suffix added, effectiveStart moves to it, and allPrefixed is
                    // cleared if any line lacks the prefix.
                    for (; i >= 0; i--)
                    {
                        var be = GetLineText(i);
                        if (AddressHelper.IsBlankLine(be)) break;
                        if (!be.StartsWith(Decode("çîõü", "±yõ¦çÇ:I\u0095kP\u000F¹"), StringComparison.OrdinalIgnoreCase)) allPrefixed = false;
                        effectiveStart = i;
                        beforeBlockQuote.AddFirst(be + Decode("R", "²Vrö÷p\u0081\u0091á"));
                    }

                    if (allPrefixed)
                        effectiveStart = lineIndex;
                    else returnArr.AddRange(beforeBlockQuote);

                    returnArr.Add(current);

                    // Following lines up to the next blank line are added as they are, unless all
                    // earlier lines had the prefix and the current line starts with the second
                    // decoded prefix.
                    if (!allPrefixed || !current.StartsWith(Decode("HOV]", "^ùx\u0097¸\u0099"), StringComparison.OrdinalIgnoreCase))
                    {
                        i = lineIndex + 1;
                        for (; i < Count; i++)
                        {
                            var be = GetLineText(i);
                            if (AddressHelper.IsBlankLine(be)) break;
                            returnArr.Add(be);
                        }
                    }
                }
            }
            return returnArr;
        }

        public void SplitAtIndex(int lineIndex, out string current, out string before, out string after)
        {
            // Entries are found by their offset from intlEffectiveStart. For example, with start 3
            // and lineIndex 5, before comes from entries 0 and 1 and current is entry 2.
            List<string> lines = GetBlockLines(lineIndex, out var intlEffectiveStart);
            if (lines.Count == 0)
            {
                current = "";
                before = "";
                after = "";
                return;
            }
            var afterBuilder = new System.Text.StringBuilder();
            var beforeBuilder = new System.Text.StringBuilder();

            for (int i = intlEffectiveStart; i < lineIndex; i++)
                beforeBuilder.Append(lines[i - intlEffectiveStart] + Decode("\u009F", ""));

            current = lines[lineIndex - intlEffectiveStart];

            for (int i = lineIndex + 1; i - intlEffectiveStart < lines.Count; i++)
                afterBuilder.Append(Decode("\u001F", "Yù[\u00903¤\u0089ï?óø!\u0011") + lines[i - intlEffectiveStart]);

            before = beforeBuilder.ToString();
            after = afterBuilder.ToString();
        }

        #region ActiveRules, DefaultRules
        public AnnotationEntry[] ActiveRules
        {
            get
            { 
            // Extended picks cropped or extended markup from RenderSettings.CropToContent. Any
            // WrapMode other than Basic or Extended gives null.
            return Style switch
            {
                WrapMode.Basic => AddressHelper.BasicMarkup,
                WrapMode.Extended => RenderSettings.CropToContent ?
                        AddressHelper.CroppedMarkup : AddressHelper.ExtendedMarkup,
                _ => null,
            };
            }
        }

        public AnnotationEntry[] DefaultRules
        {
            get { return AddressHelper.CommonMarkup; }
        }
        #endregion

        #region EmptySpan, LastSpan
        /// <summary>
        /// EmptySpan is always (0, 0). LastSpan is the end of the last line, or (0, 0) when there
        /// are no lines.
        /// </summary>
        private TextPosition EmptySpan => new(0, 0);
        private TextPosition LastSpan
        {
            get
            {
                if (Count == 0) return new(0, 0);
                return new(Count - 1, GetLineText(Count - 1).Length);
            }
        }
        #endregion

        #region GetDefaultOptions
        private TextAlignment GetDefaultOptions(LineBreakKind kind)
        {
            // The kind argument is not read; every call returns TextAlignment.Default.
            return TextAlignment.Default;
        }
        #endregion
    }
}
