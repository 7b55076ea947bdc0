/*
 * Turns in-memory entities into Lucene documents and writes them to a shared index writer. The
 * writer also removes documents by entity id or by brain id. AddThought reads values off a record
 * and hands them to the thought builder, which adds the document through the writer. Writes stay
 * invisible to searchers until CommitChanges runs. ScheduleCommit delays that commit by five
 * seconds through a one-shot timer, and a pending flag guarded by a lock lets one timer cover any
 * number of writes in that window. Every writing method first checks the same boolean flag and
 * returns early when it is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using WelreLio._xxxxxx___xxx____xx_x__x;
using ThoughtRecord = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xxxx_____xx____xxx;
using EntityIndexKind = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._____xxx__x_xxxx_x_x_x;
using TimestampedEntity = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx_xx_x_x_xxx_xx_x_x___;
using IdentifiedEntity = WelreLio._xxxxxx___xxx____xx_x__x.___x_xx_x___xxx_x__xxxx_._xx___x_xxx_______x_x__;
using LogMessage = WelreLio._xx_x__x__x_x__x_x_xx._x_xxx__x_x_x_xx__x_x___.__xxxxxxxx_____x_x_x__xx;
using TextNormalizer = WelreLio._xxxxxx__x___xxx_xxxx_.TextCharacterClasses;

namespace WelreLio._xxx_x_x_x_xx___xx___xx.__x___xxx__x_xxxxx_x____;

public partial class __xxx__x___xx___x_x__x : ISearcher, IDisposable
{
    private void AddThoughtDocument(string brainId, int entityKind,
        string thoughtId, string name, string label,
        int thoughtKind, int category, int acType,
        string typeId, string relatedIds, long creationTicks,
        long modificationTicks, long indexedTicks)
    {
        // When this flag is set the method returns before building anything, so no document
        // reaches the writer.
        if (__xx_xx__x___xxx_xx_xx__)
        {
            return;
        }

        // The name is indexed four times. Two fields carry boost 2 and two carry boost 12, so a
        // hit in the strong fields weighs six times as much as a hit in the weaker ones.
        var boostedName = new TextField(_x___x_x_x__x____x_x, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var boostedNameAlt = new TextField(__x_x___x___x____x_xxx_, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var strongName = new TextField(__x_xxx_xxx_x_xx_x, name, Field.Store.YES)
        {
            Boost = 12f
        };
        var strongNameAlt = new TextField(_xx__x__xxx_x_xx_xxxx_x, name, Field.Store.YES)
        {
            Boost = 12f
        };
        var document = new Document
        {
            new Int32Field(_x___x__xx__x__xx_x____x, 2, Field.Store.NO),
            new StringField(__xx_x__x_x____x_xx__xx, brainId, Field.Store.NO),
            new Int32Field(_x__xx_xxxx_x_xx_x_xx__, entityKind, Field.Store.YES),
            new StringField(__xx_xxxx__x_x___x_x, thoughtId, Field.Store.NO),
            boostedName,
            boostedNameAlt,
            strongName,
            strongNameAlt,
            new TextField(__x___xx_x_____xx_x_x___, GetInitials(name), Field.Store.YES),
            new TextField(__x_x____x_x_xxx_x__x_xx, name, Field.Store.NO),
            new TextField(_x_x_x__x___x_xxx_xxx__x, label, Field.Store.YES),
            new TextField(__xx____xx_xx_x__xxxxxx_, GetInitials(label), Field.Store.YES),
            new Int32Field(__xx_x__x___xx___x__x__x, thoughtKind, Field.Store.YES),
            new Int32Field(_x_xxxxxxx_xx_x_xx___xxx, category, Field.Store.NO),
            new Int32Field(__xxxxx_x___xxxxx__xx_x_, acType, Field.Store.YES),
            new StringField(_x__x_x_____xxx_____x_x_, typeId, Field.Store.YES),
            new TextField(___xxx__x____xx_xxxx____, relatedIds, Field.Store.YES),
            new Int64Field(__x_x___x_x_x_x_x_x_xx__, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x____xxxxx_xxxx, modificationTicks, Field.Store.YES),
            new Int64Field(_xxxxx____x_x___x__xx_x, indexedTicks, Field.Store.YES)
        };
        // AddDocument always appends and replaces nothing. Indexing the same thought twice without
        // first calling DeleteEntityDocuments leaves two documents with the same id.
        ____x__x__x__xx_xxxx_xxx.AddDocument(document);
    }

    private void AddLinkDocument(string brainId, int entityKind,
        string linkId, string name, string label,
        int linkKind, int category, string typeId,
        long creationTicks, long modificationTicks, long indexedTicks)
    {
        if (__xx_xx__x___xxx_xx_xx__)
        {
            return;
        }

        // Uses the same four-field name boosting as thought documents, so links rank on names the
        // same way.
        var boostedName = new TextField(_x___x_x_x__x____x_x, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var boostedNameAlt = new TextField(__x_x___x___x____x_xxx_, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var strongName = new TextField(__x_xxx_xxx_x_xx_x, name, Field.Store.YES)
        {
            Boost = 12f
        };
        var strongNameAlt = new TextField(_xx__x__xxx_x_xx_xxxx_x, name, Field.Store.YES)
        {
            Boost = 12f
        };
        var document = new Document
        {
            new Int32Field(_x___x__xx__x__xx_x____x, 3, Field.Store.NO),
            new StringField(__xx_x__x_x____x_xx__xx, brainId, Field.Store.NO),
            new Int32Field(_x__xx_xxxx_x_xx_x_xx__, entityKind, Field.Store.YES),
            new StringField(__xx_xxxx__x_x___x_x, linkId, Field.Store.NO),
            boostedName,
            boostedNameAlt,
            strongName,
            strongNameAlt,
            new TextField(__x___xx_x_____xx_x_x___, GetInitials(name),
                Field.Store.YES),
            new TextField(__x_x____x_x_xxx_x__x_xx, name, Field.Store.NO),
            new TextField(_x_x_x__x___x_xxx_xxx__x, label, Field.Store.YES),
            new TextField(__xx____xx_xx_x__xxxxxx_, GetInitials(label), Field.Store.YES),
            new Int32Field(__xx_x__x_xx_xxx_xx_x__x, linkKind, Field.Store.YES),
            new Int32Field(_x_xxxxxxx_xx_x_xx___xxx, category, Field.Store.NO),
            new StringField(_x__x_x_____xxx_____x_x_, typeId, Field.Store.YES),
            new Int64Field(__x_x___x_x_x_x_x_x_xx__, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x____xxxxx_xxxx, modificationTicks, Field.Store.YES),
            new Int64Field(_xxxxx____x_x___x__xx_x, indexedTicks, Field.Store.YES)
        };
        ____x__x__x__xx_xxxx_xxx.AddDocument(document);
    }

    private void AddAttachmentDocument(string brainId, int entityKind,
        string attachmentId, string name, int attachmentType,
        string ownerId, int category, string location,
        int acType, string fileType, string content,
        long creationTicks, long modificationTicks, long indexedTicks)
    {
        if (__xx_xx__x___xxx_xx_xx__)
        {
            return;
        }

        // Attachments get only the two boost-2 name fields, so their names never get the boost-12
        // weighting that thoughts and links get.
        var boostedName = new TextField(_x___x_x_x__x____x_x, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var boostedNameAlt = new TextField(__x_x___x___x____x_xxx_, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var document = new Document
        {
            new Int32Field(_x___x__xx__x__xx_x____x, 4, Field.Store.NO),
            new StringField(__xx_x__x_x____x_xx__xx, brainId, Field.Store.NO),
            new Int32Field(_x__xx_xxxx_x_xx_x_xx__, entityKind, Field.Store.YES),
            new StringField(__xx_xxxx__x_x___x_x, attachmentId, Field.Store.NO),
            boostedName,
            boostedNameAlt,
            new TextField(__x___xx_x_____xx_x_x___, GetInitials(name),
                Field.Store.YES),
            new TextField(__x_x____x_x_xxx_x__x_xx, name, Field.Store.NO),
            new TextField(_xxx_x__xxx_xxxx_xx__xx, location, Field.Store.YES),
            new Int32Field(_xxx__xx_x__xxx____xx_x, attachmentType, Field.Store.YES),
            new Int32Field(__xxxxx_x___xxxxx__xx_x_, acType, Field.Store.YES),
            new StringField(_x______x____x_x_xxx_, ownerId, Field.Store.NO),
            new Int32Field(_x_xxxxxxx_xx_x_xx___xxx, category, Field.Store.NO),
            new StringField(__x__x__x_xxxxx_xxx_x__x, fileType, Field.Store.YES),
            new TextField(_xxx______xxx_x_x____x_, content, Field.Store.YES),
            new Int64Field(__x_x___x_x_x_x_x_x_xx__, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x____xxxxx_xxxx, modificationTicks, Field.Store.YES),
            new Int64Field(_xxxxx____x_x___x__xx_x, indexedTicks, Field.Store.YES)
        };
        ____x__x__x__xx_xxxx_xxx.AddDocument(document);
    }

    private void AddNamedItemDocument(string brainId, int entityKind,
        string itemId, string name, string detail,
        string title, int category, string location,
        int acType, long creationTicks, long modificationTicks,
        long indexedTicks)
    {
        if (__xx_xx__x___xxx_xx_xx__)
        {
            return;
        }

        var boostedName = new TextField(_x___x_x_x__x____x_x, name, Field.Store.YES)
        {
            Boost = 2f
        };
        var boostedNameAlt = new TextField(__x_x___x___x____x_xxx_, name, Field.Store.YES)
        {
            Boost = 2f
        };
        // Title and detail are joined with the value returned by this helper and indexed as one
        // stored text field.
        var combinedTitle = title + _x___xx__x_xx_xxx____x_x("\u0092", "") + detail;
        var document = new Document
        {
            new Int32Field(_x___x__xx__x__xx_x____x, 7, Field.Store.NO),
            new StringField(__xx_x__x_x____x_xx__xx, brainId, Field.Store.NO),
            new Int32Field(_x__xx_xxxx_x_xx_x_xx__, entityKind, Field.Store.YES),
            new StringField(__xx_xxxx__x_x___x_x, itemId, Field.Store.NO),
            boostedName,
            boostedNameAlt,
            new TextField(__x___xx_x_____xx_x_x___, GetInitials(name),
                Field.Store.YES),
            new TextField(__x_x____x_x_xxx_x__x_xx, name, Field.Store.NO),
            new TextField(_xxx_x__xxx_xxxx_xx__xx, location, Field.Store.YES),
            new TextField(_xxx______xxx_x_x____x_, combinedTitle, Field.Store.YES),
            new Int32Field(_x_xxxxxxx_xx_x_xx___xxx, category, Field.Store.NO),
            new Int32Field(__xxxxx_x___xxxxx__xx_x_, acType, Field.Store.YES),
            new Int64Field(__x_x___x_x_x_x_x_x_xx__, creationTicks, Field.Store.YES),
            new Int64Field(_xxx_x____xxxxx_xxxx, modificationTicks, Field.Store.YES),
            new Int64Field(_xxxxx____x_x___x__xx_x, indexedTicks, Field.Store.YES)
        };
        ____x__x__x__xx_xxxx_xxx.AddDocument(document);
    }

    private string GetInitials(string value)
    {
        // Works on the normalized text. For example, if normalization yields "red apple tree", the
        // result is "rat".
        string text = TextNormalizer._xx______xxx__x__x_xx__x(
            value);
        // Null or empty normalized text yields "" instead of throwing.
        if (!string.IsNullOrEmpty(text))
        {
            // Split() with no arguments splits on whitespace, so runs of spaces produce empty
            // entries. The filter drops those before the first character of each word is taken.
            return string.Join("",
                from word in text.Split() where !string.IsNullOrEmpty(word)
                select word[0]);
        }

        return "";
    }

    private void ScheduleCommit()
    {
        // The pending flag is only read and written under this lock, so two writers cannot both
        // start a timer for the same window.
        lock (______xxx___xxx_x__xx)
        {
            // A commit is already scheduled, and it will also pick up the current changes.
            if (___x_x__x_x__xx_x__xxxx_)
            {
                return;
            }

            ___x_x__x_x__xx_x__xxxx_ = true;
        }

        if (_xx_x__x__xxx__x___x_xxx != null)
        {
            // The old timer is detached and disposed before being replaced, so a stale timer
            // cannot fire a second commit.
            _xx_x__x__xxx__x___x_xxx.Elapsed -= OnCommitTimerElapsed;
            _xx_x__x__xxx__x___x_xxx.Dispose();
        }

        // A 5000 ms interval with AutoReset false fires once. Elapsed runs on a thread-pool
        // thread, not on the caller's thread.
        _xx_x__x__xxx__x___x_xxx = new System.Timers.Timer(5000.0)
        {
            AutoReset = false,
            Enabled = true
        };
        _xx_x__x__xxx__x___x_xxx.Elapsed += OnCommitTimerElapsed;
    }

    private void OnCommitTimerElapsed(object sender, ElapsedEventArgs e)
    {
        CommitChanges();
    }

    private void CommitChanges()
    {
        if (__xx_xx__x___xxx_xx_xx__)
        {
            return;
        }

        // The outer lock serializes whole commits. The inner lock is the one ScheduleCommit takes,
        // and it is held only briefly, always after the outer one.
        lock (_x_x__xxxx__x__x_xxxx_x)
        {
            lock (______xxx___xxx_x__xx)
            {
                // The flag is cleared before Commit, not after. A write that arrives during the
                // commit then schedules a new timer, so its changes are not left uncommitted.
                ___x_x__x_x__xx_x__xxxx_ = false;
            }

            _xxx____xx__xxx_xxxx__xx._x_x__xxxxx_xxxxxxx(LogMessage.__xxxxxx_xx__x_xx__xxxx_(_x___xx__x_xx_xxx____x_x("",
                ")«/È.\u0004:="), Array.Empty<object>()));
            // Commit makes the added and deleted documents durable. MaybeRefresh then lets
            // searchers acquired after it see those changes.
            ____x__x__x__xx_xxxx_xxx.Commit();
            _xx__xx_x__xx____xxxx__x.MaybeRefresh();
            _xxx____xx__xxx_xxxx__xx._x_x__xxxxx_xxxxxxx(
                LogMessage.__xxxxxx_xx__x_xx__xxxx_(
                    _x___xx__x_xx_xxx____x_x("wT/$9#~\f\u0002\u0017\u001fù¨ìùðÔÇ×Í¥é", "cÐo\u0090\u0088·Õ"),
                    Array.Empty<object>()));
            _xx_xx_xxx____x__xxx_xxx();
        }
    }

    private void DeleteEntityDocuments(Guid entityId)
    {
        if (!__xx_xx__x___xxx_xx_xx__)
        {
            // Removes every document whose id term equals the Guid's default string form. This
            // covers all documents of that entity, whichever builder wrote them.
            ____x__x__x__xx_xxxx_xxx.DeleteDocuments(new Term(__xx_xxxx__x_x___x_x,
                entityId.ToString()));
        }
    }

    private void DeleteBrainDocuments(Guid brainId)
    {
        if (!__xx_xx__x___xxx_xx_xx__)
        {
            // Every builder stores the brain id as a StringField, so this single term delete
            // removes all documents of the brain.
            ____x__x__x__xx_xxxx_xxx.DeleteDocuments(new Term(__xx_x__x_x____x_xx__xx,
                brainId.ToString()));
        }
    }

    private void AddThought(ThoughtRecord thought,
        EntityIndexKind entityKind, IEnumerable<Guid> relatedIds)
    {
        // A null TypeId becomes "". This keeps the StringField value non-null.
        string typeId = thought.TypeId?.ToString() ?? "";
        // Related ids are joined into one tokenized text field. A null sequence gives "", and an
        // empty sequence also joins to "".
        string relatedIdList = ((relatedIds != null)
            ? string.Join(_x___xx__x_xx_xxx____x_x("O", ""), relatedIds)
            : "");
        long creationTicks = ((TimestampedEntity)thought).CreationDateTime.Ticks;
        long modificationTicks = ((TimestampedEntity)thought).ModificationDateTime.Ticks;
        // The indexing time is taken from the clock in UTC when this call is made, not from the
        // entity, so it differs from the creation and modification ticks.
        long indexedTicks = DateTime.UtcNow.Ticks;
        // Brain, timestamps and id come through casts to the timestamped and identified entity
        // types. A null label is passed as "".
        AddThoughtDocument(((TimestampedEntity)thought).BrainId.ToString(),
            (int)entityKind,
            ((IdentifiedEntity)thought).Id.ToString(), thought.NameForSearch,
            thought.Label ?? "", (int)thought.Kind,
            (int)thought.__xx__xxxxx_xxxx_x______, thought.ACType, typeId, relatedIdList, creationTicks,
            modificationTicks, indexedTicks);
    }
}
