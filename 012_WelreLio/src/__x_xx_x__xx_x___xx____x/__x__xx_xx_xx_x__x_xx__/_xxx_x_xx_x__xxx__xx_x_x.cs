/*
 * Turns the program's entities (thoughts, links, sources and attachments) into Lucene documents,
 * deletes them by id or brain id, and batches commits through a one-shot timer. Each public-facing
 * entity method pulls ids, kind values and tick timestamps off its model, then hands flat values
 * to a builder that adds one Document to the shared index writer `__x__x_x__xxx_x___xx__x`.
 * Attachment text comes from either the file on disk or the blob store, subject to the
 * text-extraction setting and a location check. Added documents are only committed when the timer
 * fires, which also refreshes `_xx______x_xxxxxx_x___` so later searches can see them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lucene.Net.Analysis;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.QueryParsers.Classic;
using Lucene.Net.Store;
using Lucene.Net.Util;
using System.IO;
using Lucene.Net.Documents;
using System.Timers;
using Lucene.Net.QueryParsers;

using CoreModel = WelreLio.garvabex._x____x___x__x__xx_xx__;
using CoreBlobs = WelreLio.garvabex.__x___xx____xx__x_xxx_xx;
using BrainContext = WelreLio.___xx__xxx____xx_xxx___;
using LogFormat = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx;
using TextUtil = WelreLio._x_xx___x_xx__x______xx.__xx__xx__x___x__x_x_x_;

namespace WelreLio.__x_xx_x__xx_x___xx____x.__x__xx_xx_xx_x__x_xx__
{
    /// <summary>
    /// This class is a (quick) wrapper around Lucene
    /// </summary>
    public partial class _xxx_x_xx_x__xxx__xx_x_x: ISearcher, IDisposable
    {
        /// <summary>
        /// Builds and adds the index document for an attachment. The unstored marker field gets the
        /// constant 4, which separates these documents from the source documents written with 7.
        /// </summary>
        private void _x_xx__x_x__x_x_x____xxx(
            string brainId,
            int action,
            string id,
            string name,
            int type,
            string sourceId,
            int sourceType,
            string content,
            int contentKind,
            string location,
            string fileText,
            long creationTicks,
            long modificationTicks,
            long indexedTicks)
        {
            // The title is indexed twice with an index-time boost of 2, so a name match counts for
            // more than a match in content or file text.
            var titleField = new TextField(__x_xxx__x_x___x__x__x, name, Field.Store.YES);
            titleField.Boost = 2;
            var titleCopyField = new TextField(_x_x__xxxxx_______xx_xx_, name, Field.Store.YES);
            titleCopyField.Boost = 2;

            // Fields with Field.Store.NO, such as brain id, id, source id and source type, can be
            // searched and deleted by but cannot be read back from hits. StringField values are
            // one exact term, while TextField values are analysed into words.
            var document = new Document
            {
                new Int32Field(_x_____xx_____x__x_xx_xx, 4, Field.Store.NO),
                new StringField(___x__xx__xxx_x_xx______, brainId, Field.Store.NO),
                new Int32Field(_x_xxx____xx_x_xxx_xxx_x, action, Field.Store.YES),
                new StringField(_____xx__x_xxx__x_xxx_xx, id, Field.Store.NO),
                titleField, titleCopyField, new TextField(_x_x_xxx_xx___x_x_x_x_xx, __x_xxxxxx_x__x___xx__x(name), Field.Store.YES),
                new TextField(___xxxx_____xxx_xx_x_, name, Field.Store.NO),
                new TextField(__x__xxxx_____xxxxx_x__, content, Field.Store.YES),
                new Int32Field(_x______x_x_xx_x__xx_x_, type, Field.Store.YES),
                new Int32Field(_xx__x_xxx__x_x__xx___x, contentKind, Field.Store.YES),
                new StringField(__x_xxxxx_xx_xx_____xxx, sourceId, Field.Store.NO),
                new Int32Field(___x_____x_x__x___xxx_, sourceType, Field.Store.NO),
                new StringField(_xxxxx_xxx_x_x___x_xxxx, location, Field.Store.YES),
                new TextField(_xxxxxx_x___xx___x_xx___, fileText, Field.Store.YES),
                new Int64Field(___xxxxxx__x____x___x__, creationTicks, Field.Store.YES),
                new Int64Field(__xxxxxxxx__xxxx__x___x, modificationTicks, Field.Store.YES),
                new Int64Field(_x__x_________xx___xx_x, indexedTicks, Field.Store.YES),
            };

            // This only adds the document to the writer. Nothing is committed here; commits happen
            // in the timer handler.
            __x__x_x__xxx_x___xx__x.AddDocument(document);
        }


        /// <summary>
        /// Builds and adds the index document for a source, with marker value 7. It has no source
        /// id, location or file-text fields of its own.
        /// </summary>
        private void _x__x_xxxxx__xxx_xx_xx_x(
            string brainId,
            int action,
            string id,
            string name,
            string location,
            string description,
            int sourceType,
            string content,
            int contentKind,
            long creationTicks,
            long modificationTicks,
            long indexedTicks)
        {
            var titleField = new TextField(__x_xxx__x_x___x__x__x, name, Field.Store.YES);
            titleField.Boost = 2;
            var titleCopyField = new TextField(_x_x__xxxxx_______xx_xx_, name, Field.Store.YES);
            titleCopyField.Boost = 2;

            // Description and location are joined with a decoded separator into one analysed
            // field. As a result, words from either one match through the same field.
            var details = description + _x___xx_x_xx_x__xxx_xx("4", "j§Ú'z:\u008EÒÉ") + location;
            var document = new Document
            {
                new Int32Field(_x_____xx_____x__x_xx_xx, 7, Field.Store.NO),
                new StringField(___x__xx__xxx_x_xx______, brainId, Field.Store.NO),
                new Int32Field(_x_xxx____xx_x_xxx_xxx_x, action, Field.Store.YES),
                new StringField(_____xx__x_xxx__x_xxx_xx, id, Field.Store.NO),
                titleField, titleCopyField, new TextField(_x_x_xxx_xx___x_x_x_x_xx, __x_xxxxxx_x__x___xx__x(name), Field.Store.YES),
                new TextField(___xxxx_____xxx_xx_x_, name, Field.Store.NO),
                new TextField(__x__xxxx_____xxxxx_x__, content, Field.Store.YES),
                new TextField(_xxxxxx_x___xx___x_xx___, details, Field.Store.YES),
                new Int32Field(___x_____x_x__x___xxx_, sourceType, Field.Store.NO),
                new Int32Field(_xx__x_xxx__x_x__xx___x, contentKind, Field.Store.YES),
                new Int64Field(___xxxxxx__x____x___x__, creationTicks, Field.Store.YES),
                new Int64Field(__xxxxxxxx__xxxx__x___x, modificationTicks, Field.Store.YES),
                new Int64Field(_x__x_________xx___xx_x, indexedTicks, Field.Store.YES),
            };

            __x__x_x__xxx_x___xx__x.AddDocument(document);
        }

        /// <summary>
        /// Returns the first character of each whitespace-separated word of the normalized text.
        /// For example, if normalization yields "quick brown fox", the result is "qbf". Null or
        /// empty normalized text gives "".
        /// </summary>
        private string __x_xxxxxx_x__x___xx__x(string text)
        {
            var normalized = TextUtil.__xx_x__xx_x_x_xxx___xx(text);
            if (!string.IsNullOrEmpty(normalized))
            {
                // Split() with no arguments splits on any whitespace. Runs of spaces produce empty
                // entries, which the Where filter drops before word[0] is read.
                return string.Join("", normalized.Split().Where(word => !string.IsNullOrEmpty(word)).Select(word => word[0]));
            }
            return "";
        }

        /// <summary>
        /// Schedules one delayed commit. Calls that arrive while a commit is already pending return
        /// without creating another timer.
        /// </summary>
        private void _xxxxxxxx__xxx_xx__xxx_x()
        {
            // The flag is tested and set under the lock so that two concurrent callers cannot both
            // create a timer.
            lock (__xx__x_x____x_x__xxx)
            {
                if (_x_x__xxx__x_xxx__x_xx__)
                {
                    return;
                }
                _x_x__xxx__x_xxx__x_xx__ = true;
            }
            // A 5000 ms delay lets many document changes share one Commit instead of committing
            // after each one.
            ____xx___x__x_x_xxxx_xx_ = new System.Timers.Timer(
                    interval: 5000
                );
            // AutoReset false makes the timer fire once. The next change schedules a new timer
            // after the handler clears the flag.
            ____xx___x__x_x_xxxx_xx_.AutoReset = false;
            ____xx___x__x_x_xxxx_xx_.Enabled = true;
            ____xx___x__x_x_xxxx_xx_.Elapsed += __xx__xxxx_x_xxx_x_xx___;
        }

        /// <summary>
        /// Timer handler that performs the pending commit and refreshes the searcher.
        /// </summary>
        private void __xx__xxxx_x_xxx_x_xx___(Object sender, ElapsedEventArgs e)
        {
            lock (__xx__x_x____x_x__xxx)
            {
                // The flag is cleared before committing. Changes made during the commit therefore
                // schedule a further commit instead of being left uncommitted.
                _x_x__xxx__x_xxx__x_xx__ = false;
            }
            __x__x_x__xxx_x___xx__x.Commit();
            // After Commit, MaybeRefresh lets the reference manager open a reader that includes
            // the committed changes.
            _xx______x_xxxxxx_x___.MaybeRefresh();
            _x_xx__xxxx_xxx__xxxx__x();
        }

        /// <summary>
        /// Removes every document whose id term equals the Guid's default string form. This matches
        /// the form the indexing methods write with Id.ToString().
        /// </summary>
        private void _x__xxxxxx_xx_xx_xx_x__(Guid id)
        {
            __x__x_x__xxx_x___xx__x.DeleteDocuments(new Term(_____xx__x_xxx__x_xxx_xx, id.ToString()));
        }
        /// <summary>
        /// Removes all documents of one brain in one call, using the unanalysed brain id term.
        /// </summary>
        private void ___xxx_x_xx_x__x_____x(Guid brainId)
        {
            __x__x_x__xxx_x___xx__x.DeleteDocuments(new Term(___x__xx__xxx_x_xx______, brainId.ToString()));
        }


        /// <summary>
        /// Indexes a thought. A null type id becomes "", and the linked ids are joined with a
        /// decoded separator, or left as "" when links is null.
        /// </summary>
        private void ___xx_x__x__xx___x_____(
            CoreModel._xxxx__xxx__xxxxxxx_x thought,
            CoreModel.___xx_x_xxxx_x_xxxxx_xxx action,
            IEnumerable<Guid>? links
        )
        {

            var (typeId, linksText) =
                (
                    thought.TypeId == null ? string.Empty : thought.TypeId.ToString()
                     ,
                    links == null
                      ? string.Empty
                      : string.Join(_x___xx_x_xx_x__xxx_xx("\u001F", "IÐÅ_'oÀ\u0087Õ"), links)
                );
            var creationTicks = thought.CreationDateTime.Ticks;
            var modificationTicks = thought.ModificationDateTime.Ticks;
            // The indexed time is taken as UtcNow at the moment of indexing. Creation and
            // modification ticks are copied from the entity's own DateTime values.
            var indexedTicks = DateTime.UtcNow.Ticks;

            _x___xx___x_xx_xx__x_(thought.BrainId.ToString(), (int)action, thought.Id.ToString(), thought.NameForSearch, thought.Label ?? "", (int)thought.Kind, (int)thought._xx_xxxxx_xxxxx_xxxxx_x, thought.ACType, typeId, linksText, creationTicks, modificationTicks, indexedTicks);
        }

        private void _xx_xx_xx__x___xx_xx_x_(
            CoreModel.___xx_____x_xxxx__xxxx__ link,
            CoreModel.___xx_x_xxxx_x_xxxxx_xxx action)
        {
            // Links with no searchable name, and links whose Kind is not Normal, are not indexed
            // at all.
            if (string.IsNullOrEmpty(link.NameForSearch)) return;
            if (link.Kind != CoreModel.___xxxx_xxxxxxx_xx_xxx__.Normal) return;
            var typeId = link.TypeId == null ? string.Empty : link.TypeId.ToString();
            var creationTicks = link.CreationDateTime.Ticks;
            var modificationTicks = link.ModificationDateTime.Ticks;
            var indexedTicks = DateTime.UtcNow.Ticks;

            // An empty string is passed in the slot where the thought path passes its label.
            _x___xx__xx_xx__x__xxxx(link.BrainId.ToString(), (int)action, link.Id.ToString(), link.NameForSearch ?? "", "", (int)link.Kind, (int)link._xx_xxxxx_xxxxx_xxxxx_x, typeId, creationTicks, modificationTicks, indexedTicks);
        }

        /// <summary>
        /// Indexes a source. Null location, description and content become "" before the source
        /// document builder is called.
        /// </summary>
        private void _xxxxx_xx_xxx__xxx_x_x(
            CoreModel._x_x_x_x___x_x_x__xxx_xx source,
            CoreModel.___xx_x_xxxx_x_xxxxx_xxx action,
            string content,
            int contentKind)
        {
            var indexedTicks = DateTime.UtcNow.Ticks;
            var creationTicks = source.CreationDateTime.Ticks;
            var modificationTicks = source.ModificationDateTime.Ticks;

            _x__x_xxxxx__xxx_xx_xx_x(source.BrainId.ToString(), (int)action, source.Id.ToString(), source.NameForSearch, source.Location ?? "", source.Description ?? "", (int)source.SourceType, content ?? "", contentKind, creationTicks, modificationTicks, indexedTicks);
        }

        /// <summary>
        /// Indexes an attachment. Without the attachment, or without the context member that
        /// supplies the action, nothing is added.
        /// </summary>
        private void ____xx_x_x___xxxxx__xx__(
            CoreModel.____x_______xxx_x_x__xxx attachment,
            BrainContext._x____xx_x_xx_xx_xxx_xx_ context,
            string content,
            int contentKind,
            CoreBlobs.ICoreBlobStore blobStore
        )
        {
            if (attachment == null) return;
            if (context?.__xx_x_xx_x_xxxxxxxx__x_ == null) return;
            var action = context.__xx_x_xx_x_xxxxxxxx__x_.__xx___xx_x___x_xx___xxx;

            var fileText = _x__xx______x_x__x_(attachment, context, blobStore);
            // When the attachment flag `___x_x___x_xxxxxx__x_x` is set, the name is indexed as "".
            // This is also the case that lets the text extractor read the attachment under the
            // NotesOnly setting.
            var name = attachment.___x_x___x_xxxxxx__x_x ? "" : attachment.Name ?? "";
            var creationTicks = attachment.CreationDateTime.Ticks;
            var modificationTicks = attachment.ModificationDateTime.Ticks;
            var indexedTicks = DateTime.UtcNow.Ticks;

            _x_xx__x_x__x_x_x____xxx(attachment.BrainId.ToString(), (int)action, attachment.Id.ToString(), name, (int)attachment.Type, attachment.SourceId.ToString(), (int)attachment.SourceType, content ?? "", contentKind, attachment.Location ?? "", fileText, creationTicks, modificationTicks, indexedTicks);
        }

        /// <summary>
        /// Returns the attachment's extracted text, or "" whenever a precondition fails or reading
        /// throws. It never throws itself.
        /// </summary>
        private string _x__xx______x_x__x_(CoreModel.____x_______xxx_x_x__xxx attachment, BrainContext._x____xx_x_xx_xx_xxx_xx_ context, CoreBlobs.ICoreBlobStore blobStore)
        {
            if (attachment == null || blobStore == null || context?.__xx_x_xx_x_xxxxxxxx__x_ == null)
                return "";

            // Because && binds tighter than ||, this rejects the None setting, and also NotesOnly
            // when the attachment flag is not set.
            if (__xxxx__x___xxxx_x__xx_x == CoreModel.__xx___x__xx_xxxxx_xx__x.None || __xxxx__x___xxxx_x__xx_x == CoreModel.__xx___x__xx_xxxxx_xx__x.NotesOnly && !attachment.___x_x___x_xxxxxx__x_x)
                return "";

            // Only internal, external and sub-file attachments are read, unless the attachment
            // flag is set.
            if (attachment.Type != CoreModel.___xx__xxx_x_x_x___xxxxx.InternalFile && attachment.Type != CoreModel.___xx__xxx_x_x_x___xxxxx.ExternalFile &&
                attachment.Type != CoreModel.___xx__xxx_x_x_x___xxxxx.SubFile && !attachment.___x_x___x_xxxxxx__x_x)
                return "";

            // The location must pass the extractor's check before any stream is opened.
            if (!___x_x_xx______xx____x_x._x_xx_____x_x___x__xxx_(attachment.Location))
                return "";

            // With this setting on, external files are read straight from their path on disk
            // instead of through the blob store.
            if (__xxx__xx_____xxx_xxx_x && attachment.Type == CoreModel.___xx__xxx_x_x_x___xxxxx.ExternalFile)
            {
                var path = attachment.Location;
                FileInfo fileInfo = new FileInfo(path);

                if (fileInfo.Exists)
                {
                    try
                    {
                        // The share flags let other processes keep writing to, or deleting, the
                        // file while it is read here.
                        using (FileStream stream = File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                        {
                            return ___x_x_xx______xx____x_x._x___x_x_xxxxx_xxxxx(attachment.Location, stream);
                        }
                    }
                    catch (Exception e)
                    {
                        // A read or extraction failure is logged with the path and the exception,
                        // and the method returns "".
                        ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(LogFormat._xx_x_xx_xxxxx_xxxxx___x(
                            _x___xx_x_xx_x__xxx_xx("\u001667\t\t\u0017Zõç¯ùíÁÅ\u0092ß©««õ", "") + path +
                            _x___xx_x_xx_x__xxx_xx("X]ÁóñüÐÓÇÚÒùê", "ý\u008EÁ(ÔÜ\u0088&") + e), 508);
                        return "";
                    }

                }

                // Reached only when the file does not exist. It is logged and no text is indexed.
                ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(LogFormat._xx_x_xx_xxxxx_xxxxx___x(
                    _x___xx_x_xx_x__xxx_xx("¸bd\u007Fwk\u0006K]U&i6>2\0L", "7Ü\u0089^U\u0018];¶ïk") + path +
                    _x___xx_x_xx_x__xxx_xx("d<:0\u000C\u0002N\u0014\u0008÷ïüèëÏÃÓ\u009B¶¦ð¾°\u0081\u0089\u008BÚc}dv}MAVT5h,93\u0010\u000E\u001C\r®", "")), 513);
                return "";
            }

            try
            {
                // Other attachments are read from the blob store using the context's member and
                // the attachment. The stream is disposed after extraction.
                using (Stream stream = blobStore.____x_xxxx__xxx_x_x____x(context.__xx_x_xx_x_xxxxxxxx__x_.____xx___xxx_x_xxx__x__, attachment)._xxxxxxx_xx_xxxxx_x____x)
                {
                    // A null stream from the store gives "" instead of an exception.
                    return stream != null ? ___x_x_xx______xx____x_x._x___x_x_xxxxx_xxxxx(attachment.Location, stream) : "";
                }
            }
            catch (Exception e)
            {
                // Any exception from the store or the extractor is logged, and the attachment is
                // indexed without file text.
                ____xxx____x_xx___xxxx_x.__xxx__xx_x____xx__x_xx(LogFormat._xx_x_xx_xxxxx_xxxxx___x(
                    _x___xx_x_xx_x__xxx_xx("ìÐÑÓ£©ô¯\u008DÉ\u0082\u0092\u009Fb-uoVHS_S \"'tA-\u0017\u0015\u0018ôÿûöÎ\u009D\u008E", "ä'ô©z\u0005oG÷»\u001D") + e), 522);
                return "";
            }
        }
    }
}
