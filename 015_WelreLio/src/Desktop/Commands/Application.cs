/*
 * Defines the application-level commands, each bound to an "Application.*" id through CommandId
 * and built by subclassing AppCommand, overriding Execute and, where needed, the ShowInMenu,
 * ShowInSearch, IsAvailable, CanExecute and DisplayName members. The hide, show-all and quit
 * commands are listed only on Mac, because Platform.IsMac gates their menu and search visibility.
 * The key-binding commands change KeyBindings and then call MainMenu.Rebuild, so the menu is
 * rebuilt from the bindings just loaded. Several classes carry their own copy of the same private
 * Decode helper, which produces dialog text, display names, a separator and a URL at runtime.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using WelreLio.KeyboardSearch;
using WelreLio.Sys;
using AppShell;
using AppShell.Menus;
using WelreLio.Commands;
using WelreLio.UI;
namespace WelreLio.Desktop.Commands
{
    /// <summary>
    /// Hides the application through the shell; on platforms other than Mac it is left out of both
    /// the menu and search.
    /// </summary>
    [CommandId("Application.Hide")]
    public class HideCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            App.Shell.HideApplication();
        }
        public override bool ShowInMenu
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
        public override bool ShowInSearch
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
    }
    /// <summary>
    /// Hides the other applications through the shell; like HideCommand it is listed only on Mac.
    /// </summary>
    [CommandId("Application.HideOthers")]
    public class HideOthersCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            App.Shell.HideOtherApplications();
        }
        public override bool ShowInMenu
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
        public override bool ShowInSearch
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
    }
    /// <summary>
    /// Shows all applications again through the shell, listed only on Mac.
    /// </summary>
    [CommandId("Application.ShowAll")]
    public class ShowAllCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            App.Shell.ShowAllApplications();
        }
        public override bool ShowInMenu
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
        public override bool ShowInSearch
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
    }
    /// <summary>
    /// Imports key bindings from a file the user picks; it is kept out of the menu, while
    /// ShowInSearch is left to the base class.
    /// </summary>
    [CommandId("Application.ImportBindings")]
    public class ImportBindingsCommand:AppCommand
    {
        public override bool ShowInMenu
        {
            get {return false;}
        }
        protected override void Execute(CommandContext
        context)
        {
            var openFileDialog=new OpenFileDialog(Localizer.GetText(Decode("z,-?5\u0006F&\u001B\rëùæÛÉÉÊÜÒ¤¹ÿ\u008C¶\u0092\u0081\u0091","ÊL·o7ü¤"),0,false));
            openFileDialog.Multiselect=false;
            // Nothing changes unless the dialog returns true. The chosen file is loaded, the
            // bindings are saved, and only then is the menu rebuilt, so the rebuilt menu reads the
            // imported bindings.
            if(openFileDialog.Run())
            {
                KeyBindings.Load(openFileDialog.FileName);
                KeyBindings.Save();
                MainMenu.Rebuild();
            }
        }
        /// <summary>
        /// Turns text into a new string by XORing each character with a mask taken from key and the
        /// character's position; the input strings are left unchanged.
        /// </summary>
        private static string Decode(string text,string key)
        {
            // Only the first four key characters count, and any beyond them are ignored. A key
            // shorter than four characters throws IndexOutOfRangeException. The sum is cast to
            // char, so it wraps at 65536.
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            var chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                // Since % binds tighter than ^, the mask is (seed+i*7)%255, which runs from 0 to
                // 254. For example, with seed 300 the mask is 45 at i=0 and 52 at i=1. Characters
                // with codes above 254 keep their upper bits.
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }
    }
    /// <summary>
    /// Copies to the clipboard the ids of the commands left out of the menu; it is never available
    /// and is listed in neither the menu nor search.
    /// </summary>
    [CommandId("Application.ListAllCommands")]
    public class ListAllCommandsCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            var commands=KeyBindings.Commands;
            var unlisted=new List<AppCommand>();
            // Collects only the commands whose ShowInMenu is false, checking each one once at the
            // time of the call.
            foreach(var command in commands)
            {
                if(!command.ShowInMenu)
                {
                    unlisted.Add(command);
                }
            }
            var ids=unlisted.Select((item)=>item.Id).ToList();
            // List<string>.Sort uses the default string comparer, which sorts by the current
            // culture.
            ids.Sort();
            // The sorted ids are joined with a decoded separator; if no command qualifies, the
            // clipboard receives an empty string.
            Clipboard.SetText(string.Join(Decode("\u0011","ÁP\u0098pÁÝ"),ids));
        }
        public override bool IsAvailable(CommandContext
        context)
        {
            return false;
        }
        public override bool ShowInMenu
        {
            get {return false;}
        }
        public override bool ShowInSearch
        {
            get {return false;}
        }
        /// <summary>
        /// Same character-by-character XOR helper as in ImportBindingsCommand, with the same rule
        /// that the key needs at least four characters.
        /// </summary>
        private static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            var chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }
    }
    [CommandId("Application.ManageEndpoints")]
    public class ManageEndpointsCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            // Opens the endpoints dialog for the current workspace.
            new EndpointsDialog().Show(Workspace.Current);
        }
    }
    [CommandId("Application.SearchCommandsAndPreferences")]
    public class SearchCommandsAndPreferencesCommand:AppCommand
    {
        /// <summary>
        /// Opens command search, focuses the active window's search box and then prefills it with
        /// "#". This dereferences ActiveWindow directly, which is why CanExecute requires an active
        /// window.
        /// </summary>
        protected override void Execute(CommandContext
        context)
        {
            CommandSearch.Open();
            AppCommand.ActiveWindow.SearchBox.SetFocus();
            AppCommand.ActiveWindow.SearchBox.Text="#";
        }
        public override bool CanExecute(CommandContext
        context)
        {
            return AppCommand.HasActiveWindow;
        }
    }
    [CommandId("Application.OpenLogDirectory")]
    public class OpenLogDirectoryCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            var dirPath=App.Logging.GetLogDirectory();
            // CreateDirectory does nothing if the directory already exists. It runs first, so the
            // folder launcher always gets a path that exists.
            Directory.CreateDirectory(dirPath);
            ShellLauncher.OpenFolder(dirPath);
        }
        public override bool ShowInMenu
        {
            get {return false;}
        }
    }
    [CommandId("Application.ContactUs")]
    public class ContactUsCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            // Shows a message whose title and body are localized from decoded strings.
            App.Dialogs.ShowMessage(Localizer.GetText(Decode("","\t\u0004 ©\u009BÉ¨"),0,false),Localizer.GetText(Decode("6\u0010áëáò²àÅßÌÞ¥¹\u0081¨Ì¤\u0095\u0084\u008Dgjq","¦÷\"±ý\u009E¼Á"),0,false));
        }
        public override bool ShowInMenu
        {
            get {return false;}
        }
        private static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            var chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }
    }
    [CommandId("Application.Preferences")]
    public class PreferencesCommand:AppCommand
    {
        /// <summary>
        /// Public and static, so callers can open the preferences window on a chosen page. The
        /// null-conditional call means a missing active window skips the focus step instead of
        /// throwing.
        /// </summary>
        public static void Show(PreferencesPage
        page=PreferencesPage.General
        )
        {
            AppCommand.ActiveWindow?.SearchBox.SetFocus();
            var preferencesWindow=new PreferencesWindow(page,
                null);
            preferencesWindow.ShowWithParent(AppCommand.ParentWindow);
        }
        protected override void Execute(CommandContext
        context)
        {
            Show(PreferencesPage.General);
        }
    }
    /// <summary>
    /// Takes its behaviour from ExitCommand and only limits visibility to Mac.
    /// </summary>
    [CommandId("Application.Quit")]
    public class QuitCommand:ExitCommand
    {
        public override bool ShowInMenu
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
        public override bool ShowInSearch
        {
            get{return WelreLio.Sys.Platform.IsMac;}
        }
    }
    [CommandId("Application.RevertBindings")]
    public class RevertBindingsCommand:AppCommand
    {
        public override bool ShowInMenu
        {
            get {return false;}
        }
        public override bool ShowInSearch
        {
            get {return false;}
        }
        protected override void Execute(CommandContext
        context)
        {
            // Reset runs before Load, so the bindings are rebuilt from what Load reads rather than
            // merged into the current set. The menu is rebuilt last.
            KeyBindings.Reset();
            KeyBindings.Load();
            MainMenu.Rebuild();
        }
    }
    [CommandId("Application.ShowAccountInfo")]
    public class ShowAccountInfoCommand:AppCommand
    {
        /// <summary>
        /// Execute dereferences Workspace.Current, so the command can run only while a workspace
        /// exists.
        /// </summary>
        public override bool CanExecute(CommandContext
        context)
        {
            return Workspace.Current!=null;
        }
        protected override void Execute(CommandContext
        context)
        {
            Workspace.Current.Account.ShowInfo();
        }
    }
    [CommandId("Application.Test")]
    public class TestCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            App.Services.Get<WelreLio.Core.TestRunner>().Run();
        }
        /// <summary>
        /// Computed once when the type is initialized. An entry assembly with major version 0
        /// counts as a development build, and this single flag gates availability, visibility and
        /// execution.
        /// </summary>
        private static readonly bool isDevelopmentBuild=Assembly.GetEntryAssembly().GetName().Version.Major==0;
        public override bool IsAvailable(CommandContext
        context)
        {
            return isDevelopmentBuild;
        }
        public override bool ShowInMenu
        {
            get {return isDevelopmentBuild;}
        }
        public override bool ShowInSearch
        {
            get {return isDevelopmentBuild;}
        }
        public override bool CanExecute(CommandContext
        context)
        {
            return isDevelopmentBuild;
        }
    }
    [CommandId("Application.Tips")]
    public class TipsCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            // Returns without opening anything when there is no workspace or a tips window is
            // already open, so at most one tips window is opened by this command.
            if(Workspace.Current==null||TipsWindow.IsOpen)
            {
                return;
            }
            var window=new TipsWindow(Workspace.Current.Content);
            window.Initialize();
            var bounds=App.Shell.GetWindowBounds(Workspace.Current.Content);
            // Places the window relative to the workspace content bounds, 20 units right and 100
            // units down (20+80). For bounds at (200,150) it opens at (220,250).
            window.X=bounds.X+20;
            window.Y=bounds.Y+20+80;
            window.Show();
        }
        public override bool CanExecute(CommandContext
        context)
        {
            return Workspace.Current!=null;
        }
    }
    [CommandId("Application.ToggleInternalMode")]
    public class ToggleInternalModeCommand:AppCommand
    {
        /// <summary>
        /// Finds the settings entry for the current user and reports true only if one exists and is
        /// marked internal. SingleOrDefault throws if more than one entry matches.
        /// </summary>
        private bool IsInternalUser
        {
            get
            {
                var user=App.Settings.UserSettings.
                SingleOrDefault((item)=>item.UserId==App.CurrentUserId);
                return user!=null&&user.IsInternal;
            }
        }
        public override string DisplayName
        {
            get
            {
                // The label is chosen from the current internal-mode setting. Single throws if
                // that setting is missing or appears more than once.
                if(App.Settings.GetAll().Single((setting)=>setting.Key==WelreLio.Core.Settings.InternalModeSetting.SettingKey).Value==WelreLio.Core.Settings.InternalModeSetting.On)
                {
                    return Decode("","8î\tpÕV.¶_");
                }
                return Decode("\u0086£¾·\u0080\u0086\u008BØ¼u|\u007FsBI[_R*e\u0001.\t\u0013\r\u001D(ìÚã÷ûÓÎÀÒ\u00AD§\u009D¸º\u0080","\u008D\u009F´ã~.");
            }
        }
        protected override void Execute(CommandContext
        context)
        {
            // Flips the internal-mode setting: On becomes Off, and any other value becomes On. It
            // then saves the setting and requests a restart.
            var value=App.Settings.GetAll().
            Single((setting)=>setting.Key==WelreLio.Core.Settings.InternalModeSetting.SettingKey);
            if(value.Value==WelreLio.Core.Settings.InternalModeSetting.On)
            {
                value.Value=WelreLio.Core.Settings.InternalModeSetting.Off;
            }
            else
            {
                value.Value=WelreLio.Core.Settings.InternalModeSetting.On;
            }
            App.Settings.Save(value);
            // When Restart returns false, the saved setting is kept and a message is shown
            // instead.
            if(!App.Shell.Restart(true))
            {
                App.Dialogs.ShowMessage(Decode("h$;;7/\u0010K \u001CñòççùÇ","\u00912K+\u009Bõªñs|Ìà\u000E\u008Fv3Ã"),Decode("ÎñÐ\u008CÞÏ²¼ï¤¸\u0097\u009F\u0093\u008Bu({~x\u0004JBI,.-4(\n\u0005\u001FX\u0019éÿ´ïÊÌ\u0090ÔÖ¤¢´¿\u0092È\u009B\u0099Ýqmx\u007F\u0001MIPX'?|",""));
            }
        }
        /// <summary>
        /// Availability, search visibility and execution all read IsInternalUser again on every
        /// call, so a change to the user settings takes effect without reloading the command.
        /// </summary>
        public override bool IsAvailable(CommandContext
        context)
        {
            return IsInternalUser;
        }
        private static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            var chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }
        /// <summary>
        /// Never shown in the menu, and reachable through search only by internal users.
        /// </summary>
        public override bool ShowInMenu
        {
            get {return false;}
        }
        public override bool ShowInSearch
        {
            get {return IsInternalUser;}
        }
        public override bool CanExecute(CommandContext
        context)
        {
            return IsInternalUser;
        }
    }
    [CommandId("Application.Tutorials")]
    public class TutorialsCommand:AppCommand
    {
        protected override void Execute(CommandContext
        context)
        {
            // Opens a URL built by Decode, passing true as the launcher's second argument.
            ShellLauncher.OpenUrl(Decode("\u0006\u0001\u0008ó°¾·èÑÚ\u009AÏª¬²¥¿\u008C\u0082Ý\u0099md?ckQCAS $<","ïî\u007F\u0010êN¡oÂlÞ"),true);
        }
        private static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            var chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }
    }
    [CommandId("Application.Upgrade")]
    public class UpgradeCommand:AppCommand
    {
        /// <summary>
        /// Shows a decoded label while an upgrade is pending and falls back to the base display
        /// name otherwise.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if(App.HasPendingUpgrade)
                {
                    return Decode("","Ïíô[Ô`\u0019*");
                }
                return base.DisplayName;
            }
        }
        protected override void Execute(CommandContext
        context)
        {
            // Hands the upgrade off to Upgrader and does no checks of its own.
            Upgrader.StartUpgrade();
        }
        private static string Decode(string text,string key)
        {
            char seed=(char)(key[0]+key[1]+key[2]+key[3]);
            var chars=text.ToCharArray();
            for(int i=0;i<chars.Length;i++)
            {
                chars[i]=(char)(chars[i]^(seed+i*7)%255);
            }
            return new string(chars);
        }
    }
}
