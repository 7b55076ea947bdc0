/*
 * Shows a dialog announcing a new version. It displays a version label, the release notes, an
 * optional bold notice and an optional checkbox. The constructor copies every argument into fields
 * before calling Build, because Build and the checkbox handler read those fields rather than the
 * parameters. The checkbox handler writes the user's choice into a shared settings object, either
 * as a boolean flag in opt-in mode or as the version itself otherwise. Dispose releases the notes
 * view after the base dialog.
 */
using System;
using WelreLio.__x_x__xxx_x_______xxx_.__x__x_x_xxx__x__xx_xx__;
using static WelreLio._x__x__xx_______xxxxx__x.ClientInfo;
using static WelreLio._x__x__xx_______xxxxx__x.Translator;
using WelreLio._x__x__xx_______xxxxx__x._xx_xx_x_xxx_xx_x___x;

namespace WelreLio.__x_x__xxx_x_______xxx_ {
    public class _x_xxx_xx____xxxx_xx__ : _xxx_x_xx_x_xx_x___x_x {
        /// <summary>
        /// Kept past construction because the checkbox handler stores this exact instance when the
        /// box is ticked.
        /// </summary>
        Version version;
        string dialogTitle;
        string releaseNotes;
        string primaryButtonText;
        bool hideOption;
        bool isOptIn;
        /// <summary>
        /// Remains null when hideOption is true, since Build then never creates it.
        /// </summary>
        Xwt.CheckBox optionCheckBox;
        __xxxxxxxx_xxxx____xxxx notesView;
        public _x_xxx_xx____xxxx_xx__(Version newVersion, string title, string notes, string buttonText,
                                      bool hideCheckBox, bool optIn) {
            version = newVersion;
            dialogTitle = title;
            releaseNotes = notes;
            primaryButtonText = buttonText;
            hideOption = hideCheckBox;
            isOptIn = optIn;

            Build();
        }

        void Build() {
            Title = dialogTitle;
            Width = 450;
            _______xx__x__x_xx____x_(primaryButtonText,
                                     WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("%\u001B\u0001\u0008ìä¿ÛþÈÎÑ×", "H\u0007ÎIÁ"), 0, false));

            var layout = new Xwt.VBox();
            layout.Spacing = 20;
            Content = layout;

            // The version string is passed as the lookup's argument, so the label text includes
            // the new version number.
            var versionLabel = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", ""), 0, version.ToString()));
            layout.PackStart(versionLabel);

            notesView = new __xxxxxxxx_xxxx____xxxx(Ixlerio._xxxxx_____x_x_x_xx_____.__x_x__x_x__xxxxx___x.VerticalFlexFit, false, true, false);
            notesView.__x__x____x___xxx_x_xx_x.Organizer.____x_xx___xxx_x___x_x__(0, 0, 5, 5);
            notesView.BackgroundColor = __xxxxxxxxxxx_x___xx._xx__xxxx_xx__x_xxxx_;
            notesView.MarginLeft = 10;
            notesView.MarginBottom = 10;
            notesView.___x__xxxx_x_x__x___ = releaseNotes;
            layout.PackStart(notesView);
            // Each time the event fires, a new timer starts with its own counter. The timer resets
            // Height to 0 every 500 ms.
            notesView.__x____xxx___x_x_xxx_ += (sender, e) => {
                var remaining = 10;
                Xwt.Application.TimeoutInvoke(500, () => {
                    // Stops the timer once the dialog is disposed, so Height is never set on a
                    // disposed window.
                    if (IsDisposed) return false;

                    Height = 0;
                    remaining--;
                    // Returning true keeps the timer running. With remaining starting at 10, it
                    // returns true on ticks one to nine and false on the tenth, so there are ten
                    // resets over about five seconds.
                    return remaining > 0;
                });
            };

            // The notice appears only in opt-in mode, and it is packed above the checkbox.
            if (isOptIn) {
                var noticeLabel = new _x_xx___xxx___xx__xx_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(Decode("", "!\u0018²tÀ)<\u0088æ½¾¿"), 0, false));
                noticeLabel.Font = noticeLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
                layout.PackStart(noticeLabel);
            }

            if (!hideOption) {
                optionCheckBox = new __xxx__x___xxxxxx__x_x_x(WelreLio._x__x__xx_______xxxxx__x.Translator.GetText(
                                                    isOptIn ? Decode("ÖðÁËÁÒ\u0092\u0096ºµ¹«\u0083Ã»\u0095osBppQkF^'\u001C 3?\u0011\t\0", "") :
                                                    Decode("ý©¦¢º»Í¿\u0081\u009Cask;XLd^Lm# =5\u0006(\u0017\u0016\u0017ë", "\u0018\"*UþK»k\u00158°"), 0, false));

                optionCheckBox.Toggled += (sender, e) => {
                    // In opt-in mode the box sets a boolean setting, and the early return keeps
                    // the version setting untouched.
                    if (isOptIn) {
                        _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_.__x_x__xxxxx___x_xx_x__x = optionCheckBox.State == Xwt.CheckBoxState.On;
                        return;
                    }
                    // Ticking the box stores this dialog's version, and unticking it stores null,
                    // which clears any version stored earlier.
                    _x_x__x_xx_xx_xx__xx.__x__x___x_xxxx_xx_xxxx_._xx__x__x_x_x____xxx_xx_ = optionCheckBox.State == Xwt.CheckBoxState.On ? version : null;
                };
                layout.PackStart(optionCheckBox);
            }
        }

        /// <summary>
        /// The notes view is always created in Build, so it is non-null here; it is disposed after
        /// the base dialog.
        /// </summary>
        protected override void Dispose(bool disposing) {
            base.Dispose(disposing);
            notesView.Dispose();
        }


        /// <summary>
        /// Uses the same key-sum seed and (seed + i * 7) % 255 mask as the other dialog. For seed
        /// 300, index 2 is XORed with 59.
        /// </summary>
        static string Decode(string encoded, string key) {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = encoded.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }

            return new string(chars);
        }
    }
}
