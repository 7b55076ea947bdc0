/*
 * Rewrites a single document line by finding start and end marker pairs from a fixed marker list
 * and recording replacement ranges for them, then applies those ranges to the line. A second pass
 * does the same for entities embedded in the rewritten line. It also extracts text between two
 * positions, finds the word under a position and tests the characters on either side of a
 * position. The rest gathers the run of lines that belong to one block. All of these read lines
 * through the same per-index line accessor and are bounded by the shared line count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelreLio.Sys;
using Ixlerio._xx_x___x_x_xxxxxx______;
using SkiaSharp;

namespace Ixlerio.__x__x_xx__xx___x_x__xx
{
    /// <summary>
    /// a class representing a document being shown on a surface
    /// </summary>
    public partial class _xxxxx_x_x_____xx__x_xx
    {
        #region API
        /// <summary>
        /// finds all the top level templated (latex...) ranges in the line
        /// </summary>
        private string _x_________x_xxxx_xx__xx(string line)
        {
            // When this check is true the line is returned untouched and none of the range
            // building below runs.
            if (_xx____x__x_x_x___x_x_x_._xx______x_xx__xxxx___xx(line))
            {
                // no latex in the line...
                return line;
            }

            // we need to strip all the <e>'s...
            line = _xx____x__x_x_x___x_x_x_._xxx_x_____xxx_____x_(line, __xxxxxxxxxx_xxxxxxxx_xx("<e|+", ""));

            // Each record holds an index, a length to replace and replacement text; the type's
            // static apply method later turns the whole list into the rewritten line.
            List<_x____xxx_x_xxx___x_xxxx> templates = new List<_x____xxx_x_xxx___x_xxxx>();

            // Markers are tried in this order, and each one repeatedly until it stops matching.
            // Matches are masked before the next marker runs, so an earlier marker claims its
            // characters first.
            _x__xxx_xx______x_x_xxx[] templateMarkers = new _x__xxx_xx______x_x_xxx[]
            {
                _xx____x__x_x_x___x_x_x_.___xx_____x__x___x__x_xx,
                _xx____x__x_x_x___x_x_x_.__x_x__x_x_xx_x__xx_x_x,
                _xx____x__x_x_x___x_x_x_._xxx___x_x_xxxx_xx__xx_,
                _xx____x__x_x_x___x_x_x_._xxx_xx_xxxxx_xx_xx__x_x,
                _xx____x__x_x_x___x_x_x_._xx__x__x_xx_xx_xxx__xxx
            };

            // i selects the current marker and newSearchIndex is where the next search in s
            // begins.
            int i = 0;
            int newSearchIndex = 0;
            // lastSearchIndex keeps its initial 0, so switching to a new marker restarts the
            // search at the beginning of the line.
            int lastSearchIndex = newSearchIndex;
            // s is the working copy that gets masked, but indexes found in s are applied to line
            // itself, so every change made to s must keep characters at their positions.
            string s = line;

            // we need to mask out strings inside the latex...
            s = _xxxxxxxxx_x__xx_xx_xx_(s);

            while (i < templateMarkers.Length)
            {
                _x__xxx_xx______x_x_xxx templateMarker = templateMarkers[i];

                string markerStartString = templateMarker._xxx_x__x_xx___x_____xx;
                string markerEndString = templateMarker.__xxx___x_xx_____x____xx;

                // On success ix is the start marker's index, x is the end marker's index and
                // requiresEndMarker says whether an end marker is part of the match; the three
                // marker properties steer that search.
                if (_xx____x__x_x_x___x_x_x_.__xx_xxxxxxxx_xx_xxx_x(s, markerStartString, markerEndString, newSearchIndex,
                    templateMarker.____xx_xx__xx_x___xx_x_x, templateMarker._x_____xxxxx__x_____x__x, templateMarker.__x__xx___x_x______xxx__, out int ix, out int x, out bool requiresEndMarker))
                {
                    // With an empty end string, the end record below replaces nothing at x, and
                    // the end-masking loop appends nothing.
                    if (!requiresEndMarker)
                    {
                        // wants to 'eat' the rest of the line on it's own...
                        markerEndString = "";
                    }

                    // Markers are compared by reference against the shared marker instances, and
                    // each branch adds one record over the start marker and one over the end
                    // marker.
                    if (templateMarker == _xx____x__x_x_x___x_x_x_._xxx___x_x_xxxx_xx__xx_)
                    {
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(ix, markerStartString.Length, __xxxxxxxxxx_xxxxxxxx_xx("o)_", "")));
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(x, markerEndString.Length, __xxxxxxxxxx_xxxxxxxx_xx("ª²×\u0095", "")));
                    }
                    else if (templateMarker == _xx____x__x_x_x___x_x_x_.___xx_____x__x___x__x_xx)
                    {
                        // {{x}} style...
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(ix, markerStartString.Length, __xxxxxxxxxx_xxxxxxxx_xx("Ò\u0086\u0089f5", "")));
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(x, markerEndString.Length, __xxxxxxxxxx_xxxxxxxx_xx("¹£àïÃ\u0096", "·Dß©³}ûx")));
                    }
                    else if (templateMarker == _xx____x__x_x_x___x_x_x_.__x_x__x_x_xx_x__xx_x_x)
                    {
                        // \x...\x style...
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(ix, markerStartString.Length, __xxxxxxxxxx_xxxxxxxx_xx("s%(\u0014U", "à/à^\u001A-²ìfhÐ")));
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(x, markerEndString.Length, __xxxxxxxxxx_xxxxxxxx_xx("¡\u008BØÇÉþ", "°àT·ÊN8\u0096a")));
                    }
                    else if (templateMarker == _xx____x__x_x_x___x_x_x_._xxx_xx_xxxxx_xx_xx__x_x)
                    {
                        // //...//..// style...
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(ix, markerStartString.Length, __xxxxxxxxxx_xxxxxxxx_xx("Ó\u0083Ã", "")));
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(x, markerEndString.Length, __xxxxxxxxxx_xxxxxxxx_xx("nv\u0015Y", "Æâr6\u008FµÌ\u000C")));
                    }
                    else if (templateMarker == _xx____x__x_x_x___x_x_x_._xx__x__x_xx_xx_xxx__xxx)
                    {
                        // <!-- -->...<!-- -->...<!-- -->  style...
                        int j = ix + markerStartString.Length; // index into latex portion of text...
                        // The entity lookup runs only on the text between the markers, so enX is
                        // relative to j. For example, with ix 5 and a 4-character start, j is 9,
                        // and an enX of 2 places the entity at 11 in s.
                        string entity = _xx____x__x_x_x___x_x_x_._x__xxxxx__x___xxx_xx_(s.Substring(j, x - j), out int enX, out int enLength);
                        // If no entity is found, entity stays null, and the concatenation in the
                        // start record treats it as empty text.
                        if (entity != null)
                        {
                            // get rid of the <!- and the -->
                            entity = __xxxxxxxxxx_xxxxxxxx_xx("d", "") + entity.Substring(2, entity.Length - 4);

                            // entity portion...
                            templates.Add(new _x____xxx_x_xxx___x_xxxx(j + enX, enLength, ""));

                            // but we need to mask out the entity names themselves so we don't catch them in the LatexEntity text!
                            string sa = s.Substring(0, j + enX);
                            // The blank has exactly enLength characters, so the length of s and
                            // every later index are unchanged.
                            string sb = new string(_xx____x__x_x_x___x_x_x_.__x__x_xxx_xx_xx__xx___[0], enLength);
                            string sc = s.Substring(j + enX + enLength);
                            s = sa + sb + sc; // mask it out...
                        }

                        // start template marker...
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(ix, markerStartString.Length, __xxxxxxxxxx_xxxxxxxx_xx("&RXNX", "'(º\u0010\u0002") + entity + __xxxxxxxxxx_xxxxxxxx_xx("\u009E", "ügtÇ\u0001W")));

                        // end template marker...
                        templates.Add(new _x____xxx_x_xxx___x_xxxx(x, markerEndString.Length, __xxxxxxxxxx_xxxxxxxx_xx(">&cg\u007FK\u0012", "")));
                    }

                    // the searching moves to the end of the end...
                    if (markerStartString == markerEndString)
                    {
                        // same marker, so move past only one of them (so we find the other marker again)...
                        newSearchIndex = x + 1;
                    }
                    else
                    {
                        // different markers...
                        newSearchIndex = (ix + markerStartString.Length);
                    }

                    // mask out the string inside...
                    StringBuilder maskedString = new StringBuilder();

                    // the unmasked start...
                    maskedString.Append(s.Substring(0, ix));

                    // mask the start...
                    for (int c = 0; c < markerStartString.Length; c++)
                    {
                        // One mask value is appended per start-marker character, so the marker can
                        // no longer match in later searches.
                        maskedString.Append(_xx____x__x_x_x___x_x_x_.__x__x_xxx_xx_xx__xx___);
                    }

                    // leave the rest of the string unmasked between the ends...
                    int unmaskedLengthInBetween = x - (ix + markerStartString.Length);
                    // The content between the markers is copied unmasked, so later searches can
                    // still match markers nested inside it. For example, with ix 4, a 2-character
                    // start and x 10, four characters are copied from index 6.
                    maskedString.Append(s.Substring(ix + markerStartString.Length, unmaskedLengthInBetween));

                    // mask the end...
                    for (int c = 0; c < markerEndString.Length; c++)
                    {
                        maskedString.Append(_xx____x__x_x_x___x_x_x_.__x__x_xxx_xx_xx__xx___);
                    }

                    // the unmasked end...
                    maskedString.Append(s.Substring(x + markerEndString.Length));

                    // The masked copy replaces s, so the next search for the same marker moves on
                    // to a later pair.
                    s = maskedString.ToString(); // mask out the block...
                }
                else
                {
                    // go to the next marker...
                    i += 1;
                    // A marker that no longer matches advances i, and the loop ends once every
                    // marker has been tried this way.
                    newSearchIndex = lastSearchIndex; // start searching in the same line again...
                }
            }

            // The first-pass records are applied to the original line, not to the masked copy. The
            // list is then cleared and reused for the entity pass, whose indexes refer to s2.
            string s2 = _x____xxx_x_xxx___x_xxxx.___xxx___x____xxxx___x_(line, templates);
            string masked = s2;
            templates.Clear();

            // we also need to visit the invisible entities and callouts...
            string name = null;
            string found;
            // Each found entity is blanked in masked right away, so the lookup moves to the next
            // one and the loop stops when none remain.
            while ((found = _xx____x__x_x_x___x_x_x_._x__xxxxx__x___xxx_xx_(masked, out int entityIndex, out int entityLength)) != null)
            {
                // Only the first entity found supplies the name used in the wrapping records
                // below.
                if (name == null)
                    name = __xxxxxxxxxx_xxxxxxxx_xx("\u0005", "") + found.Substring(2, found.Length - 4); // get rid of the <!- and the -->

                // An empty replacement removes the entity text from the final output.
                templates.Add(new _x____xxx_x_xxx___x_xxxx(entityIndex, entityLength, "")); // we don't want to do any work on entities we return (they could clobber code such as <thing> <!-- x --> <!-- value -->)
                // Blanking with the same length keeps later entity indexes aligned with s2.
                masked = masked.Substring(0, entityIndex) + new string(_xx____x__x_x_x___x_x_x_.__x__x_xxx_xx_xx__xx___[0], entityLength) + masked.Substring(entityIndex + entityLength); // blank is faster here...
            }

            // When any entity was found, two zero-length insertions wrap the content: one at the
            // index from the lookup on s2 and one at the very end of s2.
            if (name != null)
            {
                int entityIndex2 = _xx____x__x_x_x___x_x_x_.__x__xx_x__xx_x__x__x_x_(s2, out _x__xx__xxx___x_xx__xx_x entity2, out string name2);

                templates.Add(new _x____xxx_x_xxx___x_xxxx(entityIndex2, 0, __xxxxxxxxxx_xxxxxxxx_xx("ù¿£»\u008F", "") + name + __xxxxxxxxxx_xxxxxxxx_xx("I", "s¥±¬ì\u008Fµ")));
                templates.Add(new _x____xxx_x_xxx___x_xxxx(s2.Length, 0, __xxxxxxxxxx_xxxxxxxx_xx("8$aiAI\u0010", "BÇ\u009E[\u0081ÓÔ"))); // so...  the command can 'sit 'inside' the line...
            }

            // The entity pass is applied to s2, giving the final form of the line.
            return _x____xxx_x_xxx___x_xxxx.___xxx___x____xxxx___x_(s2, templates);
        }

        /// <summary>
        /// masks out the "content" of latex strings...
        /// </summary>
        private string _xxxxxxxxx_x__xx_xx_xx_(string text)
        {
            // For each regex match, group 1 is kept and group 2 is replaced by the same number of
            // 'x' characters, wrapped in helper strings. For example, a group 2 of "a b" becomes
            // "xxx".
            return __x_x__x_xxx_xx__x_x_x_x.Replace(text, match =>
            {
                string s = match.Groups[2].Value;
                s = new string('x', s.Length);
                return __xxxxxxxxxx_xxxxxxxx_xx("A", "") + $"{match.Groups[1]}" + __xxxxxxxxxx_xxxxxxxx_xx("gi", "Ñ=\u0099\u0091/SüXêï(") + s + __xxxxxxxxxx_xxxxxxxx_xx("\u0080", "\u008FR¥\"\u008D([l");
            });
        }
        #endregion

        #region Implementation
        /// <summary>
        /// checks whether the delta is at the last lines of the doc...
        /// </summary>
        private bool _xxxxx_xx___x______x__xx(int lineIndex)
        {
            // Any index at or past the last line counts as true; otherwise the result is true only
            // when the next line is empty.
            if (lineIndex >= ___x__xx__x__x__x__x__x - 1)
            {
                return true;
            }
            else
            {
                return _x__xx_x_xx_x_____xxx_x(lineIndex + 1).Length == 0;
            }
        }

        private bool _xxx__x_____x___x_xxx__(int lineIndex)
        {
            if (lineIndex == 0)
            {
                return true;
            }
            else
            {
                return _x__xx_x_xx_x_____xxx_x(lineIndex - 1).Length == 0;
            }
        }

        /// <summary>
        /// Substring that clamps instead of throwing. A null text gives "", start is cut to the
        /// text length and a length of -1 means to the end. For example, "hello" with start 3 and
        /// length 10 gives an end of min(13,5)=5, so "lo". A negative start still throws.
        /// </summary>
        private static string _x__xxxxx____xxx_xx_x___(string text, int start, int length = -1)
        {
            if (text == null) return "";
            start = Math.Min(start, text.Length);
            int delta;
            if (length == -1)
            {
                // infinite...
                delta = text.Length;
            }
            else
            {
                delta = Math.Min(start + length, text.Length);
            }
            return text.Substring(start, delta - start);
        }

        /// <summary>
        /// returns the code for a given range
        /// </summary>
        public string _xx___x_______x____x__(_xxxx__xxxx_x_xxx_xxx___ start, _xxxx__xxxx_x_xxx_xxx___ end, bool tabsToSpaces = false)
        {
            // If either end is the sentinel position, the result is empty.
            if (start == _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_ || end == _xxxx__xxxx_x_xxx_xxx___._xxxxx_x__xx_x_xx_xx_xx_)
                return "";
            // On a single line, the result is the slice from the start column whose length is the
            // column difference.
            if (start._x_____x_xxxxxxxxx____xx == end._x_____x_xxxxxxxxx____xx)
            {
                string code = _x__xxxxx____xxx_xx_x___(_x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx), start._x_x_xxx__xx__xx___x____, end._x_x_xxx__xx__xx___x____ - start._x_x_xxx__xx__xx___x____);
                if (tabsToSpaces)
                    code = __xxx_xx___x__xxxx_xx__x(code); // tabs to spaces
                return code;
            }
            else
            {
                // clip off the beginning of the range on the beginning line...
                string firstLine = _x__xx_x_xx_x_____xxx_x(start._x_____x_xxxxxxxxx____xx);
                // The first line keeps everything from the start column onward.
                firstLine = _x__xxxxx____xxx_xx_x___(firstLine, start._x_x_xxx__xx__xx___x____, -1);

                // clip off the end of the range on the end line...
                string lastLine = _x__xx_x_xx_x_____xxx_x(end._x_____x_xxxxxxxxx____xx);
                // The last line keeps its characters from column 0 up to, but not including, the
                // end column.
                lastLine = _x__xxxxx____xxx_xx_x___(lastLine, 0, end._x_x_xxx__xx__xx___x____);

                StringBuilder sb = new StringBuilder();
                // Each line except the last is followed by a separator string from the helper, and
                // full lines strictly between the two lines are added whole.
                sb.Append(firstLine + __xxxxxxxxxx_xxxxxxxx_xx("\u0003", ""));

                for (int lineIndex = start._x_____x_xxxxxxxxx____xx + 1; lineIndex < end._x_____x_xxxxxxxxx____xx; lineIndex++)
                {
                    sb.Append(_x__xx_x_xx_x_____xxx_x(lineIndex) + __xxxxxxxxxx_xxxxxxxx_xx("H", "K3Wl\u0095\u0097§Ö"));
                }

                sb.Append(lastLine);

                string code = sb.ToString();

                if (tabsToSpaces)
                    code = __xxx_xx___x__xxxx_xx__x(code); // tabs to spaces

                return code;
            }
        }

        /// <summary>
        /// gets the word at a given position
        /// </summary>
        public string _x_x____x__x_xx_xx__x_(_xxxx__xxxx_x_xxx_xxx___ position, out _xxxx__xxxx_x_xxx_xxx___ wordStart, out _xxxx__xxxx_x_xxx_xxx___ wordEnd)
        {
            // The word is searched in a copy of the line in which callback-reported ranges and
            // characters matched by the test below are replaced by spaces, so the line keeps its
            // length.
            string line = _x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx);
            char[] chars = line.ToCharArray();
            bool changed = false;

            // The callback blanks each reported range in chars with spaces.
            WelreLio.___xx______x___xx_xxx_x_.____x_xx_xx____x_______._x_xxxx_x_xxx_xxxx_xx_x_.___x__xx___x__xxxxx__xxx(line,
                (foundStart, foundLength) =>
                {
                    // make a copy of the string where latex code is stripped out so we don't compute the string parts...
                    changed = true;
                    for (int k = foundStart; k < foundStart + foundLength; k++)
                        chars[k] = ' ';
                });

            for (int i = 0; i < chars.Length; i++)
            {
                if (_xxxx__xxx______x___x._xx_x_x_____x_xxx____xx(chars[i]))
                {
                    chars[i] = ' ';
                    changed = true;
                }
            }

            // The line is rebuilt only if some character was blanked.
            if (changed)
            {
                line = new string(chars);
            }

            // A column past the end, or a column whose character fails the word test, gives an
            // empty word with both out positions set to the input position.
            if (position._x_x_xxx__xx__xx___x____ >= line.Length ||
                !WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(line[position._x_x_xxx__xx__xx___x____]))
            {
                wordStart = wordEnd = position;
                return "";
            }

            int startIndex = -1;
            // Scans left while the test holds; the position itself passes, so startIndex ends at
            // least at that column.
            for (int i = position._x_x_xxx__xx__xx___x____; i >= 0; i--)
            {
                if (!WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(line[i])) break;
                startIndex = i;
            }

            int endIndex = -1;
            // Scans right the same way. For example, in "ab cd" at column 4 the scans give start 3
            // and end 4, so the word is "cd" and wordEnd is at column 5.
            for (int i = position._x_x_xxx__xx__xx___x____; i < line.Length; i++)
            {
                if (!WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(line[i])) break;
                endIndex = i;
            }

            wordStart = new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, startIndex);
            wordEnd = new _xxxx__xxxx_x_xxx_xxx___(position._x_____x_xxxxxxxxx____xx, endIndex + 1);
            // The word comes from the blanked copy, not from the raw line.
            return line.Substring(startIndex,
                endIndex - startIndex + 1);
        }

        /// <summary>
        /// determines whether this is a valid brace pair
        /// </summary>
        public bool ___x_x_xxxx___x___xx_(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            // The helper yields the characters a and b around the column; only a is tested,
            // against two character tests.
            WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._xxxx___xxxx_xxx____xxx_(_x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_x_xxx__xx__xx___x____, out char a, out char b);
            return WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._xx__x_x__xx__x_x______x(a) || WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x_____xxxx_x__x_x__xx_(a);
        }

        public bool ___xx__x_xx_x__x____xx_(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._xxxx___xxxx_xxx____xxx_(_x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_x_xxx__xx__xx___x____, out char a, out char b);
            // Both a and b must pass the same character test that the word lookup uses.
            return WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(a) && WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(b);
        }

        public bool __xx_xxx__x__xx__x_x_xx(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._xxxx___xxxx_xxx____xxx_(_x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_x_xxx__xx__xx___x____, out char a, out char b);
            // True where a fails that test and b passes it.
            return WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(a) == false && WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(b);
        }

        public bool _xx_x_x_____x____x__xxxx(_xxxx__xxxx_x_xxx_xxx___ position)
        {
            WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._xxxx___xxxx_xxx____xxx_(_x__xx_x_xx_x_____xxx_x(position._x_____x_xxxxxxxxx____xx), position._x_x_xxx__xx__xx___x____, out char a, out char b);
            // The reverse case: a passes the test and b fails it.
            return WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(a) == true && WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__._x___x_____x_xxxxxx__x_(b) == false;
        }

        private void _xx_xx___x__xx_____x_xx_(int lineIndex, out int firstLineIndex, out int lastLineIndex)
        {
            List<string> lines = _x__________x_xx_x_x_x_x(lineIndex, out firstLineIndex);
            // If the gathered list is empty, lastLineIndex comes out one less than firstLineIndex.
            lastLineIndex = firstLineIndex + lines.Count - 1;
        }

        /// <summary>
        /// Out-of-range indexes return an empty list with firstLineIndex equal to lineIndex.
        /// Otherwise the line, possibly preceded and followed by neighbouring lines, is returned
        /// along with the index of the first returned line.
        /// </summary>
        public List<string> _x__________x_xx_x_x_x_x(int lineIndex, out int firstLineIndex)
        {
            List<string> val = new List<string>();

            LinkedList<string> tempList = new LinkedList<string>();

            firstLineIndex = lineIndex;

            if (lineIndex < ___x__xx__x__x__x__x__x)
            {
                string str = _x__xx_x_xx_x_____xxx_x(lineIndex);
                // Table lines are swapped for their root line before any further checks.
                if (________xx_xx_xxxx___x_(str))
                {
                    // always return the root if it is a table...
                    str = __x__x__x__xxxxx__x__x(str, lineIndex);
                }
                // With the flag off, or on a root line, only this one line is returned.
                if (!_x_x_xx_x_____xxx_____xx ||
                    _xx____x__x_x_x___x_x_x_._x___xxxx___xx____x_x(str)) // ignore latex root lines (so we can work on pseudo-latex lines normally!)
                {
                    val.Add(str);
                }
                else
                {
                    int i = lineIndex - 1;
                    bool allRelated = true;
                    for (; i >= 0; i--)
                    {
                        string str2 = _x__xx_x_xx_x_____xxx_x(i);
                        if (_xx____x__x_x_x___x_x_x_._x___xxxx___xx____x_x(str2)) break;
                        if (!str2.StartsWith(__xxxxxxxxxx_xxxxxxxx_xx("àçîõ", ";\u0099a\u008AÙ«K;Ï"), StringComparison.OrdinalIgnoreCase))
                        {
                            allRelated = false;
                        }
                        firstLineIndex = i;
                        tempList.AddFirst(str2 + __xxxxxxxxxx_xxxxxxxx_xx("Ø", "xì\r\u0086Ö=\u0081"));
                    }
                    // If every earlier line had the prefix, including when there were none, they
                    // are dropped and the block starts at lineIndex.
                    if (allRelated)
                    {
                        firstLineIndex = lineIndex;
                    }
                    else
                    {
                        val.AddRange(tempList);
                    }
                    val.Add(str);
                    // Lines after this one are added up to the next root line, except when all
                    // earlier lines were related and this line starts with the second prefix.
                    if (!allRelated || !str.StartsWith(__xxxxxxxxxx_xxxxxxxx_xx("&-4;", ""), StringComparison.OrdinalIgnoreCase))
                    {
                        // build up a 'matching' invisible text range...
                        i = lineIndex + 1;
                        for (; i < ___x__xx__x__x__x__x__x; i++)
                        {
                            string str3 = _x__xx_x_xx_x_____xxx_x(i);
                            if (_xx____x__x_x_x___x_x_x_._x___xxxx___xx____x_x(str3))
                                break;
                            val.Add(str3);
                        }
                    }
                }
            }
            return val;
        }

        public void _x_x__x_xx_xxxx_x_xxxx_x(int lineIndex, out string line, out string before, out string after)
        {
            // relativeOffset is the document index of lines[0], so document index i maps to
            // lines[i - relativeOffset].
            List<string> lines = _x__________x_xx_x_x_x_x(lineIndex, out int relativeOffset);
            // An empty list only happens for an index past the last line; all outputs are then
            // empty.
            if (lines.Count == 0)
            {
                // we're hosed...
                line = "";
                before = after = "";
                return;
            }

            StringBuilder sb = new StringBuilder();
            StringBuilder sb2 = new StringBuilder();

            for (int i = relativeOffset; i < lineIndex; i++)
            {
                // Earlier lines are joined with a helper separator after each one, on top of the
                // suffix they already got while being gathered.
                sb2.Append(lines[i - relativeOffset] + __xxxxxxxxxx_xxxxxxxx_xx("÷", ""));
            }

            line = lines[lineIndex - relativeOffset];

            for (int i = lineIndex + 1; i - relativeOffset < lines.Count; i++)
                // note the offset that can be applied...
            {
                // Later lines each get a helper separator before them; the loop stops when i -
                // relativeOffset reaches the list count.
                sb.Append(__xxxxxxxxxx_xxxxxxxx_xx("^", "9p\u001D·") + lines[i - relativeOffset]);
            }

            before = sb2.ToString();
            after = sb.ToString();
        }

        public _x__xxx_xx______x_x_xxx[] _xx_x_x_x_xx_x_____x__x_
        {
            get
            {
                // The current undo command picks the marker set: one set for the first command,
                // one of two sets for the second command depending on a static flag, and null for
                // anything else.
                _x_x__x_xxxxx_xxxxx_x__x undoCommand = _xxxxx_x_xxx__xxx_x_x;

                if (undoCommand == _x_x__x_xxxxx_xxxxx_x__x._x__xxx_xxx__xx_x___x_x_)
                    return _xx____x__x_x_x___x_x_x_.________xx__xx_x_xxx_xx;
                if (undoCommand == _x_x__x_xxxxx_xxxxx_x__x._xx_x______x_x_xx_xx_x_x)
                {
                    if (_x_x_x__xxxxxxx_xx_xxx__._xx_x_x_x_x_x__x___xx)
                        return _xx____x__x_x_x___x_x_x_._x___xxxx__x_x_x_x_x_x;
                    return _xx____x__x_x_x___x_x_x_._xx__x_xxx_x___xxxxx__;
                }
                return null;
            }
        }

        public _x__xxx_xx______x_x_xxx[] ____x_xxxxx___x_xx_xx__
        {
            get
            {
                // Returns the same shared marker array on every call.
                return _xx____x__x_x_x___x_x_x_._x_x_x__xx_x_xx_xx__x___;
            }
        }

        private _xxxx__xxxx_x_xxx_xxx___ __x____xx_x_x__xx_
        {
            get
            {
                return new _xxxx__xxxx_x_xxx_xxx___(0, 0);
            }
        }

        private _xxxx__xxxx_x_xxx_xxx___ _xxx_xx_____xx___xx_x___
        {
            get
            {
                // Position just past the last character of the last line, or (0,0) when the
                // document has no lines.
                if (___x__xx__x__x__x__x__x == 0) return new _xxxx__xxxx_x_xxx_xxx___(0, 0);
                return new _xxxx__xxxx_x_xxx_xxx___(___x__xx__x__x__x__x__x - 1, _x__xx_x_xx_x_____xxx_x(___x__xx__x__x__x__x__x - 1).Length);
            }
        }

        private _x__xxxxxx___xxxx___xxxx _xxxxxxx_x___x__xx__xxxx(_x__xx__xxx___x_xx__xx_x element)
        {
            // Returns the default value whatever element is passed.
            return _x__xxxxxx___xxxx___xxxx.Default;
        }

        #endregion
    }
}
