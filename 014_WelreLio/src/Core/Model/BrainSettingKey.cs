/*
 * Enumerates the keys of per-brain settings, each with an explicit integer value, and the
 * UmbraPreserve attribute on the enum and on every member. Because every value is written out,
 * reordering or inserting members never shifts an existing number, so an integer maps back to the
 * same key only while these assignments stay unchanged.
 */
using WelreLio.Sys;

namespace WelreLio.Core.Model {
    /// <summary>
    /// The underlying type is int, so casting any int to this enum succeeds even when no member
    /// matches; Enum.IsDefined tells a named key from a bare number.
    /// </summary>
    [UmbraPreserve]
    public enum BrainSettingKey : int {
        [UmbraPreserve]
        Plex_Color_BackgroundCenter = 1,
        [UmbraPreserve]
        Plex_Color_BackgroundTopBottom = 2,
        [UmbraPreserve]
        Plex_Color_ThoughtText = 3,
        [UmbraPreserve]
        Plex_Color_ThoughtActiveOutline = 4,
        [UmbraPreserve]
        Plex_Color_ThoughtHighlightOutline = 5,
        [UmbraPreserve]
        Plex_Color_GateNormal = 6,
        [UmbraPreserve]
        Plex_Color_GateHighlighted = 7,
        [UmbraPreserve]
        Plex_Color_LinkNormal = 8,
        [UmbraPreserve]
        Plex_Color_LinkHighlighted = 9,
        [UmbraPreserve]
        Plex_Color_ThoughtActiveRotatingIndicator = 10,
        [UmbraPreserve]
        Plex_Color_ThoughtFocusedResizeCircle = 11,
        [UmbraPreserve]
        Plex_Color_ScrollBarFill = 12,
        [UmbraPreserve]
        Plex_Color_ScrollBarOutline = 13,
        [UmbraPreserve]
        Plex_Color_ScrollBarHighlighted = 14,
        [UmbraPreserve]
        Plex_Color_ThoughtSelectionOutline = 15,
        [UmbraPreserve]
        Plex_Color_ThoughtTextShadow = 16,
        [UmbraPreserve]
        Plex_Color_ThoughtBackground = 17,
        [UmbraPreserve]
        Plex_Font_Name = 18,
        [UmbraPreserve]
        BrainName = 19,
        [UmbraPreserve]
        HomeThoughtId = 20,
        [UmbraPreserve]
        ThumbnailDate = 21,
        [UmbraPreserve]
        Notes_Style = 22,
        [UmbraPreserve]
        ThoughtSortMethod = 23,
        /// <summary>
        /// Values jump from 23 to 26 here: 24 and 25 have no member, so a setting read back as 24
        /// or 25 casts to an unnamed value rather than failing.
        /// </summary>
        [UmbraPreserve]
        Wallpaper = 26,
        [UmbraPreserve]
        Visibility = 27,
        [UmbraPreserve]
        Notes_Color_Background = 28,
        [UmbraPreserve]
        Notes_Color_Foreground = 29,
        [UmbraPreserve]
        Notes_Custom_Font_Name = 30,
        [UmbraPreserve]
        Notes_CustomStyle = 31,
        [UmbraPreserve]
        EmbedLinkedWebPages = 32,
        [UmbraPreserve]
        HideTagsInPlex = 33,
        [UmbraPreserve]
        Markdown_Notes_Style = 34,
        [UmbraPreserve]
        MinimumVersionRecommended = 35,
        [UmbraPreserve]
        MinimumVersionRequired = 36,
        [UmbraPreserve]
        WallpaperImageLocation = 37,
        [UmbraPreserve]
        Web_OpenUrlsInSameTarget = 38,
        [UmbraPreserve]
        Show_Plex = 39,
        [UmbraPreserve]
        Plex_Location = 40,
        [UmbraPreserve]
        Plex_Size = 41,
        [UmbraPreserve]
        Force_Layout = 42,
        [UmbraPreserve]
        Straight_Links = 43,
        [UmbraPreserve]
        Gather_Thoughts = 44,
        [UmbraPreserve]
        Animation_Speed = 45,
        [UmbraPreserve]
        Hero_Images = 46,
        [UmbraPreserve]
        Wander_Delay = 47,
        [UmbraPreserve]
        Plex_Font_Size = 48,
        [UmbraPreserve]
        Backimator = 49,
        [UmbraPreserve]
        Public_Search = 50,
        [UmbraPreserve]
        Other_Brains_Search = 51,
        [UmbraPreserve]
        Show_Report = 52,
        /// <summary>
        /// Invalid sits at 99, apart from the run 1 to 52, so new keys can take 53 onward without
        /// colliding with it.
        /// </summary>
        [UmbraPreserve]
        Invalid = 99,
    }
}
