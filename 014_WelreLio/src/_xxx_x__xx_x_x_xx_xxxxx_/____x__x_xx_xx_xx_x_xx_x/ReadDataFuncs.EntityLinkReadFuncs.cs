/*
 * Reads link records from the queryable sets returned by ___xx___xxxx_xx__xx_x_xx, filtering by
 * source, type, name, location, field definition or meaning. Most methods build one LINQ filter
 * and materialise it with ToList, FirstOrDefault or SingleOrDefault. One overload also merges in
 * entries from __x___xx_xxx__x___x__x_x that are added, modified or deleted but not yet stored.
 * Another overload turns a location into several equivalent spellings before matching.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_.______xx_____xx______xxx;
namespace WelreLio._xxx_x__xx_x_x_xx_xxxxx_.____x__x_xx_xx_xx_x_xx_x
{
    public sealed partial class ______x_____xxxxx_xxx___
    {
        #region EntityLinks

        /// <summary>
        /// Returns only the stored links of the given source whose Type is one of the eleven values
        /// listed below; links of any other type are excluded.
        /// </summary>
        public List<__x__x_xxxxxxx__xxx_xxx> ___xx_x__xxxxx_x_xxx__x(Guid _xxx__xx__x_x__x_x___)
        {
            var types = new[]
            {
                _____xxx_xx_xxx_x__x_x_x.___xxx_____x__x_x_x,
                _____xxx_xx_xxx_x__x_x_x.__xxxx_xx_x_xxx_xxx___x,
                _____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx,
                _____xxx_xx_xxx_x__x_x_x.__x_x___xx_x_x__xx____,
                _____xxx_xx_xxx_x__x_x_x._x_x_x_xx__xxx__x_xx_xx,
                _____xxx_xx_xxx_x__x_x_x._xxx___x_xxx__xx__x_,
                _____xxx_xx_xxx_x__x_x_x._____x___xx_______x_x_x,
                _____xxx_xx_xxx_x__x_x_x._xxx__x_x___xx_xxxx__x__,
                _____xxx_xx_xxx_x__x_x_x._xxxx_x_xx__xx__x__xxx_,
                _____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx,
                _____xxx_xx_xxx_x__x_x_x._xx_xx__x__xxxxx_x__xx_,
            };

            return ___xx___xxxx_xx__xx_x_xx<__x__x_xxxxxxx__xxx_xxx>()
                .Where(link => link.SourceId == _xxx__xx__x_x__x_x___
                    && types.Contains(link.Type))
                .ToList();
        }
		/// <summary>
		/// Returns the links of one source as they would look with pending changes applied. It uses
		/// a narrower set of eight types than the eleven-type overload above.
		/// </summary>
		public List<__x__x_xxxxxxx__xxx_xxx> _xxx_xx_xxx__x_xx__xxxx_(Guid __xxxx___xxx___x___xx_x_)
        {
            // Both lists come from __x___xx_xxx__x___x__x_x filtered by entity state, so they hold
            // entries not yet reflected in the stored query.
            var added = __x___xx_xxx__x___x__x_x.__________xxxx_x__xxxx_x<__x__x_xxxxxxx__xxx_xxx>(EntityState.Added, EntityState.Modified);
            var deleted = __x___xx_xxx__x___x__x_x.__________xxxx_x__xxxx_x<__x__x_xxxxxxx__xxx_xxx>(EntityState.Deleted);

            var types = new[]
            {
                _____xxx_xx_xxx_x__x_x_x.___xxx_____x__x_x_x,
                _____xxx_xx_xxx_x__x_x_x.__xxxx_xx_x_xxx_xxx___x,
                _____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx,
                _____xxx_xx_xxx_x__x_x_x.__x_x___xx_x_x__xx____,
                _____xxx_xx_xxx_x__x_x_x._xxx__x_x___xx_xxxx__x__,
                _____xxx_xx_xxx_x__x_x_x._x_x_x_xx__xxx__x_xx_xx,
                _____xxx_xx_xxx_x__x_x_x._xxx___xx_x_x___xxx,
                _____xxx_xx_xxx_x__x_x_x._xx_xx__x__xxxxx_x__xx_,
            };

            // Keyed by Id so that pending entries can replace or remove stored rows with the same
            // key; ToDictionary throws if two stored rows share an Id.
            var dict = ___xx___xxxx_xx__xx_x_xx<__x__x_xxxxxxx__xxx_xxx>()
                .Where(link => link.SourceId == __xxxx___xxx___x___xx_x_
                    && types.Contains(link.Type))
                .ToDictionary(link => link.Id);

            // Added or modified entries overwrite a stored row with the same Id or are appended.
            // This runs before the deletions, so an entry found in both lists ends up removed.
            foreach (var item in added.Where(link => link.SourceId == __xxxx___xxx___x___xx_x_
                && types.Contains(link.Type)))
            {
                dict[item.Id] = item;
            }
            foreach (var item in deleted.Where(link => link.SourceId == __xxxx___xxx___x___xx_x_
                && types.Contains(link.Type)))
            {
                dict.Remove(item.Id);
            }
            return dict.Values.ToList();
        }
        /// <summary>
        /// Matches on SourceId and an exact Name, with no filtering by link type.
        /// </summary>
        public List<__x__x_xxxxxxx__xxx_xxx> ___xx_x__xxxxx_x_xxx__x(Guid _xxx__xx__x_x__x_x___, string __xxxxxx_xxx___x___x_x)
        {
            return ___xx___xxxx_xx__xx_x_xx<__x__x_xxxxxxx__xxx_xxx>()
                .Where(link => link.SourceId == _xxx__xx__x_x__x_x___
                    && link.Name == __xxxxxx_xxx___x___x_x)
                .ToList();
        }
        /// <summary>
        /// Finds links of one type at a location; only the _xxx_____xxx__x__x_x__xx type gets the
        /// normalised, case-insensitive match below.
        /// </summary>
        public List<__x__x_xxxxxxx__xxx_xxx> ___xx_x__xxxxx_x_xxx__x(_____xxx_xx_xxx_x__x_x_x __xxxxx_x___x_xx__xx_x, string _x__x_x_______x_____x__)
        {
            var query = ___xx___xxxx_xx__xx_x_xx<__x__x_xxxxxxx__xxx_xxx>()
                .Where(link => link.Type == __xxxxx_x___x_xx__xx_x);

            if (__xxxxx_x___x_xx__xx_x == _____xxx_xx_xxx_x__x_x_x._xxx_____xxx__x__x_x__xx)
            {
                // Lowercasing and trimming every trailing '/' gives one base form. For example,
                // "Abc/" and "abc" both become "abc" before any prefix handling.
                var location = _x__x_x_______x_____x__.ToLower().TrimEnd('/');

                // Only one of the two prefix branches runs, and only when the normalised location
                // starts with that prefix; otherwise the location is kept as is.
                if (location.StartsWith(________x_x__x___xx_xxx("òÕÜß\u008C\u0092ë", "")))
                {
                    location = location.Replace(________x_x__x___xx_xxx("óÖÝÀ\u008D\u0091ê", ""), "");
                }
                else if (location.StartsWith(________x_x__x___xx_xxx("õÐßÂÊúèá", "æ·d\u009A\u001BÏ}ÅÎãkª")))
                {
                    location = location.Replace(________x_x__x___xx_xxx("\u0005\0\u000Fòúª¸±", ""), "");
                }

                // Each variant is the stripped location with a prefix from
                // ________x_x__x___xx_xxx, and two of them also get a suffix. All four are
                // compared against the stored value in the query below.
                var httprl = ________x_x__x___xx_xxx("", "\u008B!8ú¥\u0087") + location;
                var brainrl = ________x_x__x___xx_xxx("beloU\u0017\u001B\u0014", "Ù\u00AD\u008FòY\u0003\u008DjòÊCj²P") + location + ________x_x__x___xx_xxx("W", "");
                var httrl = ________x_x__x___xx_xxx("ÚÍ´·ôúó", "") + location;
                var httprlb = ________x_x__x___xx_xxx("ÍØÇÊûçà", ";ø¦Ê") + location + ________x_x__x___xx_xxx("J", "");

                // A stored Location matches if its lowercase form equals the lowercased input as
                // given (slashes and prefix intact) or any of the four built variants.
                query = query.Where(link => link.Location.ToLower() == _x__x_x_______x_____x__.ToLower()
                    || link.Location.ToLower() == httprl
                    || link.Location.ToLower() == brainrl
                    || link.Location.ToLower() == httrl
                    || link.Location.ToLower() == httprlb);
            }
            else
            {
                // Other types need an exact, case-sensitive Location match.
                query = query.Where(link => link.Location == _x__x_x_______x_____x__);
            }

            return query.ToList();
        }
        #endregion

        #region EntityLinkData

        /// <summary>
        /// Returns the first data row for the source and field definition pair, or null when none
        /// exists.
        /// </summary>
        public _xxxxxx_x_xx_x_xxxxxxxxx _x_x_xx__x_xx___xx__x___(Guid ____xxx______x_x____x_x_, Guid _xx___xx__xxx_____x__xxx)
        {
            return ___xx___xxxx_xx__xx_x_xx<_xxxxxx_x_xx_x_xxxxxxxxx>()
                .FirstOrDefault(data => data.SourceId == ____xxx______x_x____x_x_
                    && data.FieldDefinitionId == _xx___xx__xxx_____x__xxx);
        }
        /// <summary>
        /// Picks a pair of Meaning values from the second argument and returns links whose
        /// ThoughtIdB is the given id with either meaning. Only Type and Tag are handled.
        /// </summary>
        public List<_______x____xxxx___x___> _______xxxxxxxxx_xxx_(Guid __xxx____xx__x_x_xx___, ____x_x_xxxxxxx__x__xx_x _x_xx__x__x_x____x_xx___)
        {
            if (_x_xx__x__x_x____x_xx___ == ____x_x_xxxxxxx__x__xx_x.Type)
            {
                return ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
                    .Where(link => link.ThoughtIdB == __xxx____xx__x_x_xx___ && (link.Meaning == __x_xx_xxxx_x____x__x__._x__xx____xx_x__xx_x || link.Meaning == __x_xx_xxxx_x____x__x__._xx_x_xxxx__xx__xx_xx_x))
                    .ToList();
            }
            else if (_x_xx__x__x_x____x_xx___ == ____x_x_xxxxxxx__x__xx_x.Tag)
            {
                return ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
                    .Where(link => link.ThoughtIdB == __xxx____xx__x_x_xx___ && (link.Meaning == __x_xx_xxxx_x____x__x__._x____xx_x____xxx || link.Meaning == __x_xx_xxxx_x____x__x__._x_xx_xx_xxx_x_xx_____xx))
                    .ToList();
            }

            // Any other value of the second argument ends here, and the message includes that
            // value formatted as text.
            throw new Exception(________x_x__x___xx_xxx("¼\u009E\u0092\u0086vhwoGM\u0010\\W+(iz", "") + string.Format("{0}", _x_xx__x__x_x____x_xx___));
        }
        /// <summary>
        /// SingleOrDefault returns null when no link joins the two ids and throws if more than one
        /// does. Use the list overload below when duplicates may exist.
        /// </summary>
        public _______x____xxxx___x___ __x___xx___x__xx_x_xx_x_(Guid ____xxx_xxx_xxxx__x___x, Guid __xx_xxx__x__xxxx_x_xx_x)
        {
            return ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
                .SingleOrDefault(link => link.ThoughtIdA == ____xxx_xxx_xxxx__x___x && link.ThoughtIdB == __xx_xxx__x__xxxx_x_xx_x);
        }
        /// <summary>
        /// Same A and B match as above, but returns every link, so duplicates or an empty list are
        /// allowed.
        /// </summary>
        public List<_______x____xxxx___x___> __xx__x_x_x____x_xx_x_xx(Guid ____x_xx___x_x__x_xx__xx, Guid __x_xxx_x__xx_____x_x__x)
        {
            return ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
                .Where(link => link.ThoughtIdA == ____x_xx___x_x__x_xx__xx && link.ThoughtIdB == __x_xxx_x__xx_____x_x__x)
                .ToList();
        }
        /// <summary>
        /// Returns all links with the given Meaning, whatever ids they join.
        /// </summary>
        public List<_______x____xxxx___x___> __xx_x__x_xxxxx_xx__(__x_xx_xxxx_x____x__x__ _x_______xx____xxx_x___x)
        {
            return ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
                .Where(link => link.Meaning == _x_______xx____xxx_x___x)
                .ToList();
        }
        /// <summary>
        /// Returns all links whose TypeId equals the given id.
        /// </summary>
        public List<_______x____xxxx___x___> __xx_xxx__xx_x_xx_____x_(Guid __xxx_xxx_x__xxx______xx)
        {
            return ___xx___xxxx_xx__xx_x_xx<_______x____xxxx___x___>()
                .Where(link => link.TypeId == __xxx_xxx_x__xxx______xx)
                .ToList();
        }
        #endregion
    }
}
