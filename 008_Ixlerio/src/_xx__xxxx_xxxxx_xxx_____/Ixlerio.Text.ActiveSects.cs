/*
 * Turns a source path into one the document can reference, edits paragraph text in place, runs two
 * flag-guarded operations and breaks a paragraph into styled runs. Paths are resolved in one of
 * three ways. Local relative paths pass through unchanged. Paths already under the document's
 * subfolder are cut down to relative form. Any other path is copied or fetched to a new file named
 * with a GUID, and a callback fires once the copy is done. The run builder splits table lines into
 * cells and, in one editing mode, splits each cell again. It keeps a running character offset so
 * each piece's runs know where they start.
 */
using System;
using System.Collections.Generic;
using System.IO;
using HtmlAgilityPack;

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____;

public partial class _xxxx__x_____xxx__xxx_xx : IIxlerioSheet, IDisposable
{
    /// <summary>
    /// The return value is the path to store, and the title comes back through an out parameter. If
    /// the relative-path check throws, the path is reported and the method returns null with an
    /// empty title.
    /// </summary>
    private string __x__xx__x__xx_x__xxx_x_(string path, Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position,
        bool isRemote, string extension, out string title, Action<string> onCopied)
    {
        // A local path that is not rooted is returned as is, with its file name minus extension as
        // the title.
        if (!isRemote)
        {
            try
            {
                if (!Path.IsPathRooted(path))
                {
                    title = Path.GetFileNameWithoutExtension(path);
                    return path;
                }
            }
            catch (Exception)
            {
                __x_x______x_xx_x_xxxx__.____xxxxx___xx__xx_x__x_(
                    WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx.__xxxxxx_xx__x_xx__xxxx_(
                        _________xx_x_x__x__x__x("=\u001CìæâþðÂ\u008CÚÔ·©£¿¹Ä\u008A\u0096\u009Dsm|e'\u0004", "Ù_ \u001BF")
                        + path), 7307);
                title = "";
                return null;
            }
        }

        // Both the folder and the candidate path have backslashes turned into forward slashes, so
        // the prefix test works whichever separator style the caller used.
        string folder = ___x_xxx___xxx_x_x___x__.________xx_x___xxxxxx__(position).Replace('\\', '/');
        if (path.
            Replace('\\', '/').StartsWith(folder + _________xx_x_x__x__x__x(@"´", "")
                                            + __xx_xx___xx_x__xx__x_x_.___xxxx_xxxx___xxxxxx_xx))
        {
            title = Path.GetFileNameWithoutExtension(path);
            // This cuts off the folder and the one character after it. For example, folder
            // "C:/doc" (length 6) and path "C:/doc/x/a.png" give "x/a.png".
            return path.Substring(folder.Length + 1);
        }

        // A fresh GUID makes the copied file's name unique, so repeated imports of the same source
        // never overwrite each other.
        Guid id = Guid.NewGuid();
        string relativePath = __xx_xx___xx_x__xx__x_x_.___xxxx_xxxx___xxxxxx_xx + _________xx_x_x__x__x__x("d", "jÁ\u0090\u008EÉßç\u0087Ï\u0001+³5¦T÷»") + $@"{id}{extension}";
        string targetPath = Path.Combine(folder, relativePath);
        if (isRemote)
        {
            // After the remote copy finishes, the callback looks the new relative path up in the
            // folder and calls a method on any match. It then passes the absolute target path to
            // onCopied, if one was given.
            MarkdownRegexHelper.___xxxxxx_x_xxxxx_x_xx(path, false, 
                targetPath, () =>
                {
                    Ixlerio._x__xx__xx__x_x___xx_x_x._xx__x_xx_x__xxx__xx_x__._xx_xxx_x_xxxx__x_xx___._x__x____x_____xxxx_xxxx(
                        relativePath, folder)?.____xx__xxxx___x__x__xx_(0);
                    onCopied?.Invoke(targetPath);
                });
            title = "";
            if (title.Contains(extension))
            {
                title = path.Substring(path.LastIndexOf('/') + 1);
                title = title.Substring(0, title.Length - (extension.Length + 1));
            }
        }
        else
        {
            // A missing local file is passed to the optional resolver delegate. A null result
            // keeps the original path.
            if (!File.Exists(path) && __xx_xx___xx_x__xx__x_x_.__xxx_x__x___xx_x___x_xx != null)
            {
                string resolved = __xx_xx___xx_x__xx__x_x_.__xxx_x__x___xx_x___x_xx(path);
                if (resolved != null)
                {
                    path = resolved;
                }
            }
            MarkdownRegexHelper._x_x_x__x_xx_x_x_xxxx__(path, targetPath, () =>
            {
                Ixlerio._x__xx__xx__x_x___xx_x_x._xx__x_xx_x__xxx__xx_x__._xx_xxx_x_xxxx__x_xx___._x__x____x_____xxxx_xxxx(
                    relativePath, folder)?.____xx__xxxx___x__x__xx_(0);
                onCopied?.Invoke(targetPath);
            });
            // The title comes from the possibly resolved path, not from the copy target.
            title = Path.GetFileNameWithoutExtension(path);
        }
        return relativePath;
    }

    /// <summary>
    /// Returns false and changes nothing unless the line text at offset equals oldText. The offset
    /// plus oldText's length must lie inside the line for the Substring check to run.
    /// </summary>
    private bool _xx_xx____x__x_______xx(int paragraph, int offset,
        string oldText, string newText)
    {
        if (___x_xxx___xxx_x_x___x__.GetLineText(paragraph).
            Substring(offset, oldText.Length) == oldText)
        {
            Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____ position = new Ixlerio._x__xx__xx__x_x___xx_x_x.____xxx_xx__x_x__xxx____(
                paragraph, offset);
            _xx__xxx__x__x_x_xxxx_x_(_________xx_x_x__x__x__x("", "!@àN:^töÍ\u0085"), false);
            // Deleting first and then writing newText at the same position replaces oldText, even
            // when the two strings differ in length. The delete and the write are wrapped between
            // the two calls around them.
            ___x_xxx___xxx_x_x___x__.DeleteText(position, oldText.Length, __x__xxx_________x__x_xx, out bool changed);
            ___x_xxx___xxx_x_x___x__.ReplaceText(position, newText, __x__xxx_________x__x_xx, out changed, out bool moved, false);
            _________x_x_xxx________(_________xx_x_x__x__x__x("", ""));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Uses the first ordinal match of oldText. Callers must make sure it occurs, because IndexOf
    /// gives -1 otherwise and the helper's Substring rejects that. The helper's result is
    /// discarded.
    /// </summary>
    private void __x______x__xx_x__x_xx__(int paragraph, string oldText,
        string newText)
    {
        int offset = ___x_xxx___xxx_x_x___x__.GetLineText(paragraph).IndexOf(oldText,
            StringComparison.Ordinal);

        _xx_xx____x__x_______xx(paragraph, offset, oldText, newText);
    }

    public void __x__x__xxx___x____x__x()
    {
        // Does nothing when the guarding property is false. Otherwise it calls the operation with
        // the two fields and then the shared follow-up.
        if (!___x_xxx___xxx_x_x___x__._xx__x_____x___x_xxxx__)
        {
            return;
        }

        ___x_xxx___xxx_x_x___x__._x__x__xxxx__xxx_____(__x__xxx_________x__x_xx, __xx____xxx_x_xxxxxxx_xx);
        __x_x_x___x__xxx___xxxx_();
    }

    public void _x_x____x_xxx_x_x_xx_xx_()
    {
        if (!___x_xxx___xxx_x_x___x__._xxx_xxx__xxxxxxxx_____)
        {
            return;
        }

        ___x_xxx___xxx_x_x___x__._xxx___xx_x_xx__x__x__x_(__x__xxx_________x__x_xx, __xx____xxx_x_xxxxxxx_xx);
        __x_x_x___x__xxx___xxxx_();
    }

    /// <summary>
    /// Builds one run collection per cell of a table line, or a single collection for any other
    /// line. The list is empty when either of the first two checks holds for the paragraph.
    /// </summary>
    internal List<__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>> _xxx__xxx__xx_xxxx_x__xx(int paragraph, bool flag, int limit)
    {
        List<__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>> result = new List<__xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>>();
        if (___x_xxx___xxx_x_x___x__._x__x___x__xxxxxx__xx(paragraph) || __xx_xx___xx_x__xx__x_x_._xxx_x_xxxxxx___xxxx_xx(paragraph, true))
        {
            return result;
        }

        ___x_xxx___xxx_x_x___x__.__xxx___xx_xx_x_xx_(paragraph, out string text, out string prefix, out string suffix);
        bool isList = ___x_xxx___xxx_x_x___x__.IsTableLine(paragraph);
        string[] lines;
        __xxx___xxx_xx______x listInfo = null;
        if (isList)
        {
            // Table lines drop the prefix and suffix because each cell is handled on its own. Cell
            // styles come from the paragraph's info object when that exists.
            listInfo = __xx__x_xxxxx__x__xx__?.__x_xxx_x_x____xx_____x(paragraph);
            lines = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.SplitCells(text, false);
            prefix = "";
            suffix = "";
        }
        else
        {
            lines = new string[1] { text };
        }
        for (int lineIndex = 0; lineIndex < lines.Length; lineIndex++)
        {
            string line = lines[lineIndex];
            int start = __x_xx_xx_x____x_xx____x.__xxxx_x_xx_xx____xxxxx(paragraph, lineIndex, true);
            int lineOffset = 0;
            // The offset is the sum of the earlier cells' lengths plus one per separator. For
            // example, cells "ab" and "cde" give the second cell offset 3.
            for (int i = 0; i < lineIndex; i++)
            {
                lineOffset += lines[i].Length + 1;
            }

            _xx_xxxx__x___x_xx_x_x_x
                style = _xx_xxxx__x___x_xx_x_x_x.Default;
            // Cells keep the Default style unless this is a table line with info available.
            if (isList && listInfo != null)
            {
                style = listInfo._xxx_xx__x___x_xxx_(lineIndex);
            }

            __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> lineRuns = new __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_>();
            // Only in this one editing mode is the cell split further by the parser's pattern. In
            // every other mode the whole cell is a single part.
            string[] parts = ((___x_xxx___xxx_x_x___x__.Mode ==
                                          Ixlerio._x__xx__xx__x_x___xx_x_x.TextEditingMode._xx__xxx__x__xx_x_xx_xx_)
                ? MarkdownRegexHelper.Split(Ixlerio._x__xx__xx__x_x___xx_x_x.
                    MarkdownLineParser._xx________xx_x_xx___x,
                    line, 1, -1)
                : new string[1] { line });
            foreach (string part in parts)
            {
                __xxxxxx_x________xx_x_<____x_x_xxx__xx_xxxx_x_> runs = _x_xx_xx___x_xxxxx_(part, prefix, suffix, 
                    start, paragraph, lineOffset, lineIndex, 
                    style, flag,
                    limit);
                // Moves the offset past this part and the constant's length. With parts "ab" and
                // "c" and a constant of length 1, the second part starts at offset 3.
                lineOffset += part.Length +
                                          Ixlerio._x__xx__xx__x_x___xx_x_x.MarkdownLineParser.__x__x_x___xxxx__x___x_.Length;
                foreach (____x_x_xxx__xx_xxxx_x_ run in runs)
                {
                    lineRuns._x_xx_x_x__x_xxx__x__x_(run);
                }

                // The runs are copied into lineRuns before this call is made on their own
                // collection.
                runs.___xx_x_xxx_x__xx_x_();
            }

            result.Add(lineRuns);
        }

        return result;
    }

    /// <summary>
    /// Takes items from the front while their Position is below limit. It adds each one to before
    /// and tracks the last one and the count. The scan stops at the first item at or past the
    /// limit, so later items are never looked at. For example, positions 2, 5 and 9 with limit 6
    /// give count 2, and last is the item at 5. With an empty list, count is 0 and last keeps its
    /// default constant.
    /// </summary>
    private void _x__x_x__xx__xx_xx___xx(List<Ixlerio._x__xx__xx__x_x___xx_x_x.MarkupTag> items,
        int limit, out Ixlerio._x__xx__xx__x_x___xx_x_x._x_x______x_x________xxx before,
        out Ixlerio._x__xx__xx__x_x___xx_x_x.MarkupTag last,
        out int count)
    {
        before = new Ixlerio._x__xx__xx__x_x___xx_x_x._x_x______x_x________xxx();
        count = 0;
        last = Ixlerio._x__xx__xx__x_x___xx_x_x.MarkupTag._x_x_x_xx_xx___xx_x_xx;
        while (count < items.Count
               && items[count].Position < limit)
        {
            before.
                _x__x_x_xx_x__xxxx__x_x_(items[count]);
            last = items[count];
            count++;
        }
    }
}
