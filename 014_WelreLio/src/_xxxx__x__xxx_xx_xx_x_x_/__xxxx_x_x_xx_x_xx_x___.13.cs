/*
 * Provides count and total queries that open a connection for a given brain object, read one
 * number and dispose the connection right away. It also turns entity edits into modification log
 * records. Every query first checks a flag on the brain and returns a bare success response when
 * it is false, so callers must treat a missing item as no data. The log path runs from the
 * entity-based overload, through a type switch, to the full overload. That overload builds the
 * record, inserts it or merges it into the previous note edit, and stores it in an instance field
 * for the next call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.___xxx_x__xx__xxxx__x__x;
using WelreLio._xxxx__x__xxx_xx_xx_x_x_.__x__x__xx______xxxx____;

namespace WelreLio._xxxx__x__xxx_xx_xx_x_x_
{
    public partial class __xxxx_x_x_xx_x_xx_x___
    {
        /// <summary>
        /// When the brain flag is false this returns a success response with no item set and never
        /// opens a connection. Otherwise the using block disposes the connection as soon as the
        /// count has been read. The other query methods follow the same pattern.
        /// </summary>
        public LogicGenericResponse<int> _x_xxx______x_x_____x(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<int>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<int>.CreateSuccessWithItem(connection.__x____x__x____xx_x_xx());
        }

        public LogicGenericResponse<int> _xxxxx___xxxxx_x_xxx_xx(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<int>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<int>.CreateSuccessWithItem(connection.__x_x_x_x_xx_xx__xx_xx_());
        }

        public LogicGenericResponse<int> _x_xx_____xxxx__xxx__xx_(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<int>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<int>.CreateSuccessWithItem(connection.__xxx___xxxxx_x__x__xxx_());
        }

        /// <summary>
        /// The caller's set goes straight to the connection query without being copied or checked
        /// here.
        /// </summary>
        public LogicGenericResponse<int> __x__xx_x__xx_x_xxxx____(_x_x______x_x__xx_xxx__ brain, HashSet<__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_> kinds)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<int>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<int>.CreateSuccessWithItem(connection._x_x_xxxx__x______x__x(kinds));
        }

        public LogicGenericResponse<int> ___x_xxx_x_x___xxx_xx(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<int>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<int>.CreateSuccessWithItem(connection.______xx__x_____x__x());
        }

        /// <summary>
        /// Runs three counts on one connection and returns the first-kind count minus whatever part
        /// of the total is not of the second kind, floored at zero.
        /// </summary>
        public LogicGenericResponse<int> ___x_xxxx_xxx___xx_xxxx_(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<int>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
            {
                // One set is reused for both kind queries to avoid a second allocation.
                HashSet<__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_> kinds = new HashSet<__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_>();
                kinds.Add(__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.__x__xxx__x_x_xx_x);
                int firstKindCount = connection._x_x_xxxx__x______x__x(kinds);
                int totalCount = connection.______xx__x_____x__x();
                // Clearing is required, or the second query would count both kinds together and
                // make the remainder too small.
                kinds.Clear();
                kinds.Add(__xx_xxxxx___xxxx_x__x_._x_xx__x___x_x_x_x____x_.___x__x___x_x_xx_x__xxx);
                int secondKindCount = connection._x_x_xxxx__x______x__x(kinds);

                // Example: with total 10 and second kind 4, the remainder is 6; a first-kind count
                // of 8 then gives 2.
                int remainder = totalCount - secondKindCount;

                // Math.Max keeps the result at zero when the remainder exceeds the first count.
                // For instance, a first count of 3 against a remainder of 6 would otherwise give
                // -3.
                return LogicGenericResponse<int>.CreateSuccessWithItem(Math.Max(0, firstKindCount - remainder));
            }
        }

        /// <summary>
        /// Same guard-and-query pattern as the int counts, but returns a long.
        /// </summary>
        public LogicGenericResponse<long> ____xxxxxxxx_x_xx_x___x(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<long>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<long>.CreateSuccessWithItem(connection.___x_xxx_x__x___xxx_xx_x());
        }

        public LogicGenericResponse<long> _xxx_____xx_x__xxx(_x_x______x_x__xx_xxx__ brain)
        {
            if (!brain._x_x_x______xx_xx___x_x)
                return LogicResponse<LogicGenericResponse<long>>.CreateSuccessResponse();

            using (__xx_xxxxxx__xx_x_x____ connection = _x_xx_xxx_xx__xxxxx__xxx._x_x_x_x____xx_x______(brain))
                return LogicGenericResponse<long>.CreateSuccessWithItem(connection._xx_x_x__x__xx__xx_____());
        }

        /// <summary>
        /// Does nothing beyond returning success when the context flag is false. In every case it
        /// reports success with no data, whether or not a record was written.
        /// </summary>
        public LogicBasicResponse _______x___xx__x_x_x__x(__xx____xxx___x_x__x_x_ context)
        {
            if (!context.___xxxx__xx___xx_____x_x._xxx__xx_xxxxxxx_x_x__x_)
                return LogicResponse<LogicBasicResponse>.CreateSuccessResponse();

            // A record is inserted only when this check returns true. It gets a fresh Guid, a
            // value from the context and the current UTC time.
            if (context.__x_x_xx__xxxxx_____xx_x._xxxxx_x_x_x_xxx_x_xxx())
                context.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__<__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx>(__xx_xxxxx___xxxx_x__x_._x_xxx_xxxx_______x__xxx._x_x__xx_x___xx_xx__x_xx(
                    Guid.NewGuid(),
                    context.___xxxx__xx___xx_____x_x.__xxx_xxxx_x_x_xxxxxxxx,
                    DateTime.UtcNow));

            return LogicBasicResponse.CreateSuccessWithData(null);
        }

        /// <summary>
        /// Maps a missing rank to an empty string rather than null, so the result can be used
        /// directly as text.
        /// </summary>
        private string _x____x_x__x_x_x_x______(__xxxxx___xx____x__xx__._____xx_x_x__xx__xx_x? rank)
        {
            if (!rank.HasValue)
                return "";

            return rank.Value.___xxx_xxx__xxx_x__x_();
        }

        /// <summary>
        /// Maps an entity's runtime type to a type value. The tests run in order and the first
        /// match wins, so an entity matching more than one test gets the earlier value.
        /// </summary>
        private __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x ___xxx__x_x___xxxx_xx(__xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx entity)
        {
            if (entity is __xx_xxxxx___xxxx_x__x_.__xx_xxxxxxxxx_xxxx_xxxx)
                return __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.__xxx_xx____x__x_xx__xxx;

            if (entity is __xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x)
                return __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._x__xx___xxx_____xxxx;

            if (entity is __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______)
                return __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.___xx_______x_xxx_xx;

            if (entity is __xx_xxxxx___xxxx_x__x_._x__xx___xxxxx_x_____x__)
                return __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.BrainSetting;

            // Any entity that matches none of the four tests falls back to this default type.
            return __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_;
        }

        #region private CreateLogInternal

        /// <summary>
        /// Logs an edit to an entity, filling in the from and to references according to the
        /// entity's runtime type before calling the full overload.
        /// </summary>
        private void __xxxxx______xx_x_(__xx____xxx___x_x__x_x_ context,
            __xx_xxxxx___xxxx_x__x_.__x_x_x_xx___x__xxx_xx entity,
            __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_ modType, string oldValue, string newValue)
        {
            // Only these five modification types are skipped when nothing changed; every other
            // type is logged even if old and new are equal.
            switch (modType)
            {
                case __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedColor:
                case __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedColor2:
                case __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedLabel:
                case __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedName:
                case __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedSetting:
                    {
                        // This is plain string equality, so two nulls count as equal and the edit
                        // is dropped.
                        if (oldValue == newValue)
                            return;
                        break;
                    }
            }

            // The item-with-source test comes first, so an entity that also matches a later test
            // is logged with its source as the from side and no to side.
            if (entity is __xx_xxxxx___xxxx_x__x_._x__xx_x_x_x_xxx_x______ itemWithSource)
                __xxxxx______xx_x_(context, itemWithSource.Id, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.___xx_______x_xxx_xx, modType, oldValue, newValue,
                    itemWithSource.SourceId, (__xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x)itemWithSource.SourceType,
                    Guid.Empty, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_);
            else if (entity is __xx_xxxxx___xxxx_x__x_.__x_xxxx__x_xx_x_xx___x link)
                __xxxxx______xx_x_(context, link.Id, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._x__xx___xxx_____xxxx, modType, oldValue, newValue,
                    link.ThoughtIdA, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.__xxx_xx____x__x_xx__xxx, link.ThoughtIdB, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x.__xxx_xx____x__x_xx__xxx);
            else if (entity is __xx_xxxxx___xxxx_x__x_._x__xx_x_x__xx_xxxx itemWithOptionalSource)
                __xxxxx______xx_x_(context, itemWithOptionalSource.Id, (__xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x)7, modType, oldValue, newValue,
                    itemWithOptionalSource.SourceId ?? Guid.Empty, itemWithOptionalSource.SourceId != null ? (__xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x)itemWithOptionalSource.SourceType : (__xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x)(-1),
                    Guid.Empty, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_);
            else
                __xxxxx______xx_x_(context, entity.Id, ___xxx__x_x___xxxx_xx(entity), modType, oldValue, newValue,
                    Guid.Empty, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_,
                    Guid.Empty, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_);
        }

        /// <summary>
        /// Shorthand for the full overload with no endpoints: both sides get Guid.Empty and the
        /// default type.
        /// </summary>
        private void __xxxxx______xx_x_(__xx____xxx___x_x__x_x_ context, Guid sourceId,
            __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x sourceType, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_ modType, string oldValue, string newValue)
        {
            __xxxxx______xx_x_(context, sourceId,
                sourceType,
                modType, oldValue, newValue,
                Guid.Empty, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_,
                Guid.Empty, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x._xxxx____xx___x__x_x_xx_);
        }

        /// <summary>
        /// Builds a log record from the context and arguments, then either inserts it or overwrites
        /// the previous record. The record is then kept in the instance field so the next call can
        /// compare against it.
        /// </summary>
        private void __xxxxx______xx_x_(__xx____xxx___x_x__x_x_ context, Guid sourceId,
            __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x sourceType, __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_ modType, string oldValue, string newValue,
            Guid fromId, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x fromType, Guid toId, __xx_xxxxx___xxxx_x__x_._xxx_xx_x_xxxx__x_x_x toType)
        {
            __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x log = __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x._xxx__xx__xx__x_x__xxxx(context.__xx_x____xxxxx_xxx_x__, sourceId, context.___xxxx__xx___xx_____x_x.__x_xx_x__xx__xxxxxx___x, sourceType,
                modType, oldValue, newValue,
                fromId, fromType, toId, toType);
            bool insertNew = true;
            // Merging applies only to ChangedNote logs for the same source as the previous log
            // held in the field. All other logs are always inserted.
            if (__x_____xx__xx__xx_____x != null && __x_____xx__xx__xx_____x.ModType == modType && __x_____xx__xx__xx_____x.SourceId == sourceId &&
                modType == __xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x.__x_______x___x_xx_xx_x_.ChangedNote)
                if (log.CreationDateTime - __x_____xx__xx__xx_____x.CreationDateTime < TimeSpan.FromMinutes(5))
                {
                    insertNew = false;
                    // Reusing the previous Id makes the update below overwrite the earlier row
                    // instead of adding a new one.
                    log.Id = __x_____xx__xx__xx_____x.Id;
                }
            if (insertNew)
            {
                // The second context member is optional; when it is null, only the insert happens.
                context.__x_x_xx__xxxxx_____xx_x._xxx_x___x__x___xxx_xx__<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(log);
                if (context._x_____xx_xx__x_ != null)
                {
                    // Two calls on the optional member receive the new log, one with Delete and
                    // one with Insert.
                    context._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(log, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Delete);
                    context._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(log, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Insert);
                }
            }
            else
            {
                // Writes the merged log over the existing row, using the three flags given here.
                context.__x_x_xx__xxxxx_____xx_x.__x_____x__x_xx_x__x_x__<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(log, true, true, false);
                if (context._x_____xx_xx__x_ != null)
                {
                    // On the update path the first call receives the previous log and the second
                    // receives the new one, both with Update.
                    context._x_____xx_xx__x_.__xxx_xx__xx_x____xxxxxx<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(__x_____xx__xx__xx_____x, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                    context._x_____xx_xx__x_._xxx__xxx_x___x_xx_xxxx_<__xx_xxxxx___xxxx_x__x_.__x_x_xxx_____x_x__x___x>(log, __xx_xxxxx___xxxx_x__x_.___x_xxx___x_x_x___.Update);
                }
            }
            // The field is updated on both paths, so it always holds the most recent log written
            // through this method.
            __x_____xx__xx__xx_____x = log;
        }

        #endregion private CreateLogInternal
    }
}
