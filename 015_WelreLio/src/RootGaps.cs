// Gaps of the files directly in src/: MenuOption, which MenuChoiceChangedEventArgs carries (in WelreLio.Common, which it
// imports), is declared nowhere and its callers read no member of it.
namespace WelreLio.Common
{
    public class MenuOption
    {
    }
}
