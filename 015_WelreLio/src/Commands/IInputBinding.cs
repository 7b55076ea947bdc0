// Gap: the commands' key and gesture bindings (Commands/KeyBinding.cs, CommandedKeyBinding.cs ...) implement
// IInputBinding, and the menus and shortcut files hold them under it and test each for its kind; defined nowhere.
namespace WelreLio
{
    public interface IInputBinding
    {
    }
}
