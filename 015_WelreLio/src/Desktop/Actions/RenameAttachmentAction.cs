/*
 * Opens an inline edit dialog beside an attachment to rename it or change its location. Execute
 * anchors the dialog on the attachment's icon, else its attachment-list row, else the mouse over
 * the active view. The callback applies the edit through the attachment service when one exists,
 * otherwise through the brain model.
 */
using System;
using System.Collections.Generic;
using WelreLio.Core.DataExchange.Models;
using WelreLio.Common;
using WelreLio.Common.Attachments;
using WelreLio.Utilities;
using WelreLio.Model;
using Xwt;

namespace WelreLio.Desktop.Actions
{
	[Action("Attachment.RenameAttachment")]
	public class RenameAttachmentAction : AttachmentAction
	{
		/// <summary>
		/// Exactly one selection is required because Execute reads index zero.
		/// </summary>
		public override bool IsEnabled(InputUIContext context)
		{
			return CanModify && SelectedAttachments.Count == 1;
		}
		protected override void Execute(InputUIContext context)
		{
			Attachment attachment = SelectedAttachments[0];
			AttachmentIcon icon = FindAttachmentIcon(attachment);
			if ((icon != null))
			{
				ShowRenameDialog(icon, attachment, RenameField.Name);
				return;
			}
			if ((MainWindow.Current != null && BrainAction.AttachmentList != null))
			{
				System.Nullable<Xwt.Point> itemLocation = BrainAction.AttachmentList.GetItemLocation(attachment.Id);
				if (itemLocation.HasValue)
				{
					// A row reported at (100, 200) puts the dialog at (110, 188), uncentered.
					Xwt.Point location = new Xwt.Point(itemLocation.Value.X + 10, itemLocation.Value.Y - 12);
					ShowRenameDialog(BrainAction.AttachmentList.Widget, attachment, RenameField.Name, location, false);
					return;
				}
				ShowRenameDialog((Xwt.Widget)BrainAction.ActiveView, attachment, RenameField.Name, Xwt.Desktop.MouseLocation, true);
			}
		}
		/// <summary>
		/// Icon anchoring offsets 34 right and 10 up, 20 lower for Location: an icon at (300, 400)
		/// gives (334, 390) for a name and (334, 410) for a location. Without an icon the dialog
		/// centers on the mouse.
		/// </summary>
		public static void ShowRenameDialog(AttachmentIcon icon, Attachment attachment, RenameField field)
		{
			Xwt.Point location;
			if ((icon != null))
			{
				location = App.Ui.GetScreenPosition(icon);
				location.X += 34;
				location.Y -= 10;
				if ((field == RenameField.Location))
				{
					location.Y += 20;
				}
			}
			else
			{
				location = Xwt.Desktop.MouseLocation;
			}
			bool centerOnLocation = icon == null;
			ShowRenameDialog((Xwt.Widget)icon, attachment, field, location, centerOnLocation);
		}
		public static void ShowRenameDialog(Xwt.Widget parent, Attachment attachment, RenameField field, Xwt.Point location, bool centerOnLocation)
		{
			// Filled inside the name callback so its error path resumes exactly the watchers and
			// handles that call released.
			System.Collections.Generic.List<FileWatcher> pausedWatchers = null;
			System.Collections.Generic.List<OpenFileHandle> closedHandles = null;
			InlineEditDialog dialog;
			// Stays -1 when no match is found, then becomes the full length so all the text is
			// preselected.
			int selectionLength = -1;
			if ((field == RenameField.Name))
			{
				dialog = new InlineEditDialog(parent, delegate(string newName)
				{
					if (newName != attachment.Name)
					{
						WelreLio.Common.Results.AttachmentResult result;
						if ((attachment.Type != AttachmentType.WebLink))
						{
							// Names that change under sanitizing are rejected with a message
							// before any file is touched; web links skip this check.
							string sanitizedName = FileNames.Sanitize(newName, false, true);
							if ((newName != sanitizedName))
							{
								App.Messages.ShowMessage(Localizer.Translate(Unscramble("", "DæØAC*T"), 0, false), Localizer.Translate(Unscramble("\u009A\u0084\u0098\u0092³l}uplLXJ\u0014\u0014&<7;\u0001(\u001A\u0018òæíáùÑÙæÙÍ¨¤º¼", ""), 1, false));
								return;
							}
						}
						pausedWatchers = FileWatcher.PauseWatchersFor(attachment.FullPath);
						closedHandles = OpenFileHandle.CloseHandlesFor(attachment.FullPath);
						if ((AttachmentAction.AttachmentService != null))
						{
							result = AttachmentAction.AttachmentService.RenameAttachment(attachment.Id, newName);
						}
						else
						{
							result = ((WelreLio.Model.BrainModel)BrainAction.Brain).RenameAttachment(newName, attachment.Id);
						}
						// On errors only the first is shown, then watchers resume and handles
						// reopen on attachment.FullPath; on success neither happens here.
						if (((WelreLio.Common.Results.Result<WelreLio.Common.Results.AttachmentResult>)result).HasErrors())
						{
							App.Messages.ShowMessage(Localizer.Translate(Unscramble("", "\u000BÁ¸\u000Fm\u0011O\rpNSNÂ±"), 0, false), ((WelreLio.Common.Results.Result<WelreLio.Common.Results.AttachmentResult>)result).Errors[0]);
							foreach (FileWatcher watcher in pausedWatchers)
							{
								watcher.ResumeWatching(attachment.FullPath);
							}
							foreach (OpenFileHandle handle in closedHandles)
							{
								handle.Reopen(attachment.FullPath);
							}
						}
					}
					return;
				}, attachment.Name, null, 150);
				// For the four file types the selection ends at the last match of an unscrambled
				// search string, preselecting only the text before it.
				if (((attachment.Type == AttachmentType.ExternalFile) || (attachment.Type == AttachmentType.InternalFile) || (attachment.Type == AttachmentType.LinkedFile) || (attachment.Type == AttachmentType.ImportedFile)))
				{
					selectionLength = attachment.Name.LastIndexOf(Unscramble("Ö", "Ç¬¾Åi\u009BMéz\u0012"));
				}
				if ((selectionLength == -1))
				{
					selectionLength = attachment.Name.Length;
				}
			}
			else
			{
				dialog = new InlineEditDialog(parent, delegate(string newLocation)
				{
					if (newLocation != attachment.Location)
					{
						if ((AttachmentAction.AttachmentService != null))
						{
							AttachmentAction.AttachmentService.SetAttachmentLocation(attachment.Id, attachment.Type, newLocation);
							return;
						}
						((WelreLio.Model.BrainModel)BrainAction.Brain).ChangeAttachmentLocation(newLocation, attachment.Type, attachment.Id);
					}
					return;
				}, attachment.Location, null, 1024);
				selectionLength = attachment.Location.Length;
			}
			// A 200 by 40 dialog centered on (500, 300) lands at (400, 280).
			if ((centerOnLocation))
			{
				location.X -= ((Xwt.WindowFrame)dialog).Width / 2;
				location.Y -= ((Xwt.WindowFrame)dialog).Height / 2;
			}
			((Xwt.WindowFrame)dialog).Location = location;
			dialog.KeepOnScreen(((Xwt.WindowFrame)MainWindow.Frame).Screen);
			((Xwt.WindowFrame)dialog).Show();
			// Selection is set after Show.
			dialog.SelectText(0, selectionLength);
		}
		/// <summary>
		/// Char i is XORed with (seed + 7i) mod 255, where the seed is the sum of the key's first
		/// four chars; applying it twice returns the input.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
		public enum RenameField : int
		{
			Name = 0,
			Location = 1,
		}
	}
}
