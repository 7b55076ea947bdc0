// Gap: the shortcuts panel of the preferences window's fifth page (PreferencesShortcutsPanel), declared nowhere. The window
// (__xxxx_xx_xxx_xxxx__xx.3.cs) makes it with itself and calls its page-shown method when the page is shown; the window's
// helper piece (.2) takes its static title of a command for the toolbar-visibility items, and MenuNode.cs its static
// formatting of a shortcut. Its role is that of Desktop/ShortcutEditorPanel.cs (GetCommandTitle, FormatBinding, a list of
// the customizable commands with their shortcuts, refilled when shown), which builds on types declared nowhere: here it
// stands on the built command register (CommandManager.Commands), AppCommand's title and input bindings and the built
// shortcut binding CommandedKeyBinding. The modifier symbols are the ones that file writes plainly (its Windows
// names are hidden strings and stay out).
using System.Linq;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public class PreferencesShortcutsPanel : VBox
    {
        readonly Window window;

        readonly DataField<string> titleField = new DataField<string>();

        readonly DataField<string> shortcutField = new DataField<string>();

        readonly ListStore store;

        readonly ListView list;

        public PreferencesShortcutsPanel(Window window)
        {
            this.window = window;
            store = new ListStore(titleField, shortcutField);
            list = new ListView(store) { HeadersVisible = false };
            list.Columns.Add("", titleField).Expands = true;
            list.Columns.Add("", shortcutField);
            PackStart(list, true);
        }

        public void ___x_x____xx_xx__x_xx_xx()
        {
            store.Clear();
            foreach (AppCommand command in CommandManager.Commands.Where(command => command.IsCustomizable).OrderBy(command => command.Name))
            {
                int row = store.AddRow();
                store.SetValue(row, titleField, _x_x_x_x__xxxx__xxx__xx(command));
                store.SetValue(row, shortcutField, _______xxxx_xx_x_x_x_xx_(command.InputBindings.OfType<CommandedKeyBinding>().FirstOrDefault()));
            }
        }

        public static string _x_x_x_x__xxxx__xxx__xx(AppCommand command)
        {
            return command.Title;
        }

        public static string _______xxxx_xx_x_x_x_xx_(CommandedKeyBinding binding)
        {
            if (binding == null)
            {
                return "";
            }
            string text = "";
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Alt))
            {
                text += '⌥';
            }
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Shift))
            {
                text += '⇧';
            }
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Command))
            {
                text += '⌘';
            }
            if (binding.Modifiers.HasFlag(KeyboardKeyModifiers.Control))
            {
                text += '⌃';
            }
            return text + binding.Key.ConfigurationString;
        }
    }
}
