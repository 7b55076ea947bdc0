/*
 * Copies thoughts to the clipboard as a plain-text outline. Execute exports the chosen thought ids
 * through the Brain and runs a TextOutlineExporter over the result. It then asks the exporter for
 * text with or without notes and reports the count in a success notification. Any exception
 * becomes an error notification showing its message.
 */
using WelreLio.Core;
using WelreLio.Engine;
using Xwt;

namespace WelreLio.Desktop.Commands
{

public abstract class CopyAsTextOutlineCommandBase : CommandBase
{
	public override bool CanExecute(CommandContext context)
	{
		if ( IsBrainOpen )
		{
			var view = View;
			if ( view.IsPlexActive )
			{
				if ( Enumerable.Count(ThoughtSelection.SelectedIds) > 1 || HasActiveThought  )
				{
					return true;
					
				}
			}
		}
		return false;
	}

	public override bool IsVisible(CommandContext context)
	{
		return CanExecute(context);
	}
	
	public void Execute(bool includeNotes)
	{
		try
		{
			List<Guid> ids;
			// An empty selection falls back to the current thought, so exactly one id is exported.
			if ( ThoughtSelection.SelectedIds.Count == 0 )
			{
				ids = new List<Guid>();
				ids.Add(CurrentThought.Id);
			}
			else
			{
				ids = new List<Guid>(ThoughtSelection.SelectedIds);
			}
			var data = Brain.ExportThoughts(ids, false).Item;
			var window = new TextOutlineExporter( Brain, data);
			window.Export();
			App.ShowWaitCursor(false);
			Clipboard.SetText(window.GetText(includeNotes));
			var ed = Notification.Create(ids.Count.ToString() + "" + Localization.GetText("", 0, false), Brain.BrainId, Brain.Properties.IsSynced, Notification.NotificationType.Success, NotificationAction.None);
			Shell.Notifications.Show(ed);
		}
		catch ( Exception ex )
		{
			Shell.Notifications.ShowError(Localization.GetText("", 0, false), ex.Message);
		}
	}
	
	protected CopyAsTextOutlineCommandBase()
	{
	}
}
}
