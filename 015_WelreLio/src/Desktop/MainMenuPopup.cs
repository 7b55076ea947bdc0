/*
 * Builds a borderless, fixed-width popup that shows one license's details: an expiry line, a
 * checkbox for a per-product option, and a status row. For subscription licenses the status row
 * starts with a spinner, and a background status check fills it in later. That check runs on the
 * thread pool and hands its result back to the UI thread. Every label text and image path passes
 * through Decode before it is looked up or loaded.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio.Licensing;
using WelreLio.UI;
using WelreLio.Diagnostics;
using WelreLio.Controls;

namespace WelreLio.Desktop
{
    /// <summary>
    /// The constructor only passes the anchor to the base class, so the popup has no content until
    /// ShowLicense is called.
    /// </summary>
    public class MainMenuPopup : PopupWindow
    {
        public MainMenuPopup(Widget anchor) : base(anchor)
        {
        }

        public void ShowLicense(License license)
        {
            DesktopApp.Windows.Register(this);

            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = 0;
            // The outer box paints the border colour, and the inner box's margin of 1 lets that
            // colour show as a one-unit frame around the panel.
            VBox outerBox = new VBox()
            {
                BackgroundColor = ThemeColors.Border
            };
            Content = outerBox;

            VBox innerBox = new VBox()
            {
                BackgroundColor = WelreLio.UI.Theme.IsDark ? ThemeColors.DarkPanel : ThemeColors.LightPanel,
                Margin = 1,
                Spacing = 0
            };
            outerBox.PackStart(innerBox);

            Label expiryLabel = new ThemedLabel();
            expiryLabel.Font = expiryLabel.Font.WithScaledSize(0.8);
            expiryLabel.TextColor = ThemeColors.SecondaryText;
            // Single throws if no product, or more than one, matches both the product id and the
            // edition of the license key.
            var product = DesktopApp.Licensing.Products.Single(entry => entry.ProductId == license.ProductKey.ProductId && entry.Edition == license.ProductKey.Edition);
            // DateTime.MinValue marks a product with no expiry date, which gets a different text
            // with no date appended.
            if (product.ExpirationDate != DateTime.MinValue)
            {
                expiryLabel.Text = Localizer.GetText(Decode("Ángù\u008F\u0014«Úà3O\u009A\u0007%ÝfÚ\u0003ìÀg\u0090\u009C¥È¿&s<é", "Ø|û326\u008BÂ¡ü\u009F"), 0, false) + Decode("JW", "Oð\u0087¨\u0013*") + DateFormatter.Format(product.ExpirationDate.ToLocalTime(), true);
            }
            else
            {
                expiryLabel.Text = Localizer.GetText(Decode("ÈàÈÅÇÇ¯â³ªÞÍ_uqûj§?Eþ", "Ø|û326\u008BÂ¡ü\u009F"), 0, false);
            }

            // The spinner and the status image share this 23-wide slot. The spinner shows while a
            // check runs, and the image shows once it finishes.
            HBox statusIconBox = new HBox()
            {
                WidthRequest = 23
            };
            BusySpinner spinner = new BusySpinner()
            {
                HeightRequest = 20,
                WidthRequest = 20,
                Visible = false
            };
            statusIconBox.PackStart(spinner);
            ImageView statusImage = new ImageView
            {
                Visible = false
            };
            statusIconBox.PackStart(statusImage);

            Table layoutTable = new Table
            {
                DefaultRowSpacing = 0,
                DefaultColumnSpacing = 0,
                Margin = 3
            };

            // This is placed at column 0, row 0 with a row span of 3, so the icon sits to the left
            // of all three text rows.
            layoutTable.Add(statusIconBox, 0, 0, 3, 1, false, false, 
                Xwt.WidgetPlacement.Center, Xwt.WidgetPlacement.Start);

            Label statusLabel = new ThemedLabel();

            layoutTable.Add(statusLabel, 1, 0, 1, 1, false, false,
                Xwt.WidgetPlacement.Center, Xwt.WidgetPlacement.Center);
            layoutTable.Add(expiryLabel, 1, 1, 1, 1, false, false,
                Xwt.WidgetPlacement.Center, Xwt.WidgetPlacement.Center);
            layoutTable.SetRowSpacing(2, 5);

            CheckBox optionCheckBox = new ThemedCheckBox(Localizer.GetText(Decode("XJK]WXh\u001E-5\u0001G1\u0002\nêßêôÂ", "|`\t6\u0010²H"), 0, false));
            optionCheckBox.State = CheckBoxState.Off;
            // When options can't be changed, the box is disabled and left Off, even if the option
            // is enabled.
            if (!DesktopApp.CanChangeLicenseOptions)
            {
                optionCheckBox.Sensitive = false;
            }
            else if (DesktopApp.Licensing.IsOptionEnabled(license.ProductKey))
            {
                optionCheckBox.State = CheckBoxState.On;
            }
            // The handler is attached after the initial State is set, so setting it to On above
            // does not call EnableOption. Only later toggles do.
            optionCheckBox.Toggled += new EventHandler((sender, args) =>
            {
                if (optionCheckBox.State == CheckBoxState.On)
                {
                    DesktopApp.Licensing.EnableOption(license.ProductKey);
                }
                else
                {
                    DesktopApp.Licensing.DisableOption(license.ProductKey);
                }
            });

            layoutTable.Add(optionCheckBox, 1, 2, 1, 1, false, false,
                Xwt.WidgetPlacement.Center, Xwt.WidgetPlacement.Center);

            // Only subscription licenses get a status check. Other kinds get a fixed status text
            // instead.
            if (license.Kind == LicenseKind.Subscription)
            {
                spinner.Visible = true;
                statusLabel.Text = Localizer.GetText(Decode("l4ÖíÑï¬úÞÖÆì³´¼­Ãíì", "ÔÈØÜ\u0098\u0096ð"), 0, false);
                // CheckStatus runs off the UI thread so the popup appears at once with the spinner
                // showing. The task is handed to TaskLogging rather than awaited.
                TaskLogging.EnableExceptionLogging(Task.Run(() =>
                {
                    var status = DesktopApp.LicenseService.CheckStatus(license);
                    // Widgets are updated only inside Application.Invoke, which runs the callback
                    // back on the UI thread.
                    Application.Invoke(() =>
                    {
                        // The branches are checked in order: no result, a failed check (which
                        // shows the service's own message), active and current, active only,
                        // current only, then neither. The first two set no image.
                        if (status == null)
                        {
                            statusLabel.Text = Localizer.GetText(Decode("Io¥?ü|ã\u009B9ÏÔêÓÑ@Å1Åß", "`¬\u0017ä\u008A#cj\u00A0Ñ^"), 0, false);
                        }
                        else if (!status.Succeeded)
                        {
                            statusLabel.Text = status.Message;
                        }
                        else if (status.IsActive && status.IsCurrent)
                        {
                            statusLabel.Text = Localizer.GetText(Decode("~()#9:J8\u000B\u0017ã©ÂúÿÂÆðÖÛ\u0094¨¹´\u0096\u008C³\u009F\u009Fhjqh", "ù^mtUÁ³íw\u009Dy"), 0, false);
                            statusImage.Image = ImageLoader.Load(Decode("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F])øæìÅéÅßÇÊî\u0095«¸³\u0097\u008F½\u0097cfbVtBDV]Lh=:<", "ÊéÁ¤Ù~"), true);
                        }
                        else if (status.IsActive)
                        {
                            statusLabel.Text = Localizer.GetText(Decode("×óÀÄÀÑ\u0093\u0097²¼ºÎ«\u0081\u0096\u009DhHzxN@KF", "âTT\u00089C\u007Fõ÷>f<¢"), 0, false);
                            statusImage.Image = ImageLoader.Load(Decode("\u0085°º¤\u009F\u0095\u0092m$U}lMY[Kl\0=69\0\u001F])øæìÅéÅßÇÊî\u008B¡¶½\u008F©\u0099\u0099n`kf2SDV", "\u001FÖ¿\u001C"), true);
                        }
                        else if (status.IsCurrent)
                        {
                            statusLabel.Text = Localizer.GetText(Decode("í±ÖöË­Ö÷Õíô÷ë¸ç¡¼Ãü²î×¿$\0&Ñ¡Â/oZZB", "\u0087Ì\u008Bù®"), 0, false);
                            statusImage.Image = ImageLoader.Load(Decode("¯koSj~OC\u001A\u007F':;#1\u0015B:\u0017àïêå³÷ÒÜÚ\u0093³¯¡©\u0090Ä£\u009Dmhzp_KK__Z5c$5\u0005", "\u00A0\u0018Löé"), true);
                        }
                        else
                        {
                            statusLabel.Text = Localizer.GetText(Decode("+÷±á¸Úò­üÍ«ú·¶óî·\u00AD¨÷£¢¬û¯îÉÒÜäßá£»¾\u009B«ÖÆûæÍÇÁþý~sÙÝÌá±ó±¾ú÷å§ñ§×îïæò|Ù¸àß/8=D", "\u0084ÂË\\"), 0, false);
                            statusImage.Image = ImageLoader.Load(Decode("ýØÒü·\u00ADº´Ï¬\u008A\u0085\u0096qcc4hENQX7e\u0001 \u000E\u0004=\u0001\u001D÷ÿâ¶ÊÖùÛÿ£½µù®\u008B\u008B", "¶âµZ"), true);
                        }
                        // This runs after every branch, so the spinner is always replaced, even
                        // when no image was assigned.
                        spinner.Visible = false;
                        statusImage.Visible = true;
                    }, true);
                }));
            }
            else
            {
                statusLabel.Text = Decode("\u001At#", "");
            }

            innerBox.PackStart(layoutTable);
        }

        /// <summary>
        /// XOR is its own inverse, so running Decode again with the same key gives back the input.
        /// Only the first four characters of the key are read, and a key shorter than four
        /// characters throws IndexOutOfRangeException.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The sum is truncated to 16 bits by the char cast. For example, if the first four key
            // characters sum to 300, the seed is 300.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // The % operator binds tighter than ^, so each character is XORed with (seed +
                // 7·index) mod 255, which is always between 0 and 254. With seed 300, index 0 uses
                // 45 and index 1 uses 52.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }
    }
}
