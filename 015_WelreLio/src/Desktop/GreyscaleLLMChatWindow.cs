/*
 * Desktop Xwt widgets for viewing attachments. A resizable window hosts an attachment view and
 * keeps a static set of instances so the focused one can be found. A password panel decrypts a
 * file and raises an event when decryption succeeds. A small record holds an image with its
 * caption and source. A preview canvas downloads an image to a numbered temporary file, showing
 * progress, and draws it scaled down and centered. The password panel needs SetFile before Unlock
 * can use the path. The preview's Reset, which both Download and Dispose call, cancels any running
 * download, disposes the image and deletes the temporary file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using WelreLio.Core;
using WelreLio.Core.Attachments;
using WelreLio.Desktop.Controls;
using WelreLio.Diagnostics.Logging;
using WelreLio.Utilities;
using WelreLio.ViewModels;
using Xwt;
using Xwt.Drawing;
namespace WelreLio.Desktop
{
    /// <summary>
    /// Window that shows one attachment source through an AttachmentView stretched over a root
    /// canvas.
    /// </summary>
    public class AttachmentWindow : Xwt.Window
    {
        /// <summary>
        /// Comes from the service locator and is initialized with the context before the view is
        /// built around it.
        /// </summary>
        public readonly AttachmentViewModel ViewModel;
        public readonly AttachmentView AttachmentView;
        private Canvas _rootCanvas;
        /// <summary>
        /// The view model must be initialized before the view takes it, and the layout must exist
        /// before the first ShowAttachment. Registering in OpenWindows lets FocusedWindow find this
        /// instance.
        /// </summary>
        public AttachmentWindow(AttachmentContext context, IAttachmentSource source)
        {
            ViewModel = ServiceLocator.Resolve<AttachmentViewModel>();
            ViewModel.Initialize(context);
            AttachmentView = new AttachmentView(ViewModel, ViewSettings.Default);
            BuildLayout();
            ShowAttachment(source, false);
            OpenWindows.Add(this);
        }
        protected override void OnBoundsChanged(BoundsChangedEventArgs args)
        {
            base.OnBoundsChanged(args);
            // The canvas does not lay out its children itself, so the view is set to the canvas's
            // full bounds on every resize.
            _rootCanvas.SetChildBounds((Widget)AttachmentView, _rootCanvas.Bounds);
        }
        private void BuildLayout()
        {
            // Starts at 600 by 800 with zero padding so the canvas fills the whole window.
            base.Width = 600d;
            base.Height = 800d;
            base.Padding = 0d;
            base.Resizable = true;
            _rootCanvas = new Canvas()
            {
                BackgroundColor = ThemeColors.WindowBackground
            };
            _rootCanvas.AddChild((Widget)AttachmentView);
            base.Content = (Widget)_rootCanvas;
        }
        /// <summary>
        /// Passes the reload flag through to the view with its third argument fixed to false, then
        /// titles the window with the source's display name.
        /// </summary>
        public void ShowAttachment(IAttachmentSource source, bool reload)
        {
            AttachmentView.ShowAttachment(source, reload, false);
            base.Title = source.DisplayName;
        }
        /// <summary>
        /// The view is unloaded before the view model is released, then base close handling runs.
        /// </summary>
        protected override void OnClosed()
        {
            AttachmentView.Unload();
            ViewModel.Release(true);
            base.OnClosed();
        }
        /// <summary>
        /// Unloads only the view's content; the window and its view model stay alive.
        /// </summary>
        public void UnloadContent()
        {
            AttachmentView.Unload();
        }
        /// <summary>
        /// Returns the first registered window whose HasFocus is true, or null if none has focus.
        /// HashSet order is unspecified, so if several report focus, which one is returned is not
        /// defined.
        /// </summary>
        public static AttachmentWindow FocusedWindow
        {
            get
            {
                foreach (AttachmentWindow item in OpenWindows)
                {
                    if (item.HasFocus)
                    {
                        return item;
                    }
                }
                return null;
            }
        }
        /// <summary>
        /// Static set shared by every AttachmentWindow; the constructor adds to it.
        /// </summary>
        private static HashSet<AttachmentWindow> OpenWindows = new HashSet<AttachmentWindow>();
    }
    /// <summary>
    /// Canvas that lays out a centered column of hint frame, password entry, unlock button and
    /// status label, and decrypts the file set by SetFile.
    /// </summary>
    public class PasswordPanel : Canvas
    {
        private RichTextView _hintView;
        private ThemedPasswordEntry _passwordField;
        private Button _unlockButton;
        private Label _statusLabel;
        private FrameBox _hintFrame;
        private string _filePath;
        private double _contentWidth;
        /// <summary>
        /// Public handler field, raised only after a successful decryption.
        /// </summary>
        public EventHandler Unlocked;
        /// <summary>
        /// The 100 default is replaced in the constructor by the hint document's content height,
        /// and later by height-change notifications.
        /// </summary>
        private double _hintHeight = 100f;
        /// <summary>
        /// Caps the column width at 600 however wide the panel gets.
        /// </summary>
        private double _maxWidth = 600d;
        private double _buttonWidth = 100d;
        public PasswordPanel()
        {
            _hintView = new RichTextView(Ixlerio.Formatting.TextStyle.Body, false, true, false);
            _hintView.Layout.SetPadding(20, 20, 20, 20);
            // Subscribed before the height is read, so later text changes reflow the layout.
            _hintView.Document.HeightChanged += OnHintHeightChanged;
            _hintHeight = _hintView.Document.ContentHeight;
            _hintFrame = new FrameBox(_hintView)
            {
                BorderWidth = 1d,
                BorderColor = ThemeColors.FrameBorder
            };
            base.AddChild((Widget)_hintFrame);
            _passwordField = new ThemedPasswordEntry()
            {
                PlaceholderText = Localizer.GetText(Decode("Âäõ÷ÍÎ\u009EòÐ¦¾ªª\u0095Æ¿\u0097\u008Ev{|hE", "R-\u009Alà&Üz\u0012\u0099Htò\t"), 0, false)
            };
            // Return or keypad Enter submits the password; Escape clears the field.
            _passwordField.KeyReleased += OnPasswordKeyReleased;
            base.AddChild((Widget)_passwordField);
            _unlockButton = new ThemedButton(Localizer.GetText(Decode("", "í´Mp2%\u0011"), 0, false));
            _unlockButton.Clicked += OnUnlockClicked;
            base.AddChild((Widget)_unlockButton);
            _statusLabel = new ThemedLabel(Localizer.GetText(Decode("9íêþöÇ\u0089ëÛß±³¡¬ñ¢\u0088\u0097\u0089zzeO~TC]U%", "ÏjÛg\u000E\u0087¾Ø"), 0, false))
            {
                TextAlignment = Alignment.Center,
                TextColor = ThemeColors.LabelText
            };
            base.AddChild((Widget)_statusLabel);
            UpdateLayout();
        }
        private void OnUnlockClicked(object sender, EventArgs e)
        {
            Unlock();
        }

        private void OnPasswordKeyReleased(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return || e.Key == Key.NumPadEnter)
                Unlock();
            else if (e.Key == Key.Escape)
                _passwordField.Password = "";
        }
        /// <summary>
        /// Sums the first four key characters into a mask base c, then XORs character i with (c +
        /// 7i) % 255; % binds tighter than ^. For a sum of 300, masks are 45 at i=0 and 52 at i=1.
        /// The key needs at least four characters, and the output is as long as the input.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }

            return new string(array);
        }

        /// <summary>
        /// Decrypts _filePath to its derived decrypted path. The parent directory is created first
        /// so the output has somewhere to go. The password is cleared right after the attempt
        /// whatever the outcome. The result picks the placeholder message, and only Success raises
        /// Unlocked.
        /// </summary>
        private void Unlock()
        {
            string text = FilePaths.GetDecryptedPath(_filePath);
            Directory.CreateDirectory(Directory.GetParent(text).FullName);
            EncryptedFiles.DecryptResult result = EncryptedFiles.Decrypt(_filePath, text, _passwordField.Password);
            _passwordField.Password = "";
            switch (result)
            {
                case EncryptedFiles.DecryptResult.Success:
                    _passwordField.PlaceholderText = Localizer.GetText(Decode("ÅáîúòÃ\u0085÷×£µ·¥¨Í¹\u0084\u009Bcb}f", "`\u000F/â&\u0098ûo"), 0, false);
                    Unlocked?.Invoke(this, EventArgs.Empty);
                    break;
                case EncryptedFiles.DecryptResult.Failed:
                    _passwordField.PlaceholderText = Localizer.GetText(Decode("ÍùöòÊË\u009Dÿ¯«½¯\u00AD\u0090Å§\u0097r}\u007FfrV_W]\u0005)-'%\u0013\u001E\u0018\u0017\u0011ÐèæèËÆÞ", "\u0002)\u00AD°ïDÐ¦\u008FhØz*ÉM\u008F"), 0, false);
                    break;
                case EncryptedFiles.DecryptResult.WrongPassword:
                    _passwordField.PlaceholderText = Localizer.GetText(Decode("", "mZê\\Y\u0085ïË"), 0, false);
                    break;
                default:
                    _passwordField.PlaceholderText = Localizer.GetText(Decode("", "\u0099ÖqØ½E¹"), 0, false);
                    break;
            }
        }
        public void FocusPassword()
        {
            _passwordField.SetFocus();
        }

        /// <summary>
        /// The extra 2 covers the frame's 1-unit border at the top and bottom.
        /// </summary>
        private void OnHintHeightChanged(object sender, Ixlerio.Events.HeightChangedEventArgs e)
        {
            _hintHeight = e.NewHeight + 2f;
            UpdateLayout();
        }
        protected override void OnBoundsChanged()
        {
            base.OnBoundsChanged();
            // Leaves 20 units on each side, capped at _maxWidth: an 500-wide panel gives 460, a
            // 1000-wide one gives 600. The width is zero until the first bounds change.
            _contentWidth = Math.Min(base.Bounds.Width - 40d, _maxWidth);
            UpdateLayout();
        }
        /// <summary>
        /// The hint sits horizontally centered, lifted 40 above the vertical middle. Each next row
        /// starts 20 below the previous one's bottom. For 800x600 bounds, width 600 and hint height
        /// 100: hint (100,210,600,100), field top 330 with height 20, button top 370 at left 350
        /// and width 100, label top 410 at left 100 and width 600.
        /// </summary>
        private void UpdateLayout()
        {
            double num = base.Bounds.Height / 2d;
            double num2 = base.Bounds.Width / 2d;
            double num3 = 40d;
            Rectangle pos = new Rectangle(num2 - _contentWidth / 2d, num - _hintHeight / 2d - num3, _contentWidth, _hintHeight);
            base.SetChildBounds((Widget)_hintFrame, pos);
            pos.Top = pos.Bottom + num3 - 20d;
            pos.Height = 20d;
            base.SetChildBounds((Widget)_passwordField, pos);
            pos.Top = pos.Bottom + num3 - 20d;
            pos.Left = pos.Left + pos.Width / 2d - _buttonWidth / 2d;
            pos.Width = _buttonWidth;
            base.SetChildBounds((Widget)_unlockButton, pos);
            pos.Top = pos.Bottom + num3 - 20d;
            pos.Left = num2 - _contentWidth / 2d;
            pos.Width = _contentWidth;
            // The label keeps its own current height; the row above fixed the height at 20.
            pos.Height = _statusLabel.WindowBounds.Height;
            base.SetChildBounds((Widget)_statusLabel, pos);
        }
        /// <summary>
        /// Stores the path Unlock will decrypt, shows its password hint, and hides the hint frame
        /// when the hint is blank or whitespace.
        /// </summary>
        public void SetFile(string path)
        {
            _filePath = path;
            string text = EncryptedFiles.GetPasswordHint(path);
            _hintView.Text = text;
            if (string.IsNullOrWhiteSpace(text))
            {
                ((Widget)_hintFrame).Visible = false;
            }

            _passwordField.PlaceholderText = Localizer.GetText(Decode("òÔ¥§½¾Î¢\u0080\u0096\u008E}{f7pF]FK,85", "è¿t\u0099´³¾³"), 0, false);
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
    /// <summary>
    /// Plain holder whose constructor assigns its four fields as given, with no checks.
    /// </summary>
    public class ImageItem
    {
        public string Name;
        public string Caption;
        public Image Image;
        public string Source;
        public ImageItem(string name, string caption, Image image, string source)
        {
            Name = name;
            Caption = caption;
            Image = image;
            Source = source;
        }
    }
    /// <summary>
    /// Canvas that draws one image scaled to fit and can fetch it from a URL into a temporary file,
    /// covering itself with a progress box while downloading.
    /// </summary>
    public class ImagePreview : Canvas
    {
        private Image _image;
        private VBox _progressBox;
        private ProgressBar _progressBar;
        private Label _statusLabel;
        private WebClient _client;
        private string _downloadPath;
        private bool _downloading;
        public ImagePreview()
        {
            _progressBox = new VBox()
            {
                Spacing = 0d
            };
            base.AddChild((Widget)_progressBox);
            _progressBar = new ProgressBar();
            _statusLabel = new Label
            {
                Margin = 5d
            };
            _progressBox.PackStart(_progressBar);
            _progressBox.PackStart(_statusLabel);
            // Progress stays hidden until a download starts.
            ProgressVisible = false;
        }
        private bool ProgressVisible
        {
            get
            {
                return ((Widget)_progressBox).Visible;
            }
            set
            {
                ((Widget)_progressBox).Visible = value;
            }
        }

        /// <summary>
        /// The progress box covers the whole canvas.
        /// </summary>
        protected override void OnBoundsChanged()
        {
            base.SetChildBounds((Widget)_progressBox, base.Bounds);
        }
        /// <summary>
        /// The previous image is disposed before it is replaced, and QueueDraw makes OnDraw paint
        /// the new one.
        /// </summary>
        public void LoadImage(string path)
        {
            _image?.Dispose();
            _image = ImageLoader.Load(path, -1, -1);
            base.QueueDraw();
        }
        /// <summary>
        /// Names come from the static counter plus the extension. The counter is increased after
        /// each call, so names differ within a process.
        /// </summary>
        private static string CreateTempPath(string extension)
        {
            string result = TempFiles.GetPath(Decode("", "¸=å\u0084¿") + string.Format("{0}", _tempCounter) + Decode("5KDQP[", "¤´\u008D4Û`9¨\u0011ª") + extension);
            _tempCounter++;
            return result;
        }
        /// <summary>
        /// Reset runs first, so a running download is cancelled and its file deleted before a new
        /// one starts.
        /// </summary>
        public void Download(string url)
        {
            Reset();
            _progressBar.Fraction = 0.0;
            _statusLabel.Text = "";
            ProgressVisible = true;
            WebClient webClient = new WebClient();
            webClient.DownloadProgressChanged += (sender, e) =>
            {
                // Maps a percentage to a fraction: 45 becomes 0.45.
                _progressBar.Fraction = e.ProgressPercentage / 100d;
            };
            int num = url.LastIndexOf('.');
            string extension = "";
            if (num != -1)
            {
                extension = url.Substring(num);
            }

            string filePath = CreateTempPath(extension);
            // If Reset has cleared _downloading, only the progress is hidden. A cancelled download
            // changes nothing. Otherwise the image is loaded and progress hidden. If loading
            // throws, the progress bar is hidden, the status message depends on whether a
            // non-empty file exists, and the URL and exception are logged.
            webClient.DownloadFileCompleted += (sender, e) =>
            {
                try
                {
                    if (!_downloading)
                    {
                        ProgressVisible = false;
                    }
                    else if (!e.Cancelled)
                    {
                        LoadImage(filePath);
                        ProgressVisible = false;
                    }
                }
                catch (Exception ex)
                {
                    ((Widget)_progressBar).Visible = false;
                    // A zero-length file counts as missing, so an empty download gets the same
                    // message as no file at all.
                    bool exists = File.Exists(filePath);
                    if (exists && new FileInfo(filePath).Length == 0L)
                    {
                        exists = false;
                    }
                    if (exists)
                    {
                        _statusLabel.Text = Localizer.GetText(Decode("Òì×ÃÁ\u0094\u0091º\u00A0´±\u0081\u0086¾\u0096`lfxziNVP!", "~½\u0004WýáÞ×4"), new string[] { ex.Message });
                    }
                    else
                    {
                        _statusLabel.Text = Localizer.GetText(Decode("PnQEC\u0016y'$8>\u0006=\u001F3\u0011òâÿõÀÌâÓÙ\u00ADª", "ÁÄFH\u0019\u0093¥"), 0, false);
                    }
                    Log.Error(LogText.Format(string.Concat(Decode("x<(7)\u0014\u000E\u0001\u001B\\ôâøôú\u0086ÁÛÚ¦\u00A0¾°þ\u0081\u0083\u0084\u0094nfqs{A\u000C^_%!.v;\r\u0007\u0017Y", ""), url, Decode("Â ", "\u0006ÏCß\u009F©èU"), string.Format("{0}", ex)), Array.Empty<object>()), 106);
                }
            };
            // The client, path and flag are stored so Reset can later cancel this download and
            // delete its file.
            webClient.DownloadFileAsync(new Uri(url), filePath);
            _downloading = true;
            _downloadPath = filePath;
            _client = webClient;
        }
        /// <summary>
        /// Cancelling and disposing the client and clearing _downloading make a later completion
        /// callback only hide the progress. A failed temp-file delete is logged as a warning and
        /// not rethrown.
        /// </summary>
        public void Reset()
        {
            if (_client != null)
            {
                _client.CancelAsync();
                _client.Dispose();
                _downloading = false;
                _client = null;
            }
            _image?.Dispose();
            _image = null;
            if (_downloadPath != null && File.Exists(_downloadPath))
            {
                try
                {
                    File.Delete(_downloadPath);
                }
                catch (Exception)
                {
                    Log.Warning(LogText.Format(Decode("", "$\u00AD\u000Cö´") + _downloadPath + Decode("", ",1#Â¬ã%SÒþJ"), Array.Empty<object>()), 131);
                }
            }
        }

        /// <summary>
        /// Draws nothing without an image. Otherwise it fills the bounds black and draws the image
        /// centered at the no-upscale scale. For a 400x300 canvas, an 800x400 image gets scale 0.5
        /// and draws 400x200 at (0,50); a 200x100 image is capped at 1 and draws at (100,100).
        /// </summary>
        protected override void OnDraw(Context ctx, Rectangle dirtyRect)
        {
            if (_image != null)
            {
                ctx.Rectangle(base.Bounds);
                ctx.SetColor(Colors.Black);
                ctx.Fill();
                double num = GetScale(base.Bounds.Width, base.Bounds.Height, true);
                double num2 = _image.Width * num;
                double num3 = _image.Height * num;
                double num4 = (base.Bounds.Width - num2) / 2.0;
                double num5 = (base.Bounds.Height - num3) / 2.0;
                ctx.DrawImage(_image, new Rectangle(0.0, 0.0, _image.Width, _image.Height), new Rectangle(num4, num5, num2, num3));
            }
        }
        /// <summary>
        /// Fit-inside scale: the smaller of the width and height ratios, capped at 1 when noUpscale
        /// is set. _image must be non-null.
        /// </summary>
        private double GetScale(double width, double height, bool noUpscale)
        {
            double num = width / _image.Width;
            double num2 = height / _image.Height;
            if (noUpscale)
            {
                return Math.Min(1.0, Math.Min(num, num2));
            }

            return Math.Min(num, num2);
        }

        /// <summary>
        /// Same XOR scheme as PasswordPanel.Decode: mask base from the first four key characters,
        /// then (c + 7i) % 255 per character.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = text.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = (char)(array[i] ^ (c + i * 7) % 255);
            }

            return new string(array);
        }

        /// <summary>
        /// Reset after base disposal cancels any download, disposes the image and deletes the
        /// temporary file.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Reset();
        }

        private static readonly ILogger Log = LogManager.GetLogger(Decode("]xr\\WMZTo\u000C*%6\u0010\u0004\u0002WÉêïòùõÃÔÏÚ´", "í´\u008FÖ\u0081"));
        /// <summary>
        /// Static and shared by all previews, so every instance draws from one sequence starting at
        /// 1.
        /// </summary>
        private static int _tempCounter = 1;
    }
}
