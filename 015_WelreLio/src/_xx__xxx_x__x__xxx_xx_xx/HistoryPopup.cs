using System;
using System.Linq;
using WelreLio.____x___xxxxx_x_xx_xxxx;
using WelreLio_x____x___x___xx_x___x_x.__x_xxxxx_x_xx_xxx.___x___x_xxxx_x_;
using WelreLio_x____x___x___xx_x___x_x.__x_xxxxx_x_xx_xxx.ApplicationInfo.__x;
using WelreLio.__xx__xx____x__x___x____x_xx._xxxx_;
using WelreLio.__xx__xx____x__x___x____x_xx._xxxx_.__x___xx___x_xx_;
using WelreLio.__xx__xx____x__x___x____x_xx._xxxx_.__x___xx___x_xx_.__x____x____xxx__xx_x;
using WelreLio.__xx__xx__xxx_x___x___xx_.__x___xx___x_xx_.__x_____xxxxxx_xxxx_____;
using WelreLio.__xx__xx__xxx_x___x___xx_.__x______x_____xxx_x.___xx_x____x_x__xx_x;
using WelreLio.__xx__xx__xxx_x___x___xx_.__x______x_____xxx_x.___x__xx___xx___xx_x;
using WelreLio.__xx__xx__xxx_x___x___xx_.__x______x_____xxx_x.___x__xx___xx___xx_x.__x_x__xx_x_x_x_xx;
using WelreLio.__xx__xx__xxx_x___x___xx_.__x______x_____xxx_x.___x__xx___xx___xx_x.__xxxxx_x_x__x_xxxx__x;
using WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._____x__xx_x_xxx_xx_xxx;
using WelreLio.____x___xxxxx_x_xx_xxxx._____xx__xx__x__x__x_;
using WelreLio.____x___xxxxx_x_xx_xxxx._______xx__xx__x_x_;
using WelreLio._xx__x___x_xxxx____x_x.___xxx__x_xx___x_x_x__;
using WelreLio._xx__x___x_xxxx____x_x.___x_xx__x___xx_xx._____xx____xx_____xx_xx_;
using WelreLio._xx__x___x_xxxx____x_x.__x____x_x_xxxx_x___x._x___xx__xx__x_x__x_;
using WelreLio._xx__x___x_xxxx____x_x.__x_xx___xx_x__x_x_x_;
using WelreLio._xx__x___x_xxxx____x_x.__xx_x__xx___xx_xxxx_x;
using Xwt;

namespace WelreLio._xx__xxx_x__x__xxx_xx_xx
{
    public class HistoryPopup
    {

        #region Fields

        private _x_xx_x_xx_x_x__x__xxxx _context;
        private WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ _host;
        private _xxx_x_x__xxx_xx_x_x___x _popup;
        private Label _countLabel;
        private Label _filterLabel;
        private const int DefaultDays = 7;
        private const int MaxItems = 10000;
        private bool _showOwnOnly;
        private WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____x______xx_xxx_x_x_x_ _selectedUser;
        private int[] _dayOptions = new int[] { 7, 14, 30, 60, 90, 180, 365 };
        private int _days = 7;

        #endregion

        #region Construction

        public HistoryPopup(_x_xx_x_xx_x_x__x__xxxx context, WelreLio.__xx__x___x_xxxx____x_x._xxxx_x__x_xx___x_xx____ host)
        {
            _context = context;
            _host = host;
        }
        #endregion

        private Widget CreateFooter()
        {
            var hBox = new HBox() { Spacing = 5, MinHeight = 24 };
            hBox.BackgroundColor = WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsMacOs ? _x__x_xx__xxx_x_xx___.____x_____xxxx_x : _x__x_xx__xxx_x_xx___._xx__x__xxxxxxxx__x___x_;
            var optionsButton = new _x___xxx____xxxx__x_x__x(Decode("ÀóÇëÂÖ×«â\u0097¿\u0092\u0083\u009B\u0099\u008D+E~{FM\\\u0018~+&?8\u000E\u0003,\0\u0008÷åÿ¶þÅÙÝÔ¬ºþ§°\u0082", "é´\u0080u\u0006"), null) { MinWidth = 24, MinHeight = 24, _x_xx___x_x_____xx_x_x__ = true };
            optionsButton._xx__xxxx_xxx_x_xxxx__x +=
                (sender, e) =>
                {
                    var menu = CreateMenu(optionsButton);
                    if (WelreLio.____x___xxxxx_x_xx_xxxx.ApplicationInfo.IsWindows)
                    {
                        optionsButton.___x______xxxx_xx_xxx_ = true;
                        menu.Closed +=
                            (closedSender, closedArgs) =>
                            {
                                optionsButton.___x______xxxx_xx_xxx_ = false;
                            };
                    }
                };
            hBox.PackEnd(optionsButton);


            _countLabel = new _xxx__xxx__x_xx_xx_x { MarginLeft = 2 };
            hBox.PackStart(_countLabel);
            _filterLabel = new _xxx__xxx__x_xx_xx_x { MarginRight = 2 };
            hBox.PackEnd(_filterLabel);
            return hBox;
        }

        private static string Decode(string text, string key)
        {
            
            var seed = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();
            for (var i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }

        private CheckBoxMenuItem CreateDaysItem(int days)
        {
            var item = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), days.ToString(Decode("Ô\u0091", "U»\u0094ôØN^×k\u000B"))), false);
            item.Clicked +=
                (sender, e) =>
                {
                    _days = days;
                    UpdateLabels();

                };

            item.Checked = _days == days;
            return item;
        }

        private CheckBoxMenuItem CreateUserItem(WelreLio.____x___xxxxx_x_xx_xxxx._xxx____x_xx_xx___x__xxx.____x______xx_xxx_x_x_x_ user)
        {
            var name = user._xx_x__xx_xxx___xxx_x__;
            var item = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(name, false);
            item.Clicked +=
                (sender, e) =>
                {
                    _showOwnOnly = false;
                    _selectedUser = user;
                    UpdateLabels();
                };

            item.TooltipText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "4«%¥Õ"), name);
            item.Checked = _selectedUser != null && ((____xx_x___xx_x__xxxxx_x)_selectedUser).Id == ((____xx_x___xx_x__xxxxx_x)user).Id;
            return item;

        }

        private Menu CreateMenu(_x___xxx____xxxx__x_x__x button)
        {
            var menu = _xx_xxxx_x_xxxxxxx___x.__x_x_xxx_x_x__x______x_();

            foreach (var days in _dayOptions)
            {
                var daysItem = CreateDaysItem(days);
                menu.Items.Add(daysItem);
            }

            menu.Items.Add(new SeparatorMenuItem());

           
            var item = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("l /64\u0015+\u0007\u0017\u0013ãîá·áËÂàÏ¦¸¢", "\u0094T²¢g\u001A}"), 0, false), false);
            item.Clicked +=
                (sender, e) =>
                {
                    _showOwnOnly = false;
                    _selectedUser = null;
                    UpdateLabels();
                };

            item.Checked = !_showOwnOnly && _selectedUser == null;

            menu.Items.Add(item);
            item = _____xx____xx_____xx_xx_._xxxx__x__x____xx_xx_x(WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "\u0006\u008CCõ¦÷«"), 0, false), false);

            item.Clicked +=
                (sender, e) =>
                {
                    _showOwnOnly = true;
                    _selectedUser = null;
                    UpdateLabels();
                };

            item.Checked = _showOwnOnly && _selectedUser == null;

            menu.Items.Add(item);

            if (_popup != null)
            {
                menu.Items.Add(new SeparatorMenuItem());

                foreach (var user in _popup.___x_xxxx_x_x__x_x___x().OrderBy(u => u._xx_x__xx_xxx___xxx_x__).ToList())
                {
                    var userItem = CreateUserItem(user);
                    menu.Items.Add(userItem);
                }

            }

            ____x_xxxx_x____xx_x.___xx_x_xxx_x__xx__xx___(menu, button);
            return menu;
        }

        internal _x_x____x_x_xx_x_x__xx _x_xx_xx_xxxx______xx(Rectangle bounds, WindowFrame parent)
        {
            _popup =
                new _xxx_x_x__xxx_xx_x_x___x(_context, bounds, parent,
                                        _host, CreateFooter());
            _popup.Disposed += OnPopupDisposed;

            UpdateLabels();
            return _popup;
        }


        void UpdateLabels()
        {
            _popup.___xx____xxx_x_x__xx___x(
                    DateTime.UtcNow - TimeSpan.FromDays(_days),
                    DateTime.UtcNow,
                    _showOwnOnly,
                    _selectedUser == null ? System.Guid.Empty : _selectedUser.UserId,
                    MaxItems,
                    out var count
                );

            if (count == MaxItems)
            {
                _countLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "x\u0087\u0091\u00AD"), MaxItems.ToString(Decode("\u000Cy", "")),
                    _days.ToString(Decode("`\u0005", "\u0016ë@ëjb5\u0099")));
                _countLabel.TooltipText = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "Õ\u008Aë4\u008Cx"), MaxItems.ToString(Decode("\n{", "\u0014SG\u0095'Þ|")));
                _countLabel.TextColor = _x__x_xx__xxx_x_xx___._x_____xxx__x_x_xx___;
            }
            else
            {
                _countLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), count.ToString(Decode("J;", "")),
                    _days.ToString(Decode("®×", "")));
                _countLabel.TooltipText = "";
                _countLabel.TextColor = _x__x_xx__xxx_x_xx___._x___xxxxxx_xxxx__xxxx_;
            }

            if (_selectedUser == null)
            {
                if (_showOwnOnly)
                {
                    _filterLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("ÁÿÂÍÁÂþ¬ª¼¾\u0085\u0094À´\u0090h^a|RTkM_&:%\u0015:", ""), 0, false);
                }
                else
                {
                    _filterLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", "0\u009D^#"), 0, false);
                }

                return;
            }

            var name = _selectedUser._xx_x__xx_xxx___xxx_x__;
            if (name.Length > 25)
            {
                name = name.Substring(0, 25).Trim() + Decode("je|", "S%vU¨½LÃX");
            }

            _filterLabel.Text = WelreLio.____x___xxxxx_x_xx_xxxx._x_xxxx____xxx_x__x_x__x.GetText(Decode("", ""), name);
        }

        private void OnPopupDisposed(object sender, EventArgs e)
        {
            _popup = null;
        }
    }
}
