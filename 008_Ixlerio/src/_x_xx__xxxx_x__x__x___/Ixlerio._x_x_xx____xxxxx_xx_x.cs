/*
 * Builds one string from an inclusive range of lines, reading each line position by position. Each
 * line gets a kind: Code when the line-index test says so, otherwise a kind from a classifier that
 * also reports alignment, nesting and prefix and suffix lengths. A new group is opened whenever
 * the kind differs from the previous non-null line. Inside a line, targets are written at their
 * positions, found terms are copied as they stand and other characters are HTML-encoded. The third
 * argument can insert values at matching line and position pairs, and a final call is made when it
 * is given but nothing was inserted.
 */
using Ixlerio._xx__xx___x___xx__x_xx_x;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using WelreLio;
using WelreLio._x_x__xx__x_x__x_x_xx_x_x.___x___x_x___x_xxx_;
using WelreLio._x_x__xx__x_x__xxx_xx_x.__x_x_xx_x_____x__x_xx_;
using static Ixlerio.__xx___x___xx___xx_xxx;
using static WelreLio.___xx__xx___xxx__x_xx_x_xx___x_x___.__x_x_x_x__x_xx____x__;
using static WelreLio.___xxx___x_x_x___x_x_.__x___x__x__xx_xxx;
using static WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using __xx_____x____xx_x_x_xxx = Ixlerio.__x_x_x_x__x_x_____xx.__x_x_x_x__x_xx____x__;
using _x__xxx_xxx_x__x_xxxxx_x = Ixlerio.__x_x_x_x__x_x_____xx.___x___xx___________x;

namespace Ixlerio._x_xx__xxxx_x__x__x___ {
    public partial class ____xx___xx_xx__xxxx_x__ {

        public string __xxx_xxx_x_x_xxxx_____(int _xx_x___xxx_x_xxx__x_x__, int _xx__xxxxx__x_x_x_xxx_x_, _xx__xxx_xx_x___xx_xxx__ __x__xx___x_xxxxxx_x____, int? _x____x_x____xxx___xxx_x = null) {

            // Set whenever a value from the third argument is inserted; it is read after the loop
            // to decide whether the final call is made.
            bool variableValueAppended = false;

            // The object created here is disposed when the block ends, so its lifetime covers the
            // whole build, including the return and any exception.
            using (new _xx_x__xx_xx__x__xx__x__(null, this)) {
                StringBuilder output = new StringBuilder();

                output.Append(___x__x_xx_x_xx__x_xx("\u0018O[O`4:,0\u0006WS\u000F\u0017ïùñ¶ÑÙÑÔÛÿì£¨\u0084Å\u0098\u0084\u009Cu71$", "µº@sÐ*<àî\u00AD¹"));
                // Starting at Unknown makes the first non-null line count as a change of kind, and
                // the check below keeps a closing piece from being written before the first group.
                __xx_____x____xx_x_x_xxx previousKind = __xx_____x____xx_x_x_xxx.Unknown;
                // Both bounds are inclusive. If the first is greater than the last, no line is
                // visited, previousKind stays Unknown and only the final piece is appended.
                for (int lineIndex = _xx_x___xxx_x_xxx__x_x__; lineIndex <= _xx__xxxxx__x_x_x_xxx_x_; lineIndex++) {
                    
                    string text = ___xx_x__xx_xx_xxxx_x_xx(lineIndex);
                    text = ___x__x__xx__x___x__x(text);
                    // A null line writes a fixed piece carrying its index and leaves previousKind
                    // unchanged, so the current group continues past it.
                    if (text == null) {
                        output.Append(___x__x_xx_x_xx__x_xx("", "×\u0099¸\u0089cõ\u000B") + _xxx__x____x__x_____x__ + ___x__x_xx_x_xx__x_xx("\u0084\u008DÝßÿë", "") + __x_x___xx_____x__xxx___ + __xxxx________xxxx__x_x_ + lineIndex + ___x__x_xx_x_xx__x_xx(";\u001E\u001B\u0001FL\"$o", ""));
                    }
                    else {
                        bool isCode = _xxx_x_____xx_x_x_x_x_x(lineIndex);
                        int nesting = 0;

                        _x__xxx_xxx_x__x_xxxxx_x alignment = _x__xxx_xxx_x__x_xxxxx_x.Unknown;
                        int prefixLength = 0;
                        int suffixLength = 0;
                        __xx_____x____xx_x_x_xxx kind;
                        if (isCode) {
                            kind = __xx_____x____xx_x_x_xxx.Code;
                        } else {
                            // The out values are filled only here. For code lines, alignment stays
                            // Unknown and nesting and both lengths stay 0.
                            kind = __xxx___xxx_xx___xx_x__._xxxxxxxxx___xx__x_xx__(text, _x____x_xx___x____xxxx(lineIndex), out alignment, out nesting, out prefixLength, out suffixLength, new Func<__xx_____x____xx_x_x_xxx, _x__xxx_xxx_x__x_xxxxx_x>(__xx__x__x_x_x_xx_____x_));
                        }

                        // Targets are found with the kind before the Table override below, so a
                        // table line is searched with its classified kind.
                        List<_x_xxx__x____xxxx_x> targets = __xxx___xxx_xx___xx_x__.______xx_xx_x_xxx__x_x_(text, kind, nesting, prefixLength, _xx______xxx__x__x_x__x, true, true, -1);

                        // The override comes after target finding, so only the grouping and the
                        // attributes see Table.
                        if (_x____x_xx___x____xxxx(lineIndex)) kind = __xx_____x____xx_x_x_xxx.Table;

                        if (previousKind != kind) {
                            if (previousKind != __xx_____x____xx_x_x_xxx.Unknown) {
                                output.Append(___x__x_xx_x_xx__x_xx("", "\u009F¶U2T|O\u0008"));
                            }
                            string classAttribute = null;

                            // Code and Table share one class attribute. Any other kind leaves it
                            // null, which concatenation turns into nothing.
                            if (kind == __xx_____x____xx_x_x_xxx.Code || kind == __xx_____x____xx_x_x_xxx.Table) {
                                classAttribute = ___x__x_xx_x_xx__x_xx("", "&C\u00AD%jW");
                            }

                            string kindAttribute = null;

                            // The enum name is appended to a fixed prefix. For example, an Ordered
                            // line ends with "Ordered", while Code and Unknown get no kind
                            // attribute.
                            if (kind == __xx_____x____xx_x_x_xxx.Ordered || kind == __xx_____x____xx_x_x_xxx.Unordered || kind == __xx_____x____xx_x_x_xxx.Blockquote || kind == __xx_____x____xx_x_x_xxx.Indented || kind == __xx_____x____xx_x_x_xxx.Table) {
                                kindAttribute = ___x__x_xx_x_xx__x_xx("Êµ±¿³ð", "ôzXò}4\u001A/é}1\u0011\u0081Ó|") + kind;
                            }

                            output.Append(___x__x_xx_x_xx__x_xx("§ÆÀÆ", "ô:¸³Ì³IÁa\u00A0©\u0015") + classAttribute + ___x__x_xx_x_xx__x_xx("\u0083ÉÝÙÌµðö", "ÕXÉ«p¨åá£ð") + kindAttribute + ___x__x_xx_x_xx__x_xx("«®", ""));
                        }

                        string alignStyle;
                        // Only Center and Right produce a style. Every other alignment leaves it
                        // null, so nothing is added to the line's opening piece.
                        switch (alignment) {
                            case _x__xxx_xxx_x__x_xxxxx_x.Center:
                                alignStyle = ___x__x_xx_x_xx__x_xx("\u0006^@B.,mu*\0\u0014\u0007Wàäæñó\u009E\u008BÑÜ®³«§çÁ", "\u008EÞEs\u008B ");
                                break;

                            case _x__xxx_xxx_x__x_xxxxx_x.Right:
                                alignStyle = ___x__x_xx_x_xx__x_xx("\tCCG))nx\u0015\r\u0017\u0002PåçûþÎ\u009D\u008EÇÕ¤¢¥ãý", "aëgtP\u0083®ÞËÜ\u0011");
                                break;

                            default:
                                alignStyle = null;
                                break;
                        }

                        output.Append(___x__x_xx_x_xx__x_xx("", "") + _xxx__x____x__x_____x__ + ___x__x_xx_x_xx__x_xx("®³óÅ\u0095\u008D", "q\u0091\u0017rµ²5") + __x_x___xx_____x__xxx___ + __xxxx________xxxx__x_x_ + lineIndex + ___x__x_xx_x_xx__x_xx(",", "øNf`\u0017%{\u008C") + alignStyle + ___x__x_xx_x_xx__x_xx("\u007F", "à3ÓY¤ºr¼"));
                        // Maps the start of each found term to its length. Dictionary.Add throws
                        // if the same start is reported twice.
                        Dictionary<int, int> termLengths = new Dictionary<int, int>();
                        ___x___x_xxxxxx__x___.__xx_xxxx_xxxx___x_xx_x(text,
                              new TargetCharacterTypeFound((start, length) => {
                                  termLengths.Add(start, length);
                              }));

                        // The loop runs up to text.Length inclusive, so targets and inserted
                        // values at the position just after the last character are still written.
                        // Characters are written only while position is less than the length.
                        for (int position = 0; position <= text.Length; position++) {
                            if (__x__xx___x_xxxxxx_x____ != null) {
                                // The two checks are independent, so both values can be inserted
                                // at the same position. The second check applies only when the
                                // flag property is true.
                                if (__x__xx___x_xxxxxx_x____._xx_xx__xxxxxxxxx_x_x__.__x_xxx__x____xxx_x_xxx == lineIndex && __x__xx___x_xxxxxx_x____._xx_xx__xxxxxxxxx_x_x__._x__x__xxx__x__xx__xx_x_ == position) {
                                    output.Append(_xx_xxxx_xx__xx___xx(_x____x_x____xxx___xxx_x));
                                    variableValueAppended = true;
                                }
                                if (__x__xx___x_xxxxxx_x____.__x_xx_xx___x_x_xx____ && __x__xx___x_xxxxxx_x____._x____x____xxxx_x____.__x_xxx__x____xxx_x_xxx == lineIndex && __x__xx___x_xxxxxx_x____._x____x____xxxx_x____._x__x__xxx__x__xx__xx_x_ == position) {
                                    output.Append(_x__x_xxxx__xx__x_xx_x(_x____x_x____xxx___xxx_x));
                                    variableValueAppended = true;
                                }
                            }
                            _x_xxx__x____xxxx_x[] openingTargets = ____xx_x__xx_xxxx_x_x_(targets, position, false);
                            // Openings are written in ascending sort order.
                            Array.Sort(openingTargets);

                            foreach (_x_xxx__x____xxxx_x target in openingTargets) {
                                output.Append(_xxx_x_xxxxx___x__x_xxxx(target));
                            }
                            _x_xxx__x____xxxx_x[] closingTargets = ____xx_x__xx_xxxx_x_x_(targets, position, true);
                            Array.Sort(closingTargets);
                            // Closings are sorted and then reversed so they come out in the
                            // opposite order to the openings. For example, targets opened as A
                            // then B close as B then A.
                            Array.Reverse(closingTargets);
                            foreach (_x_xxx__x____xxxx_x target in closingTargets) {
                                output.Append(_xxx_x_xxxxx___x__x_xxxx(target));
                            }

                            if (position < text.Length) {
                                char character;

                                // A term is copied without HTML encoding, and the positions inside
                                // it are not visited. A term starting at 3 with length 4 sets
                                // position to 6, and the loop's increment moves it to 7, so
                                // targets or values at 4 to 6 are not written.
                                if (termLengths.ContainsKey(position)) {

                                    var targetLength = termLengths[position];
                                    var outputText = text.Substring(position, targetLength);
                                    position += targetLength - 1;
                                    output.Append(outputText);
                                }
                                else {
                                    character = text[position];
                                    if (character == '\uF50A') character = '*';
                                    output.Append(HttpUtility.HtmlEncode((object)character));
                                }
                            }
                        }

                        // An empty line gets a fixed filler piece, so its element still has
                        // content.
                        if (text.Length == 0) { output.Append(___x__x_xx_x_xx__x_xx("\t^1eo", "Åt}}\t")); }

                        output.Append(___x__x_xx_x_xx__x_xx("\r\u0017Ox", "Ð\u0007²¦"));
                        // Updated only for non-null lines, so the kind comparison on the next line
                        // skips over any null lines in between.
                        previousKind = kind;
                    }
                }
                // The last group is closed only if at least one non-null line opened a group.
                if (previousKind != __xx_____x____xx_x_x_xxx.Unknown) {
                    output.Append(___x__x_xx_x_xx__x_xx("ËÑbdb%", "\u0015Aw*¿\u007F."));
                }

                output.Append(___x__x_xx_x_xx__x_xx("ÈÔgcg&", "¨y½\u0015§gG"));

                // Runs only when the third argument was given and neither position check matched
                // anywhere in the range. The message concatenates a fixed piece with that object's
                // string form.
                if (__x__xx___x_xxxxxx_x____ != null && !variableValueAppended) {
                    _xx___x__x_xxx_xx_xx__._x_______xx_____x___xx(_xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(string.Concat(___x__x_xx_x_xx__x_xx("òÚ«¥µ³þ\u0091\u0083Ó\u0095w}`bj\u0005OFH2'=v", ""), __x__xx___x_xxxxxx_x____), Array.Empty<object>()), 2687);
                }
                return output.ToString();
            }
        }
    }
}
