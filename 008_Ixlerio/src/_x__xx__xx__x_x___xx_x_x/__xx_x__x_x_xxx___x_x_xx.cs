/*
 * Turns paragraph objects back into text and reshapes a paragraph list around marker characters.
 * _xx_xx_x_xxx_x_x_xxx_ writes a paragraph's prefix from its _______xxxx__x_x__xx_x_x settings. It
 * then walks the characters, comparing each item with the one before it: settings that switch off
 * get closing text and settings that switch on get opening text. It also records where three kinds
 * of marker fall in the output. ___xxxxx_x___x__x____xx finds the first and last marker among
 * flagged paragraphs. _xx___x__x__xx_x_x_x_xxx builds a new list in which text between the first
 * and third marker is dropped and later characters join the paragraph holding the first marker.
 * Marker state and a running count carry across the whole list, so paragraphs must be passed in
 * order.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ixlerio._xx__xxxx_xxxxx_xxx_____;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x;

public partial class __xx_x__x_x_xxx___x_x_xx
{
    /// <summary>
    /// Every encoded literal below is turned into text through WelreLio.EncodedStringTable.Decode
    /// with the key paired with it; only the decoded result is appended.
    /// </summary>
    private static string _xxx___xx__x_x_x_xx__(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    /// <summary>
    /// Returns the paragraph as text. Each offset is the output length at the step where that
    /// marker kind was met; it stays null if the kind never occurs and is overwritten if the kind
    /// occurs again.
    /// </summary>
    private string _xx_xx_x_xxx_x_x_xxx_(__xxxx__x_x__x_x_____x_ paragraph, out int? firstOffset, out int? secondOffset, out int? thirdOffset)
    {
        firstOffset =
        secondOffset =
        thirdOffset = null;
        var result = new StringBuilder();
        _ = paragraph._______xxxx__x_x__xx_x_x._xx_x___x__xx_xxxx__xx_x;

        // Appends the decoded string once per unit of this count; zero appends nothing.
        if (paragraph._______xxxx__x_x__xx_x_x._______xxx_x_x_x_x_x__ != 0)
        {
            for (var i = 0; i < paragraph._______xxxx__x_x__xx_x_x._______xxx_x_x_x_x_x__; i++)
                result.Append(_xxx___xx__x_x_x_xx__("\r\u001A", "lìxa¶?ìÞ4"));
        }

        // The prefix from MarkdownLineParser.GetAlignmentPrefix is written only when the setting
        // is neither _xx_xxxx__x___x_xx_x_x_x.Default nor _x_xx_xxxxx___xx_x___x__, so those two
        // values produce no prefix.
        if (paragraph._______xxxx__x_x__xx_x_x.__x_xx__x__xxx_xx_xxxx__ != _xx_xxxx__x___x_xx_x_x_x.Default &&
            paragraph._______xxxx__x_x__xx_x_x.__x_xx__x__xxx_xx_xxxx__ != __xx_x_xx_xx______xx_xxx._x_xx_xxxxx___xx_x___x__)
        {
            result.Append(
                MarkdownLineParser
                    .GetAlignmentPrefix(paragraph._______xxxx__x_x__xx_x_x.__x_xx__x__xxx_xx_xxxx__));
        }

        // One tab per unit, so a value of 2 writes two tabs.
        if (paragraph._______xxxx__x_x__xx_x_x._x__xx_x_x_xx__x___x__xx != 0)
            result.Append(new string('\t', paragraph._______xxxx__x_x__xx_x_x
                ._x__xx_x_x_xx__x___x__xx));

        // A level of 3 writes three '#' characters followed by a space; zero and the
        // _xx__xx__x__x______xxx_x value write nothing.
        if (paragraph._______xxxx__x_x__xx_x_x._xx____x___xx_x____xx_xx != 0 &&
            paragraph._______xxxx__x_x__xx_x_x._xx____x___xx_x____xx_xx !=
            _xx_xxxxxxxx___xx__x__x_._xx__xx__x__x______xxx_x)
        {
            result.Append(new string('#', (int)paragraph._______xxxx__x_x__xx_x_x._xx____x___xx_x____xx_xx));
            result.Append(' ');
        }

        if (paragraph._______xxxx__x_x__xx_x_x.___xx_xx__x_x_xxx_xxx_xx)
            result.Append(_xxx___xx__x_x_x_xx__("\u0095æ", "\x6c\x5cׁ''\x7fc\x51᷌ڣ"));

        // Only two direction values add text: _xx___xxx_xxx__xx___x takes the else branch and
        // _x__xxxxx___xxx___x__x__ the inner one, while any other value adds nothing.
        if (paragraph._______xxxx__x_x__xx_x_x.___x______x___xxx_____x)
        {
            _xxxxxxx_xx_xx__x_____ direction = paragraph._______xxxx__x_x__xx_x_x.__xxx_x_x__xxxxxxx__x_xx;

            if (direction != _xxxxxxx_xx_xx__x_____._xx___xxx_xxx__xx___x)
            {
                if (direction == _xxxxxxx_xx_xx__x_____._x__xxxxx___xxx___x__x__)
                    result.Append(_xxx___xx__x_x_x_xx__("hl", "\u0007ûÖkIu-â\u0084"));
            }
            else
                result.Append(_xxx___xx__x_x_x_xx__("NL", "\x33\a㢊e\x10Ȯ斤嫊r\x1e牝\x19;盀⣂N\x30v&_y㱿"));
        }

        // Appends the stored value followed by decoded text.
        if (paragraph._______xxxx__x_x__xx_x_x._x_x___xx____xx____x_x)
            result.Append(
                $"{paragraph._______xxxx__x_x__xx_x_x._xx_xxx__xx_____xxx_x_xx}{_xxx___xx__x_x_x_xx__("»¼", "í\u000Fì«ÑsNÝ\u009C")}");

        // These hold the previous item's settings so each one can be compared with the current
        // item. An empty group, empty color or null font or style counts as nothing open.
        string previousGroup = "";
        var previousBackColor = global::SkiaSharp.SKColor.Empty;
        var previousForeColor = global::SkiaSharp.SKColor.Empty;
        string previousFont = null;
        string previousStyle = null;

        // The starting item is built the same way as the end item below, so the first real item is
        // compared against the same blank state that closes the last one.
        ___xx____xx_xxxxx__x_x_x previous = new ___xx____xx_xxxxx__x_x_x(null, false);

        // Runs one step past the last item: at index == Count a blank item takes its place, so the
        // comparison against the last real item can write closing text for whatever is still open.
        for (var index = 0; index < paragraph._x___x_xxx_xx__x_x_xxx.Count + 1; index++)
        {
            ___xx____xx_xxxxx__x_x_x current = index == paragraph._x___x_xxx_xx__x_x_xxx.Count
                ? new ___xx____xx_xxxxx__x_x_x(null, false)
                : paragraph._x___x_xxx_xx__x_x_xxx[index];

            var character = current._xxxx_x_x__xx__xxxxxx_x_;
            var isSpace = character == ' ';

            // next is null for the last real item and for the blank end item, which disables the
            // space bridging below.
            ___xx____xx_xxxxx__x_x_x next;
            if (index < paragraph._x___x_xxx_xx__x_x_xxx.Count - 1)
                next = paragraph._x___x_xxx_xx__x_x_xxx[index + 1];

            else
                next = null;

            // Closing section: every setting on for previous and off for current is closed here,
            // before any opening text. The closing order is the exact reverse of the opening order
            // further down, so spans nest. This writes previous's own __xx______xxxxxxxx_xx__, the
            // same field the opening step writes from current.
            if (!current._xxxx__x__x__x_x__xxx_ && previous._xxxx__x__x__x_x__xxx_)
                result.Append(
                    previous.__xx______xxxxxxxx_xx__);

            if (!current.__x_xx_x_____xx____xx__x && previous.__x_xx_x_____xx____xx__x)
                result.Append(
                    __x_x_xx__x__x______xxx);

            // A group change closes the old group only when it was non-empty, and the old group
            // name is written between the two decoded parts.
            if (current.___x___x_x_x_x_xx_x_xxx != previousGroup && !string.IsNullOrEmpty(previousGroup))
                result.Append(_xxx___xx__x_x_x_xx__("í\u009F", "iAÈ=\u0087ñ_é") + previous.___x___x_x_x_x_xx_x_xxx + _xxx___xx__x_x_x_xx__("\u009E", "\u00A0q#\u0082\u001A²"));

            // Style, colors and font close only when the old value was set (non-null, or not
            // SKColor.Empty) and differs. The old value is written inside the closing text, with
            // colors passed through the WelreLio conversion first.
            if (current.__xxx_xx_xxx___xxx_x_x != previousStyle && previousStyle != null)
                result.Append(_xxx___xx__x_x_x_xx__("貳汞䃗̣ȍ͏͹鬴峯ˢ,/ǶĴ齀\U0007ea8d", "ʙþ࢏ꈵж臿쉃鐂፶Ɔ&U/ᴱ纰穎I_閯dh`蹅낢\U0010b921䴞ඔ힙붪鐌z2l췽*탚羊\x10ʬ\x00⋋氱\x37疁Ͳ憩糉ᚙź旭鎨怈#v_[ᜧ?잻鴣*\x07/\x2a$ၠ\U0007119d鼸놦犭\x07鄂낱࿵p|볫\x0f霞Ŋ\x61侰鴣1\U00102c42讚Ң\x15ଢ଼墖圞齯竹螣ꀯ\x79\x1f\x0eꔣપ\u0b38䀳緼k⢙\x09꽅玕ꉜꑭtd\U0007877b\x17鱪垩꫼㉹\x16\x1dꊆ\x7f㾟騦㊬卷\x08\x171尊靍饓난ૐ魟혏䯦絵⋆۹\x46TOk\U000e4b0f텱䁿㗬ônⲅ䡮竁倣溔䕏끆ひ₳묕鷅ฤQ循鏨⣧姆犭躺綛멋佱杳瘒߼呎҉㥝pF檥[ꭤ&䝗匃P#灼叼벑싞悳姲⫛んC쁨춛\x02讃~飥塥⎓寠⒭땎Ȼ\x10oW媪冥\u0da34탤泔韈긗㠻堓삩浭\x16$\v_詷枈爲ᑝ嵬ᥲ齜䐠\x0fV㴚똨\u0898퉪Ȣ훡Վ疅럤u䪩烗픇篨\x02ͱ㦩䎄캱谆Ṭ猗쬷ȑpǌX쪪泂$澘Σ?") + previousStyle + _xxx___xx__x_x_x_xx__("PPºú´", "òÄ÷Â"));

            if (current._x_____xxx_x_xx_xxx__xx != previousForeColor && previousForeColor != global::SkiaSharp.SKColor.Empty)
            {
                result.Append(_xxx___xx__x_x_x_xx__("¨±ÓÓ×ÙÙþè³¹¼\u008D\u008A\u0086\u0094vdu5|IA[Ix", "îS¨§ \t"));
                result.Append(WelreLio._xxxxxx__x___xxx_xxxx_.__x__x___x_x_xx___x_x_xx._x__x___xxx_x__x____xx_(previousForeColor));
                result.Append(_xxx___xx__x_x_x_xx__("º¶\u009CÐ\u008E", "¼Ë\u0090\u007Fæ"));
            }

            if (current._xx____xx__xx_xx__x_x__x != previousBackColor && previousBackColor != global::SkiaSharp.SKColor.Empty)
            {
                result.Append(_xxx___xx__x_x_x_xx__("\x00[>\x0f", "\x3e\x7f\x1f\aH\x57Gq\x161kkSG\\\\$\x63("));
                result.Append(WelreLio._xxxxxx__x___xxx_xxxx_.__x__x___x_x_xx___x_x_xx._x__x___xxx_x__x____xx_(previousBackColor));
                result.Append(_xxx___xx__x_x_x_xx__("Ú)=s/", "ÛìßP:"));
            }

            if (current.__xx_x__x______x_xx_x__x != previousFont && previousFont != null)
                result.Append(_xxx___xx__x_x_x_xx__("µ¾îÐÒÞÜýå¨º²\u0097Ç\u0097\u0099mnbl&", "Û2ªÖL\u001Da|&") + previousFont + _xxx___xx__x_x_x_xx__("\t\u001B\u0003=}", "óA¬Iy"));

            // These two spans close only on a non-space item that has a character value or is a
            // marker, or at the blank end item; otherwise nothing is written here for them.
            if (!isSpace)
                if (current._xxxx_x_x__xx__xxxxxx_x_.HasValue || current._xxx_x_x__x__xxx____xx || index == paragraph._x___x_xxx_xx__x_x_xxx.Count)
                    if (!current.__xx_x_xxx__xx_xxxx_x___ && previous.__xx_x_xxx__xx_xxxx_x___)
                        result.Append(
                            _x_x__xxx_xxxxxx_x____xx);

            if (!isSpace)
                if (current._xxxx_x_x__xx__xxxxxx_x_.HasValue || current._xxx_x_x__x__xxx____xx || index == paragraph._x___x_xxx_xx__x_x_xxx.Count)
                    if (!current._____x__xxxx____x__x_x && previous._____x__xxxx____x__x_x)
                        result.Append(__xx_x______xxxxx_x___);

            // Space bridging: when a span ends on a space and the item after the space has it
            // again, the space takes the previous value instead of closing. On, space, on
            // therefore stays one span with no close and reopen around the space. This assigns to
            // the item inside the paragraph's own list, so the change outlives the call.
            if (!current.__xxx_x__xxx__x_xx__ && previous.__xxx_x__xxx__x_xx__)
            {
                if (isSpace && next != null && previous.__xxx_x__xxx__x_xx__ == next.__xxx_x__xxx__x_xx__)
                    current.__xxx_x__xxx__x_xx__ = previous.__xxx_x__xxx__x_xx__;

                else if (current.__xxx_x__xxx__x_xx__)
                    result.Append(_x___xx_______x_x_x____x);
                else
                    result.Append(_____xx____xxx_x_xxxx__);
            }

            if (!current._x_x__x_xx_xxx_xx_xxxxx_ && previous._x_x__x_xx_xxx_xx_xxxxx_)
            {
                if (isSpace && next != null && previous._x_x__x_xx_xxx_xx_xxxxx_ == next._x_x__x_xx_xxx_xx_xxxxx_)
                    current._x_x__x_xx_xxx_xx_xxxxx_ = previous._x_x__x_xx_xxx_xx_xxxxx_;

                else if (current._x_x__x_xx_xxx_xx_xxxxx_)
                    result.Append(___x_x_x__xxxx___xxxx);
                else
                    result.Append(____xx__x_xx_x_x_xxx);
            }

            // The text used here depends on the static setting
            // _xxxx_xx_x_xx_x___xx___x.__xx_____xxxx_x_xxx___x_, not on the item.
            if (!current.__xx__x_x_x__xx_x_x__x && previous.__xx__x_x_x__xx_x_x__x)
            {
                if (isSpace && next != null && previous.__xx__x_x_x__xx_x_x__x == next.__xx__x_x_x__xx_x_x__x)
                    current.__xx__x_x_x__xx_x_x__x = previous.__xx__x_x_x__xx_x_x__x;

                else if (_xxxx_xx_x_xx_x___xx___x.__xx_____xxxx_x_xxx___x_)
                    result.Append(____x_x__x__xxx_x_xxx_x);
                else
                    result.Append(_xxxx_xxx_x_x_x__x_xx__x);
            }

            // One field supplies both the closing and the opening text for this span.
            if (!current._xx_xx__x_xxx_x__x___ && previous._xx_xx__x_xxx_x__x___)
            {
                if (isSpace && next != null && previous._xx_xx__x_xxx_x__x___ == next._xx_xx__x_xxx_x__x___)
                    current._xx_xx__x_xxx_x__x___ = previous._xx_xx__x_xxx_x__x___;

                else
                    result.Append(
                        _xx_xxx_xxx_x___xx___xxx);
            }

            // Opening section, in reverse of the closing order. For a space that turns a span on,
            // the same bridge check runs: if the item after it also lacks the span, the space
            // takes previous's off value and nothing is opened. A lone marked space between
            // unmarked items is thus left unmarked.
            if (current._xx_xx__x_xxx_x__x___ && !previous._xx_xx__x_xxx_x__x___)
            {
                if (isSpace && next != null && previous._xx_xx__x_xxx_x__x___ == next._xx_xx__x_xxx_x__x___)
                    current._xx_xx__x_xxx_x__x___ = previous._xx_xx__x_xxx_x__x___;

                else
                    result.Append(_xx_xxx_xxx_x___xx___xxx);
            }

            if (current.__xx__x_x_x__xx_x_x__x && !previous.__xx__x_x_x__xx_x_x__x)
            {
                if (isSpace && next != null && previous.__xx__x_x_x__xx_x_x__x == next.__xx__x_x_x__xx_x_x__x)
                    current.__xx__x_x_x__xx_x_x__x = previous.__xx__x_x_x__xx_x_x__x;

                else if (_xxxx_xx_x_xx_x___xx___x.__xx_____xxxx_x_xxx___x_)
                    result.Append(____x_x__x__xxx_x_xxx_x);
                else
                    result.Append(_xxxx_xxx_x_x_x__x_xx__x);
            }

            if (current._x_x__x_xx_xxx_xx_xxxxx_ && !previous._x_x__x_xx_xxx_xx_xxxxx_)
            {
                if (isSpace && next != null && previous._x_x__x_xx_xxx_xx_xxxxx_ == next._x_x__x_xx_xxx_xx_xxxxx_)
                    current._x_x__x_xx_xxx_xx_xxxxx_ = previous._x_x__x_xx_xxx_xx_xxxxx_;

                else if (current._x_x__x_xx_xxx_xx_xxxxx_)
                    result.Append(___x_x_x__xxxx___xxxx);
                else
                    result.Append(____xx__x_xx_x_x_xxx);
            }

            if (current.__xxx_x__xxx__x_xx__ && !previous.__xxx_x__xxx__x_xx__)
            {
                if (isSpace && next != null && previous.__xxx_x__xxx__x_xx__ == next.__xxx_x__xxx__x_xx__)
                    current.__xxx_x__xxx__x_xx__ = previous.__xxx_x__xxx__x_xx__;

                else if (current.__xxx_x__xxx__x_xx__)
                    result.Append(_x___xx_______x_x_x____x);
                else
                    result.Append(_____xx____xxx_x_xxxx__);
            }

            // Opened only on non-space items with a character value or marker; unlike closing, the
            // blank end item never opens them.
            if (!isSpace)
                if (current._xxxx_x_x__xx__xxxxxx_x_.HasValue || current._xxx_x_x__x__xxx____xx)
                    if (current._____x__xxxx____x__x_x && !previous._____x__xxxx____x__x_x)
                        result.Append(__xx_x______xxxxx_x___);
            if (!isSpace)
                if (current._xxxx_x_x__xx__xxxxxx_x_.HasValue || current._xxx_x_x__x__xxx____xx)
                    if (current.__xx_x_xxx__xx_xxxx_x___ && !previous.__xx_x_xxx__xx_xxxx_x___)
                        result.Append(
                            _x_x__xxx_xxxxxx_x____xx);

            // Opening writes only a short decoded string, because the value itself goes into the
            // closing text. For example, font f on three items writes the opening text before the
            // first item and the closing text containing f after the third.
            if (current.__xx_x__x______x_xx_x__x != previousFont && current.__xx_x__x______x_xx_x__x != null)
                result.Append(_xxx___xx__x_x_x_xx__("\u0088Â", "Ìe\u0005{ÏBß\u0005Ã+â»"));

            if (current._xx____xx__xx_xx__x_x__x != previousBackColor && current._xx____xx__xx_xx__x_x__x != global::SkiaSharp.SKColor.Empty)
                result.Append(_xxx___xx__x_x_x_xx__("p*", "ìÕAFë"));

            if (current._x_____xxx_x_xx_xxx__xx != previousForeColor && current._x_____xxx_x_xx_xxx__xx != global::SkiaSharp.SKColor.Empty)
                result.Append(_xxx___xx__x_x_x_xx__("Ó\u008B", ""));

            if (current.__xxx_xx_xxx___xxx_x_x != previousStyle && current.__xxx_xx_xxx___xxx_x_x != null)
                result.Append(_xxx___xx__x_x_x_xx__("\u0099Ñ", "9Ì7fqÎ4b"));

            // A new non-empty group opens with '['; its name is written only when the group
            // closes.
            if (current.___x___x_x_x_x_xx_x_xxx != previousGroup &&
                !string.IsNullOrEmpty(current.___x___x_x_x_x_xx_x_xxx))
            {
                result.Append('\x5b');
            }

            if (current.__x_xx_x_____xx____xx__x && !previous.__x_xx_x_____xx____xx__x)
                result.Append(__x_x_xx__x__x______xxx);

            if (current._xxxx__x__x__x_x__xxx_ && !previous._xxxx__x__x__x_x__xxx_)
                result.Append(current.__xx______xxxxxxxx_xx__);

            // The flag is taken to mean the nullable ___xx_x___x__x_____ holds a value; .Value
            // throws InvalidOperationException otherwise. When its _x_xxxx_xx___xx_xxx_xxxx starts
            // with __x__x_x_x__x__x____xx, the text is parsed and only a non-empty Expression is
            // written. Otherwise both stored strings are written between decoded separators.
            if (current.___xx__xx_xxx__x_x_x_xx)
                if (current.___xx_x___x__x_____.Value._x_xxxx_xx___xx_xxx_xxxx.StartsWith(__x__xxxx_x_xx_x_xx_x.__x__x_x_x__x__x____xx))
                {
                    var formula = _x__xxx__xx_xx_____xxx_.__x_x_xx_x______x_xxx(current.___xx_x___x__x_____.Value._x_xxxx_xx___xx_xxx_xxxx);

                    if (formula.Expression.Length > 0)
                        result.Append(_xxx___xx__x_x_x_xx__("\u001Bb", "\n3®S®®ÆEªó") + formula.Expression + _xxx___xx__x_x_x_xx__("@O", "ÒÕ~=¡¾LQ\u008A\n7B"));
                }

                else
                {
                    result.Append(
                        _xxx___xx__x_x_x_xx__("\u0008k", "¿H\u009C\u0084ä~"));
                    result.Append(current.___xx_x___x__x_____.Value.___xxx__x_x___x___xxx__);

                    result.Append(_xxx___xx__x_x_x_xx__(
                        "ï\u0091", "³1\u009E/#F"));
                    result.Append(current.___xx_x___x__x_____.Value._x_xxxx_xx___xx_xxx_xxxx);

                    result.Append(_xxx___xx__x_x_x_xx__("\u000B", "í¾Ì¨]LÚ\u0080\u008Ceê"));
                }

            if (current._____xx__x_x_xxx_xx__xxx)
                result.Append(current._xx___xx_x_xx_x_x_x__xx);

            if (current.__xxxxxx__xxx_x_xx_xx_x_)
                result.Append(_xxx___xx__x_x_x_xx__("\u008DÚÍø", "`¤\u0001«\u0008Ö"));

            if (current._x_x_xxxx__xx__)
                result.Append(MarkdownLineParser.__x__x_x___xxxx__x___x_);

            if (current._x_x__xxx_x_xxxx_xx____x)
                result.Append(_xxx___xx__x_x_x_xx__("\r\n\u0003", "\x39⡩༬㌪㭒欐顱齭亐㢴稻Ḳग़槯锿ś군ц䗸枙玑烲×㹮먌㍋ꠚ遏쉚碘뻞罰ܳ䧹彫⠀㖣ᖏܪ륺ᖟ뛛輈㸯_꿲겔㊍㒃㴼ﱜẆꭿ㶜㬈㰊ⵐ蛌㥐㻄"));

            if (current.____x___x__x__xx_x_____)
                result.Append(_xxx___xx__x_x_x_xx__("LEB[P©¦¿´\u008D", "\x1fძⷯﶻդ빃迠菠춻黯ると\nn\"\x3e\x0e=*\x32O\x35H52.<Nud񟻐蹍蔃Ᏼ艍暔疩烫股톻뷟湻쀶㜶㴿륏ꬲ"));

            if (current.__x_xxx_xx_xxxxxxxx_x__)
                result.Append(_xxx___xx__x_x_x_xx__("#*1", "uZ/Då\u0081}¢fçB\u0090\u0014Q"));

            // A backslash is written only when __xx__x______xx__xxx_x_x is set and
            // __x_xx_x_____xx____xx__x is not.
            if (current.__xx__x______xx__xxx_x_x && !current.__x_xx_x_____xx____xx__x)
                result.Append(
                    '\x5c');

            // The character comes after all opening text for this item; any closing text for it is
            // written by the next step.
            if (current._xxxx_x_x__xx__xxxxxx_x_.HasValue)
                result.Append((char)current._xxxx_x_x__xx__xxxxxx_x_);

            // Offsets are taken after this item's output. A marker with no character or opening
            // text of its own, first in a paragraph whose only prefix is '## ', records 3.
            if (current._xxx_x_x__x__xxx____xx)
                switch (current.___x___xx___xxxxx__xxxxx)
                {
                    case __x__x_xxxxxx___xxxx_xx._xxxx__xxxx___xxx_xxxx_x:
                        firstOffset = result.Length;
                        break;
                    case __x__x_xxxxxx___xxxx_xx._xxx__xx_x_x_xxx_x_x_:
                        secondOffset = result.Length;
                        break;
                    case __x__x_xxxxxx___xxxx_xx._xx_x_x___x_xx_x_xx__xxx:
                        thirdOffset = result.Length;
                        break;
                }

            // previous takes current after any bridging above, so a space that inherited a span
            // counts as inside it on the next step.
            previousGroup = current.___x___x_x_x_x_xx_x_xxx;
            previousStyle = current.__xxx_xx_xxx___xxx_x_x;
            previousFont = current.__xx_x__x______x_xx_x__x;
            previousForeColor = current._x_____xxx_x_xx_xxx__xx;
            previousBackColor = current._xx____xx__xx_xx__x_x__x;
            previous = current;
        }

        return result.ToString();
    }

    /// <summary>
    /// At least one paragraph must have _x_x_x_xx_xx_xx_xx_xxxxx set; otherwise firstSelected is
    /// null and the next line throws NullReferenceException. Each index is -1 when its paragraph
    /// has no marker item, and with one flagged paragraph both out paragraphs are the same object.
    /// </summary>
    private void ___xxxxx_x___x__x____xx(List<__xxxx__x_x__x_x_____x_> paragraphs,
        out __xxxx__x_x__x_x_____x_ firstSelected,
        out __xxxx__x_x__x_x_____x_ lastSelected,
        out int firstMarkerIndex, out int lastMarkerIndex)
    {
        firstSelected = paragraphs.FirstOrDefault(paragraph => paragraph._x_x_x_xx_xx_xx_xx_xxxxx);

        firstMarkerIndex = firstSelected._x___x_xxx_xx__x_x_xxx.FindIndex(character => character._xxx_x_x__x__xxx____xx);
        lastSelected = paragraphs.LastOrDefault(paragraph => paragraph._x_x_x_xx_xx_xx_xx_xxxxx);

        lastMarkerIndex = lastSelected._x___x_xxx_xx__x_x_xxx.FindLastIndex(character => character._xxx_x_x__x__xxx____xx);
    }

    private List<__xxxx__x_x__x_x_____x_> _xx___x__x__xx_x_x_x_xxx(List<__xxxx__x_x__x_x_____x_> paragraphs)
    {
        var result = new List<__xxxx__x_x__x_x_____x_>();
        // markerCount and markerParagraph persist across paragraphs. Text is kept before the first
        // marker (0) and after the third (3). At 1 or 2 it is skipped, and above 3 non-marker
        // items are dropped.
        var markerCount = 0;
        __xxxx__x_x__x_x_____x_ markerParagraph = null;

        foreach (var paragraph in paragraphs)
            if (!paragraph._x_x_x_xx_xx_xx_xx_xxxxx)
            {
                // Unflagged paragraphs are rebuilt only while markerCount is 0 or 3. The copy
                // keeps the original's settings and _xxx___xx__xx__xx__x__x_ value and is passed 0
                // and the original items.
                if (markerCount == 0 || markerCount == 3)
                {
                    var copy = new __xxxx__x_x__x_x_____x_(

                        new __xxxxxx__xxx_x_x_x___(paragraph._______xxxx__x_x__xx_x_x),
                        paragraph._xxx___xx__xx__xx__x__x_);

                    result.Add(copy);
                    copy.______xx__xxx_xxxxx_(0, paragraph._x___x_xxx_xx__x_x_xxx);
                }

                else if (markerCount <= 0)
                    continue;
            }
            else
            {
                var selected = new __xxxx__x_x__x_x_____x_(

                    new __xxxxxx__xxx_x_x_x___(paragraph._______xxxx__x_x__xx_x_x), paragraph._xxx___xx__xx__xx__x__x_);

                // Trace for one flagged paragraph "ab|cd|e|fg" with | as markers: a, b and the
                // first marker go into selected; c, d and e are dropped. The second and third
                // markers are linked to the first and appended to selected. f and g follow them
                // unless they carry __x_xxx_xx_xxxxxxxx_x__.
                foreach (var character in paragraph._x___x_xxx_xx__x_x_xxx)
                    if (character._xxx_x_x__x__xxx____xx)
                    {
                        markerCount++;
                        // Looked up before the current marker is added, so from the second marker
                        // on this is the first marker already stored in markerParagraph; for the
                        // first marker it is replaced below.
                        var firstMarker = markerParagraph?._x___x_xxx_xx__x_x_xxx.FirstOrDefault(item => item._xxx_x_x__x__xxx____xx);

                        if (markerCount == 1)
                        {
                            firstMarker = character;
                            markerParagraph = selected;
                            selected._x____xx_x__x_xxxxx__x_(character);

                        }

                        else
                        {
                            // Later markers are appended to markerParagraph. That may be a
                            // paragraph from an earlier iteration that is already in result, so
                            // result is changed in place.
                            character._x_xx_xx__x_x__xxx______(firstMarker);
                            markerParagraph._x____xx_x__x_xxxxx__x_(character);
                        }
                    }
                    else if (markerCount == 0 || markerCount == 3)
                    {
                        if (markerCount == 0)
                            selected._x____xx_x__x_xxxxx__x_(character);

                        else if (!character.__x_xxx_xx_xxxxxxxx_x__)

                            markerParagraph._x____xx_x__x_xxxxx__x_(character);
                    }

                // Paragraphs left without items, such as a flagged paragraph read entirely between
                // the first and third markers, are not added.
                if (selected._x___x_xxx_xx__x_x_xxx.Count > 0)
                {
                    // The heading test reads the first input paragraph, not this one. The level is
                    // changed only on the first paragraph added to result, and only when it starts
                    // with a marker and has ____xx____xxxx__xxxxxx_ set.
                    var headingLevel = paragraphs[0]._______xxxx__x_x__xx_x_x._xx____x___xx_x____xx_xx;
                    var hasHeading = headingLevel != 0 && headingLevel != _xx_xxxxxxxx___xx__x__x_._xx__xx__x__x______xxx_x;
                    var startsWithMarker = selected._x___x_xxx_xx__x_x_xxx.First()._xxx_x_x__x__xxx____xx;

                    if (hasHeading && startsWithMarker && selected.____xx____xxxx__xxxxxx_ && result.Count == 0)
                        selected._______xxxx__x_x__xx_x_x._xx____x___xx_x____xx_xx = _xx_xxxxxxxx___xx__x__x_.___xxxxx_xxx__xxxx_x___x;

                    result.Add(selected);
                }
            }

        // Counts input paragraphs holding at least one item with __x_xxx_xx_xxxxxxxx_x__. When
        // that count is odd, a paragraph with one such item is appended so the count becomes even,
        // for example 3 becomes 4. result.Last() throws InvalidOperationException if result is
        // empty.
        if (paragraphs.Where(paragraph => paragraph._x___x_xxx_xx__x_x_xxx.Any(character => character.__x_xxx_xx_xxxxxxxx_x__)).Count() % 2 != 0)
        {
            var extra = new __xxxx__x_x__x_x_____x_(new __xxxxxx__xxx_x_x_x___(), result.Last()._xxx___xx__xx__xx__x__x_ + 1);
            var terminator = new ___xx____xx_xxxxx__x_x_x(null, false) { __x_xxx_xx_xxxxxxxx_x__ = true };
            extra._x____xx_x__x_xxxxx__x_(terminator);
            result.Add(extra);

            // Checks the line after the last input paragraph with
            // MarkdownLineParser._x_xxx_xx_xx__x__x_xxxx and, if it passes, appends an empty
            // paragraph. Its number comes from the extra paragraph just added: if the last result
            // was 7, the extra gets 8 and this one gets 9.
            if (MarkdownLineParser._x_xxx_xx_xx__x__x_xxxx(
                    __xx_x_xx_xx______xx_xxx.GetLineText(paragraphs.Last()._xxx___xx__xx__xx__x__x_ + 1)))
            {
                var trailing = new __xxxx__x_x__x_x_____x_(new __xxxxxx__xxx_x_x_x___(), result.Last()._xxx___xx__xx__xx__x__x_ + 1);
                result.Add(trailing);
            }
        }

        return result;
    }
}
