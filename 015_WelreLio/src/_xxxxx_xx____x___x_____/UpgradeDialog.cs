using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xxxxx_xx____x___x_____;

public class UpgradeDialog : _xxx_x_x_xx_xxx__x______
{
    private Image _image;

    private const int LayoutWidth = 180;

    private const int LayoutSpacing = 18;

    private static bool IsDarkTheme => !string.IsNullOrEmpty(_xxxxxxx_xxxxx__x_x___.__x__xxx__xx_xxxxx_xxx);

    public static Color __xx_x_xx_xxxx_xx_xxx___ => IsDarkTheme ? new Color(0.8, 0.8, 0.8) : new Color(0.2, 0.2, 0.2);

    public static Color ____x_xxx_x_xxxx_xx__x__ => IsDarkTheme ? new Color(0.0, 0.0, 0.0) : new Color(1.0, 1.0, 1.0);

    private bool _canClose = true;

    public UpgradeDialog(string message, bool startCountdown)
    {
        Build(message, startCountdown);
    }

    private static string Unscramble(string text, string key)
    {
        char c = (char)(key[0] + key[1] + key[2] + key[3]);
        char[] array = text.ToCharArray();
        for (int i = 0; i < array.Length; i++)
        {
            array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
        }
        return new string(array);
    }

    public void _x_x___xxx_x_x_x_x____x()
    {
        Dispose();
    }

    public override bool ____x_xx___x_xx__xx_xx_ => true;

    private void DrawBackground(Context ctx, Rectangle dirtyRect, Rectangle bounds)
    {
        ctx.DrawImage(_image, 0.0, 0.0, _image.Width / 2.0, _image.Height / 2.0);
    }

    private void Build(string message, bool startCountdown)
    {
        _image = _x_xxx____x___x__x_____x._x_x_xx____x____xx_._x____xx___x_x__xxxx(_xxxxxxx_xxxxx__x_x___._x___xxxx_xxxxxxx_x_x__(Unscramble("?\u001A\u001CÂõïüò\u008DîÔËÔ²¢¤õ«\u0084\u0091\u0090\u009Bu#AkE[QS[k<==", "dõLÄªáÄ")));
        Width = _image.Width / 2.0;
        Height = _image.Height / 2.0;
        base.Padding = 0.0;
        _____xx__x_xx__x_____xx_ canvas = new _____xx__x_xx__x_____xx_(DrawBackground);
        base.Content = canvas;
        if (message == null)
        {
            message = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "Ã-\u0001bÂ´B¬\u008Cp÷Ò\u0085Å"), 0, false);
        }
        _xxxx__xxx_xx_____xxx_ child = new _xxxx__xxx_xx_____xxx_(message)
        {
            HorizontalPlacement = WidgetPlacement.Center,
            Wrap = WrapMode.Word,
            TextAlignment = Alignment.Center,
            Font = canvas.Font.WithScaledSize(IsDarkTheme ? 1.1 : 1.25),
            TextColor = __xx_x_xx_xxxx_xx_xxx___
        };
        canvas.AddChild(child, new Rectangle(15.0, 20.0, 380.0, 40.0));
        _xx_xxxx___xx_x______x_x upgradeButton = new _xx_xxxx___xx_x______x_x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "M¢\u0012ÚË1v¦Á\r¥aû\u008A\u000E"), 0, false), __xx_x_xx_xxxx_xx_xxx___, ____x_xxx_x_xxxx_xx__x__);
        double num = 140.0;
        double num2 = 24.0;
        canvas.AddChild(upgradeButton, new Rectangle(205.0 - num - 10.0, 126.0, num, num2));
        upgradeButton.Clicked += delegate
        {
            _canClose = true;
            _xx_______xxx___xx_x__x_();
            _x_x___xxx_x_x_x_x____x();
        };
        _xx_xxxx___xx_x______x_x continueButton = new _xx_xxxx___xx_x______x_x(WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("¾rbkPxJ^XWQh\05\"\0\u000C<\u0016\nàþ", "9ðýÐVX\u000F"), 0, false), __xx_x_xx_xxxx_xx_xxx___, ____x_xxx_x_xxxx_xx__x__);
        canvas.AddChild(continueButton, new Rectangle(215.0, 126.0, num, num2));
        continueButton.Clicked += delegate
        {
            _x_x___xxx_x_x_x_x____x();
        };
        using (Stream stream = System.Reflection.Assembly.GetAssembly(typeof(UpgradeDialog)).GetManifestResourceStream(Unscramble("³\u0086\u0090¾vj{w\u000EcKFW7%!v\n\u0016\n\u0006\u001AæìÒâòÉÉÇÉï¼·¢", "¸\u001Fy\u0096»iµ;")))
        {
            using StreamReader streamReader = new StreamReader(stream);
            string text = streamReader.ReadToEnd();
            _xxxx__xxx_xx_____xxx_ child2 = (new _xxxx__xxx_xx_____xxx_(text)
            {
                TextColor = __xx_x_xx_xxxx_xx_xxx___
            });
            canvas.AddChild(child2, new Rectangle(35.0, 160.0, 340.0, 260.0));
        }
        if (!startCountdown)
        {
            return;
        }
        continueButton.Sensitive = false;
        _canClose = false;
        int secondsLeft = 5;
        continueButton.Label = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("âÙ×Ü\u0085£§¡µ\u008C\u0084ßµa~lpPB^TJ", ""), 0, false) + Unscramble("£¢", "") + $"{secondsLeft}" + Unscramble("l", "\u00882ÉÀ\u000B");
        _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(1000, () =>
        {
            secondsLeft--;
            continueButton.Label = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("ÌãýúãÉÝÏ«¦¾ù\u0093\u0084\u0095\u0091\u009FNhdrl", ""), 0, false) + ((secondsLeft > 0) ? Unscramble("\u0014\u0013", "?@¢\u0012\u0010\u001B") + $"{secondsLeft}" + Unscramble("¼", "ä\u0004eG") : "");
            if (secondsLeft == 0)
            {
                continueButton.Sensitive = true;
                _canClose = true;
                return false;
            }
            return true;
        });
    }

    protected override bool OnCloseRequested()
    {
        return _canClose;
    }

    public static void _xx_______xxx___xx_x__x_()
    {
        string platformName = (WelreLio._xxxxxx__x_xxxxx__xxx__.AppDescription.IsWindows ? Unscramble("ÉÌÂ×Õ¶»", "\u009F\u0085^\u001Bj") : Unscramble("T!$\u0001\u0006", "\u008DQ´¥«uÖ-´"));
        string url = _urlBase + Unscramble("Ó\u0080\u0095w{sr#", "\u000B©^Ùè\u0017r") + System.Reflection.Assembly.GetEntryAssembly().GetName().Version?.ToString() + Unscramble("Xêÿ®", "9¿ç\u009DU¦¢Ðebì\u008Ap\u0088") + platformName;
        if (_x_xxx____x___x__x_____x._x_xxxx__x_x_xxxxxxx___ != WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_._xx_xx_xxx__x___xx_x__x_ && _x_xxx____x___x__x_____x._x_xxxx__x_x_xxxxxxx___ != Guid.Empty)
        {
            WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_ match = _x_xxx____x___x__x_____x._xxx___xxxx__xx_x_x_xx_x.___x_x_xx__x__x_xxx___.SingleOrDefault((WelreLio.___xxxx____x___x___xx_x_._xxxx__x__x_xx_x_x____._x_x__x_xxx___xxxxxx_xx_ item) => item.__x_______x__xxx__x_ == _x_xxx____x___x__x_____x._x_xxxx__x_x_xxxxxxx___);
            if (match != null)
            {
                url = url + Unscramble(";AFSP,z", "") + match._xxxx_x_x_xxx_xx__x_x___;
            }
        }
        _x_xx_xx__x__x_x_xx____.___x_x_x__xxx_xx_x___x_(url, newWindow: true);
    }

    public static void ___x_x__x__xxx_x_x__xx__(Widget owner, string message, int seconds, Action onElapsed)
    {
        _countdownPopup?.Close();
        _countdownPopup = new CountdownPopup(owner, message, seconds, onElapsed);
        _countdownPopup.Show();
    }

    private static readonly string _urlBase = Unscramble("", "");

    private static CountdownPopup _countdownPopup = null;

    private class CountdownPopup
    {
        public bool IsShowing;

        private _x__x___xx_x___x_x_xx _window;

        private int _secondsLeft;

        private Action _onElapsed;

        private _xxxx__xxx_xx_____xxx_ _countdownLabel;

        public CountdownPopup(Widget owner, string message, int seconds, Action onElapsed)
        {
            _secondsLeft = seconds;
            _onElapsed = onElapsed;
            _window = new _x__x___xx_x___x_x_xx(_xx_x___xxx__x_x_x_xx_x_.Current.ActivePanel, 300.0, 80.0);
            VBox vBox = new VBox
            {
                HorizontalPlacement = WidgetPlacement.Center
            };
            ____xxx____xx__x_xx___x logoButton = new ____xxx____xx__x_xx___x(_x_xxx____x___x__x_____x._x_x_xx____x____xx_._x____xx___x_x__xxxx(Unscramble("", "Ì8èYç¸ú¬j\u00A0;zâF ")), ButtonStyle.Flat)
            {
                MarginTop = 5.0,
                ExpandHorizontal = false
            };
            logoButton.____xx______xxxx_xx_ += delegate
            {
                _x_xxx____x___x__x_____x.__xx___xxxxxx________x_x(null, newwindow: false);
            };
            vBox.PackStart(logoButton);
            vBox.PackStart(new _xxxx__xxx_xx_____xxx_(message)
            {
                HorizontalPlacement = WidgetPlacement.Center
            });
            _countdownLabel = (new _xxxx__xxx_xx_____xxx_
            {
                HorizontalPlacement = WidgetPlacement.Center
            });
            vBox.PackStart(_countdownLabel);
            _countdownLabel.Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "ÑÐ¼g!\u00A0"), seconds.ToString(Unscramble("ur", "\u008E9\u00A0Òîæ`R\u0092^ï")));
            _window.Content = vBox;
            Rectangle rectangle = _x_xxx____x___x__x_____x.WindowManager.__x__xxxx_x__x_x__xx(owner);
            Point location = rectangle.Location;
            location.X += (rectangle.Width - ((WindowFrame)_window).Width) / 2.0;
            location.Y += 150.0;
            ((WindowFrame)_window).Location = location;
        }

        public void Show()
        {
            IsShowing = true;
            ((WindowFrame)_window).Show();
            _x_xx_xx__x__x_x_xx____._x__xxx___xxxx_xx__xxx_(1000, () =>
            {
                if (!IsShowing)
                {
                    return false;
                }
                _secondsLeft--;
                _countdownLabel.Text = WelreLio._xxxxxx__x_xxxxx__xxx__._x___x_xx____xxx_x_xxx__.GetText(Unscramble("", "oó_ª\u008AýäæO"), _secondsLeft.ToString(Unscramble("\u001Dj", "SÃlÏµý\u0094Å:»")));
                if (_secondsLeft == 0)
                {
                    _onElapsed.Invoke();
                    ((Component)_window).Dispose();
                    IsShowing = false;
                }
                return IsShowing;
            });
        }

        public void Close()
        {
            if (IsShowing)
            {
                ((Component)_window).Dispose();
                IsShowing = false;
            }
        }

        private static string Unscramble(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ ((c + i * 7) % 255));
            }
            return new string(array);
        }
    }
}
