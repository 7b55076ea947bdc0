/*
 * Entity kinds valued -1 to 9, declared in Core.Model rather than Core.Enums, so callers import
 * Core.Model to use them.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Model
{
    public enum EntityType
    {
        /// <summary>
        /// Negative, which leaves zero, the default, without a name.
        /// </summary>
        [UmbraPreserve]
        Unknown = -1,
        [UmbraPreserve]
        Brain = 1,
        [UmbraPreserve]
        Thought = 2,
        [UmbraPreserve]
        Link = 3,
        [UmbraPreserve]
        Attachment = 4,
        [UmbraPreserve]
        BrainSetting = 5,
        [UmbraPreserve]
        BrainAccessEntry = 6,
        [UmbraPreserve]
        CalendarEvent = 7,
        [UmbraPreserve]
        Note = 8,
        [UmbraPreserve]
        Reminder = 9,
    }
}
