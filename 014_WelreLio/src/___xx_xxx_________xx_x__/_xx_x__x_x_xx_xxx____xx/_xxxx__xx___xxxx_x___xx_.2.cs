/*
 * Query methods on a partial, disposable class, each built on the generic source
 * _xx______x___xxx____xxx<T>() and run at once into a list or a Guid set. Entry lookups filter by
 * a date window or a source id, sort newest first and can be capped. Thought lookups filter by
 * ids, kind or date window, and link lookups by thought id. The four Guid-set methods each pick
 * candidate thoughts in their own way, then pass the query through the shared private filter
 * helper before projecting ids.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.___xx_xxx_________xx_x__._xx_xxxx___xx_x____xxx_;

namespace WelreLio.___xx_xxx_________xx_x__._xx_x__x_x_xx_xxx____xx
{
	public sealed partial class _xxxx__xx___xxxx_x___xx_ : IDisposable
	{


		#region methods

		/// <summary>
		/// Both bounds are inclusive and results run newest modification first; a maxCount of -1
		/// skips Take, so every match is returned, while 0 gives an empty list.
		/// </summary>
		public List<_xx__x_x_xxx___xx_xx_x__> __x__x_x______xx___x__x(DateTime fromDateTime, DateTime toDateTime, int maxCount)
		{
			IQueryable<_xx__x_x_xxx___xx_xx_x__> query = _xx______x___xxx____xxx<_xx__x_x_xxx___xx_xx_x__>().Where(entry => entry.ModificationDateTime >= fromDateTime && entry.ModificationDateTime <= toDateTime).OrderByDescending(entry => entry.ModificationDateTime);
			if (maxCount != -1)
				query = query.Take(maxCount);
			return query.ToList();
		}

		/// <summary>
		/// With includeExtras, an entry matches when sourceId sits in SourceId, ExtraAId or
		/// ExtraBId; otherwise only SourceId counts. Results run newest creation first, capped as
		/// in the date lookup.
		/// </summary>
		public List<_xx__x_x_xxx___xx_xx_x__> ____x_xxx__xxxx____x_xx_(Guid sourceId, int maxCount, Boolean includeExtras)
		{
			IQueryable<_xx__x_x_xxx___xx_xx_x__> query = _xx______x___xxx____xxx<_xx__x_x_xxx___xx_xx_x__>();
			if (includeExtras)
				query = query.Where(entry => entry.SourceId == sourceId || entry.ExtraAId == sourceId || entry.ExtraBId == sourceId);
			else
				query = query.Where(entry => entry.SourceId == sourceId);
			query = query.OrderByDescending(entry => entry.CreationDateTime);
			if (maxCount != -1)
				query = query.Take(maxCount);
			return query.ToList();
		}

		/// <summary>
		/// Each case adds one Where clause to the given query. A filter value that matches no case
		/// returns the query unchanged, so no narrowing is applied.
		/// </summary>
		private IQueryable<_xxx_x__x_x_x_____xx__x> _xxxxxxxx__xxxx_x_xxxxx(IQueryable<_xxx_x__x_x_x_____xx__x> query, _x__x__x_xxx__x__x_xxx filter)
		{
			switch (filter)
			{
				case _x__x__x_xxx__x__x_xxx.OnlyNotForgotten:
					query = query.Where(thought => thought.ForgottenDateTime == null);
					break;
				case _x__x__x_xxx__x__x_xxx.OnlyForgotten:
					query = query.Where(thought => thought.ForgottenDateTime != null);
					break;
				case _x__x__x_xxx__x__x_xxx.Types:
					query = query.Where(thought => thought.Kind == _x_xxx_x_x__x_xx_x_x_xx.Type);
					break;
				case _x__x__x_xxx__x__x_xxx.Tags:
					query = query.Where(thought => thought.Kind == _x_xxx_x_x__x_xx_x_x_xx.Tag);
					break;
			}
			return query;
		}

		public List<_xxx_x__x_x_x_____xx__x> ____xxx_____xxx__x___xx(IEnumerable<Guid> thoughtIds, Boolean includeForgotten)
		{
			// Duplicates are removed before the Contains test, so ids {a, a, b} become {a, b}.
			Guid[] distinctIds = thoughtIds.Distinct().ToArray();
			IQueryable<_xxx_x__x_x_x_____xx__x> query = _xx______x___xxx____xxx<_xxx_x__x_x_x_____xx__x>().Where(thought => distinctIds.Contains(thought.Id));
			if (!includeForgotten)
				query = query.Where(thought => thought.ForgottenDateTime == null);
			// Rows are fetched first, and the kind test then runs in memory, so thoughts of any
			// other kind, such as System, are dropped after loading.
			return query.ToList().Where(thought => thought.Kind == _x_xxx_x_x__x_xx_x_x_xx.Normal || thought.Kind == _x_xxx_x_x__x_xx_x_x_xx.Tag || thought.Kind == _x_xxx_x_x__x_xx_x_x_xx.Type).ToList();
		}

		public List<_xxx_x__x_x_x_____xx__x> __x_xxxx_xx_x_xx_____x(_x_xxx_x_x__x_xx_x_x_xx kind)
		{
			return _xx______x___xxx____xxx<_xxx_x__x_x_x_____xx__x>().Where(thought => thought.Kind == kind).ToList();
		}

		public List<___xxxx___x_x_xxx_x__x__> ___xxx_x_xxx__x_x__xxx__(Guid thoughtId)
		{
			// Matches a link from either end, so every link touching the thought is returned.
			return _xx______x___xxx____xxx<___xxxx___x_x_xxx_x__x__>().Where(link => link.ThoughtIdA == thoughtId || link.ThoughtIdB == thoughtId).ToList();
		}

		public List<___xxxx___x_x_xxx_x__x__> __xx_xx______x__x_xxxxx(HashSet<Guid> thoughtIds)
		{
			// Only the ThoughtIdA end is tested, together with one fixed Relation value.
			return _xx______x___xxx____xxx<___xxxx___x_x_xxx_x__x__>().Where(link => thoughtIds.Contains(link.ThoughtIdA) && link.Relation == _x_xxx__xxxx__xx__x_x__x.___xxx______xxx____xx_x).ToList();
		}

		public HashSet<Guid> __x__xxx_xxx_x___x_xx__(DateTime fromDateTime, DateTime toDateTime, _x__x__x_xxx__x__x_xxx filter)
		{
			// Creation time is checked inclusively at both ends, and System thoughts are left out
			// before the filter is applied.
			IQueryable<_xxx_x__x_x_x_____xx__x> query = _xx______x___xxx____xxx<_xxx_x__x_x_x_____xx__x>().Where(thought => thought.CreationDateTime >= fromDateTime && thought.CreationDateTime <= toDateTime && thought.Kind != _x_xxx_x_x__x_xx_x_x_xx.System);
			query = _xxxxxxxx__xxxx_x_xxxxx(query, filter);
			return new HashSet<Guid>(query.Select(thought => thought.Id));
		}

		public HashSet<Guid> _xx_xx_x__x__xxxxxx__x__(DateTime fromDateTime, DateTime toDateTime, _x__x__x_xxx__x__x_xxx filter)
		{
			IQueryable<_xxx_x__x_x_x_____xx__x> query = _xx______x___xxx____xxx<_xxx_x__x_x_x_____xx__x>().Where(thought => thought.ModificationDateTime >= fromDateTime && thought.ModificationDateTime <= toDateTime && thought.Kind != _x_xxx_x_x__x_xx_x_x_xx.System);
			query = _xxxxxxxx__xxxx_x_xxxxx(query, filter);
			return new HashSet<Guid>(query.Select(thought => thought.Id));
		}

		public HashSet<Guid> _xx_xxx__x__x_x_xx(DateTime fromDateTime, DateTime toDateTime, _x__x__x_xxx__x__x_xxx filter)
		{
			// extraIds stays an unexecuted query and is composed into the thought query below.
			// Unlike the creation and modification lookups, no System-kind exclusion is added
			// here.
			IQueryable<Guid> extraIds = _xx______x___xxx____xxx<_xx__x_x_xxx___xx_xx_x__>().Where(entry => entry.CreationDateTime >= fromDateTime && entry.CreationDateTime <= toDateTime && entry.ExtraAType == _x_x_x_xxx____x__x_x__x_.__x_xx_x____xxxxx__x__xx).Select(entry => entry.ExtraAId);
			IQueryable<_xxx_x__x_x_x_____xx__x> query = _xx______x___xxx____xxx<_xxx_x__x_x_x_____xx__x>().Where(thought => extraIds.Contains(thought.Id));
			query = _xxxxxxxx__xxxx_x_xxxxx(query, filter);
			return new HashSet<Guid>(query.Select(thought => thought.Id));
		}

		public HashSet<Guid> _xxxxxxxx_xxxxxx_x___xx_(DateTime fromDateTime, DateTime toDateTime, _x__x__x_xxx__x__x_xxx filter)
		{
			// Records come from another method for the same window. Only those with a SourceId and
			// the matching SourceType are kept, deduplicated and turned into an array for the
			// Contains test.
			List<__x_xxx_x____xx_xx_x_x> records = _xx___x__xx___xxxx_x(fromDateTime, toDateTime);
			Guid[] sourceIds = records.Where(record => record.SourceId.HasValue && record.SourceType == __x_xxx_x____xx_xx_x_x._x_xxx_xxx_x_xxxx_x_x_.__x_xx_x____xxxxx__x__xx).Select(record => record.SourceId.Value).Distinct().ToArray();
			IQueryable<_xxx_x__x_x_x_____xx__x> query = _xx______x___xxx____xxx<_xxx_x__x_x_x_____xx__x>().Where(thought => sourceIds.Contains(thought.Id));
			query = _xxxxxxxx__xxxx_x_xxxxx(query, filter);
			return new HashSet<Guid>(query.Select(thought => thought.Id));
		}
		#endregion
	}

}
