/*
 * Resolves display names for attachment sources and links between two thoughts, runs one per-id
 * operation over a list of thought ids, and looks up labels through a connection opened per call.
 * It also holds shared static data: a logger, a seven-entry preset list, two parsed Guids and two
 * case-insensitive regexes. The nested comparer orders search results by entity type rank, then by
 * recent activation for thought entities, then by sort name.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using WelreLio.____x__xx_x_x__xxx_x_x__;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;
using System.Collections.Concurrent;
using WelreLio._____x__x__x__xxx_______._x__xxxx_x__xx____xxx_;
using WelreLio._____x__x_x_x__x_x_xxxxxxx.IO;
using WelreLio._____x__x__x__xxx_______.Extensions;
using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_.__x_x_x_x_xx_xxx_;
using Pluralize.NET;
using WelreLio._____x__x__x__xxx_______._xxxxxxxxxxx__x__x_x_x_;
using System.Text.RegularExpressions;
using WelreLio._____x__x__x_xx___x_x_;

namespace WelreLio._____x__x__x__xxx_______
{
	public partial class _x_xxx_x_x__x_xxx__x_
	{
		/// <summary>
		/// Calls the per-id method once for each id, in list order, with the same context, target
		/// and timestamp; an empty list does nothing, and repeated ids are processed repeatedly.
		/// </summary>
		private void ProcessThoughts(_xx_xx_xxxxxx_x_x_x_x_x context, List<Guid> thoughtIds, __x_xxx_xxx_xxx___xxx__ target, DateTime? timestamp = null)
		{
			foreach (var id in thoughtIds)
			{
				__x__xx____xxxx___x_x__(context, id, target, timestamp);
			}
		}

		public _xx_xxxx_x_x_x_x_x_x<string> GetSourceName(__x___x_x__x_x_xx_x_x_ brain, IAttachmentSource source)
		{

			// A null source yields an empty-string result rather than null.
			if (source == null)
				return _xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x("");
			// A source with no name of its own falls back to a link name only when it is a
			// ThoughtLink; any other unnamed source yields an empty string.
			if (String.IsNullOrEmpty(source._xx__xxxxxx__x______xx))
			{
				var link = source as ThoughtLink;
				if (link != null)
					return GetLinkName(brain, link.ThoughtIdA, link.ThoughtIdB);
				return _xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x("");
			}
			else
				return _xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x(source._xx__xxxxxx__x______xx);

		}


		/// <summary>
		/// Gets the visible labels of the two specified thoughts,
		/// concatenates them to one label and returns that.
		/// </summary>
		public _xx_xxxx_x_x_x_x_x_x<string> GetLinkName(__x___x_x__x_x_xx_x_x_ brain, Guid firstThoughtId, Guid secondThoughtId)
		{
			// Either lookup may return a null Thought, which the null-conditional below allows
			// for.
			var firstThought = _xx_x__xx_x___xx_xxxx__x(brain, firstThoughtId).Thought;
			var secondThought = _xx_x__xx_x___xx_xxxx__x(brain, secondThoughtId).Thought;

			// When the thought is missing or its name is null, the name comes from a second lookup
			// made at the current UTC time; for names "A" and "B" the result is "A", then the
			// configured separator, then "B".
			var firstName = firstThought?._xx__xxxxxx__x______xx ?? _____x____xx_x_x_xxx_xxx(brain, firstThoughtId, DateTime.UtcNow).Item;
			var secondName = secondThought?._xx__xxxxxx__x______xx ?? _____x____xx_x_x_xxx_xxx(brain, secondThoughtId, DateTime.UtcNow).Item;

			return _xx_xxxx_x_x_x_x_x_x<string>.__xxxxxxx____xx___x____x(
				firstName + DefaultSettings.LinkingOptions.SourceTargetThoughtsConcatination + secondName);
		}

		public _x__x___x_x_x___xx_x__x FindLabels(__x___x_x__x_x_xx_x_x_ brain, string text, bool firstOption, bool secondOption)
		{
			// The label result is wrapped before the using block ends, so the connection is
			// disposed only after it has been read.
			using (var connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brain))
				return _x__x___x_x_x___xx_x__x.___xx_x__x_x__xxxx_x_xx(connection._x_xxxx_xx_____x_x_xx(text, firstOption, secondOption));
		}


		private static readonly _xx_xx_xx_x__xxx__x_x_xx.ILogger Logger = _xx_xx_xx_x__xxx__x_x_xx.__x__xx_x_xxxx__x_x_x__x.GetLogger(Strings.Массаракш);



		public static readonly string[] PresetNames =
		{
			Strings.Контакт, Strings.ВКонтакте, Strings.Facebook, Strings.Twitter, Strings.Редкое, Strings.Обычное, Strings.Суточное
		};

		public static readonly Guid FirstWellKnownId = Guid.Parse(Strings.__xx_xxxx___xxxxx__xx_xxx___xxx__xxx_x__x_x_x_x);
		public static readonly Guid SecondWellKnownId = Guid.Parse(Strings._x_x___xxx__x__xxx_xxx_xx___x_xxx__xx_x_x__x__);

		private static readonly Regex FirstPattern = new Regex(Strings.__xxx_xx_x__x__xxxxx_x_xx_xxxxx_x__xx__x_xxx_xx, RegexOptions.IgnoreCase);
		private static readonly Regex SecondPattern = new Regex(Strings.________x__xxxx_xxx____xx_x__x__xxx_x_, RegexOptions.IgnoreCase);
	




		class SearchResultComparer : IComparer<ISearchableEntity>
		{
			/// <summary>
			/// Set once when the comparer is created, so it marks 30 days before that moment for
			/// the comparer's whole lifetime.
			/// </summary>
			private DateTime recentThreshold = DateTime.UtcNow - TimeSpan.FromDays(30);
		
			int IComparer<ISearchableEntity>.Compare(ISearchableEntity x, ISearchableEntity y)
			{
				// Ranks run from 0 to 3, so the difference stays between -3 and 3 and cannot
				// overflow.
				if (x.SearchableEntityType != y.SearchableEntityType)
					return GetTypeRank(x.SearchableEntityType) - GetTypeRank(y.SearchableEntityType);

				if (x.SearchableEntityType == _xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x)
				{
					// These casts assume every entity reporting this type is the cast class.
					var thoughtX = (_xx_xxxx_x___x__x_x_xx__)x;
					var thoughtY = (_xx_xxxx_x___x__x_x_xx__)y;
					// When both were activated within the threshold, the earlier activation sorts
					// first.
					if (thoughtX.ActivationDateTime.HasValue && thoughtX.ActivationDateTime.Value > recentThreshold
						&& thoughtY.ActivationDateTime.HasValue && thoughtY.ActivationDateTime.Value > recentThreshold)
						return thoughtX.ActivationDateTime.Value.CompareTo(thoughtY.ActivationDateTime.Value);
					// A recently activated thought sorts before one that is not recent; for
					// example, activation 5 days ago against 40 days ago returns -1.
					if (thoughtX.ActivationDateTime.HasValue && thoughtX.ActivationDateTime.Value > recentThreshold)
						return -1;
					if (thoughtY.ActivationDateTime.HasValue && thoughtY.ActivationDateTime.Value > recentThreshold)
						return 1;
				}
				// Reached for same-type entities that are not thoughts, and for thoughts where
				// neither is recent.
				return _xxxx_xxxxxxxx______x___._xx___x_____xx_xxx__xxxx(x.NameForSearchSort, y.NameForSearchSort);
			}

			private int GetTypeRank(_xxx_x____x__xx__xxxxx_ entityType)
			{
				switch (entityType)
				{
					case _xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x:
						return 0;
					case _xxx_x____x__xx__xxxxx_._x_x__x_xx__xx_x_xxxxxx_:
						return 1;
					case _xxx_x____x__xx__xxxxx_.CalendarEvent:
						return 2;
					default:
						// All types not listed share the last rank.
						return 3;
				}
			}
		}


	}
}
