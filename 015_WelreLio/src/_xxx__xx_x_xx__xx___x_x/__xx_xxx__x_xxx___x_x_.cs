/*
 * Builds a small borderless, fixed-width popup describing one item, and fills it only when the
 * populate method is called, since the constructor adds nothing. That method finds the item's
 * record by matching two keys to show a date line, adds a check box whose toggling calls one of
 * two static methods, and lays these out in a table beside a status icon area. For one particular
 * item status it runs a check on a worker thread and writes the result back to the labels and icon
 * on the UI thread.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;
using WelreLio._x_____x_xxxxxx__xx___x;
using WelreLio._xxx___xxx__xxxx__x_xxx;
using WelreLio._x_____x.__xxxxxx__x_xxx_x;
using WelreLio._x_____x_xxxxxx__xx___x._xxx___xx_x__x_xxxx___;
using WelreLio._x_____x._xxx_xx_xxxx_xx_x__x_._xxx__x_____x_xxx;
using WelreLio._x_____x_xxxxxx__xx___x._xxx___x_xx__xx_x_xxx__;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    /// <summary>
    /// Popup window whose content is built per item by the populate method rather than in the
    /// constructor.
    /// </summary>
    public class __xx_xxx__x_xxx___x_x_ : MenuPopup
    {
        public __xx_xxx__x_xxx___x_x_(Widget owner) : base(owner)
        {
        }
        public void __x_xxx_x_x__xxxx_xxxx(WelreLio._x_____x_xxxxxx__xx___x.__x_xx___x_x_xx_xx_____ item)
        {
            ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.___xxxx_xx_x_xxx______x(this);
            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = 0;
            // The inner box has a one-unit margin inside the outer box, so a thin strip of the
            // outer background colour frames the content.
            var outerBox = new VBox {
                BackgroundColor = __x_____x_x_xxx__x_x_x_._x_xxxxx___xxx_____xx_xx
            };
            Content = outerBox;
            var innerBox = new VBox {
                BackgroundColor = WelreLio.Common.ClientInfo.IsMacOS
                                  ? __x_____x_x_xxx__x_x_x_._xxx_xx__xxx_xx__x_xxxxx
                                  : __x_____x_x_xxx__x_x_x_.___xxx_x____xxx__x___xx,
                Margin = 1,
                Spacing = 0
            };
            outerBox.PackStart(innerBox);

            // The date label is shrunk to 80% of its font size and recoloured so it reads as
            // secondary to the status label.
            Label dateLabel = new _x_xx__xx_x__xxx_xx_x_x();
            dateLabel.Font = dateLabel.Font.WithScaledSize(0.8d);
            dateLabel.TextColor = __x_____x_x_xxx__x_x_x_._x_xx___xxxxx_x_x_x__xx_;

            // Single throws unless exactly one entry matches both key pairs, so a missing or
            // duplicated record fails the whole popup build.
            var record = ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.____xxx_xx_xx_x__x.Single(entry => entry._xxx_x__xx__xxx____x_ == item._xx_x_xxx__x_x__x__x__.__x___x_xx_xxxxxxx______
                                                                                                    && entry.__x__x______x_xxx_______ == item._xx_x_xxx__x_x__x__x__._x____xx__xxx_xx__xxxx_);
            // DateTime.MinValue marks "no date", which selects the fixed text in the else branch
            // instead of a formatted local time.
            if (record._x_xxxxxxx__x_x___xx_xx != DateTime.MinValue)
            {
                dateLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "\u001CÓk«K"), 0, false)
                                 + Unscramble("\u000B\u0018", "Û8rªñ.½")
                                 + WelreLio._xxx_x__xx_x_x_xx_xxxxx_.___xxx__xx__x_x__x_._xxxx___x__xx_xx_xxxx__(record._x_xxxxxxx__x_x___xx_xx.ToLocalTime(), true);
            }
            else
            {
                dateLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("§\u0083\u0090\u0094o` FeMI\u001FvZ0(&", "P\u001F;9"), 0, false);
            }

            var table = new Table {
                DefaultRowSpacing = 0,
                DefaultColumnSpacing = 0,
                Margin = 3
            };

            // The spinner and the image share the icon box and both start hidden; at most one of
            // them is made visible at a time by the code below.
            var statusImage = new ImageView {Visible = false};
            var spinner = new ___x____xx_xxxx_x__xx_x_ {HeightRequest = 20, WidthRequest = 20, Visible = false};
            Label statusLabel = new _x_xx__xx_x__xxx_xx_x_x();
            var iconBox = new HBox {WidthRequest = 23};
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusImage);
            // Per Xwt's Add parameters, the icon box sits at column 0, row 0 and spans three rows,
            // so it stays beside the status, date and check-box rows in column 1.
            table.Add(iconBox, 0, 0, 3, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);
            table.Add(statusLabel, 1, 0);
            table.Add(dateLabel, 1, 1);
            // Rows default to zero spacing, and this adds 5 units at row index 2, the check-box
            // row.
            table.SetRowSpacing(2, 5);

            CheckBox syncCheckBox = new __x__x_x______xxxxxxx__x(
                WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÛÏÌØÔ¥ç\u0083®°\u0086Â²\u008FvfCnpF", ""), 0, false)
            );
            // The initial state is set before the Toggled handler is attached, so setting it here
            // never triggers either static call.
            syncCheckBox.State = CheckBoxState.Off;
            // When the static flag is false the box stays Off and insensitive, and no membership
            // lookup is made.
            if (!___xx__xx__xx___xxx_x_x.___xx___xxxxxxx__x_x___)
            {
                syncCheckBox.Sensitive = false;
            }
            else if (___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.__x___xx_xx___xx_xxxxxx_(item._xx_x_xxx__x_x__x__x__))
            {
                syncCheckBox.State = CheckBoxState.On;
            }

            syncCheckBox.Toggled += (sender, args) =>
            {
                // Any state other than On, including Mixed, takes the else branch and calls the
                // removing method.
                if (syncCheckBox.State == CheckBoxState.On)
                {
                    ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___.____x_xxxxxxxxx_xxxx__x(
                        item._xx_x_xxx__x_x__x__x__
                    );
                }
                else
                {
                    ___xx__xx__xx___xxx_x_x.__xx_x___xx_x__x_xxxx___._x_x_xxxx_x___xxxx_(
                        item._xx_x_xxx__x_x__x__x__
                    );
                }
            };
            table.Add(syncCheckBox, 1, 2);

            // Only items with this status get the background check; all others get a fixed status
            // text from the else branch.
            if(item.__x_x_xxxx_xx_xxxx_xx__
                == WelreLio._x_____x_xxxxxx__xx___x._x__x_xxxx_x_______xxxx_._xx_xxxxx_x___x___x___
            ){
                spinner.Visible = true;
                statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);

                WelreLio._xxx______xxxxx_xx__xxx_._x_x___x_xxxx__x_xx_xx_.EnableExceptionLogging(
                    Task.Run(()=>{
                        WelreLio.Client.ClientPreSyncStatus result =
                            ___xx__xx__xx___xxx_x_x._xx_xx_xx__x__x____x_xx._x__xx_____x_xxx___x__x(item);
                        // Xwt widgets must be changed on the UI thread, so every label and image
                        // update is marshalled back through Application.Invoke.
                        Xwt.Application.Invoke(()=>{
                            // A failed request is tested first; its own localized reason is
                            // preferred, with a generic localized text used when the reason is
                            // null.
                            if (result.RequestFailed)
                            {
                                if (result.LocalizedFailReason != null)
                                {
                                    statusLabel.Text = result.LocalizedFailReason;
                                }
                                else
                                {
                                    statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                        Unscramble("=éæâúû\u008DùÈÖÜè\u0088¦©\u008D\u009B³\u009F\u009Bef}uEo_E}--==\u0004\u001B", "\u000EëZ%{o5"), 0, false);
                                }
                            }
                            else if (!result.CanSync)
                            {
                                statusLabel.Text = result.LocalizedFailReason;
                            }
                            else if (result.LocalHasChanges && result.RemoteHasChanges)
                            {
                                statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Unscramble("RtEG]^n\u00147;?M&\u001E\u001B\u001EêÌúÿðÌÝØÊ\u00A0\u008F»»\u008F\u008F\u008A\u0085", "S·î\u001C×Kúk=\u00815"), 0, false);
                                statusImage.Image = ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(
                                    Unscramble("åÐÚ\u0084¿µ²\u008CÇ´\u0092\u008Dmy{k\u000C`]VY ?}\t\u0018\u0006\u000C%\tåÿçê\u008EõËØÓ·¯\u009D·¼\u0087\u0081·\u0093bdv}l\u0008]Z\\", "@÷\u0014e\u0099ø"), true);
                            }
                            else if (result.LocalHasChanges)
                            {
                                statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                                    Unscramble("8êëý÷ø\u0088þÍÕ¡ç\u009C¸½\u0084\u0080°\u0092cgwrm", ""), 0, false);
                                statusImage.Image = ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(
                                    Unscramble("~Y]}4,=5L-\u0015\u0004\u0015ñãã´èÅÎÑØ·å\u0081\u00A0\u008E\u0084½\u0081\u009Dp~a7lHMTP\0\"068\u0003\u001EZ\u000Bìî", "ÇíÊ©ð"), true);
                            }
                            else if (result.RemoteHasChanges)
                            {
                                statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
                                statusImage.Image = ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(Unscramble("", "\u009C(3VÕ"), true);
                            }
                            else
                            {
                                statusLabel.Text = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", ""), 0, false);
                                statusImage.Image = ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(
                                    Unscramble("öÁÕõÌ¤¥½ô¥\u008D\u009C\u009D\u0089j|=SLIHSNj\u0018+7\u00034\u001A\u0014\u0008öù¿ÍïòÂðÚ¶¬þ§°\u0082", ""), true);
                            }

                            // Runs after whichever branch was taken, swapping the spinner for the
                            // image even in the failure branches that set no image.
                            spinner.Visible = false;
                            statusImage.Visible = true;

                        }, true);
                    })
                );

            }
            else
            {
                statusLabel.Text = Unscramble("~\u0018\u007F", "");
            }

            // The table is added to the inner box only after all rows are filled; the async branch
            // keeps updating its widgets later.
            innerBox.PackStart(table);

        }

        /// <summary>
        /// Reverses a character-wise XOR; the masks depend only on the key and the position, so
        /// applying the same key again restores the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            // The seed is the sum of the key's first four characters truncated to a char.
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                // Because % binds tighter than ^, the mask is (seed + 7·index) mod 255, always 0
                // to 254, so only the low eight bits change; for a seed of 300 the masks are 45,
                // 52, 59 for indexes 0, 1 and 2.
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            }
            return new string(chars);
        }

    }
}
