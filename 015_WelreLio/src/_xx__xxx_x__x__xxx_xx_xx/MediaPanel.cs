using Xwt;
using System;
using System.IO;
using System.Collections.Generic;

using WelreLio._xx__xxxx_____xxxxxxx._xx_xxx_x_xxx__;
using WelreLio._xx__xxx_x_x__xx_x_x_____._x__x_x__xx____x_xx_x___;
using WelreLio._xx__xxxxxxxx__x_xx_x__xx__.__x_xxx_x_xx_x__x__xxx__;
using WelreLio.Design;
namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
	public class MediaPanel : VBox
	{
		string currentPath;
		_x_xxx___x_xx_x_x_xxx_x playerView;
		Label messageLabel;
        internal static List<MediaPanel> _x_xx__xxxxxxx_xxx_xxx(string path)
        {
            List<MediaPanel> closed = new List<MediaPanel>();

            foreach (MediaPanel instance in Instances)
            {
                if (instance.currentPath == path)
                {
                    instance._x_xx__xxxxxxx_xxx_xxx();
                    closed.Add(instance);
                }
            }

            return closed;
        }

        public MediaPanel()
        {
            Instances.Add(this);

            Widget playerWidget;
            IMediaPlayer player;
            playerWidget = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_._xx__xx__x_x_____xxx__(out player);

            player._x_xx_x__xxx_xx___xx_ += OnPlayerStateChanged;

            playerView = new _x_xxx___x_xx_x_x_xxx_x(playerWidget, player);
            messageLabel = new Label { Margin = 5 };
            PackStart(messageLabel);
            PackStart(playerView, true, true);

            ShowsMessage = false;
            BackgroundColor = _x__x_xx__xxx_x_xx___.___xx_x__x__x_xxx__x__;
            Spacing = 0;
        }

        public IMediaPlayer ______xxx____x_xx__xxx
        {
            get { return playerView.__x__x_xxx___x_xxxx; }
        }

        public string _xxx_x___xx_x_x____x_
        {
            get { return currentPath; }
        }

        static string DecodeString(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        public void __x_xx_x__xx_xxxx_x____x(string filePath)
        {
            _x_xx__xxxxxxx_xxx_xxx();

            if (File.Exists(filePath))
            {
                ______xxx____x_xx__xxx.___x_x_xxxx__x___x_xxx__(filePath);

                currentPath = filePath;
                ShowsMessage = false;
                return;
            }

            ShowsMessage = true;
            messageLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(
                DecodeString("ÔêíÉß\u009Aö§\u00AD¹¶\u009D\u008A\u0099\u009F\u009ELfdU{cCFT%", "Ï\u009E%ý"),
                    0, false);

            Log.____x____x__xx___xx_x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(
                DecodeString("gT\\V'm22\u000E\u000CP\u001A\u0017öÿúôÆ\u0088ÎÂ\u009D", @"TCXS\'m&6=-(#$(>(*/$$$5(") +
                filePath,
               System.Array.Empty<object>()), 78);
        }
        protected override void Dispose(bool disposing)
        {
            _x_xx__xxxxxxx_xxx_xxx();
            base.Dispose(disposing);

            Instances.Remove(this);
        }

        bool ShowsMessage
        {
            get { return messageLabel.Visible; }

            set
            {
                messageLabel.Visible = value;
                playerView.Visible = !value;
            }
        }

        public void _xxxxx_x_x_x_____x__xx_x(string source)
        {
            _x_xx__xxxxxxx_xxx_xxx();

            ______xxx____x_xx__xxx.___x_x_xxxx__x___x_xxx__(source);

            currentPath = source;
            ShowsMessage = false;
        }

        public void _x_xx__xxxxxxx_xxx_xxx()
        {
            ______xxx____x_xx__xxx._xx_x__x__xxxxx__x_x_x__();

            currentPath = null;
        }
        static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(

            DecodeString("\u0081´\u0086¨\u0083\u0099ii QyPAEWOh\01?\u000B\u0008 \u001B\u001FüéáÒÎÛÛ", "v&µ\u0083õ\u001B½i="));

        static List<MediaPanel> Instances = new List<MediaPanel>();

        void OnPlayerStateChanged(object sender, EventArgs e)
        {
            BackgroundColor = ______xxx____x_xx__xxx.__x__xx_x_x___x__xx ? _x__x_xx__xxx_x_xx___.___xx_x__x__x_xxx__x__ : _x__x_xx__xxx_x_xx___.__xxxx_x____x_x_______;
        }
	}
    
}
