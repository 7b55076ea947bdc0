// Gap: the brain settings' sort, wallpaper and web-page embedding kinds, which BrainSettings.Properties.cs keeps and
// BrainSettings.Persistence.cs reads from and writes to the brain's setting records by name (Enum.TryParse, ToString), declared
// nowhere in WelreLio.Core.Entities. Only the members the callers name; the visibility is the built
// WelreLio.Core.Model.BrainVisibility, and the setting record the built WelreLio.Core.Model.BrainSetting.
namespace WelreLio.Core.Entities
{
    public enum ThoughtSortMethod
    {
        Type,
    }

    public enum WallpaperLocation
    {
    }

    public enum EmbedWebPagesMode
    {
        Never,
    }
}

// Gap: whether the platform shows the plex's default font as its own system font (BrainSettings.Properties.cs:
// PlexFontNameForDisplay gives no name then), declared nowhere and set by no file: it stays false (chosen here).
namespace WelreLio.Core
{
    public static class PlatformFeatures
    {
        public static bool UseSystemFont { get; set; }
    }
}

// Gap: the text form in which BrainSettings.Persistence.cs stores a date in a setting record (its ThumbnailDate), read back there
// with DateTime.TryParse and ToUniversalTime; declared nowhere. The round-trip form "o" of the invariant culture is
// chosen here: it keeps the instant and its offset.
namespace WelreLio.Common
{
    public static class DateFormatting
    {
        public static string ToStorageString(System.DateTime date) => date.ToString("o", System.Globalization.CultureInfo.InvariantCulture);
    }
}
