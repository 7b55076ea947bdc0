/*
 * Holds the paste commands and the redo command; each one is gated by IsVisible and IsEnabled
 * before Execute runs. The outline paste imports clipboard text on a worker task and reports
 * progress and outcome through one reused status message. It returns to the application thread
 * only to show the type dialog. The colour and wallpaper pastes act on the current brain; the
 * wallpaper paste also refreshes that brain's open views. Redo goes to the focused notes editor
 * first and to the brain history otherwise. Each class has its own copy of Decode, which turns
 * encoded literals into string-table keys or a file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.Brains;
using WelreLio.Model;
using WelreLio.Threading;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Desktop.Commands
{
	[Command("Edit.PasteTextOutline")]
	public class PasteTextOutlineCommand : MapCommand
	{
		/// <summary>
		/// Note generation that is running or awaiting confirmation disables the paste whatever the
		/// clipboard holds; otherwise the command needs visibility and a writable brain.
		/// </summary>
		public override bool IsEnabled(CommandContext context)
		{
			if (NoteGeneration.IsNoteGenerationInProgress || NoteGeneration.IsNoteGenerationPendingConfirmation)
			{
				return false;
			}
			return IsVisible(context) && AppCommand.IsBrainWritable;
		}

		public override bool IsVisible(CommandContext context)
		{
			// Reads the clipboard on every query, so the item shows only while the map has focus,
			// no text is being edited and the detector accepts the current text.
			return IsMapFocused && !TextInput.IsEditing && OutlineImport.TextOutline.Detector.IsOutline(Clipboard.GetText());
		}

		protected override void Execute(CommandContext context)
		{
			// The text is captured on the calling thread before Task.Run, so the import works on
			// this snapshot even if the clipboard changes meanwhile.
			string text = Clipboard.GetText();
			// Execute returns at once; the task is handed to TaskLogging.EnableExceptionLogging
			// and never awaited.
			TaskLogging.EnableExceptionLogging(Task.Run(delegate
			{
				// One message object starts empty and is changed in place, so progress reports and
				// the final outcome all reuse the same status entry.
				StatusMessage message = StatusMessage.Create("", StatusMessage.MessageKind.Working, MessagePriority.Normal);
				// A fresh Importer is resolved from the container for each run; the callback puts
				// each progress text it receives on the status bar.
				Results.Result<OutlineImportResult> result = App.Container.Resolve<OutlineImport.TextOutline.Importer>().Import(AppCommand.Brain, text, delegate (string editedText)
				{
					message.Text = editedText;
					App.StatusBar.Show(message);
				});
				if (((Results.IResult<Results.Result<OutlineImportResult>>)result).IsFailed())
				{
					message.Text = Strings.Get(Decode("[g~niih", "\x0005ߘӳઅ"), 0, false);
					App.StatusBar.Show(message);
				}
				else if (result.Item.NeedsTypeSelection)
				{
					// The dialog is UI, so it runs on the application thread and reaches the
					// imported thoughts through the captured result.
					Application.ExecuteOnApplicationThread(delegate
					{
						OutlineTypeDialog dialog = new OutlineTypeDialog(result.Item);
						dialog.Run(AppCommand.MainWindow);
						// When the dialog yields no type, nothing is applied and no status is
						// shown.
						if (dialog.SelectedType != null)
						{
							if (((Results.IResult<Results.Result<ThoughtFormats.ClipData.Content>>)((Brain)AppCommand.Brain).ApplyType(result.Item.Thoughts, dialog.SelectedType, true)).IsFailed())
							{
								message.Text = Strings.Get(Decode("ìÁÃÕ³¼á\u0086¼\u0097\u009F\u0097¶qm}wiMD\\\u007F!.\"08", "º\u008C\u0087ÖÈüàÝ"), 0, false);
								App.StatusBar.Show(message);
							}
							else
							{
								message.Text = Strings.Get(Decode("Պԁժ\u09fbئ\u097f", "Ö°»\u009F¶"), 0, false);
								App.StatusBar.Show(message);
							}
						}
					}, true);
				}
				else
				{
					// This branch is a successful import that needs no type choice.
					message.Text = Strings.Get(Decode("ʅɱ 숡먬ꠉ\ue27cǉË", "§_£\u00ADìSõ"), 0, false);
					App.StatusBar.Show(message);
				}
			}));
		}
		/// <summary>
		/// Sums the first four key chars into c, then XORs char i with (c + 7i) % 255, a value from
		/// 0 to 254. Example: if the sum is 100, position 0 uses 100, position 1 uses 107 and
		/// position 23 uses 261 % 255 = 6. Running it twice with the same key restores the input.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
	[Command("Edit.PasteThoughtColors")]
	public class PasteThoughtColorsCommand : ThoughtStyleCommand
	{
		public override bool IsVisible(CommandContext context)
		{
			return AppCommand.HasNotesEditor && AppCommand.IsPlexFocused && ClipboardHasThoughtColors();
		}

		public override bool IsEnabled(CommandContext context)
		{
			// Enabled exactly when visible; unlike the other commands here, it does not check that
			// the brain is writable.
			return IsVisible(context);
		}

		public override string GetText(CommandContext context)
		{
			return Strings.Get(Decode("eBYV#'4y", "\0\0\0") + KeySuffix, 0, false);
		}

		public override string GetTooltip(CommandContext context)
		{
			return Strings.Get(Decode("\0\0\0\0\0", "Oýå³È³ãL\u001EfrerO8¸"), 1, false);
		}

		protected override void Execute(CommandContext context)
		{
			Brain brain = Session.Current.Brain;
			// Deserializes the clipboard bytes and takes the first entry of the first colour-set
			// group.
			ThoughtFormats.ColorSet colors = ThoughtFormats.ClipData.Content.Deserialize((byte[])ClipboardHelper.GetData(App.ThoughtColorsFormat)).ColorSets[0].FirstOrDefault();
			List<Guid> thoughtIds = new List<Guid>();
			StatusMessage message;
			// The target is the whole selection when it is non-empty; otherwise it is only the
			// active thought.
			if (AppCommand.Selection.SelectedIds != null && AppCommand.Selection.SelectedIds.Count > 0)
			{
				foreach (Guid item in AppCommand.Selection.SelectedIds)
				{
					thoughtIds.Add(item);
				}
			}
			else
			{
				thoughtIds.Add(AppCommand.ActiveThought.Id);
			}
			// Sets foreground and background together for every collected id in one call.
			brain.SetThoughtColors(brain.Identifier, thoughtIds, colors.ForegroundColor, colors.BackgroundColor);
			message = StatusMessage.CreateForBrain(Strings.Get(Decode("\\}lULS^l\u000C4>*K<\u0012\tõíÛþòÑÌÚÍ\u0083¨¢º®\u0090", "ñZ5\u008Fh-4·Ú<Ü"), 0, false), ((Brain)AppCommand.Brain).Identifier, ((Brain)AppCommand.Brain).Properties.Name, StatusMessage.MessageKind.Completed, MessagePriority.Normal);
			App.StatusBar.Show(message);
		}
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
	[Command("Edit.PasteWallpaper")]
	public class PasteWallpaperCommand : AppCommand
	{
		public override bool IsEnabled(CommandContext context)
		{
			// Visibility needs only a source, so for a read-only brain the item shows but is
			// disabled.
			return GetWallpaperSource() != null && AppCommand.IsBrainWritable;
		}

		public override bool IsVisible(CommandContext context)
		{
			return GetWallpaperSource() != null;
		}

		public override string GetText(CommandContext context)
		{
			WallpaperSource source = GetWallpaperSource();
			if (source != null)
			{
				return source.Label;
			}
			return Strings.Get(Decode("QvMJO[Xm", "\0\0\0") + KeySuffix, 0, false);
		}

		protected override void Execute(CommandContext context)
		{
			// Detection is repeated here, so Execute acts on the clipboard as it is now, not as it
			// was when the menu was built.
			WallpaperSource source = GetWallpaperSource();
			if (source != null)
			{
				source.Apply();
			}
		}

		/// <summary>
		/// Image data takes precedence over file URIs. The result is null when there is no brain,
		/// when neither format is present, when the first path is not an image, or when reading the
		/// paths throws.
		/// </summary>
		private WallpaperSource GetWallpaperSource()
		{
			if (!AppCommand.HasBrain)
			{
				return null;
			}
			IBrain brain = AppCommand.Brain;
			WallpaperSource result = null;
			if (Clipboard.ContainsData(TransferDataType.Image))
			{
				result = new WallpaperSource(Strings.Get(Decode("*\u000B\u001B\t\u00ADÚðëëÃúÕ×®¹±§»\u0097", "\\O£\u0018(Ò"), 0, false), delegate
				{
					Image image = Clipboard.GetImage();
					// The image is saved as JPEG to a temp path, applied, then deleted;
					// SetWallpaper must be done with the path by the time it returns.
					string fileName = Decode("ªczdrz\u0005{RV-8.&8\u0016E\u0002\u0017ç", "Ù\u00AD\u0010cÒôìÚ\u008A");
					string path = App.TempFiles.GetPath(fileName);
					image.Save(path, ImageFileType.Jpeg);
					((Brain)brain).SetWallpaper(path);
					File.Delete(path);
					// Every open window showing the same brain id reloads and redraws its
					// wallpaper.
					foreach (Brain item in App.BrainWindows.FindOpenBrains(((Brain)brain).Info.Id))
					{
						item.View.ReloadWallpaper(true);
						item.View.Redraw();
					}
				});
			}
			else if (Clipboard.ContainsData(TransferDataType.Uri))
			{
				try
				{
					// Only the first path is checked. An empty array throws on paths[0], and the
					// catch turns that into null.
					string[] paths = App.ClipboardFiles.GetPaths();
					if (ClipboardHelper.IsImageFile(paths[0]))
					{
						result = new WallpaperSource(Strings.Get(Decode("\015\u0017G \u0016\rñéÄûÍÄß×Í¡¹", "0\u001D\rò"), 0, false), delegate
						{
							((Brain)brain).SetWallpaper(paths[0]);
							foreach (Brain item2 in App.BrainWindows.FindOpenBrains(((Brain)brain).Info.Id))
							{
								item2.View.ReloadWallpaper(true);
								item2.View.Redraw();
							}
						});
					}
				}
				catch (Exception)
				{
					return null;
				}
			}
			return result;
		}
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}

		/// <summary>
		/// Pairs a menu label with a deferred action, so GetText, IsEnabled and Execute share one
		/// detection routine.
		/// </summary>
		private class WallpaperSource
		{
			public string Label { get; private set; }

			public Action Apply { get; private set; }

			public WallpaperSource(string label, Action apply)
			{
				Label = label;
				Apply = apply;
			}
		}
	}
	[Command("Edit.Redo")]
	public class RedoCommand : AppCommand
	{
		public override bool IsToggle => false;

		public override string GetText(CommandContext context)
		{
			// The notes editor, when it has focus, takes priority in GetText, IsEnabled and
			// Execute alike.
			if (AppCommand.HasNotesEditor && AppCommand.NotesEditor.HasFocus)
			{
				return Strings.Get(Decode("", "\0\0\0") + KeySuffix, new string[] { "" });
			}
			string text = "";
			if (AppCommand.HasBrain)
			{
				// The label names the top redo entry; an empty stack or no brain leaves the
				// inserted text empty.
				UndoHistory.Entry entry = ((Brain)AppCommand.Brain).GetHistory().RedoStack.FirstOrDefault();
				if (entry != null)
				{
					text = entry.Description;
				}
			}
			return Strings.Get(Decode("ËàûðÅÅÖ\u0097", "5ÄÜ±\u0017\u001Dï² \u008BúdÉ+") + KeySuffix, new string[] { text });
		}

		public override bool IsEnabled(CommandContext context)
		{
			if (AppCommand.HasNotesEditor && AppCommand.NotesEditor.HasFocus)
			{
				return AppCommand.NotesEditor.History.CanRedo;
			}
			if (AppCommand.HasBrain)
			{
				// Without a focused notes editor or a brain, redo is disabled.
				return ((Brain)AppCommand.Brain).GetHistory().RedoStack.Count > 0;
			}
			return false;
		}

		protected override void Execute(CommandContext context)
		{
			if (AppCommand.HasNotesEditor && AppCommand.NotesEditor.HasFocus)
			{
				AppCommand.NotesEditor.History.Redo();
				return;
			}
			// The description is captured before Redo(1), so the status message names the step
			// that is being redone.
			string text = ((Brain)AppCommand.Brain).GetHistory().RedoStack.FirstOrDefault().Description;
			((Brain)AppCommand.Brain).Redo(1);
			StatusMessage message = StatusMessage.CreateForBrain(Strings.Get(Decode("èÉÀÉ\u00A0¯ªø", "×Ý\u0094[Æ³") + KeySuffix, new string[] { text }), ((Brain)AppCommand.Brain).Identifier, ((Brain)AppCommand.Brain).Properties.Name, StatusMessage.MessageKind.Completed, MessagePriority.Normal);
			App.StatusBar.Show(message);
		}
		private static string Decode(string text, string key)
		{
			char c = (char)(key[0] + key[1] + key[2] + key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
			}
			return new string(array);
		}
	}
}
