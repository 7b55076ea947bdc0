/*
 * Handles one sheet's marker, keyboard-style selection moves, line repainting and text width
 * measurement. ShowMarker and HideMarker repaint the marker rectangle through the shared helper
 * object, which the selection methods also use for document lookups and range changes.
 * JumpSelection and ExpandSelection first check that the direction is 1 or -1 and then clear the
 * current selection. ExpandSelection works only inside a single block and grows the range by one
 * character or tag run. MeasureLine adds up MeasureElement results. MeasureElement returns zero or
 * a fixed per-size width for many element kinds, and otherwise calls MeasureText, which sets up
 * the shared paint and measures with it.
 */
using System;
using System.Collections.Generic;
using System.Security;
using Ixlerio.__x___x_xx_xxxx_x_xx_x;
using Ixlerio.__x___x_xxxxxxxxx_xxx;
using Ixlerio.__x___xxxx__x_xxxxxx;
using Ixlerio.____x_x_xxxxxx___x_x;
using Ixlerio._x__x__x_x_xx_xxxx;
using SkiaSharp;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio.__xxxxxxx______xx_xx__xx;
using WelreLio.__xxxxxxx______xx_xx__xx.__xx_xxxx__xxx_x___x_xxx;
using WelreLio.__xxxxxxx______xx_xx__xx._xx_x_x_x_xx__x_xx_xxx;

namespace Ixlerio.__x___x_xx_x_x_xxxx_xxx_;

public partial class _x_x_xxxx_xxxxx_x_xxx_x_ : IIxlerioSheet, IDisposable {
    /// <summary>
    /// Every literal message or argument in this class goes through this helper together with its
    /// paired key before it is used.
    /// </summary>
    private static string __x___xxx_xx___x_x_x_x_(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    public bool IsMarkerVisible { get; private set; }

    /// <summary>
    /// The rectangle is rebuilt from the current marker position on every read. It reaches a
    /// constant half-width left and right of the point, and half of a height value above and below
    /// it.
    /// </summary>
    private SKRect MarkerBounds
        => new(
            __xx_xxxxx_x__xxxxx_x_.X - _x______xxx__xxxxxxxx__x._xxxx_____x______x__xxxx, 
            __xx_xxxxx_x__xxxxx_x_.Y - _x_xx_xxxxxx_xx__x____ / 2,
            __xx_xxxxx_x__xxxxx_x_.X + _x______xxx__xxxxxxxx__x._xxxx_____x______x__xxxx, 
            __xx_xxxxx_x__xxxxx_x_.Y + _x_xx_xxxxxx_xx__x____ / 2);

    /// <summary>
    /// The bounds are invalidated before and after the position changes, so both the old and the
    /// new marker areas repaint. Without the first call, the old marker image would stay on screen.
    /// </summary>
    public void ShowMarker(SKPoint position) {
        IsMarkerVisible = true;
        ______xxxxx___xxxx____.__xxx_x_____xxx_xxxxx___(this, MarkerBounds);
        __xx_xxxxx_x__xxxxx_x_ = position;
        ______xxxxx___xxxx____.__xxx_x_____xxx_xxxxx___(this, MarkerBounds);
    }

    /// <summary>
    /// Only the current bounds are repainted. The position is kept, so a later ShowMarker call
    /// still clears this same area first.
    /// </summary>
    public void HideMarker() {
        IsMarkerVisible = false;
        ______xxxxx___xxxx____.__xxx_x_____xxx_xxxxx___(this, MarkerBounds);
    }

    // If value is '-1' it is going to the left, if is 1 to the right
    internal void JumpSelection(int direction) {

        // direction should be '1' or '-1', nothing else
        if (direction != 1 && direction != -1) {
            // The thrown message is a decoded prefix followed by the rejected value.
            throw new Exception(
                __x___xxx_xx___x_x_x_x_(
                    "⏂㧮毪誢뱻踵ⰵ줓 枈ᰫ繻쐊㑎é", ";S0]×¿|Ñ0 \u0004") +
                $"{direction}"
            );
        }

        // Remove selection
        _xxxxx__xx_x_xxx_____x__(
            __x___xxx_xx___x_x_x_x_("6\u0014âäöýÖÈÉÑÕ¶", "¦üÊ\u0007Þ÷"), false);

        // Get boundaries
        string jumpPath = ______xxxxx___xxxx____._xx__x_x_x___xxxxxx_xx._x_x_________xx_xxx___xx(_xxxxx_______xxxxxxxx_x, 
            out ContainerBox jumpTarget, 
            direction);
        // Moves the selection to the target found in the previous step, using the returned path.
        // The trailing null and false arguments are passed as they are.
        ______xxxxx___xxxx____._xx__x_x_x___xxxxxx_xx.___xxx__x____xxx_x_x_x_(______xxxxx___xxxx____, jumpPath, 
            jumpTarget, null, null, false);

        // The call that ends the jump is the same one that ends ExpandSelection, but with a
        // different decoded argument.
        _x_xx_x_x___xx_xxx_xx_(__x___xxx_xx___x_x_x_x_("^", "÷È?Ó?ñ\t"));
    }

    // Expand selection
    // If value is '-1' it is going to add to left, if is 1 to right
    internal void ExpandSelection(int direction) {
        // direction should be '1' or '-1', nothing else
        if (direction != 1 && 
            direction != -1) {
            throw new Exception(
                __x___xxx_xx___x_x_x_x_(
                    "ᜮ솑禝崬㙴噮碙蹵飈㘂鈱橰폌ݿ飾ᵶ梌ۿ䷾", "èáGÍøbÈ¨mþ\u009DÚ Äü") +
                $"{direction}"
            );
        }

        // From
        int from = 
            _xxxxx_______xxxxxxxx_x.__xxx_x_xxxxx_x__x___xx_.__xxx__xxxx_xx_xxxxx_x;
        // To
        int to = 
            _xxxxx_______xxxxxxxx_x.___x____x_xx__xxx__xx__.__xxx__xxxx_xx_xxxxx_x;

        // Both ends of the current range are mapped to their block, so the expansion cannot cross
        // a block boundary.
        Guid fromBlock = _xx__x_xxxx_x_xx__x___x.
            ___x__xxx____xxx__xx___x(from);
        Guid toBlock = _xx__x_xxxx_x_xx__x___x.
            ___x__xxx____xxx__xx___x(to);

        // A selection that spans two blocks throws instead of being expanded.
        if (fromBlock != toBlock) {
            throw new Exception(
                __x___xxx_xx___x_x_x_x_(
                    "ÜÇÃÚÔ¶é½¸¨\u0080Ì\u0084\u0092gg0d{IIPN('!v4\n\u0008\u001E\u000CäâýµñÖÆÅÑÏª¨ô¨\u0087\u008A\u0084\u009E\u0091h~",
                    "dÒÜ\u008B¯kR"));
        }

        // The helper adjusts the end index before the block limits are read. The boundary test and
        // the loop below both use this adjusted value.
        to = ______xxxxx___xxxx____._x_xx_x___x_xx__x_xxx___(to);

        ___xx_____xxx___xxx blockStart;
        ___xx_____xxx___xxx blockEnd;

        _xx__x_xxxx_x_xx__x___x
            .__x___xxx_xx__xxx_x_x__x(fromBlock, false,
                out blockStart,
                out blockEnd);

        // When the selection already touches the block edge in the requested direction, the method
        // returns before the selection is cleared. For example, with from equal to the block start
        // and direction -1, nothing changes.
        if (direction == -1) {
            if (from <= blockStart.__xxx__xxxx_xx_xxxxx_x) {
                return;
            }
        }
        else if (direction == 1) {
            if (to >= blockEnd.__xxx__xxxx_xx_xxxxx_x) {
                return;
            }
        }

        _xxxxx__xx_x_xxx_____x__(
            __x___xxx_xx___x_x_x_x_("", "fÁtµ×\u001Cl"), false);

        // The range is inclusive, and the per-index call runs only on indexes that pass the check.
        for (int index = from; index <= to; index++)
        {
            if (______xxxxx___xxxx____._xx_xx_xx__xxx_x_x__x__x(index))
            {
                ______xxxxx___xxxx____.__x_xxxxx__x__x__xx_(index, false);
            }
        }

        // Sets the range from the element found at from to the element found at to.
        ______xxxxx___xxxx____._xxxx___xxxxx____xx_x__x(
            _xx__x_xxxx_x_xx__x___x._x___x_x_xxxx_x________x(from),
            _xx__x_xxxx_x_xx__x___x.__xxx_xx__xxx___xx__(to),
            false
        );

        int newIndex;
        int anchorIndex;
        ___xx_____xxx___xxx newElement;
        string newText;
        ___xx_____xxx___xxx anchorElement;

        // Add one before
        if (direction == -1)
        {
            // Expanding left adds the index before the range and anchors on the far end. For
            // example, a range from 5 to 8 gives newIndex 4 and anchorIndex 8. Expanding right
            // gives newIndex 9 and anchorIndex 5.
            newIndex = from - 1;
            anchorIndex = to;

            newElement = _xx__x_xxxx_x_xx__x___x._x___x_x_xxxx_x________x(newIndex);
        }
        // Add one after
        else
        {
            newIndex = to + 1;
            anchorIndex = from;

            // For a rightward step, the element is looked up at newIndex - 1 with the end-side
            // lookup, not at newIndex itself.
            newElement = _xx__x_xxxx_x_xx__x___x.__xxx_xx__xxx___xx__
                (newIndex - 1);
        }

        // Add highlight to new character if it is a normal one
        if (______xxxxx___xxxx____._xx_xx_xx__xxx_x_x__x__x(newIndex)) 
        {
            ______xxxxx___xxxx____.__x_xxxxx__x__x__xx_(newIndex, false);
        }
        // Add highlight to new character if it is a tag
        else if(______xxxxx___xxxx____._xx_xx_xxxx_x__xx__xx_(newIndex, false))
        {
            // When the new index is a tag, the loop walks backwards toward the block start and
            // processes each index that passes the check. It stops after the first index that is
            // not a tag, so that index is still processed. For example, with tags at 7 and 6 and a
            // normal character at 5, indexes 6 and 5 are handled.
            for (int tagIndex = newIndex - 1; 
                tagIndex >= blockStart.__xxx__xxxx_xx_xxxxx_x; tagIndex--)
            {
                if (______xxxxx___xxxx____._xx_xx_xx__xxx_x_x__x__x(tagIndex))
                {
                    ______xxxxx___xxxx____.__x_xxxxx__x__x__xx_(tagIndex, 
                        false);
                }

                if(!______xxxxx___xxxx____._xx_xx_xxxx_x__xx__xx_(tagIndex, 
                    false))
                {
                    break;
                }
            }
        }

        // The text at the new index decides how far the element below is adjusted, which is its
        // length plus one.
        newText = _xx__x_xxxx_x_xx__x___x._x_x_xxxxx___x_____x__x(newIndex);

        _xx__x_xxxx_x_xx__x___x._xxx_xx_xxxx___x___xx___(
            newElement,
            newText.Length + 1,
            ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_,
            ___xx_xxx___x_x_x___x,
            out _
        );

        // When the anchor is not the block end, the anchor element is found at anchorIndex and the
        // new text goes before a decoded suffix. At the block end, the element before the anchor
        // is used instead, a decoded prefix goes before the text, and the range start is reset to
        // that element.
        if (anchorIndex != blockEnd.__xxx__xxxx_xx_xxxxx_x)
        {
            anchorElement = _xx__x_xxxx_x_xx__x___x._x___x_x_xxxx_x________x(anchorIndex);
            _xx__x_xxxx_x_xx__x___x._x_________xx_x__xxxx__x(
                anchorElement,
                newText + __x___xxx_xx___x_x_x_x_("Ø", "\u000Ez|ÍÊ\u0097\u00ADH\\M{L«y±Æ="),
                ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_,
                _xxxxx_______xxxxxxxx_x,
                out _,
                out _,
                false,
                false);
        }
        else
        {
            anchorElement = _xx__x_xxxx_x_xx__x___x.__xxx_xx__xxx___xx__(anchorIndex - 1);
            _xx__x_xxxx_x_xx__x___x._x_________xx_x__xxxx__x(
                anchorElement,
                __x___xxx_xx___x_x_x_x_(".", "") + newText,
                ___x_xxx_____x_x__xxx_x_._x_x___xxx_xxx__xx__xxx_,
                _xxxxx_______xxxxxxxx_x,
                out _,
                out _,
                false,
                false);
            ______xxxxx___xxxx____._xxxx___xxxxx____xx_x__x(
                ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.__xxx_x_xxxxx_x__x___xx_,
                anchorElement,
                false);
        }

        // After a rightward step, the range end is recomputed from the anchor element, offset by
        // the new text length plus one.
        if (direction == 1)
        {
            ______xxxxx___xxxx____._xxxx___xxxxx____xx_x__x(
                _xx__x_xxxx_x_xx__x___x._xx_xxx___xx__xxxx_x_x__(anchorElement, newText.Length + 1, false),
                ______xxxxx___xxxx____._x__xx__x_xxx_x__x____xx.___x____x_xx__xxx__xx__,
                false
            );
        }

        ______xxxxx___xxxx____.__x__x__x_xxx_xxxx_x_x_();
        _x_xx_x_x___xx_xxx_xx_(__x___xxx_xx___x_x_x_x_("CzjFfXVZ5", ""));
    }

    /// <summary>
    /// Both bounds are inclusive. Each line is repainted on its own, without extending to the
    /// bottom and with no extra height. When firstLine is greater than lastLine, nothing is
    /// repainted.
    /// </summary>
    internal void InvalidateLines(int firstLine, int lastLine) {
        for (int line = firstLine; line <= lastLine; line++) 
        {
            InvalidateLine(line, false, 0);
        }
    }

    internal void InvalidateLine(int line, bool toBottom, float extraHeight = 0) 
    {    
        // When this flag is false, no line is repainted at all.
        if (!____x____x_x__xxxxx_x__) { 
            return;
        }

        if(line >= _xx__x_xxxx_x_xx__x___x._x_x_x__x__xx_x_xxx_x___) 
        {
            line = _xx__x_xxxx_x_xx__x___x._x_x_x__x__xx_x_xxx_x___ - 1;
        }

        float lineTop = _xxx__x_xx___x_x_xxx_.__xxxxxxxx__x__xxxx_xx_x(line);
        
        // The bottom is either a fixed limit plus the extra height, or the line top plus the line
        // height plus another height value plus the extra height.
        float bottom = toBottom? 
            ____x_x_x__x___x___x__x_ + extraHeight: 
            lineTop + _xxx__x_xx___x_x_xxx_.___xxx___x_xxxx_xx___x__(line) 
            + _x_xx_xxxxxx_xx__x____ + extraHeight;

        // The same vertical offset is added to both top and bottom. The horizontal extent starts
        // at a left offset and spans a width value.
        ___x_xxxxx__x_____x___x(new SKRect
            (
                __xxx_xxx___x___xxx_x_xx,
                lineTop + __x_x_x_xxxxxxxx_x___xx_,
                _x_xxxx_xx__xx__x____x_x + __xxx_xxx___x___xxx_x_xx,
                bottom + __x_x_x_xxxxxxxx_x___xx_
            )   
        );
    }

    internal float MeasureLine(__xxxxx___xx_x_x___x_xx line, int lineIndex)
    {
        float width = 0;

        // Each element is measured whole, because a count of -1 means the full text.
        foreach (_x__xxxxx_xxxxxx_xxx_x_ element in line._xx_x_x_____xxx_x____x_())
        {
            float elementWidth = MeasureElement(element, line, -1);
            width += elementWidth;
        }

        return width;
    }

    internal float MeasureElement(
            _x__xxxxx_xxxxxx_xxx_x_ element, 
            __xxxxx___xx_x_x___x_xx line,
            int characterCount = -1) 
    {
        // Ignore
        if (element._xx_xx___xxxxx__xx_xx__.Length == 0) { return 0; }
        // Empty element text or a zero count both give zero width before any other check is made.
        if (characterCount == 0) { return 0; }

        // Special
        if (element._xxxxx___x________xx___) {
            // Selection
            if (__xx_x_xx_xx_x_xxxxxx_x || element.__x____x_xx_xx___x_x_) { 
                // Special elements take no width when either the sheet-level flag or the element's
                // own flag is set.
                return 0;
            }
        }

        // Type specific
        if (element.____x_xxxxx___x_xx______) { 
            return 0;
        }
        
        if (element._xx___xxx__x__x__xxx___x) {
            return 0;
        }
        
        if (element._xxx___x_xx___xx__xxx_) { 
            return 0; 
        }

        if (element._xx_xxx____xx____xxx_xxx) { 
            return 0;
        }

        if (element.___x_xx___x_x_xxxxxxxx_x) { 
            return 0;
        }

        // For this element kind, a requested partial count is ignored and the whole text is
        // measured.
        if (element._____xx___xxxx_xxxx_xxx) {
            characterCount = -1;
        }

        // A count longer than the text is logged and then clamped. For example, a count of 12 on
        // text of length 5 is logged, and 5 is used.
        if (characterCount > element._xx_xx___xxxxx__xx_xx__.Length) {
            __x__xxx__xxxxx_xx_xxxxx._xx_x___xx__xxx____x(
                _x____xx__x_xx_xx_xx___xx.__xxx__xxx_xx______xx__(
                    __x___xxx_xx___x_x_x_x_("fK5)-4(\u0006+\u0005X", "R\u00ADlÅ¸Ê\u0014T\u0093^\\") +
                    $"{characterCount}" +
                    __x___xxx_xx___x_x_x_x_("", "") +
                    $"{element._xx_xx___xxxxx__xx_xx__.Length}" +
                    __x___xxx_xx___x_x_x_x_("/prV\u000B", "%\u00AD\u0018$Ò{~ë¼\u000BÁ\u0099") +
                    element._xx_xx___xxxxx__xx_xx__,
                    Array.Empty<object>()),
                935);
            characterCount = element._xx_xx___xxxxx__xx_xx__.Length;
        }

        if (element.__x_x_xx_________xx_xx__) {
            // The embedded width comes from a size worked out from the line, its optional column
            // width and the element's size.
            _x_xx__xxxx_xxx_x_xx___x embedded = element._xxxxx_x_xx__x__x_xxxx_x;
            int? columnWidth = line._x_xxx_x_xx_x__x__xxx_;

            int size = embedded.__x_x_x_xx_x__x____x_x_x(
                line._xxx_xx_x_xx_x_xxx____,
                columnWidth,
                element.__x__x_x_x_x_xx_x_xxx__);

            return element._xxxxx_x_xx__x__x_xxxx_x._xx_____x___x_xx_x_xx(size);
        }

        // This kind and the one further down are measured as the element size times a fixed
        // factor, without looking at the text.
        if (element._xxx__x_xxxxxx_x_x_x_xxx) {
            return 
                element.__x__x_x_x_x_xx_x_xxx__ * 
                _x______xxx__xxxxxxxx__x._x__xxx______xxxx_xxx__x;
        }

        if (element.___________xxxx__x___x) { 
            return 0;
        }

        if (element.__xxx___xxx_x____x_x___ || 
            element._x____xx____x__xx__xxx_x) { 
            return 0;
        }

        if (element._x_xxx_x_x_x___x_xxxx) {
            return 
                element.__x__x_x_x_x_xx_x_xxx__ * 
                _x______xxx__xxxxxxxx__x._______xx__xxxxxxxx__x_x;
        }

        string cacheKey = 
            element._xxxxx__xxxx_x__xxx_x_x;

        float width;

        // The cache is read only when the whole element is measured and the cache holder exists.
        // Partial widths are always computed again.
        if (characterCount == -1 && 
            _xxx__x_xx___x_x_xxx_ != null &&
            _xxx__x_xx___x_x_xxx_._x_____xx___x_x____xxxx_
                ._____xx__xxxxxxxxx_xx(cacheKey, out width)) 
        {
            return width;
        }

        bool usedFallbackFont = false;

        // Normal text
        if (element._x_x_x_____x_x_xx__xxxx_) {
            // Each character gets the same width here: a sheet value times the character count
            // times a constant. For example, 3 characters use a width three times that of 1.
            int count = 
                characterCount == -1 ? 
                element._xx_xx___xxxxx__xx_xx__.Length : 
                characterCount;

            width = 
                _x_xx_xxxxxxx_xx____x_x *
                count *
                _x______xxx__xxxxxxxx__x._x_x_xx_xx___x_x_xx_xxxx;

        }
        
        // Space
        else if (element.____x_xx_xx_x_x_xxx___x_) {
            int count =
                characterCount == -1 ? 
                element._xx_xx___xxxxx__xx_xx__.Length : 
                characterCount;

            // Spaces use the element's own width value in place of the sheet-wide one.
            width =
                element._x__x_xxx____xxx__x_ *
                count *
                _x______xxx__xxxxxxxx__x._xx_x_xxxxxx_xxxx__x___x;
        }
        
        else {
            string text = element._xx_xx___xxxxx__xx_xx__;
            
            // A partial measurement takes a prefix of the text before the helper transform. The
            // sheet's width limit is passed on, so MeasureText may cut the text short.
            width = (
                MeasureText(
                    characterCount == -1 ?

                    ___xx_xx__xxx____xx_x_x
                        .____xxxxx_x_________xxx_(text) :

                    ___xx_xx__xxx____xx_x_x
                        .____xxxxx_x_________xxx_(
                            text.Substring(0, characterCount)),
                    
                    element, 
                    
                    out usedFallbackFont,
                    _x_x_x_xxxx__x_xx_xxx_x) 
            );

            float padding = 
                element._xxxxx_xx_x__xxxxxx_x_x_ * 2;

            // A full element counts padding on both sides, and a partial prefix counts it on one
            // side only. For example, a padding value of 3 adds 6 to the full width and 3 to a
            // prefix.
            if (characterCount >= 0 && 
                characterCount < text.Length
            ) {
                padding /= 2;
            }

            // For this kind, the helper adjusts the measured width using the rounded element size,
            // and then the padding is added.
            if (element._____xx___xxxx_xxxx_xxx) {
                width = 
                    ____xxx__xxxx__x_xxx___x.__x_x__x___xxx_____x_x__(width, 
                        (int)Math.Round(element.__x__x_x_x_x_xx_x_xxx__));
            }

            width = width + padding;
        }

        // If measuring the whole element, keep the width
        if (characterCount == -1 && !usedFallbackFont)
        {
            // A width measured with a fallback font is never cached, so it is measured again on
            // each call.
            _xxx__x_xx___x_x_xxx_?._x_____xx___x_x____xxxx_._x_x_____xxxx__xx__xxx(cacheKey, width);
        }

        return width;
    }

    /// <summary>
    /// Removal ranges are found first and blanked to spaces, so the highlight pass cannot match
    /// inside them. The characters that remain each become a one-character unit, or a two-character
    /// unit for a surrogate pair. The list is sorted by start index before it is returned.
    /// </summary>
    public static List<__x__x__x_xxxxx_xxxx___> GetCharacterElements(string text) {
        List<__x__x__x_xxxxx_xxxx___> elements = new List<__x__x__x_xxxxx_xxxx___>();

        char[] characters = text.ToCharArray();
        bool[] consumed = new bool[characters.Length];

        ____xxxxx_xxxx_________x.___x___xxx_x_xx___x(text, (start, length) =>
            {
                // Add
                elements.Add(new __x__x__x_xxxxx_xxxx___
                {
                    __x___x__x_x_x____xxx___ = ____xxx_x_xx_x___xx_.Remove,
                    __xxxx___x_xxxx_x_xxx_x = start,
                    __x_xx_xx_____xxx___x__ = length
                });

                // Marking these characters as consumed keeps the final loop from adding them again
                // as plain characters.
                for (int removeIndex = start; removeIndex < start + length; removeIndex++)
                {
                    characters[removeIndex] = ' ';
                    consumed[removeIndex] = true;
                }
            }
        );

        // The text is rebuilt so that the highlight scan and the surrogate test both see the
        // blanked characters.
        text = new string(characters);

        ____xxxxx_xxxx_________x.____x__xx____xx_xxxx___x(text, (start, length) =>
            {
                // Add
                elements.Add(new __x__x__x_xxxxx_xxxx___
                {
                    __x___x__x_x_x____xxx___ = ____xxx_x_xx_x___xx_.Highlight,
                    __xxxx___x_xxxx_x_xxx_x = start,
                    __x_xx_xx_____xxx___x__ = length
                });

                for (int hightlightIndex = start; hightlightIndex < start + length; hightlightIndex++)
                {
                    characters[hightlightIndex] = ' ';
                    consumed[hightlightIndex] = true;
                }
            }
        );

        int i = 0;
        while (i < characters.Length) {
            // If it is removing an element
            if (consumed[i]) { 
                i++;
                continue;
            }

            // If it is a surrogate pair
            if (i + 1 < characters.Length && !consumed[i + 1]) { 
                if (Char.IsSurrogatePair(text, i)) {
                    elements.Add(new __x__x__x_xxxxx_xxxx___
                    {
                        __x___x__x_x_x____xxx___ = ____xxx_x_xx_x___xx_.Nothing,
                        __xxxx___x_xxxx_x_xxx_x = i,
                        __x_xx_xx_____xxx___x__ = 2
                    });
                    i += 2;
                    continue;
                }
            }

            // Default char
            elements.Add(new __x__x__x_xxxxx_xxxx___
            {
                __x___x__x_x_x____xxx___ = ____xxx_x_xx_x___xx_.Nothing,
                __xxxx___x_xxxx_x_xxx_x = i,
                __x_xx_xx_____xxx___x__ = 1
            });
            i++;
        }

        elements.Sort((first, second) =>
            {
                // The comparison subtracts start indexes, which are non-negative here, so the
                // order is ascending.
                return first.__xxxx___x_xxxx_x_xxx_x - second.__xxxx___x_xxxx_x_xxx_x;
            }
        );

        return elements;
    }

    /// <summary>
    /// The shared paint is changed on each call, setting typeface, fake bold, skew and size from
    /// the element. Callers should not rely on settings left by an earlier call.
    /// </summary>
    public float MeasureText(string text, _x__xxxxx_xxxxxx_xxx_x_ element, out bool usedFallbackFont, int maxWidth = -1)
    {
        _xx_x____xxxxx__xxxxx_x.Typeface = Ixlerio._x__x__x_x_xx_xxxx._xx_x_xx___xxxx__x___xx_.__xxx___x_xxxxxx_____
            .___x__xxxxxxx_x_x_x_xx_x(element, 
                __xxx_x_____x___x_x_xxx_, 
                out usedFallbackFont, 
                out bool bold, 
                out bool italic);

        _xx_x____xxxxx__xxxxx_x.FakeBoldText = bold;
        _xx_x____xxxxx__xxxxx_x.TextSkewX = italic ? 
            _x______xxx__xxxxxxxx__x.____xx___x____xx_xx_xxxx : 0;

        _xx_x____xxxxx__xxxxx_x.TextSize = element.__x__x_x_x_x_xx_x_xxx__;

        if (maxWidth > 0)
        {
            // The character limit treats each character as 0.4 times the x-height of the current
            // font. For example, a maxWidth of 200 with an x-height of 10 keeps at most 50
            // characters.
            int maxLength = (int)(maxWidth / (_xx_x____xxxxx__xxxxx_x.FontMetrics.XHeight * 0.4f));
            
            if (text.Length > maxLength)
            {
                text = text.Remove(maxLength);
            }
        }

        float width;

        // The flag chooses between the helper's measurement and the paint's own MeasureText.
        if (___x_xxx__x__x_xx_x___x._x_xxxxx_x_x__xxx_xxxx)
        {
            width = __x_xxxxxxxx_xx_xx___x_x._xx___x__x__xxxx_x_xxx_(_xx_x____xxxxx__xxxxx_x, text);
        }
        else
        {
            width = _xx_x____xxxxx__xxxxx_x.MeasureText(text);
        }

        if (element._xx__xxxx_xx_xx_x_xxxx_ != 0)
        {
            // Extra spacing is the size times the number of character units times the element
            // factor. A surrogate pair counts once. For example, a size of 12, the text "ab" and a
            // factor of 0.1 add 2.4.
            width += element.__x__x_x_x_x_xx_x_xxx__ * GetCharacterElements(text).Count * element._xx__xxxx_xx_xx_x_xxxx_;
        }

        return width;
    }
}
