/*
 * Builds Lucene documents for four kinds of records and adds them to a shared index writer. It
 * also deletes documents by record id or by brain id, and batches commits through a one-shot
 * timer. Each builder stamps its document with an integer kind marker (2, 3, 4 or 7) next to the
 * brain id, scope and record id, so one index holds every kind and the stored marker tells them
 * apart. Two wrappers flatten thought and tag objects into the argument lists the builders take.
 * The scheduling method arms a 5-second timer whose callback commits the writer and refreshes the
 * searcher under locks.
 */
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Search;
using Lucene.Net.Store;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using WelreLio.__xxxxxxx______xx_xx__xx;
using WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___;
using WelreLio._xxx_x_x_xxx__xxxx__x_xx._xx_xxxxxxx__x_x_xx_x_x;
using WelreLio._xxx_xx_x_x__xxx__xx_x_.__xxx_x_xx_xx_x_xxxx_;
using WelreLio._xxxx_x_xx__xxx_xx__xx_x.__x_xxx___x_x___x_x__;



namespace WelreLio._xxxx_x_xx__xxx_xx__xx_x.__xxx_x_xx_xx_x_xxxx_
{
    public partial class _xx__x_x_x_x____x_xx_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Builds and adds a kind-2 document. It carries name, acronym, label and tag-id text,
        /// along with numeric kind, state, access type and the three tick timestamps. Only the
        /// marker, brain id, id, display name and state use Store.YES, so only those can be read
        /// back from a hit. The other fields can be matched but not retrieved.
        /// </summary>
        private void _________x_x_x_x_xxx___x(string brainId, int scope, string thoughtId, string name, string label, int kind, int state, int acType, string typeId, string tagIds, long creationTicks, long modificationTicks, long indexedTicks)
        {
            // Every add and delete method returns without touching the writer while this shared
            // flag is set.
            if (_xxx__xx_x_xx___xx_x__x) { return; }

            // The name is indexed four times: two plain fields with boost 2 and two exact-name
            // fields with boost 12. A name match in the exact fields therefore adds more to the
            // score than the same match in the plain fields.
            var nameField = new TextField(_x_x___xx___xxx_____x___, name, Field.Store.NO) { Boost = 2f };
            var nameFieldAlt = new TextField(_xxx___x_xxxxx__xx_x__xx, name, Field.Store.NO) { Boost = 2f };
            var exactNameField = new TextField(____xx__x_x_xx_xx___x__, name, Field.Store.NO) { Boost = 12f };
            var exactNameFieldAlt = new TextField(__x__x__xxx___x___xxxx, name, Field.Store.NO) { Boost = 12f };



            // StringField values are indexed as one untokenized term, so ids match only in their
            // exact string form. TextField values are analyzed into searchable tokens.
            var document = new Document
            {
                new Int32Field(_xx__xx_x__xx__xxxxxxxx, 2, Field.Store.YES),
                new StringField(__x_xx__xxxx_____xx_xx, brainId, Field.Store.YES),
                new Int32Field(___x_xxxx_x____x___x____, scope, Field.Store.NO),
                new StringField(__x_x_xx___x_x__x__x__x_, thoughtId, Field.Store.YES),
                nameField,
                nameFieldAlt,
                exactNameField,
                exactNameFieldAlt,
                new TextField(___x_xxxx_xx__xx__xx_xxx, __x__xxxxxxxx___x_x_xx(name), Field.Store.NO),
                new TextField(___x___x_xx_x___, name, Field.Store.YES),
                new TextField(_xx_x_xxxx_xxxx_x__xxx, label, Field.Store.NO),
                new TextField(_x_xxx___x__xx____x_xx_x, __x__xxxxxxxx___x_x_xx(label), Field.Store.NO),
                new Int32Field(___x_x___x__xx__x_x_xxx, kind, Field.Store.NO),
                new Int32Field(_x_____xxxxx__xx__x__x_x, state, Field.Store.YES),
                new Int32Field(_x__x__x___x__x_x___x__, acType, Field.Store.NO),
                new StringField(__xxxx____xxx___xx__x_, typeId, Field.Store.NO),
                new TextField(_xxxxx__x_xxx___xxx_____, tagIds, Field.Store.NO),
                new Int64Field(__xx___xxxxxx_x__x_x_x_, creationTicks, Field.Store.NO),
                new Int64Field(_x_xx_x__x_x____xxx, modificationTicks, Field.Store.NO),
                new Int64Field(_xx__xx____x_xxx_xx_xxxx, indexedTicks, Field.Store.NO)
            };
            // The added document only reaches the commit and searcher refresh when the commit
            // method later runs.
            __xxxx_______xxxx_x_xxx.AddDocument(document);
        }

        /// <summary>
        /// Builds a kind-3 document. It has the same name, acronym and label fields as kind 2, but
        /// it puts kind in a separate field and has no access-type or tag-id fields.
        /// </summary>
        private void _________xx__x_xx_xxx__(string brainId, int scope, string tagId, string name, string label, int kind, int state, string typeId, long creationTicks, long modificationTicks, long indexedTicks)
        {
            if (_xxx__xx_x_xx___xx_x__x) { return; }

            var nameField = new TextField(_x_x___xx___xxx_____x___, name, Field.Store.NO) { Boost = 2f };
            var nameFieldAlt = new TextField(_xxx___x_xxxxx__xx_x__xx, name, Field.Store.NO) { Boost = 2f };
            var exactNameField = new TextField(____xx__x_x_xx_xx___x__, name, Field.Store.NO) { Boost = 12f };
            var exactNameFieldAlt = new TextField(__x__x__xxx___x___xxxx, name, Field.Store.NO) { Boost = 12f };

            var document = new Document
            {
                new Int32Field(_xx__xx_x__xx__xxxxxxxx, 3, Field.Store.YES),
                new StringField(__x_xx__xxxx_____xx_xx, brainId, Field.Store.YES),
                new Int32Field(___x_xxxx_x____x___x____, scope, Field.Store.NO),
                new StringField(__x_x_xx___x_x__x__x__x_, tagId, Field.Store.YES),
                nameField,
                nameFieldAlt,
                exactNameField,
                exactNameFieldAlt,
                new TextField(___x_xxxx_xx__xx__xx_xxx, __x__xxxxxxxx___x_x_xx(name), Field.Store.NO),
                new TextField(___x___x_xx_x___, name, Field.Store.YES),
                new TextField(_xx_x_xxxx_xxxx_x__xxx, label, Field.Store.NO),
                new TextField(_x_xxx___x__xx____x_xx_x, __x__xxxxxxxx___x_x_xx(label), Field.Store.NO),
                new Int32Field(_x____xx__xxxx___x_xxx_x, kind, Field.Store.NO),
                new Int32Field(_x_____xxxxx__xx__x__x_x, state, Field.Store.YES),
                new StringField(__xxxx____xxx___xx__x_, typeId, Field.Store.NO),
                new Int64Field(__xx___xxxxxx_x__x_x_x_, creationTicks, Field.Store.NO),
                new Int64Field(_x_xx_x__x_x____xxx, modificationTicks, Field.Store.NO),
                new Int64Field(_xx__xx____x_xxx_xx_xxxx, indexedTicks, Field.Store.NO)
            };
            __xxxx_______xxxx_x_xxx.AddDocument(document);
        }

        /// <summary>
        /// Builds a kind-4 document. It has only the plain boosted name fields and no exact-name or
        /// label fields. It adds content, entry type, access type, reference and description, and
        /// stores the related thought id in its own retrievable field, apart from the entry's own
        /// id.
        /// </summary>
        private void _x__x__xx__x_x_x_xxxx_x(string brainId, int scope, string entryId, string name, int entryType, string thoughtId, int state, string content, int acType, string reference, string description, long creationTicks, long modificationTicks, long indexedTicks)
        {

            if (_xxx__xx_x_xx___xx_x__x) { return; }
            var nameField = new TextField(_x_x___xx___xxx_____x___, name, Field.Store.NO) { Boost = 2f };
            var nameFieldAlt = new TextField(_xxx___x_xxxxx__xx_x__xx, name, Field.Store.NO) { Boost = 2f };

            var document = new Document
            {
                new Int32Field(_xx__xx_x__xx__xxxxxxxx, 4, Field.Store.YES),
                new StringField(__x_xx__xxxx_____xx_xx, brainId, Field.Store.YES),
                new Int32Field(___x_xxxx_x____x___x____, scope, Field.Store.NO),
                new StringField(__x_x_xx___x_x__x__x__x_, entryId, Field.Store.YES),
                nameField,
                nameFieldAlt,
                new TextField(___x_xxxx_xx__xx__xx_xxx, __x__xxxxxxxx___x_x_xx(name), Field.Store.NO),
                new TextField(___x___x_xx_x___, name, Field.Store.YES),
                new TextField(_xxx_x____x___xx, content, Field.Store.NO),
                new Int32Field(_xx_x_x__x_x_x_x_xxx_x__, entryType, Field.Store.NO),
                new Int32Field(_x__x__x___x__x_x___x__, acType, Field.Store.NO),
                new StringField(_xx_x__xxx_xxxxx_xxxx_x, thoughtId, Field.Store.YES),
                new Int32Field(_x_____xxxxx__xx__x__x_x, state, Field.Store.YES),
                new StringField(_x__xx___xxxxxx_xx__xxx_, reference, Field.Store.NO),
                new TextField(_xxxxx_x__xx_xx___x__x, description, Field.Store.NO),
                new Int64Field(__xx___xxxxxx_x__x_x_x_, creationTicks, Field.Store.NO),
                new Int64Field(_x_xx_x__x_x____xxx, modificationTicks, Field.Store.NO),
                new Int64Field(_xx__xx____x_xxx_xx_xxxx, indexedTicks, Field.Store.NO)
            };
            __xxxx_______xxxx_x_xxx.AddDocument(document);
        }

        /// <summary>
        /// Builds a kind-7 document whose description field holds prefix and suffix joined by a
        /// separator string from the decoding helper, so text from both ends is searchable in one
        /// field.
        /// </summary>
        private void _____x_x___x_xx_xxx_x_x(string brainId, int scope, string entryId, string name, string suffix, string prefix, int state, string content, int acType, long creationTicks, long modificationTicks, long indexedTicks)
        {
            if (_xxx__xx_x_xx___xx_x__x) { return; }

            var nameField = new TextField(_x_x___xx___xxx_____x___, name, Field.Store.NO) { Boost = 2f };
            var nameFieldAlt = new TextField(_xxx___x_xxxxx__xx_x__xx, name, Field.Store.NO) { Boost = 2f };

            var combined = prefix + _xx_xx__x_____x___xxx_x("µ", "Z8;Ç\u0096`½¢{\u0080") + suffix;

            var document = new Document
            {
                new Int32Field(_xx__xx_x__xx__xxxxxxxx, 7, Field.Store.YES),
                new StringField(__x_xx__xxxx_____xx_xx, brainId, Field.Store.YES),
                new Int32Field(___x_xxxx_x____x___x____, scope, Field.Store.NO),
                new StringField(__x_x_xx___x_x__x__x__x_, entryId, Field.Store.YES),
                nameField,
                nameFieldAlt,
                new TextField(___x_xxxx_xx__xx__xx_xxx, __x__xxxxxxxx___x_x_xx(name), Field.Store.NO),
                new TextField(___x___x_xx_x___, name, Field.Store.YES),
                new TextField(_xxx_x____x___xx, content, Field.Store.NO),
                new TextField(_xxxxx_x__xx_xx___x__x, combined, Field.Store.NO),
                new Int32Field(_x_____xxxxx__xx__x__x_x, state, Field.Store.YES),
                new Int32Field(_x__x__x___x__x_x___x__, acType, Field.Store.NO),
                new Int64Field(__xx___xxxxxx_x__x_x_x_, creationTicks, Field.Store.NO),
                new Int64Field(_x_xx_x__x_x____xxx, modificationTicks, Field.Store.NO),
                new Int64Field(_xx__xx____x_xxx_xx_xxxx, indexedTicks, Field.Store.NO)
            };
            __xxxx_______xxxx_x_xxx.AddDocument(document);
        }


        /// <summary>
        /// Returns the first character of each whitespace-separated word of the normalized text.
        /// For "big red fox" it returns "brf". Empty words left by runs of spaces are filtered out
        /// before indexing into word[0].
        /// </summary>
        private string __x__xxxxxxxx___x_x_xx(string text)
        {
            var normalized = _xx_xx_x_xx_x_x_xxxxx_x.__xx__xx___xxxx__xx_xx_(text);
            if (!string.IsNullOrEmpty(normalized))
            {
                return string.Join("", normalized.Split().Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));
            }
            // A null or empty normalized result gives an empty acronym rather than null.
            return "";
        }


        /// <summary>
        /// Arms a one-shot commit timer unless one is already pending. Calls made while the flag is
        /// set return at once. A burst of changes therefore yields one commit, 5 seconds after the
        /// first change in the burst.
        /// </summary>
        private void _x_x_xxxx__x__xxx_x_xx_x()
        {
            // The check and set happen together under the lock so that two threads cannot both arm
            // a timer.
            lock (__xx_x_xxxxx_xx________x)
            {
                if (_________xx_xxxx_x___x_) { return; }
                _________xx_xxxx_x___x_ = true;
            }

            // The old timer is unhooked before disposal so a stale timer cannot fire the commit
            // again.
            if (___xx__xxx__xxxx__xxx___ != null)
            {
                ___xx__xxx__xxxx__xxx___.Elapsed -= ____x__xx_x___xxx_x__xx_;
                ___xx__xxx__xxxx__xxx___.Dispose();
            }
            // AutoReset false makes the timer fire Elapsed once, 5000 ms after creation.
            ___xx__xxx__xxxx__xxx___ = new System.Timers.Timer(5000) { AutoReset = false, Enabled = true };
            ___xx__xxx__xxxx__xxx___.Elapsed += ____x__xx_x___xxx_x__xx_;
        }

        /// <summary>
        /// Timer callback that runs the commit; System.Timers raises Elapsed on a thread-pool
        /// thread.
        /// </summary>
        private void ____x__xx_x___xxx_x__xx_(object sender, System.Timers.ElapsedEventArgs e)
        {
            _xx_xxx_x______x_x__x_();
        }

        /// <summary>
        /// Commits the writer and refreshes the searcher. The outer lock makes concurrent commits
        /// run one at a time. The inner lock is the same one the scheduler takes, and it is always
        /// taken second here.
        /// </summary>
        private void _xx_xxx_x______x_x__x_()
        {
            if (_xxx__xx_x_xx___xx_x__x) { return; }

            lock (_x__x_xx_x___x_______xx)
            {
                lock (__xx_x_xxxxx_xx________x)
                {
                    // The pending flag is cleared before Commit. A change scheduled while the
                    // commit runs then arms a fresh timer instead of being folded into a commit
                    // that may already have started.
                    _________xx_xxxx_x___x_ = false;
                }
                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__($"#3 *************************     UPDATING geld index  ");
                // Persists all adds and deletes buffered since the last commit.
                __xxxx_______xxxx_x_xxx.Commit();
                // Asks the searcher holder to refresh after the commit so that later searches can
                // see the new index contents.
                _x__x__xx_x_xx_x___xx__.MaybeRefresh();

                ____xxx_x_x___x_x_xx_x._x_xxx_x_xx_xx__x__xx__(_x____xx__x_xx_x_xx___xx.__xxx__xxx_xx______xx__(_xx_xx__x_____x___xxx_x("îÛÖ¯\u00A0¤÷·\u008B\u0088\u0096\u0082\"j\u007FznIIG_o", "û1Ó¬\u0017\u0019÷÷"), Array.Empty<object>()));
                _xxx__xxxx_xxx___x__();
            }
        }


        /// <summary>
        /// Removes every document whose id field equals the Guid's default string form. That covers
        /// any kind, since kinds 2, 3, 4 and 7 all store their own id in this field.
        /// </summary>
        private void _xxx_xx_xx___xxxx___x__x(Guid id)
        {
            if (_xxx__xx_x_xx___xx_x__x) { return; }
            __xxxx_______xxxx_x_xxx.DeleteDocuments(new Term(__x_x_xx___x_x__x__x__x_, id.ToString()));
        }
        /// <summary>
        /// Removes every document of the given brain, whatever its kind.
        /// </summary>
        private void ___xxxxx___xx__x_xxx_x_(Guid brainId)
        {
            if (_xxx__xx_x_xx___xx_x__x) { return; }
            __xxxx_______xxxx_x_xxx.DeleteDocuments(new Term(__x_xx__xxxx_____xx_xx, brainId.ToString()));
        }


        /// <summary>
        /// Flattens a thought into the kind-2 builder's arguments. A null TypeId becomes an empty
        /// string, and so do a null tag list and a null label. Scope and enum values are cast to
        /// int.
        /// </summary>
        private void _xx__xxx____xx_x_x_x___x(__x_xxxxxx_xxxx___x___.___x______x_xx__x__x__ thought, __x_xxxxxx_xxxx___x___._x_xxxx_xxx__x__xx___xxx scope, IEnumerable<Guid> tagIds)
        {
            var typeId = !thought.TypeId.HasValue ? "" : thought.TypeId.Value.ToString();
            // Tag ids are joined with a separator from the decoding helper into one text field.
            // For example, two Guids become a single string with the separator between them.
            var joinedTagIds = tagIds == null ? "" : string.Join(_xx_xx__x_____x___xxx_x("|", "c¾aØ$Rî¶\u001B\u00171xì"), tagIds);
            var creationTicks = thought.CreationDateTime.Ticks;
            var modificationTicks = thought.ModificationDateTime.Ticks;
            // The indexing time is taken from the UTC clock at call time, whereas creation and
            // modification ticks come from the thought itself.
            var indexedTicks = DateTime.UtcNow.Ticks;
            _________x_x_x_x_xxx___x(thought.BrainId.ToString(), (int)scope, thought.Id.ToString(), thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought.__xxxxx____x__xx_xx_xxx, thought.ACType, typeId, joinedTagIds, creationTicks, modificationTicks, indexedTicks);
        }

        /// <summary>
        /// Flattens a tag into the kind-3 builder's arguments. The label is always passed as an
        /// empty string.
        /// </summary>
        private void __xxx__xxxxxx_xxxx_x_(__x_xxxxxx_xxxx___x___._xx___xxxxxxxx_xx__x__xx tag, _x_xxxx_xxx__x__xx___xxx scope)
        {
            // Tags with an empty search name, or whose Kind is not Tag, are skipped and never
            // indexed.
            if (string.IsNullOrEmpty(tag.NameForSearch) || tag.Kind != _x___x_xxx_x_xx_xx_x_xx_.Tag) { return; }

            var typeId = !tag.TypeId.HasValue ? "" : tag.TypeId.Value.ToString();
            var creationTicks = tag.CreationDateTime.Ticks;
            var modificationTicks = tag.ModificationDateTime.Ticks;


            var indexedTicks = DateTime.UtcNow.Ticks;
            _________xx__x_xx_xxx__(tag.BrainId.ToString(), (int)scope, tag.Id.ToString(), tag.NameForSearch ?? "", "", (int)tag.Kind, (int)tag.__xxxxx____x__xx_xx_xxx, typeId, creationTicks, modificationTicks, indexedTicks);
        }
    }
}
