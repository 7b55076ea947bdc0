/*
 * Handles moving between thoughts and links in a thought graph. It loads a thought's data from a
 * cache or a service call, records moves in a history object, stamps activation times in the
 * background, removes links and labels search results that share a name. The loading method at the
 * end is the common entry point: both navigation and the link helpers call it. Navigation then
 * stores the loaded data in a shared field, which the activation task and later checks read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;

using WelreLio._x_xxx__xx_xxx___;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_._x___x___x_xxxx__xxxx__;
using WelreLio._x_xxx__xx_xxx___.ServiceResults;

using WelreLio._xxxx__xxx_x___x__xx_xx._x__x_xxxxx___xx_x_x____;

namespace WelreLio._xxxx__xxx_x___x__xx_xx
{
	public abstract partial class _x_x___xxxxx_x_x___x_xxx
	{
		/// <summary>
		/// Collects the links that run from each child of the thought, other than the excluded one,
		/// back to the thought itself. It then hands them to the bulk link call. For example, with
		/// children A, B and C and B excluded, only links whose ThoughtIdA is A or C and whose
		/// ThoughtIdB is the thought are kept.
		/// </summary>
		public __xx____x__xxxx_xx_xxxx __x_x____xx__xx_x__x___(Guid thoughtId, Guid excludedChildId)
		{
			__xxxxx_xxxxxxx_xx_xxx_ result = ___xx__xxx____xx_x_x___(thoughtId, false);
			if (!result.Succeeded())
			{
				// A failed load ends here with an error result carrying a null list, and no link
				// call is made.
				return __xx____x__xxxx_xx_xxxx.CreateError((List<string>)null);
			}
			List<Guid> childIds = result.Data.__x_xx_xx_x___xxxxxxxxxx.Where(child => child.Id != excludedChildId).Select(child => child.Id).ToList();
			List<Guid> linkIds = result.Data.___x_x__xxxx___xxx__xx_x.Where(link => childIds.Contains(link.ThoughtIdA) && link.ThoughtIdB == thoughtId).Select(link => link.Id).ToList();
			using (______x__x__x____x___x_x._x__x_xx____x_x___x___())
			{
				// The bulk method opens the same scope again, so this call runs inside two nested
				// scopes.
				return ____xxx_xxxx____xxx___x_(linkIds);
			}
		}

		/// <summary>
		/// Passes the whole list in one call inside the scope, while the next method does the same
		/// for a single link.
		/// </summary>
		public __xx____x__xxxx_xx_xxxx ____xxx_xxxx____xxx___x_(List<Guid> linkIds)
		{
			using (______x__x__x____x___x_x._x__x_xx____x_x___x___())
			{
				return _x_x___xx__x__xx___xxxxx._xxxxx_x__x_xx_xxxx_x__(__xx_xxxx__xxxx_x__xxx_, linkIds);
			}
		}

		public __xx____x__xxxx_xx_xxxx ______xx__xx_xx___xxxx_x(Guid linkId)
		{
			using (______x__x__x____x___x_x._x__x_xx____x_x___x___())
			{
				return _x_x___xx__x__xx___xxxxx._x__xx_xx____x_xx__x__xx(__xx_xxxx__xxxx_x__xxx_, linkId);
			}
		}

		/// <summary>
		/// A thought qualifies only if it loads and its Kind is not System. A link qualifies only
		/// if the lookup finds it. Every other entity type yields false.
		/// </summary>
		public bool __x___xx__x_x_xxxxxx__xx(__x__x_xxx_x_x_xx__x___x entity)
		{
			if (entity.___________________xxx_ == _xx__x___xxxxxxx_xx__xx_.Thought)
			{
				___xxxxx_x_xx___xx__xx_ thought = ____x_x_xxxxxx____xx_(entity._____xx__xxx_xxx_____xx_).Thought;
				return thought != null && thought.Kind != __x_xx_____x___xx_x____x.System;
			}
			if (entity.___________________xxx_ == _xx__x___xxxxxxx_xx__xx_.Link)
			{
				return ____x_xx__x__xx____x_x_x(entity._____xx__xxx_xxx_____xx_, true).Link != null;
			}
			return false;
		}

		public void _xx__xx_x_xxx_xxx_xx__(IAttachmentSource attachmentSource)
		{
			// Wraps the attachment source as an entity with a fixed reason value and sends it
			// through the entity overload.
			_xx__xx_x_xxx_xxx_xx__(new __x__x_xxx_x_x_xx__x___x(attachmentSource.Id, attachmentSource._x_x__x_xx_xxx_x__xxx_xx, _x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.__x_x_x_x__xxxx__xxx_xxx));
		}

		public void _xx__xx_x_xxx_xxx_xx__(ISearchableEntity searchableEntity)
		{
			// Entity types other than Link and Thought are dropped without any action.
			if (searchableEntity.SearchableEntityType == ____x__x_x__x___x_x_xx_x.Link || searchableEntity.SearchableEntityType == ____x__x_x__x___x_x_xx_x.Thought)
			{
				_xx__xx_x_xxx_xxx_xx__(new __x__x_xxx_x_x_xx__x___x(searchableEntity.Id, searchableEntity.SearchableEntityType, _x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.__x_x_x_x__xxxx__xxx_xxx));
			}
		}

		public void _xx__xx_x_xxx_xxx_xx__(__x__x_xxx_x_x_xx__x___x entity)
		{
			if (entity.___________________xxx_ == _xx__x___xxxxxxx_xx__xx_.Thought)
			{
				_xxxx____xxxxx_xx_xxxxx(entity._____xx__xxx_xxx_____xx_, true);
				return;
			}
			if (entity.___________________xxx_ == _xx__x___xxxxxxx_xx__xx_.Link)
			{
				___xxx__xx_x_x_x_xxxx_x link = ____x_xx__x__xx____x_x_x(entity._____xx__xxx_xxx_____xx_, true).Link;
				if (link == null)
				{
					// An unresolvable link id throws rather than being skipped, and Type links
					// return before any history or navigation step.
					throw new ______x___xxx_xxx__x_xxx(entity._____xx__xxx_xxx_____xx_);
				}
				if (link.Kind == __xx_x_xx___xx___x.Type)
				{
					return;
				}
				// The thought at ThoughtIdB is loaded only when one of the two checks below can
				// apply.
				if (!_x__x_________xx__x_x__x || __x_xxxxxxxx_xx__xx___)
				{
					___xxxxx_x_xx___xx__xx_ linkedThought = ____x_x_xxxxxx____xx_(link.ThoughtIdB).Thought;
					if (!_x__x_________xx__x_x__x)
					{
						if (linkedThought.ForgottenDateTime.HasValue)
						{
							_x_x__xxxx___x_____xxx_x._x____xxxx__xx__x__xxx_(entity);
							_____x__xx____x_x_x___x_(true);
						}
					}
					if (__x_xxxxxxxx_xx__xx___ && linkedThought.ACType == 1)
					{
						_x_x__xxxx___x_____xxx_x._x____xxxx__xx__x__xxx_(entity);
						_x_x_xxxx______xxx_xxx(false);
					}
				}
				// Jump links lead to ThoughtIdB and all other meanings lead to ThoughtIdA, so a
				// non-Jump link from X to Y navigates to X.
				Guid targetId = link.Meaning == _xxx__xxx__x_____x__xx__.Jump ? link.ThoughtIdB : link.ThoughtIdA;
				// When the target equals the Id of the thought held in this field, the history
				// object gets a different call and no navigation happens.
				if (targetId == _x__x_xxxx_xx___x_xxx_xx.Id)
				{
					_x_x__xxxx___x_____xxx_x._x__x_____x_x____xx__x_x(entity);
					return;
				}
				// Non-Jump links record the link entity here. The navigation call below then
				// records its own thought entity, so those moves are recorded twice.
				if (link.Meaning != _xxx__xxx__x_____x__xx__.Jump)
				{
					_x_x__xxxx___x_____xxx_x._x____xxxx__xx__x__xxx_(entity);
				}
				_xxxx____xxxxx_xx_xxxxx(targetId, true);
			}
		}

		/// <summary>
		/// Returns early if the global check passes or the thought is already loaded and cached.
		/// Otherwise it loads the thought, with makeCurrent taken from the history object, records
		/// the move, stores the result in the shared field and ends by raising a notification.
		/// </summary>
		public void _xxxx____xxxxx_xx_xxxxx(Guid thoughtId, bool track = true, __x__x_xxx_x_x_xx__x___x entity = null)
		{
			if (_xxxx___xxxxx_xx___x_x._x_xx__xx__x__x_xx__x__x())
			{
				return;
			}
			// The early return needs all of these: loaded data exists, the compared thought has
			// the requested Id, and the cache check for that id passes.
			if (__xx_xxx____x____x_xx___ != null && _x__x_xxxx_xx___x_xxx_xx != null && _x__x_xxxx_xx___x_xxx_xx.Id == thoughtId && ___x_x_xx__x___x_______x._____x_xx__x___xx_xx(thoughtId, true))
			{
				return;
			}
			__xxxxx_xxxxxxx_xx_xxx_ result = ___xx__xxx____xx_x_x___(thoughtId, _x_x__xxxx___x_____xxx_x._x_xx__x_xxx____x_xx_, false);
			// A failed load leaves the shared field and the history untouched.
			if (!result.Succeeded())
			{
				return;
			}
			if (_x_x__xxxx___x_____xxx_x != null)
			{
				if (entity == null)
				{
					// Without a caller-supplied entity, a thought entity is recorded with a
					// different reason value from the one used by the attachment and search
					// overloads.
					entity = new __x__x_xxx_x_x_xx__x___x(thoughtId, _xx__x___xxxxxxx_xx__xx_.Thought, _x__x_xxxxx___xx_x_x____.__xxxx___xxxxxxx_x__x_.___x_xx__x_x__x___xxx__x);
				}
				_x_x__xxxx___x_____xxx_x.__x_xx__x__xx__xxx_xxx__(entity);
				_x_x__xxxx___x_____xxx_x._x_x_x__x____xx_xxx_xx_(thoughtId);
			}
			if (!_x_xxx_x__x_x_xxx__x____.___xx__x__x_x_x_xx___xx_ && !__x_xxxxx_x___________x_._x_x__xxxxx_xxx__xx__x__)
			{
				_xxx__xx___xx_x_x____xxx(thoughtId, _xx__x___xxxxxxx_xx__xx_.Thought);
			}
			// From here on, the shared field holds the new thought's data, and the checks below
			// read it rather than the result.
			__xx_xxx____x____x_xx___ = result.Data;
			if (__xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx != null && __xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx.ForgottenDateTime.HasValue && !_x__x_________xx__x_x__x)
			{
				_____x__xx____x_x_x___x_(true);
			}
			if (__xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx != null && __xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx.ACType == 1 && __x_xxxxxxxx_xx__xx___)
			{
				_x_x_xxxx______xxx_xxx(false);
			}
			// Passing track as false skips only this call; the history updates and the final
			// notification still run.
			if (__xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx != null && track)
			{
				__xx_xx__xx____x__xx_xx_.__x_xxxxx_x_xxxx_x_x__x(__xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx.Id);
			}
			if (_x_x__xxxx___x_____xxx_x != null)
			{
				_x_x__xxxx___x_____xxx_x.___xxxx__x_x__x__x___();
				_x_x__xxxx___x_____xxx_x.__x_xx__xx___xxxx_x_x_xx(thoughtId);
			}
			_x___x_xxx_xx___x__x__xx(false);
			_x__x___xxxxx_x_xxxx_xx_(new _x____x_x___xx_x__x____(__xx_xxx____x____x_xx___._x_x__x__xxxxx__xxxxxxxx.Id, ____x__x_x__x___x_x_xx_x.Thought));
		}

		/// <summary>
		/// Acts only when the id differs from the last activated id. The ids are stored straight
		/// away, while the timestamp and service work run on a background task. The final call runs
		/// in either case.
		/// </summary>
		public void _x_xx__x____x_x___xxx(Guid thoughtId)
		{
			Guid? lastActivatedId = ___x_xx_xx_xx__x_x_xx__._____x___x__xx__x___x_();
			if (lastActivatedId != thoughtId)
			{
				Task.Run(delegate
				{
					try
					{
						// The thought stamped is whichever one is in the shared field when the
						// task runs.
						___xxxxx_x_xx___xx__xx_ thought = __xx_xxx____x____x_xx___?._x_x__x__xxxxx__xxxxxxxx;
						if (thought != null)
						{
							thought.ActivationDateTime = DateTime.UtcNow;
						}
						// The time passed below is taken after this 1500 ms pause, not when the
						// task started.
						Thread.Sleep(1500);
						_xx_____x_x__xxx_xxx___x(DateTime.UtcNow, thoughtId);
						if (_x_xxx_x__x_x_xxx__x____._x___x__x_xx_xxx_xxxxxx.__xx____x_xx_xxx__xxx___)
						{
							_x_x___xx__x__xx___xxxxx._xxxx_xx_xxx_x_x_xx____(___x_x_xx__x___x_______x._x_x_xxx_xx__xx__x_x._x__x___x___x____xxxx___, thoughtId);
						}
					}
					catch (Exception ex)
					{
						// Any exception inside the task is reported here with its text appended
						// and does not escape the task.
						string message = __xx__xxx__xxxxx__xx_x_("Dlj7E7iellyCgeHmqkz61XKo93MFHl30nNZJBGLM1lucCIPqeUM2adst0O0HXIpS1sYshH1tcyxpgdSdS+f6xsYTMwr45OpRlEjN5DBs9B5SYrVMNkbZGw8sfhX57EmLHz4K9kl0J7+ff+P+QS5VJr+eO7RyaQ+8ehAAGX0g0YqRHFeiL8QLXgdHlvcoLc2tdpzjQdYMrsw+i0I0oNMi0Myd9xIlGQ7ZYYiDz4M0g2I=", "é#64Ü[");
						__xxx___xxx_xxx_xx_____x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(message + ex.ToString()), 2617);
					}
				});
				___x_xx_xx_xx__x_x_xx__._xx_xxxx__xx__xxxxx___xx(thoughtId);
				___x_x_xx__x___x_______x.__x__x_x_x_x_xx_xxx_xx__._xx_xxxx__xx__xxxxx___xx(thoughtId);
				___x_x_xx__x___x_______x._xx_x_xxx_xx___x__x____();
			}
			_xxx_xxxxxxx_x_xxxxx___();
		}

		/// <summary>
		/// Groups items by their search name in lowercase and gives each thought in a group of two
		/// or more a longer label. For example, "Notes" and "notes" both get labels, while a lone
		/// "Plan" gets none.
		/// </summary>
		public void _xxxx__x___x__xxxx_x_(List<____x______xxx___x__x__> items)
		{
			foreach (IGrouping<string, ____x______xxx___x__x__> nameGroup in from item in items
					where item._xxxx_xx_x___x_x_x_x__ != null && item._xxxx_xx_x___x_x_x_x__.NameForSearch != null
					group item by item._xxxx_xx_x___x_x_x_x__.NameForSearch?.ToLower() into sameName
					where sameName.Count() > 1
					select sameName)
			{
				foreach (____x______xxx___x__x__ item in nameGroup)
				{
					if (item._xxxx_xx_x___x_x_x_x__ is ___xxxxx_x_xx___xx__xx_ thought)
					{
						// One exception type is swallowed, so that item keeps its old label while
						// the loop continues.
						try
						{
							item.____xx_____x_x___x_xxx__ = __xx_x__xx_______x__x_x(thought);
						}
						catch (_x______x_xxxxxxxxx_x_x_)
						{
						}
					}
				}
			}
		}

		/// <summary>
		/// Prefers the list that the link-gathering method treats as children and falls back to the
		/// second list. If both are empty, it returns the bare name.
		/// </summary>
		private string __xx_x__xx_______x__x_x(___xxxxx_x_xx___xx__xx_ thought)
		{
			__xxxxx_xxxxxxx_xx_xxx_ result = ___xx__xxx____xx_x_x___(thought.Id, false);
			List<___xxxxx_x_xx___xx__xx_> relatives = (result.Data.__x_xx_xx_x___xxxxxxxxxx.Count > 0) ? result.Data.__x_xx_xx_x___xxxxxxxxxx : ((result.Data._x_xxxxxx__xxx_xxxx_xx_x.Count <= 0) ? null : result.Data._x_xxxxxx__xxx_xxxx_xx_x);
			if (relatives == null)
			{
				return thought._xxx___x_x___x__x_xxxx_x;
			}
			string relativeNames = string.Join(__xx__xxx__xxxxx__xx_x_("3<\u0001", "åLõ\u001c"), from relative in relatives
				select relative._xxx___x_x___x__x_xxxx_x);
			return thought._xxx___x_x___x__x_xxxx_x + __xx__xxx__xxxxx__xx_x_("æñô", "]p=»") + relativeNames;
		}

		/// <summary>
		/// Tries the cache first and calls the service only on a miss. The extras flag is on only
		/// when the instance setting is on and skipExtras is false.
		/// </summary>
		public __xxxxx_xxxxxxx_xx_xxx_ ___xx__xxx____xx_x_x___(Guid thoughtId, bool makeCurrent, bool skipExtras = false)
		{
			__xxxxx_xxxxxxx_xx_xxx_ result = null;
			bool flag = __x_xxxxxxxx_xx__xx___ && !skipExtras;
			_____xxxx__x____xx____();
			____xxx_xx______xx_xxxx_();
			WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_.__x__x_xxxxx_x__x__x_xx.__x_xx_xx____xx___x_x cached = ___x_x_xx__x___x_______x._x__xxxxxxxxxxxx_____x_(thoughtId, makeCurrent, _x__x_________xx__x_x__x, false, true, flag);
			if (cached != null)
			{
				result = __xxxxx_xxxxxxx_xx_xxx_._x_x_xxxx__x____x_x____x(cached);
			}
			if (result == null)
			{
				result = _x_x___xx__x__xx___xxxxx.___x___x_x__x____xx_x__x(___x_x_xx__x___x_______x._x_x_xxx_xx__xx__x_x._x__x___x___x____xxxx___, thoughtId, makeCurrent, _x__x_________xx__x_x__x, flag, true);
			}
			// Failed results return before the cache registration and the field update.
			if (!result.Succeeded())
			{
				return result;
			}
			___x_x_xx__x___x_______x.__xxx_xx_x_x__xx_x__x__x(result.Data);
			// The shared field is replaced here only when makeCurrent is true and the compared
			// thought already has this Id.
			if (_x__x_xxxx_xx___x_xxx_xx != null && _x__x_xxxx_xx___x_xxx_xx.Id == thoughtId && makeCurrent)
			{
				__xx_xxx____x____x_xx___ = result.Data;
			}
			return result;
		}
	}
}
