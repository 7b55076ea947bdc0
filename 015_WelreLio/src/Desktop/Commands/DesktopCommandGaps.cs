// Gap: DesktopCommand, the command base that this folder's brain-list and view commands name
// ([Command("View.RefreshBrainsList")] class RefreshBrainsListCommand : DesktopCommand ...), declared nowhere. It is the
// desktop's command base AppCommand under the name these files give it.
// Its CommandKey (View.SortBrainsByName / ByDate override it as base.CommandKey + a hidden suffix) is the command's key.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class DesktopCommand : AppCommand
    {
        public virtual string CommandKey => Key;
    }
}
