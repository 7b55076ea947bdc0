// Gap: the core state of the notes engine's text model _xx_xx_x_x__x__xx_xx_xx (this folder; its eight parts hold the
// editing, numbering, block, HTML and caret logic, and none of them holds the lines, the line records, the blocks,
// the change events or the types they hand around) and the types its parts name and no file declares. Written from
// the parts' calls and from the sheet that drives the model (008 _xx__xxxx_xxxxx_xxx_____), only what they call:
// the text is a list of lines (one record per line: its kind, outline level and block), lines are set, inserted and
// removed through the core, each change raises the events the model's own handlers and the sheet listen to.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    // Where a change comes from: typed by the user, a change of the paragraph text, a large change outside the
    // editing zone that does not reparse, and the model's own updaters (the parts name them in these roles).
    public enum EditSource
    {
        __x__x_______x__x____xx,
        _xxx_x_x_xx__x_x__,
        __xxxxx__xx__x__x_____x,
        __xxx__x_x__xxxx_xxxxxx
    }

    // What a line event reports: a line's tokens to update, a line to redraw, lines inserted, lines removed (the
    // sheet shifts its lines by the count on the last two).
    public enum LineChangeKind
    {
        _xxx_x___x__xx_____xx_x,
        _xxxx__x_xx___x_x__x__xx,
        _xxxxxx_x_____xxx___xx__,
        __x_____x____xxx___xxx__
    }

    // A line event: the first line and the number of lines, whether it is the last of its batch, where the change
    // came from and the undo context it belongs to.
    public class LineEventArgs : EventArgs
    {
        public readonly LineChangeKind Kind;
        public readonly int Index;
        public readonly int Count;
        public readonly bool IsLast;
        public readonly EditSource Source;
        public readonly SelectionStateSnapshot Context;

        public LineEventArgs(LineChangeKind kind, int index, int count, bool edited, bool last, EditSource source, SelectionStateSnapshot context)
        {
            Kind = kind;
            Index = index;
            Count = count;
            IsLast = last;
            Source = source;
            Context = context;
        }
    }

    // A text change: the range from one position to another, or a shift of the text after a position by a delta.
    public class TextRangeChangeEventArgs : EventArgs
    {
        public readonly ____xxx_xx__x_x__xxx____ From;
        public readonly ____xxx_xx__x_x__xxx____ To;
        public readonly int Delta;

        private TextRangeChangeEventArgs(____xxx_xx__x_x__xxx____ from, ____xxx_xx__x_x__xxx____ to, int delta)
        {
            From = from;
            To = to;
            Delta = delta;
        }

        public static TextRangeChangeEventArgs CreateRange(____xxx_xx__x_x__xxx____ from, ____xxx_xx__x_x__xxx____ to)
        {
            return new TextRangeChangeEventArgs(from, to, 0);
        }

        public static TextRangeChangeEventArgs CreateShift(____xxx_xx__x_x__xxx____ position, int delta)
        {
            return new TextRangeChangeEventArgs(position, position, delta);
        }
    }

    // The editing mode of a model: plain text (no update items, glyph markups only), or Markdown.
    public enum TextEditingMode
    {
        __xx_xxxxx_x_xxx___xxxx,
        _xx__xxx__x__xx_x_xx_xx_
    }

    // The key of the model's position sets (declared with the model's fields; no part reads them).
    public class __x__xxxx_x_xx_x_xx_x
    {
    }

    // The kind of a line record: a heading, or the end of a block.
    public enum LineRecordKind
    {
        None,
        ___x__xx__x_xxx_x_xxxxx_,
        __x_x_xx___________xxx__
    }

    // Which edge of a fenced block an update item stands on.
    public enum FenceEdge
    {
        None,
        ___x__x___x_xxxxx_xx_xx_,
        __xx__x__x__xxx_xx_x_x_x
    }

    // A table as the HTML export reads it: its first and last line and its column count with the two edges.
    public class __xxx___xxx_xx______x
    {
        public int StartLine;
        public int EndLine;
        public int ColumnCount;
    }

    // A selection as the table export rebuilds it for one cell: its start, end and caret.
    public class __xx___xx_xx_x_____x_xx
    {
        public ____xxx_xx__x_x__xxx____ Start;
        public ____xxx_xx__x_x__xxx____ End;
        public ____xxx_xx__x_x__xxx____ Caret;
    }

    // A position as the sheet saves and restores it: its line and column, and for a rich position (one counted in
    // laid-out characters) the table cell and the line within the cell it stands in.
    public class SavedPosition
    {
        public bool IsRich;
        public int Line;
        public int Column;
        public int? CellIndex;
        public int? CellLine;
    }

    // The style of a table as its header's tag gives it: the attributes of the table, its rows and cells and the
    // width of a column. The tag's syntax is hidden text (the line syntax's tag pattern), so a style takes nothing
    // from it: every attribute stays unset and no column has a width.
    public class __x___x__xx_x__x__x__x_x
    {
        public string _x__xx_x_x____x_x__xxxx;
        public string _____xx_xxx_x__xx___x_xx;
        public string _____x___x__x___xx_x___x;
        public string __x__x__xxx__xxx_xxx_xx;
        public string __x_x_xxxx____xxxx__x;
        public string _x_____x____xx___xx_x_;
        public string _x_xx_x__xxx_xx_xx_x__xx;
        public string _x_x____xxxx_xx__xxxx_;
        public string ____x_x_x_x_xxxxxxx_xxx_;
        public string __x_xxxx__x______xx__x__;

        public void Apply(MarkdownBlockLabel tag)
        {
        }

        public int GetColumnWidth(int column) => -1;
    }

    // How a position is snapped (the other versions' SnapMode); the model's parts name none of its values.
    public enum PositionSnapMode
    {
    }

    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        // An update item: what a line starts (a fence, a numbered item, a heading, a table, a placeholder), the value
        // it carries (heading level, table columns) and its line, kept in line order.
        public class UpdateItem
        {
            public readonly UpdateItemKind Kind;
            public readonly int Value;
            public int Line;
            public FenceEdge Edge;

            public UpdateItem(UpdateItemKind kind, int value, int line)
            {
                Kind = kind;
                Value = value;
                Line = line;
            }
        }

        // The kinds of update items.
        public enum UpdateItemKind
        {
            _xx_xxxxx__x___xxxx__x_x,
            _x________x_x_xx_x__x_xx,
            ____xx_____x____xx_xx__,
            _x_xx_x__xxx__xx____xxx,
            __x_xx_x____xxx_xx____x
        }

        // A line record: its kind, its outline level and the block it belongs to.
        public class LineRecord
        {
            public LineRecordKind Kind;
            public int OutlineLevel;
            public Guid Block;
        }

        // A block of lines: whether it changed since it was last read, and the outline level it starts at.
        public class LineBlock
        {
            public bool IsChanged;
            public int _xx__xxxx_x_xxxxxx_x_xx_;
        }

        // A character of a line as laid out: the character and where it stands in the line.
        public class LaidOutCharacter
        {
            public readonly char Character;
            public readonly int Index;

            public LaidOutCharacter(char character, int index)
            {
                Character = character;
                Index = index;
            }
        }
    }
}

namespace Ixlerio._xx__xxxx_xxxxx_xxx_____
{
    // The colours a note is exported with: the text colour a formula takes when it has none of its own.
    public class ExportColors
    {
        public SkiaSharp.SKColor _x_x__xxx___xx____xx_x_x;
    }
}

namespace Ixlerio._x_x_x__x__x_x___x_xx_
{
    // A replacement in a text: Ixlerio.ExtendedClasses.TextEdit under the name the text model gives it, with
    // its replacements applied in order, each moving the ones after it.
    public class TextEditReplacement : Ixlerio.ExtendedClasses.TextEdit
    {
        public TextEditReplacement(int position, int length, string replacement) : base(position, length, replacement)
        {
        }

        public static string ApplyAll(string text, List<TextEditReplacement> edits)
        {
            return ApplyEdits(text, edits.ConvertAll<Ixlerio.ExtendedClasses.TextEdit>(edit => edit));
        }
    }
}

namespace Ixlerio._x__xx__xx__x_x___xx_x_x
{
    // The model's change record for its tracker: an insertion of a length at a position, or a deletion of a text
    // from a position, in an undo context.
    public class EditRecord
    {
        public readonly ____xxx_xx__x_x__xxx____ Position;
        public readonly int Length;
        public readonly string RemovedText;
        public readonly SelectionStateSnapshot Context;

        private EditRecord(____xxx_xx__x_x__xxx____ position, int length, string removedText, SelectionStateSnapshot context)
        {
            Position = position;
            Length = length;
            RemovedText = removedText;
            Context = context;
        }

        public static EditRecord CreateInsert(____xxx_xx__x_x__xxx____ position, int length, SelectionStateSnapshot context)
        {
            return new EditRecord(position, length, null, context);
        }

        public static EditRecord CreateDelete(____xxx_xx__x_x__xxx____ position, string removedText, SelectionStateSnapshot context)
        {
            return new EditRecord(position, removedText.Length, removedText, context);
        }
    }

    // The model's change tracker: keeps the changes made since the model was reset, in order, with where each came
    // from, and the named groups the model opens and closes around an edit; while a group is open the model holds
    // back its change notices until the group closes.
    public class ChangeTracker
    {
        private readonly _xx_xx_x_x__x__xx_xx_xx _model;
        private readonly List<Tuple<EditRecord, EditSource>> _changes = new List<Tuple<EditRecord, EditSource>>();
        private readonly Stack<string> _groups = new Stack<string>();

        public ChangeTracker(_xx_xx_x_x__x__xx_xx_xx model)
        {
            _model = model;
        }

        public bool IsInGroup => _groups.Count > 0;

        public void Add(EditRecord change, EditSource source)
        {
            _changes.Add(Tuple.Create(change, source));
        }

        public void Clear()
        {
            _changes.Clear();
            _groups.Clear();
        }

        internal void Open(string name)
        {
            _groups.Push(name);
        }

        internal void Close(string name)
        {
            if (_groups.Count > 0)
            {
                _groups.Pop();
            }

            if (_groups.Count == 0)
            {
                _model.FlushPendingChanges();
            }
        }
    }

    // A scope the HTML export holds while it reads the model: the model's lines do not change under it.
    public class _____x__x__xx_xx_x_xx__ : IDisposable
    {
        private readonly object _lock;

        public _____x__x__xx_xx_x_xx__(object owner, _xx_xx_x_x__x__xx_xx_xx model)
        {
            _lock = model.SyncRoot;
            System.Threading.Monitor.Enter(_lock);
        }

        public void Dispose()
        {
            System.Threading.Monitor.Exit(_lock);
        }
    }

    public partial class _xx_xx_x_x__x__xx_xx_xx
    {
        // The model's log.
        private static readonly WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.ILogger Log = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__x__x__x_xxx_xxxx_x_x__.GetLogger(typeof(_xx_xx_x_x__x__xx_xx_xx));

        // The model's identity, mode, flag given at creation and change tracker.
        private string _xxx___xx__x___xx_x_;
        public TextEditingMode Mode;
        private bool __xxxx_xxxx__xxxxx__xx_x;
        private ChangeTracker changeTracker;

        // State the parts keep: update items to sort, items changed, the update timer and whether it is attached,
        // normalising switched off, update items switched off, paragraphs over several lines (the last three the
        // sheet reads too).
        private bool markersNeedSort;
        private bool markersChanged;
        private System.Timers.Timer updateTimer;
        private bool isTimerSubscribed;
        public bool ____x_____x__x____x___;
        public bool _x_x_xxx_x_____xx____xx;
        public bool __x_____xxxxxxx__x__x__;

        // A position is stored as line * this + column (a negative column above half of it).
        private const int LineMultiplier = 1 << 20;
        private const int __x___x_xx__x_xx_____x__ = LineMultiplier / 2;

        // The markers the model's own exports append (a line of a copied block, an entry of the contents), which its
        // cleaning removes again.
        private static readonly string ___x_x_______xxxx_x_x_x = "\uF402";
        private static readonly string _xxxxxxxxxxx_xx_xx____xx = "\uF401";

        // The separators the model joins the pieces of an expression and of four markers with (fields no part reads):
        // no file gives them, left unset.
        private static readonly string _x________x_x__x_x_x__x_;
        private static readonly string _x___x_xxxx_x____x__x__x;

        // Class and id prefixes of the HTML export, the text of a contents line, the line a copied block ends with and
        // the expression that masks inline code: no file of the tree gives them, left unset (the expression matches
        // nothing).
        private static readonly string _xx_x___xx___x_xx__xxx;
        private static readonly string _xx_x_xxx_________x___xx;
        private static readonly string _x_xx__x__x_xxx_x_x_____;
        private static readonly string _xxx______x__x____xxx;
        private static readonly string _xxxx_xx__x_____x__xx__;
        private static readonly string _xx__xx_xx______x_xx_x__;
        private static readonly string _xx_x__xx_xx___x___xx_;
        private static readonly string _x_xx_x___x__xx______x_x;
        private static readonly string _xxx____x__x_xx_x_xxx___;
        private static readonly string _x__x_x__xxxx_x__xxxx__x;
        private static readonly string __xxx_x___x_xx__xx_x__x_;
        private static readonly Regex _____x__x_x__x_x__xx____ = new Regex("(?!)");

        // Events: the model was reset; a line's tokens are to be updated; lines were removed; lines were inserted;
        // a line is to be redrawn; lines are being inserted; the text changed (at once, and once no group is open);
        // the update items changed.
        public event EventHandler ModelReset;
        public event EventHandler<LineEventArgs> _____x_x__x_xxx_x__xx_;
        public event EventHandler<LineEventArgs> LinesRemoved;
        public event EventHandler<LineEventArgs> LinesInserted;
        public event EventHandler<LineEventArgs> _xx_x_xx___xx_xxx_xxxxxx;
        public event EventHandler<LineEventArgs> LinesInserting;
        public event EventHandler<TextRangeChangeEventArgs> TextChanged;
        public event EventHandler<TextRangeChangeEventArgs> _____xx_xx__x___xx___x_;
        public event EventHandler UpdateItemsChanged;

        // The first block, which the model's first line opens.
        public Guid FirstBlock { get; private set; }

        public int LineCount => _xxx__x__xxx__xxxxxx_xxx.Count;

        public string GetLineText(int line) => _xxx__x__xxx__xxxxxx_xxx[line];

        public int GetIndentLevel(int line) => _xx_x_x_x__xxx____x__xx_[line].OutlineLevel;

        public Guid GetLineBlock(int line) => _xx_x_x_x__xxx____x__xx_[line].Block;

        // A line lies in code while an odd number of fence boundaries stand at or before it.
        public bool IsCodeLine(int line) => _x____x_____x_x_x_xxx_x.Count(boundary => boundary <= line) % 2 == 1;

        // A line is a table row.
        public bool IsTableLine(int line) => line >= 0 && line < LineCount && MarkdownLineParser.IsTableRow(GetLineText(line), out _);

        // The line after this one is a numbered item.
        private bool IsNextLineOrdered(int line) => line + 1 < LineCount && MarkdownLineParser.IsOrderedBullet(GetLineText(line + 1));

        // Text typed into a table row stays on its line.
        public bool IsInTableLine(____xxx_xx__x_x__xxx____ position) => IsTableLine(position.Line);

        // A contents line is made by the model and not typed into.
        public bool IsInContentsLine(____xxx_xx__x_x__xxx____ position, bool before, bool after)
            => position.Line < LineCount && IsContentsLine(GetLineText(position.Line));

        public bool ___x_x__x____x___x____x_(____xxx_xx__x_x__xxx____ from, ____xxx_xx__x_x__xxx____ to, bool before, bool after)
        {
            for (int line = from.Line; line <= to.Line && line < LineCount; line++)
            {
                if (IsContentsLine(GetLineText(line)))
                {
                    return true;
                }
            }

            return false;
        }

        // A line's text as exported and copied: without the model's markers.
        private string GetExportText(string text) => text == null ? null : StripMarkers(text);

        private string CleanText(string text) => StripMarkers(text);

        // An HTML attribute, or nothing without a value.
        private static string ____x_x___xxx__x__x_xxx_Attribute(string name, string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "";
            }

            return " " + name + "=\"" + System.Net.WebUtility.HtmlEncode(value) + "\"";
        }

        // Groups of changes that undo takes back as one.
        private void OpenGroup(SelectionStateSnapshot context, string name, bool wrap) => changeTracker.Open(name);

        private void CloseGroup(SelectionStateSnapshot context, string name) => changeTracker.Close(name);

        // Sets a line's text and its record.
        private void SetLineText(int line, string text)
        {
            _xxx__x__xxx__xxxxxx_xxx[line] = text;
            Describe(line);
        }

        // Inserts a line in the block of the line before it.
        private void InsertLine(int line, string text)
        {
            Guid block = line > 0 ? GetLineBlock(line - 1) : FirstBlock;
            _xxx__x__xxx__xxxxxx_xxx.Insert(line, text);
            _xx_x_x_x__xxx____x__xx_.Insert(line, new LineRecord { Block = block });
            Describe(line);
        }

        // Inserts an empty line opening a block (a new one when none is given).
        private void InsertBlockLine(int line, Guid? block)
        {
            Guid id = block ?? Guid.NewGuid();
            if (!_xx__x_xxxx_____xx_x_xx.ContainsKey(id))
            {
                _xx__x_xxxx_____xx_x_xx[id] = new LineBlock();
            }

            if (_xxx__x__xxx__xxxxxx_xxx.Count == 0)
            {
                FirstBlock = id;
            }

            _xxx__x__xxx__xxxxxx_xxx.Insert(line, "");
            _xx_x_x_x__xxx____x__xx_.Insert(line, new LineRecord { Block = id });
            Describe(line);
        }

        // Removes lines and tells the listeners.
        private void RemoveLines(int line, int count, EditSource source, SelectionStateSnapshot context)
        {
            _xxx__x__xxx__xxxxxx_xxx.RemoveRange(line, count);
            _xx_x_x_x__xxx____x__xx_.RemoveRange(line, count);
            LinesRemoved?.Invoke(this, new LineEventArgs(LineChangeKind.__x_____x____xxx___xxx__, line, count, false, true, source, context));
        }

        // A line record: a heading keeps its level, other lines stand below the headings by their indent.
        private void Describe(int line)
        {
            string text = _xxx__x__xxx__xxxxxx_xxx[line];
            LineRecord record = _xx_x_x_x__xxx____x__xx_[line];
            int heading = MarkdownLineParser.GetHeadingLevel(text);
            record.Kind = heading > 0 ? LineRecordKind.___x__xx__x_xxx_x_xxxxx_ : LineRecordKind.None;
            record.OutlineLevel = heading > 0 ? heading : 7 + MarkdownLineParser.CountLeadingTabs(text);
        }

        // The first and last line of a block.
        public void GetBlockRange(Guid block, bool whole, out ____xxx_xx__x_x__xxx____ start, out ____xxx_xx__x_x__xxx____ end)
        {
            int first = -1;
            int last = -1;
            for (int line = 0; line < _xx_x_x_x__xxx____x__xx_.Count; line++)
            {
                if (_xx_x_x_x__xxx____x__xx_[line].Block == block)
                {
                    if (first == -1)
                    {
                        first = line;
                    }

                    last = line;
                }
            }

            if (first == -1)
            {
                start = end = ____xxx_xx__x_x__xxx____.None;
                return;
            }

            start = new ____xxx_xx__x_x__xxx____(first, 0);
            end = new ____xxx_xx__x_x__xxx____(last, GetLineText(last).Length);
        }

        public ____xxx_xx__x_x__xxx____ _x_x__xxxx_xx_xx__xx_x_x(Guid block)
        {
            GetBlockRange(block, false, out ____xxx_xx__x_x__xxx____ start, out _);
            return start == ____xxx_xx__x_x__xxx____.None ? DocumentStart : start;
        }

        // Updates the tokens of a line and says how many lines that took.
        private int UpdateLineTokens(int line)
        {
            return UpdateBlockTokens(line, EditSource.__xxx__x_x__xxxx_xxxxxx, null) - line + 1;
        }

        // The update items changed: they are in order again.
        private void _______xx_xxxx__xx___()
        {
            SortMarkers();
            markersChanged = false;
        }

        // The markup tokens of a line.
        private List<MarkupTag> GetMarkupTags(string text, bool isCode, bool ignoreSpacing)
        {
            LineType style = isCode ? LineType.Code : MarkdownLineParser.ParseLineType(text, false, out _, out int level, out int keyLength, out _, GetDefaultAlignment);
            return MarkdownLineParser.____________xxxx___xx___(text, style, 0, 0, ActiveMarkups, true, ignoreSpacing, -1);
        }

        // A position snapped into the text (Document.Snap of the other versions): onto an existing line and within its
        // length. How the other versions snap further by mode (to word edges, past hidden marks) stands in no part of
        // this model, so the mode and the three options change nothing here.
        private ____xxx_xx__x_x__xxx____ Snap(____xxx_xx__x_x__xxx____ position, PositionSnapMode mode, bool extend, bool first, bool second, bool third, HashSet<____xxx_xx__x_x__xxx____> seen, HashSet<____xxx_xx__x_x__xxx____> visited)
        {
            if (position == ____xxx_xx__x_x__xxx____.None || LineCount == 0)
            {
                return position;
            }

            int line = Math.Max(0, Math.Min(position.Line, LineCount - 1));
            int column = Math.Max(0, Math.Min(position.Column, GetLineText(line).Length));
            return new ____xxx_xx__x_x__xxx____(line, column);
        }
    }
}
