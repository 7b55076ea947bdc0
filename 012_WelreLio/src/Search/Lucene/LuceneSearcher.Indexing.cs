/*
 * Builds Lucene documents for thoughts, note entries, attachments and details, adds them to the
 * shared `_indexWriter`, and deletes documents by id or by brain. IndexThought and IndexEntry
 * flatten model objects into strings, ints and ticks, which the Add*Document methods place into
 * fields. Each document carries a numeric doc type and its brain id. Adds and deletes only change
 * the writer. CommitIndex commits them, refreshes `_searcherManager` so searches see the changes,
 * and raises the change event. ScheduleCommit uses `_commitScheduled` under `_commitSyncRoot` so
 * that only one delayed commit is pending at a time.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Timers;
using WelreLio;
using WelreLio.Core.Model;
using WelreLio.Sys.Logging;
using WelreLio.Text;
using Lucene.Net.Analysis;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Version = Lucene.Net.Util.LuceneVersion;
using Lucene.Net.Analysis.Core;

namespace WelreLio.Search.Lucene
{
	public partial class LuceneSearcher : ISearcher, IDisposable
	{
		/// <summary>
		/// Writes one thought as a document tagged with doc type 2. Unlike entries, it also records
		/// the access-control type and the tag id list.
		/// </summary>
		private void AddThoughtDocument(
			string brainId,
			int entityType,
			string id,
			string name,
			string label,
			int kind,
			int state,
			int acType,
			string typeId,
			string tagIds,
			long creationTicks,
			long modificationTicks,
			long indexedTicks
		)
		{
			// Once disposed, the add is dropped without an error, so late callers need no guard of
			// their own.
			if (_disposed)
			{
				return;
			}
			// The name goes into four separately weighted fields: two with boost 2 and two with
			// boost 12. A name match in the boosted pair therefore weighs six times as much as one
			// in the plain pair.
			TextField textField = new TextField(NameField, name, Field.Store.YES);
			textField.Boost = 2f;
			TextField textField2 = textField;
			TextField textField3 = new TextField(NameAltField, name, Field.Store.YES);
			textField3.Boost = 2f;
			TextField textField4 = textField3;
			TextField textField5 = new TextField(NameBoostedField, name, Field.Store.YES);
			textField5.Boost = 12f;
			TextField textField6 = textField5;
			TextField textField7 = new TextField(NameBoostedAltField, name, Field.Store.YES);
			textField7.Boost = 12f;
			TextField textField8 = textField7;
			// BrainIdField and IdField are StringFields, so they are indexed as a single
			// untokenized term. They are not stored, yet DeleteById and DeleteByBrainId can still
			// match them exactly by Term.
			Document document = new Document
			{
				new Int32Field(DocTypeField, 2, Field.Store.NO),
				new StringField(BrainIdField, brainId, Field.Store.NO),
				new Int32Field(EntityTypeField, entityType, Field.Store.YES),
				new StringField(IdField, id, Field.Store.NO),
				textField2,
				textField4,
				textField6,
				textField8,
				new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
				new TextField(NameFullTextField, name, Field.Store.NO),
				new TextField(LabelField, label, Field.Store.YES),
				new TextField(LabelInitialsField, GetInitials(label), Field.Store.YES),
				new Int32Field(KindField, kind, Field.Store.YES),
				new Int32Field(StateField, state, Field.Store.NO),
				new Int32Field(ACTypeField, acType, Field.Store.YES),
				new StringField(TypeIdField, typeId, Field.Store.YES),
				new TextField(TagIdsField, tagIds, Field.Store.YES),
				new Int64Field(CreationTicksField, creationTicks, Field.Store.YES),
				new Int64Field(ModificationTicksField, modificationTicks, Field.Store.YES),
				new Int64Field(IndexedTicksField, indexedTicks, Field.Store.YES)
			};
			_indexWriter.AddDocument(document);
		}

		/// <summary>
		/// Same name and label layout as a thought, but with doc type 3. Kind goes into
		/// EntryKindField instead of KindField, and there is no access-control type or tag ids.
		/// </summary>
		private void AddEntryDocument(
			string brainId,
			int entityType,
			string id,
			string name,
			string label,
			int kind,
			int state,
			string typeId,
			long creationTicks,
			long modificationTicks,
			long indexedTicks
		)
		{
			if (_disposed)
			{
				return;
			}
			TextField textField = new TextField(NameField, name, Field.Store.YES);
			textField.Boost = 2f;
			TextField textField2 = textField;
			TextField textField3 = new TextField(NameAltField, name, Field.Store.YES);
			textField3.Boost = 2f;
			TextField textField4 = textField3;
			TextField textField5 = new TextField(NameBoostedField, name, Field.Store.YES);
			textField5.Boost = 12f;
			TextField textField6 = textField5;
			TextField textField7 = new TextField(NameBoostedAltField, name, Field.Store.YES);
			textField7.Boost = 12f;
			TextField textField8 = textField7;
			Document document = new Document
			{
				new Int32Field(DocTypeField, 3, Field.Store.NO),
				new StringField(BrainIdField, brainId, Field.Store.NO),
				new Int32Field(EntityTypeField, entityType, Field.Store.YES),
				new StringField(IdField, id, Field.Store.NO),
				textField2,
				textField4,
				textField6,
				textField8,
				new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
				new TextField(NameFullTextField, name, Field.Store.NO),
				new TextField(LabelField, label, Field.Store.YES),
				new TextField(LabelInitialsField, GetInitials(label), Field.Store.YES),
				new Int32Field(EntryKindField, kind, Field.Store.YES),
				new Int32Field(StateField, state, Field.Store.NO),
				new StringField(TypeIdField, typeId, Field.Store.YES),
				new Int64Field(CreationTicksField, creationTicks, Field.Store.YES),
				new Int64Field(ModificationTicksField, modificationTicks, Field.Store.YES),
				new Int64Field(IndexedTicksField, indexedTicks, Field.Store.YES)
			};
			_indexWriter.AddDocument(document);
		}

		/// <summary>
		/// Attachment documents use doc type 4 and only the two boost-2 name fields. They add the
		/// owner id as an exact, unstored term, and the format and content as stored fields.
		/// </summary>
		private void AddAttachmentDocument(
			string brainId,
			int entityType,
			string id,
			string name,
			int attachmentType,
			string ownerId,
			int state,
			string secondaryText,
			int acType,
			string format,
			string content,
			long creationTicks,
			long modificationTicks,
			long indexedTicks
		)
		{
			if (_disposed)
			{
				return;
			}
			TextField textField = new TextField(NameField, name, Field.Store.YES);
			textField.Boost = 2f;
			TextField textField2 = textField;
			TextField textField3 = new TextField(NameAltField, name, Field.Store.YES);
			textField3.Boost = 2f;
			TextField textField4 = textField3;
			Document document = new Document
			{
				new Int32Field(DocTypeField, 4, Field.Store.NO),
				new StringField(BrainIdField, brainId, Field.Store.NO),
				new Int32Field(EntityTypeField, entityType, Field.Store.YES),
				new StringField(IdField, id, Field.Store.NO),
				textField2,
				textField4,
				new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
				new TextField(NameFullTextField, name, Field.Store.NO),
				new TextField(SecondaryTextField, secondaryText, Field.Store.YES),
				new Int32Field(AttachmentTypeField, attachmentType, Field.Store.YES),
				new Int32Field(ACTypeField, acType, Field.Store.YES),
				new StringField(OwnerIdField, ownerId, Field.Store.NO),
				new Int32Field(StateField, state, Field.Store.NO),
				new StringField(FormatField, format, Field.Store.YES),
				new TextField(ContentField, content, Field.Store.YES),
				new Int64Field(CreationTicksField, creationTicks, Field.Store.YES),
				new Int64Field(ModificationTicksField, modificationTicks, Field.Store.YES),
				new Int64Field(IndexedTicksField, indexedTicks, Field.Store.YES)
			};
			_indexWriter.AddDocument(document);
		}

		/// <summary>
		/// Detail documents use doc type 7. Their searchable content is rebuilt from two stored
		/// halves rather than passed in whole.
		/// </summary>
		private void AddDetailDocument(
			string brainId,
			int entityType,
			string id,
			string name,
			string contentTail,
			string contentHead,
			int state,
			string secondaryText,
			int acType,
			long creationTicks,
			long modificationTicks,
			long indexedTicks
		)
		{
			if (_disposed)
			{
				return;
			}
			TextField textField = new TextField(NameField, name, Field.Store.YES);
			textField.Boost = 2f;
			TextField textField2 = textField;
			TextField textField3 = new TextField(NameAltField, name, Field.Store.YES);
			textField3.Boost = 2f;
			TextField textField4 = textField3;
			// The head comes first, then a separator returned by DecryptString, then the tail, so
			// ContentField holds both halves in reading order.
			string text = contentHead + DecryptString("Æ", "") + contentTail;
			Document document = new Document
			{
				new Int32Field(DocTypeField, 7, Field.Store.NO),
				new StringField(BrainIdField, brainId, Field.Store.NO),
				new Int32Field(EntityTypeField, entityType, Field.Store.YES),
				new StringField(IdField, id, Field.Store.NO),
				textField2,
				textField4,
				new TextField(NameInitialsField, GetInitials(name), Field.Store.YES),
				new TextField(NameFullTextField, name, Field.Store.NO),
				new TextField(SecondaryTextField, secondaryText, Field.Store.YES),
				new TextField(ContentField, text, Field.Store.YES),
				new Int32Field(StateField, state, Field.Store.NO),
				new Int32Field(ACTypeField, acType, Field.Store.YES),
				new Int64Field(CreationTicksField, creationTicks, Field.Store.YES),
				new Int64Field(ModificationTicksField, modificationTicks, Field.Store.YES),
				new Int64Field(IndexedTicksField, indexedTicks, Field.Store.YES)
			};
			_indexWriter.AddDocument(document);
		}

		/// <summary>
		/// Normalizes the text through SearchText.Normalize and then takes the first character of
		/// each whitespace-separated word. Runs of spaces produce empty pieces, which are filtered
		/// out. Null or empty normalized text yields an empty string.
		/// </summary>
		private string GetInitials(string value)
		{
			string text = WelreLio.Text.SearchText.Normalize(value);
			if (!string.IsNullOrEmpty(text))
			{
				IEnumerable<string> enumerable = from l in text.Split(Array.Empty<char>())
					where !string.IsNullOrEmpty(l)
					select l;
				// For example, if the normalized text is "alpha  beta gamma", the words are
				// "alpha", "beta" and "gamma", which yields "abg".
				return string.Join("", enumerable.Select((string l) => l[0]));
			}
			return "";
		}

		/// <summary>
		/// Requests a commit about five seconds from now. Calls made while one is already pending
		/// return at once, so a burst of changes leads to a single commit.
		/// </summary>
		private void ScheduleCommit()
		{
			lock (_commitSyncRoot)
			{
				// The flag is tested and set under `_commitSyncRoot`, so exactly one of several
				// concurrent callers goes on to create the timer.
				if (_commitScheduled)
				{
					return;
				}
				_commitScheduled = true;
			}
			// A timer left over from an earlier commit is unhooked and disposed before being
			// replaced, so an old timer cannot fire CommitIndex a second time.
			if (_commitTimer != null)
			{
				_commitTimer.Elapsed -= OnCommitTimerElapsed;
				_commitTimer.Dispose();
			}
			// AutoReset false makes the timer fire once. Setting Enabled in the initializer starts
			// it before the handler is attached on the next line.
			_commitTimer = new System.Timers.Timer(5000.0)
			{
				AutoReset = false,
				Enabled = true
			};
			_commitTimer.Elapsed += OnCommitTimerElapsed;
		}

		private void OnCommitTimerElapsed(object sender, ElapsedEventArgs e)
		{
			CommitIndex();
		}

		/// <summary>
		/// Called from the timer's thread. Holding `_indexLock` keeps the commit, the refresh and
		/// the event together.
		/// </summary>
		private void CommitIndex()
		{
			if (_disposed)
			{
				return;
			}
			lock (_indexLock)
			{
				lock (_commitSyncRoot)
				{
					// The flag is cleared before committing, so changes made during this commit
					// schedule a fresh timer rather than being absorbed into a commit that may
					// have already passed them.
					_commitScheduled = false;
				}
				_logger.Debug(WelreLio.Sys.Logging.LogText.Format(DecryptString("", "XEµ35Ú\u0094¼Ì\u000Fæ"), Array.Empty<object>()), 612);
				_indexWriter.Commit();
				// After the commit, MaybeRefresh lets `_searcherManager` reopen so that later
				// searches see the new or deleted documents.
				_searcherManager.MaybeRefresh();
				_logger.Debug(WelreLio.Sys.Logging.LogText.Format(DecryptString("", ""), Array.Empty<object>()), 615);
				RaiseIndexChanged();
			}
		}

		/// <summary>
		/// Removes every document whose IdField term equals the Guid's default string form. This is
		/// the same form the Index* methods write, so stale versions of an entity can be dropped
		/// before re-adding it.
		/// </summary>
		private void DeleteById(Guid id)
		{
			if (_disposed)
			{
				return;
			}
			_indexWriter.DeleteDocuments(new Term(IdField, id.ToString()));
		}

		/// <summary>
		/// Removes all documents of one brain across every doc type, since each add writes the
		/// brain id as an exact term.
		/// </summary>
		private void DeleteByBrainId(Guid brainId)
		{
			if (_disposed)
			{
				return;
			}
			_indexWriter.DeleteDocuments(new Term(BrainIdField, brainId.ToString()));
		}

		/// <summary>
		/// Turns a thought into plain field values. A missing TypeId becomes an empty string, and a
		/// null tag list becomes an empty TagIdsField.
		/// </summary>
		private void IndexThought(Thought thought, EntityType entityType, IEnumerable<Guid> tagIds)
		{
			string text = ((!thought.TypeId.HasValue) ? "" : thought.TypeId.Value.ToString());
			// Tag Guids are joined with a separator returned by DecryptString into the single
			// tokenized TagIdsField.
			string text2 = ((tagIds == null) ? "" : string.Join(DecryptString("¾", "A_§VKi¶\u0094 â"), tagIds));
			long ticks = ((BrainEntity)thought).CreationDateTime.Ticks;
			long ticks2 = ((BrainEntity)thought).ModificationDateTime.Ticks;
			// The indexed time is taken in UTC at the moment of indexing, independent of the
			// entity's own creation and modification times.
			long ticks3 = DateTime.UtcNow.Ticks;
			AddThoughtDocument(
				((BrainEntity)thought).BrainId.ToString(), 
				(int)entityType, 
				((Entity)thought).Id.ToString(), 
				thought.NameForSearch, 
				thought.Label ?? "", 
				(int)thought.Kind, 
				(int)thought.State, 
				thought.ACType, 
				text, 
				text2, 
				ticks, 
				ticks2, 
				ticks3
			);
		}

		/// <summary>
		/// Only entries that have a search name and whose Kind is NOTE are indexed. Every other
		/// entry returns without touching the index.
		/// </summary>
		private void IndexEntry(Entry entry, EntityType entityType)
		{
			if (string.IsNullOrEmpty(entry.NameForSearch) || entry.Kind != EntryKind.NOTE)
			{
				return;
			}
			string text = ((!entry.TypeId.HasValue) ? "" : entry.TypeId.Value.ToString());
			long ticks = ((BrainEntity)entry).CreationDateTime.Ticks;
			long ticks2 = ((BrainEntity)entry).ModificationDateTime.Ticks;
			long ticks3 = DateTime.UtcNow.Ticks;
			// Entries have no label, so an empty string is passed. This makes LabelField and
			// LabelInitialsField empty for every entry document.
			AddEntryDocument(
				((BrainEntity)entry).BrainId.ToString(), 
				(int)entityType, 
				((Entity)entry).Id.ToString(), 
				entry.NameForSearch ?? "", 
				"", 
				(int)entry.Kind, 
				(int)entry.State, 
				text, 
				ticks, 
				ticks2, 
				ticks3
			);
		}
	}
}
