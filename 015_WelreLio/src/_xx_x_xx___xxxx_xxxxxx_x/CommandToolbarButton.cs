using System;
using System.Collections.Generic;
using System.Diagnostics;
using WelreLio._xxxxxx__xx__xx_xxxxxx._x_x_x_x___x_______xxx__;
using WelreLio.Sys.Bindings;
using WelreLio.Sys.Models.Actions;
using WelreLio.Sys.Models.EventBus;
using Xwt;
using Xwt.Drawing;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x {
    public class CommandToolbarButton {
        private static readonly ILogger Log = __x_xx__x_x____x____x_x_.GetLogger(Decode("", "\u00012ý~\u0004\u0084m}ÆÆ+óê"));
        private _____xx___x_____x_x__x_x CreateButton(string imagePath, string commandId) {
            _commandId = commandId;
            Image image = null;
            var t = new Stopwatch();
            t.Start();
            try {
                image = ____x___x_xx___xxx_xx_xx.__x__xxxxxx________xxxx(imagePath, true);
            } catch (InvalidOperationException) {
                throw new Exception(Decode("", "i%I½") + imagePath);
            }
            if (t.ElapsedMilliseconds > 20) {
                var message = Decode("", "L\"h.") + imagePath + Decode("", "\u0003\u00AD+1?h\\,Ç") + string.Format("{0}", t.ElapsedMilliseconds) + Decode("\u008CÞÉï", "õO\u0006aÛ\u0093Ê²9o");
                Log._x___x_x_xxx_xxx_xxx_x(_xx_x_x___x_xxx_xx_x_._xx_x___xx_____xxxxx_(message), 86);
            }
            var button = new _____xx___x_____x_x__x_x(image);

            button.WidthRequest = image.Width + 4;
            button.HeightRequest = image.Height + 4;
            if (imagePath.EndsWith(Decode("", ""))) {
                var baseName = imagePath.Substring(0, imagePath.Length - 4);
                var frames = new List<string>();
                var frameIndex = 0;
                while (____x___x_xx___xxx_xx_xx._xx_xxxx__xx__________x(baseName + Decode("\u001F", "") + frameIndex.ToString() + Decode("3TEU", "qç~ET"))) {
                    frames.Add(baseName + Decode("D", "ê-nâ³÷\u0099\u0098Ù\u0002Èì¦Tz") + frameIndex.ToString() + Decode("\u009AË¬®", ""));
                    frameIndex++;
                }
                if (frames.Count > 0) {
                    button.__xx___xxxxx_xx___xxx_x_(frames.ToArray(), frameIndex * 0.033);
                }
            }
            return button;
        }

        protected virtual string _xxx_x_x_xxxxxx_x__xxxx_ {
            get { return Decode("ÀôÍÅÒÖÌ", "rsþ¯Ü2\u001C¤/"); }
        }

        private string GetImagePath(string imageName) {
            return string.Format(Decode("", "uX\u0095æ\u009D?ÎR"), _xxx_x_x_xxxxxx_x__xxxx_, imageName);
        }

        private static void AttachSliderPopup(_____xx___x_____x_x__x_x button) {
            _x______x_xx__xxxx___xxx popup = null;
            button._xx_xx__x_xx_x__x += (sender, e) => {
                if (popup != null && popup._xxx___x_xxxx____x____x) {
                    return;
                }
                var s = _x__x_x_xx____x____xx_xx._x__x_x_xx__xxx__xx_xxxx.__x_____x_x_xx_xx__xxx__;
                if (______xxxxx__x____xxxxxx._xx___xxx___xx_x___ != null) {
                    s = ______xxxxx__x____xxxxxx._xx___xxx___xx_x___._xx___xxxxxx__xx_xxxx_x_;
                }
                s = _x__xx_x___x_x__xx__xxx_.__x__x_xx__x_xxxx__x_x(s);
                popup = new _x______x_xx__xxxx___xxx(button, s, value => {
                    var id = ______xxxxx__x____xxxxxx._xx___xxx___xx_x___;
                    var converted = _x__xx_x___x_x__xx__xxx_._xxxxxxxx_xxxxx_xxxx___(value);
                    if (id != null) {
                        id._xxx____x_x____x__x_xx(converted);
                    }
                });
                var position = _x__x_x_xx____x____xx_xx.__xx_xxx_x_x__xx__xx_x_x._x__x_x__x_x_xx__xx____x(button);
                position.Y += button.ScreenBounds.Height;
                popup.Location = position;
                popup.Show();
            };
        }

        public CommandToolbarButton(____x_x__x_xx___x_______ item) {
            ____x__xxx_x__xxx_x__xxx = true;
            _x__xxxxxxxx__x__xx__xx_ = item;
            var context = new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_);
            if (item.__xxxx_x_xx_________x__ == default(__x_x_____xx_x_xx__x_)) {
                try {
                    _xxx__x_x___x__x__xx__ = CreateButton(GetImagePath(item.___x_xx_x__xxxx__x__xxxx.__x_x_x_xx__x_x__xxx_xxx), Decode("", "_n\u0013ù\u001B@g") + item.___x_xx_x__xxxx__x__xxxx.__x_x_x_xx__x_x__xxx_xxx);
                } catch (InvalidOperationException) {
                    throw new Exception(Decode("", "\u0083£þCÇQY\u0094´") + item.___x_xx_x__xxxx__x__xxxx.__x_x_x_xx__x_x__xxx_xxx);
                }
                _xxx__x_x___x__x__xx__._xx_xx__x_xx_x__x  += (sender, e) => {
                    item.___x_xx_x__xxxx__x__xxxx.___xx__xxx____xx_xxxxxx(context);
                };
                _xxx__x_x___x__x__xx__.Sensitive = item.___x_xx_x__xxxx__x__xxxx._x_x_xxxx__xxxxx_____x(context);
            } else if (item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._x____xx__xx____xxxx___) {
                _xxx__x_x___x__x__xx__ = CreateButton(GetImagePath(item._xxxxx_x__xxxxx_x_xx_x__), Decode("øÙ\u00AD¿ÿ", "") + item._xxxxx_x__xxxxx_x_xx_x__);
                _xxx__x_x___x__x__xx__._xx_xx__x_xx_x__x += (sender, e) => {
                    var menu = _xx_x__xx__xxx_x_xxx_x._x__xxxxxxxx_xxxx_x_();
                    _xx_x__xx__xxx_x_xxx_x.__x_x_xx_xxxxx____x__x(null, menu, item._x__x_____x___x___x_x_, _xxx__x_x___x__x__xx__.ParentWindow as ______xxxxx__x____xxxxxx, true, true);
                    __x___xxxx__x_xxx_x__xxx.___x_x_xxx__x_x__x__x(menu, _xxx__x_x___x__x__xx__);
                };
            } else if (item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_.__x_x_xx____xxx___xxxxx) {
                _xxx__x_x___x__x__xx__ = CreateButton(GetImagePath(item._xxxxx_x__xxxxx_x_xx_x__), Decode(":ïêãôòÇ\u0084", "J7\u0098_E¿\u0084\u00A0û") + item._xxxxx_x__xxxxx_x_xx_x__);
                AttachSliderPopup(_xxx__x_x___x__x__xx__);
            } else if (item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._xx_xxxxxx__x_xxx_x_x_) {
                _xxx__x_x___x__x__xx__ = CreateButton(GetImagePath(item._xxxxx_x__xxxxx_x_xx_x__), Decode("aF]Z_+(}", "") + item._xxxxx_x__xxxxx_x_xx_x__);
                __xxxx_x_x__x___xxxxxxxx._xx____x___xxxxx_x__x___(_xxx__x_x___x__x__xx__);
            } else if (item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_.____x_xx_x_xx_x__xxx___) {
                _xxx__x_x___x__x__xx__ = CreateButton(GetImagePath(item._xxxxx_x__xxxxx_x_xx_x__), Decode("rWR+,:?L", "\u000EðºwÔ\u00A0´[y±\r!") + item._xxxxx_x__xxxxx_x_xx_x__);
                __xxx____xx__xx__x_x_x__._xxx__x___x__xxx__xx__x(_xxx__x_x___x__x__xx__, item._x__x_____x___x___x_x_);
            } else if (item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._xx_xx_xx_x___xxxx_x__xx || item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_.____xx_x_x_x_xxx__xx) {
                _xxx__x_x___x__x__xx__ = CreateButton(GetImagePath(item._xxxxx_x__xxxxx_x_xx_x__), Decode("", "e\u008Aa\u0083") + item._xxxxx_x__xxxxx_x_xx_x__);
                _xxx__x_x___x__x__xx__._xx_xx__x_xx_x__x += (sender, e) => {
                    if (______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x._xxx_x__x____x_xxx_x__xx != null && ______xxxxx__x____xxxxxx._x___xxx_x_x__x___xx_x_x._xxx_x__x____x_xxx_x__xx._xxx___x_xxxx____x____x) {
                        return;
                    }
                    if (item.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._xx_xx_xx_x___xxxx_x__xx) {
                        new _xxx_____x__x___xx___xx_._x___xx__x____xxxx_xxx__().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
                    } else {
                        new _xxx_____x__x___xx___xx_._x_xx____xx___x__x__xxxx().___xx__xxx____xx_xxxxxx(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
                    }
                };
            }
            if (_xxx__x_x___x__x__xx__ != null) {
                _xxx__x_x___x__x__xx__.MarginLeft = _xxx__x_x___x__x__xx__.MarginRight = 1;
                if (item._____xxxxxx___x_x_xx_xx_ != null) {
                    foreach (var entry in item._____xxxxxx___x_x_xx_xx_.Split(';')) {
                        var parts = entry.Split(':');
                        if (parts.Length == 2) {
                            var name = parts[0].Trim();
                            var value = parts[1].Trim();
                            ApplyStyle(name, value);
                        }
                    }
                }
                _x___xx____xx_x___xxx_x();
                if (_xxx__x_x___x__x__xx__.___xx_xxxxx___x_xx___xx_) {
                    _xxx__x_x___x__x__xx__._xx_xx__x_xx_x__x += (sender, e) => {
                        _x___xx____xx_x___xxx_x();
                    };
                }
            }
        }
        public void _xx_xxx_xx__x______xx_x() {
            _xxx__x_x___x__x__xx__.Sensitive = _x__xxxxxxxx__x__xx__xx_.___x_xx_x__xxxx__x__xxxx._x_x_xxxx__xxxxx_____x(new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_));
        }
        private void ApplyStyle(string name, string value) {
            switch (name) {
                case "margin-left":
                    _xxx__x_x___x__x__xx__.MarginLeft = int.Parse(value);
                    break;
                case "margin-right":
                    _xxx__x_x___x__x__xx__.MarginRight = int.Parse(value);
                    break;
                case "button-style":
                    if (value == Decode("õçèññÁ", "bMÉ\u0008¯Ø\u0015")) {
                        _xxx__x_x___x__x__xx__.___xx_xxxxx___x_xx___xx_ = true;
                    } else if (value == Decode("", "þ5\u0087!q\u0010?±Ìà0")) {
                        _xxx__x_x___x__x__xx__._x_x_x_xx_x_x__x_xx_x_x = true;
                    }
                    break;
                default:
                    break;
            }
        }

        public void _x___xx____xx_x___xxx_x() {
            if (!____x__xxx_x__xxx_x__xxx || _x__xxxxxxxx__x__xx__xx_ == null) {
                return;
            }

            var context = new _xxx_x___x_x_x_x_x____(__x__x_x___xx__x_xxx_._xx_____x_xxx____x___x_);
            if (_x__xxxxxxxx__x__xx__xx_.__xxxx_x_xx_________x__ == default(__x_x_____xx_x_xx__x_)) {
                _xxx__x_x___x__x__xx__.Sensitive = _x__xxxxxxxx__x__xx__xx_.___x_xx_x__xxxx__x__xxxx._x_x_xxxx__xxxxx_____x(context);
            } else if (_x__xxxxxxxx__x__xx__xx_.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._x____xx__xx____xxxx___) {
                _xxx__x_x___x__x__xx__.Sensitive = _x__xxxxxxxx__x__xx__xx_._x_xx_x_xx_xx_x___x___x != null ? _x__xxxxxxxx__x__xx__xx_._x_xx_x_xx_xx_x___x___x._xxxxxxx______________xx(_xxx__x_x___x__x__xx__.ParentWindow as ______xxxxx__x____xxxxxx) : true;
            } else if (_x__xxxxxxxx__x__xx__xx_.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._xx_xxxxxx__x_xxx_x_x_ || _x__xxxxxxxx__x__xx__xx_.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_.__x_x_xx____xxx___xxxxx || _x__xxxxxxxx__x__xx__xx_.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_._xx_xx_xx_x___xxxx_x__xx || _x__xxxxxxxx__x__xx__xx_.__xxxx_x_xx_________x__ == __x_x_____xx_x_xx__x_.____xx_x_x_x_xxx__xx) {
                _xxx__x_x___x__x__xx__.Sensitive = true;
            } else {
                _xxx__x_x___x__x__xx__.Sensitive = false;
            }

            if (_x__xxxxxxxx__x__xx__xx_.___x_xx_x__xxxx__x__xxxx != null) {
                _xxx__x_x___x__x__xx__.Visible = _x__xxxxxxxx__x__xx__xx_.___x_xx_x__xxxx__x__xxxx.__x_x_xxx___x_x____x__xx(context);
                if (_xxx__x_x___x__x__xx__.___xx_xxxxx___x_xx___xx_) {
                    var isChecked = _x__xxxxxxxx__x__xx__xx_.___x_xx_x__xxxx__x__xxxx.__x__x_xxx_x__xxx___x__x(context);
                    if (isChecked != _xxx__x_x___x__x__xx__.___xx__xx_xxx_xx_xx_x__) {
                        _xxx__x_x___x__x__xx__.___xx__xx_xxx_xx_xx_x__ = isChecked;
                    }
                }
            }
            _____x_xxxx____xxxx__x();
        }

        internal void _____x_xxxx____xxxx__x() {
            if (_xxx__x_x___x__x__xx__ == null) {
                return;
            }
            var tip = "";
            var description = _x__xxxxxxxx__x__xx__xx_._______xxx__x__x___xxx__;
            if (!string.IsNullOrEmpty(description)) {
                tip = Decode("x⁌F", "]sp\u0017#Y") + description;
            }
            _xxx__x_x___x__x__xx__.TooltipText = ___xx_xxx_________xx_x__.Localization.GetText(_commandId, 0, false) + tip;
        }

        public _____xx___x_____x_x__x_x _xxx__x_x___x__x__xx__ { get; private set; }
        private string _commandId;
        public ____x_x__x_xx___x_______ _x__xxxxxxxx__x__xx__xx_ { get; private set; }
        private bool _enabled;
        public bool ____x__xxx_x__xxx_x__xxx {
            get { return _enabled; }
            set {
                if (value == _enabled) {
                    return;
                }
                _enabled = value;
                if (_enabled) {
                    if (_xxx__x_x___x__x__xx__ != null) {
                        _xxx__x_x___x__x__xx__.Visible = true;
                    }
                    _x___xx____xx_x___xxx_x();
                } else {
                    if (_xxx__x_x___x__x__xx__ != null) {
                        _xxx__x_x___x__x__xx__.Visible = false;
                    }
                }
            }
        }

        private static string Decode(string data, string key) {
            char xor = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chs = data.ToCharArray();
            for (int i = 0; i < chs.Length; i++) chs[i] = (char)(chs[i] ^ ((xor + i * 7) % 255));
            return new string(chs);
        }
    }
}
