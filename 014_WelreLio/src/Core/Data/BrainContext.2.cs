/*
 * Serves read-only lookups over the brain context's attachments, field values, links, modification
 * log entries and thoughts. Each method starts from Query<T>() for one entity type and narrows it
 * with composed Where, ordering and Take clauses. It then materialises the result with ToList,
 * FirstOrDefault or SingleOrDefault, so the filters are built before anything is enumerated. URL
 * attachments are matched against the given location and four variants built from it, while the
 * other lookups compare ids, meanings, kinds or timestamps directly.
 */
using System;
using WelreLio.Core.Model;

namespace WelreLio.Core.Data;

// Joined: this half of the brain context was named ThoughtStore here; its Query<T> and Dispose stand in BrainContextGaps.cs.
public sealed partial class BrainContext : IDisposable
{
    // Called in this class and defined nowhere: joined to the project decoder.
    private static string Decrypt(string text, string key) => WelreLio.EncodedStringTable.Decode(text, key);

    /// <summary>
    /// Get the attachments of a type at a location
    /// </summary>
    public List<Attachment> GetAttachments(AttachmentType type, string location)
    {
        // Stays a deferred query until ToList at the end, so the branches below only add further
        // conditions.
        var s = Query<Attachment>().Where(attachment => attachment.Type == type);
        if (type == AttachmentType.Url)
        {
            // Lowercases the location and trims every trailing slash, so "Example.ORG//" becomes
            // "example.org" before the variants are built.
            var bareLocation = location.ToLower().TrimEnd('/');
            // The two prefix checks are exclusive: the second is tested only when the first does
            // not match.
            if (bareLocation.StartsWith(Decrypt("wRYD\u0001mf", "\u0082%#Tä\u0087\tÐîá5")))
            {
                bareLocation = bareLocation.Replace(Decrypt("", "I\u0013:ÌW\u0082T"), "");
            }
            else if (bareLocation.StartsWith(Decrypt("ÀÛÂÍ·ñýö", "´Å>ïnêç\u0095Z¼\u0005ù\u0019")))
            {
                bareLocation = bareLocation.Replace(Decrypt("", "»áll¯"), "");
            }
            // Each variant puts a decoded prefix before the normalised location, and variants 2
            // and 4 also append a decoded suffix; all four are compared exactly as built.
            var variant1 = Decrypt("}`hx`lrcip", "·ÓÉ«±¦¹©¡|,,E±ÈF") + bareLocation;
            var variant2 = Decrypt("îîõð÷÷ÿØ", "é\u008cÅñÑì¶º®\u0016\u0085û<\u008bé") + bareLocation + Decrypt("ç", "úÑ1÷¿ÜTY=§\u0007+óB");
            var variant3 = Decrypt("9,+\u0016W[T", "RzD@ÝQ") + bareLocation;
            var variant4 = Decrypt("²ªÆÔóñó§", "d\u0008\u0004!ópA¯") + bareLocation + Decrypt("\u0003", "ÏhøúÝ´ÒÌü×T");
            // Stored locations are lowercased before comparing, so the match ignores case; the raw
            // input, also lowercased, still matches even though it keeps its trailing slashes.
            s = s.Where(attachment => attachment.Location.ToLower() == location.ToLower()
                || attachment.Location.ToLower() == variant1
                || attachment.Location.ToLower() == variant2
                || attachment.Location.ToLower() == variant3
                || attachment.Location.ToLower() == variant4);
        }
        else
        {
            // Non-URL attachments need an exact, case-sensitive location match.
            s = s.Where(attachment => attachment.Location == location);
        }
        return s.ToList();
    }

    /// <summary>
    /// Get the value of a field definition for a thought
    /// </summary>
    public FieldValue GetFieldValue(Guid thoughtId, Guid fieldDefinitionId)
    {
        // Returns the first value for the thought and field pair, or the default when none exists.
        return Query<FieldValue>().FirstOrDefault(fieldValue => fieldValue.SourceId == thoughtId && fieldValue.FieldDefinitionId == fieldDefinitionId);
    }

    /// <summary>
    /// Get the child of parent thought
    /// </summary>
    /// <param name="parentThoughtId">The parent thought</param>
    /// <param name="childrenType">The children type</param>
    public List<Link> GetChildren(Guid parentThoughtId, ThoughtKind childrenType)
    {
        // Children are links whose ThoughtIdB is the parent; a Type parent accepts TypeOf or
        // SuperType meanings.
        if (childrenType == ThoughtKind.Type)
        {
            return Query<Link>().Where(link =>
                link.ThoughtIdB == parentThoughtId &&
                (link.Meaning == LinkMeaning.TypeOf ||
                 link.Meaning == LinkMeaning.SuperType)).ToList();
        }
        if (childrenType == ThoughtKind.Tag)
        {
            return Query<Link>().Where(link =>
                    link.ThoughtIdB == parentThoughtId &&
                    (link.Meaning == LinkMeaning.TagOf ||
                     link.Meaning == LinkMeaning.SuperTag))
                .ToList();
        }
        // Any kind other than Type or Tag throws, with the kind name appended to the decoded
        // message.
        throw new System.Exception(Decrypt("&\u0014äðÿóþÐÎÖ\u0099«®\u00A0±æÃ", "Zk¼ð\u0004þ2Æd·p!¹P\u000E") + $"{childrenType}");
    }

    /// <summary>
    /// Get relationship between 2 thought
    /// </summary>
    public Link GetLink(Guid thoughtIdA, Guid thoughtIdB)
    {
        // Direction matters here: only A to B matches, and SingleOrDefault throws if more than one
        // such link exists.
        return Query<Link>().SingleOrDefault(link => link.ThoughtIdA == thoughtIdA && link.ThoughtIdB == thoughtIdB);
    }

    public List<Link> GetLinksBetween(Guid thoughtId1, Guid thoughtId2)
    {
        // Because && binds tighter than ||, this matches links in either direction between the two
        // thoughts.
        return Query<Link>().Where(link => link.ThoughtIdA == thoughtId1
                                           && link.ThoughtIdB ==
                                           thoughtId2
                                           || link.ThoughtIdB == thoughtId1
                                           && link.ThoughtIdA ==
                                           thoughtId2).ToList();
    }

    public List<Link> GetLinksByMeaning(LinkMeaning meaning)
    {
        return Query<Link>().Where(link => link.Meaning == meaning).ToList();
    }

    public List<Link> GetLinksByType(Guid typeId)
    {
        return Query<Link>().Where(link => link.TypeId == typeId).ToList();
    }

    /// <summary>
    /// Get the list of modifications between 2 times
    /// </summary>
    /// <param name="from">The period from </param>
    /// <param name="to">the period to</param>
    /// <param name="count">The maximum of entries returned , -1 for all</param>
    public List<ModificationLogEntry> GetModifications(DateTime from, DateTime to, int count)
    {
        // Both bounds are inclusive, and the newest entries come first so that Take keeps the
        // latest ones.
        IQueryable<ModificationLogEntry> entries = Query<ModificationLogEntry>()
                                  .Where(entry => entry.ModificationDateTime >= from && entry.ModificationDateTime <= to)
                                  .OrderByDescending(entry => entry.ModificationDateTime);
        // -1 means no limit; a count of 0 yields an empty list.
        if (count != -1)
            entries = entries.Take(count);

        return entries.ToList();
    }

    public List<ModificationLogEntry> GetModificationsOf(Guid sourceId, int count, bool includeExtra)
    {
        var entries = Query<ModificationLogEntry>();
        // With includeExtra set, entries that name the id in ExtraAId or ExtraBId also match.
        if (includeExtra)
            entries = entries.Where(entry => entry.SourceId == sourceId || entry.ExtraAId == sourceId || entry.ExtraBId == sourceId);
        else
            entries = entries.Where(entry => entry.SourceId == sourceId);

        // These entries are ordered by CreationDateTime, unlike GetModifications, which orders by
        // ModificationDateTime.
        entries = entries.OrderByDescending(entry => entry.CreationDateTime);
        if (count != -1)
            entries = entries.Take(count);

        return entries.ToList();
    }

    /// <summary>
    /// Applies one filter at a time; any filter value not tested here returns the input unchanged.
    /// </summary>
    private IQueryable<Thought> ApplyFilter(IQueryable<Thought> thoughts, ThoughtFilter filter)
    {
        if (filter == ThoughtFilter.OnlyNotForgotten)
            return thoughts.Where(thought => thought.ForgottenDateTime == null);
        if (filter == ThoughtFilter.OnlyForgotten)
            return thoughts.Where(thought => thought.ForgottenDateTime != null);
        if (filter == ThoughtFilter.Types)
            return thoughts.Where(thought =>
                thought.Kind == ThoughtKind.Type);
        if (filter == ThoughtFilter.Tags)
            return thoughts.Where(thought =>
                thought.Kind == ThoughtKind.Tag);
        return thoughts;
    }

    /// <summary>
    /// Gets the list of thoughts from the list of ids, including forgotten ones or not
    /// </summary>
    public List<Thought> GetThoughts(IEnumerable<Guid> ids, bool includeForgotten)
    {
        // The set drops duplicate ids, so repeating an id never repeats a thought.
        var idSet = ids.ToHashSet();
        var s = Query<Thought>().Where(thought => idSet.Contains(thought.Id));
        if (!includeForgotten)
            s = s.Where(thought => thought.ForgottenDateTime == null);

        // The kind check runs in memory after ToList, so thoughts of other kinds are loaded and
        // then dropped; only Normal, Tag and Type thoughts are returned.
        return s.ToList().Where(thought =>
            thought.Kind == ThoughtKind.Normal
            || thought.Kind == ThoughtKind.Tag
            || thought.Kind == ThoughtKind.Type
        ).ToList();
    }
}
