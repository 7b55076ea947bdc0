/*
 * Builds two modal dialogs from the shared AppDialog base: an error dialog that shows a message
 * and its details, and an update dialog that shows a new version's release notes. Every caption
 * comes from Localization.GetText, using a key that each class's own Decode turns back into text.
 * The update dialog copies its constructor arguments into fields and only then calls Build, which
 * reads those fields. Its optional skip checkbox writes straight to AppSettings.Current, so the
 * choice persists whichever button is pressed.
 */
using System;
using WelreLio.Common;
using WelreLio.UI;
using WelreLio.Dialogs;
using WelreLio.Configuration;
using WelreLio.Desktop.Widgets;
using WelreLio.Controls;
using WelreLio.Desktop;
using Xwt;
using Xwt.Drawing;
using CheckBox = Xwt.CheckBox;
namespace WelreLio.Desktop
{
    /// <summary>
    /// Error dialog whose content is one word-wrapped label holding the message, followed by the
    /// details on the next line, and whose buttons depend on singleButton.
    /// </summary>
    public class ErrorMessageWindow : AppDialog
    {
        public ErrorMessageWindow (Boolean singleButton, String message, String details)
        {
            Build (singleButton, message, details);
        }
        /// <summary>
        /// Sets the title, the label and the buttons, then fixes the width at 600 while the height
        /// follows the content.
        /// </summary>
        private void Build (Boolean singleButton, String message, String details)
        {
            Title = Localization.GetText(Decode("","b\u0092xéð\u001FO"),0,false);
            // String.Join with '\n' keeps message and details on separate lines inside the single
            // label.
            var label = new ThemedLabel (Localization.GetText(Decode("ü²µ¡§ò¶\u0084\u0094\u0080pbmayGoCJP4","A\u0097fz6ñ*ä%Ã\u001Bc"),1,String.Join ('\n', message, details))) {Wrap = WrapMode.Word};
            // A true singleButton gives one button; otherwise SetButtons receives two captions.
            if (singleButton) SetButtons (Localization.GetText(Decode("","\u0017<3Ë±/¿`a¦\u0006"),0,false));
            else SetButtons (Localization.GetText(Decode("","¥áû«\u0015"),0,false),Localization.GetText(Decode("µ\u0085\u008Ci\u007F:IGZDVL1","f«±-Ò\u0017µ\\mNÒ4\u0018"),0,false));
            Content = label;
            Width = 600;
        }

        /// <summary>
        /// XORs each character with (seed + i * 7) % 255, where seed is the sum of the first four
        /// key characters, cast to char. For example, a seed of 300 masks index 2 with 314 % 255 =
        /// 59.
        /// </summary>
        private static String Decode (String text, String key)
        {
            var seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) chars[ i ] = (char)(chars[ i ] ^(seed + i * 7) % 255);
            return new String (chars);
        }
    }
    /// <summary>
    /// Dialog announcing a newer version, with its notes, an optional beta warning and, for
    /// automatic checks, a checkbox to skip this update.
    /// </summary>
    public class UpdateAvailableWindow : AppDialog
    {
        private Version version;
        private String title;
        private String releaseNotes;
        private String actionButtonText;
        private Boolean manualCheck;
        private Boolean isBeta;
        private CheckBox skipCheckBox;
        private NotesView notesView;

        /// <summary>
        /// Build reads every field, so all of them must be assigned before it runs.
        /// </summary>
        public UpdateAvailableWindow (Version newVersion, String windowTitle, String notes, String buttonText, Boolean userInitiated, Boolean beta)
        {
            version = newVersion;
            title = windowTitle;
            releaseNotes = notes;
            actionButtonText = buttonText;
            manualCheck = userInitiated;
            isBeta = beta;
            Build ();
        }

        private void Build ()
        {
            Title = title;
            Width = 450;
            // The caller's action text becomes the first button, next to a localized second
            // button.
            SetButtons (actionButtonText, Localization.GetText(Decode("x4<;93J(\u0013\u0017ãââ","IìK¸#¤\u0008\u0081Ùì"),0,false));
            var layout = new VBox { Spacing = 20 };
            Content = layout;
            var versionLabel = new ThemedLabel (Localization.GetText(Decode("","Ð\u001Ecù¬15\u008C"),0,version.ToString ()));
            layout.PackStart (versionLabel);
            notesView = new NotesView(Ixlerio.Notes.NotesViewMode.ReadOnly, false, true, false);
            notesView.Renderer.Style.SetPadding (0, 0, 5, 5);
            notesView.BackgroundColor = ThemeColors.DialogBackground;
            notesView.MarginLeft = 10;
            notesView.MarginBottom = 10;
            notesView.Text = releaseNotes;
            layout.PackStart (notesView);
            // Each content size change starts its own timer, which sets Height to 0 every 500 ms.
            notesView.ContentSizeChanged += (sender, e) =>
            {
                var remainingResizes = 10;
                Xwt.Application.TimeoutInvoke (500, (() =>
                {
                    if (IsDisposed)
                        return false;
                    Height = 0;
                    // The timer keeps running while the callback returns true; counting down from
                    // 10 gives ten ticks, and the timer stops early once the dialog is disposed.
                    return --remainingResizes > 0;
                }));
            };
            if (isBeta)
            {
                var betaLabel = new ThemedLabel (Localization.GetText(Decode("ÄîïùóÄ\u0084äÈÛ§¹±õ±\u008C\u0082\u0081\u0097ehgIGXE^L (","´ÕÀ5m½"),0,false));
                betaLabel.Font = betaLabel.Font.WithWeight (FontWeight.Bold);
                layout.PackStart (betaLabel);
            }
            // The skip option appears only for checks the user did not start.
            if (!manualCheck)
            {
                skipCheckBox = new ThemedCheckBox (Localization.GetText(isBeta ? Decode("","Ä\u008Dû\u000BäÃb|") : Decode("*\u001C\u001Dïåö¶ÊÖÉÕÏ§ç\u0094¸\u0090\u008A\u0098¡\u009Fo`~s_BMZT","¨\u000F~8Ä"),0,false));
                skipCheckBox.Toggled += (sender, e) =>
                {
                    // For betas the checkbox toggles the SkipBetaUpdates flag; otherwise it stores
                    // this version as SkippedVersion while checked and clears it to null when
                    // unchecked.
                    if (isBeta)
                        AppSettings.Current.SkipBetaUpdates = skipCheckBox.State == CheckBoxState.On;
                    else AppSettings.Current.SkippedVersion = skipCheckBox.State == CheckBoxState.On ? version : (Version) null;
                };
                layout.PackStart (skipCheckBox);
            }
        }

        /// <summary>
        /// The notes view is created in Build and is disposed here after the base dialog.
        /// </summary>
        protected override void Dispose (Boolean disposing)
        {
            base.Dispose (disposing);
            notesView.Dispose ();
        }

        /// <summary>
        /// Uses the same XOR mask as ErrorMessageWindow.Decode.
        /// </summary>
        private static String Decode (String text, String key)
        {
            var seed = (char)(key[ 0 ] + key[ 1 ] + key[ 2 ] + key[ 3 ]);
            var chars = text.ToCharArray ();
            for (int i = 0; i < chars.Length; i++) chars[ i ] = (char)(chars[ i ] ^(seed + i * 7) % 255);
            return new String (chars);
        }
    }
}
