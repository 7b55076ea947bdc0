/*
 * Turns an inclusive range of document lines into one HTML string in a single pass. Each line is
 * fetched by index and may be rewritten. It is then classified as code or as another line type. It
 * is emitted either as a whole block, as escaped code text, or as a tag whose content is built
 * from per-character entries and formatting flags. State kept across iterations (previous line
 * type, indent, list type and list level) decides which container markup is closed or opened
 * between lines, and a final Replace chain swaps placeholder fields for markup when
 * ___x_xxxx_x_x_xxx_____xx is off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;

namespace Ixlerio._x_x_xxxx______xx___x__x
{
    public partial class _x_____x__xx____x_____xx
    {
        /// <summary>
        /// Every string literal in the method reaches the output only through this helper, which
        /// hands the text and its key to EncodedStringTable.Decode and returns that result.
        /// </summary>
        private static string _x_x__x__xxx_x___x______(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        /// <summary>
        /// Renders lines __xx______x_x_x_xxxx__x through _x__x__xx_x___xx_xxxxx__ inclusive; if
        /// start exceeds end the loop never runs and only the steps after it apply.
        /// ___x_xxxx_x_x_xxx_____xx adds line-number markup and disables the placeholder handling.
        /// _xx_xxxxx__xxx_xxx____x_ lets a line be emitted whole as block HTML.
        /// _xx__x____xxx_x_x____x carries the selection. _x_xxx_xxxx_x_x_x_xxx__x blanks
        /// predicate-matched lines, and the dictionary holds text replacements. The trailing
        /// optional arguments are only passed on to the block, flag and selection-marker helpers.
        /// </summary>
        public string _x___x__x_xxx__x_x_x__xx(int __xx______x_x_x_xxxx__x, int _x__x__xx_x___xx_xxxxx__, bool ___x_xxxx_x_x_xxx_____xx, bool _xx_xxxxx__xxx_xxx____x_, _xx___x__x___x_xxx_xx_ _xx__x____xxx_x_x____x, Dictionary<string, string> ____xxxx_x___xxx_x_ = null, bool _x_xxx_xxxx_x_x_x_xxx__x = false, Ixlerio.______x__xx_xxxxx_xx_x.__x_xxxx_xx_xxxx_xx_x ____xx_x__x__x__xx_xxxx = null, string ____x__x__x_xx_xx__xx_ = null, string _x_x_x_xx___x__xxxxxxxx_ = null, Func<string, bool> ___xxxxx__x_x__x_____xxx = null, int? ____xx__x_x_xxxxx_xx___ = null)
        {
            // Set whenever either selection marker is appended; checked after the loop to detect a
            // selection that never landed in the rendered text.
            bool selectionWritten = false;

            // Disposed when the method returns; it is asked once per non-blank line whether a
            // block starts at that index.
            using var blocks = new Ixlerio.______x__xx_xxxxx_xx_x._x__xxxx_xx_xxxxx_xxxxxx(null, this);
            var retVal = new StringBuilder();

            // Each "previous" value records what the last emitted line left open, so comparing it
            // with the current line's value tells how many container elements to close or open.
            _xxxxx____x__xxxx_x__? listType = null;
            _xxxxx____x__xxxx_x__? previousListType = null;
            // Starting at Unknown means the first code line in the range always triggers the
            // code-opening markup.
            _xxxxx____x__xxxx_x__ previousLineType = _xxxxx____x__xxxx_x__.Unknown;

            int listLevel = 0;
            int previousListLevel = 0;

            int indent = 0;
            int previousIndent = 0;

            // Written only by the line classifier. Code lines skip the classifier, so they keep
            // the alignment and indent of the last non-code line, and that carried value also
            // decides whether a block starting on a code line is wrapped.
            __x______xxx_xx______ alignment = __x______xxx_xx______.Unknown;

            // index is also advanced inside the loop when a multi-line block is emitted, so the
            // lines the block covers are not rendered a second time.
            for (int index = __xx______x_x_x_xxxx__x; index <= _x__x__xx_x___xx_xxxxx__; ++index)
            {
                var line = __x_x___xxxxxxx_x__xxxxx(index);

                // Predicate-matched lines are altered only when ___x_xxxx_x_x_xxx_____xx is off:
                // they are either dropped to null, and then treated as blank, or rewritten for
                // their index.
                if (!___x_xxxx_x_x_xxx_____xx && _x___xxxx_x__x__xx____x_(line))
                {
                    if (_x_xxx_xxxx_x_x_x_xxx__x)
                    {
                        line = null;
                    }
                    else
                    {
                        line = _x_______xx_x_xx__xxxx_x(line, index);

                        // These two replacements insert the fields ___x__x__xx___x____xx__x and
                        // _x_xxxxx___xx__x_x_x_x__ as placeholders; the Replace chain at return,
                        // which runs under the same condition, turns them into final markup.
                        line = line.Replace(____x_____x__xxx__x__._xx________xx_x_x___xx_x, ___x__x__xx___x____xx__x);

                        line = line.Replace(_x_x__x__xxx_x___x______("ñö", "V\n=2AÁ=\u0007 ¯"), _x_xxxxx___xx__x_x_x_x__);
                    }
                }

                // Runs for every line, including a null one from the blanking branch, before the
                // blank test below.
                line = ______x___xx__xxx_xx__x(line);

                // Blank lines emit nothing except, with ___x_xxxx_x_x_xxx_____xx set, a marker
                // holding the index. previousLineType and the list and indent state are not
                // touched, so a blank line neither closes a code section nor ends a list.
                if (line == null || ____x_____x__xxx__x__._x__xxx__xxxx___x___xx_x(line))
                {
                    if (___x_xxxx_x_x_xxx_____xx)
                    {
                        retVal.Append(_x_x__x__xxx_x___x______("", "l@âR\u0086ËßÛ¡") + ___xx_x_x__x__x_xx_____x + _x_x__x__xxx_x___x______("çìº¾ÜÊ", "|E\"á\u0017<]À") + $"{_xx_xx__x_xxx_xxxx_x___x}{index}" + _x_x__x__xxx_x___x______("", ""));
                    }
                }
                else
                {
                    // Whether a line is code is decided by its index, not its text; code lines
                    // skip block HTML and the replacement dictionary.
                    bool isCode = __xx_xx_x_xxxx___xxx_xx_(index);

                    if (!isCode)
                    {
                        if (_xx_xxxxx__xxx_xxx____x_)
                        {
                            var blockHtml = WelreLio._x__x____xx___x__x_xx_x_.___xx___xx_xxx_x__xxx__.___x__x_xxxxxxx__xxx__xx(line);

                            // A non-null block result replaces the whole line and the loop moves
                            // on, so lineType tracking, lists and indents stay as the previous
                            // line left them.
                            if (blockHtml != null)
                            {
                                retVal.Append(blockHtml);

                                continue;
                            }
                        }

                        // Replacements run in dictionary enumeration order on the running result,
                        // so a later key can match text produced by an earlier value. An empty key
                        // makes String.Replace throw ArgumentException.
                        if (____xxxx_x___xxx_x_ != null)
                        {
                            foreach (var replacement in ____xxxx_x___xxx_x_)
                            {
                                line = line.Replace(replacement.Key, replacement.Value);
                            }
                        }
                    }

                    // Reset per line because only the classifier fills them; code lines keep 0
                    // here, while indent and alignment carry over.
                    int prefixLength = 0;
                    int nestLevel = 0;

                    var block = blocks.__x_xxxxx_____xxxxxxx(index);

                    // Classification runs before the block check because the block branch reads
                    // the alignment it produces.
                    _xxxxx____x__xxxx_x__ lineType = isCode ? _xxxxx____x__xxxx_x__.Code : ____x_____x__xxx__x__.____x__x_x__x_xxxxx____x(
                        line, _xxx_x_xxx_xxx_xxxxx__xx(index), out alignment, out indent, out prefixLength, out nestLevel, __x_x__x__x_x_____xxx__x);

                    // Each flag is later read for its position, its kind and whether it opens or
                    // closes; the list drives the inline markup of non-code lines.
                    var flags = ____x_____x__xxx__x__._xxx_x_x_x__xx___x__x__(line, lineType, indent, prefixLength, ___x_xx_x___xxxxx_______, true, true, -1);

                    if (block != null)
                    {
                        bool wrapped = false;

                        // Any alignment other than Default, including Unknown, gets the wrapper,
                        // whose text is built from the alignment value.
                        if (alignment != __x______xxx_xx______.Default)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("Âbdb;Q]I[[xk", "-m\u000EV\u0097 <") + ____x_____x__xxx__x__.__xxxx_xx_x___x____x_(alignment) + _x_x__x__xxx_x___x______("«à÷ÁØÛ\u0080§¡»û¾\u008B\u0085\u0086\u009Co|41#", "W`¸ K5\u0005\r±"));

                            wrapped = true;
                        }

                        // The helper appends the block's HTML straight into retVal and also
                        // receives the selection, but it does not set selectionWritten.
                        ____x__xxx___xxxxx__x(retVal, ___x_xxxx_x_x_xxx_____xx, _xx__x____xxx_x_x____x, line, block, ____xxxx_x___xxx_x_, ____x__x__x_xx_xx__xx_, _x_x_x_xx___x__xxxxxxxx_, ____xx__x_x_xxxxx_xx___);

                        if (wrapped)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("\u0086î¬¦\u00A0ã", "¤í½·£É\u008Dª´²£¥"));
                        }

                        // Jumps to the block's last line; the loop's ++index then resumes after
                        // it. As with block HTML, the line type, list and indent state are left
                        // unchanged.
                        index = block._x___x___xxx__xx_xxx___x;

                        continue;
                    }

                    // Only a change into or out of Code emits anything here; moving between two
                    // non-code types adds no markup at this step.
                    if (previousLineType != lineType)
                    {
                        if (lineType == _xxxxx____x__xxxx_x__.Code)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("ú½¦¾Â\u008A\u009C\u0096\u008Du06kPLDCG5>:4\u0015JQJ\u0019íý²úÌÆÝÆ\u0081á©¾¼ºË\u008F\u0098\u0094`a38lVHXW!!545XN\u0015\u001Bíûê´£", "'\u001Dý\u0084¸Bö"));
                        }

                        if (previousLineType == _xxxxx____x__xxxx_x__.Code)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("", "«nàhµ¬º5qb\u0013\u001E"));
                        }
                    }

                    // One element is closed or opened per level of difference. For example,
                    // previousIndent 3 and indent 1 close two elements and leave previousIndent at
                    // 1; the reverse opens two.
                    if (indent != previousIndent)
                    {
                        // If the new indent is smaller, close blocks
                        for (; indent < previousIndent; previousIndent--)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("", "Q<Êvê\u009Eí\rË") + _xx____x____x_xx__x_xxx_);
                        }

                        // If the new indent is larger, open blocks
                        for (; indent > previousIndent; previousIndent++)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("½êãùþÏÚÇÖ´¢î¶°\u0082\u0099\u0082Å\"ebz\u007FH[DWK#oj", "fI3\u009EN\u001B\u0003Ol\u000B^") + _xx____x____x_xx__x_xxx_);
                        }
                    }

                    // Non-list line types give null here.
                    listType = __x_x_xx___xxxxxxxxx_x_x(lineType);

                    // For list lines the nest level moves into listLevel and nestLevel becomes 0,
                    // so depth is shown by nested list elements rather than by the padding written
                    // after the opening tag.
                    if (listType.HasValue)
                    {
                        listLevel = nestLevel;
                        nestLevel = 0;
                    }
                    else
                    {
                        listLevel = 0;
                    }

                    // A change of list type closes the old list element and opens one of the new
                    // type before any level change is applied; opening passes the current line to
                    // the tag helper, while closing passes null.
                    if (listType != previousListType)
                    {
                        if (previousListType.HasValue)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("v~", "+ÒsØ\u008C¥$¤") + __x_xx________x_xx_xx_xx(previousListType.Value, null) + _x_x__x__xxx_x___x______("\u000E", "¯ÝßÜÖÏÎÓÓ") + _xx____x____x_xx__x_xxx_);
                        }

                        if (listType.HasValue)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("Á", ")ãV\u009Aéå") + __x_xx________x_xx_xx_xx(listType.Value, line) + _x_x__x__xxx_x___x______("l", "\u00A0:n\tn\u0087jÐ\u000FG") + _xx____x____x_xx__x_xxx_);
                        }
                    }

                    // Example: a level 0 item followed by a level 2 item of the same type opens
                    // two nested elements of listType; going back to level 0 closes two.
                    if (listLevel != previousListLevel)
                    {
                        // If the new list level is smaller, close blocks
                        for (; listLevel < previousListLevel; previousListLevel--)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("7=", "ÉÔÛ¯þ£±¯§ú´¼®") + __x_xx________x_xx_xx_xx(previousListType.Value, null) + _x_x__x__xxx_x___x______("ñ", "ùT=DçZ§") + _xx____x____x_xx__x_xxx_);
                        }

                        // If the new list level is larger, open blocks
                        for (; listLevel > previousListLevel; previousListLevel++)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("b", "³Ä}h\u0017¼æ\u008B\u008F,ù'Î") + __x_xx________x_xx_xx_xx(listType.Value, line) + _x_x__x__xxx_x___x______("ü", "O\u0008ªÀç\u001F\u00ADnÙ") + _xx____x____x_xx__x_xxx_);
                        }
                    }

                    // Updated only after both loops, so the closing loop above still sees the old
                    // list type.
                    previousListType = listType;
                    previousListLevel = listLevel;

                    // Code lines are written character by character with HTML encoding, so
                    // selection markers can fall between any two characters.
                    if (lineType == _xxxxx____x__xxxx_x__.Code)
                    {
                        if (___x_xxxx_x_x_xxx_____xx)
                        {
                            // Output the line number:
                            retVal.Append(_x_x__x__xxx_x___x______("Î\u008Aqia6~HJAJ}e", "ìÍ¤\u0087\u0080÷æøñ÷òí") + ___xx_x_x__x__x_xx_____x + _x_x__x__xxx_x___x______("ÑÚkm-5", "ñ-=\u0097§²QÁl\u0018/L") + $"{_xx_xx__x_xxx_xxxx_x___x}{index}" + _x_x__x__xxx_x___x______("\u0092\u0089", "Å¥®»ú¡®"));
                        }

                        retVal.Append(_x_x__x__xxx_x___x______("Ë\u008E8", "\r×ð\"}Yê\u001AÕÄ\u0082"));

                        // Runs to line.Length inclusive so that a selection at the end of the
                        // line, at a position equal to its length, still gets its marker; a
                        // character is appended only while charIndex is inside the line.
                        for (int charIndex = 0; charIndex <= line.Length; ++charIndex)
                        {
                            if (_xx__x____xxx_x_x____x != null)
                            {
                                // The selection's first point is always eligible for a marker; the
                                // second point is marked only when the selection's boolean field
                                // is true.
                                if (_xx__x____xxx_x_x____x._xx_xx___xxxxxxxxx_x___x.____x____xxxxx_xxx__xxxx == index && _xx__x____xxx_x_x____x._xx_xx___xxxxxxxxx_x___x._x_x_xx__xxx_x___x_xx__x == charIndex)
                                {
                                    retVal.Append(__x__x_xx__x___x___xxx(____xx__x_x_xxxxx_xx___));
                                    selectionWritten = true;
                                }

                                if (_xx__x____xxx_x_x____x._x_x___xxxxxxx_x_x____x && _xx__x____xxx_x_x____x.___xx_xx____xx__x_x____.____x____xxxxx_xxx__xxxx == index && _xx__x____xxx_x_x____x.___xx_xx____xx__x_x____._x_x_xx__xxx_x___x_xx__x == charIndex)
                                {
                                    retVal.Append(_x___x__x_xxx__x_x__xx_(____xx__x_x_xxxxx_xx___));
                                    selectionWritten = true;
                                }
                            }

                            if (charIndex < line.Length)
                            {
                                retVal.Append(HttpUtility.HtmlEncode(line[charIndex]));
                            }
                        }

                        bool isEmpty = line.Length == 0;

                        if (isEmpty)
                        {
                            // An empty code line gets a fixed decoded string in place of
                            // characters.
                            retVal.Append(_x_x__x__xxx_x___x______("ù®¡õß", "4\u00A0Z\u0096ó%E"));
                        }

                        if (___x_xxxx_x_x_xxx_____xx)
                        {
                            // With ___x_xxxx_x_x_xxx_____xx set, extra fields are appended on the
                            // line whose index equals ___xx_xxxx_xx____xxxx_x minus two, and on
                            // index 2.
                            if (index == ___xx_xxxx_xx____xxxx_x - 2)
                            {
                                retVal.Append(_____x__x___x__xx__x_xxx);
                            }
                            if (index == 2)
                            {
                                retVal.Append(_____x_xx_xxx___xx_xxxxx);
                            }
                        }

                        retVal.Append(_x_x__x__xxx_x___x______("ÌØ\u008E8", "ò²|Î\u00ADC\u00019\u001B\u001D©D"));

                        // One more decoded string follows only non-empty code lines.
                        if (!isEmpty)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("¬", "3_s\u00A0R@é\u0087Ò+g"));
                        }

                        if (___x_xxxx_x_x_xxx_____xx)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("\u00A0\u008CÙÁÙÑø", "å©ÌÄÄÂÂÜÐÇÁÝÁÙ®ÆÀÜÇÇó"));
                        }
                    }
                    else
                    {
                        // Returns the tag name for the line type and, through out arguments,
                        // optional attributes and bullet text; null attributes become an empty
                        // string and a null bullet means no bullet markup.
                        string tagName = _x_xx_____xx_xxxxxxx_(lineType, out var attributes, out var bullet);

                        attributes = attributes != null ? _x_x__x__xxx_x___x______("|\0\u0006\u0010\u000B\u000C»¯", "\u0084{Ü\u007Fë·ú") + attributes + _x_x__x__xxx_x___x______("\u0092", "Ôxüfq") : "";

                        string bulletHtml;

                        // Only with ___x_xxxx_x_x_xxx_____xx set, and a bullet equal to one of two
                        // decoded strings, does the bullet get a class, chosen by comparing it
                        // with a third string; every other bullet uses the plain wrapper.
                        if ((bullet == _x_x__x__xxx_x___x______("äèàð", "L>\u008Bj") || bullet == _x_x__x__xxx_x___x______("", "t+B\u0003t")) && ___x_xxxx_x_x_xxx_____xx)
                        {
                            string bulletClass = bullet == _x_x__x__xxx_x___x______("\u0089jh|", "") ? _x_x__x__xxx_x___x______("", "÷@ÜÐ\u0017µ\u008C`LðM") : _x_x__x__xxx_x___x______("S]/94", "é\u009As=\u0097Ü");

                            bulletHtml = bullet != null ? _x_x__x__xxx_x___x______("", "") + bullet + _x_x__x__xxx_x___x______("", "") + bulletClass + _x_x__x__xxx_x___x______("ÁÍÈÁ*\u007Fc{O\u0016", "\u008ExÀ!XZÎ") : null;
                        }
                        else
                        {
                            bulletHtml = bullet != null ? _x_x__x__xxx_x___x______("Î\u008Aqia6~HJAJ}e", "ÜÍðáêçêôëêæ") + bullet + _x_x__x__xxx_x___x______("", "ÏU\u0011ù5êMK²Û\u0091") : null;
                        }

                        string alignmentHtml;

                        // Only Center and Right add text to the tag; Default, Unknown and any
                        // other alignment add none.
                        if (alignment == __x______xxx_xx______.Center)
                        {
                            alignmentHtml = _x_x__x__xxx_x___x______("", "òD>Z0¯ZÔ\r\u0017");
                        }
                        else if (alignment == __x______xxx_xx______.Right)
                        {
                            alignmentHtml = _x_x__x__xxx_x___x______("\u001B#%900XN\u0001\u0013æàû´", "¸7\u0098²¤oÏôà");
                        }
                        else
                        {
                            alignmentHtml = "";
                        }

                        string lineNumberHtml = "";

                        if (___x_xxxx_x_x_xxx_____xx)
                        {
                            // The line-number text is the field ___xx_x_x__x__x_xx_____x plus the
                            // prefix field and the index, the same shape used for blank and code
                            // lines.
                            lineNumberHtml = _x_x__x__xxx_x___x______("", "E»K\u0088UÂY\u00A0\u0086") + ___xx_x_x__x__x_xx_____x + _x_x__x__xxx_x___x______("\u0001\nX\\\u0002d", "è\u008Að¾èÀ") + $"{_xx_xx__x_xxx_xxxx_x___x}{index}" + _x_x__x__xxx_x___x______("J", "_¾§¢t¨\u000C£Ýx\u0007");
                        }

                        string prefixHtml = "";
                        string suffixHtml = "";

                        // HR lines get surrounding prefix and suffix text, but only with
                        // ___x_xxxx_x_x_xxx_____xx set.
                        if (___x_xxxx_x_x_xxx_____xx && lineType == _xxxxx____x__xxxx_x__.HR)
                        {
                            prefixHtml = _x_x__x__xxx_x___x______("6bh~H\rWW#:#j|\u000C\u0002\u0005\u001Bíáëæò×ÂÆÐ¯©ìë", "jTª\u00A0");
                            suffixHtml = _x_x__x__xxx_x___x______("", "");
                        }

                        // The opening tag is built from tag name, alignment, attributes and
                        // line-number text in that order, preceded by the HR prefix when present.
                        retVal.Append(prefixHtml + _x_x__x__xxx_x___x______("r", "rÞ\u009Abh\u0003") + tagName + alignmentHtml + attributes + lineNumberHtml + _x_x__x__xxx_x___x______("Ô", ""));

                        if (bulletHtml != null)
                        {
                            retVal.Append(bulletHtml);
                        }

                        // nestLevel is 0 for list lines, so this padding is written only for
                        // nested non-list lines.
                        for (int level = 0; level < nestLevel; level++)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("O\tñéá¶þÈÊÁÊýåº´¾ÁÔÍ×swo{\"", "ésTÁK\u009E"));
                        }

                        // Each entry carries a position in the line and a character; for each
                        // entry, the flags between the previous entry's position and this one are
                        // written first.
                        var characters = __xx______x_xxx_xx_xx_(line, lineType, flags, false);

                        bool wroteContent = false;
                        int previousPosition = -1;
                        bool lastWasSpace = false;

                        for (int i = 0; i < characters.Count; i++)
                        {
                            // Before the last entry, when there is more than one, a fixed decoded
                            // string is appended ahead of any flags at that position.
                            if (i == characters.Count - 1 && i > 0)
                            {
                                retVal.Append(_x_x__x__xxx_x___x______("<(}e}M\u0014", "¢Ô×±¯¸¶¬¨"));
                            }

                            var character = characters[i];

                            int position = character._xx_xxxxx_x____xxxx_xxx_;

                            // HR lines stop at their first entry, so they write no flags or
                            // characters and are exempt from the empty-content filler below.
                            if (lineType == _xxxxx____x__xxxx_x__.HR)
                            {
                                break;
                            }

                            var groups = new List<List<_xx_x__x__xx_xx__x__x__x>>();
                            // A flag of either boundary kind in (previousPosition, position]
                            // splits the range in two: flags up to and including the boundary,
                            // then flags after it. Because matching happens per group, a flag on
                            // one side never cancels one on the other.
                            _xx_x__x__xx_xx__x__x__x? boundary = flags.FirstOrDefault(f => f._x_x_x__xxxxxxxxx_x_xx__ > previousPosition && f._x_x_x__xxxxxxxxx_x_xx__ <= position && (f._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x___xxxxx___________xx_ || f._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._xx_x_____x_x__x_x___x_));

                            if (boundary.HasValue)
                            {
                                groups.Add(flags.Where(f => f._x_x_x__xxxxxxxxx_x_xx__ > previousPosition && !(f._x_x_x__xxxxxxxxx_x_xx__ > boundary.Value._x_x_x__xxxxxxxxx_x_xx__)).ToList());

                                groups.Add(flags.Where(f => f._x_x_x__xxxxxxxxx_x_xx__ > boundary.Value._x_x_x__xxxxxxxxx_x_xx__ && !(f._x_x_x__xxxxxxxxx_x_xx__ > position)).ToList());
                            }
                            else
                            {
                                groups.Add(flags.Where(f => f._x_x_x__xxxxxxxxx_x_xx__ > previousPosition && !(f._x_x_x__xxxxxxxxx_x_xx__ > position)).ToList());
                            }

                            foreach (var group in groups)
                            {
                                // Within a group, opening and closing flags are separated by their
                                // boolean field.
                                var inRange = group.Where(f => f._x_x_x__xxxxxxxxx_x_xx__ > previousPosition && !(f._x_x_x__xxxxxxxxx_x_xx__ > position));

                                var opening = new List<_xx_x__x__xx_xx__x__x__x>();

                                var closing = new List<_xx_x__x__xx_xx__x__x__x>();

                                foreach (var flag in inRange)
                                {
                                    if (flag.__xx____xxx___x_x_xx_xx)
                                    {
                                        opening.Add(flag);
                                    }
                                    else
                                    {
                                        closing.Add(flag);
                                    }
                                }

                                var matched = new List<_xx_x__x__xx_xx__x__x__x>();

                                // An opening flag that finds a closing flag of the same kind in
                                // its group cancels both. Example: with previousPosition 3 and
                                // position 5, a closing flag of kind K at 4 and an opening one of
                                // kind K at 5 produce no markup. When nothing matches,
                                // FirstOrDefault yields a default struct, and the kind test treats
                                // it as no match.
                                foreach (var onFlag in opening)
                                {
                                    var match = closing.FirstOrDefault(f => f._xx__x_x___x__x___ == onFlag._xx__x_x___x__x___);

                                    if (match._xx__x_x___x__x___ != default(_____x__x____x___xx_x_x_))
                                    {
                                        closing.Remove(match);

                                        matched.Add(onFlag);
                                    }
                                }

                                opening.RemoveAll(f => matched.Contains(f));

                                // Closings go out before openings, so an element ending in this
                                // range is closed before a new one starts.
                                foreach (var flag in closing)
                                {
                                    retVal.Append(__xx_x_x_x_x__x_______xx(flag, null, index, ____xx_x__x__x__xx_xxxx, ____x__x__x_xx_xx__xx_, _x_x_x_xx___x__xxxxxxxx_, ___xxxxx__x_x__x_____xxx));
                                }

                                foreach (var flag in opening)
                                {
                                    _xx_x__x__xx_xx__x__x__x? partner = null;

                                    // For this one kind, the partner is searched across the line's
                                    // whole flag list, not only the group.
                                    if (flag._xx__x_x___x__x___ == _____x__x____x___xx_x_x_.__xx_xxx___xxxx__xxxxx_)
                                    {
                                        partner = _xxx____x_x__x__x_x_x_x(flag, flags);
                                    }

                                    retVal.Append(__xx_x_x_x_x__x_______xx(flag, partner, index, ____xx_x__x__x__xx_xxxx, ____x__x__x_xx_xx__xx_, _x_x_x_xx___x__xxxxxxxx_, ___xxxxx__x_x__x_____xxx));

                                    // An opening flag of the first boundary kind counts as
                                    // content, so a line holding only such a flag is not given the
                                    // empty-line filler.
                                    if (flag._xx__x_x___x__x___ == _____x__x____x___xx_x_x_._x___xxxxx___________xx_)
                                    {
                                        wroteContent = true;
                                    }
                                }
                            }

                            // On non-code lines a selection marker is placed when its position
                            // lies in (previousPosition, position], that is, just before the
                            // current character; a position that no entry range covers gets no
                            // marker.
                            if (_xx__x____xxx_x_x____x != null)
                            {
                                if (_xx__x____xxx_x_x____x._xx_xx___xxxxxxxxx_x___x.____x____xxxxx_xxx__xxxx == index && _xx__x____xxx_x_x____x._xx_xx___xxxxxxxxx_x___x._x_x_xx__xxx_x___x_xx__x > previousPosition && _xx__x____xxx_x_x____x._xx_xx___xxxxxxxxx_x___x._x_x_xx__xxx_x___x_xx__x <= position)
                                {
                                    retVal.Append(__x__x_xx__x___x___xxx(____xx__x_x_xxxxx_xx___));
                                    selectionWritten = true;
                                }

                                if (_xx__x____xxx_x_x____x._x_x___xxxxxxx_x_x____x && _xx__x____xxx_x_x____x.___xx_xx____xx__x_x____.____x____xxxxx_xxx__xxxx == index && _xx__x____xxx_x_x____x.___xx_xx____xx__x_x____._x_x_xx__xxx_x___x_xx__x > previousPosition && _xx__x____xxx_x_x____x.___xx_xx____xx__x_x____._x_x_xx__xxx_x___x_xx__x <= position)
                                {
                                    retVal.Append(_x___x__x_xxx__x_x__xx_(____xx__x_x_xxxxx_xx___));
                                    selectionWritten = true;
                                }
                            }

                            // Updated before the character is written, so the next entry's flag
                            // range starts just after this position.
                            previousPosition = position;

                            // A '\0' entry ends the line after its flags and markers are written,
                            // without setting wroteContent.
                            if (character._xx_xx___xx_xx_xxx__xx_ == '\0')
                            {
                                break;
                            }
                            else if (character._xx_xx___xx_xx_xxx__xx_ == ' ')
                            {
                                // A space becomes the decoded replacement when it is the first
                                // entry, the second-to-last entry, or follows a plain space;
                                // otherwise it is ' '. Example: three spaces mid-line give ' ',
                                // replacement, ' ', because the replacement resets lastWasSpace.
                                if ((i == 0 || i == characters.Count - 2) || lastWasSpace)
                                {
                                    retVal.Append(_x_x__x__xxx_x___x______("Þne}e'", "Ø#½?V\u0017U°mÖ_´"));

                                    lastWasSpace = false;
                                }
                                else
                                {
                                    retVal.Append(' ');

                                    lastWasSpace = true;
                                }
                            }
                            else
                            {
                                // Characters at positions covered by this flag kind are appended
                                // raw; all others are HTML-encoded, with a decoded prefix ahead of
                                // the first entry.
                                if (____x_____x__xxx__x__._xx_x_xx__xxxx_xxx___(_____x__x____x___xx_x_x_._x_x_x_______x_____x_x__, character._xx_xxxxx_x____xxxx_xxx_, flags))
                                {
                                    retVal.Append(character._xx_xx___xx_xx_xxx__xx_.ToString());
                                }
                                else
                                {
                                    if (i == 0)
                                    {
                                        retVal.Append(_x_x__x__xxx_x___x______("¨èÒÈÞ\u0097Í±µ¿¿ÜÊ\u008B\u009F\u008Eu`rc\u001B\u0008FXQ-%7b@\u0011\u000B\u0007\u0008êéðô²ÇÁÝÜ¬óðµ±\u0091\u0098\u009C\u00979+.", "|;Ñ\u000B-9"));
                                    }

                                    retVal.Append(HttpUtility.HtmlEncode(character._xx_xx___xx_xx_xxx__xx_.ToString()));
                                }

                                lastWasSpace = false;
                            }

                            wroteContent = true;
                        }

                        // Lines that wrote no character and no content flag get filler text before
                        // the closing tag, except HR lines.
                        if (!wroteContent && lineType != _xxxxx____x__xxxx_x__.HR)
                        {
                            retVal.Append(_x_x__x__xxx_x___x______("*\u007FV\u0004\u000C", "ôN8\u009A\u0086lW"));
                        }

                        retVal.Append(_x_x__x__xxx_x___x______("\u009F\u0085", "Å¯¸uyô©\u0003ÂsT2") + tagName + _x_x__x__xxx_x___x______("µ", "\u00A0xsþ\u0080Ö[¥") + suffixHtml);

                        // Every non-code line ends with _xx____x____x_xx__x_xxx_, the same text
                        // appended after each indent and list element.
                        retVal.Append(_xx____x____x_xx__x_xxx_);
                    }

                    // Only lines that reach this point update the type; blank lines, block-HTML
                    // lines and blocks do not.
                    previousLineType = lineType;
                }
            }

            // A range ending inside code gets its closing text here, since no later line triggers
            // the transition.
            if (previousLineType == _xxxxx____x__xxxx_x__.Code)
            {
                retVal.Append(_x_x__x__xxx_x___x______("", ""));
            }

            // When a selection was given but neither marker was written, for example because its
            // line is outside the range or blank, a message built from it is passed to the static
            // call with the number 3071.
            if (_xx__x____xxx_x_x____x != null && !selectionWritten)
            {
                __xx___x__x__x___x_xxxxx._x_x__xxx_x___x_x______x(WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(_x_x__x__xxx_x___x______("cMZV$,o\"2D\u0004\u0007\rðòúµÿÖØÂ×Íæ", "Å¢¤\u0018\u0087Ø/çË") + _xx__x____xxx_x_x____x), 3071);
            }

            // The chain runs in order: _x_xxx___xxx_x__xx____x becomes _x_xx_xxxxx__x__xxxxxx_,
            // which the third Replace turns into _x__xx__x__xxx___x_x_x__, so text that started as
            // either field ends as the latter. The last two calls swap the placeholders inserted
            // near the top of the loop for decoded markup.
            if (!___x_xxxx_x_x_xxx_____xx)
            {
                return retVal.ToString().Replace(_x_xxx___xxx_x__xx____x, _x_xx_xxxxx__x__xxxxxx_).Replace(___x_x_xx_x_x___x_x_x___, ____xx___xxx_____xx_x___).Replace(_x_xx_xxxxx__x__xxxxxx_, _x__xx__x__xxx___x_x_x__).Replace(___x__x__xx___x____xx__x, _x_x__x__xxx_x___x______("\u0090ÑÈîö", "ÎJ4_\u008B\u0080")).Replace(_x_xxxxx___xx__x_x_x_x__, _x_x__x__xxx_x___x______("N\nðæàµÿÏËÂË\u0082ä¹µ¹À×ÌØ\u008Dvlz%", "Ú|\u00A0z"));
            }

            return retVal.ToString();
        }
    }
}
