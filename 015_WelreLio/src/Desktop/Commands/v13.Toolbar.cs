/*
 * Defines toolbar-bound commands for a PDF viewer and for attachments. Each command is tagged with
 * a ToolbarOwner key and overrides Execute or ExecutePdf, plus state queries such as IsChecked,
 * IsEnabled and IsVisible. The PDF commands act on the inherited PdfViewer or SearchPanel, and the
 * zoom and thumbnail commands also copy the new state into App.Settings. Rename opens a
 * RenameWindow positioned from the attachment widget, from the thought's place in PlexView, or
 * from the mouse. Its callback routes the change through AttachmentCommand.Handler when one is
 * set, and through the Brain otherwise. Toolbar variants reuse the rename and show-in-folder logic
 * but force visibility and stay out of menus.
 */
using WelreLio.Sys;
using WelreLio;
using WelreLio.Desktop.Commands;
using WelreLio.Core;
using WelreLio.Utilities;
using WelreLio.Desktop.Attachments;
using WelreLio.Desktop.Controls;
using WelreLio.Desktop.Dialogs;
using WelreLio.Desktop.Pdf;
using System;
using System.IO;
using System.Collections.Generic;
using Xwt;
using WelreLio.Desktop.Plex;
using WelreLio.Sys.IO;
using WelreLio.Desktop.Templates;
using WelreLio.Core.Operations;

namespace WelreLio.Desktop.Commands
{
	[ToolbarOwner("Pdf.RotateClockwise")]
	public class RotateClockwiseCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			PdfViewer.RotateClockwise();
		}
	}

	[ToolbarOwner("Pdf.RotateCounterclockwise")]
	public class RotateCounterclockwiseCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			PdfViewer.RotateCounterclockwise();
		}
	}

	[ToolbarOwner("Pdf.Print")]
	public class PrintPdfCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			PdfViewer.Print();
		}
	}

	[ToolbarOwner("Pdf.FitPage")]
	public class FitPageCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			// The viewer flag drives IsChecked and the setting records the mode, so both are
			// written here to keep them in step.
			PdfViewer.FitPage = true;
			App.Settings.PdfZoom = PdfZoomMode.FitPage;
		}

		public override bool IsChecked(CommandContext context)
		{
			// Reports unchecked when no viewer is present instead of throwing.
			return PdfViewer != null && PdfViewer.FitPage;
		}

		/// <summary>
		/// Fit Page is offered only on Windows, because visibility, menu placement and context-menu
		/// placement all follow Platform.IsWindows.
		/// </summary>
		public override bool IsVisible(CommandContext context)
		{
			return global::WelreLio.Core.Platform.IsWindows;
		}

		public override bool ShowInMenu
		{
			get
			{
				return global::WelreLio.Core.Platform.IsWindows;
			}
		}

		public override bool ShowInContextMenu
		{
			get
			{
				return global::WelreLio.Core.Platform.IsWindows;
			}
		}

	}

	[ToolbarOwner("Pdf.FitWidth")]
	public class FitWidthCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			PdfViewer.FitWidth = true;
			App.Settings.PdfZoom = PdfZoomMode.FitWidth;
		}

		public override bool IsChecked(CommandContext context)
		{
			return PdfViewer != null && PdfViewer.FitWidth;
		}

	}

	[ToolbarOwner("Pdf.Thumbnails")]
	public class ThumbnailsCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			// Toggles the flag, then reads it back, so the saved setting matches the value the
			// viewer holds.
			PdfViewer.ShowThumbnails = !PdfViewer.ShowThumbnails;
			App.Settings.PdfShowThumbnails = PdfViewer.ShowThumbnails;
		}

		public override bool IsChecked(CommandContext context)
		{
			return PdfViewer != null && PdfViewer.ShowThumbnails;
		}

	}

	[ToolbarOwner("Pdf.Find")]
	public class FindInPdfCommand : PdfCommand
	{
		protected override void ExecutePdf(CommandContext context)
		{
			// Find toggles the search panel rather than the viewer, and its checked state tracks
			// SearchPanel.IsOpen.
			SearchPanel.IsOpen = !SearchPanel.IsOpen;
		}

		public override bool IsChecked(CommandContext context)
		{
			return SearchPanel != null && SearchPanel.IsOpen;
		}

	}

	/// <summary>
	/// Toolbar copy of the rename command: it inherits enablement and Execute, but it is always
	/// visible and kept out of both menus.
	/// </summary>
	[ToolbarOwner("Attachment.RenameAttachmentToolbar")]
	public class RenameAttachmentToolbarCommand : RenameAttachmentCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return true;
		}

		public override bool ShowInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool ShowInContextMenu
		{
			get
			{
				return false;
			}
		}

	}

	[ToolbarOwner("Attachment.RenameAttachment")]
	public class RenameAttachmentCommand : AttachmentCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			// Rename needs exactly one selected attachment, which is why Execute can read index 0
			// without a check.
			return CanRename && SelectedAttachments.Count == 1;
		}

		protected override void Execute(CommandContext context)
		{
			global::WelreLio.Core.Attachment attachment = SelectedAttachments[0];
			// Anchoring the editor to the attachment's widget is preferred; without one it falls
			// back to the thought's position on the plex canvas, then to the mouse.
			AttachmentWidget attachmentWidget = FindAttachmentWidget(attachment);
			if (attachmentWidget != null)
			{
				ShowRenameEditor(attachmentWidget, attachment, RenameField.Name);
			}
			else
			{
				// With no current workspace or plex view, no editor is shown.
				if (Workspace.Current != null && BrainCommand.PlexView != null)
				{
					Point? thoughtLocation = BrainCommand.PlexView.GetThoughtLocation(attachment.ThoughtId);
					if (thoughtLocation.HasValue)
					{
						// Offsets the editor 10 right and 12 up from the thought, so (200, 100)
						// becomes (210, 88), and the editor is not centred.
						Point editorLocation = new Point(thoughtLocation.Value.X + 10, thoughtLocation.Value.Y - 12);
						ShowRenameEditor(BrainCommand.PlexView.Canvas, attachment, RenameField.Name, editorLocation, false);
					}
					else
					{
						// When the thought cannot be located, the editor opens at the mouse over
						// the main widget and is centred there.
						ShowRenameEditor(BrainCommand.MainWidget, attachment, RenameField.Name, global::Xwt.Desktop.MouseLocation, true);
					}
				}
			}
		}

		/// <summary>
		/// Overload for callers holding a widget: it computes a screen location and then delegates
		/// to the full overload.
		/// </summary>
		public static void ShowRenameEditor(AttachmentWidget attachmentWidget, global::WelreLio.Core.Attachment attachment, RenameField field)
		{
			Point editorLocation;
			if (attachmentWidget != null)
			{
				editorLocation = App.Shell.GetScreenLocation(attachmentWidget);
				// Example: a widget at screen (300, 400) gives (334, 390) for Name, or (334, 410)
				// for Location, which sits 20 lower.
				editorLocation.X += 34;
				editorLocation.Y -= 10;
				if (field == RenameField.Location)
				{
					editorLocation.Y += 20;
				}
			}
			else
			{
				editorLocation = global::Xwt.Desktop.MouseLocation;
			}
			// Only the mouse-based position is centred; a widget-anchored position is applied as
			// is.
			bool center = attachmentWidget == null;
			ShowRenameEditor(attachmentWidget, attachment, field, editorLocation, center);
		}

		public static void ShowRenameEditor(global::Xwt.Widget parent, global::WelreLio.Core.Attachment attachment, RenameField field, global::Xwt.Point editorLocation, bool center)
		{
			// These lists are filled inside the callback. They record which viewers and watchers
			// had the old path open, so those can be pointed back at it if the rename fails.
			global::System.Collections.Generic.List<AttachmentViewer> openViewers = null;
			global::System.Collections.Generic.List<AttachmentWatcher> openWatchers = null;
			RenameWindow editor;
			// End of the initial text selection; -1 stands for "not found yet".
			int selectionEnd = -1;
			if (field == RenameField.Name)
			{
				editor = new RenameWindow(parent, (string newName) =>
				{
					// Submitting unchanged text does nothing.
					if (newName != attachment.Name)
					{
						global::WelreLio.Core.Operations.RenameResult result;
						// URLs skip file-name validation. Any other type must already be a valid
						// file name, or an error is shown and the rename is dropped without
						// calling the Brain.
						if (attachment.Type != global::WelreLio.Core.Attachments.AttachmentType.Url)
						{
							string validName = global::WelreLio.Utilities.FileNames.MakeValidFileName(newName, false, true);
							if (newName != validName)
							{
								App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\\~RL}U6,7%7\u0011\u0015]/ïûîðøçÃÓË¡¤º°®\u0090½\u0090\u008Ann`r", ""), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("£\u008F\u0081\u009DMef|GUGAEm\u001F?+>\0\u00087\u0013ãûñôêÀÞÀí\u00A0º¡¿³\u0083", "Ó½\tMw÷\u0097"), 1, false));
								return;
							}
						}
						// Collected before renaming so that the lists reflect the path as it was.
						openViewers = AttachmentViewer.GetOpenViewers(attachment.FullPath);
						openWatchers = AttachmentWatcher.GetWatchers(attachment.FullPath);
						// An installed Handler takes priority over the Brain. Note that the two
						// calls take their arguments in opposite order.
						if (AttachmentCommand.Handler != null)
						{
							result = AttachmentCommand.Handler.RenameAttachment(attachment.ThoughtId, newName);
						}
						else
						{
							result = BrainCommand.Brain.RenameAttachment(newName, attachment.ThoughtId);
						}
						// On failure only the first error is shown. Each previously open viewer
						// and watcher is then reopened or restarted on the attachment's current
						// FullPath.
						if (result.HasErrors())
						{
							App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false), result.Errors[0]);
							foreach (AttachmentViewer viewer in openViewers)
							{
								viewer.Reopen(attachment.FullPath);
							}
							foreach (AttachmentWatcher watcher in openWatchers)
							{
								watcher.Restart(attachment.FullPath);
							}
						}
					}
				}, attachment.Name, null, 150);
				// For file and document types, the selection ends at the last occurrence of a
				// fixed separator string in the name. If that string is absent, or for other
				// types, the whole name is selected.
				if (attachment.Type == global::WelreLio.Core.Attachments.AttachmentType.ExternalFile || attachment.Type == global::WelreLio.Core.Attachments.AttachmentType.InternalFile || attachment.Type == global::WelreLio.Core.Attachments.AttachmentType.ExternalDocument || attachment.Type == global::WelreLio.Core.Attachments.AttachmentType.InternalDocument)
				{
					selectionEnd = attachment.Name.LastIndexOf(Unscramble("\u009E", "PRÊC\u001Bo\u009B\u0002/Ü«´\u008D"));
				}
				if (selectionEnd == -1)
				{
					selectionEnd = attachment.Name.Length;
				}
			}
			else
			{
				// Location editing compares against, and starts from, attachment.Location, and it
				// selects that whole text.
				editor = new RenameWindow(parent, (string newLocation) =>
				{
					if (newLocation != attachment.Location)
					{
						if (AttachmentCommand.Handler != null)
						{
							// The return keeps the Brain call from also running when a Handler
							// exists; this path checks no result.
							AttachmentCommand.Handler.ChangeAttachmentLocation(attachment.ThoughtId, attachment.Type, newLocation);
							return;
						}
						BrainCommand.Brain.ChangeAttachmentLocation(newLocation, attachment.Type, attachment.ThoughtId);
					}
				}, attachment.Location, null, 1024);
				selectionEnd = attachment.Location.Length;
			}
			// Centring shifts by half the editor size: a 300x40 editor at mouse (500, 500) moves
			// to (350, 480).
			if (center)
			{
				editorLocation.X -= editor.Width / 2;
				editorLocation.Y -= editor.Height / 2;
			}
			editor.Location = editorLocation;
			// The editor is clamped to the main window's screen, and SelectText runs only after
			// Show.
			editor.KeepOnScreen(Workspace.MainWindow.Screen);
			editor.Show();
			editor.SelectText(0, selectionEnd);
		}

		/// <summary>
		/// Sums the first four key characters into a seed. It then XORs each data character with
		/// (seed + 7 × position) mod 255 and returns a string of the same length.
		/// </summary>
		private static string Unscramble(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so for seed 100 at i = 2 the mask is (100 + 14) % 255 =
				// 114.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		/// <summary>
		/// Chooses which attachment property the editor changes; in the widget overload, Location
		/// also moves the editor 20 pixels lower.
		/// </summary>
		public enum RenameField
		{
			Name,
			Location
		}
	}
	/// <summary>
	/// Toolbar copy of ShowInFolderCommand: it is always visible, hidden from both menus, and
	/// otherwise inherits its behaviour.
	/// </summary>
	[ToolbarOwner("Attachment.ShowInFolderToolbar")]
	public class ShowInFolderToolbarCommand : ShowInFolderCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return true;
		}

		public override bool ShowInMenu
		{
			get
			{
				return false;
			}
		}

		public override bool ShowInContextMenu
		{
			get
			{
				return false;
			}
		}
	}

	[ToolbarOwner("Attachment.ShowInFolder")]
	public class ShowInFolderCommand : AttachmentCommand
	{
		/// <summary>
		/// Enabled only with a file attachment and exactly one selection, so Execute can read index
		/// 0.
		/// </summary>
		public override bool IsEnabled(CommandContext context)
		{
			return HasFileAttachment && SelectedAttachments.Count == 1;
		}

		public override bool IsVisible(CommandContext context)
		{
			return HasFileAttachment;
		}

		/// <summary>
		/// Menu text wraps ItemName between two fixed parts, using a separate pair of parts on Mac.
		/// </summary>
		public override string MenuText
		{
			get
			{
				if (global::WelreLio.Core.Platform.IsMac)
				{
					return Unscramble("4\u0011èáòôÅ\u0086", "¼F9f\002") + ItemName + Unscramble("'2çî", "Ì\u00AD7Æ8\u0010J;A");
				}
				return Unscramble("", "\u0091Ze|U¦\u007F") + ItemName + Unscramble("ÞÃ", "Ø9æß5Fùê");
			}
		}

		protected override void Execute(CommandContext context)
		{
			global::WelreLio.Core.Attachment attachment = SelectedAttachments[0];
			// Both file and directory paths are accepted. If neither exists, an error dialog
			// appears instead of the shell call.
			if (global::System.IO.File.Exists(attachment.FullPath) || global::System.IO.Directory.Exists(attachment.FullPath))
			{
				App.Shell.ShowInFolder(attachment.FullPath);
				return;
			}
			App.Dialogs.ShowError(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u0007îeò:\u0088íõú"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("|]L5,3>L(\u0004\u0003\u001FæäþÿÏÜ\u0081õÜª¥½\u00AD¯\u0097\u008B\u009B±mxapN@h\\P&", "Ï7¯zÞ2ï¥"), 1, false));
		}

		/// <summary>
		/// Same character transform as in RenameAttachmentCommand; each command class keeps its own
		/// private copy.
		/// </summary>
		private static string Unscramble(string data, string key)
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
	[ToolbarOwner("Attachment.TemplateInfo")]
	public class TemplateInfoCommand : BrainCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			return App.TemplatesEnabled;
		}

		protected override void Execute(CommandContext context)
		{
			string confirmButton = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "ä\u000F6£\u0086Ý4@wh¼"), 0, false);
			string cancelButton = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("7\t÷þþö±èÂ", ".à±´"), 0, false);
			// Ask returns the label of the pressed button, so a match with confirmButton means the
			// user confirmed. Any other result does nothing.
			if (App.Dialogs.Ask(global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("SxpQI]N\u0017!*!s%\u000F\u0016WÔâãåðÂÞÔËù©¡°¾\u0090\u00A0\u009E\u0091\u0091Rd`wG", " ð\u008AtÑ\tþF\u000Bµ«"), 0, false), global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("²êÇñÙ|¡ÜããÂêb¶ëàð", "=\u00086U\u0084¹Í2\tt÷"), 0, false), new string[]
			{
				confirmButton,
				cancelButton
			}) == confirmButton)
			{
				string templatesFolder = App.Paths.GetTemplatesFolder();
				// CreateDirectory does nothing when the folder already exists, so the launcher
				// receives an existing path.
				global::System.IO.Directory.CreateDirectory(templatesFolder);
				ShellLauncher.Open(templatesFolder);
			}
		}

		private static string Unscramble(string data, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = data.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}

		private static readonly global::WelreLio.Utilities.Logging.ILogger Logger = global::WelreLio.Utilities.Logging.LogManager.GetLogger(Unscramble("LwCoFZ+'~\u0013;\u0016\u0007\u0007\u0015ñ¦ÌùðÉÊÜÝ³é\u009A°±\u0093\u0086\u0090\u008CeN`ss`E\\U^()", "¨ê¹ÊQÚ"));
	}
	
	[ToolbarOwner("Brain.AddNotesBOM")]
	public class AddNotesBomCommand : WritableBrainCommand
	{
		protected override void Execute(CommandContext context)
		{
			// Uses the current Brain and active thought. IsEnabled ensures a thought exists and
			// the brain is writable before this runs.
			new NotesBomWriter(BrainCommand.Brain).AddBom(BrainCommand.ActiveThought);
		}

		public override bool IsEnabled(CommandContext context)
		{
			return BrainCommand.HasActiveThought && IsBrainWritable;
		}

	}
}
