/*
 * Handles Edit.Copy by sending the copy to whatever has focus. Execute tries the inspector, then
 * the filter field, then the thought plex; anything else falls to the window's native copy. In the
 * plex, thoughts are exported to a datagram, stamped with the source brain, serialized and put on
 * the clipboard. CanExecute, GetTitle and GetToolTip test similar focus and selection conditions.
 */
using WelreLio.Core;
using WelreLio.Sys.Logging;
using Xwt;

namespace WelreLio.Desktop.Commands
{

[Command("Edit.Copy")]
public partial class CopyCommand : CommandBase
{
	/// <summary>
	/// Checks run in order and the first matching case decides. When none matches, or a check
	/// throws, the command stays enabled; the exception is only logged as a warning.
	/// </summary>
	public override bool CanExecute(CommandContext context)
	{
		try
		{
			if ( IsBrainOpen )
			{
				if ( ViewState.InspectorVisible && !View.IsFilterFieldActive )
				{
					// A selected attachment enables copy even when the notes editor has no text
					// selected.
					if ( View.Inspector.TryGetAttachment(View.Inspector.SelectedAttachmentId, out _) )
					{
						return true;
					}
					return View.Inspector.NotesEditor.Selection.HasSelection;
				}
				if ( View.FilterDialog != null && View.FilterDialog.FilterEntry.HasFocus )
				{
					return View.FilterDialog.FilterEntry.TextEditor.Selection.HasSelection;
				}
				if ( NoteWindow.Active != null && NoteWindow.Active.HasFocus )
				{
					var window = NoteWindow.Active;
					return window.IsTitleFocused && window.TitleHasSelection || window.IsBodyFocused && window.BodyHasSelection;
				}
				if ( View.SearchField != null && View.SearchField.IsEditing )
				{
					return true;
				}
				// An active filter field with an empty selection disables copy here; other states
				// that reach the end stay enabled.
				if ( View.IsFilterFieldActive && View.FilterBar.Entry.Selection.Text.Length < 1 )
				{
					return false;
				}
			}
		}
		catch ( Exception ex )
		{
			Log.Warning(LogEntry.Format("" + ex));
		}
		return true;
	}
	
	public override string GetTitle(CommandContext context)
	{
		if ( IsBrainOpen )
		{
			if ( HasActiveThought && !View.IsFilterFieldActive && NoteWindow.Active == null && ViewState.PlexHasFocus )
			{
				// Selection-based titles apply only when the source is None or Shortcut; other
				// sources fall through to the inspector checks.
				if ( context.Source == CommandSource.None || context.Source == CommandSource.Shortcut )
				{
					int count = ThoughtSelection.SelectedIds.Count;
					// With nothing selected, the title names the active thought. One selected id
					// is resolved through Brain.FindThought for its name. Two or more use the
					// count, so 3 selected ids pass "3" into the pluralized text.
					if ( count == 0 )
					{
						return Localization.GetText(PluralizedKey(0, ""), 0, false) + "" + ThoughtSelection.ActiveThought.Name + "";
					}
					if ( count == 1 )
					{
						string name = Brain.FindThought(Enumerable.Single(ThoughtSelection.SelectedIds)).Thought.Name;
						return Localization.GetText(PluralizedKey(1, ""), 0, false) + "" + name + "";
					}
					return Localization.GetText(PluralizedKey(count, ""), $"{count}");
				}
			}
			if ( !View.IsFilterFieldActive && ViewState.InspectorVisible && View.Inspector.TryGetAttachment(View.Inspector.SelectedAttachmentId, out _) && !ActiveNotesEditor.Selection.HasSelection )
			{
				return Localization.GetText("", 0, false);
			}
			if ( ViewState.InspectorVisible && !View.IsFilterFieldActive )
			{
				if ( !string.IsNullOrEmpty(View.Inspector.SelectedText) )
				{
					return Localization.GetText("", 0, false);
				}
				return Localization.GetText("", 0, false);
			}
		}
		return base.GetTitle(context);
	}
	
	public override string GetToolTip(CommandContext context)
	{
		if ( IsBrainOpen )
		{
			if ( HasActiveThought && !View.IsFilterFieldActive && NoteWindow.Active == null && ViewState.PlexHasFocus )
			{
				if ( context.Source == CommandSource.None || context.Source == CommandSource.Shortcut )
				{
					// Unlike GetTitle, this takes the pluralization count from App.ActiveBrain's
					// selection.
					return Localization.GetText(PluralizedKey(Enumerable.Count(App.ActiveBrain.ThoughtSelection.SelectedIds), ""), 1, false);
				}
			}
			if ( !View.IsFilterFieldActive && ViewState.InspectorVisible && View.Inspector.TryGetAttachment(View.Inspector.SelectedAttachmentId, out _) && !ActiveNotesEditor.Selection.HasSelection )
			{
				return Localization.GetText("", 1, false);
			}
			if ( ViewState.InspectorVisible && !View.IsFilterFieldActive )
			{
				if ( !string.IsNullOrEmpty(View.Inspector.SelectedText) )
				{
					return Localization.GetText("", 1, false);
				}
				return Localization.GetText("", 1, false);
			}
		}
		return base.GetToolTip(context);
	}

	/// <summary>
	/// Stores a reference to the current Brain in the datagram's SourceBrain before it is
	/// serialized.
	/// </summary>
	public static void AssignSourceBrain(WelreLio.Core.Model.Exchange.Datagram datagram)
	{
		datagram.SourceBrain = BrainReference.Create(Brain);
	}
	
	
	protected override void Execute(CommandContext context)
	{
		if (View is var view && view != null)
		{
			// If TryCopy returns false, control falls through to the thought and native copy paths
			// instead of returning.
			if ( view.IsInspectorFocused )
			{
				if ( view.Inspector.TryCopy() )
				{
					return;
				}
			}
			else if (view.IsFilterFieldActive)
			{
				//	Filter field
				Clipboard.SetData(TransferDataType.Text, view.FilterBar.Entry.Selection.Text, true);
				return;
			}
		}
		
		if ( HasActiveThought && IsBrainOpen && ViewState.PlexHasFocus && View.IsPlexActive )
		{
			if ( context.Source == CommandSource.None || context.Source == CommandSource.Shortcut )
			{
				try
				{
					List<Guid> ids;
					// When the selection is empty only the active thought is exported, so the
					// notification count is 1.
					if (Enumerable.Count(ThoughtSelection.SelectedIds) > 0)
					{
						ids = new List<Guid>(ThoughtSelection.SelectedIds);
					}
					else
					{
						ids = new List<Guid>();
						ids.Add(ThoughtSelection.ActiveThought.Id);
					}
					
					var datagram = Brain.ExportThoughts(ids, false).Item;
					
					CopyCommand.AssignSourceBrain(datagram);
					
					// The serialized bytes go on the clipboard under Shell.DatagramTransferType,
					// not as plain text.
					var bytes = datagram.Serialize();
					
					Clipboard.SetData(  Shell.DatagramTransferType , bytes, true );
					
					var notification = Notification.Create(ids.Count.ToString() + "" + Localization.GetText("", 0, false), Brain.BrainId, Brain.Properties.IsSynced, Notification.NotificationType.Success, NotificationAction.None);
					
					Shell.Notifications.Show(notification);
				}
				catch ( Exception ex ) {
					// A failure is logged and shown. The return after the catch keeps NativeCopy
					// from running in either case.
					Log.Error(LogEntry.Format("", ex));
					Shell.Notifications.ShowError(Localization.GetText("", 0, false), ex.Message);
				}
				return;
			}
		}
		// Reached when no focused target handled the copy, including thought copies from sources
		// other than None or Shortcut.
		Shell.Window.NativeCopy();
	}
	
	public override bool IsCheckable => false;
	
	public CopyCommand()
	{
	}
	
	/// <summary>
	/// One logger for all instances, assigned once in the static constructor.
	/// </summary>
	private static readonly ILogger Log;
	static CopyCommand() {
	  Log = LogManager.GetLogger("");
	}
}
}
