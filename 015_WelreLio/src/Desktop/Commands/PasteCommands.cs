/*
 * Builds the paste commands by reading the clipboard and turning its contents into a labelled
 * paste action. GetDataForPaste checks the clipboard in a fixed order: the app's own element data,
 * the single-brain data format, an image, a URI (file paths first, then an absolute URI or text),
 * and finally plain text. It returns a DataForPaste that holds a localized label and a delegate,
 * or null if pasting is blocked, nothing usable is found, or an exception occurs. Every command
 * query re-reads the clipboard through GetDataForPaste, so labels, visibility and execution all
 * reflect the current contents. PasteOnPlexCommand runs the action in Default mode,
 * PasteOnItemCommand runs it in Child mode, and PasteDisabledCommand shows a disabled entry when
 * there is nothing to paste.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.Data;
using WelreLio.Data.Elements;
using WelreLio.Logic.Actions.Commands;
using Xwt;

namespace WelreLio.Desktop.Commands
{
	/// <summary>
	/// Pairs the menu label with the work that performs the paste, so a command can show the label
	/// and run the matching action later.
	/// </summary>
	public class DataForPaste
	{
		public string ActionLabel { get; private set; }
		public Action<EnumToCallWith> ActionToExecute { get; private set; }

		/// <summary>
		/// In the shown code only the single-brain data branch sets this to true, and
		/// PasteOnItemCommand hides itself when it is set.
		/// </summary>
		public bool CanAlwaysExecute { get; private set; }

		public DataForPaste (string _actionLabel, Action <EnumToCallWith> _actionToExecute, bool _p_canAlwaysExecute = false)
		{
			ActionLabel = _actionLabel;
			ActionToExecute = _actionToExecute;
			CanAlwaysExecute = _p_canAlwaysExecute;
		}

		/// <summary>
		/// Selects how the action places the pasted content: Default adds it on its own, and Child
		/// works relative to the element passed to GetDataForPaste.
		/// </summary>
		public enum EnumToCallWith : int
		{
			Default = 0,
			Child = 1,
		}
	}

	public abstract class PasteCommandBase : CommandBase
	{
		/// <summary>
		/// The logger name comes from Unscramble when the type is initialized.
		/// </summary>
		private static readonly ILogger _logger = LogFactory.GetLogger(Unscramble("6]Ó³ÝÍÂÛ", ""));

		public static DataForPaste GetDataForPaste (IAttachmentSource elementToPasteOn)
		{
			// Emitter is copied into a local so that the delegates built below keep using this
			// instance when they run later.
			ElementEmitter emitter = Emitter;

			// A null result here makes every command treat the clipboard as empty.
			if (!CanPaste)
			{
				return null;
			}

			// Set only by the URI and text branches, then used by the shared text fallback after
			// the if-chain, so a URI with no file paths ends up as a text paste.
			string clipboardText = null;
			DataForPaste dataForPaste = null;

			try
			{
				if (KnowledgeBrainClipboard.Current.ContainsWelreLioData)
				{
					BrainClipboardData.Snapshot clipboardContent = KnowledgeBrainClipboard.Current.GetContent();
					// The delegate captures this set, so the elements it pastes are the ones read
					// now, not those present when it runs.
					HashSet<ElementTypeAndID> ids = clipboardContent.Elements;

					string label;

					// A single element gets a label chosen by its type; for any other count, the
					// count is formatted into a generic label.
					if (ids.Count == 1)
					{
						ElementTypeAndID elementTypeAndID = ids.Single<ElementTypeAndID>();
						switch (elementTypeAndID.ElementType)
						{
							case ElementType.Thought:
								label = Localizer.GetText(Unscramble("º\u009Bhx:KCZDRk7 ", ""), 0, false);
								break;
							case ElementType.Link:
								label = Localizer.GetText(Unscramble("", "\u0012{\u0015|°M'W"), 0, false);
								break;
							case ElementType.Type:
								label = Localizer.GetText(Unscramble("", ""), 0, false);
								break;
							case ElementType.Attachment:
								label = Localizer.GetText(Unscramble("âÓÓ±å\u0082¸\u0093\u0093\u008B¹\u0095j`FvfHBQY1", "n`².S\u007F\u00A0\u0003&ùl\u00A0:"), 0, false);
								break;
							case ElementType.LinkType:
								label = Localizer.GetText(Unscramble("", ""), 0, false);
								break;
							default:
								label = Localizer.GetText(Unscramble("·gge9ND_G_\0<;7>\u000C\u0006\u0017\u0017ô", "?\u0097PÓtÕQ"), 0, false);
								_logger.Log(StringFormatter.Format(Unscramble("HJNJI%$:08C+\u0005\u000C\u001EååùþÌÝäÎÎ\u00A0öó¡Ñ\u0095ÏÛÝbi}\u007FSAL\u0016P!%'y\u0014\u0002\u0016\u0001\\ôãýô¿ÄÈ\u0094Î±¬´", "\u001F_8f\u0018/"), new object[]
								{
									elementTypeAndID.ElementType
								}), 72);
								break;
						}
					}
					else
					{
						label = Localizer.GetText(Unscramble("[xJ^\u001Ci!4:0\u0011\u0016\u0006\u0005\u0011\u000FêèÕïÖÈÓßÓ\u00A0¢§©", "òÀI\u0019*^\u008EW\u0082ÔMÝ³Q³\u008Cþ"), new string[]
						{
							ids.Count.ToString(Unscramble("\u0010U", "³L\u000EPý¢ ¡¦"))
						});
					}

					// Default adds each element with AddCurrent, and any other mode pastes each
					// one onto elementToPasteOn. FinishPaste runs once after either loop, even
					// when the set is empty.
					dataForPaste = new DataForPaste(label, delegate (DataForPaste.EnumToCallWith mode)
					{
						if (mode == DataForPaste.EnumToCallWith.Default)
						{
							foreach (ElementTypeAndID elementTypeAndID2 in ids)
							{
								KnowledgeBrainClipboard.Actions.AddCurrent(elementTypeAndID2);
							}
						}
						else
						{
							foreach (ElementTypeAndID elementTypeAndID2 in ids)
							{
								KnowledgeBrainClipboard.Actions.PasteCurrent(elementToPasteOn, elementTypeAndID2);
							}
						}
						KnowledgeBrainClipboard.Actions.FinishPaste();
					}, false);
				}
				else if (Clipboard.ContainsData(KnowledgeBrainClipboard.SingleBrainDataType))
				{
					// The mode is ignored, so both commands would do the same thing;
					// CanAlwaysExecute is therefore true, which keeps the item-level command
					// hidden.
					dataForPaste = new DataForPaste(WelreLioClipboard.GetPasteLabel(), delegate (DataForPaste.EnumToCallWith mode)
						{
							WelreLioClipboard.ProcessPasteWithOnlyWelreLioData(elementToPasteOn);
						}, true);
				}
				else if (Clipboard.ContainsData(TransferDataType.Image))
				{
					dataForPaste = new DataForPaste(Localizer.GetText(Unscramble("³cca5rHCC[\u000C!2=\u0004", "\u0017Ö\u0093}f"), 0, false), delegate (DataForPaste.EnumToCallWith mode)
					{
						// The image is stored only when the action runs, not when the label is
						// built, and the returned string becomes the published content.
						string content = Attachments.AddData(Clipboard.GetImage(), Localizer.GetText(Unscramble("\u008A½·´\u008AÅ¢\u0098r|jrTIJU\\\u000E&#0", "8\u0098|{:ñèÏ²íy\u0016"), 0, false), -1);
						// Default publishes the content as a sub-item, and any other mode
						// publishes it as siblings of elementToPasteOn.
						if (mode == DataForPaste.EnumToCallWith.Default)
						{
							emitter.PublishSubItemElement(ElementEmitter.CreateRequest(ContentKind.Image, new string[]
							{
								content
							}), EnumEmittingContext.Clipboard, false, false, new string[]
							{
								content
							});
							return;
						}
						emitter.PublishSiblings(elementToPasteOn, ElementEmitter.CreateRequest(ContentKind.Image, new string[]
						{
							content
						}), EnumEmittingContext.Clipboard, false, new string[]
						{
							content
						});
					}, false);
				}
				else if (Clipboard.ContainsData(TransferDataType.Uri))
				{
					string[] array = KnowledgeBrainClipboard.Current.Paths();
					if (array != null && array.Length != 0)
					{
						// The label key depends on whether exactly one path or several paths are
						// on the clipboard.
						dataForPaste = new DataForPaste(Localizer.GetText(array.Length == 1 ? Unscramble("ª\u008B\u009B\u0089*[sjTBh\\P&", "a\u00182<3=\u008Ds*") : Unscramble("Zb\u008eÏÚG¨", "K\u0080Û\u0005LßcÛöV«"), 0, false), delegate (DataForPaste.EnumToCallWith mode)
						{
							if (mode == DataForPaste.EnumToCallWith.Default)
							{
								emitter.PublishSubItemElement(ElementEmitter.CreateRequest(ContentKind.Files, array), EnumEmittingContext.Clipboard, false, false, array);
								return;
							}
							emitter.PublishSiblings(elementToPasteOn, ElementEmitter.CreateRequest(ContentKind.Files, array), EnumEmittingContext.Default, false, array);
						}, false);
					}
					else
					{
						// With no file paths, only an absolute URI is used; otherwise any
						// clipboard text is used instead.
						Uri uri = (Uri)ClipboardReader.GetData(TransferDataType.Uri);
						if (uri != null && uri.IsAbsoluteUri)
						{
							clipboardText = uri.AbsoluteUri;
						}
						else if (Clipboard.ContainsData(TransferDataType.Text))
						{
							clipboardText = Clipboard.GetText();
						}
					}
				}
				else if (Clipboard.ContainsData(TransferDataType.Text))
				{
					clipboardText = Clipboard.GetText();
				}

				// Runs only if no earlier branch built an action, and only for non-empty text that
				// passes IsValidText. For example, a relative URI with no text leaves
				// clipboardText null, so the method returns null.
				if (dataForPaste == null && !string.IsNullOrEmpty(clipboardText) && TextUtils.IsValidText(clipboardText, false))
				{
					dataForPaste = new DataForPaste(Localizer.GetText(Unscramble("ÜýñÓ\u0083äÚ±½µ\u0082¬\u0089", "B9DÑó$\u0011SV"), 0, false), delegate (DataForPaste.EnumToCallWith mode)
					{
						if (mode == DataForPaste.EnumToCallWith.Default)
						{
							emitter.PublishSubItemElement(ElementEmitter.CreateRequest(ContentKind.Text, new string[]
							{
								clipboardText
							}), EnumEmittingContext.Clipboard, false, false, new string[]
							{
								clipboardText
							});
							return;
						}

						emitter.PublishSiblings(elementToPasteOn, ElementEmitter.CreateRequest(ContentKind.Text, new string[]
						{
							clipboardText
						}), EnumEmittingContext.Default, false, new string[]
						{
							clipboardText
						});
					}, false);
				}

				return dataForPaste;
			}
			catch (Exception ex)
			{
				// A failure is logged with the exception message, and the null return disables the
				// paste commands.
				_logger.Log(StringFormatter.Format(Unscramble("\u008F£ª°\u0094Í\u0083\u0093jft8xCY@R,.p42\u000C\u001C\u0011\u0015àúë¶üÇßÛÖ®ýî", "\u008B±-`÷\r\u0081\u0087±¶q9\r") + ex.Message, Array.Empty<object>()), 148);
				return null;
			}
		}

		/// <summary>
		/// Derives a seed from the sum of the key's first four characters, then XORs each character
		/// of the text with a value that changes with its position.
		/// </summary>
		private static string Unscramble (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so each character is XORed with (seed + i*7) % 255. For
				// a seed of 10, the first three characters are XORed with 10, 17 and 24.
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#region Copy,Paste,Cut
	/// <summary>
	/// The main paste command. Its label and availability come from whatever GetDataForPaste finds
	/// on the clipboard.
	/// </summary>
	[CommandId("Edit.PasteOnPlex")]
	public class PasteOnPlexCommand : PasteCommandBase
	{
		/// <summary>
		/// Updates the command status to indicate that it can Execute.
		/// </summary>
		public override bool CanExecute(CommandContext context)
		{
			return GetDataForPaste(ElementToPasteOn) != null;
		}

		public override bool IsVisible(CommandContext context)
		{
			return GetDataForPaste(ElementToPasteOn) != null;
		}

		public override string GetLabel(CommandContext context)
		{
			DataForPaste dataForPaste = GetDataForPaste(ElementToPasteOn);
			if (dataForPaste != null)
			{
				return dataForPaste.ActionLabel;
			}
			// With no paste data, the label key is built from an unscrambled prefix plus
			// LabelKeySuffix.
			return Localizer.GetText(Unscramble("Äóüñôþò", "Åû±íøÿøüÒ±ÁîÿÍóòþ") + LabelKeySuffix, 0, false);
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void OnExecute(CommandContext context)
		{
			// The clipboard is read again at execution, so the action matches the clipboard's
			// contents now rather than when the menu was drawn.
			DataForPaste dataForPaste = GetDataForPaste(ElementToPasteOn);
			if (dataForPaste != null)
			{
				dataForPaste.ActionToExecute(DataForPaste.EnumToCallWith.Default);
			}
		}

		/// <summary>
		/// This is a separate copy because the base class's Unscramble is private and cannot be
		/// reached from a derived class.
		/// </summary>
		private static string Unscramble (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion

	#region Paste On Item
	/// <summary>
	/// Inherits CanExecute and GetLabel from PasteOnPlexCommand but runs the action in Child mode.
	/// </summary>
	[CommandId("Edit.PasteOnItem")]
	public class PasteOnItemCommand : PasteOnPlexCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			DataForPaste dataForPaste = GetDataForPaste(ElementToPasteOn);
			// Hidden when CanAlwaysExecute is set, because that action ignores the mode and would
			// repeat the main paste.
			return dataForPaste != null && !dataForPaste.CanAlwaysExecute;
		}

		/// <summary>
		/// Executes the command.
		/// </summary>
		protected override void OnExecute(CommandContext context)
		{
			DataForPaste dataForPaste = GetDataForPaste(ElementToPasteOn);
			if (dataForPaste != null)
			{
				dataForPaste.ActionToExecute(DataForPaste.EnumToCallWith.Child);
			}
		}
	}
	#endregion

	#region Paste Disabled
	/// <summary>
	/// A placeholder entry that never executes and is kept out of the toolbar and shortcut display.
	/// </summary>
	[CommandId("Edit.PasteDisabled")]
	public class PasteDisabledCommand : PasteOnPlexCommand
	{
		public override string LabelKey
		{
			get
			{
				return Unscramble("óØÓ¨\u00AD½¾Ï\u00AD\u008B\u009F\u0089+\\riUM", "voÏú\u0010");
			}
		}

		public override string GetLabel(CommandContext context)
		{
			return Localizer.GetText(LabelKey, 0, false);
		}

		public override bool ShowInToolbar
		{
			get
			{
				return false;
			}
		}
		public override bool ShowShortcut
		{
			get
			{
				return false;
			}
		}
		public override bool IsVisible(CommandContext context)
		{
			// Visible only when nothing is pasteable and the clipboard text has no messages that
			// LinkParser treats as linkable.
			return GetDataForPaste(ElementToPasteOn) == null && !LinkParser.Messages.Default.ContainsLinkableMessages(Clipboard.GetText());
		}

		public override bool CanExecute(CommandContext context)
		{
			return false;
		}

		/// <summary>
		/// Needed here because PasteOnPlexCommand's Unscramble is private and cannot be called from
		/// this class.
		/// </summary>
		private static string Unscramble (string text, string key)
		{
			char seed = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] chars = text.ToCharArray();
			for (int i = 0; i < chars.Length; i++)
			{
				chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
			}
			return new string(chars);
		}
	}
	#endregion
}
