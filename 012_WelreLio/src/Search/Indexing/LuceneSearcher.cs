/*
 * Turns thoughts, links, attachments and files into Lucene documents on a shared index writer,
 * deletes them by id or by brain, and batches commits behind a one-shot timer. IndexThought and
 * IndexLink flatten an entity into strings, ticks and integers, then call the matching Add method.
 * Each Add method tags its document with its own doc-type constant and copies the name into
 * several analyzed fields. Writes reach searchers only after CommitNow commits and refreshes the
 * searcher manager, and ScheduleCommit folds many writes into one commit five seconds later. The
 * Add, Delete and commit methods do nothing once _disposed is set.
 */
using Lucene.Net.Documents;
using Lucene.Net.Index;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using WelreLio.Core.Entities;
using WelreLio.Sys.Text;
using WelreLio.Text;
using Timer = System.Timers.Timer;

namespace WelreLio.Search.Indexing
{
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Writes one thought as a doc-type 2 document. The name goes into four fields, and the
        /// keyword and start fields carry a boost of 12, six times the boost of 2 on the plain and
        /// stem fields, so those matches weigh more in scoring.
        /// </summary>
        void AddThoughtDocument(string brainId, int indexType, string id, string name, string label,
            int kind, int state, int acType, string typeId, string tagIds, long created,
            long modified, long indexed)
        {
            // After disposal the document is dropped quietly: nothing is written and no error is
            // raised.
            if (_disposed)
            {
                return;
            }

            var nameField = new TextField(NameField, name, Field.Store.YES) { Boost = 2 };
            var nameStemField = new TextField(NameStemField, name, Field.Store.YES) { Boost = 2 };
            var nameKeywordField = new TextField(NameKeywordField, name, Field.Store.YES) { Boost = 12 };
            var nameStartField = new TextField(NameStartField, name, Field.Store.YES) { Boost = 12 };

            // Store.NO fields (doc type, brain id, id, state, content) can be queried but are not
            // returned with hits. StringField values are indexed as one untokenized term, so
            // filters on brain id, id or type id must match the exact string.
            var document = new Document
                {
                    new Int32Field(DocTypeField, 2, Field.Store.NO),
                    new StringField(BrainIdField, brainId, Field.Store.NO),
                    new Int32Field(IndexTypeField, indexType, Field.Store.YES),
                    new StringField(IdField, id, Field.Store.NO),
                    nameField,
                    nameStemField,
                    nameKeywordField,
                    nameStartField,
                    new TextField(InitialsField, GetInitials(name), Field.Store.YES),
                    new TextField(ContentField, name, Field.Store.NO),
                    new TextField(LabelField, label, Field.Store.YES),
                    new TextField(LabelInitialsField, GetInitials(label), Field.Store.YES),
                    new Int32Field(ThoughtKindField, kind, Field.Store.YES),
                    new Int32Field(StateField, state, Field.Store.NO),
                    new Int32Field(AcTypeField, acType, Field.Store.YES),
                    new StringField(TypeIdField, typeId, Field.Store.YES),
                    new TextField(TagIdsField, tagIds, Field.Store.YES),
                    new Int64Field(CreatedField, created, Field.Store.YES),
                    new Int64Field(ModifiedField, modified, Field.Store.YES),
                    new Int64Field(IndexedField, indexed, Field.Store.YES)
            };
            // AddDocument only buffers the document; searches see it after CommitNow commits and
            // refreshes.
            _indexWriter.AddDocument(document);
        }

        /// <summary>
        /// Uses the thought layout with doc-type 3 and LinkKindField, but has no AcType or TagIds
        /// fields.
        /// </summary>
        void AddLinkDocument(string brainId, int indexType, string id, string name, string label,
            int linkKind, int state, string typeId, long created, long modified,
            long indexed)
        {
            if (_disposed)
            {
                return;
            }

            var nameField = new TextField(NameField, name, Field.Store.YES) { Boost = 2 };
            var nameStemField = new TextField(NameStemField, name, Field.Store.YES) { Boost = 2 };
            var nameKeywordField = new TextField(NameKeywordField, name, Field.Store.YES) { Boost = 12 };
            var nameStartField = new TextField(NameStartField, name, Field.Store.YES) { Boost = 12 };

            var document = new Document
                {
                    new Int32Field(DocTypeField, 3, Field.Store.NO),
                    new StringField(BrainIdField, brainId, Field.Store.NO),
                    new Int32Field(IndexTypeField, indexType, Field.Store.YES),
                    new StringField(IdField, id, Field.Store.NO),
                    nameField,
                    nameStemField,
                    nameKeywordField,
                    nameStartField,
                    new TextField(InitialsField, GetInitials(name), Field.Store.YES),
                    new TextField(ContentField, name, Field.Store.NO),
                    new TextField(LabelField, label, Field.Store.YES),
                    new TextField(LabelInitialsField, GetInitials(label), Field.Store.YES),
                    new Int32Field(LinkKindField, linkKind, Field.Store.YES),
                    new Int32Field(StateField, state, Field.Store.NO),
                    new StringField(TypeIdField, typeId, Field.Store.YES),
                    new Int64Field(CreatedField, created, Field.Store.YES),
                    new Int64Field(ModifiedField, modified, Field.Store.YES),
                    new Int64Field(IndexedField, indexed, Field.Store.YES)
            };
            _indexWriter.AddDocument(document);
        }

        /// <summary>
        /// Writes a doc-type 4 document. Only the plain and stem name fields are filled, so
        /// attachment names get none of the boost-12 keyword or start matches. ThoughtIdField is
        /// indexed but not stored, so attachments can be filtered by their thought.
        /// </summary>
        void AddAttachmentDocument(string brainId, int indexType, string id,
            string name, int attachmentType, string thoughtId, int state,
            string location, int acType, string extension, string path,
            long created, long modified, long indexed)
        {
            if (_disposed)
            {
                return;
            }

            var nameField = new TextField(NameField, name, Field.Store.YES) { Boost = 2 };
            var nameStemField = new TextField(NameStemField, name, Field.Store.YES) { Boost = 2 };

            var document = new Document
                {
                    new Int32Field(DocTypeField, 4, Field.Store.NO),
                    new StringField(BrainIdField, brainId, Field.Store.NO),
                    new Int32Field(IndexTypeField, indexType, Field.Store.YES),
                    new StringField(IdField, id, Field.Store.NO),
                    nameField,
                    nameStemField,
                    new TextField(InitialsField, GetInitials(name), Field.Store.YES),
                    new TextField(ContentField, name, Field.Store.NO),
                    new TextField(LocationField, location, Field.Store.YES),
                    new Int32Field(AttachmentTypeField, attachmentType, Field.Store.YES),
                    new Int32Field(AcTypeField, acType, Field.Store.YES),
                    new StringField(ThoughtIdField, thoughtId, Field.Store.NO),
                    new Int32Field(StateField, state, Field.Store.NO),
                    new StringField(ExtensionField, extension, Field.Store.YES),
                    new TextField(PathField, path, Field.Store.YES),
                    new Int64Field(CreatedField, created, Field.Store.YES),
                    new Int64Field(ModifiedField, modified, Field.Store.YES),
                    new Int64Field(IndexedField, indexed, Field.Store.YES)
            };
            _indexWriter.AddDocument(document);
        }

        /// <summary>
        /// Writes a doc-type 7 document whose path is built from the folder and the file name.
        /// </summary>
        void AddFileDocument(string brainId, int indexType, string id, string name, string fileName,
            string folder, int state, string location, int acType, long created, long modified,
            long indexed)
        {
            if (_disposed)
            {
                return;
            }

            var nameField = new TextField(NameField, name, Field.Store.YES) { Boost = 2 };
            var nameStemField = new TextField(NameStemField, name, Field.Store.YES) { Boost = 2 };
            // An empty or null folder still yields the separator before the file name, because C#
            // concatenation treats null as empty.
            var path = folder + DecodeString("\u0015", "\u001DZLqÞÔ²") + fileName;

            var document = new Document
                {
                    new Int32Field(DocTypeField, 7, Field.Store.NO),
                    new StringField(BrainIdField, brainId, Field.Store.NO),
                    new Int32Field(IndexTypeField, indexType, Field.Store.YES),
                    new StringField(IdField, id, Field.Store.NO),
                    nameField,
                    nameStemField,
                    new TextField(InitialsField, GetInitials(name), Field.Store.YES),
                    new TextField(ContentField, name, Field.Store.NO),
                    new TextField(LocationField, location, Field.Store.YES),
                    new TextField(PathField, path, Field.Store.YES),
                    new Int32Field(StateField, state, Field.Store.NO),
                    new Int32Field(AcTypeField, acType, Field.Store.YES),
                    new Int64Field(CreatedField, created, Field.Store.YES),
                    new Int64Field(ModifiedField, modified, Field.Store.YES),
                    new Int64Field(IndexedField, indexed, Field.Store.YES)
            };
            _indexWriter.AddDocument(document);
        }

        /// <summary>
        /// Normalizes the text, splits it on whitespace, drops the empty pieces that runs of spaces
        /// leave, and joins the first character of each word.
        /// </summary>
        string GetInitials(string text)
        {
            var normalized = TextHelper.Normalize(text);
            if (!string.IsNullOrEmpty(normalized))
            {
                // If normalization leaves "big  red dog" unchanged, the split gives "big", "",
                // "red", "dog". Dropping the empty entry and taking first letters gives "brd".
                return string.Join("", normalized.Split().Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));
            }
            // Null, or text that normalizes to empty, gives an empty string, so the initials
            // fields never get a null value.
            return "";
        }

        /// <summary>
        /// Coalesces writes: the first call after a commit starts a timer, and later calls return
        /// until that commit clears _commitPending.
        /// </summary>
        void ScheduleCommit()
        {
            lock (_commitLock)
            {
                if (_commitPending)
                {
                    return;
                }
                _commitPending = true;
            }
            // Unsubscribing before disposing stops an earlier timer from also calling CommitNow.
            if (_commitTimer != null)
            {
                _commitTimer.Elapsed -= OnCommitTimerElapsed;
                _commitTimer.Dispose();
            }
            // With AutoReset false the timer fires once, 5000 ms after it is created, and Elapsed
            // runs on a thread-pool thread.
            _commitTimer = new Timer(5000) { AutoReset = false, Enabled = true };
            _commitTimer.Elapsed += OnCommitTimerElapsed;
        }

        void OnCommitTimerElapsed(object sender, ElapsedEventArgs e)
        {
            CommitNow();
        }

        void CommitNow()
        {
            if (_disposed)
            {
                return;
            }
            // _writeLock is held through commit, refresh and notification. The lock order here is
            // _writeLock, then _commitLock.
            lock (_writeLock)
            {
                lock (_commitLock)
                {
                    // The flag is cleared before committing, so a write that arrives during the
                    // commit schedules a fresh commit instead of being folded into this one.
                    _commitPending = false;
                }
                _log.Write(Str.Format(DecodeString("´\u0091k`}o\u0002@^S[=l .\0\u001A\u001B\u001F\u0013ã¥¼·", ""), Array.Empty<object>()), 612);
                _indexWriter.Commit();
                // MaybeRefresh lets searchers taken from the manager afterwards see the committed
                // changes.
                _searcherManager.MaybeRefresh();
                _log.Write(Str.Format(DecodeString("", "8\u000C\u0007\u0082"), Array.Empty<object>()), 615);
                // Listeners are told only after the refresh, so a search started from the event
                // sees the new data.
                RaiseIndexUpdated();
            }
        }

        void DeleteById(Guid id)
        {
            if (_disposed)
            {
                return;
            }
            // The deletion is buffered like an add and is applied on commit. It removes every
            // document of any doc type whose id term equals the Guid in its default string form.
            _indexWriter.DeleteDocuments(new Term(IdField, id.ToString()));
        }

        void DeleteByBrain(Guid brainId)
        {
            if (_disposed)
            {
                return;
            }
            // Removes every document tagged with this brain; the brain id is matched the same
            // exact-string way.
            _indexWriter.DeleteDocuments(new Term(BrainIdField, brainId.ToString()));
        }

        void IndexThought(Thought thought, BrainIndexType indexType, IEnumerable<Guid> tagIds)
        {
            // An absent type id becomes "", because Lucene field constructors reject null string
            // values.
            var typeId = !thought.TypeId.HasValue ? "" : thought.TypeId.Value.ToString();
            // A null tag list becomes ""; otherwise the Guids are joined into one analyzed field.
            var tags = tagIds == null ? "" : string.Join(DecodeString("°", "Ù?'P\u00A0k®\""), tagIds);
            var created = thought.CreationDateTime.Ticks;
            var modified = thought.ModificationDateTime.Ticks;
            // Indexed time is UtcNow ticks, while created and modified take the ticks of the
            // entity's values as given, with no conversion.
            var indexed = DateTime.UtcNow.Ticks;

            AddThoughtDocument(thought.BrainId.ToString(), (int)indexType, thought.Id.ToString(), thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought.State, thought.ACType, typeId, tags, created, modified, indexed);
        }

        /// <summary>
        /// Skips links with an empty search name and every link whose kind is not Normal, so no
        /// document is written for them.
        /// </summary>
        void IndexLink(Link link, BrainIndexType indexType)
        {
            if (string.IsNullOrEmpty(link.NameForSearch) || link.Kind != LinkKind.Normal)
            {
                return;
            }

            var typeId = !link.TypeId.HasValue ? "" : link.TypeId.Value.ToString();
            var created = link.CreationDateTime.Ticks;
            var modified = link.ModificationDateTime.Ticks;
            var indexed = DateTime.UtcNow.Ticks;

            // For links the label is always empty, and the stored link kind is always Normal's
            // value.
            AddLinkDocument(link.BrainId.ToString(), (int)indexType, link.Id.ToString(), link.NameForSearch ?? "", "", (int)link.Kind, (int)link.State, typeId, created, modified, indexed);
        }
    }
}
