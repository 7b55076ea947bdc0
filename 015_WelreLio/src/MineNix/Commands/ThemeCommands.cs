/*
 * Menu commands for table and notes themes plus a few options. The theme import commands let the
 * user pick one file, starting on the desktop, read its text and pass it to the matching theme
 * manager. The export commands ask for a target path, get the text from the theme settings or
 * manager, and write it. The notes commands share a base handler that provides the manager,
 * dialogs, logger, extension and filter pattern, and sends Run to a virtual Execute. Several
 * classes keep their own private Decode routine, which builds the captions, file names and log
 * text from literal strings. The options commands open command search, toggle whether private
 * thoughts are shown in every window, and show the language dialog.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.Core;
using WelreLio.Core.Logging;
using WelreLio.UI;

namespace WelreLio.MineNix.Commands
{
	/// <summary>
	/// Imports a table theme: the user picks one file, its text is read, and the table theme
	/// manager parses it only if the read succeeded.
	/// </summary>
	[Command("TableTheme.Import")]
	public class ImportTableThemeCommand : TableThemeCommandHandler
	{
		public override void Run()
		{
			var x = new OpenFileDialog(Localizer.GetText(Decode("", ""), 0, false));
			x.CurrentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			x.Filters.Add(new FileDialogFilter(Localizer.GetText(Decode("|V'!;<L=\u0011\u0015\u0012àØûÿÌÍ\u0081âÜ¦§·\u008A\u0094\u009E\u0082\u0090ºmgw]ETMGU3>871", "C\u009Fªª$+÷âÎn²"), 0, false), new[] { FilterPattern }));
			// Makes the one filter just added the active one, so the dialog opens showing only
			// files that match FilterPattern.
			x.ActiveFilter = x.Filters[0];
			x.Multiselect = false;
			// Run returns false when the user cancels, and then nothing else happens.
			if (x.Run())
			{
				var fileName = x.FileName;
				// Stays null if the read throws, which is how the check below skips the import
				// after a failure.
				string content = null;
				try
				{
					content = System.IO.File.ReadAllText(fileName);
				}
				catch (System.Exception ex)
				{
					// The second text takes the chosen file name as its single argument, so the
					// message can name the file that failed.
					ErrorDialogs.ShowError(Localizer.GetText(Decode("_KH\\XYk\u001828\r\r;\u001E\u0018éî¼ÐÍ×ÁÇÈ\u0093¸¾º³\u0083\u0080", "da\tLIÂ»¾^;ve"), 0, false), Localizer.GetText(Decode("", ""), 1, new[] { fileName }));
					Logger.LogError(LogEntry.Format(System.String.Concat(Decode("eBAW&i>8*E\u001E\u0016\u001Bå¨ÅÅÒê\u008BÔË¯ªî¥½\u0097\u0082Ñß", "\u000Eú]¿\n\u008EHTF!"), fileName, Decode("", "\u009AßÆî\u0096&U"), $"{ex}"), System.Array.Empty<System.Object>()), 89);
				}
				if (content != null)
				{
					ThemeManagers.TableThemes.Import(content);
				}
			}
		}
		/// <summary>
		/// XORs each character with a value taken from the key, so running it again with the same
		/// key gives back the input. For example, if the key's first four characters add up to 100,
		/// characters 0, 1 and 2 are XORed with 100, 107 and 114.
		/// </summary>
		static string Decode(System.String text, System.String key)
		{
			// Only the first four key characters count. Their sum is cast to char, so it wraps
			// modulo 65536.
			var seed = (System.Char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
			var chars = text.ToCharArray();
			for (System.Int32 i = 0x0; i < chars.Length; i++)
			{
				// % binds tighter than ^, so the mask is (seed + 7i) mod 255. With seed 250 and i
				// = 1, the mask is 257 mod 255 = 2.
				chars[i] = (System.Char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
			}
			return new System.String(chars);
		}
	}
	[Command("TableTheme.Export")]
	public class ExportTableThemeCommand : TableThemeCommandHandler
	{
		public override void Run()
		{
			var dialog = new SaveFileDialog(Localizer.GetText(Decode("¼ifbz{\r~PZS#\u0019<>\u000F\u000C^2\u0006õãáîõÉÍÚØ\u0097¿«µ\u0085¡\u0087\u0099\u0099", "Û\u0003WÂ\u0081i¦âÐÃ"), 0, false));
			dialog.CurrentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			dialog.Filters.Add(new FileDialogFilter(Localizer.GetText(Decode("ßËÈÜØÙë\u0098²¸\u008D\u008D»\u009E\u0098hi=N@JCSn02><&\u000E\u0002\u00108æùòêöÖÙÝÔ¬", ""), 0, false), new[] { FilterPattern }));
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			// The suggested name is a fixed prefix, the current local time in a fixed format, a
			// separator, and the theme Extension.
			dialog.InitialFileName = Decode("\u0019%!3\u0003@", "\u0081/ÒÆ\u0095LÝ") + System.DateTime.Now.ToString(Decode("qvod\tf\u007F\u0014$#", "¯Q\u001DéK¿_®\u008B")) + Decode("±", "OÂ`-êZ") + Extension;
			if (dialog.Run())
			{
				var fileName = dialog.FileName;
				// The text is built before writing. A write failure is only logged; the user sees
				// no dialog.
				var content = TableThemeSettings.Export();
				try
				{
					System.IO.File.WriteAllText(fileName, content);
				}
				catch (System.Exception ex)
				{
					Logger.LogError(LogEntry.Format(System.String.Concat(Decode("$\u0001\0\u0010çªÿ÷ë\u0086ÚÆÒ¶¬ð\u0083¿\u0087\u0080\u0096®jl}rZLM_U&f\u000C#/\u0016\u000E\u001C\rÔïëøù\u0083ÞÞ\u0098Û¯¾¿û\u0083\u009AÐ½\u00ADIC.\u0011", ""), $"{ex}"), System.Array.Empty<System.Object>()), 125);
				}
			}
		}
		/// <summary>
		/// The same XOR routine as in the import command. It is private to this class, so each
		/// class that needs it declares its own.
		/// </summary>
		static string Decode(System.String text, System.String key)
		{
			var seed = (System.Char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
			var chars = text.ToCharArray();
			for (System.Int32 i = 0x0; i < chars.Length; i++)
			{
				chars[i] = (System.Char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
			}
			return new System.String(chars);
		}
	}
	[Command("TableTheme.ClearAttributes")]
	public class ClearTableThemeAttributesCommand : TableThemeCommandHandler
	{
		public override void Run()
		{
			// Needs no file or dialog; it delegates straight to the table theme settings.
			TableThemeSettings.ClearAttributes();
		}
	}
	/// <summary>
	/// A base command handler for the notes theme commands.
	/// </summary>
	public class NotesThemeCommandHandler : CommandHandler
	{
		/// <summary>
		/// Can run while a notes theme manager is available.
		/// </summary>
		public override bool CanRun(CommandInfo info)
		{
			// Runs when a notes manager exists and either no CommandInfo is given or its Flags are
			// non-zero.
			return Manager != null && (info == null || (int)info.Flags != 0);
		}

		/// <summary>
		/// The XOR routine described for the table import command. Because it is private, derived
		/// classes cannot call it. FilterPattern reads Extension, so Extension must stay declared
		/// above it, or static initialisation would give FilterPattern a null Extension.
		/// </summary>
		static string Decode(System.String text, System.String key)
		{
			var seed = (System.Char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
			var chars = text.ToCharArray();
			for (System.Int32 i = 0x0; i < chars.Length; i++)
			{
				chars[i] = (System.Char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
			}
			return new System.String(chars);
		}

		/// <summary>
		/// Runs the command.
		/// </summary>
		protected override void Run(CommandInfo info)
		{
			// Subclasses override Execute instead of Run. The CommandInfo is therefore dropped
			// here and never reaches them.
			Execute();
		}

		/// <summary>
		/// Performs the command's action.
		/// </summary>
		public virtual void Execute()
		{
		}

		public override bool IsCheckable => false;

		public override bool IsBrainRequired => false;

		/// <summary>
		/// Gets the notes theme manager.
		/// </summary>
		public NotesThemeManager Manager => ThemeManagers.NotesThemes;

		/// <summary>
		/// The dialog service.
		/// </summary>
		protected readonly DialogService Dialogs = AppServices.Dialogs;

		/// <summary>
		/// The logger.
		/// </summary>
		protected static readonly ILogger Logger = LogManager.GetLogger(Decode("!\u0014æÈãùöÈ\u0083ðÞ±¢¤¸®Ë¯\u009C\u0097oh~sm\u000Bb\\N$;\u001B>8\t\u000E1\u0016íêïûøáËÂÝ", "^b>vS;\u001Eò\u008D®\u001D*ß"));

		/// <summary>
		/// The notes theme file extension.
		/// </summary>
		public static string Extension = Decode("", "");

		/// <summary>
		/// The file dialog filter pattern.
		/// </summary>
		public static string FilterPattern = Platform.IsWindows ? Extension : System.String.Concat(Decode("id", "¨nYÒrQÖº"), Extension);
	}
	[Command("NotesTheme.Copy")]
	public class CopyNotesThemeCommand : NotesThemeCommandHandler
	{
		public override void Execute()
		{
			Manager.Copy();
		}
	}
	[Command("NotesTheme.Paste")]
	public class PasteNotesThemeCommand : NotesThemeCommandHandler
	{
		public override bool CanRun(CommandInfo info)
		{
			// Replaces the base check entirely, so only a theme on the clipboard matters here and
			// Flags are ignored. The ?. keeps a null Manager from throwing.
			return Manager?.GetClipboardTheme() != null;
		}

		public override void Execute()
		{
			Manager.Paste();
		}
	}
	[Command("NotesTheme.PasteColors")]
	public class PasteNotesThemeColorsCommand : NotesThemeCommandHandler
	{
		public override bool CanRun(CommandInfo info)
		{
			// The same clipboard test as Paste, since both need a theme on the clipboard to read
			// from.
			return Manager?.GetClipboardTheme() != null;
		}

		public override void Execute()
		{
			Manager.PasteColors();
		}
	}
	[Command("NotesTheme.Export")]
	public class ExportNotesThemeCommand : NotesThemeCommandHandler
	{
		public override void Execute()
		{
			var dialog = new SaveFileDialog(Localizer.GetText(Decode("6\u0010áëáò²íÅÅÝÌ\u0092¥±¶\u0087Çµ\u008F\u008Ei\u007F`UM]UDm15??'\u0001\u0003\u0013", "¾H</ÏD\u008Eç\u0014"), 0, false));
			dialog.CurrentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			dialog.Filters.Add(new FileDialogFilter(Localizer.GetText(Decode("ÝÉÆÂÚÛí\u0084¾¬º\u0095¹\u009C\u009Eno?VpRHGh60<2\u0018\u000C\0\u0016>äûìäôÔßÛÖ®", ""), 0, false), new[] { FilterPattern }));
			dialog.ActiveFilter = dialog.Filters[0];
			dialog.Multiselect = false;
			// Built like the table export name: a prefix, the formatted current time, a separator,
			// and Extension.
			dialog.InitialFileName = Decode("ÃãçÉÉ\u009E", "") + System.DateTime.Now.ToString(Decode("", "ÏNs\u001CÎ\u008Fà")) + Decode("`", "") + Extension;
			if (dialog.Run())
			{
				var fileName = dialog.FileName;
				// Taken from the manager just before writing. As with the table export, a failed
				// write is only logged.
				var content = Manager.Export();
				try
				{
					System.IO.File.WriteAllText(fileName, content);
				}
				catch (System.Exception ex)
				{
					Logger.LogError(LogEntry.Format(System.String.Concat(Decode("\u0088½¬\u008C\u0083Î\u009B\u0093p+ekISK\u0015r,>4+\u000B\u000E\u0008\u0019\u001EÆàñûñÂ\u0082ðÏ³ºª¸©°\u0083\u0097\u0094d({y=@BAR`&=u\u00160%?Bu", "\u008D\u0089`TGq¼×"), $"{ex}"), System.Array.Empty<System.Object>()), 102);
				}
			}
		}
		/// <summary>
		/// The XOR routine again, declared here because the base copy is private.
		/// </summary>
		static string Decode(System.String text, System.String key)
		{
			var seed = (System.Char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
			var chars = text.ToCharArray();
			for (System.Int32 i = 0x0; i < chars.Length; i++)
			{
				chars[i] = (System.Char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
			}
			return new System.String(chars);
		}
	}
	[Command("NotesTheme.Import")]
	public class ImportNotesThemeCommand : NotesThemeCommandHandler
	{
		public override void Execute()
		{
			var x = new OpenFileDialog(Localizer.GetText(Decode("ÛÏÌØÔ¥ç\u009E¸ª\u0080\u009F§\u0092gdu9WH\\\\H5\u0006 \"8\u00178\u0006\0ìâÈüðÆ", "à×%Á\u009C/¡"), 0, false));
			x.CurrentFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop);
			x.Filters.Add(new FileDialogFilter(Localizer.GetText(Decode("ÈúûÍÇÈ\u0098ó«¿·ª´\u008F\u008B\u0098\u0099*E}mET}AE//\u001713\u0003)\u0011\u0008áûùçêÌÃÝ", "ò%ï\u0084¨\n}~X"), 0, false), new[] { FilterPattern }));
			x.ActiveFilter = x.Filters[0];
			x.Multiselect = false;
			if (x.Run())
			{
				var fileName = x.FileName;
				string content = null;
				try
				{
					// On failure content stays null, and the import below is skipped.
					content = System.IO.File.ReadAllText(fileName);
				}
				catch (System.Exception ex)
				{
					// Uses the base handler's Dialogs service. The second text takes the file name
					// as its one argument.
					Dialogs.ShowError(Localizer.GetText(Decode("ÊüýÏÅÖ\u0096ñ©¹±¨¶\u0081\u0095\u009A\u009B(DykM[DgL*.??\u000C", "þOåZ½\u0004\u001B@é¾ô"), 0, false), Localizer.GetText(Decode("¤\u008E\u008F\u0099\u0093c%\\vTB]aT&'4v\u0016\u000B\u001D\u001B\töÙâøüÉÉÞ", ""), 1, new[] { fileName }));
					Logger.LogError(LogEntry.Format(System.String.Concat(Decode("", "\u009AE\u0007ô\t"), fileName, Decode("", ""), $"{ex}"), System.Array.Empty<System.Object>()), 134);
				}
				if (content != null)
				{
					ThemeManagers.NotesThemes.Import(content);
				}
			}
		}
		/// <summary>
		/// The same XOR routine as in the other classes.
		/// </summary>
		static string Decode(System.String text, System.String key)
		{
			var seed = (System.Char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
			var chars = text.ToCharArray();
			for (System.Int32 i = 0x0; i < chars.Length; i++)
			{
				chars[i] = (System.Char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
			}
			return new System.String(chars);
		}
	}
	/// <summary>
	/// Command search command.  Opens the search box in the main window.
	/// </summary>
	[Command("Options.CommandSearch")]
	public class CommandSearchCommand : CommandHandler
	{
		public override bool CanRun(CommandInfo info)
		{
			return CommandHandler.IsBrainOpen;
		}

		protected override void Run(CommandInfo info)
		{
			// Closes the open editors first, then clears the search panel, focuses the search box,
			// and finally sets its starting text.
			CommandHandler.MainWindow.Plex.CloseEditors(false);
			SearchPanel.Reset();
			CommandHandler.MainWindow.SearchBox.SetFocus();
			CommandHandler.MainWindow.SearchBox.Text = Decode("÷", "m@6ô¶TïPW\u001F");
		}

		public override bool IsBrainRequired => false;

		/// <summary>
		/// The same XOR routine, used here only for the search box text.
		/// </summary>
		static string Decode(System.String text, System.String key)
		{
			var seed = (System.Char)(key[0x0] + key[0x1] + key[0x2] + key[0x3]);
			var chars = text.ToCharArray();
			for (System.Int32 i = 0x0; i < chars.Length; i++)
			{
				chars[i] = (System.Char)(chars[i] ^ (seed + i * 0x7) % 0xFF);
			}
			return new System.String(chars);
		}
	}
	/// <summary>
	/// Hide private thoughts command.  Toggles whether private thoughts are shown.
	/// </summary>
	[Command("Options.HidePrivateThoughts")]
	public class HidePrivateThoughtsCommand : CommandHandler
	{
		public override bool CanRun(CommandInfo info)
		{
			return CommandHandler.HasActiveBrain;
		}

		public override bool IsChecked(CommandInfo info)
		{
			// Shows as checked only while a brain is active and the configuration currently shows
			// private thoughts.
			return CommandHandler.HasActiveBrain && (
			((UIConfiguration)CommandHandler.Configuration).ShowPrivateThoughts);
		}

		protected override void Run(CommandInfo info)
		{
			// The new value is the inverse of the current setting, read before anything changes.
			var showPrivateThoughts = !((UIConfiguration)CommandHandler.Configuration).ShowPrivateThoughts;
			var selectedIds = CommandHandler.Selection.SelectedIds;
			if (selectedIds.Count > 0)
			{
				// Takes personal thoughts out of the selection in both directions of the toggle,
				// so the selection never keeps a personal thought after the views reload.
				var personalIds = selectedIds.Where(thoughtId => 
					((UIConfiguration)CommandHandler.Configuration).GetThoughtInfo(thoughtId).Thought.ACType == ACTypes.Personal).ToList();
				CommandHandler.Selection.Unselect(personalIds, false);
			}
			// Any pending edit is committed before the setting changes and the windows reload, so
			// the reload does not drop it.
			if (((UIConfiguration)CommandHandler.Configuration).ActiveEditor != null)
			{
				((UIConfiguration)CommandHandler.Configuration).ActiveEditor.Commit();
			}
			((UIConfiguration)CommandHandler.Configuration).SetShowPrivateThoughts(showPrivateThoughts);
			// Every window returned here reloads its view around its own brain's active thought,
			// so each one reflects the new setting.
			foreach (var window in BrainWindows.GetWindows(
				System.Guid.Empty))
			{
				window.Plex.Reload(((UIConfiguration)window.Configuration).Brain.Id, ((UIConfiguration)window.Configuration).Brain.ActiveThoughtId, false);
			}
		}
	}
	/// <summary>
	/// Language selection.
	/// </summary>
	[Command("Options.LanguageSettings")]
	public class LanguageSettingsCommand : CommandHandler
	{
		public override bool IsCheckable => false;

		public override bool IsBrainRequired => false;

		protected override void Run(CommandInfo info)
		{
			// Opens the translator dialog with the main desktop window as its owner; no brain is
			// needed.
			TranslatorDlg.Show(DesktopApp.Window);
		}
	}
}
