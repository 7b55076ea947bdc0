/*
 * Reads links and attachment paths for a session. Links are served from LinkCache where possible,
 * the rest are fetched through a single delegate object, and fetched links are added back to the
 * cache. GetLinks and GetLink check the cache first and only call out for what is missing.
 * GetAttachmentPath first resolves a location into a thought or link, then asks for that source's
 * path.
 */
namespace WelreLio.Client;

using WelreLio.Client.Attachments;
using WelreLio.Core.Model;
using WelreLio.Core.Results;

public abstract partial class BrainSession
{
    public LinksResult GetLinks(IEnumerable<Guid> linkIds)
    {
        // Duplicate ids collapse here, so each id is fetched at most once; ids left after removing
        // cached hits are the ones requested, e.g. {A,B,C} with A cached fetches only {B,C}.
        HashSet<Guid> missingIds = new HashSet<Guid>(linkIds);
        List<Link> links = new List<Link>();
        links.AddRange(LinkCache.GetLinks(missingIds));
        LinksResult result;
        foreach (Link link in links)
        {
            missingIds.Remove(((Entity)link).Id);
        }
        if (missingIds.Count == 0)
        {
            // When every id was found in the cache, no fetch happens.
            return LinksResult.FromLinks(links);
        }
        result = __x____x__xx_xxx__xxxx__.GetLinks(_xxxx____x__xx____x_x_x, missingIds);
        if (!((IResult<LinksResult>)result).IsSuccess())
        {
            // On failure the fetched result is returned as is, dropping the cached links already
            // gathered.
            return result;
        }
        LinkCache.Add(result.Links);
        links.AddRange(result.Links);
        return LinksResult.FromLinks(links);
    }

    /// <summary>
    /// With useCache false the cache is neither read nor written.
    /// </summary>
    public LinkResult GetLink(Guid linkId, bool useCache = true)
    {
        Link? cached = null;
        if (useCache)
        {
            cached = LinkCache.GetLink(linkId);
            if (cached != null)
            {
                return LinkResult.FromLink(cached);
            }
        }
        LinkResult result = __x____x__xx_xxx__xxxx__.GetLink(_xxxx____x__xx____x_x_x, linkId);
        if (useCache && ((IResult<LinkResult>)result).IsSuccess() && result.Link != null)
        {
            LinkCache.Add(result.Link);
        }
        return result;
    }

    public Link? FindLink(Guid thoughtIdA, Guid thoughtIdB, out bool isBackward)
    {
        LinkResult result = __x____x__xx_xxx__xxxx__.FindLink(_xxxx____x__xx____x_x_x, thoughtIdA, thoughtIdB, out isBackward);
        if (!((IResult<LinkResult>)result).IsSuccess())
        {
            // Failure yields null, and isBackward keeps whatever the call assigned.
            return null;
        }
        return result.Link;
    }

    public Result<string> GetAttachmentPath(AttachmentLocation location)
    {
        IAttachmentSource? source = null;
        // Any other source type leaves source null, which is still passed on.
        if (location.SourceType == SourceType.Thought)
        {
            source = GetThought(location.SourceId!).Thought;
        }
        else if (location.SourceType == SourceType.Link)
        {
            source = GetLink(location.SourceId!, true).Link;
        }
        return __x____x__xx_xxx__xxxx__.GetAttachmentPath(_xxxx____x__xx____x_x_x, source);
    }

    public Result<string> GetAttachmentPath(IAttachmentSource source)
    {
        return __x____x__xx_xxx__xxxx__.GetAttachmentPath(_xxxx____x__xx____x_x_x, source);
    }

    public Result<string> GetAttachmentFilePath(Guid sourceId, Guid attachmentId)
    {
        return __x____x__xx_xxx__xxxx__.GetAttachmentFilePath(_xxxx____x__xx____x_x_x, sourceId, attachmentId);
    }

    /// <summary>
    /// Any id that does not resolve to a thought, including a failed lookup, is treated as a link.
    /// </summary>
    private SourceType GetSourceType(Guid sourceId)
    {
        if (!((IResult<ThoughtResult>)GetThought(sourceId)).IsSuccess())
        {
            return SourceType.Link;
        }
        return SourceType.Thought;
    }
}
