/*
 * Read-only LINQ queries over the generic source __x____x__xxxxxxx_xxx_x<T>(), covering
 * __x_x_x_x____x_x_____ entries, _xx_xxxx_x___x__x_x_xx__ items and ThoughtLink rows. Each public
 * method narrows that source by id, kind or an inclusive date range. It then materializes the
 * result before returning, either as a List or as a HashSet of item ids. The four id-set methods
 * each pick candidate items in their own way. All four then pass the candidates through one shared
 * private filter that applies a _xx_____xxxx_xxxx__x_xxx option.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WelreLio._____x__x__x__xxx_______.__xxxx___x_xx___x_xx_xx_;

namespace WelreLio._____x__x__x__xxx_______._x__xxx_x_x_____x___xx_
{
    public sealed partial class __xx___x_xxx__x__x_x__ : IDisposable
    {
        /// <summary>
        /// Returns entries whose ModificationDateTime lies in the closed range from the first date
        /// to the second, newest first. An entry modified exactly at either bound is included. If
        /// the first date is later than the second, no entry can match and the list is empty.
        /// </summary>
        public List<__x_x_x_x____x_x_____> ___x_______xxxxxx_x____(DateTime __xxx_x_xxx___xx_____xxx, DateTime _x_xxx__xx___x_x_x_xxxx, int _x_xxxxx______xx_xxx__x_)
        {
            List<__x_x_x_x____x_x_____> _x__xxx__xx___xx___xx_;

            var _xxx_xxxx_xx_xxx_x_xxx_ =

                from __xxxxx_xxxxxx___x____ in __x____x__xxxxxxx_xxx_x<__x_x_x_x____x_x_____>()
                where __xxxxx_xxxxxx___x____.ModificationDateTime >= __xxx_x_xxx___xx_____xxx
                    && __xxxxx_xxxxxx___x____.ModificationDateTime <= _x_xxx__xx___x_x_x_xxxx
                orderby __xxxxx_xxxxxx___x____.ModificationDateTime descending
                select __xxxxx_xxxxxx___x____;

            // Only -1 means no limit. Take runs after the descending sort, so a count of 20 keeps
            // the 20 most recently modified entries.
            if (_x_xxxxx______xx_xxx__x_ != -1)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx_xxxx_xx_xxx_x_xxx_.Take(_x_xxxxx______xx_xxx__x_);

            // ToList runs the composed query here, so the caller gets a finished list rather than
            // a deferred query.
            _x__xxx__xx___xx___xx_ = _xxx_xxxx_xx_xxx_x_xxx_.ToList();

            return _x__xxx__xx___xx___xx_;
        }

        /// <summary>
        /// When the flag is false, the Guid is matched against SourceId alone. When it is true, it
        /// is matched against SourceId, ExtraAId or ExtraBId. An entry matching on several of these
        /// fields still appears once, because the filter is a single Where over the entries.
        /// </summary>
        public List<__x_x_x_x____x_x_____> _xx_xxx_xx__xxx__x_xx__x(Guid __xxx_xx__xxxxx__x_x____, int _x____x__x__xx_xx____, bool __xx_x___xx_x__xx_xxx_x_)
        {
            List<__x_x_x_x____x_x_____> _x__xxx__xx___xx___xx_;

            IQueryable<__x_x_x_x____x_x_____> _xxx_xxxx_xx_xxx_x_xxx_;
            var _xxx_xxxx_xx_xxx_x_xxx__xx__ = __x____x__xxxxxxx_xxx_x<__x_x_x_x____x_x_____>();

            if (__xx_x___xx_x__xx_xxx_x_)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx_xxxx_xx_xxx_x_xxx__xx__.Where(_x_xx__x_xxxxx___x_xx___ => _x_xx__x_xxxxx___x_xx___.SourceId == __xxx_xx__xxxxx__x_x____ || _x_xx__x_xxxxx___x_xx___.ExtraAId == __xxx_xx__xxxxx__x_x____ || _x_xx__x_xxxxx___x_xx___.ExtraBId == __xxx_xx__xxxxx__x_x____);
            else
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx_xxxx_xx_xxx_x_xxx__xx__.Where(_x_xx__x_xxxxx___x_xx___ => _x_xx__x_xxxxx___x_xx___.SourceId == __xxx_xx__xxxxx__x_x____);

            // Sorting comes after the id filter and before the limit, so a limit returns the most
            // recently created matches.
            _xxx_xxxx_xx_xxx_x_xxx_ =
                from __xxxxx_xxxxxx___x____ in _xxx_xxxx_xx_xxx_x_xxx_
                orderby __xxxxx_xxxxxx___x____.CreationDateTime descending
                select __xxxxx_xxxxxx___x____;

            // As above, -1 disables the limit.
            if (_x____x__x__xx_xx____ != -1)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx_xxxx_xx_xxx_x_xxx_.Take(_x____x__x__xx_xx____);

            _x__xxx__xx___xx___xx_ = _xxx_xxxx_xx_xxx_x_xxx_.ToList();

            return _x__xxx__xx___xx___xx_;
        }

        /// <summary>
        /// Narrows an item query by the option. OnlyNotForgotten keeps items with no
        /// ForgottenDateTime, and OnlyForgotten keeps those with one. Types and Tags keep items of
        /// the matching kind, and any other value returns the query unchanged. The helper only
        /// composes the query, so nothing runs until the caller enumerates it.
        /// </summary>
        private IQueryable<_xx_xxxx_x___x__x_x_xx__> _x__xx__x___xx___x______(IQueryable<_xx_xxxx_x___x__x_x_xx__> _xxx__xx___x_xxx_xxx___x, _xx_____xxxx_xxxx__x_xxx _xx_x__x__xx_x___xxx_)
        {
            IQueryable<_xx_xxxx_x___x__x_x_xx__> _xxx_xxxx_xx_xxx_x_xxx_;

            if (_xx_x__x__xx_x___xxx_ == _xx_____xxxx_xxxx__x_xxx.OnlyNotForgotten)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx__xx___x_xxx_xxx___x.Where(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.ForgottenDateTime == null);
            else if (_xx_x__x__xx_x___xxx_ == _xx_____xxxx_xxxx__x_xxx.OnlyForgotten)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx__xx___x_xxx_xxx___x.Where(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.ForgottenDateTime != null);
            else if (_xx_x__x__xx_x___xxx_ == _xx_____xxxx_xxxx__x_xxx.Types)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx__xx___x_xxx_xxx___x.Where(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Kind == __xxx_xx_x______x____x__.Type);
            else if (_xx_x__x__xx_x___xxx_ == _xx_____xxxx_xxxx__x_xxx.Tags)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx__xx___x_xxx_xxx___x.Where(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Kind == __xxx_xx_x______x____x__.Tag);
            else
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx__xx___x_xxx_xxx___x;

            return _xxx_xxxx_xx_xxx_x_xxx_;
        }

        public List<_xx_xxxx_x___x__x_x_xx__> _x__xx_xx_x____xx__xx___(IEnumerable<Guid> ___xxxx_x____xxx____xxx_, bool _x__xx_____xxxxx___xx_xx)
        {
            List<_xx_xxxx_x___x__x_x_xx__> _x__xxx__xx___xx___xx_;

            // Duplicate ids are removed and the result is copied to an array for the Contains test
            // below. Repeated ids in the input never repeat an item in the result.
            var _xx_xxxxxx_xxxx_x_x__x__ = ___xxxx_x____xxx____xxx_.Distinct().ToArray();


            var _xxx_xxxx_xx_xxx_x_xxx_ = __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>().Where(__xxxxx_xxxxxx___x____ => _xx_xxxxxx_xxxx_x_x__x__.Contains(__xxxxx_xxxxxx___x____.Id));

            // When the flag is false, forgotten items are dropped inside the query itself.
            if (!_x__xx_____xxxxx___xx_xx)
                _xxx_xxxx_xx_xxx_x_xxx_ = _xxx_xxxx_xx_xxx_x_xxx_.Where(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.ForgottenDateTime == null);

            // ToList ends the query first, so the check for Normal, Tag and Type kinds runs in
            // memory over the loaded items. Items of any other kind are fetched but left out of
            // the result.
            _x__xxx__xx___xx___xx_ =
                _xxx_xxxx_xx_xxx_x_xxx_.ToList().
                Where(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Kind == __xxx_xx_x______x____x__.Normal || __xxxxx_xxxxxx___x____.Kind == __xxx_xx_x______x____x__.Tag || __xxxxx_xxxxxx___x____.Kind == __xxx_xx_x______x____x__.Type).
                ToList();

            return _x__xxx__xx___xx___xx_;
        }

        public List<_xx_xxxx_x___x__x_x_xx__> _x__x__x_xxx_xx_x___x_x(__xxx_xx_x______x____x__ ___x_x__x___xxxx__xx_xxx)
        {
            List<_xx_xxxx_x___x__x_x_xx__> _x__xxx__xx___xx___xx_;

            // Returns every item of the given kind, with no date, forgotten or limit filter.
            _x__xxx__xx___xx___xx_ =
                (from __xxxxx_xxxxxx___x____ in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>()
                where __xxxxx_xxxxxx___x____.Kind == ___x_x__x___xxxx__xx_xxx
                select __xxxxx_xxxxxx___x____).ToList();

            return _x__xxx__xx___xx___xx_;
        }

        // Links
        public List<ThoughtLink> __x_x_x_xxxxx_x_xxxx_xx_(Guid __x_x__x_x_xx__xxxx_x_x_)
        {
            // Collects links in which the given id is at either end, A or B.
            List<ThoughtLink> _x__xxx__xx___xx___xx_;

            _x__xxx__xx___xx___xx_ =
                (from ___xxx_xx_x_x__x_____ in __x____x__xxxxxxx_xxx_x<ThoughtLink>()
                where (___xxx_xx_x_x__x_____.ThoughtIdA == __x_x__x_x_xx__xxxx_x_x_ || ___xxx_xx_x_x__x_____.ThoughtIdB == __x_x__x_x_xx__xxxx_x_x_)
                select ___xxx_xx_x_x__x_____).ToList();

            return _x__xxx__xx___xx___xx_;
        }

        /// <summary>
        /// Unlike the lookup above, only the A end is tested against the set. Only links whose
        /// Relation equals ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_ are kept.
        /// </summary>
        public List<ThoughtLink> _xxxxxxx_xxx__x_x__x__x_(HashSet<Guid> _x_x__xxxxxxxx_xxxxxxx)
        {
            List<ThoughtLink> _x__xxx__xx___xx___xx_;

            _x__xxx__xx___xx___xx_ =
                (from ___xxx_xx_x_x__x_____ in __x____x__xxxxxxx_xxx_x<ThoughtLink>()
                where _x_x__xxxxxxxx_xxxxxxx.Contains(___xxx_xx_x_x__x_____.ThoughtIdA)
                    && ___xxx_xx_x_x__x_____.Relation == ___x_xxxxxx__x_x_x_x__._xx___x_xx_xxxxxx__xx_
                select ___xxx_xx_x_x__x_____).ToList();

            return _x__xxx__xx___xx___xx_;
        }

        /// <summary>
        /// Selects items created within the inclusive range, leaves out kind System, and then
        /// narrows the rest by the option.
        /// </summary>
        public HashSet<Guid> __xxx_x_x___x_x_x__(DateTime _xx__x__xxx_xx______x__x, DateTime __x__x___xx__x___x_xx___, _xx_____xxxx_xxxx__x_xxx __x___x_x_x__x____x___x)
        {
            IQueryable<_xx_xxxx_x___x__x_x_xx__> _xxx_xxxx_xx_xxx_x_xxx_;

            _xxx_xxxx_xx_xxx_x_xxx_ = (
                from __xxxxx_xxxxxx___x____ in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>()
                where __xxxxx_xxxxxx___x____.CreationDateTime >= _xx__x__xxx_xx______x__x
                    && __xxxxx_xxxxxx___x____.CreationDateTime <= __x__x___xx__x___x_xx___
                    && __xxxxx_xxxxxx___x____.Kind != __xxx_xx_x______x____x__.System
                select __xxxxx_xxxxxx___x____);

            // The option filter is added to the still-unrun query, so the date, kind and option
            // tests are all evaluated together when the ids are read below.
            _xxx_xxxx_xx_xxx_x_xxx_ = _x__xx__x___xx___x______(_xxx_xxxx_xx_xxx_x_xxx_, __x___x_x_x__x____x___x);

            // Projecting to Id and loading into a HashSet gives each id once and drops any
            // ordering.
            return new HashSet<Guid>(_xxx_xxxx_xx_xxx_x_xxx_.Select(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Id));
        }

        /// <summary>
        /// Same as the method above, but the range is tested against ModificationDateTime instead
        /// of CreationDateTime.
        /// </summary>
        public HashSet<Guid> _x____xxx___x__x_xxx_x(DateTime ______xxxx__x______xxx_x, DateTime __xxxxxx_xx__xx_x_xxxx_x, _xx_____xxxx_xxxx__x_xxx _xx_xxx___x_xxxx_xx_xxx)
        {
            IQueryable<_xx_xxxx_x___x__x_x_xx__> _xxx_xxxx_xx_xxx_x_xxx_;

            _xxx_xxxx_xx_xxx_x_xxx_ = (
                from __xxxxx_xxxxxx___x____ in __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>()
                where __xxxxx_xxxxxx___x____.ModificationDateTime >= ______xxxx__x______xxx_x
                    && __xxxxx_xxxxxx___x____.ModificationDateTime <= __xxxxxx_xx__xx_x_xxxx_x
                    && __xxxxx_xxxxxx___x____.Kind != __xxx_xx_x______x____x__.System
                select __xxxxx_xxxxxx___x____);

            _xxx_xxxx_xx_xxx_x_xxx_ = _x__xx__x___xx___x______(_xxx_xxxx_xx_xxx_x_xxx_, _xx_xxx___x_xxxx_xx_xxx);

            return new HashSet<Guid>(_xxx_xxxx_xx_xxx_x_xxx_.Select(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Id));
        }

        /// <summary>
        /// Picks items through entries. An entry counts when it was created within the inclusive
        /// range and its ExtraAType equals _xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x; its
        /// ExtraAId then names the item. No System-kind test is made here.
        /// </summary>
        public HashSet<Guid> _x_x__x__x___x_x_xxxxx_x(DateTime _x_xx_xx_xx_xxxx_x_x_xx, DateTime ___xxxx_x_x_xx_x_xx_xx, _xx_____xxxx_xxxx__x_xxx ____x_x__x_xxx_x____xx_)
        {
            var _xx_xx_xx_x___x_x_xxxxxx = (
                from ___xxx_xx_x_x__x_____ in __x____x__xxxxxxx_xxx_x<__x_x_x_x____x_x_____>()
                where ___xxx_xx_x_x__x_____.CreationDateTime >= _x_xx_xx_xx_xxxx_x_x_xx
                    && ___xxx_xx_x_x__x_____.CreationDateTime <= ___xxxx_x_x_xx_x_xx_xx
                    && ___xxx_xx_x_x__x_____.ExtraAType == _xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x
                select ___xxx_xx_x_x__x_____.ExtraAId);


            // The id query is used inside Contains without being run first, so both steps are
            // composed into one query.
            var _xxx_xxxx_xx_xxx_x_xxx_ = __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>().Where(__xxxxx_xxxxxx___x____ => _xx_xx_xx_x___x_x_xxxxxx.Contains(__xxxxx_xxxxxx___x____.Id));

            _xxx_xxxx_xx_xxx_x_xxx_ = _x__xx__x___xx___x______(_xxx_xxxx_xx_xxx_x_xxx_, ____x_x__x_xxx_x____xx_);

            return new HashSet<Guid>(_xxx_xxxx_xx_xxx_x_xxx_.Select(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Id));
        }

        /// <summary>
        /// Follows the same pattern using the records that _xxx__x_xxx__x___xx_x__x returns for the
        /// date range. A record's SourceId names the item when its SourceType equals the nested
        /// _x__xxx_x____x__xx_____x value.
        /// </summary>
        public HashSet<Guid> _x__x_x_x_xxxx_xx___x_xx(DateTime _x__x_xx_xxxx__xxxxx_xx_, DateTime __xx___x_xxx__x__x_x, _xx_____xxxx_xxxx__x_xxx _x_xxx__x____xx__x_x_xx)
        {
            List<_x______xx_____x_x___x_x> b;

            b = _xxx__x_xxx__x___xx_x__x(_x__x_xx_xxxx__xxxxx_xx_, __xx___x_xxx__x__x_x);

            // Null SourceIds are skipped before the cast to Guid, which would otherwise throw.
            // Distinct and ToArray run in memory on the list b.
            var _xx_xx_x_x_xxx_x____x__ = (
                from _xxx_xxxxx_xxxx__xxxx__x in b
                where _xxx_xxxxx_xxxx__xxxx__x.SourceId != null && _xxx_xxxxx_xxxx__xxxx__x.SourceType == _x______xx_____x_x___x_x._xx_xx___x__x__xxxxx__xx._x__xxx_x____x__xx_____x
                select (Guid)_xxx_xxxxx_xxxx__xxxx__x.SourceId).Distinct().ToArray();


            var _xxx_xxxx_xx_xxx_x_xxx_ = __x____x__xxxxxxx_xxx_x<_xx_xxxx_x___x__x_x_xx__>().Where(__xxxxx_xxxxxx___x____ => _xx_xx_x_x_xxx_x____x__.Contains(__xxxxx_xxxxxx___x____.Id));

            // As in the other id-set methods, the option filter is applied last.
            _xxx_xxxx_xx_xxx_x_xxx_ = _x__xx__x___xx___x______(_xxx_xxxx_xx_xxx_x_xxx_, _x_xxx__x____xx__x_x_xx);

            return new HashSet<Guid>(_xxx_xxxx_xx_xxx_x_xxx_.Select(__xxxxx_xxxxxx___x____ => __xxxxx_xxxxxx___x____.Id));
        }
    }
}
