/*
 * Builds an update dialog. It shows a message, the new version number and release notes, and
 * optionally a bold notice and a skip checkbox. The constructor stores every argument and then
 * calls BuildContent, which reads them. The checkbox writes one of two static settings, chosen by
 * showNotice. Dispose also disposes the notes view.
 */
using Ixlerio;
using Ixlerio.Client;
using System;
using System.Runtime.CompilerServices;
using WelreLio;
using WelreLioUI;
using Xwt;
using Xwt.Drawing;
using Ixlerio.Serializing;
namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class UpdateDialog : ___xx_____xx_xx____x__
    {
        private System.Version version;
        private WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_x__x__xxxx_x__xx_x_.__xxxxx_xx__xx_xx__xx_x_ notesView;
        private string title;
        private string notes;
        private string message;
        private bool hideSkipOption;
        private bool showNotice;
        private Xwt.CheckBox skipCheckBox;
        /// <summary>
        /// Fields must be assigned before BuildContent, because it reads all of them.
        /// </summary>
        public UpdateDialog(System.Version version, string title, string notes, string message, bool hideSkipOption, bool showNotice)
        {
            this.version = version;
            this.title = title;
            this.notes = notes;
            this.message = message;
            this.hideSkipOption = hideSkipOption;
            this.showNotice = showNotice;
            BuildContent();
        }

        private void BuildContent()
        {
            this.Title = this.title;
            this.Width = 450;
            // Passes the caller's message together with one localized label to
            // ___x____x___x_x_xxx_____.
            ___x____x___x_x_xxx_____(this.message, WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÀÃîö", "®©\u0018½dÐ¥y[þ"), 0, false));
            var mainBox = new Xwt.VBox()
            {
                Spacing = 20
            };
            this.Content = mainBox;
            // Passes the version's ToString() as the single element of a string array in the label
            // lookup.
            var versionLabel = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("QuBF^_\u0011\u0013=0:\u0016\u000C^!\u001B÷ÿúõÏéÙ×Ô¨ª°µ\u0085", "DüZy\u001E4íe\u009A"), 0, new string[] { version.ToString() }));
            mainBox.PackStart(versionLabel);
            this.notesView = new WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_x__x__xxxx_x__xx_x_.__xxxxx_xx__xx_xx__xx_x_
                (Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x._____x__xxx__xx____x, false, true, false);
            notesView._x_x_xxx__xxx_xx_xx___x_._x_x_xxxx_xxx_x_xxxxx_x_._xx____xxx__xxx_xx__x_x_(0, 0, 5, 5);
            notesView.BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._____x__xxxxx__xx____;
            notesView.MarginLeft = 10;
            notesView.MarginBottom = 10;
            notesView._____xx_x_xxxxx_x_x__xxx = notes;
            mainBox.PackStart(notesView);
            // Each raised event starts its own timer with its own counter. That timer sets Height
            // to 0 every 500 ms.
            notesView._x___xx____x_xx__xxx_x_ += delegate (object sender, Ixlerio.__xxx__x_x___xxx___x__x_.__x_xxxxxxx_x_x_xx_xxx__ e)
            {
                int xIndex = 10;
                Xwt.Application.TimeoutInvoke(500, () =>
                {
                    if (!this.IsDisposed)
                    {
                        this.Height = 0;

                        // xIndex counts down from 10, and returning true keeps the timer going.
                        // The tick that brings it to 0 returns false, so there are at most ten
                        // ticks, about five seconds. Once the dialog is disposed, the next tick
                        // stops the timer without touching Height.
                        xIndex--;
                        return xIndex > 0;
                    }
                    return false;

                });
            };

            if (this.showNotice)
            {
                var noticeLabel = new _xxxx_x___xx_xxxxx___xxx(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("", "²ö\u0014Â"), 0, false));
                noticeLabel.Font = noticeLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                mainBox.PackStart(noticeLabel);
            }
            // The checkbox exists only when hideSkipOption is false. Its text depends on
            // showNotice.
            if (!this.hideSkipOption)
            {
                if (this.showNotice)
                {

                    this.skipCheckBox = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("\u0083§´°\u008C\u008Dß\u00ADpcoay\re_TF\u0015%;,$\u001B\u0015\u0012+õèòîÄÛ", "+pGäþËó"), 0, false));
                }
                else
                {
                    this.skipCheckBox = new __x___x___xx______xxxx_x(WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("ÚÌÍßÕ¦æ\u009A¦¹\u0085\u009F\u0097×EgAyivN_P.#\u000F2=\n\u0004", "óäö¾¯\u0085Z\u001CWIGL\nW\u0011Ê@@NL><8$%"), 0, false));
                }
                // With showNotice, the box sets a boolean setting. Otherwise it stores this
                // dialog's version while checked and clears the setting to null when unchecked.
                this.skipCheckBox.Toggled += (sender, e) =>
                {
                    if (this.showNotice)
                    {
                        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.____xx___xx_xx_____xx_xx = this.skipCheckBox.State == CheckBoxState.On;
                    }
                    else
                    {
                        _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__xx_x___x__x_xxxxxxxx_ = this.skipCheckBox.State == CheckBoxState.On ? this.version : null;
                    }
                };
                mainBox.PackStart(this.skipCheckBox);
            }


        }

        /// <summary>
        /// XORs position i with (seed + i * 7) % 255, where seed is the sum of key's first four
        /// characters. Applying it twice with the same key gives back the input.
        /// </summary>
        private static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// notesView is disposed after the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.notesView.Dispose();
        }
    }
}
