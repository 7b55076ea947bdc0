/*
 * Gives the kind of each searchable record, which ISearchableEntity exposes so results can be told
 * apart.
 */
using WelreLio.Umbra;

namespace WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_
{
    public enum SearchableEntityType
    {
        /// <summary>
        /// Unknown is -1, not zero, so default(SearchableEntityType) is 0. That value has no name
        /// and is distinct from Unknown; the real kinds run from 1 to 9.
        /// </summary>
        [UmbraPreserve]
        Unknown = -1,
        [UmbraPreserve]
        Thought = 1,
        [UmbraPreserve]
        Link = 2,
        [UmbraPreserve]
        Attachment = 3,
        [UmbraPreserve]
        Brain = 4,
        [UmbraPreserve]
        BrainSetting = 5,
        [UmbraPreserve]
        BrainAccessEntry = 6,
        [UmbraPreserve]
        CalendarEvent = 7,
        [UmbraPreserve]
        Note = 8,
        [UmbraPreserve]
        Reminder = 9
    }
}
