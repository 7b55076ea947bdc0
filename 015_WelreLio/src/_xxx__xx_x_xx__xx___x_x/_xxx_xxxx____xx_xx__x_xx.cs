/*
 * Shows a notice window with a localized version line, a message view, an optional bold license
 * label and an optional check box. The constructor stores all six arguments before calling
 * BuildContent, which reads them. Toggling the check box writes to one of two settings on
 * ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_: a bool for license notices, or otherwise the
 * app version or null. An event on the message view starts a half-second timer that keeps setting
 * Height to 0. Dispose releases the message view after the base class.
 */
using System;
using WelreLio;
using WelreLio._xxx__xx_x_xx__xx___x_x;
using Xwt;
using WelreLio.Core;
using Xwt.Drawing;
using Xwt.Backends;
using WelreLio._xxx_x__xx_x_x_xx_xxxxx_;

namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class _xxx_xxxx____xx_xx__x_xx : _x_xxx_xx_____x____x___x
    {
        System.Version appVersion;
        string title;
        string message;
        string buttonText;
        bool hideCheckBox;
        bool isLicenseNotice;

        CheckBox dontShowCheckBox;
        _x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_ messageView;

        public _xxx_xxxx____xx_xx__x_xx(System.Version version, string title, string message, string buttonText, bool hideCheckBox, bool isLicenseNotice)
        {
            appVersion = version;
            this.title = title;
            this.message = message;
            this.buttonText = buttonText;
            this.hideCheckBox = hideCheckBox;
            this.isLicenseNotice = isLicenseNotice;

            // BuildContent has to run after the assignments above, since it reads every field.
            BuildContent();
        }

        private void BuildContent()
        {
            Title = title;
            this.Width = 450;

            _xx_xx_xx__x__xx______xx(buttonText, ___xx_xxx_________xx_x__.Localization.GetText(Decode("", "ª\u0092\u000CaÐü±\u001F\n"), 0, false));

            VBox con = new VBox() { Spacing = 20 };
            Content = con;

            // The version must not be null, because ToString is called on it here.
            Label version = new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(Decode("ÊüýÏÅÖ\u0096ê¶©µ¯\u0087Ç¦\u0092\u008Cud{uc_Q^R$.??", "Evv\\ýöãhÀæ«®\u0012"), 0, new[] { appVersion.ToString() }));
            con.PackStart(version);

            messageView = new _x___xx___xx__xx__x_x._xxxxxx_x_x__xx_x_x__xx_(Ixlerio._x__xx__x_xxxxx_xx______._x_xxx_xxxx_xx__x_x_x_x.Multiple, false, true, false);
            messageView.__xxx_______x_xxxxxxx_xx.___xxx_xx_xx_x___x_xxxx_._xx_xx___x___xxx_____x_x(0, 0, 5, 5);
            messageView.BackgroundColor = __x_____x_x_xxx__x_x_x_.____xx_x____x___x_xxxx__;
            messageView.MarginLeft = 10;
            messageView.MarginBottom = 10;
            messageView._x_xxxxx__xxxxx_____xxxx = message;
            con.PackStart(messageView);

            // Each time the event fires, a new timer starts with its own counter. ticks goes from
            // 10 down to 0, and the delegate returns true until the tenth call. That gives ten
            // runs over about five seconds.
            messageView.__x_xxx_xx_xxxxxx_xx_x_ += (sender, e) => {
                int ticks = 10;
                Xwt.Application.TimeoutInvoke(500, delegate {
                    // Returning false stops the timer once the window is disposed, so Height is
                    // not set afterwards.
                    if (IsDisposed) { return false; }
                    Height = 0;
                    ticks--;
                    return ticks > 0;
                });
            };
            if (isLicenseNotice)
            {
                Label license = new _x_xx__xx_x__xxx_xx_x_x(___xx_xxx_________xx_x__.Localization.GetText(Decode("", "(;rßÞÏ\u009E\u0080eÍ%"), 0, false));
                license.Font = license.Font.WithWeight(FontWeight.Bold);
                con.PackStart(license);
            }

            // When hideCheckBox is true, dontShowCheckBox is never created and stays null.
            if (!hideCheckBox)
            {
                dontShowCheckBox = new __x__x_x______xxxxxxx__x(___xx_xxx_________xx_x__.Localization.GetText(isLicenseNotice ? Decode("\u0008:;\r\u0007\u0008X(ôïóíÅ\u0089áÛÐº\u0099¹·¨\u00A0\u009F\u0091\u009EVzuykC^", "") : Decode("´\u009E\u009Fjbs5wYTVJ b\u00175/\u0007\u001B$\u0018éâüýáÀÏÜÒ", ""), 0, false));
                // The choice is stored on every toggle, not when the window closes. Unchecking
                // stores false for license notices and null otherwise, which clears any saved
                // version.
                dontShowCheckBox.Toggled += (sender, e) => {
                    if (isLicenseNotice) {
                        ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._x_xxx______xx____xx_x_x = dontShowCheckBox.State == CheckBoxState.On;
                    }
                    else
                    {
                        ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xx____xxxx_xx____x__xx_ = dontShowCheckBox.State == CheckBoxState.On ? appVersion : null;
                    }
                };
                con.PackStart(dontShowCheckBox);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The base class is disposed first, and the message view only after it.
            base.Dispose(disposing);

            messageView.Dispose();
        }

        /// <summary>
        /// Uses the same XOR scheme as in the companion window: the key's first four characters are
        /// summed, and each index adds 7 to that sum before taking it modulo 255.
        /// </summary>
        static string Decode(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] ch = text.ToCharArray();
            for (int i = 0; i < ch.Length; i++) ch[i] = (char)(ch[i] ^ ((c + (i * 7)) % 255));
            return new string(ch);
        }
    }
}
