/*
 * Builds a small borderless, fixed-width window that shows details for one item passed to the fill
 * method: a date line, a checkbox tied to a stored setting, and a status line. The constructor
 * only passes the parent on, and the window stays empty until the fill method is called. That
 * method sets Content itself, so calling it again replaces the earlier layout. Label texts are
 * looked up through Req.GetText with keys that Decode rebuilds at run time. For the Cloud kind,
 * the status is fetched on a worker task and written back on the UI thread.
 */
using System;
using System.Linq;
using Tasks = System.Threading.Tasks;
using Xwt;
using Req = WelreLio._xxxxxx___xxx____xx_x__x.__x____x____x___xxx__x_x;
using Log = WelreLio._xx_x__x__x_x__x_x_xx.__________x__x__xx_x_xxx;
using WelreLio.____x_xxx__x_x_______;
using WelreLio.____x______xxxx_x_x_x.__xx__x___x_x__xxx____x;

namespace WelreLio.____x_xxx__xxx___x_x_
{
    public class __xx_xxx_x____xxxxx____ : __xx__x___xxxx__xxx_x_xx
    {
        public __xx_xxx_x____xxxxx____(Widget parent) : base(parent)
        {
        }

        public void _x__xx_x_xxxxx_xxxxxx___(WelreLio.____xx_x_xxxxx_xxxxx___._x__xx_xxx_xxxxxx__xx_ brain)
        {
            ___xx__x_x__x_______x._xx____x__xx_xx__xx__x.__x__xxxx__x___xx_xxx__x(this);

            // No title bar, no taskbar entry and no resizing, so the window always stays 240 units
            // wide.
            this.Decorated = false;
            this.ShowInTaskbar = false;
            this.Resizable = false;
            this.Width = 240;
            this.Padding = 0;

            var outerBox = new VBox();
            outerBox.BackgroundColor = ___xx_xx_____x_x__x_x.___xxxx_x__x_____x_xx_;
            this.Content = outerBox;

            // With a margin of 1, the inner box leaves a thin ring of the outer box's colour
            // showing around it as a frame.
            var contentBox = new VBox();
            contentBox.BackgroundColor = WelreLio._xxxxxx___xxx____xx_x__x.ClientInfo._x___x__x_x___xx__x_x___ ? ___xx_xx_____x_x__x_x._x__x_x_x_x_x_xxx_xxxxxx : ___xx_xx_____x_x__x_x._________x__xxxx_xxx_x__;
            contentBox.Margin = 1.0;
            contentBox.Spacing = 0;
            outerBox.PackStart(contentBox);

            var dateLabel = new _x____xxx__x_x__x__x_xx();
            dateLabel.Font = dateLabel.Font.WithScaledSize(0.8);
            dateLabel.TextColor = ___xx_xx_____x_x__x_x.__x__x___xxxx__x_xx__;

            // Single throws if no entry, or more than one, matches both of the item's key fields,
            // so exactly one match must exist.
            var entry = ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.__x__x__x___x___x___x.Single(item =>
                item.__x_____xxxxx___xxxxx_xx == brain.__x_____xx__xxxx_____x.___x__x__xxxx_xx__x____x
                && item._xxx___x__x___xx__xxx__x == brain.__x_____xx__xxxx_____x.__x_xx_xxxxxx__x__xxxxx_);
            // DateTime.MinValue marks an entry that has no date, and that case shows a separate
            // fixed text.
            if (entry.__x_x_xx_____x_x___xxxxx != DateTime.MinValue)
            {
                // The stored time is converted to local time before it is formatted.
                dateLabel.Text = Req.GetText(Decode("º fèRÝÛ", "*§+\u0008oö"), 0, false) + Decode("wt", "¯ïµú²Âä") + WelreLio._xxxxxx___xxx____xx_x__x._x_xx_x_xx_x_x_xx_xxx_x_._xx_xx_x_xxx_xx_x___x__(entry.__x_x_xx_____x_x___xxxxx.ToLocalTime(), true);
            }
            else
            {
                dateLabel.Text = Req.GetText(Decode("{/,84\u0005G#\u000E\u0010æ¢Ýÿ×ÍÝ", "\r\x00Lè"), 0, false);
            }

            var table = new Table();
            table.DefaultRowSpacing = 0;
            table.DefaultColumnSpacing = 0;
            table.Margin = 3;

            var statusImage = new ImageView();
            statusImage.Visible = false;
            var spinner = new _x__x_x___x__x__xx_xx_xx();
            spinner.HeightRequest = 20;
            spinner.WidthRequest = 20;
            spinner.Visible = false;

            var statusLabel = new _x____xxx__x_x__x__x_xx();

            var iconBox = new HBox();
            iconBox.WidthRequest = 23;
            iconBox.PackStart(spinner);
            iconBox.PackStart(statusImage);

            // The icon box spans rows 0 to 2 of column 0, so the status, date and checkbox rows in
            // column 1 all sit beside one icon.
            table.Add(iconBox, 0, 0, 3, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Start, -1, -1, -1, -1, -1);
            table.Add(statusLabel, 1, 0, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
            table.Add(dateLabel, 1, 1, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);
            table.SetRowSpacing(2, 5);

            var checkBox = new __x__x_x_____xx____x___(Req.GetText(Decode("Ws@D@Q\u0013\u00172<:N&\u001B\u0001\u0013Ðóÿû", "WF(MQÒß#«ÛÕÓ"), 0, false));
            checkBox.State = CheckBoxState.Off;

            // When the flag is false, the checkbox is disabled and stays Off. Otherwise it starts
            // On only if the stored lookup reports the item.
            if (___xx__x_x__x_______x._x_x_xx__xxxx__x_x_x_xx_ == false)
            {
                checkBox.Sensitive = false;
            }
            else if (___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x_x_x_x_xx_xxx__x_xxx_(brain.__x_____xx__xxxx_____x))
            {
                checkBox.State = CheckBoxState.On;
            }

            // The handler is attached after the initial State is set, so setting that starting
            // value does not fire the add or remove calls.
            checkBox.Toggled += (sender, e) =>
            {
                if (checkBox.State == CheckBoxState.On)
                {
                    ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx.____x_x__xx_x_x___x_x___(brain.__x_____xx__xxxx_____x);
                }
                else
                {
                    ___xx__x_x__x_______x._x_x__x__xxx_x__x_____xx._x__xx_x___x__x__x_x_x__(brain.__x_____xx__xxxx_____x);
                }
            };

            table.Add(checkBox, 1, 2, 1, 1, false, false, WidgetPlacement.Fill, WidgetPlacement.Fill, -1, -1, -1, -1, -1);

            // Only the Cloud kind queries a status. The spinner stays visible until the query
            // finishes.
            if (brain._x_x______x___xx_____x == WelreLio.____xx_x_xxxxx_xxxxx___._x___x_____x___xx_xx__.Cloud)
            {
                spinner.Visible = true;
                statusLabel.Text = Req.GetText(Decode("", ""), 0, false);
                // Task.Run keeps the status query off the UI thread, and the task is handed to Log
                // so that failures in it are logged.
                Log.EnableExceptionLogging(Tasks.Task.Run(() =>
                {
                    var status = ___xx__x_x__x_______x.____xx_xxxx__xxx____x_x.__xxxxx___x_xxxxxx__x(brain);
                    // Widgets may only be touched on the UI thread, so the result is applied
                    // through Application.Invoke.
                    Application.Invoke(() =>
                    {
                        // The first matching branch wins. The combined check must come before the
                        // two single-flag checks, or an item with both flags set would show only
                        // one of the messages.
                        if (status.___x_x____xx___x___x__x_)
                        {
                            if (status._xx_x_xxx__x__x__xxxxx_x != null)
                            {
                                statusLabel.Text = status._xx_x_xxx__x__x__xxxxx_x;
                            }
                            else
                            {
                                statusLabel.Text = Req.GetText(Decode("", "-üöÃSÍ§þ¶"), 0, false);
                            }
                        }
                        else if (!status.___x_xxx_xxx_x_____x_xx_)
                        {
                            statusLabel.Text = status._xx_x_xxx__x__x__xxxxx_x;
                        }
                        else if (status.__x_x_xx__x_xx_x___xxxxx && status._xxxxx___xxxx_xxxx__)
                        {
                            statusLabel.Text = Req.GetText(Decode("ÈúûÍÇÈ\u0098î½¥±÷¬\u0088\u008D\u0094\u0090EevKEJAAY\0\"068\u0003\u001E", "8dn\u0081ê§\u008Eø>.\u0005µ\u000B"), 0, false);
                            statusImage.Image = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("º\u009D\u0099FyspN\tjPO(>>(q/\0\u0015\u001Cçú¾ÄçËÏàÎ\u00A0¼º¥ó¶\u008E\u009F\u0096umCy~EGqQ!))0/M\u001A\u001F\u001F", ""), true);
                        }
                        else if (status.__x_x_xx__x_xx_x___xxxxx)
                        {
                            statusLabel.Text = Req.GetText(Decode("¾kh|xy\u000B\u007FJT\"f\u00039>\u0005\u00071\u0011áééðï", "\u008ENÐMCrøè^«"), 0, false);
                            statusImage.Image = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("qDVx3)&8s \u000E\u0001\u0012ôèþ»ÕÎËÖÝÌè\u009E\u00ADµ\u0081º\u0084\u0096\u008As~:WMJQ[}--==\u0004\u001BA\u0006\u0013ã", "r<\u0096ßê\";¤N^\u0084\u0093¡õ"), true);
                        }
                        else if (status._xxxxx___xxxx_xxxx__)
                        {
                            statusLabel.Text = Req.GetText(Decode("³\u0097ga{|\u000CzIY]k\u001E67\u000E\u001C\n5\u0015ååõüÓ", "ô³ï_jP?\u0095YÄ\u0087?"), 0, false);
                            statusImage.Image = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("FqEe\\TU-d\u0015=,\r\u0019\u001B\u000B¬ÀýöùÀß\u009Dé¸¦¬\u0085©\u0085\u009F\u0087\u008A/Zj{rPNqQ!))0/M\u001A\u001F\u001F", "¬]\u0016ñ"), true);
                        }
                        else
                        {
                            statusLabel.Text = Req.GetText(Decode("", "ïÀ\u0006»(Ý®"), 0, false);
                            statusImage.Image = _xx__x_x__xx_x_____x_x_._x_______xx_____x_xxxx__(Decode("", "¿b®Þg\u001B\u0091\u0083.Ë"), true);
                        }

                        // Whichever branch ran, the spinner is replaced by the status image.
                        spinner.Visible = false;
                        statusImage.Visible = true;
                    }, true);
                }));
            }
            else
            {
                // Non-Cloud items get a fixed decoded text and no spinner or image.
                statusLabel.Text = Decode("#[:", "¾\u0097h®}ö");
            }

            contentBox.PackStart(table);
        }

        /// <summary>
        /// Reverses its own output: because XOR is symmetric, decoding the result again with the
        /// same key gives back the input. The key needs at least four characters.
        /// </summary>
        private static string Decode(string text, string key)
        {
            // The first four key characters are added as ints and truncated to 16 bits. For
            // example, codes 1, 2, 3 and 4 give a seed of 10.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                unchecked
                {
                    // Each character is XORed with (seed + 7·i) mod 255, so the mask stays within
                    // 0 to 254. With seed 10, the masks for positions 0, 1 and 2 are 10, 17 and
                    // 24.
                    chars[i] = (char)(chars[i] ^ ((seed + (i * 7)) % 255));
                }
            }

            return new string(chars);
        }
    }
}
