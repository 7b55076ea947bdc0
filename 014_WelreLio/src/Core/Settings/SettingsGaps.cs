// Gap: the user's settings (UserSettings) keep the window theme, the default edit mode and how the brains list is sorted and grouped
// in types no file of WelreLio.Core.Settings declares; no built caller reads a member
// of them. The application language is the project's Language enum: UserSettingsRecord.2.cs of this namespace copies
// UserSettings.LanguageSelection into its own LanguageSelection of type Language (English by default on both sides).
global using AppLanguage = WelreLio.Core.Enums.Language;
// The capture extension's UI settings that UserSettings keeps (CaptureExtensionUiSettings) are the transfer object that the
// capture extension's settings record (WelreLio.CaptureExtension.Models) copies from and back into.
global using CaptureExtensionUiSettings = WelreLio.CaptureExtension.Models.CaptureExtensionUISettings;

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
}
