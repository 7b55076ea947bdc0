/*
 * Read-only queries that count, total or fetch records from the generic set accessor
 * `____x_xxx_____x_x_xxxx_<T>()`, filtered mostly by `Type`, `SourceId`, `Name` or sync state.
 * Each method builds its own filter and materializes or aggregates the result immediately, and
 * none of them writes data. `_xx_xx__x_x____x_x__x_` also consults tracked entity states, so its
 * result reflects changes that are still pending, not just stored rows.
 */
namespace WelreLio.__xx__x__x_x__xxxxxx_x_x.________x_x_xx__x__xxxx {
    using global::WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
    using global::WelreLio.__xx__x__x_x__xxxxxx_x_x._xxx_xxx___xxx_x__xx_x_;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.EntityFrameworkCore;

    public sealed partial class __x_xx_xx_xxxxxx__xx___ : IDisposable {
        public int ____xxx_x___x__xxx_____() {
            // Both conditions must hold; a record matching only `Kind` or only `Meaning` is not
            // counted.
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx>().Count(thought => thought.Kind == ___xxx_xxx_xxxx_______x_._x_x__xxxxxxx_x_xx_xx_x_ && thought.Meaning == _x____x__xxxxxxx__xxxxxx.__xx_______xxxxx___x_x__);
        }

        public int _xx__x__xx___xx_x_x___xx() {
            // Records with a non-null `ForgottenDateTime` are excluded even when their `Kind` is
            // `Normal`.
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___>().Count(entity => entity.ForgottenDateTime == null && entity.Kind == _xx_xx_x__xx_x__xx_xx__x.Normal);
        }

        public int ___x_xx_xxx_xx_x_xx____() {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Count();
        }

        public int ___x_xx_xxx_xx_x_xx____( HashSet<__x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x> types ) {
            // An empty `types` set matches nothing and gives 0.
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Count(attachment => types.Contains( attachment.Type));
        }

        public int _xx___xx__x_xx___x___x_x() {
            // Because `&&` binds tighter than `||`, the filter reads as `_x___xxxxxx__x___x____x`
            // OR (`__x___xxxxxx____x__x__x` AND `Name == name`). Records of the first type count
            // whatever their name; records of the second type count only when named after the
            // markdown-text value.
            string name = _x_x_x_x_x_xx_xx___x__x._xxx___xxx___xx_____.___x__xx__xx_xxxx__xx_x_( __x_xxxxx____xxxx_x_xx_._xx__x__xxxxx___xx__x_.MarkdownText );
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Count(attachment => attachment.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x___xxxxxx__x___x____x
                  || attachment.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x && attachment.Name == name );
        }

        /// <summary>
        /// Adds up `DataLength` across both listed types together, so the result is one combined
        /// total and not a total per type.
        /// </summary>
        public long _____xx____xx_xx_xx_x__() {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Where(attachment => attachment.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x
                                 || attachment.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._xxxx___xx____xxx__x___x).Sum(attachment => attachment.DataLength);
        }

        public long __x_xx____x___xxx__xxx_() {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Where(attachment => attachment.Type == __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._xxx_xxx_x_x_xxx__xxxx_x).Sum(attachment => attachment.DataLength);
        }

        /// <summary>
        /// Returns the Ids of `T` records modified after the window opened, unless that change came
        /// through one of the window's handled ids. The ids are cast to `Guid?` so `Contains` can
        /// compare them with the nullable `SyncReceivedId` and `SyncSentId`. A record passes if
        /// neither sync id is in that list, or if both are null.
        /// </summary>
        public List<Guid> _x____xxx_____x_x__x_xxx<T>(__xxxxx_xxx___xx__x_x_xx syncWindow) where T : __x_xxxxx____xxxx_x_xx_.__xx_xx_______x___xxx___, new() {
            Guid?[] handledIds = syncWindow.__xx__x_________x.Select(id => (Guid?)id).ToArray();
            return this.____x_xxx_____x_x_xxxx_<T>().Where(entity => entity.ModificationDateTime > syncWindow.WindowOpenDateTime
                                                                                     && (handledIds.Contains(entity.SyncReceivedId) == false
                                                                                         && handledIds.Contains(entity.SyncSentId) == false
                                                                                         || entity.SyncReceivedId == null && entity.SyncSentId == null))
                .Select(entity => entity.Id).ToList();
        }

        /// <summary>
        /// Returns null (the default) when that source has no record of this type. If several
        /// match, the first one the query yields is returned.
        /// </summary>
        public _x_x_xxx_xxx___x____xxxx __x__xx__x_x_xxx__x_xxx( Guid sourceId ) {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().FirstOrDefault(attachment => attachment.SourceId == sourceId
                   && attachment.Type == _xx_x___x_xx_x_x__xx_x._xxx_xxx_x_x_xxx__xxxx_x );
        }

        /// <summary>
        /// Returns an empty list, not null, when the source has no records.
        /// </summary>
        public List<_x_x_xxx_xxx___x____xxxx> _xx_xxx_x_x_xx_xxxxx__x( Guid sourceId ) {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Where(attachment => attachment.SourceId == sourceId).ToList();
        }

        /// <summary>
        /// Returns null when no record has this id.
        /// </summary>
        public _x_x_xxx_xxx___x____xxxx _x__xx_____xx__x_xxxxx( Guid id ) {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().FirstOrDefault(attachment => attachment.Id == id);
        }

        /// <summary>
        /// Only records of the types in this list are returned, so a record of any other type is
        /// left out even if its `SourceId` matches.
        /// </summary>
        public List<_x_x_xxx_xxx___x____xxxx> __x______xx_xx___x_xx__x( Guid sourceId ) {
            _xx_x___x_xx_x_x__xx_x[] types = {
                __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x, _xx_x___x_xx_x_x__xx_x.___xx_x_x______xxx_xx_x, _xx_x___x_xx_x_x__xx_x.___xx_x_x____x__xx___xx, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._xxx_xxx_x_x_xxx__xxxx_x, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x___xxxxxx__x___x____x, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x______xxx_xxx__x__xx, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._____x_x_xxx____xxxx___,
                __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x_xx__x_x_x__xx_x____, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__xx_xxxxx__x___x__xxxx, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.____x_x_________xx_x____, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x,
                __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x__xx_x_xxxx_xxx_x__x_x
            };
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Where(attachment => attachment.SourceId == sourceId && types.Contains(attachment.Type)).ToList();
        }

        /// <summary>
        /// Combines stored rows with pending tracked changes, so the caller sees the source's
        /// records as they will be after the next save.
        /// </summary>
        public List<_x_x_xxx_xxx___x____xxxx> _xx_xx__x_x____x_x__x_( Guid sourceId ) {
            IEnumerable<_x_x_xxx_xxx___x____xxxx> changed = _xxx__x_xx____x_x____._xx_xxx__x__x___x_x_x<_x_x_xxx_xxx___x____xxxx>( new[] { EntityState.Added, EntityState.Modified } );
            IEnumerable<_x_x_xxx_xxx___x____xxxx> deleted = _xxx__x_xx____x_x____._xx_xxx__x__x___x_x_x<_x_x_xxx_xxx___x____xxxx>( new[] { EntityState.Deleted } );
            // This list has fewer types than the one in the single-argument
            // `__x______xx_xx___x_xx__x`. The same list filters the stored rows and both change
            // sets, so all three stay consistent.
            _xx_x___x_xx_x_x__xx_x[] types = {
                __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__x___xxxxxx____x__x__x, _xx_x___x_xx_x_x__xx_x.___xx_x_x______xxx_xx_x, _xx_x___x_xx_x_x__xx_x.___xx_x_x____x__xx___xx, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._xxx_xxx_x_x_xxx__xxxx_x, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x_xx__x_x_x__xx_x____, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x___xxxxxx__x___x____x, __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x.__xx_xx__xxx__x_xx_xx__x,
                __x_xxxxx____xxxx_x_xx_._xx_x___x_xx_x_x__xx_x._x__xx_x_xxxx_xxx_x__x_x
            };
            // `ToDictionary` keys the stored rows by `Id`, so a second row with the same `Id`
            // would throw.
            Dictionary<Guid, _x_x_xxx_xxx___x____xxxx> attachments = this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Where(attachment => attachment.SourceId == sourceId && types.Contains(attachment.Type)).ToDictionary(attachment => attachment.Id);
            // The indexer assignment replaces a stored row with its tracked instance or adds a
            // newly added one. For example, stored ids {A, B} plus a modified B and an added C
            // give {A, B′, C}.
            foreach (_x_x_xxx_xxx___x____xxxx changedAttachment in changed.Where(attachment => attachment.SourceId == sourceId && types.Contains(attachment.Type))) attachments[changedAttachment.Id] = changedAttachment;

            // Removal runs after loading and overlaying, so a record pending deletion is dropped
            // even though it is still stored. Removing an id that is not in the dictionary does
            // nothing.
            foreach (_x_x_xxx_xxx___x____xxxx deletedAttachment in deleted.Where(attachment => attachment.SourceId == sourceId && types.Contains(attachment.Type))) attachments.Remove(deletedAttachment.Id);
            // The order follows the dictionary, not any sort on the records.
            return attachments.Values.ToList();
        }

        /// <summary>
        /// Filters by exact `Name` for any type, unlike the single-argument overload, which filters
        /// by a type list instead.
        /// </summary>
        public List<_x_x_xxx_xxx___x____xxxx> __x______xx_xx___x_xx__x( Guid sourceId, string name ) {
            return this.____x_xxx_____x_x_xxxx_<__x_xxxxx____xxxx_x_xx_._x_x_xxx_xxx___x____xxxx>().Where(attachment => attachment.SourceId == sourceId && attachment.Name == name).ToList();
        }
    }
}
