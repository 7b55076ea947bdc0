/*
 * Builds a modal dialog that asks whether to change the error-reporting setting, and applies the
 * change when the user confirms. Show_This opens the dialog only when the requested mode matches
 * the current CommonValues.allowSendException. On the confirming command it flips that flag and
 * passes the new value to aboutpage.UpdateExceptionMail. The dialog's checkbox writes its state to
 * CommonValues.currentVal, separately from that flag.
 */
using CalsaVia.UI.Windows;
using System.Text.Json;
using WelreLio.Common;
using WelreLio.Properties;
using WelreLio.SkiaCommon.UI.Common;
using WelreLio.Utility.Misc;
using WelreLio.About;
using Xwt;

namespace WelreLio.Pages.Settings.General
{
    public partial class send_error_messages_to_development_team : Window
    {
        private CheckBox sendException;
        private readonly bool _allowSendException = false;
        public send_error_messages_to_development_team(bool allowSendException)
        {
            // Must be set before Init_General runs, because the subtitle text is chosen from it.
            _allowSendException = allowSendException;

            this.Pump(true);

            Init_General();
        }


        void Init_General()
        {
            this.Title = null11.null12;
            Width = 450;
            this.AddButtons(null11.null13, new string[] { null11.null20 });
            VBox content = new()
            {
                Spacing = 20,
            };
            this.Content = content;
            
            UIUtility.SubTitle subTitle = new(_allowSendException ? null11.null14 : null11.null15);
            content.PackStart(subTitle);


            var container = new HBox();
            content.PackStart(container);

            var goto_github_issues = new UIUtility.LinkButton(null11.null16);
            goto_github_issues.Clicked += (_, _) =>
            {
                aboutpage.launchGithubFundding(null11.null17); 
            };
            container.PackStart(goto_github_issues);



            sendException = new CheckBox(null11.null18);
            sendException.Toggled += delegate
            {
                // This runs on every toggle, not only on confirmation. The checkbox starts in its
                // default state and is not loaded from any stored value.
                CommonValues.currentVal = sendException.State == CheckBoxState.On;
            };


            content.PackStart(sendException);
        }

        internal static void Show_This(bool allowSendException)
        {
            // This is the same as allowSendException == CommonValues.allowSendException. For
            // example, passing true while the flag is false shows nothing.
            if ((allowSendException && CommonValues.allowSendException) || (!allowSendException && !CommonValues.allowSendException))
            {
                send_error_messages_to_development_team dialog = new(allowSendException);

                if (dialog.Run(MainWindow.mainW) == null11.null19)
                {
                    // Stores the inverse of the argument, so confirming a call made with true
                    // turns reporting off, and one made with false turns it on.
                    CommonValues.allowSendException = !allowSendException;
                    
                    aboutpage.UpdateExceptionMail(!allowSendException);
                }
            }
        }
    }
}
