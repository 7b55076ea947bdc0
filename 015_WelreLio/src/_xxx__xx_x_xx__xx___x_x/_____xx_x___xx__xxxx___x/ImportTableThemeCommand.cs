/*
 * Reads a table-style file the user picks and passes its text to
 * WelreLio.Desktop.Workspace.Tables.ImportStyles. An open dialog starts on the desktop with one
 * filter from FilePattern. If the read fails, a localized error dialog naming the file is shown,
 * the exception is logged, and the import is skipped. The literal strings handed to
 * Localization.GetText and to the log first go through Decode.
 */
using System;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[WelreLio.CommandName("TableTheme.Import")]
	public class ImportTableThemeCommand : WelreLio.Desktop.Options.TableThemeCommand
	{
		public override void ExecuteAction()
		{
			OpenFileDialog dialog = new OpenFileDialog(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("{/,84\u0005G$\u0016\u001CééÇòÄÅÊ\u0098ô©»½«\u0094³\u008F\u0097\u0090aXf`LBh\\P&", "&§P!´\u0085\u0095"), 0, false));
			dialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			dialog.Filters.Add(new FileDialogFilter(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "\u000E¦´_\u0001¼Mä²õ\u0016ö6"), 0, false), WelreLio.Desktop.Options.TableThemeCommand.FilePattern));
			dialog.ActiveFilter = dialog.Filters[0];
			// Only one file can be picked, so FileName below holds the sole selection.
			dialog.Multiselect = false;
			if (dialog.Run())
			{
				string fileName = dialog.FileName;
				// text stays null unless the read succeeds; the null check further down is what
				// skips the import after a failure.
				string text = null;
				try
				{
					text = System.IO.File.ReadAllText(fileName);
				}
				catch (Exception ex)
				{
					// Both the title and the message go through Localization.GetText; only the
					// message call also passes fileName, as a one-element array with a count of 1.
					Dialogs.ShowError(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÊüýÏÅÖ\u0096ë§¯¸¾¶\u0081\u0095\u009A\u009B(DykM[DgL*.??\u000C", "F\u001B\u0003*\u0010"), 0, false), WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ù\u00ADª¾¶\u0087Éº\u0094\u009EhnFqEJK\u001Bu.:>*+6\u001F\u001B\u0019îìý", "·ÊãW½û3l\u009Dà°´"), 1, new string[] { fileName }));
					WelreLio.Desktop.Options.TableThemeCommand.Log.Error(WelreLio.Sys.Logging.LogFormat.Format(Decode("", "B\u00951S0") + fileName + Decode("íñ¾\u00AD\u0089\u0080Ô\u009Fjyz8hNHZ\u001B6;)>0\u0002L\u0007\u0015¡áâæòÖß\u0092×¯³«¦ü\u0090\u009E\u0088\u0094e'h|pF\u0010;", "") + $"{ex}", Array.Empty<object>()));
				}
				if (text != null)
				{
					// Runs only after a successful read; an empty file's text is still passed on,
					// because only null is filtered out.
					WelreLio.Desktop.Workspace.Tables.ImportStyles(text);
				}
			}
		}

		/// <summary>
		/// Same XOR routine as in the export command: key's first four characters are summed into
		/// c, and character i of text is XORed with (c + 7i) % 255.
		/// </summary>
		private static string Decode(string text, string key)
		{
			char c = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
			char[] array = text.ToCharArray();
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = (char)((int)array[i] ^ ((int)c + i * 7) % 255);
			}

			return new string(array);
		}
	}
}
