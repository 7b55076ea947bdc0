/*
 * Defines the notes editor's commands for text styles, alignment, lists, indentation, line moves,
 * insertions and tag actions, each registered under an identifier by its attribute. Each class
 * overrides Execute, which works on the context passed to it, mostly through its Organizer and
 * sometimes followed by Editor.Refresh. The IsChecked, IsEnabled, IsVisible and GetTitle overrides
 * instead read the inherited NotesContext, an inherited Alignment or the static NotesEnvironment.
 * The list commands toggle: they read the active selection's list state and either remove the list
 * or apply their own kind. Three classes carry identical private Unscramble helpers that produce
 * the strings they insert or the keys they translate.
 */
using Ixlerio;
using Ixlerio.Organizers;
using Ixlerio.Xwt;


namespace WelreLio.Tenant.Notes;

[IxlerioCommand("Notes.Superscript")]
public class Superscript : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		// Toggling means a second run on the same selection undoes the first; the refresh
		// afterwards redraws the editor so the change shows.
		context.Organizer.ToggleStyle(IxlerioTextStyle.Superscript);
		context.Editor.Refresh();
	}
	public override bool IsChecked(IxlerioCommandQuery query)
	{
		// Reads the inherited NotesContext rather than a passed context, and returns false
		// (unchecked) when none is set instead of dereferencing null.
		return NotesContext != null && NotesContext.Editor.HasStyle(IxlerioTextStyle.Superscript);
	}
}

[IxlerioCommand("Notes.Subscript")]
public class Subscript : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		// Same toggle-then-refresh order as Superscript, for subscript.
		context.Organizer.ToggleStyle(IxlerioTextStyle.Subscript);
		context.Editor.Refresh();
	}
	public override bool IsChecked(IxlerioCommandQuery query)
	{
		return NotesContext != null && NotesContext.Editor.HasStyle(IxlerioTextStyle.Subscript);
	}
}

/// <summary>
/// Removes inline styles
/// </summary>
[IxlerioCommand("Notes.RemoveInline")]
public class RemoveInline : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		// Unlike the style toggles, no Editor.Refresh follows this call.
		context.Organizer.RemoveInlineStyles();
	}
}

[IxlerioCommand("Notes.JustLeft")]
public class JustLeft : IxlerioNotesAlignmentCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		context.Organizer.SetAlignment(IxlerioAlignment.Left);
	}
	public override bool IsChecked(IxlerioCommandQuery query)
	{
		// The checked state comes from the inherited Alignment property at query time, not from
		// the context handed to Execute.
		return Alignment == IxlerioAlignment.Left;
	}
}

[IxlerioCommand("Notes.JustCenter")]
public class JustCenter : IxlerioNotesAlignmentCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		context.Organizer.SetAlignment(IxlerioAlignment.Center);
	}
	public override bool IsChecked(IxlerioCommandQuery query)
	{
		return Alignment == IxlerioAlignment.Center;
	}
}

[IxlerioCommand("Notes.JustRight")]
public class JustRight : IxlerioNotesAlignmentCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		context.Organizer.SetAlignment(IxlerioAlignment.Right);
	}
	public override bool IsChecked(IxlerioCommandQuery query)
	{
		return Alignment == IxlerioAlignment.Right;
	}
}

[IxlerioCommand("Notes.SwitchJustification")]
public class SwitchJustification : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		// Steps to the next alignment in the organizer's own order instead of setting a fixed one.
		context.Organizer.CycleAlignment();
	}
	public override bool IsChecked(IxlerioCommandQuery query)
	{
		// Checked only while the alignment is centred; left and right both show as unchecked.
		return Alignment == IxlerioAlignment.Center;
	}
}

[IxlerioCommand("Notes.ListBullets")]
public class ListBullets : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		// The public override forwards to a private overload that receives the organizer as a
		// separate argument.
		Execute(context, context.Organizer);
	}

	private void Execute(IxlerioNotesContext context, IIxlerioOrganizer organizer)
	{
		IxlerioText.ListState me;
		IxlerioText.ListKind other;

		// The list state is read from NotesEnvironment.Active's selection, not from the context
		// argument; only the first output decides the branch.
		NotesEnvironment.Active.Lists.GetListState(NotesEnvironment.Active.Selection, out me, out other);

		// Toggle rule: a selection already in bullets has its list removed, and any other state
		// (no list, numbers or checkboxes) is switched to bullets.
		if (me.IsBullets)
		{
			organizer.ApplyParagraphFormat(IxlerioParagraphFormat.RemoveList);
		}
		else
		{
			organizer.ApplyParagraphFormat(IxlerioParagraphFormat.Bullets);
		}

		context.Editor.Refresh();

	}

	public override bool IsChecked(IxlerioCommandQuery query)
	{
		//Temporary null test, this should be a temporary issue that we could handle at the architecture level.
		if (NotesContext == null)
		{ return false; }
		
		IxlerioText.ListState me;
		IxlerioText.ListKind other;

		// Same query as Execute uses, so the command shows as checked exactly when running it
		// again would remove the list.
		NotesEnvironment.Active.Lists.GetListState(NotesEnvironment.Active.Selection, out me, out other);

		return me.IsBullets;
	}
}


[IxlerioCommand("Notes.ListNumbers")]
public class ListNumbers : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		Execute(context, context.Organizer);
	}

	private void Execute(IxlerioNotesContext context, IIxlerioOrganizer organizer)
	{
		IxlerioText.ListState me;
		IxlerioText.ListKind other;

		NotesEnvironment.Active.Lists.GetListState(NotesEnvironment.Active.Selection, out me, out other);
		// Same toggle as ListBullets: numbered selections lose their list, anything else becomes
		// numbered.
		if (me.IsNumbers)
		{
			organizer.ApplyParagraphFormat(IxlerioParagraphFormat.RemoveList);
		}
		else
		{
			organizer.ApplyParagraphFormat(IxlerioParagraphFormat.Numbers);
		}

		context.Editor.Refresh();

	}

	public override bool IsChecked(IxlerioCommandQuery query)
	{
		//Temporary null test, this should be a temporary issue that we could handle at the architecture level.
		if (NotesContext == null)
		{ return false; }
		
		IxlerioText.ListState me;
		IxlerioText.ListKind other;

		NotesEnvironment.Active.Lists.GetListState(NotesEnvironment.Active.Selection, out me, out other);

		return me.IsNumbers;
	}
}

[IxlerioCommand("Notes.ListCheckbox")]
public class ListCheckbox : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		Execute(context, context.Organizer);
	}

	private void Execute(IxlerioNotesContext context, IIxlerioOrganizer organizer)
	{
		IxlerioText.ListState me;
		IxlerioText.ListKind other;

		NotesEnvironment.Active.Lists.GetListState(NotesEnvironment.Active.Selection, out me, out other);

		// Same toggle for checkboxes: an existing checkbox list is removed, anything else becomes
		// a checkbox list.
		if (me.IsCheckboxes)
		{
			organizer.ApplyParagraphFormat(IxlerioParagraphFormat.RemoveList);
		}
		else
		{
			organizer.ApplyParagraphFormat(IxlerioParagraphFormat.CheckBoxes);
		}

		context.Editor.Refresh();

	}

	public override bool IsChecked(IxlerioCommandQuery query)
	{
		//Temporary null test, this should be a temporary issue that we could handle at the architecture level.
		if (NotesContext == null)
		{ return false; }
		
		IxlerioText.ListState me;
		IxlerioText.ListKind other;

		NotesEnvironment.Active.Lists.GetListState(NotesEnvironment.Active.Selection, out me, out other);

		return me.IsCheckboxes;
	}
}


[IxlerioCommand("Notes.Indent")]
public class Indent : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		// Indent passes a step of plus one; Outdent mirrors it with minus one.
		context.ChangeIndent(1);
	}
}

[IxlerioCommand("Notes.Outdent")]
public class Outdent : IxlerioNotesCommand
{
	public override void Execute(IxlerioNotesContext context)
	{
		context.ChangeIndent(-1);
	}
}

[IxlerioCommand("Notes.Insert")]
public class Insert : IxlerioDataCommandPointPointBase
{
	public override bool IsEnabled(IxlerioCommandQuery query)
	{
		// Both the base check and the environment's CanInsert flag must hold.
		return base.IsEnabled(query) && NotesEnvironment.CanInsert;
	}
	public override void Execute(IxlerioNotesContext context)
	{
		var me = context.Editor;

		// The menu opens at the coordinates stored on the editor in InsertMenuX and InsertMenuY.
		me.ShowInsertMenu(me.InsertMenuX, me.InsertMenuY);
	}
}

[IxlerioCommand("Notes.HorizontalRule")]
public class HorizontalRule : IxlerioDataCommandPointPointBase
{
	public override void Execute(IxlerioNotesContext context)
	{
		bool inserted;
		// Anchor equal to caret means the selection is collapsed to one point; then the inserted
		// text is framed by newline markup so it sits on its own line, and the method returns
		// before the second insertion.
		if (NotesEnvironment.Active.Positions.AreEqual(NotesEnvironment.Active.Selection.Anchor, NotesEnvironment.Active.Selection.Caret))
		{
			context.Organizer.InsertText(IxlerioText.Markup.NewLine + Unscramble("þ÷Ì", "6Ò\u0013·I2û") + IxlerioText.Markup.NewLine, out inserted, false);
			return;
		}
		// Reached only when anchor and caret differ; inserts a different stored string without the
		// newline framing, and the inserted flag is not read.
		context.Organizer.InsertText(Unscramble("ßñÎÇû", "¹iQa\u00ADé&\u0091=U\u0008]"), out inserted, false);
		
	}

	private static string Unscramble(string text, string key)
	{
		// The seed is the sum of the key's first four characters, cast to char so it wraps at
		// 65536, so the key needs at least four characters. Each character is XORed with (seed +
		// 7i) mod 255, because % binds tighter than ^. For example, a seed of 300 gives masks 45,
		// 52 and 59 for i = 0, 1 and 2. Running the result through again with the same key
		// restores the input, since XOR undoes itself.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
}

[IxlerioCommand("Notes.PageBreak")]
public class PageBreak : IxlerioDataCommandPointPointBase
{
	public override void Execute(IxlerioNotesContext context)
	{
		// Inserts only when anchor and caret differ, so with a collapsed selection this command
		// does nothing.
		if (!NotesEnvironment.Active.Positions.AreEqual(NotesEnvironment.Active.Selection.Anchor, NotesEnvironment.Active.Selection.Caret))
		{
			bool inserted;
			context.Organizer.InsertText(Unscramble("[urK@YV¯¤½º\u0094", "\u00ADC6*\u0011í<µ8au"), out inserted, false);
		}
	}

	private static string Unscramble(string text, string key)
	{
		// Identical to HorizontalRule.Unscramble; a change to one copy does not reach the others.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
	
}

[IxlerioCommand("Notes.DateTime")]
public class DateTime : IxlerioNotesEditCommand
{
	/// <summary>
	/// Inside this namespace the name DateTime resolves to this command class, so code here that
	/// means System.DateTime must qualify it. Enabled only when the base allows it and the
	/// organizer's current selection is not read-only.
	/// </summary>
	public override bool IsEnabled(IxlerioCommandQuery query)
	{
		return base.IsEnabled(query) && !NotesContext.Organizer.IsReadOnly(NotesContext.Organizer.Selection);
	}
	public override void Execute(IxlerioNotesContext context)
	{
		context.InsertDateTime();
	}
}

[IxlerioCommand("Notes.SpecialCharacter")]
public class SpecialCharacter : IxlerioNotesEditCommand
{
	public override bool IsEnabled(IxlerioCommandQuery query)
	{
		return base.IsEnabled(query) && !NotesContext.Organizer.IsReadOnly(NotesContext.Organizer.Selection);
	}

	public override void Execute(IxlerioNotesContext context)
	{
		context.InsertSpecialCharacter();
	}
}

[IxlerioCommand("Notes.LookupWord")]
public class LookupWord : IxlerioNotesEditCommand
{
	public override bool IsVisible(IxlerioCommandQuery query)
	{
		// Visibility depends only on the global feature flag, not on the selection or the context.
		return IxlerioFeatures.Search.IsWordLookupAvailable;
	}
	public override void Execute(IxlerioNotesContext context)
	{
		context.LookupWord();
	}
}

[IxlerioCommand("Notes.MoveLineUp")]
public class MoveLineUp : IxlerioNotesEditCommand
{
	public override bool IsEnabled(IxlerioCommandQuery query)
	{
		if (!base.IsEnabled(query))
		{
			return false;
		}

		IxlerioText.Paragraph previous; IxlerioText.Paragraph next;
		// The boolean is true here and false in MoveLineDown; only the previous paragraph is used
		// afterwards.
		NotesContext.Document.GetNeighbours(NotesContext.Cursor.Position, true, out previous, out next);

		return NotesContext.Organizer.Selection.Caret.Line > previous.Line;
	}

	public override void Execute(IxlerioNotesContext context)
	{
		// A step of minus one moves the lines up; MoveLineDown passes plus one.
		context.Organizer.MoveLines(-1);
	}
}

[IxlerioCommand("Notes.MoveLineDown")]
public class MoveLineDown : IxlerioNotesEditCommand
{
	public override bool IsEnabled(IxlerioCommandQuery query)
	{
		if (!base.IsEnabled(query))
		{
			return false;
		}

		IxlerioText.Paragraph previous; IxlerioText.Paragraph next;
		NotesContext.Document.GetNeighbours(NotesContext.Cursor.Position, false, out previous, out next);

		return NotesContext.Organizer.Selection.Caret.Line < next.Line;
	}

	public override void Execute(IxlerioNotesContext context)
	{
		context.Organizer.MoveLines(1);
	}
}

[IxlerioCommand("Notes.TakeAction")]
public class TakeAction : IxlerioNotesActionCommand
{

	public override bool IsVisible(IxlerioCommandQuery query)
	{
		// Visible when the tag at the caret is non-zero and no action is pending.
		return NotesContext.GetNoteTagAt(NotesContext.CaretPosition) != 0 && NotesContext.PendingAction == null;
	}

	public override bool IsEnabled(IxlerioCommandQuery query)
	{
		// For task tags, both the base check and TasksEnabled must hold; for other tags, and for
		// tasks when the base check fails, the base answer alone decides.
		if (base.IsEnabled(query) && NotesContext.GetNoteTagAt(NotesContext.CaretPosition) == IxlerioNotesContext.NoteTag.IxlerioNoteTask)
		{
			return NotesEnvironment.TasksEnabled;
		}
		else
		{
			return base.IsEnabled(query);
		}
	}

	public override string GetTitle(IxlerioCommandQuery query)
	{
		// Each recognised tag maps to its own stored translation key, produced by Unscramble and
		// resolved by the Translator; any other tag falls back to the base title.
		switch (NotesContext.GetNoteTagAt(NotesContext.CaretPosition))
		{
			case IxlerioNotesContext.NoteTag.IxlerioNoteLong:
				return WelreLio.Languages.Translator.Get(Unscramble("Af}z\u007FKH\u001Dt.<*%s0\n\u0019\u001CÁäúüóÍåÁÝÑ\u008A¤º°", "è\n\u0015ù-¯s"), 0, false);
			case IxlerioNotesContext.NoteTag.IxlerioNoteHeading:
				return WelreLio.Languages.Translator.Get(Unscramble("ãÈÃØÝ\u00AD®ÿ\u0096°\u0092\u0088\u0087ÕWkz}^EY]T,\u00083#7\u0013\r\u0007\u001FÌíáâôËÅ×Ý\u0094¯¡\u00A0»\u008B\u009E", ""), 0, false);
			case IxlerioNotesContext.NoteTag.IxlerioNoteTask:
				return WelreLio.Languages.Translator.Get(Unscramble("\t>52\u0007\u0003\u0010UÌæäòí\u008BøÒÑ¤\u0089¬¢´\u008B\u0085¦\u0096focs^LNQR\"(6", " Ð\u0087Ñ;!\u0091=ø"), 0, false);
			default:
				return base.GetTitle(query);
		}
	}

	public override bool HasDynamicTitle
	{
		get
		{
			// Declares the title as varying, matching GetTitle's dependence on the tag at the
			// caret.
			return true;
		}
	}

	public override void Execute(IxlerioNotesContext context)
	{
		// Uses NotesContext's caret position rather than one taken from the context argument.
		context.TakeActionAt(NotesContext.CaretPosition);
	}

	private static string Unscramble(string text, string key)
	{
		// Same routine as in HorizontalRule and PageBreak.
		char seed = (char)(key[0] + key[1] + key[2] + key[3]);
		char[] chars = text.ToCharArray();
		for (int i = 0; i < chars.Length; i++)
		{
			chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
		}
		return new string(chars);
	}
	
}
