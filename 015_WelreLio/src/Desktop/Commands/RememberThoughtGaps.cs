// Gap: what Thought.RememberThought (RememberThoughtCommand.cs) reaches besides its base: the command's name in its text key
// (CommandName: the name its [Command] attribute gives, AppCommand.Name) and the edit rights of the desktop
// (DesktopApp.Access.CanEdit(brainId, thoughtId); its twin in TargetedActions/ThoughtActions.cs names it DesktopApp.Permissions);
// declared nowhere. A thought may be edited when the brain in front is its brain, the user may edit that brain
// (AppCommand.CanEditBrain) and the brain holds the thought.
using System;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        public string CommandName => Name;
    }
}

namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        public static ThoughtAccess Access { get; } = new ThoughtAccess();
    }

    public class ThoughtAccess
    {
        public bool CanEdit(Guid brainId, Guid thoughtId)
        {
            WelreLio.Core.Brain brain = Commands.AppCommand.Brain;
            return brain != null && brain.Id == brainId && Commands.AppCommand.CanEditBrain && brain.GetThoughts().Find(thoughtId) != null;
        }
    }
}
