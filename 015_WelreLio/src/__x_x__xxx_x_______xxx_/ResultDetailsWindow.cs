/*
 * Builds the content of a small borderless popup for one failed item. It looks up the matching
 * model result and shows when that result was produced, or a fallback text. It offers a checkbox
 * that adds the item to, or removes it from, a set held by the shared `_x_x__x_xx_xx_xx__xx`
 * object. For items in the Wrong state, it runs a background check and posts the outcome back to
 * the UI thread as a status text and icon. Decode unmasks every literal shown in the window.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xwt;
using Xwt.Drawing;
using WelreLio._x_x_x_xxxx_xxxxx__xx_xx;
using WelreLio._x__x__xx_______xxxxx__x;
using WelreLio._x__x_xx___x___xxx__xxx_;

namespace WelreLio.__x_x__xxx_x_______xxx_
{
    public class ResultDetailsWindow : _xxx_x_______xxx_x__
    {
        /// <summary>
        /// The constructor only hands the widget to the base class, so the window stays empty until
        /// AddExceptionItem is called.
        /// </summary>
        public ResultDetailsWindow(Widget activeWidget) : base(activeWidget)
        {

        }
    
        /// <summary>
        /// Sets the window chrome and builds the whole widget tree for one item. Calling it a
        /// second time would build and assign a new Content.
        /// </summary>
        public void AddExceptionItem(_x_x___xxx__xx_x_x_xx__ item)
        {
            _x_x__x_xx_xx_xx__xx._x_xxx_x___xx_____xx_xx._x_x_xx_xxx_xxxxxx_xxx_x(this);
            Decorated = false;
            ShowInTaskbar = false;
            this.Resizable = false;
            this.Width = 240d;
            this.Padding = 0d;
            // The inner box has its own background and a 1-unit margin, so this outer colour shows
            // as a thin frame around it.
            var container = new VBox
            {
                BackgroundColor = __xxxxxxxxxxx_x___xx._______x_x__x_xxxxxxx___
            };
            Content = container;
            var itemContainer = new VBox
            {
                BackgroundColor = global::WelreLio.Common.PlatformInfo.IsMac ? __xxxxxxxxxxx_x___xx.__x_x__x_x_x_x_xx_x_x_ : __xxxxxxxxxxx_x___xx._x_xx__xx___xx__xxxx_x_x,
                Margin = 1d,
                Spacing = 0d
            };
            container.PackStart(itemContainer);
            var enginesLabel = new _x_xx___xxx___xx__xx_x();
            enginesLabel.Font = enginesLabel.Font.WithScaledSize(0.8);
            enginesLabel.TextColor = __xxxxxxxxxxx_x___xx.___x_x_x_xx__xx_xx_xxxx;
            // Single throws unless exactly one model result matches both keys of the item.
            _xxxxx__xxxx___x__x___x_._xx_xxx__xxx_x___xxx_x_ modelResult = _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._xx__xxxxxxxx___xxx___xx.Single(x => x._x__xx______x_x_xxx_x_x == item._xx_x__x_x_x______x__xx_.___xxx_xx__x__xx_x___x__
                                                                                           && x._x_x_xxx_xxx__x_x_xxx_x == item._xx_x__x_x_x______x__xx_.____x____xxxxx_xxxxxx_);
            // DateTime.MinValue marks a result with no recorded time. Any other value is converted
            // to local time before it is formatted.
            if (modelResult.___x____xx_xxx_x_x__xx != DateTime.MinValue)
            {
                enginesLabel.Text = Translator.GetText(Decode("", "#r%*O\u0001\u0012-ö\u00945ÆhÕjø"), 0, false) + Decode("\u000B\u0018", "ªÁ$\u00A0\u0095\u000EÛKñ") + _x_x_xxxxxx__xx_x__x_xx._xx_x__x__x_xxxxxx_xx__x(modelResult.___x____xx_xxx_x_x__xx.ToLocalTime(), true);
            }
            else
            {                
                enginesLabel.Text = Translator.GetText(Decode("]IFBZ[m\u0019(6<H#\u0011\rçû", ""), 0, false);
            }
            // Column 0 holds the icon box, spanning rows 0 to 2. Column 1 stacks the status label,
            // the time label and the checkbox in rows 0, 1 and 2.
            var engineTable = new Table
            {
                DefaultRowSpacing = 0d,
                DefaultColumnSpacing = 0d,
                Margin = 3d
            };            
            // The icon and the spinner share one 23-wide box and both start hidden. Only the Wrong
            // path later shows one of them, so the status column keeps its width either way.
            var iWidget = new ImageView() { Visible = false };
            var loadingWidget = new __xx__x_x___x_xx__xx_xx_()
            {
                HeightRequest = 20,
                WidthRequest = 20,
                Visible = false
            };
            var label = new _x_xx___xxx___xx__xx_x();
            var hbox = new HBox
            {
                WidthRequest = 23
            };
            hbox.PackStart(loadingWidget);
            hbox.PackStart(iWidget);
            engineTable.Add(hbox, 0, 0, 3, 1, false, vpos: WidgetPlacement.Start);
            engineTable.Add(label, 1, 0, 1, 1, false);
            engineTable.Add(enginesLabel, 1, 1, 1, 1, false);
            engineTable.SetRowSpacing(2, 5f);
            var reportErrorChk = new __xxx__x___xxxxxx__x_x_x(Translator.GetText(Decode("", "\u008E\u000F8ü"), 0, false))
            {
                State = CheckBoxState.Off
            };
            // When the shared flag is false, the checkbox is disabled and stays off. Otherwise it
            // starts checked only if the item is already in the set.
            if (!_x_x__x_xx_xx_xx__xx._xx_xxxx___x_x__xxxx_x_x)
            {
                reportErrorChk.Sensitive = false;
            }
            else if (_x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.__x_x____xx___xx___x___x(item._xx_x__x_x_x______x__xx_))
            {
                reportErrorChk.State = CheckBoxState.On;
            }
            // The handler reads the checkbox's current state rather than the direction of the
            // change. It adds the item's key when the box is on and removes it when the box is
            // off.
            reportErrorChk.Toggled += (sender, args) =>
                {
                    if (reportErrorChk.State == CheckBoxState.On)
                    {
                        _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx._xx__x_xxx__x_xxxxxx_xx_(item._xx_x__x_x_x______x__xx_);
                    }
                    else
                    {
                        _x_x__x_xx_xx_xx__xx.__xx____x__x_xxx_x_x_xxx.__xx_x_x____xx_x__x_____(item._xx_x__x_x_x______x__xx_);
                    }
                };
            engineTable.Add(reportErrorChk, 1, 2, 1, 1, false);
            // Only items in the Wrong state get the spinner and the background check. Every other
            // state gets a fixed label instead.
            if (item.___x_xx_____x__x___xxx_ == _x_xxx________x_x____x_.Wrong)
            {
                loadingWidget.Visible = true;
                label.Text = Translator.GetText(Decode("\u00A0\u0082\u0093\u0095no!EdJH\u001Cz(\"->5\r\r7\u0017\rÅåõõÅÌÃ", "B\u009BÞ(4"), 0, false);
                // The lookup runs on a pool thread so the window stays responsive. The task is not
                // awaited; it is handed to EnableExceptionLogging instead.
                ____x_x_xx_xxx_x_x_xx.EnableExceptionLogging(Task.Run(() =>
                {
                    ____x__x_x_x_x_xxxxx_x_x progress = _x_x__x_xx_xx_xx__xx._x_xx__xxxxx__x_x_xxx_xx.___x___xxx_x__x_x_x__x_(item);
                    // Widgets are only changed inside Application.Invoke, which runs the update on
                    // the UI thread.
                    Application.Invoke(() =>
                    {
                        // The branches are tested in order and the first match wins. The progress
                        // object's own text is used when the first flag is set and the text is
                        // non-null, or when the second flag is false. After that, the remaining
                        // cases are: both later flags set, only the first, only the second, or
                        // neither.
                        if (progress.___x__xxx___x__x_x_xx_xx)
                        {
                            if (progress.___xxxx_x_xxx____xxxx_x_ != null)
                            {
                                label.Text = progress.___xxxx_x_xxx____xxxx_x_;
                            }
                            else
                            {
                                label.Text = Translator.GetText(Decode("", "]\u00AD'MMç\u0097§\u009CÎ"), 0, false);
                            }
                        }
                        else if (!progress.__x_x___x____x_xx_xxx__)
                        {
                            label.Text = progress.___xxxx_x_xxx____xxxx_x_;
                        }
                        else if (progress._x_xxx_xx_____x__x___x && progress._xx____xx___xxxxx__xx_x_)
                        {
                            label.Text = Translator.GetText(Decode("\u000C&71\u000B\u000C\\*ùéí»ÐÌÉÐÔþ¨©\u0086¾\u008F\u0086\u0084\u0092½nlz|GZ", "£4C-ä(Þ"), 0, false);
                            iWidget.Image = _____x______xx______xxxx._____x_x____xx_xx__x_x_(Decode("", ""), true);
                        }
                        else if (progress._x_xxx_xx_____x__x___x)
                        {
                            label.Text = Translator.GetText(Decode("", "Ý\u0003?@JZþ\u001Fµ»"), 0, false);
                            iWidget.Image = _____x______xx______xxxx._____x_x____xx_xx__x_x_(Decode("", ""), true);
                        }
                        else if (progress._xx____xx___xxxxx__xx_x_)
                        {
                            label.Text = Translator.GetText(Decode("ºolxtE\u0007cNP&b\u0001?\u000C\u0007\u001B\u0013>ìêüþÅÔ", "ôÏßZ\u0097ùX.mZÍ"), 0, false);
                            iWidget.Image = _____x______xx______xxxx._____x_x____xx_xx__x_x_(Decode("\"\u0015áÉàøÉÉ\u0080ñÙ°¡¥·¯È¤\u0099\u009Adob6L_CWh6($\"-K>\u0016\u0017îüêÕõÅÅÕÜ³é¾»»", "¼êtZ#\u0086°æ"), true);
                        }
                        else
                        {
                            label.Text = Translator.GetText(Decode("", "Î; Ê¹àñ°ù\u0008"), 0, false);
                            iWidget.Image = _____x______xx______xxxx._____x_x____xx_xx__x_x_(Decode("", ""), true);
                        }
                        // Whichever branch ran, the spinner is hidden and the icon view is shown.
                        // In the first two branches the icon view has no image assigned.
                        loadingWidget.Visible = false;
                        iWidget.Visible = true;
                    }, true);
                })); 
            }
            else
            {
                label.Text = Decode("wo\u0006", "ck\u008EÛ\u0016«ì");
            }
            itemContainer.PackStart(engineTable);
        }
    
        /// <summary>
        /// Masks or unmasks a string with a key. Because XOR is its own inverse, calling it twice
        /// with the same key returns the original text.
        /// </summary>
        private static string Decode(string text, string key)
        {
            int first = key[0];
            int second = key[1];
            int third = key[2];
            int fourth = key[3];
            // The seed is the sum of the first four key characters, cut to 16 bits by the char
            // cast.
            char seed = (char)(first + second + third + fourth);
            char[] chars = text.ToCharArray();
            for (int x = 0; x < chars.Length; x++)
            {
                // The mask for index x is (seed + 7x) % 255, always between 0 and 254. For
                // example, with seed 300 and x = 2, the mask is 314 % 255 = 59, so that character
                // is XORed with 59.
                chars[x] = (char)(chars[x] ^ ((seed + x * 7) % 255));
            }
            return new string(chars);
        }
    }
}
