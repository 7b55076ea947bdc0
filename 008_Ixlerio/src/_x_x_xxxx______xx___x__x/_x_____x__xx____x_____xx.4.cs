/*
 * Builds and queries text for a partial class whose state is a line count and a line accessor. One
 * pass finds paired markers and bracketed spans from a fixed set of descriptors and records
 * offset, length and string entries, which a static method then applies to the text. Other methods
 * extract the text between two positions, select the word at a position, test the characters
 * around a position, and gather a block of neighbouring lines up to boundary lines. The marker
 * pass masks consumed text without changing its length, so offsets found in the masked copy still
 * index the text the entries are applied to.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio._x_xx___x_xx__x______xx;
using System.Text.RegularExpressions;
using Ixlerio._xx__xx____x_xxxxxxx_x__;

namespace Ixlerio._x_x_xxxx______xx___x__x
    {
    public partial class _x_____x__xx____x_____xx
        {
        #region Private Methods
        /// <summary>
        /// Runs two successive whole-string replacements, each pattern and replacement being a
        /// helper literal joined to a field value. The second replacement runs on the output of the
        /// first, so text produced by the first can be matched by the second.
        /// </summary>
        string ___x_xxx__xx_x___xx__x__(string ___x_x_x__x___x___xx_xxx)
            {
            return ___x_x_x__x___x___xx_xxx.Replace(_x_x__x__xxx_x___x______("Ë\u009B\u009D<*", "ùè è5w"
                ) + _xx_xx__x_xxx_xxxx_x___x, _x_x__x__xxx_x___x______("\u001C*.lz", "Ñ*\u000F1\u0006S")
                + _x__x__x_x_xx__x_xxxx___
                ).Replace(_x_x__x__xxx_x___x______("ä¨¾¸\u0093\u0094Ó×", "ÕµWá\u009Eë \u000B\t^\u008B")
                + ___xx_x_x__x__x_xx_____x + _x_x__x__xxx_x___x______("9", "ÂC"),
                _x_x__x__xxx_x___x______("\u0099£«¯¦¯ÞÈ", "ýÈ(¶¼\u0082Ý\u0008\u0012")
                + ___xx_xxx_x___xxxxxx + _x_x__x__xxx_x___x______("ú", "À{ÌÏcL\u0013r\u000E")
                );
            }

        /// <summary>
        /// Maps a character offset on a given line to a pair (count of regex matches before it,
        /// offset after the last such match), or returns the sentinel position when the line or
        /// range does not match.
        /// </summary>
        ___xxx__xx_x____x_xxx_xx _x_xxxxxx_xx___x_x____(___xxx__xx_x____x_xxx_xx ____x__x_xx_xxx____x___,
            int __xxxx_xxx__xxx_xxx___x, int[] _x_x_xx_xxx_______xx_x_, int _xxx_x_x_x_xx_x___xx_x__, string _x_xx_xx__xxxxx_x__x_x_)
            {
            // The counter is incremented before use, so a caller passing 0 tests the range between
            // array elements 1 and 2. The array needs at least two elements past the passed index.
            // The change stays local because the int is passed by value.
            _xxx_x_x_x_xx_x___xx_x__++;
            // The column must lie in the half-open range [array[i], array[i+1]) on the requested
            // line. For example, with elements 10 and 25, columns 10 to 24 qualify and 25 does
            // not.
            if (____x__x_xx_xxx____x___.____x____xxxxx_xxx__xxxx == __xxxx_xxx__xxx_xxx___x &&
                _x_x_xx_xxx_______xx_x_[_xxx_x_x_x_xx_x___xx_x__] <= ____x__x_xx_xxx____x___._x_x_xx__xxx_x___x_xx__x &&
                _x_x_xx_xxx_______xx_x_[_xxx_x_x_x_xx_x___xx_x__ + 1] > ____x__x_xx_xxx____x___._x_x_xx__xxx_x___x_xx__x)
                {
                int _xx__x___xxxx_xx__x_x_ = 0;
                // The offset relative to the start of the selected range. With a column of 14 and
                // a range start of 10, it is 4.
                int index_ = ____x__x_xx_xxx____x___._x_x_xx__xxx_x___x_xx__x -
                    _x_x_xx_xxx_______xx_x_[_xxx_x_x_x_xx_x___xx_x__];

                // Matches are visited in order of position, so the loop can stop at the first
                // match whose group 1 starts at or after the relative offset.
                MatchCollection x_xxx__xxx_x__xxx__x_x_ = ____x_____x__xxx__x__.____xxx_xx__xx_xx___xxx_.Matches(
                    _x_xx_xx__xxxxx_x__x_x_);
                int _x_xx_x____xxxx__x_xxxxx_ = -1;
                foreach (Match match_ in x_xxx__xxx_x__xxx__x_x_)
                    {
                    // Only matches whose group 1 begins strictly before the offset are counted.
                    // With group 1 at 1 and 6 and an offset of 4, the count is 1 and the last
                    // index is 1.
                    if (match_.Groups[1].Index >= index_)
                        break;

                    _xx__x___xxxx_xx__x_x_++;
                    _x_xx_x____xxxx__x_xxxxx_ = match_.Groups[1].Index;
                    }

                // When a match was counted, the offset is rebased to just past that match plus the
                // length of the static string field. Continuing the example with a field length of
                // 1, it becomes 4 - (1 + 1) = 2, giving the result (1, 2).
                if (_x_xx_x____xxxx__x_xxxxx_ != -1)
                    index_ -= _x_xx_x____xxxx__x_xxxxx_ + ____x_____x__xxx__x__._xx________xx_x_x___xx_x.Length;
                return new ___xxx__xx_x____x_xxx_xx(_xx__x___xxxx_xx__x_x_, index_);
                }
            // The sentinel is also what the selection method later treats as "no position".
            return ___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_;
            }

        /// <summary>
        /// Turns the input into marked-up output in two passes. The first pass scans for each
        /// descriptor's opening and closing markers and records entries for them. The second pass
        /// collects spans found by ___xx_x_x_xxx____xxxx_ and adds entries around the whole text
        /// when at least one was found.
        /// </summary>
        string __xx_x___xx__xxxxx____x_(string __xx_x__x____x_xx___x_x_)
            {
            // Input accepted by the static predicate is returned untouched, and none of the
            // scanning below runs.
            if (____x_____x__xxx__x__._xxx_xxx_x__xx_x_xx___x_(__xx_x__x____x_xx___x_x_))
                return __xx_x__x____x_xx___x_x_;

            // From here on, both the masked working copy and the final application of entries
            // derive from this transformed text, not from the raw argument.
            __xx_x__x____x_xx___x_x_ = ____x_____x__xxx__x__._x_x___xxxx__x__xxxx_x_(
                __xx_x__x____x_xx___x_x_, _x_x__x__xxx_x___x______("\u0088Ù°÷", "²·ÜÁÄÙï"));

            // Each entry pairs an offset and a length in the text with a string; all are handed to
            // the static apply method at once.
            List<Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___> __xxxx___xxx_x_x___x___ =
                new List<Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___>();
            // The order of descriptors matters. Each one is scanned to exhaustion before the next,
            // and the markers it consumes are masked, so later descriptors cannot find them.
            _x__xxxxxxxxx_xxx__xx_xx[] _x____x_x__xxx__x_x_x____ =
                new _x__xxxxxxxxx_xxx__xx_xx[]
            {
            ____x_____x__xxx__x__._xxx_x__xx_xx_x_xxx,
            ____x_____x__xxx__x__._x___x___xxxx_xx_x__xx,
            ____x_____x__xxx__x__.____x_x____xx_x______xx,
            ____x_____x__xxx__x__._xx_x___x_x________xx_xx,
            ____x_____x__xxx__x__.____xxx__xxxxxx___x__xxx,
            };

            // Index into the descriptor array; the loop ends once all five descriptors have
            // reported no further match.
            int _x_x_xx__xxx__x_x_x__x_ = 0;
            // Array Index.
            int ____x_x_x_x_x____x__x_x_ = 0;
            // Parsing Index.
            int __x_x_xx_x_x_x_xx____xxx_ = ____x_x_x_x_x____x__x_x_;
            string x____x___xxx_x_xx_x_ = __xx_x__x____x_xx___x_x_;

            // Masks regex matches first, so markers inside those matches are not found. Group 2 is
            // replaced by the same number of 'x' characters, so that part keeps its length and
            // offsets stay aligned.
            x____x___xxx_x_xx_x_ = ____xx__x_xxx_xxx____xx_(x____x___xxx_x_xx_x_);
            string ____x__x__x___xxxxx;

            // Each iteration either consumes one marker pair of the current descriptor or moves to
            // the next descriptor.
            while (_x_x_xx__xxx__x_x_x__x_ < _x____x_x__xxx__x_x_x____.Length)
                {
                _x__xxxxxxxxx_xxx__xx_xx __xx__x_x___xxx____x__xx = _x____x_x__xxx__x_x_x____[_x_x_xx__xxx__x_x_x__x_];
                string _xx_xx_x___xxxx_xx____ = __xx__x_x___xxx____x__xx._xx_xxxxxxxx_xx______;
                string _x_x______xx__xxx_xx_ = __xx__x_x___xxx____x__xx._x_x__xx_xx_x_xx__xxx_;

                int ____x_x_x_x__x_x_x__xx__, __x_x_x__x_x___x__x___xx_;
                bool _x_x_x_x____x_x_x_x__x__;
                // The finder receives the masked text, both marker strings, the current parse
                // offset and three descriptor settings. Its first out value is used as the opening
                // marker's offset and its second as the closing marker's offset.
                if (____x_____x__xxx__x__._xxxx__x_xx__x_x_x__xxx_(x____x___xxx_x_xx_x_, _xx_xx_x___xxxx_xx____, _x_x______xx__xxx_xx_, __x_x_xx_x_x_x_xx____xxx_,
                    __xx__x_x___xxx____x__xx.__xxx___xxxx__x_x_xx____, __xx__x_x___xxx____x__xx.___x___x_x__xxx___x__xxx,
                    __xx__x_x___xxx____x__xx._____xx_xx_x___xx_xxx_, out ____x_x_x_x__x_x_x__xx__,
                    out __x_x_x__x_x___x__x___xx_, out _x_x_x_x____x_x_x_x__x__))
                    {
                    // When the third out value is false the closing marker is treated as empty.
                    // Its entry then covers zero characters and no mask characters are written for
                    // it.
                    if (!_x_x_x_x____x_x_x_x__x__)
                        _x_x______xx__xxx_xx_ = "";

                    // The first four branches differ only in the literals recorded. Each records
                    // one entry over the opening marker and one over the closing marker.
                    if (__xx__x_x___xxx____x__xx == ____x_____x__xxx__x__.____x_x____xx_x______xx)
                        {
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(____x_x_x_x__x_x_x__xx__,
                                                                          _xx_xx_x___xxxx_xx____.Length,
                            _x_x__x__xxx_x___x______("\u0004Lx", "\u008FéÔé'ân:"
                            )));
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(__x_x_x__x_x___x__x___xx_,
                                                                          _x_x______xx__xxx_xx_.Length,
                                _x_x__x__xxx_x___x______("¶¾ë¡", "Dµv\u001A¾ÑCÙ\t\u0098L$")
                            ));
                        }
                    else if (__xx__x_x___xxx____x__xx == ____x_____x__xxx__x__._xxx_x__xx_xx_x_xxx)
                        {
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(____x_x_x_x__x_x_x__xx__,
                                                                          _xx_xx_x___xxxx_xx____.Length,
                                _x_x__x__xxx_x___x______("©ïÖÈ\u008F", "[JfOh©¯ÜàMG")
                            ));
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(__x_x_x__x_x___x__x___xx_,
                                                                          _x_x______xx__xxx_xx_.Length,
                            _x_x__x__xxx_x___x______("\u0080ì¹¤ºá", "3ÁýÉýþPÔ")
                            ));
                        }
                    else if (__xx__x_x___xxx____x__xx == ____x_____x__xxx__x__._x___x___xxxx_xx_x__xx)
                        {
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(____x_x_x_x__x_x_x__xx__,
                                                                          _xx_xx_x___xxxx_xx____.Length,
                            _x_x__x__xxx_x___x______("+mP\\\r", "\u001BØ0ò\u000F\n_QN")
                            ));
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(__x_x_x__x_x___x__x___xx_,
                                                                          _x_x______xx__xxx_xx_.Length,
                            _x_x__x__xxx_x___x______("²ºïÖÚ\u008F", "¤æ-Õb]Îäd@-¦%")
                            ));
                        }
                    else if (__xx__x_x___xxx____x__xx == ____x_____x__xxx__x__._xx_x___x_x________xx_xx)
                        {
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(____x_x_x_x__x_x_x__xx__,
                                                                          _xx_xx_x___xxxx_xx____.Length,
                            _x_x__x__xxx_x___x______("è®Ü", "ÂM~F#|\u001B\u0089Ôä")
                            ));
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(__x_x_x__x_x___x__x___xx_,
                                                                          _x_x______xx__xxx_xx_.Length,
                            _x_x__x__xxx_x___x______("\\H\u001BK", "©\"\"rî\u0001}\u009De")
                            ));
                        }
                    else if (__xx__x_x___xxx____x__xx == ____x_____x__xxx__x__.____xxx__xxxxxx___x__xxx)
                        {
                        // Offset of the first character after the opening marker, which is where
                        // the enclosed text begins.
                        int ____xxxx___xxx_xx__x_ = ____x_x_x_x__x_x_x__xx__ + _xx_xx_x___xxxx_xx____.Length;
                        // Only the text strictly between the markers is searched. The out offset
                        // is therefore relative to that substring and is shifted by the body start
                        // below.
                        string __x_x___x___x_x_x_x___ = ____x_____x__xxx__x__.___xx_x_x_xxx____xxxx_(
                            x____x___xxx_x_xx_x_.Substring(____xxxx___xxx_xx__x_, __x_x_x__x_x___x__x___xx_ - ____xxxx___xxx_xx__x_),
                            out int x_x__xxx__x__x__x___x,
                            out int ____x_xxx__x___xx_);

                        // When nothing is found the string stays null, and the opening entry below
                        // is built from the two literals alone.
                        if (__x_x___x___x_x_x_x___ != null)
                            {
                            // Drops two characters from each end of the found string and prefixes
                            // a literal. The found string must be at least four characters long,
                            // or Substring throws.
                            __x_x___x___x_x_x_x___ = _x_x__x__xxx_x___x______(":", "i\u0092z£\u008EQR") +
                                __x_x___x___x_x_x_x___.Substring(2, __x_x___x___x_x_x_x___.Length - 4);

                            // An entry with an empty string over the found span.
                            __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(
                                ____xxxx___xxx_xx__x_ + x_x__xxx__x__x__x___x,
                                ____x_xxx__x___xx_,
                                ""));


                            // The found span is overwritten in the working copy with repeated
                            // copies of the mask string's first character. The span keeps its
                            // length, so later offsets still line up.
                            string x_x___x__x__xx_ = x____x___xxx_x_xx_x_.Substring(0, ____xxxx___xxx_xx__x_ +
                                x_x__xxx__x__x__x___x);


                            ____x__x__x___xxxxx = new string(____x_____x__xxx__x__._xx_xxx__xx_x__x____xx_x[0],
                                ____x_xxx__x___xx_);

                            string __x_x_x_x_xx__xx = x____x___xxx_x_xx_x_.Substring(____xxxx___xxx_xx__x_ +
                                x_x__xxx__x__x__x___x +
                                    ____x_xxx__x___xx_);

                            // Reassembles the working copy as prefix, mask run and suffix; the
                            // total length is unchanged.
                            x____x___xxx_x_xx_x_ = x_x___x__x__xx_ +
                                ____x__x__x___xxxxx + __x_x_x_x_xx__xx;
                            }

                        // The opening marker's entry embeds the reshaped string between two
                        // literals.
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(____x_x_x_x__x_x_x__xx__,
                                                                          _xx_xx_x___xxxx_xx____.Length,
                                    _x_x__x__xxx_x___x______("ºþäúÌ", "»ðÆØ¥½¹")
                                + __x_x___x___x_x_x_x___ +
                                _x_x__x__xxx_x___x______("§", "²¡\u0002Cëþ")));
                        __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(__x_x_x__x_x___x__x___xx_,
                                                                          _x_x______xx__xxx_xx_.Length,
                            _x_x__x__xxx_x___x______("¸¤áéÁÉ\u0090", "4\u008A\u007FFX")
                            ));
                        }

                    // When the opening and closing markers are the same string, scanning resumes
                    // one past the closing offset. Otherwise it resumes just after the opening
                    // marker, so the text between them is searched again by the same descriptor.
                    // For example, with "[" at 3 and "]" at 9, the next search starts at 4.
                    if (_xx_xx_x___xxxx_xx____ == _x_x______xx__xxx_xx_)
                        __x_x_xx_x_x_x_xx____xxx_ = __x_x_x__x_x___x__x___xx_ + 1;
                    else
                        __x_x_xx_x_x_x_xx____xxx_ = ____x_x_x_x__x_x_x__xx__ + _xx_xx_x___xxxx_xx____.Length;

                    // Rebuilds the working copy with both markers masked so the same pair is not
                    // found again. For example, with a 2-character opening marker at 2, a closing
                    // one at 8 and a 12-character text, offsets 0–1 are kept, 2–3 are masked, 4–7
                    // are kept, 8–9 are masked and 10–11 are kept.
                    StringBuilder _x_x___xx__x__x_x___x_x = new StringBuilder();
                    _x_x___xx__x__x_x___x_x.Append(x____x___xxx_x_xx_x_.Substring(0, ____x_x_x_x__x_x_x__xx__));
                    for (int _x_xx___x__x_xx_ = 0; _x_xx___x__x_xx_ < _xx_xx_x___xxxx_xx____.Length; _x_xx___x__x_xx_++)
                        _x_x___xx__x__x_x___x_x.Append(____x_____x__xxx__x__._xx_xxx__xx_x__x____xx_x);
                    // The length of the text between the two markers. It is 8 - (2 + 2) = 4 in the
                    // example above.
                    int _xx_x_xx_x_xx__x__xx_ = __x_x_x__x_x___x__x___xx_ - (____x_x_x_x__x_x_x__xx__ + _xx_xx_x___xxxx_xx____.Length);
                    _x_x___xx__x__x_x___x_x.Append(x____x___xxx_x_xx_x_.Substring(____x_x_x_x__x_x_x__xx__ + _xx_xx_x___xxxx_xx____.Length, _xx_x_xx_x_xx__x__xx_));
                    for (int _x_xx___xx_x__xx_ = 0; _x_xx___xx_x__xx_ < _x_x______xx__xxx_xx_.Length; _x_xx___xx_x__xx_++)
                        _x_x___xx__x__x_x___x_x.Append(____x_____x__xxx__x__._xx_xxx__xx_x__x____xx_x);
                    // The mask string is appended once per marker character, so the length is
                    // preserved when that string is a single character.
                    _x_x___xx__x__x_x___x_x.Append(x____x___xxx_x_xx_x_.Substring(__x_x_x__x_x___x__x___xx_ + _x_x______xx__xxx_xx_.Length));

                    x____x___xxx_x_xx_x_ = _x_x___xx__x__x_x___x_x.ToString();
                    }
                else
                    {
                    // Check the next one
                    _x_x_xx__xxx__x_x_x__x_++;
                    // The reset value is 0, so each descriptor scans the whole text from the
                    // start.
                    __x_x_xx_x_x_x_xx____xxx_ = ____x_x_x_x_x____x__x_x_;
                    }
                }

            // Applies the first pass's entries to the transformed input; the result becomes the
            // text for the second pass.
            x____x___xxx_x_xx_x_ = Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___.
                _xx___xx_xxx____x_x_x(__xx_x__x____x_xx___x_x_, __xxxx___xxx_x_x___x___);
            string _x__xxx__xx__xxxx__ = x____x___xxx_x_xx_x_;

            // The list is reused for the second pass, so first-pass entries must not be applied
            // again.
            __xxxx___xxx_x_x___x___.Clear();

            string ___xxxx___xxx_x_x___x_ = null;
            // Termination relies on each found span being overwritten in the scan copy, so every
            // call finds a later span or returns null.
            while (true)
                {
                string _xxx___x___xxxx_xx__x_xxx_ = ____x_____x__xxx__x__.___xx_x_x_xxx____xxxx_(_x__xxx__xx__xxxx__, out int _x_x_xx_xx_xx_x__x_,
                    out int _x_xxx___x_x_x_xx_xx_xx_);
                if (_xxx___x___xxxx_xx__x_xxx_ == null)
                    break;
                
                // Only the first span found is kept, reshaped the same way as at the fifth
                // descriptor: two characters dropped from each end and a literal prefixed.
                if (___xxxx___xxx_x_x___x_ == null)
                    ___xxxx___xxx_x_x___x_ = _x_x__x__xxx_x___x______("ï", "Ax\\¹y¿") + _xxx___x___xxxx_xx__x_xxx_.Substring(2, _xxx___x___xxxx_xx__x_xxx_.Length - 4);

                __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(
                    _x_x_xx_xx_xx_x__x_,
                    _x_xxx___x_x_x_xx_xx_xx_,
                    ""));

                // Masks the span with the mask string's first character, keeping the length so the
                // next call's offsets match the result text.
                _x__xxx__xx__xxxx__ = _x__xxx__xx__xxxx__.Substring(0, _x_x_xx_xx_xx_x__x_) +
                    new string(____x_____x__xxx__x__._xx_xxx__xx_x__x____xx_x[0], _x_xxx___x_x_x_xx_xx_xx_) +
                        _x__xxx__xx__xxxx__.Substring(_x_x_xx_xx_xx_x__x_ + _x_xxx___x_x_x_xx_xx_xx_);
                }

            // The surrounding entries are added only when at least one span was found; otherwise
            // only the empty-string entries are applied.
            if (___xxxx___xxx_x_x___x_ != null)
                {
                // Only the returned offset is used; both out values are discarded.
                int _x_xx_xx_x__xxxxxxxx__xx_ = ____x_____x__xxx__x__._xx_xxx_x_____xxxxx____(
                    x____x___xxx_x_xx_x_, out _xxxxx____x__xxxx_x__ _x_x__x_x_x_x_xx__, out string __xx_xx__xx__x);

                // A zero-length entry at that offset carrying the first span between two literals.
                __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(
_x_xx_xx_x__xxxxxxxx__xx_,
0, _x_x__x__xxx_x___x______("#U]UU", "TÊ=Â\u0003ÈôðçOu") + ___xxxx___xxx_x_x___x_ + _x_x__x__xxx_x___x______("{", "î")
                    ));
                // A zero-length entry at the very end of the text.
                __xxxx___xxx_x_x___x___.Add(new Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___(
x____x___xxx_x_xx_x_.Length,
0, _x_x__x__xxx_x___x______("w}*\u0010\u0006\0K", "Rø\u008AuÛ3")
                    ));
                }

            // Applies the second-pass entries to the first-pass result, not to the scan copy,
            // which only served to locate spans.
            return Ixlerio._xx__xx____x_xxxxxxx_x__._x_xxxxxxxx_xxxxx__xx___._xx___xx_xxx____x_x_x(x____x___xxx_x_xx_x_,
                __xxxx___xxx_x_x___x___);
            }

        /// <summary>
        /// Rewrites every match of the regex field as literal, group 1, literal, a run of 'x' as
        /// long as group 2, and a closing literal.
        /// </summary>
        string ____xx__x_xxx_xxx____xx_(string _x___x____xx_x_x____x__x)
            {
            return __xxx____x__x_x_xx_x_xx_.Replace(_x___x____xx_x_x____x__x,
                __xx__xxxxxx__x_xxx_ =>
                    {
                    string x_x_xx___xx_x_xx_x = __xx__xxxxxx__x_xxx_.Groups[2].Value;
                    // Only the length of group 2 survives; its characters are all replaced by 'x'.
                    x_x_xx___xx_x_xx_x = new string('x', x_x_xx___xx_x_xx_x.Length);
                    return _x_x__x__xxx_x___x______("\u0096", "TSÊ[AVR\u0016u\u009A"
                        ) + $"{__xx__xxxxxx__x_xxx_.Groups[1]}"
                        + _x_x__x__xxx_x___x______("Î²", "¬0\u0013£")
                        + x_x_xx___xx_x_xx_x
                        + _x_x__x__xxx_x___x______("\u009A", "ý\u009CGÑtb5?\u009D");
                    });
            }

        /// <summary>
        /// Answers whether the line <paramref name="__xxxx_xxxxx____x__x__"/> is the last line
        /// or is followed by an empty line.
        /// </summary>
        /// <param name="__xxxx_xxxxx____x__x__">The line number.</param>
        bool _xx_____xxxx______xxxx__(int __xxxx_xxxxx____x__x__)
            {
            // Any index at or past the last line counts as "last", and so does every non-negative
            // index when the line count is 0.
            if (__xxxx_xxxxx____x__x__ >= ___xx_xxxx_xx____xxxx_x - 1)
                return true;

            else return __x_x___xxxxxxx_x__xxxxx(__xxxx_xxxxx____x__x__ + 1).Length == 0;
            }

        /// <summary>
        /// Answers whether the line <paramref name="___xxx_x_x____x__x_x_x_"/> is the first line
        /// or follows an empty line.
        /// </summary>
        /// <param name="___xxx_x_x____x__x_x_x_">The line number.</param>
        bool ____xxx__x_x__x__x_xx__x(int ___xxx_x_x____x__x_x_x_)
            {
            // Only index 0 is treated as first; any other index reads the preceding line.
            if (___xxx_x_x____x__x_x_x_ == 0)
                return true;

            else return __x_x___xxxxxxx_x__xxxxx(___xxx_x_x____x__x_x_x_ - 1).Length == 0;
            }

        /// <summary>
        /// Returns a substring with its bounds clamped to the string. Null gives "", a length of -1
        /// means "to the end", and other lengths are cut at the end of the string.
        /// </summary>
        static string _x____xxxx__x_xx_x_xxx__(string _x__xx__xxxx_x__xxx__xx_, int __x_xxx___x_____x_xx_xxx, int _x_xxxxxxx__x_xxx_x_x___ = -1)
            {
            if (_x__xx__xxxx_x__xxx__xx_ == null) return "";
            // A start past the end becomes the length, giving "" instead of an exception.
            __x_xxx___x_____x_xx_xxx = Math.Min(__x_xxx___x_____x_xx_xxx, _x__xx__xxxx_x__xxx__xx_.Length);
            int x___x_xx_xxxx_x_xx__;
            // For example, for "hello" with start 3 and length 10, the end is min(13, 5) = 5, so
            // the result is "lo".
            if (_x_xxxxxxx__x_xxx_x_x___ == -1)
                x___x_xx_xxxx_x_xx__ = _x__xx__xxxx_x__xxx__xx_.Length;
            else x___x_xx_xxxx_x_xx__ = Math.Min(__x_xxx___x_____x_xx_xxx + _x_xxxxxxx__x_xxx_x_x___,
                _x__xx__xxxx_x__xxx__xx_.Length);
            return _x__xx__xxxx_x__xxx__xx_.Substring(__x_xxx___x_____x_xx_xxx, x___x_xx_xxxx_x_xx__ - __x_xxx___x_____x_xx_xxx);
            }
        #endregion


        #region Underlining down here
        /// <summary>
        /// Returns the text from the first position to the second, optionally passed through
        /// _x__xx__xx__x_x___xx_x. The first position is inclusive and the second exclusive.
        /// </summary>
        public string ______x__x_x__xx_xx_____(___xxx__xx_x____x_xxx_xx ___x___x______xx___xxx_, ___xxx__xx_x____x_xxx_xx _xxxx__x_x___x__x___x___,
            bool _x__x____x_xxxxx_x_____x = false)
            {
            // Either position being the sentinel yields an empty result.
            if (___x___x______xx___xxx_ == ___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_ ||
                _xxxx__x_x___x__x___x___ == ___xxx__xx_x____x_xxx_xx._xxxx___xx__xx_x____xx_)
                return "";

            string __x_xx___x__xx__x___ = "";
            // On a single line the result is the slice between the two columns.
            if (___x___x______xx___xxx_.____x____xxxxx_xxx__xxxx == _xxxx__x_x___x__x___x___.____x____xxxxx_xxx__xxxx)
                {
                __x_xx___x__xx__x___ = _x____xxxx__x_xx_x_xxx__(__x_x___xxxxxxx_x__xxxxx(___x___x______xx___xxx_.____x____xxxxx_xxx__xxxx),
                    ___x___x______xx___xxx_._x_x_xx__xxx_x___x_xx__x,
                    _xxxx__x_x___x__x___x___._x_x_xx__xxx_x___x_xx__x - ___x___x______xx___xxx_._x_x_xx__xxx_x___x_xx__x);
                if (_x__x____x_xxxxx_x_____x)
                    __x_xx___x__xx__x___ = _x__xx__xx__x_x___xx_x(__x_xx___x__xx__x___);

                return __x_xx___x__xx__x___;
                }
            // Across lines, the result is the first line's tail from the start column, a literal,
            // each middle line whole followed by a literal, and then the last line's head up to
            // the end column.
            string _x___x___xx____x__ = __x_x___xxxxxxx_x__xxxxx(___x___x______xx___xxx_.____x____xxxxx_xxx__xxxx);
            _x___x___xx____x__ = _x____xxxx__x_xx_x_xxx__(_x___x___xx____x__,
                    ___x___x______xx___xxx_._x_x_xx__xxx_x___x_xx__x, -1);

            string _xxxx______x___x_xx_xx__ = __x_x___xxxxxxx_x__xxxxx(_xxxx__x_x___x__x___x___.____x____xxxxx_xxx__xxxx);
            _xxxx______x___x_xx_xx__ = _x____xxxx__x_xx_x_xxx__(
                _xxxx______x___x_xx_xx__, 0,
                _xxxx__x_x___x__x___x___._x_x_xx__xxx_x___x_xx__x);

            StringBuilder _xxxx__x_xx_xxxxx_x__x_xx = new StringBuilder();
            _xxxx__x_xx_xxxxx_x__x_xx.Append(_x___x___xx____x__ + _x_x__x__xxx_x___x______("¸", "\u009E/e\u007FI}äOhë"
                ));
            // Middle lines are those strictly between the two line indices; none are added when
            // the lines are adjacent.
            for (int _xx_xx_x_x_x_x__x___xx_x = ___x___x______xx___xxx_.____x____xxxxx_xxx__xxxx + 1; _xx_xx_x_x_x_x__x___xx_x <
                    _xxxx__x_x___x__x___x___.____x____xxxxx_xxx__xxxx; _xx_xx_x_x_x_x__x___xx_x++)
                _xxxx__x_xx_xxxxx_x__x_xx.Append(__x_x___xxxxxxx_x__xxxxx(_xx_xx_x_x_x_x__x___xx_x) +
                    _x_x__x__xxx_x___x______("¡", "XR à¤×"
                    ));
            _xxxx__x_xx_xxxxx_x__x_xx.Append(_xxxx______x___x_xx_xx__);

            string _x__xxx__xx__xxxx__ = _xxxx__x_xx_xxxxx_x__x_xx.ToString();
            // The optional transform is applied once to the joined text, not per line.
            if (_x__x____x_xxxxx_x_____x)
                _x__xxx__xx__xxxx__ = _x__xx__xx__x_x___xx_x(_x__xxx__xx__xxxx__);
            return _x__xxx__xx__xxxx__;
            }
        #endregion

        #region Generics
        /// <summary>
        /// Selects the word around the specified character position.
        /// </summary>
        /// <param name="_xx____xx_xx__xx__xx__xx">The character position that it select a word based on this character.</param>
        /// <param name="_x__xx__xx_____x_xxxxxx">Returns the start character position of the selected word.</param>
        /// <param name="_xx_xx_x_x__x_xxx_x_x_">Returns the position after the end of the selected word. This is the same
        /// as <paramref name="_xx____xx_xx__xx__xx__xx"/> if no word is selected.</param>
        public string _xxx_xxx__xx__xxx_x_xx__(___xxx__xx_x____x_xxx_xx _xx____xx_xx__xx__xx__xx, out ___xxx__xx_x____x_xxx_xx _x__xx__xx_____x_xxxxxx, out ___xxx__xx_x____x_xxx_xx _xx_xx_x_x__x_xxx_x_x_)
            {
            // Selects the run of word characters around the given column. It works on a copy of
            // the line in which characters reported by the callback or accepted by a second
            // predicate are turned into spaces.
            string __x_xx___x__xx__x___ = __x_x___xxxxxxx_x__xxxxx(_xx____xx_xx__xx__xx__xx.____x____xxxxx_xxx__xxxx);

            char[] __x____x_x_xx_x_x_xxx_x = __x_xx___x__xx__x___.ToCharArray();
            bool _xx_xx______xxx_xxxxxxx = false;
            // The callback reports start and length pairs. Those characters are blanked in place,
            // so the line keeps its length and column positions stay valid.
            WelreLio._x_xx___x_xx__x______xx.______xxx_xx_x_xxx__.___x__xx_xx__xx_x_x__x_.
                _xx_x_xx___xxxxxxx_xx__x(__x_xx___x__xx__x___, delegate (int ___x_x_xxx_x__x_x__xx_x_, int __xxx_xxx__x__x___xxx__)
                {
                _xx_xx______xxx_xxxxxxx = true;
                for (int _____x__x__x_x__x___ = ___x_x_xxx_x__x_x__xx_x_; _____x__x__x_x__x___ < ___x_x_xxx_x__x_x__xx_x_ + __xxx_xxx__x__x___xxx__; _____x__x__x_x__x___++)
                    __x____x_x_xx_x_x_xxx_x[_____x__x__x_x__x___] = ' ';
                });
            // Characters accepted by this predicate are blanked as well, so they can never be part
            // of the selected word.
            for (int __x_xxxx_x_x__x__x___ = 0; __x_xxxx_x_x__x__x___ < __x____x_x_xx_x_x_xxx_x.Length; __x_xxxx_x_x__x__x___++)
                if (__xx__x_x_x_xxxxxxx__xx_.___x__x__x__xxx_x__x__(__x____x_x_xx_x_x_xxx_x[__x_xxxx_x_x__x__x___]))
                    {
                    __x____x_x_xx_x_x_xxx_x[__x_xxxx_x_x__x__x___] = ' ';
                    _xx_xx______xxx_xxxxxxx = true;
                    }
            // The line is rebuilt only when something was blanked; otherwise the original string
            // is reused.
            if (_xx_xx______xxx_xxxxxxx)
                __x_xx___x__xx__x___ = new string(__x____x_x_xx_x_x_xxx_x);

            // A column past the line end, or one not holding a word character, gives an empty word
            // with both outputs set to the input position.
            if (_xx____xx_xx__xx__xx__xx._x_x_xx__xxx_x___x_xx__x >= __x_xx___x__xx__x___.Length ||
                !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(__x_xx___x__xx__x___[_xx____xx_xx__xx__xx__xx._x_x_xx__xxx_x___x_xx__x]))
                {
                _x__xx__xx_____x_xxxxxx = _xx_xx_x_x__x_xxx_x_x_ = _xx____xx_xx__xx__xx__xx;
                return "";
                }

            // Walks left while word characters continue; the start ends at the leftmost one.
            int _xxxxx___x_xx_x__x_ = -1;
            for (int _xx_xxx_x_x__x__xxx_ = _xx____xx_xx__xx__xx__xx._x_x_xx__xxx_x___x_xx__x; _xx_xxx_x_x__x__xxx_ >= 0; _xx_xxx_x_x__x__xxx_--)
                if (!WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(__x_xx___x__xx__x___[_xx_xxx_x_x__x__xxx_]))
                    break;
                else
                    _xxxxx___x_xx_x__x_ = _xx_xxx_x_x__x__xxx_;

            int _x_x_x_xxx_xx_xx__xx = -1;
            // Walks right the same way to find the last word character. For example, in "ab cd" at
            // column 4, the start is 3 and the last is 4, so the outputs are columns 3 and 5 and
            // the word is "cd".
            for (int _xxxx_x_xx___xx_x__ = _xx____xx_xx__xx__xx__xx._x_x_xx__xxx_x___x_xx__x;
                _xxxx_x_xx___xx_x__ < __x_xx___x__xx__x___.Length; _xxxx_x_xx___xx_x__++)
                if (!WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(__x_xx___x__xx__x___[_xxxx_x_xx___xx_x__]))
                    break;
                else
                    _x_x_x_xxx_xx_xx__xx = _xxxx_x_xx___xx_x__;
            // The end output is one past the last word character.
            _x__xx__xx_____x_xxxxxx = new ___xxx__xx_x____x_xxx_xx(_xx____xx_xx__xx__xx__xx.____x____xxxxx_xxx__xxxx, _xxxxx___x_xx_x__x_);
            _xx_xx_x_x__x_xxx_x_x_ = new ___xxx__xx_x____x_xxx_xx(_xx____xx_xx__xx__xx__xx.____x____xxxxx_xxx__xxxx, _x_x_x_xxx_xx_xx__xx + 1);
            return __x_xx___x__xx__x___.Substring(_xxxxx___x_xx_x__x_, _x_x_x_xxx_xx_xx__xx - _xxxxx___x_xx_x__x_ + 1);
            }
            

        /// <summary>
        /// Tests the first of the two characters the helper reports for the column against either
        /// of two predicates; the second character is not used.
        /// </summary>
        public bool _xx_x_x_x_____x_x_x_xx(___xxx__xx_x____x_xxx_xx _xxx_x__xxxx__xx_xx___x)
            {
            char __xx_x_xxxxxxx_xxx__xx_x_, ___xx_x_x_xxx_xxx___x;
            WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._x_x_x____xxxx___xxx_x_x(
                __x_x___xxxxxxx_x__xxxxx(_xxx_x__xxxx__xx_xx___x.____x____xxxxx_xxx__xxxx),
                _xxx_x__xxxx__xx_xx___x._x_x_xx__xxx_x___x_xx__x, out __xx_x_xxxxxxx_xxx__xx_x_,
                out ___xx_x_x_xxx_xxx___x);
            return WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._xxx__xxx_x_xxx_xxx____(__xx_x_xxxxxxx_xxx__xx_x_)
                || WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.__xx_x_xxxxxxx_xxx__xx_x(__xx_x_xxxxxxx_xxx__xx_x_);
            }

        /// <summary>
        /// True only when both characters reported for the column are word characters.
        /// </summary>
        public bool _xxxx____x_xx___x____x_x(___xxx__xx_x____x_xxx_xx _xxx_x_____xx___x___xx_)
            {
            char __xx_x_xxxxxxx_xxx__xx_x_, ___xx_x_x_xxx_xxx___x;
            WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._x_x_x____xxxx___xxx_x_x(
                __x_x___xxxxxxx_x__xxxxx(_xxx_x_____xx___x___xx_.____x____xxxxx_xxx__xxxx),
                _xxx_x_____xx___x___xx_._x_x_xx__xxx_x___x_xx__x, out __xx_x_xxxxxxx_xxx__xx_x_,
                out ___xx_x_x_xxx_xxx___x);
            return WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(__xx_x_xxxxxxx_xxx__xx_x_) &&
                WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(___xx_x_x_xxx_xxx___x);
            }

        /// <summary>
        /// True when the first reported character is not a word character and the second is.
        /// </summary>
        public bool ________x__x___x_x_x__xx(___xxx__xx_x____x_xxx_xx _x___xxxx_x_xx______xx__)
            {
            char __xx_x_xxxxxxx_xxx__xx_x_, ___xx_x_x_xxx_xxx___x;
            WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._x_x_x____xxxx___xxx_x_x(
                __x_x___xxxxxxx_x__xxxxx(_x___xxxx_x_xx______xx__.____x____xxxxx_xxx__xxxx),
                _x___xxxx_x_xx______xx__._x_x_xx__xxx_x___x_xx__x, out __xx_x_xxxxxxx_xxx__xx_x_,
                out ___xx_x_x_xxx_xxx___x);
            return !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(
                __xx_x_xxxxxxx_xxx__xx_x_) &&
                WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(___xx_x_x_xxx_xxx___x);
            }
        
        /// <summary>
        /// True when the first reported character is a word character and the second is not.
        /// </summary>
        public bool _xxxx___xx__x_xx_x____xx(___xxx__xx_x____x_xxx_xx _x_xx_____xxxx__x____x_x)
            {
            char __xx_x_xxxxxxx_xxx__xx_x_, ___xx_x_x_xxx_xxx___x;
            WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_._x_x_x____xxxx___xxx_x_x(
                __x_x___xxxxxxx_x__xxxxx(_x_xx_____xxxx__x____x_x.____x____xxxxx_xxx__xxxx),
                _x_xx_____xxxx__x____x_x._x_x_xx__xxx_x___x_xx__x, out __xx_x_xxxxxxx_xxx__xx_x_,
                out ___xx_x_x_xxx_xxx___x);
            return WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(__xx_x_xxxxxxx_xxx__xx_x_) &&
                !WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_.___x_____x_xx_x_x__xx(___xx_x_x_xxx_xxx___x);
            }

        /// <summary>
        /// Gets the first and last line numbers of the block that holds the line
        /// <paramref name="_xx__x__x_x____xx_x_x_x_"/>.
        /// </summary>
        /// <param name="_xx__x__x_x____xx_x_x_x_">The line number.</param>
        /// <param name="____xxxxxxxxxxxxx_xxx_x_">Returns the start line number of the block.</param>
        /// <param name="_x__x__xx__x____x__xxxx">Returns the end line number of the block.</param>
        void _x_x___x___x__xx__x__(int _xx__x__x_x____xx_x_x_x_,
            out int ____xxxxxxxxxxxxx_xxx_x_, out int _x__x__xx__x____x__xxxx)
            {
            // The end line is derived from the block's size. An empty block, produced for an index
            // at or past the line count, gives an end one before the start.
            List<string> _xx__x___xxx__xxxxx___x_xx = _xx__x_xxx_x__xxx__x__x_(_xx__x__x_x____xx_x_x_x_, out ____xxxxxxxxxxxxx_xxx_x_);
            _x__x__xx__x____x__xxxx = ____xxxxxxxxxxxxx_xxx_x_ + _xx__x___xxx__xxxxx___x_xx.Count - 1;
            }

        /// <summary>
        /// Collects the lines forming a block around the given line, walking outward until lines
        /// accepted by the boundary predicate. Its out value is the index of the block's first
        /// line.
        /// </summary>
        public List<string> _xx__x_xxx_x__xxx__x__x_
            (int __x_xx_xxxx_x_x_x_xx_xx,
                out int __xxx_x_x__xx___x_xxx_)
            {
            List<string> _xx__x___xxx__xxxxx___x_xx = new List<string>();
            LinkedList<string> __x_x___x____xx_x_xxx_x_ = new LinkedList<string>();
            // The start defaults to the requested line and moves back only when earlier lines are
            // actually included.
            __xxx_x_x__xx___x_xxx_ = __x_xx_xxxx_x_x_x_xx_xx;

            // An index at or past the line count yields an empty list.
            if (__x_xx_xxxx_x_x_x_xx_xx < ___xx_xxxx_xx____xxxx_x)
                {
                string _xx__xx__x_xx______ = __x_x___xxxxxxx_x__xxxxx(__x_xx_xxxx_x_x_x_xx_xx);
                // The optional rewrite applies only to the requested line, not to its neighbours.
                if (_x___xxxx_x__x__xx____x_(_xx__xx__x_xx______))
                    _xx__xx__x_xx______ = _x_______xx_x_xx__xxxx_x(_xx__xx__x_xx______, __x_xx_xxxx_x_x_x_xx_xx);

                // When the flag field is false, or the line itself is a boundary, the block is
                // just this line.
                if (!_x___xxxx_xxxx_xxx_____x || ____x_____x__xxx__x__.__xxxx_xxxxxx__xx___x_x_
                    (_xx__xx__x_xx______))
                    _xx__x___xxx__xxxxx___x_xx.Add(_xx__xx__x_xx______);

                else
                    {
                    // Walks backward until a boundary line or the top of the text, prepending each
                    // line with a literal appended.
                    int _xxxxx_x_x_xx_xx_xxx__x_ = __x_xx_xxxx_x_x_x_xx_xx - 1;
                    bool _xx_x___x_xx_xx_x_x = true;
                    for (; _xxxxx_x_x_xx_xx_xxx__x_ >= 0; _xxxxx_x_x_xx_xx_xxx__x_--)
                        {
                        string _xx_x_x_x_x__xx_xx__x_ = __x_x___xxxxxxx_x__xxxxx(_xxxxx_x_x_xx_xx_xxx__x_);
                        if (____x_____x__xxx__x__.__xxxx_xxxxxx__xx___x_x_(_xx_x_x_x_x__xx_xx__x_))
                            break;

                        // Any preceding line not starting with the literal prefix (compared
                        // ignoring case) clears the flag.
                        if (!_xx_x_x_x_x__xx_xx__x_.StartsWith(_x_x__x__xxx_x___x______("+29\0", ""
                            ),
                            StringComparison.OrdinalIgnoreCase))
                            _xx_x___x_xx_xx_x_x = false;

                        __xxx_x_x__xx___x_xxx_ = _xxxxx_x_x_xx_xx_xxx__x_;
                        __x_x___x____xx_x_xxx_x_.AddFirst(_xx_x_x_x_x__xx_xx__x_ +
                            _x_x__x__xxx_x___x______("ç", "¹¦´²¥#\u0097mXÔµhÖ"
                            ));
                        }
                    // When every preceding line has the prefix, including when there are none,
                    // they are dropped and the start reverts to the requested line.
                    if (_xx_x___x_xx_xx_x_x)
                        __xxx_x_x__xx___x_xxx_ = __x_xx_xxxx_x_x_x_xx_xx;
                    else
                        _xx__x___xxx__xxxxx___x_xx.AddRange(__x_x___x____xx_x_xxx_x_);

                    _xx__x___xxx__xxxxx___x_xx.Add(_xx__xx__x_xx______);
                    // Lines are added forward until a boundary unless every preceding line and the
                    // requested line all start with their prefixes.
                    if (!_xx_x___x_xx_xx_x_x || !_xx__xx__x_xx______.StartsWith(_x_x__x__xxx_x___x______("29\0\u0007", "ÑNA°Ã¿¦\u009B"),
                        StringComparison.OrdinalIgnoreCase))
                        {
                        _xxxxx_x_x_xx_xx_xxx__x_ = __x_xx_xxxx_x_x_x_xx_xx + 1;
                        for (; _xxxxx_x_x_xx_xx_xxx__x_ < ___xx_xxxx_xx____xxxx_x; _xxxxx_x_x_xx_xx_xxx__x_++)
                            {
                            string _x_xx_x_____x_xxx___x = __x_x___xxxxxxx_x__xxxxx(_xxxxx_x_x_xx_xx_xxx__x_);
                            if (____x_____x__xxx__x__.__xxxx_xxxxxx__xx___x_x_(_x_xx_x_____x_xxx___x))
                                break;

                            _xx__x___xxx__xxxxx___x_xx.Add(_x_xx_x_____x_xxx___x);
                            }
                        }
                    }
                }

            return _xx__x___xxx__xxxxx___x_xx;
            }

        /// <summary>
        /// Selected line for underline that starts at <paramref name="_x___xxxx__xx__xxx__xxx"/>
        /// </summary>
        /// <param name="_x___xxxx__xx__xxx__xxx">The line number to underline.</param>
        /// <param name="__x__xx__xxx____xxxxxxxx">Returns the selected line</param>
        /// <param name="_xx__xx__x_xxxx__xxxxx_">Returns the leading characters before <paramref name="__x__xx__xxx____xxxxxxxx"/></param>
        /// <param name="______x___xx___x_x_xxx_">Returns the ending characters after <paramref name="__x__xx__xxx____xxxxxxxx"/></param>
        public void _x___xx_xx_x____x__(int _x___xxxx__xx__xxx__xxx, out string __x__xx__xxx____xxxxxxxx,
            out string _xx__xx__x_xxxx__xxxxx_, out string ______x___xx___x_x_xxx_)
            {
            // Splits the block around a line into the text before it, the line itself and the text
            // after it. The block always contains the requested line when it is non-empty, so the
            // index arithmetic stays in range.
            List<string> _xx__x___xxx__xxxxx___x_xx = _xx__x_xxx_x__xxx__x__x_(_x___xxxx__xx__xxx__xxx,
                out int ____xxxxxxxxxxxxx_xxx_x_);
            if (_xx__x___xxx__xxxxx___x_xx.Count == 0)
                {
                __x__xx__xxx____xxxxxxxx = "";
                _xx__xx__x_xxxx__xxxxx_ = ______x___xx___x_x_xxx_ = "";
                return;
                }
            StringBuilder _xx_x___x_xxxxx_x_xx = new StringBuilder();
            StringBuilder __xx__xx_x_xxxx_x_xx_ = new StringBuilder();

            // Each earlier line is followed by a literal. These lines may already carry the suffix
            // added while walking backward.
            for (int _x__xx___x_x__x___ = ____xxxxxxxxxxxxx_xxx_x_; _x__xx___x_x__x___ < _x___xxxx__xx__xxx__xxx; _x__xx___x_x__x___++)
                __xx__xx_x_xxxx_x_xx_.Append(_xx__x___xxx__xxxxx___x_xx[_x__xx___x_x__x___ - ____xxxxxxxxxxxxx_xxx_x_] +
                    _x_x__x__xxx_x___x______("§", ""));
            __x__xx__xxx____xxxxxxxx = _xx__x___xxx__xxxxx___x_xx[_x___xxxx__xx__xxx__xxx - ____xxxxxxxxxxxxx_xxx_x_];
            // Each later line is preceded by a literal; the loop runs to the block's last line.
            for (int _xxx__x_x_xx_x____x = _x___xxxx__xx__xxx__xxx + 1; _xxx__x_x_xx_x____x - ____xxxxxxxxxxxxx_xxx_x_ < _xx__x___xxx__xxxxx___x_xx.Count; _xxx__x_x_xx_x____x++)
                _xx_x___x_xxxxx_x_xx.Append(_x_x__x__xxx_x___x______("\u0013", "ìêÛ¢¹Ó") +
                    _xx__x___xxx__xxxxx___x_xx[_xxx__x_x_xx_x____x - ____xxxxxxxxxxxxx_xxx_x_]);
            _xx__xx__x_xxxx__xxxxx_ = __xx__xx_x_xxxx_x_xx_.ToString();
            ______x___xx___x_x_xxx_ = _xx_x___x_xxxxx_x_xx.ToString();
            }

        /// <summary>
        /// Answers all underlining code elements.
        /// </summary>
        public _x__xxxxxxxxx_xxx__xx_xx[] ___x_xx_x___xxxxx_______ => _xx_x___xxx_x_____xxxx__.______xxx____xxx_x_xx == ______x_x_x_xxxx_xx_ ? ____x_____x__xxx__x__.___x____xxx_x___xxxxxx__ : _xx_x___xxx_x_____xxxx__.__x___xx_x_x_xx_xxx_____ == ______x_x_x_xxxx_xx_ ? (___xxxxxxxx__xx_x_x___.___xx_xx__x_xx_x_x__x__ ? ____x_____x__xxx__x__.__x__xx__xxxx_xx_x__x_x
                : ____x_____x__xxx__x__._x____xxx_______xxx_x_x) : null;

        /// <summary>
        /// Returns the static descriptor array as stored, so callers receive the same array
        /// instance each time.
        /// </summary>
        public _x__xxxxxxxxx_xxx__xx_xx[] _x______x_x_xx_x____x__ { get { return ____x_____x__xxx__x__.___x_xx________x___x__x_; } }
        #endregion


        /// <summary>
        /// A new (0, 0) position on every read.
        /// </summary>
        ___xxx__xx_x____x_xxx_xx _x__x_xx__x__x_x__xxx_xx
            {
            get { return new ___xxx__xx_x____x_xxx_xx(0, 0); }
            }

        ___xxx__xx_x____x_xxx_xx ____xxxx_x__xxx___x_xx
            {
            get
                {
                // With no lines the end is (0, 0). Otherwise it is the last line's index and its
                // length; for example, 3 lines with a last line "abc" give (2, 3).
                if (___xx_xxxx_xx____xxxx_x == 0) return new ___xxx__xx_x____x_xxx_xx(0, 0);
                return new ___xxx__xx_x____x_xxx_xx(___xx_xxxx_xx____xxxx_x - 1, __x_x___xxxxxxx_x__xxxxx(___xx_xxxx_xx____xxxx_x - 1).Length);
                }
            }

        /// <summary>
        /// Ignores its argument and always returns the type's Default value.
        /// </summary>
        __x______xxx_xx______ __x_x__x__x_x_____xxx__x(_xxxxx____x__xxxx_x__ _xxxx_____x_x_x__x_xx_xx)
            {
            return __x______xxx_xx______.Default;
            }
        }
    }
