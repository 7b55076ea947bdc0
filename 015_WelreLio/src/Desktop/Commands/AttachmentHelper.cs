/*
 * Defines the menu and toolbar commands for the PDF viewer and for thought attachments. The PDF
 * commands change state on the shared ValueViewer, and for zoom and thumbnails they copy the
 * choice into App.PdfViewerSettings. Their Visible overrides report whether that mode is currently
 * on. The rename command finds an anchor widget or a screen point and opens a FrameWithTextBox
 * popup there. On commit it renames through CurrentBrainMap when one exists, or through
 * LeftMenu.PdbFileHelper otherwise. Display strings are built at run time by private Unscramble
 * helpers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using WelreLio.Core;
using WelreLio.Core.Operations;
using WelreLio.Foundation;
using WelreLio.Foundation.Logging;
using Xwt;
namespace WelreLio.Desktop.Commands
{
	/// <summary>
	/// Switches the viewer to actual size, records that as the zoom method and resets the stored
	/// custom zoom level to 1f.
	/// </summary>
	[Command("Pdf.ActualSize")]
	public class PdfActualSizeCommand : PdfViewerCommand
	{
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.IsActualSize = true;
			App.PdfViewerSettings.ZoomMethod = PdfZoomMode.ActualSize;
			App.PdfViewerSettings.CustomZoomLevel = 1f;
		}
		/// <summary>
		/// Visible acts as the checked state here: it is true only while the viewer is in
		/// actual-size mode, and a null viewer gives false rather than throwing.
		/// </summary>
		public override bool Visible(CommandContext context)
		{
			return ValueViewer != null && ValueViewer.IsActualSize;
		}
	}
	[Command("Pdf.RotateClockwise")]
	public class PdfRotateCwCommand : PdfViewerCommand
	{
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.RotateCW(); 
		}
	}
	[Command("Pdf.RotateCounterclockwise")]
	public class PdfRotateCcwCommand : PdfViewerCommand
	{
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.RotateCCW();
		}
	}
	[Command("Pdf.Print")]
	public class PdfPrintCommand : PdfViewerCommand
	{
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.Print();
		}
	}
	/// <summary>
	/// Enabled, Possible and IsVisible all follow LicenseManager.IsFullVersion, while Visible
	/// reports whether auto zoom is on.
	/// </summary>
	[Command("Pdf.FitPage")]
	public class PdfFitPageCommand : PdfViewerCommand
	{
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.AutoZoom = true;
			App.PdfViewerSettings.ZoomMethod = PdfZoomMode.FitPage;
		}
		public override bool Visible(CommandContext context)
		{
			return ValueViewer != null && ValueViewer.AutoZoom;
		}
		public override bool Enabled
		{
			get
			{
				return LicenseManager.IsFullVersion;
			}
		}
		public override bool Possible
		{
			get
			{
				return LicenseManager.IsFullVersion;
			}
		}
		public override bool IsVisible(CommandContext ctx)
		{
			return LicenseManager.IsFullVersion;
		}
	}	
	/// <summary>
	/// Sets the viewer's userFitWidth flag and records PageWidth; unlike actual size, no custom
	/// zoom level is written.
	/// </summary>
	[Command("Pdf.FitWidth")]
	public class PdfFitWidthCommand : PdfViewerCommand
	{
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.userFitWidth = true; 
			App.PdfViewerSettings.ZoomMethod = PdfZoomMode.PageWidth;
		}
		public override bool Visible(CommandContext context)
		{
			return ValueViewer != null && ValueViewer.userFitWidth;
		}
	}	
	[Command("Pdf.Thumbnails")]
	public class PdfShowThumbnailsCommand : PdfViewerCommand
	{
		/// <summary>
		/// Toggles the thumbnails and then writes the viewer's new state into the settings, so the
		/// stored value follows the toggle.
		/// </summary>
		protected override void ExecuteHandler(CommandContext ctx)
		{
			ValueViewer.ThumbnailsVisible = !ValueViewer.ThumbnailsVisible;
			App.PdfViewerSettings.ThumbnailsVisible = ValueViewer.ThumbnailsVisible;
		}
		public override bool Visible(CommandContext context)
		{
			return (ValueViewer != null) && ValueViewer.ThumbnailsVisible;
		}

	}	
	[Command("Pdf.Find")]
	public class PdfFindCommand : PdfViewerCommand
	{
		/// <summary>
		/// Toggles the find form; Visible reports whether it is shown and gives false when the form
		/// is null.
		/// </summary>
		protected override void ExecuteHandler(CommandContext ctx)
		{
			PdfFindForm.FormVisible = !PdfFindForm.FormVisible;
		}
		public override bool Visible(CommandContext context)
		{
			return (PdfFindForm != null) && PdfFindForm.FormVisible;
		}
	}	
	/// <summary>
	/// Toolbar variant of rename: it is always shown but is never enabled or possible, and it
	/// inherits everything else, including ExecuteCore.
	/// </summary>
	[Command("Attachment.RenameAttachmentToolbar")]
	public class AtRenameAttachmentToolbarCommand : AtRenameAttachmentCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return true;
		}
		public override bool Enabled
		{
			get
			{
				return false;
			}
		}
		public override bool Possible
		{
			get
			{
				return false;
			}
		}
	}
	[Command("Attachment.RenameAttachment")]
	public class AtRenameAttachmentCommand : AtCommand
	{
		/// <summary>
		/// Chooses what the popup edits: RenameFromLink edits thought.Name, and
		/// RenameFromAttachment edits thought.FileName and places the popup 20 units lower.
		/// </summary>
		public enum TemplateInfoEnum
		{
			RenameFromLink,
			RenameFromAttachment
		}
		/// <summary>
		/// The menu entry is shown only when renaming is possible and exactly one thought is
		/// linked, which ExecuteCore relies on when it reads index 0.
		/// </summary>
		public override bool IsVisibleOnMenu(CommandContext context)
		{
			return RenamePossible && ThoughtsFromLinks.Count == 1;
		}
		protected override void ExecuteCore(CommandContext ctx)
		{
			Thought thought = ThoughtsFromLinks[0];
			ThoughtAttachment thoughtAttachment = GetThoughtAttachment(thought);
			if (thoughtAttachment != null)
			{
				RenameThoughtAttachment(thoughtAttachment, thought, TemplateInfoEnum.RenameFromLink);
				return;
			}
			// Without an attachment widget, the popup is anchored on the current thought box: at
			// its attachment vector when it has one, else at the mouse. Nothing happens when there
			// is no current window or box UI.
			if (Shell.CurrentWindow != null && LeftMenu.CurrentThoughtBoxUI != null)
			{
				var attachmentVector = LeftMenu.CurrentThoughtBoxUI.GetAttachmentVector(thought.ThoughtID);
				if (attachmentVector != null)
				{
					// Offsets the vector by +10 on X and -12 on Y, and passes deltaYUsed false so
					// the point stays the top-left corner; for example, a vector of (100, 50)
					// gives a corner of (110, 38).
					Point popupCorner = new Point(attachmentVector.Value.X + 10, attachmentVector.Value.Y - 12);
					RenameThoughtAttachment(LeftMenu.CurrentThoughtBoxUI.ThoughtsCache, thought, TemplateInfoEnum.RenameFromLink, popupCorner, false);
					return;
				}
				// The mouse location is passed with deltaYUsed true, so the popup is centred on
				// the cursor.
				RenameThoughtAttachment(LeftMenu.CurrentThoughtBox, thought, TemplateInfoEnum.RenameFromLink, Xwt.Desktop.MouseLocation, true);
			}
		}
		/// <summary>
		/// Derives the corner from the widget's absolute position as X+34 and Y-10, plus 20 more on
		/// Y for RenameFromAttachment. A widget at (200, 100) gives (234, 90), or (234, 110) when
		/// renaming from the attachment. A null widget falls back to the mouse and turns on
		/// centring.
		/// </summary>
		public static void RenameThoughtAttachment(ThoughtAttachment currThoughtAttachment, Thought thought, TemplateInfoEnum templateInfo)
		{
			Point popupCorner;
			if (currThoughtAttachment != null)
			{
				popupCorner = App.UIUtils.GetAbsolutePosition(currThoughtAttachment);
				popupCorner.X += 34;
				popupCorner.Y -= 10;
				if (templateInfo == TemplateInfoEnum.RenameFromAttachment)
				{
					popupCorner.Y += 20;
				}
			}
			else
			{
				popupCorner = Xwt.Desktop.MouseLocation;
			}
			bool deltaYUsed = (currThoughtAttachment == null);
			RenameThoughtAttachment(currThoughtAttachment, thought, templateInfo, popupCorner, deltaYUsed);
		}		
		/// <summary>
		/// Builds the popup, fills it with the current name and wires up the commit callback. The
		/// callback runs only when the user confirms, so suggestedNames and directories are closure
		/// variables that get assigned at that point.
		/// </summary>
		public static void RenameThoughtAttachment(Widget currThoughtAttachment, Thought thought, TemplateInfoEnum templateInfo, Point popupCorner, bool deltaYUsed)
		{
			List<FileState> suggestedNames = null;
			List<FolderState> directories = null;
			int selectionStart = -1;
			FrameWithTextBox newAttInputTB;
			if (templateInfo == TemplateInfoEnum.RenameFromLink)
			{
				newAttInputTB = new FrameWithTextBox(currThoughtAttachment, newAtt =>
					{
						// An unchanged name does nothing.
						if (newAtt == thought.Name)
							return;
						OperationResult result;
						// For thoughts that are not templates, the text is rejected when
						// GetVisibleNameWithoutExtension would change it; a message is shown and
						// nothing is renamed.
						if (thought.SourceType != WelreLio.Core.DataExchange.ThoughtSourceType.Template)
						{
							string name = OrphanHelper.GetVisibleNameWithoutExtension(newAtt, false, true);
							if (newAtt != name)
							{
								App.Dialogs.ShowMessage(StringDependentResources.GetString(Unscramble("\u0019\u0005\u001F\u00130îóëòîÊÞÈ\u0096ê¨¾µ½\u0087ª\u0098\u0096\u008Cgn`~PZgVL+%==", "ÃZ\u0087·Vs"), 0, false), StringDependentResources.GetString(Unscramble("ÇëåùÖÈÙÑÜ°\u00A0¤®ð°\u0082\u0080\u009BdlS\u007F\u007FWMPN$:<\u0001<\u0016\u0005\u001B\u0017ç", "¢ý_\u0083\"\u0003"), 1, false));
								return;
							}
						}	
						// Snapshots the file and folder states under LocalPath before renaming, so
						// they can be reverted if the rename reports errors.
						suggestedNames = FileState.Capture(thought.LocalPath);
						directories = FolderState.Capture(thought.LocalPath);
						if (CurrentBrainMap != null)
							result = CurrentBrainMap.RenameThought(thought.ThoughtID, newAtt);
						else
							result = LeftMenu.PdbFileHelper.CreateNewTA(newAtt, thought.ThoughtID);
						// Only the first error is shown; then every captured file state and folder
						// state is reverted against LocalPath.
						if (result.HasErrors())
						{
							App.Dialogs.ShowMessage(StringDependentResources.Instance.Multiple_att, result.Errors[0]);
							foreach (var item in suggestedNames)
								item.Revert(thought.LocalPath);
							foreach (var item in directories)
								item.Revert(thought.LocalPath);
						}						
					},
					thought.Name, null, 150);
				// For these source types, the selection ends at the last index of an
				// Unscramble-produced string; if that string is not found, or for any other type,
				// the whole name is selected.
				if (thought.SourceType == WelreLio.Core.DataExchange.ThoughtSourceType.ProjectDocs
					|| thought.SourceType == WelreLio.Core.DataExchange.ThoughtSourceType.Brain
					|| thought.SourceType == WelreLio.Core.DataExchange.ThoughtSourceType.AD
					|| thought.SourceType == WelreLio.Core.DataExchange.ThoughtSourceType.Allocation)
				{
					selectionStart = thought.Name.LastIndexOf(Unscramble("\u008F", "z4t~¼"));
				}
				if (selectionStart == -1)
					selectionStart = thought.Name.Length;
			}
			else
			{
				newAttInputTB = new FrameWithTextBox(currThoughtAttachment, newAtt =>
				{
					if (newAtt != thought.FileName)
					{
						if (CurrentBrainMap != null)
						{	
							CurrentBrainMap.RenameAttachment(thought.ThoughtID, thought.SourceType, newAtt);
						}
						else
							LeftMenu.PdbFileHelper.RenameAttachment(newAtt, thought.SourceType, thought.ThoughtID);
					}
				},
				thought.FileName, null, 1024);
				// Selects the whole file name.
				selectionStart = thought.FileName.Length;
			}
			// Centres the popup on popupCorner by subtracting half its width and height; for
			// example, a 200x40 popup at (300, 300) moves to (200, 280).
			if (deltaYUsed)
			{
				popupCorner.X -= (newAttInputTB.Width / 2);
				popupCorner.Y -= (newAttInputTB.Height / 2);
			}
			// The location is set before UpdateLocation reads the main window's screen, and the
			// selection from 0 to selectionStart is applied after Show.
			newAttInputTB.Location = popupCorner;
			newAttInputTB.UpdateLocation(Shell.MainWindow.Screen);
			newAttInputTB.Show();
			newAttInputTB.SetTBSelection(0, selectionStart);
		}
		/// <summary>
		/// The seed is the sum of the first four key characters, and any later key characters are
		/// ignored. Character i is XORed with (seed + 7i) % 255, because % binds tighter than ^.
		/// For example, key "ABCD" gives seed 266 and masks 11, 18, 25 and so on. A key shorter
		/// than four characters throws IndexOutOfRangeException.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
	/// <summary>
	/// Toolbar variant of show-in-folder: it is always shown but is never enabled or possible.
	/// </summary>
	[Command("Attachment.ShowInFolderToolbar")]
	public class AttachmentShowInFolderToolbarCommand : OpenAttachmentInFolderCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return true;
		}
		public override bool Enabled
		{
			get
			{
				return false;
			}
		}
		public override bool Possible
		{
			get
			{
				return false;
			}
		}
	}
	[Command("Attachment.ShowInFolder")]
	public class OpenAttachmentInFolderCommand : AtCommand
	{
		/// <summary>
		/// The menu entry needs menu_present and exactly one linked thought, since ExecuteCore
		/// reads index 0.
		/// </summary>
		public override bool IsVisibleOnMenu(CommandContext context)
		{
			return menu_present && ThoughtsFromLinks.Count == 1;
		}
		public override bool IsVisible(CommandContext context)
		{
			return menu_present;
		}
		/// <summary>
		/// The label depends on LicenseManager.MacOsX64. When it is set, the label is Reveal,
		/// SpotName and an unscrambled suffix. Otherwise it is an unscrambled prefix, SpotName and
		/// In_Folder.
		/// </summary>
		public override string PossibleText
		{
			get
			{
				if (LicenseManager.MacOsX64)
					return UiStrings.Instance.Reveal + " " + SpotName + Unscramble("<'\u0010\u001B", "}l7B");
				return Unscramble("ñÖ\u00ADª¯»¸Í", "\u000E\u008A\u000E\u000C2³0\u00A0Z8_á{") + SpotName + " " + UiStrings.Instance.In_Folder;
			}
		}
		protected override void ExecuteCore(CommandContext ctx)
		{
			Thought thought = ThoughtsFromLinks[0];
			// Reveals the path only when it is an existing file or directory; otherwise a message
			// is shown instead.
			if (System.IO.File.Exists(thought.LocalPath) || System.IO.Directory.Exists(thought.LocalPath))
				App.UIUtils.ShowAttachmentInFolder(thought.LocalPath);
			else
			{
				App.Dialogs.ShowMessage(StringDependentResources.GetString(Unscramble("s ? ;\u0006\rA7\tðêññÍÂÀÁ\u0092\u0085£½½\u0091\u0089\u0099²\u0094vdu", "!é7û\u008AI\u00A0TúN»"), 0, false), StringDependentResources.GetString(Unscramble("v':#69\0B2\u000EõéìþðÁÅÆ\u0097\u0083¦\u00A0»³\u0097¥\u0081\u009DnJgfoJDV~V*(", "yîáð\u000C"), 1, false));
			}
		}
		/// <summary>
		/// Uses the same masking scheme as AtRenameAttachmentCommand.Unscramble.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
	}
	/// <summary>
	/// Asks the user to choose between two labels, and opens the templates folder only when
	/// NewTemplateLibShortName is the answer.
	/// </summary>
	[Command("Attachment.TemplateInfo")]
	public class TemplateInfoCommand : LeftMenu
	{
		public override bool IsVisibleOnMenu(CommandContext context)
		{
			return App.IsGraphFormat;
		}
		protected override void ExecuteCore(CommandContext ctx)
		{
			string digitsInFileName = StringDependentResources.Instance.NewTemplateLibShortName;
			string templatesFolder = StringDependentResources.Instance.TemplatesFolder;
			if (App.Dialogs.Ask(StringDependentResources.GetString(Unscramble("8íçäòðÑúÚß¶æ\u008E²¹Ê¿\u0097\u0094qdnbxWm]U$\"<\u001C2\u0005\u0005%\u0011\u000Bêè", "\u0006Ú\u00A0ù\u0011»"), 0, false), StringDependentResources.GetString(Unscramble("pU/<*8)2\u0002\u0017\u000E®Æêñ²÷ÏÜÈÓ§¹±¨¤\u0086\u009C\u0093\u009BtDz}M", "úè\u0001N\u0086ù^ù"), 0, false), new string[] { digitsInFileName, templatesFolder }) == digitsInFileName)
			{
				// CreateDirectory does nothing when the folder already exists, so Open always
				// receives an existing folder.
				string projectOfTemplateInstallPath = App.Paths.GetTemplatesFolder();
				Directory.CreateDirectory(projectOfTemplateInstallPath);
				FolderHelper.Open(projectOfTemplateInstallPath);
			}
		}
		/// <summary>
		/// Uses the same masking scheme as the other Unscramble helpers.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			return new string(chars);
		}
		private static readonly ILogger Logger = LogManager.GetLogger(StringDependentResources.Instance.EntryPoint);
	}
}
