/*
 * Part of a partial sheet class that finds, checks and rewrites the answer text tied to a cell. A
 * reader scans the pattern matches over the sheet text at a cell's position and falls back to
 * solution intersections when no match covers it. The writers find the same match and replace its
 * spans, or an intersection's span, between a pair of calls taking a string argument. A validity
 * check gates span writes, Dispose detaches the handlers the class subscribed, geometry queries
 * forward to a helper object, and the static strings are produced at type initialization by an XOR
 * routine.
 */
using System;
using SkiaSharp;
using Ixlerio._x_x_xxxx______xx___x__x;

namespace Ixlerio.______x__xx_xxxxx_xx_x
{
    public partial class __xxx_x___x_x_xx__x__xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Fixed table of six _x_xx_xx_x____x_x__x_x_x values; like the three tables below it, it
        /// is static and built once per type.
        /// </summary>
        private static readonly _x_xx_xx_x____x_x__x_x_x[] _x_x_x__xx_xxxx______xxx = new _x_xx_xx_x____x_x__x_x_x[]
        {
            _x_xx_xx_x____x_x__x_x_x._xx_xx_xxx_xx___xxx___xx, _x_xx_xx_x____x_x__x_x_x.___x___xxx_x___xxxx___, _x_xx_xx_x____x_x__x_x_x.__x_xxxx_x_x__xxx_____x_,
            _x_xx_xx_x____x_x__x_x_x.___xxx___xxx_x_x_______x, _x_xx_xx_x____x_x__x_x_x.__xx_xxx_____x_x_xxxx_, _x_xx_xx_x____x_x__x_x_x._____x__x__x_x___x_x_xxx,
        };
        /// <summary>
        /// Second six-value table of the same enum type.
        /// </summary>
        private static readonly _x_xx_xx_x____x_x__x_x_x[] __xx_x__x_x__x______x__x = new _x_xx_xx_x____x_x__x_x_x[]
        {
            _x_xx_xx_x____x_x__x_x_x._x___x_x_xx____x_xx_xx__, _x_xx_xx_x____x_x__x_x_x.___xxxxx__xx_x_____x__x_, _x_xx_xx_x____x_x__x_x_x._x__xx_____xxx_xxxxxxxx_,
            _x_xx_xx_x____x_x__x_x_x.______xx___x_xxx__x_x___, _x_xx_xx_x____x_x__x_x_x._x_xxx____x___xxxx___xx, _x_xx_xx_x____x_x__x_x_x._x__x__x__xx___xx_x,
        };
        /// <summary>
        /// Three-value table of the same enum type.
        /// </summary>
        private static readonly _x_xx_xx_x____x_x__x_x_x[] __x____xxx_xx_xxxx_xx__ = new _x_xx_xx_x____x_x__x_x_x[]
        {
            _x_xx_xx_x____x_x__x_x_x._xxxxxx_x___x_xxx_x___x, _x_xx_xx_x____x_x__x_x_x.__x_xxxxxxx_x_xxxxxx_x_, _x_xx_xx_x____x_x__x_x_x._____x_xxx__x__x__xx__xx,
        };
        /// <summary>
        /// Another three-value table of the same enum type.
        /// </summary>
        private static readonly _x_xx_xx_x____x_x__x_x_x[] _xxxxx___x______xxx_ = new _x_xx_xx_x____x_x__x_x_x[]
        {
            _x_xx_xx_x____x_x__x_x_x._x_x__x_xxx_x__x__x_x_xx, _x_xx_xx_x____x_x__x_x_x.______xxx_x_xx__x__xx__, _x_xx_xx_x____x_x__x_x_x.__x__x_x_xxx_____x_xxx,
        };

        /// <summary>
        /// The static strings are computed once, during type initialization, by passing a text/key
        /// pair through __xx_x_____xx___x_xx_x.
        /// </summary>
        private readonly static string __xxxx__x_x_xxx__x___x_x = __xx_x_____xx___x_xx_x("\u0082¬¡´ú\u0082\u0084\u008E\u0085\u008E8.~{U@\r\u0016N6(!<\u0014ZL]'Ý¨Ì²¶\u0086\u009FÌ\u0099â¦¾´²\u008C\u008F\u0098Ç dqeuACDT\u0004,&\"2\u00167\\\u001CäîúØý×Âí\u0090ä\u0098ä\u0089ñ¾ÀÒÉ", "n¥VT3ìeiâº");
        private readonly static string __x_xx__x_xxx_xx___x__x = __xx_x_____xx___x_xx_x("k\r\u0003\u0003;1\\'\u00ADûõùúÀÞ\u009E×\u00A0¼§\u008AòÌ°¬¥(U%?A\r", "");
        private readonly static string _x____x_x__xx_x_xxx_x_xx = __xx_x_____xx___x_xx_x("Qv}D\u0005\u0018e.ofjbM@-\u0016V¬²½ûÂÉ\u0094", "");
        private readonly static string _x_x_x_x_x_x__x___x_xx = __xx_x_____xx___x_xx_x("", "è\u009D=\u0084.¢£cñ");

        /// <summary>
        /// One static logger shared by every instance; its name comes from the same XOR routine.
        /// </summary>
        private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger _x_x__xxxxx__xxx_xxx___x = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(__xx_x_____xx___x_xx_x("\u0017\u0006\u0010\u0010V)ïèãµéÌÊÖí\u00AD©¶®", "ýúðr\u001E"));

        /// <summary>
        /// Returns the first non-null result of ___xxxx__xx_xx__x___x___(cell) over the phrases
        /// found for the cell's ____x____xxxxx_xxx__xxxx, or null when the flag
        /// _x____xx_x___x_x_xx___xx is false or _x__x__xxx__xxx_x___x_xx is null.
        /// </summary>
        internal _x___xxx_xx____xxx_xxx _xxx__xxxxxx_x___xx_xx_(___xxx__xx_x____x_xxx_xx cell)
        {          
            if (!_x____xx_x___x_x_xx___xx || _x__x__xxx__xxx_x___x_xx == null)
                return null;
            // unique intersection has to contain the phrase that was filled in
            // might be multiple cells if the words span the same intersection
            var phrases = _xx_x__xx_____x_x__xxx_x._____x_x__xxxx__xxxxxx_(cell.____x____xxxxx_xxx__xxxx, true);
            // The phrase lookup may return null, so the loop is guarded; phrases whose
            // __x___xxx___x___x_x__xx is zero or below are skipped.
            if (phrases != null)
                foreach (var phrase in phrases)
                    if (phrase.__x___xxx___x___x_x__xx > 0)
                    {
                        _x___xxx_xx____xxx_xxx intersection = null;
                        // When _____x__x___x____xx(cell, cell) holds, every solution in the phrase
                        // is tried in enumeration order; otherwise only phrase[0] is asked.
                        if (_xx_xx___x__xx____x__xx._____x__x___x____xx(cell, cell))
                        {
                            foreach (object solution in phrase)
                            {
                                intersection = ((______x_xx_xxx__x___)solution).___xxxx__xx_xx__x___x___(cell);
                                if (intersection != null)
                                    return intersection;
                            }
                        }
                        else
                            intersection = phrase[0].___xxxx__xx_xx__x___x___(cell);
                        // In both branches, a null intersection moves on to the next phrase
                        // instead of returning.
                        if (intersection != null)
                            return intersection;
                    }
            // Reached only when no phrase produced a non-null intersection.
            return null;
        }

        /// <summary>
        /// Returns the first phrase, in enumeration order, whose _xx__x_x_x_xx_xxx____xxx compares
        /// &gt;= the cell using the cell type's own operator. If none qualifies it throws
        /// System.Exception with the cell's text appended, so callers such as
        /// _x_xx__x___xxx___x_xxx never see null from it.
        /// </summary>
        private ______x_xx_xxx__x___ ___xxxx_xxx_______xxx___(___xxx__xx_x____x_xxx_xx cell)
        {
            foreach (var solution in __x__x_xxxx__x__xx_xxxxx(cell.____x____xxxxx_xxx__xxxx, _x_x_xxxx___xx__xxxxx_, -1))
                foreach (______x_xx_xxx__x___ phrase in solution)
                    if (phrase._xx__x_x_x_xx_xxx____xxx >= cell)
                        return phrase;
            // this should never occur
            throw new System.Exception(__xx_x_____xx___x_xx_x("", "\u0093ð<·¾¥") + $"{cell}");
        }

        public void _____x_x_x_xx_x__xx_xxx_(
            ___xxx__xx_x____x_xxx_xx ___x_______xx________xx, out string ___x___xx_x__xxx_xxx_, out string _xx_xx___xx_x_x_xxxxx___,
            out ___xxx__xx_x____x_xxx_xx ___x_x_xx___xx__xxx, out ___xxx__xx_x____x_xxx_xx _xxxxxx_____x__x____x__x,
            out bool _xxxx_x_xx_xx_xx_x_x____)
        {
            // Cleared first so every path assigns the out flag; only the intersection fallback
            // below sets it to true.
            _xxxx_x_xx_xx_xx_x_x____ = false;
            // A null cell is replaced by the shared static default cell, so position and
            // ____x____xxxxx_xxx__xxxx are always read from a non-null value.
            if (___x_______xx________xx == null)
                ___x_______xx________xx = _xxxxx_x_x__xxxxxxx__xx.___x__xx__x_xx_xxxx_xxx._xxx__x_x_xxxxx_x_____xx;
            int position = ___x_______xx________xx._x_x_xx__xxx_x___x_xx__x;
            string ghostText = null, text = null;
            ___xxx__xx_x____x_xxx_xx start = null;
            int length = 0;
            // the phrase may be a ghost, so it should be able to find the answer even if something else was cleared
            // ignore those words that do not contain the index
            // search over phrases is necessary to help solving partial phrases that may not have score anymore

            ____x_____x__xxx__x__._xxxxx_x_xxx___(_xx_xx___x__xx____x__xx._x_______xx_x_xx__xxxx_x(_xx_xx___x__xx____x__xx.__x_x___xxxxxxx_x__xxxxx(___x_______xx________xx.____x____xxxxx_xxx__xxxx), ___x_______xx________xx.____x____xxxxx_xxx__xxxx),
                delegate (CodeReplacerBase.CodeMatch phrase)
                {
                    // The covering test includes both ends: a match at index 10 with length 5
                    // covers positions 10 through 15, so a caret just after the last character
                    // still counts. The delegate assigns on every covering match, so the last one
                    // reported wins.
                    if (phrase._x__xxxx___xxx___x_xx <= position && phrase._x__xxxx___xxx___x_xx + phrase._____x_____x_xx_x__xxx__ >= position)
                    {
                        // Group 1 of the match supplies the ghost text and group 2 the plain text;
                        // the start cell is built from the match index.
                        ghostText = phrase._xx_xxx____xx_xx_x_xx_x_[1]._xxxxxxx____x_x_xx_x__;
                        text = phrase._xx_xxx____xx_xx_x_xx_x_[2]._xxxxxxx____x_x_xx_x__;
                        start = new ___xxx__xx_x____x_xxx_xx(___x_______xx________xx.____x____xxxxx_xxx__xxxx, phrase._x__xxxx___xxx___x_xx);
                        length = phrase._____x_____x_xx_x__xxx__;
                    }
                }
            );
            // The intersection fallback runs only when no match covered the position at all.
            if (ghostText == null && text == null)
            {
                // Each intersection whose range from _xx__xx_xxx______xxxx_x_ to
                // _xxxxxxx_x_xxxx______xx contains the cell, inclusive, and whose
                // __x_x__xx__xx__x__xx___x flag is set overwrites the outputs, so again the last
                // qualifying one wins.
                var phrases = _xx_x__xx_____x_x__xxx_x._____x_x__xxxx__xxxxxx_(___x_______xx________xx.____x____xxxxx_xxx__xxxx, true);
                if (phrases != null)
                    foreach (var phrase in phrases)
                        foreach (______x_xx_xxx__x___ solution in phrase)
                            foreach (______x_____x_x____xx__ intersection in solution._x__xxx_____x__xx__xx_())
                                if (intersection._xx__xx_xxx______xxxx_x_ <= ___x_______xx________xx && intersection._xxxxxxx_x_xxxx______xx >= ___x_______xx________xx && intersection.__x_x__xx__xx__x__xx___x)
                                {
                                    // For text starting with either of two prefixes, the length
                                    // counts only what follows the first ':'. If there is no ':',
                                    // IndexOf returns -1 and Substring(0) keeps the whole text, so
                                    // the length is text.Length.
                                    text = intersection.__x____x_xxxxxxx__x__x;
                                    ghostText = null;
                                    start = intersection._xx__xx_xxx______xxxx_x_;
                                    _xxxx_x_xx_xx_xx_x_x____ = true;
                                    if (text.StartsWith(__xx_x_____xx___x_xx_x("þôô¥", "¢¸ßOP²ilÁê")) || text.StartsWith(__xx_x_____xx___x_xx_x("îëøôëÉ\u0097", "\u0011¨\u000B¾÷É")))
                                        length = text.Substring(text.IndexOf(':') + 1).Length;
                                    else
                                        length = text.Length;
                                }
            }
            ___x___xx_x__xxx_xxx_ = ghostText;
            _xx_xx___xx_x_x_xxxxx___ = text;
            ___x_x_xx___xx__xxx = start;
            // The end cell is derived from start and length by __x__x___xx_x____x_x_xx_; when
            // nothing was found all four outputs stay null.
            _xxxxxx_____x__x____x__x = (start == null) ? null : ___xxx__xx_x____x_xxx_xx.__x__x___xx_x____x_x_xx_(start, length);
        }

        // may be found as intersection
        public void _xx_____xxxx_x__x_xxxxx(___xxx__xx_x____x_xxx_xx ___xxx__xx__xxxx_____x__, string __x_x___xxx____xxx_x_xx_, string __xxx_x_x_x_x_x_xxxx_xx)
        {
            // Writes a ghost string and a text for the cell. If a match covers the cell's
            // position, its spans are rewritten only when they differ from the given values;
            // otherwise, when the text is not null, every covering intersection with a non-null
            // _x_x__xxx_xxx_x_x_xx__x_ is overwritten with the text.
            int position = ___xxx__xx__xxxx_____x__._x_x_xx__xxx_x___x_xx__x;
            CodeReplacerBase.CodeMatch link = null;
            // This scan runs over __x_x___xxxxxxx_x__xxxxx alone, without the
            // _x_______xx_x_xx__xxxx_x wrapping used by the reader above; the last covering match
            // becomes the link.
            ____x_____x__xxx__x__._xxxxx_x_xxx___(_xx_xx___x__xx____x__xx.__x_x___xxxxxxx_x__xxxxx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx),
                delegate (CodeReplacerBase.CodeMatch phrase)
                {
                    if (phrase._x__xxxx___xxx___x_xx <= position && phrase._x__xxxx___xxx___x_xx + phrase._____x_____x_xx_x__xxx__ >= position)
                        link = phrase;
                }
            );
            if (link != null)
            {
                // this might be the current situation
                if (link._xx_xxx____xx_xx_x_xx_x_[1]._xxxxxxx____x_x_xx_x__ != __x_x___xxx____xxx_x_xx_
                    || link._xx_xxx____xx_xx_x_xx_x_[2]._xxxxxxx____x_x_xx_x__ != __xxx_x_x_x_x_x_xxxx_xx)
                {
                    // All edits in this branch sit between ___xx_x__x_xxx_xxx_x_xx(..., false) and
                    // _xx______xxxxx___x__xxxx, so they are grouped as one pair of calls.
                    bool ok;
                    // make conflict exists
                    ___xx_x__x_xxx_xxx_x_xx(__xx_x_____xx___x_xx_x("ÂòîÉÍÐß\u008D¡¡½\u009C\u0090", ""), false);
                    // A null text replaces the whole match span, from its index to index plus
                    // length, with the ghost string alone.
                    if (__xxx_x_x_x_x_x_xxxx_xx == null)
                        __xx___x_xx_xxx___x__x__(__x_x___xxx____xxx_x_xx_,
                            new ___xxx__xx_x____x_xxx_xx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, link._x__xxxx___xxx___x_xx),
                            new ___xxx__xx_x____x_xxx_xx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, link._x__xxxx___xxx___x_xx + link._____x_____x_xx_x__xxx__), out ok, false);
                    else
                    {
                        // Both spans come from the one match captured before any edit; group 2 is
                        // replaced first, so its edit cannot shift a group 1 span that lies before
                        // it. Each group is written only if its value differs.
                        if (link._xx_xxx____xx_xx_x_xx_x_[2]._xxxxxxx____x_x_xx_x__ != __xxx_x_x_x_x_x_xxxx_xx)
                            __xx___x_xx_xxx___x__x__(__xxx_x_x_x_x_x_xxxx_xx,
                                new ___xxx__xx_x____x_xxx_xx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, link._xx_xxx____xx_xx_x_xx_x_[2].__xx__x__x____x_x______),
                                new ___xxx__xx_x____x_xxx_xx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, link._xx_xxx____xx_xx_x_xx_x_[2].__xx__x__x____x_x______
                                + link._xx_xxx____xx_xx_x_xx_x_[2]._x_xx_x___x_xx__x_____xx), out ok, false);
                        if (link._xx_xxx____xx_xx_x_xx_x_[1]._xxxxxxx____x_x_xx_x__ != __x_x___xxx____xxx_x_xx_)
                            __xx___x_xx_xxx___x__x__(__x_x___xxx____xxx_x_xx_,
                                new ___xxx__xx_x____x_xxx_xx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, link._xx_xxx____xx_xx_x_xx_x_[1].__xx__x__x____x_x______),
                                new ___xxx__xx_x____x_xxx_xx(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, link._xx_xxx____xx_xx_x_xx_x_[1].__xx__x__x____x_x______
                                + link._xx_xxx____xx_xx_x_xx_x_[1]._x_xx_x___x_xx__x_____xx), out ok, false);
                    }
                    _xx______xxxxx___x__xxxx(__xx_x_____xx___x_xx_x("", "PíÖ©|øÚ"));
                }
                // Once a match is found, the method returns here even when nothing differed, so
                // the intersection path below runs only when no match covered the position.
                return;
            }
            else if (__xxx_x_x_x_x_x_xxxx_xx == null)
                return;
            // The intersection loop has no break: each qualifying intersection gets its own
            // bracketed replacement.
            var phrases = _xx_x__xx_____x_x__xxx_x._____x_x__xxxx__xxxxxx_(___xxx__xx__xxxx_____x__.____x____xxxxx_xxx__xxxx, true);
            if (phrases != null)
                foreach (var phrase in phrases)
                    foreach (______x_xx_xxx__x___ solution in phrase)
                        foreach (______x_____x_x____xx__ intersection in solution._x__xxx_____x__xx__xx_())
                            if (intersection._xx__xx_xxx______xxxx_x_ <= ___xxx__xx__xxxx_____x__ && intersection._xxxxxxx_x_xxxx______xx >= ___xxx__xx__xxxx_____x__ && intersection._x_x__xxx_xxx_x_x_xx__x_ != null)
                            {
                                // setting the combination is the very possible solution
                                ___xx_x__x_xxx_xxx_x_xx(__xx_x_____xx___x_xx_x("", ""), false);
                                // The replacement spans the intersection from its start cell to
                                // its end cell; the ok result is not read.
                                __xx___x_xx_xxx___x__x__(__xxx_x_x_x_x_x_xxxx_xx, intersection._xx__xx_xxx______xxxx_x_, intersection._xxxxxxx_x_xxxx______xx, out bool ok, false);
                                _xx______xxxxx___x__xxxx(__xx_x_____xx___x_xx_x("", "^K§å\u009Cä"));
                            }
        }

        /// <summary>
        /// Decides whether text may be written over the span from the first cell to the second. It
        /// rejects the write if a single cell already has solution text, if the cells lie in
        /// different ____x____xxxxx_xxx__xxxx values, or if they resolve to phrases with different
        /// ____x_xxx_x______x___x_. It also rejects a span whose type contains either of two
        /// constants, and any span that touches an existing match.
        /// </summary>
        public bool _x_xx__x___xxx___x_xxx(___xxx__xx_x____x_xxx_xx __x__x_xxxxx_xx__xx_x__x, ___xxx__xx_x____x_xxx_xx _x_x___x_x_____x_xx_x_)
        {
            // when intersection wants to set a word, make sure the other phrase is empty
            // when filling whole phrase, make sure the words are empty
            if (__x__x_xxxxx_xx__xx_x__x == _x_x___x_x_____x_xx_x_)
            {
                // For a single-cell span, a non-null solution from the reader means the cell
                // already holds a word.
                _____x_x_x_xx_x__xx_xxx_(__x__x_xxxxx_xx__xx_x__x,
                    out string ghostSol, out string sol, out var brainCell, out var suggestedPhrase, out bool isGhost);
                if (sol != null)
                    return false;  // a word wants to write to itself
            }
            if (__x__x_xxxxx_xx__xx_x__x.____x____xxxxx_xxx__xxxx != _x_x___x_x_____x_xx_x_.____x____xxxxx_xxx__xxxx)
                return false;  // two different crosswords
            // ___xxxx_xxx_______xxx___ throws rather than returning null, so both cells must
            // resolve to some phrase for this comparison to finish.
            if (___xxxx_xxx_______xxx___(__x__x_xxxxx_xx__xx_x__x).____x_xxx_x______x___x_
                != ___xxxx_xxx_______xxx___(_x_x___x_x_____x_xx_x_).____x_xxx_x______x___x_)
                return false;   // trying to chill words
            string phraseType = _xx_xx___x__xx____x__xx.______x__x_x__xx_xx_____(__x__x_xxxxx_xx__xx_x__x, _x_x___x_x_____x_xx_x_, false);
            if (phraseType.Contains(____x_____x__xxx__x__._xx________xx_x_x___xx_x) || phraseType.Contains(____x_____x__xxx__x__._x_xxx__x_x___x_____x_x))
                return false;
            var suitable = true;
            ____x_____x__xxx__x__._xxxxx_x_xxx___(_xx_xx___x__xx____x__xx.__x_x___xxxxxxx_x__xxxxx(__x__x_xxxxx_xx__xx_x__x.____x____xxxxx_xxx__xxxx),
                delegate (CodeReplacerBase.CodeMatch phrase)
                {
                    // && binds tighter than ||, so there are three alternatives: a match covering
                    // the first position, a match covering the second, or a match lying wholly
                    // between them. Example: a match at 20 with length 3 and cells at 18 and 25
                    // fails the first two tests but meets the third.
                    if (phrase._x__xxxx___xxx___x_xx <= __x__x_xxxxx_xx__xx_x__x._x_x_xx__xxx_x___x_xx__x
                        && phrase._x__xxxx___xxx___x_xx + phrase._____x_____x_xx_x__xxx__ >= __x__x_xxxxx_xx__xx_x__x._x_x_xx__xxx_x___x_xx__x
                       || phrase._x__xxxx___xxx___x_xx <= _x_x___x_x_____x_xx_x_._x_x_xx__xxx_x___x_xx__x
                        && phrase._x__xxxx___xxx___x_xx + phrase._____x_____x_xx_x__xxx__ >= _x_x___x_x_____x_xx_x_._x_x_xx__xxx_x___x_xx__x
                        || phrase._x__xxxx___xxx___x_xx >= __x__x_xxxxx_xx__xx_x__x._x_x_xx__xxx_x___x_xx__x
                        && phrase._x__xxxx___xxx___x_xx + phrase._____x_____x_xx_x__xxx__ <= _x_x___x_x_____x_xx_x_._x_x_xx__xxx_x___x_xx__x
                        )
                        suitable = false;
                }
            );
            // The delegate never stops early; one hit is enough to make the result false.
            return suitable;
        }

        /// <summary>
        /// Writes the composed ghost and text entry over the span only when _x_xx__x___xxx___x_xxx
        /// allows it; a refusal returns silently with no feedback to the caller.
        /// </summary>
        public void __xxx__xx___xx___x____(___xxx__xx_x____x_xxx_xx _____xx_x_x_xxx______xx_, ___xxx__xx_x____x_xxx_xx ___xx_x_xxx__x___x_xx_x, string ___xx________x_xxxx_, string _xx_x_x______x___x__xx_x)
        {
            if (!_x_xx__x___xxx___x_xxx(_____xx_x_x_xxx______xx_, ___xx_x_xxx__x___x_xx_x))
                return;  // conflict
            // The inserted string joins three fixed pieces from the XOR routine around the two
            // arguments, and the replacement is made without the bracketing calls used elsewhere.
            __xx___x_xx_xxx___x__x__(__xx_x_____xx___x_xx_x("L", "/?\u0081'»\u0098") + ___xx________x_xxxx_ + __xx_x_____xx___x_xx_x("i\u0013", "âD`¬S¡") + _xx_x_x______x___x__xx_x + __xx_x_____xx___x_xx_x("6", "Ò;\t\u0008\u009B×\u00ADxlÊ"), _____xx_x_x_xxx______xx_, ___xx_x_xxx__x___x_xx_x, out bool ok, false);
        }

        /// <summary>
        /// Detaches this instance's handlers and unregisters it with _xx_x_xxx_x_x__xxx_xx_x_. For
        /// the -= lines, a new delegate for the same method and target compares equal to the one
        /// added, so removal works even though the instances differ.
        /// </summary>
        public void Dispose()
        {
            __xxx_xx__xxx_x_x__._xxxxxx_x__xxxx_xx__xxxx(new EventHandler(__x_xxxxxxxx__x__x_x_x_x));
            __xxx_xx__xxx_x_x__._xxxxxx_x__xxxx_xx__xxxx(new EventHandler(__xx_xxxx__xx_x_x__x_x_));
            _x__xx_x__x_x__xxx_x___x.__x_x__xxxx__xx_x___(new Action(_x__x__x__xx____x_x__x_));
            _xx_x_x___x_x._____x____x_xxx____xxx_x(new Action(__x__xx_x_x____xxx_x__x));
            // The same handler __x_xx___x_xx_x____xx_xx is removed from three separate events.
            _xx_xx___x__xx____x__xx._____x_____xx______x_x -= __x_xx___x_xx_x____xx_xx;
            _xx_xx___x__xx____x__xx._x________xxxxx_xx___xxx -= __x_xx___x_xx_x____xx_xx;
            _xx_xx___x__xx____x__xx._x_x_xx____x____x_xx_ -= __x_xx___x_xx_x____xx_xx;
            _xx_xx___x__xx____x__xx._x___xx_x__x__x_xx___x_ -= ____x_xxxx____x_xx__xx;
            _xx_xx___x__xx____x__xx._x__x__xxx_xx______xx_x_ -= _xx___x_xx_x_x_x_x___x_x;
            __xxx_xx__xxx_x_x__._xx__x____x______x_xx_xx -= ____xx__xx_x___xx_x____x;
            _xx_x_xxx_x_x__xxx_xx_x_._xx_x__xx_x___x__xxxxxxx.___xx_x___x_x_____xxx___(this, _xx_x__xx_____x_x__xxx_x);
        }

        /// <summary>
        /// Geometry queries are delegated to _x_x_xx_x___x_xx____x_x_; this returns its rectangle
        /// for the cell unchanged.
        /// </summary>
        public SKRect __xxxxx__x___x_x_xxx_(___xxx__xx_x____x_xxx_xx __x___xxx__x__x___xxx__)
        {
            return _x_x_xx_x___x_xx____x_x_._x_x__xx__x__xx_xx__x_x(__x___xxx__x__x___xxx__);
        }
        /// <summary>
        /// Forwards all five out values and the result point from the helper without adjusting
        /// them.
        /// </summary>
        public SKPoint __x___x__x_xx____xx_x(___xxx__xx_x____x_xxx_xx __x_x__x__x__xx_x_xxxxx_, out float _____xxx_x_xxx__xxx__x, out float __x_x__xxxx___xx_xxx_xx, out float _x___x_____x__x_xx___, out float ______xx__x___xx_____x_, out ______x_xx_xxx__x___ __x_xx_x___x____xxx__x_)
        {
            return _x_x_xx_x___x_xx____x_x_._x_x_xx__x__xxx__x__xxx_(__x_x__x__x__xx_x_xxxxx_, out _____xxx_x_xxx__xxx__x, out __x_x__xxxx___xx_xxx_xx, out _x___x_____x__x_xx___, out ______xx__x___xx_____x_, out __x_xx_x___x____xxx__x_);
        }
        /// <summary>
        /// Another rectangle query, forwarded as is.
        /// </summary>
        public SKRect __x_xx__xxxxxxx_xx_xx_(___xxx__xx_x____x_xxx_xx __x_xxx_xx_xx_xx_x__x__)
        {
            return _x_x_xx_x___x_xx____x_x_._____x_x_xxxxx_xxxx__(__x_xxx_xx_xx_xx_x__x__);
        }
        /// <summary>
        /// Maps two float coordinates and a bool to a cell through the same helper.
        /// </summary>
        public ___xxx__xx_x____x_xxx_xx __xxx_xx_xxx_xx_x_xx_xxx(float _x___x_xx___x_x_xxx__x, float ___x_x_x_xxx__x__x_xxxxx, bool _x_xx____xxxx__x___xxxx_) { return _x_x_xx_x___x_xx____x_x_._xxxx_x_xxx__x______xx__(_x___x_xx___x_x_xxx__x, ___x_x_x_xxx__x__x_xxxxx, _x_xx____xxxx__x___xxxx_); }

        /// <summary>
        /// XORs each character of text with a mask derived from key. Applying it twice with the
        /// same key restores the input. Only the first four characters of key are read, so key must
        /// have at least four.
        /// </summary>
        private static string __xx_x_____xx___x_xx_x(string text, string key)
        {
            // The four characters are summed as ints and then cast to char, so the sum wraps
            // modulo 65536.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            return new string(chars);
        }

        /// <summary>
        /// Small holder pairing a _xx___x__x___x_xxx_xx_ value with a mutable bool flag.
        /// </summary>
        private class ___xx_xx__xx_xxx___xx
        {
            /// <summary>
            /// Set only by the constructor; the setter is private to this nested class.
            /// </summary>
            internal _xx___x__x___x_xxx_xx_ _xxx___xxx_xxx__xx_x_xx
            {
                get;
                private set;
            }

            /// <summary>
            /// Readable and writable by the enclosing class and starts false.
            /// </summary>
            internal bool _______xxxx_x__xx_x_
            {
                get;
                set;
            }

            /// <summary>
            /// Stores the given value and explicitly resets the flag to false.
            /// </summary>
            internal ___xx_xx__xx_xxx___xx(_xx___x__x___x_xxx_xx_ __xx_xx_x__xx__xx_x_x_)
            {
                _xxx___xxx_xxx__xx_x_xx = __xx_xx_x__xx__xx_x_x_;
                _______xxxx_x__xx_x_ = false;
            }
        }
    }
}
