/*
 * Moves or copies file attachments of the selected items between brain storage and outside
 * folders, and reports the result. A single item is handled at once: internal or note-internal
 * files go out to a folder the user picks, and external ones are brought in. Open documents and
 * nodes for its thought are refreshed afterwards. A multi-selection is allowed only when every
 * item is internal or every item is external, and it runs as a background batch with a busy
 * indicator and a progress notification. Each subclass sets Transfer in its constructor, before
 * Key or Execute can read it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Client;
using WelreLio.Core;
using WelreLio.Sys;

namespace WelreLio.Desktop.Commands
{
	public abstract class FileInOutBrainCommand : SelectionCommand
	{
		/// <summary>
		/// Chooses move or copy. It supplies the Key suffix, is passed to every AttachmentManager
		/// transfer, and selects the verb text in RunBatch.
		/// </summary>
		protected Attachments.TransferAction Transfer;

		/// <summary>
		/// Note attachments count with their file kind. On an empty selection both checks return
		/// true, but they are only consulted when more than one item is selected.
		/// </summary>
		bool AllExternal { get { return SelectedItems.All(item => item.Attachment.Type == Attachments.AttachmentType.ExternalFile || item.Attachment.Type == Attachments.AttachmentType.NoteExternalFile); } }
		bool AllInternal { get { return SelectedItems.All(item => item.Attachment.Type == Attachments.AttachmentType.InternalFile || item.Attachment.Type == Attachments.AttachmentType.NoteInternalFile); } }

		/// <summary>
		/// A multi-selection is visible exactly when it is enabled. A single selection also needs
		/// SupportsSingleItem, and zero items is never visible.
		/// </summary>
		public override bool IsVisible(CommandContext context) { if (SelectedItems.Count > 1) { return IsEnabled(context); } return IsApplicable && SupportsSingleItem && SelectedItems.Count == 1; }
		/// <summary>
		/// A mixed internal/external multi-selection, or one with a PendingOperation, stays
		/// disabled.
		/// </summary>
		public override bool IsEnabled(CommandContext context) { if (SelectedItems.Count > 1) { return PendingOperation == null && (AllExternal || AllInternal); } return IsApplicable; }

		/// <summary>
		/// The group key stays the base key whatever the selection, so the key variants below share
		/// one group.
		/// </summary>
		public override string GroupKey { get { return base.Key; } }

		public override string Key
		{
			get
			{
				if (SelectedItems.Count == 0)
					return base.Key;
				// The key is a fixed prefix plus the Transfer name, followed by a suffix that
				// depends on the selection kind.
				var action = DecodeString("Bgb{|JO\u001Cx43/64\u000E\u000F\u001F\u000CQ", "") + Transfer.ToString();
				if (SelectedItems.Count > 1)
				{
					if (AllExternal)
						return action + DecodeString(":\u0015\u001B\u001BæøúõÏáÁÂÒ\u0086¹³°\u008E", "pÒn·ß_\u00A0ë");
					if (AllInternal)
						return action + DecodeString("\u00058\u0008\u000E\u0011\réèàÚé×å×úÍ§¤º", "\u0001[\u0081xù");
					// A mixed multi-selection has no key and throws here; IsEnabled keeps such a
					// selection disabled.
					throw new Exception(DecodeString("¯llhg{FXV^a);\"<\u0007\u0003\u001F\u001Cîó®áåÓÏ", "Û>Q\u008F{"));
				}
				var _item = SelectedItems[0];
				if (_item.Type == Attachments.AttachmentType.InternalFile)
					return action + ":f";
				if (_item.Type == Attachments.AttachmentType.ExternalFile)
					return action + DecodeString("¾ikk\\rWEsJ^/#", "\tÄÎ\\¨5");
				if (_item.Type == Attachments.AttachmentType.NoteInternalFile)
					return action + DecodeString("\u00146\u000C\u0003\u000B\u00073öþÞþÝÔÌÝÕ", "\u0088W\u0099Ø×K");
				if (_item.Type == Attachments.AttachmentType.NoteExternalFile)
					return action + DecodeString("µ\u0095nmueWKX\\x3)&8", "`\u0016Á»Ci\u0080");
				// Any single-item type other than the four file kinds throws.
				throw new Exception(DecodeString("±\u0085\u0097\u0081qmlbx@\u000BSM4&-=1\u0006\u0004\u0005X\u000Bÿýñ", "ìÒq³f\"X "));
			}
		}

		protected override void Execute(CommandContext context)
		{
			List<ThoughtDocument> _documents;
			List<ThoughtNode> _nodes;
			if (SelectedItems.Count > 1)
			{
				var _folder = "";
				if (AllInternal)
				{
					_folder = ChooseFolder();
					// Cancelling the dialog gives null and aborts before any transfer starts.
					if (_folder == null)
						return;
					foreach (var _item in SelectedItems)
					{
						_documents = ThoughtDocument.FindOpen(_item.ThoughtId);
						_nodes = ThoughtNode.FindAll(_item.ThoughtId);
					}

				}
				RunBatch(_folder);
			}
			else
			{
				var _id = SelectedItems[0].Attachment;
				var _result = default(Results.Result<string>);
				if (_id.Type == Attachments.AttachmentType.InternalFile || _id.Type == Attachments.AttachmentType.NoteInternalFile)
				{
					var _directory = ChooseFolder();
					if (_directory == null)
						return;
					// Open documents and nodes are collected before the transfer so they can be
					// refreshed once it succeeds.
					_documents = ThoughtDocument.FindOpen(SelectedItems[0].ThoughtId);
					_nodes = ThoughtNode.FindAll(SelectedItems[0].ThoughtId);
					// The target is the chosen folder joined with the attachment's Location, for
					// example "C:\Out" plus "a.pdf" gives "C:\Out\a.pdf".
					var _target = System.IO.Path.Combine(_directory, _id.Location);
					_result = AttachmentManager.Instance.TransferOut(_id, _target, Transfer);
				}
				else
				{
					_documents = ThoughtDocument.FindOpen(SelectedItems[0].ThoughtId);
					_nodes = ThoughtNode.FindAll(SelectedItems[0].ThoughtId);
					_result = AttachmentManager.Instance.TransferIn(_id, Transfer);
				}
				// Views are refreshed only on success. A failed transfer leaves them as they were.
				if (((Results.IOutcome<Results.Result<string>>)_result).Succeeded())
				{
					foreach (var _doc in _documents)
						_doc.Refresh(SelectedItems[0].ThoughtId);
					foreach (var _node in _nodes)
						_node.Refresh(SelectedItems[0].ThoughtId);
				}
			}
		}

		void RunBatch(string folder)
		{
			var _outcome = default(Results.Result<string>);
			var _done = 0;
			var _total = SelectedItems.Count;
			// ToList builds a fresh list, so the background task works on the attachments selected
			// when the batch started.
			var _attachments = SelectedItems.Select(item => item.Attachment).ToList();
			// Task.Run returns at once, so Execute finishes while the batch is still running.
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
			{
				var _verb = Transfer == Attachments.TransferAction.CopyFileInOutBrain ?	Localization.GetText(DecodeString("", ""), 0, false) :	Localization.GetText(DecodeString("\u008E¸¹³\u0089\u008AÚ¶l|tWmeBDB\u0004 <2-,\u0002\u0007\u0015Ãúîÿó\u008AæÝÏ¥£", "ïtsò\u009CqA"), 0, false);
				var _busyId = default(Guid);
				_busyId = App.BusyIndicator.Begin(string.Format(Localization.GetText(DecodeString("YMJ^V'i\u0003:*\u0006%\u0003;\u0010öôÒòÎÌÃþÐ±£\u0091¨\u0080\u0081\u0081Ø\u00ADwcthD[\\", "\u0087ç\t¤??éËàÏ"), 0, false), _done, _total, _verb));
				var _notifications = App.Notifications;
				var _notification = ProgressNotification.Create(string.Format(Localization.GetText(DecodeString("DnoysD\u0004|WI#\u0002&\u0018\r\u0019\t1\u0017ééàÓÏÜÀôÏ¥¢¼÷°\u0095\u0081\u0092\u008Eaxa", ">3µØ{\u0010»"), 0, false), _done, _total, _verb), ((BrainBoundService)AttachmentManager.Instance).ContextId, ((BrainBoundService)AttachmentManager.Instance).Brain.Id, ProgressNotification.Display.Running, NotificationPriority.Normal);
				_notifications.Show(_notification);
				if (!string.IsNullOrEmpty(folder))
					_outcome = AttachmentManager.Instance.TransferAllOut(_attachments, folder, Transfer, (int count) => {
						_done = count;
						_notification.Percent = (int)((float)_done / (float)_total * 100);
						_notification.Text = string.Format(Localization.GetText(DecodeString("0\u0012ãåÿð°èÃÅß\u008Eº\u008C¹\u00AD\u009D\u00AD\u009B\u0095d{FxiKi@X))`\u0005.\u000C\r\u0003\u001D\u000Cõ", "\u008A#oWèþÌöA³m\u009D"), 0, false), _done, _total, _verb);
						_notifications.Show(_notification);
					});
				else
					_outcome = AttachmentManager.Instance.TransferAllIn(_attachments, Transfer, (int count) => {
						_done = count;
						_notification.Percent = (int)((float)_done / (float)_total * 100);
						_notification.Text = string.Format(Localization.GetText(DecodeString("]IFBZ[m\u0007>.:)\u001F7\u0014òðÖþòÀßúÔµ§\u008D¤¼\u008D\u0085Ü©sghdxWX", ""), 0, false), _done, _total, _verb);
						_notifications.Show(_notification);
					});
				// When the batch returns, the same notification is switched to Finished and shown
				// again.
				_notification.DisplayMode = ProgressNotification.Display.Finished;
				_notifications.Show(_notification);
				var _message = "";
				// _done holds the last count the callback reported. If the callback never runs,
				// all _total items are counted as remaining.
				var _remaining = _total - _done;
				// A partial batch shows an error with the done and remaining counts. A complete
				// one shows a separate persistent notification.
				if (_remaining > 0)
				{
					_message = string.Format(Localization.GetText(DecodeString("\r962\n\u000B]7îþêÙïçÄÂÀ\u0086®¢°¯ª\u0084\u0085\u0097Buo|r\rbTY[#?", "ù¡¾î\u0008"), 0, false), _done, _verb) + DecodeString("ÿ", "À@\u0019Å\u0005") + string.Format(Localization.GetText(DecodeString("", "pBÙfÀô"), 0, false), _remaining, _verb);
					_notifications.ShowError(Localization.GetText(DecodeString("", "ãÎ\u0016\u0007Â") + Transfer.ToString() + DecodeString("", "Ñ£^\u0008³\u0012"), 0, false), _message);
				}
				else
				{
					_message = string.Format(Localization.GetText(DecodeString("", ""), 0, false), _done, _verb);
					_notifications.Show(ProgressNotification.Create(_message, ((BrainBoundService)AttachmentManager.Instance).ContextId, ((BrainBoundService)AttachmentManager.Instance).Brain.Id, ProgressNotification.Display.Persistent, NotificationPriority.Normal));
				}
				// The busy indicator started at the top of the task is closed here.
				App.BusyIndicator.End(_busyId);
			}));
		}

		/// <summary>
		/// The seed is the sum of the key's first four characters, so the key needs at least four.
		/// Each character is XORed with (seed + index*7) % 255; for example, seed 100 at index 2
		/// uses 114. Applying it twice with the same key returns the input.
		/// </summary>
		static string DecodeString(string text, string key) { char _seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] _chars = text.ToCharArray(); for (int _index = 0; _index < _chars.Length; _index++) _chars[_index] = (char)(_chars[_index] ^ ((_seed + _index * 7) % 255)); return new string(_chars); }

		string ChooseFolder()
		{
			var _dialog = new Xwt.SelectFolderDialog(Localization.GetText(DecodeString("", "øê\u000BÞÓ[\u008F%\u001D¡") + Title, 0, false));
			// When the saved folder is blank or no longer exists, the dialog starts on the Desktop
			// instead.
			if (string.IsNullOrWhiteSpace(App.Settings.LastAttachmentFolder) || !System.IO.Directory.Exists(App.Settings.LastAttachmentFolder))
				App.Settings.LastAttachmentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			_dialog.CurrentFolder = App.Settings.LastAttachmentFolder;
			_dialog.Multiselect = false;
			_dialog.CanCreateFolders = true;
			// The saved folder changes only when the dialog is confirmed. Cancelling returns null.
			if (_dialog.Run())
			{
				App.Settings.LastAttachmentFolder = _dialog.Folder;
				return _dialog.Folder;
			}
			return null;
		}
	}

	[CLIOption("Attachment.MoveFileInOutBrain")]
	public class MoveFileInOutBrainCommand : FileInOutBrainCommand
	{
		/// <summary>
		/// Differs from the copy variant only in the Transfer value it sets.
		/// </summary>
		public MoveFileInOutBrainCommand() { Transfer = Attachments.TransferAction.MoveFileInOutBrain; }
	}

	[CLIOption("Attachment.CopyFileInOutBrain")]
	public class CopyFileInOutBrainCommand : FileInOutBrainCommand
	{
		public CopyFileInOutBrainCommand() { Transfer = Attachments.TransferAction.CopyFileInOutBrain; }
	}
}
