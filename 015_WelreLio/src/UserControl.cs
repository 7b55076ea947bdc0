/*
 * A vertical panel that plays one video, from a web URL or a local file, and records that source
 * as its displayed thought id. A static list tracks every live instance so FindControls can locate
 * and unload the panels showing a given id. When a requested file is missing, a text label
 * replaces the video area. Each media player state change recolours the background according to
 * whether a video is available.
 */
using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core.Logging;
using WelreLio.UI;

namespace WelreLio;

public class UserControl : VBox
{
    /// <summary>
    /// Holds the URL or file path passed to the last successful load, and is null after Unload.
    /// </summary>
    private string? _displayedThoughtId;
    private readonly VideoBox _videoBox;
    private readonly Label _debugLabel;
    private static readonly ILogger _logger = CoreApp.Logger(D("Pcw[RFG[\u0012\u0007/\"3+\t\u001DZ6çíùöÎÉÍÊß³\u0080\u00A0¥©", "b4vö¿\u0007C7H"));
    /// <summary>
    /// Each constructor adds the instance here and Dispose removes it.
    /// </summary>
    private static readonly List<UserControl> _allControls = new();

    public IMediaPlayer MediaPlayer => _videoBox.MediaPlayer;

    public string? DisplayedThoughtId => _displayedThoughtId;

    /// <summary>
    /// Each match is unloaded before being returned, so its id is cleared and a repeat call with
    /// the same id finds nothing.
    /// </summary>
    internal static List<UserControl> FindControls(string pThoughtId)
    {
        var result = new List<UserControl>();
        foreach (var control in _allControls)
        {
            if (control._displayedThoughtId == pThoughtId)
            {
                control.Unload();
                result.Add(control);
            }
        }

        return result;
    }

    public UserControl()
    {
        _allControls.Add(this);
        Widget widget = VideoBoxFactory.Instance.CreateVideoBox(out IMediaPlayer mediaPlayer);
        mediaPlayer.StateChanged += OnMediaPlayerStateChanged;
        _videoBox = new VideoBox(widget, mediaPlayer);
        _debugLabel = new Label
        {
            Margin = 5
        };
        PackStart(_debugLabel);
        PackStart(_videoBox, true, true);
        ShowDebugLabel = false;
        BackgroundColor = ColorTheme.Current.ThoughtBackground;
        Spacing = 0;
    }

    protected override void Dispose(bool pIsDisposing)
    {
        Unload();
        base.Dispose(pIsDisposing);
        _allControls.Remove(this);
    }

    public void SetWebVideoUrl(string url)
    {
        Unload();
        MediaPlayer.LoadVideo(url);
        _displayedThoughtId = url;
        ShowDebugLabel = false;
    }

    public void DisplayCachedThought(string pFile)
    {
        Unload();
        if (File.Exists(pFile))
        {
            MediaPlayer.LoadVideo(pFile);
            _displayedThoughtId = pFile;
            ShowDebugLabel = false;
            return;
        }

        ShowDebugLabel = true;
        _debugLabel.Text = PageDecoder.D(D("", "ùîªOGa¯°"), 0, false);
        _logger.Log(LogMessage.Format(D("", "") + pFile), 68);
    }

    /// <summary>
    /// The setter keeps exactly one of the label and the video box visible.
    /// </summary>
    private bool ShowDebugLabel
    {
        get => _debugLabel.Visible;
        set
        {
            _debugLabel.Visible = value;
            _videoBox.Visible = !value;
        }
    }

    private static string D(string s, string key)
    {
        // The mask base is the sum of the first four key characters, so the key needs at least
        // four; with k = 100, index 2 is XORed with (100 + 14) % 255 = 114.
        char k = (char) (key[0] + key[1] + key[2] + key[3]);
        char[] arr = s.ToCharArray();
        for (int i = 0; i < arr.Length; i++)
        {
            // XOR is its own inverse, so applying D again with the same key restores the input.
            arr[i] = (char) (arr[i] ^ (k + i*7) % 255);
        }
        return new string(arr);
    }

    private void OnMediaPlayerStateChanged(object _, EventArgs __)
    {
        BackgroundColor = MediaPlayer.IsVideoAvailable ? ColorTheme.Current.ThoughtBackground : ColorTheme.Current.ThoughtInvisibleBackground;
    }

    public void Unload()
    {
        // Clearing the id means FindControls no longer matches this control.
        MediaPlayer.UnloadVideo();
        _displayedThoughtId = null;
    }
}
