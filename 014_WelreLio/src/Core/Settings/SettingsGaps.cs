// Gap: the user's settings (UserSettings) keep the window theme, the default edit mode, how the brains list is sorted and grouped, and the
// capture extension's own settings in types no file of WelreLio.Core.Settings declares; no built caller reads a member
// of them. The application language is the project's Language enum: UserSettingsRecord.2.cs of this namespace copies
// UserSettings.LanguageSelection into its own LanguageSelection of type Language (English by default on both sides).
global using AppLanguage = WelreLio.Core.Enums.Language;

namespace WelreLio.Core.Settings
{
    public enum WindowTheme
    {
    }

    public enum EditMode
    {
    }

    public enum BrainsListSortOption
    {
    }

    public enum BrainsListGroupOption
    {
    }

    public class CaptureExtensionUiSettings
    {
    }
}
