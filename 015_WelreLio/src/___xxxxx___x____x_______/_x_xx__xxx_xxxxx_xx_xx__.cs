/*
 * Builds a borderless, 240-wide popup that shows a brain's last sync time and a status line, plus
 * a checkbox that turns syncing on or off for it. The setup method lays out an outer box, a frame
 * and a three-row table. It finds the single matching entry to fill the last-sync label and wires
 * the checkbox to the add or remove calls on __x_x____xxxxx______xx_. When the brain's
 * __x____x_xx_x___xx_x__xx has the checked value, a background task fetches a result and posts
 * back to the UI thread to swap the spinner for a status image and text. Fixed strings and image
 * names pass through Decode, an XOR routine keyed by the first four key characters.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using WelreLio.___________x_____xx_x_xxx___;
using WelreLio.________xxx_x__xx_x___x___.________________x;
using WelreLio.__xxx_x__xxx_x____x_x___;
using WelreLio.__xxx_x__xxx_x____x_x___.___xx_x_x___xx___x_x_;
using WelreLio.__xxx_x__xxx_x____x_x___.__x_xxxxxxxx__x_x___;
using Xwt;

namespace WelreLio.___xxxxx___x____x_______ {
    /// <summary>
    /// The constructor only forwards the owner to MenuPopup, so the popup has no content until
    /// _xx_xxx___xxxx_x__xxx__x runs.
    /// </summary>
    public class _x_xx__xxx_xxxxx_xx_xx__ : MenuPopup {
        public _x_xx__xxx_xxxxx_xx_xx__(Xwt.Widget owner) : base(owner) {}

        public void _xx_xxx___xxxx_x__xxx__x(_xx__xxx__xx_____xxxxx brain) {
            // The shared ____x_____xx_x____xxxx__ object is handed this popup before any widget is
            // built.
            _xx__xx__x_x_xxx_xx_x_x_.____x_____xx_x____xxxx__.__xx__xx_xx___xx_xx_x_x_(this);

            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = 0;


            // The frame's Margin of 1 leaves a one-pixel band of the outer box's color around it,
            // which acts as a border; the frame's own color depends on whether the platform is
            // Gtk.
            Content = new VBox() {
                                         BackgroundColor = __xx___xx__xx_xxxxx_x_.____x_xx_x_xx__xxxx_xx_
                                     };
            var frame = new VBox() {
                                                           BackgroundColor = WelreLio.Common.PlatformInfo.IsGtk
                                                                                     ? __xx___xx__xx_xxxxx_x_._x_x__xx_x__xxx_x__
                                                                                     : __xx___xx__xx_xxxxx_x_.__x_____x__x_xxxx__,
                                                           Margin = 1,
                                                           Spacing = 0
                                                       };
            ((Box) Content).PackStart(frame);
            var lastSyncLabel = new __xx___xxx__x___x__xx__x();
            lastSyncLabel.Font = lastSyncLabel.Font.WithScaledSize(0.8);
            lastSyncLabel.TextColor = __xx___xx__xx_xxxxx_x_.__xxx__x____x_x__xxxxxx;
            // Single throws unless exactly one entry matches both keys taken from
            // brain.___x__x___x_xxxxxx_x__x_.
            var brainEntry = _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.___x_xxx__xxxxxxxxx___x.Single(
                entry =>
                    entry._x_xxx__x_x__xx_x_x___x == brain.___x__x___x_xxxxxx_x__x_._xx_x___xxxxx__xxx__x
                    && entry._xx___x_xx_x___x___x_x__ == brain.___x__x___x_xxxxxx_x__x_._x___xx_x_x___xx_x__x_x_
            );
            // DateTime.MinValue marks an entry with no recorded sync; any other time is converted
            // to local time before it is formatted.
            if (brainEntry.___x___x___x_xxx__x_x__x != DateTime.MinValue) {
                lastSyncLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("9íêþöÇ\u0089ýÌÒ\u00A0ä\u009D¹¬\u0092¾\u008D\u0095`ou", "¬Ä\u009Em\n1\u008C"))
                                              + Decode("ÕÖ", "")
                                              + WelreLio._x_xx__xx_____xxx___x__x.__x_xxx_xxxx_xxxx_x_x__.__xx__x_xxx________xxxxx(brainEntry.___x___x___x_xxx__x_x__x.ToLocalTime(), true);
            } else {
                lastSyncLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("\u0002$57\r\u000E^$\u0007ëï½ÔÄÞÊÄ", ""), 0);
            }

            var table = new Table() {
                                                            DefaultRowSpacing = 0,
                                                            DefaultColumnSpacing = 0,
                                                            Margin = 3
                                                        };

            // The spinner and the image share the 23-wide icon box and both start hidden; the
            // status path below decides which one appears.
            var statusImage = new ImageView();
            statusImage.Visible = false;

            var spinner = new _xxxx__xx_x___x_x_x_x_xx() {
                                                                              HeightRequest = 20,
                                                                              WidthRequest = 20,
                                                                              Visible = false
                                                                          };

            var statusLabel = new __xx___xxx__x___x__xx__x();

            var iconBox = new HBox() {
                                                              WidthRequest = 23
                                                          };
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusImage);

            // The icon box sits in column 0 and spans three rows. Column 1 holds the status text
            // in row 0, the last sync in row 1 and the checkbox in row 2.
            table.Add(iconBox, 0, 0, 3, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start);
            table.Add(statusLabel, 1, 0);
            table.Add(lastSyncLabel, 1, 1);

            // Row index 2 gets a spacing of 5, overriding the table's default of 0 there.
            table.SetRowSpacing(2, 5);
            var syncCheckBox = new ______xx___x__x_x__x_xxx(WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¶\u0090`d`q3wR\\Zn\u0006;!30\u0013\u001F\u001B", "\\°0µ\r×mV!¥")));
            syncCheckBox.State = CheckBoxState.Off;
            // The checkbox is disabled and left Off when _x_xx_x_xxxxxx______x_ is false;
            // otherwise it starts On only if __xxxxxxxx_xx_x__xx__x__ reports the brain's value.
            // State is set before the Toggled handler is attached, so the initial state never
            // triggers the add or remove calls.
            if (!_xx__xx__x_x_xxx_xx_x_x_._x_xx_x_xxxxxx______x_) {
                syncCheckBox.Sensitive = false;
            } else if (_xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.__xxxxxxxx_xx_x__xx__x__(brain.___x__x___x_xxxxxx_x__x_)) {
                syncCheckBox.State = CheckBoxState.On;
            }

            // Each toggle makes exactly one call, _xx__x__xx__x_xxx_x_xxx for On and
            // __x_x_xxxx_xx__x____xx for Off, without checking the earlier state.
            syncCheckBox.Toggled += (sender, args) => {
                                               if (syncCheckBox.State == CheckBoxState.On) {
                                                   _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_._xx__x__xx__x_xxx_x_xxx(brain.___x__x___x_xxxxxx_x__x_);
                                               } else {
                                                   _xx__xx__x_x_xxx_xx_x_x_.__x_x____xxxxx______xx_.__x_x_xxxx_xx__x____xx(brain.___x__x___x_xxxxxx_x__x_);
                                               }
                                           };

            table.Add(syncCheckBox, 1, 2);

            // The status is fetched only for this value. Any other value shows one fixed decoded
            // text, and the spinner and image stay hidden.
            if (brain.__x____x_xx_x___xx_x__xx == __x__xxxx_x_xxxx__xx_x__.___x__x___x_xxxxxx_x__x_) {
                spinner.Visible = true;
                statusLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("Hz{MGH\u0018n=%1w#\u000F\u000B\u0016\u0017êäöÞðÔîÜÚ¬®µ¤", ""));

                // The returned task is handed to EnableExceptionLogging and never awaited, so the
                // setup method returns while the spinner is still showing.
                WelreLio.__xxxxxx_x_x___x_xx___x._xxxx_xxx___x_x_xx_____x.EnableExceptionLogging(
                    Task.Run(
                        () => {
                            var result = _xx__xx__x_x_xxx_xx_x_x_._x__xxx___x_xxx___x__xx_._xx_x__x_x_xx_xx_xx__(
                                brain
                            );

                            // Widget updates are posted back to the UI thread through
                            // Application.Invoke because the result arrives on a pool thread.
                            Xwt.Application.Invoke(
                                () => {
                                    // The branches are checked in order and the first true
                                    // condition wins. If __xx_xx_x____xxxx__xx_xx is true, the
                                    // result's own text is shown, or a decoded fallback when that
                                    // text is null. If _x_x_xxxx_x_xxx_x__x__x is false, the
                                    // result's text is shown as is. Otherwise
                                    // _xx__x_x__xxxx_xx_x__ and __x__x_xx__xxxx_xxx__x__ choose
                                    // among four text-and-image pairs, and both flags together
                                    // take precedence over either one alone.
                                    if (result.__xx_xx_x____xxxx__xx_xx) {
                                        if (result._xx_____x_xxxx______x != null) {
                                            statusLabel.Text =
                                                result._xx_____x_xxxx______x;
                                        } else {
                                            statusLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("ÛÏÌØÔ¥ç\u0083®°\u0086Â¶\u0088pfbTv@OXS//\t9/'\u0003\u0013\u0017çâý", ""));
                                        }
                                    } else if (!result._x_x_xxxx_x_xxx_x__x__x) {
                                        statusLabel.Text =
                                            result._xx_____x_xxxx______x;
                                    } else if (result._xx__x_x__xxxx_xx_x__
                                               && result.__x__x_xx__xxxx_xxx__x__
                                    ) {
                                        statusLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("¸mj~vG\t}LR d\u001D7<\u0007\u00015\u0015æÛõúñÑÉðÒ\u00A0¦¨³®", ""));
                                        statusImage.Image = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("×âôÚíÇÄÚ\u0095\u0086¬£¼ª\u008A\u009CÝ³ohwrm\u000B\u007FJT\"\u001B;7)\u0011\u0018\\+åêááùïÅÒÙÓ\u0085¥µµ\u0085\u008C\u0083Ù\u008Ehj", "I\u001BYÅ¶\u00AD"), true);
                                    } else if (result._xx__x_x__xxxx_xx_x__
                                    ) {
                                        statusLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("êÜÝ¯¥¶ö\u008C\u009F\u0083\u0097ÕOeryseEUU%,#", "|\u0001#\u000E"), 0);
                                        statusImage.Image = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", "\u00ADÆ[ÆÇ½\t©æ)\u0088"), true);
                                    } else if (result.__x__x_xx__xxxx_xxx__x__
                                    ) {
                                        statusLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("", "\u000Bm\u0093¼X"), 0);
                                        statusImage.Image = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("", ""), true);
                                    } else {
                                        statusLabel.Text = WelreLio._x_xx__xx_____xxx___x__x.______x_x__xxxx_x_xx__.GetText(Decode("PrCE_P\u0010\u00165=9O=\u001F\"\u0012Àêæü", "Ó¤n-m\u008CèG\u0085rcª"));
                                        statusImage.Image = ___xxxxx_xxxxxx_x_xxx___._____x__xxxx_x_x___xxxx_(Decode("ÙüþàÛÑÞÐë\u0088¶©\u008A\u009C\u0080\u0086ÓLar}D[\u0001eD*(\u0001-\u0001\u0013\u001B\u0006RÖúÅ÷ÛÇÙÑ\u0095²§·", "]\u001A[ºù\u008D::\u0019ÏI¦Ä"), true);
                                    }

                                    // This runs after every branch, so the image is made visible
                                    // even in the first two branches, which assign no image.
                                    spinner.Visible = false;
                                    statusImage.Visible = true;
                                });
                        }
                    )
                );
            } else {
                statusLabel.Text = Decode("i\u0001t", "#Å|Á'µ2¡5");
            }

            ((Box) frame).PackStart(table);
        }

        /// <summary>
        /// The seed is the sum of key[0] through key[3], cast to char so the sum wraps at 65536.
        /// Because % binds tighter than ^, each character is XORed with (seed + 7·i) mod 255, a
        /// mask from 0 to 254 that changes only the low eight bits. For example, with a seed of
        /// 100, index 0 uses 100, index 1 uses 107 and index 23 uses 261 mod 255 = 6. Running
        /// Decode again with the same key restores the input, because XOR with the same mask undoes
        /// itself.
        /// </summary>
        static string Decode(string text, string key) {
            var seed = (char)(
                key[0]
                + key[1]
                + key[2]
                + key[3]
            );
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++) {
                chars[i] = (char)(chars[i] ^ (seed + (i * 7)) % 255);
            }
            return new string(chars);
        }
    }
}
