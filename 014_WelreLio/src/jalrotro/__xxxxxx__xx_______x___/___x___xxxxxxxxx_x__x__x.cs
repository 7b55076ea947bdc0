/*
 * Looks up entities through the generic query source _x__xxx__x_x_xxx_xx___x<T>() and reduces each
 * query to a single row or value. One method picks the shortest-named BrainNeuron matching a name
 * pattern, optionally leaving out forgotten neurons and datasets. The other two read modification
 * records: one rebuilds a source's name as of a given moment, and the other finds when an ExtraAId
 * was last modified. Each returns null when nothing matches.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using System.Linq.Expressions;
using WelreLio.δ.____________x___x.Enums;
using static global::WelreLio.BrainNeuron;
using WelreLio.jalrotro.__xxxxxx__xx_______x___;
using WelreLio.jalrotro.___x_xx_x___xxx_x__xxxx_;
using System.Data;
using WelreLio.jalrotro;

namespace WelreLio.jalrotro.__xxxxxx__xx_______x___
{
    public sealed partial class ___x___xxxxxxxxx_x__x__x : IDisposable
    {

        public global::WelreLio.BrainNeuron _x_x_____x__xxx_______xx(string namePrefix, bool includeForgotten, bool excludeDatasets)
        {
            // The four branches cover every combination of the two flags. A false includeForgotten
            // adds the ForgottenDateTime == null filter, and a true excludeDatasets adds the
            // ACType != Dataset filter. Each pattern is namePrefix followed by the string returned
            // from __xxx_x____x_x____x_xxxx. Ordering by name length returns the shortest match:
            // if "Cat" and "Catalog" both match, "Cat" wins. Ties of equal length are left to the
            // database's row order.
            if (includeForgotten && !excludeDatasets)
                return _x__xxx__x_x_xxx_xx___x<global::WelreLio.BrainNeuron>().Where(thought 
                    => EF.Functions.Like(thought.Name, $"{namePrefix}" + __xxx_x____x_x____x_xxxx("¿", ""))).OrderBy(thought => thought.Name.Length).FirstOrDefault();
            if (includeForgotten & excludeDatasets)
                return _x__xxx__x_x_xxx_xx___x<global::WelreLio.BrainNeuron>().Where(thought 
                    => EF.Functions.Like(thought.Name, $"{namePrefix}" + __xxx_x____x_x____x_xxxx("Ù", "")) && thought.ACType != (int)___x_xx_x___xxx_x__xxxx_._xxx_____x___x_______x___x_____._xxx_x_____x___x__x___x.Dataset).OrderBy(thought 
                    => thought.Name.Length).FirstOrDefault();
            if (!includeForgotten && !excludeDatasets)
                return _x__xxx__x_x_xxx_xx___x<global::WelreLio.BrainNeuron>().Where(thought 
                    => EF.Functions.Like(thought.Name, $"{namePrefix}" + __xxx_x____x_x____x_xxxx("7", "")) && thought.ForgottenDateTime == null).OrderBy(thought => thought.Name.Length).FirstOrDefault();
            if (!includeForgotten & excludeDatasets)
                return _x__xxx__x_x_xxx_xx___x<global::WelreLio.BrainNeuron>().Where(thought 
                    => EF.Functions.Like(thought.Name, $"{namePrefix}" + __xxx_x____x_x____x_xxxx("\u0002", "VPÀ¿ÞÂ")) && thought.ForgottenDateTime == null 
                    && thought.ACType != (int)___x_xx_x___xxx_x__xxxx_._xxx_____x___x_______x___x_____._xxx_x_____x___x__x___x.Dataset).OrderBy(thought 
                    => thought.Name.Length).FirstOrDefault();
            throw new Exception(__xxx_x____x_x____x_xxxx("þÖ§®\u00AD´°Ã\u008F\u0083\u008Aou", "3½îÒ3gÄà\u0013"));
        }

        public string _x_xx__xx_x__x__x_x_x__(Guid sourceId, DateTime asOf)
        {

            // Only creations, renames and deletions change a name, so every other modification
            // type is ignored when looking for the latest relevant record.
            HashSet<__x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x>
                nameModTypes = new()
            {

                    __x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.Created
                ,
                    __x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.ChangedName
                ,
                    __x_x_____xx_xxx_x_x__x.__xxx___xxxx_x______x_x.Deleted

            };

            // Takes the newest such record for sourceId, counting records created exactly at asOf.
            var s = _x__xxx__x_x_xxx_xx___x<
                __x_x_____xx_xxx_x_x__x 
                >().Where(modification => 
                        modification.SourceId == sourceId 
                        && modification.CreationDateTime <= asOf 
                        && nameModTypes.Contains(modification.ModType))
                .OrderByDescending(modification => modification.CreationDateTime).FirstOrDefault();

            // A record whose NewValue is null yields its OldValue, so NewValue null with OldValue
            // "B" returns "B". Otherwise NewValue is returned, and when no record exists the
            // result is null.
            return s?.NewValue == null && s != null
                ? s.OldValue
                : s?.NewValue;

        }

        /// <summary>
        /// Has no date cutoff: it returns the CreationDateTime of the newest modification for
        /// extraAId, or null when there is none.
        /// </summary>
        public DateTime? _x__xx___xx_____x_x_xx_(Guid extraAId)
        {

            var s = _x__xxx__x_x_xxx_xx___x<
                __x_x_____xx_xxx_x_x__x
                >().Where(modification
                    => modification.ExtraAId == extraAId).OrderByDescending(modification 
                            => modification.CreationDateTime)
                .FirstOrDefault();

            return s == null
                ? null
                : s.CreationDateTime;

        }

    }

}
