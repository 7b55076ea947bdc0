/*
 * Takes a result fetched for a given direction, sorts its entries by status and kind, and passes
 * each group to one batch call on an object built from a shared field. A single notification
 * wrapping that object is sent only if at least one group or flag led to a call. Deleted entries
 * are split by a check: those that pass join the created batch before the notification, and the
 * rest are handled one at a time after it. The smaller methods look up a file entity by key, run
 * two update calls that end with the same follow-up call, and wrap two lookups in a disposable
 * scope.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using WelreLio._xxxxxx___xxx____xx_x__x;
using WelreLio._xxxxxx___xxx____xx_x__x.BrainLogicResponses;
using WelreLio._xxxxxx___xxx____xx_x__x._xx_x_xxxx_x_x__x_xx_;
using WelreLio._xxxxxx___xxx____xx_x__x.___xx______xx_x_xxx__x;
using WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_;

namespace WelreLio.____xx_x_xxxxx_xxxxx___ {
	public abstract partial class _xxx__xxx__x____x____x__ {
		/// <summary>
		/// A negative direction selects entries by one flag; zero and positive values both take the
		/// else branch and use the other flag.
		/// </summary>
		public void __xx__x_x_x__xxxx_____x_(int direction) {
			_____xx_xxx__x__x_xx_x<____xx_xxxxxxxxx__xx____> item;
			// The scope is disposed as soon as the fetch returns, so none of the processing below
			// runs inside it.
			using (_xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null))
			{
				item = ____x_x___x___xx___x____._x__x_xx__x____xx__xx_x_(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, direction);
			}
			// On failure nothing is called and no notification is sent.
			if (!item.Succeeded())
				return;
			var database = item.Item;
			var db = ___xx___x__x_xx_x_____x_._x___xx_____x__xx_xx_xx(__xx_xx_xxxxx___xx_xxx__);
			// Both sequences are lazy LINQ queries, so every Any, Where or foreach below filters
			// the source collections again.
			IEnumerable<__x____x__x____xxxx_x_> outDirectories;
			IEnumerable<_x_xx__x__x__x_xxx_x_xxx> inDirectories;
	        if (direction < 0)
	        {
		        outDirectories = database._x_x_xx_xxxxxxx_xxx_.Where(entry => entry._x____xx____xx___x__xxxx);
		        inDirectories = database._xx_____xxxxxxxxx__x___x.Where(entry => entry._x____xx____xx___x__xxxx);
	        }
	        else
	        {
		        outDirectories = database._x_x_xx_xxxxxxx_xxx_.Where(entry => entry._xx___x_x__x____x___x_xx);
		        inDirectories = database._xx_____xxxxxxxxx__x___x.Where(entry => entry._xx___x_x__x____x___x_xx);
	        }
	        var haveHandledSoFar = false;
			// Entries with Unknown status are processed here one by one, and they also go into the
			// Created batch below, so each Unknown entry is handled twice.
			foreach (var entry in inDirectories.Where(entry => entry.___x____x__x__x_x_xx_xx_ ==
			                    ___xx_xxx__xxxx___xxxxx.Unknown))
			{
				var absolutePath = _____xx__xx_xx__xxxx____(entry._xxxxxx__x_x_xx_x_x_x_);
				_x_x_xx_xxx__x_xx__(absolutePath);
			}

			if (inDirectories.Any(entry => entry.___x____x__x__x_x_xx_xx_ ==
			                                   ___xx_xxx__xxxx___xxxxx.Modified))
			{
				// Only the key of each matching entry is passed on; ToArray collects the keys
				// before the call is made.
				db._xxxxx__x__x___xx_xx__x(inDirectories.Where(entry => entry.___x____x__x__x_x_xx_xx_ ==
				                                                          ___xx_xxx__xxxx___xxxxx.Modified)
					.Select(entry => entry._xxxxxx__x_x_xx_x_x_x_).ToArray());
				haveHandledSoFar = true;
			}

			if (inDirectories.Any(entry => entry.___x____x__x__x_x_xx_xx_ ==
			                                   ___xx_xxx__xxxx___xxxxx.Created ||
			                                   entry.___x____x__x__x_x_xx_xx_ ==
			                                   ___xx_xxx__xxxx___xxxxx.Unknown))
			{
				// Created and Unknown entries share one batch. For example, two Created entries
				// and one Unknown entry produce a single call with three keys.
				db.__________x__________xx(inDirectories.Where(entry =>
						entry.___x____x__x__x_x_xx_xx_ == ___xx_xxx__xxxx___xxxxx.Created ||
						entry.___x____x__x__x_x_xx_xx_ == ___xx_xxx__xxxx___xxxxx.Unknown)
					.Select(entry => entry._xxxxxx__x_x_xx_x_x_x_).ToArray());
				haveHandledSoFar = true;
			}

			if (database.__xx_xx_xx_xx_x__xx__xx_.Any())
			{
				db._xxxxx_x___xxx__x_xxx__x(database.__xx_xx_xx_xx_x__xx__xx_
					.Select(entry =>
						entry._xxxxxx__x_x_xx_x_x_x_).ToArray());
				haveHandledSoFar = true;
			}

			if (database.__xxxx_x__x__xx_xx_x___x.Any())
			{
				db._x___xxxxxx_x____xx_x_xx(database.__xxxx_x__x__xx_xx_x___x
					.Select(entry =>
						entry._xxxxxx__x_x_xx_x_x_x_).ToArray());
				haveHandledSoFar = true;
			}

			if (outDirectories.Any(entry => entry._______x_____xx____x_xx ==
			                                _xxx__xxx_x_xxx__xx___.Missing))
			{
				db.___xx_x_xxx_x_x_____x_xx(outDirectories
					.Where(entry => entry._______x_____xx____x_xx ==
					                           _xxx__xxx_x_xxx__xx___.Missing)
					.Select(entry => entry._xxxxxx__x_x_xx_x_x_x_).ToArray());
				haveHandledSoFar = true;
			}

			if (outDirectories.Any(entry => entry._______x_____xx____x_xx ==
			                                _xxx__xxx_x_xxx__xx___.File))
			{
				db._x__xxx_xxxx_x___xxx_x_(outDirectories
					.Where(entry => entry._______x_____xx____x_xx ==
					                           _xxx__xxx_x_xxx__xx___.File)
					.Select(entry => entry._xxxxxx__x_x_xx_x_x_x_).ToArray());
				haveHandledSoFar = true;
			}

			// Each flag on the fetched item triggers its own parameterless call, in the fixed
			// order shown.
			if (database.___x_x__xx_xxxxx__x___x)
			{
				db.__xx_xxxx_x__x__x__x_x();
				haveHandledSoFar = true;
			}

			if (database._____xxxx___xx_x_____)
			{
				db._xxx__xxx_x_xx_xxx_xx___();
				haveHandledSoFar = true;
			}

			if (database.___x____xxxxxxx__xxx_x)
			{
				db._x__x_xx___x___x_xx_x_();
				haveHandledSoFar = true;
			}

			if (database.__xx_xx__x_x__x_x_x_x_xx)
			{
				db._xxxxxxxxx___xx____x_x_(null, false);
				haveHandledSoFar = true;
			}

			if (database.__x_x_x_x__xx_xx__x_x_x_)
			{
				db.__xx_xx_xx_xx_xxx_xxxxx();
				haveHandledSoFar = true;
			}

			if (database._________x___xxxxxxxx_)
			{
				db._x__xxxx__x_x_x__xx__xx_();
				haveHandledSoFar = true;
			}

			// Deleted entries that pass the check are sent to the same method as Created entries,
			// one call per entry and not as one batch.
			foreach (var entry in inDirectories.Where(entry =>
				         entry.___x____x__x__x_x_xx_xx_ == ___xx_xxx__xxxx___xxxxx.Deleted))
			{
				if (_x_x____xxxx__xx__xxx_x.__xxx______xx____xx__(entry._xxxxxx__x_x_xx_x_x_x_, false))
				{
					db.__________x__________xx(new[] { entry._xxxxxx__x_x_xx_x_x_x_ });
					haveHandledSoFar = true;
				}
			}

			// At most one notification is sent, however many groups were handled; if nothing
			// matched, none is sent.
			if (haveHandledSoFar)
			{
				_x_xx_x__xxx_x_xx__x__x._________x_x_x_x___x__x(new __xx___x_x_xx_x__xx_(db));
			}

			// Deleted entries that fail the check are handled only after the notification, so that
			// notification never covers them.
			foreach (var entry in inDirectories.Where(entry => entry.___x____x__x__x_x_xx_xx_ == ___xx_xxx__xxxx___xxxxx.Deleted))
			{
				if (!_x_x____xxxx__xx__xxx_x.__xxx______xx____xx__(entry._xxxxxx__x_x_xx_x_x_x_, false))
				{
					___xx___xx_x_x__xxx__x(entry._xxxxxx__x_x_xx_x_x_x_, false, false);
				}
			}
		}

		/// <summary>
		/// Returns null when the lookup fails or when none of the matching entities has the File
		/// type; otherwise it returns the first File match.
		/// </summary>
		public __xx___xxxx__xx__xxxxxx? __x__xx_x_______x_xxxx_(Guid key)
		{
			var items = _x_xxxx_x____xxxx_____x(key, __xx___xxxx__xx__xxxxxx._____x__x__x_xx__x___x_x.KeyEqualing, true);
			if (!items.Succeeded())
				return null;
			return items.Item.FirstOrDefault(entity => entity.Type == __x___x__xx_xx_xx_xxxx.File);
		}

		/// <summary>
		/// The two follow-up calls run even when the returned value is null, so shared state is
		/// refreshed whether or not the update produced a result.
		/// </summary>
		public __xxxxx___xxx_xxx_xxx_x_? ___xxxxx__xxxxxx__xx_x_(_x_xxx_x__x____x_xx__ source, FileStream stream)
		{
			var appDatabase = _xxxxxxxxxxx_xx_x_x__xx_().__xx___x_xx__x__x_x_xx;
			var thing = ____x_x___x___xx___x____.___x_x____x_x__x_x__xx__(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, appDatabase, source, stream);
			_x_x_xx_xxx__x_xx__(_xx_x_xxxx_x_x___x_xxx_x());
			_x_x____xxxx__xx__xxx_x.____xx____xx__x_xx__xxx_._x_xxx____xx_xx_x__x(_x_x_x_____xx_xxxx_xxxxx);
			return thing;
		}

		/// <summary>
		/// This works like the previous method but skips the path-based call and only makes the
		/// final follow-up call.
		/// </summary>
		public __xxxxx___xxx_xxx_xxx_x_? __xx_x_x_x____xx__x__x_(BrainSettingKey settingKey, string value)
		{
			var appDatabase = _xxxxxxxxxxx_xx_x_x__xx_().__xx___x_xx__x__x_x_xx;
			var thing = ____x_x___x___xx___x____.______x_x_xxx__x_x__xx_x(_xxxxxx_x__xxxxxxxx_xxx_.__x_x__x_xx____x_x__x_xx, appDatabase, settingKey, value);
			_x_x____xxxx__xx__xxx_x.____xx____xx__x_xx__xxx_._x_xxx____xx_xx_x__x(_x_x_x_____xx_xxxx_xxxxx);
			return thing;
		}

		public _____xx_xxx__x__x_xx_x<_x___xx__xx_xxxx_xxxxx_x> _x____x___xx__x__x_xxxx(Guid id, _xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x kind, bool firstFlag = false, bool secondFlag = false)
		{
			// With a using declaration, the scope lasts until the method returns, so the lookup
			// runs inside it.
			using var _ = _xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null);
			return ____x_x___x___xx___x____._xx__xx_x_x___xx___x_(__xx_xx_xxxxx___xx_xxx__, id, kind, firstFlag, secondFlag);
		}

		public _____xx_xxx__x__x_xx_x<_xx_____xx_x____xxx_x_x._xxx__x__x_x___x_xxx_x> __xxx_xxxx__x____x_x__x(Guid id, __xx_x_xxxx_xx_xx_xxx context, bool flag = false)
		{
			using var _ = _xxxxx_x__xx__x_xxx_xxx_.__x_______x__xxxx_x___x(null);
			return ____x_x___x___xx___x____.__xxx___x___xx_xx____xx(__xx_xx_xxxxx___xx_xxx__, ___x__x_x__x_x_x_x__x_.___xxx_x__x_xxx_x___xxx_.Id, id, context, flag);
		}
	}
}
