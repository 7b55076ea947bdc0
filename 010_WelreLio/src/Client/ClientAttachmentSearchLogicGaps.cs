// Gap: what the client's attachment search (ClientAttachmentSearchLogic.cs, the IAttachmentSearchLogic that the client
// registrations register) calls and no file declares under these names; each written from that caller:
// - ClientLogic.TryParseAttachmentPath without the access context, as ClientLogic.7.cs (not built) holds it beside the
//   form with the context: the same parse, the context not handed back (the built form of FileSystemEventProcessorGaps.cs);
// - the search's two kinds of hit on the core's SearchResult: a file attachment found by its file (the attachment inside
//   its source, named by the file: a nested result of the attachment's id, the file name and the source as owner), and a
//   thought's notes file (the thought itself, by its id);
// - the brain data connection's attachments of a type at a location (an external file is stored by its full path);
// - NoteType.Markdown, the caller's name for the Markdown note format (NoteFormat.MarkdownText).
using System;
using System.Collections.Generic;
using System.Linq;
using WelreLio.Core.Model;

namespace WelreLio.Client
{
    public partial class ClientLogic
    {
        public bool TryParseAttachmentPath(string filePath, out string accountKey, out string brainKey, out Guid sourceId, out string pathRelativeToSource)
        {
            return TryParseAttachmentPath(filePath, out accountKey, out brainKey, out sourceId, out pathRelativeToSource, out _);
        }
    }
}

namespace WelreLio.Core
{
    public static class AttachmentSearchResults
    {
        extension(SearchResult)
        {
            public static SearchResult FromAttachmentFile(Guid sourceId, string fileName, Guid attachmentId) => SearchResult.FromNested(attachmentId, fileName, sourceId);

            public static SearchResult FromNotesFile(Guid sourceId) => SearchResult.FromId(sourceId);
        }
    }
}

namespace WelreLio.Data.Sqlite
{
    public sealed partial class BrainDataContext
    {
        public List<Attachment> GetAttachments(AttachmentType type, string location)
        {
            return Set<Attachment>().Where(attachment => attachment.Type == type && attachment.Location == location).ToList();
        }
    }
}

namespace WelreLio.Core.Model
{
    public static class MarkdownNoteFormat
    {
        extension(NoteFormat)
        {
            public static NoteFormat Markdown => NoteFormat.MarkdownText;
        }
    }
}
