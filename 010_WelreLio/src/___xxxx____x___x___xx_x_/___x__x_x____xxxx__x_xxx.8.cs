namespace WelreLio.___xxxx____x___x___xx_x_;

public abstract partial class ___x__x_x____xxxx__x_xxx
{

	/// <summary>
	/// Duplicate ids collapse in the set. Empty input leaves the set empty, so an empty result
	/// returns without a server call. If the server call fails, its failed result is returned and
	/// the local hits are dropped.
	/// </summary>
	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x_x_xx___x_x________ _x__xxxxx_x__xxxxxxx_x_x(System.Collections.Generic.IEnumerable<System.Guid> ___xxxx_x_____x_x_x_x_xx)
	{
		// Returns the entities of <___xxxx_x_____x_x_x_x_xx>, the locally available ones from the snapshot
		// Gets them from server if not all are available locally

		// unique branchIds:
		var _x__x_x_xxx___x__xxxx = new System.Collections.Generic.HashSet<System.Guid>(___xxxx_x_____x_x_x_x_xx);

		// parents:
		var _xxxxxxxx_x_xxxx_xx = new System.Collections.Generic.List<_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink>();

		// get locally available thoughts and links from the snapshot:
		_xxxxxxxx_x_xxxx_xx.AddRange(Session._x__xxx__x_xxx__x___xxx(_x__x_x_xxx___x__xxxx));

		// After this loop the set holds only ids the snapshot lacks. Its count alone decides
		// whether the server is asked.
		foreach (var thoughtsAndLink in _xxxxxxxx_x_xxxx_xx)
		{
			// remove contained thought-ids:
			_x__x_x_xxx___x__xxxx.Remove(thoughtsAndLink.Id);
		}

		// all are locally available: return them
		if (_x__x_x_xxx___x__xxxx.Count == 0) return _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x_x_xx___x_x________.__xx__x__x_xxxxx__xxx___(_xxxxxxxx_x_xxxx_xx);

		// get from serv:
		var _x__x__x__xxx_x_x__xx = BrainOperations._xx_____x__x_xx_x______x(BrainId, _x__x_x_xxx___x__xxxx);

		// server request failed: return it
		if (!_x__x__x__xxx_x_x__xx.__x_xxxx_xx_xx_x___xx__x()) return _x__x__x__xxx_x_x__xx;

		// cache in snapshot:
		Session.KeepAttachment(_x__x__x__xxx_x_x__xx.Links);
		// Local hits come first in the result, followed by everything the server returned.
		_xxxxxxxx_x_xxxx_xx.AddRange(_x__x__x__xxx_x_x__xx.Links);

		// return results from the cache:
		return _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx._x_x_xx___x_x________.__xx__x__x_xxxxx__xxx___(_xxxxxxxx_x_xxxx_xx);
	}

	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult LoadLink(System.Guid _____x_x______x______x__, bool ____xxx__xx__x__x_xx_x = true)
	{
		// gets link from local snapshot:
		// if it is not there it gets it from the server and adds it:

		// contained in local snap ?
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink? _hasLink = null;
		// When false, the snapshot is neither read nor written, so every call goes to the server.
		if (____xxx__xx__x__x_xx_x)
		{
			_hasLink = Session.____xxxx_xx_x_____xx___(_____x_x______x______x__);
			if (_hasLink is not null) return _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult.__xxxxxxxx_x_xxx_x_____x(_hasLink);
		}

		// not contained in local snap, so return from server:
		var rr = BrainOperations._____x_xx_x_xx______x__(BrainId, _____x_x______x______x__);

		// it is valid, to cache
		if (____xxx__xx__x__x_xx_x && rr.__x_xxxx_xx_xx_x___xx__x() && rr.Link is not null)
		{
			// Caching happens only when the flag is set, the request succeeded and a link came
			// back.
			Session.KeepAttachment(rr.Link);
		}

		// return server request:
		return rr;
	}

	/// <summary>
	/// Returns null on a failed request and also when a successful result holds no link.
	/// </summary>
	public _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.ILink? _x___x___x___x_xxxx_____(System.Guid _xxx____x__xxx__xx_xxx, System.Guid _x_xxx__x_xx__x_xxx_x__, out bool _x___xxxx_x_xx_x__x__xx_)
	{
		// The out flag is set by this server call even when the request fails.
		_xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientLinkResult _x_x_x___xx_x_xx_ = BrainOperations._x_xx_x__xxx_xx____xx_x(BrainId, _xxx____x__xxx__xx_xxx, _x_xxx__x_xx__x_xxx_x__, out _x___xxxx_x_xx_x__x__xx_);

		// returned value undefined as the server request failed:
		if (!_x_x_x___xx_x_xx_.__x_xxxx_xx_xx_x___xx__x()) return null;

		// as per interface struct semantics, can be null:
		return _x_x_x___xx_x_xx_.Link;
	}

	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<string> ___x_xx_xxxxx_____x____(___x_x_xxxx_x__xx__xxxx_.ImportTarget _x_____x_xxx_xx_xxxxx__x)
	{
		// If the kind is neither Thought nor Link, source stays null and is passed on as is.
		_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource? source = null;

		// thought:
		if (_x_____x_xxx_xx_xxxxx__x.SourceType == _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought)
		{
			source = GetThought(_x_____x_xxx_xx_xxxxx__x.ThoughtId).Thought;
		}
		// link:
		else if (_x_____x_xxx_xx_xxxxx__x.SourceType == _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link)
		{
			// Passing true lets a server-fetched link be cached in the snapshot.
			source = LoadLink(_x_____x_xxx_xx_xxxxx__x.ThoughtId, true).Link;
		}

		return BrainOperations.__x_xxx_x_xx_______xx_xx(BrainId, source);
	}

	/// <summary>
	/// Takes the source directly, so no thought or link lookup happens.
	/// </summary>
	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<string> ___x_xx_xxxxx_____x____(_xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.IAttachmentSource __xx_x__xx_xx___________)
	{
		return BrainOperations.__x_xxx_x_xx_______xx_xx(BrainId, __xx_x__xx_xx___________);
	}

	//the below overload is useful for subchoices: for subchoice of no actual connecting (text) thought thought-media (binary thing) is set:
	public _xxxxxx__x_xxxxx__xxx__._x_x_xxxx___x__xxxx__xx.ClientValueResult<string> __x_x_xx_xx_x____xxxx__(System.Guid __x__x_xx__x_x_xxxx___xx, System.Guid _xx__x_xx_x__xxx___x__)
	{
		// returns entire resource-connection (media/data and its MIME, e.g. as per thought/specific child selected-pin)
		return BrainOperations._xxxx_x_x__x___xxxx___(BrainId, __x__x_xx__x_x_xxxx___xx, _xx__x_xx_x__xxx___x__);
	}

	/// <summary>
	/// Any failed thought lookup yields Link, including one that fails for reasons other than the
	/// id being a link.
	/// </summary>
	private _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x _x_x__xxxx___x_x____x__(System.Guid _x_xx___x___xxxxx__x__)
	{
		// not a thought, so a link:
		if (!GetThought(_x_xx___x___xxxxx__x__).__x_xxxx_xx_xx_x___xx__x()) return _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Link;

		return _xxxxxx__x_xxxxx__xxx__.____xx_xxxxx__x__xx_.___xx__xxx____x_x_x_xx_.______x___x_x__x__x__x.Thought;
	}

}
