// Gaps of the media commands (Commands/MediaCommandBase.cs and Media.PlayPause / Back10Seconds / Forward10Seconds), declared
// nowhere: the main window's content area (AppState.MainWindow.ContentArea; AppMainWindow does not hold it), its attachment
// viewer, and the media panel that viewer shows (MediaPanelView: its player and the path of the media loaded). The area is kept
// per main window; the viewer and its media panel are set by whoever shows an attachment, and are none until then.
// IMediaPlayer.SkipSeconds / TogglePlayPause: the player contract the UI declares (Design/WidgetHelper.cs) holds them under
// other forms (Playing, Play, Pause, CurrentTime, GoToPosition); the other versions of the player (013 MediaPlayerControl,
// 004 MediaPlayerView) skip by moving the position (in seconds) by the seconds given, within the media, and toggle play and pause.
// ServiceLocator.Get<T>() (Media.Open, UpdateManager, Program ...): the look-up in the program's service container, App.Services,
// which the start fills. ExternalMediaViewer (Media.Open): opens the media file of the panel in the system's player, as the main
// window opens files (AppMainWindow.GetLauncherTypeForFile).
using System.Runtime.CompilerServices;
using WelreLio.Design;

namespace WelreLio.Desktop
{
    public static class MainWindowContent
    {
        static readonly ConditionalWeakTable<AppMainWindow, MainContentArea> areas = new ConditionalWeakTable<AppMainWindow, MainContentArea>();

        extension(AppMainWindow window)
        {
            /// <summary>The content area of the main window: the brain, and the attachment viewer beside it.</summary>
            public MainContentArea ContentArea => areas.GetValue(window, _ => new MainContentArea());
        }
    }

    public class MainContentArea
    {
        /// <summary>The attachment viewer of the area; none while no attachment is shown.</summary>
        public AttachmentViewerArea AttachmentViewer { get; set; }
    }

    public class AttachmentViewerArea
    {
        /// <summary>The media panel; none while the attachment shown is not a media file.</summary>
        public MediaPanelView MediaPanel { get; set; }
    }

    public class MediaPanelView : Xwt.VBox
    {
        public IMediaPlayer Player { get; set; }

        public string MediaPath { get; set; }
    }

    public static class MediaPlayerCommands
    {
        public static void SkipSeconds(this IMediaPlayer player, double seconds) =>
            player.GoToPosition(System.Math.Max(0, System.Math.Min(player.TotalDuration.TotalSeconds, player.CurrentTime.TotalSeconds + seconds)));

        public static void TogglePlayPause(this IMediaPlayer player)
        {
            if (player.Playing)
                player.Pause();
            else
                player.Play();
        }
    }

    public static class ServiceLocator
    {
        public static T Get<T>() where T : class => App.Services.Resolve<T>();
    }

    public class ExternalMediaViewer
    {
        public void Open(CommandContext context)
        {
            string path = App.MainWindow.ContentArea.AttachmentViewer?.MediaPanel?.MediaPath;
            if (!string.IsNullOrEmpty(path))
                App.MainWindow.GetLauncherTypeForFile(path);
        }
    }
}
