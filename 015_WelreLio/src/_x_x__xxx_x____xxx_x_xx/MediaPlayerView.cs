/*
 * Hosts a media player widget alongside an error label and loads a file path or URL into that
 * player. Each constructed view joins a static list and leaves it on dispose, which lets
 * StopAllWithSource reach every live view. Each load stops playback first. Stop clears the
 * recorded source, so CurrentSource stays null until a load succeeds.
 */
using System;

using System.Collections.Generic;

using System.IO;



using Xwt;
using WelreLio.Design;



namespace WelreLio._x_x__xxx_x____xxx_x_xx

 {
 #pragma warning disable CS1591



 public class MediaPlayerView:VBox

 {

 // Using controls

 private string _currentSource;

 private __x__xxx_xxxxx_x_x_xx _videoView;

 private Label _errorLabel;

 private string _title;

 public IMediaPlayer Player=>

 this._videoView.__xx_xx___x___x___xxx__x;

 public string CurrentSource=>

 _currentSource;

 /// <summary>
 /// Matches with string equality and returns the views it stopped. A null source also matches, so
 /// it stops every view that has nothing loaded.
 /// </summary>
 internal static List<MediaPlayerView>

 StopAllWithSource(string

 source)

{

List<MediaPlayerView>

stoppedViews=

new List<MediaPlayerView>();

foreach (MediaPlayerView

view in Instances)

{

if (view._currentSource ==

source

    )

{

view.

Stop();

stoppedViews.

    Add(view);

}

}

return stoppedViews;

}



public MediaPlayerView()

{

Instances.Add(this);

IMediaPlayer player;

var playerWidget=_xxx_x__x__x__xxxx__xx__.__xxxx__x_x_x_xx___x_x_.

___x___x_x_x___xxx__x_(

out player);

// Each raised event reaches OnPlayerStateChanged, which repaints the background.
player._xxxx____xx_xxxx_____x_x+=OnPlayerStateChanged;

_videoView=new __x__xxx_xxxxx_x_x_xx(playerWidget,

player);

_errorLabel=new

Label(){Margin=5};

PackStart(_errorLabel);

PackStart(

_videoView,

true,

true

);

ShowError=false;

BackgroundColor=__xxx___x__xx__xx__x_.

_x___x_xxxxxxxx_x_xx_xxx;

Spacing=0;

}

protected override void Dispose(

bool disposing)

{

this.

    Stop();



base.Dispose(disposing);

// Removing the view here keeps StopAllWithSource from reaching it after disposal.
Instances.Remove(this);

}

public void LoadFile(

string filePath)

{

this.

Stop();

// For a missing file, _currentSource stays null because Stop just cleared it.
if (File.Exists(filePath))

{

Player.

_x_xx__xx__xx__xx__x_xxx(filePath);

_currentSource=

filePath;

ShowError=false;

}

else

{

ShowError=true;

_errorLabel.Text=WelreLio.___xx_xxx_________xx_x__.

    _x_x_xx___xxx_x_x_x___.

GetText(

DecodeString(

"\u001A\u0014\u001F\u001B\t¬Äõó÷ÄïÜÏ\u00AD¬\u0081¹©¦\u008E´\u0096tfk",

"³,Û£«%\u00081ñ"),

0,

false);

Logger.

_xxxxx_xx__x_xx_xx__xxx_(

WelreLio.

_xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.

_xxx_x_xx____x_xxx_xx___.

___xxx_x_____x____x_xxx_(DecodeString(

"gT\\V'm22\u000E\u000CP\u001A\u0017öÿúôÆ\u0088ÎÂ\u009D",

"·O½e4ï\u0015÷²")

+filePath)

);

}

}

private bool ShowError

{

get=>_errorLabel.Visible;

set

{

// Only one of the label and the video view is visible at a time, and the getter reads only the
// label.
_errorLabel.Visible=value;

_videoView.Visible=!value;

}

}



public void LoadUrl(

string url)

{

this.

Stop();

// Unlike LoadFile, this passes the URL on without checking that it exists.
Player.

_x_xx__xx__xx__xx__x_xxx(url);

_currentSource=url;

ShowError=false;

}



public void Stop()

{

Player.

___x__x_xx____xxxx();

_currentSource=null;

}

/// <summary>
/// The key needs at least four chars. Their sum, truncated to a char, is the seed, and each char is
/// XORed with (seed + 7*index) % 255. For example, seed 100 at index 2 gives 114.
/// </summary>
static string DecodeString(string

encoded,string

key)=>new

string(((Func<char[]>)(()=>{char seed=

    (char)(key[0]+

key[1]+

key[2]+

key[3]);

char[]

chars=encoded.ToCharArray(

);

for (int index = 0; index <

    chars.Length; index

    ++)

{

chars[index]=(char)

    (chars[index]^(

(int)seed+index*

    7)%255);}

return chars;

})).Invoke());

static readonly WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_.ILogger

Logger =WelreLio._xxx__xxx__xx__x__x_xxxx.__xxxxx_xxx______x_x__x_._x____xxxx_xxxx__x___.

GetLogger(DecodeString(

"",

"\u0013±57\u0080GlÈ"

));

static List<MediaPlayerView>

Instances =new List<MediaPlayerView>

(

);



private void OnPlayerStateChanged(object sender,EventArgs e)

{

// The true branch restores the colour set in the constructor.
BackgroundColor=Player._x_xxxx_x_x_xx____x___?

__xxx___x__xx__xx__x_.___x___x_xxxxxxxx_x_xx_xxx:

__xxx___x__xx__xx__x_.__xx_xxxx__xxxx__x__xx_;

}

}



#pragma warning restore CS1591

}
