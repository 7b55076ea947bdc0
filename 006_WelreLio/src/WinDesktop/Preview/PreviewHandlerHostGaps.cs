// Gap (join): the file preview contract of the UI (015 Design/WidgetHelper.cs IInteractiveFilePreview: TryOpen, OpenInTextEditor)
// on the Windows preview host (PreviewHandlerHost.cs), which the Windows native desktop utilities hand out as the file preview
// (013 NativeDesktopUtilities.cs). TryOpen is the host's LoadPreviewAsync under the contract's name (the same call: a file path
// in, whether a preview handler shows it out). OpenInTextEditor stands in no version of the host or of the macOS previews: written
// from its name, it opens the file last given to the preview in the system's text editor (Notepad: a value chosen here).
// The host's own decoder is called with an empty key by its logger's static set-up, so it returns such a literal as given.
using System.Diagnostics;
using System.Threading.Tasks;

namespace WelreLio.WinDesktop.Preview
{
    public partial class PreviewHandlerHost
    {
        private string _openedFile;

        public Task<bool> TryOpen(string fileName)
        {
            this._openedFile = fileName;
            return this.LoadPreviewAsync(fileName);
        }

        public void OpenInTextEditor()
        {
            Process.Start("notepad.exe", "\"" + this._openedFile + "\"");
        }
    }
}
