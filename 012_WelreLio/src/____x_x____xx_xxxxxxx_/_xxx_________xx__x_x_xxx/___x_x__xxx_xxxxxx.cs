/*
 * Builds, removes and periodically commits Lucene documents for the searcher's index. Four private
 * add methods each build one Document tagged with a distinct integer marker (2, 3, 4 or 7) and
 * hand it to the shared writer __x_xx_xxx__x____x_. Each document carries brain and entity ids as
 * untokenized string fields, copies of a name text, an initials field, and creation, modification
 * and added tick values. Two wrappers turn name-base objects into the primitive arguments for
 * marker-2 and marker-3 documents, and the deletes match the same untokenized id fields. Added
 * documents become searchable only after a commit, which a one-shot timer batches and follows with
 * a searcher refresh.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using CalsaVia.Util.Qid;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Queries;
using Lucene.Net.QueryParsers.Flexible.Standard;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Support;
using Lucene.Net.Util;
using WelreLio._x__xx__xx_xx__xxx_xx_.__xx__x_x___x_xxx_x___x_._xxxx_x_x__xx_xx____x;
using WelreLio._x__xx__xx_xx__xxx_xx_;
using WelreLio._x__xx__xx_xx__xxx_xx_.__xx_xxx_x_x___x__xx_x__;
using WelreLio._xx__xx__x_x_x___x__xxx_;
using WelreLio._xx__xx__x_x_x___x__xxx_.__xxxx_x______x_x__xx_xx;
using WelreLio.____x_x__xxx_xxxxxx.______;
using WelreLio.____x_x__xxx_xxxxxx.__x___;
using WelreLio.____x_x__xxx_xxxxxx._x_x___xx_;
using WelreLio.____x_x__xxx_xxxxxx._x_x_______;
using WelreLio.__x__x_xx_xx_xx___x__x_;
using WelreLio.__x__x_xx_xx_xx___x__x_._____xx_______xxx_____x_x_xxx_xx_;
using WelreLio.__x__x_xx_xx_xx___x__x_._xxxx__xxxxx____xx__xxxxx____x_;
using WelreLio.__x__x_xx_xx_xx___x__x_._xxxx___x___x______xx_xxxx_x;
using WelreLio.__x__x_xx_xx_xx___x__x_.__xxxxxx__xxx___xx_x_x__;
using WelreLio.__x__x_xx_xx_xx___x__x_._xxxxxxx___x_x_x__x___;
using WelreLio.____x_x_xxxxx__xxx_x___x__.___________x__xxx_xxx_;
using WelreLio.____x__x_xxx_xxx__x_xx_xx_;
using NameValueCollection = System.Collections.Specialized.NameValueCollection;
namespace WelreLio.____x_x____xx_xxxxxxx_._xxx_________xx__x_x_xxx
{
    public partial class ___x_x__xxx_xxxxxx : ISearcher, IDisposable
    {
        #region Private index methods

        /// <summary>
        /// Indexes a marker-2 document that has both a kind and an acType, plus a bkId text field
        /// that marker-3 documents lack.
        /// </summary>
        private void ____xxx_xxxx_xx_xxxx_xxx(string brainId, int options, string entityId,
            string nameForSearch, string label, int kind, int metaClassKind, int acType,
            string typeId, string bkId, long createdDateTut, long modifiedDateTut, long addedTicks)
        {
            // While _x____xxxxx_xxx______x__ is true nothing is built or written, and the writer
            // is never touched.
            if (_x____xxxxx_xxx______x__)
                return;

            // The same name text goes into four fields; an index-time boost is folded into each
            // field's norm, so matches in the two 12f copies outscore matches in the two 2f
            // copies.
            var nameField = new TextField(_xxx____x__x_x__x__xxx__, nameForSearch, Field.Store.YES) { Boost = 2f };
            var nameAltField = new TextField(__xx____xxx__x_xx_x_x_, nameForSearch, Field.Store.YES) { Boost = 2f };
            var nameBoostedField = new TextField(_x__xxxxxxxxxx__xx_x____, nameForSearch, Field.Store.YES) { Boost = 12f };
            var nameAltBoostedField = new TextField(_xx__x__xx_xxx__x____xx, nameForSearch, Field.Store.YES) { Boost = 12f };

            // The marker is indexed but not stored, so it can be queried or filtered on but cannot
            // be read back from a hit; brainId and entityId are untokenized StringFields, so
            // deletes by Term match them exactly.
            var doc = new Document
                      {
                          new Int32Field(_xx__xx___xxx_x_x_xxx_x_, 2, Field.Store.NO),
                          new StringField(_____xxxx__xx_xx_x_xx__, brainId, Field.Store.NO),
                          new Int32Field(___x_xxx_x_x_x_xx____x, options, Field.Store.YES),
                          new StringField(____x__xx__xxxxx_xx_, entityId, Field.Store.NO),

                          nameField,
                          nameAltField,
                          nameBoostedField,
                          nameAltBoostedField,
                          new TextField(__xx__x_xxxx__x_x____xxx, _x__xx_xx_xxxx_____xx__(nameForSearch), Field.Store.YES),
                          new TextField(__xx__x_xxx__x_x____x, nameForSearch, Field.Store.NO),

                          new TextField(_xx_x_x____x_xx_xx_xxx_, label, Field.Store.YES),
                          new TextField(___xxx________xx_xxx_x, _x__xx_xx_xxxx_____xx__(label), Field.Store.YES),

                          new Int32Field(___x_x_x_x_x_x_xx__xx_xx, kind, Field.Store.YES),
                          new Int32Field(___x_xx__xxx__xx_xxxx_xx, metaClassKind, Field.Store.NO),
                          new Int32Field(_x____x_x_xxx_x_xxxxx_, acType, Field.Store.YES),

                          new StringField(_x_x_x___x____x_x__, typeId, Field.Store.YES),
                          new TextField(_xx_____xxxx___x_xxx_x__, bkId, Field.Store.YES),

                          new Int64Field(__x_x___x___x_xx___, createdDateTut, Field.Store.YES),
                          new Int64Field(_xx_x__xxxxx__x_xx__xxxx, modifiedDateTut, Field.Store.YES),
                          new Int64Field(___x_x_x__xxx__x_x__x___, addedTicks, Field.Store.YES)
                      };

            // The document is only buffered in the writer here and stays invisible to searches
            // until the scheduled commit and refresh run.
            __x_xx_xxx__x____x_.AddDocument(doc);
        }

        /// <summary>
        /// Indexes a marker-3 document, which stores its kind under a different field name than
        /// marker-2 documents and has no acType or bkId.
        /// </summary>
        private void _xx____x_x_x__x__xx____(string brainId, int options, string entityId,
            string nameForSearch, string label, int kind, int metaClassKind, string typeId,
            long createdDateTut, long modifiedDateTut, long addedTicks)
        {
            // Same early exit as the other writers when _x____xxxxx_xxx______x__ is set.
            if (_x____xxxxx_xxx______x__)
                return;

            var nameField = new TextField(_xxx____x__x_x__x__xxx__, nameForSearch, Field.Store.YES) { Boost = 2f };
            var nameAltField = new TextField(__xx____xxx__x_xx_x_x_, nameForSearch, Field.Store.YES) { Boost = 2f };
            var nameBoostedField = new TextField(_x__xxxxxxxxxx__xx_x____, nameForSearch, Field.Store.YES) { Boost = 12f };
            var nameAltBoostedField = new TextField(_xx__x__xx_xxx__x____xx, nameForSearch, Field.Store.YES) { Boost = 12f };

            // Apart from marker 3 and the separate kind field, the field layout matches the
            // marker-2 document, so shared name, initials and date queries apply to both.
            var doc = new Document
                      {
                          new Int32Field(_xx__xx___xxx_x_x_xxx_x_, 3, Field.Store.NO),
                          new StringField(_____xxxx__xx_xx_x_xx__, brainId, Field.Store.NO),
                          new Int32Field(___x_xxx_x_x_x_xx____x, options, Field.Store.YES),
                          new StringField(____x__xx__xxxxx_xx_, entityId, Field.Store.NO),

                          nameField,
                          nameAltField,
                          nameBoostedField,
                          nameAltBoostedField,
                          new TextField(__xx__x_xxxx__x_x____xxx, _x__xx_xx_xxxx_____xx__(nameForSearch), Field.Store.YES),
                          new TextField(__xx__x_xxx__x_x____x, nameForSearch, Field.Store.NO),

                          new TextField(_xx_x_x____x_xx_xx_xxx_, label, Field.Store.YES),
                          new TextField(___xxx________xx_xxx_x, _x__xx_xx_xxxx_____xx__(label), Field.Store.YES),

                          new Int32Field(_xx_xx_x_______xx___xx, kind, Field.Store.YES),
                          new Int32Field(___x_xx__xxx__xx_xxxx_xx, metaClassKind, Field.Store.NO),

                          new StringField(_x_x_x___x____x_x__, typeId, Field.Store.YES),

                          new Int64Field(__x_x___x___x_xx___, createdDateTut, Field.Store.YES),
                          new Int64Field(_xx_x__xxxxx__x_xx__xxxx, modifiedDateTut, Field.Store.YES),
                          new Int64Field(___x_x_x__xxx__x_x__x___, addedTicks, Field.Store.YES)
                      };

            // Buffered only; becomes searchable after the next commit.
            __x_xx_xxx__x____x_.AddDocument(doc);
        }

        /// <summary>
        /// Indexes a marker-4 document, which has only the two 2f name copies, no boosted 12f
        /// copies, and adds verb, owner and link-text fields.
        /// </summary>
        private void _x__xx__xx___xx__xxxxx__(string brainId, int options, string entityId,
            string nameForSearch, int ownerKind, string ownerId, int metaClassKind, string verb,
            int acType, string typeId, string linkText, long createdDateTut, long modifiedDateTut,
            long addedTicks)
        {
            // No document is created while _x____xxxxx_xxx______x__ is true.
            if (_x____xxxxx_xxx______x__)
                return;

            var nameField = new TextField(_xxx____x__x_x__x__xxx__, nameForSearch, Field.Store.YES) { Boost = 2f };
            var nameAltField = new TextField(__xx____xxx__x_xx_x_x_, nameForSearch, Field.Store.YES) { Boost = 2f };

            // ownerId is indexed but not stored, so it can select documents yet is unavailable
            // from hits; typeId uses a different field from marker-2 and marker-3 documents.
            var doc = new Document
                      {
                          new Int32Field(_xx__xx___xxx_x_x_xxx_x_, 4, Field.Store.NO),
                          new StringField(_____xxxx__xx_xx_x_xx__, brainId, Field.Store.NO),
                          new Int32Field(___x_xxx_x_x_x_xx____x, options, Field.Store.YES),
                          new StringField(____x__xx__xxxxx_xx_, entityId, Field.Store.NO),

                          nameField,
                          nameAltField,
                          new TextField(__xx__x_xxxx__x_x____xxx, _x__xx_xx_xxxx_____xx__(nameForSearch), Field.Store.YES),
                          new TextField(__xx__x_xxx__x_x____x, nameForSearch, Field.Store.NO),

                          new TextField(__x__xxx_xx_x_______x_x, verb, Field.Store.YES),

                          new Int32Field(_x_x__x_x_x_x_xx_xxxxxxx, ownerKind, Field.Store.YES),
                          new Int32Field(_x____x_x_xxx_x_xxxxx_, acType, Field.Store.YES),
                          new StringField(__xxx_xxx__xx___xxxxxx_x, ownerId, Field.Store.NO),
                          new Int32Field(___x_xx__xxx__xx_xxxx_xx, metaClassKind, Field.Store.NO),

                          new StringField(___xxxxx_x___xxxxxxxxx_x, typeId, Field.Store.YES),
                          new TextField(__x_x____xx___xx_xx__x, linkText, Field.Store.YES),

                          new Int64Field(__x_x___x___x_xx___, createdDateTut, Field.Store.YES),
                          new Int64Field(_xx_x__xxxxx__x_xx__xxxx, modifiedDateTut, Field.Store.YES),
                          new Int64Field(___x_x_x__xxx__x_x__x___, addedTicks, Field.Store.YES)
                      };

            // Buffered until the next commit.
            __x_xx_xxx__x____x_.AddDocument(doc);
        }

        /// <summary>
        /// Indexes a marker-7 document whose name fields come from sourceLabel and whose link text
        /// joins the child's parent label and the child label.
        /// </summary>
        private void __x__x__xxx___xx______(string brainId, int options, string entityId,
                string sourceLabel, string childLabel, string childParentLabel, int metaClassKind,
                string verb, int acType, long createdDateTut, long modifiedDateTut,
                long addedTicks)
        {
            // Returns before building anything when _x____xxxxx_xxx______x__ is set.
            if (_x____xxxxx_xxx______x__)
                return;

            var nameField = new TextField(_xxx____x__x_x__x__xxx__, sourceLabel, Field.Store.YES) { Boost = 2f };
            var nameAltField = new TextField(__xx____xxx__x_xx_x_x_, sourceLabel, Field.Store.YES) { Boost = 2f };

            // In C# a null label in a string concatenation contributes nothing, so a missing
            // childParentLabel yields just the separator followed by childLabel.
            var childFullLink = childParentLabel + _xxxxx_x_xxxxx_x___xx__("^", "") + childLabel;

            // Unlike markers 2 and 3, this document has no kind or typeId field.
            var doc = new Document
                      {
                          new Int32Field(_xx__xx___xxx_x_x_xxx_x_, 7, Field.Store.NO),
                          new StringField(_____xxxx__xx_xx_x_xx__, brainId, Field.Store.NO),
                          new Int32Field(___x_xxx_x_x_x_xx____x, options, Field.Store.YES),
                          new StringField(____x__xx__xxxxx_xx_, entityId, Field.Store.NO),

                          nameField,
                          nameAltField,
                          new TextField(__xx__x_xxxx__x_x____xxx, _x__xx_xx_xxxx_____xx__(sourceLabel), Field.Store.YES),
                          new TextField(__xx__x_xxx__x_x____x, sourceLabel, Field.Store.NO),

                          new TextField(__x__xxx_xx_x_______x_x, verb, Field.Store.YES),

                          new TextField(__x_x____xx___xx_xx__x, childFullLink, Field.Store.YES),

                          new Int32Field(___x_xx__xxx__xx_xxxx_xx, metaClassKind, Field.Store.NO),
                          new Int32Field(_x____x_x_xxx_x_xxxxx_, acType, Field.Store.YES),

                          new Int64Field(__x_x___x___x_xx___, createdDateTut, Field.Store.YES),
                          new Int64Field(_xx_x__xxxxx__x_xx__xxxx, modifiedDateTut, Field.Store.YES),
                          new Int64Field(___x_x_x__xxx__x_x__x___, addedTicks, Field.Store.YES)
                      };

            // Buffered until the next commit.
            __x_xx_xxx__x____x_.AddDocument(doc);
        }

        /// <summary>
        /// Produces the initials stored in the name-initials and label-initials fields, from the
        /// text as returned by the external helper.
        /// </summary>
        private string _x__xx_xx_xxxx_____xx__(string text)
        {
            // The text goes through the external helper first, so the initials come from its
            // result rather than from the raw input.
            var s = WelreLio._x_x__xx__x_x__xxx_xx_x._xxxx_xx____x___x___x_x_._xx__xx_xx_x_x__xxx_xx(text);
            // A null or empty result returns an empty string below, so the initials fields never
            // receive null.
            if (!string.IsNullOrEmpty(s))
            {
                // Split with no arguments breaks on whitespace, and consecutive spaces leave empty
                // entries.
                var ss = s.Split();
                // Dropping empty entries keeps the x[0] below from indexing an empty string.
                var ssNonEmpty = ss.Where(x => !string.IsNullOrEmpty(x));
                // Example: "big red  dog" splits into "big", "red", "", "dog"; the empty entry is
                // removed and the result is "brd".
                return string.Join("", ssNonEmpty.Select(x => x[0]));
            }

            return "";
        }

        #endregion

        #region Commits (private)

        /// <summary>
        /// Requests a commit. When one is already pending the call returns at once, so every change
        /// made within the window shares a single commit, and the delay is measured from the first
        /// request, not the last.
        /// </summary>
        private void __xxx___xx_x___x_xxx_x_x()
        {
            // The pending flag is tested and set under the same lock the commit uses to clear it,
            // so two callers cannot both arm a timer.
            lock (__x_x___x_____x_xx_x___)
            {
                if (_x____xxx____xx_x_x___x)
                    return;

                _x____xxx____xx_x_x___x = true;
            }

            // Any previous timer has already fired, because the flag is cleared only inside the
            // commit; unhooking its handler before disposing it keeps a stale timer from
            // triggering a second commit.
            if (__x____xx_xxxx_xx______x != null)
            {
                __x____xx_xxxx_xx______x.Elapsed -= _x__xx_xxxxx_x_x_x____;
                __x____xx_xxxx_xx______x.Dispose();
            }
            __x____xx_xxxx_xx______x = new System.Timers.Timer(5000); // 5 second maximum delay before committing 
            // AutoReset false makes the timer fire once; the next request creates a new timer.
            __x____xx_xxxx_xx______x.AutoReset = false;
            __x____xx_xxxx_xx______x.Enabled = true;
            // System.Timers raises Elapsed on a thread-pool thread, so the commit runs off the
            // caller's thread.
            __x____xx_xxxx_xx______x.Elapsed += _x__xx_xxxxx_x_x_x____;
        }

        /// <summary>
        /// Timer callback; the sender and event arguments are ignored.
        /// </summary>
        private void _x__xx_xxxxx_x_x_x____(object sender, ElapsedEventArgs e)
        {
            _xx___x___xxxx__x_x_xx_();
        }

        /// <summary>
        /// Commits buffered changes and refreshes searches. It can run from the timer or from other
        /// callers, and the outer lock keeps two commits from overlapping.
        /// </summary>
        private void _xx___x___xxxx__x_x_xx_()
        {
            // A commit is skipped entirely while _x____xxxxx_xxx______x__ is set.
            if (_x____xxxxx_xxx______x__)
                return;

            // Lock order is the commit lock first, then the pending-flag lock; the scheduler takes
            // only the inner lock, so the two cannot deadlock.
            lock (_x____x___xxxxxxxx___x)
            {
                lock (__x_x___x_____x_xx_x___)
                {
                    // Clearing the flag before committing means any change added during the commit
                    // arms a new timer instead of being left uncommitted.
                    _x____xxx____xx_x_x___x = false;
                }

                // Passes a message built by _xxxx_____xx_xx___ from the string helper's result and
                // an empty argument array, together with a numeric code, to ________x____x_x_xx_x.
                ________x____x_x_xx_x._x__xx_x_xxxx_x__x_x_x_x(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        _xxxxx_x_xxxxx_x___xx__("ÀåüõöÒ\u008DÝÕ¦¬¨÷\u00AD\u0091\u008D\u0081\u008Ekgw90\u000B", "\u0019\u0098-¤@ö9"),
                        Array.Empty<object>()), 612);

                // Commit makes the buffered adds and deletes durable, and MaybeRefresh then lets
                // searches acquired afterwards see them; reversing the two calls would refresh
                // before the changes exist.
                __x_xx_xxx__x____x_.Commit();
                ___x_xxx_xx_____x_x__xxx.MaybeRefresh();

                // A second message and code go to the same call once the refresh is done.
                ________x____x_x_xx_x._x__xx_x_xxxx_x__x_x_x_x(
                    _xxxx_____xx_xx___.___xx_xx_xx__x_xxxxxx_x_(
                        _xxxxx_x_xxxxx_x___xx__("", "½v»í\u00840Ê\u0082D"),
                        Array.Empty<object>()), 615);

                // Runs only after the commit and refresh, while the commit lock is still held.
                __xxxx_xxxxx_x___xx_xxx_();
            }
        }

        #endregion

        /// <summary>
        /// Removes every document whose untokenized entity-id field equals the Guid's string form,
        /// the same form the add wrappers index.
        /// </summary>
        private void __x_xx_xx__xxx___x__x__(Guid entityId)
        {
            if (_x____xxxxx_xxx______x__)
                return;

            // The delete is buffered like an add and takes effect for searches after the next
            // commit.
            __x_xx_xxx__x____x_.DeleteDocuments(new Term(____x__xx__xxxxx_xx_, entityId.ToString()));
        }

        /// <summary>
        /// Removes every document of the given brain, across all markers, because each add method
        /// writes brainId to the same field.
        /// </summary>
        private void __x_x__x___x_x_xxx_xx(Guid brainId)
        {
            if (_x____xxxxx_xxx______x__)
                return;

            __x_xx_xxx__x____x_.DeleteDocuments(new Term(_____xxxx__xx_xx_x_xx__, brainId.ToString()));
        }

        /// <summary>
        /// Turns a name base into the primitive values stored in a marker-2 document.
        /// </summary>
        private void _xx_x_x___xxxx_xx_xx__x_(_xx_xx_x__x_x_xx_xx_xxx_ nameBase, ___xxxxxx_x__x___xxxx_x options,
            IEnumerable<Guid> achiIds)
        {
            // A missing TypeId becomes an empty string, so the StringField always gets a non-null
            // value.
            var typeId = nameBase.TypeId == null ? "" : nameBase.TypeId.Value.ToString();
            // A null achiIds gives an empty string; otherwise the ids are joined with the
            // separator the string helper returns, and an empty sequence also gives an empty
            // string.
            var bkId = achiIds == null ? "" : string.Join(_xxxxx_x_xxxxx_x___xx__("e", "iRY09´¿\u00AD·q\u009A¤6"), achiIds);
            // The entity's own creation and modification times are stored as DateTime ticks.
            var cTut = nameBase.CreationDateTime.Ticks;
            var mTut = nameBase.ModificationDateTime.Ticks;
            // addedTicks records the current UTC time of indexing, separate from the entity's own
            // dates.
            var addedTicks = DateTime.UtcNow.Ticks;

            // The enum values are cast to int for the Int32Fields, and a null Label is replaced by
            // an empty string.
            ____xxx_xxxx_xx_xxxx_xxx(nameBase.BrainId.ToString(), (int) options, nameBase.Id.ToString(),
                nameBase.NameForSearch, nameBase.Label ?? "", (int) nameBase.Kind, (int) nameBase.__xx__x__xxxxxx______xx,
                nameBase.ACType, typeId, bkId, cTut, mTut, addedTicks);
        }

        /// <summary>
        /// Turns a name base into a marker-3 document, but only for MetaClass kinds.
        /// </summary>
        private void _xxx__x__x_x__xx___xxx_(_xx__x____x__xx_xxxx___x metaClassNameBase, ___xxxxxx_x__x___xxxx_x searchAndOptions)
        {
            // Nothing is indexed when NameForSearch is null or empty or when Kind is not
            // MetaClass.
            if (string.IsNullOrEmpty(metaClassNameBase.NameForSearch) || 
                metaClassNameBase.Kind != ___xx_x__x_x_____x_____x.MetaClass)
                return;

            // A missing TypeId is stored as an empty string.
            var typeId = metaClassNameBase.TypeId == null ? "" : metaClassNameBase.TypeId.Value.ToString();
            var cTut = metaClassNameBase.CreationDateTime.Ticks;
            var mTut = metaClassNameBase.ModificationDateTime.Ticks;
            var addedTicks = DateTime.UtcNow.Ticks;

            // An empty label is passed, so the label and label-initials fields of marker-3
            // documents hold empty text.
            _xx____x_x_x__x__xx____(metaClassNameBase.BrainId.ToString(), (int) searchAndOptions, 
                metaClassNameBase.Id.ToString(), metaClassNameBase.NameForSearch ?? "", "", (int) metaClassNameBase.Kind,
                (int) metaClassNameBase.__xx__x__xxxxxx______xx, typeId, cTut, mTut, addedTicks);
        }
    }
}
