/*
 * Provides three operations on a partial class: one narrows a range so its ends skip unwanted
 * characters, one builds an attribute string from an optional colour, and one builds a single
 * string from a run of slots. The slot builder fetches and transforms each slot's text, can apply
 * caller replacements and wrap matching words, then adds separators, alignment and script markup
 * around the text. When its tracker returns a node for a slot, the builder passes that node to
 * another method and moves the loop past the node's slots. The narrowing method only reads its
 * input and returns either that same object or a new one.
 */
using Ixlerio._xxxx______x_xxxx_x_xxx;
using WelreLio;
using WelreLio._xx_xxxx_xxx__x__xx____x;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.Text;
using WelreLio.__x__xx____x_xx__xxx__xx;
using static Ixlerio._xxxx______x_xxxx_x_xxx.___xx_xxx_x_xxxxxxx_x_x_;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public partial class ___x_xx_xxx_x_x_x___x_x_
    {
        /// <summary>
        /// Narrows a range so that it neither starts nor ends on an HTML tag or paragraph break character.
        /// </summary>
        /// <param name="origInfo">e.g. original doc</param>
        /// <param name="withHtmlTags">If true, will not start or end the range on an HTML tag.</param>
        /// <param name="withParaBreak">If true, will not start or end the range on a paragraph break.</param>
        /// <returns>The narrowed range, or the original one if nothing is left.</returns>
        public __x__x_xxxx____xxx____ _x__xxxxxx_xx_x__xx_x_x_(__x__x_xxxx____xxx____ origInfo, bool withHtmlTags, bool withParaBreak)
        {
            // An empty range has nothing to narrow, so it comes back unchanged.
            if (origInfo.__x_xxxxx_xxxxx___xx_xx == origInfo._x_x_x______xx____xxxx__)
            {
                return origInfo;
            }

            // This flag decides which narrowed end goes into the result's first field: the start
            // when the range's start equals this other field, otherwise the end.
            bool forwardsAtLimits = origInfo.__x_xxxxx_xxxxx___xx_xx == origInfo.____xxxxxx____x__x__xx_;
            // When these two fields differ, both narrowed ends are kept; otherwise the range
            // collapses to a single position at the end not chosen by forwardsAtLimits.
            bool doingCtxtBoth = origInfo._x_xxxxx_x____xx__x__x_x != origInfo._x_x_xxx_x___xxx_x_xx_x_;

            __x_____xx____x_x____x_ startPos = origInfo.__x_xxxxx_xxxxx___xx_xx;
            __x_____xx____x_x____x_ endPos = origInfo._x_x_x______xx____xxxx__;
            // The stepping and character indexing below need real positions, so a sentinel at
            // either end returns the input as it is.
            if (startPos == __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_ || endPos == __x_____xx____x_x____x_.____x____xxxxxxx__xx__x_)
            {
                return origInfo;
            }

            // Steps forward one position at a time and stops at the first offset that lies inside
            // its slot's text and whose character is not excluded; an offset equal to the text
            // length has no character there, so stepping continues. With both flags false the loop
            // stops at the first in-bounds offset.
            for (; startPos < endPos; startPos = _x____xxxx__xx_xx_xx_x_x(startPos, 1, true))
            {
                string text = _xx__xx________x______(startPos.___x__x_x_xx____x_x_x_x_);
                if (startPos.________xxx_x__x___xx__x < text.Length
                    && (!withHtmlTags || !WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___.____x___xxx__xx(text[startPos.________xxx_x__x___xx__x]))
                    && (!withParaBreak || !WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___._x_x__x__x_x__x__xx__xxx(text[startPos.________xxx_x__x___xx__x]))) break;
            }

            // Start has met end, so every position was excluded.
            if (startPos >= endPos) return origInfo;
            // The end is exclusive, so the character tested is the one before the offset; offset 0
            // has no such character in its slot, so stepping continues backwards.
            for (; endPos > startPos; endPos = _x____xxxx__xx_xx_xx_x_x(endPos, -1, true))
            {
                string text = _xx__xx________x______(endPos.___x__x_x_xx____x_x_x_x_);
                if (endPos.________xxx_x__x___xx__x > 0
                    && (!withHtmlTags || !WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___.____x___xxx__xx(text[endPos.________xxx_x__x___xx__x - 1]))
                    && (!withParaBreak || !WelreLio.__x__xx____x_xx__xxx__xx.___x_x_x_x_____x_xxx___._x_x__x__x_x__x__xx__xxx(text[endPos.________xxx_x__x___xx__x - 1]))) break;
            }

            // Trimming from both sides met in the middle, which again means nothing usable is
            // left.
            if (endPos <= startPos) return origInfo;
            startPos = _x_xxxxxx_x_xx__xxx____x(startPos,
                                      __x_xxx___xx_xxx______x_.__xxxxxx__xxxx__xx__xx_, false, false, false, false);
            endPos = _x_xxxxxx_x_xx__xxx____x(endPos,
                                      __x_xxx___xx_xxx______x_._xx___xxx___xxxxxxx_xxx, false, false, false, false);

            // A fresh object holds the narrowed positions, so the input range is never modified.
            __x____x___xxxx_x___x_xx result = new();
            result.__x______xx_xx_x___xxxx = forwardsAtLimits ? startPos : endPos;

            if (doingCtxtBoth == true)
            {
                result.___xxxx____xx___x_xx__ = startPos;
                result._xx__x___xxxx_xxxx__xx = endPos;
            }
            else
            {
                // Both fields get the same position, e.g. forwardsAtLimits true stores startPos in
                // the first field and endPos in these two.
                result.___xxxx____xx___x_xx__ = result._xx__x___xxxx_xxxx__xx = forwardsAtLimits ? endPos : startPos;
            }
            return new __x__x_xxxx____xxx____(result);
        }

        ///<summary> 
        /// If a colour is given, returns the attribute name followed by the colour.  
        /// Else returns an empty string. 
        ///</summary>
        private String ____x_____x______x_Attribute(string attributeName, SKColor? color)
        {
            // A null colour gives an empty string, so callers can concatenate the result without
            // checking it first.
            if (color.HasValue)
            {
                return attributeName + _x_____x__xxx__xxxx_x_("\u000B", "")
                    + WelreLio.__x__xx____x_xx__xxx__xx._xx_xxxx_xxx__x__xx____x.__x_xx_xx_x__xx_x_x__(color.Value)
                    + _x_____x__xxx__xxxx_x_("Á", "");
            }
            return "";
        }

        /// <summary>
        /// Builds output for slots fromSlot through toSlot inclusive; if fromSlot is greater than
        /// toSlot the loop never runs and an empty string is returned. A null replacements
        /// dictionary skips the replacement step, and the tracker is disposed when the method
        /// returns.
        /// </summary>
        public string __x_________xx____x___x_(int fromSlot, int toSlot, Dictionary<string, string> replacements = null)
        {
            using _x_xx____x___x__x___xx__ tracker = new(null, this);

            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Counts the numbered markers added at 254 across the whole call, so the numbering
            // runs on across slots.
            int thoughtNumber = 1;
            for (int slot = fromSlot; slot <= toSlot; slot++)
            {
                // The slot text goes through two helpers; a null result skips the slot entirely,
                // with no separators or markup.
                string text = _x_xx___xx_xxxxx__xxx_x_(_xx__xx________x______(slot), slot);
                text = __x_x__x__xx___x____x__(text);
                if (text != null)
                {
                    // A non-null node means the slot's content is written by the call at 263
                    // instead of appending attribs, and a separator goes in front of it.
                    _x__xxxx_xx_xxxxxxx_xxx node = tracker._x______xx__xxxx_x_(slot);
                    if (node != null)
                    {
                        sb.Append(__x__x_xx____xx__x__xx);
                    }
                    string attribs;
                    _x_xx_xxx_x___xx____xxx_ alignment;
                    ___x_xxx_x_xxxxx_xxxx___ scriptKind;
                    bool startsSpecial, alignmentOpened;
                    // The same predicate also decides whether attributes are parsed at 178 and
                    // whether trailing markup is added at 232.
                    if (!_______xxxx___xx_x_x_x(slot))
                    {
                        if (replacements != null)
                        {
                            // Replacements run in dictionary enumeration order, so text produced
                            // by one key can be matched by a later key.
                            foreach (KeyValuePair<string, string> kp in replacements)
                            {
                                text = text.Replace(kp.Key, kp.Value);
                            }
                        }

                        bool changed = false;
                        // The whole text is tested against the three patterns first, so splitting
                        // into words only happens when at least one matches.
                        var firstMatches = _____xx__x_x_x____x____._xxxxxxx___xx___x__xxx_.Matches(text);
                        var secondMatches = _____xx__x_x_x____x____._x____x_xx__x__xxx__xx_x.Matches(text);
                        var thirdMatches = _____xx__x_x_x____x____.______xx_xxx__x_xx_xxxx.Matches(text);
                        if (firstMatches.Count > 0 || secondMatches.Count > 0 || thirdMatches.Count > 0)
                        {
                            // Splitting on single spaces leaves empty entries for repeated spaces.
                            // Each word is cleaned by a helper before matching, and the wrap
                            // replaces that cleaned word inside the original word, keeping any
                            // characters around it.
                            String[] words = text.Split(' ');
                            for (int i = 0; i < words.Length; i++)
                            {
                                var word = ____xxxx_x_x___x__x__._x__xx_xxxxx___xx__x_xx_(words[i]);
                                var source = words[i];

                                if (_____xx__x_x_x____x____._x___xx_xx_xxxx_x_xxx_x(_____xx__x_x_x____x____._xxxxxxx___xx___x__xxx_, word))
                                {
                                    words[i] = source.Replace(word, _x_____x__xxx__xxxx_x_("t", "od#8\u0097°Æb´2Ð")
                                        + word + _x_____x__xxx__xxxx_x_("<@", "\u0095\r÷Æpn\u0084") + word + _x_____x__xxx__xxxx_x_("¾", "\u00836*³Æ:ÉÛ¸#\u0094"));
                                    changed = true;
                                }

                                if (_____xx__x_x_x____x____._x___xx_xx_xxxx_x_xxx_x(_____xx__x_x_x____x____._x____x_xx__x__xxx__xx_x, word))
                                {
                                    words[i] = source.Replace(word, _x_____x__xxx__xxxx_x_("}", "") + word + _x_____x__xxx__xxxx_x_("ó\u009DÑ¢£½¬°Ü", "") + word + _x_____x__xxx__xxxx_x_("\u009C", ""));
                                    changed = true;
                                }

                                if (_____xx__x_x_x____x____._x___xx_xx_xxxx_x_xxx_x(_____xx__x_x_x____x____.______xx_xxx__x_xx_xxxx, word))
                                {
                                    words[i] = source.Replace(word, _x_____x__xxx__xxxx_x_("E", "") + word
                                        + _x_____x__xxx__xxxx_x_("N2UMC\u000C", "$¥\u0089¿") + word
                                        + _x_____x__xxx__xxxx_x_("N", ""));
                                    changed = true;
                                }
                            }
                            // If nothing was rewrapped, the text stays as it was after
                            // replacements; otherwise each word is followed by the separator,
                            // including the last one, so the rebuilt text gains a trailing
                            // separator.
                            if (changed == true)
                            {
                                text = "";
                                foreach (string part in words)
                                    text = text + part + _x_____x__xxx__xxxx_x_(">", "óß÷R");
                            }
                        }
                    }
                    attribs = "";
                    // Without a node, attribs starts as the whole text, but slots that pass the
                    // check at 178 overwrite it there.
                    if (node == null)
                        attribs = text;

                    alignment = _x_xx_xxx_x___xx____xxx_.Default;
                    scriptKind = ___x_xxx_x_xxxxx_xxxx___._xx_x_xx_x____x_______x;
                    startsSpecial = text.StartsWith(_x_____x__xxx__xxxx_x_("", ""), StringComparison.OrdinalIgnoreCase);
                    // Text with this prefix gets an extra separator before it unless the previous
                    // slot satisfies the predicate; 276 does the same with the following slot.
                    if (startsSpecial == true && !_______xxxx___xx_x_x_x(slot - 1))
                    {
                        sb.Append(__x__x_xx____xx__x__xx);
                    }

                    alignmentOpened = false;
                    if (!_______xxxx___xx_x_x_x(slot))
                    {
                        // The helper's out value must be a suffix of text, because prefix is taken
                        // as whatever length remains in front of it. Alignment is then parsed from
                        // that suffix, then the script kind with a gap count, and attribs skips
                        // past the gap.
                        ____xxxx_x_x___x__x__.___xxx_xxx____x____xx_xx(text, out attribs);
                        string prefix = text.Substring(0, text.Length - attribs.Length);
                        alignment = ____xxxx_x_x___x__x__._xxx_xxxx____xx_xx_x___x(attribs, out attribs);
                        int gap;
                        scriptKind = ____xxxx_x_x___x__x__._x_x___xxxxx_x__x____(attribs, out gap);
                        attribs = attribs.Substring(gap);

                        if (!__xxx__x_x_xx___x(slot))
                        {
                            if (____xxxx_x_x___x__x__._x__x___xxx___xxxxx_(attribs) || ____xxxx_x_x___x__x__._x____xx_xxxxx_x__x_xx(text))
                                sb.Append(__x__x_xx____xx__x__xx);
                        }

                        // With a node, the opening is recorded in alignmentOpened so that it can
                        // be closed at 266 after the node output; without a node, a different
                        // opening is written and closed at 236.
                        if (alignment != _x_xx_xxx_x___xx____xxx_.Default)
                        {
                            if (node != null)
                            {
                                sb.Append(__x__x_xx____xx__x__xx + _x_____x__xxx__xxxx_x_("0wsW\u0008\\BD(.o~", "¿ñ\u0094Å\u009A©")
                                    + ____xxxx_x_x___x__x__.__x_x___x_xxxxx__xx___x_(alignment) + _x_____x__xxx__xxxx_x_("", "")
                                    + __x__x_xx____xx__x__xx + __x__x_xx____xx__x__xx);
                                alignmentOpened = true;
                            }
                            else
                            {
                                sb.Append(__x__x_xx____xx__x__xx + _x_____x__xxx__xxxx_x_("Ê\u008Eum}:R\\VZXyl", "Ç«_$¸E")
                                    + ____xxxx_x_x___x__x__.__xxx____xxxx____x_x____(alignment) + _x_____x__xxx__xxxx_x_("", "Á`Í\u0004¿ò9")
                                    + __x__x_xx____xx__x__xx + __x__x_xx____xx__x__xx);
                            }
                        }

                        sb.Append(prefix);
                        // Each skipped gap character is written out as one converted string, so
                        // the gap keeps its length in the output.
                        for (int i = 0; i < gap; i++)
                        {
                            sb.Append(_x_____x__xxx__xxxx_x_("Ú", ""));
                        }

                        // For these two script kinds, the first two characters of attribs are
                        // replaced by a kind-specific string; attribs must have at least two
                        // characters or Substring throws ArgumentOutOfRangeException.
                        if (scriptKind == ___x_xxx_x_xxxxx_xxxx___._xxxxxx___xxxxx__x__xxxx)
                        {
                            attribs = _x_____x__xxx__xxxx_x_("rF6T&¢", "") + attribs.Substring(2);
                        }
                        else if (scriptKind == ___x_xxx_x_xxxxx_xxxx___._x_xx__xx_xxxx_x)
                        {
                            attribs = _x_____x__xxx__xxxx_x_("\u008D\u0087õÍáã", "Jó\u007FâÕ") + attribs.Substring(2);
                        }
                        attribs = _____x_xxxx_xx____xxx_(attribs);
                    }

                    if (node == null)
                    {
                        sb.Append(attribs);
                    }

                    // Trailing markup is added only for slots that fail all three predicates,
                    // don't start with the special prefix, and fail the final text check.
                    if (!_______xxxx___xx_x_x_x(slot) && !__x_x__xxxx__x_x_x_xxxxx(slot) && !startsSpecial && !____xxxx_x_x___x__x__._x___xxx_x_xxx_xxx_x_x_(text))
                    {
                        if (alignment != _x_xx_xxx_x___xx____xxx_.Default)
                        {
                            sb.Append(__x__x_xx____xx__x__xx + __x__x_xx____xx__x__xx + _x_____x__xxx__xxxx_x_("[A\u0006\u000Câä¯", "") + __x__x_xx____xx__x__xx);
                        }
                        else
                        {
                            // With default alignment, non-empty plain-script text gets one of two
                            // endings depending on the text check, and empty text gets another
                            // ending when the slot check at 248 is true.
                            if (text.Length > 0 && !_xxxx__x___xxx_x_x__xx__(slot) && !_xxx_x____xxxx_xxxx_xx__(slot)
                                && scriptKind == ___x_xxx_x_xxxxx_xxxx___._xx_x_xx_x____x_______x)
                            {
                                if (____xxxx_x_x___x__x__._x____xx_xxxxx_x__x_xx(text))
                                    sb.Append(__x__x_xx____xx__x__xx);
                                else
                                    sb.Append(_x_____x__xxx__xxxx_x_("Ü\u0085\u009CË", "ÜJ\u0019\u00A07"));
                            }
                            if (text.Length == 0 && _xxxx__x___xxx_x_x__xx__(slot))
                            {
                                sb.Append(_x_____x__xxx__xxxx_x_("ç\u0080\u009BÎ", ",\u00873ô\u00A0ïwO\u0080"));
                            }
                        }

                        if (_xxx_x____xxxx_xxxx_xx__(slot))
                        {
                            // For example, the third slot in a call that meets this check is given
                            // the number 3.
                            sb.Append(_x_____x__xxx__xxxx_x_("@âªÿùòÃ\u0090\u0096Ó§¨´¾°\u0082Á", "") + $"{thoughtNumber}" + _x_____x__xxx__xxxx_x_("ÉÌÅ.i1", "LJûYÎÉ\u0093\u000F\u0080aÍ¨e±"));
                            thoughtNumber = thoughtNumber + 1;
                        }
                    }

                    if (node != null)
                    {
                        _x_xxxx_x___x_xx_x_xx_xx(sb, false, null, text, node, replacements, null, null, default(int?));
                        if (alignmentOpened)
                        {
                            sb.Append(__x__x_xx____xx__x__xx + _x_____x__xxx__xxxx_x_("NVäîø«", "") + __x__x_xx____xx__x__xx + __x__x_xx____xx__x__xx);
                        }
                        else
                        {
                            sb.Append(__x__x_xx____xx__x__xx);
                        }
                        // The loop's slot++ then moves one past this value, so if it is 7 the next
                        // slot processed is 8, and the slots in between are not visited on their
                        // own.
                        slot = node._____x___x_____xxxx_x_xx;
                    }
                    // Every slot that produced output ends with a separator.
                    sb.Append(__x__x_xx____xx__x__xx);

                    // This uses slot after any jump made at 272, so the next-slot check looks past
                    // the node's range.
                    if (startsSpecial == true && !_______xxxx___xx_x_x_x(slot + 1))
                    {
                        sb.Append(__x__x_xx____xx__x__xx);
                    }
                }
            }

            return sb.ToString();
        }
    }
}
