// Gap: the names that the Application.SearchCommandsAndPreferences command beside it (SearchCommandsAndPreferencesCommand.cs)
// calls under its folder's scrambled names and that nobody declares. Its readable twins (Desktop/Commands/Application.cs,
// Desktop/Commands/___x_x__x_xxx_xx.cs) and the scrambled Options.CommandSearch command (Desktop/Commands/CommandSearchCommand.cs,
// whose built twin is Desktop/Options/CommandSearchShortcut.cs) read them:
// - AppCommand.____x____xxxx_xxxxxxx_xx / _x___x____x_xxx_x_xx__x: the window in front and whether one is, joined to
//   AppCommand.ActiveWindow / HasActiveWindow (Desktop/Options/Gaps.cs);
// - its SearchBox and that box's SearchText: the window's search box and its text, joined to
//   ICommandWindow.SearchBox / ICommandSearchBox.SearchText;
// - __x_x__xxxxx_x_xx_x__xxx.CloseAll(), called before the search box takes the focus: of this class (the
//   popup windows of the scrambled folders, whose open ones TBIcon walks) only this member is called; the built twin of
//   Options.CommandSearch makes the same call as PopupManager.CloseAll(), so it closes the popup in front.
using WelreLio.Desktop.Commands;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public static ICommandWindow ____x____xxxx_xxxxxxx_xx => ActiveWindow;

        public static bool _x___x____x_xxx_x_xx__x => HasActiveWindow;
    }
}

namespace WelreLio._x_x_x_________xx_____x
{
    public static class CommandWindowScrambledNames
    {
        extension(ICommandWindow window)
        {
            public ICommandSearchBox SearchBox => window.SearchBox;
        }

        extension(ICommandSearchBox searchBox)
        {
            public string SearchText
            {
                get => searchBox.SearchText;
                set => searchBox.SearchText = value;
            }
        }
    }

    public class __x_x__xxxxx_x_xx_x__xxx
    {
        public static void CloseAll() => WelreLio.Desktop.PopupManager.CloseAll();
    }
}
