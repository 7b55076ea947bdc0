/*
 * Defines the notes-table commands: justifying a column, row or whole table, selecting inside a
 * table, splitting and merging tables, toggling the table toolbar, and copying or pasting a table
 * theme. The row and column justify commands share one pattern. A set HeaderHit decides visibility
 * by whether the hit is a column, enables the command whatever the editability, and, for
 * context-menu calls, supplies the position handed to the editor in place of the selection start.
 * Titles add a suffix, produced by a private Decode helper repeated in several classes, to the
 * base title. The theme commands route OnExecute to an overridable ExecuteThemeCommand that acts
 * on whichever table controller is active at that moment.
 */
using Ixlerio;
using Ixlerio.Tables;
using Ixlerio.Text;
using System.ComponentModel;
using System.Linq;
using WelreLio.Common;
using WelreLio.Core.Logging;
using ValviDex.Controller;
using Xwt;

namespace WelreLio.Notes.Commands
{
    [CommandId("NotesTable.JustifyColumnCenter")]
    public class JustifyColumnCenterCommand : NotesCommand
    {
        /// <summary>
        /// With no header hit the base context-menu title is returned unchanged; with one, a
        /// decoded suffix is appended.
        /// </summary>
        public override string ContextMenuTitle
        {
            get
            {
                if (HeaderHit == null)
                    return base.ContextMenuTitle;

                return base.ContextMenuTitle + Decode("'TV%Mg", "·¸kp{#A`\u001C");
            }
        }

        public override string Title
        {
            get
            {
                // The plain title always carries a decoded suffix, whether or not a header was
                // hit.
                return base.Title + Decode("c", "Y§4(2\u001E\u007F¾\tV8£.\\");
            }
        }

        /// <summary>
        /// A header hit overrides the base rule: this column command shows only when the hit header
        /// is a column, and hides for row headers.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            if (HeaderHit != null)
                return HeaderHit.IsColumn;

            return base.IsVisible(context);
        }

        /// <summary>
        /// A header hit enables the command without checking IsEditable; otherwise both the base
        /// check and IsEditable must pass.
        /// </summary>
        public override bool IsEnabled(CommandContext context)
        {
            return HeaderHit != null ||
                   (base.IsEnabled(context) && IsEditable);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            // Defaults to the selection start, so keyboard or menu-bar use acts on the column
            // holding the caret.
            TextPosition position =
                view.Editor.Selection.Start;
            // The header position is used only when both conditions hold; a stale HeaderHit is
            // ignored outside the context menu.
            if (fromContextMenu && HeaderHit != null)
                position = HeaderHit.Position;
            view.Editor.JustifyColumn(position, Justification.Center);
        }

        /// <summary>
        /// Builds one XOR mask from the key and applies a per-index variant of it to each character
        /// of the text.
        /// </summary>
        private static string Decode(string text,
            string key)
        {
            // Only the first four key characters matter; their code-unit sum is cast to char, so
            // it is kept modulo 65536 and later characters are ignored.
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [CommandId("NotesTable.JustifyColumnRight")]
    public class JustifyColumnRightCommand : NotesCommand
    {
        public override string ContextMenuTitle
        {
            get
            {
                // Same header-hit rule as the center variant: base title without a hit, suffixed
                // title with one.
                if (HeaderHit == null)
                    return base.ContextMenuTitle;

                return base.ContextMenuTitle + Decode("ËùùúÌÂÔ", "۔»a-às“'");
            }
        }

        public override string Title
        {
            get
            {
                return base.Title + Decode("Ý«¦õøÜ", "I¦Ñ\u0015cVÂçY¶ñ½ìùB");
            }
        }

        public override bool IsVisible(CommandContext context)
        {
            // Visible for column header hits only, matching the other column command.
            if (HeaderHit != null)
                return HeaderHit.IsColumn;

            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            return HeaderHit != null ||
                   (base.IsEnabled(context) && IsEditable);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            TextPosition position =
                view.Editor.Selection.Start;
            // The context-menu header position wins over the caret only when a header was actually
            // hit.
            if (fromContextMenu && HeaderHit != null)
                position = HeaderHit.Position;
            view.Editor.JustifyColumn(position, Justification.Right);
        }

        /// <summary>
        /// Same mask rule as the other Decode helpers: sum of four key characters, stepped by 7 per
        /// index, reduced modulo 255.
        /// </summary>
        private static string Decode(string text,
            string key)
        {
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [CommandId("NotesTable.JustifyRowLeft")]
    public class JustifyRowLeftCommand : NotesCommand
    {
        public override string ContextMenuTitle
        {
            get
            {
                if (HeaderHit == null)
                    return base.ContextMenuTitle;

                return base.ContextMenuTitle + Decode("9ëçôþðÂ", "òÖlE1SÑè¦¹$ã");
            }
        }

        public override string Title
        {
            get
            {
                return base.Title + Decode("I{wDN@R", "x@çjþC");
            }
        }

        public override bool IsVisible(CommandContext context)
        {
            // The row commands invert the column test, so they appear only when the hit header is
            // not a column.
            if (HeaderHit != null)
                return !HeaderHit.IsColumn;

            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            // Enablement matches the column commands: a header hit suffices, otherwise base
            // enablement and IsEditable are both required.
            return HeaderHit != null ||
                   (base.IsEnabled(context) && IsEditable);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            TextPosition position =
                view.Editor.Selection.Start;
            // The header position replaces the selection start only for context-menu calls made
            // while HeaderHit is set.
            if (fromContextMenu && HeaderHit != null)
                position = HeaderHit.Position;
            // JustifyRow gets either the caret position or the hit header's position, so the row
            // it applies to depends on which source was chosen.
            view.Editor.JustifyRow(position, Justification.Left);
        }

        private static string Decode(string text,
            string key)
        {
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [CommandId("NotesTable.JustifyRowCenter")]
    public class JustifyRowCenterCommand : NotesCommand
    {
        public override string ContextMenuTitle
        {
            get
            {
                if (HeaderHit == null)
                    return base.ContextMenuTitle;

                return base.ContextMenuTitle + Decode("\u00041328%=", "Ñ{TºE_µ\u0089;ØSKè");
            }
        }

        public override string Title
        {
            get
            {
                return base.Title + Decode("PpNCG[[", "<==\u007f=");
            }
        }

        public override bool IsVisible(CommandContext context)
        {
            // Hidden for column header hits; with no hit, visibility falls back to the base rule.
            if (HeaderHit != null)
                return !HeaderHit.IsColumn;

            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            return HeaderHit != null ||
                   (base.IsEnabled(context) && IsEditable);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            TextPosition position =
                view.Editor.Selection.Start;
            // Same position choice as the other row commands.
            if (fromContextMenu && HeaderHit != null)
                position = HeaderHit.Position;
            view.Editor.JustifyRow(position, Justification.Center);
        }

        private static string Decode(string text,
            string key)
        {
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [CommandId("NotesTable.JustifyRowRight")]
    public class JustifyRowRightCommand : NotesCommand
    {
        public override string ContextMenuTitle
        {
            get
            {
                if (HeaderHit == null)
                    return base.ContextMenuTitle;

                return base.ContextMenuTitle + Decode("`@^SW++", "=$uK");
            }
        }

        public override string Title
        {
            get
            {
                return base.Title + Decode("9ëçôþðÂ", "§l GFÇ\u000B³");
            }
        }

        public override bool IsVisible(CommandContext context)
        {
            // Row-only visibility when a header was hit.
            if (HeaderHit != null)
                return !HeaderHit.IsColumn;

            return base.IsVisible(context);
        }

        public override bool IsEnabled(CommandContext context)
        {
            return HeaderHit != null ||
                   (base.IsEnabled(context) && IsEditable);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            TextPosition position =
                view.Editor.Selection.Start;
            // Context-menu header position overrides the selection start only when a hit exists.
            if (fromContextMenu && HeaderHit != null)
                position = HeaderHit.Position;
            view.Editor.JustifyRow(position,
                Justification.Right);
        }

        private static string Decode(string text,
            string key)
        {
            // Identical masking to the other Decode copies; only the first four key characters
            // feed the sum.
            var num = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    /// <summary>
    /// The table-wide commands override neither visibility nor enablement, so they inherit
    /// NotesCommand's rules, and they ignore HeaderHit.
    /// </summary>
    [CommandId("NotesTable.JustifyTableLeft")]
    public class JustifyTableLeftCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                return base.Title +
                       Decode("Bn`quMM", "s\u0014+M¸Ôö");
            }
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            // The table to justify is located from the selection start alone, even when run from a
            // context menu.
            view.Editor.JustifyTable(view.Editor.Selection.Start,
                Justification.Left);
        }

        private static string Decode(string text,
            string key)
        {
            var num = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [CommandId("NotesTable.JustifyTableCenter")]
    public class JustifyTableCenterCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                return base.Title +
                       Decode("àÀÞÓ×««", "ÙÍÏÓ¼");
            }
        }

        private static string Decode(string text,
            string key)
        {
            var num = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            // Passes the selection start to JustifyTable with center justification, with no
            // header-hit position.
            view.Editor.JustifyTable(view.Editor.Selection.Start,
                Justification.Center);
        }
    }

    [CommandId("NotesTable.JustifyTableRight")]
    public class JustifyTableRightCommand : NotesCommand
    {
        public override string Title
        {
            get
            {
                return base.Title +
                       Decode("o]U& >0", "\u0012héÈ¾\u0015É$WUB");
            }
        }

        private static string Decode(string text,
            string key)
        {
            var num = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            // Same as the other table commands, with right justification.
            view.Editor.JustifyTable(view.Editor.Selection.Start,
                Justification.Right);
        }
    }

    [CommandId("NotesTable.SelectAllInTable")]
    public class SelectAllInTableCommand : NotesCommand
    {
        /// <summary>
        /// Visible only with an editor whose caret is in a table and with editable notes; a null
        /// Editor short-circuits before IsInTable is read.
        /// </summary>
        public override bool IsVisible(CommandContext context)
        {
            return Editor != null && Editor.IsInTable &&
                   IsEditable;
        }

        public override bool IsEnabled(CommandContext context)
        {
            // Enablement is tied exactly to visibility, so the command is never shown disabled.
            return IsVisible(context);
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            // The table is found through CommandBase.ActiveEditor from the paragraph of the
            // selection start, not through the view passed in.
            TextTable table =
                CommandBase.ActiveEditor.GetTable(CommandBase.ActiveEditor.Selection.Start.Paragraph);
            // The range starts at the cell in row 1, column 0 and ends at the cell in the
            // second-to-last row and last column, so the first and last rows fall outside it. For
            // 5 rows and 3 columns it spans row 1, column 0 through row 3, column 2.
            TextPosition startCoord = table.GetCell(1, 0)
                .StartPosition;
            TextPosition endCoord = table.GetCell(
                table.RowCount - 2,
                table.ColumnCount - 1).EndPosition;
            CommandBase.ActiveEditor.Select(startCoord, endCoord, true);
        }
    }

    [CommandId("NotesTable.SplitTable")]
    public class SplitTableCommand : NotesCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            // Splitting needs the base enablement plus editable notes; visibility is inherited
            // unchanged.
            return base.IsEnabled(context) && IsEditable;
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            view.Editor.SplitTable(view.Editor.Selection.Start);
        }
    }

    [CommandId("NotesTable.MergeTables")]
    public class MergeTablesCommand : NotesCommand
    {
        public override bool IsVisible(CommandContext context)
        {
            // Visibility asks the active editor whether merging is possible and discards both out
            // values it reports.
            return CommandBase.ActiveEditor.CanMergeTables(out _, out _);
        }

        public override bool IsEnabled(CommandContext context)
        {
            // Enabled requires mergeability and permission to edit notes, so the command can be
            // visible yet disabled when notes are read-only.
            return IsVisible(context) &&
                   CommandBase.CanEditNotes;
        }

        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            view.Editor.MergeTables();
        }
    }

    [CommandId("NotesTable.ToggleTableToolbar")]
    public class ToggleTableToolbarCommand : NotesCommand
    {
        public override void Execute(NotesView view,
            bool fromContextMenu)
        {
            // Flips the stored toolbar setting; each run inverts the previous state.
            view.Settings.ShowTableToolbar = !view.Settings.ShowTableToolbar;
        }
    }

    /// <summary>
    /// Base for table-theme commands: checks for an active table controller and routes execution to
    /// ExecuteThemeCommand.
    /// </summary>
    public class TableThemeCommand : CommandBase
    {
        public override bool IsEnabled(CommandContext context)
        {
            // Needs an active controller; a null context passes, but a context whose source is
            // CommandSource.None does not.
            return TableControllers.Active != null &&
                   (context == null || context.Source != CommandSource.None);
        }

        protected override void OnExecute(CommandContext context)
        {
            // OnExecute only forwards, so subclasses override ExecuteThemeCommand rather than
            // OnExecute.
            ExecuteThemeCommand();
        }

        /// <summary>
        /// Does nothing in the base class; a subclass that doesn't override it runs as a no-op.
        /// </summary>
        public virtual void ExecuteThemeCommand()
        {
        }

        public override bool IsCheckable
        {
            get { return false; }
        }

        public override bool IsChecked
        {
            get { return false; }
        }

        /// <summary>
        /// Reads TableControllers.Active on every access, so the controller can differ between the
        /// IsEnabled check and execution.
        /// </summary>
        public TableController Controller => TableControllers.Active;

        /// <summary>
        /// Captured once per command instance from the service's Instance when the command is
        /// constructed.
        /// </summary>
        protected readonly TableThemeController ThemeController =
            TableThemeService.Instance;

        /// <summary>
        /// Static and built through Decode, so static initialization runs Decode before any
        /// instance exists.
        /// </summary>
        protected static readonly ILogger Log =
            LogManager.CreateLogger(Decode("\u0007R8ë´=>", "FiTÐ\u0081,¾è\u0089"));

        public static string ReportProblemText = Decode("M33799", "+\u0017Ì*Çxù¢");

        /// <summary>
        /// Static fields initialize in textual order, so ReportProblemText must stay declared above
        /// this line. On Mac the prompt is the text alone; elsewhere a decoded prefix comes first.
        /// </summary>
        public static string ReportProblemPrompt = Platform.IsMac ? ReportProblemText : Decode("¼³", "×Ô") + ReportProblemText;

        private static string Decode(string text,
            string key)
        {
            // Same mask derivation as the command-level Decode helpers.
            var num = (char)(key[0] + key[1] + key[2] +
                             key[3]);
            var array = text.ToCharArray();
            for (var i = 0; i < array.Length; i++)
                array[i] = (char)(array[i] ^ (num + i * 7) % 255);
            return new string(array);
        }
    }

    [CommandId("TableTheme.Copy")]
    public class CopyTableThemeCommand : TableThemeCommand
    {
        public override void ExecuteThemeCommand()
        {
            // Uses the base IsEnabled, so copying requires an active controller and a context
            // source other than None.
            Controller.CopyTheme();
        }
    }

    [CommandId("TableTheme.Paste")]
    public class PasteTableThemeCommand : TableThemeCommand
    {
        public override bool IsEnabled(CommandContext context)
        {
            // Replaces the base rule: the null-conditional yields false when no controller is
            // active, and the context source is not checked. Pasting is enabled only when a theme
            // has been copied.
            return Controller?.GetCopiedTheme() != null;
        }

        public override void ExecuteThemeCommand()
        {
            Controller.PasteTheme();
        }
    }
}
