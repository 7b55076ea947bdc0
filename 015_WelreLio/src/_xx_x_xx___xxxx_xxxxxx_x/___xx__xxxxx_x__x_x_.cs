/*
 * Builds the strip shown at the top of a list window and keeps it in step with three pieces of
 * filter state: a day span, a favorites-only flag and an optional selected user. The bar holds a
 * count label, a range label and a button whose menu is rebuilt on every click from the current
 * state. Every menu choice updates that state and calls LoadData, which asks the window to reload
 * entries for the span and then rewrites both labels. The method that creates the window must run
 * first, because LoadData relies on the window and on the labels that CreateBar assigns.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio._x______xxxx_x_x__x_xx_;
using WelreLio.___xx_x_x_x_x__xx____x__;
using WelreLio.___xx_x_x_x_x__xx____x__._xxx___xx_xxx__xxxx_;

namespace WelreLio._xx_x_xx___xxxx_xxxxxx_x
{
    public class ___xx__xxxxx_x__x_x_
    {
        private _xx_x_x_x_x_x_x__xxxxx__ _context;
        private _x___xx_x__xx__x_xx_xx _options;
        private ___x___x_x_x_x_x__x_xxx_ _window;
        private Label _countLabel;
        private Label _rangeLabel;

        private const int DefaultDays = 7;
        /// <summary>
        /// Upper limit passed to the window load; a returned count equal to it is treated as a
        /// capped result.
        /// </summary>
        private const int MaxCount = 10000;
        private bool _favoritesOnly;
        /// <summary>
        /// When set, this filter takes priority over the favorites flag, and choosing a user always
        /// clears that flag.
        /// </summary>
        private __x__x_xx_xx_x__x__x____ _selectedUser;
        /// <summary>
        /// Menu order follows this array; the start value of _days is one of its entries, so one
        /// day item is checked from the start.
        /// </summary>
        private int[] _dayOptions = { 7, 14, 30, 60, 90, 180, 365 };
        private int _days = 7;

        /// <summary>
        /// Initialize a new instance of <see cref="___xx__xxxxx_x__x_x_"/>
        /// </summary>
        public ___xx__xxxxx_x__x_x_(_xx_x_x_x_x_x_x__xxxxx__ context, _x___xx_x__xx__x_xx_xx options)
        {
            _context = context;
            _options = options;
        }

        /// <summary>
        /// Packs the count label at the start and the button and range label at the end, and
        /// assigns both label fields that LoadData writes to later.
        /// </summary>
        private Xwt.Widget CreateBar()
        {
            var widget = new Xwt.HBox()
            {
                Spacing = 5,
                MinHeight = 24,
                BackgroundColor = _xxx__xx_x_xxx_x__xxx_x_.____xx__x_xxxx_xx__x
                   ? _x_xx__xxxx_x_xxxxxxx__.__xxxxxx_x__xxx_x_x_x_xx
                   : _x_xx__xxxx_x_xxxxxxx__.___xx__xxx_x_xx_x_xx_x__
            };

            //windowList
            _____xx___x_____x_x__x_x button = new _____xx___x_____x_x__x_x(
                Unscramble("\u008F\u008A\u008C²\u0085\u009Foc:_GZ[CQ5b\u001A7\0\u000F\n\u0005SÇäÿôÁÉÊ÷É·¾¾¶ñ\u0087\u008E\u0080\u0092ldb6oHJ", "Å\u0012Ä?·\u0094¨¦û£"),
                null)
            {
                MinWidth = 24,
                MinHeight = 24,
                _x_x_x_xx_x_x__x_xx_x_x = true
            };
            // The menu is rebuilt on each click so its checked states match the current fields
            // rather than those at bar creation.
            button._xx_xx__x_xx_x__x += (sender, e) =>
            {
                var menu = CreateMenu(button);

                // Under this flag the button property stays true only while the menu is open; the
                // Closed handler resets it.
                if (_xxx__xx_x_xxx_x__xxx_x_.___x__xx____xxxx_____x_x)
                {
                    button.___xx__xx_xxx_xx_xx_x__ = true;
                    menu.Closed += (closedSender, closedArgs) => button.___xx__xx_xxx_xx_xx_x__ = false;
                }
            };
            widget.PackEnd(button);

            //label
            _countLabel = new _xxxx_x___xx_xxxxx___xxx() { MarginLeft = 2 };
            widget.PackStart(_countLabel);

            //daterange
            _rangeLabel = new _xxxx_x___xx_xxxxx___xxx() { MarginRight = 2 };
            widget.PackEnd(_rangeLabel);
            return widget;
        }

        /// <summary>
        /// The item is checked only when its span equals _days; clicking it switches the span and
        /// reloads at once.
        /// </summary>
        private Xwt.CheckBoxMenuItem CreateDaysMenuItem(int days)
        {
            var menuItem = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(
                global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", new string[] { days.ToString("Q\u0016") }), false);
            menuItem.Clicked += (sender, e) =>
            {
                _days = days;
                LoadData();
            };
            menuItem.Checked = _days == days;
            return menuItem;
        }

        /// <summary>
        /// The user filter is kept by reference, but the checked state compares Id values, so an
        /// equal user from a fresh list still shows as checked.
        /// </summary>
        private Xwt.CheckBoxMenuItem CreateUserMenuItem(__x__x_xx_xx_x__x__x____ user)
        {
            string id = user._____xxx____x___xxx_x__;
            var menuItem = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(id, false);
            menuItem.Clicked += (sender, e) =>
            {
                _favoritesOnly = false;
                _selectedUser = user;
                LoadData();
            };
            menuItem.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", new string[] { id }); //tooltip is needed for Xwt GTK to be able to show long text.
            menuItem.Checked = _selectedUser != null && _selectedUser.Id == user.Id;
            return menuItem;
        }

        /// <summary>
        /// Items go in a fixed order: the day spans, a separator, the recent and favorite filters,
        /// then a separator and one item per user, sorted by the same string used as the item
        /// label.
        /// </summary>
        private Menu CreateMenu(_____xx___x_____x_x__x_x button)
        {
            var menu = _xx_x__xx__xxx_x_xxx_x._x__xxxxxxxx_xxxx_x_();
            foreach (int days in _dayOptions)
            {
                var daysItem = CreateDaysMenuItem(days);
                menu.Items.Add(daysItem);
            }

            menu.Items.Add(new Xwt.SeparatorMenuItem());
            {
                //< -Recent
                var filterItem = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                        Unscramble("í£®±µ\u0096ª\u0098\u0096\u0090ahg5cE\\bM > ", "'X\u0081¾\u000E\";¸Å"), 0, false), false);
                filterItem.Clicked += (sender, e) =>
                {
                    _favoritesOnly = false;
                    _selectedUser = null;
                    LoadData();
                };
                // With no user selected exactly one of the recent and favorite items is checked;
                // with a user selected neither is.
                filterItem.Checked = !_favoritesOnly && _selectedUser == null;
                menu.Items.Add(filterItem);
                //> -Recent
            }
            {
                //< -Favorite
                var filterItem = _xx___xxxx_xx__x____x__.____x___x__x____xx_x__xx(
                    global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false), false);
                filterItem.Clicked += (sender, e) =>
                {
                    _favoritesOnly = true;
                    _selectedUser = null;
                    LoadData();
                };
                filterItem.Checked = _favoritesOnly && _selectedUser == null;
                menu.Items.Add(filterItem);
                //> -Favorite
            }
            // The window is null before it is created and after it is disposed, and then the user
            // section is left out.
            if (_window != null)
            {
                menu.Items.Add(new Xwt.SeparatorMenuItem());
                var users = _window.____xx__xxx__x__xxxx_xxx().OrderBy(user => user._____xxx____x___xxx_x__).ToList();

                foreach (var user in users)
                {
                    var userItem = CreateUserMenuItem(user);
                    menu.Items.Add(userItem);
                }
            }
            __x___xxxx__x_xxx_x__xxx.___x_x_xxx__x_x__x__x(menu, button);
            return menu;
        }

        /// <summary>
        /// XORs each character with (s + 7*i) mod 255, where s is the sum of the first four key
        /// characters wrapped to 16 bits; only those four characters matter, and a key shorter than
        /// four throws IndexOutOfRangeException.
        /// </summary>
        private static string Unscramble(string value, string key)
        {
            char num = (char)(key[0] + key[1] + key[2] + key[3]);
            char[] array = value.ToCharArray();
            for (int i = 0; i < array.Length; i++)
            {
                // For example, with s = 100 the first character is XORed with 100, the second with
                // 107 and the third with 114; since the mask stays below 255, only the low byte of
                // each character changes.
                array[i] = (char)(((int)array[i]) ^ ((num + (i * 7)) % 255));
            }
            return new string(array);
        }

        /// <summary>
        /// Creates the content of the window.
        /// </summary>
        /// <param name="bounds"></param>
        /// <param name="owner"></param>
        internal _x_xxx__x_xx_x__xxxxxxx_ _xxxxxxxx__x__xxx_xxx_xx(Rectangle bounds, WindowFrame owner)
        {
            // The bar is built here and handed to the window, so the labels exist before the first
            // LoadData below.
            _window = new ___x___x_x_x_x_x__x_xxx_(_context, bounds, owner, _options, CreateBar());
            // Lets OnWindowDisposed drop the reference once the window goes away.
            _window.Disposed += OnWindowDisposed;
            LoadData();
            return _window;
        }

        /// <summary>
        /// The range is the last _days days up to now in UTC; with no user selected Guid.Empty goes
        /// in its place, and the window reports through count how many entries it returned.
        /// </summary>
        private void LoadData()
        {
            int count;
            _window._x_x__x_xx__xx_xx_xx__x_(
                DateTime.UtcNow - TimeSpan.FromDays(_days),
                DateTime.UtcNow,
                _favoritesOnly, _selectedUser == null ? Guid.Empty : _selectedUser.UserId,
                MaxCount,
                out count);

            //1. cnt label text
            if (count == MaxCount)
            {
                // For example, with the cap of 10000 a return of exactly 10000 entries is shown as
                // capped, with a tooltip and a different text color, since more entries may exist
                // in the span.
                _countLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", new string[]
                {
                    MaxCount.ToString(Unscramble("1¶", "\u0013\u0091tfP5*\nñù")),
                    _days.ToString(Unscramble("9N", "ÒòæÊ²+\u008BäQ"))
                });
                _countLabel.TooltipText = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Unscramble("bR] \"'\u0019\t\t\u0001\u0011\u0018÷¥ÜöÔæÂÙÿ««¿¿º\u0095¬\u0086\u009EGcbhsGTQ_", "R\u0018ïÕò"),
                    new string[] { MaxCount.ToString("") });
                _countLabel.TextColor = _x_xx__xxxx_x_xxxxxxx__._x__xx__xx_xx_xx_x__xx__;
            }
            else
            {
                _countLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Unscramble("Qor}qRn\\Z,.5$p&\u0004\u0012\u0014æíüßó", "\u0011[ù\u009C9Ä"),
                    new string[]
                    {
                        count.ToString(Unscramble("Q\u0016", "z\u0002ø©½ãeñy=")),
                        _days.ToString(Unscramble("òó", "´§¦¹}1\u0093SÝ!\u0088ubêty"))
                    });
                // Clears the tooltip left over from an earlier capped load.
                _countLabel.TooltipText = "";
                _countLabel.TextColor = _x_xx__xxxx_x_xxxxxxx__._____x___xxx_x_xxx_xxx_;
            }

            //2. subtitle
            if (_selectedUser == null)
            {
                // Without a user the range label only tells the favorites view from the recent
                // view.
                _rangeLabel.Text = _favoritesOnly
                    ? global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false)
                    : global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText("", 0, false);
            }
            else
            {
                string s = _selectedUser._____xxx____x___xxx_x__;
                // A 30-character name keeps its first 25 characters, drops trailing spaces and
                // gets a short suffix; a name of 25 characters or fewer is shown whole.
                if (s.Length > 25)
                    s = s.Substring(0, 25).Trim() + Unscramble("\t\0\u001B", "\u009DyOÀ-rK¡Äì");
                _rangeLabel.Text = global::WelreLio.___xx_xxx_________xx_x__.Localization.GetText(
                    Unscramble("ÜðÿÆÄÅû×§£³¾\u0091Ç¿\u0099\u0092\u007FXg~P", "@\u000C\u009E£²"),
                    new string[] { s });
            }
        }

        private void OnWindowDisposed(object sender, EventArgs e)
        {
            // Clearing the field makes later menus leave out the user list.
            _window = null;
        }
    }
}
