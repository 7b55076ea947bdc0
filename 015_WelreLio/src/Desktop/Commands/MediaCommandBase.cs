/*
 * Base for media commands: each resolves the media panel and its player from the main window,
 * enables only when media is loaded, and passes Execute to the subclass.
 */
namespace WelreLio.Desktop.Commands
{
    public abstract class MediaCommandBase : CommandBase
    {
        protected abstract void ExecuteMediaCommand(CommandContext context);

        protected IMediaPlayer Player
        {
            get
            {
                // Re-resolved on every access; the null-conditional chain yields null if any
                // window, area, viewer or panel is absent.
                return AppState.MainWindow?.ContentArea?.AttachmentViewer?.MediaPanel?.Player;
            }
        }

        protected MediaPanelView MediaPanel
        {
            get
            {
                return AppState.MainWindow?.ContentArea?.AttachmentViewer?.MediaPanel;
            }
        }

        /// <summary>
        /// Loaded media means the panel exists and its MediaPath is neither null nor empty.
        /// </summary>
        public override bool CanExecute(CommandContext context)
        {
            if ((MediaPanel != null) && !string.IsNullOrEmpty(MediaPanel.MediaPath))
            {
                return true;
            }
            return false;
        }

        protected override void Execute(CommandContext context)
        {
            ExecuteMediaCommand(context);
        }
    }
}
