/*
 * Looks up and conditionally processes stored thoughts, builds display text for attachment sources
 * and links, runs queries through a short-lived connection, and holds static lookup values plus a
 * comparer for ordering search results. The single-thought method tries one lookup, then a second,
 * and acts only when the thought starts after a cutoff date. The list overload applies it to each
 * id in turn. Link text depends on per-thought name resolution with a fallback lookup at the
 * current UTC time.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using WelreLio._xxx______xxxxx_xx__xxx_;
using WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_._x_________xxx___xx_xxx_;

namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_
{
	public partial class _x___xxxxxx__x_x_x___x
	{
		/// <summary>
		/// Finds the thought by trying the first lookup, then the second. It throws if neither
		/// returns it, and skips all processing unless the thought's start is strictly after the
		/// cutoff.
		/// </summary>
		private void __xx____xxx____xx___x___(_x_x____x___xxx_xxx__xx_ brain, Guid thoughtId, _x____xxx___x__x______x activity, DateTime? minStartDate = null)
		{
			// Stays true only when the first lookup found the thought, and that alone enables the
			// extra call inside the processing block.
			bool flag = true;
			_____xx___xxx_x__xxxxx thought = brain._x_xxx_x_xxx_xxx_xx__x_x.___x__xxxx___xxx_x_xxx<_____xx___xxx_x__xxxxx>(thoughtId);
			if (thought == null)
			{
				thought = brain._x_xxx_x_xxx_xxx_xx__x_x.__xx__x_x___x_xxx______<_____xx___xxx_x__xxxxx>(thoughtId);
				flag = false;
				if (thought == null)
				{
					// The thrown message ends with the missing id, so callers can see which one
					// failed.
					throw new Exception(_x___xxxx_xx_x_xxxx____("5\u0001\u001Bëø³ôÎÜ\u008FÐÒ±¥¶ùÚÇ", "º_Zû|") + thoughtId.ToString());
				}
			}
			DateTime? dateTime = minStartDate;
			// A missing cutoff becomes DateTime.MinValue. For example, null turns into 0001-01-01,
			// so any later start passes the check below.
			minStartDate = new DateTime?(dateTime.HasValue ? dateTime.GetValueOrDefault() : DateTime.MinValue);
			if (thought.StartDateTime > minStartDate)
			{
				brain._xxxx____x__xx_xxxxxxx_._xx_x___x_x_x_xxx_xxxx_x._x__xx_x_x________xxx_x_(_x_x_x_xxxxxxx___x____x.__xxx_xxxxxx_x_x__x.___x___x_xxx______x_x__(thoughtId));
				brain._xxxx____x__xx_xxxxxxx_._xxxxxx_xxx__xxxx__xx___<_____xx___xxx_x__xxxxx>(thought, _x_x_xxxxx___x___x_x_x.Update);
				activity._xx___xx_xx___x_xx______(thought);
				if (flag)
				{
					brain._x_xxx_x_xxx_xxx_xx__x_x._xxx____x___x_xx__x__<_____xx___xxx_x__xxxxx>(thought, true, true, false);
				}
				brain._xxxx____x__xx_xxxxxxx_.__x__xx__x___xxxxx__x_x_<_____xx___xxx_x__xxxxx>(thought, _x_x_xxxxx___x___x_x_x.Update);
				brain._xxxxx_x_x__x_xxx_x_xx_.__x_xx___xx__xx_xxxxxx(new Guid[]
				{
					thought.Id
				});
			}
		}

		/// <summary>
		/// Ids are handled one by one in list order. An exception on one id stops the loop, and the
		/// ids already handled keep their changes.
		/// </summary>
		private void __xx____xxx____xx___x___(_x_x____x___xxx_xxx__xx_ brain, List<Guid> thoughtIds, _x____xxx___x__x______x activity, DateTime? minStartDate = null)
		{
			foreach (Guid thoughtId in thoughtIds)
			{
				this.__xx____xxx____xx___x___(brain, thoughtId, activity, minStartDate);
			}
		}

		/// <summary>
		/// A null source yields an empty string. A source whose text is set returns that text. With
		/// empty text, a link source gets text built from its two thought ids, and any other source
		/// gets an empty string.
		/// </summary>
		public _xx_xx____x_xx_x_xxx___x<string> _x_x_x_____xxxxxxxxxxx__(___xx_xxxxx__xx_x__xx_x_ brain, IAttachmentSource source)
		{
			if (source == null)
			{
				return _xx_xx____x_xx_x_xxx___x<string>._x_xxxx__xx__xx_x_xx_x__("");
			}
			if (string.IsNullOrEmpty(source.___x_xxx_x_xx__x__x_x))
			{
				_______x____xxxx___x___ link = source as _______x____xxxx___x___;
				if (link != null)
				{
					return this._xxx_x_xxxx__xxx____x__(brain, link.ThoughtIdA, link.ThoughtIdB);
				}
				return _xx_xx____x_xx_x_xxx___x<string>._x_xxxx__xx__xx_x_xx_x__("");
			}
			return _xx_xx____x_xx_x_xxx___x<string>._x_xxxx__xx__xx_x_xx_x__(source.___x_xxx_x_xx__x__x_x);
		}

		/// <summary>
		/// Each side uses the looked-up thought's text when the thought is non-null, and otherwise
		/// falls back to a second lookup at the current UTC time. The two results are joined around
		/// a fixed separator string.
		/// </summary>
		public _xx_xx____x_xx_x_xxx___x<string> _xxx_x_xxxx__xxx____x__(___xx_xxxxx__xx_x__xx_x_ brain, Guid thoughtIdA, Guid thoughtIdB)
		{
			__x_x__xx_x__xxx_x_x____ thoughtA = this._xxxxxx__x___xx_x___x_x_(brain, thoughtIdA).Thought;
			__x_x__xx_x__xxx_x_x____ thoughtB = this._xxxxxx__x___xx_x___x_x_(brain, thoughtIdB).Thought;
			string nameA = thoughtA?.___x_xxx_x_xx__x__x_x ?? this._____xx_____xxxx_x___xx(brain, thoughtIdA, DateTime.UtcNow).Item;
			string nameB = thoughtB?.___x_xxx_x_xx__x__x_x ?? this._____xx_____xxxx_x___xx(brain, thoughtIdB, DateTime.UtcNow).Item;
			return _xx_xx____x_xx_x_xxx___x<string>._x_xxxx__xx__xx_x_xx_x__(nameA + _x___xxxx_xx_x_xxxx____("Ã\u20F9Ñ", "8Ü^p>T\u0085¨äúYá") + nameB);
		}

		public _x__xx____xxxxx_________ __x___xxxx_xxxxxxxx__x_x(___xx_xxxxx__xx_x__xx_x_ brain, string query, bool firstOption, bool secondOption)
		{
			// The connection is disposed when the using block exits, which happens after the
			// result has been wrapped.
			using (______x_____xxxxx_xxx___ connection = this._xxx_x__xxxxx_x__xx__x_.____x_____x_x__x__xxxx(brain))
			{
				return _x__xx____xxxxx_________._xx__x__xx___xxx_xx__xxx(connection._x_xx_xxxxx_xx__xx_x__(query, firstOption, secondOption));
			}
		}

		/// <summary>
		/// The logger is created once, when the class is initialized.
		/// </summary>
		private static readonly ILogger ____xx___xx___x_xxxxx_xx = _xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(_x___xxxx_xx_x_xxxx____("NIMmD\\-%|\u001A\u000F\u0015\u000B[>ñëøöÓÉÊÝØ", "Û|\u000Cµ¿ä\u008Cj©"));

		/// <summary>
		/// Seven fixed strings, shared by all instances.
		/// </summary>
		public static readonly string[] _x_xxx____x____x__x_xxxx = new string[]
		{
			_x___xxxx_xx_x_xxxx____("(}z|", ""),
			_x___xxxx_xx_x_xxxx____("", ""),
			_x___xxxx_xx_x_xxxx____("Sîûõ", "}\u0086À¸\u0006á¹(ô¥"),
			_x___xxxx_xx_x_xxxx____("½ðÑÍÈ", ""),
			_x___xxxx_xx_x_xxxx____("3FFB", "¦'\u0083ËÂ"),
			_x___xxxx_xx_x_xxxx____("À\u0081\u0095b", "è})_\rB\u009DÌeq\u0018«â£\u0013ò%ü"),
			_x___xxxx_xx_x_xxxx____("Ôv`vq", "")
		};

		/// <summary>
		/// The string is parsed during type initialization. A parse failure there would surface as
		/// a TypeInitializationException.
		/// </summary>
		public static readonly Guid _____x_x__x_x_x__xxxxx_ = Guid.Parse(_x___xxxx_xx_x_xxxx____("w-f:QTZBQå²õ®²\u0092ÈÖØïðææ¸È\u008F\u0097Ë`lrq)\u0013O\u0004^", "C£#:\u000B9\u0099\u009A"));

		public static readonly Guid __x_x_x_x_x_x_x_x_____xx = Guid.Parse(_x___xxxx_xx_x_xxxx____("\\ zl9[Y\u0012ZH³¼§·\u0095Í\u0099Ò\u0090ü©¶ºÍ\u0083ßÀÈ3;t)\u0015\u0010O\u0001", ""));

		/// <summary>
		/// Both patterns are compiled once and match case-insensitively.
		/// </summary>
		private static readonly Regex _xxx_x__xxx__xxxxxx_xxx_ = new Regex(_x___xxxx_xx_x_xxxx____("µÌ¸¡\u008D\u0093\u0089Ø³´¿ÿã", ""), RegexOptions.IgnoreCase);

		private static readonly Regex __x_____xx___xx______ = new Regex(_x___xxxx_xx_x_xxxx____(")x\u007FW[\t", "\u009B2<\u0005Lux"), RegexOptions.IgnoreCase);

		/// <summary>
		/// Orders search results by type rank first. For one type it puts recently activated
		/// entries first, and everything else falls back to the name-based sort.
		/// </summary>
		private class ___xx_x__xxx_x_x__x___xx : IComparer<ISearchableEntity>
		{
			int IComparer<ISearchableEntity>.Compare(ISearchableEntity x, ISearchableEntity y)
			{
				if (x.SearchableEntityType != y.SearchableEntityType)
				{
					// A lower rank sorts first. For example, rank 0 against rank 2 gives -2.
					return this.GetTypeOrder(x.SearchableEntityType) - this.GetTypeOrder(y.SearchableEntityType);
				}
				if (x.SearchableEntityType == _xxxx___x___x_x___xx___x._x_x_x_xxx__x__x___x_x__)
				{
					// These casts assume that every entity of this type is this class, and they
					// throw otherwise.
					__x_x__xx_x__xxx_x_x____ thought = (__x_x__xx_x__xxx_x_x____)x;
					__x_x__xx_x__xxx_x_x____ thought2 = (__x_x__xx_x__xxx_x_x____)y;
					if (thought.ActivationDateTime != null && thought.ActivationDateTime.Value > this.recentCutoff)
					{
						DateTime? activationDateTime = thought2.ActivationDateTime;
						DateTime t = this.recentCutoff;
						if (activationDateTime != null && activationDateTime.Value > t)
						{
							// When both are recent, the earlier activation comes first.
							return thought.ActivationDateTime.Value.CompareTo(thought2.ActivationDateTime.Value);
						}
					}
					if (thought.ActivationDateTime != null && thought.ActivationDateTime.Value > this.recentCutoff)
					{
						// Only x is recent here, so x sorts ahead.
						return -1;
					}
					DateTime? activationDateTime2 = thought2.ActivationDateTime;
					DateTime t2 = this.recentCutoff;
					if ((activationDateTime2 != null) && (activationDateTime2 != null && activationDateTime2.Value > t2))
					{
						// Only y is recent, so y sorts ahead.
						return 1;
					}
				}
				return _____x__x___x_xxxx__x__.___xxx_x_x__xx_x__xxx(x.NameForSearchSort, y.NameForSearchSort);
			}

			private int GetTypeOrder(_xxxx___x___x_x___xx___x entityType)
			{
				switch (entityType)
				{
				case _xxxx___x___x_x___xx___x._x_x_x_xxx__x__x___x_x__:
					return 0;
				case _xxxx___x___x_x___xx___x._xxx____x_xxx_____x_x_x_:
					return 1;
				case _xxxx___x___x_x___xx___x.CalendarEvent:
					return 2;
				}
				// Any type not listed above shares the last rank, 3.
				return 3;
			}

			/// <summary>
			/// The cutoff is fixed when the comparer is created, 30 days before that moment. Every
			/// comparison in one sort therefore uses the same boundary.
			/// </summary>
			private DateTime recentCutoff = DateTime.UtcNow - TimeSpan.FromDays(30.0);
		}
	}
}
