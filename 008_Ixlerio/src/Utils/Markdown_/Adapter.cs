/*
 * Converts an inclusive range of source lines into one HTML string, one line at a time. For each
 * line, Convert fetches the content, rewrites or drops watermark lines, applies caller
 * replacements to non-code lines, classifies the line into a block type and tokenizes it. It then
 * emits either a table, via ColumnBlock and AppendTable, or a block element whose inline markup
 * comes from TokenToHtml. The list type, indent, nesting level and block type of the previous line
 * carry over between iterations and decide when list and code wrappers open and close. FindLinkUrl
 * pairs an opening link token with its URL token, and optional selection markers are placed at the
 * selection's start and end columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Ixlerio.Utils.Markdown_.Logics;
using WelreLio.Utils.Logging;

namespace Ixlerio.Utils.Markdown_
{
    public partial class Adapter
    {
        /// <summary>
        /// Every literal markup fragment in this class goes through here, passing both the encoded
        /// text and its key to WelreLio.EncodedStringTable.Decode.
        /// </summary>
        private static string DecodeText(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Lines run from startLine through endLine inclusive, so a reversed range yields no line
        /// output. When convertHtml is true, a line marker built from the line number is appended
        /// for every line that is written or skipped. additionalConverts is applied in dictionary
        /// enumeration order, each Replace working on the output of the previous one. selection may
        /// be null.
        /// </summary>
        public string Convert(int startLine, int endLine, bool convertHtml, Selection_ selection, Dictionary<string, string> additionalConverts = null, bool textOnly = false)
        {
            // Set once either selection marker has been written; it is checked after the loop,
            // where a selection that never matched a position gets logged.
            bool markerInserted = false;
            // The ColumnBlock lives for the whole conversion and is disposed when Convert returns;
            // only its GetTableAt lookup is used here.
            using (var columnBlock = new ColumnBlock(null, this))
            {
                var result = new StringBuilder();
                // A null list type means "not inside a list"; comparing nowType with lastType on
                // each line drives the list open and close tags.
                BlockType_? nowType = null;
                BlockType_? lastType = null;
                // Starting at Unknown means the first code line always opens the code wrapper.
                BlockType_ lastBlockType = BlockType_.Unknown;
                int nowIndent = 0, lastIndent = 0;
                int nowLevel = 0, lastLevel = 0;
                // GetBlockType_ is only called for non-code lines, so on code lines alignment and
                // nowLevel keep the values of the last classified line.
                Alignment_ alignment = Alignment_.Unknown;
                bool alignOpened = false;
                // The loop variable is also advanced inside the body when a table is consumed, so
                // several lines can be handled in one pass.
                for (int i = startLine; i <= endLine; i++)
                {
                    string text = GetLineContent(i);
                    // The watermark rewrite only happens in plain mode. Here ListLinkStart and one
                    // decoded string are swapped for field values, and the final Replace chain
                    // maps those fields to decoded text again.
                    if (!convertHtml && IsAllowWatermark(text))
                    {
                        if (textOnly)
                            text = null;
                        else
                        {
                            text = UnFormatLine(text, i);
                            text = text.Replace(Core_.ListLinkStart, _x_xxxxxx_x_xx____x___);
                            text = text.Replace(DecodeText("\u0003d", "Ècï!Í\u001FZ"), _xxx__xxx__xxx_xxxx_x_x_);
                        }
                    }
                    // GetPlainText may give null, which, like a watermark line, is skipped. In
                    // HTML mode the line marker is still written so that line numbers stay
                    // addressable.
                    text = GetPlainText(text);
                    if (text == null || Core_.IsWatermarkLine(text))
                    {
                        if (convertHtml)
                        {
                            result.Append(string.Format("{0}{1}{2}", __x_xx_x__x__x__x_xxx_x, i, ____x_xx__xx__x_x_x__xx_));
                        }
                        continue;
                    }

                    // Code lines bypass both the caller replacements and block classification;
                    // they are always BlockType_.Code.
                    bool isCode = IsCodeLine(i);
                    if (!isCode && additionalConverts != null)
                    {
                        foreach (var pair in additionalConverts)
                        {
                            text = text.Replace(pair.Key, pair.Value);
                        }
                    }
                    int prefixLength = 0;
                    int indent = 0;
                    var table = columnBlock.GetTableAt(i);
                    var bt = isCode
                        ? BlockType_.Code
                        : Core_.GetBlockType_(text, GetPreviousLine(i), out alignment, out nowLevel, out prefixLength, out indent, new Func<BlockType_, Alignment_>(GetDefaultAlignment));
                    // Tokens carry positions in the same coordinate space as the characters from
                    // GetCharacters, which is what the merge loop further down relies on.
                    var tokens = Core_.Tokenize(text, bt, nowLevel, prefixLength, _xxx_x_x___xxx__xx_xx_xx, true, true, -1);

                    // Table path: an optional alignment wrapper (skipped for Alignment_.Default)
                    // surrounds AppendTable. Then i jumps to table.EndLine, and the loop's i++
                    // resumes at the first line after the table. List, level and block-type state
                    // are not updated on this path.
                    if (table != null)
                    {
                        if (alignment != Alignment_.Default)
                        {
                            result.Append(DecodeText("", "Zl±ë&Óõö") + Core_.GetAlignmentStyle(alignment) + DecodeText("V\u0003\u0012æýø\u00ADøÌØ\u009EÙ®¦»³³\u0090ÐÕÇ", "tH¿ð\u0013þÂ\u0093N"));
                            alignOpened = true;
                        }
                        AppendTable(result, convertHtml, text, table, null);
                        if (alignOpened)
                        {
                            result.Append(DecodeText("\u009C\u0088ÊÜÊý", "éÚøâG§âS\u001Eþ\u001DüjÉ"));
                            alignOpened = false;
                        }
                        i = table.EndLine;
                    }
                    else
                    {
                        // One closing fragment is written per level removed and one opening
                        // fragment per level added. For example, lastLevel 3 and nowLevel 1 write
                        // two closing fragments and leave lastLevel at 1.
                        if (nowLevel != lastLevel)
                        {
                            for (; nowLevel < lastLevel; lastLevel--)
                            {
                                result.Append(DecodeText("+1G@\\Y*9:9)\u0001U", "") + __x_xx_x__x__x__x_xxxx);
                            }
                            for (; nowLevel > lastLevel; lastLevel++)
                            {
                                result.Append(DecodeText("", "") + __x_xx_x__x__x__x_xxxx);
                            }
                        }

                        // For list lines the indent moves into nowIndent and the local indent is
                        // zeroed, so the per-indent fragments written later inside the block apply
                        // only to non-list lines.
                        nowType = GetListType(bt);
                        if (nowType.HasValue)
                        {
                            nowIndent = indent;
                            indent = 0;
                        }
                        else
                        {
                            nowIndent = 0;
                        }
                        // On a change of list type, the old list is closed with the tag of
                        // lastType and the new one is opened with a tag that GetListTag may derive
                        // from the current text.
                        if (nowType != lastType)
                        {
                            if (lastType.HasValue)
                            {
                                result.Append(DecodeText("\u0096\u009E", "tºC8j\u000EG4\u0006,") + GetListTag(lastType.Value, null) + DecodeText("Ì", "¹\u0091ÞÈ/®x\u009E¼") + __x_xx_x__x__x__x_xxxx);
                            }
                            if (nowType.HasValue)
                            {
                                result.Append(DecodeText("5", "3ò\u0080b:¢#\u0004") + GetListTag(nowType.Value, text) + DecodeText("Y", "") + __x_xx_x__x__x__x_xxxx);
                            }
                        }
                        // Each indent step nests or unnests one list. For example, lastIndent 0
                        // and nowIndent 2 write two opening list tags, and dropping back to 0
                        // writes two closing ones.
                        if (nowIndent != lastIndent)
                        {
                            for (; nowIndent < lastIndent; lastIndent--)
                            {
                                result.Append(DecodeText("\u0097\u009D", "") + GetListTag(lastType.Value, null) + DecodeText("U", "") + __x_xx_x__x__x__x_xxxx);
                            }
                            for (; nowIndent > lastIndent; lastIndent++)
                            {
                                result.Append(DecodeText("-", "") + GetListTag(nowType.Value, text) + DecodeText("h", "h\u009C\u001E3ìQ¼H") + __x_xx_x__x__x__x_xxxx);
                            }
                        }
                        // These become the previous-line state that the next non-table line
                        // compares against.
                        lastType = nowType;
                        lastIndent = nowIndent;

                        // The code wrapper opens on entering a run of code lines and closes on
                        // leaving it, so consecutive code lines share one wrapper.
                        if (lastBlockType != bt)
                        {
                            if (bt == BlockType_.Code)
                            {
                                result.Append(DecodeText("÷¶°\u0096Ç\u008D\u0099\u009Dwx/;CHJP\u0011!&>;4DM\u0007\u000BçåüôöÀÏØ\u0087ã®®º®\u0081ÉÌ", "ëoºµEfù"));
                            }
                            if (lastBlockType == BlockType_.Code)
                            {
                                result.Append(DecodeText("³¹ùÍÝ\u008C", ""));
                            }
                        }

                        // A code line is emitted as HTML-encoded text between two fragments, with
                        // the line marker inside the line in HTML mode.
                        if (bt == BlockType_.Code)
                        {
                            result.Append(DecodeText("°÷ó×\u0096", "ó\u0097ô\u000Cåå") + HttpUtility.HtmlEncode(text));
                            if (convertHtml)
                            {
                                result.Append(string.Format("{0}{1}{2}", __x_xx_x__x__x__x_xxx_x, i, ____x_xx__xx__x_x_x__xx_));
                            }
                            result.Append(DecodeText("ðü¾\u0088\u009EÑ", "ð:¨øo\u0091°PCgÁÙ"));
                        }
                        else
                        {
                            // GetBlockTag supplies the element tag and, through out parameters, an
                            // optional style and marker, either of which may be null.
                            string tag = GetBlockTag(bt, out string style, out string marker);
                            // A non-null style is wrapped in decoded attribute text; otherwise it
                            // contributes nothing.
                            style = style != null ? DecodeText("N\u0016\u0010âùâ¥½", ")!#\u00017äóì\\jâÖ<Ôb") + style + DecodeText("\u0006", "") : "";
                            string markerHtml;
                            string alignStyle;
                            // In HTML mode, two specific marker values get extended markup whose
                            // kind text is chosen between two decoded strings. Any other marker
                            // gets the simpler wrapper, and a null marker yields an empty string.
                            if ((marker == DecodeText("]/)+", "ÂPCâ\u0082°7¡ý\u00904") || marker == DecodeText("¾¾¼°", "\u0008¦ï,")) & convertHtml)
                            {
                                string markerKind = marker == DecodeText("DXZ*", "{Yåu¡Û:\u0018\u0085") ? DecodeText("78$=", "T\u0008¿'\u001AúAqQÈ") : DecodeText("\u00AD³µ\u0093\u0082", "");
                                markerHtml = marker != null ? DecodeText("", "") + marker + DecodeText("¿\u0084ÄÜÚ¬®\u00AD¾áÁ\u0099\u0094\u008CCokvwAEI\u0010", "Y\u001Cu²") + markerKind + DecodeText("ÄÖÅ?%bh~H\u0013", "") : "";
                            }
                            else
                            {
                                markerHtml = marker != null ? DecodeText("", "Å\nY&\u0016Øåå,Ãè\u008B\u0080") + marker + DecodeText("²µ\u00A0\u0099\u0083ÀÊ\u00A0¦ñ", "") : "";
                            }
                            // Only Center and Right add an alignment style here; every other
                            // value, including Unknown, adds none.
                            if (alignment == Alignment_.Center)
                            {
                                alignStyle = DecodeText("à¦¢¼»\u008D×Ó\u009Beizpn\u0001", "");
                            }
                            else if (alignment == Alignment_.Right)
                            {
                                alignStyle = DecodeText("", "â.\u0012\"£}|");
                            }
                            else
                            {
                                alignStyle = "";
                            }
                            result.Append(DecodeText("\u0006", "ñ¶·Ù\u0096ç@º") + tag + alignStyle + style + DecodeText("\u001C", "?\u001BrUv"));
                            if (markerHtml != null)
                            {
                                result.Append(markerHtml);
                            }
                            // One decoded fragment is written per indent unit; list items reach
                            // this with indent already zeroed.
                            for (int k = 0; k < indent; k++)
                            {
                                result.Append(DecodeText(">z`vp\u0005O_[2;rt)\u0005\tPG¼¨ýåýÍ\u0094", ""));
                            }

                            // Only opening image tokens are counted. With two or more, the whole
                            // line content is wrapped in a group container that is closed after
                            // the character loop.
                            int imageCount = 0;
                            foreach (var token in tokens)
                            {
                                if (token.Kind == TokenKind.Image && token.IsOpening)
                                {
                                    imageCount++;
                                }
                            }
                            bool imageGroup = false;
                            if (imageCount > 1)
                            {
                                result.Append(DecodeText("$lVLZ\u001B1=);;XN\u0017\u0013òøã÷ä\u009E\u008BÔÕ¥¿õ´°\u008A\u008D\u009FÕiskxo\u0019\nWTZ>`15\u0006RRI", ""));
                                imageGroup = true;
                            }

                            // Characters and tokens are merged by position: before each character,
                            // every token whose position lies in the window after the previous
                            // character's position up to this character's position is written. For
                            // example, with lastPosition 4 and position 7, tokens at 5, 6 and 7
                            // are written, in list order.
                            var characters = GetCharacters(text, bt, tokens);
                            bool hasContent = false;
                            int lastPosition = -1;
                            bool wroteSpace = false;
                            for (int c = 0; c < characters.Count; c++)
                            {
                                var character = characters[c];
                                int position = character.Position;
                                // Horizontal rules write no inline content at all; since
                                // hasContent stays false, the filler fragment below is also
                                // excluded for them.
                                if (bt == BlockType_.HR)
                                {
                                    break;
                                }
                                // The filter rescans the whole token list for every character, so
                                // the cost grows with characters times tokens.
                                foreach (var token in tokens.Where(t => t.Position > lastPosition && t.Position <= position).ToList())
                                {
                                    MdToken? urlToken = null;
                                    // Only opening links need the URL token. FindLinkUrl throws
                                    // when no partner or URL token exists, which aborts the whole
                                    // conversion.
                                    if (token.Kind == TokenKind.Link && token.IsOpening)
                                    {
                                        urlToken = FindLinkUrl(token, tokens);
                                    }
                                    result.Append(TokenToHtml(token, urlToken, i));
                                    // An image counts as content even if no visible characters
                                    // follow it.
                                    if (token.Kind == TokenKind.Image)
                                    {
                                        hasContent = true;
                                    }
                                }
                                // Selection markers use the same position window as tokens, so a
                                // marker is written just before the first character whose position
                                // reaches the selection column, and only on the matching line.
                                if (selection != null)
                                {
                                    if (selection.Start.Line == i && selection.Start.Column > lastPosition && selection.Start.Column <= position)
                                    {
                                        result.Append(____x_x_x_xx___xx____xx_);
                                        markerInserted = true;
                                    }
                                    if (selection.HasEnd && selection.End.Line == i && selection.End.Column > lastPosition && selection.End.Column <= position)
                                    {
                                        result.Append(_xxxxx_x_xxx_x___x_x__x);
                                        markerInserted = true;
                                    }
                                }
                                lastPosition = position;
                                // A '\0' character ends the line after the tokens and markers up
                                // to its position have been written.
                                if (character.Char == '\0')
                                {
                                    break;
                                }
                                // A space at index 0, at index Count - 2, or right after a plain
                                // space is written as a decoded fragment; other spaces are written
                                // plainly. For example, three spaces in a row come out as plain,
                                // fragment, plain, because each fragment clears wroteSpace.
                                if (character.Char == ' ')
                                {
                                    if ((c == 0 || c == characters.Count - 2) | wroteSpace)
                                    {
                                        result.Append(DecodeText("d'2$.^", "MX9cv\u009Ebí§:|\u008DÖz\u00AD"));
                                        wroteSpace = false;
                                    }
                                    else
                                    {
                                        result.Append(' ');
                                        wroteSpace = true;
                                    }
                                }
                                else
                                {
                                    // Characters inside a RawHtml token are passed through
                                    // unencoded; all others are HTML-encoded one character at a
                                    // time.
                                    if (Core_.IsInside(TokenKind.RawHtml, position, tokens))
                                    {
                                        result.Append(character.Char.ToString());
                                    }
                                    else
                                    {
                                        result.Append(HttpUtility.HtmlEncode(character.Char.ToString()));
                                    }
                                    wroteSpace = false;
                                }
                                hasContent = true;
                            }
                            if (imageGroup)
                            {
                                result.Append(DecodeText("SY\u000Eôêü§", "bzõ\u009C[û"));
                            }
                            // A non-rule block with no characters and no images gets a filler
                            // fragment between its tags.
                            if (!hasContent && bt != BlockType_.HR)
                            {
                                result.Append(DecodeText("\u0002'>|d", "u\u001CIc>ñ×{W"));
                            }
                            if (convertHtml)
                            {
                                result.Append(string.Format("{0}{1}{2}", __x_xx_x__x__x__x_xxx_x, i, ____x_xx__xx__x_x_x__xx_));
                            }
                            result.Append(DecodeText("®¶", "E8\u001Cø") + tag + DecodeText("Ê", "3Ù½*ÖÉ\u000B\u0096") + __x_xx_x__x__x__x_xxxx);
                        }
                        // Updated only for non-table lines, so a table in between does not close
                        // or reopen a code wrapper.
                        lastBlockType = bt;
                    }
                }

                // When a selection was supplied but neither marker fell inside any written line, a
                // message with the selection's string form is logged with code 2776 and conversion
                // still returns normally.
                if (selection != null && !markerInserted)
                {
                    _x_x___xx_xx_x_x_xx__x.Log(LogMessage.Format(DecodeText("êÒÓ\u00AD\u00AD«ö©\u008BË\u009D\u008Cuxzb=G^@J/5n", "YôË\u0092>E#ü\u008D'¸P\u000C") + string.Format("{0}", selection), Array.Empty<object>()), 2776);
                }

                // The order of this chain matters. The third Replace rewrites the target of the
                // first, so text that matched _____xxxxx_x__xx__x___x_ ends up as
                // ___xx_x_xx__x__x_x__xxx_. The last two Replace calls turn the watermark values
                // inserted earlier into decoded text.
                if (!convertHtml)
                {
                    return result.ToString()
                        .Replace(_____xxxxx_x__xx__x___x_, _x_xx_x_xxxxxx_xx_xxxx_)
                        .Replace(___x__xxxxx__x_x_xx_x_x_, __x__x_x__x__x_x_xxx___)
                        .Replace(_x_xx_x_xxxxxx_xx_xxxx_, ___xx_x_xx__x__x_x__xxx_)
                        .Replace(_x_xxxxxx_x_xx____x___, DecodeText("Ó\u0094\u008F*2", ""))
                        .Replace(_xxx__xxx__xxx_xxxx_x_x_, DecodeText("°àêÀÆ\u008FÕÑ¥¸¡äÂ\u0093\u008F\u0097Þ:7=jPF@\u000B", ""));
                }
                return result.ToString();
            }
        }

        /// <summary>
        /// A depth counter is kept over Link tokens only, recording the depth at which the given
        /// link opens. The first closing link that brings depth below that value is its partner.
        /// For opening A at depth 1, inner B at depth 2, then two closings, the first closing
        /// leaves depth 1 and the second leaves 0, which is A's partner. The nearest opening
        /// LinkUrl before the partner is then returned. An exception is thrown if either step finds
        /// nothing.
        /// </summary>
        private MdToken? FindLinkUrl(MdToken link, List<MdToken> tokens)
        {
            MdToken? closing = null;
            int depth = 0;
            int linkDepth = -1;
            for (int k = 0; k < tokens.Count; k++)
            {
                var token = tokens[k];
                if (token.Kind == TokenKind.Link)
                {
                    if (token.IsOpening)
                    {
                        depth++;
                        if (token.Equals(link))
                        {
                            linkDepth = depth;
                        }
                    }
                    else
                    {
                        depth--;
                        if (depth < linkDepth)
                        {
                            closing = token;
                            break;
                        }
                    }
                }
            }
            if (!closing.HasValue)
            {
                throw new Exception(DecodeText("ëÕÒ®¬´÷ª\u008AÌ\u0095\u0093lm0rpA\u000C@J &o01\u0005\u000C", ""));
            }
            // The backward scan starts just before the partner, so the URL token nearest to the
            // closing link wins.
            for (int k = tokens.IndexOf(closing.Value) - 1; k >= 0; k--)
            {
                if (tokens[k].Kind == TokenKind.LinkUrl && tokens[k].IsOpening)
                {
                    return tokens[k];
                }
            }
            throw new Exception(DecodeText("", ""));
        }

        /// <summary>
        /// Each inline token kind maps to a decoded opening or closing fragment, and kinds not
        /// handled here produce an empty string. Color, Image and Link embed HTML-encoded token
        /// data, and the BelleRen target is URL-encoded and tagged with the source line and token
        /// position.
        /// </summary>
        private string TokenToHtml(MdToken token, MdToken? urlToken, int line)
        {
            if (token.Kind == TokenKind.Bold)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("\u0015\u001FU\0", "´\u0011\u009FÃ0Ñ3");
                }
                return DecodeText("Ça4", "");
            }
            if (token.Kind == TokenKind.Italic)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("\"\nE\r", "");
                }
                return DecodeText("Í\u0091>", "¦²Û¼ú\u0094]ÇÂ");
            }
            if (token.Kind == TokenKind.Strikethrough)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("\0l?o", "\u0008ÃW\u0019´\u00A0O4C");
                }
                return DecodeText("\u008AÈú", "LäÃÁ\u0080aý\u0095z");
            }
            if (token.Kind == TokenKind.Underline)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("\u0097\u009DÊþ", "");
                }
                return DecodeText("Äs9", "");
            }
            if (token.Kind == TokenKind.InlineCode)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("!\u000BH]]%y", "¥¿,\u008Bz°U±m\u0006");
                }
                return DecodeText("|$!19]", "À»Òð\u0011AkdÔô°");
            }
            if (token.Kind == TokenKind.Superscript)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("öþ«ª\u0096Ó", "Ô\u0096¢¼O\u00AD9.");
                }
                return DecodeText("§ÑÜÀ\u0089", "");
            }
            if (token.Kind == TokenKind.Subscript)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("ÒÚ\u008Fqi,", "");
                }
                return DecodeText("Ávyq$", "\u0018Wê£¨|£\u00992");
            }
            if (token.Kind == TokenKind.Color)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("\u008F\u0095\u00A0ö", "");
                }
                return DecodeText("@âªùêúÀ\u0090\u0096", "#ªøµÍ!R") + HttpUtility.HtmlEncode(token.Argument) + DecodeText("<\u001B", "â\u0096ÓÐ<");
            }
            // Images produce markup only on their opening token; the closing token falls through
            // to the empty result.
            if (token.Kind == TokenKind.Image && token.IsOpening)
            {
                return DecodeText("", "\u008B\u0010ÒÛÙ~b") + HttpUtility.HtmlEncode(token.Value) + DecodeText(";\u000F\u0019", ".8gK");
            }
            if (token.Kind == TokenKind.BelleRen && token.IsOpening)
            {
                // A decoded substring is removed from the token value before URL encoding, and the
                // line and position are appended so the output can be traced back to its source.
                string target = HttpUtility.UrlEncode(token.Value.Replace(DecodeText("", "ÞF\u0081E\u0015ÃwÞð¹68$\u0098"), ""));
                return DecodeText("]\u0001\u0002\u0011]ççóêÓ\u009A\u008CØÝ·¢óø¬\u0094\u008E\u0087\u009Ew737mCCP^0d=6*\rC", "xÅ\u0085\u009Dnäæ<&") + target + DecodeText("CX\tZ_éã÷÷ËÊÛ\u008A\u009C\u00A0¨º®¬\u0089\u009B\u009EÕ", "\rá»¸") + string.Format("{0}", line) + DecodeText("«", "") + string.Format("{0}", token.Position) + DecodeText("\u0015aj~f", "G\rï÷x\u000BÆR\u0011");
            }
            if (token.Kind == TokenKind.Link)
            {
                if (!token.IsOpening)
                {
                    return DecodeText("°¼éÑÉÁ\u0088", "\u000F«ñßß\n`+dëñ");
                }
                // Opening links require a non-null urlToken; Convert always supplies one from
                // FindLinkUrl, and any other caller must do the same.
                return DecodeText("\u008CÄÎ¤¢ó", "") + HttpUtility.HtmlEncode(urlToken.Value.Value) + DecodeText("\u008A", "");
            }
            return "";
        }
    }
}
