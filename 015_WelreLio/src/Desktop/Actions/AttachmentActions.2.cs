/*
 * Defines notebook attachment commands: previewing files, opening a link built from each item's
 * download id, pasting clipboard content as new attachments, and driving the active PDF viewer.
 * Each class overrides availability checks and ExecuteInternal from its base; the attachment
 * classes read the selected items from _manager. Paste availability, title and behaviour all come
 * from one static method that inspects the clipboard and returns a title plus an optional handler.
 * The PDF actions share a base that finds the viewer through the current node's first active form
 * and refreshes that form's PDF toolbar after every action.
 */
using System;
using System.Collections.Concurrent;
using Ionic.Zip;
using Newtonsoft.Json;
using WelreLio.Controls;
using WelreLio.Core.RemoteClient;
using WelreLio.Data;
using WelreLio.Desktop;
using WelreLio.Desktop.Extend;
using WelreLio.Infrastructure;
using WelreLio.Infrastructure.Drawing;
using WelreLio.Infrastructure.ImageConverter;
using WelreLio.Infrastructure.ImageConverter.Configuration;
using WelreLio.Infrastructure.ImageConverter.EditableImage;
using WelreLio.Infrastructure.ImageConverter.Helpers;
using WelreLio.Infrastructure.ImageConverter.Pdf;
using WelreLio.Infrastructure.SkiaSharp;
using WelreLio.Logic.Extensions.Common;
using WelreLio.Logic.Extensions.Helpers;
using WelreLio.Logic.Text;
using WelreLio.Logic.WebKit;
using WelreLio.Resources;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Actions
{
	/// <summary>
	/// Preview the attachment.
	/// </summary>
	[AttachmentAction("Attachment.PreviewAttachment")]
	public class PreviewAttachment : AttachmentActionBase
	{
		public override bool SupportDropFromExplorer(NotebookNodeModel nodeModel)
		{
			// Available only for a list item in the user's own notebook, and only when exactly one
			// attachment is selected.
			return IsMyNotebookListItem && _manager.Count == 1;
		}

		public override bool SupportDrag(NotebookNodeModel nodeModel)
		{
			return !NonShareableCondition || OnlineListCondition;
		}

		protected override void ExecuteInternal(NotebookNodeModel nodeModel)
		{
			// Previews every selected attachment in turn, by its local file path, through the
			// current node.
			foreach (var actionParam in _manager)
			{
				NotebookActionBase.CurrentNode.PreviewLocalFile(actionParam.AttachmentFilePath);
			}
		}
	}

	/// <summary>
	/// Open the Wayback version of the URL attachment.
	/// </summary>
	[AttachmentAction("Attachment.OpenWaybackAttachment")]
	public class OpenWaybackAttachment : AttachmentActionBase
	{
		/// <summary>
		/// Decoded once, when the type is initialised, and used as the prefix that ExecuteInternal
		/// puts before each item's download id.
		/// </summary>
		private static readonly string _supportsWaybackMachineStringf = _supportsWaybackMachineString("8#*\u0015\u001FIU®ÿêô³ÅÙÑÑ©±«û³\u0091\u008DÞ\u008Fee!?3", "EÒUâKílÃ¡\u000E\u0094b©");
		public override bool SupportDrag(NotebookNodeModel nodeModel)
		{
			// Returns true as soon as any selected attachment is a URL attachment, and false for
			// an empty selection.
			foreach (var actionParam in _manager)
			{
				if (actionParam.AttachmentType == CmetaAttachment.AttachmentType.Url)
				{
					return true;
				}
			}
			return false;
		}

		public override bool SupportDropFromExplorer(NotebookNodeModel nodeModel)
		{
			return IsMyNotebookListItem && _manager.Count == 1;
		}

		protected override void ExecuteInternal(NotebookNodeModel nodeModel)
		{
			// Opens one link per selected item, whatever its attachment type.
			foreach (var actionParam in _manager)
			{
				DesktopHelper.OpenLink(_supportsWaybackMachineStringf + actionParam.DownloadId, true);
			}
		}
		/// <summary>
		/// Adds the first four characters of the key, so the key needs at least four characters,
		/// then XORs each character with (that sum + 7 × index) % 255; for a sum of 250, index 1
		/// uses 257 % 255 = 2.
		/// </summary>
		private static string _supportsWaybackMachineString(string bh, string al)
		{
			char f = (char)(al[0] + al[1] + al[2] + al[3]);
			char[] ff = bh.ToCharArray();
			for (int i = 0; i < ff.Length; i++)
			{
				ff[i] = (char)(ff[i] ^ (f + (i * 7)) % 255);
			}
			return new string(ff);
		}
	}

	/// <summary>
	/// Paste the attachment.
	/// </summary>
	[AttachmentAction("Attachment.PasteAttachment")]
	public class PasteAttachment : NotebookActionBase
	{
		public override bool SupportDropFromExplorer(NotebookNodeModel nodeModel)
		{
			// Offers the command only when building the paste actions yields a handler, meaning
			// the clipboard holds something that can be pasted here.
			if (IsNotebookListItem && NotebookListCondition && NonReadOnlyCondition)
			{
				string _1;
				EventHandler _2;
				GeneratePasteActions(CurrentNode, AppearanceModel, null, out _1, out _2);
				return _2 != null;
			}
			return false;
		}

		public override string GetName(NotebookNodeModel nodeModel)
		{
			string _1;
			EventHandler _2;
			// Rebuilds the paste actions on each call, so the menu label follows the current
			// clipboard contents.
			GeneratePasteActions(CurrentNode, AppearanceModel, null, out _1, out _2);
			return _1;
		}

		protected override void ExecuteInternal(NotebookNodeModel nodeModel)
		{
			string _1;
			EventHandler _2;
			GeneratePasteActions(CurrentNode, AppearanceModel, null, out _1, out _2);
			// Regenerates the handler at run time rather than reusing one, so it acts on the
			// clipboard as it is now.
			_2(this, EventArgs.Empty);
		}

		/// <summary>
		/// Sets title to a default localized text and handler to null, then checks in priority
		/// order: attachments copied inside the app, an image, a URI (file list first, otherwise a
		/// URL), and finally plain text that looks like a URL. Handler stays null when the context
		/// refuses new attachments or nothing matches. Each handler runs beforeAction first, and
		/// performs the created operation only when KeepAttachmentAfterPasted is on.
		/// </summary>
		public static void GeneratePasteActions(NotebookNode nodeModel, CmetaAttachment.IAttachmentSource appearanceModel, Action beforeAction, out string title, out EventHandler handler)
		{
			title = Localization.GetText(DecodeString("6\u0013íþôöëðÄÑÌì\u0088´³ðµ\u008D\u0080\u008EgHdc\u007FFD^_/<", "âC\u000F@äÙ±Uó«]"), 0, false);
			handler = null;
			NotebookOperationContext context = nodeModel.NotebookOperationContext;
			string resolvedUrl = null;
			if (context.CanAddAttachment(appearanceModel.NotebookId, appearanceModel.Id))
			{
				if (ThisApp.ClipboardManager.ContainsAttachments)
				{
					title = MenuName.Attachment_PasteFromClipboard;
					// Creates one paste operation per copied attachment, then calls CompletePaste
					// once after the loop.
					handler = (_1, _2) =>
					{
						if (beforeAction != null)
						{
							beforeAction();
						}
						foreach (var copiedAttachment in ThisApp.ClipboardManager.GetCopiedAttachments().Attachments)
						{
							var newAttachment = ThisApp.AttachmentManager.CreatePasteOperation(appearanceModel, copiedAttachment);
							if (ThisApp.AppConfiguration.KeepAttachmentAfterPasted)
							{
								nodeModel.PerformNotebookOperation(newAttachment);
							}
						}
						ThisApp.AttachmentManager.CompletePaste();
					};
				}
				else if (Clipboard.ContainsData(TransferDataType.Image))
				{
					title = Localization.GetText(DecodeString("EbzoGGDaW ;}\u001B\u0005\u000CA&\u001C÷ÿ÷ÐÍÆÉÐ", "\u0089*sÞ~ëuF¤~\u0006\u001Dv\\ED"), 0, false);
					handler = (_1, _2) =>
					{
						if (beforeAction != null)
						{
							beforeAction();
						}
						// Writes the clipboard image to a temporary file under a localized name,
						// which is then imported with MoveFile mode.
						var tempFile = FileHelper.SaveImageTemporarily(Clipboard.GetImage(), Localization.GetText(DecodeString("\u0093ª¾\u008F\u0083Ú«bye}{o@U\\'\u00071:;", "\u0004¥DãÏé¼ü"), 0, false), -1);
						var newAttachment = context.CreateAddAttachmentOperation(
							appearanceModel,
							MetadataFactory.CreateMetadata(CmetaAttachment.SourceKind.Image, new string[] { tempFile }),
							AttachmentImportMode.MoveFile,
							false,
							new[] { tempFile });
						if (ThisApp.AppConfiguration.KeepAttachmentAfterPasted)
						{
							nodeModel.PerformNotebookOperation(newAttachment);
						}
					};
				}
				else if (Clipboard.ContainsData(TransferDataType.Uri))
				{
					// The files are read here, when the handler is built, so the handler imports
					// this list even if the clipboard changes later.
					var files = ThisApp.ClipboardManager.GetClipboardFiles();
					if (files != null && files.Length > 0)
					{
						// One file uses the single-item label, and two or more use the
						// multiple-item label.
						if (files.Length == 1)
						{
							title = MenuName.Attachment_PasteFromClipboard;
						}
						else
						{
							title = MenuName.Attachment_MultiplePasteFromClipboard;
						}
						handler = (_1, _2) =>
						{
							if (beforeAction != null)
							{
								beforeAction();
							}
							var newAttachment = context.CreateAddAttachmentOperation(
								appearanceModel,
								MetadataFactory.CreateMetadata(CmetaAttachment.SourceKind.Files, files),
								AttachmentImportMode.Default,
								false,
								files);
							if (ThisApp.AppConfiguration.KeepAttachmentAfterPasted)
							{
								nodeModel.PerformNotebookOperation(newAttachment);
							}
						};
					}
					else
					{
						var uri = (Uri)DesktopHelper.GetClipboardData(TransferDataType.Uri);
						// Prefers an absolute URI that is recognised as a URL; failing that, it
						// falls back to clipboard text that is recognised as a URL.
						if (uri != null && uri.IsAbsoluteUri && uri.AbsoluteUri.RecognizedAsUrl(false))
						{
							resolvedUrl = uri.AbsoluteUri;
						}
						else if (Clipboard.ContainsData(TransferDataType.Text) &&
							Clipboard.GetText().RecognizedAsUrl(false))
						{
							resolvedUrl = Clipboard.GetText();
						}
					}
				}
				else if (Clipboard.ContainsData(TransferDataType.Text) &&
					Clipboard.GetText().RecognizedAsUrl(false))
				{
					resolvedUrl = Clipboard.GetText();
				}
			}
			// resolvedUrl is set only inside the CanAddAttachment branch, so this URL handler also
			// depends on that check. It replaces the title with the single-item paste label.
			if (resolvedUrl != null)
			{
				title = MenuName.Attachment_PasteFromClipboard;
				handler = (_1, _2) =>
				{
					if (beforeAction != null)
					{
						beforeAction();
					}
					var newAttachment = context.CreateAddAttachmentOperation(
						appearanceModel,
						MetadataFactory.CreateMetadata(CmetaAttachment.SourceKind.Url, new string[] { resolvedUrl }),
						AttachmentImportMode.Default,
						false,
						new string[] { resolvedUrl });
					if (ThisApp.AppConfiguration.KeepAttachmentAfterPasted)
					{
						nodeModel.PerformNotebookOperation(newAttachment);
					}
				};
			}
		}

		private static string DecodeString(string encoded, string key)
		{
			// Same scheme as in OpenWaybackAttachment: the mask is the sum of the first four key
			// characters plus 7 × index, reduced modulo 255, then XORed with each character.
			char f = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] ff = encoded.ToCharArray();
			for (int i = 0; i < ff.Length; i++)
			{
				ff[i] = (char)(ff[i] ^ (f + (i * 7)) % 255);
			}
			return new string(ff);
		}
	}

	/// <summary>
	/// PDF action operator.
	/// </summary>
	public abstract class PdfActionOperatorBase : AttachmentActionBase
	{

		/// <summary>
		/// Make the action to PDF.
		/// </summary>
		protected abstract void ExecutePdfAction(NotebookNodeModel nodeModel);

		/// <summary>
		/// PDF viewer.
		/// </summary>
		protected IPdfViewer _targetPdfViewer
		{
			get
			{
				// Looked up again on every access, so it follows whichever form is active and is
				// null when there is no current node or active form.
				return NotebookActionBase.CurrentNode?.FirstActiveForm?.PdfViewer;
			}
		}

		/// <summary>
		/// Attachment form.
		/// </summary>
		protected AttachmentForm _firstActiveForm
		{
			get
			{
				return NotebookActionBase.CurrentNode?.FirstActiveForm;
			}
		}

		public override bool SupportDropFromExplorer(NotebookNodeModel nodeModel)
		{
			// Enables every PDF action only while a viewer is reachable.
			return _targetPdfViewer != null;
		}

		protected override void ExecuteInternal(NotebookNodeModel nodeModel)
		{
			ExecutePdfAction(nodeModel);
			// Runs after the derived action, so the toolbar reflects the new zoom or rotation
			// state.
			NotebookActionBase.CurrentNode.FirstActiveForm.UpdatePdfToolbar();
		}
	}

	/// <summary>
	/// Zoom in.
	/// </summary>
	[AttachmentAction("Pdf.ZoomIn")]
	public class PdfZoomInAction : PdfActionOperatorBase
	{
		protected override void ExecutePdfAction(NotebookNodeModel nodeModel)
		{
			_targetPdfViewer.ZoomIn();
			// Stores manual mode and the viewer's resulting ratio, so the configuration holds the
			// zoom the user chose rather than an automatic fit.
			ThisApp.AppConfiguration.ZoomMode = PdfZoomMode.Manual;
			ThisApp.AppConfiguration.ZoomRatio = _targetPdfViewer.ZoomRatio;
		}
	}

	/// <summary>
	/// Zoom out.
	/// </summary>
	[AttachmentAction("Pdf.ZoomOut")]
	public class PdfZoomOutAction : PdfActionOperatorBase
	{
		protected override void ExecutePdfAction(NotebookNodeModel nodeModel)
		{
			_targetPdfViewer.ZoomOut();
			ThisApp.AppConfiguration.ZoomMode = PdfZoomMode.Manual;
			ThisApp.AppConfiguration.ZoomRatio = _targetPdfViewer.ZoomRatio;
		}
	}

	/// <summary>
	/// Set zoom mode to Actual Size.
	/// </summary>
	[AttachmentAction("Pdf.ActualSize")]
	public class PdfActualSizeAction : PdfActionOperatorBase
	{
		protected override void ExecutePdfAction(NotebookNodeModel nodeModel)
		{
			_targetPdfViewer.ActualSize = true;
			ThisApp.AppConfiguration.ZoomMode = PdfZoomMode.Manual;
			// Actual size is recorded as a manual zoom with a ratio of exactly 1.
			ThisApp.AppConfiguration.ZoomRatio = 1f;
		}

		public override bool IsChecked(NotebookNodeModel nodeModel)
		{
			// Checks for null first, so the checked state can be queried even when no viewer is
			// open.
			return _targetPdfViewer != null && _targetPdfViewer.ActualSize;
		}
	}

	/// <summary>
	/// Rotate clockwise.
	/// </summary>
	[AttachmentAction("Pdf.RotateClockwise")]
	public class RotateClockwiseAction : PdfActionOperatorBase
	{
		protected override void ExecutePdfAction(NotebookNodeModel nodeModel)
		{
			// Only the viewer is rotated; unlike the zoom actions, no configuration value is
			// changed.
			_targetPdfViewer.RotateClockwise();
		}
	}

	/// <summary>
	/// Rotate counterclockwise.
	/// </summary>
	[AttachmentAction("Pdf.RotateCounterclockwise")]
	public class RotateCounterclockwiseAction : PdfActionOperatorBase
	{
		protected override void ExecutePdfAction(NotebookNodeModel nodeModel)
		{
			_targetPdfViewer.RotateCounterclockwise();
		}
	}

	/// <summary>
	/// Print.
	/// </summary>
	[AttachmentAction("Pdf.Print")]
	public class PdfPrintAction : PdfActionOperatorBase
	{
		protected override void ExecutePdfAction(NotebookNodeModel nodeModel)
		{
			// Opens the viewer's own print dialog, and the base class refreshes the toolbar
			// afterwards.
			_targetPdfViewer.ShowPrintDialog();
		}
	}
}
