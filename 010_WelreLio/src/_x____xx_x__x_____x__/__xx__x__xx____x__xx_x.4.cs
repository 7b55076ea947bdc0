/*
 * Gets and rewrites notes, lists attachments, finds a thought by exact name, and searches the link
 * graph between two selected items. The path search is a two-sided breadth-first walk. It grows
 * one frontier from each end until the frontiers meet, then recurses toward the meeting ids to
 * collect the ids along the way. The related-id helper intersects the neighbourhoods of every
 * selected item. The search helpers wrap entities one by one into result objects.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx;
using WelreLio._xx_xx_x___xxx_x_xx__;
using WelreLio._xx_xx_x___xxx_x_xx__._x__x___x_xxxx_xxx_xx;
using WelreLio._xx_xx_x___xxx_x_xx__.____x_xx_xx__xxxx___x_;
using WelreLio._xx_xx_x___xxx_x_xx__._x_x___xxxxx_x__x___x_x;

#pragma warning disable 1591

namespace WelreLio._x____xx_x__x_____x__ {
	public abstract partial class __xx__x__xx____x__xx_x	{
		/// <summary>
		/// A default sourceId falls back to the Id held in a field, with type Thought, and yields
		/// an error result if either field is null. Only Markdown and Html notes are transformed
		/// and optionally converted. The result always gets the final notes string back, whether or
		/// not conversion ran or succeeded.
		/// </summary>
		public _x__xx__x_xxx___x_x_xx__ ____xx____xxxxxxxx___xx_(Guid sourceId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__ sourceType, bool persist, bool online, bool convertNotes, string origin) {
			if (sourceId == default(Guid)) {
				if (_xxx_x__xx_____xx_x == null || __x_xx_x________xx__x_x_ == null)
					return __x___xx_x_xx___x___x_x_<_x__xx__x_xxx___x_x_xx__>._x_xxx_x__xx____xx_xxx__(new string[] { __x_xxxx____xxxxxx____x_("ûÞÒ±¬º\u00ADÀ\u0089\u0081\u0081Üvns}Y", "[\u00AD©ü&s") });
				sourceId = __x_xx_x________xx__x_x_.Id;
				sourceType = __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Thought;
			}
			var notesResult = __x__x_x____x__x__x_xx_x.____x__xx__xx___x__xxxx(__x_x_x_x_x_x___x_xx.__x__xx_____xx_x___x__x_, sourceId, sourceType);
			if (notesResult.___x__x____x__x_xxx_x___()) {
				if (notesResult.NoteType == _xxx_x_____xxx___x_____x.Markdown || notesResult.NoteType == _xxx_x_____xxx___x_____x.Html) {
					var notes = _x____x_x_xxxx_x_xx__xx.______x___xxxx__________(notesResult.Notes);
					if (convertNotes && !__x_x_x_x_x_x___x_xx.__x_xxxx__x__xxx_____) {
						// online stays true only if it was already true and the static flag is
						// false. Both operands are plain values, so `&` behaves like `&&` here.
						online = !_xx_x__xxxx______xx____._x__x__x_xx__x_x___xxx & online;
						// notes is passed by ref so the conversion can replace it. The converted
						// text is saved only when the call reports true.
						if (_x__x____x_x___xx___x_x_(sourceId, sourceType, ref notes, persist, online, origin))
							_____x_x___xx__x_xxx__xx(sourceId, sourceType, notes, persist, notesResult.NoteType);
					}
					notesResult.__xx___xx_x_xx_____xx(notes);
				}
			}
			return notesResult;
		}

		/// <summary>
		/// The Thought lookup runs first, so an id that matches a thought is never read as a link.
		/// An id matching neither throws.
		/// </summary>
		public string ___x_x___x__x_xxx__x_xxx(Guid sourceId) {
			var notes = "";

			if (__x_xxx_x_xxx___x_x_xx_(sourceId).Thought != null) {
				notes = this.___x_xxx_xxx_xxxx_xx__x_(sourceId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Thought, out _, out _, true);
			} else if (_xx_x_xxxxx_xxx_xxxxxxx(sourceId, true).Link != null) {
				notes = this.___x_xxx_xxx_xxxx_xx__x_(sourceId, __x__xx___xx_xx_x_x_____.____x_xxx___xxx_xxx_xx__.Link, out _, out _, true);
			} else {
				throw new Exception(__x_xxxx____xxxxxx____x_("", "") + $"{sourceId}" + __x_xxxx____xxxxxx____x_("f", "VµHó)ö\u00A0yáìß"));
			}
			// The list is built before the loop starts. Each file name found in the source's
			// directory has its old reference prefix swapped for a prefix built from two static
			// values. With no files, the notes come back unchanged.
			foreach (var file in Directory.EnumerateFiles(this.___x_xx__x___xxxxxxxx(sourceId)).ToList()) {
				notes = notes.Replace(__x_xxxx____xxxxxx____x_("", "$³Ô\u001Bà") + Path.GetFileName(file), __x_xxxx____xxxxxx____x_("Î²", "") + __x__xx_xx___x_x_xxx_x._xx____x_x_x_xxxx___x_x_ + __x_xxxx____xxxxxx____x_("$", "\u008Bj3á6ì\u000E") + __x__xx_xx___x_x_xxx_x.__xx____xx___x__xxxxx_ + __x_xxxx____xxxxxx____x_("ä", "") + Path.GetFileName(file));
			}
			return notes;
		}

		/// <summary>
		/// A failed call is turned into an error of the list result type. Otherwise the attachment
		/// list from the response data is wrapped.
		/// </summary>
		protected _xx__x_x__x___x____x<List<__x__xx___xx_xx_x_x_____>> _x__xx_xx_xxxx_xxxxxx__x() {
			var attachmentsResult = __x__x_x____x__x__x_xx_x._xxxx__x_xxx_xx___xx__x(_x_x_xxxxx_xx___x_x_____, __xxx_xx_x_x_xx_x____x_x.Thought, __x__xx_xx___x_x_xxx_x._xxxxxx_x_xx_x_x_xxxx_xx(_xxx_x_____xxx___x_____x.Json));

			if (attachmentsResult.___x__x__xxx_x_xx__xx__()) {
				return attachmentsResult._x_x_x_xx_x_____xxxx_x_<_xx__x_x__x___x____x<List<__x__xx___xx_xx_x_x_____>>>();
			}
			return _xx__x_x__x___x____x<List<__x__xx___xx_xx_x_x_____>>._x_xx__xxx___xx________(attachmentsResult.Data.Attachments);
		}

		/// <summary>
		/// Blocks the calling thread until the async search ends. Only the first `limit` hits are
		/// checked, so a thought ranked below them is not found even if its name matches.
		/// </summary>
		public ______x_x_x_xxxxx_x__x_x _x__xxx_xxx__xx_x_xxx_(string name, int limit = 100) {
			List<_xxxx___x__x_xx_x_xxx_x> results = null;
			Task.Run(async () => {
				var searchResult = await _x_xxxxxxxx___x__xxx__._x_x_x__xxxxx___x_xx____(_x_xxxxxxxx___x__xxx__.___xxx___xx_x__xx_xx_xx(name), limit, this, null, null, ___x_xx_xx_xxxx_x_xx__xx.Default, default(bool?));
				results = searchResult._xx_x_xxxxxxx_x_xx___xx;
			}).GetAwaiter().GetResult();

			foreach (var result in results) {
				if (result._xxx_x_xx__xx__xx___x_xx == _x_xx_x_xxxx_xxxxx__.Thought && result._x__xxxxxx___x___xxxx_ != null) {
					if (result._x__xxxxxx___x___xxxx_ is ______x_x_x_xxxxx_x__x_x thought) {
						// The match is an exact, case-sensitive string comparison. The first hit
						// that passes wins, and null is returned if none does.
						if (thought._xxxxxxxx___x__x__xx___ == name) {
							return thought;
						}
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Asks for the thought by name directly, not through search. Any failed result gives null.
		/// </summary>
		public ______x_x_x_xxxxx_x__x_x _xx___x_x___xxxxxxx__xx_(string name) {
			var thoughtResult = __x__x_x____x__x__x_xx_x._x__xx_xxxx_x____x__xxx_(_x_x_xxxxx_xx___x_x_____, name, ______x__xx__xx___xx__x_, _xx__x_x_xx__x____xx_x_x);
			if (thoughtResult.___x__x____x__x_xxx_x___()) {
				return thoughtResult.Thought;
			}

			return null;
		}

		public void __x_xxxxx__xx_xx_xx___x_() {
			// The path search needs exactly two selected items. Any other count shows a message
			// and stops.
			if (__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.Count != 2) {
				___xx_xxxxx_x____xx___xx.__x_xxx______x____xxxxx_(_x_______x______xxxxx__.___xx_xxxx_xxx_xx___x_x(__x_xxxx____xxxxxx____x_("", "°Þ%\u00A0+cpç")), 1208);
				return;
			}
			List<Guid> path;
			int depth;
			// The depth bound 8 also appears in the not-found message below.
			path = _xx_xxx___xx__xxx___x_x(__x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ElementAt(0), __x_xxx_x__x_x__x_x_._xx___xxxxxxx__xxxxx__x_.ElementAt(1), 8, out depth);
			// The path is empty exactly when the frontiers never met. Only a meeting adds ids,
			// including both end ids.
			if (path.Count == 0) {
				var notFoundMessage = ____xxx_x_xxx__xx_x_x__.__x_x_x___xxx__xxx_x_xxx(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("¹\u0094\u0094edzE}WBs]K1(15L'\u001F'\u001FñäÕõÔÆËáÔ°£»·£\u008B\u0087\u0096\u0097w", "eíØ¾Ngo¥:\u0087"), new string[] { 8.ToString(__x_xxxx____xxxxxx____x_(":K", "\u009ABNIm´\u009Cem¿")) }), __x__x___x____x___x_x_x_, ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Information, _xx_xxx____x_x______xx_x.None);
				__xx___xxxx_x__x___xxx._xxx_x__x_x__x__x_xx__x_(notFoundMessage);
			} else {
				var foundMessage = ____xxx_x_xxx__xx_x_x__.__x_x_x___xxx__xxx_x_xxx(___x__xx_x___xxx_x__xxx_.GetText(__x_xxxx____xxxxxx____x_("àß\u00AD\u00AD¬¢\u008D\u0085\u009F\u009A»d|xsxJ\u0005bX4/\u0008:)\r\u000E<\u001D\u000Cõìóþ", ""), new string[] { depth.ToString(__x_xxxx____xxxxxx____x_("F?", "P_×\u0080rn¼")) }), __x__x___x____x___x_x_x_, ____xxx_x_xxx__xx_x_x__._x__xx_xxx_xxxx__xxxxxxx.Information, _xx_xxx____x_x______xx_x.None);
				__xx___xxxx_x__x___xxx._xxx_x__x_x__x__x_xx__x_(foundMessage);
				// The found ids are selected as a group. The list has no order and may hold
				// repeats from the recursive calls.
				__x_xxx_x__x_x__x_x_._x_x_x__x_x__xx_x__x_x(path, true);
			}
		}

		#region [Methods]
		/// <summary>
		/// Each round, both frontiers step one hop, which is why depth grows by 2. Ids in the two
		/// excluded collections are never expanded. On a meeting, every shared visited id is a
		/// meeting id. pathDepth is -1 when no meeting happens before depth passes maxDepth. With
		/// maxDepth 8, that happens at the round where depth reaches 10.
		/// </summary>
		private List<Guid> _xx_xxx___xx__xxx___x_x(Guid leftId, Guid rightId, int maxDepth, out int pathDepth) {
			var result = new List<Guid> ();

			var leftFrontier = new List<Guid> ();
			var rightFrontier = new List<Guid> ();

			var leftVisited = new List<Guid>();
			var rightVisited = new List<Guid>();
			var meetingIds = new List<Guid>();

			var excluded = new HashSet<Guid>();
			excluded.UnionWith(___x_xx_x___x_xx___x___x().__xxxx_x_______x_xxxxxxx().Select(thought => thought.Id));
			excluded.UnionWith(_x_x_xx____xxx_xxx__xxx().__xxxx_x_______x_xxxxxxx().Select(thought => thought.Id));

			int depth = 0;

			var oddDepth = false;
			var found = false;

			leftFrontier.Add(leftId);
			rightFrontier.Add(rightId);

			while(true) {
				leftVisited.AddRange(leftFrontier);
				rightVisited.AddRange(rightFrontier);

				foreach(var id in rightVisited) {
					if (leftVisited.Contains(id)) {
						found = true;
						meetingIds.Add(id);
					}
				}

				// The count is odd when a right-side id sits on the left frontier but not the
				// right one. For A linked to B: after one step, B is in the left frontier only, so
				// oddDepth is set and the depth of 2 becomes 1. If A and B share a neighbour C, C
				// is in both frontiers and the depth stays 2.
				if (found) {
					foreach (var id in rightVisited) {
						if (leftFrontier.Contains(id) && !rightFrontier.Contains(id)) {
							oddDepth = true;
							break;
						}
					}
				}

				if (found || depth > maxDepth) {
					break;
				}
				depth += 2;

				//Get next
				leftFrontier = _xx__x_xx___xxx_xxx(leftFrontier, true, true, true).ToList();
				//Remove
				leftFrontier = leftFrontier.Except(leftVisited).ToList();
				//Filter out
				leftFrontier = leftFrontier.Except(excluded).ToList();

				//Same with other side
				rightFrontier = _xx__x_xx___xxx_xxx(rightFrontier, true, true, true).ToList();
				// Removing visited ids keeps every id from being expanded twice on the same side.
				// That also ensures the walk ends on cyclic graphs.
				rightFrontier = rightFrontier.Except(rightVisited).ToList();
				rightFrontier = rightFrontier.Except(excluded).ToList();
			}

			result.AddRange(meetingIds);

			// A meeting past the first hop leaves gaps. Each end is searched again toward each
			// meeting id with two less depth to fill in the ids between them. The depths those
			// calls return are ignored.
			if (depth > 2) {
				foreach (var meetingId in meetingIds) {
					result.AddRange(_xx_xxx___xx__xxx___x_x(leftId, meetingId, maxDepth - 2, out var leftDepth)); //recurse.
					result.AddRange(_xx_xxx___xx__xxx___x_x(rightId, meetingId, maxDepth - 2, out var rightDepth));
				}
			}

			//filter result
			if (found) {
				result.Add(leftId);           //select left
				result.Add(rightId);           //select right

				pathDepth = oddDepth ? depth - 1 : depth;        //set count depth
			}
			else {

				pathDepth = -1;
			}

			return result;
		}
		/// <summary>
		/// Merges the one-id neighbour sets into one set, so a neighbour shared by several ids
		/// appears once.
		/// </summary>
		private HashSet<Guid> _xx__x_xx___xxx_xxx(IEnumerable<Guid> ids, bool includeParents, bool includeChildren, bool includeJumps) {
			var neighbors = new HashSet<Guid>();

			foreach(var id in ids) {
				neighbors.UnionWith(_xx__x_xx___xxx_xxx(id, includeParents, includeChildren, includeJumps));
			}

			return neighbors;
		}

		/// <summary>
		/// Keeps only the ids related to every selected item. For example, {1,2,3} and {2,3,4} give
		/// {2,3}. Each item gets a fresh visited set. The loop stops early once the intersection is
		/// empty, and an empty selection returns an empty set.
		/// </summary>
		public HashSet<Guid> _x___xxx__x____x_xx_xx_x(int depth) {
			IReadOnlyList<Guid> selectedIds = __x_xxx_x__x_x__x_x_. _xx___xxxxxxx__xxxxx__x_;
			var common = new HashSet<Guid>();
			if (selectedIds.Count > 0) {
				int index = 0;
				foreach (var selectedId in selectedIds) {
					var visited = new HashSet<Guid> ();
					var related = __xx_____xx_xxx_xxxxx_x(selectedId, true, false, false, false, depth, visited);

					if (index == 0)
						common.UnionWith(related);
					else {
						var intersection = new HashSet<Guid> ();
						intersection.UnionWith (common.Intersect(related));
						common = intersection;
					}

					if (common.Count == 0)
						break;

					index++;
				}
			}
			return common;
		}

		public List<_xxxx___x__x_xx_x_xxx_x> _xxxx_x_x__xxxx_x___xx_(string query, List<______x_x_x_xxxxx_x__x_x> thoughts) {
			var entities = new List<ISearchableEntity>();
			// The thought type is usable as ISearchableEntity here, so thoughts go through the
			// general path.
			entities.AddRange(thoughts);
			return _x________xx_xx__xx__xxx(query, entities);
		}

		private List<_xxxx___x__x_xx_x_xxx_x> _x________xx_xx__xx__xxx(string query, List<ISearchableEntity> entities) {
			var results = new List<_xxxx___x__x_xx_x_xxx_x>();

			for (var index = 0; index < entities.Count; index++) {
				var entity = entities[index];

				// Attachments are passed to a static handler before wrapping. Every entity still
				// yields exactly one result, in input order.
				if (entity.SearchableEntityType == _x__x_____x_x_xx___xxx_x.Attachment) {
					__xx_x__xxx_x__xx_xxx_x._xx__xxxx_xxx_____xxxx_._xx__xx__x_xx_x_xxx__x__((___xxxxxxx__x__xxxxxxx_x)entity);
				}
				results.Add(_xxxx___x__x_xx_x_xxx_x.__x__xxx_xx__x__xx___x_x(entity));
			}
			return results;
		}
		#endregion
	}
}
