/*
 * Asks for a password to unlock an encrypted attachment file and raises Unlocked when decryption
 * succeeds. SetFile supplies the path, loads the password hint into a bordered read-only view and
 * sets the prompt, so it has to run before any unlock attempt. Pressing Enter in the password
 * field and clicking the button both lead to TryUnlock. TryUnlock decrypts into the path given by
 * AttachmentPaths.GetDecryptedPath and reports each outcome through the password field's
 * placeholder text. LayoutChildren stacks the hint, password field, button and message label in a
 * centred column, and it runs again whenever the bounds or the hint height change.
 */
using System;
using System.IO;
using WelreLio.Core;
using WelreLio.Desktop.Editor;
using Xwt;

namespace WelreLio.Desktop
{
    public class EncryptedAttachmentCanvas : Canvas
    {
        private RichTextView _hintView;
        private PasswordInput _passwordEntry;
        private Button _unlockButton;
        private Label _messageLabel;
        private FrameBox _hintFrame;
        private string _filePath;
        private double _contentWidth;
        /// <summary>
        /// Raised only after a successful decrypt, with this canvas as sender and EventArgs.Empty.
        /// </summary>
        public EventHandler Unlocked;
        /// <summary>
        /// Height of the hint frame; it starts from the document's content height, and each size
        /// change adds 2 to the reported height, matching the frame's 1-unit border on both sides.
        /// </summary>
        private double _hintHeight = 100;
        private double _maxWidth = 600;
        private double _buttonWidth = 100;

        public EncryptedAttachmentCanvas()
        {
            _hintView = new RichTextView(Ixlerio.Text.TextViewMode.ReadOnly, false, true, false);
            _hintView.Margins.Set(20, 20, 20, 20);
            _hintView.Document.SizeChanged += OnHintSizeChanged;
            _hintHeight = _hintView.Document.ContentHeight;

            _hintFrame = new FrameBox(_hintView) { BorderWidth = 1, BorderColor = ColorHelper.Border };
            AddChild(_hintFrame);

            _passwordEntry = new PasswordInput
            {
                PlaceholderText = Localizer.GetText(Decode("\u0002$57\r\u000E^2\u0010æþêêÕ\u0086ÿ×Î·¼½«\u0084", ""), 0, false)
            };
            _passwordEntry.KeyReleased += OnPasswordKeyReleased;
            AddChild(_passwordEntry);

            _unlockButton = new ThemedButton(Localizer.GetText(Decode("", "²\n¼dó²"), 0, false));
            _unlockButton.Clicked += OnUnlockClicked;
            AddChild(_unlockButton);

            _messageLabel = new ThemedLabel(Localizer.GetText(Decode("I}zNFW\u0019{+/!#\u0011\u001CA2\u0018çùëéÔðÏÇÒª¤¶", ""), 0, false));
            _messageLabel.TextAlignment = Alignment.Center;
            _messageLabel.TextColor = ColorHelper.Foreground;
            AddChild(_messageLabel);

            LayoutChildren();
        }

        private void OnUnlockClicked(object sender, EventArgs e)
        {
            TryUnlock();
        }

        private void OnPasswordKeyReleased(object sender, KeyEventArgs e)
        {
            // Return and keypad Enter submit the password, Escape clears what was typed, and all
            // other keys are ignored.
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
            {
                TryUnlock();
                return;
            }

            if (e.Key == Key.Escape)
            {
                _passwordEntry.Password = "";
            }
        }

        private void TryUnlock()
        {
            string decryptedPath = AttachmentPaths.GetDecryptedPath(_filePath);
            // The parent folder of the decrypted output is created first so Decrypt can write the
            // file there.
            Directory.CreateDirectory(Directory.GetParent(decryptedPath).FullName);
            EncryptedFile.DecryptResult result = EncryptedFile.Decrypt(_filePath, decryptedPath, _passwordEntry.Password);
            // The password is cleared whatever the result, so each attempt needs it typed again.
            _passwordEntry.Password = "";

            // Any result other than Success, WrongPassword or InvalidFile falls through to the
            // final generic message.
            if (result == EncryptedFile.DecryptResult.Success)
            {
                _passwordEntry.PlaceholderText = Localizer.GetText(Decode("½hicyz\nn\\Z2>>!r0\u001F\u0012\u001B\u001Aõþ", "2Å\u0098iÅÖ¤"), 0, false);
                Unlocked?.Invoke(this, EventArgs.Empty);
                return;
            }

            if (result == EncryptedFile.DecryptResult.WrongPassword)
            {
                _passwordEntry.PlaceholderText = Localizer.GetText(Decode("ÇãðôðÁ\u0083ñÕ¡»©§ªË¹\u009D\u0089wy`xlQIW\u007F/+=/-\u0010\u0002\u001D\u0017ÖâüæõÌÄ", "\"Ø\u001ClQEK5Çl´j"), 0, false);
                return;
            }

            if (result == EncryptedFile.DecryptResult.InvalidFile)
            {
                _passwordEntry.PlaceholderText = Localizer.GetText(Decode("", "\rû\u0086ÒáN%Ò"), 0, false);
                return;
            }

            _passwordEntry.PlaceholderText = Localizer.GetText(Decode("çÃÐÔÐ¡ã\u0091µ\u0081\u009B\u0089\u0087\u008A(XzpLFGY{7><(", ""), 0, false);
        }

        public void FocusPassword()
        {
            _passwordEntry.SetFocus();
        }

        private void OnHintSizeChanged(object sender, Ixlerio.Layout.SizeChangedEventArgs args)
        {
            _hintHeight = args.Height + 2f;
            LayoutChildren();
        }

        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Leaves a margin of 20 on each side and caps the result at 600; for example, a width
            // of 500 gives 460 and a width of 1000 gives 600. Until the first bounds change it is
            // 0, so the constructor's layout has zero width.
            _contentWidth = Math.Min(Bounds.Width - 40, _maxWidth);
            LayoutChildren();
        }

        private void LayoutChildren()
        {
            // Example with height 800 and hint height 100: the hint runs from 310 to 410, and each
            // later row starts 20 below the previous one (spacing 40 minus 20). That puts the
            // password field at 430–450, the button at 470–490 and the label at 510.
            double centerY = Bounds.Height / 2;
            double centerX = Bounds.Width / 2;
            double spacing = 40;

            Rectangle rect = new Rectangle(centerX - _contentWidth / 2, centerY - _hintHeight / 2 - spacing, _contentWidth, _hintHeight);
            SetChildBounds(_hintFrame, rect);

            rect.Top = rect.Bottom + spacing - 20;
            rect.Height = 20;
            SetChildBounds(_passwordEntry, rect);

            rect.Top = rect.Bottom + spacing - 20;
            // Moves the left edge to the middle of the content column and back by half the button
            // width, which centres the 100-wide button.
            rect.Left = rect.Left + rect.Width / 2 - _buttonWidth / 2;
            rect.Width = _buttonWidth;
            SetChildBounds(_unlockButton, rect);

            rect.Top = rect.Bottom + spacing - 20;
            rect.Left = centerX - _contentWidth / 2;
            rect.Width = _contentWidth;
            // The label keeps whatever height it currently has on screen.
            rect.Height = _messageLabel.WindowBounds.Height;
            SetChildBounds(_messageLabel, rect);
        }

        public void SetFile(string path)
        {
            _filePath = path;
            string hint = EncryptedFile.GetPasswordHint(path);
            _hintView.Text = hint;
            // The hint frame is hidden when the hint is null, empty or only whitespace.
            if (string.IsNullOrWhiteSpace(hint))
            {
                _hintFrame.Visible = false;
            }

            _passwordEntry.PlaceholderText = Localizer.GetText(Decode("øª«½·¸È¨\u009A\u0098qsal1vLGH5&\"3", ""), 0, false);
        }

        public void ReleaseResources()
        {
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            ReleaseResources();
        }

        /// <summary>
        /// Sums the first four characters of key into a char seed, then XORs each character i with
        /// (seed + 7·i) % 255. For example, a seed of 300 at i = 2 gives 314 % 255 = 59.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
