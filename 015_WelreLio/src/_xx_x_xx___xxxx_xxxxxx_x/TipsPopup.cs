/*
 * Shows one tip at a time in a small popup. The popup has prev/next buttons, an "n of total"
 * counter and a checkbox bound to a static setting. Tip titles and bodies are parsed once from an
 * embedded text resource into static lists that every instance shares. The current tip index lives
 * in a static setting, so it carries over between popups. Dispose advances it, so the next popup
 * starts one tip later. BuildContent must be called after construction, since the constructor
 * builds nothing. IsOpen reports, under a lock, whether a popup is currently shown.
 */
using Ixlerio;
using System;
using System.Collections.Generic;
using Xwt;
using WelreLio;
using System.Linq;
using System.Reflection;
using Ixlerio.Client;
using System.IO;
using Ixlerio.Drawing;
using Ixlerio.Serializing;
using Ixlerio.Http;
using WelreLio.Elements;
using WelreLioUI;
using WelreLio.UI;
using Ixlerio.UI;
using Ixlerio._x_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class TipsPopup : _x____xxxx_x______xxxx_x
    {
        /// <summary>
        /// These lists are filled together by LoadTips and read with the same index in ShowTip, so
        /// entry n of tipBodies belongs to entry n of tipTitles.
        /// </summary>
        static List<string> tipTitles;
        static List<string> tipBodies;

        Label titleLabel;
        WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_x__x__xxxx_x__xx_x_.__xxxxx_xx__xx_xx__xx_x_ tipView;

        Label counterLabel;
        CheckBox showTipsCheckBox;
        /// <summary>
        /// The flag is static, so it covers all instances. OnShown sets it, and OnClosed and
        /// Dispose clear it. It is read and written under openLock.
        /// </summary>
        public static bool IsOpen
        {
            get
            {
                lock (openLock)
                {
                    return isOpen;
                }
            }
            private set
            {
                lock (openLock)
                {
                    isOpen = value;
                }
            }
        }
        static readonly object openLock = new object();
        static bool isOpen;


        /// <summary>
        /// This is the popup's height before tipView reports its content size. The size handler in
        /// BuildContent adds the reported amount to this value.
        /// </summary>
        const int BaseHeight = 65;

        /// <summary>
        /// Only hands anchor to the base class. Layout and tip loading wait until BuildContent.
        /// </summary>
        public TipsPopup(Widget anchor) : base(anchor)
        {

        }
        static void LoadTips()
        {
            // A null tipTitles means nothing has been loaded yet. Once loaded, later calls return
            // at once.
            if (tipTitles == null)
            {
                string s;
                var assembly = Assembly.GetAssembly(typeof(TipsPopup));
                using (var stream = assembly.GetManifestResourceStream(Unscramble("ePZ\u0004?52\u000CG4\u0012\rîøüê\u008FüÆÆÎ\u0090®ª\u00AD¿\u0082\u0080Ø©W%faT", "\u0092\u0017«ÛÅÕQ")))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        s = reader.ReadToEnd();
                    }
                }
                s = s.Replace(Unscramble("", ""), WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x ? Unscramble("pW%", "ºYºd\u0082{ý·Ð") : Unscramble("\u0081½¢»", ""));
                s = s.Replace(Unscramble("\u0081\u0099", ""), Unscramble("G", "f\u00A0xÍ&¼;t\u0086vMº\u000B£V"));


                tipTitles = new List<string>();
                tipBodies = new List<string>();


                // After splitting, each line is either a title marker, one of two optional marker
                // kinds, or plain body text. The body builds up in search_model until the next
                // title or the end of the text.
                var lines = s.Split('\n');
                string search_model = "";
                foreach (var item in lines)
                {
                    if (item.StartsWith(Unscramble("^¤", "àØ\u0015®þ0Ù¾å´Ãò\u009C")))
                    {
                        // The title is the line minus its two-character marker. Before the new
                        // body starts, the previous tip's accumulated body is trimmed and stored,
                        // but only if it is non-empty.
                        var title = item.Substring(2);
                        tipTitles.Add(title);
                        if (search_model.Length > 0)
                        {

                            tipBodies.Add(search_model.Trim());
                        }
                        search_model = "";

                    }
                    else if (item.StartsWith(Unscramble("\t\n\u00116Ó½", "ás8·ÜÑü")))
                    {
                        // Lines with this six-character prefix are kept, without the prefix and
                        // trimmed, only when this static flag is set. Otherwise they are dropped.
                        if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x)
                        {
                            search_model += (item.Substring(6).Trim() + Unscramble("\t", ""));
                        }
                    }
                    else if (item.StartsWith(Unscramble("g^P!#$)[", "°T¡\u0089±²©\u0003#ýß")))
                    {
                        // Same as above for the eight-character prefix, gated by a different
                        // static flag.
                        if (WelreLio.___xx_x_x_x_x__xx____x__._xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
                        {
                            search_model += (item.Substring(8).Trim() + Unscramble("\u0016", "¿$?øÓ\u00986[OI"));
                        }
                    }
                    else
                    {
                        // Any other line is kept untrimmed with a separator appended. The trimming
                        // when a body is stored removes the separator from the last line.
                        search_model += (item + Unscramble("Ü", ""));
                    }
                }

                // The last tip has no following title line to flush its body, so it is stored
                // here.
                if (search_model.Length > 0)
                {

                    tipBodies.Add(search_model.Trim());
                }


            }
        }
        /// <summary>
        /// Builds the widget tree, wires the controls and shows the current tip. The widgets must
        /// exist before the first ShowTip call at the end.
        /// </summary>
        public void BuildContent()
        {

            LoadTips();

            this.Width = 400;
            // The height starts at BaseHeight. It grows only once tipView raises its event below.
            this.Height = BaseHeight;
            this.BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._______x__xx_xx__xx_;
            var outerBox = new Xwt.VBox()
            {
                Margin = 1,
            };

            this.Content = outerBox;
            var mainBox = new Xwt.VBox()
            {
                Margin = 10,
                Spacing = 0,
            };
            outerBox.PackStart(mainBox);
            var headerBox = new HBox()
            {
                Spacing = 0,
            };
            mainBox.PackStart(headerBox);
            this.titleLabel = new _xxxx_x___xx_xxxxx___xxx()
            {
                VerticalPlacement = WidgetPlacement.Center,
            };
            this.titleLabel.Font = this.titleLabel.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            headerBox.PackStart(titleLabel);
            this.tipView = new WelreLio._xx_x_xx___xxxx_xxxxxx_x._xxx_x__x__xxxx_x__xx_x_.__xxxxx_xx__xx_xx__xx_x_(Ixlerio.__xxx_x__xx_xx_x_xxxxxxx.____xxx__x____xx___x_x_x._____x__xxx__xx____x, false, true, false);



            tipView._x_x_xxx__xxx_xx_xx___x_._x_x_xxxx_xxx_x_xxxxx_x_._xx____xxx__xxx_xx__x_x_(0, 0, 5, 5);

            tipView.BackgroundColor = _x_xx__xxxx_x_xxxxxxx__._______x__xx_xx__xx_;

            tipView.MarginLeft = 10;
            tipView.MarginBottom = 10;

            mainBox.PackStart(tipView);


            // Each time tipView raises this event, the popup's height becomes BaseHeight plus the
            // value in the event args. For example, a value of 40 gives 105.
            tipView._x___xx____x_xx__xxx_x_ += delegate (object sender, Ixlerio.__xxx__x_x___xxx___x__x_.__x_xxxxxxx_x_x_xx_xxx__ e)
            {
                this.Height = BaseHeight + e._xxxx___x___xxxxxx__x_xx;
            };

            this.showTipsCheckBox =
            new __x___x___xx______xxxx_x(
                     WelreLio.___xx_xxx_________xx_x__.Localization.GetText(Unscramble("âÄÕ×\u00AD®þ\u0083·\u0095\u009FÝ©jfgCwU_rN\u0012<.$)\u0011\u001B", "\u0090²ç{erÏNH"), 0, false));
            // The checkbox starts from the stored setting, and toggling writes On/Off back to that
            // same setting.
            this.showTipsCheckBox.State = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx_xxx_xxxx_x____x_x__x ? CheckBoxState.On : CheckBoxState.Off;

            this.showTipsCheckBox.Toggled += (sender, e) =>
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx._xx_xxx_xxxx_x____x_x__x =
                    this.showTipsCheckBox.State == CheckBoxState.On;
            };

            mainBox.PackStart(this.showTipsCheckBox);

            this.counterLabel = new _xxxx_x___xx_xxxxx___xxx()
            {
                VerticalPlacement = WidgetPlacement.Center,
                MarginRight = 5,
            };
            var prevButton = new _____xx___x_____x_x__x_x(Unscramble("/êìÒåÿÌÂ\u009Dþ¤»¤¢²\u0094Å»\u0094`oje3f^FM/)={\u000C\u0011\u000F\u0007V\u000Fèê", "EH³:\u009Aï\u000FP[èCÒ="), null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 18,
                MinHeight = 18,
            };
            prevButton._xx_xx__x_xx_x__x += (sender, e) =>
            {
                // Stepping back from the first tip wraps around. With 5 tips, index 0 becomes -1
                // and then 4.
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx--;
                if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx == -1)
                {//loop
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx = tipTitles.Count - 1;
                }
                ShowTip(_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx);

            };
            var nextButton = new _____xx___x_____x_x__x_x(Unscramble("ósç#&", "Îg¯\u0081¹a\u0018_û±V\u009CË"), null)
            {
                VerticalPlacement = WidgetPlacement.Center,
                MinWidth = 18,
                MinHeight = 18,
            };
            nextButton._xx_xx__x_xx_x__x += (sender, e) =>
            {
                // Stepping forward past the last tip wraps around. With 5 tips, index 4 becomes 5,
                // which equals Count, so it resets to 0.
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx++;
                if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx == tipTitles.Count)
                {//loop
                    _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx = 0;
                }
                ShowTip(_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx);
            };

            // PackEnd fills from the right, so nextButton ends up rightmost, with prevButton and
            // then the counter to its left.
            headerBox.PackEnd(nextButton);
            headerBox.PackEnd(prevButton);
            headerBox.PackEnd(this.counterLabel);


            // The stored index may be stale, for example after Dispose pushed it past the end.
            // With 5 tips, index 5 is reset to 0 before the first ShowTip.
            if (_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx >= tipTitles.Count || _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx < 0)
            {
                _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx = 0;
            }
            ShowTip(_x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx);
        }
        /// <summary>
        /// Shows the tip at index, which must be valid for both lists. One scrambled substring in
        /// the body is replaced before it goes to tipView. The counter is one-based: index 2 of 7
        /// tips shows 3, a separator, then 7.
        /// </summary>
        void ShowTip(int index)
        {
            this.titleLabel.Text = tipTitles[index];
            var body = tipBodies[index].Replace(Unscramble("ß", "Ôº\u0089¼áo\u0099-Ø"), Unscramble(";", "Û¸q\u0015"));

            this.tipView._____xx_x_xxxxx_x_x__xxx = body;
            this.counterLabel.Text = ((index + 1).ToString(Unscramble("e\u0002", "¨ì¢òþ&")) + Unscramble("²¶\u0080", "A^æ\u000C'\n£") + tipTitles.Count.ToString(Unscramble("\u0097Ð", "Ú\u0090Y\u0015ßÑ[")));
        }
        protected override void OnShown()
        {
            base.OnShown();
            IsOpen = true;
        }
        protected override void OnClosed()
        {
            base.OnClosed();
            IsOpen = false;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.tipView.Dispose();
            // Disposing advances the shared index, so the next popup opens on the following tip.
            // If this runs past the end, the next BuildContent resets it to 0.
            _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.___x_xx_x______x__x__xx++;
            IsOpen = false;
        }

        /// <summary>
        /// Same XOR routine as the other dialogs. The mask for position i is (seed + i * 7) % 255,
        /// and seed is the sum of key's first four characters.
        /// </summary>
        static string Unscramble(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }


    }
}
