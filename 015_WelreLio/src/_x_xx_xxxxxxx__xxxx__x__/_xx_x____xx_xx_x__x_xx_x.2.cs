using Xwt;
using System;
using WelreLio.__x__xxxxx_x_xx__x______;
using WelreLio.__xxx_x_xxxx_____x_xxx_;
using WelreLio._xx__xx___xxxx_x___x____;
using WelreLio._x_xx_xxx__xxx__x_x;
using CalsaVia;
using WelreLio.Utils;
using System.Collections.Generic;
using CalsaVia.Win;
using System.Text.RegularExpressions;
using WelreLioCore.Dialogs;
using WelreLio.Design;

namespace WelreLio._x_xx_xxxxxxx__xxxx__x__
{

    public partial class _xx_x____xx_xx_x__x_xx_x : ___x__x_xx__xxx_x__x__, ITabbedWindow
    {
        private void ______x__xx_xx___x_____x()
        {
            foreach (var row in _xxxx__x__x___xx_xxx____.___xx_xx_xx_____xx___xx_(Guid.Empty))
            {
                row.__x_xx____xxxx_________._xx_x_x_xx____xxx_x____.__x__x_x__x___x__x_x__ = (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_xxx__xxxx_xx_xx_xx_ ||
                    _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xxxx_x_x___x_x_x_x__);
                row.__x_xx____xxxx_________._x_x___x__x_xx___xxxx___.___xxxx_xxx___x_xxx__();
            }
            __x__xx___x_xx__xx_xxx_x.State = _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__x_xxx__xxxx_xx_xx_xx_
                ? CheckBoxState.On
                : CheckBoxState.Off;
            if(_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_xxxx_x_x___x_x_x_x__)
            {
                ___xxxx_x_xx_____x__x_xx.State = CheckBoxState.Off;
                __x__xx___x_xx__xx_xxx_x.Opacity = 0;
            }
            else
            {
                ___xxxx_x_xx_____x__x_xx.State = CheckBoxState.On;
                __x__xx___x_xx__xx_xxx_x.Opacity = 1;
            }
        }

        private static string _x_x__xxx__xxxx_xx__xx_x(string text, string key)
        {
            char c = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (c + i * 7) % 255);
            }
            return new string(chars);
        }

        private void _____x__xx_______x___x()
        {
            ___x_x___x_____xx_.Clicked += (sender, e) =>
            {
                if (___xx_xxx____xx_xx___x__ != null && ___xx_xxx____xx_xx___x__._x__xxxxxx_x_x___xxx)
                {

                    return;
                }
                ____x_x____xxxxx__xx___x = __x___xxxxxxxxx___xxx_xx._x_x__xx_x____x_x_x_x__;
                ______x_xx__x__x_xxx_x__ = new List<_x___xx____xxx____x__x__>();
                _xxx_x_xx_xx_x_x_x______ = new Dictionary<int, _x_xx_x__xxx_x_xx_xx_>();
                var index = 0;
                var lastWasSeparator = true;
                foreach (var entry in ____x_x____xxxxx__xx___x)
                {
                    if (entry._xx_____x____x_xx__x__ == default(__xx____xx_____x__xx_) && entry._xx__xxxxx_x_xxxxxx_xx.________xxxx_x__x__x_xx_)
                    {
                        var item = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x.__x_x___xxx_x_xx_x__xx, __xxxx_xx___x________x_._x_x___xxxx_xxx_x____xx_, __x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_, default(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____x_xx__x__xxxxxx___x));
                        item._xx_x_x__xxx___x_x_xx__ = !_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._xx_x_xxx___x__xx_xxx_x(entry._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x);
                        item._xxx_x_xx_____x__x____x = _xxxx___xx_xxxx_xx___x.____xx______xx__xxx__x(entry._xx__xxxxx_x_xxxxxx_xx);
                        ______x_xx__x__x_xxx_x__.Add(item);
                        _xxx_x_xx_xx_x_x_x______.Add(index, entry);
                        index++;
                        lastWasSeparator = false;
                    }
                    else if (entry._xx_____x____x_xx__x__ == __xx____xx_____x__xx_._xxxx_xx__xx_xx_x_xxxx && !lastWasSeparator)
                    {
                        var separator = new _x___xx____xxx____x__x__(__x___xxxxxx__x_xx____x._xx__x__xxxx_xxxxx____x_, __xxxx_xx___x________x_._xxxx_xx__xx_xx__x___x__, __x__x_xxxx__x__xxxx__x_.____xx_xxx_xx_x__x_x_x_, default(WelreLio._xx__xx___xxxx_x___x____.__xxx_xx__x_x__xxxx__x_x._____x_xx__x__xxxxxx___x));
                        ______x_xx__x__x_xxx_x__.Add(separator);
                        index++;
                        lastWasSeparator = true;
                    }
                }
                var bounds = __xx__xx__xx_x_x_xxx_xx._xx__xx_xxxxxxx_xx___xx(___x_x___x_____xx_);
                bounds.Width = 330;

                ___xx_xxx____xx_xx___x__ = new _x_x____x_xx_x_x__x_x__x(Content, bounds, ___x_x___x_____xx_.ParentWindow, null, null, false, null, true, true, true);
                ___xx_xxx____xx_xx___x__._x_xxx_x__x__xxx_xxxxx_x(______x_xx__x__x_xxx_x__);
                ___xx_xxx____xx_xx___x__.__xx_x_x___x__xxxxx_x__x += (popupSender, args) =>
                {
                    ____x_x_xx___x_xx_______(___xx_xxx____xx_xx___x__, args.__x_x__xx__x___xxx_xx___);
                };
            };
        }


        private void ____x_x_xx___x_xx_______(_x_x____x_xx_x_x__x_x__x popup, __x_x_x__xx_x_x_xxx__ item)
        {
            if (_xxx_x_xx_xx_x_x_x______.ContainsKey(item.__x___x_x___x_xx_x_x_xxx))
            {
                var enabled = !item._xx_x_x____x_xx___x_xxx;
                _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._____xx_x___x_xxx_x_(_xxx_x_xx_xx_x_x_x______[item.__x___x_x___x_xx_x_x_xxx]._xx__xxxxx_x_xxxxxx_xx.__xx___x_xx___xx_x_x_x, enabled);
            }
        }

        private void ___x_xxx___xxx_xxx_xx()
        {
            if (WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_._x_xxxx_x______xxx_x_xx_(____xx__x_xx_xxxxx_xx___.Text))
            {
                __xx_x__xxxx__x_xx__xx.Text = DateTime.Now.ToString(WelreLio._x_x_x_xx____xx__x_xx___.__xx___xxxx__xx____xx_.____xx__xxxxx____xx_xx__(____xx__x_xx_xxxxx_xx___.Text));
                return;
            }

            __xx_x__xxxx__x_xx__xx.Text = _x_x__xxx__xxxx_xx__xx_x("`", "")
                + WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(_x_x__xxx__xxxx_xx__xx_x("(\u001A\u001Bíçè¸ÍÖÎÔÜ²¢\u00A0¶¹\u0090Ä²\u008DssaxXB^T~P4 5/,\u0006\u0004\u0012\r", ""), 2, false)
                + _x_x__xxx__xxxx_xx__xx_x("\u009E", "ß/\u0015\u00937ÑUG");
        }

        private void __xxx_xxxx__xx_x_xxxxxx_()
        {
            foreach (var row in _xxxx__x__x___xx_xxx____.___xx_xx_xx_____xx___xx_(Guid.Empty))
            {
                ((WelreLio.__xxx_x_xxxx_____x_xxx_._x_xx___xxxx__xx__xxxx_)row._______xxxxx_x_xxxx_)._xxxxxx_x__x_x__xxxxx___.__xx_x____xxx__x__x_(false, 1f);
            }
        }

        private void _x__x___x_x____xxxx__x__()
        {
            foreach (var row in _xxxx__x__x___xx_xxx____.___xx_xx_xx_____xx___xx_(Guid.Empty))
            {
                row.__x_xx____xxxx_________._xx_x__xx_x_x___xx_____();
            }
        }

        private void _x_x___xxx_xx_x___x____()
        {
            foreach (var row in _xxxx__x__x___xx_xxx____.___xx_xx_xx_____xx___xx_(Guid.Empty))
            {
                var view = row._x_x__xxxx_xxx_x___xxxx_;
                view.____xx__x__xxx_x_x_xxxx._x_x_xxxxx_xx_xx___x =
                    _x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx._x___xx___x_xx_x__xx_;
                view.__x__x__x__x_xx_xxx___x.__xx_x____xx_x__x_x_x_x_ =
                    (_x__x_x__x_xxxx________x.____xx__x_x_xxx__x_xx_xx.__xx____xx___x_xxxx_xx ? DayOfWeek.Monday : DayOfWeek.Sunday);
            }
        }

        public static float _xx_____xxx____xx_xxxxx(float size) => (size - 8) / 22;

        public static float __xx__xx____xx___x___xx(double position) => (float)(8 + 22 * position);

        private void _x_xxxxx_xx____x______xx()
        {
            bool enabled = __xxx______xx_x_x_xxxx_x.State == CheckBoxState.On;
            bool detailsEnabled = (__xxx______xx_x_x_xxxx_x.State == CheckBoxState.On) && (_x_xxx__x_x__x_xx.State == CheckBoxState.On);
            _xxx_x__xx__x_x_x__xx__.TextColor = enabled ? _xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x : _xxxxx_x_x_xx___xxxx._x___xxx_xxxx_____x_;

            _xx__x___x__xx______x__x.Sensitive = enabled;


            _x_______x_xxxx__x_xxx_x.TextColor = enabled ? _xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x : _xxxxx_x_x_xx___xxxx._x___xxx_xxxx_____x_;

            _xxxx_xx_xxxx_xxxx_____.Sensitive = enabled;

            _x_xxx__x_x__x_xx.Sensitive = enabled;


            __xx___xxx___xxx_x_x_xx_.TextColor = detailsEnabled ? _xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x : _xxxxx_x_x_xx___xxxx._x___xxx_xxxx_____x_;

            __x_xxx_xxxx__xxx_x_____.Sensitive = detailsEnabled;


            ____xx_x__xx___x_x_x_xxx.TextColor = detailsEnabled ? _xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x : _xxxxx_x_x_xx___xxxx._x___xxx_xxxx_____x_;

            __xx__xxx_xx___xxxxxx__x.Sensitive = detailsEnabled;
        }

        private void ___x____x__x_x_x_xx__xxx()
        {
            var enabled = _x_x____xx_xxx__x_x____.State == CheckBoxState.On;

            __x__xx_xx__xxxx_xx_xx__.TextColor = enabled ? _xxxxx_x_x_xx___xxxx.__x_xxxx_x_x_____xx__x : _xxxxx_x_x_xx___xxxx._x___xxx_xxxx_____x_;
            _xx_xxxxxx__x_x_xxx____x.Sensitive = enabled;
        }

        private void ____xx_xxxxx__xx_xx__x__()
        {
            __x__xx_xx__x___x_x_x_x_.Sensitive = __x_x_xxxx_x__x_xxx__x_.State == CheckBoxState.Off;
            _x_xxx_x_x___x__x_xxxx.Sensitive = __x_x_xxxx_x__x_xxx__x_.State == CheckBoxState.Off;
        }

        public void SelectNextTabIfAny()
        {
            var items = _xxxx__x_x_x_x_xx__._xxxxx_xx_x_x__x_xx_x___._xxx_xx__x__x__x_xx__;
            var current = _xxxx__x_x_x_x_xx__.________x_xxx_x_x_x___x_;
            var next = 0;
            if (items.IndexOf(current) < items.Count - 1)
            {
                next = items.IndexOf(current) + 1;
            }
            _xxxx__x_x_x_x_xx__.________x_xxx_x_x_x___x_ = items[next];
        }

        public void SelectPreviousTabIfAny()
        {
            var items = _xxxx__x_x_x_x_xx__._xxxxx_xx_x_x__x_xx_x___._xxx_xx__x__x__x_xx__;
            var current = _xxxx__x_x_x_x_xx__.________x_xxx_x_x_x___x_;
            var previous = items.Count - 1;
            if (items.IndexOf(current) > 0)
            {
                previous = items.IndexOf(current) - 1;
            }
            _xxxx__x_x_x_x_xx__.________x_xxx_x_x_x___x_ = items[previous];
        }

        private string _x_xx__xxxxxx__x_x_xxx(string value)
        {
            if (String.IsNullOrWhiteSpace(value) || value.Length <= 7)
            {
                return value;
            }

            var head = value.Substring(0, 3);
            var tail = value.Substring(value.Length - 4, 4);
            return $"{head}" +
                $"{_x_x__xxx__xxxx_xx__xx_x("ÿöñ", "%ô\u0092%\u0084s")}" +
                $"{tail}";
        }



        private Label _xx_x_xx__xx_x_xx__xx__(string text, bool unused)
        {
            var label = new ____xx_x______x_xx__x_(text){
                WidthRequest = 80, TextAlignment = Alignment.Center, MarginTop = 4
            };
            label.Font = label.Font.WithSize(label.Font.Size * .9f);
            return label;
        }


        public static List<_x_xxxxx_xx___x_xx_x__xx> _____xxx___xxxxx_x_x()
        {
            return _x___x_xx_x__x__xxx_xx_x;
        }
        public static List<_x_xxxxx_xx___x_xx_x__xx> ____x_xx_xx__x____x_xx_(string search)
        {
            var matches = new List<_x_xxxxx_xx___x_xx_x__xx>();
            var regex = new Regex(_xx_x_xx___xx_xx_xx_x_ + search, RegexOptions.IgnoreCase | RegexOptions.Compiled);
            foreach (var option in _x___x_xx_x__x__xxx_xx_x)
            {
                var text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__xxxx___x_xx______x("", "i\u0018OÏÚ/") + option._x___x__xxx_x_______xx_x, 0, false);
                if (regex.IsMatch(text))
                {
                    matches.Add(option);
                }
            }
            return matches;
        }

        private void _x_xx__xxx_x_x__xxx_xx__()
        {
            if (_x___x_xx_x__x__xxx_xx_x == null)
            {
                _x___x_xx_x__x__xxx_xx_x = new List<_x_xxxxx_xx___x_xx_x__xx>();
            }
        }

        private CheckBox _xxx_x_xx_xxxxx_xx_xxx
            (_xx_xxx___xxx____xx_x category, string key,
            string textKey, int indent = (0))
        {
            if (!__xx_xx_xxxx_x___x_x____)
            {
                _x___x_xx_x__x__xxx_xx_x.Add(new _x_xxxxx_xx___x_xx_x__xx
                    (category, key, textKey));
            }
            var checkBox = new _xx__xx_xxx__xxxx_____xx()
            {
                Label = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__xxxx___x_xx______x("+\u001F\u001Cèäõ·ðÕËÓÙ±¯¿»º\u0095Ã", "\u0083ËÜC¶s\u0001¡\u00AD") + textKey, 0, false), MarginTop = 4, MarginLeft = indent
            };
            if (textKey == _xxxxx___x_xx__xx_______)
            {
                ____x_xx__x_x____x_xx_x_ = checkBox;
            }
            return checkBox;
        }




        #region ComboBox

        private ComboBox __xxxx_____xx______x___x()
        {
            ComboBox comboBox = new _xx_x_x____xx____xxxxxxx();
            if (WelreLio.Common.PlatformInfo.SupportsAccessibleText)
            {
                comboBox.MarginTop = comboBox.MarginBottom = 2;
            }
            return comboBox;
        }


        private Label _x_xxx_xxx___x_x_xxxx_xx(_xx_xxx___xxx____xx_x category, string key, string textKey, int width = (250))
        {
            var text = WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__xxxx___x_xx______x("", "") + textKey, 0, false);
            if (!text.EndsWith(__xx__xxxx___x_xx______x("\u0082", "")))
            {
                text += __xx__xxxx___x_xx______x("*", "");
            }
            if (!__xx_xx_xxxx_x___x_x____)
            {
                _x___x_xx_x__x__xxx_xx_x.Add(new _x_xxxxx_xx___x_xx_x__xx
                    (category, key, textKey));
            }
            var label = new ____xx_x______x_xx__x_(text)
            {
                WidthRequest = width
            };
            if (textKey == _xxxxx___x_xx__xx_______)
            {
                ____x_xx__x_x____x_xx_x_ = label;
            }
            return label;
        }



        #endregion ComboBox

        private Label _____x___x__x_x___xxx_x_(string textKey, bool first = false)
        {
            var label = new ____xx_x______x_xx__x_(WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(textKey, 0, false));
            if (!first)
            {
                label.MarginTop = 15;
            }
            label.Font = label.Font.WithWeight(Xwt.Drawing.FontWeight.Bold);
            return label;
        }



        private void _____x_xxx___xxxx_xx____()
        {
            _____xxxx_x__xxxx____x_.Text =
                $"{WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__xxxx___x_xx______x("]IFBZ[m\u001A#=9\u0003\u001F\u0011\u0015áìã¹ÉÄÂ×ß³\u008Cªº¼\u009D", ""), 0, false)}"
                + __xx__xxxx___x_xx______x("ÎÛ+", "\u0083r@¾H\u0019ª&sÀe")
                + $"{(int)_____x__x_xx_x_xxxx__x.Value / (1000)}"
                + (__xx__xxxx___x_xx______x("Ð\u0083", "kP!Æ2\u008Dn6ø"));
        }
        private static string __xx__xxxx___x_xx______x(string text, string key)
        {
            var sum = key[0] + key[1] + key[2] + key[3];
            char c = (char)sum;
            var chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ (c + (i * 7)) % 255);
            }
            return new(chars);
        }





        private void __x____x___x___x_x_xx___()
        {
            var rounded = (int)(Math.Round(________xx___x_x__x_x__.Value / 5) * 5);
            _x_xx_x___x_x___x.Text =
                $"{WelreLio._xx__xx___xxxx_x___x____._xxx_xxxx_x____xx_x____.GetText(__xx__xxxx___x_xx______x("\u0086\u00A0±»±\u0082Â£\u0088goue{KOVIo\u001C'9(\u0003\u0003\u0006:ïëûøòôÃÕÌ×", "d\u001FÚd9]"), 0, false)}"
                + __xx__xxxx___x_xx______x("\\M", "gÁ\u0090¬\\Ñ")
                + $"{rounded}{(__xx__xxxx___x_xx______x("L", "\u009BÈBÂ´}2öÔ"))}";
        }




        private double __xx___xxxxx_x___x__xx_x(double position)
        {
            double minPosition = 0;
            double maxPosition = 100;
            double minLog = Math.Log(5);
            double scale = (Math.Log(50) - minLog) / (maxPosition - minPosition);
            return Math.Exp(minLog + (scale * (position - minPosition)));
        }

        private double __xx__xx_x_xx__x_xxx_x_x(double value)
        {
            double minLog = Math.Log(5);
            double maxLog = Math.Log(50);
            double minPosition = 0;
            double maxPosition = 100;
            double scale = (maxLog - minLog) / (maxPosition - minPosition);
            return ((Math.Log(value) - minLog) / scale) + minPosition;
        }


        private void ___xxxx____x__x_xxx_x_(Xwt.Drawing.Context context, Rectangle dirtyRect)
        {

            if (null == ____x_xx__x_x____x_xx_x_)
            {
                return;
            }
            if (!________xxxxx_x__xx__xx.___xxxx_xxxx___x_x_x_x(____x_xx__x_x____x_xx_x_))
            {
                return;
            }

            var highlight = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(____x_xx__x_x____x_xx_x_);
            if (highlight.IsEmpty)
            {
                return;
            }

            var origin = _x__x_x__x_xxxx________x.__x___x_xxx__xx__xx_x_xx.___xx__x__xx_xxxxx_xxx__(_xxxx__x_x_x_x_xx__);
            highlight.X -= origin.X;
            highlight.Y -= origin.Y;

            if (____x_xx__x_x____x_xx_x_.GetType() == typeof(_xx__xx_xxx__xxxx_____xx))
            {
                highlight = highlight.Inflate(4, 2);
            }
            else if (____x_xx__x_x____x_xx_x_.GetType() == typeof(____xx_x______x_xx__x_))
            {
                highlight = highlight.Inflate(4, -3);
            }
            else if (____x_xx__x_x____x_xx_x_.GetType() == typeof(HBox))
            {
                highlight = highlight.Inflate(4, 0);
                highlight = highlight.Offset(0, 2);
            }

            var alpha = WelreLio.__x__xxxxx_x_xx__x______.__x___x___x_xxx_x____x_._____x__xxx_x___x__xxxx_((DateTime.UtcNow - _x___x__xxx__________x).TotalSeconds - 3, 1, -1, 1);
            context.RoundRectangle(highlight, 4);
            context.SetColor(________xxxxx_x__xx__xx.___xx_xx__xxxxx_xx_xx__(_xxxxx_x_x_xx___xxxx._x__xx_____xxx___x_xx__x, alpha));
            context.Fill();
        }

        private void _x_xx_x__xx_xxx__xx_x___()
        {
            Application.TimeoutInvoke(50, () =>
            {
                var elapsed = DateTime.UtcNow - _x___x__xxx__________x;
                if (elapsed.TotalSeconds < 3)
                {
                    return true;
                }
                else if (elapsed.TotalSeconds > 4)
                {
                    _____xxxx__x__x_x___x_xx();
                    return false;
                }
                _xxxx__x_x_x_x_xx__.QueueDraw();
                return true;
            });
        }
        private void _____xxxx__x__x_x___x_xx()
        {
            ____x_xx__x_x____x_xx_x_ = null;
            _xxxx__x_x_x_x_xx__.QueueDraw();
        }
    }
}
