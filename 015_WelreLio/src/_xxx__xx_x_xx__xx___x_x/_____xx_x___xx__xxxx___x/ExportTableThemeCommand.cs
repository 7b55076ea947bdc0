/*
 * Saves the current table styles to a file the user picks. A save dialog opens on the desktop with
 * one filter built from FilePattern and a suggested name stamped with the local time.
 * TableStyles.Export runs only after the user confirms, and its text is then written out. A failed
 * write is caught and goes only to the log.
 */
using System;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using Xwt;

namespace WelreLio._xxx__xx_x_xx__xx___x_x._____xx_x___xx__xxxx___x
{
	[WelreLio.CommandName("TableTheme.Export")]
	public class ExportTableThemeCommand : WelreLio.Desktop.Options.TableThemeCommand
	{
		public override void ExecuteAction()
		{
			SaveFileDialog dialog = new SaveFileDialog(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "w\u008FÏ¸¾"), 0, false));
			dialog.CurrentFolder = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
			dialog.Filters.Add(new FileDialogFilter(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "¨íqà«\u0096F"), 0, false), WelreLio.Desktop.Options.TableThemeCommand.FilePattern));
			// Makes the single filter just added the active one, so the dialog opens already
			// filtered.
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			// The suggested name joins a fixed prefix, DateTime.Now in a fixed format, a separator
			// and FileExtension.
			dialog.InitialFileName = Decode("", "\n\u0012oLm¦\u0004kE") + global::System.DateTime.Now.ToString(Decode("\u001B\u0010\t\u000ESÈÁ¾þÅ", "õ¸lG6\u009DÄ¢_ï÷\u008CÞ\u0015")) + Decode("v", "\u000Có\u00A0·\u008D\u0092\ra_") + WelreLio.Desktop.Options.TableThemeCommand.FileExtension;
			// Run returns false when the dialog is cancelled; nothing is exported or written then.
			if (dialog.Run())
			{
				string fileName = dialog.FileName;
				string data = TableStyles.Export();
				try
				{
					// WriteAllText creates the file, or replaces the contents of an existing one.
					System.IO.File.WriteAllText(fileName, data);
				}
				catch (global::System.Exception ex)
				{
					// Any exception is logged with its full text and then swallowed, so the
					// command ends normally without showing the user a dialog.
					WelreLio.Desktop.Options.TableThemeCommand.Log.Error(WelreLio.Sys.Logging.LogFormat.Format(Decode("ÉþíóÂ\u008DÚÔ¶é§¥·\u0091\u0089Ó®ck|rJMI^_\u0005!.:2\u0003E1\u000Còõëûè÷ÂÔÕÚæ¹»û\u0086\u0080\u0083\u009CÞg~4Qqf~\r4", "") + $"{ex}", Array.Empty<object>()));
				}
			}
		}

		/// <summary>
		/// XORs character i of text with (c + 7i) % 255, where c is the sum of key's first four
		/// characters; a sum of 300 gives masks 45, 52 and 59 for indices 0–2. XOR undoes itself,
		/// so one routine both produces and reverses such strings, and key needs at least four
		/// characters.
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
