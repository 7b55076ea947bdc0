/*
 * Turns thoughts, links, notes and attachments into Lucene documents and adds them to the shared
 * indexWriter, or deletes them from it by exact brain or item id. The Index methods flatten a
 * domain object into strings, ints and tick counts, then pass them to the matching Add method,
 * which lays out fields and boosts. Each document type carries its own integer in FieldPrefix, and
 * all four share the brain, context, id, name and timestamp fields. Writes are not committed in
 * place: ScheduleCommit batches them behind a single five-second timer, whose handler commits and
 * refreshes the searcherManager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using WelreLio._____x___xxxx_xxx_xx_xx;
using WelreLio._xx__x_x__xx_x___x_xx_;

namespace WelreLio.Retention;

public partial class LuceneSearcher
{
    /// <summary>
    /// Guards commitPending so that, of several threads scheduling at once, only the first creates
    /// a commit timer.
    /// </summary>
    private object commitLock = new object();

    /// <summary>
    /// The name is indexed under four fields: two with boost 2 and two (BoostMarker, FuzzyMarker)
    /// with boost 12. A match in the higher-boosted fields therefore weighs much more in scoring,
    /// and the name also feeds DefaultSearchField and an initials field.
    /// </summary>
    private void AddThoughtDocument(string brainId, int context, string id, string name,
        string label, int kind, int location, int acType, string typeId, string relatedIds,
        long created, long modified, long indexed)
    {
        TextField primaryNameField = new(ContentFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        TextField secondaryNameField = new(TextFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        TextField boostedNameField = new(BoostMarker, name, Field.Store.YES)
        {
            Boost = 12f
        };

        TextField fuzzyNameField = new(FuzzyMarker, name, Field.Store.YES)
        {
            Boost = 12f
        };

        // FieldPrefix 2 marks thought documents. brainId and id are unanalysed, unstored
        // StringFields, so they match only as exact terms and are what DeleteBrainDocuments and
        // DeleteItemDocuments target.
        Document doc = new()
        {
            new Int32Field(FieldPrefix, 2, Field.Store.NO),
            new StringField(EscapeMarker, brainId, Field.Store.NO),
            new Int32Field(AppDataFolder, context, Field.Store.YES),
            new StringField(ValueSeparator, id, Field.Store.NO),
            primaryNameField,
            secondaryNameField,
            boostedNameField,
            fuzzyNameField,
            new TextField(TermSeparator, GetInitials(name), Field.Store.YES),
            new TextField(DefaultSearchField, name, Field.Store.NO),
            new TextField(NotOperator, label, Field.Store.YES),
            new TextField(AndOperator, GetInitials(label), Field.Store.YES),
            new Int32Field(QuoteMarker, kind, Field.Store.YES),
            new Int32Field(FieldSuffix, location, Field.Store.NO),
            new Int32Field(GroupOpen, acType, Field.Store.YES),
            new StringField(OrOperator, typeId, Field.Store.YES),
            new TextField(GroupClose, relatedIds, Field.Store.YES),
            new Int64Field(WildcardMarker, created, Field.Store.YES),
            new Int64Field(ProximityMarker, modified, Field.Store.YES),
            new Int64Field(RangeOperator, indexed, Field.Store.YES)
        };

        indexWriter.AddDocument(doc);
    }

    /// <summary>
    /// Same name layout as a thought, but without acType or related ids, and with kind stored under
    /// EscapeChar instead of QuoteMarker.
    /// </summary>
    private void AddLinkDocument(string brainId, int context, string id, string name,
        string label, int kind, int location,
        string typeId, long created, long modified, long indexed)
    {
        TextField primaryNameField = new(ContentFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        TextField secondaryNameField = new(TextFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        TextField boostedNameField = new(BoostMarker, name, Field.Store.YES)
        {
            Boost = 12f
        };

        TextField fuzzyNameField = new(FuzzyMarker, name, Field.Store.YES)
        {
            Boost = 12f
        };

        // FieldPrefix 3 marks link documents.
        Document doc = new()
        {
            new Int32Field(FieldPrefix, 3, Field.Store.NO),
            new StringField(EscapeMarker, brainId, Field.Store.NO),
            new Int32Field(AppDataFolder, context, Field.Store.YES),
            new StringField(ValueSeparator, id, Field.Store.NO),
            primaryNameField,
            secondaryNameField,
            boostedNameField,
            fuzzyNameField,
            new TextField(TermSeparator, GetInitials(name), Field.Store.YES),
            new TextField(DefaultSearchField, name, Field.Store.NO),
            new TextField(NotOperator, label, Field.Store.YES),
            new TextField(AndOperator, GetInitials(label), Field.Store.YES),
            new Int32Field(EscapeChar, kind, Field.Store.YES),
            new Int32Field(FieldSuffix, location, Field.Store.NO),
            new StringField(OrOperator, typeId, Field.Store.YES),
            new Int64Field(WildcardMarker, created, Field.Store.YES),
            new Int64Field(ProximityMarker, modified, Field.Store.YES),
            new Int64Field(RangeOperator, indexed, Field.Store.YES)
        };

        indexWriter.AddDocument(doc);
    }

    /// <summary>
    /// Only the two boost-2 name fields are used here, so note names score lower than thought or
    /// link names that match the same text.
    /// </summary>
    private void AddNoteDocument(string brainId, int context, string id, string name,
        int kind, string key, int location, string content, int acType,
        string category, string details, long created, long modified, long indexed)
    {
        TextField primaryNameField = new(ContentFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        TextField secondaryNameField = new(TextFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        // FieldPrefix 4 marks notes. The note body goes to ModifierSuffix, and key is an
        // exact-match StringField that is not stored.
        Document doc = new()
        {
            new Int32Field(FieldPrefix, 4, Field.Store.NO),
            new StringField(EscapeMarker, brainId, Field.Store.NO),
            new Int32Field(AppDataFolder, context, Field.Store.YES),
            new StringField(ValueSeparator, id, Field.Store.NO),
            primaryNameField,
            secondaryNameField,
            new TextField(TermSeparator, GetInitials(name), Field.Store.YES),
            new TextField(DefaultSearchField, name, Field.Store.NO),
            new TextField(ModifierSuffix, content, Field.Store.YES),
            new Int32Field(ExistsMarker, kind, Field.Store.YES),
            new Int32Field(GroupOpen, acType, Field.Store.YES),
            new StringField(PhraseMarker, key, Field.Store.NO),
            new Int32Field(FieldSuffix, location, Field.Store.NO),
            new StringField(ModifierPrefix, category, Field.Store.YES),
            new TextField(DefaultField, details, Field.Store.YES),
            new Int64Field(WildcardMarker, created, Field.Store.YES),
            new Int64Field(ProximityMarker, modified, Field.Store.YES),
            new Int64Field(RangeOperator, indexed, Field.Store.YES)
        };

        indexWriter.AddDocument(doc);
    }

    /// <summary>
    /// Attachments use the note-style layout: two name fields, content under ModifierSuffix, and
    /// FieldPrefix 7.
    /// </summary>
    private void AddAttachmentDocument(string brainId, int context, string id, string name,
        string location, string description, int sourceType, string content, int acType,
        long created, long modified, long indexed)
    {
        TextField primaryNameField = new(ContentFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        TextField secondaryNameField = new(TextFieldName, name, Field.Store.YES)
        {
            Boost = 2f
        };

        // Description and location are joined with a decoded separator into one DefaultField text,
        // so a search on that field can hit either part.
        string details = description + DecodeString("3", "ÇÐÄµ\u0012®\u0017") + location;

        Document doc = new()
        {
            new Int32Field(FieldPrefix, 7, Field.Store.NO),
            new StringField(EscapeMarker, brainId, Field.Store.NO),
            new Int32Field(AppDataFolder, context, Field.Store.YES),
            new StringField(ValueSeparator, id, Field.Store.NO),
            primaryNameField,
            secondaryNameField,
            new TextField(TermSeparator, GetInitials(name), Field.Store.YES),
            new TextField(DefaultSearchField, name, Field.Store.NO),
            new TextField(ModifierSuffix, content, Field.Store.YES),
            new TextField(DefaultField, details, Field.Store.YES),
            new Int32Field(FieldSuffix, sourceType, Field.Store.NO),
            new Int32Field(GroupOpen, acType, Field.Store.YES),
            new Int64Field(WildcardMarker, created, Field.Store.YES),
            new Int64Field(ProximityMarker, modified, Field.Store.YES),
            new Int64Field(RangeOperator, indexed, Field.Store.YES)
        };

        indexWriter.AddDocument(doc);
    }

    /// <summary>
    /// Deletes every document whose brain id term equals the Guid's default string form. It matches
    /// only documents indexed with that same form, and it takes effect in searches only after a
    /// commit or refresh.
    /// </summary>
    private void DeleteBrainDocuments(System.Guid brainId)
    {
        indexWriter.DeleteDocuments(new Term(EscapeMarker, brainId.ToString()));
    }

    /// <summary>
    /// Deletes all documents for one item by its exact id term. Calling this before re-adding an
    /// item keeps a single copy of it in the index.
    /// </summary>
    private void DeleteItemDocuments(System.Guid itemId)
    {
        indexWriter.DeleteDocuments(new Term(ValueSeparator, itemId.ToString()));
    }

    /// <summary>
    /// A null TypeId or null relatedIds becomes an empty string. For example, ids a and b are
    /// joined as a, separator, b into one text field. Dates are stored as DateTime ticks, and
    /// indexed records the current UTC time.
    /// </summary>
    private void IndexThought(PrecisionLevel.Thought thought, PrecisionLevel.ItemContext context, System.Collections.Generic.IEnumerable<System.Guid> relatedIds)
    {
        string typeId = thought.TypeId == null ? "" : thought.TypeId.Value.ToString();
        string related = relatedIds == null ? "" : string.Join(DecodeString("/", ""), relatedIds);
        var created = thought.CreationDateTime.Ticks;
        var modified = thought.ModificationDateTime.Ticks;
        var indexed = DateTime.UtcNow.Ticks;
        // Context, Kind and Location are stored as their GetHashCode values in Int32 fields.
        AddThoughtDocument(
            thought.BrainId.ToString(),
            context.GetHashCode(),
            thought.Id.ToString(),
            thought.NameForSearch,
            thought.Label ?? "",
            thought.Kind.GetHashCode(),
            thought.Location.GetHashCode(),
            thought.ACType,
            typeId,
            related,
            created,
            modified,
            indexed
            );
    }

    /// <summary>
    /// Null location, description and content become empty strings before the attachment document
    /// is built.
    /// </summary>
    private void IndexAttachment(PrecisionLevel.Attachment attachment, PrecisionLevel.ItemContext context, string content, int acType)
    {

        var indexed = DateTime.UtcNow.Ticks;
        var created = attachment.CreationDateTime.Ticks;
        var modified = attachment.ModificationDateTime.Ticks;
        AddAttachmentDocument(
            attachment.BrainId.ToString(),
            context.GetHashCode(),
            attachment.Id.ToString(),
            attachment.NameForSearch,
            attachment.Location ?? "",
            attachment.Description ?? "",
            attachment.SourceType.GetHashCode(),
            content ?? "",
            acType,
            created,
            modified,
            indexed
            );

    }

    private void IndexLink(PrecisionLevel.Link link, PrecisionLevel.ItemContext context)
    {

        // Only links of kind List that have a non-empty search name are indexed. Any other link is
        // skipped silently and gets no document.
        if (string.IsNullOrEmpty(link.NameForSearch) || link.Kind != PrecisionLevel.ItemKind.List)
        {
            return;
        }

        string typeId = link.TypeId == null ? "" : link.TypeId.Value.ToString();
        var created = link.CreationDateTime.Ticks;
        var modified = link.ModificationDateTime.Ticks;
        var indexed = DateTime.UtcNow.Ticks;
        // Links have no label, so an empty string is passed. That leaves the label and
        // label-initials fields empty.
        AddLinkDocument(
            link.BrainId.ToString(),
            context.GetHashCode(),
            link.Id.ToString(),
            link.NameForSearch ?? "",
            "",
            link.Kind.GetHashCode(),
            link.Location.GetHashCode(),
            typeId,
            created,
            modified,
            indexed
            );
    }

    /// <summary>
    /// Builds an initials string from the cleaned text. Split() with no arguments breaks on
    /// whitespace, empty pieces are dropped, and the first character of each word is kept. For
    /// example, if cleaning yields "alpha beta gamma", the result is "abg".
    /// </summary>
    private string GetInitials(string text)
    {

        var cleaned = CustomTextCleaner.CleanText(text);
        if (string.IsNullOrEmpty(cleaned) == false)
        {
            return string.Join("", cleaned.Split().Where(word =>
                !string.IsNullOrEmpty(word)).Select(word => word[0]));
        }

        // Returns an empty string when cleaning leaves nothing, so the initials field is still
        // added with empty text.
        return "";
    }

    /// <summary>
    /// Debounces commits. The first call after a commit sets commitPending and starts a one-shot
    /// five-second timer, and every later call before that timer fires returns at once, so a burst
    /// of writes ends in one commit.
    /// </summary>
    private void ScheduleCommit()
    {
        lock (commitLock)
        {
            if (commitPending)
            {
                return;
            }
            else
            {
                commitPending = true;
            }
        }

        // AutoReset is false, so the timer fires once, and a new timer is created for each
        // scheduled commit.
        commitTimer = new System.Timers.Timer(5*1000);
        commitTimer.AutoReset = false;
        commitTimer.Enabled = true;
        commitTimer.Elapsed += OnCommitTimerElapsed;
    }

    private void OnCommitTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // The flag is cleared before committing, so writes that arrive during the commit schedule
        // another one instead of being left uncommitted.
        lock (commitLock)
        {
            commitPending = false;
        }

        // Commit makes pending adds and deletes durable, and MaybeRefresh then lets searchers
        // taken from searcherManager see the changes.
        indexWriter.Commit();
        searcherManager.MaybeRefresh();
        OptimizeIndexPeriodically();
    }


}
