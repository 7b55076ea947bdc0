/*
 * Lets the user pick a target file and an attachment mode for exporting a brain, then starts the
 * export in the background and closes. The constructor derives a default path from the remembered
 * export folder or the database folder, avoiding existing files, and then builds the controls.
 * Browse replaces the path and ensures the archive extension, and the radio group sets
 * separateAttachments. Export stores the target's folder in preferences, hands brain.Id, the path
 * and the flag to BrainExporter on a pool task, and closes without waiting.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using WelreLio.Common;
using WelreLio.Model;
using WelreLio.Utilities;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.Dialogs
{
	class ExportBrainDialog : BaseDialog
	{
		readonly BrainInfo brain;

		string exportPath;

		bool separateAttachments;

		TextEntry pathEntry;

		Button browseButton;

		Button exportButton;

		public ExportBrainDialog(BrainInfo brainInfo)
		{
			brain = brainInfo;
			exportPath = GetDefaultExportPath();

			BuildUi();
		}

		void OnBrowseClicked(object sender, EventArgs e)
		{
			var dialog = new SaveFileDialog();
			dialog.InitialFileName = Path.GetFileName(exportPath);
			if (dialog.Run(MainWindowHost.Current)) {
				exportPath = dialog.FileName;
				// Ordinal comparison, so the extension is appended unless the chosen name already
				// ends in it exactly, case included.
				if (!exportPath.EndsWith(FileFormats.BrainArchive.Extension, StringComparison.Ordinal))
					exportPath += FileFormats.BrainArchive.Extension;
				pathEntry.Text = exportPath;
			}
		}

		void OnCancelClicked(object sender, EventArgs e)
		{
			Close();
		}

		void OnExportClicked(object sender, EventArgs e)
		{
			// The parent folder is remembered for the next default path only if it exists.
			var d = Directory.GetParent(exportPath).FullName;
			if (Directory.Exists(d))
				App.Preferences.LastExportFolder = d;

			// The export runs on a pool thread and is not awaited, so the dialog closes at once
			// and failures reach only the log.
			TaskLogging.EnableExceptionLogging(Task.Run(() =>
				App.Services.Get<BrainExporter>().Export(brain.Id, exportPath, separateAttachments, null)));

			Close();
		}

		string GetDefaultExportPath()
		{
			var d0 = App.Preferences.LastExportFolder;
			// Falls back to the folder holding the database when no export folder was remembered.
			d0 ??= Directory.GetParent(App.Storage.DatabasePath).FullName;

			var fn = PathUtils.MakeSafeFileName(brain.Name, false, true)
				+ Unscramble(
					"¿",
					"Úv\u0006H")
				+ DateTime.Now.ToString(Unscramble("", ""));
			var f0 = Path.Combine(d0, fn);
			var r = f0 + FileFormats.BrainArchive.Extension;
			// On a name clash, a counter starting at 1 is inserted before the extension and
			// increased until no file with that name exists.
			if (File.Exists(r)) {
				var i = 0;
				do
					r = string.Concat(f0, Unscramble("^\u00AD", "\u000Bä\u0003\u008B"), (++i).ToString(), Unscramble("G", "\u00AD\u0081\u001C#îø·"), FileFormats.BrainArchive.Extension);
				while (File.Exists(r));
			}

			return r;
		}

		static string Unscramble(string text, string key)
		{
			// Keys shorter than four characters return the text unchanged; otherwise each
			// character is XORed with (sum of the first four key characters + 7 × index) mod 255,
			// so a key sum of 400 gives masks 145, 152 and 159.
			if (key.Length < 4) return text;
			var m = (char)(key[0] + key[1] + key[2] + key[3]);
			var mc = text.ToCharArray();

			for (var i = 0; i < mc.Length; i++)
				mc[i] = (char)(mc[i] ^ (m + i * 7) % 255);
			return new string(mc);
		}

		void BuildUi()
		{
			Title = Localizer.GetText(
				UnscrambleText("Âwò\u0096é®Ð°ÿÁ\u0086\u0081", "²¹Îè¼®ÁÏî"), 0, false);
			// The dialog lays out its own buttons inside Content and sets no DefaultButton, so
			// BaseDialog adds no button row.
			Width = 600;
			Height = 300;
			Padding = 0;

			var w = new VBox { Margin = 15 };
			Content = w;

			var l1 = new DialogLabel(
				 Localizer.GetText(
				 	UnscrambleText("BduwMN\u001ErF5#!.O \n\u001A\rÐîêí", "Õ'a§¦A\u0095oÈ¬"), 0, false)) {
 				Wrap = WrapMode.Word
 			};
			w.PackStart(l1);

			var l = new DialogLabel(
				 Localizer.GetText(
				 	UnscrambleText("", ""), 0, false))
				{ MarginTop = 15 };
			l.Font = l.Font.WithWeight(FontWeight.Bold);
			w.PackStart(l);

			var thin__Opts = new VBox { Margin = 20, MarginTop = 13 };

			thin__Opts.MarginBottom = 0;
			w.PackStart(thin__Opts);

			var r_ATT = new DialogRadioButton(
				 Localizer.GetText(
				 	UnscrambleText("2\u0014åçýþ\u008EâÖÅÓ±¾ÿ\u0097±\u008A\u0094¤\u009EqgxlkCIaH';#", "ì\u0010B7ùØg¾u\u009Ap"), 0, false));
			var r_SEPARATE = new DialogRadioButton(
				 Localizer.GetText(
				 	UnscrambleText("aERV./a\u0013%\u0014\u0004\0\r®ÆàìÉÐÏÃ", "\u0082é®©ê¿²ÏÏîçÁ"), 0, false)) {
 				Group = r_ATT.Group
 			};
			thin__Opts.PackStart(r_ATT);
			thin__Opts.PackStart(r_SEPARATE);

			// separateAttachments becomes true only while the second radio button is active.
			r_ATT.Group.ActiveRadioButtonChanged += (sender, e)
 				=> separateAttachments = r_ATT.Group.ActiveRadioButton == r_SEPARATE;

			var l2 = new DialogLabel(
				 Localizer.GetText(
				 	UnscrambleText("ëßÜ¨¤µ÷¥\u009F\u009E\u009A\u008Ep%^vCFZ\\S-", "®Àå¯\u0082º¤¨ÃÀ¸"), 0, false)) {
				MarginTop = 15
			};
			l2.Font = l2.Font.WithWeight(FontWeight.Bold);
			w.PackStart(l2);

			var thin__File = new HBox { Margin = 20, MarginTop = 13 };
			w.PackStart(thin__File);

			pathEntry = new DialogTextEntry();
			pathEntry.Text = exportPath;
			if (Platform.IsMac) {
				pathEntry.MarginTop = 5;
				pathEntry.MarginBottom = 7;
			}

			// Read-only, so the browse dialog is the only way to change the path.
			pathEntry.ReadOnly = true;
			thin__File.PackStart(pathEntry, true);

			browseButton = new DialogButton(
				 Localizer.GetText(
				 	UnscrambleText("", "`ì¶\u000C±?Ô\u0082kn¶Øwä"), 0, false));
			browseButton.Clicked += OnBrowseClicked;
			if (Platform.IsMac)
				browseButton.MarginTop = 1;
			thin__File.PackEnd(browseButton);

			var pnl__SAVE = new HBox();
			w.PackEnd(pnl__SAVE);

			var cancelButton = new DialogButton(
				 Localizer.GetText(
				 	UnscrambleText("ÇùçîÎÆ\u0081õÜª¨·µ", "£Ú½Ï£¯ñÔ÷Üô"), 0, false));
			exportButton = new DialogButton(
				 Localizer.GetText(
				 	UnscrambleText("", ""), 0, false));

			// On Mac the export button ends up rightmost with cancel beside it; elsewhere cancel
			// is rightmost.
			if (Platform.IsMac) {
				pnl__SAVE.PackEnd(exportButton);
				pnl__SAVE.PackEnd(cancelButton);
			} else {
				pnl__SAVE.PackEnd(cancelButton);
				pnl__SAVE.PackEnd(exportButton);
			}
			cancelButton.Clicked += OnCancelClicked;
			exportButton.Clicked += OnExportClicked;
		}

		static string UnscrambleText(string text, string key)
		{
			if (key.Length < 4) return text;
			var m = (char)(key[0] + key[1] + key[2] + key[3]);
			var mc = text.ToCharArray();

			for (var i = 0; i < mc.Length; i++)
				mc[i] = (char)(mc[i] ^ (m + i * 7) % 255);
			return new string(mc);
		}
	}
}
