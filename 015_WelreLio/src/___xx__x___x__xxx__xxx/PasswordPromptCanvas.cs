/*
 * A canvas that asks for a password to open a stored file and stacks four children down the
 * centre: a hint frame, a password entry, an unlock button and an info label. SetEncryptedFile
 * must run before an unlock attempt, because TryUnlock uses the path it stores. Pressing Enter or
 * clicking the button calls TryUnlock, which passes the stored path, a derived target path and the
 * password to a helper. Each result is shown as the entry's placeholder text, and only an Ok
 * result raises Unlocked. LayoutChildren places the children again whenever the bounds or the
 * hint's size change.
 */
namespace WelreLio.___xx__x___x__xxx__xxx
{
    public class PasswordPromptCanvas : Xwt.Canvas
    {
        private WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x hintView;
        private ___x_xxxxx___x_xxxxxx passwordEntry;
        private Xwt.Button unlockButton;
        private Xwt.Label infoLabel;
        private Xwt.FrameBox hintFrame;
        private string encryptedFilePath;
        /// <summary>
        /// Zero until the first bounds change; after that it is the bounds width minus 40, capped
        /// at 600. For example, a width of 500 gives 460, and a width of 1000 gives 600.
        /// </summary>
        private double contentWidth;
        public System.EventHandler Unlocked;

        /// <summary>
        /// The starting value of 100 is replaced in the constructor by the hint view's measured
        /// height.
        /// </summary>
        private double hintHeight = 100;
        private double maxContentWidth = 600;
        private double buttonWidth = 100;

        public PasswordPromptCanvas()
        {
            hintView = new WelreLio.___xx__x___x__xxx__xxx._xxx_x_xx_xx__xx___xx_._x_x__xx_xx_x_x__xx_x__x(Ixlerio.__xxxx__xx__x_xxxxxx___.__x__xxx___x_x_x_x_xxxx_.Outline, false, true, false);
            hintView.___xxx_xxx_x____x_xxx___.___xxxxx__x__x__x_xx__xx(20, 20, 20, 20);
            // Subscribed before the first layout, so a later change in the hint's size moves the
            // controls below it.
            hintView._x_x_xxxxx__xx__xxx_x_x_._xxxx__x_xx_xxx_xxx_x_ += OnHintSizeChanged;
            hintHeight = hintView._x_x_xxxxx__xx__xxx_x_x_.Height;

            hintFrame = new Xwt.FrameBox(hintView)
            {
                BorderWidth = 1,
                BorderColor = _x_x_____x____xx___xx_.Border,
            };
            AddChild(hintFrame);

            passwordEntry = new ___x_xxxxx___x_xxxxxx
                { PlaceholderText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("üÖ§¡»¼Ì¬\u009E\u0094\u008C\u007F}`5rHCDI*>7", "É\u0012\\\u0080\u00A0â&¡&"), 0, false) };
            // The entry handles keys on release: Enter submits and Escape clears.
            passwordEntry.KeyReleased += OnPasswordKeyReleased;
            AddChild(passwordEntry);

            unlockButton = new _xxx__xxxx__xxxx_xx_xx__(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("cGTP,-\u007F\u001D1\u0005\u001F\r\u000Bö§Ôòý×ÕÃÎ", "ãÓ\u008Aä-I<\u0018Ô®¬\\\u0004]e"), 0, false));
            unlockButton.Clicked += OnUnlockClicked;
            AddChild(unlockButton);

            infoLabel = new ___xx_____x_x_x__xx_x_(
                WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("®\u0098\u0099lhi;YMICAO2c\u0010>\u0001\u001B\t\u0007\nÒíáôÈÆÈ", "Ãe\u008A7¶*&\u009BF"), 0, false))
            {
                TextAlignment = Xwt.Alignment.Center,
                TextColor = _x_x_____x____xx___xx_.____xxx_xx__x__x_x___,
            };

            AddChild(infoLabel);

            LayoutChildren();
        }

        private void OnUnlockClicked(object sender, System.EventArgs args)
        {
            TryUnlock();
        }

        /// <summary>
        /// Both the main Return key and the keypad Enter key submit. Escape only empties the
        /// password and leaves the placeholder unchanged.
        /// </summary>
        void OnPasswordKeyReleased(object sender, Xwt.KeyEventArgs args)
        {
            if (args.Key == Xwt.Key.Return || 
                args.Key == Xwt.Key.NumPadEnter)
            {
                TryUnlock();
            }
            else if (args.Key == Xwt.Key.Escape)
            {
                passwordEntry.Password = "";
            }
        }

        static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void TryUnlock()
        {
            // The target path comes from the stored encrypted path. Its parent directory is
            // created before the helper writes there.
            var targetPath = __xxx_xxx_xxxxx____x_xx._x_x__xxxx__x____x____(encryptedFilePath);

            System.IO.Directory.CreateDirectory(System.IO.Directory.GetParent(targetPath).FullName);

            var result = WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._xxx____xx_x_x_xxxxxxx_(encryptedFilePath, targetPath, passwordEntry.Password);
            // The password is cleared before the result is checked, so every outcome leaves the
            // field empty and its placeholder shows the message.
            passwordEntry.Password = "";
            if (result == WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_x___x_xx_xxx___xx___.Ok)
            {
                passwordEntry.PlaceholderText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("", "_\u001DhxZñP\u0091Å6&_"), 0, false);

                // Unlocked is raised only on Ok, after the placeholder is updated.
                Unlocked?.Invoke(this, System.EventArgs.Empty);
                return;
            }
            else if (result == WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_x___x_xx_xxx___xx___.IvalidFormat)
            {
                passwordEntry.PlaceholderText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("ÿ«¨¼¸¹Ë©\u009D\u0099pp`c0pB@O18 $)\u0001\u000F7\u0017ãõ÷åèÊÅßîÚ´¾½´\u008C", "Ùát\u008BoI"), 0, false);
                return;
            }
            else if (result == WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x._x_x___x_xx_xxx___xx___.DecryptionError)
            {
                passwordEntry.PlaceholderText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("×óÀÄÀÑ\u0093\u0081¥±«\u0099\u0097\u009AÛµjh}kRBMAl\"9\"/0\u0014\t", "\n\u001C&GÆ\u001A;ö"), 0, false);
                return;
            }

            // This is reached by any result other than the three checked above, and it gives a
            // fallback message.
            passwordEntry.PlaceholderText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("^HICYZj\u000E<:\u0012\u001E\u001E\u0001RÖäúöðÑÃñÉ°¦¢", ""), 0, false);
        }


        public void FocusPassword()
        {
            passwordEntry.SetFocus();
        }

        void OnHintSizeChanged(object sender, Ixlerio._x____x_x_xx_xxxx__xxxx.___xxx_x__xx__x______ args)
        {
            // Adds 2 to the reported height to leave room for the frame's 1-unit border above and
            // below, then lays out again.
            hintHeight = args._xx_xxxx__xx__x___x__ + 2;
            LayoutChildren();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            contentWidth = System.Math.Min(Bounds.Width - 40, maxContentWidth);
            LayoutChildren();
        }

        /// <summary>
        /// Each gap is spacing − 20 = 20 units. With 800×600 bounds, a content width of 600 and a
        /// hint height of 100, the hint spans 210–310, the entry 330–350, the 100-wide button sits
        /// at left 350 spanning 370–390, and the label starts at 410.
        /// </summary>
        void LayoutChildren()
        {
            var centerY = Bounds.Height / 2;
            var centerX = Bounds.Width / 2;
            const int spacing = 40;

            var rect = new Xwt.Rectangle(
                centerX - contentWidth / 2,
                centerY - hintHeight / 2 - spacing, contentWidth,
                hintHeight);

            XwtWidgetHelper.__x___xxx___xxxxx__(this, hintFrame, rect);
            rect.Top = rect.Bottom + spacing - 20;
            rect.Height = 20;
            XwtWidgetHelper.__x___xxx___xxxxx__(this, passwordEntry, rect);

            rect.Top = rect.Bottom + spacing - 20;
            // Centres the fixed-width button inside the content column. The button keeps the
            // entry's height of 20.
            rect.Left = rect.Left + rect.Width / 2 - buttonWidth / 2;
            rect.Width = buttonWidth;
            
            XwtWidgetHelper.__x___xxx___xxxxx__(this, unlockButton, rect);

            rect.Top = rect.Bottom + spacing - 20;
            rect.Left = centerX - contentWidth / 2;
            rect.Width = contentWidth;
            // The label keeps its current height and is only moved and widened.
            rect.Height = infoLabel.WindowBounds.Height;
            XwtWidgetHelper.__x___xxx___xxxxx__(this, infoLabel, rect);
        }

        public void SetEncryptedFile(string path)
        {
            encryptedFilePath = path;
            
            var hint = WelreLio._x_x___xxx_xx___xxx__x_.__xxxx__x__xx_x______x_x.____x_x__xx_xxxx___xxx(path);
            hintView._xxx_x_xx_xx____xx____x = hint;
            // A null, empty or whitespace-only hint hides the whole frame, though its slot in the
            // layout stays the same.
            if (string.IsNullOrWhiteSpace(hint))
            {
                hintFrame.Visible = false;
            }

            // Sets the placeholder that is shown before the first attempt.
            passwordEntry.PlaceholderText = WelreLio._x_x___xxx_xx___xxx__x_.__xx_xx_x_x_xx__x___xx__.GetText(Decode("]IFBZ[m\u000F?;-\u001F\u001D\0UÒèãäéÊÞ×", ""), 0, false);
        }

        public void Cleanup()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            Cleanup();
        }
    }
}
