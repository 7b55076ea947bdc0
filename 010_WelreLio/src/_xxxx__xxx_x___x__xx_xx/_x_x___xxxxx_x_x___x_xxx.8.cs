/*
 * Resolves links and attachment locations, checking a local cache before calling the service
 * through __xx_xxxx__xxxx_x__xxx_. Link lookups send the service only the ids the cache lacks and
 * store successful results back into the cache. Attachment lookups first turn a reference into a
 * source object and then pass it to the service.
 */
using System;
using System.Collections.Generic;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;

namespace WelreLio._xxxx__xxx_x___x__xx_xx;

public abstract partial class _x_x___xxxxx_x_x___x_xxx
{
	public _x_xxxxxx_x__xx_x__x__x GetLinks(IEnumerable<Guid> linkIds)
	{
		// The set removes duplicate ids, and ids found in the cache are taken out of it. Example:
		// with ids {A, B, A} and A cached, only {B} is left for the service.
		HashSet<Guid> remainingIds = new HashSet<Guid>(linkIds);
		List<___xxx__xx_x_x_x_xxxx_x> links = new List<___xxx__xx_x_x_x_xxxx_x>();
		links.AddRange(___x_x_xx__x___x_______x.___x_____xxx___xxx_xxx__(remainingIds));
		foreach (___xxx__xx_x_x_x_xxxx_x link in links)
		{
			remainingIds.Remove(((EntityBase)link).Id);
		}
		// Empty input, or input fully served by the cache, returns without calling the service.
		if (remainingIds.Count == 0)
		{
			return _x_xxxxxx_x__xx_x__x__x.__xx_x_x_x_xx____xxx_xxx(links);
		}
		// The request passes only the ids missing from the cache, so the server result
		// holds no link already in the cache.
		_x_xxxxxx_x__xx_x__x__x fetched = _x_x___xx__x__xx___xxxxx._xx__x_x___x__xx_____x__(__xx_xxxx__xxxx_x__xxx_, remainingIds);
		// On failure, the service result is returned as is, so links already found in the cache
		// are dropped.
		if (!((ServiceResultBase<_x_xxxxxx_x__xx_x__x__x>)fetched).Succeeded())
		{
			return fetched;
		}
		// Fetched links are cached before merging, so a repeat call for the same ids needs no
		// request.
		___x_x_xx__x___x_______x.__xxx_xx_x_x__xx_x__x__x(fetched.Links);
		links.AddRange(fetched.Links);
		return _x_xxxxxx_x__xx_x__x__x.__xx_x_x_x_xx____xxx_xxx(links);
	}

	public _xx__x___x__x_xx__xxxxxx GetLink(Guid linkId, bool useCache = true)
	{
		___xxx__xx_x_x_x_xxxx_x cached = null;
		// With useCache false, the cache is neither read nor written.
		if (useCache)
		{
			cached = ___x_x_xx__x___x_______x._xx____xx__x__x__x_x__x(linkId);
			if ((object)cached != null)
			{
				return _xx__x___x__x_xx__xxxxxx.__xx_xx__xxx______xxxx_(cached);
			}
		}
		_xx__x___x__x_xx__xxxxxx result = _x_x___xx__x__xx___xxxxx._x___xxx__x_xx_xx____(__xx_xxxx__xxxx_x__xxx_, linkId);
		// Only successful results with a non-null link are cached, so a failed lookup is requested
		// again next time.
		if (useCache && ((ServiceResultBase<_xx__x___x__x_xx__xxxxxx>)result).Succeeded() && (object)result.Link != null)
		{
			___x_x_xx__x___x_______x.__xxx_xx_x_x__xx_x__x__x(result.Link);
		}
		return result;
	}

	public ___xxx__xx_x_x_x_xxxx_x GetOrCreateLink(Guid firstThoughtId, Guid secondThoughtId, out bool flag)
	{
		_xx__x___x__x_xx__xxxxxx result = _x_x___xx__x__xx___xxxxx._x_xxxxx_xx__xx___x_(__xx_xxxx__xxxx_x__xxx_, firstThoughtId, secondThoughtId, out flag);
		if (!((ServiceResultBase<_xx__x___x__x_xx__xxxxxx>)result).Succeeded())
		{
			return null;
		}
		return result.Link;
	}

	public _x_xxx_x_x__xxx_x_xx____<string> GetAttachmentLocation(__x__x_xxx_x_x_xx__x___x reference)
	{
		IAttachmentSource source = null;
		// A reference of any other kind leaves source null, and that null is still passed to the
		// service.
		if (reference.___________________xxx_ == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.___xx__x_x_x__xxxx__x__)
		{
			source = ____x_x_xxxxxx____xx_(reference._____xx__xxx_xxx_____xx_).Thought;
		}
		else if (reference.___________________xxx_ == _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.__x___xxx_____x_xx_)
		{
			// Link is taken without checking whether GetLink succeeded.
			source = GetLink(reference._____xx__xxx_xxx_____xx_, true).Link;
		}
		return _x_x___xx__x__xx___xxxxx._x___xxxx___xxxx__xx_xx_(__xx_xxxx__xxxx_x__xxx_, source);
	}

	public _x_xxx_x_x__xxx_x_xx____<string> GetAttachmentLocation(IAttachmentSource source)
	{
		return _x_x___xx__x__xx___xxxxx._x___xxxx___xxxx__xx_xx_(__xx_xxxx__xxxx_x__xxx_, source);
	}

	public _x_xxx_x_x__xxx_x_xx____<string> GetAttachmentLocationById(Guid sourceId, Guid attachmentId)
	{
		return _x_x___xx__x__xx___xxxxx._xx_x_xx_x_x__xxx_xxxx__(__xx_xxxx__xxxx_x__xxx_, sourceId, attachmentId);
	}

	private _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_ GetAttachmentSourceType(Guid sourceId)
	{
		// A failed lookup yields the kind resolved through GetLink, and a successful one yields
		// the kind resolved through the thought lookup.
		if (!((ServiceResultBase<__x_x_xx_x_x__x_xxxx_x_x>)____x_x_xxxxxx____xx_(sourceId)).Succeeded())
		{
			return _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.__x___xxx_____x_xx_;
		}
		return _x___x___x_xxxx__xxxx__._xx__x___xxxxxxx_xx__xx_.___xx__x_x_x__xxxx__x__;
	}
}
