using System;
using System.Reflection;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using WelreLio._x_x_xxx__xx_x__x_xx_x;
using Xwt;
using Xwt.Drawing;
using Color = Xwt.Drawing.Color;
using Key = Xwt.Key;
using WelreLio._xxxxx_xx____x__xx_x_x_;

namespace WelreLio.__xx____x__xx_xxxxx__x_x;

public class UpgradeDialog : ______x_xx___xx_x_xxxxx_
{
    private Image logoImage;

    private const int LogoSize = 180;
    private const int IconSize = 18;

    private static bool UseDarkStyle
    {
        get
        {
            return !string.IsNullOrEmpty(_x__x_xx___xxx___xx_x_.___xx__xxx_x_xx___xxx);
        }
    }

    public static Color _x_xx_x_____x_xx____x_x
    {
        get
        {
            if (!UseDarkStyle)
                return new Color(0.2, 0.2, 0.2);

            return new Color(0.8, 0.8, 0.8);
        }
    }

    public static Color __x_x__xxx_x_x_xxx_x
    {
        get
        {
            if (!UseDarkStyle)
                return new Color(1, 1, 1);

            return new Color(0, 0, 0);
        }
    }

    private bool canClose = true;

    public UpgradeDialog(string message,
        bool delayContinue)
    {
        Build(message, delayContinue);
    }

    public void __xxxx_x__x_x_x_xxxxx()
    {
        Dispose();
    }

    public override bool _xxxx____x_x_x_x__x_x_xx
    {
        get { return true; }
    }

    void DrawBackground(Context context, Rectangle dirtyRect,
        Rectangle bounds)
    {
        context.DrawImage(logoImage, 0, 0, logoImage.Width / 2,
            logoImage.Height / 2, 1);
    }

    private void Build(string message, bool delayContinue)
    {
        logoImage =
            __x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx._xxx_x_x_x__x_x_x_x__(
                _x__x_xx___xxx___xx_x_._x__xxx__xx_x__xx_xxxxx(
                    DecodeString("ùìüõûÜÅÙçÚíåôÈ~tpzlPHXrP_YTJB", "ÂÈ­ÃÀ")));
        Width = logoImage.Width / 2;
        Height = logoImage.Height / 2;
        Padding = 0;
        var canvas = new _x_x__xxx_x_xx___xxx_xx_(DrawBackground);
        Content = canvas;

        if (message == null)
            message =
                ___xxx_x_xxxx_x____x___x.GetText(
                    DecodeString("¡¸¹®Ìxß¨ö\u007F×àñ¦´¥\u008D\u0081³\u009Ft`l[vIzuG",
                        "¾\u0090«º°nÙ"), 0, false);
        var messageLabel = new __xx____x__x_x_xx___x_(message)
        {
            HorizontalPlacement = WidgetPlacement.Center,
            Wrap = WrapMode.Word,
            TextAlignment = Alignment.Center,
            Font = canvas.Font.WithScaledSize(UseDarkStyle ? 1.1 : 1.25),
            TextColor = _x_xx_x_____x_xx____x_x
        };
        canvas.AddChild(messageLabel,
            new Rectangle(15, 20, 380, 40));

        var buyButton = new _xx_____xxx_x___xxxx___x(
            ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString("ôË¥¢\u008B±µ\u0097\u0083\u009E\u0096.R~rnBNTvP1",
                    "i¨þ¡\u0088wÚ"), 0, false),
            _x_xx_x_____x_xx____x_x,
            __x_x__xxx_x_x_xxx_x);
        const double buttonWidth = 140;
        const double buttonHeight = 24;
        canvas.AddChild(buyButton,
            new Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
        buyButton.Clicked += (sender, e) =>
        {
            canClose = true;
            _x_xxx______xx__x___xxx_();
            __xxxx_x__x_x_x_xxxxx();
        };

        Button continueButton = new _xx_____xxx_x___xxxx___x(
            ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString("º®¿¸Âçñëò¦«³«¢·ÛÊÎ¡Ìà\u009E}kŲ¸¬¨×\u00ADÊ½°¦¥¡Â",
                    "=°\u009A6M¶Ëx\u0004L"), 0, false), _x_xx_x_____x_xx____x_x, __x_x__xxx_x_x_xxx_x);
        canvas.AddChild(continueButton,
            new Rectangle(205 + 10, 126, buttonWidth, buttonHeight));
        continueButton.Clicked += (sender, e) => { __xxxx_x__x_x_x_xxxxx(); };

        using (var resourceStream = Assembly
                   .GetAssembly(typeof(UpgradeDialog))
                   .GetManifestResourceStream(DecodeString("=\u0018\u0012<÷íúô\u008FìÊÅÖ°¤¢÷µ\u0097\u0089\u0087\u009D`nPlLKKAOm>),",
                       "É6~êÈ\u0010/|\u0088"))!)
        {
            using (var reader = new StreamReader(resourceStream))
            {
                var noticeText = reader.ReadToEnd();

                var noticeLabel = new __xx____x__x_x_xx___x_(noticeText)
                {
                    TextColor = _x_xx_x_____x_xx____x_x
                };
                canvas.AddChild(noticeLabel,
                    new Rectangle(35, 160, 340, 260));
            }
        }

        if (delayContinue)
        {
            continueButton.Sensitive = false;
            canClose = false;
            var secondsLeft = 5;
            continueButton.Label =
                ___xxx_x_xxxx_x____x___x.GetText(DecodeString("ËÞÖÐåµ×ÏÈæÙÞ«é­¯³ÝuÍÑÓûÕ\u009Fï¶ìî³¯´",
                    "ûºÎ²Çî¨¹"), 0, false) + DecodeString("#\"",
                    "\u001D¾ê¦üÄÅêÕÈæ¿ðÊበڤ×ÏÈç") + $"{secondsLeft}" +
                DecodeString("\u008C", "èæ©Ëüÿâî·ìêé²àÊâãæ³ýóùÅ");
            _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(1000, () =>
            {
                secondsLeft--;
                continueButton.Label =
                    ___xxx_x_xxxx_x____x___x.GetText(
                        DecodeString("<óíêÓùÍßÛÖ®é\u0083´¥\u0081\u008F½\u0099tb|",
                            "Qé\u0097§|Ð§D"), 0, false) +
                    (secondsLeft > 0
                        ? DecodeString("\u001Ck",
                              "··ëà\u0080Ê") + $"{secondsLeft}" +
                          DecodeString("\u001E", "®´ÉÊù°Àã")
                        : "");

                if (secondsLeft == 0)
                {
                    continueButton.Sensitive = true;
                    canClose = true;

                    return false;
                }

                return true;
            });
        }
    }

    protected override bool OnCloseRequested()
    {
        return canClose;
    }

    public static void _x_xxx______xx__x___xxx_()
    {
        var platform = ______x_xx___x__xxxxx_xx._____xx_xx___x_xx__x_x_x
            ? DecodeString("¦\u0091ncabo", "ýÍ¡ÐÍ")
            : DecodeString("\u0097cj_D", "²\u0014Ñb¥®\u00039(?\u0083÷ÅPr");
        var url = BaseUrl + DecodeString("¦ÓÈÛÇß¦÷", "ï±¸¿»Àç¡") +
                  Assembly.GetEntryAssembly().GetName().Version?.ToString() +
                  DecodeString("ºÌÙ\u008C", "^\u007FðÍ9\u001CLé©") + platform;

        if (__x__x____xx__x___x___xx.___x_xx__x_x________xx_x !=
            WelreLio._xx__x_x_x_x__x___x__xxx._x_xx_______x_xxx__x_x._xxxxx_xxx_x__xx___x__xx._xxxxx__x_xxxxxxx___x___ &&
            __x__x____xx__x___x___xx.___x_xx__x_x________xx_x != Guid.Empty)
        {
            var partner = __x__x____xx__x___x___xx._x_xx_xx_xx_xx____x__xx_._____xxxx_x_x_xxxx_x____
                .SingleOrDefault(candidate =>
                    candidate.___xxxxx__xx__xxxxxxx ==
                    __x__x____xx__x___x___xx.___x_xx__x_x________xx_x);

            if (partner != null)
                url = url +
                      DecodeString("\u000BQV# <j",
                          "´\u008C¤G\r") + partner.___x__x_x___x__x____x__x;
        }

        _xxx__xxxxxxx_x_______x_.___x___xxxxx__x_xxxx___x(url, true);
    }

    public static void _x____xx__x_xx_x_x_____x(Widget anchor, string message,
        int seconds, Action onElapsed)
    {
        activeCountdown?.Stop();
        activeCountdown = new CountdownPopup(anchor, message,
            seconds,
            onElapsed);
        activeCountdown.Start();
    }

    private static string DecodeString(string encoded, string key)
    {
        var seed = (char)(key[0] + key[1] + key[2] + key[3]);
        var chars = encoded.ToCharArray();
        for (var i = 0; i < chars.Length; i++)
            chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
        return new string(chars);
    }

    private static readonly string BaseUrl = DecodeString("Òµ¼¿¥çËÄ\u0085\u008Ev&{~xFYSP.i-:1L\u0019\u0005\u0017\rã¢",
        "²Ô¼°");

    private static CountdownPopup activeCountdown = null;

    class CountdownPopup
    {
        public bool isRunning;
        private ____xxxx________xxxx_xx_ popup;
        private int remainingSeconds;
        private System.Action onElapsed;
        private Label countdownLabel;

        public CountdownPopup(Widget anchor, string message,
            int seconds, Action elapsedAction)
        {
            remainingSeconds = seconds;
            onElapsed = elapsedAction;

            popup =
                new ____xxxx________xxxx_xx_(_x_x_xxxx__xx_______xx.__xx_xx_xx___xx___xxxx_._x_xx___x___xxx__x_x___x,
                    300, 80);

            var box = new VBox { HorizontalPlacement = WidgetPlacement.Center };
            var closeButton = new _xxx__xx__x_x____x__x__x(__x__x____xx__x___x___xx._x_xxx_x_x__x___x__xx
                ._xxx_x_x_x__x_x_x_x__(DecodeString("ÖáõÕìÄÅÝ\u0094\u0085\u00AD¼½©\u008B\u009BÜ°lihsn\n{@Vn7 2",
                    "\u000FUt©j³Ü\u008D±2\u0004G8")), ButtonStyle.Flat)
            {
                MarginTop = 5,
                ExpandHorizontal = false
            };
            closeButton._xxx_x_xxxxxxx__xxx_ += (sender, e) =>
            {
                __x__x____xx__x___x___xx.____xx_x__xx___xxx_x__x(null, false);
            };
            box.PackStart(closeButton);
            box.PackStart(
                new __xx____x__x_x_xx___x_(message) { HorizontalPlacement = WidgetPlacement.Center });
            countdownLabel = new __xx____x__x_x_xx___x_()
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            box.PackStart(countdownLabel);
            countdownLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(
                DecodeString("M`|EbJ\\H*%?v\r\u0003\u001B\u0011\töàþð×ËïÜÏ¯¼«¹ª\u008A",
                    "\u0090²Ìã\u008aü®\u0096"), new[] { seconds.ToString(DecodeString("B#",
                    "¨ü")) });

            popup.Content = box;

            var anchorBounds = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x
                ._xxx_xxx__x__x_xx_x_(anchor);

            var location = anchorBounds.Location;
            location.X +=
                (anchorBounds.Width - popup.Width) / 2;
            location.Y += 150;
            popup.Location = location;
        }

        public void Start()
        {
            isRunning = true;
            popup.Show();

            _xxx__xxxxxxx_x_______x_._x_xxx__x___x_xxx_x____(1000, () =>
            {
                if (!isRunning)
                    return false;

                remainingSeconds--;
                countdownLabel.Text = ___xxx_x_xxxx_x____x___x.GetText(
                    DecodeString("\t$8\u0001.\u0016\u0010ôîáû²ñÏÇÝÍ²¤º¼«\u0087³\u0098\u008BhyptUG",
                        "Qó\\\u00AD\u0001íKõ\u001D¤¦éõ\u0003T"),
                    new[] { remainingSeconds.ToString(DecodeString("#D", "ÿÈ")) });
                if (remainingSeconds == 0)
                {
                    onElapsed();
                    popup.Dispose();
                    isRunning = false;
                }

                return isRunning;
            });
        }

        public void Stop()
        {
            if (isRunning)
            {
                popup.Dispose();
                isRunning = false;
            }
        }

        private static string DecodeString(string encoded, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            return new string(chars);
        }
    }
}
