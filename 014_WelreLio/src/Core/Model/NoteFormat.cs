/*
 * Names note text formats. Undefined is 0, so an unset value is explicitly undefined, and 1 to 4
 * are the concrete formats.
 */
using WelreLio.Attributes;

namespace WelreLio.Core.Model
{
    public enum NoteFormat
    {
        [UmbraPreserve] Undefined = 0,
        [UmbraPreserve] RichNoteWithNoParagraphGaps = 1,
        [UmbraPreserve] RichNoteWithParagraphGaps = 2,
        [UmbraPreserve] PlainText = 3,
        [UmbraPreserve] MarkdownText = 4
    }
}
