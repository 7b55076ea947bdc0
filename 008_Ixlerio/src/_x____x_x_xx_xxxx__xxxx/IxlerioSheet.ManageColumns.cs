/*
 * Part of a sheet class that places files under a location's directory, inserts content at a
 * separator inside a column, and turns a column's text into per-row collections of found items.
 * The file method returns relative paths unchanged and keeps files already under the directory's
 * prefixed subfolder. Other files are copied from disk or a URL to a GUID-based name, and a
 * completion callback passes on the destination. The line processor splits locked columns into
 * lines and cells while tracking each one's character offset into the content, and the last method
 * counts format marks that lie before a position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Ixlerio.__xxxx__xx__x_xxxxxx___;

namespace Ixlerio._x____x_x_xx_xxxx__xxxx
{
    public partial class __xxx_x_x___x__x__x___x_ : IIxlerioSheet, IDisposable
    {
        /// <summary>
        /// Gives back a path the sheet can store, plus a display name through name, or null with an
        /// empty name when a local path cannot be checked.
        /// </summary>
        private string _xxxxx_x___x__xxxx__xxx_(string filePath,
                                                __xxx_x___x__xxx__x_x_xx location,
                                                bool isUrl, string extension,
                                                out string name, Action<string> onCopied)
        {
            if (!isUrl)
            {
                try
                {
                    // Path.IsPathRooted can throw for paths with invalid characters; the catch
                    // reports the path and gives up. Relative local paths are returned as they
                    // are.
                    if (!Path.IsPathRooted(filePath))
                    {
                        name = Path.GetFileNameWithoutExtension(filePath);
                        return filePath;
                    }
                }
                catch (Exception)
                {
                    _xx_x___x_x__xx___x_.__xxxx_x_xxxxxxx__x_x_x_(
                        WelreLio.___x_xx_x___xx__x__x._x_____xxxx___xx__x_x._____xx__x___x_x__x_x._x___xx_x_x_x_xx__xxxxxx(
                            _xx_xx_xx__x______xx_("mL\\V2. 2|\n\u0004\u0007\u0019\u0013ïé´úÆÍÂÒÍ¶öó", "Vþ\u0014º\nG}-") + filePath,
                            Array.Empty<object>()), 7307);

                    name = "";
                    return null;
                }
            }


            // Backslashes are turned into forward slashes on both sides so the prefix test below
            // matches whichever separator style the paths use.
            string directory =
                __x_xxxxx_x_xxx_xxxxxxxx._xx_xxx_xx_____xx_xxx___(location).Replace('\\',
                    '/');
            // A file already inside the directory's prefixed subfolder is not copied again; the
            // Substring drops the directory and one following character, leaving a path relative
            // to the directory.
            if (filePath.Replace('\\', '/')
                        .StartsWith(directory + _xx_xx_xx__x______xx_("b", "\u008CÏê\u0006R") +
                                    __x_x__xx____xxx__x_x_x_.__xxx_xx__x___x_xxx__xx_))
            {
                name = Path.GetFileNameWithoutExtension(filePath);
                return filePath.Substring(directory.Length + 1);
            }

            // A fresh GUID makes each copy's name unique, so repeated inserts of the same source
            // never overwrite each other.
            Guid id = Guid.NewGuid();
            string fileName =
                __x_x__xx____xxx__x_x_x_.__xxx_xx__x___x_xxx__xx_ + _xx_xx_xx__x______xx_("z", "Þfã,ª³º.LÝC&`8ð") + $"{id}{extension}";
            // Only the relative fileName is returned; the full destination is what the callback
            // hands to onCopied.
            string destination = Path.Combine(directory, fileName);
            if (isUrl)
            {
                // Both the download and local copy branches use the same completion steps: look
                // the new file up by name and directory, call a method on it with 0 when found,
                // then notify onCopied.
                _xx__xxx___x__x______._x_xx____xx_x_xxxxx_x___(filePath, false, destination, () =>
                {
                    ____xxx_x__xx__x_x__x_xx.__xx_xxx__xxxx___x_xxx.__xx____xxx___xxx_xx_x__(fileName, directory)
                        ?.__xx_xxxxx_xxxx_x__xxxxx(0);
                    onCopied?.Invoke(destination);
                });

                name = "";
                if (name.Contains(extension))
                {
                    name = filePath.Substring(filePath.LastIndexOf('/') + 1);

                    name = name.Substring(0, name.Length -
                                             (extension.Length +
                                              1));
                }
            }
            else
            {
                // A missing local file gets one chance to be remapped through the optional
                // resolver; a null answer keeps the original path.
                if (!File.Exists(filePath) && __x_x__xx____xxx__x_x_x_.__x____x_x__xx___x___x != null)
                {
                    string resolvedPath =
                        __x_x__xx____xxx__x_x_x_.__x____x_x__xx___x___x(filePath);
                    if (resolvedPath != null)
                    {
                        filePath = resolvedPath;
                    }
                }

                _xx__xxx___x__x______._xx_xxxxxx_x_xx___x_xx(filePath, destination,
                                                             delegate
                                                             {
                                                                 ____xxx_x__xx__x_x__x_xx.__xx_xxx__xxxx___x_xxx.__xx____xxx___xxx_xx_x__(fileName, directory)
                                                                     ?.__xx_xxxxx_xxxx_x__xxxxx(0);
                                                                 onCopied?.Invoke(destination);
                                                             });
                // The name comes from the possibly resolved path, not the one passed in.
                name = Path.GetFileNameWithoutExtension(filePath);
            }

            return fileName;
        }


        /// <summary>Try to locate the table at that position with that sep</summary>
        private bool _x___x__xxx_xxxx___xx_(int columnIndex, int position,
                                            string separator, string pivot)
        {
            // Matches only when the exact separator characters sit at position in the column text.
            if (__x_xxxxx_x_xxx_xxxxxxxx._____x_x___x_xx_xxxxxx__(columnIndex).Substring(position, separator.Length) == separator)
            {
                __xxx_x___x__xxx__x_x_xx range =
                    new __xxx_x___x__xxx__x_x_xx(columnIndex, position);

                __x_____x_xx_x_x_____x_(_xx_xx_xx__x______xx_("\n", "|"), false);

                // The same range is used for the separator-length call and then for the pivot
                // call, and both discard their out values.
                __x_xxxxx_x_xxx_xxxxxxxx._xxxx__xxx__xx_xx__xx_x(range, separator.Length, ___x_x____xx__xxxxxxxxx_,
                                                                 out _);

                __x_xxxxx_x_xxx_xxxxxxxx.___x______x__xx___x__x_x(range, pivot, ___x_x____xx__xxxxxxxxx_,
                                                                  out _, out _, false);

                __xx_xxxxx___x_xx___(_xx_xx_xx__x______xx_(
                    "\u008D\u0083\u009D\u0098\u009A`oE}gRdRn,$?!;\u0001-\u001D\u001EÀìåãîÐèÇË³¨¼",
                    "Ï\u0004é\"\u000F,,<}+R"));

                // True means the steps above ran; false leaves the sheet untouched.
                return true;
            }
            return false;
        }

        private void __xxx__x__xx_x__x_xx__x(int  columnIndex, string  separator,
                                             string  pivot)
        {
            var tables = __x_xxxxx_x_xxx_xxxxxxxx;
            // Uses the first ordinal occurrence of separator in the column text, so a
            // culture-sensitive match never decides the position.
            int position =
                tables._____x_x___x_xx_xxxxxx__(columnIndex).IndexOf(separator, StringComparison.Ordinal);
            _x___x__xxx_xxxx___xx_(columnIndex, position, separator,
                                   pivot);
        }

        public void __x__xx__x_xxxx_x_____x()
        {
            // Returns early while the tables' flag is false, so the follow-up refresh only runs
            // after the operation.
            if (!__x_xxxxx_x_xxx_xxxxxxxx._xxxx__xxx__x_xxx____x__)
            {
                return;
            }
            __x_xxxxx_x_xxx_xxxxxxxx.___x___xxxx__x__x___xx__(___x_x____xx__xxxxxxxxx_, _x_xx__xxxxxxxxx_xx_x_x_);
            ___x_x___xx__x___x_x();
        }

        public void _x__xxx_x_xxxxxx_xx____()
        {
            // Same guard-then-refresh pattern as the method above, with a different flag and
            // operation.
            if (!__x_xxxxx_x_xxx_xxxxxxxx._xxxxx___x_xx_xx_xx_x_)
            {
                return;
            }
            __x_xxxxx_x_xxx_xxxxxxxx.__x__x___x_xxx__xxx_(___x_x____xx__xxxxxxxxx_, _x_xx__xxxxxxxxx_xx_x_x_);
            ___x_x___xx__x___x_x();
        }


        /// <summary>Process a line to find references and (if the column is locked) columns</summary>
        /// <param name="columnIndex">index of the column</param>
        /// <param name="processColumn">indicate we are processing a column and not just the references</param>
        internal List<_xxx__x____x_xxxx__x__x<____xxxxx___xxx_x>> _x_xx__xx_xx___x_xx_(int columnIndex, bool processColumn,
                                                                                    int level)
        {
            List<_xxx__x____x_xxxx__x__x<____xxxxx___xxx_x>> result = new List<_xxx__x____x_xxxx__x__x<____xxxxx___xxx_x>>();
            // Either check alone skips the column, and the caller then gets an empty list.
            if (__x_xxxxx_x_xxx_xxxxxxxx.___xx_x__x____xx___xx__x(columnIndex) ||
                __x_x__xx____xxx__x_x_x_.________xxx__xx____xxxxx(columnIndex, true))
            {
                return result;
            }

            __x_xxxxx_x_xxx_xxxxxxxx.__x_x_xx____xxx___xxx_x_(columnIndex, out string content,
                                                              out string prefix, out string suffix);
            bool locked = __x_xxxxx_x_xxx_xxxxxxxx._xx_____xx_x__xx_xxx__x_(columnIndex);

            string[] lines;
            __xx_xxxxxx__x____x_x_x lockedColumn = null;

            // Locked content is split into lines and loses its prefix and suffix. Unlocked content
            // stays a single line that keeps both.
            if (locked)
            {
                // With no source or no entry, lockedColumn stays null and every row uses the
                // default column.
                lockedColumn =
                    __x_______x_x__xxx_____x?._xxx_xx__xxxx_____x_x_(columnIndex);

                lines = __x__x__xxxx__x_xxxx__.____xx_x__xx___xxx_xxxxx(content, false);
                prefix = "";
                suffix = "";
            }
            else
            {
                lines = new[] { content };
            }

            for (int row = 0; row < lines.Length;
                 row++)
            {
                string line = lines[row];
                int rowIndex = __x_xxxxx_xxxx___xx_x___.___xxxxxx_x__xxx__xxx__x(columnIndex,
                    row, true);
                int offset = 0;
                // Offset is the start of this line in content: each earlier line's length plus one
                // for its break. For lines "ab", "cde", "f", row 2 starts at 3 + 4 = 7.
                for (int previous = 0; previous < row; previous++)
                {
                    offset += lines[previous].Length + 1;
                }

                __x__x_xxx_xxx_x_xxxxxxx column = __x__x_xxx_xxx_x_xxxxxxx.Default;
                if (locked && lockedColumn != null)
                {
                    column = lockedColumn._x_xx__xxxxx_x_xx_xxx_x_(row);
                }


                _xxx__x____x_xxxx__x__x<____xxxxx___xxx_x> columns = new _xxx__x____x_xxxx__x__x<____xxxxx___xxx_x>();

                string[] cells;
                // Lines are split into cells only in this one mode; otherwise the whole line is a
                // single cell.
                if (__x_xxxxx_x_xxx_xxxxxxxx._x__x_xx__xxx_xx___x__xx == __x__xxx___x_x_x_x_xxxx_._x__xx____x_xx___x_xx_)
                {
                    cells = _xx__xxx___x__x______._x_xxx_____x____xx__x_(__x__x__xxxx__x_xxxx__.____x__xx_xx_xxxx__xx__x,
                                                                         line, 1, -1);
                }
                else
                {
                    cells = new[] { line };
                }


                foreach (string cell in cells)
                {
                    _xxx__x____x_xxxx__x__x<____xxxxx___xxx_x> found = _xxxx__xx__x_xxx_x_____x(cell,
                        prefix, suffix,
                        rowIndex, columnIndex, offset, row,
                        column, processColumn, level);
                    // Advancing by the cell plus the separator length keeps offset at the next
                    // cell's start. With cells "ab" and "c" and a one-character separator, "c"
                    // starts three past "ab".
                    offset += cell.Length +
                              __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__.Length;
                    foreach (____xxxxx___xxx_x item in found)
                    {
                        columns._xxxx___xx_x_x_xxxxxx___(item);
                    }

                    found._xx___xx_x_xx_x_x_x_x___();
                }


                // Each line adds one collection, even an empty one, so result indexes line up with
                // row numbers.
                result.Add(columns);
            }

            return result;
        }

        /// <summary>
        /// Applies every reference before position to a new counter, in list order, and reports how
        /// many were applied and the last one. Offsets 2, 5, 9 with position 6 give count 2 and the
        /// mark at 5. With none, lastReference is the fixed default mark.
        /// </summary>
        private void _x_______x___x__xx__(List<FormatMark> references, int position,
                                          out FormatMarkCounter range, out FormatMark lastReference,
                                          out int count)
        {
            range = new FormatMarkCounter();
            count = 0;
            lastReference = FormatMark._x_x___x__xxx_x_xxx___x;
            while (count < references.Count)
            {
                // The scan stops at the first mark at or past position, so later marks are skipped
                // even if their offset is lower; the list's order decides the result.
                if (references[count].Offset >=
                    position) break;
                range.Apply(references[count]);
                lastReference = references[count];
                count++;
            }
        }
    }
}
