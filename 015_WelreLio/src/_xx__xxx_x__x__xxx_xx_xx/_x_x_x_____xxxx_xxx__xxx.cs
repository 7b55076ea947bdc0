/*
 * Implements a popup, anchored to a widget, that pages through titled tips. The tips are parsed
 * once from an embedded resource into static lists that every instance shares, and
 * platform-specific lines are kept only on the matching OS. After construction, the public setup
 * method must be called: it loads the tips, lays out the title, counter, arrow buttons, tip view
 * and checkbox, then shows the tip at an index stored on a shared static object. The arrows move
 * that index with wrap-around, and disposal advances it. A locked static flag reports whether a
 * popup is currently shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Ixlerio;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio.____x_xx__xx;
using WelreLio._xx__xxx_x__x__xxx_xx_xx._x_x_x___xx__x___xxxx_x_;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class _x_x_x_____xxxx_xxx__xxx : WelreLio.___x____x_x__x_x_x__xxx_.RoundedPopupWindow
    {
        /// <summary>
        /// These are parallel lists: ShowTip reads the title and the body at the same index, and a
        /// non-null _titles tells LoadTips that parsing already happened.
        /// </summary>
        private static List<string> _titles;
        private static List<string> _bodies;
        private Label _titleLabel;
        private ___x_xx__xxxxxxxxx__xx_ _tipView;
        private Label _counterLabel;
        private CheckBox _showAtStartupCheckBox;
        private static bool _isShowing;
        private const int BaseHeight = 65;

        public static bool __xx_x_xxxxx__xx_x_x___x
        {
            get
            {
                lock (_syncRoot)
                    return _isShowing;
            }
            private set
            {
                lock (_syncRoot)
                    _isShowing = value;
            }
        }

        public _x_x_x_____xxxx_xxx__xxx(Widget anchor)
            : base(anchor)
        {
        }

        /// <summary>
        /// Loads the tips from the embedded resource file.
        /// </summary>
        private static void LoadTips()
        {
            // The tips are cached statically, so every later call from any instance reuses the
            // first parse.
            if (_titles != null)
                return;
            using (Stream manifestResourceStream = Assembly.GetAssembly(typeof(_x_x_x_____xxxx_xxx__xxx)).GetManifestResourceStream(Scramble("$\u001F\u001BÇþòóÏ\u0086ëÓÎ¯¿½©Î³\u0087\u0085\u008FPnjm\u007FB@\u0018i\u0010d% +", "u·æ\\ÁÓ")))
            using (StreamReader streamReader = new StreamReader(manifestResourceStream))
            {
                string str = streamReader.ReadToEnd();
                // Placeholder tokens are swapped for platform-dependent replacements before the
                // split, so the line parser only ever sees the final text.
                str = str.Replace(Scramble("\u007F78=w\u001C\u000B\t", ""), ApplicationInfo.IsMacOs ? Scramble("Åàð", "V;ä\u0010Âº!") : Scramble("", ":\u0018=UÎ\u008BôºA"));
                string text = str.Replace(Scramble("@^", "ÁºñÞÍÒ\u000FºÂ®\u0082?"), Scramble("I", "Sàõ\u0019è¨ð\u0080Û\u0080Ù°wr\u001C6å*Bå"));
                _titles = new List<string>();
                _bodies = new List<string>();
                // Parsing is line-based: a title line flushes the pending body and starts a new
                // one, and any other line is appended to the body followed by a separator.
                string[] strArray = text.Split('\n');
                string body = "";
                foreach (string line in strArray)
                {
                    if (line.StartsWith(Scramble(",6", "")))
                    {
                        string title = line.Substring(2);
                        _titles.Add(title);
                        if (body.Length > 0)
                            _bodies.Add(body.Trim());
                        body = "";
                    }
                    else if (line.StartsWith(Scramble("x}@eb\u0002", "")))
                    {
                        // Lines with this six-character prefix are kept only on macOS, with the
                        // prefix stripped and the rest trimmed; on other systems they are dropped.
                        if (ApplicationInfo.IsMacOs)
                            body = body + line.Substring(6).Trim() + Scramble("Ä", "");
                    }
                    else if (line.StartsWith(Scramble("z]U&&'$d", "¦q4à=3®")))
                    {
                        // Lines with this eight-character prefix follow the same scheme but are
                        // kept only on Windows.
                        if (ApplicationInfo.IsWindows)
                            body = body + line.Substring(8).Trim() + Scramble("`", "s\u0092â\u0081>û");
                    }
                    else
                        body = body + line + Scramble("D", "");
                }
                // No later title line flushes the last tip's body, so it is added here unless it
                // is empty.
                if (body.Length <= 0)
                    return;
                _bodies.Add(body.Trim());
            }
        }

        public void _x__x__x_x_xxxxx_____xxx()
        {
            // This has to run first because the final ShowTip indexes the static lists.
            LoadTips();
            Width = 400.0;
            Height = 65.0;
            BackgroundColor = _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x;
            VBox vbox1 = new VBox
            {
                Margin = 1.0
            };
            Content = vbox1;
            VBox vbox2 = new VBox
            {
                Margin = 10.0,
                Spacing = 0.0
            };
            vbox1.PackStart(vbox2);
            HBox hbox = new HBox
            {
                Spacing = 0.0
            };
            vbox2.PackStart(hbox);
            _titleLabel = new _xxx__xxx__x_xx_xx_x
            {
                VerticalPlacement = WidgetPlacement.Start
            };
            _titleLabel.Font = _titleLabel.Font.WithWeight(FontWeight.Bold);
            hbox.PackStart(_titleLabel);
            _tipView = new ___x_xx__xxxxxxxxx__xx_(__x_xxxxx___xxxxxxxx_x__._xxxxx____x__x____x_xxxx.MainLine, false, true, false);
            _tipView.__x_x_xxxxx_xxx_xxx__x._xx_x__xx_xx_x__x__x__xx._xxxx_x_____xx_xxx____xx(0, 0, 5, 5);
            _tipView.BackgroundColor = _x__x_xx__xxx_x_xx___._x_x_xxx__xx_xx_x__x;
            _tipView.MarginLeft = 10.0;
            _tipView.MarginBottom = 10.0;
            vbox2.PackStart(_tipView);
            // The window grows with the tip view: the value the view reports is added to the base
            // height of 65 set above.
            _tipView.__x____x_xx_xx_xx__x_x += (ev, arg) => Height = 65f + arg._xxx__xx_xxxx_x__xx_xx__;
            _showAtStartupCheckBox = new ____xx_x_x_xx___xx_x_x_x(_x_xxxx____xxx_x__x_x__x.GetText(Scramble("Kµ¹ä\u0091kÐ¶", ""), 0, false));
            // The checkbox mirrors a shared boolean in both directions: it starts from the stored
            // value, and every toggle writes the new state back.
            _showAtStartupCheckBox.State = __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x__xx_xxx_x_xx_xxxxx_ ? CheckBoxState.On : CheckBoxState.Off;
            _showAtStartupCheckBox.Toggled += (ev, arg) => __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x.___x__xx_xxx_x_xx_xxxxx_ = _showAtStartupCheckBox.State == CheckBoxState.On;
            vbox2.PackStart(_showAtStartupCheckBox);
            _counterLabel = new _xxx__xxx__x_xx_xx_x
            {
                VerticalPlacement = WidgetPlacement.Start,
                MarginRight = 5.0
            };
            _x___xxx____xxxx__x_x__x previousButton = new _x___xxx____xxxx__x_x__x(Scramble(@"Û·¼\t~}¥\u008AKr/5?", "x]5b\u0013¸\u000EÒ"), null)
            {
                VerticalPlacement = WidgetPlacement.Start,
                MinWidth = 18.0,
                MinHeight = 18.0
            };
            _x___xxx____xxxx__x_x__x nextButton = new _x___xxx____xxxx__x_x__x(Scramble("ÁôÆèÃÙÖ¨ã\u0090¾\u0091\u0082\u0084\u0098\u008E(DyzELC\u0019|08'5\u000F\u001BA8\u0018üÿ¼éÎÀ", "7\u0003\u0098ÂÌ[/æ§Iú\u007F¥"), null)
            {
                VerticalPlacement = WidgetPlacement.Start,
                MinWidth = 18.0,
                MinHeight = 18.0
            };
            previousButton._xx__xxxx_xxx_x_xxxx__x += (ev, arg) =>
            {
                // Stepping back wraps around: with 10 tips, index 0 becomes -1 and is reset to 9.
                --__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____;
                if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ == -1)
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ = _titles.Count - 1;
                ShowTip(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____);
            };
            nextButton._xx__xxxx_xxx_x_xxxx__x += (ev, arg) =>
            {
                // Stepping forward wraps the other way: with 10 tips, index 9 becomes 10 and is
                // reset to 0.
                ++__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____;
                if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ == _titles.Count)
                    __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ = 0;
                ShowTip(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____);
            };
            hbox.PackEnd(nextButton);
            hbox.PackEnd(previousButton);
            hbox.PackEnd(_counterLabel);
            // The stored index can be out of range, for example after Dispose pushed it past the
            // last tip. It is therefore reset to 0 before the first ShowTip.
            if (__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ >= _titles.Count || __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ < 0)
                __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____ = 0;
            ShowTip(__x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____);
        }

        /// <summary>
        /// Scrambles the string.
        /// </summary>
        private static string Scramble(
          string text, string key)
        {
            // Works as an XOR decoder. The mask at position i is (sum of the key's first four
            // characters + 7*i) % 255, so a key summing to 300 gives masks of 45 and 52 for
            // positions 0 and 1. The key needs at least four characters, or the indexing throws.
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] charArray = text.ToCharArray();
            for (int index = 0; index < charArray.Length; ++index)
                charArray[index] = (char)(charArray[index] ^ (seed + index * 7) % 255);
            return new string(charArray);
        }

        private void ShowTip(int index)
        {
            _titleLabel.Text = _titles[index];
            // The body goes through a single-character replacement before it reaches the tip view.
            string body = _bodies[index].Replace(Scramble("à", "öûûûÅóð*"), Scramble("ù", ""));
            _tipView.__xx______x____xx_xx_x__ = body;
            // The counter shows the one-based position and the total, each run through a format
            // string, around a separator; index 2 of 10 tips yields 3 and 10.
            _counterLabel.Text = (index + 1).ToString(Scramble("Å¢", "øuÄX÷=[\u0097ntÛÝ"))
                + Scramble("\u001Fim", "")
                + _titles.Count.ToString(Scramble("Ýª", "\u0001A\u009Bµ0r¶ÕÁæÚÓ"));
        }

        protected override void OnShown()
        {
            base.OnShown();
            // The flag follows the window's lifecycle: it is set when the popup is shown, and
            // cleared on close and again on dispose.
            __xx_x_xxxxx__xx_x_x___x = true;
        }

        protected override void OnClosed()
        {
            base.OnClosed();
            __xx_x_xxxxx__xx_x_x___x = false;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _tipView.Dispose();
            // Advancing the stored index here makes the next popup open on the following tip. The
            // index is not wrapped here; the range check in the setup method handles the overflow.
            __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxx________x__x_xxx____++;
            __xx_x_xxxxx__xx_x_x___x = false;
        }

        /// <summary>
        /// This lock object guards the static showing flag, which the public static property can
        /// read from outside any instance.
        /// </summary>
        private static readonly object _syncRoot = new object();
    }
}
