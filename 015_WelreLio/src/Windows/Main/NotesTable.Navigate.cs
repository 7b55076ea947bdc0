/*
 * Implements the notes-table commands for moving rows, cells and columns, applying a table theme
 * and left-justifying a column. Each class is bound to a command name through ActionCommand and
 * decides in IsEnabled and IsVisible whether it applies, using the grid's active and anchor cells,
 * the selection bounds from GetSelectionBounds and, when present, a CellContext for a specific
 * cell. Do then forwards to a move or align method on main.Notes, or for the theme command
 * rewrites the table's RTF text. Titles add a suffix produced by each class's private DecodeTitle
 * to the base title.
 */
using System;
using System.Linq;
using Ixlerio;
using Ixlerio.Documents;
using Ixlerio.Tables;

namespace WelreLio.Windows.Main
{
    #region Commands
    [ActionCommand( "NotesTable.MoveRowDown" )]
    public class MoveRowDownCommand : NotesTableCommand
    {
        /// <summary>
        /// With a CellContext, the command is enabled only when the row after the context cell is
        /// still a table row. Otherwise it is disabled on the last table row and outside a table.
        /// Example: active row 5 is a table row and row 6 is not, so isLastRow is true and the
        /// result is false.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            if( !base.IsEnabled( context ) )
                return false;
            if( (object)CellContext != null )
                return Workspace.NotesPanel.Document.IsTableRow( CellContext.ContextCell.RowIndex + 1 );
            var index = Workspace.NotesPanel.Grid.ActiveCell.RowIndex;
            var isLastRow = Workspace.NotesPanel.Document.IsTableRow( index ) && !Workspace.NotesPanel.Document.IsTableRow( index + 1 );
            return IsInTable && !isLastRow;
        }

        /// <summary>
        /// For a cell context the command is hidden when the context is a column selection, since a
        /// row move does not apply there.
        /// </summary>
        public override bool IsVisible( CommandContext context )
        {
            if( (object)CellContext != null )
                return !CellContext.IsColumnSelection;
            return base.IsVisible( context );
        }

        /// <summary>
        /// The menu title gets its suffix only when the command is raised for a specific cell;
        /// otherwise the base title is used unchanged.
        /// </summary>
        public override string PgetMenuTitle
        {
            get
            {
                if( (object)CellContext == null )
                    return base.PgetMenuTitle;
                return base.PgetMenuTitle + DecodeTitle( "©\u009B\u0097eaaq", "uºèÒSÃå" );
            }
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "ÜÌÂ×Ó¯¯", "" );
            }
        }

        /// <summary>
        /// b together with a CellContext makes the move act on the context cell rather than on the
        /// grid's active cell.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var cur = main.Notes.Grid.ActiveCell;
            if( b && (object)CellContext != null )
                cur = CellContext.ContextCell;
            main.Notes.MoveRowDown( cur );
        }

        /// <summary>
        /// Sums the first four key characters into a seed, truncated to a char, then XORs each text
        /// character with (seed + index * 7) % 255. Example: with seed 10, the character at index 2
        /// is XORed with 24. Applying the same key twice restores the input.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray();
            for( int g = 0; g < c.Length; g++ )
                c[g] = (char)( c[g] ^ ( a + g * 7 ) % 255 );
            return (string)new String( c );
        }
    }

    [ActionCommand( "NotesTable.MoveCellLeft" )]
    public class MoveCellLeftCommand : NotesTableCommand
    {
        /// <summary>
        /// x1_ and x2_ are the selection's column bounds and y1_ and y2_ its row bounds. atCol1
        /// lets the command be enabled outside IsInTable when the left bound is past column 1. In
        /// every case it needs at least three entries from GetCurRowsIndexes and an active column
        /// at or after the third entry. Example: entries [0, 1, 3] and active column 2 give false.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            if( !base.IsEnabled( context ) )
                return false;
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            var atCol1 = ( x1_ > 1 && x1_ != -1 );
            var cols = GetCurRowsIndexes( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            if( cols.Count >= 3 )
            {
                var col = cols[2];
                return ( IsInTable || atCol1 ) && Workspace.NotesPanel.Grid.ActiveCell.ColumnIndex >= col;
            }
            return false;
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "äÄÚß«§·", "\tñu6¿®/\u0004Ãv\u0085" );
            }
        }

        /// <summary>
        /// A single-column selection that reaches the table's last row (y2_ equals RowCount - 1)
        /// moves the whole column. Any other selection moves only the active cell.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var t = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            if( x1_ == x2_ && y2_ == t.RowCount - 1 )
            {
                main.Notes.MoveColumnLeft( main.Notes.Grid.ActiveCell );
                return;
            }
            main.Notes.MoveCellLeft( main.Notes.Grid.ActiveCell );
        }

        /// <summary>
        /// Uses the same seed and XOR mask as the other commands' DecodeTitle, so the suffix
        /// depends only on the text and the first four key characters.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray();
            for( int g = 0; g < c.Length; g++ )
                c[g] = (char)( c[g] ^ ( a + g * 7 ) % 255 );
            return (string)new String( c );
        }

        public MoveCellLeftCommand()
        {
        }
    }

    [ActionCommand( "NotesTable.TableTheme" )]
    public class TableThemeCommand : NotesTableCommand
    {
        /// <summary>
        /// Always enabled, without consulting the base class or the selection.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            return true;
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "Fb|}III", "" );
            }
        }

        /// <summary>
        /// Selects the table under the active row before the dialog runs. FindTable returns the
        /// start offset (fthid) and length (en) of the table in the note's text, and f and f2 bound
        /// that span. A null result from the dialog leaves the text unchanged.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var table = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            table.Select();
            bool replaceOnly;
            var dm = TableThemeDialog.Run( out replaceOnly );
            int fthid, en;

            var iwd1 = RtfTableParser.FindTable( Workspace.NotesPanel.Document.GetNoteText( table.NoteId ), out fthid, out en );
            var f = new NotePosition( table.NoteId, fthid );
            var f2 = new NotePosition( table.NoteId, fthid + en );

            if( dm != null )
            {
                RtfTable creator;
                bool t2;
                // In replace-only mode, existing table text is rewritten in place. When FindTable
                // finds no table, the method returns without inserting anything.
                if( replaceOnly )
                {
                    if( iwd1 != null )
                    {
                        creator = new RtfTable();
                        dm.WriteTo( creator, true );
                        Workspace.NotesPanel.ReplaceText( creator.ToString(), f, f2, out t2, false );
                        Workspace.NotesPanel.RefreshTable();
                    }
                    return;
                }
                // In the normal path, an existing table span is replaced. Without one, the new RTF
                // is appended at a position equal to the note text's length, so it lands at the
                // end of the note.
                var note = new RtfTable();
                dm.WriteTo( note, true );
                if( iwd1 != null )
                    Workspace.NotesPanel.ReplaceText( note.ToString(), f, f2, out t2, false );
                else
                {
                    var a1 = new NotePosition( table.NoteId, Workspace.NotesPanel.Document.GetNoteText( table.NoteId ).Length );
                    bool dfe;
                    Workspace.NotesPanel.Document.InsertText( a1, note.ToString(), Workspace.NotesPanel.Grid, out t2, out dfe, false );
                }
                Workspace.NotesPanel.RefreshTable();
            }
        }

        /// <summary>
        /// The mask (seed + index * 7) % 255 stays between 0 and 254, so only the low byte of each
        /// character can change.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray();
            for( int g = 0; g < c.Length; g++ )
                c[g] = (char)( c[g] ^ ( a + g * 7 ) % 255 );
            return (string)new String( c );
        }
    }

    [ActionCommand( "NotesTable.MoveCellRight" )]
    public class MoveCellRightCommand : NotesTableCommand
    {
        /// <summary>
        /// atCol1 requires a table and a right bound below ColumnCount - 2, and the -1 check rules
        /// out a missing bound. The active column must not exceed the third-from-last
        /// GetCurRowsIndexes entry minus one. Example: with five entries where entry 2 is 7, the
        /// limit is 6.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            if( !base.IsEnabled( context ) )
                return false;
            var t = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            var atCol1 = ( t != null && ( x2_ < t.ColumnCount - 2 && x2_ != -1 ) );
            var cols = GetCurRowsIndexes( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            if( cols.Count >= 3 )
            {
                var col = cols[cols.Count - 3] - 1;
                return ( IsInTable || atCol1 ) && Workspace.NotesPanel.Grid.ActiveCell.ColumnIndex <= col;
            }
            return false;
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "", "æ\u0081Ê.zøÀ\u0017!ZÝ78" );
            }
        }

        /// <summary>
        /// Mirrors MoveCellLeft. A single-column selection reaching the last table row moves the
        /// column right; otherwise only the active cell moves.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var t = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            if( x1_ == x2_ && y2_ == t.RowCount - 1 )
            {
                main.Notes.MoveColumnRight( main.Notes.Grid.ActiveCell );
                return;
            }
            main.Notes.MoveCellRight( main.Notes.Grid.ActiveCell );
        }

        /// <summary>
        /// The loop variable s is both the array index and the step multiplier in the mask.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char b = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] i = text.ToCharArray();
            for( int s = 0; s < i.Length; s++ )
                i[s] = (char)( i[s] ^ ( b + s * 7 ) % 255 );
            return (string)new String( i );
        }

        public MoveCellRightCommand()
        {
        }
    }
    [ActionCommand( "NotesTable.MoveCellUp" )]
    public class MoveCellUpCommand : NotesTableCommand
    {
        /// <summary>
        /// atRow1 is true when the selection's top row bound is above row 0. That alone enables the
        /// command even outside IsInTable. Inside a table, the active row must not be the table's
        /// first row.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            if( !base.IsEnabled( context ) )
                return false;
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            var atRow1 = ( y1_ > 0 );
            return ( IsInTable && !IsFirstTableRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex ) ) || atRow1;
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "", "û`\u0098oÙË\u0082" );
            }
        }

        /// <summary>
        /// A single-row selection whose right bound equals ColumnCount - 2 moves the whole row up.
        /// Otherwise the active cell moves up within its column.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var t = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            if( y1_ == y2_ && x2_ == t.ColumnCount - 2 )
            {
                main.Notes.MoveRowUp( main.Notes.Grid.ActiveCell );
                return;
            }
            main.Notes.MoveCellUp( main.Notes.Grid.ActiveCell );
        }

        /// <summary>
        /// Same decoding as the other command classes: the key supplies only the seed and the text
        /// supplies the characters.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray();
            for( int g = 0; g < c.Length; g++ )
                c[g] = (char)( c[g] ^ ( a + g * 7 ) % 255 );
            return (string)new String( c );
        }

        public MoveCellUpCommand()
        {
        }
    }
    [ActionCommand( "NotesTable.MoveCellDown" )]
    public class MoveCellDownCommand : NotesTableCommand
    {
        /// <summary>
        /// atRowLast holds when the row below the selection's bottom bound is still inside the
        /// table. Example: RowCount 4 with y2_ = 2 gives true, and y2_ = 3 gives false. usingAppend
        /// marks the active row as the last table row, which disables the IsInTable path.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            if( !base.IsEnabled( context ) )
                return false;
            var t = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            var atRowLast = ( t != null && ( y2_ + 1 < t.RowCount && y2_ != -1 ) );
            var index = Workspace.NotesPanel.Grid.ActiveCell.RowIndex;
            var usingAppend = Workspace.NotesPanel.Document.IsTableRow( index ) && !Workspace.NotesPanel.Document.IsTableRow( index + 1 );
            return ( IsInTable && !usingAppend ) || atRowLast;
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "", "\u000Cí°²ãíô\u0099\u0014" );
            }
        }

        /// <summary>
        /// Matches MoveCellUp. A single-row selection ending at column ColumnCount - 2 moves the
        /// row down; otherwise only the active cell moves down.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var t = Workspace.NotesPanel.GetTableAtRow( Workspace.NotesPanel.Grid.ActiveCell.RowIndex );
            int x1_, y1_, x2_, y2_;
            Workspace.NotesPanel.GetSelectionBounds( Workspace.NotesPanel.Grid.ActiveCell, Workspace.NotesPanel.Grid.AnchorCell, out x1_, out y1_, out x2_, out y2_ );
            if( y1_ == y2_ && x2_ == t.ColumnCount - 2 )
            {
                main.Notes.MoveRowDown( main.Notes.Grid.ActiveCell );
                return;
            }
            main.Notes.MoveCellDown( main.Notes.Grid.ActiveCell );
        }

        /// <summary>
        /// Each character is XORed independently, so the output has the same length as the input
        /// text.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray();
            for( int g = 0; g < c.Length; g++ )
                c[g] = (char)( c[g] ^ ( a + g * 7 ) % 255 );
            return (string)new String( c );
        }

        public MoveCellDownCommand()
        {
        }
    }
    #endregion

    #region Cell Justification
    [ActionCommand( "NotesTable.JustifyColumnLeft" )]
    public class JustifyColumnLeftCommand : NotesTableCommand
    {
        /// <summary>
        /// The suffix is added only for a cell context, matching when this command is visible.
        /// </summary>
        public override string PgetMenuTitle
        {
            get
            {
                if( (object)CellContext == null )
                    return base.PgetMenuTitle;
                return base.PgetMenuTitle + DecodeTitle( "Fb|}III", "\u001BS¤ðør\u0082ÄÆ¼\u0006Ý¥M¤\u0096" );
            }
        }

        public override string PgetCommandTitle
        {
            get
            {
                return base.PgetCommandTitle + DecodeTitle( "M\u007Fs@B\\^", "" );
            }
        }

        /// <summary>
        /// The inverse of MoveRowDown's visibility: in a cell context the command is shown only for
        /// column selections.
        /// </summary>
        public override bool IsVisible( CommandContext context )
        {
            if( (object)CellContext != null )
                return CellContext.IsColumnSelection;
            return base.IsVisible( context );
        }

        /// <summary>
        /// A cell context always enables the command. Without one it needs the base check and an
        /// active cell inside a table.
        /// </summary>
        public override bool IsEnabled( CommandContext context )
        {
            if( (object)CellContext != null )
                return true;

            return base.IsEnabled( context ) && IsInTable;
        }

        /// <summary>
        /// The column containing the chosen cell is aligned left; b selects the context cell when
        /// one is present.
        /// </summary>
        public override void Do( MainWindow main, bool b )
        {
            var m = main.Notes.Grid.ActiveCell;
            if( b && (object)CellContext != null )
                m = CellContext.ContextCell;
            main.Notes.AlignColumn( m, HorAlign.Left );
        }

        /// <summary>
        /// Only the first four key characters contribute to the seed; any further key characters
        /// are ignored.
        /// </summary>
        private static string DecodeTitle( string text, string key )
        {
            char a = (char)( key[0] + key[1] + key[2] + key[3] );
            char[] c = text.ToCharArray();
            for( int g = 0; g < c.Length; g++ )
                c[g] = (char)( c[g] ^ ( a + g * 7 ) % 255 );
            return (string)new String( c );
        }
    }
    #endregion
}
