/*
 * Copies a selected image or snapshot attachment into the selected thought's icon. CanExecute
 * checks selection, edit rights, thought kind and attachment count, then picks a source. For an
 * attachment-list source whose asset paths resolve, it leaves _iconSourcePath empty so Execute
 * falls back to the attachment's own file. For a web preview of an image found in the web cache,
 * it stores a combined path instead. Execute therefore depends on CanExecute having run just
 * before it, and gives the file to the open icon editor if there is one, otherwise to the brain.
 */
using System;
using System.IO;
using System.Linq;
using Ixlerio;
using WelreLio.Core;
using WelreLio.Core.Entities;
using WelreLio.Model;

namespace WelreLio.Desktop.Actions.Icons
{
	[ActionHandler("Attachment.CopyToIcon")]
	public class CopyAttachmentToIconAction : AttachmentAction
	{
		/// <summary>
		/// Written by CanExecute and read by Execute; an empty value means the first selected
		/// attachment's file path is used.
		/// </summary>
		private string _iconSourcePath;

		private static readonly ThoughtKind[] SupportedKinds = new ThoughtKind[2]
		{
			ThoughtKind.Image,
			ThoughtKind.Snapshot
		};

		public override bool CanExecute(ActionArgs args)
		{
			// Reset on every check so that a path from an earlier evaluation can never reach
			// Execute.
			_iconSourcePath = "";
			if (!BrainAction.HasSelectedThought || !BrainAction.HasAttachmentSelection || !BrainAction.CanEditThought)
			{
				return false;
			}
			// More than one selected attachment disables the action, because Execute reads only
			// SelectedAttachments[0].
			if (!SupportedKinds.Contains(BrainAction.SelectedThought.Kind) || SelectedAttachments.Count > 1)
			{
				return false;
			}
			if (IsAttachmentListSource && Ixlerio.Tools.GetAssetPaths(SelectedAttachments[0].FilePath, out var _))
			{
				_iconSourcePath = "";
				return true;
			}
			if (!IsAttachmentListSource && BrainAction.WebPreview != null && BrainAction.WebPreview.Page.IsImage && Ixlerio.WebCache.Shared.TryGetFile(BrainAction.WebPreview.Downloader.BuildCacheKey(BrainAction.WebPreview.Page.Url, BrainAction.WebPreview.Page.Title, saveForAttachementFileName: false), out var cachedPath))
			{
				string text = Path.GetExtension(cachedPath);
				// When the extension contains the first marker, it is cut at the first occurrence
				// of the second marker and the file name is rebuilt with the shortened extension.
				if (text.Contains(Unscramble("\u0089", "\u00031ß\u0096")))
				{
					text = text.Remove(text.IndexOf(Unscramble("ß", "n`SÚ")));
					cachedPath = Path.Combine(Path.GetDirectoryName(cachedPath), Path.GetFileNameWithoutExtension(cachedPath) + text);
				}
				_iconSourcePath = Path.Combine(((Brain)BrainAction.Brain).Storage.Paths.GetThoughtFolder(BrainAction.SelectedThought.Id), cachedPath);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reusing CanExecute also refreshes _iconSourcePath each time visibility is queried.
		/// </summary>
		public override bool IsVisible(ActionArgs args)
		{
			return CanExecute(args);
		}

		protected override void Execute(ActionArgs args)
		{
			string text = (string.IsNullOrEmpty(_iconSourcePath) ? SelectedAttachments[0].FilePath : _iconSourcePath);
			if (text == null)
			{
				return;
			}
			// A missing file shows a translated error dialog and leaves the icon unchanged.
			if (!File.Exists(text))
			{
				SystemService.Dialogs.ShowError(Strings.Translate(Unscramble("\r\"=&=\u0004\u000F_9\u000Bòì÷óÏÌÞÃ\u0090\u0083¥¿¿¯\u0087\u009B°\u0092pbw", "¾}9Ê\u00972$\ruí"), 0, false), Strings.Translate(Unscramble("ÔÅÔÝÔÛ¦ä\u0090¬«\u0087\u008E\u009C\u0096fde6\\GCZT6\u0006 20(\u0005\0\tèæèÐôÈÎ", "fÅ'FùÜ×\\VXc"), 1, false));
				return;
			}
			if (IconEditor.Current != null)
			{
				IconEditor.Current.SetIconImage(text);
			}
			else
			{
				((Brain)BrainAction.Brain).SetIconFromFile(BrainAction.SelectedThought.Id, text);
			}
		}

		/// <summary>
		/// XORs character i with (s + 7i) % 255, where s is the sum of the key's first four
		/// characters cast to char, so the key needs at least four characters; at i = 2 the mask is
		/// (s + 14) % 255.
		/// </summary>
		private static string Unscramble(string text, string key)
		{
			var c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ (char)((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
