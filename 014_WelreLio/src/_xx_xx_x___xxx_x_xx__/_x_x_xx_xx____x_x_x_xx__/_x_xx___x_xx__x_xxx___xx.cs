/*
 * Answers read queries over stored records: attachments by type and location, field values by
 * source and definition, links between thoughts, time-stamped entries, and thoughts by id. Each
 * public method starts from `_x__x__xx_xxx_xxx___x_x<T>()` for one record type and narrows it with
 * chained `Where` filters. Ordering and limits are added to the same chain, and nothing is
 * materialized until `ToList`, `FirstOrDefault` or `SingleOrDefault` runs at the end. The methods
 * share no state and need no call order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelreLio._xx_xx_x___xxx_x_xx__._x_x_xx_xx____x_x_x_xx__;



public sealed partial class _x_xx___x_xx__x_xxx___xx : IDisposable
{
    public List<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____> __xxxx_xxxx_xxx____x_x__(____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x attachmentType, string location)
    {
        // Filters by attachment type first; the location match added below depends on which type
        // was asked for.
        var s = _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.__x__xx___xx_xx_x_x_____>().Where(attachment =>
            attachment.Type == attachmentType);

        if (attachmentType == ____x_xx_xx__xxxx___x_.__xxx_xx_x_x_xx_x____x_x.____xxxxxx___x_x_x_xxxx)
        {
            // Lower-casing and trimming trailing slashes makes, for example, "Abc/" and "abc"
            // produce the same base for the candidate strings.
            var normalizedLocation = location.ToLower().TrimEnd('/');
            // When the location starts with the tested prefix, `Replace` removes every occurrence
            // of the second string from the normalized location, not only a leading one.
            if (normalizedLocation.StartsWith(_xx___xxx__x_x____xxxxx_("", "kWH\u0002\u0002CûèÅ)ÂV\u0097ö\n")))
            {
                normalizedLocation = normalizedLocation.Replace(_xx___xxx__x_x____xxxxx_("Ö±¸£àÎÇ", "Z§\u0003¹Oº\u001F"), "");
            }
            else if (normalizedLocation.StartsWith(_xx___xxx__x_x____xxxxx_("fahSY\u000B\u0017\u0010", "")))
            {
                normalizedLocation = normalizedLocation.Replace(_xx___xxx__x_x____xxxxx_("", "\"\u0094æîÕu\t"), "");
            }
            // Builds four alternative spellings around the normalized location, so a stored
            // attachment matches when it equals any of them.
            var firstCandidate = _xx___xxx__x_x____xxxxx_("", "¾xÕÕv\neë") + normalizedLocation;
            var secondCandidate = _xx___xxx__x_x____xxxxx_("®¹\u00A0«\u0091ÓßØ", "ÍDQc\u0003¼¡û\u001EW²") + normalizedLocation + _xx___xxx__x_x____xxxxx_("s", "");
            var thirdCandidate = _xx___xxx__x_x____xxxxx_("", "ûòú\u0006\u0008Ç&¡T;") + normalizedLocation;
            var fourthCandidate = _xx___xxx__x_x____xxxxx_("", "ò8µú\u009E@ôÞ") + normalizedLocation + _xx___xxx__x_x____xxxxx_("Ç", "`tÆM2ï\u000EàCÐ");

            // Compares case-insensitively, including the raw location lower-cased but not trimmed,
            // so an exact stored spelling still matches.
            s = s.Where(attachment =>
                attachment.Location.ToLower() == location.ToLower() ||
                attachment.Location.ToLower() == firstCandidate ||
                attachment.Location.ToLower() == secondCandidate ||
                attachment.Location.ToLower() == thirdCandidate ||
                attachment.Location.ToLower() == fourthCandidate);
        }
        else
        {
            // Other attachment types match only on an exact, case-sensitive location.
            s = s.Where(attachment => attachment.Location == location);
        }

        return s.ToList();
    }



    /// <summary>
    /// Returns null when no field value matches; if several match, it returns the first one the
    /// sequence yields.
    /// </summary>
    public ____x_xx_xx__xxxx___x_.____x__x____xxx_xx_xxx? _xx__x___x__x_x_x_x_x_x_(Guid sourceId, Guid fieldDefinitionId)
    {
        return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.____x__x____xxx_xx_xxx>()
            .FirstOrDefault(fieldValue =>
                fieldValue.SourceId == sourceId &&
                fieldValue.FieldDefinitionId == fieldDefinitionId);
    }



    /// <summary>
    /// Selects links pointing to the thought through `ThoughtIdB`, with two allowed meanings for
    /// `Type` and two different ones for `Tag`; any other kind throws.
    /// </summary>
    public List<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>? _x_xx_x__x_x____x___x__(Guid thoughtId, ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx kind)
    {
        if (kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type)
        {
            return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>()
                .Where(link =>
                    link.ThoughtIdB == thoughtId
                    && (link.Meaning == ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx._____x__x__xxx__xxxxxx_
                        ||
                        link.Meaning == ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx._x__x_x_xxx_xx_x_x_x_x__
                    ))
                .ToList();
        }
        else if (kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Tag)
        {
            return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>()
                .Where(link =>
                    link.ThoughtIdB == thoughtId
                    && (link.Meaning == ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx._x_xx__x__xx____x_x_xxx_
                        ||
                        link.Meaning == ____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx.__x__xxxx_xx_xx_x_x_x__x
                    ))
                .ToList();
        }
        else
        {
            throw new Exception(_xx___xxx__x_x____xxxxx_("4\u0006\n\u000E\ráèæüÄ\u0087ÅÜÒ§ðñ", "»éµ\u0006\u0016Mß") + $"{kind}");
        }
    }



    /// <summary>
    /// Matches only the A-to-B direction; `SingleOrDefault` throws `InvalidOperationException` if
    /// more than one such link exists, and returns null if none does.
    /// </summary>
    public ____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x? __xxxx__xx_x_x__xxxx____(Guid thoughtIdA, Guid thoughtIdB)
    {
        return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>()
            .SingleOrDefault(link =>
                link.ThoughtIdA == thoughtIdA
                && link.ThoughtIdB == thoughtIdB);
    }



    public List<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x> _x__x____xxx_xxx_xxx_x_(Guid firstThoughtId,
        Guid secondThoughtId)
    {
        // `&&` binds tighter than `||`, so this matches a link in either direction between the two
        // thoughts.
        return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>()
            .Where(link =>
                link.ThoughtIdA == firstThoughtId
                && link.ThoughtIdB == secondThoughtId
                || link.ThoughtIdB == firstThoughtId
                && link.ThoughtIdA == secondThoughtId)
            .ToList();
    }



    public List<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x> __x__xxx___xx_x___x_xxx(____x_xx_xx__xxxx___x_.___x_xx_xx__xx___x_xxxxx meaning)
    {
        return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>()
            .Where(link => link.Meaning == meaning)
            .ToList();
    }


    public List<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x> __x_xx_x_x__xxx_xxx__x_x(Guid typeId)
    {
        return _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.___xxxxxxx__x__xxxxxxx_x>()
            .Where(link => link.TypeId == typeId)
            .ToList();
    }




    /// <summary>
    /// Both bounds are inclusive, and results come newest first by `ModificationDateTime`.
    /// </summary>
    public List<____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_> ___x_xx_xx___xxxxx_x__x(DateTime fromDateTime, DateTime toDateTime, int maxCount)
    {
        var s = _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_>()
            .Where(entry => entry.ModificationDateTime >= fromDateTime && entry.ModificationDateTime <= toDateTime)
            .OrderByDescending(entry => entry.ModificationDateTime);

        // `-1` means no limit; for example, `maxCount` 5 with 12 matches returns the 5 newest, and
        // 0 returns an empty list.
        if (maxCount != -1)
        {
            s = s.Take(maxCount);
        }

        return s.ToList();
    }


    public List<____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_> ___x___x___x__xxx__xxxx(Guid sourceId, int maxCount, bool includeExtras)
    {
        var s = _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_._xxx____xx_x___x___x__x_>();

        // With extras on, an entry also matches when the id appears in `ExtraAId` or `ExtraBId`,
        // not only in `SourceId`.
        if (includeExtras)
        {
            s = s.Where(entry => entry.SourceId == sourceId ||
                                 entry.ExtraAId == sourceId ||
                                 entry.ExtraBId == sourceId);
        }
        else
        {
            s = s.Where(entry => entry.SourceId == sourceId);
        }

        // Ordering is applied after the filter, so `Take` below keeps the most recently created
        // matches.
        s = s.OrderByDescending(entry => entry.CreationDateTime);

        if (maxCount != -1)
        {
            s = s.Take(maxCount);
        }

        return s.ToList();
    }



    /// <summary>
    /// Narrows a thought query by one filter value: forgotten state, `Type` kind or `Tag` kind; any
    /// other value returns the query unchanged.
    /// </summary>
    private IQueryable<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x> _x_x___x_xxx_xx___x_x_x_(IQueryable<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x> thoughts, ____x_xx_xx__xxxx___x_.___x_x_x__xx_x_xxx_xxx__ filter)
    {
        if (filter == ____x_xx_xx__xxxx___x_.___x_x_x__xx_x_xxx_xxx__.OnlyNotForgotten)
        {
            return thoughts
                .Where(thought => thought.ForgottenDateTime == null);
        }
        else if (filter == ____x_xx_xx__xxxx___x_.___x_x_x__xx_x_xxx_xxx__.OnlyForgotten)
        {
            return thoughts
                .Where(thought => thought.ForgottenDateTime != null);
        }
        else if (filter == ____x_xx_xx__xxxx___x_.___x_x_x__xx_x_xxx_xxx__.Types)
        {
            return thoughts
                .Where(thought => thought.Kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type);
        }
        else if (filter == ____x_xx_xx__xxxx___x_.___x_x_x__xx_x_xxx_xxx__.Tags)
        {
            return thoughts
                .Where(thought => thought.Kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Tag);
        }
        else
        {
            return thoughts;
        }
    }



    public List<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x> ___x___xxxx__x__xx_xx_x_(IEnumerable<Guid> ids, bool includeForgotten)
    {
        // Turning the ids into a set collapses duplicates; an empty input yields an empty result.
        HashSet<Guid> idSet = ids.ToHashSet();

        var s = _x__x__xx_xxx_xxx___x_x<____x_xx_xx__xxxx___x_.______x_x_x_xxxxx_x__x_x>()
            .Where(thought => idSet.Contains(thought.Id));

        if (!includeForgotten)
        {
            s = s.Where(thought => thought.ForgottenDateTime == null);
        }

        // The id and forgotten filters are part of the query, while the kind check runs in memory
        // after `ToList`, keeping only `Normal`, `Tag` and `Type` thoughts.
        return s
            .ToList()
            .Where(thought => thought.Kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Normal ||
                              thought.Kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Tag ||
                              thought.Kind == ____x_xx_xx__xxxx___x_._xx_x__xx__xxxx_x_x__xxx.Type)
            .ToList();
    }
}
