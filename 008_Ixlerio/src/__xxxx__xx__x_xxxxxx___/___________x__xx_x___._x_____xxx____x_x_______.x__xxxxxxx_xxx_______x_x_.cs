/*
 * Renders an inclusive range of lines as one HTML string and can mark up to two cursor positions
 * in it. Each line is fetched and transformed, then either emitted as a placeholder element (when
 * the transform yields null) or classified into a state with alignment and highlight marks.
 * Consecutive lines with the same state share one wrapping block, which is closed and reopened
 * whenever the state changes. Within a line, each column position first gets any cursor markers,
 * then opening and closing highlight marks, then its character, either copied raw as part of a
 * special span or HTML-encoded.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

using WelreLio._xxxxxxxxx_xx________x__._x_x_xx__xx_xxxx__x_xxxx;
using WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x;
using Ixlerio._x____x_x_xx_xxxx__xxxx;


namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        public string RenderHtml(int firstLine, int lastLine, _xx___x___xxx_xx_xx_xx_ cursor, int? cursorTag = null)
        {
            // Set once either cursor position is met during the column walk; if it stays false,
            // the cursor lay outside the rendered range and the fallback call after the loop runs.
            bool setCursor = false;
            
            // Everything is built inside this using block, so the object constructed from null and
            // this is disposed when rendering ends, including when an exception escapes.
            using (new _x_x_x__x__x_________x__(null, this))
            {
                StringBuilder result = new();
                result.Append(_xxx_x_x_xxx__xx_x__x_x("Åeay6nPR^\\}e9=5\u0017\u000F\\\u000B\u000Fçîñ¡\u0082ÙÂÒ\u0093²¾²ªÚÊÑ", "ß2Ñ\u0016p\"\u0094"));
                
                // Unknown means no block is open yet; it controls both the closing tag at a state
                // change and the final close after the loop.
                ____xxxxx_xxx_x__xx_xx_x previousState = ____xxxxx_xxx_x__xx_xx_x.Unknown;
                
                for (int lineIndex = firstLine; lineIndex <= lastLine; lineIndex++)
                {
                    string fullLine = _____x_x___x_xx_xxxxxx__(lineIndex);
                    fullLine = _xxx_x_x_xx___xx_x_x__xx(fullLine);
                    
                    // A null line still gets an element carrying the same id pattern as normal
                    // lines. It leaves previousState untouched, so it does not close or open a
                    // wrapping block.
                    if (fullLine == null)
                    {
                        result.Append(_xxx_x_x_xxx__xx_x__x_x("X\\8\\\nB\u0013>", "#?H¹\r") + _xxx_x__xxx__xx__x_x_x_ + _xxx_x_x_xxx__xx_x__x_x("lu5\u0007WS", "Ñ]»cø\u0007+\u009D+") + $"{_xx__xx_xxx__x}{_xxx__xxx__xx_xxx__x_x_}{lineIndex}" + _xxx_x_x_xxx__xx_x__x_x("µ\u00A0\u0099\u0083ÀÊ\u00A0¦ñ", "÷QXõ\nØ\u0093ÞWØ\u00044ë<"));
                    }
                    else
                    {
                        bool isCode = __x________x__xx__xxx___(lineIndex);
                        
                        // These defaults matter because for code lines the classifier is never
                        // called, so the out values stay at zero and Unknown alignment.
                        int indentSize = 0;
                        __x__x_xxx_xxx_x_xxxxxxx align = __x__x_xxx_xxx_x_xxxxxxx.Unknown;
                        int highlightOffset = 0;
                        int unusedOffset = 0;
                        
                        // The ternary skips classification for code lines and gives them the Code
                        // state directly.
                        ____xxxxx_xxx_x__xx_xx_x lineState = isCode? ____xxxxx_xxx_x__xx_xx_x.Code: __x__x__xxxx__x_xxxx__._x_xxx__xx__xx__x___x___(fullLine, _xx_____xx_x__xx_xxx__x_(lineIndex), out align, out indentSize, out highlightOffset, out unusedOffset, new Func<____xxxxx_xxx_x__xx_xx_x, __x__x_xxx_xxx_x_xxxxxxx>(_x____x_____xxxxxxxx_xx));
                        
                        // Highlights are computed from the classified state before the table
                        // override below, so a table line keeps the marks of its underlying state.
                        List<FormatMark> highlightDescriptions = __x__x__xxxx__x_xxxx__.__x_x__xxx__xxx_xx(fullLine, lineState, indentSize, highlightOffset, _x____xx__xx___x___x___, true, true, -1);
                        
                        if (_xx_____xx_x__xx_xxx__x_(lineIndex))
                        {
                            lineState = ____xxxxx_xxx_x__xx_xx_x.Table;
                        }
                        
                        // A state change emits the previous block's closing tag (unless nothing
                        // was open) and then opens a new block for this line's state.
                        if (previousState != lineState)
                        {
                            if (previousState != ____xxxxx_xxx_x__xx_xx_x.Unknown)
                            {
                                result.Append(_xxx_x_x_xxx__xx_x__x_x("*2@BD\u0007", "Èó;\u001E"));
                            }
                            
                            string Code = null;
                            // Code and h stay null for other states. Concatenating null adds
                            // nothing, so the opening tag then omits those pieces.
                            if (lineState == ____xxxxx_xxx_x__xx_xx_x.Code || lineState == ____xxxxx_xxx_x__xx_xx_x.Table)
                            {
                                Code = _xxx_x_x_xxx__xx_x__x_x("", "");
                            }
                            
                            string h = null;
                            // Because && binds tighter than ||, this reads as heading range
                            // H1..H7, or Table. The interpolated enum gives its name, for example
                            // "H3" or "Table".
                            if (lineState >= ____xxxxx_xxx_x__xx_xx_x.H1 && lineState <= ____xxxxx_xxx_x__xx_xx_x.H7 || lineState == ____xxxxx_xxx_x__xx_xx_x.Table)
                            {
                                h = _xxx_x_x_xxx__xx_x__x_x("þáåÓÏ\u009C", "\"áÝ¬²") + $"{lineState}";
                            }
                            
                            result.Append(_xxx_x_x_xxx__xx_x__x_x("¥ÄÎØ", "mu") + Code + _xxx_x_x_xxx__xx_x__x_x("\u0086ÎØÚ±ºíõ", "\ttUÓ5w\u0019y\u008D»W") + h + _xxx_x_x_xxx__xx_x__x_x("\u001Fz", "ëwÆ\u0013\u0008,"));
                        }
                        
                        // Left and any unmatched alignment leave this null, which the
                        // concatenation below renders as nothing.
                        string align_Css = null;
                        switch (align)
                        {
                            case __x__x_xxx_xxx_x_xxxxxxx.Center:
                                align_Css = _xxx_x_x_xxx__xx_x__x_x("P\u0004\nüàö§\u0083ÜÊÎÉéª¾°\u0087\u0089ÔÕ\u009Faef|R\u001C\u000C", "tx½Åó¢ö\u0013N");
                                break;
                            
                            case __x__x_xxx_xxx_x_xxxxxxx.Right:
                                align_Css = _xxx_x_x_xxx__xx_x__x_x("", "çSªmo\u009F`Ö\u0085Ò");
                                break;
                            
                            case __x__x_xxx_xxx_x_xxxxxxx.Left:
                                break;
                        }
                        
                        // The element id joins two fields with the line index, matching the id
                        // used for null lines.
                        result.Append(_xxx_x_x_xxx__xx_x__x_x("q\r8", "ª\u0092è6nm¼áö\u001B\u009Fë\u0087é") + _xxx_x__xxx__xx__x_x_x_ + _xxx_x_x_xxx__xx_x__x_x("[\u00A0îê¨¾", "") + $"{_xx__xx_xxx__x}{_xxx__xxx__xx_xxx__x_x_}{lineIndex}" + _xxx_x_x_xxx__xx_x__x_x("e", "_O") + align_Css + _xxx_x_x_xxx__xx_x__x_x("8", ""));
                        
                        // Maps each special span's start column to its length. Dictionary.Add
                        // throws if the callback reports the same start twice.
                        Dictionary<int, int> specialChar = new();
                        
                        _xxxxx____x__xx__x_xx_.____x_xx__xx__xx_x__(fullLine, new TargetCharacterTypeFound(((int position, int length) =>
                        {
                            specialChar.Add(position, length);
                        })));
                        
                        // The bound is <= Length so that one extra position past the last
                        // character exists. For "ab", columns 0, 1 and 2 are visited, and at 2
                        // only cursor markers and closing marks are written, which lets a cursor
                        // sit at the end of a line.
                        for (int columnIndex = 0; columnIndex <= fullLine.Length; columnIndex++)
                        {
                            if (cursor != null)
                            {
                                if (cursor._x_xxx____xxxxx___xx__x_.___x____x__x__x_x_xx__x_ == lineIndex && cursor._x_xxx____xxxxx___xx__x_._x_x__x__xx__xxxxx__xx__ == columnIndex)
                                {
                                    result.Append(___xxx____xxxx_xxxxxx__(cursorTag));
                                    
                                    setCursor = true;
                                }
                                
                                // The second position is checked only when this flag is set. If
                                // both positions fall on the same column, the first marker is
                                // written before the second.
                                if (cursor._xxxx_xx__x_x___x_x_xxxx)
                                {
                                    if (cursor.__x__xxxxx_x_x_x_x___x__.___x____x__x__x_x_xx__x_ == lineIndex && cursor.__x__xxxxx_x_x_x_x___x__._x_x__x__xx__xxxxx__xx__ == columnIndex)
                                    {
                                        result.Append(_xxx___xx_____xx_xxxx__(cursorTag));
                                        
                                        setCursor = true;
                                    }
                                }
                            }
                            
                            FormatMark[] openingHighlights = ____x_xx____x_xx_x_x_(highlightDescriptions, columnIndex, false);
                            
                            // Opening marks are written in ascending sort order. Closing marks are
                            // sorted and then reversed, so they close in the opposite order, which
                            // keeps the tags nested when the comparison is consistent.
                            Array.Sort(openingHighlights);
                            
                            foreach (FormatMark highlight in openingHighlights)
                            {
                                result.Append(__xx___x__x_x_xxxxx___x(highlight));
                            }
                            
                            FormatMark[] closingHighlights = ____x_xx____x_xx_x_x_(highlightDescriptions, columnIndex, true);
                            
                            Array.Sort(closingHighlights);
                            Array.Reverse(closingHighlights);
                            
                            foreach (FormatMark highlight in closingHighlights)
                            {
                                result.Append(__xx___x__x_x_xxxxx___x(highlight));
                            }
                            
                            if (columnIndex < fullLine.Length)
                            {
                                char oneCharacter;
                                
                                // A special span is copied verbatim without HTML encoding, and the
                                // loop skips past it. A span at column 3 of length 4 covers
                                // columns 3–6: the index becomes 6 and the loop increment moves to
                                // 7. Cursor and highlight checks for the inner columns 4–6 are
                                // therefore skipped.
                                if (specialChar.ContainsKey(columnIndex))
                                {
                                    int textIndex = specialChar[columnIndex];
                                    string rendered = fullLine.Substring(columnIndex, textIndex);
                                    columnIndex += textIndex - 1;
                                    
                                    result.Append(rendered);
                                    
                                    continue;
                                }
                                
                                oneCharacter = fullLine[columnIndex];
                                
                                // This single character code is written as an asterisk before
                                // encoding.
                                if (oneCharacter == 62730)
                                {
                                    oneCharacter = '*';
                                }
                                
                                result.Append(HttpUtility.HtmlEncode(value: oneCharacter));
                            }
                        }
                        
                        // An empty line would otherwise produce an element with no content, so
                        // extra markup is appended for it.
                        if (fullLine.Length == 0)
                        {
                            result.Append(_xxx_x_x_xxx__xx_x__x_x("Ñ\u0096\u0089,4", "ùßJÉr0ª"));
                        }
                        
                        result.Append(_xxx_x_x_xxx__xx_x__x_x("\u0013\u0004)o\u001Db&", "Ï¶ê´6ùÉ\u007F\u0017"));
                        
                        // Only non-null lines update the state used for block grouping.
                        previousState = lineState;
                    }
                }
                
                // Closes the last open block, if any line was classified.
                if (previousState != ____xxxxx_xxx_x__xx_xx_x.Unknown)
                {
                    result.Append(_xxx_x_x_xxx__xx_x__x_x("\u0001k/;/^", "q¸\u0014þx]q"));
                }
                
                result.Append(_xxx_x_x_xxx__xx_x__x_x("\u0010\u001C^(>q", ""));
                
                // Reached when a cursor was given but neither of its positions fell within the
                // rendered lines and columns. A formatted message containing the cursor, together
                // with a fixed number, is then passed to a static method.
                if (cursor != null && !setCursor)
                {
                    _xxx___x_xxx_x__x__x_x_.__xxxx_x_xxxxxxx__x_x_x_(_____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(_xxx_x_x_xxx__xx_x__x_x("Ã¡Ã¯Ãƒ\u0085Ã‰Ã¿Ã¯Ã£ÂƒÃ›Ã£Ã‚", "¾Ä\u0084öû~Ê=J±") + $"{cursor}", Array.Empty<object>()), 2682);
                }
                
                return result.ToString();
            }
        }
    }
}
