/*
 * Writes a brain's links, calendar events and attachments to a search index, and also times a pair
 * of queries. Each item is turned into id strings, enum values cast to int and tick counts, and
 * then passed to a writer method for its kind. ___xxx_x_x__x_x__x_x_xx_ handles one source. It
 * writes the source's attachments and calendar events first, then the source itself as a thought
 * or a link. Attachment text comes from _xxxx_____x_xxxxx_xx__, which reads a file on disk or a
 * blob-store stream and returns an empty string when it cannot. The _xxx__xx_xx__x_xxxxxxxx field
 * is true while ___x___x__xx___xxx_x____ runs, and _xxx_xx__x__x_x_x_x____ reports that field.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Diagnostics;
using Lucene.Net.Search;
using WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x;
using WelreLio._xx__xx___xxxx_x___x____._x___x__x_x__x_xx_x_____;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio.__xxx_x_xxxx_____x_xxx_;

namespace WelreLio._x_xxx_____xx____x__x._x__xx__x__x___xxx__x__
{
    public partial class _x_x___x_xxx__x_x_x___x_ : ISearcher, IDisposable
    {
        /// <summary>
        /// Writes one link to the index through _xx__x__x_x__x__xx__xx_x, passing the kind and the
        /// type id as plain values.
        /// </summary>
        private void ___xx__x_xxx___x__x_x_(_xx_x_x__xxxx_x_x___x__x link, __x___x__xxx_________xx_ brainType)
        {
            // Links with no searchable name, or with a Kind other than Normal, are skipped and
            // never reach the writer.
            if (string.IsNullOrEmpty(link.NameForSearch)
                || link.Kind != _x_x_xx_x_x__x_x__x__x_x.Normal
                )
            {
                return;
            }

            // A link without a TypeId is written with an empty type string rather than null.
            var type =
                link.TypeId == null
                    ? string.Empty
                    : link.TypeId.Value.ToString();

            var created = link.CreationDateTime.Ticks;
            var modified = link.ModificationDateTime.Ticks;
            // created and modified come from the link itself, but added is the UTC time of this
            // indexing run, so it changes each time the link is written again.
            var added = DateTime.UtcNow.Ticks;

            // The fifth argument is always empty for links.
            _xx__x__x_x__x__xx__xx_x(
                link.BrainId.ToString(),
                (int)brainType,
                link.Id.ToString(),
                link.NameForSearch ?? string.Empty,
                string.Empty,
                (int)link.Kind,
                (int)link._xxxxx_xxxxx_____xxxxxx,
                type,
                created,
                modified,
                added);
        }

        /// <summary>
        /// Writes one calendar event through __xxxxxx__x_xx_xxx__x_x_, recording which source it
        /// came from (sourceName and acType).
        /// </summary>
        private void ____xx_xx_x__xxx___x__xx(
            _xx_xx_x__x___xx____x_ calendarEvent,
            __x___x__xxx_________xx_ brainType,
            string sourceName,
            int acType)
        {
            long added = DateTime.UtcNow.Ticks;
            long created = calendarEvent.CreationDateTime.Ticks;
            long modified = calendarEvent.ModificationDateTime.Ticks;

            // Location, Description and sourceName fall back to empty strings, but NameForSearch
            // is passed as it is.
            __xxxxxx__x_xx_xxx__x_x_(
                calendarEvent.BrainId.ToString(),
                (int)brainType,
                calendarEvent.Id.ToString(),
                calendarEvent.NameForSearch,
                calendarEvent.Location ?? string.Empty,
                calendarEvent.Description ?? string.Empty,
                (int)calendarEvent.SourceType,
                sourceName ?? string.Empty,
                acType,
                created,
                modified,
                added);
        }
        /// <summary>
        /// Writes one attachment through __xx_xx___x______x_xx__, including its file text when
        /// _xxxx_____x_xxxxx_xx__ can extract any.
        /// </summary>
        private void __x_x_x_____xx_x_x_x__xx(
            _____xx_xx_xxx___xx_x attachment,
            _x_xx___xxxx__xx__xxxx_ brain,
            string sourceName,
            int acType,
            ICoreBlobStore blobStore)
        {
            // The brain type and the blob-store lookup both depend on brain._xx__x_xx______x_x_x_,
            // so the attachment is skipped when that is null.
            if (attachment == null 
                || brain?._xx__x_xx______x_x_x_ == null)
            {
                return;
            }

            __x___x__xxx_________xx_ brainType =
                brain._xx__x_xx______x_x_x_.___xx_x_x_xx_xx__x__;

            var source =
                _xxxx_____x_xxxxx_xx__(attachment,
                brain,
                blobStore);

            // When __xx__xxxxx__xx____xx is set, the attachment is written with an empty path
            // instead of its Name.
            var path =
                attachment.__xx__xxxxx__xx____xx
                    ? string.Empty
                    : attachment.Name ?? string.Empty;

            var created = attachment.CreationDateTime.Ticks;
            var modified = attachment.ModificationDateTime.Ticks;
            var added = DateTime.UtcNow.Ticks;

            __xx_xx___x______x_xx__(
                attachment.BrainId.ToString(),
                (int)brainType,
                attachment.Id.ToString(),
                path,
                (int)attachment.Type,
                attachment.SourceId.ToString(),
                (int)attachment.SourceType,
                sourceName ?? string.Empty,
                acType,
                attachment.Location ?? string.Empty,
                source ?? string.Empty,
                created,
                modified,
                added
            );
        }

        /// <summary>
        /// Returns the extracted text of an attachment, or an empty string whenever an input is
        /// missing, the content mode excludes it, it is not a file type, or reading fails.
        /// </summary>
        private string _xxxx_____x_xxxxx_xx__(_____xx_xx_xxx___xx_x attachment, _x_xx___xxxx__xx__xxxx_ brain, ICoreBlobStore blobStore)
        {
            if (attachment == null || blobStore == null ||
                brain?._xx__x_xx______x_x_x_?._xx_x_xx_x_x____xx__x___ == null)
            {
                return string.Empty;
            }

            // With the mode set to None, no content is read. With NotesOnly, content is read only
            // for attachments whose __xx__xxxxx__xx____xx flag is set.
            if (___x_xx_x_xx_xxx_x__xx == _xxx_x_x_xxxx_x____x____.None ||
                (___x_xx_x_xx_xxx_x__xx == _xxx_x_x_xxxx_x____x____.NotesOnly && !attachment.__xx__xxxxx__xx____xx))
            {
                return string.Empty;
            }

            // Only InternalFile, ExternalFile and SubFile attachments have content, plus any
            // attachment with the __xx__xxxxx__xx____xx flag.
            if (attachment.Type != _xx___xxx____xxxxxxxxxxx.InternalFile &&
                attachment.Type != _xx___xxx____xxxxxxxxxxx.ExternalFile &&
                attachment.Type != _xx___xxx____xxxxxxxxxxx.SubFile &&
                !attachment.__xx__xxxxx__xx____xx)
            {
                return string.Empty;
            }

            // _xx___x__xx_x_xx_x_x_x_x.__xxx____x_xxx_xxx___xxx must accept the Location before
            // any stream is opened.
            if (!_xx___x__xx_x_xx_x_x_x_x.__xxx____x_xxx_xxx___xxx(attachment.Location))
            {
                return string.Empty;
            }

            // External files are read straight from disk only when _____xx___x__xxx__x_xx_ is set.
            // Otherwise they take the blob-store path below, like the other types.
            if (_____xx___x__xxx__x_xx_ && attachment.Type == _xx___xxx____xxxxxxxxxxx.ExternalFile)
            {
                var fileName = attachment.Location;
                var fileInfo = new FileInfo(fileName);

                if (fileInfo.Exists)
                {
                    try
                    {
                        // The share flags let other processes keep the file open, or write to or
                        // delete it, while it is being read.
                        using (var fs = File.Open(
                                           fileName,
                                           FileMode.Open,
                                           FileAccess.Read,
                                           FileShare.Read | FileShare.Write | FileShare.Delete))
                        {
                            return
                                _xx___x__xx_x_xx_x_x_x_x._x_xx__x__xxxx__xxxxxx(
                                    attachment.Location,
                                    fs);
                        }
                    }
                    catch (Exception e)
                    {
                        // Read errors are logged with code 728 and the attachment is written
                        // without content, so one bad file does not stop indexing.
                        __xx__xx____xxxx__xx_xxx.__xx_xxx_x_xxxxx__xxxx(
                            _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                                ____x__x___x_x_xxx_xxxxx("", "È\u0008\u008EþÄå") + attachment.Name +
                                ____x__x___x_x_xxx_xxxxx("5>LB\u0013X3)&8}", "ü\u000FÉAzÔ¦qó") +
                                $"{brain.__x_xx__x_x_xxxxxxx_xxx_}" +
                                ____x__x___x_x_xxx_xxxxx("ñÆ½\u0095\u008Fk01", "") + fileName +
                                ____x__x___x_x_xxx_xxxxx("", "Ïó]\nEvyóQ&") + $"{e}"),
                            728);

                        return string.Empty;
                    }
                }

                // A missing external file is logged with code 733 and yields an empty string; the
                // blob store is not tried as a fallback.
                __xx__xx____xxxx__xx_xxx.__xx_xxx_x_xxxxx__xxxx(
                    _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        ____x__x___x_x_xxx_xxxxx("³\u0096\u0090hb`;D@^S\u001E#%??A", "") +
                        fileName +
                        ____x__x___x_x_xxx_xxxxx("\u008EÂÔª¦´ø¾\u0092\u0099\u0091\u0096s~xvx\u0006Y[\u001B+'42&E\r\u0007\u000EàëçûøÊß\u0092Ú¯©º°²\u0097Ä", "y\u009A\u009Dü")),
                    733);

                return string.Empty;
            }

            try
            {
                // The stream is taken from the blob store's result for this brain and attachment,
                // and the using block closes it once extraction has finished.
                using (var blobformation = blobStore.__xx______x_x__xxxxx_x(brain._xx__x_xx______x_x_x_._xx_x_xx_x_x____xx__x___, attachment)._x_x_x___xx__xx_x_xxx__x)
                {
                    // A null stream means there is nothing to read, so an empty string is
                    // returned.
                    return
                        blobformation != null
                            ? _xx___x__xx_x_xx_x_x_x_x._x_xx__x__xxxx__xxxxxx(attachment.Location, blobformation)
                            : string.Empty;
                }
            }
            catch (Exception e)
            {
                // Blob-store or extraction errors are logged with code 743 and yield an empty
                // string.
                __xx__xx____xxxx__xx_xxx.__xx_xxx_x_xxxxx__xxxx(
                    _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                        ____x__x___x_x_xxx_xxxxx("Þ½¤%0", "¹MûN") + attachment.Name +
                        ____x__x___x_x_xxx_xxxxx("", "<T¯ú") +
                        $"{brain.__x_xx__x_x_xxxxxxx_xxx_}" +
                        ____x__x___x_x_xxx_xxxxx("", "\u001F7ê\u0090¹²") +
                        $"{e}"),
                    743);

                return string.Empty;
            }
        }

        /// <summary>
        /// Writes one source with its attachments and calendar events, adds their counts to
        /// attachmentCount and eventCount, and calls onProgress after each one. The counters are
        /// ref parameters so that totals carry across calls.
        /// </summary>
        private void ___xxx_x_x__x_x__x_x_xx_(
            _x_xx___xxxx__xx__xxxx_ brain,
            IAttachmentSource source,
            IEnumerable<Guid> tagIds,
            ref int attachmentCount,
            ref int eventCount,
            bool removeExisting,
            Action onProgress)
        {
            __x___x__xxx_________xx_ brainType =
                brain._xx__x_xx______x_x_x_.___xx_x_x_xx_xx__x__;

            // A source of type _xx__x_x_x_x___xx__ counts as a Thought, and any other source
            // counts as a Link. This choice decides both the attachment lookup and which writer
            // handles the source at the end.
            _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x sourceType =
                source is _xx__x_x_x_x___xx__
                    ? _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought
                    : _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Link;

            // acType is taken from the thought's ACType, and is 0 for any source that is not a
            // _xx__x_x_x_x___xx__.
            int acType =
                (source as _xx__x_x_x_x___xx__)?.ACType
                ??
                0;

            if (___x_xx_x_xx_xxx_x__xx != _xxx_x_x_xxxx_x____x____.None)
            {
                var attachmentsResult =
                    brain.___xxx__x_x_xxx___xx(source.Id, sourceType);

                // If the attachment lookup does not succeed, attachments are skipped without an
                // error, and events and the source are still written.
                if (attachmentsResult._x_x_xxxxx______xxxx____())
                {
                    foreach (var email in attachmentsResult.Data.Attachments)
                    {
                        // In NotesOnly mode, only attachments with the __xx__xxxxx__xx____xx flag
                        // are written or counted. Every other mode except None writes them all.
                        if (___x_xx_x_xx_xxx_x__xx != _xxx_x_x_xxxx_x____x____.NotesOnly ||
                            email.__xx__xxxxx__xx____xx)
                        {
                            // When removeExisting is set, each id is passed to
                            // ______x_x_x___xxx_____ before its entry is written again.
                            if (removeExisting)
                            {
                                ______x_x_x___xxx_____(email.Id);
                            }
                            // The blob store used here is always the _x_____x___xx_x_x_______
                            // field, not a parameter.
                            __x_x_x_____xx_x_x_x__xx(email, brain, source.__xxx_xxxx_x_xxx___x__x_, acType, _x_____x___xx_x_x_______);

                            attachmentCount++;

                            if (onProgress != null)
                                onProgress();
                        }
                    }
                }
            }

            // Calendar events are written only when _xxx_x_x_x__x_x_x__xxx_x is set, whatever the
            // attachment mode.
            if (_xxx_x_x_x__x_x_x__xxx_x)
            {
                var eventsResult = brain.__x_____x_x_xxx__x__xx__(source.Id);

                if (eventsResult._x_x_xxxxx______xxxx____())
                {
                    foreach (var e in eventsResult.CalendarEvents)
                    {
                        if (removeExisting)
                        {
                            ______x_x_x___xxx_____(e.Id);
                        }

                        ____xx_xx_x__xxx___x__xx(e, brainType, source.__xxx_xxxx_x_xxx___x__x_, acType);

                        eventCount++;

                        if (onProgress != null)
                            onProgress();
                    }
                }
            }

            // The source itself is written last, after its attachments and events.
            if (removeExisting)
            {
                ______x_x_x___xxx_____(source.Id);
            }
            
            if (sourceType == _____xx_xx_xxx___xx_x.__x__x__xx____x_xx_xx_x.Thought)
            {
                _______x__x_x_____x__x__((_xx__x_x_x_x___xx__)source, brainType, tagIds);
            }
            else
            {
                ___xx__x_xxx___x__x_x_((_xx_x_x__xxxx_x_x___x__x)source, brainType);
            }
        }
    
        private void _xxx_x_x_xxx_x_____x_()
        {
        }
        /// <summary>
        /// The method never awaits, so the task it returns is already finished and holds the
        /// current value of the flag.
        /// </summary>
        public async Task<bool> _xxx_xx__x__x_x_x_x____()
        {
            return _xxx__xx_xx__x_xxxxxxxx;
        }

        /// <summary>
        /// Runs two queries of size 100 and logs how long both took together, with code 876.
        /// </summary>
        private void ___x___x__xx___xxx_x____()
        {
            // The flag is true only for the length of this method. It goes back to false after the
            // log call.
            _xxx__xx_xx__x_xxxxxxxx = true;

            var st = new Stopwatch();
            st.Start();

            // The three ScoreDoc cursors are passed by ref to both calls, so the second query
            // starts with whatever values the first one left in them.
            ScoreDoc previousFrom = null;
            ScoreDoc previousTo = null;
            ScoreDoc previousFroms = null;
            _x___xxx__xxx___xx_xxx(
                ____x__x___x_x_xxx_xxxxx("F\t\0\u0018éé¬", "HÕ5\u0011öQËG"),
                100,
                ref previousFrom,
                ref previousTo,
                ref previousFroms,
                Guid.Parse(____x__x___x_x_xxx_xxxxx("", "E)¥À")),
                null,
                null,
                null,
                true,
                false,
                null,
                null);

            // The second query differs from the first in its text and in passing null where the
            // first passed a parsed Guid.
            _x___xxx__xxx___xx_xxx(
                ____x__x___x_x_xxx_xxxxx("Ò\u0095\u008Cgdz9", ""),
                100,
                ref previousFrom,
                ref previousTo,
                ref previousFroms,
                null,
                null,
                null,
                null,
                true,
                false,
                null,
                null);

            __xx__xx____xxxx__xx_xxx.__x__x__xx_xx_xx___xx__(
                _____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(
                    ____x__x___x_x_xxx_xxxxx("ì£»½¢®Å\u009F\u0096\u009Bpjx7}JACV$<*2}\r\u0005R", "möL\u000BAE÷Q\u0095") +
                    $"{st.ElapsedMilliseconds:N0}" + ____x__x___x_x_xxx_xxxxx("$fa7", "úð<Û½Ð0\u008F¶f\u008EÂ")),
                876);

            _xxx__xx_xx__x_xxxxxxxx = false;
        }
    }
}
