using Xwt;

using System;
using System.Linq;


namespace WelreLio._xxxxxxxxxx____xx_xxxxxx
{
    /// <summary>Header bar for a recent-activity popup: lets the user choose how many days
    /// back to look and whose items are shown.</summary>
    public class HistoryPopup
    {
        //////////////////////////////////////////////////////////////////////////////////////////
        #region Fields.

        private      ___xx___xx_________xxxx                   _context   ;
        private      WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx _provider ;
        private      _xx_xx_____xx__xx_x__x_x                  _popup;
        private      Xwt.Label                                _countLabel     ;
        private      Xwt.Label                                _userLabel     ;
        private        const int                             DefaultDays          = 7;
        private        const int                             MaxItems          = 10000;
        private bool                                  _includeSystem;
        private WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x_x___xx_xxxx_xx__                 _selectedUser;
        private       int[]                           _dayOptions   = new[] {7, 14, 30, 60, 90, 180, 365};
        private        int                             _days        = 7;

        #endregion
        //////////////////////////////////////////////////////////////////////////////////////////

        public HistoryPopup(___xx___xx_________xxxx context, WelreLio._x_x___x_xx_xx_xx______x.__xxxxx_xxx__x_x_xxx_xxx provider)
        {
            _context = context;
            _provider = provider;
        }

        //////////////////////////////////////////////////////////////////////////////////////////
        #region UI.

        private Widget CreateHeader()
        {
            var box = new HBox { Spacing = 5, MinHeight = 24 };
            box.BackgroundColor = global::WelreLio.AppInfo.Features.UseSolidControlBackgrounds ? _xx_xxxx__x_____xx_x__x._____x___xxx_x_xxxx____ : _xx_xxxx__x_____xx_x__x.__xxx_x_x____x_x__x__x__;

            _x_xx______x_x_xxx___x_x menuButton = new _x_xx______x_x_xxx___x_x (Decode("", "¢0mÜ\u001D]Ù\u0096ú"), null) { MinWidth = 24, MinHeight = 24, _xxx_____xx_xxxxxx_xx___ = true };
            menuButton._x_x___xxxxxxx__________ += (sender, e) =>
            {
                var menu = CreateMenu(menuButton);
                if (global::WelreLio.AppInfo.Features.AccessibilityEnabled)
                {
                    menuButton._xxxx______xx_x_xxxxxxx = true;
                    menu.Closed += (closedSender, closedArgs) => { menuButton._xxxx______xx_x_xxxxxxx = false; };
                }
            };
            box.PackEnd(menuButton);

            _countLabel = new ____x_x_xx_x_x_xxx__x__x { MarginLeft = 2   };
            box.PackStart(_countLabel);
            _userLabel = new ____x_x_xx_x_x_xxx__x__x { MarginRight = 2 };
            box.PackEnd(_userLabel);

            return box;
        }


        private CheckBoxMenuItem CreateDaysItem(int days)
        {
            var item = __xx__xx__x___x___x___x_._xxx_xxxx__x____x__x_x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ËÅÄËÛÈ\u0080¢°¶¸\u0083\u009EÚ·bye\\~_^", "nÜ[ò\u001D.K"), new[] { days.ToString(Decode("ï\u0098", "aF1ÈçuðfrC(úö")) }), false);
            item.Clicked += (sender, e) => { _days = days; UpdateView(); };
            item.Checked = _days == days;
            return item;
        }


        private CheckBoxMenuItem CreateUserItem(WelreLio.____xx__x__x__x__x.__x_xxxxxx_xxxx___x___._xx__x_x___xx_xxxx_xx__ user)
        {
            string label = user.____x_x_xxxxxx_xxxx_____;
            var item = __xx__xx__x___x___x___x_._xxx_xxxx__x____x__x_x(label, false);
            item.Clicked += (sender, e) => { _includeSystem = false; _selectedUser = user; UpdateView(); };
            item.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("Ôè÷þÌÝóßß««¶©Ï¤\u0086\u009B\u0094q^viTD[Ei+\u001E!<\u0012", "*a\u0004öë"), new[] { label });
            item.Checked = _selectedUser != null && _selectedUser.Id == user.Id;
            return item;
        }


        private Menu CreateMenu(_x_xx______x_x_xxx___x_x button)
        {
            var menu = _x_xxx_xx_xx_x_x___x__x_.____xx_x________x___x__();

            foreach (int id in _dayOptions)
            {
                var item = CreateDaysItem(id);
                menu.Items.Add(item);
            }

            menu.Items.Add(new SeparatorMenuItem());
            var allUserItem = __xx__xx__x___x___x___x_._xxx_xxxx__x____x__x_x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("vNQ\\.3\r==\r\r\u0014\u000BQÇáøÎÑÌÂÄ", ""), 0, false), false);
            allUserItem.Clicked += (sender, e) => { _includeSystem = false; _selectedUser = null; UpdateView(); };
            allUserItem.Checked = !_includeSystem && _selectedUser == null;
            menu.Items.Add(allUserItem);

            var allSystemItem = __xx__xx__x___x___x___x_._xxx_xxxx__x____x__x_x(WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("ÊúÅÈÚÏ\u0081¡±¹¹\u0080\u009FÝ»neEd{W_vB\"-?\"\u0010\u0001", "Úªc¯\u001C$£ò"), 0, false), false);
            allSystemItem.Clicked += (sender, e) => { _includeSystem = true; _selectedUser = null; UpdateView(); };
            allSystemItem.Checked = _includeSystem && _selectedUser == null;
            menu.Items.Add(allSystemItem);

            if (_popup != null)
            {
                menu.Items.Add(new SeparatorMenuItem());
                foreach (var user in _popup._xxxxxxxx_xxxxxx_x_x().OrderBy(u => u.____x_x_xxxxxx_xxxx_____).ToList())
                {
                    var on = CreateUserItem(user);
                    menu.Items.Add(on);
                }
            }
            _x__x_x______xx__xxx__x.____xx_xx__xxx_x_xx____(menu, button);

            return menu;
        }
        #endregion
        //////////////////////////////////////////////////////////////////////////////////////////



        internal __xxx_xxxx_xxx__xxx__x__ __xx_xx_x__xxxx__xxx_xxx(Rectangle bounds, WindowFrame parentFrame)
        {
            _popup = new _xx_xx_____xx__xx_x__x_x (_context, bounds, parentFrame, _provider, CreateHeader());
            _popup.Disposed += OnPopupDisposed;
            UpdateView();
            return _popup;
        }

        private void UpdateView()
        {
            _popup._____x__x__xxx_xxxxxxxx_(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _includeSystem, _selectedUser == null ? Guid.Empty : _selectedUser.UserId, MaxItems, out int count);

            if (count == MaxItems)
            {
                _countLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "\u008D¡\u000B\u009A»PU2g¹XH×S\u00A0Ø"), new[] { MaxItems.ToString(Decode("n\u0017", "ð\u001D¾S?ç¹YÉÐ\u008D\u0006ì«")), _days.ToString(Decode("\u009Eç", "")) });
                _countLabel.TooltipText = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", ""), new[] { MaxItems.ToString(Decode("Á¦", "sq\u000B\u009F\u008BD")) });
                _countLabel.TextColor = _xx_xxxx__x_____xx_x__x.__xxx______x__x__x__x___;
            }
            else
            {
                _countLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "*áN\u0013\u0086"), new[] { count.ToString(Decode(";L", "")), _days.ToString(Decode("Û¬", "$1\u0086¹eå\u00ADÄw\u0082/")) });
                _countLabel.TooltipText = "";
                _countLabel.TextColor = global::WelreLio.ThemeColors.Foreground;
            }

            if (_selectedUser == null)
            {
                _userLabel.Text = _includeSystem ? WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("æÞ¡¬¾£\u009D\u008D\u008D\u009D\u009Dgz>VrIy@_3;\n.>\u0001\u001B\u00064å", "Ýµ%û)¨ðRßá"), 0, false) : WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("", "Ñ\u001B=G¸¬D´+\u0088÷\u0081\u0081"), 0, false);
            }
            else
            {
                string name = _selectedUser.____x_x_xxxxxx_xxxx_____;
                if (name.Length > 25)
                {
                    name = name.Substring(0, 25).Trim() + Decode("ÙÐ(", "³$;ä*dêîIF¨");
                }

                _userLabel.Text = WelreLio.____xx__x__x__x__x._x__x__x_xx_x__x_x.GetText(Decode("öÎÑÜ®³\u008D½½\u008D\u008D\u0094\u008B.H`yevYTJ", ""), new[] { name });
            }
        }

        private void OnPopupDisposed(object sender, EventArgs e) { _popup = null; }

        /// <summary>Decodes an embedded string: sums the first four key characters and XORs
        /// each character with a position-dependent value.</summary>
        private static string Decode(string text, string key)
        {
            char seed = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] chars = text.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(chars[i] ^ ((seed + i * 7) % 255));
            }
            return new string(chars);
        }
    }
}
