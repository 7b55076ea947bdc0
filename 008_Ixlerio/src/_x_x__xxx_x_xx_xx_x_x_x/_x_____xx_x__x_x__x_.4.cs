/*
 * Builds an HTML table, as a string, for an inclusive range of lines, one row per line, inside a
 * disposable scope tied to this instance. Each line's text is fetched and transformed. A null
 * result gives a row with an empty code container. Otherwise the line is classified into a kind
 * and its spans are computed, and a group boundary is written whenever the kind differs from that
 * of the previous non-null line. Each row is then filled character by character: optional search
 * marks and span markup are inserted at each position, tokens reported by a scanner are copied as
 * they are, and every other character is HTML-encoded. If a search object was passed but none of
 * its marks landed, a report is raised before the HTML is returned.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using Ixlerio.____xxxxxx__x___x__x___;
using WelreLio.__xxx___xx_x_x____xx_;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;

namespace Ixlerio._x_x__xxx_x_xx_xx_x_x_x
{
    public partial class _x_____xx_x__x_x__x_
    {
        /// <summary>
        /// The first two ints bound the line range, both ends included. The third argument may be
        /// null, which turns off all mark handling. The nullable int is only forwarded to the two
        /// mark-producing calls.
        /// </summary>
        public string _x___xx___xxx_x_xxxxxxx(int _x__x_____x__x__xxxx_x, int ____x____xx_x_xxxxx__xx, _xx_x_x___x____xxx_x_x_ _xxxx_xxx_x__xx___xxx__x, int? __x__x_x_x____xxx_ = null)
        {
            // Set when either mark is written. It is checked after the loop to decide whether to
            // report a miss.
            bool searchMarkFound = false;
            // The scope stays open until the string is returned, and it is disposed even if
            // building the HTML throws.
            using (new _x___x_____x__xxxxxx_xx_(null, this))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.Append(@"<table class=""syntaxhighlighter  c# table"" cellspacing=""0"" cellpadding=""0"" border=""0""><colgroup><col class=""gutter""></col><col class=""code""></col></colgroup><tbody>");
                // Starting at Unknown means the first non-null line always opens a group and
                // closes nothing before it. Null-text lines never update this value, so their rows
                // sit inside whatever group is already open.
                _xxx_x__xxx_____x_xx__ previousKind = _xxx_x__xxx_____x_xx__.Unknown;
                // If the first bound is greater than the last, no rows are written. The output is
                // then only the table opening and the final closing string.
                for (int line = _x__x_____x__x__xxxx_x; line <= ____x____xx_x_xxxxx__xx; line++)
                {
                    string text = __xxxxx_x_xx___xxx_x__x(line);
                    // The transformed text may be null, and that is handled as a separate row
                    // shape below.
                    text = ____xx_xxx_xxx_xxx_____x(text);
                    if (text == null)
                    {
                        // The row id is formed from two fields and the line number, so ids stay
                        // distinct per line as long as those fields are fixed.
                        stringBuilder.Append(string.Concat(new string[]
                        {
                            ___xx____xxxx_xxx__xx("½ûÿ÷ó\u0084ÈÞØ³´ó÷", ""),
                            __xx_x_x____xxx___x__,
                            ___xx____xxxx_xxx__xx("X¡áë«¿", "¹oÎ\u0082ìëÏØ"),
                            _x__x_x_xx____x_x_x___xx + ___xx___xxx_x__xxxx___x_ + line,
                            "\"></div></td><td class=\"code\"><div class=\"container\"></div></td></tr>"
                        }));
                    }
                    else
                    {
                        bool isCode = __x_xxxxx_x__xxxxxxx___x(line);
                        int contentStart = 0;
                        __x__x__xxxxxx_xx___xxxx alignment = __x__x__xxxxxx_xx___xxxx.Unknown;
                        int contentOffset = 0;
                        int contentEnd = 0;
                        // Code lines skip the classifier, so alignment stays Unknown and all three
                        // offsets stay 0. Other lines take their kind, alignment and offsets from
                        // the classifier's out parameters.
                        _xxx_x__xxx_____x_xx__ kind = isCode ? _xxx_x__xxx_____x_xx__.Code : _xxxx_xxx___xxxx____x__x._xxx__x_____xxx_xx_xx_x_(text, _x_xxx_x__xxx_x_xxx__xx(line), out alignment, out contentStart, out contentOffset, out contentEnd, __xxxxx__x_x_x__x_x_x__x);
                        // Spans are computed with the kind from before the Table override below,
                        // so table lines still get spans for their classified kind.
                        List<_x_x______x_xxxxxxxx_x__> list = _xxxx_xxx___xxxx____x__x._xxxxxxxxx___x____x_xx_(text, kind, contentStart, contentOffset, ___x_xx_xxx__x_x_xx___xx, true, true, -1);
                        // The override applies only to grouping and to the stored previous kind,
                        // not to the spans already computed.
                        if (_x_xxx_x__xxx_x_xxx__xx(line))
                        {
                            kind = _xxx_x__xxx_____x_xx__.Table;
                        }
                        // A change of kind closes the open group, unless none is open yet, and
                        // starts a new one. text2 is set only for Code and Table, and text3 only
                        // for kinds inside the enum range CSharp to SQL, or for Table.
                        if (previousKind != kind)
                        {
                            if (previousKind != _xxx_x__xxx_____x_xx__.Unknown)
                            {
                                stringBuilder.Append(___xx____xxxx_xxx__xx("×Ý\u009Dh~1", "ÖGÙó5\u008B"));
                            }
                            string text2 = null;
                            if (kind == _xxx_x__xxx_____x_xx__.Code || kind == _xxx_x__xxx_____x_xx__.Table)
                            {
                                text2 = ___xx____xxxx_xxx__xx("", "<\u009Ey3|?\u0099");
                            }
                            string text3 = null;
                            // The range check depends on the declared order of the enum members
                            // between CSharp and SQL.
                            if ((kind >= _xxx_x__xxx_____x_xx__.CSharp && kind <= _xxx_x__xxx_____x_xx__.SQL) || kind == _xxx_x__xxx_____x_xx__.Table)
                            {
                                // The enum value is appended through its ToString, which gives its
                                // member name.
                                text3 = ___xx____xxxx_xxx__xx("ÂÍ¹·«ø", "") + kind;
                            }
                            stringBuilder.Append(___xx____xxxx_xxx__xx("^\r\u0019\u0001", "") + text2 + ___xx____xxxx_xxx__xx("\u0005O_[2;rt", "") + text3 + ___xx____xxxx_xxx__xx("³¦", ""));
                        }
                        string alignmentStyle = null;
                        // Only Center and Right produce a style. Any other alignment leaves it
                        // null, and string.Concat then inserts nothing.
                        switch (alignment)
                        {
                            case __x__x__xxxxxx_xx___xxxx.Center:
                                alignmentStyle = ___xx____xxxx_xxx__xx("", "\tSm ëåù");
                                break;
                            case __x__x__xxxxxx_xx___xxxx.Right:
                                alignmentStyle = ___xx____xxxx_xxx__xx("\u0093Éµ±£³àÆ\u009F\u0097\u0081u%nztCE\u0008\u00192.)=(XH", " µ¸%");
                                break;
                        }
                        stringBuilder.Append(string.Concat(new string[]
                        {
                            ___xx____xxxx_xxx__xx("\u0010C\u001A\"$.%.YI", ""),
                            __xx_x_x____xxx___x__,
                            ___xx____xxxx_xxx__xx("ch&2`F", ".úVÁ/Râ<\u0087\u00A0"),
                            _x__x_x_xx____x_x_x___xx + ___xx___xxx_x__xxxx___x_ + line,
                            ___xx____xxxx_xxx__xx("+", "êªA2Ä¿,^6Ì8"),
                            alignmentStyle,
                            ___xx____xxxx_xxx__xx("9", "")
                        }));
                        // Keyed by start position. Dictionary.Add throws if the scanner reports
                        // the same position twice.
                        Dictionary<int, int> tokenLengths = new Dictionary<int, int>();
                        ______xxxx_x_x___x___x_._x__xx_xx__xx_x_______._xxxxxxxxxxx___xxxx__x_x(text, new ______xxxx_x_x___x___x_.TargetCharacterTypeFound((int position, int length) =>
                        {
                            tokenLengths.Add(position, length);
                        }));
                        // The loop runs up to and including text.Length, so marks and spans placed
                        // after the last character still get written. For "ab" the positions are
                        // 0, 1 and 2.
                        for (int i2 = 0; i2 <= text.Length; i2++)
                        {
                            if (_xxxx_xxx_x__xx___xxx__x != null)
                            {
                                // Each mark needs both the line and the column to match. The two
                                // checks are independent, so both marks can be written at the same
                                // position.
                                if (_xxxx_xxx_x__xx___xxx__x.____x_____xxx_xxx__x___x._xxxx__x___xxx_x__x___x_ == line && _xxxx_xxx_x__xx___xxx__x.____x_____xxx_xxx__x___x.___xx______xx__xx_xx_xx_ == i2)
                                {
                                    stringBuilder.Append(_x_xxxx_x_______x_xx_x_x(__x__x_x_x____xxx_));
                                    searchMarkFound = true;
                                }
                                if (_xxxx_xxx_x__xx___xxx__x._x__x_x_xx_xx_x_xx_ && _xxxx_xxx_x__xx___xxx__x._x____xx_xx_x_x_xxx___xx._xxxx__x___xxx_x__x___x_ == line && _xxxx_xxx_x__xx___xxx__x._x____xx_xx_x_x_xxx___xx.___xx______xx__xx_xx_xx_ == i2)
                                {
                                    stringBuilder.Append(_xx_xxx___xx________xxx_(__x__x_x_x____xxx_));
                                    searchMarkFound = true;
                                }
                            }
                            // Spans returned with the false flag are written in ascending sort
                            // order. Those returned with true are sorted and then reversed, so
                            // they come out in descending order.
                            _x_x______x_xxxxxxxx_x__[] array3 = _xx_xx_x_x_xxx____xxxxx_(list, i2, false);
                            Array.Sort<_x_x______x_xxxxxxxx_x__>(array3);
                            foreach (_x_x______x_xxxxxxxx_x__ span in array3)
                            {
                                stringBuilder.Append(_x__xx___x_xx_x_xxxx_xx(span));
                            }
                            _x_x______x_xxxxxxxx_x__[] array4 = _xx_xx_x_x_xxx____xxxxx_(list, i2, true);
                            Array.Sort<_x_x______x_xxxxxxxx_x__>(array4);
                            Array.Reverse(array4);
                            foreach (_x_x______x_xxxxxxxx_x__ span2 in array4)
                            {
                                stringBuilder.Append(_x__xx___x_xx_x_xxxx_xx(span2));
                            }
                            // At position text.Length only markup is written, with no character.
                            if (i2 < text.Length)
                            {
                                if (tokenLengths.ContainsKey(i2))
                                {
                                    int num3 = tokenLengths[i2];
                                    string text4 = text.Substring(i2, num3);
                                    // The index moves forward by length minus one because the loop
                                    // adds one more. A token at 3 with length 4 copies positions 3
                                    // to 6, and the next pass starts at 7. Marks and spans at
                                    // positions inside the token are never visited, and the token
                                    // text is written without HTML encoding.
                                    i2 += num3 - 1;
                                    stringBuilder.Append(text4);
                                }
                                else
                                {
                                    char c = text[i2];
                                    // This private-use character is shown as an asterisk before
                                    // encoding.
                                    if (c == '\uF50A')
                                    {
                                        c = '*';
                                    }
                                    stringBuilder.Append(HttpUtility.HtmlEncode(c));
                                }
                            }
                        }
                        // An empty line gets extra content so its row is not written with nothing
                        // in it.
                        if (text.Length == 0)
                        {
                            stringBuilder.Append(___xx____xxxx_xxx__xx("õ²¥ñÛ", "¿\u0015È,û\u0092®©"));
                        }
                        stringBuilder.Append(___xx____xxxx_xxx__xx("\u001B\u0001E\u0002", "ÍÐ\u0098ï²WÍyÒ&"));
                        // Stores the kind after the Table override, so consecutive table lines
                        // stay in one group.
                        previousKind = kind;
                    }
                }
                // Closes the last group only if at least one non-null line opened one.
                if (previousKind != _xxx_x__xxx_____x_xx__.Unknown)
                {
                    stringBuilder.Append(___xx____xxxx_xxx__xx("\u0080ì®¸®á", "`tY\u008E\u0089\u008D»ýÁ#G`±V"));
                }
                stringBuilder.Append(___xx____xxxx_xxx__xx("", "dù?ºK/V\u001DÓ"));
                // Raised only when a search object was given and neither of its marks matched any
                // visited position. The value 2687 is passed along with the message.
                if (_xxxx_xxx_x__xx___xxx__x != null && !searchMarkFound)
                {
                    _xx__x_____xxx_x_______._xx_x_xx____xxxxxx_x_xx_(_x__x_xxxx__xx_x__x_xx_.________x___xx_____x_x_(___xx____xxxx_xxx__xx("", "`c¬ev") + _xxxx_xxx_x__xx___xxx__x), 2687);
                }
                return stringBuilder.ToString();
            }
        }
    }
}
