// Gap: the base of the actions that work on the open brain (class DeleteLinkAction : BrainAction ...), used by
// ~15 actions of WelreLio.Desktop.Actions and declared nowhere. An action like ActionBase, with the members its
// subclasses override.
namespace WelreLio.Desktop.Actions
{
    public abstract partial class BrainAction : ActionBase
    {
    }
}
