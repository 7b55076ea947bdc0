/*
 * Turns typed input, edits, bitmaps and pasted text into changes on the sheet's text, working
 * through the shared `_xxx___xxxxxxx_____xx_` store. `___xx_x__x___xxxx_xxx__` looks at the text
 * before the range start and picks a replacement string for the typed input. When the range meets
 * the check at its two ends, it rebuilds that line through a nested organizer instead.
 * `__xx_xx_____xx_xxxxx_xxx` replaces text between two positions with the smallest delete and
 * insert. The bitmap and paste methods build text and send it either to `___xxx____x___xx___xxx_x`
 * or, as parsed items, to `_______x_xxxxxx__`.
 */
namespace Ixlerio.______x_xx____xxx_xx_x_ {
    using Ixlerio._____x__xx___x_x_x____;
    using Ixlerio.______x__xx___xxx_x_____;
    using Ixlerio.______x__xx___xxx______;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SkiaSharp;
    using System.IO;

    /// <summary>
    /// Represents a Ixlerio sheet.
    /// </summary>
    public partial class _xxxxx__________x_xxxxxx : IIxlerioSheet, System.IDisposable {

        /// <summary>
        /// Returns the replacement for `input`, or null when nothing applies. It can also return
        /// the unchanged `linePrefix` when the store's mode is off or the start line fails the
        /// check. `changed` and `recomposed` become true only on the organizer path.
        /// </summary>
        internal string ___xx_x__x___xxxx_xxx__(
            string input,
            global::Ixlerio.______x__xx___xxx______._xxxxx__x___xxx_x____x_ range,
            out bool changed,
            out bool recomposed) {
            string convertedLine;
            // Takes the string that the store returns for the start position's
            // `__xxx_x_xxx_xxx_x_____xx` and keeps its first `__xx____x___x___x_xx_xx` characters,
            // which is the text before the start column. Substring throws if that count is longer
            // than the string.
            string linePrefix = _xxx___xxxxxxx_____xx_.__x_x__xx_xxxxxxx__xxx(range.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx)
                .Substring(0, range.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx);

            // Both out flags must be set before the early returns below, so they start false.
            changed = false;
            recomposed = false;

            // Null is the default answer. It tells the caller that this input has no special
            // meaning after this prefix.
            string result = null;
            if (!_xxx___xxxxxxx_____xx_.__xxxx___xxxxx__x_xx____ || _xxx___xxxxxxx_____xx_._xxx_______xx__x_x_xxxxx(range.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx)) {
                return linePrefix;
            }
            if (_xxx___xxxxxxx_____xx_.____x__xxx_xx_____x__x_(range.__x_xxxxx___xx__xxx__x, range.__xxx_x_x_xx_x_x_xx_x__x)) {
                int lineOffset;
                string removedText;
                // Gets the whole line around the range start. `lineOffset` is the store offset
                // where `lineText` begins, and `removedText` is text the store reports as taken
                // out of it.
                string lineText = _xxx___xxxxxxx_____xx_._______xx_x_xx__x_x__xxx(
                    range.__x_xxxxx___xx__xxx__x, true, out lineOffset, out removedText);

                // Turns store offsets into indices inside `lineText`. For example, with
                // `lineOffset` 10, a start at 14 and an end at 20, the indices are 4 and 10.
                int startInLine = range.__x_xxxxx___xx__xxx__x.__xx____x___x___x_xx_xx - lineOffset;
                int endInLine = range.__xxx_x_x_xx_x_x_xx_x__x.__xx____x___x___x_xx_xx - lineOffset;
                // The end marker goes in first so the start index still points at the same
                // character. Inserting at 4 first would push the end index of 10 right by the
                // marker length.
                string markedLine = lineText
                    .Insert(endInLine, global::Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__.___xxxxxxx__x_x__xx_x__x)
                    .Insert(startInLine, global::Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__.__x_xx_x_xx_x_x___x__xx_)
                    .Replace(removedText, "");

                // Stays null unless the delegate gets a replacement from the organizer. The check
                // after the call reads it as the success signal.
                convertedLine = null;
                // Runs the marked line through an organizer and hands it to the delegate. The
                // delegate copies this sheet's `__xxx_xxxxx__x__xxx__x` flag onto it, so the
                // nested pass sees the same mode.
                _xx_x_xxx__x___x_xxxx_x.____xxxx___x_x__x__xx__x(markedLine, true, delegate (IIxlerioOrganizer organizer) {
                    organizer.__xxx_xxxxx__x__xxx__x = __xx__xx_xxxxxx_x__xx_.__xxx_xxxxx__x__xxx__x;

                    string innerPrefix;
                    bool innerChanged, innerRecomposed;
                    // Asks the organizer for its own answer to the same input, using the range the
                    // markers produced.
                    innerPrefix = organizer.__xxx__xxx___xx_x_xx_x(input, organizer.__xxx___x___xx_x___xxx_, out innerChanged, out innerRecomposed);
                    if (innerPrefix != null) {
                        // Writes the organizer's answer over its start line, from column 0 up to
                        // its range start. The text read back below then contains the result.
                        organizer.______xxxxxxxxxxx___x_x_ (
                            innerPrefix,
                            new global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_(organizer.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x.__xxx_x_xxx_xxx_x_____xx, 0),
                            organizer.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x,
                            out innerRecomposed, false);

                        global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ rangeStart, rangeEnd;
                        // Finds the bounds around the organizer's current position. Only
                        // `rangeStart` is used, as the start of the text to copy out.
                        organizer._x___x____x_xx__xx_xxx_x.____xx___x_x_x_____x__xx(organizer._x___x____x_xx__xx_xxx_x._xxxxx__x_x_xx_xx_, true, out rangeStart, out rangeEnd);

                        convertedLine = organizer._x___x____x_xx__xx_xxx_x.____x_x____xx_xx_xxxx__x(rangeStart, organizer.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, false);
                    }
                });

                if (convertedLine != null) {
                    // Swaps a fixed sequence in the converted text for a shared constant before it
                    // goes back into this sheet.
                    convertedLine = convertedLine.Replace(_x_x_xx__x_x___xx__x_xx_("å", "®ã\u008DÏËÛÔ"), global::Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xx_xxxxxxx_x_x___x_xx);
                    // Cuts `linePrefix` at `lineOffset` and appends the converted line. For
                    // example, with prefix "abcd" and offset 2 the result is "ab" plus the
                    // converted line. Remove throws if the offset is past the prefix length.
                    result = linePrefix.Remove(lineOffset);
                    result = result.Insert(lineOffset, convertedLine);
                    changed = true;
                    recomposed = true;
                }
                // Null here means the organizer gave no answer, and both flags stay false.
                return result;
            }

            // With the flag on, four fixed inputs are recognised. With it off, only the input in
            // the else branch below is.
            if (__xx__xx_xxxxxx_x__xx_.__xxx_xxxxx__x__xxx__x) {
                if (input == _x_x_xx__x_x___xx__x_xx_("M", "ncÒÈ$¦ðü\n")) {
                    // Only exact matches on the escaped markers count: backslash-star,
                    // backslash-minus, backslash-plus, backslash-greater, and one to six
                    // backslash-hash pairs, each followed by a space. Any other prefix leaves
                    // `result` null before the list check.
                    switch (linePrefix) {
                        case "\\* ":
                            result = _x_x_xx__x_x___xx__x_xx_("¬\u00AD", "NÉ÷vmA");
                            break;
                        case "\\- ":
                            result = _x_x_xx__x_x___xx__x_xx_("Ö#", ".í:¥v¬ío");
                            break;
                        case "\\+ ":
                            result = _x_x_xx__x_x___xx__x_xx_("GS", "$¹.`kÊµ\u009C");
                            break;
                        case "\\# ":
                            result = _x_x_xx__x_x___xx__x_xx_("\u008D\u0095", "");
                            break;
                        case "\\> ":
                            result = _x_x_xx__x_x___xx__x_xx_("ÙÎ", "");
                            break;
                        case "\\#\\# ":
                            result = _x_x_xx__x_x___xx__x_xx_("\u009Dæì", "D\",,Vû ¯");
                            break;
                        case "\\#\\#\\# ":
                            result = _x_x_xx__x_x___xx__x_xx_("çèñù", "µ\u0083Ë¿t¿\u008D");
                            break;
                        case "\\#\\#\\#\\# ":
                            result = _x_x_xx__x_x___xx__x_xx_("ÍÖß'+", "~\u0005Ô\u0096Û");
                            break;
                        case "\\#\\#\\#\\#\\# ":
                            result = _x_x_xx__x_x___xx__x_xx_("", "ê¶ªßzL\u009F");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ":
                            result = _x_x_xx__x_x___xx__x_xx_("ÓÔÝ%.7;", "î¾\u009B§hh");
                            break;
                    }

                    // If the prefix ends with a fixed string, its last three characters are
                    // replaced with another fixed string. The prefix is then parsed as a numbered
                    // list item.
                    if (linePrefix.EndsWith(_x_x_xx__x_x___xx__x_xx_("M6?", ""))) {
                        linePrefix = linePrefix.Remove(linePrefix.Length - 3) + _x_x_xx__x_x___xx__x_xx_("\u0080\u0095", "");

                        __x__x_xxx____x___xxxx_ listKind;
                        int number;
                        string marker;
                        _xxx_____x_xxxxx___xxx_x block;

                        // Gets the list kind at the current range, so the numbered rewrite can be
                        // skipped inside BulletOrdered lists.
                        listKind = _xxx___xxxxxxx_____xx_
                            ._xxxxx_x_x___xxxxx_x_xx_(__xx__xx_xxxxxx_x__xx_.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x, __xx__xx_xxxxxx_x__xx_.__xxx___x___xx_x___xxx_.__xxx_x_x_xx_x_x_xx_x__x, out block, false);

                        int level;
                        int indent;

                        // The rewrite needs both a successful parse and a list kind that is not
                        // BulletOrdered. The result is the parsed marker, then the number, then a
                        // fixed suffix. For example, number 3 gives marker + "3" + suffix.
                        if (global::Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__.___xx_xxx_x_x_x__xxx_x(linePrefix, out level, out number, out indent, out marker) && listKind != __x__x_xxx____x___xxxx_.BulletOrdered) {
                            result = string.Format("{0}{1}", marker, number) + _x_x_xx__x_x___xx__x_xx_("ng", "");
                        }
                    }

                }
                else if (input == _x_x_xx__x_x___xx__x_xx_("\u0006<", "_-di®\r@\u00A0")) {
                    // Two groups of fixed prefixes map to two different results. A prefix outside
                    // both groups gives null.
                    if (linePrefix == _x_x_xx__x_x___xx__x_xx_("", "\u0001t\n±1\u0088V") || linePrefix == _x_x_xx__x_x___xx__x_xx_(";5U Þ", "¿ºõöïJ\u0086í»ñ\u0092") || linePrefix == _x_x_xx__x_x___xx__x_xx_("+NB\0{s", "µ¥WXs\u0093ÑÇ\u007F×") || linePrefix == _x_x_xx__x_x___xx__x_xx_("", "") || linePrefix == _x_x_xx__x_x___xx__x_xx_("ñïç\u009F", ";¥\u0017µù¯ÉÕ") || linePrefix == _x_x_xx__x_x___xx__x_xx_("YÜÜÒÈ", "")) {
                        result = _x_x_xx__x_x___xx__x_xx_("%/", "h\u0098+Û\u0092");
                    }
                    else if (linePrefix == _x_x_xx__x_x___xx__x_xx_("", "#&F6=\u0013kÎ|ã\u0013è") || linePrefix == _x_x_xx__x_x___xx__x_xx_("\u0003=\u0015(&", "Yý\u009Eiâ\u0014ðÛ") || linePrefix == _x_x_xx__x_x___xx__x_xx_("", "ú²ÌD\u008BÑõ2Õg|")) {
                        result = _x_x_xx__x_x___xx__x_xx_("ýý", "");
                    }
                }
                else if (input == _x_x_xx__x_x___xx__x_xx_("¹Á", "\u0083d#ÚQ¶J8")) {
                    // Any prefix in this fixed set gives the same single result.
                    if (linePrefix == _x_x_xx__x_x___xx__x_xx_("\u0017\u007FtM", "FÆÆw") || linePrefix == _x_x_xx__x_x___xx__x_xx_("®Ö¼µ", "¨¶~¥ \u0095 Ù") || linePrefix == _x_x_xx__x_x___xx__x_xx_("EB*P", "ÆÛüÈÃ") || linePrefix == _x_x_xx__x_x___xx__x_xx_("z\0h\u0016o", "") || linePrefix == _x_x_xx__x_x___xx__x_xx_("", "{ÔT\u0018æ·{\u007Fê") || linePrefix == _x_x_xx__x_x___xx__x_xx_("\u0091ùö¾Ä", "") || linePrefix == _x_x_xx__x_x___xx__x_xx_("", "")) {
                        result = _x_x_xx__x_x___xx__x_xx_("D]Zt", "");
                    }
                }
                else if (input == _x_x_xx__x_x___xx__x_xx_("Ó²", "")) {
                    string suffix = _x_x_xx__x_x___xx__x_xx_("é\u0098\u009Fî", "Ï<§\u0002~_R´\u0003oÎ\u0086oó");
                    // Compares the prefix's end with the suffix character by character. The length
                    // guard stops Substring from failing on a prefix shorter than the suffix.
                    if (linePrefix.Length >= suffix.Length && linePrefix.Substring(linePrefix.Length - suffix.Length, suffix.Length) == suffix) {
                        // The result wraps a shared constant between two fixed strings.
                        result = _x_x_xx__x_x___xx__x_xx_("ÅÌ", "\u0085\u0095Xn[moa-<SÍ") + global::Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__.___x_xx_x_xx___x_x_x__ + _x_x_xx__x_x___xx__x_xx_("Ðß", "\u00916Ãi\u008C2");
                    }
                }
            }
            else if (input == _x_x_xx__x_x___xx__x_xx_("!", "")) {
                // Two groups of fixed prefixes, as in the flag-on branch for another input, each
                // mapping to its own result.
                if (linePrefix == _x_x_xx__x_x___xx__x_xx_("§´À\u0082ô", "") || linePrefix == _x_x_xx__x_x___xx__x_xx_("Á\u0081õ", "xÂ\u0097Ç=}í") || linePrefix == _x_x_xx__x_x___xx__x_xx_("h\u0014v\0", "±S\u0017,\u0010") || linePrefix == _x_x_xx__x_x___xx__x_xx_("êç\u0095\u0088", "\u0002äúÞP") || linePrefix == _x_x_xx__x_x___xx__x_xx_("\0?", "ª°\u0013ì\u009E÷©") || linePrefix == _x_x_xx__x_x___xx__x_xx_("ã\u0091\u008C", "ªøMÒõ#ÑÃ")) {
                    result = _x_x_xx__x_x___xx__x_xx_("òÆ", "\u001A]]\u000B$");
                } 
                else if (linePrefix == _x_x_xx__x_x___xx__x_xx_("\u00AD®Îäþ", "") || linePrefix == _x_x_xx__x_x___xx__x_xx_("'û×", "ñqt¤\u009AÚ}ï\u0013") || linePrefix == _x_x_xx__x_x___xx__x_xx_("]ßóÏ", "sò¶`gÔ\u0018\u009DäÃì")) {
                    result = _x_x_xx__x_x___xx__x_xx_("\\^", "ké£~l¨ø\u008CýK%n");
                }
            }

            // At this point the result is either a value chosen above or null.
            return result;
        }

        /// <summary>
        /// Public entry point. It always passes `grouped` as false to the private overload.
        /// </summary>
        public void __xx_xx_____xx_xxxxx_xxx(string newText, global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start, global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ end, out bool changed, bool option = false) {
            __xx_xx_____xx_xxxxx_xxx(newText, start, end, out changed, option, false);
        }

        /// <summary>
        /// Replaces the text between `start` and `end` with `newText`. It trims the part both texts
        /// share at the front and back, then deletes and inserts only the middle.
        /// </summary>
        private void __xx_xx_____xx_xxxxx_xxx(string newText, global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start, global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ end, out bool changed, bool option, bool grouped) {
            changed = false;
            string oldText = _xxx___xxxxxxx_____xx_.____x_x____xx_xx_xxxx__x(start, end, false);
            // Same text means no edit, and `changed` stays false.
            if (oldText == newText) {
                return;
            }

            int prefixLength = CommonPrefixLength(oldText, newText);
            // The suffix is measured on what is left after the prefix, so the two never overlap.
            // For old "abcXdef" and new "abcYYdef", the prefix is 3 and the suffix is 3.
            int suffixLength = CommonSuffixLength(oldText.Substring(prefixLength), newText.Substring(prefixLength));
            int newLength, endOffset;

            if (prefixLength > 0 || suffixLength > 0) {
                // In the example, newLength is 8 − 6 = 2 ("YY") and endOffset is 7 + 2 − 8 = 1,
                // the single old "X" between the shared parts.
                newLength = System.Math.Max(0, newText.Length - (prefixLength + suffixLength));
                endOffset = System.Math.Max(0, oldText.Length + newLength - newText.Length);
                newText = newText.Substring(prefixLength, newLength);
                start = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(start, prefixLength, false);
                // The end is counted from the already moved start, so it spans exactly the old
                // middle, here one character.
                end = _xxx___xxxxxxx_____xx_.___xxxx_xxx___xx_____xxx(start, endOffset, false);
            }

            // This call and the one at the end wrap the delete and insert, and pass `grouped`
            // through.
            __x__x__x_xx_____xx__x__(_x_x_xx__x_x___xx__x_xx_("êÄÂÝÍ²\u0099±£\u0096»\u0095\u0087\u0092gn}uE{QYY ", ""), grouped);

            bool ignored;
            // The delete runs only for a non-empty span and the insert only for non-empty text.
            // `changed` is set only by the insert, so an edit that only deletes returns `changed`
            // false.
            if (start != end) {
                _xxx___xxxxxxx_____xx_._x_x_______xxxxxxxx____(start, end, _xx_x_xxx___x__xxxx_x__x, out ignored, option);
            }
            if (newText.Length > 0) {
                _xxx___xxxxxxx_____xx_.___x_x_x_xx_xx__x_xxx__(start, newText, _xx_x_xxx___x__xxxx_x__x, out ignored, out changed, option);
            }

            _x_xxxxxx__x__xxxxxxxx__(_x_x_xx__x_x___xx__x_xx_("aAEX6?\u0006<\u0018\u0013<\u0010\u000CïëòññÁÿÕÕ¥¬", "(ù åÏ>«À\u0010"));
        }

        /// <summary>
        /// Counts matching leading characters. "abcX" and "abcY" give 3, and "ab" and "abc" give 2.
        /// </summary>
        private static int CommonPrefixLength(string first, string second) {
            int length = System.Math.Min(first.Length, second.Length);
            for (int index = 0; index < length; index++) {
                if (first[index] != second[index]) {
                    return index;
                }
            }
            return length;
        }

        /// <summary>
        /// Counts matching trailing characters, working inward from each end. "Xdef" and "YYdef"
        /// give 3.
        /// </summary>
        private static int CommonSuffixLength(string first, string second) {
            int length = System.Math.Min(first.Length, second.Length);
            for (int index = 0; index < length; index++) {
                if (first[first.Length - 1 - index] != second[second.Length - 1 - index]) {
                    return index;
                }
            }
            return length;
        }

        /// <summary>
        /// Saves the bitmap as a new file and inserts markup that refers to it. Nothing happens
        /// when the flag is off, or under the same mode check the prefix method uses.
        /// </summary>
        public void ___xxx____x___xx___xxx_x(SkiaSharp.SKBitmap bitmap) {
            if (!__xx__xx_xxxxxx_x__xx_.__x____xxxx_xx_xxx__x) {
                return;
            }

            global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start = ____xx_x__xxx__x_xxxx_xx.________x_xx_x____xx_x_;
            if (!_xxx___xxxxxxx_____xx_.__xxxx___xxxxx__x_xx____ || _xxx___xxxxxxx_____xx_._xxx_______xx__x_x_xxxxx(start.__xxx_x_xxx_xxx_x_____xx)) {
                return;
            }

            // A new GUID in the name keeps each saved image from overwriting an earlier one.
            System.Guid id = System.Guid.NewGuid();
            string extension = __xxx_xx_x_xxx_x_x_x_xx.__x_x__xx__x__xx___x_x_x;

            string fileName = __xx__xx_xxxxxx_x__xx_._xx__x_xxx_xx_xxx_xxxx_ + _x_x_xx__x_x___xx__x_xx_("Â", "") + string.Format("{0}", id) + _x_x_xx__x_x___xx__x_xx_("ô", "uó\u008Cäù\u009CO|Üh") + extension;
            // The file goes in the directory that the store gives for the start position. The
            // markup later uses only `fileName`, not the full path.
            string path = System.IO.Path.Combine(_xxx___xxxxxxx_____xx_._x_x_x_x_x__xxx_xxx_x_x(start), fileName);
            string markup;

            // A failed save is reported with code 6710, and the method returns without registering
            // or inserting anything.
            try {
                _xx_x_xxx__x___x_xxxx_x.__x_______x__xx_xxxxxx(bitmap, path, __xxx_xx_x_xxx_x_x_x_xx.__x_xxx_xx_xx_x_x_x_xxx_, __xxx_xx_x_xxx_x_x_x_xx._xxxx_xxx_x_x__________);
            }
            catch (System.Exception ex) {
                _x__x__xx_xxx_xx_xxxx.__x__x__xx__x_xx_x_xx_x_(
                    WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x_x_xx__x_x___xx__x_xx_("", "å\u0097feó\u007Fvé") + string.Format("{0}", ex)),
                    6710
                );
                return;
            }

            // Even after a save with no exception, a missing file is reported with code 6714 and
            // nothing is inserted.
            if (!System.IO.File.Exists(path)) {
                _x__x__xx_xxx_xx_xxxx.__x__x__xx__x_xx_x_xx_x_(
                    WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x_x_xx__x_x___xx__x_xx_("]C@\\RZe8<z\u0012\t\u0019\u0013]æâæôÁ×\u008EÑÉ±£¿¿ÿ\u0096\u008C\u0087\u008Ff*<8{IHG\u001B,&$w;\u001D\u0005\0\u000E¡éû¶", "") + path),
                    6714
                );
                return;
            }

            RegisterFile(path);

            markup = _x_x_xx__x_x___xx__x_xx_("\u007F>1[", "\u0097ê\u0006ÕGQÉ") + fileName + _x_x_xx__x_x___xx__x_xx_("ö", "Ç¼C\u0018.}\"Ð\u0085#\u0017>¥ñ¥F");
            // The markup gets a fixed leading string when the start line passes this check.
            if (_xxx___xxxxxxx_____xx_._____xxx__xxx__x______(start.__xxx_x_xxx_xxx_x_____xx)) {
                markup = _x_x_xx__x_x___xx__x_xx_("7", "É\u0018´¦w¥\u001BÕ") + markup;
            }

            bool changed, recomposed;
            _xx____xxxxxx_xx___xxx_x(markup, out changed, out recomposed);
        }

        /// <summary>
        /// Passes the path to `__xx__xx_xxxxxx_x__xx_`, which is called only after the file is
        /// known to exist.
        /// </summary>
        private void RegisterFile(string path) {
            __xx__xx_xxxxxx_x__xx_._x__x____xx__xx___x_x___(path);
        }

        /// <summary>
        /// Converts pasted `text` and inserts it. In plain mode it is flattened into one string.
        /// Otherwise it is parsed into items, which are inserted as a list when the parse gives
        /// any.
        /// </summary>
        public void _x___xxx_x_xx__xxx_xx___(
            string text, bool option)
        {
            global::Ixlerio.______x__xx___xxx______._xxx_________x_x____xxx_ start = ____xx_x__xxx__x_xxxx_xx.________x_xx_x____xx_x_;
            // Uses the same mode test as the prefix and bitmap methods.
            bool plain = !_xxx___xxxxxxx_____xx_.__xxxx___xxxxx__x_xx____ ||
                _xxx___xxxxxxx_____xx_._xxx_______xx__x_x_xxxxx(start.__xxx_x_xxx_xxx_x_____xx);

            string converted = global::Ixlerio._x__xx_x_x___xxx__xxxxx_.__x_x_____x______x_x_x__._x_x_____xxx__xxxx__x_(
                text, false, false, option);

            // The extra replacement runs only when the original text contains the shared constant.
            if (text.Contains(global::Ixlerio.______x__xx___xxx______._xxxxxxxx_x_xx___x_xxx__._xxx_x_x_x__x_xx_x_xxxxx))
                converted = converted.Replace(_x_x_xx__x_x___xx__x_xx_("na", ":°\u000Ek\u008Ac"), _x_x_xx__x_x___xx__x_xx_("\u008D", "÷?\u0002N4"));

            if (plain)
                converted = _xxxx_xx_x_xxx_x__x_____(converted);
            else if (__xxx_xx_x_xxx_x_x_x_xx.____x_x____x______xx_x_)
                converted = _x__xxxxx___x_xxx__xx(converted, start);

            // `items` stays null on the plain path, so plain text always ends in
            // `___xxx____x___xx___xxx_x`.
            List<_x__x___xx__x_x__x__x___> items = null;
            string result;
            if (plain) {
                result = _xx_x_xxx__x___x_xxxx_x._xx_x_x_x__xx_xx___x__x(converted, true, false);
            } else {
                result = converted;
                items = _xx_x_xxx__x___x_xxxx_x._xxx___x___x_x____x__xx(result);
            }

            // A non-null item list is inserted through `_______x_xxxxxx__` and skips the plain
            // text insert.
            if (items != null) {
                _______x_xxxxxx__(items);
                return;
            }
            ___xxx____x___xx___xxx_x(result, false);
        }

        /// <summary>
        /// Inserts text, first trying to parse it into items. That is tried only when the flag is
        /// on, the text is not made only of list lines, and the range start passes the store check.
        /// </summary>
        public void ______x__x_xx_x_xxxx__(string text, bool option)
        {
            bool hasListLines, hasOtherLines, onlyListLines;
            List<_x__x___xx__x_x__x__x___> items;
            string[] lines;
            int maxLevel;
            AnalyzeLines(text, out hasListLines, out hasOtherLines, out lines, out maxLevel);

            // True only if at least one line is a list line and none is not. Empty text splits
            // into one empty line, which is judged like any other.
            onlyListLines = hasListLines && !hasOtherLines;
            items = null;
            if (__xx__xx_xxxxxx_x__xx_.__xxx_xxxxx__x__xxx__x && !onlyListLines && _xxx___xxxxxxx_____xx_.__x___x_x_xxx______xxx(__xx__xx_xxxxxx_x__xx_.__xxx___x___xx_x___xxx_.__x_xxxxx___xx__xxx__x)) {
                items = _xx_x_xxx__x___x_xxxx_x._xxx___x___x_x____x__xx(text);
            }

            if (items != null) {
                _______x_xxxxxx__(items);
                return;
            }
            // This fallback passes `option` on, while the other paste method always passes false.
            ___xxx____x___xx___xxx_x(text, option);
        }

        /// <summary>
        /// Sorts each line of `text` into list or other lines, and keeps the highest list level
        /// seen, which starts at 0.
        /// </summary>
        private void AnalyzeLines(
            string text, out bool hasListLines, out bool hasOtherLines, out string[] lines, out int maxLevel)
		{
			hasListLines = false;
			hasOtherLines = false;
			// Splits only on '\n', so a '\r' before it stays at the end of each line when the
			// check runs.
			lines = text.Split('\n');
			maxLevel = 0;
			foreach (string line in lines) {
				int level;
				// A line counts as a list line when `_xxxx_x_xx_x__x_xx___x_` accepts it, and that
				// call also gives its level. Every other line sets `hasOtherLines`.
				if (global::Ixlerio.______x__xx___xxx______.__xx__xx_xxxxx_x_x_x_x__._xxxx_x_xx_x__x_xx___x_(line, out level)) {
					hasListLines = true;
					maxLevel = System.Math.Max(maxLevel, level);
				} else {
					hasOtherLines = true;
				}
			}
		}
    }
}
