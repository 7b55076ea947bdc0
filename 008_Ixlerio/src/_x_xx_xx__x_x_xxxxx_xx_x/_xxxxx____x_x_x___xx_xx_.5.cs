/*
 * Turns an inclusive range of document lines into one HTML string. The text of each line is
 * fetched and, in read-only mode, may be hidden or rewritten. The line is then handled in one of
 * four ways: skipped as blank, emitted as a special line, handed off as a multi-line block, or
 * rendered itself. A rendered line is either a code line, written character by character, or
 * another line type, written segment by segment with its formatting tokens opened and closed.
 * Several values carry over from one line to the next: the previous line type, the indent, and the
 * list type and depth. Whenever one of these changes, wrapper fragments are opened or closed.
 * After the loop, a trailing code run is closed and a selection that never got a marker is
 * reported. In read-only mode a fixed chain of substring replacements is applied to the result.
 */
using System.Linq;
using System.Text;
using System.Web;

namespace Ixlerio._x_xx_xx__x_x_xxxxx_xx_x {
    public partial class _xxxxx____x_x_x___xx_xx_ {
        /// <summary>
        /// In editable mode every emitted line carries its line number in an attribute. When
        /// selection is given, start and end markers are placed at the matching line and column.
        /// The replacements apply only to non-code lines. The link and resource arguments and
        /// linkFilter go only to token rendering, and cursorId goes only to the marker helpers.
        /// </summary>
        public string _x_xxxx___xx_xxx_x__xxx_(int firstLine, int lastLine, bool editable, bool renderSpecialLines, RemarkRange selection,
            System.Collections.Generic.Dictionary<string, string> replacements = null,
            bool skipHiddenLines = false,
            Ixlerio.______xxxx_xx__xx_x____._x__x__x_xxx__xxx_x_ linkContext = null,
            string linkBase = null,
            string resourceBase = null,
            System.Func<string, bool> linkFilter = null,
            System.Nullable<int> cursorId = null) {
            // Set whenever a selection marker is emitted. Checked after the loop so that a
            // selection which fell outside everything rendered can be reported.
            var selectionWritten = false;
            // The using declaration disposes the reader when the method returns. It is asked once
            // per visited line whether a block starts there.
            using var blockReader = new Ixlerio.______xxxx_xx__xx_x____._x___x_x_xxxxx___x__x_(null, this);
            var html = new StringBuilder();
            // These "previous" values hold state across iterations. They are compared with the
            // current line's values to decide which wrappers to open or close. Blank, special and
            // block lines never update previousLineType, so a code run stays open across them.
            ___x__xx_______xx__xx_? listType = null;
            ___x__xx_______xx__xx_? previousListType = null;
            var previousLineType = ___x__xx_______xx__xx_.Unknown;
            var listDepth = 0;
            var previousListDepth = 0;
            int indent, previousIndent;
            indent = previousIndent = 0;
            // Alignment and indent are written only by the classifier call, which is skipped for
            // code lines. A code line therefore keeps the alignment and indent of the last
            // non-code line.
            _x__xx__xx__xx_xx_xxxxx alignment = _x__xx__xx__xx_xx_xxxxx.Unknown;
            // The bound is inclusive, and the loop variable can be moved forward inside the body
            // when a block spans several lines.
            for (int line = firstLine; line <= lastLine; line++) {
                var text = __x_xxxxx_x_x__xx___x_x_(line);
                // For a line the predicate flags in read-only mode, skipHiddenLines drops it
                // entirely (text becomes null). Otherwise the line is rewritten, and two
                // substrings are swapped for placeholder fields. The final replacement chain in
                // read-only mode swaps those placeholders for fixed strings, so they pass through
                // rendering untouched.
                if (!editable && _xx___x____x___xx_x_xx__(text)) {
                    if (skipHiddenLines) {
                        text = null;
                    } else {
                        text = _x__xx_x___xxxx____x_x__(text, line);
                        text = text.Replace(_xxx_____xx____x____x_x._xx__x___x___xxx_xx__, _x_x_x_x__xx_xxxx___x___);
                        text = text.Replace(_xxxx_xx_x_xxxxx__x_xx_("ðõ", ""), _x__xx_x_x_x__x___xxx_);
                    }
                }
                // This call runs before the null check below, so it also receives the null text of
                // a dropped line.
                text = _xx_x_______x_x_xx_x_x_x(text);
                // Null or blank lines produce output only in editable mode: an element tagged with
                // the line number, so the line still exists in the markup. No state variable
                // changes for them.
                if (text == null || _xxx_____xx____x____x_x._______xx_xx_x____x_x__x(text)) {
                    if (editable) {
                        html.Append(
                            _xxxx_xx_x_xxxxx__x_xx_("Årxnx=GGSJ3zl", "ôÞKÚW8w")
                            + ___x_x_x_xx_____xx_____
                            + _xxxx_xx_x_xxxxx__x_xx_("ÓØic37", "è\u0005/Ôn\u008B&")
                            + ___xxx_xxxxx_xx_x__x_xx
                            + line + _xxxx_xx_x_xxxxx__x_xx_("", "Æ\u008DB;"));
                    }

                } else {
                    // Whether a line is code is decided from the line index, not from its text.
                    var isCode = _____xx__x___x___xxx_x(line);
                    int level, nesting;
                    Ixlerio.______xxxx_xx__xx_x____._xxx_____xxxx_____xxxx_x block;
                    ___x__xx_______xx__xx_ lineType;
                    if (!isCode) {
                        // A special line replaces all further handling. Because of the continue,
                        // it updates no indent, list or line-type state.
                        if (renderSpecialLines) {
                            var special = WelreLio._xx___x___xxxxxx_xxxxxx.___xx_____x_x_x_x_xxx_x.___xx_______x_x___xxx___(text);
                            if (special != null) {
                                html.Append(special);
                                continue;
                            }
                        }
                        // The pairs are applied one after another in the dictionary's enumeration
                        // order, so a later pair can rewrite the output of an earlier one. Code
                        // lines are never changed by them.
                        if (replacements != null) {
                            foreach (var pair in replacements) {
                                text = text.Replace(pair.Key, pair.Value);
                            }
                        }
                    }
                    // These are reset on every line because the classifier that sets them is
                    // skipped for code lines.
                    level = 0;
                    nesting = 0;
                    block = blockReader._xx_x__xx_xx_xx_x_xx_xx(line);
                    // Code lines get the Code type without classification. Other lines get their
                    // type from the classifier, which also sets the alignment, indent, level and
                    // nesting used by everything below.
                    lineType = isCode ? ___x__xx_______xx__xx_.Code : _xxx_____xx____x____x_x.____xxxxxx_xxx_xx__xx__x(text, _x__xxxxx_x__xx_xxx(line), out alignment, out indent, out level, out nesting, new System.Func<___x__xx_______xx__xx_, _x__xx__xx__xx_xx_xxxxx>(_xx_x__xxxxx_xx_xxx_x_x));
                    System.Collections.Generic.List<____x_x__x_x__xxxx_xxx_x> tokens = _xxx_____xx____x____x_x._xxx___xxxxx______x_x_xx(text, lineType, indent, level, ___xx_x___x__xxxx__xxx_, true, true, -1);
                    // A block starting here is rendered by the helper as one unit. When the
                    // alignment is anything other than Default (Unknown included), the block is
                    // wrapped in an alignment fragment.
                    if (block != null) {
                        bool alignmentOpened = false;
                        if (alignment != _x__xx__xx__xx_xx_xxxxx.Default) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("\u00ADüöÐ\u008DÇÏ»¥µêù", "9õâ\u007F\u00ADÒ±®¸Á") + _xxx_____xx____x____x_x._x_xxx__xx__xx__xxx__x__(alignment) + _xxxx_xx_x_xxxxx__x_xx_("I\u000Eéãúý¦ÅÃÅ\u0095Ü©£\u00A0¾\u008C\u009DËÐÀ", "ÅS\u0002W"));
                            alignmentOpened = true;
                        }

                        _xxxxx_x_x_xx_x__xxxxx_x(html, editable, selection, text, block, replacements, linkBase, resourceBase, cursorId);

                        if (alignmentOpened) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("", "\u0093¤¢ø\u00883u["));
                        }
                        // The loop jumps to the block's recorded end line, and the for increment
                        // then moves to the line after it. Indent, list and line-type state are
                        // left as they were before the block.
                        line = block.__xxxx____x__x_x__x_xxxx;
                        continue;
                    }
                    // Consecutive code lines share one wrapper. It is opened on entering a run and
                    // closed on leaving it, and a run still open at the end is closed after the
                    // loop.
                    if (previousLineType != lineType) {
                        if (lineType == ___x__xx_______xx__xx_.Code) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("", "Cb\u0017¨\u001Bö\u0094HcÈ¾\u0086\u000B"));
                        }
                        if (previousLineType == ___x__xx_______xx__xx_.Code) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("", "\u0098\u0097ÆÄÓ"));
                        }
                    }
                    // One fragment is emitted per level of change. For example, going from
                    // previousIndent 3 to indent 1 runs the first loop twice and leaves
                    // previousIndent at 1.
                    if (indent != previousIndent) {
                        for (; indent < previousIndent; previousIndent--) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("²ºþÏÅÒÓÎ³¢\u00A0¾Ü", "X\nSØôó\u0001kF")
                                + ___x_x_x_xx__xx__x_x__x_);
                        }
                        for (; indent > previousIndent; previousIndent++) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("", "")
                                + ___x_x_x_xx__xx__x_x__x_);
                        }
                    }
                    // A list line's nesting becomes its list depth and is then zeroed, so the
                    // per-nesting fragments further down are not written for list items. Any
                    // non-list line resets the depth to 0.
                    listType = _xx_xx__xx____x_x__xx_(lineType);
                    if (listType.HasValue) {
                        listDepth = nesting;
                        nesting = 0;
                    } else {
                        listDepth = 0;
                    }
                    // When the list type changes, the old list wrapper is closed (the helper gets
                    // null text) before the new one is opened (the helper gets the current text).
                    if (listType != previousListType) {
                        if (previousListType.HasValue) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("0<", "*Âa½È\u0001ZC6Èu")
                                + __xxxx_x___xx___xx____(previousListType.Value, null)
                                + _xxxx_xx_x_xxxxx__x_xx_("\u0090", "ÝDj\"kÇ°")
                                + ___x_x_x_xx__xx__x_x__x_);
                        }
                        if (listType.HasValue) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("Ö", "ã®mêìg¿$\u008AI")
                                + __xxxx_x___xx___xx____(listType.Value, text)
                                + _xxxx_xx_x_xxxxx__x_xx_("8", "åiãÒ")
                                + ___x_x_x_xx__xx__x_x__x_);
                        }
                    }
                    // The depth is stepped one level per fragment. The decrease loop can use
                    // previousListType.Value because a non-zero previous depth is stored only
                    // while a list type is present. For the same reason, the increase loop can use
                    // listType.Value.
                    if (listDepth != previousListDepth) {
                        for (; listDepth < previousListDepth; previousListDepth--) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("dp", "")
                                + __xxxx_x___xx___xx____(previousListType.Value, null)
                                + _xxxx_xx_x_xxxxx__x_xx_("¦", "")
                                + ___x_x_x_xx__xx__x_x__x_);
                        }
                        for (; listDepth > previousListDepth; previousListDepth++) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("B", "&Zs\u008AG\u00AD»")
                                + __xxxx_x___xx___xx____(listType.Value, text)
                                + _xxxx_xx_x_xxxxx__x_xx_("u", "5H¹\u0014lUØ ÀGjÒ")
                                + ___x_x_x_xx__xx__x_x__x_);
                        }
                    }
                    // The list state is saved only after both comparisons above have used the old
                    // values.
                    previousListType = listType;
                    previousListDepth = listDepth;
                    // Code lines are HTML-encoded one character at a time, with no tokens or
                    // replacements applied.
                    if (lineType == ___x__xx_______xx__xx_.Code) {
                        if (editable) {
                            html.Append(
                                _xxxx_xx_x_xxxxx__x_xx_("", "\u0081ÁE]<õ\u0094(æ+8\u0012ä")
                                + ___x_x_x_xx_____xx_____
                                + _xxxx_xx_x_xxxxx__x_xx_("6;KM\r\u0015", "ZG\u0005m\u0017}")
                                + ___xxx_xxxxx_xx_x__x_xx
                                + line
                                + _xxxx_xx_x_xxxxx__x_xx_("=\u0018", "uÍª1ù§"));
                        }

                        html.Append(_xxxx_xx_x_xxxxx__x_xx_("r%b", "°ã®\u000Bq\u0089\u00A0\u0007í-p\u0088â#mHø"));

                        // The bound is inclusive so a selection marker can fall after the last
                        // character. For a 3-character line, column 3 writes only markers and no
                        // character.
                        for (var column = 0; column <= text.Length; column++) {
                            // The start marker comes first. The end marker is written only when
                            // the selection's boolean flag is set and its end point is on this
                            // line and column.
                            if (selection != null) {
                                if (selection._____xxx_xx_xxx_x_xx__x.__xx____xx______x__x____ == line && selection._____xxx_xx_xxx_x_xx__x._xx_xx_xx_xx_xx_x__x_ == column) {
                                    html.Append(_x_x__x_xx_xx_x__x_xx___(cursorId));
                                    selectionWritten = true;
                                }
                                if (selection._xx___xxxxx_x__xxxx_ && selection.__x___xxxxxxxx_x_x_.__xx____xx______x__x____ == line && selection.__x___xxxxxxxx_x_x_._xx_xx_xx_xx_xx_x__x_ == column) {
                                    html.Append(_xxxxxx____xx___x__xxxx_(cursorId));
                                    selectionWritten = true;
                                }
                            }

                            if (column < text.Length) {
                                html.Append(HttpUtility.HtmlEncode((object)text[column]));
                            }
                        }

                        // An empty code line gets a filler fragment so its element is not empty.
                        var isEmpty = text.Length == 0;
                        if (isEmpty) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("Ê\u009Fw#-", "ßÒÖm\u0089B·¥»j"));
                        }

                        if (editable) {
                            // These two line positions, one counted from a field and one fixed at
                            // 2, get extra fragments, and only in editable mode.
                            if (line == _xx___xx_xxx__xx_xxxx__x - 2) {
                                html.Append(_xxxxxx_______xx__x__xx_);
                            }

                            if (line == 2) {
                                html.Append(__x_x_xxx__x____x__x_xx_);
                            }
                        }
                        html.Append(_xxxx_xx_x_xxxxx__x_xx_("C©ýª", "\u008B>ëÉ©Á\u000FëCÅ["));
                        if (!isEmpty) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("x", "\u0084`Í¿ªg£"));
                        }

                        if (editable) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("#\t^DZ,w", "µÎÂ×\u0019\u0004Ä½"));
                        }
                    } else {
                        // The helper returns the tag name and, through out parameters, a CSS class
                        // and a block kind. A non-null class is wrapped into an attribute
                        // fragment; a null class becomes an empty string.
                        var tagName = _xx__x__xx_x_xx_x___xxx(lineType, out string cssClass, out var blockKind);
                        cssClass = cssClass != null ? (_xxxx_xx_x_xxxxx__x_xx_("S\u0019íéüå\u00A0\u0086", "\u009E;£õý{V>ß\u0095") + cssClass + _xxxx_xx_x_xxxxx__x_xx_("ï", "~\u0008ãc©\u000C\u009D©r")) : _xxxx_xx_x_xxxxx__x_xx_("", "");

                        string prefixHtml;
                        // The non-short-circuit & evaluates both sides. The labelled prefix
                        // variant is used only when the block kind matches one of the two compared
                        // values and the output is editable.
                        if ((blockKind == _xxxx_xx_x_xxxxx__x_xx_("TXP ", "") || blockKind == _xxxx_xx_x_xxxxx__x_xx_("ºº¸\u008C", "")) & editable) {
                            string label = blockKind == _xxxx_xx_x_xxxxx__x_xx_("", "¾\u008E\u000E~W2'Ñ")
                                ? _xxxx_xx_x_xxxxx__x_xx_("]BB[", "")
                                : _xxxx_xx_x_xxxxx__x_xx_("\r\u0013\u0015óâ", "¦\"f<@\u0094Úý¿D");
                            prefixHtml = blockKind != null
                                ? (_xxxx_xx_x_xxxxx__x_xx_("", "") + blockKind + _xxxx_xx_x_xxxxx__x_xx_("py\u000F\t\r\u0019\u0015àá¬ºòÇßßß\u00AD¾¾\u0092º\u008C\u0098\u009C\u0088,zuc]MIPQ#'7~", "ò°ßÎP\u0016Z\u0001ÆÙ\u00AD`\u0086ªk") + label + _xxxx_xx_x_xxxxx__x_xx_("", ""))
                                : null;
                        } else {
                            prefixHtml = blockKind != null
                                ? (_xxxx_xx_x_xxxxx__x_xx_("&RXNX\u001D''3*\u0013ZL", "") + blockKind + _xxxx_xx_x_xxxxx__x_xx_("öùÜÕß\u0084\u008Egc*", "\u008AØ¢Înrã\u0096¼£p#¢"))
                                : null;
                        }

                        // Only Center and Right add a style fragment. Every other alignment,
                        // Unknown included, adds nothing.
                        string alignStyle;
                        if (alignment == _x__xx__xx__xx_xx_xxxxx.Center) {
                            alignStyle = _xxxx_xx_x_xxxxx__x_xx_("", "N\r\u001DãÁ\u0099#§(ôó");
                        } else if (alignment == _x__xx__xx__xx_xx_xxxxx.Right) {
                            alignStyle = _xxxx_xx_x_xxxxx__x_xx_("Í\u0095\u0097jm\u007F%=TDSS6k", "_\u0086\\«áxê");
                        } else {
                            alignStyle = _xxxx_xx_x_xxxxx__x_xx_("", "");
                        }

                        var lineAttributes = _xxxx_xx_x_xxxxx__x_xx_("", "");
                        if (editable) {
                            lineAttributes =
                                _xxxx_xx_x_xxxxx__x_xx_("B\n\u001C\u0016\rö±±", "2¢ï\u009Dh\u0015òæþf¿") + ___x_x_x_xx_____xx_____ +
                                _xxxx_xx_x_xxxxx__x_xx_("KP\u001E\u001A¸®", "x|\u0004pûæ,ÏÇn!ÆÝÔÂ") + ___xxx_xxxxx_xx_x__x_xx + line + _xxxx_xx_x_xxxxx__x_xx_("~", "\u00045ÀbA3í*\u009A");
                        }

                        var wrapperStart = _xxxx_xx_x_xxxxx__x_xx_("", "");
                        var wrapperEnd = _xxxx_xx_x_xxxxx__x_xx_("", "");
                        // Only editable horizontal-rule lines get a wrapper around their element.
                        // For every other line both wrapper parts are the same empty result.
                        if (editable && lineType == ___x__xx_______xx__xx_.HR) {
                            wrapperStart = _xxxx_xx_x_xxxxx__x_xx_("@ðúðö¿ÅÁÕÈ±ôò¾°\u0093\u008D\u009F\u0093fy\u007FdwQE\\Tcv", "");
                            wrapperEnd = _xxxx_xx_x_xxxxx__x_xx_("", "");
                        }

                        // The opening element is built in a fixed order: wrapper, tag name,
                        // alignment style, class, then the line attributes.
                        html.Append(wrapperStart + _xxxx_xx_x_xxxxx__x_xx_("z", "=ó\u001Cø¤\u0089V") + tagName + alignStyle + cssClass + lineAttributes + _xxxx_xx_x_xxxxx__x_xx_("\u0097", "«\u0018e\u0080QT["));
                        if (prefixHtml != null) {
                            html.Append(prefixHtml);
                        }

                        // One indentation fragment is written per nesting level. For list lines
                        // the count is already 0 from the list handling above.
                        for (var i = 0; i < nesting; i++) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("½ûÿ÷ó\u0084ÈÞØ³´ó÷¨\u0082\u0088ÓÆ<(}e}M\u0014", "\u0084ôü\u000B;\u008F8"));
                        }

                        var segments = ___xx__xx_x____xxx_____(text, lineType, tokens, false);

                        // The window of each segment is (previousPosition, position]. Starting
                        // previousPosition at -1 lets tokens at position 0 fall into the first
                        // window.
                        var hasContent = false;
                        var previousPosition = -1;

                        var lastWasSpace = false;
                        for (var index = 0; index < segments.Count; index++) {
                            // When there are at least two segments, a fragment is written just
                            // before the last one.
                            if (index == segments.Count - 1 && index > 0) {
                                html.Append(_xxxx_xx_x_xxxxx__x_xx_("ôà¥\u00AD\u0085\u0085Ì", ""));
                            }
                            var segment = segments[index];
                            var position = segment.___xx__xxxxxx____x__xx__;
                            // A horizontal rule stops at its first segment, so only its opening
                            // and closing tags are written. The empty-line filler check further
                            // down excludes it for this reason.
                            if (lineType == ___x__xx_______xx__xx_.HR) {
                                break;
                            }
                            // The window's tokens are grouped. They are split at the position of
                            // the first token of either of the two listed kinds, or kept as one
                            // group in the else branch.
                            var groups = new System.Collections.Generic.List<____x_x__x_x__xxxx_xxx_x[]>();
                            var splitToken = new ____x_x__x_x__xxxx_xxx_x?(
                                tokens.FirstOrDefault(token =>
                                    token.____x__x___x__x_x__xx_ > previousPosition &&
                                    token.____x__x___x__x_x__xx_ <= position &&
                                    (token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___.____x_xxx_xx_xxx_xxxxxx ||
                                     token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___.__x____xx__x____x_xx)));
                            if (splitToken.HasValue) {
                                groups.Add(__x__xxx_x___x_____x__x_(tokens, previousPosition, splitToken.Value.____x__x___x__x_x__xx_));
                                groups.Add(__x__xxx_x___x_____x__x_(tokens, splitToken.Value.____x__x___x__x_x__xx_, position));
                            } else {
                                groups.Add(__x__xxx_x___x_____x__x_(tokens, previousPosition, position));
                            }
                            foreach (var group in groups) {
                                // Each group is filtered again against the whole window and then
                                // split by its opening flag into openings and closings.
                                var groupTokens = __x__xxx_x___x_____x__x_(group, previousPosition, position);
                                var openings = new System.Collections.Generic.List<____x_x__x_x__xxxx_xxx_x>();
                                var closings = new System.Collections.Generic.List<____x_x__x_x__xxxx_xxx_x>();
                                foreach (var token in groupTokens) {
                                    if (token.__xx_xx__xx_____xx_) {
                                        openings.Add(token);
                                    } else {
                                        closings.Add(token);
                                    }
                                }

                                // Each opening takes the first closing of the same kind, found by
                                // comparing against the default kind when FirstOrDefault finds no
                                // match. A matched pair cancels and emits nothing. For example, an
                                // opening and a closing of kind K in the same group produce no
                                // output.
                                var matched = new System.Collections.Generic.List<____x_x__x_x__xxxx_xxx_x>();
                                foreach (var opening in openings) {
                                    var closing = closings.FirstOrDefault(token => token.___x_x_xxx__xxx_xxx_xx_x == opening.___x_x_xxx__xxx_xxx_xx_x);
                                    if (closing.___x_x_xxx__xxx_xxx_xx_x != default(__xxxx_x__x_xxxx____x___)) {
                                        closings.Remove(closing);
                                        matched.Add(opening);
                                    }
                                }
                                openings.RemoveAll(token => matched.Contains(token));
                                // Unmatched closings are written before unmatched openings, so a
                                // tag closing at this position comes before a tag opening at it.
                                foreach (var token in closings) {
                                    html.Append(_xxx__x__x_xx____x__xxx(token, null, line, linkContext, linkBase, resourceBase, linkFilter));
                                }
                                foreach (var token in openings) {
                                    ____x_x__x_x__xxxx_xxx_x? partner = null;
                                    // For this one kind, a partner token is looked up in the full
                                    // token list of the line and passed along to rendering.
                                    if (token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___._xx___x__xxx_x___x_xxxx_) {
                                        partner = _____x_x___xxx__xx__xxxx(token, tokens);
                                    }
                                    html.Append(_xxx__x__x_xx____x__xxx(token, partner, line, linkContext, linkBase, resourceBase, linkFilter));

                                    if (token.___x_x_xxx__xxx_xxx_xx_x == __xxxx_x__x_xxxx____x___.____x_xxx_xx_xxx_xxxxxx) {
                                        hasContent = true;
                                    }
                                }
                            }

                            // Selection markers are written here when the selection's column lies
                            // inside the current window, after that window's tokens.
                            if (selection != null) {
                                if (selection._____xxx_xx_xxx_x_xx__x.__xx____xx______x__x____ == line && selection._____xxx_xx_xxx_x_xx__x._xx_xx_xx_xx_xx_x__x_ > previousPosition && selection._____xxx_xx_xxx_x_xx__x._xx_xx_xx_xx_xx_x__x_ <= position) {
                                    html.Append(_x_x__x_xx_xx_x__x_xx___(cursorId));
                                    selectionWritten = true;
                                }
                                if (selection._xx___xxxxx_x__xxxx_ && selection.__x___xxxxxxxx_x_x_.__xx____xx______x__x____ == line && selection.__x___xxxxxxxx_x_x_._xx_xx_xx_xx_xx_x__x_ > previousPosition && selection.__x___xxxxxxxx_x_x_._xx_xx_xx_xx_xx_x__x_ <= position) {
                                    html.Append(_xxxxxx____xx___x__xxxx_(cursorId));
                                    selectionWritten = true;
                                }
                            }
                            previousPosition = position;
                            // A zero character ends the segment walk after its tokens and markers
                            // have been written. It adds no text and does not set hasContent.
                            if (segment.__xxxx_x___xxx_x__xxxx == 0) {
                                break;
                            }
                            // A space that is the first segment, is the second-to-last segment, or
                            // follows a literal space is written as a fragment; any other space is
                            // written literally. For example, three spaces in the middle of a line
                            // come out as literal, fragment, literal.
                            if (segment.__xxxx_x___xxx_x__xxxx == ' ') {
                                if ((index == 0 || index == segments.Count - 2) | lastWasSpace) {
                                    html.Append(_xxxx_xx_x_xxxxx__x_xx_("'fmem\u001F", "ùù\u0092zé\u001B\u0095Ä"));
                                    lastWasSpace = false;
                                } else {
                                    html.Append(segment.__xxxx_x___xxx_x__xxxx);
                                    lastWasSpace = true;
                                }
                            } else {
                                // A character covered by a token of the checked kind is appended
                                // without encoding. Every other character is HTML-encoded, and the
                                // first segment also gets a fragment before it.
                                if (_xxx_____xx____x____x_x._xxxx_xxxxxxx_xx___xx_xx(__xxxx_x__x_xxxx____x___._x_xxx__x___xxx_x_x_xx_, segment.___xx__xxxxxx____x__xx__, tokens)) {
                                    html.Append(segment.__xxxx_x___xxx_x__xxxx);
                                } else {
                                    if (index == 0) {
                                        html.Append(_xxxx_xx_x_xxxxx__x_xx_("<t~tr\u0003YEAS#pv?\u000B\u001A\0\u001B\u001Fü¶³óÏÄÆØØÿë¤¼\u0092\u0093\u0087\u0096\u009Dh&suI@@\u000F\u001C!%%,0\u000BVVE", ""));
                                    }
                                    html.Append(HttpUtility.HtmlEncode(segment.__xxxx_x___xxx_x__xxxx.ToString()));
                                }
                                lastWasSpace = false;
                            }
                            hasContent = true;
                        }
                        // A non-rule line that produced no text or counted token gets a filler
                        // fragment before its closing tag.
                        if (!hasContent && lineType != ___x__xx_______xx__xx_.HR) {
                            html.Append(_xxxx_xx_x_xxxxx__x_xx_("\u0096ÓÊ\u0090ø", "\u001D{\u0095|µOr£"));
                        }

                        // The same line-end fragment that follows the indent and list fragments is
                        // appended after the closing tag and wrapper.
                        html.Append(_xxxx_xx_x_xxxxx__x_xx_("6>", "\u0098¦m]ÄÏÞõÓë") + tagName +
                                   _xxxx_xx_x_xxxxx__x_xx_("`", "") + wrapperEnd);

                        html.Append(___x_x_x_xx__xx__x_x__x_);
                    }

                    // Only rendered lines reach this point. Blank, special and block lines keep
                    // the previous line type.
                    previousLineType = lineType;
                }
            }
            // A document range that ends inside a code run is closed here, because no later line
            // can trigger the change check.
            if (previousLineType == ___x__xx_______xx__xx_.Code) {
                html.Append(_xxxx_xx_x_xxxxx__x_xx_("!\u000BO[O~{a%.\u0006T", "\u009CË\u001B\u0099Ñ0"));
            }
            // If a selection was passed but no marker was written, the selection's text is built
            // into a message and passed to the reporting call along with a fixed number. This
            // happens, for example, when the selection lies on a blank or hidden line, or outside
            // the rendered range.
            if (selection != null && !selectionWritten) {
                _xx_____xxxx___x_xxx_xx_.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(_xxxx_xx_x_xxxxx__x_xx_("ìÐÑÓ£©ô¯\u008DÉ\u009F\u0082\u008Avx`;A\\BDQ7l", "«\u000FýñfûyR") + selection), 3076);
            }

            // Read-only output goes through a replacement chain where order matters. The first
            // value is mapped to a second, and that second value is later mapped to a third, so
            // occurrences of the first and second both end as the third. The two placeholders set
            // for hidden lines are then turned into fixed strings. Editable output is returned
            // unchanged.
            if (!editable) {
                return html.ToString().Replace(__x_xxxxxxxxxx__xxx, _x_xx_xxx_xx__xxxxx_xx_x).Replace(____xx__x____xxx__x_____, _xxx___xxx___x_xxxx___x)
                    .Replace(_x_xx_xxx_xx__xxxxx_xx_x, __xx____xxxxx___x__xx_).Replace(_x_x_x_x__xx_xxxx___x___, _xxxx_xx_x_xxxxx__x_xx_("'@[\u001F\t", ">çS¡C(]\u0006¶\u001A]Ç\"")).Replace(_x__xx_x_x_x__x___xxx_, _xxxx_xx_x_xxxxx__x_xx_("", "/·W\u0019ZíL\u0013"));
            }

            return html.ToString();
        }
    }
}
