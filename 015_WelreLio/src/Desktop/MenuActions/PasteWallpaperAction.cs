/*
 * Offers pasting a wallpaper from the clipboard, using either image data or a copied file path
 * that names an image. GetPasteOption builds the title and the action together, and it is called
 * again for visibility, enablement, the title and Execute. A null option hides and disables the
 * item. Both options set the wallpaper on the current brain, then reload and redraw it in every
 * open brain with the same storage key.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core;
using WelreLio.Model;

namespace WelreLio.Desktop.MenuActions
{
	[ActionKey("Edit.PasteWallpaper")]
	public class PasteWallpaperAction : BaseAction
	{
		public override bool IsEnabled(ActionContext context)
		{
			return GetPasteOption() != null && BaseAction.CanEdit;
		}

		public override bool IsVisible(ActionContext context)
		{
			return GetPasteOption() != null;
		}

		public override string GetTitle(ActionContext context)
		{
			var pasteOption = GetPasteOption();
			if (pasteOption != null)
			{
				return pasteOption.Title;
			}
			// This fallback title is used only when the clipboard offers no usable image or image
			// file.
			return Strings.Get(DecodeString("ÖóÎÇÐÖÛè", "Ô_\u0089×qä") + KeySuffix, 0, false);
		}

		protected override void Execute(ActionContext context)
		{
			// The option is rebuilt here, so the action acts on the clipboard content at the time
			// it runs.
			var pasteOption = GetPasteOption();
			if (pasteOption != null)
			{
				pasteOption.Run.Invoke();
			}
		}

		private PasteOption GetPasteOption()
		{
			if (!BaseAction.HasBrain)
			{
				return null;
			}
			// The brain is captured by the closures, so Run acts on the brain that was current
			// when the option was built.
			var currentBrain = BaseAction.CurrentBrain;
			PasteOption pasteOption = null;
			// Image data takes precedence, and URIs are checked only when the clipboard holds no
			// image.
			if (Clipboard.ContainsData(TransferDataType.Image))
			{
				pasteOption = new PasteOption(Strings.Get(DecodeString("®\u008F\u009F\u008D.WofhF}PTS6,$>\u0010", ""), 0, false), delegate()
				{
					var clipboardImage = Clipboard.GetImage();

					const string fileName = "";
					// The clipboard image is saved as a JPEG at this temporary path and handed to
					// SetWallpaper.
					var imagePath = App.TempFiles.GetPath(fileName);
					clipboardImage.Save(imagePath, ImageFileType.Jpeg);
					((Brain)currentBrain).SetWallpaper(imagePath);
					// The temporary file is deleted only after SetWallpaper has been called with
					// its path.
					System.IO.File.Delete(imagePath);
					// Every open brain sharing the storage key reloads and then redraws its
					// wallpaper, not just the current one.
					foreach (Brain openBrain in App.OpenBrains.FindAll(
						((Brain)currentBrain).Storage.Key))
					{
						openBrain.Wallpaper.Reload(true);
						openBrain.Wallpaper.Redraw();
					}
				});
			}
			else if (Clipboard.ContainsData(TransferDataType.Uri))
			{
				try
				{
					// Only the first path is checked, and any exception while reading or indexing
					// the paths leaves the option null.
					var filePaths = App.ClipboardFiles.GetPaths();
					if (ClipboardHelper.IsImageFile(filePaths[0]))
					{
						pasteOption = new PasteOption(Strings.Get(DecodeString("\u008F¬¾¢ðµ\u008D\u0080\u008Eg^q{rUMC_3", ""), 0, false), delegate()
						{
							((Brain)currentBrain).SetWallpaper(filePaths[0]);
							foreach (Brain openBrain in App.OpenBrains.FindAll(
								((Brain)currentBrain).Storage.Key))
							{
								openBrain.Wallpaper.Reload(true);
								openBrain.Wallpaper.Redraw();
							}
						});
					}
				}
				catch (Exception)
				{
					pasteOption = null;
				}
			}
			return pasteOption;
		}

		private static string DecodeString(string data, string key)
		{
			var seed = (char)(key[0] + key[1] + key[2] + key[3]);
			var result = new char[data.Length];
			for (var i = 0; i < data.Length; i++)
			{
				result[i] = (char)(data[i] ^ (seed + i * 7) % 255);
			}
			return new string(result);
		}

		/// <summary>
		/// Pairs a menu title with the work to run, so the title and Execute always describe the
		/// same paste source.
		/// </summary>
		private class PasteOption
		{
			public string Title { get; private set; }

			public Action Run { get; private set; }

			public PasteOption(string title, Action run)
			{
				Title = title;
				Run = run;
			}
		}
	}
}
