/*
 * Handles pasting clipboard items into the current sheet and rewrites link-like text in strings.
 * _xxxxxxx_xx_xx registers the items first, then takes one of four paths: a deferred paste through
 * an organizer callback, a single link inserted with a label, a single link whose title and
 * summary are fetched on a background task, or a plain paste. _xxx___x_x_x_x_xx_x_xx_ and
 * _x_xxx_xx___xx_x___xxxxx both gather index/length replacements from a match enumerator and apply
 * them in one call. ___xxx_____xxx____x collapses a bracketed text whose two halves are the same.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixlerio._x_x_xx__x__x_xxxxx___;
using Ixlerio._____xxxxx_xxx_x__xx_xxx;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx :
        IIxlerioSheet, IDisposable
    {
        public void _xxxxxxx_xx_xx(List<EditorClipboardItem> items)
        {
            // First() throws if the call returns no results. FirstOrDefault leaves the entry null
            // when no entry has _x__xx__x___x_x_x____ set.
            var defaultEntry = _xxxx___x__x__xx_xx
                .__xx_xxx__xx___xx_xx_x.___xxxxx__xxx_xx_xx___x(
                    _xxx_xxxx_xx__x_x__x_xx_, false, false, false)
                .First()._xx____xx_xx_x_xxx_xx__
                .FirstOrDefault(entry => entry._x__xx__x___x_x_x____);

            // This runs before any branch, so every path below sees the items already passed along
            // with the default entry, even when that entry is null.
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.____x__x______xx_xx__x_x(items, defaultEntry);

            // When this flag is set, the paste is handed to a callback that receives an organizer.
            // The callback uses that organizer's sheet, not the sheet read here.
            if (_xxxx___x__x__xx_xx.__x_x_xx__xx_x__xxxx__x)
            {
                __x___xxx__x_xx_x__x_x_(null, (IIxlerioOrganizer organizer,
                    bool? result)
                    => organizer.__xx_xxx__xx___xx_xx_x.___x_xx____xxx___xxxxxx(items, organizer.__x__xx_xx_xx________xx));
                return;
            }

            // Reading items[0] means this path expects at least one item. The Count checks below
            // come after it.
            var link = items[0]
                .__x_xx_xxxxxxx_xx_xx__x(false, false);

            // Both link branches need the same static flag, a link accepted by MarkdownEditorCore
            // and exactly one item. This branch also needs the sheet flag set and the check on the
            // sheet's two properties to pass.
            if (____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x &&
                _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ &&
                MarkdownEditorCore._xx__xx_x___xx_xxx_xx_(link) &&
                _xxxx___x__x__xx_xx._____x_______x_______x_(
                    _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x,
                    _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____) &&
                items.Count == 1)
            {
                var label = ____xxx_x___x____x_x__._____xx_xxxx_x_x__xx__xx(
                    _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x,
                    _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____,
                    false);

                // The link text is made of strings returned by _x_x_x__x_xx_x___xx_x_x_, placed
                // around the label and then around the link.
                var linkText = _x_x_x__x_xx_x___xx_x_x_("ô", "") + label +
                    _x_x_x__x_xx_x___xx_x_x_("r\u001E", "\u001B\u008D\u0014r") + link +
                    _x_x_x__x_xx_x___xx_x_x_("ÿ", "·9Ã\"\u0084Ï\u000CuBÏDÙ");

                // The out result is discarded. The return keeps the plain paste at the end from
                // also running.
                _xxxx___x__x__xx_xx.____xx_xx___xxx_x__xx_xx(linkText, out _);
                return;
            }

            // This branch is the counterpart of the one above, taken when the sheet flag is false
            // and a second static flag is set.
            if (____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x &&
                !_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xxx__x_xx__x__x__x_ &&
                MarkdownEditorCore._xx__xx_x___xx_xxx_xx_(link) &&
                _x_x_____xx__xx_x____x_x._x_x_x_x_xx____xx_x_xx_x &&
                items.Count == 1)
            {
                // The sheet is captured before Task.Run, so the background work writes to the
                // sheet that was current at paste time even if it changes meanwhile.
                var currentSheet = _xxxx___x__x__xx_xx
                    .__x__xx_xx_xx________xx;

                // This call runs synchronously with the link before the background fetch starts,
                // and both of its outputs are ignored.
                ____x_x_xxx_____xx(link, out _, out _);

                // Add asynchronously to not become unresponsive.
                Task.Run(
                    () =>
                    {
                        try
                        {
                            // A null or empty result from this call, made with the argument 1000,
                            // means nothing is inserted at all.
                            var title = _xx_x_x___x__xx_x___x_
                                ._x_x_x_xxxx_xx___xx_x_(
                                    link,
                                    1000);

                            if (!string.IsNullOrEmpty(title))
                            {
                                title = __x_x___xxx_x_____x_____(title);

                                var text =
                                    _x_x_x__x_xx_x___xx_x_x_("t", "\u0008$5ÍÅ#uÅË¥t") + title +
                                    _x_x_x__x_xx_x___xx_x_x_("ô\u0098", "ó7Æ·_\u0096\u009FÚ9") + link +
                                    _x_x_x__x_xx_x___xx_x_x_("Ë", "T½\u0090@\u0097js6î");

                                // The richer text with a summary replaces the title-and-link text
                                // only when content is non-null and error equals either of two
                                // helper-built strings. Otherwise the earlier text is kept.
                                var content = _xx_x_x___x__xx_x___x_
                                    .____x_xxx_x__x___xxxx_(
                                        link,
                                        out var error);

                                if (content != null && (error == _x_x_x__x_xx_x___xx_x_x_("ðÿâêÐ\u0082Ñß", "") ||
                                    error == _x_x_x__x_xx_x___xx_x_x_("", "")))
                                {
                                    var summary = MarkdownEditorCore._x_x__xx____xx__xx__x___(
                                        content);

                                    text =
                                        _x_x_x__x_xx_x___xx_x_x_("/ZÙ", "}Ø¿^\u008B<¦/") + title +
                                        _x_x_x__x_xx_x___xx_x_x_("*V", "\u0006Õ½Ý£à'ÊÜÆ\u0088ö") + summary +
                                        _x_x_x__x_xx_x___xx_x_x_("b\u000Fq", "g2\u0082/ÆÎ]Ï\u000EåÔ\u0083Ñ") + link +
                                        _x_x_x__x_xx_x___xx_x_x_(" ", "*R(dg.");
                                }

                                // The insert goes through the captured sheet's
                                // _x_x_xx___xxx__x__xx__x properties rather than rereading the
                                // current sheet from the background thread.
                                _xx_xx_x__x_x__xxx__xx(
                                    currentSheet._x_x_xx___xxx__x__xx__x.
                                        __x_x_xxx_x_xxxxx__x_xx,
                                    currentSheet._x_x_xx___xxx__x__xx__x.
                                        __x__x___xxx_x_____xxx_,
                                    link,
                                    text
                                );
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any exception in the task is caught here and passed on with its full
                            // text and the number 6856, so it is not left unobserved in the
                            // discarded task.
                            _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(
                                ____x_x_xx_x_x_____x_x_x.
                                    _____x__xxx_xx_xxxx_xx__(
                                        _x_x_x__x_xx_x___xx_x_x_("", "") + $"{ex}"),
                                6856);
                        }
                    });

                return;
            }

            // This is the fallback for every case the branches above did not take. It is the same
            // call the deferred callback makes, here with the current sheet.
            _xxxx___x__x__xx_xx.__xx_xxx__xx___xx_xx_x.___x_xx____xxx___xxxxxx(
                items,
                _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx);
        }

        /// <summary>
        /// Each match reported for text is rewritten by _xxx_x__x__xxxx_____xxx according to mode,
        /// and the changed ones are collected as replacements applied in a single pass.
        /// </summary>
        private string _xxx___x_x_x_x_xx_x_xx_(
            string text,
            _xx___x_xx_x_x__xxxxxxx mode)
        {
            var replacements
                = new List<_x_xxxxxxx___xxxxxx_x__x>();

            ____xxx_xx_____x_x_x_x__.
                _x_xxx_xxx_xx_x_x_x__xx_(
                    text,
                    (index,
                        match) =>
                    {
                        // Three MarkdownEditorCore checks are tried in order. The first that
                        // succeeds decides found and supplies suffix, and the later ones are
                        // skipped.
                        var found = MarkdownEditorCore.__x_xx_____x_x___x_xxx(
                            match,
                            out var suffix);

                        if (!found)
                        {
                            found = MarkdownEditorCore._xx_x____xx_x_xxx___xxx(
                                match,
                                out suffix);
                        }

                        if (!found)
                        {
                            found = MarkdownEditorCore
                                .___x_xx__x___xx_x__x_xx(
                                    match,
                                    1000,
                                    out suffix);
                        }

                        if (!found)
                        {
                            // When no check succeeds, the match is cut at the first occurrence of
                            // one string. The suffix is then taken from the last occurrence of
                            // another string within the shortened match.
                            var position =
                                match.IndexOf(_x_x_x__x_xx_x___xx_x_x_("6", ""));

                            if (position != -1)
                                match =
                                    match.Remove(position);

                            position
                                = match.LastIndexOf(_x_x_x__x_xx_x___xx_x_x_("\u0016", "Å`ÈIÍV"));

                            if (position != -1)
                            {
                                suffix =
                                    match.Substring(position);
                            }
                        }

                        // found is passed through, so the rewrite can tell a recognised match from
                        // the fallback one.
                        var replaced = _xxx_x__x__xxxx_____xxx(
                            match,
                            mode, found,
                            suffix,
                            out _, ___xxx_x__x_xxxxx__x__);

                        // Unchanged matches are not recorded. If match was shortened above, the
                        // recorded length covers only the kept part.
                        if (replaced != match)
                        {
                            replacements.Add(
                                new _x_xxxxxxx___xxxxxx_x__x(
                                    index,
                                    match.Length,
                                    replaced));
                        }
                    });

            // All replacements carry the index and length of the original text and are applied
            // together, so earlier edits do not shift later positions.
            return _x_xxxxxxx___xxxxxx_x__x.__xxxx_x_xxx_x___xxx__x_(text, replacements);

        }

        /// <summary>
        /// Every match reported by __x_xx_xxxx__x_x_x_x____ is replaced with an empty string, which
        /// removes it from the text.
        /// </summary>
        private string _x_xxx_xx___xx_x___xxxxx(string text)
        {
            var replacements
                = new List<_x_xxxxxxx___xxxxxx_x__x>();

            ____xxx_xx_____x_x_x_x__.
                __x_xx_xxxx__x_x_x_x____(
                    text,
                    (index,
                        match) =>
                    {
                        replacements.Add(
                        new _x_xxxxxxx___xxxxxx_x__x(
                            index,
                            match.Length,
                            ""));
                    });

            return _x_xxxxxxx___xxxxxx_x__x.__xxxx_x_xxx_x___xxx__x_(text, replacements);
        }

        /// <summary>
        /// This collapses "[s](s)" to s when both halves are equal. For "[abcd](abcd)", the length
        /// is 12, so length=4, start=1 and secondStart=7. The checks find '[' at 0, ']' at 5, '('
        /// at 6 and ')' at 11, and both substrings are "abcd", so "abcd" is returned. The
        /// even-length rule makes the halves the same size. The &gt;8 rule means "[ab](ab)" stays
        /// as it is. Any other text is returned unchanged.
        /// </summary>
        private string ___xxx_____xxx____x(string text)
        {
            if (text.Length > 8 && text.Length % 2 == 0)
            {
                int length = text.Length / 2 - 2;
                int start = 1;
                int secondStart = text.Length / 2 + 1;

                if (text[start - 1] == '[' &&
                    text[secondStart - 1] == '(' &&
                    text[start + length] == ']' &&
                    text[secondStart + length] == ')')
                {
                    var first = text.Substring(start, length);
                    var second = text.Substring(secondStart, length);

                    if (first == second)
                    {
                        return first;
                    }
                }
            }

            return text;
        }
    }
}
