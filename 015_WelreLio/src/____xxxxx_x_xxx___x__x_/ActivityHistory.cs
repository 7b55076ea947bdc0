/*
 * Builds the filter header and menu for an activity history view and reloads that view whenever a
 * filter changes. The header holds a count label, a filter label and a menu button, and a fresh
 * menu is built on each button click. The menu offers day ranges, two date modes and the view's
 * users. Each menu item sets the filter fields and calls Refresh, which asks the view for a time
 * window and rewrites both labels from the returned count. CreateView must run before any Refresh,
 * because Refresh uses the view and the labels that CreateHeader creates.
 */
using System;
using System.Linq;
using Xwt;
using WelreLio.__xx__x__x_x__xxxxxx_x_x;
using WelreLio.__xx__x__x_x__xxxxxx_x_x.__x_xxxxx____xxxx_x_xx_;
using WelreLio._______x____xxxxx_x_xxxx;

namespace WelreLio.____xxxxx_x_xxx___x__x_
{
    /// <summary>
    /// Holds the filter state across menu rebuilds, so the check marks in each new menu show the
    /// filter that is currently applied.
    /// </summary>
    public class ActivityHistory
    {

        /// <summary>
        /// Passed unchanged to the view's constructor in CreateView.
        /// </summary>
        _x__xxx__xx__xxx__xx_x_x _context;
        _xxx_xxxxxxxx____xx___x _service;
        
        /// <summary>
        /// Set by CreateView and cleared by OnViewDisposed; while it is null, CreateFilterMenu
        /// leaves out the user section.
        /// </summary>
        __x___xx__x__x_x__xxx__ _view;
        Label _countLabel;
        Label _filterLabel;
        
        const int DefaultDays = 7;
        /// <summary>
        /// Passed to the view as its item cap; a returned count equal to this value switches the
        /// count label to its alternate text, tooltip and colour.
        /// </summary>
        const int MaxItems = 10000;
        /// <summary>
        /// Together with _selectedUser this gives three modes that the menu treats as exclusive:
        /// default (false, null), fact date (true, null) and one user (false, a user).
        /// </summary>
        bool _byFactDate;
        _x_x_x___xxxx_x_x_x__xx_ _selectedUser;

        /// <summary>
        /// Each entry becomes one checkable menu item, in this order.
        /// </summary>
        int[] _dayRanges = new int[]
        {
            7,
            14,
            30,
            60,
            90,
            180,
            365
        };

        int _days = DefaultDays;

        public ActivityHistory(
            _x__xxx__xx__xxx__xx_x_x context,
            _xxx_xxxxxxxx____xx___x service)
        {
            _context = context;
            _service = service;
        }

        Widget CreateHeader()
        {
            HBox output = new HBox { Spacing = 5, MinHeight = 24 };

            output.BackgroundColor = __x__xx____xx_xxxx__xx_x._xxxx__xx______x_xx_xxx_ ? ___xxxxxx____x_x__xx_xxx._x_xx____xx__x__x_xxxx_x : ___xxxxxx____x_x__xx_xxx.___xxx_xxx_x___xxxx_x__x;

            // Days filter
            _xx___x__xxx_______x__ menuBtn = new _xx___x__xxx_______x__(Decode("\u00036\0.\u0001\u001Bèæ¡Òø×ÀÆÖ°é\u0087¸½\u0084\u008F\u0082ÖChcx}MNsMK2\":u\u0003\n\u0004\u001E\u0011ëÿ½êÏÏ", "\u0014¶±ÚáN_÷\u001C"), null)
            {
                MinWidth = 24,
                MinHeight = 24,
                __x_xxxx_x_____xx_x_xx = true
            };

            _xx___x__xxx_______x__ timeButton = menuBtn;

            // The menu is rebuilt on every click, so its items and check marks come from the
            // current fields rather than from a cached menu.
            timeButton.__________xx_____x_x__ += (sender, e) =>
            {
                Menu menu = CreateFilterMenu(timeButton);

                // Only under this static condition is the button flag raised while the menu is
                // open; the Closed handler lowers it again.
                if (__x__xx____xx_xxxx__xx_x.______x__x_xx_x_x______)
                {
                    timeButton._x___xxx___x_x__xx__x_ = true;
                    menu.Closed += (menuSender, menuArgs) =>
                    {
                        timeButton._x___xxx___x_x__xx__x_ = false;
                    };
                }
            };

            output.PackEnd(timeButton);

            // The count label is packed at the start, while the button and the filter label are
            // packed at the end.
            _countLabel = new __xx____x_x_xxx____x_xxx()
            {
                MarginLeft = 2
            };
            output.PackStart(_countLabel);

            _filterLabel = new __xx____x_x_xxx____x_xxx()
            {
                MarginRight = 2
            };

            output.PackEnd(_filterLabel);

            return output;
        }

        /// <summary>
        /// A click changes only _days and keeps the date mode and user selection; for example, with
        /// _days at 30 only the 30 item is checked.
        /// </summary>
        CheckBoxMenuItem CreateRangeMenuItem(int days)
        {
            var menuItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "M0hèºWÆ3Z"), new string[] { days.ToString(Decode("§À", "")) }), false);

            menuItem.Clicked += (sender, e) =>
            {
                _days = days;
                Refresh();
            };

            menuItem.Checked = _days == days;

            return menuItem;
        }

        /// <summary>
        /// A click selects this user and turns off fact-date mode. The check mark compares Id, so a
        /// user object loaded again with the same Id still shows as selected.
        /// </summary>
        CheckBoxMenuItem CreateUserMenuItem(_x_x_x___xxxx_x_x_x__xx_ user)
        {
            string name = user._x___xx__xxxx_x__xxxx__;
            
            CheckBoxMenuItem menuItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(name, false);

            menuItem.Clicked += (sender, e) =>
            {
                _byFactDate = false;
                _selectedUser = user;
                Refresh();
            };

            menuItem.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("ÝóþÁÅÆú¨¦\u00A0²¹\u0090Ä½\u0091mnzGyP_]LL\u0012\"\u0001(\u0007\u001B", "Ø\u001B7d\u0004o>\u008F¶WàÙ\u001F"), new string[] { name });

            menuItem.Checked = (_selectedUser != null) && 
                _selectedUser.Id == user.Id;

            return menuItem;
        }

        /// <summary>
        /// Items are added in this order: day ranges, a separator, the default and fact-date mode
        /// items, then, if a view exists, a separator and the users sorted by name.
        /// </summary>
        Menu CreateFilterMenu(_xx___x__xxx_______x__ button)
        {
            Menu menu = __x_x____xx_x_x_____x._x__x_xx__xx_x_xxxxxx__();

            foreach (int id in _dayRanges)
            {
                var menuItem = CreateRangeMenuItem(id);
                menu.Items.Add(menuItem);
            }

            menu.Items.Add(new SeparatorMenuItem());
            
            CheckBoxMenuItem rangeItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "³òH>\u000EP\u0008ûC²"), 0, false), false);

            rangeItem.Clicked += (sender, e) =>
            {
                _byFactDate = false;
                _selectedUser = null;
                Refresh();
            };

            rangeItem.Checked = !_byFactDate && (_selectedUser == null);

            menu.Items.Add(rangeItem);

            rangeItem = ___x____xx_x_xxxx____xxx.___xx_x_x_x_xxx_x___x__(_xxx__x__x__x_x_xx_x_x__.GetText(Decode("¤\u0098fi}nb@NXZ!8|\u0018\u000C\u000B;\u0006\u0019ñùÔàüÃÝÀö§", "ñ¼\u001F)r`ªHÇ×QîÛ"), 0, false), false);

            rangeItem.Clicked += (sender, e) =>
            {
                _byFactDate = true;
                _selectedUser = null;
                Refresh();
            };

            rangeItem.Checked = _byFactDate && (_selectedUser == null);

            menu.Items.Add(rangeItem);

            if (_view != null)
            {
                menu.Items.Add(new SeparatorMenuItem());

                // ToList takes a snapshot of the sorted users before any menu items are added.
                foreach (var user in _view.__x_xxx_x_xxxx_x_xxx_xxx().OrderBy(item => item._x___xx__xxxx_x__xxxx__).ToList())
                {
                    var mItem = CreateUserMenuItem(user);
                    menu.Items.Add(mItem);
                }
            }

            ____xx____xx_x__xx_xxx_x._x__x_xxx_xx_xxxxx____xx(menu, button);

            return menu;
        }

        /// <summary>
        /// The header is built inside the constructor call, so both labels exist before the first
        /// Refresh runs.
        /// </summary>
        internal _x___xxxxx__x_xxx_xxx_x CreateView(Rectangle bounds, WindowFrame owner)
        {
            _view = new __x___xx__x__x_x__xxx__(_context, bounds, owner, 
                _service, CreateHeader());

            _view.Disposed += OnViewDisposed;

            Refresh();

            return _view;
        }

        void Refresh()
        {
            // The window runs from UtcNow minus _days to UtcNow; for example, with _days at 7 it
            // covers the last 168 hours. Guid.Empty stands for no user filter.
            _view._x__xx____x__x____xxx_(DateTime.UtcNow - TimeSpan.FromDays(_days), DateTime.UtcNow, _byFactDate,
                _selectedUser == null ? Guid.Empty : _selectedUser.UserId, MaxItems, out int cntUse);

            // Reaching exactly MaxItems is handled as hitting the cap, and the label gets its own
            // text, tooltip and colour.
            if (cntUse == MaxItems)
            {
                _countLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("", ""), 
                    new string[]
                    {
                        cntUse.ToString(Decode("6O", "Ê\u000BÑÐ.8\u0012á")),
                        _days.ToString(Decode("\u0080å", "XßKK¥\u0016KôÈqñ"))
                    });
                
                _countLabel.TooltipText = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("-ãîñõÖêØÖÐ¢©\u00A0ô¯\u0087\u009B·\u0091iO{{OOJE|6.\u00160\u0013\u0017\u0002\u0014\u0005æî", ""), 
                    new string[] { cntUse.ToString(Decode("%B", "ü3iÑ\u009DÉø²")) });
                
                _countLabel.TextColor = ___xxxxxx____x_x__xx_xxx.__xxxx__xx_____x_x___xxx;
            }
            else
            {
                _countLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "\u0087\u0018Êr\n«°"), 
                    new string[]
                    {
                        cntUse.ToString(Decode("e\u0002", "~#x\u0011Pñ3")),
                        _days.ToString(Decode("î\u0097", "0ÃëÀ1«"))
                    });

                // Clearing the tooltip stops a warning left by an earlier capped refresh from
                // staying on the label.
                _countLabel.TooltipText = "";
                _countLabel.TextColor = ___xxxxxx____x_x__xx_xxx._xxx__x__x_xx_____x____x;
            }

            if (_selectedUser == null)
            {
                if (_byFactDate)
                {
                    _filterLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("", "ã \u0007ÉÃ"), 0, false);
                }
                else
                {
                    _filterLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("×éðÿÏÜìÞÜª¬·ªÎ¦\u0082\u0099©wn`j", ""), 0, false);
                }
            }
            else
            {
                string name = _selectedUser._x___xx__xxxx_x__xxxx__;

                // Long names are cut to 25 characters, trimmed and given a suffix; a 30-character
                // name keeps its first 25 characters, less any trailing spaces.
                if (name.Length > 25)
                {
                    name = name.Substring(0, 25).Trim() + Decode("5\u000C\u0007", "ë)\u000Fö\u0083");
                }

                _filterLabel.Text = _xxx__x__x__x_x_xx_x_x__.GetText(Decode("ë¥¤«»¨\u00A0\u0082\u0090\u0096gb};SMFHmL#?", "gø\u0094ÄÂ"),
                    new string[] { name });
            }
        }

        void OnViewDisposed(object sender, EventArgs e)
        {
            // Dropping the reference makes later menus leave out the user list.
            _view = null;
        }

        /// <summary>
        /// Each character is XORed with a mask made from the key and the position. Because XOR with
        /// the same mask is reversible, running the result through again with the same key returns
        /// the input.
        /// </summary>
        static string Decode(
            string text, string key)
        {
            // Only the first four key characters count; their sum is cast to char, which wraps any
            // overflow into the 16-bit range.
            char a = (char)(key[0] + key[1] + key[2] + key[3]);
            var chars = text.ToCharArray();

            for (int i = 0; i < chars.Length; i++)
            {
                // The % is applied before ^, so the mask is (a + 7i) mod 255, in the range 0 to
                // 254; for example, a = 100 and i = 2 give the mask 114.
                chars[i] = (char)(chars[i] ^ (a + i * 7) % 255);
            }

            return new string(chars);
        }
    }
}
