using System;
using System.Diagnostics;
using System.Collections.Generic;
using Xwt;
using Xwt.Drawing;


namespace WelreLio._xxx__xx_x_xx__xx___x_x
{
    public class CommandToolbarButton
    {
        public __x_x___xxxxx__x__xx_x _xx_x_x_xxx__xxxx_xx__ { get; private set; }
        string tooltipKey;

        public _xx_xxxx__xx_x____x__xx _x__x__xx_x____x_xxxx_x { get; private set; }
        bool isActive;
        public bool _xxxx__x_xxxxx_xx___ {
            get => isActive;
            set {
                if (value == isActive)
                    return;
                isActive = value;
                if (isActive)
                {
                    if (_x__x__xx_x____x_xxxx_x != null)
                        _x__x__xx_x____x_xxxx_x.Visible = true;
                    _xxx____x_xx_________xxx();
                }
                else
                {
                    if (_x__x__xx_x____x_xxxx_x != null)
                        _x__x__xx_x____x_xxxx_x.Visible = false;
                }
            }
        }

        static string DecodeString(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (seed + i * 7) % 255);
            }
            return new string(chars);
        }

        void ApplyStyleProperty(string name, string value)
        {
            switch (name)
            {
                case "margin-left":
                    _x__x__xx_x____x_xxxx_x.MarginLeft = int.Parse(value);
                    break;
                case "margin-right":
                    _x__x__xx_x____x_xxxx_x.MarginRight = int.Parse(value);
                    break;
                case "button-style":
                    if (value == DecodeString("Î®¯¨º¸", "5\\\u0088\u00A0HW\u007FÎß)±"))
                        _x__x__xx_x____x_xxxx_x.___xx____xxx_xxx_x_xxx = true;
                    else if (value == DecodeString("©®¼¬", ""))
                        _x__x__xx_x____x_xxxx_x.__xxx__xxxxx_x___xxxx___ = true;
                    break;
            }
        }

        internal void ____x__xx_x_x_xxx_x__()
        {
            if (_x__x__xx_x____x_xxxx_x == null)
                return;
            var suffix = "";
            var shortcut = _xx_x_x_xxx__xxxx_xx__._x_xx___xxxx_x_x___x__x;
            if (!string.IsNullOrEmpty(shortcut))
                suffix = DecodeString("1\u200B?", "\u0002ÎcÜdÂ>¤\u0018") + shortcut;
            _x__x__xx_x____x_xxxx_x.TooltipText = WelreLio.___xx_xxx_________xx_x__.Localization.GetText(tooltipKey, 0, false) + suffix;
        }

        _xx_xxxx__xx_x____x__xx CreateButton(string imagePath, string tooltip)
        {
            tooltipKey = tooltip;
            Image image = null;
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            try
            {
                image = ____xxxxx_xxx__xx___x_x_._xxx__x_x__x___x__xxxx_x(imagePath, true);
            }
            catch (InvalidOperationException)
            {
                throw new Exception(DecodeString("\u0003-:6\u0004\u000CO\u0002\u0012¤çýøÄ\u0087ÇØÝ¤¯ñ¾°\u0094Í", "#.R¡»¦") + imagePath);
            }
            if (stopwatch.ElapsedMilliseconds > 20)
            {
                string message = DecodeString("º\u0092dhztHFH\u0016O!8=,\u0012\u0004\u000BU", "«\u008CýÀWÓ\u008A@") + imagePath + DecodeString("", "") + string.Format("{0}", stopwatch.ElapsedMilliseconds) + DecodeString("\u001B/:~", "");
                Log.__x_xxxx__xxx___x__x____(WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.__x_xxxx_xxxx_xx___xx___.______x__x___x_x_x_x_x(message));
            }
            var button = new _xx_xxxx__xx_x____x__xx(image);
            button.WidthRequest = image.Width + 4d;
            button.HeightRequest = image.Height + 4d;
            if (imagePath.EndsWith(DecodeString("¿èñÁ", "\u0082ô#öÄ¬¬7")))
            {
                string baseName = imagePath.Substring(0, imagePath.Length - 4);
                var frames = new List<string>();
                int frameCount = 0;
                while (____xxxxx_xxx__xx___x_x_.___xx_x______xxxx_x_x_x(baseName + DecodeString("\u000B", "\u0016¬\u0090Ò") + frameCount.ToString() + DecodeString("À\u0085\u0092c", "\u0080\u0018át")))
                {
                    frames.Add(baseName + DecodeString("\u001F", "Æ_EÆ") + frameCount.ToString() + DecodeString("\u0092³¤¶", "I}ê\u000Bº\u000F1\u009EÏ×þ"));
                    frameCount++;
                }
                if (frames.Count > 0)
                    button._x_xx__x____x__x___xxx_(frames.ToArray(), frameCount * 0.033);
            }
            return button;
        }

        protected virtual string _xx__xx__xx_xxxxxx__xxxx => DecodeString("Thay~BX", "ÏËÉÇ×ÙÀÐ\rÓßÓÊÓÊÐ");

        string GetImagePath(string name) => string.Format(DecodeString("", ""), _xx__xx__xx_xxxxxx__xxxx, name);

        static void AttachValuePopup(_xx_xxxx__xx_x____x__xx button)
        {
            ____x__x____x_x__x_x___x popup = null;
            button._xx__xx__xx_xx_x___xx___ += (sender, e) =>
            {
                if (popup != null && popup.__x___xx__x_xxxx)
                    return;
                var currentValue = ___xx__xx__xx___xxx_x_x._x_x_xx_x_x_xx_xx_xx_x_._xxxx_x__x_xx_xxx__x___;
                if (__x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_ != null)
                    currentValue = __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_.__x_xx__xx_xx_xx______;
                var sliderPosition = __x____xxx_x__xxxxxx____._x__xxxxxx_x_xx_xxxx_x_(currentValue);
                popup = new ____x__x____x_x__x_x___x(button, sliderPosition, delegate (double value)
                {
                    var view = __x_xx__xx__xxxx_x_x__xx._x__x_x_x____xx_xxxx__x_;
                    var newValue = __x____xxx_x__xxxxxx____.__x___x__xx___x___xxxxxx(value);
                    if (view != null)
                        view.________x__x___x_x__x_x_(newValue);
                });
                Point location = ___xx__xx__xx___xxx_x_x._x___xxxxx___xx_x_xx_xxx.__x_____x_____x_xxxx__(button);
                location.Y += button.ScreenBounds.Height;
                popup.Location = location;
                popup.Show();
            };
        }

        public CommandToolbarButton(__x_x___xxxxx__x__xx_x definition)
        {
            _xxxx__x_xxxxx_xx___ = true;
            _xx_x_x_xxx__xxxx_xx__ = definition;
            var query = new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_);
            if (definition._x_xx_x_x_x__xx_xxx__x_x == default(___xx____x____x_x__x__x_))
            {
                try
                {
                    _x__x__xx_x____x_xxxx_x = CreateButton(GetImagePath(definition._xxx_xx_xx_xx_x_xxxxx___.__x_xxx__xxx______xxx_xx), DecodeString("ÜÉÀÙÚ¬\u00ADþ", "\u0018oÈO") + definition._xxx_xx_xx_xx_x_xxxxx___.__x_xxx__xxx______xxx_xx);
                }
                catch (InvalidOperationException)
                {
                    throw new Exception(DecodeString("Ë­÷­´¿¹¼°¨", "YQÒXÐä\rý\u0090c\u0084") + definition._xxx_xx_xx_xx_x_xxxxx___.__x_xxx__xxx______xxx_xx);
                }
                _x__x__xx_x____x_xxxx_x._xx__xx__xx_xx_x___xx___ += (sender, e) =>
                {
                    definition._xxx_xx_xx_xx_x_xxxxx___.__x_xxx_x__x_xxx_x____(query);
                };
                _x__x__xx_x____x_xxxx_x.Sensitive = definition._xxx_xx_xx_xx_x_xxxxx___.___x_x_x_xxx_xx_x_x__xx_(query);
            }
            else if (definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_.__xxx__xx__x_xxx____xx_)
            {
                _x__x__xx_x____x_xxxx_x = CreateButton(GetImagePath(definition.____xxx_____xx__xxxx__x), DecodeString("àÍßÚÇ ", "XrÂS\u001CòZ") + definition.____xxx_____xx__xxxx__x);
                _x__x__xx_x____x_xxxx_x._xx__xx__xx_xx_x___xx___ += (sender, e) =>
                {
                    Menu menu = _xxx__x_xx__x_x_x__xx_x_.__x_x__xx___x__xxxx_xx__();
                    _xxx__x_xx__x_x_x__xx_x_._xx__x_x_xx_x__xx_xxxx__(null, menu, definition._xx___xxxx_x__x_xx_xxx_, _x__x__xx_x____x_xxxx_x.ParentWindow as __x_xx__xx__xxxx_x_x__xx, true, true);
                    _xx_xxx__x___x_x_____x._xxx_xxxxxx___x___xx___x(menu, _x__x__xx_x____x_xxxx_x);
                };
            }
            else if (definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_._xx_____xxxxx__xxx_xx_x)
            {
                _x__x__xx_x____x_xxxx_x = CreateButton(GetImagePath(definition.____xxx_____xx__xxxx__x), DecodeString("ÉÙÁÏáÈùÒë÷ò", "Ñõ\u0019\u0003a") + definition.____xxx_____xx__xxxx__x);
                AttachValuePopup(_x__x__xx_x____x_xxxx_x);
            }
            else if (definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_._xxx_x_____x_xxxx_____)
            {
                _x__x__xx_x____x_xxxx_x = CreateButton(GetImagePath(definition.____xxx_____xx__xxxx__x), DecodeString("bGB[\\*/|", "!ZNW\u0018\u008D+}ì)P") + definition.____xxx_____xx__xxxx__x);
                _xx__x_x__x_xxx_x___xxxx.____xxxxx_x_xxxxx____x(_x__x__xx_x____x_xxxx_x);
            }
            else if (definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_._xx_xx____x__x__x____xx)
            {
                _x__x__xx_x____x_xxxx_x = CreateButton(GetImagePath(definition.____xxx_____xx__xxxx__x), DecodeString("Ð¼Ú¾ÔÛº", "e$\u001A 4Å") + definition.____xxx_____xx__xxxx__x);
                ___xxxxx_______xx_x_x._xxx_______x_______xx_(_x__x__xx_x____x_xxxx_x, definition._xx___xxxx_x__x_xx_xxx_);
            }
            else if (definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_._xx_x_x_x__xxx__x_x__ || definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_._xx_xxxx_xxxxx_x____x_)
            {
                _x__x__xx_x____x_xxxx_x = CreateButton(GetImagePath(definition.____xxx_____xx__xxxx__x), DecodeString("6\u0013îçðöû\u0088", "?À\u0092â\u0095") + definition.____xxx_____xx__xxxx__x);
                _x__x__xx_x____x_xxxx_x._xx__xx__xx_xx_x___xx___ += (sender, e) =>
                {
                    if (__x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x.___x___xx____x_xxx_x != null && __x_xx__xx__xxxx_x_x__xx._xx__x___xxxxxx___xx__x.___x___xx____x_xxx_x.__x___xx__x_xxxx)
                        return;
                    if (definition._x_xx_x_x_x__xx_xxx__x_x == ___xx____x____x_x__x__x_._xx_x_x_x__xxx__x_x__)
                    {
                        new _____xx_x___xx__xxxx___x._xxx_x____x____xx__x___x().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
                        return;
                    }
                    new _____xx_x___xx__xxxx___x._xxxxx____xx__x_________().__x_xxx_x__x_xxx_x____(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));
                };
            }
            if (_x__x__xx_x____x_xxxx_x != null)
            {
                _x__x__xx_x____x_xxxx_x.MarginLeft = _x__x__xx_x____x_xxxx_x.MarginRight = 1d;
                if (definition.________x_x_x_xx___x____ != null)
                {
                    foreach (var item in definition.________x_x_x_xx___x____.Split(';'))
                    {
                        string[] parts = item.Split(':');
                        if (parts.Length == 2)
                        {
                            string name = parts[0].Trim();
                            string value = parts[1].Trim();
                            ApplyStyleProperty(name, value);
                        }
                    }
                }
                _xxx____x_xx_________xxx();
                if (_x__x__xx_x____x_xxxx_x.___xx____xxx_xxx_x_xxx)
                    _x__x__xx_x____x_xxxx_x._xx__xx__xx_xx_x___xx___ += (sender, e) => { _xxx____x_xx_________xxx(); };
            }
        }

        public void _xxx_xxxxxxxxxxx__x_x_() => _x__x__xx_x____x_xxxx_x.Sensitive = _xx_x_x_xxx__xxxx_xx__._xxx_xx_xx_xx_x_xxxxx___.___x_x_x_xxx_xx_x_x__xx_(new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_));

        public void _xxx____x_xx_________xxx()
        {
            if (!_xxxx__x_xxxxx_xx___ || _xx_x_x_xxx__xxxx_xx__ == null)
                return;
            var query = new ____x____xx____x_x_xxx_x(______xx__xxx___xx____x_.__x_xx____xx__xx____xx_);
            var kind = _xx_x_x_xxx__xxxx_xx__._x_xx_x_x_x__xx_xxx__x_x;
            if (kind == default(___xx____x____x_x__x__x_))
                _x__x__xx_x____x_xxxx_x.Sensitive = _xx_x_x_xxx__xxxx_xx__._xxx_xx_xx_xx_x_xxxxx___.___x_x_x_xxx_xx_x_x__xx_(query);
            else if (kind == ___xx____x____x_x__x__x_.__xxx__xx__x_xxx____xx_)
                _x__x__xx_x____x_xxxx_x.Sensitive = _xx_x_x_xxx__xxxx_xx__.___xx_xx_x_x___xxx_xx__ != null ? _xx_x_x_xxx__xxxx_xx__.___xx_xx_x_x___xxx_xx__._x_x_x_xx_xx_x__x_xx_x__(_x__x__xx_x____x_xxxx_x.ParentWindow as __x_xx__xx__xxxx_x_x__xx) : true;
            else if (kind == ___xx____x____x_x__x__x_._xxx_x_____x_xxxx_____ || kind == ___xx____x____x_x__x__x_._xx_____xxxxx__xxx_xx_x || kind == ___xx____x____x_x__x__x_._xx_x_x_x__xxx__x_x__ || kind == ___xx____x____x_x__x__x_._xx_xxxx_xxxxx_x____x_)
                _x__x__xx_x____x_xxxx_x.Sensitive = true;
            else
                _x__x__xx_x____x_xxxx_x.Sensitive = false;
            if (_xx_x_x_xxx__xxxx_xx__._xxx_xx_xx_xx_x_xxxxx___ != null)
            {
                _x__x__xx_x____x_xxxx_x.Visible = _xx_x_x_xxx__xxxx_xx__._xxx_xx_xx_xx_x_xxxxx___._xx_x_xxxx__x__x___x_xxx(query);
                if (_x__x__xx_x____x_xxxx_x.___xx____xxx_xxx_x_xxx)
                {
                    var isChecked = _xx_x_x_xxx__xxxx_xx__._xxx_xx_xx_xx_x_xxxxx___.____xx_xxx___xx_xxxx_x__(query);
                    if (isChecked != _x__x__xx_x____x_xxxx_x._xxx__xx__x_x_xx____x__x)
                        _x__x__xx_x____x_xxxx_x._xxx__xx__x_x_xx____x__x = isChecked;
                }
            }
            ____x__xx_x_x_xxx_x__();
        }

        private static readonly WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___.ILogger Log = WelreLio._xxx______xxxxx_xx__xxx_.___xx_x_xx__x_x_xx__x___._xx_x_xxx_xxxx__x_xx_.___xx_xx_xx_x_x_xx_xxx__(DecodeString("Ù¶ÛÉÁ", "]ÏÕ²ßÄbÔPµý°\u0001ó¨(þ\u0002"));
    }
}
