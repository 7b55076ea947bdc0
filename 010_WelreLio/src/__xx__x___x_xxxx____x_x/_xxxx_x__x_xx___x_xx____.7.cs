/*
 * Deletes thoughts and links, opens a thought or link target, and makes a thought the current one.
 * Thought deletion first removes the files behind internal attachments and only then deletes the
 * thoughts in the store. Link removal gathers link ids and passes them to one store call.
 * Activation loads the thought, updates the navigation object when it exists, records history,
 * refreshes the background file and raises an event; most store calls run inside a using scope
 * opened with null.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using WelreLio.__xx__x___x_xxxx____x_x._x__xxxxx_x_x___xx__x__x;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._x___x_xxx__x_x__x__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.__xx__x___x_xxxx____x_x;

public partial class _xxxx_x__x_xx___x_xx____
{
	/// <summary>
	/// Returns a failure result as soon as any thought fails to load or any file delete does not
	/// succeed, so files of earlier thoughts may already be gone while no thought has yet been
	/// removed from the store.
	/// </summary>
	public __x__x__xxxx_xx______x_ _xx____xx_x_x_____x__xx_(List<Guid> thoughtIds)
	{
		using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
		{
			foreach (Guid item in thoughtIds)
			{
				___x__xx___xxxx___x_xx_x result = __xx_x______x__xx___x_x_.__xxx____x__xx_xx___xx(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, item, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought);
				if (result.__x__xx_x_xxx___xx____xx())
				{
					return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
				}
				// External attachments pass this filter but are skipped by the continue below;
				// ToList takes a snapshot of the matches before any file is touched.
				foreach (_xx____xxx_x___x______x item2 in result.Data.Attachments.Where((_xx____xxx_x___x______x a) => a.Type == ___xx___xx_xxxx__x____x.InternalFile || a.Type == ___xx___xx_xxxx__x____x.ExternalFile || a.Type == ___xx___xx_xxxx__x____x.InternalFolder || a.Type == ___xx___xx_xxxx__x____x.ExternalFolder).ToList())
				{
					if (item2.Type != ___xx___xx_xxxx__x____x.InternalFile && item2.Type != ___xx___xx_xxxx__x____x.InternalFolder)
					{
						continue;
					}
					string text = __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__._x____x_x_xxx_x______x__(item2);
					// File.Exists is false for a directory path, so folder attachments never reach
					// the delete call here.
					if (File.Exists(text))
					{
						FileInfo fileInfo = new FileInfo(text);
						// The read-only flag is cleared before the delete call that follows.
						fileInfo.IsReadOnly = false;
						if (_____x_xxx_xxxx________(text, false, true) != _xx_x__x_xxxx_x_x___x_xx.Success)
						{
							return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
						}
					}
				}
			}
			// The store delete runs only after every listed thought has passed the attachment
			// loop.
			return __xx_x______x__xx___x_x_._x__xx____xxxxx_x_x_(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx, thoughtIds);
		}
	}

	/// <summary>
	/// Wraps the single id in a list and uses the same store call as the bulk link removal.
	/// </summary>
	public __x__x__xxxx_xx______x_ __x_xxxx__xx___x_x_xx_x(Guid linkId)
	{
		using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
		{
			return __xx_x______x__xx___x_x_.__x_____xxx_xxx___xx_(__xxx____x_xx___x_xx_xx_, new List<Guid> { linkId });
		}
	}

	/// <summary>
	/// Collects links that point from the parent's related thoughts back to the parent, leaving out
	/// the one from childId. For related thoughts C1, C2, C3 with childId C2, the ids of links C1
	/// to P and C3 to P are passed on. A failed load of the parent returns a failure result.
	/// </summary>
	public __x__x__xxxx_xx______x_ _x__x_xxxxxx__xxxx_x__x(Guid parentId, Guid childId)
	{
		_xxxxxx_xxxxx___xxx_x_x_ thought = _x_x__xx_x___xx__x_xx_x_(parentId, false, false);
		if (!thought._x__xxxx___x_xxx__xxx__())
		{
			return ___xx______x__xx_x_x_x_<__x__x__xxxx_xx______x_>.__xxxx__xx___x__x__x_x_x((List<string>)null);
		}
		List<Guid> thoughtIdList = thought.Data._x___x_xxx__x____xx_x_x.Select((__x_____x_x__xx_x___ t) => t.Id).Where((Guid id) => id != childId)
			.ToList();
		List<Guid> thoughtIdList2 = thought.Data._xxx____xxxx_______x.Where((_x_xxx___xxxxx_xxxx___x_ link) => thoughtIdList.Contains(link.ThoughtIdA) && link.ThoughtIdB == parentId).Select((_x_xxx___xxxxx_xxxx___x_ link) => link.Id)
			.ToList();
		// The scope wraps only the removal; the reads above run outside it.
		using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
		{
			return __x_x_xx___xxx_xx___x(thoughtIdList2);
		}
	}

	public __x__x__xxxx_xx______x_ __x_x_xx___xxx_xx___x(List<Guid> linkIds)
	{
		using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
		{
			return __xx_x______x__xx___x_x_.__x_____xxx_xxx___xx_(__xxx____x_xx___x_xx_xx_, linkIds);
		}
	}

	public __x__x__xxxx_xx______x_ ___x_x__xx__x__x___xx__(Guid thoughtId)
	{
		using (_xx_x_xx_x__xxxx_xx_____.__xxxx_xxx__x_xxx__xx_xx(null))
		{
			return __xx_x______x__xx___x_x_.________xxx__x_x__xx_x_(__xxx____x_xx___x_xx_xx_, thoughtId);
		}
	}

	public string __xxx__xx__x__xxx__x_x_(Guid attachmentId)
	{
		return __xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__.__x_x__x_x___xxxx__xx___(attachmentId);
	}

	/// <summary>
	/// A thought target counts only if it loads and is not of Image kind, and a link target only if
	/// its link is found. Every other target type gives false.
	/// </summary>
	public bool ___x______xxx_x____xx__x(____x___x_xxxx_x__x_____ target)
	{
		if (target._xx__xxxx____xxxx_xxx___ == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought)
		{
			__x_____x_x__xx_x___ thought = _xxxxx_x_x_x______xx__(target._x___x__xx_______xx__xx).Thought;
			return thought != null && thought.Kind != __x___x_xx__xxx_xx___x_x.Image;
		}
		return target._xx__xxxx____xxxx_xxx___ == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Link && _x___xx___xx__xx__x__xx_(target._x___x__xx_______xx__xx).Link != null;
	}

	public void __x_x_xxx_xx__x_x___x___(IAttachmentSource attachment)
	{
		__x_x_xxx_xx__x_x___x___(new ____x___x_xxxx_x__x_____(attachment.Id, attachment._____xxxxxx__x_____xx_x, _x_x_xx_x_x_x__x_x_x__x_.___xxx__xxx__x___xxxx__x));
	}

	/// <summary>
	/// Entities that are neither links nor thoughts are ignored without error.
	/// </summary>
	public void __x_x_xxx_xx__x_x___x___(ISearchableEntity entity)
	{
		if (entity.SearchableEntityType == _xx_xx__x_x_xx___xx_xxxx.Link || entity.SearchableEntityType == _xx_xx__x_x_xx___xx_xxxx.Thought)
		{
			__x_x_xxx_xx__x_x___x___(new ____x___x_xxxx_x__x_____(entity.Id, entity.SearchableEntityType, _x_x_xx_x_x_x__x_x_x__x_.___xxx__xxx__x___xxxx__x));
		}
	}

	/// <summary>
	/// Thought targets go straight to activation. For a link target, a missing link throws and a
	/// Forgotten link does nothing.
	/// </summary>
	public void __x_x_xxx_xx__x_x___x___(____x___x_xxxx_x__x_____ target)
	{
		if (target._xx__xxxx____xxxx_xxx___ == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought)
		{
			_xx_______xx___xxxxxx_x_(target._x___x__xx_______xx__xx, true, null);
			return;
		}
		if (target._xx__xxxx____xxxx_xxx___ == _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Link)
		{
			_x_xxx___xxxxx_xxxx___x_ link = _x___xx___xx__xx__x__xx_(target._x___x__xx_______xx__xx).Link;
			if (link == null)
			{
				throw new __x_xx___x__x___x_x_x___(target._x___x__xx_______xx__xx);
			}
			if (link.Kind == _x__x___x___x_x_xxx__xx.Forgotten)
			{
				return;
			}
			// The B-side thought is loaded only when one of the two flags would change. A
			// forgotten thought turns the first flag on, and an ACType of 1 turns the second flag
			// off, each after the target is recorded on the navigation object.
			if (!_x__xxx__x_x___xx___x_x_ || __xxxxxxxx______xx__xx_x)
			{
				__x_____x_x__xx_x___ thought = _xxxxx_x_x_x______xx__(link.ThoughtIdB).Thought;
				if (!_x__xxx__x_x___xx___x_x_ && thought.ForgottenDateTime.HasValue)
				{
					___xxxx_xx_xxx__x__xx_x_.___xx___xx_x_x___xxxx_(target);
					__x__xx__x_xx___xxx_(true);
				}
				if (__xxxxxxxx______xx__xx_x && thought.ACType == 1)
				{
					___xxxx_xx_xxx__x__xx_x_.___xx___xx_x_x___xxxx_(target);
					____x__x____xx____x____x(false);
				}
			}
			// Tag links open their B side and all other links their A side; for a Tag link from A
			// to B, B is opened.
			Guid id = ((link.Meaning == _xxx_xx_xx_x_x___xx_x_x.Tag) ? link.ThoughtIdB : link.ThoughtIdA);
			// When the chosen thought is already current, only the navigation call runs and
			// activation is skipped.
			if (id == _____x_x__x__x_x_xx___x_.Id)
			{
				___xxxx_xx_xxx__x__xx_x_.__xx__x___xxxxx_xxx____(target);
				return;
			}
			// Only non-Tag links record the target here before activation.
			if (link.Meaning != _xxx_xx_xx_x_x___xx_x_x.Tag)
			{
				___xxxx_xx_xxx__x__xx_x_.___xx___xx_x_x___xxxx_(target);
			}
			_xx_______xx___xxxxxx_x_(id, true, null);
		}
	}

	/// <summary>
	/// Returns at once when the same thought is already current and the extra check on its id
	/// passes. A failed load also returns without any change.
	/// </summary>
	public void _xx_______xx___xxxxxx_x_(Guid thoughtId, bool addToHistory = true, ____x___x_xxxx_x__x_____ source = null)
	{
		if (_xx_x___xxxx_x__xx_x__x != null && _____x_x__x__x_x_xx___x_ != null && _____x_x__x__x_x_xx___x_.Id == thoughtId && __xx_xxxx_xx___x_x_x_xx.__xx___xx__xxxxxx_x___(thoughtId, true))
		{
			return;
		}
		_xxxxxx_xxxxx___xxx_x_x_ thought = _x_x__xx_x___xx__x_xx_x_(thoughtId, ___xxxx_xx_xxx__x__xx_x_._x_x_xxxx__x_x____x__x__, false);
		if (!thought._x__xxxx___x_xxx__xxx__())
		{
			return;
		}
		if (___xxxx_xx_xxx__x__xx_x_ != null)
		{
			// Without a caller-supplied source, a Thought target for this id is built and
			// recorded.
			if (source == null)
			{
				source = new ____x___x_xxxx_x__x_____(thoughtId, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought, _x_x_xx_x_x_x__x_x_x__x_._x____x__x_x_xxx__xx____);
			}
			___xxxx_xx_xxx__x__xx_x_.___x_x_xxx_x_xx__xx___x(source);
			___xxxx_xx_xxx__x__xx_x_._________xxx_xxxxxxx(thoughtId);
		}
		// The call with the thought id is skipped on mobile and when the flag on the store class
		// is set.
		if (!___x__x______x_____xx___._____x___x_x_x_xx___xx__ && !___x_x__x______x_xx_x.IsMobile)
		{
			_x__xx_xxx__xxxx__xx__(thoughtId, _xx____xxx_x___x______x.____x__x_xx_x____xxx_x__.Thought);
		}
		// The loaded data becomes current before the flag checks and the history entry, which read
		// it.
		_xx_x___xxxx_x__xx_x__x = thought.Data;
		if (_xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___ != null && _xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___.ForgottenDateTime.HasValue && !_x__xxx__x_x___xx___x_x_)
		{
			__x__xx__x_xx___xxx_(true);
		}
		if (_xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___ != null && _xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___.ACType == 1 && __xxxxxxxx______xx__xx_x)
		{
			____x__x____xx____x____x(false);
		}
		// History records the loaded thought's id only when addToHistory is true.
		if (_xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___ != null && addToHistory)
		{
			_xx__xx_x__x_xxxx_x___._x__xx_xx_____xx_xx__x(_xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___.Id);
		}
		if (___xxxx_xx_xxx__x__xx_x_ != null)
		{
			___xxxx_xx_xxx__x__xx_x_.__x__x___x__x_xx();
			___xxxx_xx_xxx__x__xx_x_.__xxxxx__x_xxxxx_(thoughtId);
		}
		// The background refresh runs with force off, so an unchanged file is not applied again.
		__x___x_xx__x_______(false);
		// The event carries the id of the thought held in the new current data.
		_x____xxx___xxx__xxxx(new __x__xx_x____x__x___xx__(_xx_x___xxxx_x__xx_x__x.__x___xxxxxx_______xx___.Id, _xx_xx__x_x_xx___xx_xxxx.Thought));
	}

	/// <summary>
	/// Resolves the current thought's background name against the directory of the path returned
	/// for the store id. A file that exists and differs from the stored path, or any existing file
	/// when force is set, replaces the stored path. The previous path, or a fallback when none is
	/// stored, is handed on.
	/// </summary>
	private void __x___x_xx__x_______(bool force)
	{
		string text = null;
		string text2 = _____x_x__x__x_x_xx___x_._x_xxx___x_x_x_xxx_x_x_x;
		if (!string.IsNullOrEmpty(text2))
		{
			text2 = Path.Combine(Path.GetDirectoryName(__xx_xxxx_xx___x_x_x_xx.________xx____xx_x___x__.__x_x__x_x___xxxx__xx___(___x__x______x_____xx___.___xxxxxxx_xx_x__x__x_xx)), text2);
			if (File.Exists(text2) && (text2 != _x__x_xx__xx_x_xx_xx_x_x || force))
			{
				text = (string.IsNullOrEmpty(_x__x_xx__xx_x_xx_xx_x_x) ? _x__x__xx_xxxxxxx___x_xx(false) : _x__x_xx__xx_x_xx_xx_x_x);
				_x__x_xx__xx_x_xx_xx_x_x = text2;
				___xxxx_xx_xxx__x__xx_x_.__x___x________xx__x_xx_(false);
			}
		}
		else if (!string.IsNullOrEmpty(_x__x_xx__xx_x_xx_xx_x_x))
		{
			text = _x__x_xx__xx_x_xx_xx_x_x;
			_x__x_xx__xx_x_xx_xx_x_x = "";
			___xxxx_xx_xxx__x__xx_x_.__x___x________xx__x_xx_(false);
		}
		// The final call runs only when one of the two branches changed the stored path.
		if (text != null)
		{
			___xxxx_xx_xxx__x__xx_x_.______x_x___xxxx_x(text);
		}
	}

	/// <summary>
	/// Runs only when the stored id differs from thoughtId. The task stamps ActivationDateTime on
	/// whatever thought is current when it runs, waits 1500 ms, and then makes two calls with
	/// thoughtId. Exceptions are logged with the code 3422 and are not passed on.
	/// </summary>
	public void _xx___xxxxxxxxxx_xx_x_(Guid thoughtId)
	{
		Guid? guid = __xxx____x__x_xx____x.__xx_x_x_______x___xxxx();
		if (guid != thoughtId)
		{
			System.Threading.Tasks.Task.Run((Action)delegate
			{
				try
				{
					__x_____x_x__xx_x___ thought = _xx_x___xxxx_x__xx_x__x?.__x___xxxxxx_______xx___;
					if (thought != null)
					{
						thought.ActivationDateTime = DateTime.UtcNow;
					}
					Thread.Sleep(1500);
					________x___x_x___x_xx__(DateTime.UtcNow, thoughtId);
					__xx_x______x__xx___x_x_.____x___x__x__xxx___x_xx(__xx_xxxx_xx___x_x_x_xx.___xx_xx_xx__x_x_____xx.___xxxxxxx_xx_x__x__x_xx, thoughtId);
				}
				catch (Exception ex)
				{
					__xxxxxxx___xxx_x__xxx_x.____x____x__xx___xx_x_x_(___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(___x___xxxxxx_xx_x_xxxx_("Σім", "®Î°&d") + ex?.ToString(), Array.Empty<object>()), 3422);
				}
			});
			// These calls run at once and do not wait for the task.
			__xxx____x__x_xx____x.____xxx_x______x__xxx_(thoughtId);
			__xx_xxxx_xx___x_x_x_xx.___x__xx_x_xx___xxxx_xx_.____xxx_x______x__xxx_(thoughtId);
			__xx_xxxx_xx___x_x_x_xx.__xx___xx_x_xxx__xxx_x__();
		}
		// This call runs on every path, including when the id already matches.
		_x__xx_xx_______x_xx___x();
	}

	/// <summary>
	/// Groups entries by lowercased NameForSearch, so "Plan" and "plan" share the group "plan".
	/// Only groups with more than one entry are visited, and only their entries whose object is a
	/// thought get the field set from that thought.
	/// </summary>
	private void __x_xxxx_x_x__x___x___xx(List<_xxx__x_x__x__xx__xxx___> entries)
	{
		foreach (IGrouping<string, _xxx__x_x__x__xx__xxx___> item in from g in (from e in entries
				group e by e._x_x_____xxxx_xxxxxxxx.NameForSearch.ToLower())
			where g.Count() > 1
			select g)
		{
			foreach (_xxx__x_x__x__xx__xxx___ item2 in item)
			{
				if (item2._x_x_____xxxx_xxxxxxxx is __x_____x_x__xx_x___)
				{
					item2._xx__xx_x_x______x___xxx = ____xxxx_xxx_xxxxxx____((__x_____x_x__xx_x___)item2._x_x_____xxxx_xxxxxxxx);
				}
			}
		}
	}
}
