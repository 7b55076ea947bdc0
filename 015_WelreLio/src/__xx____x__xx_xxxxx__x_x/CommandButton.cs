/*
 * Wraps one command in a toolbar-style image button, choosing how the button is built and what a
 * click does from the command's kind. The constructor loads the image, wires the click handler for
 * that kind, applies the command's inline style string, and then calls UpdateState. UpdateState
 * recomputes sensitivity, visibility, toggle state and tooltip from the command's handler object,
 * and the Active setter, UpdateSensitive and the style-driven click hook call it again later. A
 * private XOR routine, Decode, rebuilds the literal strings used for keys, paths, messages and the
 * logger name at run time.
 */
using System;
using System.Collections.Generic;
using WelreLio._xxxxx_xx____x__xx_x_x_.______x_____x____;
using WelreLio.__x__xxxx_x______xx_xxxxx._x_xx_x____xx_x;
using WelreLio.__x__xxxx_x______xx_xxxxx._x_x_x_____xx_xxxx_x_xxx;
using WelreLio.Core;
using WelreLioClient.Commands;
using Xwt;
using Xwt.Drawing;

namespace WelreLio.__xx____x__xx_xxxxx__x_x
{
    using WelreLio.__x__xxxx_x______xx_xxxxx;

    public class CommandButton
    {
        /// <summary>
        /// Lookup key for the tooltip text; CreateButton stores it and UpdateTooltip reads it on
        /// every refresh.
        /// </summary>
        private string _textKey;
        private bool _active;

        public _xxxx_x_x__x__xx_x_x_xx Command
        {
            get;
            private set;
        }

        public _xxx_xxx_xx__xx__xxxx_xx Button
        {
            get;
            private set;
        }

        /// <summary>
        /// Setting the same value again does nothing. Turning it on shows the button and refreshes
        /// its state, while turning it off only hides it. The constructor sets it before Button and
        /// Command exist, so the null checks here and in UpdateState keep that first call from
        /// touching a missing button.
        /// </summary>
        public bool Active
        {
            get
            {
                return _active;
            }
            set
            {
                if (value == _active) return;
                _active = value;
                if (_active)
                {
                    if (Button != null) Button.Visible = true;
                    UpdateState();
                }
                else
                {
                    if (Button != null) Button.Visible = false;
                }
            }
        }

        /// <summary>
        /// Handles one "name:value" pair from the command's style string, and unknown names are
        /// ignored. The margin values go through int.Parse, so a non-numeric value throws
        /// FormatException out of the constructor. Each button-style value only sets a flag to true
        /// and never clears one.
        /// </summary>
        private void ApplyStyle(string name, string value)
        {
            switch (name)
            {
                case "margin-left":
                    Button.MarginLeft = int.Parse(value);
                    break;

                case "margin-right":
                    Button.MarginRight = int.Parse(value);
                    break;

                case "button-style":
                    if (value == Decode("", ""))
                    {
                        Button.___x_x__xx_x_x_xx___x = true;
                    }
                    else if (value == Decode("", "f\u0087¼1©"))
                    {
                        Button._xx__x___xx____x_xx__x__ = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// The tooltip is the localized text for _textKey, followed by a separator and the shortcut
        /// when the command has a non-empty one. Otherwise it is the text alone.
        /// </summary>
        internal void UpdateTooltip()
        {
            if (Button == null) return;
            string suffix = "";
            string shortcut = Command.___x___x__xx__xxxxx__x__;
            if (!string.IsNullOrEmpty(shortcut)) suffix = Decode("©₃·", "^ÑÊ\u008E\u001E#*") + shortcut;
            Button.TooltipText = WelreLio._xxxxx_xx____x__xx_x_x_.___xxx_x_xxxx_x____x___x.GetText(_textKey, 0, false) + suffix;
        }

        /// <summary>
        /// Loads the image and sizes the button four pixels larger than it in each direction, so a
        /// 24×24 image gives a 28×28 request. An InvalidOperationException from the loader becomes
        /// a plain Exception whose message ends with the path.
        /// </summary>
        private _xxx_xxx_xx__xx__xxxx_xx CreateButton(string imagePath, string textKey)
        {
            _textKey = textKey;

            Image img = null;
            // The load is timed so that loads slower than 20 ms are logged with the path and the
            // elapsed milliseconds.
            var st = new System.Diagnostics.Stopwatch();
            st.Start();
            try
            {
                img = _xxx__xxxxxxx_x_______x_.____x___xxx_x_x(imagePath, true);
            }
            catch (InvalidOperationException)
            {
                throw new Exception(Decode("þÞ¯¡±¿Â\u009D\u009F×\u0092ilp;KDQP[e*<(A", "RTý\u0014Â\u000E+×µ") + imagePath);
            }
            if (st.ElapsedMilliseconds > 20)
            {
                var mst = Decode("\u0013\t\u000C\u0010\u0012ìàþð¾×ÉÀÕ´º¬³ý", "MôIÓ\u0003Ï|") + imagePath + Decode("", "") + string.Format("{0}", st.ElapsedMilliseconds) + Decode("\u0086ÀÇ\u0095", "j½V(bþ");
                Log.___xx__xx__xx__xx_x_x___(WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.____x_x__x___xx_x_____._x_x_x_____xx_xxxx_x_xxx(mst, Array.Empty<object>()), 86);
            }
            var butim = new _xxx_xxx_xx__xx__xxxx_xx(img);
            butim.WidthRequest = img.Width + 4;
            butim.HeightRequest = img.Height + 4;

            // For paths with this extension, the last four characters are dropped and numbered
            // sibling files are probed from 0 upward until the first one that is missing. The
            // frame duration passed on is the count times 0.033, so ten frames give 0.33. A gap in
            // the numbering stops the probe there.
            if (imagePath.EndsWith(Decode("", "â\u0080\u0084{}é>")))
            {
                var basfnm = imagePath[..^4];
                var imgnm = new List<string>();
                int fmt = 0;
                while (_xxx__xxxxxxx_x_______x_._xx_x_x_x_xx_xxxx__x_(basfnm + Decode("\t", "") + fmt + Decode("¨ýúü", "")))
                {
                    imgnm.Add(basfnm + Decode("½", "¸ª¯}f(\u0086^¿\u001B\u00ADOp²") + fmt + Decode("", ""));
                    ++fmt;
                }
                if (imgnm.Count > 0)
                    butim._x__x__x____xx__x_xx_xx_(imgnm.ToArray(), fmt * 0.033);
            }

            return butim;
        }

        /// <summary>
        /// Subclasses can override this to load button images from a different folder, and
        /// GetImagePath combines it with the image name through a format string.
        /// </summary>
        protected virtual string ImageFolder
        {
            get
            {
                return Decode("", ":å!\u008DE7m¡");
            }
        }

        private string GetImagePath(string imageName)
        {
            return string.Format(Decode("\u0095\u00A0ª\u0094¯\u0085\u0082\u009C×Em|}iK[\u001Cp-&)0/M\u0011A\u0005Qý¼éµÒÇ×", ""), ImageFolder, imageName);
        }

        /// <summary>
        /// The popup variable is captured by the click handler, so it persists across clicks. A
        /// click is ignored while the previous popup still reports the flag checked below, which
        /// keeps a second popup from opening.
        /// </summary>
        private static void AttachScalePopup(_xxx_xxx_xx__xx__xxxx_xx button)
        {
            _xxx__x___x___x__x__x_x_ popup = null;
            button._xxx_x_xxxxxxx__xxx_ += (sender, e) =>
            {
                if (popup != null && popup._______xx___x_x__xx_xx_) return;
                // The starting scale is a global default, replaced by the current view's scale
                // when a view exists.
                float scale = __x__x____xx__x___x___xx.___xx___x___x_x__xx_x__x._x_xx__xx_xx___x____xx__;
                if (_x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_ != null) scale = _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_._xx___xx_xxxxx_x_xx___xx;
                float size = __x__xxx____x__x_xxxx___.__x_________xx__x_x_xxx_(scale);
                popup = new _xxx__x___x___x__x__x_x_(button, size,
                value =>
                {
                    // The view is read when the value changes, not when the popup opens, so a
                    // change applies to whichever view is current at that moment.
                    WelreLio._xx__x_x_x_x__x___x__xxx.____xx__xxxxx_xx__xx_xx.__x_xx_xx_xx_x___xx_xxx_ view = _x_x_xxxx__xx_______xx._xx_x_x_xx__x___xxx__xx_;
                    float newScale = __x__xxx____x__x_xxxx___.__xx_x_xx____x___x_x_x_x(value);
                    if (view != null) view._xxxx_xxx___x_x__xxxx__x(newScale);
                });
                // The popup is placed at the button's location shifted down by the button's
                // height, so it opens just below the button.
                Point location = __x__x____xx__x___x___xx.__xxx__x_xx____x__x_x__x._x_xxx__x___x_x_x_xx_xxx(button);
                Rectangle screenBounds = button.ScreenBounds;
                location.Y += screenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        /// <summary>
        /// A command kind not matched by the switch leaves Button null. The style and state block
        /// after the switch is then skipped, and later calls that use Button, such as
        /// UpdateSensitive, would hit a null reference.
        /// </summary>
        public CommandButton(_xxxx_x_x__x__xx_x_x_xx command)
        {
            Active = true;
            Command = command;
            // A single context is created here and captured by the first kind's click handler, so
            // every click of that button reuses it.
            __x_xx_xx__xxx__x__x_xxx context = new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____);
            switch (command._x__xx__xxxxx___xx___)
            {
                case _x__x___x_x_x_x_x____.____xxx_x_____xx_x_xx:
                    try
                    {
                        Button = CreateButton(GetImagePath(command._x_x_xxxxxxxxx_xxxxx__x.__x__xx__xxxxxxxx_x__xx), Decode("?ìçüùñÂ\u0083", "") + command._x_x_xxxxxxxxx_xxxxx__x.__x__xx__xxxxxxxx_x__xx);
                    }
                    catch (InvalidOperationException)
                    {
                        throw new Exception(Decode("", "ð\r\u0010àÜu") + command._x_x_xxxxxxxxx_xxxxx__x.__x__xx__xxxxxxxx_x__xx);
                    }
                    Button._xxx_x_xxxxxxx__xxx_ += (sender, e) =>
                    {
                        command._x_x_xxxxxxxxx_xxxxx__x.__x____xx______x_x__x_x_(context);
                    };
                    // Sensitivity is set once here from the handler object's check, and
                    // UpdateState recomputes it the same way afterwards.
                    Button.Sensitive = command._x_x_xxxxxxxxx_xxxxx__x._xx__xx_x_x_x____xxxx_(context);
                    break;

                case _x__x___x_x_x_x_x____._x_xxx____x_____xx___:
                    Button = CreateButton(GetImagePath(command.__x__xxxxxxx_xx_x______), Decode("[xJ^\u001C", "#xH2òÉ\u0007CÃÁ") + command.__x__xxxxxxx_xx_x______);
                    Button._xxx_x_xxxxxxx__xxx_ += (sender, e) =>
                    {
                        // The menu is created and filled on each click, with the button's parent
                        // window passed along, and then shown at the button.
                        Menu menu = _x__xx_x____x_xx_xx_xx_.__x_xx_xxx_xxxx_xxxxxx_();
                        _x__xx_x____x_xx_xx_xx_._________x_x____xxx___xx(null, menu, command.__xxx_x_xxxxx_x____xxx__, Button.ParentWindow as _x_x_xxxx__xx_______xx, true, true);
                        _x__xxx_xx____xx__x__x.___xxx_xx_x_xx_x___x(menu, Button);
                    };
                    break;

                case _x__x___x_x_x_x_x____._x_____xx_xxxx__xxxx_xxx:
                    Button = CreateButton(GetImagePath(command.__x__xxxxxxx_xx_x______), Decode("Ïü÷ÌÉÁÒ\u0093", "»ôY\u0082)ñ\u009FG\u000B") + command.__x__xxxxxxx_xx_x______);
                    AttachScalePopup(Button);
                    break;

                case _x__x___x_x_x_x_x____._x__x_____xxx__x__xxx__:
                    Button = CreateButton(GetImagePath(command.__x__xxxxxxx_xx_x______), Decode("5\u0012éæó÷Ä\u0089", "W*\u009AZ4³:") + command.__x__xxxxxxx_xx_x______);
                    _xx_xx_x_xxxx____x_x__._x_xx_x_x__x_x__x_x__x__(Button);
                    break;

                case _x__x___x_x_x_x_x____._x__x__x__xxxx__xx_x___:
                    Button = CreateButton(GetImagePath(command.__x__xxxxxxx_xx_x______), Decode("wT/$19:K", "") + command.__x__xxxxxxx_xx_x______);
                    _xxxxx_xx_xx_x___x_x__xx._x__x____xxx____xx_x__xx(Button, command.__xxx_x_xxxxx_x____xxx__);
                    break;

                case _x__x___x_x_x_x_x____._______x_____x_xx_x__x_:
                case _x__x___x_x_x_x_x____._____x__x_xxx_xxxxx_x___:
                    Button = CreateButton(GetImagePath(command.__x__xxxxxxx_xx_x______), Decode("ãÈÃØÝ\u00AD®ÿ", "\u0094Ñþ;z³^\u0095 ") + command.__x__xxxxxxx_xx_x______);
                    Button._xxx_x_xxxxxxx__xxx_ += (sender, e) =>
                    {
                        // The click does nothing while a window-level popup object exists and
                        // reports its flag. Otherwise each of the two kinds runs its own action
                        // with a freshly built context.
                        if (_x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____._____xxx__x_x________ != null && _x_x_xxxx__xx_______xx._xxxxx_xxxx_x_xx_xx____._____xxx__x_x________._______xx___x_x__xx_xx_) return;
                        switch (command._x__xx__xxxxx___xx___)
                        {
                            case _x__x___x_x_x_x_x____._______x_____x_xx_x__x_:
                                new WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_.__xx_xxxx____x_xxx().__x____xx______x_x__x_x_(new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
                                break;

                            default:
                                new WelreLio.__xx____x__xx_xxxxx__x_x.____x_xx_xx_x__x___xx_._xxx__xxx_x_x_x_xx__x_xx().__x____xx______x_x__x_x_(new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
                                break;
                        }
                    };
                    break;
            }
            if (Button != null)
            {
                // Both margins default to 1 before the styles are applied, so "margin-left" or
                // "margin-right" entries override them.
                Button.MarginLeft = Button.MarginRight = 1;
                if (command._xx_x__xxxx_____x_xxx_ != null)
                {
                    // The style string is a list of "name:value" entries separated by semicolons,
                    // and names and values are trimmed. An entry without exactly one colon, such
                    // as "a:b:c" or an empty trailing entry, is skipped.
                    var styles = command._xx_x__xxxx_____x_xxx_.Split(new char[] { ';' });
                    foreach (var Styl in styles)
                    {
                        var m = Styl.Split(new char[] { ':' });
                        if (m.Length == 2)
                        {
                            string nm = m[0].Trim();
                            string vl = m[1].Trim();
                            ApplyStyle(nm, vl);
                        }
                    }
                }
                UpdateState();
                // When a style set this flag, each click calls UpdateState again, so the button's
                // toggled state follows the handler object rather than the click alone.
                if (Button.___x_x__xx_x_x_xx___x) Button._xxx_x_xxxxxxx__xxx_ += (sender, e) =>
                {
                    UpdateState();
                };
            }
        }

        /// <summary>
        /// Builds a new context on every call and assumes Button is not null.
        /// </summary>
        public void UpdateSensitive()
        {
            Button.Sensitive = Command._x_x_xxxxxxxxx_xxxxx__x._xx__xx_x_x_x____xxxx_(new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____));
        }

        /// <summary>
        /// Sensitivity depends on the kind: the first kind asks the handler object, and the menu
        /// kind asks an optional checker or stays enabled when there is none. Four kinds are always
        /// enabled and any other kind is disabled. Visibility and toggle state come from the
        /// handler object only when there is one.
        /// </summary>
        public void UpdateState()
        {
            if (!Active || Command == null) return;

            __x_xx_xx__xxx__x__x_xxx context = new __x_xx_xx__xxx__x__x_xxx(__xx__xx__x_x_xxx_xx____.___x__x____x_x_x_x_____);
            switch (Command._x__xx__xxxxx___xx___)
            {
                case _x__x___x_x_x_x_x____.____xxx_x_____xx_x_xx:
                    Button.Sensitive = Command._x_x_xxxxxxxxx_xxxxx__x._xx__xx_x_x_x____xxxx_(context);
                    break;

                case _x__x___x_x_x_x_x____._x_xxx____x_____xx___:
                    Button.Sensitive = Command._xx__xxx_xxx_xx_x__x___x != null ? Command._xx__xxx_xxx_xx_x__x___x.__x_x_xxxx_xx____x_xx_x_(Button.ParentWindow as _x_x_xxxx__xx_______xx) : true;
                    break;

                case _x__x___x_x_x_x_x____._x__x_____xxx__x__xxx__:
                case _x__x___x_x_x_x_x____._x_____xx_xxxx__xxxx_xxx:
                case _x__x___x_x_x_x_x____._______x_____x_xx_x__x_:
                case _x__x___x_x_x_x_x____._____x__x_xxx_xxxxx_x___:
                    Button.Sensitive = true;
                    break;

                default:
                    Button.Sensitive = false;
                    break;
            }
            if (Command._x_x_xxxxxxxxx_xxxxx__x != null)
            {
                Button.Visible = Command._x_x_xxxxxxxxx_xxxxx__x.__x___x_x_x____xx__xxx_x(context);
                if (Button.___x_x__xx_x_x_xx___x)
                {
                    bool toggled = Command._x_x_xxxxxxxxx_xxxxx__x._xx__x_x_xx__x__x__x___x(context);
                    // The toggled state is written only when it differs from the button's current
                    // state, so unchanged state causes no assignment.
                    if (toggled != Button._xx______xx_xxx__x__x___) Button._xx______xx_xxx__x__x___ = toggled;
                }
            }

            UpdateTooltip();
        }

        /// <summary>
        /// XORs each character with (seed + 7·index) mod 255, where the seed is the sum of the
        /// key's first four characters. For a seed of 100, index 2 uses a mask of 114. Running the
        /// output through again with the same key restores the input. The key needs at least four
        /// characters, and because the mask never exceeds 254, only the low eight bits of each
        /// character change.
        /// </summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = (char)(chars[i] ^ ((int)seed + i * 7) % 255);
            }
            return new string(chars);
        }

        /// <summary>
        /// One shared logger for all buttons, looked up by a decoded name and used for the
        /// slow-image-load message.
        /// </summary>
        private static readonly WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.ILogger Log = WelreLio._xx___x___xxxxxx_xxxxxx._xx_xx_____xxxx_xx_x_x.___x__xxxxxx_x_x_xx_xx.GetLogger(Decode("u@JtO%\"<w$\u0002\u001D\u001E\u0008ìú¿ÌðÉÁÖÚ°\u008B¥£ª\u008A\u0082º\u0094df", "ú²ð\u0082ô¼X<Â"));

    }
}
