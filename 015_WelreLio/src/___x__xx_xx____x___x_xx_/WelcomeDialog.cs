/*
 * Shows a fixed-layout welcome window sized from a background image drawn at half scale, with a
 * message, two buttons and about text from an embedded resource placed at absolute positions on a
 * canvas. When mandatoryDelay is set, a one-second timer counts the close button down from five
 * while canClose keeps OnCloseRequested returning false. OpenInfoPage assembles a URL from decoded
 * pieces, the entry assembly version, the platform and optionally a license field. ShowCountdown
 * keeps one static CountdownPopup, cancelling the previous one before starting another; each popup
 * ticks once a second and runs its callback at zero.
 */
using System.IO;
using System.Reflection;
using WelreLio._xx__x_x__xx_x___x_xx_;
using WelreLio.___x___________xx_x_xx;

namespace WelreLio.___x__xx_xx____x___x_xx_;

public class WelcomeDialog : __x_xxx__x_x__x____x_
{
    private Xwt.Drawing.Image backgroundImage;

    /// <summary>
    /// Dark theme is assumed whenever the referenced string is non-null and non-empty; both colour
    /// properties below depend on it.
    /// </summary>
    private static bool IsDarkTheme =>
        !string.IsNullOrEmpty(_xxxx__x_xx__x_xx__._x_x_x_xxxx__x_x__x);
    
    public static Xwt.Drawing.Color ForegroundColor => IsDarkTheme
        ? new Xwt.Drawing.Color(0.8, 0.8, 0.8)
        : new Xwt.Drawing.Color(0.2, 0.2, 0.2);
    
    public static Xwt.Drawing.Color BackgroundColor => IsDarkTheme
        ? new Xwt.Drawing.Color(0.0, 0.0, 0.0)
        : new Xwt.Drawing.Color(1.0, 1.0, 1.0);

    /// <summary>
    /// Starts true and is cleared only during the mandatory delay.
    /// </summary>
    private bool canClose = true;

    public WelcomeDialog(string message, bool mandatoryDelay)
    {
        Initialize(message, mandatoryDelay);
    }
    
    public void CloseDialog()
    {
        Dispose();
    }

    public override bool _x_xxx__x_x_x__xx_xxxxx_ => true;

    private void DrawBackground(Xwt.Drawing.Context context, Xwt.Rectangle dirtyRect, Xwt.Rectangle bounds)
    {
        // Draws the image at half its pixel size, matching the window size set in Initialize.
        context.DrawImage(backgroundImage, 0, 0, backgroundImage.Width / 2, backgroundImage.Height / 2);
    }

    private static readonly string BaseAddress = Decode("", "\u0099mØ\u0001");  
    private static string Decode(string text, string key)
    {
        char seed = (char)(key[0] + key[1] + key[2] + key[3]); char[] chars = text.ToCharArray(); for (int i = 0; i < chars.Length; i++) {chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));}return new string(chars);
    }

    private void Initialize(string message, bool mandatoryDelay)
    {
        backgroundImage = _xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(_xxxx__x_xx__x_xx__.__xxx_x_x_____xxxxx____x(Decode("¹\u009C\u009EAxpqq\u0008iQH)=?'p,\u0001\u0012\u001Däû¡ÃíÃÙÓÝ¥é¾»»", "")));
        // The window is half the image size so the half-scale background fills it exactly.
        Width = backgroundImage.Width / 2;
        Height = backgroundImage.Height / 2;
        Padding = 0;

        ___x_xxx_xx__xxx__xx__ canvas = new(DrawBackground);
        Content = canvas;

        //UI
        message ??= WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode(
                "Welcome to WelreLio", "¸tYw9\u008F]\u008CDú¦"), 0, false);

        Xwt.Label messageLabel = new ___xx__x_xx__xxxx__x(message)
        {
            HorizontalPlacement = Xwt.WidgetPlacement.Center,
            Wrap = Xwt.WrapMode.Word,
            TextAlignment = Xwt.Alignment.Center,
            Font = canvas.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
            TextColor = ForegroundColor
        };
        // Children are placed by fixed rectangles, so their layout does not adapt to the window
        // size.
        canvas.AddChild(messageLabel, new Xwt.Rectangle(15, 20, 380, 40));
        
        __xxxx_xx_x_____x_x_x___ infoButton = new(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("ÍàüÅâÊÜÈª¥¿ö\u008A\u0096\u008A\u0086\u009Ago_wh", "º&àÉFÁ$"), 0, false), ForegroundColor, BackgroundColor);
        const int buttonWidth = 140;
        const int buttonHeight = 24;
        // X is 205 - 140 - 10 = 55, so this button spans 55 to 195, and the close button at 215
        // leaves a 20-pixel gap around x = 205.
        canvas.AddChild(infoButton, new Xwt.Rectangle(205 - buttonWidth - 10, 126, buttonWidth, buttonHeight));
        infoButton.Clicked += (sender, e) =>
        {
            // Sets canClose before closing so the delay lock no longer applies even if the
            // countdown is still running.
            canClose = true;
            OpenInfoPage();
            CloseDialog();
        };
        Xwt.Button closeButton = new __xxxx_xx_x_____x_x_x___(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("<óíêÓùÍßÛÖ®é\u0083´¥\u0081\u008F½\u0099tb|", "\u00cd\u0006F\u0003s4\u007f1#"), 0, false), ForegroundColor, BackgroundColor);
        canvas.AddChild(closeButton, new Xwt.Rectangle(215, 126, buttonWidth, buttonHeight));
        closeButton.Clicked += (sender, e) =>
        {
            CloseDialog();
        };
        
        //ABOUT
        string aboutText;
        // The resource must be embedded in this assembly; if it is not found,
        // GetManifestResourceStream returns null and the StreamReader constructor throws
        // ArgumentNullException.
        using (Stream stream = Assembly.GetAssembly(typeof(WelcomeDialog))
                   .GetManifestResourceStream(Decode(")ìîÐëÁÎÀ\u009Bø¦¹º¬°\u0096Ã¡\u008Bdxp|zdXXW'=#y*\u001D\u0018", "¨\u00AD\r\u001A°6Ë")))
        using (StreamReader reader = new StreamReader(stream))
        {
            aboutText = reader.ReadToEnd();
        }
        Xwt.Label aboutLabel = new ___xx__x_xx__xxxx__x(aboutText)
        {
            TextColor = ForegroundColor
        };
        canvas.AddChild(aboutLabel, new Xwt.Rectangle(35, 160, 340, 260));
        
        //MANDATORY DEALY BUTTON
        if (mandatoryDelay)
        {
            // Until the countdown ends, the close button is disabled and OnCloseRequested returns
            // false.
            closeButton.Sensitive = false;
            canClose = false;
            int secondsLeft = 5;
            closeButton.Label =
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("Ufebwggu|", "]\u00106\u0010×·"), 0, false) + Decode(":\t", "Il\u0081âLI") + $"{secondsLeft}" + Decode("ä", "ëÎ¶D·:è");
            // The callback returns true to keep ticking and false to stop. Starting from 5, the
            // ticks show 4, 3, 2 and 1 with the count appended; at 0 the suffix is dropped and
            // closing is allowed again.
            _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(1000, () =>
            {
                --secondsLeft;
                closeButton.Label =
                    WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¿íÇì\u009EàÀ×ä¡\u008Fâ¬½Ë", "Æhäe¥\u0096\u001FÄsJ¡7Áî"), 0, false) +
                    (secondsLeft > 0 ? Decode("ÆÅ", "þµ\u0014\u001Ehú") + $"{secondsLeft}" + Decode("Ú", "5è\u008B²}øé¢") : "");
                if (secondsLeft == 0)
                {
                    closeButton.Sensitive = true;
                    canClose = true;
                    return false;
                }
                return true;
            });
        }
    }


    /// <summary>
    /// While canClose is false, close requests are refused, which is what enforces the mandatory
    /// delay.
    /// </summary>
    protected override bool OnCloseRequested() => canClose;

    public static void OpenInfoPage()
    {
        // The edition segment of the URL is chosen by platform.
        string edition = WelreLio.Core.ClientInfo.IsWindows ? Decode("Y^WWR<UOJT!/", "êÂ}¸") : Decode("Ò§®\u009B\u0088", "]\\)TYbà¥");
    
        // If the entry assembly has no version, the ?. operator yields null, which concatenation
        // treats as empty.
        string url = BaseAddress +    
                     Decode("©îËÞÀÚ¥ú", "_³P¨2¾ôá") +
                     Assembly.GetEntryAssembly().GetName().Version?.ToString() +
                     Decode("z\u000C\u0019L", "%A,nC¦£") + edition;
        // A license segment is added only when the stored Guid is neither Guid.Empty nor the
        // constant compared against here.
        if (_xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ != WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x
                .___x_x____x_x_xxxx_xx_x._xxxxx___x_x__x___xxxx__ &&
            _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_ != Guid.Empty)
        {
            // SingleOrDefault returns null when nothing matches and throws if more than one item
            // matches.
            WelreLio.___x___________xx_x_xx._x_x__xx__xxx_____x____x.___x_x____x_x_xxxx_xx_x license = _xxxxxxxx_xx__x___xx_x__.__x_xx_x__x_xx__xx_xxxx.__x___x__x_x_____x___x_x
                .SingleOrDefault(item => item._x_xx_xxxx_____xxxx_x_x_ == _xxxxxxxx_xx__x___xx_x__.__xxx__xx_x_xx__xxxx__x_);
            if (license != null)
                url += Decode("=GDQ^Rx", "¥Ê\u00AD¯ÁÎ o") + license._x_x_xxx_xxx_x_x_x_x_xx;
        }
        _x__x___xxxxxx__x_xxxxxx.__x__xxx___x_xxxxxx(url, true);
    }

    public static void ShowCountdown(Xwt.Widget anchor, string message, int seconds, Action onFinished)
    {
        // Only one popup is kept in the static slot, so starting a new countdown cancels any
        // running one first.
        countdownPopup?.Cancel();
        countdownPopup =
            new(anchor, message, seconds, onFinished);
        countdownPopup.Start();
    }


    private static WelcomeDialog.CountdownPopup countdownPopup = null;

    private class CountdownPopup
    {
        public bool IsRunning;
        private _xx__xx_x__xx__xx_xxxx_ popupWindow;
        private int secondsLeft;
        private Action onFinished;
        private Xwt.Label countdownLabel;

        public CountdownPopup(Xwt.Widget anchor, string message, int seconds, Action finished)
        {
            secondsLeft = seconds;
            onFinished = finished;
            // The popup is created 300 wide and 80 high.
            popupWindow = new _xx__xx_x__xx__xx_xxxx_(__x__xxx______x_x_x_____._xxxxx__xxx_xx___x___x_._x_x_x_x__x__x_x__x__xx_, 300, 80);
            Xwt.Box box = new Xwt.VBox { HorizontalPlacement = Xwt.WidgetPlacement.Center };
            _x_x_xx__xx_xxx_xxxxx___ imageButton = new(_xxxxxxxx_xx__x___xx_x__.__xx_xxx_xx_____x_x__xx.___xx_xx_xx_x_x___xxx__x(Decode("òÅÑù°¨¹¹ð¡\u0089\u0080\u0091vf`9WHMT_2f\u001F$2J\u001B\u001C\u001E", "}\u008FÓÅ.aR")), Xwt.ButtonStyle.Flat)
            {
                MarginTop = 5,
                ExpandHorizontal = false
            };
            imageButton._xxxxx__xx_x__x_x___x__ += (sender, e) =>
            {
                _xxxxxxxx_xx__x___xx_x__.__x_x_x_x__x_x__xxx__xxx(null, false);
            };
            box.PackStart(imageButton);
            box.PackStart(new ___xx__x_xx__xxxx__x(message) { HorizontalPlacement = Xwt.WidgetPlacement.Center });
            countdownLabel = new ___xx__x_xx__xxxx__x() { HorizontalPlacement = Xwt.WidgetPlacement.Center };
            box.PackStart(countdownLabel);
            countdownLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("¼pluRzLXZU/f\u001D3+\u0001\u0019\u0006\u0010îàÇûßÌßßÌÛ©ºº", ""), new string[] { seconds.ToString(Decode("¹Î", "ãòÐPý\u0094f")) });
            popupWindow.Content = box;
            Xwt.Rectangle bounds = _xxxxxxxx_xx__x___xx_x__._xx__x___x_x_xx___xxx__._xxx___x_xxxx____xxxx(anchor);
            Xwt.Point location = bounds.Location;
            // Centres the popup horizontally over the anchor and places it 150 below the anchor's
            // top; for example, an anchor 500 wide gives an X offset of (500 - 300) / 2 = 100.
            location.X += (bounds.Width - popupWindow.Width) / 2;
            location.Y += 150;
            popupWindow.Location = location;
        }

        public void Start()
        {
            // IsRunning is set before the timer starts, so the first tick sees it as true.
            IsRunning = true;
            popupWindow.Show();
            _x__x___xxxxxx__x_xxxxxx._xxxx_x_xxx_x_x_x____x__(1000, () =>
            {
                // A cancelled popup stops its timer on the next tick without decrementing or
                // invoking the callback.
                if (!IsRunning)
                    return false;
                secondsLeft--;
                countdownLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Decode("", "}Eå\t\u008CY/«"), new string[] { secondsLeft.ToString(Decode("_(", "\u000B\u009A±¹ë\u00A0Z")) });
                // The finish check runs only after a decrement, so seconds must be at least 1 for
                // onFinished to fire.
                if (secondsLeft == 0)
                {
                    onFinished.Invoke();
                    popupWindow.Dispose();
                    IsRunning = false;
                }
                return IsRunning;
            });
        }

        public void Cancel()
        {
            // The check prevents disposing the window a second time after it has finished or
            // already been cancelled.
            if (IsRunning)
            {
                popupWindow.Dispose();
                IsRunning = false;
            }
        }
    }
}
