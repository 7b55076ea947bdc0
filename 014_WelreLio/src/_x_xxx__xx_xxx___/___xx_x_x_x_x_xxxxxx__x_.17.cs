/*
 * Builds sets of thought ids for search requests against a brain and passes them to a shared
 * paging and ordering step, and also rewrites ids inside a text stream. The two public entry
 * points start from either type, include and exclude filters or a field text match. Each can then
 * narrow the set by an optional date range before calling _xx_xx____x__xx____xx_. Each storage
 * helper opens its own connection from _xx_x_x__x___xx_____x_x for the brain and disposes it on
 * return. Several helpers share one error pattern: they log the exception with a numeric code,
 * rethrow only when a debugger is attached, and otherwise return null or an empty set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;
using WelreLio._x_xxx__xx_xxx___.CoreStorage;
using WelreLio._x_x_xxx__xx__x_xxx_x___;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using static WelreLio._x_xxx__xx_xxx___.ServiceResults;


namespace WelreLio._x_xxx__xx_xxx___ {
	public partial class ___xx_x_x_x_x_xxxxxx__x_ {
		/// <summary>
		/// Loads the stream as UTF-8 text and swaps ids by plain string replacement. It may then
		/// convert the text between the two ids, and returns a new MemoryStream over the re-encoded
		/// bytes; the input stream is not disposed here.
		/// </summary>
		private Stream ___x_xx_x___x__xxxxxxx__(Stream input, IGrouping<Guid, Tuple<_x___x___x_xxxx__xxxx__, _x___x___x_xxxx__xxxx__>> idPairs, Guid sourceId, Guid targetId, __xxx_____xxx_xxx_x_x___ context) {
			long length = input.Length;

			byte[] buffer = new byte[length];

			// Reads from the current position in a single call, into a buffer sized to the
			// stream's whole length.
			input.Read(buffer, 0, (int)length);

			string text = Encoding.UTF8.GetString(buffer);

			foreach (Tuple<_x___x___x_xxxx__xxxx__, _x___x___x_xxxx__xxxx__> pair in idPairs) {
				_x___x___x_xxxx__xxxx__ target = pair.Item1;

				_x___x___x_xxxx__xxxx__ source = pair.Item2;

				// Only pairs whose target has one of these two types are rewritten. Every
				// occurrence of Item2's id text is replaced by Item1's, using Guid.ToString's
				// default hyphenated form, so ids written in another format are not matched.
				if (target.Type == __x_xx_xxxx___x_x_____x_.__x_xxx_x_____xxx_x__ || target.Type == __x_xx_xxxx___x_x_____x_._x_x_x__xxxx__xxxxxxx_x) {
					text = text.Replace(source.Id.ToString(), target.Id.ToString());
				}
			}

			// Conversion runs only when the two ids differ, and after the replacements, so the
			// converter sees the already rewritten text.
			if (sourceId != targetId) {
				_____xxx__x_xxxxxx____x converter = new _____xxx__x_xxxxxx____x(sourceId, targetId);

				text = __x_x_xxxx__xx_xx_.___xx_x__x_xx___x_xx_x_(text, converter, sourceId, targetId, context);
			}

			return new MemoryStream(Encoding.UTF8.GetBytes(text));
		}

		/// <summary>
		/// Gathers the ids reachable from a type by loading the thoughts connected to typeId. Any
		/// of Kind Type is expanded recursively instead of being added, so the result holds only
		/// non-type thoughts. Example: T connects to thought 1 and type S, and S connects to 2; the
		/// result is {1, 2}.
		/// </summary>
		private HashSet<Guid> __x__xxxx__xx____xx_x_xx(__x_x___x_xx__xxx__x_ brain, Guid typeId) {
			HashSet<Guid> thoughtIds = new HashSet<Guid>();

			HashSet<Guid> connectedIds = _xx___x____xxx_xxx_xxx_x(brain, typeId, true, false, false).Item;

			foreach (___xxxxx_x_xx___xx__xx_ thought in _xxxxx__x___xx_x_xxx_xxx(brain, connectedIds, false).Thoughts) {
				if (thought.Kind == __x_xx_____x___xx_x____x.Type) {
					thoughtIds.UnionWith(__x__xxxx__xx____xx_x_xx(brain, thought.Id));
				} else {
					thoughtIds.Add(thought.Id);
				}
			}

			return thoughtIds;
		}

		/// <summary>
		/// Returns the connection's id set for the brain. On failure it logs with code 5901 and
		/// returns null, so callers get null rather than an empty set.
		/// </summary>
		private HashSet<Guid> __xxxxxxx____x__x____x__(__x_x___x_xx__xxx__x_ brain) {
			using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain)) {
				try {
					return connection.___xx_x__x_xx_xxxx__x_();
				}
				catch (Exception ex) {
					__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\u00856p", ""), new object[] { ex }), 5901);

					// With a debugger attached the exception is rethrown with its original stack
					// instead of being swallowed.
					if (Debugger.IsAttached) {
						throw;
					}

					return null;
				}
			}
		}

		/// <summary>
		/// Collects both endpoint ids of every link of the given link type; a thought on several
		/// such links is stored once because the result is a set.
		/// </summary>
		private HashSet<Guid> _xxx__xx_x_x_xxx___x_xxx(__x_x___x_xx__xxx__x_ brain, Guid linkTypeId) {
			HashSet<Guid> thoughtIds = new HashSet<Guid>();

			using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain)) {
				foreach (___xxx__xx_x_x_x_xxxx_x link in connection.__x__xx_xxxxx_____x(linkTypeId)) {
					thoughtIds.Add(link.ThoughtIdA);

					thoughtIds.Add(link.ThoughtIdB);
				}

				return thoughtIds;
			}
		}

		/// <summary>
		/// Keeps thoughts connected to every include id and to no exclude id, then drops forgotten
		/// ones. Example: include A gives {1,2,3} and include B gives {2,3,4}, so the intersection
		/// is {2,3}; exclude C giving {3} leaves {2}.
		/// </summary>
		private HashSet<Guid> __xx___xxx___xxx___x__x(__x_x___x_xx__xxx__x_ brain, List<Guid> includeIds, List<Guid> excludeIds) {
			// With no include ids there is nothing to intersect, so the exclude-only path is used.
			if (includeIds.Count == 0) {
				return __x_x_x_xxxx___xx__x__(brain, excludeIds);
			}

			HashSet<Guid> result = null;

			HashSet<Guid> forgotten;

			foreach (Guid includeId in includeIds) {
				HashSet<Guid> connectedIds = _xx___x____xxx_xxx_xxx_x(brain, includeId, true, false, false).Item;

				// The first include's set becomes the result, and later sets narrow it in place.
				if (result == null) {
					result = connectedIds;
				} else {
					result.IntersectWith(connectedIds);
				}
			}

			foreach (Guid excludeId in excludeIds) {
				if (result == null) {
					break;
				}

				// Once the set is empty no exclusion can change it, so the remaining lookups are
				// skipped.
				if (result.Count == 0) {
					break;
				}

				HashSet<Guid> excluded = _xx___x____xxx_xxx_xxx_x(brain, excludeId, true, false, false).Item;

				result.ExceptWith(excluded);
			}

			forgotten = new HashSet<Guid>();

			// Loads the remaining thoughts to read ForgottenDateTime. Forgotten ids are collected
			// first and removed after the loop, not while enumerating.
			foreach (___xxxxx_x_xx___xx__xx_ thought in _xxxxx__x___xx_x_xxx_xxx(brain, result, true).Thoughts) {
				if (thought.ForgottenDateTime.HasValue) {
					forgotten.Add(thought.Id);
				}
			}

			result.ExceptWith(forgotten);

			return result;
		}

		/// <summary>
		/// Unions the connected sets of all exclude ids, using an empty set when the list is empty,
		/// and passes that union to __x_xxx_x_x___xx__xx_x.
		/// </summary>
		private HashSet<Guid> __x_x_x_xxxx___xx__x__(__x_x___x_xx__xxx__x_ brain, List<Guid> excludeIds) {
			HashSet<Guid> excluded = null;

			foreach (Guid excludeId in excludeIds) {
				HashSet<Guid> connectedIds = _xx___x____xxx_xxx_xxx_x(brain, excludeId, true, false, false).Item;

				if (excluded == null) {
					excluded = connectedIds;
				} else {
					excluded.UnionWith(connectedIds);
				}
			}

			if (excluded == null) {
				excluded = new HashSet<Guid>();
			}

			return __x_xxx_x_x___xx__xx_x(brain, excluded);
		}

		/// <summary>
		/// Passes the id set to the connection query. On failure it logs with code 5985 and returns
		/// an empty set rather than null.
		/// </summary>
		private HashSet<Guid> __x_xxx_x_x___xx__xx_x(__x_x___x_xx__xxx__x_ brain, HashSet<Guid> excludedIds) {
			using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain)) {
				try {
					return connection.______xx____xxxxx_____xx(excludedIds);
				}
				catch (Exception ex) {
					__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("\u0096Ä\u0086", "·ü\u007F¹¬\r"), new object[] { ex }), 5985);

					if (Debugger.IsAttached) {
						throw;
					}

					return new HashSet<Guid>();
				}
			}
		}

		/// <summary>
		/// Picks a connection query by dateKind over fromDate to toDate with the forgotten filter.
		/// One kind unions two queries, one uses a single query, and one adds extraIds to its query
		/// result.
		/// </summary>
		private HashSet<Guid> __xx_xxxxxxxxx_xxxxx_x_x(__x_x___x_xx__xxx__x_ brain, DateTime fromDate, DateTime toDate, _xx_____x___xx_xxx___xx_ dateKind, _____xxx_xx_x__x_xx_xx forgottenFilter, HashSet<Guid> extraIds) {
			using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain)) {
				try {
					HashSet<Guid> result = null;

					if (dateKind == _xx_____x___xx_xxx___xx_.___x___xx__xxx__x_x_xxxx) {
						result = connection.__xxx_x___xxx_x_xxx__x__(fromDate, toDate, forgottenFilter);

						HashSet<Guid> more = connection.______x_x_xxxx___x__x___(fromDate, toDate, forgottenFilter);

						result.UnionWith(more);
					} else if (dateKind == _xx_____x___xx_xxx___xx_._x__x_xxxx______x_____x_) {
						result = connection._xx___x_x___x_xxx_xxxxxx(fromDate, toDate, forgottenFilter);
					} else if (dateKind == _xx_____x___xx_xxx___xx_._xx_x_xx_xx_xxx_x__xx__x) {
						result = connection.__x_xx___xx_xx_x___xxx_x(fromDate, toDate, forgottenFilter);

						result.UnionWith(extraIds);
					} else {
						// An unknown kind throws inside the try, so the catch below logs it with
						// code 6013; without a debugger this becomes a null return.
						throw new Exception(___x_xx_x___x_x___xx_xx_("¥\u0099\u008Ds}dtP]US\u001E\u0017)#5\u0013\u001C;\u001F\u0010áÍûõÔÂÜáÅ³¯ëø", "T1qùê\u008DE\u0014") + dateKind);
					}

					return result;
				}
				catch (Exception ex) {
					__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("æ\u0094Ö", "\u0084|$xT]\u000Cê¬"), new object[] { ex }), 6013);

					if (Debugger.IsAttached) {
						throw;
					}

					return null;
				}
			}
		}

		/// <summary>
		/// Builds a candidate set from types, include and exclude filters and a date range, then
		/// hands it to _xx_xx____x__xx____xx_ with originId, limit, ordering, options and text.
		/// Each filter group replaces the set when no earlier group applied, and intersects it
		/// otherwise.
		/// </summary>
		public __xxx_xx_xxxxx_x__xxxx _x_x__x_xxx_xx___xxx(__x_x___x_xx__xxx__x_ brain, Guid originId, List<Guid> typeIds, List<Guid> includeIds, List<Guid> excludeIds, DateTime fromDate, DateTime toDate, _xx_____x___xx_xxx___xx_ dateKind, int limit, _x______xxx__xx_xxxx__x_ ordering, __xx_____x_xx_____x___x options, string text, HashSet<Guid> extraIds) {
			// When the brain flag is false, returns the result of _xxx_x_xx_xx_x_xx_x___x without
			// touching storage.
			if (!brain._x__x_x_x___x_x_xx_xx_xx) {
				return ServiceResultBase<__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
			}

			try {
				HashSet<Guid> thoughtIds = new HashSet<Guid>();

				// Type ids are unioned. The value _xx___x__xx__x_____x__x adds the set from
				// __xxxxxxx____x__x____x__, and an id that resolves to a thought adds its type
				// members. Any other id is treated as a link type and adds link endpoints.
				foreach (Guid typeId in typeIds) {
					if (typeId == _xx___x__xx__x_____x__x) {
						HashSet<Guid> allIds = __xxxxxxx____x__x____x__(brain);

						thoughtIds.UnionWith(allIds);

						continue;
					}

					__x_x_xx_x_x__x_xxxx_x_x typeResult = _x_xxx_xx__x_x_x____xx_(brain, typeId);

					if (typeResult.Succeeded() && typeResult.Thought != null) {
						HashSet<Guid> ofType = __x__xxxx__xx____xx_x_xx(brain, typeId);

						thoughtIds.UnionWith(ofType);

						continue;
					}

					HashSet<Guid> linked = _xxx__xx_x_x_xxx___x_xxx(brain, typeId);

					thoughtIds.UnionWith(linked);
				}

				if (includeIds.Count > 0 || excludeIds.Count > 0) {
					// When _x______x_______x_x_xx is among the include ids, the ids of the
					// thoughts from _x_______x_x____xxx___x become the exclude ids. The other
					// include and exclude ids are then not applied.
					if (includeIds.Contains(_x______x_______x_x_xx)) {
						__x__xxx__xx_x___xx___xx groupResult = _x_______x_x____xxx___x(brain);

						if (!groupResult.Succeeded()) {
							__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("æÃÆÖ¥è¡¹©Ä\u008C\u0097\u008D!|nqn\u001E\u000BI\t=", ""), new object[] { groupResult.Errors[0] }), 6056);

							// A failed lookup logs its first error with code 6056 and returns an
							// error result built from a null message list.
							return ServiceResultBase<__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
						}

						List<Guid> groupIds = groupResult.Thoughts.Select((___xxxxx_x_xx___xx__xx_ thought) => thought.Id).ToList();

						HashSet<Guid> ungrouped = __x_x_x_xxxx___xx__x__(brain, groupIds);

						// With no type ids thoughtIds is still empty, so intersecting would always
						// yield nothing; the filter set replaces it instead.
						if (typeIds.Count == 0) {
							thoughtIds = ungrouped;
						} else {
							thoughtIds.IntersectWith(ungrouped);
						}
					} else {
						HashSet<Guid> filtered = __xx___xxx___xxx___x__x(brain, includeIds, excludeIds);

						if (typeIds.Count == 0) {
							thoughtIds = filtered;
						} else {
							thoughtIds.IntersectWith(filtered);
						}
					}
				}

				bool dateFiltered = false;

				// The date filter applies only for a non-zero dateKind and when at least one bound
				// differs from DateTime.MinValue; forgotten thoughts are left out.
				if (dateKind != 0) {
					if (!DateTime.MinValue.Equals(fromDate) || !DateTime.MinValue.Equals(toDate)) {
						HashSet<Guid> inRange = __xx_xxxxxxxxx_xxxxx_x_x(brain, fromDate, toDate, dateKind, _____xxx_xx_x__x_xx_xx.OnlyNotForgotten, extraIds);

						// As above, when no earlier filter ran, the range set replaces the empty
						// set.
						if (typeIds.Count == 0 && includeIds.Count == 0 && excludeIds.Count == 0) {
							thoughtIds = inRange;
						} else {
							thoughtIds.IntersectWith(inRange);
						}

						dateFiltered = true;
					}
				}

				// With no filter at all, the set comes from __x_xxx_x_x___xx__xx_x with an empty
				// exclusion set.
				if (!dateFiltered && typeIds.Count == 0 && includeIds.Count == 0 && excludeIds.Count == 0) {
					thoughtIds = __x_xxx_x_x___xx__xx_x(brain, new HashSet<Guid>());
				}

				return _xx_xx____x__xx____xx_(brain, originId, limit, ordering, options, text, thoughtIds);
			}
			catch (Exception ex) {
				// Any failure above is logged with code 6096 and becomes an error result, unless a
				// debugger is attached.
				__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("·ã§", "ÆÔ\u0002/Ø¿¶êº"), new object[] { ex }), 6096);

				if (Debugger.IsAttached) {
					throw;
				}

				return ServiceResultBase<__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
			}
		}

		/// <summary>
		/// Returns another id set from the connection for the brain. On failure it logs with code
		/// 6110 and returns null.
		/// </summary>
		private HashSet<Guid> _x__xx_xx_____xx_x__xxx(__x_x___x_xx__xxx__x_ brain) {
			using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain)) {
				try {
					return connection._x____xx__xxx_xxx___xx_x();
				}
				catch (Exception ex) {
					__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("=})", "\u0095K9,Lu\u001F"), new object[] { ex }), 6110);

					if (Debugger.IsAttached) {
						throw;
					}

					return null;
				}
			}
		}

		/// <summary>
		/// Starts from the connection's match of searchText in searchField using searchMode. It
		/// then applies the same optional date step and final call as _x_x__x_xxx_xx___xxx.
		/// </summary>
		public __xxx_xx_xxxxx_x__xxxx ___x__xx_x__xxx_x___x_x(__x_x___x_xx__xxx__x_ brain, Guid originId, ___x_x_x_xxx_xx_xx_xx_x_ searchField, string searchText, int searchMode, DateTime fromDate, DateTime toDate, _xx_____x___xx_xxx___xx_ dateKind, int limit, _x______xxx__xx_xxxx__x_ ordering, __xx_____x_xx_____x___x options, string text, HashSet<Guid> extraIds) {
			if (!brain._x__x_x_x___x_x_xx_xx_xx) {
				return ServiceResultBase<__xxx_xx_xxxxx_x__xxxx>._xxx_x_xx_xx_x_xx_x___x();
			}

			try {
				HashSet<Guid> thoughtIds = new HashSet<Guid>();

				using (______x___xx_xxx_xxxx connection = _xx_x_x__x___xx_____x_x._xxx_x___x_xxxxxxx_____(brain)) {
					thoughtIds = connection._x__xx__x__x_x__xxxx_x_x(searchField, searchText, searchMode);
				}

				if (dateKind != 0) {
					if (!DateTime.MinValue.Equals(fromDate) || !DateTime.MinValue.Equals(toDate)) {
						HashSet<Guid> inRange = __xx_xxxxxxxxx_xxxxx_x_x(brain, fromDate, toDate, dateKind, _____xxx_xx_x__x_xx_xx.OnlyNotForgotten, extraIds);

						// Here the match set always exists, so the range is intersected with it,
						// never used as a replacement.
						thoughtIds.IntersectWith(inRange);
					}
				}

				return _xx_xx____x__xx____xx_(brain, originId, limit, ordering, options, text, thoughtIds);
			}
			catch (Exception ex) {
				// Failures are logged with code 6141 and produce an error result, unless a
				// debugger is attached.
				__xx_x_xxx_xxx___xx_x__x._x____xxx__xx_xxxx_x(__x_xx_x_xxxxxxx_xx___.__xx______x_xxx_x_xxxxxx(___x_xx_x___x_x___xx_xx_("-m\u0019", "5\u008Ce/ß"), new object[] { ex }), 6141);

				if (Debugger.IsAttached) {
					throw;
				}

				return ServiceResultBase<__xxx_xx_xxxxx_x__xxxx>.CreateError((List<string>)null);
			}
		}
	}
}
