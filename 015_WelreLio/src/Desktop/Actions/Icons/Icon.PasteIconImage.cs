/*
 * Sets an icon-kind thought's icon from the clipboard, using either a bitmap or an image file
 * named by file paths or a file URI in text. CanExecute accepts a bitmap at once. Otherwise it
 * asks TryGetClipboardImagePath and rejects a path equal to the current icon file. Execute repeats
 * that check, saves a bitmap to a temp file or uses the resolved path, and routes the result to
 * the icon editor or the brain.
 */
using System;
using System.IO;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Model;

namespace WelreLio.Desktop.Actions.Icons
{
	[ActionHandler("Icon.PasteIconImage")]
	public class PasteIconImageAction : BrainAction
	{
		private static readonly ThoughtKind[] SupportedKinds = new ThoughtKind[1] { ThoughtKind.Icon };

		public override bool CanExecute(ActionArgs args)
		{
			if (!BrainAction.HasSelectedThought || !System.Linq.Enumerable.Contains(SupportedKinds, BrainAction.SelectedThought.Kind) || !BrainAction.CanEditThought)
			{
				return false;
			}
			if (Clipboard.ContainsData(TransferDataType.Image))
			{
				return true;
			}
			// The current icon path comes from the editor's thought when the editor is open,
			// otherwise from the selected thought.
			string currentIconPath = ((IconEditor.Current != null) ? IconEditor.Current.Thought : BrainAction.SelectedThought).IconFile.Path;
			TryGetClipboardImagePath(out var clipboardPath);
			// A clipboard path equal to the current icon would change nothing, so the action is
			// disabled for it.
			return clipboardPath != null && currentIconPath != clipboardPath;
		}

		public override bool IsVisible(ActionArgs args)
		{
			return CanExecute(args);
		}

		protected override void Execute(ActionArgs args)
		{
			// Rechecked here so that a clipboard change since the last check cannot reach the code
			// below.
			if (!CanExecute(args))
			{
				return;
			}
			string imagePath = null;
			// A bitmap takes priority over any file path on the clipboard.
			if (Clipboard.ContainsData(Xwt.TransferDataType.Image))
			{
				imagePath = ImageFiles.SaveToTempFile(Clipboard.GetImage(), Strings.Translate(Unscramble("\u0008#96\u0008C$\u001Añýõó×ÈÍÔß\u008F©¢³", "So\u0002\u0085"), 0, false), -1);
			}
			else if (TryGetClipboardImagePath(out var clipboardPath))
			{
				imagePath = clipboardPath;
			}
			if (imagePath != null)
			{
				if (IconEditor.Current != null)
				{
					IconEditor.Current.SetIconImage(imagePath);
				}
				else
				{
					((Brain)BrainAction.Brain).SetIconFromFile(BrainAction.SelectedThought.Id, imagePath);
				}
			}
		}

		private static string Unscramble(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (c + i * 7) % 255);
			}
			return new string(array);
		}

		private bool TryGetClipboardImagePath(out string imagePath)
		{
			if (Clipboard.ContainsData(TransferDataType.Uri))
			{
				// A null result is treated as an empty list, so the loop simply finds nothing.
				string[] array = SystemService.ClipboardTools.GetFilePaths() ?? new string[0];
				foreach (string text in array)
				{
					if (ImageHelper.IsImageFile(text))
					{
						imagePath = text;
						return true;
					}
				}
			}
			else if (Clipboard.ContainsData(TransferDataType.Text))
			{
				string text2 = Clipboard.GetText();
				if (string.IsNullOrEmpty(text2))
				{
					imagePath = null;
					return false;
				}
				if (System.Uri.TryCreate(text2, UriKind.Absolute, out var result) && result.IsFile)
				{
					string localPath = result.LocalPath;
					if (File.Exists(localPath) && ImageHelper.IsImageFile(localPath))
					{
						imagePath = localPath;
						return true;
					}
				}
			}
			imagePath = null;
			return false;
		}
	}
}
