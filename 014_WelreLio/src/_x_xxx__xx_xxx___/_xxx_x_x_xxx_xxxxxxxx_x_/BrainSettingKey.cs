/*
 * Keys for the settings stored per brain, each with an explicit number. There is no zero member,
 * so default(BrainSettingKey) is an unnamed value. Invalid sits apart at 99.
 */
using WelreLio.Umbra;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    [UmbraPreserve]
    public enum BrainSettingKey
    {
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
        /// <summary>
        /// Brain-level settings begin here, after the Plex appearance block.
        /// </summary>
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
        /// 24 and 25 are not assigned, so the numbers jump from ThoughtSortMethod at 23 to
        /// Wallpaper at 26. Casting 24 to this enum gives a value that Enum.IsDefined rejects.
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
        /// <summary>
        /// Recommended and Required are adjacent keys, 35 and 36, holding two separate
        /// minimum-version settings.
        /// </summary>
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
        /// 99 lies well above the highest real key, 52. Code that loops from 1 up to the largest
        /// member would therefore also pass through the unassigned numbers 53 to 98.
        /// </summary>
        [UmbraPreserve]
        Invalid = 99
    }
}
