/*
 * Builds a borderless popup for one backup plan that shows when its last backup finished, a
 * checkbox for a stored per-plan Wi-Fi setting, and, for plans on this device, a live status line.
 * Draw must be called after construction, because it registers the window and creates all of its
 * content. The status query runs on a background task, and only its result is applied to the
 * widgets on the UI thread. All visible text passes through the private Decrypt helper and then,
 * in most cases, through Helpers.L.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.Threading.Tasks;
using CalsaVia;
using WelreLio.Client;
using WelreLio.Core.Backup;
using WelreLioCore;
using WelreLio.Properties;
using Xwt;
using WelreLio.Backup.Business;

#pragma warning disable CS4014

namespace WelreLio.Views
{
    public class AboutDialog : PopupWindow
    {
        public AboutDialog(Widget parent) : base(parent)
        {
        }

        /// <summary>
        /// Everything the popup shows is taken from alert.Key, which identifies the plan and the
        /// device, and from alert.DeviceManagementType.
        /// </summary>
        public void Draw(BackupPlan alert)
        {
            App.WindowManager.Register(this);

            this.Decorated = false;
            this.ShowInTaskbar = false;
            this.Resizable = false;
            this.Width = 240;
            this.Padding = 0;

            var topVbox = new VBox
            {
                // the color acts like the border's color
                BackgroundColor = MyColors.MossGreen
            };
            this.Content = topVbox;

            // A Margin of 1 leaves a one-pixel strip of the outer green box showing around this
            // inner box, which draws the border that Decorated = false removes.
            var vbox = new VBox { BackgroundColor = Theme.IsDarkMode ? MyColors.DarkGreen : MyColors.LightGreen, Margin = 1, Spacing = 0 };
            topVbox.PackStart(vbox);

            var backupLabel = new ThemedLabel();
            backupLabel.Font = backupLabel.Font.WithScaledSize(0.8);
            backupLabel.TextColor = MyColors.LightBlue;
            // Single throws unless exactly one spec matches both the plan and the device, so a
            // missing or duplicated spec stops Draw at this point.
            var firstBackupSpec =
                App.Database.BackupSpecs.Single(x => x.BackupPlanId == alert.Key.BackupPlanId && x.DeviceId == alert.Key.DeviceId);
            // DateTime.MinValue marks a spec with no finished backup, which gets its own text;
            // otherwise the end time is converted to local time before it is appended.
            if (firstBackupSpec.LastEndTime != DateTime.MinValue)
            {
                backupLabel.Text = Helpers.L(Decrypt("ÆàñûñÂ\u0082àÃ¯«á\u009A¼\u0097\u009F¡\u0080okjr", ":\\)ÂÑ"), 0, false) + Decrypt("¿¬", "*õvî\"¡çò\u0008") + firstBackupSpec.LastEndTime.ToLocalTime().ToLocaleString(true);
            }
            else
            {
                backupLabel.Text = Helpers.L(Decrypt("*\u001C\u001Dïåö¶ÌßÃ×\u0095\u008C¬¦²¬", ""), 0, false);
            }

            var table = new Table { DefaultRowSpacing = 0, DefaultColumnSpacing = 0, Margin = 3 };
            var imageErr = new ImageView();
            imageErr.Visible = false;
            var progressIcon = new RotateIndicator() { HeightRequest = 20, WidthRequest = 20, Visible = false };
            var messageExtra = new ThemedLabel();
            var hbox2 = new HBox { WidthRequest = 23 };
            hbox2.PackStart(progressIcon);
            hbox2.PackStart(imageErr);
            // The icon cell sits in column 0 and spans rows 0 to 2, with a fixed width of 23, so
            // the spinner and the status image share one slot.
            table.Add(hbox2, 0, 0, 3, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);


            table.Add(messageExtra, 1, 0);
            table.Add(backupLabel, 1, 1);
            // Adds 5 units of space above row 2, which holds the checkbox.
            table.SetRowSpacing(2, 5);

            var checkBox = new ThemedCheckBox(Helpers.L(Decrypt("ÝÉÆÂÚÛí\u0099¨¶¼È¬\u0081\u008FlYhv|", "\u000EÉ`a\u0016"), 0, false));

            checkBox.State = CheckBoxState.Off;
            // When App.IsPro is false, the box stays off and disabled; otherwise it shows the
            // stored setting for this plan.
            if (!App.IsPro)
            {
                checkBox.Sensitive = false;
            }
            else if (App.Database.UseWifi(alert.Key))
            {
                checkBox.State = CheckBoxState.On;
            }

            // Each toggle writes the new choice to the database at once, with no confirm step.
            checkBox.Toggled += delegate
            {
                if (checkBox.State == CheckBoxState.On)
                {
                    App.Database.SetUseWifi(alert.Key);
                }
                else
                {
                    App.Database.SetUseNowifi(alert.Key);
                }
            };
            table.Add(checkBox, 1, 2);

            if (alert.DeviceManagementType == DeviceManagement.Type.ThisDevice)
            {
                progressIcon.Visible = true;
                messageExtra.Text = Helpers.L(Decrypt("@bsuO@\0fE-)\u007F\u001B7\u0003\u000E\u001F\u0012ìîÖøìæÄÒÔ¦\u00AD¼", "îÖ\u0014*û}L"), 0, false);
                // GetState runs on the thread pool so the dialog does not block while it runs; the
                // task is not awaited, which is why CS4014 is disabled, and EnableExceptionLogging
                // receives it.
                TaskHelper.EnableExceptionLogging(Task.Run(() =>
                {
                    var backupState = App.BackupService.GetState(alert);
                    // Widget changes are sent back through Application.Invoke so they run on the
                    // UI thread.
                    Application.Invoke(() =>
                    {
                        // The branches are checked in order: a null state, then an invalid one,
                        // then ready and ok together, then ready alone, then ok alone. The first
                        // match sets the message and the image.
                        if (backupState == null)
                        {
                            messageExtra.Text = Helpers.L(Decrypt("", "\\\u0008c\u0096®Å."), 0, false);
                        }
                        else if (!backupState.IsValid)
                        {
                            messageExtra.Text = backupState.ErrorMessage;
                        }
                        else if (backupState.IsReady && backupState.IsOk)
                        {
                            messageExtra.Text = Helpers.L(Decrypt("¿jk}wx\u0008~MU!g\u001C8=\u0004\02\u0014åÚêûòÐÎñÑ¡©©°¯", "©\u00A0WZ\u007Fá\u0010ü2"), 0, false);
                            imageErr.Image = ImageLoader.Load(Decrypt("", "®ü\t\u0016}¢~"), true);
                        }
                        else if (backupState.IsReady)
                        {
                            messageExtra.Text = Helpers.L(Decrypt("aERV./a\u0005$\n\u0008\\5ïäïùßËËßßÚµ", "u\u0004\u000C\u009Fo"), 0, false);
                            imageErr.Image = ImageLoader.Load(Decrypt("", "Ôâé¹\u000CÒ"), true);
                        }
                        else if (backupState.IsOk)
                        {
                            messageExtra.Text = Helpers.L(Decrypt("", "æ"), 0, false);
                            imageErr.Image = ImageLoader.Load(Decrypt("", "\u0012ãqV"), true);
                        }
                        else
                        {
                            messageExtra.Text = Helpers.L(Decrypt("", "Ì"), 0, false);
                            imageErr.Image = ImageLoader.Load(Decrypt("\t\u000C\u000E0\u000Báîà»ØÆÙÚÌÐ¶ã\u009D¶\u0083\u008E\u0095\u0084ÐUtzxq]QCK6b\u0006*5\u0007+\u0017\tá¥â÷Ç",
                                "U%C\u009FöE±¡"), true);
                        }

                        // The spinner is replaced by the status image whichever branch ran.
                        progressIcon.Visible = false;
                        imageErr.Visible = true;
                    }, true);
                }));
            }
            else
            {
                // Plans that are not on this device get fixed text and never query a state.
                messageExtra.Text = Decrypt("'_6", "³");
            }

            vbox.PackStart(table);
        }

        /// <summary>
        /// Sums the first four characters of keyText into one key, then XORs each character of text
        /// with (key + 7 × index) % 255.
        /// </summary>
        private static string Decrypt(string text, string keyText)
        {
            char key = (char) (keyText[0] + keyText[1] +
                               keyText[2] + keyText[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char) (((int) chars[i]) ^ ((((int) key + (i*7))%255)));
            return new string(chars);
        }
    }
}
