/*
 * Turns thoughts, links, attachments and notes into Lucene documents and adds them to the shared
 * index writer, and removes them again by entity id or brain id. Each document carries a numeric
 * marker in DocumentKindField (2 thought, 3 link, 4 attachment, 7 note) and untokenized brain and
 * entity ids, which the term deletes match exactly. Adds and deletes are not committed here:
 * ScheduleCommit arms a one-shot five-second timer, and its handler calls CommitIndex, which
 * commits, refreshes the searcher manager and calls AfterCommit under _indexLock. The
 * _commitPending flag, guarded by _commitLock, folds a burst of schedule requests into one pending
 * commit until CommitIndex clears it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Cjk;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Queries;
using Lucene.Net.Search;
using Lucene.Net.Util;
using Lucene.Net.Analysis.TokenAttributes;
using WelreLio.Core.Model;
using WelreLio.Sys.Text;
using WelreLio.Utilities;

namespace WelreLio.Search.Indexing
{
	public partial class LuceneSearcher : ISearcher, IDisposable
	{
        /// <summary>
        /// Writes the same name text into six fields (plain, CJK, two exact variants, initials and
        /// terms) so the query side can match it several ways. The exact fields carry boost 12
        /// against 2 for the plain ones, so a hit there outranks a plain name hit. Fields stored
        /// with Field.Store.NO are indexed for filtering and deletion but cannot be read back from
        /// a hit.
        /// </summary>
        private void AddThoughtDocument(string brainId,
                                        int source,
                                        string id,
                                        string name,
                                        string label,
                                        int kind,
                                        int accessType,
                                        int acType,
                                        string typeId,
                                        string tagIds,
                                        long created,
                                        long modified,
                                        long indexed)
		{
            // Once the searcher is disposed the writer is no longer touched, so the document is
            // dropped without any error.
            if (_disposed) return;

            var nameField = new TextField (NameField, name, Field.Store.YES) { Boost = 2f };
            var nameCjkField = new TextField (NameCjkField, name, Field.Store.YES) { Boost = 2f };
            var nameExactField = new TextField (NameExactField, name, Field.Store.YES) { Boost = 12f };
            var nameExactCjkField = new TextField (NameExactCjkField, name, Field.Store.YES) { Boost = 12f };
            var document = new Document
                                            {
                                                new Int32Field (DocumentKindField, 2, Field.Store.NO),
                                                new StringField (BrainIdField, brainId, Field.Store.NO),
                                                new Int32Field (SourceField, source, Field.Store.YES),
                                                new StringField (IdField, id, Field.Store.NO),
                                                nameField,
                                                nameCjkField,
                                                nameExactField,
                                                nameExactCjkField,
                                                new TextField (NameInitialsField, GetInitials (name), Field.Store.YES),
                                                new TextField (NameTermsField, name, Field.Store.NO),
                                                new TextField (LabelField, label, Field.Store.YES),
                                                new TextField (LabelInitialsField, GetInitials (label), Field.Store.YES),
                                                new Int32Field (KindField, kind, Field.Store.YES),
                                                new Int32Field (AccessTypeField, accessType, Field.Store.NO),
                                                new Int32Field (ACTypeField, acType, Field.Store.YES),
                                                new StringField (TypeIdField, typeId, Field.Store.YES),
                                                new TextField (TagIdsField, tagIds, Field.Store.YES),
                                                new Int64Field (CreatedField, created, Field.Store.YES),
                                                new Int64Field (ModifiedField, modified, Field.Store.YES),
                                                new Int64Field (IndexedField, indexed, Field.Store.YES),
                                            };

            _indexWriter.AddDocument (document);
		}

        /// <summary>
        /// Same layout as a thought document with marker 3, but the kind goes into LinkKindField
        /// and there are no ACType or tag fields.
        /// </summary>
        private void AddLinkDocument (string brainId,
                                     int source,
                                     string id,
                                     string name,
                                     string label,
                                     int kind,
                                     int accessType,
                                     string typeId,
                                     long created,
                                     long modified,
                                     long indexed)
		{
            // Disposed searchers drop the document silently, as in the other add methods.
            if (_disposed) return;

            var nameField = new TextField (NameField, name, Field.Store.YES) { Boost = 2f };
            var nameCjkField = new TextField (NameCjkField, name, Field.Store.YES) { Boost = 2f };
            var nameExactField = new TextField (NameExactField, name, Field.Store.YES) { Boost = 12f };
            var nameExactCjkField = new TextField (NameExactCjkField, name, Field.Store.YES) { Boost = 12f };
            var document = new Document
                                            {
                                                new Int32Field (DocumentKindField, 3, Field.Store.NO),
                                                new StringField (BrainIdField, brainId, Field.Store.NO),
                                                new Int32Field (SourceField, source, Field.Store.YES),
                                                new StringField (IdField, id, Field.Store.NO),
                                                nameField,
                                                nameCjkField,
                                                nameExactField,
                                                nameExactCjkField,
                                                new TextField (NameInitialsField, GetInitials (name), Field.Store.YES),
                                                new TextField (NameTermsField, name, Field.Store.NO),
                                                new TextField (LabelField, label, Field.Store.YES),
                                                new TextField (LabelInitialsField, GetInitials (label), Field.Store.YES),
                                                new Int32Field (LinkKindField, kind, Field.Store.YES),
                                                new Int32Field (AccessTypeField, accessType, Field.Store.NO),
                                                new StringField (TypeIdField, typeId, Field.Store.YES),
                                                new Int64Field (CreatedField, created, Field.Store.YES),
                                                new Int64Field (ModifiedField, modified, Field.Store.YES),
                                                new Int64Field (IndexedField, indexed, Field.Store.YES),
                                            };

            _indexWriter.AddDocument (document);
		}

        /// <summary>
        /// Attachment documents (marker 4) get only the plain and CJK name fields at boost 2 and no
        /// exact-name fields, so they never receive the 12 boost that thoughts and links get.
        /// Location, extension and the stored content text make the file itself searchable, and the
        /// owner id is indexed but not stored.
        /// </summary>
        private void AddAttachmentDocument (string brainId,
                                              int source,
                                              string id,
                                              string name,
                                              int attachmentType,
                                              string ownerId,
                                              int accessType,
                                              string location,
                                              int acType,
                                              string extension,
                                              string content,
                                              long created,
                                              long modified,
                                              long indexed)
		{
            // Disposed searchers drop the document silently.
            if (_disposed) return;

            var nameField = new TextField (NameField, name, Field.Store.YES) { Boost = 2f };
            var nameCjkField = new TextField (NameCjkField, name, Field.Store.YES) { Boost = 2f };
            var document = new Document
                                            {
                                                new Int32Field (DocumentKindField, 4, Field.Store.NO),
                                                new StringField (BrainIdField, brainId, Field.Store.NO),
                                                new Int32Field (SourceField, source, Field.Store.YES),
                                                new StringField (IdField, id, Field.Store.NO),
                                                nameField,
                                                nameCjkField,
                                                new TextField (NameInitialsField, GetInitials (name), Field.Store.YES),
                                                new TextField (NameTermsField, name, Field.Store.NO),
                                                new TextField (LocationField, location, Field.Store.YES),
                                                new Int32Field (AttachmentTypeField, attachmentType, Field.Store.YES),
                                                new Int32Field (ACTypeField, acType, Field.Store.YES),
                                                new StringField (OwnerIdField, ownerId, Field.Store.NO),
                                                new Int32Field (AccessTypeField, accessType, Field.Store.NO),
                                                new StringField (ExtensionField, extension, Field.Store.YES),
                                                new TextField (ContentField, content, Field.Store.YES),
                                                new Int64Field (CreatedField, created, Field.Store.YES),
                                                new Int64Field (ModifiedField, modified, Field.Store.YES),
                                                new Int64Field (IndexedField, indexed, Field.Store.YES),
                                            };

            _indexWriter.AddDocument (document);
		}

        /// <summary>
        /// Note documents (marker 7) index the note's name like attachments and put title and
        /// description together into ContentField, so one content query matches either part.
        /// </summary>
        private void AddNoteDocument (string brainId,
                                      int source,
                                      string id,
                                      string name,
                                      string description,
                                      string title,
                                      int accessType,
                                      string location,
                                      int acType,
                                      long created,
                                      long modified,
                                      long indexed)
		{
            if (_disposed) return;

            var nameField = new TextField (NameField, name, Field.Store.YES) { Boost = 2f };
            var nameCjkField = new TextField (NameCjkField, name, Field.Store.YES) { Boost = 2f };
            // The title and description are joined by a decoded separator string. C# string
            // concatenation treats a null title or description as empty, so a note with only a
            // description still gets content.
            var content = title + DecodeString ("b", "Æþy\u0003\u0083µh¥Óy-\u0001I") + description;
            var document = new Document
                                            {
                                                new Int32Field (DocumentKindField, 7, Field.Store.NO),
                                                new StringField (BrainIdField, brainId, Field.Store.NO),
                                                new Int32Field (SourceField, source, Field.Store.YES),
                                                new StringField (IdField, id, Field.Store.NO),
                                                nameField,
                                                nameCjkField,
                                                new TextField (NameInitialsField, GetInitials (name), Field.Store.YES),
                                                new TextField (NameTermsField, name, Field.Store.NO),
                                                new TextField (LocationField, location, Field.Store.YES),
                                                new TextField (ContentField, content, Field.Store.YES),
                                                new Int32Field (AccessTypeField, accessType, Field.Store.NO),
                                                new Int32Field (ACTypeField, acType, Field.Store.YES),
                                                new Int64Field (CreatedField, created, Field.Store.YES),
                                                new Int64Field (ModifiedField, modified, Field.Store.YES),
                                                new Int64Field (IndexedField, indexed, Field.Store.YES),
                                            };

            _indexWriter.AddDocument (document);
		}

        /// <summary>
        /// Builds a word-initials string that initial-style queries can match. The normalized text
        /// is split on whitespace, empty pieces from repeated spaces are dropped, and the first
        /// character of each word is kept. For example, if normalization yields "new  project
        /// plan", the pieces are "new", "", "project", "plan", and the result is "npp". An empty
        /// normalized result gives an empty string.
        /// </summary>
        private string GetInitials (string text)
        {
            var normalized = TextNormalizer.Normalize (text);

            if (!String.IsNullOrEmpty (normalized))
            {
                return String.Join (String.Empty,
                                    normalized
                                    .Split()
                                    .Where (word => !String.IsNullOrEmpty (word))
                                    .Select (word => word [0]));
            }

            return String.Empty;
        }

        private void ScheduleCommit()
        {
            // The check and the set happen under one lock, so of several concurrent callers only
            // one goes on to arm the timer. Later callers return until CommitIndex clears the
            // flag, so the commit fires about five seconds after the first change of a burst, not
            // the last.
            lock (_commitLock)
            {
                // Si une demande a déjà été postée, attendre.
                if (_commitPending) return;

                _commitPending = true;
            }

            // Detaching the handler before disposing stops an earlier timer from calling
            // CommitIndex a second time.
            if (_commitTimer != null)
            {
                _commitTimer.Elapsed -= OnCommitTimerElapsed;
                _commitTimer.Dispose();
            }

            // AutoReset = false makes the timer fire once. Its Elapsed event is raised on a
            // thread-pool thread, so CommitIndex runs away from the caller that scheduled it.
            _commitTimer = new System.Timers.Timer (5000) { AutoReset = false, Enabled = true };
            _commitTimer.Elapsed += OnCommitTimerElapsed;
        }

        /// <summary>
        /// Timer callback. All commit work is left to CommitIndex.
        /// </summary>
        private void OnCommitTimerElapsed ( object sender,
                                             System.Timers.ElapsedEventArgs e)
        {
            CommitIndex();
        }

        /// <summary>
        /// Commits everything written since the last commit and makes it visible to searches. The
        /// disposed check stops a timer that fires after disposal from touching the writer.
        /// </summary>
        private void CommitIndex()
        {
            if (_disposed) return;

            // _indexLock is taken before _commitLock, so commits never overlap.
            lock (_indexLock)
            {
                lock (_commitLock)
                {
                    // The flag is cleared before the commit starts, so a change that schedules a
                    // commit while this one runs arms a new timer instead of being skipped.
                    _commitPending = false;
                }

                Log.Write (StringFormat.Format (DecodeString ("þ«¦¿°\u0094Ç\u0087\u009B\u0098as2jTF\\AU--\u007Fvq", "/}r\u009E\u008A',G="), System.Array.Empty<object>()), 621);

                // The commit has to come before the refresh so that searchers acquired after
                // MaybeRefresh see the documents of this commit.
                _indexWriter.Commit();
                _searcherManager.MaybeRefresh();

                Log.Write (StringFormat.Format (DecodeString ("", "\u000Bb\u008DpÁj¼n"), System.Array.Empty<object>()), 624);

                // AfterCommit still runs inside _indexLock, so no other commit can start until it
                // returns.
                AfterCommit();
            }
        }

        /// <summary>
        /// Removes every document whose IdField equals the id, of any document kind, since no kind
        /// filter is applied. The string has to match the one written at indexing time, which also
        /// comes from ToString on the id. The removal is only visible to searches after the next
        /// CommitIndex.
        /// </summary>
        private void DeleteEntityDocuments(Guid id)
        {
            if (_disposed) return;

            _indexWriter.DeleteDocuments (new Term (IdField, id.ToString()));
        }

        /// <summary>
        /// Removes all thoughts, links, attachments and notes of one brain through the shared
        /// BrainIdField term. Like other changes, it takes effect for searches after the next
        /// commit.
        /// </summary>
        private void DeleteBrainDocuments (Guid brainId)
        {
            if (_disposed) return;

            _indexWriter.DeleteDocuments (new Term (BrainIdField, brainId.ToString()));
        }

        /// <summary>
        /// Maps a thought to the flat values of a thought document. A missing type id or tag list
        /// becomes an empty string, so the string fields never receive null.
        /// </summary>
        private void IndexThought (Thought thought,
                                   IndexSource source,
                                   IEnumerable <Guid> tagIds)
        {
            var typeId = thought.TypeId == null
                          ? ""
                          : thought.TypeId.Value.ToString();

            // Tag ids are joined with a decoded separator into one TextField value, so each tag id
            // can be matched as its own term.
            var tags = tagIds == null
                         ? ""
                         : String.Join (DecodeString ("\r", "ÅgS¬J<Ð"), tagIds);

            // Dates are stored as DateTime ticks (100-nanosecond units), so they sort and
            // range-query as plain longs. The indexed time is taken in UTC at the moment the
            // document is built.
            var created = ((BrainEntity) thought).CreationDateTime.Ticks;
            var modified = ((BrainEntity) thought).ModificationDateTime.Ticks;
            var indexed = DateTime.UtcNow.Ticks;

            // The thought's SourceType is what gets passed as accessType, so it ends up in
            // AccessTypeField.
            AddThoughtDocument(((BrainEntity) thought).BrainId.ToString(),
                               (Int32) source,
                               ((Entity) thought).Id.ToString(),
                               thought.NameForSearch,
                               thought.Label ?? "",
                               (Int32) thought.Kind,
                               (Int32) thought.SourceType,
                               thought.ACType,
                               typeId,
                               tags,
                               created,
                               modified,
                               indexed);
        }

        /// <summary>
        /// Indexes a link only when it has a search name and its kind is LinkKind.Normal. Any other
        /// link returns without producing a document, so it cannot be found by search.
        /// </summary>
        private void IndexLink(Link link,
                               IndexSource source)
        {
            if (String.IsNullOrEmpty (link.NameForSearch)
                || link.Kind != LinkKind.Normal)
            {
                return;
            }

            var typeId = link.TypeId == null
                          ? ""
                          : link.TypeId.Value.ToString();

            var created = ((BrainEntity) link).CreationDateTime.Ticks;
            var modified = ((BrainEntity) link).ModificationDateTime.Ticks;
            var indexed = DateTime.UtcNow.Ticks;

            // Links have no label here, so an empty string fills LabelField and
            // LabelInitialsField. As with thoughts, SourceType is passed as the access type.
            AddLinkDocument(((BrainEntity) link).BrainId.ToString(),
                            (Int32) source,
                            ((Entity) link).Id.ToString(),
                            link.NameForSearch ?? "",
                            "",
                            (Int32) link.Kind,
                            (Int32) link.SourceType,
                            typeId,
                            created,
                            modified,
                            indexed);
        }
    }
}
