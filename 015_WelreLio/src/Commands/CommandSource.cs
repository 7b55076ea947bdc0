// Gap: where a command was started from (new CommandContext(CommandSource.Menu), context.Source == CommandSource.Keyboard
// ...), named by ~60 files of the desktop (menus, toolbars, the notes editor, the calendar, the command managers) and
// declared nowhere. The values are the ones those files name.
namespace WelreLio
{
    public enum CommandSource
    {
        None,
        Default,
        Keyboard,
        Shortcut,
        Mouse,
        Menu,
        MainMenu,
        ContextMenu,
        Popup,
        Popover,
        Plex,
        NotesEditor,
        NodeHeader,
        LinkPanel,
        ThoughtDialog,
        ThoughtProperties,
        Boxes,
        Tab,
        ContentTab,
        Home,
        Welcome,
        EmptyBrain,
        CalendarToolbar,
        CalendarTimeline,
        External
    }
}
