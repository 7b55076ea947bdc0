/*
 * Note formats numbered 1 to 4 with Undefined at zero; the two rich-note variants take 1 and 2.
 */
using WelreLio.Umbra;

namespace WelreLio.Core.Enums
{
    public enum NoteFormat
    {
        [UmbraPreserve]
        Undefined = 0,
        [UmbraPreserve]
        RichNoteWithNoParagraphGaps = 1,
        [UmbraPreserve]
        RichNoteWithParagraphGaps = 2,
        [UmbraPreserve]
        PlainText = 3,
        [UmbraPreserve]
        MarkdownText = 4,
    }
}
