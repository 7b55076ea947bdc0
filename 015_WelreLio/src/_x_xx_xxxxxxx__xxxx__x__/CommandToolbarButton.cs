using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio.__x__xxx_x___xx_xx_x__._xxxxxx__xx_xx_xx_____._x_____xx___x__xx____;
using WelreLio.__xxx_x_xxxx_____x_xxx_._xxx_xx_______x___xx__;
using WelreLio._x_x_x_xx____xx__x_xx___.__xxx_x___xx_xxx_x_x_x_x;
using WelreLio._x_xx_xxxxxxx__xxxx__x__;
using WelreLio._x_xx_xxxxxxx__xxxx__x__._xxx_xxxx_xxxxx_x__x___;
using WelreLio.__x___xxx_x__xx______x_._x__x_xxx__x__xx;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{
    public class CommandToolbarButton
    {
        private string tooltipKey;
        private bool active;

        public _x_xx_x__xxx_x_xx_xx_ _x_x_x_xxxx__xxx____xx__ { get; private set; }

        public _x__xxxx_x____xx_____x ___xx_xxx_x__x__x_x____x { get; private set; }

        public bool ___x__x__x___xxx_xx_x_
        {
            get => active;
            set
            {
                if (value == active)
                    return;
                active = value;
                if (active)
                {
                    if (___xx_xxx_x__x__x_x____x != null)
                        ___xx_xxx_x__x__x_x____x.Visible = true;
                    ___x___xxxx_x_x___x();
                }
                else
                {
                    if (___xx_xxx_x__x__x_x____x != null)
                        ___xx_xxx_x__x__x_x____x.Visible = false;
                }
            }
        }

        private void ApplyStyle(string name, string value)
        {
            switch (name)
            {
                case "margin-left":
                    ___xx_xxx_x__x__x_x____x.MarginLeft = int.Parse(value);
                    break;
                case "margin-right":
                    ___xx_xxx_x__x__x_x____x.MarginRight = int.Parse(value);
                    break;
                case "button-style":
                    if (value == DecodeString("±£´½\u008D\u008D", "Ëõñ\u0012X8¾Û\u0002"))
                    {
                        ___xx_xxx_x__x__x_x____x._x__x__x__x_xxx_xxx__xx_ = true;
                    }
                    else if (value == DecodeString("MB@@", "\u0015\u00A0øq§\u000C"))
                        ___xx_xxx_x__x__x_x____x._____xx_x_xxxxxx_xxx__xx = true;
                    break;
            }
        }

        internal void _x_x___x____xx_x__x_x__()
        {
            if (___xx_xxx_x__x__x_x____x == null)
                return;
            var shortcutText = "";
            var shortcut = _x_x_x_xxxx__xxx____xx__.___x___x_xxx__x_xx_____x;
            if (!string.IsNullOrEmpty(shortcut))
                shortcutText = DecodeString("ú\u20F2È", "") + shortcut;
            ___xx_xxx_x__x__x_x____x.TooltipText = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____
                .GetText(tooltipKey, 0, false) + shortcutText;
        }

        private _x__xxxx_x____xx_____x CreateButton(string imagePath,
            string buttonTooltipKey)
        {
            tooltipKey = buttonTooltipKey;

            Image image = null;
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                image = _x_xx_xxx_xxx_____x__xxx._x_xxxx____x__x_x_x___xx(imagePath, true);
            }
            catch (InvalidOperationException)
            {
                throw new Exception(DecodeString("óÝª¦´¼ÿ\u0092\u0082Ô\u0097lku8vKLS^b/?%~", "sÊ÷\u007Fè}÷\u000FQ") +
                                    imagePath);
            }

            if (stopwatch.ElapsedMilliseconds > 20)
            {
                var message = DecodeString(")\u0003\u0012\u001Eèææøú\u0084Ù×Ê¯²¼¶¹Ã", "") +
                              imagePath
                              + DecodeString("", "") +
                              $"{stopwatch.ElapsedMilliseconds}" + DecodeString("s7\u0012F", "");
                log._xxxx_xx_x_x__x_x(_____x_x____xxx___xx__x._x__x__x____x_xx_xx__x__(message), 86);
            }

            var button = new _x__xxxx_x____xx_____x(image);
            button.WidthRequest = image.Width + 4;
            button.HeightRequest = image.Height + 4;
            if (imagePath.EndsWith(DecodeString("\u008E×ÀÒ", "5ï¥Õ\u001DÜai\u000B")))
            {
                var baseName = imagePath.Substring(0, imagePath.Length - 4);
                var frames = new List<string>();
                int frameIndex = 0;
                while (_x_xx_xxx_xxx_____x__xxx
                       .__xxxxxxx__xxx_xx___x_x_(baseName + DecodeString(">", "") + frameIndex +
                                                 DecodeString("\u0085Â×§", "oÅ\u0002tq½¾fæ")))
                {
                    frames.Add(baseName + DecodeString("¹", "") + frameIndex +
                             DecodeString("®÷àò", "ÒS+/ßáÏÂLÈ"));
                    ++frameIndex;
                }

                if (frames.Count > 0)
                    button.___xxxxxxxxx___x____x_x(frames.ToArray(), (double)frameIndex * 0.033);
            }

            return button;
        }

        protected virtual string _xxxx___x_xx____x____xx => DecodeString("", "");

        private string GetImagePath(string imageName)
        {
            return string.Format(DecodeString("", "hç\u008A°¤["), _xxxx___x_xx____x____xx,
                imageName);
        }

        private static void AttachSliderPopup(_x__xxxx_x____xx_____x button)
        {
            ____xx_x_x_x_xx popup = null;
            button._xx__xxxxxxxx_xx_x_xxx__ += (sender, e) =>
            {
                if (popup != null && popup._x__xxxxxx_x_x___xxx)
                    return;
                var zoom = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xx_xx____xxx_xxx__x_;
                if (_xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_ != null)
                    zoom = _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_._x_xxxx__xx__xx_x_xx_xx_;
                var sliderValue = _xx_x____xx_xx_x__x_xx_x._xx_____xxx____xx_xxxxx(zoom);
                popup = new ____xx_x_x_x_xx(button, sliderValue, delegate(double value)
                {
                    var raxRgb = _xxxx__x__x___xx_xxx____.___xx___x_x__xxx_xxx_xx_;
                    var _value2 = _xx_x____xx_xx_x__x_xx_x.__xx__xx____xx___x___xx(value);
                    if (raxRgb != null)
                        raxRgb.__x_xxxxxxx___xx___xxxx((float)_value2);
                    return;
                });
                var point = _x__x_x__x_xxxx________x
                    .__x___x_xxx__xx__xx_x_xx.__xxxx___x__xx_x_x_x_x_x(button);
                point.Y += button.ScreenBounds.Height;
                popup.Location = point;
                popup.Show();
            };
        }

        public CommandToolbarButton(_x_xx_x__xxx_x_xx_xx_ item)
        {
            {
                ___x__x__x___xxx_xx_x_ = true;
                _x_x_x_xxxx__xxx____xx__ = item;

                var context =
                    new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x);

                switch (item._xx_____x____x_xx__x__)
                {
                    case __xx____xx_____x__xx_.___x____x__xx_xx__x___x:
                        try
                        {
                            ___xx_xxx_x__x__x_x____x = CreateButton(
                                GetImagePath(item
                                    ._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x),
                                DecodeString("", "") + item
                                    ._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x);
                        }
                        catch (InvalidOperationException)
                        {
                            throw new Exception(
                                DecodeString("vVW))7z\u0015\u0007O\u0015\u000Fáêæü\u0080ÅÛÁÈ¬¤ñ¾°\u0094Í", "") +
                                item._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x);
                        }

                        ___xx_xxx_x__x__x_x____x._xx__xxxxxxxx_xx_x_xxx__ += (sender,
                                e) =>
                            item._xx__xxxxx_x_xxxxxx_xx._____x_x__xxx___x___x(
                                context);
                        ___xx_xxx_x__x__x_x____x.Sensitive = item._xx__xxxxx_x_xxxxxx_xx.__xxxx_xxx__x__xxx____x_(context);
                        break;
                    case __xx____xx_____x__xx_.___x____x__xxx_xx__x_x_:
                        ___xx_xxx_x__x__x_x____x = CreateButton(GetImagePath(item._x_x__x_x_x_x____x_x___), DecodeString("ÃðòÖ\u0084", "èc³\u008E¿ãï^") + item._x_x__x_x_x_x____x_x___);
                        ___xx_xxx_x__x__x_x____x._xx__xxxxxxxx_xx_x_xxx__ += (sender,
                            e) =>
                        {
                            var menu = __x___xxxxxxxxx___xxx_xx._x_xxx__x_x__xxx___xx___();
                            __x___xxxxxxxxx___xxx_xx.___x_x_____xxxxx_xxxxx__(null, menu,
                                item.__xxxx_xx_xx___xx_xxx___,
                                ___xx_xxx_x__x__x_x____x.ParentWindow as _xxxx__x__x___xx_xxx____, true, true);
                            ________xxxxx_x__xx__xx.___x____xxx__x_x_xx_xxxx(menu, ___xx_xxx_x__x__x_x____x);
                        };
                        break;
                    case __xx____xx_____x__xx_._____xx__x__xxx_x___x_xx:
                        ___xx_xxx_x__x__x_x____x = CreateButton(GetImagePath(item._x_x__x_x_x_x____x_x___), DecodeString("qV-*/;8M", "²RDèõ¢\u007FQî²") + item._x_x__x_x_x_x____x_x___);
                        AttachSliderPopup(___xx_xxx_x__x__x_x____x);
                        break;
                    case __xx____xx_____x__xx_.___x_xxx_xx_x_xxxxxxx__:
                        ___xx_xxx_x__x__x_x____x = CreateButton(GetImagePath(item._x_x__x_x_x_x____x_x___), DecodeString("ûÐ«\u00A0µµ\u0086Ç", "u<:ÌT") + item._x_x__x_x_x_x____x_x___);
                        __xx_xxx_____xx___xxxxxx._____xx__x______xxx__x_x(___xx_xxx_x__x__x_x____x);
                        break;
                    case __xx____xx_____x__xx_._x__x_x__x_xxxxxx_xxxx_:
                        ___xx_xxx_x__x__x_x____x = CreateButton(GetImagePath(item._x_x__x_x_x_x____x_x___), DecodeString("", "ô\u0013áñ") + item._x_x__x_x_x_x____x_x___);
                        _xxxx_x_xxxx____x_xx_x_x.____xxxxxx_______xxx____(___xx_xxx_x__x__x_x____x,
                            item.__xxxx_xx_xx___xx_xxx___);
                        break;
                    case __xx____xx_____x__xx_._xxxxxxxxxxx__x___x__x_:
                    case __xx____xx_____x__xx_.___x__xx___x__xx_x_xxx_x:
                        ___xx_xxx_x__x__x_x____x = CreateButton(GetImagePath(item._x_x__x_x_x_x____x_x___), DecodeString("ZOJCTR'd", "~~ËPÅàÖ&xU+Æ") + item._x_x__x_x_x_x____x_x___);
                        ___xx_xxx_x__x__x_x____x._xx__xxxxxxxx_xx_x_xxx__ += (sender,
                            e) =>
                        {
                            if (_xxxx__x__x___xx_xxx____.___x________x____xxx__x_.__xxx_x_x_xx__xx_xx_xx != null &&
                                _xxxx__x__x___xx_xxx____.___x________x____xxx__x_.__xxx_x_x_xx__xx_xx_xx
                                    ._x__xxxxxx_x_x___xxx)
                                return;
                            if (item._xx_____x____x_xx__x__ ==
                                __xx____xx_____x__xx_._xxxxxxxxxxx__x___x__x_)
                                new _x__xx___x___x_xx_()
                                    ._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
                            else
                                new _xx_x__x_xx_x_____x___()
                                    ._____x_x__xxx___x___x(new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x));
                        };
                        break;
                }
            }
            if (___xx_xxx_x__x__x_x____x != null)
            {
                ___xx_xxx_x__x__x_x____x.MarginLeft = ___xx_xxx_x__x__x_x____x.MarginRight = 1;
                if (item._xx__xxxxx____x_______xx != null)
                {
                    var styles = item
                        ._xx__xxxxx____x_______xx.Split(';');
                    foreach (var style in styles)
                    {
                        var parts = style.Split(':');
                        if (parts.Length == 2)
                        {
                            var styleName = parts[0].Trim();
                            var styleValue = parts[1].Trim();
                            ApplyStyle(styleName, styleValue);
                        }
                    }
                }

                ___x___xxxx_x_x___x();
                if (___xx_xxx_x__x__x_x____x._x__x__x__x_xxx_xxx__xx_)
                {
                    ___xx_xxx_x__x__x_x____x._xx__xxxxxxxx_xx_x_xxx__ += (sender,
                        e) => { ___x___xxxx_x_x___x(); };
                }
            }
        }

        private static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] +
                             key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var index = 0; index < chars.Length; ++index)
                chars[index] = (char)(chars[index] ^ (seed + index * 7) % 255);
            return new string(chars);
        }

        public void __x__xx_xx__xxx_____xx__()
        {
            ___xx_xxx_x__x__x_x____x.Sensitive
                = _x_x_x_xxxx__xxx____xx__._xx__xxxxx_x_xxxxxx_xx
                    .__xxxx_xxx__x__xxx____x_(
                        new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x
                            ._x_x__x___x_x_____xx__x));
        }

        public void ___x___xxxx_x_x___x()
        {
            if (!___x__x__x___xxx_xx_x_ || _x_x_x_xxxx__xxx____xx__ == null)
                return;
            var context =
                new _xx_____x_xx_xxx____x_xx(_x___x_x__xxx______x___x._x_x__x___x_x_____xx__x);
            switch (_x_x_x_xxxx__xxx____xx__._xx_____x____x_xx__x__)
            {
                case __xx____xx_____x__xx_.___x____x__xx_xx__x___x:
                    ___xx_xxx_x__x__x_x____x.Sensitive
                        = _x_x_x_xxxx__xxx____xx__._xx__xxxxx_x_xxxxxx_xx
                            .__xxxx_xxx__x__xxx____x_(context);
                    break;
                case __xx____xx_____x__xx_.___x____x__xxx_xx__x_x_:
                    ___xx_xxx_x__x__x_x____x.Sensitive
                        = _x_x_x_xxxx__xxx____xx__.__xxx___x_x__xx_x_xx__ != null
                            ? _x_x_x_xxxx__xxx____xx__.__xxx___x_x__xx_x_xx__
                                ._x____________x_xxx_____(___xx_xxx_x__x__x_x____x.ParentWindow as
                                    _xxxx__x__x___xx_xxx____)
                            : true;
                    break;
                case __xx____xx_____x__xx_.___x_xxx_xx_x_xxxxxxx__:
                case __xx____xx_____x__xx_._____xx__x__xxx_x___x_xx:
                case __xx____xx_____x__xx_._xxxxxxxxxxx__x___x__x_:
                case __xx____xx_____x__xx_.___x__xx___x__xx_x_xxx_x:
                    ___xx_xxx_x__x__x_x____x.Sensitive = true;
                    break;
                default:
                    ___xx_xxx_x__x__x_x____x.Sensitive = false;
                    break;
            }

            if (_x_x_x_xxxx__xxx____xx__._xx__xxxxx_x_xxxxxx_xx != null)
            {
                ___xx_xxx_x__x__x_x____x.Visible = _x_x_x_xxxx__xxx____xx__._xx__xxxxx_x_xxxxxx_xx
                    ._x_xx___xx_xxxx_x_xx(context);
                if (___xx_xxx_x__x__x_x____x._x__x__x__x_xxx_xxx__xx_)
                {
                    var isChecked = _x_x_x_xxxx__xxx____xx__._xx__xxxxx_x_xxxxxx_xx
                        .___x____x__x__x_xx___x_x(context);
                    if (isChecked != ___xx_xxx_x__x__x_x____x.___xxx_xx__xxx__xxxx_xx_)
                        ___xx_xxx_x__x__x_x____x.___xxx_xx__xxx__xxxx_xx_ = isChecked;
                }
            }

            _x_x___x____xx_x__x_x__();
        }

        private static readonly ILogger log = ____x_xxx__xx_x___xxx_x.GetLogger(
            DecodeString("\u00025\u0001)\0\u0018éé\u00A0ÑùÐÁÅ×Ïè\u0099»´\u008E\u008B\u0091\u0085¼sy`tL`^QQ", "KÓVà³é¥"));
    }
}
