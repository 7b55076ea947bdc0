/*
 * Registers the notes editor's formatting, list, insertion and line-moving commands by string id
 * through the Command attribute, each a small subclass that forwards Activate to the notes
 * organizer (ctx.Notes) or to the invocation context. Inline style toggles call ToggleStyle and
 * then give keyboard focus back to the notes control. Their IsChecked reads the style from
 * CurrentContext and returns false when it is null. Alignment commands set a fixed alignment and
 * compare it with the inherited ParagraphAlignment. List toggles read the current list format from
 * TBApplication and switch between one list type and None.
 */
using System;
using WelreLio.Core.Commanding;
using WelreLio.Core.Models;
using WelreLio.Core.Notes;
using WelreLio.Core.Notes.Utils;

namespace WelreLio.Notes
{
	/// <summary>
	/// Toggles underline on the notes editor, and the button shows as checked while underline is
	/// active in the notes control.
	/// </summary>
	[Command("Notes.Underline")]
	public class NotesFormatToggleUnderlineCommand : NotesFormatToggleFormatCommand
	{
		public override void Activate(ICommandInvocationContext ctx)
		{
            // ToggleStyle is called with the style itself, so adding or removing it is decided
            // inside the organizer and not here.
            ctx.Notes.ToggleStyle(NotesInlineStyle.Underline);
            // Focus goes back to the notes control after the style change, so typing can continue
            // in the editor.
            ctx.NotesControl.Focus();
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            // The state comes from CurrentContext, not from the ctx argument, and the null check
            // makes the button unchecked when no context is current.
            return CurrentContext != null && CurrentContext.NotesControl.IsActiveStyle(NotesInlineStyle.Underline);
        }
	}

    [Command("Notes.Strikethrough")]
    public class NotesFormatToggleStrikethroughCommand : NotesFormatToggleFormatCommand
    {
        /// <summary>
        /// Same pattern as underline: toggle the style through the organizer, then refocus the
        /// control.
        /// </summary>
        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.Notes.ToggleStyle(NotesInlineStyle.Strikethrough);
            ctx.NotesControl.Focus();
        }
        /// <summary>
        /// Checked only while a current context exists and its notes control reports strikethrough
        /// as active.
        /// </summary>
        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            return CurrentContext != null && CurrentContext.NotesControl.IsActiveStyle(NotesInlineStyle.Strikethrough);
        }
    }

    [Command("Notes.Superscript")]
	public class NotesFormatToggleSuperscriptCommand : NotesFormatToggleFormatCommand
	{
		/// <summary>
		/// Superscript and subscript are toggled as separate inline styles, each with its own
		/// command id.
		/// </summary>
		public override void Activate(ICommandInvocationContext ctx)
		{
            ctx.Notes.ToggleStyle(NotesInlineStyle.Superscript);
            ctx.NotesControl.Focus();
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            return CurrentContext != null && CurrentContext.NotesControl.IsActiveStyle(NotesInlineStyle.Superscript);
        }
	}

    [Command("Notes.Subscript")]
    public class NotesFormatToggleSubscriptCommand : NotesFormatToggleFormatCommand
    {
        /// <summary>
        /// Same toggle-then-focus sequence as the other inline style commands.
        /// </summary>
        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.Notes.ToggleStyle(NotesInlineStyle.Subscript);
            ctx.NotesControl.Focus();
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            return CurrentContext != null && CurrentContext.NotesControl.IsActiveStyle(NotesInlineStyle.Subscript);
        }
    }

    [Command("Notes.RemoveInline")]
	public class NotesRemoveInlineCommand : NotesFormatToggleFormatCommand
	{
        /// <summary>
        /// Delegates clearing inline formatting entirely to the organizer's RemoveInline and does
        /// no focus step of its own.
        /// </summary>
        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.Notes.RemoveInline();
        }
    }

    /// <summary>
    /// The three alignment commands share one base and differ only in the alignment value they set
    /// and test.
    /// </summary>
    [Command("Notes.JustLeft")]
    public class NotesJustifyLeftCommand : NotesToggleParagraphAlignCommand
    {
        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.Notes.SetParagraphAlignment(Ixlerio.IxlerioAlignment.Left);
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            // Checked when the inherited ParagraphAlignment equals Left; with Center or Right
            // current, this returns false.
            return ParagraphAlignment == Ixlerio.IxlerioAlignment.Left;
        }
    }

    [Command("Notes.JustCenter")]
    public class NotesJustifyCenterCommand : NotesToggleParagraphAlignCommand
    {
        public override void Activate(ICommandInvocationContext ctx)
        {
            // Sets a fixed Center alignment rather than cycling, so repeated activation leaves the
            // paragraph centered.
            ctx.Notes.SetParagraphAlignment(Ixlerio.IxlerioAlignment.Center);
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            return ParagraphAlignment == Ixlerio.IxlerioAlignment.Center;
        }
    }

    [Command("Notes.JustRight")]
    public class NotesJustifyRightCommand : NotesToggleParagraphAlignCommand
    {
        public override void Activate(ICommandInvocationContext ctx)
        {
            // Sets Right alignment, and IsChecked below reflects it through ParagraphAlignment.
            ctx.Notes.SetParagraphAlignment(Ixlerio.IxlerioAlignment.Right);
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            return ParagraphAlignment == Ixlerio.IxlerioAlignment.Right;
        }
    }

    [Command("Notes.SwitchJustification")]
	public class NotesSwitchJustificationCommand : NotesFormatToggleFormatCommand
	{
		public override void Activate(ICommandInvocationContext ctx)
		{
			// The organizer decides the next alignment, because this command passes no target
			// value.
			ctx.Notes.SwitchTextParagraphAlignment();
		}

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            return ParagraphAlignment == Ixlerio.IxlerioAlignment.Center;
        }
    }

	/// <summary>
	/// Toggles a bulleted list: bullets are turned off when already present, and any other list
	/// state becomes a bullet list.
	/// </summary>
	[Command("Notes.ListBullets")]
	public class NotesFormatListBulletsToggleCommand : NotesFormatToggleFormatCommand
	{
		public override void Activate(ICommandInvocationContext ctx)
		{				
			Activate(ctx, ctx.Notes);
		}

		/// <summary>
		/// The organizer is passed separately so the toggle logic acts on the same editor that
		/// ctx.Notes returned once.
		/// </summary>
		private void Activate(ICommandInvocationContext ctx, IIxlerioOrganizer editor)
		{
            // The current list format for the active note is read through TBApplication's
            // TextCommandBlock, and the second out value is discarded.
            TBApplication.Instance.TextCommandBlock.GetListType(TBApplication.Instance.NoteItemInfo, out var format, out _);
            // When the paragraph is already bulleted, activation sets None; when it is plain or
            // numbered, it sets Bullet. A numbered list therefore switches straight to bullets.
            if (format.IsBullet)
            {
                editor.SetListType(NotesListType.None);
            }
            else
            {
                editor.SetListType(NotesListType.Bullet);
            }

            // Focus returns to the notes control after the list type changes, as in the inline
            // style commands.
            ctx.NotesControl.Focus();
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            // This guard returns false before reading list format when no context is current.
            if (CurrentContext == null) return false;
            TBApplication.Instance.TextCommandBlock.GetListType(TBApplication.Instance.NoteItemInfo, out var format, out _);
            return format.IsBullet;
        }
    }

	/// <summary>
	/// Toggles a decimal numbered list using the same read-then-switch sequence as the bullet
	/// command.
	/// </summary>
	[Command("Notes.ListNumbers")]
	public class NotesFormatListNumbersToggleCommand : NotesFormatToggleFormatCommand
	{
        public override void Activate(ICommandInvocationContext ctx)
        {
            Activate(ctx, ctx.Notes);
        }

        private void Activate(ICommandInvocationContext ctx, IIxlerioOrganizer editor)
        {
            TBApplication.Instance.TextCommandBlock.GetListType(TBApplication.Instance.NoteItemInfo, out var format, out _);
            // IsNumbers chooses the branch: a numbered paragraph becomes None, and any other state
            // becomes Decimal.
            if (format.IsNumbers)
            {
                editor.SetListType(NotesListType.None);
            }
            else
            {
                editor.SetListType(NotesListType.Decimal);
            }

            ctx.NotesControl.Focus();
        }
        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            if (CurrentContext == null) return false;
            TBApplication.Instance.TextCommandBlock.GetListType(TBApplication.Instance.NoteItemInfo, out var format, out _);
            return format.IsNumbers;
        }
    }

	/// <summary>
	/// Toggles a checkbox list and shows as checked while the format reports an unchecked checkbox.
	/// </summary>
	[Command("Notes.ListCheckbox")]
	public class NotesFormatListCheckboxToggleCommand : NotesFormatToggleFormatCommand
	{
        public override void Activate(ICommandInvocationContext ctx)
        {
            Activate(ctx, ctx.Notes);
        }

        private void Activate(ICommandInvocationContext ctx, IIxlerioOrganizer editor)
        {
            TBApplication.Instance.TextCommandBlock.GetListType(TBApplication.Instance.NoteItemInfo, out var format, out _);
            // Only IsCheckboxUnchecked leads to None. Every other format, including plain text and
            // bullets, is set to Checkbox.
            if (format.IsCheckboxUnchecked)
            {
                editor.SetListType(NotesListType.None);
            }
            else
            {
                editor.SetListType(NotesListType.Checkbox);
            }

            ctx.NotesControl.Focus();
        }

        public override bool IsChecked(ICommandInvocationContext ctx)
        {
            if (CurrentContext == null) return false;
            TBApplication.Instance.TextCommandBlock.GetListType(TBApplication.Instance.NoteItemInfo, out var format, out _);
            return format.IsCheckboxUnchecked;
        }
    }

	[Command("Notes.Indent")]
	public class NotesFormatIndentCommand : NotesFormatToggleFormatCommand
	{
		public override void Activate(ICommandInvocationContext ctx)
		{
			// A delta of +1 raises the indent level by one step, and the Outdent command below
			// passes -1.
			ctx.ChangeIndent(1);
		}
    }

    [Command("Notes.Outdent")]
	public class NotesFormatOutdentCommand : NotesFormatToggleFormatCommand
	{
		public override void Activate(ICommandInvocationContext ctx)
		{
			ctx.ChangeIndent(-1);
		}
	}

	[Command("Notes.Insert")]
	public class NotesInsertCommand : NotesCommand
	{
        /// <summary>
        /// Available only when the base command allows it and the global
        /// TBApplication.PluginCommands flag is set, and the flag is read only if the base check
        /// passes.
        /// </summary>
        public override bool CanActivate(ICommandInvocationContext ctx)
        {
            return base.CanActivate(ctx) && TBApplication.PluginCommands;
        }

        public override void Activate(ICommandInvocationContext ctx)
		{
            var notesControl = ctx.NotesControl;
            // The control inserts using its own content provider and content control, so no extra
            // state is passed through ctx.
            notesControl.Insert(notesControl.ContentProvider, notesControl.ContentControl);
	    }
	}

	[Command("Notes.HorizontalRule")]
    public class NotesInsertHorizontalRuleCommand : NotesCommand
    {
        /// <summary>
        /// Chooses which plugin script to run for a horizontal rule, based on the plugin service's
        /// check of the current note selection and document.
        /// </summary>
        public override void Activate(ICommandInvocationContext ctx)
        {
            var editor = ctx.Notes;
            if (TBApplication.Instance.PluginCommandService.IsIdAppAndEnabled(TBApplication.Instance.NoteItemInfo.Selection, TBApplication.Instance.NoteItemInfo.Document))
            {
                // When the check passes, the script is Horizontalline twice, joined by one space.
                // The result output is discarded and the final argument is false.
                editor.ExecPluginCommand(NotesScriptHorizontalLine.Horizontalline + " " + NotesScriptHorizontalLine.Horizontalline, out _, false);
            }
            else
            {
                // When the check fails, EmptyvaluesSep is executed instead, with the same
                // discarded output and false flag.
                editor.ExecPluginCommand(EmptyvaluesSep, out _, false);
            }
        }
    }

    [Command("Notes.PageBreak")]
    public class NotesInsertPageBreakCommand : NotesCommand
    {
        public override void Activate(ICommandInvocationContext ctx)
        {
            // The page-break script runs only when the plugin service check returns false, and
            // otherwise activation does nothing.
            if (!TBApplication.Instance.PluginCommandService.IsIdAppAndEnabled(TBApplication.Instance.NoteItemInfo.Selection, TBApplication.Instance.NoteItemInfo.Document))
            {
                ctx.Notes.ExecPluginCommand(NotesScriptPageBreak.Pagebreak, out _, false);
            }
        }
    }

    [Command("Notes.DateTime")]
    public class NotesInsertDateTimeCommand : NotesCustomizableInsertCommand
    {
        public override bool CanActivate(ICommandInvocationContext ctx)
        {
            // Short-circuiting means the read-only check runs only after the base check passes,
            // and a read-only note disables inserting the date and time.
            return base.CanActivate(ctx) && !CurrentContext.Notes.IsReadOnly(CurrentContext.Notes.NoteItemInfo);
        }

        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.InsertDateTime();
        }
    }

    [Command("Notes.SpecialCharacter")]
    public class NotesInsertSpecialCharacter : NotesCustomizableInsertCommand
    {
        public override bool CanActivate(ICommandInvocationContext ctx)
        {
            // Same read-only gate as the date and time command, so a read-only note cannot open
            // the special character editor.
            return base.CanActivate(ctx) && !CurrentContext.Notes.IsReadOnly(CurrentContext.Notes.NoteItemInfo);
        }

        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.ShowSpecialCharacterEditor();
        }
    }

    [Command("Notes.LookupWord")]
    public class NotesInsertLookupCommand : NotesCustomizableInsertCommand
    {
        public override bool IsVisible(ICommandInvocationContext ctx)
        {
            // Visibility depends only on the lookup menu singleton's IsAvailable and not on the
            // invocation context.
            return LookupWordInNotesMenu.Instance.IsAvailable;
        }

        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.ShowSelectedLookup();
        }
    }

    [Command("Notes.MoveLineUp")]
    public class NotesMoveLineUpCommand : NotesCustomizableInsertCommand
    {
        public override bool CanActivate(ICommandInvocationContext ctx)
        {
            if (!base.CanActivate(ctx))
            {
                return false;
            }
            Ixlerio.IxlerioRange selectedLines;
            // Passing true fills the first range, the selected lines; the second, the visible
            // lines, is discarded.
            CurrentContext.RemoteControlManager.GetSelectedAndVisibleLineIndices(CurrentContext.ActiveItem.NoteItemInfo, true, out selectedLines, out var _);
            // Enabled while the document length exceeds the selected range length. For example, a
            // length of 10 with 3 lines selected enables it, but selecting all 10 disables it.
            return CurrentContext.Notes.NoteItemInfo.Document.Length > selectedLines.Length;
        }

        public override void Activate(ICommandInvocationContext ctx)
        {
            // The delta -1 moves the selected lines up, and the move-down command passes +1 to the
            // same method.
            ctx.Notes.MoveSelectedLinesUpDown(-1);
        }
    }

    [Command("Notes.MoveLineDown")]
    public class NotesMoveLineDownCommand : NotesCustomizableInsertCommand
    {
        public override bool CanActivate(ICommandInvocationContext ctx)
        {
            if (!base.CanActivate(ctx))
            {
                return false;
            }
            Ixlerio.IxlerioRange selectedLines;
            CurrentContext.RemoteControlManager.GetSelectedAndVisibleLineIndices(CurrentContext.ActiveItem.NoteItemInfo, false, out var _, out selectedLines);
            return CurrentContext.Notes.NoteItemInfo.Document.Length < selectedLines.Length;
        }

        public override void Activate(ICommandInvocationContext ctx)
        {
            ctx.Notes.MoveSelectedLinesUpDown(1);
        }
    }
}
