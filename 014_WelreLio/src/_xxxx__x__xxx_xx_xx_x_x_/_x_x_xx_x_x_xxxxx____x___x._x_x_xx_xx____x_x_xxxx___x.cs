/*
 * Refreshes calendar events, builds display text for attachment sources and wraps a text query run
 * on a per-brain connection. A single RefreshEvent tries one lookup on the context and falls back
 * to a second. If the event starts after a cutoff, it runs a fixed sequence of context calls, adds
 * the event to the change set and passes its id on. The addressing methods return a source's own
 * text when it has any, and otherwise join the text of a link's two thoughts. A nested comparer
 * orders search results by type rank, then by recent activation for one type, then by sort name.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__xx_xxxxx___xxxx_x__x_;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio.___x_xxx_x__x_x_____xxx;
using WelreLio.___x_xxx_x__x_x_____xxx._x_x_xxxxx____xx_x_xxx_x;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        private void RefreshEvent(__xx____xxx___x_x__x_x_ context, Guid eventId, ___x____xx__xxx__x__x_ changes, DateTime? since = null)
        {
            // Stays true only when the first lookup finds the event, and it decides whether the
            // extra call inside the refresh block runs.
            var wasCached = true;

            var calendarEvent = context.__x_x_xx__xxxxx_____xx_x.__x_x__x_xx__xxxxx__xx_x<_x__xx_x_x__xx_xxxx>(eventId);

            if (calendarEvent == null)
            {
                calendarEvent = context.__x_x_xx__xxxxx_____xx_x._____xxxxxxxxxxx___x_xx_<_x__xx_x_x__xx_xxxx>(eventId);

                wasCached = false;

                // Both lookups returned null, so the refresh stops with the event id appended to
                // the exception message.
                if (calendarEvent == null) throw new Exception(___x___x____xxx_xxxxx__x("Ëé×\u008Eû\u00AA\u00A2Ä»ÑëØsiFU¬Ê¯¿ \u0089ÄÑüÐêÚµ", "Ø¼Ý×Ùä«±¾÷¨ÉÀªz&\u0019t") + eventId);
            }

            // With no since value, MinValue lets any event starting later than MinValue pass the
            // check below.
            since = since ?? DateTime.MinValue;

            // The comparison is strict: with since at 10:00 and a start of 10:00, nothing is
            // refreshed or recorded.
            if (calendarEvent.StartDateTime > since)
            {
                context._x_____xx_xx__x_.__xx___x___x_x_x_x.____x__x_xx_xxxxxx___x(___xx______xx_xxxxxxxx._xx__xxxxx_xx__x_x_xx.__xx_____x____xx_xx___x(eventId));

                // This Update call and the matching one after the change-set step enclose the
                // recording of the event.
                context._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<_x__xx_x_x__xx_xxxx>(calendarEvent, ___x_xxx___x_x_x___.Update);

                changes.___xxxx____x_xx_xx_x____(calendarEvent);

                if (wasCached)
                {
                    // Runs only for an event found by the first lookup, never for one loaded by
                    // the fallback.
                    context.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<_x__xx_x_x__xx_xxxx>(calendarEvent, true, true, false);
                }

                context._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<_x__xx_x_x__xx_xxxx>(calendarEvent, ___x_xxx___x_x_x___.Update);

                context._xx_xxx__xx_x____xx_xxx_._x___x_xx_xx_xxxxx_____(new[] { calendarEvent.Id });
            }
        }

        /// <summary>
        /// Refreshes ids in list order with the same change set and cutoff; an empty list does
        /// nothing, and an unknown id throws, leaving later ids unrefreshed and earlier ones
        /// already applied.
        /// </summary>
        private void RefreshEvent(__xx____xxx___x_x__x_x_ context, List<Guid> eventIds, ___x____xx__xxx__x__x_ changes, DateTime? since = null)
        {
            foreach (var eventId in eventIds)
            {
                RefreshEvent(context, eventId, changes, since);
            }
        }

        #region External Addressing
        /// <summary>
        /// Every branch returns success: a null source or a non-link source with empty text gets a
        /// fixed string, a link with empty text is built from both thoughts, and anything else
        /// returns the source's own text.
        /// </summary>
        public LogicGenericResponse<string> ___xx_xx_xx_x___xxxxx__x(_x_x______x_x__xx_xxx__ brain, IAttachmentSource source)
        {
            if (source == null) return LogicGenericResponse<string>.CreateSuccessWithItem(___x___x____xxx_xxxxx__x("", "4àÒèÚº®À\u0088§\u0093\u0094\u0093¡"));

            if (String.IsNullOrEmpty(source._xx___x_xx_xxx__xxx_xx__))
            {
                if (source is __x_xxxx__x_xx_x_xx___x link) return __xxx_____x__xx_xxx_x_x(brain, link.ThoughtIdA, link.ThoughtIdB);

                return LogicGenericResponse<string>.CreateSuccessWithItem(___x___x____xxx_xxxxx__x("»\u0085ç·ØÖ®³§Ò\u0095Èá\u0099\u0086\u0087®\u0092\u0099ÌÈ¥È¯§",
                                                                                     "Ò¨²Ì¯Íç°Ý"));
            }

            return LogicGenericResponse<string>.CreateSuccessWithItem(source._xx___x_xx_xxx__xxx_xx__);
        }

        public LogicGenericResponse<string> __xxx_____x__xx_xxx_x_x(_x_x______x_x__xx_xxx__ brain, Guid thoughtIdA,
                                                                     Guid thoughtIdB)
        {
            // For each thought, its own text is used unless the thought or its text is null. Only
            // null is replaced, so an empty text is kept. The fallback asks the other helper with
            // the current UTC time, and the two parts are joined by a separator.
            var thoughtA                  = _x_x_x_x____x__x_xxxxx_(brain, thoughtIdA).Thought;

            var thoughtB = _x_x_x_x____x__x_xxxxx_(brain, thoughtIdB).Thought;

            return LogicGenericResponse<string>.CreateSuccessWithItem($"{thoughtA?._xx___x_xx_xxx__xxx_xx__ ?? _x______x_x_xxx__x_xx_xx(brain, thoughtIdA, DateTime.UtcNow).Item}" +
                       ___x___x____xxx_xxxxx__x("\\9R", "kÿ\u0087VÃë°Ê¦Ñ@.x") +
                       $"{thoughtB?._xx___x_xx_xxx__xxx_xx__ ?? _x______x_x_xxx__x_xx_xx(brain, thoughtIdB, DateTime.UtcNow).Item}");
        }
        #endregion

        public _xxx_____x_x__xx___xx_x_ __x_xx_____x___x_xxx_x_(_x_x______x_x__xx_xxx__ brain, string text, bool firstOption, bool secondOption)
        {
            // The connection is disposed once the wrapped result is built, including when the
            // query throws.
            using (var connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                return _xxx_____x_x__xx___xx_x_.__xx_xx_x_xxx__xx_xx_x_x(connection._xx_xxx_x_xx_x_xx_xx(text, firstOption, secondOption));
            }
        }

        private static readonly ILogger Logger = _xx_x_x__xxx____x_x__.GetLogger(___x___x____xxx_xxxxx__x("ÿÚÜ\u0082µ¯¼²Í©\u009E\u008Ae)Lg}JD}WX/.", "4ÉgFÁ"));

        /// <summary>
        /// Seven strings, each produced at type initialization by the same helper used for the
        /// literals above.
        /// </summary>
        public static readonly string[] __x_x______x_xxxxxx__x_x = { ___x___x____xxx_xxxxx__x("§àùù", "¶.\u0092\u0012ñyk¸qÑ"), ___x___x____xxx_xxxxx__x("h*==", "\u008E\u0083Êi0]Aý"), ___x___x____xxx_xxxxx__x("^\u001D\u000Eâ", "\u009FY¿·\u00AD·@¡#Î±q¾\u000C"), ___x___x____xxx_xxxxx__x("å¸©\u0085\u0080", "MI]&/\u008BÐ'\u008F\u00ADû÷\u0003Àë"), ___x___x____xxx_xxxxx__x("i,8,", "\u0091:¼¾JÈ=ó³"), ___x___x____xxx_xxxxx__x("¿ìöÀ", "µp\u0097\u0084pyXô9ô\u0088ì¦\u0092Î"), ___x___x____xxx_xxxxx__x("\u001CM)!(", "®-0&~\tmÂ6§\u0093+") };

        /// <summary>
        /// Guid.Parse throws if the helper's output is not a GUID, which makes the class's static
        /// initialization fail.
        /// </summary>
        public static readonly Guid _xxxx___xx_xxx__x__xx_x_ = Guid.Parse(___x___x____xxx_xxxxx__x("", "#@ò)(\u008B"));

        public static readonly Guid __x________xxxx__xxx = Guid.Parse(___x___x____xxx_xxxxx__x("yG\u001F\u0017T\u0004t)\u007FoVWZXHæ¼õµ§ÄÉ×\u0096¦øåãéÕ\u008AÃÏ5h$", ""));
        #region Regexers

        /// <summary>
        /// Both patterns are compiled once per process and ignore case.
        /// </summary>
        private static readonly Regex SearchPatternRegex     = new Regex(___x___x____xxx_xxxxx__x("ô\u0093ùâÌÔÈ\u009Bst\u007F?#", "\tæ ¸ÐWÎÖ]"), RegexOptions.IgnoreCase);
        private static readonly Regex SearchTokenRegex = new Regex(___x___x____xxx_xxxxx__x("\u0003BQI1s", "ª\u008BÁÖ"), RegexOptions.IgnoreCase);
        #endregion
        #region private classers
        private class SearchResultComparer : IComparer<ISearchableEntity>
        {
            public SearchResultComparer()
            {
            }

            /// <summary>
            /// Different types are ordered by rank difference, so ranks 0 and 2 give -2 and the
            /// first item sorts earlier. Same-type items fall through to the activation rule or the
            /// name comparison.
            /// </summary>
            int IComparer<ISearchableEntity>.Compare(ISearchableEntity first, ISearchableEntity second)
            {
                if (first.SearchableEntityType != second.SearchableEntityType)
                {
                    return GetTypeOrder(first.SearchableEntityType) - GetTypeOrder(second.SearchableEntityType);
                }

                if (first.SearchableEntityType == _xxx_xx_x_xxxx__x_x_x.__xxx_xx____x__x_xx__xxx)
                {
                    var x = (__xx_xxxxxxxxx_xxxx_xxxx)first;
                    var y = (__xx_xxxxxxxxx_xxxx_xxxx)second;

                    // When both items were activated after the cutoff, the earlier activation
                    // sorts first.
                    if (x.ActivationDateTime != null && x.ActivationDateTime.Value > _recentCutoff)
                    {
                        if (y.ActivationDateTime != null && y.ActivationDateTime.Value > _recentCutoff)
                        {
                            return x.ActivationDateTime.Value.CompareTo(y.ActivationDateTime.Value);
                        }
                    }

                    // If only one item is recent, it goes ahead of the other; if neither is, the
                    // names decide.
                    if (x.ActivationDateTime != null && x.ActivationDateTime.Value > _recentCutoff) return -1;

                    if (y.ActivationDateTime != null && y.ActivationDateTime.Value > _recentCutoff) return 1;
                }

                return __x_x_xx__x_x_xxxxx___x_._xxxx_xxxx__xxxxx___xxx(first.NameForSearchSort, second.NameForSearchSort);
            }

            /// <summary>
            /// Every unlisted type gets 3, so two different unlisted types compare as 0 without
            /// their names being compared.
            /// </summary>
            private int GetTypeOrder(_xxx_xx_x_xxxx__x_x_x type)
            {
                switch (type)
                {
                    case _xxx_xx_x_xxxx__x_x_x.__xxx_xx____x__x_xx__xxx: return 0;
                    case _xxx_xx_x_xxxx__x_x_x._x__xx___xxx_____xxxx:    return 1;
                    case _xxx_xx_x_xxxx__x_x_x.CalendarEvent:             return 2;
                    default:                                              return 3;
                }
            }

            /// <summary>
            /// Fixed when the comparer is constructed, at 30 days before that UTC moment; a
            /// comparer kept for later sorts keeps this older cutoff.
            /// </summary>
            private DateTime _recentCutoff = DateTime.UtcNow - TimeSpan.FromDays(30);
        }
        #endregion
    }
}
