/*
 * Turns domain entries into Lucene documents, writes them through the writer field, removes
 * documents by entry or brain id, and batches commits. The Index methods reduce each entity to
 * strings, ints and tick counts and pass them to one of four Add methods, which share a field
 * layout. Adds and deletes are not committed here. ScheduleCommit starts a one-shot five-second
 * timer, guarded by a flag under a lock, and its handler commits, calls MaybeRefresh and then one
 * more member. Any number of changes made inside that window end up in a single commit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using WelreLio._xxxxxxxxx_xx________x__;
using WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_;
using EA = WelreLio._x_x___xxx_xx___xxx__x_.___x___xxx_x_x__x_____x_.__x__xx__x______x__xx_xx;

namespace WelreLio.___xx_xxxx__x_____x_x__.___x_xxx__x_xx_____x___x
{
    public partial class ___x_x__________x_x____ : ISearcher, IDisposable
    {
        /// <summary>
        /// Builds the first letter of each word of the normalized text and joins them with no
        /// separator. For example, a normalized value of "deep learning notes" gives "dln". If
        /// normalization returns null or empty, the result is the empty string.
        /// </summary>
        string GetInitials(string text)
        {

            string normalized = __xx___x__x______xx__.___x_x__xxxx_x___x___xx(text);

            if (!string.IsNullOrEmpty(normalized))
            {
                // Split() with no arguments splits on whitespace, and runs of whitespace produce
                // empty pieces. The Where filter drops those pieces so that word[0] can never
                // throw.
                return string.Join("",
                    normalized.Split()
                    .Where(word => !string.IsNullOrEmpty(word))
                    .Select(word => word[0]));
            }

            return "";
        }

        /// <summary>
        /// Starts at most one pending commit timer at a time. Later calls return at once while the
        /// flag is set, so a burst of changes shares one commit.
        /// </summary>
        void ScheduleCommit()
        {
            lock (___x_xx____x_x_xxx_x_x_)
            {
                if (____x__x___x_x_x__xxx_xx)
                {
                    return;
                }
                // The flag is tested and set inside the same lock, so two threads calling together
                // cannot both go on to create a timer.
                ____x__x___x_x_x__xxx_xx = true;
            }

            // System.Timers.Timer takes milliseconds, so this is five seconds. AutoReset false
            // means Elapsed is raised once, on a thread-pool thread.
            _xx__xxx_xxxxx__x__x_xxx = new(5000d)
            {
                AutoReset = false,
                Enabled = true
            };
            _xx__xxx_xxxxx__x__x_xxx.Elapsed += OnCommitTimerElapsed;
        }

        /// <summary>
        /// Runs on the timer's thread once the delay has passed.
        /// </summary>
        void OnCommitTimerElapsed(
            object sender,
            ElapsedEventArgs e
        )
        {
            lock (___x_xx____x_x_xxx_x_x_)
            {
                // The flag is cleared before the commit, not after it. A change that arrives while
                // Commit is running therefore schedules a fresh timer and is not left uncommitted.
                ____x__x___x_x_x__xxx_xx = false;
            }

            // Commit makes every pending add and delete durable. MaybeRefresh follows it so that
            // searchers can pick up the committed state.
            _x_xx___x_xxxx_x____x.Commit();
            _x_xx_x__xx__xxxx_xx__x.MaybeRefresh();
            _xx_xxxx__xx_x___xxxx_xx();
        }

        void DeleteByEntryId(
            Guid entryId
            )
        {
            // The entry id is a StringField, indexed as one untokenized term. This delete only
            // matches if the Guid's ToString form here is the same as the one written by the Index
            // methods.
            _x_xx___x_xxxx_x____x.DeleteDocuments(new Term(__xx__xxx_xxx______xx_, entryId.ToString()));
        }

        void DeleteByBrainId(Guid brainId)
        {
            // Removes every document whose brain-id term equals the string form of this Guid,
            // whatever entry type it holds.
            _x_xx___x_xxxx_x____x.DeleteDocuments(new Term(_x____x_____x__x_xx_x, brainId.ToString()));
        }

        /// <summary>
        /// Writes one link-shaped document. The name goes into four text fields plus an unstored
        /// copy, and a label and its initials are also written. Status is indexed but not stored,
        /// so it can be searched but not read back from a hit.
        /// </summary>
        void AddLinkDocument(string brainId, int entryType, string entryId, string name, string label, int kind, int status, string typeId, long created, long modified, long indexed)
        {
            // The same name is written into four fields with different boosts: 2 for these two and
            // 12 for the next two. A match in the 12-boosted fields adds more to the score.
            var xField = new TextField(_xxxxxxx_x_x_______xxx, name, Field.Store.YES) { Boost = 2f };
            var yField = new TextField(_xxx_x___xxxxx_xx__x_x__, name, Field.Store.YES) { Boost = 2f };
            var nameField1 = new TextField(_x_xx__x__x______x_x____, name, Field.Store.YES) { Boost = 12f };
            var nameField2 = new TextField(_xx__xxxx__x____x_x, name, Field.Store.YES) { Boost = 12f };

            _x_xx___x_xxxx_x____x.AddDocument(
                new Document
                {
                    new Int32Field(__x__x_x__xxxxxx__xx_x_x, 3, Field.Store.NO),
                    new StringField(_x____x_____x__x_xx_x, brainId, Field.Store.NO),
                    new Int32Field(___x__x_xxx__xxxx_xx_x, entryType, Field.Store.YES),
                    new StringField(__xx__xxx_xxx______xx_, entryId, Field.Store.NO),
                    xField,
                    yField,
                    nameField1,
                    nameField2,
                    new TextField( _x_x_xxxxx_x_xx_xx_x__xx, GetInitials(name), Field.Store.YES),
                    new TextField(__x__x___x__x_xx_x__x__x, name, Field.Store.NO),
                    new TextField( _x_x_xx_x_xx_x__xx_xxx_x, label, Field.Store.YES),
                    new TextField( __x_xxxx___x__x_xxx__x_, GetInitials(label), Field.Store.YES),
                    new Int32Field(__x___x__x__x_xx___x_x, kind, Field.Store.YES),
                    new Int32Field(_x_xx_x___x__x_x_______x, status, Field.Store.NO),
                    new StringField(____x___x_x_x_x__xxxx__, typeId, Field.Store.YES),
                    new Int64Field(_x_xxx__xx_x___xx__x_, created, Field.Store.YES),
                    new Int64Field(_x_xxx_xxxx__xx_x_x___, modified, Field.Store.YES),
                    new Int64Field(_x_x___x__x___x____x_x_, indexed, Field.Store.YES)
                }
            );
        }
        /// <summary>
        /// Same layout as the link document, with a few differences. Kind goes into a different
        /// field from the one the link method uses. The acType and the joined linked ids are added
        /// as well.
        /// </summary>
        void AddThoughtDocument(string brainId, int entryType, string entryId, string name, string label, int kind, int status, int acType, string typeId, string linkedIds, long created, long modified, long indexed)
        {

            var xField = new TextField(_xxxxxxx_x_x_______xxx, name, Field.Store.YES) { Boost = 2f };
            var yField = new TextField(_xxx_x___xxxxx_xx__x_x__, name, Field.Store.YES) { Boost = 2f };
            var nameField1 = new TextField(_x_xx__x__x______x_x____, name, Field.Store.YES) { Boost = 12f };
            var nameField2 = new TextField(_xx__xxxx__x____x_x, name, Field.Store.YES) { Boost = 12f };

            _x_xx___x_xxxx_x____x.AddDocument(
                new Document
                {
                    new Int32Field(__x__x_x__xxxxxx__xx_x_x, 2, Field.Store.NO),
                    new StringField(_x____x_____x__x_xx_x, brainId, Field.Store.NO),
                    new Int32Field(___x__x_xxx__xxxx_xx_x, entryType, Field.Store.YES),
                    new StringField(__xx__xxx_xxx______xx_, entryId, Field.Store.NO),
                    xField,
                    yField,
                    nameField1,
                    nameField2,
                    new TextField( _x_x_xxxxx_x_xx_xx_x__xx, GetInitials(name), Field.Store.YES),
                    new TextField(__x__x___x__x_xx_x__x__x, name, Field.Store.NO),
                    new TextField( _x_x_xx_x_xx_x__xx_xxx_x, label, Field.Store.YES),
                    new TextField( __x_xxxx___x__x_xxx__x_, GetInitials(label), Field.Store.YES),
                    new Int32Field(__xxxxxx___xxx_x_x_x_x, kind, Field.Store.YES),
                    new Int32Field(_x_xx_x___x__x_x_______x, status, Field.Store.NO),
                    new Int32Field(_xxxx___x_xxx___xxx_x__x, acType, Field.Store.YES),
                    new StringField(____x___x_x_x_x__xxxx__, typeId, Field.Store.YES),
                    new TextField( _x__xx__x_xxxx_xx_x_, linkedIds, Field.Store.YES),
                    new Int64Field(_x_xxx__xx_x___xx__x_, created, Field.Store.YES),
                    new Int64Field(_x_xxx_xxxx__xx_x_x___, modified, Field.Store.YES),
                    new Int64Field(_x_x___x__x___x____x_x_, indexed, Field.Store.YES)
                }
            );
        }

        /// <summary>
        /// The attachment layout has only the two 2-boosted name fields. It adds extracted text and
        /// a combined description and location. SourceType is written into the same field that the
        /// other methods use for status.
        /// </summary>
        void AddAttachmentDocument(string brainId, int entryType, string entryId, string name, string location, string description, int sourceType, string text, int acType, long created, long modified, long indexed)
        {

            var xField = new TextField(_xxxxxxx_x_x_______xxx, name, Field.Store.YES) { Boost = 2f };
            var yField = new TextField(_xxx_x___xxxxx_xx__x_x__, name, Field.Store.YES) { Boost = 2f };
            // For example, description "Q3" and location "a/b.pdf" give "Q3:a/b.pdf". When both
            // are empty the value is ":".
            var descriptionAndLocation = description + ":" + location;

            _x_xx___x_xxxx_x____x.AddDocument(
                new Document
                {
                    new Int32Field(__x__x_x__xxxxxx__xx_x_x, 7, Field.Store.NO),
                    new StringField(_x____x_____x__x_xx_x, brainId, Field.Store.NO),
                    new Int32Field(___x__x_xxx__xxxx_xx_x, entryType, Field.Store.YES),
                    new StringField(__xx__xxx_xxx______xx_, entryId, Field.Store.NO),
                    xField,
                    yField,
                    new TextField( _x_x_xxxxx_x_xx_xx_x__xx, GetInitials(name), Field.Store.YES),
                    new TextField(__x__x___x__x_xx_x__x__x, name, Field.Store.NO),
                    new TextField( _x___x__x_x__x_x_xx_x_x, text, Field.Store.YES),
                    new TextField( _xxxxx_xx___x__x___xx__x, descriptionAndLocation, Field.Store.YES),
                    new Int32Field(_x_xx_x___x__x_x_______x, sourceType, Field.Store.NO),
                    new Int32Field(_xxxx___x_xxx___xxx_x__x, acType, Field.Store.YES),
                    new Int64Field(_x_xxx__xx_x___xx__x_, created, Field.Store.YES),
                    new Int64Field(_x_xxx_xxxx__xx_x_x___, modified, Field.Store.YES),
                    new Int64Field(_x_x___x__x___x____x_x_, indexed, Field.Store.YES)
                }
            );
        }

        /// <summary>
        /// Detailed entries put text and content into the same fields that attachments use for text
        /// and description/location. SubKey is an exact-match StringField that is not stored. Key
        /// is a stored StringField.
        /// </summary>
        void AddDetailedDocument(string brainId, int entryType, string entryId, string name, int subKind, string subKey, int status, string text, int acType, string key, string content, long created, long modified, long indexed)
        {

            var xField = new TextField(_xxxxxxx_x_x_______xxx, name, Field.Store.YES) { Boost = 2f };
            var yField = new TextField(_xxx_x___xxxxx_xx__x_x__, name, Field.Store.YES) { Boost = 2f };

            _x_xx___x_xxxx_x____x.AddDocument(
                new Document
                {
                    new Int32Field(__x__x_x__xxxxxx__xx_x_x, 4, Field.Store.NO),
                    new StringField(_x____x_____x__x_xx_x, brainId, Field.Store.NO),
                    new Int32Field(___x__x_xxx__xxxx_xx_x, entryType, Field.Store.YES),
                    new StringField(__xx__xxx_xxx______xx_, entryId, Field.Store.NO),
                    xField,
                    yField,
                    new TextField( _x_x_xxxxx_x_xx_xx_x__xx, GetInitials(name), Field.Store.YES),
                    new TextField(__x__x___x__x_xx_x__x__x, name, Field.Store.NO),
                    new TextField( _x___x__x_x__x_x_xx_x_x, text, Field.Store.YES),
                    new Int32Field(____x___xxx___x_xx__x_, subKind, Field.Store.YES),
                    new Int32Field(_xxxx___x_xxx___xxx_x__x, acType, Field.Store.YES),
                    new StringField(_x_xx_xxxxx_x_xxx_xx___, subKey, Field.Store.NO),
                    new Int32Field(_x_xx_x___x__x_x_______x, status, Field.Store.NO),
                    new StringField(_xx_xxx_x_xxx_xxxxx_x_x, key, Field.Store.YES),
                    new TextField( _xxxxx_xx___x__x___xx__x, content, Field.Store.YES),
                    new Int64Field(_x_xxx__xx_x___xx__x_, created, Field.Store.YES),
                    new Int64Field(_x_xxx_xxxx__xx_x_x___, modified, Field.Store.YES),
                    new Int64Field(_x_x___x__x___x____x_x_, indexed, Field.Store.YES)
                }
            );
        }

        void IndexThought(___xxx_x_____xxxxx_xxx_ thought, __xx_xx_x___xxxx__x_x_ entryType, IEnumerable<Guid> linkedIds)
        {
            // An absent TypeId becomes the empty string, so the StringField always receives a
            // non-null value.
            string typeId = thought.TypeId.HasValue ? thought.TypeId.Value.ToString() : "";
            // The linked Guids are joined with the separator returned by that call. A null
            // collection gives "" and an empty collection also gives "".
            string linked = linkedIds == null ? "" : string.Join(__xx_x_xx_x__xx____x_x__("\u0018", "\n2ó\u0008¯íÎì"), linkedIds);
            // Times are stored as DateTime ticks, which are 100-nanosecond units. The indexed time
            // comes from UtcNow, while the creation and modification values are used exactly as
            // the entity holds them.
            long created = thought.CreationDateTime.Ticks;
            long modified = thought.ModificationDateTime.Ticks;
            long indexed = DateTime.UtcNow.Ticks;

            AddThoughtDocument(thought.BrainId.ToString(), (int)entryType, thought.Id.ToString(), thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought._x_xx__xxxx_xxxx____x__, thought.ACType, typeId, linked, created, modified, indexed);
        }

        /// <summary>
        /// Links with an empty or null search name, or with a kind other than EA.Normal, are
        /// skipped without writing anything.
        /// </summary>
        void IndexLink(__x_x__xx_xx___x_xx_x link, __xx_xx_x___xxxx__x_x_ entryType)
        {
            if (string.IsNullOrEmpty(link.NameForSearch) || link.Kind != EA.Normal)
            {
                return;
            }

            string typeId = link.TypeId.HasValue ? link.TypeId.Value.ToString() : "";
            long created = link.CreationDateTime.Ticks;
            long modified = link.ModificationDateTime.Ticks;
            long indexed = DateTime.UtcNow.Ticks;

            // The label is passed as "". Link documents therefore have an empty label field and
            // empty label initials.
            AddLinkDocument(link.BrainId.ToString(), (int)entryType, link.Id.ToString(), link.NameForSearch ?? "", "", (int)link.Kind, (int)link._x_xx__xxxx_xxxx____x__, typeId, created, modified, indexed);
        }

        /// <summary>
        /// Unlike the other Index methods, the extracted text and the acType come from the caller
        /// rather than from the entity.
        /// </summary>
        void IndexAttachment(__x_xxxx_____x_xxx__xx__ attachment, __xx_xx_x___xxxx__x_x_ entryType, string text, int acType)
        {
            long indexed = DateTime.UtcNow.Ticks;
            long created = attachment.CreationDateTime.Ticks;
            long modified = attachment.ModificationDateTime.Ticks;

            // Null location, description and text become "" here. As a result, the combined
            // description and location field is never built from null values.
            AddAttachmentDocument(attachment.BrainId.ToString(), (int)entryType, attachment.Id.ToString(), attachment.NameForSearch, attachment.Location ?? "", attachment.Description ?? "", (int)attachment.SourceType, text ?? "", acType, created, modified, indexed);
        }
    }
}
