/*
 * Implements the paste command for attachments. It decides when paste is enabled, builds the menu
 * label from what the clipboard holds, and on activation pastes into the active attachment source.
 * Clipboard content is checked in a fixed order: internal attachment metadata under the
 * attachments data type first, then system clipboard text. When neither applies and the main
 * window is active, SmarterPaste may turn link text into a message; otherwise the paste goes to
 * the system clipboard's serialized paste action. Internal pastes are added to the active brain,
 * and when the result requires a copy, a copy operation runs and its updated metadata is written
 * back.
 */
using WelreLio;
using WelreLio.Core.Common.Resources;
using WelreLio.Core.DataExchange.Converters;
using Ixlerio;
using System.Text;
using WelreLio.Commands;
using WelreLio.Clipboard;
using WelreLio.Common.Resources;
using WelreLio.Common.Serialization;
using WelreLio.Core;
using Xwt;
using System.Collections.Generic;
using System;
using System.Linq;

namespace WelreLio.Desktop.Commands
{
	[Command("Edit.Paste")]
	public class PasteAttachmentsCommand : AbstractCommand
	{
		/// <summary>
		/// True only when the main window exists and is visible; OnActivate uses it to decide
		/// whether clipboard content is pasted as attachments.
		/// </summary>
		private bool BrainWindowExists
			=> MainWindow != null && MainWindow.Visible;

		/// <summary>
		/// Tests only that the main window is the active window; no view focus is checked.
		/// </summary>
		private bool ThoughtAttachmentViewHasFocus
			=> MainWindow != null && MainWindow.IsActive;

		/// <summary>
		/// A focused floating brain or a focused attachment list in the active document makes the
		/// result just CanPaste. Otherwise it is enabled when the main window is absent, inactive
		/// or CanPaste holds, and no floating thought is visible. For example, an inactive main
		/// window with no floating thought gives true whatever CanPaste is.
		/// </summary>
		public override bool UpdateCanExtecute(ICommandContainer context)
		{
			if ((Settings.ActiveFloatingBrain != null && Settings.ActiveFloatingBrain.HasFocus)
			    || (MainWindow != null && MainWindow.ActiveDocument != null &&
			        MainWindow.ActiveDocument.Attachments.HasFocus))
			{
				return CanPaste;
			}

			return (MainWindow == null || !MainWindow.IsActive || CanPaste)
			       && (FloatingThought == null || !FloatingThought.Visible);
		}

		/// <summary>
		/// XORs each character with (noise + 7·i) % 255, where noise is the sum of the key's first
		/// four characters. For example, if those sum to 300, the mask at i = 2 is (300 + 14) % 255
		/// = 59. Applying it twice with the same key restores the input.
		/// </summary>
		private static string Encode(string value, string key)
		{
			var noise = (char)(key[0] + key[1] + key[2] + key[3]);
			var characters = value.ToCharArray();
			for (var i = 0; i < characters.Length; i++)
			{
				characters[i] = (char)(characters[i] ^ ((noise + i * 7) % 255));
			}

			return new string(characters);
		}

		/// <summary>
		/// True only when the data type is present, its bytes are non-null and they deserialize to
		/// at least one attachment.
		/// </summary>
		protected bool IsClipboardTextContainingAttachmentInformation()
		{
			if (!Xwt.Clipboard.ContainsData(Shell.AttachmentsDataType))
			{
				return false;
			}

			var bytes = (byte[])ClipboardHelper.GetData(Shell.AttachmentsDataType);
			if (bytes == null)
			{
				return false;
			}

			return AttachmentClipboardMetadata.Deserialize(bytes).Attachments.Count() > 0;
		}

		/// <summary>
		/// Tests only for text. OnActivate reads the file list separately from the clipboard
		/// processor.
		/// </summary>
		protected bool IsClipboardTextContainingNativeInformation()
		{
			return Shell.SystemClipboard.ContainsText;
		}

		/// <summary>
		/// Internal attachment metadata takes precedence over system clipboard text. With neither,
		/// or when this window should not process, the base name is used.
		/// </summary>
		public override string Name(ICommandContainer context)
		{
			if (CurrentWindowShouldProcess)
			{
				if (IsClipboardTextContainingAttachmentInformation())
				{
					return GetNameSingleFromInternalClipboard();
				}

				if (IsClipboardTextContainingNativeInformation())
				{
					return GetNameSingleFromSystemClipboard();
				}
			}

			return base.Name(context);
		}

		/// <summary>
		/// One attachment gives a pluralized label, a space and the attachment's name. Several give
		/// a label with the count substituted. Zero attachments logs a warning and falls through to
		/// the base name.
		/// </summary>
		public override string GetName(ICommandContainer context)
		{
			if (CurrentWindowShouldProcess)
			{
				if (IsClipboardTextContainingAttachmentInformation())
				{
					var atmsMetadata = AttachmentClipboardMetadata.Deserialize(
						(byte[])ClipboardHelper.GetData(Shell.AttachmentsDataType));
					var count = atmsMetadata.Attachments.Count();
					if (count == 1)
					{
						return
							Strings.Get(PluralizeKey(1, Encode("ýª¡¾»\u008F\u008CÁ³\u0099lx=J@[[Si,$'>\u0008\u0013", "¹_äÀôÊ(")), 1, false)
							+ " "
							+ atmsMetadata.Attachments.First().Name
						;
					}

					if (count > 1)
					{
						return Strings.Get(PluralizeKey(count, Encode("¸lg|yqB\u0003q_+=~\u0007?\u0016\u0018\u0016.éçúñõÐ", ":\u007FVë\u008Eo%é")), 1,
							new[] { $"{count}" });
					}

					_logger.Warn(LogMessage.Format(Encode("¤\u009F\u0091sj|oaEYG\\*-!>#\u001D\u0001\u0012\u0011á«ñöÎÓÏÜÒ°êáø«\u008E\u0082\u0081\u009Ck~b6", "")));
				}
				else if (IsClipboardTextContainingNativeInformation())
				{
					// Single-file and multi-file text use different resource keys. Neither takes a
					// count argument.
					if (Shell.SystemClipboard.GetProcessor().Files.Count == 1)
					{
						return Strings.Get(Encode("", "A$ý\u0091ÏX\u0085P"), 1, false);
					}

					return Strings.Get(Encode("<\u001D\u0011ó£ÄúÑÝÕúË©¸ºª\u008D\u008D®\u0082\u0089do{wDF[E", "C£\u007F\u000BóD¨Óh©"), 1, false);
				}
			}

			return base.GetName(context);
		}

		/// <summary>
		/// Returns true when it handled the paste by showing a message, or when the selection
		/// manager supports serialized strings. False makes OnActivate fall back to
		/// SerializePasteAction.
		/// </summary>
		private bool SmarterPaste()
		{
			// Filled through the ref parameter of TryDecodeThoughtGuid.
			var tht = Guid.Empty;
			var brainWindow = MainWindow;
			bool handled;
			if (IsClipboardTextContainingAttachmentInformation())
			{
				var atms = AttachmentClipboardMetadata.Deserialize(
					(byte[])ClipboardHelper.GetData(Shell.AttachmentsDataType));
				// Lists attachments in ThtIds order and skips ids with no matching attachment.
				// Display names are used when the attachment list has focus, and plain names
				// below.
				if (brainWindow.ThoughtSelectionManager.Attachments.List.HasFocus)
				{
					var text = new StringBuilder();
					foreach (var thtId in atms.ThtIds)
					{
						var a = atms.Attachments.FirstOrDefault(_ => _.Id == thtId);
						if (a != null)
						{
							text.Append(brainWindow.ThoughtSelectionManager.GetDisplayName(a) + Encode("ì", "AxÓYa\u00AD±"));
						}
					}

					brainWindow.ThoughtSelectionManager.Attachments.ShowMessage(text.ToString(), out handled, false);
					return true;
				}

				var text2 = new StringBuilder();
				foreach (var thtId in atms.ThtIds)
				{
					var thtToTest = atms.Attachments.FirstOrDefault(_ => _.Id == thtId);
					if (thtToTest != null)
					{
						text2.Append(thtToTest.Name + Encode("*", "²Ëø¨{sO:³x¶Â\u009E"));
					}
				}

				brainWindow.ThoughtSelectionManager.Attachments.ShowMessage(text2.ToString(), out handled, false);
				return true;
			}

			string content = null;
			// A failed read is logged and leaves content null, which is then handled like empty
			// text.
			try
			{
				content = Xwt.Clipboard.GetText();
			}
			catch (Exception e)
			{
				_logger.Error(LogMessage.Format(Encode("FfgyyG\nEW\u001F4( )\u000B\u000C\u0006\u0012^æàúêÃÇÎÄÙä¿·¡\u0094ÉÎ°\u0084gnbmIH@\u000F\u001C", "") + $"{e}"));
			}

			if (string.IsNullOrWhiteSpace(content))
			{
				if (brainWindow.ThoughtSelectionManager.IsSerializedStringSupported())
				{
					return true;
				}
				return false;
			}

			// Link text is resolved to a thought name when possible. Otherwise the link's last
			// path segment is used.
			if (content.StartsWith(ThoughtsProtocolHelper.extension))
			{
				var brainId = Guid.Empty;
				var test = ThoughtsProtocolHelper.TryDecodeThoughtGuid(content, ref brainId, ref tht);
				if (test == ThoughtProtocolGuidDecodeResult.Thought)
				{
					// A link into the active brain is looked up there directly. A lookup failure
					// falls to the path-segment fallback below.
					if (ActiveBrain != null && ActiveBrain.Id == brainId)
					{
						var loafResp = ActiveBrain.GetThought(tht);
						if (loafResp.IsSuccessful())
						{
							var thoughText = loafResp.Thought.Name;
							brainWindow.ThoughtSelectionManager.Attachments.ShowMessage(
								Encode("ä", "") +
								Formatting.ReducedDisplayString(thoughText, true) + Encode("¡,", "X4\u0003mï") +
								content + Encode("°ª", "*\u009A2¢àS7\u00812Ki«K"),
								out handled, false);
							return true;
						}
					}
					else
					{
						// Searches from the active brain id, then from every loaded pinned local
						// brain other than the active one. The first successful lookup wins.
						List<Guid> idsToBeLoaded = new List<Guid>() {Shell.ActiveBrainId};
						idsToBeLoaded.AddRange(Shell.Brains.PinnedLocalBrains.Where(_ => _.Id != Shell.ActiveBrainId && _.IsLoaded)
							.Select(_ => _.Id));
						foreach (var idToBeLoaded in idsToBeLoaded)
						{
							var brainLoaded = Shell.Brains.FindBrains(idToBeLoaded, true, true, false)
								.SingleOrDefault(_ => _.Id == brainId);
							if (brainLoaded == null)
							{
								continue;
							}

							var loafResp = brainLoaded.Thoughts.GetLoadedThought(brainId, tht);
							if (loafResp.IsSuccessful())
							{
								var thoughText = loafResp.Thought.Name;
								brainWindow.ThoughtSelectionManager.Attachments.ShowMessage(
									Encode("R", "1Ø´JÕdò\u0098") +
									Formatting.ReducedDisplayString(thoughText, true) + Encode("\u0006J", "öÅ\u0089\u0015W¾ìcHÛÜF") +
									content + Encode("sk", ""),
									out handled, false);
								return true;
							}
						}
					}
				}
				else if (test == ThoughtProtocolGuidDecodeResult.Brain)
				{
					var loafResp = ActiveBrain.GetThought(tht);
					if (loafResp.IsSuccessful())
					{
						var thoughText = loafResp.Thought.Name;
						brainWindow.ThoughtSelectionManager.Attachments.ShowMessage(
							Encode("q", "O\u0005Ë\n") +
							Formatting.ReducedDisplayString(thoughText, true) + Encode("dh", "\u001B\u008D\u0092ýó") +
							content + Encode("°ª", "=ü)6"),
							out handled, false);
						return true;
					}
				}

				// Split always yields at least one element, so every link not resolved above ends
				// here. For example, "a/b/c" is shown with the name "c".
				var segments = content.Split('/');
				if (segments.Length > 0)
				{
					string name = segments[segments.Length - 1];
					string msg = Encode("Ñ", "¤\r¶\"1ësi\u0084H") +
					             Formatting.ReducedDisplayString(name, true)
					             + Encode("ú\u0086", "¡n&q:\u0014ìÒ?")
					             + content + Encode("úÐ", "u5¾j\\\u000F*ÒeHÍ£");

					brainWindow.ThoughtSelectionManager.Attachments.ShowMessage(msg, out handled, false);
					return true;
				}
			}
			else if (brainWindow.ThoughtSelectionManager.IsSerializedStringSupported())
			{
				return true;
			}

			return false;
		}

		protected override void OnActivate(ICommandContainer context)
		{
			// Attachment pasting requires a visible main window. Internal metadata is checked
			// before system clipboard files.
			if (BrainWindowExists)
			{
				if (IsClipboardTextContainingAttachmentInformation())
				{
					PasteAttachmentToActive(ActiveAttachmentSource);
					return;
				}

				if (IsClipboardTextContainingNativeInformation())
				{
					// Each file is imported into the active source. Content is cleared once, after
					// the whole loop.
					foreach (var atmProcessor in Shell.SystemClipboard.GetProcessor().Files)
					{
						Shell.AttachmentImporter.Import(ActiveAttachmentSource, atmProcessor);
					}

					Shell.AttachmentImporter.ClearContent();

					return;
				}
			}

			// The && short-circuits, so SmarterPaste runs only when the main window is active.
			if (ThoughtAttachmentViewHasFocus && SmarterPaste())
			{
				return;
			}

			Shell.SystemClipboard.SerializePasteAction();
		}


		/// <summary>
		/// Returns an empty string after logging when the bytes are missing, the metadata is null
		/// or no attachments are present. Otherwise it gives a single label plus name, or a label
		/// with the count.
		/// </summary>
		public static string GetNameSingleFromInternalClipboard()
		{
			var bytes = (byte[])ClipboardHelper.GetData(Shell.AttachmentsDataType);
			if (bytes == null)
			{
				_logger.Warn(LogMessage.Format(Encode("ÿÚÖµ\u00A0¦¡\u009F\u008F\u0083\u0081\u009Aof|q^VDUTZf.;5\u0016\u0008\u0019\u0019\r¥¼³îÉÇÚÑÕ°¸ü", "Ä\u008A\u00A0»\u008C")));
				return "";
			}

			var atmMetadata = AttachmentClipboardMetadata.Deserialize(bytes);
			if (atmMetadata == null)
			{
				_logger.Warn(LogMessage.Format(Encode("h+%$?7\u0012.\u0018\u0012òëÿöìÁîÆÔ¥¤ªö¾\u008B\u0085\u0086\u0098hf|6-\u0004_ZV5 &!/M", "Ö\u0085÷ç\u0018")));
				return "";
			}

			var count = atmMetadata.Attachments.Count();
			if (count == 1)
			{
				return Strings.Get(Encode("¨\u009D\u0094liar3aO[Mn\u0017/&(\u0006>\u0019\u0017\náåà", "¼Ç&AL$8\u0087æ"), 0, false)
				       + Encode("h", "Ã¨\u0013È3-\r®\u0010èî\u0012¶Ò\\")
				       + atmMetadata.Attachments.First().Name;
			}

			if (count > 1)
			{
				return Strings.Get(Encode("ñÖ\u00ADª¯»¸Í¯\u0095\u0091t)^toWOePP3*</=9\u001C\u0002\u000Cäà", ""), new[] { $"{count}" });
			}

			_logger.Warn(LogMessage.Format(Strings.PasteAttachmentCommand_GetNameSingle_NP));
			return "";
		}


		/// <summary>
		/// Any count other than one, including zero, uses the count-formatted label.
		/// </summary>
		public static string GetNameSingleFromSystemClipboard()
		{
			var count = Shell.SystemClipboard.GetProcessor().Files.Count;
			if (count == 1)
			{
				return
				Strings.Get(Encode("\u0098¹\u008D\u009Fß¨atzp]W^P[W+(:/", ""), 0, false);
			}
			return Strings.Get(Encode("VGGE\u0019n$?'?,\u001D\u0003\u0002\u0014ôç÷ØÔÓÏÖÔ®¯¿¬¬", ""), new[] { $"{count}" });
		}


		/// <summary>
		/// Returns the first attachment and sets description from the metadata. On every failure
		/// path, description stays null and a warning is logged.
		/// </summary>
		public static IAttachmentMetadata GetNativeClipboardFileMetadata(out string description)
		{
			description = null;
			var bytes = (byte[])ClipboardHelper.GetData(Shell.AttachmentsDataType);
			if (bytes == null)
			{
				_logger.Warn(LogMessage.Format(Encode("$\u001F\u0011ðëûîâÄÆÆß«ª\u00A0½¢\u0092\u0080\u0091\u0090a+qvNSO\\R0jax+\u000E\u0002\u0001\u001Cêýã¹", "q¹Ëyï\u009B\u00AD»£G")));
				return null;
			}

			var atmMetadata = AttachmentClipboardMetadata.Deserialize(bytes);
			if (atmMetadata == null)
			{
				_logger.Warn(LogMessage.Format(Encode("", "R\u0011(`\u009DI±Ú1")));
				return null;
			}

			if (atmMetadata.Attachments.Count() >= 1)
			{
				description = atmMetadata.Description;
				return atmMetadata.Attachments.First();
			}

			_logger.Warn(LogMessage.Format(Encode("é¬¤§¾\u0088\u0093\u00AD\u0099\u0095ti}xRCl@R'&4x<\t\u0003\0\u001Aëçã·®\u0085ØÛÕ´¯§¢®Ê", "¸K \u0099f¢\u009ErV")));
			return null;
		}

		/// <summary>
		/// Does nothing when the clipboard holds no attachment bytes.
		/// </summary>
		public static void PasteAttachmentToActive(IAttachmentSource source)
		{
			var bytes = (byte[])ClipboardHelper.GetData(Shell.AttachmentsDataType);
			if (bytes == null)
			{
				return;
			}

			PasteAttachmentToActive(source, bytes, false);
		}

		/// <summary>
		/// Steps run in order: editing permission, deserialization, origin brain check, add, then
		/// an optional copy. Each failure ends the paste; only the permission check and the two
		/// failed brain calls show an error.
		/// </summary>
		public static void PasteAttachmentToActive(IAttachmentSource source, byte[] metadataToPaste,
			bool copyProgressUIUpdatePolicy = false)
		{
			if (!Shell.IsEditingAllowed)
			{
				Shell.MessageService.ShowError(
					Strings.Get(Encode("tK%\"\u000B15\u0017\u0003\u001E\u0016QÓýóéÃÍÕãÑ\u0095¾¼", "6Àú@\u009E¼à\u0084"), 0, false),
					Strings.Get(Encode("&\u0015\u000B\u00109çãåñðÈ\u0083÷Ô²°\u0091¹ºµ\u008D\u0080\u008Eg]xxkBDGI\u0008&\u001F$2", ""), 0, false));
				return;
			}

			AttachmentClipboardMetadata dataToProcess = AttachmentClipboardMetadata.Deserialize(metadataToPaste);

			if (dataToProcess == null)
			{
				return;
			}

			// Metadata from a brain must come from a loaded pinned local brain. Otherwise the
			// paste is dropped silently; NoBrainId skips this check.
			if (dataToProcess.Origin.BrainId != PinnedBrain.NoBrainId &&
			    !Shell.Brains.PinnedLocalBrains.Any(_ => _.Id == dataToProcess.Origin.BrainId && _.IsLoaded))
			{
				return;
			}

			// copyProgressUIUpdatePolicy is passed through unchanged. Only the first error is
			// shown on failure.
			var resp = ActiveBrain.AddAttachments(source.Id, dataToProcess, false, copyProgressUIUpdatePolicy);
			if (resp.HasFailed())
			{
				Shell.MessageService.ShowError(
					Strings.Get(Encode("¦\u0097\u008Arihs3aO[Mn\u0017/&(\u0006>\u0019\u0017\náåà", ""), 0, false),
					resp.Errors[0]);
				return;
			}

			// The copy reports through CopyProgress. Its updated metadata is written against the
			// metadata's ThoughtId, not the source id.
			if (resp.Item.RequiresCopy)
			{
				var command = new AttachmentCopyOperation(resp.Item);
				command.Execute(CopyProgress);
				if (command.UpdatedMetadata != null)
				{
					var res = ActiveBrain.UpdateAttachments(dataToProcess.ThoughtId, command.UpdatedMetadata, false);
					if (res.HasFailed())
					{
						Shell.MessageService.ShowError(
							Strings.Get(Encode("", "\u0086°9×?PxÊúQ6×"), 0, false),
							res.Errors[0]);
						return;
					}
				}
			}
		}

		public override bool IsCheckable => false;

		/// <summary>
		/// A single static logger shared by the instance members and the static helpers.
		/// </summary>
		private static readonly ILogger _logger = LogProvider.GetLogger(nameof(PasteAttachmentsCommand));
	}
}
