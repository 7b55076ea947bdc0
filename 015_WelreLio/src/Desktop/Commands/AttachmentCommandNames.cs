// Join: AttachmentCommand, the base of the attachment commands of Desktop/Commands (LearnAboutBrainBoxCommand.cs), of
// GUI/Actions, Models/Bricks, Redesign/Commands and of the LinkTo*/AddMarkdownFile commands of the scrambled folder
// ___xx__x___x__xxx__xxx/_xx__xxxx__x_x__x_x____x, is AttachmentCommandBase under another name: the readable
// Desktop/Commands/AttachmentCommand.cs (not built) holds the same members as Desktop/Commands/AttachmentCommandBase.cs
// (its current attachment source, the source check, the attachment's target), and the scrambled folder's own
// AttachmentCommand.cs is listed as a copy of the built AttachmentCommandBase.2.cs (Logger, NormalizeUrl). The class's
// fullest part (AttachmentCommandBase.cs, not built yet) derives it from CommandBase, the desktop's command base.
global using AttachmentCommand = WelreLio.Desktop.Commands.AttachmentCommandBase;

namespace WelreLio.Desktop.Commands
{
    public abstract partial class AttachmentCommandBase : CommandBase
    {
    }
}
