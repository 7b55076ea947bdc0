/*
 * Read-only queries for one part of a disposable storage class: each method starts from the
 * generic accessor _xx___xxx_x_xxx_x_xx_xx<T>() and filters, counts, sums or looks up rows by id,
 * source id, type or name. The methods share no state of their own and can be called in any order.
 * Only ___x_x_______x____x_xxxx also reads pending entity states through _____x____x_xxx_xx__x_x.
 * It uses them to merge not-yet-saved additions, edits and deletions into the stored result.
 */
namespace WelreLio._x_xxx__xx_xxx___.CoreStorage
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.EntityFrameworkCore;
    using WelreLio._x_xxx__xx_xxx___._xxx_x_x_xxx_xxxxxxxx_x_;

    public sealed partial class ______x___xx_xxx_xxxx : IDisposable
    {
        /// <summary>
        /// Picks, among rows not forgotten and of Normal kind, the one with the latest
        /// ModificationDateTime. Returns null when no row qualifies.
        /// </summary>
        public ___xxxxx_x_xx___xx__xx_ ___x_xx__x_xxxxxx_____xx()
        {
            return _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Where(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.ForgottenDateTime == null && _x___xxxx_xxxxx___xx__x_.Kind == __x_xx_____x___xx_x____x.Normal).OrderByDescending(_xxx_x__x_x_x____xx____x => _xxx_x__x_x_x____xx____x.ModificationDateTime).FirstOrDefault();
        }

        /// <summary>
        /// Both conditions must hold. A row with the right Kind but another Meaning is not counted.
        /// </summary>
        public int _x_xx___xxxxxxxxxx__xxx_()
        {
            return _xx___xxx_x_xxx_x_xx_xx<___xxx__xx_x_x_x_xxxx_x>().Count(__xx___xx___x_xxxxx => __xx___xx___x_xxxxx.Kind == __xx_x_xx___xx___x._x_x_xx_xx_x_______xxxx_ && __xx___xx___x_xxxxx.Meaning == _xxx__xxx__x_____x__xx__._xx_x_____x__x_xxx__x__);
        }

        /// <summary>
        /// Uses the same filter as the method above but counts instead of picking one. Together
        /// they give a consistent total and newest item.
        /// </summary>
        public int _____xx_x_____x____x_x_x()
        {
            return _xx___xxx_x_xxx_x_xx_xx<___xxxxx_x_xx___xx__xx_>().Count(_x___xxxx_xxxxx___xx__x_ => _x___xxxx_xxxxx___xx__x_.ForgottenDateTime == null && _x___xxxx_xxxxx___xx__x_.Kind == __x_xx_____x___xx_x____x.Normal);
        }

        public int __xx____x_xxxxxx__xx_()
        {
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Count();
        }

        /// <summary>
        /// Counts rows whose Type is in the given set. An empty set yields zero.
        /// </summary>
        public int __xx____x_xxxxxx__xx_(HashSet<__x_xx_xxxx___x_x_____x_> __x___xxx__x__xx_xxx_xx_)
        {
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Count(__xxxxxx___x_xxxx_x___xx => __x___xxx__x__xx_xxx_xx_.Contains(__xxxxxx___x_xxxx_x___xx.Type));
        }

        public int _xx___xxx_x___xxx_xxx_xx()
        {
            // The name to match is computed once, outside the predicate, from MarkdownText.
            var _x_x_xx_xx_x___x_x___xxx = __x_xxxxx_xx_xxx____xxx_.___x___xx_x_x__x_xx_x_x._xxxx__x_xxxxx_x_____xx(__xxx_____xxx_xxx_x_x___.MarkdownText);
            // && binds tighter than ||. Rows of the first type count whatever their name, while
            // rows of the second type count only when Name equals the computed value.
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Count(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.Type == __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx || __xxxxxx___x_xxxx_x___xx.Type == __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx && __xxxxxx___x_xxxx_x___xx.Name == _x_x_xx_xx_x___x_x___xxx);
        }

        public long _xxxx_xxxx_xx_x_x__x_xx()
        {
            // Adds the DataLength of rows of either of two types into a long. When no row matches,
            // the sum is zero.
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.Type == __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx || __xxxxxx___x_xxxx_x___xx.Type == __x_xx_xxxx___x_x_____x_.__xxxx__xx__xxxx__xx).Sum(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.DataLength);
        }

        public long ____x_x_xxx_xx_x__xxx___()
        {
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.Type == __x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x).Sum(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.DataLength);
        }

        public List<Guid> _xx___x____xx___x_x_xx_<T>(__xxx_x_xxx____x_xx__x_x._xx_xx__xx__x_xxxxxxxxx_ _xxx_xx_x_x__x_x_xxx___) where T : _xxx_x_x_xxx_xxxxxxxx_x_.__xxx_xx________xx_x__xx, new()
        {
            // Turns the parameter's ids into a set of nullable Guids so they can be compared
            // directly with the nullable SyncReceivedId and SyncSentId.
            var _xxxx__x______x_xxx_x = _xxx_xx_x_x__x_x_xxx___._xxx_______x_x__xx__xxxx.Select(item_xxxx_x_xxxx_____x_xxx => (Guid?)item_xxxx_x_xxxx_____x_xxx).ToHashSet();
            // A row is kept only if it was modified strictly after WindowOpenDateTime, so a row
            // stamped exactly at that time is skipped. It must also have neither sync id in the
            // set, or have both sync ids null. Example: SyncSentId in the set excludes the row
            // even when SyncReceivedId is not.
            return _xx___xxx_x_xxx_x_xx_xx<T>().Where(___xxxxx___x__x_x__x_xxx => ___xxxxx___x__x_x__x_xxx.ModificationDateTime > _xxx_xx_x_x__x_x_xxx___.WindowOpenDateTime && (_xxxx__x______x_xxx_x.Contains(___xxxxx___x__x_x__x_xxx.SyncReceivedId) == false && _xxxx__x______x_xxx_x.Contains(___xxxxx___x__x_x__x_xxx.SyncSentId) == false || ___xxxxx___x__x_x__x_xxx.SyncReceivedId == null && ___xxxxx___x__x_x__x_xxx.SyncSentId == null)).Select(___xxxxx___x__x_x__x_xxx => ___xxxxx___x__x_x__x_xxx.Id).ToList();
        }

        public _x___x___x_xxxx__xxxx__ __x____xxx____xxx___xx__(Guid _xx_x_xxxxx_xxxxxxxxxx__)
        {
            // Returns the first row of that single type for the source, or null when none exists.
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == _xx_x_xxxxx_xxxxxxxxxx__ && __xxxxxx___x_xxxx_x___xx.Type == __x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x).FirstOrDefault();
        }

        public List<_x___x___x_xxxx__xxxx__> __x_x_xx_x_xxxxxxx_x_x_(Guid ______xxx____xx_x_x_xx)
        {
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == ______xxx____xx_x_x_xx).ToList();
        }

        /// <summary>
        /// Looks up by primary Id and yields null when absent.
        /// </summary>
        public _x___x___x_xxxx__xxxx__ __x_xxxx__xx_____xxxx_(Guid _______x___xx__xxxxxx)
        {
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.Id == _______x___xx__xxxxxx).FirstOrDefault();
        }

        public List<_x___x___x_xxxx__xxxx__> _x_x___xx__x__x_xx____x_(Guid _xxx_xx_x__xx_____x_xx_x)
        {
            // The twelve types this lookup accepts for the given source; rows of any other type
            // are ignored.
            var ___x_xxx_xx_x__xxx___x = new HashSet<__x_xx_xxxx___x_x_____x_>()
            {
             __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx,
            __x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x,
            __x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x,
            __x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x,
             __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx,
            __x_xx_xxxx___x_x_____x_.__x_xxx_x_____xxx_x__,
            __x_xx_xxxx___x_x_____x_._x_x_x__xxxx__xxxxxxx_x,
            __x_xx_xxxx___x_x_____x_._xxx_xx__xxxx___xxx___x,
            __x_xx_xxxx___x_x_____x_._______x___x____x_x__x__,
            __x_xx_xxxx___x_x_____x_.__xxx_xxxx_xx__x__xx_xxx,
            __x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_,
            __x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx,
            };
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == _xxx_xx_x__xx_____x_xx_x && ___x_xxx_xx_x__xxx___x.Contains(__xxxxxx___x_xxxx_x___xx.Type)).ToList();
        }

        public List<_x___x___x_xxxx__xxxx__> ___x_x_______x____x_xxxx(Guid ____xxx_x__xxx_x_x_xxx_)
        {
            // Gathers pending Added or Modified entities, which will overlay the stored rows
            // below.
            var s = _____x____x_xxx_xx__x_x.__xxx_xxx_xxxxx__x_xx_x_<_x___x___x_xxxx__xxxx__>(new[] { EntityState.Added, EntityState.Modified });
            // Gathers entities marked Deleted, so they can be removed from the merged result.
            var t = _____x____x_xxx_xx__x_x.__xxx_xxx_xxxxx__x_xx_x_<_x___x___x_xxxx__xxxx__>(new[] { EntityState.Deleted });

            // Eight accepted types; this set is narrower than the twelve-type set used in
            // _x_x___xx__x__x_xx____x_.
            var _x__xx_x__x_xx_x_xxx_x_ = new HashSet<__x_xx_xxxx___x_x_____x_>()
            {
             __x_xx_xxxx___x_x_____x_.___xx_xxxxx_x________xxx,
            __x_xx_xxxx___x_x_____x_._xxx_____xx_xx____x_x,
            __x_xx_xxxx___x_x_____x_.___xxxx__x_x___x_x_x___x,
            __x_xx_xxxx___x_x_____x_._x___x__x_____xx___xxx_x,
            __x_xx_xxxx___x_x_____x_._xxx_xx__xxxx___xxx___x,
             __x_xx_xxxx___x_x_____x_._x__x_x_xxx____x_x___xxx,
            __x_xx_xxxx___x_x_____x_._____xx_xx__x____x___x_,
            __x_xx_xxxx___x_x_____x_.____x_xxxx_xx_x_x__x_xxx,
            };

            // Keys the stored rows by Id. ToDictionary throws if two rows share an Id.
            var as_ = _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == ____xxx_x__xxx_x_x_xxx_ && _x__xx_x__x_xx_x_xxx_x_.Contains(__xxxxxx___x_xxxx_x___xx.Type)).ToDictionary(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.Id);

            // The indexer replaces a stored row with its pending version or adds a new one.
            // Example: stored {A, B}, modified B', added C gives {A, B', C}.
            foreach (var if_ in s.Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == ____xxx_x__xxx_x_x_xxx_ && _x__xx_x__x_xx_x_xxx_x_.Contains(__xxxxxx___x_xxxx_x___xx.Type)))
                as_[if_.Id] = if_;

            // Removal runs after the overlay, so a deleted entity is dropped even if it was also
            // added or modified. Continuing the example, deleting A leaves {B', C}.
            foreach (var in_ in t.Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == ____xxx_x__xxx_x_x_xxx_ && _x__xx_x__x_xx_x_xxx_x_.Contains(__xxxxxx___x_xxxx_x___xx.Type)))
                as_.Remove(in_.Id);

            return as_.Values.ToList();
        }

        /// <summary>
        /// Overload that filters by source and exact Name instead of by type. The comparison is
        /// plain equality, with no trimming or case folding here.
        /// </summary>
        public List<_x___x___x_xxxx__xxxx__> _x_x___xx__x__x_xx____x_(Guid _xxx_xx_x__xx_____x_xx_x, string __xx_x_x_x__xx__x___xx_x)
        {
            return _xx___xxx_x_xxx_x_xx_xx<_x___x___x_xxxx__xxxx__>().Where(__xxxxxx___x_xxxx_x___xx => __xxxxxx___x_xxxx_x___xx.SourceId == _xxx_xx_x__xx_____x_xx_x && __xxxxxx___x_xxxx_x___xx.Name == __xx_x_x_x__xx__x___xx_x).ToList();
        }
    }
}
