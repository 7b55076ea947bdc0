/*
 * Builds a small borderless popup that shows one notification's title, start date and a flag
 * checkbox, and keeps the flag in sync with the notification manager. For SYSTEM notifications it
 * runs the notification's action on a background task while a spinner shows, then sets the title
 * and status icon from the result on the UI thread. Displayed texts and icon names come from
 * DecodeString, and most texts are then looked up through TranslationManager.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Common;
using WelreLio.Notifications;
using WelreLio.Notifications.Storage;
using WelreLio.Threading;

namespace WelreLio.Panels
{
    public class NotificationDetailsPopup : PopupWindowBase
    {
        /// <summary>
        /// The constructor only passes the anchor to the base class, so nothing is laid out until
        /// ShowNotification runs.
        /// </summary>
        public NotificationDetailsPopup(Xwt.Widget anchorWidget) : base(anchorWidget)
        {

        }

        /// <summary>
        /// Builds the whole popup content in one pass and replaces Content. It needs exactly one
        /// notification record with the same SourceId and SequenceNumber as the notification.
        /// </summary>
        public void ShowNotification(UserNotification notification)
        {
            DesktopServices.WindowManager.RegisterWindow(this);

            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = 0;
            // The inner box has a margin of 1 over the outer box's border colour, so a one-unit
            // frame of that colour shows around the popup.
            var outerBox = new VBox() { BackgroundColor = ThemeColors.Border };
            Content = outerBox;

            // Vertical box inside the vertical container
            var innerBox = new VBox()
            {
                BackgroundColor = (GlobalBaseData.DarkTheme) ? ThemeColors.DarkBackground : ThemeColors.LightBackground,
                Margin = 1,
                Spacing = 0d
            };
            outerBox.PackStart(innerBox);

            var dateLabel = new ThemedLabel();
            dateLabel.Font = dateLabel.Font.WithScaledSize(.8);
            dateLabel.TextColor = ThemeColors.SecondaryText;

            // Single throws if no record matches or if more than one does.
            var record = DesktopServices.NotificationManager.NotificationRecords
                .Single(item => item.SourceId == notification.Id.SourceId
                                && item.SequenceNumber == notification.Id.SequenceNumber);

            // DateTime.MinValue means there is no start date, so a different translated text with
            // no date is shown.
            if (record.StartDate != DateTime.MinValue)
            {
                // The stored start date is converted to local time before it is formatted.
                dateLabel.Text = TranslationManager.GetString(DecodeString("ÜöÇÁÛÜì\u009A©¹½Ë\u00A0\u0092\u0089vZiy}@H", ""), 0, false) + DecodeString(" \u0001", "F\u009D\t-{Byd@°Ç\u0002") + DateDisplay.Format(record.StartDate.ToLocalTime(), true);
            }
            else
            {
                dateLabel.Text = TranslationManager.GetString(DecodeString("±\u0095eg}~\u000EtW[_m\u00044.:\u0014", "]ZÛb¢üÈð4"), 0, false);
            }

            var table = new Table()
            {
                DefaultRowSpacing = 0,
                DefaultColumnSpacing = 0,
                Margin = 3d,
            };

            var statusImage = new ImageView();
            statusImage.Visible = false;

            var spinner = new BusySpinner()
            {
                HeightRequest = 20,
                WidthRequest = 20,
                Visible = false,
            };

            var titleLabel = new ThemedLabel();

            var iconBox = new HBox()
            {
                WidthRequest = 23,
            };
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusImage);

            // The icon box sits in column 0 and spans rows 0 to 2. This puts the spinner or status
            // icon beside the title, date and checkbox rows in column 1.
            table.Add(iconBox, 0, 0, 3, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Fill);
            table.Add(titleLabel, 1, 0, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);
            table.Add(dateLabel, 1, 1, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);
            // All other rows and columns keep zero spacing. Only row index 2, the checkbox row,
            // gets spacing of 5.
            table.SetRowSpacing(2, 5);

            var flagCheckBox = new ThemedCheckBox(TranslationManager.GetString(DecodeString("YMJ^V'i\u001D,2\0D0\r\u000BéÞíõÁ", "\u00AD\u00ADçÙ"), 0, false));
            flagCheckBox.State = CheckBoxState.Off;

            // If flags cannot be edited, the checkbox is disabled and stays Off, and the stored
            // flag is never read.
            if (!DesktopServices.CanEditFlags)
            {
                flagCheckBox.Sensitive = false;
            }
            else if (DesktopServices.NotificationManager.IsFlagged(notification.Id))
            {
                flagCheckBox.State = CheckBoxState.On;
            }


            // The handler is attached after the initial State is set. Because of that, checking
            // the box for an already flagged notification does not call SetFlag again. Each later
            // toggle goes straight to the manager.
            flagCheckBox.Toggled += delegate
            {
                if (flagCheckBox.State == CheckBoxState.On)
                {
                    DesktopServices.NotificationManager.SetFlag(notification.Id);
                }
                else
                {
                    DesktopServices.NotificationManager.ClearFlag(notification.Id);
                }
            };

            table.Add(flagCheckBox, 1, 2, 1, 1, false, false, WidgetPlacement.Start, WidgetPlacement.Start);

            // Only SYSTEM notifications run an action. The spinner stays visible until the result
            // arrives.
            if (notification.Type == NotificationType.SYSTEM)
            {
                spinner.Visible = true;
                titleLabel.Text = TranslationManager.GetString(DecodeString("¨\u009A\u009Bnfw9M\\BP\u0014\u0002 *56\r\u0005\u0015?ïõÍýýÍÍÔË", "æN5\u0082Í#ð\u009B7"), 0, false);

                // Execute runs on a thread-pool task so the UI is not blocked. The task is passed
                // to EnableExceptionLogging and is not awaited.
                TaskExtensions.EnableExceptionLogging(Task.Run(() =>
                {
                    var result = DesktopServices.NotificationActions.Execute(notification);
                    // Widgets are changed only inside Application.Invoke, because Xwt widgets must
                    // be updated on the UI thread.
                    Application.Invoke(() =>
                    {
                        // The branches are checked in order: success, then unhandled, then warning
                        // and error together, then warning alone, then error alone. A result with
                        // both flags therefore gets the combined text and icon, not the warning
                        // icon.
                        if (result.Succeeded)
                        {
                            if (result.Message != null)
                            {
                                titleLabel.Text = result.Message;
                            }
                            else
                            {
                                titleLabel.Text = TranslationManager.GetString(DecodeString("", "³yòæ\u0002\u0094S"), 0, false);
                            }
                        }
                        else if (!result.IsHandled)
                        {
                            // An unhandled result shows its own Message as the title, with no
                            // translation and no status image.
                            titleLabel.Text = result.Message;
                        }
                        else if (result.HasWarning && result.HasError)
                        {
                            titleLabel.Text = TranslationManager.GetString(DecodeString("®\u0098\u0099lhi;OZDR\u0016s).57#\u0007\u0014%\u001BèãçÿâÀÎØÚ¡¸", "\r¥Jí*¯DÍ\u0090r"), 0, false);
                            statusImage.Image = ImageLoader.LoadIcon(DecodeString("5\0\n4\u000Fåâü·äÂÝÞÈ¬ºÿ\u0091²\u0087\u008A\u0091\u0088-Yhv|uYUO7:~\u0005;\u0008\u0003\u0007\u001FÍçì÷ñçÃÓ×§¢½û¬\u008D\u008D", "'å\u0086Í"), true);
                        }
                        else if (result.HasWarning)
                        {
                            titleLabel.Text = TranslationManager.GetString(DecodeString("", ""), 0, false);
                            statusImage.Image = ImageLoader.LoadIcon(DecodeString("ÕàêÔïÅÂÜ\u0097\u0084¢½¾¨\u008C\u009Aß±mfipo\ryHV\\\u001595/\u0017\u001A^;\u0011æíÿÙÉÉÁÑØ·å¢·\u0087", "üA\u0098ª\"çx"), true);
                        }
                        else if (result.HasError)
                        {
                            titleLabel.Text = TranslationManager.GetString(DecodeString("öÐ¡«¡²ò°\u0093\u009F\u009B.UkxsWOrP^(*1(", ""), 0, false);
                            statusImage.Image = ImageLoader.LoadIcon(DecodeString("\r\u0008\u0002,\u0007\u001Dêä¿ÜúÕÆÀÔ²ç\u0099º¿\u0082\u0089\u0080ÔQp~tMQMGO2f\u001D30\u000B\u001F\u0017:èæàòùÐ\u0084ÁÖØ", "»\u00A0\rïªZ}"), true);
                        }
                        else
                        {
                            titleLabel.Text = TranslationManager.GetString(DecodeString("j\\]/%6v\u000C\u001F\u0003\u0017U×ùÄøÚÄØÖ", ""), 0, false);
                            statusImage.Image = ImageLoader.LoadIcon(DecodeString("p\u001a \x011.7", "°\u001B\u0010íRt"), true);
                        }

                        // Every branch ends here. On the success and unhandled paths no image was
                        // assigned, so the status view is made visible without one.
                        spinner.Visible = false;
                        statusImage.Visible = true;
                    }, true);
                }));
            }
            else
            {
                // Non-system notifications get a fixed title and start no background work.
                titleLabel.Text = DecodeString(".H/", "\u001Cß`\u0004Ã¸´íô*ú\u00128");
            }


            innerBox.PackStart(table);
        }

        /// <summary>
        /// Reads only the first four characters of key and adds them into a char seed, which wraps
        /// modulo 65536. Each character of value is then XORed with (seed + index * 7) % 255. For
        /// example, with seed 10, the character at index 3 is XORed with (10 + 21) % 255 = 31.
        /// Applying the same key twice gives back the input.
        /// </summary>
        private static string DecodeString(string value, string key)
        {
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = value.ToCharArray();
            for (var index = 0; index < chars.Length; index++)
            {
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
