/*
 * Asks for a password to open a protected file. LoadFile stores the path, shows the file's title
 * in a bordered frame and sets the field's prompt. The Unlock button, Return or NumPad Enter then
 * unlock the file into the path UnlockedFiles chooses, and the result picks the placeholder text
 * shown next. LayoutChildren stacks the title, field, button and hint around the panel's centre
 * and reruns whenever the bounds or the title height change. LoadFile must run before any unlock
 * attempt, since Unlock uses the stored path.
 */
using System;
using System.IO;
using WelreLio.Common;
using WelreLio.Desktop.Controls;
using Xwt;

namespace WelreLio.Desktop
{
    public class PasswordPanel : Canvas
    {
        readonly TextBlock _titleText;

        readonly PasswordField _passwordEntry;

        readonly Button _unlockButton;

        readonly Label _hintLabel;

        readonly FrameBox _titleFrame;

        string _filePath;

        double _contentWidth, _titleHeight = 100, _maxContentWidth = 600, _buttonWidth = 100;

        /// <summary>
        /// A public delegate field rather than an event, so any holder can replace or invoke it;
        /// this class raises it only after a successful unlock.
        /// </summary>
        public EventHandler Unlocked;

        public PasswordPanel()
        {
            _titleText = new TextBlock(Ixlerio.Text.WrapMode.Character, false, true, false);
            _titleText.Insets.Set(20, 20, 20, 20);

            _titleText.Layout.SizeChanged += Title_SizeChanged;

            _titleHeight = _titleText.Layout.Height;

            _titleFrame = new FrameBox(_titleText)
            {
                BorderWidth = 1,
                BorderColor = ColorResource.FRAME_BORDER
            };
            AddChild(_titleFrame);

            _passwordEntry = new PasswordField()
            {
                PlaceholderText = Localizable.LocalizedString(Decrypt("", "ÛâÝÜm"), 0, false)
            };
            _passwordEntry.KeyReleased += Password__KeyReleased;
            AddChild(_passwordEntry);

            _unlockButton = new StyledButton(Localizable.LocalizedString(Decrypt("hZ[-'(x\u0018\n\u0008\0\0ðó\u00A0ÑùÀØÈÈË", "ùoVl¢²\u00A0U×\u001B"), 0, false));
            _unlockButton.Clicked += UnlockButton_Clicked;
            AddChild(_unlockButton);

            _hintLabel = new StyledLabel(Localizable.LocalizedString(Decrypt("ÿ«¨¼¸¹Ë©\u009D\u0099pp`c0aIPH88;\u0001<\u0016\u0005\u001B\u0017ç", "Õ\u0088¤¸Qú¬Z<]W¿"), 0, false))
            {
                TextAlignment = Alignment.Center,
                TextColor = ColorResource.HINT_TEXT
            };
            AddChild(_hintLabel);

            // Lays out once at construction while _contentWidth is still zero; OnBoundsChanged
            // sets the real width later.
            LayoutChildren();
        }

        void UnlockButton_Clicked(object sender, EventArgs e)
        {
            Unlock();
        }

        void Password__KeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                Unlock();
            }
            else if (e.Key == Key.Escape)
            {
                _passwordEntry.Password = "";
            }
        }

        void Unlock()
        {
            var unlockedPath = UnlockedFiles.GetTargetPath(_filePath);
            // Creates the target's parent folder first so the unlock has somewhere to write its
            // output.
            Directory.CreateDirectory(Directory.GetParent(unlockedPath).FullName);

            var result = ProtectedFile.Unlock(_filePath, unlockedPath, _passwordEntry.Password);
            // The field is cleared whatever the result, so a failed attempt needs the password
            // typed again.
            _passwordEntry.Password = "";

            if (result == ProtectedFile.UnlockResult.Success)
            {
                _passwordEntry.PlaceholderText = Localizable.LocalizedString(Decrypt("", ""), 0, false);
                Unlocked?.Invoke(this, EventArgs.Empty);
            }
            else if (result == ProtectedFile.UnlockResult.WrongPassword)
            {
                _passwordEntry.PlaceholderText = Localizable.LocalizedString(Decrypt("f@Q[Q\"b\u00164\u0002\u001A\u0016\u0006\tªÞüêÕ×ÞÚÎ·¯µ\u009D±\u0085\u009F\u008D\u008Bwc~vIC_GR-'", "8<û±ñ´\"uÚåI\u0003"), 0, false);
            }
            else if (result == ProtectedFile.UnlockResult.Failed)
            {
                _passwordEntry.PlaceholderText = Localizable.LocalizedString(Decrypt("\u0008:;\r\u0007\u0008X8êèààÐÓ\u0080üÒ\u00A0¥£ªº\u0085\u0099¤\u009ApyfwmB", ""), 0, false);
            }
            else
            {
                _passwordEntry.PlaceholderText = Localizable.LocalizedString(Decrypt("", ""), 0, false);
            }
        }

        public void FocusPassword()
        {
            _passwordEntry.SetFocus();
        }

        void Title_SizeChanged(object sender, Ixlerio.Layout.SizeChangedEventArgs e)
        {
            // The extra 2 covers the frame's 1-pixel border above and below the text.
            _titleHeight = e.NewHeight + 2;
            LayoutChildren();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();

            // Leaves 20 on each side and caps at 600; a width of 500 gives 460, a width of 1000
            // gives 600.
            _contentWidth = Math.Min(Bounds.Width - 40, _maxContentWidth);

            LayoutChildren();
        }

        static string Decrypt(string input, string key)
        {
            // Only the first four key characters feed the seed; any further ones are ignored.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = input.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // Each character is XORed with (seed + 7·i) mod 255, so applying the method twice
                // with the same key gives back the input.
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void LayoutChildren()
        {
            var screenCenterY = Bounds.Height / 2;
            var screenCenterX = Bounds.Width / 2;

            var padding = 40;

            // The title is centred horizontally and sits 40 above vertical centre; for a 1000 by
            // 600 panel, a 100-high title and content width 600 it becomes (200, 210, 600, 100).
            var bounds = new Rectangle(screenCenterX - _contentWidth / 2,
                                      screenCenterY - _titleHeight / 2 - padding,
                                      _contentWidth,
                                      _titleHeight);

            LayoutHelper.SetChildBounds(this, _titleFrame, bounds);

            // Each following element starts 20 below the previous bottom (padding 40 minus 20);
            // continuing the example, the field gets top 330 and height 20.
            bounds.Top = bounds.Bottom + padding - 20;
            bounds.Height = 20;

            LayoutHelper.SetChildBounds(this, _passwordEntry, bounds);

            bounds.Top = bounds.Bottom + padding - 20;
            // The button keeps height 20 and is centred within the content width; in the example
            // it spans 450 to 550 with top 370.
            bounds.Left = bounds.Left + bounds.Width / 2 - _buttonWidth / 2;
            bounds.Width = _buttonWidth;

            LayoutHelper.SetChildBounds(this, _unlockButton, bounds);

            bounds.Top = bounds.Bottom + padding - 20;
            bounds.Left = screenCenterX - _contentWidth / 2;
            bounds.Width = _contentWidth;
            // The hint returns to full content width, at top 410 in the example, and uses the
            // label's own current height.
            bounds.Height = _hintLabel.WindowBounds.Height;

            LayoutHelper.SetChildBounds(this, _hintLabel, bounds);
        }

        public void LoadFile(string filePath)
        {
            _filePath = filePath;

            var title = ProtectedFile.GetTitle(filePath);
            _titleText.Text = title;

            if (string.IsNullOrWhiteSpace(title))
            {
                // A blank or whitespace title hides the whole frame instead of showing an empty
                // box.
                _titleFrame.Visible = false;
            }

            _passwordEntry.PlaceholderText = Localizable.LocalizedString(Decrypt("^HICYZj\u000E<:\u0012\u001E\u001E\u0001RÓëâëèÉßÐ", "°½\\Op\u0013"), 0, false);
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
