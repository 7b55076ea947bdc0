// Gap: what [Edit.PasteAlternate] (Commands/PasteAlternateCommand.2.cs) reads and drives, declared nowhere: the document
// in front and whether the clipboard holds another form of content for it (AppCommand.ActiveDocument.HasAlternateContent),
// whether the brain may be changed (AppCommand.IsEditable, the IsBrainEditable the other paste commands ask) and the open
// brain session's read-only flag (AppCommand.Session.IsReadOnly), the text editor that has the keyboard
// (AppCommand.FocusedTextEditor: HasFocus, PasteAlternate), the map's clipboard side that pastes otherwise
// (DesktopApp.ThoughtClipboard.PasteAlternate) and the system the description is written for (DesktopApp.Platform.IsMac,
// answered as the built WelreLio.Common.PlatformInfo does). The document, the session, the editor and the map's clipboard
// hand themselves in while they are in front; while none is, the command stays hidden.
namespace WelreLio.Desktop.Commands
{
    public abstract partial class AppCommand
    {
        /// <summary>The document in front (notes or map); null while none is open.</summary>
        public static IPasteDocument ActiveDocument { get; set; }

        public static bool IsEditable => IsBrainEditable;

        /// <summary>The session of the brain in front; null while none is open.</summary>
        public static IBrainSessionState Session { get; set; }

        /// <summary>The text editor that has the keyboard; null while none has.</summary>
        public static TextEditorView FocusedTextEditor { get; set; }
    }

    public interface IPasteDocument
    {
        /// <summary>The clipboard holds another form of content (plain text beside rich text ...) this document can take.</summary>
        bool HasAlternateContent { get; }
    }

    public interface IBrainSessionState
    {
        bool IsReadOnly { get; }
    }

    /// <summary>A text editor of the desktop (a thought's name or its notes) as the paste commands drive it.</summary>
    public abstract class TextEditorView
    {
        public abstract bool HasFocus { get; }

        /// <summary>Pastes the other form of the clipboard's content at the caret.</summary>
        public abstract void PasteAlternate();
    }

    public interface IThoughtClipboard
    {
        /// <summary>Pastes the other form of the clipboard's content into the map.</summary>
        void PasteAlternate();
    }
}

namespace WelreLio.Desktop
{
    public partial class DesktopApp
    {
        /// <summary>The map's clipboard side; handed in by the main window while a map is shown.</summary>
        public static WelreLio.Desktop.Commands.IThoughtClipboard ThoughtClipboard { get; set; }

        public static class Platform
        {
            public static bool IsMac => WelreLio.Common.PlatformInfo.IsMac;
        }
    }
}
