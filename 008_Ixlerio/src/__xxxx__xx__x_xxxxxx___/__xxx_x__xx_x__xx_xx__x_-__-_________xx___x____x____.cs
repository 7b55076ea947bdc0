/*
 * Keeps a list of per-line tags and a list of blockquote closing lines in step with edits to a
 * line-based text buffer, and renumbers numbered list items after insertions. The constructor
 * resets state and then attaches OnContentReset, OnLineInserted, OnLineDeleted and OnLineEdited to
 * the buffer's events. Each of the three line handlers returns at once when
 * _x__x_xx__xxx_xx___x__xx equals ____xxx__x_x_xxx_x__x__. Insertions drop the tags of the
 * affected block, rebuild one tag with CreateLineTag and may call RenumberList, which makes its
 * edits through buffer methods passed in as delegates. Deletions and edits move later tags with
 * ShiftLines, and ProcessPendingUpdates sorts the tags and calls _xx_xx_x_xx_xx__x_xxx__ only when
 * their flags are set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio.__xxxx__xx__x_xxxxxx___
{
    public partial class __xxx_x__xx_x__xx_xx__x_
    {
        public __x__x_xxx_xxx_x_xxxxxxx _xx_xx___xxxx__x____x___ = _x_x_xx_xxx_x___xx_.____x____xx_x_xx_xxx___;

        /// <summary>
        /// Caractère à mettre en fin de ligne pour faire un retour à la ligne
        /// </summary>
        public readonly string _x__xxx___xxx_xxxx_xx_x_ = $"{'\u200B'}";

        /// <summary>
        /// Let's just lock all the calls so there is no conflict
        /// </summary>
        public readonly object __xx_x__xxx_x_x__x___xx_ = new object();


        /// <summary>
        /// Ensemble des fichiers à commiter
        /// </summary>
        List<string> filesToCommit = new List<string>();

        /// <summary>
        /// Tags are appended unsorted by OnLineInserted and put in ascending line order only by
        /// SortLineTags; RemoveLineTag stops at the first tag past the wanted line, so it depends
        /// on that order.
        /// </summary>
        List<__x_x__xxx__x_x_xx_x_x_> lineTags = new List<__x_x__xxx__x_x_xx_x_x_>();
        List<_xx__xxxx_xxxxx_xx_xx_x> bufferEntries = new List<_xx__xxxx_xxxxx_xx_xx_x>();
        Queue<_xxx__xx_xx_xxxx_xxx__xx> pendingLineChanges = new Queue<_xxx__xx_xx_xxxx_xxx__xx>();
        /// <summary>
        /// Read with the dictionary indexer in _x__xxxxxxx__xxxx_x_xxx, so an unknown Guid there
        /// throws KeyNotFoundException; emptied on every reset.
        /// </summary>
        Dictionary<Guid, _x_x___xxxx___x__xxx_x> followedFiles = new Dictionary<Guid, _x_x___xxxx___x__xxx_x>(); // L'ensemble des fichiers que je suis

        /// <summary>
        /// The pattern is built once per instance by joining the seven strings returned by
        /// _xxx_x_x_xxx__xx_x__x_x with ____xx_x_xxx_x_xxxx_xxx between them, six separators in
        /// all; changing the order or number of pieces changes the expression.
        /// </summary>
        Regex markupRegex = new Regex(string.Concat(new string[]
            {
                _xxx_x_x_xxx__xx_x__x_x("´üæüÊ÷å\u0092³³·¹¹Þ", ""), ____xx_x_xxx_x_xxxx_xxx,
                _xxx_x_x_xxx__xx_x__x_x("", "¹\u008C\u009B^5F"), ____xx_x_xxx_x_xxxx_xxx,
                _xxx_x_x_xxx__xx_x__x_x("", "Ñ\u0019üç'\u0014¶¨Cºïô´"), ____xx_x_xxx_x_xxxx_xxx,
                _xxx_x_x_xxx__xx_x__x_x("5D_Tø£ñöÌÈÜé\u0086\u009F\u009Dûð\u0084¸", "\u001BàzñÈk"), ____xx_x_xxx_x_xxxx_xxx,
                _xxx_x_x_xxx__xx_x__x_x("çêáæª¡Ì\u0089\u0093\u009Ajo}yhJOn\u0014#(\":.?P-/U®ÖÊ", "êYF0³¿5!\u001A,q"), ____xx_x_xxx_x_xxxx_xxx,
                _xxx_x_x_xxx__xx_x__x_x("8GZS¨£", ""), ____xx_x_xxx_x_xxxx_xxx,
                _xxx_x_x_xxx__xx_x__x_x("$A", "ùU\u0008!ôã'Ä«")
            }));

        private readonly object lineLock = new object();
        /// <summary>
        /// Line numbers that ShiftLines moves by the same rule as the tags, replacing the list with
        /// a shifted copy.
        /// </summary>
        private List<int> blockquoteCloseLines = new List<int>();
        /// <summary>
        /// Three pieces joined by _xxx_xxx_xx____xxxxx____, the same joiner used in the title block
        /// strings and subParagraphIndent.
        /// </summary>
        readonly string lineBreakToken = string.Concat(new string[]
            {
                _xxx_x_x_xxx__xx_x__x_x("±", "\u0003lv©Ñ\u0083Lç·}Ü\u0016¦ò"), _xxx_xxx_xx____xxxxx____,
                _xxx_x_x_xxx__xx_x__x_x("", "£åY\u0019»"), _xxx_xxx_xx____xxxxx____,
                _xxx_x_x_xxx__xx_x__x_x("\t", "\u0008:É);")
            });
        readonly string defaultToken = _x_x___x_x.______x_x__x_x_xxxx__x_____x_xxx___x_x___x;
        readonly string titleBlockOpen = string.Concat(_xxx_x_x_xxx__xx_x__x_x("kq\u0015R", "tôÈ%¶£Uw"), _xxx_xxx_xx____xxxxx____, _xxx_x_x_xxx__xx_x__x_x("ì§à", "úÊK¿\u009B@ð>O")); // Ouverture de bloc de title
        readonly string titleBlockClose = string.Concat(_xxx_x_x_xxx__xx_x__x_x("*", "38\u0081'\u0098Ö"), _xxx_xxx_xx____xxxxx____, _xxx_x_x_xxx__xx_x__x_x("\u00AD", "\u0096c@WAÉ\u008FL}ËT")); // Fermeture de bloc de title
        readonly string subParagraphIndent = string.Concat(_xxx_x_x_xxx__xx_x__x_x("u2%q[", "\u0081£ÌW¿EÀH"), _xxx_xxx_xx____xxxxx____); // Indentation d'un sous paragraphe


        FormatMarkKind[] linkTypesByPriority = new []
            {
                // Dans l'ordre des priorités

                // Link interne WIKI
                FormatMarkKind.__xxx______x_xx__x_x___x

                // Link de Ixlerio possesseur
                , FormatMarkKind._xx_x_x_xxx__x___xxxx

                // $(: Calc :)
                , FormatMarkKind._x_x_xx_xx_x_x___x

                // Bouton
                , FormatMarkKind._xxx___x_x_xx_x__x__xx

                // Image externe :
                , FormatMarkKind.___x___xxxx_____x_xx_x

                // Image interne :
                , FormatMarkKind.__x____x_x__xx__xxxxx_x

                // display: flex
                , FormatMarkKind.______x___x___xxxxxxxxx

                // label
                , FormatMarkKind._x_xx_xxx_x___x_xx______
            };

        /// <summary>
        /// Each key maps to a set, so a range already present under a key is not stored again, as
        /// judged by the range type's equality.
        /// </summary>
        Dictionary<_x_x_x_xxx_xx_x_x__x, HashSet<__xxx_x___x__xxx__x_x_xx>> rangesByKey =
            new Dictionary<_x_x_x_xxx_xx_x_x__x, HashSet<__xxx_x___x__xxx__x_x_xx>>();

        /// <summary>
        /// Order matters here: __xx__x_x___x____x_x_x runs before the four handlers are attached,
        /// so the reset event it raises at its end does not reach OnContentReset during
        /// construction, while later resets do.
        /// </summary>
        public __xxx_x__xx_x__xx_xx__x_(__x__xxx___x_x_x_x_xxxx_ bufferMode, bool option)
	    {
            // Each instance stores a fresh Guid in text form.
            _xxx_______x______x_x_x = Guid.NewGuid().ToString();
            _x__x_xx__xxx_xx___x__xx = bufferMode;
            ___xxxx_xxx_xxx__x_x_x_x = option;
            ________xx_xxxx__xx_x__x = new _xxx_x__x_x__x_xxx____x(this);
            __xx__x_x___x____x_x_x();

            __x_x_xxx__xx_xx___xx_x += OnContentReset;
            ____xx_xx_x___xx_x_xxx += OnLineInserted;
            _________xxxx______x__x_ += OnLineDeleted;
            _x_x_xxx_x_x_x_xx_xxx___ += OnLineEdited;
	    }

        /// <summary>
        /// Ré-initialise les propriétés clefs du buffer
        /// </summary>
        public void __xx__x_x___x____x_x_x()
        {
            // Dispatch le contenu
            filesToCommit.Clear();
            bufferEntries.Clear();
            followedFiles.Clear();

            // Construit le pool de tâche
            __xxxx_xxx__x_x_x____xxx(0, null);

            // Raised after the collections above are emptied but before the queue and tags are
            // cleared.
            _xx_xxx_x_xx___x_x_x_x_x?.Invoke(this, _xxx__xx_xx_xxxx_xxx__xx._xxx___xx_x___x___x_xxxx(__x_____x_x_x__xxxx__x_x(_xxx__x__xxx_x__xx___xx), _x_xx_xxx___xxxxxxx__x));

            ________xx_xxxx__xx_x__x._x_x_xxxx___x__xx___x_();

            // The queue and tags are emptied only after the calls above, so anything those calls
            // put into them is discarded.
            pendingLineChanges.Clear();
            lineTags.Clear();

            // Raised last, so OnContentReset, once attached, resyncs and rebuilds tags from an
            // emptied state.
            __x_x_xxx__xx_xx___xx_x?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Moves every tag and blockquote close line at or after the edit's start line by
        /// args._xx__x___xx_xx___xx__x_, without removing or recreating any tag.
        /// </summary>
        void OnLineEdited(object sender, _xx_x__xxx___x_x_x__x args)
        {
            if (_x__x_xx__xxx_xx___x__xx == __x__xxx___x_x_x_x_xxxx_.____xxx__x_x_xxx_x__x__)
            {
                return;
            }
            ShiftLines(args._xxx_x__xx_xx___xxx_x___
                , args._xx__x___xx_xx___xx__x_);
        }
        private void OnLineDeleted(object sender
            , _xx_x__xxx___x_x_x__x args)
        {
            if (_x__x_xx__xxx_xx___x__xx == __x__xxx___x_x_x_x_xxxx_.____xxx__x_x_xxx_x__x__)
            {
                return;
            }

            for (int line = args._xxx_x__xx_xx___xxx_x___;
                line < args._xxx_x__xx_xx___xxx_x___ + args._xx__x___xx_xx___xx__x_; line++)
            {
                // The flag is OR-ed, so one removal anywhere in the range is enough to trigger
                // _xx_xx_x_xx_xx__x_xxx__ in ProcessPendingUpdates.
                _x__x_x___xxx_xxxx_xxxx |= RemoveLineTag(line);
            }

            ShiftLines(args._xxx_x__xx_xx___xxx_x___
                , -args._xx__x___xx_xx___xx__x_);
            ProcessPendingUpdates();
        }

        /// <summary>
        /// Sorting comes before _xx_xx_x_xx_xx__x_xxx__ is called; each step runs only when its
        /// flag is set, and SortLineTags clears its own flag.
        /// </summary>
        private void ProcessPendingUpdates()
        {
            if (___x_x__x_xxx__x___x__x)
            {
                SortLineTags();
            }

            if (_x__x_x___xxx_xxxx_xxxx)
            {
                _xx_xx_x_xx_xx__x_xxx__();
            }
        }
        private void OnLineInserted(object sender
            , _xx_x__xxx___x_x_x__x args)
        {
            if (_x__x_xx__xxx_xx___x__xx == __x__xxx___x_x_x_x_xxxx_.____xxx__x_x_xxx_x__x__)
            {
                return;
            }

            bool renumber = false;
            int renumberFrom = -1;

            int line = args._xxx_x__xx_xx___xxx_x___;

            // Read from the insertion line as given by args, before the block lookup moves line to
            // the block start.
            bool followsListItem = _x__x___x__xx__xx__xxx__(line);

            // The whole block containing the line is retagged: its tags are removed and a single
            // tag is recreated for the block's first line, so a multi-line block carries at most
            // one tag.
            List<string> blockLines = _xxx_xx_x___xx___x_x_(line, out int blockStart);

            for (int blockLine = blockStart; blockLine < blockStart + blockLines.Count; blockLine++)
            {
                _x__x_x___xxx_xxxx_xxxx |= RemoveLineTag(blockLine);
            }
            line = blockStart;

            bool isListItem = false, isColumnLine = false;
            __x_x__xxx__x_x_xx_x_x_ tag = CreateLineTag(line);
            if (tag != null)
            {
                // The new tag goes to the end of the list; the sort flag set next restores line
                // order in ProcessPendingUpdates.
                lineTags.Add(tag);
                ___x_x__x_xxx__x___x__x = true;
                _x__x_x___xxx_xxxx_xxxx = true;

                isListItem = tag._xx___x_xx_x_xx___xx == _xx_x__x_xx__x____x_x_x._xxxx_x_xx_xx_xx_xxxxxx_;
                isColumnLine = tag._xx___x_xx_x_xx___xx == _xx_x__x_xx__x____x_x_x.___xxx____xx_xx_x_xxxx__;
                // A list item renumbers from its own block only for change kind
                // ______xxx____x_xx_____; other kinds leave renumbering to the check below.
                if (args.____xxx_xxx____x__xx_xx_ == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____)
                {
                    if (isListItem)
                    {
                        renumber = true;
                        renumberFrom = line;
                    }
                }
            }

            // When the block is not a list item but the flag from _x__x___x__xx__xx__xxx__ is set,
            // renumbering starts at the line after the block start; both operands are plain bools,
            // so the non-short-circuit & changes nothing.
            if (!isListItem & followsListItem)
            {
                renumber = true;
                renumberFrom = line + 1;
            }

            // Sorting, the dirty callback and renumbering run only when args.__xxxxx____xxx_xx_xx_
            // is true; otherwise the appended tag stays out of order until a later
            // ProcessPendingUpdates.
            if (args.__xxxxx____xxx_xx_xx_)
            {
                ProcessPendingUpdates();

                if (renumber)
                {
                    // Lines are read through _____x_x___x_xx_xxxxxx__ over
                    // __xxx_xx_x_x_x___xxxxxx_ lines, and each fix goes back through the buffer's
                    // delete and insert methods with edit kind _x_x___xx__x___x__x__x__ and the
                    // same args.__x__xxxxx______x_x__x__ value.
                    RenumberList(renumberFrom, _____x_x___x_xx_xxxxxx__, __xxx_xx_x_x_x___xxxxxx_, delegate (__xxx_x___x__xxx__x_x_xx range, int length)
                    {
                        _xxxx__xxx__xx_xx__xx_x(range
                            , length
                            , _x_xx__xxxx_x__xx____xxx._x_x___xx__x___x__x__x__
                            , args.__x__xxxxx______x_x__x__
                            , out _);
                    }, delegate (__xxx_x___x__xxx__x_x_xx range, string text)
                    {
                        ___x______x__xx___x__x_x(range
                            , text
                            , _x_xx__xxxx_x__xx____xxx._x_x___xx__x___x__x__x__
                            , args.__x__xxxxx______x_x__x__
                            , out _
                            , out _
                            , false
                            , false
                            );
                    });
                }
            }

            // Column lines with change kind ______xxx____x_xx_____ are renumbered inside each
            // cell: the first block line is split into columns and their start offsets, each
            // column is split into parts, and the parts stand in for lines.
            if (isColumnLine && args.____xxx_xxx____x__xx_xx_ == _x_xx__xxxx_x__xx____xxx.______xxx____x_xx_____)
            {
                string[] columns = __x__x__xxxx__x_xxxx__.____xx_x__xx___xxx_xxxxx(blockLines[0], false);
                int[] columnOffsets = __x__x__xxxx__x_xxxx__.___x__x_xx__x__x__x_x_xx(blockLines[0], false);

                int columnIndex = 0;
                while (columnIndex < columns.Length)
                {
                    string[] parts =
                        _xx__xxx___x__x______._x_xxx_____x____xx__x_(
                            __x__x__xxxx__x_xxxx__.____x__xx_xx_xxxx__xx__x, columns[columnIndex], 1, -1);

                    bool inList = false;
                    int partIndex;

                    // inList records that the previous part was a list item, so RenumberList is
                    // called once per run of list parts, at its first part; the part before is
                    // then not a list item, so the backward scan stops at once and the forward
                    // scan covers the whole run.
                    for (partIndex = 0; partIndex < parts.Length; partIndex++)
                    {
                        if (__x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(parts[partIndex]))
                        {
                            if (!inList)
                            {
                                RenumberList(partIndex, (int index) =>
                                    {
                                        return parts[index];
                                    }, parts.Length
                                    , delegate (__xxx_x___x__xxx__x_x_xx range, int length)
                                    {
                                        // Starts are recomputed on every edit because earlier
                                        // edits in the run change part lengths. Buffer column =
                                        // in-part column + column offset + part start; for example
                                        // 2 + 10 + 6 gives column 18 on line.
                                        int[] starts = ComputeLineStarts(parts);
                                        __xxx_x___x__xxx__x_x_xx columnRange = new __xxx_x___x__xxx__x_x_xx(line, range._x_x__x__xx__xxxxx__xx__
                                            + columnOffsets[columnIndex] + starts[range.___x____x__x__x_x_xx__x_]);

                                        _xxxx__xxx__xx_xx__xx_x(columnRange
                                            , length
                                            , _x_xx__xxxx_x__xx____xxx._x_x___xx__x___x__x__x__
                                            , args.__x__xxxxx______x_x__x__
                                            , out _);


                                        // The deletion is mirrored into parts so that later reads
                                        // by RenumberList and later start offsets match the
                                        // buffer.
                                        parts[range.___x____x__x__x_x_xx__x_] =
                                            parts[range.___x____x__x__x_x_xx__x_]
                                            .Remove(range._x_x__x__xx__xxxxx__xx__,
                                                length);
                                    }, delegate (__xxx_x___x__xxx__x_x_xx range, string text)
                                    {
                                        int[] starts = ComputeLineStarts(parts);
                                        __xxx_x___x__xxx__x_x_xx columnRange = new __xxx_x___x__xxx__x_x_xx(line, range._x_x__x__xx__xxxxx__xx__
                                            + columnOffsets[columnIndex] + starts[range.___x____x__x__x_x_xx__x_]);

                                        ___x______x__xx___x__x_x(columnRange
                                            , text
                                            , _x_xx__xxxx_x__xx____xxx._x_x___xx__x___x__x__x__
                                            , args.__x__xxxxx______x_x__x__
                                            , out _
                                            , out _
                                            , false
                                            , false);


                                        // The insertion is mirrored into parts for the same reason
                                        // as the deletion above.
                                        parts[range.___x____x__x__x_x_xx__x_] =
                                             parts[range.___x____x__x__x_x_xx__x_]
                                             .Insert(range._x_x__x__xx__xxxxx__xx__,
                                                text);
                                    });
                            }
                            inList = true;
                        }
                        else
                        {
                            inList = false;
                        }
                    }
                    columnIndex++;
                }
            }
        }

        /// <summary>
        /// Each start is the sum of all earlier lengths plus one separator per earlier entry; for
        /// lengths 2 and 3 with a one-character separator the starts are 0 and 3.
        /// </summary>
        private int[] ComputeLineStarts(string[] lines)
        {
            // Calcul le début de chaque chaine
            int[] starts = new int[lines.Length];
            int offset = 0;
            for (int index = 0; index < lines.Length; index++)
            {
                starts[index] = offset;
                offset += lines[index].Length + __x__x__xxxx__x_xxxx__._xxx__xx___x_xx_x_xxx__.Length;
            }

            return starts;
        }
        /// <summary>
        /// Renumbers the run of list items around startLine, from its first item up to the first
        /// line that does not parse as one or up to lineCount. The first item keeps its number and
        /// seeds its level's counter; every later item expects one more than its level's counter,
        /// and deeper counters reset to 0, so the first child after a parent expects 1. At one
        /// level, numbers 1, 1, 5 become 1, 2, 3.
        /// </summary>
        private static void RenumberList(int startLine, Func<int, string> getLine, int lineCount
            , Action<__xxx_x___x__xxx__x_x_xx, int> deleteText, Action<__xxx_x___x__xxx__x_x_xx, string> insertText)
        {
            // Remonte tant que les lignes précédentes sont des éléments de liste numérotée
            int line = startLine - 1;
            // Scans upward while lines are list items; for startLine 0 the loop does not run.
            for (; line >= 0; line--)
            {
                if (!__x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(getLine(line)))
                {
                    break;
                }
            }
            // line now points at the first item of the run, or at startLine when the line before
            // it is not an item.
            line++;
            int firstLine = line;

            int maxLevels = 99;
            // Levels index this array directly, so parsed levels must stay below 99.
            int[] counters = new int[maxLevels];
            for (; line < lineCount; line++)
            {
                // Capture syntaxique
                if (!__x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(getLine(line),
                    out int level, out int number, out int numberEnd, out string rest)
                    )
                {
                    // The first line that fails to parse ends the run; nothing after it is
                    // touched.
                    break;
                }

                if (line == firstLine)
                {
                    // Initialisation d'un premier compteur
                    counters[level] = number;
                }
                else
                {
                    int expected = counters[level] + 1;

                    for (int subLevel = level + 1; subLevel < maxLevels; subLevel++)
                    {
                        // Réinitialise les sous-compteurs à 0
                        counters[subLevel] = 0;
                    }

                    counters[level] = expected;

                    // Doit être recalculé
                    if (number != expected)
                    {
                        // The span starts level characters before numberEnd and covers the old
                        // digits plus level characters; it is replaced by level copies of the
                        // string from _xxx_x_x_xxx__xx_x__x_x and the expected number. Example:
                        // level 1, old number 12, numberEnd 5 deletes 3 characters from column 4.
                        __xxx_x___x__xxx__x_x_xx range = new __xxx_x___x__xxx__x_x_xx(line, numberEnd - level);

                        deleteText(range, $"{number}".Length + level);

                        StringBuilder replacement = new StringBuilder();
                        for (int indent = 0; indent < level; indent++)
                        {
                            replacement.Append(_xxx_x_x_xxx__xx_x__x_x("\u008A", ""));
                        }
                        replacement.Append($"{expected}");

                        insertText(range, replacement.ToString());
                    }
                }
            }
        }

        void SortLineTags()
        {
            // Réordonne les marqueurs en fonction de leur numéros de lignes
            lineTags.Sort(delegate (__x_x__xxx__x_x_xx_x_x_ left, __x_x__xxx__x_x_xx_x_x_ right)
            {
                // Subtracting line numbers yields ascending line order.
                return left.__x_xx_x__xx__xx__xxx___ - right.__x_xx_x__xx__xx__xxx___;
            });
            ___x_x__x_xxx__x___x__x = false;
        }
        /// <summary>
        /// Removes every occurrence of the two marker strings so they do not affect the checks in
        /// CreateLineTag.
        /// </summary>
        internal string RemoveNoteExtensions(string text)
        {
            text = text.Replace(_____x__x__xx___x__xxxxx, "");
            text = text.Replace(____x_x_xx___xx_______xx, "");
            return text;
        }

        /// <summary>
        /// Returns null when __xx_xx__x______x____x__ is set or no check matches. The checks run in
        /// a fixed order and the first match decides, so a line that passes the list test is never
        /// tagged as a heading; heading tags carry their level, column tags their column count and
        /// all others 0.
        /// </summary>
        private __x_x__xxx__x_x_xx_x_x_ CreateLineTag(int line)
        {
            if (__xx_xx__x______x____x__)
            {
                return null;
            }

            string text = RemoveNoteExtensions(_____x_x___x_xx_xxxxxx__(line));

            if (__x__x__xxxx__x_xxxx__._x__x____xxx_xxx__(text))
            {
                return new __x_x__xxx__x_x_xx_x_x_(_xx_x__x_xx__x____x_x_x._x___xx_x__xxxxx_xxxx__, 0, line);
            }

            if (__x__x__xxxx__x_xxxx__.__xxxxx___xxx_x_xxx___x_(text))
            {
                return new __x_x__xxx__x_x_xx_x_x_(_xx_x__x_xx__x____x_x_x._xxxx_x_xx_xx_xx_xxxxxx_, 0, line);
            }

            // A result of 0 means the text is not a heading.
            int headingLevel = __x__x__xxxx__x_xxxx__.____xxx__xxxx__xx__xx_(text);

            if (headingLevel != 0)
            {
                return new __x_x__xxx__x_x_xx_x_x_(_xx_x__x_xx__x____x_x_x.__x__x_x_x_xx____xx____x, headingLevel, line);
            }

            if (__x__x__xxxx__x_xxxx__._x_xx___xxx____x__x___x_(
                text, out int columnCount))
            {
                return new __x_x__xxx__x_x_xx_x_x_(_xx_x__x_xx__x____x_x_x.___xxx____xx_xx_x_xxxx__, columnCount, line);
            }

            if (__x_____x_xxxxxx_xx_xx_x(text))
            {
                return new __x_x__xxx__x_x_xx_x_x_(_xx_x__x_xx__x____x_x_x._x_x__xx_x_x___x__xx____, 0, line);
            }

            return null;
        }

        void OnContentChanged(object sender, EventArgs e)
        {
            // Forwards with the original sender; nothing happens when there are no subscribers.
            _x__x_xxx_xx_x_x_x____xx?.Invoke(sender, e);
        }

        void OnContentReset(object sender, EventArgs e)
        {
            // Resync le buffer
            ________xx_xxxx__xx_x__x._x_x_xxxx___x__xx___x_();

            lineTags.Clear();

            // Tags are rebuilt only in mode _x__xx____x_xx___x_xx_; in other modes the list stays
            // empty after a reset.
            if (_x__x_xx__xxx_xx___x__xx == __x__xxx___x_x_x_x_xxxx_._x__xx____x_xx___x_xx_)
            {
                // Construit les marqueurs
                int line = 0;
                // Walks the buffer block by block, adding at most one tag per block at its first
                // line; tags come out in ascending order, so no sort is needed.
                while (line < __xxx_xx_x_x_x___xxxxxx_)
                {
                    int blockStart;
                    List<string> blockLines = _xxx_xx_x___xx___x_x_(line, out blockStart);

                    // Each step must land on a block start; a different start from
                    // _xxx_xx_x___xx___x_x_ means the walk is out of step, and an exception is
                    // thrown.
                    if (blockStart != line)
                    {
                        throw new Exception(_xxx_x_x_xxx__xx_x__x_x("", "-Sôó"));
                    }

                    __x_x__xxx__x_x_xx_x_x_ tag = CreateLineTag(line);
                    if (tag != null)
                    {
                        lineTags.Add(tag);
                    }

                    line += blockLines.Count;
                }

                _xx_xx_x_xx_xx__x_xxx__();
            }
        }
        /// <summary>
        /// Removes at most one tag, the first found on line, and returns whether one was removed.
        /// Removing a heading also calls _xx_xx_xx_x_x__xxxxxx___.
        /// </summary>
        private bool RemoveLineTag(int line)
        {
            bool removed = false;
            for (int index = 0; index < lineTags.Count; index++)
            {
                if (lineTags[index].__x_xx_x__xx__xx__xxx___ == line)
                {
                    bool isHeading = lineTags[index]._xx___x_xx_x_xx___xx ==
                        _xx_x__x_xx__x____x_x_x.__x__x_x_x_xx____xx____x;

                    lineTags.Remove(lineTags[index]);
                    removed = true;

                    // Pas la peine d'effectuer le recalcul des lignes si ce n'est pas un Header
                    if (!isHeading)
                    {
                        break;
                    }

                    _xx_xx_xx_x_x__xxxxxx___();

                    break;
                }
                // Tags are in ascending order, so once one lies past line none later can match.
                if (lineTags[index].__x_xx_x__xx__xx__xxx___ > line)
                {
                    break;
                }
            }
            return removed;
        }

        public void _x__xxxxxxx__xxxx_x_xxx(Guid fileId, bool value)
        {
            // Throws KeyNotFoundException when fileId is not in followedFiles.
            followedFiles[fileId].__x__x__xxxxxxx___x__xx_ = value;
        }

        /// <summary>
        /// Items at or after fromLine move by delta and earlier ones stay; for fromLine 5 and delta
        /// -2, a tag at 7 moves to 5 and one at 4 is unchanged. Deletions pass a negative delta.
        /// </summary>
        private void ShiftLines(int fromLine, int delta)
        {
            // Met à jour les marqueurs
            for (int index = 0; index < lineTags.Count; index++)
            {
                if (lineTags[index].__x_xx_x__xx__xx__xxx___ >= fromLine)
                {
                    lineTags[index].__x_xx_x__xx__xx__xxx___ += delta;
                }
            }

            // Met à jour les fermetures de blockquotes
            List<int> shifted = new List<int>();
            foreach (int closeLine in blockquoteCloseLines)
            {
                int newLine;
                if ((newLine = closeLine) >= fromLine)
                {
                    newLine += delta;
                }
                shifted.Add(newLine);
            }
            blockquoteCloseLines = shifted;
        }
    }
}
