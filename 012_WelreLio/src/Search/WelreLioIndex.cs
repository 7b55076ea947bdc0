/*
 * Builds search-index entries for attachments and calendar events and pulls the searchable text
 * out of attachment files. IndexAttachmentsForSource walks one attachment source: it indexes its
 * cached attachments and file-based events, can upload each item first, and reports progress
 * through ref counters and a callback. AddAttachment and AddEvent turn model objects into the flat
 * string, int and tick arguments of their overloads. GetAttachmentContent reads an external file
 * straight from disk or opens the stored blob, and returns an empty string when a filter blocks it
 * or the read fails. Once runs two warm-up queries and logs how long they took.
 */
using System.Diagnostics;
using CalsaVia;
using Lucene.Net.Analysis.Standard;
using Lucene.Net.Documents;
using Lucene.Net.Index;
using Lucene.Net.Search;
using Lucene.Net.Store;
using Lucene.Net.Util;
using WelreLio.Biz.Upgrade;
using WelreLio.Core.Configuration;
using WelreLio.Core.Data;
using WelreLio.Core.DataExchange;
using WelreLio.Core.Debug;
using WelreLio.Core.Drawing;
using WelreLio.Core.Files;
using WelreLio.Core.Files.Mac;
using WelreLio.Core.Resources;
using WelreLioCore;
using WelreLioCore.Configuration;
using WelreLioCore.Os;

namespace WelreLio.Search;

public partial class WelreLioIndex : ISearcher, IDisposable
{
    private void AddEvent(CalendarEvent eventObj, TNoteType parentType, string parentId, int acType)
    {
        // The source stamp is the indexing time, while creation and modification come from the
        // event; all three are DateTime ticks, which count 100-nanosecond steps.
        long eventSourceWWTicks = DateTime.UtcNow.Ticks;
        long eventCreationWWTicks = eventObj.CreationDateTime.Ticks;
        long eventModificationWWTicks = eventObj.ModificationDateTime.Ticks;
        // Null location, description and parent id become empty strings, so the overload never
        // receives null for these fields.
        AddEvent(eventObj.BrainId.ToString(), (int)parentType, eventObj.Id.ToString(), eventObj.NameForSearch, eventObj.Location ?? "", eventObj.Description ?? "", (int)eventObj.SourceType, parentId ?? "", acType, eventCreationWWTicks, eventModificationWWTicks, eventSourceWWTicks);
    }

    private void AddAttachment(Attachment a, BrainContext context, string path, int acType, ICoreBlobStore blobStore)
    {
        if (a == null || context?.Brain == null)
        {
            return;
        }
        TNoteType parentType = context.Brain.NoteType;
        string content = GetAttachmentContent(a, context, blobStore);
        string text;
        // A cached attachment gets an empty title, and an uncached one uses its name or "".
        text = ((!a.IsCached) ? (a.Name ?? "") : "");
        string title = text;
        long eventCreationWWTicks = a.CreationDateTime.Ticks;
        long eventModificationWWTicks = a.ModificationDateTime.Ticks;
        long eventSourceWWTicks = DateTime.UtcNow.Ticks;
        AddAttachment(a.BrainId.ToString(), (int)parentType, a.Id.ToString(), title, (int)a.Type, a.SourceId.ToString(), (int)a.SourceType, path ?? "", acType, a.Location ?? "", content, eventCreationWWTicks, eventModificationWWTicks, eventSourceWWTicks);
    }

    private string GetAttachmentContent(Attachment a, BrainContext context, ICoreBlobStore blobStore)
    {
        if (a == null || blobStore == null || context?.Brain == null)
        {
            return "";
        }
        // The filters run in order and any match yields "". For example, under IndexCachedFiles an
        // uncached File attachment stops here. A cached attachment of any type passes the type
        // check below.
        if (_ccSaveType == CCEntryType.Disabled || (_ccSaveType == CCEntryType.IndexCachedFiles && !a.IsCached))
        {
            return "";
        }
        if (a.Type != AttachmentType.File && a.Type != AttachmentType.ExternalFile && a.Type != AttachmentType.Icon && !a.IsCached)
        {
            return "";
        }
        if (!_attachments.IsSupported(a.Location))
        {
            return "";
        }
        // External files are read from their real path on disk. When _isIndexingAttachments is
        // false, an ExternalFile attachment falls through to the blob-store read below.
        if (_isIndexingAttachments && a.Type == AttachmentType.ExternalFile)
        {
            string realFilePath = a.Location;
            if (new FileInfo(realFilePath).Exists)
            {
                try
                {
                    // The share flags let other processes keep writing, renaming or deleting the
                    // file while it is read, so an open document does not make the open fail.
                    using (FileStream realFileStream = File.Open(realFilePath, FileMode.Open, FileAccess.Read, FileShare.Read | FileShare.Write | FileShare.Delete))
                    {
                        return _attachments.GetContent(a.Location, realFileStream);
                    }
                }
                catch (Exception e2)
                {
                    _logger.Error(LogMessage.Format(string.Concat(Decrypt("^~OAQ_b=?w9\0\u0018S\u001BõüîõõÉÎÜÍà¤¡»¨\u0086\u0084\u0085Øfh|5}W^P[W+(:/BK", "rí¤\u0013wB\u0019T"), a.Name, Decrypt("?\u0004B\\\u0019\"5/<2C", "F¯\u001B\u000C{"), $"{context.Name}", Decrypt("V_Öìàó\u0098\u0089", ""), realFilePath, Decrypt("^WtÀôðÿÑÜÆÙÓþë", ""), $"{e2}")), 728);
                    return "";
                }
            }
            // Reached only when the external file does not exist; the path is logged and no
            // content is indexed.
            _logger.Error(LogMessage.Format(Decrypt("", "\u001E\u008EÇZ\u000CmuC") + realFilePath + Decrypt("Ê\u0086\u0090ikk5}W^TUO2$:<B\u001D\u001FW\u0017ëèöâ\u0081ÉÛÂÜ§£¿¼\u008E\u0093Î\u0096\u0093j\u007FwwT\t", "G²2¾")), 733);
            return "";
        }
        try
        {
            using Stream blobReadStream = blobStore.OpenBlob(context.Brain.Id, a).Stream;
            if (blobReadStream != null)
            {
                return _attachments.GetContent(a.Location, blobReadStream);
            }
            return "";
        }
        catch (Exception e)
        {
            _logger.Error(LogMessage.Format(string.Concat(Decrypt("| !#39D\u001F\u001DYçâúµý×ÞÐÛ×«¨º¯Â\u008A\u009F\u0099\u008Acc`;DFB\u0017_1829\t\u0005\n\u0018\t¤©", ""), a.Name, Decrypt("(1qq\u0006OFZ+'p", ""), $"{context.Name}", Decrypt("\u000F\u0008%sE'.\"-\t\u0008\0O\\", "ç\\Ì\u0010\u0086}üÃ×\u008FL®$"), $"{e}")), 743);
            return "";
        }
    }

    private void IndexAttachmentsForSource(BrainContext context, IAttachmentSource acSource, IEnumerable<Guid> parentIdFilter, ref int indexedCount, ref int eventCount, bool uploadIfNeeded, Action attIncrAction)
    {
        TNoteType noteType = context.Brain.NoteType;
        // Any source that is not an ExternalSource is treated as an attribute and is cast to
        // AttributeDefinition at the end, so any other type would throw there. The attachment type
        // comes from the external source, or 0 for attributes.
        Attachment.ParentKind parentType = ((acSource is ExternalSource) ? Attachment.ParentKind.ExternalSource : Attachment.ParentKind.Attribute);
        int aCType = (acSource as ExternalSource)?.ACType ?? 0;
        if (_ccSaveType != CCEntryType.Disabled)
        {
            QueryCCCachedAttachments cachedAtts = context.QueryCCCachedItemAttachmentsByParent(acSource.Id, parentType);
            if (cachedAtts.HasRows())
            {
                foreach (Attachment att in cachedAtts.Data.Attachments)
                {
                    // This is the same cached-only rule that GetAttachmentContent applies. Under
                    // IndexCachedFiles, uncached rows are skipped and are not counted.
                    if (_ccSaveType != CCEntryType.IndexCachedFiles || att.IsCached)
                    {
                        if (uploadIfNeeded)
                        {
                            UploadIfNeeded(att.Id);
                        }
                        AddAttachment(att, context, acSource.AttachmentListId, aCType, _blobService);
                        // The counters are ref parameters, so totals build up across calls for
                        // several sources. attIncrAction fires once for each indexed item.
                        indexedCount = indexedCount + 1;
                        attIncrAction?.Invoke();
                    }
                }
            }
        }
        if (_isCrawling)
        {
            QueryAttachmentsFileBased postAtts = context.QueryAttachmentsFileBasedByParent(acSource.Id);
            if (postAtts.HasRows())
            {
                foreach (CalendarEvent a in postAtts.CalendarEvents)
                {
                    if (uploadIfNeeded)
                    {
                        UploadIfNeeded(a.Id);
                    }
                    AddEvent(a, noteType, acSource.AttachmentListId, aCType);
                    eventCount = eventCount + 1;
                    attIncrAction?.Invoke();
                }
            }
        }
        if (uploadIfNeeded)
        {
            // The source itself is uploaded after its children, and before the notes or attribute
            // attachments are built from it.
            UploadIfNeeded(acSource.Id);
        }
        if (parentType == Attachment.ParentKind.ExternalSource)
        {
            BuildAttachmentForNotes((ExternalSource)acSource, noteType, parentIdFilter);
        }
        else
        {
            BuildAttachmentForAttribute((AttributeDefinition)acSource, noteType);
        }
    }

    private void ReIndexAllAttachments()
    {
    }

    public async Task<bool> IsReady()
    {
        return _isSearchInitialized;
    }

    private void Once()
    {
        _isSearchInitialized = true;
        Stopwatch sw = Stopwatch.StartNew();
        // The same ScoreDoc variables go by ref to both queries, so any position the first call
        // stores carries into the second.
        ScoreDoc lastScoreNote = null;
        ScoreDoc lastScoreAttachment = null;
        ScoreDoc lastScoreEvent = null;
        PrepareQueryNotes(Decrypt("â¥¼´µ\u008DÈ", ""), 100, ref lastScoreNote, ref lastScoreAttachment, ref lastScoreEvent, Guid.Parse(Decrypt("Q]C\u0018µ¾ò¤³ÄÉ\u0086\u008Aìü\u00ADî¹É\u008A\u0097Ï3%>\"$GMW[q~+dn", "g\u0093mý\u0083cë")), null, null, null, true, false, null, null);
        PrepareQueryNotes(Decrypt("¦éàøÉÉ\u008C", ""), 100, ref lastScoreNote, ref lastScoreAttachment, ref lastScoreEvent, null, null, null, null, true, false, null, null);
        // Elapsed milliseconds are formatted with N0, so 12345 becomes "12,345" under a culture
        // that uses commas.
        _logger.Info(LogMessage.Format(Decrypt("i$>>/\u0011H\u001C\u0013\u001Cöèú¹ÃÈÃÅÐ¦¾´¼ÿ\u008F\u0083Ô", "") + $"{sw.ElapsedMilliseconds:N0}" + Decrypt("\u000B_Jn", "")), 876);
        _isSearchInitialized = false;
    }
}
