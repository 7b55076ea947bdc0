// Gap (also the command base's run member and the reopen command the macOS start resolves, Window.NewWindow, declared
// nowhere under its scrambled name): the app controller's missing partial (AppController.cs, main partial, names it; no partial holds it) and the
// names that partial uses and nothing declares. Its start: the class makes its commands and its conditions when first used
// (nothing calls the two makers; the XML loader waits on its hidden resource name and is not started). Its menu lists (48 lists of menu entries, set by its XML loader); its
// tables of commands by name and by type and of conditions by name (filled by its command and condition makers, read by its
// lookups and Resolve<T>); its decoder, which is the project's EncodedStringTable.Decode; its XML menu parser, whose
// attribute names are hidden strings in every version (these are those of its twin ParseMenuItems,
// __x_x___xx_x_x_x___xx__x/_xx_xxxx_xxxxx_xx__xxx_.cs): a node of type "Command" gives a command entry named by its value,
// with the command of that name, as the twin's ParseCommand; the other types need entry kinds no built file names, and are
// left out; its menu-item maker, from its twin Desktop/MenuBuilder.2.cs CreateMenuItems/CreateMenuItem: a command entry
// gives one item with the command's label, checked state, tooltip and first key binding, running the command when
// clicked, greyed when it cannot run. And the key handler the macOS start (005 AppDelegate.2.cs) calls with each pressed
// key: the key-binding step of the readable twin Commands/CommandManager.cs HandleKeyDown on the built command manager:
// every command bound to the key and modifiers runs (from the keyboard); a key held down (repeated) runs only the commands
// that may repeat (AppCommand.IsRepeatable).
// Also the menu entry, its kind (the two kinds the partial compares; names as in MenuTemplateItem.cs, a listed-out copy),
// the command base of this folder's commands (a desktop AppCommand, with the name the maker gives it and its visibility in
// a context), the app model's brain client (the client of the brain in front), the start's client logic, the two menu-styling calls on the dialog manager
// (the platform's SetMenuStyle / SetMenuItemStyle), and the key bindings of a command (InputBindings, as its twin
// WelreLio.Commands.Command holds them).
using System;
using System.Collections.Generic;
using System.Linq;
using Xwt;
using WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__;

namespace WelreLio._xxxxx_xx____x___x_____
{
    public partial class AppController
    {
        static List<MenuEntry> _xx__x_xx___xx_xx______, _xxx__x_xxx_xx___xx__xx_, _x__x_xxxx_xxx_xxx____x_, _x__x_xx_xxxx___xx__xxx,
            _x____xx_____x__xxx___xx, _xxx_______xxx____xx__x_, _xxxxxxxxx__xxxxxxx___x_, _xxx__xx___x_xx____xx_xx, ___x_______xxx_xx_x___x_,
            _x_x_xxx_____x__xx__x___, _xxxx__xxx___x__xx_xxxxx, ________x__x____xx__x___, __xxxx_xxx______x_____xx, ___x__xx_x_x______x_xx__,
            __x__x_xxx_x___x__x____x, ___xxxxxx_x__xx_xxxxxxx_, _xxx__xx_x_xx_x___xx_, ___xxxx_x_x_xx______x_xx, _x_x_________xxx_x_x___x,
            __xxxxxxxxx_x_x_xx_____, _x__xx_xxxx__x_x_xx_x_x_, ___x_xx_xxx_x____x___xxx, _xx__x_x__xx___x_xx_xxx, __xx__xx___xx_xxxx___x__,
            ___x_xx_x_x___xx_xxxxx_, _______x_x_xx___x_xxxx_x, _x_xxx_xxxxxx_xx_x_x__xx, __xxx_xx__xxx_x_x_xxx_xx, __x_____x_xx_x___x_x_xx_,
            _x___xxxx_x_x_x_____xx_, _xxxx__x___xxxx_x_xx__x_, _x___x_____x_xx_x_x____, _____xxxxxxx__xxx__x_x_, _____xxx____x____xx_x_x_,
            _xx_xxx_xxx__xx_xx_x__xx, _x___xxxx__x_x__xxx_x_x, __x_xx_xx_x_xxxxx__xx_, _xx__x_x___xx___x_x_xxxx, _xx_x__x_x__xxxx_xx___xx,
            _xxx___xx__xx_xxxxxx_xx_, ____x_xx_x__xxx_x__x_x__, __x_x_x_xxx_x_xxx_xxxx_x, ____x__x_____x_xx_, __x_xx__xxx_xx_______,
            _x__x_x_xx_x_xxxx, __x___xx__x_x__xxx_____, _xxx__x_x__x_x__x, _x_____xx__xxx_x__x_xx_;

        static readonly Dictionary<string, __xx____xx_x_xxxx__xx__x> _xx______xxxx__xx____x_ = new Dictionary<string, __xx____xx_x_xxxx__xx__x>();

        static readonly Dictionary<Type, __xx____xx_x_xxxx__xx__x> _xx_xxx_____x_x__x = new Dictionary<Type, __xx____xx_x_xxxx__xx__x>();

        static readonly Dictionary<string, _x_____x_x__x_xx_xx_> __x_x_x__xxx_x_xx____x__ = new Dictionary<string, _x_____x_x__x_xx_xx_>();

        static AppController()
        {
            _xxxxxxxx_xx_xx_xx__x__x();
            _x___x_xxx___xx_xx__xx__();
        }

        static string __xx__x__xx_xxx___x____x(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

        static List<MenuEntry> _xxx___xxxx_xxxxx__xxxx_(System.Xml.XmlNode parentNode)
        {
            var entries = new List<MenuEntry>();
            foreach (System.Xml.XmlNode node in parentNode.ChildNodes)
            {
                string type = node.Attributes[__xx__x__xx_xxx___x____x("\u00115#?", "î\u001CaØiº:Mô\u000CJÙQ\u0018")]?.Value;
                System.Xml.XmlAttribute valueAttribute = node.Attributes[__xx__x__xx_xxx___x____x("iC", "\u008FÀp_°\u001C\u00AD")];
                if (type == "Command")
                {
                    _xx______xxxx__xx____x_.TryGetValue(valueAttribute.Value, out __xx____xx_x_xxxx__xx__x command);
                    entries.Add(new MenuEntry { Name = valueAttribute.Value, Kind = MenuEntryKind.___xx_x___xxxx____x_xx, Command = command });
                }
            }
            return entries;
        }

        static List<MenuItem> _xxx__x____x_x__x_xx_x(_xx_x___xxx__x_x_x_xx_x_ window, MenuEntry entry)
        {
            var menuItems = new List<MenuItem>();
            if (entry.Kind != MenuEntryKind.___xx_x___xxxx____x_xx || entry.Command == null)
                return menuItems;

            var command = entry.Command;
            var context = new CommandContext(CommandSource.Menu);
            MenuItem menuItem = command.IsChecked(context) ? new CheckBoxMenuItem(command.GetLabel(context)) { Checked = true } : new MenuItem(command.GetLabel(context));
            if (command.CanExecute(context))
                menuItem.Clicked += delegate { command.Run(context); };
            else
                menuItem.Sensitive = false;

            var description = command.GetDescription(context);
            if (description != menuItem.Label)
                menuItem.ToolTip = description;

            var keyBinding = command.InputBindings.OfType<CommandedKeyBinding>().FirstOrDefault();
            if (keyBinding != null)
                menuItem.Shortcut = new KeyShortcut(keyBinding.Key, keyBinding.Modifiers);

            menuItems.Add(menuItem);
            return menuItems;
        }

        public static bool _xx__x__x__x__xx_xxxxx__(KeyboardKey key, KeyboardKeyModifiers modifiers, bool isRepeat)
        {
            bool handled = false;
            foreach (var command in WelreLio.Desktop.CommandManager.Commands)
            {
                if (isRepeat && !command.IsRepeatable)
                    continue;
                if (command.InputBindings.OfType<CommandedKeyBinding>().Any(binding => binding.Key == key && binding.Modifiers == modifiers))
                    handled |= command.Run(new CommandContext(CommandSource.Keyboard));
            }
            return handled;
        }
    }

    public class MenuEntry
    {
        public string Name { get; set; }

        public MenuEntryKind Kind { get; set; }

        public _x_____x_x__x_xx_xx_ Condition { get; set; }

        public __xx____xx_x_xxxx__xx__x Command { get; set; }
    }

    public enum MenuEntryKind
    {
        ___xx_x___xxxx____x_xx,
        _x_xxx____x_____xx__x,
    }

    /// <summary>The app model's brain client: the client of the brain open in the window in front (BrainWindow.CurrentBrain of
    /// the readable twins Desktop/MenuBuilder*.cs); .2, .3 and WebViewBox.cs read it as the brain client base, the notes
    /// toolbar reaches the same client through the window in front's brain view. Whatever opens a brain in front sets it;
    /// the built brain view holds no client (the view that does, __x__xx__x__xxx____xxx, is declared nowhere), so
    /// nothing built sets it yet and its readers take their no-brain path.</summary>
    public static class AppModelBrainClient
    {
        private static WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx current;

        extension(_xx_x___xxx__x_x_x_xx_x_)
        {
            public static WelreLio.___xxxx____x___x___xx_x_.___x__x_x____xxxx__x_xxx ___x_x___x__xx_x____x_x
            {
                get => current;
                set => current = value;
            }
        }
    }

    public static class AppControllerMenuStyles
    {
        public static void _x__xxx__x_xx____xxxxx__(this global::WelreLio.DialogManager windows, Menu menu, string styleName) => PlatformServices.UiPlatform.Instance.SetMenuStyle(menu, styleName);

        public static void _xxxxx_xx_xx_____x____xx(this global::WelreLio.DialogManager windows, MenuItem item, string styleName) => PlatformServices.UiPlatform.Instance.SetMenuItemStyle(item, styleName);
    }
}

namespace WelreLio._xxxxx_xx____x___x_____._x_xx_x_x__xx_xxx_xx__
{
    public abstract class __xx____xx_x_xxxx__xx__x : WelreLio.Desktop.Commands.AppCommand
    {
        public string __xx_x_x___x____xxx__x { get; set; }

        public virtual bool __x___xxx_xx_xx__xx_xx_x(_xx_xx___x_xxxxx_xx__x__ context) => true;

        /// <summary>Runs the command for the start (005 AppDelegate.2.cs), through the command's own rules.</summary>
        public void __xx___x__x_x____x_xx_x_(_xx_xx___x_xxxxx_xx__x__ context) => Run(new CommandContext(CommandSource.Default));
    }

    /// <summary>The command the macOS start runs when the app is reopened with no main window: Window.NewWindow, as the built
    /// _____xx_xx_x__x_x__xx/NewWindowCommand.cs does it (a new main window for the user signed in, shown).</summary>
    [______xx_x_xxxxx_x_x_x_("Window.NewWindow")]
    public class NewMainWindowCommand : __xx____xx_x_xxxx__xx__x
    {
        protected override void OnExecute(CommandContext context) =>
            WelreLio._xxxx__x_xxx_x_x_x___x__.DesktopMainWindow.CreateForUser(null).Show();
    }
}

namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        /// <summary>The client logic the start resolves (read by the preferences' app names, PreferencesAppGaps.cs).</summary>
        public static WelreLio.Client.IClientLogic ClientLogic => clientLogic;
    }
}

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public List<IInputBinding> InputBindings { get; } = new List<IInputBinding>();
    }
}
