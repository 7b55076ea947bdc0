/*
 * Renders a range of stored lines, startLine to endLine inclusive, into one HTML string built in a
 * StringBuilder. Each line is either skipped, replaced by embed markup, handed whole to a block
 * renderer when the finder reports a block there, or rendered as a code line or a tagged text
 * line. Open structures are tracked across iterations through the previous-type, indent and list
 * variables, so each line's markup depends on the lines before it. Selection markers are written
 * where the selection's positions fall, and a diagnostic call is made if none were written. Output
 * that is not editable gets a final pass of string substitutions.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Ixlerio._xxxx______x_xxxx_x_xxx;
using System.Text;
using System.Web;
using WelreLio.__xxxxxx_x_x___x_xx___x;

namespace Ixlerio._xx_xxxxxxxx__xxxx___xx
{
    public partial class ___x_xx_xxx_x_x_x___x_x_
    {
        /// <summary>
        /// Returns the markup for the inclusive range; when editable is true, lines carry id
        /// attributes built from a prefix and the line index, and hidden lines are not transformed.
        /// Replacements apply only to non-code lines, and only the link and marker arguments are
        /// passed on to the span and block helpers.
        /// </summary>
        public string _xx____xxxxxxx_x_x_xx_x_(int startLine, int endLine,
            bool editable, bool renderEmbeds, __x__x_xxxx____xxx____ selection,
            Dictionary<string, string> replacements = null,
            bool skipHidden = false,
            __xx_xx__xxxx__x__xxxxx_? linkContext = null,
            string? linkBase = null,
            string? resourceBase = null,
            Func<string, bool>? linkFilter = null,
            int? markerId = null)
        {
            // Set whenever a start or end marker is written, so the check after the loop can tell
            // that the selection fell outside the rendered content.
            var selectionRendered = false;
            // Created with this instance and released by the using declaration when the method
            // returns, after the block lookups for every line are done.
            using var blockFinder =
                new _x_xx____x___x__x___xx__(null, this);
            var html = new StringBuilder();
            // The list, indent and type trackers live outside the loop because each line's markup
            // is the difference between its own state and the previous line's state.
            _x___x_xxxx__xxx_xx_? listType = null;
            _x___x_xxxx__xxx_xx_? previousListType = null;
            _x___x_xxxx__xxx_xx_ previousType = _x___x_xxxx__xxx_xx_.Unknown;
            var listLevel = 0;
            var previousListLevel = 0;
            var indent = 0;
            var previousIndent = 0;
            // Only the classifier writes this and indent, so a code line keeps the alignment and
            // indent of the last classified line, while textStart and nesting are reset to zero on
            // every iteration.
            _x_xx_xxx_x___xx____xxx_ alignment = _x_xx_xxx_x___xx____xxx_.Unknown;
            // lineIndex can be advanced inside the loop when a block is rendered, so the loop does
            // not always visit every index.
            for (var lineIndex = startLine; lineIndex <= endLine;
                 lineIndex++)
            {
                var line = _xx__xx________x______(lineIndex);

                // Hidden lines are treated this way only in non-editable output; in editable
                // output they pass through unchanged.
                if (!editable && _xxx__xx___xxx_x____xxx(line))
                    if (skipHidden)
                    {
                        // A null line takes the empty-line path below, which writes nothing when
                        // the output is not editable.
                        line = null;
                    }
                    else
                    {
                        line =
                            _x_xx___xx_xxxxx__xxx_x_(line, lineIndex);
                        // These two substitutions insert the placeholders that the final Replace
                        // chain swaps out again for non-editable output.
                        line = line.Replace(____xxxx_x_x___x__x__.___xxx_xxxx__xx____x___x,
                            ___xxx__xxx_xxxx__x_xx_x);
                        line =
                            line.Replace(_x_____x__xxx__xxxx_x_("cD", ""), _x_xx_x__xx_xx___x_x__);
                    }

                // This runs on every line, including one that was just set to null by skipHidden.
                line = __x_x__x__xx___x____x__(line);

                // Null or empty lines get only an id-carrying element when editable and are
                // otherwise dropped; the continue skips all list, indent and type tracking, so an
                // empty line does not close open lists.
                if (line == null || ____xxxx_x_x___x__x__._x___x_x_xx_x______xxx__(line))
                {
                    if (editable)
                        html.Append(_x_____x__xxx__xxxx_x_("", "¼ò\u0099cVË@H") + ______xx__x__xx_x_xxxxx +
                                    _x_____x__xxx__xxxx_x_("[\u00A0îê¨¾", "") +
                                    $"{__xxx_xx_xxxx__x__x__x_x}{lineIndex}" +
                                    _x_____x__xxx__xxxx_x_("3&#\t^DZ,w", "\u001ESÅÙöÁ\u0015"));

                    continue;
                }

                // Code status is decided by index, so replacements and embed detection never touch
                // code lines.
                var isCode = _______xxxx___xx_x_x_x(lineIndex);

                if (!isCode)
                {
                    if (renderEmbeds)
                    {
                        // A non-null result takes the place of the line's whole markup; the
                        // continue bypasses the tracking state, which stays as it was for the next
                        // line.
                        var embedHtml = _xx________x_x_xxxx_x.______x_x__xx__xxx__x_x(line);
                        if (embedHtml != null)
                        {
                            html.Append(embedHtml);
                            continue;
                        }
                    }

                    // Pairs are applied one after another in dictionary order, so text produced by
                    // one pair can be matched again by a later pair.
                    if (replacements != null)
                        foreach (var replacement in replacements)
                            line = line.Replace(replacement.Key,
                                replacement.Value);
                }

                // Default to zero for code lines, where the classifier is not called and no out
                // values are produced.
                int textStart = 0, nesting = 0;

                var block = blockFinder._x______xx__xxxx_x_(lineIndex);
                // For text lines the classifier decides the type and reports alignment, indent,
                // where the text starts and the nesting depth through out parameters.
                var lineType = isCode
                    ? _x___x_xxxx__xxx_xx_.Code
                    : ____xxxx_x_x___x__x__._xx_______xx_xx__x___x__(line,
                        __x_x__xxxx__x_x_x_xxxxx(lineIndex), out alignment,
                        out indent,
                        out textStart,
                        out nesting,
                        ___xx___x_xx_xx_x_x_x_);

                // Spans are computed for every line, but only the text-line branch below reads
                // them; block lines use their own renderer.
                var spans = ____xxxx_x_x___x__x__.___xxx_xx_xxxxx_x__xxxx_(line, lineType,
                    indent,
                    textStart, _xx_x_x_xx_xx_x__xx_, true, true, -1);

                // A block replaces normal rendering, and previousType and the list and indent
                // trackers are left unchanged across it.
                if (block != null)
                {
                    var alignmentWrapped = false;

                    // The wrapper is written for any alignment other than Default, which includes
                    // Unknown.
                    if (alignment != _x_xx_xxx_x___xx____xxx_.Default)
                    {
                        html.Append(_x_____x__xxx__xxxx_x_("", "") +
                                    ____xxxx_x_x___x__x__.__x_x___x_xxxxx__xx___x_(alignment) +
                                    _x_____x__xxx__xxxx_x_("", "b<\rü!\u009BÌ\u001F®"));
                        alignmentWrapped = true;
                    }

                    _x_xxxx_x___x_xx_x_xx_xx(html, editable,
                        selection,
                        line, block, replacements,
                        linkBase, resourceBase, markerId);

                    if (alignmentWrapped)
                        html.Append(_x_____x__xxx__xxxx_x_("¿¥õñé\u0098", ""));

                    // Jumps to the block's end index; the loop's increment then resumes on the
                    // line after the block.
                    lineIndex = block._____x___x_____xxxx_x_xx;
                }
                else
                {
                    // Opening and closing wrappers for code are written only when the type
                    // changes, so consecutive code lines share one wrapper.
                    if (previousType != lineType)
                    {
                        if (lineType == _x___x_xxxx__xxx_xx_.Code)
                            html.Append(_x_____x__xxx__xxxx_x_("x; <@\u0004\u0002\u0014\u000Fð·³èíÃÙÀÂ²»¹¹ªÇÒÏ\u009Ek\u007F0trD_@\u0007c+ 28I\t\u001E\u0016ãì¬µïÓÏÝÔÜ®¨·°ßË\u0096\u0096\u0092uh6%", ""));

                        if (previousType == _x___x_xxxx__xxx_xx_.Code)
                            html.Append(_x_____x__xxx__xxxx_x_("", "bA\u008Fîå\u0003_"));
                    }

                    if (indent != previousIndent)
                    {
                        // One closing string per level of decrease, for example indent 1 after 3
                        // writes two; the next loop writes one opening string per level of
                        // increase.
                        for (; indent < previousIndent; previousIndent--)
                            html.Append(_x_____x__xxx__xxxx_x_("", "l:4Õn%¯O²>") + __x__x_xx____xx__x__xx);

                        for (; indent > previousIndent; previousIndent++)
                            html.Append(_x_____x__xxx__xxxx_x_("", "Î<H\\ñÌúS²") + __x__x_xx____xx__x__xx);
                    }

                    // A non-null list type means the line is a list item; its nesting is used as
                    // the list level and then zeroed, so the nesting loop further down never
                    // repeats it for list items.
                    listType = __x__x_xx____x_x_x__x_x_(lineType);

                    if (listType != null)
                    {
                        listLevel = nesting;
                        nesting = 0;
                    }
                    else
                    {
                        listLevel = 0;
                    }

                    // A change of list type closes the old list, passing null for the line, and
                    // opens the new one, passing the current line.
                    if (listType != previousListType)
                    {
                        if (previousListType != null)
                            html.Append(_x_____x__xxx__xxxx_x_("\u0017\u001D", "ÀÍ]?Á¢ûrk") +
                                        _x___x_x__x____x__x___x_(previousListType.Value, null) +
                                        _x_____x__xxx__xxxx_x_("+", "ìàùM$>Ë\tÀ") + __x__x_xx____xx__x__xx);
                        if (listType != null)
                            html.Append(_x_____x__xxx__xxxx_x_("»", "@p\u0084RÄ|\u0015ÖP") +
                                        _x___x_x__x____x__x___x_(listType.Value, line) +
                                        _x_____x__xxx__xxxx_x_("\u0093", "þ¡\u0089\u0083ìy|;") + __x__x_xx____xx__x__xx);
                    }

                    // listLevel is above zero only when listType is non-null, so the opening loop
                    // can use listType.Value; the closing loop uses previousListType, which is not
                    // yet updated and was non-null when the higher level was opened.
                    if (listLevel != previousListLevel)
                    {
                        // For example, level 1 after level 3 writes two closing strings with the
                        // old list type before the new level is recorded.
                        for (; listLevel < previousListLevel; previousListLevel--)
                            html.Append(_x_____x__xxx__xxxx_x_("9#", "å¿\u008AÔ'¯") +
                                        _x___x_x__x____x__x___x_(previousListType.Value, null) +
                                        _x_____x__xxx__xxxx_x_("¾", "") + __x__x_xx____xx__x__xx);

                        for (; listLevel > previousListLevel; previousListLevel++)
                            html.Append(_x_____x__xxx__xxxx_x_("\u000F", "") +
                                        _x___x_x__x____x__x___x_(listType.Value,
                                            line) +
                                        _x_____x__xxx__xxxx_x_("U", "}Ú«gÃº¨_\u00162»") + __x__x_xx____xx__x__xx);
                    }

                    // Recorded only after both the type and level transitions have been written,
                    // since those transitions compare against the old values.
                    previousListType = listType;
                    previousListLevel = listLevel;

                    if (lineType == _x___x_xxxx__xxx_xx_.Code)
                    {
                        if (editable)
                            html.Append(_x_____x__xxx__xxxx_x_("", "") + ______xx__x__xx_x_xxxxx +
                                        _x_____x__xxx__xxxx_x_("\u0012\u0017W!qq", "\u0001Þ\u000BE³ò") +
                                        $"{__xxx_xx_xxxx__x__x__x_x}{lineIndex}" +
                                        _x_____x__xxx__xxxx_x_("SF", "\u001FÈÏ¹Ú!Æ6"));
                        html.Append(_x_____x__xxx__xxxx_x_("è«Ü", "¡3\u0016é\u000C\u009CúÍ"));

                        // The upper bound includes line.Length so a selection at the position just
                        // past the last character can still get its marker.
                        for (var column = 0; column <= line.Length; column++)
                        {
                            if (selection != null)
                            {
                                // Code lines match selection positions exactly by line and column,
                                // whereas text lines below use a range between rendered positions.
                                if (selection._x_xxxxx_x____xx__x__x_x.___x__x_x_xx____x_x_x_x_ == lineIndex &&
                                    selection._x_xxxxx_x____xx__x__x_x.________xxx_x__x___xx__x == column)
                                {
                                    html.Append(______xxxxxxxxxx_xx__xx(markerId));
                                    selectionRendered = true;
                                }

                                // The end marker is written only when the selection's flag is set,
                                // in addition to the line and column match.
                                if (selection._x____xx__x_xx__x_x_xxx &&
                                    selection.____xxxxxx____x__x__xx_.___x__x_x_xx____x_x_x_x_ == lineIndex &&
                                    selection.____xxxxxx____x__x__xx_.________xxx_x__x___xx__x == column)
                                {
                                    html.Append(_xxxx_xxx__xx__x_xxxxxxx(markerId));
                                    selectionRendered = true;
                                }
                            }

                            // The extra iteration at column line.Length only places markers and
                            // writes no character.
                            if (column < line.Length)
                                html.Append(HttpUtility.HtmlEncode(line[column]));
                        }

                        // An empty code line gets filler content, and the closing sequence below
                        // differs by one string depending on emptiness.
                        var isEmpty = line.Length == 0;
                        if (isEmpty)
                            html.Append(_x_____x__xxx__xxxx_x_("k<\u0017CM", "D;ñå±5×\u0016á"));

                        if (editable)
                        {
                            // Extra content is added only at two fixed line indexes in editable
                            // mode: two lines before the value held in the field, and index 2.
                            if (lineIndex == __x__xx_x_____xx_x_x_x__ - 2)
                                html.Append(_x_xxx___xxxxxxx___x_xx);
                            if (lineIndex == 2)
                                html.Append(__x_x________x_x_xxx__);
                        }

                        html.Append(_x_____x__xxx__xxxx_x_("¼¨þ«", "¶+ï®õÃmÜÐ"));
                        if (!isEmpty)
                            html.Append(_x_____x__xxx__xxxx_x_("m", ""));
                        if (editable)
                            html.Append(_x_____x__xxx__xxxx_x_("\u000F\u001528.8c", "q¬\u008E\u0086¡"));
                    }
                    else
                    {
                        // The helper gives the element tag and, through out parameters, an
                        // optional CSS class and an optional marker.
                        var tag = _xxx_x_xx___x__xx_xxx(lineType, out var cssClass, out var marker);
                        var classAttribute = cssClass != null
                            ? _x_____x__xxx__xxxx_x_("×\u009Djlgh\u001F\u000B", "¤ý\u0012C\nÆti2") + cssClass + _x_____x__xxx__xxxx_x_("\u0013", "6Ù½cJé]'\u0002W\"¨Õ_")
                            : "";
                        string markerHtml, alignStyle, lineIdAttribute;

                        // Only when editable and the marker equals one of two fixed values does
                        // the marker markup include a state, chosen by comparing the marker with a
                        // third value; otherwise the plain form is used, and a null marker gives
                        // no markup.
                        if ((marker == _x_____x__xxx__xxxx_x_("", "") || marker == _x_____x__xxx__xxxx_x_("kII[", "¿HÊLR")) &&
                            editable)
                        {
                            var markerState = marker == _x_____x__xxx__xxxx_x_("\u00A0´\u0086\u0086", "")
                                ? _x_____x__xxx__xxxx_x_("yfnG", "^i\u0088¼;F\u0081b")
                                : _x_____x__xxx__xxxx_x_("Ü\u00A0¤¼³", "²³M\u0007U[2etK\r");

                            markerHtml = marker != null
                                ? _x_____x__xxx__xxxx_x_("8xbxN\u0007MY]09lz", "") + marker +
                                  _x_____x__xxx__xxxx_x_(
                                      "@I\u001F\u0019\u001Déåðñ\u009C\u008AÂ×Ï¯¯½®\u008E¢\u008A\u009C\u0088ky<jESm]Y !37'N",
                                      "") + markerState +
                                  _x_____x__xxx__xxxx_x_("", "\u0087²³/")
                                : null;
                        }
                        else
                        {
                            markerHtml = marker != null
                                ? _x_____x__xxx__xxxx_x_("Eó÷ïû¼ÀÆÐËÌûï", "Ì\u0014¡öÈ\u00AD²¢£\u001E") + marker +
                                  _x_____x__xxx__xxxx_x_("ÈÓÆ<(}e}M\u0014", "tÀSbQÏ`x\u008B\u000E")
                                : null;
                        }

                        // Only Center and Right add a style; Default, Unknown and any other value
                        // add nothing.
                        if (alignment == _x_xx_xxx_x___xx____xxx_.Center)
                            alignStyle = _x_____x__xxx__xxxx_x_("#k}qxH\u0010\u0016X''$2,G", " \u0017Ýíó");
                        else if (alignment == _x_xx_xxx_x___xx____xxx_.Right)
                            alignStyle = _x_____x__xxx__xxxx_x_(">D@Z]/um$4\u0003\u0003\u0006[", "DnM\u001EµÔZ\u0092");
                        else
                            alignStyle = "";

                        lineIdAttribute = "";

                        // The id attribute uses the same prefix and line index as the empty-line
                        // and code-line ids, so each rendered line can be found by index.
                        if (editable)
                            lineIdAttribute = _x_____x__xxx__xxxx_x_("\u008BÑÕ¡´½èþ", "÷\u009A½[") + ______xx__x__xx_x_xxxxx +
                                              _x_____x__xxx__xxxx_x_("\u0094\u009D\u00AD¯ïû", "«eÎÖ¤ÏT²") +
                                              $"{__xxx_xx_xxxx__x__x__x_x}{lineIndex}" + _x_____x__xxx__xxxx_x_("3", "9\u00198\u0086");

                        var rulePrefix = "";
                        var ruleSuffix = "";
                        // Horizontal rules get wrapping markup only when editable; the character
                        // loop below writes no text for them.
                        if (editable && lineType == _x___x_xxxx__xxx_xx_.HR)
                        {
                            rulePrefix =
                                _x_____x__xxx__xxxx_x_("\u0095ÃÇß«ì°¶\u0080\u009B\u009CËßlbe{MAKFR7\"&0\u000F\tLK",
                                    "\u0098\u0091E:");
                            ruleSuffix = _x_____x__xxx__xxxx_x_("xd!)\u0001\tP", "");
                        }

                        // The opening element is assembled from the optional rule prefix, tag,
                        // style, class and id, in that order.
                        html.Append(rulePrefix + _x_____x__xxx__xxxx_x_("¿", "×»\u008F`W³0ÚÌ1\t") + tag
                                    + alignStyle + classAttribute + lineIdAttribute +
                                    _x_____x__xxx__xxxx_x_("G", "p0\u0004Ô"));
                        if (markerHtml != null)
                            html.Append(markerHtml);

                        // One string is written per nesting level; list items reach here with
                        // nesting already zero.
                        for (var level = 0; level < nesting; level++)
                            html.Append(_x_____x__xxx__xxxx_x_("\u0014\\F\\*k15\u0001\u0014\u001DH^÷ëóº¡\u009A\u0082ÇË£§î", ""));

                        // Characters are produced from the line, type and spans; each carries a
                        // source position that the span ranges are checked against.
                        var characters = _x_xx_x_xxxxxxxx___x____(line, lineType, spans, false);

                        var hasContent = false;
                        var previousPosition = -1;
                        var lastWasSpace = false;
                        // Spans are emitted per interval between the previous character's
                        // position, exclusive, and the current one, inclusive, so tags open and
                        // close at the character where their position falls.
                        for (var charIndex = 0; charIndex < characters.Count; charIndex++)
                        {
                            // Written just before the last character, only when there is more than
                            // one character.
                            if (charIndex == characters.Count - 1 && charIndex > 0)
                                html.Append(_x_____x__xxx__xxxx_x_("", "~\u00A0\u00A0\u001F^ß\u0090\u0090ñ\u000B\u00ADB)-\u0005K\r"));

                            var character = characters[charIndex];
                            var position = character.___xx__x_xxxx_xx_x_xx_x;
                            // Rules stop at the first character, so nothing from their text or
                            // spans is written.
                            if (lineType == _x___x_xxxx__xxx_xx_.HR)
                                break;

                            var spanGroups = new List<_x_xx_xxx__x_xxxx____xxx[]>();

                            // A span of either of the two kinds inside the interval splits it into
                            // two groups at that span's position, so spans before and after it are
                            // emitted in order rather than mixed.
                            _x_xx_xxx__x_xxxx____xxx? splitSpan = spans.FirstOrDefault(candidate =>
                                candidate.__x_xxxxx_x__xxxxxx___xx > previousPosition &&
                                candidate.__x_xxxxx_x__xxxxxx___xx <= position &&
                                (candidate.___xx_xxx_x___xxx___x_xx == ___________x_x_xxxxx__._xx_______x___xx_x_x_ ||
                                 candidate.___xx_xxx_x___xxx___x_xx == ___________x_x_xxxxx__.____x___x__x_x___xxxx_x));
                            if (splitSpan != null)
                            {
                                spanGroups.Add(_xxxx_x_x__x_x_x_xxxx_(spans, previousPosition,
                                    splitSpan.Value.__x_xxxxx_x__xxxxxx___xx));
                                spanGroups.Add(_xxxx_x_x__x_x_x_xxxx_(spans,
                                    splitSpan.Value.__x_xxxxx_x__xxxxxx___xx, position));
                            }
                            else
                            {
                                spanGroups.Add(_xxxx_x_x__x_x_x_xxxx_(spans, previousPosition,
                                    position));
                            }

                            foreach (var spanGroup in spanGroups)
                            {
                                // Each group is filtered again against the full interval; spans
                                // are then split into opening and closing by the span's own flag.
                                var groupSpans = _xxxx_x_x__x_x_x_xxxx_(spanGroup,
                                    previousPosition, position);
                                var openingSpans = new List<_x_xx_xxx__x_xxxx____xxx>();
                                var closingSpans = new List<_x_xx_xxx__x_xxxx____xxx>();
                                foreach (var groupSpan in groupSpans)
                                {
                                    if (groupSpan.___x__xxx_x_x_xxx__x___x)
                                        openingSpans.Add(groupSpan);
                                    else
                                        closingSpans.Add(groupSpan);
                                }

                                // An opening and a closing span of the same kind in one interval
                                // cancel each other, so no empty tag pair is written.
                                var matchedSpans = new List<_x_xx_xxx__x_xxxx____xxx>();

                                foreach (var openingSpan in openingSpans)
                                {
                                    var closingSpan =
                                        closingSpans.FirstOrDefault(other =>
                                            other.___xx_xxx_x___xxx___x_xx ==
                                            openingSpan.___xx_xxx_x___xxx___x_xx);
                                    // With no match, FirstOrDefault yields a default value,
                                    // detected here by its kind equalling the default; the opening
                                    // span then stays unmatched.
                                    if (closingSpan.___xx_xxx_x___xxx___x_xx == default) continue;

                                    closingSpans.Remove(closingSpan);
                                    matchedSpans.Add(openingSpan);
                                }

                                // Removes the matched openings, which depends on the span type's
                                // equality comparison.
                                openingSpans.RemoveAll(item => matchedSpans.Contains(item));

                                // Closings are written before openings, so a tag ending at this
                                // position is closed before a new one starts.
                                foreach (var closingSpan in closingSpans)
                                    html.Append(__xx__xxxxxxxxxxx__x_xx(closingSpan, null,
                                        lineIndex, linkContext,
                                        linkBase, resourceBase, linkFilter));

                                // For one span kind, the matching end span is looked up across all
                                // of the line's spans and passed along when the opening is
                                // rendered.
                                foreach (var openingSpan in openingSpans)
                                {
                                    _x_xx_xxx__x_xxxx____xxx? linkEnd = null;
                                    if (openingSpan.___xx_xxx_x___xxx___x_xx ==
                                        ___________x_x_xxxxx__._xxxx_x_x____x_xx_xx__x_)
                                        linkEnd = __x_x__xxxx_xx___x__x_xx(openingSpan, spans);
                                    html.Append(__xx__xxxxxxxxxxx__x_xx(openingSpan, linkEnd, lineIndex, linkContext,
                                        linkBase, resourceBase, linkFilter));

                                    // Opening a span of this kind counts as content, so the
                                    // empty-line filler is not added even if no visible character
                                    // follows.
                                    if (openingSpan.___xx_xxx_x___xxx___x_xx ==
                                        ___________x_x_xxxxx__._xx_______x___xx_x_x_)
                                        hasContent = true;
                                }
                            }

                            // Text lines place markers when the selection column lies in the
                            // interval just handled, after the spans for that interval.
                            if (selection != null)
                            {
                                if (selection._x_xxxxx_x____xx__x__x_x.___x__x_x_xx____x_x_x_x_ == lineIndex &&
                                    selection._x_xxxxx_x____xx__x__x_x.________xxx_x__x___xx__x >
                                    previousPosition &&
                                    selection._x_xxxxx_x____xx__x__x_x.________xxx_x__x___xx__x <=
                                    position)
                                {
                                    html.Append(______xxxxxxxxxx_xx__xx(markerId));
                                    selectionRendered = true;
                                }

                                if (selection._x____xx__x_xx__x_x_xxx &&
                                    selection.____xxxxxx____x__x__xx_.___x__x_x_xx____x_x_x_x_ ==
                                    lineIndex &&
                                    selection.____xxxxxx____x__x__xx_.________xxx_x__x___xx__x >
                                    previousPosition &&
                                    selection.____xxxxxx____x__x__xx_.________xxx_x__x___xx__x <=
                                    position)
                                {
                                    html.Append(_xxxx_xxx__xx__x_xxxxxxx(markerId));
                                    selectionRendered = true;
                                }
                            }

                            // Advanced after spans and markers so the next interval begins just
                            // past this position.
                            previousPosition = position;

                            // A null character ends the output after its position's spans and
                            // markers are written, which lets spans ending at the line's end be
                            // closed.
                            if (character.________xxxx_x___x___ == '\0') break;

                            // The first space, a space in the second-to-last slot, or a space
                            // right after an emitted plain space is written as a fixed string, and
                            // the flag is reset; for "a   b" the spaces come out plain, fixed,
                            // plain.
                            if (character.________xxxx_x___x___ == ' ')
                            {
                                if ((charIndex == 0 || charIndex == characters.Count - 2) | lastWasSpace)
                                {
                                    html.Append(_x_____x__xxx__xxxx_x_("J\u001D\u0018òø´", "\u0017u/°9\u008C¥X*"));
                                    lastWasSpace = false;
                                }
                                else
                                {
                                    html.Append(' ');
                                    lastWasSpace = true;
                                }
                            }
                            else
                            {
                                // Characters inside a span of this kind are written raw without
                                // HTML encoding; all others are encoded, with a fixed prefix
                                // before the first character.
                                if (____xxxx_x_x___x__x__.__xx__x___xxxx__x_xxxxx_(___________x_x_xxxxx__.__xx_x__xxxx_xxx___xx_x_,
                                        character.___xx__x_xxxx_xx_x_xx_x, spans))
                                    html.Append(character.________xxxx_x___x___.ToString());
                                else
                                {
                                    if (charIndex == 0)
                                        html.Append(_x_____x__xxx__xxxx_x_("", "Å¢\u001F4ú¤ùþ\u009E="));
                                    html.Append(HttpUtility.HtmlEncode(character.________xxxx_x___x___.ToString()));
                                }

                                lastWasSpace = false;
                            }

                            hasContent = true;
                        }

                        // A non-rule line with no characters and no content-bearing span gets
                        // filler so the element is not empty.
                        if (!hasContent && lineType != _x___x_xxxx__xxx_xx_.HR)
                            html.Append(_x_____x__xxx__xxxx_x_("?hc7!", ""));

                        // The closing tag reuses the same tag value as the opening, followed by
                        // the rule suffix, which is empty unless the editable rule case applied.
                        html.Append(_x_____x__xxx__xxxx_x_("Ç,", "æ]Óãjnd,ðâ") + tag + _x_____x__xxx__xxxx_x_("í", "") +
                                    ruleSuffix);

                        html.Append(__x__x_xx____xx__x__xx);
                    }

                    // Updated only for lines rendered here; empty, embed and block lines leave the
                    // previous type unchanged.
                    previousType = lineType;
                }
            }

            // Closes a code wrapper still open when the range ends on a code line.
            if (previousType == _x___x_xxxx__xxx_xx_.Code) html.Append(_x_____x__xxx__xxxx_x_("", "25OÒ¼á\"x£\u0003Í"));

            // A selection that produced no marker triggers a call with a formatted message
            // containing the selection and the number 3075.
            if (selection != null && !selectionRendered)
                __xx___x_x_xxxxx_xx__x_._x___xxx__xxxxxxx____xx_(
                    WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                        $"{_x_____x__xxx__xxxx_x_("³\u009Dmgw}\0SA\u0015S6>!-+F\u000E\u0001\tñæâ·", "Ô5sxjÝ")}{selection}",
                        Array.Empty<object>()),
                    3075);

            // In editable output these substitutions are skipped, so the placeholders and values
            // written above stay in place.
            if (!editable)
            {
                // Applied in sequence: text produced by the first Replace is rewritten again by
                // the third, and the last two swap out the placeholders inserted for hidden lines.
                return html.ToString()
                    .Replace(_x__x_xx___xx_xx_xx_xxx, ______x__xxxx__x__x____)
                    .Replace(_x___xxx___xx___xx__x__, ___x____x_x_x_x_x_xxx_)
                    .Replace(______x__xxxx__x__x____, _x__xx_xxxxxx__x__xxxx__)
                    .Replace(___xxx__xxx_xxxx__x_xx_x, _x_____x__xxx__xxxx_x_("ªÿÖ\u0084\u008C", "Äødt"))
                    .Replace(_x_xx_x__xx_xx___x_x__, _x_____x__xxx__xxxx_x_("9\u007Fc{O\u0008LZ\\78o{\u0014\u0006\u000CWB¿¥âèþÈ\u0093", "H4ï\u0098ü:'Ä¾¶"));
            }

            return html.ToString();
        }
    }
}
