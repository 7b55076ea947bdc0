/*
 * Turns brain items (things, tags, types and notes) into Lucene documents, removes them by exact
 * id terms, and commits the writer on a delay. Each Add…Document method writes the same core
 * fields: a constant kind marker, the brain and item ids as untokenized strings, the name in
 * several boosted text fields, its initials and three tick timestamps, plus fields specific to
 * that item kind. AddThing turns an entity into these strings and numbers before AddThingDocument
 * builds the document. ScheduleCommit and CommitChanges share a pending flag under one lock, so a
 * burst of calls leads to one commit five seconds after the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;

namespace WelreLio._x_xxx_____xx____x__x._x__xx__x__x___xxx__x__;

public partial class _x_x___x_xxx__x_x_x___x_ : ISearcher, IDisposable
{
    /// <summary>
    /// Returns without writing anything when the boolean field checked first is true. The brain and
    /// item ids go into StringFields, which are not tokenized, so the single-term deletes further
    /// down match them exactly.
    /// </summary>
    private void AddThingDocument(string brainId, int scope, string thingId, string name, string label, int kind, int state, int acType, string typeId, string tagIds, long creationTicks, long modificationTicks, long indexedTicks)
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        // Index-time boosts of 2 and 12 raise the score of hits in these name fields above the
        // same text in the unboosted name field further down.
        var titleField = new TextField(_x____x_xx_xxxxxx_x_xx_x, name, Field.Store.YES) { Boost = 2.0f };
        var nameField = new TextField(__x__xx___xxx_xxxxxx___x, name, Field.Store.YES) { Boost = 2.0f };
        var nameOrNull = new TextField(_x__x_xxxxxxx_xxxx_x_, name, Field.Store.YES) { Boost = 12f };
        var nameOrBrainNameInMemory = new TextField(___xx_x____x_x_x__xx, name, Field.Store.YES) { Boost = 12f };
        // The first Int32 field holds 2 here, 3 for tags, 4 for types and 7 for notes, which lets
        // queries tell the item kinds apart. Fields with Store.NO can be searched but not read
        // back from hits.
        var doc = new Document
        {
            new Int32Field(__xxxxxxx_xx_xx_xxxxx_, 2, Field.Store.NO),
            new StringField(_xxxxxx_x__x_xx___xx_xxx, brainId, Field.Store.NO),
            new Int32Field(_xxxxxxxxxx___xxx_______, scope, Field.Store.YES),
            new StringField(_x_x_xx_xx_xxx_xxxx___xx, thingId, Field.Store.NO),
            titleField, nameField, nameOrNull, nameOrBrainNameInMemory,
            new TextField(___xx_xx___xxxxx_x_xx_xx, GetInitials(name), Field.Store.YES),
            new TextField(__x__x_xx_x_xx___xxx_, name, Field.Store.NO),
            new TextField(_xxxxxxx____xx__xxx_____, label, Field.Store.YES),
            new TextField(_x_____x__xx_xxx___xxxx_, GetInitials(label), Field.Store.YES),
            new Int32Field(_xx___xx__x_x__x__x___xx, kind, Field.Store.YES),
            new Int32Field(___x__x_x____xxx_x____, state, Field.Store.NO),
            new Int32Field(__xxx_xx_xx__xxx__xx__xx, acType, Field.Store.YES),
            new StringField(______xxx__xx_xx__xxxx__, typeId, Field.Store.YES),
            new TextField(_____x__xx___xxxx___xxx, tagIds, Field.Store.YES),
            new Int64Field(_xx_______x_x_xxxxxxxxx_, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x_x_xxxxxx__xxx_x__, modificationTicks, Field.Store.YES),
            new Int64Field(__x_xxx_xxxxxxx__xx_xxx_, indexedTicks, Field.Store.YES),
        };
        // Only adds the document to the writer. Nothing here commits, so the document is not made
        // durable until CommitChanges runs.
        __x_x____xxxx____xx_x.AddDocument(doc);
    }
    /// <summary>
    /// Same layout as a thing document with marker 3. It stores tagKind in its own field and has no
    /// acType or tag-id fields.
    /// </summary>
    private void AddTagDocument(string brainId, int scope, string tagId, string name, string label, int tagKind, int state, string typeId, long creationTicks, long modificationTicks, long indexedTicks)
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        var titleField = new TextField(_x____x_xx_xxxxxx_x_xx_x, name, Field.Store.YES) { Boost = 2.0f };
        var nameField = new TextField(__x__xx___xxx_xxxxxx___x, name, Field.Store.YES) { Boost = 2.0f };
        var nameOrNull = new TextField(_x__x_xxxxxxx_xxxx_x_, name, Field.Store.YES) { Boost = 12f };
        var nameOrBrainNameInMemory = new TextField(___xx_x____x_x_x__xx, name, Field.Store.YES) { Boost = 12f };
        var doc = new Document
        {
            new Int32Field(__xxxxxxx_xx_xx_xxxxx_, 3, Field.Store.NO),
            new StringField(_xxxxxx_x__x_xx___xx_xxx, brainId, Field.Store.NO),
            new Int32Field(_xxxxxxxxxx___xxx_______, scope, Field.Store.YES),
            new StringField(_x_x_xx_xx_xxx_xxxx___xx, tagId, Field.Store.NO),
            titleField, nameField, nameOrNull, nameOrBrainNameInMemory,
            new TextField(___xx_xx___xxxxx_x_xx_xx, GetInitials(name), Field.Store.YES),
            new TextField(__x__x_xx_x_xx___xxx_, name, Field.Store.NO),
            new TextField(_xxxxxxx____xx__xxx_____, label, Field.Store.YES),
            new TextField(_x_____x__xx_xxx___xxxx_, GetInitials(label), Field.Store.YES),
            new Int32Field(__xxx___xxxx___xx_xx__x_, tagKind, Field.Store.YES),
            new Int32Field(___x__x_x____xxx_x____, state, Field.Store.NO),
            new StringField(______xxx__xx_xx__xxxx__, typeId, Field.Store.YES),
            new Int64Field(_xx_______x_x_xxxxxxxxx_, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x_x_xxxxxx__xxx_x__, modificationTicks, Field.Store.YES),
            new Int64Field(__x_xxx_xxxxxxx__xx_xxx_, indexedTicks, Field.Store.YES),
        };
        __x_x____xxxx____xx_x.AddDocument(doc);
    }
    /// <summary>
    /// Marker 4. Only the two 2.0-boosted name fields are written. It adds the content, the format,
    /// the sections text and the owner id, which is unstored and untokenized for exact matching.
    /// </summary>
    private void AddTypeDocument(string brainId, int scope, string itemId, string name, int itemKind, string ownerId, int state, string content, int acType, string format, string sections, long creationTicks, long modificationTicks, long indexedTicks)
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        var titleField = new TextField(_x____x_xx_xxxxxx_x_xx_x, name, Field.Store.YES) { Boost = 2.0f };
        var nameField = new TextField(__x__xx___xxx_xxxxxx___x, name, Field.Store.YES) { Boost = 2.0f };
        var doc = new Document
        {
            new Int32Field(__xxxxxxx_xx_xx_xxxxx_, 4, Field.Store.NO),
            new StringField(_xxxxxx_x__x_xx___xx_xxx, brainId, Field.Store.NO),
            new Int32Field(_xxxxxxxxxx___xxx_______, scope, Field.Store.YES),
            new StringField(_x_x_xx_xx_xxx_xxxx___xx, itemId, Field.Store.NO),
            titleField, nameField,
            new TextField(___xx_xx___xxxxx_x_xx_xx, GetInitials(name), Field.Store.YES),
            new TextField(__x__x_xx_x_xx___xxx_, name, Field.Store.NO),
            new TextField(__x_xx_xxxx____xxx__xx_x, content, Field.Store.YES),
            new Int32Field(_x_xx__xx_xxx_x_xx___x_, itemKind, Field.Store.YES),
            new Int32Field(__xxx_xx_xx__xxx__xx__xx, acType, Field.Store.YES),
            new StringField(___x_xxx___x__xx____x___, ownerId, Field.Store.NO),
            new Int32Field(___x__x_x____xxx_x____, state, Field.Store.NO),
            new StringField(_xx_xx_x__x__x___x_x_, format, Field.Store.YES),
            new TextField(_x__x_x_x_x___xx_x___x, sections, Field.Store.YES),
            new Int64Field(_xx_______x_x_xxxxxxxxx_, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x_x_xxxxxx__xxx_x__, modificationTicks, Field.Store.YES),
            new Int64Field(__x_xxx_xxxxxxx__xx_xxx_, indexedTicks, Field.Store.YES),
        };
        __x_x____xxxx____xx_x.AddDocument(doc);
    }
    private void AddNoteDocument(string brainId, int scope, string noteId, string name, string currentChapter, string chapterNames, int state, string content, int acType, long creationTicks, long modificationTicks, long indexedTicks)
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        var titleField = new TextField(_x____x_xx_xxxxxx_x_xx_x, name, Field.Store.YES) { Boost = 2.0f };
        var nameField = new TextField(__x__xx___xxx_xxxxxx___x, name, Field.Store.YES) { Boost = 2.0f };
        // String concatenation treats a null chapterNames or currentChapter as empty, so this
        // never throws. The result goes into the same field that type documents use for sections.
        var chapterNamesString = chapterNames + Unscramble("P", "ûUÑM") + currentChapter;
        var doc = new Document
        {
            new Int32Field(__xxxxxxx_xx_xx_xxxxx_, 7, Field.Store.NO),
            new StringField(_xxxxxx_x__x_xx___xx_xxx, brainId, Field.Store.NO),
            new Int32Field(_xxxxxxxxxx___xxx_______, scope, Field.Store.YES),
            new StringField(_x_x_xx_xx_xxx_xxxx___xx, noteId, Field.Store.NO),
            titleField, nameField,
            new TextField(___xx_xx___xxxxx_x_xx_xx, GetInitials(name), Field.Store.YES),
            new TextField(__x__x_xx_x_xx___xxx_, name, Field.Store.NO),
            new TextField(__x_xx_xxxx____xxx__xx_x, content, Field.Store.YES),
            new TextField(_x__x_x_x_x___xx_x___x, chapterNamesString, Field.Store.YES),
            new Int32Field(___x__x_x____xxx_x____, state, Field.Store.NO),
            new Int32Field(__xxx_xx_xx__xxx__xx__xx, acType, Field.Store.YES),
            new Int64Field(_xx_______x_x_xxxxxxxxx_, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x_x_xxxxxx__xxx_x__, modificationTicks, Field.Store.YES),
            new Int64Field(__x_xxx_xxxxxxx__xx_xxx_, indexedTicks, Field.Store.YES),
        };
        __x_x____xxxx____xx_x.AddDocument(doc);
    }

    /// <summary>
    /// If the helper returns "alpha beta  gamma", Split() breaks it on whitespace, the empty entry
    /// left by the double space is dropped, and the first characters give "abg". Case is kept. A
    /// null or empty helper result gives "".
    /// </summary>
    private string GetInitials(string html)
    {
        var s = WelreLio._x___x__xxx_x_x_x____x_x.__x_xxxxx__x_________xx_._xx____xx_xxxx_____x___x(html);
        if (!string.IsNullOrEmpty(s))
        {
            return string.Join("", s.Split().Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));
        }
        return "";
    }

    /// <summary>
    /// Only the first call after a commit starts a timer. Later calls see the pending flag already
    /// set and return, until CommitChanges clears it.
    /// </summary>
    private void ScheduleCommit()
    {
        lock (_xxx_______xxxxx___xx__x)
        {
            if (__x_x_x_xx__x___x_x__x_x) return;
            __x_x_x_xx__x___x_x__x_x = true;
        }
        // Unhooking and disposing the old timer keeps a stale instance from firing a second
        // commit.
        if (_______x____xxx_xxxx__x != null)
        {
            _______x____xxx_xxxx__x.Elapsed -= OnCommitTimerElapsed;
            _______x____xxx_xxxx__x.Dispose();
        }
        // AutoReset false makes the timer fire once, 5000 ms after creation.
        _______x____xxx_xxxx__x = new System.Timers.Timer(5000)
        {
            AutoReset = false, Enabled = true
        };
        _______x____xxx_xxxx__x.Elapsed += OnCommitTimerElapsed;
    }
    /// <summary>
    /// System.Timers.Timer raises Elapsed on a thread-pool thread, so CommitChanges runs off the
    /// caller's thread.
    /// </summary>
    private void OnCommitTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        CommitChanges();
    }

    /// <summary>
    /// XORs each character with (sum + i*7) % 255, where sum is the first four key characters added
    /// together and cut to 16 bits. If those characters add up to 100, the masks for positions 0, 1
    /// and 2 are 100, 107 and 114. XOR undoes itself, so applying the method twice with the same
    /// key returns the input. A key shorter than four characters throws IndexOutOfRangeException.
    /// </summary>
    private static string Unscramble(string value, string key)
    {
        var sum = (char)(key[0] + key[1] + key[2] + key[3]);
        var arr = value.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            arr[i] = (char)(arr[i] ^ ((sum + i * 7) % 255));
        }
        return new string(arr);
    }

    /// <summary>
    /// The outer lock lets only one commit run at a time. The pending flag has its own lock, so
    /// ScheduleCommit is never blocked for the length of a commit.
    /// </summary>
    private void CommitChanges()
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        lock (_xx_____xxx_____x___xxx)
        {
            lock (_xxx_______xxxxx___xx__x)
            {
                // The flag is cleared before Commit, so changes made while the commit runs
                // schedule a new timer instead of being skipped.
                __x_x_x_xx__x___x_x__x_x = false;
            }
            __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble("", "~\u009Fo\u0015:÷Ã$Y")), 621);
            __x_x____xxxx____xx_x.Commit();
            // MaybeRefresh comes after Commit so that later reads through this field can pick up
            // the committed changes.
            _xxx____x_xxxxx_x_xx_x_x.MaybeRefresh();
            __xx__xx____xxxx__xx_xxx._xxxx____x_x_x___x__x_xx(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(Unscramble("YNEB_Id\"<=\u0005\u001FN\u0016\u0013îúýýëÃ\u0083", "Ý\u0010ð;Þbz´û=¨Ð")), 624);
            _xxx_x_x_xxx_x_____x_();
        }
    }

    /// <summary>
    /// Guid.ToString() gives the same lowercase hyphenated form that AddThing writes, so the term
    /// matches stored ids. The removal is only committed together with the other buffered changes.
    /// </summary>
    private void DeleteByItemId(Guid itemId)
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        __x_x____xxxx____xx_x.DeleteDocuments(new Term(_x_x_xx_xx_xxx_xxxx___xx, itemId.ToString()));
    }
    /// <summary>
    /// Removes every document of the brain, whatever its kind marker, because all four builders
    /// write the brain id to the same field.
    /// </summary>
    private void DeleteByBrainId(Guid brainId)
    {
        if (_xxxxx_xxx_x_xxxxxxxx___) return;
        __x_x____xxxx____xx_x.DeleteDocuments(new Term(_xxxxxx_x__x_xx___xx_xxx, brainId.ToString()));
    }
    /// <summary>
    /// Absent or null values become empty strings: a missing TypeId, a null tag list and a null
    /// Label. The indexed timestamp is the current UTC ticks, taken separately from the entity's
    /// own dates. Nothing here schedules a commit.
    /// </summary>
    private void AddThing(_xx__x_x_x_x___xx__ thing, __x___x__xxx_________xx_ scope, IEnumerable<Guid> tagIdList)
    {
        var typeId = !thing.TypeId.HasValue ? "" : thing.TypeId.Value.ToString();
        // The tag ids are joined with a decoded separator into a tokenized text field, so a single
        // tag id can be searched within the list.
        var tagIds = ((tagIdList == null) ? "" : string.Join(Unscramble("z", "ëPÇVl"), tagIdList));
        var creationDateTicks = thing.CreationDateTime.Ticks;
        var modificationDateTicks = thing.ModificationDateTime.Ticks;
        var nowTicks = DateTime.UtcNow.Ticks;
        AddThingDocument(thing.BrainId.ToString(), (int) scope, thing.Id.ToString(), thing.NameForSearch, thing.Label ?? "", (int) thing.Kind, (int) thing._xxxxx_xxxxx_____xxxxxx, thing.ACType, typeId, tagIds, creationDateTicks, modificationDateTicks, nowTicks);
    }
}
