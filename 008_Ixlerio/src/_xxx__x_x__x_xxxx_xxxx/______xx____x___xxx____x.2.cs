/*
 * Turns lists of ___valleren_x lines into text, and rebuilds those lists around blocks flagged
 * ___xxxxxxx_xxxxx_____xx. Each line holds a property object and a list of
 * _xxxx___x__x___xx_x_____ blocks. ___x__x____xx_x_xx_x__x writes one line: a prefix taken from
 * the line's properties, then each block's character inside markers that open and close as block
 * flags change between neighbours. It also reports where three kinds of flagged block fell in the
 * output. _xxxx_xx___xx_________x finds the first and last flagged blocks on lines flagged
 * _x_x_x_xxxx_xxx_xx__x_. __x___x_x_x__x______xxxx and _x_xxxx_xx__xx__xx___xx_ each return a new
 * list of new line objects built from the input lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Ixlerio._xxx__x_x__x_xxxx_xxxx {
    public partial class ______xx____x___xxx____x {
        /// <summary>
        /// Returns the text of one line. Each out value is set to the builder length at the moment
        /// a flagged block of the matching ____xxx_xxxxxx__x_xx_x__ kind has been written, so it is
        /// a character offset into the returned string. A later block of the same kind overwrites
        /// an earlier offset.
        /// </summary>
        private string ___x__x____xx_x_xx_x__x(___valleren_x _xxxx_x_x_xx___xxx_xxx, out int? __xx_xxxx__xx_x_xx____x_, out int? _xxx_xxxx__xx__xxxx__, out int? __x_xx_x__xx_x______xx_) {
            System.Text.StringBuilder builder;
            // All three offsets start as null, so a caller can tell a kind that never appeared
            // from an offset of 0.
            __xx_xxxx__xx_x_xx____x_ = __x_xx_x__xx_x______xx_ = _xxx_xxxx__xx__xxxx__ = null;
            builder = new System.Text.StringBuilder();
            _ = _xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__.__xx_xx_______xx_x__x;
            // The same string is appended once per unit of the count, so a count of 3 writes three
            // copies; zero writes nothing.
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x != 0) {
                for (int index = 0; index < _xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xxx__x_xx__x___xxxx__x; index++) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("\u0088\u009D", "²¥À\u009D\u000C\nº»En\u001BÂUÍ\u0011 "));
                }
            }
            // The prefix string is skipped both for Default and for
            // __xx__xxx_x__x_x_____xxx._x__xx_x__x_xx_x____xx.
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__ != _x__x__xxxxxx_x__xxxx___.Default && _xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__ != __xx__xxx_x__x_x_____xxx._x__xx_x__x_xx_x____xx) {
                builder.Append(_xxxxx_x___xx___xx_____x._x____xx_x____x_xx_____x(_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xxxx_xxx__xx_xxx_xx_x__));
            }
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___ != 0) {
                builder.Append(new string('\t', _xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__.__x_xxxx__xx___x_x_x___));
            }
            // The value cast to int gives the number of '#' characters, followed by one space. A
            // value whose integer is 2 writes "## ". Zero and _xxxxxxx____x___x_x_x_x write
            // nothing.
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ != 0 && _xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ != __xxx_____x__x_x__x_x__x._xxxxxxx____x___x_x_x_x) {
                builder.Append(new string('#', (int)_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_));
                builder.Append(' ');
            }
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._xxxxx_x_xx_xx_x___x__x) {
                builder.Append(_xx__xxxxxxx_x_x_x_x___x("º·", "X¦í"));
            }
            // If the flag is set but the kind matches neither case, nothing is added.
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._x_xxx_______xxxxxxxx_x) {
                switch (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__._x_x___x__x_x_x_xx__x) {
                    case _xx___xxx_xxx_xxxxxx___.__xx__xx_x_xxx__x_____x_:
                        builder.Append(_xx__xxxxxxx_x_x_x_x___x(".,", "\u0003\u0098&CBØñ\rï"));
                        break;
                    case _xx___xxx_xxx_xxxxxx___.__xxxx_x_xx_x__x___:
                        builder.Append(_xx__xxxxxxx_x_x_x_x___x("¸¼", "µ\u009D¤\u009D\u000C"));
                        break;
                }
            }
            if (_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__.__xxxxx____x_x_x_x___x_) {
                builder.Append(_xxxx_x_x_xx___xxx_xxx._xx_xx__xxxxx_x__xxx__.__xxxxx_xx_xx_xxxx_x_xxx + _xx__xxxxxxx_x_x_x_x___x("ËÌ", "&©"));
            }
            // These five values hold what the previous block had, so each block is compared with
            // its predecessor. They start empty or null so that nothing is closed before the first
            // block.
            string noEmptyBlockChar = "";
            SKColor color = SKColor.Empty;
            SKColor backgroundColor = SKColor.Empty;
            string option = null;
            string languageValue = null;
            // A block built with no character and false stands in as the predecessor of the first
            // block, so any flag set on block 0 counts as newly opened.
            _xxxx___x__x___xx_x_____ prevOptions = new _xxxx___x__x___xx_x_____(default(char?), false);
            // The loop runs one step past the last block. On that step a blank block like the
            // starting one is compared, so every marker still open after the last real block gets
            // its closer.
            for (int i = 0; i < _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____.Count + 1; i++) {
                // On the extra step a new blank block is used, so the list is never indexed past
                // its end.
                _xxxx___x__x___xx_x_____ currencyOptions = i == _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____.Count ? new _xxxx___x__x___xx_x_____(default(char?), false) : _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____[i];
                bool emptySpace = currencyOptions.__x_xxxx_xxxx_x_______x == ' ';
                // nextOptions is null on the last real block and on the extra step, which turns
                // off the carry-over across spaces below.
                var nextOptions = i < _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____.Count - 1 ? _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____[i + 1] : null;
                // Closers are written first, in the reverse order of the openers further down, so
                // markers nest and the innermost closes first. A closer fires only when its flag
                // or value is on for the previous block and off or different for this one.
                if (!currencyOptions._xxxx___x__xxxx_xxx_x_x && prevOptions._xxxx___x__xxxx_xxx_x_x) {
                    builder.Append(prevOptions.____xx____xx_x_x_x____);
                }
                if (!currencyOptions._xxxx_x_____xx_________ && prevOptions._xxxx_x_____xx_________) {
                    builder.Append(___xx__xxxxxx_x_x__x__x);
                }
                // When _xxxxxx___x__xx_xxxxx__x changes, the previous group is closed by writing
                // the previous block's value between two fixed strings. The matching '[' is
                // written lower down when the new value is non-empty.
                if (currencyOptions._xxxxxx___x__xx_xxxxx__x != noEmptyBlockChar && !string.IsNullOrEmpty(noEmptyBlockChar)) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("\u0083Í", "ú°®\u0084y") + prevOptions._xxxxxx___x__xx_xxxxx__x + _xx__xxxxxxx_x_x_x_x___x("y", "Y§"));
                }
                if (currencyOptions.___xxx______xx_x____xx != languageValue && languageValue != null) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("õÈ", "Ý¨´A") + languageValue + _xx__xxxxxxx_x_x_x_x___x("­", "üt"));
                }
                // The closer writes the colour held by the previous block, formatted by the
                // WelreLio helper, between two fixed strings. SKColor.Empty means no colour was
                // open.
                if (currencyOptions._x_x__x_x_xxxx__xx__x_ != backgroundColor && backgroundColor != SKColor.Empty) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("ÞÃ\u0081\u008Dxdj+?FJQR'5! 2\u0007G\u0012\u0017\u0013éÿ®", "°ü\u009E\u0098:®=º")
                        + WelreLio._x__xx_________xxx___x_._xxx__x_xx____x_xx_x__xx._xxx_xxx___xxx_xxx_x____(backgroundColor) +
                        _xx__xxxxxxx_x_x_x_x___x("»§Áß", "@ÆÔñôÏÓ"));
                }
                if (currencyOptions.__x__xx__x_x_xxxxxx_x_x != color && color != SKColor.Empty) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("+0lRTX^\u007Fk382\n\u001EI", "±\u00A0\u0096(+Ì{")
                        + WelreLio._x__xx_________xxx___x_._xxx__x_xx____x_xx_x__xx._xxx_xxx___xxx_xxx_x____(color) +
                        _xx__xxxxxxx_x_x_x_x___x("¯½¡ß\u0093", "\u0083GhZàåx\u000CqÍï"));
                }
                if (currencyOptions.__xxxx__x____x_xx_x_xx_x != option && option != null) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("×Ü\u0088ws}}\"\u0004K[U6d663\u000C\0\n@", "ãÎÀ„¯µ˜¹«‹") + option + _xx__xxxxxxx_x_x_x_x___x("®º\u00A0Ü\u0092", "½\u000C\u008F3c`±"));
                }
                if (!emptySpace) {
                    // These two markers change state only at a block with a character, a block
                    // with the ___xxxxxxx_xxxxx_____xx flag, or the extra step, and never at a
                    // space. A run of blocks without a character therefore does not split them.
                    if (currencyOptions.__x_xxxx_xxxx_x_______x.HasValue || currencyOptions.___xxxxxxx_xxxxx_____xx || i == _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____.Count) {
                        if (!currencyOptions.____xxx_________xxxx_x__ && prevOptions.____xxx_________xxxx_x__) {
                            builder.Append(_x____xx_x_xx__x_xxx_xxx);
                        }
                    }
                }
                if (!emptySpace) {
                    if (currencyOptions.__x_xxxx_xxxx_x_______x.HasValue || currencyOptions.___xxxxxxx_xxxxx_____xx || i == _xxxx_x_x_xx___xxx_xxx.___x_xx_xx______x_x____.Count) {
                        if (!currencyOptions.____x_x_x__x_xx_xx_xxxxx && prevOptions.____x_x_x__x_xx_xx_xxxxx) {
                            builder.Append(__xxx_x______xx_______xx);
                        }
                    }
                }
                // A space whose neighbours share the same setting takes the previous setting
                // instead of closing. A flag set on the blocks for 'a' and 'b' with a space
                // between them therefore stays open across the space, with no close and reopen.
                if (!currencyOptions._xxx_xxx___x___xx__xxxx && prevOptions._xxx_xxx___x___xx__xxxx) {
                    if (emptySpace && nextOptions != null && prevOptions._xxx_xxx___x___xx__xxxx == nextOptions._xxx_xxx___x___xx__xxxx) {
                        currencyOptions._xxx_xxx___x___xx__xxxx = prevOptions._xxx_xxx___x___xx__xxxx;
                    } else if (currencyOptions._xxx_xxx___x___xx__xxxx) {
                        builder.Append(___x___x__x_x_x__xx_xxxx);
                    } else {
                        builder.Append(_x_x______xxxx_xx__xxxx_);
                    }
                }
                if (!currencyOptions._____x__x_xxx_x__x__xxx_ && prevOptions._____x__x_xxx_x__x__xxx_) {
                    if (emptySpace && nextOptions != null && prevOptions._____x__x_xxx_x__x__xxx_ == nextOptions._____x__x_xxx_x__x__xxx_) {
                        currencyOptions._____x__x_xxx_x__x__xxx_ = prevOptions._____x__x_xxx_x__x__xxx_;
                    } else if (currencyOptions._____x__x_xxx_x__x__xxx_) {
                        builder.Append(_xx____xx_______xx_x____);
                    } else {
                        builder.Append(__xx__xx___xxxx__xx_xxxx);
                    }
                }
                // Which of the two closers is written depends on the static setting
                // ____xxx__xx___x_x__xxx, not on the block.
                if (!currencyOptions._xxx_xx____xxxxx___xxx && prevOptions._xxx_xx____xxxxx___xxx) {
                    if (emptySpace && nextOptions != null && prevOptions._xxx_xx____xxxxx___xxx == nextOptions._xxx_xx____xxxxx___xxx) {
                        currencyOptions._xxx_xx____xxxxx___xxx = prevOptions._xxx_xx____xxxxx___xxx;
                    } else if (_x_x_x___x_x_xxxxx_x__.____xxx__xx___x_x__xxx) {
                        builder.Append(__xxx_x_xxx__x_x_xx___xx);
                    } else {
                        builder.Append(__xxx__xx_x_x____x___);
                    }
                }
                // This flag uses the same string, _x_xxxx_xx_____xx_xx__x_, both to close and to
                // open.
                if (!currencyOptions.__xxxxx_xx________x__ && prevOptions.__xxxxx_xx________x__) {
                    if (emptySpace && nextOptions != null && prevOptions.__xxxxx_xx________x__ == nextOptions.__xxxxx_xx________x__) {
                        currencyOptions.__xxxxx_xx________x__ = prevOptions.__xxxxx_xx________x__;
                    } else {
                        builder.Append(_x_xxxx_xx_____xx_xx__x_);
                    }
                }
                // Openers start here and mirror the closers above in reverse order. The space rule
                // also applies: a flagged space between two unflagged neighbours takes their
                // setting and opens nothing.
                if (currencyOptions.__xxxxx_xx________x__ && !prevOptions.__xxxxx_xx________x__) {
                    if (emptySpace && nextOptions != null && prevOptions.__xxxxx_xx________x__ == nextOptions.__xxxxx_xx________x__) {
                        currencyOptions.__xxxxx_xx________x__ = prevOptions.__xxxxx_xx________x__;
                    } else {
                        builder.Append(_x_xxxx_xx_____xx_xx__x_);
                    }
                }
                if (currencyOptions._xxx_xx____xxxxx___xxx && !prevOptions._xxx_xx____xxxxx___xxx) {
                    if (emptySpace && nextOptions != null && prevOptions._xxx_xx____xxxxx___xxx == nextOptions._xxx_xx____xxxxx___xxx) {
                        currencyOptions._xxx_xx____xxxxx___xxx = prevOptions._xxx_xx____xxxxx___xxx;
                    } else if (_x_x_x___x_x_xxxxx_x__.____xxx__xx___x_x__xxx) {
                        builder.Append(__xxx_x_xxx__x_x_xx___xx);
                    } else {
                        builder.Append(__xxx__xx_x_x____x___);
                    }
                }
                if (currencyOptions._____x__x_xxx_x__x__xxx_ && !prevOptions._____x__x_xxx_x__x__xxx_) {
                    if (emptySpace && nextOptions != null && prevOptions._____x__x_xxx_x__x__xxx_ == nextOptions._____x__x_xxx_x__x__xxx_) {
                        currencyOptions._____x__x_xxx_x__x__xxx_ = prevOptions._____x__x_xxx_x__x__xxx_;
                    } else if (currencyOptions._____x__x_xxx_x__x__xxx_) {
                        builder.Append(_xx____xx_______xx_x____);
                    } else {
                        builder.Append(__xx__xx___xxxx__xx_xxxx);
                    }
                }
                if (currencyOptions._xxx_xxx___x___xx__xxxx && !prevOptions._xxx_xxx___x___xx__xxxx) {
                    if (emptySpace && nextOptions != null && prevOptions._xxx_xxx___x___xx__xxxx == nextOptions._xxx_xxx___x___xx__xxxx) {
                        currencyOptions._xxx_xxx___x___xx__xxxx = prevOptions._xxx_xxx___x___xx__xxxx;
                    } else if (currencyOptions._xxx_xxx___x___xx__xxxx) {
                        builder.Append(___x___x__x_x_x__xx_xxxx);
                    } else {
                        builder.Append(_x_x______xxxx_xx__xxxx_);
                    }
                }
                // These two openers follow the same rule as their closers: only at blocks with a
                // character or the ___xxxxxxx_xxxxx_____xx flag, never at a space.
                if (!emptySpace) {
                    if (currencyOptions.__x_xxxx_xxxx_x_______x.HasValue || currencyOptions.___xxxxxxx_xxxxx_____xx) {
                        if (currencyOptions.____x_x_x__x_xx_xx_xxxxx && !prevOptions.____x_x_x__x_xx_xx_xxxxx) {
                            builder.Append(__xxx_x______xx_______xx);
                        }
                    }
                }
                if (!emptySpace) {
                    if (currencyOptions.__x_xxxx_xxxx_x_______x.HasValue || currencyOptions.___xxxxxxx_xxxxx_____xx) {
                        if (currencyOptions.____xxx_________xxxx_x__ && !prevOptions.____xxx_________xxxx_x__) {
                            builder.Append(_x____xx_x_xx__x_xxx_xxx);
                        }
                    }
                }
                // The openers for option, colours and language write only fixed strings. Their
                // values are written by the matching closers above when the run ends.
                if (currencyOptions.__xxxx__x____x_xx_x_xx_x != option && currencyOptions.__xxxx__x____x_xx_x_xx_x != null) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("é¡", "¢\u00A0NB=¥\u009Fº\u000CTGÅ"));
                }
                if (currencyOptions.__x__xx__x_x_xxxxxx_x_x != color && currencyOptions.__x__xx__x_x_xxxxxx_x_x != SKColor.Empty) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("Î\u0080", "êkŒ6F"));
                }
                if (currencyOptions._x_x__x_x_xxxx__xx__x_ != backgroundColor && currencyOptions._x_x__x_x_xxxx__xx__x_ != SKColor.Empty) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("\u0090Ê", "O\u0095 ¥Ý"));
                }
                if (currencyOptions.___xxx______xx_x____xx != languageValue && currencyOptions.___xxx______xx_x____xx != null) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("\u0015M", "ü{\u0016\u00A0<®ähG"));
                }
                // '[' opens a group when _xxxxxx___x__xx_xxxxx__x changes to a non-empty value.
                // The closer above adds the old value after the group's text.
                if (currencyOptions._xxxxxx___x__xx_xxxxx__x != noEmptyBlockChar && !string.IsNullOrEmpty(currencyOptions._xxxxxx___x__xx_xxxxx__x)) {
                    builder.Append('[');
                }
                if (currencyOptions._xxxx_x_____xx_________ && !prevOptions._xxxx_x_____xx_________) {
                    builder.Append(___xx__xxxxxx_x_x__x__x);
                }
                if (currencyOptions._xxxx___x__xxxx_xxx_x_x && !prevOptions._xxxx___x__xxxx_xxx_x_x) {
                    builder.Append(currencyOptions.____xx____xx_x_x_x____);
                }
                // If the text field of _x_x_xx__x_x____x__xx__x starts with the
                // _x__xx__xx_xxx_xxx__x_x_ prefix, it is parsed and only its Expression is written
                // between two fixed strings. An empty Expression writes nothing.
                if (currencyOptions._xx_x__x_xxx_xx_xxxx__x) {
                    if (currencyOptions._x_x_xx__x_x____x__xx__x.Value.__xx_______xx_xxxx____x.StartsWith(_xx__xxx__xxxxxxx_x__x_._x__xx__xx_xxx_xxx__x_x_)) {
                        _x_x____xxxx_xxx__x___xx args = _x_x____xxxx_xxx__x___xx._xxx_x_xx_xx_xx_xxxxxxxx(currencyOptions._x_x_xx__x_x____x__xx__x.Value.__xx_______xx_xxxx____x);
                        if (args.Expression.Length > 0) {
                            builder.Append(_xx__xxxxxxx_x_x_x_x___x("ts", "\u008FxqÖøqö") + args.Expression + _xx__xxxxxxx_x_x_x_x___x("\u0006\r", "zâ²\u0012\u0086"));
                        }
                    } else {
                        // Without the prefix, both fields of the value are written, each set
                        // between fixed strings.
                        builder.Append(_xx__xxxxxxx_x_x_x_x___x("ºù", "h£¶Ÿ¯©§") + currencyOptions._x_x_xx__x_x____x__xx__x.Value._x__x____xxxxxxx_____ + _xx__xxxxxxx_x_x_x_x___x("³Ý", "ñ0\u009B1¢")
                            + currencyOptions._x_x_xx__x_x____x__xx__x.Value.__xx_______xx_xxxx____x + _xx__xxxxxxx_x_x_x_x___x("Ù", "RU3\u0016¯\rË¿p\u0015ý%Ê"));
                    }
                }
                if (currencyOptions.___x_xx_x_____xxx___xx) {
                    builder.Append(currencyOptions.____xx___x_xx___x_xxxx);
                }
                if (currencyOptions.___xx_xxx_xxx_xx_x___x__) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("\u009AÏÆ\u0085", ""));
                }
                if (currencyOptions._x_xx_x___xx___xx___x_) {
                    builder.Append(_xxxxx_x___xx___xx_____x.__x___xx_x__xxx__xxxx);
                }

                if (currencyOptions.___x_x_x__xxx_x__x_xxx_x) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("°\u0089\u0086", "\u0015Æ\u0082?¿xØrÍ·\u0011º-"));
                }

                if (currencyOptions.__x_xx___x_x____xx__x_xx) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("ÆßÔ,%\";0\t\u0006", "íÕÉÇÆË"));
                }

                if (currencyOptions._xx__xxxx_x_x__xx__xx__) {
                    builder.Append(_xx__xxxxxxx_x_x_x_x___x("Z!(", "]Á#÷É\u0091×^."));
                }

                // The backslash is not written when _xxxx_x_____xx_________ is set, since that
                // flag wraps the text in ___xx__xxxxxx_x_x__x__x instead.
                if (currencyOptions._x_xxx____x_xxx_xx__x_x_ && !currencyOptions._xxxx_x_____xx_________) {
                    builder.Append('\\'); //EscapeChar
                }
                // The block's own character comes after every marker for this block. A recorded
                // offset is therefore the length of the text up to and including this character,
                // if there is one.
                if (currencyOptions.__x_xxxx_xxxx_x_______x.HasValue) {
                    builder.Append(currencyOptions.__x_xxxx_xxxx_x_______x.Value);
                }

                // Only the three listed kinds record an offset; any other ____xxx_xxxxxx__x_xx_x__
                // value is ignored.
                if (currencyOptions.___xxxxxxx_xxxxx_____xx) {
                    switch (currencyOptions.__xx_____xxx__x_____) {
                        case ____xxx_xxxxxx__x_xx_x__.__xx_xxxxxxx___xx__xx_x_:
                            __xx_xxxx__xx_x_xx____x_ = builder.Length;
                            break;

                        case ____xxx_xxxxxx__x_xx_x__._x_xxx__x_____xxx_x_x___:
                            _xxx_xxxx__xx__xxxx__ = builder.Length;
                            break;

                        case ____xxx_xxxxxx__x_xx_x__._x_x_x_xx_x___x_xxxx__x:
                            __x_xx_x__xx_x______xx_ = builder.Length;
                            break;
                    }
                }

                // The state for the next comparison is taken after any space carry-over changed
                // the current block, so an inherited flag counts as still open.
                noEmptyBlockChar = currencyOptions._xxxxxx___x__xx_xxxxx__x;
                languageValue = currencyOptions.___xxx______xx_x____xx;
                option = currencyOptions.__xxxx__x____x_xx_x_xx_x;
                backgroundColor = currencyOptions._x_x__x_x_xxxx__xx__x_;
                color = currencyOptions.__x__xx__x_x_xxxxxx_x_x;
                prevOptions = currencyOptions;
            }
            return builder.ToString();
        }

        /// <summary>
        /// Finds the first and last lines flagged _x_x_x_xxxx_xxx_xx__x_. In the first it gives the
        /// index of the first block flagged ___xxxxxxx_xxxxx_____xx, and in the last the index of
        /// the last such block; an index is -1 when that line has none. At least one line must be
        /// flagged, because FirstOrDefault and LastOrDefault return null otherwise and the
        /// following access throws. With a single flagged line, both out lines are the same object.
        /// </summary>
        private void _xxxx_xx___xx_________x(List<___valleren_x> _____x_x_xx____x_xxx__xx, 
            out ___valleren_x ____x____xxxx__xx___, 
            out ___valleren_x _xxx_x__x__xxx_x_x__xxx, 
            out int _x_xx_xxx__x_x______x_xx, 
            out int __xx_xx_xxxx___x_xx__x__) {
            ____x____xxxx__xx___ = _____x_x_xx____x_xxx__xx.FirstOrDefault((___valleren_x ___x___xx__xxx_xxxxxx___) => ___x___xx__xxx_xxxxxx___._x_x_x_xxxx_xxx_xx__x_);
            _x_xx_xxx__x_x______x_xx = ____x____xxxx__xx___.___x_xx_xx______x_x____.FindIndex((_xxxx___x__x___xx_x_____ _x_x_xx____xxx___x____xx) => _x_x_xx____xxx___x____xx.___xxxxxxx_xxxxx_____xx);
            _xxx_x__x__xxx_x_x__xxx = _____x_x_xx____x_xxx__xx.LastOrDefault((___valleren_x ___x___xx__xxx_xxxxxx___) => ___x___xx__xxx_xxxxxx___._x_x_x_xxxx_xxx_xx__x_);
            __xx_xx_xxxx___x_xx__x__ = _xxx_x__x__xxx_x_x__xxx.___x_xx_xx______x_x____.FindLastIndex((_xxxx___x__x___xx_x_____ _x_x_xx____xxx___x____xx) => _x_x_xx____xxx___x____xx.___xxxxxxx_xxxxx_____xx);
        }
        /// <summary>
        /// Builds new lines in which each block flagged ___xxxxxxx_xxxxx_____xx after the first is
        /// linked to the first one and moved onto its line. Example: line A ends with flag 1,
        /// unflagged line B follows, and line C holds flags 2 and 3 and then text. B is dropped,
        /// flags 2 and 3 and the text join A, and C, now empty, is not output.
        /// </summary>
        private List<___valleren_x> __x___x_x_x__x______xxxx(List<___valleren_x> ______x_xx__x__x___x_x__) {
            List<___valleren_x> _xxx__xx__x = new List<___valleren_x>();
            // num counts flagged blocks seen so far across all lines. It decides whether content
            // is kept in place (0), dropped (1, 2 or above 3), or gathered after the third flagged
            // block (3).
            int num = 0;
            ___valleren_x markerLine = null;
            foreach (___valleren_x source in ______x_xx__x__x___x_x__) {
                if (!source._x_x_x_xxxx_xxx_xx__x_) {
                    // A line without _x_x_x_xxxx_xxx_xx__x_ is copied whole only before the first
                    // flagged block or after exactly three; otherwise it is left out.
                    if (num == 0 || num == 3) {
                        ___valleren_x copy = new ___valleren_x(new _xx______x_x__xx_xx_x__(source._xx_xx__xxxxx_x__xxx__), source.__xx_x_x_x__xxx__x__x___);
                        _xxx__xx__x.Add(copy);
                        copy.____xxx_xxx_xx__x_xxxxx_(0, source.___x_xx_xx______x_x____);
                    } else if (num <= 0) {
                        continue;
                    }
                } else {
                    // A flagged line is rebuilt block by block and is added only if it ends up
                    // with at least one block.
                    var line = new ___valleren_x(new _xx______x_x__xx_xx_x__(source._xx_xx__xxxxx_x__xxx__), source.__xx_x_x_x__xxx__x__x___);
                    foreach (var block in source.___x_xx_xx______x_x____) {
                        if (block.___xxxxxxx_xxxxx_____xx) {
                            num++;
                            // lastBlock is the first flagged block on markerLine, so every later
                            // flagged block is linked to that same block.
                            var lastBlock = markerLine != null ? markerLine.___x_xx_xx______x_x____.FirstOrDefault((_xxxx___x__x___xx_x_____ _x_x_xx____xxx___x____xx) => _x_x_xx____xxx___x____xx.___xxxxxxx_xxxxx_____xx) : null;
                            // The first flagged block stays on the current line, which becomes
                            // markerLine. Later flagged blocks are linked and appended to
                            // markerLine, even when they come from other lines.
                            if (num == 1) {
                                lastBlock = block;
                                markerLine = line;
                                line._x___xx__xxxx_x_xxx_(block); //начало блока
                            } else {
                                block.__xxxx_x_x_x_x__xxx_x_x(lastBlock);
                                markerLine._x___xx__xxxx_x_xxx_(block);
                            }
                        } else if (num == 0 || num == 3) {
                            if (num == 0) {
                                line._x___xx__xxxx_x_xxx_(block);
                            } else if (!block._xx__xxxx_x_x__xx__xx__) {
                                markerLine._x___xx__xxxx_x_xxx_(block);
                            }
                        }
                    }
                    if (line.___x_xx_xx______x_x____.Count > 0) {
                        // The _xx____xxx_xxx_x_xx_ test reads the first input line, not the
                        // previous one. It changes the value only on the first line output, and
                        // only when that line starts with a flagged block and has
                        // _____xxxx_x_x__x_x_x_xxx set.
                        var prevLineKey = ______x_xx__x__x___x_x__[0]._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_;
                        bool incorrectHeader = prevLineKey != 0 && prevLineKey != __xxx_____x__x_x__x_x__x._xxxxxxx____x___x_x_x_x;
                        bool quoteLevelZero = line.___x_xx_xx______x_x____.First().___xxxxxxx_xxxxx_____xx;
                        if (incorrectHeader && quoteLevelZero && line._____xxxx_x_x__x_x_x_xxx && _xxx__xx__x.Count == 0) {
                            line._xx_xx__xxxxx_x__xxx__._xx____xxx_xxx_x_xx_ = __xxx_____x__x_x__x_x__x.__x_x_x_xx__x___x__xx__;
                        }

                        _xxx__xx__x.Add(line);
                    }
                }
            }

            // If an odd number of input lines hold a block with _xx__xxxx_x_x__xx__xx__, one line
            // is added carrying only a blank block with that flag, numbered one past the last
            // output line. For example, three such lines lead to one added line. Last needs a
            // non-empty output list and throws otherwise.
            if (______x_xx__x__x___x_x__.Count(_xxx_x_x_xx_x____xx => _xxx_x_x_xx_x____xx.___x_xx_xx______x_x____.Any(_x_xx_xxxx_x_x__x__x__x => _x_xx_xxxx_x_x__x__x__x._xx__xxxx_x_x__xx__xx__)) % 2 != 0) {
                ___valleren_x line = new ___valleren_x(new _xx______x_x__xx_xx_x__(), _xxx__xx__x.Last().__xx_x_x_x__xxx__x__x___ + 1);
                var emptyBlock = new _xxxx___x__x___xx_x_____(default(char?), false);
                emptyBlock._xx__xxxx_x_x__xx__xx__ = true;
                line._x___xx__xxxx_x_xxx_(emptyBlock);
                _xxx__xx__x.Add(line);
                // One further empty line is added when the static check on the value built from
                // the last input line's number plus one is true.
                if (_xxxxx_x___xx___xx_____x._xxx_xx_x_x__xxxxx__x_x_(__xx__xxx_x__x_x_____xxx.____x_xx_x____xxx__xxxx_(______x_xx__x__x___x_x__.Last().__xx_x_x_x__xxx__x__x___ + 1))) {
                    ___valleren_x line2 = new ___valleren_x(new _xx______x_x__xx_xx_x__(), _xxx__xx__x.Last().__xx_x_x_x__xxx__x__x___ + 1);
                    _xxx__xx__x.Add(line2);
                }
            }

            return _xxx__xx__x;
        }

        /// <summary>
        /// Returns new lines from the first line flagged _x_x_x_xxxx_xxx_xx__x_ through the third
        /// block flagged ___xxxxxxx_xxxxx_____xx, or to the end if fewer than three appear. On
        /// flagged lines, other blocks are kept only after the first flagged block. A flagged line
        /// reached before any flagged block is still added, possibly with no blocks.
        /// </summary>
        internal List<___valleren_x> _x_xxxx_xx__xx__xx___xx_(
            List<___valleren_x> ___x__x_x____x_____x___x,
            bool _____x_xx__x_xx_xx_xx_xx = false) {
            List<___valleren_x> _xxx__xx__x = new List<___valleren_x>();
            // num counts flagged blocks and only grows, so once it is non-zero every later line is
            // taken.
            int num = 0;
            foreach (___valleren_x item in ___x__x_x____x_____x___x) {
                if (item._x_x_x_xxxx_xxx_xx__x_ || num != 0) {
                    ___valleren_x line = new ___valleren_x(new _xx______x_x__xx_xx_x__(item._xx_xx__xxxxx_x__xxx__), item.__xx_x_x_x__xxx__x__x___);
                    _xxx__xx__x.Add(line);
                    // An unflagged line gets here only when num is above zero, so its blocks are
                    // copied whole.
                    if (!item._x_x_x_xxxx_xxx_xx__x_) {
                        if(num > 0) {
                            line.____xxx_xxx_xx__x_xxxxx_(0, item.___x_xx_xx______x_x____);
                        } else {
                            throw new Exception();
                        }
                    } else {
                        foreach (var block in item.___x_xx_xx______x_x____) {
                            if (block.___xxxxxxx_xxxxx_____xx) {
                                num++;
                                // The flagged block itself is copied only when the optional
                                // argument is true, but it counts toward num either way.
                                if (_____x_xx__x_xx_xx_xx_xx) {
                                    line._x___xx__xxxx_x_xxx_(block);
                                }
                                // Stopping at the third flagged block drops the rest of that line,
                                // and the check after the block loop then ends the whole scan.
                                if (num == 3) {
                                    break;
                                }
                            } else {
                                if (num > 0) {
                                    line._x___xx__xxxx_x_xxx_(block);
                                }
                            }
                        }
                    }
                    if (num == 3) {
                        break;
                    }
                }
            }

            return _xxx__xx__x;
        }
    }
}
