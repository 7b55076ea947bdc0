/*
 * Handles hyperlinks in a sheet's rows: it looks them up at a position, checks whether one may be
 * created, creates them and edits them, and it also refreshes rows, hit-tests cells and forwards
 * geometry queries. Links are found by passing a row's text to
 * __xxx___xxx_xx___xx_x__._x_x_____x__x__xx_xxx_x_, which reports each ImageLinkMatch through a
 * LinkFound callback; a match's start and length are column offsets within the row, group 1 is
 * read as the target and group 2 as the text. When no text match covers a position, the lookup and
 * update methods fall back to the content items of the row's cells. Text edits go through
 * __xx_x_x____x_xx_x_xxx, and the update method brackets them between _xxx____x_______xx___x_ and
 * _xx__xx__xx_____x_x__x. Dispose detaches the handlers that connect this instance to other
 * objects.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection.PortableExecutable;
using Ixlerio;
using Ixlerio._x_xx__xxxx_x__x__x___;
using SkiaSharp;
using WelreLio.__x__x_xx_xx_xx___x__x_;
 
namespace Ixlerio._xx__xx___x___xx__x_xx_x
{
    public partial class ______x_x_____x__x__xx_x : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Static read-only sets of _x____xx____x_x__x__xx__ values shared by every instance;
        /// readonly fixes each array reference, not its elements.
        /// </summary>
        private static readonly _x____xx____x_x__x__xx__[] __xxxxx__xx_x__x__x___ = new[] { _x____xx____x_x__x__xx__._x_xx_x__x_xxx_xxx_x_xx, _x____xx____x_x__x__xx__._x_xx__x_____xx__x____, _x____xx____x_x__x__xx__.__x_x__x_______x_x___xx_, _x____xx____x_x__x__xx__._xx_x_xx_x____xx_xx__xx_, _x____xx____x_x__x__xx__._xx_x_xx_x_x__x_x__xx__, _x____xx____x_x__x__xx__._xx_x_xx_______xxxx_____ };
        private static readonly _x____xx____x_x__x__xx__[] ____x_xx__xxxx_xx__xxxx = new[] { _x____xx____x_x__x__xx__.__x_xxxx__xx_______x_xx_, _x____xx____x_x__x__xx__.__xxxx__xxx_xxx_xxxx_x, _x____xx____x_x__x__xx__._____xxx______xxxxxxxxx_, _x____xx____x_x__x__xx__._xxx_xx______x__xx_x_x_, _x____xx____x_x__x__xx__._xx_xx_x____xx_xxx_____x, _x____xx____x_x__x__xx__._xxxx_x_______xx____xx_x };
        private static readonly _x____xx____x_x__x__xx__[] ___x__xxx_x____xx_x___xx = new[] { _x____xx____x_x__x__xx__.____x_x_x_xxx_xxx__xxxxx, _x____xx____x_x__x__xx__._xxxx__xxx_x_xxx____x_xx, _x____xx____x_x__x__xx__._xxx_______x_xxx___x_x };
        private static readonly _x____xx____x_x__x__xx__[] _xx_xx__x__xxx______x__ = new[] { _x____xx____x_x__x__xx__._xxxx____xxxxxx____xx__x, _x____xx____x_x__x__xx__._xx__x__xxx___x__x__x_x, _x____xx____x_x__x__xx__.____x_xxxxxx_x_x_x__xx_x };
        /// <summary>
        /// Strings computed once, at type initialization, by _xxxxxxx_xx__x__xxxx___x from its two
        /// arguments.
        /// </summary>
        private static readonly string _xx_x__x_x_xxx__xxx_____ = _xxxxxxx_xx__x__xxxx___x("\u0005)*)u?\u000F\u000B\u0002\u000BB¤àõïÊ\u008B\u0090ÄÌ¦¿¶®ÜÊÇ\u00AD£'Q93\u0001\u001AW\u0014\u001D+%15\t\u0004\u0005H^îëãóûÉÚÚþ¦\u00A0¤¸¬¹Â\u0096\u009Ek}]vjMp\u001Ba\u001Fa\u0012|\u0001MIL", "");
        private static readonly string __x_xx___x_xxxx_x__xx__ = _xxxxxxx_xx__x__xxxx___x("", "»\u000EU\tïØ\u008Eá"); 
        private static readonly string ____x__xx_xxxxxxx_xxxxx = _xxxxxxx_xx__x__xxxx___x("h]$+|s<\tF]C½¤»Äñ\u008F\u0087\u008B\u0092¢©°ó", "");   
        private static readonly string _x_xxxxxx___x__xxx__x___ = _xxxxxxx_xx__x__xxxx___x("0TS¤¤ÊúÒÌÞãÝÏª¬·¾¶\u0081\u0099\u0084ºixvwGgU@R,\"6\u001ABFN+", "");
        /// <summary>
        /// One logger per type, obtained once from GetLogger.
        /// </summary>
        private static readonly WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__.ILogger _xx_xx____x_x____x___x__ = WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__._x__xx_xx_x_xx___x_x_x_.GetLogger(_xxxxxxx_xx__x__xxxx___x("Èïëù±ðÄÑÌì\u0082µ\u00AD¿¶\u0084\u0096\u009Fv", "=.k¬ºh&"));

        /// <summary>
        /// Goes through the rows in the range from ___xxxx__x_x__x_xxxx_x_, asks each eligible cell
        /// to update itself against ___xx_xx_x_x_xxx__x___xx, and calls __xx_x_xxx_x_xxxxx_x for
        /// the row when any cell in a group reports a change.
        /// </summary>
        private void _xx_xxx___x_xx__xxx_x_()
        {
            // Does nothing when the flag is off or the field is null, because every per-cell call
            // below passes that field.
            if (!______x_x__xx__x_xxxxx || ___xx_xx_x_x_xxx__x___xx == null)
                return;
            // Both bounds are inclusive; when first is greater than last the loop does not run.
            ___xxxx__x_x__x_xxxx_x_(out int first, out int last);
            for (int row = first; row <= last; row++)
            {
                // Rows that fail the ___x__xx__x_x__x___x__x_ check are skipped before their cell
                // groups are fetched.
                if (!___x__xx__x_x__x___x__x_._____x_xxx_xxxx____xxxxx(row))
                    continue;
                var cellGroups = _xx_x__xxx_xx__xx__xx_x_._x_xx___xx_x_x__xxx_x_(row, true);
                if (cellGroups == null)
                    continue;
                foreach (var cellGroup in cellGroups)
                {
                    // The flag is reset for each group, so the row update below can run more than
                    // once for the same row, once for each group that changed.
                    bool changed = false;
                    foreach (__xx_x______x_x_xx____x_ cell in cellGroup)
                    {
                        // Cells with _xxxxx__xx____xxx_xxxx set are left alone; the
                        // non-short-circuit |= still calls every other cell after one has reported
                        // a change, and keeps the result true.
                        if (!cell._xxxxx__xx____xxx_xxxx)
                            changed |= cell._x__xx____x__x_x________(___xx_xx_x_x_xxx__x___xx, __x____x____xx___x_____, false);
                    }
                    if (changed)
                        __xx_x_xxx_x_xxxxx_x(row, false, 0f);
                }
            }
        }

        /// <summary>
        /// Hit-tests a position within its row's cell groups and returns the first non-null result;
        /// it returns null when the guard fails, when the row has no groups, or when no cell
        /// answers.
        /// </summary>
        internal _xx_xxxxx___x_xx_xxxx_x? __x_______x___xxxx____xx(Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx position)
        {
            if (!______x_x__xx__x_xxxxx || ___xx_xx_x_x_xxx__x___xx == null)
                return null;
            var cellGroups = _xx_x__xxx_xx__xx__xx_x_._x_xx___xx_x_x__xxx_x_(position.__x_xxx__x____xxx_x_xxx, true);
            if (cellGroups != null)
                foreach (var cellGroup in cellGroups)
                { 
                    // Groups whose __x___xx_x_x_x_x_x_x_xx_ is not positive are skipped, which
                    // also guards the cellGroup[0] access below.
                    if (cellGroup.__x___xx_x_x_x_x_x_x_xx_ > 0)
                    {
                        _xx_xxxxx___x_xx_xxxx_x? result;
                        // The check receives the same position twice. When it holds, every cell in
                        // the group is asked in order and the first non-null answer wins, and
                        // continue moves on to the next group. Otherwise only the group's first
                        // cell is asked.
                        if (___x__xx__x_x__x___x__x_._xx__x_xx_xxx_xx__x__(position, position))
                        {
                            foreach (var cell in cellGroup)
                            {
                                result = ((__xx_x______x_x_xx____x_)cell).__x___x__xxx__x__xx_xx_(position);
                                if (result != null)
                                    return result;
                            }
                            continue;
                        }
                        result = cellGroup[0].__x___x__xxx__x__xx_xx_(position);
                        if (result != null)
                            return result;
                    }
                }
            return null;
        }

        /// <summary>
        /// Returns the first cell, scanning the groups from ____xxxxxxxxx__x_x_x_x_ in order, whose
        /// __xxx_x___x_xx_xxxx___ is at or beyond the position.
        /// </summary>
        private __xx_x______x_x_xx____x_ _x__x_xx___xx_xxx___xx__(_x______x_xx____x_x_x_xx position)
        {
            foreach (var cellGroup in ____xxxxxxxxx__x_x_x_x_(position.__x_xxx__x____xxx_x_xxx, _x_xx__xx_xxx_x____xxx, -1))
                foreach (__xx_x______x_x_xx____x_ cell in cellGroup)
                    if (cell.__xxx_x___x_xx_xxxx___ >= position)
                        return cell;
            // Throws when no such cell exists, so callers such as ___x___x__xxx_x____xxxx see an
            // exception rather than a null; the message ends with the position's string form.
            throw new Exception(_xxxxxxx_xx__x__xxxx___x("Svp\u0002X\u0013]$<o7}0\u000E\n\rÌîàð¼ÅÅÃ\u0098", "") + $"{position}"); 
        }

        /// <summary>
        /// Reports the link under a position: its target, text, start and end, plus a flag that is
        /// true only when the result came from a cell content item and not from a text match. All
        /// outputs are null (or false) when nothing is found.
        /// </summary>
        public void _xxx_x_x__x__xxx_x_x_x_x(
            Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx ___xx_xx_x____x__x_x_x__,
            out string __xx_xxx_xx_xxxx_x_xx__, out string _xxxx__xxxx_x__x__x___x_, out Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _xxx_xx__xxxx_xxxx_x_, out Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _____x__x__xx____x__xx_x, out bool _xx__x_x__x__xxx____x_x_)
        {
            _xx__x_x__x__xxx____x_x_ = false;
            // A null position is replaced by a static default before any of its members are read.
            if (___xx_xx_x____x__x_x_x__ == null)
                ___xx_xx_x____x__x_x_x__ = __xxx_x__xxx_x_x_x__xx_.__x___xx__x______xxx_._x______x___x_x__x_x___x;
            int offset = ___xx_xx_x____x__x_x_x__._x__x__xxx__x__xx__xx_x_;
            string? linkTarget = null;
            string? linkText = null;
            _x______x_xx____x_x_x_xx? linkStart = null;
            int linkLength = 0;
            // The range test is inclusive at both ends; for a match starting at 4 with length 6,
            // offsets 4 through 10 all count. A later covering match overwrites an earlier one.
            Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.LinkFound onLinkFound = (Ixlerio._x_xx__xxxx_x__x__x___.ImageLinkReplacerBase.ImageLinkMatch link) =>
            { 
                if (link.___x_x_x_xxxx_x________ <= offset && link.___x_x_x_xxxx_x________ + link._x_x_xx_x__x_xxx__x__x__ >= offset)
                {
                    linkTarget = link._xxxx_x_x______xx__xx__x[1]._x___xxxxx___x_x_x_x;
                    linkText = link._xxxx_x_x______xx__xx__x[2]._x___xxxxx___x_x_x_x;
                    linkStart = new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(___xx_xx_x____x__x_x_x__.__x_xxx__x____xxx_x_xxx, link.___x_x_x_xxxx_x________);
                    linkLength = link._x_x_xx_x__x_xxx__x__x__;
                }
            };

            // Scans the row text after it has passed through _xx__x____xx___xx_xxx_x together with
            // the row index, so the match offsets refer to that text.
            Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x_x_____x__x__xx_xxx_x_(___x__xx__x_x__x___x__x_._xx__x____xx___xx_xxx_x(___x__xx__x_x__x___x__x_.___xx_x__xx_xx_xxxx_x_xx(___xx_xx_x____x__x_x_x__.__x_xxx__x____xxx_x_xxx), ___xx_xx_x____x__x_x_x__.__x_xxx__x____xxx_x_xxx), new Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.LinkFound(onLinkFound));
            // The content-item fallback runs only when the text scan found nothing.
            if (linkTarget == null && linkText == null)
            {
                var cellGroups = _xx_x__xxx_xx__xx__xx_x_._x_xx___xx_x_x__xxx_x_(___xx_xx_x____x__x_x_x__.__x_xxx__x____xxx_x_xxx, true);
                if (cellGroups != null)
                    foreach (var cellGroup in cellGroups)
                        foreach (var cell in cellGroup)
                            foreach (var contentItem in ((__xx_x______x_x_xx____x_)cell).___xxx__xxxx_xx_x___xxx_())
                                if (contentItem._xx_xx___x_x______xxx_x <= ___xx_xx_x____x__x_x_x__ && contentItem.__xx____x___x_xxxx__x_x_ >= ___xx_xx_x____x__x_x_x__ && contentItem._xx_xx______xxxxx_____x)
                                {
                                    // A content item whose range covers the position and whose
                                    // _xx_xx______xxxxx_____x is set supplies the text and start;
                                    // the target stays null and the flag output is set. A later
                                    // covering item overwrites an earlier one.
                                    linkText = contentItem._xx__x___x__x_x_xx_x_x;
                                    linkTarget = null;
                                    linkStart = contentItem._xx_xx___x_x______xxx_x;
                                    _xx__x_x__x__xxx____x_x_ = true;

                                    // For text that starts with either prefix, the length counts
                                    // only what follows the first ':'; for a 10-character text
                                    // whose first ':' is at index 3, the length is 6. Any other
                                    // text uses its full length.
                                    if (linkText.StartsWith(_xxxxxxx_xx__x__xxxx___x("½µ»ä", "\r}3\u000C\u0017v¿¯"))
                                        || linkText.StartsWith(_xxxxxxx_xx__x__xxxx___x("sDE_N.r", "6T(k\u0091ú¶\u000FvP")))
                                        linkLength = linkText.Substring(linkText.IndexOf(':') + 1).Length;
                                    else
                                        linkLength = linkText.Length;
                                }
            }

            __xx_xxx_xx_xxxx_x_xx__ = linkTarget;
            _xxxx__xxxx_x__x__x___x_ = linkText;
            _xxx_xx__xxxx_xxxx_x_ = linkStart;
            // The end is derived from the start and the length through _x__x_x__x__x_x___xxxxxx,
            // and is null whenever no link was found.
            _____x__x__xx____x__xx_x = linkStart == null ? null : Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx._x__x_x__x__x_x___xxxxxx(linkStart, linkLength);
        }

        /// <summary>
        /// Sets the target and text of the link at a position. An existing text link is edited only
        /// when one of its values differs; when no text link covers the position and the new text
        /// is non-null, the covering content items are rewritten instead.
        /// </summary>
        public void __x_______xxx_x_xx_x__(
            Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx __xxx_x________xxx___x_x, string ___xxxxx___xx_x__xxxxx__, string _xxxxxx_x_x_x__xx____xx_)
        {
            var offset = __xxx_x________xxx___x_x._x__x__xxx__x__xx__xx_x_;
            Ixlerio._x_xx__xxxx_x__x__x___.ImageLinkReplacerBase.ImageLinkMatch? foundLink = null;

            var onLinkFound = new Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.LinkFound(
                (Ixlerio._x_xx__xxxx_x__x__x___.ImageLinkReplacerBase.ImageLinkMatch link) =>
                {
                    // Uses the same inclusive test as the lookup; the last covering match is kept.
                    if (link.___x_x_x_xxxx_x________ <= offset && link.___x_x_x_xxxx_x________ + link._x_x_xx_x__x_xxx__x__x__ >= offset)
                        foundLink = link;
                });

            // Scans the text from ___xx_x__xx_xx_xxxx_x_xx directly, without the extra
            // _xx__x____xx___xx_xxx_x step used by the lookup, so the replacement offsets below
            // refer to that text.
            Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x_x_____x__x__xx_xxx_x_(___x__xx__x_x__x___x__x_.___xx_x__xx_xx_xxxx_x_xx(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx), new Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.LinkFound(onLinkFound));

            if (foundLink != null)
            {
                // When both the target and the text already match, nothing is edited and no
                // bracketing calls are made.
                if (foundLink._xxxx_x_x______xx__xx__x[1]._x___xxxxx___x_x_x_x != ___xxxxx___xx_x__xxxxx__ ||
                   foundLink._xxxx_x_x______xx__xx__x[2]._x___xxxxx___x_x_x_x != _xxxxxx_x_x_x__xx____xx_)
                {
                    // Opens the bracket of edits that the matching _xx__xx__xx_____x_x__x call
                    // closes before the return.
                    _xxx____x_______xx___x_(_xxxxxxx_xx__x__xxxx___x("L@\\_[\"-\u0003?3\u000F*\u0006", "skNð\u0006\u0004[µ»"), false);

                    if (_xxxxxx_x_x_x__xx____xx_ == null)
                    {

                        // With a null new text, the whole matched span, from its start to start
                        // plus length, is replaced by the new target string alone.
                        __xx_x_x____x_xx_x_xxx(___xxxxx___xx_x__xxxxx__, new(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, foundLink.___x_x_x_xxxx_x________), new(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, foundLink.___x_x_x_xxxx_x________ + foundLink._x_x_xx_x__x_xxx__x__x__), out _, false);
                    }
                    else
                    {
                        // Group 2 is replaced before group 1, and both spans come from the match
                        // taken before any edit; when group 2 lies after group 1, this order keeps
                        // group 1's offsets valid after group 2 changes length.
                        if (foundLink._xxxx_x_x______xx__xx__x[2]._x___xxxxx___x_x_x_x != _xxxxxx_x_x_x__xx____xx_)
                            __xx_x_x____x_xx_x_xxx(_xxxxxx_x_x_x__xx____xx_, new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, foundLink._xxxx_x_x______xx__xx__x[2].__x____xx__x_xx__x___x), new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, foundLink._xxxx_x_x______xx__xx__x[2].__x____xx__x_xx__x___x + foundLink._xxxx_x_x______xx__xx__x[2].______xxxxx_xx__xx__xxxx), out _, false);

                        if (foundLink._xxxx_x_x______xx__xx__x[1]._x___xxxxx___x_x_x_x != ___xxxxx___xx_x__xxxxx__)
                            __xx_x_x____x_xx_x_xxx(___xxxxx___xx_x__xxxxx__, new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, foundLink._xxxx_x_x______xx__xx__x[1].__x____xx__x_xx__x___x), new Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, foundLink._xxxx_x_x______xx__xx__x[1].__x____xx__x_xx__x___x + foundLink._xxxx_x_x______xx__xx__x[1].______xxxxx_xx__xx__xxxx), out _, false);
                    }
                    _xx__xx__xx_____x_x__x(_xxxxxxx_xx__x__xxxx___x("xTHS'.1\u0017\u000B\u0007\u001B6\n", "!Ãª\u009AVÝ"));
                    return;
                }
            }
            else if (_xxxxxx_x_x_x__xx____xx_ != null)
            {
                // Each content item that covers the position and has a non-null
                // _xx___xxx___xx__x_x gets its span replaced by the new text, each inside its own
                // bracketing pair.
                var cellGroups = _xx_x__xxx_xx__xx__xx_x_._x_xx___xx_x_x__xxx_x_(__xxx_x________xxx___x_x.__x_xxx__x____xxx_x_xxx, true);
                if (cellGroups != null)
                    foreach (var cellGroup in cellGroups)
                        foreach (var cell in cellGroup)
                            foreach (var contentItem in ((__xx_x______x_x_xx____x_)cell).___xxx__xxxx_xx_x___xxx_())
                                if (contentItem._xx_xx___x_x______xxx_x <= __xxx_x________xxx___x_x && contentItem.__xx____x___x_xxxx__x_x_ >= __xxx_x________xxx___x_x && contentItem._xx___xxx___xx__x_x != null)
                                {
                                    _xxx____x_______xx___x_(_xxxxxxx_xx__x__xxxx___x("m#=8:\u0001\u000C<\u001E\u0010îÍç¨", "áü[\u0005â\u000F"), false);
                                    __xx_x_x____x_xx_x_xxx(_xxxxxx_x_x_x__xx____xx_, contentItem._xx_xx___x_x______xxx_x, contentItem.__xx____x___x_xxxx__x_x_, out _, false);
                                    _xx__xx__xx_____x_x__x(_xxxxxxx_xx__x__xxxx___x("4\u0008\u0004\u0017ãêõÛ÷ËÇòÎó", "ÉÊkfÄñò\u009C(\u0089%ÖVC"));
                                }
            }

        }


        /// <summary>
        /// Decides whether a link may be created over start..end. It refuses an empty range that
        /// already holds link text, a range spanning two rows or two cells, a range whose info
        /// holds either blocking marker, and a range that touches an existing link.
        /// </summary>
        public bool ___x___x__xxx_x____xxxx(Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _____x_xxxxxx___xxxxx__x, Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _xxxxx_x_x__x_x___xxxxx)
        {

            // An empty range is allowed only when the lookup finds no link text at that spot.
            if (_____x_xxxxxx___xxxxx__x == _xxxxx_x_x__x_x___xxxxx)
            {
                _xxx_x_x__x__xxx_x_x_x_x(_____x_xxxxxx___xxxxx__x, out _, out var linkText, out _, out _, out _);
                if (linkText != null)
                    return false;
            }

            if (_____x_xxxxxx___xxxxx__x.__x_xxx__x____xxx_x_xxx != _xxxxx_x_x__x_x___xxxxx.__x_xxx__x____xxx_x_xxx)
                return false;
            // Both endpoints go through _x__x_xx___xx_xxx___xx__, which throws when a position
            // lies past every cell in the row.
            if (_x__x_xx___xx_xxx___xx__(_____x_xxxxxx___xxxxx__x).__x_x_x_________x_ != _x__x_xx___xx_xxx___xx__(_xxxxx_x_x__x_x___xxxxx).__x_x_x_________x_)
                return false;
            var rangeInfo = ___x__xx__x_x__x___x__x_._xxxx__x_xx_x_xxx___(_____x_xxxxxx___xxxxx__x, _xxxxx_x_x__x_x___xxxxx, false);
            if (rangeInfo.Contains(Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.____x_xxxxxx_____x_x__x_) || rangeInfo.Contains(Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.___xxx___x__xx__xx_xx___))
                return false;
            bool canLink = true;
            Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.LinkFound onLinkFound =
                (Ixlerio._x_xx__xxxx_x__x__x___.ImageLinkReplacerBase.ImageLinkMatch link) =>
                {
                    // Three overlaps block creation: a link covering the start, a link covering
                    // the end, or a link lying wholly inside. A link at 5 with length 3 blocks
                    // 2..6, 6..12 and 2..12, but allows 9..12. Once set false, canLink never
                    // becomes true again.
                    if ((link.___x_x_x_xxxx_x________ <= _____x_xxxxxx___xxxxx__x._x__x__xxx__x__xx__xx_x_ && link.___x_x_x_xxxx_x________ + link._x_x_xx_x__x_xxx__x__x__ >= _____x_xxxxxx___xxxxx__x._x__x__xxx__x__xx__xx_x_)
                        || (link.___x_x_x_xxxx_x________ <= _xxxxx_x_x__x_x___xxxxx._x__x__xxx__x__xx__xx_x_ && link.___x_x_x_xxxx_x________ + link._x_x_xx_x__x_xxx__x__x__ >= _xxxxx_x_x__x_x___xxxxx._x__x__xxx__x__xx__xx_x_)
                        || (link.___x_x_x_xxxx_x________ >= _____x_xxxxxx___xxxxx__x._x__x__xxx__x__xx__xx_x_ && link.___x_x_x_xxxx_x________ + link._x_x_xx_x__x_xxx__x__x__ <= _xxxxx_x_x__x_x___xxxxx._x__x__xxx__x__xx__xx_x_))
                        canLink = false;
                };

            Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__._x_x_____x__x__xx_xxx_x_(___x__xx__x_x__x___x__x_.___xx_x__xx_xx_xxxx_x_xx(_____x_xxxxxx___xxxxx__x.__x_xxx__x____xxx_x_xxx), new Ixlerio._x_xx__xxxx_x__x__x___.__xxx___xxx_xx___xx_x__.LinkFound(onLinkFound));

            return canLink;
        }

        /// <summary>
        /// Creates a link over the range when the check passes, replacing the range with the
        /// decoded pieces; the third argument is placed after the first piece and the fourth after
        /// the second.
        /// </summary>
        public void __x_x_xx___xx__x______(Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _x_xxxx_xxx_x_x_x__xx___, Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _____x_xx_x_x__xx__xxxx_, string __x_xx_xxxxxxx__xxx____x, string _x_xx___x_xx_x_xx__xxx)
        {
            if (!___x___x__xxx_x____xxxx(_x_xxxx_xxx_x_x_x__xx___, _____x_xx_x_x__xx__xxxx_))
                return;

            __xx_x_x____x_xx_x_xxx(_xxxxxxx_xx__x__xxxx___x("E", "ý\u00034è") + __x_xx_xxxxxxx__xxx____x + _xxxxxxx_xx__x__xxxx___x("ë\u0095", "") + _x_xx___x_xx_x_xx__xxx + _xxxxxxx_xx__x__xxxx___x("\u0093", "â\u0094\u0005>"), _x_xxxx_xxx_x_x_x__xx___, _____x_xx_x_x__xx__xxxx_, out _, false);
        }

        /// <summary>
        /// The -= lines remove this instance's handlers from events on ___x__xx__x_x__x___x__x_ and
        /// ______xx__xx_xxxxxxx____, so those publishers stop invoking a disposed sheet. The calls
        /// before them build new delegates over the same methods, which compare equal to the
        /// originals because delegate equality goes by target and method.
        /// </summary>
        public void Dispose()
        {
            ______xx__xx_xxxxxxx____._x__x_xx__xx_x___x_x(new EventHandler(_xxx__xx_______x___xx_xx));
            ______xx__xx_xxxxxxx____._x__x_xx__xx_x___x_x(new EventHandler(_____x____xx_x_xxx_xxxx));
            _xxxx__xxxxxxxx__xx_xx._xxxxx_xx_xxxx_xxxx__x_(new Action(_x__x_x_xx__xx_x_x_xx_x));
            ValueProvider.__x__x_xxxx____x___xx___(new Action(_xx_xxx___x_xx__xxx_x_));
            ___x__xx__x_x__x___x__x_._x_x___xxxx___xx____x__ -= _x__xxx_xx_x___x_xxxxxx;
            ___x__xx__x_x__x___x__x_._xx_xx___xx_x__xx__x__x -= _x__xxx_xx_x___x_xxxxxx;
            ___x__xx__x_x__x___x__x_.____xxxxx_xxxxxx__x___x -= _x__xxx_xx_x___x_xxxxxx;
            ___x__xx__x_x__x___x__x_._x___x___x_x___x_x_xx -= ____x__xxx_xx_xxxx_xxx_;
            ___x__xx__x_x__x___x__x_.__x_xxx_x_x___x_x_xx_x__ -= __xx__x___xxx_xx_x__xx;
            ______xx__xx_xxxxxxx____._xx_xxx_xxx_xx__xxx__x__ -= _x__x______xx_x__x__x_xx;
            // Passes this sheet and its _xx_x__xxx_xx__xx__xx_x_ to __xx_xx_____x_______ as the
            // last step of disposal.
            _x_x___x_xxx__xxxx__xx__._xxxx_xxx__xxxx____x__x_.__xx_xx_____x_______(this, _xx_x__xxx_xx__xx__xx_x_);
        }


        /// <summary>
        /// Forwards the rectangle query for a position to _x_x___xx_x___x__xxxx_xx.
        /// </summary>
        public SKRect _xxxxxxxx_x__x__xxxxxx_(_x______x_xx____x_x_x_xx ________x_x_________xx_)
            => _x_x___xx_x___x__xxxx_xx._xxx_x___xx_xx____xx_xx_(________x_x_________xx_);

        /// <summary>
        /// Forwards the point query, passing the four float outputs and the cell output straight
        /// through.
        /// </summary>
        public SKPoint __x____xxx_x___x___x_xx(Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _x__x__xx____x___x_x_xx_, out float _xxx_xxx_xxxxxx_xx___xx_, out float _xx_____xxx_x_x_x____xx_, out float ____x_xx__x__xx_xxxxxx_x, out float ___xx_xxx_______xx_____, out __xx_x______x_x_xx____x_ _x___xx_x__x____x__x_xx)
             => _x_x___xx_x___x__xxxx_xx._xxxx_x__x_xx_x_x_x_xxx_(_x__x__xx____x___x_x_xx_, out _xxx_xxx_xxxxxx_xx___xx_, out _xx_____xxx_x_x_x____xx_, out ____x_xx__x__xx_xxxxxx_x, out ___xx_xxx_______xx_____, out _x___xx_x__x____x__x_xx);

        /// <summary>
        /// Forwards a second rectangle query, computed by __x______xx_x__x_x_x_x_x.
        /// </summary>
        public SKRect __xxx_x_x_xx____x_x_x_xx(Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx _xx__x__x____x__xxx_x) => _x_x___xx_x___x__xxxx_xx.__x______xx_x__x_x_x_x_x(_xx__x__x____x__xxx_x);
        /// <summary>
        /// Converts x and y coordinates back to a position; the bool argument is passed through
        /// unchanged.
        /// </summary>
        public Ixlerio._x_xx__xxxx_x__x__x___._x______x_xx____x_x_x_xx __x______xx__xx___x_x___(float ___x__xxx_x_xx_____x_, float __xx__xx_xx_xx____xxxx__, bool _x__x__xx__x__x__xx)
             => _x_x___xx_x___x__xxxx_xx._xxxx_xxxxx_____x__x_xxx(___x__xxx_x_xx_____x_, __xx__xx_xx_xx____xxxx__, _x__x__xx__x__x__xx);
    }
}
