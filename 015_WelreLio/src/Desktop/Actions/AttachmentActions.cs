/*
 * These actions attach files, folders, URLs and newly created files to the active thought.
 * AddAttachmentAction hands the choice to the attachment panel's add menu, and the two BrainBox
 * actions open a BrainBoxWindow at the pointer. LinkToFile, LinkToFolder, LinkToUrl and
 * AddMarkdownFile share the AttachmentAction base. Each of them resolves attachment types with
 * LocalBrain.ResolveAttachmentTypes and calls LocalBrain.AddAttachments with the same path list.
 * When the SelectNewAttachments preference is set, it then selects the returned ChangeSet in
 * AttachmentView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Core.Operations;
using WelreLio.Data;
using WelreLio.Sys;
using WelreLio.Sys.Logging;

namespace WelreLio.Desktop.Actions
{
	public abstract class AttachmentAction : ThoughtAction
	{
		/// <summary>
		/// This shared logger is also used by the LinkToUrlAction popup callback to record rejected
		/// input.
		/// </summary>
		protected static readonly ILogger Log = LogManager.GetLogger(DecodeString("Cv@nA[(&a\u00128\u0017\0\u0006\u0016ð©ÍúñÎËßÜÌè\u0081½µ\u0089½\u009F²\u0086rhfuCEqCJ$/;7\u0004\u0006\u001B5\u0012éæó÷Ä", "tÏË\u0007\u0084°*÷¹"));

		public override bool CanExecute(ActionContext context)
		{
			return HasActiveThought;
		}

		/// <summary>
		/// This queries the brain on every read. It returns false when there is no active thought
		/// or brain, and also when the query fails, so a failed lookup reads the same as an empty
		/// list. Brain must be a LocalBrain for the cast to succeed.
		/// </summary>
		protected bool HasAttachments
		{
			get
			{
				if (ActiveThought == null || Brain == null)
				{
					return false;
				}
				OperationResult<List<AttachmentInfo>> attachments = ((LocalBrain)Brain).GetAttachments(ActiveThought.Id, ActiveThought.BrainId, false);
				return attachments.Succeeded() && attachments.Item.Count > 0;
			}
		}

		/// <summary>
		/// Email addresses get a first prepend step. If UrlUtils still rejects the string, a second
		/// prefix is prepended. A valid non-email string is returned unchanged. The result can
		/// still be invalid, so callers recheck it.
		/// </summary>
		public static string NormalizeUrl(string url)
		{
			if (UrlUtils.IsEmailAddress(url))
			{
				url = DecodeString("", "") + url;
			}
			if (!UrlUtils.IsValidUrl(url, false))
			{
				url = DecodeString("YLK6w{t", "f&³ð\u0002ÉíÂüª") + url;
			}
			return url;
		}

		/// <summary>
		/// The seed is the sum of the first four key characters, wrapped to a char. Character i is
		/// XORed with (seed + 7*i) % 255, which is always below 255. XOR is its own inverse, so the
		/// routine maps text both ways. For example, a seed of 10 gives masks 10, 17 and 24 for the
		/// first three characters.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}


	[ActionIdentifier("Attachment.AddAttachment")]
	public class AddAttachmentAction : BrainAction
	{
		public override bool CanExecute(ActionContext context)
		{
			return HasActiveThought;
		}
		protected override void Execute(ActionContext context)
		{
			AttachmentPanel panel = Editor.AttachmentPanel;
			panel.ShowAddMenu(panel.AddButton, panel.AddButtonBounds);
		}
	}


	[ActionIdentifier("Attachment.AddFromBrainBox")]
	public class AddFromBrainBoxAction : BrainAction
	{
		/// <summary>
		/// The window is centred on the pointer before KeepOnScreen runs. For example, with the
		/// mouse at (500, 300) and a 400x200 window, it is placed at (300, 200). The last
		/// constructor argument is true here and false in AddFromTemplateAction.
		/// </summary>
		protected override void Execute(ActionContext context)
		{
			BrainBoxWindow window = new BrainBoxWindow(ActiveThought, Brain, AttachmentView, true);
			Xwt.Point mouseLocation = Xwt.Desktop.MouseLocation;
			window.X = mouseLocation.X - window.Width / 2;
			window.Y = mouseLocation.Y - window.Height / 2;
			window.KeepOnScreen(Workspace.MainWindow.Screen);
			window.Show();
		}
	}


	[ActionIdentifier("Attachment.AddFromTemplate")]
	public class AddFromTemplateAction : BrainAction
	{
		/// <summary>
		/// Unlike AddFromBrainBoxAction, this also requires App.AttachmentsEnabled.
		/// </summary>
		public override bool CanExecute(ActionContext context)
		{
			return HasActiveThought && App.AttachmentsEnabled;
		}
		protected override void Execute(ActionContext context)
		{
			BrainBoxWindow window = new BrainBoxWindow(ActiveThought, Brain, AttachmentView, false);
			Xwt.Point mouseLocation = Xwt.Desktop.MouseLocation;
			window.X = mouseLocation.X - window.Width / 2;
			window.Y = mouseLocation.Y - window.Height / 2;
			window.KeepOnScreen(Workspace.MainWindow.Screen);
			window.Show();
		}
	}


	[ActionIdentifier("Attachment.LinkToFile")]
	public class LinkToFileAction : AttachmentAction
	{
		public override bool CanExecute(ActionContext context)
		{
			return HasActiveThought && App.AttachmentsEnabled;
		}
		/// <summary>
		/// Several files can be picked, and all are linked in one AddAttachments call, so a single
		/// ChangeSet covers them. Cancelling the dialog changes nothing.
		/// </summary>
		protected override void Execute(ActionContext context)
		{
			Xwt.OpenFileDialog dialog = new Xwt.OpenFileDialog(Localization.GetText(DecodeString("WtL]UYJ\u0013%6-O)\u000B\u0012SÈâüòôÈèÜÐ¦", ""), 0, false));
			dialog.Multiselect = true;
			IAttachmentSource source = ActiveThought;
			if (dialog.Run())
			{
				// The same file list feeds both type resolution and the paths to add, which keeps
				// the two aligned.
				ChangeSet changes = ((LocalBrain)Brain).AddAttachments(source, LocalBrain.ResolveAttachmentTypes(AttachmentLocation.External, dialog.FileNames), AttachmentAddMode.Link, false, dialog.FileNames);
				if (App.Preferences.SelectNewAttachments)
				{
					AttachmentView.SelectAttachments(changes);
				}
			}
		}

		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}


	[ActionIdentifier("Attachment.LinkToFolder")]
	public class LinkToFolderAction : AttachmentAction
	{
		public override bool CanExecute(ActionContext context)
		{
			return HasActiveThought && App.AttachmentsEnabled;
		}
		protected override void Execute(ActionContext context)
		{
			Xwt.SelectFolderDialog dialog = new Xwt.SelectFolderDialog(Localization.GetText(DecodeString("", ""), 0, false));
			dialog.Multiselect = false;
			IAttachmentSource source = ActiveThought;
			if (dialog.Run())
			{
				// The single chosen folder is wrapped in one-element arrays so it follows the same
				// path as the file case.
				ChangeSet changes = ((LocalBrain)Brain).AddAttachments(source, LocalBrain.ResolveAttachmentTypes(AttachmentLocation.External, new string[] {dialog.Folder}), AttachmentAddMode.Link, false, new string[] {dialog.Folder});
				if (App.Preferences.SelectNewAttachments)
				{
					AttachmentView.SelectAttachments(changes);
				}
			}
		}

		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}


	[ActionIdentifier("Attachment.LinkToUrl")]
	public class LinkToUrlAction : AttachmentAction
	{
		public override bool CanExecute(ActionContext context)
		{
			// && binds tighter than ||. The action is enabled when there is an active thought and
			// attachments are enabled, or whenever HasAttachments is false. That includes the case
			// with no active thought at all.
			return HasActiveThought && App.AttachmentsEnabled || !HasAttachments;
		}
		protected override void Execute(ActionContext context)
		{
			// The thought is captured before the popup opens. The callback falls back to the
			// then-current ActiveThought only when no thought was active at that moment.
			IAttachmentSource source = ActiveThought;
			TextInputPopup popup = new TextInputPopup(Workspace.ActiveBrainView, delegate(string url)
			{
				url = url.Trim();
				if (url.Length != 0)
				{
					url = AttachmentAction.NormalizeUrl(url);
					// Input that is still invalid after normalising is logged and dropped, not
					// added.
					if (!UrlUtils.IsValidUrl(url, false))
					{
						AttachmentAction.Log.Warn(LogFormat.Format(DecodeString("(1rrar\ft\u007f\u007f\u007fªÖÈÅ×·à¾¨ÆÊ´¢£ Á\rð@IÌÀ8\u0005üøÿòëÔïØÈßãÐËïé¿", "\u0016½ü;õ2¡\u0099)Â"), new object[] {url}), 158);
					}
					else
					{
						IAttachmentSource target = (source != null) ? source : ActiveThought;
						ChangeSet changes = ((LocalBrain)Brain).AddAttachments(target, LocalBrain.ResolveAttachmentTypes(AttachmentLocation.External, new string[] {url}), AttachmentAddMode.Link, false, new string[] {url});
						if (App.Preferences.SelectNewAttachments)
						{
							AttachmentView.SelectAttachments(changes);
						}
					}
				}
			}, "", Localization.GetText(DecodeString("Cv@ndl&fei%&0!\u001F#-§´%ö¯1¶!\u001D!#", ""), 0, false), 1024);
			Xwt.Point location = Xwt.Desktop.MouseLocation;
			location.X -= popup.Width / 2;
			location.Y -= popup.Height / 2;
			popup.Location = location;
			popup.Show();
		}

		/// <summary>
		/// This is the same transform as AttachmentAction.DecodeString, which is private and
		/// therefore not reachable from this subclass.
		/// </summary>
		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}


	[ActionIdentifier("Attachment.AddMarkdownFile")]
	public class AddMarkdownFileAction : AttachmentAction
	{
		public override bool CanExecute(ActionContext context)
		{
			return HasActiveThought && App.AttachmentsEnabled;
		}
		protected override void Execute(ActionContext context)
		{
			IAttachmentSource source = ActiveThought;
			TextInputPopup popup = new TextInputPopup(Workspace.ActiveBrainView, delegate(string name)
			{
				// A name that is empty after trimming and sanitising aborts the callback without
				// creating anything.
				name = name.Trim();
				name = FileNameUtils.Sanitize(name, "");
				if (name.Length == 0)
				{
					return;
				}
				// A fresh GUID-named temp folder per call keeps equal names from colliding.
				string folder = Path.Combine(App.Paths.GetTempFolder(), Guid.NewGuid().ToString());
				Directory.CreateDirectory(folder);
				// The suffix is appended after sanitising, so the sanitiser never sees it.
				string fileName = name + DecodeString("\u008AÆÖ", "OE-â?Ó\u0099d¡");
				string filePath = Path.Combine(folder, fileName);
				// File.Create returns an open stream, and it is disposed at once so the file
				// handle is released before the file is added.
				File.Create(filePath).Dispose();
				IAttachmentSource target = (source != null) ? source : ActiveThought;
				// This uses AttachmentLocation.Internal with AttachmentAddMode.Move, whereas the
				// link actions use External with Link.
				ChangeSet changes = ((LocalBrain)Brain).AddAttachments(target, LocalBrain.ResolveAttachmentTypes(AttachmentLocation.Internal, new string[] {filePath}), AttachmentAddMode.Move, false, new string[] {filePath});
				if (App.Preferences.SelectNewAttachments)
				{
					AttachmentView.SelectAttachments(changes);
				}
			}, "", Localization.GetText(DecodeString("ÑöÎÓËÛÈ\u0095£´¯ñ£\u0083\u0080\u009EqGpjtBBCU\u0004 <20\u0004\u0001\u0016*íéìóõËÇÖÜ²", "\u0010C÷úÝ"), 0, false), 145);
			// The popup is centred on the mouse pointer by subtracting half its size.
			Xwt.Point location = Xwt.Desktop.MouseLocation;
			location.X -= popup.Width / 2;
			location.Y -= popup.Height / 2;
			popup.Location = location;
			popup.Show();
		}

		private static string DecodeString(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
}
