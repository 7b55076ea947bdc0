/*
 * Builds Lucene documents for four kinds of records and hands them to the writer held in
 * _xx__xxxx__x_x_xxx____x_, which also deletes documents by an exact id or brain-id term. Every
 * builder and delete returns without touching the writer once IsClosed is true. Additions and
 * deletions are committed only when CommitChanges commits the writer and refreshes
 * searcherManager. ScheduleCommit arms a one-shot five-second timer that calls CommitChanges, and
 * a flag guarded by _xx_xx__xxxx__xxx__xx__x stops it from arming another timer until that commit
 * clears the flag.
 */
using Lucene.Net.Documents;
using Lucene.Net.Index;
using System;
using System.Linq;

namespace WelreLio.Indexing
{
    public partial class DocumentArchiver : ISearcher, IDisposable
    {
        /// <summary>
        /// Writes one thought record. The name goes into four stored, analysed fields, an unstored
        /// copy and an initials field, and the label gets its own text and initials fields. The
        /// state field is fixed at 2, which sets these documents apart from links (3), attachments
        /// (4) and notes (7). Brain id and id are StringFields, so each is indexed as one
        /// untokenised term that the delete methods can match exactly.
        /// </summary>
        private void AddThoughtDocument(string brainId, int category, string id,
            string name, string label, int kind, int status,
            int acType, string typeId, string tagIds, long created,
            long modified, long indexed)
        {
            // Once closed, the call is dropped silently rather than reaching the writer.
            if (IsClosed) return;

            // The same name is indexed at boost 2 in this pair and at boost 12 in the next pair,
            // so matches in the boost-12 fields weigh more.
            var firstNameField = new TextField(________xx___xx__xxxx_, name, Field.Store.YES) {
                Boost = 2.0f
            };
            var secondNameField = new TextField(_x__xxxx_xxx__x____xx__x, name, Field.Store.YES) {
                Boost = 2.0f
            };
            var firstBoostedField = new TextField(_x__x____x__xx__x_x___xx, name, Field.Store.YES) {
                Boost = 12.0f
            };
            var secondBoostedField = new TextField(_x_x_x_____xx__xx____xx, name, Field.Store.YES) {
                Boost = 12.0f
            };
            // Fields stored with Field.Store.NO, such as state, brain id, id and status, can be
            // searched on but are not returned with a hit.
            var document = new Document {
                new Int32Field(StateFieldName, 2, Field.Store.NO),
                new StringField(guidField, brainId, Field.Store.NO),
                new Int32Field(___xx_xxxxxxxx_xxxx__x_x, category, Field.Store.YES),
                new StringField(IdFieldName, id, Field.Store.NO),
                firstNameField,
                secondNameField,
                firstBoostedField,
                secondBoostedField,
                new TextField(__xx_x______x_x__x_xx__x, GetInitials(name), Field.Store.YES),
                new TextField(___xxx______xxxx_____xx, name, Field.Store.NO),
                new TextField(____xx_xxx____x___xx___, label, Field.Store.YES),
                new TextField(__xx__xxx_xx__xx_xxx_x_, GetInitials(label), Field.Store.YES),
                new Int32Field(___xxx_____xx__xxx_____, kind, Field.Store.YES),
                new Int32Field(statusField, status, Field.Store.NO),
                new Int32Field(_xx_x_x_x_x_x_x_x_x__xx_, acType, Field.Store.YES),
                new StringField(______x___xx_xxxxx_xx_x, typeId, Field.Store.YES),
                new TextField(_xxxxx__x______x_xx__xx, tagIds, Field.Store.YES),
                new Int64Field(_xxx_x___x__x_x_x__xx__x, created, Field.Store.YES),
                new Int64Field(_x__x____xx__x__xxxxx__x, modified, Field.Store.YES),
                new Int64Field(_____x_x_x_x__x___x_x_x, indexed, Field.Store.YES),
            };
            // Nothing is committed here; the document waits for CommitChanges.
            _xx__xxxx__x_x_xxx____x_.AddDocument(document);
        }

        /// <summary>
        /// Same layout as a thought document but with state 3, the link kind in place of the
        /// thought kind, and no acType or tag field.
        /// </summary>
        private void AddLinkDocument(string brainId, int category, string id, string name,
            string label, int linkKind, int status, string typeId,
            long created, long modified, long indexed)
        {
            if (IsClosed) return;

            var firstNameField = new TextField(________xx___xx__xxxx_, name, 
                Field.Store.YES) {
                Boost = 2.0f
            };
            
            var secondNameField = new TextField(_x__xxxx_xxx__x____xx__x, name, 
                Field.Store.YES) { Boost = 2.0f
            };
            
            var firstBoostedField = new TextField(_x__x____x__xx__x_x___xx, name,
                Field.Store.YES) { Boost = 12.0f
            };
            
            var secondBoostedField = new TextField(_x_x_x_____xx__xx____xx, name,
                Field.Store.YES) { Boost = 12.0f
            };

            var document = new Document {
                new Int32Field(StateFieldName, 3, Field.Store.NO),
                new StringField(guidField, brainId, Field.Store.NO),
                new Int32Field(___xx_xxxxxxxx_xxxx__x_x, category, Field.Store.YES),
                new StringField(IdFieldName, id, Field.Store.NO),
                firstNameField,
                secondNameField,
                firstBoostedField,
                secondBoostedField,
                new TextField(__xx_x______x_x__x_xx__x, GetInitials(name), Field.Store.YES),
                new TextField(___xxx______xxxx_____xx, name, Field.Store.NO),
                new TextField(____xx_xxx____x___xx___, label, Field.Store.YES),
                new TextField(__xx__xxx_xx__xx_xxx_x_, GetInitials(label), Field.Store.YES),
                new Int32Field(_xx_x_x_xxxxxxxxxx____xx, linkKind, Field.Store.YES),
                new Int32Field(statusField, status, Field.Store.NO),
                new StringField(______x___xx_xxxxx_xx_x, typeId, Field.Store.YES),
                new Int64Field(_xxx_x___x__x_x_x__xx__x, created, Field.Store.YES),
                new Int64Field(_x__x____xx__x__xxxxx__x, modified, Field.Store.YES),
                new Int64Field(_____x_x_x_x__x___x_x_x, indexed, Field.Store.YES),
            };
            _xx__xxxx__x_x_xxx____x_.AddDocument(document);
        }

        /// <summary>
        /// Attachments get only the boost-2 name pair, add location, item type, format and content
        /// fields, and carry the parent id as an exact, unstored term; state is 4.
        /// </summary>
        private void AddAttachmentDocument(string brainId, int category, 
            string id, string name, int itemType,
            string parentId, int status, string location, 
            int acType, string format, string content, 
            long created, long modified, long indexed)
        {
            if (IsClosed) return;

            var firstNameField = new TextField(________xx___xx__xxxx_, name, Field.Store.YES) {
                Boost = 2.0f
            };
            var secondNameField = new TextField(_x__xxxx_xxx__x____xx__x, name, Field.Store.YES) {
                Boost = 2.0f
            };
            var document = new Document {
                new Int32Field(StateFieldName, 4, Field.Store.NO),
                new StringField(guidField, brainId, Field.Store.NO),
                new Int32Field(___xx_xxxxxxxx_xxxx__x_x, category, Field.Store.YES),
                new StringField(IdFieldName, id, Field.Store.NO),
                firstNameField,
                secondNameField,
                new TextField(__xx_x______x_x__x_xx__x, GetInitials(name), Field.Store.YES),
                new TextField(___xxx______xxxx_____xx, name, Field.Store.NO),
                new TextField(___x_xxx__x_xxx_xx_x__xx, location, Field.Store.YES),
                new Int32Field(_x_xxx__xx__xx_x_xxx__x_, itemType, Field.Store.YES),
                new Int32Field(_xx_x_x_x_x_x_x_x_x__xx_, acType, Field.Store.YES),
                new StringField(ParentFieldName, parentId, Field.Store.NO),
                new Int32Field(statusField, status, Field.Store.NO),
                new StringField(___x_x_____xx____xxx_xxx, format, Field.Store.YES),
                new TextField(_x___x_____xxx___x__xxxx, content, Field.Store.YES),
                new Int64Field(_xxx_x___x__x_x_x__xx__x, created, Field.Store.YES),
                new Int64Field(_x__x____xx__x__xxxxx__x, modified, Field.Store.YES),
                new Int64Field(_____x_x_x_x__x___x_x_x, indexed, Field.Store.YES),
            };
            _xx__xxxx__x_x_xxx____x_.AddDocument(document);
        }

        /// <summary>
        /// Notes use state 7 and have no label, type or tag fields; title and body are indexed only
        /// as one combined content field.
        /// </summary>
        private void AddNoteDocument(string brainId, int category, string id,
            string name, string body, string title, int status,
            string location, int acType, long created, long modified,
            long indexed)
        {
            if (IsClosed) return;

            var firstNameField = new TextField(________xx___xx__xxxx_, name, Field.Store.YES) {
                Boost = 2.0f
            };
            var secondNameField = new TextField(_x__xxxx_xxx__x____xx__x,  name, Field.Store.YES) {
                Boost = 2.0f
            };
            // Title comes first, then a separator from DecodeString, then the body; a null title
            // or body adds nothing, because C# concatenation treats null as empty.
            var content = title + DecodeString("a", "++þë") + body;
            var document = new Document {
                new Int32Field(StateFieldName, 7, Field.Store.NO),
                new StringField(guidField, brainId, Field.Store.NO),
                new Int32Field(___xx_xxxxxxxx_xxxx__x_x, category, Field.Store.YES),
                new StringField(IdFieldName, id, Field.Store.NO),
                firstNameField,
                secondNameField,
                new TextField(__xx_x______x_x__x_xx__x, GetInitials(name), Field.Store.YES),
                new TextField(___xxx______xxxx_____xx, name, Field.Store.NO),
                new TextField(___x_xxx__x_xxx_xx_x__xx, location, Field.Store.YES),
                new TextField(_x___x_____xxx___x__xxxx, content, Field.Store.YES),
                new Int32Field(statusField, status, Field.Store.NO),
                new Int32Field(_xx_x_x_x_x_x_x_x_x__xx_, acType, Field.Store.YES),
                new Int64Field(_xxx_x___x__x_x_x__xx__x, created, Field.Store.YES),
                new Int64Field(_x__x____xx__x__xxxxx__x, modified, Field.Store.YES),
                new Int64Field(_____x_x_x_x__x___x_x_x, indexed, Field.Store.YES),
            };
            _xx__xxxx__x_x_xxx____x_.AddDocument(document);
        }

        /// <summary>
        /// Returns the first character of each word of the normalised text.
        /// </summary>
        private string GetInitials(string value)
        {
            string normalized = WelreLio._x_x___xxx_xxx___x_xxx_x._xxxx_x_x__xxx__xxxx_xx.TextNormalizer(value);
            // Split with an empty separator array splits on white space, and empty entries are
            // dropped, so if the normaliser returns "deep river  delta" the result is "drd"; an
            // empty or null normalised value gives "".
            if (!string.IsNullOrEmpty(normalized))
                return string.Join("", normalized.Split(new char[0] { }).Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));
            return "";
        }

        #region Threading

        /// <summary>
        /// Starting from the setup of this message, wait for 5 seconds before performing an operation.
        /// </summary>
        private void ScheduleCommit()
        {
            // Checking and setting the flag under one lock means only one of several concurrent
            // callers goes on to create a timer.
            lock (_xx_xx__xxxx__xxx__xx__x)
            {
                if (_x_x_xxx_x__x____xx__x__) return;
                _x_x_xxx_x__x____xx__x__ = true;
            }

            // An earlier timer is unhooked from OnCommitTimerElapsed and disposed before the field
            // is replaced.
            if (_x__xxx__xxxxx_____x__x_ != null) {
                _x__xxx__xxxxx_____x__x_.Elapsed -= OnCommitTimerElapsed;
                _x__xxx__xxxxx_____x__x_.Dispose();
            }

            // AutoReset false makes the timer fire once, five seconds after this call.
            _x__xxx__xxxxx_____x__x_ = new System.Timers.Timer(5 * 1000)
            {
                AutoReset = false,
                Enabled = true,
            };
            _x__xxx__xxxxx_____x__x_.Elapsed += OnCommitTimerElapsed;
        }

        private void OnCommitTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            CommitChanges();
        }

        /// <summary>
        /// When reached through the timer, this runs on a thread-pool thread. Holding
        /// _x_xx_xx__xxxxx_xx_x__xx keeps two commits from overlapping; any code that takes both
        /// locks must take this one before the flag lock.
        /// </summary>
        private void CommitChanges()
        {
            if (IsClosed) return;

            lock (_x_xx_xx__xxxxx_xx_x__xx)
            {
                // The flag is cleared before committing, so a ScheduleCommit arriving during the
                // commit arms a new timer and its changes get a commit of their own.
                lock (_xx_xx__xxxx__xxx__xx__x)
                {
                    _x_x_xxx_x__x____xx__x__ = false;
                }
                logger._x____xxx__xxxxxxxx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.Messages.Format(DecodeString("__x", "ØÕâM»W0"),
                    Array.Empty<object>()), 611);

                // Commit runs first, and MaybeRefresh then asks searcherManager to reopen so that
                // later searches see the new index state.
                _xx__xxxx__x_x_xxx____x_.Commit();
                searcherManager.MaybeRefresh();
                logger._x____xxx__xxxxxxxx_x(WelreLio._xx_xx__xx__xxxxx_x_xx__.__x_xx__x_x__x_x___x_xx.Messages.Format(DecodeString("çÄßÔ©³î¼²\u0087\u008F\u0089ØchcepF^T\u0016", "\u0095RéÒlÎë\u001C"),
                    Array.Empty<object>()), 614);

                _x__x__xx_xx__xxxxxxx();
            }
        }

        #endregion

        /// <summary>
        /// Deletes documents whose id term equals the Guid's default ToString() text, so they must
        /// have been added with that same text form.
        /// </summary>
        private void DeleteDocumentsById(System.Guid id)
        {
            if (IsClosed) return;

            _xx__xxxx__x_x_xxx____x_.DeleteDocuments(new Lucene.Net.Index.Term(IdFieldName, id.ToString()));
        }

        /// <summary>
        /// Removes every document of one brain, since every builder writes brainId into guidField
        /// as an exact term.
        /// </summary>
        private void DeleteDocumentsByGuid(System.Guid guid)
        {
            if (IsClosed) return;

            _xx__xxxx__x_x_xxx____x_.DeleteDocuments(new Lucene.Net.Index.Term(guidField, guid.ToString()));
        }

        /// <summary>
        /// Flattens a thought into the values AddThoughtDocument takes, with enums cast to int and
        /// dates passed as DateTime ticks.
        /// </summary>
        private void AddThought(WelreLio._xx_xx_x___xxx_x_xx__.FetchMode.Thought thought, WelreLio._xx_xx_x___xxx_x_xx__.FetchMode.ThoughtCategory category, System.Collections.Generic.IEnumerable<System.Guid> tagIds)
        {
            // A missing type id becomes an empty string rather than null, as do missing tags and
            // label.
            string typeId = thought.TypeId != null ? thought.TypeId.Value.ToString() : "";
            string tags = tagIds == null ? "" : string.Join(DecodeString("È", "éL×Ú"), tagIds);

            var created = thought.CreationDateTime.Ticks;
            var modified = thought.ModificationDateTime.Ticks;
            var indexed = System.DateTime.UtcNow.Ticks;

            AddThoughtDocument(thought.BrainId.ToString(),
                (int)category,
                thought.Id.ToString(),
                thought.NameForSearch,
                thought.Label ?? "",
                (int)thought.Kind,
                (int)thought._x_xx_xx_x_xx_x_____xx,
                (int)thought.ACType,
                typeId,
                tags,
                created,
                modified,
                indexed
                );
        }

        /// <summary>
        /// XORs each character with a mask that starts at the sum of the first four key characters,
        /// cast to char, grows by 7 per position and is taken modulo 255. For key "ABCD" the seed
        /// is 65+66+67+68 = 266, so position 0 uses 266 % 255 = 11 and position 1 uses 273 % 255 =
        /// 18. A key shorter than four characters throws, and since XOR undoes itself, running the
        /// result again with the same key returns the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)((int)chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
