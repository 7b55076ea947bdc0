// Gap: the context handed to the desktop's commands (IsEnabled/CanExecute/Execute(CommandContext)) and
// actions (ActionContext, with the ActionSource it came from); called by ~450 files of 015 and defined nowhere.
namespace WelreLio
{
    public class CommandContext
    {
        public CommandContext()
        {
        }

        public CommandContext(CommandSource source)
        {
            Source = source;
        }

        public CommandSource Source { get; }
    }

    public class ActionContext
    {
        public ActionSource Source { get; set; }
    }

    /// <summary>Where an action was started from (context.Source == ActionSource.Shortcut ...); the values its callers name.</summary>
    public enum ActionSource
    {
        None,
        Shortcut,
        Keyboard,
        Menu,
        MainMenu,
        ContextMenu
    }
}
