/*
 * Builds an About dialog whose content is laid out at fixed positions on a canvas that paints a
 * background image, with a headline, a website button, a close button and text read from an
 * embedded resource. Strings shown or used come from Decode or from Strings.Get with decoded keys.
 * When delayClose is set, a once-per-second timer keeps both closing paths shut until a
 * five-second count ends, through the shared _canClose flag that OnCloseRequested returns.
 * OpenAboutPage builds a link from the version, license state and current brain. ShowCountdown
 * keeps at most one CountdownWindow alive in a static field, cancelling the previous one before
 * starting the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xwt;
using Xwt.Drawing;
using WelreLio.Common;
using WelreLio.Data;

namespace WelreLio.Dialogs;

public class AboutBox : BaseDialog
{
    private Image _backgroundImage;
    /// <summary>
    /// A dark theme counts as active whenever a theme name is set, and the two colors below switch
    /// on it.
    /// </summary>
    private static bool IsDarkTheme => !string.IsNullOrEmpty(PreferencesCore.DarkThemeName);
    public static Color ForegroundColor => IsDarkTheme ? new Color(0.8, 0.8, 0.8) : new Color(0.2, 0.2, 0.2);
    public static Color BackgroundColor => IsDarkTheme ? new Color(0, 0, 0) : new Color(1, 1, 1);
    private static readonly string AboutLinkBase = Decode("E@O2:jxq\u0012\u001B\u0004TõàêôïÅÂÜ\u0097£¨£ú¯\u0097\u0085\u0083\u009D/", "");
    private static CountdownWindow _activeCountdown = null;
    private const int HalfWidth = 180;
    private const int LineHeight = 18;

    public AboutBox(string headline, bool delayClose)
    {
        BuildContent(headline, delayClose);
    }

    private bool _canClose = true;
    /// <summary>
    /// Sums the first four key characters into a char seed, then XORs each character with (seed +
    /// index * 7) % 255; a seed of 10 gives mask 10 at index 0 and 17 at index 1. Because XOR is
    /// its own inverse, running the result through again with the same key restores the input.
    /// </summary>
    private static string Decode(string encoded, string key)
    {
        char seed = (char)(key[0] + key[1]
        + key[2] + key[3]);
        char[] array = encoded.ToCharArray();
        for (int by = 0; by < array.Length; by++)
        {
            array[by] = (char)(array[by] ^ (seed + by * 7) % 0xff);
        }
        return new string(array);
    }

    public void CloseDialog()
    {
        this.Dispose();
    }

    public override bool IsCustomDrawn => true;
    /// <summary>
    /// Paints the image at half its pixel size, which matches the window size BuildContent sets
    /// from the same image.
    /// </summary>
    private void DrawBackground(Context context, Rectangle dirtyRect, Rectangle bounds)
    {
        context.DrawImage(_backgroundImage, 0, 0, _backgroundImage.Width / 2,
        _backgroundImage.Height / 2);
    }
    private void BuildContent(string headline, bool delayClose)
    {
        // The window takes half the image's width and height so that DrawBackground fills it
        // exactly.
        _backgroundImage = App.Images.Load(PreferencesCore.GetResourcePath(Decode("-èâÌçýÊÄ\u009FüÚµ¦\u00A0´\u0092Ç¹\u009A\u009Fahg5wYWE_!)}*\u000F\u000F", "gÅ\u009F¬")));
        this.Width = _backgroundImage.Width / 2;
        this.Height = _backgroundImage.Height / 2;
        this.Padding = 0;

        // Create the box

        var box = new DrawingCanvas(DrawBackground);
        this.Content = box;

        // Create the headline text
        if (headline == null)
            headline =
        Strings.Get(Decode("äÛÕÒû¡¥§³\u008E\u0086Á£\u008Db~r~D|@fO+", "¢¹Øm²Þ"), 0, false);
        var headlineLabel = new ThemedLabel(headline)
        {
            HorizontalPlacement = WidgetPlacement.Center,
            Wrap = WrapMode.Word,
            TextAlignment = Alignment.Center,
            Font = box.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
            TextColor = ForegroundColor
        };
        // Children sit at absolute rectangles on the canvas, so moving one means editing its
        // coordinates here.
        box.AddChild(headlineLabel, new Rectangle(15, 20, 380, 40));
        var websiteButton = new ThemedButton(
        Strings.Get(Decode("gZJSx \"&0\u000F\t@ \u000CäøðüúèÂÃ", "!Ç\u0097\u00A0K"), 0,
        false), ForegroundColor, BackgroundColor);
        // The two 140-wide buttons sit at x 55 and x 215, leaving a 20-pixel gap around x 205.
        box.AddChild(websiteButton, new Rectangle(205 - 140 - 10, 126, 140, 24));
        websiteButton.Clicked += (sender, e) =>
        {
            // Clearing the flag first lets the close that follows succeed even while a
            // delayed-close count is still running.
            _canClose = true;
            OpenAboutPage();
            this.CloseDialog();
        };
        var closeButton = new ThemedButton(
        Strings.Get(Decode("Âù÷üåÃÇÁÕ¬¤ÿ\u0095¾\u009F\u008F\u0091·b~tj", "w¶S\u0003I#.ó"),
        0, false),
        ForegroundColor, BackgroundColor);
        box.AddChild(closeButton, new Rectangle(215, 126, 140, 24));
        closeButton.Clicked += (sender, e) =>
        {
            this.CloseDialog();
        };
        // Create a paragraph with some background info
        string infoText;
        // Both the resource stream and the reader are disposed once the whole text has been read.
        using (Stream stream = Assembly.GetAssembly(typeof(AboutBox)).GetManifestResourceStream(Decode("3\u0006\u0010>ñëøö±âÈÇÐ¶¦\u00A0ù\u008B\u0095\u008B\u0081\u009BflRbrIIGIo<7\"", "¼1\u0095ã§\u009A")))
        using (StreamReader reader = new StreamReader(stream))
        {
            infoText = reader.ReadToEnd();
        }
        var infoLabel = new ThemedLabel(infoText)
        {
            TextColor = ForegroundColor
        };
        box.AddChild(infoLabel, new Rectangle(35, 160, 340, 260));

        if (delayClose)
        {
            // Disabling the button and clearing _canClose together blocks both the button and
            // window-level close requests until the count ends.
            closeButton.Sensitive = false;
            _canClose = false;
            int secondsLeft = 5;
            closeButton.Label =
            Strings.Get(Decode("5\u0008äíÊòôÐÂÝ×î\u008A¯¬¾\u0086¦\u0090\u008Ceu", "Ä¥¬\\"), 0,
            false)
            + Decode("FE", "j±âg9\u000F¾") + $"{secondsLeft}" + Decode("7",
            "");
            UiHelper.RunTimer(1000,
            () =>
            {
                // Starting from 5, the fifth tick reaches 0, which drops the number from the
                // label, re-enables closing and returns false; every earlier tick returns true.
                secondsLeft--;
                closeButton.Label =
                Strings.Get(Decode("", "ó\u009B\u009EAè¡¿Õ"), 0, false)
                + (secondsLeft > 0 ? Decode("L[", "\u000Bö¯º/ñ/\u008BÎ®\u0007Äw") + $"{secondsLeft}" + Decode("\u008F", "") : "");
                if (secondsLeft == 0)
                {
                    closeButton.Sensitive = true;
                    _canClose = true;
                    return false;
                }
                return true;
            });
        }
    }
    /// <summary>
    /// Refusing the request while _canClose is false keeps the window open during the delay.
    /// </summary>
    protected override bool OnCloseRequested()
    {
        return _canClose;
    }
    public static void OpenAboutPage()
    {
        // The extra suffix is added only when LicenseState reports the copy as unregistered.
        var licenseSuffix = LicenseState.IsRegistered ? Decode("", "") : Decode("X] \u0005\u0002", "\u009B¢¦PPÇØ'5ïz\u001F}");
        // If the entry assembly has no version, the null-conditional yields null, which string
        // concatenation treats as empty.
        var link = AboutLinkBase + Decode("-jOR\\VY~", "") + Assembly.GetEntryAssembly().GetName().Version?.ToString() + Decode("7wl\u001B", "¶ä\u008Dç\u00997Ú") + licenseSuffix;
        // The brain name is appended only for a brain other than the default or an empty id.
        if (
        App.CurrentBrainId != BrainCatalog.BrainEntry.DefaultId
        && App.CurrentBrainId != Guid.Empty
        )
        {
            // SingleOrDefault returns null when no entry matches and throws if several entries
            // share the id.
            var brain = App.BrainList.Brains
            .SingleOrDefault(entry => entry.Id == App.CurrentBrainId);
            if (brain != null)
            {
                link += Decode("]çäñþò\u0098", "<êñb¬Ô$t") + brain.Name;
            }
        }
        UiHelper.OpenUrl(link, true);
    }

    public static void ShowCountdown(Widget owner, string message, int seconds,
    Action onElapsed)
    {
        // Cancelling first disposes any window still counting, so only one countdown is ever shown
        // and ticking.
        if (_activeCountdown != null)
        {
            _activeCountdown.Cancel();
        }
        _activeCountdown = new CountdownWindow(owner, message, seconds, onElapsed);
        _activeCountdown.Start();
    }

    private class CountdownWindow
    {
        private PopupWindow _window;
        private int _secondsLeft;
        private Action _onElapsed;
        private Label _countdownLabel;
        /// <summary>
        /// Shared between Start's timer callback and Cancel, so either one can end the countdown.
        /// </summary>
        public bool IsRunning;
        public CountdownWindow(Widget owner, string message, int seconds, Action onElapsed)
        {
            _secondsLeft = seconds;
            _onElapsed = onElapsed;
            _window = new PopupWindow(WindowStyles.PopupKind.Borderless, 300, 80);
            Box box = new VBox() { HorizontalPlacement = WidgetPlacement.Center };

            var purchaseButton = new ImageButton(
            App.Images.Load(Decode("\u0096¡µ\u0095¬\u0084\u0085\u009DÔFlc|jJ\\\u001Ds,)(3.J;\0\u0016®÷àò", "")), ButtonStyle.Flat)
            {
                MarginTop = 5,
                ExpandHorizontal = false
            };
            purchaseButton.Pressed += (sender, e) =>
            {
                App.ShowPurchaseOptions(null, false);
            };
            box.PackStart(purchaseButton);

            box.PackStart(new ThemedLabel(message)
            { HorizontalPlacement = WidgetPlacement.Center });
            _countdownLabel = new ThemedLabel()
            { HorizontalPlacement = WidgetPlacement.Center };
            box.PackStart(_countdownLabel);

            _countdownLabel.Text =
            Strings.Get(Decode("", ""),
            new[] { seconds.ToString(Decode("î\u0097", "r¶ýy§b.\u0006\u0005")) });

            _window.Content = box;
            var ownerBounds = App.Screens.GetScreenBounds(owner);
            var location = ownerBounds.Location;
            // Centers the popup horizontally on the owner's screen bounds and places it 150 pixels
            // below their top.
            location.X += (ownerBounds.Width - _window.Width) / 2;
            location.Y += 150;
            _window.Location = location;
        }
        public void Start()
        {
            IsRunning = true;
            _window.Show();

            UiHelper.RunTimer(1000,
            () =>
            {
                // A cancelled countdown leaves its timer running until the next tick, which
                // returns false here without touching the disposed window.
                if (!IsRunning) return false;
                _secondsLeft--;
                _countdownLabel.Text =
                Strings.Get(Decode("", "\u0016]£\u009D"),
                new[] { _secondsLeft.ToString(Decode("\u0096ï", "r|rwvCºælA")) });
                // On reaching zero, the callback runs before the window is disposed, and the timer
                // stops because IsRunning is then false.
                if (_secondsLeft == 0)
                {
                    _onElapsed();
                    _window.Dispose();
                    IsRunning = false;
                }
                return IsRunning;
            });
        }
        public void Cancel()
        {
            // The check avoids disposing a window that has already elapsed or been cancelled.
            if (IsRunning)
            {
                _window.Dispose();
                IsRunning = false;
            }
        }
        /// <summary>
        /// Works the same way as the outer class's Decode and gives the same result for the same
        /// arguments.
        /// </summary>
        private static string Decode(string encoded, string key)
        {
            char seed = (char)(key[0] + key[1]
            + key[2] + key[3]);
            char[] array = encoded.ToCharArray();
            for (int by = 0; by < array.Length; by++)
            {
                array[by] = (char)(array[by] ^ (seed + by * 7) % 0xff);
            }
            return new string(array);
        }
    }

}
