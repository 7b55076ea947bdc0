using WelreLio.Core.Model;

namespace WelreLio.Core.Notes
{
    /// <summary>
    /// Names of the files that hold a thought's note and icon among its attachments.
    /// Written from the callers (Attachment.IsNoteAttachment / IsThoughtIcon): the names are
    /// plain readable names, declared nowhere else in readable form.
    /// </summary>
    public static class NoteFileNames
    {
        public const string ThoughtIconFileName = "icon.png";

        public static string GetFileName(NoteFormat format)
        {
            switch (format)
            {
                case NoteFormat.MarkdownText:
                    return "notes.md";
                case NoteFormat.PlainText:
                    return "notes.txt";
                default:
                    return "notes.html";
            }
        }
    }
}
