/*
 * Shows a media player widget or a message label inside a vertical box, and only one of them is
 * visible at a time. Every constructed view joins a static list and leaves it on Dispose, so the
 * static Unload can unload all views holding a given path. LoadFile checks that the file exists;
 * if it does not, it shows a message and logs the path. Player state change events switch the
 * background colour.
 */
namespace WelreLio.___xxxxx___x____x_______;

using System;
using System.Collections.Generic;
using System.IO;
using WelreLio;
using WelreLio.__xxxxxx_x_x___x_xx___x;
using WelreLio.__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x;
using Xwt;

public
    class VideoMasterView : VBox
{
    static readonly ILogger Log =
        __xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._x_x_xxxx_x__xxxxx____x_.GetLogger(
            DecodeString("GrDj]WT*e\u0016<\u0013\u000C\u001A\u001A\u000C\u00ADÇôüöÇýØÚ»¬¢\u009F±\u0096\u0098",
                "àýó@\u009FÆQ"));
    string currentPath;
    _x___xx_x__x_xx_xxx__x_x playerView;
    Label messageLabel;
    /// <summary>
    /// Shared by all views: the constructor adds to it and Dispose removes from it after unloading.
    /// </summary>
    static List<VideoMasterView> Instances = new();
    public IMediaPlayer Player => playerView._x__xxxx_x___x_____x__x;

    public string CurrentPath => currentPath;

    /// <summary>
    /// Compares each view's currentPath with plain string equality, unloads every match and returns
    /// the matches. A null path matches views that have nothing loaded.
    /// </summary>
    internal static List<VideoMasterView>
        Unload(string path)
    {
        List<VideoMasterView> results = new();
        foreach (var vm in Instances)
        {
            if (vm.currentPath == path)
            {
                vm.Unload();
                results.Add(vm);
            }
        }

        return results;
    }

    public VideoMasterView()
    {
        // The view registers before the player exists, so a static Unload running during
        // construction could reach a view whose Player is not set yet.
        Instances.Add(this);
        var playerWidget =
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xxxxxx______x_x_____x_(out IMediaPlayer mediaPlayer);
        var player = mediaPlayer;
        player.__x_____x_x_x_xxxxxx___ += OnPlayerStateChanged;
        playerView = new _x___xx_x__x_xx_xxx__x_x(playerWidget, mediaPlayer);
        messageLabel = new __xx___xxx__x___x__xx__x
        {
            Margin = 5
        };
        PackStart(messageLabel);
        PackStart(playerView, true, true);
        // Hiding the label here also makes the player visible through the IsMessageShown setter.
        IsMessageShown = false;
        BackgroundColor = __xx___xx__xx_xxxxx_x_._x__x__x__xxx__xx__x_;
        Spacing = 0;
    }

    protected override void Dispose(bool disposing)
    {
        Unload();
        base.Dispose(disposing);
        Instances.Remove(this);
    }

    public void LoadFile(string filePath)
    {
        // Unloading first clears currentPath, so a missing file leaves the view with no path.
        Unload();
        if (System.IO.File.Exists(filePath))
        {
            Player
                .___x_x_____x__xx_x_xxxx(filePath);
            currentPath = filePath;
            IsMessageShown = false;
        }
        else
        {
            IsMessageShown = true;
            messageLabel.Text =
                WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(
                    DecodeString("°\u008Evd`7mBJ\\]\0%$4;(\u0002\09çÏÿâðÁ",
                        ""), 0, false);
            Log.__x__xx_xx_xx__x__xxx__(__xxxxxx_x_x___x_xx___x._x_xxx_x___xxx_________x._xx__xxxx_____xx___x_x_x._xxxxxxx_xxxx___x_x_x__x(
                DecodeString("w$,&7}\u0002\u0002\u001E\u001C\u00A0êçæïÊÄÖ\u0098Þ²í", "40Ô\u00014f") +
                filePath));
        }
    }

    /// <summary>
    /// The setter keeps the label and the player view mutually exclusive in visibility.
    /// </summary>
    private bool IsMessageShown
    {
        get => messageLabel.Visible;
        set
        {
            messageLabel.Visible = value;
            playerView.Visible = !value;
        }
    }

    /// <summary>
    /// Unlike LoadFile, this passes the string to the player without checking that it exists on
    /// disk.
    /// </summary>
    public void LoadSource(string source)
    {
        Unload();
        Player
            .___x_x_____x__xx_x_xxxx(source);
        currentPath = source;
        IsMessageShown = false;
    }

    void OnPlayerStateChanged(object sender, EventArgs e)
    {
        BackgroundColor = Player._xxxx_xxxx_xx_x___xxxxx_
            ? __xx___xx__xx_xxxxx_x_
                ._x__x__x__xxx__xx__x_
            : __xx___xx__xx_xxxxx_x_
                .__x__xxxx__x_xxx___x___;
    }

    static string DecodeString(string encoded,
        string key)
    {
        // Adds the first four key characters, which wrap in 16 bits, so the key needs at least
        // four characters. Each character is then XORed with (sum + 7i) % 255. For example, with a
        // sum of 100, index 2 uses 114. Running it again with the same key restores the input.
        char time = (char)(key[0] +
                           key[1] +
                           key[2] +
                           key[3]);
        var chars = encoded.ToCharArray();
        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ ((time + i * 7) % 255));
        }

        return new(chars);
    }

    public void Unload()
    {
        Player._x__x_x_x_xxxx_xxxx___x();
        currentPath = null;
    }
}
