// Gap: the context handed to the desktop's commands (IsEnabled/CanExecute/Execute(CommandContext)) and
// actions (ActionContext); called by ~450 files of 015 and defined nowhere.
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
    }
}
