/*
 * Supports a brain service with several helpers: recording change entries for a list of thoughts,
 * resolving attachment URLs and working out URLs for the relation between two thoughts. It also
 * runs searches over a connection opened for each call, holds static tables of file extensions,
 * GUIDs and regexes, and defines the sort order for search results. Results are ranked by entity
 * type, then thoughts by recent activation, then by natural name order.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio.Core.Model;
using WelreLio.Core.Results;
using WelreLio.Sys;

namespace WelreLio.Core
{
    public partial class BrainService
    {
        /// <summary>
        /// Calls the single-thought overload once per id with the same change type and optional
        /// time, so an empty list records nothing.
        /// </summary>
        void RecordThoughtChanges(BrainDbContext context, List<Guid> thoughtIds, ThoughtChangeType changeType, DateTime? changeTime = null)
        {
            foreach (Guid thoughtId in thoughtIds) RecordThoughtChanges(context, thoughtId, changeType, changeTime);
        }
        /// <summary>
        /// The result is always Success. A null source gives an empty string, and a non-empty Url
        /// is returned unchanged. With no Url, a Link is resolved from its two thought ids and any
        /// other source gives an empty string.
        /// </summary>
        public Result<string> GetAttachmentUrl(BrainInfo brain, IAttachmentSource source)
        {
            if (source == null) return Result<string>.Success("");
            if (string.IsNullOrEmpty(source.Url))
            {
                var link = source as Link;
                if (link != null)
                    return GetRelationUrl(brain, link.ThoughtIdA, link.ThoughtIdB);
                return Result<string>.Success("");
            }
            return Result<string>.Success(source.Url);
        }
        public Result<string> GetRelationUrl(BrainInfo brain, Guid thoughtIdA, Guid thoughtIdB)
        {
            var thoughtA = GetThought(brain, thoughtIdA).Thought;
            var thoughtB = GetThought(brain, thoughtIdB).Thought;

            // The fallback to GetThoughtUrl at the current UTC time runs when the thought lookup
            // returns null or its Url is null. An empty-string Url is kept as is.
            var urlA = thoughtA?.Url ?? GetThoughtUrl(brain, thoughtIdA, DateTime.UtcNow).Item;
            var urlB = thoughtB?.Url ?? GetThoughtUrl(brain, thoughtIdB, DateTime.UtcNow).Item;

            // The resulting URL is thought A's URL, a decoded separator and thought B's URL, in
            // that order.
            return Result<string>.Success(urlA + DecodeString("\u00AD₇»", "") + urlB);
        }
        public SearchResults Search(BrainInfo brain, string searchText, bool exactMatch, bool includeArchived)
        {
            // SearchResults.From is called inside the using block, so the conversion runs before
            // the connection is disposed.
            using (var connection = _xxx_xxxxxx_x___xx_xx_x_.Open(brain))
            {
                return SearchResults.From(connection.Search(searchText, exactMatch, includeArchived));
            }
        }
        static readonly Logging.ILogger Log = Logging.LogManager.GetLogger(DecodeString("", "\u0096½è,vØóÝç"));

        public static readonly string[] FileExtensions = { DecodeString("I\u001E\u001B\u001B", "vìÓ0\u0090+ÂºÙµn"), DecodeString("\u0080ÒÕ¥", "áNH6k}õ\u001C©"), DecodeString("\u000FB_Q", "]ÀÒ0Lã9h"), DecodeString("\u0006EFX#", ""), DecodeString("Ý\u0098oy", "Ìð\u009D\u0098¦ùM"), DecodeString("Ü\u008Dhn", "MÁC\u00A0zûq\u0018"), DecodeString("Á\u0082\u0094cj", "") };
        public static readonly Guid BinaryAttachmentId = Guid.Parse(DecodeString("Ò\u008EÛ\u0095Ì68$7G\u0010K\0\u0010p.0:M^XD\u001A®éõ©ýÃÏÒ\u008Côªç³", "ªÔüe8L\"M"));
        public static readonly Guid UrlAttachmentId = Guid.Parse(DecodeString("Á\u0006\u00A0u\nÙÌ:¾{", "Á\u0006\u00A0u\nÙÌ:¾{"));
        private static readonly Regex LinkRegex = new Regex(DecodeString("ê\u0081ËÔÚÆ;j}jm\r\u0015", "þ!\u00AD\t«;ü\u000F\u0099"), RegexOptions.IgnoreCase);
        private static readonly Regex FileNameRegex = new Regex(DecodeString("ì¿º¬\u0096Ö", "ý ~.Sn·"), RegexOptions.IgnoreCase);

        /// <summary>
        /// Sorts by type rank first. Thoughts are then split into recently activated and the rest,
        /// and every remaining tie falls to natural name order.
        /// </summary>
        class SearchResultComparer : IComparer<ISearchableEntity>
        {
            /// <summary>
            /// The cut-off is fixed when the comparer is created, so one instance compares every
            /// pair against the same moment. The test is strict, so an activation exactly at the
            /// cut-off does not count as recent.
            /// </summary>
            DateTime recentSince = DateTime.UtcNow - TimeSpan.FromDays(30);
            int IComparer<ISearchableEntity>.Compare(ISearchableEntity first, ISearchableEntity second)
            {
                // The ranks are 0 to 3, so the subtraction cannot overflow. For example, Thought
                // against Link gives 0 − 1 = −1, so the thought sorts first.
                if (first.SearchableEntityType != second.SearchableEntityType)
                    return TypeRank(first.SearchableEntityType) - TypeRank(second.SearchableEntityType);

                // thoughts activated within the last 30 days come before the others, ordered by activation date
                if (first.SearchableEntityType == SearchableEntityType.Thought)
                {
                    var firstThought = (Thought)(object)first;
                    var secondThought = (Thought)(object)second;

                    // Ascending order: a thought activated 2 days ago sorts before one activated 1
                    // day ago.
                    if (firstThought.ActivationDateTime.HasValue && firstThought.ActivationDateTime.Value > recentSince &&
                        secondThought.ActivationDateTime.HasValue && secondThought.ActivationDateTime.Value > recentSince)
                        return firstThought.ActivationDateTime.Value.CompareTo(secondThought.ActivationDateTime.Value);
                    if (firstThought.ActivationDateTime.HasValue && firstThought.ActivationDateTime.Value > recentSince)
                        return -1;
                    if (secondThought.ActivationDateTime.HasValue && secondThought.ActivationDateTime.Value > recentSince)
                        return 1;
                }

                // This is reached for all non-thought pairs and for two thoughts where neither is
                // recent.
                return StringUtil.CompareNatural(first.NameForSearchSort, second.NameForSearchSort);
            }
            private int TypeRank(SearchableEntityType entityType)
            {
                switch (entityType)
                {
                    case SearchableEntityType.Thought:
                        return 0;
                    case SearchableEntityType.Link:
                        return 1;
                    case SearchableEntityType.CalendarEvent:
                        return 2;
                    default:
                        // Any other entity type sorts after calendar events.
                        return 3; // lastly
                }
            }
        }
    }
}
