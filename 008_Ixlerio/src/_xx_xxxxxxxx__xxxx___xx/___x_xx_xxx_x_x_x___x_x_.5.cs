/*
 * Renders a block of text lines into the output, and separately rewrites delimited spans inside a
 * string. For a block, the first line is parsed for layout attributes and emitted as a leading
 * section, and every later line becomes a row with alternating styling. Each row is split into
 * cells; each cell's text goes through _____xx__x_x_x____x____._xxxx_x_x_x___x_xxxx_x__, with the
 * selection remapped to cell-local coordinates by _x__xxx_xx_xx_xxxxx__, and then through
 * __xx__xxx____x____x. _____x_xxxx_xx____xxx_ scans for five delimiter patterns in a fixed order,
 * collecting insertions and masking each match so it is not found twice, then applies every
 * insertion in one pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using Ixlerio._xx_xx__x__x___xxx_x__x_;
using _x__xx_x_xx_x__x_xxxxxxx;
using _xxxx_x_x_x___x_xxxx_x__;
using _xx____xxx__x_xxxxxxxx_xx;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx {
    public partial class ___x_xx_xxx_x_x_x___x_x_ {
        /// <summary>
        /// Emits one block spanning lines ___xxxx__x____xxx_xx_xx_ to _____x___x_____xxxx_x_xx.
        /// text is the block's first line, while later lines are fetched by number. cells[0] is
        /// never emitted, so column N reads cells[N + 1], and a line with too few cells simply ends
        /// short. position is only forwarded to _xxxx_xxx__xx__x_xxxxxxx and
        /// ______xxxxxxxxxx_xx__xx, which run before or after the block depending on the
        /// selection's offset.
        /// </summary>
        private void _x_xxxx_x___x_xx_x_xx_xx(StringBuilder output, bool withLabels, __x__x_xxxx____xxx____ selection, string text, _x__xxxx_xx_xxxxxxx_xxx block, Dictionary<string, string> values, string firstOption, string secondOption, int? position) {
            // With a value of 5 the column loops visit columns 0 to 2; a value of 2 or less emits
            // no cells.
            int columnCount = block.___x__xxx_______x_xx__xx - 2;
            int rowCount = block._____x___x_____xxxx_x_xx - block.___xxxx__x____xxx_xx_xx_ + 1;
            // The layout comes only from the first line. When it is null, cellAttributes keeps its
            // default values for every attribute read below.
            ____xxx_x_xx_xxxx_xx_xxx layout = ____xxxx_x_x___x__x__.__x_xxxxx_xxxx__xx_x___(text, out int firstIndex, out int secondIndex);
            __xx_x_x_xx_xxxxxx_xx_xx cellAttributes = new __xx_x_x_xx_xxxxxx_xx_xx();
            if (layout != null) {
                cellAttributes.__x__x___x_____xx_x_____(layout);
            }
            if (withLabels) {
                output.Append(_x_____x__xxx__xxxx_x_("\u009AÉÝÍâª¼¶\u00AD\u0096ÑÑ", "!?Ôq\u009FÓ\u0008(") + _____x__xx_xx___x______ + _x_____x__xxx__xxxx_x_("Û!ak+?", "") + $"{____x___x_x____x______}{block.___xxxx__x____xxx_xx_xx_}" + _x_____x__xxx__xxxx_x_("\u009Fú", ">`ØFpÂ\u0089"));
            }
            // Fires only when the selection flag is false, the selection sits on the block's first
            // line, and its offset there is 0. The check near the end is the same except that it
            // requires a nonzero offset, so a selection triggers at most one of the two sites.
            if (withLabels && selection != null && selection._x____xx__x_xx__x_xxx == false && selection.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ == block.___xxxx__x____xxx_xx_xx_ && selection.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x == 0) {
                output.Append(_xxxx_xxx__xx__x_xxxxxxx(position));
                output.Append(______xxxxxxxxxx_xx__xx(position));
            }
            // Three attributes taken from the parsed layout are attached to the opening fragment,
            // each formatted by ____x_____x______x_Attribute.
            output.Append(_x_____x__xxx__xxxx_x_("1`z@EU\u0017M15??\\J", "") + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("", ""), cellAttributes._xx_xx__x_____x_x_x__x) + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("bgcyo\u001E", "«»}\u001C©\u000CK"), cellAttributes.__xx__x____xx___x_______) + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("64\u0010\r\u0015\u0005D´üëºÒÇÃßÙ", "Ì-Â\u0097ñgþt\u0089T"), cellAttributes._x_xxxxxx_x__x__xx__xx__) + _x_____x__xxx__xxxx_x_("¶¥", ""));
            output.Append(_x_____x__xxx__xxxx_x_("1`sGHT\t", ""));
            string label = "";
            if (withLabels) {
                label = _x_____x__xxx__xxxx_x_("\u0082ÊÜÖÍ¶ññ", "\u000F\r5Q?ë") + ______xx__x__xx_x_xxxxx + _x_____x__xxx__xxxx_x_("HQ\u0011\u001B»¯", "vø\u0091iÏ\u009EVÃzZ") + $"{__xxx_xx_xxxx__x__x__x_x}{block.___xxxx__x____xxx_xx_xx_}" + _x_____x__xxx__xxxx_x_("ï", "J ¾¤±Ìã");
            }
            // label stays empty unless withLabels is set, so the fragment then carries no label
            // text.
            output.Append(_x_____x__xxx__xxxx_x_("!PY", "mj\u000F6hÓ¢Ü\u0085") + label + _x_____x__xxx__xxxx_x_("k", "´¡í\u0011Ø)U"));
            // cells and offsets come from the same text with the same flag. _x__xxx_xx_xx_xxxxx__
            // reads offsets at column + 1 and column + 2, so offsets must hold one more entry than
            // the cells that are used.
            string[] cells = ____xxxx_x_x___x__x__.___xxxx__xx_x_xxxxx_x_x(text, false);
            int[] offsets = ____xxxx_x_x___x__x__._xx___xx____x___xx_xx__(text, false);
            for (int column = 0; column < columnCount; column++) {
                // The guard is on cells only; a column with no cell emits nothing, not even an
                // empty wrapper.
                if (cells.Length > column + 1) {
                    string cellLabel = "";
                    if(withLabels) {
                        cellLabel = _x_____x__xxx__xxxx_x_("Yãëïæï\u009E\u0088", "@v.\u0094\u0001ÁkºïÙ!²!") + ___x_x_x_xxx__xxx_ + _x_____x__xxx__xxxx_x_("Ò×\u0097b06", "") + $"{_x____x___xxx__xx_xx____}{column + 1}" + _x_____x__xxx__xxxx_x_("Ã", "Îdy5oahõ-Eê");
                    }
                    string cellText = cells[column + 1];
                    // -1 from _x__xx___xx__x__x_xx_ means no extra fragment. For column 1 the
                    // value is looked up with index 2 and written into the fragment as a number.
                    string span = cellAttributes._x__xx___xx__x__x_xx_(column + 1) == -1 ? "" : _x_____x__xxx__xxxx_x_("æñûÒÅ\u008E", "ÝÝu`Ü=") + $"{cellAttributes._x__xx___xx__x__x_xx_(column + 1)}" + _x_____x__xxx__xxxx_x_("\u0083\u00829", "K;O\u001EÆõT£b/+¸)Cq");
                    string attributes = ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("\u0007\r\u0010\u0011æúàãóÀ\u0086ÑÖ¬¨¼ï", "OrË×\u009Bá·*\u0006"), cellAttributes.____x_x_x__xxxx_xxxxx_x_) + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("êÿûñ×\u0096", ""), cellAttributes._x__xxxxxxx_______x_) + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("])?0>\u0010SPF\u000Eý¬àõÍÁË", ""), cellAttributes._xxx__x_x_xx__x_xxxx__xx) + span;
                    // When all three attributes and the span are empty, a shorter opening without
                    // attributes is written instead.
                    if (attributes.Length > 0) {
                        output.Append(_x_____x__xxx__xxxx_x_("", "¨üPl\tÇLì\u001DÊ") + attributes + _x_____x__xxx__xxxx_x_("£", "") + cellLabel + _x_____x__xxx__xxxx_x_("\u001B", ""));
                    } else {
                        output.Append(_x_____x__xxx__xxxx_x_("\u0097ÆÑ", "`\u00A0gC\u0080") + cellLabel + _x_____x__xxx__xxxx_x_("\u000B", "§\u0098Ó!®\u008B|ðÕ"));
                    }
                    __x__x_xxxx____xxx____ cellSelection = null;
                    // Each of the selection's three positions is translated to the cell's own
                    // coordinates. A position outside this cell becomes the sentinel returned by
                    // _x__xxx_xx_xx_xxxxx__.
                    if (selection != null) {
                        cellSelection = new __x__x_xxxx____xxx____(new __x____x___xxxx_x___x_xx {
                            ___xxxx____xx___x_xx__ = _x__xxx_xx_xx_xxxxx__(selection._x_xxxxx_x____xx__x__x_x, block.___xxxx__x____xxx_xx_xx_, offsets, column, cellText), _xx__x___xxxx_xxxx__xx = _x__xxx_xx_xx_xxxxx__(selection._x_x_xxx_x___xxx_x_xx_x_, block.___xxxx__x____xxx_xx_xx_, offsets, column, cellText), __x______xx_xx_x___xxxx = _x__xxx_xx_xx_xxxxx__(selection.____xxxxxx____x__x__xx_, block.___xxxx__x____xxx_xx_xx_, offsets, column, cellText)
                        });
                    }
                    // null is passed as the second argument here, whereas _____x_xxxx_xx____xxx_
                    // passes a decoded string to the same helper.
                    string preparedText = ____xxxx_x_x___x__x__._xxxx___x__xxxxx_x_xx_(cellText, null);
                    string cellHtml = _____xx__x_x_x____x____._xxxx_x_x_x___x_xxxx_x__(preparedText, withLabels, cellSelection, values, firstOption, secondOption);
                    // Applies the two fixed replacements after conversion, so they also reach
                    // anything the converter produced.
                    cellHtml = __xx__xxx____x____x(cellHtml);
                    output.Append(cellHtml);
                    output.Append(_x_____x__xxx__xxxx_x_("KQñä\u00AD", "t'J\u0091j#"));
                }
            }
            output.Append(_x_____x__xxx__xxxx_x_("\u0005o3<k", ""));
            output.Append(_x_____x__xxx__xxxx_x_("\u008E\u0096´¯«´¸Ý", "\u0013:Õ\u008F+~\u0016¼ìhÛK¨="));
            output.Append(_x_____x__xxx__xxxx_x_("\u008EÍ¢¨ª¬â", "Á\u0082ê\u0083ä^"));
            // Starts at 1 because row 0 was emitted above. line is the absolute line number, for
            // example 11 for row 1 of a block starting at 10.
            for (int row = 1; row < rowCount; row++) {
                int line = block.___xxxx__x____xxx_xx_xx_ + row;
                label = "";
                if (withLabels) {
                    label = _x_____x__xxx__xxxx_x_("£éýùìÕ\u0090\u0096", "=D¿B³M\u00AD\u008E") + ______xx__x__xx_x_xxxxx + _x_____x__xxx__xxxx_x_("¤\u00ADýÿ\u009F\u008B", "Æ\u009E`À") + $"{__xxx_xx_xxxx__x__x__x_x}{line}" + _x_____x__xxx__xxxx_x_("Ã", "[\"Ì\u0097\u0085\t$`\u0008yíÈÛ");
                }
                // Odd rows open plainly; even rows add the _x__xxxx_xx_____x_______ attribute. In
                // a four-line block, rows 1 and 3 are plain and row 2 is styled.
                if (row % 2 != 0) {
                    output.Append(_x_____x__xxx__xxxx_x_("É\u0088v", "") + label + _x_____x__xxx__xxxx_x_("E", "e\u00AD\u0090×ux\u009Eá"));
                } else {
                    output.Append(_x_____x__xxx__xxxx_x_("0gh\u0001[[OQ!vp", "´¦¹öiYaýß·*\t\u000Fçé") + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("", ""), cellAttributes._x__xxxx_xx_____x_______) + _x_____x__xxx__xxxx_x_("_", ":Y}líÑ\u0090\u0005*ÍÒ`[Ö") + label + _x_____x__xxx__xxxx_x_("\u008B", ""));
                }
                // Each row re-splits its own line, so cells and offsets are replaced and no longer
                // describe the first line.
                string lineText = _xx__xx________x______(line);
                cells = ____xxxx_x_x___x__x__.___xxxx__xx_x_xxxxx_x_x(lineText, false);
                offsets = ____xxxx_x_x___x__x__._xx___xx____x___xx_xx__(lineText, false);
                for (int column = 0; column < columnCount; column++) {
                    if (cells.Length > column + 1) {
                        string cellText = cells[column + 1];
                        string cellLabel = "";
                        if (withLabels) {
                            cellLabel = _x_____x__xxx__xxxx_x_("\u001A\"$.%.YI", "") + ___x_x_x_xxx__xxx_ + _x_____x__xxx__xxxx_x_("ir0\u0004ZL", "X;aV") + $"{_x____x___xxx__xx_xx____}{column + 1}" + _x_____x__xxx__xxxx_x_("Ì", "");
                        }
                        // The first column of a row carries three layout attributes; the others
                        // carry only _x_xxxxxx_x__x__xx__xx__, the same one used on the first
                        // line's opening fragment.
                        if (column == 0) {
                            output.Append(_x_____x__xxx__xxxx_x_("¾ýô·íÑÕßßüê", "") + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("", "\u0086!\u00ADq_\u001FÔÊ"), cellAttributes.______x_____x__xx_x__xx) + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_(",91\u000B\u0019H", "A[\u000B§\u001DÝøl*8"), cellAttributes._x__x_x_xx_x__xxxx_xx_x) + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("", ""), cellAttributes._____x_xx__x_x_x_xxxxx) + _x_____x__xxx__xxxx_x_("m", "") + cellLabel + _x_____x__xxx__xxxx_x_("4", "â/4ÃÁoPösh£"));
                        } else {
                            output.Append(_x_____x__xxx__xxxx_x_("", "") + ____x_____x______x_Attribute(_x_____x__xxx__xxxx_x_("", "\u0014ñ)Öú\u0084á"), cellAttributes._x_xxxxxx_x__x__xx__xx__) + _x_____x__xxx__xxxx_x_("_", "ÀÕL\u009AÅ0") + cellLabel + _x_____x__xxx__xxxx_x_("ï", ":lAé\u009B"));
                        }
                        __x__x_xxxx____xxx____ cellSelection = null;
                        if (selection != null) {
                            // Selections are remapped against this row's line number, so only
                            // positions on this line fall inside its cells.
                            cellSelection = new __x__x_xxxx____xxx____(new __x____x___xxxx_x___x_xx {
                                ___xxxx____xx___x_xx__ = _x__xxx_xx_xx_xxxxx__(selection._x_xxxxx_x____xx__x__x_x, line, offsets, column, cellText), _xx__x___xxxx_xxxx__xx = _x__xxx_xx_xx_xxxxx__(selection._x_x_xxx_x___xxx_x_xx_x_, line, offsets, column, cellText), __x______xx_xx_x___xxxx = _x__xxx_xx_xx_xxxxx__(selection.____xxxxxx____x__x__xx_, line, offsets, column, cellText)
                            });
                        }
                        string preparedText = ____xxxx_x_x___x__x__._xxxx___x__xxxxx_x_xx_(cellText, null);
                        string cellHtml = _____xx__x_x_x____x____._xxxx_x_x_x___x_xxxx_x__(preparedText, withLabels, cellSelection, values, firstOption, secondOption);
                        cellHtml = __xx__xxx____x____x(cellHtml);
                        output.Append(cellHtml);
                        output.Append(_x_____x__xxx__xxxx_x_("\u0095\u009FÃÚû", "+\u000E\nf\\m¿Í14ôÚ\u0092(\u0091"));
                    }
                }
                output.Append(_x_____x__xxx__xxxx_x_("+1Q^\r", "\u0017\r[\u0097óÔt"));
            }
            output.Append(_x_____x__xxx__xxxx_x_("\u0012\u001AH!%5!a", "½£Ë\u0001\u0080¶\u00AD=ÀÈ"));
            output.Append(_x_____x__xxx__xxxx_x_("", "'µ\u0016Ñ\u009A#Z75¾\u0010íE"));
            // This is the counterpart of the earlier check: the same conditions but with a nonzero
            // offset, so the two calls come after the block.
            if (withLabels && selection != null && selection._x____xx__x_xx__x_xxx == false && selection.__x_xxxxx_xxxxx___xx_xx.___x__x_x_xx____x_x_x_x_ == block.___xxxx__x____xxx_xx_xx_ && selection.__x_xxxxx_xxxxx___xx_xx.________xxx_x__x___xx__x != 0) {
                output.Append(_xxxx_xxx__xx__x_xxxxxxx(position));
                output.Append(______xxxxxxxxxx_xx__xx(position));
            }
            // The closing fragment is written only in labelled mode.
            if (withLabels) {
                output.Append(_x_____x__xxx__xxxx_x_("Õß\u0093\u0097p3", "ÙqËÒ\u0091ø^a-è\u0081"));
            }
        }

        /// <summary>
        /// Two chained replacements. The matched strings are built from __xxx_xx_xxxx__x__x__x_x
        /// and ______xx__x__xx_x_xxxxx, the same fields used in row labels, and are replaced by
        /// strings built from _xx__xxx____x_x__xxx__ and ___x_x_x_x__x_xx__x___x_.
        /// </summary>
        private string __xx__xxx____x____x(string html) => 
            html.Replace(_x_____x__xxx__xxxx_x_("¢àôª¼", "\nO`È{") + __xxx_xx_xxxx__x__x__x_x, _x_____x__xxx__xxxx_x_("À\u008E\u008AÈÞ", "Åù\u007F¡5;") + _xx__xxx____x_x__xxx__).Replace(_x_____x__xxx__xxxx_x_("\u0008LZ\\78o{", "") + ______xx__x__xx_x_xxxxx + _x_____x__xxx__xxxx_x_("\u0012", "Lk=;U4õ"), _x_____x__xxx__xxxx_x_("L\u0010\u0016àûü«¿", "") + ___x_x_x_x__x_xx__x___x_ + _x_____x__xxx__xxxx_x_("º", "¬:çÉÀS`("));

        /// <summary>
        /// Returns (count, offset) when position lies on line and its offset falls in [offsets[i],
        /// offsets[i + 1]), and the sentinel otherwise. Example: cell start 20 and position offset
        /// 27 give a relative offset of 7. With one match whose group 1 starts at 2 and a marker
        /// length of 3, the count is 1 and the offset becomes 7 - 2 - 3 = 2, giving (1, 2).
        /// </summary>
        private __x_____xx____x_x____x_ _x__xxx_xx_xx_xxxxx__(__x_____xx____x_x____x_ position, int line, int[] offsets, int cellIndex, string cellText) {
            // Shifted by one because the caller's column 0 is cells[1], whose bounds are
            // offsets[1] and offsets[2].
            cellIndex++;
            if (position.___x__x_x_xx____x_x_x_x_ == line && offsets[cellIndex] <= position.________xxx_x__x___xx__x && offsets[cellIndex + 1] > position.________xxx_x__x___xx__x) {
                int count = 0;
                // here we compute the size offset
                int offset = position.________xxx_x__x___xx__x - offsets[cellIndex];
                var matches = ____xxxx_x_x___x__x__.__xx_xx_x_x_xxx_xxxx_xx_.Matches(cellText);
                int lastIndex = -1;
                foreach (var match in matches) {
                    // Matches arrive in left-to-right order, so the loop stops at the first one at
                    // or past the position and counts only those before it.
                    if (match.Groups[1].Index >= offset) {
                        break;
                    }
                    count++;
                    lastIndex = match.Groups[1].Index+ 0;
                }
                // With no earlier match the offset stays relative to the cell start; otherwise it
                // is measured from the end of the last marker before the position.
                if (lastIndex != -1) {
                    offset += -lastIndex - ____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x.Length;
                }
                return new __x_____xx____x_x____x_(count, offset);
            }
            // Returned for positions on another line or in another cell of the same line.
            return __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_;
        }

        /// <summary>
        /// Returns the input unchanged when _x____xx_xxxxx_x__x_xx accepts it. Otherwise it
        /// collects insertions against a masked working copy and applies them to the prepared
        /// source. Positions found in working therefore line up with source only while working
        /// keeps source's length.
        /// </summary>
        private string _____x_xxxx_xx____xxx_(string source)
        {
            if(____xxxx_x_x___x__x__._x____xx_xxxxx_x__x_xx(source)) {
                return source;
            }
            
            source = ____xxxx_x_x___x__x__._xxxx___x__xxxxx_x_xx_(source, _x_____x__xxx__xxxx_x_("÷°«Þ", ""));

            List<__xx_x_xx_xxx__xxx_____> insertions = new List<__xx_x_xx_xxx__xxx_____>();

            // Order matters: each pattern is exhausted before the next starts, and the masks left
            // by earlier patterns hide their delimiters from later searches.
            __xxx_x__xxxxxxxx_xxxxx_[] patterns = new __xxx_x__xxxxxxxx_xxxxx_[] {
                 ____xxxx_x_x___x__x__.____xxx_xx__________xxx, 
                 ____xxxx_x_x___x__x__._____xxx_xx_x_xx___x_xx_, 
                 ____xxxx_x_x___x__x__.__x___xx___x___x_x___xx, 
                 ____xxxx_x_x___x__x__.__xx____xxxx_______x_x_x, 
                 ____xxxx_x_x___x__x__._xx_xx_xxxxxxxxxx_xxx__ };

            int patternIndex = 0;
            int startOffset = 0;
            int searchFrom = startOffset;
            string working = source;

            // working is what the searches run on; source itself is never searched again and only
            // receives the insertions.
            working = _x_x__xx__xxx__x___x_x__(working);

            while (patternIndex < patterns.Length)
            {
                __xxx_x__xxxxxxxx_xxxxx_ pattern = patterns[patternIndex];
                string openTag = pattern.__xx____xxx_x_xx_xxxx__;
                string closeTag = pattern._xx__x__x_xxxx_xxx___xx;
                // Searches from searchFrom and reports the delimiter positions, plus whether a
                // closing delimiter is actually present (needClose).
                bool foundPattern = ____xxxx_x_x___x__x__.__x_xxx_x_xxxxx__xx___x(working, 
                    openTag, 
                    closeTag, 
                    searchFrom, 
                    pattern.__x_______x__x_xxxx_x__, 
                    pattern._xxx_xx_xxx__xxxxx_x___x, 
                    pattern._x___x__xxxx___xx_xx_, 
                    out int openIndex, 
                    out int closeIndex, 
                    out bool needClose);
                                
                if (foundPattern) {
                    if(needClose == false) {
                        closeTag = ""; // remove closing tag if not needed
                    }
                    
                    // The branch is chosen by reference equality with the pattern objects from the
                    // array, and each branch records replacements for the opening and closing
                    // delimiters.
                    if (pattern == ____xxxx_x_x___x__x__.__x___xx___x___x_x___xx) {
                        // superscript entity
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(openIndex, openTag.Length, _x_____x__xxx__xxxx_x_("¥Ó\u0099", "")));
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(closeIndex, closeTag.Length, _x_____x__xxx__xxxx_x_("cI\u001EJ", "ºµÊ$NÌ¥G\u0015")));
                    } else if (pattern == ____xxxx_x_x___x__x__.____xxx_xx__________xxx) {
                        // subscript entity
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(openIndex, openTag.Length, _x_____x__xxx__xxxx_x_("n*\u0015\u0005P", "â«Þäì7")));
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(closeIndex, closeTag.Length, _x_____x__xxx__xxxx_x_("\u0012\u001AO6(o", "")));
                    } else if (pattern == ____xxxx_x_x___x__x__._____xxx_xx_x_xx___x_xx_) {
                        // variable entity
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(openIndex, openTag.Length, _x_____x__xxx__xxxx_x_("ô¼£\u00ADÚ", "¿\u0016Y\u00995^")));
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(closeIndex, closeTag.Length, _x_____x__xxx__xxxx_x_("\u0096\u009EËÊ¶ó", "6\u0019nì{8´\u0016")));
                    } else if (pattern == ____xxxx_x_x___x__x__.__xx____xxxx_______x_x_x) {
                        // bold entity
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(openIndex, openTag.Length, _x_____x__xxx__xxxx_x_("]\u001DQ", "\u001A\u0099@m\"")));
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(closeIndex, closeTag.Length, _x_____x__xxx__xxxx_x_("«±Ð\u0092", "\u0018\"ðlô=\u009BG5åÊ")));
                    } else if (pattern == ____xxxx_x_x___x__x__._xx_xx_xxxxxxxxxx_xxx__) {
                        // unicode entity
                        int contentStart = openIndex + openTag.Length;
                        string replacement;
                        int entityNumberOffset, entityNumberLength;
                        if ((replacement = ____xxxx_x_x___x__x__._xxxx_x______x___xx_xxx(working.Substring(contentStart, closeIndex - contentStart)
                                                      , out entityNumberOffset
                                                      , out entityNumberLength)) != null)
                        {
                            // Keeps the match minus two characters at each end; a 10-character
                            // match keeps the 6 from index 2, prefixed by one decoded string.
                            replacement = _x_____x__xxx__xxxx_x_("W", "") + replacement.Substring(2, replacement.Length - 4);
                            insertions.Add(new __xx_x_xx_xxx__xxx_____(contentStart + entityNumberOffset, entityNumberLength, ""));
                            string before = working.Substring(0, contentStart + entityNumberOffset);
                            string filler = new string(____xxxx_x_x___x__x__.__x_xx_x__x__xxxx_xx_[0], entityNumberLength);
                            string after = working.Substring(contentStart + entityNumberOffset + entityNumberLength);

                            working = before + filler + after;
                        }

                        // If no match was found, replacement stays null, which string
                        // concatenation treats as empty.
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(openIndex, openTag.Length, _x_____x__xxx__xxxx_x_("x8\"8\u000E", "@aìµ¾hÊÈa¶") + replacement + _x_____x__xxx__xxxx_x_("Ð", "Çûpººs»")));
                        insertions.Add(new __xx_x_xx_xxx__xxx_____(closeIndex, closeTag.Length, _x_____x__xxx__xxxx_x_("Õß\u0084\u008Egc*", "_ÓçÎ\u000EÎÚ×\u0098;ï²]&¶Ý")));
                    }

                    // For identical delimiters the search resumes after the closing one so it is
                    // not reused as an opening. Otherwise it resumes just after the opening, so an
                    // inner pair between them can still be found.
                    if (openTag == closeTag) {
                        searchFrom = closeIndex + 1;
                    } else {
                        searchFrom = openIndex + openTag.Length;
                    }
                    
                    // Rebuilds working with the delimiter characters masked and the content
                    // between them kept. The match then cannot be found again while its content
                    // stays searchable.
                    System.Text.StringBuilder masked = new System.Text.StringBuilder();
                    masked.Append( working.Substring(0, openIndex));// first part
                    for (int i = 0; i < openTag.Length; i++) {
                        masked.Append( ____xxxx_x_x___x__x__.__x_xx_x__x__xxxx_xx_);
                    }
                    int middleLength = closeIndex - (openIndex + openTag.Length);
                    masked.Append( working.Substring(openIndex + openTag.Length, middleLength));// middle part
                    for (int i = 0; i < closeTag.Length; i++) {
                        masked.Append( ____xxxx_x_x___x__x__.__x_xx_x__x__xxxx_xx_);
                    }
                    masked.Append( working.Substring(closeIndex + closeTag.Length));// last part

                    working = masked.ToString();
                } else {
                    // The next pattern searches from the start again; only masking stops earlier
                    // matches from being reprocessed.
                    patternIndex++;
                    searchFrom = startOffset;
                }
            }

            // Applies the insertions to source, not working, so masked text never reaches the
            // result.
            var tagged = __xx_x_xx_xxx__xxx_____._xxx___xx_x__x_x_x__x(source, insertions);
            string remaining = tagged;
            insertions.Clear();
            string firstEntity = null;
            // Each entity found is recorded as a deletion and masked in remaining, so the next
            // call finds the next entity. The loop ends when the call returns null.
            while(true) {
                string entity = ____xxxx_x_x___x__x__._xxxx_x______x___xx_xxx(remaining, out int entityOffset, out int entityLength);
                if(entity == null) {
                    break;
                }
                
                // Only the first entity is kept, trimmed by two characters at each end like the
                // match in the earlier branch.
                if(firstEntity == null) {
                    firstEntity = _x_____x__xxx__xxxx_x_("H", "ÏÃãð\u0082Í") + entity.Substring(2, entity.Length - 4);
                }
                
                insertions.Add(new __xx_x_xx_xxx__xxx_____(entityOffset, entityLength, ""));
                remaining = remaining.Substring(0, entityOffset) + new string(____xxxx_x_x___x__x__.__x_xx_x__x__xxxx_xx_[0], entityLength) + remaining.Substring(entityOffset + entityLength);
            }
            
            // When any entity was found, the result is wrapped: one piece is inserted at the
            // position ____xx_x___x_x_xxx_x_ reports in tagged, and a closing piece at its end.
            // These are applied together with the deletions.
            if(firstEntity != null) {
                int insertAt = ____xxxx_x_x___x__x__.____xx_x___x_x_xxx_x_(tagged, out var ignoredTag, out _);
                insertions.Add(new __xx_x_xx_xxx__xxx_____(insertAt, 0, _x_____x__xxx__xxxx_x_("q'+\u0003\u0007", "\u0001c^\u008A\tvX\t") + firstEntity + _x_____x__xxx__xxxx_x_("Ö", "4ú¿ù[Pupg»Ö^\u0006")));
                insertions.Add(new __xx_x_xx_xxx__xxx_____(tagged.Length, 0, _x_____x__xxx__xxxx_x_("DPõýõõ\u009C", "")));
            }

            return __xx_x_xx_xxx__xxx_____._xxx___xx_x__x_x_x__x(tagged, insertions);
        }
        
    }
}
