/*
 * Builds a small borderless popup that reports the update state for a given context. Build sets up
 * the window, then lays out a table holding a status icon or spinner, a title, a subtitle and a
 * beta checkbox. The subtitle comes from the matching update channel's last-check time. The
 * checkbox switches the context between channels through two calls. When the context's mode equals
 * Compact, a background task runs the check, and a callback on the UI thread then picks the title
 * and icon from the result's flags.
 */
using System;
using System.Linq;
using System.Threading.Tasks;

using Xwt;

namespace WelreLio._xxxxxx_x_x_____x______
{
    public class UpdateStatusPopup : _xxxx__xxxx_x__xx__xxx__
    {
        /// <summary>
        /// Only forwards the anchor widget to the base constructor; the content is built later by
        /// Build.
        /// </summary>
        public UpdateStatusPopup(Widget anchorWidget) : base(anchorWidget)
        {
        }

        /// <summary>
        /// Every widget is local to this call, and the checkbox handler and the background callback
        /// reach them only through closures.
        /// </summary>
        public void Build(WelreLio.____xxxxx_x_x__x_x___._xxxx____x_xx__xx____x context)
        {
            ___xxxx_x_x_xx__x_____x.Platform.___xxxxx_______xxxxxxx_(this);
            
            // The window has no border, no taskbar entry and a fixed 240-unit width, with no
            // padding so the inner frame touches the edges.
            Decorated = false;
            ShowInTaskbar = false;
            Resizable = false;
            Width = 240;
            Padding = 0;

            // The outer box's colour shows through the inner box's 1-unit margin and draws a thin
            // frame around the content.
            var frm = new VBox
            {
                BackgroundColor = _x_x_xx_x__xx___x_xxx_._xx__x__x_xxxxxxx__x_x
            };

            Content = frm;

            var vbox = new VBox
            {
                BackgroundColor = WelreLio._x__xx_xxx___x_xxxxx__xx.__xxx_xxx___x_x_____xxx_.IsMac ? 
                    _x_x_xx_x__xx___x_xxx_.__xxx_x___x_x_x___x_xxx :
                    _x_x_xx_x__xx___x_xxx_._x__xx___xxx_xxx__x_xx_x,
                Margin = 1,
                Spacing = 0
            };
            frm.PackStart(vbox);

            // The subtitle is drawn at 80% of the default label font size.
            var lblSubTitle = new __x_xx_x_x__xxxxxxxx___x();
            lblSubTitle.Font = lblSubTitle.Font.WithScaledSize(0.8);
            lblSubTitle.TextColor = _x_x_xx_x__xx___x_xxx_._x___xx_x__xxxxx__xxx_x_;

            // Single throws unless exactly one channel matches both of the context's keys, so a
            // missing or duplicate channel stops Build here.
            var updateChannel =
                ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.___xx___x_x_____x___x_x_.Single(candidate =>
                    candidate._xxx_xx_x_xxxx__x____xx == context.____x_x__x_x_xxxxx_x_x_._xx_xx__xxx___xxxx_xxx_x &&
                    candidate._xxxxx______xxxxx______x == context.____x_x__x_x_xxxxx_x_x_._x_x___xx__x__________x);

            // DateTime.MinValue marks a channel that has no recorded check. Otherwise the text is
            // a localized label, a separator and the check time converted to local time and
            // formatted.
            if (updateChannel._xxx_x_x____x_x_xxxxx_ != DateTime.MinValue)
                lblSubTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("Never checked", "\nÏ*N"), 0, false) +
                                        DecodeString("\u00AD¾", "\u0084ð;æ\\cÞþ'\u0005¢ì") +
                                        WelreLio._x__xx_xxx___x_xxxxx__xx.____x___x_x_xxxxxx_x.__x____xxx___xxxxx_xxx(updateChannel._xxx_x_x____x_x_xxxxx_.ToLocalTime(), true);
            else
                lblSubTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u0080¢³µ\u008F\u0080À¦\u0085jh<WEQKG", ""), 0, false);

            var frmContent = new Table { DefaultRowSpacing = 0, DefaultColumnSpacing = 0, Margin = 3 };

            var imgStatus = new ImageView { Visible = false };
            // The spinner and the image share one 23-unit-wide box. Both start hidden, so only the
            // one made visible later takes up the slot.
            var spinner = new ___xx__xxxxxxxxx_xxx_xxx { HeightRequest = 20, WidthRequest = 20, Visible = false };
            var lblTitle = new __x_xx_x_x__xxxxxxxx___x { };
            var statusBox = new HBox { WidthRequest = 23 };
            statusBox.PackStart(spinner);
            statusBox.PackStart(imgStatus);
            // The arguments are left, top, rowspan and colspan. The status box fills column 0 over
            // rows 0 to 2, and the title, subtitle and checkbox sit in column 1 at rows 0, 1 and
            // 2.
            frmContent.Add(
                statusBox
                , 0, 0, 3, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Start);
            frmContent.Add(
                lblTitle
                , 1, 0, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);
            frmContent.Add(lblSubTitle, 1, 1, 1, 1, false, false, WidgetPlacement.Center, WidgetPlacement.Center);

            // Adds 5 units of spacing at row index 2, the checkbox row.
            frmContent.SetRowSpacing(2, 5);

            // The checkbox starts Off. It is disabled when the static flag is false, and is
            // otherwise turned On only if the channel query reports true for the context's value.
            var chkBeta = new _xx____xxx_xx_x_x_xxxx_x(WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("Beta", "I¶¯±\u008BZ\u00AD\u007FC"), 0, false));
            chkBeta.State = CheckBoxState.Off;
            if (!___xxxx_x_x_xx__x_____x._xxx___x___xx_x_______xx)
            {
                chkBeta.Sensitive = false;
            }
            else if (___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x.___xxx__xx_xx__x_x___x_x(context.____x_x__x_x_xxxxx_x_x_))
            {
                chkBeta.State = CheckBoxState.On;
            }
            // The handler is attached after the initial state is set, so setting that state cannot
            // trigger either channel call. Each later toggle calls one of two methods, depending
            // on the new state.
            chkBeta.Toggled += delegate(object sender, EventArgs e)
            {
                if (chkBeta.State == CheckBoxState.On)
                    ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xx_x___x___x__xx_x_xxxx(context.____x_x__x_x_xxxxx_x_x_);
                else
                    ___xxxx_x_x_xx__x_____x.__x_x_______x_x_xxx_x__x._xxx___xx_x_x__x_x____(context.____x_x__x_x_xxxxx_x_x_);
            };
            frmContent.Add(chkBeta, 1, 2, 1, 1, false, false, WidgetPlacement.Center,
                WidgetPlacement.Center);

            // Only this mode runs a live check. Any other mode just shows a fixed title.
            if (context._xx__xxxx__xxx___x__x__x == WelreLio.____xxxxx_x_x__x_x___.__x_xxxx______x___xxx_x.Compact)
            {
                spinner.Visible = true;

                lblTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "º\u0081\n\u001B£\u00079Q±Cù"), 0, false);

                // The check runs on a worker thread. The task goes to EnableExceptionLogging
                // instead of being awaited, so Build returns while the spinner is still shown.
                WelreLio.__xxx__x_x_xxx__xx_xx_xx._xx_x_x__x___x_x_xxx__x_.EnableExceptionLogging(Task.Run(() =>
                {
                    var result =
                        ___xxxx_x_x_xx__x_____x._xxx_____xxx__xx____x__._xxxx__x_x_xx___x____x
                            (context);

                    // The widgets are updated through Application.Invoke so that the change
                    // happens on the UI thread, not the worker thread.
                    Application.Invoke(delegate
                    {
                        // The branch order sets priority: the first flag wins, and the result's
                        // message text serves both as a custom message here and as the title when
                        // the next flag is false.
                        if (result.____xxx___xx___xxx_x____)
                        {
                            if (result._x_x_xx_x_x__xx___xxx___ != null)
                                // A custom message was provided by the upgrade manager
                                lblTitle.Text = result._x_x_xx_x_x__xx___xxx___;
                            else
                                // No custom message, so we use a default one
                                lblTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("ÇãðôðÁ\u0083çÂ¬ªþ\u0092¬\u0097\u0083\u0081¹jls|wKKuU3\u000B'73\u0003\u000E\u0001", "Ì·3Ë?<Ä\u000BãÌW"), 0, false);
                        }
                        else if (!result._x___xxxxx___xx_____xx_)
                        {
                            // The result's message text becomes the title unchanged, and no image
                            // is assigned.
                            lblTitle.Text = result._x_x_xx_x_x__xx___xxx___;
                        }
                        else if (result._xx_x_x__x_x__xxx_____x && result._xxx__xx___x________xx_x)
                        {
                            // This case needs both flags, so it must come before the two
                            // single-flag branches below, which would otherwise catch it first.
                            lblTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("BduwMN\u001EdG+/}\u0016\u000E\u000B\u000E\u001A<êïÀüÍÈÚÐÿ««¿¿º\u0095", ""), 0, false);
                            imgStatus.Image =
                                DistribHelpers._xx_x__x___xxxx_x___xx_(DecodeString("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ÉØÆÌåÉ¥¿§ªÎµ\u008B\u0098\u0093pn^vCFBvT\"$6=,H\u001D\u001A\u001C", "&\u0098\u000C'ßó¬\u0089"), true);
                        }
                        else if (result._xx_x_x__x_x__xxx_____x)
                        {
                            lblTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("\u0003'40\u000C\r_+\u0006èîº×ÍÊÑÛý\u00AD\u00AD½½\u0084\u009B", "Ñ\u0082÷ú·,_àh©\u001B`á\u00189"), 0, false);
                            imgStatus.Image =
                                DistribHelpers._xx_x__x___xxxx_x___xx_(DecodeString(">\u0019\u001D=ôìýõ\u008CíÕÄÕ±££ô¨\u0085\u008E\u0091\u0098v\"@cOK|B\\0>!w,\u0008\r\u0014\u0010ÀâðöøÃÞ\u009AË¬®", "ù¡çæ\rB"), true);
                            
                        }
                        else if (result._xxx__xx___x________xx_x)
                        {
                            lblTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("", "·+³·>7"), 0, false);
                            imgStatus.Image =
                                DistribHelpers._xx_x__x___xxxx_x___xx_(DecodeString("Ðã÷ÛÒÆÇÛ\u0092\u0087¯¢³«\u0089\u009DÚ²nkv}l\u0008~MU!\u001A$6*\u0010\u001F](äåàâøçÃÓ×§¢½û¬\u008D\u008D", ""), true);
                        }
                        else
                        {
                            // Reached only when none of the tested flags is set.
                            lblTitle.Text = WelreLio._x__xx_xxx___x_xxxxx__xx._xxxx_x_x__xx_x___x____.GetText(DecodeString("Up to date", "\u008B§åO0þÀC&"), 0, false);

                            imgStatus.Image =
                                DistribHelpers._xx_x__x___xxxx_x___xx_(DecodeString("¥\u0090eE|tuM\u0004u]L-9;+L \u001D\u0016\u0019àÿ½ÉØÆÌåÉ¥¿§ªÎ²\u009E¡\u0093@jf|\u000EW@R", "é\u008A²Ê¶b"), true);
                        }

                        
                        // Update visibility
                        spinner.Visible = false;
                        // The spinner is always swapped for the image view, including in the first
                        // two branches, which assign no image.
                        imgStatus.Visible = true;

                        return;
                    }, true);
                }));
                
            }
            else
            {
                // No check is started here, so the spinner and the image view both stay hidden.
                lblTitle.Text = DecodeString("S\u000Bj", "\u000FìÔLü.>§\u0094");
            }
            
            // The table is packed into the inner box only after all its rows are filled.
            vbox.PackStart(frmContent);
        }
        
        /// <summary>
        /// Produces each visible string by XOR-ing every character of data with a value derived
        /// from key.
        /// </summary>
        static string DecodeString(
            string data, 
            string key)
        {
            // The seed is the sum of the key's first four character codes, kept as a 16-bit char.
            char seed = (char)((int)key[0] + (int)key[1] + (int)key[2] + (int)key[3]);
            
            char[] chars = data.ToCharArray();
            
            // The mask for position i is (seed + 7i) mod 255. With a seed of 100, position 2 gives
            // (100 + 14) mod 255 = 114. Because XOR is applied, running the same key over the
            // output gives back the input.
            for (int i = 0; i < chars.Length; i++)
                chars[i] = (char)(chars[i] ^ (((int)seed + (i * 7)) % 255));
            
            return new string(chars);
        }
    }
}
