// Gap: the shortcuts panel of the preferences window's fifth page (_x____xx_xx_x_____x_x___), declared nowhere. The window
// (__xxxx_xx_xxx_xxxx__xx.3.cs) makes it with itself and calls its page-shown method when the page is shown; the window's
// helper piece (.2) takes its static title of a command for the toolbar-visibility items, and MenuNode.cs its static
// formatting of a shortcut. Its role is that of Desktop/ShortcutEditorPanel.cs (GetCommandTitle, FormatBinding, a list of
// the customizable commands with their shortcuts, refilled when shown), which builds on types declared nowhere: here it
// stands on the built command register (CommandManager.Commands), AppCommand's title and input bindings and the built
// shortcut binding _x_x__x___x______xxxx. The modifier symbols are the ones that file writes plainly (its Windows
// names are hidden strings and stay out).
using System.Linq;
using WelreLio.Desktop;
using WelreLio.Desktop.Commands;
using Xwt;

namespace WelreLio._x_x_x_________xx_____x
{
    public class _x____xx_xx_x_____x_x___ : VBox
    {
        readonly Window window;

        readonly DataField<string> titleField = new DataField<string>();

        readonly DataField<string> shortcutField = new DataField<string>();

        readonly ListStore store;

        readonly ListView list;

        public _x____xx_xx_x_____x_x___(Window window)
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
                store.SetValue(row, shortcutField, _______xxxx_xx_x_x_x_xx_(command.InputBindings.OfType<_x_x__x___x______xxxx>().FirstOrDefault()));
            }
        }

        public static string _x_x_x_x__xxxx__xxx__xx(AppCommand command)
        {
            return command.Title;
        }

        public static string _______xxxx_xx_x_x_x_xx_(_x_x__x___x______xxxx binding)
        {
            if (binding == null)
            {
                return "";
            }
            string text = "";
            if (binding.__xx__xx_xxx______xx__x.HasFlag(KeyboardKeyModifiers.Alt))
            {
                text += '⌥';
            }
            if (binding.__xx__xx_xxx______xx__x.HasFlag(KeyboardKeyModifiers.Shift))
            {
                text += '⇧';
            }
            if (binding.__xx__xx_xxx______xx__x.HasFlag(KeyboardKeyModifiers.Command))
            {
                text += '⌘';
            }
            if (binding.__xx__xx_xxx______xx__x.HasFlag(KeyboardKeyModifiers.Control))
            {
                text += '⌃';
            }
            return text + binding._xx__x____xx__x_x__xx_x.ConfigurationString;
        }
    }
}
