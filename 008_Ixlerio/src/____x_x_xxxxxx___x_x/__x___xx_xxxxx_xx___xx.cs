/*
 * Builds a displayable line for one line index: the line's text is classified into a line-info
 * object, then turned into a list of glyphs. Lines the model marks as skipped get one glyph per
 * raw character; other lines are split into blocks and tokens by the organizer, and each token is
 * converted into glyphs, some of whose leading characters may be hidden. Zero-width marker glyphs
 * for the caret, selection start and selection end are added wherever a text position equals the
 * matching position on the given ContainerBox. All state is read through the organizer passed to
 * the constructor, including the model that is fetched again on every access.
 */
using Ixlerio.__x___x_xx_x_x_xxxx_xxx_;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public partial class __x___xx_xxxxx_xx___xx
    {
        /// <summary>
        /// Organizer given to the constructor; it supplies the model, does the block splitting and
        /// is compared with the cursor box to decide whether glyphs are drawn inactive.
        /// </summary>
        private readonly IIxlerioOrganizer _______x_x_xx_xxxxx__;

        /// <summary>
        /// Reads the organizer's property on every access rather than caching it, so a replaced
        /// model is seen on the next call.
        /// </summary>
        private _xxxxxxx_______x_xx_ _xxx__xx__xxx__xxxxx__xx
        {
            get { return _______x_x_xx_xxxxx__.____x_xx___x____xxx_x_xx; }
        }

        /// <summary>
        /// Each instance copies these strings from static members of _x____xx____x_xxx_xx_x when it
        /// is constructed, so later changes to those members do not reach an existing instance.
        /// </summary>
        private readonly string _x__xxx_x_xxx_x____xxx_x = _x____xx____x_xxx_xx_x.__xx_x__xxx_xx__xx_xx__._____x_x_xx___xxx_;
        private readonly string _xx___xxxx__xxx__x__x_ = _x____xx____x_xxx_xx_x._______xxxxxxx__xxx._____x_x_xx___xxx_;
        private readonly string __xxx____xx__x____xx_xxx = _x____xx____x_xxx_xx_x.__xxxxx_xx_xx____xx___x_._____x_x_xx___xxx_;
        private readonly string _xxx__xx_x_xxx_____xx_x_ = _x____xx____x_xxx_xx_x.__x__x__xxx_xx_x_x__xx_x._____x_x_xx___xxx_;
        private readonly string ____x_x_x__x_____x___ = _x____xx____x_xxx_xx_x.__x__x__xxx_xx_x_x__xx_x._x____x_xxxxx_xxx_x_x_xx;
        private readonly string _______xx_x_xxx_x___x__ = _x____xx____x_xxx_xx_x._x_x____xx__xxx_x____x__._____x_x_xx___xxx_;
        private readonly string _xx_xx__x_x__x_xxxxxxxx_ = _x____xx____x_xxx_xx_x._x_x____xx__xxx_x____x__._x____x_xxxxx_xxx_x_x_xx;
        private readonly string _x_x_x____xx_xxxxx_xx_xx = _x____xx____x_xxx_xx_x._xx_xxx__x__xx_xx___x._____x_x_xx___xxx_;
        private readonly string _xxxxxxxx_xxxxx__x_x_xxx = _x____xx____x_xxx_xx_x._xx_x_x___x________x._____x_x_xx___xxx_;
        private readonly string __x_xxxxx_x_xxxxx__xx__ = _x____xx____x_xxx_xx_x._x___x_xx_x_x_x__x_x_x_x;

        /// <summary>
        /// Stores the organizer without checking it for null; every other member relies on it being
        /// set.
        /// </summary>
        internal __x___xx_xxxxx_xx___xx(IIxlerioOrganizer organizer)
        {
            _______x_x_xx_xxxxx__ = organizer;
        }

        /// <summary>
        /// Classifies one line: a skipped line returns at once with only its skip flag set;
        /// otherwise indent, depth and alignment come from the bullet parser and exactly one
        /// bullet-dependent field is filled.
        /// </summary>
        private ___xx__x__xxx_____xx___ __xx_xxxx__xx_xxx_xx_xx_(string lineText, int lineIndex)
        {
            ___xx__x__xxx_____xx___ info = new ___xx__x__xxx_____xx___();
            bool skipped = _xxx__xx__xxx__xxxxx__xx.___xxxxxx_x_x_xxxxx__(lineIndex);

            if (skipped)
            {
                info._xx_______xxxxx_xx__xxx = true;
                return info;
            }

            // skipped is always false at this point because skipped lines returned above; the null
            // last argument is passed through unchanged.
            __xx__x_x_xxxx__x__x_xx_ bulletKind = _x____xx____x_xxx_xx_x._xxx_x__xx__xxx_xx_xx_(lineText, skipped, out _xxxx_x____xxx___xx alignment, out int indent, out int contentStart, out int depth, null);

            info.____xxxxx__x_xxxxx_x__xx = indent;
            info._x_____x_xxxx____xx_x__x = depth;
            info._x_x___xxx__xx__x_xx_x__ = alignment;
            // contentStart comes from the bullet parser and must not exceed the line length, or
            // Substring throws.
            string content = lineText.Substring(contentStart);

            // The model's flag for this line takes precedence, so no bullet kind is recorded for
            // lines it marks.
            if (_xxx__xx__xxx__xxxxx__xx._____x_x_x__xxx___xxxxx(lineIndex))
            {
                info._x__xxxxxxx__xxx__x___ = true;
            }
            else
                if (bulletKind == __xx__x_x_xxxx__x__x_xx_.BulletOrdered)
                {
                    // For ordered bullets the number is parsed from the text after the bullet, not
                    // from the whole line.
                    info._x_x_x__xx__x__x__xx_x__ = _x____xx____x_xxx_xx_x._x___x_xxxxxxx_xxxx__x_x(content);
                }
                else if (bulletKind == __xx__x_x_xxxx__x__x_xx_.BulletTodo)
                {
                    info.___xx__xx_x___x_x____x = __xx_____x_________x__._x___x__xx__x__xx___x_x_;
                }
                else if (bulletKind == __xx__x_x_xxxx__x__x_xx_.BulletDone)
                {
                    info.___xx__xx_x___x_x____x = __xx_____x_________x__._x__x___xx_xx__x_xxx_x_;
                }
                else if (bulletKind == __xx__x_x_xxxx__x__x_xx_.BulletUnordered)
                {
                    info._xxx___x_xx__x_xxx_xxx__ = true;
                }
                else
                {
                    // Any bullet kind not tested above falls through to this parse of the content,
                    // whose result is cast to the enum type.
                    info._xx_xxxxxxx___xxx____ = (__xxxxxx_x_xx_xxx_x_xxx_)_x____xx____x_xxx_xx_x.__xxxx_x_xxx_xxx_xxxx_xx(content);
                }

            return info;
        }

        /// <summary>
        /// Copies a token's properties onto a glyph and gives it a role; with a null token only the
        /// role is set, which is how marker glyphs on skipped lines stay empty.
        /// </summary>
        private void _xx_xxx___xx__x_xx__xx(_xxxxxxx____xx__ glyph, _x__xxxxx_xxxxxx_xxx_x_ token, _xx__x__xx__x_xx_xx__x role, bool emphasized)
        {
            glyph._xx_xxxx____xx_x_____x = role;

            if (token == null)
            {
                return;
            }

            glyph._x___xx_xx_xxxx__x___xx = token.___x__xx_xxxx__xx____x_;
            glyph._x___xx___x_x_x__xx_xx__ = token.____xxxx_x_xxx_x_x__xx__;
            glyph.__x_______x__xxx_xxx_ = token._xx_xxxxx_xxxxxx__x__x__;
            glyph._x__xx_x_xxxx_x____xxx = token._xxxxx___xxxxxx________x;
            glyph._x_x_x_xxxx___xx____xxx = token.___xxxxx_xx____x_x;
            glyph._x_xxx_xxx_xxxx_xxx__xxx = token._x_xxx________x___x_x_x_;
            glyph.___x___x__x_x_x___xx_x_ = token._x_x____x___x_xx_xx____;
            glyph._xxx_x_xx_x__x__x___x = token._xx_x_xx____xxx__x__xx_;
            glyph._x_xx__x__xx_x__xx_x_xxx = emphasized;
            glyph._x___xx__x__xx_x_x_x__x = token.__xx___x___xx__xxxxxx_;
            glyph._x___xx____x_x_xx____x_ = token._xxx__x_____x__x__xx_xx_;
            glyph._xx_xx_xxxxx__x___x__x_x = token.____x_x_x__xxxx_x__xxx__;
            glyph._xx_xxxx___xxxxxxxx___x_ = token._x_xxxxx_________x_xxxx;
            // These five flags are only true for glyphs with the default role, so marker glyphs
            // never take them from the token.
            glyph._x__xxx_xxx_xx_x_x_xxx = role == default(_xx__x__xx__x_xx_xx__x) && token.___________xxxx__x___x;
            glyph.__xxxxx___xxx__x_xx__ = role == default(_xx__x__xx__x_xx_xx__x) && token._xx_xx___xxxxx__xx_xx__ == _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__;
            glyph._xxx_xxx__xx___x_x__xx_ = role == default(_xx__x__xx__x_xx_xx__x) && _x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(token._xx_xx___xxxxx__xx_xx__);
            glyph._____x_xxx_x____xxx_ = role == default(_xx__x__xx__x_xx_xx__x) && token._xxx_xxxxxxxxx_x__x_x_x_;
            glyph._x_xx_x____x_xx__xxxx___ = role == default(_xx__x__xx__x_xx_xx__x) && token._xxxxx______x__xxx______ && !token._xxx_xxxxxxxxx_x__x_x_x_;

            if (role == default(_xx__x__xx__x_xx_xx__x))
            {
                if (token._____xx___xxxx_xxxx_xxx)
                {
                    glyph._xxxxxx__xx_x_x_x_x____ = token._xx_xx___xxxxx__xx_xx__;
                }
                else if (token._xx_x_x_x_xx____x___x_x)
                {
                    // This kind of token stores its own value and an empty string as the second
                    // field.
                    glyph._xxxxx_xx_x_____x = new _x_x__x_x__xx__x_xx_x { _x_xxx___xx__xx_xx = token._x__xxx___x_x____xxx_, ____x_xxxx_x__x_x____x_x = "" };
                }
                else if (token.__x_x_xx_________xx_xx__)
                {
                    // The second field is the text between the first '[' and the first ']'; for
                    // "a[bc]d" the start is 1 + 1 = 2 and the length 4 - 2 = 2, giving "bc", so it
                    // relies on '[' appearing before ']'.
                    glyph._xxxxx_xx_x_____x = new _x_x__x_x__xx__x_xx_x
                    {
                        _x_xxx___xx__xx_xx = token._x__xxx___x_x____xxx_,
                        ____x_xxxx_x__x_x____x_x = token._xx_xx___xxxxx__xx_xx__.Substring(
                token._xx_xx___xxxxx__xx_xx__.IndexOf('[') + 1, token._xx_xx___xxxxx__xx_xx__.IndexOf(']') - (token._xx_xx___xxxxx__xx_xx__.IndexOf('[') + 1))
                    };
                }
            }
            // Copied for any role, including marker glyphs, when the first flag is set and the
            // second is not.
            if (token._xx_xx_xxxxxx_x_xxx_xx__ && !token.__xx_x_x_____x__xx___x_x)
            {
                glyph.__xxx_xxx_x__xxx_______x = token._x_x____x_x__x_xx___x___;
            }

        }

        /// <summary>
        /// Produces the complete line object; the line info is computed from the unmodified text
        /// before the caret marker is inserted.
        /// </summary>
        private _x_xx__x_xx____xxxx_xx ____x___xxxx___xx_x_xx(int lineIndex, int width, ContainerBox cursor, bool insertCaretMarker)
        {
            string lineText = _xxx__xx__xxx__xxxxx__xx.___xx_x_x___xx_xxxxxx_x(lineIndex);
            _x_xx__x_xx____xxxx_xx line = new _x_xx__x_xx____xxxx_xx(__xx_xxxx__xx_xxx_xx_xx_(lineText, lineIndex),
            lineIndex);

            if (insertCaretMarker)
            {
                // Inserts the private-use character U+F409 at the cursor column so the tokenizer
                // sees the caret position; token conversion later drops that character from the
                // visible glyphs.
                lineText = lineText.Insert(
                    cursor.__xxx_x_xxxxx_x__x___xx_.__xx___xxxxxx___xx__xxx,
                '\uF409'.ToString());
            }

            if (line.__xxxxx_x___x__xxx_xx__x._xx_______xxxxx_xx__xxx)
            {
                // Skipped lines bypass tokenizing: each character becomes a plain, non-emphasized
                // glyph, preceded by any markers for its position.
                List<_xxxxxxx____xx__> glyphs = new List<_xxxxxxx____xx__>();
                for (int charIndex = 0; charIndex < lineText.Length; charIndex++)
                {
                    char ch = lineText[charIndex];

                    _x_x_xx_x___x_xx__x_x_(glyphs,
                        new ___xx_____xxx___xxx(lineIndex, charIndex), cursor, null);

                    _xxxxxxx____xx__ glyph = new _xxxxxxx____xx__(ch, false);
                    glyph._x_xx__x__xx_x__xx_x_xxx = false;
                    glyphs.Add(glyph);
                }

                // One more marker check at the position just past the last character lets a caret
                // or selection end at the end of the line.
                _x_x_xx_x___x_xx__x_x_(glyphs,
                    new ___xx_____xxx___xxx(lineIndex, lineText.Length), cursor, null);

                line.___xx__x____x__xxxx__x__(glyphs);
            }
            else
            {
                // The whole line is tokenized with left alignment, no length limit and the
                // available width; the two empty strings and zeros are passed as they stand.
                _x___x_____x__xxxx____xx<__xxxxx___xx_x_x___x_xx> blocks = _______x_x_xx_xxxxx__._xxx_xxx___xxxxx_xx____x(lineText, "", "", int.MaxValue, lineIndex, 0, 0, _xxxx_x____xxx___xx.Left, true, width);

                foreach (__xxxxx___xx_x_x___x_xx block in blocks)
                {
                    List<_x__xxxxx_xxxxxx_xxx_x_> tokens = block._xx_x_x_____xxx_x____x_().ToList();

                    foreach (_x__xxxxx_xxxxxx_xxx_x_ token in tokens)
                    {
                        List<_xxxxxxx____xx__> tokenGlyphs = __xxxx___x_xxxx__(token,
                            cursor, lineIndex,
                            line.__xxxxx_x___x__xxx_xx__x);

                        line.___xx__x____x__xxxx__x__(tokenGlyphs);
                    }

                    // Only after the last block are trailing markers added, at the end position of
                    // its last token; Last() requires that block to hold at least one token.
                    if (ReferenceEquals(block, blocks[blocks.__x__x_xxx___xxx_____x__ - 1]))
                    {
                        List<_xxxxxxx____xx__> trailing = new List<_xxxxxxx____xx__>();

                        _x__xxxxx_xxxxxx_xxx_x_ lastToken = tokens.Last();

                        _x_x_xx_x___x_xx__x_x_(trailing, lastToken._xx__x__xx_x____xx_xxx__, cursor, lastToken);

                        if (trailing.Count > 0)
                        {
                            line.___xx__x____x__xxxx__x__(trailing);
                        }
                    }
                }
            }

            // More than three items with this flag on one line raises an exception whose message
            // is built from two decoded strings around the line's property.
            if (line.___xxxx_xx_xxx_x_x____xx.Where(item => item._xx____xxx______x_x).Count() > 3)
            {
                throw new Exception(__x__xx__x___x_xx__xxx("Ôè×ÏÜÈË¯£³û\u0096\u0086Ð\u0096\u009Ab-ytPL\u0010CV$\"siA\u000B\u001A\u0004\u000Eëù²öÂÍËÖÈ°ê¥·ÿ\u0087Í\u0087\u0092mm}}?@BFV#=$2:E\u0018\u0016\u0002õ¨ãÿóÁ\u008BÓÍà«¡²µ\u0080\u008B\u009DØln`p<M_\\ZZ4wt", "Ê'ßÃ©ð\u001B;\u0082Þ\u009Dj") + $"{line.__xxxx____xx_xxx_x__xxx}" + __x__xx__x___x_xx__xxx("»", "Ä\u0085tÖ:xn\u0085Ö"));
            }

            return line;
        }

        /// <summary>
        /// Converts one token to glyphs; firstVisible is the index of the first character that gets
        /// a glyph, with -1 meaning every character is shown.
        /// </summary>
        private List<_xxxxxxx____xx__> __xxxx___x_xxxx__(_x__xxxxx_xxxxxx_xxx_x_ token, ContainerBox cursor, int lineIndex, ___xx__x__xxx_____xx___ lineInfo)
        {
            string text = token._xx_xx___xxxxx__xx_xx__;
            int start = token.__x_x_xxxx_xxx_____x__x.__xx___xxxxxx___xx__xxx;
            List<_xxxxxxx____xx__> glyphs = new List<_xxxxxxx____xx__>();
            int firstVisible = -1;

            // With this flag set, the token is hidden entirely when it is a backslash, an opening
            // brace or the decoded string and its neighbor token's text differs from another
            // decoded string.
            if (token.____x_xx_xx_x_x_xxx___x_)
            {
                if (token._______x_x___x__x_____x?._xx_xx___xxxxx__xx_xx__ != __x__xx__x___x_xx__xxx("b", "¸ôKEà½cx"))
                {
                    if (text == "\\" || text == "{" || text == __x__xx__x___x_xx__xxx("ä", "Ìw©á#äÀ\u001DÇO"))
                    {
                        firstVisible = token._xx_xx___xxxxx__xx_xx__.Length;
                    }
                }
            }

            // Tokens with any of these three flags are hidden entirely unless the other flag is
            // set or the text passes the helper check.
            if (token._xxxxx___x________xx___ || token._x____xx____x__xx__xxx_x ||
                token._x_x_x_____x_x_xx__xxxx_)
            {
                if (!token.____x_xxxxx___x_xx______ &&
                    !_x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(token._xx_xx___xxxxx__xx_xx__))
                {
                    firstVisible = token._xx_xx___xxxxx__xx_xx__.Length;
                }
            }

            if (______x_x_x_xx_x_x_xxxx(token, lineInfo))
            {
                // Hides only the first character, the leading space described by the helper below.
                firstVisible = 1;
            }

            if (firstVisible == -1 && lineInfo._xxxx____x___xx_xxxx_x_x)
            {
                _x____xx____x_xxx_xx_x._____xxxx__xx_x_xxx_x_x_(
                    _xxx__xx__xxx__xxxxx__xx._x_x_xxxxx___x_____x__x(
                        token.__x_x_xxxx_xxx_____x__x.__xxx__xxxx_xx_xxxxx_x),
                    out int level, out int number, out int indent, out string marker);
                // Hidden prefix for a numbered line is digits of the number plus 2 plus the
                // indent, minus the token's start column; number 12, indent 2 and start 0 give 2 +
                // 2 + 2 - 0 = 6, while a start of 6 or more hides nothing.
                int hiddenCount = number.ToString().Length + 2 + indent - token.__x_x_xxxx_xxx_____x__x.__xx___xxxxxx___xx__xxx;

                if (hiddenCount > 0)
                {
                    firstVisible = hiddenCount;
                }
            }

            bool isSeparator =
                token._xx_xx___xxxxx__xx_xx__ == _x____xx____x_xxx_xx_x.__x_xx_x_____xx__xx__x__;

            // Tokens of these kinds are drawn as one glyph with no character, but markers are
            // still checked at every character position so a caret inside them is kept.
            if (!string.IsNullOrEmpty(token._xx_xx___xxxxx__xx_xx__) &&
                    ((token.__x_x_xx_________xx_xx__ ||
                    token._____xx___xxxx_xxxx_xxx ||
                        token.___________xxxx__x___x) ||
                        isSeparator ||
                token._xxxxx______x__xxx______ ||
                token._xxx_xxxxxxxxx_x__x_x_x_ ||
                _x____xx____x_xxx_xx_x._xxxx_x____x_xx____x_xxx(
                    token._xx_xx___xxxxx__xx_xx__)))
            {
                for (int
                    charIndex = 0; charIndex < token._xx_xx___xxxxx__xx_xx__.Length; charIndex++)
                {
                    _x_x_xx_x___x_xx__x_x_(glyphs, new ___xx_____xxx___xxx(lineIndex,
                        start + charIndex), cursor, token);
                }

                _xxxxxxx____xx__ blockGlyph =
                    new _xxxxxxx____xx__(null, false);
                _xx_xxx___xx__x_xx__xx(blockGlyph, token, _xx__x__xx__x_xx_xx__x
                    .____xxxxx__x___xxx____x
                    , false);
                glyphs.Add(blockGlyph);
                return glyphs;
            }

            for (int
                charIndex = 0; charIndex < text.Length;
                charIndex++)
            {
                // For tokens with this flag, markers take their properties from the neighbor token
                // when there is one.
                _x__xxxxx_xxxxxx_xxx_x_ markerToken =
                    token;

                if (token._xxxxx___x________xx___ &&
                    token._______x_x___x__x_____x != null)
                {
                    markerToken =
                        token._______x_x___x__x_____x;
                }

                _x_x_xx_x___x_xx__x_x_(glyphs,
                    new ___xx_____xxx___xxx(lineIndex, start + charIndex),
                    cursor, markerToken);

                // Markers are emitted even for hidden characters and for the caret marker
                // character; only visible glyphs are skipped.
                if (charIndex >= firstVisible && text[charIndex] != '\uF409')
                {
                    // Glyphs are drawn inactive whenever the organizer's current box is a
                    // different object from the cursor box passed in.
                    bool inactive = _______x_x_xx_xxxxx__._x__xx__x_xxx_x__x____xx !=
                                              cursor;
                    _xxxxxxx____xx__ glyph =
                        new _xxxxxxx____xx__(text[charIndex],
                            inactive);
                    bool emphasized =
                        false;

                    if (!_xxx__xx__xxx__xxxxx__xx._____x_x_x__xxx___xxxxx(lineIndex) &&
                        !_x____xx____x_xxx_xx_x.______x__xxxxx_____xx__x(
                            _xxx__xx__xxx__xxxxx__xx._x_x_xxxxx___x_____x__x(lineIndex)) &&
                        !token.__x_x___x_x_xxxx_x__xx_x)
                    {
                        // Since && binds tighter than ||, this is the glyph's own flag, or else
                        // the first character when the neighbor token has the decoded text and its
                        // flag set.
                        emphasized = glyph._x_xx__x__xx_x__xx_x_xxx || charIndex == 0 &&
                            token._______x_x___x__x_____x != null &&
                                 token._______x_x___x__x_____x._xx_xx___xxxxx__xx_xx__ ==
                            __x__xx__x___x_xx__xxx("µ", "Np¿k|T\u008Ag;n") &&
                           token._______x_x___x__x_____x._xxxxx___x________xx___;
                    }

                    _xx_xxx___xx__x_xx__xx(glyph, token, _xx__x__xx__x_xx_xx__x
                        .____xxxxx__x___xxx____x, emphasized);
                    glyphs.Add(glyph);
                }
            }

            return glyphs;
        }

        /// <summary>
        /// Reverses a character mask: the seed is the sum of the key's first four characters, and
        /// character i is XORed with (seed + 7i) mod 255; a seed of 100 XORs index 2 with 114, and
        /// the key must have at least four characters.
        /// </summary>
        private static string __x__xx__x___x_xx__xxx(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// A position may match several cursor positions, in which case caret, selection start and
        /// selection end glyphs are added in that order; the result tells whether any was added.
        /// </summary>
        private bool _x_x_xx_x___x_xx__x_x_(List<_xxxxxxx____xx__> glyphs,
            ___xx_____xxx___xxx position, ContainerBox cursor,
            _x__xxxxx_xxxxxx_xxx_x_ token)
        {
            bool added = false;

            if (position == cursor.__xxxx__x____xx_xx_x_xx_)
            {
                _xxxxxxx____xx__ caretGlyph = new _xxxxxxx____xx__(null, false);
                _xx_xxx___xx__x_xx__xx(caretGlyph, token, _xx__x__xx__x_xx_xx__x.___x_xxx__xx_xxxx__xx_,
                    false);
                glyphs.Add(caretGlyph);
                added = true;
            }

            if (position == cursor._xxxx_x____x__xx__xxx_x_)
            {
                _xxxxxxx____xx__ selectionStartGlyph = new _xxxxxxx____xx__(null, false);
                _xx_xxx___xx__x_xx__xx(selectionStartGlyph, token, _xx__x__xx__x_xx_xx__x
                    .__x___x_x_x_xx_x_x_x____, false);
                glyphs.Add(selectionStartGlyph);
                added = true;
            }

            if (position == cursor._xx_x_xxxxxxxxxxx__xx__x)
            {
                _xxxxxxx____xx__ selectionEndGlyph = new _xxxxxxx____xx__(null, false);
                _xx_xxx___xx__x_xx__xx(selectionEndGlyph, token,
                    _xx__x__xx__x_xx_xx__x._____x____xx__x_xxxx_x, false);
                glyphs.Add(selectionEndGlyph);
                added = true;
            }

            return added;
        }

        /// <summary>
        /// True only for a token starting with a space, on a line with either flag set, whose
        /// neighbor token has the flag and is the decoded string, "}" or ")".
        /// </summary>
        private bool ______x_x_x_xx_x_x_xxxx(_x__xxxxx_xxxxxx_xxx_x_ token, ___xx__x__xxx_____xx___
        lineInfo)
        {
            if (string.IsNullOrEmpty(token._xx_xx___xxxxx__xx_xx__) == false)
            {
                if (token._xx_xx___xxxxx__xx_xx__[0] == ' ')
                {
                    if (lineInfo._xxxx___xx__x___x_xxxxx ||
                        lineInfo._xxx___x_xx__x_xxx_xxx__)
                    {
                        return token._______x_x___x__x_____x != null &&
                            token._______x_x___x__x_____x.____x_xx_xx_x_x_xxx___x_ &&
                            (token._______x_x___x__x_____x._xx_xx___xxxxx__xx_xx__ == __x__xx__x___x_xx__xxx("Í", "\u001A¿n\u009FÁàhÆÉ-á\u0008×ú") ||
                            token._______x_x___x__x_____x._xx_xx___xxxxx__xx_xx__ == "}" ||
                            token._______x_x___x__x_____x._xx_xx___xxxxx__xx_xx__ == ")");
                    }
                }
            }

            return false;
        }
    }
}
