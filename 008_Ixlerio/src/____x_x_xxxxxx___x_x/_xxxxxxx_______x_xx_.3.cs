/*
 * Builds one markup string for an inclusive range of numbered lines. Each line's text is fetched
 * and classified into a kind, and consecutive lines of the same kind share one enclosing group;
 * the group is closed and reopened whenever the kind changes. Inside a line, each position is
 * visited in order: markers taken from the optional container, then items anchored at that
 * position, then the character itself or a whole run found by a scanner. Lines whose text comes
 * back null get a placeholder entry instead, and a report is issued when the container's markers
 * were never placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

using WelreLio.__xxxxxxx______xx_xx__xx;

using static WelreLio.__xxxxxxx______xx_xx__xx._xx_x___xx__xxx____x;
using static WelreLio.__xxxxxxx______xx_xx__xx.__xx_xxxx__xxx_x___x_xxx;
using static WelreLio.__xxxxxxx______xx_xx__xx._x______x_x_xxxx__x_x;

using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;

namespace Ixlerio.____x_x_xxxxxx___x_x
{
    public partial class _xxxxxxx_______x_xx_
    {
        /// <summary>
        /// Walks line numbers from the first argument up to and including the second; if the first
        /// is greater than the second, no line is emitted and only the opening and closing
        /// fragments are returned. The container may be null, in which case no markers are placed
        /// and no report is made; the optional last value is only passed on to the two
        /// marker-building calls.
        /// </summary>
        public string _xxx_x_x__xx__x_xx__x_x(int _____xxx_xx_______x , int ___xxx_xxxx__x_x___x__ , ContainerBox __xxx__xxxxx___x_x_ , int? ___x_x__x__xxxx_x_x__xxx = null)
        {
            // Set once either container marker is written, so the check after the loop can tell
            // whether the container's positions were ever reached.
            bool _xxx_x______xxx_x_x = false;

            // The scope object is disposed when the method returns, after the whole string has
            // been built.
            using ( new Ixlerio.__x___x_xx_x_x_xxxx_xxx_._x___xx_x_x__xxx_x_x_xx_( null , this))
            {
                StringBuilder _________xx_x_x_ = new StringBuilder();

                _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("", "\fyiËG£a¸¹\u0084UÉw"));
                // Kind of the previous emitted line, used to decide when a group must be closed
                // and a new one opened; it stays unchanged across lines whose text is null.
                __xx__x_x_xxxx__x__x_xx_ __xxxx_xxxxxx_x_____ = __xx__x_x_xxxx__x__x_xx_.Unknown;
                for (int __x_x_xx_x_xxxx_x_x__ = _____xxx_xx_______x; __x_x_xx_x_xxxx_x_x__ <= ___xxx_xxxx__x_x___x__; __x_x_xx_x_xxxx_x_x__++)
                {
                    string _xx_xxxxxx_x_x_xx_____ = _x_x_xxxxx___x_____x__x(__x_x_xx_x_xxxx_x_x__);
                    // The result may still be null despite the null-forgiving operator, which is
                    // why the next line tests it.
                    _xx_xxxxxx_x_x_xx_____ = _xx_x__x__xxx_xx___x_xx(_xx_xxxxxx_x_x_xx_____)!;
                    if ( _xx_xxxxxx_x_x_xx_____ == null)
                    {
                        // A null line does not open or close a group; it gets a single entry whose
                        // id joins two fields with the line number, so ids stay unique per line.
                        _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("", "\u001A\b·{ÞÖ?Iø") + _x_xx_xx_xxx_xx_xxx__xxx +___x__x_xxxxx_x_x_xx("-6t@\u0016\u0010", "q\u0098¶N") + $"{___x_x_x__xxxx_x__xx_x_}{_x__x__x___xxx_____xxx}{__x_x_xx_x_xxxx_x_x__}" +___x__x_xxxxx_x_x_xx("3&#\t^DZ,w", "P>Ú§\u0081fª^Wµ\u008C"));
                    }
                    else
                    {
                        bool __xxxxxxx__x_xxxx_xxx_ = _____x_x_x__xxx___xxxxx(__x_x_xx_x_xxxx_x_x__);

                        int __xxxx_x_xx__x_________ = 0;

                        _xxxx_x____xxx___xx __x_xxxxx_____xx_x_____ = _xxxx_x____xxx___xx.Unknown;
                        int __xx__xxx_x_x_xx_x_x_____x = 0;
                        int __xxx_x__xxxxx_xx____ = 0;
                        // When the first predicate holds, the line is taken as Code without
                        // calling the classifier, and the alignment and three counts stay at their
                        // initial values of Unknown and 0.
                        __xx__x_x_xxxx__x__x_xx_ __x_x__xx_x_x_xx____ = __xxxxxxx__x_xxxx_xxx_ ? __xx__x_x_xxxx__x__x_xx_.Code : _x____xx____x_xxx_xx_x._xxx_x__xx__xxx_xx_xx_(_xx_xxxxxx_x_x_xx_____, ___xxxxxx_x_x_xxxxx__(__x_x_xx_x_xxxx_x_x__), out __x_xxxxx_____xx_x_____, out __xxxx_x_xx__x_________, out __xx__xxx_x_x_xx_x_x_____x, out __xxx_x__xxxxx_xx____, (__xx__x_x_xxxx__x__x_xx_ _x_x_x_xx_x__x_xxx_) => ___x_x___x_x_xx_xx__x_x_(_x_x_x_xx_x__x_xxx_));
                        // The item list is built from the kind as computed here, before the Table
                        // override below is applied.
                        List<_xxxx___xx_xx_xx____x> _____xx_x_x_x_x__ = _x____xx____x_xxx_xx_x._xxx___x__x______xxxx__x(_xx_xxxxxx_x_x_xx_____, __x_x__xx_x_x_xx____, __xxxx_x_xx__x_________, __xx__xxx_x_x_xx_x_x_____x, _xx______xx_x____xxx_x__, true, true, -1);

                        // The Table override wins over both the predicate and the classifier for
                        // grouping and styling, but not for the item list already built.
                        if (___xxxxxx_x_x_xxxxx__(__x_x_xx_x_xxxx_x_x__))
                        {
                            __x_x__xx_x_x_xx____ = __xx__x_x_xxxx__x__x_xx_.Table;
                        }

                        if (__xxxx_xxxxxx_x_____ != __x_x__xx_x_x_xx____)
                        {

                            // Comparing with 0 means a previous group is closed only when one has
                            // actually been opened by an earlier line.
                            if (__xxxx_xxxxxx_x_____ != 0)
                            {
                                _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("±»ÿËß\u008E", "'¯\u000Cª$uMÛÀu\u0016"));
                            }
                            string? __x_xx___x____x_x_x_x = null;
                            // Only Code and Table lines get the first extra fragment; for other
                            // kinds it stays null and adds nothing when concatenated.
                            if (__x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Code || __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Table)
                            {
                                __x_xx___x____x_x_x_x =___x__x_xxxxx_x_x_xx("¶îÔÎÞÕ£¯«¶·ÞÈ\u0097\u0099ltk7", "");
                            }
                            string? __xxxxx_x__x___xx_ = null;
                            if (__x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Code || __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Int || __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.LHS || __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Brace ||            __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Int || __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.LHS || __x_x__xx_x_x_xx____ == __xx__x_x_xxxx__x__x_xx_.Table)
                            {
                                // The kind's enum name is appended as text, so renaming an enum
                                // member changes the emitted markup.
                                __xxxxx_x__x___xx_ =___x__x_xxxxx_x_x_xx("×ÚÌÌ¦ç", "W\u001BßU\u0004£]Þ") + $"{__x_x__xx_x_x_xx____}";
                            }
                            _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("\u0096ÕÑÉ", "ß\t6\u008BÄ") + __x_xx___x____x_x_x_x +___x__x_xxxxx_x_x_xx("s9\r\t\u001C\u0005@¦", "iÖU½çÚ9ÕÖ¤") + __xxxxx_x__x___xx_ +___x__x_xxxxx_x_x_xx("õà", "û%X^]æ\u008FÎE^ø"));
                        }

                        // Only Center and Right produce an alignment fragment; every other
                        // alignment leaves it null, which concatenates as empty.
                        string? __xx__xxxx_xx___x_ = null;
                        switch (__x_xxxxx_____xx_x_____)
                        {
                            case _xxxx_x____xxx___xx.Center:
                                __xx__xxxx_xx___x_ = ___x__x_xxxxx_x_x_xx("ä¸¦\u00A0\u008C\u0082Ó×\u0088asf4AKGRRyj2=1\u0012\u0008\u0006@\u00A0", "\u0003ÇW¢C\u000Bî");
                                break;
                            case _xxxx_x____xxx___xx.Right:
                                __xx__xxxx_xx___x_ =___x__x_xxxxx_x_x_xx("", "íÅÓa\u0008é\u0089lXO¨\tgb");
                                break;
                        }

                        // Each line's id uses the same pattern as the placeholder entry, built
                        // from two fields and the line number.
                        _________xx_x_x_.Append( ___x__x_xxxxx_x_x_xx("\u009FÚ\u0091ÛÓ§¾§æÀ", "zG²/Í\u008CeØ0Î") + _x_xx_xx_xxx_xx_xxx__xxx +___x__x_xxxxx_x_x_xx(" )ys#\u0007", "Û±Ó\rC£ñÏ") + $"{___x_x_x__xxxx_x__xx_x_}{_x__x__x___xxx_____xxx}{__x_x_xx_x_xxxx_x_x__}" +___x__x_xxxxx_x_x_xx("Ó", "") + __xx__xxxx_xx___x_ +___x__x_xxxxx_x_x_xx("Y", "Ú´´#\u008AÔ´·|")
                         );
                        // Maps a start position to a run length. Add throws if the scanner reports
                        // the same start position twice.
                        Dictionary<int, int> __x_xxxxxxx_xx_x__x =new Dictionary<int, int>();
                        WelreLio.__xxxxxxx______xx_xx__xx.__xx_xxxx__xxx_x___x_xxx.____xxxxx_xxxx_________x.___x___xxx_x_xx___x(
                          _xx_xxxxxx_x_x_xx_____ ,
                          new TargetCharacterTypeFound(
                            (int _x_x_x__xxxx_x_x___x_x_x , int ______x_x_xx__xx_xx_x_) =>
                              __x_xxxxxxx_xx_x__x.Add(_x_x_x__xxxx_x_x___x_x_x, ______x_x_xx__xx_xx_x_)
                        ));

                        // The bound is inclusive so that markers and items anchored just past the
                        // last character are still emitted; only positions below Length append
                        // text.
                        for (int __xxx_x_x_x_x__x____x_xx = 0; __xxx_x_x_x_x__x____x_xx <= _xx_xxxxxx_x_x_xx_____.Length; __xxx_x_x_x_x__x____x_xx++)
                        {
                            if (__xxx__xxxxx___x_x_ != null)
                            {
                                // A marker is written when the container's first position matches
                                // this line and column.
                                if (__xxx__xxxxx___x_x_.__xxxx__x____xx_xx_x_xx_.__xxx__xxxx_xx_xxxxx_x == __x_x_xx_x_xxxx_x_x__ && __xxx__xxxxx___x_x_.__xxxx__x____xx_xx_x_xx_.__xx___xxxxxx___xx__xxx == __xxx_x_x_x_x__x____x_xx)
                                {
                                    _________xx_x_x_.Append(_x_xxx___x__x_xxx______x(___x_x__x__xxxx_x_x__xxx));
                                    _xxx_x______xxx_x_x = true;
                                }
                                // The second marker is written only when the container's flag is
                                // set and its other position matches.
                                if (__xxx__xxxxx___x_x_.___xx__x_x____x_xxx__x_x && __xxx__xxxxx___x_x_._xx_x_xxxxxxxxxxx__xx__x.__xxx__xxxx_xx_xxxxx_x == __x_x_xx_x_xxxx_x_x__ && __xxx__xxxxx___x_x_._xx_x_xxxxxxxxxxx__xx__x.__xx___xxxxxx___xx__xxx == __xxx_x_x_x_x__x____x_xx)
                                {
                                    _________xx_x_x_.Append(___x_xxx__xxx__xx_xx___x(___x_x__x__xxxx_x_x__xxx));
                                    _xxx_x______xxx_x_x = true;
                                }
                            }

                            // Items fetched with false are written in ascending sort order, before
                            // the items fetched with true.
                            _xxxx___xx_xx_xx____x[] _x_x_x_xxxxx_x______x__xx =_xx_x_x_xxx__xx__x__xx_(_____xx_x_x_x_x__, __xxx_x_x_x_x__x____x_xx, false);
                            Array.Sort(_x_x_x_xxxxx_x______x__xx);
                            foreach (_xxxx___xx_xx_xx____x _x___xxx_xx__x__xx____x__x___x in _x_x_x_xxxxx_x______x__xx)
                            {
                                _________xx_x_x_.Append(_x_xx__x_x__xxx___xx_xxx(_x___xxx_xx__x__xx____x__x___x));
                            }

                            _xxxx___xx_xx_xx____x[] _xxxxx___xxx_xx_x_x__x__xx = _xx_x_x_xxx__xx__x__xx_(_____xx_x_x_x_x__, __xxx_x_x_x_x__x____x_xx, true);
                            Array.Sort(_xxxxx___xxx_xx_x_x__x__xx);
                            // Sorting and then reversing writes the true-group items in descending
                            // order, the mirror of the ascending order above.
                            Array.Reverse(_xxxxx___xxx_xx_x_x__x__xx);
                            foreach (_xxxx___xx_xx_xx____x _x_xxx_x__xxx_____x_xx_ in _xxxxx___xxx_xx_x_x__x__xx)
                            {
                                _________xx_x_x_.Append( _x_xx__x_x__xxx___xx_xxx(_x_xxx_x__xxx_____x_xx_));
                            }

                            if (__xxx_x_x_x_x__x____x_xx < _xx_xxxxxx_x_x_xx_____.Length)
                            {
                                char __x_x_xxx__xxxxx_xx;

                                // A run found by the scanner is copied as it stands, without HTML
                                // encoding, unlike single characters.
                                if (__x_xxxxxxx_xx_x__x.ContainsKey(__xxx_x_x_x_x__x____x_xx))
                                {
                                    int __xx_xx___x____x_x_xx__ = __x_xxxxxxx_xx_x__x[__xxx_x_x_x_x__x____x_xx];
                                    string? __xxx__x_x_xxxxxxx__ = _xx_xxxxxx_x_x_xx_____?.Substring(__xxx_x_x_x_x__x____x_xx, __xx_xx___x____x_x_xx__);

                                    // Jumps to the run's last position so the loop increment lands
                                    // just after it. For a run at 4 of length 3, the index becomes
                                    // 6 and then 7; markers and items at 5 and 6 are never
                                    // visited.
                                    __xxx_x_x_x_x__x____x_xx += __xx_xx___x____x_x_xx__ - 1;

                                    _________xx_x_x_.Append(__xxx__x_x_xxxxxxx__);
                                }
                                else
                                {
                                    __x_x_xxx__xxxxx_xx = _xx_xxxxxx_x_x_xx_____![__xxx_x_x_x_x__x____x_xx];
                                    // That one character value is replaced with an asterisk before
                                    // encoding; every other character is encoded unchanged.
                                    if (__x_x_xxx__xxxxx_xx == 62730)
                                    {
                                        __x_x_xxx__xxxxx_xx = '*';
                                    }
                                    // Each character is HTML-encoded on its own, so markup
                                    // characters in the line text cannot break the emitted
                                    // structure.
                                    _________xx_x_x_.Append(HttpUtility.HtmlEncode(__x_x_xxx__xxxxx_xx).ToString());
                                }
                            }
                        }

                        // An empty line gets a filler fragment so its entry is not left without
                        // content.
                        if (_xx_xxxxxx_x_x_xx_____.Length == 0)
                        {
                            _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("Q\u0016\t\u00AD·", ""));
                        }

                        _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("F®ø±", "Nl.\u0091ø\u000CÖö¸\t{"));
                        // Recorded only after a non-null line is written, so the next line
                        // compares against the last real kind.
                        __xxxx_xxxxxx_x_____ = __x_x__xx_x_x_xx____;
                    }
                }

                // Closes the last open group, if any line opened one.
                if (__xxxx_xxxxxx_x_____ != 0)
                {
                    _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("\u007Fe51)X", "Üv\u000Eáæ"));
                }

                _________xx_x_x_.Append(___x__x_xxxxx_x_x_xx("ª²ÀÂÄ\u0087", "µsµ·\u0080Ã\u009B"));
                if (__xxx__xxxxx___x_x_ != null)
                {
                    // A container that was given but matched no line and column in the range is
                    // reported, with the container's text included in the message.
                    if (!_xxx_x______xxx_x_x)
                    {

                        ____x_x_xxxx_x_x_x_xx._xx_x___xx__xxx____x( _x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__( ___x__x_xxxxx_x_x_xx("áÏÜÐ¦®ñ¬°Æ\u0082\u0081\u008Fs\u007Fe8|S_GT0i", "Ëë\u0081nUa½ó")+ $"{__xxx__xxxxx___x_x_}"));
                    }
                }
                // The string is returned inside the using block, so the scope is disposed after
                // the result is built.
                return _________xx_x_x_.ToString();
            }
        }
    }
}
