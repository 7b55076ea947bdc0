/*
 * Loads links and attachment locations for the current brain, checking the in-memory cache before
 * the repository. LoadLinks and FindLink store what the repository returns in the cache so later
 * calls can skip it, while FindLinkBetween always queries the repository directly. Change notices
 * choose their attachment source by action kind before the location is resolved.
 */
using System;
using System.Collections.Generic;
using static WelreLio.ThoughtNode;
using static WelreLio.ThoughtNode.ConnectionStatus;

namespace WelreLio.Licensing
{
    public abstract partial class AttachmentProviderBase
    {
        public Maybe.LinksResult LoadLinks(IEnumerable<Guid> thoughtIds)
        {
            // The set collapses duplicate ids; each cached link's Id is removed from it below,
            // leaving only what the repository must fetch.
            HashSet<Guid> missing = new HashSet<Guid>(thoughtIds);
            List<BelleRen> links = new List<BelleRen>();
            links.AddRange(Cache.GetLinks(missing));
            Maybe.LinksResult loaded;
            foreach (BelleRen link in links)
            {
                missing.Remove(((Thought)link).Id);
            }
            // An empty request or full cache coverage avoids the repository; for example, asking
            // for {A, B} with A cached leaves {B} to load.
            if (missing.Count == 0)
            {
                return Maybe.LinksResult.FromLinks(links);
            }
            loaded = Repository.GetLinks(BrainId, missing);
            // On failure the repository result is returned unchanged, and the cached links already
            // collected are dropped.
            if (!((Maybe.AsyncLoadHandle<Maybe.LinksResult>)loaded).Succeeded())
            {
                return loaded;
            }
            // Only the newly loaded links are cached, then appended after the cached ones.
            Cache.Store(loaded.Links);
            links.AddRange(loaded.Links);
            return Maybe.LinksResult.FromLinks(links);
        }

        public Maybe.LinkResult FindLink(Guid linkId, bool useCache = true)
        {
            BelleRen cached = null;
            // With useCache false the cache is neither read nor written.
            if (useCache)
            {
                cached = Cache.GetLink(linkId);
                if (cached != null)
                {
                    return Maybe.LinkResult.FromLink(cached);
                }
            }
            Maybe.LinkResult result = Repository.GetLink(BrainId, linkId);
            // A failed or empty lookup is never cached, so the next call retries the repository.
            if (useCache && ((Maybe.AsyncLoadHandle<Maybe.LinkResult>)result).Succeeded() && result.Link != null)
            {
                Cache.Store(result.Link);
            }
            return result;
        }

        public BelleRen FindLinkBetween(Guid sourceId, Guid targetId, out bool isReversed)
        {
            Maybe.LinkResult result = Repository.GetLinkBetween(BrainId, sourceId, targetId, out isReversed);
            if (!((Maybe.AsyncLoadHandle<Maybe.LinkResult>)result).Succeeded())
            {
                // Failure yields null; isReversed is whatever the repository set.
                return null;
            }
            return result.Link;
        }

        public Maybe.ApiResult<string> GetAttachmentLocation(Notifications.ChangeNotice notice)
        {
            IAttachmentSource source = null;
            // Any action other than LocalFile or RemoteFile leaves source null, and it is passed
            // on as is.
            if (notice.Action == Account.ChangeAction.LocalFile)
            {
                source = GetThought(notice.ItemId).Thought;
            }
            else if (notice.Action == Account.ChangeAction.RemoteFile)
            {
                source = FindLink(notice.ItemId, useCache: true).Link;
            }
            return Repository.GetAttachmentLocation(BrainId, source);
        }

        public Maybe.ApiResult<string> GetAttachmentLocation(IAttachmentSource source)
        {
            return Repository.GetAttachmentLocation(BrainId, source);
        }

        public Maybe.ApiResult<string> ResolveAttachmentBetween(Guid sourceId, Guid targetId)
        {
            return Repository.ResolveAttachmentBetween(BrainId, sourceId, targetId);
        }

        private Account.ChangeAction GetAttachmentKind(Guid itemId)
        {
            // Any failed thought lookup is classed as RemoteFile, not only a missing thought.
            if (!((Maybe.AsyncLoadHandle<Maybe.ItemResult>)GetThought(itemId)).Succeeded())
            {
                return Account.ChangeAction.RemoteFile;
            }
            return Account.ChangeAction.LocalFile;
        }
    }
}
