/*
 * Builds candidate sets of thought ids for a brain and passes each set to one common builder that
 * applies the context id, limit, sort and search text. Each public query first reads a flag on the
 * brain and returns an early result when it is false. Otherwise it gathers a HashSet of ids: some
 * queries use a shared date helper with a mode such as Types, Tags or OnlyForgotten, and others
 * use private helpers that open a connection from the brain for the call and dispose it with
 * using. Failures are logged and turned into an error result, or rethrown while a debugger is
 * attached.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio._xx__x_x__xx_x___x_xx_.__xx___x_x_xx_xxx_______;
using WelreLio._xx__x_x__xx_x___x_xx_.__x__x___xx____xxx__xxx_;
using WelreLio._xx__x_x__xx_x___x_xx_.___xx_xxxxxxxxx____xx__x;
using WelreLio._x_______xxx_xxx__x_x_;
namespace WelreLio._xx__x_x__xx_x___x_xx_;
public partial class ___xx_x______x_xx___xx_x {
	/// <summary>
	/// Collects ids for the Types mode. With an active date filter, they come from the date helper
	/// together with filterIds; otherwise every thought of the source returned for the brain is
	/// taken and filterIds is not used.
	/// </summary>
	public __x____x_xxxxx_x____xx_x ___x____x_xx_x____xx___(_x_x_x_____xxxxxxxxx__xx brain, Guid contextId, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter, int limit, _x_xxx____xx______xxxxx sortField, ___xx_xx_x_xx_xx___xx__x sortDirection, string searchText, HashSet<Guid> filterIds) {
		// The flag is checked before any id lookup, so a brain where it is false gets the early
		// result without any query being run.
		if (!brain.__xxx__xxx__x__xxxx_xxxx) {
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._x_xxxxxx_x___xxx___x__();
		}
		try {
			HashSet<Guid> thoughtIds = new();
			// A date filter counts only when dateFilter is not its zero value and at least one
			// bound differs from DateTime.MinValue. For example, from = MinValue with to set still
			// filters, giving an open start, while both bounds at MinValue fall through to the
			// full list.
			if (dateFilter != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to))) {
				thoughtIds = _xx_xx_x_xxx_x_xx_x__x(brain, from, to, dateFilter, __xx_x__x_x__xx__x___.Types, filterIds);
			} else {
				// The HashSet collapses any repeated Id, so each thought id reaches the builder
				// once.
				foreach (var thought in ____x_x_xx_x__xxx_x_____(brain).Thoughts) {
					thoughtIds.Add(thought.Id);
				}
			}
			// Search text, sort field, direction and limit are applied by the common builder, not
			// here, so the branches above only decide which ids are candidates.
			return _xx_xx_____xx_______xxxx(brain, contextId, limit, sortField, sortDirection, searchText, thoughtIds);
		} catch (Exception ex) {
			// Logs the exception as the single argument of a formatted message; each handler in
			// this class passes its own distinct number.
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("Z\u0018R", "F<\u0013\u008B±Gêýi"), new object[] { ex }), 6158);
			// While a debugger is attached, the bare throw rethrows the exception with its
			// original stack instead of swallowing it.
			if (Debugger.IsAttached) {
				throw;
			}
			// Outside a debugger, the caller gets an error result built from a null message list
			// rather than an exception.
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._xx__x__x_xx___x_x____xx((List<string>)null);
		}
	}
	/// <summary>
	/// Same flow as the Types query, but it uses the Tags mode for date filtering and a different
	/// unfiltered source of thoughts.
	/// </summary>
	public __x____x_xxxxx_x____xx_x ____x_x__x_x___x___x(_x_x_x_____xxxxxxxxx__xx brain, Guid contextId, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter, int limit, _x_xxx____xx______xxxxx sortField, ___xx_xx_x_xx_xx___xx__x sortDirection, string searchText, HashSet<Guid> filterIds) {
		if (!brain.__xxx__xxx__x__xxxx_xxxx) {
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._x_xxxxxx_x___xxx___x__();
		}
		try {
			HashSet<Guid> thoughtIds = new();
			if (dateFilter != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to))) {
				thoughtIds = _xx_xx_x_xxx_x_xx_x__x(brain, from, to, dateFilter, __xx_x__x_x__xx__x___.Tags, filterIds);
			} else {
				foreach (var thought in _xx_____x___x____x___x__(brain).Thoughts) {
					thoughtIds.Add(thought.Id);
				}
			}
			return _xx_xx_____xx_______xxxx(brain, contextId, limit, sortField, sortDirection, searchText, thoughtIds);
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("\u008CÎ{", "-d\"D\u008B9Å\u0088Â"), new object[] { ex }), 6187);
			if (Debugger.IsAttached) {
				throw;
			}
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._xx__x__x_xx___x_x____xx((List<string>)null);
		}
	}
	/// <summary>
	/// Forgotten-thought query. The date helper runs in OnlyForgotten mode, and without a date
	/// filter the ids come from a brain-level helper instead of from enumerating Thoughts.
	/// </summary>
	public __x____x_xxxxx_x____xx_x _xxx_x_x__x___x_xx___x(_x_x_x_____xxxxxxxxx__xx brain, Guid contextId, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter, int limit, _x_xxx____xx______xxxxx sortField, ___xx_xx_x_xx_xx___xx__x sortDirection, string searchText, HashSet<Guid> filterIds) {
		if (!brain.__xxx__xxx__x__xxxx_xxxx) {
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._x_xxxxxx_x___xxx___x__();
		}
		try {
			HashSet<Guid> thoughtIds = new();
			if (dateFilter != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to))) {
				thoughtIds = _xx_xx_x_xxx_x_xx_x__x(brain, from, to, dateFilter, __xx_x__x_x__xx__x___.OnlyForgotten, filterIds);
			} else {
				thoughtIds = ____xx_x__x_x__xx_x_x__(brain);
			}
			return _xx_xx_____xx_______xxxx(brain, contextId, limit, sortField, sortDirection, searchText, thoughtIds);
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("1a%", "!??ª¶RÓÕ½%"), new object[] { ex }), 6214);
			if (Debugger.IsAttached) {
				throw;
			}
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._xx__x__x_xx___x_x____xx((List<string>)null);
		}
	}
	/// <summary>
	/// Starts from the id set the connection returns. When a date filter is active, it keeps only
	/// the ids also present in the OnlyNotForgotten date result; without a filter, the connection
	/// set is returned unchanged. On failure outside a debugger, it returns null.
	/// </summary>
	private HashSet<Guid> GetFilteredThoughtIds(_x_x_x_____xxxxxxxxx__xx brain, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter, HashSet<Guid> filterIds) {
		using _xx_x_xxxx__xxxx_x__x connection = ____xx___x__x___xx__xxxx._x_xxxxxxxx_xx_xx_x_x_x(brain);
		try {
			HashSet<Guid> ids = connection._x__x_x____x_xx__x___xx();
			if (dateFilter != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to))) {
				// IntersectWith narrows ids in place; for example, {a, b, c} intersected with {b,
				// c, d} leaves {b, c}.
				ids.IntersectWith(_xx_xx_x_xxx_x_xx_x__x(brain, from, to, dateFilter, __xx_x__x_x__xx__x___.OnlyNotForgotten, filterIds));
			}
			return ids;
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("\rMù", "F8^\u0099ö\u001EJ¥L"), new object[] { ex }), 6233);
			if (Debugger.IsAttached) {
				throw;
			}
			return null;
		}
	}
	/// <summary>
	/// Not-forgotten query; both branches go through GetFilteredThoughtIds, so the candidates start
	/// from the connection's id set.
	/// </summary>
	public __x____x_xxxxx_x____xx_x _x_x___xxxxx_xxx_xxxxx_x(_x_x_x_____xxxxxxxxx__xx brain, Guid contextId, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter, int limit, _x_xxx____xx______xxxxx sortField, ___xx_xx_x_xx_xx___xx__x sortDirection, string searchText, HashSet<Guid> filterIds) {
		if (!brain.__xxx__xxx__x__xxxx_xxxx) {
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._x_xxxxxx_x___xxx___x__();
		}
		try {
			HashSet<Guid> thoughtIds = new();
			if (dateFilter != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to))) {
				thoughtIds = GetFilteredThoughtIds(brain, from, to, dateFilter, filterIds);
			} else {
				// With both bounds at MinValue, the check inside GetFilteredThoughtIds fails
				// whatever the mode, so this call returns the connection's id set with no date
				// intersection.
				thoughtIds = GetFilteredThoughtIds(brain, DateTime.MinValue, DateTime.MinValue, __x___x__x_____xx_x__xx._xx_xx_x____xxxxx______, filterIds);
			}
			return _xx_xx_____xx_______xxxx(brain, contextId, limit, sortField, sortDirection, searchText, thoughtIds);
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("èªÜ", ""), new object[] { ex }), 6261);
			if (Debugger.IsAttached) {
				throw;
			}
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._xx__x__x_xx___x_x____xx((List<string>)null);
		}
	}
	/// <summary>
	/// Passes the bounds and mode straight to the connection and returns its set, or null after a
	/// logged failure outside a debugger. The connection is disposed when the method exits on
	/// either path.
	/// </summary>
	private HashSet<Guid> GetThoughtIdsByDate(_x_x_x_____xxxxxxxxx__xx brain, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter) {
		using var connection = ____xx___x__x___xx__xxxx._x_xxxxxxxx_xx_xx_x_x_x(brain);
		try {
			return connection.__x__x___x_x_____xxx__x(from, to, dateFilter);
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("\u0006´ö", "åùg6:T6d\u0092jÁ"), new object[] { ex }), 6275);
			if (Debugger.IsAttached) {
				throw;
			}
			return null;
		}
	}
	/// <summary>
	/// Like GetThoughtIdsByDate, it opens a connection only for this call and returns null after a
	/// logged failure outside a debugger.
	/// </summary>
	private HashSet<Guid> GetStoredThoughtIds(_x_x_x_____xxxxxxxxx__xx brain) {
		using var connection = ____xx___x__x___xx__xxxx._x_xxxxxxxx_xx_xx_x_x_x(brain);
		try {
			return connection._x_xxxx__xxx_xx____x_xx_();
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("½ý©", ""), new object[] { ex }), 6290);
			if (Debugger.IsAttached) {
				throw;
			}
			return null;
		}
	}
	/// <summary>
	/// Date-only query with no filterIds parameter; ids come from GetThoughtIdsByDate in both
	/// branches.
	/// </summary>
	public __x____x_xxxxx_x____xx_x _x_x___xx____xx_xx_xxx(_x_x_x_____xxxxxxxxx__xx brain, Guid contextId, DateTime from, DateTime to, __x___x__x_____xx_x__xx dateFilter, int limit, _x_xxx____xx______xxxxx sortField, ___xx_xx_x_xx_xx___xx__x sortDirection, string searchText) {
		if (!brain.__xxx__xxx__x__xxxx_xxxx) {
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._x_xxxxxx_x___xxx___x__();
		}
		try {
			HashSet<Guid> thoughtIds = new();
			if (dateFilter != 0 && (!DateTime.MinValue.Equals(from) || !DateTime.MinValue.Equals(to))) {
				thoughtIds = GetThoughtIdsByDate(brain, from, to, dateFilter);
			} else {
				// Without an active filter, the connection still receives the call, with both
				// bounds at MinValue and the named enum member instead of the caller's dateFilter.
				thoughtIds = GetThoughtIdsByDate(brain, DateTime.MinValue, DateTime.MinValue, __x___x__x_____xx_x__xx._xx_xx_x____xxxxx______);
			}
			return _xx_xx_____xx_______xxxx(brain, contextId, limit, sortField, sortDirection, searchText, thoughtIds);
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("Dv0", ""), new object[] { ex }), 6319);
			if (Debugger.IsAttached) {
				throw;
			}
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._xx__x__x_xx___x_x____xx((List<string>)null);
		}
	}
	/// <summary>
	/// Takes no dates or filter ids; the candidates are whatever GetStoredThoughtIds returns for
	/// the brain, and they are then narrowed only by the common builder.
	/// </summary>
	public __x____x_xxxxx_x____xx_x _xxxxxx___x_x__x____x_x(_x_x_x_____xxxxxxxxx__xx brain, Guid contextId, int limit, _x_xxx____xx______xxxxx sortField, ___xx_xx_x_xx_xx___xx__x sortDirection, string searchText) {
		if (!brain.__xxx__xxx__x__xxxx_xxxx) {
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._x_xxxxxx_x___xxx___x__();
		}
		try {
			HashSet<Guid> thoughtIds = new();
			thoughtIds = GetStoredThoughtIds(brain);
			return _xx_xx_____xx_______xxxx(brain, contextId, limit, sortField, sortDirection, searchText, thoughtIds);
		} catch (Exception ex) {
			__xxx_xx__xxx__x__x_____._____x___x___xx_xx_xx_x_(_xx__x_xxx________x_x___._x_xx_x______xxx_x___x_.___x__x_xxxxxx__xxx_xx_x(_x_xxx_xx_____x__x__xxxx("O\u000B?", "A,ÌùÑ]^M"), new object[] { ex }), 6341);
			if (Debugger.IsAttached) {
				throw;
			}
			return __xxx_xxxx_____xxx_xxxx_<__x____x_xxxxx_x____xx_x>._xx__x__x_xx___x_x____xx((List<string>)null);
		}
	}
}
