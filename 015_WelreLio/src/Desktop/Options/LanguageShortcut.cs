/*
 * Defines the Options.LanguageSettings command, which opens the settings window on its Language
 * tab and opts out of creating undo entries and of restoring focus.
 */
using WelreLio.Commands;

namespace WelreLio.Desktop.Options
{
    [CommandName("Options.LanguageSettings")]
    public class LanguageShortcut : AppCommand
    {
        public override bool CreatesUndo => false;
        public override bool RestoresFocus => false;

        protected override void Execute(CommandParameter parameter) {
            SettingsWindow.Open(SettingsTabs.Language);
        }
    }
}
