/*
 * Converts a range of source lines into one HTML string in a single pass. Translate reads each
 * line through GetLine and CleanText. It classifies the line with BcvVue_DocTools.TestForMarkdown
 * and tokenizes it. A table is handed to AppendTable, a code line is escaped and written directly,
 * and any other line goes to AppendTextLine. Between lines, counters for indentation, container
 * type, container depth and code state decide which encoded fragments open or close structures.
 * AppendTextLine walks the characters and uses GetTokenHtml, and FindLinkUrl for links, to insert
 * inline markup at token positions. After the loop, any structures still open are closed in
 * reverse order, and a final chain of replacements runs unless line attributes are kept.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using Ixlerio.Rendering;
using WelreLio.Logging;

namespace Ixlerio.Markup {

    public partial class IxlerioParser {

        /// <summary>
        /// Parser markup Ixlerio to HTML
        /// </summary>
        /// <param name="lignDeb">first line</param>
        /// <param name="lignFin">last line (included)</param>
        /// <param name="calculAttributs">keeps line numbers in the output</param>
        /// <param name="_attributs">caret and selection, may be null</param>
        /// <param name="dicoRem">replacements applied to non code lines</param>
        /// <param name="calculAbsolu"></param>
        /// <returns>HTML text</returns>
        public string Translate(
            int lignDeb,
            int lignFin,
            bool calculAttributs,
            GestionAttributs _attributs,
            Dictionary<string, string> dicoRem = null,
            bool calculAbsolu = false
        ) {
            // Set through the ref parameter of AppendTextLine whenever a caret or selection-anchor
            // marker is written. It is checked after the loop to log an error when attributes were
            // supplied but no marker landed in any line.
            bool cursorFound = false;

            // The state object is disposed when the using block ends. Translate uses it only to
            // look up the table that starts at a given line.
            using (var state = new MarkdownState(null, this)) {
                StringBuilder ixlerio = new StringBuilder();

                // The container type of the current and the previous non-table line, where null
                // means no container. A change between the two closes the old container tag and
                // opens the new one.
                SecType? currentContainer = null;
                SecType? lastContainer = null;
                // Starts as Unknown so that a first line classified as Code differs from it and
                // opens a code block.
                SecType lastCursLine = SecType.Unknown;

                #region quote profondeurs
                // The container nesting depth, taken from listDepth on container lines and set to
                // 0 on other lines. lastDepQuote counts the levels currently open in the output.
                int currentDepQuote = 0;
                int lastDepQuote = 0;
                #endregion
                #region endent profondeurs
                // currentIndent comes from TestForMarkdown. lastIndent is the number of
                // indentation levels currently open in the output.
                int currentIndent = 0;
                int lastIndent = 0;
                #endregion

                // Filled by TestForMarkdown only for non-code lines. On a code line, alignment and
                // currentIndent keep the values from the previous classified line.
                LineAlignment alignment = LineAlignment.Unknown;
                bool alignOpened = false;

                // The range is inclusive of lignFin. The table branch may move currentLine forward
                // inside the body.
                for (int currentLine = lignDeb; currentLine <= lignFin; currentLine++) {

                    string texte = GetLine(currentLine);

                    // Parameter lines are handled only when line attributes are not kept. With
                    // calculAbsolu they are dropped, and the null text is then treated like a
                    // blank line.
                    if (!calculAttributs && TextIsParametres(texte)) {
                        if (calculAbsolu) {
                            texte = null;
                        }
                        else {
                            texte = TransPseudoD(texte, currentLine);
                            // The two substitutions insert marker fields. The Replace chain at the
                            // end swaps those markers for other encoded text, and that chain runs
                            // under the same condition of calculAttributs being false.
                            texte = texte.Replace(BcvVue_DocTools.PO_ATTR, _xx_xx___xxxxxx_____xx);
                            texte = texte.Replace(Encode("41", "Ùò*\u0013K"), ___xx_x__x_xx__x__xx_xx);
                        }
                    }
                    texte = CleanText(texte);

                    // A blank line writes nothing and changes none of the tracking state. An open
                    // code block, container or indentation therefore carries straight across blank
                    // lines.
                    if (texte == null || BcvVue_DocTools.IsBlank(texte)) {
                        if (calculAttributs) {
                            // Conserve n° lignes pour le mouchard
                            ixlerio.Append(string.Format("{0}{1}{2}", __x__x_x__x_x_xxx____x, currentLine, _xx_x__xxx_x__xxxxx__x__));
                        }
                    }
                    else {
                        // Code status is decided by line number, not by the text, so code lines
                        // skip classification entirely.
                        bool isCode = IsCodeLine(currentLine);
                        int prefixLength, listDepth;
                        TableBlock table;
                        SecType currentCursLine;
                        List<MdToken> tokens;

                        #region filtration des couleurs spécifiques
                        // Replacements run in dictionary enumeration order, each on the result of
                        // the previous one. One replacement's output can therefore be matched by a
                        // later key.
                        if (!isCode && dicoRem != null) {
                            foreach (KeyValuePair<string, string> rep in dicoRem) {
                                texte = texte.Replace(rep.Key, rep.Value);
                            }
                        }
                        #endregion

                        prefixLength = 0;
                        listDepth = 0;
                        // A non-null table means this line starts a table block that is rendered
                        // as a whole.
                        table = state.GetTable(currentLine);
                        currentCursLine = isCode
                            ? SecType.Code
                            : BcvVue_DocTools.TestForMarkdown(
                                texte,
                                LigneMarkdonwOK(currentLine),
                                out alignment,
                                out currentIndent,
                                out prefixLength,
                                out listDepth,
                                GetAlignment
                            );
                        // Tokenization receives the line type, indent and prefix length produced
                        // by the classification just above.
                        tokens = BcvVue_DocTools.Tokenize(texte, currentCursLine, currentIndent, prefixLength, ____x_______x_____xx__xx, true, true, -1);

                        // The table branch skips the indentation, container and code tracking and
                        // leaves lastCursLine unchanged. An alignment wrapper is written around
                        // the table only when the alignment is not Default.
                        if (table != null) {
                            if (alignment != LineAlignment.Default) {
                                ixlerio.Append(Encode("", "") + BcvVue_DocTools.GetAlignmentStyle(alignment) + Encode("", ""));
                                alignOpened = true;
                            }
                            AppendTable(ixlerio, calculAttributs, texte, table, null);
                            if (alignOpened) {
                                ixlerio.Append(Encode("", "h]Ï= F\u008Bf"));
                                alignOpened = false;
                            }
                            currentLine = table.EndLine;
                        }
                        else {

                            #region Pile indentation

                            // Each step closes or opens one indentation level until the counters
                            // match. For example, lastIndent 3 and currentIndent 1 write two
                            // closing fragments and leave lastIndent at 1.
                            if (currentIndent != lastIndent) {
                                for (; currentIndent < lastIndent; lastIndent--) {
                                    ixlerio.Append(Encode("¦\u008EÊÃÙÞ¯º§¶\u0094\u0082Ð", "IÏÙ§Û¥H\u0001ì") + _xxxx__xx_xxx__xx____xxx);
                                }
                                for (; currentIndent > lastIndent; lastIndent++) {
                                    ixlerio.Append(Encode("Âda{xIXEXJ r", "Kû\u0017\u00A0Æ\u0003T") + _xxxx__xx_xxx__xx____xxx);
                                }
                            }

                            #endregion

                            #region Pile quote

                            // On container lines, listDepth is reused as the container depth and
                            // then zeroed. This stops AppendTextLine from also writing list-depth
                            // fragments for the same line.
                            currentContainer = GetContainerType(currentCursLine);
                            if (currentContainer.HasValue) {
                                currentDepQuote = listDepth;
                                listDepth = 0;
                            }
                            else {
                                currentDepQuote = 0;
                            }

                            // The old container tag is built with null text, and the new one is
                            // built from the current line's text.
                            if (currentContainer != lastContainer) {
                                if (lastContainer.HasValue) {
                                    ixlerio.Append(Encode("¬¸", "\u0018_÷!d\u0015´ÔËÓ") + GetContainerTag(lastContainer.Value, null) + Encode(":", "") + _xxxx__xx_xxx__xx____xxx);
                                }
                                if (currentContainer.HasValue) {
                                    ixlerio.Append(Encode("Á", "") + GetContainerTag(currentContainer.Value, texte) + Encode("I", "\u000E;êC½") + _xxxx__xx_xxx__xx____xxx);
                                }
                            }
                            // The depth is adjusted after any container switch. Closing levels use
                            // lastContainer's tag, and opening levels use currentContainer's tag.
                            if (currentDepQuote != lastDepQuote) {
                                for (; currentDepQuote < lastDepQuote; lastDepQuote--) {
                                    ixlerio.Append(Encode("\u0005o", "\u008B,/R¯\u008A") + GetContainerTag(lastContainer.Value, null) + Encode("»", "øÞ\u009C\u0011o)CX·¶") + _xxxx__xx_xxx__xx____xxx);
                                }
                                for (; currentDepQuote > lastDepQuote; lastDepQuote++) {
                                    ixlerio.Append(Encode("e", "ò\u0013@\u0013F") + GetContainerTag(currentContainer.Value, texte) + Encode("´", "§ó\ráÂæ") + _xxxx__xx_xxx__xx____xxx);
                                }
                            }
                            // Saved so that the next non-table line compares against this line's
                            // container state.
                            lastContainer = currentContainer;
                            lastDepQuote = currentDepQuote;

                            #endregion

                            #region Pile code

                            // A code block is opened when the line type turns into Code and closed
                            // when it leaves Code. Consecutive code lines share one block.
                            if (lastCursLine != currentCursLine) {
                                if (currentCursLine == SecType.Code) {
                                    ixlerio.Append(Encode("¾íùá¾ÆÀÒÉ²õíµ²\u0080\u008Eß\u009Bmgl}?\u0004XB\\,+-=9\0\u0001LZ\u0019çáçþ\u0080\u0097", "\u0008¢:\u009Dª¼1"));
                                }
                                if (lastCursLine == SecType.Code) {
                                    ixlerio.Append(Encode("\u0005o#'#b", ""));
                                }
                            }
                            if (currentCursLine == SecType.Code) {
                                // Code text is always HTML-encoded, with no inline token handling.
                                // The line-number marker is appended only when attributes are
                                // kept.
                                ixlerio.Append(Encode("Æf`f)", "") + HttpUtility.HtmlEncode(texte));
                                if (calculAttributs) {
                                    ixlerio.Append(string.Format("{0}{1}{2}", __x__x_x__x_x_xxx____x, currentLine, _xx_x__xxx_x__xxxxx__x__));
                                }
                                ixlerio.Append(Encode("U_\u0013\u0017ó²", "u\u008Ce\u0002V"));
                            }
                            else {
                                AppendTextLine(ixlerio, texte, currentLine, currentCursLine, alignment, listDepth, tokens, calculAttributs, _attributs, ref cursorFound);
                            }

                            #endregion

                            // Only non-table, non-blank lines update lastCursLine.
                            lastCursLine = currentCursLine;
                        }
                    }
                }

                // Structures still open at the end are closed in reverse order of nesting: the
                // code block first, then container depth levels, then the container itself, then
                // indentation levels.
                if (lastCursLine == SecType.Code) {
                    ixlerio.Append(Encode("\u0005o#'#b", ""));
                }
                for (; lastDepQuote > 0; lastDepQuote--) {
                    ixlerio.Append(Encode("\u0005o", "\u008B,/R¯\u008A") + GetContainerTag(lastContainer.Value, null) + Encode("»", "øÞ\u009C\u0011o)CX·¶") + _xxxx__xx_xxx__xx____xxx);
                }
                if (lastContainer.HasValue) {
                    ixlerio.Append(Encode("¬¸", "\u0018_÷!d\u0015´ÔËÓ") + GetContainerTag(lastContainer.Value, null) + Encode(":", "") + _xxxx__xx_xxx__xx____xxx);
                }
                for (; lastIndent > 0; lastIndent--) {
                    ixlerio.Append(Encode("¦\u008EÊÃÙÞ¯º§¶\u0094\u0082Ð", "IÏÙ§Û¥H\u0001ì") + _xxxx__xx_xxx__xx____xxx);
                }

                // The error is logged with code 2776 and includes the attribute object's string
                // form.
                if (_attributs != null && !cursorFound) {
                    _xx_xx__x___x_x_____xxx_.Error(LogFormatter.Format(Encode("{%\"><\u0004G\u001A\u001A\\ìÿåèêÒ\u008D×Î°º¿¥þ", "\t\u000C0÷7T\u0091\u0006ÔÅ£") + string.Format("{0}", _attributs)), 2776);
                }

                // The order of the chain matters. The text written by the first replacement is the
                // text searched by the third one, so anything produced by step one is transformed
                // again by step three.
                if (!calculAttributs) {
                    return ixlerio.ToString()
                        .Replace(__x___x_x_x_xxxxx_xx_xx, _x_x_x_xx_x__x_xx____xx)
                        .Replace(_xxx_xxx_x_x__x_xx____xx, _xxxx___x__x__x_x_xxx)
                        .Replace(_x_x_x_xx_x__x_xx____xx, ______xx___xx__xx_xxx)
                        .Replace(_xx_xx___xxxxxx_____xx, Encode("y.!u_", "ëýím\\\u0086RÓ\u008A"))
                        .Replace(___xx_x__x_xx__x__xx_xx, Encode("»ýåýÍ\u008AÒÔÞµ¾éù\u0096\u0088\u0092ÕÀ:\"gkCG\u000E", "Ýä)\u009BfpK`"));
                }
                // With calculAttributs set, the line-number markers stay in the output unchanged.
                return ixlerio.ToString();
            }
        }

        /// <summary>
        /// Ligne de texte ordinaire : balise de bloc, styles inline, liens, images,
        /// curseur et sélection
        /// </summary>
        private void AppendTextLine(
            StringBuilder ixlerio,
            string texte,
            int currentLine,
            SecType currentCursLine,
            LineAlignment alignment,
            int listDepth,
            List<MdToken> tokens,
            bool calculAttributs,
            GestionAttributs _attributs,
            ref bool cursorFound
        ) {
            string blockTag, cssClass, blockId;
            // GetBlockTag returns the tag name and supplies an optional CSS class and element id
            // through out parameters.
            blockTag = GetBlockTag(currentCursLine, out cssClass, out blockId);
            // The class fragment is built only when GetBlockTag returned a class. Otherwise it is
            // an empty string.
            cssClass = cssClass != null ? Encode("¯õñÅØÁ\u0084â", "") + cssClass + Encode("K", "") : "";

            string idHtml, alignStyle;
            // When line attributes are kept and the id equals one of two specific values, a longer
            // id fragment is written, with a kind chosen by which value matched. Every other
            // non-null id gets the plain form.
            if ((blockId == Encode("SQ+)", ";´è^.&\u0094Ë") || blockId == Encode("\tëïý", "Øð\u0087,L/^ð9BD²")) && calculAttributs) {
                string idKind = blockId == Encode("\u0086\u0096eg", "") ? Encode("lmSH", "") : Encode("ÈÔÐ°¯", "ã°ÈQ«\u009EQß\u0093`¥\u00AD");
                idHtml = blockId != null ? Encode("{=%=\rJ\u0012\u0014\u001Eõþ©¹", "¥\u008C<Øq#\u008Dv") + blockId + Encode("", "n·Áù\u009B©ûÍ") + idKind + Encode(";;\u001E\u001B\u0001FL\"$o", "ÙÐ{ëö\u0098=¨3b\u00A0ô,vÔ\u0089àG\u0093") : "";
            }
            else {
                idHtml = blockId != null ? Encode("P\0\nàæ¯õñÅØÁ\u0084â", "\u000BæÇ²9'") + blockId + Encode("szaZB\u0007\u000Bãç®", "") : "";
            }

            // Only Center and Right produce a style fragment. Every other alignment adds nothing
            // to the opening tag.
            if (alignment == LineAlignment.Center) {
                alignStyle = Encode("", "");
            }
            else if (alignment == LineAlignment.Right) {
                alignStyle = Encode("", "Í\u0012É5y¹\t");
            }
            else {
                alignStyle = "";
            }

            // The opening tag is assembled from the tag name, the alignment style and the class.
            ixlerio.Append(Encode("ï", "*]A\u000Bnx\u0005E\u0096") + blockTag + alignStyle + cssClass + Encode("µ", ""));
            if (idHtml != null) {
                ixlerio.Append(idHtml);
            }
            // One fragment is written per list nesting level. Container lines arrive here with
            // listDepth already zeroed.
            for (int i = 0; i < listDepth; i++) {
                ixlerio.Append(Encode("\u0098ØÂØ®ç\u00AD¹½\u0090\u0099ÌÚtfl7\"\u001F\u0005BH^(s", "¼\u0090À\u0096u³-\"a×Q"));
            }

            // Only opening image tokens are counted. Two or more of them on one line wrap the
            // whole line in a group that is closed after the character walk.
            int imageCount = 0;
            foreach (MdToken token in tokens) {
                if (token.Kind == MdTokenKind.Image && token.IsOpening) {
                    imageCount++;
                }
            }
            bool imageGroup = false;
            if (imageCount > 1) {
                ixlerio.Append(Encode("", "pÁ÷.XÂ"));
                imageGroup = true;
            }

            List<CharItem> chars = GetCharItems(texte, currentCursLine, tokens);
            bool hasContent = false;
            // lastPos starts at -1, so a token or caret at position 0 falls inside the first
            // window, (-1, 0].
            int lastPos = -1;
            bool lastWasSpace = false;

            for (int i = 0; i < chars.Count; i++) {
                CharItem item = chars[i];
                int charPos = item.Position;
                // HR lines write no characters. The walk stops at once, and HR lines are also
                // excluded from the empty-content filler below.
                if (currentCursLine == SecType.HR) {
                    break;
                }

                // Each token whose position lies in the half-open window (lastPos, charPos] is
                // written before the character at charPos. Tokens positioned between two character
                // items are written before the later character.
                foreach (MdToken token in tokens.Where(t => t.Position > lastPos && t.Position <= charPos).ToList()) {
                    MdToken? linkUrl = null;
                    if (token.Kind == MdTokenKind.Link && token.IsOpening) {
                        // A link opening needs its URL token, which FindLinkUrl locates in the
                        // token list.
                        linkUrl = FindLinkUrl(token, tokens);
                    }
                    ixlerio.Append(GetTokenHtml(token, linkUrl, currentLine));
                    if (token.Kind == MdTokenKind.Image) {
                        hasContent = true;
                    }
                }

                // The caret and the selection anchor use the same window as the tokens, so a
                // marker at column c appears just before the character at position c. The anchor
                // marker requires HasSelection.
                if (_attributs != null) {
                    if (_attributs.Caret.Line == currentLine && _attributs.Caret.Column > lastPos && _attributs.Caret.Column <= charPos) {
                        ixlerio.Append(__xxxx_x___x_______);
                        cursorFound = true;
                    }
                    if (_attributs.HasSelection && _attributs.SelectionAnchor.Line == currentLine && _attributs.SelectionAnchor.Column > lastPos && _attributs.SelectionAnchor.Column <= charPos) {
                        ixlerio.Append(__x_xx______xxxx___);
                        cursorFound = true;
                    }
                }
                lastPos = charPos;

                // A '\0' item ends the walk after the tokens and markers up to its position have
                // been written. The item itself writes nothing and does not set hasContent.
                if (item.Char == '\0') {
                    break;
                }
                if (item.Char == ' ') {
                    // A space is written as an encoded fragment when it is the first item, when it
                    // is the item just before the last one, or when it follows a space written
                    // plainly. Otherwise it is a plain space. For example, three spaces in
                    // mid-line come out as plain, encoded, plain.
                    if (i == 0 || i == chars.Count - 2 || lastWasSpace) {
                        ixlerio.Append(Encode("K\u001A\u0019ñù«", "·Ô\u001CÄ"));
                        lastWasSpace = false;
                    }
                    else {
                        ixlerio.Append(' ');
                        lastWasSpace = true;
                    }
                }
                else {
                    // Characters inside a RawHtml token are copied unescaped. All other characters
                    // are HTML-encoded.
                    if (BcvVue_DocTools.IsInside(MdTokenKind.RawHtml, item.Position, tokens)) {
                        ixlerio.Append(item.Char.ToString());
                    }
                    else {
                        ixlerio.Append(HttpUtility.HtmlEncode(item.Char.ToString()));
                    }
                    lastWasSpace = false;
                }
                hasContent = true;
            }

            if (imageGroup) {
                ixlerio.Append(Encode("\u0083é¾¤º\u008C×", "ä{\u0089Õ\u0090à`¼B"));
            }
            // A line that produced no characters and no image gets a filler fragment so the block
            // is not empty.
            if (!hasContent && currentCursLine != SecType.HR) {
                ixlerio.Append(Encode("Ý\u008A\u009DÙÃ", ""));
            }
            if (calculAttributs) {
                ixlerio.Append(string.Format("{0}{1}{2}", __x__x_x__x_x_xxx____x, currentLine, _xx_x__xxx_x__xxxxx__x__));
            }
            // The closing tag reuses the same blockTag as the opening tag.
            ixlerio.Append(Encode("´\u00A0", "") + blockTag + Encode("Y", "L\u000C¿O¾\u0098é\u000B") + _xxxx__xx_xxx__xx____xxx);
        }

        /// <summary>
        /// Cherche l'adresse du lien ouvert par linkOpen
        /// </summary>
        private MdToken? FindLinkUrl(MdToken linkOpen, List<MdToken> tokens) {
            // Link tokens are counted by nesting depth, and the depth at which linkOpen opens is
            // recorded. The first closing token that drops the depth below that level is its
            // match. For example, in open A, open B, close, close, with B as linkOpen, openDepth
            // is 2, and the first close brings the depth to 1 and matches.
            MdToken? closing = null;
            int depth = 0;
            int openDepth = -1;
            for (int i = 0; i < tokens.Count; i++) {
                MdToken token = tokens[i];
                if (token.Kind == MdTokenKind.Link) {
                    if (token.IsOpening) {
                        depth++;
                        if (token.Equals(linkOpen)) {
                            openDepth = depth;
                        }
                    }
                    else {
                        depth--;
                        if (depth < openDepth) {
                            closing = token;
                            break;
                        }
                    }
                }
            }
            // A link opening with no matching closing token raises an exception.
            if (!closing.HasValue) {
                throw new Exception(Encode("", "\u001FK&T\u008Fo"));
            }
            // The search runs backward from the matching closing token and takes the nearest
            // opening LinkUrl token before it. If none is found, an exception is thrown.
            for (int i = tokens.IndexOf(closing.Value) - 1; i >= 0; i--) {
                if (tokens[i].Kind == MdTokenKind.LinkUrl && tokens[i].IsOpening) {
                    return tokens[i];
                }
            }
            throw new Exception(Encode("%\u001DYáóúçõÁßÅÝÌæ«¸º\u0085É\u0096\u0098\u008Bhi", "\u009D_\u0019U"));
        }

        /// <summary>
        /// Balise HTML d'un élément inline
        /// </summary>
        private string GetTokenHtml(MdToken token, MdToken? linkUrl, int currentLine) {
            // Each inline kind maps its opening and closing tokens to separate encoded fragments.
            // Kinds that are not handled here, including LinkUrl, produce an empty string.
            if (token.Kind == MdTokenKind.Bold) {
                if (!token.IsOpening) {
                    return Encode("À+i,", "\u0007»¬\u008D±ÉÙ");
                }
                return Encode("¥Â\u0099", "");
            }
            if (token.Kind == MdTokenKind.Italic) {
                if (!token.IsOpening) {
                    return Encode("(4K\u0017", "\u000CÖ\u000B&?xÁPª\u0015úºrø");
                }
                return Encode("ù¥í", "");
            }
            if (token.Kind == MdTokenKind.Underline) {
                if (!token.IsOpening) {
                    return Encode("\u0007m<n", "\u0092È¯0-*");
                }
                return Encode("µå©", "Õ\u001A~\u001B±\nçØ'");
            }
            if (token.Kind == MdTokenKind.Strike) {
                if (!token.IsOpening) {
                    return Encode("àÌ\u0099Ï", "\u009Bá%:\u0085");
                }
                return Encode("2f\"", "");
            }
            if (token.Kind == MdTokenKind.InlineCode) {
                if (!token.IsOpening) {
                    return Encode("", "");
                }
                return Encode("1wtFL\u000E", "");
            }
            if (token.Kind == MdTokenKind.Subscript) {
                if (!token.IsOpening) {
                    return Encode("®¶ÓÒÞ\u008B", "\u008Açà?\\\u0014øÍ>×Ñ¼*");
                }
                return Encode("\u008EÊµ·ð", "ÖØÑ1µñ±\u0011");
            }
            if (token.Kind == MdTokenKind.Superscript) {
                if (!token.IsOpening) {
                    return Encode("Ä/t{w\"", "");
                }
                return Encode("\u00ADëêÄ\u0093", "cÇ°µ\u008Fã¾4m\u0085");
            }
            if (token.Kind == MdTokenKind.Styled) {
                if (!token.IsOpening) {
                    return Encode("ðü»ß", "c\u0095F\u008DM«\t");
                }
                // Only the opening of a Styled token carries the token's Level inside its
                // fragment.
                return Encode("7s9HUKS\u0001a", "") + token.Level + Encode("oj", "");
            }
            if (token.Kind == MdTokenKind.Image && token.IsOpening) {
                // Only opening image tokens produce output. The token text is attribute-encoded
                // into the fragment.
                return Encode("", "LGÝSB+\u0002") + HttpUtility.HtmlAttributeEncode(token.Text) + Encode("WS½", "NI7¦ö\"[9\u0008");
            }
            if (token.Kind == MdTokenKind.Anchor && token.IsOpening) {
                // The anchor text has an encoded substring removed and is then URL-encoded. The
                // fragment also embeds the current line number and the token's position.
                string url = HttpUtility.UrlEncode(token.Text.Replace(Encode("", ""), ""));
                return Encode("", "\u0012ßc²?~n\u007FóÐÍ") + url + Encode("\u009Bð±ò÷±\u008B\u008F\u009F\u0093ab-5{AEGw <'~", "") + string.Format("{0}", currentLine) + Encode("\u0005", "ï+)äIJ\u0092èÙqç\u001B¨<\u0090") + string.Format("{0}", token.Position) + Encode("ÞÜ&\"*", "\u0084\"¦ªËÆ|I");
            }
            if (token.Kind == MdTokenKind.Link) {
                if (!token.IsOpening) {
                    return Encode("ÙÃ\u0080\u008Acg.", "]\u00042RgÙí>Ü");
                }
                // The href is taken from the LinkUrl token that FindLinkUrl returned,
                // attribute-encoded.
                return Encode("+mUM]\u001A", "[Ò\rÛ") + HttpUtility.HtmlAttributeEncode(linkUrl.Value.Text) + Encode("\u0003", "ÛoÊ'Û\u001Dºä");
            }
            return "";
        }
    }
}
