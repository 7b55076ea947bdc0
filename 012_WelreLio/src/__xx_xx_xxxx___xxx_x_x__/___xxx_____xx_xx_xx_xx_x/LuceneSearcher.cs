/*
 * Turns domain items into Lucene documents, removes them again, and makes these changes visible
 * through a delayed commit. Each Add method builds a document whose DocumentKindField holds a
 * fixed number (2, 3, 4 or 7) and whose name is spread over several fields with different boosts,
 * then hands it to the shared index writer. The delete methods remove documents by an exact term
 * on the id or brain id field. None of these writes commits by itself: ScheduleCommit arms a
 * one-shot five-second timer, and Commit, under the index lock, commits the writer, refreshes the
 * searcher manager and calls AfterCommit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using WelreLio.Sys.Text;
using WelreLio._x_xxxx___xx_xx_xx_x_.__x_xxxx___xxx__xx_xx__x;
using WelreLio.Core.Model;

namespace WelreLio.Search.Indexing
{
    /// <summary>
    /// Suport pour de la recherche locale de documents (bcp de documents). Tous les documents sont indexés.
    /// </summary>
    public partial class LuceneSearcher : ISearcher, IDisposable
    {
        /// <summary>
        /// Builds a kind-2 document from values already flattened by IndexThought. The name is
        /// indexed six ways: four analyzed fields, an initials field for abbreviation matches, and
        /// an unstored terms field that can be queried but is not returned with hits. The plain and
        /// CJK name fields get boost 2 and the exact variants get boost 12, so exact-name matches
        /// weigh six times more. The value passed as favorite is indexed but not stored in
        /// AccessTypeField.
        /// </summary>
        void AddThoughtDocument(
            string brainId, int category,
            string itemId, string name, string label
            , int kind, int favorite, int acType
            , string typeId, string parentIds, long createTicks, long modifTicks
            , long indexTicks)
        {
            // After disposal the document is silently dropped instead of reaching the writer.
            if (_disposed)
            {
                return;
            }

            var titleFields = new TextField(NameField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(NameCjkField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var markdown1Fields = new TextField(NameExactField, name, Field.Store.YES)
            {
                Boost = 12F
            };

            var markdown2Fields = new TextField(NameExactCjkField, name, Field.Store.YES)
            {
                Boost = 12F
            };

            // StringField values are indexed as one untokenized term. This is what lets the delete
            // methods match IdField and BrainIdField exactly. TextField values are analyzed into
            // separate words.
            Document doc = new()
            {
                new Int32Field(DocumentKindField, 2, Field.Store.YES),
                new StringField(BrainIdField, brainId, Field.Store.YES),
                new Int32Field(SourceField, category, Field.Store.YES),
                new StringField(IdField, itemId, Field.Store.YES),
                titleFields,
                subtitleFields,
                markdown1Fields,
                markdown2Fields,
                new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
                new TextField(NameTermsField,  name, Field.Store.NO),
                new TextField(LabelField, label, Field.Store.YES),
                new TextField(LabelInitialsField, GetInitials(label), Field.Store.YES),
                new Int32Field(KindField, kind, Field.Store.YES),
                new Int32Field(AccessTypeField, favorite, Field.Store.NO),
                new Int32Field(ACTypeField, acType, Field.Store.YES),
                new StringField(TypeIdField, typeId, Field.Store.YES),
                new TextField(TagIdsField, parentIds, Field.Store.YES),
                new Int64Field(CreatedField, createTicks, Field.Store.YES),
                new Int64Field(ModifiedField, modifTicks, Field.Store.YES),
                new Int64Field(IndexedField, indexTicks, Field.Store.YES)
            };

            // The document is only buffered in the writer. Searches see it after the searcher
            // manager is refreshed, which Commit does.
            _indexWriter.AddDocument(doc);
        }

        /// <summary>
        /// Same layout as a thought document but with kind 3. The kind argument goes into
        /// LinkKindField instead of KindField, and there is no ACTypeField or TagIdsField.
        /// </summary>
        void AddNamedItemDocument(
            string brainId, int category,
            string itemId, string name, string label
            , int kind, int favorite
            , string typeId, long createTicks, long modifTicks
            , long indexTicks)
        {
            if (_disposed)
            {
                return;
            }

            var titleFields = new TextField(NameField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(NameCjkField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var markdown1Fields = new TextField(NameExactField, name, Field.Store.YES)
            {
                Boost = 12F
            };

            var markdown2Fields = new TextField(NameExactCjkField, name, Field.Store.YES)
            {
                Boost = 12F
            };

            Document doc = new()
            {
                new Int32Field(DocumentKindField, 3, Field.Store.YES),
                new StringField(BrainIdField, brainId, Field.Store.YES),
                new Int32Field(SourceField, category, Field.Store.YES),
                new StringField(IdField, itemId, Field.Store.YES),
                titleFields,
                subtitleFields,
                markdown1Fields,
                markdown2Fields,
                new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
                new TextField(NameTermsField,  name, Field.Store.NO),
                new TextField(LabelField, label, Field.Store.YES),
                new TextField(LabelInitialsField, GetInitials(label), Field.Store.YES),
                new Int32Field(LinkKindField, kind, Field.Store.YES),
                new Int32Field(AccessTypeField, favorite, Field.Store.NO),
                new StringField(TypeIdField, typeId, Field.Store.YES),
                new Int64Field(CreatedField, createTicks, Field.Store.YES),
                new Int64Field(ModifiedField, modifTicks, Field.Store.YES),
                new Int64Field(IndexedField, indexTicks, Field.Store.YES)
            };

            _indexWriter.AddDocument(doc);
        }

        /// <summary>
        /// Builds a kind-4 document carrying only the two boost-2 name fields, with no exact-name
        /// variants. As written, content goes to LocationField and details to ContentField, both
        /// analyzed. location is stored as a single exact term in ExtensionField, and sourceId as
        /// an exact OwnerIdField term.
        /// </summary>
        void AddAttachmentDocument(
            string brainId, int category,
            string itemId, string name, int attachmentType
            , string sourceId, int favorite
            , string content, int acType
            , string location, string details
            , long createTicks, long modifTicks, long indexTicks)
        {
            if (_disposed)
            {
                return;
            }

            var titleFields = new TextField(NameField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(NameCjkField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            Document doc = new()
            {
                new Int32Field(DocumentKindField, 4, Field.Store.YES),
                new StringField(BrainIdField, brainId, Field.Store.YES),
                new Int32Field(SourceField, category, Field.Store.YES),
                new StringField(IdField, itemId, Field.Store.YES),
                titleFields,
                subtitleFields,
                new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
                new TextField(NameTermsField,  name, Field.Store.NO),
                new TextField(LocationField, content, Field.Store.YES),
                new Int32Field(AttachmentTypeField, attachmentType, Field.Store.YES),
                new Int32Field(ACTypeField, acType, Field.Store.YES),
                new StringField(OwnerIdField, sourceId, Field.Store.YES),
                new Int32Field(AccessTypeField, favorite, Field.Store.NO),
                new StringField(ExtensionField, location, Field.Store.YES),
                new TextField(ContentField, details, Field.Store.YES),
                new Int64Field(CreatedField, createTicks, Field.Store.YES),
                new Int64Field(ModifiedField, modifTicks, Field.Store.YES),
                new Int64Field(IndexedField, indexTicks, Field.Store.YES)
            };

            _indexWriter.AddDocument(doc);
        }

        /// <summary>
        /// Builds a kind-7 document with the same name fields as an attachment. content goes to
        /// LocationField, and a combined document-and-page string goes to ContentField.
        /// </summary>
        void AddPageDocument(
            string brainId, int category,
            string itemId, string name, string pageLabel
            , string documentName, int favorite
            , string content, int acType
            , long createTicks, long modifTicks, long indexTicks)
        {
            if (_disposed)
            {
                return;
            }

            var titleFields = new TextField(NameField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            var subtitleFields = new TextField(NameCjkField, name, Field.Store.YES)
            {
                Boost = 2F
            };

            // Joins documentName, a decoded separator and pageLabel. For example, "Report" and "3"
            // give "Report", then the separator, then "3", so page hits can be found by document
            // name.
            var pageNumber = documentName + DecodeString("ù", "îåÓ15\u0092ÜÛ¿") + pageLabel;
            Document doc = new()
            {
                new Int32Field(DocumentKindField, 7, Field.Store.YES),
                new StringField(BrainIdField, brainId, Field.Store.YES),
                new Int32Field(SourceField, category, Field.Store.YES),
                new StringField(IdField, itemId, Field.Store.YES),
                titleFields,
                subtitleFields,
                new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
                new TextField(NameTermsField,  name, Field.Store.NO),
                new TextField(LocationField, content, Field.Store.YES),
                new TextField(ContentField, pageNumber, Field.Store.YES),
                new Int32Field(AccessTypeField, favorite, Field.Store.NO),
                new Int32Field(ACTypeField, acType, Field.Store.YES),
                new Int64Field(CreatedField, createTicks, Field.Store.YES),
                new Int64Field(ModifiedField, modifTicks, Field.Store.YES),
                new Int64Field(IndexedField, indexTicks, Field.Store.YES)
            };
            _indexWriter.AddDocument(doc);
        }


        /// <summary>
        /// Normalizes the text, splits it on whitespace and joins the first character of each word.
        /// For example, a normalized "deep  sea fish" gives "dsf". When normalization yields null
        /// or an empty string, the result is "".
        /// </summary>
        string GetInitials(string text)
        {
            string normalized = TextNormalizer.Normalize(text);
            if (!string.IsNullOrEmpty(normalized))
            {
                // Split() with no arguments splits on any whitespace. The empty pieces that
                // doubled spaces produce are filtered out before word[0] is read, which would
                // otherwise throw.
                return string.Join("", normalized.Split()
                                                 .Where(word => !string.IsNullOrEmpty(word))
                                                 .Select(word => word[0]));
            }

            return "";
        }

        /// <summary>
        /// Coalesces bursts of writes into one commit. The first call arms the timer, and later
        /// calls return at once until Commit clears _commitPending.
        /// </summary>
        void ScheduleCommit()
        {
            lock (_commitLock)
            {
                // The flag is tested and set under _commitLock, so two threads cannot both arm a
                // timer.
                if (_commitPending)
                {
                    return;
                }

                _commitPending = true;
            }

            // The previous timer is detached and disposed so that only the newest one can raise
            // Elapsed into Commit.
            if (_commitTimer is not null)
            {
                _commitTimer.Elapsed -= OnCommitTimerElapsed;
                _commitTimer.Dispose();
            }

            // AutoReset false makes the timer fire once. System.Timers.Timer raises Elapsed on a
            // thread-pool thread, so Commit runs off the caller's thread.
            _commitTimer = new System.Timers.Timer(5 * 1000)
            {
                AutoReset = false,
                Enabled = true
            };
            _commitTimer.Elapsed += OnCommitTimerElapsed;
        }

        void OnCommitTimerElapsed(object sender,
                                  ElapsedEventArgs e) => Commit();

        /// <summary>
        /// Runs when the timer fires. It skips all work after disposal, so a timer that fires late
        /// does nothing.
        /// </summary>
        void Commit()
        {
            if (_disposed)
            {
                return;
            }

            // _indexLock is taken before _commitLock. Any other code that holds both must take
            // them in the same order, or the two threads can deadlock.
            lock (_indexLock)
            {
                // The flag is cleared before committing. Writes that arrive during this commit
                // then arm a new timer instead of being assumed covered by this one.
                lock (_commitLock)
                    _commitPending = false;

                Log.Write(StringFormat.Format(DecodeString("", "ÍtÂr²Ê\u0093")), 612);

                _indexWriter.Commit();

                // MaybeRefresh reopens searchers only when the index changed, so queries issued
                // after this point see the committed documents.
                _searcherManager.MaybeRefresh();
                Log.Write(StringFormat.Format(DecodeString("", "bÂ\u0019\u00ADå")), 615);
                // AfterCommit runs on the timer thread while _indexLock is still held.
                AfterCommit();//appellé par le timer (threads background).
            }
        }

        /// <summary>
        /// delete the documents containing where a given field contains a given value.
        /// </summary>
        void DeleteItemDocuments(Guid itemId)
        {
            if (_disposed)
            {
                return;
            }

            // Matches the Guid's default hyphenated string form, which is how IndexThought stores
            // thought.Id. Like additions, the removal takes effect for searches only after the
            // next commit and refresh.
            _indexWriter.DeleteDocuments(new Term(IdField, itemId.ToString()));
        }

        void DeleteBrainDocuments(Guid brainId)
        {
            if (_disposed)
            {
                return;
            }

            // Removes every document of the brain, whatever its kind, because all Add methods
            // store the brain id in BrainIdField as an exact term.
            _indexWriter.DeleteDocuments(new Term(BrainIdField, brainId.ToString()));
        }

        /// <summary>
        /// Flattens a Thought into the strings and numbers AddThoughtDocument takes. A null TypeId
        /// or Label becomes an empty string. A null parent list gives an empty tag string;
        /// otherwise the ids are joined with a decoded separator. thought.SourceType fills the
        /// favorite argument and so lands in AccessTypeField.
        /// </summary>
        void IndexThought(Thought thought, IndexSource category, IEnumerable<Guid> parentIdList)
        {
            var typeId = thought.TypeId == null ? "" : thought.TypeId.Value.ToString();

            string parentIds = parentIdList == null ? "" : string.Join(DecodeString("Ç", "\u008AÇ(mýÇøj\u0086"), parentIdList);

            var createTicks = thought.CreationDateTime.Ticks;
            var modifTicks = thought.ModificationDateTime.Ticks;
            // The indexing time is taken as UtcNow ticks, while the creation and modification
            // ticks are passed exactly as the Thought holds them.
            var UtcTicks = DateTime.UtcNow.Ticks;
            AddThoughtDocument(thought.BrainId.ToString(), (int)category, thought.Id.ToString(),
                   thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought.SourceType,
                   thought.ACType, typeId, parentIds, createTicks, modifTicks, UtcTicks
                   );
        }

    }
}
