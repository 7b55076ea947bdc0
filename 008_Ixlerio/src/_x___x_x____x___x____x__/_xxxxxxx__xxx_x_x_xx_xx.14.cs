/*
 * Works out and applies edits for typed, pasted and image input in the sheet. One method computes
 * a replacement for the text before the caret when particular strings are typed. The others send
 * pasted HTML, plain text and bitmaps either to cell insertion or to ordinary text insertion.
 * TableInsert narrows a replacement to the part that differs between the old range text and the
 * new text, by trimming their common prefix and suffix, before it deletes and inserts. Most
 * branches read shared state: the selection, the flag _xxx___x_xxxx_x__x__x_x_ on
 * _xxxx___x__x__xx_xx, and strings returned by _x_x_x__x_xx_x___xx_x_x_.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;
namespace Ixlerio._x___x_x____x___x____x__
{
    public partial class _xxxxxxx__xxx_x_x_xx_xx : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Returns the text that should replace what lies before the caret, or null when no case
        /// applies. When the flag on ____xxx_x___x____x_x__ is false, or the start line passes
        /// __xx_x__x___x_x___xx_x, lineText itself comes back unchanged. replaced and blockReplaced
        /// become true only in the block branch, and then both are set together.
        /// </summary>
        internal string __x__x__xxxx_x___x_x(string typedText, Ixlerio._x_x_xx__x__x_xxxxx___.__xxx_xxxxx_xxxx__xx_x_ selection, out bool replaced, out bool blockReplaced)
        {
            string blockResult;
            // lineText is the start line cut at the start column, so every later comparison looks
            // only at the characters before the caret; a column of 0 gives an empty string.
            string lineText = ____xxx_x___x____x_x__.__x__x_____x_x_xx___xxx(selection._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx).Substring(0, selection._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_);
            replaced = false;
            blockReplaced = false;
            string result = null;
            if (!____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x || ____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(selection._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx))
            {
                return lineText;
            }
            // When this check on the start and end points succeeds, the edit is worked out by
            // running the block through a separate organizer instead of by matching strings.
            if (____xxx_x___x____x_x__._xx__xx___x__xxx_x___x__(selection._x_x_xx___xxx__x__xx__x, selection._xx_x_x_x_xxx____xx_____))
            {
                int blockOffset;
                string blockMarker;
                // blockOffset is the column where blockText begins on the line, so both selection
                // columns are shifted by it to index into blockText.
                string blockText = ____xxx_x___x____x_x__._x_x_xx___xxx_xxx_xx__xx(selection._x_x_xx___xxx__x__xx__x, true, out blockOffset, out blockMarker);
                int startOffset = selection._x_x_xx___xxx__x__xx__x.__x__x___xxx_x_____xxx_ - blockOffset;
                int endOffset = selection._xx_x_x_x_xxx____xx_____.__x__x___xxx_x_____xxx_ - blockOffset;
                // The insert at endOffset comes before the insert at startOffset; inserting at the
                // start first would push the end position right by the length of the first marker.
                // Every occurrence of blockMarker is then removed from the script.
                string script = blockText.Insert(endOffset, Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x____xx_x__xxxx__xxx___).Insert(startOffset, Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_.______xx_x__xxxxx_x___x_).Replace(blockMarker, "");
                blockResult = null;
                // blockResult is captured by the lambda and read after the call; it stays null
                // unless the callback reaches the assignment below.
                MarkdownEditorCore._______xx_x_xx_x__x(script, true, new Action<IIxlerioOrganizer>((IIxlerioOrganizer organizer) =>
                {
                    // Copies the sheet's flag onto the organizer so that the conversion runs under
                    // the same setting.
                    organizer._xxx___x_xxxx_x__x__x_x_ = _xxxx___x__x__xx_xx._xxx___x_xxxx_x__x__x_x_;
                    string converted;
                    bool isList, changed;
                    converted = organizer._x_x___xx_xx____xx___(typedText, organizer.__x__xx_xx_xx________xx, out isList, out changed);
                    if (converted != null)
                    {
                        // Writes converted over the span from column 0 of the organizer's start
                        // line up to its selection start.
                        organizer._xx__xxxx___xx_xxx_x_x(converted, new Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx(organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x.__x_x_xxx_x_xxxxx__x_xx, 0), organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, out changed, false);
                        Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx blockStart, blockEnd;
                        organizer.__x___garvabex_x._xxxx_x____xxxx__x__x_(organizer.__x___garvabex_x._x___x___x____x_x__x_x, true, out blockStart, out blockEnd);
                        // Reads the rewritten text back from the block start to the organizer's
                        // selection start, and this becomes the replacement.
                        blockResult = organizer.__x___garvabex_x._____xx_xxxx_x_x__xx__xx(blockStart, organizer.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, false);
                    }
                }));
                if (blockResult != null)
                {
                    blockResult = blockResult.Replace(_x_x_x__x_xx_x___xx_x_x_("Ö", ")§\u0018óms\u009CU*±Ô"), Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__.___xxxxx____xxxxx___x_x_);
                    // Remove(blockOffset) keeps the first blockOffset characters, so result is
                    // that prefix followed by blockResult; for lineText "ab> x" and blockOffset 2
                    // the prefix is "ab".
                    result = lineText.Remove(blockOffset);
                    result = result.Insert(blockOffset, blockResult);
                    replaced = true;
                    blockReplaced = true;
                }
                // result is still null here when the organizer produced nothing, with both flags
                // left false.
                return result;
            }
            if (_xxxx___x__x__xx_xx._xxx___x_xxxx_x__x__x_x_)
            {
                // The cases below are backslash-escaped forms of the bullet markers, one to six
                // heading hashes and the quote marker, each followed by a space; only an exact
                // match of the whole text before the caret selects one.
                if (typedText == _x_x_x__x_xx_x___xx_x_x_("í", "Nxh\u009E~çf¸]c\u0089_"))
                {
                    switch (lineText)
                    {
                        case "\\* ":
                            result = _x_x_x__x_xx_x___xx_x_x_("_\\", "gådÃ5Åä");
                            break;
                        case "\\- ":
                            result = _x_x_x__x_xx_x___xx_x_x_("DP", "(\u001Eð2«ö\u0093Íì");
                            break;
                        case "\\+ ":
                            result = _x_x_x__x_xx_x___xx_x_x_("(*", "");
                            break;
                        case "\\# ":
                            result = _x_x_x__x_xx_x___xx_x_x_("ÈÒ", "ðÒ\u0010\u0018h");
                            break;
                        case "\\> ":
                            result = _x_x_x__x_xx_x___xx_x_x_("\u0084á", "^|nqÍ\u0019:P\u0007p");
                            break;
                        case "\\#\\# ":
                            result = _x_x_x__x_xx_x___xx_x_x_("\u0001\n\u0010", "");
                            break;
                        case "\\#\\#\\# ":
                            result = _x_x_x__x_xx_x___xx_x_x_("°¹\u0082\u0088", "À-ÁãTT[\u001B");
                            break;
                        case "\\#\\#\\#\\# ":
                            result = _x_x_x__x_xx_x___xx_x_x_("dmv\u007FC", "\u0097`\u0007HMEþf±¡");
                            break;
                        case "\\#\\#\\#\\#\\# ":
                            result = _x_x_x__x_xx_x___xx_x_x_("", "Ûï\u00976¨Ò\u007FV_¡Pt¼±×");
                            break;
                        case "\\#\\#\\#\\#\\#\\# ":
                            result = _x_x_x__x_xx_x___xx_x_x_("U^§¨±º\u0080", "\u007FnÔ³(\u0010\n");
                            break;
                    }
                    // This check runs whatever the switch did, so a numbered-list result can
                    // overwrite a result set above.
                    if (lineText.EndsWith(_x_x_x__x_xx_x___xx_x_x_("\u001Dfo", "ÆÝÀÛ")))
                    {
                        // The last three characters are dropped before a helper string is
                        // appended, and the parser below sees this rewritten line.
                        lineText = lineText.Remove(lineText.Length - 3) + _x_x_x__x_xx_x___xx_x_x_("\u0085\u0092", "u\u00AD0X\u0085»");
                        ParagraphBlockType listType;
                        int number;
                        string prefix;
                        __xxxx____x_xxx____x listInfo;
                        listType = ____xxx_x___x____x_x__.______x_x___xxx_x____xx(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x, _xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._xx_x_x_x_xxx____xx_____, out listInfo, false);
                        int indent, level;
                        // A result is produced only when the line parses as a numbered item and
                        // the current block is not already BulletOrdered. It is the parsed prefix
                        // and number followed by a fixed string; for example, prefix "  " and
                        // number 4 give "  4" plus that string.
                        if (Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._x__x____xxxx_xx_x__x(lineText, out indent, out number, out level, out prefix) && listType != ParagraphBlockType.BulletOrdered)
                        {
                            result = $"{prefix}{number}" + _x_x_x__x_xx_x___xx_x_x_("V_", "³d\u0007Yõ\u0084ó;?²ãVÈ");
                        }
                    }
                }
                else if (typedText == _x_x_x__x_xx_x___xx_x_x_("ÎÄ", ""))
                {
                    // These are exact comparisons against the whole text before the caret: any of
                    // the first six lines gives one result, any of the next three gives another,
                    // and any other line leaves result null.
                    if (lineText == _x_x_x__x_xx_x___xx_x_x_("\u0089öÃ¶ªØ\\Z", "\u001D'CN1ºn") || lineText == _x_x_x__x_xx_x___xx_x_x_("\u0091\u008Fû¾´", "U76\u000BCe\u0085\u0098óï") || lineText == _x_x_x__x_xx_x___xx_x_x_("S&Ú¨ÓË", "½ªò\u00185") || lineText == _x_x_x__x_xx_x___xx_x_x_("Û¤µÀøöì", "Q/Ê<\u0080ZÌ\u009EN¼Ú\u0090,") || lineText == _x_x_x__x_xx_x___xx_x_x_("\u0012\u000E\0>", "") || lineText == _x_x_x__x_xx_x___xx_x_x_("%PHF|", "\u001D·ò=\u0099Aä«Õ#&+")) { result = _x_x_x__x_xx_x___xx_x_x_("jn", "\u0002¿Ó±M®»'Î"); }
                    else if (lineText == _x_x_x__x_xx_x___xx_x_x_("", "Và^\u0094\u009C") || lineText == _x_x_x__x_xx_x___xx_x_x_("", "èûË\u0017Ë%ü©·\u0090") || lineText == _x_x_x__x_xx_x___xx_x_x_("È³\u00AD\u0085YQ", "ãª\u001A@\u009Döfm")) { result = _x_x_x__x_xx_x___xx_x_x_("èê", "«\u0084X;£¨å·¦*"); }
                }
                else if (typedText == _x_x_x__x_xx_x___xx_x_x_("½Å", ""))
                {
                    // Seven accepted line texts all give the same result.
                    if (lineText == _x_x_x__x_xx_x___xx_x_x_("Ä²\u008B\u0080", "¿Ù]¡") || lineText == _x_x_x__x_xx_x___xx_x_x_("®Ö¼µ", "\u0097æDÀût\u008B´Ïd:\u000CÆ¯") || lineText == _x_x_x__x_xx_x___xx_x_x_("^WÝ¥", "") || lineText == _x_x_x__x_xx_x___xx_x_x_("\u0014b\npI", "") || lineText == _x_x_x__x_xx_x___xx_x_x_(">F\u000Ct\u0002", "ôRëß\u0001ª¿") || lineText == _x_x_x__x_xx_x___xx_x_x_("\u0085ÍÊ²Ø", "Ðå\u000E\u0015Þ") || lineText == _x_x_x__x_xx_x___xx_x_x_("ñ\u0099çï\u0095ý", "r\u0013×P\u00853¢ûI")) { result = _x_x_x__x_xx_x___xx_x_x_("A^W\u008B", ""); }
                }
                else if (typedText == _x_x_x__x_xx_x___xx_x_x_("|\u0003", "·³ïÄï\"\u0088}¤"))
                {
                    string suffix = _x_x_x__x_xx_x___xx_x_x_("¶Õ¤$", "»Cà\u000BîË");
                    // The length guard keeps Substring from receiving a negative start index when
                    // lineText is shorter than suffix.
                    if (lineText.Length >= suffix.Length && lineText.Substring(lineText.Length - suffix.Length, suffix.Length) == suffix)
                    {
                        result = _x_x_x__x_xx_x___xx_x_x_("ÒÙ", "\u00029\u0004·c") + Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x_xxx_x____x___x___x + _x_x_x__x_xx_x___xx_x_x_("³º", "_Ñ\t]u\u0015\u008E");
                    }
                }
            }
            else if (typedText == _x_x_x__x_xx_x___xx_x_x_(">", ""))
            {
                // This comparison is reached only when the flag is off, and it uses the same
                // grouping as above: six lines give one result and three give another.
                if (lineText == _x_x_x__x_xx_x___xx_x_x_("¢¯Í½ù", "\u0016é\u001Fiô×ùäY~") || lineText == _x_x_x__x_xx_x___xx_x_x_("['S", "¶¿Q8d¿") || lineText == _x_x_x__x_xx_x___xx_x_x_("ô\u0080Â´", "") || lineText == _x_x_x__x_xx_x___xx_x_x_("÷Ä°¯", "\u0099ý$\"\u007F") || lineText == _x_x_x__x_xx_x___xx_x_x_("Fy", ":J\u0090\u0008ì") || lineText == _x_x_x__x_xx_x___xx_x_x_(":zu", "")) { result = _x_x_x__x_xx_x___xx_x_x_("]W", "¿KP\u00158\u0010ûn"); }
                else if (lineText == _x_x_x__x_xx_x___xx_x_x_("S\u00A0ÜöÈ", "ÛÜKuõFÖ") || lineText == _x_x_x__x_xx_x___xx_x_x_("\u0097«\u0087", "HÄ\u0001¾\u007F") || lineText == _x_x_x__x_xx_x___xx_x_x_("¬Èâü", ";§°ø\u001DUãpo\u0016:")) { result = _x_x_x__x_xx_x___xx_x_x_("\u0086\u0094", "ý§¿Hiû2\u001D3y"); }
            }
            // Branches that match nothing return null here, whereas the early return gives back
            // lineText.
            return result;
        }
        /// <summary>
        ///   Alias of "TableInsert(string nextcode, Point from, Point to, nostorepaint = false)".</summary>
        public void _xx_xx_x____x_x__x__xxxx(string nextCode, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx from, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx to, out bool changed, bool noStorePaint = false)
        {
            // Forwards the call with mergeWithPrevious set to false.
            TableInsert(nextCode, from, to, out changed, noStorePaint, false);
        }
        /// <summary>
        ///    Insert nextcode into table between Point "from" and Point "to"</summary>
        private void TableInsert(string nextCode, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx from, Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx to, out bool changed, bool noStorePaint, bool mergeWithPrevious)
        {
            changed = false;
            // When the range already holds nextCode, the method returns with changed false and
            // makes no delete, insert or bracketing call.
            string oldText = ____xxx_x___x____x_x__._____xx_xxxx_x_x__xx__xx(from, to, false);
            if (oldText == nextCode)
            {
                return;
            }
            int prefixLength = CommonPrefixLength(oldText, nextCode);
            // The suffix is measured only on what follows the common prefix, so the two never
            // overlap; old "aa" and new "aaa" give a prefix of 2 and a suffix of 0.
            int suffixLength = CommonSuffixLength(oldText.Substring(prefixLength), nextCode.Substring(prefixLength));
            int insertLength, endOffset;
            // When nothing is shared at either end, the whole range is replaced as given.
            if (prefixLength > 0 || suffixLength > 0)
            {
                // Worked example: old "abcXdef" and new "abcYYdef" give a prefix of 3 and a suffix
                // of 3. insertLength is 8-6 = 2, so nextCode becomes "YY", and endOffset is 7+2-8
                // = 1. from then moves 3 positions and to lies 1 position past the new from, so
                // only "X" is replaced.
                insertLength = System.Math.Max(0, nextCode.Length - (prefixLength + suffixLength));
                endOffset = System.Math.Max(0, oldText.Length + insertLength - nextCode.Length);
                nextCode = nextCode.Substring(prefixLength, insertLength);
                from = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(from, prefixLength, false);
                to = ____xxx_x___x____x_x__._xx____x_x____x_xx_xxx_x(from, endOffset, false);
            }
            // This call and the call at the end of the method bracket the delete and the insert;
            // mergeWithPrevious goes only to this opening call.
            _x__xx_x__xx__xxxxx_xx_(_x_x_x__x_xx_x___xx_x_x_(">\u0010öéáîõÍ×Âï¡»¾¸\u0083\u008E\u0080\u0092®eeu|", "_É\u000F?n°z\u0001"), mergeWithPrevious);
            bool lineChanged;
            // The delete runs only for a non-empty range; a pure insertion, such as old "ab" and
            // new "aXb", leaves from equal to to.
            if (from != to)
            {
                ____xxx_x___x____x_x__._xxx_xx___xxx_xx_xx_xxx(from, to, _xxx_xxxx_xx__x_x__x_xx_, out lineChanged, noStorePaint);
            }
            // A pure deletion leaves nextCode empty and skips this step; changed is written only
            // by the insert call.
            if (nextCode.Length > 0)
            {
                ____xxx_x___x____x_x__._x__x___xxxx_x_x___xx_(from, nextCode, _xxx_xxxx_xx__x_x__x_xx_, out lineChanged, out changed, noStorePaint);
            }
            _xxxxxx__x__x__x____xx_(_x_x_x__x_xx_x___xx_x_x_("SO[JDI\u0010.*-2\u0002\u001E\u0019\u001DàãÿÿÍÇÃÓÞ", "\r!Â)\u00910.ã)ß"));
        }
        /// <summary>
        /// Counts the leading characters the two strings share, comparing char by char; "table" and
        /// "tablet" give 5, and an empty string gives 0.
        /// </summary>
        private static int CommonPrefixLength(string first, string second)
        {
            int length = System.Math.Min(first.Length, second.Length);
            for (int i = 0; i < length; i++)
            {
                if (first[i] != second[i])
                {
                    return i;
                }
            }
            return length;
        }
        /// <summary>
        /// Counts matching characters backwards from the ends; "abc" and "xbc" give 2, and a string
        /// that is wholly the tail of the other returns its full length.
        /// </summary>
        private static int CommonSuffixLength(string first, string second)
        {
            int length = System.Math.Min(first.Length, second.Length);
            for (int i = 0; i < length; i++)
            {
                if (first[first.Length - 1 - i] != second[second.Length - 1 - i])
                {
                    return i;
                }
            }
            return length;
        }
        /// <summary>
        /// Saves the bitmap under a new file name in the directory returned for the caret, then
        /// inserts markup naming that file at the caret. It does nothing when
        /// __x___xxx___x________xx_ is off or the caret line passes the same plain check used
        /// above.
        /// </summary>
        public void _x___x___x_x__xxx_xx_x__(SKBitmap bitmap)
        {
            if (!_xxxx___x__x__xx_xx.__x___xxx___x________xx_)
            {
                return;
            }
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
            if (!____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x || ____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(caret.__x_x_xxx_x_xxxxx__x_xx))
            {
                return;
            }
            // A fresh Guid on each call keeps file names from colliding with earlier images. The
            // name is a base taken from the shared object, a separator, the Guid, another
            // separator and the extension.
            Guid id = Guid.NewGuid();
            string extension = _x_x_____xx__xx_x____x_x.___x_xxx__xxxxxx_____;
            string fileName = _xxxx___x__x__xx_xx.___x_x_xx__xx__x_____xxx + _x_x_x__x_xx_x___xx_x_x_("S", "0ßØ\u0093ß\n8\u0092") + $"{id}" + _x_x_x__x_xx_x___xx_x_x_("=", "r'ð\u0088Z\u0015*") + extension;
            string filePath = System.IO.Path.Combine(____xxx_x___x____x_x__.___xxx__xx_xxxx_xx_xx___(caret), fileName);
            string markup;
            // Any exception while saving is logged with code 6720 and ends the method, so no
            // markup is inserted for a failed save.
            try
            {
                MarkdownEditorCore.__x_xx_xxx__xxxxxx_xx__x(bitmap, filePath, _x_x_____xx__xx_x____x_x._xx____xx__x__xx_x____x, _x_x_____xx__xx_x____x_x.__xxxxxx__xx_xxxxxx_x_);
            }
            catch (Exception ex)
            {
                _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("S}JFT\\\u001F2\"t(\u0003\u001F\u0015W\u001CìøþûÑ\u0088ËÃÏ\u00AD¥µù\u0090\u0086\u009D\u0081\u0099*+WaCB^AU,$kx", "") + $"{ex}", Array.Empty<object>()), 6720);
                return;
            }
            // The method also stops, logging code 6724, when the save returned but no file exists
            // at filePath.
            if (!System.IO.File.Exists(filePath))
            {
                _xx____xx__xx__x_x___xxx._____xx___xx_x_x_xx_x_x_(WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x.____x_x_xx_x_x_____x_x_x._____x__xxx_xx_xxxx_xx__(_x_x_x__x_xx_x___xx_x_x_("", "\u001E\u000CÀ,¹\u0017h]CÛAv") + filePath, Array.Empty<object>()), 6724);
                return;
            }
            // The file is registered before its markup is inserted.
            AddImageFile(filePath);
            markup = _x_x_x__x_xx_x___xx_x_x_("p\u0003\u0002N", "") + fileName + _x_x_x__x_xx_x___xx_x_x_("\u0006", "");
            // When this check on the caret line holds, an extra string is placed in front of the
            // markup.
            if (____xxx_x___x____x_x__.__xx_x_x_x___x__x____x(caret.__x_x_xxx_x_xxxxx__x_xx))
            {
                markup = _x_x_x__x_xx_x___xx_x_x_("\u0098", "") + markup;
            }
            bool lineChanged, textChanged;
            ____x_x_xxx_____xx(markup, out lineChanged, out textChanged);
        }
        private void AddImageFile(string filePath)
        {
            _xxxx___x__x__xx_xx.___x__xxx___x_x_x_x_xx(filePath);
        }
        /// <summary>
        /// Converts pasted HTML to text and inserts it either as clipboard cells or as text, using
        /// the same plain check as the other methods.
        /// </summary>
        public void _xxx__x_xx____xx_x_x_xx_(string html, bool preserveStyle)
        {
            Ixlerio._x_x_xx__x__x_xxxxx___._xx___x_xx_x_x__xxxxxxx caret = _xxx____xx_x_xx__xxxxx._x____x___x_xx_xx_xx__x_;
            bool isPlain = !____xxx_x___x____x_x__._xxxxx__xxx_x____xx_xx_x || ____xxx_x___x____x_x__.__xx_x__x___x_x___xx_x(caret.__x_x_xxx_x_xxxxx__x_xx);
            string text = Ixlerio._____xxxxx_xxx_x__xx_xxx._xxxxx_____xx__xx______.__xx_x_x_xxxxxxx__x__x__(html, false, false, preserveStyle);
            // The substitution runs only when the raw HTML contains this constant, but it acts on
            // the converted text.
            if (html.Contains(Ixlerio._x_x_xx__x__x_xxxxx___._xx__xx__x_xx__x___x_xx_._x__xx_xx__x__xxxxx__xxx))
            {
                text = text.Replace(_x_x_x__x_xx_x___xx_x_x_("(#", ""), _x_x_x__x_xx_x___xx_x_x_("Á", ""));
            }
            // Plain lines get one transform; other lines get the caret-aware transform only when
            // that setting is on.
            if (isPlain)
            {
                text = _x_xxx_xx___xx_x___xxxxx(text);
            }
            else if (_x_x_____xx__xx_x____x_x._xx_xx_x_x_xxx_xxx_xx_x)
            {
                text = _xxx___x_x_x_x_xx_x_xx_(text, caret);
            }
            List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> cells = null;
            string converted;
            // In the plain case cells stays null, so the text is always inserted as text;
            // otherwise a non-null list from the cell parser takes precedence.
            if (isPlain)
            {
                converted = MarkdownEditorCore._x__xx__x_xx__x__x__x__(text, true, false);
            }
            else
            {
                converted = text;
                cells = MarkdownEditorCore.___xxx______x_xx_xx_x_xx(converted);
            }
            if (cells != null)
            {
                _xxxxxxx_xx_xx(cells);
            }
            else
            {
                _x___x___x_x__xxx_xx_x__(converted, false);
            }
        }
        /// <summary>
        /// Inserts pasted text. It is parsed into cells only when the flag is on, not every line is
        /// a table row, and the current start line passes _xxx__________xxxx_; in every other case,
        /// including a null parse, text and option go to text insertion.
        /// </summary>
        public void __x____x__xx_xx__xxxxx(string text, bool option)
        {
            bool hasTableRows;
            bool hasOtherRows;
            bool onlyTableRows;
            List<Ixlerio._x_x_xx__x__x_xxxxx___.EditorClipboardItem> cells;
            string[] lines;
            int maxColumns;
            AnalyzeLines(text, out hasTableRows, out hasOtherRows, out lines, out maxColumns);
            // Split always yields at least one line, so onlyTableRows is true exactly when every
            // line is a table row.
            onlyTableRows = hasTableRows && !hasOtherRows;
            cells = null;
            if (_xxxx___x__x__xx_xx._xxx___x_xxxx_x__x__x_x_ && !onlyTableRows && ____xxx_x___x____x_x__._xxx__________xxxx_(_xxxx___x__x__xx_xx.__x__xx_xx_xx________xx._x_x_xx___xxx__x__xx__x))
            {
                cells = MarkdownEditorCore.___xxx______x_xx_xx_x_xx(text);
            }
            if (cells != null)
            {
                _xxxxxxx_xx_xx(cells);
            }
            else
            {
                _x___x___x_x__xxx_xx_x__(text, option);
            }
        }
        /// <summary>
        /// Splits only on '\n', so any '\r' stays at the end of each piece, and a trailing newline
        /// adds a final empty piece that is classified like the others; "a\nb" yields two lines.
        /// maxColumns is the largest column count among lines that pass the row check, or 0 if none
        /// do.
        /// </summary>
        private void AnalyzeLines(string text, out bool hasTableRows, out bool hasOtherRows, out string[] lines, out int maxColumns)
        {
            hasTableRows = false;
            hasOtherRows = false;
            lines = text.Split(new char[] { '\n' });
            maxColumns = 0;
            foreach (string line in lines)
            {
                int columns;
                if (Ixlerio._x_x_xx__x__x_xxxxx___.____xxx_xx_____x_x_x_x__._xxxx____xx___xx_x_xxxx_(line, out columns))
                {
                    hasTableRows = true;
                    maxColumns = System.Math.Max(maxColumns, columns);
                }
                else
                {
                    hasOtherRows = true;
                }
            }
        }
    }
}
