/*
 * Builds and shows a modal dialog, 450 wide, with a title, an intro label whose text depends on
 * the activate flag, an info button and a checkbox. The static entry method opens the dialog only
 * when the stored setting equals activate, and on a matching answer it stores the inverse of
 * activate and passes it on to the platform. Every visible string comes from Decode and is then
 * looked up through GetText. The checkbox writes its state straight into a settings field each
 * time it toggles.
 */
using System;
using Xwt;

namespace WelreLio._xxxx__x_xxx_x_x_x___x__
{
    public class __x__xxxx_xxx__x_xxxx_x_ : ___xxxx_x_xx_x_____x__x
    {
        private CheckBox optionCheckBox;
        private WelreLio._xxxx__x_xxx_x_x_x___x__.__xxx___xxx____xxx____xx.__xxx__xxx____x____x__x_ state;
        /// <summary>
        /// Fixed at construction; it chooses which of the two intro texts the label shows.
        /// </summary>
        private readonly bool activate;

        public __x__xxxx_xxx__x_xxxx_x_(bool activate)
        {
            this.activate = activate;
            _x_xx__xx__x_xxx___x_xx_.Platform._xxx_xxx____xxxxxx_x__x_(this, true);
            BuildLayout();
        }

        private void BuildLayout()
        {
            Title = _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("\u001B\u000F\u000C\u0018\u0014å§×åÿÕÄÚÙ²\u008C½¿«\u0081\u0099¦\u009Cr|!BtPGW", "\u000B%]ÑSNF"), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false);
            Width = 450;

            __xx__xxx_x__x_xxx_xxxxx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("óÍË²¢ºõ»\u008C\u0083", "CA1RX"), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false),
                new string[] { _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("", ""), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false) });

            var layout = new VBox() { Spacing = 20 };
            Content = layout;

            // intro
            var introLabel = new ______x_x_xxx______x__x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(activate ? Decode("¨\u009A\u009Bnfw9YWMCR(+<\u0012/\r\u001D\u0017\u000BÔâýá²ðßÒÛÚµ¾", "µãnä\u009B¿=") : Decode("¹lm\u007FuF\u0006hD\\4#;:\u0013#\u001C\u001C\næøÅýìÒ\u0083òÚ«¥¥¥»", "¥\u00AD\u0006¤\u0005¶"), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false));
            layout.PackStart(introLabel);

            // buttons
            var buttonBox = new HBox();
            layout.PackStart(buttonBox);

            var infoButton = new _xxx___x__xx_xx_xxxxx_xx(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("§\u0083\u0090\u0094o` RnBZYQ\\5\t&2\u0014\u000C\u0002#\u001Böø½ÖÄÉÝØð«¹·", "éÀôD&\u001B\u00A0)&+\u0004"), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false));
            infoButton.Clicked += (sender, e) =>
            {
                _x_xx__xx__x_xxx___x_xx_.Platform._____x_xx_xxx___xx__x___((Decode("º\u00AD\u0094\u0097\u009DÏÓ+|en\u000ESFP^1+86q\u0005\u0002\u0019Tææóä±ÒÅÝÞ®¿¼ûº\u0096\u008A\u0082\u0091hk|;yVBD\\2j'&/\u0016\u000F", "aoçô¥¥\u0085×šåß")));
            };
            buttonBox.PackStart(infoButton);

            optionCheckBox = new _____x_xxx____x_xx___x(_____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("ú¬\u00AD¿µ\u0086Æ¨\u0084\u009CudzyRl]_K!9\u0006<\u0013\u0013@1\u0013ÍååÊúËÄÚß\u0083®±¾°", "¢\u0088ü\u0096TÂò¸½¼©8\u0003á"), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false));
            optionCheckBox.Toggled += (sender, e) =>
            {
                // Runs on every toggle, so the setting changes at once, whatever the dialog later
                // returns; only CheckBoxState.On maps to true.
                _x_xx__xx__x_xxx___x_xx_.Settings._____x_x__xx_xx_ = optionCheckBox.State == CheckBoxState.On;
            };

            layout.PackStart(optionCheckBox);
        }

        /// <summary>
        /// When the setting already differs from activate, no dialog appears and nothing is
        /// written.
        /// </summary>
        internal static void _x_xx__x_x__x___xxx_x___(bool activate)
        {
            // notify only if there will be a change
            if (activate && _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_ || !activate && !_x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_)
            {
                var dialog = new __x__xxxx_xxx__x_xxxx_x_(activate);
                // The blocking RunModal result is compared with a localized string; any other
                // result leaves both the setting and the platform untouched.
                if (dialog.RunModal(DesktopMainWindow.Current) == _____x__x__x__xxx_______.__xx__x___x__x__x_x____x.GetText(Decode("óÍË²¢ºõ»\u008C\u0083", "Q\u009D6\u008C}´³àÛ"), WelreLio._____x__x__x__xxx_______.__Localize.__x_x___xx_______x__x_.____xxxx_x__xxxxx__x_x_x, false))
                {
                    // The setting is written before the platform call, and both get the same
                    // inverted value.
                    _x_xx__xx__x_xxx___x_xx_.Settings._x_xxxxxxxx____x__x_x_x_ = !activate;
                    _x_xx__xx__x_xxx___x_xx_.Platform._x__x_______x___xxxx___(!activate);
                }
            }
        }


        /// <summary>
        /// Reverses a character-wise XOR, so applying it twice with the same key returns the input;
        /// the key needs at least four characters or indexing throws.
        /// </summary>
        private static string Decode(String text,
                                     String key)
        {
            // The four character codes are summed as int and cast to char, wrapping modulo 65536;
            // for codes 65, 66, 67 and 68 the seed is 266.
            char seed =
                (char) (key[0] + key[1] + key[2] + key[3]
                );
            char[] chars = text.ToCharArray();

            for (int index = 0; index < chars.Length; index++)
            {
                // The mask is (seed + 7 × index) % 255, always 0 to 254, so only the low eight
                // bits change; with seed 266 and index 3 the mask is 287 % 255 = 32.
                chars[index] =
                    (char) (chars[index] ^ ((seed + index*7)%255));
            }

            return new string(chars);
        }
    }
}
