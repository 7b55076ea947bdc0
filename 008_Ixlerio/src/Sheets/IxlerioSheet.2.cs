/*
 * Manages a sheet's attachment files and some cell-level text operations. SaveAttachment and
 * ImportAttachment place files in the attachment folder under the cell's document folder, and
 * reload any cached attachment once an import's download or copy has finished. ReplaceText finds
 * old text in a cell and ReplaceAt swaps it by a delete and an insert inside a BeginEdit/EndEdit
 * pair. Undo and Redo defer to SheetEngine and then refresh the view. BuildLines turns a cell's
 * text into one run list per paragraph, and CollectLinesBefore gathers the leading lines that
 * start before an offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio.Model;
using WelreLio.Sys.Logging;

namespace Ixlerio.Sheets;

public partial class IxlerioSheet: IIxlerioSheet, IDisposable
{
    private static string DecodeString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
    #region Public Functions

    /// <summary>
    /// Writes the bytes to a new file whose name is a fresh GUID plus the extension, in the
    /// attachment folder of the cell's document, and returns the full path between two decoded
    /// strings. FileMode.Create replaces any file already at that path.
    /// </summary>
    private string SaveAttachment(byte[] data, CellPosition position, string extension)
    {
        var Xxxx=Guid.NewGuid();
        var fileName=$"{Xxxx}{DecodeString("\u009F", "#-+6'\u00A0É\u0098i")}{extension}";
        var filePath=Path.Combine(SheetEngine.GetDocumentFolder(position),
                                  __xx_xxxx___xxx_x_xxx_x_.AttachmentFolder, fileName);
        using (var stream=new FileStream(filePath, FileMode.Create, FileAccess.Write))
        {
            stream.Write(data, 0, data.Length);
        }

        return DecodeString("\u0008kj\u0016", "Ëõûk´") + filePath + DecodeString("P", "MbýËP\u0003~");
    }

    /// <summary>
    /// Returns the attachment's path relative to the document folder, or null if checking a local
    /// path throws. The out fileName gets a display name. For downloads and copies, onCompleted
    /// gets the full target path only after the transfer finishes.
    /// </summary>
    private string ImportAttachment(string sourcePath, CellPosition position,
                                    bool isRemote, string extension,
                                    out string fileName, Action<string> onCompleted)
    {
        if (!isRemote)
        {
            try
            {
                // A local path that is not rooted is returned unchanged, and no copy is made. A
                // rooted local path falls through to the checks below.
                if (!Path.IsPathRooted(sourcePath))
                {
                    fileName=Path.GetFileNameWithoutExtension(sourcePath);
                    return sourcePath;
                }
            }
            catch (Exception)
            {
                // A path that makes IsPathRooted throw is logged. The caller then gets an empty
                // name and a null path.
                ___xxxxx_______xxx_____.LogError(ST.Format(DecodeString("÷¢¢¼¨\u0088\u0086\u0088Ö\u0094kzrvHL\u000FWY 97*\u0013]N", "Sû\u009AÔÂõ") + sourcePath), 7307);
                fileName="";
                return null;
            }
        }

        // Slashes are normalized so the prefix test below works whether the paths use '\' or '/'.
        var documentFolder=SheetEngine.GetDocumentFolder(position).Replace('\\', '/');

        if (sourcePath.Replace('\\', '/')
                      .StartsWith(documentFolder + DecodeString("ý", "·f\u007F5Utx¿å") + __xx_xxxx___xxx_x_xxx_x_.AttachmentFolder))
        {
            fileName=Path.GetFileNameWithoutExtension(sourcePath);
            // A file already in the attachment folder is not copied again. For example, with
            // document folder "C:/doc", "C:\doc\att\a.png" returns "att\a.png". The +1 skips the
            // separator, and the lengths match because Replace keeps the string's length.
            return sourcePath.Substring(documentFolder.Length + 1);
        }


        var Xxxx=Guid.NewGuid();
        var relativePath=__xx_xxxx___xxx_x_xxx_x_.AttachmentFolder+DecodeString("Å", "ç´Í\u0080ÎË8")+
                         $"{Xxxx}{extension}";
        var targetPath=Path.Combine(documentFolder, relativePath);
        if (isRemote)
        {
            SheetUtils.DownloadFile(sourcePath, false, targetPath, () =>
            {
                // After the download, any cached attachment at this path is reloaded so that it
                // shows the new file.
                AttachmentStore.Default.GetAttachment(relativePath, documentFolder)
                               ?.Reload(0);


                onCompleted?.Invoke(targetPath);
            });
            fileName="";
            // The name is taken from the text after the last '/' with the extension trimmed, only
            // when the source contains the extension. Otherwise it stays empty.
            if (sourcePath.Contains(extension))
            {
                fileName=sourcePath.Substring(sourcePath.LastIndexOf('/')+1);
                fileName
                    =fileName.Substring(0, fileName.Length-(extension.Length+1));
            }
        }
        else
        {
            // A missing local source can be remapped by the ResolveMissingFile hook. A null result
            // keeps the original path.
            if (!File.Exists(sourcePath)&&
                __xx_xxxx___xxx_x_xxx_x_.ResolveMissingFile!=null)
            {
                var resolvedPath=__xx_xxxx___xxx_x_xxx_x_.ResolveMissingFile(sourcePath);
                if (resolvedPath!=null)
                {
                    sourcePath=resolvedPath;
                }
            }

            SheetUtils.CopyFile(sourcePath, targetPath, () =>
            {
                AttachmentStore.Default.GetAttachment(relativePath, documentFolder)
                               ?.Reload(0);

                onCompleted?.Invoke(targetPath);
            });
            // The display name comes from the path that was actually copied, which may be the
            // resolved path.
            fileName=Path.GetFileNameWithoutExtension(sourcePath);
        }
        return relativePath;
    }

    /// <summary>
    /// Edits only if the cell text at start equals oldText. It then deletes oldText and inserts
    /// newText at the same position inside one BeginEdit/EndEdit pair, and returns true. If the
    /// text differs, it changes nothing and returns false.
    /// </summary>
    private bool ReplaceAt(int cellIndex, int start, string oldText,
                           string newText)
    {
        if (SheetEngine.GetCellText(cellIndex).Substring(start, oldText.Length) ==
            oldText)
        {
            var position=new CellPosition(cellIndex, start);

            BeginEdit(DecodeString("", "pyEQð\u0087"), false);

            SheetEngine.DeleteText(position, oldText.Length,
                                   ___x_xx_____xxx___x__x_x, out var _);

            SheetEngine.InsertText(position, newText,
                                   ___x_xx_____xxx___x__x_x, out _, out var _, false);

            EndEdit(DecodeString("%\u001BõàòùÄüÊÎÉ\u008D\u00AD\u0087·\u008D\u0088\u0098\u0090\u0098EevXDM[FH\0?#+0\u0014", ""));
            return true;
        }

        return false;
    }

    /// <summary>
    /// Replaces only the first ordinal match of oldText. If the text is not found, it returns
    /// without editing.
    /// </summary>
    private void ReplaceText(int cellIndex, string oldText, string newText)
    {
        var cellText=SheetEngine.GetCellText(cellIndex);
        var start=cellText.IndexOf(oldText, StringComparison.Ordinal);
        if (start < 0)
        {
            return;
        }

        ReplaceAt(cellIndex, start, oldText, newText);
    }

    /// <summary>
    /// Does nothing when there is nothing to undo. Otherwise OnDocumentChanged is passed to the
    /// engine and the view is refreshed afterwards.
    /// </summary>
    public void Undo()
    {
        if (!SheetEngine.CanUndo)
        {
            return;
        }

        SheetEngine.Undo(___x_xx_____xxx___x__x_x,
                         OnDocumentChanged);

        RefreshView();
    }

    public void Redo()
    {
        if (!SheetEngine.CanRedo)
        {
            return;
        }

        SheetEngine.Redo(___x_xx_____xxx___x__x_x,
                         OnDocumentChanged);

        RefreshView();
    }
    #endregion

    #region Private Methods

    /// <summary>
    /// An empty or hidden cell yields an empty list. Otherwise the list holds one LineList per
    /// paragraph, built from the runs of all its segments.
    /// </summary>
    internal List<LineList<TextRun>> BuildLines(int cellIndex,
                                                bool applyStyle,
                                                int layoutWidth)
    {
        var lines=new List<LineList<TextRun>>();
        if (SheetEngine.IsEmptyCell(cellIndex) || __xx_xxxx___xxx_x_xxx_x_.IsCellHidden(cellIndex, true))
        {
            return lines;
        }

        SheetEngine.GetCellContent(cellIndex, out var text,
                                   out var fontSpec, out var styleSpec);

        bool isLocked = SheetEngine.IsLocked(cellIndex);

        string[] paragraphs;
        LockInfo lockInfo = null;
        // Locked cells are split into paragraphs and lose their font and style specs. Unlocked
        // cells are treated as one paragraph.
        if (isLocked)
        {
            lockInfo = _lockSource?.GetLockInfo(cellIndex);
            paragraphs = TextTools.SplitLines(text, false);
            fontSpec="";
            styleSpec="";
        }
        else
        {
            paragraphs = new[] { text };
        }

        for (var paragraphIndex = 0; paragraphIndex < paragraphs.Length; paragraphIndex++)
        {
            var paragraph = paragraphs[paragraphIndex];
            var lineOffset = __x__xxxxxxxxx_xxx_xx.GetLineOffset(cellIndex, paragraphIndex, true);
            var textOffset = 0;
            // The offset of a paragraph is the total length of the paragraphs before it plus one
            // per break. For paragraphs "ab" and "cde", paragraph 1 starts at 3.
            for (var i = 0; i<paragraphIndex; i++)
            {
                textOffset += paragraphs[i].Length + 1;
            }

            var lineStyle = LineStyle.Default;
            // Lock info can give each paragraph its own line style. Without it, LineStyle.Default
            // is used.
            if (isLocked && lockInfo != null)
            {
                lineStyle = lockInfo.GetLineStyle(paragraphIndex);
            }
            var paragraphRuns =
                new LineList<TextRun>();

            string[] segments;
            // In SplitWords mode the paragraph is split on the word separator, and each segment
            // gets its own runs.
            if (SheetEngine.LayoutMode == TextLayoutMode.SplitWords)
            {
                segments = SheetUtils.Split(
                    TextTools.WordSeparator, paragraph, 1,
                    -1);
            }
            else
            {
                segments = new[] { paragraph };
            }


            foreach (var segment in segments)
            {
                var runs = BuildRuns(segment,
                                     fontSpec, styleSpec,
                                     lineOffset, cellIndex,
                                     textOffset, paragraphIndex, lineStyle,
                                     applyStyle, layoutWidth);

                // Moves the offset past the segment and a line break, so the next segment's runs
                // start at the right place.
                textOffset
                    += segment.Length + TextTools.LineBreak.Length;
                foreach (var run in runs)
                {
                    paragraphRuns.Append(run);
                }

                runs.Clear();
            }

            lines.Add(paragraphRuns);
        }

        return lines;
    }

    /// <summary>
    /// Takes lines from the front while their StartOffset is less than offset, and stops at the
    /// first one that is not. For start offsets 0, 10 and 20 with offset 15, it collects two lines,
    /// lastLine is the second, and count is 2. With no match, lastLine stays SheetLine.Empty.
    /// </summary>
    private void CollectLinesBefore(List<SheetLine> lines, int offset,
                                    out LineCollection collected,
                                    out SheetLine lastLine,
                                    out int count)
    {
        collected=new LineCollection();
        count=0;

        lastLine
            =SheetLine.Empty;

        while (count<lines.Count)
        {
            if (lines[count].StartOffset <
                offset)
            {
                collected.Add(lines[count]);
                lastLine=lines[count];
                count++;
                continue;
            }

            break;
        }
    }

    #endregion
}
