/*
 * Media commands drive the player of the media viewer in the main window's attachment pane. That
 * viewer is looked up anew on each access. The base class enables a command only while a viewer
 * exists with a non-empty media path. Execute hands off to each subclass's ExecuteMediaCommand.
 * Subclasses toggle playback, skip ten seconds back or forward, or pause and then run the
 * open-attachment command.
 */
namespace WelreLio.Desktop.Commands
{
    using WelreLio.Model;
    using WelreLio.Model.Attachments;
    using Xwt;

    public abstract class MediaCommand : AppCommand
    {
        protected abstract void ExecuteMediaCommand(CommandContext context);

        protected IMediaPlayer Player
        {
            get
            {
                // Any missing window, view, pane or viewer makes this null instead of throwing.
                return Workspace.MainWindow?.BrainView?.AttachmentPane?.MediaViewer?.Player;
            }
        }

        protected MediaViewer Viewer
        {
            get
            {
                return Workspace.MainWindow?.BrainView?.AttachmentPane?.MediaViewer;
            }
        }

        public override bool CanExecute(CommandContext context)
        {
            // An empty or null MediaPath disables every media command even when a viewer is
            // present.
            return Viewer != null && !string.IsNullOrEmpty(Viewer.MediaPath);
        }

        protected override void Execute(CommandContext context)
        {
            ExecuteMediaCommand(context);
        }
    }

    [CommandId("Media.PlayPause")]
    public class PlayPauseCommand : MediaCommand
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.TogglePlayPause();
        }
    }

    [CommandId("Media.Back10Seconds")]
    public class Back10SecondsCommand : MediaCommand
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.SkipSeconds(-10);
        }
    }

    [CommandId("Media.Forward10Seconds")]
    public class Forward10SecondsCommand : MediaCommand
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            Player.SkipSeconds(10);
        }
    }

    [CommandId("Media.Open")]
    public class OpenMediaCommand : MediaCommand
    {
        protected override void ExecuteMediaCommand(CommandContext context)
        {
            // Playback stops first, then the registered OpenAttachmentCommand instance is run with
            // the same context.
            Player.Pause();
            CommandRegistry.Get<OpenAttachmentCommand>()
                .Run(context);
        }
    }
}
