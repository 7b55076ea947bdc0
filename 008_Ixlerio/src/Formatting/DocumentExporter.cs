/*
 * Converts one document line, read through the organizer's Hyphenator, into a SheetBlock made of
 * SheetRow cells. BuildBlock derives a LineState with CreateLineState, then builds the cells in
 * one of two ways: raw lines get one cell per character, and other lines are laid out by
 * organizer.LayoutText, with each TextRun turned into cells by BuildCells. At every position,
 * AddMarkers inserts caret and selection cells wherever the CellReference points, and ApplyRun
 * copies a run's formatting onto each cell. Markup and list prefixes are hidden by skipping
 * characters that come before a computed first visible index, while marker cells are still
 * produced at those hidden positions.
 */
namespace Ixlerio.Formatting
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DocumentRendering;
    using Ixlerio.Sheets;

    public partial class DocumentExporter
    {
        /// <summary>
        /// Both helpers forward the text and key to WelreLio.EncodedStringTable.Decode; the decoded
        /// values are compared with run text below and used in an exception message.
        /// </summary>
        private static string XorDecrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        private static string DecryptString(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);
        #region Private Properties

        /// <summary>
        /// Every line query here (raw, heading, content, text) goes through this property, which
        /// reads the organizer's Hyphenator on each access, so the organizer must be set before any
        /// method runs.
        /// </summary>
        private Hyphenator BlockRules { get => organizer.Hyphenator; }

        #endregion Private Properties

        #region Private Fields

        /// <summary>
        /// Supplies line data, text layout and the active reference; it is assigned once, in the
        /// constructor.
        /// </summary>
        private readonly IIxlerioOrganizer organizer;

        private readonly string headingMarker = AddressHelper.Heading.Start;

        private readonly string quoteMarker = AddressHelper.Quote.Start;

        private readonly string bulletMarker = AddressHelper.Bullet.Start;

        private readonly string boldStart = AddressHelper.Bold.Start;

        private readonly string boldEnd = AddressHelper.Bold.End;

        private readonly string italicStart = AddressHelper.Italic.Start;

        private readonly string italicEnd = AddressHelper.Italic.End;

        private readonly string linkMarker = AddressHelper.Link.Start;

        private readonly string imageMarker = AddressHelper.Image.Start;

        private readonly string divider = AddressHelper.Divider;

        #endregion Private Fields

        #region Internal Constructors

        internal DocumentExporter(IIxlerioOrganizer organizer)
        {
            this.organizer = organizer;
        }

        #endregion Internal Constructors

        #region Private Methods

        /// <summary>
        /// A raw line returns at once with only IsRaw set, so its level, alignment and bullet data
        /// stay at their defaults. For other lines, isRaw is always false when passed to
        /// ParseLinePrefix, and the text after the prefix decides the rest. A heading takes
        /// priority over any bullet kind, and a line that is neither a heading nor a bullet gets an
        /// indent kind parsed from that text.
        /// </summary>
        private LineState CreateLineState(string text, int lineIndex)
        {
            LineState state = new LineState();
            bool isRaw = BlockRules.IsRawLine(lineIndex);
            if (isRaw)
            {
                state.IsRaw = true;
                return state;
            }
            LineBreakKind kind;
            TextAlignment alignment;
            int level, prefixLength, markerWidth;
            kind = AddressHelper.ParseLinePrefix(text, isRaw, out alignment, out level, out prefixLength, out markerWidth, null);
            state.Level = level;
            state.MarkerWidth = markerWidth;
            state.Alignment = alignment;
            // prefixLength must not exceed the text length, or Substring throws.
            string rest = text.Substring(prefixLength);
            if (BlockRules.IsHeadingLine(lineIndex))
            {
                state.IsHeading = true;
            }
            else if (kind == LineBreakKind.BulletOrdered)
            {
                state.OrderedNumber = AddressHelper.ParseOrderedNumber(rest);
            }
            else if (kind == LineBreakKind.BulletTodo)
            {
                state.Bullet = Bullets.Todo;
            }
            else if (kind == LineBreakKind.BulletDone)
            {
                state.Bullet = Bullets.Done;
            }
            else if (kind == LineBreakKind.BulletUnordered)
            {
                state.IsUnordered = true;
            }
            else
            {
                state.Indent = (IndentKind)AddressHelper.ParseIndent(rest);
            }

            return state;
        }

        /// <summary>
        /// Kind is always set, but a null run (as on raw lines) leaves the cell with only its kind.
        /// Link text is the part between the first '[' and the first ']', so for "[ab](x)" the
        /// indexes 0 and 3 give Substring(1, 2) = "ab". URL runs get empty link text.
        /// </summary>
        private void ApplyRun(SheetRow cell, TextRun run, CellKind kind, bool canBreak)
        {
            cell.Kind = kind;
            if (run == null)
            {
                return;
            }
            cell.IsBold = run.IsBold;
            cell.IsItalic = run.IsItalic;
            cell.IsUnderline = run.IsUnderline;
            cell.IsStrikethrough = run.IsStrikethrough;
            cell.IsCode = run.IsCode;
            cell.IsSuperscript = run.IsSuperscript;
            cell.IsSubscript = run.IsSubscript;
            cell.IsHighlighted = run.IsHighlighted;
            cell.CanBreak = canBreak;
            cell.Color = run.Color;
            cell.Background = run.Background;
            cell.FontFamily = run.FontFamily;
            cell.FontSize = run.FontSize;
            // The image, rule, embedded, math and tag flags are set only on Text cells, so caret
            // and selection cells copy styling but never these. A run that is both tag and math
            // counts as math only.
            cell.IsImage = kind == CellKind.Text && run.IsImage;
            cell.IsHorizontalRule = kind == CellKind.Text && run.Text == AddressHelper.HorizontalRule;
            cell.IsEmbedded = kind == CellKind.Text && AddressHelper.IsEmbeddedObject(run.Text);
            cell.IsMath = kind == CellKind.Text && run.IsMath;
            cell.IsTag = kind == CellKind.Text && run.IsTag && !run.IsMath;
            if (kind == CellKind.Text)
            {
                if (run.IsSymbol)
                {
                    cell.Symbol = run.Text;
                }
                else if (run.IsUrl)
                {
                    cell.Link = new LinkInfo
                    {
                        Url = run.Url,
                        Text = ""
                    };
                }
                else if (run.IsLink)
                {
                    cell.Link = new LinkInfo
                    {
                        Url = run.Url,
                        Text = run.Text.Substring(run.Text.IndexOf('[') + 1, run.Text.IndexOf(']') - (run.Text.IndexOf('[') + 1))
                    };
                }
            }
            // A run's comment reaches the cell only when it exists and is not hidden.
            if (run.HasComment && !run.IsCommentHidden)
            {
                cell.Comment = run.Comment;
            }
        }

        private SheetBlock BuildBlock(int lineIndex, int width, CellReference reference, bool insertMarker)
        {
            string text = BlockRules.GetLineContent(lineIndex);
            SheetBlock block = new SheetBlock(CreateLineState(text, lineIndex), lineIndex);
            if (insertMarker)
            {
                text = text.Insert(reference.InsertPosition.Column, '\uF409'.ToString());
            }
            // AddMarkers runs before each character and once after the last one, so a caret at
            // text.Length still gets a cell. For example, "ab" with the caret at column 2 yields
            // a, b, caret. No raw cell may break.
            if (block.State.IsRaw)
            {
                List<SheetRow> cells = new List<SheetRow>();
                for (int i = 0; i < text.Length; i++)
                {
                    char ch = text[i];
                    AddMarkers(cells, new CellPosition(lineIndex, i), reference, null);
                    SheetRow cell = new SheetRow(ch, false);
                    cell.CanBreak = false;
                    cells.Add(cell);
                }
                AddMarkers(cells, new CellPosition(lineIndex, text.Length), reference, null);
                block.AddCells(cells);
            }
            else
            {
                // Only the final laid-out line gets end markers, taken at its last run's
                // EndPosition, so a caret or selection end at the end of the line appears after
                // the text.
                ItemList<FormattedLine> lines = organizer.LayoutText(text, "", "", int.MaxValue, lineIndex, 0, 0, TextAlignment.Left, true, width);
                foreach (FormattedLine line in lines)
                {
                    List<TextRun> runs = line.GetRuns().ToList();
                    foreach (TextRun run in runs)
                    {
                        List<SheetRow> runCells = BuildCells(run, reference, lineIndex, block.State);
                        block.AddCells(runCells);
                    }
                    if (line == lines[lines.Count - 1])
                    {
                        List<SheetRow> endCells = new List<SheetRow>();
                        TextRun lastRun = runs.Last();
                        AddMarkers(endCells, lastRun.EndPosition, reference, lastRun);
                        if (endCells.Count > 0)
                        {
                            block.AddCells(endCells);
                        }
                    }
                }
            }
            // AddMarkers can add at most one caret, one selection start and one selection end, so
            // a block with more than three marker cells is rejected with its line index.
            if (block.Cells.Where((cell) => cell.IsMarker).Count() > 3)
            {
                throw new Exception(XorDecrypt("2\u000EõíâæéÍÅÕ\u0099´¨î´¸\u0087Ê\u009C\u0097rb.atBD\u0011\u000B\u001F%8&(\r\u001BP\u0018\u001CïéðîÒ\u0088ÛÙ\u009D¥ë¡°\u008E\u0080\u0082\u0090Übd`tASZPXc>4 +F\u0001\u001D\u0015ç©ñã¾ÉÃÔÓ¢©£ö±\u008D\u0085\u0097Ùo}btxV\u0011\u0012", "JGÎ\u0013|¯\u0003") + $"{block.LineIndex}" + XorDecrypt("é", "^¹@ofe@¯»"));
            }
            return block;
        }

        /// <summary>
        /// A firstVisible of -1 means every character is shown. A value equal to the run length
        /// hides the whole run, 1 hides the space after a list marker, and the footnote case hides
        /// a leading part. Markers are still produced at hidden positions, so a caret inside hidden
        /// markup is kept.
        /// </summary>
        private List<SheetRow> BuildCells(TextRun run, CellReference reference, int lineIndex, LineState state)
        {
            string text = run.Text;
            int column = run.Position.Column;
            List<SheetRow> cells = new List<SheetRow>();
            int firstVisible = -1;
            if (run.IsMarker)
            {
                // A marker run is hidden entirely when its text equals one of three decoded
                // strings and the previous run's text differs from another decoded string.
                if (run.Previous?.Text != XorDecrypt("W", "gv¨\u0084ã@;t"))
                {
                    if (text == XorDecrypt("A", "") || text == XorDecrypt("ó", "»'Ý\u001EV«") || text == XorDecrypt("Ó", ""))
                    {
                        firstVisible = run.Text.Length;
                    }
                }
            }
            if (run.IsOpeningMarkup || run.IsClosingMarkup || run.IsMarkup)
            {
                if (!run.ShowMarkup && !AddressHelper.IsEmbeddedObject(run.Text))
                {
                    firstVisible = run.Text.Length;
                }
            }
            if (IsListMarkerRun(run, state))
            {
                firstVisible = 1;
            }
            // This applies only if nothing earlier set firstVisible. For example, number 12,
            // offset 0 and column 1 give 2 + 2 + 0 - 1 = 3 hidden characters; a value of zero or
            // less hides nothing.
            if (firstVisible == -1 && state.HasFootnote)
            {
                int start, number, offset;
                string label;
                AddressHelper.ParseFootnote(BlockRules.GetLineText(run.Position.Line), out start, out number, out offset, out label);
                int hidden = number.ToString().Length + 2 + offset - run.Position.Column;
                if (hidden > 0)
                {
                    firstVisible = hidden;
                }
            }
            bool isHorizontalRule = run.Text == AddressHelper.HorizontalRule;
            // Links, symbols, images, rules, tags, math and embedded objects get marker checks at
            // every character position, followed by a single character-less cell that carries the
            // run and cannot break, so the item stays one unit.
            if (!String.IsNullOrEmpty(run.Text) && (run.IsLink || run.IsSymbol || run.IsImage || isHorizontalRule || run.IsTag || run.IsMath || AddressHelper.IsEmbeddedObject(run.Text)))
            {
                for (int i = 0; i < run.Text.Length; i++)
                {
                    AddMarkers(cells, new CellPosition(lineIndex, column + i), reference, run);
                }
                SheetRow wholeCell = new SheetRow(null, false);
                ApplyRun(wholeCell, run, CellKind.Text, false);
                cells.Add(wholeCell);
                return cells;
            }
            for (int i = 0; i < text.Length; i++)
            {
                // Marker cells at an opening markup run take their formatting from the run before
                // it, when there is one.
                TextRun markerRun = run;
                if (run.IsOpeningMarkup && run.Previous != null)
                {
                    markerRun = run.Previous;
                }
                AddMarkers(cells, new CellPosition(lineIndex, column + i), reference, markerRun);
                if (i >= firstVisible && text[i] != '\uF409')
                {
                    // A cell is marked inactive when the organizer's active reference is a
                    // different reference.
                    bool isInactive = organizer.ActiveReference != reference;
                    SheetRow cell = new SheetRow(text[i], isInactive);
                    bool canBreak = false;
                    // Breaking is never allowed on heading lines, verbatim lines or NoBreak runs.
                    // Otherwise a cell may break if it already allows it, or if it is the first
                    // character right after an opening markup run whose text equals a decoded
                    // string.
                    if (!BlockRules.IsHeadingLine(lineIndex) && !AddressHelper.IsVerbatimLine(BlockRules.GetLineText(lineIndex)) && !run.NoBreak)
                    {
                        canBreak = cell.CanBreak || i == 0 && run.Previous != null && run.Previous.Text == XorDecrypt("\u009D", "") && run.Previous.IsOpeningMarkup;
                    }
                    ApplyRun(cell, run, CellKind.Text, canBreak);
                    cells.Add(cell);
                }
            }
            return cells;
        }

        /// <summary>
        /// Caret, selection start and selection end are checked separately, so one position can
        /// yield up to three cells, in that order. The return value tells whether any cell was
        /// added.
        /// </summary>
        private bool AddMarkers(List<SheetRow> cells, CellPosition position, CellReference reference, TextRun run)
        {
            bool added = false;
            if (position == reference.Caret)
            {
                SheetRow caretCell = new SheetRow(null, false);
                ApplyRun(caretCell, run, CellKind.Caret, false);
                cells.Add(caretCell);
                added = true;
            }
            if (position == reference.SelectionStart)
            {
                SheetRow startCell = new SheetRow(null, false);
                ApplyRun(startCell, run, CellKind.SelectionStart, false);
                cells.Add(startCell);
                added = true;
            }
            if (position == reference.SelectionEnd)
            {
                SheetRow endCell = new SheetRow(null, false);
                ApplyRun(endCell, run, CellKind.SelectionEnd, false);
                cells.Add(endCell);
                added = true;
            }
            return added;
        }

        /// <summary>
        /// This is true only for a run that starts with a space, on a list-item or unordered line,
        /// whose previous run is a marker with one of three decoded texts; BuildCells then hides
        /// just that first space.
        /// </summary>
        private bool IsListMarkerRun(TextRun run, LineState state)
        {
            if (!string.IsNullOrEmpty(run.Text) && run.Text[0] == ' ' && (state.IsListItem || state.IsUnordered))
            {
                return run.Previous != null && run.Previous.IsMarker && (run.Previous.Text == XorDecrypt(".", "¹\u0084ÎöOÏ\u00ADuy#") || run.Previous.Text == XorDecrypt("Ó", "\u008Bô¦×î?±\u0018") || run.Previous.Text == XorDecrypt("»", "Hµ\n\u0088\u0097_+Õ\u000C»»ó"));
            }
            return false;
        }

        #endregion Private Methods
    }
}
