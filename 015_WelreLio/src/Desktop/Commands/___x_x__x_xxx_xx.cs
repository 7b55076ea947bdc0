/*
 * Defines the application-level commands. Each class is registered under the string in its
 * CommandId attribute and derives from AppCommand. Overrides of IsHidden, IsSearchable, CanExecute
 * and CanBindShortcut decide where a command shows up and when it can run. Execute carries out the
 * action through App services, CommandManager, dialogs or the active window. Several classes hold
 * their own private copy of the same Decode helper, which turns XOR-encoded string literals back
 * into text before they reach Localizer, the clipboard or the UI.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using WelreLio.Core.Settings;
using WelreLio.Sys;
using Xwt;

namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Asks for a single folder and writes the current bindings into it. The file name joins a
    /// localized string with a second decoded string.
    /// </summary>
    [CommandId("Application.ExportBindings")]
    public class ExportBindingsCommand : AppCommand
    {
        public override bool IsHidden => false;

        protected override void Execute(CommandContext context)
        {
            var dialog = new SelectFolderDialog(Localizer.GetText(Decode("", "W¹ïA:0®\u009A"), 0, false));
            dialog.Multiselect = false;
            // Run reports whether the user confirmed. Cancelling skips the save, so no file is
            // written.
            if (dialog.Run())
            {
                // Path.Combine places the file directly inside the folder the user picked.
                CommandManager.SaveBindings(Path.Combine(dialog.Folder, Localizer.GetText(Decode("\t=:\u000E\u0006\u0017Y;ýüüèÕêÆØÙ\u00AD¥µªÎ¡\u0087\u0099\u0099jj\u007F|", "Õ/ßhË\n¨"), 0, false) + Decode("", "^\u00020QDÌV")));
            }
        }

        /// <summary>
        /// Reverses a character-wise XOR. Applying it twice with the same key returns the original
        /// text, and empty text gives an empty string.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // Only the first four key characters count, so a key shorter than four throws
            // IndexOutOfRangeException. Their sum is cast to char, which wraps it modulo 65536.
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var j = 0; j < array.Length; j++)
            {
                // Because % binds tighter than ^, the mask is (num + 7j) mod 255, which stays in
                // 0..254. For example, with num = 300 the masks are 45, 52 and 59 for j = 0, 1 and
                // 2.
                array[j] = (char)(array[j] ^ (num + j * 7) % 255);
            }
            return new string(array);
        }
    }

    /// <summary>
    /// Hides the application through the platform layer. IsHidden and IsSearchable both simply
    /// follow Platform.IsMac.
    /// </summary>
    [CommandId("Application.Hide")]
    public class HideCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            App.Platform.HideApplication();
        }

        public override bool IsHidden => Platform.IsMac;

        public override bool IsSearchable => Platform.IsMac;
    }

    /// <summary>
    /// Hides the other applications through the platform layer. Its flags follow Platform.IsMac,
    /// like HideCommand.
    /// </summary>
    [CommandId("Application.HideOthers")]
    public class HideOthersCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            App.Platform.HideOtherApplications();
        }

        public override bool IsHidden => Platform.IsMac;

        public override bool IsSearchable => Platform.IsMac;
    }

    /// <summary>
    /// Shows all applications again, undoing HideOthers, and follows Platform.IsMac in the same
    /// way.
    /// </summary>
    [CommandId("Application.ShowAll")]
    public class ShowAllCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            App.Platform.ShowAllApplications();
        }

        public override bool IsHidden => Platform.IsMac;

        public override bool IsSearchable => Platform.IsMac;
    }

    /// <summary>
    /// Imports bindings from a single chosen file.
    /// </summary>
    [CommandId("Application.ImportBindings")]
    public class ImportBindingsCommand : AppCommand
    {
        public override bool IsHidden => false;

        protected override void Execute(CommandContext context)
        {
            var dialog = new OpenFileDialog(Localizer.GetText(Decode("½hicyz\nb_I/5:\u00175\r\u000E\u0018\u0016\u0018õ£ÀòÖÅÕ", "\u0081«XtãOà"), 0, false)) { Multiselect = false };
            if (dialog.Run())
            {
                // The steps run in order: load the chosen file, persist with the no-argument
                // SaveBindings, then refresh the menu. The saved copy and the menu shortcuts
                // therefore both reflect the import.
                CommandManager.LoadBindings(dialog.FileName);
                CommandManager.SaveBindings();
                BindingsMenu.Refresh();
            }
        }

        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var j = 0; j < array.Length; j++)
            {
                array[j] = (char)(array[j] ^ (num + j * 7) % 255);
            }
            return new string(array);
        }
    }

    /// <summary>
    /// Puts the names of all non-hidden commands on the clipboard, sorted and joined by a decoded
    /// separator.
    /// </summary>
    [CommandId("Application.ListAllCommands")]
    public class ListAllCommandsCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            var allCommands = CommandManager.AllCommands;
            var invocableCommands = new List<AppCommand>();
            // Keeps every command whose IsHidden is false, in CommandManager's order, before
            // projecting to names.
            foreach (var command in allCommands)
            {
                if (command.IsHidden)
                {
                    continue;
                }

                invocableCommands.Add(command);
            }

            var allNames = invocableCommands
                .Select(cmd => cmd.Name)
                .ToList();

            // List<string>.Sort with no comparer uses the default culture-sensitive string
            // comparison.
            allNames.Sort();

            Clipboard.SetText(string.Join(Decode("Ô", "\u0081³aHA"), allNames));
        }

        /// <summary>
        /// Cannot be bound to a shortcut, and IsSearchable below keeps it out of search too.
        /// </summary>
        public override bool CanBindShortcut(CommandContext context)
        {
            return false;
        }

        public override bool IsHidden => false;

        public override bool IsSearchable => false;

        /// <summary>
        /// Same XOR decoding as in ExportBindingsCommand.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var j = 0; j < array.Length; j++)
            {
                array[j] = (char)(array[j] ^ (num + j * 7) % 255);
            }
            return new string(array);
        }
    }

    [CommandId("Application.ManageEndpoints")]
    public class ManageEndpointsCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            // Opens the endpoints dialog owned by the current BrainWindow.
            new EndpointsDialog().Show(BrainWindow.Current);
        }
    }

    [CommandId("Application.SearchCommandsAndPreferences")]
    public class SearchCommandsAndPreferencesCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            // The palette is opened first so ActiveView has a search box. It is then focused and
            // its text is set to a decoded prefix.
            CommandPalette.Open();

            AppCommand.ActiveView.SearchBox.SetFocus();
            AppCommand.ActiveView.SearchBox.Text = Decode("\u001F", "ìCY¦[·BëPæT");
        }

        public override bool CanExecute(CommandContext context)
        {
            // Guards Execute, which dereferences ActiveView without a null check.
            return AppCommand.HasActiveView;
        }

        /// <summary>
        /// Same XOR decoding as the other commands.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var j = 0; j < array.Length; j++)
            {
                array[j] = (char)(array[j] ^ (num + j * 7) % 255);
            }
            return new string(array);
        }
    }

    [CommandId("Application.OpenLogDirectory")]
    public class OpenLogDirectoryCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            var logDir = App.Logging.GetLogDirectory();

            // CreateDirectory does nothing if the folder exists. It ensures the folder is there
            // before the shell is asked to open it, even if no log has been written yet.
            Directory.CreateDirectory(logDir);

            ShellHelper.OpenFolder(logDir);
        }

        public override bool IsHidden => false;
    }

    [CommandId("Application.ContactUs")]
    public class ContactUsCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            // Shows a message box whose two arguments are decoded and then localized.
            App.Dialogs.ShowMessage(Localizer.GetText(Decode("LfwqKL\u001Cz/):4?\u0017?\u0002V+ïùøþ", "~G,\u0016Çü2ø\t"), 0, false), Localizer.GetText(Decode("ӒɅ", "IÝèL\tJþ·\u0013"), 0, false));
        }

        /// <summary>
        /// Same XOR decoding as the other commands.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var j = 0; j < array.Length; j++)
            {
                array[j] = (char)(array[j] ^ (num + j * 7) % 255);
            }
            return new string(array);
        }

        public override bool IsHidden => false;
    }

    [CommandId("Application.Preferences")]
    public class PreferencesCommand : AppCommand
    {
        /// <summary>
        /// Static so other code can open the dialog at a chosen page. The ?. skips the focus step
        /// when no view is active, and the dialog runs against ParentWindow.
        /// </summary>
        public static void ShowPreferences(PreferencesPage page = PreferencesPage.General)
        {
            AppCommand.ActiveView?.SearchBox.SetFocus();
            var preferences = new PreferencesDialog(page, null);
            preferences.Run(AppCommand.ParentWindow);
        }

        protected override void Execute(CommandContext context)
        {
            ShowPreferences(PreferencesPage.General);
        }
    }

    /// <summary>
    /// Inherits Execute from QuitCommandBase. Only its visibility flags are set here, following
    /// Platform.IsMac.
    /// </summary>
    [CommandId("Application.Quit")]
    public class QuitCommand : QuitCommandBase
    {
        public override bool IsHidden => Platform.IsMac;

        public override bool IsSearchable => Platform.IsMac;
    }

    [CommandId("Application.RevertBindings")]
    public class RevertBindingsCommand : AppCommand
    {
        public override bool IsHidden => false;

        public override bool IsSearchable => false;

        protected override void Execute(CommandContext context)
        {
            // Resets the bindings, loads them through the no-argument LoadBindings, and then
            // refreshes the menu so it shows the reverted shortcuts.
            CommandManager.ResetBindings();
            CommandManager.LoadBindings();
            BindingsMenu.Refresh();
        }
    }

    [CommandId("Application.ShowAccountInfo")]
    public class ShowAccountInfoCommand : AppCommand
    {
        public override bool CanExecute(CommandContext context)
        {
            // Guards Execute, which dereferences BrainWindow.Current.
            return BrainWindow.Current != null;
        }

        protected override void Execute(CommandContext context)
        {
            BrainWindow.Current.Account.ShowInfo();
        }
    }

    [CommandId("Application.Test")]
    public class TestCommand : AppCommand
    {
        /// <summary>
        /// Evaluated once when the class is initialized. It is true only when the entry assembly's
        /// major version is 0, and it drives all four gates below.
        /// </summary>
        private static readonly bool IsDevelopmentBuild = Assembly.GetEntryAssembly().GetName().Version!.Major == 0;

        protected override void Execute(CommandContext context)
        {
            // Resolves the SelfTest service from App.Services and runs it.
            App.Services.Get<WelreLio.Core.SelfTest>().Run();
        }

        public override bool CanBindShortcut(CommandContext context)
        {
            return IsDevelopmentBuild;
        }

        public override bool IsHidden => IsDevelopmentBuild;

        public override bool IsSearchable => IsDevelopmentBuild;

        public override bool CanExecute(CommandContext context)
        {
            return IsDevelopmentBuild;
        }
    }

    [CommandId("Application.Tips")]
    public class TipsCommand : AppCommand
    {
        protected override void Execute(CommandContext context)
        {
            // Returns early when there is no main window or a tips window is already open, so only
            // one is shown at a time.
            if (BrainWindow.Current == null || TipsWindow.IsOpen)
            {
                return;
            }

            var tipsWindow = new TipsWindow(BrainWindow.Current.Content);
            tipsWindow.Initialize();
            var selectedElementFrame = App.Platform.GetWindowFrame(BrainWindow.Current.Content);
            // Places the tips window relative to the main window's frame. For a frame at (100,
            // 50), the window lands at (120, 150).
            tipsWindow.X = selectedElementFrame.X + 20;
            tipsWindow.Y = selectedElementFrame.Y + 20 + 80;
            tipsWindow.Show();
        }

        public override bool CanExecute(CommandContext context)
        {
            return BrainWindow.Current != null;
        }
    }

    [CommandId("Application.ToggleInternalMode")]
    public class ToggleInternalModeCommand : AppCommand
    {
        public override string Title
        {
            get
            {
                // Single throws if there is no working mode for CurrentScope or more than one. The
                // title text depends on whether that mode is InternalMode.
                var currentMode = App.Settings.GetWorkingModes()
                    .Single(m =>
                        m.Scope == WorkingModeSetting.CurrentScope);

                if (currentMode.Mode == WorkingModeSetting.InternalMode)
                {
                    return Decode("âÇÂÛÜª¯ü\u0098\u0090\u0097\u0082\u009C\u009Fe\u007F{vN\t}BU7)9\u000C0/\u0003\0\u001EðçñûÓÊÈÖ", "Ñ\u00A0\u0005*ðMI2");
                }
                else
                {
                    return Decode("tQ(!24\u0005F.\u0006\rèâñøÔÎÁÛ\u0092\u0090½¸¬¼\u008E¹\u009B«qeum|RD[U\u000F&42", "g\u009FÃlî=(");
                }
            }
        }

        protected override void Execute(CommandContext context)
        {
            // Flips the current scope's mode between InternalMode and NormalMode and saves it
            // before restarting.
            var mode = App.Settings.GetWorkingModes()
                .Single(m => m.Scope == WorkingModeSetting.CurrentScope);

            if (mode.Mode == WorkingModeSetting.InternalMode)
            {
                mode.Mode = WorkingModeSetting.NormalMode;
            }
            else
            {
                mode.Mode = WorkingModeSetting.InternalMode;
            }

            App.Settings.SaveWorkingMode(mode);

            // Shows a decoded message when Restart(true) returns false.
            if (!App.Platform.Restart(true))
            {
                App.Dialogs.ShowMessage(
                    Decode("", "Òã«.Iï"),
                    Decode("\u0005\u000C\u001FQ\u0015\nõù´éÇÚÄÖÌ±ì§²\u0084È\u008E\u0086\u008Diep{UA@X\u001D\"$ y\u0014\u000F\u000BU\u001FëëÿÿúÕ\u008DÀÔâ½±¼»Å\u0089\u0095\u009Cgjd9", "$Èyõûy"));
            }
        }

        public override bool CanBindShortcut(CommandContext context)
        {
            // Binding, searching and executing are all limited to internal users, while IsHidden
            // is always false.
            return IsInternalUser;
        }

        /// <summary>
        /// Same XOR decoding as the other commands.
        /// </summary>
        private static string Decode(string text, string key)
        {
            var num = (char)(key[0] + key[1] + key[2] + key[3]);
            var array = text.ToCharArray();
            for (var j = 0; j < array.Length; j++)
            {
                array[j] = (char)(array[j] ^ (num + j * 7) % 255);
            }
            return new string(array);
        }

        public override bool IsHidden => false;

        public override bool IsSearchable => IsInternalUser;

        public override bool CanExecute(CommandContext context)
        {
            return IsInternalUser;
        }

        private bool IsInternalUser
        {
            get
            {
                // SingleOrDefault gives null when the current user has no flag, which yields
                // false. It throws if there is more than one flag for that user.
                var flag = App.Settings.UserFlags
                    .SingleOrDefault(f => f.UserId == App.CurrentUserId);

                return flag != null && flag.IsInternal;
            }
        }
    }
}
