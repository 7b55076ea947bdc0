/*
 * Turns one line of the organizer's document into a paragraph of glyphs for rendering. The
 * paragraph builder reads the line text and derives a bullet descriptor from its prefix. Special
 * lines then get one plain glyph per character. Other lines are split by the organizer into nodes,
 * and each node is converted into glyphs. At every text position a shared helper inserts
 * zero-width marker glyphs where the selection's caret, start or end falls, so markers stay in
 * text order. A styling helper copies node data onto glyphs, and hidden-prefix rules decide how
 * many leading node characters produce no visible glyph.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CSharpMath.SkiaSharp;
using Ixlerio._x_xx_xxxxx_x_x_x____xxx;
using WelreLio.Sys._xxxx_xx____x_xxxx;
using WelreLio.Sys._xxx_xx_x_x_x_x__x_x_x;
using WelreLio.Sys._x_xx___x_x_xxx____x;
using WelreLio.Sys._x_x___x_xxxxx_xx_x_x;
using WelreLio.Sys._x_x_x_xx_x_x__xxx_x;

namespace Ixlerio._x__xxxxxx__x__x_xxxx__;

public partial class ____x___x_xxxx____x_xx {
    /// <summary>
    /// Set once by the constructor. It supplies the document accessor and the node splitter used
    /// for ordinary lines. It also holds the current selection, which is compared by reference to
    /// flag glyphs that belong to a different selection.
    /// </summary>
    private readonly IIxlerioOrganizer _xxxxx_xxxx__x_x__x__x_;

    /// <summary>
    /// Read through the organizer on every access rather than cached, so each use sees the
    /// organizer's current document. It is queried for line text, per-line flags and line
    /// numbering.
    /// </summary>
    private ___x_xxxx___x_____xx__xx _x___x__xxxxx_xx__x_____ => _xxxxx_xxxx__x_x__x__x_._xxxxx_x__x__xxx__x___x_;

    /// <summary>
    /// Field initializers run before the constructor body, so these strings are copied from the
    /// static members when each instance is created.
    /// </summary>
    private readonly string __xx__x_x_x__x_xxxx_xxx_ = _x_x_xx_xx__xxx__xx_xxxx._x_x__x__x_xx____xxxxx._xxx_xx_xxx_xx_____xx;
    private readonly string ___xx______x_xx_x_xx_xx_ = _x_x_xx_xx__xxx__xx_xxxx._xx_xx_x__xx___x_x___x_x._xxx_xx_xxx_xx_____xx;
    private readonly string __xxx__xxx__x_xx_xxxxx_x = _x_x_xx_xx__xxx__xx_xxxx.___xxxxx__xxx_xx__x__xx_._xxx_xx_xxx_xx_____xx;
    private readonly string __xxx__x______x__xx_x_x = _x_x_xx_xx__xxx__xx_xxxx._xxx_xx_xx__x__x_xx_x__._xxx_xx_xxx_xx_____xx;
    private readonly string ___xx__xx_x_x_xx__xxxx_x = _x_x_xx_xx__xxx__xx_xxxx._xxx_xx_xx__x__x_xx_x__._xxxx____x__xxxx___x_;
    private readonly string _x_____xx__xx___xxx__xx = _x_x_xx_xx__xxx__xx_xxxx.__xx___xx___xx_xx_xxx___._xxx_xx_xxx_xx_____xx;
    private readonly string __xx_x_x__x_x___xxxx_x = _x_x_xx_xx__xxx__xx_xxxx.__xx___xx___xx_xx_xxx___._xxxx____x__xxxx___x_;
    private readonly string _xxx___x___xxxxx___xxxx_ = _x_x_xx_xx__xxx__xx_xxxx._____xx_xxxxxxxxx_xx_x_._xxx_xx_xxx_xx_____xx;
    private readonly string ___xx_xx_xxx__x__xx_x_x_ = _x_x_xx_xx__xxx__xx_xxxx._____x_xx_______x__x__._xxx_xx_xxx_xx_____xx;

    private readonly string __x____xx_xx_x_xx__x__x_ = _x_x_xx_xx__xxx__xx_xxxx._xx_x__x_xxxx__xxxx_xx_x;


    /// <summary>
    /// Internal, so instances are created only inside this assembly. The organizer is stored
    /// without a null check; a null organizer surfaces as a NullReferenceException on first use.
    /// </summary>
    internal ____x___x_xxxx____x_xx(IIxlerioOrganizer organizer) {
        _xxxxx_xxxx__x_x__x__x_ = organizer;
    }


    /// <summary>
    /// Builds the bullet descriptor for a line. Special lines return at once with only the special
    /// flag set, so no prefix parsing happens for them. Otherwise the static parser reports the
    /// bullet type plus alignment, indent, content start and prefix length. The indent, prefix
    /// length and alignment are stored, and exactly one further field is set by the first matching
    /// branch below.
    /// </summary>
    private ____x_x_x_x____x___xx_xx _x___xxxx___xx_x_xx_xxx(string lineText, int lineIndex) {
        #region Special Bullet

        ____x_x_x_x____x___xx_xx bullet = new ____x_x_x_x____x___xx_xx();
        bool isSpecialLine = _x___x__xxxxx_xx__x_____._x_x_xx_xx_xxx_x_x__x_x_(lineIndex);
        if (isSpecialLine) {
            bullet._x_x_x_xxx__x___x__xx_x = true;
            return bullet;
        }
        // isSpecialLine is always false at this point, because the true case has already returned.
        ____xx__x__xx__xx_xxx_x_ bulletType = _x_x_xx_xx__xxx__xx_xxxx._x__x_x_x_x__xxx_x_x___x(lineText, isSpecialLine, out _xxxxxx__xx__x_x_x_xxx_ alignment, out int indent, out int contentStart, out int prefixLength, null);


        bullet._____x_xx__x___x__x____ = indent;
        bullet._x__xx_xx_x_xxxx__x_x_ = prefixLength;
        bullet._____x_x_xxxx__xxx__x_ = alignment;

        // Substring throws if contentStart is greater than the line length, so the parser's
        // content start must stay within lineText.
        string content = lineText.Substring(contentStart);

        if (_x___x__xxxxx_xx__x_____.____xx_x_x__xx____xxx__(lineIndex)) {
            bullet.__x_xx_x____xxxx_____x_ = true;
        }

        else if (bulletType == ____xx__x__xx__xx_xxx_x_.BulletOrdered) {
            // The number is parsed from the text after the prefix, not from the whole line.
            bullet._x__xx_xxxxx_xx_x_x_x_ = _x_x_xx_xx__xxx__xx_xxxx.___x_x___x__xx__xxx__x(content);
        }

        else if (bulletType == ____xx__x__xx__xx_xxx_x_.BulletTodo) {
            bullet._x_x__x_x_x_xxx___x_x__x = _x__x_xxxx__xxx_xxx____.______x_xxxxx__xxxx_xxx_;
        }

        else if (bulletType == ____xx__x__xx__xx_xxx_x_.BulletDone) {
            bullet._x_x__x_x_x_xxx___x_x__x = _x__x_xxxx__xxx_xxx____._xxx_xxxxx_x___xx_x_x_;
        }

        else if (bulletType == ____xx__x__xx__xx_xxx_x_.BulletUnordered) {
            bullet._xxxxx__x_xx_xx__xxxx_ = true;
        }

        else {
            // Every type not handled above lands here, and the parsed content result is cast to
            // the field's enum type.
            bullet.__x__x_xxx__x_x__x_x__ = (_x_x____xxxx____xx_x_xxx)_x_x_xx_xx__xxx__xx_xxxx.__x_x_x__x____xx___x_x__(content);
        }

        #endregion

        return bullet;
    }


    /// <summary>
    /// Copies a node's styling onto a glyph. The kind is assigned before the null check, so marker
    /// glyphs created with a null node (as on special lines) still carry their kind but no styling.
    /// </summary>
    private void _xx____xx_xx_xxxx_xx_xx_(_xxxx___xxxx_x__xxx__xx_ glyph, _x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x node, ___xx__xxxx_xx__x____xxx kind, bool marked) {
        glyph._xxxx_xxxxx_x__xxxx = kind;

        if (node == null) {
            return;
        }

        glyph.__x_x__xx_xxx__x___x_xxx = node.__xx__x_x__xx_x__x__x_xx;
        glyph._xx___xxxx_xx___x___x__x = node._xx___xx__xx_x__xx_x_xx_;
        glyph._xxx_x_xxxxx__xxx_x_xxxx = node._xxx_xx_x_x_xx_x_____x;
        glyph._xx____x__x__x__xxxx_x_x = node._________xxx_xxx__xxx_x;
        glyph._xxx_x_____xxx_x_x_xxxx = node._x__xx___x_xx_xx_xxx__xx;

        glyph.___x__xxxx__xxx__xxxx__x = node._xx____x_xxxxx__xx__xxx;
        glyph._____xxx__x___xx_x__xx__ = node.___x______xx___x__x_x_x_;
        glyph.___xx_xx__xx___x_x_xxx_ = node.__xxx__xx_xx__xxxxx_x;

        glyph.__x_xx_xxx_x___x__xxx = marked;

        glyph._xxx____x_xx____xxxxxx_ = node.__x_xxx_xx_x_xx_x__x___x;
        glyph.__xxxx_xxxxx_xx__x____xx = node._xx_xxx__xxx_x_xx__x_x__;
        glyph._x__xxxx_x___xxxx__x___ = node._xx_x_xx____xx_xx_xx_xx;
        glyph.__x__x_xxxx_____x_x_xxx = node._x_xx_x_x_xx___x__x_x___;

        // All five flags below require kind to equal the enum default, so glyphs of any other kind
        // never carry them.
        glyph.____x___xxxx_xx_x_______ =
            kind == default(___xx__xxxx_xx__x____xxx) &&
            node._x_x_xx_x____x__x_x_xxx_;
        glyph.____xxxx____xxxx_x__xx_ =
            kind == default(___xx__xxxx_xx__x____xxx) &&
            node._xx__xxxx__x__x_x___xx == _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_;
        glyph.____x____x___xx_x_xxx___ =
            kind == default(___xx__xxxx_xx__x____xxx) &&
            _x_x_xx_xx__xxx__xx_xxxx._x___x_______x______x__x(node._xx__xxxx__x__x_x___xx);
        glyph._x__xx_x_____x__xxxxx__x =
            kind == default(___xx__xxxx_xx__x____xxx) &&
            node.___x_x________xx__x__xxx;
        // Requires the node flag tested just above to be false, so this glyph flag and the
        // previous one are never both true.
        glyph.______xx_xxx_x__x_ =
            kind == default(___xx__xxxx_xx__x____xxx) &&
            node.____xx___xxxx_xx__x_xxx_ &&
            !node.___x_x________xx__x__xxx;

        if (kind == default(___xx__xxxx_xx__x____xxx)) {
            // Only the first matching branch applies. The first copies the node text directly; the
            // other two build a two-field record from another node field.
            if (node._xx______xxxxx___x__x_xx) {
                glyph._xxxx_xx__xx__x_x_xx__xx = node._xx__xxxx__x__x_x___xx;
            }
            else if (node.__x___x__xxx_x_xx____x_)
            {
                glyph.__xxxxxxxx__xxx_xx_x_x = new _xxxx___xx_x__x_xxxx_x {
                    ___x__x_x_______xx_xx_x_ = node._xxx___xxx_x_x_xxx_xxxx,
                    _xxxx_x____xxx_x__x_xxx = ""
                };
            }
            else if (node._x_xxx_xxxx_xxx_x__x____) // 当没有指定 title 时，尝试在文字里寻找   ![](https://xxxxxx.png "xxxxxxx")
            {
                // Takes the text between the first '[' and the first ']'. Example: "ab[cd]e" gives
                // start 2+1 = 3 and length 5-3 = 2, so "cd". With no '[' the start becomes 0. With
                // no ']', or a ']' before the '[', the length is negative and Substring throws
                // ArgumentOutOfRangeException.
                glyph.__xxxxxxxx__xxx_xx_x_x = new _xxxx___xx_x__x_xxxx_x {
                    ___x__x_x_______xx_xx_x_ = node._xxx___xxx_x_x_xxx_xxxx,
                    _xxxx_x____xxx_x__x_xxx = node._xx__xxxx__x__x_x___xx.Substring(
                        node._xx__xxxx__x__x_x___xx.IndexOf('[') + 1,
                        node._xx__xxxx__x__x_x___xx.IndexOf(']') -
                        (node._xx__xxxx__x__x_x___xx.IndexOf('[') + 1)),
                };
            }
        }

        // Unlike the flags above, this applies to glyphs of every kind, markers included.
        if (node.____xx_x__xxxx__xx__x_x && !node._x_x_x__x____xxxx_x__x_) {
            glyph.___xxx__xx_x___xxx__xx_ = node.___x____xxx__x_____x__xx;
        }
    }

    /// <summary>
    /// The bullet is derived from the unmodified text before the marker character is inserted at
    /// the selection's column. As a result, the splitter and the glyph code see that character
    /// while the bullet parser does not. Insert throws if that column is past the end of the line.
    /// </summary>
    private ______x__xx______x__x___ _xxxxxx_x_xxx_xx_x_x__xx(int lineIndex, int maxWidth, __x_x____x__x___xx_x__ selection, bool insertCaret) {
        string lineText = _x___x__xxxxx_xx__x_____.____xx_x_x___xxx_x_x____(lineIndex);
        ______x__xx______x__x___ paragraph = new ______x__xx______x__x___(_x___xxxx___xx_x_xx_xxx(lineText, lineIndex), lineIndex);
        if (insertCaret) {
            lineText = lineText.Insert(selection.__xxxx_xxxxx__xx_xx___x.__x__x_xxxxxx__xx_x__xx, '\uF409'.ToString());
        }

        // Special lines skip node splitting: each character becomes a plain, unmarked glyph, and
        // the inserted marker character is kept as a glyph here. Markers are checked before each
        // character and once more at the end column. For example, "ab" is checked at columns 0, 1
        // and 2.
        if (paragraph._xxxxx_x___x_x_xx__x_xx._x_x_x_xxx__x___x__xx_x) {
            List<_xxxx___xxxx_x__xxx__xx_> glyphs = new List<_xxxx___xxxx_x__xxx__xx_>();
            for (int i = 0; i < lineText.Length; i++) {
                char c = lineText[i];
                ___x_x______x_____xx___x(glyphs, new __x_xxxxx__x_xx__xxx(lineIndex, i), selection, null);
                _xxxx___xxxx_x__xxx__xx_ glyph = new _xxxx___xxxx_x__xxx__xx_(c, false);
                glyph.__x_xx_xxx_x___x__xxx = false;
                glyphs.Add(glyph);
            }

            ___x_x______x_____xx___x(glyphs, new __x_xxxxx__x_xx__xxx(lineIndex, lineText.Length), selection, null);
            paragraph._xxx_x__xx______xxxx___x(glyphs);
        }
        else {
            // Ordinary lines are split by the organizer with an int.MaxValue limit, left alignment
            // and wrapping at maxWidth. Each node's glyphs are appended to the paragraph in order.
            _x_xx__xx_x_____x__xxxx_<_xx_x________xx_xxxx___> lines = _xxxxx_xxxx__x_x__x__x_.___x_xxx__x_x___x_x__x_x(lineText, "", "", int.MaxValue, lineIndex, 0, 0, _xxxxxx__xx__x_x_x_xxx_.Left, true, maxWidth);
            foreach (_xx_x________xx_xxxx___ line in lines) {
                List<_x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x> nodes = line.____x___x__x_xxx_xxxx_xx().ToList();
                foreach (_x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x node in nodes) {
                    List<_xxxx___xxxx_x__xxx__xx_> nodeGlyphs = ____xxx___xx___xx_xx__x(node, selection, lineIndex, paragraph._xxxxx_x___x_x_xx__x_xx);
                    paragraph._xxx_x__xx______xxxx___x(nodeGlyphs);
                }

                // A reference comparison finds the last wrapped line. Only there are markers
                // checked at the last node's end position. nodes.Last() throws if that line has no
                // nodes.
                if (ReferenceEquals(line, lines[lines._xxx_xx__x__x____xx_ - 1])) {
                    List<_xxxx___xxxx_x__xxx__xx_> tailGlyphs = new List<_xxxx___xxxx_x__xxx__xx_>();
                    _x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x lastNode = nodes.Last();
                    ___x_x______x_____xx___x(tailGlyphs, lastNode.______xx_x__x_xx___x_x_x, selection, lastNode);
                    if (tailGlyphs.Count > 0) {
                        paragraph._xxx_x__xx______xxxx___x(tailGlyphs);
                    }
                }
            }
        }

        // Throws when more than three glyphs carry this flag. The message puts the paragraph's
        // value between two strings returned by the helper.
        if (paragraph._xx_x____xxx_x__x_x_xxx_.Where(glyph => glyph.__x_xxxxx_xxxx_xx_x_x_xx).Count() > 3) {
            throw new Exception(string.Concat(
                _x__x___x__xx__xxx___x_x("dXG_,8;?3\u0003K\u0006\u0016\u00A0æêñ¼ÎÅÃÝ\u009F²¥µµÂÚÐ\u0094\u008Bt~{i\u0002FR][&8 z\u0015\u0007O\u0017]÷âüþÌÂ\u008EÓÓ±§°¬«\u0083\u0089Ô\u008Ffre8sOCQ\u001B#=p;1\u0002\u0005\u0010\u001Bí¨ãÿóÁ\u008BÜÌ\u00AD¥«§æÃ", ""),
                $"{paragraph._____x_x_xxxx___xx_x_x}",
                _x__x___x__xx__xxx___x_x("\u0085", "-ÆtCY\u00AD7¸ÑÍJÓÛL'")));
        }

        return paragraph;
    }

    /// <summary>
    /// Converts one node into glyphs. hiddenCount starts at -1, and the rules below may overwrite
    /// it, with later rules winning. Block-like nodes collapse into a single glyph after their
    /// markers are added. For other nodes, markers are added at every column, and each character
    /// gets a glyph unless it is hidden or is the inserted marker character.
    /// </summary>
    private List<_xxxx___xxxx_x__xxx__xx_> ____xxx___xx___xx_xx__x(_x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x node, __x_x____x__x___xx_x__ selection, int lineIndex, ____x_x_x_x____x___xx_xx bullet) {
        string text = node._xx__xxxx__x__x_x___xx;
        int startColumn = node.____xx_x__xx___xx_x_x_.__x__x_xxxxxx__xx_x__xx;
        List<_xxxx___xxxx_x__xxx__xx_> glyphs = new List<_xxxx___xxxx_x__xxx__xx_>();
        // -1 hides nothing, because i >= -1 always holds in the character loop.
        int hiddenCount = -1;
        // Hides the whole text when the parent's text differs from one helper string and the node
        // text equals one of three others.
        if (node.__x_xxx__xx_x_xxxxxx_xxx) {
            if (node.___xxx_xxx___x_xx__x_x_x?._xx__xxxx__x__x_x___xx != _x__x___x__xx__xxx___x_x("´", "")) {
                if (text == _x__x___x__xx__xxx___x_x("(", "Ö\u009DÇÅÈ=\u0014ûÁ")
                    || text == _x__x___x__xx__xxx___x_x("i", "")
                    || text == _x__x___x__xx__xxx___x_x("õ", "")
                ) {
                    hiddenCount = node._xx__xxxx__x__x_x___xx.Length;
                }
            }
        }

        // For nodes with any of these three flags, the whole text is hidden unless the node's own
        // flag is set or the static check on its text holds.
        if (node._xxx_xx_xx_xx____x_x_x_ ||
            node._x_x___xxxx__xx_xxxxx_xx ||
            node._x____xxx___xxxx____xx_x) {
            if (!node._____xxx__x_xx___x__xxx && !_x_x_xx_xx__xxx__xx_xxxx._x___x_______x______x__x(node._xx__xxxx__x__x_x___xx)) {
                hiddenCount = node._xx__xxxx__x__x_x___xx.Length;
            }
        }


        // Overrides the earlier rules and hides only the first character, which the helper
        // requires to be a space.
        if (____x____xxxxx_x_x_x_x__(node, bullet)) {
            hiddenCount = 1;
        }

        // Applies only when no earlier rule hid anything. The hidden length is the numbering
        // prefix minus the node's start column. Example: number 12, offset 0 and start column 0
        // give 2+2+0-0 = 4 hidden characters. A node starting at or beyond the prefix end gives
        // zero or less, so nothing is hidden.
        if (hiddenCount == -1 && bullet._xxx_x__x____xxx_xx_x_) {
            _x_x_xx_xx__xxx__xx_xxxx._x_xxx_x_x_x_____xxx(
                _x___x__xxxxx_xx__x_____.__x_xx_xx_xxxxxxxxxxx(node.____xx_x__xx___xx_x_x_._xx___xxx__xxxxxxxxx_x___),
                out int firstValue, out int number, out int offset, out string sign);

            int prefixLength = number.ToString().Length + 2 + offset - node.____xx_x__xx___xx_x_x_.__x__x_xxxxxx__xx_x__xx;
            if (prefixLength > 0) {
                hiddenCount = prefixLength;
            }
        }



        bool isSeparator = node._xx__xxxx__x__x_x___xx == _x_x_xx_xx__xxx__xx_xxxx.__xxxxx__x__xx_xxx____x_;
        if (!string.IsNullOrEmpty(node._xx__xxxx__x__x_x___xx)) {
            // Nodes of these kinds with non-empty text become one block glyph. Markers are still
            // checked at every column, so a caret inside the block is kept, and the per-character
            // loop below is skipped.
            if ((node._x_xxx_xxxx_xxx_x__x____ || node._xx______xxxxx___x__x_xx || node._x_x_xx_x____x__x_x_xxx_) ||
                isSeparator ||
                node.____xx___xxxx_xx__x_xxx_ ||
                node.___x_x________xx__x__xxx ||
                _x_x_xx_xx__xxx__xx_xxxx._x___x_______x______x__x(node._xx__xxxx__x__x_x___xx)
               ) {
                for (int i = 0; i < node._xx__xxxx__x__x_x___xx.Length; i++) {
                    ___x_x______x_____xx___x(glyphs, new __x_xxxxx__x_xx__xxx(lineIndex, startColumn + i), selection, node);
                }

                _xxxx___xxxx_x__xxx__xx_ blockGlyph = new _xxxx___xxxx_x__xxx__xx_(default, false);
                _xx____xx_xx_xxxx_xx_xx_(blockGlyph, node, ___xx__xxxx_xx__x____xxx.___x______x_x_x_x_xx, false);
                glyphs.Add(blockGlyph);

                return glyphs;
            }
        }



        for (int i = 0; i < text.Length; i++) {
            // When the node has the first flag tested above and a parent, markers take the
            // parent's styling; the character glyph still copies from node.
            _x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x styleNode = node;
            if (node._xxx_xx_xx_xx____x_x_x_ &&
                node.___xxx_xxx___x_xx__x_x_x != null) {
                styleNode = node.___xxx_xxx___x_xx__x_x_x;
            }

            ___x_x______x_____xx___x(glyphs, new __x_xxxxx__x_xx__xxx(lineIndex,
                startColumn + i), selection, styleNode);

            // Markers are added at hidden columns too. Only visible characters other than the
            // inserted marker character produce a glyph.
            if (i >= hiddenCount && text[i] != '\uF409') {
                // True when the organizer's current selection is a different object from the one
                // being rendered.
                bool isOtherSelection = _xxxxx_xxxx__x_x__x__x_.__x_xx_____x_x__x_x____ != selection;

                _xxxx___xxxx_x__xxx__xx_ glyph = new _xxxx___xxxx_x__xxx__xx_(text[i], isOtherSelection);

                bool marked = false;

                // Marking applies only to lines that fail both line checks and to nodes without
                // this flag. A glyph is then marked if its constructor already marked it, or if it
                // is the first character and the parent has the helper-matched text and the flag
                // that redirects marker styling.
                if (!_x___x__xxxxx_xx__x_____.____xx_x_x__xx____xxx__(lineIndex) &&
                    !(_x_x_xx_xx__xxx__xx_xxxx._xxx______xx__x__xxxx_(
                        _x___x__xxxxx_xx__x_____.__x_xx_xx_xxxxxxxxxxx(lineIndex))) &&
                    !node.___x__xxx__x___x__xxxx
                   ) {
                    marked = glyph.__x_xx_xxx_x___x__xxx || (i == 0 &&
                                                             node.___xxx_xxx___x_xx__x_x_x != null &&
                                                             node.___xxx_xxx___x_xx__x_x_x
                                                                 ._xx__xxxx__x__x_x___xx == _x__x___x__xx__xxx___x_x("ª", "") &&
                                                             node.___xxx_xxx___x_xx__x_x_x
                                                                 ._xxx_xx_xx_xx____x_x_x_);
                }

                _xx____xx_xx_xxxx_xx_xx_(
                    glyph,
                    node,
                    ___xx__xxxx_xx__x____xxx.___x______x_x_x_x_xx,
                    marked
                );

                glyphs.Add(glyph);
            }
        }

        return glyphs;
    }



    /// <summary>
    /// Adds one default-character glyph for each of the caret, selection start and selection end
    /// that equals position, in that order, and reports whether any was added. Several can
    /// coincide: if caret, start and end are all the same position, three glyphs are added.
    /// </summary>
    private bool ___x_x______x_____xx___x(List<_xxxx___xxxx_x__xxx__xx_> glyphs, __x_xxxxx__x_xx__xxx position, __x_x____x__x___xx_x__ selection, _x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x node) {
        bool added = false;
        if (position == selection.___x__xxx__x__x_x_x____) {
            _xxxx___xxxx_x__xxx__xx_ caretGlyph = new _xxxx___xxxx_x__xxx__xx_(default, false);
            _xx____xx_xx_xxxx_xx_xx_(caretGlyph, node, ___xx__xxxx_xx__x____xxx._xx_x_x__x_____xxxxx__x_, false);
            glyphs.Add(caretGlyph);
            added = true;
        }

        if (position == selection._x_x__xxxx____x__xxxx_x) {
            _xxxx___xxxx_x__xxx__xx_ startGlyph = new _xxxx___xxxx_x__xxx__xx_(default, false);
            _xx____xx_xx_xxxx_xx_xx_(startGlyph, node, ___xx__xxxx_xx__x____xxx._x_xxxxxx_____xxxxx___,
                false);
            glyphs.Add(startGlyph);
            added = true;
        }

        if (position == selection.__xx_x___________xxx_x_) {
            _xxxx___xxxx_x__xxx__xx_ endGlyph = new _xxxx___xxxx_x__xxx__xx_(default, false);
            _xx____xx_xx_xxxx_xx_xx_(endGlyph, node, ___xx__xxxx_xx__x____xxx.__xxxx__xxx_x_x____xx___,
                false);
            glyphs.Add(endGlyph);
            added = true;
        }

        return added;
    }

    /// <summary>
    /// Returns true only when the node text starts with a space and the bullet has either of two
    /// flags. The parent must also exist, have the flag used by the first hiding rule, and have
    /// text equal to one of three helper strings. Null or empty text returns false.
    /// </summary>
    private bool ____x____xxxxx_x_x_x_x__(_x_xx_xxxxx_x_x_x____xxx._xx__x_____x__x__x__x node, ____x_x_x_x____x___xx_xx bullet) {
        if (!string.IsNullOrEmpty(node._xx__xxxx__x__x_x___xx)) {
            if (node._xx__xxxx__x__x_x___xx[0] == ' ') {
                if (bullet._____x_xxxxxxxxxxxx__x_ ||
                    bullet._xxxxx__x_xx_xx__xxxx_) {
                    return node.___xxx_xxx___x_xx__x_x_x != null &&
                           node.___xxx_xxx___x_xx__x_x_x.__x_xxx__xx_x_xxxxxx_xxx &&
                           (node.___xxx_xxx___x_xx__x_x_x._xx__xxxx__x__x_x___xx ==
                            _x__x___x__xx__xxx___x_x("\u009E", "ª$É\u001Cè;Ä[") ||
                            node.___xxx_xxx___x_xx__x_x_x._xx__xxxx__x__x_x___xx ==
                            _x__x___x__xx__xxx___x_x("¤", "ÀMÜ\u009E'\u001E§uQ¯»P") ||
                            node.___xxx_xxx___x_xx__x_x_x._xx__xxxx__x__x_x___xx ==
                            _x__x___x__xx__xxx___x_x("\u0097", ""));
                }
            }
        }

        return false;
    }
}
