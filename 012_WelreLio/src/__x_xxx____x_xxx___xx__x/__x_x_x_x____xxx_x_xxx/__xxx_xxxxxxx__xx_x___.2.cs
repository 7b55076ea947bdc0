/*
 * Builds Lucene documents for several kinds of records, adds them through a shared index writer,
 * deletes them by id or brain id, and batches commits behind a one-shot timer. The two converter
 * methods at the end flatten thought objects into strings and tick counts and hand them to the
 * document builders, each of which tags its document with a fixed integer (2, 3, 4 or 7) and calls
 * AddDocument. Every write and the commit return early while a shared flag is set. Scheduling sets
 * a pending flag under a lock and starts a 5-second timer; when it fires, the commit clears that
 * flag, commits the writer, calls MaybeRefresh and then a follow-up method.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using CalsaVia;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Core;
using Lucene.Net.Analysis.En;
using Lucene.Net.Analysis.Miscellaneous;
using Lucene.Net.Analysis.Util;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Support;
using Lucene.Net.Util;
using WelreLio._x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xxxxxx___xxxx_xxxxxx_x_x_;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxxxx_xx_xxxx__x_xx;
using WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x;
using WelreLio.__xx_xx____x_x_x_____xxxxx_x.__xxxxx___x__x_x_x___xxx;
using WelreLio.__x_xxx____x_xxx___xx__x;
using WelreLio.__x_xxx____x_xxx___xx__x._x_x__x____x_xx_xx___x___xx;
using WelreLio.__x_xxx____x_xxx___xx__x._x_x___x___x_x_x_____xxx___x;
using WelreLio.__x_xxx____x_xxx___xx__x.__xx_____x_x__x_xxx_xx_x;
using WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx;
using WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx.__x__x_x_xxxxx_x___x_x;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx.__xxxxx___xx_xxx_xxx_x._xx_xxx_xx_xxx_xx__xxx___;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx.__xxxxx___xx_xxx_xxx_x.__xx_xxx_xx_;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx._xxxxx___x_xx_xxxxx_xx_xx;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx._xxxxx___x_xx_xxxxx_xx_xx.__x_xxxx_xx__xx_xxx_xx__;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx._xxxxx___x_xx_xxxxx_xx_xx.__xx______xx___;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx._xxxxx___x_xx_xxxxx_xx_xx._x_x_x_x___x____x_xxxxxx;
using WelreLio.__xxxxxx_xxx_xxx___xx_xx__x.__xxx_xx_xx____xxx_x_xxx._xxxxx___x_xx_xxxxx_xx_xx.__xx_x__xxx___x_x_xx_xx_x;
using CalsaVia.Files;
using WelreLio.__x_xxx____x_xxx___xx__x._x_x_x_x_xxxxx_x____xx;
using Lucene.Net.Store;

namespace WelreLio.__x_xxx____x_xxx___xx__x.__x_x_x_x____xxx_x_xxx
{
    public partial class __xxx_xxxxxxx__xx_x___ : ISearcher, IDisposable
    {
        #region indexing

        /// <summary>
        /// Builds and adds a type-2 document; it is the only builder that also stores the
        /// linked-ids text. Brain id, id and state use Field.Store.NO, so they are indexed for
        /// matching and deletion but cannot be read back from hits.
        /// </summary>
        private void __x_xxxx_x_xxx_x_xxx__(string brainId, int category, string id, string name, string label, int kind, int state, int acType, string typeId, string linkedIds, long creationTicks, long modificationTicks, long indexTicks)
        {
            // While the shared flag is set, the call is dropped silently and nothing is added to
            // the index.
            if (_xxx__xx_xxxx_x___x___x_)
                return;

            // The name is indexed under four field names: two with boost 2 and, below, two with
            // boost 12, so a match on the boosted pair ranks that document well above a plain name
            // match.
            TextField nameField = new TextField(_x_x_x_xx___x__xxx_xx_x_, name, Field.Store.YES);

            nameField.Boost = 2.0f;

            TextField nameAltField = new TextField(_xx__xxxx_xxx____xxxxxx_, name, Field.Store.YES);

            nameAltField.Boost = 2.0f;

            TextField nameBoostField = new TextField(_x___x_x_xxxx___x_x__xxx, name, Field.Store.YES);

            nameBoostField.Boost = 12.0f;

            TextField nameAltBoostField = new TextField(___x_xx__x_xxx__xx___xxx, name, Field.Store.YES);

            nameAltBoostField.Boost = 12.0f;

            // The first Int32Field holds the constant that marks the record type; each builder
            // writes a different value (2, 3, 4 or 7) to the same field, so queries can filter by
            // it. Name and label are also indexed as initials via the helper below.
            Document document = new Document
            {
                new Int32Field( __xxxx_x__xx_x_x___xxx__, 2, Field.Store.NO)
                ,new StringField( _xxx_xx_xx__x_x__xx__x, brainId, Field.Store.NO)
                ,new Int32Field( _xx__x____x_____x__xxx_, category, Field.Store.YES)
                ,new StringField( _xxxx_x_xx_xx_xx_x, id, Field.Store.NO)
                ,nameField
                ,nameAltField
                ,nameBoostField
                ,nameAltBoostField
                ,new TextField( __x__xx_x_x___xxxxx_xx__, _xx__x__x__x_x__x__x_xx(name), Field.Store.YES)
                ,new TextField( _xx_xxxx___xx_x_____x__x, name, Field.Store.NO)
                ,new TextField( __x_x__x_________x, label, Field.Store.YES)
                ,new TextField( _xxxxx______xx_x_xxxxxxx, _xx__x__x__x_x__x__x_xx(label), Field.Store.YES)
                ,new Int32Field( _____xxxx_x___x_xx__xxx, kind, Field.Store.YES)
                ,new Int32Field( __x_x_____xx_____x_xxx, state, Field.Store.NO)
                ,new Int32Field( _x__xxx_xx_xxx__x____x__, acType, Field.Store.YES)
                ,new StringField( _x__xx___xxxxx_x_xxxx_x, typeId, Field.Store.YES)
                ,new TextField( __x__xxxx____xxxxx, linkedIds, Field.Store.YES)
                ,new Int64Field( __xxxxx_x__x__xxxxxxx__x, creationTicks, Field.Store.YES)
                ,new Int64Field( _______xxx_xxx___x_xx_, modificationTicks, Field.Store.YES)
                ,new Int64Field( _x_xx_____xxx__x__x_x_xx, indexTicks, Field.Store.YES)
            };
            // The document is only buffered by the writer; it becomes durable and searchable after
            // the timer-driven commit and refresh.
            _x__x__xx_____xx_xxxx__.AddDocument(document);
        }

        /// <summary>
        /// Builds a type-3 document. It has the same name fields and boosts as the type-2 builder,
        /// but no access-type or linked-ids field, and it stores kind under a different field name
        /// from the type-2 builder.
        /// </summary>
        private void _x_____x_x_xxxxxxx_xx_(string brainId, int category, string id, string name, string label, int kind, int state, string typeId, long creationTicks, long modificationTicks, long indexTicks)
        {
            if (_xxx__xx_xxxx_x___x___x_)
                return;

            TextField nameField = new TextField(_x_x_x_xx___x__xxx_xx_x_, name, Field.Store.YES);

            nameField.Boost = 2.0f;

            TextField nameAltField = new TextField(_xx__xxxx_xxx____xxxxxx_, name, Field.Store.YES);

            nameAltField.Boost = 2.0f;

            TextField nameBoostField = new TextField(_x___x_x_xxxx___x_x__xxx, name, Field.Store.YES);

            nameBoostField.Boost = 12.0f;

            TextField nameAltBoostField = new TextField(___x_xx__x_xxx__xx___xxx, name, Field.Store.YES);

            nameAltBoostField.Boost = 12.0f;

            // The initials field for the label is computed from whatever label the caller passes,
            // including the empty string the URL converter sends.
            Document document = new Document 
            {
                new Int32Field( __xxxx_x__xx_x_x___xxx__, 3, Field.Store.NO)
                ,new StringField( _xxx_xx_xx__x_x__xx__x, brainId, Field.Store.NO)
                ,new Int32Field( _xx__x____x_____x__xxx_, category, Field.Store.YES)
                ,new StringField( _xxxx_x_xx_xx_xx_x, id, Field.Store.NO)
                ,nameField
                ,nameAltField
                ,nameBoostField
                ,nameAltBoostField
                ,new TextField( __x__xx_x_x___xxxxx_xx__, _xx__x__x__x_x__x__x_xx(name), Field.Store.YES)
                ,new TextField( _xx_xxxx___xx_x_____x__x, name, Field.Store.NO)
                ,new TextField( __x_x__x_________x, label, Field.Store.YES)
                ,new TextField( _xxxxx______xx_x_xxxxxxx, _xx__x__x__x_x__x__x_xx(label), Field.Store.YES)
                ,new Int32Field( __xxx___x__xx_xx__xxx_x_, kind, Field.Store.YES)
                ,new Int32Field( __x_x_____xx_____x_xxx, state, Field.Store.NO)
                ,new StringField( _x__xx___xxxxx_x_xxxx_x, typeId, Field.Store.YES)
                ,new Int64Field( __xxxxx_x__x__xxxxxxx__x, creationTicks, Field.Store.YES)
                ,new Int64Field( _______xxx_xxx___x_xx_, modificationTicks, Field.Store.YES)
                ,new Int64Field( _x_xx_____xxx__x__x_x_xx, indexTicks, Field.Store.YES)
            };
            _x__x__xx_____xx_xxxx__.AddDocument(document);
        }

        /// <summary>
        /// Builds a type-4 document for a record that points at another id. The related id is an
        /// unstored StringField, so it is matched only as one exact term. There are no boost-12
        /// name fields, so these documents rank lower on name matches.
        /// </summary>
        private void ___xx__x_x_xx____x__xxxx(string brainId, int category, string id, string name, int relation, string relatedId, int state, string description, int acType, string format, string content, long creationTicks, long modificationTicks, long indexTicks)
        {
            if (_xxx__xx_xxxx_x___x___x_)
                return;

            TextField nameField = new TextField(_x_x_x_xx___x__xxx_xx_x_, name, Field.Store.YES);

            nameField.Boost = 2.0f;

            TextField nameAltField = new TextField(_xx__xxxx_xxx____xxxxxx_, name, Field.Store.YES);

            nameAltField.Boost = 2.0f;

            // Format is a StringField (one exact token) while content and description are
            // TextFields and are tokenized for full-text search.
            Document document = new Document 
            {
                new Int32Field( __xxxx_x__xx_x_x___xxx__, 4, Field.Store.NO)
                ,new StringField( _xxx_xx_xx__x_x__xx__x, brainId, Field.Store.NO)
                ,new Int32Field( _xx__x____x_____x__xxx_, category, Field.Store.YES)
                ,new StringField( _xxxx_x_xx_xx_xx_x, id, Field.Store.NO)
                ,nameField
                ,nameAltField
                ,new TextField( __x__xx_x_x___xxxxx_xx__, _xx__x__x__x_x__x__x_xx(name), Field.Store.YES)
                ,new TextField( _xx_xxxx___xx_x_____x__x, name, Field.Store.NO)
                ,new TextField( __xxxxxxx_x_xx_xx_x_x, description, Field.Store.YES)
                ,new Int32Field( __x____x__xx__xxxxxx_, relation, Field.Store.YES)
                ,new Int32Field( _x__xxx_xx_xxx__x____x__, acType, Field.Store.YES)
                ,new StringField( _xx__xx_________xxxx__xx, relatedId, Field.Store.NO)
                ,new Int32Field( __x_x_____xx_____x_xxx, state, Field.Store.NO)
                ,new StringField( _xx_x_xxxx_x__x___xx___, format, Field.Store.YES)
                ,new TextField( _xx____x__x__x_xxx_xx_xx, content, Field.Store.YES)
                ,new Int64Field( __xxxxx_x__x__xxxxxxx__x, creationTicks, Field.Store.YES)
                ,new Int64Field( _______xxx_xxx___x_xx_, modificationTicks, Field.Store.YES)
                ,new Int64Field( _x_xx_____xxx__x__x_x_xx, indexTicks, Field.Store.YES)
            };
            _x__x__xx_____xx_xxxx__.AddDocument(document);
        }

        /// <summary>
        /// Builds a type-7 document whose searchable content is the title and text combined into
        /// one field; only the boost-2 name fields are added.
        /// </summary>
        private void ________xxxxxxx____x_x_(string brainId, int category, string id, string name, string text, string title, int state, string description, int acType, long creationTicks, long modificationTicks, long indexTicks)
        {
            if (_xxx__xx_xxxx_x___x___x_)
                return;

            TextField nameField = new TextField(_x_x_x_xx___x__xxx_xx_x_, name, Field.Store.YES);

            nameField.Boost = 2.0f;

            TextField nameAltField = new TextField(_xx__xxxx_xxx____xxxxxx_, name, Field.Store.YES);

            nameAltField.Boost = 2.0f;

            // For example title "Notes" and text "buy milk" give "Notes:\nbuy milk", so words from
            // both the title and the text match the content field.
            String content = title + ":\n" + text;

            Document document = new Document
            {
                new Int32Field( __xxxx_x__xx_x_x___xxx__, 7, Field.Store.NO)
                ,new StringField( _xxx_xx_xx__x_x__xx__x, brainId, Field.Store.NO)
                ,new Int32Field( _xx__x____x_____x__xxx_, category, Field.Store.YES)
                ,new StringField( _xxxx_x_xx_xx_xx_x, id, Field.Store.NO)
                ,nameField
                ,nameAltField
                ,new TextField( __x__xx_x_x___xxxxx_xx__, _xx__x__x__x_x__x__x_xx(name), Field.Store.YES)
                ,new TextField( _xx_xxxx___xx_x_____x__x, name, Field.Store.NO)
                ,new TextField( __xxxxxxx_x_xx_xx_x_x, description, Field.Store.YES)
                ,new TextField( _xx____x__x__x_xxx_xx_xx, content, Field.Store.YES)
                ,new Int32Field( __x_x_____xx_____x_xxx, state, Field.Store.NO)
                ,new Int32Field( _x__xxx_xx_xxx__x____x__, acType, Field.Store.YES)
                ,new Int64Field( __xxxxx_x__x__xxxxxxx__x, creationTicks, Field.Store.YES)
                ,new Int64Field( _______xxx_xxx___x_xx_, modificationTicks, Field.Store.YES)
                ,new Int64Field( _x_xx_____xxx__x__x_x_xx, indexTicks, Field.Store.YES)
            };
            _x__x__xx_____xx_xxxx__.AddDocument(document);
        }

        /// <summary>
        /// Reduces text to the first character of each word, so a search on initials can find a
        /// multi-word name.
        /// </summary>
        private String _xx__x__x__x_x__x__x_xx(string text)
        {
            // Normalization happens before splitting, so the initials are taken from the
            // normalized form, not the raw input.
            string normalized = _xx_x_x_x_xxx___xx_x___x.__x_xx___xxxx__x___x_xxx.__xxxx_xx_x__xxxxxxx_xx(text);

            // Null or empty output from normalization takes the fallback branch and yields an
            // empty string instead of failing on Split.
            if (!string.IsNullOrEmpty(normalized)) 
            {
                // Split() with no arguments breaks on any whitespace, and runs of spaces create
                // empty entries, which the filter drops before word[0] is read. For example "new
                // york city" becomes new, york, city and then "nyc".
                return string.Join("", normalized.Split().Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));                
            }

            return "";
        }

        #endregion indexing

        #region commit

        /// <summary>
        /// Asks for a commit about five seconds later. Repeated calls before the timer fires are
        /// merged into that one commit.
        /// </summary>
        private void __xx_x_x__x______x_xx_()
        {
            // The pending flag is tested and set inside the same lock, so among concurrent callers
            // only the first creates a timer.
            lock (__x__xxx_x_xx__x__xx_xxx)
            {
                if (___x__x__xx___x_xxxxx__)
                     return;
                ___x__x__xx___x_xxxxx__ = true;
            }
            // cancel any earlier task that might not be done.
            if (_______x_____x____xxx_ != null)
            {
                // The previous timer has normally already fired, because the pending flag is
                // cleared only inside the commit. Unsubscribing before disposing keeps the old
                // instance from invoking the handler again.
                _______x_____x____xxx_.Elapsed -= ______xx___x_x__xxxxxx__;
                _______x_____x____xxx_.Dispose();
            }
            // AutoReset false makes the timer fire only once and Enabled true starts it at once.
            // Elapsed is raised on a thread-pool thread, so the commit runs off the caller's
            // thread.
            _______x_____x____xxx_ = new global::System.Timers.Timer(5000) { AutoReset = false, Enabled = true };
            _______x_____x____xxx_.Elapsed += ______xx___x_x__xxxxxx__;
        }

        private void ______xx___x_x__xxxxxx__(object sender, ElapsedEventArgs e)
        {
            _xx_x__x____x__x___x_xxx();
        }

        /// <summary>
        /// Runs the commit and refresh. The outer lock serializes commits, so two timers firing
        /// close together never commit at the same time.
        /// </summary>
        private void _xx_x__x____x__x___x_xxx()
        {
            if (_xxx__xx_xxxx_x___x___x_)
                return;
            // This method takes the outer lock before the pending-flag lock. Code that holds both
            // should take them in the same order.
            lock (_x_x_x____xx____xxxx___x)
            {
                // The flag is cleared before Commit rather than after, so a write that arrives
                // during the commit schedules a new timer instead of being left uncommitted until
                // some later write.
                lock (__x__xxx_x_xx__x__xx_xxx)
                {
                    ___x__x__xx___x_xxxxx__ = false;
                }

                // A matching call follows the refresh, so the commit and the refresh are bracketed
                // by the two calls.
                _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("\u0083¨£¸µ\u0097Ê\u0098\u0096dbv5oWKCLV(*zuL", "\u0007¡+ì"), System.Array.Empty<object>()), 612);

                // Commit makes every document added or deleted since the last commit durable.
                _x__x__xx_____xx_xxxx__.Commit();

                // MaybeRefresh lets searchers obtained after this point see the committed changes;
                // searchers already in use keep their old view.
                _xx_xx_x__x__xx__xxx__x_.MaybeRefresh();

                _x_xx_x__xxxx______x_x_._x_____xx______xx_x__x_x(_x_x_xxx__x____x_xx_xx.___x__xxx_____x__xxxxx__._xx_xxxx_xxx_xx_xxxxx_xx.____x_______xx____xxxx_x(__xxx_xxx_x_xx_xxx_x_x__("\u0080¥¼µ¶\u0092Í\u009D\u0095goi8|I@DW'=5y", ""), System.Array.Empty<object>()), 615);

                // Runs after the refresh, so it sees the index in its newly committed state.
                __xxx___x_xxx_x__xx();
            }
        }

        #endregion commit

        #region indexer
        /// <summary>
        /// Deletes by exact term on the id field. This works because the builders store ids as
        /// unanalyzed StringFields holding the same Guid.ToString() form used here.
        /// </summary>
        private void _x_x___xxxxxx____(Guid id)
        {
            if (_xxx__xx_xxxx_x___x___x_)
                return;
            _x__x__xx_____xx_xxxx__.DeleteDocuments(new Term(_xxxx_x_xx_xx_xx_x, id.ToString()));
        }

        private void _x__x___x_xx___xx___x__x(Guid brainId)
        {
            if (_xxx__xx_xxxx_x___x___x_)
                return;
            // Removes every document of the brain in one call, whatever its type marker, because
            // all four builders write the brain id field.
            _x__x__xx_____xx_xxxx__.DeleteDocuments(new Term(_xxx_xx_xx__x_x__xx__x, brainId.ToString()));
        }

        /// <summary>
        /// Flattens a thought into the type-2 builder's parameters.
        /// </summary>
        private void __xxx___x_xx___x_xxx_x_(_x_x__xxxx_xxxx_____x thought, __x__xxxxx_xx_xxxx__x_xx category, IEnumerable<Guid> linkedIds)
        {
            // A missing type id becomes an empty string, so the StringField is never built from
            // null.
            string typeId = thought.TypeId == null ? "" : thought.TypeId.Value.ToString();
            // Null linked ids produce an empty text; otherwise the Guids are joined with a
            // separator returned by the helper call.
            string linked = linkedIds==null?"": string.Join(__xxx_xxx_x_xx_xxx_x_x__("¡", ""), linkedIds);

            long creationTicks = thought.CreationDateTime.Ticks;
            long modificationTicks = thought.ModificationDateTime.Ticks;
            // The index time is taken now in UTC, while creation and modification ticks come from
            // the thought's own date values.
            long indexTicks = DateTime.UtcNow.Ticks;

            // A null label is passed as an empty string. The thought's state is cast to int before
            // it is indexed.
            __x_xxxx_x_xxx_x_xxx__(thought.BrainId.ToString(), ((int)category), thought.Id.ToString(), thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought._xx__xxx_x_xx__x_xxxx__, thought.ACType, typeId, linked, creationTicks, modificationTicks, indexTicks);
        }
        /// <summary>
        /// Indexes a thought as a type-3 document only when it has a search name and its kind is
        /// URL. Any other thought is ignored, with nothing deleted.
        /// </summary>
        private void __x_xxxx___x____xxxx_xx_(WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__xxxx__xxx__xx_xxx_xx_x thought, WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.__x__xxxxx_xx_xxxx__x_xx category)
        {
            // An empty or null search name ends the call here, so the builder is never called
            // without a name.
            if (string.IsNullOrEmpty(thought.NameForSearch))
                return;
            if (thought.Kind != WelreLio._xxxxx_xxxx__x_xx____x.__x__xx__x_xxxxxx_xx__x.____xxx__xx_x_xxxxxx_xx.URL)
                return;

            string typeId = thought.TypeId == null ? "" : thought.TypeId.Value.ToString();
            
            long creationTicks = thought.CreationDateTime.Ticks;
            long modificationTicks = thought.ModificationDateTime.Ticks;
            long indexTicks = DateTime.UtcNow.Ticks;

            // The label is always empty for these documents, so their label and label-initials
            // fields carry nothing searchable from the thought.
            _x_____x_x_xxxxxxx_xx_(thought.BrainId.ToString(), ((int)category), thought.Id.ToString(), thought.NameForSearch ?? "", "", (int)thought.Kind, (int)thought._xx__xxx_x_xx__x_xxxx__, typeId, creationTicks, modificationTicks, indexTicks);
        }

        #endregion indexer
    }
}
