namespace WelreLio.Dialogs
{
    /// <summary>
    /// Shows the "update available" message box with the download link of the new version
    /// </summary>
    public class UpdateAvailableDialog : MessageDialogBase
    {
        // Current WelreLio version
        private System.Version currentVersion;
        // Message to show
        private string message;
        // Download link of new version
        private string downloadLink;
        // Label and link for the "go to website" link
        private string websiteLink;
        // True to hide the update option checkbox
        private bool hideUpdateOption;
        // True if we have auto-updates enabled
        private bool autoUpdateEnabled;

        private Xwt.CheckBox updateCheckBox;
        private HtmlControls.HtmlView detailsView;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="version">Current WelreLio version</param>
        /// <param name="messageText">Message to show</param>
        /// <param name="link">Download link of new version</param>
        /// <param name="websiteLinkText">Label and link for the "go to website" link</param>
        /// <param name="hideOption">True to hide the update option checkbox</param>
        /// <param name="autoUpdate">True if we have auto-updates enabled</param>
        public UpdateAvailableDialog(System.Version version, string messageText, string link, string websiteLinkText, bool hideOption, bool autoUpdate)
        {
            currentVersion = version;
            message = messageText;
            downloadLink = link;
            websiteLink = websiteLinkText;
            hideUpdateOption = hideOption;
            autoUpdateEnabled = autoUpdate;

            BuildUi();
        }

        /// <summary>
        /// Design the UI
        /// </summary>
        private void BuildUi()
        {
            Title = message;

            Width = 450;

            // Link to the website
            SetFooter(websiteLink,
                new[] {WelreLio.Common.LocalizationManager.GetString(DecodeString("x4<;93J(\u0013\u0017ãââ", "³EFúÃ¢\u008A ÉB"), 0, false)});

            Xwt.VBox mainBox = new Xwt.VBox();
            mainBox.Spacing = 20;
            Content = mainBox;

            // Current version
            Xwt.Label versionLabel = new AppLabel(WelreLio.Common.LocalizationManager.GetString(DecodeString("", ""), 0, new[]
            {
                currentVersion.ToString()
            }));
            mainBox.PackStart(versionLabel);

            detailsView = new HtmlControls.HtmlView(Ixlerio.Rendering.RenderQuality.Fast, false, true, false);
            detailsView.Document.Body.SetPadding(0, 0, 5, 5);
            detailsView.BackgroundColor = ThemeColors.DialogBackground;
            detailsView.MarginLeft = 10;
            detailsView.MarginBottom = 10;
            detailsView.Html = downloadLink;
            mainBox.PackStart(detailsView);

            detailsView.ContentSizeChanged += (sender, e) =>
            {
                int remainingResizes = 10;
                Xwt.Application.TimeoutInvoke(500, delegate
                {
                    if (IsDisposed)
                    {
                        return false;
                    }
                    else
                    {
                        Height = 0;
                        return --remainingResizes > 0;
                    }
                });
            };

            if (autoUpdateEnabled)
            {
                AppLabel warningLabel =
                    new AppLabel(WelreLio.Common.LocalizationManager.GetString(DecodeString
                        ("\u0008:;\r\u0007\u0008X(ôïóíÅ\u0089ýÐÎµ£²½¬´\u0088\u0085\u008Ejxt|", ""), 0, false));
                warningLabel.Font = warningLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                mainBox.PackStart(warningLabel);
            }

            if (!hideUpdateOption)
            {
                updateCheckBox = new AppCheckBox(WelreLio.Common.LocalizationManager.GetString(autoUpdateEnabled ? DecodeString
                    ("", "½&I+Ò\u001AÈ·¼")
                    : DecodeString
                        ("¢\u0084\u0095\u0097lm?MoBL@^l\r?\u00191\u0011>\u0016\u0017èæë×úÅÂÜ", "\u008F\u008A|P"), 0, false));
                updateCheckBox.Toggled += (sender, e) =>
                {
                    if (autoUpdateEnabled)
                    {
                        AppSettings.Current.AutoUpdate = updateCheckBox.State == Xwt.CheckBoxState.On;
                    }
                    else
                    {
                        AppSettings.Current.IgnoredUpdateVersion = updateCheckBox.State == Xwt.CheckBoxState.On ? currentVersion : null;
                    }
                };
                mainBox.PackStart(updateCheckBox);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            detailsView.Dispose();
        }

        private static string DecodeString(string encoded,
            string key)
        {
            var seed = (char)(key[0] +
                              key[1] +
                              key[2] +
                              key[3]);
            var chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] =
                    (char)(chars[i] ^
                           (seed + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
