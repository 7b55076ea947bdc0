/*
 * Reads and rebuilds rows through an Entity Framework context for the current id. The lookups
 * cover several cases: a row by user id, a paged LIKE search, the shortest-named match under
 * flag-chosen filters, and history records as of a time. The rebuild first deletes existing
 * SearchTokens rows, either all at once or only for selected kinds. It then walks each requested
 * entity set through one generic helper, which turns every item into rows staged on the context.
 * Progress goes to a caller callback, and the run ends with a single save step and a log line of
 * counts and timings.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.__xxxx_x__xx_x_xx_x_x___;
using WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;

namespace WelreLio.____x___xxxxx_x_xx_xxxx._x_____xx__xxx_xxxx__x
{
	public sealed partial class ___xx_xx_xxx___xxx___ : IDisposable
	{
		/// <summary>
		/// Gives null when no row has this UserId; with duplicates, FirstOrDefault on an unordered
		/// query leaves the chosen row to the database.
		/// </summary>
		public _xxx____x_xx_xx___x__xxx.____x______xx_xxx_x_x_x_ _x__xx_x_____xxxxx__x_(Guid ____x_xxxxx___x__xxxx__x) => _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.____x______xx_xxx_x_x_x_>().Where(____x___________xx_xxx_x => ____x___________xx_xxx_x.UserId == ____x_xxxxx___x__xxxx__x).FirstOrDefault();

		/// <summary>
		/// The pattern is the search text plus a helper-produced suffix; no OrderBy precedes Skip,
		/// so skip 20, take 10 yields the 21st to 30th matches in whatever order the database
		/// returns.
		/// </summary>
		public List<_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx> __xx______xx_x____x_x_(String _x____xx___x_x_xx_x__xxx, Int32 _xxx___x___x___xx__x_xx_, Int32 _x__x__xxx___x_x__xx__xx) => __xxx__x__x____xx__xx_xx().Where(_____xxxx_xx_xx_xx => EF.Functions.Like(_____xxxx_xx_xx_xx._x_xx__xx___x__xxx_xxxx_, $"{_x____xx___x_x_xx_x__xxx}" + (__x_x__x___x_x__x__x___("¡", " \u00A0\u0081Bi{\u0089~Þ")))).Skip(_xxx___x___x___xx__x_xx_).Take(_x__x__xxx___x_x__xx__xx).ToList();

		/// <summary>
		/// The two flags select one of four filter sets; in each, ordering by Name.Length makes the
		/// shortest matching name win.
		/// </summary>
		public _xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___ ___x_x_xxxx_xx___xxx_x__(String ____xx__x_x__xx___x____x, Boolean _xx__xx_x_xxxx_xx_x__xxx, Boolean _xxxx__x__xxx_x__xxx_x_x)
		{
			// First flag only: a name match with no further filter.
			if (_xx__xx_x_xxxx_xx_x__xxx && !_xxxx__x__xxx_x__xxx_x_x) return _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>().Where(_____xxxx_xx_xx_xx => EF.Functions.Like(_____xxxx_xx_xx_xx.Name, $"{____xx__x_x__xx___x____x}" + (__x_x__x___x_x__x__x___("\u00A0", "")))).OrderBy(_____xxxx_xx_xx_xx => _____xxxx_xx_xx_xx.Name.Length).FirstOrDefault();

			// Both flags: rows with ACType 1 are excluded; the non-short-circuit & gives the same
			// result here because both operands are plain booleans.
			if (_xx__xx_x_xxxx_xx_x__xxx & _xxxx__x__xxx_x__xxx_x_x) return _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>().Where(_____xxxx_xx_xx_xx => EF.Functions.Like(_____xxxx_xx_xx_xx.Name, $"{____xx__x_x__xx___x____x}" + (__x_x__x___x_x__x__x___("þ", "\nô§5çX"))) && _____xxxx_xx_xx_xx.ACType != 1).OrderBy(_____xxxx_xx_xx_xx => _____xxxx_xx_xx_xx.Name.Length).FirstOrDefault();

			// Neither flag: rows with ForgottenDateTime set are excluded.
			if (!_xx__xx_x_xxxx_xx_x__xxx && !_xxxx__x__xxx_x__xxx_x_x) return _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>().Where(_____xxxx_xx_xx_xx => EF.Functions.Like(_____xxxx_xx_xx_xx.Name, $"{____xx__x_x__xx___x____x}" + (__x_x__x___x_x__x__x___("R", ""))) && _____xxxx_xx_xx_xx.ForgottenDateTime == null).OrderBy(_____xxxx_xx_xx_xx => _____xxxx_xx_xx_xx.Name.Length).FirstOrDefault();

			// Second flag only: both the ForgottenDateTime and ACType filters apply.
			if (!_xx__xx_x_xxxx_xx_x__xxx & _xxxx__x__xxx_x__xxx_x_x) return _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>().Where(_____xxxx_xx_xx_xx => EF.Functions.Like(_____xxxx_xx_xx_xx.Name, $"{____xx__x_x__xx___x____x}" + (__x_x__x___x_x__x__x___("Ñ", ""))) && _____xxxx_xx_xx_xx.ForgottenDateTime == null && _____xxxx_xx_xx_xx.ACType != 1).OrderBy(_____xxxx_xx_xx_xx => _____xxxx_xx_xx_xx.Name.Length).FirstOrDefault();

			// The four branches cover every combination of two booleans, so this is reached only
			// in principle, but the method still needs a final return or throw.
			throw new Exception(__x_x__x___x_x__x__x___("ÈäõðÃÆÂ\u0095Ù±¸¾ª", ""));
		}

		/// <summary>
		/// Runs two separate COUNT queries and is true when the first query matches fewer rows than
		/// the whole set holds.
		/// </summary>
		public Boolean _____xx_xx_x__x_x____x_() => __xxx__x__x____xx__xx_xx().Count() < _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>().Count();

		/// <summary>
		/// Each flag picks an entity set to rebuild; the callback gets (processed, total, label),
		/// and a final (-1, -1, null) marks the end of the run.
		/// </summary>
		public void _x___x__xxxxxx_____xx_xx(Action<Int32, Int32, String> _x__x___x__x__xxx_xx__xx, Boolean __xx____x__x_xxx_xx___x, Boolean _x_x_xxx___________xxxxx, Boolean _x____x_________x_)
		{
			// Covers the whole run, deletes included.
			Stopwatch sw_xxx = Stopwatch.StartNew();

			_xx_xx__xx_xxx__x__x_x_._xx__x__x__xx_xx_xxxx_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__((__x_x__x___x_x__x__x___("üÐÞ¶£½¼¶\u0088\u008AÔ¨fkc{wrB_^,:p11\u0017L\u0011\u0008àáá¶", "")) + $"{_x__x_x__x___x__x_xx_xxx}"));

			// With all three sets requested, a single delete clears every row for the id; the
			// interpolated form sends the id as a parameter.
			if (__xx____x__x_xxx_xx___x && _x_x_xxx___________xxxxx && _x____x_________x_) _x_x_xxxxxxxxx_x_x_xxx_.Database.ExecuteSqlInterpolated($"DELETE FROM [SearchTokens] WHERE [BrainId] = {_x_xxxx_x___xx__x_x____x(_x__x_x__x___x__x_xx_xxx)}");
			else
			{
				// Otherwise only kinds belonging to rebuilt sets are collected, so rows of other
				// kinds survive.
				var __xx__xxx_xx_x_x_x__x_xx_ = new List<_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_>();
				if (__xx____x__x_xxx_xx___x)
				{
					// The first flag maps to two kinds and the third flag to three; the first and
					// second flags together give three values.
					__xx__xxx_xx_x_x_x__x_xx_.Add(_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_._xx_x_x_xxx_x__x______);
					__xx__xxx_xx_x_x_x__x_xx_.Add(_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_._xx____xx_x_________x_x);
				}
				if (_x_x_xxx___________xxxxx) __xx__xxx_xx_x_x_x__x_xx_.Add(_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_.__xx__xx_x__x_x___xx);
				if (_x____x_________x_)
				{
					__xx__xxx_xx_x_x_x__x_xx_.Add(_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_.__xxx__x___xxx__x__xxxxx);
					__xx__xxx_xx_x_x_x__x_xx_.Add(_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_._x_____xx_xx___xxxx_xx);
					__xx__xxx_xx_x_x_x__x_xx_.Add(_xxx____x_xx_xx___x__xxx._x_x___xxx___xx___xxx._xx__xxx_xx_x_x_x__x_xx_.__xxx____x__xxx___x_x_x_);
				}

				// Enum values are cast to Int32 and joined with a helper-produced separator; kinds
				// with values 1 and 2 give "1", separator, "2".
				String __xxx_x_xxxx_x__x____ = string.Join((__x_x__x___x_x__x__x___("¥°", "y:½\u0018ðRÁ\u0092ûCHf")), __xx__xxx_xx_x_x_x__x_xx_.Select(_____xxxx_xx_xx_xx => (Int32)_____xxxx_xx_xx_xx));
				// The joined numbers are placed in the SQL text between two helper fragments,
				// while the id is passed as the sole parameter.
				_x_x_xxxxxxxxx_x_x_xxx_.Database.ExecuteSqlRaw((__x_x__x___x_x__x__x___("", "@â>\u009Cký{ì\u0094")) + __xxx_x_xxxx_x__x____ + (__x_x__x___x_x__x__x___("?", "X/ÀÍ\u0013")), _x_xxxx_x___xx__x_x____x(_x__x_x__x___x__x_xx_xxx));
			}

			// Skipped sets keep a count of zero, so the logged total adds only rebuilt sets.
			Int32 __xxx___x_xxxx__x = 0;
			Int32 x_x__x_x__x__xx__x___x = 0;
			Int32 x_x__x_x__x__xx__x_x__x = 0;

			if (__xx____x__x_xxx_xx___x) __xxx___x_xxxx__x = ___xxxx_xxxxxx_xx__xx_xx<_xxx____x_xx_xx___x__xxx.__x_____x_x__xx_x___>(_x__x___x__x__xxx_xx__xx, (__x_x__x___x_x__x__x___("¡\u0094k~uqTT", "\rÚºSÉ{\u00852_")));
			if (_x_x_xxx___________xxxxx) x_x__x_x__x__xx__x___x = ___xxxx_xxxxxx_xx__xx_xx<_xxx____x_xx_xx___x__xxx._x_xxx___xxxxx_xxxx___x_>(_x__x___x__x__xxx_xx__xx, (__x_x__x___x_x__x__x___("", "1.Ñ7e\u008DÇ?TÃ")));
			if (_x____x_________x_) x_x__x_x__x__xx__x_x__x = ___xxxx_xxxxxx_xx__xx_xx<_xxx____x_xx_xx___x__xxx.__x_____xx___xx___x__x__>(_x__x___x__x__xxx_xx__xx, (__x_x__x___x_x__x__x___("Elx~LMQE{3)=.\u0012", "")));

			// This second stopwatch times only the call that follows.
			Stopwatch sw__x__xx____xx = Stopwatch.StartNew();

			// Runs once after all sets are staged, not per item.
			___xxx___x_x________xx_();

			// Logs the summed item count, the total elapsed time and the time of the call above.
			_xx_xx__xx_xxx__x__x_x_._xx__x__x__xx_xx_xxxx_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__((__x_x__x___x_x__x__x___("-ãïáòÎÝ\u0090", "dZ\u0015«b³é")) + $"{(__xxx___x_xxxx__x + x_x__x_x__x__xx__x___x + x_x__x_x__x__xx__x_x__x)}"
				+ (__x_x__x___x_x__x__x___("@4\u000B\u0014\u000EàâÅ÷ôÃÃÇ\u009B«§ð", "ZV××\u0014s³\u00A0t soê\u009B")) + $"{sw_xxx.ElapsedMilliseconds}"
				+ (__x_x__x___x_x__x__x___("ÃÂ¢» n`5", "\u009BW\tç·")) + $"{sw__x__xx____xx.ElapsedMilliseconds}"
				+ (__x_x__x___x_x__x__x___(">", "Õ\r\u008F¤KáÔUÄ"))));
			_x__x___x__x__xxx_xx__xx(-1, -1, null);
		}

		/// <summary>
		/// Returns how many items were walked; the label is passed to every callback and log call.
		/// </summary>
		private Int32 ___xxxx_xxxxxx_xx__xx_xx<T>(Action<Int32, Int32, String> _________x_x_xx_xx____, String ___x__x____x__xxxx) where T : _xxx____x_xx_xx___x__xxx._x_xxx___x_xxxxxx__xxxxx
		{
			Int32 x_xx_xx_xx_xx = 0;
			// Counted up front by a separate query so progress reports have a denominator.
			Int32 __xx_x_x_x_x_ = _xx_x_x_x_x_xx_x___xx<T>().Count();

			foreach (T _x___x__x_xx___x_x_x_ in _xx_x_x_x_x_xx_x___xx<T>())
			{
				__x_____x_xxxxxxxxxxx__x(_x___x__x_xx___x_x_x_);
				x_xx_xx_xx_xx++;
				// Reports every 1000 items; 2500 items give reports at 1000 and 2000.
				if (x_xx_xx_xx_xx % 1000 == 0)
				{
					_________x_x_xx_xx____(x_xx_xx_xx_xx, __xx_x_x_x_x_, ___x__x____x__xxxx);
					_xx_xx__xx_xxx__x__x_x_._xx__x__x__xx_xx_xxxx_(__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__((__x_x__x___x_x__x__x___("&\u0019âøòðËÉÆÑÕ±é¶¸¬Å", "Í\u0004èº\u0080lV)!9")) + $"{x_xx_xx_xx_xx}"
						+ (__x_x__x___x_x__x__x___("Ö", "ÖD~]ÒS\u009A\u0096H")) + $"{___x__x____x__xxxx}"
						+ (__x_x__x___x_x__x__x___("\u0001K]S\\0.6w", "@²ò;ð\u0086ú,\u008F9N"))));
				}
			}

			// The final report passes the total twice, so the callback always sees completion;
			// 2500 items end with (2500, 2500).
			_________x_x_xx_xx____(__xx_x_x_x_x_, __xx_x_x_x_x_, ___x__x____x__xxxx);

			return x_xx_xx_xx_xx;
		}

		private void __x_____x_xxxxxxxxxxx__x(_x_xxx___x_xxxxxx__xxxxx _x___x__x_xx___x_x_x_)
		{
			// The static helper turns one item into a range of rows; AddRange only stages them on
			// the context.
			var x_x__xx_x_x__x_x__xx__x = _xxx____x_xx_xx___x__xxx.___x_x_x_xx_x__xx__x.__x_____xxxx__x__x____xx(_x___x__x_xx___x_x_x_);
			_x_x_xxxxxxxxx_x_x_xxx_.AddRange(x_x__xx_x_x__x_x__xx__x);
		}

		/// <summary>
		/// Gives the value recorded by the newest qualifying history row at or before the time, or
		/// null when none exists.
		/// </summary>
		public String __xxx_xxxx_x___xxxxxx_xx(Guid _xx_x_xxx___xx_x_x_xxx__, DateTime _xxx__x_xxx_xx__x_xx)
		{
			// Only these three modification types count toward the answer.
			var modTypes = new[] { _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.Created, _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.ChangedName, _xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x.__x_xxx___xxxx__x__xxx__.Deleted };
			var latest = _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x>().Where(___xxx_x_x_xxxxx_xxxx__ => ___xxx_x_x_xxxxx_xxxx__.SourceId == (_xx_x_xxx___xx_x_x_xxx__) && ___xxx_x_x_xxxxx_xxxx__.CreationDateTime <= (_xxx__x_xxx_xx__x_xx)
				&& modTypes.Contains(___xxx_x_x_xxxxx_xxxx__.ModType))
				.OrderByDescending(___xxx_x_x_xxxxx_xxxx__ => ___xxx_x_x_xxxxx_xxxx__.CreationDateTime).FirstOrDefault();
			// Prefers NewValue and falls back to OldValue when NewValue is null.
			return latest?.NewValue ?? latest?.OldValue;
		}

		/// <summary>
		/// Gives the newest CreationDateTime among rows with this ExtraAId, or null when there are
		/// none.
		/// </summary>
		public DateTime? __x____xxxx________x_xx_(Guid _xxx___x___x_xxxx__x_xx) => _xx_x_x_x_x_xx_x___xx<_xxx____x_xx_xx___x__xxx.__xx__x_xx___xxx_____x>()
			.Where(___xxx_x_x_xxxxx_xxxx__ => ___xxx_x_x_xxxxx_xxxx__.ExtraAId == (_xxx___x___x_xxxx__x_xx))
			.OrderByDescending(___xxx_x_x_xxxxx_xxxx__ => ___xxx_x_x_xxxxx_xxxx__.CreationDateTime).FirstOrDefault()?.CreationDateTime;
	}
}
