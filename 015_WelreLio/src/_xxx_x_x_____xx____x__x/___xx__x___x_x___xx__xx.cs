using System.Collections.Generic;
using System.IO;
using Xwt;
using Xwt.Drawing;
using WelreLio.Core.v14.Content;
using static WelreLio.Core.v14.Content.xx_x_x__x___x_x_xx_x.xx_xxx_x_x_;
using WelreLio.v14;
using CalsaVia;
using WelreLio.garvabex;
using WelreLio._xxx___x_;
using WelreLio._x__x____xx___x__x_xx_x_;

namespace WelreLio._xxx_x_x_____xx____x__x;

/// <summary>
/// A media player widget that hosts a platform player and shows a message when the file to play is missing
/// </summary>
public class ___xx__x___x_x___xx__xx : VBox
{
    private static readonly WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.ILogger Logger = WelreLio._x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx.___x__xx_x_____x__x_x.GetLogger(Unscramble("wCB>|iuO}{i|N{}|~ys~r\u007fukx~8':(%&)9,0-$-()9,0-'=+.$//)2\u0098kqÈ", "f\u0018[\u000f|\u001e\u001aÿ«Þðk¡Û\u0097òÆ¨ÿ,W\u0015X\u0012"));
    
    /// <summary>
    /// The container that holds the player widget
    /// </summary>
    private readonly __xx_xx_xx_____x____xxx _playerHost;
    
    /// <summary>
    /// The underlying media player that handles actual playback
    /// </summary>
    public IMediaPlayer _x________xx_x___xxxx__x => _playerHost._____xx_x_x_xx_xxx_xx___;
    
    /// <summary>
    /// Track the current file being played
    /// </summary>
    private string _currentFile = null;
    
    /// <summary>
    /// Get the currently loaded file path
    /// </summary>
    public string _xxx_x____xxxx______xxxx => _currentFile;
    
    /// <summary>
    /// Label shown when the file to play can't be found
    /// </summary>
    private readonly Label _messageLabel;
    
    /// <summary>
    /// Tracks individual player instances
    /// </summary>
    private static List<___xx__x___x_x___xx__xx> Instances = new();

    private static string Unscramble(string text, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = text.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
        {
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        }
        return new string(chars);
    }

    internal static List<___xx__x___x_x___xx__xx> _______xxx_x_xxxxx_xx__(string filePath)
    {
        var stopped = new List<___xx__x___x_x___xx__xx>();
        
        foreach (var instance in Instances)
        {
            if (instance._currentFile == filePath)
            {
                instance._______xxx_x_xxxxx_xx__();
                stopped.Add(instance);
            }
        }
        
        return stopped;
    }

    /// <summary>
    /// Create a new universal media player widget
    /// </summary>
    public ___xx__x___x_x___xx__xx()
    {
        Instances.Add(this);

        // Create the underlying player based on platform
        var playerWidget = __x_x_____xx___x___xx_xx.__xx__x___x_x_x_xxxx_x_.____x__xx__xx__xxxx_xx_(out var player);
        
        // Set up event handler for background color changes when playback state changes
        player._x__x_xxx___x__x_____xxx += (sender, e) => {
            BackgroundColor = _x________xx_x___xxxx__x.__x__x_x_xxxx_x__x__x_x_ ? 
                _x_xx____xxxxxxxx_xx__.____x_xxxx___xxxx_xxx___ : 
                _x_xx____xxxxxxxx_xx__.___xx__xx____xx__xxxxxx_;
        };
        
        // Set up player container and message label
        _playerHost = new __xx_xx_xx_____x____xxx(playerWidget, player);
        
        _messageLabel = new Label() 
        { 
            Margin = 5
        };
        
        PackStart(_messageLabel);
        PackStart(_playerHost, true, true);

        ShowMessage = false; // Start with player visible, not label
        base.BackgroundColor = _x_xx____xxxxxxxx_xx__.____x_xxxx___xxxx_xxx___;
        Spacing = 0;
    }

    /// <summary>
    /// Clean up when the widget is destroyed
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        _______xxx_x_xxxxx_xx__();
        base.Dispose(disposing);
        Instances.Remove(this);
    }

    /// <summary>
    /// Load a specific file, or show a message if it doesn't exist
    /// </summary>
    public void __x___x_xx___xx__xxx_xx(string filePath)
    {
        _______xxx_x_xxxxx_xx__();
        
        if (File.Exists(filePath))
        {
            _x________xx_x___xxxx__x._x_xx__xxxx__x__xxxx_xxx(filePath);
            
            _currentFile = filePath;
            ShowMessage = false;
        }
        else
        {
            ShowMessage = true;
            _messageLabel.Text = garvabex._xx__xxx_xx_______xx__xx._x_x_x_xx_xxxxx__x__x__x(Unscramble("=\rôâæµïÌÔÞß\u0086£¦¶\u0085¦\u0080\u0082¿`J|oOL", "\u00a1·¼Ä½º¬ºÀ½ÅËÃºÉÎÃ³Å¨ÉóÏÄÃÇÒ"), 0, false);
            Logger.__xxx__xx_x____xx__x_xx(_x__x____xx___x__x_xx_x_.__xxx__x____xxxx_x_x_xx._x_x_x_xxx_xxx__xx__x_xx._xx_x_xx_xxxxx_xxxxx___x(Unscramble("6çíùö¾ÃÅßßá¥¦¥®\u008D\u0085\u0095Ù`|/", "§½ÂÊÃË áÍÊÎÊ×ÛÍÍ×Ï¹ÌÿÚÔÌñØÚù") + filePath, new object[] {  }));
        }
    }

    /// <summary>
    /// Whether the message label is shown instead of the player
    /// </summary>
    private bool ShowMessage
    {
        get => _messageLabel.Visible;
        set
        {
            _messageLabel.Visible = value;
            _playerHost.Visible = !value;
        }
    }

    /// <summary>
    /// Load a specific file without checking that it exists
    /// </summary>
    public void __x_x__xx_x__x_x_xx_xx_(string filePath)
    {
        _______xxx_x_xxxxx_xx__();
        _x________xx_x___xxxx__x._x_xx__xxxx__x__xxxx_xxx(filePath);
        _currentFile = filePath;
        ShowMessage = false;
    }

    /// <summary>
    /// Stop playback and clear the current file
    /// </summary>
    public void _______xxx_x_xxxxx_xx__()
    {
        _x________xx_x___xxxx__x.__xx_xxxx__xxx_x____xx__();
        
        _currentFile = null;
    }
}
