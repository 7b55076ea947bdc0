/*
 * Builds Lucene documents for entities, typed entities and content, and queues them on the shared
 * indexWriter, doing nothing while IsDisabled holds. Each add method writes a different integer
 * under EscapeMarker (2, 3, 4 or 7), so one index can hold several document shapes. The shapes
 * share the brain id, id, name fields and three timestamps, and differ in their extra fields.
 * Deletes go through the same writer and match by exact term. ScheduleCommit arms a single
 * five-second timer that calls CommitNow, which commits and refreshes searcherManager so searches
 * see the changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using WelreLio._x_x_xxx__xx__x_xxx_x___.__xxx_xx_xx_xx__x_x__xx_;
using WelreLio._x_xxx__xx_xxx___;
using Directory = Lucene.Net.Store.Directory;
using Lucene.Net.Documents;

namespace WelreLio.Search;

public partial class LuceneSearcher : ISearcher, IDisposable
{
    /// <summary>
    /// Field name for the type id, which both entity shapes write as an untokenized StringField so
    /// it can be matched exactly.
    /// </summary>
    private static readonly string TypeIdFieldName;

    /// <summary>
    /// Writes a shape-2 document. The name goes into four boosted TextFields: two at 2 and two at
    /// 12, so matches in the last pair weigh far more. It also goes into an unstored field, which
    /// can be searched but not read back. Initials of the name and the label are stored as well, so
    /// abbreviations can match.
    /// </summary>
    private void AddEntityDocument(string brainId, int entityKind, string id, string name, string label, int kind, int flags, int acType, string typeId, string tagIds, long created, long modified, long indexed)
    {
        if (IsDisabled)
        {
            return;
        }
        Document document;
        document = new() {
                new Int32Field(EscapeMarker, 2, Field.Store.NO),
                new StringField(DocumentIdField, brainId, Field.Store.NO),
                new Int32Field(DateFieldName, entityKind, Field.Store.YES),
                new StringField(idFieldName, id, Field.Store.NO),
                new TextField(FieldPrefix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(FieldSuffix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(ProximityOperator, name, Field.Store.YES) {
                    Boost = 12f
                },
                new TextField(BoostOperator, name, Field.Store.YES) {
                    Boost = 12f
                },
                new TextField(DescriptionFieldName, GetInitials(name), Field.Store.YES),
                new TextField(DefaultSeparator, name, Field.Store.NO),
                new TextField(AuthorFieldName, label, Field.Store.YES),
                new TextField(PathFieldName, GetInitials(label), Field.Store.YES),
                new Int32Field(EscapeChar, kind, Field.Store.YES),
                new Int32Field(TermBoundary, flags, Field.Store.NO),
                new Int32Field(GroupOpen, acType, Field.Store.YES),
                new StringField(TypeIdFieldName, typeId, Field.Store.YES),
                new TextField(GroupClose, tagIds, Field.Store.YES),
                new Int64Field(CreatedFieldName, created, Field.Store.YES),
                new Int64Field(AndOperator, modified, Field.Store.YES),
                new Int64Field(Count, indexed, Field.Store.YES),
            };
        // AddDocument only buffers the document, and searches cannot see it until CommitNow
        // commits and refreshes.
        indexWriter.AddDocument(document);
    }

    /// <summary>
    /// Same layout as AddEntityDocument but marked 3, with kind under QuoteChar instead of
    /// EscapeChar and with no acType or tag fields.
    /// </summary>
    private void AddTypedEntityDocument(string brainId, int entityKind, string id, string name, string label, int kind, int flags, string typeId, long created, long modified, long indexed)
    {
        if (IsDisabled)
        {
            return;
        }
        Document document;
        document = new() {
                new Int32Field(EscapeMarker, 3, Field.Store.NO),
                new StringField(DocumentIdField, brainId, Field.Store.NO),
                new Int32Field(DateFieldName, entityKind, Field.Store.YES),
                new StringField(idFieldName, id, Field.Store.NO),
                new TextField(FieldPrefix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(FieldSuffix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(ProximityOperator, name, Field.Store.YES) {
                    Boost = 12f
                },
                new TextField(BoostOperator, name, Field.Store.YES) {
                    Boost = 12f
                },
                new TextField(DescriptionFieldName, GetInitials(name), Field.Store.YES),
                new TextField(DefaultSeparator, name, Field.Store.NO),
                new TextField(AuthorFieldName, label, Field.Store.YES),
                new TextField(PathFieldName, GetInitials(label), Field.Store.YES),
                new Int32Field(QuoteChar, kind, Field.Store.YES),
                new Int32Field(TermBoundary, flags, Field.Store.NO),
                new StringField(TypeIdFieldName, typeId, Field.Store.YES),
                new Int64Field(CreatedFieldName, created, Field.Store.YES),
                new Int64Field(AndOperator, modified, Field.Store.YES),
                new Int64Field(Count, indexed, Field.Store.YES),
            };
        indexWriter.AddDocument(document);
    }

    /// <summary>
    /// Shape-4 document for content. The name fields carry only the 2f boost, and prefixValue is
    /// indexed unstored, so it can filter results but is never returned.
    /// </summary>
    private void AddContentDocument(string brainId, int entityKind, string id, string name, int reservedValue, string prefixValue, int flags, string content, int acType, string tokenValue, string extra, long created, long modified, long indexed)
    {
        if (IsDisabled)
        {
            return;
        }
        Document document;
        document = new() {
                new Int32Field(EscapeMarker, 4, Field.Store.NO),
                new StringField(DocumentIdField, brainId, Field.Store.NO),
                new Int32Field(DateFieldName, entityKind, Field.Store.YES),
                new StringField(idFieldName, id, Field.Store.NO),
                new TextField(FieldPrefix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(FieldSuffix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(DescriptionFieldName, GetInitials(name), Field.Store.YES),
                new TextField(DefaultSeparator, name, Field.Store.NO),
                new TextField(ContentFieldName, content, Field.Store.YES),
                new Int32Field(ReservedFieldName, reservedValue, Field.Store.YES),
                new Int32Field(GroupOpen, acType, Field.Store.YES),
                new StringField(LuceneSpecialPrefix, prefixValue, Field.Store.NO),
                new Int32Field(TermBoundary, flags, Field.Store.NO),
                new StringField(WhitespaceToken, tokenValue, Field.Store.YES),
                new TextField(ExtraFieldName, extra, Field.Store.YES),
                new Int64Field(CreatedFieldName, created, Field.Store.YES),
                new Int64Field(AndOperator, modified, Field.Store.YES),
                new Int64Field(Count, indexed, Field.Store.YES),
            };
        indexWriter.AddDocument(document);
    }

    /// <summary>
    /// Shape-7 document whose extra field holds prefixText and suffixText joined by a fixed
    /// separator, with the prefix first.
    /// </summary>
    private void AddCombinedContentDocument(string brainId, int entityKind, string id, string name, string suffixText, string prefixText, int flags, string content, int acType, long created, long modified, long indexed)
    {
        if (IsDisabled)
        {
            return;
        }
        Document document;
        // For example, prefixText "A" and suffixText "B" give "A", then the separator, then "B". A
        // null part adds nothing, because string concatenation treats null as empty.
        string combined = prefixText + (DecryptString("¹", "Ý\u0088\u001B\u0018Ãb;") + suffixText);
        document = new() {
                new Int32Field(EscapeMarker, 7, Field.Store.NO),
                new StringField(DocumentIdField, brainId, Field.Store.NO),
                new Int32Field(DateFieldName, entityKind, Field.Store.YES),
                new StringField(idFieldName, id, Field.Store.NO),
                new TextField(FieldPrefix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(FieldSuffix, name, Field.Store.YES) {
                    Boost = 2f
                },
                new TextField(DescriptionFieldName, GetInitials(name), Field.Store.YES),
                new TextField(DefaultSeparator, name, Field.Store.NO),
                new TextField(ContentFieldName, content, Field.Store.YES),
                new TextField(ExtraFieldName, combined, Field.Store.YES),
                new Int32Field(TermBoundary, flags, Field.Store.NO),
                new Int32Field(GroupOpen, acType, Field.Store.YES),
                new Int64Field(CreatedFieldName, created, Field.Store.YES),
                new Int64Field(AndOperator, modified, Field.Store.YES),
                new Int64Field(Count, indexed, Field.Store.YES),
            };
        indexWriter.AddDocument(document);
    }

    /// <summary>
    /// Returns the first character of each whitespace-separated word of the normalized text. If
    /// Normalize yields "red apple tree", the result is "rat". An empty or null normalized text
    /// gives "".
    /// </summary>
    private string GetInitials(string text)
    {
        string normalized = WelreLio.TextUtil.Words.Normalize(text);
        if (!string.IsNullOrEmpty(normalized))
        {
            // Split() with no arguments splits on whitespace, and the filter drops the empty
            // entries that repeated spaces leave behind.
            return string.Join("", normalized.Split().Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));
        }
        return "";
    }

    /// <summary>
    /// The isDisposed flag, set under stateLock, marks a pending commit. Later calls return at once
    /// until CommitNow clears the flag, so a burst of changes leads to only one timer.
    /// </summary>
    private void ScheduleCommit()
    { lock (stateLock)
        {
            if (isDisposed)
            {
                return;
            }
            isDisposed = true;
        }
        // Unhooks and disposes any earlier timer before it is replaced, so that timer cannot fire
        // a second commit.
        if (commitTimer is not null)
        {
            commitTimer.Elapsed -= OnCommitTimerElapsed;
            commitTimer.Dispose();
        }
        // AutoReset false makes the timer fire once, 5000 ms after it is armed. Elapsed runs on a
        // thread-pool thread, not on the caller's thread.
        commitTimer = new(5000) {
            AutoReset = false,
            Enabled = true
        };
        commitTimer.Elapsed += OnCommitTimerElapsed;
    }

    private void OnCommitTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        CommitNow();
    }

    private void CommitNow()
    {
        if (IsDisabled)
        {
            return;
        }
        // commitLock keeps two commits from running at once.
        lock (commitLock)
        { lock (stateLock)
            {
                // The flag is cleared before committing, so a ScheduleCommit that arrives during
                // the commit arms a fresh timer and its changes are not left uncommitted.
                isDisposed = false;
            }
            logger.Warning(MessageFormatter.Format(DecryptString("\t>52\u000F\u0019T\u0012ìíõï¾ÖØÒÈµ¡¡±óÊÅ", "B=SwÐø\u0019Õj\u0007")));
            indexWriter.Commit();
            // MaybeRefresh lets later searches acquire a searcher that sees the documents just
            // committed.
            searcherManager.MaybeRefresh();
            logger.Warning(MessageFormatter.Format(DecryptString("ÓøóÈÅÇ\u009A¨¦«³¥Ä\u0088\u009D\u0094qdjbx\n", "Á\u001C´ýpm\u0005Ó")));
            ReleaseResources();
        }
    }

    private void DeleteById(Guid id)
    {
        if (IsDisabled)
        {
            return;
        }
        // StringField values are indexed untokenized, so this deletes only documents whose id
        // string equals id.ToString() exactly.
        indexWriter.DeleteDocuments(new Term(idFieldName, id.ToString()));
    }

    private void DeleteByBrain(Guid brainId)
    {
        if (IsDisabled)
        {
            return;
        }
        // Removes every document of the brain, whatever its shape, because all the add methods
        // write brainId under DocumentIdField.
        indexWriter.DeleteDocuments(new Term(DocumentIdField, brainId.ToString()));
    }

    private void IndexEntity(NumericPrecision.AttachmentSource entity, NumericPrecision.EntityKind entityKind, IEnumerable<Guid> tagIds)
    {
        // A null type id or null tag list becomes "", so every field gets a value.
        string typeId = entity.TypeId is null ? "" : entity.TypeId.ToString();
        // Tag ids go into one tokenized TextField, joined by a fixed separator, so each id can be
        // matched as a term.
        string tags = tagIds is null ? "" : string.Join(DecryptString("\u0093", "K~pyFá"), tagIds);
        long created = entity.CreationDateTime.Ticks;
        long modified = entity.ModificationDateTime.Ticks;
        // Timestamps are stored as DateTime ticks in Int64 fields. The indexed time is the UTC
        // time now, while created and modified come from the entity as they are.
        long indexed = DateTime.UtcNow.Ticks;
        AddEntityDocument($"{entity.BrainId}", (int)entityKind, $"{entity.Id}", entity.NameForSearch, entity.Label ?? "", (int)entity.Kind, (int)entity.Flags, entity.ACType, typeId, tags, created, modified, indexed);
    }
}
