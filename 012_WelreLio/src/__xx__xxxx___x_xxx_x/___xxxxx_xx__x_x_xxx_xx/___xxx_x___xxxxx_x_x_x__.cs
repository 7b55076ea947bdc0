/*
 * Turns thoughts, details and sources into Lucene documents, adds them to the index writer
 * _x_x__x__xxxx___xx_x_xx, deletes documents by item or brain id, and batches commits behind a
 * timer. Each Index* method flattens an entity into strings and tick counts and hands them to the
 * matching Add*Document builder. Every builder writes the brain, id and search-kind fields, which
 * is why DeleteItem and DeleteBrain can remove entries by exact term. ScheduleCommit arranges a
 * delayed commit, and the flag ________x__x__xx__x_x_x_, guarded by the lock object
 * ____x_x_____x____xx_xx, lets repeated calls share one pending timer.
 */
using WelreLio._x__xx_xxx___x_xxxxx__xx._xx__x___x__xxx_xx_xxx_;
using Lucene.Net.Documents;
using Lucene.Net.Index;

namespace WelreLio.__xx__xxxx___x_xxx_x.___xxxxx_xx__x_x_xxx_xx;

public partial class ___xxx_x___xxxxx_x_x_x__ : ISearcher, IDisposable
{

    #region Methods

    #region private methods

    private void AddThoughtDocument(string brainId, int searchKind, string id, string name, string label, int kind, int styleKind, int accessType, string typeId, string links, long creationTicks, long modificationTicks, long indexTicks)
    {
        // StringFields are indexed as a single untokenized term, so brainId and id match only
        // exactly. Store.NO fields can be searched but are not returned with hits. The constant 2
        // in ____xxx_x_x___xx____xxx_ tells this document shape apart from the detail (3), content
        // (4) and source (7) shapes. The name goes into one unstored field and four stored copies
        // boosted by 2.0 or 12.
        Document doc = new Document()
        {
            new StringField(___x_xx_x___xxxx__x_x, brainId, Field.Store.NO),
            new Int32Field(__x_xxxxxxx__xx_xx_x___, searchKind, Field.Store.YES),
            new StringField(___x_x__xxxxxx__xx_x_x, id, Field.Store.NO),
            new Int32Field(_xx__x__x_xxxxx__xxx_, styleKind, Field.Store.NO),
            new Int32Field(__x_xx_xx__xxx_xx___xx_, kind, Field.Store.YES),
            new Int32Field(__x_xx_x___xxxxx__x_xx__, accessType, Field.Store.YES),
            new StringField(__x__xx_x_x__x____x__x, typeId, Field.Store.YES),
            new Int64Field(___xxxx___x_xx__x____x_, creationTicks, Field.Store.YES),
            new Int64Field(____x_xxxx_x___x___, modificationTicks, Field.Store.YES),
            new Int64Field(_x___xxxxxx_xxx___xxxx_x, indexTicks, Field.Store.YES),
            new Int32Field(____xxx_x_x___xx____xxx_, 2, Field.Store.NO),
            new TextField(____xxx__x_xx______xxxxx, GetInitials(name), Field.Store.YES),
            new TextField(_x______x_x__xxxx, name, Field.Store.NO),
            new TextField(_xxxxx_x_x_x__xx_xx__, label, Field.Store.YES),
            new TextField(_x____xx_____x_x___xxxx_, GetInitials(label), Field.Store.YES),
            new TextField(_x_x_____xxx__x____x__, links, Field.Store.YES),
            new TextField(
                ___xx__x___xxxxx____xxx_, name, Field.Store.YES
            ){Boost = 2.0f},
            new TextField(
                __xx___x_____x_____x_x_, name, Field.Store.YES
            ){Boost = 2.0f},
            new TextField(
                _xxxx_x_xx_xx_x_x_x, name, Field.Store.YES
            ){Boost = 12},
            new TextField(
                _xxx___xxx____x_____x_xx, name, Field.Store.YES
            ){Boost = 12}
        };

        // The document is only buffered here and is not seen by searchers until a later commit and
        // refresh, such as the one in OnCommitTimerElapsed.
        _x_x__x__xxxx___xx_x_xx.AddDocument(doc);
    }

    private void AddDetailDocument(string brainId, int searchKind, string id, string name, string label, int kind, int styleKind, string typeId, long creationTicks, long modificationTicks, long indexTicks)
    {
        // This shape matches the thought document, but kind goes into __xxxx___xx__xx_x___x_x_
        // instead of __x_xx_xx__xxx_xx___xx_, and there are no access-type or links fields.
        Document doc = new Document()
        {
            new StringField(___x_xx_x___xxxx__x_x, brainId, Field.Store.NO),
            new Int32Field(__x_xxxxxxx__xx_xx_x___, searchKind, Field.Store.YES),
            new StringField(___x_x__xxxxxx__xx_x_x, id, Field.Store.NO),
            new Int32Field(_xx__x__x_xxxxx__xxx_, styleKind, Field.Store.NO),
            new Int32Field(__xxxx___xx__xx_x___x_x_, kind, Field.Store.YES),
            new StringField(__x__xx_x_x__x____x__x, typeId, Field.Store.YES),
            new Int64Field(___xxxx___x_xx__x____x_, creationTicks, Field.Store.YES),
            new Int64Field(____x_xxxx_x___x___, modificationTicks, Field.Store.YES),
            new Int64Field(_x___xxxxxx_xxx___xxxx_x, indexTicks, Field.Store.YES),
            new Int32Field(____xxx_x_x___xx____xxx_, 3, Field.Store.NO),
            new TextField(____xxx__x_xx______xxxxx, GetInitials(name), Field.Store.YES),
            new TextField(_x______x_x__xxxx, name, Field.Store.NO),
            new TextField(_xxxxx_x_x_x__xx_xx__, label, Field.Store.YES),
            new TextField(_x____xx_____x_x___xxxx_, GetInitials(label), Field.Store.YES),
            new TextField(
                ___xx__x___xxxxx____xxx_, name, Field.Store.YES
            ){Boost = 2.0f},
            new TextField(
                __xx___x_____x_____x_x_, name, Field.Store.YES
            ){Boost = 2.0f},
            new TextField(
                _xxxx_x_xx_xx_x_x_x, name, Field.Store.YES
            ){Boost = 12},
            new TextField(
                _xxx___xxx____x_____x_xx, name, Field.Store.YES
            ){Boost = 12}
        };

        _x_x__x__xxxx___xx_x_xx.AddDocument(doc);
    }

    private void AddContentDocument(string brainId, int searchKind, string id, string name, int number, string key, int styleKind, string detail, int accessType, string reference, string content, long creationTicks, long modificationTicks, long indexTicks)
    {
        // Content documents add a stored number, an unstored exact-match key and a stored
        // exact-match reference. They index the detail and content text, and give the name only
        // the two fields boosted by 2.0, with no label fields.
        Document doc = new Document()
        {
            new StringField(___x_xx_x___xxxx__x_x, brainId, Field.Store.NO),
            new Int32Field(__x_xxxxxxx__xx_xx_x___, searchKind, Field.Store.YES),
            new StringField(___x_x__xxxxxx__xx_x_x, id, Field.Store.NO),
            new Int32Field(_xx__x__x_xxxxx__xxx_, styleKind, Field.Store.NO),
            new Int32Field(_x___x__xxxxx__xxx_x_x_, number, Field.Store.YES),
            new Int32Field(__x_xx_x___xxxxx__x_xx__, accessType, Field.Store.YES),
            new StringField(__x_x__xxxxx__x_x___, key, Field.Store.NO),
            new StringField(___x_____xxxxx____x__x_, reference, Field.Store.YES),
            new Int64Field(___xxxx___x_xx__x____x_, creationTicks, Field.Store.YES),
            new Int64Field(____x_xxxx_x___x___, modificationTicks, Field.Store.YES),
            new Int64Field(_x___xxxxxx_xxx___xxxx_x, indexTicks, Field.Store.YES),
            new Int32Field(____xxx_x_x___xx____xxx_, 4, Field.Store.NO),
            new TextField(____xxx__x_xx______xxxxx, GetInitials(name), Field.Store.YES),
            new TextField(_x______x_x__xxxx, name, Field.Store.NO),
            new TextField(_xxxxxx_x_xx__xxxxx_____, detail, Field.Store.YES),
            new TextField(_x____x______xx_x_xx__xx, content, Field.Store.YES),
            new TextField(
                ___xx__x___xxxxx____xxx_, name, Field.Store.YES
            ){Boost = 2.0f},
            new TextField(
                __xx___x_____x_____x_x_, name, Field.Store.YES
            ){Boost = 2.0f}
        };

        _x_x__x__xxxx___xx_x_xx.AddDocument(doc);
    }

    private void AddSourceDocument(string brainId, int searchKind, string id, string name, string location, string description, int sourceType, string detail, int accessType, long creationTicks, long modificationTicks, long indexTicks)
    {
        // Description and location are joined around a separator produced by
        // ___xxx_x___xxx_xx_____x and indexed in the same field that holds content text. When both
        // inputs are empty, str holds only the separator.
        string str =
            description +
            ___xxx_x___xxx_xx_____x("½", "wbÐò\u001Fu¢¬\u008BÁ") +
            location;

        // The source type goes into _xx__x__x_xxxxx__xxx_, the field the other builders use for
        // styleKind.
        Document doc = new Document()
        {
            new StringField(___x_xx_x___xxxx__x_x, brainId, Field.Store.NO),
            new Int32Field(__x_xxxxxxx__xx_xx_x___, searchKind, Field.Store.YES),
            new StringField(___x_x__xxxxxx__xx_x_x, id, Field.Store.NO),
            new Int32Field(_xx__x__x_xxxxx__xxx_, sourceType, Field.Store.NO),
            new Int32Field(__x_xx_x___xxxxx__x_xx__, accessType, Field.Store.YES),
            new Int64Field(___xxxx___x_xx__x____x_, creationTicks, Field.Store.YES),
            new Int64Field(____x_xxxx_x___x___, modificationTicks, Field.Store.YES),
            new Int64Field(_x___xxxxxx_xxx___xxxx_x, indexTicks, Field.Store.YES),
            new Int32Field(____xxx_x_x___xx____xxx_, 7, Field.Store.NO),
            new TextField(____xxx__x_xx______xxxxx, GetInitials(name), Field.Store.YES),
            new TextField(_x______x_x__xxxx, name, Field.Store.NO),
            new TextField(_xxxxxx_x_xx__xxxxx_____, detail, Field.Store.YES),
            new TextField(_x____x______xx_x_xx__xx, str, Field.Store.YES),
            new TextField(
                ___xx__x___xxxxx____xxx_, name, Field.Store.YES
            ){Boost = 2.0f},
            new TextField(
                __xx___x_____x_____x_x_, name, Field.Store.YES
            ){Boost = 2.0f}
        };

        _x_x__x__xxxx___xx_x_xx.AddDocument(doc);
    }

    /// <summary>
    /// Builds a string from the first character of each whitespace-separated word, after the text
    /// has passed through the helper call below.
    /// </summary>
    private string GetInitials(string text)
    {
        string words = WelreLio.___xx______x___xx_xxx_x_.___x___xxxx___xxx___xx__.___x_xxxxx__xx____xxxx(text);


        // A null or empty result from the helper gives an empty string rather than an exception
        // from Split.
        if (string.IsNullOrEmpty(words))
        {
            return "";
        }

        // Split() with no arguments splits on whitespace, so runs of spaces leave empty entries,
        // and the filter drops them. For example, if the helper returns "deep  sea fish", the
        // result is "dsf".
        return string.Join("", words.Split().Where( word =>
            !string.IsNullOrEmpty(word)).Select(word => word[0]));
    }

    #endregion
    
    
    #endregion

    /// <summary>
    /// Asks for a commit 5000 ms from now. The first caller starts the timer, and calls made before
    /// it fires return early.
    /// </summary>
    private void ScheduleCommit()
    {
        // The check and the set of the flag happen under one lock, so two concurrent callers
        // cannot both create a timer.
        lock (____x_x_____x____xx_xx)
        {
            if (________x__x__xx__x_x_x_)
            {
                return;
            }

            ________x__x__xx__x_x_x_ = true;
        }

        // AutoReset = false makes the timer fire once. Enabled = true starts the countdown at
        // once.
        _xx__xxxx__xxx_xxxx_xx__ = new (5000)
        {
            AutoReset = false,
            Enabled = true
        };

        _xx__xxxx__xxx_xxxx_xx__.Elapsed += OnCommitTimerElapsed;
    }

    /// <summary>
    /// Runs on a timer thread when the delay set by ScheduleCommit ends.
    /// </summary>
    private void OnCommitTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        lock (____x_x_____x____xx_xx)
        {
            // The flag is cleared before the commit, so a write that arrives during the commit
            // schedules a new timer instead of being left uncommitted.
            ________x__x__xx__x_x_x_ = false;
        }

        // Commit persists the buffered adds and deletes. MaybeRefresh then lets new searches see
        // them, and the follow-up call runs after both.
        _x_x__x__xxxx___xx_x_xx!.Commit();
        _x___x_x___x_xx_x__!.MaybeRefresh();
        __xx____xx__xx_xx____x_x();
    }

    /// <summary>
    /// Removes every document whose id term equals the Guid in its default ToString format, the
    /// same format the Index* methods write.
    /// </summary>
    private void DeleteItem(Guid itemId)
    {
        _x_x__x__xxxx___xx_x_xx.DeleteDocuments(
            new Term(___x_x__xxxxxx__xx_x_x, itemId.ToString())
        );
    }

    /// <summary>
    /// Removes every document stamped with this brain id, across all document shapes.
    /// </summary>
    private void DeleteBrain(Guid brainId)
    {
        _x_x__x__xxxx___xx_x_xx.DeleteDocuments(
            new Term(___x_xx_x___xxxx__x_x, brainId.ToString())
        );
    }

    /// <summary>
    /// A missing TypeId becomes an empty string, and null linkedIds become an empty links field.
    /// </summary>
    private void IndexThought(_xx_xxx_x_xxxxxxx__x_x_ thought, _x__xxxx__x_xxx__x_x_xx_ searchKind,
        IEnumerable<Guid>? linkedIds)
    {
        string type = thought.TypeId.HasValue ? thought.TypeId.Value.ToString() : "";
        // The linked ids are joined with the separator from ___xxx_x___xxx_xx_____x, so they are
        // indexed as text in one field.
        string links = linkedIds == null ? "" : string.Join(___xxx_x___xxx_xx_____x("Y", ""), linkedIds);
        long creation = thought.CreationDateTime.Ticks;
        long modification = thought.ModificationDateTime.Ticks;
        // Creation and modification keep the entity's own ticks, while this third value records
        // when the document was indexed.
        long time = DateTime.UtcNow.Ticks;

        AddThoughtDocument(
            thought.BrainId.ToString(), //brainId
            (int)searchKind,
            thought.Id.ToString(),
            thought.NameForSearch!,
            thought.Label ?? "", (int)thought.Kind,
            (int)thought._____xx___xxxxx_x_x_xxxx, thought.ACType, type, links, creation, modification, time
        );
    }

    /// <summary>
    /// Only details of kind ImageSearchResultDetail that have a non-empty NameForSearch are
    /// indexed. Any other detail is silently skipped.
    /// </summary>
    private void IndexDetail(_x______x__x_x_xx_x_xxx_ detail, _x__xxxx__x_xxx__x_x_xx_ searchKind)
    {
        if (string.IsNullOrEmpty(detail.NameForSearch) ||
            detail.Kind != _x__x_x_x__x___x_xx____.ImageSearchResultDetail) return;

        string type = detail.TypeId.HasValue ? detail.TypeId.Value.ToString() : "";
        long creation = detail.CreationDateTime.Ticks;
        long modification = detail.ModificationDateTime.Ticks;
        long time = DateTime.UtcNow.Ticks;
        // The label is passed as an empty string, so the label and label-initials fields hold no
        // terms for details.
        AddDetailDocument(
            detail.BrainId.ToString(), //brainId
            (int)searchKind,
            detail.Id.ToString(),
            detail.NameForSearch ?? "", "", (int)detail.Kind,
            (int)detail._____xx___xxxxx_x_x_xxxx, type, creation, modification, time
        );
    }

    /// <summary>
    /// A null detail, location or description is replaced by an empty string, so the document
    /// always gets those fields.
    /// </summary>
    private void IndexSource(__xx_x_x___x____x__x__x_ source, _x__xxxx__x_xxx__x_x_xx_ searchKind,
        string? detail, int accessType)
    {
        long time = DateTime.UtcNow.Ticks;
        long creation = source.CreationDateTime.Ticks;
        long modification = source.ModificationDateTime.Ticks;
        
        // The accessType argument comes from the caller, not from the source object.
        AddSourceDocument(
            source.BrainId.ToString(), //brainId
            (int)searchKind,
            source.Id.ToString(),
            source.NameForSearch!,
            source.Location ?? "",
            source.Description ?? "",
            (int)source.SourceType,
            detail ?? "", accessType,
            creation, modification, time
        );
    }
}
