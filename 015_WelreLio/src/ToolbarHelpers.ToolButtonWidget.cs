/*
 * Builds one toolbar button for a toolbar item and keeps it in step with that item. The
 * constructor picks a branch by the item's kind, creates the button through CreateButton from an
 * icon path and a tooltip key, and wires a click handler for that kind. It then applies margins
 * and semicolon-separated style pairs from the item. UpdateState recomputes sensitivity,
 * visibility, a flagged button's value and the tooltip; the IsShown setter calls it on becoming
 * shown, and it does nothing while hidden. Literal texts are produced at runtime by DecodeString.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using WelreLio.Client;
using WelreLio.Core.DataExchange.Converters;
using Xwt;
using Xwt.Drawing;

namespace WelreLio
{
    using Sys;
    namespace _xx__xxx_x__x__xxx_xx_xx
    {
        public class ToolButtonWidget
        {
            /// <summary>
            /// Set by CreateButton and reused by UpdateTooltip as the lookup key, so every later
            /// tooltip refresh uses the key chosen at creation.
            /// </summary>
            string _tooltipKey;

            /// <summary>
            /// Starts false, so the constructor's IsShown = true passes the equality check and runs
            /// the shown branch. At that point Button is still null and Item is unset, so only
            /// UpdateState runs, and it returns at its Item guard.
            /// </summary>
            bool _isShown;

            public _x___xx__x___x_x_xxxxx__ Item { get; private set; }
            public _x___xxx____xxxx__x_x__x Button { get; private set; }
            public bool IsShown
            {
                get => _isShown;
                set
                {
                    // Repeated assignments of the same value do not re-run UpdateState or touch
                    // the button.
                    if (value == _isShown) return;
                    _isShown = value;
                    if (_isShown)
                    {
                        if (Button != null) Button.Visible = true;
                        // UpdateState skips all work while hidden, so state may be stale on
                        // becoming shown and must be refreshed here.
                        UpdateState();
                    }
                    else
                    {
                        if (Button != null) Button.Visible = false;
                    }
                }
            }
            /// <summary>
            /// Unknown keys are ignored. Margin values go through int.Parse, so non-integer text
            /// throws FormatException, and that escapes from the constructor.
            /// </summary>
            private void ApplyStyle(string key, string value)
            {
                switch (key)
                {
                    case "margin-left":
                        Button.MarginLeft = int.Parse(value);
                        break;
                    case "margin-right":
                        Button.MarginRight = int.Parse(value);
                        break;
                    case "button-style":
                        // The value is compared with two decoded literals; a match sets one of two
                        // button flags, and any other value leaves both unchanged. The first flag
                        // is read again in the constructor and in UpdateState.
                        if (value == DecodeString("CQ\"+??", "a¢ÜV¤Qk"))
                            Button._x__x_xx_xxxxx___xx____x = true;
                        else if (value == DecodeString("}rpP", "`\u0010éµ\u0090!Q)[Cæm"))
                            Button._x_xx___x_x_____xx_x_x__ = true;
                        break;
                }
            }
            // String deobfuscation utility
            private static string DecodeString(string encoded, string salt)
            {
                // Adds the first four salt characters into one char, so characters after the
                // fourth never affect the result. For example, four characters of value 10 give
                // key 40, and the character at index 2 is XORed with (40 + 14) % 255 = 54.
                char key = (char)(salt[0] + salt[1] + salt[2] + salt[3]);
                char[] chars = encoded.ToCharArray();
                for (int i = 0; i < chars.Length; i++)
                {
                    // The mask is reduced modulo 255 and lies in 0..254, so only the low eight
                    // bits of each character change. XOR is its own inverse, so applying the same
                    // salt twice restores the input.
                    chars[i] = (char)(chars[i] ^ ((key + i * 7) % 255));
                }
                return new string(chars);
            }
            /// <summary>
            /// Builds the tooltip from the localized text for _tooltipKey, looked up with argument
            /// 0. When the item's description is non-empty, a decoded separator and the description
            /// are appended.
            /// </summary>
            internal void UpdateTooltip()
            {
                if (Button == null) return;
                var t = "";
                var desc = Item.____x__xx___x__x_______;
                if (!string.IsNullOrEmpty(desc))
                    t = DecodeString("\u001F⁕m", "¨Eeë\u008CÁÈÈòº¶\u001Ek[\u0004ªQ]") + desc;
                Button.TooltipText = ____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(_tooltipKey, 0) + t;
            }
            /// <summary>
            /// Records the tooltip key, loads the icon while timing the load, and sizes the button
            /// to the image. A loader InvalidOperationException is rethrown as a plain Exception
            /// with the path appended.
            /// </summary>
            _x___xxx____xxxx__x_x__x CreateButton(string imagePath, string tooltipKey)
            {
                _tooltipKey = tooltipKey;
                Image img = null;
                var sw = new Stopwatch();
                sw.Start();
                try
                {
                    img = _x_x_x___x__x_xx__xx__x._x_x____x_xx__xxx_x_x_x(imagePath, true);
                }
                catch (InvalidOperationException)
                {
                    throw new Exception(DecodeString("þÞ¯¡±¿Â\u009D\u009F×\u0092ilp;KDQP[e*<(A", "¡!E°\n!") + imagePath);
                }
                // Loads slower than 20 ms produce a logged message with the path and the elapsed
                // milliseconds, passed with the value 96; faster loads are not logged.
                if (sw.ElapsedMilliseconds > 20)
                {
                    var s = DecodeString("UOFJ\\R*$6x-\u0003\u001E\u001B\u000Eðêõ·", "") + imagePath + DecodeString("\nXK\u001F2,?2\u000C\u000EP\u0016^éãýý\u0081ÜÆÛØêë", "ðX¦:äAªf") + $"{sw.ElapsedMilliseconds}" + DecodeString(">H_\u001D", "");
                    Log.___xxxxx_xxxxxxxx___x_x_(WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.___xx__xx_x_x_xx__xxx_x_.___xx_xx__xxxxx_x____x__(s), 96);
                }

                var button = new _x___xxx____xxxx__x_x__x(img);
                // Adds a 4-pixel margin to each dimension, e.g. a 16x16 icon requests 20x20.
                button.WidthRequest = img.Width + 4; button.HeightRequest = img.Height + 4;

                // Animation
                if (imagePath.EndsWith(DecodeString("ù®\u008B\u008B", "")))
                {
                    // Removes the last four characters, the length of the suffix just matched, to
                    // get a base. Frame names are base, separator, index and extension, probed
                    // from 0 upward until the existence check fails. Numbering must therefore be
                    // contiguous: with frames 0, 1 and 3, only 0 and 1 are used.
                    var f = imagePath.Substring(0, imagePath.Length - 4);
                    var l = new List<string>();
                    int j;
                    for (j = 0; _x_x_x___x__x_xx__xx__x.___x__x___xx_xx_xxxx_xxx(f + DecodeString("¬", "X\u0082é¼ï!í") + j.ToString() + DecodeString("\u0096Ï¨ª", "ÉÙºZ")); j++)
                        l.Add(f + DecodeString("}", "¼QÂ\u007F\rÃ") + j.ToString() + DecodeString("Ü\u0089oo", "\u008AñÎ§ªlËV¬\u0098"));
                    // The frames are passed with j * 0.033; three frames leave j at 3, giving
                    // 0.099. Without any frame the button keeps its static image.
                    if (l.Count > 0)
                        button._xx__xxx__x__xxxx_x_xxx_(l.ToArray(), j * 0.033);
                }

                return button;
            }
            /// <summary>
            /// Virtual, so a subclass can change the folder that GetIconPath puts into the decoded
            /// format string together with the icon name.
            /// </summary>
            protected virtual string IconFolder => DecodeString("uG@Z_%9", "Ùþ\u00144^90 hmëB\u0017È");
            private string GetIconPath(string iconName)
                => string.Format(DecodeString("KNHvI# >y\u001A\0\u001F\u0018\u000Eîø¡ßðÅÌ×Êî¼þ¨ò\u0098Û\u008CÖpii", ""), IconFolder, iconName);
            /// <summary>
            /// The dropdown variable is captured by the click closure, so one reference per button
            /// survives across clicks. Each click that is not blocked by the guard replaces it with
            /// a new dropdown.
            /// </summary>
            private static void AttachValueDropdown(_x___xxx____xxxx__x_x__x button)
            {
                ___x_xx___xx__xx_xx__x_x dropdown = null;

                button._xx__xxxx_xxx_x_xxxx__x += (sender, e) =>
                {
                    // A click is ignored while the previous dropdown reports its flag as set.
                    if (dropdown != null && dropdown._x_________x__x__xx__xx_) return;
                    float scale;
                    // Uses the current document's value when a document exists, otherwise a
                    // fallback value from elsewhere.
                    scale = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__?._xxxxx__x__x____xxxxxxx_ ?? __x____x__x_xx_xxxx_xxx.____xx____xx_x__xxx_x._xxxx_xx_x_x_x__xxx__xxx;

                    var initialValue = __x____xxx_xx____xxx_x__._x___xxxxxxx__xxx_x_____(scale);
                    dropdown = new ___x_xx___xx__xx_xx__x_x(button, initialValue, value =>
                    {
                        // The document is read when a value is chosen, not when the dropdown
                        // opened. With no document, the null-conditional call makes the choice do
                        // nothing.
                        var document = _x__x__x___x_x__xxxx_x.__xx_x__xxxxx_x_x__x_x__;
                        var scaled = __x____xxx_xx____xxx_x__.__xxxxxx____x_xx__x__x_x(value);
                        document?.____xxx__xx_x____x___x__(scaled);
                    });
                    var p = __x____x__x_xx_xxxx_xxx._xxxx_x__x____xx_xx_x_x_.___xx____x__xx____x__(button);
                    // Moves the popup's screen point down by the button's height so the popup
                    // opens under the button.
                    p.Y += button.ScreenBounds.Height;
                    dropdown.Location = p;
                    dropdown.Show();
                };
            }

            /// <summary>
            /// Fills Item only after IsShown = true, so the real first state pass is the
            /// UpdateState call near the end.
            /// </summary>
            public ToolButtonWidget(_x___xx__x___x_x_xxxxx__ item)
            {
                IsShown = true;
                Item = item;

                // This filter is created once and captured by the Command click handler.
                // UpdateState and UpdateSensitivity build fresh filters on each call.
                var c = new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx);
                // The Command kind takes its icon and tooltip name from the item's command; every
                // other branch uses a different item property.
                if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.Command)
                {
                    try
                    {
                        Button = CreateButton(
                            GetIconPath(item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x),
                            DecodeString("Ò÷òËÌÚßì", ",6aÍÀÁ\u0003DÝ\u00A0\u000C\u001Fâù") +
                            item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x);
                    }
                    catch (InvalidOperationException)
                    {
                        // CreateButton already rethrows loader failures as a plain Exception. This
                        // catch therefore only sees an InvalidOperationException raised elsewhere
                        // inside the call or while building its arguments.
                        throw new Exception(DecodeString("\u0096¶·\u0089\u0089\u0097Úvf0tl@MG_a*:\")\u000B\u0005R\u001Fïõ®", "") + item._xxx___x___x_xx______xx_._xxx_x_x_xxxxxx____x_x);
                    }

                    // Each click executes the command with the filter captured above.
                    Button._xx__xxxx_xxx_x_xxxx__x += (sender, e) =>
                    {
                        item._xxx___x___x_xx______xx_.____xx____xxx_x_xx__x_(c);
                    };

                    // This is the initial sensitivity. The active app will later override this.
                    Button.Sensitive = item._xxx___x___x_xx______xx_.______xxxxxx_xx__x_xx__(c);
                }
                else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._x__xxx_x_____x_xxxxxx_)
                {
                    // Each click builds a new menu, fills it from the item's data with the
                    // button's parent window, and shows it at the button.
                    Button = CreateButton(GetIconPath(item._x__x_x__xx__xx_xx_x_xx), DecodeString("UzHX\u001A", "") + item._x__x_x__xx__xx_xx_x_xx);
                    Button._xx__xxxx_xxx_x_xxxx__x += (sender, e) =>
                    {
                        var menu = _xx_xxxx_x_xxxxxxx___x.__x_x_xxx_x_x__x______x_();
                        _xx_xxxx_x_xxxxxxx___x._xxx__x____x__xxxxxx(null, menu, item.__xx_xxx___xxx__xx_xxxx, Button.ParentWindow as _x__x__x___x_x__xxxx_x, true, true);
                        ____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, Button);
                    };
                }
                else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._xx_xx_x_xxxxx_x_____xx)
                {
                    // Opens the value dropdown built by AttachValueDropdown.
                    Button = CreateButton(GetIconPath(item._x__x_x__xx__xx_xx_x_xx), DecodeString("\u0002'\";<\n\u000F\\", "") + item._x__x_x__xx__xx_xx_x_xx);
                    AttachValueDropdown(Button);
                }
                else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._____x_x_xx___xx_x___)
                {
                    // Button setup for this kind is handed to a helper.
                    Button = CreateButton(GetIconPath(item._x__x_x__xx__xx_xx_x_xx), DecodeString("ò×Ò«¬º¿Ì", "#«O\u0093c") + item._x__x_x__xx__xx_xx_x_xx);
                    ___x_x__xx_x___x_x__xxx_.__xxxx_xx_xxx_x_xx____(Button);
                }
                else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.___xxxx_xxx__x_x_)
                {
                    // The helper also receives the item's data, the same data the menu kind uses.
                    Button = CreateButton(GetIconPath(item._x__x_x__xx__xx_xx_x_xx), DecodeString("ø\u00AD¤½¶°\u0081Â", "\u00AD«\u001AHïpÞ") + item._x__x_x__xx__xx_xx_x_xx);
                    _x_x__x_xx___xxx___xxx__.__x___xx_x_xx__x_x__xx__(Button, item.__xx_xxx___xxx__xx_xxxx);
                }
                else if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.___xxxxx__xx___xxx_xxxxx ||
                         item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx._x__xxx___xxxx__x_xxxx__)
                {
                    // Both kinds share one handler. It returns while the shared object's flag is
                    // set, otherwise runs one of two actions by kind with a fresh filter.
                    Button = CreateButton(GetIconPath(item._x__x_x__xx__xx_xx_x_xx), DecodeString("²\u0097mjo{x\r", "\u0008V'lf³¾ï") + item._x__x_x__xx__xx_xx_x_xx);
                    Button._xx__xxxx_xxx_x_xxxx__x += (sender, e) =>
                    {
                        if (_x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._xx____xxxxx_x_x_xxx_x_ != null &&
                            _x__x__x___x_x__xxxx_x._x_xx_xxxxxxxxxxxx_x__xx._xx____xxxxx_x_x_xxx_x_._x_________x__x__xx__xx_) return;

                        if (item._xxx_xx_____x__xxx_xxx == _x_x_xxx___x_x_xxx_xxxx.___xxxxx__xx___xxx_xxxxx)
                        {
                            new _x_x_____x__________x_x_.__x_xx__xxxx_x__x__x__().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
                        }
                        else new _x_x_____x__________x_x_._____xxxx_x_x__xx_x_x_().____xx____xxx_x_xx__x_(new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));
                    };
                }

                // A kind that matches no branch leaves Button null, and this block is skipped.
                if (Button != null)
                {
                    // Default margins are set before the style pairs so that margin entries
                    // override them.
                    Button.MarginLeft = Button.MarginRight = 1;
                    if (item._xx_xx_xxx_x___xx_xxx_x != null)
                    {
                        // For example, "margin-left: 4; margin-right: 2" yields two trimmed pairs.
                        // Segments without exactly one colon, such as "a:b:c" or an empty trailing
                        // segment, are skipped.
                        foreach (var style in item._xx_xx_xxx_x___xx_xxx_x.Split(';'))
                        {
                            var keyValue = style.Split(':');
                            if (keyValue.Length != 2) continue;
                            var key = keyValue[0].Trim();
                            var value = keyValue[1].Trim();
                            ApplyStyle(key, value);
                        }
                    }
                    // First full state pass, now that Item and Button are both set.
                    UpdateState();
                    // Buttons with the first style flag refresh their state after each click.
                    if (Button._x__x_xx_xxxxx___xx____x)
                    {
                        Button._xx__xxxx_xxx_x_xxxx__x += (sender, e) => { UpdateState(); };
                    }
                }
            }

            /// <summary>
            /// Recomputes only sensitivity, from the command's check with a fresh filter.
            /// </summary>
            public void UpdateSensitivity()
                => Button.Sensitive = Item._xxx___x___x_xx______xx_.______xxxxxx_xx__x_xx__(
                    new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx));

            /// <summary>
            /// Sensitivity follows the kind: Command asks the command, the menu kind asks an
            /// optional provider, four kinds are always sensitive, and any other kind is
            /// insensitive.
            /// </summary>
            public void UpdateState()
            {
                if (!IsShown || Item == null) return;

                var filter = new ___xxxxx____x_____xxx__x(___xx_xxxxxx_xx_xxx_x.____xx____xx_xxxxxxx_xxx);

                switch (Item._xxx_xx_____x__xxx_xxx)
                {
                    case _x_x_xxx___x_x_xxx_xxxx.Command:
                        Button.Sensitive = Item._xxx___x___x_xx______xx_.______xxxxxx_xx__x_xx__(filter);
                        break;
                    case _x_x_xxx___x_x_xxx_xxxx._x__xxx_x_____x_xxxxxx_:
                        // With no provider, the button stays sensitive.
                        Button.Sensitive = Item._x_xxxxx__x___xxxx_x___?._xxxx_xx___x___xxxx___x_(Button.ParentWindow as _x__x__x___x_x__xxxx_x) ?? true;
                        break;
                    case _x_x_xxx___x_x_xxx_xxxx._____x_x_xx___xx_x___:
                    case _x_x_xxx___x_x_xxx_xxxx._xx_xx_x_xxxxx_x_____xx:
                    case _x_x_xxx___x_x_xxx_xxxx.___xxxxx__xx___xxx_xxxxx:
                    case _x_x_xxx___x_x_xxx_xxxx._x__xxx___xxxx__x_xxxx__:
                        Button.Sensitive = true;
                        break;
                    default:
                        Button.Sensitive = false;
                        break;
                }

                // When a command exists, its check decides visibility, which overrides the Visible
                // = true set by the IsShown setter.
                if (Item._xxx___x___x_xx______xx_ != null)
                {
                    Button.Visible = Item._xxx___x___x_xx______xx_._x_xx__xxxx___xxxx_xxxxx(filter);
                    if (Button._x__x_xx_xxxxx___xx____x)
                    {
                        var v = Item._xxx___x___x_xx______xx_.______________xx_x_x_xx_(filter);
                        // Assigns only when the value differs, so unchanged state does not re-set
                        // the property.
                        if (v != Button.___x______xxxx_xx_xxx_)
                            Button.___x______xxxx_xx_xxx_ = v;
                    }
                }
                UpdateTooltip();
            }

            /// <summary>
            /// Static logger shared by all instances; CreateButton uses it for the slow icon-load
            /// message.
            /// </summary>
            static readonly WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.ILogger Log = WelreLio.__xxxx_x__xx_x_xx_x_x___.__xxx_xxxxx__x__x___xx__.__xx_xxxx_xxxxxx_x_x_x_.GetLogger(DecodeString("", "mãñë8(N<"));
        }
    }
}
