using System.Collections.Generic;
using Ixlerio;
using WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x;

namespace WelreLio.___xx__x___x__xxx__xxx._xx__xxxx__x_x__x_x____x
{
    /// <summary>
    /// Registered as NotesTable.MoveRowDown; its behaviour changes when the inherited
    /// _x___x__xx______x object is set, which then decides the check, the other bool override, the
    /// title suffix and the target position.
    /// </summary>
    [___x_________xxxx______x("NotesTable.MoveRowDown")]
    public class _x__x__xxxx_xxxx___xxxxx:_xx__xx___xxxx_xxxx____
    {
        /// <summary>
        /// The base check must pass first. With _x___x__xx______x set, the answer is the editor
        /// predicate applied to the value one past that object's stored position value. Otherwise
        /// the answer is the inherited flag, vetoed when the current line is the last one for which
        /// the predicate holds.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            if (!base._xx_x_xx_____xx_x__xxx_x(_xx___x____x__x____x_x_))
                return false;

            if (_x___x__xx______x != null)
                return _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(_x___x__xx______x._x_xx_x_xx__xx_x_xxx_x_x.___x____x__x__x_x_xx__x_ + 1);

            // The current position's int value is taken as the line to test; the same value plus
            // one is probed next.
            int line = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_;

            // True only when the predicate holds for line and fails for line + 1, e.g. true for 4
            // and false for 5 gives true, so the check at the end returns false.
            bool isLastTableLine = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(line) &&
                                   !_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(line + 1);

            return ___xxx_x___xxxx_xxx___x && !isLastTableLine;
        }

        /// <summary>
        /// With _x___x__xx______x set, the result is the negation of that object's
        /// _x___xx_x_xxx___xx_xx_ flag and the base implementation is not consulted at all.
        /// </summary>
        public override bool ___x_x___xxxx__xxx_____(_x__x__x__xxxx__x_x__xx ___xx___x__x__xx___xx___)
        {
            if (_x___x__xx______x != null)
                return !_x___x__xx______x._x___xx_x_xxx___xx_xx_;

            return base.___x_x___xxxx__xxx_____(___xx___x__x__xx___xx___);
        }

        /// <summary>
        /// The base title is returned unchanged when _x___x__xx______x is null; the DecodeText
        /// suffix is appended only when that object is present.
        /// </summary>
        public override string __________xxxxx___xxxx
        {
            get
            {
                string title = base.__________xxxxx___xxxx;

                if (_x___x__xx______x == null)
                    return title;

                return title + DecodeText("óÑÑ¢¤º¼", "Eñ\u009DÜ\u0094");
            }
        }
        
        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return base._x___xxxxx_x__xxx__x + DecodeText("", "\u0018<5Ê\u008F");
            }
        }
        /// <summary>
        /// Starts from the context's current position; only when the bool argument is true and
        /// _x___x__xx______x is non-null is that object's stored position used instead, so a false
        /// argument always keeps the current position.
        /// </summary>
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x __xxxxxxxxx__x_______, bool __x___xxx_xx____xx__x___)
        {
            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx position = __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx;

            if (__x___xxx_xx____xx__x___ && _x___x__xx______x != null)
                position = _x___x__xx______x._x_xx_x_xx__xx_x_xxx_x_x;

            // The same ___xxxx___xxx_xx_x____x call is made by the MoveCellDown action when its
            // selection is one row at column _xxxx_x__xxx_xx_xx_xxx - 2.
            __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.___xxxx___xxx_xx_x____x(position);
        }

        /// <summary>
        /// Char-wise XOR transform over encoded, with a mask derived from key; its output has the
        /// same length as encoded.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            // Only the first four key chars feed the seed and any further chars are ignored; the
            // sum is cut to 16 bits by the char cast, so four chars of 0x8000 sum to 0x20000 and
            // give a seed of 0.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // Because % binds tighter than ^, each char is XORed with (seed + i * 7) % 255.
                // With a seed of 300 the masks for positions 0, 1 and 2 are 45, 52 and 59. A mask
                // is always within 0..254, so only the low eight bits of a char change, and
                // running the same loop over the output restores the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);

        }
    }

    /// <summary>
    /// Registered as NotesTable.TableTheme; its check is unconditional and its action writes
    /// serialized theme text onto the line that the current table reports.
    /// </summary>
    [___x_________xxxx______x("NotesTable.TableTheme")]
    public class ___x___x_xxx_xxxxx_x____:_xx__xx___xxxx_xxxx____
    {
        /// <summary>
        /// Does not call the base check, so this command passes regardless of the inherited
        /// conditions.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            return true;
        }

        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return base._x___xxxxx_x__xxx__x + DecodeText("±\u0093lmyyy", "\u0001\u00833<=M¾iH³");
            }
        }

        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x __xxxxxxxxx__x_______, bool __x___xxx_xx____xx__x___)
        {
            // Looks up the table that owns the current position's line; the action uses it without
            // a null check.
            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            // Called on the table before any theme text or offsets are read, so the line text
            // searched below reflects whatever state this call leaves behind.
            table.____xxxx___x_x___xxx__x();

            bool replaceOnly;
            // replaceOnly comes back through the out parameter alongside the theme and selects
            // between the replace-only path and the replace-or-insert path below.
            Ixlerio.__xxxx__xx__x_xxxxxx___._xxx__xxx___x_xx___xx_ theme = _xx__xxx_xxxx_xxx_.___x_____x_x__xxxxxx_(out replaceOnly);

            int themeStart;
            int themeLength;

            // Searches the text of the table's line (_xx_xx__x__xx__xx___x_) for an existing theme
            // and reports its start offset and length through the out parameters.
            Ixlerio.__xxxx__xx__x_xxxxxx___.______x___xx_x_x_xx_x_xx existingTheme = Ixlerio.__xxxx__xx__x_xxxxxx___.__x__x__xxxx__x_xxxx__.____xxxxxxxxx_xx___x_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._____x_x___x_xx_xxxxxx__(table._xx_xx__x__xx__xx___x_), out themeStart, out themeLength);

            // The span covers offsets themeStart up to themeStart + themeLength on the table's
            // line, e.g. start 10 and length 6 give positions 10 and 16. It is built even when no
            // theme was found, but it is used only on the paths where existingTheme is non-null.
            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx rangeStart =
                new Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx(table._xx_xx__x__xx__xx___x_, themeStart);

            Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx rangeEnd =
                new Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx(table._xx_xx__x__xx__xx___x_, themeStart + themeLength);


            // A null theme leaves the document untouched and the method simply ends.
            if (theme != null)
            {
                Ixlerio.__xxxx__xx__x_xxxxxx___.______x___xx_x_x_xx_x_xx themeText;
                bool added;

                // In replace-only mode nothing is written unless the line already holds a theme;
                // either way the method returns here, so the insert branch below is never reached
                // in this mode.
                if (replaceOnly)
                {
                    if (existingTheme != null)
                    {
                        themeText = new Ixlerio.__xxxx__xx__x_xxxxxx___.______x___xx_x_x_xx_x_xx();

                        // Serializes the theme into themeText, passing true as the second
                        // argument; the string form of themeText is what gets handed to the editor
                        // object.
                        theme._x_x____xx_xx__x___x_x_x(themeText, true);

                        _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._xx_xx_x_x___xxx__xxxx(themeText.ToString(),
                            rangeStart,
                            rangeEnd,
                            out added,
                            false);

                        // The same _x____x___xx____x____x__ call also closes the non-replace-only
                        // path, so it follows every write this method makes.
                        _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x____x___xx____x____x__();
                    }
                    return;
                }

                // The non-replace-only path serializes the theme the same way as the replace-only
                // one.
                themeText = new Ixlerio.__xxxx__xx__x_xxxxxx___.______x___xx_x_x_xx_x_xx();

                theme._x_x____xx_xx__x___x_x_x(themeText, true);


                // When a theme already exists, the new text goes to _xx_xx_x_x___xxx__xxxx
                // together with the span located above.
                if (existingTheme != null)
                {
                    _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._xx_xx_x_x___xxx__xxxx(themeText.ToString(),
                        rangeStart,
                        rangeEnd,
                        out added,
                        false);
                }
                else
                {
                    // With no existing theme, the target is the end of the table's line: the
                    // column equals the length of that line's text, e.g. 24 for a 24-char line.
                    Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx lineEnd =
                        new Ixlerio.__xxxx__xx__x_xxxxxx___.__xxx_x___x__xxx__x_x_xx
                            (table._xx_xx__x__xx__xx___x_, _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._____x_x___x_xx_xxxxxx__(table._xx_xx__x__xx__xx___x_).Length);

                    bool deleted;
                    // The end-of-line position, the serialized text and the editor's current
                    // position object are passed in; the added and deleted results are not read
                    // afterwards.
                    _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx.___x______x__xx___x__x_x(lineEnd,
                        themeText.ToString(),
                        _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x,
                        out added,
                        out deleted,
                        false);
                }



                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x____x___xx____x____x__();
            }

        }
        /// <summary>
        /// Same transform as the copy in the MoveRowDown class; each class keeps its own private
        /// static copy.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);

        }
    }

    /// <summary>
    /// Registered as NotesTable.MoveCellLeft; its check depends on a column threshold taken from
    /// the cell bounds of the current line.
    /// </summary>
    [___x_________xxxx______x("NotesTable.MoveCellLeft")]
    public class ____x____xxx___xxx_x____:_xx__xx___xxxx_xxxx____
    {
        /// <summary>
        /// The result needs the inherited flag or a start column above 1, and the current
        /// position's _x_x__x__xx__xxxxx__xx__ value must not be below the third cell bound of the
        /// line.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            if (!base._xx_x_xx_____xx_x__xxx_x(_xx___x____x__x____x_x_))
                return false;

            int startColumn, startRow, endColumn,
                endRow;

            // Converts the current position and the second position of the editor's current
            // position object into start and end column and row indices.
            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);

            // A start column of 0 or 1 blocks the move; -1 also fails, since it is not above 1.
            bool canMove = startColumn > 1 && startColumn != -1;

            // Cell bounds are fetched for the current line; at least three entries are required
            // before the third one can be read.
            List<int> cellBounds = __x_xx_xxxx_xx_xxx_xxx_(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            if (cellBounds.Count < 3)
                return false;

            // For bounds [0, 2, 5, 9] the boundary is 5, so a value of 4 vetoes the command while
            // 5 or more allows it.
            int boundary = cellBounds[2];

            return (___xxx_x___xxxx_xxx___x || canMove) &&
                   !(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x
                       ._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__ <
                     boundary);
        }


        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return base._x___xxxxx_x__xxx__x + DecodeText("?íåöðÎÀ", "Kd±\u001C\u0096");
            }
        }

        /// <summary>
        /// Takes one of two context calls for the current position; the table lookup is used only
        /// to read its _x____xx____xx___x_xx_x_ count.
        /// </summary>
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x __xxxxxxxxx__x_______, bool __x___xxx_xx____xx__x___)
        {
            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            int startColumn, startRow, endColumn, endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);

            // A single-column selection ending at row _x____xx____xx___x_xx_x_ - 1 takes the first
            // call, e.g. a count of 4 with endRow 3.
            if (startColumn == endColumn &&
                endRow == table._x____xx____xx___x_xx_x_ - 1)
            {
                __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__xxxxxx_____x____x_x_x_(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx);
                return;
            }

            // Every other selection, including multi-column ones, goes through
            // __x___xxx_x_x_xx__x_xxxx.
            __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x___xxx_x_x_xx__x_xxxx(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx);
        }

        /// <summary>
        /// Same transform as in the other classes.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);

        }

    }


    /// <summary>
    /// Registered as NotesTable.MoveCellRight; it mirrors MoveCellLeft, using the table's column
    /// count and the third-from-last cell bound.
    /// </summary>
    [___x_________xxxx______x("NotesTable.MoveCellRight")]
    public class _xx____x_x___x__xxxx__x:_xx__xx___xxxx_xxxx____
    {

        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            if (!base._xx_x_xx_____xx_x__xxx_x(_xx___x____x__x____x_x_))
                return false;


            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            int startColumn, startRow, endColumn,
                endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);


            // With _xxxx_x__xxx_xx_xx_xxx equal to 6, endColumn must be 3 or less; a null table or
            // an end column of -1 makes canMove false.
            bool canMove = table != null && (endColumn <
                                             table._xxxx_x__xxx_xx_xx_xxx
                                             -
                                             2
                                             &&
                                             !(endColumn == -1));


            List<int> cellBounds = __x_xx_xxxx_xx_xxx_xxx_(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            if (cellBounds.Count < 3)
                return false;

            // For bounds [0, 3, 7, 10, 12] the count is 5, index 2 holds 7, so the boundary is 6
            // and a position value of 7 or more vetoes the command.
            int boundary = cellBounds[cellBounds.Count - 3] - 1;

            // Both the inherited flag or canMove and the boundary test are needed; the boundary
            // veto applies even when canMove is true.
            return (___xxx_x___xxxx_xxx___x || canMove) &&
                   !(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x
                       ._xx_x_xx___x_xxxxxx__xxx._x_x__x__xx__xxxxx__xx__ >
                     boundary);
        }


        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return base._x___xxxxx_x__xxx__x + DecodeText("", "");
            }
        }



        /// <summary>
        /// Same transform as in the other classes.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);

        }
        /// <summary>
        /// Same single-column test as MoveCellLeft, against row _x____xx____xx___x_xx_x_ - 1; the
        /// two branches call _x__x_xxx___xxx___x___ or _x__xxx_xx__xxx_xxx___x.
        /// </summary>
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x __xxxxxxxxx__x_______, bool __x___xxx_xx____xx__x___)
        {
            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            int startColumn, startRow, endColumn,
                endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);


            if (startColumn == endColumn &&
                endRow == table._x____xx____xx___x_xx_x_ - 1)
            {
                __xxxxxxxxx__x_______.__xxx_____xx__x_x___x._x__x_xxx___xxx___x___(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x
                    ._xx_x_xx___x_xxxxxx__xxx);
                return;
            }

            __xxxxxxxxx__x_______.__xxx_____xx__x_x___x._x__xxx_xx__xxx_xxx___x(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x
                ._xx_x_xx___x_xxxxxx__xxx);
        }

    }
    /// <summary>
    /// Registered as NotesTable.MoveCellUp; unlike the left and right commands, its row test can
    /// pass on its own.
    /// </summary>
    [___x_________xxxx______x("NotesTable.MoveCellUp")]
    public class _x_xx_xxx_x_xx_x_x_x__xx:_xx__xx___xxxx_xxxx____
    {

        /// <summary>
        /// The base check must pass first; after that, a start row above 0 is enough by itself,
        /// otherwise the inherited flag must hold and __x_x_x__x_x_________xxx must be false for
        /// the current line.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            if (!base._xx_x_xx_____xx_x__xxx_x(_xx___x____x__x____x_x_))
                return false;

            int startColumn, startRow, endColumn,
                endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);

            bool canMove = startRow > 0;


            // The || makes canMove override both the inherited flag and the line predicate, e.g.
            // startRow 2 passes even when __x_x_x__x_x_________xxx is true.
            return (___xxx_x___xxxx_xxx___x &&
                    !__x_x_x__x_x_________xxx(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x
                        ._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_)) || canMove;
        }


        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return base._x___xxxxx_x__xxx__x + DecodeText("ÎúôÅÁÁÑ", "¹_\u0015^®$ã·)");
            }
        }

        /// <summary>
        /// Branches on a single-row selection instead of a single column; the edge test reads the
        /// table's _xxxx_x__xxx_xx_xx_xxx count.
        /// </summary>
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x __xxxxxxxxx__x_______, bool __x___xxx_xx____xx__x___)
        {
            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            int startColumn, startRow, endColumn, endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);


            // A one-row selection ending at column _xxxx_x__xxx_xx_xx_xxx - 2 takes the first
            // call, e.g. a count of 6 with endColumn 4.
            if (startRow == endRow &&
                endColumn == table._xxxx_x__xxx_xx_xx_xxx - 2)
            {
                __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__xx_x_x___x_x_x(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x
                    ._xx_x_xx___x_xxxxxx__xxx);
                return;
            }

            // Multi-row selections and any other end column go through __xxx_xxxx_xxx______xxx.
            __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__xxx_xxxx_xxx______xxx(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x
                ._xx_x_xx___x_xxxxxx__xxx);
        }


        /// <summary>
        /// Same transform as in the other classes.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);

        }
    }

    /// <summary>
    /// Registered as NotesTable.MoveCellDown; it combines the row-count test with the same
    /// last-line probe used by MoveRowDown.
    /// </summary>
    [___x_________xxxx______x("NotesTable.MoveCellDown")]
    public class _xx__xx_x__xxx_xxx____:_xx__xx___xxxx_xxxx____
    {
        /// <summary>
        /// After the base check, either a following row exists within the table, or the inherited
        /// flag holds and the current line is not the last one the editor predicate accepts.
        /// </summary>
        public override bool _xx_x_xx_____xx_x__xxx_x(_x__x__x__xxxx__x_x__xx _xx___x____x__x____x_x_)
        {
            if (!base._xx_x_xx_____xx_x__xxx_x(_xx___x____x__x____x_x_))
                return false;

            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            int startColumn, startRow, endColumn,
                endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);


            // With _x____xx____xx___x_xx_x_ equal to 4, endRow 2 passes (3 < 4) but endRow 3
            // fails; a null table or endRow -1 makes canMove false.
            bool canMove = table != null && (endRow + 1 <
                table._x____xx____xx___x_xx_x_ &&
                !(endRow == -1));

            int line = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.
                ___x____x__x__x_x_xx__x_;

            // As in MoveRowDown: true only when the predicate holds for line and not for line + 1.
            bool isLastTableLine = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(line) &&
                                   !_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_x__x_xxx___x____xxxx._xx_____xx_x__xx_xxx__x_(line + 1);

            // canMove alone is enough; the inherited flag matters only when canMove is false.
            return (___xxx_x___xxxx_xxx___x && !isLastTableLine) || canMove;
        }


        public override string _x___xxxxx_x__xxx__x
        {
            get
            {
                return base._x___xxxxx_x__xxx__x + DecodeText("ÒþðÁÅÝÝ", "Õç\u000BÇe\u00AD[Yª");
            }
        }

        /// <summary>
        /// Uses the same single-row test as MoveCellUp, against column _xxxx_x__xxx_xx_xx_xxx - 2.
        /// </summary>
        public override void _xx___x_x_x_x_xxx_xxx__x(_______x_xxx__xx_xxxx_x __xxxxxxxxx__x_______, bool __x___xxx_xx____xx__x___)
        {
            Ixlerio._x____x_x_xx_xxxx__xxxx.__xx_xxxxxx__x____x_x_x table = _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._________xxxx_x_x__x__(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx.___x____x__x__x_x_xx__x_);

            int startColumn, startRow, endColumn, endRow;

            _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__._x_xxxxxxxxx__x_x__xxx_x(_x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_x_xx___x_xxxxxx__xxx,
                _x___xx_x_xx__xxx___xx_x._x_xxx__xx_xxxxxxxxxx__.__x__xxx__x_____x_xx_x._xx_xxxxx_x_xx__x__xxxx_, out startColumn,
                out startRow, out endColumn, out endRow);

            if (startRow == endRow &&
                endColumn == table._xxxx_x__xxx_xx_xx_xxx - 2)
            {
                // This branch calls the same context method, ___xxxx___xxx_xx_x____x, that the
                // MoveRowDown action uses for its target position.
                __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.___xxxx___xxx_xx_x____x(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x
                    ._xx_x_xx___x_xxxxxx__xxx);
                return;
            }

            // Every other selection goes through __x____xxxxxxx_x_x__x_.
            __xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x____xxxxxxx_x_x__x_(__xxxxxxxxx__x_______.__xxx_____xx__x_x___x.__x__xxx__x_____x_xx_x
                ._xx_x_xx___x_xxxxxx__xxx);
        }

        /// <summary>
        /// Same transform as in the other classes.
        /// </summary>
        private static string DecodeText(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);

            char[] chars = encoded.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);

        }
    }



}
