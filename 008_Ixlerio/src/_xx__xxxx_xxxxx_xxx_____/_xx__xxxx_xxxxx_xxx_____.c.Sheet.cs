/*
 * Reacts to typed text, replaces text ranges, pastes bitmaps and converts pasted text for a sheet
 * whose caret position comes from shared editor objects. Most entry points first check a flag on
 * the document object and whether the caret line is a code line, and fall back to plain behaviour
 * when either check fails. The typed-text hook returns a replacement for the part of the line
 * before the caret, or null when no rule applies. The range replacement trims the text the old and
 * new strings share, so only the differing middle is deleted and reinserted between two paired
 * calls.
 */
using System; using System.Collections.Generic; using System.IO; using System.Net; using Newtonsoft.Json; using SkiaSharp;
namespace Ixlerio._xx__xxxx_xxxxx_xxx_____ {
    public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable {
        /// <summary>
        /// Returns the caret line's prefix unchanged when the feature is off or the line is code, a
        /// rewritten prefix when a rule matches, or null otherwise. handled and skipFurther become
        /// true only in the heading path below.
        /// </summary>
        internal string _xx_x_x_xxxxxxxx______xx(string typedText, Ixlerio._x__xx__xx__x_x___xx_x_x.SelectionStateSnapshot position, out bool handled, out bool skipFurther) {
            string heading;
            // The prefix runs from column 0 up to the caret column, so a column past the line's
            // end makes Substring throw.
            string prefix = ___x_xxx___xxx_x_x___x__.GetLineText(position._x_x__x____x_xxx__x_xx.Line).Substring(0, position._x_x__x____x_xxx__x_xx.Column);
            handled = false;
            skipFurther = false;
            string result = null;
            // This early exit returns the prefix itself rather than null, with handled still
            // false.
            if (!___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__ || ___x_xxx___xxx_x_x___x__.IsCodeLine(position._x_x__x____x_xxx__x_xx.Line)) {
                return prefix;
            }
            // This branch runs when the check on the snapshot's two positions succeeds.
            if (___x_xxx___xxx_x_x___x__.__x_x_____x______x_x_x_(position._x_x__x____x_xxx__x_xx, position.____xx_x_x__x___x__xx_x_)) {
                int offset;
                string marker;
                // The helper returns line text that starts offset columns into the real line,
                // together with a marker string that is stripped out afterwards.
                string line = ___x_xxx___xxx_x_x___x__.__xx__x_xx_xxx___xxx____(position._x_x__x____x_xxx__x_xx, true, out offset, out marker);
                // Subtracting offset turns columns into indices in the returned text; for example
                // offset 2 with columns 9 and 5 gives end 7 and start 3.
                int end = position._x_x__x____x_xxx__x_xx.Column - offset;
                int start = position.____xx_x_x__x___x__xx_x_.Column - offset;
                // Two constant markers are inserted at start and end, then every occurrence of the
                // helper's marker is removed.
                string marked = line.Insert(start, Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx._xxxxxxxxxxx_xx_xx____xx).Insert(end, Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx.___x_x_______xxxx_x_x_x).Replace(marker, "");
                heading = null;
                // The callback runs on the marked line and reports back only through the captured
                // heading, which stays null if the organizer yields no text.
                MarkdownRegexHelper._xx_xx_xx__xxx_x____xxx(marked, true, new Action<IIxlerioOrganizer>(organizer => {
                    organizer.__xx_____xxxx_x_xxx___x_ = __xx_xx___xx_x__xx__x_x_.__xx_____xxxx_x_xxx___x_;
                    bool found, changed;
                    // A null result means the organizer had nothing to apply for this input, so
                    // heading stays null.
                    string text = organizer.___xxx_x_x_xx__xx_x(typedText, organizer.____x_x______xxx____x_xx, out found, out changed);
                    if (text != null) {
                        // The organizer's text replaces everything from column 0 of its position's
                        // line up to that position.
                        organizer._x_xxx____x_x_xx_xxxxx_x(text, new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx.Line, 0), organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, out changed, false);
                        Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ first, last;
                        // Reads from the start of the first block up to the organizer's position,
                        // which becomes the heading text.
                        organizer._x__x_x____xxxx__x_xxxxx.GetBlockRange(organizer._x__x_x____xxxx__x_xxxxx.FirstBlock, true, out first, out last);
                        heading = organizer._x__x_x____xxxx__x_xxxxx.GetText(first, organizer.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, false);
                    }
                }));
                if (heading != null) {
                    // Every occurrence of the helper-returned string is swapped for the line
                    // parser's constant before use.
                    heading = heading.Replace(_________xx_x_x__x__x__x("\u001F", ""), Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.__x__x_x___xxxx__x___x_);
                    // Remove(offset) keeps the first offset characters of the prefix and the
                    // heading follows them; for example prefix "ab cd" with offset 2 becomes "ab"
                    // plus the heading. An offset larger than the prefix makes Remove throw.
                    result = prefix.Remove(offset);
                    result = result.Insert(offset, heading);
                    handled = true;
                    skipFurther = true;
                }
                // Null here means no heading was produced, and both out flags stay false.
                return result;
            }
            // With the flag set, the typed text picks one of four rule groups; with it cleared,
            // only the single rule in the final else-if applies.
            if (__xx_xx___xx_x__xx__x_x_.__xx_____xxxx_x_xxx___x_) {
                if (typedText == _________xx_x_x__x__x__x("\u0011", "")) {
                    // The case labels match backslash-escaped list, quote and one-to-six-# heading
                    // markers followed by a space, and any other prefix leaves result null.
                    switch (prefix) {
                        case "\\* ":
                            result = _________xx_x_x__x__x__x("XY", "Ö.Ã©§Ç\u0012");
                            break;
                        case "\\- ":
                            result = _________xx_x_x__x__x__x("*.", "õ©Ì\u009Ah$Ó\u0096`\u001Cïjì¬");
                            break;
                        case "\\+ ":
                            result = _________xx_x_x__x__x__x("Õ&", "");
                            break;
                        case "\\> ":
                            result = _________xx_x_x__x__x__x("$\u0001", "´\u008FR\u0083");
                            break;
                        case "\\# ":
                            result = _________xx_x_x__x__x__x("GK", "");
                            break;
                        case "\\#\\# ":
                            result = _________xx_x_x__x__x__x("hqy", "geU)M©\u009EË");
                            break;
                        case "\\#\\#\\# ":
                            result = _________xx_x_x__x__x__x("GHQY", "");
                            break;
                        case "\\#\\#\\#\\# ":
                            result = _________xx_x_x__x__x__x("ÏÐÙ!)", "");
                            break;
                        case "\\#\\#\\#\\#\\# ":
                            result = _________xx_x_x__x__x__x("", "");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ":
                            result = _________xx_x_x__x__x__x("hqzCDMU", "^0Àû)\u008B\u0095");
                            break;
                    }
                    // The last three characters of the prefix are swapped for a helper string
                    // before it is tested as an ordered bullet.
                    if (prefix.EndsWith(_________xx_x_x__x__x__x("/T¡", "ß\u008DØ-\u000Bý\u0081SuB"))) {
                        prefix = prefix.Remove(prefix.Length - 3) + _________xx_x_x__x__x__x("£´", "");
                        _xx_xxxx__x___x_xx_x_x_x lineInfo;
                        // The current line is classified so that a line already of type
                        // BulletOrdered is left alone.
                        LineType kind = ___x_xxx___xxx_x_x___x__._x___xx__x__x_xx__xxxx_(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx, __xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx.____xx_x_x__x___x__xx_x_, out lineInfo, false);
                        int level, number, indent;
                        string text;
                        // A successful parse overrides any result from the switch: parsed text,
                        // then the number, then a helper suffix, so text "  " with number 3 gives
                        // "  3" followed by the suffix.
                        if (Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.IsOrderedBullet(prefix, out level, out number, out indent, out text) && kind != LineType.BulletOrdered) {
                            result = string.Concat($"{text}{number}", _________xx_x_x__x__x__x("\u007Fx", ""));
                        }
                    }
                } else if (typedText == _________xx_x_x__x__x__x("VL", "Ú\u0008j¼×Ôq¢²\u0007ç")) {
                    // Exact matches against this list give one replacement and matches against the
                    // next list give another. Any other prefix leaves result null.
                    if (prefix == _________xx_x_x__x__x__x("", "é48Nä\u0008\u000F") || prefix == _________xx_x_x__x__x__x("\u0091\u008Fû¾´", "ª0ì\u0006 B") || prefix == _________xx_x_x__x__x__x("V!ß«ÎÄ", "B\u0004ÕZ") || prefix == _________xx_x_x__x__x__x("", "W#Ìì\"¨ [") || prefix == _________xx_x_x__x__x__x("llb\u0018", "\u0095\u0017^%; ") || prefix == _________xx_x_x__x__x__x("", "")) {
                        result = _________xx_x_x__x__x__x("CU", "\u0002G3ñÊ~¹û\t\u009Ciº");
                    } else if (prefix == _________xx_x_x__x__x__x("\u0005JG2.\u0004ß×", "") || prefix == _________xx_x_x__x__x__x("^RhKC", "ÒH\u0010ÖZ.Æ") || prefix == _________xx_x_x__x__x__x("å\u0090\u0088¢½µ", "")) {
                        result = _________xx_x_x__x__x__x("T¦", "");
                    }
                } else if (typedText == _________xx_x_x__x__x__x("y\u0001", "[ënof\u0017%")) {
                    if (prefix == _________xx_x_x__x__x__x("\u0018f\u007Ft", "¾Üî¹3=\u008D\\æ") || prefix == _________xx_x_x__x__x__x("þ\u0086ÌÅ", "îº\u0003'\\\u000B)8") || prefix == _________xx_x_x__x__x__x("", "") || prefix == _________xx_x_x__x__x__x("R8@\u000E\u0007", "¬Â7g\u0003N\u008BNRÚie|") || prefix == _________xx_x_x__x__x__x("J2X ®", "|\u0085zê\u009F") || prefix == _________xx_x_x__x__x__x("\u0087ÏÄ¬Ú", "") || prefix == _________xx_x_x__x__x__x("\u0084òºÀ¨Ö", "")) {
                        result = _________xx_x_x__x__x__x("¿´\u008D\u00AD", "Ë¢ý&g/Cè\u009BNÊ");
                    }
                } else if (typedText == _________xx_x_x__x__x__x("çæ", "")) {
                    // The ordinal comparison on the trailing substring tests whether the prefix
                    // ends with suffix; the length guard keeps Substring from getting a negative
                    // start.
                    string suffix = _________xx_x_x__x__x__x("v\u0015d\u001B", "£¬Å\u0014í");
                    if (prefix.Length >= suffix.Length && prefix.Substring(prefix.Length - suffix.Length, suffix.Length) == suffix) {
                        // A constant is wrapped between two helper strings.
                        result = _________xx_x_x__x__x__x("¸\u0087", "tÒ\\ø7\u0019\u0004ÒÛÇff¦¨") + Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx.___x_x_xxx_xxxxx_x + _________xx_x_x__x__x__x("\u009Aá", "\u0099\u0017.ßW×¤\u00A0õÁ");
                    }
                }
            } else if (typedText == _________xx_x_x__x__x__x(".", "Y³¬¹Û")) {
                if (prefix == _________xx_x_x__x__x__x("", "cîÐ\r^|\u0081ëI\u00991") || prefix == _________xx_x_x__x__x__x("\u0018j\u000C", "\u008F¼Ã3\u0094") || prefix == _________xx_x_x__x__x__x("a\u0013o\u000B", "¦\u0081æ2\u009A=¸Ï¥") || prefix == _________xx_x_x__x__x__x("ÏÌ¨§", "ÒË;\u000C\u0016 \u009FÌN½") || prefix == _________xx_x_x__x__x__x("ìã", "hþ\u007FÐk7ó") || prefix == _________xx_x_x__x__x__x("=\u007Fv", "*Õ1ëû")) {
                    result = _________xx_x_x__x__x__x("S¥", "gçÕY\u001Bfå\u007Fñ\u000BE");
                } else if (prefix == _________xx_x_x__x__x__x("", "\u0006~\u0001)Ê") || prefix == _________xx_x_x__x__x__x("%ýÑ", "") || prefix == _________xx_x_x__x__x__x("\u0089ëÏã", "Ú¶÷ \rå;Î\u0004\u009FÞÅ!I")) {
                    result = _________xx_x_x__x__x__x("÷Ã", "?òÊß\u009CX\u009AÊj");
                }
            }
            // Outside the heading path handled is never set, so callers see false even when a
            // non-null result comes back.
            return result;
        }

        /// <summary>
        /// The public entry is the outermost call, so it passes isNested as false.
        /// </summary>
        public void ___xxxx__xx__x____xx_x(string newText, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ from, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ to, out bool modified, bool option = false) {
            ___xxxx__xx__x____xx_x(newText, from, to, out modified, option, false);
        }

        /// <summary>
        /// modified stays false when the range already holds newText. Otherwise only the changed
        /// middle is deleted and reinserted.
        /// </summary>
        private void ___xxxx__xx__x____xx_x(string newText, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ from, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ to, out bool modified, bool option, bool isNested) {
            modified = false;
            string current = ___x_xxx___xxx_x_x___x__.GetText(from, to, false);
            if (current == newText) {
                return;
            }
            // For example, current "hello world" and new "hello there world" share a 6-character
            // prefix.
            int prefixLength = CommonPrefixLength(current, newText);
            // The suffix is measured on what is left after the prefix so the two cannot overlap;
            // in the example "world" against "there world" gives 5.
            int suffixLength = CommonSuffixLength(current.Substring(prefixLength), newText.Substring(prefixLength));
            if (prefixLength > 0 || suffixLength > 0) {
                // In the example, length is 17 - 11 = 6 ("there ") and oldLength is 11 + 6 - 17 =
                // 0, so the edit becomes a pure insertion at offset 6.
                int length = Math.Max(0, newText.Length - (prefixLength + suffixLength));
                int oldLength = Math.Max(0, current.Length + length - newText.Length);
                newText = newText.Substring(prefixLength, length);
                from = ___x_xxx___xxx_x_x___x__.OffsetPosition(from, prefixLength, false);
                // to is measured from the already shifted from, so the range covers exactly
                // oldLength old characters.
                to = ___x_xxx___xxx_x_x___x__.OffsetPosition(from, oldLength, false);
            }
            // This call and the one at the end bracket the delete and insert, and isNested is
            // passed through to the first.
            _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("t*87+\u00143\u000B\r\u0008ÑïáôþÅÄÚÜ\u0090¨¾°»", "Ä¡\u0018¾þº8Ôþ\u000B¥²í"), isNested);
            bool ignored;
            // An empty range is not deleted and empty text is not inserted. modified is only set
            // by ReplaceText, so a pure deletion leaves it false.
            if (from != to) {
                ___x_xxx___xxx_x_x___x__.DeleteText(from, to, __x__xxx_________x__x_xx, out ignored, option);
            }
            if (newText.Length > 0) {
                ___x_xxx___xxx_x_x___x__.ReplaceText(from, newText, __x__xxx_________x__x_xx, out ignored, out modified, option);
            }
            _________x_x_xxx________(_________xx_x_x__x__x__x("aAEX6?\u0006<\u0018\u0013<\u0010\u000CïëòññÁÿÕÕ¥¬", ""));
        }

        /// <summary>
        /// Counts equal leading characters up to the shorter length; "abc" and "abd" give 2, and an
        /// empty string gives 0.
        /// </summary>
        private static int CommonPrefixLength(string first, string second) {
            int length = Math.Min(first.Length, second.Length);
            for (int i = 0; i < length; i++) {
                if (first[i] != second[i]) {
                    return i;
                }
            }
            return length;
        }

        /// <summary>
        /// Same count taken from the ends; "xyz" and "az" give 1.
        /// </summary>
        private static int CommonSuffixLength(string first, string second) {
            int length = Math.Min(first.Length, second.Length);
            for (int i = 0; i < length; i++) {
                if (first[first.Length - 1 - i] != second[second.Length - 1 - i]) {
                    return i;
                }
            }
            return length;
        }

        /// <summary>
        /// Saves the bitmap as a new file in a directory derived from the caret and inserts markup
        /// that names it. It does nothing when the flag is off, the feature check fails or the
        /// caret is on a code line.
        /// </summary>
        public void _xxxx____xx__x_x_xxxx___(SKBitmap bitmap) {
            if (!__xx_xx___xx_x__xx__x_x_._xxxxxx__x__xx_xx_x___x) {
                return;
            }
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ caret = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
            if (!___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__ || ___x_xxx___xxx_x_x___x__.IsCodeLine(caret.Line)) {
                return;
            }
            // A fresh Guid keeps each file name distinct; the name joins a document value, a
            // helper separator, the Guid, another helper string and the configured extension.
            Guid id = Guid.NewGuid();
            string extension = MarkdownParserSettings._x_____x___x_x_____x____;
            string fileName = string.Concat(new string[] { __xx_xx___xx_x__xx__x_x_.___xxxx_xxxx___xxxxxx_xx, _________xx_x_x__x__x__x("!", ""), $"{id}", _________xx_x_x__x__x__x(" ", ""), extension });
            string path = Path.Combine(___x_xxx___xxx_x_x___x__.________xx_x___xxxxxx__(caret), fileName);
            try {
                MarkdownRegexHelper._x__xxx__x__x____x_x__x_(bitmap, path, MarkdownParserSettings._xx__x________x_x____xx_, MarkdownParserSettings._x_x__xx_x_x____xx_xx);
            } catch (Exception ex) {
                __x_x______x_xx_x_xxxx__.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(string.Concat(_________xx_x_x__x__x__x("«\u0095\u0092oou8kI\rGZ4,p57\u0011\u0001\u0012\n¡ìúäôÊÌ\u0092É¡´º°òÃ¯\u0089\u009Bewz|sM\u0010\u0011", ""), $"{ex}"), Array.Empty<object>()), 6837);
                return;
            }
            // A save that returns without leaving a file is reported separately, with code 6841
            // and the path, and again inserts nothing.
            if (!File.Exists(path)) {
                __x_x______x_xx_x_xxxx__.__xx__x_xxxxx_x_xxx__x_(WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(_________xx_x_x__x__x__x("\u0094¸\u0089\u008B\u008B\u0091Üpd2jAQK\u0015^*><9/F\t\u0001\tëç÷·îÄßÇßáåï²²\u0081\u0098Ò\u0097n|/seMXF\u0019!3n", "") + path, Array.Empty<object>()), 6841);
                return;
            }
            // The file is registered before its markup is inserted.
            RegisterImageFile(path);
            string markup = _________xx_x_x__x__x__x("\u008Eíàì", "") + fileName + _________xx_x_x__x__x__x("Ø", "Ì©\u008Bï_\u009DLã");
            // Lines that pass this check get an extra helper string in front of the markup.
            if (___x_xxx___xxx_x_x___x__._xx____x_xxxx____x_x_x_(caret.Line)) {
                markup = _________xx_x_x__x__x__x("á", "ö\u0097~Þ¸L") + markup;
            }
            bool inserted, changed;
            _x_xx__x_x_xxx___x_xxx__(markup, out inserted, out changed, false);
        }

        private void RegisterImageFile(string path) {
            __xx_xx___xx_x__xx__x_x_._x_xxxxxx____xx__x____x_(path);
        }

        /// <summary>
        /// Converts pasted text in several passes, then inserts it either as blocks or as plain
        /// output, depending on whether the caret line is plain.
        /// </summary>
        public void ___x_xxxx__xx____x_____(string text, bool option) {
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ caret = ___xx_xxx_xx_x_xx_x_x__x.__xxxx_xx________x_x__x;
            bool plain = !___x_xxx___xxx_x_x___x__.__x_____xxxxxxx__x__x__ || ___x_xxx___xxx_x_x___x__.IsCodeLine(caret.Line);
            // Each regex match is replaced by its first group wrapped between two helper strings.
            text = __x__x_xx___x_xxxxx_x__.Replace(text, match => {
                string content = match.Groups[1].Value;
                return _________xx_x_x__x__x__x("", "\u0091×Ý/)PV") + content + _________xx_x_x__x__x__x("jq", "");
            });
            string converted = Ixlerio._x_x_x__x__x_x___x_xx_.___xx__x_xxxx_xx_xx__x_.__x_xxx___xx_xxxxxx_x_xx(text, false, false, option);
            // These rewrites run only when the text contains a helper string followed by a
            // constant.
            if (text.Contains(_________xx_x_x__x__x__x("M\u0017\u0017ãúãª¼", "¿gvÏ¸y²\u0091\u0093©") + Ixlerio._x__xx__xx__x_x___xx_x_x._xx_xx_x_x__x__xx_xx_xx._xx_x___xx___x_xx__xxx)) {
                converted = converted.Replace(_________xx_x_x__x__x__x("YQ", ""), _________xx_x_x__x__x__x("¸", "\u008FduI4w"));
                // Inside each match, a helper string is swapped for a field's value, which stands
                // in during the next two replacements. It is turned into its final form only
                // afterwards, so the order of these lines matters.
                converted = _x__xx___xx_x_xx_xxxxxxx.Replace(converted, match => match.Value.Replace(_________xx_x_x__x__x__x("ÎÁ", "ÂóÍ@0ÌµWO\u0085»"), _x___x_xx____x_x_x_x_xxx));
                converted = converted.Replace(_________xx_x_x__x__x__x("ÀÛ", "§®_\u0015,\u008A¹-w"), _________xx_x_x__x__x__x("B", "\u00AD`äUmðDn"));
                converted = converted.Replace(_________xx_x_x__x__x__x("\0/8\u0015\u0018\r", ""), _________xx_x_x__x__x__x("Íðõ", "=\u0082ì\u001B¼Wã\u009F"));
                converted = converted.Replace(_x___x_xx____x_x_x_x_xxx, _________xx_x_x__x__x__x("Wn", "Ö´¾\u0013"));
            }
            // Each match's first group is URL-decoded and deserialized from JSON, and only the
            // object's Expression, wrapped in two helper strings, replaces the match.
            converted = ___x__x_xx_xx_x_xxxxx_xx.Replace(converted, match => {
                Ixlerio._x__xx__xx__x_x___xx_x_x._x__xxx__xx_xx_____xxx_ formula = JsonConvert.DeserializeObject<Ixlerio._x__xx__xx__x_x___xx_x_x._x__xxx__xx_xx_____xxx_>(WebUtility.UrlDecode(match.Groups[1].Value));
                return _________xx_x_x__x__x__x("fm", "\u0091\u008Fy§OzÜ") + formula.Expression + _________xx_x_x__x__x__x("ÔÓ", "\u009Bá\u008Cæ^«Y");
            });
            // Plain lines get one transform. Other lines get the caret-aware transform only when
            // the setting allows it.
            if (plain) {
                converted = __xxxx___x_xx__x_x_xx_x_(converted);
            } else if (MarkdownParserSettings.___x_xxx_x___xx__x____xx) {
                converted = ___x_x___x__x____xx_x(converted, caret);
            }
            List<Ixlerio._x__xx__xx__x_x___xx_x_x.__xxxx__x_x__x_x_____x_> blocks = null;
            string output;
            // The plain path never builds blocks, so it always ends in the direct insert below.
            if (plain) {
                output = MarkdownRegexHelper._xx_x_xx__xx_xxx____(converted, true, false);
            } else {
                output = converted;
                blocks = MarkdownRegexHelper.__x__xx_x_xx__x___x__xx(output);
            }
            // Blocks are inserted when available, and a null from the block helper falls back to
            // the direct insert.
            if (blocks != null) {
                ___xxx___xxxx__xx___x__(blocks);
                return;
            }
            _xxxx____xx__x_x_xxxx___(output, false);
        }

        /// <summary>
        /// Text is parsed into blocks only when the flag is set, the check on the caret position
        /// passes and not every line is a table row. In all other cases it is inserted directly
        /// with option.
        /// </summary>
        public void _x____xx___xx__xxx_x____(string text, bool option) {
            bool hasMarkedLines, hasOtherLines;
            string[] lines;
            int maxLevel;
            ScanLines(text, out hasMarkedLines, out hasOtherLines, out lines, out maxLevel);
            bool onlyMarkedLines = hasMarkedLines && !hasOtherLines;
            List<Ixlerio._x__xx__xx__x_x___xx_x_x.__xxxx__x_x__x_x_____x_> blocks = null;
            if (__xx_xx___xx_x__xx__x_x_.__xx_____xxxx_x_xxx___x_ && !onlyMarkedLines && ___x_xxx___xxx_x_x___x__._x_xxxxxx__xxx_xxx__x_x_(__xx_xx___xx_x__xx__x_x_.____x_x______xxx____x_xx._x_x__x____x_xxx__x_xx)) {
                blocks = MarkdownRegexHelper.__x__xx_x_xx__x___x__xx(text);
            }
            if (blocks != null) {
                ___xxx___xxxx__xx___x__(blocks);
                return;
            }
            _xxxx____xx__x_x_xxxx___(text, option);
        }

        /// <summary>
        /// Reports whether any line matched IsTableRow, whether any did not, the split lines and
        /// the highest level among matches (0 when none match).
        /// </summary>
        private void ScanLines(string text, out bool hasMarkedLines, out bool hasOtherLines, out string[] lines, out int maxLevel) {
            hasMarkedLines = false;
            hasOtherLines = false;
            // Splitting only on '\n' leaves any '\r' on the lines and keeps empty entries, so a
            // trailing newline adds an empty last line that is tested like the rest.
            lines = text.Split('\n', StringSplitOptions.None);
            maxLevel = 0;
            foreach (string line in lines) {
                int level;
                if (Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.IsTableRow(line, out level)) {
                    hasMarkedLines = true;
                    maxLevel = Math.Max(maxLevel, level);
                } else {
                    hasOtherLines = true;
                }
            }
        }
    }
}
