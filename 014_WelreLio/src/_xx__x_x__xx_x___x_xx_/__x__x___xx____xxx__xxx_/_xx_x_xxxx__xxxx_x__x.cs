/*
 * Runs read-only queries over stored records: attachments by type and location, field values by
 * source and definition, links between thoughts, entries by time window or source, and thoughts by
 * id. Each public method takes an IQueryable of one record type from the generic query source,
 * narrows it with Where clauses, sometimes orders and limits it, then materializes it with ToList
 * or a single-element call. The methods share no fields, so they can be called in any order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using static WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______.___xxxxxxx____x___xxxx_;

namespace WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_
{
    public sealed partial class _xx_x_xxxx__xxxx_x__x : IDisposable
    {
        /// <summary>
        /// Only one attachment type gets location normalization and variant matching; every other
        /// type needs an exact location match.
        /// </summary>
        public List<__xx___x___x___xx_> ___xxxxxxx____xxxxxxxx(__x__xx__x__x_x_x_x_x_ attachmentType, string location)
        {
            IQueryable<__xx___x___x___xx_> s = _x_xxx_x____x_xxx_x___xx<__xx___x___x___xx_>().Where(attachment => attachment.Type == attachmentType);

            if (attachmentType == __x__xx__x__x_x_x_x_x_.__xxxx__xx__x_x_xx__xx_)
            {
                // Lower-casing and trimming every trailing slash make the variants below
                // insensitive to case and to trailing slashes, e.g. "Abc//" becomes "abc".
                string normalized = location.ToLower().TrimEnd('/');
                // At most one leading form is removed, because the else-if skips the second check
                // once the first one matches.
                if (normalized.StartsWith(_xx_x___xx______xxxxx_x_("\u0090ts~/3\u000c", "")))
                {
                    normalized = normalized.Replace(_xx_x___xx______xxxxx_x_("", "\u008f1@\u0003b.|491"), "");
                }
                else if (normalized.StartsWith(_xx_x___xx______xxxxx_x_("", "ý\u0012\u000f:Ñ")))
                {
                    normalized = normalized.Replace(_xx_x___xx______xxxxx_x_("", ""), "");
                }
                // The normalized location is combined with fixed pieces into four candidate stored
                // forms, each already lower case so it can be compared with lower-cased stored
                // values.
                string prefixedLocation = _xx_x___xx______xxxxx_x_("", "") + normalized;
                string prefixedLocationWithSuffix = _xx_x___xx______xxxxx_x_("", "") + normalized + _xx_x___xx______xxxxx_x_("\u009c", "");
                string altPrefixedLocation = _xx_x___xx______xxxxx_x_("ëþåè¥\u0089\u0082", "\u0096ü\u0086i-T") + normalized;
                string altPrefixedLocationWithSuffix = _xx_x___xx______xxxxx_x_("-8'*[G@", "¾¨Û\u0002#\u001dU") + normalized + _xx_x___xx______xxxxx_x_("z", "v$ñÈS\u0095");
                // A stored location matches if, ignoring case, it equals the caller's raw location
                // or any of the four candidates.
                s = s.Where(attachment => attachment.Location.ToLower() == location.ToLower() || attachment.Location.ToLower() == prefixedLocation || attachment.Location.ToLower() == prefixedLocationWithSuffix || attachment.Location.ToLower() == altPrefixedLocation || attachment.Location.ToLower() == altPrefixedLocationWithSuffix);
            }
            else
            {
                // This comparison is case-sensitive and applies no trimming.
                s = s.Where(attachment => attachment.Location == location);
            }
            return s.ToList();
        }

        public _x_x_xx__x_xxxx__x_xxx _xx__x__xx________xxx___(Guid sourceId, Guid fieldDefinitionId)
        {
            // Returns null when no value exists for the pair, and otherwise the first match in
            // whatever order the query source yields.
            return _x_xxx_x____x_xxx_x___xx<_x_x_xx__x_xxxx__x_xxx>().FirstOrDefault(value => value.SourceId == sourceId && value.FieldDefinitionId == fieldDefinitionId);
        }

        public List<__xx_x_x__xx_xxxx__xxx> ___x_x____x_xxx_x_xx_x__(Guid thoughtId, _x__x__x_x__x__xxx__x kind)
        {
            // The kind picks which pair of link meanings counts, and only links whose B side is
            // the given thought are returned.
            if (kind == _x__x__x_x__x__xxx__x.Type)
            {
                return _x_xxx_x____x_xxx_x___xx<__xx_x_x__xx_xxxx__xxx>()
                    .Where(link => link.ThoughtIdB == thoughtId && (link.Meaning == ___xxxxxxx____x___xxxx_._xxx__x_x_xx_x_____xx_xx || link.Meaning == ___xxxxxxx____x___xxxx_._____x__xx__x___x_xx))
                    .ToList();
            }

            if (kind == _x__x__x_x__x__xxx__x.Tag)
            {
                return _x_xxx_x____x_xxx_x___xx<__xx_x_x__xx_xxxx__xxx>()
                    .Where(link => link.ThoughtIdB == thoughtId && (link.Meaning == ___xxxxxxx____x___xxxx_._xxx_x__xx_x__xxx_x_xxx || link.Meaning == ___xxxxxxx____x___xxxx_._xxxx_x__xxx_x__x_x____))
                    .ToList();
            }

            // Any kind other than these two throws, with the kind appended to the message.
            throw new Exception($"{_xx_x___xx______xxxxx_x_("", "³ëõ¡\u0095«qxº\u0080s")}{kind}");
        }

        public __xx_x_x__xx_xxxx__xxx _x__x_xxxx_x____x_x__xxx(Guid thoughtIdA, Guid thoughtIdB)
        {
            // Direction matters here: only links from A to B match, and SingleOrDefault throws
            // when more than one link has that direction.
            return _x_xxx_x____x_xxx_x___xx<__xx_x_x__xx_xxxx__xxx>().SingleOrDefault(link => link.ThoughtIdA == thoughtIdA && link.ThoughtIdB == thoughtIdB);
        }

        public List<__xx_x_x__xx_xxxx__xxx> _xxxxxx_x_x_xx____xxxx(Guid firstThoughtId, Guid secondThoughtId)
        {
            // Because && binds tighter than ||, this matches both directions: for (x, y) it
            // returns links x→y and y→x.
            return _x_xxx_x____x_xxx_x___xx<__xx_x_x__xx_xxxx__xxx>()
                .Where(link => link.ThoughtIdA == firstThoughtId && link.ThoughtIdB == secondThoughtId || link.ThoughtIdB == firstThoughtId && link.ThoughtIdA == secondThoughtId)
                .ToList();
        }

        public List<__xx_x_x__xx_xxxx__xxx> _xx_x_x__xx_xxxxx_____x(___xxxxxxx____x___xxxx_ meaning)
        {
            return _x_xxx_x____x_xxx_x___xx<__xx_x_x__xx_xxxx__xxx>()
                .Where(link => link.Meaning == meaning)
                .ToList();
        }

        public List<__xx_x_x__xx_xxxx__xxx> _xx__x___xx___x_x_x____x(Guid typeId)
        {
            return _x_xxx_x____x_xxx_x___xx<__xx_x_x__xx_xxxx__xxx>()
                .Where(link => link.TypeId == typeId)
                .ToList();
        }

        public List<__xx_____x__xx_xxxx__x> _______xx__x_xxx____xx__(DateTime from, DateTime to, int maxCount)
        {
            // Both bounds are inclusive, and results are ordered newest modification first.
            IQueryable<__xx_____x__xx_xxxx__x> s = _x_xxx_x____x_xxx_x___xx<__xx_____x__xx_xxxx__x>().Where(entry => entry.ModificationDateTime >= from && entry.ModificationDateTime <= to).OrderByDescending(entry => entry.ModificationDateTime);

            // -1 means no limit; any other value is passed to Take.
            if (maxCount != -1)
            {
                // Take runs after the ordering, so it keeps the newest maxCount entries.
                s = s.Take(maxCount);
            }

            return s.ToList();
        }
        public List<__xx_____x__xx_xxxx__x> __xxx___xxxx_xxx_____x_x(Guid sourceId, int maxCount, bool includeExtras)
        {
            IQueryable<__xx_____x__xx_xxxx__x> s = _x_xxx_x____x_xxx_x___xx<__xx_____x__xx_xxxx__x>();

            if (includeExtras)
            {
                // With extras, an entry matches when the id is in its source field or either extra
                // id field.
                s = s.Where(entry => entry.SourceId == sourceId || entry.ExtraAId == sourceId || entry.ExtraBId == sourceId);
            }
            else
            {
                s = s.Where(entry => entry.SourceId == sourceId);
            }

            // Ordering by creation time comes before the limit, so the newest entries are kept.
            s = s.OrderByDescending(entry => entry.CreationDateTime);

            if (maxCount != -1)
            {
                s = s.Take(maxCount);
            }

            return s.ToList();
        }

        /// <summary>
        /// Narrows a thought query by one filter value; the two forgotten filters test whether
        /// ForgottenDateTime is set.
        /// </summary>
        private IQueryable<____x_xxx_x_xxxxxx_x_x_> ApplyThoughtFilter(IQueryable<____x_xxx_x_xxxxxx_x_x_> query, __xx_x__x_x__xx__x___ filter)
        {
            switch (filter)
            {
                case __xx_x__x_x__xx__x___.OnlyNotForgotten:
                    return query.Where(thought => thought.ForgottenDateTime == null);
                case __xx_x__x_x__xx__x___.OnlyForgotten:
                    return query.Where(thought => thought.ForgottenDateTime != null);
                case __xx_x__x_x__xx__x___.Types:
                    return query.Where(thought => thought.Kind == _x__x__x_x__x__xxx__x.Type);
                case __xx_x__x_x__xx__x___.Tags:
                    return query.Where(thought => thought.Kind == _x__x__x_x__x__xxx__x.Tag);
            }
            // Any filter value not listed leaves the query unchanged.
            return query;
        }

        public List<____x_xxx_x_xxxxxx_x_x_> _x_xxxx_____x___x_______(IEnumerable<Guid> ids, bool includeForgotten)
        {
            // Duplicate ids are removed before the Contains filter, so repeated ids in the input
            // do not repeat in the query.
            Guid[] distinctIds = ids.Distinct().ToArray();
            IQueryable<____x_xxx_x_xxxxxx_x_x_> s = _x_xxx_x____x_xxx_x___xx<____x_xxx_x_xxxxxx_x_x_>().Where(thought => distinctIds.Contains(thought.Id));

            if (!includeForgotten)
            {
                s = s.Where(thought => thought.ForgottenDateTime == null);
            }

            // Filtering by kind happens in memory after ToList; thoughts of any other kind are
            // dropped even when their id was requested.
            return s.ToList().Where(thought => thought.Kind == _x__x__x_x__x__xxx__x.Normal || thought.Kind == _x__x__x_x__x__xxx__x.Tag || thought.Kind == _x__x__x_x__x__xxx__x.Type).ToList();
        }
    }
}
