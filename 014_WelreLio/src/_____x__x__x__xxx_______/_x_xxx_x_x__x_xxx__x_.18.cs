/*
 * Public methods here each check a flag on the passed info object, open a connection in a using
 * block and wrap a value read from it in a result object; if the flag is false they return a
 * ServiceResult value without connecting. One method derives a clamped count by combining three
 * connection queries. The private helpers turn an entity change into a modification record. They
 * keep the last recorded modification in an instance field, so consecutive ChangedNote edits to
 * the same entity within five minutes update one record instead of adding new ones. The last
 * method loads a record by id, and any exception is logged and returned as a failure result.
 */
using System;
using System.Collections.Generic;

namespace WelreLio._____x__x__x__xxx_______
{
    public partial class _x_xxx_x_x__x_xxx__x_
    {
        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> _x_xx_x___x__xxx_x_xxx(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            // When the flag is false the method returns before a connection is opened, so nothing
            // is queried. The other public methods here use the same guard.
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>>.__xxx_xxx___x______xx_();

            // The using block disposes the connection when the block exits, including through the
            // return inside it. The next four methods and the two long-valued methods below follow
            // the same open, read, wrap pattern.
            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>.__xxxxxxx____xx___x____x(connection._x__x__x_x__xxxx_xxxxx());
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> _xxx_xxxxx_xxxxxxx_(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>>.__xxx_xxx___x______xx_();

            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>.__xxxxxxx____xx___x____x(connection._x_xx__x_x_x__x_xxx__xx());
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> ___x_xxx___xx_x_x_x___x(__x___x_x__x_x_xx_x_x_ brainInfo, HashSet<__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___> kinds)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>>.__xxx_xxx___x______xx_();

            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                // The caller's set is passed through as given, so which kinds are counted is
                // decided entirely by the caller.
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>.__xxxxxxx____xx___x____x(connection._xxx_x_x_x___xx___x__x__(kinds));
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> _xxxx_xx_xxxx_x___xxx(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>>.__xxx_xxx___x______xx_();

            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>.__xxxxxxx____xx___x____x(connection._xxxxx__x__x__x_x_xxxx__());
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int> _x_xxx_x_xx_____xxxxx__x(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>>.__xxx_xxx___x______xx_();

            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                // The same set is reused for both kind queries, so it must be cleared before the
                // second kind is added. Otherwise the second query would count both kinds.
                HashSet<__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___> kinds = new HashSet<__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___>();
                kinds.Add(__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___.___x_x_xxxx__xx_x____);
                int firstKindCount = connection._xxx_x_x_x___xx___x__x__(kinds);
                // The total query takes no kind set, so reading it while the set still holds the
                // first kind does not affect it.
                int totalCount = connection._xxxxx__x__x__x_x_xxxx__();
                kinds.Clear();
                kinds.Add(__xxxx___x_xx___x_xx_xx_._xxxx_x_x__xxx___xx___._x_x____xx_xx_x__x______);
                int secondKindCount = connection._xxx_x_x_x___xx___x__x__(kinds);
                // Worked example: first kind 10, total 30, second kind 25 gives other 5 and a
                // result of 5. With a first kind of 3 and other 5 the difference is -2, which
                // Math.Max clamps to 0, so the result is never negative.
                int otherCount = totalCount - secondKindCount;
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<int>.__xxxxxxx____xx___x____x(Math.Max(0, firstKindCount - otherCount));
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long> _____xx__x_x___xx_xx(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long>>.__xxx_xxx___x______xx_();

            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long>.__xxxxxxx____xx___x____x(connection._x__xx_x_x___xxx____());
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long> _x__xx___x_x__x_xx____x_(__x___x_x__x_x_xx_x_x_ brainInfo)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long>>.__xxx_xxx___x______xx_();

            using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
            {
                return _xxxxxxxxxxx__x__x_x_x_._xx_xxxx_x_x_x_x_x_x<long>.__xxxxxxx____xx___x____x(connection.___xx__xxx_x___x_xx____x());
            }
        }

        public _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx _xxxxxx_xx_x____xxxxxx_x(_xx_xx_xxxxxx_x_x_x_x_x brain)
        {
            // This guard reads a flag from the brain's own settings member rather than from an
            // info object.
            if (!brain._xx_xx___x_x_x_x_x___x_x._xx___x______xxx_x_xx__x) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx>.__xxx_xxx___x______xx_();
            // A record stamped with a fresh Guid, a settings value and the current UTC time is
            // added only when this store check returns true. Either way the method returns the
            // same result built with null.
            if (brain._xx_____x___xx__xx_x_x__.__xxxx__xxxxxx___xx_())
            {
                brain._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<__xxxx___x_xx___x_xx_xx_.___x___xxxx_x_xxx_xx____>(__xxxx___x_xx___x_xx_xx_.___x___xxxx_x_xxx_xx____._xxxxxxx____xx__xxxx_xxx(Guid.NewGuid(), brain._xx_xx___x_x_x_x_x___x_x.__xx_xxx__xx_xxx__xxx_, DateTime.UtcNow));
            }
            return _xxxxxxxxxxx__x__x_x_x_.___xxx_xxxxx_x__xx__x_xx._xx_______xx__x__x______(null);
        }

        private string _xx____x__xx__x___x____x(_x__xx________xx___x___x._xx__xxx__x_x______x_? value)
        {
            // A missing value becomes the empty string, so callers always get a non-null string
            // for the old or new value.
            if (!value.HasValue) return "";
            return value.Value.__x___xx_xxxxxxx_x__x_();
        }

        private __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ _x__x___xxxx___x_____(__xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x entity)
        {
            // The type tests run in order and the first match wins, so if one type derives from
            // another the earlier test takes it. Any entity matching none of the four types gets
            // the fallback kind.
            if (entity is __xxxx___x_xx___x_xx_xx_._xx_xxxx_x___x__x_x_xx__) return __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x;
            if (entity is __xxxx___x_xx___x_xx_xx_.ThoughtLink) return __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_x__x_xx__xx_x_xxxxxx_;
            if (entity is __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______) return __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.__xx___x___x_xxxxxxx___x;
            if (entity is __xxxx___x_xx___x_xx_xx_._x___x_xx_xx___xxx__xx_) return __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.BrainSetting;
            return __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx;
        }

        private void _xx____x_xxxxx__x_____x_(_xx_xx_xxxxxx_x_x_x_x_x brain, __xxxx___x_xx___x_xx_xx_.___x__x_x_xxx___xx___x_x entity, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx modificationType, string oldValue, string newValue)
        {
            // For these five change types an unchanged value produces no record at all. Every
            // other type is recorded even when the old and new values are equal. The string ==
            // operator compares ordinally and treats two nulls as equal.
            switch (modificationType)
            {
                case __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedColor:
                case __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedColor2:
                case __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedLabel:
                case __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedName:
                case __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedSetting:
                    {
                        if (oldValue == newValue) return;
                        break;
                    }
            }

            // Entities of this type are tested first, so an entity that also matches a later type
            // is recorded with its own SourceId and a SourceType cast to the kind enum. No target
            // is recorded.
            if (entity is __xxxx___x_xx___x_xx_xx_.___x_____xxx__x_x_______ sourcedEntity) _xx____x_xxxxx__x_____x_(brain, sourcedEntity.Id, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.__xx___x___x_xxxxxxx___x, modificationType, oldValue, newValue, sourcedEntity.SourceId, (__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_)sourcedEntity.SourceType, Guid.Empty, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx);
            else if (entity is __xxxx___x_xx___x_xx_xx_.ThoughtLink link) _xx____x_xxxxx__x_____x_(brain, link.Id, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_x__x_xx__xx_x_xxxxxx_, modificationType, oldValue, newValue, link.ThoughtIdA, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x, link.ThoughtIdB, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x__xxx_x____x__xx_____x);
            else if (entity is __xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x entry) _xx____x_xxxxx__x_____x_(brain, entry.Id, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_.Entry, modificationType, oldValue, newValue, entry.SourceId ?? Guid.Empty, (__xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_)(entry.SourceId.HasValue ? (int)entry.SourceType : -1), Guid.Empty, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx);
            else _xx____x_xxxxx__x_____x_(brain, entity.Id, _x__x___xxxx___x_____(entity), modificationType, oldValue, newValue, Guid.Empty, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx, Guid.Empty, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx);
        }

        private void _xx____x_xxxxx__x_____x_(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid entityId, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ entityKind, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx modificationType, string oldValue, string newValue)
        {
            // This overload supplies Guid.Empty and the fallback kind for both source and target.
            _xx____x_xxxxx__x_____x_(brain, entityId, entityKind, modificationType, oldValue, newValue, Guid.Empty, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx, Guid.Empty, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_._x_xx_x_xxx__x___xxxxxx);
        }

        private void _xx____x_xxxxx__x_____x_(_xx_xx_xxxxxx_x_x_x_x_x brain, Guid entityId, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ entityKind, __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx modificationType, string oldValue, string newValue, Guid sourceId, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ sourceKind, Guid targetId, __xxxx___x_xx___x_xx_xx_._xxx_x____x__xx__xxxxx_ targetKind)
        {
            // The new modification is always created first, because the merge test below needs its
            // CreationDateTime and, on a merge, overwrites its Id.
            __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____ modification = __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____._x_xxx_xx_x_x_xxxxxxx___(brain.___x__x_x_xxxxxxx_x_x__, entityId, brain._xx_xx___x_x_x_x_x___x_x.___xxx__xx_xx__x__x___x_, entityKind, modificationType, oldValue, newValue, sourceId, sourceKind, targetId, targetKind);
            bool isNew = true;
            // The instance field holds the last modification recorded through this method and is
            // shared by every call on this object. It is null until the first call.
            if (___x__x_____x_x_x____x_x != null)
            {
                if (___x__x_____x_x_x____x_x.ModType == modificationType)
                {
                    // This compares the previous modification's SourceId with the new entity id.
                    if (___x__x_____x_x_x____x_x.SourceId == entityId)
                    {
                        if (modificationType == __xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____.__xxx__xx__xxxxxx_xxxxxx.ChangedNote)
                        {
                            // The comparison is strict. An edit 4 minutes after the previous one
                            // merges, while one exactly 5 minutes later becomes a new record.
                            if (modification.CreationDateTime - ___x__x_____x_x_x____x_x.CreationDateTime < TimeSpan.FromMinutes(5))
                            {
                                isNew = false;
                                // Taking the previous Id makes the update below replace the
                                // existing record instead of adding a second one.
                                modification.Id = ___x__x_____x_x_x____x_x.Id;
                            }
                        }
                    }
                }
            }

            if (isNew)
            {
                // A new record is added to the store, and if the second brain member exists it is
                // called with Delete and then Insert for the same modification.
                brain._xx_____x___xx__xx_x_x__._xx_xx_xx_x_x_x_xx_x____<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(modification);
                if (brain._x_x__xx__x_x_xxxxx___xx != null)
                {
                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(modification, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Delete);
                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(modification, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Insert);
                }
            }
            else
            {
                // On a merge the store is updated with the flags true, true, false. The second
                // member then gets the previous object and then the new one, both marked Update.
                brain._xx_____x___xx__xx_x_x__.___xx_xxxxx_xx_x_x_x<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(modification, true, true, false);
                if (brain._x_x__xx__x_x_xxxxx___xx != null)
                {
                    brain._x_x__xx__x_x_xxxxx___xx._x___xx__x__x___xx___<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(___x__x_____x_x_x____x_x, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                    brain._x_x__xx__x_x_xxxxx___xx._x_xx_xx_x_x_____x_x__x<__xxxx___x_xx___x_xx_xx_.__x_x_x_x____x_x_____>(modification, __xxxx___x_xx___x_xx_xx_.__x__xxx__x_xxxx__x__xxx.Update);
                }
            }

            // The field is reset after every recorded change, so the five-minute window is
            // measured from the latest edit. A run of note edits each 4 minutes apart therefore
            // keeps merging into one record.
            ___x__x_____x_x_x____x_x = modification;
        }

        public _xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_ ___x_xxxxxxxxx_x_x__x_x(__x___x_x__x_x_xx_x_x_ brainInfo, Guid id)
        {
            if (!brainInfo.__x___xxxxxxx_x_x_x__) return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_>.__xxx_xxx___x______xx_();

            // The try block also covers opening the connection, so connection failures become a
            // failure result instead of propagating to the caller.
            try
            {
                using (_x__xxx_x_x_____x___xx_.__xx___x_xxx__x__x_x__ connection = _xxxxxxx__x_x_xxxxxx_x_x._xxxxxx____xxx__x_xx_xxx(brainInfo))
                {
                    return _xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_._xxx__xxx__xxxx_x__xx_xx(connection.__xx________x_x_x___x_<__xxxx___x_xx___x_xx_xx_._x______xx_____x_x___x_x>(id));
                }
            }
            catch (Exception exception)
            {
                // The log text is a helper's output for two empty strings followed by the full
                // exception text. The returned failure carries exception.ToString().
                __x__xx_xxx__xx__xx_x__.__x__x__xx__x_xx_x_xx_x_(WelreLio._____x__x__x_xx___x_x_._xx_xx_xx_x__xxx__x_x_xx.__x__x____x__x___x___x.__x_xx_xx_xxx_x_xxxx_x_x(_x____xx_x__xx_xx__xxx_("", "") + $"{exception}"));
                return _xxxxxxxxxxx__x__x_x_x_.ServiceResult<_xxxxxxxxxxx__x__x_x_x_._x_x_xx__x____xxx__xxxx_>.__xxxx_xx_xxxxx_xx_x__(exception.ToString());
            }
        }
    }
}
