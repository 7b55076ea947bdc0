/*
 * Flattens several kinds of entries into Lucene documents, adds them to the index writer, deletes
 * documents by entry or brain id, and schedules a delayed commit and searcher refresh. Three
 * mapping methods turn an entry, note or link into plain strings, ints and tick counts, then pass
 * them to the document builders; each builder writes a fixed marker (2, 3, 4 or 7) into one shared
 * int field so hits of each kind can be told apart. Added and deleted documents only reach
 * searchers after the timer handler commits the writer and calls MaybeRefresh, so callers write
 * first and then arm the timer. A lock and a flag stop a second timer from being armed while one
 * is still pending.
 */
using Lucene.Net.Documents;
using Lucene.Net.Index;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.___xx_x__xx____xx_x___x__;
using WelreLio;
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.__xx_x___xxx___xx_x___x___;
using WelreLio._xx___x__x_x______xxx_x._x____xxx__x________x____x_;

namespace WelreLio._xxx_x_x__xxxx_x__xx_x.__x___xxxxxxx_x_x_xx__xx;

public partial class _x____x_x___xx__x_x___x : ISearcher, IDisposable
{
    /// <summary>
    /// Builds and adds the document with marker 2. The name goes into four stored text fields, two
    /// with boost 2 and two with boost 12, plus one unstored copy and a field holding the helper's
    /// first-letter code. Brain id and entry id are untokenized, unstored StringFields, so the
    /// delete-by-term methods below can match them exactly.
    /// </summary>
    private void ____xxx_x_x_x___xx(string brainId, int entryType, string entryId,
        string name, string label, int kind, int documentType, int accessType, string typeId,
        string relatedIds, long creationDate, long modificationDate, long addingDate)
    {
        // The boost 2 and boost 12 copies let a name match weigh more, depending on which of these
        // fields a query targets.
        var nameField = new TextField(_x___x_____x_xx_x_xx, name, Field.Store.YES) { Boost = 2.0F };
        var nameAltField = new TextField(_xxxxx_x__x_x_xx_x_, name, Field.Store.YES) { Boost = 2.0F };
        var boostedNameField = new TextField(_xx__x_xxxxx_xxx___xxx_, name, Field.Store.YES) { Boost = 12.0F };
        var boostedNameAltField = new TextField(___xx_x_____x__xxxx_, name, Field.Store.YES) { Boost = 12.0F };
        var document = new Document
        {
            new Int32Field(__xxx_x__xx_x____xx_x_xx, 2, Field.Store.NO),
            new StringField(_xxxxxx_xx_x_xx_xxxx_, brainId, Field.Store.NO),
            new Int32Field(___x_____x_xx_x___x_xx_, entryType, Field.Store.YES),
            new StringField(_x____x_x_x__xxxx____, entryId, Field.Store.NO),
            nameField,
            nameAltField,
            boostedNameField,
            boostedNameAltField,
            new TextField(__xxxxx___x_xxxxxx___xx, _______x____xxxxxx___x_x(name), Field.Store.YES),
            new TextField(____________xxxxx____, name, Field.Store.NO),
            new TextField(__x____xx_x_x__xxxxxxx__, label, Field.Store.YES),
            new TextField(____x__x__x_x__x_xxx_xx_, _______x____xxxxxx___x_x(label), Field.Store.YES),
            new Int32Field(____xxx__xx_xxxxxx, kind, Field.Store.YES),
            new Int32Field(____x_xx___xxx__xx_x__x_, documentType, Field.Store.NO),
            new Int32Field(__x__x_______x_x_x_x_x_, accessType, Field.Store.YES),
            new StringField(_xx__xxxx_____xx_x___x_, typeId, Field.Store.YES),
            new TextField(_x_x_xx___xx___x__x___, relatedIds, Field.Store.YES),
            new Int64Field(_____xx________x__x___x, creationDate, Field.Store.YES),
            new Int64Field(_xx__x___xxx__xxxxx_x_, modificationDate, Field.Store.YES),
            new Int64Field(_xxx__x_x_xxxx___x______, addingDate, Field.Store.YES)
        };
        // AddDocument only appends; it does not replace a document with the same entry id, so
        // re-indexing an entry without first deleting by its id leaves two documents for it.
        _x__x_xxxxx_x__xxx_x__x.AddDocument(document);
    }

    /// <summary>
    /// Same layout as the marker 2 builder but with marker 3; it has no access type or related ids,
    /// and kind goes into a different int field.
    /// </summary>
    private void __xxx_xx__xx_xx_____x__x(string brainId, int entryType, string entryId, string name,
        string label, int kind, int documentType, string typeId, long creationDate, long modificationDate, long addingDate)
    {
        var nameField = new TextField(_x___x_____x_xx_x_xx, name, Field.Store.YES) { Boost = 2.0F };
        var nameAltField = new TextField(_xxxxx_x__x_x_xx_x_, name, Field.Store.YES) { Boost = 2.0F };
        var boostedNameField = new TextField(_xx__x_xxxxx_xxx___xxx_, name, Field.Store.YES) { Boost = 12.0F };
        var boostedNameAltField = new TextField(___xx_x_____x__xxxx_, name, Field.Store.YES) { Boost = 12.0F };
        var document = new Document
        {
            new Int32Field(__xxx_x__xx_x____xx_x_xx, 3, Field.Store.NO),
            new StringField(_xxxxxx_xx_x_xx_xxxx_, brainId, Field.Store.NO),
            new Int32Field(___x_____x_xx_x___x_xx_, entryType, Field.Store.YES),
            new StringField(_x____x_x_x__xxxx____, entryId, Field.Store.NO),
            nameField,
            nameAltField,
            boostedNameField,
            boostedNameAltField,
            new TextField(__xxxxx___x_xxxxxx___xx, _______x____xxxxxx___x_x(name), Field.Store.YES),
            new TextField(____________xxxxx____, name, Field.Store.NO),
            new TextField(__x____xx_x_x__xxxxxxx__, label, Field.Store.YES),
            new TextField(____x__x__x_x__x_xxx_xx_, _______x____xxxxxx___x_x(label), Field.Store.YES),
            new Int32Field(_xxx_x__xx______x____, kind, Field.Store.YES),
            new Int32Field(____x_xx___xxx__xx_x__x_, documentType, Field.Store.NO),
            new StringField(_xx__xxxx_____xx_x___x_, typeId, Field.Store.YES),
            new Int64Field(_____xx________x__x___x, creationDate, Field.Store.YES),
            new Int64Field(_xx__x___xxx__xxxxx_x_, modificationDate, Field.Store.YES),
            new Int64Field(_xxx__x_x_xxxx___x______, addingDate, Field.Store.YES)
        };
        _x__x_xxxxx_x__xxx_x__x.AddDocument(document);
    }

    /// <summary>
    /// Builder for marker 4: only the two boost 2 name fields, no boost 12 copies. It adds location
    /// and details text as stored text, and category as an untokenized, unstored StringField, so it
    /// is matched only as a whole exact value. Type id also goes into a different field than in the
    /// first two builders.
    /// </summary>
    private void _xx_x_x_x_x__xx_x__x_(string brainId, int entryType, string entryId, string name,
        int kind, string category, int documentType, string location, int accessType, string typeId, string detailsText,
        long creationDate, long modificationDate, long addingDate)
    {
        var nameField = new TextField(_x___x_____x_xx_x_xx, name, Field.Store.YES) { Boost = 2.0F };
        var nameAltField = new TextField(_xxxxx_x__x_x_xx_x_, name, Field.Store.YES) { Boost = 2.0F };
        var document = new Document
        {
            new Int32Field(__xxx_x__xx_x____xx_x_xx, 4, Field.Store.NO),
            new StringField(_xxxxxx_xx_x_xx_xxxx_, brainId, Field.Store.NO),
            new Int32Field(___x_____x_xx_x___x_xx_, entryType, Field.Store.YES),
            new StringField(_x____x_x_x__xxxx____, entryId, Field.Store.NO),
            nameField,
            nameAltField,
            new TextField(__xxxxx___x_xxxxxx___xx, _______x____xxxxxx___x_x(name), Field.Store.YES),
            new TextField(____________xxxxx____, name, Field.Store.NO),
            new TextField(_xx_xxxx___x_x_xxxx_xxx_, location, Field.Store.YES),
            new Int32Field(_xx__x_x_x__x___x_x_x___, kind, Field.Store.YES),
            new Int32Field(__x__x_______x_x_x_x_x_, accessType, Field.Store.YES),
            new StringField(_xx_x__xx___xxx___x_x_, category, Field.Store.NO),
            new Int32Field(____x_xx___xxx__xx_x__x_, documentType, Field.Store.NO),
            new StringField(_x_xxx__xxxx_xx__x____x, typeId, Field.Store.YES),
            new TextField(_xx__xx_xx______xxxx_, detailsText, Field.Store.YES),
            new Int64Field(_____xx________x__x___x, creationDate, Field.Store.YES),
            new Int64Field(_xx__x___xxx__xxxxx_x_, modificationDate, Field.Store.YES),
            new Int64Field(_xxx__x_x_xxxx___x______, addingDate, Field.Store.YES)
        };
        _x__x_xxxxx_x__xxx_x__x.AddDocument(document);
    }

    private void _xxxx_xx__xx_xxxxxx_xx_x(
        string brainId, int entryType,
        string entryId, string name,
        string location, string description,
        int sourceType, string reference,
        int accessType,
        long creationDate,
        long modificationDate,
        long addingDate)
    {
        var nameField = new TextField(_x___x_____x_xx_x_xx, name, Field.Store.YES) { Boost = 2.0F };
        var nameAltField = new TextField(_xxxxx_x__x_x_xx_x_, name, Field.Store.YES) { Boost = 2.0F };

        // Description and location are joined with the string returned by the helper call into one
        // text field. With an empty description the result starts with that string.
        var combinedText =
            description
            + __xx_xx___x_xx_x_xxxx_x("ù", "RÐ\u0092$ù?AtK")
            + location;

        // Marker 7. The reference is written into the same field the marker 4 builder fills from
        // location, so a query on that field covers both kinds. The source type goes into the int
        // field the other builders use for document type.
        var document = new Document
        {
            new Int32Field(__xxx_x__xx_x____xx_x_xx, 7, Field.Store.NO),
            new StringField(_xxxxxx_xx_x_xx_xxxx_, brainId, Field.Store.NO),
            new Int32Field(___x_____x_xx_x___x_xx_, entryType, Field.Store.YES),
            new StringField(_x____x_x_x__xxxx____, entryId, Field.Store.NO),
            nameField,
            nameAltField,
            new TextField(__xxxxx___x_xxxxxx___xx, _______x____xxxxxx___x_x(name), Field.Store.YES),
            new TextField(____________xxxxx____, name, Field.Store.NO),
            new TextField(_xx_xxxx___x_x_xxxx_xxx_, reference, Field.Store.YES),
            new TextField(_xx__xx_xx______xxxx_, combinedText, Field.Store.YES),
            new Int32Field(____x_xx___xxx__xx_x__x_, sourceType, Field.Store.NO),
            new Int32Field(__x__x_______x_x_x_x_x_, accessType, Field.Store.YES),
            new Int64Field(_____xx________x__x___x, creationDate, Field.Store.YES),
            new Int64Field(_xx__x___xxx__xxxxx_x_, modificationDate, Field.Store.YES),
            new Int64Field(_xxx__x_x_xxxx___x______, addingDate, Field.Store.YES)
        };
        _x__x_xxxxx_x__xxx_x__x.AddDocument(document);
    }


    /// <summary>
    /// Runs the text through the external static call, splits the result on whitespace and keeps
    /// the first character of each word. If the call returns "ABC DEF", the result is "AD".
    /// </summary>
    private string _______x____xxxxxx___x_x(string text)
    {
        string metaphoneresult = WelreLio.______x__xxx_x__x__xx_x._xxxxx_xxxxx_x___x_xx_.________xxx__x__x___x__(text);

        if (!string.IsNullOrEmpty(metaphoneresult))
        {
            // Split() with no arguments yields empty pieces for runs of whitespace, so the Where
            // filter is needed before word[0] to avoid an index error.
            return string.Join("", metaphoneresult.Split() // Split into words
                .Where(word => !string.IsNullOrEmpty(word))
                .Select(word => word[0])); // Get first char of each word
        }

        // An empty or null result from the call gives an empty string, which is still indexed as
        // an empty text field.
        return "";
    }

    /// <summary>
    ///     Installs the timer that commits and refreshes the index.
    /// </summary>
    private void _____xxxx_xxxxx_____xxx()
    {
        // Prevent the timer from being configured several times.
        lock (_xx__x____x_xxx_x_xxxx_)
        {
            // A timer is already pending, and its handler will commit everything written so far.
            if (_xxx_xx___xx_x__x_x____x)
            {
                return;
            }

            // The flag is set under the lock, but the timer is created outside it. The lock only
            // ensures that one caller at a time sees the flag clear.
            _xxx_xx___xx_x__x_x____x = true;
        }

        // create the timer with AutoReset set to false mean the timer run only once and the timer has been stopped until we restart it
        __x__xxx_x___x__x_x____x = new System.Timers.Timer(5000) { AutoReset = false, Enabled = true };

        // Hook up the Elapsed event for the timer.
        __x__xxx_x___x__x_x____x.Elapsed += _xx_x_xxxxxxx_x___x_x_x_;
    }


    /// <summary>
    ///     Called after a delay for bunch write to the index.
    /// </summary>
    private void _xx_x_xxxxxxx_x___x_x_x_(
        object sender,
        System.Timers.ElapsedEventArgs e)
    {
        // The flag is cleared before Commit. A write that arrives while the commit runs can then
        // arm a new timer instead of being left uncommitted until some later write.
        lock (_xx__x____x_xxx_x_xxxx_)
        {
            _xxx_xx___xx_x__x_x____x = false;
        }

        // Commit makes pending adds and deletes durable. MaybeRefresh then lets later searches see
        // them; without it, searches would keep reading the older view.
        _x__x_xxxxx_x__xxx_x__x.Commit();
        ___xxx_x_xx_xx_x__x_x__.MaybeRefresh();
        _xx___xxx_xx__xx_xxxx_x();
    }

    private void ___xxx_______xx_xxx___x(Guid entryId)
    {
        // Removes every document whose entry id field equals the Guid in its default hyphenated
        // form. This matches only documents whose indexed id string has that same form.
        _x__x_xxxxx_x__xxx_x__x.DeleteDocuments(new Term(_x____x_x_x__xxxx____, entryId.ToString()));
    }

    private void ___x_____xxxx___xx____x_(Guid brainId)
    {
        // Removes all documents of one brain in a single call, whatever their marker.
        _x__x_xxxxx_x__xxx_x__x.DeleteDocuments(new Term(_xxxxxx_xx_x_xx_xxxx_, brainId.ToString()));
    }

    private void __x_x_x__xxx__x__x_x____(
        __x_xxxxx____xxxx_x_xx_._____xxxxx______xx_x___ entry,
        __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x entryType,
        IEnumerable<Guid> relatedIds)
    {
        // A missing type id is indexed as an empty string, not skipped, so the field is always
        // present.
        var typeIdText = entry.TypeId.HasValue
            ? entry.TypeId.Value.ToString()
            : "";
        // Null related ids give an empty field. Otherwise each Guid is turned into text and joined
        // with the string returned by the helper call.
        var relatedIdsText = relatedIds == null
            ? ""
            : string.Join(__xx_xx___x_xx_x_xxxx_x("\u001E", "ÅÏ\u0007¡\u008DZm"), relatedIds);
        // Ticks is the count of 100-nanosecond intervals since year 1, so later dates sort as
        // larger longs in the Int64 fields.
        var srcCreationDate = entry.CreationDateTime.Ticks;
        var srcModificationDate = entry.ModificationDateTime.Ticks;
        // The adding date is taken at indexing time in UTC, unlike the creation and modification
        // dates, which are copied from the entry as they are.
        var addingDate = DateTime.UtcNow.Ticks;

        // A null label becomes an empty string. NameForSearch is passed without a null check.
        ____xxx_x_x_x___xx(
            entry.BrainId.ToString(),
            (int) entryType,
            entry.Id.ToString(),
            entry.NameForSearch, // NameForSearch
            entry.Label ?? "",
            (int) entry.Kind,
            (int) entry._xx_x____xx__xx_xxxx__x,
            entry.ACType,
            typeIdText,
            relatedIdsText,
            srcCreationDate,
            srcModificationDate,
            addingDate
        );
    }

    private void ___xx__xx_x__x_xxxx_x__(__x_xxxxx____xxxx_x_xx_.__x_xx_xx__xx__x_x_xxx note, __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x entryType)
    {
        // Only resource notes with a non-empty search name are indexed; any other note returns
        // without adding a document.
        if (string.IsNullOrEmpty(note.NameForSearch) || note.Kind != __x_xxxxx____xxxx_x_xx_.___xxx_xxx_xxxx_______x_.RESOURCE) return;

        var typeIdText = note.TypeId.HasValue
            ? note.TypeId.Value.ToString()
            : "";
        var srcCreationDate = note.CreationDateTime.Ticks;
        var srcModificationDate = note.ModificationDateTime.Ticks;
        var addingDate = DateTime.UtcNow.Ticks;

        // The label is always empty here, so the label field and its first-letter field are both
        // empty for these documents.
        __xxx_xx__xx_xx_____x__x(
            note.BrainId.ToString(),
            (int) entryType,
            note.Id.ToString(),
            note.NameForSearch ?? "",
            "",
            (int) note.Kind,
            (int) note._xx_x____xx__xx_xxxx__x,
            typeIdText,
            srcCreationDate,
            srcModificationDate,
            addingDate
        );
    }

    private void ______xxxx_xxx_x____x_(__x_xxxxx____xxxx_x_xx_._xxx____xxx_xxxxxx_xxx_ link, __x_xxxxx____xxxx_x_xx_._xx_xx___xxx___x_xxxx_x entryType, string reference, int accessType)
    {
        // Reference, location and description are passed as empty strings when null. Access type
        // comes from the caller, not from the link.
        var addingDate = DateTime.UtcNow.Ticks;
        var srcCreationDate = link.CreationDateTime.Ticks;
        var srcModificationDate = link.ModificationDateTime.Ticks;
        _xxxx_xx__xx_xxxxxx_xx_x(
            link.BrainId.ToString(),
            (int) entryType,
            link.Id.ToString(),
            link.NameForSearch, // NameForSearch
            link.Location ?? "",
            link.Description ?? "",
            (int) link.SourceType,
            reference ?? "",
            accessType,
            srcCreationDate,
            srcModificationDate,
            addingDate
        );
    }
}
